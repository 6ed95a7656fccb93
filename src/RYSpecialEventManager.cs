/*
 * Tracks the state of a timed special event as a singleton component, created under the utility
 * controller object on the first SharedInstance call. It keeps the selected stage and level. Stage
 * details and the event type are cached from the special event detail manager when the event UI
 * opens, and a chosen level is turned into a global level number stored on the game player.
 * Progress lives in the user config manager's dictionaries and is serialized to JSON files under
 * the persistent data path after rewards, failures and deletion. Timing compares a server time
 * held in PlayerPrefs as ticks against a stored target time, and several PlayerPrefs flags decide
 * whether the event is active, its indicator is shown, or its data is wiped.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// Class to handle the special event 
/// </summary>
public class RYSpecialEventManager : MonoBehaviour 
{
	#region Public Declartions

	/// <summary>
	/// Gets a value indicating whether this instance can auto open.
	/// </summary>
	/// <value><c>true</c> if this instance can auto open; otherwise, <c>false</c>.</value>
	public bool CAN_AUTO_OPEN
	{
		get
		{
			return isAutoOpen;
		}
		set
		{
			isAutoOpen = value;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this instance is level map load completed.
	/// </summary>
	/// <value><c>true</c> if this instance is level map load completed; otherwise, <c>false</c>.</value>
	public bool IS_LEVELMAP_LOAD_COMPLTED
	{
		get
		{
			return m_islevelMapLoadCompleted;
		}
		set
		{
			m_islevelMapLoadCompleted = value;
		}
	}

	public bool IS_SPECIAL_EVENT_SCREEN
	{
		get
		{
			return isSpecialEventScreen;
		}
	}

	public bool IS_SPECIAL_EVENT_TIMER_RUNNING
	{
		get
		{
			return m_updateSpecialEventTimer;
		}
	}

	public int SELECTED_STAGE_INDEX
	{
		get
		{
			return m_selectedStageIndex;
		}
		private set
		{
			m_selectedStageIndex = value;
			// Also persisted so that LevelFailed can read the stage from PlayerPrefs when the
			// event screen is not open.
			PlayerPrefs.SetInt("specialEventSelectedStage", value);
		}
	}

	public int SELECTED_LEVEL_INDEX
	{
		get
		{
			return m_selectedLevelIndex;
		}
		set
		{
			m_selectedLevelIndex = value;
		}
	}

	public Dictionary<string, object> SELECTED_LEVEL_DETAIL
	{
		get
		{
			return selectedLevelDetail;
		}
		set
		{
			selectedLevelDetail = value;
		}
	}

	public List<object> STAGE_DETAILS
	{
		get
		{
			return m_stageDetails;
		}
	}

	public int MAX_LEVEL_COUNT_PER_STAGE
	{
		get
		{
			// Any event type other than the enum's default value allows 20 levels per stage, and
			// the default type allows 7. SetLevel uses this as the cap on each earlier stage when
			// building the global level number.
			if(m_eventType != default(SpecialEventType))
			{
				return 20;
			}
			else
			{
				return 7;
			}
		}
	}

	public bool IS_ASSET_BUNDLE_DOWNLOADING
	{
		get
		{
			return m_isAssetBundleDownloading;
		}
		set
		{
			m_isAssetBundleDownloading = value;
		}
	}

	public bool SHOULD_SHOW_SPAN_ANIMATION
	{
		get
		{
			return m_shouldShownSpanAnim;
		}
		set
		{
			m_shouldShownSpanAnim = value;
		}
	}

	public bool ANIMATE_LAST_UNLOCKED_APPIANCE
	{
		get
		{
			return m_isChefAnimationShow;
		}
		set
		{
			m_isChefAnimationShow = value;
		}
	}

	public int UNLOCKED_APPLIANCE_COUNT
	{
		get
		{
			return m_unlockedApplianceCount;
		}
		set
		{
			m_unlockedApplianceCount = value;
		}
	}

	public int ACTIVE_APPLIANCE_COUNT
	{
		get
		{
			return m_activeApplianceCount;
		}
		set
		{
			m_activeApplianceCount = value;
		}
	}

	#endregion

	#region Private Declarations

	private static RYSpecialEventManager mGlobalRef;
	private bool isSpecialEventScreen = false;
	private int m_selectedStageIndex = 0;
	/// <summary>
	/// Holds 10000 until SetLevel stores the zero-based index of the level within the selected
	/// stage.
	/// </summary>
	private int m_selectedLevelIndex = 10000;
	private Dictionary<string, object> selectedLevelDetail;

	private List<object> m_stageDetails;
	private SpecialEventType m_eventType;
	/// <summary>
	/// Initialize overwrites this from the specialEventInfoShownOnce PlayerPrefs flag.
	/// </summary>
	private bool isAutoOpen = true;
	
	// Timer related...

	private DateTime m_currentServerTime;
	
	private DateTime m_targetInDateTime;
	
	private TimeSpan m_remainingTime;
	
	/// <summary>
	/// Set by StartTimer and IsSpecialEventActive. TimerUpdate refreshes the countdown only while
	/// this is true, and clears it once the target time passes.
	/// </summary>
	private bool m_updateSpecialEventTimer;
	
	/// <summary>
	/// Becomes true once a server time is in PlayerPrefs. Until then, TimerUpdate does not count
	/// down and CheckIfTimerExpired reports false.
	/// </summary>
	private bool m_serverTimeRead;

	private int m_unlockedApplianceCount = 1;

	private int m_activeApplianceCount = 1;

	private bool m_isAssetBundleDownloading;

	private bool m_islevelMapLoadCompleted;

	private bool m_shouldShownSpanAnim;

	private bool m_isChefAnimationShow = false;

	#endregion

	#region Public Methods

	/// <summary>
	/// For returing the singleton Instance
	/// </summary>
	/// <returns>The instance.</returns>
	public static RYSpecialEventManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			GameObject lControllerObject = RYUtilityManagerController.GetController();

			// Instantiate the Special Event Manager...
			GameObject lAchievementManagerGameObject = new GameObject("RYSpecialEventManager");
			// The new component's GameObject is placed under the controller object in the
			// hierarchy.
			lAchievementManagerGameObject.transform.SetParent(lControllerObject.transform);
			mGlobalRef = lAchievementManagerGameObject.AddComponent<RYSpecialEventManager>();
			// Initialize runs once, right after the component is added, to seed the auto-open
			// flag.
			mGlobalRef.Initialize();
		}
		return mGlobalRef;
	}

	public void CacheStageDetail()
	{
		// Must run before SetLevel, which indexes into the cached stage list and relies on the
		// cached event type for the per-stage cap.
		m_stageDetails = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eStageDetails) as List<object>;
		m_eventType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
	}

	public void OnSpecialEventUIOpen()
	{
		// The event config is cached and the saved progress loaded before the screen flag is set.
		// Once the flag is set, LevelFailed takes the in-screen path.
		CacheStageDetail();
		RYUserConfigManager.SharedInstance().LoadSpecialEventUserDetail();
		isSpecialEventScreen = true;
		RYLocalyticsManager.SharedInstance().SetCustomDimenstionForSpecialEvent();
	}

	public void OnSpecialEventUIClose()
	{
		// Progress is saved before the event assets are unloaded and the screen flag is cleared.
		// The analytics dimension is refreshed after the flag changes.
		RYUserConfigManager.SharedInstance().SaveAndDeleteSpecialEventUserDetail();
		ClearAllData();
		isSpecialEventScreen = false;
		RYLocalyticsManager.SharedInstance().SetCustomDimenstionForSpecialEvent();

	}

	public bool HasSufficentEnergy()
	{
		// Stays false when the event config has no heart type. A normal heart checks the main
		// energy controller, and any other heart type checks the event's own energy controller.
		bool lFlag = false;
		object lHearttype = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType);
		if(lHearttype != null)
		{
			HeartType type = (HeartType)Convert.ToInt32(lHearttype);
			if(type == HeartType.eNormalHeart)
			{
				lFlag = RYEnergyController.SharedInstance().HasSufficientEnergy();
			}
			else
			{
				lFlag = RYSpecialEventEnergyController.SharedInstance().HasSufficientEnergy();
			}
		}
		return lFlag;
	}

	public void SetLevel(int levelInedx)
	{
		// Turns a one-based level number within the selected stage into a global level number:
		// 10000, plus the capped level counts of all earlier stages, plus the level number. For
		// example, with selected stage index 2, earlier stages of 7 and 9 levels and the default
		// event type (cap 7), choosing level 3 gives 10000 + 7 + 7 + 3 = 10017.
		if(STAGE_DETAILS != null && STAGE_DETAILS.Count > 0)
		{
			int lSelectedLevelIndex = 10000;

			List<object> levels = null;

			Dictionary<string,object> dict = null;

			int levelCount = 0;

			for(int index = 0; index < SELECTED_STAGE_INDEX; index++)
			{
				dict = STAGE_DETAILS[index] as Dictionary<string,object>;

				levels = dict["levels"] as List<object>; 

				levelCount = levels.Count;

				lSelectedLevelIndex += Mathf.Clamp(levelCount,0,MAX_LEVEL_COUNT_PER_STAGE);

			}

			lSelectedLevelIndex += levelInedx;

			// Stored zero-based, so level 1 maps to the first entry of the stage's levels list.
			SELECTED_LEVEL_INDEX = levelInedx - 1;

			levels = (STAGE_DETAILS[SELECTED_STAGE_INDEX] as Dictionary<string,object>)["levels"] as List<object>;

			SELECTED_LEVEL_DETAIL = levels[SELECTED_LEVEL_INDEX] as Dictionary<string,object>;

			RYGamePlayer.SharedInstance().CURRENT_LEVEL = lSelectedLevelIndex;

			GameEventManager.Instance.onInitializeObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);

		}
	}

	public void SetStage(int stageNumber)
	{
		// Walks down from the requested stage until the key of the stage before it is found in
		// user progress, or until it reaches 0. For example, requesting 3 when only stage index
		// 0's key is stored checks indexes 2, 1 and 0, then selects stage 1.
		if(stageNumber > 0)
		{
			//check if this stage is available or not
			string stageKey = RYSpecialEventDetailManager.SharedInstance().GetKeyForStage(stageNumber - 1);
			
			Dictionary<string,object> dict = RYUserConfigManager.SharedInstance().UserProgress;
			
			if(dict.ContainsKey(stageKey) == true)
			{
				SELECTED_STAGE_INDEX = stageNumber; 
			}
			else
			{
				SetStage(stageNumber - 1);
			}
		}
		else
		{
			SELECTED_STAGE_INDEX = stageNumber;
		}
	}


	public void RewardClaimed(bool status)
	{
		string stageKey = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
		string path = Application.persistentDataPath;

		Dictionary<string,object> userProgress = RYUserConfigManager.SharedInstance().UserProgress;
		
		// Records the current stage's key with the claim status only once, and an existing entry
		// is kept unchanged. The whole dictionary is then rewritten to the user details file.
		if(userProgress.ContainsKey(stageKey) == false)
		{
			userProgress.Add(stageKey,status);
		}
		
		byte[] bytes = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(userProgress));
		
		RYUtilities.SaveToFile("special_event_user_details", bytes,path,true);

		int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInAllStage();

		// The event counts as finished when the level progress count equals the total level count
		// across all stages. Otherwise either the time-over dialog or the next stage indicator is
		// shown.
		if(totalLevelCount == RYUserConfigManager.SharedInstance().LevelProgress.Count)
		{
			//show the event over dialog
			object lEventId = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID);
			
			RYUserConfigManager.SharedInstance().SpecialEventOverForID(lEventId.ToString(), status);
			
			RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.SpecialEventScreen).GetComponent<RYUIScreenSpecialEvent>().ShowDialogOnRewardClaim();


			// Only a successful claim advances the kitchen event achievement, by one over its
			// current progress.
			if(status == true)
			{
				int lIncreasedValue = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eComplete_Chefs_Kitchen_Event_x);
				lIncreasedValue ++;			
				RYAchievementManager.SharedInstance().AchievementCheckForChefsKitchenEvenComplete(lIncreasedValue);
			}
		}
		else if(CheckIfTimerExpired() == true)
		{
			//time over dialog
			RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.SpecialEventScreen).GetComponent<RYUIScreenSpecialEvent>().DisplayTimeCompletedForEvent();
		}
		else
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.NextStageIndicatorDialog,null);
			// Moving on to the next stage resets the failure counter.
			PlayerPrefs.SetInt("specialEventFailCount", 0);
		}
	}
	
	public void LevelFailed()
	{
		// Both branches do the same reset. On the event screen they use LevelProgress and the
		// selected stage field, and elsewhere they use SpecialEventLevelProgress and the stage
		// saved in PlayerPrefs. Any exception, including a null reset flag failing the bool cast,
		// is swallowed and leaves the state as far as it got.
		if(IS_SPECIAL_EVENT_SCREEN == true)
		{
			try
			{
				
				bool resetLevelOnFail = (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
				
				if(resetLevelOnFail == true)
				{
					PlayerPrefs.SetInt("specialEventIsFailed",1);
					int failCount = PlayerPrefs.GetInt("specialEventFailCount",0);
					failCount++;
					PlayerPrefs.SetInt("specialEventFailCount",failCount);
					// Failing also drops the unlocked appliance count back to 1.
					SharedInstance().UNLOCKED_APPLIANCE_COUNT = 1;
					if(SELECTED_STAGE_INDEX == 0)
					{
						// On the first stage, all level progress is cleared.
						RYUserConfigManager.SharedInstance().LevelProgress.Clear();
					}
					else
					{
						string key = "level_{0}";
						// Only entries beyond totalLevelCount are removed. Keys are "level_" plus
						// a global number from 10001 upward. For example, with totalLevelCount 7
						// and 10 progress entries, res is 3 and level_10008 to level_10010 are
						// removed.
						int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(SharedInstance().SELECTED_STAGE_INDEX);
						int res = RYUserConfigManager.SharedInstance().LevelProgress.Count - totalLevelCount;
						for(int i = 0; i < res; i++)
						{
							string levelKey = String.Format(key, (totalLevelCount+i+1+10000));
							
							if(RYUserConfigManager.SharedInstance().LevelProgress.ContainsKey(levelKey))
							{
								RYUserConfigManager.SharedInstance().LevelProgress.Remove(levelKey);
							}
						}
					}
					
					
					byte[] bytes = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().LevelProgress));
					
					RYUtilities.SaveToFile("special_event_level_progress", bytes,Application.persistentDataPath,true);
				}
			}
			catch
			{
				
			}
		}
		else
		{
			try
			{
				
				bool resetLevelOnFail = (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
				
				if(resetLevelOnFail == true)
				{
					PlayerPrefs.SetInt("specialEventIsFailed",1);
					int failCount = PlayerPrefs.GetInt("specialEventFailCount",0);
					failCount++;
					PlayerPrefs.SetInt("specialEventFailCount",failCount);
					// Reads the stage that the SELECTED_STAGE_INDEX setter saved in PlayerPrefs.
					if(PlayerPrefs.GetInt("specialEventSelectedStage", 0) == 0)
					{
						RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Clear();
					}
					else
					{
						string key = "level_{0}";
						int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(PlayerPrefs.GetInt("specialEventSelectedStage"));
						int res = RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Count - totalLevelCount;
						for(int i = 0; i < res; i++)
						{
							string levelKey = String.Format(key, (totalLevelCount+i+1+10000));
							
							if(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.ContainsKey(levelKey))
							{
								RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Remove(levelKey);
							}
						}
					}

					byte[] bytes = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress));
					
					RYUtilities.SaveToFile("special_event_level_progress", bytes,Application.persistentDataPath,true);
				}
			}
			catch
			{
				
			}
		}
	}
	
	public void LevelFailedTryAgain()
	{
		if(IS_SPECIAL_EVENT_SCREEN == true)
		{
			// Only on the event screen, and only when the config resets levels on failure, does
			// play restart from level 1 of the selected stage.
			bool resetLevelOnFail = (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
			
			if(resetLevelOnFail == true)
			{
				SetLevel(1);
			}
		}
		

	}
	
	public bool EventOver()
	{
		// A missing event ID counts as over; otherwise the user config's record for that ID
		// decides.
		bool lFlag = true;
		
		object lEventId = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID);
		
		if(lEventId != null)
		{
			string lEventIdString = lEventId.ToString();
			return RYUserConfigManager.SharedInstance().IsSpecialEventOverForID(lEventIdString);
		}
		
		return lFlag;
	}
	
	#endregion

	#region Private Methods

	private void Initialize()
	{
		// Auto-open stays on until the info screen has been flagged as shown once.
		if(PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 0)
		{
			isAutoOpen = true;
		}
		else
		{
			isAutoOpen = false;
		}

		m_isChefAnimationShow = false;
	}

	private bool IsEventTimeOver()
	{
		// Returns true when no server time is stored or reading it throws, and the exception is
		// swallowed. Once the target is reached, the timer is always marked stopped. The event is
		// wiped only if the timer was running and the info flag is still 0.
		bool lFlag = true;
		
		try
		{
			if(PlayerPrefs.HasKey("current_time_new"))
			{
				// current_time_new holds DateTime ticks as a string.
				DateTime lCurrentRYTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
				
				DateTime lCurrentTIme = lCurrentRYTime;
				
				long targetTime = RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent();
				
				DateTime endTime = new DateTime(targetTime);
								
				TimeSpan difference = endTime.Subtract(lCurrentTIme);
				
				if(difference.Ticks <= 0)
				{
					if(PlayerPrefs.GetInt("SpecialEventTimer", 0) == 1 && PlayerPrefs.GetInt("specialEventInfoShownOnce") == 0)
					{
						DeleteSpecialEvent();
					}
					
					PlayerPrefs.SetInt("SpecialEventTimer", 0);
					
					lFlag = true;
				}
				else
				{
					lFlag = false;
				}
			}
		}
		catch
		{
			
		}
		
		return lFlag;
	}

	public void ResetValues()
	{
	}

	public void DeleteSpecialEvent()
	{
		// Resets the event flags, empties both progress dictionaries, marks the event ID as not
		// over and writes the emptied dictionaries to their files. It then turns off the level map
		// indicator. A failure at any step silently skips the remaining steps.
		try
		{
			PlayerPrefs.DeleteKey("specialEventInfoShownOnce");
			PlayerPrefs.SetInt("SpecialEventTimer",0);
			PlayerPrefs.SetInt("specialEventAutoPopUpShownOnce",0);
			
			RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Clear();
			
			RYUserConfigManager.SharedInstance().LoadSpecialEventUserDetail();
			
			RYUserConfigManager.SharedInstance().SpecialEventUserProgress.Clear();
			
			RYUserConfigManager.SharedInstance().SpecialEventOverForID(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID).ToString(),false);
			
			byte[] bytes = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress));
			
			RYUtilities.SaveToFile("special_event_level_progress", bytes,Application.persistentDataPath,true);
			
			bytes = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventUserProgress));
			
			RYUtilities.SaveToFile("special_event_user_details", bytes,Application.persistentDataPath,true);

			Almevia.UserInterface.RYUserInterface lBase = (Almevia.UserInterface.RYUserInterface) RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap);

			if(lBase != null)
			{
				try
				{
					lBase.GetComponent<RYLevelMapScreen>().SetOffSpecialEventIndicator();
				}
				catch 
				{
				}
			}
		}
		catch
		{
			
		}
	}
	
	public void DeleteSpecialEventProgress()
	{
	}
	
	public void ClearAllData()
	{
		RYCellDisplayManager.SharedInstance().UnloadSpecialEventAssets();
	}

	public void StartTimer()
	{
		// The target time is set only on the first start, while SpecialEventTimer is 0. Later
		// calls only resume the countdown updates.
		if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 0)
		{
			PlayerPrefs.SetInt("SpecialEventTimer", 1);
			SetTargetTimeForSpecialEvent();
		}

		m_updateSpecialEventTimer = true;
	}

	public void SetTargetTimeForSpecialEvent()
	{
		// The target is the stored server time plus the configured duration in minutes, so 1440
		// minutes puts it one day later. Without a stored server time, the method requests one and
		// retries only on success, so a failed request leaves no target set.
		if(PlayerPrefs.HasKey("current_time_new"))
		{
            DateTime lCurrentRYTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
	
			DateTime lCurrentTIme = lCurrentRYTime;
			
			int durations_minutes = RYConfigManager.SharedInstance().getSpecialEventTimerDurations();
			
			TimeSpan lDurations = new TimeSpan(0, durations_minutes, 0);
			
			DateTime lTargetTime = lCurrentTIme + lDurations;
			
			RYUserConfigManager.SharedInstance().SetTargetTimeForSpecialEvent(lTargetTime.Ticks);
		}
		else
		{
			RYUtilityManagerController.getServerTime((resp) => {
				if(resp == eResponseStatus.Success)
				{
					SetTargetTimeForSpecialEvent();
				}
			});

		}
	}

	/// <summary>
	/// Called repeatedly. The first call after a server time appears only sets m_serverTimeRead,
	/// and counting starts on the next call. While time remains, two formatted countdown strings
	/// are pushed. Once time runs out, the completion event is raised, the event is deleted unless
	/// the auto popup flag is set, and updates stop.
	/// </summary>
	public void TimerUpdate()
	{
		if(PlayerPrefs.HasKey("current_time_new") && m_updateSpecialEventTimer && m_serverTimeRead)
		{
			m_currentServerTime = (DateTime)new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			
			m_targetInDateTime = (DateTime)new DateTime((long)RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
			
			m_remainingTime = m_targetInDateTime.Subtract(m_currentServerTime);
			
			if(m_remainingTime.TotalSeconds > 0)
			{
				GameEventManager.Instance.OnSpecialEventTimerText(RYUtilities.timeDisplaySpecialEvent(m_remainingTime));

				GameEventManager.Instance.OnSpecialEventTimerTextWithDHM(RYUtilities.timeDisplayWithDHMS(m_remainingTime, true));
			}
			else
			{
				GameEventManager.Instance.OnEventCompletedForSpecialEventTimer();

				if(PlayerPrefs.GetInt("specialEventAutoPopUpShownOnce", 0) == 0)
				{
					SharedInstance().DeleteSpecialEvent();
				}

				m_updateSpecialEventTimer = false;
			}
		}
		else if(!m_serverTimeRead && PlayerPrefs.HasKey("current_time_new"))
			{
				m_serverTimeRead = true;
			}
	}

	public bool CheckIfTimerExpired()
	{
		bool lFlag = false;

		if(PlayerPrefs.HasKey("current_time_new") && m_serverTimeRead)
		{
			m_currentServerTime = (DateTime)new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			
			m_targetInDateTime = (DateTime)new DateTime((long)RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
			
			m_remainingTime = m_targetInDateTime.Subtract(m_currentServerTime);
			
			if(m_remainingTime.TotalSeconds > 0)
			{
				lFlag = false;
			}
			else
			{	
				lFlag = true;
			}
		}
		else
		{
			lFlag = false;
		}

		return lFlag;
	}

	/// <summary>
	/// Stops timer updates first and re-enables them only when a running timer has not passed its
	/// target. While the timer runs, the feature condition always passes because it includes the
	/// timer flag itself. While the timer is stopped, the event opens once the completed level
	/// count plus one reaches the configured unlock level and the feature is enabled or the info
	/// was shown. For example, with unlock level 8, seven completed levels qualify.
	/// </summary>
	public bool IsSpecialEventActive()
	{
		bool lFlag = false;

		m_updateSpecialEventTimer = false;
		
		if(PlayerPrefs.HasKey("current_time_new"))
		{	
			m_serverTimeRead = true;

			if(PlayerPrefs.GetInt("SpecialEventTimer", 0) == 1)
			{
				bool isFeatureEnabled = System.Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired());
				
				if(isFeatureEnabled == true || PlayerPrefs.GetInt("specialEventInfoShownOnce",0) == 1 || PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
				{
					if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
					{
						//if time is over then take action for resetting the timer....
						if(!IsEventTimeOver())
						{
							lFlag = true;
							m_updateSpecialEventTimer = true;
						}
					}
					else
					{
						lFlag = true;
					}
				}
			}
			else
		    {
				int levelToUnlockSpecialEvent = System.Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
				
				if(RYUserConfigManager.SharedInstance().LevelProgress.Count+1 >= levelToUnlockSpecialEvent)
				{
					bool isFeatureEnabled = System.Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired());
					
					if(isFeatureEnabled == true || PlayerPrefs.GetInt("specialEventInfoShownOnce",0) == 1)
					{
						if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
						{
							//if time is over then take action for resetting the timer....
							if(!IsEventTimeOver())
							{
								lFlag = true;
								m_updateSpecialEventTimer = true;
							}
						}
						else
						{
							lFlag = true;
						}
					}
				}
			}
		}

		return lFlag;
	}

	public bool ShowSpecialEventIndicator()
	{
		bool lFlag = false;

		if(PlayerPrefs.HasKey("current_time_new"))
		{
			int lCurrentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;

			// The teaser shows only while the event is still locked. The feature must be enabled,
			// at least 7 levels complete, the timer not started, the unlock level not reached, and
			// the configured end date still ahead of the server time.
			if(RYConfigManager.SharedInstance().IsSpecialEventFeatureEnabled() == true && lCurrentLevel >= 7 && PlayerPrefs.GetInt("SpecialEventTimer",0) == 0)
			{	
				int levelToUnlockSpecialEvent = System.Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
				
				if(lCurrentLevel+1 < levelToUnlockSpecialEvent)
				{
					//check event expiry date
					DateTime lCurrentRYTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
					
					if(RYConfigManager.SharedInstance().GetSpecialEventEndDate().Subtract(lCurrentRYTime).Ticks > 0)
					{
						lFlag = true;
					}
					else
					{
						lFlag = false;
					}
				}
			}
		}

		return lFlag;
	}

	public bool CanShowHalloweenIndicator()
	{
		bool lFlag = false;
		
		if(PlayerPrefs.HasKey("current_time_new"))
		{
			int lCurrentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			// Also needs an event ID in the config that is not yet recorded as over.
			if(RYConfigManager.SharedInstance().IsHalloweenEventComingSoonEnabled() == true && lCurrentLevel >= RYConfigManager.SharedInstance().HalloweenEventComingSoonStartLevel()
			   && RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID) != null
			   && RYUserConfigManager.SharedInstance().IsSpecialEventOverForID(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID).ToString()) == false)
				lFlag = true;
		}
		
		return lFlag;
	}

	public bool IsEventNotStartedAndExipred()
	{
		// True when no server time is stored or the end date has passed. A started timer always
		// makes it false.
		bool lFlag = true;
		
		if(PlayerPrefs.HasKey("current_time_new"))
		{
			DateTime lCurrentRYTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			if(RYConfigManager.SharedInstance().GetSpecialEventEndDate().Subtract(lCurrentRYTime).Ticks  > 0)
			{
				lFlag = false;
			}
		}
		
		if(PlayerPrefs.GetInt("SpecialEventTimer", 0) == 1)
		{
			lFlag = false;
		}

		return lFlag;
	}

	#endregion

}
