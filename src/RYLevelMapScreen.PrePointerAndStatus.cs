using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine;
using ZaldaLia.ClanSystem;

/// <summary>
/// The level map's pre-pointer checks, its button animations and its event handlers.
/// </summary>
public partial class RYLevelMapScreen : RYUserInterface
{
    // The auto pop-ups that take turns, one a day: 1 refer a friend / special chef offer, 2 auto chef upgrade.
    private const int kRoundRobinScreens = 2;

    bool m_isForChefUpgrade;
    bool hasDialogue;
    Coroutine m_startAnimationRoutine;

    #region PRE_POINTER_CHECKS
    /// <summary>
    /// Runs the next check of the pass that the map makes before it shows the level pointer. The checks
    /// go in NextDialogueEnums order from mNxtDialogue; each one either shows its pop-up, whose closing
    /// calls this again, or calls this at once to move on. After the last one the pointer is updated.
    /// </summary>
    public void PrePointerChecks()
    {
        CancelInvoke("PrePointerChecks");
        if (mNxtDialogue >= NextDialogueEnums.eNone)
        {
            OnPrePointerChecksFinished();
            return;
        }
        if (!gameObject.activeInHierarchy)
        {
            // The map was left: the pass starts again when the map is shown again.
            m_prePointerCheckExecuting = false;
            return;
        }
        m_prePointerCheckExecuting = true;
        NextDialogueEnums step = mNxtDialogue;
        mNxtDialogue = step + 1;
        IEnumerator check = PrePointerCheckFor(step);
        if (check != null)
            StartCoroutine(check);
        else
            PrePointerChecks();
    }

    /// <summary>The check for one step; null for a step that shows nothing here.</summary>
    private IEnumerator PrePointerCheckFor(NextDialogueEnums inStep)
    {
        switch (inStep)
        {
            case NextDialogueEnums.eRateUs: return PrePointerChecksRateUs();
            case NextDialogueEnums.eDailyLogin: return CheckForDailyLogin();
            case NextDialogueEnums.eVersionUpgrade: return PrePointerChecksVersionUpgrade();
            case NextDialogueEnums.eReferralRewards: return PrePointerChecksReferral();
            case NextDialogueEnums.eFreeCreditNotification: return PrePointerChecksLocalNotification();
            case NextDialogueEnums.eFreeCreditRewards: return PrePointerChecksSupportCredit();
            case NextDialogueEnums.eRobinhoodFreeCreditRewards: return PrePointerChecksRobinhood();
            case NextDialogueEnums.eAchievementsAutoOpen: return new CheckForAchievementIterator(0) { self = this };
            case NextDialogueEnums.ePushNotification: return PrePointerChecksPush();
            case NextDialogueEnums.eSpecialoffers: return WaitAndOpenSpecialOffersButton();
            case NextDialogueEnums.eAutoChefUpgrade: return CheckForChefChanges();
            case NextDialogueEnums.eFriendBeaten: return PrePointerChecksFriendsBeaten();
            case NextDialogueEnums.eEnterName: return PrePointerChecksEnterName();
            case NextDialogueEnums.eCrewLetsTeamUp: return PrePointerChecksLetsTeamUp();
            case NextDialogueEnums.eJoinAChefCrew: return PrePointerChecksJoinCrew();
            case NextDialogueEnums.eSpinwheelAutoOpen: return PrePointerChecksSpinWheel();
            case NextDialogueEnums.eNewGameAlert: return PrePointerChecksNewGameAlert();
            case NextDialogueEnums.eSpecialChefUnlock: return AutoLaunchChefOfferIfNeeded();
            case NextDialogueEnums.eSpecialSingleChefUnlock: return CheckForSpecialSingleChefUnlock();
            case NextDialogueEnums.eGiftTutorial: return new CheckForGiftTutorialIterator(0) { self = this };
            case NextDialogueEnums.eSpecialEvent: return new CheckForSpecialEventAutoPopUpIterator(0) { self = this };
            case NextDialogueEnums.eBoosterUnlock: return new CheckForBoosterUnlockIterator(0) { self = this };
            case NextDialogueEnums.eAfter220Level: return new CheckForMoreLevelsToComeIterator(0) { self = this };
            case NextDialogueEnums.eSubscriptionExpire: return new CheckForSubscriptionInfoIterator(0) { self = this };
            case NextDialogueEnums.eSubscriptionDialyLoginGold: return new CheckForSubscriptionDailyLoginIterator(0) { self = this };
            case NextDialogueEnums.eChefTutorialCheck: return cacheStartTutorial(true);
            case NextDialogueEnums.eNewWorldUnlock: return CheckForNewChunkUnlock();
            case NextDialogueEnums.eDeeplinkRewardDialogue: return CheckForDeeplinkReward();
            case NextDialogueEnums.eGameSyncDialogue: return CheckForSyncDialogue();
            case NextDialogueEnums.ePromotionalInAppCreditItems: return CheckForPromotionalInAppCreditItems();
            case NextDialogueEnums.eTeamSelectionFromWorldUnlock: return CheckForTeamSelectionFromWorldUnlock();
            case NextDialogueEnums.eJournalDayComplete: return checkForJournalTask();
        }
        return null;
    }

