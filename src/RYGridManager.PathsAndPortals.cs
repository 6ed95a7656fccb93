using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using System;
using System.Threading;
using DG.Tweening;
using Almevia;

public partial class RYGridManager : MonoBehaviour 
{
	#region PUBLIC_METHODS

	/// <summary>
	/// Only column y is scanned; x is not used, so every honey jar in that column stops affecting
	/// honey and switches its honey animation, whichever row it sits in.
	/// </summary>
	public void SetHoneyJarDestroyTurn(int x, int y)
	{
		for (int rowIndex = 0;rowIndex< m_GridRowCount; rowIndex++) 
		{			
			if (m_cells [rowIndex, y].CELL_BLOCKER == IngredientBlockers.eHoneyJar) 
			{
				m_cells [rowIndex, y].CAN_AFFECT_HONEY_JAR = false;
				m_cells[rowIndex,y].ChageHoneyAnimation ();
			}
		}
	}

	/// <summary>
	/// Scans column y from the top row (0) downward for the first honey blocker. If one is found,
	/// the result depends on the strength of the cell at (x, y), not of the honey cell: any
	/// strength other than 1 gives true.
	/// </summary>
	public bool IsHoneyExistBelowHoneyJar(int x, int y)
	{
		bool didHoneyExists = false;
		int rowIndex = 0;
		for (; rowIndex< m_GridRowCount; rowIndex++) 
		{			
			if (m_cells [rowIndex, y].CELL_BLOCKER == IngredientBlockers.eHoney) 
			{
				if (m_cells [x, y].BLOCKER_STRENGTH != 1) {						
					didHoneyExists = true;
				}
				else 
				{
					didHoneyExists = false;
				}
				break;
			}
		}

		// Reaching m_GridRowCount means no honey was found anywhere in the column.
		if (rowIndex == m_GridRowCount && m_cells [x, y].CAN_AFFECT_HONEY_JAR) 
		{
			didHoneyExists = true;
		}
		//If the honeyjar is beneath a marshmallow and its strength is 2 then we have to call this function once again because there is a chance we used to get fake out by `cells[rowIndex , columnIndex].CAN_AFFECT_HONEY_JAR` is "True".
		else if (rowIndex == m_GridRowCount && !m_cells [x, y].CAN_AFFECT_HONEY_JAR && m_cells [x, y].BLOCKER_STRENGTH != 1)
		{			
			didHoneyExists = true;
		}

		return didHoneyExists;
	}

	/// <summary>
	/// True if any cell in column y holds honey. x is not used, and the jar's own row is not
	/// checked against the honey's row.
	/// </summary>
	public bool IsHoneyJarHaseHoney(int x, int y)
	{
		bool hasHoney = false;
		int rowIndex = 0;
		for (; rowIndex < m_GridRowCount; rowIndex++) 
		{			
			if (m_cells [rowIndex, y].CELL_BLOCKER == IngredientBlockers.eHoney) 
			{
				hasHoney = true;
				break;
			}
		}
		return hasHoney;
	}
	#endregion



