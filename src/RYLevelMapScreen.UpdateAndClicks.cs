using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.SceneManagement;
using ZaldaLia.ClanSystem;
using System.Xml.Serialization;
using UnityEngine.Networking;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Stores;

public partial class RYLevelMapScreen : RYUserInterface
{
    #region Offer Screens Util
    public void Update()
    {
        mUpdateTime += Time.deltaTime;
        if (mUpdateTime >= mUpdateInterval)
        {
            #region Inter Crew Tournament Util
            ServerResponseTournamentDetails interCrewInfo = RYTournmentManager.Instance.CurrentInterCrewTournament;
            bool check = true;
            if (interCrewInfo != null && interCrewInfo.TournamentDetail != null)
            {
                if (RYTournmentManager.Instance.GetRemainingTime(interCrewInfo.TournamentDetail.TournamentTemplateID).TotalSeconds <= 0
                    && RYTournmentManager.Instance.GetTournamentScore(interCrewInfo.TournamentDetail.TournamentID) <= 0)
                {
                    check = false;
                }
            }
            if (!ClanManager.Instance.IsMemberOfClan || !check)
                PlayerPrefs.SetInt("inter_trn", 0);

            m_interTournamentButton.SetActive(PlayerPrefs.GetInt("inter_trn", 0) != 0 && PlayerPrefs.GetInt("ntwrk_status", 0) == 1);
            #endregion

            #region Individual Tournament Util
            ServerResponseTournamentDetails individualCrewInfo = RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament;
            bool check1 = true;
            if (individualCrewInfo != null && individualCrewInfo.TournamentDetail != null)
            {
                if (RYIndividualTournamentManager.Instance.GetRemainingTime(individualCrewInfo.TournamentDetail.TournamentTemplateID).TotalSeconds <= 0
                    && RYIndividualTournamentManager.Instance.GetTournamentScore(individualCrewInfo.TournamentDetail.TournamentID) <= 0)
                {
                    check1 = false;
                }
            }
            if (!check1)
                PlayerPrefs.SetInt("indi_trn", 0);

            bool isInviToShow = PlayerPrefs.GetInt("indi_trn", 0) != 0 && PlayerPrefs.GetInt("ntwrk_status", 0) == 1;
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < RYConfigManager.SharedInstance().GetIndividualTournamentRequiredLevel())
                isInviToShow = false;
            m_individual_TournamentButton.SetActive(isInviToShow);
            #endregion

            mUpdateTime = 0f;

            //Update Fb buttons
            if (shouldEnableInbox && !RYEnergyController.SharedInstance().IsEnergyFull())
            {
                curMsgCount = PlayerPrefs.GetInt("temp_msg_count", 0);
                prevMsgCount = curMsgCount;
                if (prevMsgCount == 0)
                {
                    FBButtonSpine.gameObject.SetActive(false);
                    FBButton.gameObject.transform.localScale = Vector3.one;
                }
                else
                {
                    FBButtonSpine.gameObject.SetActive(false);
                    FBButton.gameObject.transform.localScale = Vector3.one;
                }
            }
            else
            {
                if (FBButtonSpine.getCurrentAnimationName() != "idle")
                {
                    FBButtonSpine.AssignSocialLoginUIProperties();
                    FBButtonSpine.PlayJumpAnimation("idle", null);
                }
            }
            //Inter Tournament Timer
            if (m_interTournamentButton.activeSelf && canUpdateInterTimer && RYTournmentManager.Instance.CurrentInterCrewTournament != null)
            {
                remTimeForInter = RYTournmentManager.Instance.GetRemainingTime(RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.TournamentTemplateID);
                if (remTimeForInter.TotalSeconds <= 0)
                {
                    canUpdateInterTimer = false;
                    m_tournamentInterTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
                }
                else
                {
                    m_tournamentInterTimerText.text = RYUtilities.timeDisplayWithDHMS(remTimeForInter, true);
                }
            }
            //Individual Tournament Timer
            if (m_individual_TournamentButton.activeSelf && canUpdateIndiviTimer && RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament != null)
            {
                remTimeForIndivi = RYIndividualTournamentManager.Instance.GetRemainingTime(RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail.TournamentTemplateID);
                if (remTimeForIndivi.TotalSeconds <= 0)
                {
                    canUpdateIndiviTimer = false;
                    m_tournamentIndiviTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
                }
                else
                {
                    m_tournamentIndiviTimerText.text = RYUtilities.timeDisplayWithDHMS(remTimeForIndivi, true);
                }
            }
        }
    }

    #region Action Buttons
    public void onClickFbMsgButton()
    {
        Debug.Log("tovi--主界面--onClickFbMsgButton");
        if (m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewInboxScreen, null);
        }
    }
    public void onClickAnnouncementButton()
    {
        Debug.Log("tovi--主界面--onClickAnnouncementButton");
        if (m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Annoucements, null);
        }
    }
    public void onClickFbInviteButton()
    {
        Debug.Log("tovi--主界面--onClickFbInviteButton");
        if (m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBInviteDialogue, null);
        }
    }
    private void UpdateStarsCurrency(long totalStars)
    {
        if (StarCurrencyText != null)
        {
            StarCurrencyText.text = totalStars.ToString("n0");
        }
        m_starCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f).OnComplete(() => { m_starCurrencyIcon.transform.localScale = Vector3.one; });
    }
    private void UpdateGoldCurrency(long totalGoldbars)
    {
        if (GoldCurrencyText != null)
        {
            GoldCurrencyText.text = totalGoldbars.ToString("n0");
        }
        m_goldCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f).OnComplete(() => { m_goldCurrencyIcon.transform.localScale = Vector3.one; });
    }
    #endregion

    private void EventSetEnergyText(string value)
    {
        currentEnergyText.text = value;
        m_Heart_Sub_Value_text.text = value;
    }

    private void EventSetEnergyTimerText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            HeartButton.interactable = false;
            timeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("full");
        }
        else
        {
            HeartButton.interactable = true;
            timeText.text = value;
        }
    }
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        mProgressButton.SetActive(false);
        mExtraLevelButton.SetActive(false);

        AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);
        
        iapCountOfStartOnPopUpClosed = RYUserConfigManager.SharedInstance().GetIAPCount();

        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = false;
        if (CanShowSpecialOfferIcon(false))
        {
            SetUpSpecialOfferSpine();
            GameEventManager.Instance.onEventOfferPackShow();
            SpecialOfferButton.gameObject.transform.localScale = Vector3.zero;
        }
        else
        {
            SpecialOfferButton.gameObject.transform.localScale = Vector3.zero;
        }
        RYEnvtCamController.SharedInstance().resetValues();
        isChefBoxShow = RYUserConfigManager.SharedInstance().CanShowChefBox();

        bool checkForPlaylogin = true;
        if (inData != null)
        {
            if (inData.mSourceState == UserInterfaceStates.TeamSelectionWithGoal && inData.mOtherData != null)
            {
                checkForPlaylogin = false;
            }
        }

        if (checkForPlaylogin)
        {
            CheckLoginToGameCenter();
            CheckForSync();
        }
        CheckForUnlimitedLives();

        StartAnimation();
        RYChunkManager.SharedInstance().UpdateFbData();
        RYChunkManager.SharedInstance().EventAfterGiftClameClosed();

		if (inData!=null && inData.mOtherData != null && inData.mSourceState != UserInterfaceStates.ChefDescriptionScreen)
		{
			Dictionary<string,object> mDictData = inData.mOtherData as Dictionary<string,object>;
			if (mDictData.ContainsKey("sucessfulUnlock"))
			{
				if (System.Convert.ToInt32(mDictData["sucessfulUnlock"]) == 1)
				{
					int currentProgress = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                    //verify if an payGate unlock completed then show the playGate if not show
                    List<int> Levels = RYPayGateManager.SharedInstance().PayGateLevel();
                    for (int i = 0; i < Levels.Count; i++)
                    {
                        if (currentProgress >= Levels[i])
                        {
                            RYChunkManager.SharedInstance().checkForShowPlayGateSprite(Levels[i]);
                        }
                    }
	
					//then go for current level
					StartCoroutine(autoClickOnLevel());
				}
			}
		}

        if (inData!=null && inData.mOtherData != null && inData.mSourceState == UserInterfaceStates.ChefDescriptionScreen)
        {
            Dictionary<string, object> mDictData = inData.mOtherData as Dictionary<string, object>;
            if (mDictData.ContainsKey("Ads_Display"))
            {
                if (System.Convert.ToInt32(mDictData["Ads_Display"]) == 1)
                {
                    isChefButtonClosed = true;
                }
                else
                {
                    isChefButtonClosed = false;
                }
            }
        }

        m_adDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInIapGold);
        AdsRequiredInIap = m_adDisplayDetails != null && System.Convert.ToBoolean(m_adDisplayDetails);

        #region Chef Logic
        object objChefAdsDisplay = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInChefScreen);
        bool isChefAdsRequired = objChefAdsDisplay != null && System.Convert.ToBoolean(objChefAdsDisplay);
        #endregion

        if (inData != null && inData.mSourceState == UserInterfaceStates.ShopGoldbarUIScreen &&
            (iapCountOfStart == iapCountOfStartOnPopUpClosed) && AdsRequiredInIap && !RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
        {
            Debug.Log("tovi--LevelMapScreen--IS_IAP_PURCHASE_FAIL成功");
            if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value) {

                    //DO PROCEED HERE 
                    if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    }
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen); 
                    }
                }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_IAP_GoldCancel");
            }
        }
        else if (inData != null && inData.mSourceState == UserInterfaceStates.ShopStarUIScreen &&
            (iapCountOfStart == iapCountOfStartOnPopUpClosed) && AdsRequiredInIap && !RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
        {
            Debug.Log("tovi--LevelMapScreen2--IS_IAP_PURCHASE_FAIL成功");
            if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value) {

                    //DO PROCEED HERE 
                    if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    }
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen);
                    }
                }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_IAP_StarCancel");
            }
        }
		else if (inData != null && inData.mOtherData != null && inData.mSourceState == UserInterfaceStates.ChefDescriptionScreen && isChefAdsRequired && isChefButtonClosed
				&& !RYAdsManager.SharedInstance().IS_CHEF_PURCHASED_IN_CHEFSCREEN && RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInChefScreen))
        {         
            RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value) {
                //DO PROCEED HERE 
                if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
                {
                    PlayerPrefs.SetInt("music_enabled", 1);
                    RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                }
                if (response)
                {
                    RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInChefScreen);
                }

            }, AdsDisplayArea.eInterestitialInChefScreen, "Levelmap_ChefScreen");
        }
        RYAdsManager.SharedInstance().IS_CHEF_PURCHASED_IN_CHEFSCREEN = false;

        iapCountOfStart = iapCountOfStartOnPopUpClosed;

        CheckForReferralNotificationHighlight();
        OnSubscriptionInitialized();
        base.OnPopUpClosed(inData);
    }

    IEnumerator autoClickOnLevel()
    {
        yield return new WaitForSeconds(0);
    }

    void displayMailConfigure()
    {
        Dictionary<string, object> mSimpleDialogueData = new Dictionary<string, object>();
        mSimpleDialogueData.Add("alert_type", SimpleAlertTypes.eCommonFailure);
        mSimpleDialogueData.Add("title", "mail_failed");
        mSimpleDialogueData.Add("desc", "mail_failed_desc");
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(mSimpleDialogueData);
    }

    void openMailApp(string inID, string inSubject, string inMessage)
    {
        string subject = WWW.EscapeURL(inSubject).Replace("+", "%20");
        string body = WWW.EscapeURL(inMessage).Replace("+", "%20");
        Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", inID, subject, body));
    }

    #endregion

    #region Action Methods
    public void OnClickChefUpgradeUIButton()
    {
        Debug.Log("tovi--主界面--OnClickChefUpgradeUIButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYAdsManager.SharedInstance().loadInterestitialAds();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 42 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 44)
                {
                    TutorialWasInView();
                }
            }
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUI Button");
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null));
        }
    }

    public void OnClickStarButton()
    {
        Debug.Log("tovi--主界面--OnClickStarButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopStar Button");
            ResetAnimation();
            RYAdsManager.SharedInstance().loadInterestitialAds();
            UserInterfaceCommunicationData inData = new UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopStarUIScreen, inData);
        }
    }

    public void OnClickGoldButton()
    {
        Debug.Log("tovi--主界面--OnClickGoldButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopGold Button");
            ResetAnimation();
            RYAdsManager.SharedInstance().loadInterestitialAds();
            UserInterfaceCommunicationData inData = new UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, inData);
        }
    }

    public void OnClickHealthButton()
    {
        Debug.Log("tovi--主界面--OnClickHealthButton");
        if (m_canTakeButtonsClick)
        {
            if (isAnimating || m_SplashScreen.gameObject.activeSelf)
                return;
            if (!RYEnergyController.SharedInstance().IsEnergyFull())
            {
                RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button");
                ResetAnimation();
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, "OnClickHealthButton");
            }
        }
    }
    public void OnClickSpecialEventHealthButton()
    {
        Debug.Log("tovi--主界面--OnClickSpecialEventHealthButton");
        if (m_canTakeButtonsClick)
        {
            if (isAnimating || m_SplashScreen.gameObject.activeSelf)
                return;
            if (!RYEnergyController.SharedInstance().IsEnergyFull())
            {
                RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button");
                ResetAnimation();
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, null);
            }
        }
    }

    public void OnClickAchivementButton()
    {
        Debug.Log("tovi--主界面--OnClickAchivementButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("Achivement Button");
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AchievementUIScreen, null);
        }
    }

    public void OnClickSettingButton()
    {
        Debug.Log("tovi--主界面--OnClickSettingButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("Settings Button");
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Settings, null);
        }
    }

    public void OnClickFBButton()
    {
        Debug.Log("tovi--主界面--OnClickFBButton");
        if (m_canTakeButtonsClick)
        {
            onClickFbMsgButton();
        }
    }

    public void OnClickNewGame()
    {
        Debug.Log("tovi--主界面--OnClickNewGame");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewGameAlertScreen, null);
        }
    }
    #endregion

    #region Tournament Logic
    private IEnumerator InterTournamentCheck()
    {
        yield return null;
    }

    private IEnumerator IndividualTournamentCheck()
    {
        yield return null;
    }
    #endregion

    #region Crew Notification
    private void CheckForCrewIconNotification()
    {
        int notiCount = 0;
        if (ClanManager.Instance.IsMemberOfClan)
        {
            MessageInfo[] msgs = ClanManager.Instance.CachedMessages;
            if (msgs != null)
            {
                for (int i = 0; i < msgs.Length; i++)
                {
                    if (msgs[i].SenderID != null && ClanManager.Instance.CurrentPlayerInfo != null && !msgs[i].SenderID.Equals(ClanManager.Instance.PlayerID)
                        && Convert.ToInt64(msgs[i].TimeStamp) >= ClanManager.Instance.CurrentPlayerInfo.JoinedOn)
                    {
                        if (msgs[i].MessageType == ChatMessageType.eRequestedResource && !RYUserConfigManager.SharedInstance().isCrewRequestAlreadyHelped(msgs[i].MessageID))
                        {
                            notiCount++;
                            break;
                        }
                        if (msgs[i].MessageType == ChatMessageType.eWantsToJoinClan)
                        {
                            notiCount++;
                            break;
                        }
                    }
                }
            }
        }
        mCrewIconNotification.gameObject.SetActive(notiCount > 0);
    }
    #endregion
    private void CheckForBadgeChest()
    {
        mBadgeChest.SetActive(false);
        if (RYConfigManager.SharedInstance().BadgeChestConfig.IsBadgeChestEnabled)
        {
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().BadgeChestConfig.Level)
            {
                mBadgeChest.SetActive(true);
                mBadgeChest.gameObject.transform.DOScale(Vector3.one, 0.8f).SetDelay(0.7f).SetEase(Ease.OutElastic);
                int currentProgress = RYUserConfigManager.SharedInstance().GetBadgeChestProgress();
                int target = RYConfigManager.SharedInstance().BadgeChestConfig.Target;
                if (currentProgress > target)
                {
                    currentProgress = target;
                    RYUserConfigManager.SharedInstance().SetBadgeChestProgress(currentProgress);
                }
                mBadgeChestProgressCount.text = currentProgress + "/" + target;
                mBadgeChestProgress.fillAmount = currentProgress / (target * 1f);
                mBadgeChestSpine.AssignGiftLevelMapProperties();
                mBadgeChestSpine.ChangeSkin("blue");

                if (currentProgress >= target)
                {
                    mBadgeChestSpine.PlaySpineAnimation("Target Achieved_Ready to Open", true, null);
                }
                else if (currentProgress > RYRemyExtraDataHolderManager.SharedInstance().mBadgeChestProgress)
                {
                    RYRemyExtraDataHolderManager.SharedInstance().mBadgeChestProgress = currentProgress;
                    mBadgeChestSpine.PlaySpineAnimation("Update3", false, (complete) =>
                    {
                        mBadgeChestSpine.PlaySpineAnimation("Idle2", true, null);
                    });
                }
                else
                {
                    mBadgeChestSpine.PlaySpineAnimation("Idle2", true, null);
                }
            }
        }
    }

    #region Unlimited Lives Functionality
    public void CustomDataCheck()
    {
        if (RYGamePlayer.SharedInstance().VolatileUserData == null)
        {
            RYServerInterface.SharedInstance().GetVolatileUserData(delegate (RYServerResponse obj)
            {

                if (obj != null && obj.m_status == eResponseStatus.Success)
                {
                    JsonWrapper jParse = new JsonWrapper();

                    RYVolatileUserData cData = null;
                    Dictionary<string, object> responsData = obj.m_data as Dictionary<string, object>;
                    string jsonString = null;
                    if (responsData != null && responsData != null && responsData.ContainsKey("game_data"))
                    {
                        jsonString = responsData["game_data"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jsonString))
                    {

                        cData = jParse.Deserialize<RYVolatileUserData>(jsonString);
                        Debug.Log(cData.UID + "--------------------------------user_data");
                    }
                    if (cData != null)
                    {
                        RYGamePlayer.SharedInstance().VolatileUserData = cData;
                    }
                    else
                    {
                        RYGamePlayer.SharedInstance().VolatileUserData = new RYVolatileUserData();
                    }
                    // The individual tournament is fetched with the player's data.
                    RYIndividualTournamentManager.Instance.FetchUpdatedTournamentDetails();
                }
            });
        }
        else
        {
            if (RYGamePlayer.SharedInstance().VolatileUserData.Dirty)
            {
                RYServerInterface.SharedInstance().SetVolatileUserData((obj) =>
                {
                    if (obj != null && obj.m_status == eResponseStatus.Success)
                    {
                        RYGamePlayer.SharedInstance().VolatileUserData.Dirty = false;
                    }
                });
            }
        }
    }
    #endregion
}
