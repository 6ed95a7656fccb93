/*
 * Runs the special event level map screen: it loads the event's level map prefab from an asset
 * bundle, shows lives, gold and event time, and sends level taps to team selection or to a
 * get-more-lives popup. On entry it fills gaps in saved level progress, picks the current stage
 * from that progress and instantiates the map. After the entry animation it waits two seconds,
 * marks the map as loaded, waits one more second, and then either opens the stage reward screen or
 * taps the next level on its own. Heart type, read from the event detail manager, decides which
 * energy events the screen subscribes to. The flags m_otherUIOpen, waitingTime and isAutoClick
 * decide whether those delayed steps may still run once the player has opened something else.
 */
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Screen controller for the special event level map (for Halloween event).
/// </summary>
public class RYUIScreenSpecialEvent : RYUserInterface
{
    // Level Map Properties
    [SerializeField]
    private Button mLeaderBoardButton;
    /// <summary>
    /// Heart button; EventSetEnergyTimerText makes it non-interactable while the timer text is
    /// empty, meaning lives are full.
    /// </summary>
    [SerializeField]
    private Button mHeratButton;
    //Varibale to handle  loading screen
    [SerializeField]
    private GameObject m_SplashScreen;
    [SerializeField]
    private TextMeshProUGUI m_loadingPercentageValue;
    [SerializeField]
    private TextMeshProUGUI m_loadingCountWithOutOfCount;
    [SerializeField]
    private GameObject[] m_LoadingBlocks;
    [SerializeField]
    private TextMeshProUGUI m_timerText;
    [SerializeField]
    private TextMeshProUGUI m_lifeCount;
    /// <summary>
    /// Mirrors m_lifeCount: EventSetEnergyText writes the same value to both labels, so either
    /// heart layout shows the current count.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_lifeCount_specialHeart;
    [SerializeField]
    private Image m_specialLifeImage;
    [SerializeField]
    private Sprite mNormalHeartImage = null;
    [SerializeField]
    public Image mSplashImage = null;
    [SerializeField]
    private Sprite mSpecialHeartImage = null;
    [SerializeField]
    private TextMeshProUGUI GoldCurrencyText;
    [SerializeField]
    private GameObject m_goldCurrencyIcon;

    // Event Properties
    [SerializeField]
    private GameObject m_heartParent;
    [SerializeField]
    private GameObject m_eventTimerParent;
    [SerializeField]
    private TextMeshProUGUI m_evntTimeRemainingText;

    [SerializeField]
    private GameObject m_progressEditButton;
    [SerializeField]
    private GameObject m_progressEditButton2;

    /// <summary>
    /// Shown in place of the life count and timer while unlimited lives are enabled, which is
    /// checked only for normal hearts.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_unlimitedText;
    [SerializeField]
    private TextMeshProUGUI m_unlimitedLivesTimerText;

    [SerializeField]
    private TextMeshProUGUI m_gobackText;
    /// <summary>
    /// Starts at scale zero in InitializeScreen and is tweened to full size six seconds after the
    /// entry animation ends.
    /// </summary>
    [SerializeField]
    private Transform m_gobackButton;

    /// <summary>
    /// Only one of these two heart layouts is active, chosen from the event's heart type in
    /// InitializeScreen.
    /// </summary>
    [SerializeField]
    private GameObject m_NormalHeart;
    [SerializeField]
    private GameObject m_SpecialHeart;
    /// <summary>
    /// True until AutoOpenDialogue's first one second wait ends, and set again by UpdateDetails;
    /// while true, the back button and OnClickLevelMapBtn do nothing.
    /// </summary>
    private bool waitingTime = true;

