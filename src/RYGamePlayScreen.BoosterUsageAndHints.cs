/*
 * Manages the gameplay screen's booster and hint presentation. displayBoosterUsageUI enters
 * booster-usage mode: it dims the board with an overlay, hides side panels, chefs and the goal
 * bar, and shows the chosen booster's sprite and description. hideBoosterUsageUI reverses that
 * mode, and the two share mDisplayHealthBar so the goal bar comes back only if it was hidden.
 * ResetAnimation zeroes the scales that StartAnimation later tweens back to one. StartAnimation
 * also triggers BoosterUsageHint, which picks one booster to prompt when moves run low.
 * CheckForHints must run before DisplayHintDetails, because it stores the chosen hint id in
 * mHintSelectedForDisplay, which DisplayHintDetails renders.
 */
using Almevia;
using System.Collections;
using Almevia.UserInterface;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

using TMPro;
using System;
using System.Linq;
public partial class RYGamePlayScreen : RYUserInterface
{ 
	/// <summary>
	/// Indexing is wrapped in a try, so any failure, such as an out-of-range index, falls back to
	/// the first goal. Example: with three goals and index 5, the position of objGoals[0] is
	/// returned. objGoals needs at least one element, because index 0 is also read outside the try.
	/// </summary>
	public Vector3 getGoalPosition(int index)
	{
		Vector3 position = objGoals[0].transform.position;
		try
		{
			position = objGoals[index].transform.position;
		}
		catch
		{
			position = objGoals[0].transform.position;
		}

		return position;
	}

	/// <summary>
	/// Skips every booster UI whose INGAME_BOOSTER_TYPE equals exceptThis, so other entries of that
	/// same type are ignored too. Stops at the first other selected one. An empty list returns
	/// false.
	/// </summary>
	public bool isAnyOtherInGameUISelected(InGameUIDisplay exceptThis)
	{
		bool anyOtherInGameUISelected = false;
		for(int i =0;i < currentInGameBoosterUI.Count; ++i)
		{
			if(currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE != exceptThis)
			{
				if(currentInGameBoosterUI[i].IS_SELECTED == true)
				{
					anyOtherInGameUISelected = true;
					break;
				}
			}
		}
		return anyOtherInGameUISelected;
	}
	
	/// <summary>
	/// Returns true as soon as one booster UI reports IS_SELECTED. An empty list returns false.
	/// </summary>
	public bool isAnyInGameUISelected()
	{
		bool anyInGameUISelected = false;
        for(int i =0;i < currentInGameBoosterUI.Count; ++i)
        {
            if(currentInGameBoosterUI[i].IS_SELECTED == true)
            {
                anyInGameUISelected = true;
                break;
            }
        }
		return anyInGameUISelected;
	}

