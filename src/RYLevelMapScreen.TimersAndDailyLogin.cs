using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.Networking;

public partial class RYLevelMapScreen : RYUserInterface
{
    #region SPECIAL_EVENT
    private void SetUpStarsOnAssetBundleLoad()
    {
        var totalCount = RYSpecialEventDetailManager.SharedInstance().GetSpecialEventStageCount();
        Vector3 position = new Vector3(0, 0, 0);
        if (totalCount >= 2)
        {
            var selectedStage = PlayerPrefs.GetInt("specialEventSelectedStage", 0);

            mSpecialEventStarsParent.SetActive(true);

            if (totalCount != 2)
            {
                mSpecialEventStars[0].gameObject.SetActive(true);
                mSpecialEventStars[1].gameObject.SetActive(true);
                mSpecialEventStars[2].gameObject.SetActive(true);
                position.x = -75f;
                position.y = -10f;
                mSpecialEventStars[0].transform.localPosition = position;
                position.x = 0f;
                position.y = 10f;
                mSpecialEventStars[1].transform.localPosition = position;
                position.x = 75f;
                position.y = -10f;
                mSpecialEventStars[2].transform.localPosition = position;
            }
            else
            {
                mSpecialEventStars[0].gameObject.SetActive(true);
                mSpecialEventStars[1].gameObject.SetActive(true);
                mSpecialEventStars[2].gameObject.SetActive(false);
                position.x = -50f;
                position.y = 0f;
                mSpecialEventStars[0].transform.localPosition = position;
                position.x = 50f;
                position.y = 0f;
                mSpecialEventStars[1].transform.localPosition = position;
            }

            for (int i = 0; i < 3; i++)
            {
                if (selectedStage > i)
                {
                    mSpecialEventStars[i].sprite = RYCellDisplayManager.SharedInstance().m_starsFill;
                }
                else
                {
                    mSpecialEventStars[i].sprite = RYCellDisplayManager.SharedInstance().m_starsEmpty;
                }
            }
        }
    }

    void AssetBundleLoadSuccess(bool isSuccess)
    {
        if (isSuccess)
        {
            LoadAssetBundleForSpecialEvent(true);

            m_specialEventPrePointerMove = false;
        }
        else
        {
            EventProgressLoadingBar(0);
            if (m_specialEventPrePointerMove)
            {
                m_specialEventPrePointerMove = false;
                PrePointerChecks();
            }
            m_isSpecialEventAssetBundleDownloadError = true;
        }
        RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING = false;
    }
    
    

