/*
 * Drives the level map screen: it holds the serialized references for the screen's buttons,
 * labels, Spine animations and panels, plus the flags and timers that other handlers share.
 * OnEnable registers this instance and subscribes its handlers to GameEventManager events. It then
 * fills the energy, star and gold labels and, when music is enabled, starts level map music. It
 * also decides spin button visibility and shifts panels for iPhone X and tall Android displays.
 * Code that needs server time checks the "current_time_new" PlayerPrefs key; when it is missing,
 * the code subscribes to EventServerTimeUpdated to run again later. The special event code shows
 * or hides the event button and indicators, and when an event has ended it shows a thank-you
 * dialogue and deletes the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Spine.Unity;
using ZaldaLia.ClanSystem;


public partial class RYLevelMapScreen : RYUserInterface
{    
    /// <summary>
    /// Badge chest group: the root object, its Spine gift-box animation, a fill image for progress
    /// and the numeric progress label.
    /// </summary>
    [SerializeField]
    private GameObject mBadgeChest;
    [SerializeField]
    private RYSpineLevelMapGiftBoxUI mBadgeChestSpine;
    [SerializeField]
    private Image mBadgeChestProgress;
    [SerializeField]
    private TextMeshProUGUI mBadgeChestProgressCount;

    /// <summary>
    /// One gift-box Spine animation per tournament kind (intra, inter and individual), matching the
    /// three tournament buttons declared further down.
    /// </summary>
    [SerializeField]
    private RYSpineLevelMapGiftBoxUI m_IntraTournamentSpine;
    [SerializeField]
    private RYSpineLevelMapGiftBoxUI m_InterTournamentSpine;
    [SerializeField]
    private RYSpineLevelMapGiftBoxUI m_IndividualTournamentSpine;  
    [SerializeField]
    private Image iPhonXtapBlockerImage;

    [SerializeField]
    private GameObject mNativeAdsButton;
    [SerializeField]
    private GameObject mNativeAdsimage;
    /// <summary>
    /// Special event widgets. The button, its star row and the indicators are switched on and off
    /// by CheckSpecialEvent and OnSpecialEventTimerComplete.
    /// </summary>
    [SerializeField]
    private GameObject mSpecialEventButton;
    [SerializeField]
    private GameObject mSpecialEventIndicator;
    [SerializeField]
    private Transform mSpecialEventIndicatorAnimator;
    [SerializeField]
    private TextMeshProUGUI mSpecialEventIndicatorText;
    [SerializeField]
    private TextMeshProUGUI mSpecialEventNameText;
    [SerializeField]
    private Image mSpecialEventButtonImage;
    [SerializeField]
    private Image mSpecialEventNamePanelImage;
    [SerializeField]
    private GameObject mSpecialEventStarsParent;
    [SerializeField]
    private Image[] mSpecialEventStars;
    [SerializeField]
    private GameObject mSpecialEventHalloweenIndicator;
    [SerializeField]
    public Image mEventBlocker;
    /// <summary>
    /// Receives the formatted remaining time from OnSpecialEventTimerUpdate whenever that handler
    /// gets a non-empty string.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI mSpecialEventTimer;   
    
    [SerializeField]
    private GameObject mFreeSpinAvailableIndicator;   
    [SerializeField]
    private GameObject mFreeSpinAvailableHandIndicator;
    [SerializeField]
    private GameObject mSpinButton;
    /// <summary>
    /// Spin wheel widgets. mSpinButton is shown or hidden in OnEnable and CheckSpinTimer according
    /// to config and whether server time is known.
    /// </summary>
    [SerializeField]
    private GameObject mTimerBackground;
    
    
    [SerializeField]
    private Button starButton;
    [SerializeField]
    private Button GoldButton;
    [SerializeField]
    private Button HeartButton;
    [SerializeField]
    private RectTransform HeartImage;
    [SerializeField]
    private Image MeButton;
    [SerializeField]
    private Button SettingButton;
    [SerializeField]
    private Button AchivementButton;
    [SerializeField]
    private GameObject AchievementButtonCountParent;
    [SerializeField]
    private TextMeshProUGUI AchievementButtonCountText;
    [SerializeField]
    private Button SupportButton;
    [SerializeField]
    private GameObject SupportButtonCountParent;
    
    [SerializeField]
    private Button FBMsgButton;
    [SerializeField]
    private GameObject AnnouncementIndicator;
    [SerializeField]
    private TextMeshProUGUI FbMsgButtonCountText;

    [SerializeField]
    private TextMeshProUGUI mFreeSpinText;
    [SerializeField]
    private TextMeshProUGUI mTimer;
    [SerializeField]
    private TextMeshProUGUI mTimerText;
    [SerializeField]
    private TextMeshProUGUI currentEnergyText;
    [SerializeField]
    private TextMeshProUGUI timeText;
    [SerializeField]
    private TextMeshProUGUI StarCurrencyText;
    [SerializeField]
    private TextMeshProUGUI GoldCurrencyText;
   
    [SerializeField]
    private GameObject mProgressButton;

    [SerializeField]
    private GameObject mExtraLevelButton;
    [SerializeField]
    private Button SpecialOfferButton;    
   
    [SerializeField]
    private Button FBButton;
    [SerializeField]
    private RYSpineUISocialLogin FBButtonSpine;
    [SerializeField]
    private TextMeshProUGUI m_CityTitleText;

    [SerializeField]
    private GameObject m_SplashScreen;
    [SerializeField]
    public Image mSplashImage;

    [SerializeField]
    private GameObject[] m_LoadingBlocks;
    [SerializeField]
    private TextMeshProUGUI m_unlimitedText;
    [SerializeField]
    private TextMeshProUGUI m_unlimitedLivesTimerText;

    private Vector3 m_CityTitleTextPos;
    [SerializeField]
    private TextMeshProUGUI m_specialOfferTimerText;    
    [SerializeField]
    private RYSpineUISpecialOfferBOB m_specialOfferBOBSpine;
    [SerializeField]
    private RYSpineUISpecialOfferMelon m_specialOfferMelonSpine;
    [SerializeField]
    private RYGenericUISpineAnimation m_seasonalChefOfferSpine;
    [SerializeField]
    private TextMeshProUGUI m_TipsString;
    [SerializeField]
    private TextMeshProUGUI m_loadingPercentageValue;
    [SerializeField]
    private TextMeshProUGUI m_loadingCountWithOutOfCount;
    [SerializeField]
    private GameObject m_goldCurrencyIcon;
    [SerializeField]
    private GameObject m_starCurrencyIcon;
    [SerializeField]
    private GameObject m_ScreenShotButtonEnglish;
    [SerializeField]
    private GameObject m_ScreenShotButtonOther;

    [SerializeField]
    private GameObject m_JournalButton;
    [SerializeField]
    private RectTransform m_topPanelLevelMap;
    [SerializeField]
    private RectTransform m_bottomPanelChefHat;
    [SerializeField]
    private SkeletonDataAsset m_ElfChefOfferSkelitonDataAssets;

    [SerializeField]
    private GameObject m_individual_TournamentButton;
    [SerializeField]
    private GameObject m_interTournamentButton;
    [SerializeField]
    private GameObject m_intraTournamentButton; 
    [SerializeField]
    private GameObject m_individual_tournament_rank_text_base;
    [SerializeField]
    private TextMeshProUGUI m_individual_tournament_rank_text;
    [SerializeField]
    private TextMeshProUGUI m_tournamentIndiviTimerText;
    [SerializeField]
    private TextMeshProUGUI m_tournamentIntraTimerText;
    [SerializeField]
    private TextMeshProUGUI m_tournamentInterTimerText;
    [SerializeField]
    private TextMeshProUGUI mTournamentInterCrewRankText;
    bool isEventOffershow = false;
    bool isSpecialOfferShow = false;
    bool isChefBoxShow = false;
    bool isFBShow = true;
    bool isNameAnimating;
    bool isAnimating = true;
    /// <summary>
    /// Cached WaitForSeconds objects that coroutines can yield again and again without allocating a
    /// new one each time; the suffix gives the delay, e.g. mWait02 is 0.2 s, mWait002 is 0.02 s and
    /// mWait3Sec is 3 s.
    /// </summary>
    WaitForSeconds mWait01 = new WaitForSeconds(0.1f);
    WaitForSeconds mWait02 = new WaitForSeconds(0.2f);
    WaitForSeconds mWait002= new WaitForSeconds(0.02f);
    WaitForSeconds mWait03 = new WaitForSeconds(0.3f);
    WaitForSeconds mWait04 = new WaitForSeconds(0.4f);
    WaitForSeconds mWait3Sec = new WaitForSeconds(3f);
    WaitForSeconds mWait07 = new WaitForSeconds(0.7f);
    WaitForSeconds mWait06 = new WaitForSeconds(0.6f);
    WaitForSeconds mWait05 = new WaitForSeconds(0.5f);
    WaitForSeconds mWait1Sec = new WaitForSeconds(1f);
    
    bool m_isHelpUIFromTutorials;
    bool m_roundRobinShown;
    bool m_specialEventPrePointerMove;
    bool m_isSpecialEventAssetBundleDownloadError;
    bool m_shouldShowTeamSelection;
    /// <summary>
    /// Starts true, so buttons accept clicks until some code clears it.
    /// </summary>
    bool m_canTakeButtonsClick = true;
    bool isDialogueDisplayed;

    bool m_simpleDialogueClosePressed;

    bool m_fromSpecialEventAutoOpen;
    bool m_spinHandIndicatorShown;
    bool m_prePointerCheckExecuting;
    bool m_isPrepointerPauseCalled;

    UserInterfaceStates m_offerScreen;
    /// <summary>
    /// Public and defaults to 1.
    /// </summary>
    public int LEVEL = 1;

    [SerializeField]
    private GameObject mBottomPanel;
    [SerializeField]
    private GameObject mBottomBGPanel;
    [SerializeField]
    private GameObject mExclamationMark;
    [SerializeField]
    private TextMeshProUGUI m_textNew;

    [SerializeField]
    private RectTransform mBottomBGLevelMap;
    [SerializeField]
    private RectTransform mSupportLevelMap;
    [SerializeField]
    private RectTransform mAnnouncementLevelMap;
    [SerializeField]
    private RectTransform mAchievementLevelMap;
    [SerializeField]
    private RectTransform mSettingLevelMap;
    
    [SerializeField]
    private GameObject m_subscriptionButton;
    [SerializeField]
    private TextMeshProUGUI m_sub_mode_text;
    [SerializeField]
    private TextMeshProUGUI m_sub_freetrial_timer_text;
    [SerializeField]
    private GameObject m_sub_freetrial_timer_bg; 
    [SerializeField]
    private GameObject m_Heart_Subs_Parent;
    [SerializeField]
    private GameObject m_Heart_Normal_Parent;
    [SerializeField]
    private TextMeshProUGUI m_Heart_Sub_Value_text;
    [SerializeField]
    private GameObject m_Heart_Sub_Unlimited;

    
    [SerializeField]
    private GameObject m_Special_Event_background;
    /// <summary>
    /// isSpinButtonRequired is written twice in OnEnable; it ends up holding the level-progress
    /// comparison, not the config flag that set the button's visibility.
    /// </summary>
    private bool isActiveExtraLevels;
    private bool isSpinButtonRequired;
    /// <summary>
    /// Cache behind SharedInstance; it is only assigned there, and only while null.
    /// </summary>
    private static RYLevelMapScreen mGlobalRef = null;  
    private bool m_fromTimeExpiredDialoge;   
    /// <summary>
    /// Created empty with the screen object, so code reading it never sees null unless it is
    /// reassigned.
    /// </summary>
    List< GeneralLeaderboard> SortedList = new List< GeneralLeaderboard>();
    int iapCountOfStart;
    object m_adDisplayDetails;

    private bool islevelSet = false;
    /// <summary>
    /// Set to this on every OnEnable; SharedInstance uses it to fill its cache when the cache is
    /// empty.
    /// </summary>
    public static RYLevelMapScreen _Instance;
    private bool AdsRequiredInIap;

    [SerializeField]
    private Transform mCrewIconNotification;
    int prevMsgCount = -1;
    private bool m_isMoreLevelsIndication;
    private bool m_isDoneUpdatingLevelPointer;

    private bool isSpecialEventIconDisplay;
    private bool isReferFriendIconDisplay;
    private bool isJournalIconDisplay;
    private int m_templateID = 0;
    /// <summary>
    /// Null until assigned, since it has no initializer.
    /// </summary>
    private TournamentReward[] rewardList;
    private float mUpdateInterval = 1.0f;
    private float mUpdateTime;
    private bool m_playerHasParticipated;
    private bool m_fromNewWorldUnlock;
    private int m_referFriendAnimCount;
    private bool m_isSyncDialogueFromPrePoiCheck;


    private UserInterfaceCommunicationData m_teamSelectionUserData;
   /// <summary>
   /// Returns the cached reference. On the first call it takes _Instance if an enabled screen has
   /// set it, and otherwise constructs an object. Because the cache is only filled while null, a
   /// later OnEnable that changes _Instance does not change what this returns.
   /// </summary>
   public static RYLevelMapScreen SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = _Instance != null ? _Instance : new RYLevelMapScreen();
        }
        return mGlobalRef;
    }

    int adsIndex;
    int dummyDays = 0;
    bool displayedSyncDialogue;

    int curMsgCount = 0;

    /// <summary>
    /// Runs each time the screen object becomes active. It hides the special event background and
    /// the free-trial timer background, registers this instance, and attaches every handler. It
    /// then seeds the labels from current balances and energy, handles music and the spin button,
    /// and finally applies device-specific panel offsets before OnChinesization.
    /// </summary>
    void OnEnable()
    {
        // Kept hidden until OnSpecialEventTimerUpdate receives a non-empty timer string.
        m_Special_Event_background.SetActive (false);
        m_sub_freetrial_timer_bg.gameObject.SetActive(false);
        _Instance = this;
        // Each subscription removes the handler before adding it. Removing a delegate that is not
        // registered does nothing, and delegates built from the same method on the same instance
        // compare equal. So repeated enables leave one registration per handler instead of
        // stacking duplicates that would fire several times.
        GameEventManager.Instance.LevelPressed -= new GameEventManager.GameEventInt(LevelPressed);
        GameEventManager.Instance.LevelPressed += new GameEventManager.GameEventInt(LevelPressed);

        GameEventManager.Instance.EventSetEnergyText -= new GameEventManager.GameEventString(EventSetEnergyText);
        GameEventManager.Instance.EventSetEnergyText += new GameEventManager.GameEventString(EventSetEnergyText);

        GameEventManager.Instance.EventSetEnergyTimerText -= new GameEventManager.GameEventString(EventSetEnergyTimerText);
        GameEventManager.Instance.EventSetEnergyTimerText += new GameEventManager.GameEventString(EventSetEnergyTimerText);

        GameEventManager.Instance.UpdateStarsCurrency -= new GameEventManager.GameEventLong(UpdateStarsCurrency);
        GameEventManager.Instance.UpdateStarsCurrency += new GameEventManager.GameEventLong(UpdateStarsCurrency);

        GameEventManager.Instance.UpdateGoldCurrency -= new GameEventManager.GameEventLong(UpdateGoldCurrency);
        GameEventManager.Instance.UpdateGoldCurrency += new GameEventManager.GameEventLong(UpdateGoldCurrency);

        GameEventManager.Instance.EventPlayCityNameAnim -= new GameEventManager.GameEventString(EventPlayCityNameAnim);
        GameEventManager.Instance.EventPlayCityNameAnim += new GameEventManager.GameEventString(EventPlayCityNameAnim);

        // Special offer timer updates and local starter pack timer updates both feed the same
        // UpdateTimerText handler, so one label shows whichever timer last reported.
        GameEventManager.Instance.EventUpdateSpecialOfferTimer -= new GameEventManager.GameEventString(UpdateTimerText);
        GameEventManager.Instance.EventUpdateSpecialOfferTimer += new GameEventManager.GameEventString(UpdateTimerText);

        GameEventManager.Instance.EventUpdateLocalStarterPackTimer -= new GameEventManager.GameEventString(UpdateTimerText);
        GameEventManager.Instance.EventUpdateLocalStarterPackTimer += new GameEventManager.GameEventString(UpdateTimerText);
		// Called once with an empty string at enable, before any timer event has arrived.
		UpdateTimerText(string.Empty);

        // Both the special offer timer and the starter pack timer finish through the same
        // CompletedTimer handler.
        GameEventManager.Instance.EventCompleateSpecialOfferTimer -= new GameEventManager.GameEvent(CompletedTimer);
        GameEventManager.Instance.EventCompleateSpecialOfferTimer += new GameEventManager.GameEvent(CompletedTimer);
              
        GameEventManager.Instance.EventCompleateLocalStarterPackTimer -= new GameEventManager.GameEvent(CompletedTimer);
        GameEventManager.Instance.EventCompleateLocalStarterPackTimer += new GameEventManager.GameEvent(CompletedTimer);
        
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= new GameEventManager.GameEventString(UpdateUnlimitedLivesTimerText);
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer += new GameEventManager.GameEventString(UpdateUnlimitedLivesTimerText);

        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= new GameEventManager.GameEvent(CompleteUnlimitedLivesTimerText);
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer += new GameEventManager.GameEvent(CompleteUnlimitedLivesTimerText);
        
        
        GameEventManager.Instance.EventOnSimpleDialogueClose -= new GameEventManager.GameEventInt(OnSimpleDialogueClosed);
        GameEventManager.Instance.EventOnSimpleDialogueClose += new GameEventManager.GameEventInt(OnSimpleDialogueClosed);

        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= new GameEventManager.GameEvent(OnSpecialEventTimerComplete);
        GameEventManager.Instance.EventCompletedForSpecialEventTimer += new GameEventManager.GameEvent(OnSpecialEventTimerComplete);

        GameEventManager.Instance.SpecialEventTimerTextWithDHM -= new GameEventManager.GameEventString(OnSpecialEventTimerUpdate);
        GameEventManager.Instance.SpecialEventTimerTextWithDHM += new GameEventManager.GameEventString(OnSpecialEventTimerUpdate);

        GameEventManager.Instance.EventForcedTutorialClicked -= new GameEventManager.GameEventInt(OnForcedtutClicked);
        GameEventManager.Instance.EventForcedTutorialClicked += new GameEventManager.GameEventInt(OnForcedtutClicked);

        GameEventManager.Instance.EventUnlimitedHeartActivated -= CheckForUnlimitedLives;
        GameEventManager.Instance.EventUnlimitedHeartActivated += CheckForUnlimitedLives;
        
        GameEventManager.Instance.IntraTournamentTimerUpdate -= UpdateIntraTournamentTimer;
        GameEventManager.Instance.IntraTournamentTimerUpdate += UpdateIntraTournamentTimer;

        GameEventManager.Instance.EventSubscriptionInitialized -= new GameEventManager.GameEvent(OnSubscriptionInitialized);
        GameEventManager.Instance.EventSubscriptionInitialized += new GameEventManager.GameEvent(OnSubscriptionInitialized);
        
        GameEventManager.Instance.SubscriptionFreeTrialTimerLevelMap -= OnSubscriptionFreeTrialTimerLevelMap;
        GameEventManager.Instance.SubscriptionFreeTrialTimerLevelMap += OnSubscriptionFreeTrialTimerLevelMap;
        GameEventManager.Instance.SubscriptionFreeTrialTimerFinished -= OnSubscriptionFreeTrialTimerFinished;
        GameEventManager.Instance.SubscriptionFreeTrialTimerFinished += OnSubscriptionFreeTrialTimerFinished;
        GameEventManager.Instance.EventSubscriptionActivated += OnEventSubscriptionActivated;
        GameEventManager.Instance.EventSubscriptionActivated -= OnEventSubscriptionActivated;

        
        
        // Tournament button visibility events are handled by OnClanJoinOrLeave.
        GameEventManager.Instance.EventTournamentButtonShow -= OnClanJoinOrLeave; 
        GameEventManager.Instance.EventTournamentButtonShow += OnClanJoinOrLeave;    
        
        
             
        // Called directly once, as if the free-trial-finished event had fired, so the subscription
        // UI starts from that state.
        OnSubscriptionFreeTrialTimerFinished();
        // Calls the same handlers the events use, with current energy and the star and gold
        // balances, so the labels are filled without waiting for the next event.
        EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
        EventSetEnergyTimerText(string.Empty);
        UpdateStarsCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));

        // A missing key counts as enabled (default 1). Any non-zero value is written back as 1,
        // which also creates the key, and only then is the level map music started.
        if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
        {
            PlayerPrefs.SetInt("music_enabled", 1);
            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0, 0.6f);
        }
        
        // The spin button's visibility comes from this config flag. The flag is overwritten below
        // by a level-progress comparison, which does not touch the button again.
        isSpinButtonRequired =
            System.Convert.ToBoolean(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinButtonRequired));
        mSpinButton.gameObject.SetActive(isSpinButtonRequired);


        // When server time is already stored, CheckButtonState is invoked by name at once and then
        // every 1 second. Otherwise the button is hidden and CheckSpinTimer waits for the server
        // time event to reveal it.
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            InvokeRepeating("CheckButtonState", 0.0f, 1.0f);
        }
        else
        {
            mSpinButton.gameObject.SetActive(false);
            GameEventManager.Instance.EventServerTimeUpdated -= new GameEventManager.GameEvent(CheckSpinTimer);
            GameEventManager.Instance.EventServerTimeUpdated += new GameEventManager.GameEvent(CheckSpinTimer);
        }


        // The journal icon needs both the config switch and the journal manager's permission;
        // either one being false hides it.
        isJournalIconDisplay = RYConfigManager.SharedInstance().IsJournalEnabled()
                               && RYJournalManager.SharedInstance().CanShowJournal();

        // Compares the number of LevelProgress entries with a configured threshold. With a
        // threshold of 10, for example, 12 entries give true and 9 give false.
        isSpinButtonRequired =
            RYUserConfigManager.SharedInstance().LevelProgress.Count >= System.Convert
                .ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
        
        // offsetMax is the top-right corner's offset from the anchors and offsetMin the
        // bottom-left one. A y of -80 on the top panel's offsetMax pulls its top edge down 80
        // units. Each side button gets its bottom edge raised 80 and its top edge lowered 10.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_topPanelLevelMap.offsetMax = new Vector2(0, -80);
            m_bottomPanelChefHat.offsetMin = new Vector2(-8, (130));
            m_bottomPanelChefHat.offsetMax = new Vector2(-16, (22));
            mBottomBGLevelMap.offsetMax = new Vector2(0, (70));
            mSupportLevelMap.offsetMax = new Vector2(0, -10);
            mSupportLevelMap.offsetMin = new Vector2(0, 80);
            mAnnouncementLevelMap.offsetMax = new Vector2(0, -10);
            mAnnouncementLevelMap.offsetMin = new Vector2(0, 80);
            mAchievementLevelMap.offsetMax = new Vector2(0, -10);
            mAchievementLevelMap.offsetMin = new Vector2(0, 80);
            mSettingLevelMap.offsetMax = new Vector2(0, -10);
            mSettingLevelMap.offsetMin = new Vector2(0, 80);
            
        }

        // Checked after the iPhone X block, so if both checks return true these chef hat offsets
        // replace the ones set there.
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            m_bottomPanelChefHat.offsetMin = new Vector2(-44, 0);
            m_bottomPanelChefHat.offsetMax = new Vector2(-4, 0);
        }
        OnChinesization();
    }
    /// <summary>
    /// Handler for EventServerTimeUpdated, registered when OnEnable found no stored server time. It
    /// reveals the spin button once the key exists; if the key is still missing it does nothing and
    /// can act on a later update.
    /// </summary>
    private void CheckSpinTimer()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            mSpinButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the event button and clears its display flag, then ends the event in one of two ways.
    /// If the info screen has been shown once, it shows a thank-you dialogue and deletes the event.
    /// Otherwise, if the "SpecialEventTimer" flag is 1, it deletes the event without a dialogue.
    /// When neither flag is set, the event is left in place.
    /// </summary>
    void OnSpecialEventTimerComplete()
    {
        mSpecialEventButton.gameObject.SetActive(false);
        isSpecialEventIconDisplay = false;

        if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1)
        {
            Dictionary<string, object> alertParams = new Dictionary<string, object>();
            alertParams["alert_type"] = SimpleAlertTypes.eInfoScreen;
            alertParams["title"] = "thank_you";
            // An event type of 1 selects the "halloween_event_desc_time_over" text key; any other
            // type uses the generic key.
            if (System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
            {
                alertParams["desc"] = "halloween_event_desc_time_over";
            }
            else
            {
                alertParams["desc"] = "event_desc_time_over";
            }

            alertParams["ok_btn_text"] = "continue";
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(alertParams);
            // Set in both ending branches, right after the dialogue is requested and before the
            // event is deleted.
            m_fromTimeExpiredDialoge = true;
            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
        }
        else if (PlayerPrefs.GetInt("SpecialEventTimer") == 1)
        {
            m_fromTimeExpiredDialoge = true;
            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
        }
    }

    /// <summary>
    /// Null or empty strings are ignored, so the background and text keep their previous state. The
    /// first non-empty value reveals the background that OnEnable hid.
    /// </summary>
    void OnSpecialEventTimerUpdate(string timerValue)
    {
        if (!string.IsNullOrEmpty(timerValue))
        {
            m_Special_Event_background.SetActive (true);
            mSpecialEventTimer.text = timerValue;
        }
    }

    /// <summary>
    /// Hides the event button and its stars and clears the display flag first, so they only
    /// reappear through a branch below. With no stored server time, it registers itself on
    /// EventServerTimeUpdated and returns, so the whole check runs again once time arrives.
    /// </summary>
    private void CheckSpecialEvent()
    {
        mSpecialEventButton.gameObject.SetActive(false);
        mSpecialEventStarsParent.SetActive(false);
        isSpecialEventIconDisplay = false;

        if (PlayerPrefs.HasKey("current_time_new"))
        {

            // An active event needs a non-empty asset bundle URL. A running event loads its
            // bundle; an ended one goes through the same ending rules as
            // OnSpecialEventTimerComplete, plus a third branch.
            if (RYSpecialEventManager.SharedInstance().IsSpecialEventActive())
            {
                if (!string.IsNullOrEmpty(RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL()))
                {
                    if (!RYSpecialEventManager.SharedInstance().EventOver())
                    {
                        LoadAssetBundleForSpecialEvent(true);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1)
                        {
                            Dictionary<string, object> alertParams = new Dictionary<string, object>();
                            alertParams["alert_type"] = SimpleAlertTypes.eInfoScreen;
                            alertParams["title"] = "thank_you";
                            if (System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
                            {
                                alertParams["desc"] = "halloween_event_desc_time_over";
                            }
                            else
                            {
                                alertParams["desc"] = "event_desc_time_over";
                            }

                            alertParams["ok_btn_text"] = "continue";
                            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(alertParams);
                            m_fromTimeExpiredDialoge = true;
                            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                        }
                        else if (PlayerPrefs.GetInt("SpecialEventTimer") == 1)
                        {
                            m_fromTimeExpiredDialoge = true;
                            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                        }
                        else if (System.Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired()))
                        {
                            // This branch only logs. For a configured level of 20, counts of 9 to
                            // 19 qualify and 8 or 20 do not; with a configured level of 9 or
                            // below, no count qualifies.
                            int lev = System.Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
                            if (RYUserConfigManager.SharedInstance().LevelProgress.Count > 8 &&
                                RYUserConfigManager.SharedInstance().LevelProgress.Count < lev)
                            {
                                RYUtilities.LogText("Eligible to show the levels");
                            }
                        }
                    }
                }
            }
            else
            {
                // The generic indicator is shown only when the event's ID is not recorded as over,
                // and the Halloween indicator is hidden in that case. When the manager does not
                // ask for the indicator, the Halloween indicator is switched on only if
                // CanShowHalloweenIndicator agrees.
                if (RYSpecialEventManager.SharedInstance().ShowSpecialEventIndicator())
                {
                    mSpecialEventHalloweenIndicator.SetActive(false);
                    if (!RYUserConfigManager.SharedInstance()
                        .IsSpecialEventOverForID(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID)
                            .ToString()))
                    {
                        mSpecialEventIndicator.SetActive(true);
                        mSpecialEventIndicatorText.text = RYLocalizationManager.SharedInstance().getLocalizedString("generic_special_event");
                    }
                    else
                    {
                        mSpecialEventIndicator.SetActive(false);
                    }
                }
                else
                {
                    mSpecialEventIndicator.SetActive(false);
                    if (RYSpecialEventManager.SharedInstance().CanShowHalloweenIndicator())
                    {
                        mSpecialEventHalloweenIndicator.SetActive(true);
                    }
                }

                // Even without an active event, a stored event whose info screen was shown and
                // whose bundle URL is still set gets the thank-you dialogue and is deleted here.
                if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1 && !string.IsNullOrEmpty(RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL()))
                {
                    Dictionary<string, object> alertParams = new Dictionary<string, object>();
                    alertParams["alert_type"] = SimpleAlertTypes.eInfoScreen;
                    alertParams["title"] = "thank_you";
                    if (System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
                    {
                        alertParams["desc"] = "halloween_event_desc_time_over";
                    }
                    else
                    {
                        alertParams["desc"] = "event_desc_time_over";
                    }

                    alertParams["ok_btn_text"] = "continue";
                    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(alertParams);
                    m_fromTimeExpiredDialoge = true;
                    RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                }
            }
            
        }
        else
        {
            // Removing before adding keeps a single registration even if this check runs several
            // times before server time is stored.
            GameEventManager.Instance.EventServerTimeUpdated -= new GameEventManager.GameEvent(CheckSpecialEvent);
            GameEventManager.Instance.EventServerTimeUpdated += new GameEventManager.GameEvent(CheckSpecialEvent);
        }
    }

    /// <summary>
    /// Hides both the generic and the Halloween indicators; the event button itself is left as it
    /// is.
    /// </summary>
    public void SetOffSpecialEventIndicator()
    {
        mSpecialEventIndicator.SetActive(false);
        mSpecialEventHalloweenIndicator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the online state as 1 or 0 under "ntwrk_status", overwriting any previous value each
    /// time the status is reported.
    /// </summary>
    private void NetworkConnectionStatus(bool isOnline)
    {
        if (!isOnline)
        {
            PlayerPrefs.SetInt("ntwrk_status", 0);
            return;
        }
        PlayerPrefs.SetInt("ntwrk_status", 1);
    }

    private int timeLeft = 15;
    private int mButtonIndex;
    private Transform mButtonParent;
    bool canUpdateInterTimer = false;
    bool canUpdateIndiviTimer = false;
    bool isChefButtonClosed = false;
    int iapCountOfStartOnPopUpClosed;
    private long lastAdOpendDate;
    /// <summary>
    /// TimeSpan fields start at zero and canUpdateInterTimer and canUpdateIndiviTimer start false,
    /// so no tournament countdown is treated as running until code sets them.
    /// </summary>
    private System.TimeSpan remTimeForInter;
    private System.TimeSpan remTimeForIndivi; 
    private TournamentState tounamentState;
    private TournamentFinishedStateLevelMap tournamentFinishedState;

    bool shouldEnableInbox = false;

    Almevia.NextDialogueEnums mNxtDialogue;

}
