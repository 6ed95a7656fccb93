using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// The local notifications' texts and timings, read from the local_notif_details configuration
/// file: { "rewarded": { "&lt;day since install&gt;": [ notification ] }, "journal": { "&lt;journal
/// day&gt;": [ notification ] }, "achievement": [ notification ], and plain values such as
/// "dly_log_notifi_befor_x_hour" }. A notification is { "title", "desc", "schedule_delay"
/// (minutes), "rewards" ({ "&lt;AppleWatchRewardType&gt;": count }), "task_type"
/// (JournalTaskType), "reward_title", "reward_desc", "notif_id" }. Always reads the current file.
/// </summary>
public class RYLocalNotificationDetails
{
	private static RYLocalNotificationDetails mGlobalRef;

	public static RYLocalNotificationDetails SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYLocalNotificationDetails();
		}
		return mGlobalRef;
	}

	private static Dictionary<string, object> Details
	{
		get { return RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eLocalNotifDetails); }
	}

	public List<LocalNotificationDataGeneric> GetDataRewardedDataFor(int inDay)
	{
		return Notifications(RYConfigManager.Get(RYConfigManager.Get(Details, "rewarded") as Dictionary<string, object>, inDay.ToString()));
	}

	public List<LocalNotificationDataGeneric> GetDataJournalDataFor(int inDay)
	{
		return Notifications(RYConfigManager.Get(RYConfigManager.Get(Details, "journal") as Dictionary<string, object>, inDay.ToString()));
	}

	public List<LocalNotificationDataGeneric> GetDataAchievementData()
	{
		return Notifications(RYConfigManager.Get(Details, "achievement"));
	}

	/// <summary>
	/// A plain value of the file, 0 when absent.
	/// </summary>
	public int GetIntDataFromGenericNotificationForKey(string inKey)
	{
		return Convert.ToInt32(RYConfigManager.Get(Details, inKey) ?? 0);
	}

	private static List<LocalNotificationDataGeneric> Notifications(object inList)
	{
		List<LocalNotificationDataGeneric> notifications = new List<LocalNotificationDataGeneric>();
		List<object> list = inList as List<object>;
		if (list == null)
			return notifications;
		foreach (object entry in list)
		{
			Dictionary<string, object> n = entry as Dictionary<string, object>;
			if (n == null)
				continue;
			Dictionary<AppleWatchRewardType, int> rewards = new Dictionary<AppleWatchRewardType, int>();
			Dictionary<string, object> rewardCounts = RYConfigManager.Get(n, "rewards") as Dictionary<string, object>;
			if (rewardCounts != null)
			{
				foreach (KeyValuePair<string, object> reward in rewardCounts)
					rewards[(AppleWatchRewardType)Convert.ToInt32(reward.Key)] = Convert.ToInt32(reward.Value);
			}
			notifications.Add(new LocalNotificationDataGeneric(
				(RYConfigManager.Get(n, "title") ?? string.Empty).ToString(),
				(RYConfigManager.Get(n, "desc") ?? string.Empty).ToString(),
				Convert.ToDouble(RYConfigManager.Get(n, "schedule_delay") ?? 0),
				rewards,
				(JournalTaskType)Convert.ToInt32(RYConfigManager.Get(n, "task_type") ?? 0),
				(RYConfigManager.Get(n, "reward_title") ?? string.Empty).ToString(),
				(RYConfigManager.Get(n, "reward_desc") ?? string.Empty).ToString(),
				Convert.ToInt32(RYConfigManager.Get(n, "notif_id") ?? 0)));
		}
		return notifications;
	}
}
