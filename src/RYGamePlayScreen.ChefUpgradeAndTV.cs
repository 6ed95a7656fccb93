/*
 * Drives the in-game chef upgrade button, a few text and panel effects, the cutscene TV open/close
 * and caption sequence, the level loading steps and the booster intro. The upgrade button's
 * visibility comes from several flags kept on this screen: the pause/resume flag, the force flag,
 * the booster-usage flag and the tutorial tap flag. During tutorials 401 and 403 the button is
 * moved under the tutorial layer. SaveChefUpgradeButtonTutorialInfo must run before that move so
 * that OnclickUpgradeChefButton can put it back. ExecuteCompleted splits loading into single-frame
 * steps, raising mLoadProgress from 0.05 to 1.0, then pads the load to a configured minimum time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using TextFx;

public partial class RYGamePlayScreen : RYUserInterface
{	
	/// <summary>
	/// Marked Serializable so Unity can store and edit instances of this rect and image pair as
	/// fields in the inspector.
	/// </summary>
	[Serializable]
	public class TVBorderData
	{
		public RectTransform mRect;
		public Image mImage;
	}

    #region Public static variables and propeties

    /// <summary>
    /// Finds the local player's position in the friends leaderboard and stores it in
    /// USER_PREV_INDEX, or leaves int.MaxValue when it can't be found.
    /// </summary>
    void FetchLeaderboardForFriendsBeat()
    {
        bool loggedin = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;

		// The reset happens before the request, so a failed request, a logged-out user or a
		// missing entry leaves int.MaxValue rather than an old index.
		RYGamePlayer.SharedInstance().USER_PREV_INDEX=int.MaxValue;

        if (loggedin)
        {
            FacebookUserDetails fbUser = RYFacebookManager.SharedInstance().CurrentUser;
            if (fbUser != null)
            {
                // The callback sets the index when the request completes, which can be after this
                // method has returned.
                RYSocialItemManager.SharedInstance().GetUserLeaderboard(delegate(bool response, List<RYLeaderboardFriendInfo> friendInfo)
                {
                    if (response)
                    {
                        for (int i = 0; i < friendInfo.Count; i++)
                        {
                            // Entries are matched by Facebook id, and the loop stops at the first
                            // match. If the player is the third entry, USER_PREV_INDEX becomes 2.
                            if (fbUser.mFbID.Equals(friendInfo[i].GetFbId))
                            {
								RYGamePlayer.SharedInstance().USER_PREV_INDEX=i;
                                break;
                            }
                        }
                    }
                });
            }
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Checks if there was new dish cooked and then resets the boolean after this API is called.
    /// </summary>
    public Boolean NewDishCooked()
    {
        // The flag is read and cleared only while the journal is enabled and can be shown.
        // Otherwise NEW_DISH_COOKED stays set for a later call.
        Boolean newDishCooked = false;
        if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
            if (RYJournalManager.SharedInstance().NEW_DISH_COOKED)
            {
                newDishCooked = true;
                RYJournalManager.SharedInstance().NEW_DISH_COOKED = false;
            }

        return newDishCooked;
    }

    public void PlayNewDishAnimation()
    {
        m_NewDishCookedText.gameObject.SetActive(true);
        // Resetting before playing makes a repeated call start the text effect from the beginning
        // instead of continuing it.
        m_NewDishCookedText.AnimationManager.ResetAnimation();
        m_NewDishCookedText.AnimationManager.PlayAnimation();
    }

    public void DisplayShuffleTextEffect()
    {
        m_ShuffleTextEffect.gameObject.SetActive(true);
        m_ShuffleTextEffect.AnimationManager.ResetAnimation();
        m_ShuffleTextEffect.AnimationManager.PlayAnimation();
    }

    public void PauseResumTutorialUpgradeChefButton(Boolean shouldShow = false)
    {
        // When this is false, EnableUpgradeChefButton keeps the button hidden unless the call
        // forces it. The default argument is false.
        m_chefEvlBtnFromPauseToResume= shouldShow;
    }

    ///<remarks>Changes done for moves panel design change</remarks>
    public void EnableUpgradeChefButton(Boolean isActive, Boolean isForcedEnabled = false)
    {     
        // On iPhone X the button is moved up by 57 at the start. In the normal-screen branch the
        // final position is then chosen again from whether the button ended up active.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_chefUpgradeButton.transform.localPosition = new Vector3(0, 57, 0);
        }

        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // The button is allowed only from the configured level on. With a threshold of 10,
            // level 12 is valid and level 8 is not.
            Boolean isCurrentLevelValid = (RYConfigManager.SharedInstance().GetChefUpgradeIngameButtonLevel() <= RYGamePlayer.SharedInstance().CURRENT_LEVEL);

            // The button is hidden if the player has made a move, if the level is below the
            // threshold or if the pause/resume flag is off. Otherwise it follows isActive.
            if (RYGamePlayer.SharedInstance().USER_MADE_MOVE || !isCurrentLevelValid || !m_chefEvlBtnFromPauseToResume)
                m_chefUpgradeButton.SetActive(false);
            else
                m_chefUpgradeButton.SetActive(isActive);

            // A forced call overrides the hide decision above and records m_isEnabledByForce, so
            // isActive applies even after a move.
            if (isForcedEnabled)
            {
                m_isEnabledByForce = true;
                m_chefUpgradeButton.SetActive(isActive);
            }
			
            // The offset is applied only while the button is visible in the hierarchy. When it is
            // hidden the button goes back to the origin.
            if (RYUtilities.IsDeviceIPhoneX())
            {
                // Adding value of 57 to fix moves panel items overlap
                if (m_chefUpgradeButton.activeInHierarchy)
                {
					m_chefUpgradeButton.transform.localPosition = new Vector3 (0, 57, 0);
                }
                else
                    m_chefUpgradeButton.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Special event screens skip the level threshold by fixing isCurrentLevelValid to
            // true, but they still apply the move and pause/resume checks.
            if (RYUtilities.IsDeviceIPhoneX()) {
                m_chefUpgradeButton.transform.localPosition = new Vector3 (0, 0, 0);
            }
            Boolean isCurrentLevelValid = true;

			if (RYGamePlayer.SharedInstance().USER_MADE_MOVE || !isCurrentLevelValid||!m_chefEvlBtnFromPauseToResume)
                m_chefUpgradeButton.SetActive(false);
            else
                m_chefUpgradeButton.SetActive(isActive);

            if (isForcedEnabled)
            {
                m_isEnabledByForce = true;
                m_chefUpgradeButton.SetActive(isActive);
            }

            // Fixed-hero events hide the button last, so even a forced enable has no effect in
            // them.
            Int32 eventType = Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
            if (eventType == (Int32)SpecialEventType.eFixedHero)
                m_chefUpgradeButton.SetActive(false);
        }
    }

    public void DisableChefUpgradeButtonOnBoosterUsage()
    {
        // The flag is set only if this call actually hid the button, so
        // EnableChefUpgradeButtonOnBoosterUsage re-shows only a button that a booster hid.
        if (m_chefUpgradeButton.activeSelf)
        {
            mChefUpgradeBtnDisabledForBoosterUsage = true;
            m_chefUpgradeButton.SetActive(false);
        }
    }

    public void EnableChefUpgradeButtonOnBoosterUsage()
    {
        if (mChefUpgradeBtnDisabledForBoosterUsage)
        {
            mChefUpgradeBtnDisabledForBoosterUsage = false;
            m_chefUpgradeButton.SetActive(true);
        }
    }

    //used for chef upgrade tutorial
    public void SaveChefUpgradeButtonTutorialInfo()
    {
        // Stores the original place in the hierarchy. SetUpChefUpgradeButtonTut moves the button
        // away, and OnclickUpgradeChefButton uses these values to restore it.
        m_chefUpgradeButtonParent = m_chefUpgradeButton.transform.parent;
        m_chefUpgradeButtonSiblingIndex = m_chefUpgradeButton.transform.GetSiblingIndex();
    }

    //grid manager calls this to block tapping the chef upgrade screen during the tutorial after the upgrade through it is done
    public void UpgradeButtonCanTakeTap(Boolean canTakeTap)
    {
        m_canUpgradeBtnTakeTap = canTakeTap;
    }

    /// <remarks>
    /// Changed as part of generic pause game/resume game popup
    /// </remarks>
    public void OnclickUpgradeChefButton()
    {
        // In tutorial levels, taps are ignored while the grid manager has blocked them through
        // UpgradeButtonCanTakeTap.
        if (RYGridConfigManger.Instance().LevelHasTutorial() && !m_canUpgradeBtnTakeTap)
            return;

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            // For tutorials 401 and 403, a tap completes the tutorial, restores the button's
            // parent and sibling index, and returns the grid to play before the team selection
            // opens.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 401
                || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 403)
            {
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                m_chefUpgradeButton.transform.SetParent(m_chefUpgradeButtonParent);
                m_chefUpgradeButton.transform.SetSiblingIndex(m_chefUpgradeButtonSiblingIndex);
                RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
            }
        }

        // The grid is marked busy before the team selection interface is shown.
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = true;
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionInGameplay, null);
    }

    public void SetUpChefUpgradeButtonTut()
    {

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 401
                || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 403)
            {
                // The button is reparented under the tutorial root. The restore depends on
                // SaveChefUpgradeButtonTutorialInfo having run first.
                m_chefUpgradeButton.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
            }
        }
    }

    /// <summary>
    /// Returns the chefs unlocked up to the current level when the level supports the tutorial chef
    /// check and that list has fewer than 6 entries. For example, 4 such chefs are returned as they
    /// are. In every other case it returns a copy of the player's current chef list.
    /// </summary>
    List<Int32> GetListOfValidChefs()
    {
        List<Int32> validCharacterList = new List<int>();

        List<Int32> currentLevelChefList = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        Boolean isCurrentLevelCheckSupported = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();

        // This is a new list, so changes a caller makes to the returned copy do not alter
        // CurrentChefList.
        List<Int32> chefCharacterList = new List<Int32>(RYGamePlayer.SharedInstance().CurrentChefList);
        if (chefCharacterList != null)
        {
            for (int i = 0; i < chefCharacterList.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefCharacterList[i]))
                    validCharacterList.Add(chefCharacterList[i]);
            }
        }

        if (isCurrentLevelCheckSupported && currentLevelChefList != null && currentLevelChefList.Count < 6)
            validCharacterList = currentLevelChefList;
        else
            validCharacterList = chefCharacterList;


        return validCharacterList;
    }

    public void DisableSkipText()
    {
        m_lvlCmpltAlertScreen.DisableSkipText();
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Loads the magic wand tutorial.
    /// </summary>
    /// <returns>The magic wand tutorial.</returns>
    public IEnumerator DisplayMagicWandTutForOldUsers()
    {
        // Keeps isInitialWaiting true for 11.5 seconds after the coroutine starts, then clears it.
        isInitialWaiting = true;
        yield return new WaitForSeconds(11.5f);
        isInitialWaiting = false;
    }

    /// <summary>
    /// Coroutine to delay until the initial goal animaton is completed
    /// </summary>
    /// <returns>The the Initial goal execution delay.</returns>
    /// <param name="targetObj">Target Object</param>
    /// <param name="tickImageObject">Tick image object</param>
    IEnumerator GoalExecutionDelay(GameObject targetObj, GameObject tickImageObject)
    {
        
        // iTween.ScaleFrom animates from the given scale back to the current one, so the scale is
        // set to 1 first. The goal icon shrinks from 1.7 to 1 over 0.1s, and the tick shrinks from
        // 2.0 to 1 over 2s with the completion sound.
        yield return delayTimeForGoal;
        targetObj.transform.localScale = new Vector3(1, 1, 1);
        Hashtable goalAnimationsetup = new Hashtable();
        goalAnimationsetup["time"] = 0.1f;
        goalAnimationsetup["easetype"] = iTween.EaseType.linear;
        goalAnimationsetup["x"] = 1.7f;
        goalAnimationsetup["y"] = 1.7f;
        iTween.ScaleFrom(targetObj, goalAnimationsetup);
        if (tickImageObject != null)
        {
            tickImageObject.transform.localScale = new Vector3(1, 1, 1);
            Hashtable completeGoalAnimationsetup = new Hashtable();
            tickImageObject.SetActive(true);
            completeGoalAnimationsetup["time"] = 2.0f;
            completeGoalAnimationsetup["easetype"] = iTween.EaseType.linear;
            completeGoalAnimationsetup["x"] = 2.0f;
            completeGoalAnimationsetup["y"] = 2.0f;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_complete_01, false, 0,1,1);
            iTween.ScaleFrom(tickImageObject, completeGoalAnimationsetup);
           
        }
    }

    /// <summary>
    /// Coroutine to delay the execution of moves panel warning animation
    /// </summary>
    /// <returns>Delay time between the movest countdown</returns>
    IEnumerator MovesPanelExecutionDelay()
    {
        yield return new WaitForSeconds(0.2f);
        // After a 0.2s pause, the moves panel scroll view moves to item 2 over 0.6s.
        m_scrollController.ScrollTo(2, 0.6f);
	}

    IEnumerator ShowBoosterUsageWhitePanel(GameObject obj)
    {
        // Waits one frame before showing the white panel at the position of the given object.
        yield return null;
        mBoosterUsageWhitePanel.gameObject.SetActive(true);
        mBoosterUsageWhitePanel.transform.position = obj.transform.position;
    }

    IEnumerator TVOpenClose()
    {
		
        // With the TV on, the sprites step through 0, 1 and 2 at 0.2s each, since tvOnDelay is 0.2
        // when it is used. Then 14 vertical flips at 0.02s each (0.28s) make the flicker before
        // the cutscene starts and the TV image is hidden.
        if (m_shouldShowTV)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_tv_start_end);
            float tvOnDelay = 0.5f;
            m_TvOnOffImage.sprite = m_TvOnOffSprites[0];
            tvOnDelay = 0.2f;
            yield return new WaitForSeconds(tvOnDelay);
            m_TvOnOffImage.sprite = m_TvOnOffSprites[1];
			yield return new WaitForSeconds(tvOnDelay);
			m_TvOnOffImage.sprite = m_TvOnOffSprites[2];
            //preparing for custcene animation
            float speed = 1f;
            for (int i = 0; i < 14; i++)
            {
                m_TvOnOffImage.transform.localScale = new Vector3(1, speed, 1);
                speed = -speed;
                yield return new WaitForSeconds(0.02f);
            }
            // The cutscene is started one 0.02s step before playCutScene is called, in both
            // branches.
            m_lvlCmpltAlertScreen.StartCutSceneAnimation(cutSceneType);
			yield return new WaitForSeconds(0.02f);
            m_TvOnOffImage.gameObject.SetActive(false);
            playCutScene();
            yield return null;
        }
        else
        {
            m_lvlCmpltAlertScreen.StartCutSceneAnimation(cutSceneType);
			yield return new WaitForSeconds(0.02f);
           	playCutScene();
        }
    }

    /// <summary>
    /// Shows each cutscene caption line in turn, fading it in and out. ShowSkipButton is invoked 3s
    /// after the coroutine starts.
    /// </summary>
    IEnumerator TextAnimation()
    {
        Invoke("ShowSkipButton", 3);
        m_CutSceneTextFx.gameObject.SetActive(true);
        float fadeTime = 0.8f;
        float fadeOutStartTime = 1.5f;
        cutSceneTextPrevPos = new Vector3(0, -2.9f, 90);
        yield return new WaitForSeconds(1.8f);
        int noOfLines = totalCutsceneLines.Length;
        // Scripts with fewer than 3 lines use slower timing. Each line fades in over 1.8s and
        // starts fading out after 2.5s, with 4.1s between lines instead of 2.1s.
        if (noOfLines < 3)
        {
            fadeTime = 1.8f;
            fadeOutStartTime = 2.5f;
        }
        for (int i = 0; i < noOfLines; i++)
        {
            // Each line sits 0.4 units below the previous one: the first at y -3.3, the second at
            // -3.7.
            m_CutSceneTextFx.transform.position = new Vector3(cutSceneTextPrevPos.x, cutSceneTextPrevPos.y - (i + 1) * 0.4f, cutSceneTextPrevPos.z);
            m_CutSceneTextFx.text = totalCutsceneLines[i];
            m_CutSceneTextFx.DOFade(1, fadeTime);
            // Only the last line of the ginger-man cutscene stays an extra second before its
            // fade-out starts.
            if (cutSceneType == CutSceneType.eCutScene_GingiMan && (i == noOfLines - 1)) //for ginger man comic last line dispaly for more time
                fadeOutStartTime = fadeOutStartTime + 1;
            m_CutSceneTextFx.DOFade(0, fadeTime).SetDelay(fadeOutStartTime);
            // Each step waits for the fade-in plus the fade-out plus 0.5s. With the default 0.8s
            // fade that is 2.1s.
            float delt = fadeTime * 2 + 0.5f;
            yield return new WaitForSeconds(delt);
        }
        yield return null;
    }
    #endregion

    IEnumerator TVOnOff()
    {
        // Shows TV on off and characters in background
        if (m_shouldShowTV)
        {
            // Closes the cutscene. With the TV shown, it waits 0.25s and makes 6 flips of 0.02s,
            // then closes the curtain. It then holds sprite 1 for 0.1s before hiding the image.
            // Without the TV it waits 1s before closing the curtain. Both paths then restore the
            // scroll view alpha and the moves panel.
            yield return new WaitForSeconds(0.25f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_tv_start_end);
            m_TvOnOffImage.sprite = m_TvOnOffSprites[2];
            m_TvOnOffImage.gameObject.SetActive(true);
            //preparing for custcene animation
            float speed = 1f;
            for (int i = 0; i < 6; i++)
            {
                m_TvOnOffImage.transform.localScale = new Vector3(1, speed, 1);
                speed = -speed;
                yield return new WaitForSeconds(0.02f);
            }
            curtainClosed();
            //altering images
            m_TvOnOffImage.sprite = m_TvOnOffSprites[1];
            yield return new WaitForSeconds(0.1f);
            m_TvOnOffImage.gameObject.SetActive(false);
            ResetCutScenePos();
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1f);
            curtainClosed();
            yield return new WaitForSeconds(0.1f);
            ResetCutScenePos();
        }
        m_scrollView.gameObject.GetComponent<CanvasGroup>().alpha = 1;
        setMovesPanleVisibility(true);
    }
    IEnumerator ExecuteCompleted()
    {
		
        // Each yield below spreads a heavy step over its own frame. totalTime adds up the frame
        // times to measure how long loading took.
        mAssetDownloadComplete = true;
        yield return null;

        totalTime += Time.deltaTime;
        mLoadProgress = 0.05f;
        // The comic strip bundles and unused resources are freed before the grid is built and
        // objects are pooled.
        RYAssetBundleManager.SharedInstance().UnloadAllComicStripAssetBundles();
        Resources.UnloadUnusedAssets();
        yield return null;

        totalTime += Time.deltaTime;
        mLoadProgress = 0.1f;

        RYGameSceneManager.SharedInstance().mGridManager.StartGrid(false);
        RYGameSceneManager.SharedInstance().mGridManager.createGridBackGround(false);
        yield return null;
        totalTime += Time.deltaTime;

        mLoadProgress = 0.3f;
        RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
        LoadChefSpineAsset();
        // The old pool is cleared in this frame and filled again in the next one.
        RYGameSceneManager.SharedInstance().clearPoolObjects();
        yield return null;

        totalTime += Time.deltaTime;
        RYGameSceneManager.SharedInstance().poolObjects();
        mLoadProgress = 0.5f;
        yield return null;

        totalTime += Time.deltaTime;
        RYGameSceneManager.SharedInstance().StartGame(false);
        HidePauseMenu(false);
        mLoadProgress = 0.8f;
        yield return null;

        totalTime += Time.deltaTime;
        RYCellDisplayManager.SharedInstance().loadsAssetsSmartly();
        mLoadProgress = 1.0f;
        yield return null;

        totalTime += Time.deltaTime;
        HintStatus hintStatus = RYGridConfigManger.Instance().GetLevelHintstatus();
        int delayTime = RYConfigManager.SharedInstance().getLoadingDelay(hintStatus, isFromTryAgain);
        mCurrentAssetBundleProgress = 110.01f;
        mDisplayProgressSpeed = 3.0f;
        // The loading screen stays up for at least the configured delay. With a delay of 3 and
        // 0.4s already spent, it waits 2.6s more.
        if (totalTime < delayTime)
        {
            float remainingTime = delayTime - totalTime;
			remainingTime = remainingTime >= 0 ? remainingTime : 0; 
            yield return new WaitForSeconds(remainingTime);
        }
        //hide the hint temaplate in the loading screen
        mHintTemplate.gameObject.SetActive(false);

        updateInGameBoosterPosition();
        mSplashScreen.gameObject.SetActive(false);
        // totalTime is reset so the next load measures from zero.
        totalTime = 0;
        RYGameSceneManager.SharedInstance().DisplayGoalPanel();

        RYGameSceneManager.SharedInstance().StartPlay();

		m_scrollController.ScrollTo(0,0);

		// The booster intro plays only when more than 3 in-game boosters are unlocked.
		if(m_unlockedInGameBoosterIds.Count>3)
		{
			StartCoroutine(animateBoosters());
		}
    }

    /// <summary>
    /// a Co-Routine to animate boosters
    /// </summary>
    /// <returns>The boosters.</returns>
    IEnumerator animateBoosters()
    {
		// One WaitForSeconds is reused for every step. Running tweens on the booster transforms
		// are killed first, so a repeated start does not fight an earlier animation.
		WaitForSeconds boosterDelay = new WaitForSeconds (0.15f);

		for (int i = 0; i < uiRefForAnim.Count; i++) {
            DOTween.Kill(uiRefForAnim[i].gameObject.transform,false);
		}

		for (int i = 0; i < uiRefForAnim.Count; i++) {

			// The first three boosters snap to full scale. Each later booster waits 0.15s and then
			// scales up elastically over 0.8s, so with five boosters the fourth starts at 0.15s
			// and the fifth at 0.30s.
			if (i > 2) {
				yield return boosterDelay;
                uiRefForAnim[i].gameObject.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic);
			} else
				uiRefForAnim [i].gameObject.transform.localScale = Vector3.one;

		}
    }

}
