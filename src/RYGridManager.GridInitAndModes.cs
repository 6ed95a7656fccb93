/*
 * Builds the play grid and handles taps on it. It creates the grid's container objects and cell
 * arrays and subscribes to pointer and recipe events. It also restores cells to a saved snapshot
 * and scores a match chain. It runs the picker, swapper and replacer booster modes and draws
 * pooled connector sprites between chained cells. All of this shares m_cells, m_matchedCells and
 * mGridGamePlayState, so intializeGrid must run before anything that indexes m_cells or
 * m_intial_cells_state. resetGrid removes the event handlers that intializeGrid added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;
using Facebook.Unity;
public partial class RYGridManager : MonoBehaviour
{
	/// <summary>
	/// Copies every cell back to its saved state in m_intial_cells_state, rebuilds its skeleton and
	/// then picks an animation from the current chain. With no chain, every cell goes idle. With a
	/// chain, cells in it are left alone, while same-ingredient cells go idle and the rest go
	/// inactive.
	/// </summary>
	void restoreIntialCellState()
	{
		// Any running hint trail is stopped first, so it does not keep pointing at cells that are
		// about to change.
		if (mHintTrail != null) {
			mHintTrail.StopTrailAnimation ();
		}

		if (m_intial_cells_state != null && m_cells != null) {
			for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {
				for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {

					IngredientBlockers i_blocker = m_intial_cells_state [rowCount, colCount].INGREDIENT_BLOCKER;
					int i_booster = m_intial_cells_state [rowCount, colCount].BOOSTER_TYPE;
					int i_booster_range = m_intial_cells_state [rowCount, colCount].BOOSTER_RANGE;
					IngredientsType i_type = m_intial_cells_state [rowCount, colCount].INGREDIENT_TYPE;
					int i_blocker_strength = m_intial_cells_state [rowCount, colCount].BLOCKER_STRENGTH;

					m_cells [rowCount, colCount].changeCellTypeTo (i_type, i_blocker, i_blocker_strength, i_booster, i_booster_range);
					m_cells [rowCount, colCount].updateSkeletonData ();

					#region  setting the const cell animation for grid
					// No chain in progress: go idle unless the blocker is playing a "pain"
					// animation or the cell is already idle. This avoids restarting a looping
					// animation every frame.
					if (m_matchedCells == null || m_matchedCells.Count == 0) {
						string aniName = m_cells [rowCount, colCount].getCurrentRunningAnimationName ();
						string iAniName = m_cells [rowCount, colCount].getAnimationNameByState (CellAnimations.eIdle);
						string bAnimationName = m_cells [rowCount, colCount].getCurrentRunningBlockerAnimationName ();

						if (!(bAnimationName.Contains("pain")) && aniName != iAniName) {
							m_cells [rowCount, colCount].playCellAnimation (CellAnimations.eIdle, true);
						}

					} else if (m_matchedCells.Count > 0) {

						// status stays true unless the current tutorial is the ingredient
						// tutorial, which uses its own highlight rule in the else branch below.
						bool status = true;
						RYTutorialDetail t_details;
						if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL) {
							t_details = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
							if (t_details != null && t_details.TUTORIAL_TYPE == TutorialType.eIngredientTutorial) {
								status = false;
							}
						}
						bool foundFlag = false;

						// Linear identity search, so a cell counts as chained only if the same
						// RYCell object is in m_matchedCells.
						for (int i = 0; i < m_matchedCells.Count; i++) {
							if (m_matchedCells [i] == m_cells [rowCount, colCount]) {
								foundFlag = true;
								break;
							}
						}

						if (status) {
							
							if (!foundFlag) {
								
								// Cells sharing the chain head's ingredient (CELL_INDEX) stay idle
								// so the player can see what can still be linked, except item
								// cells, which keep their current animation. Every other
								// ingredient is dimmed to inactive.
								if (m_cells [rowCount, colCount].CELL_INDEX == m_matchedCells [0].CELL_INDEX) {
									string aniName = m_cells [rowCount, colCount].getCurrentRunningAnimationName ();
									string ianiName = m_cells [rowCount, colCount].getAnimationNameByState (CellAnimations.eIdle);

									if (m_cells [rowCount, colCount].CELL_TYPE == CellTypes.eItem) {
									} else if (aniName != ianiName) {
										m_cells [rowCount, colCount].playCellAnimation (CellAnimations.eIdle, true);
									}

								} else {
									string aniName = m_cells [rowCount, colCount].getCurrentRunningAnimationName ();
									string ianiName = m_cells [rowCount, colCount].getAnimationNameByState (CellAnimations.eInActive);

									if (aniName != ianiName) {
										m_cells [rowCount, colCount].playCellAnimation (CellAnimations.eInActive, true);
									}

								}
							} 
						} else {
							// During the ingredient tutorial, cells in the scripted tutorial match
							// are treated like chained cells and keep their animation. Every other
							// cell goes inactive, and no cell is switched to idle here.
							List<RYCell> tempList = getTutorialMatch ();
							bool matchFoundFlag = false;
							if (tempList != null) {
								for (int i = 0; i < tempList.Count; i++) {
									if (tempList [i] == m_cells [rowCount, colCount]) {
										matchFoundFlag = true;
										break;
									}
								}
							}

							if (!foundFlag && !matchFoundFlag) {
								string aniName = m_cells [rowCount, colCount].getCurrentRunningAnimationName ();
								string iAnimationName = m_cells [rowCount, colCount].getAnimationNameByState (CellAnimations.eInActive);
								if (aniName != iAnimationName) {
									m_cells [rowCount, colCount].playCellAnimation (CellAnimations.eInActive, true);
								}

							}
						}
					}
					#endregion
				}
			}

		}

	}

	/// <summary>
	/// Scores the current chain plus any booster-hit cells and optional extra cells, rounded to the
	/// nearest int. Example: chef hit point 20, 4 chained cells, combo multiplier 1.5 gives
	/// 20*4*1.5 = 120, then two booster cells with no chef add 50 each for 220.
	/// </summary>
	int getScore(List<RYCell> extraList = null) {

		RYChefAnimation tempChef = null;
		if (m_matchedCells != null && m_matchedCells.Count > 0) {
			// The chef is chosen by the chain head's ingredient, so the whole chain is priced at
			// that one chef's hit point.
			tempChef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient (m_matchedCells [0].CELL_INDEX);
		}
		float temp = 0;
		float minPoints = (tempChef == null) ? 50f : tempChef.CHEF_HIT_POINT;
		// A null chef gives 50, and a chef with zero hit points gives 10. This zero fallback
		// applies only to the chain term; booster and extra cells with a zero-point chef add 0.
		minPoints = (minPoints == 0) ? 10f : minPoints;

		// With no chain the count is 0, so the chain term is 0 whatever the multiplier is.
		int tempMatchedCellCount = (m_matchedCells != null) ? m_matchedCells.Count : 0;
		float comboMultiplier = RYConfigManager.SharedInstance().getComboMultipliers(tempMatchedCellCount);

		temp = minPoints * tempMatchedCellCount * comboMultiplier;
		
		if (m_boosterSelectedCells != null) {
			for (int i = 0; i < m_boosterSelectedCells.Count; i++) {
				// Cells with ingredient eNone add nothing; each other cell adds its own chef's hit
				// point, or 50 if there is none, with no multiplier.
				if (m_boosterSelectedCells [i].CELL_INDEX != IngredientsType.eNone) {
					tempChef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient (m_boosterSelectedCells [i].CELL_INDEX);
					float minPointsCounter2 = (tempChef == null) ? 50f : tempChef.CHEF_HIT_POINT;
					
					temp += minPointsCounter2;
				}
			}
		}


		if (extraList != null) {
			for (int i = 0; i < extraList.Count; i++) {
				if (extraList [i].CELL_INDEX != IngredientsType.eNone) {
					tempChef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient (extraList [i].CELL_INDEX);
					float minPointsCounter3 = (tempChef == null) ? 50f : tempChef.CHEF_HIT_POINT;
					
					temp += minPointsCounter3;
				}
			}
		}
		return Mathf.RoundToInt(temp);

	}

	/// <summary>
	/// Tweens the background to local y 0 and the grid to mgridLocalPosForAnimation over the same
	/// time and ease. The callback fires when the background tween completes.
	/// </summary>
	public void animateBackGround(float time, Ease easeType, Action callback) {
		m_currentGridBackground.transform.DOLocalMoveY (0, time).OnComplete (delegate {
			if (callback != null) {
				callback ();
			}
		}).SetEase (easeType);
		// Set as soon as the tweens start, not when they finish.
		m_gridStarted = true;
		m_currentGrid.transform.DOLocalMove (mgridLocalPosForAnimation, time).SetEase(easeType);
	}


	/// <summary>
	/// World-space centre used to place the grid parent. Cell width is 48% of the camera's vertical
	/// world height divided by the row count. Example: orthographicSize 5 and 8 rows give 10*0.48/8
	/// = 0.6.
	/// </summary>
	Vector3 GRID_CENTER_POINT {
		get {
			float gap = 1.10989010989011F;
			float totalWorldValue = 2*Camera.main.orthographicSize;
			float cellWidth = totalWorldValue * 0.48F / (float)m_GridRowCount;
          
			// rowAddCount and xDir feed only the x coordinate, which is overwritten with 0 before
			// returning, so the result depends only on rows and camera size.
			float rowAddCount = (float)((m_GridColumnCount % 2 != 1) ? (((float)m_GridColumnCount - 1.0F)/2.0F) : (float)(m_GridColumnCount/2));
			float xDir = -(rowAddCount * (cellWidth + (cellWidth*(gap/10))));
			
			float yDir = -cellWidth/2.0F;
			Vector3 pos = Vector3.one;
			// Each pass replaces pos, so only the last index (rows+1)/2 - 1 counts. With 8 rows
			// that is i = 3, so y = -0.3 - 0.6*3 = -2.1.
			for (int i = 0; i < (m_GridRowCount+1)/2 ; i++) {
				pos = new Vector3 (xDir+(cellWidth + (cellWidth*(gap/10)))*0, yDir-cellWidth*1*(float)i);
			}
			// An even row count shifts down another half cell: -2.1 - 0.3 = -2.4 in the example.
			if (m_GridRowCount % 2 == 0) {
				pos.y -= (cellWidth/2.0F);
			}
			
			pos.x = 0;
			return pos;
		}
	}


	/// <summary>
	/// Creates the grid hierarchy and cell arrays sized m_GridRowCount by m_GridColumnCount, then
	/// wires event handlers. Row and column counts must be set before this runs.
	/// </summary>
	void intializeGrid() {
		invalidTutorialShown = false;
		m_currentGrid = new GameObject("CURRENT_GRID");
		m_currentGridParent = new GameObject("CURRENT_GRID_PARENT");
		m_currentGridBackground = new GameObject ("CURRENT_GRID_BACKGROUND");
		// The parent is placed before it is reparented; SetParent keeps world position by default,
		// so the centre point survives the reparent.
		m_currentGridParent.transform.position = GRID_CENTER_POINT;
		m_currentGrid.transform.SetParent (this.gameObject.transform);
		// The second SetParent replaces the first, so CURRENT_GRID ends up under
		// CURRENT_GRID_PARENT, and only the parent sits directly under this object.
		m_currentGrid.transform.SetParent (m_currentGridParent.transform);
		m_currentGridBackground.transform.SetParent (this.gameObject.transform);
		m_currentGridParent.transform.SetParent (this.gameObject.transform);
		m_gridPositions = new GameObject[m_GridRowCount, m_GridColumnCount];
		mBaseHolder = new GameObject ("BaseHolder");
		mBaseHolder.transform.SetParent (m_currentGrid.transform);
		mCellHolder = new GameObject ("CellHolder");
		mCellHolder.transform.SetParent (m_currentGrid.transform);

		m_cells = new RYCell[m_GridRowCount, m_GridColumnCount];
		m_intial_cells_state = new RYCellDetails[m_GridRowCount, m_GridColumnCount];

#region subscribing to events
		// Each handler is removed before it is added, so calling this again does not register it
		// twice.
		GameEventManager.Instance.EventCompleateEnvtScene -= healthBarFillComplete;
		GameEventManager.Instance.EventCompleateEnvtScene += healthBarFillComplete;
		
		GameEventManager.Instance.EventRecipeServed -= recipeServedAnimationComplete;
		GameEventManager.Instance.EventRecipeServed += recipeServedAnimationComplete;

		// recipeServed is only removed here and is not re-added, so this method leaves it
		// unsubscribed.
		GameEventManager.Instance.EventRecipeServed -= recipeServed;


		GameEventManager.Instance.EventPointerEnter -= onUserPointerEnter;
		GameEventManager.Instance.EventPointerUp -= onUserPointerUp;
		GameEventManager.Instance.EventPointerDown -= onUserPointerDown;

		GameEventManager.Instance.EventPointerEnter += onUserPointerEnter;
		GameEventManager.Instance.EventPointerUp += onUserPointerUp;
		GameEventManager.Instance.EventPointerDown += onUserPointerDown;


#endregion subscribing to event

	}

	/// <summary>
	/// Detaches every handler that intializeGrid can attach, plus recipeServed, and stops the hint
	/// trail. Pointer input stops reaching the grid after this.
	/// </summary>
	public void resetGrid() {
		
		GameEventManager.Instance.EventPointerEnter -= onUserPointerEnter;
		GameEventManager.Instance.EventPointerUp -= onUserPointerUp;
		GameEventManager.Instance.EventPointerDown -= onUserPointerDown;
		GameEventManager.Instance.EventRecipeServed -= recipeServed;
		GameEventManager.Instance.EventRecipeServed -= recipeServedAnimationComplete;
		GameEventManager.Instance.EventCompleateEnvtScene -= healthBarFillComplete;

		mHintTrail.StopTrailAnimation ();

	}

	public void recipeServedAnimationComplete(int id) {
	}

	/// <summary>
	/// Adds up COUNT over all recipe goals; only when the total is zero does it advance the
	/// tutorial flow.
	/// </summary>
	public void recipeServed(int id) {
		List<GoalDetail> currentRecipeList = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		int count = 0;

		for (int i = 0; i < currentRecipeList.Count; i++) {
			if (currentRecipeList [i].GOAL_TYPE == GoalType.eRecipe) {
				count += currentRecipeList [i].COUNT;
			}

		}

		if (count == 0) {
			// On level 2, a running generic gameplay tutorial is skipped first. The
			// recipe-tutorial check below reads CURRENT_TUTORIAL after that skip.
			if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 
				&& (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
				&& (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eGenericGamePlay)){
				RYTutorialManager.SharedInstance().SkipCurrentTutorial ();
			}
		
			if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL) {
				RYTutorialDetail t_details = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
				if (t_details != null && t_details.TUTORIAL_TYPE == TutorialType.eRecipeTutorial) {
					RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

				}
			}
		}

	}

	/// <summary>
	/// True if the cell's CELL_TYPE appears in RYConstants.kBlockerCellTypes, found by linear scan.
	/// </summary>
	bool isABlockerCell(RYCell inCell) {
		bool r = false;
		for (int i = 0; i < RYConstants.kBlockerCellTypes.Count; i++) {
			if (RYConstants.kBlockerCellTypes [i] == inCell.CELL_TYPE) {
				r = true;
				break;
			}
		}
		return r;
	}

	/// <summary>
	/// True if the cell's CELL_TYPE appears in kIntractableCells. The booster modes below require
	/// this together with not being a blocker.
	/// </summary>
	public bool isIntractableCell(RYCell inCell) {
		bool r = false;
		CellTypes t_Type = inCell.CELL_TYPE;
		for (int i = 0; i < kIntractableCells.Count; i++) {

			if (t_Type == kIntractableCells [i]) {
				r = true;
				break;
			}
		}
		return r;
	}


	/// <summary>
	/// Puts every cell in the pressed state while a purchased item is being aimed. For the swapper,
	/// unblocked eCandy cells are kept normal and everything else is pressed.
	/// </summary>
	public void changeAllCellStateToPressed(VirtualPurchaseItems currentSelectedItem) {
		for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {

			for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {
				if (currentSelectedItem == VirtualPurchaseItems.eSwapper) {
					if (m_cells [rowCount, colCount].CELL_BLOCKER == IngredientBlockers.eNone && m_cells [rowCount, colCount].CELL_INDEX == IngredientsType.eCandy) {
						m_cells [rowCount, colCount].enteredNormalState ();
					} else {
						m_cells [rowCount, colCount].enteredPressedState ();
					}
				} else {
					m_cells [rowCount, colCount].enteredPressedState ();
				}
			}

		}
	}

	/// <summary>
	/// Returns every cell to the normal state except chocolate monster cells, which keep whatever
	/// state they are in.
	/// </summary>
	public void changeAllCellStateToIdle() {
		for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {
			for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {
				if (m_cells [rowCount, colCount].CELL_TYPE != CellTypes.eChocolateMonster) {
					m_cells [rowCount, colCount].enteredNormalState ();
				}
			}
		}
	}

	/// <summary>
	/// Half the local scale of the base at [0,0], which assumes all bases share that scale and that
	/// m_gridPositions is filled.
	/// </summary>
	public Vector3 eachCellSize()
	{
		Vector3 eachCellsize=m_gridPositions[0,0].transform.localScale;
		eachCellsize=eachCellsize*0.5f;
		return eachCellsize;
	}

	/// <summary>
	/// Applies that half scale to every non-null cell, undoing any per-cell scaling from
	/// animations.
	/// </summary>
	public void resetAllCellSize()
	{
		Vector3 eachCellsize=m_gridPositions[0,0].transform.localScale;
		eachCellsize=eachCellsize*0.5f;
		for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {
			for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {
				if (m_cells [rowCount, colCount] != null) {
					m_cells [rowCount, colCount].gameObject.transform.localScale = eachCellsize;
				}
			}
		}
	}

	/// <summary>
	/// Shows the single swapper ring, instantiating it from p_SwapperPrefab only the first time and
	/// re-enabling it afterwards. It also hides all chefs and clears swapCell.
	/// </summary>
	public void createSwaperRing() {
		if (swapCell != null) {
			swapCell.Clear ();
		}
		RYGameSceneManager.SharedInstance ().mChefController.setAllChefsVisiblity (false);
		if (m_currentSwapperRing == null) {
			m_currentSwapperRing  = GameObject.Instantiate(p_SwapperPrefab).gameObject.GetComponent<RYSwapperRing>();
		} else {
			m_currentSwapperRing.gameObject.SetActive (true);
		}
		
		m_currentSwapperRing.gameObject.SetActive(true);
		
		// intialize and the idle animation run on every call, so a reused ring starts fresh.
		m_currentSwapperRing.intialize ();
		m_currentSwapperRing.playIdleAnimations ();
		m_currentSwapperRing.transform.SetParent (m_currentGrid.transform);
		m_currentSwapperRing.transform.localScale = Vector3.one;
		RYGameSceneManager gameSceneManager = RYGameSceneManager.SharedInstance ();
		
		if (gameSceneManager != null) {
			Vector3 pos = gameSceneManager.GAME_PLAY_SCREEN.getInGameBoosterUI (InGameUIDisplay.eSwapper).transform.position;
			// The ring is placed at the fixed world point (0, 3.5, 0), not at the booster UI
			// position read just above.
			m_currentSwapperRing.transform.position = new Vector3 (0, 3.5f, 0);
		}
	}

	/// <summary>
	/// Any exception from reaching the gameplay screen is logged and swallowed, so a missing screen
	/// does not stop the caller.
	/// </summary>
	void hideBoosterUsageUI() {
		try {
			RYGameSceneManager.SharedInstance ().GAME_PLAY_SCREEN.hideBoosterUsageUI (true);
		} catch( Exception e) {
			RYUtilities.LogError ("Probably Game Play Screen is null");
		}
	}

	public bool INGAME_BOOSTER_USAGE_DONE {
		get {
			return mInGameBoosterUsageDone;
		}
	}

	/// <summary>
	/// Coroutine for the picker booster. It applies only to an interactable, non-blocker, unblocked
	/// cell, which it marks pressed for a two-second tutorial window.
	/// </summary>
	IEnumerator pickerMode(RYCell inCell) {
		if (isIntractableCell (inCell) && !isABlockerCell (inCell) && inCell.CELL_BLOCKER == IngredientBlockers.eNone) {
			if (pickerCell != null)
				pickerCell.Clear ();
			pickerCell.Add (inCell);
			inCell.enteredPressedState ();
			RYGameSceneManager.SharedInstance ().shouldShowPickerTutorial = true;
			yield return new WaitForSeconds (2f);
			RYGameSceneManager.SharedInstance ().shouldShowPickerTutorial = false;
			// Returns to play only if still in picker mode, so a mode change made during the wait
			// is kept.
			if (mGridGamePlayState == GridGamePlayState.ePickerMode) {
				mGridGamePlayState = GridGamePlayState.ePlay;
			}
			changeAllCellStateToIdle ();
			pickerCell.Clear ();
		}

		yield return null;
	}


	/// <summary>
	/// Exchanges ingredient, blocker, strength and booster data between two cells through a
	/// temporary RYCellDetails. cell1 is copied before it is overwritten.
	/// </summary>
	public void swapIngredients(RYCell cell1, RYCell cell2) {
		RYCellDetails data = new RYCellDetails ();
		data.changeCellTypeTo (cell1.CELL_INDEX, cell1.CELL_BLOCKER, cell1.BLOCKER_STRENGTH, cell1.CELL_BOOSTER, cell1.CELL_BOOSTER_RANGE);
		cell1.changeCellTypeTo (cell2.CELL_INDEX, cell2.CELL_BLOCKER, cell2.BLOCKER_STRENGTH, cell2.CELL_BOOSTER, cell2.CELL_BOOSTER_RANGE);
		cell2.changeCellTypeTo (data);
		cell1.updateCellDisplay(true);
		cell2.updateCellDisplay(true);
		// Sorting order 100 draws both cells above their neighbours while the swap is shown.
		cell1.changeSortingOrder ( 100);
		cell2.changeSortingOrder ( 100);
	}


	/// <summary>
	/// Coroutine for the swapper booster. The ring is shown before the cell is checked. A valid
	/// cell gets the ring tweened to it over 0.3 s, and after 0.2 s the grid switches to swapper
	/// pressed states.
	/// </summary>
	IEnumerator swapperMode(RYCell inCell) {
		createSwaperRing ();
		if (isIntractableCell (inCell) && !isABlockerCell (inCell) && inCell.CELL_BLOCKER == IngredientBlockers.eNone) {
			m_currentSwapperRing.transform.DOMove(inCell.transform.position, 0.3f);
			yield return new WaitForSeconds (0.2f);
			changeAllCellStateToPressed (VirtualPurchaseItems.eSwapper);
		} else {
			// An invalid tap clears the pending swap selection and drops back to play if the grid
			// is still in swapper mode.
			swapCell.Clear ();
			if (mGridGamePlayState == GridGamePlayState.eSwapperMode) {
				mGridGamePlayState = GridGamePlayState.ePlay;
			}
			yield return null;
		}

		yield break;
	}

	public void revertSwapperRing()
	{
		m_currentSwapperRing.gameObject.SetActive(false);
	}


	/// <summary>
	/// Two-tap replacer. The first valid tap stores the source cell. A second tap on a different
	/// valid cell turns every eNormal cell holding the source ingredient into the tapped cell's
	/// ingredient, with blockers cleared, and then returns to play. Tapping the stored cell again
	/// does nothing, and baskets are never accepted.
	/// </summary>
	void replacerMode(RYCell inCell) {
		if (isIntractableCell (inCell) && !isABlockerCell (inCell) && inCell.CELL_TYPE != CellTypes.eBasket) {
			if (replacerCell.Count <= 0) {
				replacerCell.Add (inCell);
				inCell.enteredPressedState ();
			} else if (!replacerCell.Contains (inCell)) {
				IngredientsType changeType = replacerCell[0].CELL_INDEX;
				IngredientsType replaceWith = inCell.CELL_INDEX;
				for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {
					for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {
						replacerCell [0].enteredNormalState ();
						if ( m_cells [rowCount, colCount].CELL_TYPE == CellTypes.eNormal && m_cells [rowCount, colCount].CELL_INDEX == changeType) {
							m_cells [rowCount, colCount].changeCellTypeTo (replaceWith, IngredientBlockers.eNone, 0, null);
							m_cells [rowCount, colCount].updateCellDisplay (true);
						}
					}
				}

				replacerCell.Clear ();
				mGridGamePlayState = GridGamePlayState.ePlay;
			}
		}
	}

	/// <summary>
	/// Reads the level's layout, marks cells whose entry is -1 as invalid, and then blanks every
	/// cell to eNone with no blocker, invalid ones included. The layout must be at least
	/// m_GridRowCount by m_GridColumnCount.
	/// </summary>
	void createIntialGridLayOut() {
		int[,] intialLayout;
		intialLayout =  RYGridConfigManger.Instance().getTheGridForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		for (int rowCount = 0; rowCount < m_GridRowCount; rowCount++) {
			for (int colCount = 0; colCount < m_GridColumnCount; colCount++) {
				if (intialLayout [rowCount, colCount] == -1) {
					m_cells [rowCount, colCount].setInvalid ();
				}
				m_cells [rowCount, colCount].changeCellTypeTo (IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
				m_cells [rowCount, colCount].updateCellDisplay (true);

			}
		}
	}


	/// <summary>
	/// Sizes this RectTransform to the screen and pushes it forward by (height/2)/tan(fov/2). At
	/// that depth a plane one screen tall fills the vertical view. Example: 1920 px at 60 degrees
	/// gives 960/0.577 ≈ 1663.
	/// </summary>
	void uiCanvasPositioning()
	{
		float canvasHeight = Screen.height;
		float canvasWidth = Screen.width;
		GetComponent<RectTransform>().sizeDelta = new Vector2((float)canvasWidth, (float)canvasHeight);
		float distance = ((float)Screen.height * 0.5F) / ((float)Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
		this.gameObject.transform.localPosition = Vector3.zero;
		Vector3 correction = Vector3.zero;
		correction.z += distance;
		this.gameObject.transform.localPosition = correction;
		// The far clip plane goes 10 units past that depth so the canvas is not clipped.
		Camera.main.farClipPlane = distance + 10;

	}

	/// <summary>
	/// Hides all pooled connectors, then places one between each consecutive pair in
	/// m_matchedCells. Chains shorter than two get none.
	/// </summary>
	void DrawLineBetweenTiles() {
		this.ResetConnectedLines ();
		if (m_matchedCells != null) {
			if (m_matchedCells.Count >= 2) {
				Vector3[] tilePositions= new Vector3[m_matchedCells.Count];
				for (int i = 0; i < m_matchedCells.Count; i++) {
					// Entry i holds the midpoint between cells i-1 and i. Entry 0 has no
					// predecessor and is never drawn.
					if (i != 0) {
					
						float line_x = (m_matchedCells[i-1].transform.position.x +
						                m_matchedCells[i].transform.position.x)/2;
						float line_y = (m_matchedCells[i-1].transform.position.y +
						                m_matchedCells[i].transform.position.y)/2;
						tilePositions[i] = new Vector3(line_x, line_y, 0);

					} else {
						tilePositions [i] = Vector3.zero;
					}
				}

				for (int i = 0; i < m_matchedCells.Count; i++) {

					GameObject temp = null;
					int l = RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection.Count;
					if (i != 0) {
						// Reuses pool slot i, or grows the pool when the chain is longer than the
						// pool. New objects are parented beside pool[0], so the pool needs at
						// least one entry.
						if (i < l) {
							temp = RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection [i];
							temp.transform.position = tilePositions [i];
						} else {
							GameObject g1 = GameObject.Instantiate (RYGameSceneManager.SharedInstance ().mConnectionPrefab);
							RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection.Add (g1);
							g1.transform.SetParent (RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection [0].transform.parent);
							g1.transform.position = tilePositions [i];
							temp = g1;
						}



						temp.SetActive (true);
						Positions position = getCellPosition (m_matchedCells [i], m_matchedCells [i - 1]);
						// When the grid has a table-cloth collectible, both cells of the pair
						// record the link direction for the table-cloth animation.
						if (mCollectibleExistForCurrentGrid && (int)mTableClothId != 0) {
							mTableClothAnimationPos [m_matchedCells [i].X, m_matchedCells [i].Y] = position;
							mTableClothAnimationPos [m_matchedCells [i - 1].X, m_matchedCells [i - 1].Y] = position;
						}


						Quaternion i_rot = temp.transform.rotation;
						Vector3 eu = i_rot.eulerAngles;
						// Rotates the connector from the direction of cell i relative to cell i-1:
						// right is 0°, top 90°, left -180°, bottom -90°, and diagonals sit at ±45°
						// or ±135°.
						switch (position) {
						case Positions.eBottom:
							eu.z = -90;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eTop:
							eu.z = 90;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eRight:
							eu.z = 0;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eLeft:
							eu.z = -180;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eTopLeft:
							eu.z = 135;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eTopRight:
							eu.z = 45;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eBottomLeft:
							eu.z = -135;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;
						case Positions.eBottomRight:
							eu.z = -45;
							temp.transform.rotation = Quaternion.Euler (eu);
							break;

						}

					}

					if (temp != null) {
						if (m_matchedCells.Count > 3) {
							Vector3 scale = temp.transform.localScale;
							scale.y = 0.6f;
							temp.transform.localScale = scale;
						} else {
							Vector3 scale = temp.transform.localScale;
							scale.y = 0.6f;
							temp.transform.localScale = scale;
						}
					}
				}
			}
		}
	}

  /// <summary>
  /// Returns the first inactive mushroom connector, or instantiates a new one from
  /// mConnectionBoosterPrefab. The new one is added to the pool and parented beside the regular
  /// connectors.
  /// </summary>
  public GameObject GetPoolConnectionForMushroomAvailable()
  {
   
    GameObject objAns = null;
    if (mPooledMusroomConnections != null && mPooledMusroomConnections.Count>0)
    {

      for (int i = 0; i < mPooledMusroomConnections.Count; i++)
      {
        if (!mPooledMusroomConnections[i].activeSelf)
        {
          objAns = mPooledMusroomConnections[i];
          break;
        }
      }
     
    }
    if (objAns == null)
    {
      GameObject g1 = GameObject.Instantiate(RYGameSceneManager.SharedInstance().mConnectionBoosterPrefab, Vector3.zero, Quaternion.identity);
      mPooledMusroomConnections.Add(g1);
      g1.transform.SetParent(RYGameSceneManager.SharedInstance().mPooledObjectsForConnection[0].transform.parent);

      objAns = g1;
    }

    return objAns;
  }

  /// <summary>
  /// Places one mushroom connector at the midpoint of the two transforms, activates it and rotates
  /// it by inDirection using the same angle table as the chain connectors.
  /// </summary>
  void DrawLineBetweenTilesForMushRoom(Transform inObj1,Transform inObj2, Positions inDirection)
  {
    GameObject temp = GetPoolConnectionForMushroomAvailable();
   
    if(temp!=null)
		  {
			  float line_x = (inObj1.position.x + inObj2.position.x) / 2;
			  float line_y = (inObj1.position.y + inObj2.position.y) / 2;
			  temp.transform.position = new Vector3(line_x, line_y);
			  temp.SetActive(true);
			 

			  Quaternion i_rot = temp.transform.rotation;
			  Vector3 eu = i_rot.eulerAngles;

			  switch (inDirection) {
			  case Positions.eBottom:
				  eu.z = -90;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eTop:
				  eu.z = 90;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eRight:
				  eu.z = 0;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eLeft:
				  eu.z = -180;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eTopLeft:
				  eu.z = 135;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eTopRight:
				  eu.z = 45;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eBottomLeft:
				  eu.z = -135;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  case Positions.eBottomRight:
				  eu.z = -45;
				  temp.transform.rotation = Quaternion.Euler (eu);
				  break;
			  }
		  }

    if (temp != null)
    {
        Vector3 scale = temp.transform.localScale;
        scale.y = 0.6f;
        temp.transform.localScale = scale;
    
    }
  }

  /// <summary>
  /// Parks every regular connector at (99, 99) and deactivates it, so nothing from the last chain
  /// remains visible.
  /// </summary>
  void ResetConnectedLines() {
		if (RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection != null) {
			for (int i = 0; i < RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection.Count; i++) {
				GameObject ob = RYGameSceneManager.SharedInstance ().mPooledObjectsForConnection [i];
				ob.transform.position = new Vector3 (99f, 99f, 0f);
				ob.SetActive (false);
			}
		}
  }

  /// <summary>
  /// Same reset for mushroom connectors; deactivating them makes them available to
  /// GetPoolConnectionForMushroomAvailable again.
  /// </summary>
  void ResetConnectedLinesForMushroom()
  {
    if (mPooledMusroomConnections != null)
    {
      for (int i = 0; i < mPooledMusroomConnections.Count; i++)
      {
        GameObject ob = mPooledMusroomConnections[i];
        ob.transform.position = new Vector3(99f, 99f, 0f);
        ob.SetActive(false);
      }
    }
   
  }

	/// <summary>
	/// True when the grid is idle: not busy, no cells falling, not paused, and post-fall processing
	/// finished. These are the same conditions that gate pointer-down handling.
	/// </summary>
	public bool GRID_ACTION_COMPLETED {
    get
    {
      return (!m_isGridBusy && !m_isCellsFalling && GRID_PLAY_STATE != Almevia.GridGamePlayState.ePause && postCellFallComplete);
    }
	}

	/// <summary>
	/// Every press resets the hint and table-cloth idle timers and hides the hint, even when the
	/// press itself is then ignored.
	/// </summary>
	public void onUserPointerDown(Vector3 p) {
    mTableClothRemaingTime = TABLE_CLOTH_TIME;
    m_hintRemainingTime = HINT_TIME;
    m_hintShowing = false;
    mIsTableClothAnimating = false;
    bool inCellExplosionAnimation = RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning;


		if (!m_isGridBusy && !m_isCellsFalling && GRID_PLAY_STATE != Almevia.GridGamePlayState.ePause && postCellFallComplete) {
			// Taps are ignored while the recipe effect runs or when they fall outside the grid's
			// base bounds.
			if ( !inCellExplosionAnimation  && p.x >= m_gridBaseLeftMostPos && p.x <= m_gridBaseRightMostPos && p.y <= m_gridBaseTopMostPos && p.y >= m_gridBaseBottomMostPos) {
				// This branch scans every base and takes the first one whose box, 0.7 of a base
				// wide and tall, contains the point. Setting rowCount1 to the row count before
				// break ends both loops.
				if (mIsIphoneX) {
					for (int rowCount1 = 0; rowCount1 < m_GridRowCount; rowCount1++) {
						for (int colCount1 = 0; colCount1 < m_GridColumnCount; colCount1++) {
							Vector3 iPos = m_gridPositions [rowCount1, colCount1].transform.position;
							if (iPos.x - 0.7f * m_baseWidth / 2f <= p.x
								&& iPos.x + 0.7f * m_baseWidth / 2f >= p.x
								&& iPos.y - 0.7f * m_baseHeight / 2f <= p.y
								&& iPos.y + 0.7f * m_baseHeight / 2f >= p.y
							) {
								pointerDownOn (m_cells [rowCount1, colCount1]);
								rowCount1 = m_GridRowCount;
								break;
							}
						}
					}

				} else {

					Vector3 t_pos = new Vector3(p.x, 0, 0);
					Vector3 fCellPos = new Vector3 (m_firstCellPosition.x, 0, 0);
					float dist = Vector3.Distance (t_pos, fCellPos);
					// Column from the absolute x distance to the first cell: col = ceil((dist +
					// w/2)/w) - 1. With w = 1, first x = -3 and tap x = -1.6, dist is 1.4, so
					// (1.9) rounds up to 2, giving column 1.
					int col = Mathf.CeilToInt ((dist + (m_baseWidth / 2.0f)) / m_baseWidth) - 1;

					t_pos = new Vector3(0, p.y, 0);
					fCellPos = new Vector3(0, m_firstCellPosition.y, 0);
                    
					dist = Vector3.Distance(t_pos, fCellPos);
					// Rows use the absolute y distance in the same way, so row 0 is the first
					// cell's row and rows count by distance from it in either direction.
					var row = Mathf.CeilToInt((dist + (m_baseHeight / 2.0F)) / m_baseHeight) - 1;
                    if (row < m_GridRowCount && row > -1 && col < m_GridColumnCount && col > -1)
					{
						Vector2 cellPos =(Vector2)m_gridPositions [row, col].transform.position;
						// Accepts the tap only inside a box 1.05 bases wide and tall around that
						// cell's centre; taps outside the box are dropped.
						float LGap = 0.7f*(m_baseWidth*1.5f) / 2.0F;
						float HGap =0.7f*(m_baseHeight*1.5f)/2.0F;
						float p_left = cellPos.x - LGap;
						float p_right = cellPos.x + LGap;
						float p_top = cellPos.y + HGap;
						float p_bottom = cellPos.y - HGap;
						if (p.x >= p_left && p.x <= p_right && p.y <= p_top && p.y >= p_bottom) {
							pointerDownOn (m_cells[row, col]);
						}
					}


				}
			}
		}

	}

}