	/// <summary>
	/// Undoes displayBoosterUsageUI. It clears the player's selected booster type to eNone and
	/// re-enables the first child of every booster UI, including the ones hidden on entry.
	/// </summary>
	public void hideBoosterUsageUI(bool animate = true)
	{
		RYGamePlayer.SharedInstance().CurrentSelectedBoosterType = InGameUIDisplay.eNone;
		for (int i = 0; i < currentInGameBoosterUI.Count; i++)
		{
			currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(true);

		}
		m_leftPanel.SetActive(true);
		setMovesPanleVisibility(true);
        mMainBoosterSprite.gameObject.SetActive(false);
        mMainBoosterBackgroundSprite.gameObject.SetActive(false);
        mMainBoosterDescription.gameObject.SetActive(false);

        // Only the scene manager and chef controller are null-checked here; the grid manager is
        // then used without a check.
        if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
        {
            RYGameSceneManager.SharedInstance().mGridManager.setTopGridBackgroundVisibility(true);    
            RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
        }   

		if(mBoosterpanel != null)
		{
			// Without animation the overlay is deactivated at once. With animation it fades to
			// alpha 0 over 0.4 seconds but stays active. displayBoosterUsageUI re-activates it and
			// sets its alpha again.
			if (!animate)
			{
				mBoosterpanel.gameObject.SetActive(false);
			}
			else
			{
				mBoosterpanel.GetComponent<SpriteRenderer>().DOFade(0f, 0.4f);

			}
            
		}
		if(mBoosterUsageWhitePanel != null)
        mBoosterUsageWhitePanel.gameObject.SetActive(false);

		// mDisplayHealthBar is set only when displayBoosterUsageUI found the goal bar active, so
		// the bar is restored only in that case. The flag is then cleared so a second hide does
		// not re-show it.
		if (mDisplayHealthBar && RYGameSceneManager.SharedInstance() != null)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.GetGoadBarGameObject().SetActive(true);
			mDisplayHealthBar = false;
		}



    }
	/// <summary>
	/// gb is the tapped booster UI object; it is used both to locate the selected booster and to
	/// keep a same-type entry visible.
	/// </summary>
	public void displayBoosterUsageUI(VirtualPurchaseItems item, GameObject gb)
	{
		m_leftPanel.SetActive(false);
		setMovesPanleVisibility(false);
		// The background sprite behind the main booster image is shown only for the swapper.
		if (item == VirtualPurchaseItems.eSwapper)
		{
			mMainBoosterBackgroundSprite.gameObject.SetActive(true);
		}
		else
		{
			mMainBoosterBackgroundSprite.gameObject.SetActive(false);
		}

		RYGameSceneManager.SharedInstance().mGridManager.setTopGridBackgroundVisibility(false);
		mMainBoosterSprite.gameObject.SetActive(true);
		mMainBoosterDescription.gameObject.SetActive(true);
		mMainBoosterSprite.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(item);
		mMainBoosterDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eDescription).ToString());
		
      
		// Items not named in the switch keep the ePicker default. This is the same mapping as
		// getInGameUIDisplayTypeByUI.
		InGameUIDisplay inGameTypeOfBooster = InGameUIDisplay.ePicker;

		switch (item)
		{
		    case VirtualPurchaseItems.eSmasher:
		            inGameTypeOfBooster = InGameUIDisplay.ePicker;
		        break;
		    case VirtualPurchaseItems.eColorBomb:
		        inGameTypeOfBooster = InGameUIDisplay.eColorBomb;
		        break;
		    case VirtualPurchaseItems.eSwapper:
		        inGameTypeOfBooster = InGameUIDisplay.eSwapper;
		        break;
		    case VirtualPurchaseItems.eMagicWand:
		        inGameTypeOfBooster = InGameUIDisplay.eMagicWand;
		        break;
		    default:
		        break;
		}

		RYGamePlayer.SharedInstance().CurrentSelectedBoosterType = inGameTypeOfBooster;

		GameObject mySelectedBooster = getInGameBoosterUI(inGameTypeOfBooster, gb).transform.gameObject;
		// Hides the first child of every booster UI except the selected one. It also skips an
		// entry whose type matches the booster and whose object is gb itself.
		for (int i = 0; i < currentInGameBoosterUI.Count; i++)
		{
			if (currentInGameBoosterUI[i].transform.gameObject != mySelectedBooster)
			{
				if(!(currentInGameBoosterUI[i].m_currentInGameType == inGameTypeOfBooster && gb == currentInGameBoosterUI[i].transform.gameObject))
					currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);
		// The overlay is instantiated only on first use, parented to this screen, and scaled by
		// 4096 on x and y; later calls reuse it.
		if (mBoosterpanel == null)
		{
			mBoosterpanel = Instantiate(pBoosterpanel);
			mBoosterpanel.gameObject.transform.SetParent(this.gameObject.transform);
			mBoosterpanel.transform.localScale = new Vector3(4096, 4096, 10);
		}

		mBoosterpanel.gameObject.SetActive(true);
		// A zero-duration DOFade sets the overlay alpha straight to 150/255, about 0.59.
		mBoosterpanel.GetComponent<SpriteRenderer>().DOFade(150f / 255, 0);

		// The white panel is created lazily once, like the overlay, and reused afterwards.
		if (mBoosterUsageWhitePanel == null)
		{
			mBoosterUsageWhitePanel = Instantiate(pBoosterUsageWhitePanel);
			mBoosterUsageWhitePanel.gameObject.transform.SetParent(this.gameObject.transform);
		}

		// The white panel stays inactive and is placed at the selected booster's grandchild
		// position. That same grandchild object is handed to the resetWhitePanelPos coroutine.
		mBoosterUsageWhitePanel.gameObject.SetActive(false);
		mBoosterUsageWhitePanel.transform.position = mySelectedBooster.transform.GetChild(0).transform.GetChild(0).gameObject.transform.position;
		StartCoroutine(resetWhitePanelPos(mySelectedBooster.transform.GetChild(0).transform.GetChild(0).gameObject));
		// If the goal bar was showing, it is hidden and mDisplayHealthBar records that, so
		// hideBoosterUsageUI knows to restore it.
		GameObject HealthBar = RYGameSceneManager.SharedInstance().mEnvtSystem.GetGoadBarGameObject();
		if (HealthBar.activeSelf)
		{
			mDisplayHealthBar= true;
			HealthBar.SetActive(false);
		}

	}

	/// <summary>
	/// The handled cases read mOtherData as a Dictionary&lt;string, object&gt; keyed by strings,
	/// and branch on which popup closed. Closing the booster shop needs no per-popup work.
	/// </summary>
	public override void OnPopUpClosed(RYUserInterface.UserInterfaceCommunicationData inData)
	{
	    bool doStartAnimation = true;
	    if (inData != null && inData.mOtherData != null)
	    {
	        Dictionary<string, object> dictData = inData.mOtherData as Dictionary<string, object>;
			switch (inData.mSourceState)
			{
			    case UserInterfaceStates.InGameBoosterShop: break;
			    case UserInterfaceStates.LevelFailReminderScreen:
			        if (dictData.ContainsKey("boosterMoveIndex"))
			        {
			            // The boosterMoveIndex value selects an entry of m_totalInGameBoosters,
			            // whose int value is then looked up in UnlockedBoosters. The scroll view
			            // moves only if that value is found. Example: index 2 maps to a booster
			            // stored at position 1 of UnlockedBoosters, so UpdateSelection(1) is
			            // called.
			            int index = UnlockedBoosters.IndexOf((int)m_totalInGameBoosters[Convert.ToInt32(dictData["boosterMoveIndex"])]);
			            if (index >= 0) m_scrollView.UpdateSelection(index);
			        }
			        break;
			    case UserInterfaceStates.OutOfMovesPopUp:
						// Expects keys numbered 0 to totalBoosterCount minus 1, so a count of 2
						// checks boosterAddedCount_0/boosteType_0 and
						// boosterAddedCount_1/boosteType_1. Any pair missing a key is skipped. The
						// booster glow flag is cleared whether or not the count key exists.
						if (dictData.ContainsKey("totalBoosterCount")) 
						{
							int count = Convert.ToInt32(dictData["totalBoosterCount"]);
							for (int i = 0;i < count;i++)
							{
							    if (dictData.ContainsKey("boosterAddedCount_" + i) && dictData.ContainsKey("boosteType_" + i))
							    {
							        InGameUIDisplay type = getInGameUIDisplayTypeByUI((VirtualPurchaseItems)dictData["boosteType_" + i]);
                                    getInGameBoosterUI(type).GetComponent<RYInGameUI>().ShowBoosterAddAnimation(Convert.ToInt32(dictData["boosterAddedCount_" + i]));
                                }	  
							}
						}
						RYRemyExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING = false;
						break;
			    // Chef slot i receives validChefs[i] and is set to idle, so mChefGenerated must
			    // have at least as many entries as validChefs. Afterwards the grid is marked not
			    // busy so play can resume.
			    case UserInterfaceStates.TeamSelectionInGameplay:
			    {
						List<int> validChefs = GetListOfValidChefs();
						int count = validChefs.Count;
						for (int i = 0; i < count; i++)
						{
							RYGameSceneManager.SharedInstance().mChefController.mChefGenerated[i].mChefModel.AssignChefProperties(validChefs[i]);
							RYGameSceneManager.SharedInstance().mChefController.mChefGenerated[i].mChefModel.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
						}
						RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = false;
						break;
			    }
			}
	    }
	    
		if (inData != null && inData.mOtherData == null && inData.mSourceState == UserInterfaceStates.OutOfMovesPopUp)
		{
			doStartAnimation = true;
		}
        // doStartAnimation is never set to false, so StartAnimation runs on every close. The
        // refresh calls below follow it before the base handler runs.
        if (doStartAnimation)
		    StartAnimation();
        //Enable all inGame Objects after user come back to Gameplay..
        EnableInGameAnimation();
        updateInGameBoosterCount();
        EnableUpgradeChefButton(true);
        base.OnPopUpClosed(inData);
        
       
	}
	IEnumerator BoosterMoveUpdate()
	{
		
	    yield return null;
	}
	
	#region Helper methods

	/// <summary>
	/// Converts a purchase item to its in-game booster UI type. Any other value, including eNone,
	/// returns ePicker.
	/// </summary>
	InGameUIDisplay getInGameUIDisplayTypeByUI(VirtualPurchaseItems type)
	{
	    InGameUIDisplay s = InGameUIDisplay.ePicker;
		switch (type)
		{
		    case VirtualPurchaseItems.eSmasher:
		        s = InGameUIDisplay.ePicker;
		        break;
		    case VirtualPurchaseItems.eColorBomb:
		        s = InGameUIDisplay.eColorBomb;
		        break;
		    case VirtualPurchaseItems.eSwapper:
		        s = InGameUIDisplay.eSwapper;
		        break;
		    case VirtualPurchaseItems.eMagicWand:
		        s = InGameUIDisplay.eMagicWand;
		        break;
		    default:
		        break;

		}
		return s;
	}
    

	#endregion

	/// <summary>
	/// Sets the final scales and visibility at once, with no tween, unlike StartAnimation.
	/// </summary>
	void InitializeAnimation()
	{
		int goalCount = BaseGoals.Length;
		for (int i = 0; i < goalCount; i++)
		{
			BaseGoals[i].transform.localScale = Vector3.one;
		}
		int boostLenght = currentInGameBoosterUI.Count;
		mBoosterTray.gameObject.SetActive(true);
		for (int i = 0; i < boostLenght; i++)
		{
			currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(true);
		}
		mMovesPanel.transform.localScale = Vector3.one;
    }


	/// <summary>
	/// Goals and the moves panel tween to scale one over 0.3 seconds with OutExpo, growing from
	/// whatever scale ResetAnimation left, normally zero. It then resets the booster animations,
	/// evaluates the booster prompt and calls OutOfMovesShown(false).
	/// </summary>
	public void StartAnimation()
	{
		int goalCount = BaseGoals.Length;
		GameObject goal = null;
		for (int i = 0; i < goalCount; i++)
		{
			goal = BaseGoals[i];
			goal.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo);
		}
		int boostLenght = currentInGameBoosterUI.Count;
		for (int i = 0; i < boostLenght; i++)
		{
			currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(true);
		}
		mBoosterTray.gameObject.SetActive(true);
		mMovesPanel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo);
		ResetBoostersAnimations(false);
		BoosterUsageHint();
		OutOfMovesShown(false);
	}
	/// <summary>
	/// Stop(true) also stops child particle systems before the glow object is hidden. Booster
	/// positions are recomputed only on a non-custom call with fewer than 4 unlocked boosters.
	/// customCall is passed on to every booster's resetAnimation.
	/// </summary>
	public void ResetBoostersAnimations(bool customCall = false)
	{
		m_boosterGlowParticle.Stop(true);
		m_boosterGlowParticle.gameObject.SetActive(false);
		if(customCall == false)
		{
			if(UnlockedBoosters.Count < 4){
		updateInGameBoosterPosition();}
		}
		int boostLenght = currentInGameBoosterUI.Count;
		for (int i = 0; i < boostLenght; i++)
		{
			currentInGameBoosterUI[i].resetAnimation(customCall);
		}
	}

	/// <summary>
	/// DOKill(false) stops running tweens without jumping them to their end values. The scales are
	/// then set to zero so a later StartAnimation grows them from nothing.
	/// </summary>
	public void ResetAnimation()
	{
		int goalCount = BaseGoals.Length;
		GameObject goal = null;
		for (int i = 0; i < goalCount; i++)
		{
			goal = BaseGoals[i];
			goal.transform.DOKill(false);
			goal.transform.localScale = Vector3.zero;
		}
		int boostLenght = currentInGameBoosterUI.Count;
		for (int i = 0; i < boostLenght; i++)
		{
			currentInGameBoosterUI[i].transform.DOKill(false);
			currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(false);
		}
		mBoosterTray.gameObject.SetActive(false);
		mMovesPanel.transform.DOKill(false);
		mMovesPanel.transform.localScale = Vector3.zero;
	}

	#region Booster usage hints.

	/// <summary>
	/// Picks a hint id from the level's hint status and stores it in mHintSelectedForDisplay, which
	/// stays -1 when no hint is usable. It avoids repeating the id saved under the PlayerPrefs key
	/// "last_hint" whenever another candidate exists.
	/// </summary>
	void CheckForHints()
	{
		mHintSelectedForDisplay = -1;
		HintStatus hintStatus = RYGridConfigManger.Instance().GetLevelHintstatus();
		int mHintIndex = -1;
		int previousHint = PlayerPrefs.GetInt("last_hint", -1);
		switch (hintStatus)
		{
			case HintStatus.eLevelSpecific:
				changeHintPanelAlpha(1f);
				mHintTemplate.gameObject.SetActive(true);
				List<object> hintList = RYGridConfigManger.Instance().GetLevelHints();
				if (hintList != null && hintList.Count > 0)
				{
					// The integer overload of Random.Range excludes the maximum, so the index
					// always falls inside the list.
					int index = UnityEngine.Random.Range(0, hintList.Count);
					mHintIndex = System.Convert.ToInt32(hintList[index]);
				}

				// The mHintIndex check ensures hintList was non-null and non-empty before the
				// loop. On a repeat, the first different id is taken. Example: list [4,7], last
				// hint 4, pick 4 gives 7. A one-entry list keeps its only hint.
				if (mHintIndex != -1 && previousHint != -1 && previousHint == mHintIndex)
				{
					for (int i = 0; i < hintList.Count; i++)
					{
						int ha = System.Convert.ToInt32(hintList[i]);
						if (mHintIndex != ha)
						{
							mHintIndex = ha;
							break;
						}
					}

					if (hintList != null && hintList.Count == 1)
					{
						mHintIndex = System.Convert.ToInt32(hintList[0]);
					}
				}

				break;
			// With no hint, the splash screen replaces the template and mHintIndex stays -1, so
			// nothing is saved below.
			case HintStatus.eNoHint:
				mSplashScreen.gameObject.SetActive(true);
				mHintTemplate.gameObject.SetActive(false);
				m_scrollController.ScrollTo(0, 0f);
				updateInGameBoosterPosition();
				break;
			case HintStatus.ePooledHints:
				mHintTemplate.gameObject.SetActive(true);
				changeHintPanelAlpha(1f);
				// Pooled hints are kept only if their eStartLevel is at most the player's
				// LevelProgress count. Example: with 12 progress entries, a hint starting at level
				// 10 qualifies and one starting at level 15 does not.
				List<object> pooledHintIds = RYConfigManager.SharedInstance().GetPooledHintIds();
				List<int> poolHintIdsValidForCurrentLevel = new List<int>();
				int playerLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;
				if (pooledHintIds != null)
				{
					for (int i = 0; i < pooledHintIds.Count; i++)
					{
						int val = System.Convert.ToInt32(pooledHintIds[i]);
						int lvlObject = System.Convert.ToInt32(RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(val, HintsParam.eStartLevel));
						if (playerLevel >= lvlObject)
						{
							if (poolHintIdsValidForCurrentLevel != null)
								poolHintIdsValidForCurrentLevel.Add(val);
						}
					}
				}
				if (poolHintIdsValidForCurrentLevel != null && poolHintIdsValidForCurrentLevel.Count > 0)
				{
					int index = UnityEngine.Random.Range(0, poolHintIdsValidForCurrentLevel.Count);
					mHintIndex = System.Convert.ToInt32(poolHintIdsValidForCurrentLevel[index]);
				}
				if (mHintIndex != -1 && previousHint != -1 && previousHint == mHintIndex)
				{
					for (int i = 0; i < poolHintIdsValidForCurrentLevel.Count; i++)
					{
						int ha = System.Convert.ToInt32(poolHintIdsValidForCurrentLevel[i]);
						if (mHintIndex != ha)
						{
							mHintIndex = ha;
							break;
						}
					}

					if (poolHintIdsValidForCurrentLevel != null && poolHintIdsValidForCurrentLevel.Count == 1)
					{
						mHintIndex = System.Convert.ToInt32(poolHintIdsValidForCurrentLevel[0]);
					}
				}
				break;
			default:
				break;
		}
		// A hint is committed, and saved as last_hint, only if it has a description; otherwise
		// DisplayHintDetails falls back to the splash screen.
		if (mHintIndex != -1 && RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintIndex, HintsParam.eDescription) != null)
		{
			mHintSelectedForDisplay = mHintIndex;
			PlayerPrefs.SetInt("last_hint", mHintIndex);
		}
	}

	void changeHintPanelAlpha(float alpha)
	{
		mHintPanel.alpha = alpha;
	}
    #region HintUpdate
    /// <summary>
    /// Renders the hint chosen by CheckForHints. An id of -1, or a hint without a description,
    /// shows the splash screen instead. Every path saves the updated config with
    /// SaveUpdatedConfigToFile(false).
    /// </summary>
    void DisplayHintDetails()
    {
    	if (mHintSelectedForDisplay == -1)
    	{
    		mHintTemplate.gameObject.SetActive(false);
    		m_scrollController.ScrollTo(0, 0f);
    		mSplashScreen.gameObject.SetActive(true);
    		updateInGameBoosterPosition();
    		RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile(false);
    		return;
    	}
    	if (RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintSelectedForDisplay,HintsParam.eDescription) != null)
    	{
    		//set the description text info
    		object sval = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintSelectedForDisplay, HintsParam.eDescription);
    		string description = sval == null ? "Description Not Defined" : RYLocalizationManager.SharedInstance().getLocalizedString(sval.ToString());

    		// set chef or ingredient info
    		sval = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintSelectedForDisplay, HintsParam.eHintType);
    		// A missing hint type is treated as a plain hint, and eNone is turned into an image
    		// hint below.
    		HintType hintType = sval == null ? HintType.ePlainHint : (HintType)System.Convert.ToInt32(sval);
    		mHintTemplate.gameObject.SetActive(true);
    		mHintTemplate.mIngredientHintHolder.gameObject.SetActive(false);
    		mHintTemplate.mChefimage.gameObject.SetActive(false);
    		mHintTemplate.mBgHolder.gameObject.SetActive(false);

    		RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile(false);

    		if (hintType == HintType.eNone)
    			hintType = HintType.eImageHint;

    		// All three optional parts were switched off just above, so only the parts named here
    		// show. Image hints show the ingredient holder and background. Chef hints add the chef
    		// image. Plain hints show only the ingredient holder.
    		switch (hintType)
    		{
    			case HintType.eImageHint:
    				mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
    				mHintTemplate.mBgHolder.gameObject.SetActive(true);
    				break;
    			case HintType.eChefHint:
    				mHintTemplate.mChefimage.gameObject.SetActive(true);
    				mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
    				mHintTemplate.mBgHolder.gameObject.SetActive(true);
    				break;
    			case HintType.ePlainHint:
    				mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
    				break;
    			default:
    				break;
    		}

    		mHintTemplate.mDescriptionText.alpha = 1f;
    		mHintTemplate.mDescriptionText.gameObject.SetActive(true);
    		mHintTemplate.mDescriptionTextFx.gameObject.SetActive(false);
    		mHintTemplate.mDescriptionText.SetText(description);

    		// The bulb fades to 0 over 0.5 seconds after a 1 second delay, with 10 yoyo loops.
    		// That is five fade-out and fade-in pairs, about 5 seconds in all, ending at the
    		// starting alpha.
    		mHintTemplate.mBulbImageImage.DOFade(0f, .5f).SetEase(Ease.Linear).SetDelay(1f).SetLoops(10, LoopType.Yoyo);
    		changeHintPanelAlpha(1f);
    		// The current try-again flag is passed on so the template can react to it.
    		mHintTemplate.TryAgainClick(RYRemyExtraDataHolderManager.SharedInstance().IS_TRY_AGAIN_CLICK);

    	}
    	else
    	{
    		mHintTemplate.gameObject.SetActive(false);
    		m_scrollController.ScrollTo(0, 0f);
    		mSplashScreen.gameObject.SetActive(true);
    		updateInGameBoosterPosition();
    		RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile(false);
    	}
    }
