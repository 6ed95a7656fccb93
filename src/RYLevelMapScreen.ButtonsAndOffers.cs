/*
 * Drives the level map screen's buttons, entry and exit hooks, and offer, ad and cloud-sync
 * prompts. On entry, OnDialogueEntryAnimationStarted resets badges, spines, ad and offer icons and
 * starts the heart pulse; OnDialogueEntryAnimationCompleted then resets daily counters, starts the
 * game chunk load and, in its callback, runs the sync checks and schedules PrePointerChecks. Tap
 * handlers share the gates m_canTakeButtonsClick and isAnimating, call ResetAnimation and then
 * open another screen through RYUserInterfaceManager. Cloud-sync state passes between CheckForSync
 * and CanDisplaySyncDialogue through PlayerPrefs keys, and CanDisplaySyncDialogue resumes the
 * PrePointerChecks chain when it shows no dialogue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class RYLevelMapScreen : RYUserInterface
{
    /// <summary>
    /// Toggles extra-level mode and tints the button to match: white when off, pure green when on.
    /// It checks m_canTakeButtonsClick but not isAnimating, unlike most handlers here.
    /// </summary>
    public void OnClickExtraLevelButton()
    {
        Debug.Log("lordetec--主界面--OnClickExtraLevelButton");
        if (m_canTakeButtonsClick)
        {
            if (isActiveExtraLevels)
            {
                isActiveExtraLevels = false;
                mExtraLevelButton.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            }
            else
            {
                isActiveExtraLevels = true;
                mExtraLevelButton.GetComponent<Image>().color = new Color(0f, 1f, 0f);
            }
        }
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        // OnDisable is called directly before the base exit handling, so this screen's teardown
        // runs as soon as the exit animation finishes.
        OnDisable();
        base.OnDialogueExitAnimationCompleted();
    }

    /// <summary>
    /// Starts an internet check as a coroutine on this screen; the spin button ends up visible only
    /// when the callback reports a network, and hidden otherwise.
    /// </summary>
    private void CheckForSpinnerVisibility()
    {
        Debug.Log("lordetec--RYLevelMapScreen--CheckForSpinnerVisibility");
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet(delegate (bool isNetworkAvailable)
        {
            if (isNetworkAvailable)
            {
                this.mSpinButton.gameObject.SetActive(true);
            }
            else
            {
                this.mSpinButton.gameObject.SetActive(false);
            }
        }));
    }

    /// <summary>
    /// Resets every level map widget to a known state each time the screen starts to appear.
    /// Several icons are hidden first and then may be shown again by later checks in this method,
    /// such as CheckSpecialEvent and CheckForTournamentButtons.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        this.m_IntraTournamentSpine.AssignGiftLevelMapProperties();
        this.m_IntraTournamentSpine.ChangeSkin("yellow");
        this.m_IntraTournamentSpine.PlaySpineAnimation("Idle", true, null);
        this.m_InterTournamentSpine.AssignGiftLevelMapProperties();
        this.m_InterTournamentSpine.PlaySpineAnimation("Idle", true, null);
        this.m_individual_TournamentButton.SetActive(false);
        this.m_IndividualTournamentSpine.AssignGiftLevelMapProperties();
        this.m_IndividualTournamentSpine.PlaySpineAnimation("Idle1", true, null);
        // The intra badge flag is saved before the timer update and written back after it, so
        // whatever that call does to the flag, the flag ends with the value it had on entry.
        bool intraNotification = RYRemyExtraDataHolderManager.SharedInstance().TOURNAMENT_INTRA_BADGE_COLLECTED;
        UpdateIntraTournamentTimer(string.Empty);
        RYRemyExtraDataHolderManager.SharedInstance().TOURNAMENT_INTRA_BADGE_COLLECTED = intraNotification;

        SetOffSpecialEventIndicator();
        m_isDoneUpdatingLevelPointer = false;

        ResetJoincrewDisplayPerdayCount();

        StartCoroutine(variableUpdateTime());

        CheckForTournamentButtons();

        AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);

        this.iPhonXtapBlockerImage.gameObject.SetActive(RYUtilities.IsDeviceIPhoneX());
        GameObject go = this.gameObject;
        RYAdsManager.SharedInstance().InitilizeNativeAds(go.transform.parent);

        OnInternetConnected();
        // The config maps level numbers, stored as string keys, to a flag saying whether native
        // ads may show from that level up to the next key.
        object Obj = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForNativeAdsInLevelMap);
        Dictionary<string, object> nextLevelDictionary = new Dictionary<string, object>();
        List<String> keys = new List<String>();
        if (Obj != null)
        {
            nextLevelDictionary = Obj as Dictionary<string, object>;
            if (nextLevelDictionary != null)
            {
                keys = new List<String>(nextLevelDictionary.Keys);
            }
        }
        // Each adjacent pair of keys forms a range tested against the level about to be played
        // (completed levels plus one). Example: keys 1, 10, 20 and 14 completed levels give level
        // 15; the pair 10 and 20 matches, and if the value under 10 is true, islevelSet becomes
        // true. A non-matching pair sets it false, so with no match it ends false; with fewer than
        // two keys the loop never runs and islevelSet keeps its earlier value.
        for (int i = 0; i < keys.Count - 1; i++)
        {
            // Convert.ToInt32 throws FormatException if a key is not numeric text.
            Int32 currentLevel = Convert.ToInt32(keys[i]);
            Int32 nextLevel = Convert.ToInt32(keys[i + 1]);
            if (((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= currentLevel) && ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= nextLevel) && Convert.ToBoolean(nextLevelDictionary[keys[i]]))
            {
                islevelSet = true;
                break;
            }
            islevelSet = false;
        }

        object nativeAdsScoreDetails;
        Boolean val;
        nativeAdsScoreDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eNativeAdsRequiredInLevelMap);
        // A missing setting counts as false, so the native ad icon stays hidden unless the config
        // turns it on.
        val = (nativeAdsScoreDetails != null) ? Convert.ToBoolean(nativeAdsScoreDetails) : false;

        // The icon needs all three conditions plus a loaded icon image; every other outcome hides
        // the button.
        if (((RYNativeAdsManager.SharedInstance().isNativeAdsAvailable(AdsDisplayArea.eNativeAdsOnLevelMap)) && val && islevelSet))
        {
            // adsIndex is kept in a field because OnClickAdsButton passes it on when the icon is
            // tapped.
            adsIndex = RYNativeAdsManager.SharedInstance().GetNativeAdsIndex(AdsDisplayArea.eNativeAdsOnLevelMap);
            RYNativeAdsLoadandCache mNativeAd = RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(adsIndex, AdsDisplayArea.eNativeAdsOnLevelMap);
            if (mNativeAd.isIconImageLoaded())
            {
                mNativeAdsButton.gameObject.SetActive(true);
                mNativeAdsimage.GetComponent<Image>().sprite = mNativeAd.GetIconImage();
            }
            else
            {
                mNativeAdsButton.gameObject.SetActive(false);
            }
        }
        else
        {
            mNativeAdsButton.gameObject.SetActive(false);
        }

        // Special event UI starts hidden; CheckSpecialEvent later in this method decides whether
        // it comes back.
        this.mSpecialEventButton.gameObject.SetActive(false);
        this.isSpecialEventIconDisplay = false;
        this.mSpecialEventIndicator.gameObject.SetActive(false);
        this.mSpecialEventHalloweenIndicator.gameObject.SetActive(false);

        this.iapCountOfStart = RYUserConfigManager.SharedInstance().GetIAPCount();
        // The key defaults to 1 when absent, so the team-selection coroutine starts only while the
        // key is missing or 1; writing 0 stops it from running on later entries.
        if (PlayerPrefs.GetInt("SetValue", 1) == 1)
        {
            StartCoroutine(autoOpenTeamSelectionForChefUpgrade());
            PlayerPrefs.SetInt("SetValue", 0);
        }
        List<Languages> languagesToLoad = new List<Languages>();
        languagesToLoad.Add(Languages.eJapanese);
        RYLocalizationManager.SharedInstance().SetTextMat(currentEnergyText, FontMatType.eBlackBorder, languagesToLoad);
        LoadChefSpineAsset();
        // Handlers that test isAnimating ignore taps while this stays true.
        isAnimating = true;
        StartHeartAnimation();
        m_TipsString.text = RYLocalizationManager.SharedInstance().getLocalizedString("downloading_new_content");
        m_textNew.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_icon_new");

        m_isHelpUIFromTutorials = false;
        isChefBoxShow = RYUserConfigManager.SharedInstance().CanShowChefBox();


        CheckForUnlimitedLives();

        // All three offer spines are hidden here; SetUpSpecialOfferSpine turns exactly one of them
        // back on.
        this.m_specialOfferBOBSpine.gameObject.SetActive(false);
        this.m_specialOfferMelonSpine.gameObject.SetActive(false);
        this.m_seasonalChefOfferSpine.gameObject.SetActive(false);

        CheckForCustomMaxAttempts();

        UpdateSuppotCount(PlayerPrefs.GetInt("CustomerSupportMailCount", 0));

        mSpecialEventStarsParent.SetActive(false);

        SetRoundRobinStatus();

        // Resumes the level map offer timer that the special offer button handlers pause before
        // opening the offer screen.
        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = false;

        CheckSpecialEvent();

        OnSubscriptionInitialized();
        SetSubscriptionHeartUI();
        RYRobinhoodChurnConditionManager.SharedInstance().SetCustomMaxLevelsForRobinhoodChurn();
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// DOKill removes any tween already running on the heart, so re-entering the screen does not
    /// stack a second pulse loop on top of the first.
    /// </summary>
    private void StartHeartAnimation()
    {
        HeartImage.DOKill();
        IncreaseHeartSize();
    }

    /// <summary>
    /// Grows the heart to 1.15 over 0.5 s; its completion callback starts the shrink, which in turn
    /// restarts this, giving an endless 1.5 s pulse.
    /// </summary>
    private void IncreaseHeartSize()
    {
        HeartImage.DOScale(1.15f, 0.5f).OnComplete(DecreaseHeartSize);
    }

    private void DecreaseHeartSize()
    {
        HeartImage.DOScale(1f, 1f).OnComplete(IncreaseHeartSize);
    }

    /// <summary>
    /// numOfTries starts at 1 and the loop runs while it is 0 or more, so CheckSpecialEvent runs
    /// twice, 2 s apart, and the coroutine ends 2 s after the second call.
    /// </summary>
    private IEnumerator CheckForOfferPacks()
    {
        int numOfTries = 1;
        while (numOfTries >= 0)
        {
            numOfTries--;
            CheckSpecialEvent();
            yield return new WaitForSeconds(2f);
        }
    }

    public void OnClickChefCrewButton()
    {
        Debug.Log("lordetec--主界面--OnClickChefCrewButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            // Completed levels plus one is the level the player is on. Example: with
            // MinLevelToCreateCrew at 10 and 8 levels completed, 9 is below 10, so the requirement
            // dialogue opens and nothing else happens.
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew)
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
                dictionary["title"] = "crew_min_level_requirement_title";
                // The localized description is a format string whose {0} receives the minimum
                // level.
                dictionary["desc"] = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_min_level_requirement_desc"), RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew.ToString());
                dictionary["bob_animation_name"] = "encouraging";
                RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
                return;
            }
            // Past the level gate, a player with no crew username is sent to name entry first;
            // only a named player reaches the crew screen.
            ResetAnimation();
            if (string.IsNullOrEmpty(RYUserConfigManager.SharedInstance().GetUsernameInCrew()))
            {
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.UICrewEnterName, null);
                return;
            }
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.UIChefCrewScreen, null);
        }
    }

    //Intra
    public void OnClickTournamentIntra()
    {
        Debug.Log("lordetec--主界面--OnClickTournamentIntra");
        if (!m_canTakeButtonsClick || isAnimating)
        {
            return;
        }
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        // The tap sound has already played, but nothing opens until the tournament info exists and
        // has been downloaded.
        if (RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO == null || !RYTournamentManagerIntra.SharedInstance().IS_TOURNAMENT_INFO_DOWNLOADED)
        {
            return;
        }
        ResetAnimation();
        if (RYTournamentManagerIntra.SharedInstance().IS_TOURNAMENT_FINISHED)
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.Tournament_Intra_Finished, null);
            return;
        }
        // Any badge earned, or a server score that has reached the target, counts as joined and
        // opens the running view; otherwise the intro opens.
        if (RYTournamentManagerIntra.SharedInstance().SELF_TOTAL_BADGES > 0L || RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Score >= RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target)
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.Tournament_Intra_Running, null);
            m_IntraTournamentSpine.PlaySpineAnimation("Idle", true, null);
            return;
        }
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.Tournament_Intra_Intro, null);
    }

    //Inter
    public void OnClickTournamentInter()
    {
        Debug.Log("lordetec--主界面--OnClickTournamentInter");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.CrewInterTournamentUI, null);
            return;
        }
    }

    //individual
    public void OnClickIndividualTournament()
    {
        Debug.Log("lordetec--主界面--OnClickIndividualTournament");
        if (!m_canTakeButtonsClick || isAnimating)
        {
            return;
        }
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        if (string.IsNullOrEmpty(RYUserConfigManager.SharedInstance().GetUsernameInCrew()))
        {
            ResetAnimation();
            // The communication data carries this screen's UI_STATE into the name entry screen for
            // individual tournaments.
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, true);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.UICrewEnterNameIndividual, data);
            return;
        }
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.CrewIndividualTournamentUI, null);
    }

    public void OnClickBadgeChest()
    {
        Debug.Log("lordetec--主界面--OnClickBadgeChest");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.BadgeChestScreen, null);
        }
    }

    /// <summary>
    /// Opens the ad pop-up for the native ad chosen in OnDialogueEntryAnimationStarted, using the
    /// stored adsIndex.
    /// </summary>
    public void OnClickAdsButton()
    {
        Debug.Log("lordetec--主界面--OnClickAdsButton");
        if (m_canTakeButtonsClick && !isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            ResetAnimation();
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary["ads_index"] = adsIndex;
            dictionary["ads_display_area"] = AdsDisplayArea.eNativeAdsOnLevelMap;
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, dictionary);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.AdsDisplayPopUp, adsIndex);
        }
    }

    private void CheckForCustomMaxAttempts()
    {
        RYRobinHoodEventManager.SharedInstance().CheckForCustomMaxAttempts();
    }

    /// <summary>
    /// Exactly one of the three offer spines is left active, picked by the type of the offer
    /// LevelmapOfferToShow returns: combos use the melon spine with two combo skin names, seasonal
    /// chef uses the elf chef skeleton, and every other type uses the BOB spine with the manager's
    /// animation and skin.
    /// </summary>
    private void SetUpSpecialOfferSpine()
    {
        if (RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow().mOfferType == RYSpecialOfferManagerBundle.OfferType.eCombos)
        {
            this.m_specialOfferBOBSpine.gameObject.SetActive(false);
            this.m_specialOfferMelonSpine.gameObject.SetActive(true);
            this.m_seasonalChefOfferSpine.gameObject.SetActive(false);
            m_specialOfferMelonSpine.AssignSpecialOfferUIProperties();
            m_specialOfferMelonSpine.PlayAnimation(RYSpecialOfferManagerBundle.SharedInstance().GetComboPackSkinName(false, true), RYSpecialOfferManagerBundle.SharedInstance().GetComboPackSkinName(true, false), null);
        }
        else if (RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow().mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
        {
            this.m_specialOfferBOBSpine.gameObject.SetActive(false);
            this.m_specialOfferMelonSpine.gameObject.SetActive(false);
            this.m_seasonalChefOfferSpine.gameObject.SetActive(true);
            this.m_seasonalChefOfferSpine.AssignUISpineProperties(m_ElfChefOfferSkelitonDataAssets, string.Empty);
            this.m_seasonalChefOfferSpine.PlayAnimation("elf_chef_offer", null);
        }
        else
        {
            this.m_specialOfferBOBSpine.gameObject.SetActive(true);
            this.m_specialOfferMelonSpine.gameObject.SetActive(false);
            this.m_seasonalChefOfferSpine.gameObject.SetActive(false);
            m_specialOfferBOBSpine.AssignSpecialOfferUIProperties();
            m_specialOfferBOBSpine.PlayAnimation(RYSpecialOfferManagerBundle.SharedInstance().GetSpecialOfferAnimationName(), RYSpecialOfferManagerBundle.SharedInstance().GetSpecialOfferSkinName(), null);
        }
    }

    public void HideSpecialOfferIcon()
    {
        // The flag is cleared before the event is raised, so any handler that reads it already
        // sees false.
        RYSpecialOfferManagerBundle.SharedInstance().IS_OFFER_SHOWING_LEVELMAP = false;
        GameEventManager.Instance.onEventOfferPackShow();
        isSpecialOfferShow = false;
    }

    /// <summary>
    /// An auto launch skips the m_canTakeButtonsClick gate, and neither path checks isAnimating, so
    /// the offer can open while the heart animation flag is set.
    /// </summary>
    public void OnClickSpecialOffersButtonAutoLaunch(bool isFromAutoLaunch, int offerIndex)
    {
        Debug.Log("lordetec--主界面--OnClickSpecialOffersButtonAutoLaunch");
        if (m_canTakeButtonsClick || isFromAutoLaunch)
        {
            // Pausing the level map offer timer here lasts until OnDialogueEntryAnimationStarted
            // clears it when the map is shown again.
            RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = true;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("StarterPack Button");
            ResetAnimation();
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if (isFromAutoLaunch)
            {
                // The auto_launch key is added only for automatic opens; manual opens leave it out
                // instead of storing false.
                dictionary.Add("auto_launch", true);
            }
            dictionary.Add("offer_index", offerIndex);
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, dictionary);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialOfferBundle, data);
        }
    }

    public void OnClickSpecialOffersButton()
    {
        Debug.Log("lordetec--主界面--OnClickSpecialOffersButton");
        if (m_canTakeButtonsClick)
        {
            RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = true;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("StarterPack Button");
            ResetAnimation();
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // A seasonal chef offer takes precedence; a negative index means there is none, and
            // the priority offer index is used instead.
            int seasonalChefOfferIndex = RYSpecialOfferManagerBundle.SharedInstance().GetSeasonalChefOfferIndex();
            if (seasonalChefOfferIndex < 0)
                seasonalChefOfferIndex = RYSpecialOfferManagerBundle.SharedInstance().GetPriorityOfferIndex();
            dictionary.Add("offer_index", seasonalChefOfferIndex);
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, dictionary);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialOfferBundle, data);
        }
    }

    private void CheckLoginToGameCenter()
    {
        // Reads a one-shot flag: when it is 1, it is reset to 0 before anything else, so the Game
        // Center sync check runs at most once per time the flag is set.
        int isFirstLaunch = PlayerPrefs.GetInt("IsFirstLaunch", 1);
        int shouldLoginToGameCenterAfterAbruptLogOut = PlayerPrefs.GetInt("enable_gc_login", 0);
        if (shouldLoginToGameCenterAfterAbruptLogOut == 1)
        {
            PlayerPrefs.SetInt("enable_gc_login", 0);
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn())
            {
                CheckForSync();
            }
        }
    }

    /// <summary>
    /// Looks for cloud progress for a signed-in Facebook or Game Center user, unless the player
    /// already chose to continue syncing or the should_check_sync flag is off.
    /// </summary>
    public void CheckForSync()
    {
        int isSyncContinueClicked = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        bool shouldCheckForSync = PlayerPrefs.GetInt("should_check_sync", 0) == 1 ? true : false;
        // Cleared on every call; CanDisplaySyncDialogue sets it again when it shows the sync
        // dialogue.
        displayedSyncDialogue = false;
        if (isSyncContinueClicked != 1 && shouldCheckForSync)
        {
            if ((RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) ||
                (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null))
            {
                // On success the reply's quick_data is a JSON string holding the cloud save; a
                // Failure reply instead posts local progress to the server, and any other status
                // does nothing.
                RYServerInterface.SharedInstance().CheckBestGame(delegate (RYServerResponse resp)
                {
                    if (resp.m_status == eResponseStatus.Success)
                    {
                        if (resp.m_data != null)
                        {
                            Dictionary<string, object> data = resp.m_data as Dictionary<string, object>;
                            if (data != null && data.ContainsKey("quick_data"))
                            {
                                Dictionary<string, object> bestGameValues = (Dictionary<string, object>)MiniJSON.Json.Deserialize(data["quick_data"].ToString());
                                if (bestGameValues != null)
                                {
                                    // The level entry is read without a key check, so a save
                                    // without it throws KeyNotFoundException; star and gold
                                    // default to 0.
                                    Int32 cloudLevel = Convert.ToInt32(bestGameValues["level"]);
                                    Int32 stars = bestGameValues.ContainsKey("star") ? Convert.ToInt32(bestGameValues["star"]) : 0;
                                    Int32 goldBars = bestGameValues.ContainsKey("gold") ? Convert.ToInt32(bestGameValues["gold"]) : 0;

                                    int userHighestLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;

                                    // The cloud values are stored in PlayerPrefs for the sync
                                    // dialogue, and HasCloudProgress set to 1 is what lets
                                    // CanDisplaySyncDialogue show it.
                                    PlayerPrefs.SetInt("GameSync_HasCloudProgress", 1);
                                    PlayerPrefs.SetInt("GameSync_CloudLevel", cloudLevel);
                                    PlayerPrefs.SetInt("GameSync_Stars", stars);
                                    PlayerPrefs.SetInt("GameSync_GOldBars", goldBars);
                                }
                            }
                        }
                    }
                    else if (resp.m_status == eResponseStatus.Failure)
                    {
                        RYGameSyncManager.SharedInstance().PostUserProgressToServer();
                    }
                });
            }

            // CanDisplaySyncDialogue reads HasCloudProgress from PlayerPrefs, so it sees this
            // request's result only if the callback above has already run.
            if (!displayedSyncDialogue)
            {
                CanDisplaySyncDialogue();
            }
        }
    }

    /// <summary>
    /// Shows the sync dialogue only when the player has not chosen to continue, the level map is
    /// the current UI, a Facebook or Game Center user is signed in and cloud progress is stored.
    /// When called from the pre-pointer chain with no dialogue shown, it calls PrePointerChecks so
    /// the chain continues; when the dialogue is shown, m_isSyncDialogueFromPrePoiCheck records the
    /// origin instead.
    /// </summary>
    public void CanDisplaySyncDialogue(bool fromPrePointer = false)
    {
        int isSyncContinueClicked = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        int hasCloudProgress = PlayerPrefs.GetInt("GameSync_HasCloudProgress", 0);
        bool can_display_dialogue = isSyncContinueClicked != 1 && RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == Almevia.UserInterface.UserInterfaceStates.LevelMap;
        if (((RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) ||
            (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null)) &&
            can_display_dialogue)
        {
            if (hasCloudProgress == 1)
            {
                m_isSyncDialogueFromPrePoiCheck = fromPrePointer;
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary["alert_type"] = SimpleAlertTypes.eGameSyncDialogue;
                dictionary["bob_animation_name"] = "choose_01";
                displayedSyncDialogue = true;
                RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
            }
            else if (fromPrePointer)
            {
                PrePointerChecks();
            }
        }
        else
        {
            // Any failed condition discards the stored cloud-progress flag, so a later call will
            // not show stale cloud data.
            PlayerPrefs.SetInt("GameSync_HasCloudProgress", 0);
            if (fromPrePointer)
            {
                PrePointerChecks();
            }
        }
    }

    private IEnumerator DisplayPromotionalIAPDialogue()
    {
        // Compares completed levels against the last pay gate level. The list must not be empty:
        // with no gates the index is -1 and the List indexer throws ArgumentOutOfRangeException.
        int lastLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;
        int playGatelevel = RYPayGateManager.SharedInstance().PayGateLevel().Count;
        if (lastLevel >= RYPayGateManager.SharedInstance().PayGateLevel()[playGatelevel - 1])
        {
            if (RYPromotionPopUpManager.SharedInstance().IS_PROMOTIONAL_IAP_WORKING)
            {
                if (RYPromotionPopUpManager.SharedInstance().SHOULD_DISPLAY_PROMOTIONAL_PAGE)
                {
                    yield return new WaitForSeconds(2); //To give time for unlock animation to finish completely.
                    // Taps are blocked and the promotional offer recorded as the pending next
                    // dialogue before the screen opens, marked as an automatic launch.
                    m_canTakeButtonsClick = false;
                    mNxtDialogue = NextDialogueEnums.ePromtionalOffer;
                    hasDialogue = true;
                    Dictionary<string, object> promotionIAPDisplayDetails = new Dictionary<string, object>();
                    promotionIAPDisplayDetails["auto_launch"] = true;
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.PromotionalIAPScreen, promotionIAPDisplayDetails);
                }
            }
        }
        yield break;
    }

    //Load Chef Spine for Chef Unlock Animaiton
    private void LoadChefSpineAsset()
    {
        // Preloads the skeleton data only once more than two levels are complete.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count > 2)
        {
            RYCellDisplayManager.SharedInstance().getUIBobSpineData().GetSkeletonData(false);
        }
    }

    //点击返回主界面，打开后执行的方法
    public override void OnDialogueEntryAnimationCompleted()
    {
        Debug.Log("lordetec--LevelMapScreen--打开");
        // The date key makes the reset daily: the first opening on a given local date sets
        // GoldCount to 5 and StarCount to 10 and stores a key for that date, so later openings
        // that day keep the remaining counts.
        String currentDate_String = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.HasKey(currentDate_String) == false)
        {
            Debug.Log("sasa保存的日期是：" + currentDate_String);
            PlayerPrefs.SetInt("GoldCount", 5);
            PlayerPrefs.SetInt("StarCount", 10);
            PlayerPrefs.SetInt(currentDate_String, 1);
        }
        Debug.Log("sasa剩余的星星次数：" + PlayerPrefs.GetInt("StarCount") + "sasa剩余的金币次数：" + PlayerPrefs.GetInt("GoldCount"));
        // Native ads are skipped on the first opening of a session and shown on every later one,
        // since the flag is cleared right after.
        if (!MyAdvertisementManager.isFirstInGame)
        {
            MyAdvertisementManager.OnShowNativeAds(2);
        }
        MyAdvertisementManager.isFirstInGame = false;
        // Any exception thrown inside this block is logged with its message only, and the
        // remaining steps of the block are skipped.
        try
        {
            base.OnDialogueEntryAnimationCompleted();
            //循环播放地图背景音乐
            if (RYSoundManager.SharedInstance().IsBGMusicPlaying(AudioClips.level_map) == false)
            {
                RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, true, 0f, 0.6f);
            }
            RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(false);
            CheckForRewardsByReferral();
            StartCoroutine(RYChunkManager.SharedInstance().StartGame(delegate (bool resp)
            {
                // Setup in this callback follows the chunk load: listeners are re-enabled, sync
                // and Game Center checks run, and the pre-pointer checks are scheduled.
                OnEnable();
                if (RYConfigManager.SharedInstance().checkForOnlineSupport()) //For implementing listeners
                {
                    RYServerInterface.SharedInstance().CheckRepetiveNetwork();
                }

                CheckForSync();

                CheckLoginToGameCenter();

                // The city title position is cached for later animation of that text.
                m_CityTitleTextPos = m_CityTitleText.transform.position;

                if (!m_fromNewWorldUnlock)
                {
                    // After a new-world unlock, the next dialogue is left unchanged instead of
                    // being set to rate-us.
                    mNxtDialogue = NextDialogueEnums.eRateUs;
                }

                // Cancelling first ensures a repeated callback leaves one pending
                // PrePointerChecks, run 0.5 s later, instead of several.
                CancelInvoke("PrePointerChecks");
                Invoke("PrePointerChecks", 0.5f);

                ResetAnimation();
                StartAnimation();
            }));

            //检查达到某些特定的关卡后，加载支付相关的界面
            Int32 completedRuns = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            List<Int32> payGateLevel = RYPayGateManager.SharedInstance().PayGateLevel();
            for (int i = 0; i < payGateLevel.Count; i++)
            {
                if (completedRuns >= payGateLevel[i])
                {
                    RYChunkManager.SharedInstance().checkForShowPlayGateSprite(payGateLevel[i]);
                }
            }

            RYRobinHoodEventManager.SharedInstance().SendUserEvent();

            RYSpecialOfferManagerBundle.SharedInstance().CheckForSpecialOffers();
            WatchSDK_UI.SharedInstance().SendAppleWatchDeviceToken();
            RYLocalNotificationDetails details = RYLocalNotificationDetails.SharedInstance();

            // The prompt flag is cleared before the login dialogue opens, so it shows once per
            // time the flag is set.
            if (RYRemyExtraDataHolderManager.SharedInstance().SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT)
            {
                RYRemyExtraDataHolderManager.SharedInstance().SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT = false;
                RYSubscriptionManager.SharedInstance().DisplaySubscriptionLoginDialogue();
            }
        }
        catch (Exception e)
        {
            Debug.Log("lordetec--捕获异常：" + e.Message);
        }
    }

    /// <summary>
    /// The highlight is refreshed at once from the rewards already known, and again when a fetch
    /// reports success.
    /// </summary>
    private void CheckForRewardsByReferral()
    {
        RYReferralLinkManager.SharedInstance().FetchCreditRewards(delegate (bool resp)
        {
            if (resp)
                CheckForReferralNotificationHighlight();
        });
        CheckForReferralNotificationHighlight();
    }

    private void CheckForReferralNotificationHighlight()
    {
        // The badge on the support button shows while either the install reward or the referral
        // reward is above zero.
        if (RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD > 0 || RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD > 0)
        {
            this.SupportButtonCountParent.gameObject.SetActive(true);
        }
        else
        {
            this.SupportButtonCountParent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loops forever, waiting 60 s per pass, until the coroutine is stopped or its host object is
    /// deactivated or destroyed.
    /// </summary>
    private IEnumerator executeEveryOneMin()
    {
        while (true)
        {
            yield return new WaitForSeconds(60f);
        }
    }
}
