using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Almevia;

public partial class RYGridManager : MonoBehaviour
{
	/// <summary>
	/// Counts the neighbours that match type ty; a coloured pot counts as the ingredient type it
	/// maps to below. A null or empty list gives 0.
	/// </summary>
	static int getAdjacentCountOfType (List<RYCellDetails> adjceCell, IngredientsType ty)
	{
		List<IngredientBlockers> potBlockers = new List<IngredientBlockers> ();
		potBlockers.Add (IngredientBlockers.eRedPot);
		potBlockers.Add (IngredientBlockers.eYellowPot);
		potBlockers.Add (IngredientBlockers.eGreenPot);
		potBlockers.Add (IngredientBlockers.ePinkPot);
		potBlockers.Add (IngredientBlockers.eBrownPot);
		int matchCount = 0;
		if (adjceCell != null) {
			for (int cIndex = 0; cIndex < adjceCell.Count; cIndex++) {
				if (adjceCell [cIndex].INGREDIENT_TYPE == ty) {
					matchCount++;
				} else if (potBlockers.Contains (adjceCell [cIndex].CELL_BLOCKER)) {
					IngredientsType potType = IngredientsType.eNone;
					switch (adjceCell [cIndex].CELL_BLOCKER) {
					case IngredientBlockers.eRedPot:
						potType = IngredientsType.eFruits;
						break;
					case IngredientBlockers.eYellowPot:
						potType = IngredientsType.eMilkProducts;
						break;
					case IngredientBlockers.eGreenPot:
						potType = IngredientsType.eVeggies;
						break;
					case IngredientBlockers.ePinkPot:
						potType = IngredientsType.eMeat;
						break;
					case IngredientBlockers.eBrownPot:
						potType = IngredientsType.eSpices;
						break;
					}
					if (potType == ty) {
						matchCount++;
					}
				}
			}
		}
		return matchCount;
	}

	/// <summary>
	/// Spawn checks use exactly the same adjacency rule as the general count.
	/// </summary>
	static int getAdjacentCountOfTypeForSpawn (List<RYCellDetails> adjceCell, IngredientsType ty)
	{
		return getAdjacentCountOfType (adjceCell, ty);
	}

	/// <summary>
	/// Orders by the enum's underlying value, comparing c2 against c1 in that argument order.
	/// </summary>
	static int compareIngredientTypes (IngredientsType c2, IngredientsType c1)
	{
		return c2.CompareTo (c1);
	}

	/// <summary>
	/// Waits until every cell reports its animation finished before the fall calculations run.
	/// </summary>
	IEnumerator PreTileFallCalculations ()
	{
		var condition = true;
		yield return new WaitUntil (() => {
			return (allCellsAnimationCompleted () == condition);
		});
		preTileFallCalculations ();
	}

