/*
 * Holds tournament configuration read with Json.NET and answers schedule and reward queries over
 * it. RYTournamentConfig owns an array of RYTournament entries. Each entry carries a start
 * timestamp in seconds, a duration in minutes and an array of rank brackets, and each bracket
 * lists its rewards. The lookup methods scan that array in order and return the first match, or
 * null, false or an empty list when nothing matches. RYVolatileUserData is a separate per-player
 * record whose update methods mark it dirty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZaldaLia.ClanSystem;
using UnityEngine;

namespace Almevia
{
	/// <summary>
	/// Read-only reward item: Json.NET fills the private fields through their JsonProperty names,
	/// and the getters are JsonIgnore so they are not serialized a second time.
	/// </summary>
	public class TournamentReward
	{
		[JsonProperty("type")]
		private AppleWatchRewardType mRewardType;

		[JsonProperty("count")]
		private int mCount;

		[JsonIgnore]
		public AppleWatchRewardType RewardType
		{
			get
			{
				return mRewardType;
			}
		}

		[JsonIgnore]
		public int Count
		{
			get
			{
				return mCount;
			}
		}
	}

	/// <summary>
	/// Rank bracket with inclusive bounds, so rank r belongs here when MinimumRank &lt;= r &lt;=
	/// MaximumRank. A bracket whose bounds are both 0 is the one GetTournamentReward picks for
	/// non-participants.
	/// </summary>
	public class TournamentRewardDistributionInfo
	{
		[JsonProperty("rank_min")]
		private int mMinRank;

		[JsonProperty("rank_max")]
		private int mMaxRank;

		[JsonProperty("rewards")]
		private TournamentReward[] mRewards;

		[JsonIgnore]
		public TournamentReward[] Rewards
		{
			get
			{
				return mRewards;
			}
		}

		[JsonIgnore]
		public int MinimumRank
		{
			get
			{
				return mMinRank;
			}
		}

		[JsonIgnore]
		public int MaximumRank
		{
			get
			{
				return mMaxRank;
			}
		}
	}

	public class RYCustomUserData
	{
		[JsonProperty("custom_data")]
		private RYVolatileUserData mCustomData;

		public RYVolatileUserData CustomData
		{
			get
			{
				return mCustomData;
			}
		}
	}

	/// <summary>
	/// Per-player data read under "custom_data"; mIsDirty is JsonIgnore, so it is never stored.
	/// </summary>
	public class RYVolatileUserData
	{
		[JsonProperty("uni_id")]
		private string mUniqueId;

		[JsonProperty("player_name")]
		private string m_PlayerName;

		[JsonProperty("crew_name")]
		private string m_PlayerCrewName;

		[JsonProperty("trn_det")]
		private RYIndividualTournamentManager.LocalIndividualTournamentDetail mIndividualTournamnet;

		[JsonProperty("clan_id")]
		private string mClanId;

		[JsonProperty("p_id")]
		private string mPlayerId;
		
		/// <summary>
		/// Set by every Update* method and by the Dirty setter. The UID setter writes mUniqueId
		/// without touching this flag, while UpdateUniqueId does the same write and sets it.
		/// </summary>
		[JsonIgnore]
		private bool mIsDirty;

		[JsonIgnore]
		public string UID
		{
			get
			{
				return mUniqueId;
			}
			set
			{
				mUniqueId = value;
			}
		}

		[JsonIgnore]
		public bool Dirty
		{
			get
			{
				return mIsDirty;
			}
			set
			{
				mIsDirty = value;
			}
		}

		public void UpdateClanId(string inCalnId)
		{
			mIsDirty = true;
			mClanId = inCalnId;
		}

		public void UpdatePlayerId(string inPlayerId)
		{
			mIsDirty = true;
			mPlayerId = inPlayerId;
		}

		public void UpdateUniqueId(string inUniqueId)
		{
			mIsDirty = true;
			mUniqueId = inUniqueId;
		}

		public void UpdateCrewName(string inCrewName)
		{
			mIsDirty = true;
			m_PlayerCrewName = inCrewName;
		}

		public void UpdatePlayerName(string inPlayerName)
		{
			mIsDirty = true;
			m_PlayerName = inPlayerName;
		}

		public void UpdateTournamnetId(RYIndividualTournamentManager.LocalIndividualTournamentDetail inTournamentId)
		{
			mIsDirty = true;
			mIndividualTournamnet = inTournamentId;
		}

		[JsonIgnore]
		public RYIndividualTournamentManager.LocalIndividualTournamentDetail IndividualTournament
		{
			get
			{
				return mIndividualTournamnet;
			}
		}
	}

	public class RYTournament
	{
		[JsonProperty("tid")]
		private int mTemplateId;

		[JsonProperty("desc")]
		private string mDescription;

		[JsonProperty("title")]
		private string mTitle;

		[JsonProperty("type")]
		private TournamentType mTournamentType;

		[JsonProperty("start_time")]
		private long mStartTime;

		[JsonProperty("target")]
		private long mTarget;

		[JsonProperty("dur_min")]
		private long mDurationInMin;

		[JsonProperty("c_count")]
		private int mParticipantCount;

		[JsonProperty("lb_based")]
		private bool mIsLeaderboardBased;

		[JsonProperty("goal_type")]
		private TournamentGoalType mGoalType;

		[JsonProperty("ing_type")]
		private IngredientsType[] mGoalIngredientType;

		[JsonProperty("blck_type")]
		private IngredientBlockers[] mGoalBlockerType;

		[JsonProperty("rewards_dist")]
		private TournamentRewardDistributionInfo[] mRewardsDistribution;

		[JsonIgnore]
		public int TemplateId
		{
			get
			{
				return mTemplateId;
			}
		}

		[JsonIgnore]
		public string Description
		{
			get
			{
				return mDescription;
			}
		}

		[JsonIgnore]
		public string Title
		{
			get
			{
				return mTitle;
			}
		}

		[JsonIgnore]
		public TournamentType TournamentType
		{
			get
			{
				return mTournamentType;
			}
		}

		[JsonIgnore]
		public long StartTimeStamp
		{
			get
			{
				return mStartTime;
			}
		}

		/// <summary>
		/// Treats mStartTime as seconds since 1970-01-01 00:00 with Local kind, so a value of 3600
		/// gives 01:00 local time on that day.
		/// </summary>
		[JsonIgnore]
		public DateTime StartTime
		{
			get
			{
				var start = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Local);
				start = start.AddSeconds(Convert.ToInt64(mStartTime));
				return start;

			}
		}

		[JsonIgnore]
		public long Target
		{
			get
			{
				return mTarget;
			}
		}

		/// <summary>
		/// Length in minutes, which the active-window checks in RYTournamentConfig add to
		/// StartTime.
		/// </summary>
		[JsonIgnore]
		public long Duration
		{
			get
			{
				return mDurationInMin;
			}
		}

		[JsonIgnore]
		public int ParticipantsCount
		{
			get
			{
				return mParticipantCount;
			}
		}

		[JsonIgnore]
		public bool LeaderBoardBased
		{
			get
			{
				return mIsLeaderboardBased;
			}
		}

		[JsonIgnore]
		public TournamentGoalType GoalType
		{
			get
			{
				return mGoalType;
			}
		}

		[JsonIgnore]
		public IngredientsType[] GoalIngredients
		{
			get
			{
				return mGoalIngredientType;
			}
		}

		[JsonIgnore]
		public IngredientBlockers[] GoalBlockers
		{
			get
			{
				return mGoalBlockerType;
			}
		}

		[JsonIgnore]
		public TournamentRewardDistributionInfo[] RewardsDistribution
		{
			get
			{
				return mRewardsDistribution;
			}
		}
	}

	public class RYTournamentConfig
	{
		[JsonProperty("tournaments")]
		private RYTournament[] mTournaments;

		[JsonIgnore]
		public RYTournament[] Tournaments
		{
			get
			{
				return mTournaments;
			}
		}

		/// <summary>
		/// Returns the first tournament of inType, in array order, whose window contains
		/// inCurrentTime, where the window is StartTime &lt;= now &lt; StartTime + Duration
		/// minutes. Returns null if none matches. For example, a start of 10:00 with Duration 90 is
		/// active from 10:00 up to, but not including, 11:30.
		/// </summary>
		public RYTournament GetActiveTournament(DateTime inCurrentTime, TournamentType inType)
		{
			RYTournament retVal = null;
			for (int i = 0; i < mTournaments.Length; i++)
			{
				if (mTournaments[i].TournamentType == inType)
				{
					if (inCurrentTime >= mTournaments[i].StartTime)
					{
						if (inCurrentTime < (mTournaments[i].StartTime.AddMinutes(mTournaments[i].Duration)))
						{
							retVal = mTournaments[i];
							break;
						}						
					}
				}
			}

			return retVal;
		}

		public RYTournament GetTournamentBy(int inTemplateId)
		{
			RYTournament retVal = null;
			if (null != mTournaments)
			{
				for (int i = 0; i < mTournaments.Length; i++)
				{
					if (mTournaments[i].TemplateId == inTemplateId)
					{
						retVal = mTournaments[i];
						break;
					}
				}
			}
			
			return retVal;
		}

		/// <summary>
		/// Parses the "current_time_new" PlayerPrefs string as a tick count for DateTime(long),
		/// then collects every tournament active at that time, whatever its type. Without that key
		/// the list stays empty.
		/// </summary>
		public List<int> GetActiveTournamentTemplateIds()
		{
			List<int> retVal = new List<int>();
			if (PlayerPrefs.HasKey("current_time_new"))
			{
				var lCurrentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
				for (int i = 0; i < mTournaments.Length; i++)
				{
					if (lCurrentTime >= mTournaments[i].StartTime)
					{
						if (lCurrentTime < (mTournaments[i].StartTime.AddMinutes(mTournaments[i].Duration)))
						{
							retVal.Add(mTournaments[i].TemplateId);
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Finds the first tournament with inTemplateID. For participants it returns the Rewards of
		/// the first bracket containing inRank; for non-participants it returns those of the 0..0
		/// bracket. It returns null when the template or the needed bracket is missing. For
		/// example, brackets 1..3 and 4..10 with rank 5 give the second bracket's rewards.
		/// </summary>
		public TournamentReward[] GetTournamentReward(int inRank, int inTemplateID, bool isParticipant = true)
		{
			TournamentReward[] retVal = null;
			for (int i = 0; i < mTournaments.Length; i++)
			{
				if (mTournaments[i].TemplateId == inTemplateID)
				{
					var lReward = mTournaments[i].RewardsDistribution;					
					if (isParticipant)
					{
						for (int j = 0; j < lReward.Length; j++)
						{
							if (inRank >= lReward[j].MinimumRank && inRank <= lReward[j].MaximumRank)
							{
								retVal = lReward[j].Rewards;
								break;
							}
						}
					}
					else
					{
						var lNonParticipantReward = Array.Find(lReward, r => r.MinimumRank == 0 && r.MaximumRank == 0);
						if (null != lNonParticipantReward)
						{
							retVal = lNonParticipantReward.Rewards;
						}
					}					
					// Only the first tournament with this template id is examined; later entries
					// with the same id are never reached.
					break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// True only when the template exists, a bracket contains inRank and that bracket's Rewards
		/// array is non-null. There is no non-participant path here, so rank 0 counts only if some
		/// bracket covers 0.
		/// </summary>
		public bool HasReward(int inRank, int inTemplateID)
		{
			bool retVal = false;
			TournamentReward[] lReward = null;
			for (int i = 0; i < mTournaments.Length; i++)
			{
				if (mTournaments[i].TemplateId == inTemplateID)
				{
					var lRewardDistribution = mTournaments[i].RewardsDistribution;
						for (int j = 0; j < lRewardDistribution.Length; j++)
						{
							if (inRank >= lRewardDistribution[j].MinimumRank && inRank <= lRewardDistribution[j].MaximumRank)
							{
								lReward = lRewardDistribution[j].Rewards;
								break;
							}
						}
					retVal = (null != lReward);
					break;
				}
			}

			return retVal;
		}
	}
}