    /// <summary>
    /// Component on the instantiated map prefab, kept so MoveNextStage can reinitialize the same
    /// map for the next stage.
    /// </summary>
    private RySpecialEventLevelMap m_specialEventLevelMap;
    private SpecialEventType m_eventType;
    private int BundleIndex;
    private List<RYAssetData> ryAssetData;
    private RYAssetData currentBundleType;
    /// <summary>
    /// Set by any action that opens another UI; the delayed reward screen, auto level tap and timer
    /// completion check it so they do not stack over that UI.
    /// </summary>
    private bool m_otherUIOpen = false;
    /// <summary>
    /// Guards OnClickLevelMapBtn so the exit coroutine starts once per screen opening; reset only
    /// by InitializeScreen.
    /// </summary>
    private bool m_isLevelMapWait = false;
    /// <summary>
    /// Set only by the time-over and reward-claim dialogues, so closing those info dialogues leaves
    /// for the main level map while closing the plain info dialogue does not.
    /// </summary>
    private bool m_isScreenAfterRewardClaim = false;
    /// <summary>
    /// True only while OnClickLevelCell runs from AutoOpenDialogue, letting a finished stage open
    /// the reward screen instead of a level.
    /// </summary>
    private bool isAutoClick = false;

    private HeartType m_heartType = HeartType.eSpecialEventHeart;
    /// <summary>
    /// Set when team selection opens and cleared in OnPopUpClosed; while set, level taps are
    /// ignored.
    /// </summary>
    private bool m_teamSelectionOpen = false;

    /// <summary>
    /// Called when roll-in animation starts
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        // InitializeScreen runs first, so heart type and energy subscriptions are in place before
        // the map exists.
        InitializeScreen();
        Dictionary<string, object> competedLevels = RYUserConfigManager.SharedInstance().LevelProgress;
        if (competedLevels != null && competedLevels.Count > 0)
        {
            int totalCourse = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
            // Keys run from level_10001 upward. With 5 levels up to the current stage the scan
            // starts at level_10005; if the highest key found is level_10003, the inner loop saves
            // entries for level_10001 and level_10002 if either is missing.
            int temp_counter = 10000 + totalCourse;

            // Scans down so the first key found is the furthest one recorded, and the break stops
            // after that one gap fill.
            for (int i = temp_counter; i >= 10001; i--)
            {
                string temp_prefix = "level_{0}";
                temp_prefix = string.Format(temp_prefix, i);

                if (competedLevels.ContainsKey(temp_prefix))
                {
                    int val = i;
                    for (int j = 10001; j <= val; j++)
                    {
                        string temp_prefix1 = "level_{0}";
                        temp_prefix1 = string.Format(temp_prefix1, j);

                        if (!competedLevels.ContainsKey(temp_prefix1))
                        {
                            // Gap filling must finish before InitializeLevelStageDetail, because
                            // the stage choice is made from the progress dictionary's entry count.
                            RYUserConfigManager.SharedInstance().SaveLevelProgress(j, 0, 10000.0f, 2, true, false);
                        }
                    }
                    break;
                }
            }
        }

