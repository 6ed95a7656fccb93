using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// What the game offers a player the personalised-offer service (Robin Hood) finds churning,
/// read from the robinhood_churn_condition configuration file: { "&lt;ChurnType&gt;": {
/// "spinner_auto_open_type" (SpinnerAutoOpenType), "gift_box": { "after_levels", "content" } } }.
/// A gift box placed for the player is kept in the user details until it is taken.
/// </summary>
public class RYRobinhoodChurnConditionManager
{
	/// <summary>
	/// The prize the spin wheel gives when it opens by itself for a churning player.
	/// </summary>
	public enum SpinnerAutoOpenType
	{
		eNone,
		eGiftBox,
		eJackPot,
		eGoldBar
	}

	private static RYRobinhoodChurnConditionManager mGlobalRef;

	public static RYRobinhoodChurnConditionManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYRobinhoodChurnConditionManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// The entry for the player's current churn type; null when it has none.
	/// </summary>
	private Dictionary<string, object> Condition
	{
		get
		{
			ChurnType churn = RYRobinHoodEventManager.SharedInstance().GetRobinhoodChurnType();
			return RYConfigManager.Get(RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eRobinhoodChurnCondition), ((int)churn).ToString()) as Dictionary<string, object>;
		}
	}

	public SpinnerAutoOpenType GetAutoOpenSpinnerType()
	{
		return (SpinnerAutoOpenType)Convert.ToInt32(RYConfigManager.Get(Condition, "spinner_auto_open_type") ?? 0);
	}

	/// <summary>
	/// Places a gift box "after_levels" levels ahead of the player when the churn condition has
	/// one and no box is placed yet.
	/// </summary>
	public void SetCustomMaxLevelsForRobinhoodChurn()
	{
		Dictionary<string, object> giftBox = RYConfigManager.Get(Condition, "gift_box") as Dictionary<string, object>;
		if (giftBox == null || RYUserConfigManager.SharedInstance().GetRobinhoodChurnGiftDetails() != null)
			return;
		int level = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 + Convert.ToInt32(RYConfigManager.Get(giftBox, "after_levels") ?? 0);
		RYUserConfigManager.SharedInstance().SetRobinhoodChurnGiftDetails(new Dictionary<string, object>
		{
			{ "level", level },
			{ "content", RYConfigManager.Get(giftBox, "content") },
		});
	}

	/// <summary>
	/// The level of the placed gift box; -1 when none is placed.
	/// </summary>
	public int GetGiftBoxPlaceNextLevel()
	{
		return Convert.ToInt32(RYConfigManager.Get(RYUserConfigManager.SharedInstance().GetRobinhoodChurnGiftDetails(), "level") ?? -1);
	}

	public Dictionary<string, object> GetRobinhoodGiftContentDetils()
	{
		return RYConfigManager.Get(RYUserConfigManager.SharedInstance().GetRobinhoodChurnGiftDetails(), "content") as Dictionary<string, object>;
	}

	public void RemoveRobinhoodGiftData()
	{
		RYUserConfigManager.SharedInstance().DeleteRobinhoodGiftEntry();
	}
}
