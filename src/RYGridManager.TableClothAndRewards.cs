/*
 * Runs the end-of-level sequences on the grid: clearing boosters and then the remaining
 * ingredients row by row, an optional table-cloth fly-out, and picking random cells to reward
 * unused moves. CheckForKitchenActivity is the main coroutine. It makes two passes over m_cells:
 * the first fires cells carrying boosters and the second fires the other cells. It then either
 * starts StartTableClothAnimation when mTableClothId is non-zero or calls
 * OnLevelBlastAnimationComplete directly, so that call is made by exactly one of the two paths.
 * The other coroutines chain chop animations across m_matchedCells, show splashes and finish a
 * collection step, talking to the scene manager and GameEventManager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class RYGridManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Plays the fly animation on every non-null collectible slot, waits kOneSeconds, then reports
    /// the level blast as complete, so it ends the sequence that CheckForKitchenActivity hands off
    /// when a table cloth is present.
    /// </summary>
    IEnumerator StartTableClothAnimation()
    {
        if (m_collectiblesLayout != null)
        {
            for (int row = 0; row < m_GridRowCount; row++)
            {
                for (int col = 0; col < m_GridColumnCount; col++)
                {
                    if (m_collectiblesLayout[row, col] != null)
                    {
                        m_collectiblesLayout[row, col].PlayFlyAnimationForTableCloth();
                    }
                }
            }
        }

        yield return Almevia.RYConstants.kOneSeconds;

        RYGameSceneManager.SharedInstance().OnLevelBlastAnimationComplete();
    }

	private IEnumerator CheckForKitchenActivity()
	{
        // The flag is set before the first yield, so a second StartCoroutine on this method
        // returns at once instead of running the sequence twice.
        if (m_isCoroutineAlreadyStarted)
        {
            yield break;
        }

        m_isCoroutineAlreadyStarted = true;

        WaitForSeconds delayForLoopStart = new WaitForSeconds(0.5f);
        WaitForSeconds delayForEachCell = new WaitForSeconds(0.2f);
        RYCell cell = null;

        if (m_cells != null)
        {
            for (int counterFall = 0; counterFall < m_GridRowCount; counterFall++)
            {
                bool playMultiChefForEachRow = false;
                for (int counterCol = 0; counterCol < m_GridColumnCount; counterCol++)
                {
                    // Each cell is reset to its own ingredient with blocker eNone before it is
                    // tested, so later passes see no blockers.
                    m_cells[counterFall, counterCol].changeCellTypeTo(m_cells[counterFall, counterCol].CELL_INDEX, Almevia.IngredientBlockers.eNone, 0, null);

                    // CELL_BOOSTER is a bit mask; a cell with any of these six booster bits is
                    // reset once more here.
                    if ((m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eMagicalHatBooster) != 0
                        || (m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eElfBooster) != 0
                        || (m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eVerticalBooster) != 0
                        || (m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eHorizontalBooster) != 0
                        || (m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eBomb) != 0
                        || (m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eRocket) != 0)
                    {
                        m_cells[counterFall, counterCol].changeCellTypeTo(m_cells[counterFall, counterCol].CELL_INDEX, Almevia.IngredientBlockers.eNone, 0, null);
                    }

                    if ((int)m_cells[counterFall, counterCol].CELL_BLOCKER != 0)
                    {
                        m_cells[counterFall, counterCol].changeCellTypeTo(m_cells[counterFall, counterCol].CELL_INDEX, Almevia.IngredientBlockers.eNone, 0, null);
                    }

					// Any non-zero booster bit qualifies here, not only the six tested above, so
					// this pass fires every booster cell, pausing 0.2 s after each one.
					if (m_cells[counterFall, counterCol].CELL_BOOSTER != 0)
					{
						m_isGridBusy = true;
						cell = m_cells[counterFall, counterCol];
						if (cell != null)
						{
							m_allMoveEffectsCompleted = false;
							m_kitchenActivityCompleted = false;

							int candyCount = 0;

							if (m_matchedCells != null)
							{
								candyCount = m_matchedCells.Count;
							}
							else
							{
								RYUtilities.LogText(" m_matchedCells is Null ***********************************************");
							}

							// The row sound is played once per row, on the first booster cell
							// found in it.
							if (playMultiChefForEachRow == false)
							{
								playLevelCompleteSFXForEachRow(counterFall);

								playMultiChefForEachRow = true;
							}

							cell.playFlyAnimation(0, 0, 1);
							RYGameSceneManager.SharedInstance().PostMatch(cell.CELL_INDEX, 1);

							int candySelectedCells = 0;

							if (m_boosterSelectedCells != null)
							{
								candySelectedCells = m_boosterSelectedCells.Count;
							}
							else
							{
								RYUtilities.LogText(" m_boosterSelectedCellsCount is Null ***********************************************");
							}

							// release all select cells which are dependent on current cell
							for (int index = 0; index < candySelectedCells; index++)
							{
								// A failure on one selected cell is logged and skipped so the
								// remaining selected cells are still released.
								try
								{
									m_boosterSelectedCells[index].clearAffectedCells();
								}
								catch
								{
									RYUtilities.LogText("there may be  chances that same cell is selected by multiple boosters");
								}
							}

							cell.clearAffectedCells();
							GameEventManager.Instance.onEventChopAnimationComplete();
							yield return delayForEachCell;
						}
					}
                }
            }
        }

		// The second pass waits 0.5 s after the booster pass, then fires every cell that has none
		// of the six booster bits.
		int playAnimationCount = 0;
		int particleCounter = 0;
		yield return delayForLoopStart;

		if (m_cells != null)
		{
			for (int counterFall = 0; (counterFall < m_GridRowCount); ++counterFall)
			{
				bool playMultiChefForEachRow = false; 
				for (int counterCol = 0; counterCol < m_GridColumnCount; ++counterCol)
				{
					if ((m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eMagicalHatBooster) != 0 ||
						(m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eElfBooster) != 0 ||
						(m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eVerticalBooster) != 0 ||
						(m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eHorizontalBooster) != 0 ||
						(m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eBomb) != 0 ||
						(m_cells[counterFall, counterCol].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eRocket) != 0)
					{
						continue;
					}
					m_isGridBusy = true;
					cell = m_cells[counterFall, counterCol];

					if (cell != null)
					{
						if (playMultiChefForEachRow == false)
						{
							playLevelCompleteSFXForEachRow(counterFall);

							playMultiChefForEachRow = true;
						}
                    
						m_kitchenActivityCompleted = false;
						m_allMoveEffectsCompleted = false;

						int candyCount = 0;

						if (m_matchedCells != null)
						{
							candyCount = m_matchedCells.Count;
						}
						else
						{
							RYUtilities.LogText(" m_matchedCells Bottom is Null ***********************************************");
						}
                    
						// The counter cycles 1,2,3,4,0, so playAnimationCount / 4 is 1 only when
						// it is 4: the 4th, 9th, 14th… fired cells get 1 and all others get 0.
						playAnimationCount = (playAnimationCount + 1) % 5;
						cell.setAnimationState(true);
						// The cell shrinks to zero over 0.3 s while its fly animation starts; no
						// wait is made per cell, so a whole row fires in one frame.
						cell.transform.DOScale(Vector3.zero, 0.3f);
						cell.playFlyAnimation(0, 0, playAnimationCount / 4);
						RYGameSceneManager.SharedInstance().PostMatch(cell.CELL_INDEX, 1);
						
						GameEventManager.Instance.onEventChopAnimationComplete();

					}
				}

				// The counter runs 1,2,0,1,2… after each row, so the 0.5 s pause comes after rows
				// 1, 4, 7 and so on (zero-based).
				particleCounter = (particleCounter + 1) % 3;
				if (particleCounter == 2)
				{
					yield return delayForLoopStart;
				}
			} // for loop ends
		}
		yield return delayForLoopStart;

		// With a table cloth, completion is reported by StartTableClothAnimation after its own
		// one-second wait instead of here.
		if ((int) mTableClothId != 0)
		{
			yield return new WaitForSeconds(1.0f);
			animateBlackOverlay(m_finalAlpha, 0, m_overlayTime);
			StartCoroutine(StartTableClothAnimation());
			
			yield break;
		}

		yield return new WaitForSeconds(1.0f);
		animateBlackOverlay(m_finalAlpha, 0, m_overlayTime);
		RYGameSceneManager.SharedInstance().OnLevelBlastAnimationComplete();
    }

	/// <summary>
	/// Picks up to ten distinct random cells that are normal, not star, broomstick or rainbow, and
	/// a valid ingredient, then hands off to rewardLastFallAnimCompleted(-1).
	/// </summary>
	IEnumerator rewardRemainingMoves()
	{
		stopBlackOverlay();
		hideTutorialPanel(0);
		m_rewardSelectedCells.Clear();

		int remainingMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
		List<RYCell> availableCells = new List<RYCell>();

		for (int row = 0; row < m_GridRowCount; row++)
		{
			for (int col = 0; col < m_GridColumnCount; col++)
			{
				if (m_cells[row, col].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells[row, col].CELL_INDEX != Almevia.IngredientsType.eStar
				&& m_cells[row, col].CELL_INDEX != Almevia.IngredientsType.eBroomStick && m_cells[row, col].CELL_INDEX != Almevia.IngredientsType.eRainbow
				&& RYGamePlayer.SharedInstance().IsValidIngredient(m_cells[row, col].CELL_INDEX))
				{
					availableCells.Add(m_cells[row, col]);
				}
			}
		}

		// The reward is capped at ten cells; for example, 14 remaining moves with 6 eligible cells
		// selects 6, since the loop stops adding once the list is empty.
		if (remainingMoves > 10)
		{
			remainingMoves = 10;
		}

		for (int counter = 0; counter < remainingMoves; counter++)
		{
			if (availableCells.Count > 0)
			{
				int randomIndex = UnityEngine.Random.Range(0, availableCells.Count);
				m_rewardSelectedCells.Add(availableCells[randomIndex]);
				// Removing the chosen cell keeps every pick distinct.
				availableCells.RemoveAt(randomIndex);
			}
		}

		// With nothing selected the hand-off happens at once; otherwise it waits one frame first.
		if (m_rewardSelectedCells.Count == 0)
		{
			rewardLastFallAnimCompleted(-1);
			yield break;
		}

		yield return null;

		rewardLastFallAnimCompleted(-1);
	}

	/// <summary>
	/// Waits one frame, then shows a splash at pos unless the cell is a rainbow.
	/// </summary>
	IEnumerator showCellSplash(RYCell cell, Vector3 pos)
	{
		yield return null;

		if (cell.CELL_INDEX != Almevia.IngredientsType.eRainbow)
		{
			RYSplashesNew splash = m_piecesMechanism.getAvailableSplashesNewPiece();
			Almevia.IngredientBoosters booster = Almevia.IngredientBoosters.eNone;

			// Magical hat wins over elf when both bits are set; with null booster data the splash
			// gets eNone whatever the mask holds.
			if (cell.CELL_BOOSTER_DATA != null)
			{
				if ((cell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eMagicalHatBooster) != 0)
				{
					booster = Almevia.IngredientBoosters.eMagicalHatBooster;
				}
				else if ((cell.CELL_BOOSTER & (int)Almevia.IngredientBoosters.eElfBooster) != 0)
				{
					booster = Almevia.IngredientBoosters.eElfBooster;
				}
			}

			splash.displaySplash(pos, cell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), booster, false);
		}
	}

    /// <summary>
    /// Starts the chop animation of the next matched cell and returns, passing that cell's index.
    /// Once index is the last one, it waits for that cell and then for all cells to finish before
    /// resizing the cells and moving the candies.
    /// </summary>
    IEnumerator animateNextMatchedCell(int index)
    {
        if (index + 1 < m_matchedCells.Count)
        {
            m_matchedCells[index + 1].playChopAnimation(index + 1);
            yield break;
        }

        yield return new WaitUntil(() => m_matchedCells[index].ANIMATION_COMPLETED == true);
        yield return new WaitUntil(() => allCellsAnimationCompleted() == true);

        resetAllCellSize();
        candyMovementAfterMatch();
    }

	/// <summary>
	/// The short kPointOneSeconds wait is taken only when a candy was collected. The setup calls
	/// then run in order, and the chop-complete event is raised 0.3 s after them.
	/// </summary>
	IEnumerator finishCandyCollection(bool isCandyCollected)
	{
		if (isCandyCollected)
		{
			yield return Almevia.RYConstants.kPointOneSeconds;
		}

		setOneNoisyRat();
		recipeCompleted();
		showMovesTutorial();
		setBlockerDestructionForCells(true);
		yield return new WaitForSeconds(0.3f);
		GameEventManager.Instance.onEventChopAnimationComplete();
	}
}
