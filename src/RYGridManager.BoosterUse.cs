/*
 * Runs the grid's in-game booster actions and its repeating idle animations as Unity coroutines on
 * the partial RYGridManager. utiliseBooster handles the single-cell pick booster: it checks the
 * tapped cell, pauses the grid, charges the booster outside tutorials, plays a spatula, scores the
 * cell, and waits on cell animations before play resumes. swapperBooster is called once per tap
 * and keeps the chosen cells in swapCell: the first tap sticks a cell to the swapper ring, and the
 * second pays for the booster, animates the swap and returns both cells to grid positions. The
 * looping coroutines wake every few seconds to start random item, star or napkin animations, and
 * the star loop skips a pass while m_isGridBusy is set. Scroll sensitivity of the booster strip is
 * set to zero during booster use and set back to 2 only after a completed use with more than three
 * unlocked boosters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public partial class RYGridManager : MonoBehaviour {
	public IEnumerator utiliseBooster(RYCell inCell) {
		RYGamePlayScreen aScreen=RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		// Stops the booster strip from scrolling while the pick is in progress.
		aScreen.m_scrollController.SetScrollSensitivity(0.0f);
			bool isPass= true;
			RYGamePlayer.SharedInstance().BoosterSelectedIngredient=inCell;
			// During tutorial 102 only the cell whose id equals the first MATCH_CELLS entry is
			// accepted, and any other tap is rejected.
			if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 102) {
				if (getIdByIndex(inCell.X, inCell.Y) == System.Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0])) {
					isPass = true; 
				} else {
					isPass = false;	
				}
			}

			// Cells of these types can never be picked.
			List<CellTypes> aCellTypeContainer= new List<CellTypes>();
			aCellTypeContainer.Add(CellTypes.eEmpty);
			aCellTypeContainer.Add(CellTypes.eInvalid);
			aCellTypeContainer.Add(CellTypes.eItem);
			aCellTypeContainer.Add(CellTypes.eStar);
			aCellTypeContainer.Add(CellTypes.eCrab);
			aCellTypeContainer.Add(CellTypes.eBasket);
			aCellTypeContainer.Add(CellTypes.ePlant);
			aCellTypeContainer.Add(CellTypes.ePumkin);
			aCellTypeContainer.Add(CellTypes.eCandies);
			aCellTypeContainer.Add(CellTypes.eJar);
			aCellTypeContainer.Add(CellTypes.eHoneyJar);
			aCellTypeContainer.Add(CellTypes.eJumpingMonster);

			// This list is empty, so the ingredient check below excludes nothing.
			List<IngredientsType> aCellIndexContainer= new List<IngredientsType>();


			if((!aCellTypeContainer.Contains(inCell.CELL_TYPE)) && (!aCellIndexContainer.Contains(inCell.CELL_INDEX)) && (isPass)) {

				// A mussel blocker at strength 1 rejects the pick.
				if ((inCell.CELL_BLOCKER == IngredientBlockers.eMussels) && (inCell.BLOCKER_STRENGTH == 1)){
					
					isPass = false;
				}
				if(isPass)
				{


					mInGameBoosterUsageDone = false;
					mCanBunnyMove=true;
					mCanHoneyMove=true;
					// Pausing the grid keeps normal play from running while the booster sequence
					// plays.
					mGridGamePlayState = GridGamePlayState.ePause;
					hideBoosterUsageUI();

				RYGamePlayer.SharedInstance().updateScoreForInGameBooster(VirtualPurchaseItems.eSmasher); 
				RYGamePlayer.SharedInstance().updateInGameBoosterDetails(VirtualPurchaseItems.eSmasher); 

				RYGamePlayScreen mScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
				if(mScreen != null)
				{
					mScreen.deselectInGameBooster(InGameUIDisplay.ePicker);	
				}

				// The stored count is only charged outside tutorials. It is clamped at zero, so a
				// stored 0 becomes -1 and is saved as 0.
				if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW == false) {

					int aValue= RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
					aValue--;
					aValue= (aValue>=0)?aValue : 0;
					RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher,aValue,true);

					RYAnalyticsEventManager.SharedInstance().BoosterSinks(RYGamePlayer.SharedInstance().CURRENT_LEVEL, VirtualPurchaseItems.eSmasher);	
					RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(VirtualPurchaseItems.eSmasher, 1);	
				}

				if(mScreen != null)
				{
					mScreen.updateInGameBoosterCount();
				}
				RYGameSceneManager.SharedInstance().OnPickerUserd();


			RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();

			// The spatula is parented to the current grid, scaled by m_baseHeight and placed 0.1
			// units below the picked cell.
			RYSpatula aPicker=m_piecesMechanism.getAvailableSpatula();
			aPicker.transform.SetParent(m_currentGrid.transform);
			aPicker.transform.localScale= new Vector3(m_baseHeight,m_baseHeight,0.0f);



			aPicker.transform.position= inCell.transform.position;
			aPicker.transform.position+= new Vector3(0,-0.1f,0);



			// Setting the grid busy also makes playStarAnimationBehindCell skip its star pushes.
			m_isGridBusy=true;

			// Raises the picked cell's sorting order to 24 so it draws above its neighbours during
			// the pick.
			inCell.changeSortingOrder(24);


			RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerInAction);
			aPicker.startPickAnimation(delegate(){});



				// Gives the spatula 0.5 seconds before the cell is affected.
				yield return new WaitForSeconds(0.5f);



				// A falling popper piece is only spawned for a plain cell with no blocker, no
				// booster and no rainbow ingredient.
				if(inCell.CELL_BLOCKER==IngredientBlockers.eDefault && inCell.CELL_BOOSTER==(int)IngredientBoosters.eNone && inCell.CELL_INDEX != IngredientsType.eRainbow)
				{
					RYPopperItemFall aPopper= m_piecesMechanism.getAvailablePopperPiece();
					aPopper.gameObject.SetActive(true);
					aPopper.gameObject.SetActive(false);
					aPopper.transform.position= inCell.transform.position;
					aPopper.transform.localScale=inCell.transform.localScale;	
					aPopper.startAnimation(inCell);
				}

				// The extra callback runs at most once per use because it is cleared right after
				// it is invoked.
				if(m_boosterUseAddtionalMethodCall!=null)
				{
					m_boosterUseAddtionalMethodCall();
					m_boosterUseAddtionalMethodCall=null;
				}
				animateOverLay(0,m_finalAlpha,m_overlayTime);


					
			// Resets every cell in the grid to its idle animation.
			for(int i=0;i<m_GridRowCount;i++)
			{
				for(int j=0;j<m_GridColumnCount;j++)
				{
					m_cells[i,j].playCellAnimation(CellAnimations.eIdle,true);
				}
			}


				// The type is read here, before popperAction runs, and passed to PostMatch later.
				IngredientsType aPickedType= inCell.CELL_INDEX;
				if(inCell.CELL_BLOCKER==IngredientBlockers.eDefault)
				{
				boosterAffectedCellsDisplay(inCell);
				}
				// The picked cell goes into a one-element list so the shared scoring and meter
				// helpers count exactly one piece.
				List<RYCell> aAffectedPieces=new List<RYCell>();
				aAffectedPieces.Add(inCell);
				int aScore = getScore(aAffectedPieces);


				RYGamePlayer.SharedInstance().updateInGameBoosterCount();


				// These completion flags are cleared so that later checks wait for the effects of
				// this pick.
				m_kitchenActivityCompleted=false;
				m_allMoveEffectsCompleted=false;

				RYGamePlayer.SharedInstance().updateRecipeCompletedInThisTurn(aScore);
				RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint(aScore,0.4f,aAffectedPieces.Count);

				if(inCell.CELL_TYPE == CellTypes.eNormal)
				{
					animateScoreValueOnIngredient(aScore,inCell.CELL_INDEX,inCell.transform.position);
				}

				RYGamePlayer.SharedInstance().updateRemainingHitPoints(aScore);

				// The booster meter only fills when the cell has no blocker and zero blocker
				// strength.
				if(inCell.CELL_BLOCKER==IngredientBlockers.eDefault && inCell.BLOCKER_STRENGTH == 0)
				{
					fillBoosterMeter(aAffectedPieces);
				}
				updateMatchedCellsAndBoosterAffectedCellsCount();


			// If the cell has a table cloth, the cloth is marked to spread afterwards.
			bool isTableClothExist=HasTableCloth(0,0,null,inCell);
			if(isTableClothExist==true)
			{
				 mCanSpredTablelCloth=true;
			}

	    	inCell.popperAction();

			m_IsNeutralJellyActive = true;

			mBoosterSelectionManager.StopAllBoosterSelections();

			RYGameSceneManager.SharedInstance().PostMatch(aPickedType,1);

				// The coroutine waits for all grid animations and then for the picked cell itself
				// before it clears the affected-cell marks.
				yield return new WaitForSeconds(0.1f);
			yield return new WaitUntil(()=>allCellsAnimationCompleted()==true); 
				if(inCell !=null)
				{
			yield return new WaitUntil(()=>inCell.ANIMATION_COMPLETED==true);

				yield return new WaitForSeconds(0.4f);
				// Clears marks on the picked cell, on the affected list (which holds only that
				// cell) and on any booster-selected cells.
				inCell.clearAffectedCells();
				for(int i=0;i<aAffectedPieces.Count;i++)
				{
					aAffectedPieces[i].clearAffectedCells();
				}
			if(m_boosterSelectedCells!=null)
			{
				for(int i=0;i<m_boosterSelectedCells.Count;i++)
				{
					m_boosterSelectedCells[i].clearAffectedCells();
				}
			}
			// The second round of waits lets the clearing animations finish before recipeCompleted
			// and blocker destruction run.
			yield return new WaitUntil(()=>inCell.ANIMATION_COMPLETED==true);
			yield return new WaitUntil(()=>allCellsAnimationCompleted()==true); 
			recipeCompleted();
			setBlockerDestructionForCells(true);
				yield return new WaitForSeconds(0.7f);
			GameEventManager.Instance.onEventChopAnimationComplete();
			// Play resumes only after the chop event has fired.
			mGridGamePlayState = GridGamePlayState.ePlay;
				}
		mInGameBoosterUsageDone=true;
		// Scrolling is re-enabled only when more than three boosters are unlocked, so the strip
		// has something to scroll.
		if(aScreen.UnlockedBoosters.Count>3)
		{
			aScreen.m_scrollController.SetScrollSensitivity(2.0f);
		}
				}
	}
	}

	/// <summary>
	/// Is called once per tap and uses the swapCell count to tell the first tap from the second.
	/// The tapped cell must be free of blockers, interactable, not a candy or rainbow ingredient,
	/// and none of the listed special types.
	/// </summary>
	IEnumerator swapperBooster(RYCell inCell) {
		RYGamePlayScreen aScreen=RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		if(inCell!=null)
		{
			bool isValid= ((isABlockerCell(inCell)==false) &&(isIntractableCell(inCell)) && inCell.CELL_TYPE!=CellTypes.eBasket
			    && RYGamePlayer.SharedInstance().IsCandyTypeIngredient(inCell.CELL_INDEX)==false); 
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.ePlant);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eChocolateMonster);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.ePumkin);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eJar);
			isValid = isValid && (inCell.CELL_INDEX!=IngredientsType.eRainbow);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eJumpingMonster);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eJelly);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eJumpingBunny);
			isValid = isValid && (inCell.CELL_TYPE!=CellTypes.eHoneyJar);
			if(isValid)
			{

				// An empty swapCell means this is the first tap.
				if(swapCell.Count <= 0)
				{
					bool isPass=true;
					// Tutorial 348 limits the first tap to one cell, and tutorial 349 below limits
					// the second tap the same way.
					if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 348) {
						if (getIdByIndex(inCell.X, inCell.Y) == System.Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0])) {
							isPass = true; 
						} else {
							isPass = false;	
						}
					}	
					if(isPass) {
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_swipe_ingame_booster_pick);

						swapCell.Add(inCell);
						inCell.enteredNormalState();
						inCell.changeSortingOrder(100);
					
						m_currentSwapperRing.stickThisIngredientToFork(inCell.gameObject);
						RYGameSceneManager.SharedInstance().OnSwapperClicked();
					}
					// Scrolling is disabled even when the tutorial check rejects the tap.
					aScreen.m_scrollController.SetScrollSensitivity(0.0f);
				}
				else
				{
					bool isPassed=true;

					if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 349) {
						if (getIdByIndex(inCell.X, inCell.Y) == System.Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0])) {
							isPassed = true; 
						} else {
							isPassed = false;	
						}
					}
				

					// The second cell must differ from the stored one, and exactly one cell must
					// already be stored, so tapping the same cell twice does nothing.
					if((!swapCell.Contains(inCell)) && (swapCell.Count==1) && isPassed)
					{
						// As with the pick booster, the count is charged only outside tutorials
						// and is clamped at zero.
						if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW == false) {

							int aValue= RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);//For InGame Booster
							aValue--;
							aValue= (aValue>=0)?aValue : 0;
							RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper,aValue,true);
							RYAnalyticsEventManager.SharedInstance().BoosterSinks(RYGamePlayer.SharedInstance().CURRENT_LEVEL, VirtualPurchaseItems.eSwapper);	
							RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(VirtualPurchaseItems.eSwapper, 1);	
						}

						RYGameSceneManager.SharedInstance().OnSwapperUserd();
						//Score for ProgressBar
						RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();
						RYGamePlayer.SharedInstance().updateInGameBoosterDetails(VirtualPurchaseItems.eSwapper);
						RYGamePlayScreen mScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
						swapCell.Add(inCell);
						inCell.enteredPressedState();
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_swipe_ingame_booster_pick);

						// Resets every cell that is animating or has a blocker to idle before the
						// swap animation plays.
						for(int i=0;i<m_GridRowCount;i++)
						{
							for(int j=0;j<m_GridColumnCount;j++)
							{
								if((m_cells[i,j].getCurrentRunningAnimation()!=CellAnimations.eIdle)||(m_cells[i,j].CELL_BLOCKER != IngredientBlockers.eDefault)){
								m_cells[i,j].playCellAnimation(CellAnimations.eIdle,true);
								}
							}
						}
						swapCell[0].changeSortingOrder(100);
						inCell.changeSortingOrder(100);
					
						// When the knife animation finishes, both cells are reparented to
						// mCellHolder and their rotations reset, which removes them from the ring.
						m_currentSwapperRing.stickThisIngredientToKnife(inCell.gameObject,delegate(GameObject arg1, GameObject arg2) {
							arg1.transform.SetParent(mCellHolder.transform);
							arg2.transform.SetParent(mCellHolder.transform);

							arg1.transform.localRotation = Quaternion.identity;
							arg2.transform.localRotation = Quaternion.identity;
						});
						// Waits 2.4 seconds for the swap animation before cleanup.
						yield return new WaitForSeconds(2.4f);

						hideBoosterUsageUI();

						// Each cell snaps to the grid position object at its own X and Y.
						swapCell[0].gameObject.transform.position=m_gridPositions[swapCell[0].X,swapCell[0].Y].transform.position;
						inCell.gameObject.transform.position=m_gridPositions[inCell.X,inCell.Y].transform.position;
						RYGamePlayer.SharedInstance().updateScoreForInGameBooster(VirtualPurchaseItems.eSwapper); 
						revertSwapperRing();
						RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
						m_currentSwapperRing.gameObject.SetActive(false);
						mScreen.updateInGameBoosterCount();
						mScreen.deselectInGameBooster(InGameUIDisplay.eSwapper);
						// Lowers both cells from sorting order 100 back to 12.
						swapCell[0].changeSortingOrder(12);
						inCell.changeSortingOrder(12);
						// Clearing swapCell makes the next call start again at the first tap.
						swapCell.Clear();
						mGridGamePlayState = GridGamePlayState.ePlay;
						// Starts the tile-fall calculations after the swap, with play already
						// resumed.
						preTileFallCalculations();
						if(aScreen.UnlockedBoosters.Count>3)
						{
							aScreen.m_scrollController.SetScrollSensitivity(2.0f);
						}
					}


					}
				}
			}

	}

	/// <summary>
	/// Runs forever, reusing one 7-second wait, and starts a random item animation on each item
	/// cell that is idle at that moment.
	/// </summary>
	public IEnumerator playSpikesOnFloor() {
		WaitForSeconds aWait = new WaitForSeconds(7.0f);
		while(true)
		{
		yield return aWait;
		for(int i =0;i<m_GridRowCount;i++)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
				if(m_cells!=null)
				{
					if((m_cells[i,j].CELL_TYPE==CellTypes.eItem) && (m_cells[i,j].getCurrentRunningAnimation()==CellAnimations.eIdle))
					{
						StartCoroutine(m_cells[i,j].randomAnimationForItems());
					}
				}
			}
		}
		}
	}
	/// <summary>
	/// Every 7 seconds, unless the grid is busy, picks one star cell showing "star_idle" at random
	/// and plays its push. Range with integer bounds excludes the maximum, so with 3 candidates it
	/// yields index 0, 1 or 2.
	/// </summary>
	public IEnumerator playStarAnimationBehindCell() {
		WaitForSeconds aWait = new WaitForSeconds(7.0f);
		while(true)
		{
		yield return aWait;
		if(m_cells!=null)
		{
			if(!m_isGridBusy)
			{
			List<RYCell> aStarContainer=new List<RYCell>();
			for(int i=0;i<m_GridRowCount;i++)
			{
				for(int j=0;j<m_GridColumnCount;j++)
				{
					if(m_cells[i,j].CELL_TYPE==CellTypes.eStar && m_cells[i,j].CELL_INDEX==IngredientsType.eStar)
					{
						string aAnimationName= m_cells[i,j].getCurrentRunningAnimationName();
						if(aAnimationName=="star_idle")
						{
						aStarContainer.Add(m_cells[i,j]);
						}
					}
				}
			}
			// Busy is checked again after the scan, so no push starts if the grid became busy
			// meanwhile.
			if(!m_isGridBusy)
			{
				if(aStarContainer.Count>0)
				{
					RYCell aStarCell=aStarContainer[UnityEngine.Random.Range(0,aStarContainer.Count)];
					aStarCell.playPushAnimationForStar();
					StartCoroutine(pushStarAdjcentCells(aStarCell));
				}
			}
			}
		}
		}
	}
	/// <summary>
	/// Starts wavinghand and then waits 7 seconds, repeating while m_napkinAnimating is false. The
	/// flag is checked before each pass, so once it becomes true the loop ends after the current
	/// wait.
	/// </summary>
	public IEnumerator playNapkinAnimation() {
		WaitForSeconds aWait = new WaitForSeconds(7.0f);
		while(!m_napkinAnimating)
		{
		StartCoroutine(wavinghand());

		yield return aWait;
		}
	}
		
	/// <summary>
	/// The wait interval comes from the config manager. If m_cells is null when the coroutine
	/// starts, it ends at once.
	/// </summary>
	public IEnumerator iceCubeSelectedForChattering() {
			WaitForSeconds aWait = new WaitForSeconds(RYConfigManager.SharedInstance().getIntervalTimeForRatChattering());
			if(m_cells!=null)
			{
				while(true)
				{
				yield return aWait;
				for(int i =0;i<m_GridRowCount;i++)
				{
					for(int j=0;j<m_GridColumnCount;j++)
					{
						if((m_cells[i,j].CELL_TYPE==CellTypes.eBreakableBlocker) && (m_cells[i,j].getCurrentRunningAnimation()==CellAnimations.eIdle))
						{
							// The break only leaves the column loop for the current row, and the
							// scan of the remaining rows continues.
							break;
						}
					}
				}
				}
			}
		}
}
