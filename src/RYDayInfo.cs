using System;
using System.Collections.Generic;

/// <summary>
/// One day of the daily login, read from its entry in the daily login configuration:
/// { "reward_box": DailyLoginRewardCategory, "show_count": bool, "rewards" and "bonus_rewards":
/// { "<DailyLoginRewardType>": count }, "streak_regain_type": DailyLoginStreakRegainType,
/// "streak_regain_price", "streak_iap_id" }.
/// </summary>
public class RYDayInfo
{
	private Dictionary<string, object> mPrimaryRewards;
	private Dictionary<string, object> mBonusRewards;

	public RYDayInfo(Dictionary<string, object> inDay)
	{
		REWARD_TYPE = (DailyLoginRewardCategory)Convert.ToInt32(RYConfigManager.Get(inDay, "reward_box") ?? (int)DailyLoginRewardCategory.eCommon);
		SHOW_REWARD_COUNT = Convert.ToBoolean(RYConfigManager.Get(inDay, "show_count") ?? true);
		mPrimaryRewards = RYConfigManager.Get(inDay, "rewards") as Dictionary<string, object>;
		mBonusRewards = RYConfigManager.Get(inDay, "bonus_rewards") as Dictionary<string, object>;
		STREAK_REGAIN_TYPE = (DailyLoginStreakRegainType)Convert.ToInt32(RYConfigManager.Get(inDay, "streak_regain_type") ?? (int)DailyLoginStreakRegainType.eNone);
		STREAK_REGAIN_PRICE = Convert.ToSingle(RYConfigManager.Get(inDay, "streak_regain_price") ?? 0f);
		STREAK_IAP_ID = RYConfigManager.Get(inDay, "streak_iap_id") as string ?? string.Empty;
	}

	public DailyLoginRewardCategory REWARD_TYPE { get; private set; }
	public bool SHOW_REWARD_COUNT { get; private set; }
	public DailyLoginStreakRegainType STREAK_REGAIN_TYPE { get; private set; }
	public float STREAK_REGAIN_PRICE { get; private set; }
	public string STREAK_IAP_ID { get; private set; }

	/// <summary>
	/// 0 when the day gives none of the reward.
	/// </summary>
	public int GetPrimaryRewardCount(DailyLoginRewardType inRewardType)
	{
		return Convert.ToInt32(RYConfigManager.Get(mPrimaryRewards, ((int)inRewardType).ToString()) ?? 0);
	}

	public int GetBonusRewardCount(DailyLoginRewardType inRewardType)
	{
		return Convert.ToInt32(RYConfigManager.Get(mBonusRewards, ((int)inRewardType).ToString()) ?? 0);
	}
}