#endregion
	#endregion

	/// <summary>
	/// Removes this screen's handlers from GameEventManager so a disabled screen no longer receives
	/// move, objective or cut-scene updates.
	/// </summary>
	void OnDisable()
	{
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnCloseSimpleDialogue;
		GameEventManager.Instance.UpdateRemainingMoves -= UpdateRemainingMoves;
		GameEventManager.Instance.UpdateObjectives -= UpdateObjectives;

		GameEventManager.Instance.ItemObjectivesUpdate -= UpdateItemObjectives;
		GameEventManager.Instance.CollectibleObjectivesUpdate -= UpdateCollectibleObjectives;
		GameEventManager.Instance.ChickenEggObjectiveUpdate -= UpdateChickenEggBlockerObjectives;
		GameEventManager.Instance.CounterBlockerObjectivesUpdate -= UpdateCounterBlockerObjectives;
		GameEventManager.Instance.StarsObjectivesUpdate -= UpdateStarsObjectives;

		GameEventManager.Instance.InitializeObjectives -= initializeObjectives;
		GameEventManager.Instance.EventCutSceneCompleate -= EventCutSceneCompleate;
	}



	/// <summary>
	/// Prompts at most one booster, and only when not paused and remaining moves are at or below
	/// the configured threshold. Order: re-prompt the given booster, else the single unlocked one,
	/// else the board heuristics below. With no boosters unlocked nothing happens.
	/// </summary>
	public void BoosterUsageHint(VirtualPurchaseItems prevHIghtedBooster = VirtualPurchaseItems.eNone)
	{
		if (m_isPaused)
			return;
		List<VirtualPurchaseItems> BoosterItemLists = new List<VirtualPurchaseItems>();
		BoosterItemLists.Add(VirtualPurchaseItems.eColorBomb);
		BoosterItemLists.Add(VirtualPurchaseItems.eSmasher);
		BoosterItemLists.Add(VirtualPurchaseItems.eSwapper);
		BoosterItemLists.Add(VirtualPurchaseItems.eMagicWand);
		RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;
		RYCell[,] CELL_HOLDER = grid.CELL_HOLDER;
		if (RYGamePlayer.SharedInstance().REMAINING_MOVES <= RYConfigManager.SharedInstance().GetNumberOfMovesToShowBoosterHighLight())
		{
			// A previously highlighted booster is prompted again without checking whether it is
			// unlocked. Any other value returns without a prompt.
			if (prevHIghtedBooster != VirtualPurchaseItems.eNone)
			{
				if (prevHIghtedBooster == VirtualPurchaseItems.eColorBomb)
				{
					animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
					return;
				}
				else if (prevHIghtedBooster == VirtualPurchaseItems.eSmasher)
				{
					animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
					return;
				}
				else if (prevHIghtedBooster == VirtualPurchaseItems.eSwapper)
				{
					animateBoosterUsagePrompt(VirtualPurchaseItems.eSwapper);
					return;
				}
				else if (prevHIghtedBooster == VirtualPurchaseItems.eMagicWand)
					animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
				return;
			}
			// Counts how many of the four listed boosters are unlocked; a count of one selects
			// that booster directly in list order.
			int iCount = 0;
			for (int i = 0; i < BoosterItemLists.Count; i++)
			{
				if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(BoosterItemLists[i]))
				{
					iCount++;
				}
			}
			if (iCount > 0)
			{
				if (iCount == 1)
				{
					if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
					{
						animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
						return;
					}
					else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
					{
						animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
						return;
					}
					else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
					{
						animateBoosterUsagePrompt(VirtualPurchaseItems.eSwapper);
						return;
					}
					else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand))
					{
						animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
						return;
					}
				}
				else
				{
					bool isBoosterShownAvailable = false;
					bool isSomethingWasStarted = false;
					// The smasher heuristic applies only if some ingredient goal still needs items
					// and its subtype is in kItemTypesIngredients.
					if (RYGamePlayer.SharedInstance().GOAL_DETAILS != null)
					{
						for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
						{
							GoalDetail goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
							if (goalDetails.GOAL_TYPE == GoalType.eIngredient
								  && goalDetails.COUNT > 0
								  && RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((Almevia.IngredientsType)goalDetails.SubType))
							{
								isBoosterShownAvailable = true;
								break;
							}
						}
					}
					if (isBoosterShownAvailable)
					{
						List<int> ingredientRowList = new List<int>();
						// Records the row of every ingredient cell, with repeats, then checks the
						// second-to-last and third-to-last rows. Example: with 9 rows, rows 7 or 6
						// trigger the smasher prompt.
						for (int i = 0; i < grid.TOTAL_ROWS; i++)
						{
							for (int j = 0; j < grid.TOTAL_COLUMNS; j++)
							{
								if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(CELL_HOLDER[i, j].CELL_INDEX))
								{
									ingredientRowList.Add(i);
								}
							}
						}
						if (ingredientRowList.Contains(grid.TOTAL_ROWS - 2) || ingredientRowList.Contains(grid.TOTAL_ROWS - 3))
						{
							
							isSomethingWasStarted = true;
							if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
							}
							else
								isSomethingWasStarted = false;
						}
					}
					// Counts breakable blockers with strength above zero; at least 5 are needed.
					// Example: 4 such blockers skips this rule.
					if (!isSomethingWasStarted)
					{
						int iBlockerCount = 0;
						for (int i = 0; i < grid.TOTAL_ROWS; i++)
						{
							for (int j = 0; j < grid.TOTAL_COLUMNS; j++)
							{
								if (CELL_HOLDER[i, j].CELL_TYPE == CellTypes.eBreakableBlocker)
								{
									if (CELL_HOLDER[i, j].BLOCKER_STRENGTH > 0)
										iBlockerCount++;
								}
							}
						}
						if (iBlockerCount > 4)
						{
							isSomethingWasStarted = true;
							if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
							}
							else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
							}
							else
							{
								isSomethingWasStarted = false;
							}
						}
					}
					if (!isSomethingWasStarted)
					{
						// The magic wand is prompted when the grid meets the configured maximum
						// match count and match length.
						if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand))
						{
							if (grid.IsBoardConditonMet(RYConfigManager.SharedInstance().GetMaximumMatchCountToShowBoosterHighLight(),
								RYConfigManager.SharedInstance().GetMaximumMatchLengthToShowBoosterHighLight()))
							{
								isSomethingWasStarted = true;
								if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand))
								{
									animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
								}
								else
								{
									isSomethingWasStarted = false;
								}
							}
							else
								isSomethingWasStarted = false;

						}
					}
					// Last rule: sums remaining counts of ingredient, collectible and blocker
					// goals. Example: counts 2 and 2 give 4, which exceeds 3, so the color bomb is
					// prompted if unlocked.
					if (!isSomethingWasStarted)
					{
						int activeGoal = 0;
						for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
						{
							GoalDetail goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
							if (goalDetails.GOAL_TYPE == GoalType.eIngredient
								  || goalDetails.GOAL_TYPE == GoalType.eCollectible
								  || goalDetails.GOAL_TYPE == GoalType.eBlockers)
							{
								activeGoal = activeGoal + goalDetails.COUNT;
							}
						}
						if (activeGoal > 3 && RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
						{
							isSomethingWasStarted = true;
							animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
						}
					}

				}
			}
		}
	}

    #region UpdateAlpha Function
    /// <summary>
    /// Fades the left, center and right panels to the same alpha over 0.5 seconds.
    /// </summary>
    public void UpdateAlpha(float inAlpha)
    {
		mLeftPanel.DOFade(inAlpha, 0.5f);
		mCenterPanel.DOFade(inAlpha, 0.5f);
		mRightPanel.DOFade(inAlpha, 0.5f);
	}
    #endregion
}
