/*
 * Wraps the Localytics plugin in a lazily created MonoBehaviour singleton that turns game
 * occurrences into tagged analytics events and keeps a set of numbered custom dimensions up to
 * date. SharedInstance builds the component under the utility manager's GameObject and calls
 * Initialize. Initialize starts Localytics only when the A/B testing config is -1 or above; it
 * then sets the customer id and the starting dimensions, opens a session and, two seconds later,
 * reports the ad interaction counters stored on an earlier day. Most event methods fill a string
 * dictionary, tag it and call CheckForUpload, which keeps a PlayerPrefs event counter once
 * initialisation has succeeded. Several dimensions are refreshed again inside event methods so
 * they follow the player's current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class RYLocalyticsManager : MonoBehaviour
{
	/// <summary>
	/// Holds the shared instance. Unity's overloaded == makes a destroyed component compare equal
	/// to null, so in that case SharedInstance builds a new one.
	/// </summary>
	private static RYLocalyticsManager mGlobalRef;

	/// <summary>
	/// Set to true only inside Initialize, after the A/B config check passes. CheckForUpload and
	/// CheckForAdsUpload do nothing while it is false, and SetCustomDimenstionConfig calls
	/// Initialize again while it is false.
	/// </summary>
	private bool m_isInitialised;

	public bool IS_INITIALISED
	{
		get{ return m_isInitialised;}
	}

	/// <summary>
	/// Creates the singleton on first use. RYUtilityManagerController must already be able to
	/// supply its GameObject, because the new manager object is parented under it.
	/// </summary>
	public static  RYLocalyticsManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			// The plugin status is marked false before the component exists; only a successful
			// Initialize marks it true again.
			Localytics.SetInitializeStatus(false);
			GameObject mUtilityMngController = RYUtilityManagerController.GetController();
			GameObject managerObject = new GameObject("RYLocalyticsManager");
			managerObject.transform.SetParent(mUtilityMngController.transform);
			mGlobalRef = managerObject.AddComponent<RYLocalyticsManager>();
			mGlobalRef.m_isInitialised = false;
			// Initialize runs synchronously here. The first caller therefore gets either a started
			// instance or, when the config is below zero, one that stays uninitialised.
			mGlobalRef.Initialize();
		}
		return mGlobalRef;
	}
	
	/// <summary>
	/// Does nothing when GetABTestingConfig returns less than -1 + 1, that is, below -1 is not
	/// possible to pass: any value under zero other than -1 is skipped and -1 passes. All nine
	/// dimensions are set before startSession. Logging is turned off and the counter is then forced
	/// to reset.
	/// </summary>
	private void Initialize()
	{
		int var_configVal = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		// A config of -1 still passes this check. InitCustomDimenstionConfig then records that
		// case as "NotSet".
		if(var_configVal > -1){
			Localytics.init((string)null);
			m_isInitialised = true;
			Localytics.SetInitializeStatus(true);
			Localytics.setCustomerId (RYUtilities.GetDeviceIdentifier());
			// Payer status (dimension 1) comes from the stored payer state. The whale dimension is
			// written only when total IAP cost exceeds 10.
			InitPayerCustomDimentnState();
			InitWhaleCustomDimensionState();
			InitCustomDimenstionConfig();
			
			CustomDimensionUserStatus();
			// Throws if the stored first-launch value does not parse as a long. The exception
			// would stop Initialize here, before the session starts.
			CustomDimensionDaySinceInstall();
			CustomDimensionUserChurnType();
			SetCustomDimenstionForSpecialEvent();
			
			Localytics.setLoggingEnabled(false);
			Localytics.startSession();
			CheckForUpload(true);
			
			// The ad report is delayed two seconds and runs once per Initialize. Resuming the app
			// through OnApplicationPause does not trigger it again.
			StartCoroutine(AdsUpload());
			
		}
	}
	
	IEnumerator AdsUpload()
	{
		yield return new WaitForSeconds(2.0f);
		CheckForAdsUpload();
	}
	
	//GameLoad events tagging
	public void SplashLoadingOnce(bool isDoneLoading)
	{
		
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// The bool picks one of two fixed status strings: true gives "after_splash", false gives
		// "before_splash".
		string status = isDoneLoading ? "after_splash" : "before_splash";
		eventData.Add("status" , status);
		Localytics.tagEventWithAttributes("game_launch_once",eventData);
		RYUtilities.LogText("RYLocalyticsManager : game_launch_once : "+status);
		CheckForUpload(true);
	}
	#region LOCALYTICS_EVENT_TAGS
	public void TestApp2Event()
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("TestApp2Event" , "Test1");
		Localytics.tagEventWithAttributes("TestApp2EventTag_44444",eventData);
		RYUtilities.LogText("RYLocalyticsManager : TestApp2EventTag");
		CheckForUpload(true);
	}
	
	private void SessionWillOpenCallBack(bool m_idFirst, bool m_upgrade, bool m_isResume)
	{
		
	}
	private void SessionDidOpenCallBack (bool m_idFirst, bool m_upgrade, bool m_isResume)
	{
		
	}
	
	private void SessionWillCloseCallBack()
	{
		
	}
	
	/// <summary>
	/// Unity calls this with true when the app is paused and false when it resumes. Only a resume
	/// reopens the Localytics session; both branches force the event counter back to zero.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus == false) {
			Localytics.startSession ();
			CheckForUpload(true);
		}else{
			CheckForUpload(true);
		}
	}

	public void OnEventTag(string eventName, Dictionary<string, string> attributeVal, long customerValueIncrease)
	{
		
	}

	/// <summary>
	/// Sends fixed build attribute values, not values read at runtime.
	/// </summary>
	public void LocalyticsDemoEventForStage()
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("buildNumber" , "211");
		eventData.Add("buildName" , "Android 2");
		Localytics.tagEventWithAttributes("Stage Build Info" , eventData);
		CheckForUpload(true);
	}
	
	/// <summary>
	/// Tags "Completed Level" with the caller's values plus six player-profile attributes, which
	/// are read fresh from the config and analytics managers on every call.
	/// </summary>
	public void LevelCompleteEvent(string levelNo,string daysToString, string levelAttempt, bool easyLevelByRobinHood, string boosterUsageStatus, string score, bool isOutOfMovesPurchased,
	                               string journalTask)
	{
		// The churn dimension (8) is refreshed before the event is tagged, so it reflects the
		// churn type current at completion.
		CustomDimensionUserChurnType();
		
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Completed_Level" , levelNo);
		eventData.Add("Dayz_Since_Install" , daysToString);
		
		eventData.Add("user_skill_level" , GetUserSkillLevel(RYUserConfigManager.SharedInstance().USER_SKILL_LEVEL) );
		eventData.Add("user_addiction_type" , RYAnalyticsEventManager.SharedInstance().GetUserAddictionType(RYUserConfigManager.SharedInstance().USER_ADDICTION_TYPE) );
		eventData.Add("user_churning_type" , RYAnalyticsEventManager.SharedInstance().GetUserChurningType(RYUserConfigManager.SharedInstance().USER_CHURN_TYPE) );
		eventData.Add("user_spending_type" , RYAnalyticsEventManager.SharedInstance().GetUserSpendingType(RYUserConfigManager.SharedInstance().USER_SPENDING_TYPE) );
		eventData.Add("user_booster_accumulator_type" , RYAnalyticsEventManager.SharedInstance().GetUserBoosterAccumulatorType(RYUserConfigManager.SharedInstance().USER_BOOSTER_ACCUMULATOR_TYPE) );
		eventData.Add("user_dda_factor" , RYAnalyticsEventManager.SharedInstance().GetUserDDAFactor(RYUserConfigManager.SharedInstance().USER_DDA_FACTOR) );
		
		eventData.Add("Level_Attempts" , levelAttempt);
		eventData.Add("booster_usage_status" , boosterUsageStatus);
		eventData.Add("level_score" , score);
		// Bools become lowercase "true"/"false" here. The easyLevel variable is reused for the
		// out-of-moves flag.
		string easyLevel = easyLevelByRobinHood ? "true" : "false";
		eventData.Add("Robinhood_EasyLevel" , easyLevel);
		easyLevel = isOutOfMovesPurchased ? "true" : "false";
		eventData.Add("out_of_moves_purchased" , easyLevel);
		eventData.Add("journal_task" , journalTask);
		Localytics.tagEventWithAttributes("Completed Level",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Completed Level");
		CheckForUpload(false);
		// Dimension 0 is set after tagging to the LevelProgress count, zero-padded to at least
		// three digits. For example, 42 becomes "042"; 1234 stays "1234", because D3 only sets a
		// minimum width.
		Localytics.setCustomDimension(0,RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3"));
	}
	
	/// <summary>
	/// Only the high and optimal skill values get their own strings. Every other enum value falls
	/// back to "low_skill_level".
	/// </summary>
	string GetUserSkillLevel( Almevia.PlayerSkillLevel eType )
	{
		string skillLevel = "low_skill_level";
		switch(eType)
		{
		case Almevia.PlayerSkillLevel.eHighSkilledPlayer :
			skillLevel = "high_skill_level";
			break;
		case Almevia.PlayerSkillLevel.eOptimalSkilledPlayer :
			skillLevel = "optimal_skill_level";
			break;
		}
		return skillLevel;
	}
	
	/// <summary>
	/// Unlike the other currency events, the amount here is a long. Each of these events carries
	/// the same three keys: Amount, Level and Type.
	/// </summary>
	public void StarsSinkByLevel(long amount, string type, string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Amount", amount.ToString());
		eventData.Add("Level" , levelNo);
		eventData.Add("Type" , type);
		
		Localytics.tagEventWithAttributes("Star_Sinks_By_Level" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : Star_Sinks_By_Level");
		
		CheckForUpload(false);
	}
	
	public void StarsSourceByLevel(int amount, string type,string levelComplted)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Amount", amount.ToString());
		eventData.Add("Level" , levelComplted);
		eventData.Add("Type" , type);
		
		Localytics.tagEventWithAttributes("Star_Sources_By_Level" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : Star_Sources_By_Level");
		
		CheckForUpload(false);
	}
	
	public void GoldSinkByLevel(int amount,string type, string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Amount", amount.ToString());
		eventData.Add("Level" , levelNo);
		eventData.Add("Type" , type);
		
		Localytics.tagEventWithAttributes("GoldBar_Sinks_By_Level" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : GoldBar_Sinks_By_Level");
		
		CheckForUpload(false);
	}
	
	public void GoldSourceByLevel(int amount, string type, string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Amount", amount.ToString());
		eventData.Add("Level" , levelNo);
		eventData.Add("Type" , type);
		
		Localytics.tagEventWithAttributes("GoldBar_Sources_By_Level" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : GoldBar_Sources_By_Level");
		
		CheckForUpload(false);
	}
	
	public void TutorialEvent(string tutorialID)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("CompletedTutorial" , tutorialID);
		Localytics.tagEventWithAttributes("Tutorials",eventData);
		RYUtilities.LogText("RYLocalyticsManager : TutorialEvent");
		CheckForUpload(false);
	}
	
	//LEVEL FAILURE REASONS
	public void LevelOverLocalyticsEvents(string levelNo, bool isLevelComplete, string dayString,
	                                      string levelOverReson, string nearMissStatus, string boosterUsageStatus, string levelAttempt)
	{
		// The last-level dimension (7) is updated on every call, including completed levels. Only
		// failures are tagged.
		CustomDimensionLastLevelPlayed(levelNo);
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// When RYGamePlayer.SharedInstance() returns null, no failure event is tagged, even for an
		// incomplete level.
		if(RYGamePlayer.SharedInstance() != null && isLevelComplete == false )
		{
			// The failure reason itself is the attribute key. If it equals one of the fixed keys
			// added below, Dictionary.Add throws ArgumentException; a null reason throws
			// ArgumentNullException.
			eventData.Add(levelOverReson , levelNo);
			eventData.Add("Dayz_Since_Install" , dayString);
			eventData.Add("near_miss_status" , nearMissStatus);
			eventData.Add("Level_attempts" , levelAttempt);
			eventData.Add("near_miss_percent" , RYGamePlayer.SharedInstance().NEAR_MISS_PERCENTAGE.ToString() );
			eventData.Add("booster_usage_status" , boosterUsageStatus);
			Localytics.tagEventWithAttributes("Level Failures" , eventData );
			RYUtilities.LogText("RYLocalyticsManager : Level Failures");
			CheckForUpload(false);
		}
	}
	/// <summary>
	/// A coroutine that must be started with StartCoroutine. After two seconds it tags "Games
	/// Played", then refreshes dimension 0 (progress count) and dimension 9 (special event mode).
	/// </summary>
	IEnumerator GamePlayed(string levelComplted,string dayString)
	{
		yield return new WaitForSeconds(2.0f);
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Level Played" , levelComplted);
		eventData.Add("Dayz_Since_Install" , dayString);
		Localytics.tagEventWithAttributes("Games Played",eventData);
		
		Localytics.setCustomDimension(0,RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3"));
		SetCustomDimenstionForSpecialEvent();
		RYUtilities.LogText("RYLocalyticsManager : Games Played");
		CheckForUpload(false) ;
	}
	
	/// <summary>
	/// Snapshots both currency balances at the time of the call. The counts come from the user
	/// config manager, not from arguments.
	/// </summary>
	void StarsAndGoldCountAtLevelEnd(string levelComplted)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("StarsCount" , RYUserConfigManager.SharedInstance().GetUserBalance( Almevia.CurrencyType.eStars ).ToString());
		eventData.Add("GoldBarCount" , RYUserConfigManager.SharedInstance().GetUserBalance( Almevia.CurrencyType.eGoldBars ).ToString());
		eventData.Add("Level" , levelComplted);
		
		Localytics.tagEventWithAttributes("StarGoldBar_Count_LvlEnd",eventData);
		RYUtilities.LogText("RYLocalyticsManager : StarGoldBar_Count_LvlEnd");
		CheckForUpload(false) ;
	}
	
	//FACEBOOK
	public void FacebookLogin(string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Level" , levelNo);
		Localytics.tagEventWithAttributes("Login Success - Facebook",eventData);
		CheckForUpload(false);
	}
	public void FacebookShare(string shareLocation ,string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// The share location is used as the attribute key and the level number as its value. A
		// null location throws.
		eventData.Add(shareLocation , levelNo);
		Localytics.tagEventWithAttributes("Virality - Facebook shares",eventData);
		CheckForUpload(false);
	}
	public void FacebookInvite(string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Invites" , levelNo);
		Localytics.tagEventWithAttributes("Virality - Facebook Invites",eventData);
		CheckForUpload(false);
	}
	
	public void FacebookGiftSent(string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Sent" , levelNo);
		Localytics.tagEventWithAttributes("Virality - Gifts Sent",eventData);
		CheckForUpload(false);
	}
	
	//IN APP
	public void InAppPurchased(string firstIAP ,string productID , string productName,float price ,string daysToString, string payerType, bool easyLevelByRobinHood, string fromLocationScreen)
	{
		// Whale, pack and conversion dimensions (2, 3, 5) are refreshed before the purchase is
		// tagged. The whale dimension changes only once total IAP cost exceeds 10.
		InitWhaleCustomDimensionState();
		CustomDimenstionPackPurchase(productName);
		CustomDimensionUserStatus();
		
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("First_IAP" , firstIAP);
		eventData.Add("Product_ID" , productID);
		eventData.Add("Product_Name" , productName);
		
		eventData.Add("Dayz_Since_Install" , daysToString);
		
		eventData.Add("purchased_from" , fromLocationScreen);

		string easyLevel = easyLevelByRobinHood ? "true" : "false";
		eventData.Add("Robinhood_EasyLevel" , easyLevel);
		
		Localytics.tagEventWithAttributes("InAppPurchase" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : InAppPurchase");
		// Purchases force the event counter to reset, unlike most gameplay events.
		CheckForUpload(true) ;
		
		// Payer status (dimension 1) is written only after the event is tagged. It uses the
		// caller's payerType, not the stored payer status read by InitPayerCustomDimentnState.
		CustomDimensionPayerStatus(payerType);
	}
	
	void InitPayerCustomDimentnState()
	{
		string payerState = RYUserConfigManager.SharedInstance().GetPayerStatus();
		CustomDimensionPayerStatus(payerState);
	}
	
	void InitWhaleCustomDimensionState()
	{
		float totalIapCost = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		// A total of exactly 10 leaves dimension 2 untouched. For example, 10.5 passes, is
		// truncated to 10 and maps to "Whales_10to20".
		if(totalIapCost> 10f)
		{
			CustomDimensionWhaleStatus(totalIapCost);
		}
	}
	
	public void CustomDimensionPayerStatus(string payerState)
	{
		// Dimension 1 holds the payer state string exactly as passed in.
		Localytics.setCustomDimension(1,payerState);
	}
	
	public void CustomDimensionUserStatus()
	{
		// Dimension 5 holds the conversion status reported by RYAnalyticsEventManager.
		Localytics.setCustomDimension( 5, RYAnalyticsEventManager.SharedInstance().GetConversionStatus() );
	}
	
	public void CustomDimensionWhaleStatus(float amount)
	{
		// The float is truncated toward zero before bucketing. For example, 20.9 becomes 20, which
		// GetWhaleStatus places in "Whales_10to20".
		Localytics.setCustomDimension(2,GetWhaleStatus((long)amount));
	}
	
	public void CustomDimenstionPackPurchase(string packPurchased)
	{
		// Dimension 3 holds the name of the most recently purchased pack.
		Localytics.setCustomDimension(3, packPurchased);
	}
	
	void CustomDimensionUserChurnType()
	{
		Localytics.setCustomDimension(8, GetChurnType(RYUserConfigManager.SharedInstance().USER_CHURN_TYPE));
	}
	
	/// <summary>
	/// Only eNonChurning maps to "non_churned"; every other ChurnType value, including ones added
	/// later, maps to "churned".
	/// </summary>
	string GetChurnType(Almevia.ChurnType type)
	{
		string var_ChurnType = "non_churned";
		switch(type)
		{
		case Almevia.ChurnType.eNonChurning: var_ChurnType = "non_churned";
			break;
		default	:	var_ChurnType = "churned";
			break;
		}
		return var_ChurnType;
	}
	
	/// <summary>
	/// When not yet initialised, this calls Initialize, which reads the config from
	/// RYUserConfigManager and ignores configVal. Only an already initialised instance writes
	/// configVal to dimension 4.
	/// </summary>
	public void SetCustomDimenstionConfig(int configVal)
	{
		if(!m_isInitialised)
		{
			Initialize();	
		}
		else
		{
			// For example, configVal 7 produces "Config_007".
			string strKey = "Config_"+configVal.ToString("D3");
			Localytics.setCustomDimension(4,strKey);
		}
	}
	
	/// <summary>
	/// Writes dimension 4 as "Config_" plus the config zero-padded to three digits, or "NotSet"
	/// when the config is below zero. For example, -1 gives "NotSet" and 12 gives "Config_012".
	/// </summary>
	void InitCustomDimenstionConfig()
	{
		int configValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		string configKey = string.Empty;
		if(configValue > -1)
		{
			configKey = "Config_"+configValue.ToString("D3");
			Localytics.setCustomDimension(4,configKey);	
		}
		else
		{
			Localytics.setCustomDimension(4,"NotSet");	
		}		
	}

	public void SetCustomDimenstionForSpecialEvent()
	{
		// Dimension 9 is written with one of two values, depending on whether the special event
		// screen is currently active.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN )
		{
			Localytics.setCustomDimension(9, "special_event");
		}
		else
		{
			Localytics.setCustomDimension(9, "normal_gameplay");
		}
	}
	
	void CustomDimensionDaySinceInstall()
	{
		// The stored string must be a DateTime.ToBinary value written as a long. A missing or
		// non-numeric value makes Convert.ToInt64 throw.
		long temp = System.Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		DateTime firstLaunchDate = DateTime.FromBinary(temp);
		
		DateTime now = DateTime.Now;
		TimeSpan dateSub =  now.Subtract(firstLaunchDate);
		// TimeSpan.Days counts whole 24-hour periods. For example, a first launch at 18:00 ten
		// calendar days ago, read at 09:00 today, gives 9, sent as "009".
		Localytics.setCustomDimension(6 , dateSub.Days.ToString("D3"));
		
	}
	
	void CustomDimensionLastLevelPlayed( string levelNo)
	{
		// Dimension 7 holds the level number string exactly as passed in.
		Localytics.setCustomDimension(7,levelNo);
	}
	
	public void TriggerChefEligible(string attrName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// The attribute value is "a" followed by the argument. For example, "5" is sent as "a5";
		// the two Chef_Box methods below do the same.
		eventData.Add("Chef_Eligible" , "a"+attrName);
		Localytics.tagEventWithAttributes("Chef_Upgrade_Eligible",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef_Upgrade_Eligible");
		CheckForUpload(false);
	}
	
	public void TriggerChefBoxSource(string attrName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("ChefBox_Source" , "a"+attrName);
		Localytics.tagEventWithAttributes("Chef_Box_Source",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef_Box_Source");
		CheckForUpload(false);
	}
	
	public void TriggerChefBoxSink(string attrName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("ChefBox_Sink" , "a"+attrName);
		Localytics.tagEventWithAttributes("Chef_Box_Sink",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef_Box_Sink");
		CheckForUpload(false);
	}
	
	public void LevelBeginEvent(string levelNumber, string levelAttempt)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("Level" , levelNumber);
		eventData.Add("Level_Attempts" , levelAttempt);
		Localytics.tagEventWithAttributes("Level_Begin" , eventData);
		RYUtilities.LogText("RYLocalyticsManager : Level Begin");
		CheckForUpload(false) ;
	}
	
	public void ChefUpgraded(string paramKey ,string levelNo )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// The caller-supplied paramKey is the attribute key, so a null key throws
		// ArgumentNullException.
		eventData.Add( paramKey , levelNo );
		Localytics.tagEventWithAttributes("Chef Level Upgrade",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef Level Upgrade");
		CheckForUpload(false);
	}
	
	public void MultitaskEvent(string multitaskEventName ,string levelNo, string levelFailedAttempt)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("level_failure_count" , levelFailedAttempt);
		
		// The event name comes from the caller, so every distinct name appears as its own event.
		Localytics.tagEventWithAttributes(multitaskEventName , eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef Level Upgrade");
		CheckForUpload(false);
	}
	
	public void TriggerLaunchByNotification(int inId)
	{
		// Builds the level label from the progress count. For example, 7 completed entries give
		// "Level_007".
		string levelNo = "Level_"+RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("notification_id" , inId.ToString());
		Localytics.tagEventWithAttributes("launch_by_notification" , eventData);
		CheckForUpload(false);
	}
	
	public void TriggerSessionStartEvent(string daysToString)
	{
		string levelNo = "Level_"+RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("dayz_since_install" , daysToString);
		Localytics.tagEventWithAttributes("session_start" , eventData);
		CheckForUpload(false);
	}
	
	public void TriggerPushEnabledEvent(string compltedLevel)
	{
		// A PlayerPrefs flag limits this event to one send per install's stored preferences. The
		// flag is written only after tagging, so an exception while tagging leaves it unset.
		if(PlayerPrefs.GetInt("LL_push_enabled",0) == 0)
		{
			Dictionary<string,string> eventData = new Dictionary<string, string>();
			eventData.Add("level_number" , compltedLevel);
			Localytics.tagEventWithAttributes("push_enabled" , eventData);
			CheckForUpload(false);
			PlayerPrefs.SetInt("LL_push_enabled",1);
		}
	}
	
	public void TriggerPushDisabledEvent(string compltedLevel)
	{
		if(PlayerPrefs.GetInt("LL_push_disabled_os",0) == 0)
		{
			Dictionary<string,string> eventData = new Dictionary<string, string>();
			eventData.Add("level_number" , compltedLevel);
			Localytics.tagEventWithAttributes("push_disabled_os" , eventData);
			CheckForUpload(false);
			PlayerPrefs.SetInt("LL_push_disabled_os",1);
		}
	}

	// CUSTOM PUSH NOTIFICATION
	public void TriggerPushDisabledCustomEvent(string compltedLevel)
	{
		// Uses its own flag key, independent of the OS push-disabled flag above.
		if(PlayerPrefs.GetInt("LL_push_disabled_custom",0) == 0)
		{
			Dictionary<string,string> eventData = new Dictionary<string, string>();
			eventData.Add("level_number" , compltedLevel);
			Localytics.tagEventWithAttributes("push_disabled_custom" , eventData);
			CheckForUpload(false);
			PlayerPrefs.SetInt("LL_push_disabled_custom",1);
		}
	}
	/// <summary>
	/// Has no PlayerPrefs guard, so every call tags a new "push_custom_shown" event.
	/// </summary>
	public void TriggerPushCustomShownEvent(string compltedLevel)
	{
			Dictionary<string,string> eventData = new Dictionary<string, string>();
			eventData.Add("level_number" , compltedLevel);
			Localytics.tagEventWithAttributes("push_custom_shown" , eventData);
			CheckForUpload(false);
	}
	public void TriggerPushCustomYesClickedEvent(string compltedLevel)
	{
		if(PlayerPrefs.GetInt("LL_push_custom_yes_clicked",0) == 0)
		{
			Dictionary<string,string> eventData = new Dictionary<string, string>();
			eventData.Add("level_number" , compltedLevel);
			Localytics.tagEventWithAttributes("push_custom_yes_clicked" , eventData);
			CheckForUpload(false);
			PlayerPrefs.SetInt("LL_push_custom_yes_clicked",1);
		}
	}
	
	public void PushNotificationEvent(string levelNo,string pushStatus)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// The push status is the attribute key and the level is its value; a null status throws.
		eventData.Add(pushStatus,levelNo);
		Localytics.tagEventWithAttributes("push_notifications",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef Level Upgrade");
		CheckForUpload(false);
	}
	public void PushNotificationCustomEvent(string levelNo,string pushStatus)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add(pushStatus,levelNo);
		Localytics.tagEventWithAttributes("push_notifications_custom",eventData);
		CheckForUpload(false);
	}
	
	public void LastScreenBeforQuit(string lastScreenName ,string levelNo,string daysToString )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// daysToString is used as the attribute key, with the level number as its value.
		eventData.Add(daysToString ,levelNo);
		eventData.Add("screen_name" , lastScreenName );
		Localytics.tagEventWithAttributes("LastScreen_BeforQuit",eventData);
		RYUtilities.LogText("RYLocalyticsManager : Chef Level Upgrade");
		CheckForUpload(false);
	}
	
	public void CutSceneEvent(string levelNo,string status)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("status" , status);
		Localytics.tagEventWithAttributes("cut_scene",eventData);
		CheckForUpload(false);
	}
	
	/// <summary>
	/// Each entry in boosterDictAnalytics becomes an extra attribute. A booster key equal to
	/// "level_number" or "reward_type" makes Add throw ArgumentException.
	/// </summary>
	public void RewardClaimed(string rewardType, string levelNo, Dictionary<string,object> boosterDictAnalytics)
	{
		
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("reward_type" , rewardType);
		
		foreach( KeyValuePair<string , object> entry in boosterDictAnalytics )
		{
			// Convert.ToInt32 rounds numeric values and turns a null value into 0. For example, a
			// double 2.7 is sent as "3"; a non-numeric string throws FormatException.
			eventData.Add(entry.Key ,Convert.ToInt32(entry.Value).ToString() );
		}
		Localytics.tagEventWithAttributes("reward_claimed" , eventData);
		CheckForUpload(false);
	}
	
	public void DynamicRewardShown(string levelShown , string levelNo, string duration)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("reward_shown_level" , levelShown);
		eventData.Add("duration" , duration );
		Localytics.tagEventWithAttributes("reward_shown" , eventData);
		CheckForUpload(false);
	}
	
	public void DynamicRewardUnClaimed(string levelShown , string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" ,levelNo);
		eventData.Add("reward_shown_level" , levelShown);
		Localytics.tagEventWithAttributes("reward_unclaimed" , eventData);
		CheckForUpload(false);
	}
	
	public void RewardView(string rewardType )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("rewardType" ,rewardType);
		Localytics.tagEventWithAttributes("reward_viewd" , eventData);
		CheckForUpload(false);
	}
	
	public void NewWorldClosePress(string levelNo,string WorldName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" ,levelNo);
		eventData.Add("world_name" , WorldName);
		Localytics.tagEventWithAttributes("new_world_close_press" , eventData);
		CheckForUpload(false);
	}
	
	public void LevelFaliedreminderScreen(string eventName , string levelNo , string pressedStatus)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("pressed_status" , pressedStatus );
		// The event name is supplied by the caller, not fixed here.
		Localytics.tagEventWithAttributes(eventName , eventData);
		CheckForUpload(false);
	}

	public void DuckYouFactor(string levelNo, int colorBlasterCount,int swaperCount, int pickerCount, int extraMovesCount, float duckYouFactor, float duckYouPercentage )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		
		eventData.Add("color_blaster_count" , colorBlasterCount.ToString() );
		eventData.Add("swaper_count" , swaperCount.ToString() );
		eventData.Add("picker_count" , pickerCount.ToString() );
		eventData.Add("extra_moves_count" , extraMovesCount.ToString() );
		
		// float.ToString uses the current culture, so the decimal separator can differ by device
		// locale. For example, 0.5 may be sent as "0,5".
		eventData.Add("duck_you_factor_value" , duckYouFactor.ToString() );
		eventData.Add("duck_you_percentage" , duckYouPercentage.ToString() );
		
		Localytics.tagEventWithAttributes("duck_you_factor" , eventData );
		CheckForUpload(false);
	}

	public void SpinWheelreward(string itemName ,int itemCount)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("spin_wheel_reward_name" , itemName );
		eventData.Add("spin_wheel_reward_count" , itemCount.ToString() );
		
		Localytics.tagEventWithAttributes("spin_wheel_reward" , eventData );
		CheckForUpload(false);
	}

	public void SpinWheelComboCreditEvent(string paramName, string itemNamecode)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		// Both the attribute key and its value come from the caller.
		eventData.Add( paramName , itemNamecode);
		Localytics.tagEventWithAttributes( "spin_wheel_combo_reward" , eventData );
		CheckForUpload(false);
	}

	public void SkipLevel(string levelNo, string skipFrom, string attempt)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("skip_from" , skipFrom );
		eventData.Add("attempt" , attempt);
		Localytics.tagEventWithAttributes("skip_level" , eventData );
		CheckForUpload(false);
	}
	
	public void UserInstalledByReferralLink()
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("user_install" , "true");
		Localytics.tagEventWithAttributes("referral_link_user_installed" , eventData );
		CheckForUpload(false);
	}
	
	public void ReferredUserReferralLink(int count)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("user_count" , count.ToString() );
		Localytics.tagEventWithAttributes("referral_link_referred_user_count" , eventData );
		CheckForUpload(false);
	}
	
	public void ClaimedRewardForReferral(int count)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("reward_count" , count.ToString() );
		Localytics.tagEventWithAttributes("referral_link_referred_reward" , eventData );
		CheckForUpload(false);
	}
	
	public void ClaimedInstallRewardByLink(int count)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("reward_count" , count.ToString() );
		Localytics.tagEventWithAttributes("referral_link_referred_install_reward" , eventData );
		CheckForUpload(false);
	}
	
	public void SpecialEventClickCount(string eventName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("event_name" , eventName );
		Localytics.tagEventWithAttributes("special_event_click_once" , eventData );
		CheckForUpload(false);
	}
	
	public void ComicStripClickCount(string eventParam)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("comic_strip_status" , eventParam);
		Localytics.tagEventWithAttributes( "comic_strip" , eventData);
		CheckForUpload(false);
	}

	public void JournalButonClickCount(string day)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("journal_day_status" , day);
		Localytics.tagEventWithAttributes( "journal_task" , eventData);
		CheckForUpload(false);
	}

	public void SpecialEventRewardClaim(string itemString)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("special_event_reward_name" , itemString);
		
		Localytics.tagEventWithAttributes("special_event_reward_claim" , eventData);
		CheckForUpload(false);
	}

	public void InitialCutSceneVideoStatus(string paramName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("initial_cutscene_status" , paramName);
		
		Localytics.tagEventWithAttributes("initial_cutscene_event" , eventData);
		CheckForUpload(false);
	}

	public void OutOfLives(string levelNo)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add( "level_number" , levelNo);
		Localytics.tagEventWithAttributes( "out_of_lives" , eventData);
		CheckForUpload(false);
	}

	public void SpecialEventLevelRestart(string levelNo, string stageNo, string tryCount)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add( "level_number" , levelNo);
		eventData.Add("stage_number" , stageNo);
		eventData.Add("try_count" , tryCount);
		Localytics.tagEventWithAttributes( "special_event_level_restart" , eventData);
		CheckForUpload(false);
	}


	public void BoosterSources(string levelNo, string formLocation, string boosterName, int boosterCount)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("from_location" , formLocation);
		eventData.Add("booster_type" , boosterName);
		eventData.Add("booster_count" , boosterCount.ToString());
		
		Localytics.tagEventWithAttributes("booster_source" , eventData);
		CheckForUpload(false);
	}
	
	public void BoosterSinks(string levelNo , string boosterName)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("booster_type" , boosterName);
		Localytics.tagEventWithAttributes("booster_sinks" , eventData);
		CheckForUpload(false);
	}
	
	public void PurchaseEvent( string levelNo , string statusString, string packName ,string storeId, string msg )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNo);
		eventData.Add("product_name" , packName );
		eventData.Add("product_id" , storeId );
		eventData.Add("status" , statusString);
		eventData.Add("reason" , msg);
		Localytics.tagEventWithAttributes("purchase_status" , eventData);
		CheckForUpload(false);
	}
	
	public void PayGateEventsUnlock(string levelComplted,string statusString )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelComplted);
		eventData.Add("status" , statusString);
		Localytics.tagEventWithAttributes("paygate_unlock_click",eventData);
		CheckForUpload(false);
	}
	
	public void PayGateEventsConditionCheck( Dictionary<string,bool> paygateAtribute,string levelComplted)
	{
		
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelComplted);
		foreach (KeyValuePair<string,bool> entry in paygateAtribute)
		{
			// bool.ToString yields "True"/"False" with capitals, unlike the lowercase strings used
			// in LevelCompleteEvent. A condition key of "level_number" throws on Add.
			eventData.Add(entry.Key,entry.Value.ToString());
		}
		Localytics.tagEventWithAttributes("paygate_conditions_report",eventData);
		
		CheckForUpload(false);
	}
	
	public void AppleWatchPlay( string levelComplted )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelComplted);
		Localytics.tagEventWithAttributes("apple_watch_shown_once" , eventData);
		CheckForUpload(false);
	}
	
	public void ExtraMovesPurchased( string levelNumber,string extraMovePurchaseCount,string levelAttempts )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNumber);
		eventData.Add("em_purchased_count" , extraMovePurchaseCount);
		eventData.Add("level_attempts" , levelAttempts);
		Localytics.tagEventWithAttributes("extra_moves_purchase" , eventData);
		CheckForUpload(false);
	}
	
	public void LivesSourceByLevel(int amount,string levelNumber,string sourceFrom)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add( "level_number" , levelNumber);
		eventData.Add( "lives_source_count" , amount.ToString() );
		eventData.Add( "lives_source_from" , sourceFrom );
		Localytics.tagEventWithAttributes( "lives_source" , eventData);
		CheckForUpload(false);
	}
	
	public void AnnoucementsLike( int id,string levelNumber )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNumber);
		eventData.Add("announcement_id" , id.ToString() );
		Localytics.tagEventWithAttributes("announcement_like" , eventData);
		CheckForUpload(false);
	}
	
	public void AnnoucementsPostClick( int id,string levelNumber )
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNumber);
		eventData.Add("announcement_id" , id.ToString() );
		Localytics.tagEventWithAttributes("announcement_post_click" , eventData);
		CheckForUpload(false);
	}
	
	public void SubscriptionEvents( string eventName,  string packName, string levelNumber)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNumber);
		eventData.Add("sub_pack_name" , packName );
		Localytics.tagEventWithAttributes(eventName , eventData);
		CheckForUpload(false);
	}
	
	public void ChefUnlockedBySubscription( string chefID, string packName, string levelNumber)
	{
		Dictionary<string,string> eventData = new Dictionary<string, string>();
		eventData.Add("level_number" , levelNumber);
		eventData.Add("sub_pack_name" , packName );
		eventData.Add("sub_chef_id" , chefID);
		Localytics.tagEventWithAttributes("sub_chef_unlock_event" , eventData);
		CheckForUpload(false);
	}	
	
	/// <summary>
	/// Counts one interaction under a PlayerPrefs key named by adsName; a missing key starts at 0,
	/// so the first call stores 1. CheckForAdsUpload reads back only the keys that GetAdTypeName
	/// returns for eSettingsScreen.
	/// </summary>
	public void Ads_Interaction(string adsName)
	{
		int inAppAdCount = PlayerPrefs.GetInt(adsName,0);
		inAppAdCount = inAppAdCount + 1;
		PlayerPrefs.SetInt(adsName,inAppAdCount);
	}
	
	#endregion LOCALYTICS_EVENT_TAGS
	
	#region LOCAL_METHODS
	/// <summary>
	/// Maps a spend total to a bucket label. Both bounds of each pair are inclusive and the first
	/// match wins, so a shared edge such as 20 lands in the lower bucket, "Whales_10to20".
	/// </summary>
	string GetWhaleStatus(long amount)
	{
		long[,] whaleArray = new long[,]{ {10,20} , {20,50} , {50,100} , {100,200} , {200,300} };
		string[] whaleTypes = new string[]{"Whales_10to20","Whales_20to50","Whales_50to100","Whales_100to200","Whales_200to300"};
		
		// whaleTypes and the rows of whaleArray must stay the same length and in the same order,
		// because both are indexed by i.
		for(int i=0;i<whaleTypes.Length ;i++)
		{
			if( whaleArray[i,0] <= amount && whaleArray[i,1] >=amount)
			{
				return whaleTypes[i];
			}
		}
		// Returned for any amount above 300. Amounts below 10 also fall through to this value;
		// InitWhaleCustomDimensionState avoids that by only calling with totals over 10.
		return "Whales_Above300";
	}
	/// <summary>
	/// Counts events in PlayerPrefs only after initialisation has succeeded. Calls made before then
	/// leave the stored count unchanged.
	/// </summary>
	void CheckForUpload(bool shouldUpload = false)
	{
		if(IS_INITIALISED)
		{
			int eventCount = PlayerPrefs.GetInt("Localytics_EventCounts",0);
			eventCount++;
			PlayerPrefs.SetInt("Localytics_EventCounts",eventCount);
			// The counter resets on a forced call or once it exceeds 5. For example, a stored 5
			// becomes 6 on an unforced call and is reset to 0, so the sixth unforced call in a row
			// resets it.
			if(eventCount > 5 || shouldUpload == true)
			{
				PlayerPrefs.SetInt("Localytics_EventCounts",0);
			}
		}
	}
	
	/// <summary>
	/// Reports ad interaction counts at most once per local calendar date, compared through
	/// DateTime.ToBinary strings of today's date.
	/// </summary>
	void CheckForAdsUpload()
	{
		if(IS_INITIALISED)
		{
			Dictionary<string,string> evetnData = new Dictionary<string, string>();
			
			// On the very first run only today's date is stored. The counters keep accumulating
			// until a launch on a different date.
			if(!PlayerPrefs.HasKey ("Localytics_UserOpenGameDate"))
			{
				PlayerPrefs.SetString ("Localytics_UserOpenGameDate" ,DateTime.Now.Date.ToBinary().ToString());
			}
			else if(PlayerPrefs.GetString ("Localytics_UserOpenGameDate") != DateTime.Now.Date.ToBinary().ToString() )
			{
				string inAdTypeName = string.Empty;
				int inAppAdCount = 0;
				foreach( Almevia.AdsType inType in Enum.GetValues(typeof(Almevia.AdsType)))
				{
					// Counter keys come from GetAdTypeName for the settings screen area, once for
					// each value of AdsType.
					inAdTypeName = RYAnalyticsEventManager.SharedInstance().GetAdTypeName( Almevia.AdsDisplayArea.eSettingsScreen,inType );
					inAppAdCount = PlayerPrefs.GetInt(inAdTypeName,0);
					if(inAppAdCount > 0)
					{
						evetnData.Add(inAdTypeName,inAppAdCount.ToString());
						// Each reported counter is cleared right after being added, so the next
						// report covers only new interactions.
						PlayerPrefs.SetInt(inAdTypeName,0);
					}
				}
				
				// No event is tagged when every counter is zero. The date is still updated below,
				// so that day is treated as reported.
				if(evetnData.Count > 0)
				{
					Localytics.tagEventWithAttributes("ad_interaction",evetnData);
					CheckForUpload(true);
				}
				// Stores today's date so later launches on the same date skip the report.
				PlayerPrefs.SetString ("Localytics_UserOpenGameDate" ,DateTime.Now.Date.ToBinary().ToString());
			}
		}
	}
	#endregion LOCAL_METHODS
}
