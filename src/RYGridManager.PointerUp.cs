/*
 * Handles the end of a drag or tap on the match grid and the grid services around it. pointerUpOn
 * judges the cells in m_matchedCells against the match-length rule and any active tutorial, then
 * either commits the match or restores the saved cell state; in booster states it hands the
 * released cell to a booster coroutine instead. Most methods walk m_cells, indexed [row, column],
 * and share m_isGridBusy, m_matchedCells, m_forceMatchCells and m_intial_cells_state.
 * getCellToPlaceBooster can fill m_forceMatchCells and save the initial state that pointerUpOn
 * later compares against and restores. createTutorialShadow must run before displayTutorialPanel
 * or hideTutorialPanel touch the panels it builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public partial class RYGridManager : MonoBehaviour {
	/// <summary>
	/// Picks a random normal, non-rainbow cell and collects qualifying neighbours until
	/// m_validMatchLength cells are gathered, with the seed cell first. Each failed seed is removed
	/// from the candidates, so no seed is tried twice. If every seed falls short, the list from the
	/// last attempt is returned, which can be shorter than the match length.
	/// </summary>
	private List<RYCell> getPositionToPlaceMatch() {
		List<RYCell> cellsReturned = new List<RYCell>();
		List<RYCell> candiatePositions = new List<RYCell> ();
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_cells [i, j].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells [i, j].CELL_INDEX != Almevia.IngredientsType.eRainbow) {
					candiatePositions.Add (m_cells [i,j]);
				}
			}
		}
		do {
			// Random.Range with int arguments excludes the upper bound, so the index is always
			// inside the list.
			int randCellPos = Random.Range (0, candiatePositions.Count);
			RYCell randCell = candiatePositions [randCellPos];
			candiatePositions.RemoveAt (randCellPos);

			List<RYCell> adjacentCells = getAdjacentCells (randCell);
			// The list is cleared per seed, so cells from an earlier failed seed never leak into
			// the result.
			cellsReturned.Clear ();
			cellsReturned.Add (randCell);
			for (int i = 0; i < adjacentCells.Count; i++) {
				if (adjacentCells [i].CELL_TYPE == Almevia.CellTypes.eNormal && adjacentCells [i].CELL_INDEX != Almevia.IngredientsType.eRainbow &&
				    adjacentCells [i].CELL_TYPE != Almevia.CellTypes.eEmpty && !isSticksBlockingMatch(adjacentCells [i], randCell)) {
					cellsReturned.Add (adjacentCells [i]);
				}
				// Example: with a match length of 3, the seed plus the first two qualifying
				// neighbours fill the list, and both loops stop.
				if (cellsReturned.Count >= m_validMatchLength) {
					break;
				}
			}
			if (cellsReturned.Count >= m_validMatchLength) {
				break;
			}
		} while(candiatePositions.Count > 0);
		return cellsReturned;
	}

	/// <summary>
	/// Setting the flag to true also stops the hint trail animation; setting it back to false does
	/// not restart it. deActivateGrid and ActivateGrid write m_isGridBusy directly, so they skip
	/// this side effect.
	/// </summary>
	public bool GRID_BUSY {
		get{ return m_isGridBusy;}
		set 
		{ 
			m_isGridBusy = value;
			if(m_isGridBusy) {
				mHintTrail.StopTrailAnimation();
			}
		}
	}

	/// <summary>
	/// Acts on the released cell according to the grid's gameplay state. Counter-blocker displays
	/// are reset after every state except on candy-basket cells.
	/// </summary>
	public void pointerUpOn(RYCell inCell){
			switch(mGridGamePlayState){
				case Almevia.GridGamePlayState.ePlay:
					// Without a list of dragged cells there is nothing to judge, so the release is
					// ignored in play state.
					if(m_matchedCells != null){
                        try
                        {
                            RYUserInterfaceManager.SharedInstance().mTutorials.EnableHiddenTutorialHand();
                        }
                        catch { }
						m_tutorialForwadMatching = true;
						// Candy-type chains follow their own rule. A chain ending on a basket cell
						// is valid at any length; otherwise it needs one cell more than normal.
						// Example: with a match length of 3, a candy chain of 3 not ending on a
						// basket is rejected, while 4 is accepted.
						bool validMatch = m_matchedCells.Count >= m_validMatchLength;
						if(m_matchedCells.Count > 0 && RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_matchedCells[0].CELL_INDEX)){
							if(m_matchedCells[m_matchedCells.Count-1].CELL_TYPE == Almevia.CellTypes.eBasket){
							   validMatch = true;
							} else {
								validMatch = m_matchedCells.Count >= m_validMatchLength + 1;
							}
						}

						if(validMatch){
							bool checkFinalMatchForTutorial = true;
							// A valid match can still be refused by a pending tutorial. The match
							// must then have the same cell count as the tutorial's MATCH_CELLS
							// (one listed tutorial ID is exempt), or it must reproduce the forced
							// cells.
							if(RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL){
								RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
								if(tut.TUTORIAL_TYPE == Almevia.TutorialType.eIngredientTutorial){
                                    if(m_matchedCells.Count == tut.MATCH_CELLS.Count || tut.TUTORIAL_ID == 328){
										checkFinalMatchForTutorial = true;
									} else {
										checkFinalMatchForTutorial = false;
										// A refused tutorial match rolls the grid back to the
										// saved state, reports a failed release and clears
										// selections. It then resets every cell and replays the
										// tutorial match hint so the player can try again.
										restoreIntialCellState();
										RYGameSceneManager.SharedInstance().OnUserPointerUp(false);
										RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
										m_intial_cells_state = null;
										if(m_matchedCells != null && m_matchedCells.Count > 0){
											m_matchedCells.Clear();
										}
										if(m_boosterSelectedCells != null){
											resetBoosterSelectedCells();
											m_boosterSelectedCells.Clear();
										}
										for (int i = 0; i < m_GridRowCount; i++) {
											for (int j = 0; j < m_GridColumnCount; j++) {
												m_cells[i,j].enteredNormalState();
											}
										}
										animateMatchForTutorial();
										fillBoosterMeterAlpha();
										RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
									}
								} else if(m_forceMatch){
									bool checkForceMatch = true;
									// The forced match must list the same cells in the same order
									// as m_forceMatchCells. If m_forceMatchCells is empty, the
									// loop never runs and any valid match passes.
									for (int i = 0; i < m_forceMatchCells.Count; i++) {
										if(m_matchedCells.Count != m_forceMatchCells.Count){
											checkForceMatch = false;
											break;
										}
										if(m_forceMatchCells[i] != m_matchedCells[i]){
											checkForceMatch = false;
											break;
										}
									}
									if(checkForceMatch){
										checkFinalMatchForTutorial = true;
									} else {
										checkFinalMatchForTutorial = false;
										RYGameSceneManager.SharedInstance().OnUserPointerUp(false);
										RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
										restoreIntialCellState();
										m_intial_cells_state = null;
										if(m_matchedCells != null && m_matchedCells.Count > 0){
											m_matchedCells.Clear();
										}
										if(m_boosterSelectedCells != null){
											resetBoosterSelectedCells();
											m_boosterSelectedCells.Clear();
										}
										for (int i = 0; i < m_GridRowCount; i++) {
											for (int j = 0; j < m_GridColumnCount; j++) {
												m_cells[i,j].enteredNormalState();
											}
										}
										animateMatchForTutorial();
										fillBoosterMeterAlpha();
										RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
									}
								}
							}
							if(checkFinalMatchForTutorial){
								// Clearing m_forceMatch ends the forced-match requirement once the
								// expected match has been made.
								m_forceMatch = false;
								for (int i = 0; i < m_GridRowCount; i++) {
									for (int j = 0; j < m_GridColumnCount; j++) {
										// Only cells outside the match go back to normal, so
										// matched cells keep their state for matchSuccessful.
										if(!m_matchedCells.Contains(m_cells[i,j])){
											m_cells[i,j].enteredNormalState();
										}
									}
								}
								resetAllNapkins();
								matchSuccessful();
								RYGameSceneManager.SharedInstance().OnUserPointerUp(true);
								// The saved state is dropped after a success, so a later failed
								// release cannot restore the pre-match grid.
								m_intial_cells_state = null;
							}
						} else {
							// An invalid release is only handled while the grid is not busy; a
							// busy grid leaves the selection untouched.
							if(!m_isGridBusy){
								RYGameSceneManager.SharedInstance().OnUserPointerUp(false);
								RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
								if(RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL){
									RYTutorialDetail nextTut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
									if(nextTut.TUTORIAL_TYPE != Almevia.TutorialType.eCollectible){
										// During a collectible tutorial the saved cell state is
										// not restored.
										restoreIntialCellState();
									}
									
								} else {
									restoreIntialCellState();
								}
								m_intial_cells_state = null;
							
							int cellMatchCount = 0;
							Almevia.IngredientsType firstMatch = Almevia.IngredientsType.eNone;
							Vector3 firstMatchPos = Vector3.zero;
							// The first matched cell's ingredient and position are captured before
							// the list is cleared, because the short-match message below needs
							// them.
							if(m_matchedCells != null && m_matchedCells.Count > 0){
								cellMatchCount  = m_matchedCells.Count;
								firstMatch = m_matchedCells[0].CELL_INDEX;
								firstMatchPos = m_matchedCells[0].transform.position;
								m_matchedCells.Clear();
							}
							if(m_boosterSelectedCells != null){
								resetBoosterSelectedCells();
								m_boosterSelectedCells.Clear();
							}

							RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
							if(!(tut != null && tut.TUTORIAL_TYPE == Almevia.TutorialType.eCollectible)){
								for (int i = 0; i < m_GridRowCount; i++) {
									for (int j = 0; j < m_GridColumnCount; j++) {
										// Item cells and cells with either colour-eater blocker
										// keep their current state instead of returning to normal.
										if(m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eItem && 
										   m_cells[i,j].CELL_BLOCKER != Almevia.IngredientBlockers.eSelfSameColorEater && 
										   m_cells[i,j].CELL_BLOCKER != Almevia.IngredientBlockers.eColorEater){
											m_cells[i,j].enteredNormalState();
										}
									}
								}
							}
							if(RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL){
								tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
								if(tut != null && tut.TUTORIAL_TYPE == Almevia.TutorialType.eIngredientTutorial){
									animateMatchForTutorial();
								}
							}
							
							fillBoosterMeterAlpha();

							bool tutActive = false;
							try {
								RYTutorialDetail currentTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
								if(currentTutorial != null){
									// The booster meters stay enabled only while one of the listed
									// tutorial IDs is current. A failure reading the tutorial is
									// logged and treated as no tutorial.
									tutActive = tutActive || (currentTutorial != null && (currentTutorial.TUTORIAL_ID == 333 || 
									                                                      currentTutorial.TUTORIAL_ID == 336 ||
									                                                      currentTutorial.TUTORIAL_ID == 327 ||
									                                                      currentTutorial.TUTORIAL_ID == 324 ||
									                                                      currentTutorial.TUTORIAL_ID == 330 ));
								}
							} catch {
								RYUtilities.LogError("current tutorial is probably null");
							}
							
							if(!tutActive){
								RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
							}
							
							// Exactly two dragged cells triggers the minimum-three-ingredients
							// message at the first cell.
							if(cellMatchCount == 2){
								animateStringValueOnIngredient("min_3_ingredient_match", firstMatch, firstMatchPos);
							}
							}
						}
						
					}
					break;
				case Almevia.GridGamePlayState.ePopperSelected:
					// Each booster state starts its coroutine with the released cell. For the
					// popper and magic wand, a release over no cell resets the health point alpha
					// instead.
					if(inCell != null){
						StartCoroutine(utiliseBooster(inCell));
					} else {
						RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
					}
					break;
				case Almevia.GridGamePlayState.eColorBombSelected:
					if(inCell != null){
						StartCoroutine(useInGameBoosterColorBomb(inCell));
					}
					break;
				case Almevia.GridGamePlayState.eRowColumnBlasterSelected:
					if(inCell != null){
						StartCoroutine(rowColumnBlaster(inCell));
					}
					break;
				case Almevia.GridGamePlayState.eSwapperSelected:
					if(inCell != null){
						StartCoroutine(swapperBooster(inCell));
					}
					break;
				case Almevia.GridGamePlayState.eMagicWandSelected:
					if(inCell != null){
						StartCoroutine(MagicWandAction(inCell));
					} else {
						RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
					}
					break;
				default:
						RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
						break;
			}
		resetCounterBlockerStrengthDisplay(true);
	}

	/// <summary>
	/// With avoidBasket true, candy-basket cells keep their counter display; with the default
	/// false, every cell is reset.
	/// </summary>
	private void resetCounterBlockerStrengthDisplay(bool avoidBasket = false){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if(!avoidBasket || m_cells[i,j].CELL_BLOCKER != Almevia.IngredientBlockers.eCandyBasket){
					m_cells[i,j].resetCounterBlockerStrengthDisplay();
				}
			}
		}
	}
	
	/// <summary>
	/// One list is reused by every getAdjacentCells call, so its contents are replaced on the next
	/// call.
	/// </summary>
	private List<RYCell> adjcentCellCaculation;

	/// <summary>
	/// Returns up to eight neighbours of inCell, clipped at the grid edges. X indexes rows and Y
	/// indexes columns. Because the result is the shared field, a caller that needs it after
	/// another call must copy it. Example: for cell (0,0), the result is (0,1), (1,0) and (1,1), in
	/// that order.
	/// </summary>
	public List<RYCell> getAdjacentCells(RYCell inCell){
		if(adjcentCellCaculation == null){
			adjcentCellCaculation = new List<RYCell>();
		}
		adjcentCellCaculation.Clear();
		//      TR
		//      [T]
		//[L]  [P]  [R]
		//      [B]
		//      BL
		int cX = inCell.X;
		int cY = inCell.Y;
		int tX = cX + 1;
		int bY = cY - 1;
		int tY = cY + 1;
		int lX = cX - 1;
		// When m_cells is null, the cleared list is returned empty.
		if(m_cells != null){
			if (bY >= 0) {
				adjcentCellCaculation.Add(m_cells[cX, bY]);
			}
			if (tY < m_GridColumnCount) {
				adjcentCellCaculation.Add(m_cells[cX, tY]);
			}
			if(lX >= 0){
				adjcentCellCaculation.Add(m_cells[lX,cY]);
				if(bY >= 0){
					adjcentCellCaculation.Add(m_cells[lX,bY]);
				}
				if(tY < m_GridColumnCount){
					adjcentCellCaculation.Add(m_cells[lX,tY]);
				}
			}
			if(tX < m_GridRowCount){
				adjcentCellCaculation.Add(m_cells[tX,cY]);
				if(bY >= 0){
					adjcentCellCaculation.Add(m_cells[tX,bY]);
				}
				if(tY < m_GridColumnCount){
					adjcentCellCaculation.Add(m_cells[tX,tY]);
				}
			}
		}
	
		return adjcentCellCaculation;
	}

	/// <summary>
	/// Gives the direction of toCell as seen from fromCell and records in mCellsAreAdjacent whether
	/// the cells touch. A larger X is up and a larger Y is left. Example: from (2,2), cell (3,2)
	/// gives eTop, (2,3) gives eLeft and (1,3) gives eBottomLeft. Cells that are not adjacent are
	/// logged, clear the flag and return the default eBottom.
	/// </summary>
	public Almevia.Positions getCellPosition(RYCell fromCell,RYCell toCell){
		
		Almevia.Positions position = Almevia.Positions.eBottom;
		bool isAdjacentCell = areAdjcentCells(fromCell,toCell);
		if(isAdjacentCell){
			if(fromCell.Y == toCell.Y && toCell.X > fromCell.X){
				position = Almevia.Positions.eTop;	
				mCellsAreAdjacent = true;
			}else{
				if(fromCell.Y == toCell.Y){
					mCellsAreAdjacent = true;
					position = Almevia.Positions.eBottom;	
				} else {
					if(fromCell.X == toCell.X && toCell.Y > fromCell.Y){
						mCellsAreAdjacent = true;
						position = Almevia.Positions.eLeft;	
					}else{
						if(fromCell.X == toCell.X && toCell.Y < fromCell.Y){
							mCellsAreAdjacent = true;
							position = Almevia.Positions.eRight;	
						}else{
							if(fromCell.X > toCell.X){
								if(toCell.Y > fromCell.Y){
									mCellsAreAdjacent = true;
									position = Almevia.Positions.eBottomLeft;	
								}else{
									mCellsAreAdjacent = true;
									position = Almevia.Positions.eBottomRight;	
								}
							} else {
								if(toCell.Y > fromCell.Y){
									mCellsAreAdjacent = true;
									position = Almevia.Positions.eTopLeft;	
								}else{
									mCellsAreAdjacent = true;
									position = Almevia.Positions.eTopRight;	
								}
							}
						}
					}
				}
			}
		}else{
			RYUtilities.LogError("Cells are not adjcent");
			mCellsAreAdjacent = false;
		}
		return position;
	}

	public void animateCellDrops()
	{
	}

	/// <summary>
	/// Marks the grid busy and, while a tutorial is current, fades the overlay in from 0 to
	/// m_finalAlpha. For some listed tutorial IDs it also focuses on the first MATCH_CELLS entry or
	/// raises cells and arrows above the overlay.
	/// </summary>
	public void deActivateGrid(){
		if(m_currentGrid != null){		
			m_isGridBusy = true;
			RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
			if(tut != null){
				animateOverLay(0f,m_finalAlpha,m_overlayTime);
			}
		if (tut!= null)
		{
				if (tut.TUTORIAL_ID == 378 || tut.TUTORIAL_ID == 340 || tut.TUTORIAL_ID == 367)
				{
					List<object> tutorialBooster = tut.MATCH_CELLS;
					// MATCH_CELLS holds boxed values, so each entry is converted to an int cell ID
					// before its row and column are looked up.
					int id = System.Convert.ToInt32(tutorialBooster[0]);
					focusOnCellWithOverLay(id, tut.TUTORIAL_ID);
				}
		}
		
            if (tut != null && tut.TUTORIAL_ID == 121) 
            {
                List<object> forbidenCells = tut.MATCH_CELLS; // cells under arrow
                for (int i = 0; i< forbidenCells.Count; i++)
                {
                    int id = System.Convert.ToInt32(forbidenCells[i]);
                    int rowIndex = getRowIndexById (id);
                    int columIndex = getColumnIndexById (id);

                    // Sorting order 19 puts these cells just under the move arrows, which get 20
                    // below.
                    m_cells [rowIndex, columIndex].changeSortingOrder (19);
                }

                for (int i = 0; i < mMoveArrows.Count; i++) 
                {
                    mMoveArrows[i].ChangeSortingOrder(20);
                }
            }
        }
		
	}

	/// <summary>
	/// When run as a coroutine, waits 0.59 seconds of scaled time and then returns every cell to
	/// its normal state.
	/// </summary>
	IEnumerator changeToidle(){
		yield return new WaitForSeconds(.59f);
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				m_cells[i,j].enteredNormalState();
			}
		}
	}

	public void ActivateGrid(){
		if(m_currentGrid != null){
			// Outside the listed tutorial IDs, the grid is freed, the overlay fades out and all
			// cells go idle at once. With no tutorial or a listed ID, the grid is only freed and
			// the overlay faded once ingredients stop falling, and cells are not set idle here.
			if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && 
			   RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 329 && 
			   RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 346 &&
			   RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 346 
			   ){
				m_isGridBusy = false;
				animateOverLay(m_finalAlpha,0f,m_overlayTime);
				changeAllCellStateToIdle();	
			} else {
				if(!INGREDIENTS_FALLING){
					m_isGridBusy = false;
					animateOverLay(m_finalAlpha,0f,m_overlayTime);
				}
			}
		}
	}

	/// <summary>
	/// Chooses the cell that receives a new booster. A booster-fall tutorial overrides the normal
	/// choice with its first MATCH_CELLS cell. On level 4 with a pending tutorial, the last listed
	/// cell is used, the listed cells become fruits and form the forced match, and the grid state
	/// is saved for rollback.
	/// </summary>
	public RYCell getCellToPlaceBooster(Almevia.IngredientBoosters boost,Almevia.IngredientsType ingtype){
		RYCell cellGot = null;
		cellGot = cellToPlaceBooster(boost,ingtype);
		RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
		if(tut != null && tut.TUTORIAL_TYPE == Almevia.TutorialType.eBoosterFall){
			List<object> tutorialBooster = tut.MATCH_CELLS;
			int id = System.Convert.ToInt32(tutorialBooster[0]);
			int rowIndex = getRowIndexById (id);
			int columIndex = getColumnIndexById (id);
			RYCell activeCell = m_cells [rowIndex, columIndex];
			cellGot = activeCell;
		}
		if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == 4){
			if(RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL){
				RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
				List<int> onTopInitial = new List<int>();
				if(tutorialDetail.TUTORIAL_TYPE == Almevia.TutorialType.eBoostertTutorial){
					try {
						List<object> forbiddenGameIDs = tutorialDetail.MATCH_CELLS;
						for (int i = 0; i < forbiddenGameIDs.Count; i++) {
							onTopInitial.Add(System.Convert.ToInt32(forbiddenGameIDs[i]));
						}
					} catch {
						
					}
				}
				try {
					// The list is empty unless a booster tutorial supplied IDs. Indexing Count - 1
					// of an empty list throws, which switches to the fixed fallback cells.
					cellGot = m_cells[getRowIndexById(onTopInitial[onTopInitial.Count - 1]),getColumnIndexById(onTopInitial[onTopInitial.Count - 1])];
				}catch{
					cellGot = m_cells[getRowIndexById(26),getColumnIndexById(26)];
					onTopInitial = new List<int>{14,20,26};
				}

				List<RYCell> levelFourChooser = new List<RYCell>();
				for (int i = 0; i < onTopInitial.Count; i++) {
					levelFourChooser.Add(m_cells[getRowIndexById(onTopInitial[i]),getColumnIndexById(onTopInitial[i])]);
				}
				
				for (int i = 0; i < levelFourChooser.Count; i++) {
					RYCell tempCell = levelFourChooser[i];
					// Only the ingredient changes to fruits; blocker, strength and booster data
					// are carried over.
					tempCell.changeCellTypeTo(Almevia.IngredientsType.eFruits,tempCell.CELL_BLOCKER,tempCell.BLOCKER_STRENGTH,tempCell.CELL_BOOSTER_DATA);
				}
				// Reversing makes the forced order start at the last listed cell, which is the one
				// returned. Example: IDs a, b, c give the cell c and a forced order of c, b, a,
				// which pointerUpOn compares position by position.
				levelFourChooser.Reverse();
				m_forceMatchCells = levelFourChooser;
				saveIntialCellState();
			}
		}
		return cellGot;
	}

	/// <summary>
	/// Returns one cell per booster placement. The count depends on the booster, and each pick
	/// avoids cells chosen before it.
	/// </summary>
	public List<RYCell> getCellsToPlaceCustomBooster(Almevia.IngredientBoosters boost,Almevia.IngredientsType ingtype, int range, List<RYCell> avoidThisCell = null){
		List<RYCell> chosenOnes = new List<RYCell>();
		int boosterLavel = RYVirtualItemDetailManager.SharedInstance().getBoosterLength(boost, ingtype);
		int cellCount = 1;
		// The count mapping works as follows. The multiple-ingredient converter takes range
		// directly. The pest buster uses its booster level: 1 gives 1, 2–3 give 2, 4–5 give 3. The
		// magical hat uses range: 1 gives 2, 2–3 give 3, 4–5 give 4. The elf uses range: 1 gives
		// 3, 2 gives 4, 3–5 give 5. Any other value or booster keeps 1.
		if(boost == Almevia.IngredientBoosters.eMultipleIngredientConverter) {
			cellCount = range;
		} else {
			switch(boost) {
				case Almevia.IngredientBoosters.ePestBuster: 
					switch(boosterLavel) {
					case 1: cellCount = 1; break;
					case 2: cellCount = 2; break;
					case 3: cellCount = 2; break;
					case 4: cellCount = 3; break;
					case 5: cellCount = 3; break;
					}
					break;
				case Almevia.IngredientBoosters.eMagicalHatBooster:
					switch(range) {
						case 1: cellCount = 2; break;
						case 2: cellCount = 3; break;
						case 3: cellCount = 3; break;
						case 4: cellCount = 4; break;
						case 5: cellCount = 4; break;
						}
						break;
				case Almevia.IngredientBoosters.eElfBooster:
						switch(range) {
						case 1: cellCount = 3; break;
						case 2: cellCount = 4; break;
						case 3: cellCount = 5; break;
						case 4: cellCount = 5; break;
						case 5: cellCount = 5; break;
					}
					break;
			}
		}

		for (int i = 0; i < cellCount; i++) {
			RYCell cellGot = null;
			// The pest buster passes the real ingredient type and only the cells already chosen as
			// the avoid list.
			if(boost == Almevia.IngredientBoosters.ePestBuster) {
				cellGot = cellToPlaceCustomBooster(boost,ingtype,chosenOnes);
			} else {
				List<RYCell> avoidThisCells = new List<RYCell>();
				// The avoid list is rebuilt by a full grid scan on every pick. The converter
				// avoids any cell holding a booster; others avoid cells whose booster bitmask
				// contains the popper or scroller flag.
				for (int l = 0; l < m_GridRowCount; l++) {
					for (int m = 0; m < m_GridColumnCount; m++) {
						if(m_cells[l,m].CELL_BOOSTER != 0 && boost == Almevia.IngredientBoosters.eMultipleIngredientConverter) {
							avoidThisCells.Add(m_cells[l,m]);
						} else if((m_cells[l,m].CELL_BOOSTER & (int)Almevia.IngredientBoosters.ePoppers) != 0) {
							avoidThisCells.Add(m_cells[l,m]);
						} else if((m_cells[l,m].CELL_BOOSTER & (int)Almevia.IngredientBoosters.eScroller) != 0) {
							avoidThisCells.Add(m_cells[l,m]);
						}
					}
				}
				if(avoidThisCell != null) {
					avoidThisCells.AddRange(avoidThisCell);
				}
				avoidThisCells.AddRange(chosenOnes);
				cellGot = cellToPlaceCustomBooster(boost,Almevia.IngredientsType.eNone,avoidThisCells);
			}
			// The returned cell is added as is, so the next pick avoids it.
			chosenOnes.Add(cellGot);
		}
		return chosenOnes;
	}


	/// <summary>
	/// Plays the bounce animation on every grid cell.
	/// </summary>
	public void bounceForAllIngedients(){
		for (int l = 0; l < m_GridRowCount; l++) {
			for (int m = 0; m < m_GridColumnCount; m++) {
				m_cells[l,m].playCellAnimation(Almevia.CellAnimations.eBounce,true,1.0f);
			}
		}
	}

	//this contains the overlay code
	private void createBlackOverlay() {
		Camera cam = Camera.main;
		// The overlay is sized from the orthographic camera. Its Y works out to 0.64h − 1.11 ×
		// 0.48h ≈ 0.107h, because the row count cancels. Example: orthographicSize 5 gives h = 10
		// and y ≈ 1.07.
		float height = 2f * cam.orthographicSize;
		float width = height * cam.aspect;
		float rowHeight = height * 0.48f / m_GridRowCount;
		
		float spaceSpawnPointForBlackOverlayY = height * 0.64f - (rowHeight * 1.11f  * m_GridRowCount);
		
		GameObject blackOverlay = GameObject.Instantiate(pBlackOverlay);
		blackOverlay.name = "NewBlackOverlay";
		mBlackOverlayRender = blackOverlay.transform.GetChild(0).GetComponent<SpriteRenderer>();

		blackOverlay.transform.SetParent(m_currentGrid.transform);
		Vector3 pos = m_cells[0, 0].transform.gameObject.transform.position;
		pos.y = spaceSpawnPointForBlackOverlayY;
		pos.x = 0f;
		// On iPhone X the overlay uses a fixed local position under the grid. Elsewhere it takes a
		// world position with x = 0 and the z of cell [0,0].
		if(!RYUtilities.IsDeviceIPhoneX()) {
			blackOverlay.transform.position = pos;
		} else {
			pos.y = 0.98f;
			pos.z = 4.5f;
			blackOverlay.transform.localPosition = pos;
		}
		
		
		
		// The sprite is scaled by 20 on top of the screen width and 48% of the screen height.
		blackOverlay.transform.localScale = new Vector3(width * 20f, height * 0.48f * 20f, 0);
	}

	//this contains the tutorial overlay code
	private void createTutorialShadow() {
		// Builds the tutorial layer under the grid: a black panel scaled 100× at the world origin,
		// a goal panel near the top-left and a moves panel near the top-right. A hand sprite is
		// also added. All of it starts inactive until displayTutorialPanel shows it.
		mTutorialPart = new GameObject("tutorialPart");
		mTutorialPart.transform.SetParent (m_currentGrid.transform);
		mTutorialPart.transform.localPosition = Vector3.zero;
		Camera cam = Camera.main;
		float height = 2f * cam.orthographicSize;
		float width = height * cam.aspect;

		mTutorialBlackPanel = GameObject.Instantiate (pTutorialBlackPanel);
		mTutorialBlackPanel.transform.SetParent (mTutorialPart.transform);
		mTutorialBlackPanel.transform.position = Vector3.zero;
		mTutorialBlackPanel.transform.localScale = Vector3.one * 100f;

		mTutorialGoalPanel = GameObject.Instantiate (pTutorialWhitePanel);
		mTutorialGoalPanel.transform.SetParent (mTutorialPart.transform);
		mTutorialGoalPanel.transform.localScale = new Vector3 (0.35f, 1, 1);
		// Example: for a camera 10 units high and w units wide, the goal panel sits at (−w/2 +
		// 0.384, 4.36).
		mTutorialGoalPanel.transform.position = new Vector3 (-width / 2f + 0.384f, height / 2f - 6.4f / 10f, 0);

		if (RYUtilities.IsDeviceIPhoneX ()) {
			Vector3 goalPos = mTutorialGoalPanel.transform.localPosition;
			goalPos.y = 4.57f;
			mTutorialGoalPanel.transform.localPosition = goalPos;
		}
		mTutorialGoalPanel.transform.GetChild (0).GetComponent<SpriteRenderer> ().flipX = true;
		mTutorialGoalPanel.transform.GetChild (1).GetComponent<SpriteRenderer> ().flipX = true;

		mTutorialMovesPanel = GameObject.Instantiate (pTutorialWhitePanel);
		mTutorialMovesPanel.transform.SetParent (mTutorialPart.transform);
		mTutorialMovesPanel.transform.localScale = new Vector3 (0.65f, 1, 0);
		mTutorialMovesPanel.transform.position = new Vector3 (width / 2f - 6.5f / 20f, height / 2f - 4.3f / 10f, 0);

		if (RYUtilities.IsDeviceIPhoneX ()) {
			// iPhone X replaces the computed placement with a fixed local position and a narrower
			// scale.
			mTutorialMovesPanel.transform.localPosition = new Vector3 (2, 5, 0);
			mTutorialMovesPanel.transform.localScale = new Vector3 (0.55f, 1, 1);
		}

		mTutorialHand = GameObject.Instantiate (pTutorialHand);
		mTutorialHand.transform.SetParent (mTutorialPart.transform);
		mTutorialHand.transform.localScale = new Vector3 (0.5f, 0.5f, 0);
		mTutorialHand.transform.position = new Vector3 (width / 2f - 0.79999995f, height / 2f - 3.2f / 10f, 0);
		mTutorialHand.SetActive (false);

		mTutorialMovesPanel.SetActive (false);
		mTutorialGoalPanel.SetActive (false);
		mTutorialPart.SetActive (false);
	}

	/// <summary>
	/// Shows one tutorial panel and hides the HUD panels it covers. The hand then loops 0.25 units
	/// diagonally away from its start and back, once per second.
	/// </summary>
	public void displayTutorialPanel(bool isGoalPanel) {
		// Killing the tagged tween first stops a loop started by an earlier call, so only one hand
		// animation runs.
		DOTween.Kill ("tut_hand");
		GameObject mTutorialPanel = null;

		RYGamePlayScreen ks = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen>();
		if (isGoalPanel) {
			
			mTutorialPanel = mTutorialGoalPanel;
			ks.setMovesPanleVisibility(false);
			ks.setCenterPanleVisibility(false);
		} else {
			ks.setLeftPanelVisibility(false);
			ks.setCenterPanleVisibility(false);
			mTutorialPanel = mTutorialMovesPanel;
		}

		mTutorialPart.SetActive (true);
		mTutorialPanel.SetActive (true);
		Vector3 endpos;
		// For the goal panel, the hand starts at the panel plus (0.1, −0.6), tilts +27° and is
		// mirrored, then moves right and down. For the moves panel, it starts at (−0.5, −0.2),
		// tilts −27° and moves left and down.
		if (isGoalPanel) {
			endpos = mTutorialPanel.transform.position + new Vector3(0.5f,-0.7f,0);

			mTutorialHand.transform.position = mTutorialPanel.transform.position + new Vector3(0.1f,-0.6f,0f);


			endpos = mTutorialHand.transform.position;
			endpos.x = endpos.x + 0.25f;
			endpos.y = endpos.y - 0.25f;

			mTutorialHand.transform.localScale = new Vector3 (0.4f, 0.4f, 1);
			mTutorialHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 27));
			mTutorialHand.GetComponent<SpriteRenderer> ().flipX = true;

		} else {
			endpos = mTutorialPanel.transform.position + new Vector3(-0.5f,-0.5f,0);

			mTutorialHand.transform.position = mTutorialPanel.transform.position + new Vector3(-0.5f,-0.2f,0f);

			endpos = mTutorialHand.transform.position;
			endpos.x = endpos.x - 0.25f;
			endpos.y = endpos.y - 0.25f;

			mTutorialHand.transform.localScale = new Vector3 (0.4f, 0.4f, 1);
			mTutorialHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -27));
			mTutorialHand.GetComponent<SpriteRenderer> ().flipX = false;
		}
		mTutorialHand.SetActive (true);
		// A loop count of −1 repeats forever. The "tut_hand" ID is how this method and
		// hideTutorialPanel stop it.
		mTutorialHand.transform.DOMove (endpos, 1f).SetLoops (-1, LoopType.Yoyo).SetId ("tut_hand");
	}

	public void hideTutorialPanel(int id) {
		// Undoes displayTutorialPanel by stopping the hand tween, hiding the tutorial objects and
		// restoring all three HUD panels. Nothing happens while no grid is loaded.
		if (m_currentGrid != null) {
			DOTween.Kill ("tut_hand");
			mTutorialHand.SetActive (false);
			mTutorialGoalPanel.SetActive (false);
			mTutorialMovesPanel.SetActive (false);
			mTutorialPart.SetActive (false);
			RYGamePlayScreen ks = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (Almevia.UserInterface.UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen> ();
			ks.setLeftPanelVisibility (true);
			ks.setMovesPanleVisibility (true);
			ks.setCenterPanleVisibility (true);
			ks.tutorialBoosterPosition ();
		}
	}

	public void warpZoneClick() {
		// The scene is reset before the level number is raised; the game scene UI is then shown
		// again for the new level.
		RYGameSceneManager.SharedInstance().ResetGameScene(true);
		RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL + 1;
		Debug.Log("CURRENTLY ON LEVEL " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString());
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.GameScene,null);
	}

	private void createCurrentTrackInfo(){
		mTrackLayout = (RYGridConfigManger.Instance().getCurrentTrackLayout(m_GridRowCount,m_GridColumnCount));
		// Tracks are generated and built only for a non-empty layout, but animateTrack runs either
		// way.
		if(mTrackLayout != null && mTrackLayout.Count != 0){
			mCurrentTracks = TrackCreator.GenerateTracks(mTrackLayout, m_GridColumnCount, m_GridRowCount);
			mTrackManager.createTrack(mTrackLayout);
		}
		mTrackManager.animateTrack();
	}



	/// <summary>
	/// Creates a cell outside the grid array that copies lastCell's ingredient, blocker and blocker
	/// strength. It gets a fresh booster at level 1 instead of lastCell's booster data. The cell is
	/// parented to the grid, but its position is left to the caller.
	/// </summary>
	public RYCell createAExtraCell(RYCell lastCell, Almevia.IngredientBoosters booster)
	{
		GameObject cell = GameObject.Instantiate(m_cellUnit);
		// Replacing the whole name with "t" plus itself amounts to prefixing "t".
		cell.name = cell.name.Replace(cell.name, "t" + cell.name);
		RYCell tempRYCell = cell.GetComponent<RYCell>();
		BoosterData cellBooster = new BoosterData(booster, 1);

		tempRYCell.changeCellTypeTo (lastCell.CELL_INDEX, lastCell.CELL_BLOCKER, lastCell.BLOCKER_STRENGTH, cellBooster);
		tempRYCell.updateCellDisplay(true);
		cell.transform.SetParent(m_currentGrid.transform);
		return tempRYCell;
	}

		/// <summary>
		/// Slides every cell holder up 3 local units over 0.1 seconds. It then waits the same 0.1
		/// seconds, so a caller yielding on this resumes when the slide ends.
		/// </summary>
		private IEnumerator preTrackMove()
	{
		foreach(var t in mGridCellHolder)
		{
			t.transform.DOLocalMove(new Vector3(t.transform.localPosition.x, t.transform.localPosition.y + 3.0f, t.transform.localPosition.z), .1f);
		}
		yield return new WaitForSeconds(0.1f);
	}

	public IEnumerator displayTextAfterDelay(Dictionary<string, object> obj)
	{
		// Real-time waiting ignores Time.timeScale, so the one-second delay holds even while the
		// game is slowed or paused.
		yield return new WaitForSecondsRealtime(1f);
		StartCoroutine(DoDynamicBoosterAnimation(obj));
	}
}