	IEnumerator PreTileFallCalculations (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		preTileFallCalculations ();
	}

#if REPEAT_OF_RYGRIDMANAGER_TILE_FALL
	IEnumerator preTileFallCalculations ()
	{
		for (int cRow = 0; cRow < m_GridRowCount; cRow++)
			for (int cColumn = 0; cColumn < m_GridColumnCount; cColumn++) {
				if (m_cells [cRow, cColumn].CELL_TYPE == CellTypes.eChocolateMonster || m_cells [cRow, cColumn].CELL_TYPE == CellTypes.eJumpingMonster) {
					m_cells [cRow, cColumn].playCellAnimation (CellAnimations.eIdle, true, 1f);
				}
			}

		// The flag is cleared before the scan, so eaters act at most once until it is set again.
		// The next pass then goes straight on to the bunnies.
		if (m_CanMoveCellEaters) {
			List<object> cellsToEat = new List<object> ();
			m_CanMoveCellEaters = false;
			List<RYCell> cEaterCells = new List<RYCell> ();
			List<RYCell> iceGenerateCells = new List<RYCell> ();
			for (int cRow = 0; cRow < m_GridRowCount; cRow++)
				for (int cColumn = 0; cColumn < m_GridColumnCount; cColumn++) {
					if (m_cells [cRow, cColumn].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater ||
					    m_cells [cRow, cColumn].CELL_BLOCKER == IngredientBlockers.eColorEater) {
						// Only eaters whose move countdown has reached zero or below take part in
						// this pass.
						if (m_cells [cRow, cColumn].BLOCKER_POS_MOVES <= 0) {							
							cEaterCells.Add (m_cells [cRow, cColumn]);
						}
					}
				}
			if (cEaterCells.Count > 0) {
				RYCell cellToEat;
				for (int i = 0; i < cEaterCells.Count; i++) {
					cellToEat = null;
					// A target is only looked for while more than one match is available on the
					// board.
					if (getAvailableMatchCount () > 1) {
						if (cEaterCells [i].CELL_BLOCKER == IngredientBlockers.eColorEater) {
							cellToEat = getCellToSpawnColorEater (IngredientsType.eVeggies, iceGenerateCells, new List<IngredientBoosters> () { IngredientBoosters.ePestBuster,
								                                                                 IngredientBoosters.eMagicalHatBooster,
								                                                                 IngredientBoosters.eElfBooster});


						} else if (cEaterCells [i].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater) {
							cellToEat = getCellToSpawnColorEater (cEaterCells [i].CELL_INDEX, iceGenerateCells, new List<IngredientBoosters> () { IngredientBoosters.ePestBuster,
								                                                                 IngredientBoosters.eMagicalHatBooster,
								                                                                 IngredientBoosters.eElfBooster});
						}
					}

					if (cellToEat != null) {
						// Targets already chosen are collected here and passed into the searches
						// for the later eaters.
						iceGenerateCells.Add (cellToEat);
						List<RYCell> tempList1 = new List<RYCell> ();
						tempList1.Add (cEaterCells [i]);
						tempList1.Add (cellToEat);
						cellsToEat.Add (tempList1);
					}

					// Moves start only after the last eater has been processed, so every target is
					// picked against the same board.
					if (i == cEaterCells.Count - 1) {
						if (cellsToEat.Count > 0) {
							for (int j = 0; j < cellsToEat.Count; j++) {
								List<RYCell> listCells = new List<RYCell> ();
								listCells = ((List<RYCell>)cellsToEat [j]);
								if (j == cellsToEat.Count - 1) {
									moveCellEaterFromCellAtoB (listCells [0], listCells [1], delegate(bool done) {
									});
								} else {
									moveCellEaterFromCellAtoB (listCells [0], listCells [1], null);
								}
							}
							// Gives the eater moves 1.6 s to play before cell alpha is restored.
							yield return new WaitForSeconds (1.6f);
							for (int cRow = 0; cRow < m_GridRowCount; cRow++)
								for (int cColumn = 0; cColumn < m_GridColumnCount; cColumn++) {
									if (m_cells [cRow, cColumn].CELL_TYPE == CellTypes.eNormal ||
									    m_cells [cRow, cColumn].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater ||
									    m_cells [cRow, cColumn].CELL_BLOCKER == IngredientBlockers.eColorEater) {
										m_cells [cRow, cColumn].animateAlpha (0.5f, 1f, 0.3f);
									}
								}
							// Runs the calculations again. The eater flag is now false, so this
							// pass moves on to the bunnies.
							postCellFallComplete = true;
							StartCoroutine (preTileFallCalculations ());
						} else {
							StartCoroutine (Movebunny ());
						}
					}
				}
			} else {

				StartCoroutine (Movebunny ());
			}
		} else {
			StartCoroutine (Movebunny ());
		}

	}
#endif

