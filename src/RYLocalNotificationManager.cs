/*
 * Schedules and cancels Android local notifications for the game through one MonoBehaviour that
 * wraps AndroidLocalNotificationPlugin. Notification kinds are sorted into green, yellow and blue
 * lists, and ScheduleLocalNotification runs their schedulers in that order. Green schedulers that
 * decide a notification is due set a shared flag and raise a shared latest-fire time, and
 * GetPriorityBasedDelay uses both to push later yellow and blue notifications back by configured
 * minute offsets. On resume, shown notifications are cleared and every scheduled ID is cancelled,
 * including config-driven rewarded, journal and achievement IDs. Each scheduler works out a delay
 * in seconds and hands it to ScheduleAndroidLocalNotification.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using ZaldaLia.AndroidLocalNotification;

/// <summary>
/// Singleton component. SharedInstance builds it on demand, and Awake points the static reference
/// at whichever instance woke most recently.
/// </summary>
public class RYLocalNotificationManager : MonoBehaviour
{
	/// <summary>
	/// Shared instance returned by SharedInstance; Awake assigns it, and SharedInstance assigns it
	/// again after AddComponent.
	/// </summary>
	private static RYLocalNotificationManager s_globalRef;

	/// <summary>
	/// Plugin handle fetched in Awake. Unity runs Awake before OnEnable on the same object, so the
	/// event subscription in OnEnable finds it set.
	/// </summary>
	AndroidLocalNotificationPlugin mLocalNotificationPlugin = null;

	
	/// <summary>
	/// Offset in minutes, read from config once in Awake; GetPriorityBasedDelay multiplies it by 60
	/// to get seconds.
	/// </summary>
	float mYellowMidPriorityNotificationDelayOffset = 0.0f;
	/// <summary>
	/// Offset in minutes for blue-listed notifications, also read once in Awake and converted to
	/// seconds in GetPriorityBasedDelay.
	/// </summary>
	float mBlueLowPriorityNotificationDelayOffset = 0.0f;
	/// <summary>
	/// Reset at the start of each priority pass. Schedulers set it as soon as they decide a
	/// notification is due, even when the later more-than-5-seconds test then skips the actual
	/// scheduling.
	/// </summary>
	bool mHasScheduledMandatoryNotifications = false;
	/// <summary>
	/// Largest delay in seconds recorded during the current pass.
	/// UpdateLastMandatoryNotificationTime only ever raises it, and
	/// ScheduleLocalNotificationByPriority resets it to 0.
	/// </summary>
	long mLastMandatoryNotificationDelayTime = 0;

	/// <summary>
	/// The singleton and plugin are set first, so the clear and launch check that follow can use
	/// them. The priority offsets are loaded last.
	/// </summary>
	void Awake()
	{
		s_globalRef = this;
		mLocalNotificationPlugin = AndroidLocalNotificationPlugin.SharedInstance();
		// Removes notifications still sitting in the tray when the component starts; scheduled
		// ones are left alone here.
		ClearAllLocalNotifications ("RYLocalNotificationManager : Awake");
		CheckForLaunchNotification ();

		mYellowMidPriorityNotificationDelayOffset = RYConfigManager.SharedInstance().GetTimeOffsetForYellowLabeledNotifications ();
		mBlueLowPriorityNotificationDelayOffset = RYConfigManager.SharedInstance().GetTimeOffsetForBlueLabeledNotifications ();
	}

	/// <summary>
	/// Each member's value is the numeric ID given to the plugin. Enum.GetValues yields only the
	/// defined values, so CancelAllNotification never cancels 7, 9, 11 or 16 from this list. The
	/// daily-login schedulers pass 26 and 27 as literals.
	/// </summary>
	public enum AndroidLocalNotification{
		eLocalNotificationEnergyFill = 1,
		eLocalNotificationRetentionDay1 = 2,
		eLocalNotificationRetentionDay2 = 3,
		eLocalNotificationRetentionDay3 = 4,
		eLocalNotificationAfterShower = 5,
		eLocalNotificationAfterFirstHeartFill = 6,
		eLocalNotificationOfferStarterPackExpire50 = 8,
		eLocalNotificationOfferStarterPackExpire25 = 10,
		eLocalNotificationTimerGift = 12,
		eLocalNotificationForSpecialEventForRemainingsNHoursDisplay = 13,
		eLocalNotificationForSpecialEventHeart = 14,
		eLocalNotificationAfterFirstHeartFillForSpecialEvent = 15,
		eLocalNotificationForLevelInCompleteReminder = 17,
		eLocalNotificationForRewardedNotif = 18,
		eLocalNotificationForJournalNotification = 19,
		eLocalNotificationForAchievementNotif = 20,
		eLocalNotificationForSubFreeTrialExpire = 21,
		eLocalNotificationForSubDurationExpire = 22,
		eLocalNotificationForSubRenew = 23,
		eLocalNotificationForSpecialOfferLastNhours = 24,
		eLocalNotificationForSpecialEventEndLast25 = 25,
		eLocalNotificationForDailyLoginBonus = 26,
		eLocalNotificationForDailyLoginForZHours = 27,

	}


	/// <summary>
	/// Scheduled first in a pass, so their delays can set the flag and the latest-fire time before
	/// the blue delays are worked out. The order within the list is the order of
	/// TriggerNotificationById calls.
	/// </summary>
	List<AndroidLocalNotification> mGreenLabeledLocalNotifications = new List<AndroidLocalNotification> ()
	{
		{AndroidLocalNotification.eLocalNotificationEnergyFill},
		{AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill},	
		{AndroidLocalNotification.eLocalNotificationForSubFreeTrialExpire},	
		{AndroidLocalNotification.eLocalNotificationForSubDurationExpire},	
		{AndroidLocalNotification.eLocalNotificationForSubRenew},
		{AndroidLocalNotification.eLocalNotificationForRewardedNotif},
		{AndroidLocalNotification.eLocalNotificationForAchievementNotif},
		{AndroidLocalNotification.eLocalNotificationForSpecialEventHeart},
		{AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50},
		{AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25},
		{AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours},
		{AndroidLocalNotification.eLocalNotificationForSpecialEventForRemainingsNHoursDisplay},
		{AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25},
		{AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent},
		{AndroidLocalNotification.eLocalNotificationForDailyLoginBonus},
	};

	/// <summary>
	/// This list is empty, so the yellow branch in GetPriorityBasedDelay matches nothing and the
	/// yellow loop schedules nothing.
	/// </summary>
	List<AndroidLocalNotification> mYellowLabeledLocalNotifications = new List<AndroidLocalNotification>()
	{
	};

	/// <summary>
	/// Only the Day1 retention entry has a case in TriggerNotificationById, and that case schedules
	/// all three days. The Day2 and Day3 entries match no case and do nothing.
	/// </summary>
	List<AndroidLocalNotification> mBlueLabeledLocalNotifications = new List<AndroidLocalNotification> ()
	{		
		{AndroidLocalNotification.eLocalNotificationRetentionDay1},
		{AndroidLocalNotification.eLocalNotificationRetentionDay2},
		{AndroidLocalNotification.eLocalNotificationRetentionDay3},
		{AndroidLocalNotification.eLocalNotificationAfterShower},
		{AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder},
		{AndroidLocalNotification.eLocalNotificationForJournalNotification},
		{AndroidLocalNotification.eLocalNotificationTimerGift},		

	};

	/// <summary>
	/// Native functions bound from the player binary itself through the "__Internal" library name;
	/// both are keyed by a string.
	/// </summary>
	[DllImport ("__Internal", EntryPoint="_getIntUserDefaultValue")] private static extern int _getIntUserDefaultValue(string key);
	[DllImport ("__Internal", EntryPoint="_setIntUserDefaultValue")] private static extern void _setIntUserDefaultValue(string key, int value);

	/// <summary>
	/// Removing the handler before adding it keeps the handler from being attached twice when the
	/// component is disabled and enabled again.
	/// </summary>
	void OnEnable ()
	{
		mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
		mLocalNotificationPlugin.OnGameLaunchedByNotification += OnGameLaunchedByNotification;
	}

	/// <summary>
	/// Detaches from the plugin event so a disabled component receives no launch callbacks.
	/// </summary>
	void OnDisable ()
	{
		mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
	}

	/// <summary>
	/// Non-positive IDs are ignored. A positive ID is stored on the extra-data holder and reported
	/// to analytics as a launch by notification.
	/// </summary>
	public void OnGameLaunchedByNotification (int inNotificationID)
	{
		if (inNotificationID <= 0) {
			return;
		}
		RYRemyExtraDataHolderManager.SharedInstance ().GAME_LAUNCH_NOTIFICATION_ID = inNotificationID;
		RYAnalyticsEventManager.SharedInstance ().TriggerLaunchByNotification (inNotificationID);
	}	

	/// <summary>
	/// Builds the instance lazily on a new GameObject parented under the utility controller's
	/// transform. AddComponent normally runs Awake at once, which also assigns s_globalRef, and the
	/// assignment after it keeps the same object.
	/// </summary>
	public static RYLocalNotificationManager SharedInstance()
	{
		if (null == s_globalRef) {
			GameObject Utilitycontroller = RYUtilityManagerController.GetController ();
			GameObject lNewObj = new GameObject ("RYLocalNotificationManager");
			lNewObj.transform.SetParent(Utilitycontroller.transform);
			s_globalRef = lNewObj.AddComponent<RYLocalNotificationManager>();
		}
		return s_globalRef;
	}

	/// <summary>
	/// Does nothing on pause. On resume it checks the launch, clears shown notifications, cancels
	/// every scheduled ID, and only then credits the reward-notification gift.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			return;
		}
		CheckForLaunchNotification ();
		// Clears tray notifications before the scheduled ones are cancelled on the next line.
		ClearAllLocalNotifications ("RYLocalNotificationManager : OnApplicationPause");
		CancelAllNotification ("RYLocalNotificationManager :OnApplicationPause ");
		// Runs after all cancellations, with true as its argument.
		RYRemyExtraDataHolderManager.SharedInstance ().CreditGiftThroungRewardNotif(true);
	}
		
	/// <summary>
	/// Dismisses notifications already shown through the plugin. Pending schedules stay in place;
	/// CancelAllNotification removes those.
	/// </summary>
	public void ClearAllLocalNotifications(string location)
	{
        mLocalNotificationPlugin.CancelAllShownNotification();
	}

	/// <summary>
	/// Cancels every enum ID first, then the config-driven IDs for rewarded, journal and
	/// achievement notifications, because those IDs come from data and not from the enum.
	/// </summary>
	public void CancelAllNotification(string location)
	{
		// Each boxed enum value is unboxed to int in the foreach, giving the raw notification ID.
		foreach (int lAndroidID in Enum.GetValues(typeof(AndroidLocalNotification)))
		{
			CancelNotification (lAndroidID);
		}

		// Reads the day that the rewarded scheduler stored, which is the day it scheduled for, so
		// the same list of IDs is looked up here. The value is 0 if nothing was ever stored.
		int lSavedRewardedDay = PlayerPrefs.GetInt("Analytics_reward_LN_Day",0);
		// The null and empty checks below let a day with no configured rewarded notifications fall
		// through without cancelling anything.
		List<LocalNotificationDataGeneric> lLocalNotificationsRewarded = RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(lSavedRewardedDay);
		if (lLocalNotificationsRewarded!=null && lLocalNotificationsRewarded.Count>0) {
			for (int i = 0; i < lLocalNotificationsRewarded.Count; i++) {
				CancelNotification (lLocalNotificationsRewarded [i].m_notifId);
			}
		}

		// The journal list is fetched for the current JOURNAL_DAY, the same key the journal
		// scheduler uses.
		int lCurrentDayCount = RYJournalManager.SharedInstance().JOURNAL_DAY;
		List<LocalNotificationDataGeneric> lLocalNotifications = RYLocalNotificationDetails.SharedInstance().GetDataJournalDataFor(lCurrentDayCount);
		if (lLocalNotifications!=null && lLocalNotifications.Count>0) {
			for (int i = 0; i < lLocalNotifications.Count; i++) {
				CancelNotification (lLocalNotifications [i].m_notifId);
			}
		}

		// The achievement list does not depend on the day, so the same IDs are cancelled each
		// time.
		List<LocalNotificationDataGeneric> lLocalNotificationsAchievement = RYLocalNotificationDetails.SharedInstance().GetDataAchievementData();
		if (lLocalNotificationsAchievement!=null && lLocalNotificationsAchievement.Count>0) {
			for (int i = 0; i < lLocalNotificationsAchievement.Count; i++) {
				CancelNotification (lLocalNotificationsAchievement [i].m_notifId);
			}
		}

	}

	/// <summary>
	/// Returns an extra delay in seconds for a notification kind. Green kinds get 0. Blue kinds get
	/// their offset only when a mandatory notification was scheduled earlier in the pass. Kinds in
	/// no list also get 0. The lists are checked in order, so the first list containing the kind
	/// wins.
	/// </summary>
	long GetPriorityBasedDelay(AndroidLocalNotification inType ){

		long lDelay = 0;
		if (mGreenLabeledLocalNotifications.Contains (inType)) {
			
		} else if (mYellowLabeledLocalNotifications.Contains (inType)) {
			// Example: a yellow offset of 15 minutes, the flag set, and a latest mandatory time of
			// 3600 s give 900 + 3600 = 4500 s. The latest time is added even when the flag is
			// false.
			lDelay = (mHasScheduledMandatoryNotifications == false) ? 0 : (long)(mYellowMidPriorityNotificationDelayOffset * 60);
			lDelay += mLastMandatoryNotificationDelayTime;
			
		} else if (mBlueLabeledLocalNotifications.Contains (inType)) {
			// Unlike yellow, blue does not add the latest mandatory time. A 30-minute offset with
			// the flag set gives 1800 s, and 0 when the flag is false.
			lDelay = (mHasScheduledMandatoryNotifications == false) ? 0 : (long)(mBlueLowPriorityNotificationDelayOffset * 60);
		}
		return lDelay;
	}

	/// <summary>
	/// The flag and latest time are reset before any scheduler runs, so values from an earlier pass
	/// cannot leak into this one. Green runs before yellow and blue because their delays read the
	/// state that green leaves behind.
	/// </summary>
	void ScheduleLocalNotificationByPriority(){
		mHasScheduledMandatoryNotifications = false;
		// Clears shown notifications before new ones are scheduled.
		ClearAllLocalNotifications ("Befor scedule");
		mLastMandatoryNotificationDelayTime = 0;
		int i = 0;
		for (i = 0; i < mGreenLabeledLocalNotifications.Count; i++) {
			TriggerNotificationById (mGreenLabeledLocalNotifications[i]);
		}
		for (i = 0; i < mYellowLabeledLocalNotifications.Count; i++) {
			TriggerNotificationById (mYellowLabeledLocalNotifications[i]);
		}
		for (i = 0; i < mBlueLabeledLocalNotifications.Count; i++) {
			TriggerNotificationById (mBlueLabeledLocalNotifications [i]);
		}
	}

	/// <summary>
	/// Keeps the maximum. With 1200 held and 900 passed in, the value stays 1200; with 3600 passed
	/// in, it becomes 3600.
	/// </summary>
	void UpdateLastMandatoryNotificationTime(long inTime){
		if (mLastMandatoryNotificationDelayTime < inTime) {
			mLastMandatoryNotificationDelayTime = inTime;
		}
	}



	/// <summary>
	/// Maps a list entry to its scheduler. Entries with no case, or an empty case, schedule
	/// nothing.
	/// </summary>
	void TriggerNotificationById(AndroidLocalNotification inID){
		switch (inID) {
		case AndroidLocalNotification.eLocalNotificationEnergyFill:
			{				
				ScheduleLocalNotificationForEnergy ();
			}
			break;
		case AndroidLocalNotification.eLocalNotificationRetentionDay1:
			{				
				ScheduleLocalNotificationForRetention ();
			}
			break;
		case AndroidLocalNotification.eLocalNotificationAfterShower:
			{				
				ScheduleLocalNotificationAfterMin ();
			}
			break;
		case AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill:
			{
				ScheduleLocalNotificationForFirstFillEnergy ();
			}
			break;
		case AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50:
			{
			}
			break;
		case AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25:
			{
			}
			break;

		case AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder:
			{
				SceduleLocalNotificationForLevelInCompleteReminder ();				
			}
			break;


		// No notification is scheduled for this entry here.
		case AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent:
			{
			}
			break;
		// One entry drives two schedulers, and only while the special event timer runs. The
		// N-hours-display entry in the green list has no case of its own, so it is scheduled only
		// through this one.
		case AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25:
			{
				if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
				{
					ScheduleLocalNotificationForSpecialEventsForRemainingsLastNHours();
					ScheduleLocalNotificationForSpecialEventsLast25 ();
				}
			}
			break;
		// The scheduler catches its own exceptions, so a failure there does not stop the remaining
		// entries in the pass.
		case AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours:
			{
				ScheduleLocalNotificationForSpecialOfferPackLastNHour ();
			}
			break;
		
		// The renew entry covers all three subscription IDs (21, 22, 23). The free-trial and
		// duration-expiry entries in the green list have no case.
		case AndroidLocalNotification.eLocalNotificationForSubRenew:
			{
				ScheduleSubscriptionNotification ();
			}
			break;

		case AndroidLocalNotification.eLocalNotificationForAchievementNotif:
			{
				ScheduleLocalNotificationForAchievementNotif ();				
			}
			break;
		case AndroidLocalNotification.eLocalNotificationForJournalNotification:
			{
				ScheduleLocalNotificationForJournalNotif (); 
			}
			break;
		case AndroidLocalNotification.eLocalNotificationForRewardedNotif:
			{
				ScheduleLocalNotificationForRewardedNotif ();				
			}
			break;
		// Gift-box scheduling is handed to the gift manager and is not computed in this class.
		case AndroidLocalNotification.eLocalNotificationTimerGift:
			{
				RYGiftManager.SharedInstance ().ScheduleLocalNotificationForGiftBox ();
			}
			break;
		// Calls the hours-before-midnight variant of the daily-login scheduler.
		case AndroidLocalNotification.eLocalNotificationForDailyLoginBonus:
			{
				ScheduleLocalNotificationForDailyLoginBonusNew ();
			}
			break;
		}
	}

	/// <summary>
	/// Gated on a stored session-end time, level progress and days since install. It schedules ID
	/// 26 for the next midnight after the stored time of day. Example: a stored time of 22:30 gives
	/// 24h minus 22:30, which is 1h30, or 5400 s, counted from when the plugin receives it.
	/// </summary>
	void ScheduleLocalNotificationForDailyLoginBonus()
	{
		if (PlayerPrefs.HasKey ("current_time_new")) {			
			// Level gate, with progress counted one ahead. Example: 9 progress entries and a
			// configured level of 10 give 10 >= 10, which passes.
			if (RYUserConfigManager.SharedInstance ().LevelProgress.Count +1 >= RYDailyLoginConfig.SharedInstance ().GetLevelNumber ()) {
				// The preference holds a tick count as a string. Convert.ToInt64 throws on text
				// that is not numeric.
				DateTime lSessionEndTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
				bool canConvert = false;
				// When the out flag comes back false, the install time is not usable and the
				// method stops.
				DateTime lInstallTime = RYUserConfigManager.SharedInstance().GetInstallTime (out canConvert);
				if (canConvert == false) {
					return;
				}
				TimeSpan lDiffTime = lSessionEndTime - lInstallTime;
				int numberOfDaysAfterInstall = RYDailyLoginConfig.SharedInstance ().GetNumberOfDaysAfterInstall ();
				// TimeSpan.Days counts whole days only, so 2 days and 23 hours count as 2.
				if (lDiffTime.Days < numberOfDaysAfterInstall) {
					return;
				}
				string localNotifTitle = RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notification_header");
				int lIndex = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex ();
				string localNotifMessage = string.Empty;
				// Index 5 uses the day-7 text, which takes no format argument.
				if (lIndex == 5) {
					localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notification_msg_day7"));
				} else {
					// Random.Range with int arguments excludes the upper bound, so this picks 1, 2
					// or 3 to choose among three message keys.
					int lRandomIndex = UnityEngine.Random.Range (1, 4);
					// The index plus 2 is inserted into the message text.
					localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notification_msg" + lRandomIndex), lIndex + 2);
				}
				TimeSpan lTimeFromSessionEndTime = System.TimeSpan.FromDays(1) - lSessionEndTime.TimeOfDay;
				double lSeconds = lTimeFromSessionEndTime.TotalSeconds;
				ScheduleAndroidLocalNotification (26, (long)(lSeconds), localNotifTitle, localNotifMessage);
			}
		}
	}
	/// <summary>
	/// Applies the same gates as the older variant, then schedules up to two notifications at
	/// configured hour counts before the coming midnight. Index 2 and up can get ID 26 and ID 27.
	/// Lower indices get only the x-hour notice as ID 26.
	/// </summary>
	public void ScheduleLocalNotificationForDailyLoginBonusNew()
	{
		if (PlayerPrefs.HasKey ("current_time_new")) {			
			if (RYUserConfigManager.SharedInstance ().LevelProgress.Count +1 >= RYDailyLoginConfig.SharedInstance ().GetLevelNumber ()) {
				DateTime lSessionEndTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
				bool canConvert = false;
				DateTime lInstallTime = RYUserConfigManager.SharedInstance().GetInstallTime (out canConvert);
				if (canConvert == false) {
					return;
				}
				TimeSpan lDiffTime = lSessionEndTime - lInstallTime;
				int numberOfDaysAfterInstall = RYDailyLoginConfig.SharedInstance ().GetNumberOfDaysAfterInstall ();
				if (lDiffTime.Days < numberOfDaysAfterInstall) {
					return;
				}

				string localNotifTitle = RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notification_header");
				int lIndex = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex ();
				string localNotifMessage = string.Empty;

				// Hour counts come from the generic notification config. A value of 0 or less
				// turns that notice off, as the checks below show.
				int lBefor_x_Hour = RYLocalNotificationDetails.SharedInstance().GetIntDataFromGenericNotificationForKey("dly_log_notifi_befor_x_hour");
				int lBefor_y_Hour = RYLocalNotificationDetails.SharedInstance().GetIntDataFromGenericNotificationForKey("dly_log_notifi_befor_y_hour");
				int lBefor_z_Hour = RYLocalNotificationDetails.SharedInstance().GetIntDataFromGenericNotificationForKey("dly_log_notifi_befor_z_hour");

				// The stored session-end time is replaced with the current time. The stored value
				// was used only for the install-age check, and midnight is now measured from the
				// moment of scheduling.
				lSessionEndTime = DateTime.Now;
				TimeSpan lTimeFromSessionEndTime = System.TimeSpan.FromDays (1) - lSessionEndTime.TimeOfDay;
				// The configured hour count is subtracted from the time until midnight. With x = 2
				// at 21:00, the result is 10800 - 7200 = 3600 seconds.
				TimeSpan lTimeFromSessionEndTime_x_BeforeMidNite = lTimeFromSessionEndTime.Subtract (new TimeSpan (lBefor_x_Hour, 0, 0));
				TimeSpan lTimeFromSessionEndTime_y_BeforeMidNite = lTimeFromSessionEndTime.Subtract (new TimeSpan (lBefor_y_Hour, 0, 0));
				TimeSpan lTimeFromSessionEndTime_z_BeforeMidNite = lTimeFromSessionEndTime.Subtract (new TimeSpan (lBefor_z_Hour, 0, 0));
				// −1 marks a notice that is turned off. A positive hour count can still give a
				// negative value: at 23:00 with y = 2, 3600 − 7200 = −3600 s, which the > 0 tests
				// below skip.
				double lSeconds_x_Hour = lBefor_x_Hour <= 0 ? -1.0 : lTimeFromSessionEndTime_x_BeforeMidNite.TotalSeconds;
				double lSeconds_y_Hour = lBefor_y_Hour <= 0 ? -1.0 : lTimeFromSessionEndTime_y_BeforeMidNite.TotalSeconds;
				double lSeconds_z_Hour = lBefor_z_Hour <= 0 ? -1.0 : lTimeFromSessionEndTime_z_BeforeMidNite.TotalSeconds;

				// Index 2 and above takes the y-hour or day-7 path plus the z-hour notice. Lower
				// indices take only the x-hour notice.
				if (lIndex >= 2) {
					if (lIndex == 5) {
						localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notification_msg_day7"));
						// The day-7 notice fires at midnight itself, using the full seconds until
						// midnight and no hour offset.
						ScheduleAndroidLocalNotification (26, (long)(lTimeFromSessionEndTime.TotalSeconds), localNotifTitle, localNotifMessage);
					} else {
						if (lSeconds_y_Hour > 0) {
							localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notifi_msg_y_hour"), lIndex + 2);
							ScheduleAndroidLocalNotification (26, (long)(lSeconds_y_Hour), localNotifTitle, localNotifMessage);
						}
					}

					// Uses ID 27, so this notice can sit alongside the ID 26 one scheduled above.
					if (lSeconds_z_Hour > 0) {						
						localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notifi_msg_z_hour"), lIndex + 2);
						ScheduleAndroidLocalNotification (27, (long)(lSeconds_z_Hour), localNotifTitle, localNotifMessage);
					}
				}else{
					// Example: at 18:00 with x = 3, 21600 − 10800 = 10800 s, so it fires at 21:00.
					if (lSeconds_x_Hour > 0) {
						localNotifMessage = string.Format (RYLocalizationManager.SharedInstance ().getLocalizedString ("dly_log_notifi_msg_x_hour"), lIndex + 2);
						ScheduleAndroidLocalNotification (26, (long)(lSeconds_x_Hour), localNotifTitle, localNotifMessage);
					}
				}
			}
		}
	}

	/// <summary>
	/// Public entry point for a full scheduling pass. It runs on Android, or on other platforms
	/// once the push prompt has been shown, and then only if the in-game notification setting is on
	/// (on by default).
	/// </summary>
	public void ScheduleLocalNotification()
	{
		if(PlayerPrefs.GetInt("push_alert_shown",0)==1 || Application.platform == RuntimePlatform.Android)
		{
			//Check if local notification is enable int setting.
			if(PlayerPrefs.GetInt("isEnableNotification",1)==1)
			{
				ScheduleLocalNotificationByPriority();
			}
		}
	}

	/// <summary>
	/// Adds the blue-priority delay to the caller's seconds before scheduling ID 12. Example: 600 s
	/// plus a 30-minute blue offset with the flag set gives 600 + 1800 = 2400 s.
	/// </summary>
	public void ScheduleLocalNoftificationForTimerGift(string header, string description, int totalSec)
	{		
		totalSec += (int)GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationTimerGift);
                
        // The two reads of DateTime.Now.Second cancel out, so this test passes when totalSec is
        // more than 5. The same pattern appears in the other schedulers.
        int scheduleWhen = DateTime.Now.Second + totalSec;
        if (scheduleWhen - DateTime.Now.Second > 5)
        {
	        RYUtilities.LogText("Remy: " + "ScheduleLocalNotificationForTimerScheduled " + totalSec / 60);
            // The title and message come from the caller and are passed through as given.
            ScheduleAndroidLocalNotification(12, totalSec, header, description);
		}
	}

    /// <summary>
    /// Schedules ID 1 for when energy is full again, but only while it is below the maximum. The
    /// flag and latest time are updated before the 5-second test, so a near-full refill still
    /// delays blue notifications.
    /// </summary>
    void ScheduleLocalNotificationForEnergy()
    {
        if (RYEnergyController.SharedInstance() != null)
        {		
						string lLocalNotifDescription = RYLocalizationManager.SharedInstance ().getLocalizedString ("energyfill_notification_description_android");
						string lLocalNotifHeader = RYLocalizationManager.SharedInstance ().getLocalizedString ("energyfill_notification_header_android");
						int lMaxEnergy = RYConfigManager.SharedInstance ().getMaxHeartsCount();
						int lCurrentEnergy = RYEnergyController.SharedInstance ().GetCurrentEnergy ();
						if (lCurrentEnergy < lMaxEnergy) {
							mHasScheduledMandatoryNotifications = true;
							// The remaining refill time in seconds is truncated to a long when
							// recorded and scheduled.
							double lTotalSec = RYEnergyController.SharedInstance ().GetRemainingTimeToFullEnergy();
							RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Initiated " + lTotalSec/60);
							UpdateLastMandatoryNotificationTime ((long)lTotalSec);
							int scheduleWhen = DateTime.Now.Second + (int) lTotalSec;
							if (scheduleWhen - DateTime.Now.Second > 5) {
								RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Scheduled " + lTotalSec/60);
								ScheduleAndroidLocalNotification (1, (long)lTotalSec, lLocalNotifHeader, lLocalNotifDescription);
							}
						}		
        }
    }
	/// <summary>
	/// Works out the day number since first launch and schedules each rewarded notification
	/// configured for the next day. It also stores that day so CancelAllNotification can look up
	/// the same IDs.
	/// </summary>
	void ScheduleLocalNotificationForRewardedNotif()
    {
		//Get the day number.
		long lPreviousLaunchTime ;
		try{
			// PlayerPrefs returns an empty string for a missing key, and Convert.ToInt64 throws on
			// it. The catch then uses the current time, which makes the day count 0.
			lPreviousLaunchTime = Convert.ToInt64 (PlayerPrefs.GetString ("Analytics_FirstLaunchDate"));
		}catch{
			lPreviousLaunchTime = DateTime.Now.Ticks;
			RYUtilities.LogText("Unity Reporting : " + "Remy : RyLocalNotificationManager : ScheduleLocalNotificationForRewardedNotif : " + "NullReferenceException");
		}

		// The stored value is decoded with FromBinary, the same encoding this method writes with
		// ToBinary for the previous launch date.
		DateTime lFirstLaunchDate = DateTime.FromBinary (lPreviousLaunchTime);
		DateTime lCurrentDate = DateTime.Now;
		TimeSpan lDiffFromFirstLaunch = lCurrentDate.Subtract (lFirstLaunchDate);
		// Convert.ToInt32 rounds a double to the nearest whole number, with ties going to the even
		// number. So 1.6 days gives 2, and 0.4 days gives 0.
		int lCurrentDay = System.Convert.ToInt32( lDiffFromFirstLaunch.TotalDays);

		// Asks for day+1; the saved day number below uses the same value.
		List<LocalNotificationDataGeneric> lLocalNotifications = RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(lCurrentDay+1);
		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForRewardedNotif);
		if (lLocalNotifications!=null && lLocalNotifications.Count > 0) {

			mHasScheduledMandatoryNotifications = true;
			for (int index = 0; index < lLocalNotifications.Count; index++) {					
				string lLocalNotifMessage = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[index].m_desc);
				string lLocalNotifTitle = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[index].m_title);				
				// Configured minutes are turned into seconds plus the green delay, which is 0.
				// Example: an m_scheduleDelay of 90 gives 5400 s.
				long lSeconds = (long) (lLocalNotifications[index].m_scheduleDelay * 60) + lPriorityBasedDelay;
				int lIDForNotif = lLocalNotifications[index].m_notifId;
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForRewardedNotif " + lSeconds/60);
				UpdateLastMandatoryNotificationTime ((long)lSeconds);
				int scheduleWhen = DateTime.Now.Second + (int) lSeconds;
				if (scheduleWhen - DateTime.Now.Second > 5) {	
					ScheduleAndroidLocalNotification(lIDForNotif, lSeconds,lLocalNotifTitle,lLocalNotifMessage);
				}



			} 
			// Both values are saved only when the day has at least one rewarded notification;
			// otherwise the earlier saved day stays.
			PlayerPrefs.SetString ("Analytics_previousLaunchDate", DateTime.Now.ToBinary ().ToString ());
			// CancelAllNotification reads this key to find the rewarded IDs it must cancel.
			PlayerPrefs.SetInt ("Analytics_reward_LN_Day", (lCurrentDay + 1));
		}
    }
	/// <summary>
	/// Blue-priority journal notices for the current journal day. It neither sets the flag nor
	/// raises the latest time, so it does not affect other delays.
	/// </summary>
	void ScheduleLocalNotificationForJournalNotif()
	{
		
		int lCurrentDayCount = RYJournalManager.SharedInstance().JOURNAL_DAY;

		List<LocalNotificationDataGeneric> lLocalNotifications = RYLocalNotificationDetails.SharedInstance().GetDataJournalDataFor(lCurrentDayCount);
		if (lLocalNotifications!=null && lLocalNotifications.Count>0) {

			long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForJournalNotification);			
			for (int i = 0; i < lLocalNotifications.Count; i++) {
				
				string lLocalNotifMessage = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[i].m_desc);
				string lLocalNotifTitle = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[i].m_title);
				// Example: a 60-minute configured delay plus a 30-minute blue offset with the flag
				// set gives 3600 + 1800 = 5400 s.
				long lSeconds =  (long) (lLocalNotifications[i].m_scheduleDelay * 60)+ lPriorityBasedDelay;
				int lIDForNotif = lLocalNotifications[i].m_notifId;


				// Only entries whose task check returns true are scheduled; the others in the list
				// are skipped.
				bool lIsTaskInDayCompleted = RYJournalManager.SharedInstance().IsTaskInDayInCompleted (lLocalNotifications [i].m_taskType);
				if (lIsTaskInDayCompleted) {
					RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForJournalNotif Initiated " + lSeconds/60);
					long scheduleWhen = DateTime.Now.Second + lSeconds;
					if (scheduleWhen - DateTime.Now.Second > 5) {
						RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForJournalNotif Scheduled " + lSeconds/60);
						ScheduleAndroidLocalNotification(lIDForNotif, lSeconds,lLocalNotifTitle,lLocalNotifMessage);
					}
				}

			}
		}
	}
	/// <summary>
	/// Runs only while there are unclaimed achievements. Each configured achievement notice gets
	/// its minute delay in seconds, and each one raises the latest mandatory time.
	/// </summary>
	void ScheduleLocalNotificationForAchievementNotif()
	{		
		if(RYAchievementManager.SharedInstance().GetUnClaimedCount()>0)
		{

			List<LocalNotificationDataGeneric> lLocalNotifications = RYLocalNotificationDetails.SharedInstance().GetDataAchievementData();
			if (lLocalNotifications!=null && lLocalNotifications.Count>0) {
				long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForAchievementNotif);
				mHasScheduledMandatoryNotifications = true;
				for (int i = 0; i < lLocalNotifications.Count; i++) {
					string lLocalNotifMessage = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[i].m_desc);
					string lLocalNotifTitle = RYLocalizationManager.SharedInstance().getLocalizedString(lLocalNotifications[i].m_title);
					long lSeconds =  (long) (lLocalNotifications[i].m_scheduleDelay * 60)+ lPriorityBasedDelay ;
					int lIDForNotif = lLocalNotifications[i].m_notifId;
					UpdateLastMandatoryNotificationTime ((long)lSeconds);
					RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForAchievementNotif Initiated " + lSeconds/60);
					long scheduleWhen = DateTime.Now.Second + lSeconds;
					if (scheduleWhen - DateTime.Now.Second > 5) {
						RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForAchievementNotif Scheduled " + lSeconds/60);
						ScheduleAndroidLocalNotification(lIDForNotif, lSeconds,lLocalNotifTitle,lLocalNotifMessage);
					}
				}
			}
		}
	}

	/// <summary>
	/// Schedules ID 10 for when three quarters of the level-map offer's remaining time has passed.
	/// The text shows the remaining quarter. Example: 8 h left gives 28800 s, 25% is 7200 s, and it
	/// fires at 21600 s with the text "2 hours".
	/// </summary>
	void ScheduleLocalNotificationForStarterPack25()
	{		
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_description_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_header_android");
		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25);
		if (RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap(false)) {
			var levelmapOffer = RYSpecialOfferManagerBundle.SharedInstance ().LevelmapOfferToShow ();
			mHasScheduledMandatoryNotifications = true;
			// Remaining time is measured from now to the offer's end time.
			TimeSpan lTimeSpanLeft = levelmapOffer.m_OfferEndTime.Subtract(DateTime.Now);
			double lTotalSec = lTimeSpanLeft.TotalSeconds;

			double timeleft25 = lTotalSec * 25.0f/100.0f;
			long lSeconds =  (long) (lTotalSec - timeleft25)+ lPriorityBasedDelay;
			TimeSpan timeSpan = TimeSpan.FromSeconds(timeleft25);
			// TimeSpan.Hours is the hour part only, from 0 to 23, so a 26-hour remainder shows as
			// 2 hours.
			int hh = timeSpan.Hours;
			int mm = timeSpan.Minutes;
			int ss = timeSpan.Seconds;
			string timerTxt = string.Empty;
			UpdateLastMandatoryNotificationTime ((long)lSeconds);
			// The largest non-zero unit is shown. Hours above 9 already have two digits, and
			// minutes and seconds are zero-padded, so 5 minutes shows as "05".
			if (hh > 0) {
				if (hh == 1) {
					timerTxt = string.Format ("1 {0}", RYLocalizationManager.SharedInstance ().getLocalizedString ("hour"));
				} else if (hh <= 9) {
					timerTxt = string.Format ("{0} {1}", hh.ToString ("0"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
				} else {
					timerTxt = string.Format ("{0} {1}", hh.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
				}
			} else if (mm > 0) {
				timerTxt = string.Format ("{0} {1}", mm.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("minutes"));
			} else {
				timerTxt = string.Format ("{0} {1}", ss.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("seconds"));
			}
			// If the localized text has bad placeholders, string.Format throws and the empty catch
			// keeps the unformatted description.
			try{
			lLocalNotifDescription = string.Format(lLocalNotifDescription,timerTxt);
			}catch{
			}
			RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForStarterPack Initiated " + lSeconds/60);
			long scheduleWhen = DateTime.Now.Second + lSeconds;
			if (scheduleWhen - DateTime.Now.Second > 5) {			
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Scheduled " + lSeconds/60);
				ScheduleAndroidLocalNotification(10, lSeconds, lLocalNotifHeader, lLocalNotifDescription);
			}
		}
	}
	/// <summary>
	/// Schedules ID 25 for when three quarters of the time left in the special event has passed. It
	/// is skipped once the event target time is reached. Example: 40 h left fires at 30 h.
	/// </summary>
	void ScheduleLocalNotificationForSpecialEventsLast25()
	{		
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_description_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_header_android");

		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25);
		// The event target is stored as a tick count and rebuilt into a DateTime here.
		DateTime lTargetTime =  new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
		TimeSpan lTimeSpanLeft = lTargetTime.Subtract(DateTime.Now);
		double lRemainingTotalSec = lTimeSpanLeft.TotalSeconds;
		double lTimeLeft25 = lRemainingTotalSec * 25.0f / 100.0f;
		double lSeconds =  lRemainingTotalSec - lTimeLeft25;

		// The priority delay is added only after the positive check, so an event that has ended
		// schedules nothing and leaves the flag unchanged.
		if (lSeconds > 0) {
			mHasScheduledMandatoryNotifications = true;
			lSeconds += lPriorityBasedDelay;
			RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForSpecialEventsForRemainingsHours Initiated " + lSeconds/60);
			UpdateLastMandatoryNotificationTime ((long)lSeconds);
			long scheduleWhen = DateTime.Now.Second + (long) lSeconds;
			if (scheduleWhen - DateTime.Now.Second > 5) {			
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForSpecialEventsForRemainingsHours Scheduled " + lSeconds/60);
				ScheduleAndroidLocalNotification(25, (long)lSeconds, lLocalNotifHeader, lLocalNotifDescription);
			}
		}
	}
	/// <summary>
	/// Schedules ID 13 for a fixed span before the special event ends.
	/// </summary>
	void ScheduleLocalNotificationForSpecialEventsForRemainingsLastNHours()
	{		
		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForSpecialEventForRemainingsNHoursDisplay);
		// The config value is multiplied by 60 to give seconds, so it is a minute count: 120 gives
		// 7200 s. A value of 0 or less turns the notice off.
		long lLastNHoursInSec = (long) RYConfigManager.SharedInstance().GetSpecialEventLastNHoursNotificationTime ()*60;
		if (lLastNHoursInSec > 0) {
			string lLocalNotifDescription = RYLocalizationManager.SharedInstance ().getLocalizedString ("special_events_notification_description_android");
			string lLocalNotifHeader = RYLocalizationManager.SharedInstance ().getLocalizedString ("special_events_notification_header_android");

			DateTime lTargetTime = new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
			TimeSpan lTimeSpanLeft = lTargetTime.Subtract(DateTime.Now);
			// Example: 10 h left (36000 s) and a 7200 s span give 28800 s. When less time is left
			// than the span, the result is 0 or less and nothing is scheduled.
			double lRemainingTotalSec = lTimeSpanLeft.TotalSeconds - lLastNHoursInSec;
			if (lRemainingTotalSec > 0) {
				mHasScheduledMandatoryNotifications = true;
				double lSeconds =  lRemainingTotalSec + lPriorityBasedDelay;
				UpdateLastMandatoryNotificationTime ((long)lSeconds);
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForSpecialEventsForRemainingsHours Initiated " + lSeconds/60);
				long scheduleWhen = DateTime.Now.Second + (long) lSeconds;
				if (scheduleWhen - DateTime.Now.Second > 5) {
					RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForSpecialEventsForRemainingsHours Scheduled " + lSeconds/60);
					ScheduleAndroidLocalNotification(13, (long)lSeconds, lLocalNotifHeader, lLocalNotifDescription);
				}
			}
		}
	}
	/// <summary>
	/// Same as the 25% starter-pack scheduler, but it fires at the midpoint of the remaining offer
	/// time and uses ID 8. Example: 6 h left fires at 3 h, with the text "3 hours".
	/// </summary>
	void ScheduleLocalNotificationForStarterPack50()
	{		
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_description_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_header_android");
		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50);
		if (RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap(false)) {
			var levelmapOffer = RYSpecialOfferManagerBundle.SharedInstance ().LevelmapOfferToShow ();
			mHasScheduledMandatoryNotifications = true;
			TimeSpan lTimeSpanLeft = levelmapOffer.m_OfferEndTime.Subtract(DateTime.Now);
			double lTotalSec = lTimeSpanLeft.TotalSeconds;
			double timeleft50 = lTotalSec * 50.0f/100.0f;
			long lSeconds =  (long) (lTotalSec - timeleft50) + lPriorityBasedDelay;
			TimeSpan timeSpan = TimeSpan.FromSeconds(timeleft50);
			int hh = timeSpan.Hours;
			int mm = timeSpan.Minutes;
			int ss = timeSpan.Seconds;
			string timerTxt = string.Empty;
			UpdateLastMandatoryNotificationTime ((long)lSeconds);
			if (hh > 0) {
				if (hh == 1) {
					timerTxt = string.Format ("1 {0}", RYLocalizationManager.SharedInstance ().getLocalizedString ("hour"));
				} else if (hh <= 9) {
					timerTxt = string.Format ("{0} {1}", hh.ToString ("0"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
				} else {
					timerTxt = string.Format ("{0} {1}", hh.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
				}
			} else if (mm > 0) {
				timerTxt = string.Format ("{0} {1}", mm.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("minutes"));
			} else {
				timerTxt = string.Format ("{0} {1}", ss.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("seconds"));
			}
			try{
				lLocalNotifDescription = string.Format(lLocalNotifDescription,timerTxt);
			}catch{
			}
			RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForStarterPack Initiated " + lSeconds/60);
			// The test is done in double, since a double is added to the current second.
			double scheduleWhen = DateTime.Now.Second + (double) lSeconds;
			if (scheduleWhen - DateTime.Now.Second > 5) {			
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Scheduled " + lSeconds/60);
				ScheduleAndroidLocalNotification(8, lSeconds, lLocalNotifHeader, lLocalNotifDescription);
			}
		}
	}
	/// <summary>
	/// Schedules ID 24 for a fixed span before the level-map offer ends, only while the offer is
	/// showing. The whole body sits inside a catch-all, so any exception silently skips this
	/// notice.
	/// </summary>
	void ScheduleLocalNotificationForSpecialOfferPackLastNHour()
	{		
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("specialoffer_notification_description_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("specialoffer_notification_header_android");
		try{
		if (RYSpecialOfferManagerBundle.SharedInstance ().IS_OFFER_SHOWING_LEVELMAP) {
			long lLastNHoursInSec = (long) RYConfigManager.SharedInstance().GetSpecialOfferLastNHoursNotificationTime ()*60;
			long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours);
			if (lLastNHoursInSec > 0) {
				// The flag is set before the remaining-time check, so it stays set even when the
				// offer is already inside its last span and nothing is scheduled.
				mHasScheduledMandatoryNotifications = true;
				var levelmapOffer = RYSpecialOfferManagerBundle.SharedInstance ().LevelmapOfferToShow ();
				TimeSpan lTimeSpanLeft = levelmapOffer.m_OfferEndTime.Subtract(DateTime.Now);
				double lTotalSec = lTimeSpanLeft.TotalSeconds;
				// Example: 5 h left (18000 s) and a 3600 s span give 14400 s until the notice.
				double lRemainingTotalSec = lTotalSec - lLastNHoursInSec;
				if (lRemainingTotalSec > 0) {					
					double lSeconds = lRemainingTotalSec + lPriorityBasedDelay;
					RYUtilities.LogText ("Remy: " +"ScheduleLocalNotificationForSpecialOfferPack Initiated " + lSeconds/60);
					// The text shows the configured span, not the time left: a 3600 s span reads
					// "1 hour".
					TimeSpan timeSpan = TimeSpan.FromSeconds ((long)lLastNHoursInSec);
					int hh = timeSpan.Hours;
					int mm = timeSpan.Minutes;
					int ss = timeSpan.Seconds;
					string timerTxt = string.Empty;
					UpdateLastMandatoryNotificationTime ((long)lSeconds);
					if (hh > 0) {
						if (hh == 1) {
							timerTxt = string.Format ("1 {0}", RYLocalizationManager.SharedInstance ().getLocalizedString ("hour"));
						} else if (hh <= 9) {
							timerTxt = string.Format ("{0} {1}", hh.ToString ("0"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
						} else {
							timerTxt = string.Format ("{0} {1}", hh.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("hours"));
						}
					} else if (mm > 0) {
						timerTxt = string.Format ("{0} {1}", mm.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("minutes"));
					} else {
						timerTxt = string.Format ("{0} {1}", ss.ToString ("00"), RYLocalizationManager.SharedInstance ().getLocalizedString ("seconds"));
					}

					// There is no inner catch here, so a format error ends the method through the
					// outer catch before anything is scheduled.
					lLocalNotifDescription = string.Format(lLocalNotifDescription,timerTxt);
					double scheduleWhen = DateTime.Now.Second + (double)lSeconds;
					if (scheduleWhen - DateTime.Now.Second > 5) {			
						RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Scheduled " + lSeconds/60);
						ScheduleAndroidLocalNotification(24, (long)lSeconds, lLocalNotifHeader, lLocalNotifDescription);
					}
				}
			}
		}
		}catch
		{

		}
	}
	/// <summary>
	/// When energy is empty, schedules ID 6 for when the heart currently refilling is complete.
	/// Example: 30 minutes per heart gives 1800 s, and 600 s already done gives 1200 s.
	/// </summary>
	void ScheduleLocalNotificationForFirstFillEnergy()
	{
		if (RYEnergyController.SharedInstance() != null)
		{
			string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_description_android");
			string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_header_android");
			int lMaxEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
			int lCurrentEnergy = RYEnergyController.SharedInstance().GetCurrentEnergy();
			int lRegenTimeForHeart = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
			float lProgressTime = RYEnergyController.SharedInstance().GET_PROGRESSIVE_TIME;
			// Once progress has reached a full heart's time, nothing is left to wait for and the
			// method returns.
			if(lProgressTime >= lRegenTimeForHeart)
			{
				return;
			}

			if(lCurrentEnergy <= 0)
			{
				mHasScheduledMandatoryNotifications = true;
				long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill);
				long lTotalSec = (long)(lRegenTimeForHeart - lProgressTime) + lPriorityBasedDelay;
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForFirstFillEnergy Initiated " + lTotalSec/60);
				UpdateLastMandatoryNotificationTime (lTotalSec);
				long scheduleWhen = DateTime.Now.Second + lTotalSec;
				if (scheduleWhen - DateTime.Now.Second > 5) {
					ScheduleAndroidLocalNotification(6, (long)lTotalSec, lLocalNotifHeader, lLocalNotifDescription);
					RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForFirstFillEnergy Scheduled " + lTotalSec/60);
				}
			}
		}
	}
	/// <summary>
	/// Follows the same one-heart timing as the normal first-fill scheduler, but reads the special
	/// event energy controller and uses ID 15 with the special-event texts.
	/// </summary>
	void ScheduleLocalNotificationForFirstFillSpecialEventEnergy()
	{
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_description_for_special_events_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_header_for_special_events_android");
		int lMaxEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
		int lCurrentEnergy = RYSpecialEventEnergyController.SharedInstance().GetCurrentEnergy();
		int lRegenTimeForHeart = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
		float lProgressTime = RYSpecialEventEnergyController.SharedInstance().GET_PROGRESSIVE_TIME;
		if(lProgressTime >= lRegenTimeForHeart)
		{
			return;
		}

		// The test compares energy with the maximum heart count, not with zero as in the normal
		// first-fill scheduler.
		if(lCurrentEnergy <= lMaxEnergy)
		{
			mHasScheduledMandatoryNotifications = true;
			long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent);
			long lTotalSec = (long)(lRegenTimeForHeart - lProgressTime) + lPriorityBasedDelay;
			RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForFirstFillSpecialEventEnergy Initiated " +lTotalSec/60);
			UpdateLastMandatoryNotificationTime (lTotalSec);
			long scheduleWhen = DateTime.Now.Second + lTotalSec;
			if (scheduleWhen - DateTime.Now.Second > 5) {
				ScheduleAndroidLocalNotification(15, (long)lTotalSec, lLocalNotifHeader, lLocalNotifDescription);
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForFirstFillSpecialEventEnergy Scheduled " + lTotalSec/60);
			}
		}
	}
	/// <summary>
	/// Schedules ID 14 for when special-event energy is full, using the controller's remaining
	/// value plus the priority delay.
	/// </summary>
	void ScheduleLocalNotificationForSpecialEventEnergy()
	{
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("energyfill_notification_description_for_special_events_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("energyfill_notification_header_for_special_events_android");
		int lMaxEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
		int lCurrentEnergy = RYSpecialEventEnergyController.SharedInstance().GetCurrentEnergy();
		if(lCurrentEnergy < lMaxEnergy)
		{
			mHasScheduledMandatoryNotifications = true;
			long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForSpecialEventHeart);
			long lTotalSec = RYSpecialEventEnergyController.SharedInstance().GetRemainingEnergyToBeFull ()+lPriorityBasedDelay;
			RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Initiated " + lTotalSec/60);
			UpdateLastMandatoryNotificationTime (lTotalSec);
			long scheduleWhen = DateTime.Now.Second + lTotalSec;
			if (scheduleWhen - DateTime.Now.Second > 5) {
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationForEnergy Scheduled " + lTotalSec/60);
				ScheduleAndroidLocalNotification(14, (long)lTotalSec, lLocalNotifHeader, lLocalNotifDescription);
			}
		}
	}
	/// <summary>
	/// Schedules ID 5 a configured number of minutes after the pass, plus the blue delay. A
	/// configured value of 0 or less skips it.
	/// </summary>
	void ScheduleLocalNotificationAfterMin()
	{		
		string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("after_hour_notification_desc_android");
		string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("after_hour_notification_header_android");

		// The config value is in minutes and is multiplied by 60; 45 gives 2700 s.
		long lSeconds =  (long) RYConfigManager.SharedInstance().GetAfterMinNotificationTime ()*60;
		RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationAfterMin Initiated " + lSeconds/60);
		if(lSeconds > 0){		
			long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationAfterShower);
			lSeconds =  lSeconds + lPriorityBasedDelay;
			long scheduleWhen = DateTime.Now.Second + lSeconds;
			if (scheduleWhen - DateTime.Now.Second > 5) {
				ScheduleAndroidLocalNotification(5, lSeconds,lLocalNotifHeader,lLocalNotifDescription);
				RYUtilities.LogText("Remy: " +"ScheduleLocalNotificationAfterMin Scheduled " + lSeconds/60);
			}
		}
	}
	/// <summary>
	/// One call schedules IDs 2, 3 and 4 at one, two and three days, each plus the same blue delay.
	/// With a 30-minute offset and the flag set, day 1 is 86400 + 1800 = 88200 s.
	/// </summary>
	void ScheduleLocalNotificationForRetention()
    {
		long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationRetentionDay1);
        TimeSpan lTimeSpan = new TimeSpan(0, 0, (int)lPriorityBasedDelay);
		int lDD = lTimeSpan.Days;

        string lLocalNotifHeaderDay1 = RYLocalizationManager.SharedInstance().getLocalizedString("retention1_notification_header_android");
        string lLocalNotifHeaderDay2 = RYLocalizationManager.SharedInstance().getLocalizedString("retention2_notification_header_android");
        string lLocalNotifHeaderDay3 = RYLocalizationManager.SharedInstance().getLocalizedString("retention3_notification_header_android");

		string lLocalNotifDesDay1 = RYLocalizationManager.SharedInstance().getLocalizedString("retention1_notification_desc_android");
		string lLocalNotifDesDay2 = RYLocalizationManager.SharedInstance().getLocalizedString("retention2_notification_desc_android");
		string lLocalNotifDesDay3 = RYLocalizationManager.SharedInstance().getLocalizedString("retention3_notification_desc_android");

        {
        	long lSeconds =  24 * 60 * 60 + lPriorityBasedDelay;
			// The delay itself is compared with the current second. With delays of at least a day,
			// this test passes for any second from 0 to 59.
			if (lSeconds - DateTime.Now.Second > 5) {
				ScheduleAndroidLocalNotification(2, lSeconds, lLocalNotifHeaderDay1, lLocalNotifDesDay1);
				RYUtilities.LogText("Remy: " +"eLocalNotificationRetentionDay1 Scheduled " + lSeconds/60);
			}
        }

        {
            
			long lSeconds =  24 * 60 * 60 * 2 + lPriorityBasedDelay;
			if (lSeconds - DateTime.Now.Second > 5) {
				ScheduleAndroidLocalNotification(3,lSeconds,lLocalNotifHeaderDay2,lLocalNotifDesDay2);
   				RYUtilities.LogText("Remy: " +"eLocalNotificationRetentionDay2 Scheduled " + lSeconds/60);
			}
        }

        {
			long lSeconds =  24 * 60 * 60 * 3  + lPriorityBasedDelay;
			if (lSeconds - DateTime.Now.Second > 5) {
            ScheduleAndroidLocalNotification(4,lSeconds,lLocalNotifHeaderDay3,lLocalNotifDesDay3);
    			RYUtilities.LogText("Remy: " +"eLocalNotificationRetentionDay3 Scheduled " + lSeconds/60);
			}
        }
    }

	/// <summary>
	/// When energy is empty and the last level was failed and quit, schedules ID 17 for the time
	/// three hearts take to refill, plus the blue delay.
	/// </summary>
	void SceduleLocalNotificationForLevelInCompleteReminder()
    {
		if (RYEnergyController.SharedInstance() != null)
		{
			int lCurrentEnergy = RYEnergyController.SharedInstance().GetCurrentEnergy();
			if(lCurrentEnergy <= 0 && RYEnergyController.SharedInstance().IS_LEVEL_FAIL_QUIT)
			{
				long lPriorityBasedDelay = GetPriorityBasedDelay (AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder);
				string lLocalNotifDescription = RYLocalizationManager.SharedInstance().getLocalizedString("level_incomplete_reminder_desc_android");
				string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("level_incomplete_reminder_title_android");

				// The last failed level is placed into the description's placeholder. There is no
				// catch here, so a bad format string throws out of this method.
				lLocalNotifDescription = string.Format (lLocalNotifDescription, RYEnergyController.SharedInstance().LAST_LEVEL_FAIL_QUIT);
				// Holds seconds per heart: 20 configured minutes give 1200, so three hearts make
				// 3600 s before the priority delay is added.
				int lNumberOfMinutesForOneHeart = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
				double lSeconds = lPriorityBasedDelay + (lNumberOfMinutesForOneHeart * 3);
				RYUtilities.LogText("Remy: " +"SceduleLocalNotificationForLevelInCompleteReminder Initiated " + lSeconds/60);
				int scheduleWhen = DateTime.Now.Second + (int) lSeconds;
				if (scheduleWhen - DateTime.Now.Second > 5) {
					ScheduleAndroidLocalNotification(17,(long)lSeconds,lLocalNotifHeader,lLocalNotifDescription);
					RYUtilities.LogText("Remy: " +"SceduleLocalNotificationForLevelInCompleteReminder Scheduled " + lSeconds/60);
				}
			}
		}
	}	

	/// <summary>
	/// Only for an active subscription. A free trial schedules ID 21 at the trial end. Otherwise
	/// the cancellation date picks renewal (ID 23) or duration expiry (ID 22), both timed to the
	/// expiry date.
	/// </summary>
	void ScheduleSubscriptionNotification()
	{
		if (RYSubscriptionManager.SharedInstance ().IS_SUBCRIPTION_ACTIVE == true) {
			
			if (RYSubscriptionManager.SharedInstance ().HAS_FREE_TRIAL == true) {
				// Seconds until the trial ends, as the subscription manager reports them; a value
				// of 0 or less schedules nothing.
				double lTargetSec =RYSubscriptionManager.SharedInstance ().GetFreeTrialEndDateInSeconds();

				if (lTargetSec>0) {
					UpdateLastMandatoryNotificationTime ((long)lTargetSec);
					mHasScheduledMandatoryNotifications = true;
					string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_free_trial_notif_header");
					string lLocalNotifDesc = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_free_trial_notif_dessc");
					ScheduleAndroidLocalNotification(21, (long)lTargetSec,lLocalNotifHeader,lLocalNotifDesc);
					RYUtilities.LogText("Remy: " +"eLocalNotificationForSubFreeTrialExpire Scheduled " + lTargetSec);
				}
			} else {
				// Reading the dictionary by key throws KeyNotFoundException if either key is
				// missing.
				Dictionary<string, DateTime> cancelDateDict = RYSubscriptionManager.SharedInstance ().GetSubCancelationDate ();
				DateTime expiryDate = cancelDateDict ["expireDate"];
				DateTime cancelDate = cancelDateDict ["cancelationDate"];

				// The cancellation date is used as the reference time unless a stored session-end
				// time exists, so these delays are measured from that time and not from now.
				DateTime lSessionEndTime = cancelDate;
				if (PlayerPrefs.HasKey ("current_time_new")) {
					lSessionEndTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new", System.DateTime.Now.Ticks.ToString ())));
				}
				// A cancellation date whose text equals default(DateTime), meaning
				// DateTime.MinValue, is treated as never cancelled and takes the renewal branch.
				if (cancelDate.ToString () == default(DateTime).ToString ()) {

					TimeSpan lRemainingTimeSpan = expiryDate.Subtract (lSessionEndTime);
					double lTargetMin =  lRemainingTimeSpan.TotalMinutes;
					if (lTargetMin > 0) {
						UpdateLastMandatoryNotificationTime ((long)lRemainingTimeSpan.TotalSeconds);
						mHasScheduledMandatoryNotifications = true;
						string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_renew_notif_header");
						string lLocalNotifDesc = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_renew_notif_dessc");
						// The cast applies to the minutes before the multiply, so a partial minute
						// is dropped: 90.7 minutes gives 90 × 60 = 5400 s.
						ScheduleAndroidLocalNotification(23, (long)lTargetMin*60,lLocalNotifHeader,lLocalNotifDesc);
						RYUtilities.LogText("Remy: " +"eLocalNotificationForSubRenew Scheduled " + lTargetMin);
					}
				} else {

					// Same timing as the renewal branch, but with the duration-expiry texts and ID
					// 22.
					TimeSpan lRemainingTimeSpan = expiryDate.Subtract (lSessionEndTime);
					double lTargetMin =  lRemainingTimeSpan.TotalMinutes;
					if (lTargetMin > 0) {
						UpdateLastMandatoryNotificationTime ((long)lRemainingTimeSpan.TotalSeconds);
						mHasScheduledMandatoryNotifications = true;
						string lLocalNotifHeader = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_duration_expire_notif_header");
						string lLocalNotifDesc = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_duration_expire_notif_dessc");
						ScheduleAndroidLocalNotification(22, (long)lTargetMin*60,lLocalNotifHeader,lLocalNotifDesc);
						RYUtilities.LogText("Remy: " +"eLocalNotificationForSubDurationExpire Scheduled " + lTargetMin);
					}
				}

			}
		}
	}
	/// <summary>
	/// Single path to the plugin for every scheduler. Seconds become milliseconds (3600 becomes
	/// 3600000), and the icon and image resource names and the custom image style are fixed.
	/// </summary>
	void ScheduleAndroidLocalNotification(int id,long secondsFromNow,string title,string message)
	{
		mLocalNotificationPlugin.ScheduleNotification("fc_notify_icon", title, message, "Ticker", id, AndroidLocalNotificationPlugin.NotificationType.CustomImageStyleNotification, secondsFromNow * 1000, "fc_app_icon", "fc_bg_large_icon",null,null,0);
	}
	/// <summary>
	/// Cancels the pending schedule and any shown copy for the same ID, so a notice already in the
	/// tray is removed as well.
	/// </summary>
	public void CancelNotification(int id)
	{
        mLocalNotificationPlugin.CancelScheduledNotification(id);
		mLocalNotificationPlugin.CancelShownNotification (id);
	}
	public void CheckForLaunchNotification()
	{
		int id = -1;
		if (id <= 0) {
			return;
		}
		RYRemyExtraDataHolderManager.SharedInstance ().GAME_LAUNCH_NOTIFICATION_ID = id;
		RYAnalyticsEventManager.SharedInstance ().TriggerLaunchByNotification (id);
	}
}
