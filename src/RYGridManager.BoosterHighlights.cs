/*
 * Builds the on-screen preview of what a booster will hit, resolves boosters along a finished
 * match, and answers grid questions about neighbouring cells and stick walls between them.
 * getBoosterHighlightedCells fills the shared m_boosterSelectedCells list by following booster
 * chains recursively, and boosterAffectedCellsDisplay then plays animations and selection circles
 * over that list, adding cells around the last matched cell when a mushroom booster is in the
 * match. updateBoosterPositions walks m_matchedCells with getConverterAffectingCells,
 * removeBoosterAfromB and getCombinedBoosterType to repaint, shrink, or move boosters onto the
 * last matched cell. createHorizontalSticks builds stick objects from level config, and
 * isSticksBlockingMatch and the mushroom preview query sticks by strength. moveCellEaters steps
 * eater blockers whose BLOCKER_POS_MOVES counter, decremented by updateCellEatersMoves, has run
 * out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class RYGridManager : MonoBehaviour
{
	/// <summary>
	/// Bit mask of booster flags that stay on their own cell in updateBoosterPositions; a matched
	/// cell whose booster, with the converter bit removed, shares any bit with it is left untouched
	/// there.
	/// </summary>
	private const int kStationaryBoosters = 512 | 8 | 2048 | 128 | 64 | 4096;
	/// <summary>
	/// Single flag checked on the last matched cell: when that cell carries it, boosters of earlier
	/// cells are only cleared, not merged into it. The same bit is also part of
	/// kStationaryBoosters.
	/// </summary>
	private const int kNonCombinableBooster = 8;

	/// <summary>
	/// Rebuilds m_boosterSelectedCells for inCell, then plays animations and selection circles on
	/// every collected cell. Cells found through the booster chain come first in the list and cells
	/// around a mushroom match come after them; lastHighlightCellIndex marks where the two groups
	/// meet, and the later steps branch on it.
	/// </summary>
	private void boosterAffectedCellsDisplay(RYCell inCell)
	{

		// Set when any matched cell carries the mushroom bit; only then are neighbours of the last
		// matched cell added and the chop loop played at the end.
		bool foundMushRoomCell = false;
		if(m_matchedCells != null)
		{
			for(int i = 0;i < m_matchedCells.Count;i++)
			{
				if((m_matchedCells[i].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eMushRoom) != 0)
				{
					foundMushRoomCell = true;
					break;
				}
			}
		}

		resetBoosterSelectedCells();

		if(m_boosterSelectedCells == null)
			m_boosterSelectedCells = new List<RYCell>();
		// Cleared even when inCell has no booster, so such a cell shows only mushroom neighbours
		// or nothing at all.
		m_boosterSelectedCells.Clear();
		int cellBooster = inCell.CELL_BOOSTER;
		if(cellBooster != (int)Almevia.IngredientBoosters.eNone)
		{
			// Fills the list recursively, following any boosters hit along the way.
			getBoosterHighlightedCells(inCell,inCell.CELL_BOOSTER);

		}
		// Index of the last booster-chain cell, or -1 when the chain found nothing, in which case
		// every entry is treated as a mushroom neighbour. Example: a chain of 4 cells gives 3, and
		// mushroom cells start at index 4.
		int lastHighlightCellIndex = m_boosterSelectedCells == null? -1:m_boosterSelectedCells.Count -1;

		///Highlihgt positions for getting highlight for booster inside mushroom
		if(foundMushRoomCell)
		{
			// A neighbour of the last matched cell is added when no stick with strength above zero
			// stands between them and it is eNormal. These cells are not checked against entries
			// already in the list.
			var matchBasedAdjacentCells = getAdjacentCells(m_matchedCells[m_matchedCells.Count -1]);
			for(int mBoostIndex = 0;mBoostIndex < matchBasedAdjacentCells.Count;mBoostIndex++)
			{
				RYStickUnit stick = getInBetweenStick(m_matchedCells[m_matchedCells.Count -1],matchBasedAdjacentCells[mBoostIndex]);
				if(stick == null||stick.STRENGTH <= 0 )
				{
					if(matchBasedAdjacentCells[mBoostIndex].CELL_TYPE == Almevia.CellTypes.eNormal)
						m_boosterSelectedCells.Add(matchBasedAdjacentCells[mBoostIndex]);
				}
			}
		}

		/// check if collectible exists(for the current game play)
		if (mCollectibleExistForCurrentGrid == true)
		{
			///check if table cloth exists(looping will be same for all other collectible objects)
			if(mTableClothId != Almevia.Collectibles.eNone)
			{
				///assiging animation postion
				for(int i = 0;i < m_boosterSelectedCells.Count;i++)
				{
					// The first cell's table cloth direction is measured from inCell.
					if(i == 0)
					{	
						Almevia.Positions pos = getCellPosition(m_boosterSelectedCells[i],inCell);
						mTableClothAnimationPos[m_boosterSelectedCells[i].X,m_boosterSelectedCells[i].Y] = pos;
					}
					else
					{
						// Later cells are first measured against the previous cell; when
						// mCellsAreAdjacent is set after that call, that direction is used and the
						// flag is cleared, otherwise the direction is taken from inCell instead.
						Almevia.Positions pos2 = getCellPosition(m_boosterSelectedCells[i],m_boosterSelectedCells[i -1]);
						if(mCellsAreAdjacent)
						{
							mCellsAreAdjacent = false;
							mTableClothAnimationPos[m_boosterSelectedCells[i].X,m_boosterSelectedCells[i].Y] = pos2;
						}
						else
						{
							Almevia.Positions pos1 = getCellPosition(m_boosterSelectedCells[i],inCell);
							mTableClothAnimationPos[m_boosterSelectedCells[i].X,m_boosterSelectedCells[i].Y] = pos1;
						}
					}
				}
			}
		}

		///Running animation for cells
		for(int i = 0;i < m_boosterSelectedCells.Count;i++)
		{
			// Chain cells get the booster-affected animation; mushroom cells instead get a line
			// drawn from the last matched cell, and the idle animation only when they are not
			// themselves in the match.
			if(i <= lastHighlightCellIndex)
				m_boosterSelectedCells[i].playCellAnimation(Almevia.CellAnimations.eHorizontalBoosterAffected,true);

			else
			{
				Almevia.Positions posi = getCellPosition(m_matchedCells[m_matchedCells.Count -1],m_boosterSelectedCells[i]);
				DrawLineBetweenTilesForMushRoom(m_matchedCells[m_matchedCells.Count -1].gameObject.transform, m_boosterSelectedCells[i].transform,posi);
				if(!m_matchedCells.Contains(m_boosterSelectedCells[i]))
				{
					// Idle animation displays around the collected cells
					m_boosterSelectedCells[i].playCellAnimation(Almevia.CellAnimations.eIdle,true);
				}
			}	

			/// Selecting blocker
			if(!isUnshakableBlocker(m_boosterSelectedCells[i].CELL_BLOCKER) &&
				m_boosterSelectedCells[i].CELL_BLOCKER != Almevia.IngredientBlockers.eNone && m_boosterSelectedCells[i].BLOCKER_STRENGTH > 0)
			{
				///Resetting booster affected blocker
				m_boosterSelectedCells[i].resetBlockerSelectionAnimation();
				
				// The selection reset runs for both groups, but the booster selection and circle
				// only for chain cells, so a mushroom neighbour holding such a blocker gets no
				// circle.
				if(i <= lastHighlightCellIndex)
				{
					m_boosterSelectedCells[i].blockerSelectionThroughBooster();
					// Circular animation displacement
					if(m_boosterSelectedCells[i].CELL_BLOCKER != Almevia.IngredientBlockers.eLargeBlockerBottom)
					{
						// Circles come from the selection manager, are placed and scaled to match
						// the cell, and get the match length for Play, 0 when there is no match
						// list.
						RYCircle circle = mBoosterSelectionManager.getAvailableCircle();
						circle.transform.position = m_boosterSelectedCells[i].transform.position;
						circle.transform.localScale = m_boosterSelectedCells[i].transform.localScale;
						circle.Play(m_matchedCells == null?0:m_matchedCells.Count);
					}
					else if(m_boosterSelectedCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eLargeBlockerBottom)
					{
						RYCircle circle = mBoosterSelectionManager.getAvailableCircle();
						circle.transform.position = m_boosterSelectedCells[i].transform.position;
						circle.transform.localScale = m_boosterSelectedCells[i].transform.localScale;
						circle.Play(m_matchedCells == null?0:m_matchedCells.Count);
					}
				}
			}
			else if(isBlockerRequiresCircularSelection(m_boosterSelectedCells[i].CELL_BLOCKER))
			{
				// Cells without an active shakable blocker still get a circle when their blocker
				// needs circular selection, when they hold a booster, or when they are plain
				// eNormal cells.
				RYCircle circle = mBoosterSelectionManager.getAvailableCircle();
				circle.transform.position = m_boosterSelectedCells[i].transform.position;
				circle.transform.localScale = m_boosterSelectedCells[i].transform.localScale;
				circle.Play(m_matchedCells == null?0:m_matchedCells.Count);
			}
			else if(m_boosterSelectedCells[i].CELL_BOOSTER != (int)Almevia.IngredientBoosters.eNone)
			{
				RYCircle circle = mBoosterSelectionManager.getAvailableCircle();
				circle.transform.position = m_boosterSelectedCells[i].transform.position;
				circle.transform.localScale = m_boosterSelectedCells[i].transform.localScale;
				circle.Play(m_matchedCells == null?0:m_matchedCells.Count);
			}
			else if(m_boosterSelectedCells[i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone && m_boosterSelectedCells[i].CELL_TYPE == Almevia.CellTypes.eNormal)
			{
				RYCircle circle = mBoosterSelectionManager.getAvailableCircle();
				circle.transform.position = m_boosterSelectedCells[i].transform.position;
				circle.transform.localScale = m_boosterSelectedCells[i].transform.localScale;
				circle.Play(m_matchedCells == null?0:m_matchedCells.Count);
			}
		}
		///
		if(foundMushRoomCell)
		{
			// With a mushroom in the match the last matched cell always gets the chop loop;
			// earlier matched cells only when currently eInActive, so ones already animating keep
			// their animation.
			m_matchedCells[m_matchedCells.Count -1].playCellAnimation(Almevia.CellAnimations.eChopLoop,true);
			for(int matchIterator = 0;matchIterator < m_matchedCells.Count - 1;matchIterator++)
				if(m_matchedCells[matchIterator].getCurrentRunningAnimation() == Almevia.CellAnimations.eInActive)
					m_matchedCells[matchIterator].playCellAnimation(Almevia.CellAnimations.eChopLoop,true);
		}
	}

	/// <summary>
	/// Creates one stick object per non-eNone entry in the level's horizontal stick data, parented
	/// under a new holder inside the current grid. The array has one more row than the grid, a line
	/// of sticks above each row plus one below the last. Entries stay null where config says eNone,
	/// and the whole array stays null-filled when the level has no stick data.
	/// </summary>
	public void createHorizontalSticks()
	{
		mHorizontalStickHolder = new GameObject("HorizontalStickHolder");
		mHorizontalStickHolder.transform.SetParent(m_currentGrid.transform);

		m_horizontalSticks = new RYStickUnit[m_GridRowCount + 1 ,m_GridColumnCount];
		// Both branches give (columns - 1) / 2: 8 columns give 3.5, and 7 columns give 3 through
		// integer division.
		float numberOfCellForHalfWidth = m_GridColumnCount % 2 != 1?(float)(m_GridColumnCount - 1)/ 2:m_GridColumnCount/2;

		// Column spacing is m_baseHeight plus 11 percent; starting half the width to the left
		// centres the columns on x = 0, so 8 columns with spacing s run from -3.5s to 3.5s.
		float matrixLocalXPos = -(numberOfCellForHalfWidth * (m_baseHeight + (m_baseHeight * 0.11f)));
		float matrixLocalYPos = 0; // (Top)

		int[,] stickData = RYGridConfigManger.Instance().getTheHorizontalStickForLevel((int)RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		if(stickData != null)
		{
			for(int i = 0; i < m_GridRowCount + 1;i++)
			{
				for(int j = 0;j < m_GridColumnCount;j++)
				{
					if(stickData[i,j] != (int)Almevia.SideBlockers.eNone)
					{
						// y steps down by m_baseHeight per stick row from 0 at the top; x uses the
						// same column spacing as above.
						Vector3 position = new Vector3(matrixLocalXPos + ((m_baseHeight + (m_baseHeight * 0.11f)) * j),matrixLocalYPos - (m_baseHeight * 1f * i));
						// Instantiate takes this as a world position, and SetParent below keeps
						// world position by default, so the holder's transform does not shift the
						// stick.
						GameObject tempCell = (GameObject)Instantiate(p_stick,position,m_GridBaseUnitOrth.transform.rotation);
						tempCell.transform.localScale = new Vector3(m_baseHeight * 1.1f * 0.53030306f,m_baseHeight * 1.1f * 0.53030306f,1);
						tempCell.transform.Rotate(new Vector3(0,0,-90f));
						m_horizontalSticks[i,j] = tempCell.GetComponent<RYStickUnit>();
						// Every stick is created as eWood, with the config value passed as the
						// second argument.
						m_horizontalSticks[i,j].initializeStick((Almevia.SideBlockers)Almevia.SideBlockers.eWood,stickData[i,j]);
						tempCell.transform.SetParent(mHorizontalStickHolder.transform);
					}
					else
					{
						m_horizontalSticks[i,j] = null;
					}

				}
			}
		}
	}

	/// <summary>
	/// Returns true when cell2 is one of the eight cells surrounding cell1 in m_cells. X is
	/// compared with the row count and Y with the column count, so X is the row and Y the column;
	/// each index is bounds-checked before m_cells is read. Example: cell1 at (2,3) and cell2 at
	/// (3,4) pass the bottom-right test.
	/// </summary>
	public bool areAdjcentCells(RYCell cell1 , RYCell cell2)
	{
		bool cellsAdjcent = false;

		// Passing the same cell twice only logs an error; the neighbour checks still run.
		if(cell1 == cell2)
		{
			RYUtilities.LogError("This is Same Cell");
		}

		int cell1XAxis = cell1.X;
		int cell1YAxis = cell1.Y;

		int nCell1_x      = cell1XAxis + 1;
		int nCell1_y_Left = cell1YAxis - 1;
		int nCell1_Y_Right = cell1YAxis + 1;

		// The row below is X + 1 and the row above X - 1.
		if(nCell1_x < m_GridRowCount)
		{
			if(m_cells[nCell1_x,cell1YAxis] == cell2)// matched to bottom
				cellsAdjcent = true;
			if(!cellsAdjcent && nCell1_y_Left >= 0 && m_cells[nCell1_x,nCell1_y_Left] == cell2) // matched to bottom left
				cellsAdjcent = true;
			if(!cellsAdjcent && nCell1_Y_Right < m_GridColumnCount && m_cells[nCell1_x,nCell1_Y_Right] == cell2) // matched to bottom right
				cellsAdjcent = true;
		}

		int nCell1_Top = cell1XAxis - 1;
		if(!cellsAdjcent && nCell1_Top >= 0)
		{
			if(m_cells[nCell1_Top,cell1YAxis] == cell2) // mathed to top
				cellsAdjcent = true;
			if(!cellsAdjcent && nCell1_y_Left >= 0 && m_cells[nCell1_Top,nCell1_y_Left] == cell2) // matched to top left
				cellsAdjcent = true;
			if(!cellsAdjcent && nCell1_Y_Right < m_GridColumnCount && m_cells[nCell1_Top,nCell1_Y_Right] == cell2) // matched to top right
				cellsAdjcent = true;
		}
		if(!cellsAdjcent &&  nCell1_y_Left >= 0 && m_cells[cell1XAxis,nCell1_y_Left] == cell2) // matched to left
			cellsAdjcent = true;
		if(!cellsAdjcent && nCell1_Y_Right < m_GridColumnCount && m_cells[cell1XAxis,nCell1_Y_Right] == cell2) // matched to right
			cellsAdjcent = true;

		return cellsAdjcent;
	}

	/// <summary>
	/// Pointer movement over a cell builds the match only while the grid is not busy; events during
	/// a busy grid are dropped, not queued.
	/// </summary>
	public void pointerEnteredOn(RYCell inCell)
	{
		if(m_isGridBusy == false)
		{
			matchMakingMode(inCell);
		}
	}

	/// <summary>
	/// Collects the cells hit by inCell's booster into m_boosterSelectedCells. The flags are read
	/// from inCell.CELL_BOOSTER, and each set flag adds its own pattern, so a cell with several
	/// flags collects the union.
	/// </summary>
	private void getBoosterHighlightedCells(RYCell inCell,int booster)
	{
		if(m_boosterSelectedCells == null)
			m_boosterSelectedCells = new List<RYCell>();

		List<RYCell> childCellsToAdd = new List<RYCell>();

		if((inCell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eHorizontalBooster) != 0)
		{
			childCellsToAdd.AddRange(getHorizontalBoosterAffectedCells(inCell,Almevia.Positions.eLeft,false));
			childCellsToAdd.AddRange(getHorizontalBoosterAffectedCells(inCell,Almevia.Positions.eRight,false));

		}
		if((inCell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eVerticalBooster) != 0)
		{
			childCellsToAdd.AddRange(getVerticalBoosterAffectedCells(inCell,Almevia.Positions.eTop,false));
			childCellsToAdd.AddRange(getVerticalBoosterAffectedCells(inCell,Almevia.Positions.eBottom,false));
		}
		if((inCell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eCrossBlaster) != 0)
		{

			childCellsToAdd.AddRange(getCrossBoosterAffectedCells(inCell,Almevia.Positions.eTop,false));
			childCellsToAdd.AddRange(getCrossBoosterAffectedCells(inCell,Almevia.Positions.eBottom,false));
			childCellsToAdd.AddRange(getCrossBoosterAffectedCells(inCell,Almevia.Positions.eLeft,false));
			childCellsToAdd.AddRange(getCrossBoosterAffectedCells(inCell,Almevia.Positions.eRight,false));

		}
		if((inCell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eDiagonalBooster) != 0)
		{
			childCellsToAdd.AddRange(getDiagonalBoosterAffectedCells(inCell,Almevia.Positions.eTopLeft,false));
			childCellsToAdd.AddRange(getDiagonalBoosterAffectedCells(inCell,Almevia.Positions.eTopRight,false));
			childCellsToAdd.AddRange(getDiagonalBoosterAffectedCells(inCell,Almevia.Positions.eBottomLeft,false));
			childCellsToAdd.AddRange(getDiagonalBoosterAffectedCells(inCell,Almevia.Positions.eBottomRight,false));
		}
		if((inCell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eBomberBooster) != 0)
		{
			childCellsToAdd.AddRange(getBomberBoosterAffectedCells(inCell));
		}
		// Backward loops let Remove drop entries without skipping the next one. Cells already
		// selected or already in the match are dropped, so matched cells are never highlighted
		// here.
		for(int i = childCellsToAdd.Count - 1;i >= 0;i--)
		{
			if(m_boosterSelectedCells.Contains(childCellsToAdd[i]))
			{
				childCellsToAdd.Remove(childCellsToAdd[i]);
			}
		}
		for(int i = childCellsToAdd.Count - 1;i >= 0;i--)
		{
			// m_matchedCells is read here with no null check, so callers need a match list in
			// place.
			if(m_matchedCells.Contains(childCellsToAdd[i]))
			{
				childCellsToAdd.Remove(childCellsToAdd[i]);
			}
		}
		// New cells join the shared list before recursion, so the filter in deeper calls skips
		// them; this is what ends chains where boosters hit each other.
		m_boosterSelectedCells.AddRange(childCellsToAdd);

		for(int selectedCellsIterator = 0;selectedCellsIterator < childCellsToAdd.Count;selectedCellsIterator++)
		{
			// Each newly hit booster cell that is not eBreakableBlocker expands in turn; a cell
			// with several flags is expanded once per flag, and later expansions add nothing the
			// first already added.
			if((childCellsToAdd[selectedCellsIterator].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eHorizontalBooster) != 0 && 
				childCellsToAdd[selectedCellsIterator].CELL_TYPE != Almevia.CellTypes.eBreakableBlocker)
			   {
				getBoosterHighlightedCells(childCellsToAdd[selectedCellsIterator],m_boosterSelectedCells[selectedCellsIterator].CELL_BOOSTER);
			}
			if((childCellsToAdd[selectedCellsIterator].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eVerticalBooster) != 0 && 
				childCellsToAdd[selectedCellsIterator].CELL_TYPE != Almevia.CellTypes.eBreakableBlocker)
			   {
				getBoosterHighlightedCells(childCellsToAdd[selectedCellsIterator],childCellsToAdd[selectedCellsIterator].CELL_BOOSTER);
			}
			if((childCellsToAdd[selectedCellsIterator].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eBomberBooster) != 0 && 
				childCellsToAdd[selectedCellsIterator].CELL_TYPE != Almevia.CellTypes.eBreakableBlocker)
			   {
				getBoosterHighlightedCells(childCellsToAdd[selectedCellsIterator],(int)Almevia.IngredientBoosters.eBomberBooster);
			}
			if((childCellsToAdd[selectedCellsIterator].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eCrossBlaster) != 0 && 
				childCellsToAdd[selectedCellsIterator].CELL_TYPE != Almevia.CellTypes.eBreakableBlocker)
			   {
				getBoosterHighlightedCells(childCellsToAdd[selectedCellsIterator],(int)Almevia.IngredientBoosters.eCrossBlaster);
			}
			if((childCellsToAdd[selectedCellsIterator].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eDiagonalBooster) != 0 && 
				childCellsToAdd[selectedCellsIterator].CELL_TYPE != Almevia.CellTypes.eBreakableBlocker)
			   {
				getBoosterHighlightedCells(childCellsToAdd[selectedCellsIterator],(int)Almevia.IngredientBoosters.eDiagonalBooster);
			}
		}
	}

	private event GameEvent FirstMatch;
	/// <summary>
	/// Applies the one-time changes after the first player move: records the move on the player,
	/// disables the chef upgrade button, unloads the character sprite and slides the boosters panel
	/// down.
	/// </summary>
	private void firstMatchDone()
	{
		RYGamePlayer.SharedInstance().setUserMadeFirstMove(true);
		RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false,false);
		RYCellDisplayManager.SharedInstance().UnloadCharacterSprite();

		RYGamePlayScreen gamePlayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		gamePlayScreen.MoveBoostersPanelDown(true);
	}

	/// <summary>
	/// Merges two booster bit sets with bitwise OR; the inner delegate returns 0, so it adds no
	/// bits. Example: 2 and 16 give 18, and 2 with 2 gives 2.
	/// </summary>
	private int getCombinedBoosterType(int type1,int type2)
	{
		Func<int,int,int> getRocketForCombinedType = delegate(int x, int y) {
			return 0;
		};

		int  value = type1 | type2 |getRocketForCombinedType(type1,type2);
		return value;
	}

	/// <summary>
	/// Returns the cells a converter at inCell changes. The cases fall through downward, so each
	/// range includes every smaller one: 2 adds cells two steps straight out, 3 adds (±2, ±1), 4
	/// adds (±1, ±2), 5 adds the (±2, ±2) corners, and any other value keeps only the adjacent
	/// cells. Example: range 3 adds the range-3 and range-2 offsets.
	/// </summary>
	private List<RYCell> getConverterAffectingCells(RYCell inCell,int range,bool dontIncludeSameIndexCells = true)
	{
		List<RYCell> affectedCells = new List<RYCell>();
		int testRange = range;
		List<RYCell> adjacentCells = getAdjacentCells(inCell);
		switch(testRange)
		{
		case 5:
			// Each getCellAtPosition result is null-checked before it is added, so null results
			// are skipped.
			RYCell centralLeftDiagonalTopCell = getCellAtPosition(inCell.X - 2,inCell.Y - 2);
			RYCell centralLeftDiagonalBottomCell = getCellAtPosition(inCell.X - 2,inCell.Y + 2);
			RYCell centralRightDiagonalTopCell = getCellAtPosition(inCell.X + 2,inCell.Y - 2);
			RYCell centralRightDiagonalBottomCell = getCellAtPosition(inCell.X + 2,inCell.Y + 2);

			if((centralLeftDiagonalTopCell) != null)
				adjacentCells.Add(centralLeftDiagonalTopCell);
			if((centralLeftDiagonalBottomCell) != null)
				adjacentCells.Add(centralLeftDiagonalBottomCell);
			if((centralRightDiagonalTopCell) != null)
				adjacentCells.Add(centralRightDiagonalTopCell);
			if((centralRightDiagonalBottomCell) != null)
				adjacentCells.Add(centralRightDiagonalBottomCell);
			goto case 4;
		case 4:
			RYCell leftDiagonalTopCell = getCellAtPosition(inCell.X - 1,inCell.Y - 2);
			RYCell rightDiagonalTopCell = getCellAtPosition(inCell.X + 1,inCell.Y - 2);
			RYCell leftDiagonalBottomCell = getCellAtPosition(inCell.X - 1,inCell.Y + 2);
			RYCell rightDiagonalBottomCell = getCellAtPosition(inCell.X + 1,inCell.Y + 2);
			if((leftDiagonalTopCell) != null)
				adjacentCells.Add(leftDiagonalTopCell);
			if((rightDiagonalTopCell) != null)
				adjacentCells.Add(rightDiagonalTopCell);
			if((leftDiagonalBottomCell) != null)
				adjacentCells.Add(leftDiagonalBottomCell);
			if((rightDiagonalBottomCell) != null)
				adjacentCells.Add(rightDiagonalBottomCell);
			goto case 3;
		case 3:
			RYCell leftCellTopCell = getCellAtPosition(inCell.X - 2,inCell.Y - 1);
			RYCell leftCellBottomCell = getCellAtPosition(inCell.X - 2,inCell.Y + 1);
			RYCell rightCellTopCell = getCellAtPosition(inCell.X + 2,inCell.Y - 1);
			RYCell rightCellBottomCell = getCellAtPosition(inCell.X + 2,inCell.Y + 1);


			if((leftCellTopCell) != null)
				adjacentCells.Add(leftCellTopCell);
			if((leftCellBottomCell) != null)
				adjacentCells.Add(leftCellBottomCell);
			if((rightCellTopCell) != null)
				adjacentCells.Add(rightCellTopCell);
			if((rightCellBottomCell) != null)
				adjacentCells.Add(rightCellBottomCell);
			goto case 2;
		case 2:
			RYCell leftCell = getCellAtPosition(inCell.X - 2,inCell.Y);
			RYCell rightCell = getCellAtPosition(inCell.X + 2,inCell.Y);
			RYCell topCell = getCellAtPosition(inCell.X,inCell.Y - 2);
			RYCell bottomCell = getCellAtPosition(inCell.X,inCell.Y + 2);
			if((leftCell) != null)
				adjacentCells.Add(leftCell);
			if((rightCell) != null)
				adjacentCells.Add(rightCell);
			if((topCell) != null)
				adjacentCells.Add(topCell);
			if((bottomCell) != null)
				adjacentCells.Add(bottomCell);

			goto default;
		default:
			break;

		}
		if(adjacentCells != null)
		{
			for(int i = 0;i < adjacentCells.Count;i++)
			{
				// Kept cells must be eNormal and not inCell, and either carry no booster or be in
				// the current match; with dontIncludeSameIndexCells, the default, cells already of
				// inCell's CELL_INDEX are skipped too.
				if(dontIncludeSameIndexCells)
				{
					if(adjacentCells[i] != inCell && adjacentCells[i].CELL_TYPE == Almevia.CellTypes.eNormal  && adjacentCells[i].CELL_INDEX != inCell.CELL_INDEX)
					{
						if((adjacentCells[i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone) || m_matchedCells.Contains(adjacentCells[i]))
						affectedCells.Add(adjacentCells[i]);
					}
				}
				else
				{
					if(adjacentCells[i] != inCell && adjacentCells[i].CELL_TYPE == Almevia.CellTypes.eNormal)
					{
						if((adjacentCells[i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone) || m_matchedCells.Contains(adjacentCells[i]))
							affectedCells.Add(adjacentCells[i]);
					}
				}
			}
		}
		return affectedCells;
	}

	/// <summary>
	/// Returns B with A's bits cleared, using a mask built by summing every IngredientBoosters
	/// value. This equals a bitwise complement only when the members are distinct single bits with
	/// eNone as 0 and A is one of them: with members 0, 1, 2, 4 the sum is 7, A = 2 leaves 5, and B
	/// = 6 gives 4.
	/// </summary>
	public int removeBoosterAfromB(int A,int B)
	{
		int sumOfBoosterBits = 0;

		Almevia.IngredientBoosters[] tempEnum = (Almevia.IngredientBoosters[])
			System.Enum.GetValues( typeof(Almevia.IngredientBoosters) );
		for (int i = 0; i < tempEnum.Length; i++ )
		{
			sumOfBoosterBits += (int)tempEnum[i];
		}
		sumOfBoosterBits-=A;
		return B & sumOfBoosterBits;
	}

	/// <summary>
	/// Resolves boosters along the finished match, visiting every matched cell except the last,
	/// which receives moved boosters. It reads the last element, so m_matchedCells must hold at
	/// least one cell. For each cell a converter bit first repaints neighbours, then the remaining
	/// bits decide whether the booster stays, shrinks as a mushroom, or moves to the last cell.
	/// </summary>
	void updateBoosterPositions()
	{
		bool converterConvertedAlready = false;
		int booaterUnitsConverted = 0;
		RYCell lastMatchedCell = m_matchedCells[m_matchedCells.Count -1];

		for(int i = 0;i < m_matchedCells.Count - 1;i++)
		{
			bool nonNoneBoosterFound = false;
			int cellBooster = m_matchedCells[i].CELL_BOOSTER;
			if((cellBooster & (int)Almevia.IngredientBoosters.eConverter) != 0)
			{
				// Converted cells take the converter cell's CELL_INDEX but keep their own blocker,
				// blocker strength, booster and range.
				List<RYCell> convertibleCells = getConverterAffectingCells(m_matchedCells[i],m_matchedCells[i].CELL_BOOSTER_RANGE);
				for(int convertIterator = 0;convertIterator < convertibleCells.Count;convertIterator++)
				{
					convertibleCells[convertIterator].changeCellTypeTo(m_matchedCells[i].CELL_INDEX,convertibleCells[convertIterator].CELL_BLOCKER,convertibleCells[convertIterator].BLOCKER_STRENGTH,convertibleCells[convertIterator].CELL_BOOSTER,convertibleCells[convertIterator].CELL_BOOSTER_RANGE);
					convertibleCells[convertIterator].updateCellDisplay(true);
					if(!m_matchedCells.Contains(convertibleCells[convertIterator]))
					convertibleCells[convertIterator].playCellAnimation(Almevia.CellAnimations.eIdle,true);
					else
						convertibleCells[convertIterator].enteredNormalState();
				}
			}
			// Set only for matches longer than two cells; it controls the chop loop on cells whose
			// booster moves away.
			if(cellBooster != (int)Almevia.IngredientBoosters.eNone &&	m_matchedCells.Count > 2)
				nonNoneBoosterFound = true;

			// The converter bit is dropped so the branch choice below looks only at the other
			// flags.
			cellBooster = removeBoosterAfromB((int)Almevia.IngredientBoosters.eConverter,cellBooster);
			if((cellBooster & kStationaryBoosters) != 0)
			{
				// these boosters stay on their own cell
			}
			else if((cellBooster & (int)Almevia.IngredientBoosters.eMushRoom) != 0)
			{
				// Only one mushroom is resolved at a time; the flag reopens when that mushroom's
				// area is used up.
				if(!converterConvertedAlready)
				{
					converterConvertedAlready = true;
					int remainingMatchedCells = 0;
					// Example: 6 matched cells, i = 1, nothing converted yet gives remaining = 6 -
					// 1 - 1 - 0 = 4. With range 3, 3 - 4 < 0, so the area becomes 0, the booster
					// is removed and the flag resets; with range 6 the cell keeps the mushroom
					// with area 2. booaterUnitsConverted grows by range - 1 either way, shrinking
					// the remaining count for later mushrooms.
					remainingMatchedCells = m_matchedCells.Count - 1 - i - booaterUnitsConverted;
					int cellBoosterConvertedArea = m_matchedCells[i].CELL_BOOSTER_RANGE;
					booaterUnitsConverted += m_matchedCells[i].CELL_BOOSTER_RANGE - 1;
					if(cellBoosterConvertedArea - remainingMatchedCells < 0)
					{
						cellBoosterConvertedArea = 0;
						converterConvertedAlready = false;
					}
					else
						cellBoosterConvertedArea -= remainingMatchedCells;
					if(cellBoosterConvertedArea == 0)
					{
						m_matchedCells[i].changeBoosterType((Almevia.IngredientBoosters.eNone));
						m_matchedCells[i].updateCellDisplay(true);
					}
					else
						m_matchedCells[i].changeBoosterType(cellBooster,cellBoosterConvertedArea);
				}
			}
			else
			{
				int maxRange = 0;
				// The merge runs only when the last cell lacks kNonCombinableBooster; the merged
				// booster takes the larger of the two ranges, a cell without a booster counting as
				// 0. Example: ranges 2 and 3 give 3.
				if((lastMatchedCell.CELL_BOOSTER & kNonCombinableBooster) == 0)
				{
					int lastMatchedCellRange = lastMatchedCell.CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone?0:lastMatchedCell.CELL_BOOSTER_RANGE;
					int currentMatchedCellRange = m_matchedCells[i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone?0:m_matchedCells[i].CELL_BOOSTER_RANGE;
					
					maxRange = currentMatchedCellRange <= lastMatchedCellRange?lastMatchedCellRange:currentMatchedCellRange;

					lastMatchedCell.changeBoosterType(getCombinedBoosterType(cellBooster,lastMatchedCell.CELL_BOOSTER),maxRange);
				}

				// Cleared whether or not the merge ran, so the booster leaves this cell either
				// way.
				m_matchedCells[i].changeBoosterType(Almevia.IngredientBoosters.eNone);
				m_matchedCells[i].updateCellDisplay(false);
				if(nonNoneBoosterFound)
				{
					m_matchedCells[i].playCellAnimation(Almevia.CellAnimations.eChopLoop,true);
				}
			}
			// Tests the local flags after the converter bit is removed, not the cell's current
			// booster, so a cell whose booster just moved still enters pressed state while the
			// match is shorter than m_validMatchLength.
			if(cellBooster != (int)Almevia.IngredientBoosters.eNone && m_matchedCells.Count < m_validMatchLength)
			{
				m_matchedCells[i].enteredPressedState();
			}
		}
	}

	/// <summary>
	/// Returns true when sticks with strength above zero wall off the step from cell1 to cell2, the
	/// direction coming from getCellPosition(cell1, cell2). For diagonal steps one of four listed
	/// stick pairs around the shared corner must be present; a single stick never blocks. For
	/// straight steps one stick of cell2, on the side named by the same direction, decides. Any
	/// other direction returns false.
	/// </summary>
	public bool isSticksBlockingMatch(RYCell cell1 , RYCell cell2)
	{
		bool value = false;
		Almevia.Positions matchPos = getCellPosition(cell1,cell2);
		if(matchPos == Almevia.Positions.eTopRight)
		{
			RYStickUnit horizontalStickBottomCell1 = getHorizontalStickOfCellAt(cell1,Almevia.Positions.eBottom);
			RYStickUnit verticalStickLeftCell1 = getVerticalStickOfCellAt(cell1,Almevia.Positions.eLeft);

			RYStickUnit verticalStickRightCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eRight);
			RYStickUnit horizontalStickTopCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eTop);

			// A stick counts only when it exists and its STRENGTH is above 0, so broken sticks
			// stop blocking.
			bool cell1BottomHorizontalStickPresent = horizontalStickBottomCell1 != null && horizontalStickBottomCell1.STRENGTH > 0;
			bool cell1LeftVerticalStickPresent = verticalStickLeftCell1 != null && verticalStickLeftCell1.STRENGTH > 0;
			bool cell2TopHorizontalStickPresent = horizontalStickTopCell2 != null && horizontalStickTopCell2.STRENGTH > 0;
			bool cell2RightHorizontalStickPresent = verticalStickRightCell2 != null && verticalStickRightCell2.STRENGTH > 0;

			if ((cell1BottomHorizontalStickPresent == true && cell1LeftVerticalStickPresent == true) ||
				(cell1BottomHorizontalStickPresent == true && cell2TopHorizontalStickPresent == true) ||
				(cell1LeftVerticalStickPresent == true && cell2RightHorizontalStickPresent == true) ||
				(cell2RightHorizontalStickPresent == true && cell2TopHorizontalStickPresent == true)) {
				value = true; // blocked !
			} else {
				value = false; // not blocked
			}		
		}
		else if(matchPos == Almevia.Positions.eTopLeft)
		{
			RYStickUnit horizontalStickBottomCell1 = getHorizontalStickOfCellAt(cell1,Almevia.Positions.eBottom);
			RYStickUnit verticalStickRightCell1 = getVerticalStickOfCellAt(cell1,Almevia.Positions.eRight);

			RYStickUnit verticalStickLeftCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eLeft);
			RYStickUnit horizontalStickTopCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eTop);


			bool cell1BottomHorizontalStickPresent = false,cell1RightVerticalStickPresent = false,cell2TopHorizontalStickPresent = false,cell2LeftVerticalStickPresent = false;
			cell1BottomHorizontalStickPresent = horizontalStickBottomCell1 != null && horizontalStickBottomCell1.STRENGTH > 0;
			cell1RightVerticalStickPresent = verticalStickRightCell1 != null && verticalStickRightCell1.STRENGTH > 0;
			cell2TopHorizontalStickPresent = horizontalStickTopCell2 != null && horizontalStickTopCell2.STRENGTH > 0;
			cell2LeftVerticalStickPresent = verticalStickLeftCell2 != null && verticalStickLeftCell2.STRENGTH > 0;

		
			if ((cell1BottomHorizontalStickPresent == true && cell1RightVerticalStickPresent == true) ||
				(cell1BottomHorizontalStickPresent == true && cell2TopHorizontalStickPresent == true) ||
				(cell1RightVerticalStickPresent == true && cell2LeftVerticalStickPresent == true) ||
				(cell2TopHorizontalStickPresent == true && cell2LeftVerticalStickPresent== true)) {
				value = true; // blocked !
			} else {
				value = false; // not blocked
			}			
		}
		else if(matchPos == Almevia.Positions.eBottomLeft)
		{
			RYStickUnit horizontalStickBottomCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eBottom);
			RYStickUnit verticalStickLeftCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eLeft);

			RYStickUnit verticalStickRightCell1 = getVerticalStickOfCellAt(cell1,Almevia.Positions.eRight);
			RYStickUnit horizontalStickTopCell1 = getHorizontalStickOfCellAt(cell1,Almevia.Positions.eTop);

			bool cell2BottomHorizontalStickPresent = horizontalStickBottomCell2 != null && horizontalStickBottomCell2.STRENGTH > 0;
			bool cell2LeftVerticalStickPresent = verticalStickLeftCell2 != null && verticalStickLeftCell2.STRENGTH > 0;
			bool cell1TopHorizontalStickPresent = horizontalStickTopCell1 != null && horizontalStickTopCell1.STRENGTH > 0;
			bool cell1RightVerticalStickPresent = verticalStickRightCell1 != null && verticalStickRightCell1.STRENGTH > 0;

			if ((cell2BottomHorizontalStickPresent == true && cell2LeftVerticalStickPresent == true) ||
				(cell2BottomHorizontalStickPresent== true && cell1TopHorizontalStickPresent == true) ||
				(cell2LeftVerticalStickPresent== true && cell1RightVerticalStickPresent == true) ||
				(cell1TopHorizontalStickPresent== true && cell1RightVerticalStickPresent == true)) {
				value = true; // blocked !
			} else {
				value = false; // not blocked
			}			
		}
		else if(matchPos == Almevia.Positions.eBottomRight)
		{
			RYStickUnit horizontalStickBottomCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eBottom);
			RYStickUnit verticalStickRighCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eRight);

			RYStickUnit verticalStickLeftCell1 = getVerticalStickOfCellAt(cell1,Almevia.Positions.eLeft);
			RYStickUnit horizontalStickTopCell1 = getHorizontalStickOfCellAt(cell1,Almevia.Positions.eTop);

			bool cell2BottomHorizontalStickPresent = false,cell1RightVerticalStickPresent = false,cell2TopHorizontalStickPresent = false,cell2LeftVerticalStickPresent = false;
			cell2BottomHorizontalStickPresent = horizontalStickBottomCell2 != null && horizontalStickBottomCell2.STRENGTH > 0;
			cell1RightVerticalStickPresent = verticalStickRighCell2 != null && verticalStickRighCell2.STRENGTH > 0;
			cell2TopHorizontalStickPresent = horizontalStickTopCell1 != null && horizontalStickTopCell1.STRENGTH > 0;
			cell2LeftVerticalStickPresent = verticalStickLeftCell1 != null && verticalStickLeftCell1.STRENGTH > 0;

			
			if ((cell2BottomHorizontalStickPresent == true && cell1RightVerticalStickPresent == true) ||
				(cell2BottomHorizontalStickPresent == true && cell2TopHorizontalStickPresent == true) ||
				(cell1RightVerticalStickPresent == true && cell2LeftVerticalStickPresent == true) ||
				(cell2TopHorizontalStickPresent== true && cell2LeftVerticalStickPresent == true)) {
				value = true; // blocked !
			} else {
				value = false; // not blocked
			}			
		}
		//sides
		else if(matchPos == Almevia.Positions.eLeft)
		{
			RYStickUnit verticalStickRightCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eLeft);

			bool cell2RightVerticalStickPresent = verticalStickRightCell2 != null && verticalStickRightCell2.STRENGTH > 0;

			if (cell2RightVerticalStickPresent == true) 
			{
				value = true; // blocked !
			}
			else 
			{
				value = false; // not blocked
			}		
		}
		else if(matchPos == Almevia.Positions.eRight)
		{
			RYStickUnit verticalStickLeftCell2 = getVerticalStickOfCellAt(cell2,Almevia.Positions.eRight);

			bool cell2LeftVerticalStickPresent = verticalStickLeftCell2 != null && verticalStickLeftCell2.STRENGTH > 0;

			if (cell2LeftVerticalStickPresent == true) 
			{
				value = true; // blocked !
			} 
			else 
			{
				value = false; // not blocked
			}		
		}
		else if(matchPos == Almevia.Positions.eTop)
		{
			RYStickUnit horizontalStickBottomCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eTop);

			bool cell2BottomHorizontalStickPresent = horizontalStickBottomCell2 != null && horizontalStickBottomCell2.STRENGTH > 0;

			if (cell2BottomHorizontalStickPresent == true) 
			{
				value = true; // blocked !
			}
			else 
			{
				value = false; // not blocked
			}		
		}
		else if(matchPos == Almevia.Positions.eBottom)
		{
			RYStickUnit horizontalStickTopCell2 = getHorizontalStickOfCellAt(cell2,Almevia.Positions.eBottom);

			bool cell2TopHorizontalStickPresent = horizontalStickTopCell2 != null && horizontalStickTopCell2.STRENGTH > 0;

			if (cell2TopHorizontalStickPresent == true ) 
			{
				value = true; // blocked !
			}
			else 
			{
				value = false; // not blocked
			}		
		}
		return value;
	}

	/// <summary>
	/// Lowers BLOCKER_POS_MOVES by one on every cell holding either eater blocker type; every grid
	/// slot must hold a cell. There is no lower bound here, so the counter can fall below zero.
	/// </summary>
	private void updateCellEatersMoves()
	{
		for(int i = 0;i < m_GridRowCount;i++)
			for(int j = 0;j < m_GridColumnCount;j++)
			{
			if(m_cells[i,j].CELL_BLOCKER == Almevia.IngredientBlockers.eSelfSameColorEater || m_cells[i,j].CELL_BLOCKER == Almevia.IngredientBlockers.eColorEater)
					m_cells[i,j].BLOCKER_POS_MOVES -=1;
			}
	}

	/// <summary>
	/// A coroutine, so it runs through StartCoroutine. The outer loop runs once, so only case 0 is
	/// taken. Each eSelfSameColorEater whose BLOCKER_POS_MOVES is 0 or less is stepped four times,
	/// top-left, top-right, bottom-right, bottom-left, waiting 0.18 s and 0.28 s around each step,
	/// about 1.84 s per eater, and the grid scan resumes after the waits.
	/// </summary>
	private IEnumerator moveCellEaters()
	{
		int totalCellEaters = 1;
		List<RYCell> movedCellEaters;
		bool isSelectMode;

		for(int i = 0;i < totalCellEaters;i++)
		{
			movedCellEaters = new List<RYCell>();
			for(int j = 0;j < m_GridRowCount;j++)
			{
				for(int k = 0;k < m_GridColumnCount;k++)
				{
					if(m_cells[j,k].CELL_BLOCKER == Almevia.IngredientBlockers.eSelfSameColorEater)
					{
						if(m_cells[j,k].BLOCKER_POS_MOVES <= 0)
						{
							// Remembers whether the selected animation was running so it can be
							// restored after each step, then resets it.
							isSelectMode = false;
							if(m_cells[j,k].getCurrentRunningAnimation() == Almevia.CellAnimations.eBlockerSelected)
								isSelectMode = true;
							m_cells[j,k].resetBlockerSelectionAnimation();
							switch(i)
							{
							case 0:
								RYUtilities.PrintListOfCells(movedCellEaters,"eater list :  ");
								// m_cells[j,k] is read again for every step, so index and position
								// come from whichever cell sits in that slot at that moment; the
								// same movedCellEaters list is passed to all four calls.
								moveCellEaterTo(m_cells[j,k].CELL_INDEX,m_cells[j,k].X,m_cells[j,k].Y,Almevia.Positions.eTopLeft,movedCellEaters);

								yield return new WaitForSeconds(0.18f);
								if(isSelectMode)
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eBlockerSelected,true);
								else
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eIdle,true);
								yield return new WaitForSeconds(0.28f);

								moveCellEaterTo(m_cells[j,k].CELL_INDEX,m_cells[j,k].X,m_cells[j,k].Y,Almevia.Positions.eTopRight,movedCellEaters);
								yield return new WaitForSeconds(0.18f);
								if(isSelectMode)
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eBlockerSelected,true);
								else
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eIdle,true);
								yield return new WaitForSeconds(0.28f);

								moveCellEaterTo(m_cells[j,k].CELL_INDEX,m_cells[j,k].X,m_cells[j,k].Y,Almevia.Positions.eBottomRight,movedCellEaters);
								yield return new WaitForSeconds(0.18f);
								if(isSelectMode)
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eBlockerSelected,true);
								else
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eIdle,true);
								yield return new WaitForSeconds(0.28f);

								moveCellEaterTo(m_cells[j,k].CELL_INDEX,m_cells[j,k].X,m_cells[j,k].Y,Almevia.Positions.eBottomLeft,movedCellEaters);
								yield return new WaitForSeconds(0.18f);
								if(isSelectMode)
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eBlockerSelected,true);
								else
									m_cells[j,k].playCellAnimation(Almevia.CellAnimations.eIdle,true);
								yield return new WaitForSeconds(0.28f);
								break;
							}

							RYUtilities.PrintListOfCells(movedCellEaters,"eater list =  ");
						}
					}
				}
			}
		}

	}
}
