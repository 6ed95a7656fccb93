using Newtonsoft.Json;

namespace Almevia
{
	/// <summary>
	/// The badge chest (badge_chest_config): from "level" on, medals fill the chest up to
	/// "target"; opening it gives the rewards of the first "rewards" band holding the player's
	/// level.
	/// </summary>
	public class RYBadgeChestConfig
	{
		[JsonProperty("enabled")]
		private bool mIsEnabled;
		[JsonProperty("level")]
		private int mLevel;
		[JsonProperty("target")]
		private int mTarget;
		[JsonProperty("rewards")]
		private RYBadgeChestRewardBand[] mRewards;

		[JsonIgnore]
		public bool IsBadgeChestEnabled { get { return mIsEnabled; } }
		[JsonIgnore]
		public int Level { get { return mLevel; } }
		[JsonIgnore]
		public int Target { get { return mTarget; } }

		/// <summary>
		/// Null when no band holds inLevel.
		/// </summary>
		public BadgeChestReward[] GetRewardForLevel(int inLevel)
		{
			if (mRewards != null)
			{
				foreach (RYBadgeChestRewardBand band in mRewards)
				{
					if (inLevel >= band.mMinLevel && inLevel <= band.mMaxLevel)
						return band.mRewards;
				}
			}
			return null;
		}

		/// <summary>Inclusive level band with its rewards.</summary>
		public class RYBadgeChestRewardBand
		{
			[JsonProperty("level_min")]
			public int mMinLevel;
			[JsonProperty("level_max")]
			public int mMaxLevel;
			[JsonProperty("rewards")]
			public BadgeChestReward[] mRewards;
		}
	}

	/// <summary>
	/// The crew (clan) rules of chef_crew_config.
	/// </summary>
	public class RYChefCrewConfig
	{
		[JsonProperty("min_level_to_create")]
		private int mMinLevelToCreateCrew;
		[JsonProperty("max_capacity")]
		private int mMaxCrewCapacity;

		[JsonIgnore]
		public int MinLevelToCreateCrew { get { return mMinLevelToCreateCrew; } }
		[JsonIgnore]
		public int MaxCrewCapacity { get { return mMaxCrewCapacity; } }
	}
}
