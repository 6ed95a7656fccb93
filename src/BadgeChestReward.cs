using Almevia;
using Newtonsoft.Json;

/// <summary>
/// One reward of the badge chest (badge_chest_config): what it gives and how many.
/// </summary>
public class BadgeChestReward
{
	[JsonProperty("type")]
	public AppleWatchRewardType RewardType;
	[JsonProperty("count")]
	public int Count;
}