    void LoadAssetBundleForSpecialEvent(bool shouleDisplayEvent)
    {
        
        
        shouleDisplayEvent = true; //强制开启
        
        
        string downloadURL = RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL();

        RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING = false;

       





        if (shouleDisplayEvent)
        {
 			if (PlayerPrefs.HasKey("current_time_new") && !RYSpecialEventManager.SharedInstance().IsEventNotStartedAndExipred())
            {
                DisplaySpecialEventIcon(true);
            }
            else if (PlayerPrefs.HasKey("current_time_new") && RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
            {
                DisplaySpecialEventIcon(true);
            }
        }
    }

    void displayCheckYourMobileDataorProxy()
    {
        Dictionary<string, object> popupDetails = new Dictionary<string, object>();
        popupDetails.Add("alert_type", SimpleAlertTypes.eCommonFailure);
        popupDetails.Add("title", "no_mobile_data_proxy_title");
        popupDetails.Add("desc", "no_mobile_data_proxy_desc");
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(popupDetails);
    }

    void DisplaySpecialEventIcon(bool isLoaded)
    { 
        if (isLoaded)
        {
            mSpecialEventButton.gameObject.SetActive(true);
            mSpecialEventHalloweenIndicator.SetActive(false);
            mSpecialEventIndicator.gameObject.SetActive(false);
            var type = Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
            var assetBundleType= RemyAssetBundleType.eSpecialEventAssetBundle;
            if (type == 1)
            {
                assetBundleType = RemyAssetBundleType.eHalloweenEventAssetBundle;
                mSpecialEventNameText.text = string.Empty;
            }
            else
            {
                mSpecialEventNameText.text =
                        RYLocalizationManager.SharedInstance()
                            .getLocalizedString(RYSpecialEventDetailManager.SharedInstance()
                                .GetDataFromParam(SpecialEventParam.eEventName).ToString());
            }
            Texture2D texture = (Texture2D)RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(assetBundleType, "level_map_icon");
            mSpecialEventButtonImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f));
            texture = (Texture2D)RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(assetBundleType, "level_name_panel");
            mSpecialEventNamePanelImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f));
            isSpecialEventIconDisplay = true;
            mSpecialEventButton.transform.localScale = Vector3.one;
            if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 0)
            {
                mSpecialEventButton.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1, 10, 1).OnComplete(() =>
                {
                    Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
                });
            }
            SetUpStarsOnAssetBundleLoad();
            
        }
    }

    void AssetBundleLoadingInProgress(float value)
    {
        EventProgressLoadingBar(value);
    }

    #endregion
    
    public void ShowSplashScreenInLevelMap(bool isActive, bool preDummyLoad = false, bool inDownload = false)
    {
        if (preDummyLoad)
        {
            var randomIndex = PlayerPrefs.GetInt("loaded_tip", 0);
            m_TipsString.text = RYLocalizationManager.SharedInstance()
                .getLocalizedString(RYConfigManager.SharedInstance().GetLoadTexts()[randomIndex]);
            m_loadingCountWithOutOfCount.text = string.Empty;
            m_loadingPercentageValue.enabled = false;
            EventProgressLoadingBar(2);
        }
        else if (inDownload)
        {
            m_loadingCountWithOutOfCount.text = string.Empty;
            EventProgressLoadingBar(0);
            m_loadingPercentageValue.enabled = true;
            m_TipsString.text = RYLocalizationManager.SharedInstance().getLocalizedString("downloading_new_content");
        }

        if (isActive)
        {
            if (mSplashImage.sprite == null)
            {
                mSplashImage.sprite = Resources.Load<Sprite>("Sprites/splash");
            }
            m_loadingCountWithOutOfCount.text = string.Empty;
        }
        else
        {
            mSplashImage.sprite = null;
        }

        m_SplashScreen.gameObject.SetActive(isActive);
    }

    public void EventProgressLoadingBar(float value)
    {
        var progresValue = (int) (value * 100);
        if (progresValue > 100)
        {
            progresValue = 100;
        }
        m_loadingPercentageValue.text = progresValue + "%";
        int allowedProgressBlocks = progresValue / 10;
        for (int i = 0; i < 10; i++)
        {
            if (i < allowedProgressBlocks)
            {
                m_LoadingBlocks[i].SetActive(true);
            }
            else
            {
                m_LoadingBlocks[i].SetActive(false);
            }
        }
    }
    
    public void EventToShowLoadingCount(int currentCount, int outOfCount)
    {
        if(outOfCount > 0)
        {
            m_loadingCountWithOutOfCount.text = currentCount + "/" + outOfCount;
            RYGamePlayer.SharedInstance().LEVELMAP_LEVEL = -1;
        }
        else
        {
            m_loadingCountWithOutOfCount.text = string.Empty;
        }
    }

    void UpdateTimerText(string timerText)
    {
        m_specialOfferTimerText.text = timerText;
    }

    void CompletedTimer()
    {
        if (CanShowSpecialOfferIcon(true) == true)
        {
            SetUpSpecialOfferSpine();
        }
        else
        {
            ((SpecialOfferButton.transform) as RectTransform).localScale = Vector3.zero;
            HideSpecialOfferIcon();
        }
    }

    void UpdateUnlimitedLivesTimerText(string val)
    {
        m_unlimitedLivesTimerText.text = val;
    }

    void CompleteUnlimitedLivesTimerText()
    {
        m_unlimitedText.gameObject.SetActive(false);
        m_Heart_Sub_Unlimited.SetActive(false);
        m_unlimitedLivesTimerText.text = string.Empty;
        m_unlimitedLivesTimerText.gameObject.SetActive(false);
        timeText.gameObject.SetActive(true);
        EventSetEnergyTimerText(string.Empty);
        currentEnergyText.gameObject.SetActive(true);
        m_Heart_Sub_Value_text.gameObject.SetActive(true);
        EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
    }

    void CheckForUnlimitedLives()
    {
        if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled() == true)
        {
            currentEnergyText.gameObject.SetActive(false);
            m_Heart_Sub_Value_text.gameObject.SetActive(false);
            timeText.gameObject.SetActive(false);
            m_unlimitedText.gameObject.SetActive(true);
            m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
            m_unlimitedLivesTimerText.gameObject.SetActive(true);
            m_Heart_Sub_Unlimited.SetActive(true);
        }
        else
        {
            CompleteUnlimitedLivesTimerText();
        }
    }

    private void TournamentRelatedActions(int levelNo)
    {
        RYUserConfigManager.SharedInstance().getReplayCount(levelNo);
        int userBadgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(levelNo);
        RYRemyExtraDataHolderManager.SharedInstance().m_tournamentBadgeCount = userBadgeCount;
    }

    void LevelPressed(int levelNo)
    {
        if (isActiveExtraLevels)
        {
            int backLevelsMaxCount = 181 + 11;
            int levelNoTemp = levelNo + 180;
            if (levelNoTemp > backLevelsMaxCount)
            {
                levelNoTemp = levelNo;
            }
            levelNo = levelNoTemp;
        }

        {
            if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null &&
                RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap &&
                !RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.activeSelf &&
                !RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf &&
                !RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.activeSelf &&
               !RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING)
            {
                int movesCount = RYGridConfigManger.Instance().getMovesCountForLevel(levelNo);
                if (RYEnergyController.SharedInstance().HasSufficientEnergy())
                {
                    setLevel(levelNo);
                    TournamentRelatedActions(levelNo);

                    if (RYGamePlayer.SharedInstance().CURRENT_LEVEL > 1)
                    {
                        ResetAnimation();
                        if (!RYChunkManager.SharedInstance().OpenGiftOnThatLevel(levelNo))
                        {
                            List<int> paygateLevel = RYPayGateManager.SharedInstance().PayGateLevel();
                            int lastUnlockedLevel =
                                RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

                            if (!RYPayGateManager.SharedInstance().isPaygateUnlocked(levelNo)
                                && levelNo >= lastUnlockedLevel)
                            {
                                if (paygateLevel.Count > 0)
                                {
                                    for (int i = 0; i < paygateLevel.Count; i++)
                                    {                                        
                                        if (levelNo == paygateLevel[i])
                                        {
                                            //解锁弹窗页面
                                            if (levelNo > lastUnlockedLevel)
                                            {
                                                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                                                    UserInterfaceStates.PayGate, true);
                                                isDialogueDisplayed = false;
                                            }
                                            else
                                            {
                                                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                                                    UserInterfaceStates.PayGate);
                                                isDialogueDisplayed = false;

                                            }
                                            break;
                                        }
                                        else
                                        {
                                            isDialogueDisplayed =
                                                true; //If there are not payGate at this level, Gameplay Dialogue will be shown directly.
                                        }
                                    }
                                }
                                else
                                {
                                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                                        UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                                }
                                
                                    if (isDialogueDisplayed == true)
                                    {
                                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                                            UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                                        isDialogueDisplayed = false;
                                    }
                                
                            }
                            else
                            {
                                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                                    UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                            }
                        }
                    }
                    else
                    {
                        ResetAnimation();
                        RYChunkManager.SharedInstance().ResetValues(false);
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene,
                            null);
                        base.OnBackButtonClick();
                    }

                }
                else
                {
                    ResetAnimation();
                    if (!RYChunkManager.SharedInstance().OpenGiftOnThatLevel(levelNo))
                    {
                        RYUserConfigManager.SharedInstance().AddGamePlayThrough(((int)EntryPointType.eNotEnoughEnergy).ToString());
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp);
                    }
                }

                //Making Sure when Insufficient LIVES StarterOffer Dialog Box never opens up
                if (RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf &&
                    m_shouldShowTeamSelection)
                {
                    PrePointerChecks();
                }
            }
        }
    }

    public override void OnBackButtonClick()
    {
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null &&
            RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.LevelMap)
        {
            return;
        }
        if (m_canTakeButtonsClick && !m_SplashScreen.gameObject.activeSelf)
        {
            RYUserInterfaceManager.SharedInstance().displayApplicationQuitDialogue();
        }
    }

    public void glowMoveAnimationCompleted()
    {
        m_teamSelectionUserData = null;

        StartCoroutine(autoOpenTeamSelection());
    }

    IEnumerator autoOpenTeamSelectionForChefUpgrade()
    {
        yield return new WaitForSeconds(1f);
        if (isDialogueDisplayed == true && m_isForChefUpgrade == false)
        {
            isDialogueDisplayed = false;
        }
        else
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal,
                m_teamSelectionUserData);
            m_isForChefUpgrade = false;
            isDialogueDisplayed = false;
        }
    }

    IEnumerator autoOpenTeamSelection()
    {
        yield return new WaitForSeconds(1f);
        
        if (isDialogueDisplayed == true)
        {
            isDialogueDisplayed = false;
            m_shouldShowTeamSelection = true;
        }
        else if (string.IsNullOrEmpty(RYGamePlayer.SharedInstance().PAYGATE_DIALOGUE) == false)
        {
            RYGamePlayer.SharedInstance().PAYGATE_DIALOGUE = null;
            isDialogueDisplayed = false;
            m_shouldShowTeamSelection = true;
        }
        else
        {
            {
                RYUserInterfaceManager.SharedInstance()
                    .DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                m_shouldShowTeamSelection = false;
                yield return new WaitForSeconds(1.0f);
            }

            isDialogueDisplayed = false;
        }
    }


    void setLevel(int inlevel)
    {
        try
        {
            var maxCount = RYConfigManager.SharedInstance().TotalLevelsInConfig();
            if (inlevel <= maxCount)
            {
                RYGamePlayer.SharedInstance().CURRENT_LEVEL = inlevel;
            }
            else
            {
                RYGamePlayer.SharedInstance().CURRENT_LEVEL = maxCount;
            }
            GameEventManager.Instance.onInitializeObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);
        }
        catch
        {
            RYUtilities.LogText("Remy : Unity Reporting : RYLevelMapScreen : setLevel : NullReferenceException");
        }

    }

    #region DailyLoginEvent

    /// <summary>
    /// For Debugging purpose only
    /// </summary>
    public void OnDummyAddDays()
    {
        dummyDays += 1;
    }

    /// <summary>
    /// For Debugging purpose only
    /// </summary>
    public void OnDummyFinalDay()
    {
        for (int i = 0; i < 6; i++)
        {
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eClaimed);
        }
        RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(6, RewardClaimStatus.eClaimmable);
        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(DateTime.Now.AddDays(-1).ToString());
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(6);
        RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
        dummyDays = 0;
    }

    public void OnDummyReset()
    {
        for (int i = 0; i < 7; i++)
        {
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
        }
        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(string.Empty);
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(0);
        RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
        RYUserConfigManager.SharedInstance().SetDailyLoginIntroDone(false);
        dummyDays = 0;
    }

    IEnumerator CheckForDailyLogin()
    {
#if UNITY_IOS
        if (Application.RequestAdvertisingIdentifierAsync != null)
            Application.RequestAdvertisingIdentifierAsync((string identifier, bool advertisingTrackingEnabled, string error) =>
            {
                Debug.Log("Application.RequestAdvertisingIdentifierAsync returned:" + identifier);
            });
#endif

        yield return null;
        bool canProcessDailyLogin = false;

        if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >=
            RYDailyLoginConfig.SharedInstance().GetLevelNumber())
        {
            #region Initialization

            int maxDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();
            string prevDate = RYUserConfigManager.SharedInstance().GetDailyLoginSavedDate();
            int curIndex = 0;
            if (string.IsNullOrEmpty(prevDate))
            {
                curIndex = 0;
            }
            else
            {
                curIndex = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex();
            }
            int savedDayIndex = RYUserConfigManager.SharedInstance().GetPrevDailyLoginIndex();
            #endregion
            //当前时间
            if (PlayerPrefs.HasKey("current_time_new"))
            {
                canProcessDailyLogin = true;
                DateTime dateTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
                bool foundInstallTime = false;
                DateTime installTime = RYUserConfigManager.SharedInstance().GetInstallTime(out foundInstallTime);
                if (foundInstallTime == true)
                {
                    TimeSpan installDifference = dateTime - installTime;
                    //Using this daily login number before 3 days if the user starts using on fourth day, he wont be able to get a
                    //Daily login

                    
                    int numberOfDaysAfterInstall =
                        RYDailyLoginConfig.SharedInstance().GetNumberOfDaysAfterInstall();
                    if (installDifference.Days < numberOfDaysAfterInstall)
                    {
                        canProcessDailyLogin = false;
                    }
                }
                else
                {
                    canProcessDailyLogin = false;
                }
                var difference = TimeSpan.Zero;
                //获取时间差
                if (string.IsNullOrEmpty(prevDate) == false)
                {
                    DateTime savedDate = DateTime.Parse(prevDate);
                    dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                    savedDate = new DateTime(savedDate.Year, savedDate.Month, savedDate.Day);
                    difference = dateTime - savedDate;
                }
                bool isClaimed = RYUserConfigManager.SharedInstance().IsDailyLoginClaimedForToday();
                if ((string.IsNullOrEmpty(prevDate) || difference.Days > 0 || !isClaimed) && canProcessDailyLogin)
                {
                    int sI = curIndex;
                    curIndex += difference.Days;
                    if (curIndex >= maxDays)
                    {
                        curIndex = (maxDays - 1);
                    }
                    for (int i = sI; i < curIndex; i++)
                    {
                        if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) !=
                            RewardClaimStatus.eClaimed)
                        {
                            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i,
                                RewardClaimStatus.eMissed);
                        }
                    }
                    bool hasMissed = false;
                    if (sI != -1)
                    {
                        if (difference.Days > 1)
                        {
                            hasMissed = true;
                        }
                        else
                        {
                            for (int i = 0; i < curIndex; i++)
                            {
                                if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) !=
                                    RewardClaimStatus.eClaimed)
                                {
                                    hasMissed = true;
                                    break;
                                }
                            }
                            if (curIndex == maxDays - 1 && curIndex == sI && difference.Days == 1)
                            {
                                hasMissed = true;
                            }
                        }
                    }
                    else
                    {
                        curIndex = 0;
                    }
                    Dictionary<string, object> popupDetails = new Dictionary<string, object>();
                    popupDetails.Add("curDayIndex", curIndex);
                    popupDetails.Add("hasMissed", hasMissed);
                    popupDetails.Add("dateTime", dateTime);
                    popupDetails.Add("savedDayIndex", savedDayIndex);
                    popupDetails.Add("regainNextOnly", (savedDayIndex + 1));
                    RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(curIndex);
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.DailyLoginScreen,
                        popupDetails);
                    RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
                    if (curIndex != maxDays - 1)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(dateTime.ToString());
                    }
                    else if (curIndex != sI)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(dateTime.ToString());
                    }
                }
                else
                {
                    canProcessDailyLogin = false;
                }
            }
        }

        if (canProcessDailyLogin == false)
        {
            PrePointerChecks();
        }
    }

    /// <summary>
    /// For Debugging purpose only
    /// </summary>
    public void OnTestDailyLoginUIClick()
    {
        bool canProcessDailyLogin = false;

        if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >=
            RYDailyLoginConfig.SharedInstance().GetLevelNumber())
        {
            #region Initialization

            int maxDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();
            string prevDate = RYUserConfigManager.SharedInstance().GetDailyLoginSavedDate();
            int curIndex = 0;
            if (string.IsNullOrEmpty(prevDate))
            {
                curIndex = 0;
            }
            else
            {
                curIndex = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex();
            }

            int savedDayIndex = RYUserConfigManager.SharedInstance().GetPrevDailyLoginIndex();
            #endregion

            if (PlayerPrefs.HasKey("current_time_new"))
            {
                canProcessDailyLogin = true;
                DateTime dateTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
                bool foundInstallTime = false;
                DateTime installTime = RYUserConfigManager.SharedInstance().GetInstallTime(out foundInstallTime);
                if (foundInstallTime == true)
                {
                    TimeSpan installDifference = dateTime - installTime;
                    //Using this daily login number before 3 days if the user starts using on fourth day, he wont be able to get a
                    //Daily login
                    int numberOfDaysAfterInstall =
                        RYDailyLoginConfig.SharedInstance().GetNumberOfDaysAfterInstall();
                    if (installDifference.Days < numberOfDaysAfterInstall)
                    {
                        canProcessDailyLogin = false;
                    }
                }
                else
                {
                    canProcessDailyLogin = false;
                }

                var difference = TimeSpan.Zero;
                if (string.IsNullOrEmpty(prevDate) == false)
                {
                    DateTime savedDate = DateTime.Parse(prevDate);
                    dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                    savedDate = new DateTime(savedDate.Year, savedDate.Month, savedDate.Day);
                    difference = dateTime - savedDate;
                }

                bool isClaimed = RYUserConfigManager.SharedInstance().IsDailyLoginClaimedForToday();
                if ((string.IsNullOrEmpty(prevDate) || difference.Days > 0 || !isClaimed) && canProcessDailyLogin)
                {
                    int sI = curIndex;
                    curIndex += difference.Days;
                    if (curIndex >= maxDays)
                    {
                        curIndex = (maxDays - 1);
                    }

                    for (int i = sI; i < curIndex; i++)
                    {
                        if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) !=
                            RewardClaimStatus.eClaimed)
                        {
                            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i,
                                RewardClaimStatus.eMissed);
                        }
                    }

                    bool hasMissed = false;
                    if (sI != -1)
                    {
                        if (difference.Days > 1)
                        {
                            hasMissed = true;
                        }
                        else
                        {
                            for (int i = 0; i < curIndex; i++)
                            {
                                if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) !=
                                    RewardClaimStatus.eClaimed)
                                {
                                    hasMissed = true;
                                    break;
                                }
                            }

                            if (curIndex == maxDays - 1 && curIndex == sI && difference.Days == 1)
                            {
                                hasMissed = true;
                            }
                        }
                    }
                    else
                    {
                        curIndex = 0;
                    }

                    
                    Dictionary<string, object> popupDetails = new Dictionary<string, object>();
                    popupDetails.Add("curDayIndex", curIndex);
                    popupDetails.Add("hasMissed", hasMissed);
                    popupDetails.Add("dateTime", dateTime);
                    popupDetails.Add("savedDayIndex", savedDayIndex);
                    popupDetails.Add("regainNextOnly", (savedDayIndex + 1));

                    RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(curIndex);
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.DailyLoginScreen,
                        popupDetails);
                    RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
                    if (curIndex != maxDays - 1)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(dateTime.ToString());
                    }
                    else if (curIndex != sI)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(dateTime.ToString());
                    }
                }
                else
                {
                    canProcessDailyLogin = false;
                }
            }
        }

        if (canProcessDailyLogin == false)
        {
            PrePointerChecks();
        }
    }

    #endregion

    public void OnProgressButtonClick()
    {
        if (m_canTakeButtonsClick)
        {
            RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.SetActive(true);
        }
    }


    void displayNoNetworkDialogue()
    {
        Dictionary<string, object> popupDetails = new Dictionary<string, object>();
        popupDetails.Add("alert_type", SimpleAlertTypes.eNoNetwork);
        popupDetails.Add("title", "no_network_title");
        popupDetails.Add("desc", "no_network_desc");
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(popupDetails);
    }

    void VideoAdsIndicator()
    {
        var displayObject = RYConfigManager.SharedInstance()
                .GetAdsDisplayDetails(AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
        bool shouldDisplayIndicator =
            displayObject != null ? Convert.ToBoolean(displayObject) :false;
        
        displayObject = RYConfigManager.SharedInstance()
                .GetAdsDisplayDetails(AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
        int levelToOpen = displayObject == null ? 10 : Convert.ToInt32(displayObject);
        if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eRewardedVideo, AdsDisplayArea.eSpinWheel) == true && shouldDisplayIndicator &&
            RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN == false)
        {
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= levelToOpen)
            {
                mFreeSpinAvailableIndicator.SetActive(true);
            }
            else
            {
                mFreeSpinAvailableIndicator.SetActive(false);
            }
        }
        else
        {
            mFreeSpinAvailableIndicator.SetActive(false);
        }
    }
    
    //精灵按钮触发
    public void OnSpinButtonClick()
    {
        Debug.Log("jdoe--主界面--OnSpinButtonClick");
        if (m_canTakeButtonsClick)
        {
            int spinButtonCount = RYUserConfigManager.SharedInstance().GetSpinButtonCount();
            spinButtonCount++;
            RYUserConfigManager.SharedInstance().SetSpinButtonCount(spinButtonCount);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpinWheel, null);
            PlayerPrefs.SetInt("spinwheel_levelmap_hand_shown", (int)FreeSpinHand.eshown);
            
            
            mFreeSpinAvailableHandIndicator.SetActive(false);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap)
            {
                OnInternetConnected();
                StartAnimation();
            }
        }
    }

    public void CheckButtonState()
    {
        int FreetrailCount = Convert.ToInt32(
                RYConfigManager.SharedInstance()
                    .GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
        int VideoStopCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
        if (FreetrailCount > VideoStopCount)
        {
            mTimerBackground.SetActive(false);
            mTimer.text = string.Empty;
        }
        else
        {
            mTimer.fontSize = 35;
            mTimerBackground.SetActive(true);
        }

        if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE
            && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null
            && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN >= 0)
        {
            FreetrailCount += RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;
        }

        int freeSpinCount = RYUserConfigManager.SharedInstance().GetFreeSpinCount();
        if (PlayerPrefs.HasKey("current_time_new") && !HasFreeSpin())
        {
            UpdateExistingRemainingTime();
            GetTimerCountForNDays();
        }
        if (FreetrailCount <= freeSpinCount)
        {

            UpdateExistingRemainingTime();

        }
        else
        {
            mTimer.text = string.Empty;
            mTimerBackground.SetActive(false);
            mFreeSpinAvailableIndicator.SetActive(true); //free spin available
        }
    }

    void GetTimerCountForNDays()
    {
        if (PlayerPrefs.HasKey("current_time_new") == true)
        {
            DateTime currentTimeStamp =
                new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            long firstTappedTick = RYUserConfigManager.SharedInstance().GetFirstTappedDate();
            DateTime TappedTimeStamp = new DateTime(firstTappedTick);

            if (currentTimeStamp.Ticks == TappedTimeStamp.Ticks)
            {
                RYUserConfigManager.SharedInstance().SetTotalSpinButtonCount(0);
                RYUserConfigManager.SharedInstance().SetFirstTappedDate(0);
                PlayerPrefs.SetInt("timer_started",0);
            }
        }
    }

    public void SetTargetTime()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            DateTime currentTimeStamp =
                new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            int configTime = Convert.ToInt32(
                RYConfigManager.SharedInstance()
                    .GetIngredientsForSpinWheel(SpinWheelConfig.eSpinWheelTime));
            DateTime targetTime = currentTimeStamp.Date;
            targetTime = targetTime.AddMinutes(configTime);
            if (targetTime <= currentTimeStamp)
            {
                targetTime = currentTimeStamp.Date.AddDays(1).AddMinutes(configTime);
            }

            RYUserConfigManager.SharedInstance().SetTargetTime(targetTime.Ticks);
        }
        else
        {
            RYUtilityManagerController.getServerTime(resp =>
            {
                if (resp == eResponseStatus.Success)
                {
                    SetTargetTime();
                    InvokeRepeating("CheckButtonState", 0f, 1f);
                }
            });
        }
    }

    bool HasFreeSpin()
    {
        bool hasFreeSpin = false;
        if (PlayerPrefs.HasKey("current_time_new") == true)
        {
            DateTime currentTimeStamp =
                new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            long targetTimeTick = RYUserConfigManager.SharedInstance().GetTargetTime();
            DateTime targetTime = new DateTime(targetTimeTick);
            TimeSpan timeRemaining = targetTime.Subtract(currentTimeStamp);
            if (timeRemaining.Ticks < 0)
            {
                hasFreeSpin = true;
                mTimer.text = string.Empty;
                mTimerBackground.SetActive(false);
                bool spinButtonRequired = Convert.ToBoolean(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinButtonRequired));
                int freespinlevelToVisible = Convert.ToInt32(
                        RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
                if (spinButtonRequired && RYUserConfigManager.SharedInstance().LevelProgress.Count >= freespinlevelToVisible)
                {
                    if (PlayerPrefs.GetInt("spinwheel_levelmap_hand_shown", (int)FreeSpinHand.enotShown) == (int)FreeSpinHand.enotShown || PlayerPrefs.GetInt("spinwheel_levelmap_hand_shown", (int)FreeSpinHand.enotShown) == (int)FreeSpinHand.eProgressConditonSatisfied)
                    {
                        m_spinHandIndicatorShown = true;
                        PlayerPrefs.SetInt("spinwheel_levelmap_hand_shown", (int)FreeSpinHand.eProgressConditonSatisfied);
                       
                        mFreeSpinAvailableHandIndicator.SetActive(true);
                    }
                    else
                    {
                        mFreeSpinAvailableHandIndicator.SetActive(false);
                    }
                }
                else
                {
                    mFreeSpinAvailableHandIndicator.SetActive(false);
                }
                mFreeSpinAvailableIndicator.SetActive(true);
                
            }
            else
            {
                mFreeSpinAvailableHandIndicator.SetActive(false);
                mFreeSpinAvailableIndicator.SetActive(false);
                hasFreeSpin = false;
            }
        }
        return hasFreeSpin;
    }

    public void UpdateExistingRemainingTime()
    {
        if (PlayerPrefs.HasKey("current_time_new") == true)
        {
            VideoAdsIndicator();

            DateTime currentTimeStamp =
                new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            long targetTimeTick = RYUserConfigManager.SharedInstance().GetTargetTime();
            DateTime targetTime = new DateTime(targetTimeTick);
            TimeSpan timeRemaining = targetTime.Subtract(currentTimeStamp);
            if (timeRemaining.Ticks <= 0)
            {
                //Timer has been completed, no need to update timerString here
                RYUserConfigManager.SharedInstance().SetSpinButtonCount(0);
                RYUserConfigManager.SharedInstance().SetStopButtonCount(0);
                RYUserConfigManager.SharedInstance().SetGoldStopButtonCount(0);
                mTimer.text = string.Empty;
                
                PlayerPrefs.SetInt("timer_Completed", 0);
                PlayerPrefs.SetInt("free_trail_count", 0);
                RYUserConfigManager.SharedInstance().SetFreeSpinCount(0);
                return;
            }

            string timerString = string.Format("{0}:{1}:{2}", (timeRemaining.Hours).ToString("00"),
                (timeRemaining.Minutes).ToString("00"), (timeRemaining.Seconds).ToString("00"));
            mTimer.text = timerString;
        }
    }
}
