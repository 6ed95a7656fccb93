/*
 * Holds the per-day reward settings as a list of RYDayInfo and answers lookups by day index. Every
 * getter goes through GetDayInfoForIndex, which gives null for an index outside the list. Each
 * getter then falls back to a default: common box, counts shown, no streak regain, zero price, an
 * empty IAP id, or a zero reward count.
 */
using System.Collections.Generic;

public class RYDailyLoginDetails
{
	private List<RYDayInfo> mDaysDetails;

	/// <summary>
	/// Keeps a reference to the given list rather than a copy, so later changes to that list show
	/// up here.
	/// </summary>
	public RYDailyLoginDetails(List<RYDayInfo> inDailyLoginDaysInfo)
	{
		if (mDaysDetails != null)
		{
			mDaysDetails.Clear();
		}
		mDaysDetails = inDailyLoginDaysInfo;
	}

	/// <summary>
	/// Expects the list given to the constructor to be non-null.
	/// </summary>
	public int GetDaysCount()
	{
		return mDaysDetails.Count;
	}

	private RYDayInfo GetDayInfoForIndex(int inDayIndex)
	{
		RYDayInfo result = null;
		// Negative or too-large indices give null, which each caller turns into its default value.
		if (inDayIndex >= 0 && inDayIndex < mDaysDetails.Count)
		{
			result = mDaysDetails[inDayIndex];
		}
		return result;
	}

	public DailyLoginRewardCategory GetRewardBoxTypeForDay(int inDayIndex)
	{
		DailyLoginRewardCategory result = DailyLoginRewardCategory.eCommon;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.REWARD_TYPE;
		}
		return result;
	}

	public bool ShowRewardCountForDay(int inDayIndex)
	{
		bool result = true;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.SHOW_REWARD_COUNT;
		}
		return result;
	}

	public DailyLoginStreakRegainType GetStreakRegainTypeForDay(int inDayIndex)
	{
		DailyLoginStreakRegainType result = DailyLoginStreakRegainType.eNone;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.STREAK_REGAIN_TYPE;
		}
		return result;
	}

	public float GetStreakRegainIapLocalPriceForDay(int inDayIndex)
	{
		float result = 0f;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.STREAK_REGAIN_PRICE;
		}
		return result;
	}

	public string GetStreakRegainIapIdForDay(int inDayIndex)
	{
		string result = string.Empty;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.STREAK_IAP_ID;
		}
		return result;
	}

	public int GetPrimaryRewardCountForDay(int inDayIndex, DailyLoginRewardType inRewardType)
	{
		int result = 0;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.GetPrimaryRewardCount(inRewardType);
		}
		return result;
	}

	public int GetBonusRewardCountForDay(int inDayIndex, DailyLoginRewardType inRewardType)
	{
		int result = 0;
		RYDayInfo dayInfoForIndex = GetDayInfoForIndex(inDayIndex);
		if (dayInfoForIndex != null)
		{
			result = dayInfoForIndex.GetBonusRewardCount(inRewardType);
		}
		return result;
	}
}