    private IEnumerator CheckForSyncDialogue()
    {
        CanDisplaySyncDialogue(true);
        yield break;
    }

    /// <summary>The pass is over: the pointer goes to the level to play; after a won level that level opens.</summary>
    private void OnPrePointerChecksFinished()
    {
        bool wasExecuting = m_prePointerCheckExecuting;
        m_prePointerCheckExecuting = false;
        if (!wasExecuting)
            return;
        RYChunkManager.SharedInstance().UpdateLevelPointer();
        m_isDoneUpdatingLevelPointer = true;
        if (RYUserConfigManager.SharedInstance().animateLevelCell())
        {
            RYUserConfigManager.SharedInstance().setAnimateLevelCell(false);
            StartCoroutine(WaitAndCheckLevel());
        }
    }

    public bool IsPrePointerExecuting()
    {
        return m_prePointerCheckExecuting;
    }

    /// <summary>
    /// The game came back from the background: the checks that the time away can change run again,
    /// now when the map is on top, else once it is on top again (StartAnimation).
    /// </summary>
    public void OnGameResumeRunPrepointerCheck(bool inIsLevelMapOnTop)
    {
        if (m_prePointerCheckExecuting)
            return;
        if (!inIsLevelMapOnTop)
        {
            m_isPrepointerPauseCalled = true;
            return;
        }
        m_isPrepointerPauseCalled = false;
        mNxtDialogue = NextDialogueEnums.eDailyLogin;
        PrePointerChecks();
    }

    /// <summary>A promotional credit was shown: the pass goes on with the next stored promotion, if any.</summary>
    public void SetPrepointerNextDialogueToPromotionalIAP()
    {
        mNxtDialogue = NextDialogueEnums.ePromotionalInAppCreditItems;
    }

    /// <summary>A deep link offer that was shown but not closed (the game ended meanwhile) is offered again.</summary>
    private IEnumerator CheckForDeeplinkReward()
    {
        int deeplinkId = PlayerPrefs.GetInt("deepLink_id", -1);
        if (deeplinkId == -1)
        {
            PrePointerChecks();
            yield break;
        }
        yield return mWait02;
        // The callback only comes when no offer is shown; a shown offer goes on when its dialogue closes.
        RYFacebookManager.SharedInstance().CheckIfDeeplinkOfferDisplay(deeplinkId, shown => PrePointerChecks());
    }

