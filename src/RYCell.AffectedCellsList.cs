/*
 * Works out which grid cells each booster bit in a mask will destroy for a cell whose booster has
 * fired, and starts the ray and blast effects that show it. animateAffectedCellsList first credits
 * score for each set bit, then runs one independent block per booster bit: horizontal, vertical,
 * bomber, cross and diagonal. Each block pulls candidate cells from the grid manager, filters them
 * through the same eligibility test, and appends the cells that pass to this cell's per-direction
 * affected-cell list fields. A separate broomstick branch depends on the cell's own ingredient
 * rather than the mask, and it sweeps the whole grid. Every block reads the grid manager's shared
 * MATCHED_CELLS list, and the method ends by calling boosterBlastEffects and starting the
 * playAnimationForAffectedCells coroutine once all lists are filled.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// boosterType is treated as a bit mask: each block below tests one flag with &amp;. A value
	/// combining several flags therefore runs several blocks in one call, in the fixed order
	/// horizontal, vertical, bomber, cross, diagonal. The affected-cell list fields are only
	/// appended to here, never cleared.
	/// </summary>
	private void animateAffectedCellsList(int boosterType)
	{
		// Score is credited only for a mask other than eNone, and only while the level-complete
		// screen has not been shown. The cell gathering and animations below run either way.
		if (boosterType != (int)Almevia.IngredientBoosters.eNone) {
			if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN) {
				// Walks every declared IngredientBoosters value and scores each one whose bits
				// overlap the mask. For example, a mask with both the horizontal and vertical
				// flags set calls updateScoreForBooster once for each flag, both times with this
				// cell's m_cellIndex.
				var values = Enum.GetValues (typeof(Almevia.IngredientBoosters));
				for (int i = 0; i < values.Length; i++) {
					if ((boosterType & (int)values.GetValue (i)) != (int)Almevia.IngredientBoosters.eNone) {
						RYGamePlayer.SharedInstance ().updateScoreForBooster (m_cellIndex, (Almevia.IngredientBoosters)values.GetValue (i));
					}
				}
			}
		}

		// The grid manager and its matched-cell list are read once and shared by every block
		// below. A cell already in MATCHED_CELLS is never added to an affected list by the
		// directional loops, but it can still extend how far a ray reaches.
		var mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
		var mMatchedCells = mGridManager.MATCHED_CELLS;
		// Horizontal ray; this block, like every booster block below, is skipped when this cell is
		// itself a breakable blocker. Candidates are fetched separately for the left and right of
		// this cell, so each half of the ray gets its own end point and duration.
		if ((boosterType & (int)Almevia.IngredientBoosters.eHorizontalBooster) != (int)Almevia.IngredientBoosters.eNone && CELL_TYPE != Almevia.CellTypes.eBreakableBlocker) {
			List<RYCell> leftSideCells = new List<RYCell> ();
			List<RYCell> rightSideCells = new List<RYCell> ();
			// Each side's result is copied into a fresh local list with AddRange before filtering.
			leftSideCells.AddRange (mGridManager.getHorizontalBoosterAffectedCells (this, Almevia.Positions.eLeft));
			rightSideCells.AddRange (mGridManager.getHorizontalBoosterAffectedCells (this, Almevia.Positions.eRight));

			// Sentinels for the farthest column reached on each side: left tracks the smallest Y
			// and right the largest. Starting at int.MaxValue and int.MinValue lets the first
			// candidate always replace them, and lets the code later tell that no cell was
			// reached.
			int rightSideHorizontalPos = int.MinValue;
			int leftSideHorizontalPos = int.MaxValue;
			RYCell leftSideCell = null;
			RYCell rightSideCell = null;

			// A candidate not in MATCHED_CELLS is added to cellsAffectedLeftSide only if it passes
			// the eligibility test. A candidate that passed, or that was already matched, can push
			// the left end outward. A candidate that fails the test is neither added nor allowed
			// to extend the ray.
			for (int i=0; i<leftSideCells.Count; i++) {
				// When MATCHED_CELLS is null, this condition is false for every cell, so all
				// candidates take the else branch: none is added to the list, but each still
				// extends the ray.
				if (mMatchedCells != null && !mMatchedCells.Contains (leftSideCells[i])) {
					// Eligibility test, repeated verbatim in every directional loop. A glaze cell
					// qualifies only when its CELL_INDEX equals this cell's CELL_INDEX. A
					// colour-specific blocker qualifies only when
					// isBlockerDestructionIsValidForColoredBlocker accepts it for this cell's
					// m_cellIndex. A wobbly jelly qualifies only when its CELL_INDEX equals
					// m_cellIndex. In all cases the cell must also have ANIMATION_COMPLETED set,
					// must not be candies, and must pass isCellValidForBoosterDestruction. Editing
					// this test means editing every copy if all boosters are to agree.
					if (((leftSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && leftSideCells [i].CELL_INDEX == CELL_INDEX) || leftSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(leftSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(leftSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,leftSideCells[i].CELL_BLOCKER)))&& (leftSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (leftSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == leftSideCells [i].CELL_INDEX))&& leftSideCells[i].ANIMATION_COMPLETED && leftSideCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(leftSideCells[i])) {
						cellsAffectedLeftSide.Add (leftSideCells[i]);
						// Keeps the leftmost qualifying cell. For example, with this cell at Y=4
						// and qualifying cells at Y=3, 2 and 1, leftSideHorizontalPos ends at 1
						// and leftSideCell is the cell at Y=1.
						if (leftSideCells [i].Y < leftSideHorizontalPos) {
							leftSideHorizontalPos = leftSideCells [i].Y;
							leftSideCell = leftSideCells [i];
						}
					}

				} else {
					// Already-matched cells still stretch the ray, so the beam reaches through
					// them even though they are not listed again.
					if (leftSideCells [i].Y < leftSideHorizontalPos) {
						leftSideHorizontalPos = leftSideCells [i].Y;
						leftSideCell = leftSideCells [i];
					}
				}
			}

			// Mirror of the left loop: qualifying cells go to cellsAffectedRightSide, and the end
			// point is the cell with the largest Y.
			for (int i=0; i<rightSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (rightSideCells[i])) {
					if (((rightSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && rightSideCells [i].CELL_INDEX == CELL_INDEX) || rightSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(rightSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(rightSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,rightSideCells[i].CELL_BLOCKER)))&& (rightSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (rightSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == rightSideCells [i].CELL_INDEX))&& rightSideCells [i].ANIMATION_COMPLETED && rightSideCells [i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(rightSideCells[i])) {
						cellsAffectedRightSide.Add (rightSideCells[i]);
						if (rightSideCells [i].Y > rightSideHorizontalPos) {
							rightSideHorizontalPos = rightSideCells [i].Y;
							rightSideCell = rightSideCells [i];
						}
					}

				} else {
					if (rightSideCells [i].Y > rightSideHorizontalPos) {
						rightSideHorizontalPos = rightSideCells [i].Y;
						rightSideCell = rightSideCells [i];
					}
				}
			}

			// Each half's duration is its distance in columns times mBoosterSpeed. With Y=4,
			// leftSideHorizontalPos=1 and mBoosterSpeed 0.05, the left half lasts 3 × 0.05 = 0.15.
			// A side still holding its sentinel reached no cell and keeps a duration of 0.
			float leftHorizontalAnimTime=0.0f;

			if (leftSideHorizontalPos != int.MaxValue) {
				leftHorizontalAnimTime = Math.Abs (leftSideHorizontalPos - Y) * mBoosterSpeed;
			}

			float rightHorizontalAnimTime=0.0f;

			if (rightSideHorizontalPos != int.MinValue) {
				rightHorizontalAnimTime = Math.Abs (rightSideHorizontalPos - Y) * mBoosterSpeed;
			}

			// A ray effect is taken from the display manager and placed on this cell. A side with
			// no end cell uses this cell's own position as its end, so that half has zero length
			// as well as zero time.
			RYRayEffect lRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			lRayEffect.transform.position = this.gameObject.transform.position;

			lRayEffect.StartAnimation ((leftSideCell!=null)?leftSideCell.transform.position:this.gameObject.transform.position, leftHorizontalAnimTime, (rightSideCell!=null)?rightSideCell.transform.position:this.gameObject.transform.position, rightHorizontalAnimTime, m_cellIndex, Almevia.IngredientBoosters.eHorizontalBooster,true);
			// One circular blast follows each ray block, indexed by m_booster.m_boosterIndex, so
			// m_booster must be non-null whenever a horizontal, vertical, cross or diagonal bit is
			// set.
			newCircularBlastEffect (true, m_booster.m_boosterIndex);
		}

		// Vertical ray: same scheme as the horizontal block but measured along X, with top being
		// the smallest X and bottom the largest. It fills cellsAffectedTopSide and
		// cellsAffectedBottomSide.
		if ((boosterType & (int)Almevia.IngredientBoosters.eVerticalBooster) != (int)Almevia.IngredientBoosters.eNone && CELL_TYPE != Almevia.CellTypes.eBreakableBlocker) {
			
			List<RYCell> topSideCells = new List<RYCell> ();
			List<RYCell> bottomSideCells = new List<RYCell> ();
			topSideCells.AddRange (mGridManager.getVerticalBoosterAffectedCells (this, Almevia.Positions.eTop));
			bottomSideCells.AddRange (mGridManager.getVerticalBoosterAffectedCells (this, Almevia.Positions.eBottom));

			// Same sentinel approach: top starts at int.MaxValue and moves down to the smallest X,
			// while bottom starts at int.MinValue and moves up to the largest X.
			int bottomSideVerticlePos = int.MinValue;
			int topSideVerticlePos = int.MaxValue;
			RYCell topSideCell = null;
			RYCell bottomSideCell = null;

			// Qualifying top cells are listed. Qualifying or already-matched cells move the top
			// end, and cells that fail the test are ignored.
			for (int i=0; i<topSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (topSideCells[i])) {
					if (((topSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && topSideCells [i].CELL_INDEX == CELL_INDEX) || topSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(topSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(topSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,topSideCells[i].CELL_BLOCKER)))&& (topSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (topSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == topSideCells [i].CELL_INDEX))&& topSideCells[i].ANIMATION_COMPLETED && topSideCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(topSideCells[i])) {
						cellsAffectedTopSide.Add (topSideCells[i]);
						if (topSideCells [i].X < topSideVerticlePos) {
							topSideVerticlePos = topSideCells [i].X;
							topSideCell = topSideCells [i];
						}
					}

				} else {
					if (topSideCells [i].X < topSideVerticlePos) {
						topSideVerticlePos = topSideCells [i].X;
						topSideCell = topSideCells [i];
					}
				}
			}

			// Bottom loop: qualifying cells go to cellsAffectedBottomSide, and the end is the cell
			// with the largest X.
			for (int i=0; i<bottomSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (bottomSideCells[i])) {
					if (((bottomSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && bottomSideCells [i].CELL_INDEX == CELL_INDEX) || bottomSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bottomSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bottomSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,bottomSideCells[i].CELL_BLOCKER)))&& (bottomSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (bottomSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == bottomSideCells [i].CELL_INDEX))&& bottomSideCells [i].ANIMATION_COMPLETED && bottomSideCells [i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(bottomSideCells[i])) {
						cellsAffectedBottomSide.Add (bottomSideCells[i]);
						if (bottomSideCells [i].X > bottomSideVerticlePos) {
							bottomSideVerticlePos = bottomSideCells [i].X;
							bottomSideCell = bottomSideCells [i];
						}
					}

				} else {
					if (bottomSideCells [i].X > bottomSideVerticlePos) {
						bottomSideVerticlePos = bottomSideCells [i].X;
						bottomSideCell = bottomSideCells [i];
					}
				}
			}

			// Durations use row distance. With X=6 and topSideVerticlePos=2, the top half lasts 4
			// × mBoosterSpeed.
			float topVerticleAnimTime=0.0f;

			if (topSideVerticlePos != int.MaxValue) {
				topVerticleAnimTime = Math.Abs (topSideVerticlePos - X) * mBoosterSpeed;
			}

			float bottomVerticleAnimTime=0.0f;

			if (bottomSideVerticlePos != int.MinValue) {
				bottomVerticleAnimTime = Math.Abs (bottomSideVerticlePos - X) * mBoosterSpeed;
			}

			// A second, separate ray effect is fetched, so a mask with both the horizontal and
			// vertical bits shows two rays and two circular blasts.
			RYRayEffect lRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			lRayEffect.transform.position = this.gameObject.transform.position;

			lRayEffect.StartAnimation ((topSideCell!=null)?topSideCell.transform.position:this.gameObject.transform.position, topVerticleAnimTime, (bottomSideCell!=null)?bottomSideCell.transform.position:this.gameObject.transform.position, bottomVerticleAnimTime, m_cellIndex, Almevia.IngredientBoosters.eVerticalBooster,true);
			newCircularBlastEffect (true, m_booster.m_boosterIndex);
		}

		// The bomber block only records qualifying cells in cellsAffectedBomberSide. It tracks no
		// end points and starts no ray or circular blast in this method.
		if ((boosterType & (int)Almevia.IngredientBoosters.eBomberBooster) != (int)Almevia.IngredientBoosters.eNone && CELL_TYPE != Almevia.CellTypes.eBreakableBlocker) {

			List<RYCell> cells = new List<RYCell> ();

			cells.AddRange (mGridManager.getBomberBoosterAffectedCells (this));

			// Matched cells are simply skipped here, since there is no ray length to extend. A
			// null MATCHED_CELLS leaves the bomber list untouched.
			for (int i=0; i<cells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (cells[i])) {
					if (((cells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && cells [i].CELL_INDEX == CELL_INDEX) || cells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,cells[i].CELL_BLOCKER)))&& (cells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (cells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == cells [i].CELL_INDEX))&& cells[i].ANIMATION_COMPLETED && cells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(cells[i])) {
						cellsAffectedBomberSide.Add (cells[i]);
					}
				}
			}
		}

		// The cross block repeats the horizontal and vertical logic in all four directions, using
		// getCrossBoosterAffectedCells and its own four list fields. Its results therefore stay
		// apart from the plain horizontal and vertical lists, even when those bits are also set.
		if ((boosterType & (int)Almevia.IngredientBoosters.eCrossBooster) != (int)Almevia.IngredientBoosters.eNone && CELL_TYPE != Almevia.CellTypes.eBreakableBlocker) {
			List<RYCell> crossBlasterLeftSideCells = new List<RYCell> ();
			List<RYCell> crossBlasterRightSideCells = new List<RYCell> ();
			List<RYCell> crossBlasterTopSideCells = new List<RYCell> ();
			List<RYCell> crossBlasterBottomSideCells = new List<RYCell> ();


			crossBlasterLeftSideCells.AddRange (mGridManager.getCrossBoosterAffectedCells (this, Almevia.Positions.eLeft));
			crossBlasterRightSideCells.AddRange (mGridManager.getCrossBoosterAffectedCells (this, Almevia.Positions.eRight));
			crossBlasterTopSideCells.AddRange (mGridManager.getCrossBoosterAffectedCells (this, Almevia.Positions.eTop));
			crossBlasterBottomSideCells.AddRange (mGridManager.getCrossBoosterAffectedCells (this, Almevia.Positions.eBottom));

			// Left and right arms track Y, and top and bottom arms track X, using the same
			// sentinels as the single-axis blocks.
			int rightSideHorizontalPos = int.MinValue;
			int leftSideHorizontalPos = int.MaxValue;
			RYCell leftSideCell = null;
			RYCell rightSideCell = null;

			int topSideVerticlePos = int.MaxValue;
			int bottomSideVerticlePos = int.MinValue;
			RYCell topSideCell = null;
			RYCell bottomSideCell = null;

			// Left arm: qualifying cells go to cellsAffectedLeftSideCrossBlaster, and the end is
			// the cell with the smallest Y.
			for (int i=0; i<crossBlasterLeftSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (crossBlasterLeftSideCells[i])) {
					if (((crossBlasterLeftSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && crossBlasterLeftSideCells [i].CELL_INDEX == CELL_INDEX) || crossBlasterLeftSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterLeftSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterLeftSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,crossBlasterLeftSideCells[i].CELL_BLOCKER)))&& (crossBlasterLeftSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (crossBlasterLeftSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == crossBlasterLeftSideCells [i].CELL_INDEX))&& crossBlasterLeftSideCells[i].ANIMATION_COMPLETED && crossBlasterLeftSideCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(crossBlasterLeftSideCells[i])) {
						cellsAffectedLeftSideCrossBlaster.Add (crossBlasterLeftSideCells[i]);
						if (crossBlasterLeftSideCells [i].Y < leftSideHorizontalPos) {
							leftSideHorizontalPos = crossBlasterLeftSideCells [i].Y;
							leftSideCell = crossBlasterLeftSideCells [i];
						}
					}

				} else {
					if (crossBlasterLeftSideCells [i].Y < leftSideHorizontalPos) {
						leftSideHorizontalPos = crossBlasterLeftSideCells [i].Y;
						leftSideCell = crossBlasterLeftSideCells [i];
					}
				}
			}

			// Right arm: qualifying cells go to cellsAffectedRightSideCrossBlaster, and the end is
			// the cell with the largest Y.
			for (int i=0; i<crossBlasterRightSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (crossBlasterRightSideCells[i])) {
					if (((crossBlasterRightSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && crossBlasterRightSideCells [i].CELL_INDEX == CELL_INDEX) || crossBlasterRightSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterRightSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterRightSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,crossBlasterRightSideCells[i].CELL_BLOCKER)))&& (crossBlasterRightSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (crossBlasterRightSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == crossBlasterRightSideCells [i].CELL_INDEX))&& crossBlasterRightSideCells [i].ANIMATION_COMPLETED && crossBlasterRightSideCells [i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(crossBlasterRightSideCells[i])) {
						cellsAffectedRightSideCrossBlaster.Add (crossBlasterRightSideCells[i]);
						if (crossBlasterRightSideCells [i].Y > rightSideHorizontalPos) {
							rightSideHorizontalPos = crossBlasterRightSideCells [i].Y;
							rightSideCell = crossBlasterRightSideCells [i];
						}
					}

				} else {
					if (crossBlasterRightSideCells [i].Y > rightSideHorizontalPos) {
						rightSideHorizontalPos = crossBlasterRightSideCells [i].Y;
						rightSideCell = crossBlasterRightSideCells [i];
					}
				}
			}


			// Top arm: qualifying cells go to cellsAffectedTopSideCrossBlaster, and the end is the
			// cell with the smallest X.
			for (int i=0; i<crossBlasterTopSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (crossBlasterTopSideCells[i])) {
					if (((crossBlasterTopSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && crossBlasterTopSideCells [i].CELL_INDEX == CELL_INDEX) || crossBlasterTopSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterTopSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterTopSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,crossBlasterTopSideCells[i].CELL_BLOCKER)))&& (crossBlasterTopSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (crossBlasterTopSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == crossBlasterTopSideCells [i].CELL_INDEX))&& crossBlasterTopSideCells[i].ANIMATION_COMPLETED && crossBlasterTopSideCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(crossBlasterTopSideCells[i])) {
						cellsAffectedTopSideCrossBlaster.Add (crossBlasterTopSideCells[i]);
						if (crossBlasterTopSideCells [i].X < topSideVerticlePos) {
							topSideVerticlePos = crossBlasterTopSideCells [i].X;
							topSideCell = crossBlasterTopSideCells [i];
						}
					}

				} else {
					if (crossBlasterTopSideCells [i].X < topSideVerticlePos) {
						topSideVerticlePos = crossBlasterTopSideCells [i].X;
						topSideCell = crossBlasterTopSideCells [i];
					}
				}
			}


			// Bottom arm: qualifying cells go to cellsAffectedBottomSideCrossBlaster, and the end
			// is the cell with the largest X.
			for (int i=0; i<crossBlasterBottomSideCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (crossBlasterBottomSideCells[i])) {
					if (((crossBlasterBottomSideCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && crossBlasterBottomSideCells [i].CELL_INDEX == CELL_INDEX) || crossBlasterBottomSideCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterBottomSideCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(crossBlasterBottomSideCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,crossBlasterBottomSideCells[i].CELL_BLOCKER)))&& (crossBlasterBottomSideCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (crossBlasterBottomSideCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == crossBlasterBottomSideCells [i].CELL_INDEX))&& crossBlasterBottomSideCells [i].ANIMATION_COMPLETED && crossBlasterBottomSideCells [i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(crossBlasterBottomSideCells[i])) {
						cellsAffectedBottomSideCrossBlaster.Add (crossBlasterBottomSideCells[i]);
						if (crossBlasterBottomSideCells [i].X > bottomSideVerticlePos) {
							bottomSideVerticlePos = crossBlasterBottomSideCells [i].X;
							bottomSideCell = crossBlasterBottomSideCells [i];
						}
					}

				} else {
					if (crossBlasterBottomSideCells [i].X > bottomSideVerticlePos) {
						bottomSideVerticlePos = crossBlasterBottomSideCells [i].X;
						bottomSideCell = crossBlasterBottomSideCells [i];
					}
				}
			}

			// Four durations, each being the grid distance along its own axis times mBoosterSpeed.
			// An arm that reached nothing gets 0.
			float leftHorizontalAnimTime=0.0f;

			if (leftSideHorizontalPos != int.MaxValue) {
				leftHorizontalAnimTime = Math.Abs (leftSideHorizontalPos - Y) * mBoosterSpeed;
			}

			float rightHorizontalAnimTime=0.0f;

			if (rightSideHorizontalPos != int.MinValue) {
				rightHorizontalAnimTime = Math.Abs (rightSideHorizontalPos - Y) * mBoosterSpeed;
			}

			float topVerticleAnimTime=0.0f;

			if (topSideVerticlePos != int.MaxValue) {
				topVerticleAnimTime = Math.Abs (topSideVerticlePos - X) * mBoosterSpeed;
			}

			float bottomVerticleAnimTime=0.0f;

			if (bottomSideVerticlePos != int.MinValue) {
				bottomVerticleAnimTime = Math.Abs (bottomSideVerticlePos - X) * mBoosterSpeed;
			}

			// The cross is shown as two ray effects from this cell, the vertical one first and
			// then the horizontal one, followed by a single circular blast.
			RYRayEffect lVRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			lVRayEffect.transform.position = this.gameObject.transform.position;
			lVRayEffect.StartAnimation ((topSideCell!=null)?topSideCell.transform.position:this.gameObject.transform.position, topVerticleAnimTime, (bottomSideCell!=null)?bottomSideCell.transform.position:this.gameObject.transform.position, bottomVerticleAnimTime, m_cellIndex, Almevia.IngredientBoosters.eVerticalBooster,true);

			RYRayEffect lHRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			lHRayEffect.transform.position = this.gameObject.transform.position;
			lHRayEffect.StartAnimation ((leftSideCell!=null)?leftSideCell.transform.position:this.gameObject.transform.position, leftHorizontalAnimTime, (rightSideCell!=null)?rightSideCell.transform.position:this.gameObject.transform.position, rightHorizontalAnimTime, m_cellIndex, Almevia.IngredientBoosters.eHorizontalBooster,true);

			newCircularBlastEffect (true, m_booster.m_boosterIndex);

		} if ((boosterType & (int)Almevia.IngredientBoosters.eDiagonalBooster) != (int)Almevia.IngredientBoosters.eNone && CELL_TYPE != Almevia.CellTypes.eBreakableBlocker) {
			List<RYCell> diagonalBlasterBottomLeftCells = new List<RYCell> ();
			List<RYCell> diagonalBlasterTopRightCells = new List<RYCell> ();
			List<RYCell> diagonalBlasterTopLeftCells = new List<RYCell> ();
			List<RYCell> diagonalBlasterBottomCells = new List<RYCell> ();

			diagonalBlasterBottomLeftCells.AddRange (mGridManager.getDiagonalBoosterAffectedCells (this, Almevia.Positions.eBottomLeft));
			diagonalBlasterTopRightCells.AddRange (mGridManager.getDiagonalBoosterAffectedCells (this, Almevia.Positions.eTopRight));
			diagonalBlasterTopLeftCells.AddRange (mGridManager.getDiagonalBoosterAffectedCells (this, Almevia.Positions.eTopLeft));
			diagonalBlasterBottomCells.AddRange (mGridManager.getDiagonalBoosterAffectedCells (this, Almevia.Positions.eBottomRight));

			// The four extent variables are reused for diagonals. Bottom-left keeps the smallest Y
			// in bottomSideVerticlePos, and top-right keeps the largest Y in topSideVerticlePos.
			// Top-left keeps the smallest X in leftSideHorizontalPos, and bottom-right keeps the
			// largest X in rightSideHorizontalPos.
			int rightSideHorizontalPos = int.MinValue;
			int leftSideHorizontalPos = int.MaxValue;
			RYCell leftSideCell = null;
			RYCell rightSideCell = null;

			// topSideVerticlePos starts at int.MinValue because larger Y values raise it, and
			// bottomSideVerticlePos starts at int.MaxValue because smaller Y values lower it. This
			// is the reverse of the cross block's starting values.
			int topSideVerticlePos = int.MinValue;
			int bottomSideVerticlePos = int.MaxValue;
			RYCell topSideCell = null;
			RYCell bottomSideCell = null;

			// Bottom-left direction: qualifying cells go to
			// cellsAffectedBottomLeftSideDiagonalBlaster, and the end cell is kept in
			// bottomSideCell.
			for (int i=0; i<diagonalBlasterBottomLeftCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (diagonalBlasterBottomLeftCells[i])) {
					if (((diagonalBlasterBottomLeftCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && diagonalBlasterBottomLeftCells [i].CELL_INDEX == CELL_INDEX) || diagonalBlasterBottomLeftCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterBottomLeftCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterBottomLeftCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,diagonalBlasterBottomLeftCells[i].CELL_BLOCKER)))&& (diagonalBlasterBottomLeftCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (diagonalBlasterBottomLeftCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == diagonalBlasterBottomLeftCells [i].CELL_INDEX))&& diagonalBlasterBottomLeftCells[i].ANIMATION_COMPLETED && diagonalBlasterBottomLeftCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(diagonalBlasterBottomLeftCells[i])) {
						cellsAffectedBottomLeftSideDiagonalBlaster.Add (diagonalBlasterBottomLeftCells [i]);
						if (diagonalBlasterBottomLeftCells [i].Y < bottomSideVerticlePos) {
							bottomSideVerticlePos = diagonalBlasterBottomLeftCells [i].Y;
							bottomSideCell = diagonalBlasterBottomLeftCells [i];
						}
					}

				} else {
					if (diagonalBlasterBottomLeftCells [i].Y < bottomSideVerticlePos) {
						bottomSideVerticlePos = diagonalBlasterBottomLeftCells [i].Y;
						bottomSideCell = diagonalBlasterBottomLeftCells [i];
					}
				}
			}

			// Top-right direction: qualifying cells go to
			// cellsAffectedTopRightSideDiagonalBlaster, and the end cell is kept in topSideCell.
			for (int i=0; i<diagonalBlasterTopRightCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (diagonalBlasterTopRightCells[i])) {
					if (((diagonalBlasterTopRightCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && diagonalBlasterTopRightCells [i].CELL_INDEX == CELL_INDEX) || diagonalBlasterTopRightCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterTopRightCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterTopRightCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,diagonalBlasterTopRightCells[i].CELL_BLOCKER)))&& (diagonalBlasterTopRightCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (diagonalBlasterTopRightCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == diagonalBlasterTopRightCells [i].CELL_INDEX))&& diagonalBlasterTopRightCells[i].ANIMATION_COMPLETED && diagonalBlasterTopRightCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(diagonalBlasterTopRightCells[i])) {
						cellsAffectedTopRightSideDiagonalBlaster.Add (diagonalBlasterTopRightCells [i]);
						if (diagonalBlasterTopRightCells [i].Y > topSideVerticlePos) {
							topSideVerticlePos = diagonalBlasterTopRightCells [i].Y;
							topSideCell = diagonalBlasterTopRightCells [i];
						}
					}

				} else {
					if (diagonalBlasterTopRightCells [i].Y > topSideVerticlePos) {
						topSideVerticlePos = diagonalBlasterTopRightCells [i].Y;
						topSideCell = diagonalBlasterTopRightCells [i];
					}
				}
			}


			// Top-left direction: qualifying cells go to cellsAffectedTopLeftSideDiagonalBlaster,
			// and the end, chosen by smallest X, is kept in leftSideCell.
			for (int i=0; i<diagonalBlasterTopLeftCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (diagonalBlasterTopLeftCells[i])) {
					if (((diagonalBlasterTopLeftCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && diagonalBlasterTopLeftCells [i].CELL_INDEX == CELL_INDEX) || diagonalBlasterTopLeftCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterTopLeftCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterTopLeftCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,diagonalBlasterTopLeftCells[i].CELL_BLOCKER)))&& (diagonalBlasterTopLeftCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (diagonalBlasterTopLeftCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == diagonalBlasterTopLeftCells [i].CELL_INDEX))&& diagonalBlasterTopLeftCells[i].ANIMATION_COMPLETED && diagonalBlasterTopLeftCells[i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(diagonalBlasterTopLeftCells[i])) {
						cellsAffectedTopLeftSideDiagonalBlaster.Add (diagonalBlasterTopLeftCells [i]);
						if (diagonalBlasterTopLeftCells [i].X < leftSideHorizontalPos) {
							leftSideHorizontalPos = diagonalBlasterTopLeftCells [i].X;
							leftSideCell = diagonalBlasterTopLeftCells [i];
						}
					}

				} else {
					if (diagonalBlasterTopLeftCells [i].X < leftSideHorizontalPos) {
						leftSideHorizontalPos = diagonalBlasterTopLeftCells [i].X;
						leftSideCell = diagonalBlasterTopLeftCells [i];
					}
				}
			}


			// diagonalBlasterBottomCells holds the bottom-right direction. Qualifying cells go to
			// cellsAffectedBottomRightSideDiagonalBlaster, and the end, chosen by largest X, is
			// kept in rightSideCell.
			for (int i=0; i<diagonalBlasterBottomCells.Count; i++) {
				if (mMatchedCells != null && !mMatchedCells.Contains (diagonalBlasterBottomCells[i])) {
					if (((diagonalBlasterBottomCells [i].CELL_TYPE == Almevia.CellTypes.eGlaze && diagonalBlasterBottomCells [i].CELL_INDEX == CELL_INDEX) || diagonalBlasterBottomCells [i].CELL_TYPE != Almevia.CellTypes.eGlaze) && (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterBottomCells [i].CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(diagonalBlasterBottomCells [i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,diagonalBlasterBottomCells[i].CELL_BLOCKER)))&& (diagonalBlasterBottomCells [i].CELL_BLOCKER != Almevia.IngredientBlockers.eWobblyJelly || (diagonalBlasterBottomCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && m_cellIndex == diagonalBlasterBottomCells [i].CELL_INDEX))&& diagonalBlasterBottomCells [i].ANIMATION_COMPLETED && diagonalBlasterBottomCells [i].CELL_TYPE != Almevia.CellTypes.eCandies && isCellValidForBoosterDestruction(diagonalBlasterBottomCells[i])) {
						cellsAffectedBottomRightSideDiagonalBlaster.Add (diagonalBlasterBottomCells [i]);
						if (diagonalBlasterBottomCells [i].X > rightSideHorizontalPos) {
							rightSideHorizontalPos = diagonalBlasterBottomCells [i].X;
							rightSideCell = diagonalBlasterBottomCells [i];
						}
					}

				} else {
					if (diagonalBlasterBottomCells [i].X > rightSideHorizontalPos) {
						rightSideHorizontalPos = diagonalBlasterBottomCells [i].X;
						rightSideCell = diagonalBlasterBottomCells [i];
					}
				}
			}

			// Diagonal durations use straight-line grid distance rather than a single axis, and
			// they test the end cell for null instead of checking the sentinel. For this cell at
			// X=5, Y=5 and an end at X=2, Y=8, the distance is √(9+9) ≈ 4.24, times mBoosterSpeed.
			// topRightAnimTime is measured to topSideCell, the top-right end.
			float topRightAnimTime=0.0f;

			if (topSideCell != null) {
				topRightAnimTime = Mathf.Sqrt ((topSideCell.X - this.X) * (topSideCell.X - this.X) + (topSideCell.Y - this.Y) * (topSideCell.Y - this.Y)) * mBoosterSpeed;
			}

			float topLeftAnimTime=0.0f;

			// topLeftAnimTime is measured to leftSideCell, the top-left end.
			if (leftSideCell != null) {
				topLeftAnimTime = Mathf.Sqrt ((leftSideCell.X - this.X) * (leftSideCell.X - this.X) + (leftSideCell.Y - this.Y) * (leftSideCell.Y - this.Y)) * mBoosterSpeed;
			}

			float bottomRightAnimTime=0.0f;

			// bottomRightAnimTime is measured to bottomSideCell, which holds the bottom-left end.
			if (bottomSideCell != null) {
				bottomRightAnimTime = Mathf.Sqrt ((bottomSideCell.X - this.X) * (bottomSideCell.X - this.X) + (bottomSideCell.Y - this.Y) * (bottomSideCell.Y - this.Y)) * mBoosterSpeed;
			}

			float bottomLeftAnimTime=0.0f;

			// bottomLeftAnimTime is measured to rightSideCell, which holds the bottom-right end.
			if (rightSideCell != null) {
				bottomLeftAnimTime = Mathf.Sqrt ((rightSideCell.X - this.X) * (rightSideCell.X - this.X) + (rightSideCell.Y - this.Y) * (rightSideCell.Y - this.Y)) * mBoosterSpeed;
			}

			// The first diagonal ray spans the top-left and bottom-right ends with their
			// durations, and is tagged eDiagonalBooster.
			RYRayEffect lDRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			lDRayEffect.transform.position = this.gameObject.transform.position;
			lDRayEffect.StartAnimation ((leftSideCell!=null)?leftSideCell.transform.position:this.gameObject.transform.position, topLeftAnimTime, (rightSideCell!=null)?rightSideCell.transform.position:this.gameObject.transform.position, bottomLeftAnimTime, m_cellIndex, Almevia.IngredientBoosters.eDiagonalBooster,true);

			// The second diagonal ray runs from the bottom-left end to the top-right end and is
			// tagged e3MovesBooster.
			RYRayEffect l3MRayEffect = RYCellDisplayManager.SharedInstance ().getRayEffect ();
			l3MRayEffect.transform.position = this.gameObject.transform.position;
			l3MRayEffect.StartAnimation ((bottomSideCell!=null)?bottomSideCell.transform.position:this.gameObject.transform.position, bottomRightAnimTime, (topSideCell!=null)?topSideCell.transform.position:this.gameObject.transform.position, topRightAnimTime, m_cellIndex, Almevia.IngredientBoosters.e3MovesBooster,true);

			newCircularBlastEffect (true, m_booster.m_boosterIndex);

		} if (m_cellIndex == Almevia.IngredientsType.eBroomStick && m_cellBlockerType == Almevia.IngredientBlockers.eNone) {
			// This cell's ingredient is cleared before the grid scan and stays eNone afterward. A
			// later call on the same cell therefore skips this branch unless m_cellIndex is set
			// back. m_displayBroomStick records that a broomstick fired.
			m_cellIndex = Almevia.IngredientsType.eNone;
			m_displayBroomStick = true;
			List<RYCell> cells = new List<RYCell> ();
			// Collects every cell of CELL_HOLDER whose CELL_TYPE is not eInvalid, walking
			// TOTAL_ROWS by TOTAL_COLUMNS. CELL_HOLDER must be at least that large in both
			// dimensions.
			var anArr = mGridManager.CELL_HOLDER;
			for (int i = 0; i < mGridManager.TOTAL_ROWS; i++) {
				for (int j = 0; j < mGridManager.TOTAL_COLUMNS; j++) {
					if (anArr [i, j].CELL_TYPE != Almevia.CellTypes.eInvalid) {
						cells.Add (anArr [i, j]);
					}
				}
			}

			for (int i=0; i<cells.Count; i++) {
				// Unlike the directional loops, a null MATCHED_CELLS here counts as "not matched",
				// so every cell remains a candidate.
				var lContains = mMatchedCells != null && mMatchedCells.Contains (cells [i]);
				// Broomstick eligibility differs from the ray test. It excludes this cell,
				// candies, items, other broomsticks and every glaze cell, and it requires
				// isCellValidForBoosterDestruction. It applies no colour-blocker or wobbly-jelly
				// check.
				if (!lContains && this != cells [i] && cells [i].CELL_TYPE != Almevia.CellTypes.eCandies && cells [i].CELL_TYPE != Almevia.CellTypes.eItem && cells [i].CELL_INDEX != Almevia.IngredientsType.eBroomStick && cells [i].CELL_TYPE != Almevia.CellTypes.eGlaze && isCellValidForBoosterDestruction (cells [i])) {
					// A cell is taken if its animation has completed, or, while still animating,
					// if its CELL_BOOSTER equals eNone. A still-animating cell that carries a
					// booster is left out.
					if (cells [i].ANIMATION_COMPLETED) {
						cellsAffectedBroomStickSide.Add (cells [i]);
					} else if (cells [i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone) {
						cellsAffectedBroomStickSide.Add (cells [i]);
					}
				}
			}
		} else {
			
			m_displayBroomStick = false;
		}

		// Runs only after every list above is filled. boosterBlastEffects receives the original
		// mask, and playAnimationForAffectedCells is started as a coroutine on this MonoBehaviour,
		// so it stops if this component is destroyed or its object deactivated.
		boosterBlastEffects (boosterType);
		StartCoroutine (playAnimationForAffectedCells ());
	}
}
