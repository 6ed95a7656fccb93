/*
 * Acts as a persistent Unity controller that, once the player has accepted the GDPR prompt, starts
 * the game's singleton managers and then drives their per-frame and per-second timers. It keeps a
 * server-based clock in PlayerPrefs under current_time_new. getServerTime and its two variants
 * write it as DateTime ticks from the server's Unix seconds, a one-second coroutine advances it,
 * and the quit, welcome back and daily spin logic read it. OnApplicationPause and
 * OnApplicationQuit save preferences, user data and config files on the way out, and refresh time,
 * sync and session analytics on resume. Clan join and leave events are passed on to analytics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZaldaLia.ClanSystem;
using Almevia;
using Almevia.UserInterface;
using Stores.Response.Android;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake records whichever instance wakes in the static reference, so the other static helpers here
/// reach the latest such object.
/// </summary>
public class RYUtilityManagerController : MonoBehaviour
{
    #region member variables

    /// <summary>
    /// Local wall-clock start of the current session, reset in Initialise and on each resume and
    /// read by GetTimeSpentInGame; until Initialise passes the consent check it stays
    /// DateTime.MinValue.
    /// </summary>
    private DateTime mStartDateTime;
    /// <summary>
    /// Shared handle to the controller's GameObject, set by Awake or by GetController.
    /// </summary>
    private static GameObject mGlobalRef;
    /// <summary>
    /// Frame counter for Update; every 201st frame it triggers the session snapshot and restarts at
    /// zero.
    /// </summary>
    int counter = 0;
    /// <summary>
    /// Set only after the consent check passes, so Initialise keeps returning early before consent
    /// and can still do its full setup on a later call.
    /// </summary>
    bool mInitialized = false;

    #endregion

    #region Access Functions

    /// <summary>
    /// Runs the full setup on the first call after consent, and later calls return at once. Without
    /// consent, only the user config singleton is created and the flag stays false, so the next
    /// call tries again.
    /// </summary>
    public void Initialise()
    {
        if (mInitialized)
            return;

        RYUserConfigManager.SharedInstance();

        // Consent gate: every remaining step, including setting mInitialized, is skipped until
        // gdpr_accepted is 1.
        if (PlayerPrefs.GetInt("gdpr_accepted", 0) != 1)
        {
            return;
        }

        RYGZip.InitializeAndroidGZip();
        mStartDateTime = DateTime.Now;		
        RYUtilities.SetGraphicSettings();
        RYUtilities.SetDeviceResolution();

        // Caps rendering at 30 frames per second where the platform honours it, which also paces
        // the per-frame timers in Update.
        Application.targetFrameRate = 30;

        RYPushNotificationManager.SharedInstance();
        RYLocalNotificationManager.SharedInstance();
        // Flags that a progress sync check is due; the resume path sets it again.
        PlayerPrefs.SetInt("should_check_sync", 1);

        RYInAppManager.SharedInstance().InitializePurchasing(null);
        RYFacebookManager.SharedInstance();
        RYRobinHoodEventManager.SharedInstance();
        RYSpecialOfferManagerBundle.SharedInstance();

        // Seeds the player purchase type as New only when the key has never been written (default
        // -1), so an existing classification survives restarts.
        if (PlayerPrefs.GetInt("Apsalar_Player_IAP_Type", -1) == -1)
        {
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)RYInAppManager.ePlayerType.New);
        }

        RYAnalyticsEventManager.SharedInstance();
        // Asynchronous server time fetch. The addiction type is recomputed only on success, when
        // getServerTime has already stored the new clock value.
        getServerTime((obj) => {
            if (obj == eResponseStatus.Success)
            {
                RYUserConfigManager.SharedInstance().USER_ADDICTION_TYPE = RYUserConfigManager.SharedInstance().GetAddictionType(true);
            }
        });


        // Marked before the coroutine starts, so a later call never starts a second copy, which
        // would advance the stored clock twice per second.
        mInitialized = true;

        // Starts the endless one-second loop that updates timed gift boxes and advances the stored
        // server clock.
        StartCoroutine(updateRemaingTimeForFreeChefBox());

        RYUnlimitedLivesManager.SharedInstance().OnPauseApplication();

        RYJournalManager.SharedInstance().SET_JOURNAL = true;
        // The journal's day is set up from the configurations there are, as after a config download.
        RYJournalManager.SharedInstance().JournalSetup();
        RYAdsManager.SharedInstance();

        RYHelpShiftManager.SharedInstance();

        RYGameCenterManager.SharedInstance().LoginToGameCenter(null);
	
        // subscribing to join and leave events, to trigger the analytics events
        ClanManager.Instance.OnJoinRequestAccepted -= SendJoinCrewEvent;
        // Removing before adding leaves one subscription per handler even if this code runs again
        // on another instance.
        ClanManager.Instance.OnJoinRequestAccepted += SendJoinCrewEvent;
        ClanManager.Instance.OnMemberInvalid -= SendLeaveCrewEvent;
        ClanManager.Instance.OnMemberInvalid += SendLeaveCrewEvent;
    }

    #endregion

    #region MonoBehaviour functions

    /// <summary>
    /// Stores this object so GetController returns it without searching the scene.
    /// </summary>
    public void Awake()
    {
        mGlobalRef = gameObject;
    }

    /// <summary>
    /// Finds the controller by name, or instantiates the UtilityManager resource, renames the
    /// instance and keeps it across scene loads. Initialise is called only when the static
    /// reference was empty, so if Awake has already set it, the object is returned without
    /// Initialise being called here.
    /// </summary>
    public static GameObject GetController()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = GameObject.Find("RYUtilityManagerController");

            if (mGlobalRef == null)
            {
                // The rename lets later GameObject.Find calls match this instance, since the
                // instantiated copy would otherwise carry the clone suffix Unity adds.
                GameObject globalRef = Instantiate(Resources.Load("UtilityManager")) as GameObject;
                globalRef.name = "RYUtilityManagerController";
                mGlobalRef = globalRef;
                DontDestroyOnLoad(mGlobalRef);
            }
            mGlobalRef.GetComponent<RYUtilityManagerController>().Initialise();
        }

        return mGlobalRef;
    }

    /// <summary>
    /// Minutes since the session clock was reset, on the local clock: a resume 15 minutes before
    /// the pause gives 15.0.
    /// </summary>
    private double GetTimeSpentInGame()
    {
        return DateTime.Now.Subtract(mStartDateTime).TotalMinutes;
    }

    /// <summary>
    /// Returns true with no condition checked.
    /// </summary>
    public static bool ShouldEnableReferFriend()
    {
        return true;
    }

    /// <summary>
    /// Unity calls this with true on going to the background and false on returning. Nothing
    /// happens before consent. While the OS pause flag is set, both calls return early and the
    /// resume clears the flag, so that pair neither saves nor refreshes anything.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (PlayerPrefs.GetInt("gdpr_accepted", 0) != 1)
        {
            return;
        }
        if (RYUtilities.PAUSED_FROM_OS)
        {
            if (!pauseStatus)
                RYUtilities.PAUSED_FROM_OS = false;
            return;
        }
        // Resume path: reloads preferences, rechecks login and level map pointers, refreshes
        // config, gifts, session analytics and server time, and restarts the session clock.
        if (!pauseStatus)
        {
            // The shown-once flag is cleared only when no special event timer is running, so the
            // info can be shown again.
            if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
                PlayerPrefs.SetInt("specialEventInfoShownOnce", 0);
            RYUtilities.SetUpPreferenceFromFile();
            // Exceptions are caught so the remaining resume steps still run.
            try
            {
                RYFacebookManager.SharedInstance().MacOSCheckValidityOfLogin();
            }
            catch (Exception exception)
            {
            }
            try
            {
                // Runs the pointer check on the current screen when it is the level map (argument
                // true), otherwise on a level map found deeper in the hierarchy (false).
                // Exceptions, such as a null current UI, are ignored.
                RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
                if (currentUI.UI_STATE == UserInterfaceStates.LevelMap)
                {
                    currentUI.GetComponent<RYLevelMapScreen>().OnGameResumeRunPrepointerCheck(true);
                }
                else
                {
                    RYUserInterface inMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
                    if (inMapScreen != null)
                    {
                        inMapScreen.GetComponent<RYLevelMapScreen>().OnGameResumeRunPrepointerCheck(false);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            PlayerPrefs.SetInt("should_check_sync", 1);
            RYRemyExtraDataHolderManager.SharedInstance().IS_NOTIFI_CLEARED = false; //When application getting resumed i should allow clicking notification icon
            
            // Config is refreshed only once the launch story has been seen.
            if (PlayerPrefs.GetInt("launch_story_seen", 0) == 1)
                RYConfigUpdateManager.SharedInstance().UpdateGameConfigIfRequired();
            RYGiftManager.SharedInstance().updateGiftTimes();

            RYAnalyticsEventManager.SharedInstance().TriggerSessionstartEvent();
            // Unlike getServerTime, this keeps the old clock value while the request is pending
            // and skips the welcome back check.
            UpdateServerTime();
            // The session restarts on resume, so the minutes saved on the next pause cover only
            // this foreground stretch.
            mStartDateTime = DateTime.Now;
            RYRemyExtraDataHolderManager.SharedInstance().CreditGiftThroungRewardNotif(true);
            RYRobinHoodEventManager.SharedInstance().GetCountryString();
            CheckForProgreeSync();
        }
        else
        {
            // Pause path: saves preferences and user data, schedules local notifications, writes
            // config files, then records session length and quit time.
            RYUtilities.SaveFilePreferences();

            if (RYGamePlayer.SharedInstance().isInGridGamePlay)
            {
                int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                
            }

            RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
            RYLocalNotificationManager.SharedInstance().ScheduleLocalNotification();


            // Config files are written only when the pause did not come from an in-game plugin and
            // level progress is non-null and non-empty.
            if (!RYRemyExtraDataHolderManager.SharedInstance().IS_INGAME_PLUGIN_PAUSE)
            {
                RYUtilities.LogText("RYUtility manager controller : Writing to the file");
                if(RYUserConfigManager.SharedInstance().LevelProgress != null && RYUserConfigManager.SharedInstance().LevelProgress.Count > 0)
                {
                    RYConfigManager.SharedInstance().WriteConfigFiles();
                }
            }
            else
            {
                
                RYUtilities.LogText("RYUtility manager controller : Skipping Writing to the file");
            }


            // Session data is keyed by the local date in the current culture's short format and
            // carries the minutes since the session clock was last reset.
            string currentDateString = DateTime.Now.Date.ToShortDateString();
            double timeSpentInGame = GetTimeSpentInGame();
            RYUserConfigManager.SharedInstance().SetUserSessionData(currentDateString, timeSpentInGame);
            SetGameQuitTime();
        }
        
        // Runs after either branch, on both pause and resume.
        RYUnlimitedLivesManager.SharedInstance().OnPauseApplication();
        if (RYConfigManager.SharedInstance().checkForOnlineSupport())
        {
            RYServerInterface.SharedInstance().CheckRepetiveNetwork();
        }
    }

    /// <summary>
    /// Asks a level map screen anywhere in the UI hierarchy to check for sync. If none exists, the
    /// lookup fails on the null result, the exception is caught and nothing happens.
    /// </summary>
    void CheckForProgreeSync()
    {
        RYLevelMapScreen levelMap = null;
        try
        {
            levelMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch (Exception exception)
        {
        }
        if (levelMap != null)
        {
            levelMap.CheckForSync();
        }
    }

    /// <summary>
    /// Mirrors the pause path, but writes config files without the plugin or progress checks and
    /// stores the local quit time as a binary DateTime under sysString. It also copies the server
    /// clock into date_quit_new through SetWelcomeBackTime for a welcome back check on a later
    /// launch.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
            PlayerPrefs.SetInt("specialEventInfoShownOnce", 0);
        RYUtilities.SaveFilePreferences();
        PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
        RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
        RYLocalNotificationManager.SharedInstance().ScheduleLocalNotification();

        RYConfigManager.SharedInstance().WriteConfigFiles();
        SetWelcomeBackTime();
        RYUnlimitedLivesManager.SharedInstance().OnPauseApplication();

        if (RYGamePlayer.SharedInstance().isInGridGamePlay)
        {
            int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        }

        RYAnalyticsEventManager.SharedInstance().OnApplicationQuitEventCall();

        string currentDateString = DateTime.Now.Date.ToShortDateString();
        double timeSpentInGame = GetTimeSpentInGame();
        RYUserConfigManager.SharedInstance().SetUserSessionData(currentDateString, timeSpentInGame);
        SetGameQuitTime();
    }

    /// <summary>
    /// Reports the session end time from the stored server clock. Without one, it fetches server
    /// time and calls itself again on success, or reports null on failure. Since getServerTime
    /// stores the key before invoking the callback, the retry finds the key and recurses only once.
    /// </summary>
    public void SetGameQuitTime()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            // The stored value is DateTime ticks, as written by the server time handlers and the
            // per-second coroutine.
            long ticksQuit = Convert.ToInt64(PlayerPrefs.GetString("current_time_new"));
            DateTime quitDateForReport = new DateTime(ticksQuit);
            RYUserConfigManager.SharedInstance().SetSessionEndTime(quitDateForReport.ToString());
        }
        else
        {
            getServerTime((obj) => {
                if (obj == eResponseStatus.Success)
                {
                    SetGameQuitTime();
                }
                else
                {
                    RYUserConfigManager.SharedInstance().SetSessionEndTime(null);
                }
            });
        }
    }

    /// <summary>
    /// Copies the server clock into date_quit_new. With no server time stored, nothing is written
    /// and any older quit time stays.
    /// </summary>
    public void SetWelcomeBackTime()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            long ticksQuit = Convert.ToInt64(PlayerPrefs.GetString("current_time_new"));
            DateTime quitDate = new DateTime(ticksQuit);
            PlayerPrefs.SetString("date_quit_new", quitDate.Ticks.ToString());
        }
    }

    #endregion

    /// <summary>
    /// Once the target time is at or before the server clock, resets the spin, stop and gold stop
    /// counts and the timer flag. For example, target 12:00:00 against a clock of 12:00:01 gives a
    /// negative difference and a reset. It then asks a spin wheel screen to refresh its remaining
    /// time. Nothing runs without a stored server time.
    /// </summary>
    public static void UpdateDailySpinTimeLogic()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            long ticksCurrent = Convert.ToInt64(PlayerPrefs.GetString("current_time_new"));
            DateTime currentDate = new DateTime(ticksCurrent);
            long ticksTarget = RYUserConfigManager.SharedInstance().GetTargetTime();
            DateTime targetDate = new DateTime(ticksTarget);

            TimeSpan difference = targetDate.Subtract(currentDate);

            if (difference.Ticks <= 0)
            {
                RYUserConfigManager.SharedInstance().SetSpinButtonCount(0);
                RYUserConfigManager.SharedInstance().SetStopButtonCount(0);
                RYUserConfigManager.SharedInstance().SetGoldStopButtonCount(0);
                PlayerPrefs.SetInt("timer_Completed", 0);
            }
            try
            {
                // Errors here, including no spin wheel screen in the hierarchy, are ignored.
                RYLevelMapScreen svController = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpinWheel).GetComponent<RYLevelMapScreen>();
                svController.UpdateExistingRemainingTime();
            }
            catch (Exception exception)
            {
            }
        }
    }

    /// <summary>
    /// Deletes the stored clock first, so every HasKey check sees no server time while the request
    /// is pending. On success it stores the time, updates install time, raises the server time
    /// event, checks for welcome back and starts the gift system. The optional callback receives
    /// the status in both outcomes.
    /// </summary>
    public static void getServerTime(Action<eResponseStatus> inCallback = null)
    {
        PlayerPrefs.DeleteKey("current_time_new");
        RYServerInterface.SharedInstance().getCurrentTimeFromServer((obj) => 
        {
            if (obj.m_status == Almevia.eResponseStatus.Success)
            {
                // server_time is Unix seconds: a value of 90 becomes the UTC epoch plus 90
                // seconds, stored as that DateTime's tick count.
                double seconds = Convert.ToInt64(((Dictionary<string, object>)(obj.m_data))["server_time"].ToString());
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddSeconds(seconds);
                PlayerPrefs.SetString("current_time_new", dateTime.Ticks.ToString());
                RYUserConfigManager.SharedInstance().SaveInstallTime(dateTime);

              GameEventManager.Instance.OnEventServerTimeUpdated();

                CheckForWelcomeBack();
                RYGiftManager.SharedInstance().startGiftSystem();
            }
            else
            {
                RYUtilities.LogText("fNO_NETWORK");
            }
            
            if (inCallback != null)
                inCallback(obj.m_status);
        });
    }

    /// <summary>
    /// Handles a response obtained elsewhere the same way as the getServerTime callback, but
    /// without deleting the key first and without a callback.
    /// </summary>
    public void UpdateSeverTimeFromNetworkCheck(RYServerResponse obj) 
    {
        if (obj.m_status == Almevia.eResponseStatus.Success)
        {
            double seconds = Convert.ToInt64(((Dictionary<string, object>)(obj.m_data))["server_time"].ToString());
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            dateTime = dateTime.AddSeconds(seconds);
            PlayerPrefs.SetString("current_time_new", dateTime.Ticks.ToString());
            RYUserConfigManager.SharedInstance().SaveInstallTime(dateTime);

            GameEventManager.Instance.OnEventServerTimeUpdated();

            CheckForWelcomeBack();
            RYGiftManager.SharedInstance().startGiftSystem();
        }
        else
        {
            RYUtilities.LogText("fNO_NETWORK");

        }
    }

    /// <summary>
    /// Variant used on resume. It stores the server time like getServerTime but keeps the old value
    /// while waiting and does not check for welcome back.
    /// </summary>
    void UpdateServerTime()
    {
        RYServerInterface.SharedInstance().getCurrentTimeFromServer((obj) =>
        {
            if (obj.m_status == Almevia.eResponseStatus.Success)
            {
                double seconds = Convert.ToInt64(((Dictionary<string, object>)(obj.m_data))["server_time"].ToString());
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddSeconds(seconds);
                PlayerPrefs.SetString("current_time_new", dateTime.Ticks.ToString());
                RYUserConfigManager.SharedInstance().SaveInstallTime(dateTime);
                
                GameEventManager.Instance.OnEventServerTimeUpdated();

                RYGiftManager.SharedInstance().startGiftSystem();
            }
            else
            {
                RYUtilities.LogText("fNO_NETWORK");
                
            }
        });
    }

    /// <summary>
    /// Compares the server clock with the stored quit time. With a configured day count n other
    /// than zero, whole elapsed days of at least n show the dialogue. For n = 3, a gap of 3 days 5
    /// hours gives Days = 3 and shows it, while 2 days 23 hours does not. A zero count disables it.
    /// </summary>
    public static void CheckForWelcomeBack()
    {
        if (PlayerPrefs.HasKey("date_quit_new") && PlayerPrefs.HasKey("current_time_new"))
        {
            long ticksCurrenttime = Convert.ToInt64(PlayerPrefs.GetString("current_time_new"));
            DateTime currenTime = new DateTime(ticksCurrenttime);
            long ticksBeforeTime = Convert.ToInt64(PlayerPrefs.GetString("date_quit_new"));
            DateTime beforesTime = new DateTime(ticksBeforeTime);

            TimeSpan diff = currenTime.Subtract(beforesTime);
            int DaysRequiredForWelcomeBack = RYConfigManager.SharedInstance().GetWelcomeBackConfig(WelcomeBackConfig.eDays);
            if (DaysRequiredForWelcomeBack != 0 && diff.Days >= DaysRequiredForWelcomeBack)
            {
                // The quit time is deleted before the dialogue shows, so it appears once per
                // recorded quit.
                PlayerPrefs.DeleteKey("date_quit_new");
                displayWelcomebackDialogue();
            }
        }
    }

    /// <summary>
    /// Builds the simple dialogue data: localisation keys for title and description, a reward flag,
    /// and the reward type and count from the welcome back config. Display errors are ignored.
    /// </summary>
    static void displayWelcomebackDialogue()
    {
        Dictionary<string, object> mSimpleDialogeData = new Dictionary<string, object>();
        mSimpleDialogeData["alert_type"] = SimpleAlertTypes.eWelcomeBack;
        mSimpleDialogeData["title"] = "welcomeback_header";
        mSimpleDialogeData["desc"] = "welcomeback_desc";

        mSimpleDialogeData["should_reward"] = 1;
        mSimpleDialogeData["reward_type"] = RYConfigManager.SharedInstance().GetWelcomeBackConfig(WelcomeBackConfig.eRewrdType);
        mSimpleDialogeData["reward_count"] = RYConfigManager.SharedInstance().GetWelcomeBackConfig(WelcomeBackConfig.eRewardcount);
        try
        {
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(mSimpleDialogeData);
        }
        catch (Exception exception)
        {
        }
    }

    /// <summary>
    /// Runs for the controller's lifetime: updates timed gift boxes, waits one second, then
    /// advances the stored clock. A single WaitForSeconds instance is reused on every pass.
    /// </summary>
    IEnumerator updateRemaingTimeForFreeChefBox()
    {
        const float frequencyOfUpdate = 1;
        WaitForSeconds wait = new WaitForSeconds(frequencyOfUpdate);

        while(true)
        {
            RYGiftManager.SharedInstance().updateTimedGiftBox();

            yield return wait;
            OnEachSecondsRunning();
        }
    }

    /// <summary>
    /// Adds one second to the stored server clock so it keeps running between server fetches. It
    /// does nothing while no server time is stored, such as while getServerTime is waiting.
    /// </summary>
    void OnEachSecondsRunning()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            long ticksCurrenttime = Convert.ToInt64(PlayerPrefs.GetString("current_time_new"));
            DateTime currenTime = new DateTime(ticksCurrenttime);
            currenTime = currenTime.AddSeconds(1);
            PlayerPrefs.SetString("current_time_new", currenTime.Ticks.ToString());
        }
    }

    /// <summary>
    /// Ticks every manager timer each frame; the two energy controllers are skipped when their
    /// singletons return null.
    /// </summary>
    private void Update()
    {
        RYSpecialOfferManagerBundle.SharedInstance().TimerUpdateLevelMap();
        RYStarterPackLocalManager.SharedInstance().TimerUpdate();//Starter pack local stuff
        RYUnlimitedLivesManager.SharedInstance().UpdateUnlimitedLivesTimer();
        RYSpecialEventManager.SharedInstance().TimerUpdate();
        if (RYEnergyController.SharedInstance() != null)
        {

            RYEnergyController.SharedInstance().UpdateTimer();
        }
        if (RYSpecialEventEnergyController.SharedInstance() != null)
        {
            RYSpecialEventEnergyController.SharedInstance().UpdateTimer();
        }

        // On every 201st frame, stores Time.time (seconds since startup) as session duration, and
        // the current energy when an energy controller exists.
        counter++;
        if (counter > 200)
        {
            PlayerPrefs.SetFloat("Apsalar_SessionDuration", Time.time);


            if (RYEnergyController.SharedInstance() != null)
            {
                PlayerPrefs.SetInt("Apsalar_SessionEndHearts", RYEnergyController.SharedInstance().GetCurrentEnergy());
            }
            counter = 0;
        }

        RYSubscriptionManager.SharedInstance().SubscriptionTimerUpdate();
        RYTournamentManagerIntra.SharedInstance().UpdateTournamentTimer();

    }

    /// <summary>
    /// Polls until the current clan is set, then reports the join with that clan's current
    /// strength.
    /// </summary>
    IEnumerator sendJoinEvent()
    {
        while (ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan == null)
        {
            // Waits on the shared delay constant between polls.
            yield return RYConstants.kPointOneSeconds;
        }
        //done because sometimes it happened that current clan stays null hence the analytics event never sent
        RYAnalyticsEventManager.SharedInstance().JoinCrew(ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.CurrentStrength);
    }

    void SendJoinCrewEvent()
    {
        
        StartCoroutine(sendJoinEvent());
    }

    /// <summary>
    /// Deletes the inter_trn preference and reports the leave with the clan and player id as they
    /// stand when the event fires.
    /// </summary>
    void SendLeaveCrewEvent()
    {
        PlayerPrefs.DeleteKey("inter_trn");
        RYAnalyticsEventManager.SharedInstance().LeaveCrew(ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan,ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID);
    }

    #region Chef Tutorial
    /// <summary>
    /// Marks a chef's skill card tutorial complete when level progress has passed a tutorial level
    /// or a preference flag is set. For each chef still not complete, it clears the listed
    /// achievements' tutorial progress and resets that chef's upgrades. Any stars saved under the
    /// chef's preference key are then added to the balance.
    /// </summary>
    public static void ChefTutorialCheck()
    {
        // Count >= level + 1 needs one more progress entry than the enum value: a value of 9 needs
        // 10 entries.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= ((int)RYGameConstants.TUTORIAL_LEVEL.BOB_CHEF_CARD_TUT + 1)
            || PlayerPrefs.GetInt("leo_card_tut", 0) == 1)
        {
            RYUserConfigManager.SharedInstance().SaveSkillcardTutorialCompleted(Almevia.ChefType.eBob);
        }
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= ((int)RYGameConstants.TUTORIAL_LEVEL.LEO_CHEF_CARD_TUT + 1)
            || PlayerPrefs.GetInt("bob_card_tut", 0) == 1)
        {
            RYUserConfigManager.SharedInstance().SaveSkillcardTutorialCompleted(Almevia.ChefType.eLeo);
        }

        if (RYUserConfigManager.SharedInstance().GetSkillcardTutorialProgress(Almevia.ChefType.eBob) != 1)
        {
            List<int> achievements = new List<int>()
                {
                    (int)Almevia.AchievementTypes.eFourStarInMinTime,
                    (int)Almevia.AchievementTypes.eFourStarWithMaxLife,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev8,
                    (int)Almevia.AchievementTypes.eTwoStarWithNoFlame,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev5,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev6,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev7,
                    (int)Almevia.AchievementTypes.eFiveStarWithInMinTime,
                    (int)Almevia.AchievementTypes.eFiveStarWithMaxLifeLeft
                };

            for (int i = 0; i < achievements.Count; i++)
            {
                RYUserConfigManager.SharedInstance().SetTutorialProgress(achievements[i], false);
            }

            RYUserConfigManager.SharedInstance().ResetChefUpgrade(Almevia.ChefType.eBob);

            //Update Achievemnt pack stars
            long existingstars = RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars);
            // Stars are credited once: the key is deleted after adding, and a zero or missing
            // value adds nothing.
            int newstars = PlayerPrefs.GetInt("tutorial_bob", 0);
            if (newstars > 0)
            {
                RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eStars, existingstars + newstars);
                PlayerPrefs.DeleteKey("tutorial_bob");
            }
        }

        if (RYUserConfigManager.SharedInstance().GetSkillcardTutorialProgress(Almevia.ChefType.eLeo) != 1)
        {
            List<int> achievements = new List<int>()
                {
                    (int)Almevia.AchievementTypes.eLevelMapAchiev10,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev11,
                    (int)Almevia.AchievementTypes.eLevelMapAchiev12,
                    (int)Almevia.AchievementTypes.eOneStarWithIngredientLit,
                    (int)Almevia.AchievementTypes.eFiveStarLevelsFinishAt6thLife,
                    (int)Almevia.AchievementTypes.eFiveStarLevel950s,
                    (int)Almevia.AchievementTypes.eFiveStarLevel750s,
                    (int)Almevia.AchievementTypes.eFourStarWithFalloutSection
                };

            for (int i = 0; i < achievements.Count; i++)
            {
                RYUserConfigManager.SharedInstance().SetTutorialProgress(achievements[i], false);
            }

            RYUserConfigManager.SharedInstance().ResetChefUpgrade(Almevia.ChefType.eLeo);

            //Update Achievemnt pack stars
            long existingstars = RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars);
            int newstars = PlayerPrefs.GetInt("tutorial_leo", 0);
            if (newstars > 0)
            {
                RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eStars, existingstars + newstars);
                PlayerPrefs.DeleteKey("tutorial_leo");
            }
        }
    }

    #endregion

    /// <summary>
    /// Quits the app once local time passes a fixed expiry date or the quit flag is set, and sets
    /// that flag so every later call also quits. Above the level threshold, on the first such quit,
    /// it also resets LoadFirst and records FirstTimeQuit.
    /// </summary>
    void TimeExpireTest()
    {
        DateTime expiry = new DateTime(2018, 8, 28);
        DateTime now = DateTime.Now;
        // A negative TotalMinutes means the expiry is already past.
        System.TimeSpan difference = expiry - now;
        double diff = difference.TotalMinutes;
        if (diff < 0 || PlayerPrefs.GetInt("should_quit_android", 0) == 1)
        {
         
            PlayerPrefs.SetInt("should_quit_android", 1);

            if (RYConfigManager.SharedInstance().IsAboveLevelThreshHold() && PlayerPrefs.GetInt("FirstTimeQuit") == 0)
            {
                Debug.Log("dev--RYUtilityManagerController--InitializeTexts是否第一次登陆：");
                PlayerPrefs.SetInt("LoadFirst", 0);
                PlayerPrefs.SetInt("FirstTimeQuit", 1);
            }
            

            Application.Quit();
        }
    }

    void CheckToDeletePlayerPrefs()
    {
    }
}