    /// <summary>The items of a bought promotional pack, the oldest first, are credited through the gift pop-up.</summary>
    private IEnumerator CheckForPromotionalInAppCreditItems()
    {
        string storeId = RYUserConfigManager.SharedInstance().GetInAppIDOfPromotion();
        Dictionary<AppleWatchRewardType, int> items = string.IsNullOrEmpty(storeId) ? null : RYInappPromotionManager.SharedInstance().GetCreditItemsForStoreID(storeId);
        if (items == null || items.Count == 0)
        {
            PrePointerChecks();
            yield break;
        }
        yield return mWait02;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, items));
    }

    /// <summary>After a new world unlock the first level of the new world opens.</summary>
    private IEnumerator CheckForTeamSelectionFromWorldUnlock()
    {
        if (!m_fromNewWorldUnlock)
        {
            PrePointerChecks();
            yield break;
        }
        m_fromNewWorldUnlock = false;
        yield return WaitAndCheckLevelExternalCall();
    }

    private bool IsLevelMapOnTop()
    {
        RYUserInterface current = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
        return current != null && current.UI_STATE == UserInterfaceStates.LevelMap;
    }
    #endregion

    #region ROUND_ROBIN
    /// <summary>
    /// One auto pop-up of the round robin a day: a pop-up shown today blocks the others; each new day
    /// the turn passes to the next screen, whether or not the last turn showed its pop-up.
    /// </summary>
    private void SetRoundRobinStatus()
    {
        string today = DateTime.Now.Date.ToString();
        string lastShown = PlayerPrefs.GetString("RoundRobinDateString", string.Empty);
        m_roundRobinShown = lastShown == today;
        if (PlayerPrefs.GetString("RoundRobinTurnDate", today) != today)
            PlayerPrefs.SetInt("RoundRobinTurn", PlayerPrefs.GetInt("RoundRobinTurn", 1) % kRoundRobinScreens + 1);
        PlayerPrefs.SetString("RoundRobinTurnDate", today);
    }

    private bool CheckScreenTurn(int inTurn)
    {
        return !m_roundRobinShown && PlayerPrefs.GetInt("RoundRobinTurn", 1) == inTurn;
    }

    /// <summary>The first chef saved for display at launch (unlocked or offered), or -1.</summary>
    private int SpecialChefAvailable()
    {
        List<object> chefs = RYUserConfigManager.SharedInstance().GetChefForLaunchDisplay();
        return chefs != null && chefs.Count > 0 ? Convert.ToInt32(chefs[0]) : -1;
    }

    /// <summary>The crew join prompt counts its showings per day.</summary>
    private void ResetJoincrewDisplayPerdayCount()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("JoinCrew_Perday_Date", string.Empty) != today)
        {
            PlayerPrefs.SetString("JoinCrew_Perday_Date", today);
            PlayerPrefs.SetInt("JoinCrew_Perday_Limit", 0);
        }
    }
    #endregion

    #region ANIMATION
    /// <summary>
    /// The map's buttons come in: the heart pulses, the badge chest, tournament and crew icons are
    /// refreshed and the special offer button grows back; taps wait until this is done.
    /// </summary>
    public void StartAnimation()
    {
        ResetAnimation();
        isAnimating = true;
        StartHeartAnimation();
        CheckForBadgeChest();
        CheckForCrewIconNotification();
        CheckForTournamentButtons();
        m_JournalButton.SetActive(isJournalIconDisplay);
        if (isSpecialOfferShow)
        {
            SpecialOfferButton.transform.localScale = Vector3.zero;
            SpecialOfferButton.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        }
        if (gameObject.activeInHierarchy)
            m_startAnimationRoutine = StartCoroutine(EndStartAnimation());
        else
            isAnimating = false;
        if (m_isPrepointerPauseCalled && IsLevelMapOnTop())
            OnGameResumeRunPrepointerCheck(true);
    }

    private IEnumerator EndStartAnimation()
    {
        yield return mWait07;
        isAnimating = false;
        m_startAnimationRoutine = null;
    }

    /// <summary>Stops the map's animations and puts the buttons at rest, before another screen shows.</summary>
    public void ResetAnimation()
    {
        if (m_startAnimationRoutine != null)
        {
            StopCoroutine(m_startAnimationRoutine);
            m_startAnimationRoutine = null;
        }
        HeartImage.DOKill();
        HeartImage.localScale = Vector3.one;
        SpecialOfferButton.transform.DOKill();
        SpecialOfferButton.transform.localScale = isSpecialOfferShow ? Vector3.one : Vector3.zero;
        mBadgeChest.transform.DOKill();
        mSpecialEventButton.transform.DOKill();
        mSpecialEventButton.transform.localScale = Vector3.one;
        isAnimating = false;
    }

    private void EventPlayCityNameAnim(string inCityTitle)
    {
        isNameAnimating = true;
        m_CityTitleText.text = inCityTitle;
        m_CityTitleText.transform.DOKill();
        m_CityTitleText.transform.localScale = Vector3.zero;
        m_CityTitleText.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => isNameAnimating = false);
    }

    /// <summary>The Chinese build has no Facebook: its button is hidden.</summary>
    private void OnChinesization()
    {
        isFBShow = false;
        FBButton.gameObject.SetActive(false);
    }
    #endregion

    #region TOURNAMENTS
    /// <summary>The tournaments are fetched again; the buttons show once the managers are ready.</summary>
    private void CheckForTournamentButtons()
    {
        if (!gameObject.activeInHierarchy)
            return;
        RYTournmentManager.Instance.FetchUpdatedTournamentDetails();
        RYIndividualTournamentManager.Instance.FetchUpdatedTournamentDetails();
        StopCoroutine("DisplayTournamentButton");
        StopCoroutine("IndividualTournament");
        StartCoroutine("DisplayTournamentButton");
        StartCoroutine("IndividualTournament");
    }

    private void OnClanJoinOrLeave(bool inIsMember)
    {
        if (!inIsMember)
            m_intraTournamentButton.SetActive(false);
        CheckForTournamentButtons();
    }

    /// <summary>The intra crew tournament's time left (empty once over); badges won meanwhile make the chest jump.</summary>
    private void UpdateIntraTournamentTimer(string inTimerText)
    {
        RYTournamentManagerIntra intra = RYTournamentManagerIntra.SharedInstance();
        bool show = ClanManager.Instance.IsMemberOfClan && intra.CURRENT_INTRA_TOURNAMENT_INFO != null;
        m_intraTournamentButton.SetActive(show);
        if (!show)
            return;
        m_tournamentIntraTimerText.text = string.IsNullOrEmpty(inTimerText) ? RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished") : inTimerText;
        if (RYRemyExtraDataHolderManager.SharedInstance().TOURNAMENT_INTRA_BADGE_COLLECTED && IsLevelMapOnTop())
        {
            RYRemyExtraDataHolderManager.SharedInstance().TOURNAMENT_INTRA_BADGE_COLLECTED = false;
            m_IntraTournamentSpine.PlaySpineAnimation("Update3", false, complete => m_IntraTournamentSpine.PlaySpineAnimation("Idle", true, null));
        }
    }

    /// <summary>The inter crew button shows the crew's rank and the time left; a reward to claim makes the chest glow.</summary>
    private void InterCrewIconAnimation()
    {
        canUpdateInterTimer = false;
        ServerResponseTournamentDetails info = RYTournmentManager.Instance.CurrentInterCrewTournament;
        if (!m_interTournamentButton.activeSelf || info == null || info.TournamentDetail == null)
            return;
        string tournamentId = info.TournamentDetail.TournamentID;
        m_templateID = info.TournamentDetail.TournamentTemplateID;
        SortedList = RYTournmentManager.Instance.GetCurrentCrewLeaderBoard(tournamentId, LeaderBoardType.eInterClanLeaderBoard) ?? new List<GeneralLeaderboard>();
        int rank = SortedList.FindIndex(entry => entry.ID == ClanManager.Instance.ClanID) + 1;
        mTournamentInterCrewRankText.text = rank > 0 ? rank.ToString() : string.Empty;
        m_playerHasParticipated = RYTournmentManager.Instance.GetTournamentScore(tournamentId) > 0;
        bool isOver = RYTournmentManager.Instance.GetRemainingTime(m_templateID).TotalSeconds <= 0;
        bool canClaim = isOver && m_playerHasParticipated && !RYTournmentManager.Instance.IsRewardClaimed(m_templateID);
        SetTournamentState(isOver, canClaim);
        // Update refreshes the time left each second while it runs.
        canUpdateInterTimer = !isOver;
        if (isOver)
            m_tournamentInterTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
        m_InterTournamentSpine.PlaySpineAnimation(canClaim ? "Target Achieved_Ready to Open" : "Idle", true, null);
    }

    /// <summary>The individual tournament button shows the player's rank and the time left.</summary>
    private void IndividualCrewIconAnimation()
    {
        canUpdateIndiviTimer = false;
        RYIndividualTournamentManager manager = RYIndividualTournamentManager.Instance;
        ServerResponseTournamentDetails info = manager.CurrentIndividualCrewTournament;
        if (!m_individual_TournamentButton.activeSelf || info == null || info.TournamentDetail == null)
            return;
        string tournamentId = info.TournamentDetail.TournamentID;
        int templateId = info.TournamentDetail.TournamentTemplateID;
        List<GeneralLeaderboard> board = manager.GetCurrentCrewLeaderBoard(tournamentId) ?? new List<GeneralLeaderboard>();
        int rank = board.FindIndex(entry => entry.ID == manager.GetUID()) + 1;
        m_individual_tournament_rank_text_base.SetActive(rank > 0);
        m_individual_tournament_rank_text.text = rank > 0 ? rank.ToString() : string.Empty;
        bool isOver = manager.GetRemainingTime(templateId).TotalSeconds <= 0;
        bool canClaim = isOver && manager.GetTournamentScore(tournamentId) > 0 && !manager.IsRewardClaimed(templateId);
        canUpdateIndiviTimer = !isOver;
        if (isOver)
            m_tournamentIndiviTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
        m_IndividualTournamentSpine.PlaySpineAnimation(canClaim ? "Target Achieved_Ready to Open" : "Idle1", true, null);
    }

    private void SetTournamentState(bool inIsOver, bool inCanClaim)
    {
        tounamentState = inIsOver ? TournamentState.eFinished : (m_playerHasParticipated ? TournamentState.eParticipated : TournamentState.eIdle);
        tournamentFinishedState = !inIsOver ? TournamentFinishedStateLevelMap.eNone : (inCanClaim ? TournamentFinishedStateLevelMap.eClaim : TournamentFinishedStateLevelMap.eNoClaim);
    }
    #endregion

    #region SUBSCRIPTION
    private void OnSubscriptionInitialized()
    {
        RYSubscriptionManager subscription = RYSubscriptionManager.SharedInstance();
        bool isActive = subscription.IS_SUBCRIPTION_ACTIVE && subscription.CURRENT_SBCPTN_INFO != null;
        m_subscriptionButton.SetActive(subscription.IS_SUB_INITIALIZED);
        m_sub_mode_text.text = RYLocalizationManager.SharedInstance().getLocalizedString(isActive ? subscription.CURRENT_SBCPTN_INFO.PACK_NAME : "subscription");
        if (!isActive || !subscription.HAS_FREE_TRIAL)
            OnSubscriptionFreeTrialTimerFinished();
        SetSubscriptionHeartUI();
    }

    /// <summary>A subscriber's hearts show on their own panel.</summary>
    private void SetSubscriptionHeartUI()
    {
        bool isActive = RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE;
        m_Heart_Subs_Parent.SetActive(isActive);
        m_Heart_Normal_Parent.SetActive(!isActive);
    }

    private void OnSubscriptionFreeTrialTimerLevelMap(string inTimerText)
    {
        m_sub_freetrial_timer_bg.SetActive(!string.IsNullOrEmpty(inTimerText));
        m_sub_freetrial_timer_text.text = inTimerText;
    }

    private void OnSubscriptionFreeTrialTimerFinished()
    {
        m_sub_freetrial_timer_bg.SetActive(false);
        m_sub_freetrial_timer_text.text = string.Empty;
    }

    private void OnEventSubscriptionActivated(bool inIsActive)
    {
        OnSubscriptionInitialized();
    }

    public void DisplaySubExpiredUI()
    {
        DisplaySubscriptionInfo("subscription_header_timeexpire", "subscription_desc_timeexpire", true);
    }

    public void DisplayFreeTrialOverUI()
    {
        DisplaySubscriptionInfo("subscription_header_freetrialexpire", "subscription_desc_freetrialexpire", false);
    }

    public void DisplayAutorenewdUI()
    {
        DisplaySubscriptionInfo("subscription_header_packrenewd", "subscription_desc_packrenewd", true);
    }

    /// <summary>The subscription notice shown outside the pre-pointer pass (the pass shows the same ones itself).</summary>
    private void DisplaySubscriptionInfo(string inTitleKey, string inDescKey, bool inTitleNamesPack)
    {
        SubscriptionInfo info = RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO;
        if (info == null)
            return;
        RYLocalizationManager localization = RYLocalizationManager.SharedInstance();
        string packName = localization.getLocalizedString(info.PACK_NAME);
        string title = localization.getLocalizedString(inTitleKey);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("subscriptionPackType", info.PACK_TYPE);
        data.Add("localized_title", inTitleNamesPack ? string.Format(title, packName) : title);
        data.Add("localized_desc", string.Format(localization.getLocalizedString(inDescKey), packName));
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, data));
    }
    #endregion

    #region SPECIAL_EVENT_BUTTON
    /// <summary>Opens the special event (its bundle is loaded at start); the pre-pointer pass may open it by itself.</summary>
    public void OnClickSpecialEventButton()
    {
        bool fromPrePointer = m_specialEventPrePointerMove;
        m_specialEventPrePointerMove = false;
        if (!fromPrePointer && (!m_canTakeButtonsClick || isAnimating))
            return;
        if (RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("SpecialEvent Button");
        PlayerPrefs.SetInt("specialEventInfoShownOnce", 1);
        RYSpecialEventManager.SharedInstance().StartTimer();
        ResetAnimation();
        RYChunkManager.SharedInstance().ResetValues(false);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen, null);
    }
    #endregion

    #region EVENTS
    void OnDisable()
    {
        CancelInvoke("CheckButtonState");
        GameEventManager events = GameEventManager.Instance;
        events.LevelPressed -= LevelPressed;
        events.EventSetEnergyText -= EventSetEnergyText;
        events.EventSetEnergyTimerText -= EventSetEnergyTimerText;
        events.UpdateStarsCurrency -= UpdateStarsCurrency;
        events.UpdateGoldCurrency -= UpdateGoldCurrency;
        events.EventPlayCityNameAnim -= EventPlayCityNameAnim;
        events.EventUpdateSpecialOfferTimer -= UpdateTimerText;
        events.EventUpdateLocalStarterPackTimer -= UpdateTimerText;
        events.EventCompleateSpecialOfferTimer -= CompletedTimer;
        events.EventCompleateLocalStarterPackTimer -= CompletedTimer;
        events.EventUpdateUnlimitedLivesTimer -= UpdateUnlimitedLivesTimerText;
        events.EventCompleteUnlimitedLivesTimer -= CompleteUnlimitedLivesTimerText;
        events.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        events.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
        events.SpecialEventTimerTextWithDHM -= OnSpecialEventTimerUpdate;
        events.EventForcedTutorialClicked -= OnForcedtutClicked;
        events.EventUnlimitedHeartActivated -= CheckForUnlimitedLives;
        events.IntraTournamentTimerUpdate -= UpdateIntraTournamentTimer;
        events.EventSubscriptionInitialized -= OnSubscriptionInitialized;
        events.SubscriptionFreeTrialTimerLevelMap -= OnSubscriptionFreeTrialTimerLevelMap;
        events.SubscriptionFreeTrialTimerFinished -= OnSubscriptionFreeTrialTimerFinished;
        events.EventSubscriptionActivated -= OnEventSubscriptionActivated;
        events.EventTournamentButtonShow -= OnClanJoinOrLeave;
        events.EventServerTimeUpdated -= CheckSpinTimer;
        events.EventServerTimeUpdated -= CheckSpecialEvent;
    }

    /// <summary>RYSimpleDialogue's close button was pressed (not its action button).</summary>
    public void SimpleDialogueCloseButtonPressed()
    {
        m_simpleDialogueClosePressed = true;
    }

    /// <summary>A dialogue that a pre-pointer check showed was closed: the pass goes on.</summary>
    private void OnSimpleDialogueClosed(int inAlertType)
    {
        SimpleAlertTypes type = (SimpleAlertTypes)inAlertType;
        bool closePressed = m_simpleDialogueClosePressed;
        m_simpleDialogueClosePressed = false;
        if (type == SimpleAlertTypes.eInfoScreen)
            m_fromTimeExpiredDialoge = false;
        bool goOn = false;
        if (type == SimpleAlertTypes.eCommonSlideInPanel && m_isMoreLevelsIndication)
        {
            m_isMoreLevelsIndication = false;
            goOn = true;
        }
        else if (type == SimpleAlertTypes.eGameSyncDialogue && m_isSyncDialogueFromPrePoiCheck)
        {
            m_isSyncDialogueFromPrePoiCheck = false;
            goOn = true;
        }
        else if (type == SimpleAlertTypes.eCommonSuccess || (type == SimpleAlertTypes.eVersionUpgrade && closePressed))
        {
            goOn = LastPrePointerStepWas(NextDialogueEnums.eVersionUpgrade);
        }
        else if (type == SimpleAlertTypes.eCreditFreeOffer)
        {
            goOn = LastPrePointerStepWas(NextDialogueEnums.eDeeplinkRewardDialogue);
        }
        if (goOn)
            PrePointerChecks();
    }

    private bool LastPrePointerStepWas(NextDialogueEnums inStep)
    {
        return m_prePointerCheckExecuting && mNxtDialogue == inStep + 1;
    }

    /// <summary>A tap on a forced level map tutorial (41, 43) ends it; the next one points at the chef button.</summary>
    private void OnForcedtutClicked(int inValue)
    {
        RYTutorialManager tutorials = RYTutorialManager.SharedInstance();
        RYTutorialDetail tutorial = tutorials.CURRENT_TUTORIAL;
        if (tutorial == null || !tutorials.TUTORIAL_IN_VIEW || !IsLevelMapOnTop()
            || RYTutorialDetailsManager.SharedInstance().GetUserInterfaceForTutorial(tutorial.TUTORIAL_ID) != UserInterfaceStates.LevelMap)
            return;
        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
        tutorials.TriggerCurrentTutorialExecuted();
        if (tutorials.CURRENT_TUTORIAL != null && (tutorials.CURRENT_TUTORIAL.TUTORIAL_ID == 42 || tutorials.CURRENT_TUTORIAL.TUTORIAL_ID == 44))
            tutorials.DisplayTheCurrentTutorial();
    }

    /// <summary>The chef button was tapped while the tutorial pointing at it showed: that tutorial is done.</summary>
    private void TutorialWasInView()
    {
        if (!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
            return;
        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
    }

    /// <summary>Checks the connection: the tournament buttons need it (and the individual one the player's data, loaded when online).</summary>
    private void OnInternetConnected()
    {
        if (!gameObject.activeInHierarchy)
            return;
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet(isOnline =>
        {
            NetworkConnectionStatus(isOnline);
            if (isOnline)
                CustomDataCheck();
            CheckForTournamentButtons();
        }));
    }

    /// <summary>Support mails waiting (or referral rewards) light the support button's badge.</summary>
    public void UpdateSuppotCount(int inCount)
    {
        if (inCount > 0)
            SupportButtonCountParent.SetActive(true);
        else
            CheckForReferralNotificationHighlight();
    }

    private void UpdateProfile(bool inIsSuccess)
    {
        OnUpdateAnnouncementConfigData(inIsSuccess);
    }

    private void OnUpdateAnnouncementConfigData(bool inIsSuccess)
    {
        AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);
    }

    private bool CanShowSpecialOfferIcon(bool inShouldLoadNewAd)
    {
        isSpecialOfferShow = RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap(inShouldLoadNewAd);
        return isSpecialOfferShow;
    }
    #endregion
}