	IEnumerator Movebunny ()
	{

		if (mCanBunnyMove) {
			mCanBunnyMove = false;
			List<RYCell> cBunnyCells = new List<RYCell> ();
			List<RYCell> emptyCells = new List<RYCell> ();
			List<object> bunnyToJump = new List<object> ();
			for (int cRow = 0; cRow < m_GridRowCount; cRow++)
				for (int cColumn = 0; cColumn < m_GridColumnCount; cColumn++) {
					if (m_cells [cRow, cColumn].CELL_BLOCKER == IngredientBlockers.eJumpingBunny) {
						// Every bunny's counter goes down each pass, including bunnies that do not
						// jump this time.
						m_cells [cRow, cColumn].BunnyMoves -= 1;
						if (m_cells [cRow, cColumn].BunnyMoves <= 0 ||
						    m_cells [cRow, cColumn].BLOCKER_STRENGTH <= 0) {							
							cBunnyCells.Add (m_cells [cRow, cColumn]);
						}
					}
				}

			if (cBunnyCells.Count > 0) {
				List<RYCell> bunnyTargetCells = null;
				// Targets line up with cBunnyCells by index: target i belongs to bunny i.
				bunnyTargetCells = GetCellsForBunny (cBunnyCells, cBunnyCells.Count);
				if (bunnyTargetCells != null) {
					for (int i = 0; i < cBunnyCells.Count; i++) {
						List<RYCell> tempList = new List<RYCell> ();
						emptyCells.Add (bunnyTargetCells [i]);						
						tempList.Add (cBunnyCells [i]);
						tempList.Add (emptyCells [i]);
						bunnyToJump.Add (tempList);
						if (i == cBunnyCells.Count - 1) {                            

                            if (bunnyToJump.Count > 0) {
								for (int j = 0; j < bunnyToJump.Count; j++) {
									List<RYCell> listCells = new List<RYCell> ();
									listCells = ((List<RYCell>)bunnyToJump [j]);
									// listCells[0] is the bunny's current cell (inCell) and
									// listCells[1] is its landing cell (cBunny).
									RYCell inCell = listCells [0];
									RYCell cBunny = listCells [1];
									inCell.SetBlockerScale (false);
									cBunny.SetInitialBlockerStrengthForBunny (inCell.InitialBunnyStrength);
									// A spent counter restarts at the initial move count;
									// otherwise the remaining moves carry over.
									if (inCell.BunnyMoves <= 0) {
										cBunny.UpdateBunnyData (inCell.InitialBunnyMoves, inCell.InitialBunnyMoves);
									} else {
										cBunny.UpdateBunnyData (inCell.InitialBunnyMoves, inCell.BunnyMoves);
									}

									// A bunny whose strength fell to zero lands back at its
									// initial strength, with its spin model starting at zero
									// scale.
									if (inCell.BLOCKER_STRENGTH <= 0) {
										cBunny.changeCellTypeTo (cBunny.CELL_INDEX, inCell.CELL_BLOCKER, inCell.InitialBunnyStrength, cBunny.CELL_BOOSTER_DATA);
										cBunny.m_cellSpinModel.transform.localScale = Vector3.zero;
										cBunny.m_cellSpinModel.gameObject.SetActive (true);
									} else {
										cBunny.changeCellTypeTo (cBunny.CELL_INDEX, inCell.CELL_BLOCKER, inCell.BLOCKER_STRENGTH, cBunny.CELL_BOOSTER_DATA);
										cBunny.m_cellSpinModel.gameObject.SetActive (true);
									}
									// The source is cleared only after its values have been
									// copied, because the copies above read from inCell.
									inCell.changeCellTypeTo (inCell.CELL_INDEX, IngredientBlockers.eNone, 0, inCell.CELL_BOOSTER_DATA);
									inCell.m_cellSpinModel.transform.localScale = Vector3.one;

									inCell.UpdateBunnyData (0, 0);
									cBunny.updateCellDisplay (true);
									inCell.gameObject.SetActive (true);

									inCell.updateCellDisplay (true);
									inCell.m_cellSpinModel.transform.localScale = Vector3.one;

									StartCoroutine (cBunny.RespawnCarrot ());


								}

								// Stores the board state after all jumps are applied.
								saveIntialCellState ();

                               
							}

							yield return null;
							// Runs the calculations again. The bunny flag is now false, so this
							// pass moves on to preTrackMove.
							postCellFallComplete = true;
							preTileFallCalculations ();

						}
					}
				} else {

					StartCoroutine (preTrackMove ());

				}
			} else {
				StartCoroutine (preTrackMove ());
			}
		} else {
			StartCoroutine (preTrackMove ());
		}


	}







