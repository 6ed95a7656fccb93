using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// The daily login rewards, read from the daily_login_config configuration file: { "level" (the
/// level the rewards start at), "days_after_install" (days a new install waits), "days": [ one
/// entry a day, in order, as RYDayInfo reads it ] }. The days are answered through
/// RYDailyLoginDetails.
/// </summary>
public class RYDailyLoginConfig
{
	private static RYDailyLoginConfig mGlobalRef;
	private RYDailyLoginDetails mDetails;
	private List<object> mDaysRead;

	public static RYDailyLoginConfig SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYDailyLoginConfig();
		}
		return mGlobalRef;
	}

	private Dictionary<string, object> Config
	{
		get { return RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eDailyLoginConfig); }
	}

	private List<object> Days
	{
		get { return RYConfigManager.Get(Config, "days") as List<object> ?? new List<object>(); }
	}

	public int GetLevelNumber()
	{
		return Convert.ToInt32(RYConfigManager.Get(Config, "level") ?? 0);
	}

	public int GetNumberOfDaysAfterInstall()
	{
		return Convert.ToInt32(RYConfigManager.Get(Config, "days_after_install") ?? 0);
	}

	public int GetMaxNumberOfDays()
	{
		return Details.GetDaysCount();
	}

	/// <summary>
	/// The days as RYDailyLoginDetails, rebuilt when the configuration's day list changes.
	/// </summary>
	private RYDailyLoginDetails Details
	{
		get
		{
			List<object> days = Days;
			if (mDetails == null || mDaysRead != days)
			{
				List<RYDayInfo> dayInfos = new List<RYDayInfo>();
				foreach (object day in days)
					dayInfos.Add(new RYDayInfo(day as Dictionary<string, object> ?? new Dictionary<string, object>()));
				mDetails = new RYDailyLoginDetails(dayInfos);
				mDaysRead = days;
			}
			return mDetails;
		}
	}

	public DailyLoginRewardCategory GetRewardBoxTypeForDay(int inDay) { return Details.GetRewardBoxTypeForDay(inDay); }
	public bool ShowRewardCountTextForDay(int inDay) { return Details.ShowRewardCountForDay(inDay); }
	public int GetPrimaryRewardCountForDay(int inDay, DailyLoginRewardType inType) { return Details.GetPrimaryRewardCountForDay(inDay, inType); }
	public int GetBonusRewardCountForDay(int inDay, DailyLoginRewardType inType) { return Details.GetBonusRewardCountForDay(inDay, inType); }
	public DailyLoginStreakRegainType GetStreakRegainTypeForDay(int inDay) { return Details.GetStreakRegainTypeForDay(inDay); }
	public string GetStreakRegainIapIdForDay(int inDay) { return Details.GetStreakRegainIapIdForDay(inDay); }
	public float GetStreakRegainIapLocalPriceForDay(int inDay) { return Details.GetStreakRegainIapLocalPriceForDay(inDay); }
}
