/*
 * Runs the end-game pop-up shown when a player asks to leave a level, offering Play On, End Game
 * and, when the player qualifies, a gold bar paid Skip Level. The entry hook closes tutorials and
 * calls InitializeScreen, which localizes texts, picks the warning and heart icons, tweens the
 * buttons in and lays the panel out for a special event or for the skip button state. Play On and
 * the back button close the pop-up and resume the timer and grid. End Game deducts energy when a
 * move was made, then OnGiveUpClicked resets the scene and opens the level map or special event
 * screen. Skip Level spends gold bars and completes the level, or opens the gold bar shop when the
 * balance is short.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Almevia;
using TMPro;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine.UI;

    public class RYUIScreenEndGame : RYUserInterface
    {
        [SerializeField]
        private TextMeshProUGUI mSkipButtonText;
        [SerializeField]
        private RectTransform m_buttonPlayOn;
        [SerializeField]
        private RectTransform m_BGPanel;
        [SerializeField]
        private RectTransform m_buttonEndgame;
        [SerializeField]
        private RYSpineUIBOB m_rySpineUIBOB;
        [SerializeField]
        private GameObject m_brokenHeart;
        [SerializeField]
        private TextMeshProUGUI m_levelNumber;
        [SerializeField]
        private TextMeshProUGUI m_LevelSkipAmountText;
        [SerializeField]
        private Button mSkipLevelButton;
        [SerializeField]
        private Button mPlayOnButton;
        [SerializeField]
        private Button mEndGameButton;
        [SerializeField]
        private GameObject mTitlePanel;
        [SerializeField]
        private Button mDescriptionPanel;
        [SerializeField]
        private Image mSkipLevelButtonDisableImage;
        [SerializeField]
        private Material m_grayScaleMaterial;
        [SerializeField]
        private Image m_titlePanelImage;
        [SerializeField]
        private Image m_BGPanelImage;
        [SerializeField]
        private GameObject mEventHealth;
        [SerializeField]
        private GameObject mContextObj;
        [SerializeField]
        private RectTransform mParentObj;
        [SerializeField]
        private TextMeshProUGUI m_WarningText;
        [SerializeField]
        private Image m_specialEventContextImage;

        [Header("Localization_Text")]
        [SerializeField]
        private TextMeshProUGUI m_titleText;
        [SerializeField]
        private TextMeshProUGUI m_titleText1;
        [SerializeField]
        private TextMeshProUGUI m_descriptionText;
        [SerializeField]
        private TextMeshProUGUI m_playOnText;
        [SerializeField]
        private TextMeshProUGUI m_endGameText;
        [SerializeField]
        private GameObject mSplashImage;
        [SerializeField]
        private RectTransform mNewSplahLoadingTextObject;

        /// <summary>
        /// Read once per entry in InitializeScreen; it decides both whether the broken heart shows
        /// and whether End Game deducts regular energy.
        /// </summary>
        private bool m_isUnlimitedLives;
        private CanvasGroup mCanvasGroup;
        /// <summary>
        /// Blocks OnClickPlayOn, and so the back button, once End Game has been pressed; cleared on
        /// every entry.
        /// </summary>
        private bool isEndGameClicked = false;

        #region INITIALISE ENDGAME SCREEN
        /// <summary>
        /// ScaleItemsToZero runs before AnimatePopUp so the buttons grow from zero on each entry,
        /// and SetUIElements runs last to decide skip visibility and final layout.
        /// </summary>
        private void InitializeScreen()
        {
            // On iPhone X class devices the loading text object is shifted by setting both offsets
            // to y 145.
            if (RYUtilities.IsDeviceIPhoneX())
            {
               mNewSplahLoadingTextObject.offsetMax = new Vector2(0.0f, 145.0f);
               mNewSplahLoadingTextObject.offsetMin = new Vector2 (0.0f, 145.0f);
            }
            isEndGameClicked = false;
            RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
            m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite();
            m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite();
            mSplashImage.SetActive(false);
            mCanvasGroup = this.GetComponent<CanvasGroup>();
            // Alpha is forced back to fully visible on each entry.
            mCanvasGroup.alpha = 1;

            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("end_game");
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("end_game");
            m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("do_u_want_to_end");
            m_playOnText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_on");
            m_endGameText.text = RYLocalizationManager.SharedInstance().getLocalizedString("end_game");

            m_WarningText.text = string.Empty;

            // Outside special events the warning stays empty. Inside one, "event_end_game_alert"
            // is used only when the player has moved, has at least one saved level and the event
            // resets the level on fail; otherwise the warning repeats "do_u_want_to_end". The
            // eResetLevelOnFail value is unboxed with a bool cast, so it must be stored as a
            // boolean.
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                string loc_str_progress_will_be_lost = "do_u_want_to_end";
                if (RYGamePlayer.SharedInstance().USER_MADE_MOVE &&
                    RYUserConfigManager.SharedInstance().LevelProgress.Count > 0 &&
                    (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail))
                {
                    loc_str_progress_will_be_lost = "event_end_game_alert";
                }
                m_WarningText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loc_str_progress_will_be_lost);
            }

            m_isUnlimitedLives = RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled();

            ScaleItemsToZero();
            AnimatePopUp();


            #region HEALTH IMAGE
            m_brokenHeart.SetActive(false);
            mEventHealth.SetActive(false);
            // Hearts show only when a move was made and the level costs energy; a level needing 0
            // energy shows neither icon, even after moves.
            if (RYGamePlayer.SharedInstance().USER_MADE_MOVE && RYGridConfigManger.Instance().getRequiredEnergyCount() > 0)//check if level required energy.
            {
                if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    // The event's heart type picks the icon: the special event heart shows
                    // mEventHealth, and any other type shows the broken heart unless unlimited
                    // lives are on.
                    HeartType _heartType = (HeartType)System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

                    if ((HeartType)_heartType == HeartType.eSpecialEventHeart)
                    {
                        mEventHealth.SetActive(true);
                    }
                    else
                    {
                        if (!m_isUnlimitedLives)
                        {
                            //Active only when unlimited live disabled.
                            m_brokenHeart.SetActive(true);
                        }
                    }
                }
                else
                {
                    // In normal play the broken heart shows unless unlimited lives are active, and
                    // the event heart stays off.
                    m_brokenHeart.SetActive(true);
                    mEventHealth.SetActive(false);

                    if (m_isUnlimitedLives)
                    {
                        m_brokenHeart.SetActive(false);
                    }
                }
            }
            #endregion

            m_levelNumber.text = string.Empty;

            SetUIElements();
        }
        #endregion

        #region SetUIElements
        /// <summary>
        /// Special events use a fixed tall layout with an 866 by 1300 panel, the context image
        /// visible and no skip button or description panel; other screens defer to the skip
        /// eligibility check.
        /// </summary>
        private void SetUIElements()
        {
            //special event
            if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                mContextObj.SetActive(true);

                mDescriptionPanel.gameObject.SetActive(false);
                mParentObj.localPosition = new Vector3(0, 125f, 0);
                m_BGPanel.localPosition = new Vector3(0, -130f, 0);
                m_BGPanel.sizeDelta = new Vector2(866f,1300f);
                m_buttonPlayOn.localPosition = new Vector3(0, -420f, 0);
                m_buttonEndgame.localPosition = new Vector3(0, -610, 0);
                m_levelNumber.transform.localPosition = new Vector3(0, -900f, 0);
                m_titlePanelImage.transform.localPosition = new Vector3(0, 435f, 0);
                mSkipLevelButton.gameObject.SetActive(false);
            }
            else
            {
                SetUpSkipButtonStates();
            }
        }
        #endregion

        #region Toggle Skip Properties
        /// <summary>
        /// Shows or hides the skip button and applies the matching layout. The disable image gets
        /// the grayscale material when skip is off and no material, meaning the default UI
        /// material, when it is on.
        /// </summary>
        private void ToggleSkipProperties(bool inStatus)
        {
            if(!inStatus)
            {
                //  disable
                mSkipLevelButton.gameObject.SetActive(inStatus);
                SetEndGameScreenWithoutSkip();
            }
            else
            {
                mSkipLevelButton.gameObject.SetActive(inStatus);
                SetEndGameScreenWithSkip();
            }

            mSkipLevelButtonDisableImage.material = (!inStatus) ? m_grayScaleMaterial : null;
        }
        /// <summary>
        /// Compared with the layout without skip, the panel is 200 taller (1110 against 910) and
        /// Play On and End Game sit 80 higher (40 against -40, -150 against -230), leaving room for
        /// the skip button.
        /// </summary>
        private void SetEndGameScreenWithSkip()
        {
            mContextObj.SetActive(false);
            mDescriptionPanel.gameObject.SetActive(true);
            mParentObj.localPosition = new Vector3(0, -75f, 0);
            m_BGPanel.localPosition = new Vector3(0, 50f, 0);
            m_BGPanel.sizeDelta = new Vector2(866f,1110f);
            m_buttonPlayOn.localPosition = new Vector3(0, 40f, 0);
            m_buttonEndgame.localPosition = new Vector3(0, -150f, 0);
            m_levelNumber.transform.localPosition = new Vector3(0, -650f, 0);
        }
        private void SetEndGameScreenWithoutSkip()
        {
            mContextObj.SetActive(false);
            mDescriptionPanel.gameObject.SetActive(true);
            mParentObj.localPosition = new Vector3(0, -75f, 0);
            m_BGPanel.localPosition = new Vector3(0, 50f, 0);
            m_BGPanel.sizeDelta = new Vector2(866f,910f);
            m_buttonPlayOn.localPosition = new Vector3(0, -40f, 0);
            m_buttonEndgame.localPosition = new Vector3(0, -230f, 0);
            m_levelNumber.transform.localPosition = new Vector3(0, -650f, 0);
            m_titlePanelImage.transform.localPosition = new Vector3(0, 435f, 0);
            mDescriptionPanel.transform.localPosition = new Vector3(0, 181f, 0);
        }
        #endregion

        #region Set Skip Button Properties
        /// <summary>
        /// Skip is offered only when all of these hold: the level has no tutorial, skip is enabled
        /// in config, the user has at least one in-app purchase, the derived user level reaches the
        /// required level, the level has zero replays and failed attempts reach the configured
        /// threshold. For example, with 9 saved levels the user level is 10, so a required level of
        /// 10 passes.
        /// </summary>
        private void SetUpSkipButtonStates()
        {
            bool _isConfigured = RYConfigManager.SharedInstance().checkSkipButtonRequired() && RYUserConfigManager.SharedInstance().GetIAPCount() > 0;
            int _requiredLevel = RYConfigManager.SharedInstance().getSkipButtonRequiredLevel();
            int _userLevelProgress = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1; // adding + 1 because we store the previous level 
            int _currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            int _replayCount = RYUserConfigManager.SharedInstance().getReplayCount(_currentLevel);
            int _failedAttemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(_currentLevel);
            int _rquiredFailedAttemptCount = RYConfigManager.SharedInstance().FailedAttemptsForSkipLevelOption();

            if (!RYGridConfigManger.Instance().LevelHasTutorial() && _isConfigured && _userLevelProgress >= _requiredLevel && _replayCount == 0 && _failedAttemptCount >= _rquiredFailedAttemptCount)
            {
                // check for level skip parameters
                int _skipLevelAmount = RYConfigManager.SharedInstance().getLevelSkipAmount();
                // The cost shown here is the same getLevelSkipAmount value charged in
                // OnClickSkipLevelButton.
                m_LevelSkipAmountText.text = _skipLevelAmount.ToString();
                mSkipButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip_level");

                // Make The skip button activated.
                ToggleSkipProperties(true);
            }
            else
            {
                // Make The skip button de-activated.
                ToggleSkipProperties(false);
            }
        }
        #endregion

        #region ScaleItemsToZero
        /// <summary>
        /// Resets the three buttons to zero scale so AnimatePopUp can grow them from nothing each
        /// time the screen opens.
        /// </summary>
        private void ScaleItemsToZero()
        {
            m_buttonPlayOn.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            m_buttonEndgame.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            mSkipLevelButton.transform.localScale = Vector3.zero;
        }
        #endregion

        #region AnimatePopup Screen
        private void AnimatePopUp()
        {
            if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                // A 2D event loads its icon from the Halloween event bundle and every other event
                // type from the special event bundle. The texture becomes a sprite covering its
                // full size with a centered pivot, and the BOB character is hidden.
                SpecialEventType _evtType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
                RemyAssetBundleType _bundleType = RemyAssetBundleType.eSpecialEventAssetBundle;
                if(_evtType == SpecialEventType.e2D_Event)
                {
                    _bundleType = RemyAssetBundleType.eHalloweenEventAssetBundle;
                }
                var _icon = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(_bundleType, "level_end_game_icon") as Texture2D;
                m_specialEventContextImage.sprite = Sprite.Create(_icon, new Rect(0.0f, 0.0f, _icon.width, _icon.height), new Vector2(0.5f, 0.5f));

                m_rySpineUIBOB.gameObject.SetActive(false);
            }
            else
            {
                // In normal play the BOB character is set up, shown and played with its "sad"
                // animation.
                m_rySpineUIBOB.AssignUIBOBProperties();
                m_rySpineUIBOB.gameObject.SetActive(true);
                m_rySpineUIBOB.PlayUIBOBAnimation("sad");
            }

            // Each button grows to full size over 0.2 seconds, starting at 0.2, 0.3 and 0.4
            // seconds, for a staggered pop with OutBack overshoot. The skip button is tweened even
            // when SetUIElements hides it.
            m_buttonPlayOn.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetEase(Ease.OutBack);
            m_buttonEndgame.DOScale(Vector3.one, 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
            mSkipLevelButton.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.4f).SetEase(Ease.OutBack);
        }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Tutorials are closed before the screen is built, and OnClickPlayOn reactivates them if a
        /// tutorial is still current.
        /// </summary>
        public override void OnDialogueEntryAnimationStarted()
        {
            RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
            InitializeScreen();
            base.OnDialogueEntryAnimationStarted();
        }

        #endregion

        #region ONGOTUPCLICKED
        /// <summary>
        /// Shared exit path for End Game. It hides skip and raises both splash covers, then waits
        /// for a 0.2 second move of the user interface manager's transform before the level
        /// teardown runs. Sound effects are cleared at once rather than after the move.
        /// </summary>
        private void OnGiveUpClicked()
        {
            ToggleSkipProperties(false);
            mSplashImage.SetActive(true);
            RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
            
            RYUserInterfaceManager.SharedInstance().transform.DOKill(false); // calling this for killing close dialogue tween.
            RYUserInterfaceManager.SharedInstance().transform.DOLocalMoveZ(this.transform.position.z, 0.2f, false).OnComplete(() =>
            {
                
                // The near-miss state is updated before the level-over analytics, so the event
                // carries the current IS_NEAR_MISS. Play data is written with a false flag before
                // the scene reset.
                RYGamePlayer.SharedInstance().updateNearMissState();
                RYAnalyticsEventManager.SharedInstance().LevelOverEvents(RYGamePlayer.SharedInstance().CURRENT_LEVEL,false,"Pause End Game",RYGamePlayer.SharedInstance().IS_NEAR_MISS);
                RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL,false);

                //Reset the grid.
                RYGameSceneManager.SharedInstance().ResetGameScene(false);

                //Update Tutorial that the end game is called.
                RYTutorialManager.SharedInstance().EndTutorial(false);
                // The destination is the special event screen when the pop-up was opened there,
                // otherwise the level map.
                if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen);
                }
                else
                {
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
                }
            });

            RYSoundManager.SharedInstance().CleareAllSFX();
        }
        #endregion

        #region BACK BUTTON CLICK
        public override void OnBackButtonClick()
        {
            OnClickPlayOn();
        }
        #endregion

        #region ON CLICK PLAY ON
        /// <summary>
        /// Ignored after End Game has been pressed. Otherwise it closes the pop-up through the base
        /// back handler, reshows the tutorial overlay if a tutorial is in progress, frees the grid
        /// by clearing GRID_BUSY and restarts the level timer.
        /// </summary>
        public void OnClickPlayOn()
        {
            if(isEndGameClicked)
            {
                return;
            }

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

            base.OnBackButtonClick();

            //Resume Tutorial.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.SetActive(true);
            }

            RYGridManager _manager = RYGameSceneManager.SharedInstance().mGridManager;
            _manager.GRID_BUSY = false;
            //Resume the timer.
            RYGamePlayer.SharedInstance().startLevelTimer(false);
        }
        #endregion

        #region ON CLICK ENDGAME
        public void OnClickEndGame()
        {
            isEndGameClicked = true;
            // Both preference flags are set to 0 here; the second is set only on special event
            // screens.
            PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 0);
            }
            RYGamePlayer.SharedInstance().SetShowLoadingPrecentage(false);
            RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            RYGamePlayer.SharedInstance().isInGridGamePlay = false;

            // Energy and streak changes apply only if the player made a move, so quitting before
            // any move leaves hearts and the win streak untouched.
            if(RYGamePlayer.SharedInstance().USER_MADE_MOVE)
            {
                if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    HeartType _heartType = (HeartType)System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

                    // The heart type's zero value uses the regular energy deduction, which is
                    // skipped under unlimited lives. Any other heart type deducts event energy
                    // regardless of unlimited lives, and in both cases the event records a failed
                    // level.
                    if (_heartType == default(HeartType))
                    {   
                        if(!m_isUnlimitedLives)
                        {
                            GameEventManager.Instance.onEventReduceEnergySuccess();
                        }
                    }
                    else
                    {
                        GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
                    }
                    RYSpecialEventManager.SharedInstance().LevelFailed();
                }
                else
                {
                    // Update back end for -1 health.
                    if(!m_isUnlimitedLives)
                    {
                        GameEventManager.Instance.onEventReduceEnergySuccess();
                    }   
                }

                // Reset win count
            RYUserConfigManager.SharedInstance().SetWinStreakCount(0);
            }

            OnGiveUpClicked();
        }
        #endregion

        #region ON CLICK SKIP LEVEL BUTTON
        /// <summary>
        /// Pays for the skip with gold bars when the balance covers the cost; for example, 120 bars
        /// against a cost of 100 leaves 20. The level is saved with its replay count raised by one,
        /// usually 0 to 1 since skip is only offered at zero replays. Achievements, the level
        /// complete flow and analytics follow.
        /// </summary>
        public void OnClickSkipLevelButton()
        {
            long _goldbars = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
            int _purchaseGoldbars = RYConfigManager.SharedInstance().getLevelSkipAmount();

            // This is for skip level.
            if (_goldbars >= _purchaseGoldbars)
            {
                RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.PauseResumTutorialUpgradeChefButton(false);
                // Success
                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, _goldbars - _purchaseGoldbars);
                this.m_LevelSkipAmountText.text = _purchaseGoldbars.ToString();
                int _replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                _replayCount += 1;

                RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(_purchaseGoldbars, "skip_level_endgame");
                RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eSkipALevel);
                RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, _replayCount, RYGamePlayer.SharedInstance().SCORE, 0, true, false);
                RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

                int _totalBadgeCount = RYGamePlayer.SharedInstance().BADGE_COUNT;
                int _levelBadgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                // New badges are the total badge count minus those already stored for this level.
                // For example, 30 total and 25 stored adds 5 to the earn badges achievement
                // progress, while a zero or negative difference adds nothing.
                int badge = _totalBadgeCount - _levelBadgeCount;
                int _earn_badges_x_score_total = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eEarn_Badges_x);
                if (badge > 0)
                {
                    _earn_badges_x_score_total += badge;
                }

                RYAchievementManager.SharedInstance().AchievementCheckAfterLevelCompleate(_earn_badges_x_score_total);
                
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);


                // take back to the map screen with success state
                base.OnBackButtonClick();
                // The pop-up is closed by the base back handler just before the level complete
                // flow starts with a zero argument.
                RYGameSceneManager.SharedInstance().OnSkipToLevelComplete(0f);
                RYAnalyticsEventManager.SharedInstance().SkipLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, AnalyticsCategoryStr.endGame);          
            }
            else
            {
                // Fail
                // take to the buy coins screen
                UserInterfaceCommunicationData _interfaceData = new UserInterfaceCommunicationData(UserInterfaceStates.SpinWheel, AlertStatus.eNuetral);
                base.OnExitButtonClick(UserInterfaceStates.ShopGoldbarUIScreen, _interfaceData);
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, _interfaceData);
            }
        }
        #endregion

        #region ON RESTART CLICKED
        public void OnRestartclicked()
        {
        }
        #endregion
    }