	IEnumerator PreTilesMatching ()
	{
		yield return null;
		if (m_matchedCells != null && m_matchedCells.Count > 0) {
			// Chain counts 1 to 10 each play their own clip, and anything above 10 reuses clip 10.
			// A null or empty list plays nothing.
			switch (m_matchedCells.Count) {
			case 1:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_01, false, 0f, 1f, 1f);
				break;
			case 2:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_02, false, 0f, 1f, 1f);
				break;
			case 3:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_03, false, 0f, 1f, 1f);
				break;
			case 4:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_04, false, 0f, 1f, 1f);
				break;
			case 5:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_05, false, 0f, 1f, 1f);
				break;
			case 6:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_06, false, 0f, 1f, 1f);
				break;
			case 7:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_07, false, 0f, 1f, 1f);
				break;
			case 8:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_08, false, 0f, 1f, 1f);
				break;
			case 9:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_09, false, 0f, 1f, 1f);
				break;
			case 10:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_10, false, 0f, 1f, 1f);
				break;
			default:
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ingredient_match_chain_10, false, 0f, 1f, 1f);
				break;
			}
		}		
		yield break;
	}
	#region CHOP CHOP CHOP 

	/// <summary>
	/// Booster that clears its whole row and column. The grid is marked busy and the saved initial
	/// state is dropped for the duration.
	/// </summary>
	IEnumerator ChopChopChop (RYCell inCell)
	{
		m_isGridBusy = true;
		m_intial_cells_state = null;
		mGridGamePlayState = GridGamePlayState.ePlay;
		List<RYCell> hRowCells = new List<RYCell> ();
		List<RYCell> hRowCellsIdle = new List<RYCell> ();
		List<RYCell> vColumnCells = new List<RYCell> ();
		List<RYCell> vColumnCellsIdle = new List<RYCell> ();


		var lastcell = inCell;

		int cRow = inCell.X;
		int cColumn = inCell.Y;

		// X is the row index. This gathers the cells above inCell, nearest first, and skips
		// invalid cells.
		cRow--; 

		while (cRow >= 0) {
			RYCell currentCell = getCellAtPosition (cRow, cColumn);
			if (currentCell != null && currentCell.CELL_TYPE != CellTypes.eInvalid) {
				hRowCells.Add (currentCell);
			}
			cRow--;
		}

		cRow = inCell.X;

		// Cells below inCell, nearest first.
		cRow++;
		while (cRow < m_GridRowCount) {
			RYCell currentCell = getCellAtPosition (cRow, cColumn);
			if (currentCell != null && currentCell.CELL_TYPE != CellTypes.eInvalid) {
				hRowCellsIdle.Add (currentCell);
			}
			cRow++;
		}

		cRow = inCell.X;
		// Cells to the right of inCell in the same row.
		cColumn = inCell.Y + 1;
		while (cColumn < m_GridColumnCount) {
			RYCell currentCell = getCellAtPosition (cRow, cColumn);
			if (currentCell != null && currentCell.CELL_TYPE != CellTypes.eInvalid) {
				vColumnCellsIdle.Add (currentCell);
			}
			cColumn++;
		}

		cRow = inCell.X;

		// Cells to the left of inCell in the same row.
		cColumn = inCell.Y - 1;
		while (cColumn >= 0) {
			RYCell currentCell = getCellAtPosition (cRow, cColumn);
			if (currentCell != null && currentCell.CELL_TYPE != CellTypes.eInvalid) {
				vColumnCells.Add (currentCell);
			}
			cColumn--;
		}

		List<RYCell> cellsAfterBoosterEnabled = new List<RYCell> ();
		cellsAfterBoosterEnabled.Add (inCell);

		getBoosterHighlightedCells (inCell, inCell.CELL_BOOSTER);
		// The loop runs up to the total of all four lists, but each list is read only within its
		// own length. This interleaves the four directions from nearest to farthest. Example:
		// lists of 3, 4, 2 and 5 give 14 iterations, and after the fifth none of them has anything
		// left.
		int collectionLimit = hRowCellsIdle.Count + hRowCells.Count + vColumnCellsIdle.Count +
		                      vColumnCells.Count;


		for (int cRowIter = 0; cRowIter < collectionLimit; cRowIter++) {

			if (cRowIter < hRowCells.Count) {
				getBoosterHighlightedCells (hRowCells [cRowIter], hRowCells [cRowIter].CELL_BOOSTER); 
				// Contains guards against adding a cell twice when directions or highlights
				// overlap.
				if (!cellsAfterBoosterEnabled.Contains (hRowCells [cRowIter])) {
					cellsAfterBoosterEnabled.Add (hRowCells [cRowIter]);
				}
			}
			if (cRowIter < hRowCellsIdle.Count) {
				getBoosterHighlightedCells (hRowCellsIdle [cRowIter], hRowCellsIdle [cRowIter].CELL_BOOSTER);
				if (!cellsAfterBoosterEnabled.Contains (hRowCellsIdle [cRowIter])) {
					cellsAfterBoosterEnabled.Add (hRowCellsIdle [cRowIter]);
				}
			}
			if (cRowIter < vColumnCells.Count) {
				getBoosterHighlightedCells (vColumnCells [cRowIter], vColumnCells [cRowIter].CELL_BOOSTER);
				if (!cellsAfterBoosterEnabled.Contains (vColumnCells [cRowIter])) {
					cellsAfterBoosterEnabled.Add (vColumnCells [cRowIter]);
				}
			}
			if (cRowIter < vColumnCellsIdle.Count) {
				getBoosterHighlightedCells (vColumnCellsIdle [cRowIter], vColumnCellsIdle [cRowIter].CELL_BOOSTER);
				if (!cellsAfterBoosterEnabled.Contains (vColumnCellsIdle [cRowIter])) {
					cellsAfterBoosterEnabled.Add (vColumnCellsIdle [cRowIter]);
				}
			}

		}



		if (m_boosterSelectedCells != null) {
			for (int cRowIter = 0; cRowIter < m_boosterSelectedCells.Count; cRowIter++) {
				// Cells already taken by booster highlighting are removed here, so they are not
				// scored or metered twice.
				cellsAfterBoosterEnabled.RemoveAll ((a) => {
					return m_boosterSelectedCells.Contains (a);
				});
			}
		}
		#region BOBBLE MEDALS 
		if (onChoplastStartedInitialised != null) {
			onChoplastStartedInitialised ();
		}
		// The callback fires at most once per chop and is then cleared.
		onChoplastStartedInitialised = null;
		#endregion
		animateOverLay (0f, m_finalAlpha, m_overlayTime);



		inCell.playFlyAnimation (0f, 0);
		RYGameSceneManager.SharedInstance ().PostMatch (inCell.CELL_INDEX, 1);


		fillBoosterMeter (cellsAfterBoosterEnabled);
		int matched_score = getScore (cellsAfterBoosterEnabled);
		RYGamePlayer.SharedInstance ().updateInGameBoosterCount ();
		m_kitchenActivityCompleted = false;
		m_allMoveEffectsCompleted = false;

		// Score and health both use the score of the cleared cells, weighted by the current match
		// chain count.
		RYGameSceneManager.SharedInstance ().mEnvtSystem.SetHealthPoint (matched_score, 0.4f, m_matchedCells.Count, true, true);

		// Reads the first and last entries of m_matchedCells, so that list must be non-empty here.
		animateScoreValueOnIngredient (matched_score, m_matchedCells [0].CELL_INDEX, m_matchedCells [m_matchedCells.Count - 1].transform.position);

		RYGamePlayer.SharedInstance ().updateRemainingHitPoints (matched_score);


		if (lastcell != null) {
			// Holds until the booster cell's own animation completes, then pauses 0.4 s before
			// clearing the affected cells.
			yield return new WaitUntil (() => {
				bool yes_done = true;
				return (lastcell.ANIMATION_COMPLETED == yes_done);
			});

			yield return new WaitForSeconds (0.4f);			
			inCell.clearAffectedCells ();
            for (int cChopChop = 0; cChopChop < cellsAfterBoosterEnabled.Count; cChopChop++) {
                cellsAfterBoosterEnabled[cChopChop].clearAffectedCells();
            }
			if (m_boosterSelectedCells != null) {
				for (int cRow1 = 0; cRow1 < m_boosterSelectedCells.Count; cRow1++)
					m_boosterSelectedCells [cRow1].clearAffectedCells ();
			}
			// Every cell goes back to idle before the fall calculations run.
			for (int cRow1 = 0; cRow1 < m_GridRowCount; cRow1++)
				for (int cColumn1 = 0; cColumn1 < m_GridColumnCount; cColumn1++) {
					m_cells [cRow1, cColumn1].playCellAnimation (CellAnimations.eIdle, true, 1f);
				}
			

			preTileFallCalculations ();
			// The chop-complete event is raised only after the board has been reset.
			GameEventManager.Instance.onEventChopAnimationComplete ();
		}


	}




	#endregion
}
