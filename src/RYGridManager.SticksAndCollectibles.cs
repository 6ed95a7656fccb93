/*
 * Grid-side helpers for the sticks on cell edges, for choosing which neighbouring cell can feed a
 * given cell, and for placing and collecting per-cell collectibles, ice covers and honey blockers.
 * Horizontal sticks are indexed so that [X, Y] is the top edge of cell (X, Y) and [X+1, Y] its
 * bottom edge. Vertical sticks are indexed so that [X, Y] is its left edge and [X, Y+1] its right
 * edge. getInBetweenStick, the edge getters and getNextOccupingCellCoOrdinate all depend on that
 * layout. getNextOccupingCellCoOrdinate weighs cell types, blockers, portals and stick strengths
 * to pick a source cell, and returns {-1, -1} when none qualifies. Collectibles live in a lazily
 * allocated m_collectiblesLayout indexed like m_cells, and each honey change updates the cell,
 * refreshes its display and then calls saveIntialCellState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using Almevia;

public partial class RYGridManager : MonoBehaviour
{
	/// <summary>
	/// Shuffles the list in place and returns the same instance. Working from the last index down
	/// to 1, it swaps each slot with a random slot anywhere in the list. A list of zero or one
	/// items comes back unchanged.
	/// </summary>
	private List<RYCell> shuffleTheList(List<RYCell> input)
	{
		for (int i = input.Count-1; i >= 1; i--) {
			RYCell gridData = input[i];
			// Random.Range with int arguments excludes its maximum, so randomIndex runs from 0 to
			// Count-1 and can equal i, which leaves that item where it is.
			int randomIndex = UnityEngine.Random.Range(0, input.Count);
			input[i] = input[randomIndex];
			input[randomIndex] = gridData;
		}

		return input;
	}

	private void applyPressedState(int x , int y)
	{
		m_cells[x, y].enteredPressedState();
	}

	/// <summary>
	/// The coroutine yields one 80 ms WaitForMilliseconds per grid row and does nothing else. With
	/// 9 rows it finishes after about 720 ms; inCell is not read.
	/// </summary>
	IEnumerator colorBombMode(RYCell inCell)
	{
		for(int r = 0; r < m_GridRowCount; r++)
		{
			int delayInNextRow = 80;
			yield return new WaitForMilliseconds(delayInNextRow);
		}
	}

	/// <summary>
	/// Returns the stick on the shared edge of two orthogonally adjacent cells, or null otherwise.
	/// Cells more than one step apart, or the same cell twice, log an error first.
	/// </summary>
	public RYStickUnit getInBetweenStick(RYCell t1 , RYCell t2)
	{
		int row = -1 , col = -1;
		if (Math.Abs (t1.X - t2.X) > 1 || Math.Abs (t1.Y - t2.Y) > 1) {
			RYUtilities.LogError (" You are trying to access Stick Unit between Two non adjcent Tiles");
			return null;
		}
		// Diagonal neighbours share no edge, so they return null without logging.
		if (t1.Y != t2.Y && t1.X != t2.X)
			return null;

		if (t1.Y == t2.Y && t1.X == t2.X) {
			RYUtilities.LogError (" Both Tiles are Identical or Same ");
			return null;
		}

		if (t1.X != t2.X) {
			// When X differs, the stick is indexed by the larger X, i.e. the top edge of the lower
			// cell. For cells (3,2) and (4,2) this reads m_horizontalSticks[4,2], which is also
			// the bottom stick of (3,2).
			col = (t1.X <= t2.X) ? t2.X : t1.X;
			row = t1.Y;
			if (col != -1 && row != -1)
				return m_horizontalSticks [col, row];
		} else {
			// When Y differs, the larger Y is used. For cells (5,1) and (5,2) this reads
			// m_verticalSticks[5,2], which is the right edge of (5,1) and the left edge of (5,2).
			row = (t1.Y <= t2.Y) ? t2.Y : t1.Y;
			col = t1.X;
			if (col != -1 && row != -1)
				return m_verticalSticks [col, row];
		}
		return null;
	}

	/// <summary>
	/// Returns null for any position other than eTop or eBottom, or when no horizontal sticks
	/// exist.
	/// </summary>
	private RYStickUnit getHorizontalStickOfCellAt(RYCell inCell , Almevia.Positions p)
	{
		RYStickUnit horizontalStick = null;
		if (m_horizontalSticks != null) {
			switch (p) {
			case Almevia.Positions.eTop :
				horizontalStick = m_horizontalSticks [inCell.X, inCell.Y];
				break;
			case Almevia.Positions.eBottom :
				// The bottom edge is the next row's top slot, so for cells in the last row the
				// array's first dimension must reach one past the cell rows.
				horizontalStick = m_horizontalSticks [inCell.X+1, inCell.Y];
				break;
			default:
				break;
			}
		}
		return horizontalStick;
	}

	private RYStickUnit getVerticalStickOfCellAt(RYCell inCell , Almevia.Positions p)
	{
		RYStickUnit verticalStick = null;
		if (m_verticalSticks != null) {
			switch (p) {
			case Almevia.Positions.eLeft :
				verticalStick = m_verticalSticks [inCell.X, inCell.Y];
				break;
			case Almevia.Positions.eRight :
				// The right edge is the next column's left slot, so the array's second dimension
				// must reach one past the cell columns for the last column.
				verticalStick = m_verticalSticks [inCell.X, inCell.Y+1];
				break;
			default:
				break;
			}
		}
		return verticalStick;
	}

	/// <summary>
	/// Collects the cell's existing edge sticks in the order top, bottom, left, right. Missing
	/// edges are skipped, so the list holds zero to four entries, and each getter is called twice
	/// for each edge it adds.
	/// </summary>
	public List<RYStickUnit> getAdjcentSticksOfCell(RYCell inCell)
	{
		List<RYStickUnit> adjcentSticks = new List<RYStickUnit> ();
		if (getHorizontalStickOfCellAt (inCell, Almevia.Positions.eTop) != null)
			adjcentSticks.Add (getHorizontalStickOfCellAt (inCell, Almevia.Positions.eTop));
		// This test and the one for the right edge use the stick type's implicit conversion to
		// bool instead of a null comparison.
		if (getHorizontalStickOfCellAt (inCell, Almevia.Positions.eBottom))
			adjcentSticks.Add (getHorizontalStickOfCellAt (inCell, Almevia.Positions.eBottom));
		if (getVerticalStickOfCellAt (inCell, Almevia.Positions.eLeft) != null)
			adjcentSticks.Add (getVerticalStickOfCellAt (inCell, Almevia.Positions.eLeft));
		if (getVerticalStickOfCellAt (inCell, Almevia.Positions.eRight))
			adjcentSticks.Add (getVerticalStickOfCellAt (inCell, Almevia.Positions.eRight));

		return adjcentSticks;

	}

	/// <summary>
	/// Linear search of the game player's kNeglectableBlockers list, stopping at the first match.
	/// An empty list gives false.
	/// </summary>
	private bool IsNeglectableBlocker(Almevia.IngredientBlockers blck)
	{
		bool isNeglectableBlocker = false;
		for (int length = 0; length < RYGamePlayer.SharedInstance ().kNeglectableBlockers.Count; length++)
		{
			if (RYGamePlayer.SharedInstance ().kNeglectableBlockers [length] == blck)
			{
				isNeglectableBlocker = true;
				break;
			}
		}
		return isNeglectableBlocker;
	}

	/// <summary>
	/// Picks the cell that would feed cell (x, y), where x is the row and x-1 is the row above. It
	/// returns {row, column} or {-1, -1}. An exit portal is fed only from its linked entry cell.
	/// Any other cell first tries the cell directly above it, then the two upper diagonals in an
	/// order set by toggleLeftAndRight.
	/// </summary>
	private int[] getNextOccupingCellCoOrdinate(int x , int y , bool toggleLeftAndRight) {
		int[] nextCoordinate = new int[] { -1, -1 };
		// Portal branch: the linked entry cell replaces the usual upward search entirely.
		if ((this.m_portalCells != null) && (this.m_portalCells[x, y].PORTAL_TYPE == CellPortalType.eExit))
		{
			RYPortal portal = this.getEntryCellByExitPortalId(this.m_portalCells[x, y].PORTAL_ID);
			// Any exception raised while resolving the entry cell, such as a null portal or an
			// out-of-range index, is swallowed, and the result stays {-1, -1}.
			try
			{
				// The portal's X and Y are used directly as the entry cell's row and column in
				// m_cells.
				int entryRow = portal.X;
				int entryCol = portal.Y;
				RYCell entryCell = this.m_cells[entryRow, entryCol];
				Almevia.CellTypes entryType = entryCell.CELL_TYPE;
				RYStickUnit bottomStick = this.getHorizontalStickOfCellAt(entryCell, Almevia.Positions.eBottom);
				bool isBottomStickActive = bottomStick != null;
				// A bottom stick only blocks when its STRENGTH is above zero, so a stick at
				// strength 0 lets pieces pass.
				if (isBottomStickActive)
				{
					isBottomStickActive = bottomStick.STRENGTH > 0;
				}
				if ((entryType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(entryCell) || this.IsNeglectableBlocker(entryCell.CELL_BLOCKER)))
				{
					// The entry cell qualifies only if it is not one of these five types and its
					// bottom edge is open. A non-blocker or a neglectable blocker also passes the
					// earlier check.
					if ((entryType != Almevia.CellTypes.eBasket) && (entryType != Almevia.CellTypes.eChocolateMonster) && (entryType != Almevia.CellTypes.eJumpingMonster) && (entryType != Almevia.CellTypes.ePlant) && (entryType != Almevia.CellTypes.ePumkin) && !isBottomStickActive)
					{
						nextCoordinate[0] = entryCell.X;
						nextCoordinate[1] = entryCell.Y;
					}
				}
			}
			catch
			{
			}
		}
		else
		{
			// This returns before any neighbour checks. In the top row, x=0 and y=4 give {0, 3},
			// and the same applies when y exceeds m_GridColumnCount.
			if (((x - 1) < 0) || (y > this.m_GridColumnCount))
			{
				nextCoordinate[0] = x;
				nextCoordinate[1] = y - 1;
				return nextCoordinate;
			}
			bool isFound = false;
			// Neighbours come from getCellAtPosition; a null result is treated as type eInvalid,
			// which later fails every eligibility test.
			RYCell upperCell = this.getCellAtPosition(x - 1, y);
			Almevia.CellTypes upperType = Almevia.CellTypes.eInvalid;
			if (upperCell != null)
			{
				upperType = upperCell.CELL_TYPE;
			}
			RYCell upperRightCell = this.getCellAtPosition(x - 1, y + 1);
			Almevia.CellTypes upperRightType = Almevia.CellTypes.eInvalid;
			if (upperRightCell != null)
			{
				upperRightType = upperRightCell.CELL_TYPE;
			}
			RYCell upperLeftCell = this.getCellAtPosition(x - 1, y - 1);
			Almevia.CellTypes upperLeftType = Almevia.CellTypes.eInvalid;
			if (upperLeftCell != null)
			{
				upperLeftType = upperLeftCell.CELL_TYPE;
			}
			RYCell rightCell = this.getCellAtPosition(x, y + 1);
			Almevia.CellTypes rightType = Almevia.CellTypes.eInvalid;
			if (rightCell != null)
			{
				rightType = rightCell.CELL_TYPE;
			}
			RYCell leftCell = this.getCellAtPosition(x, y - 1);
			Almevia.CellTypes leftType = Almevia.CellTypes.eInvalid;
			if (leftCell != null)
			{
				leftType = leftCell.CELL_TYPE;
			}
			/* Upper neighbour */
			if (upperCell != null)
			{
				// The cell above is rejected if the stick on the shared edge has strength above
				// zero.
				RYStickUnit inBetweenStick = this.getInBetweenStick(this.m_cells[x, y], upperCell);
				bool isInBetweenStickActive = inBetweenStick != null;
				if (isInBetweenStickActive)
				{
					isInBetweenStickActive = inBetweenStick.STRENGTH > 0;
				}
				// A cell that is a portal entry never feeds downward, because its pieces go
				// through the portal.
				if ((this.m_portalCells == null) || (this.m_portalCells[upperCell.X, upperCell.Y].PORTAL_TYPE != CellPortalType.eEntry))
				{
					if ((upperType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(upperCell) || this.IsNeglectableBlocker(upperCell.CELL_BLOCKER)))
					{
						if (((!isInBetweenStickActive && (upperType != Almevia.CellTypes.eBasket)) && ((upperType != Almevia.CellTypes.eChocolateMonster) && (upperType != Almevia.CellTypes.eJumpingMonster))) && (((upperType != Almevia.CellTypes.ePlant) && (upperType != Almevia.CellTypes.ePumkin)) && (upperType != Almevia.CellTypes.eJumpingBunny)))
						{
							nextCoordinate[0] = upperCell.X;
							// For the upper neighbour, the column is written as y rather than read
							// from the cell, unlike the diagonal cases that copy both coordinates.
							nextCoordinate[1] = y;
							isFound = true;
						}
					}
				}
			}
			// Only the order differs. When true, upper-right is tried before upper-left, and the
			// first diagonal that qualifies wins because isFound guards the second.
			if (toggleLeftAndRight)
			{
				/* Upper right neighbour */
				if (!isFound && (upperRightCell != null) && ((this.m_portalCells == null) || (this.m_portalCells[upperRightCell.X, upperRightCell.Y].PORTAL_TYPE != CellPortalType.eEntry)) && (upperRightType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(upperRightCell) || this.IsNeglectableBlocker(upperRightCell.CELL_BLOCKER)))
				{
					if ((upperRightType != Almevia.CellTypes.eBasket) && (upperRightType != Almevia.CellTypes.eChocolateMonster) && (upperRightType != Almevia.CellTypes.eJumpingMonster) && (upperRightType != Almevia.CellTypes.ePlant) && (upperRightType != Almevia.CellTypes.ePumkin) && (upperRightType != Almevia.CellTypes.eJumpingBunny))
					{
						// A diagonal move has two routes. One goes down through the diagonal's
						// bottom edge, then sideways through the current cell's side edge. The
						// other goes sideways through the diagonal's side edge, then down through
						// the current cell's top edge.
						RYStickUnit bottomStick = this.getHorizontalStickOfCellAt(upperRightCell, Almevia.Positions.eBottom);
						RYStickUnit sideStick = this.getVerticalStickOfCellAt(upperRightCell, Almevia.Positions.eLeft);
						RYStickUnit currentSideStick = this.getVerticalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eRight);
						RYStickUnit currentTopStick = this.getHorizontalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eTop);
						bool isBottomBlocked = (bottomStick != null) && (bottomStick.STRENGTH > 0);
						bool isSideBlocked = (sideStick != null) && (sideStick.STRENGTH > 0);
						bool isCurrentTopBlocked = (currentTopStick != null) && (currentTopStick.STRENGTH > 0);
						bool isCurrentSideBlocked = (currentSideStick != null) && (currentSideStick.STRENGTH > 0);
						// These four pairs together mean that both routes are blocked. With only
						// the bottom stick active the move is allowed via the upper cell, but
						// bottom plus current top blocks it.
						bool isPathBlocked = (isBottomBlocked && isSideBlocked) || (isBottomBlocked && isCurrentTopBlocked) || (isSideBlocked && isCurrentSideBlocked) || (isCurrentTopBlocked && isCurrentSideBlocked);
						// A side or upper cell counts as static if it is one of the six listed
						// types or a non-neglectable blocker. A null cell is never static.
						bool isRightCellStatic = (rightCell != null) && ((rightType == Almevia.CellTypes.ePumkin) || (rightType == Almevia.CellTypes.eChocolateMonster) || (rightType == Almevia.CellTypes.eJumpingMonster) || (rightType == Almevia.CellTypes.ePlant) || (rightType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(rightCell) && !this.IsNeglectableBlocker(rightCell.CELL_BLOCKER)) || (rightType == Almevia.CellTypes.eJumpingBunny));
						bool isUpperCellStatic = (upperCell != null) && ((upperType == Almevia.CellTypes.ePumkin) || (upperType == Almevia.CellTypes.eChocolateMonster) || (upperType == Almevia.CellTypes.eJumpingMonster) || (upperType == Almevia.CellTypes.ePlant) || (upperType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(upperCell) && !this.IsNeglectableBlocker(upperCell.CELL_BLOCKER)) || (upperType == Almevia.CellTypes.eJumpingBunny));
						// The move is refused when both the side cell and the cell above are
						// static, or when the side cell is static and the current top edge is
						// blocked.
						if (!isPathBlocked && (!isRightCellStatic || !isUpperCellStatic) && (!isRightCellStatic || !isCurrentTopBlocked))
						{
							nextCoordinate[0] = upperRightCell.X;
							nextCoordinate[1] = upperRightCell.Y;
							isFound = true;
						}
					}
				}
				/* Upper left neighbour */
				if (!isFound && (upperLeftCell != null) && ((this.m_portalCells == null) || (this.m_portalCells[upperLeftCell.X, upperLeftCell.Y].PORTAL_TYPE != CellPortalType.eEntry)) && (upperLeftType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(upperLeftCell) || this.IsNeglectableBlocker(upperLeftCell.CELL_BLOCKER)))
				{
					if ((upperLeftType != Almevia.CellTypes.eBasket) && (upperLeftType != Almevia.CellTypes.eChocolateMonster) && (upperLeftType != Almevia.CellTypes.eJumpingMonster) && (upperLeftType != Almevia.CellTypes.ePlant) && (upperLeftType != Almevia.CellTypes.ePumkin) && (upperLeftType != Almevia.CellTypes.eJumpingBunny))
					{
						// Mirror of the upper-right test: the diagonal's right edge and the
						// current cell's left edge take the place of the left and right edges used
						// there.
						RYStickUnit bottomStick = this.getHorizontalStickOfCellAt(upperLeftCell, Almevia.Positions.eBottom);
						RYStickUnit sideStick = this.getVerticalStickOfCellAt(upperLeftCell, Almevia.Positions.eRight);
						RYStickUnit currentSideStick = this.getVerticalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eLeft);
						RYStickUnit currentTopStick = this.getHorizontalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eTop);
						bool isBottomBlocked = (bottomStick != null) && (bottomStick.STRENGTH > 0);
						bool isSideBlocked = (sideStick != null) && (sideStick.STRENGTH > 0);
						bool isCurrentTopBlocked = (currentTopStick != null) && (currentTopStick.STRENGTH > 0);
						bool isCurrentSideBlocked = (currentSideStick != null) && (currentSideStick.STRENGTH > 0);
						bool isPathBlocked = (isBottomBlocked && isSideBlocked) || (isBottomBlocked && isCurrentTopBlocked) || (isSideBlocked && isCurrentSideBlocked) || (isCurrentSideBlocked && isCurrentTopBlocked);
						bool isUpperCellStatic = (upperCell != null) && ((upperType == Almevia.CellTypes.ePumkin) || (upperType == Almevia.CellTypes.eChocolateMonster) || (upperType == Almevia.CellTypes.eJumpingMonster) || (upperType == Almevia.CellTypes.ePlant) || (upperType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(upperCell) && !this.IsNeglectableBlocker(upperCell.CELL_BLOCKER)) || (upperType == Almevia.CellTypes.eJumpingBunny));
						bool isLeftCellStatic = (leftCell != null) && ((leftType == Almevia.CellTypes.ePumkin) || (leftType == Almevia.CellTypes.eChocolateMonster) || (leftType == Almevia.CellTypes.eJumpingMonster) || (leftType == Almevia.CellTypes.ePlant) || (leftType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(leftCell) && !this.IsNeglectableBlocker(leftCell.CELL_BLOCKER)) || (leftType == Almevia.CellTypes.eJumpingBunny));
						// Same acceptance rule as the upper-right case, with the left cell as the
						// side cell.
						if (!isPathBlocked && (!isLeftCellStatic || !isUpperCellStatic) && (!isLeftCellStatic || !isCurrentTopBlocked))
						{
							nextCoordinate[0] = upperLeftCell.X;
							nextCoordinate[1] = upperLeftCell.Y;
							isFound = true;
						}
					}
				}
			}
			else
			{
				/* Upper left neighbour */
				if (!isFound && (upperLeftCell != null) && ((this.m_portalCells == null) || (this.m_portalCells[upperLeftCell.X, upperLeftCell.Y].PORTAL_TYPE != CellPortalType.eEntry)) && (upperLeftType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(upperLeftCell) || this.IsNeglectableBlocker(upperLeftCell.CELL_BLOCKER)))
				{
					// Same checks as the upper-left test in the other branch, tried here before
					// upper-right because toggleLeftAndRight is false.
					if ((upperLeftType != Almevia.CellTypes.eBasket) && (upperLeftType != Almevia.CellTypes.eChocolateMonster) && (upperLeftType != Almevia.CellTypes.eJumpingMonster) && (upperLeftType != Almevia.CellTypes.ePlant) && (upperLeftType != Almevia.CellTypes.ePumkin) && (upperLeftType != Almevia.CellTypes.eJumpingBunny))
					{
						RYStickUnit bottomStick = this.getHorizontalStickOfCellAt(upperLeftCell, Almevia.Positions.eBottom);
						RYStickUnit sideStick = this.getVerticalStickOfCellAt(upperLeftCell, Almevia.Positions.eRight);
						RYStickUnit currentSideStick = this.getVerticalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eLeft);
						RYStickUnit currentTopStick = this.getHorizontalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eTop);
						bool isBottomBlocked = (bottomStick != null) && (bottomStick.STRENGTH > 0);
						bool isSideBlocked = (sideStick != null) && (sideStick.STRENGTH > 0);
						bool isCurrentTopBlocked = (currentTopStick != null) && (currentTopStick.STRENGTH > 0);
						bool isCurrentSideBlocked = (currentSideStick != null) && (currentSideStick.STRENGTH > 0);
						bool isPathBlocked = (isBottomBlocked && isSideBlocked) || (isBottomBlocked && isCurrentTopBlocked) || (isSideBlocked && isCurrentSideBlocked) || (isCurrentSideBlocked && isCurrentTopBlocked);
						bool isUpperCellStatic = (upperCell != null) && ((upperType == Almevia.CellTypes.ePumkin) || (upperType == Almevia.CellTypes.eChocolateMonster) || (upperType == Almevia.CellTypes.eJumpingMonster) || (upperType == Almevia.CellTypes.ePlant) || (upperType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(upperCell) && !this.IsNeglectableBlocker(upperCell.CELL_BLOCKER)) || (upperType == Almevia.CellTypes.eJumpingBunny));
						bool isLeftCellStatic = (leftCell != null) && ((leftType == Almevia.CellTypes.ePumkin) || (leftType == Almevia.CellTypes.eChocolateMonster) || (leftType == Almevia.CellTypes.eJumpingMonster) || (leftType == Almevia.CellTypes.ePlant) || (leftType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(leftCell) && !this.IsNeglectableBlocker(leftCell.CELL_BLOCKER)) || (leftType == Almevia.CellTypes.eJumpingBunny));
						if (!isPathBlocked && (!isLeftCellStatic || !isUpperCellStatic) && (!isLeftCellStatic || !isCurrentTopBlocked))
						{
							nextCoordinate[0] = upperLeftCell.X;
							nextCoordinate[1] = upperLeftCell.Y;
							isFound = true;
						}
					}
				}
				/* Upper right neighbour */
				if (!isFound && (upperRightCell != null) && ((this.m_portalCells == null) || (this.m_portalCells[upperRightCell.X, upperRightCell.Y].PORTAL_TYPE != CellPortalType.eEntry)) && (upperRightType != Almevia.CellTypes.eInvalid) && (!this.isABlockerCell(upperRightCell) || this.IsNeglectableBlocker(upperRightCell.CELL_BLOCKER)))
				{
					// Same checks as the upper-right test above, reached only if upper-left did
					// not qualify.
					if ((upperRightType != Almevia.CellTypes.eBasket) && (upperRightType != Almevia.CellTypes.eChocolateMonster) && (upperRightType != Almevia.CellTypes.eJumpingMonster) && (upperRightType != Almevia.CellTypes.ePlant) && (upperRightType != Almevia.CellTypes.ePumkin) && (upperRightType != Almevia.CellTypes.eJumpingBunny))
					{
						RYStickUnit bottomStick = this.getHorizontalStickOfCellAt(upperRightCell, Almevia.Positions.eBottom);
						RYStickUnit sideStick = this.getVerticalStickOfCellAt(upperRightCell, Almevia.Positions.eLeft);
						RYStickUnit currentSideStick = this.getVerticalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eRight);
						RYStickUnit currentTopStick = this.getHorizontalStickOfCellAt(this.m_cells[x, y], Almevia.Positions.eTop);
						bool isBottomBlocked = (bottomStick != null) && (bottomStick.STRENGTH > 0);
						bool isSideBlocked = (sideStick != null) && (sideStick.STRENGTH > 0);
						bool isCurrentTopBlocked = (currentTopStick != null) && (currentTopStick.STRENGTH > 0);
						bool isCurrentSideBlocked = (currentSideStick != null) && (currentSideStick.STRENGTH > 0);
						bool isPathBlocked = (isBottomBlocked && isSideBlocked) || (isBottomBlocked && isCurrentTopBlocked) || (isSideBlocked && isCurrentSideBlocked) || (isCurrentTopBlocked && isCurrentSideBlocked);
						bool isRightCellStatic = (rightCell != null) && ((rightType == Almevia.CellTypes.ePumkin) || (rightType == Almevia.CellTypes.eChocolateMonster) || (rightType == Almevia.CellTypes.eJumpingMonster) || (rightType == Almevia.CellTypes.ePlant) || (rightType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(rightCell) && !this.IsNeglectableBlocker(rightCell.CELL_BLOCKER)) || (rightType == Almevia.CellTypes.eJumpingBunny));
						bool isUpperCellStatic = (upperCell != null) && ((upperType == Almevia.CellTypes.ePumkin) || (upperType == Almevia.CellTypes.eChocolateMonster) || (upperType == Almevia.CellTypes.eJumpingMonster) || (upperType == Almevia.CellTypes.ePlant) || (upperType == Almevia.CellTypes.eBasket) || (this.isABlockerCell(upperCell) && !this.IsNeglectableBlocker(upperCell.CELL_BLOCKER)) || (upperType == Almevia.CellTypes.eJumpingBunny));
						if (!isPathBlocked && (!isRightCellStatic || !isUpperCellStatic) && (!isRightCellStatic || !isCurrentTopBlocked))
						{
							nextCoordinate[0] = upperRightCell.X;
							nextCoordinate[1] = upperRightCell.Y;
							isFound = true;
						}
					}
				}
			}
		}
		// Still {-1, -1} when no candidate passed.
		return nextCoordinate;
	}

	/// <summary>
	/// Returns eNone when the layout is not allocated or the cell's slot is empty.
	/// </summary>
	public Almevia.Collectibles getCollectibleInTheCell(RYCell cell)
	{
		if(m_collectiblesLayout != null && m_collectiblesLayout[cell.X, cell.Y] != null)
			return m_collectiblesLayout[cell.X, cell.Y].COLLECTIBLE_ID;

		return Almevia.Collectibles.eNone;
	}

	public void collectCollectible(RYCell cell)
	{
		// Slots holding one of these four IDs are left untouched here. Every other occupied slot
		// is collected.
		if(m_collectiblesLayout != null && m_collectiblesLayout[cell.X, cell.Y] != null && m_collectiblesLayout[cell.X, cell.Y].COLLECTIBLE_ID != Almevia.Collectibles.ePurpleCrisCross && 
			                                                                             m_collectiblesLayout[cell.X, cell.Y].COLLECTIBLE_ID != Almevia.Collectibles.eBlueChecks && 
			                                                                             m_collectiblesLayout[cell.X, cell.Y].COLLECTIBLE_ID != Almevia.Collectibles.eBlueCrisCross1 && 
			                                                                             m_collectiblesLayout[cell.X, cell.Y].COLLECTIBLE_ID != Almevia.Collectibles.eBlueCrisCross2)
		{			
			m_collectiblesLayout[cell.X, cell.Y].collectCollectible();
		}

        // Ice removal runs for every call, whether or not a collectible was present or collected.
        removeIceCover(cell);

    }

    public void removeIceCover (RYCell cell)
    {
        // Hidden objects are only checked when the manager reports that ice at this cell was
        // cleared by this call.
        if (mHiddenObjectManager.clearedIceAt(cell.X, cell.Y))
        {
            var hiddenObjects = mHiddenObjectManager.getHiddenObjectToCollect();
            if(hiddenObjects != null)
            {
                if (hiddenObjects.Count > 0)
                {
                    // The game player gets one call with the total count, not one per object.
                    RYGamePlayer.SharedInstance().collectedHiddenObject(hiddenObjects.Count);
                }

                for (int iter = 0; iter < hiddenObjects.Count; iter++)
                {
                    // The animations run as coroutines on this component, so they stop if its
                    // GameObject is deactivated or destroyed.
                    StartCoroutine(hiddenObjects[iter].collectionAnimation());
                }
            }
        }
    }

	/// <summary>
	/// Sets the collectible ID for a cell, creating the collectible object the first time a
	/// non-eNone ID arrives. If the level's initial cell layout is null, nothing happens. With
	/// eNone, no object is created, and an existing slot is just set to eNone.
	/// </summary>
	public void setCollectibleForCell(RYCell inCell, Almevia.Collectibles inColId)
	{
		RYCellDetails[,] cellLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		int row = inCell.X, col = inCell.Y;

		if (cellLayout != null)
		{
			if (inColId != Almevia.Collectibles.eNone)
			{
				// Half the column span: 8 columns give 3.5 and 9 columns give 4 (integer
				// division). xPos is then that many column steps left of zero.
				float rowIndex = m_GridColumnCount % 2 != 1 ? (m_GridColumnCount - 1) / 2.0f : m_GridColumnCount / 2;
				float xPos = -1 * (rowIndex * (m_baseHeight + m_baseHeight * 0.11098901f));
				float yPos = -1 * (m_baseHeight / 2);

				if (m_collectiblesLayout == null)
				{
					// The layout is allocated lazily as rows by columns, so inCell.X must be below
					// m_GridRowCount and inCell.Y below m_GridColumnCount.
					m_collectiblesLayout = new RYCollectible[m_GridRowCount, m_GridColumnCount];
				}

				if (m_collectiblesLayout[row, col] == null)
				{
					// Spawn position: each column adds m_baseHeight * 1.11098901 to xPos and each
					// row subtracts m_baseHeight.
					Vector3 position = new Vector3(xPos + (m_baseHeight + m_baseHeight * 0.11098901f) * col, yPos - (m_baseHeight) * 1 * row);
					GameObject rCell = (GameObject)Instantiate(p_collectible, position, p_collectible.transform.rotation);

					if (RYUtilities.IsDeviceIPhoneX())
					{
						// With m_baseHeight 1.5 the scale is 1.1098901 on other devices and 0.8 of
						// that, about 0.888, on iPhone X.
						rCell.transform.localScale = new Vector3(0.8f * (m_baseHeight * 1.1098901f) / 1.5f, 0.8f * (m_baseHeight * 1.1098901f) / 1.5f, 1);
					}
					else
					{
						rCell.transform.localScale = new Vector3((m_baseHeight * 1.1098901f) / 1.5f, (m_baseHeight * 1.1098901f) / 1.5f, 1);
					}

					// The spawn position is replaced here by the cell's own world position, which
					// is where the collectible ends up.
					rCell.transform.position = inCell.gameObject.transform.position;
					m_collectiblesLayout[row, col] = rCell.GetComponent<RYCollectible>();
					// This is to stop the  game from creating Collectible Key In every new column as well
					m_collectiblesLayout[row, col].setCollectible(Almevia.Collectibles.eNone, false);
					// Parenting under mBaseHolder happens after positioning, so the object keeps
					// its world position when attached.
					rCell.transform.SetParent(mBaseHolder.transform);

				}

				if (m_collectiblesLayout[row, col] != null)
				{
					// Assigns the requested ID over the eNone set just above. The block below
					// assigns it again, with the same ID.
					m_collectiblesLayout[row, col].setCollectible(inColId, false);
				}
			}

			// Runs for eNone too, so this is the step that clears an existing collectible.
			if (m_collectiblesLayout != null && m_collectiblesLayout[row, col] != null)
			{
				m_collectiblesLayout[row, col].setCollectible(inColId, false);
			}

		}
	}

	/// <summary>
	/// Honey placement that depends on the cell above (row-1), so inX must be at least 1. If that
	/// cell is a honey jar, its ThrowHoney coroutine runs first. Honey is then applied without
	/// transition and the callback gets true. Otherwise honey is applied at once with the flying
	/// transition and the callback gets false.
	/// </summary>
	private void SetHoney(int inX , int inY,int inBlockerStrength , Action<bool> callback)
	{
		int row = inX;
		int col = inY;
		if(m_cells[row-1, col].CELL_BLOCKER == IngredientBlockers.eHoneyJar){
			StartCoroutine(m_cells[row-1, col].ThrowHoney(
				(bool b)=>{SetHoney(inX, inY,inBlockerStrength , false);
					if(callback != null)
						callback (true);
				}));
		}else{
			SetHoney(inX, inY,inBlockerStrength , true);
			if(callback != null)
				callback (false);
		}

	}

	/// <summary>
	/// Turns the cell into an eHoney blocker with the given strength, keeping its CELL_INDEX and
	/// booster data. Without transition it plays the honey animation in place. With transition an
	/// object flies from the cell above, so row must be at least 1.
	/// </summary>
	public void SetHoney(int inX , int inY,int inBlockerStrength , bool isTransitionRequired = false)
	{

		int row = inX;
		int col = inY;
		if (!isTransitionRequired) {
			m_cells [row, col].changeCellTypeTo (m_cells [row, col].CELL_INDEX, Almevia.IngredientBlockers.eHoney, inBlockerStrength, m_cells [row, col].CELL_BOOSTER_DATA);
			m_cells [row, col].updateCellDisplay (true);
			// saveIntialCellState is called after the change and refresh, so it sees the cell
			// already holding honey.
			saveIntialCellState ();
			m_cells [row, col].PlayHoneyAnimation ();
		} else {
			// The blocker scale flag is raised before the cell is changed and is only lowered in
			// the animation's completion callback, so it stays raised until the flying object
			// arrives.
			m_cells [row, col].SetBlockerScale (true);
			m_cells [row, col].changeCellTypeTo (m_cells [row, col].CELL_INDEX, Almevia.IngredientBlockers.eHoney, inBlockerStrength, m_cells [row, col].CELL_BOOSTER_DATA);
			m_cells [row, col].updateCellDisplay (true);
			saveIntialCellState ();
			// The object comes from the piece mechanism of the scene manager's grid manager, not
			// from this instance's fields.
			RYGenericGoalCollection genericObject = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableGenericCollection ();
			genericObject.transform.localScale = this.m_cells [row, col].transform.localScale;
			// The flight starts at the cell above and ends at this cell's position.
			genericObject.transform.position = this.m_cells [row - 1, col].transform.position; 
			genericObject.startOtherAnimation (m_cells [row, col].transform.position, Almevia.IngredientBlockers.eHoney, (bool b) => {
				this.m_cells [row, col].SetBlockerScale (false);
			});
		}


	}

	/// <summary>
	/// Clears any blocker from the cell and saves the state. When the cell is in the last row, it
	/// first launches an eHoneyJar collection animation from the cell toward twice its y position.
	/// </summary>
	public void ResetHoney(int inX, int inY) {
		int row = inX;
		int col = inY;
		if (isItemIsInLastRow (row,col)) {
			RYGenericGoalCollection genericObject = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableGenericCollection ();
			genericObject.transform.localScale = this.m_cells [row, col].transform.localScale;
			genericObject.transform.position = this.m_cells [row, col].transform.position;

			genericObject.StartAnimation (this.m_cells [row, col].transform.position.y *2f, IngredientBlockers.eHoneyJar);
		}
		// This runs whether or not the animation was started, setting the blocker to eNone with
		// strength 0.
		m_cells [row, col].changeCellTypeTo (m_cells[row, col].CELL_INDEX, Almevia.IngredientBlockers.eNone, 0, m_cells[row, col].CELL_BOOSTER_DATA);
		m_cells [row, col].updateCellDisplay (true);
		saveIntialCellState ();

	}

	/// <summary>
	/// True only for eNormal cells; every other type, including eInvalid, gives false.
	/// </summary>
	public bool IsCellIsValid (int x, int y)
	{
		bool isValid = false;
		if (m_cells[x,y].CELL_TYPE == CellTypes.eNormal)
		{
			isValid = true;
		}

		return isValid;
	}

	/// <summary>
	/// Scans column y over every row. It returns true if any honey jar there has INITIAL_HONEY_DATA
	/// of -1.
	/// </summary>
	public bool IsHoneyHasStrengthIsOne (int x , int y)
	{
		bool isValid = false;
		for (int rIndex=0; rIndex<m_GridRowCount; rIndex++)
		{
			if (m_cells [rIndex, y].CELL_BLOCKER == IngredientBlockers.eHoneyJar)
			{
				// The loop does not stop at a match, so every jar in the column is visited.
				if (m_cells [rIndex, y].INITIAL_HONEY_DATA == -1)
				{
					isValid = true;
				}
				else
				{
					// Each other jar in the column is flagged here as a side effect of the check,
					// even when the method also returns true.
					m_cells [rIndex, y].CAN_HONEYJAR_STRENGTH_REDUCED = true;
				}
			}
		}

		return isValid;
	}



}
