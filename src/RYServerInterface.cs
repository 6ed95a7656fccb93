/*
 * Wraps every request from this game client to its backend server and tracks whether the device is
 * online. Public helpers build a small message dictionary, and the private RequestServer pair adds
 * device and player metadata from GetServerCommonData, serializes everything to JSON and posts it
 * as a form. A coroutine then waits up to 20 seconds and decodes the reply into an
 * RYServerResponse for the caller's callback. SharedInstance creates the singleton on first use
 * and schedules CheckRepetiveNetwork every 5 seconds; that check pings, asks the server for its
 * time, and shows or closes the no-network dialog and raises OnNetworkNotifier. Requests that need
 * a social login answer a missing login at once with the shared failure response instead of
 * contacting the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZaldaLia.ClanSystem;
using Almevia;
using UnityEngine;
using UnityEngine.Networking;

using RYServerResponseSuccessCallback = System.Action<RYServerResponse>;

/// <summary>
/// Singleton MonoBehaviour; callers reach it through SharedInstance, and all coroutines run on the
/// GameObject that instance lives on.
/// </summary>
public class RYServerInterface : MonoBehaviour, IDisposable
{
	/// <summary>
	/// Set by Awake and by SharedInstance, so whichever instance woke last is the one every static
	/// caller gets.
	/// </summary>
	private static RYServerInterface m_GlobalRef;
    /// <summary>
    /// Receives true after the server answers a time request successfully, false whenever a
    /// connectivity check fails.
    /// </summary>
    public delegate void dNoNetworkNotifier(bool inOnline);
    /// <summary>
    /// Raised by CheckConnection and checkInternetWithUrl on every check, so listeners should
    /// expect a call roughly every 5 seconds while the repeating check runs.
    /// </summary>
    public event dNoNetworkNotifier OnNetworkNotifier;
    /// <summary>
    /// One failure response built in Awake and handed to every caller whose login or argument
    /// checks fail, so the same object is shared by all of them.
    /// </summary>
    private RYServerResponse m_failedServerResponse;

    List<string> mMongoIssueOldServerVersions = new List<string>() { "1.0", "1.1", "1.2", "1.3", "1.4", "1.5", "1.6", "1.7", "1.8",
        "1.9", "2.0", "2.1", "2.2", "2.3", "2.4"};
    /// <summary>
    /// Runs when the component is added, including inside SharedInstance, so the singleton
    /// reference and the shared failure response exist before any request method is used.
    /// </summary>
    private void Awake()
    {
        m_GlobalRef = this;
        m_failedServerResponse = new RYServerResponse(eResponseStatus.Failure, null);
    }

    /// <summary>
    /// Lazy accessor: when no instance exists, it creates a GameObject under the utility controller
    /// and adds this component. It then cancels any earlier schedule and starts
    /// CheckRepetiveNetwork with no delay and a 5-second period. An instance that was already
    /// placed in a scene passes through Awake only, so no repeating check is started for it.
    /// </summary>
    public static RYServerInterface SharedInstance() { 
        if (m_GlobalRef == null)
        {
            var controllerObject = RYUtilityManagerController.GetController();
            var serverManagerObj = new GameObject("RYServerManager");
            serverManagerObj.transform.SetParent(controllerObject.transform);
            m_GlobalRef = serverManagerObj.AddComponent<RYServerInterface>();
            RYConfigManager.SharedInstance().checkForOnlineSupport();
            // Cancelling first keeps the network check from being scheduled twice on the same
            // object.
            m_GlobalRef.CancelInvoke("CheckRepetiveNetwork");
            m_GlobalRef.InvokeRepeating("CheckRepetiveNetwork", 0, 5f);
        }
        return m_GlobalRef;
    }

    /// <summary>
    /// Target of the 5-second InvokeRepeating, called by name; renaming it breaks the string-based
    /// Invoke calls. It refreshes the online-support flag and starts a full CheckConnection pass
    /// every time.
    /// </summary>
    public void CheckRepetiveNetwork()
    {
        RYConfigManager.SharedInstance().checkForOnlineSupport();
        StartCoroutine(CheckConnection());
    }

    /// <summary>
    /// The single bitwise | evaluates checkForOnlineSupport even when isForceCheck is true, so the
    /// flag refresh always happens. When online support is off and no check is forced, it stops the
    /// repeating 5-second check on the singleton.
    /// </summary>
    public void CheckRepetiveNetworkRepete(bool isForceCheck = false)
    {
        if (RYConfigManager.SharedInstance().checkForOnlineSupport() | isForceCheck)
        {
            StartCoroutine(CheckConnection());
        }
        else
        {
            m_GlobalRef.CancelInvoke("CheckRepetiveNetwork");
        }
    }

	/// <summary>
	/// Reports connectivity to the callback without touching the server: no reachability gives
	/// false at once. Otherwise a ping is polled every 0.1 s for up to 5 s, and a finished ping
	/// gives true. If the ping does not finish in time, an HTTP fetch decides, and its error field
	/// picks true or false. The callback may be null.
	/// </summary>
	public IEnumerator CheckForInternet(Action<bool> inCall)
	{
        Debug.Log("sasa--检查网络");
        WaitForSeconds seconds1 = new WaitForSeconds(0.1f);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            var pingURL = new Ping("8.8.8.8");
            float time = Time.time;
            // Time.time is sampled once, so the loop gives up about 5 seconds after it starts even
            // if the ping never completes.
            while (!pingURL.isDone && Time.time < time + 5)
                yield return seconds1;

            if (pingURL.isDone)
            {
                if (inCall != null)
                    inCall(true);
                pingURL.DestroyPing();
            }
            else
            {
                // Yielding the WWW object suspends the coroutine until the download finishes, so
                // error is only read after the fetch ends.
                WWW checkURl = new WWW("https://www.google.co.in");
                yield return checkURl;
                if (checkURl.error == null)
                {
                    if (inCall != null)

                        inCall(true);
                }
                else
                {
                    if (inCall != null)
                        inCall(false);
                }
                checkURl.Dispose();
                pingURL.DestroyPing();
            }

            pingURL = null;
            pingURL = null;
        }
        else
        {
            if (inCall != null)
                inCall(false);
        }
		
	}

	/// <summary>
	/// Fallback check that, when the request object reports no error, asks the server for its time.
	/// It closes an open no-network dialog and updates server time on success, and shows the dialog
	/// on any failure.
	/// </summary>
	void checkInternetWithUrl1()
	{
		WWW checkURl = new WWW("https://www.google.co.in");
		if(checkURl.error == null)
		{
			
			// The server-time request is asynchronous; the dialog decision happens later inside
			// this callback, not before Dispose below.
			SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
			{
				if (obj.m_status == eResponseStatus.Success)
				{
					if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
						RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);

					RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(obj);

                  
                }
				else
				{
					displayNoNetworkDialogue();
				}
			});
		}
		else
		{
			displayNoNetworkDialogue();
		}

		checkURl.Dispose();
	}

    /// <summary>
    /// Wraps the caller's dictionary under "play_data" inside message_data and sends it with the
    /// dumpUserPlayData message type.
    /// </summary>
    public void dumpUserPlayDataToServer(Dictionary<string, object> data, RYServerResponseSuccessCallback callback)
    {
        RequestServer(eRequestMessageType.dumpUserPlayData, new Dictionary<string, object>() { { "play_data", data } }, callback);
    }

	/// <summary>
	/// Main connectivity check run every 5 seconds. It uses device reachability, then a ping of up
	/// to 5 s, then the server-time request. The HTTP fallback in checkInternetWithUrl is used only
	/// when the ping does not finish. Every path ends in OnNetworkNotifier, with true only after a
	/// successful server-time response.
	/// </summary>
	IEnumerator CheckConnection()
	{
        // Read once at the start, so every dialog decision in this pass, including those inside
        // later callbacks, uses this value.
        bool onlineMode = RYConfigManager.SharedInstance().checkForOnlineSupport();
        
		
        WaitForSeconds seconds1 = new WaitForSeconds(0.1f);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            var pingURL = new Ping("8.8.8.8");
            float time = Time.time;
            while (!pingURL.isDone && Time.time < time + 5)
                yield return seconds1;

            if(pingURL.isDone)
            {
                // A finished ping is not treated as online on its own; only a successful reply
                // from the game server counts.
                SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
                {
                    if (obj.m_status == eResponseStatus.Success)
                    {
                        // Closes the dialog only if it is currently active. This keeps a dialog
                        // raised by an earlier failed check from staying on screen after the
                        // connection returns.
                        if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
                            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);

                        // The server-time reply is passed to the utility controller so client time
                        // can be synced as a side effect of the connectivity check.
                        RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(obj);
                        RYAnalyticsEventManager.SharedInstance().SetAttributionDataWhenOnline();
                        if (OnNetworkNotifier != null)
                        {
                            OnNetworkNotifier(true);
                        }
                    }
                    else
                    {
                        // Offline play without online support gets the false notification but no
                        // dialog.
                        if (onlineMode)
                            displayNoNetworkDialogue();

                        if (OnNetworkNotifier != null)
                        {
                            OnNetworkNotifier(false);
                        }
                    }
                });
                pingURL.DestroyPing();
            }
            else
            {
                pingURL.DestroyPing();
                // Runs only when the ping did not finish within 5 seconds.
                checkInternetWithUrl();
            }

            pingURL = null;
            pingURL = null;
            pingURL = null;
            
        }
        else
        {
            // No network interface at all: no ping or HTTP attempt is made, and the result is
            // reported at once.
            if (onlineMode)
                displayNoNetworkDialogue();

            if (OnNetworkNotifier != null)
            {
                OnNetworkNotifier(false);
            }
        }
		
	}

	/// <summary>
	/// HTTP fallback used by CheckConnection. It has the same success and failure handling as the
	/// ping path, except that attribution data is not refreshed here. onlineMode is re-read at call
	/// time rather than taken from the caller.
	/// </summary>
	void checkInternetWithUrl()
	{
        bool onlineMode = RYConfigManager.SharedInstance().checkForOnlineSupport();
        WWW checkURl = new WWW("https://www.google.co.in");
		if(checkURl.error == null)
		{
			
			SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
			{
				if (obj.m_status == eResponseStatus.Success)
				{
					if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
						RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);

					RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(obj);

                    if (OnNetworkNotifier != null)
                    {
                        OnNetworkNotifier(true);
                    }
                }
				else
				{
                    if (onlineMode) 
                        displayNoNetworkDialogue();

                    if (OnNetworkNotifier != null)
                    {
                        OnNetworkNotifier(false);
                    }
                }
			});
		}
		else
		{
            if (onlineMode)
                displayNoNetworkDialogue();

            if (OnNetworkNotifier != null)
            {
                OnNetworkNotifier(false);
            }
        }

		checkURl.Dispose();
	}

	/// <summary>
	/// Builds the no-network alert description with localization keys for the title and text. It is
	/// shown only when the UI manager instance exists, so calls made before the UI is ready do
	/// nothing.
	/// </summary>
	void displayNoNetworkDialogue()
	{
		Dictionary<string,object> displayDialogueDataDict = new Dictionary<string, object>();
		displayDialogueDataDict["alert_type"] = SimpleAlertTypes.eNoNetwork;
		displayDialogueDataDict["title"] = "no_network_title";
		displayDialogueDataDict["desc"] = "no_network_desc";
		
		if (RYUserInterfaceManager.SharedInstance() != null)
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(displayDialogueDataDict);

	}
		
	/// <summary>
	/// Common entry point for every request: the form carries "message_type" as the enum's integer
	/// value and "data" as JSON {"common": ..., "message_data": ...}. For example,
	/// getCurrentTimeFromServer sends message_data {"need_fingerprint":1}. The actual send happens
	/// in the coroutine overload below.
	/// </summary>
	void RequestServer(eRequestMessageType inMsgType, Dictionary<string,object> inMsgData, RYServerResponseSuccessCallback inCompletionHandler)
	{
		WWWForm formdata = new WWWForm ();
		formdata.AddField("message_type", ((int)inMsgType));
		
		Dictionary<string, object> jDataDict = new Dictionary<string, object> ();
		// Common data is rebuilt on every request, so level, login and status values reflect the
		// moment of the call.
		jDataDict.Add ("common", GetServerCommonData(inMsgType));
		
		// A null payload becomes an empty dictionary, so "message_data" and "data" are always
		// present in the form, even for requests with no arguments.
		if(inMsgData == null)
			inMsgData = new Dictionary<string, object>();
		
		if( inMsgData != null || inMsgData.Count > 0)
		{
			if(inMsgData != null)
				jDataDict.Add("message_data",inMsgData);
			
			string jData = (MiniJSON.Json.Serialize(jDataDict)).ToString();
			RYUtilities.LogText("Data dict: "+jData);
			formdata.AddField("data", jData);
		}

        // Returns immediately; the callback is invoked later from the coroutine once a reply,
        // error or timeout is known.
        StartCoroutine(RequestServer(formdata, inCompletionHandler, inMsgType));
	}

    /// <summary>
    /// Copies the server common data into a typed ZaldaLiaCommonData. Missing or null keys become
    /// null for strings and 0 for numbers, so fields added only under conditions, such as fbid,
    /// gender, gpgs_id, ddna_id and cn, read as empty when absent. It passes GameConfig as the
    /// type, so level_num is the completed-level count, never the ErrorAnalysis value.
    /// </summary>
    public ZaldaLiaCommonData GetCommonData()
    {
        Dictionary<string, object> commonDataDictionary =  GetServerCommonData(eRequestMessageType.GameConfig);

        string unique_id = !commonDataDictionary.ContainsKey("unique_id") || commonDataDictionary["unique_id"] == null ? null : commonDataDictionary["unique_id"].ToString();
        string version = !commonDataDictionary.ContainsKey("version") || commonDataDictionary["version"] == null ? null : commonDataDictionary["version"].ToString();
        string store_version = !commonDataDictionary.ContainsKey("store_version") || commonDataDictionary["store_version"] == null ? null : commonDataDictionary["store_version"].ToString();
        string app_id = !commonDataDictionary.ContainsKey("app_id") || commonDataDictionary["app_id"] == null ? null : commonDataDictionary["app_id"].ToString();
        // Convert.ToInt32 accepts the boxed int stored by GetServerCommonData; a non-numeric value
        // would throw here.
        int level_num = !commonDataDictionary.ContainsKey("level_num") || commonDataDictionary["level_num"] == null ? 0 : Convert.ToInt32(commonDataDictionary["level_num"]);
        int store_id = !commonDataDictionary.ContainsKey("store_id") || commonDataDictionary["store_id"] == null ? 0 : Convert.ToInt32(commonDataDictionary["store_id"]);
        string platform = !commonDataDictionary.ContainsKey("platform") || commonDataDictionary["platform"] == null ? null : commonDataDictionary["platform"].ToString();
        string system_version = !commonDataDictionary.ContainsKey("system_version") || commonDataDictionary["system_version"] == null ? null : commonDataDictionary["system_version"].ToString();
        string device_name = !commonDataDictionary.ContainsKey("device_name") || commonDataDictionary["device_name"] == null ? null : commonDataDictionary["device_name"].ToString();
        string lan = !commonDataDictionary.ContainsKey("lan") || commonDataDictionary["lan"] == null ? null : commonDataDictionary["lan"].ToString();
        string free_space_in_memory = !commonDataDictionary.ContainsKey("free_space_in_memory") || commonDataDictionary["free_space_in_memory"] == null ? null : commonDataDictionary["free_space_in_memory"].ToString();
        string total_memory = !commonDataDictionary.ContainsKey("total_memory") || commonDataDictionary["total_memory"] == null ? null : commonDataDictionary["total_memory"].ToString();
        string total_internal_memory = !commonDataDictionary.ContainsKey("total_internal_memory") || commonDataDictionary["total_internal_memory"] == null ? null : commonDataDictionary["total_internal_memory"].ToString();
        string total_external_memory = !commonDataDictionary.ContainsKey("total_external_memory") || commonDataDictionary["total_external_memory"] == null ? null : commonDataDictionary["total_external_memory"].ToString();
        string device_model = !commonDataDictionary.ContainsKey("device_model") || commonDataDictionary["device_model"] == null ? null : commonDataDictionary["device_model"].ToString();
        string android_advid = !commonDataDictionary.ContainsKey("android_advid") || commonDataDictionary["android_advid"] == null ? null : commonDataDictionary["android_advid"].ToString();
        string ios_idfa = !commonDataDictionary.ContainsKey("ios_idfa") || commonDataDictionary["ios_idfa"] == null ? null : commonDataDictionary["ios_idfa"].ToString();
        string fbid = !commonDataDictionary.ContainsKey("fbid") || commonDataDictionary["fbid"] == null ? null : commonDataDictionary["fbid"].ToString();
        int gender = !commonDataDictionary.ContainsKey("gender") || commonDataDictionary["gender"] == null ? 0 : Convert.ToInt32(commonDataDictionary["gender"]);
        string gpgs_id = !commonDataDictionary.ContainsKey("gpgs_id") || commonDataDictionary["gpgs_id"] == null ? null : commonDataDictionary["gpgs_id"].ToString();
        string gc_id = !commonDataDictionary.ContainsKey("gc_id") || commonDataDictionary["gc_id"] == null ? null : commonDataDictionary["gc_id"].ToString();
        string cn = !commonDataDictionary.ContainsKey("cn") || commonDataDictionary["cn"] == null ? null : commonDataDictionary["cn"].ToString();
        string ddna_id = !commonDataDictionary.ContainsKey("ddna_id") || commonDataDictionary["ddna_id"] == null ? null : commonDataDictionary["ddna_id"].ToString();
        string last_level_completed = !commonDataDictionary.ContainsKey("last_level_completed") || commonDataDictionary["last_level_completed"] == null ? null : commonDataDictionary["last_level_completed"].ToString();
        string payer_status = !commonDataDictionary.ContainsKey("payer_status") || commonDataDictionary["payer_status"] == null ? null : commonDataDictionary["payer_status"].ToString();
        string whale_status = !commonDataDictionary.ContainsKey("whale_status") || commonDataDictionary["whale_status"] == null ? null : commonDataDictionary["whale_status"].ToString();
        string conversion = !commonDataDictionary.ContainsKey("conversion") || commonDataDictionary["conversion"] == null ? null : commonDataDictionary["conversion"].ToString();
        string config = !commonDataDictionary.ContainsKey("config") || commonDataDictionary["config"] == null ? null : commonDataDictionary["config"].ToString();
        string pack_purchased = !commonDataDictionary.ContainsKey("pack_purchased") || commonDataDictionary["pack_purchased"] == null ? null : commonDataDictionary["pack_purchased"].ToString();
        string event_type = !commonDataDictionary.ContainsKey("event_type") || commonDataDictionary["event_type"] == null ? null : commonDataDictionary["event_type"].ToString();
        string user_churned_type = !commonDataDictionary.ContainsKey("user_churned_type") || commonDataDictionary["user_churned_type"] == null ? null : commonDataDictionary["user_churned_type"].ToString();
        // Argument order follows the ZaldaLiaCommonData constructor, which takes store_id before
        // level_num; the "name" key from the dictionary is not carried over.
        return new ZaldaLiaCommonData(unique_id, version, store_version, app_id, store_id, level_num, platform, system_version, 
            device_name, lan, free_space_in_memory, total_memory, total_internal_memory, total_external_memory,
            device_model, android_advid, ios_idfa, fbid, gender, gpgs_id, gc_id, cn, ddna_id, last_level_completed, payer_status, whale_status,conversion,
            config,pack_purchased,event_type,user_churned_type);

    }

	/// <summary>
	/// Collects device, build, login and analytics values that accompany every request under
	/// "common". Keys for ddna_id, cn, gpgs_id, fbid, gender and name are added only when their
	/// source is available. All other keys are always present, and each key is added at most once.
	/// </summary>
	public Dictionary<string,object> GetServerCommonData(eRequestMessageType inType)
	{
		
		
		Dictionary<string,object> output_data = new Dictionary<string, object> ();
		
		
		output_data.Add ("unique_id", RYUtilities.GetDeviceIdentifier ());
		output_data.Add ("version", "7.5");

		output_data.Add ("store_version", "1.8.2");


        string app_id = "com.ZaldaLia.fantasticchefs";
        StoreIDs store_id = StoreIDs.PlayStore;

        output_data.Add ("app_id", app_id);
        
        // ErrorAnalysis reports the last attempted level stored in PlayerPrefs (0 if none); every
        // other type reports how many levels are in LevelProgress.
        if (inType!=eRequestMessageType.ErrorAnalysis)
        {
			output_data.Add ("level_num", RYUserConfigManager.SharedInstance ().LevelProgress.Count);
        }
        else
        {
		    int lastAtemptedLevel = PlayerPrefs.GetInt("current_level", 0);
            output_data.Add("level_num", lastAtemptedLevel);
        }

        string ddna_id = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();

        if (ddna_id != string.Empty)
        {
            output_data.Add("ddna_id", ddna_id);
        }
        if (PlayerPrefs.HasKey("country_code_for_common_data"))
        {
            output_data.Add("cn", PlayerPrefs.GetString("country_code_for_common_data"));
        }
		string platform_string =  UnityEngine.Application.platform.ToString ();

        string device_name = SystemInfo.deviceName;
        // Falls back to the device model when the OS gives no device name, so device_name is never
        // sent empty from this path.
        if (string.IsNullOrEmpty(device_name))
            device_name = UnityEngine.SystemInfo.deviceModel;
        
        StoreIDs curr_store_id = store_id;
		int store_payload = (int)curr_store_id;

		output_data.Add ("store_id", store_payload);
		output_data.Add ("platform", platform_string);
		output_data.Add ("system_version", UnityEngine.SystemInfo.operatingSystem);
        output_data.Add("device_model", UnityEngine.SystemInfo.deviceModel);
        output_data.Add("device_name", device_name);

        output_data.Add("lan", RYUtilities.getFileNameForLanguage(RYUtilities.GetUserLanguage()));

        string gpgPlayerId = RYGameCenterManager.SharedInstance().GetGameCenterId();

        // The id is sent only while the game-services login is active, so a stale id is not
        // attached after logout.
        if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && gpgPlayerId != null)
            output_data.Add("gpgs_id", gpgPlayerId);

		if(RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser!=null)
		{
            FacebookUserDetails currUser = RYFacebookManager.SharedInstance().CurrentUser;

            output_data.Add ("fbid", currUser.mFbID);
            
			string inputGenderFb = currUser.mGender;
			// Lower-casing makes the match case-insensitive: "Female" maps to eFemale, while
			// "male", an empty string or any other value maps to eMale, and no gender key is added
			// when the field is null or empty.
			inputGenderFb = string.IsNullOrEmpty(inputGenderFb) ? null : inputGenderFb.ToLower();
            if (inputGenderFb != null)
            {
                FbGenderType currentFbGenderType = inputGenderFb.Equals("male") ? FbGenderType.eMale : (inputGenderFb.Equals("female") ? FbGenderType.eFemale : FbGenderType.eMale);

                output_data.Add("gender", (int)currentFbGenderType);
            }
            
            output_data.Add("name", currUser.mFirstName);
		}

		string android_advid =  RYUtilities.GetAdvertisementID ();
		output_data.Add ("android_advid", android_advid);

		string last_level_completed;

		// The next level is LevelProgress.Count + 1 padded to three digits. With 4 levels done
		// this gives "Level_005", or "<eventName>_Level_005" while the special-event screen is
		// showing.
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN) {

			string eventName = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();
			last_level_completed = string.Format ("{0}_Level_{1}", eventName,(RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1).ToString ("D3"));

		}
        else
        {
			last_level_completed = string.Format ("Level_{0}", (RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1).ToString ("D3"));
		}
		output_data.Add ("last_level_completed", last_level_completed);

		output_data.Add ("payer_status", RYUserConfigManager.SharedInstance ().GetPayerStatus());
		output_data.Add ("whale_status", RYAnalyticsEventManager.SharedInstance().GetWhaleStatus());

		output_data.Add ("conversion", RYAnalyticsEventManager.SharedInstance().GetConversionStatus());

        output_data.Add("config", RYAnalyticsEventManager.SharedInstance().GetConfigValue());
        output_data.Add("pack_purchased", RYAnalyticsEventManager.SharedInstance().GetPackPurchased());
        output_data.Add("event_type", RYAnalyticsEventManager.SharedInstance().GetEventType());

        // The churn enum is reduced to two strings; see GetChurnType.
        output_data.Add("user_churned_type", GetChurnType(RYUserConfigManager.SharedInstance().USER_CHURN_TYPE));
        return output_data;
	}

    /// <summary>
    /// Maps eNonChurning to "non_churned" and every other churn type to "churned".
    /// </summary>
    string GetChurnType(ChurnType type)
    {
        string churnType = "non_churned";
        if (type != ChurnType.eNonChurning)
        {
            churnType = "churned";
        }
        return churnType;
    }

   	/// <summary>
   	/// Posts the form and polls every 0.1 s for up to 20 s of game time. The status starts as
   	/// FailedToConnect and changes only when a reply parses with a "status" value. A timeout, a
   	/// transport error or an empty body gives FailedToConnect with a text message in m_data. A
   	/// parsed reply takes m_data from message_data.data, which is null if that value is not a
   	/// dictionary, and m_status from the integer message_data.status. The callback runs once in
   	/// every case, and only after that is the request disposed.
   	/// </summary>
   	IEnumerator RequestServer (WWWForm formdata, RYServerResponseSuccessCallback completionHandler ,eRequestMessageType inMsgType)
	{
        
		var seconds1 = new WaitForSeconds (0.1f);

        UnityWebRequest www = UnityWebRequest.Post("https://game-backend.example/client/api", formdata);
        RYUtilities.LogText(string.Format("Url requested is {0}?{1}",
            "https://game-backend.example/client/api",
            WWW.UnEscapeURL(RYUtilities.GetUTF8EncodedString(formdata.data))));

        // These flags make disposing the request also release its upload and download handlers, so
        // the single Dispose at the end frees everything.
        www.disposeUploadHandlerOnDispose = true;
        www.disposeDownloadHandlerOnDispose = true;
        www.SendWebRequest();

        float time = Time.time;
        // Time.time is scaled game time sampled once, so the 20-second limit is counted from the
        // moment the request was sent.
        while (!www.isDone && Time.time < time + 20.0f)
        {
            yield return seconds1;
        }
        // isDone is read only once after the loop, so a reply arriving after the limit is still
        // treated as a timeout.
        bool isTimeOut = !www.isDone;
        RYServerResponse income_server_data = new RYServerResponse(eResponseStatus.FailedToConnect, null);
        if (isTimeOut) {
			income_server_data.m_status = eResponseStatus.FailedToConnect;
			income_server_data.m_data = "ServerRequest: Time out";
            www.Dispose();
        } else if (!string.IsNullOrEmpty(www.error))
        {
            RYUtilities.LogText ("Error: " + www.error);
			income_server_data.m_status = eResponseStatus.FailedToConnect;
			income_server_data.m_data = "ServerRequest: Failed to connect server";
		}
        else
        {
            string getServerData = www.downloadHandler.text;
            if(!string.IsNullOrEmpty(getServerData))
            {
                string data = getServerData;
                if (inMsgType == eRequestMessageType.GetVolatileData)
                {
                    Debug.Log("Response is " + data);
                }

                if (data != null)
                {
                    var dict = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
                    // Any exception while reading the reply, such as a missing "message_data" key
                    // or a body that is not a JSON object, turns the whole result into
                    // FailedToConnect with null data.
                    try
                    {
                        var innerdict = dict["message_data"] as Dictionary<string, object>;
                        if (innerdict.ContainsKey("data"))
                        {
                            income_server_data.m_data = innerdict["data"] as Dictionary<string, object>;
                        }
                        if (innerdict.ContainsKey("status"))
                        {
                            // The server's integer status is cast straight to eResponseStatus, so
                            // its numbering must match the enum values.
                            income_server_data.m_status = (eResponseStatus)Convert.ToInt32(innerdict["status"]);
                        }
                    }
                    catch
                    {
                        income_server_data.m_data = null;
                        income_server_data.m_status = eResponseStatus.FailedToConnect;
                    }
                }

            }
            else
            {
          	  income_server_data = new RYServerResponse(eResponseStatus.FailedToConnect, null);
			  income_server_data.m_status = eResponseStatus.FailedToConnect;
			  income_server_data.m_data = "ServerRequest: Time out";
            }
        }
		// The callback is optional here; fire-and-forget callers such as FetchAttributionStatus
		// pass null.
		if (completionHandler != null)
			completionHandler(income_server_data);
		
		
        if (www != null)
        {
            www.Dispose();
            www = null;
        }
	}

	public void Dispose()
	{
		


	}
    
	/// <summary>
	/// Encodes the text as UTF-8 and then as Base64; used by SaveProgressToServer for the progress
	/// blobs.
	/// </summary>
	string ConvertToBase64(string utfString)
	{
		return (Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(utfString)));
	}
	
	/// <summary>
	/// Inverse of ConvertToBase64; Convert.FromBase64String throws FormatException on input that is
	/// not valid Base64.
	/// </summary>
	public string ConvertFromBase64(string base64String)
	{
		byte[] decodedBytes = Convert.FromBase64String(base64String);
		return System.Text.Encoding.UTF8.GetString(decodedBytes, 0, decodedBytes.Length);
	}
	// -------------------------- Public Method Defnition ------------------------------

	// function to get the Server Current Time
	public void getCurrentTimeFromServer(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		// need_fingerprint = 1 is the only payload; CheckConnection and checkInternetWithUrl rely
		// on this request's success to decide online status.
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		serverDataDict.Add ("need_fingerprint", 1);
		
		RequestServer (eRequestMessageType.ServerTime , serverDataDict, inCompletionHandler);
	}


	// function to get the annoucements likes count from server
	public void GetAnnoucementsLikes(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		// The A/B config is sent even when it is -1, unlike GetConfigFingerPrint and
		// FetchUpdateConfigs, which skip -1.
		int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		serverDataDict.Add ("abtest_config", ab_testing);
		
		RequestServer (eRequestMessageType.LikesCount , serverDataDict, inCompletionHandler);

	}

	// function to get the annoucements list from server
	public void GetAllAnnoucements(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		serverDataDict.Add ("abtest_config", ab_testing);
		
		RequestServer (eRequestMessageType.GetAnnouncements , serverDataDict, inCompletionHandler);

	}

	// function to check for the deep link offer
	public void CheckForDeepLinkOffer(int inId, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		// 0 if getting the offer and 1 if redeeming the offer
		serverDataDict.Add ("status", 0);
		// Same message type as RedeemDeepLinkOffer; only the status field (0 here) tells the two
		// operations apart.
		serverDataDict.Add ("id", inId);
		
		RequestServer (eRequestMessageType.DeepLinkOffer , serverDataDict, inCompletionHandler);
	}

	// function to redeem the deep link offer
	public void RedeemDeepLinkOffer(int inId, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		// 0 if getting the offer and 1 if redeeming the offer
		serverDataDict.Add ("status", 1);
		serverDataDict.Add ("id", inId);
		
		RequestServer (eRequestMessageType.DeepLinkOffer, serverDataDict, inCompletionHandler);
		
	}

    // function to send the announcements id to server when liked on it.
    public void LikedOnAnnoucementsId(List<ushort> ids, RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		serverDataDict.Add ("abtest_config", ab_testing);
		// The ushort ids are serialized as a JSON array under "liked_on".
		serverDataDict.Add ("liked_on",ids);
		
		RequestServer (eRequestMessageType.LikedOnPost, serverDataDict, inCompletionHandler);

	}

	/// <summary>
	/// Sends GameConfig with need_fingerprint = 1 and the A/B config when one is set;
	/// FetchUpdateConfigs uses the same type with a required_configs list instead.
	/// </summary>
	public void GetConfigFingerPrint(RYServerResponseSuccessCallback inCompletionHandler)
	{


		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		serverDataDict.Add ("need_fingerprint", 1);
		int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		// -1 means no AB testing config is set
		if(ab_testing != -1)
		serverDataDict.Add ("abtest_config", ab_testing);
		
		RequestServer (eRequestMessageType.GameConfig, serverDataDict, inCompletionHandler);
		
	}

    // function to fetch the updated config values from server.
	public void FetchUpdateConfigs(List<object> inConfigList, RYServerResponseSuccessCallback inCallback)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
        // The list is serialized as-is, so its elements must be types the JSON serializer can
        // write.
        serverDataDict.Add("required_configs", inConfigList);
        
        int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        // -1 means no AB testing config is set
        if (ab_testing != -1)
			serverDataDict.Add("abtest_config", ab_testing);
        
		RequestServer (eRequestMessageType.GameConfig, serverDataDict, inCallback);

	}

    // function to Redeem the FreeOffers
	public void RedeemFreeOffer(int offerId, RYServerResponseSuccessCallback callback)
	{

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		// Only the offer id is sent; the callback receives the raw server verdict.
		serverDataDict["offer_id"] = offerId;
		RequestServer(eRequestMessageType.RedeemFreeOffer, serverDataDict, callback);

	}

    // function to send the APNS token of the device to server
  	public void APNSDeviceToken(string deviceToken, RYServerResponseSuccessCallback callback)
	{

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		// The token string is forwarded unchanged under push_devicetoken with the PushNotification
		// type.
		serverDataDict["push_devicetoken"] = deviceToken;
        RequestServer(eRequestMessageType.PushNotification, serverDataDict, callback);
        
	}

	// function to save the user progress to server
	public void SaveProgressToServer(RYServerResponseSuccessCallback inCompletionHandler)
	{
		// Uploads the full progress only when the player is logged in to the FB manager or the
		// game-services manager. Otherwise it triggers GetDetailsForGameroom and invokes the
		// callback at once with the shared failure response. That callback is called without a
		// null check, so it must not be null.
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		
        // FB needs both the login flag and a loaded user; game services need both login and an id.
        // Either login alone is enough to save.
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance ().CurrentUser!=null;
        bool isGCLoggedIn = RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null;
        if (isFbLoggedIn || isGCLoggedIn)
        {

            if (isFbLoggedIn)
            {

                serverDataDict.Add ("fbid", RYFacebookManager.SharedInstance ().CurrentUser.mFbID);
                serverDataDict.Add("name", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);
            }

            string gpgPlayerId = RYGameCenterManager.SharedInstance ().GetGameCenterId ();
            if (RYGameCenterManager.SharedInstance ().IsGameCenterLoggedIn () && gpgPlayerId != null)
                serverDataDict.Add ("gpgs_id", gpgPlayerId);

			// Each progress object is turned into JSON, compressed with RYGZip, passed through
			// UTF-8 bytes back to text, and Base64-encoded. The same pipeline is repeated for
			// level, crucial and achievement progress below.
			byte[] user_progress_bArray   = RYUtilities.GetUTF8EncodedBytes (RYGZip.Compress ((MiniJSON.Json.Serialize (RYUserConfigManager.SharedInstance ().UserProgress)).ToString ()));
			string user_progress_enc = ConvertToBase64 (RYUtilities.GetUTF8EncodedString (user_progress_bArray));

			byte[] level_progress_bArray   = RYUtilities.GetUTF8EncodedBytes (RYGZip.Compress ((MiniJSON.Json.Serialize (RYUserConfigManager.SharedInstance ().LevelProgress)).ToString ()));
			string level_progress_enc = ConvertToBase64 (RYUtilities.GetUTF8EncodedString (level_progress_bArray));

			byte[] crucial_user_progress_bArray   = RYUtilities.GetUTF8EncodedBytes (RYGZip.Compress ((MiniJSON.Json.Serialize (RYUserConfigManager.SharedInstance ().CrucialUserProgress)).ToString ()));
			string crucial_user_progress_enc = ConvertToBase64 (RYUtilities.GetUTF8EncodedString (crucial_user_progress_bArray));

			byte[] acheivement_user_progress_bArray   = RYUtilities.GetUTF8EncodedBytes (RYGZip.Compress ((MiniJSON.Json.Serialize (RYUserConfigManager.SharedInstance ().AchievementProgress)).ToString ()));
			string acheivement_user_progress_enc = ConvertToBase64 (RYUtilities.GetUTF8EncodedString (acheivement_user_progress_bArray));

			//Separated quick data and user data to make the progress post fast, since users data will be big
			string quick_data = (MiniJSON.Json.Serialize (new Dictionary<string,object> () {
				{"gold",RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars)},
				{"star",RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars)},
				{"level",RYUserConfigManager.SharedInstance().LevelProgress.Count}
			})).ToString();

			// quick_data is stored only together with user_data, giving the server gold, stars and
			// level count without decoding the large blob.
			Dictionary<string,object> profile_data = new Dictionary<string, object> ();
			if(user_progress_enc !=null){
				profile_data ["user_data"] =  user_progress_enc;

				profile_data ["quick_data"] =  quick_data;
			}
			if(level_progress_enc !=null) 
				profile_data["level_data"] = 	level_progress_enc;
			if(crucial_user_progress_enc !=null) 
				profile_data["crucial_user_progress"] = 	crucial_user_progress_enc;
			if(acheivement_user_progress_enc !=null) 
				profile_data["achievement_progress"] = 	acheivement_user_progress_enc;
			// The request is sent only when at least one blob was added; the key names here are
			// what the server reads.
			if (profile_data != null && profile_data.Count > 0) {
				serverDataDict.Add ("profile_data", profile_data);
				RequestServer (eRequestMessageType.SetProgress, serverDataDict, inCompletionHandler);
			}
		} else {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
           
        }
	}

    // function to get the user progress from server
	public void GetProgressFromServer(RYServerResponseSuccessCallback inCompletionHandler)
	{

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        // Computed separately so fbid is added only with a loaded user, while the outer condition
        // also admits a game-services-only login.
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance ().CurrentUser!=null;

        // && binds tighter than ||, so this means (FB logged in with user) or (game services
        // logged in with id).
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null || RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null   )
        {

            string gpgPlayerId = RYGameCenterManager.SharedInstance ().GetGameCenterId ();
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && gpgPlayerId != null)
                serverDataDict.Add ("gpgs_id", gpgPlayerId);

            if (isFbLoggedIn)
                serverDataDict.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
            // The identity fields sent here select which saved progress the server returns.
            RequestServer (eRequestMessageType.GetProgress, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

    // function to know the user best game with his friends
	public void CheckBestGame(RYServerResponseSuccessCallback inCompletionHandler)
	{

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
        // Same login rule as GetProgressFromServer; the current completed-level count is added as
        // "level".
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance ().CurrentUser != null;

        if (isFbLoggedIn || RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null)
        {
            if (isFbLoggedIn)
                serverDataDict.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);

            string gpgPlayerId = RYGameCenterManager.SharedInstance ().GetGameCenterId ();
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && gpgPlayerId != null)
                serverDataDict.Add ("gpgs_id", gpgPlayerId);

            serverDataDict.Add ("level", RYUserConfigManager.SharedInstance ().LevelProgress.Count);

            RequestServer (eRequestMessageType.BestGame, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	// function to request social gifts from the user friends
	public void RequestUserSocialGift(List<Dictionary<string,object>> inFriendInfoList, RYServerResponseSuccessCallback inCompletionHandler)
	{

		// Requires an FB login with a loaded user and a non-empty friend list; anything else takes
		// the failure path without contacting the server.
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		if (isFbLoggedIn && user != null && inFriendInfoList != null && inFriendInfoList.Count > 0)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);
			serverDataDict.Add ("friendinfo_list", inFriendInfoList);

			// Same gender mapping as GetServerCommonData: only "female" maps to eFemale, and any
			// other non-empty value maps to eMale.
			string inputGenderFb = RYFacebookManager.SharedInstance ().CurrentUser.mGender;
			inputGenderFb = string.IsNullOrEmpty(inputGenderFb) ? null : inputGenderFb.ToLower();
			if (inputGenderFb != null)
			{
                FbGenderType currentFbGenderType = inputGenderFb.Equals("male") ? FbGenderType.eMale : (inputGenderFb.Equals("female") ? FbGenderType.eFemale : FbGenderType.eMale);

                serverDataDict.Add("gender", (int)currentFbGenderType);
            }

            RequestServer (eRequestMessageType.RequestGift, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	// function to update the user social gifts
	public void UpdateUserSocialGift(List<string> inObjectIdList, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// A null or empty id list is treated like a missing login and answered with the shared
		// failure response.
		if (isFbLoggedIn && user != null && inObjectIdList != null && inObjectIdList.Count > 0)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);
			serverDataDict.Add ("obj_id_list", inObjectIdList);

            RequestServer (eRequestMessageType.UpdateGift, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	// function to get the user social gifts
	public void GetUserSocialGifts(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// Only identity fields are sent; no list argument is checked.
		if (isFbLoggedIn && user != null)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);

            RequestServer (eRequestMessageType.GetGifts, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	// function to set the user leaderboard
	public void SetUserLeaderboard(Dictionary<string,object> inScoreList, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// inScoreList must be non-empty; its contents are forwarded unchanged as "score_list".
		if (isFbLoggedIn && user != null && inScoreList != null && inScoreList.Count > 0)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);
			serverDataDict.Add ("score_list", inScoreList);

            RequestServer (eRequestMessageType.SetLeaderboard, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
		
	}

    // function to set the volatile user data
	public void SetVolatileUserData(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		// Serialized before the login check, so game_data is sent even without an FB login, just
		// without fbid.
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		string strSrlzObj = new JsonWrapper ().Serialize<RYVolatileUserData> (RYGamePlayer.SharedInstance().VolatileUserData);
		
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            serverDataDict.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
        }

		serverDataDict.Add ("game_data", strSrlzObj);
        // Logs the full serialized volatile data on every save.
        Debug.Log(strSrlzObj + "data_ser*****************");
        RequestServer (eRequestMessageType.SetVolatileData, serverDataDict, inCompletionHandler);
	}

	// function to get the volatile user data
	public void GetVolatileUserData(RYServerResponseSuccessCallback inCompletionHandler)
	{

        Dictionary<string, object> serverDataDict = new Dictionary<string, object>();
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            serverDataDict.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
        }

        // Replies to this message type are also written to the log in full by the request
        // coroutine.
        RequestServer (eRequestMessageType.GetVolatileData, serverDataDict, inCompletionHandler);
	}

	// function to get the user leaderboard
	public void GetUserLeaderboard(int inLevel, List<string> inFriendList, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// Requires an FB login with a user and at least one friend; inLevel is sent as given,
		// without a range check.
		if (isFbLoggedIn && user != null && inFriendList != null && inFriendList.Count > 0)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("friend_list", inFriendList);
			serverDataDict.Add ("level", inLevel);

            RequestServer (eRequestMessageType.GetLeaderboard, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	/// <summary>
	/// When no analytics user id is available, nothing is sent and the callback is never invoked,
	/// so callers must not wait on it.
	/// </summary>
	public void FetchAttributionStatus(RYServerResponseSuccessCallback inCompletionHandler = null)
	{
		Dictionary<string, object> serverDataDict = new Dictionary<string, object>();
		string ddnaID = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();
		if (!string.IsNullOrEmpty(ddnaID))
		{
			serverDataDict["ddna_id"] = ddnaID;
			RequestServer(eRequestMessageType.FetchAttributionStatus, serverDataDict, inCompletionHandler);
		}
	}

	public void SendErrorCaseToServerForAnalysis(int inErrorCode, string message,Dictionary<string,object> inData = null, RYServerResponseSuccessCallback inCompletionHandler = null)
	{

      

    }

    // function to set the special event user leaderboard
    public void SetSpecialEventUserLeaderboard(long inScore, string eventId, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// inScore must be 0 or more and eventId non-null. The single score goes under the
		// "score_list" key, the name the list-based leaderboard uses.
		if (isFbLoggedIn && user != null && inScore > -1 && eventId != null)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);
			serverDataDict.Add ("score_list", inScore);
			serverDataDict.Add ("event_id", eventId);
			
            RequestServer (eRequestMessageType.SetLeaderboardForSpecialEvent, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
		
	}

	// function to get the special event user leaderboard
	public void GetSpecialEventUserLeaderboard(string eventId, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
		
		// Only the FB login flag is checked here, not the loaded user, because the request carries
		// no user fields besides event_id.
		if (RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN && eventId != null)
        {
			serverDataDict.Add ("event_id", eventId);
			
            RequestServer (eRequestMessageType.GetLeaderboardForSpecialEvent, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }

	}

	// function to get the user social gifts count
	public void GetUserSocialGiftsCount(RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();
        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// Same rule as GetUserSocialGifts, but with the GetGiftCount type, so only a count is
		// requested.
		if (isFbLoggedIn && user != null)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("user_name", user.mFirstName);
			
            RequestServer (eRequestMessageType.GetGiftCount, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

	// function to get the levels of the user friends
	public void GetFriendsLevels(List<string> inFriendList, RYServerResponseSuccessCallback inCompletionHandler)
	{
		
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        bool isFbLoggedIn = RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN;
		FacebookUserDetails user = RYFacebookManager.SharedInstance ().CurrentUser;

		// A null or empty friend list answers with the shared failure response without contacting
		// the server.
		if (isFbLoggedIn && user != null && inFriendList != null && inFriendList.Count > 0)
        {
			serverDataDict.Add ("user_id", user.mFbID);
			serverDataDict.Add ("friend_list", inFriendList);
			
            RequestServer (eRequestMessageType.GetFriendLevels, serverDataDict, inCompletionHandler);
		}
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
	}

    // function to send push notification message to friends from the server.
	public void SendPushNotificationMessage(MessageID pushNotificationTriggerZone, List<string> inFriendList, string inSenderId, string inDeviceId, RYServerResponseSuccessCallback inCompletionHandler)
	{
		string messageText = string.Empty;
        string messageTextKey = string.Empty;
		string messageLabel = string.Empty;
		string messageLabelKey = string.Empty;
		string senderName = string.Empty;


        // Each handled trigger sets localization keys for the text and label. A MessageID with no
        // case leaves both keys empty, and the request is still sent.
        switch (pushNotificationTriggerZone)
		{
			case MessageID.eFriendRequestedForLife:
				messageText = RYLocalizationManager.SharedInstance().getLocalizedString("request_friend_for_life_text");
                messageLabel = RYLocalizationManager.SharedInstance().getLocalizedString("request_friend_for_life_text_label");
                messageTextKey = "request_friend_for_life_text";
                messageLabelKey = "request_friend_for_life_text_label";
                
                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    senderName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
				break;

			case MessageID.eFriendSendLifeToPlayer:
				messageText = RYLocalizationManager.SharedInstance().getLocalizedString("send_life_to_friend_text");
                messageLabel = RYLocalizationManager.SharedInstance().getLocalizedString("send_life_to_friend_text_label");
                messageTextKey = "send_life_to_friend_text";
                messageLabelKey = "send_life_to_friend_text_label";

                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    senderName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
                break;

			case MessageID.eFriendBeatScore:
				messageText = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_text");
                messageLabel = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_text_label");
                messageTextKey = "friend_beaten_text";
                messageLabelKey = "friend_beaten_text_label";
                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    senderName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;

                break;

			// For referral messages the localized strings, rather than key names, are stored in
			// the key variables that are sent below.
			case MessageID.eFriendJoinedThroughReferalLink:
				messageTextKey = RYLocalizationManager.SharedInstance().getLocalizedString("refer_friend_text");
				messageLabelKey = RYLocalizationManager.SharedInstance().getLocalizedString("refer_friend_text_label");
				break;

			case MessageID.eFriendSurpassedLevel:
				messageText = RYLocalizationManager.SharedInstance().getLocalizedString("friend_surpassed_level_text");
                messageLabel = RYLocalizationManager.SharedInstance().getLocalizedString("friend_surpassed_level_text_label");
                messageTextKey = "friend_surpassed_level_text";
                messageLabelKey = "friend_surpassed_level_text_label";

                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    senderName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;

                break;
		}

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

		// Non-referral messages take the sender from the FB login and the recipients as "rfid".
		// Without a login neither key is added. Referral messages use the caller's inSenderId and
		// send the recipients as "ruid".
		if (pushNotificationTriggerZone != MessageID.eFriendJoinedThroughReferalLink)
        {
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
            {
				serverDataDict.Add ("sender_id", RYFacebookManager.SharedInstance ().CurrentUser.mFbID);
				serverDataDict.Add ("rfid", inFriendList);
				serverDataDict.Add ("sender_name",RYFacebookManager.SharedInstance ().CurrentUser.mFirstName);
			}
		} else if (pushNotificationTriggerZone == MessageID.eFriendJoinedThroughReferalLink) {
			serverDataDict.Add ("sender_id", inSenderId);
			serverDataDict.Add ("ruid", inFriendList);
			
		}

        // The configured daily cap is sent only when positive; 0 or less omits day_limit.
        int dailyLimit = RYConfigManager.SharedInstance().GetDailyLimitTrackerForPushNotification(pushNotificationTriggerZone);

        if (dailyLimit > 0)
        {
            serverDataDict.Add("day_limit", dailyLimit);
        }

		serverDataDict.Add ("message_id", (int)pushNotificationTriggerZone);
		serverDataDict.Add ("message_text", messageTextKey);
        serverDataDict.Add("level_num", RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        serverDataDict.Add ("message_label", messageLabelKey);


        serverDataDict.Add("lan", RYUtilities.getFileNameForLanguage(RYUtilities.GetUserLanguage()));
        
        RequestServer (eRequestMessageType.PushNotificationMessage, serverDataDict, inCompletionHandler);
	}

    // function to send ddna id to the backend server.
	public void SendDDNAIDtoServer(string ddnaID, int attempt, RYServerResponseSuccessCallback inCompletionHandler)
	{
		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

        //Finding number of days after installing the game
        DateTime installedDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate")));
        TimeSpan dateDifference = DateTime.Now.Subtract(installedDate);

        serverDataDict.Add("ddna_id", ddnaID);
        serverDataDict.Add("attempt", attempt);
        // Whole days since install padded to three digits; 7 days 20 hours gives "007".
        serverDataDict.Add("days_since_install", dateDifference.Days.ToString("D3"));

        RequestServer(eRequestMessageType.SendDDNAid, serverDataDict, inCompletionHandler);
    }

    // function to verify the purchase
    public void VerifyReceipt(int campaignID, bool is_robinhoodOffer,string attributionName,long installOffset,string productId,string curencyCode, int  levelNum, int levelAttempts, string productName, int inCurrencyID, int inProductLocalID,
															  float localPrice, string whaleStatus, string payerStatus, string firstPurchase, string lastCompletedLevel, string daysSinceInstall,
                                                              bool isSubFreeTrial, bool isSubFromSubscription, string receipt,string signature = null,
															   RYServerResponseSuccessCallback completionHandler = null) //Added info for AndroidInapp
    {

		Dictionary<string,object> serverDataDict = new Dictionary<string, object>();

		string receiptCurrency = curencyCode;

        serverDataDict.Add("receipt", receipt);
        serverDataDict.Add("currency", receiptCurrency);
        serverDataDict.Add("product_name", productName);
        serverDataDict.Add("install_offset", installOffset);
        serverDataDict.Add("product_id", productId);

       
        serverDataDict.Add("level_num", levelNum);

        serverDataDict.Add("local_inTypeID", inCurrencyID);
		serverDataDict.Add("local_inProductID", inProductLocalID);
		serverDataDict.Add("local_inPrice", localPrice);
        serverDataDict.Add("level_attempts", levelAttempts);

		serverDataDict.Add("whale_status", whaleStatus);
		serverDataDict.Add("payer_status", payerStatus);
		serverDataDict.Add("first_iap", firstPurchase);
		serverDataDict.Add("last_level_completed", lastCompletedLevel);
		serverDataDict.Add("dayz_since_install", daysSinceInstall);
		serverDataDict.Add("is_subscription", isSubFromSubscription);
        serverDataDict.Add("is_sub_free_trial", isSubFreeTrial);
		serverDataDict.Add("event_type",RYAnalyticsEventManager.SharedInstance().GetEventType());
        serverDataDict.Add("is_robinHood", is_robinhoodOffer);
        // campaign_id is added only for that offer type, so the server sees it only when
        // is_robinHood is true.
        if (is_robinhoodOffer)
        {
            serverDataDict.Add("campaign_id", campaignID);
        }
        // An empty or null attribution name is replaced so the field always carries a value.
        if (string.IsNullOrEmpty(attributionName))
        {
            attributionName = "attr_not_set";
        }        
        serverDataDict.Add("attribution_name", attributionName);

        // Added even when null; the argument defaults to null when the caller gives no signature.
        serverDataDict.Add("signature", signature);

        RequestServer(eRequestMessageType.VerifyReceipt, serverDataDict, completionHandler);
    }

    /// <summary>
    /// Sends only when a country code is stored and an A/B config is set (not -1). Otherwise it
    /// calls back at once with the shared failure response, so the callback must be non-null.
    /// </summary>
    public void UpdateIAPDetails(RYServerResponseSuccessCallback inCompletionHandler)
    {
        Dictionary<string, object> serverDataDict = new Dictionary<string, object>();
        int ab_testing = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (PlayerPrefs.HasKey("country_code_for_common_data") && ab_testing != -1)
        {
            serverDataDict.Add("country_code", PlayerPrefs.GetString("country_code_for_common_data"));
            serverDataDict.Add("ab_test", ab_testing);
            RequestServer(eRequestMessageType.UpdateIAPDetails, serverDataDict, inCompletionHandler);
        }
        else
        {
            inCompletionHandler(m_failedServerResponse);
        }
    }
}