        InitializeLevelStageDetail();
        // Stays false until DelayedEnable sets it, and OnClickLevelCell returns early while it is
        // false.
        RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED = false;
        // A flag saved in player prefs makes LevelFailed run once on this entry; clearing it right
        // after keeps it from running on the next opening.
        if (PlayerPrefs.GetInt("SpecialEvent_EnergyReducedOnPause", 0) == 1)
        {
            RYSpecialEventManager.SharedInstance().LevelFailed();
            PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 0);
        }
        InstantiateMaps();
        // The base call comes after the map is instantiated, so the map already exists while the
        // roll-in animation plays.
        base.OnDialogueEntryAnimationStarted();

        bool showLeaderBoard = RYConfigManager.SharedInstance().checkIfLeaderBoardButtonRequired();
        // The leaderboard button shows only when the login flag is set and the config check
        // returns true; otherwise it is hidden on every opening.
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && showLeaderBoard != false)
        {
            mLeaderBoardButton.gameObject.SetActive(true);
        }
        else
        {
            mLeaderBoardButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called when roll-in animation ends
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        // DelayedEnable runs as a coroutine, so the base completion handler below runs before the
        // map is marked as loaded.
        StartCoroutine(DelayedEnable());
        m_gobackButton.DOScale(Vector3.one, 0.5f).SetEase(DG.Tweening.Ease.OutBack).SetDelay(6f);
        base.OnDialogueEntryAnimationCompleted();
    }

    /// <summary>
    /// Display the Level mp
    /// </summary>
    private IEnumerator DelayedEnable()
    {
        // The common splash stays up for this two seconds, covering the freshly instantiated map.
        yield return new WaitForSeconds(2f);
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(false);
        RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED = true;
        StartCoroutine(AutoOpenDialogue());
        // Catches an event that ended while the screen was closed, since the timer completion
        // event would not have reached this handler then.
        if (RYSpecialEventManager.SharedInstance().CheckIfTimerExpired())
        {
            OnSpecialEventTimerComplete();
        }
    }

    /// <summary>
    /// Called when roll-out animation starts
    /// </summary> 
    public override void OnDialogueExitAnimationStarted()
    {
        // Shows the common splash again as the screen leaves; DelayedEnable hides it on the next
        // entry.
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
        base.OnDialogueExitAnimationStarted();
    }

    /// <summary>
    /// Called when another UI closes thats opened over this UI
    /// </summary>
    /// <param name="inData">In data.</param>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        UnityEngine.Debug.Log("printed*********************** 0 ---1");
        // Heart type is read again here, so the subscriptions follow the event data as it is now,
        // not as it was at entry.
        m_heartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));
        UnityEngine.Debug.Log("printed***********************1 ---2");

        if (m_heartType == HeartType.eNormalHeart)
        {
            UnityEngine.Debug.Log("printed***********************2 ---3");
            // Each handler is removed before it is added, so repeated popup closes never leave the
            // same handler subscribed twice.
            GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
            GameEventManager.Instance.EventSetEnergyText += EventSetEnergyText;

            GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
            GameEventManager.Instance.EventSetEnergyTimerText += EventSetEnergyTimerText;
            EventSetEnergyTimerText(string.Empty);
            EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
        }
        else
        {
            GameEventManager.Instance.SpecialEventSetEnergyText -= EventSetEnergyText;
            GameEventManager.Instance.SpecialEventSetEnergyText += EventSetEnergyText;

            GameEventManager.Instance.SpecialEventSetEnergyTimerText -= EventSetEnergyTimerText;
            GameEventManager.Instance.SpecialEventSetEnergyTimerText += EventSetEnergyTimerText;

            GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
            GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
            EventSetEnergyText(RYSpecialEventEnergyController.SharedInstance().GetCurrentEnergy().ToString());
            EventSetEnergyTimerText(string.Empty);
            UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
        }

        SetAnimation();
        // Clearing this lets level taps through again after team selection or any other popup
        // closes.
        m_teamSelectionOpen = false;

        base.OnPopUpClosed(inData);
    }

    /// <summary>
    /// Restores the heart and timer groups hidden by ResetAnimation.
    /// </summary>
    public void SetAnimation()
    {
        m_heartParent.transform.localScale = Vector3.one;
        m_eventTimerParent.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Hides the heart and timer groups by scaling them to zero; each path that opens another UI
    /// calls it first.
    /// </summary>
    public void ResetAnimation()
    {
        m_heartParent.transform.localScale = Vector3.zero;
        m_eventTimerParent.transform.localScale = Vector3.zero;
    }


    /// <summary>
    /// Initializes the level stage detail.
    /// </summary>
    private void InitializeLevelStageDetail()
    {
        // Sets the stage index as the first stage whose running level total is more than the
        // number of progress entries, or the last stage if none is. For example, three stages of
        // 10 levels with 15 entries: the totals are 10, then 20, so stage 1 is chosen; with 30
        // entries no total is more than 30 and stage 2 is chosen.
        int totalLevelCount = 0;
        if (RYSpecialEventManager.SharedInstance().STAGE_DETAILS != null && RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count > 0)
        {
            List<object> levelList = null;
            Dictionary<string, object> data = null;
            bool isCurrentStage = false;
            int cnt = 0;
            for (int i = 0; i < RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count; i++)
            {
                data = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
                // Each stage entry must be a dictionary with a "levels" list; the count is clamped
                // to the per-stage maximum, so extra levels in the data are not counted.
                levelList = data["levels"] as List<object>;
                cnt = levelList.Count;
                totalLevelCount = totalLevelCount + Mathf.Clamp(cnt, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
                if (totalLevelCount > RYUserConfigManager.SharedInstance().LevelProgress.Count)
                {
                    RYSpecialEventManager.SharedInstance().SetStage(i);
                    isCurrentStage = true;
                    break;
                }
            }

            if (!isCurrentStage)
            {
                RYSpecialEventManager.SharedInstance().SetStage(RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count - 1);
            }
        }
    }

    /// <summary>
    /// Instantiates the maps based on stage detail.
    /// </summary>
    private void InstantiateMaps()
    {
        GameObject levelMapPrefab = null;
        // The event type picks the asset bundle: 2D events load LevelMap from the Halloween
        // bundle, every other type loads it from the special event bundle.
        m_eventType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));

        m_eventType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));

        {
            RemyAssetBundleType levelMapAssetBundle = RemyAssetBundleType.eSpecialEventAssetBundle;
            if (m_eventType == SpecialEventType.e2D_Event)
            {
                levelMapAssetBundle = RemyAssetBundleType.eHalloweenEventAssetBundle;
            }

            levelMapPrefab = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(levelMapAssetBundle, "LevelMap") as GameObject;
        }
        GameObject tempGo = Instantiate<GameObject>(levelMapPrefab);
        tempGo.transform.SetParent(gameObject.transform);
        // Sibling index 0 makes the map the first child, so the screen's other children draw on
        // top of it.
        tempGo.transform.SetSiblingIndex(0);
        tempGo.transform.localScale = Vector3.one;
        tempGo.transform.localPosition = Vector3.zero;
        // The prefab must carry a RySpecialEventLevelMap component, because InitializeScreen is
        // called on the result without a check.
        m_specialEventLevelMap = tempGo.GetComponent<RySpecialEventLevelMap>();
        m_specialEventLevelMap.InitializeScreen(m_eventType);
    }

    /// <summary>
    /// Updates the UI details.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        // Sets waitingTime again so the back and close buttons wait for the next AutoOpenDialogue
        // pass, and clears the reward showing flag so the reward screen may open again.
        waitingTime = true;
        RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = false;
        base.UpdateDetails(data);
    }

    /// <summary>
    /// Autos the open dialogue.
    /// </summary>
    private IEnumerator AutoOpenDialogue()
    {
        // After this wait the back and close buttons respond.
        yield return new WaitForSeconds(1f);
        waitingTime = false;

        {
            // Counts the levels in the stages before the selected one, clamped per stage as in
            // InitializeLevelStageDetail, to turn a global progress count into a level number
            // inside the current stage.
            int totalCoursesCountTillCurrentStage = 0;
            Dictionary<string, object> data = null;
            List<object> levelList = null;
            int cnt = 0;
            for (int i = 0; i < RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX; i++)
            {
                data = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
                levelList = data["levels"] as List<object>;
                cnt = levelList.Count;
                totalCoursesCountTillCurrentStage = totalCoursesCountTillCurrentStage + Mathf.Clamp(cnt, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
            }

            int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
            // When every level up to the current stage is recorded but the stage key is not yet in
            // user progress, the reward screen opens once, unless another UI is open or the reward
            // is already showing.
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount)
            {
                string currentStageKey = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
                if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(currentStageKey))
                {
                    if (!m_otherUIOpen)
                    {
                        if (!RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
                        {
                            ResetAnimation();
                            RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen);
                        }

                    }
                }
            }
            else
            {
                //So that Timer is atleast displayed for the user
                yield return new WaitForSeconds(4f);
                {
                    // The extra four seconds let the player open something first; any tap that
                    // sets m_otherUIOpen cancels the auto tap.
                    if (!m_otherUIOpen && RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN)
                    {

                        isAutoClick = true;
                        // Next level inside the stage: with 20 levels in earlier stages and 23
                        // progress entries, this taps level 23 + 1 - 20 = 4.
                        OnClickLevelCell(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - totalCoursesCountTillCurrentStage);
                    }
                }
            }
        }
        // Cleared on every path, so the automatic level tap is tried at most once each time the
        // manager sets the flag.
        RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
    }

    /// <summary>
    /// Initializes the screen.
    /// </summary>
    private void InitializeScreen()
    {
        // On iPhone X class devices the heart and timer groups move to fixed local positions.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_heartParent.transform.localPosition = new Vector3(-438, 1000, 0);
            m_eventTimerParent.transform.localPosition = new Vector3(55, 948, 0);
        }

        // Resets the per-opening flags, hides the progress edit buttons and the go back button,
        // and sets localized labels before any energy text arrives.
        RYSpecialEventManager.SharedInstance().OnSpecialEventUIOpen();
        m_isLevelMapWait = false;
        m_otherUIOpen = false;
        m_progressEditButton.SetActive(false);
        m_progressEditButton2.SetActive(false);
        m_progressEditButton.SetActive(false);
        m_progressEditButton2.SetActive(false);
        m_gobackButton.localScale = Vector3.zero;
        m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
        m_gobackText.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_goback");

        m_heartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

        // Normal hearts use the main energy controller's events and the unlimited lives check;
        // special hearts use the event's own energy events and also follow the gold bar balance.
        if (m_heartType == HeartType.eNormalHeart)
        {
            m_NormalHeart.SetActive(true);
            m_SpecialHeart.SetActive(false);

            GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
            GameEventManager.Instance.EventSetEnergyText += EventSetEnergyText;

            GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
            GameEventManager.Instance.EventSetEnergyTimerText += EventSetEnergyTimerText;
            EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
            EventSetEnergyTimerText(string.Empty);
            CheckForUnlimitedLives();
        }
        else
        {
            m_NormalHeart.SetActive(false);
            m_SpecialHeart.SetActive(true);
            GameEventManager.Instance.SpecialEventSetEnergyText -= EventSetEnergyText;
            GameEventManager.Instance.SpecialEventSetEnergyText += EventSetEnergyText;

            GameEventManager.Instance.SpecialEventSetEnergyTimerText -= EventSetEnergyTimerText;
            GameEventManager.Instance.SpecialEventSetEnergyTimerText += EventSetEnergyTimerText;

            GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
            GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
            EventSetEnergyText(RYSpecialEventEnergyController.SharedInstance().GetCurrentEnergy().ToString());
            EventSetEnergyTimerText(string.Empty);
            UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
        }
    }

    #region ENERGY CONTROLLER
    /// <summary>
    /// Event callback to be executed whenever OnEnable is triggered
    /// </summary>
    void OnEnable()
    {
        // Dialogue close, unlimited lives and event timer handlers are held for the whole time the
        // object is enabled, while the energy handlers are added by InitializeScreen and
        // OnPopUpClosed by heart type.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;

        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer += UpdateUnlimitedLivesTimerText;

        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= CompleteUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer += CompleteUnlimitedLivesTimerText;


        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer += OnSpecialEventTimerComplete;

        GameEventManager.Instance.SpecialEventTimerText -= OnSpecialEventTimerUpdate;
        GameEventManager.Instance.SpecialEventTimerText += OnSpecialEventTimerUpdate;
    }

    /// <summary>
    /// Event callback to be executed whenever OnDisable is triggered
    /// </summary>
    void OnDisable()
    {

        // Both the normal and the special energy handlers are removed whatever the heart type, so
        // none stays subscribed after the screen is disabled.
        GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;

        GameEventManager.Instance.SpecialEventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.SpecialEventSetEnergyTimerText -= EventSetEnergyTimerText;

        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;

        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;

        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= CompleteUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
        GameEventManager.Instance.SpecialEventTimerText -= OnSpecialEventTimerUpdate;
    }

    private void OnSpecialEventTimerUpdate(string timerValue)
    {
        m_evntTimeRemainingText.text = timerValue;
    }

    /// <summary>
    /// Shows a zero time, then settles the event: a stage that is fully played but not yet claimed
    /// opens the reward screen, a stage not yet fully played shows the time-over dialogue, which
    /// also deletes the event.
    /// </summary>
    private void OnSpecialEventTimerComplete()
    {
        m_evntTimeRemainingText.text = "00:00:00";
        int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount)
        {
            string currentStageKey = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
            // If the stage key is already in user progress, only the zero time text is set.
            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(currentStageKey))
            {
                if (!m_otherUIOpen)
                {
                    if (!RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
                    {
                        ResetAnimation();
                        RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen);
                    }

                }
                // The "specialEventInfoShownOnce" pref is reset to 0 on both settling paths, but
                // not when the stage was already claimed.
                PlayerPrefs.SetInt("specialEventInfoShownOnce", 0);
            }
        }
        else
        {
            DisplayTimeCompletedForEvent();
            PlayerPrefs.SetInt("specialEventInfoShownOnce", 0);
        }
    }

    /// <summary>
    /// Callback for when timer text needs to be updated
    /// </summary>
    /// <param name="val">formatted text for counter</param>
    private void UpdateUnlimitedLivesTimerText(string val)
    {
        m_unlimitedLivesTimerText.text = val;
    }

    /// <summary>
    /// Callback for when refresh energy timer expires
    /// </summary>
    private void CompleteUnlimitedLivesTimerText()
    {
        // Acts only for normal hearts: it hides the unlimited labels and shows the life count and
        // refill timer again, refreshed from the main energy controller.
        m_heartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

        if (m_heartType == HeartType.eNormalHeart)
        {
            m_unlimitedText.gameObject.SetActive(false);
            m_unlimitedLivesTimerText.text = string.Empty;
            m_unlimitedLivesTimerText.gameObject.SetActive(false);
            m_timerText.gameObject.SetActive(true);
            EventSetEnergyTimerText(string.Empty);
            m_lifeCount.gameObject.SetActive(true);
            m_lifeCount_specialHeart.gameObject.SetActive(true);
            EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
        }
    }

    /// <summary>
    /// While unlimited lives are enabled the count and refill timer are hidden; otherwise
    /// CompleteUnlimitedLivesTimerText restores them, so both states are set each time this runs.
    /// </summary>
    private void CheckForUnlimitedLives()
    {
        if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            m_lifeCount.gameObject.SetActive(false);
            m_lifeCount_specialHeart.gameObject.SetActive(false);
            m_timerText.gameObject.SetActive(false);
            m_unlimitedText.gameObject.SetActive(true);
            m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
            m_unlimitedLivesTimerText.gameObject.SetActive(true);
        }
        else
        {
            CompleteUnlimitedLivesTimerText();
        }
    }

    /// <summary>
    /// //Event callback invoked when simple dialogue is closed after a alert box click
    /// </summary>
    /// <param name="alertType">Alert type.</param>
    private void OnSimpleDialogueClosed(int alertType)
    {
        // Any simple dialogue closing restores the hidden groups, but only an info screen after
        // the time-over or reward-claim dialogue leaves for the main level map.
        SetAnimation();
        SimpleAlertTypes eSimpleType = (SimpleAlertTypes)alertType;
        switch (eSimpleType)
        {
            case SimpleAlertTypes.eInfoScreen:
                if (m_isScreenAfterRewardClaim)
                {
                    OnClickLevelMapBtn();
                }
                break;
        }
    }

    /// <summary>
    /// Callback for real-time update of energy text
    /// </summary>
    /// <param name="value">Value.</param>
    private void EventSetEnergyText(string value)
    {
        m_lifeCount.text = value;
        m_lifeCount_specialHeart.text = value;
    }

    /// <summary>
    /// Callback for real-time update of timer text
    /// </summary>
    /// <param name="value">Value.</param>
    private void EventSetEnergyTimerText(string value)
    {
        // An empty value means no refill countdown is running, so the localized "full" text shows
        // and the heart button is disabled; any other value is shown as given and enables it.
        if (string.IsNullOrEmpty(value))
        {
            m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("full");
            mHeratButton.interactable = false;
        }
        else
        {
            m_timerText.text = value;
            mHeratButton.interactable = true;
        }
    }
    #endregion ENERGY CONTROLLER

    #region BUTTON CLICK EVENT
    /// <summary>
    /// Callback for close level map button
    /// </summary>
    public void OnClickLevelMapBtn()
    {
        // The flag is set even when the exit is refused, so the pending auto open is also
        // cancelled by a refused exit.
        m_otherUIOpen = true;
        // Refused while waitingTime is set and once an exit has started, so repeated taps start a
        // single MoveToLevelMap.
        if (!waitingTime && !m_isLevelMapWait)
        {
            m_isLevelMapWait = true;
            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
            StartCoroutine(MoveToLevelMap());
        }
    }

    /// <summary>
    /// Moves to level map.
    /// </summary>
    private IEnumerator MoveToLevelMap()
    {
        // Half a second with the common splash up, then the event manager is told the event UI
        // closed before the main level map is shown.
        yield return new WaitForSeconds(0.5f);
        RYSpecialEventManager.SharedInstance().OnSpecialEventUIClose();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
    }

    /// <summary>
    /// Callback to update total bar count in level map
    /// </summary>
    private void UpdateGoldCurrency(long totalGoldbars)
    {
        if (GoldCurrencyText != null)
        {
            // The "n0" format adds group separators and no decimals, so 1234567 shows as
            // "1,234,567" in an English culture.
            GoldCurrencyText.text = totalGoldbars.ToString("n0");
        }
        // A punch scale on the icon, with its scale set back to one when the punch completes,
        // marks each balance change.
        m_goldCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f).OnComplete(() =>
        {
            m_goldCurrencyIcon.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// Callback for normal lives button
    /// </summary>
    private void OnClickNormalLifeButton()
    {
        GameEventManager.Instance.onEventReduceEnergySuccess();
    }

    /// <summary>
    /// Callback for special event lives button
    /// </summary>
    private void OnClickSpecialEventLifeButton()
    {
        GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
    }

    /// <summary>
    /// Displays the special event leader board.
    /// </summary>
    public void OnClickSpecialEventLeaderBoardButton()
    {
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventLeaderBoard);
    }

    /// <summary>
    /// Callback on level cell click
    /// </summary>
    /// <param name="levelNumber">Number of level clicked</param>
    public void OnClickLevelCell(int levelNumber)
    {
        // Set before the checks below, so even an ignored tap stops the automatic tap
        // AutoOpenDialogue may still be waiting to make.
        m_otherUIOpen = true;
        if (m_teamSelectionOpen || !RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED)
        {
            return;
        }

        int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        // On an automatic tap with every level up to the current stage recorded: an unclaimed
        // stage opens the reward screen and a claimed one stops, so no level opens for a finished
        // stage.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount && isAutoClick)
        {
            string currentStageKey = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(currentStageKey))
            {
                if (!RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
                {
                    ResetAnimation();
                    RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen);
                    return;
                }
            }
            else
            {
                isAutoClick = false;
                return;
            }
        }

        isAutoClick = false;
        // With enough energy the level is set and team selection opens; otherwise the
        // get-more-lives popup matching the heart type opens, and nothing opens if the heart type
        // is null.
        if (RYSpecialEventManager.SharedInstance().HasSufficentEnergy())
        {
            // A tap on level 1 while the failed flag is set sends a restart analytics event with
            // the saved level, the stage index and the saved fail count.
            if (PlayerPrefs.GetInt("specialEventIsFailed", 0) == 1 && levelNumber == 1)
            {
                RYAnalyticsEventManager.SharedInstance().SpecialEventLevelRestart(PlayerPrefs.GetInt("specialEventSelectedLevel"), RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX, PlayerPrefs.GetInt("specialEventFailCount"));
            }
            RYSpecialEventManager.SharedInstance().SetLevel(levelNumber);
            ResetAnimation();
            m_teamSelectionOpen = true;
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal);
        }
        else
        {
            object heartType = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType);

            if (heartType != null)
            {
                HeartType type = (HeartType)Convert.ToInt32(heartType);
                if (type == HeartType.eNormalHeart)
                {
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp);
                }
                else
                {
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp);
                }
            }
        }
        // Runs on both the energy and the no-energy paths, so the tapped level is saved and the
        // failed flag cleared even when no level opens.
        PlayerPrefs.SetInt("specialEventSelectedLevel", levelNumber);
        PlayerPrefs.SetInt("specialEventIsFailed", 0);
    }

    public void OnClickProgressEdit(int val)
    {
        // Only cancels the automatic level tap; the value passed in is not used.
        RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
    }

    /// <summary>
    /// Callback for info button
    /// </summary>
    public void OnClickInfoButton()
    {
        // This info dialogue leaves m_isScreenAfterRewardClaim as it is, so closing it normally
        // just restores the hidden groups.
        m_otherUIOpen = true;
        Dictionary<string, object> tempData = new Dictionary<string, object>();
        tempData["alert_type"] = SimpleAlertTypes.eInfoScreen;
        tempData["title"] = "halloween_event_title";
        tempData["desc"] = "halloween_event_desc";
        tempData["ok_btn_text"] = "continue";
        tempData["showTimer"] = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(tempData);
    }

    /// <summary>
    /// Displaies the time completed for event.
    /// </summary>
    public void DisplayTimeCompletedForEvent()
    {
        m_otherUIOpen = true;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
        dict["title"] = "thank_you";
        dict["desc"] = "halloween_event_desc_time_over";
        dict["ok_btn_text"] = "continue";
        // Setting this makes closing the dialogue leave for the main level map, through
        // OnSimpleDialogueClosed.
        m_isScreenAfterRewardClaim = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        // The event is deleted right after the dialogue is shown, so the player cannot return to
        // this map.
        RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
    }

    /// <summary>
    /// Shows the dialog on reward claim.
    /// </summary>
    public void ShowDialogOnRewardClaim()
    {
        m_otherUIOpen = true;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
        dict["title"] = "thank_you";
        dict["desc"] = "halloween_event_desc_complete";
        dict["ok_btn_text"] = "continue";
        // As with the time-over dialogue, closing this one leaves for the main level map and the
        // event is deleted right after it is shown.
        m_isScreenAfterRewardClaim = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
    }

    /// <summary>
    /// Callback to simulate click on android back button
    /// </summary>
    public override void OnBackButtonClick()
    {
        //only open levelmap, no simple dialogue
        if (!waitingTime)
        {
            OnClickLevelMapBtn();
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// Callback for add gold bars button
    /// </summary>
    public void OnClickGoldButton()
    {
        m_otherUIOpen = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopGold specialEvent Button");
        // Passes this screen as the source state, presumably so the gold shop knows it was opened
        // from here.
        UserInterfaceCommunicationData tempData = new UserInterfaceCommunicationData(UserInterfaceStates.SpecialEventScreen, AlertStatus.eNuetral, null);
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, tempData);
    }

    /// <summary>
    /// Moves to next stage and re initializes level map
    /// </summary>
    public void MoveNextStage()
    {
        // Picks the stage again from the current progress before the same map instance is
        // reinitialized for it.
        InitializeLevelStageDetail();
        if (m_heartType == HeartType.eNormalHeart)
        {
            CheckForUnlimitedLives();
        }

        if (m_specialEventLevelMap != null)
        {
            // Sets the manager's span animation flag before reinitializing, so the map can read it
            // during InitializeScreen.
            RYSpecialEventManager.SharedInstance().SHOULD_SHOW_SPAN_ANIMATION = true;
            m_specialEventLevelMap.InitializeScreen(m_eventType);
        }
    }

    /// <summary>
    /// Callback for health button
    /// </summary>
    public void OnClickHealthButton()
    {
        {
            // The popup opens only when the matching energy pool is not full, so taps on a full
            // heart do nothing; other heart types are ignored.
            switch (m_heartType)
            {
                case HeartType.eNormalHeart:
                    if (!RYEnergyController.SharedInstance().IsEnergyFull())
                    {
                        m_otherUIOpen = true;
                        RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button Special Event");
                        ResetAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, "OnClickHealthButton");
                    }
                    break;
                case HeartType.eSpecialEventHeart:
                    if (!RYSpecialEventEnergyController.SharedInstance().IsEnergyFull())
                    {
                        m_otherUIOpen = true;
                        RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button Special Event");
                        ResetAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, "OnClickHealthButton");
                    }
                    break;
            }
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume, an event timer that ran out while the app was paused is settled the same way
        // as one that runs out on screen.
        if (!pauseStatus)
        {
            if (RYSpecialEventManager.SharedInstance().CheckIfTimerExpired())
            {
                OnSpecialEventTimerComplete();
            }
        }

    }

    #endregion BUTTON CLICK EVENT
}
