using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace RensaVo
{
    /// <summary>
    /// Reached through Instance from the singleton base class. Most public calls use the lists and
    /// mTempMessageDict directly, so they rely on InitManager having created them.
    /// </summary>
    public class RensaVoEventsManager : STEAutoSingletonManager<RensaVoEventsManager>
    {
        /// <summary>
        /// Threshold for the combined count of batched game and IAP events. FlushBatchedEvents
        /// sends both queues once the total reaches it. It starts at 4 and can be replaced by the
        /// cache_count setting.
        /// </summary>
        int mSendEventFlushCount;
        /// <summary>
        /// Number of queued server log lines that triggers FlushServerLogs. It defaults to 10 and
        /// can be replaced by log_count from settings. At zero, AddToServerLogs stores no lines.
        /// </summary>
        int mServerLogFlushCount;

        //Session info
        int mDeviceToken;
        /// <summary>
        /// Completed sessions. The count rises on each pause and is kept in mUserdataDict under
        /// session.
        /// </summary>
        int mSessionCount;
        /// <summary>
        /// Accumulated foreground seconds across all counted sessions, kept in mUserdataDict under
        /// length.
        /// </summary>
        int mSessionLength;
        /// <summary>
        /// Current campaign from the last campaign reply, with -1 meaning none. While it is set,
        /// PostEvent adds it as c_id to each request that does not already carry one.
        /// </summary>
        long mCampainID;
        /// <summary>
        /// Set only when an InitSDK success reply carries a token. Many calls return early or skip
        /// posting until it is set.
        /// </summary>
        bool mIsSDKInitialzed;
        bool mEnableLogging;
        /// <summary>
        /// Gates the Debug.Log output in Init and on a failed init reply. Set by EnableLogging.
        /// </summary>
        bool mIsEnableConsoleLogs;
        /// <summary>
        /// Gates whether server-flagged LogEventData lines are queued. The should_log value in a
        /// settings reply overwrites it.
        /// </summary>
        bool mIsEnableServerLogs;
        bool mIsEnableDebugLogs;
        /// <summary>
        /// Unix-epoch seconds at which the current foreground period began. It is restamped at
        /// load, at AppDidFinishLaunch and on resume.
        /// </summary>
        int mSessionStartSeconds;
        int mSessionEndSeconds;
        /// <summary>
        /// Highest stored send count that SendRensaVoServiceEvent still accepts for one campaign
        /// and report type; see the trace there.
        /// </summary>
        int mMaxResendTries;
        string mIDFA;
        string mCustomUserID;
        /// <summary>
        /// Triggered events waiting for the immediate send. FlushEvents clears the list, and so
        /// does a successful TrackBatchEvent reply.
        /// </summary>
        List<object> mTriggeredEvents;
        /// <summary>
        /// Events held for a later batch send. They are loaded from batchedEvents.dat and saved
        /// back by SaveBackedData, so they outlive a restart.
        /// </summary>
        List<object> mBatchedEvents;
        /// <summary>
        /// Purchases sent immediately. They remain here until the reply arrives: success clears
        /// them, and failure moves them into mIAPBatchedEvents.
        /// </summary>
        List<object> mIAPEvents;
        /// <summary>
        /// Purchases held for the batch send, persisted in batchedIAPEvents.dat.
        /// </summary>
        List<object> mIAPBatchedEvents;
        /// <summary>
        /// Log lines waiting for FlushServerLogs.
        /// </summary>
        List<object> mServerLogs;
        /// <summary>
        /// Event names taken from the events config's triggers list. An event with one of these
        /// names is sent at once when the device is online.
        /// </summary>
        List<object> mTriggeredEventNames;
        /// <summary>
        /// Event names that SendEvent rejects with InvalidEvent before anything is queued.
        /// </summary>
        List<object> mBlockedEventNames;
        /// <summary>
        /// Maps a campaign ID, stored as a string key, to its A/B test ID. The map is persisted in
        /// abtestdata.dat and attached as ab_test to that campaign's reports.
        /// </summary>
        Dictionary<string, object> mRensaVoABTestIDDict;

        //Temp data info
        Dictionary<string, object> mUserdataDict;
        /// <summary>
        /// Scratch dictionary reused by every request builder. Each builder clears and refills it
        /// before PostEvent, so no builder can rely on what an earlier one left in it.
        /// </summary>
        Dictionary<string, object> mTempMessageDict;
        /// <summary>
        /// These four dictionaries count, per campaign ID, how often each report type has been
        /// sent. An entry is removed on a success reply or after too many tries. They are created
        /// empty at load and never saved.
        /// </summary>
        Dictionary<int, int> mReachedCampainIdsDict;
        Dictionary<int, int> mViewedCampainIdsDict;
        Dictionary<int, int> mConvertedCampainIdsDict;
        Dictionary<int, int> mPushedCampainIdsDict;
        /// <summary>
        /// Unix epoch in UTC, the base for every session timestamp.
        /// </summary>
        System.DateTime mEpochTime;

        /// <summary>
        /// Raised with true after a successful InitSDK reply that carries a token, and with false
        /// after a failed InitSDK reply.
        /// </summary>
        public static Action<bool> OnSDKInitalizationComplete;
        /// <summary>
        /// Raised with each campaign dictionary taken from a reply. The dictionary may be null.
        /// </summary>
        public static Action<Dictionary<string, object>> OnDidRecieveRensaVoData;
        /// <summary>
        /// Raised with the churn_details dictionary from a successful churn reply.
        /// </summary>
        public static Action<Dictionary<string, object>> OnDidRecieveChurnDetails;
        /// <summary>
        /// Raised with the outcome of an Unregister_device reply.
        /// </summary>
        public static Action<bool> DeviceRegisteredForPushNotification;

        /// <summary>
        /// Defaults are set first and saved data is loaded afterwards, so cache_count and log_count
        /// from settings.dat override the defaults of 4 and 10. Campaign send counters always start
        /// empty.
        /// </summary>
        public override void InitManager()
        {
            try
            {
                mSendEventFlushCount         = 4;
                mServerLogFlushCount         = 10;
                mCampainID                   = -1;
                mDeviceToken                 = -1;
                mMaxResendTries              = 3;
                mSessionCount                = 0;
                mTriggeredEvents             = new List<object>();
                mIAPEvents                   = new List<object>();
                mServerLogs                  = new List<object>();
                mIsEnableServerLogs          = false;

                //Read event list, batched events, iap events
                mBatchedEvents = STEUtilities.ReadObjectListFromFile("batchedEvents.dat");
                if (mBatchedEvents == null)
                {
                    mBatchedEvents = new List<object>();
                }

                mIAPBatchedEvents = STEUtilities.ReadObjectListFromFile("batchedIAPEvents.dat");
                if (mIAPBatchedEvents == null)
                {
                    mIAPBatchedEvents = new List<object>();
                }
                Dictionary<string, object> savedEventsDict = STEUtilities.ReadDictionaryFromFile("eventlist.dat");
                // Applies the saved trigger and blocked lists. A null dictionary leaves both lists
                // null, and IsTriggeredEvent and IsBlockedEvent then match nothing.
                GetEventsListInfo(savedEventsDict);
                Dictionary<string, object> savedSettingsDict = STEUtilities.ReadDictionaryFromFile("settings.dat");
                GetSettingsInfo(savedSettingsDict);
                mReachedCampainIdsDict  = new Dictionary<int, int>();
                mViewedCampainIdsDict   = new Dictionary<int, int>();
                mConvertedCampainIdsDict= new Dictionary<int, int>();
                mPushedCampainIdsDict   = new Dictionary<int, int>();
                // LoadSessionInfo runs before the null check below and handles a null dictionary
                // itself. It restores the session count and length from the saved values.
                mUserdataDict       = STEUtilities.ReadDictionaryFromFile("sessionuserdata.dat");
                LoadSessionInfo();

                if (mUserdataDict == null)
                {
                    mUserdataDict = new Dictionary<string, object>();
                }

                mRensaVoABTestIDDict = STEUtilities.ReadDictionaryFromFile("abtestdata.dat");
                if (mRensaVoABTestIDDict == null)
                {
                    mRensaVoABTestIDDict = new Dictionary<string, object>();
                }

                mTempMessageDict = new Dictionary<string, object>();
                mEpochTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Starts timing the first session at load; AppDidFinishLaunch restamps the start
                // later.
                mSessionStartSeconds = (int)(System.DateTime.UtcNow - mEpochTime).TotalSeconds;
                // Keeps the manager's GameObject across scene loads, so the queues and session
                // timing carry over.
                DontDestroyOnLoad(gameObject);
                STEAutoSingletonManager<GameLearningDataManager>.Instance.InitManager();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Inits the SDK
        /// </summary>
        /// <param name="inApiKey"></param>
        /// <param name="inSecretKey"></param>
        public STEResult Init(string inApiKey, string inSecretKey)
        {
            // The network is checked before the keys, so an offline call with empty keys returns
            // NoNetwork. Success only means the InitSDK request was posted; the actual outcome
            // arrives later through OnSDKInitalizationComplete.
            if (mIsEnableConsoleLogs)
            {
                Debug.Log(string.Format("init : networkstate {0} sdkSate {1}", Application.internetReachability.ToString(), mIsSDKInitialzed));
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (mIsEnableConsoleLogs)
                {
                    Debug.Log("RensaVo init failed: No Network Connection");
                }

              return STEResult.NoNetwork;
            }
            if (string.IsNullOrEmpty(inApiKey) || string.IsNullOrEmpty(inSecretKey))
            {
                if (mIsEnableConsoleLogs)
                {
                    Debug.Log("RensaVo init failed: InValid Parameters");
                }

                return STEResult.InvalidParameters;
            }

            if (mTempMessageDict != null)
            {
                mTempMessageDict.Clear();
                // The keys go out without a token, because the device token is only assigned from
                // this request's reply.
                mTempMessageDict["api_key"]    = inApiKey;
                mTempMessageDict["api_secret"] = inSecretKey;
                PostEvent(eSTEMessageType.eReq_InitSDK, mTempMessageDict);
            }
            return STEResult.Success;
        }

        /// <summary>
        /// Registers the device for push service
        /// </summary>
        /// <param name="pushToken"></param>
        public void RegisterRemoteNotificationsWithDeviceToken(string pushToken)
        {
            LogEventData(string.Format("registerRemoteNotificationsWithDeviceToken : networkstate {0} sdkSate {1}  deviceToken {2}", Application.internetReachability,
                mIsSDKInitialzed, pushToken), true);
            // Nothing is sent before initialization or while offline. The push token is not stored
            // here, so the caller has to call again later.
            if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable))
            {
                mTempMessageDict.Clear();
                mTempMessageDict["token"] = mDeviceToken;
                mTempMessageDict["push_token"]   = pushToken;
                PostEvent(eSTEMessageType.eReq_Reg_PushToken, mTempMessageDict);
            }
        }

        /// <summary>
        /// Sends the event to server.
        /// </summary>
        /// <param name="inEvent"></param>
        public STEResult SendEvent(STEvent inEvent)
        {
            // Checks run in this order: a null or nameless event, then the blocked list, then
            // routing. There is no initialization check, so an event sent before Init is queued,
            // or posted without a token.
            if (inEvent == null || string.IsNullOrEmpty(inEvent.eventName))
            {
                return STEResult.InvalidParameters;
            }

            if (IsBlockedEvent(inEvent.eventName))
            {
                return STEResult.InvalidEvent;
            }
            // A triggered event is sent at once only when online. An offline triggered event falls
            // into the batch queue like any other event.
            if (IsTriggeredEvent(inEvent.eventName) && (Application.internetReachability != NetworkReachability.NotReachable))
            {
                AddEventToList(inEvent, true);
                FlushEvents(true);
            }
            else
            {
                // Batch path: with the default threshold of 4 and no queued purchases, the first
                // three events stay queued and the fourth sends the whole batch. While offline
                // nothing is sent, and the queue grows until a pause saves it.
                AddEventToList(inEvent, false);
                FlushBatchedEvents(false);
            }
            return STEResult.Success;
        }

        /// <summary>
        /// Sends the iap event to server.
        /// </summary>
        /// <param name="inIapEvent"></param>
        public STEResult SendInAppEvent(STEInAppEvent inIapEvent)
        {
            // Purchases bypass the blocked and triggered lists. Online, they are sent immediately
            // through the immediate IAP list.
            if (inIapEvent == null || string.IsNullOrEmpty(inIapEvent.productID))
            {
                return STEResult.InvalidParameters;
            }
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                AddIAPEventToList(inIapEvent, true);
                FlushIAPEvents(true);
            }
            else
            {
                // Offline, FlushBatchedEvents sends nothing, so the purchase stays queued until a
                // later threshold or forced flush while online.
                AddIAPEventToList(inIapEvent, false);
                FlushBatchedEvents(false);
            }
            return STEResult.Success;
        }

        /// <summary>
        /// Sends the user event to server.
        /// </summary>
        /// <param name="inUserEvent">In event.</param>
        public STEResult SendUserEvent(STEUserEvent inUserEvent)
        {

            // Requires an initialized SDK and a network connection. inUserEvent must not be null.
            if (!mIsSDKInitialzed)
            {
                return STEResult.SDKNotInitialized;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return STEResult.NoNetwork;
            }
            mTempMessageDict.Clear();
            // Each identifier is sent only when it differs from the value saved in mUserdataDict,
            // and the saved value is updated either way. Example: with saved gcid A, an incoming A
            // adds nothing for gcid, while an incoming B sends gcid B. The new values reach disk
            // later through SaveBackedData, an analytics reply or ResetSessionInfo.
            if (!string.IsNullOrEmpty(inUserEvent.gcID))
            {
                string gCID = null;
                if (mUserdataDict.ContainsKey("gcid"))
                {
                    gCID = mUserdataDict["gcid"].ToString();
                }
                if (String.IsNullOrEmpty(gCID) || gCID.Equals(inUserEvent.gcID) == false)
                {
                    mTempMessageDict["gcid"] = inUserEvent.gcID;
                }
                mUserdataDict["gcid"] = inUserEvent.gcID;
            }
            if (!string.IsNullOrEmpty(inUserEvent.fbID))
            {
                string fbID = null;
                if (mUserdataDict.ContainsKey("fbid"))
                {
                    fbID = mUserdataDict["fbid"].ToString();
                }
                if (String.IsNullOrEmpty(fbID) || fbID.Equals(inUserEvent.fbID) == false)
                {
                    mTempMessageDict["fbid"] = inUserEvent.fbID;
                }
                mUserdataDict["fbid"] = inUserEvent.fbID;
            }
            if (!string.IsNullOrEmpty(inUserEvent.idfa))
            {
                string idfa = null;
                if (mUserdataDict.ContainsKey("idfa"))
                {
                    idfa = mUserdataDict["idfa"].ToString();
                }
                if (String.IsNullOrEmpty(idfa) || idfa.Equals(inUserEvent.idfa) == false)
                {
                    mTempMessageDict["idfa"] = inUserEvent.idfa;
                }
                mUserdataDict["idfa"] = inUserEvent.idfa;
            }
            if (!string.IsNullOrEmpty(inUserEvent.idfv))
            {
                string idfv = null;
                if (mUserdataDict.ContainsKey("idfv"))
                {
                    idfv = mUserdataDict["idfv"].ToString();
                }
                if (String.IsNullOrEmpty(idfv) || idfv.Equals(inUserEvent.idfv) == false)
                {
                    mTempMessageDict["idfv"] = inUserEvent.idfv;
                }
                mUserdataDict["idfv"] = inUserEvent.idfv;
            }
            if (!string.IsNullOrEmpty(inUserEvent.mongoID))
            {
                string mongoID = null;
                if (mUserdataDict.ContainsKey("mid"))
                {
                    mongoID = mUserdataDict["mid"].ToString();
                }
                if (String.IsNullOrEmpty(mongoID) || mongoID.Equals(inUserEvent.mongoID) == false)
                {
                    mTempMessageDict["mid"] = inUserEvent.mongoID;
                }
                mUserdataDict["mid"] = inUserEvent.mongoID;
            }
            // Details are sent whenever they have at least one key, even when no identifier
            // changed.
            if (inUserEvent.details != null && inUserEvent.details.Keys.Count > 0)
            {
                mTempMessageDict["details"] = inUserEvent.details;
            }
            if (mIsEnableServerLogs || mIsEnableDebugLogs)
            {
                LogEventData(string.Format("sendUserEvent {0}", RensaVoJSON.Json.Serialize(mTempMessageDict)));
            }
            // With no changed identifier and no details, no request is made, but Success is still
            // returned.
            if (mTempMessageDict.Keys.Count > 0)
            {
                PostEvent(eSTEMessageType.eReq_Set_UserDetails, mTempMessageDict);
            }

            return STEResult.Success;
        }

        /// <summary>
        /// Segs the targ reached.
        /// </summary>
        /// <param name="inCampainID">In event.</param>
        public STEResult RensavoReached(int inCampainID)
        {
            // The call is logged to the server queue and then handed to SendRensaVoServiceEvent,
            // which applies the init, ID and retry checks.
            LogEventData(string.Format("rensavoReached : campainID {0} networkstate {1} sdkSate {2}", inCampainID, Application.internetReachability,
                mIsSDKInitialzed), true);
            return SendRensaVoServiceEvent(eSTEMessageType.eReq_Campain_Reached, inCampainID);
        }

        /// <summary>
        /// Segs the targ viewed.
        /// </summary>
        /// <param name="inCampainID">In event.</param>
        public STEResult RensavoViewed(int inCampainID)
        {
            // Same path as RensavoReached, using the viewed report type and its counter
            // dictionary.
            LogEventData(string.Format("rensavoViewed : campainID {0} networkstate {1} sdkSate {2}", inCampainID, Application.internetReachability,
                mIsSDKInitialzed), true);
            return SendRensaVoServiceEvent(eSTEMessageType.eReq_Campain_Viewed, inCampainID);
        }

        /// <summary>
        /// Segs the targ converted.
        /// </summary>
        /// <param name="inCampainID">In event.</param>
        public STEResult RensavoConverted(int inCampainID)
        {
            // Same path as RensavoReached, using the converted report type. A success reply for it
            // also drops the campaign's A/B test mapping.
            LogEventData(string.Format("rensavoConverted : campainID {0} networkstate {1} sdkSate {2}", inCampainID, Application.internetReachability,
            mIsSDKInitialzed), true);
            return SendRensaVoServiceEvent(eSTEMessageType.eReq_Campain_Converted, inCampainID);
        }
        /// <summary>
        /// Segs the campaignPushReceived.
        /// </summary>
        /// <param name="inCampainID">In event.</param>
        public STEResult rensavoPushReceived(int inCampainID)
        {
            // Same path as RensavoReached, using the push-received report type and
            // mPushedCampainIdsDict.
            LogEventData(string.Format("rensavoConverted : campainID {0} networkstate {1} sdkSate {2}", inCampainID, Application.internetReachability,
            mIsSDKInitialzed), true);
            return SendRensaVoServiceEvent(eSTEMessageType.eReq_Campain_Push_Recieved, inCampainID);
        }

        /// <summary>
        /// Return the SDK version.
        /// </summary>
        /// <returns>The SD kversion.</returns>
        public string GetSDKVersion()
        {
            LogEventData(string.Format("getSDKVersion : version {0}", "2.1"));
            return "2.1";
        }

        /// <summary>
        /// Sets the custom user ID.
        /// </summary>
        /// <param name="inCustomUserID">In custom user I.</param>
        public void SetCustomUserID(string inCustomUserID)
        {
            mCustomUserID = inCustomUserID;
            // The ID is handed straight to STEServerInterface. This class keeps its own copy only
            // in mCustomUserID.
            STEAutoSingletonManager<STEServerInterface>.Instance.UseCustomID(mCustomUserID);
            LogEventData(string.Format("setCustomUserID : id {0}", inCustomUserID), true);
        }

        /// <summary>
        /// Sets the IDFA.
        /// </summary>
        /// <param name="inIdfa">In idfa.</param>
        public void SetIDFA(string inIdfa)
        {
            mIDFA = inIdfa;
            LogEventData(string.Format("setIDFA : idfa {0}", inIdfa), true);
        }

        public void SetGameLanguage(string inGameLanguage)
        {
            STEAutoSingletonManager<STEServerInterface>.Instance.GameLanguage = inGameLanguage;
            LogEventData(string.Format("SetGameLanguage :  {0}", inGameLanguage));
        }

        /// <summary>
        /// Checks the push registration status.
        /// </summary>
        public void CheckPushRegistrationStatus()
        {
            // Does nothing before initialization. Unlike most requests, this one does not check
            // the network.
            if (!mIsSDKInitialzed)
            {
                return;
            }
            mTempMessageDict.Clear();
            mTempMessageDict["token"] = mDeviceToken;
            PostEvent(eSTEMessageType.eReq_Is_Push_Registered, mTempMessageDict);
        }

        /// <summary>
        /// Games the sync completed.
        /// </summary>
        /// <param name="inOldSyncID">In old sync I.</param>
        public void GameSyncCompleted(string inOldSyncID)
        {
            if (!mIsSDKInitialzed)
            {
                return;
            }
            mTempMessageDict.Clear();
            mTempMessageDict["token"] = mDeviceToken;
            // old_id is added only when a previous sync ID is supplied; the token is always set.
            if (!string.IsNullOrEmpty(inOldSyncID))
            {
                mTempMessageDict["old_id"] = inOldSyncID;
            }
            PostEvent(eSTEMessageType.eReq_Game_Sync, mTempMessageDict);
        }

        /// <summary>
        /// Enables the logging.
        /// </summary>
        /// <param name="inEnableLog">If set to <c>true</c> in enable log.</param>
        public void EnableLogging(bool inEnableLog)
        {
            // Controls console output only. Lines bound for the server depend on EnableServerLogs
            // and on the should_log setting.
            mIsEnableConsoleLogs = inEnableLog;
            LogEventData(string.Format("enableLogging : {0}", inEnableLog), true);
        }

        public void EnableServerLogs(bool enableLogs)
        {
            // A later settings reply can overwrite this flag through should_log.
            mIsEnableServerLogs = enableLogs;
        }

        public void EnableDebugLogs(bool enableLogs)
        {
            mIsEnableDebugLogs = enableLogs;
            STEAutoSingletonManager<STEServerInterface>.Instance.EnableDebugLogs(enableLogs);
        }

        public void AppDidFinishLaunch()
        {
            // Restamps the session start, so the time spent before launch finished is not counted
            // toward session length.
            mSessionStartSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
            LogEventData(string.Format("AppDidFinishLaunch"));
        }

        public void GameLaunchComplete()
        {
            // Sent only when initialized and online. PostEvent adds the current campaign to the
            // otherwise empty payload when one is set.
            if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable))
            {
                mTempMessageDict.Clear();
                PostEvent(eSTEMessageType.eReq_Game_Launch_Complete, mTempMessageDict);
            }
        }

        public void GetChurnDetails()
        {
            // This request has no init or network check. A successful reply raises
            // OnDidRecieveChurnDetails, but only when churn_details is present and a listener is
            // attached.
            mTempMessageDict.Clear();
            PostEvent(eSTEMessageType.eReq_ChurnDetails, mTempMessageDict);
        }
        /// <summary>
        /// Enables the production/sandbox server.
        /// </summary>
        /// <param name="isServerType">The server type to use.</param>
        public void EnableServer(eSTEServerType isServerType)
        {
            STEAutoSingletonManager<STEServerInterface>.Instance.SetServerType(isServerType);
        }

        /// <summary>
        /// Gets the device token.
        /// </summary>
        /// <returns>The device token.</returns>
        public int GetDeviceToken()
        {
            // Returns -1 until an InitSDK success reply supplies a token.
            return mDeviceToken;
        }

        /// <summary>
        /// Determines whether this instance is initialized.
        /// </summary>
        /// <returns><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</returns>
        public bool IsInitialized()
        {
            return mIsSDKInitialzed;
        }

        //PRIVATE METHODS

        void OnApplicationPause(bool isPaused)
        {
            // Unity calls this with true when the app moves to the background and with false when
            // it returns.
            LogEventData(string.Format("application paused : {0}", isPaused));
            if (isPaused)
            {
                // Closes the session. Example: a start of 1000 and a pause at 1090 add 90 seconds
                // to mSessionLength and increment mSessionCount. Both values go into mUserdataDict
                // before SaveBackedData writes it.
                mSessionEndSeconds  = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
                mSessionLength      += mSessionEndSeconds - mSessionStartSeconds;
                mSessionCount++;
                if (mUserdataDict != null)
                {
                    mUserdataDict["session"] = mSessionCount;
                    mUserdataDict["length"]  = mSessionLength;
                }
                LogEventData(string.Format("onApplicationPause : networkstate {0} sdkSate {1}  sessioncount {2} sessionlength {3}",
                Application.internetReachability, mIsSDKInitialzed, mSessionCount, mSessionLength));
                // Saving happens on every pause, whether or not the analytics request below is
                // sent.
                SaveBackedData();
                // The analytics request reports the running totals, not just this session. Its
                // success reply writes mUserdataDict to disk again.
                if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable) && mTempMessageDict != null)
                {
                    mTempMessageDict.Clear();
                    mTempMessageDict["session"] = mSessionCount;
                    mTempMessageDict["length"] = mSessionLength;
                    PostEvent(eSTEMessageType.eReq_Analytics, mTempMessageDict);
                }
            }
            else
            {
                // Resuming starts timing a new session and, once initialized, asks the server for
                // a fresh settings fingerprint.
                mSessionStartSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
                if (mIsSDKInitialzed)
                {
                    FetchSettingsFingerprint(true, null);
                }
            }
        }

        void OnApplicationQuit()
        {
            // Saves only when the active scene has build index 1. In any other scene, the disk
            // copy is whatever the last pause saved.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                LogEventData(string.Format("application quit"));
                SaveBackedData();
            }
        }

        /// <summary>
        /// Saves the backed data.
        /// </summary>
        void SaveBackedData()
        {
            // Writes both batch queues and the user data. The triggered list and the immediate IAP
            // list are not saved.
            LogEventData(string.Format("SaveBackedData"));
            STEUtilities.SaveListToFile(mBatchedEvents, "batchedEvents.dat");
            STEUtilities.SaveListToFile(mIAPBatchedEvents, "batchedIAPEvents.dat");
            STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
        }

        STEResult SendRensaVoServiceEvent(eSTEMessageType messageType, int campainID)
        {
            // Shared path for the four campaign report methods and for
            // ResendFailedRensaVoServiceEvents. A campaign ID of -1 is rejected, because -1 is the
            // marker for no campaign.
            if (!mIsSDKInitialzed)
            {
                return STEResult.SDKNotInitialized;
            }
            if (campainID == -1)
            {
                return STEResult.InvalidParameters;
            }
            // Each attempt is counted per campaign before the network check, so offline calls use
            // up tries too. Trace with mMaxResendTries at 3: calls one to four find counts 0 to 3
            // and store 1 to 4. The fifth call finds 4, which is greater than 3, so the entry is
            // removed and Failure is returned. After removal the count restarts from 0.
            int count = 0;
            Dictionary<int, int> campainIDsDict = GetCampainIDsDictForMessageType(messageType);
            if (campainIDsDict != null)
            {
                if (campainIDsDict.ContainsKey(campainID))
                {
                    count = campainIDsDict[campainID];
                }
                if (count > mMaxResendTries)
                {
                    campainIDsDict.Remove(campainID);
                    return STEResult.Failure;
                }
                campainIDsDict[campainID] = count + 1;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return STEResult.NoNetwork;
            }
            mTempMessageDict.Clear();
            mTempMessageDict["c_id"] = campainID;
            // When GetCampainInfo recorded an A/B test ID for this campaign, that ID is attached
            // as ab_test.
            if (mRensaVoABTestIDDict != null && mRensaVoABTestIDDict.ContainsKey(campainID.ToString()))
            {
                int abTestID = Convert.ToInt32(mRensaVoABTestIDDict[campainID.ToString()]);
                mTempMessageDict["ab_test"] = abTestID;
                LogEventData(string.Format("sendRensavoServiceEvent abtest added for campinID : " + campainID + " abtestid :  " + abTestID));
            }
            PostEvent(messageType, mTempMessageDict);
            return STEResult.Success;
        }

        void PostEvent(eSTEMessageType messageType, Dictionary<string, object> messageDataDictionary)
        {
            // The current campaign is added as c_id unless the builder already set one, so
            // explicit campaign reports keep their own ID.
            if (mCampainID != -1 && !messageDataDictionary.ContainsKey("c_id"))
            {
                messageDataDictionary["c_id"] = mCampainID;
            }
            // The token is added only after initialization and only when not already present.
            // Before that, requests such as InitSDK go out without it.
            if (mIsSDKInitialzed && mDeviceToken != -1 && !messageDataDictionary.ContainsKey("token"))
            {
                messageDataDictionary["token"] = mDeviceToken;
            }
            // Logged without the server flag, so FlushServerLogs, which posts through this method,
            // never queues another log line.
            LogEventData(string.Format("PostEvent {0} with data : {1}", messageType, RensaVoJSON.Json.Serialize(messageDataDictionary)));
            // The reply callback queues a server log line for connection failures and failures. It
            // then passes any dictionary payload to HandleResponseData, whatever the status.
            STEAutoSingletonManager<STEServerInterface>.Instance.PostReqest(messageType, messageDataDictionary, (response) =>
            {
                if (response.m_status == eSTEResponseStatus.FailedToConnect || response.m_status == eSTEResponseStatus.Failure)
                {
                    LogEventData(string.Format("PostEvent response {0}", response.m_data), true);
                }
                if (response.m_data != null)
                {
                    HandleResponseData(response.m_data as Dictionary<string, object>);
                }
            }, false, false);
        }

        /// <summary>
        /// Expects a reply holding message_type and a message_data dictionary with a status. A
        /// reply without message_data or without status is ignored. Success and failure are
        /// dispatched on message_type, and other status values do nothing.
        /// </summary>
        void HandleResponseData(Dictionary<string, object> responseDict)
        {
            if (responseDict != null)
            {
                Dictionary<string, object> messageDataDict = responseDict.ContainsKey("message_data") ? responseDict["message_data"] as Dictionary<string, object> : null;
                if (messageDataDict != null)
                {
                    int inMessageType = Convert.ToInt32(responseDict["message_type"]);
                    if (messageDataDict.ContainsKey("status"))
                    {
                        int status = Convert.ToInt32(messageDataDict["status"]);
                        if (status == (int)eServerResponseStatus.Success)
                        {
                            // An init success is the only place where the token and the init flag
                            // are set. Settings are then requested and both batch queues are
                            // force-flushed before listeners are told.
                            if (inMessageType == (int)eSTEMessageType.eRsp_InitSDK)
                            {
                                if (messageDataDict.ContainsKey("token"))
                                {
                                    mDeviceToken = Convert.ToInt32(messageDataDict["token"]);
                                    mIsSDKInitialzed = true;
                                    FetchSettingsFingerprint(true, null);
                                    FlushBatchedEvents(true);
                                    if (OnSDKInitalizationComplete != null)
                                    {
                                        OnSDKInitalizationComplete(true);
                                    }
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Settings)
                            {
                                // A settings reply carries either a fingerprint or, when it
                                // answers a required_configs request, the game_config itself.
                                if (messageDataDict.ContainsKey("fingerprint"))
                                {
                                    // should_log turns server logging on for 1 and off for any
                                    // other value. When the key is absent, the flag keeps its
                                    // value.
                                    if (messageDataDict.ContainsKey("should_log"))
                                    {
                                        if (Convert.ToInt32(messageDataDict["should_log"]) == 1)
                                        {
                                            mIsEnableServerLogs = true;
                                        }
                                        else
                                        {
                                            mIsEnableServerLogs = false;
                                        }
                                    }
                                    Dictionary<string, object> fingerPrintDict = messageDataDict.ContainsKey("fingerprint") ? messageDataDict["fingerprint"] as Dictionary<string, object> : null;
                                    if (fingerPrintDict != null)
                                    {
                                        // The received fingerprint is compared with the saved one
                                        // before it overwrites fingerprint.dat. If the save came
                                        // first, every config would compare as unchanged.
                                        List<object> configsList = GetUpdatedConfigs(fingerPrintDict);
                                        if (configsList != null && configsList.Count > 0)
                                        {
                                            // Only new or changed config keys are requested. An
                                            // empty list sends no second request.
                                            FetchSettingsFingerprint(false, configsList);
                                        }
                                        STEUtilities.SaveDictionaryToFile(fingerPrintDict, "fingerprint.dat");
                                    }
                                    // A campaign included in the settings reply is used directly;
                                    // otherwise a separate HasCampain request is made.
                                    if (messageDataDict.ContainsKey("campaign"))
                                    {
                                        GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
                                    }
                                    else
                                    {
                                        CheckForCampain();
                                    }
                                }
                                else if (messageDataDict.ContainsKey("game_config"))
                                {
                                    GetGameConfigs(messageDataDict["game_config"] as Dictionary<string, object>);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_HasCampain)
                            {
                                if (messageDataDict.ContainsKey("campaign"))
                                {
                                    GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Reached)
                            {
                                if (messageDataDict.ContainsKey("c_id"))
                                {
                                    int campainID = Convert.ToInt32(messageDataDict["c_id"]);
                                    RemoveCampainID(campainID, eSTEMessageType.eReq_Campain_Reached);
                                }
                                // The current campaign is cleared after any reached success, so
                                // later requests stop carrying its c_id.
                                mCampainID = -1;
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Viewed)
                            {
                                if (messageDataDict.ContainsKey("c_id"))
                                {
                                    int campainID = Convert.ToInt32(messageDataDict["c_id"]);
                                    RemoveCampainID(campainID, eSTEMessageType.eReq_Campain_Viewed);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Converted)
                            {
                                if (messageDataDict.ContainsKey("c_id"))
                                {
                                    int campainID = Convert.ToInt32(messageDataDict["c_id"]);
                                    RemoveCampainID(campainID, eSTEMessageType.eReq_Campain_Converted);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.EReq_CampainPushReceived)
                            {
                                if (messageDataDict.ContainsKey("c_id"))
                                {
                                    int campainID = Convert.ToInt32(messageDataDict["c_id"]);
                                    RemoveCampainID(campainID, eSTEMessageType.eReq_Campain_Push_Recieved);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_TrackBatchEvent)
                            {
                                if (messageDataDict.ContainsKey("campaign"))
                                {
                                    GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
                                }
                                // This reply type clears the triggered event list, and the
                                // TrackIAPEvent branch below clears the immediate purchase list.
                                mTriggeredEvents.Clear();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_TrackIAPEvent)
                            {
                                if (messageDataDict.ContainsKey("campaign"))
                                {
                                    GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
                                }
                                mIAPEvents.Clear();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Analytics)
                            {
                                // An analytics success persists the user data as it stands now,
                                // including the session counters.
                                STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Track_Batch_IAPEvent)
                            {
                                if (messageDataDict.ContainsKey("campaign"))
                                {
                                    GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Track_BatchEvent) // clear batched iap event
                            {
                                mIAPBatchedEvents.Clear();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Track_Batched_Events) // clear batched event
                            {
                                mBatchedEvents.Clear();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Unregister_device)
                            {
                                if (DeviceRegisteredForPushNotification != null)
                                {
                                    DeviceRegisteredForPushNotification(true);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.EReq_Reset_custom_userid)
                            {
                                // A reset-ID reply zeroes the session counters and saves them.
                                ResetSessionInfo();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_ChurnDetails)
                            {
                                if (messageDataDict.ContainsKey("churn_details"))
                                {
                                    Dictionary<string, object> churnDataDict = messageDataDict["churn_details"] as Dictionary<string, object>;
                                    if (OnDidRecieveChurnDetails != null)
                                    {
                                        OnDidRecieveChurnDetails(churnDataDict);
                                        LogEventData(string.Format("getChurnDetails : churn data dictionary {0}", RensaVoJSON.Json.Serialize(churnDataDict)));
                                    }
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.EReq_PostMLDetails)
                            {
                                LogEventData(string.Format("PostMLDetails : SUCCESS"));
                            }
                        }
                        else if (status == (int)eServerResponseStatus.Failure)
                        {
                            // The whole failed reply is queued as a server log line before
                            // dispatch.
                            LogEventData(string.Format("Failed Response {0}", RensaVoJSON.Json.Serialize(responseDict).ToString()), true);
                            if (inMessageType == (int)eSTEMessageType.eRsp_InitSDK)
                            {
                                if (mIsEnableConsoleLogs)
                                {
                                    Debug.Log("RensaVo couldn't initialize SDK");
                                }
                                if (OnSDKInitalizationComplete != null)
                                {
                                    OnSDKInitalizationComplete(false);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Reached)
                            {
                                // A failed reached report also drops the current campaign.
                                mCampainID = -1;
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_TrackIAPEvent)
                            {
                                // Failed immediate purchases move to the batch queue, so a later
                                // batch flush sends them again and a pause saves them.
                                for (int i = 0; i < mIAPEvents.Count; i++)
                                {
                                    mIAPBatchedEvents.Add(mIAPEvents[i]);
                                }
                                mIAPEvents.Clear();
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Viewed)
                            {
                                // A failed viewed, converted or push report resends every campaign
                                // still counted for that report type, and each resend counts as a
                                // try.
                                ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Viewed);
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Converted)
                            {
                                ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Converted);
                            }
                            else if (inMessageType == (int)eSTEMessageType.EReq_CampainPushReceived)
                            {
                                ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Push_Recieved);
                            }
                            else if (inMessageType == (int)eSTEMessageType.eRsp_Unregister_device)
                            {
                                if (DeviceRegisteredForPushNotification != null)
                                {
                                    DeviceRegisteredForPushNotification(false);
                                }
                            }
                            else if (inMessageType == (int)eSTEMessageType.EReq_PostMLDetails)
                            {
                                LogEventData(string.Format("PostMLDetails : FAILED"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the wire dictionary for an event. name, type and val_i are always set; val_s only
        /// for non-empty text; attr only when attributes exist.
        /// </summary>
        void AddEventToList(STEvent inEvent, bool isTriggered)
        {
            List<object> dict;
            if (isTriggered)
            {
                dict = mTriggeredEvents;
            }
            else
            {
                dict = mBatchedEvents;
            }
            Dictionary<string, object> eventDict = new Dictionary<string, object>();
            eventDict["name"]    = inEvent.eventName;
            eventDict["type"]    = (int)inEvent.evenType;
            if (!string.IsNullOrEmpty(inEvent.textValue))
                eventDict["val_s"] = inEvent.textValue;
            eventDict["val_i"]   = inEvent.numericValue;
            if (inEvent.attributes != null)
                eventDict["attr"]  = inEvent.attributes;

            LogEventData(string.Format("AdAddEventToList isTriggered {0} with dictionary {1}", isTriggered, RensaVoJSON.Json.Serialize(eventDict)));
            dict.Add(eventDict);
        }


        /// <summary>
        /// Builds the wire dictionary for a purchase. pack_id, cur, cost and quant are always set,
        /// while name and pack_name are set only when non-empty.
        /// </summary>
        void AddIAPEventToList(STEInAppEvent inEvent, bool isTriggered)
        {
            List<object> dict;
            if (isTriggered)
            {
                dict = mIAPEvents;
            }
            else
            {
                dict = mIAPBatchedEvents;
            }
            Dictionary<string, object> eventDict = new Dictionary<string, object>();
            eventDict["pack_id"] = inEvent.productID;
            if (!string.IsNullOrEmpty(inEvent.eventName))
                eventDict["name"] = inEvent.eventName;
            eventDict["cur"]   = inEvent.currencyCode;
            eventDict["cost"]           = inEvent.productCost;
            if (!string.IsNullOrEmpty(inEvent.productName))
                eventDict["pack_name"] = inEvent.productName;
            eventDict["quant"] = inEvent.productQuanity;
            LogEventData(string.Format("AddIAPEventToList isTriggered {0} with dictionary {1}", isTriggered, RensaVoJSON.Json.Serialize(eventDict)));
            dict.Add(eventDict);
        }

        /// <summary>
        /// Queues a line and flushes once online and the queue has reached mServerLogFlushCount.
        /// Offline, lines build up past the threshold and go out on the next online call. With a
        /// count of zero no line is stored, yet each online call still posts the current list.
        /// </summary>
        void AddToServerLogs(string log)
        {
            if (!string.IsNullOrEmpty(log))
            {
                if (mServerLogFlushCount > 0)
                {
                    mServerLogs.Add(log);
                }
                if (Application.internetReachability != NetworkReachability.NotReachable && mServerLogs.Count >= mServerLogFlushCount)
                {
                    FlushServerLogs();
                }
            }
        }

        /// <summary>
        /// Determines whether is triggered event.
        /// </summary>
        /// <returns><c>true</c> if is triggered event; otherwise, <c>false</c>.</returns>
        /// <param name="inEventName">In event name.</param>
        bool IsTriggeredEvent(string inEventName)
        {
            // Linear, case-sensitive scan. Each list item is cast to string, so the config list
            // must hold strings.
            bool isTriggered = false;
            if (mTriggeredEventNames != null)
            {
                foreach (var item in mTriggeredEventNames)
                {
                    if (((string)item).Equals(inEventName))
                    {
                        isTriggered = true;
                        break;
                    }
                }
            }
            LogEventData(string.Format("isTriggeredEvent :  eventname {0} istriggered {1}", inEventName, isTriggered));
            return isTriggered;
        }

        bool IsBlockedEvent(string inEventName)
        {
            // Same scan as IsTriggeredEvent, over the blocked list. A null list blocks nothing.
            bool isBlocked = false;
            if (mBlockedEventNames != null)
            {
                foreach (var item in mBlockedEventNames)
                {
                    if (((string)item).Equals(inEventName))
                    {
                        isBlocked = true;
                        break;
                    }
                }
            }
            LogEventData(string.Format("isBlockedEvent :  eventname {0} isblocked {1}", inEventName, isBlocked));
            return isBlocked;
        }

        /// <summary>
        /// Flushs the events.
        /// </summary>
        /// <param name="inIsTriggered">If set to <c>true</c> in is triggered.</param>
        void FlushEvents(bool inIsTriggered)
        {
            // Posts the chosen list under events and clears the list once PostEvent returns. An
            // empty list sends nothing.
            List<object> eventsList;
            if (inIsTriggered)
            {
                eventsList = mTriggeredEvents;
            }
            else
            {
                eventsList = mBatchedEvents;
            }

            if (eventsList.Count > 0)
            {
                mTempMessageDict.Clear();
                mTempMessageDict["events"] = eventsList;
                eSTEMessageType message;
                if (inIsTriggered)
                {
                    message = eSTEMessageType.eReq_TrackEvent;
                }
                else
                {
                    message = eSTEMessageType.eReq_Track_BatchEvent;
                }
                PostEvent(message, mTempMessageDict);
                mTempMessageDict.Clear();
            }

            eventsList.Clear();
        }

        /// <summary>
        /// Unlike FlushEvents, this does not clear the list. The reply handler clears the list or
        /// moves it to the batch queue.
        /// </summary>
        void FlushIAPEvents(bool inIsTriggered)
        {
            List<object> iapList;
            if (inIsTriggered)
            {
                iapList = mIAPEvents;
            }
            else
            {
                iapList = mIAPBatchedEvents;
            }

            LogEventData(string.Format("flushIAPEvents : istriggered {0} eventcount {1}", inIsTriggered, iapList.Count));
            if (iapList.Count > 0)
            {
                mTempMessageDict.Clear();
                mTempMessageDict["purchases"] = iapList;
                eSTEMessageType message;
                if (inIsTriggered)
                {
                    message = eSTEMessageType.eReq_TrackIAPEvent;
                }
                else
                {
                    message = eSTEMessageType.eReq_Track_Batch_IAPEvent;
                }
                PostEvent(message, mTempMessageDict);
                mTempMessageDict.Clear();
            }
        }

        /// <summary>
        /// Sends both batch queues when online and either forced or at the threshold. Example with
        /// a threshold of 4: two events and two purchases send; two events and one purchase wait
        /// unless forced.
        /// </summary>
        void FlushBatchedEvents(bool inIsForced)
        {
            int totalBatchedCount = mBatchedEvents.Count + mIAPBatchedEvents.Count;
            if (Application.internetReachability != NetworkReachability.NotReachable && (totalBatchedCount >= mSendEventFlushCount || inIsForced))
            {
                FlushEvents(false);
                FlushIAPEvents(false);
            }
        }

        /// <summary>
        /// Posts the pending lines under logs and then empties the queue.
        /// </summary>
        void FlushServerLogs()
        {
            mTempMessageDict.Clear();
            mTempMessageDict["logs"] = mServerLogs;
            PostEvent(eSTEMessageType.eReq_Console_Log, mTempMessageDict);
            mServerLogs.Clear();
        }

        /// <summary>
        /// Two request shapes share eReq_Settings. need_fingerprint asks for the fingerprint, while
        /// required_configs asks for named configs, whose reply carries game_config. Pending server
        /// log lines are discarded after posting.
        /// </summary>
        void FetchSettingsFingerprint(bool needfingerprint, List<object> requiredConfigs)
        {
            LogEventData(string.Format("fetchSettingsFingerprint : {0} configs {1}", needfingerprint, RensaVoJSON.Json.Serialize(requiredConfigs)));
            if (mTempMessageDict != null)
            {
                mTempMessageDict.Clear();
                mTempMessageDict["token"] = mDeviceToken;
                if (needfingerprint)
                {
                    mTempMessageDict["need_fingerprint"] = needfingerprint;
                }
                else
                {
                    mTempMessageDict["required_configs"] = requiredConfigs;
                }
                PostEvent(eSTEMessageType.eReq_Settings, mTempMessageDict);
                mServerLogs.Clear();
            }
        }

        /// <summary>
        /// Returns the fingerprint keys that need fetching. With no saved fingerprint, that is
        /// every key; otherwise it is each key absent from the saved copy or whose value differs
        /// when compared as text. Example: a received a=1, b=2 against a saved a=1, b=3 returns
        /// only b.
        /// </summary>
        List<object> GetUpdatedConfigs(Dictionary<string, object> fingerPrintDict)
        {
            List<object> updatedConfigsList = new List<object>();
            foreach (string key in fingerPrintDict.Keys)
            {
                updatedConfigsList.Add(key);
            }

            Dictionary<string, object> savedFingerprintDict = STEUtilities.ReadDictionaryFromFile("fingerprint.dat");
            if (savedFingerprintDict == null)
            {
                return updatedConfigsList;
            }
            List<object> noneedUpdateConfigsList = new List<object>();
            for (int i = 0; i < updatedConfigsList.Count; i++)
            {
                string key = updatedConfigsList[i].ToString();
                string savedValue = null;
                if (savedFingerprintDict.ContainsKey(key))
                {
                    savedValue = savedFingerprintDict[key].ToString();
                }
                if (savedValue == null)
                {
                    noneedUpdateConfigsList.Add(key);
                }
                else if (fingerPrintDict[key].ToString().Equals(savedValue) == false)
                {
                    noneedUpdateConfigsList.Add(key);
                }
            }

            return noneedUpdateConfigsList;
        }

        /// <summary>
        /// Records the campaign ID, and for each campaign only the first A/B test ID seen; a later,
        /// different ID for the same campaign is ignored. Listeners get the dictionary even when it
        /// is null or has no id.
        /// </summary>
        void GetCampainInfo(Dictionary<string, object> campainDict)
        {
            if (campainDict != null && campainDict.ContainsKey("id"))
            {
                mCampainID = Convert.ToInt64(campainDict["id"]);
                if (campainDict.ContainsKey("what"))
                {
                    Dictionary<string, object> whatDict = campainDict["what"] as Dictionary<string, object>;
                    if (whatDict.ContainsKey("ab_test"))
                    {
                        int campainABTestID = Convert.ToInt32(whatDict["ab_test"]);
                        if (mRensaVoABTestIDDict != null && !mRensaVoABTestIDDict.ContainsKey(mCampainID.ToString()))
                        {
                            mRensaVoABTestIDDict[mCampainID.ToString()] = campainABTestID;
                            STEUtilities.SaveDictionaryToFile(mRensaVoABTestIDDict, "abtestdata.dat");
                            LogEventData(string.Format("abtest maped {0} abtestid : {1}", mCampainID, campainABTestID));
                        }
                    }
                }
            }
            if (OnDidRecieveRensaVoData != null)
            {
                OnDidRecieveRensaVoData(campainDict);
                LogEventData(string.Format("getCampainInfo : campain dict dictionary {0}", RensaVoJSON.Json.Serialize(campainDict)));
            }
        }

        /// <summary>
        /// Applies the events and settings sections at once, but saves each only when non-empty, so
        /// an empty section never replaces the saved file.
        /// </summary>
        void GetGameConfigs(Dictionary<string, object> configDict)
        {
            if (configDict != null)
            {
                if (configDict.ContainsKey("events"))
                {
                    Dictionary<string, object> eventsDict = configDict["events"] as Dictionary<string, object>;
                    GetEventsListInfo(eventsDict);
                    if (eventsDict != null && eventsDict.Count > 0)
                    {
                        STEUtilities.SaveDictionaryToFile(eventsDict, "eventlist.dat");
                    }
                }
                if (configDict.ContainsKey("settings"))
                {
                    Dictionary<string, object> settingsDict = configDict["settings"] as Dictionary<string, object>;
                    GetSettingsInfo(settingsDict);
                    if (settingsDict != null && settingsDict.Count > 0)
                    {
                        STEUtilities.SaveDictionaryToFile(settingsDict, "settings.dat");
                    }
                }
            }
        }

        /// <summary>
        /// Only keys that are present overwrite the thresholds; missing keys keep the current
        /// values.
        /// </summary>
        private void GetSettingsInfo(Dictionary<string, object> settingsDict)
        {
            if (settingsDict != null)
            {
                if (settingsDict.ContainsKey("cache_count"))
                {
                    mSendEventFlushCount = Convert.ToInt32(settingsDict["cache_count"]);
                    LogEventData(string.Format("getSettingsInfo flushCachecount :  {0}", mSendEventFlushCount));
                }
                if (settingsDict.ContainsKey("log_count"))
                {
                    mServerLogFlushCount = Convert.ToInt32(settingsDict["log_count"]);
                    LogEventData(string.Format("getSettingsInfo serverLogCount :  {0}", mServerLogFlushCount));
                }
            }
        }

        /// <summary>
        /// Restores the session counters from saved user data; a missing key leaves its counter
        /// unchanged.
        /// </summary>
        private void LoadSessionInfo()
        {
            if (mUserdataDict != null)
            {
                if (mUserdataDict.ContainsKey("session"))
                {
                    mSessionCount = Convert.ToInt32(mUserdataDict["session"]);
                }
                if (mUserdataDict.ContainsKey("length"))
                {
                    mSessionLength = Convert.ToInt32(mUserdataDict["length"]);
                }
            }
        }

        /// <summary>
        /// A present key replaces its list. A value that is not a list becomes null, which turns
        /// that list off.
        /// </summary>
        private void GetEventsListInfo(Dictionary<string, object> configEventsDict)
        {
            if (configEventsDict != null)
            {
                if (configEventsDict.ContainsKey("triggers"))
                {
                    mTriggeredEventNames = configEventsDict["triggers"] as List<object>;
                    LogEventData(string.Format("getConfigEventsInfo triggeredEventNames:  {0}", RensaVoJSON.Json.Serialize(mTriggeredEventNames)));
                }
                if (configEventsDict.ContainsKey("blocked"))
                {
                    mBlockedEventNames = configEventsDict["blocked"] as List<object>;
                    LogEventData(string.Format("getConfigEventsInfo blockedEventNames :  {0}", RensaVoJSON.Json.Serialize(mBlockedEventNames)));
                }
            }
        }

        /// <summary>
        /// Does nothing before initialization. The reply arrives as HasCampain and is handed to
        /// GetCampainInfo.
        /// </summary>
        void CheckForCampain()
        {
            if (mIsSDKInitialzed)
            {
                LogEventData(string.Format("checkForCampain"));
                mTempMessageDict.Clear();
                mTempMessageDict["token"] = mDeviceToken;
                PostEvent(eSTEMessageType.eReq_HasCampain, mTempMessageDict);
                mServerLogs.Clear();
            }
        }

        /// <summary>
        /// The keys are copied into a separate list first. SendRensaVoServiceEvent writes to or
        /// removes from the same dictionary, and changing a Dictionary while enumerating it throws.
        /// Each resend also counts against the retry limit, so repeated failure responses stop once
        /// a campaign passes mMaxResendTries.
        /// </summary>
        void ResendFailedRensaVoServiceEvents(eSTEMessageType messageType)
        {
            // Any type outside the four report types maps to no dictionary, so nothing is resent.
            Dictionary<int, int> campainIDsDict = GetCampainIDsDictForMessageType(messageType);
            List<int> campainIDsList = new List<int>();
            if (campainIDsDict != null)
            {
                foreach (int campainID in campainIDsDict.Keys)
                {
                    campainIDsList.Add(campainID);
                }
                foreach (int campainID in campainIDsList)
                {
                    SendRensaVoServiceEvent(messageType, campainID);
                }
            }
        }

        /// <summary>
        /// Resends the four report types in this order: reached, viewed, converted, push received.
        /// </summary>
        void ResendAllFailedRensavoServiceEvents()
        {
            ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Reached);
            ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Viewed);
            ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Converted);
            ResendFailedRensaVoServiceEvents(eSTEMessageType.eReq_Campain_Push_Recieved);
        }

        /// <summary>
        /// Called on success replies. Removing the entry resets that campaign's try count. A
        /// converted success also drops the campaign's A/B test mapping and saves abtestdata.dat.
        /// </summary>
        void RemoveCampainID(int campainId, eSTEMessageType messageType)
        {
            Dictionary<int, int> campainIDsDict = GetCampainIDsDictForMessageType(messageType);
            // messageType must be one of the four report types, because any other type yields a
            // null dictionary here.
            if (campainIDsDict.ContainsKey(campainId))
            {
                campainIDsDict.Remove(campainId);
                if (messageType == eSTEMessageType.eReq_Campain_Converted && mRensaVoABTestIDDict.ContainsKey(campainId.ToString()))
                {
                    mRensaVoABTestIDDict.Remove(campainId.ToString());
                    STEUtilities.SaveDictionaryToFile(mRensaVoABTestIDDict, "abtestdata.dat");
                }
            }
        }

        /// <summary>
        /// Keeps only server-flagged lines, and only while server logging is on and the SDK is
        /// initialized. Every other call does nothing, so this method never writes to the console.
        /// </summary>
        void LogEventData(string logData, bool isServerLog = false)
        {
            if (isServerLog && mIsEnableServerLogs && mIsSDKInitialzed)
            {
                AddToServerLogs(logData);
            }
        }

        /// <summary>
        /// Zeroes both counters in memory and in mUserdataDict, then saves the file straight away.
        /// </summary>
        void ResetSessionInfo()
        {
            mSessionLength = 0;
            mSessionCount  = 0;
            if (mUserdataDict != null)
            {
                mUserdataDict["session"] = mSessionCount;
                mUserdataDict["length"]  = mSessionLength;
            }
            STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
        }

        /// <summary>
        /// Gets the campain ID in message type.
        /// </summary>
        /// <param name="messageType">Message type.</param>
        Dictionary<int, int> GetCampainIDsDictForMessageType(eSTEMessageType messageType)
        {
            // Maps each report request type to its counter dictionary. Any other type returns
            // null, which the callers treat as nothing to count or resend.
            Dictionary<int, int> campainIDsDict = null;
            if (messageType == eSTEMessageType.eReq_Campain_Reached)
            {
                campainIDsDict = mReachedCampainIdsDict;
            }
            else if (messageType == eSTEMessageType.eReq_Campain_Viewed)
            {
                campainIDsDict = mViewedCampainIdsDict;
            }
            else if (messageType == eSTEMessageType.eReq_Campain_Converted)
            {
                campainIDsDict = mConvertedCampainIdsDict;
            }
            else if(messageType == eSTEMessageType.eReq_Campain_Push_Recieved)
            {
                campainIDsDict = mPushedCampainIdsDict;
            }
            return campainIDsDict;
        }
    }
}