	#region PRIVATE_METHODS
	/// <summary>
	/// Rows and columns are walked from the bottom-right corner up. Spawn markers are placed at
	/// once, but honey jars are only collected here, so their column backgrounds are drawn in a
	/// second pass. Nothing is created when the level has no initial layout.
	/// </summary>
	void createSpawnPointIndicator ()
	{
		RYCellDetails [,] cellDetails = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) ;
		List<RYCell> allHoneyJars = new List<RYCell>();
		if (cellDetails != null)
		{
			for (int rowIndex = m_GridRowCount - 1; rowIndex >= 0; rowIndex--) 
			{
				for (int columnIndex = m_GridColumnCount - 1; columnIndex >= 0; columnIndex--) 
				{
					if (cellDetails [rowIndex, columnIndex] != null && cellDetails [rowIndex, columnIndex].SPAWN_TYPE != IngredientBlockers.eNone) 
					{
						// The indicator takes the cell's position, parent and scale so it lines up
						// with the cell and moves with the grid.
						GameObject cell = Instantiate (pSpawnIndicator, Vector2.one, pSpawnIndicator.transform.rotation);
						cell.transform.position = m_cells [rowIndex, columnIndex].gameObject.transform.position;
						cell.transform.parent = m_cells [rowIndex, columnIndex].gameObject.transform.parent;
						cell.transform.localScale = m_cells [rowIndex, columnIndex].transform.localScale;
						cell.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = RYCellDisplayManager.SharedInstance().GetSpawnIndicatorSprite(cellDetails [rowIndex, columnIndex].SPAWN_TYPE);
					}

					if (cellDetails [rowIndex, columnIndex] != null && cellDetails [rowIndex, columnIndex].CELL_BLOCKER == IngredientBlockers.eHoneyJar) 
					{
						allHoneyJars.Add(m_cells [rowIndex, columnIndex]);
					}
				}
			}

			if(allHoneyJars.Count > 0)
			{
				Sprite[] honeyJarCellBGsprites = RYCellDisplayManager.SharedInstance().GetBGSpriteForHoneyJar();
				// Jar column backgrounds are stretched past the cell size (1.6 × 1.72) so
				// neighbouring tiles overlap without gaps. With a cell scale of 0.5, the tile
				// becomes 0.8 × 0.86.
				Vector3 scaleModifier = new Vector3(1.6f, 1.72f, 1f);

				for(int jarIndex = 0; jarIndex < allHoneyJars.Count; jarIndex++)
				{
					RYCell honeyJarCell = allHoneyJars[jarIndex];
					// A tile is placed in every row below the jar, ending either at the bottom row
					// or at the last row before an invalid cell. The end tile uses sprite [1] and
					// the others use sprite [0], so the sprite array must hold at least two
					// entries.
					for (int belowRow = honeyJarCell.X+1; belowRow < m_GridRowCount; belowRow++) 
					{
						// This check has to come before the belowRow + 1 lookup in the next
						// branch, or that lookup would read past the last row.
						if (belowRow == m_GridRowCount - 1)
						{							
							GameObject cell = Instantiate (pSpawnIndicator, Vector2.one, pSpawnIndicator.transform.rotation);
							cell.transform.position = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.position;
							cell.transform.parent = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.parent;								
							cell.transform.localScale = new Vector3((m_cells [belowRow, honeyJarCell.Y].transform.localScale.x * scaleModifier.x), (m_cells [belowRow, honeyJarCell.Y].transform.localScale.y * scaleModifier.y), 1f);
							cell.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = honeyJarCellBGsprites[1];	
							break;
						}
						else if (m_cells[belowRow + 1, honeyJarCell.Y].CELL_TYPE == CellTypes.eInvalid)
						{							
							GameObject cell = Instantiate (pSpawnIndicator, Vector2.one, pSpawnIndicator.transform.rotation);
							cell.transform.position = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.position;
							cell.transform.parent = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.parent;								
							cell.transform.localScale = new Vector3((m_cells [belowRow, honeyJarCell.Y].transform.localScale.x * scaleModifier.x), (m_cells [belowRow, honeyJarCell.Y].transform.localScale.y * scaleModifier.y), 1f);
							cell.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = honeyJarCellBGsprites[1];
							break;
						}
						else
						{
							GameObject cell = Instantiate (pSpawnIndicator, Vector2.one, pSpawnIndicator.transform.rotation);
							cell.transform.position = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.position;
							cell.transform.parent = m_cells [belowRow, honeyJarCell.Y].gameObject.transform.parent;																			
							cell.transform.localScale = new Vector3((m_cells [belowRow, honeyJarCell.Y].transform.localScale.x * scaleModifier.x), (m_cells [belowRow, honeyJarCell.Y].transform.localScale.y * scaleModifier.y), 1f);
							cell.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = honeyJarCellBGsprites[0];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lays collectibles out on a centred grid. The horizontal pitch is m_baseHeight × 1.11098901
	/// and the vertical pitch is m_baseHeight. halfColumns is (n − 1) / 2 for an even count and
	/// integer n / 2 for an odd count. For 8 columns that is 3.5, and for 7 columns it is 3. With a
	/// base height of 1 and 8 columns, x starts at −3.5 × 1.111 ≈ −3.888.
	/// </summary>
	void createCollectibleLayOut ()
	{
		float halfColumns = m_GridColumnCount % 2 != 1 ? (m_GridColumnCount - 1) / 2f : m_GridColumnCount / 2;
		float x = -(halfColumns * (m_baseHeight + m_baseHeight * 0.11098901f));
		float y = -(m_baseHeight / 2f);

		RYCellDetails [,] cellDetails = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) ;
		if (cellDetails != null) 
		{
			for (int rowIndex = m_GridRowCount - 1; rowIndex >= 0; rowIndex--) 
			{			
				for (int columnIndex = m_GridColumnCount - 1; columnIndex >= 0; columnIndex--) 
				{
					Collectibles collectibleId = Collectibles.eNone;
					if (m_cells [rowIndex, columnIndex].CELL_TYPE != CellTypes.eInvalid) 
					{
						RYCellDetails currentCellDetails = cellDetails [rowIndex, columnIndex];
						if (currentCellDetails != null) 
						{
							collectibleId = currentCellDetails.COLLECTIBLE_ID;
						}
					} 

					if (collectibleId != Collectibles.eNone) 
					{
						// Both arrays are created only when the first collectible is found, so
						// they stay null on levels without collectibles. Code that reads them must
						// check for null.
						if (m_collectiblesLayout == null)
						{
							m_collectiblesLayout = new RYCollectible[m_GridRowCount, m_GridColumnCount];
							mTableClothAnimationPos = new Almevia.Positions[m_GridRowCount, m_GridColumnCount];
						}

						if (m_collectiblesLayout [rowIndex, columnIndex] == null) 
						{							
							// Tablecloth collectibles are scaled a little larger and taller
							// (1.2299 and 1.2599 against 1.1099) so adjacent cloths overlap into
							// one continuous cover.
							if (collectibleId == Collectibles.ePurpleCrisCross || collectibleId == Collectibles.eBlueChecks || collectibleId == Collectibles.eBlueCrisCross1 || collectibleId == Collectibles.eBlueCrisCross2) {
								Vector3 collectiblePosition = new Vector3 (x + ((m_baseHeight + m_baseHeight * 0.11098901f) * columnIndex), y - (m_baseHeight * 1f * rowIndex));
								GameObject layoutCollectible = GameObject.Instantiate (p_collectible, collectiblePosition, p_collectible.transform.rotation) as GameObject;
								layoutCollectible.transform.localScale = new Vector3 ((m_baseHeight * 1.2298901f) / 1.5f, (m_baseHeight * 1.2598901f) / 1.5f, 1f);
								m_collectiblesLayout [rowIndex, columnIndex] = layoutCollectible.GetComponent<RYCollectible> ();
								// The new object starts out empty. The real id is assigned below,
								// in the same way as for a slot that was already filled.
								m_collectiblesLayout [rowIndex, columnIndex].setCollectible (Collectibles.eNone, false);
								layoutCollectible.transform.SetParent (mBaseHolder.transform);
							} else {
								Vector3 collectiblePosition = new Vector3 (x + ((m_baseHeight + m_baseHeight * 0.11098901f) * columnIndex), y - (m_baseHeight * 1f * rowIndex));
								GameObject layoutCollectible = GameObject.Instantiate (p_collectible, collectiblePosition, p_collectible.transform.rotation) as GameObject;
								layoutCollectible.transform.localScale = new Vector3 ((m_baseHeight * 1.1098901f) / 1.5f, (m_baseHeight * 1.1098901f) / 1.5f, 1f);
								m_collectiblesLayout [rowIndex, columnIndex] = layoutCollectible.GetComponent<RYCollectible> ();
								m_collectiblesLayout [rowIndex, columnIndex].setCollectible (Collectibles.eNone, false);
								layoutCollectible.transform.SetParent (mBaseHolder.transform);
							}														
						}
						
						if (m_collectiblesLayout [rowIndex,columnIndex] != null) 
						{
							m_collectiblesLayout[rowIndex,columnIndex].setCollectible (collectibleId, false);
							// Cells are visited from the bottom-right corner, so when several
							// tablecloths exist, mTableClothId ends up as the one found last: the
							// lowest row index, and within that row the lowest column.
							if (collectibleId == Collectibles.ePurpleCrisCross || collectibleId == Collectibles.eBlueChecks || collectibleId == Collectibles.eBlueCrisCross1 || collectibleId == Collectibles.eBlueCrisCross2) {
								mTableClothId = collectibleId;
							}
						}
					}
				}
			}	
		}		
	}

    bool cellsMovingInRow (int rowIndex)
    {
        bool isMoving = false;

        for (int columnIndex = 0; columnIndex < m_GridColumnCount; columnIndex++) 
        {
            if (m_cells [rowIndex, columnIndex].CELL_MOVING)
            {
                isMoving = true;
                break;
            }
        }

        return isMoving;
    }
		
	/// <summary>
	/// Returns null, not an empty list, when ids is null or empty. The positions are world
	/// positions of the grid markers, listed in the same order as ids.
	/// </summary>
	List<Vector3> getPathByGridIds (List<int> ids)
	{
		List<Vector3> gridPath = null;

		if (ids == null || ids.Count == 0) 
		{
			return gridPath;
		}

		gridPath = new List<Vector3>();

		for (int index = 0; index < ids.Count; index++) 
		{
			int row = getRowIndexById (ids [index]);
			int column = getColumnIndexById (ids [index]);
			gridPath.Add (m_gridPositions[row,column].transform.position);
		}

		return gridPath;
	}

	/// <summary>
	/// Returns null for null or empty input. Otherwise it gives one entry per id, and each entry is
	/// eNone when the grid has no portals.
	/// </summary>
	List<CellPortalType> getPortalExistsByGridIds (List<int> inIds)
	{
		List<CellPortalType> gridPath = null;
		CellPortalType type = CellPortalType.eNone;
		if (inIds != null && inIds.Count > 0) 
		{
			gridPath = new List<CellPortalType>();

			for(int index = 0; index < inIds.Count; index++)
			{
				int x = getRowIndexById(inIds[index]);
				int y = getColumnIndexById(inIds[index]);

				type = getPortalTypeAtPosition(x,y);
				gridPath.Add(type);
			}

		}
		return gridPath;
	}

	CellPortalType getPortalTypeAtPosition (int x, int y)
	{
		CellPortalType type = CellPortalType.eNone;
		if(m_portalCells != null)
		{
			type = m_portalCells [x, y].PORTAL_TYPE;
		}
		return type;
	}

	/// <summary>
	/// A valid cell is an exit only if all of these hold: no bottom stick, or a bottom stick with
	/// strength 3 or less; the cell is not a portal entry; and every cell below it in the column is
	/// invalid. A stick stronger than 3 blocks the exit.
	/// </summary>
	bool isAItemExitPoint (RYCell cell)
	{
		bool isExitPoint = false;
		if (cell.CELL_TYPE != CellTypes.eInvalid) 
		{
			isExitPoint = true;

			RYStickUnit bottomStick = getHorizontalStickOfCellAt (cell, Positions.eBottom);
			if (bottomStick == null || bottomStick.STRENGTH <= 3) 
			{
				if (m_portalCells == null || (m_portalCells != null && m_portalCells [cell.X,cell.Y].PORTAL_TYPE != CellPortalType.eEntry)) 
				{
					for (int rowIndex = cell.X + 1; rowIndex < m_GridRowCount; rowIndex++) 
					{
						if (m_cells [rowIndex, cell.Y].CELL_TYPE != CellTypes.eInvalid) {
							isExitPoint = false;
							break;
						}
					}
				}
				else
				{
					isExitPoint = false;
				}
			}
			else if (bottomStick.STRENGTH > 3) 
			{
				isExitPoint = false;
			}
		}
		return isExitPoint;
	}

	/// <summary>
	/// Arrows are shown only when some goal collects an ingredient type listed in
	/// kItemTypesIngredients. Otherwise the board gets no arrows.
	/// </summary>
	void createItemArrows ()
	{
		bool shouldCreateArrows = false;
		List<GoalDetail> currentLevelGoals = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		for (int goalIndex = 0; goalIndex < currentLevelGoals.Count; goalIndex++) 
		{
			if (currentLevelGoals [goalIndex].GOAL_TYPE == Almevia.GoalType.eIngredient && RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((Almevia.IngredientsType)currentLevelGoals [goalIndex].SubType)) 
			{
				shouldCreateArrows = true;
				break;
			}
		}

		if (shouldCreateArrows) 
		{
			for (int rowIndex = 0; rowIndex < m_GridRowCount; rowIndex++) 
			{
				for (int columnIndex = 0; columnIndex < m_GridColumnCount; columnIndex++) 
				{
					if (isAItemExitPoint (m_cells [rowIndex, columnIndex])) 
					{
						// The arrow sits one third of a cell below the exit cell's centre.
						Vector3 arrowPosition = m_cells [rowIndex, columnIndex].transform.position + new Vector3 (0f, -m_baseHeight / 3f, 0f);
						GameObject arrow = GameObject.Instantiate (p_arrow, arrowPosition, Quaternion.identity) as GameObject;
						arrow.transform.localScale = new Vector3 ((m_baseHeight * 1.1098901f) / 1.5f, (m_baseHeight * 1.1098901f) / 1.5f, 1f);
						arrow.transform.SetParent(m_currentGrid.transform);
						// Each arrow prefab adds two RYMoveArrow entries, read from its children 0
						// and 1, so the prefab must keep both children in that order.
						mMoveArrows.Add(arrow.transform.GetChild (0).GetComponent<RYMoveArrow> ());
						mMoveArrows.Add(arrow.transform.GetChild (1).GetComponent<RYMoveArrow> ());
					}
				}
			}
		}
	}

#if REPEAT_OF_RYGRIDMANAGER_CELL_FALL
	/// <summary>
	/// Refills the board one row per frame, starting from the bottom row, then settles goals, the
	/// timer and the game state once all rows have been handled.
	/// </summary>
	IEnumerator cellFall ()
	{
		var threads = new List<RYCell>(); 
		var tempCells = new RYCell[m_GridRowCount, m_GridColumnCount];
		var nThreads = Almevia.RYPooler.SharedInstance ().GetObject<Almevia.RYGridManagerCeilFallThreads> ();
		var oldThreads = Almevia.RYPooler.SharedInstance ().GetObject<List<RYCell>> ();
		RYCell temporyCell = null;

        for (int rowIndex = m_GridRowCount - 1; rowIndex >= 0; rowIndex--)
        {
            List<int> freeCells = new List<int> ();
            List<int> freeRows = new List<int>();
            for (int columnIndex = m_GridColumnCount - 1; columnIndex >= 0; columnIndex--)
            {
                temporyCell = m_cells[rowIndex, columnIndex];

                // Star-matched cells are cleared before the empty check below. An already empty
                // cell is hidden and unmatched. Candle, water and spawner cells keep their item.
                if (temporyCell.hasStarMatch())
                {
                    if (temporyCell.ITEM_NAME == Items.eNone)
                    {
                        temporyCell.CELL_MATCHED = false;
                        temporyCell.transform.localScale = new Vector3(0, 0);
                    }
                    else if (temporyCell.CELL_TYPE != CellTypes.eCandle && temporyCell.CELL_TYPE != CellTypes.eWater && temporyCell.CELL_TYPE != CellTypes.eSpawner)
                    {
                        temporyCell.ITEM_NAME = Items.eNone;
                    }
                }

                if (!temporyCell.CELL_MATCHED)
                {
                    if (temporyCell.CELL_TYPE != CellTypes.eInvalid && temporyCell.CELL_TYPE != CellTypes.eInvalidBG & temporyCell.ITEM_NAME == Items.eNone)
                    {

                        if (temporyCell.ITEM_NAME == Items.eNone && temporyCell.CELL_BLOCKER != IngredientBlockers.eInvalid &&
                            entryExistForCell(temporyCell) && temporyCell.SwapperStatus != SwapperStatus.eRight)
                        {
                            int diagonalCount = 0;
                            // An empty cell is first filled diagonally from its left or right
                            // neighbour when that neighbour allows it. Only cells that got no
                            // diagonal fill are recorded as free for the straight fall.
                            if (columnIndex - 1 >= 0 && temporyCell.CELL_TYPE != CellTypes.eInvalid && !temporyCell.CELL_MATCHED)
                            {
                                if (canccelDiagonalFill(columnIndex - 1, rowIndex, InGridMENU.MoveDirection.LEFT))
                                {
                                    RYCell cell = m_cells[rowIndex, columnIndex - 1];

                                    cell.CELL_FALLING = true;
                                    cell.CELL_FILL_DIRECTION = InGridMENU.MoveDirection.RIGHT;
                                    cell.nextPos = new Vector3(temporyCell.transform.localPosition.x, temporyCell.transform.localPosition.y);
                                    // The entry position defaults to the neighbour itself and
                                    // moves one more step out only when that cell is a real,
                                    // non-spawner cell. This keeps the fill from starting on a
                                    // blocker.
                                    cell.FILL_ENTRY_POSITION = cell.gameObject.transform.localPosition;
                                    //To avoid blocker cell as fill entry position
                                    if(cell.Left != null && cell.Left.CELL_TYPE != CellTypes.eInvalid && cell.Left.CELL_TYPE != CellTypes.eSpawner)
                                    {
                                        cell.FILL_ENTRY_POSITION = cell.Left.gameObject.transform.localPosition;
                                    }

                                    // FALL_DELAY_TIME is added to any duration the cell already
                                    // carried. The duration is reset to 0 right after the tween is
                                    // created, so the extra time applies to this fall only.
                                    cell.falltimeDuration = RYGamePlayer.SharedInstance().FALL_DELAY_TIME + cell.falltimeDuration;
                                    cell.gameObject.transform.DOLocalMove(cell.nextPos, cell.falltimeDuration).SetEase(Ease.Linear).SetDelay(0.011f).OnComplete(() => { cell.CELL_FALLING = false; });
                                    cell.falltimeDuration = 0;

                                    // Links are set both ways so either cell can find its diagonal
                                    // partner.
                                    temporyCell.DiagonalCell = cell;
                                    cell.DiagonalCell = temporyCell;

                                    diagonalCount++;
                                }
                            }

                            if (columnIndex + 1 < m_GridColumnCount && temporyCell.CELL_TYPE != CellTypes.eInvalid && !temporyCell.CELL_MATCHED)
                            {
                                if (canccelDiagonalFill(columnIndex + 1, rowIndex, InGridMENU.MoveDirection.RIGHT))
                                {
                                    RYCell cell = m_cells[rowIndex, columnIndex + 1];
                                    cell.CELL_FALLING = true;
                                    cell.CELL_FILL_DIRECTION = InGridMENU.MoveDirection.LEFT;
                                    cell.nextPos = new Vector3(temporyCell.transform.localPosition.x, temporyCell.transform.localPosition.y);
                                    cell.FILL_ENTRY_POSITION = cell.gameObject.transform.localPosition;
                                    //To avoid blocker cell as fill entry position
                                    if (cell.Right != null && cell.Right.CELL_TYPE != CellTypes.eInvalid && cell.Right.CELL_TYPE != CellTypes.eSpawner)
                                    {
                                        cell.FILL_ENTRY_POSITION = cell.Right.gameObject.transform.localPosition;
                                    }

                                    cell.falltimeDuration = RYGamePlayer.SharedInstance().FALL_DELAY_TIME + cell.falltimeDuration;
                                    cell.gameObject.transform.DOLocalMove(cell.nextPos, cell.falltimeDuration).SetEase(Ease.Linear).SetDelay(0.011f).OnComplete(() => { cell.CELL_FALLING = false; });
                                    cell.falltimeDuration = 0;

                                    temporyCell.DiagonalCell = cell;
                                    cell.DiagonalCell = temporyCell;

                                    diagonalCount++;
                                }
                            }

                            if (temporyCell != null && diagonalCount <= 0)
                            {
                                freeCells.Add(columnIndex);
                                freeRows.Add (rowIndex);
                            }
                            else
                            {
                                // Clearing temporyCell here means that if the last cell visited in
                                // the row (column 0) was diagonally filled, no move thread is
                                // started for the row.
                                temporyCell = null;
                            }
                        }
                            
                    }
                }	
	
            }

            if (temporyCell != null) 
			{
				// Row buffers are reused from the pool when one is available and only allocated
				// when the pool is empty. New buffers are sized by m_GridColumnCount.
				RYCell[] cs = null;
				if (nThreads.Threads.Count <= 0) {
					cs = new RYCell[m_GridColumnCount];
				}else{
					GC.SuppressFinalize (cs = nThreads.Threads.Dequeue ());
				}

				RYCell[] cellArray = m_cells.GetRow (rowIndex);
				for (int cellIndex = 0; cellIndex < cellArray.Length; cellIndex++) {
					cs [cellIndex] = cellArray [cellIndex];
				}

				int threadRowIndex = rowIndex;
				List<int> threadFreeCells = new List<int> (freeCells);
				List<int> threadFreeRows = new List<int> (freeRows);
				Thread t = new Thread (() => moveCells (cs, threadRowIndex, threadFreeCells, threadFreeRows));
				t.Start ();

                temporyCell = null;
			}

			// New collectibles spawn only when column 0 of the row is an empty entry cell that is
			// not a right-hand swapper.
			if (entryExistForCell (m_cells [rowIndex, 0]) && m_cells [rowIndex, 0].SwapperStatus != SwapperStatus.eRight) {
				if (m_cells [rowIndex, 0].ITEM_NAME == Items.eNone) 
				{
					CreateCollectibles (freeCells, rowIndex);
				}
			}

			// Yielding after each row spreads the refill over frames, so lower rows start moving
			// before upper rows are processed.
			yield return null;
		}

        print ("Coming to cell fall completion");
		// The short 0.075 s wait lets the final moves settle before goals and stability are read.
		yield return YGlobal.GameManager.StartCoroutine ((YGlobal.GameManager as RYGameManager).DelayCoroutine(0.075f));

        //To avoid goals counts to be stop at 9
        checkForScoreUpdate();
		RYHudCanvasManager.SharedInstance ().DisableGoalCrossSymbols ();

		bool isActionEnemyKilled = RYGamePlayer.SharedInstance ().AllowKillEnemy;
		int ennemyCount = RYNPCManager.Instance ().NPCCount;
		if (isActionEnemyKilled) 
		{
			if (ennemyCount <= 0) 
			{									
				RYHudCanvasManager.SharedInstance ().MarkGoalCompleted (GoalType.eKillEnemy);
			} 
			else 
			{				
				RYHudCanvasManager.SharedInstance ().MarkGoalInCompleted (GoalType.eKillEnemy);
			}
		}

		symbolsNeverFall ();

		Shake ();
		// isCellUnstable must run on every cell before CELL_UNSTABLE is read. A single unstable
		// cell marks the whole grid unstable, and an unstable grid blocks a win.
		bool gridIsStable = true;

		for (int rowIndex = 0; rowIndex < m_GridRowCount; rowIndex++) 
		{
			for (int columnIndex = m_GridColumnCount - 1; columnIndex >= 0; columnIndex--) 
			{
				isCellUnstable (m_cells [rowIndex, columnIndex]);
				if (m_cells[rowIndex, columnIndex].CELL_UNSTABLE) {
					gridIsStable = false;
				}
			}
		}

		if ((!RYGamePlayer.SharedInstance().AllowKillEnemy && RYGamePlayer.SharedInstance().CheckIsLocationGoalCompelted()) == false) {
			StartCoroutine (goalsOut (null, true));
			StartCoroutine (checkScore());
		}

		// The move timer resumes counting only when none of these holds: the level's VisitingHours
		// is above the time left, a swapper is active, or the board has a spawner, candle, star or
		// lamp obstacle.
		int timerDown = 0;
		if(RYGridConfigManger.Instance().getLevelDetailsByLevelIndex(RYGamePlayer.SharedInstance().CURRENT_LEVEL).VisitingHours > RYMoveLeftTimer.SharedInstance().LEFT_TIME)
		{
			timerDown++;
		}
		if(RYGamePlayer.SharedInstance().SWAPPER_ACTIVE)
		{
			timerDown++;
		}
		foreach(var SpecialCell in RYGridManager.SharedInstance().GetObstacleCells())
		{
			if(SpecialCell.CELL_TYPE == CellTypes.eSpawner || SpecialCell.CELL_TYPE == CellTypes.eCandle || SpecialCell.CELL_TYPE ==  CellTypes.eStar || SpecialCell.CELL_TYPE == CellTypes.eLamp)
			{
				timerDown++;
				break;
			}
		}
		if(timerDown == 0)	
		{
			RYMoveLeftTimer.SharedInstance().canCountDown = true;
		}

		// The order of these checks matters. Running out of moves is tested before the win check,
		// so a board with zero moves ends as moves-over even when the win conditions are also met.
		// Celebrity boosters stop zero moves from ending the level, except in Sea Town adventure,
		// where reaching zero always ends it.
		if (RYGamePlayer.SharedInstance().CURRENT_MOVES <= 0 && RYGamePlayer.SharedInstance().CurrentWorldType == LocationType.eAdventureSeaTown)
        {
			RYGameLogicManager.SharedInstance().setGameState(RYGameConstants.GAME_MOVES_OVER);
        }
        else if (RYGamePlayer.SharedInstance().CURRENT_MOVES == 0 && (RYGamePlayer.SharedInstance().CurrentBoosterType != BoosterType.eCelebrity) &&	(RYGamePlayer.SharedInstance().CurrentBoosterType != BoosterType.eCelebrityPhone) )
		{
			RYGameLogicManager.SharedInstance().setGameState(RYGameConstants.GAME_MOVES_OVER);
		}
		else if (RYCustomerManager.SharedInstance().lstActiveSlots.Count <= 0 && ennemyCount <= 0 && RYMoveLeftTimer.SharedInstance().LEFT_TIME < 0 && gridIsStable)
		{
			RYGameLogicManager.SharedInstance().setGameState(RYGameConstants.GAME_OVER_WON);
			YYSFXManager.SharedInstance().stopLevelCompleteSound = true;
		}
		else
		{
			RYGameLogicManager.SharedInstance().setGameState(RYGameConstants.GAME_PLAYING);
		}

		if (!RYLocationMapManager.SharedInstance ().IS_ADVENTURE && !(RYTutorialManager.SharedInstance ().TUTORIAL_ON && (RYGamePlayer.SharedInstance ().currentStepCount == 19 || RYGamePlayer.SharedInstance ().currentStepCount == 14))) 
		{
			// With three or more boosters on the board, or an unstable grid, the booster timer
			// simply resumes and no new booster check runs.
			if (getAllBoosters ().Count >= 3 || gridIsStable == false) 
			{
				resumeBoosterTimer ();
			} 
			else 
			{
				YGlobal.GameManager.StartCoroutine ((YGlobal.GameManager as YYGameManager).checkForBooster ());
			}
		} 
		else 
		{
			resumeBoosterTimer ();
		}
	}
#endif

	bool isInvalidPositionForStar (Positions position)
	{
		bool isInvalid = false;
		int invalidCount = mInvalidPositionsForStar.Count;
		for (int index = 0; index < invalidCount; index++) 
		{
			if (mInvalidPositionsForStar [index] == position) 
			{
				isInvalid = true;
				break;
			}
		}
		return isInvalid;
	}

	/// <summary>
	/// Stars next to a matched cell bounce, and every other star plays its pain animation.
	/// Booster-selected stars are left out of both groups.
	/// </summary>
	void animateStarIfSelected ()
	{
		if (!mStarExistForCurrentGrid) 
		{
			return;
		}

		List<RYCell> bouncingStars = new List<RYCell>();
		for (int matchIndex = 0; matchIndex < m_matchedCells.Count; matchIndex++) 
		{
			RYCell matchedCell = m_matchedCells [matchIndex];
			List<RYCell> adjacentCells = getAdjacentCells (matchedCell);
			for (int adjacentIndex = 0; adjacentIndex < adjacentCells.Count; adjacentIndex++) 
			{
				RYCell adjacentCell = adjacentCells [adjacentIndex];
				RYStickUnit stick = getInBetweenStick (matchedCell, adjacentCell);
				// A stick with any strength between the two cells keeps the star from reacting.
				if (stick != null && stick.STRENGTH > 0) 
				{
					continue;
				}

				if (isInvalidPositionForStar (getCellPosition (matchedCell, adjacentCell))) 
				{
					continue;
				}

				// The Contains check stops a star that touches several matched cells from bouncing
				// more than once.
				if (adjacentCell.CELL_TYPE == CellTypes.eStar && !m_boosterSelectedCells.Contains (adjacentCell) && !bouncingStars.Contains (adjacentCell)) 
				{
					bouncingStars.Add (adjacentCell);
				}
			}
		}

		for (int starIndex = 0; starIndex < bouncingStars.Count; starIndex++) 
		{
			bouncingStars [starIndex].playCellAnimation (CellAnimations.eBounce, true, 1f, null, true);
		}

		for (int rowIndex = 0; rowIndex < m_GridRowCount; rowIndex++) 
		{
			for (int columnIndex = 0; columnIndex < m_GridColumnCount; columnIndex++) 
			{
				RYCell cell = m_cells [rowIndex, columnIndex];
				if (cell.CELL_TYPE == CellTypes.eStar && !bouncingStars.Contains (cell) && !m_boosterSelectedCells.Contains (cell)) 
				{
					cell.playCellAnimation (CellAnimations.ePain, true, 1f, null, true);
				}
			}
		}
	}
	#endregion
}
