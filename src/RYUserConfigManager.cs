/*
 * Keeps the player's saved state in one process-wide instance made of nested string-keyed
 * dictionaries. They are loaded from JSON files on first access and written back only by explicit
 * save calls. User details, crucial progress (currencies, chef purchases and upgrades),
 * achievements, normal and special-event level progress, session minutes and per-level play data
 * each have their own dictionary and file. Many accessors first ask the special event manager
 * whether the special-event screen is active, then use the special-event dictionaries instead of
 * the normal ones. Most setters change memory only, so SaveUpdatedUserData, SaveSessionData or
 * SaveLevelProgress must run afterwards. The same history feeds the churn, skill, addiction,
 * spending and booster classes that applyDDA turns into per-level max-attempt offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// User settings manager to manage the settings of user.
/// </summary>
public class RYUserConfigManager 
{

	#region TagConnstants
	/// <summary>
	/// These strings are keys inside the persisted JSON dictionaries. Renaming one makes the values
	/// saved by earlier runs unreachable, because every lookup matches the exact string.
	/// </summary>
	private const string kChefUpgradeKey = "chef_upgrades";
	private const string kChefPurchaseKey = "chef_purchase";
	private const string kUserCreditBalanceKey = "credit_balance";
	private const string kUserVirtualItemBalanceKey = "virtual_item_balance";
	private const string kAchivementProgress = "achievement_progress";
	private const string kUserVirtualItemUsedKey = "virtual_item_used";
	private const string kUserTutorialProgressKey = "tutorial_progress";
	private const string kFailedAttempts = "level_failed_attempts";
	private const string kNearFailedAttempts = "level_near_failed_attempts";
	private const string kFailedAttemptsBalancing = "level_failed_attempts_for_balancing";
	private const string kSkillCardTutLeo = "skill_cards_tut_leo";
	private const string kSkillCardTutBob = "skill_cards_tut_bob";
	private const string kSpecialEventTimeCount = "special_event_time_count";
	/// <summary>
	/// kLevels and kLevelNo build the nested path details[LEVELS]["level_N"], where N is the level
	/// number. That path holds per-level attempt counts, player category and tutorial completion.
	/// </summary>
	private const string kLevels = "LEVELS";
	private const string kLevelNo = "level_";
	private const string kChefLaunchDisplay = "chef_launch";
	private const string kSpinWheelState = "spin_wheel_state";
	private const string kSpinCount = "spin_count";
	/// <summary>
	/// Public so other code can reach the first-purchase and rank-one entries in UserDetails
	/// directly.
	/// </summary>
	public const string kFirstPurchaseID = "first_purchase_id";
	public const string kLevelNumberWithFirstRank = "level_number_with_first_rank";
	private const string kStopButtonTapCount = "stop_button_count";
	private const string kFreeSpinCount = "free_spin_count";
	private const string kGoldStopButtonTapCount = "stop_gold_button_count";
	private const string kTotalSpinCount = "total_spin_count";
	private const string kTotalWinStreak = "total_win_streak";
	private const string kFirstTappedDate = "first_tap_dates";
	private const string kJackpotFlag = "jackpot_Flag";
	private const string kNoOfDays = "no_Of_days";
	private const string kTimeCount = "time_count";
	private const string kItemNumber = "item_number";
	private const string kButtonTap = "button_Tap";
	private const string kSessionDetails = "session_details";
	private const string kDDAAttemptsDetails = "dda_attempts";
	private const string kCreditedGoldThroughLogicKey = "gold_credit_balance";
	private const string kCreditedStarThroughLogicKey = "star_credit_balance";
	private const string kChefJournalDay = "chef_journal_day";
	private const string kChefJournalStar = "chef_journal_star";
	private const string kChefJournalOpen = "chef_journal_open";
	private const string kSessionEndTime = "session_end_time";
	private const string kNoMoreLivesPurchased = "no_more_lives_purchased_count";
	private const string kPayerStatus = "payer_status";
	private const string kIAPCostStatus = "iap_cost_status";
	private const string kIAPCountStatus = "iap_count_status";
	private const string kMagicWandTutShown = "magicwand_tut_status";
	private const string kSubscriptionInfoDetail = "subscription_info_detail";
	private const string kSubscriptionPackIdsCount = "subscription_packid_count";
	private const string kSubscriptionAndroidRecipt = "subscription_android_recipt";
	private const string kSocialActivity = "social_activity";
	private const string kGoldSinkLocation = "gold_sink_location";
	private const string kRobinhoodChefPurchase = "robinhood_chef_purchase";
	private const string kUserAttributionStatus = "attribution_status";
	private const string kSpecialEventOverdctn = "special_event_over_dctn";
	private const string kHeartCounts = "heart_counts";

	#endregion

	#region Members
	/// <summary>
	/// Each dictionary mirrors one JSON file under persistentDataPath. The constructor fills them,
	/// and the save and sync methods write them back.
	/// </summary>
	Dictionary<string,object> mLevelProgress = null;
	Dictionary<string,object> mCrucialUserProgress = null;
	Dictionary<string,object> mAchievementProgress = null;
	/// <summary>
	/// The constructor replaces this with whatever the userPlayData file deserializes to, which can
	/// be null. writeUserPlayDataToFile and GetSpendingsOfLevel check for null before using it.
	/// </summary>
	Dictionary<string,object> mUserPlayData = new Dictionary<string, object>();
	Dictionary<string,object> mUserSessionData = null;
	/// <summary>
	/// Field names inside each "level_N" entry of the level progress dictionaries.
	/// SaveLevelProgress writes them, and the replay and badge getters read them.
	/// </summary>
	string kReplayCount = "replay_count";
	string kScore = "score";
	string kBadgeCount = "badgeCount";
	#endregion

	#region Singleton Implementation

	/// <summary>
	/// Created lazily by SharedInstance. It holds the only instance, so every caller shares the
	/// same dictionaries.
	/// </summary>
	static RYUserConfigManager mGlobalRef = null;
	
	/// <summary>
	/// Loads every file in turn and replaces any null result with an empty dictionary, so later
	/// lookups can call ContainsKey without a null check. The special-event details, crucial
	/// progress, user details and achievement dictionaries must all be loaded before
	/// PerformDataSplitInUserDetailForOldUsers runs, because it moves keys between them.
	/// </summary>
	private RYUserConfigManager()
	{
		m_specialEventLevelProgress = new Dictionary<string, object>();
		// The file result replaces the empty dictionary made just before. A missing or unparsable
		// file gives null here, and that is fixed further down.
		m_specialEventLevelProgress = Json.Deserialize(RYUtilities.LoadFromFile("special_event_level_progress")) as Dictionary<string,object>;
		mUserSessionData = new Dictionary<string, object>();
		mUserSessionData = Json.Deserialize(RYUtilities.LoadFromFile("user_session_data")) as Dictionary<string,object>;
		mUserPlayData = new Dictionary<string, object>();
		mUserPlayData = Json.Deserialize(RYUtilities.LoadFromFile("userPlayData")) as Dictionary<string,object>;
		// Loads the special-event user details only while the field is still null, falling back to
		// an empty dictionary.
		LoadSpecialEventUserDetail();
		mCrucialUserProgress = Json.Deserialize(RYUtilities.LoadFromFile("crucial_user_progress")) as Dictionary<string,object>;
		if(mCrucialUserProgress == null)
		{
			mCrucialUserProgress = new Dictionary<string, object>();
		}

		mUserDetails = Json.Deserialize(RYUtilities.LoadFromFile("user_details")) as Dictionary<string,object>;
		if(mUserDetails == null)
		{
			mUserDetails = new Dictionary<string, object>();
		}

		// This file name must match the name used by SaveUpdatedAchievementProgress and
		// SyncAchievementProgress exactly, or saves and loads will use different files.
		mAchievementProgress = Json.Deserialize(RYUtilities.LoadFromFile("achievement_progresss")) as Dictionary<string,object>;
		if(mAchievementProgress == null)
		{
			mAchievementProgress = new Dictionary<string, object>();
		}
		// Moves chef, currency and achievement keys out of user details into crucial progress and
		// achievement progress. This gives every save the current layout before anything reads it.
		PerformDataSplitInUserDetailForOldUsers();
		mLevelProgress = new Dictionary<string,object>();
		mLevelProgress = Json.Deserialize(RYUtilities.LoadFromFile("level_progress")) as Dictionary<string,object>;
		if(mLevelProgress != null)
		{
			// Copies the number of recorded levels into PlayerPrefs "current_level".
			// SaveLevelProgress and SyncLevelData refresh it after each change.
			PlayerPrefs.SetInt("current_level",mLevelProgress.Count);
		}

		if(mLevelProgress == null) {

			mLevelProgress = new Dictionary<string,object>();
		}
		if(m_specialEventLevelProgress == null)
		{
			m_specialEventLevelProgress= new Dictionary<string, object>();
		}
		if(mUserSessionData == null)
		{
			mUserSessionData = new Dictionary<string, object>();
		}

		// Seeds placeholder keys with null so the key always exists. Readers cast the value with
		// "as" and fall back to an empty dictionary, so a null value reads the same as no data.
		if(!mCrucialUserProgress.ContainsKey(kChefUpgradeKey))
		{
			mCrucialUserProgress.Add(kChefUpgradeKey, null);
		}
		if(!mCrucialUserProgress.ContainsKey(kChefPurchaseKey))
		{
			mCrucialUserProgress.Add(kChefPurchaseKey, null);
		}
		if(!mCrucialUserProgress.ContainsKey(kUserCreditBalanceKey))
		{
			mCrucialUserProgress.Add(kUserCreditBalanceKey, null);
		}

		// Same seeding for user-detail keys. The skill card tutorial flags start at 0, which
		// GetSkillcardTutorialProgress reads as not done.
		if(!mUserDetails.ContainsKey(kUserVirtualItemUsedKey))
		{
			mUserDetails.Add(kUserVirtualItemUsedKey, null);
		}

		if(!mUserDetails.ContainsKey(kSkillCardTutLeo))
		{
			mUserDetails.Add(kSkillCardTutLeo, 0);
		}
		if(!mUserDetails.ContainsKey(kSkillCardTutBob))
		{
			mUserDetails.Add(kSkillCardTutBob, 0);
		}
		if(!mUserDetails.ContainsKey("annoucement_info"))
		{
			mUserDetails.Add("annoucement_info", null);
		}
		if(!mUserDetails.ContainsKey("inGameBoosterBalance"))
		{
			mUserDetails.Add("inGameBoosterBalance", null);
		}
		// Guarantees that "paygates" holds a list, replacing a stored null. isPayGateUnlocked and
		// saveUnlockedPayGate can then cast it directly.
		if (!mUserDetails.ContainsKey ("paygates")) {

			mUserDetails.Add ("paygates", new List<object> ());
		} else {
			if (mUserDetails ["paygates"] == null) {
				
				mUserDetails ["paygates"] = new List<object> ();
			}
		}
	}

	/// <summary>
	/// The first call creates the instance and so runs every file load in the constructor; later
	/// calls return the same object. There is no locking around the null check.
	/// </summary>
	public static RYUserConfigManager SharedInstance()
	{
		if(mGlobalRef == null)
		{ 
			mGlobalRef = new RYUserConfigManager(); 
		}
		return mGlobalRef;
	}

	#endregion

	#region ConstructorAndProperties

	/// <summary>
	/// DDA state. applyDDA computes the classifications, which are exposed read-only through the
	/// USER_* properties. The ignore flags stop a factor from being chosen again after its effect
	/// window ends.
	/// </summary>
	bool mInAppPurchaseEffect = false;
	Almevia.ChurnType mPlayerChurnType;
	/// <summary>
	/// CheckDDAFactorConsidered sets this after a churn factor's window finishes. From then on
	/// GetChurningEquivalentDDAFactor returns eNone for the life of the instance.
	/// </summary>
	bool mIsIgnoreChurning;

	Almevia.PlayerSkillLevel mPlayerSkillLevel;

	Almevia.AddictionType mPlayerAddictionType;
	/// <summary>
	/// Set when addiction cannot be measured, or after an addiction factor's window ends.
	/// GetAddictionEquivalentDDAFactor then reports eNone.
	/// </summary>
	bool mIsIgnoreAddiction;

	Almevia.SpendingType mPlayerSpendingType;

	Almevia.BoosterAccumulatorType mPlayerBoosterAccumulatorType;

	Almevia.DDAFactors mPlayerDDAFactor;

	/// <summary>
	/// GetInAppPurchaseEquivalentDDAFactor reads this flag. CheckDDAFactorConsidered clears it once
	/// an in-app purchase effect window has run.
	/// </summary>
	public bool IN_APP_PURCHASE
	{
		get{return mInAppPurchaseEffect;}
		set { mInAppPurchaseEffect = value; }
	}
	public Almevia.ChurnType USER_CHURN_TYPE
	{
		get{return mPlayerChurnType;}
	}
	public Almevia.PlayerSkillLevel USER_SKILL_LEVEL
	{
		get{return mPlayerSkillLevel;}
	}

	/// <summary>
	/// Writable because applyDDA does not compute addiction itself. It uses whatever value was last
	/// assigned here, typically a GetAddictionType result.
	/// </summary>
	public Almevia.AddictionType USER_ADDICTION_TYPE
	{
		get{return mPlayerAddictionType;}
		set { mPlayerAddictionType = value; }
	}

	public Almevia.SpendingType USER_SPENDING_TYPE
	{
		get{return mPlayerSpendingType;}
	}
	public Almevia.BoosterAccumulatorType USER_BOOSTER_ACCUMULATOR_TYPE
	{
		get{return mPlayerBoosterAccumulatorType;}
	}

	public Almevia.DDAFactors USER_DDA_FACTOR
	{
		get{return mPlayerDDAFactor;}
	}

	public Dictionary<string,object> UserDetails
	{
		get{return mUserDetails;}
	}
	Dictionary<string,object> mUserDetails = null;
	Dictionary<string,object> m_specialEventLevelProgress = null;
	/// <summary>
	/// These version-upgrade flags live in memory only and are never written to a file.
	/// </summary>
	public bool IS_VERSION_UPGRADED
	{
		get{return m_versionUpgradeSucess;}
		set{m_versionUpgradeSucess = value;}
	}
	public bool SHOULD_DISPLAY_VERSION_UPGRADE
	{
		get { return m_versionUpgradeDisplayed;}
		set { m_versionUpgradeDisplayed = value; }
	}
	bool m_versionUpgradeDisplayed = false;
	bool m_versionUpgradeSucess = false;
	/// <summary>
	/// Special-event counterpart of mUserDetails. The attempt-count and chef-upgrade methods use it
	/// while the special-event screen is active, and it is saved to "special_event_user_details".
	/// </summary>
	Dictionary<string,object> m_SpecialEventUserDetails = null;
	Dictionary<string, object> m_simpleUIVrsnUpgradeDctn;
	public Dictionary<string, object> VERSION_UPGRADE_SIMPLE_UI_DETAIL
	{
		get {return m_simpleUIVrsnUpgradeDctn;}
		set{m_simpleUIVrsnUpgradeDctn=value; }
	}
	int m_actionCounts = 0; // Variable used to count max of 100 actions for apsalar
	#endregion

	#region UserAttributes

	/// <summary>
	/// Gets the failed attempt count for level.
	/// </summary>
	/// <returns>The failed attempt count for level.</returns>
	/// <param name="inLevel">In level.</param>
	public int getFailedAttemptCountForLevel( int inLevel)
	{
		// Walks details[LEVELS]["level_N"]["level_failed_attempts"] in the special-event or normal
		// dictionary; for level 7 the middle key is "level_7". Any missing step leaves the result
		// at 0.
		int sourceValue = 0;
		// The writers updateFailedAttemptsCountForLevel and
		// setBalancingFailedAttemptsCountForLevel use the same flag to pick their dictionary, so
		// reads and writes stay on the same store.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttempts))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kFailedAttempts]);
					}
				}
			}

		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttempts))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kFailedAttempts]);
					}
				}
			}

		}
		return sourceValue;
	}

	public Almevia.PlayerCategoryType getSavedPlayerCategoryTypeForLevel(int inLevel)
	{

		// Defaults to eCasualPlayer when the level has no "cat" entry. The stored integer is cast
		// back to the enum, so enum values must keep their numbers.
		Almevia.PlayerCategoryType sourceValue = Almevia.PlayerCategoryType.eCasualPlayer;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey("cat"))
					{
						sourceValue = (Almevia.PlayerCategoryType)Convert.ToInt32(sourceLevel1Info["cat"]);
					}
				}
			}
		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey("cat"))
					{
						sourceValue = (Almevia.PlayerCategoryType)Convert.ToInt32(sourceLevel1Info["cat"]);
					}
				}
			}

		}
		return sourceValue;
	}

	/// <summary>
	/// Ratio of failed attempts to near-miss failures, with zero near misses treated as one to
	/// avoid dividing by zero. Example: 6 failures and 2 near misses give 3.0; 6 failures and none
	/// give 6.0.
	/// </summary>
	public float DuckYouFactorForLevel(int level)
	{
		//International Logic
		int attempts = getFailedAttemptCountForLevel(level);
		int nearAttempts = getNearFailedAttemptCountForLevel(level);

		nearAttempts = nearAttempts==0?1:nearAttempts;

		float factor = (float)attempts / (float)nearAttempts;

		return factor;
	}

	/// <summary>
	/// Near misses as a percentage of failed attempts. Example: 4 failures with 1 near miss give
	/// 25. With no failures it returns 101, above the 100 reached when every failure was a near
	/// miss.
	/// </summary>
	public float  DuckYouPercentage(int level)
	{
		int attempts = getFailedAttemptCountForLevel(level);
		int nearAttempts = getNearFailedAttemptCountForLevel(level);

		float percentage = 0.0f;;
		if(attempts == 0)
		{
			//in case she can't fail to begin with, ensure highest percentage.
			percentage = 101.0f;
		}
		else
		{
			percentage = 100.0f * ((float)nearAttempts/ (float)attempts);
		}

		return percentage;
	}

	/// <summary>
	/// Gets the near failed attempt count for level.
	/// </summary>
	/// <returns>The near failed attempt count for level.</returns>
	/// <param name="inLevel">In level.</param>
	public int getNearFailedAttemptCountForLevel( int inLevel)
	{
		// Same lookup path as getFailedAttemptCountForLevel, but for the near-miss counter.
		// Returns 0 when the level or the key is absent.
		int sourceValue = 0;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kNearFailedAttempts))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kNearFailedAttempts]);
					}
				}
			}

		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kNearFailedAttempts))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kNearFailedAttempts]);
					}
				}
			}
		}
		return sourceValue;
	}
	/// <summary>
	/// Sets the state of the spin wheel.
	/// </summary>
	/// <param name="goldValue">Gold value.</param>
	public void SetSpinWheelState(int goldValue)
	{
		// Overwrites the stored state once the key exists. GetSpinWheelState seeds the key with 0
		// on its first read, so after a read every later set takes this branch.
		if(mUserDetails.ContainsKey(kSpinWheelState))
		{
			mUserDetails[kSpinWheelState] = goldValue;
			return;
		}
		mUserDetails.Add(kSpinWheelState, 0);

	} 

	/// <summary>
	/// Sets the index of the current daily login.
	/// </summary>
	/// <param name="inIndex">In index.</param>
	public void SetCurrentDailyLoginIndex(int inIndex)
	{
		// Indexer assignment creates the key on first use and overwrites it afterwards, so no
		// ContainsKey check is needed. The next three daily-login setters work the same way.
		mUserDetails["cur_login_index"]=inIndex;
	}

	/// <summary>
	/// Sets the index of the previous daily login.
	/// </summary>
	/// <param name="inIndex">In index.</param>
	public void SetPrevDailyLoginIndex(int inIndex)
	{
		mUserDetails["sav_login_index"]=inIndex;
	}

	/// <summary>
	/// Sets the daily login claimed for today.
	/// </summary>
	/// <param name="isClaimed">If set to <c>true</c> is claimed.</param>
	public void SetDailyLoginClaimedForToday(bool isClaimed)
	{
		mUserDetails["login_claimed"]=isClaimed;
	}

	/// <summary>
	/// Sets the daily login saved date.
	/// </summary>
	/// <param name="inSavedDate">In saved date.</param>
	public void SetDailyLoginSavedDate(string inSavedDate)
	{
		mUserDetails["saved_date"]=inSavedDate;
	}

	/// <summary>
	/// Sets the login reward claim status for day.
	/// </summary>
	/// <param name="inDayIndex">In day index.</param>
	/// <param name="inClaimStatus">In claim status.</param>
	public void SetLoginRewardClaimStatusForDay(int inDayIndex,RewardClaimStatus inClaimStatus)
	{
		// Claim statuses are kept in a list indexed by day, one slot per day up to the daily login
		// config's maximum. Each slot holds a RewardClaimStatus as an integer.
		if(mUserDetails.ContainsKey("claim_info"))
		{
			List<object> list=mUserDetails["claim_info"] as List<object>;
			// A stored null is rebuilt as a list of zeros, one per configured day, before the
			// status is written.
			if(list==null)
			{
				list = new List<object>();
				int count=0;
				while(count < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays())
				{
					list.Add(0);
					count++;
				}
			}
			// Indices outside the list are ignored here and the stored list stays unchanged.
			if(inDayIndex < list.Count && inDayIndex >= 0)
			{
				list[inDayIndex]=(int)inClaimStatus;
			}
			mUserDetails["claim_info"]=list;
		}
		else
		{
			// First write: builds the zero-filled list of configured length, sets the requested
			// day, and stores it under "claim_info".
			List<object> list = new List<object>();
			int count=0;
			while(count < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays())
			{
				list.Add(0);
				count++;
			}
			list[inDayIndex]=(int)inClaimStatus;
			mUserDetails.Add("claim_info",list);
		}
	}

	/// <summary>
	/// Gets the login reward claim status for day.
	/// </summary>
	/// <returns>The login reward claim status for day.</returns>
	/// <param name="inDayIndex">In day index.</param>
	public RewardClaimStatus GetLoginRewardClaimStatusForDay(int inDayIndex)
	{
		// A missing key or an out-of-range day gives eCannotClaimYet. Otherwise the stored integer
		// is cast back to the enum.
		RewardClaimStatus sourceValue = RewardClaimStatus.eCannotClaimYet;
		if(mUserDetails.ContainsKey("claim_info"))
		{
			List<object> list=mUserDetails["claim_info"] as List<object>;
			if(inDayIndex < list.Count && inDayIndex >= 0)
			{
				sourceValue=(RewardClaimStatus)Convert.ToInt32(list[inDayIndex]);
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the index of the current daily login.
	/// </summary>
	/// <returns>The current daily login index.</returns>
	public int GetCurrentDailyLoginIndex()
	{
		// -1 means no current login index has been recorded yet. The previous-index getter below
		// defaults to 0 instead.
		int sourceValue=-1;
		if(mUserDetails.ContainsKey("cur_login_index"))
		{
			sourceValue=Convert.ToInt32(mUserDetails["cur_login_index"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the index of the previous daily login.
	/// </summary>
	/// <returns>The previous daily login index.</returns>
	public int GetPrevDailyLoginIndex()
	{
		int sourceValue=0;
		if(mUserDetails.ContainsKey("sav_login_index"))
		{
			sourceValue=Convert.ToInt32(mUserDetails["sav_login_index"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Determines whether this instance is daily login claimed for today.
	/// </summary>
	/// <returns><c>true</c> if this instance is daily login claimed for today; otherwise, <c>false</c>.</returns>
	public bool IsDailyLoginClaimedForToday()
	{
		bool sourceValue=false;
		if(mUserDetails.ContainsKey("login_claimed"))
		{
			sourceValue=Convert.ToBoolean(mUserDetails["login_claimed"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the daily login saved date.
	/// </summary>
	/// <returns>The daily login saved date.</returns>
	public string GetDailyLoginSavedDate()
	{
		string sourceValue=string.Empty;
		if(mUserDetails.ContainsKey("saved_date"))
		{
			sourceValue=mUserDetails["saved_date"].ToString();
		}
		return sourceValue;
	}

	/// <summary>
	/// Determines whether this instance is daily login intro done.
	/// </summary>
	/// <returns><c>true</c> if this instance is daily login intro done; otherwise, <c>false</c>.</returns>
	public bool IsDailyLoginIntroDone()
	{
		bool sourceValue=false;
		if(mUserDetails.ContainsKey("login_intro"))
		{
			sourceValue=Convert.ToBoolean(mUserDetails["login_intro"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the daily login intro done.
	/// </summary>
	/// <param name="isDone">If set to <c>true</c> is done.</param>
	public void SetDailyLoginIntroDone(bool isDone)
	{
		mUserDetails["login_intro"]=isDone;
	}

	/// <summary>
	/// Gets the daily login cycle.
	/// </summary>
	/// <returns>The daily login cycle.</returns>
	public int GetDailyLoginCycle()
	{
		// Cycles count from 1, so a player with no stored cycle is in the first one.
		int sourceValue=1;
		if(mUserDetails.ContainsKey("login_cycle"))
		{
			sourceValue=Convert.ToInt32(mUserDetails["login_cycle"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the daily login cycle.
	/// </summary>
	/// <param name="currentCycle">Current cycle.</param>
	public void SetDailyLoginCycle(int currentCycle)
	{
		mUserDetails["login_cycle"]=currentCycle;
	}

	public void SetDayCompleteType(Almevia.DailyLoginDayCompleteType inType)
	{
		mUserDetails["day_complt_typ"] = (int)inType;
	}

	public Almevia.DailyLoginDayCompleteType GetDayCompleteType()
	{
		// Falls back to Normal when no type is stored. ClearDayCompleteType removes the key, so
		// the next read returns Normal again.
		Almevia.DailyLoginDayCompleteType sourceValue = Almevia.DailyLoginDayCompleteType.Normal;
		if(mUserDetails.ContainsKey("day_complt_typ"))
		{
			sourceValue=(Almevia.DailyLoginDayCompleteType)Convert.ToInt32(mUserDetails["day_complt_typ"]);
		}
		return sourceValue;
	}

	public void ClearDayCompleteType()
	{
		if(mUserDetails.ContainsKey("day_complt_typ"))
		{
			mUserDetails.Remove("day_complt_typ");
		}
	}

	/// <summary>
	/// Gets the state of the spin wheel.
	/// </summary>
	/// <returns>The spin wheel state.</returns>
	public int GetSpinWheelState()
	{
		// A missing key is created with 0 while 0 is returned, so the first read also seeds
		// storage.
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kSpinWheelState))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kSpinWheelState]);
		}
		else
		{
			mUserDetails.Add(kSpinWheelState, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the spin button count.
	/// </summary>
	/// <param name="SpinCount">Spin count.</param>
	public void SetSpinButtonCount(int SpinCount)
	{
		// Same overwrite-or-seed pattern as SetSpinWheelState; GetSpinButtonCount seeds the key on
		// its first read.
		if(mUserDetails.ContainsKey(kSpinCount))
		{
			mUserDetails[kSpinCount] = SpinCount;
			return;
		}
		mUserDetails.Add(kSpinCount, 0);
	}

	/// <summary>
	/// Gets the spin button count.
	/// </summary>
	/// <returns>The spin button count.</returns>
	public int GetSpinButtonCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kSpinCount))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kSpinCount]);
		}
		else
		{
			mUserDetails.Add(kSpinCount, 0);
		}
		return sourceValue;
	}


	#region InAppPurchase

	/// <summary>
	/// Determines whether the IAP identifier is present.
	/// </summary>
	/// <returns><c>true</c>, if IAP was ided, <c>false</c> otherwise.</returns>
	/// <param name="iapID">Iap I.</param>
	public bool IsIAPIDPresent( string iapID)
	{
		
		return true;
	}

	/// <summary>
	/// Saves the purchased identifier.
	/// </summary>
	public void SavePurchasedId( string iapID)
	{
		// Keeps a dictionary mapping purchased product ids to true under "first_purchase_id",
		// created on the first purchase. An id already present is left alone, so each id is
		// recorded once.
		if(!mUserDetails.ContainsKey(kFirstPurchaseID))
		{
			Dictionary<string, object> firstPurchaseList=new Dictionary<string, object>();
			mUserDetails [kFirstPurchaseID] = firstPurchaseList;
		}
		Dictionary<string, object> firstPurchaseDetail=mUserDetails [kFirstPurchaseID] as Dictionary<string, object>;
		if(!firstPurchaseDetail.ContainsKey(iapID))
		{
			firstPurchaseDetail.Add (iapID, true);
			mUserDetails [kFirstPurchaseID] = firstPurchaseDetail;
		}
	}

	/// <summary>
	/// Sets the users level count in rank one.
	/// </summary>
	/// <param name="UsersLevelCountInRankOne">Users level count in rank one.</param>
	public void SetUsersLevelCountInRankOne(List<int> UsersLevelCountInRankOne)
	{
		if(mUserDetails.ContainsKey(kLevelNumberWithFirstRank))
		{
			mUserDetails[kLevelNumberWithFirstRank] = UsersLevelCountInRankOne;
			return;
		}
		mUserDetails.Add(kLevelNumberWithFirstRank, 0);
	}

	/// <summary>
	/// Gets the users level count in rank one.
	/// </summary>
	/// <returns>The users level count in rank one.</returns>
	public List<int> GetUsersLevelCountInRankOne()
	{
		List<int> sourceValue = new List<int>();
		if(mUserDetails.ContainsKey(kLevelNumberWithFirstRank))
		{
			sourceValue = mUserDetails[kLevelNumberWithFirstRank] as List<int>;
		}
		else
		{
			mUserDetails.Add(kLevelNumberWithFirstRank,0);
		}
		return sourceValue;
	}

	#endregion

	/// <summary>
	/// Sets the stop button tap count.
	/// </summary>
	/// <param name="SpinCount">Spin count.</param>
	public void SetStopButtonCount(int SpinCount)
	{
		// Stop button counts follow the same pattern: the getter seeds 0, and the setter
		// overwrites once the key exists.
		if(mUserDetails.ContainsKey(kStopButtonTapCount))
		{
			mUserDetails[kStopButtonTapCount] = SpinCount;
			return;
		}
		mUserDetails.Add(kStopButtonTapCount, 0);
	}

	/// <summary>
	/// Sets the gold stop button tap count.
	/// </summary>
	/// <param name="SpinCount">Spin count.</param>
	public void SetGoldStopButtonCount(int SpinCount)
	{
		if(mUserDetails.ContainsKey(kGoldStopButtonTapCount))
		{
			mUserDetails[kGoldStopButtonTapCount] = SpinCount;
			return;
		}
		mUserDetails.Add(kGoldStopButtonTapCount, 0);
	}



	/// <summary>
	/// The status is stored as given, null included. GetUserAttributionStatus returns null both for
	/// a stored null and for a missing key.
	/// </summary>
	public void SetUserAttributionStatus(string inStatus)
	{
		mUserDetails[kUserAttributionStatus] = inStatus;
	}

	public string GetUserAttributionStatus()
	{
		string sourceValue=null;
		if(mUserDetails.ContainsKey(kUserAttributionStatus))
		{
			sourceValue = mUserDetails[kUserAttributionStatus] == null ? null : mUserDetails[kUserAttributionStatus].ToString();
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the gold stop button tap count.
	/// </summary>
	/// <returns>The gold stop button count.</returns>
	public int GetGoldStopButtonCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kGoldStopButtonTapCount))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kGoldStopButtonTapCount]);
		}
		else
		{
			mUserDetails.Add(kGoldStopButtonTapCount, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the stop button tap count.
	/// </summary>
	/// <returns>The stop button count.</returns>
	public int GetStopButtonCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kStopButtonTapCount))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kStopButtonTapCount]);
		}
		else
		{
			mUserDetails.Add(kStopButtonTapCount, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the free spin count.
	/// </summary>
	/// <param name="SpinCount">Spin count.</param>
	public void SetFreeSpinCount(int SpinCount)
	{
		// resetFreeButtonCountForScbscriptions reads and rewrites this free spin count through the
		// Get/Set pair below.
		if(mUserDetails.ContainsKey(kFreeSpinCount))
		{
			mUserDetails[kFreeSpinCount] = SpinCount;
			return;
		}
		mUserDetails.Add(kFreeSpinCount, 0);
	}

	/// <summary>
	/// Gets the free spin count.
	/// </summary>
	/// <returns>The free spin count.</returns>
	public int GetFreeSpinCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kFreeSpinCount))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kFreeSpinCount]);
		}
		else
		{
			mUserDetails.Add(kFreeSpinCount, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the ignore booster pile till turn.
	/// </summary>
	/// <param name="i">The index.</param>
	public void SetIgnoreBoosterPileTillTurn(int i)
	{
		// Unlike the spin counters, the first call stores the passed turn number directly.
		if(mUserDetails.ContainsKey("ing_turn"))
		{
			mUserDetails["ing_turn"] = i;
			return;
		}
		mUserDetails.Add("ing_turn", i);
	}

	/// <summary>
	/// Gets the ignore booster pile till turn.
	/// </summary>
	/// <returns>The ignore booster pile till turn.</returns>
	public int GetIgnoreBoosterPileTillTurn()
	{
		// Returns 0 when no turn has been stored; reading does not create the key.
		int sourceValue = 0;
		if(mUserDetails.ContainsKey("ing_turn"))
		{
			sourceValue =  Convert.ToInt32(mUserDetails["ing_turn"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the total spin button count.
	/// </summary>
	/// <param name="SpinCount">Spin count.</param>
	public void SetTotalSpinButtonCount(int SpinCount)
	{
		if(mUserDetails.ContainsKey(kTotalSpinCount))
		{
			mUserDetails[kTotalSpinCount] = SpinCount;
			return;
		}
		mUserDetails.Add(kTotalSpinCount, 1);
	}

	/// <summary>
	/// Gets the total spin button count.
	/// </summary>
	/// <returns>The total spin button count.</returns>
	public int GetTotalSpinButtonCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kTotalSpinCount))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kTotalSpinCount]);
		}
		else
		{
			mUserDetails.Add(kTotalSpinCount, 1);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the win streak count.
	/// </summary>
	/// <param name="WinStreakCount">Win streak count.</param>
	public void SetWinStreakCount(int WinStreakCount)
	{
		// The win streak is stored as passed on both first and later calls. GetWinStreakCount
		// seeds 0 when the key is absent.
		if(mUserDetails.ContainsKey(kTotalWinStreak))
		{
			mUserDetails[kTotalWinStreak] = WinStreakCount;
			return;
		}
		mUserDetails.Add(kTotalWinStreak, WinStreakCount);
	}

	/// <summary>
	/// Gets the win streak count.
	/// </summary>
	/// <returns>The win streak count.</returns>
	public int GetWinStreakCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kTotalWinStreak))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kTotalWinStreak]);
		}
		else
		{
			mUserDetails.Add(kTotalWinStreak, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the jackpot flag.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetJackpotFlag(bool flag)
	{
		if(mUserDetails.ContainsKey(kJackpotFlag))
		{
			mUserDetails[kJackpotFlag] = flag;
			return;
		}
		mUserDetails.Add(kJackpotFlag, false);
	}

	/// <summary>
	/// Gets the jackpot flag.
	/// </summary>
	/// <returns>The jackpot flag.</returns>
	public bool GetJackpotFlag()
	{
		// Reads the flag with Convert.ToBoolean; a missing key is seeded as false.
		bool sourceValue = false;
		if(mUserDetails.ContainsKey(kJackpotFlag))
		{
			sourceValue = Convert.ToBoolean(mUserDetails[kJackpotFlag]);
		}
		else
		{
			mUserDetails.Add(kJackpotFlag, false);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the first tapped date.
	/// </summary>
	/// <param name="TapDate">Tap date.</param>
	public void SetFirstTappedDate(long TapDate)
	{
		// Stores the first tap value as a long; the unit is chosen by callers. GetFirstTappedDate
		// returns 0 and seeds 0 when nothing is stored.
		if(mUserDetails.ContainsKey(kFirstTappedDate))
		{
			mUserDetails[kFirstTappedDate] = TapDate;
			return;
		}
		mUserDetails.Add(kFirstTappedDate, TapDate);
	}

	/// <summary>
	/// Gets the first tapped date.
	/// </summary>
	/// <returns>The first tapped date.</returns>
	public long GetFirstTappedDate()
	{
		long sourceValue = 0;
		if(mUserDetails.ContainsKey(kFirstTappedDate))
		{
			sourceValue = Convert.ToInt64(mUserDetails[kFirstTappedDate]);
		}
		else
		{
			mUserDetails.Add(kFirstTappedDate, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the target time.
	/// </summary>
	/// <param name="TimeSpend">Time spend.</param>
	public void SetTargetTime(long TimeSpend)
	{
		// Target time under "time_count". GetTargetTime seeds 0 on its first read.
		if(mUserDetails.ContainsKey(kTimeCount))
		{
			mUserDetails[kTimeCount] = TimeSpend;
			return;
		}
		mUserDetails.Add(kTimeCount, 0);
	}

	/// <summary>
	/// Sets the target time for special event.
	/// </summary>
	/// <param name="TimeSpend">Time spend.</param>
	public void SetTargetTimeForSpecialEvent(long TimeSpend)
	{
		// The special-event target time is written to disk at once through
		// SaveAndDeleteSpecialEventUserDetail. The normal target time instead waits for a later
		// save of user details.
		if(m_SpecialEventUserDetails.ContainsKey(kSpecialEventTimeCount))
		{
			m_SpecialEventUserDetails[kSpecialEventTimeCount] = TimeSpend;
		}
		else
		{
			m_SpecialEventUserDetails.Add(kSpecialEventTimeCount,TimeSpend);
		}
		SharedInstance().SaveAndDeleteSpecialEventUserDetail();
	}

	/// <summary>
	/// Returns 0 when the special event has no target time stored.
	/// </summary>
	public long GetTargetTimeForSpecialEvent()
	{
		long sourceVlaue = 0;
		if(m_SpecialEventUserDetails.ContainsKey(kSpecialEventTimeCount))
		{
			sourceVlaue = Convert.ToInt64(m_SpecialEventUserDetails[kSpecialEventTimeCount]);
		}
		return sourceVlaue;
	}

	/// <summary>
	/// An id counts as over once it is present in the "special_event_over_dctn" dictionary,
	/// whatever status was stored with it.
	/// </summary>
	public bool IsSpecialEventOverForID(string id)
	{
		bool sourceValue = false;
		if(mUserDetails.ContainsKey(kSpecialEventOverdctn))
		{
			Dictionary<string, object> data = mUserDetails[kSpecialEventOverdctn] as Dictionary<string, object>;
			if(data.ContainsKey(id))
			{
				sourceValue = true;
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Records the id only the first time. A later call with a different status does not replace
	/// the stored one.
	/// </summary>
	public void SpecialEventOverForID(string id ,bool status)
	{
		if(!mUserDetails.ContainsKey(kSpecialEventOverdctn))
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add(id,status);
			mUserDetails.Add(kSpecialEventOverdctn,data);
		}
		else
		{
			Dictionary<string, object> data = mUserDetails[kSpecialEventOverdctn] as Dictionary<string, object>;
			if(!data.ContainsKey(id))
			{
				data.Add(id,status);
				mUserDetails[kSpecialEventOverdctn] = data;
			}
		}
	}
	
	/// <summary>
	/// Gets the target time.
	/// </summary>
	/// <returns>The target time.</returns>
	public long GetTargetTime()
	{
		long  sourceValue = 0;
		if(mUserDetails.ContainsKey(kTimeCount))
		{
			sourceValue = Convert.ToInt64(mUserDetails[kTimeCount]);
		}
		else
		{
			mUserDetails.Add(kTimeCount, 0);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the item value.
	/// </summary>
	/// <param name="ItemValue">Item value.</param>
	public void SetPreviousItemValue(int ItemValue)
	{
		if(mUserDetails.ContainsKey(kButtonTap))
		{
			mUserDetails[kButtonTap] = ItemValue;
			return;
		}
		mUserDetails.Add(kButtonTap, 0);
	}

	/// <summary>
	/// Spin wheel totals are stored under the short key chosen by getKeyForSpinRewards, and rewards
	/// with no key are ignored. The value is replaced, not added to.
	/// </summary>
	public void SetTotalItemsCollectedSoFarFromSpinWheel(Almevia.SpinRewards reward,int count)
	{
		string key = getKeyForSpinRewards(reward);
		if(key != string.Empty)
		{
			if(mUserDetails.ContainsKey(key))
			{
				mUserDetails[key] = count;
			}else
			{
				mUserDetails.Add(key,count);
			}
		}
	}

	/// <summary>
	/// Maps each spin reward to its storage key. Any reward not listed gets an empty string, which
	/// both the setter and the getter treat as "do not store".
	/// </summary>
	string getKeyForSpinRewards(Almevia.SpinRewards reward)
	{
		string key = string.Empty;
		switch (reward) {
		case Almevia.SpinRewards.eUnlimitedLivesTime:
			key = "spr_unlt";
			break;
		case Almevia.SpinRewards.eGold:
			key = "spr_gold";
			break;
		case Almevia.SpinRewards.eJackpot:
			key = "spr_jack";
			break;
		case Almevia.SpinRewards.eLifeIndicator:
			key = "spr_li";
			break;
		case Almevia.SpinRewards.eStar:
			key = "spr_str";
			break;
		case Almevia.SpinRewards.ePicker:
			key = "spr_pick";
			break;
		case Almevia.SpinRewards.eSwapper:
			key = "spr_swap";
			break;
		case Almevia.SpinRewards.eColorBlaster:
			key = "spr_cb";
			break;
		case Almevia.SpinRewards.eGiftBoxCombo:
			key = "spr_gb";
			break;
		case Almevia.SpinRewards.eMagicBowl:
			key = "spr_mb";
			break;
		case Almevia.SpinRewards.eBoosterPile:
			key = "spr_bp";
			break;
		default:
			key = string.Empty;
			break;
		};
		return key;
	}

	/// <summary>
	/// Returns 0 for unmapped rewards and for rewards not collected yet.
	/// </summary>
	public int GetTotalItemsCollectedSoFarFromSpinWheel(Almevia.SpinRewards reward)
	{
		int count = 0;
		string key = getKeyForSpinRewards(reward);
		if(key != string.Empty)
		{
			if(mUserDetails.ContainsKey(key))
			{
				count = Convert.ToInt32(mUserDetails[key]);
			}
		}
		return count;
	}
	/// <summary>
	/// Gets the item value.
	/// </summary>
	/// <returns>The item value.</returns>
	public int GetPreviousItemValue()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kButtonTap))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kButtonTap]);
		}
		else
		{
			mUserDetails.Add(kButtonTap, 0);
		}
		return sourceValue;
	}


	/// <summary>
	/// Sets the item value.
	/// </summary>
	/// <param name="ItemValue">Item value.</param>
	public void SetButtonTapCount(int ItemValue)
	{
		if(mUserDetails.ContainsKey(kItemNumber))
		{
			mUserDetails[kItemNumber] = ItemValue;
			return;
		}
		mUserDetails.Add(kItemNumber, -2);
	}


	/// <summary>
	/// Gets the item value.
	/// </summary>
	/// <returns>The item value.</returns>
	public int GetButtonTapCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kItemNumber))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kItemNumber]);
		}
		else
		{
			mUserDetails.Add(kItemNumber, -2);
		}
		return sourceValue;
	}


	/// <summary>
	/// Reads the balancing counter written by setBalancingFailedAttemptsCountForLevel, along the
	/// same nested path and special-event switch as the failed-attempt counter. Returns 0 when
	/// absent.
	/// </summary>
	public int getFailedAttemptCountForLevelOnReplay( int inLevel)
	{
		int sourceValue = 0;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttemptsBalancing))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kFailedAttemptsBalancing]);
					}
				}
			}

		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttemptsBalancing))
					{
						sourceValue = Convert.ToInt32(sourceLevel1Info[kFailedAttemptsBalancing]);
					}
				}
			}

		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the users extra hearts.
	/// </summary>
	/// <returns>The users extra hearts.</returns>
	public int getUsersExtraHearts()
	{
		// Returns 0 when the details are null, the key is missing, its value is null, or
		// conversion throws; the empty catch turns all of these into 0.
		int count = 0;
		try
		{
			if(mUserDetails != null)
			{
				if(mUserDetails.ContainsKey("extra_user_hearts"))
				{
					if(mUserDetails["extra_user_hearts"] != null)
					count = Convert.ToInt32(mUserDetails["extra_user_hearts"]);
				}
			}
		}
		catch
		{
		}

		return count;
	}

	/// <summary>
	/// Sets the users extra hearts.
	/// </summary>
	/// <param name="count">Count.</param>
	/// <param name="writeImmediate">If set to <c>true</c> write immediate.</param>
	public void setUsersExtraHearts(int count, bool writeImmediate = true)
	{
		// Adds count to the stored value instead of replacing it: passing 2 onto a stored 3 leaves
		// 5. The first call stores count as is.
		if(mUserDetails.ContainsKey("extra_user_hearts"))
		{
			mUserDetails["extra_user_hearts"] = getUsersExtraHearts() + count;
		} else
		{
			mUserDetails.Add("extra_user_hearts", count);
		}
	}

	/// <summary>
	/// Overwrites the total spend with val; nothing is accumulated.
	/// </summary>
	public void setTotalSpendByUser(float val)
	{
		if(mUserDetails != null )
		{
			if(mUserDetails.ContainsKey("iap_count"))
			{
				mUserDetails["iap_count"] = val ;	
			}else {
				mUserDetails.Add("iap_count",val);
			}
		}
	}

	/// <summary>
	/// Converts through decimal before narrowing to float, so any numeric type the JSON parser
	/// produced can be read.
	/// </summary>
	public float  getTotalSpendByUser()
	{
		float count = 0;
		if(mUserDetails != null && mUserDetails.ContainsKey("iap_count"))
		{
				count =  (float)(float)Convert.ToDecimal(mUserDetails["iap_count"]);
		}
		return count;
	}

	/// <summary>
	/// International logic specific
	/// </summary>
	/// <param name="inLevel">In level.</param>
	/// <param name="attemptsCount">Attempts count.</param>
	public void setBalancingFailedAttemptsCountForLevel(int inLevel, int attemptsCount)
	{
		// Writes the counter read by getFailedAttemptCountForLevelOnReplay. It creates the LEVELS
		// dictionary and the "level_N" entry when missing, and leaves the level's other fields
		// untouched.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> specialEventLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(specialEventLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> specialEventLevel1Info = specialEventLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(specialEventLevel1Info.ContainsKey(kFailedAttemptsBalancing))
					{
						specialEventLevel1Info[kFailedAttemptsBalancing] = attemptsCount;
					}
					else{
						specialEventLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
					}
				}
				else {
					Dictionary<string, object> sourceLevel1Info = new Dictionary<string, object>();
					sourceLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
					specialEventLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				}
			}else
			{
				Dictionary<string, object> specialEventLevelInfo = new Dictionary<string, object>();
				Dictionary<string, object> specialEventLevel1Info= new Dictionary<string, object>();
				specialEventLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
				specialEventLevelInfo.Add(kLevelNo + inLevel.ToString(),specialEventLevel1Info);
				m_SpecialEventUserDetails.Add(kLevels, specialEventLevelInfo);
			}
		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttemptsBalancing))
					{
						sourceLevel1Info[kFailedAttemptsBalancing] = attemptsCount;
					}
					else{
						sourceLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
					}
				}
				else {
					Dictionary<string, object> sourceLevel1Info = new Dictionary<string, object>();
					sourceLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
					sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				}
			}else
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				Dictionary<string, object> sourceLevel1Info= new Dictionary<string, object>();
				sourceLevel1Info.Add(kFailedAttemptsBalancing,attemptsCount);
				sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				mUserDetails.Add(kLevels, sourceLevelInfo);
			}
		}
	}

	/// <summary>
	/// Updates the failed attempts count for level.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	/// <param name="isNearMiss">If set to <c>true</c> is near miss.</param>
	public void updateFailedAttemptsCountForLevel(int inLevel, bool isNearMiss,Almevia.PlayerCategoryType catType)
	{
		// Reads both counters through the getters, which follow the same special-event switch as
		// the write below. It then adds one failure, plus one near miss when isNearMiss is set.
		// Example: 2 failures and 1 near miss become 3 and 2 on a near miss, or 3 and 1 otherwise.
		int attemptsCount=getFailedAttemptCountForLevel(inLevel);
		attemptsCount=attemptsCount+1;//increment attempt by 1

		int nearAttemptsCount=getNearFailedAttemptCountForLevel(inLevel);
		if(isNearMiss)
		{
			nearAttemptsCount=nearAttemptsCount+1;//increment attempt by 1
		}

		// All three fields are written together. The category is overwritten with catType on every
		// call, so it always reflects the most recent failure.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_SpecialEventUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> specialEventLevelInfo = m_SpecialEventUserDetails[kLevels] as Dictionary<string, object>;
				if(specialEventLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> specialEventLevel1Info = specialEventLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(specialEventLevel1Info.ContainsKey(kFailedAttempts))
					{
						specialEventLevel1Info[kFailedAttempts] = attemptsCount;
					}
					else{
						specialEventLevel1Info.Add(kFailedAttempts,attemptsCount);
					}
					if(specialEventLevel1Info.ContainsKey("cat"))
					{
						specialEventLevel1Info["cat"] = (int)catType;
					}
					else
					{
						specialEventLevel1Info.Add("cat",(int)catType);
					}
					if(specialEventLevel1Info.ContainsKey(kNearFailedAttempts))
					{
						specialEventLevel1Info[kNearFailedAttempts] = nearAttemptsCount;
					}
					else{
						specialEventLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
					}
				}
				else {
					// A level seen for the first time gets a fresh entry holding exactly these
					// three fields.
					Dictionary<string, object> sourceLevel1Info = new Dictionary<string, object>();
					sourceLevel1Info.Add(kFailedAttempts,attemptsCount);
					sourceLevel1Info.Add("cat",(int)catType);
					sourceLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
					specialEventLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				}
			}else
			{
				Dictionary<string, object> specialEventLevelInfo = new Dictionary<string, object>();
				Dictionary<string, object> specialEventLevel1Info= new Dictionary<string, object>();
				specialEventLevel1Info.Add(kFailedAttempts,attemptsCount);
				specialEventLevel1Info.Add("cat",(int)catType);
				specialEventLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
				specialEventLevelInfo.Add(kLevelNo + inLevel.ToString(),specialEventLevel1Info);
				m_SpecialEventUserDetails.Add(kLevels, specialEventLevelInfo);
			}
		}
		else
		{
			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(kFailedAttempts))
					{
						sourceLevel1Info[kFailedAttempts] = attemptsCount;
					}
					else{
						sourceLevel1Info.Add(kFailedAttempts,attemptsCount);
					}
					if(sourceLevel1Info.ContainsKey("cat"))
					{
						sourceLevel1Info["cat"] = (int)catType;
					}
					else
					{
						sourceLevel1Info.Add("cat",(int)catType);
					}
					if(sourceLevel1Info.ContainsKey(kNearFailedAttempts))
					{
						sourceLevel1Info[kNearFailedAttempts] = nearAttemptsCount;
					}
					else{
						sourceLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
					}
				}
				else {
					Dictionary<string, object> sourceLevel1Info = new Dictionary<string, object>();
					sourceLevel1Info.Add(kFailedAttempts,attemptsCount);
					sourceLevel1Info.Add("cat",(int)catType);
					sourceLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
					sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				}
			}else
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				Dictionary<string, object> sourceLevel1Info= new Dictionary<string, object>();
				sourceLevel1Info.Add(kFailedAttempts,attemptsCount);
				sourceLevel1Info.Add("cat",(int)catType);
				sourceLevel1Info.Add(kNearFailedAttempts,nearAttemptsCount);
				sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				mUserDetails.Add(kLevels, sourceLevelInfo);
			}
		}
	}

	/// <summary>
	/// Determines whether the tutorial is completed for level.
	/// </summary>
	/// <returns><c>true</c> if the tutorial is completed for the level; otherwise, <c>false</c>.</returns>
	/// <param name="inLevel">In level.</param>
	public bool IsTutorialCompletedForLevel( int inLevel)
	{
		// Always reads the normal user details, even on the special-event screen. The stored value
		// is cast straight to bool.
		bool sourceValue = false;
		string key="tutorial_complete";
		if(mUserDetails.ContainsKey(kLevels))
		{
			Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
			if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
			{
				Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
				if(sourceLevel1Info.ContainsKey(key))
				{
					sourceValue = (bool)sourceLevel1Info[key];
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Updates the tutorial completion for level.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	/// <param name="val">If set to <c>true</c> the tutorial is completed.</param>
	private void updateTutorialCompletionForLevel(int inLevel,bool val)
	{
		// Special-event levels never record tutorial completion. The normal path creates the
		// LEVELS dictionary and the level entry when missing.
		if(!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			string key="tutorial_complete";

			if(mUserDetails.ContainsKey(kLevels))
			{
				Dictionary<string, object> sourceLevelInfo = mUserDetails[kLevels] as Dictionary<string, object>;
				if(sourceLevelInfo.ContainsKey(kLevelNo + inLevel.ToString()))
				{
					Dictionary<string, object> sourceLevel1Info = sourceLevelInfo[kLevelNo + inLevel.ToString()] as Dictionary<string, object>;
					if(sourceLevel1Info.ContainsKey(key))
					{
						sourceLevel1Info[key] = val;
					}
					else{
						sourceLevel1Info.Add(key,val);
					}
				}
				else {
					Dictionary<string, object> sourceLevel1Info = new Dictionary<string, object>();
					sourceLevel1Info.Add(key,val);
					sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				}
			}else
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				Dictionary<string, object> sourceLevel1Info= new Dictionary<string, object>();
				sourceLevel1Info.Add(key,val);
				sourceLevelInfo.Add(kLevelNo + inLevel.ToString(),sourceLevel1Info);
				mUserDetails.Add(kLevels, sourceLevelInfo);
			}
		}

	}
	/// <summary>
	/// Gets the chef purchased level.
	/// </summary>
	/// <returns>The chef purchased level.</returns>
	/// <param name="inChefId">In chef identifier.</param>
	public int GetChefPurchasedLevel(int inChefId)
	{
		// Returns the level stored for a purchased chef. Otherwise it falls back to the chef's
		// configured unlock level from the chef detail manager.
		int sourceValue;

		if(mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey))
		{
			Dictionary<string, object> purchasePreferenceBook = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;

			if(purchasePreferenceBook != null && purchasePreferenceBook.ContainsKey(inChefId.ToString()))
			{
				sourceValue = Convert.ToInt32(purchasePreferenceBook[inChefId.ToString()]);
			}
			else
			{
				sourceValue = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefUnlockLevel));
			}
		}
		else
		{
			sourceValue = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefUnlockLevel));
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the chef purchased chef data.
	/// </summary>
	/// <returns>The chef purchased chef data.</returns>
	public Dictionary<string,object> GetChefPurchasedChefData()
	{
		// Returns the stored purchase dictionary itself, so a caller's changes alter the saved
		// data. It can be null while the constructor's null placeholder is still in place.
		Dictionary<string, object> sourceValue = new Dictionary<string, object>();;

		if(mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey))
		{
			sourceValue = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;
		}
		return sourceValue;
	}


	/// <summary>
	/// Number of chef ids in the purchase dictionary. GetSpendingType multiplies it into the
	/// spending score.
	/// </summary>
	public int GetChefPurchasedCount()
	{
		int sourceValue = 0;
		Dictionary<string, object> purchasePreferenceBook = new Dictionary<string, object>();
		if(mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey))
		{
			purchasePreferenceBook = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;
			if(purchasePreferenceBook != null)
			{
				sourceValue = purchasePreferenceBook.Count;
			}
		}
		return sourceValue;
	}

	public void SaveChefPurchasedLevel(int inChefId, int inLevel, string isFromLocation, Almevia.SpecialChefPurchaseLocation purchaseLocation, bool sendDataToAnalytics = true)
	{
		//Special Event Check
		if(!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			// Records only chefs whose configured special type is eSpecial. Other chefs, and any
			// call on the special-event screen, leave purchase data unchanged.
			Almevia.ChefSpecialType inSpecialType = (Almevia.ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefSpecialType));

			if(mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey) && inSpecialType == Almevia.ChefSpecialType.eSpecial)
			{
				Dictionary<string, object> purchasePreferenceBook = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;
				// A null placeholder is replaced with a new dictionary, which is written back
				// below so later reads find it.
				purchasePreferenceBook = purchasePreferenceBook == null ? new Dictionary<string, object>() : purchasePreferenceBook;
				if(purchasePreferenceBook != null)
				{
					purchasePreferenceBook[inChefId.ToString()] = inLevel;
				}
				
				mCrucialUserProgress[kChefPurchaseKey] = purchasePreferenceBook;
				
				// Analytics fire only when requested. Subscription purchases skip the custom user
				// detail. Purchases from the offer location also append the chef to the
				// offer-purchase list and report that list's new length.
				if(sendDataToAnalytics)
				{
					RYAnalyticsEventManager.SharedInstance().ChefUnlocked(inChefId,isFromLocation);
					if(purchaseLocation != Almevia.SpecialChefPurchaseLocation.eSubscription)
					{
						RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("chef_unlock_"+inChefId,purchaseLocation.ToString());
					}
					if(purchaseLocation == Almevia.SpecialChefPurchaseLocation.eRobinhoodOffer)
					{
						SetChefPurchaseFromRobinhood(inChefId);
						RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("chef_purchase_robinhood",GetChefPurchaseFromRobinhoodCount());
					}
				}			
			}
		}
		// Runs on every call, even when nothing was recorded, writing crucial progress,
		// achievements and user details to disk.
		SaveUpdatedUserData();
	}

	//Call this only from subscription as it saves chef data
	public void RemoveSubscriptionChef(int inChefId)
	{
		// Removes the chef from the purchase dictionary in memory only. The change reaches disk
		// with the next crucial-progress save.
		if(mUserDetails != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey))
		{
			Dictionary<string, object> purchasePreferenceBook = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;
			purchasePreferenceBook = purchasePreferenceBook == null ? new Dictionary<string, object>() : purchasePreferenceBook;

			if(purchasePreferenceBook != null && purchasePreferenceBook.ContainsKey(inChefId.ToString()))
			{
				purchasePreferenceBook.Remove(inChefId.ToString());
			}
			mCrucialUserProgress[kChefPurchaseKey] = purchasePreferenceBook;
		}
	}

	/// <summary>
	/// Determines whether this chef is purchased.
	/// </summary>
	/// <returns><c>true</c> if this instance is chef purchased the specified inChefId; otherwise, <c>false</c>.</returns>
	/// <param name="inChefId">In chef identifier.</param>
	public bool IsChefPurchased(int inChefId)
	{
		// Non-special chefs always report false, even if an id entry exists, because the type
		// check comes first.
		Boolean sourceValue = false;
		Almevia.ChefSpecialType inSpecialType = (Almevia.ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefSpecialType));

		if(mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey) && inSpecialType == Almevia.ChefSpecialType.eSpecial)
		{
			Dictionary<string, object> purchasePreferenceBook = mCrucialUserProgress[kChefPurchaseKey] as Dictionary<string, object>;
			purchasePreferenceBook = purchasePreferenceBook == null ? new Dictionary<string, object>() : purchasePreferenceBook;

			if(purchasePreferenceBook != null && purchasePreferenceBook.ContainsKey(inChefId.ToString()))
			{
				sourceValue = true;
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the user badge count for level.
	/// </summary>
	/// <returns>The user badge count for level.</returns>
	/// <param name="inLevel">In level.</param>
	public int getUserBadgeCountForLevel(int inLevel)
	{
		// Reads "badgeCount" from the "level_N" entry of the special-event or normal level
		// progress. The empty catch turns a missing or unconvertible value into 0.
		int badgeCount = 0;

		string key = "level_{0}";
		key = string.Format(key,inLevel);
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_specialEventLevelProgress.ContainsKey(key))
			{
				Dictionary<string,object> levelInfo = m_specialEventLevelProgress[key] as Dictionary<string,object>;
				if(levelInfo != null)
				{
					try
					{
						badgeCount = Convert.ToInt32(levelInfo[kBadgeCount]);
					}
					catch
					{
					}
				}
				
			}
		}
		else
		{
			if(mLevelProgress.ContainsKey(key))
			{
				
				Dictionary<string,object> levelInfo = mLevelProgress[key] as Dictionary<string,object>;
				if(levelInfo != null)
				{
					try
					{
						badgeCount = Convert.ToInt32(levelInfo[kBadgeCount]);
					}
					catch
					{
					}
				}
				
			}
		}
		
		return badgeCount;
	}

	/// <summary>
	/// Percentage of levels 1 through the current level saved under each skill class. Unsaved
	/// levels read as optimal from getSavedUserSkillLevelForLevel, so they count as optimal.
	/// Example: current level 4 with high, high, optimal, low gives high 50, optimal 25, low 25. A
	/// current level below 1 leaves all three at 0.
	/// </summary>
	public void LifeTimeValueOfSkillLevel( out float optimal, out float highSkill,out float lowSkill)
	{			
		highSkill = 0.0f;
		optimal = 0.0f;
		lowSkill = 0.0f;
		int levelCount = 0;

		for(int i = 1; i <= RYGamePlayer.SharedInstance().CURRENT_LEVEL; i++)
		{
			levelCount = levelCount + 1;

			Almevia.PlayerSkillLevel skillLevel= getSavedUserSkillLevelForLevel(i);
			switch (skillLevel)
			{
			case Almevia.PlayerSkillLevel.eHighSkilledPlayer:
				highSkill = highSkill + 1;
				break;
			case Almevia.PlayerSkillLevel.eLowSkilledPlayer:
				lowSkill = lowSkill + 1;
				break;
			case Almevia.PlayerSkillLevel.eOptimalSkilledPlayer:
				optimal = optimal + 1;
				break;
			}
		}

		if(levelCount != 0)
		{
			highSkill = (highSkill / levelCount) * 100;
			lowSkill = (lowSkill / levelCount) * 100;
			optimal  = (optimal / levelCount) * 100;
		}
	}

	/// <summary>
	/// Gets the saved user skill level for level.
	/// </summary>
	/// <returns>The saved user skill level for level.</returns>
	/// <param name="inLevel">In level.</param>
	public Almevia.PlayerSkillLevel getSavedUserSkillLevelForLevel(int inLevel)
	{
		// Defaults to optimal. The special-event screen always reports optimal without reading any
		// saved data.
		Almevia.PlayerSkillLevel skillLevel = Almevia.PlayerSkillLevel.eOptimalSkilledPlayer;

		string key = "level_{0}";

		key = string.Format(key,inLevel);

		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			return Almevia.PlayerSkillLevel.eOptimalSkilledPlayer;
		}
		else
		{
			if(mLevelProgress.ContainsKey(key))
			{
				
				Dictionary<string,object> levelInfo = mLevelProgress[key] as Dictionary<string,object>;
				if(levelInfo != null)
				{
					try
					{
						skillLevel = (Almevia.PlayerSkillLevel)Convert.ToInt32(levelInfo["skill"]);
					}
					catch
					{
					}
				}
			}
		}
		return skillLevel;
	}
	#endregion

	#region Saving Thread
	/// <summary>
	/// Saves the level progress.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	/// <param name="replayCount">Replay count.</param>
	/// <param name="inScore">In score.</param>
	/// <param name="badgeCount">Badge count.</param>
	/// <param name="writeToFile">If set to <c>true</c> write to file.</param>
	public void SaveLevelProgress(int inLevel, int replayCount, double inScore,int badgeCount,bool writeToFile,bool isFromProgressEdit = false)
	{
		// Clears the force-quit marker because this level result is now being recorded.
		PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);
		string key = "level_{0}";

		key = string.Format(key,inLevel);

		// Both branches keep the best score and best badge count ever seen but always replace the
		// replay count. Example: saved score 1200 with 2 badges plus a new result of 900 with 3
		// badges stores 1200 and 3.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			// The special-event pause energy marker is cleared as part of recording the result.
			PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 0);
			if(m_specialEventLevelProgress.ContainsKey(key))
			{
				
				Dictionary<string,object> levelInfo = null;
				try {
					
					levelInfo = m_specialEventLevelProgress[key] as Dictionary<string,object>;
				}
				catch
				{
				}
				if(levelInfo != null)
				{   // old level info is present
					double savedScore = inScore;
					// A missing or unconvertible saved score falls back to the new score, so the
					// max taken below keeps the new value.
					try
					{
						savedScore = (double)Convert.ToDecimal(levelInfo[kScore]);
					}
					catch
					{
						
					}
					
					int savedBadgeCount = badgeCount;
					try
					{
						savedBadgeCount = Convert.ToInt32(levelInfo[kBadgeCount]);
					}
					catch
					{
						
					}
					savedBadgeCount = badgeCount <= savedBadgeCount ? savedBadgeCount : badgeCount;
					if(!levelInfo.ContainsKey(kBadgeCount))
					{
						levelInfo.Add(kBadgeCount,savedBadgeCount);
					}else
					{
						levelInfo[kBadgeCount] = savedBadgeCount;
					}
					savedScore = inScore <= savedScore ? savedScore : inScore;

					levelInfo[kScore] = savedScore;
					levelInfo[kReplayCount] = replayCount;
				}
				else {
					
					// A key that holds a null or non-dictionary value is replaced by a fresh entry
					// built from this result.
					levelInfo = new Dictionary<string, object>();
					
					levelInfo.Add(kScore,inScore);
					
					levelInfo.Add(kReplayCount,replayCount);

					levelInfo.Add(kBadgeCount,badgeCount);
				}
				
				m_specialEventLevelProgress[key] = levelInfo;
			}else 
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				sourceLevelInfo.Add(kScore,inScore);
				sourceLevelInfo.Add(kReplayCount,replayCount);
				sourceLevelInfo.Add(kBadgeCount,badgeCount);
				m_specialEventLevelProgress.Add(key,sourceLevelInfo);
			}
		}
		else
		{
			if(mLevelProgress.ContainsKey(key))
			{
				
				Dictionary<string,object> levelInfo = null;
				try {
					
					levelInfo = mLevelProgress[key] as Dictionary<string,object>;
				}
				catch
				{
				}
				if(levelInfo != null)
				{   // old level info is present
					double savedScore = inScore;
					try
					{
						savedScore = (double)Convert.ToDecimal(levelInfo[kScore]);
					}
					catch
					{
						
					}
					
					int savedBadgeCount = badgeCount;
					try
					{
						savedBadgeCount = Convert.ToInt32(levelInfo[kBadgeCount]);
					}
					catch
					{
						
					}
					savedBadgeCount = badgeCount <= savedBadgeCount ? savedBadgeCount : badgeCount;
					if(!levelInfo.ContainsKey(kBadgeCount))
					{
						levelInfo.Add(kBadgeCount,savedBadgeCount);
					}else
					{
						levelInfo[kBadgeCount] = savedBadgeCount;
					}
					savedScore = inScore <= savedScore ? savedScore : inScore;
					
					levelInfo[kScore] = savedScore;
					levelInfo[kReplayCount] = replayCount;
				}
				else {
					
					levelInfo = new Dictionary<string, object>();
					
					levelInfo.Add(kScore,inScore);
					
					levelInfo.Add(kReplayCount,replayCount);
					levelInfo.Add(kBadgeCount,badgeCount);
				}
				
				mLevelProgress[key] = levelInfo;
			}else 
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				sourceLevelInfo.Add(kScore,inScore);
				sourceLevelInfo.Add(kReplayCount,replayCount);
				sourceLevelInfo.Add(kBadgeCount,badgeCount);
				mLevelProgress.Add(key,sourceLevelInfo);
			}
		}
		
		// writeToFile decides whether the dictionary is serialized now. Without it the change
		// stays in memory until some later write of the same file.
		if(writeToFile == true)
		{
			if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				byte[] replayCountBytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(m_specialEventLevelProgress));
				RYUtilities.SaveToFile("special_event_level_progress", replayCountBytes,Application.persistentDataPath);
			}
			else
			{
				string content = Json.Serialize(mLevelProgress);
				
				try{
					byte[] bytes = RYUtilities.GetUTF8EncodedBytes(content);
					RYUtilities.SaveToFile("level_progress",bytes,Application.persistentDataPath);
				}catch(Exception)
				{
				}
			}
		}

		// Special-event results update the event leaderboard only when the config asks for its
		// button. Normal results go to server sync and the user leaderboard unless they come from
		// a progress edit.
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if((RYConfigManager.SharedInstance().checkIfLeaderBoardButtonRequired()))
			{
				RYSocialItemManager.SharedInstance().SetSpeccialEventLeaderboard();
			}
		}
		else
		{
			if(!isFromProgressEdit)
			{
				RYGameSyncManager.SharedInstance().SaveLevelDataToServer();
				
				RYSocialItemManager.SharedInstance().SetUserLeaderboard();
			}
		}

		// Counts normal level entries after every save, so PlayerPrefs "current_level" tracks the
		// number of recorded levels.
		if(mLevelProgress != null)
		{
			PlayerPrefs.SetInt("current_level",mLevelProgress.Count);
		}
	}


	/// <summary>
	/// Saves the player skill level.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	/// <param name="skillLevel">Skill level.</param>
	public void SavePlayerSkillLevel(int inLevel, Almevia.PlayerSkillLevel skillLevel)
	{	
		// Stores the skill class as an integer in the level's "skill" field. Special-event levels
		// are skipped, and nothing is written to disk here.
		string key = "level_{0}";
		key = string.Format(key,inLevel);

		if(!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(mLevelProgress.ContainsKey(key))
			{ 
				Dictionary<string,object> levelInfo = null;
				try{levelInfo = mLevelProgress[key] as Dictionary<string,object>;}catch{}
				
				if(levelInfo != null)
				{   // old level info is present
					if(!levelInfo.ContainsKey("skill"))
					{
						levelInfo.Add("skill", System.Convert.ToInt32(skillLevel));
					}else
					{
						levelInfo["skill"] = Convert.ToInt32(skillLevel);
					}	
				}
				else {
					
					levelInfo = new Dictionary<string, object>();
					levelInfo.Add("skill", System.Convert.ToInt32(skillLevel));
				}

				mLevelProgress[key] = levelInfo;
			}else 
			{
				Dictionary<string, object> sourceLevelInfo = new Dictionary<string, object>();
				sourceLevelInfo.Add("skill", System.Convert.ToInt32(skillLevel));
				mLevelProgress.Add(key,sourceLevelInfo);
			}
		}
	}

	/// <summary>
	/// Adds minutes to the value stored under key inside "session_details" and saves the session
	/// file at once; 12 stored plus 5 gives 17. The churn check and GetUserSessionTimeForDate look
	/// keys up with DateTime.ToShortDateString, so callers must use that format for those readers
	/// to find the entry.
	/// </summary>
	public void SetUserSessionData(string key, double minutes)
	{
		if(mUserSessionData == null)
		{
			mUserSessionData = new Dictionary<string,object>();
		}

		if(!mUserSessionData.ContainsKey(kSessionDetails))
		{
			mUserSessionData.Add(kSessionDetails, null);
		}

		Dictionary<string, object> sessionData = mUserSessionData[kSessionDetails] as Dictionary<string, object>;
		if(sessionData==null)
		{
			sessionData = new Dictionary<string, object>();
		}

		if(sessionData.ContainsKey(key))
		{
			double alreadySavedTime = Convert.ToDouble(sessionData[key]);
			alreadySavedTime+=minutes;
			sessionData[key] = alreadySavedTime;
		}
		else{
			sessionData.Add(key,minutes);
		}

		mUserSessionData[kSessionDetails] = sessionData;
		SaveSessionData();
	}
	
	/// <summary>
	/// Gets the oldest date time entry for session data.
	/// </summary>
	/// <returns>The oldest date time entry for session data.</returns>
	public DateTime GetOldestDateTimeEntryForSessionData()
	{
		// Starts from today at midnight. The result is the earlier of that and the chosen session
		// date.
		DateTime returnDate=System.DateTime.Now;
		returnDate=new DateTime(returnDate.Year,returnDate.Month,returnDate.Day);
		
		if(mUserSessionData == null)
		{
			mUserSessionData = new Dictionary<string,object>();
		}
		
		if(!mUserSessionData.ContainsKey(kSessionDetails))
		{
			mUserSessionData.Add(kSessionDetails, null);
		}

		char[] slash = {'/'};

		Dictionary<string, object> sessionData = mUserSessionData[kSessionDetails] as Dictionary<string, object>;
		if(sessionData!=null)
		{
			// Picks the key at position count minus the configured number of days, clamped at 0.
			// Example: 10 keys and 7 days give index 3.
			var keys = new List<string> (sessionData.Keys);
			int nDays = RYConfigManager.SharedInstance().previousDaysToConsiderForChurning() ;
			int firstDayIndex = keys.Count - nDays;
			if(firstDayIndex < 0)
			{
				firstDayIndex=0;
			}
			string firstKeyUsedForComparision = keys[firstDayIndex];
			// Splits the key on '/' and reads it as month/day/year: month from the first part, day
			// from the second, year from the third.
			string[] temp = firstKeyUsedForComparision.Split(slash, StringSplitOptions.RemoveEmptyEntries);
			DateTime savedDate = new DateTime(Convert.ToInt32(temp[2]), Convert.ToInt32(temp[0]), Convert.ToInt32(temp[1]));
			if (((savedDate - returnDate).TotalMinutes)<0)
			{
				returnDate=savedDate;
			}
		}

		return returnDate;
	}

	/// <summary>
	/// Gets the user session time for date.
	/// </summary>
	/// <returns>The user session time for date.</returns>
	/// <param name="date">Date.</param>
	public double GetUserSessionTimeForDate(DateTime date)
	{
		// Builds the key with ToShortDateString, whose format follows the current culture. Returns
		// 0 when no minutes are stored for that date.
		string key = date.ToShortDateString();
		double value = 0.0f;
		if(mUserSessionData == null)
		{
			mUserSessionData = new Dictionary<string,object>();
		}
		
		if(!mUserSessionData.ContainsKey(kSessionDetails))
		{
			mUserSessionData.Add(kSessionDetails, null);
		}

		Dictionary<string, object> sessionData = mUserSessionData[kSessionDetails] as Dictionary<string, object>;
		if(sessionData==null)
		{
			sessionData = new Dictionary<string, object>();
		}

		if(sessionData.ContainsKey(key))
		{
			value = Convert.ToDouble(sessionData[key]);
			return value;
		}
		return value;
	}

	/// <summary>
	/// Users the session time exists for date.
	/// </summary>
	/// <returns><c>true</c>, if session time exists for date was usered, <c>false</c> otherwise.</returns>
	/// <param name="date">Date.</param>
	public bool UserSessionTimeExistsForDate(DateTime date)
	{
		// Read-only check: unlike GetUserSessionTimeForDate, it does not create the session
		// dictionaries when they are missing.
		string key = date.ToShortDateString();
		
		bool sourceValue = false;

		if(mUserSessionData != null && mUserSessionData.ContainsKey(kSessionDetails))
		{
			Dictionary<string, object> sessionData = mUserSessionData[kSessionDetails] as Dictionary<string, object>;
			if(sessionData!=null)
			{
				if(sessionData.ContainsKey(key))
				{
					sourceValue = true;
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the dDA offset for max attempts.
	/// </summary>
	/// <param name="level">Level.</param>
	public void setDDAOffsetForMaxAttempts(int level, int offset, bool overWrite = false)
	{
		// Stores one offset per level under "dda_attempts" in session data. An existing offset is
		// kept unless overWrite is true. Nothing is written to disk here; the offsets persist only
		// when SaveSessionData runs afterwards.
		string key = string.Format("level_{0}",level);
		if(mUserSessionData == null)
		{
			mUserSessionData = new Dictionary<string,object>();
		}
		
		if(!mUserSessionData.ContainsKey(kDDAAttemptsDetails))
		{
			mUserSessionData.Add(kDDAAttemptsDetails, null);
		}

		Dictionary<string, object> ddaData = null;

		try
		{
			ddaData = mUserSessionData[kDDAAttemptsDetails] as Dictionary<string, object>;
		}
		catch{}
		if(ddaData==null)
		{
			ddaData = new Dictionary<string, object>();
		}

		if(!ddaData.ContainsKey(key))
		{
			ddaData.Add(key,offset);
		}
		else
		if(overWrite)
		{
			ddaData[key] = offset;
		}

		mUserSessionData[kDDAAttemptsDetails] = ddaData;

	}
	
	/// <summary>
	/// Returns 0 whenever DDA is disabled in config, so stored offsets have no effect while the
	/// feature is off.
	/// </summary>
	public int getDDAOffsetForMaxAttempts(int level)
	{
		int value = 0;

		if(RYConfigManager.SharedInstance().IsEnableDDA())
		{
			string key = string.Format("level_{0}",level);
			if(mUserSessionData == null)
			{
				mUserSessionData = new Dictionary<string,object>();
			}
			
			if(!mUserSessionData.ContainsKey(kDDAAttemptsDetails))
			{
				mUserSessionData.Add(kDDAAttemptsDetails, null);
			}

			Dictionary<string, object> ddaData = null;
			try
			{
				ddaData = mUserSessionData[kDDAAttemptsDetails] as Dictionary<string, object>;
			}
			catch{}
			if(ddaData==null)
			{
				ddaData = new Dictionary<string, object>();
			}

			if(ddaData.ContainsKey(key))
			{
				value = Convert.ToInt32(ddaData[key]);
			}

		}

		return value;
	}

	/// <summary>
	/// Gets the replay count.
	/// </summary>
	/// <returns>The replay count.</returns>
	/// <param name="inLevel">In level.</param>
	public int getReplayCount( int inLevel)
	{
		// Reads "replay_count" from the special-event or normal level entry. The empty catch
		// returns 0 when the entry lacks the field or is not a dictionary.
		int replayCount = 0;
		string key = "level_{0}";
		key = string.Format(key,inLevel);
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if(m_specialEventLevelProgress!= null && m_specialEventLevelProgress.ContainsKey(key))
			{
				Dictionary<string,object> levelInfo = m_specialEventLevelProgress[key] as Dictionary<string,object>;
                try
                {
				    replayCount = Convert.ToInt32 (levelInfo [kReplayCount]);
                }
				catch{}
			}
		}
		else
		{
			if(mLevelProgress != null && mLevelProgress.ContainsKey(key))
			{
				Dictionary<string,object> levelInfo = mLevelProgress[key] as Dictionary<string,object>;
				try
				{
					replayCount = Convert.ToInt32 (levelInfo [kReplayCount]);
				}
			    catch{}
			}
		}

		return replayCount;
	}

	/// <summary>
	/// Gets the replay count.
	/// </summary>
	/// <returns>The replay count.</returns>
	/// <param name="inLevel">In level.</param>
	public int getReplayCountForSpecialEvent( int inLevel)
	{
		// Always reads special-event progress, whatever the special-event screen flag says.
		int replayCount = 0;
		string key = "level_{0}";
		key = string.Format(key,inLevel);
		if(m_specialEventLevelProgress!= null && m_specialEventLevelProgress.ContainsKey(key))
		{
			Dictionary<string,object> levelInfo = m_specialEventLevelProgress[key] as Dictionary<string,object>;
			try
			{
				replayCount = Convert.ToInt32 (levelInfo [kReplayCount]);
			}
			catch{}
		}
		
		return replayCount;
	}

	private string getSavedKeyForItem(Almevia.VirtualPurchaseItems item)
	{
		// Only eIncreaseCapacity has a storage key. Every other item gets an empty string and is
		// neither stored nor counted.
		string savedKey = string.Empty;
		
		switch (item)
		{
		case Almevia.VirtualPurchaseItems.eIncreaseCapacity:
			savedKey = "refill_purchase_count";
			break;
		default: savedKey = string.Empty;
			break;
		}
		
		return savedKey;
	}

	public void incrementUpgradeStepForItem(Almevia.VirtualPurchaseItems item,int val)
	{
		// Adds val to the current step, so a stored 2 plus val 1 stores 3. Items without a key are
		// ignored.
		string  key = getSavedKeyForItem(item);
		int upgradeStep = getUpgradeStepForItem(item);

		if(key!=string.Empty)
		{
			if(mUserDetails.ContainsKey(key))
			{
				mUserDetails[key] = upgradeStep+val;
				return;
			}
			mUserDetails.Add(key, upgradeStep+val);
		}
	}
	
	public int getUpgradeStepForItem(Almevia.VirtualPurchaseItems item)
	{
		int upgradeStep = 0;

		string key = getSavedKeyForItem(item);
		if(key == string.Empty)
		{
			return 0;
		}
		// A missing key makes the indexer throw, and the empty catch leaves the step at 0.
		try
		{
			upgradeStep = Convert.ToInt32(mUserDetails[key]);
		}
		catch{}

		return upgradeStep;
	}

	/// <summary>
	/// Determines whether this instance has already played level the specified inLevel.
	/// </summary>
	/// <returns><c>true</c> if this instance has already played level the specified inLevel; otherwise, <c>false</c>.</returns>
	/// <param name="inLevel">In level.</param>
	public bool hasAlreadyPlayedLevel(int inLevel)
	{
		// A level counts as played once it has any entry in the matching level progress
		// dictionary, whatever its score.
		bool sourceValue = false;
		string levelKey = "level_{0}";
		
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			if((m_specialEventLevelProgress != null) && m_specialEventLevelProgress.ContainsKey(string.Format(levelKey,inLevel)))
			{
				sourceValue = true;
			}
		}
		else
		{
			if((mLevelProgress != null) && mLevelProgress.ContainsKey(string.Format(levelKey,inLevel)))
			{
				sourceValue = true;
			}
		}

		return sourceValue;
	}

	/// <summary>
	/// Writes the user play data to file.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="levelCompleted">If set to <c>true</c> level completed.</param>
	public void writeUserPlayDataToFile(int level, bool levelCompleted = false)
	{
		// Records only the first play and the first replay of a level, since the replay count must
		// be at most 1.
		if(getReplayCount(level) <= 1)
		{
			string levelKey = "level_{0}";
			
			levelKey = string.Format(levelKey,level);

			Dictionary<string, object> currentUserData = getCurrentUserPlayPreference(level, levelCompleted);

			if(mUserPlayData != null)
			{
				if(!mUserPlayData.ContainsKey(levelKey))
				{
					mUserPlayData.Add(levelKey, currentUserData);
				}else
				{
					// Merges this attempt into the stored entry. Purchased move packs and
					// per-booster usage are summed, while total_attempt is replaced. Example: 2
					// stored move packs plus 1 now stores 3; stored {a:1} plus current {a:2,b:1}
					// gives {a:3,b:1}.
					Dictionary<string, object> savedLevelPrefs = mUserPlayData[levelKey] as Dictionary<string,object>;
				
					string totalMovesKey = "total_5moves";
					string boostersUsed = "ingame_booster_used";

					if(savedLevelPrefs.ContainsKey(totalMovesKey))
					{
						currentUserData[totalMovesKey] = (Convert.ToInt32(currentUserData[totalMovesKey]) + Convert.ToInt32(savedLevelPrefs[totalMovesKey]));
					}
					if(savedLevelPrefs.ContainsKey(boostersUsed))
					{
						Dictionary<string, object> savedInGameBoosterDetails = savedLevelPrefs[boostersUsed] as Dictionary<string, object>;
						Dictionary<string, object> currentInGameBoosterDetails = currentUserData[boostersUsed] as Dictionary<string, object>;
						// When the current usage is not a dictionary, the merge starts from an
						// empty one and keeps only the saved boosters.
						if(currentInGameBoosterDetails == null)
						{
							currentInGameBoosterDetails = new Dictionary<string, object>();
						}

						if(savedInGameBoosterDetails.Count > 0)
						{
							foreach(KeyValuePair<string,object>  booster in savedInGameBoosterDetails)
							{
								string key = booster.Key;

								if(currentInGameBoosterDetails.ContainsKey(key))
								{
									currentInGameBoosterDetails[key] = Convert.ToInt32(currentInGameBoosterDetails[key]) + Convert.ToInt32(booster.Value);
								}
								else
								{
									currentInGameBoosterDetails.Add(key,Convert.ToInt32(booster.Value));
								}
							}
							currentUserData[boostersUsed] = currentInGameBoosterDetails;
						}
					}

					mUserPlayData[levelKey] = currentUserData;
				}
			}else
			{
				mUserPlayData = new Dictionary<string, object>();
				mUserPlayData.Add(levelKey,currentUserData);
			}

			// The whole play data dictionary is written to file on every recorded play.
			byte[] replayCountBytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mUserPlayData));
			RYUtilities.SaveToFile("userPlayData", replayCountBytes,Application.persistentDataPath);

			// Only this level's merged entry is sent to the server. The callback just logs whether
			// the server accepted it.
			Dictionary<string, object> dump = new Dictionary<string,object>();
			dump.Add(levelKey,currentUserData);

			RYServerInterface.SharedInstance().dumpUserPlayDataToServer(dump,(RYServerResponse obj)=>{
				if(obj.m_status == Almevia.eResponseStatus.Success)
				{
					RYUtilities.LogText("play data saved in server");
				}else
				{
					RYUtilities.LogText("play data NOT saved in server");
				}
			});
		}
	}

	/// <summary>
	/// Gets the current user play preference.
	/// </summary>
	/// <returns>The current user play preference.</returns>
	/// <param name="level">Level.</param>
	/// <param name="levelCompleted">If set to <c>true</c> level completed.</param>
	private Dictionary<string, object> getCurrentUserPlayPreference(int level, bool levelCompleted)
	{
		// total_attempt is the failed count plus one, counting the attempt now ending. The other
		// two fields come from the game player's counters for this play.
		Dictionary<string, object> currentUserData = new Dictionary<string, object>()
		{
			{"total_attempt",getFailedAttemptCountForLevel(level) + 1},// current attempt count
			{"total_5moves",RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT},
			{"ingame_booster_used",RYGamePlayer.SharedInstance().INGAME_USAGE}
		};
		return currentUserData;
	}

	/// <summary>
	/// Loads only while the field is null, so calling it again keeps any unsaved in-memory changes.
	/// </summary>
	public void LoadSpecialEventUserDetail()
	{
		if(m_SpecialEventUserDetails == null)
		{
			m_SpecialEventUserDetails = Json.Deserialize(RYUtilities.LoadFromFile("special_event_user_details")) as Dictionary<string,object>;
			if(m_SpecialEventUserDetails == null)
			{
				m_SpecialEventUserDetails = new Dictionary<string, object>();
			}
		}
	}

	public void SaveAndDeleteSpecialEventUserDetail()
	{
		// Serializes a shallow copy of the special-event details and overwrites the file. The
		// in-memory dictionary is kept as is.
		if(m_SpecialEventUserDetails != null)
		{
			string persistentPath = Application.persistentDataPath;
			string content = Json.Serialize(new Dictionary<string,object>(m_SpecialEventUserDetails));
			byte[] bytes = RYUtilities.GetUTF8EncodedBytes(content);
			RYUtilities.SaveToFile("special_event_user_details",bytes,persistentPath);
		}
	}
	#endregion

	#region UserSessionData

	#region Progress

	/// <summary>
	/// Returns the special-event or normal level progress depending on the screen flag, so its
	/// Count means something different in each mode.
	/// </summary>
	public Dictionary<string,object> LevelProgress
	{
		get
		{
			if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				return m_specialEventLevelProgress;
			}
			else
			{
				return mLevelProgress;
			}
		}
	}

	public Dictionary<string,object> NormalLevelProgress
	{
		get
		{
			return mLevelProgress;
		}
	}

	public Dictionary<string,object> SpecialEventLevelProgress
	{
		get
		{
			return m_specialEventLevelProgress;
		}
	}

	public Dictionary<string,object> RandomDirectProgress
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Recreates an empty dictionary if a sync or the key split left the field null.
	/// </summary>
	public Dictionary<string,object> AchievementProgress
	{
		get
		{
			if(mAchievementProgress == null)
			{
				mAchievementProgress = new Dictionary<string, object>();
			}
			return mAchievementProgress;
		}
	}

	/// <summary>
	/// Switches on the screen flag like LevelProgress. CrucialUserProgress and
	/// SpecialEventUserProgress below always return their own dictionaries.
	/// </summary>
	public Dictionary<string,object> UserProgress
	{
		get
		{
			if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				return m_SpecialEventUserDetails;
			}
			else
			{
				return mUserDetails;
			}
		}
	}


	public Dictionary<string,object> CrucialUserProgress
	{
		get
		{
			return mCrucialUserProgress;
		}
	}


	public Dictionary<string,object> SpecialEventUserProgress
	{
		get
		{
			return m_SpecialEventUserDetails;
		}
	}

	public Dictionary<string,object> UpgradeCardProgress
	{
		get
		{
			return null;
		}
	}


	#endregion


	/// <summary>
	/// Resets the chef upgrade.
	/// </summary>
	/// <param name="inChef">In chef.</param>
	public void ResetChefUpgrade(Almevia.ChefType inChef)
	{
		// Resets a chef that already has an upgrade entry to evolve level 1 and upgrade level 0;
		// chefs without an entry are untouched. On the special-event screen the entry lives in the
		// special-event details rather than in crucial progress.
		RYUtilities.LogText("Removing Chef Upgrade:"+(int)inChef);

		Dictionary<string, object> eachChefUpgrade;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			eachChefUpgrade = !m_SpecialEventUserDetails.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : m_SpecialEventUserDetails[kChefUpgradeKey] as Dictionary<string, object>; 
			eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();
			
			string chefID = ((int)inChef).ToString();
			
			if(eachChefUpgrade.ContainsKey(chefID))
			{
				eachChefUpgrade[chefID] = new Dictionary<string, object>(){{"evolve_level",1},{"upgrade_level",0}};
			}
			m_SpecialEventUserDetails[kChefUpgradeKey] = eachChefUpgrade;
		}
		else
		{
			eachChefUpgrade = !mCrucialUserProgress.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : mCrucialUserProgress[kChefUpgradeKey] as Dictionary<string, object>; 
			eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();
			
			string chefID = ((int)inChef).ToString();
			
			if(eachChefUpgrade.ContainsKey(chefID))
			{
				eachChefUpgrade[chefID] = new Dictionary<string, object>(){{"evolve_level",1},{"upgrade_level",0}};
			}
			mCrucialUserProgress[kChefUpgradeKey] = eachChefUpgrade;
		}
	}


	/// <summary>
	/// Determines whether this instance is user liked annoucement identifier the specified id.
	/// </summary>
	/// <returns><c>true</c> if this instance is user liked annoucement identifier the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public bool isUserLikedAnnoucementId(System.UInt16 id)
	{
		// An announcement counts as liked only if its entry exists and its "liked" flag converts
		// to true; missing data reads as not liked.
		bool sourceValue = false;
		string key = id.ToString();

		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary<string, object> annoucementInfo = mUserDetails["annoucement_info"] as Dictionary<string, object>;
			if(annoucementInfo != null && annoucementInfo.ContainsKey(key))
			{
				Dictionary<string, object> userDetail = annoucementInfo[key] as Dictionary<string, object>;
				if(userDetail != null && userDetail.ContainsKey("liked"))
				{
					sourceValue = Convert.ToBoolean(userDetail["liked"]);
				}
			}
		}

		return sourceValue;
	}

	/// <summary>
	/// Gets the annoucement identifiers to send to server.
	/// </summary>
	/// <returns>The annoucement identifiers to send to server.</returns>
	public List<System.UInt16> GetAnnoucementIdsToSendToServer()
	{
		// Collects liked ids whose entries are not yet marked server_updated; entries without that
		// flag count as unsent. AnnoucementIdsUpdatedInServer marks them after the server accepts
		// the list.
		List<System.UInt16> sourceValue = new List<UInt16>();
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary<string, object> annoucementInfo = mUserDetails["annoucement_info"] as Dictionary<string, object>;
			if(annoucementInfo != null && annoucementInfo.Count > 0)
			{
				var keyList = new List<string> (annoucementInfo.Keys);

				for(int i=0;i<keyList.Count;i++)
				{
					Dictionary<string, object> userDetail = annoucementInfo[keyList[i]] as Dictionary<string, object>;
					if(userDetail != null)
					{
						if(userDetail.ContainsKey("server_updated"))
						{
							// Keys are converted to UInt16, so stored keys must be numbers in that
							// range.
							if(!Convert.ToBoolean(userDetail["server_updated"]) && isUserLikedAnnoucementId(Convert.ToUInt16(keyList[i])))
							{
								sourceValue.Add(Convert.ToUInt16(keyList[i]));
							}
						}
						else
						{
							if(isUserLikedAnnoucementId(Convert.ToUInt16(keyList[i])))
							{
								sourceValue.Add(Convert.ToUInt16(keyList[i]));
							}
						}
					}
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Annoucement identifiers updated in server.
	/// </summary>
	public void AnnoucementIdsUpdatedInServer()
	{
		// Sets server_updated to true on every entry, liked or not.
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary<string, object> annoucementInfo = mUserDetails["annoucement_info"] as Dictionary<string, object>;
			
			if(annoucementInfo != null)
			{
				var keyList = new List<string> (annoucementInfo.Keys);
				
				for(int i=0;i<keyList.Count;i++)
				{
					string key = keyList[i];

					Dictionary<string,object> userDetail = annoucementInfo[key] as Dictionary<string, object>;

					if(userDetail != null)
					{
						userDetail["server_updated"] = true;
					}

					annoucementInfo[key] = userDetail;
				}
				
			}
			mUserDetails["annoucement_info"] = annoucementInfo;
		}
	}

	/// <summary>
	/// Gets the list of viewed announcement ids.
	/// </summary>
	/// <returns>The list of viewed announcement ids.</returns>
	public List<System.UInt16> GetListOfViewedAnnouncementIds()
	{
		// Converts each stored id to UInt16. Returns an empty list when no ids are stored.
		List<System.UInt16> sourceValue = new List<UInt16>();
		if (mUserDetails != null && mUserDetails.ContainsKey("view_anc_ids")) {
			List<object> data = mUserDetails["view_anc_ids"] as List<object>;
			if(data != null)
			{
				for(int i=0; i<data.Count; i++)
				{
					System.UInt16 id = Convert.ToUInt16(data[i]);
					sourceValue.Add(id);
				}
			}
		}

		return sourceValue;
	}

	/// <summary>
	/// Adds the viewed announcement ids.
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void AddViewedAnnouncementIds(List<System.UInt16> ids)
	{
		// Appends only ids not already stored, comparing after converting stored values to UInt16.
		// When the stored value is null, the list starts from the new ids, and the duplicate check
		// that follows finds them all present.
		if(ids != null)
		{
			if (mUserDetails != null && mUserDetails.ContainsKey("view_anc_ids")) {

				List<object> mdata = mUserDetails["view_anc_ids"] as List<object>;

				if(mdata == null)
				{
					mdata = new List<object>();
					for(int i = 0; i < ids.Count; i++)
					{
						mdata.Add(ids[i]);
					}
				}

				for(int i = 0; i < ids.Count; i++)
				{
					System.UInt16 tempId = ids[i];

					bool doesIdExist = false;
					for(int j=0;j<mdata.Count;j++)
					{
						if(Convert.ToUInt16(mdata[j]) == tempId)
						{
							doesIdExist = true;
							break;
						}
					}

					if(!doesIdExist)
					{
						mdata.Add(tempId);
					}
				}
				mUserDetails["view_anc_ids"] = mdata;
			}
			else
			{
				List<object> mdata = new List<object>();
				for(int i = 0; i < ids.Count; i++)
				{
					mdata.Add(ids[i]);
				}

				mUserDetails.Add("view_anc_ids", mdata);
			}
		}
	}

	/// <summary>
	/// Sets the user reaction for annoucement identifier.
	/// </summary>
	/// <returns><c>true</c>, if user reaction for annoucement identifier was set, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="like">If set to <c>true</c> like.</param>
	public bool SetUserReactionForAnnoucementId(System.UInt16 id, bool like)
	{
		// Returns true only when a new reaction entry is created; updating an existing entry
		// returns false. Does nothing when "annoucement_info" is absent, which the constructor's
		// seeding prevents.
		bool sourceValue = false;
		string key = id.ToString();
		
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary<string, object> annoucementInfo = mUserDetails["annoucement_info"] as Dictionary<string, object>;

			if(annoucementInfo != null && annoucementInfo.ContainsKey(key))
			{
				Dictionary<string, object> userDetail = annoucementInfo[key] as Dictionary<string, object>;
				if(userDetail != null)
				{
					userDetail["liked"] = like;
				}
				else
				{
					userDetail = new Dictionary<string,object>();
					userDetail.Add("liked", like);
					sourceValue = true;
				}
				
				annoucementInfo[key] = userDetail;
			}
			else if(annoucementInfo == null)
			{
				// A null info value, as seeded by the constructor, is replaced by a dictionary
				// holding this first reaction.
				annoucementInfo = new Dictionary<string, object>();
				annoucementInfo.Add(key, new Dictionary<string, object>()
				                    {
					{"liked",like}
				});
				sourceValue = true;
			}
			else if(!annoucementInfo.ContainsKey(key))
			{
				annoucementInfo.Add(key, new Dictionary<string, object>()
				                    {
					{"liked",like}
				});
				sourceValue = true;
			}
			
			mUserDetails["annoucement_info"] = annoucementInfo;
		}

		return sourceValue;
	}
	/// <summary>
	/// Saves the chef upgrade level.
	/// </summary>
	/// <param name="inChef">In chef.</param>
	/// <param name="inUpgradeLevel">In upgrade level.</param>
	/// <param name="inEvolveLevel">In evolve level.</param>
	/// <param name="fromProgressUI">If set to <c>true</c> from progress user interface.</param>
	public void SaveChefUpgradeLevel(Almevia.ChefType inChef, int inUpgradeLevel, int inEvolveLevel, bool fromProgressUI = false)
	{
		// Upgrades are kept per chef id in crucial progress. The special-event screen never
		// records them.
		RYUtilities.LogText("Upgrading Chef :"+(int)inChef);

		Dictionary<string, object> eachChefUpgrade;
		if(!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			eachChefUpgrade = !mCrucialUserProgress.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : mCrucialUserProgress[kChefUpgradeKey] as Dictionary<string, object>; 
			eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();

			string chefID = ((int)inChef).ToString();

			if(eachChefUpgrade.ContainsKey(chefID))
			{
				Dictionary<string, object> upgradeInfo = eachChefUpgrade[chefID] as Dictionary<string, object>;
				int savedEvolveLevel = 1;
				if(upgradeInfo.ContainsKey("evolve_level"))
				{
					savedEvolveLevel= Convert.ToInt32(upgradeInfo["evolve_level"]);
				}

				int savedUpgradeLevel = 0;
				if(upgradeInfo.ContainsKey("upgrade_level"))
				{
					savedUpgradeLevel= Convert.ToInt32(upgradeInfo["upgrade_level"]);
				}

				// Normal path: keeps the higher evolve level, resets the upgrade level when
				// evolving up, and otherwise keeps the higher upgrade level. Example with saved
				// evolve 2 and upgrade 3: input 3 and 1 stores 3 and 0; input 2 and 5 stores 2 and
				// 5.
				if(!fromProgressUI)
				{
					if(inEvolveLevel > savedEvolveLevel)
					{
						savedUpgradeLevel = 0;
					}
					else
					{
						savedUpgradeLevel = inUpgradeLevel > savedUpgradeLevel ? inUpgradeLevel : savedUpgradeLevel;
					}
					savedEvolveLevel = inEvolveLevel < savedEvolveLevel ? savedEvolveLevel : inEvolveLevel;
				}
				else
				{
					// Progress UI path: sets the values directly, clamping upgrade to at least 0
					// and evolve to at least 1, so levels can go down.
					savedUpgradeLevel = inUpgradeLevel <= -1 ? 0 : inUpgradeLevel;
					savedEvolveLevel = inEvolveLevel <= 0 ? 1 : inEvolveLevel;
				}

				upgradeInfo["upgrade_level"] = savedUpgradeLevel;
				upgradeInfo["evolve_level"] =  savedEvolveLevel;

				eachChefUpgrade[chefID] = upgradeInfo;
			}
			else
			{
				// A chef with no entry stores the inputs unchanged.
				eachChefUpgrade[chefID] = new Dictionary<string, object>(){{"evolve_level",inEvolveLevel},{"upgrade_level",inUpgradeLevel}};
			}
			mCrucialUserProgress[kChefUpgradeKey] = eachChefUpgrade;
		}
	}

	/// <summary>
	/// Gets the chef upgrade level.
	/// </summary>
	/// <returns>The chef upgrade level.</returns>
	/// <param name="inChef">In chef.</param>
	public int GetChefUpgradeLevel(Almevia.ChefType inChef)
	{
		// Special-event screens report upgrade 0. Otherwise reads "upgrade_level" from the chef's
		// crucial-progress entry, or 0 when there is none.
		int sourceValue = 0;

		Dictionary<string, object> eachChefUpgrade;

		int chefIDAsInt = (int)inChef;
		string chefID = chefIDAsInt.ToString();
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			//Always return new chef for special event screens unless we need to handle upgrades in events later
			return sourceValue;
		}
		else
		{
			eachChefUpgrade = !mCrucialUserProgress.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : mCrucialUserProgress[kChefUpgradeKey] as Dictionary<string, object>;
			eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();

			if(eachChefUpgrade.ContainsKey(chefID))
			{
				sourceValue = Convert.ToInt32((eachChefUpgrade[chefID] as Dictionary<string,object>)["upgrade_level"]);
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the chef evolve level.
	/// </summary>
	/// <returns>The chef evolve level.</returns>
	/// <param name="inChef">In chef.</param>
	public int GetChefEvolveLevel(Almevia.ChefType inChef)
	{
		// Evolve levels start at 1. On the special-event screen, event chefs take their level from
		// the event detail manager, and other chefs use their normal saved level via
		// GetEvolveLevelForSpecialEventTeamSelection.
		int sourceValue = 1;

		Dictionary<string, object> eachChefUpgrade;

		int chefIDAsInt = (int)inChef;
		string chefID = chefIDAsInt.ToString();

		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			//If special event chef , read the evolve level from file
			if(RYSpecialEventDetailManager.SharedInstance().IsSpecialEventChef(inChef))
			{
				sourceValue=RYSpecialEventDetailManager.SharedInstance().GetChefLevel(inChef);
			}
			else
			{
				//read the team selection chef's level
				sourceValue = GetEvolveLevelForSpecialEventTeamSelection(inChef);
			}
			return sourceValue;
		}
		else
		{
			eachChefUpgrade = !mCrucialUserProgress.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : mCrucialUserProgress[kChefUpgradeKey] as Dictionary<string, object>;
			eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();

			if(eachChefUpgrade.ContainsKey(chefID))
			{
				sourceValue = Convert.ToInt32((eachChefUpgrade[chefID] as Dictionary<string,object>)["evolve_level"]);
			}

		}
		return sourceValue;
	}

	/// <summary>
	/// Reads the crucial-progress evolve level directly, without the special-event switch, so team
	/// selection during an event sees the player's own chef levels.
	/// </summary>
	public int GetEvolveLevelForSpecialEventTeamSelection(Almevia.ChefType inChef)
	{
		int sourceValue = 1;
		
		Dictionary<string, object> eachChefUpgrade;
		int chefIDAsInt = (int)inChef;
		string chefID = chefIDAsInt.ToString();

		eachChefUpgrade = !mCrucialUserProgress.ContainsKey(kChefUpgradeKey) ? eachChefUpgrade = null : mCrucialUserProgress[kChefUpgradeKey] as Dictionary<string, object>;
		eachChefUpgrade = eachChefUpgrade != null ? eachChefUpgrade : new Dictionary<string, object>();
		
		if(eachChefUpgrade.ContainsKey(chefID))
		{
			sourceValue = Convert.ToInt32((eachChefUpgrade[chefID] as Dictionary<string,object>)["evolve_level"]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the chef next upgrade level.
	/// </summary>
	/// <returns>The chef next evolve and upgrade level.</returns>
	/// <param name="inType">In type.</param>
	public List<int> GetChefNextUpgradeLevel(Almevia.ChefType inType)
	{
		// Returns [evolve, upgrade] one step ahead. Reaching the configured maximum for the
		// current evolve level moves to the next evolve level with upgrade 0, capped at evolve 5.
		// Example with a maximum of 4: 2/2 gives [2,3]; 2/4 gives [3,0]; evolve 5 at its maximum
		// gives [5,0].
		List<int> returnObj = new List<int>();
		int evolveLevel = GetChefEvolveLevel(inType);
		int upgradeLevel = GetChefUpgradeLevel(inType);
		int maxUpgradeLevel = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(evolveLevel);
		if(upgradeLevel >= maxUpgradeLevel)
		{
			upgradeLevel = 0;
			evolveLevel ++;
			if(evolveLevel > 5)
			{
				evolveLevel--;
			}
		}
		else
		{
			upgradeLevel ++;
		}
		returnObj.Add(evolveLevel);
		returnObj.Add(upgradeLevel);
		return returnObj;
	}

	/// <summary>
	/// Gets the chef next 1 plus upgrade level.
	/// </summary>
	/// <returns>The chef next 1 plus upgrade level.</returns>
	/// <param name="inType">In type.</param>
	public List<int> GetChefOnePlusdNextUpgradeLevel(Almevia.ChefType inType)
	{
		// Applies the same step rule to the result of GetChefNextUpgradeLevel, giving the state
		// two steps ahead.
		List<int> returnObj = new List<int>();
		List<int>  nextUpgradeObj = GetChefNextUpgradeLevel(inType);
		int evolveLevel = nextUpgradeObj[0];
		int upgradeLevel = nextUpgradeObj[1];
		int maxUpgradeLevel = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(evolveLevel);
		if(upgradeLevel >= maxUpgradeLevel)
		{
			upgradeLevel = 0;
			evolveLevel++;
			if(evolveLevel > 5)
			{
				evolveLevel--;
			}
		}
		else
		{
			upgradeLevel ++;
		}
		returnObj.Add(evolveLevel);
		returnObj.Add(upgradeLevel);
		return returnObj;
	}

	/// <summary>
	/// Sets the user virtual item balance.
	/// </summary>
	/// <param name="inType">In type.</param>
	/// <param name="inAmount">In amount.</param>
	public void SetUserVirtualItemBalance(Almevia.VirtualPurchaseItems inType, long inAmount)
	{
		// When the item has no entry yet, the configured default is written instead of inAmount;
		// inAmount only replaces an existing entry. GetUserBalance relies on this to seed
		// defaults.
		int iType = (int)inType;
		string key = iType.ToString();
		Dictionary<string, object> eachItemAmount = !mCrucialUserProgress.ContainsKey(kUserVirtualItemBalanceKey) ? eachItemAmount = null : mCrucialUserProgress[kUserVirtualItemBalanceKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		if(eachItemAmount.ContainsKey(key))
		{
		    eachItemAmount[key] = inAmount;
		}
		else
		{
			eachItemAmount[key] = RYConfigManager.SharedInstance().GetDefaultVirtualItem(inType);
		}

		mCrucialUserProgress[kUserVirtualItemBalanceKey] = eachItemAmount;
	}

	/// <summary>
	/// Sets the user virtual item used.
	/// </summary>
	/// <param name="inType">In type.</param>
	/// <param name="inAmount">In amount.</param>
	public void SetUserVirtualItemUsed(Almevia.VirtualPurchaseItems inType, long inAmount)
	{
		// An existing entry is reduced by inAmount, so a stored 5 with inAmount 2 leaves 3. A new
		// entry stores inAmount as given.
		int iType = (int)inType;
		string key = iType.ToString();
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kUserVirtualItemUsedKey) ? eachItemAmount = null : mUserDetails[kUserVirtualItemUsedKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		
		if(eachItemAmount.ContainsKey(key))
		{
			eachItemAmount[key] = ( Convert.ToInt64 (eachItemAmount [key]) - inAmount);
		}
		else
		{
			eachItemAmount[key] = inAmount;
		}
		mUserDetails[kUserVirtualItemUsedKey] = eachItemAmount;
	}

	/// <summary>
	/// Gets the user balance.
	/// </summary>
	/// <returns>The user balance.</returns>
	/// <param name="inType">In type.</param>
	public long GetUserBalance(Almevia.VirtualPurchaseItems inType)
	{
		int iType = (int)inType;
		string key = iType.ToString();
		// A missing balance key is treated as an empty set of items.
		Dictionary<string, object> eachItemAmount = !mCrucialUserProgress.ContainsKey(kUserVirtualItemBalanceKey) ? eachItemAmount = null : mCrucialUserProgress[kUserVirtualItemBalanceKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		long sourceValue = 0;
		if(eachItemAmount.ContainsKey(key))
		{
			sourceValue = Convert.ToInt64(eachItemAmount[key]);
		}
		else
		{
			// An item with no stored balance is seeded with the configured default, so later reads
			// find an entry.
			sourceValue = RYConfigManager.SharedInstance().GetDefaultVirtualItem(inType);
			SetUserVirtualItemBalance(inType, sourceValue);
		}

		return sourceValue;
	}

	/// <summary>
	/// Gets the user virtual item used.
	/// </summary>
	/// <returns>The user virtual item used.</returns>
	/// <param name="inType">In type.</param>
	public long GetUserVirtualItemUsed(Almevia.VirtualPurchaseItems inType)
	{
		int iType = (int)inType;
		string key = iType.ToString();
		// A missing entry reads as 0 and is seeded with 0 through SetUserVirtualItemUsed.
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kUserVirtualItemUsedKey) ? eachItemAmount = null : mUserDetails[kUserVirtualItemUsedKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();

		long sourceValue = 0;
		if(eachItemAmount.ContainsKey(key))
		{
			sourceValue = Convert.ToInt64(eachItemAmount[key]);
		}
		else
		{
			sourceValue = 0;
			SetUserVirtualItemUsed(inType, sourceValue);
		}
		
		return sourceValue;
	}

	/// <summary>
	/// Resets the free button count for scbscriptions.
	/// </summary>
	public void resetFreeButtonCountForScbscriptions()
	{
		// Caps the free spin count at the configured free-trial count. Example: with 3 configured,
		// a stored 5 becomes 3 and a stored 2 stays 2.
		int freeSpinsCount 	= System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(Almevia.SpinWheelConfig.eFreeTrails));
		int currentFreeCount 	= SharedInstance().GetFreeSpinCount();
		if((currentFreeCount - freeSpinsCount ) > 0)
		{
			Debug.Log(""+freeSpinsCount+"SetFreeSpinCount value");
			SharedInstance().SetFreeSpinCount(freeSpinsCount);
		}
		else if((currentFreeCount - freeSpinsCount) <= 0)
		{
			Debug.Log(""+currentFreeCount+"SetFreeSpinCount");
			SharedInstance().SetFreeSpinCount(currentFreeCount);
		}
	}


	/// <summary>
	/// Gets the User in GameBooster.
	/// </summary>
	/// <param name="item">Item</param>
	public int GetUserInGameBoosterCount( Almevia.VirtualPurchaseItems item)
	{
		// A missing booster dictionary or booster id gives 0; the empty catch covers the indexer
		// throwing when the key itself is absent.
		int count = 0;
		int iType = (int)item;
		string key = iType.ToString();
		Dictionary<string, object> boosterDict = null;
		try{boosterDict = mUserDetails["inGameBoosterBalance"] as Dictionary<string, object>;}catch{}
		boosterDict = boosterDict != null ? boosterDict : new Dictionary<string, object>();
		if (boosterDict.ContainsKey (key)) {
			count = Convert.ToInt32 (boosterDict [key]);
		}
		return count;
	}
	/// <summary>
	/// Sums the four boosters that SetUserInGameBoosterCount accepts.
	/// </summary>
	public int GetTotalBoosterCount()
	{
		int total = 0;
		total+=GetUserInGameBoosterCount( Almevia.VirtualPurchaseItems.eSmasher);
		total+=GetUserInGameBoosterCount( Almevia.VirtualPurchaseItems.eSwapper);
		total+=GetUserInGameBoosterCount( Almevia.VirtualPurchaseItems.eColorBomb);
		total+=GetUserInGameBoosterCount( Almevia.VirtualPurchaseItems.eMagicWand);
		return total;
	}

	/// <summary>
	/// Sets the User in GameBooster.
	/// </summary>
	/// <param name="inType">Item</param>
	/// <param name="inAmount">In amount.</param>
	public void SetUserInGameBoosterCount( Almevia.VirtualPurchaseItems inType, int inAmount, bool writeImmediate = true)
	{
		//only bombs and hammers can be added to this pot. This is the 1.5 "central booster pot" and can not include new boosters.

		List<Almevia.VirtualPurchaseItems> allowedBoosterItems = new List<Almevia.VirtualPurchaseItems>
		{
			Almevia.VirtualPurchaseItems.eColorBomb,
			Almevia.VirtualPurchaseItems.eSmasher,
			Almevia.VirtualPurchaseItems.eSwapper,
			Almevia.VirtualPurchaseItems.eMagicWand
			// Add here new IN_GAME boosters 
		};


		// Boosters outside the allowed list are dropped silently. For allowed ones the count is
		// replaced, not added to.
		if(allowedBoosterItems.Contains(inType))
		{
			int iType = (int)inType;
			string key = iType.ToString();
			Dictionary<string, object> boosterDict = !mUserDetails.ContainsKey("inGameBoosterBalance") ? boosterDict = null : mUserDetails ["inGameBoosterBalance"] as Dictionary<string, object>; 
			boosterDict = boosterDict != null ? boosterDict : new Dictionary<string, object>();
			if(boosterDict.ContainsKey(key))
			{
				boosterDict[key] = inAmount;
			}
			else
			{
				boosterDict.Add(key,inAmount);
			}
			mUserDetails ["inGameBoosterBalance"] = boosterDict;
		}
	}

	/// <summary>
	/// Sets the user balance.
	/// </summary>
	/// <param name="inType">In type.</param>
	/// <param name="inAmount">In amount.</param>
	public void SetUserBalance(Almevia.CurrencyType inType, long inAmount, bool writeImmediate = true)
	{
		// Currency balances are stored per currency id in crucial progress. As with item balances,
		// a missing entry is first set to the configured default rather than to inAmount.
		int iType = (int)inType;
		string key = iType.ToString();
		Dictionary<string, object> eachItemAmount = !mCrucialUserProgress.ContainsKey(kUserCreditBalanceKey) ? eachItemAmount = null : mCrucialUserProgress[kUserCreditBalanceKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		if(eachItemAmount.ContainsKey(key))
		{
			eachItemAmount[key] = inAmount;
		}
		else
		{
			eachItemAmount[key] = RYConfigManager.SharedInstance().GetCurrencyDefault(inType);
		}
		mCrucialUserProgress[kUserCreditBalanceKey] = eachItemAmount;
		// The balance is written before these checks. GetUserBalance seeds a missing currency by
		// calling this method, and because the entry now exists, the GetUserBalance calls below
		// read it back without recursing.
		if (inType == Almevia.CurrencyType.eStars)
		{
			GameEventManager.Instance.onUpdateStarsCurrency(inAmount);
            // A balance below the common chef box cost counts as out of stars: analytics get an
            // event and action "29" is appended to the play-through string.
            if (GetUserBalance(Almevia.CurrencyType.eStars) < RYConfigManager.SharedInstance().GetChefboxCost(Almevia.ChefBoxes.eCommonChefBox))
            {
				
                RYAnalyticsEventManager.SharedInstance().OutOfStars();
                SharedInstance().AddGamePlayThrough("29");
            }
		}
        else if (inType == Almevia.CurrencyType.eGoldBars)
		{
			GameEventManager.Instance.onUpdateGoldCurrency(inAmount);
            // Gold counts as exhausted only at exactly 0, which logs action "30".
            if (GetUserBalance(Almevia.CurrencyType.eGoldBars) == 0)
			{
				RYAnalyticsEventManager.SharedInstance().OutOfGoldBars();
				SharedInstance().AddGamePlayThrough("30");
			}
		}
	}

	
	/// <summary>
	/// Credits add to a running total. Currency types other than stars go to the gold key.
	/// </summary>
	public void SetUserCreditThroughLogic(Almevia.CurrencyType inType, int inAmount, bool writeImmediate = true)
	{
		string key = kCreditedGoldThroughLogicKey;
		
		if(inType == Almevia.CurrencyType.eGoldBars)
		{
			key = kCreditedGoldThroughLogicKey;
		}
		else if(inType == Almevia.CurrencyType.eStars)
		{
			key = kCreditedStarThroughLogicKey;
		}
		
		if(mUserDetails.ContainsKey(key))
		{
			int existingValue  = Convert.ToInt32(mUserDetails[key]);
			existingValue = existingValue + inAmount;
			mUserDetails[key] = existingValue;
		}
		else
		{
			mUserDetails.Add(key,inAmount);
		}
	}
	
	public int getUserCreditThroughLogic(Almevia.CurrencyType inType)
	{
		int val = 0;
		
		string key = kCreditedGoldThroughLogicKey;
		
		if(inType == Almevia.CurrencyType.eGoldBars)
		{
			key = kCreditedGoldThroughLogicKey;
		}
		else if(inType == Almevia.CurrencyType.eStars)
		{
			key = kCreditedStarThroughLogicKey;
		}
		
		if(mUserDetails.ContainsKey(key))
		{
			val  = Convert.ToInt32(mUserDetails[key]);
		}

		return val;
	}

	/// <summary>
	/// Sets the tutorial progress.
	/// </summary>
	/// <param name="inTutId">In tut identifier.</param>
	/// <param name="status">If set to <c>true</c> status.</param>
	public void SetTutorialProgress(int inTutId, bool status = true)
	{
		// Both branches below store status, so the flag is always overwritten.
		Dictionary<string, object> eachTutorial = !mUserDetails.ContainsKey(kUserTutorialProgressKey) ? eachTutorial = null : mUserDetails[kUserTutorialProgressKey] as Dictionary<string, object>; 
		eachTutorial = eachTutorial != null ? eachTutorial : new Dictionary<string, object>();
		string key = inTutId.ToString();

		if(eachTutorial.ContainsKey(key))
		{
			eachTutorial[key] = status;
		}
		else
		{
			eachTutorial[key] = status;
		}
		mUserDetails[kUserTutorialProgressKey] = eachTutorial;

		// Once every tutorial planned for the current level, in every UI state, is done, the level
		// itself is marked tutorial complete.
		if(HasCompletedAllTutorialsForLevelInAllUI())
		{
			updateTutorialCompletionForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL,true);
		}
	}

	private bool HasCompletedAllTutorialsForLevelInAllUI()
	{
		// True only if at least one UI state has a last tutorial for the current level (-1 means
		// none) and every such tutorial is done. No tutorials at all gives false.
		bool result = false;
		foreach(Almevia.UserInterface.UserInterfaceStates ui in Enum.GetValues(typeof(Almevia.UserInterface.UserInterfaceStates))) 
		{
			int tutId = RYTutorialDetailsManager.SharedInstance().GetLastTutorialIdForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL,ui);
			if( tutId != -1)
			{
				if(!(HasCompletedTutorial(tutId)))
				{
					result = false;
					break;
				}else {
					result = true;
				}
			}
		}

		return result;

	}

	/// <summary>
	/// Uses the number of normal level entries as the level reached. Example: a booster unlocking
	/// at level 5 counts as unlocked once 4 levels are recorded.
	/// </summary>
	public bool isBoosterUnlocked(Almevia.VirtualPurchaseItems item)
	{
		int unlockLevel = Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eUnlockLevel));
		return mLevelProgress.Count >= (unlockLevel-1);
	}

	public int GetBoosterUnLockLevel(Almevia.VirtualPurchaseItems item)
	{		
		return Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eUnlockLevel));
	}
	
	/// <summary>
	/// Determines whether this instance has completed tutorial the specified inTutId.
	/// </summary>
	/// <returns><c>true</c> if this instance has completed tutorial the specified inTutId; otherwise, <c>false</c>.</returns>
	/// <param name="inTutId">In tut identifier.</param>
	public bool HasCompletedTutorial(int inTutId)
	{
		Boolean sourceValue = false;
		
		Dictionary<string, object> eachTutorial = !mUserDetails.ContainsKey(kUserTutorialProgressKey) ? eachTutorial = null : mUserDetails[kUserTutorialProgressKey] as Dictionary<string, object>; 
		eachTutorial = eachTutorial != null ? eachTutorial : new Dictionary<string, object>();
		
		string key = inTutId.ToString();
		
		// The stored value is cast straight to bool, so it must have been written as a boolean.
		if(eachTutorial != null && eachTutorial.ContainsKey(key) && ((bool)eachTutorial[key]))
		{
			sourceValue = true;
		}
		
		return sourceValue;
	}

	/// <summary>
	/// Gets the user balance.
	/// </summary>
	/// <returns>The user balance.</returns>
	/// <param name="inType">In type.</param>
	public long GetUserBalance(Almevia.CurrencyType inType)
	{
		// A missing currency entry reads as the configured default and is seeded through
		// SetUserBalance, which also fires that currency's update event and out-of-currency
		// checks.
		int iType = (int)inType;
		string key = iType.ToString();
		Dictionary<string, object> eachItemAmount = !mCrucialUserProgress.ContainsKey(kUserCreditBalanceKey) ? eachItemAmount = null : mCrucialUserProgress[kUserCreditBalanceKey] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();

		long sourceValue = 0;
		if(eachItemAmount.ContainsKey(key))
		{
			sourceValue = Convert.ToInt64(eachItemAmount[key]);
		}
		else
		{
			sourceValue = RYConfigManager.SharedInstance().GetCurrencyDefault(inType);
			SetUserBalance(inType, sourceValue);
		}
		
		return sourceValue;
	}


	/// <summary>
	/// Reads the "count" field of the box's entry under "chef_boxes_count". Missing entries give 0.
	/// </summary>
	public int getChefBoxOpenedCount( Almevia.ChefBoxes boxId)
	{
		int count=0;
		string keyId = Convert.ToInt32 (boxId).ToString ();
		if(mUserDetails.ContainsKey("chef_boxes_count"))
		{
			Dictionary<string, object> eachBoxEntry = mUserDetails["chef_boxes_count"] as Dictionary<string,object>;
			if(eachBoxEntry.ContainsKey(keyId))
			{
				count = Convert.ToInt32( (eachBoxEntry[keyId] as Dictionary<string,object>)["count"]);
			}
		}
		return count;
	}

	/// <summary>
	/// Determines whether this instance is pay gate unlocked the specified level.
	/// </summary>
	/// <returns><c>true</c> if this instance is pay gate unlocked the specified level; otherwise, <c>false</c>.</returns>
	/// <param name="level">Level.</param>
	public bool isPayGateUnlocked (int level)
	{
		// A gate counts as unlocked when its level is in the saved list, or when at least that
		// many normal levels are recorded. The second case also saves the level so it stays
		// unlocked. Example: 12 recorded levels unlock a gate at level 10.
		bool unlocked = false;
		if (mUserDetails.ContainsKey ("paygates")) {
			List<object> paygates = mUserDetails ["paygates"] as List<object>;
			if (paygates != null) {
				for (int i = 0; i < paygates.Count; i++) {
					if (Convert.ToInt32 (paygates [i]) == level) {
						unlocked = true;
						break;

					}
				}
			}
		}
		if (!unlocked) {
			if (mLevelProgress.Count >= level) {
				saveUnlockedPayGate (level);
				unlocked = true;
			}
		}
		return unlocked;
	}

	/// <summary>
	/// Saves the unlocked pay gate.
	/// </summary>
	/// <param name="level">Level.</param>
	public void saveUnlockedPayGate (int level)
	{
		// Adds the level only when it is not already present; a null list is replaced with a new
		// one.
		if(mUserDetails.ContainsKey("paygates"))
		{
			List<object> paygates = mUserDetails ["paygates"] as List<object>;
			if (paygates == null) {
				paygates = new List<object> ();
			}
			if (!paygates.Exists (delegate(object gate) {
				return Convert.ToInt32 (gate) == level;
			})) {
				paygates.Add (level);
			}
			mUserDetails ["paygates"] = paygates;
		}else{
			List<object> paygates = new List<object> ();
			paygates.Add (level);
			mUserDetails.Add ("paygates", paygates);
		}
	}

	#endregion
	

	#region SaveUserProgress

	/// <summary>
	/// Saves the achievement progress.
	/// </summary>
	/// <param name="inAchivementProgress">In achivement progress.</param>
	public void SaveAchievementProgress(Dictionary<string,object> inAchivementProgress)
	{
		// Replaces the in-memory achievement dictionary only; SaveUpdatedAchievementProgress
		// writes it to disk.
		mAchievementProgress = inAchivementProgress;
	}

	/// <summary>
	/// Saves the updated achievement progress.
	/// </summary>
	public void SaveUpdatedAchievementProgress()
	{
		// Serializes a copy of the dictionary and writes the same file name the constructor reads.
		// Write failures are swallowed; a null dictionary fails the copy and is logged by the
		// outer catch.
		try {
			string persistentPath = Application.persistentDataPath;
			string content = Json.Serialize(new Dictionary<string,object>(mAchievementProgress));
			try{
				byte[] bytes = RYUtilities.GetUTF8EncodedBytes(content);
				RYUtilities.SaveToFile("achievement_progresss",bytes,persistentPath);
			}catch(Exception)  {
			}

		}catch{
			RYUtilities.LogText("Remy : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}

	/// <summary>
	/// Saves the updated crucial user progress.
	/// </summary>
	public void SaveUpdatedCrucialUserProgress()
	{
		// Same copy-serialize-write pattern for crucial progress.
		try {
			string persistentPath = Application.persistentDataPath;
			string content = Json.Serialize(new Dictionary<string,object>(mCrucialUserProgress));
			try{
				byte[] bytes = RYUtilities.GetUTF8EncodedBytes(content);
				RYUtilities.SaveToFile("crucial_user_progress",bytes,persistentPath);
			}catch(Exception)  {
			}
			
		}catch{
			RYUtilities.LogText("Remy : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}

	/// <summary>
	/// Saves the updated user data.
	/// </summary>
	public void SaveUpdatedUserData()
	{
		// Writes crucial progress, achievements and user details. The special-event details are
		// written only while the special-event screen is active. Level progress and session data
		// have their own writers.
		SaveUpdatedCrucialUserProgress();
		SaveUpdatedAchievementProgress();

		try
		{
			string persistentPath = Application.persistentDataPath;
			string content = Json.Serialize(new Dictionary<string,object>(mUserDetails));
			try{
				byte[] bytes = RYUtilities.GetUTF8EncodedBytes(content);
				RYUtilities.SaveToFile("user_details",bytes,persistentPath);
			}catch(Exception) {
			}

			if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && m_SpecialEventUserDetails != null)
			{
				byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(new Dictionary<string,object>(m_SpecialEventUserDetails)));
				RYUtilities.SaveToFile("special_event_user_details",bytes,persistentPath);
			}

		}catch{
			RYUtilities.LogText("Remy : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}

	/// <summary>
	/// Saves the session data.
	/// </summary>
	public void SaveSessionData()
	{
		// Serializes the session dictionary directly, including the DDA offsets set by
		// setDDAOffsetForMaxAttempts.
		string persistentPath = Application.persistentDataPath;
		byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mUserSessionData));
		RYUtilities.SaveToFile("user_session_data",bytes,persistentPath);
	}

	/// <summary>
	/// Adds the game play through.
	/// </summary>
	/// <param name="actionNumber">Action number.</param>
	public void AddGamePlayThrough(string actionNumber)
	{ 	
		// Appends the action number to a PlayerPrefs string, so "29" then "30" give "2930". The
		// counter rises before the check, so only the first 100 calls in a run append anything.
		string actionValues = PlayerPrefs.GetString("Apsalar_GamePlayThrough",string.Empty);

		m_actionCounts++;
		if(m_actionCounts > 100)
		{
			return;
		}

		actionValues += actionNumber;

		PlayerPrefs.SetString("Apsalar_GamePlayThrough",actionValues);
	}


	/// <summary>
	/// Animates the level cell.
	/// </summary>
	/// <returns><c>true</c>,if level cell was animated <c>false</c> otherwise.</returns>
	public bool animateLevelCell()
	{
		// In-memory flag only; it resets with a new instance and is never saved.
		return m_animateCell;
	}
	/// <summary>
	/// Sets the animate level cell.
	/// </summary>
	/// <param name="val">If set to <c>true</c> value.</param>
	public void setAnimateLevelCell(bool val)
	{
		m_animateCell = val;
	}
	bool m_animateCell = false;
	
	/// <summary>
	/// Saves the skill card tutorial completion for the chef.
	/// </summary>
	public void SaveSkillcardTutorialCompleted(Almevia.ChefType inType,int status = 1)
	{
		// A status of 1 marks the tutorial done, since CanShowChefBox and CanShowChefBoxLevelMap
		// compare against 1. Other chefs are ignored, but user data is still saved.
		if(mUserDetails != null)
		{
			if(inType == Almevia.ChefType.eLeo)
			{
				mUserDetails[kSkillCardTutLeo] = status;
			} else if(inType == Almevia.ChefType.eBob)
			{
				mUserDetails[kSkillCardTutBob] = status;	
			}
		}
		SaveUpdatedUserData();
	}

	/// <summary>
	/// Gets the skill card tutorial progress for the chef.
	/// </summary>
	/// <returns>The skill card tutorial progress.</returns>
	public int GetSkillcardTutorialProgress(Almevia.ChefType inType)
	{
		int sourceValue = 0;
		// Chefs other than the two listed read the first chef's key.
		string kKeyType = kSkillCardTutLeo;

		if(inType == Almevia.ChefType.eLeo)
		{
			kKeyType = kSkillCardTutLeo;
		} else if(inType == Almevia.ChefType.eBob)
		{
			kKeyType = kSkillCardTutBob;
		}

		if(mUserDetails != null && mUserDetails.ContainsKey(kKeyType))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kKeyType]);
		}
		return sourceValue;
	}


	/// <summary>
	/// Determines whether this instance can show chef box.
	/// </summary>
	/// <returns><c>true</c> if this instance can show chef box; otherwise, <c>false</c>.</returns>
	public bool CanShowChefBox()
	{
		bool sourceValue = false;
		if(GetSkillcardTutorialProgress(Almevia.ChefType.eLeo) == 1 && GetSkillcardTutorialProgress(Almevia.ChefType.eBob) == 1)
		{
			sourceValue = true;	
		}
		return sourceValue;
	}

	public bool CanShowChefBoxLevelMap()
	{
		bool sourceValue = false;
		if (GetSkillcardTutorialProgress (Almevia.ChefType.eBob) == 1) {
			sourceValue = true;	
		}
		return sourceValue;
	}

	public bool IsLevelMapFlowUIShowed ()
	{
		return true;
	}

	/// <summary>
	/// Saves the requested user identifier.
	/// </summary>
	/// <param name="inData">In data.</param>
	/// <param name="shouldClear">If set to <c>true</c> should clear.</param>
	public void SaveRequestedUserId(List<string> inData, bool shouldClear = false)
	{
		// Appends the new ids to a non-empty stored list, or replaces an empty or null one.
		// shouldClear stores null instead. User data is saved in every case.
		List<object> dataToSave = new List<object>();

		if(inData != null)
		{
			for(int i=0; i<inData.Count; i++)
			{
				dataToSave.Add(inData[i]);
			}
		}

		if(!shouldClear)
		{
			if(mUserDetails.ContainsKey(kRequestedUserList))
			{
				List<object> recordedData = mUserDetails[kRequestedUserList] as List<object>;
				if(dataToSave != null && recordedData != null && recordedData.Count > 0)
				{
					recordedData.AddRange(dataToSave);
				}
				else
				{
					recordedData = dataToSave;
				}
				mUserDetails[kRequestedUserList] = recordedData;
			}
			else
			{
				mUserDetails[kRequestedUserList] = dataToSave;
			}
		}
		else
		{
			mUserDetails[kRequestedUserList] = null;
		}

		SaveUpdatedUserData();
	}

	/// <summary>
	/// Determines whether this instance has requested for today the specified inId.
	/// </summary>
	/// <returns><c>true</c> if this instance has requested for today the specified inId; otherwise, <c>false</c>.</returns>
	/// <param name="inId">In identifier.</param>
	public bool HasRequestedForToday(string inId)
	{
		// Compares each stored id, as a string, against inId. Duplicates in the list do not change
		// the result.
		bool sourceValue = false;
		if(mUserDetails.ContainsKey(kRequestedUserList))
		{
			List<object> data = mUserDetails[kRequestedUserList] as List<object>;

			if(data != null && data.Count > 0)
			{
				for(int i=0; i<data.Count; i++)
				{
					if(data[i].ToString().Equals(inId))
					{
						sourceValue = true;
						break;
					}
				}
			}
		}
		else
		{
			sourceValue = false;
		}

		return sourceValue;
	}

	/// <summary>
	/// Gets the chef display for one time.
	/// </summary>
	/// <returns><c>true</c>, if chef display for one time was gotten, <c>false</c> otherwise.</returns>
	/// <param name="chefId">Chef identifier.</param>
	public bool GetChefDisplayForOneTime(int chefId)
	{
		// True once the chef id has been added through SetChefDisplayForOneTime.
		bool sourceValue = false;
		if(mUserDetails.ContainsKey(kChefDisplayList))
		{
			List<object> data = mUserDetails[kChefDisplayList] as List<object>;
			
			if(data != null && data.Count > 0)
			{
				for(int i=0; i<data.Count; i++)
				{
					int id = Convert.ToInt32(data[i]);
					if(chefId == id)
					{
						sourceValue = true;
						break;
					}
				}
			}
			else
			{
				sourceValue = false;
			}
		}
		else
		{
			sourceValue = false;
		}

		return sourceValue;
	}

	/// <summary>
	/// Sets the chef display for one time.
	/// </summary>
	/// <param name="chefId">Chef identifier.</param>
	public void SetChefDisplayForOneTime(int chefId)
	{

		// The chef offered by the active subscription is never recorded, so
		// GetChefDisplayForOneTime keeps reporting false for it.
		if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
		{
			if(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null && 
			   (int)RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE == chefId)
			{
				return;
			}
		}
		
		if(mUserDetails.ContainsKey(kChefDisplayList))
		{
			List<object> data = mUserDetails[kChefDisplayList] as List<object>;
			
			if(data != null && data.Count > 0)
			{
				// Adds the id only if it is not already in the list.
				bool value = false;
				for(int i=0; i<data.Count; i++)
				{
					int id = Convert.ToInt32(data[i]);
					if(chefId  == id)
					{
						value = true;
						break;
					}
				}
				if(!value)
				{
					data.Add(chefId);
					mUserDetails[kChefDisplayList] = data;
				}
			}
			else
			{
				List<object> mdata = new List<object>();
				mdata.Add(chefId);
				mUserDetails[kChefDisplayList] = mdata;
			}
		}
		else
		{
			List<object> mdata = new List<object>();
			mdata.Add(chefId);
			mUserDetails.Add(kChefDisplayList, mdata);
		}
	}

	/// <summary>
	/// Keys for the gift request list, the one-time chef display list and the test config stored in
	/// user details.
	/// </summary>
	const string kRequestedUserList = "gift_requested_list";
	const string kChefDisplayList = "chef_display_list";
	const string kABTesting = "abtest_config";
	/// <summary>
	/// Gets the chef for launch display.
	/// </summary>
	/// <returns>The chef for launch display.</returns>
	public List<object> GetChefForLaunchDisplay()
	{
		List<object> sourceData = null;
		if(mUserDetails != null && mUserDetails.ContainsKey(kChefLaunchDisplay))
		{
			sourceData = mUserDetails[kChefLaunchDisplay] as List<object>;
		}
		return sourceData;
	}

	/// <summary>
	/// Saves the chef for launch display.
	/// </summary>
	/// <param name="chefId">Chef identifier.</param>
	/// <param name="toDelete">If set to <c>true</c> to delete.</param>
	public void SaveChefForLaunchDisplay(int chefId, bool toDelete)
	{
		// Adds chefId to the launch display list, or removes matching ids when toDelete is true.
		// Adding does not check for duplicates.
		List<object> sourceData = new List<object>();
		if(mUserDetails != null && mUserDetails.ContainsKey(kChefLaunchDisplay))
		{
			sourceData = mUserDetails[kChefLaunchDisplay] as List<object>;
			if(sourceData != null)
			{
				if(sourceData.Count > 0)
				{
					if(toDelete)
					{
						for(int i=0;i<sourceData.Count; i++)
						{
							int id = Convert.ToInt32(sourceData[i]);
							if( id == chefId)
							{
								sourceData.Remove(sourceData[i]);
							}
						}
					}
					else
					{
						sourceData.Add(chefId);
					}
				}
				else
				{
					if(!toDelete)
					{
						sourceData.Add(chefId);
					}
				}
			}
		}
		else
		{
			if(!toDelete)
			{
				sourceData.Add(chefId);
			}
		}

		mUserDetails[kChefLaunchDisplay] = sourceData;
	}

	/// <summary>
	/// Sets the AB testing config.
	/// </summary>
	/// <param name="inConfig">In config.</param>
	public void SetABTestingConfig(int inConfig)
	{
		// -1 means no config and is ignored. A valid config is stored and passed to analytics as a
		// custom dimension.
		if(mUserDetails != null && inConfig != -1)
		{
			mUserDetails[kABTesting] = inConfig;
			RYAnalyticsEventManager.SharedInstance().SetCustomDimenstionConfig(inConfig);
		}
	}


	public void SaveInstallTime(DateTime d)
	{
		// Only the first install time is kept, stored as DateTime ticks.
		if (mUserDetails != null) {
			if (! mUserDetails.ContainsKey ("dl_install_time")) {
				mUserDetails.Add ("dl_install_time", d.Ticks);
			}
		}
	}
	public DateTime GetInstallTime(out bool IsSet)
	{
		// Returns the current time, with IsSet false, when no install time is stored.
		DateTime dt = DateTime.Now;
		if (mUserDetails != null)
		{
			if (! mUserDetails.ContainsKey ("dl_install_time")) {
				IsSet = false;
			}else {
				IsSet = true;
				dt = new DateTime (Convert.ToInt64 (mUserDetails ["dl_install_time"]));
			}
		} else {
			IsSet = false;
		}
		return dt;
	}

	/// <summary>
	/// Gets the AB testing config.
	/// </summary>
	/// <returns>The AB testing config.</returns>
	public int GetABTestingConfig()
	{
		// -1 means no test config is stored, the same value SetABTestingConfig ignores.
		int value = -1;
		if(mUserDetails != null && mUserDetails.ContainsKey(kABTesting))
		{
			value = Convert.ToInt32(mUserDetails[kABTesting]);
		}
		return value;
	}

	#region Synchronization

	/// <summary>
	/// Syncs the user data.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SyncUserData(Dictionary<string, object> inData)
	{
		// Replaces user details wholesale with the synced data and moves chef and currency keys
		// into crucial progress. It then re-sets both currencies to their current balances, which
		// seeds missing ones and fires the currency update events. Everything is saved before
		// subscription and energy state are refreshed.
		mUserDetails = inData;
		PerformDataSplitInUserDetailForOldUsers();
		SetUserBalance(Almevia.CurrencyType.eStars, GetUserBalance(Almevia.CurrencyType.eStars), true);
		SetUserBalance(Almevia.CurrencyType.eGoldBars, GetUserBalance(Almevia.CurrencyType.eGoldBars), true);

		SaveUpdatedUserData();

		if(!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE){
			RYSubscriptionManager.SharedInstance().InitializeSubscriptionAfterSync();
		}
		RYEnergyController.SharedInstance().SyncCurrentEnergy();
	}

	/// <summary>
	/// Syncs the level data.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SyncLevelData(Dictionary<string, object> inData)
	{
		// Replaces normal level progress, saves it and refreshes the current level count.
		// LEVELMAP_LEVEL is then set to -1.
		mLevelProgress = inData;
		byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mLevelProgress));
		RYUtilities.SaveToFile("level_progress",bytes,Application.persistentDataPath);

		if(mLevelProgress != null)
		{
			PlayerPrefs.SetInt("current_level", mLevelProgress.Count);
		}

		RYGamePlayer.SharedInstance().LEVELMAP_LEVEL = -1;
	}

	/// <summary>
	/// Syncs the crucial user progress.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SyncCrucialUserProgress(Dictionary<string,object> inData)
	{
		// The split may move achievement data out of the incoming crucial progress into
		// mAchievementProgress. Achievements are therefore synced and saved before crucial
		// progress is written.
		mCrucialUserProgress = inData;
		PerformDataSplitInUserDetailForOldUsers();
		SyncAchievementProgress(mAchievementProgress);
		byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mCrucialUserProgress));
		RYUtilities.SaveToFile("crucial_user_progress",bytes,Application.persistentDataPath);
	}

	/// <summary>
	/// Syncs the achievement progress.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SyncAchievementProgress(Dictionary<string, object> inData)
	{
		// Writes the achievement file, then asks the achievement manager to reload its data.
		mAchievementProgress = inData;
		byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mAchievementProgress));
		RYUtilities.SaveToFile("achievement_progresss",bytes,Application.persistentDataPath);
		RYAchievementManager.SharedInstance().UpdateAchievementData();
	}
	#endregion


	/// <summary>
	/// Determines whether this instance is gift claimed for level.
	/// </summary>
	/// <returns><c>true</c> if this instance is gift claimed for level the specified type level; otherwise, <c>false</c>.</returns>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public bool isGiftClaimedForLevel(Almevia.GiftType type, int level)
	{
		// The gift type picks the list key; any type other than the timed gift uses the normal
		// list.
		bool claimed = false;

		string key = "normal_gift_claimed";

		if(type == Almevia.GiftType.eNormalGift)
		{
			key = "normal_gift_claimed";
		}
		else if(type == Almevia.GiftType.eTimedGift)
		{
			key = "timed_gift_claimed";
		}
		if(mUserDetails.ContainsKey(key))
		{
			List<object> clearedLevels = mUserDetails[key] as List<object>;
			if(clearedLevels != null)
			{
				for(int i=0;i<clearedLevels.Count; i++)
				{
					if(Convert.ToInt32(clearedLevels[i]) == level)
					{
						claimed = true;
						break;
					}
				}
			}
		}

		return claimed;
	}

	/// <summary>
	/// Sets the gift claimed for level.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public void setGiftClaimedForLevel(Almevia.GiftType type, int level)
	{
		// Adds the level once and saves user data immediately. An already claimed level causes no
		// write.
		string key = "normal_gift_claimed";

		if(type == Almevia.GiftType.eNormalGift)
		{
			key = "normal_gift_claimed";
		}
		else if(type == Almevia.GiftType.eTimedGift)
		{
			key = "timed_gift_claimed";
		}

		if(mUserDetails.ContainsKey(key))
		{
			List<object> clearedLevels = mUserDetails[key] as List<object>;
			if(clearedLevels != null)
			{
				bool found = false;
				for(int i=0;i<clearedLevels.Count; i++)
				{
					if(Convert.ToInt32(clearedLevels[i]) == level)
					{
						found = true;
						break;
					}
				}

				if(!found)
				{
					clearedLevels.Add(level);
					mUserDetails[key] = clearedLevels;
					SaveUpdatedUserData();
				}
			}
			else
			{
				clearedLevels = new List<object>();
				clearedLevels.Add(level);

				mUserDetails[key] = clearedLevels;
				SaveUpdatedUserData();
			}
		}
		else
		{
			List<object> levels = new List<object>();
			levels.Add(level);
			mUserDetails.Add(key, levels);
			SaveUpdatedUserData();
		}
	}


	/// <summary>
	/// Ares the chefs upgrade as expected.
	/// </summary>
	/// <returns><c>true</c>, if chefs upgrade as expected was ared, <c>false</c> otherwise.</returns>
	/// <param name="chefIds">Chef identifiers.</param>
	/// <param name="level">Level.</param>
	public bool AreChefsUpgradeAsExpected(List<int> chefIds, int level)
	{
		// A chef falls short when its expected evolve level is higher, or equal with a higher
		// expected upgrade. Example: expected 3/2 against current 3/1 is false; against current
		// 4/0 is true. Stops at the first chef that falls short; a null or empty list gives true.
		bool value = true;
		if(chefIds != null)
		{
			for(int i=0; i< chefIds.Count; i++)
			{
				int chef = chefIds[i];
				int evolve = RYChefDetailManager.SharedInstance().GetExpectedEvolveLevelForChefAtLevel(chef,level);
				int upgrade = RYChefDetailManager.SharedInstance().GetExpectedUpgradeLevelForChefAtLevel(chef, level);

				int currentEvolve = GetChefEvolveLevel((Almevia.ChefType)chef);
				int currentUpgrade = GetChefUpgradeLevel((Almevia.ChefType)chef);

				if(evolve > currentEvolve || (evolve == currentEvolve && upgrade > currentUpgrade))
				{
					value = false;
					break;
				}
			}
		}
		return value;
	}


	/// <summary>
	/// Ises the chef upgrade as expected.
	/// </summary>
	/// <returns><c>true</c>, if chef upgrade as expected was ised, <c>false</c> otherwise.</returns>
	/// <param name="chefid">Chefid.</param>
	/// <param name="level">Level.</param>
	public bool ISChefUpgradeAsExpected( int chefid, int level)
	{
		// Same expected-versus-current comparison for a single chef.
		bool value = true;
		int chef = chefid;
		int evolve = RYChefDetailManager.SharedInstance().GetExpectedEvolveLevelForChefAtLevel (chef, level);
		int upgrade = RYChefDetailManager.SharedInstance().GetExpectedUpgradeLevelForChefAtLevel (chef, level);
		
		int currentEvolve = GetChefEvolveLevel ((Almevia.ChefType)chef);
		int currentUpgrade = GetChefUpgradeLevel ((Almevia.ChefType)chef);
		
		if (evolve > currentEvolve || (evolve == currentEvolve && upgrade > currentUpgrade)) {
			value = false;
		}	

		return value;
	}

	#region ChefJournalUI Related

	public void SetChefJournalDay(int inDay)
	{
		{
			if(mUserDetails.ContainsKey(kChefJournalDay))
			{
				mUserDetails[kChefJournalDay] = inDay;
				return;
			}
			else
			{
				mUserDetails.Add(kChefJournalDay, inDay);
			}
		}
	}

	public int GetChefJournalDay()
	{
		// A missing day is seeded as 1. A stored 0 is recomputed from the number of LevelProgress
		// levels (which follows the special-event switch) and saved; with no levels it stays 0.
		if(!mUserDetails.ContainsKey(kChefJournalDay))
		{
			mUserDetails.Add(kChefJournalDay, 1);
		}

		int sourceValue = Convert.ToInt32(mUserDetails[kChefJournalDay]);

		if(sourceValue == 0)
		{
			int levelCount = SharedInstance().LevelProgress.Count;
			if(levelCount > 0)
			{
				sourceValue = RYJournalConfigManager.SharedInstance().GetJournalDayForLevel(levelCount);
				SetChefJournalDay(sourceValue);
			}
		}
		return sourceValue;
	}

	public void SetChefJournalStar(int inStar)
	{
		if(mUserDetails.ContainsKey(kChefJournalStar))
		{
			mUserDetails[kChefJournalStar] = inStar;
			return;
		}
		else
		{
			mUserDetails.Add(kChefJournalStar, inStar);
		}
	}

	public int GetChefJournalStar()
	{
		if(!mUserDetails.ContainsKey(kChefJournalStar))
		{
			mUserDetails.Add(kChefJournalStar, 0);
		}
		return Convert.ToInt32(mUserDetails[kChefJournalStar]);
	}

	/// <summary>
	/// Returns true only on the very first call, leaving a marker string so later calls return
	/// false.
	/// </summary>
	public bool ChefJournalOpenFirstTime()
	{
		bool sourceValue;
		if(!mUserDetails.ContainsKey(kChefJournalOpen))
		{
			mUserDetails.Add(kChefJournalOpen, "chef_journal_opened");
			sourceValue = true;
		}
		else
		{
			sourceValue = false;
		}
		return sourceValue;
	}
	#endregion

	public void SetSessionEndTime(string inDate)
	{
		if(mUserDetails.ContainsKey(kSessionEndTime))
		{
			mUserDetails[kSessionEndTime] = inDate;
			return;
		}
		mUserDetails.Add(kSessionEndTime, inDate);
	}
	
	public string GetSessionEndTime()
	{
		string sourceValue = null;
		if(mUserDetails.ContainsKey(kSessionEndTime))
		{
			// Returns the stored value only when it is a string. GetAddictionType parses it with
			// Convert.ToDateTime.
			sourceValue = mUserDetails[kSessionEndTime] as string;
		}
		return sourceValue;
	}
	
	#region Churn,SkillLevel,Addiction,Spending Functions

	/// <summary>
	/// Sets the no more lives purchased count.
	/// </summary>
	/// <param name="inPurchaseCount">In purchase count.</param>
	public void SetNoMoreLivesPurchasedCount(int inPurchaseCount)
	{
		// GetSpendingType multiplies this count by the configured no-more-lives multiplier.
		if(mUserDetails.ContainsKey(kNoMoreLivesPurchased))
		{
			mUserDetails[kNoMoreLivesPurchased] = inPurchaseCount;
			return;
		}
		mUserDetails.Add(kNoMoreLivesPurchased, inPurchaseCount);
	}

	/// <summary>
	/// Gets the no more lives purchased count.
	/// </summary>
	/// <returns>The no more lives purchased count.</returns>
	public int GetNoMoreLivesPurchasedCount()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kNoMoreLivesPurchased))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kNoMoreLivesPurchased]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the type of the user chur.
	/// </summary>
	/// <returns>The user chur type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public Almevia.ChurnType GetUserChurType(bool isForced = false)
	{
		// Runs only when churning is enabled in config or forced. It walks back day by day from
		// yesterday toward the oldest considered session date, counting streak breaks: days with
		// no session, or with fewer minutes than the day before. The share of breaks over that
		// span picks the churn class.
		Almevia.ChurnType sourceValue = Almevia.ChurnType.eNonChurning;
		if(RYConfigManager.SharedInstance().IsEnableChurning() || isForced)
		{
			if(mUserSessionData != null && mUserSessionData.ContainsKey(kSessionDetails))
			{
				Dictionary<string, object> sessionData = mUserSessionData[kSessionDetails] as Dictionary<string, object>;
				if(sessionData!=null)
				{
					DateTime oldestDateTimeEntry = GetOldestDateTimeEntryForSessionData();
					DateTime currentDate=System.DateTime.Now;
					currentDate=new DateTime(currentDate.Year,currentDate.Month,currentDate.Day);
					TimeSpan diffFromCurrentDate = currentDate-oldestDateTimeEntry;

					DateTime prevDate=currentDate.AddDays(-1);
					TimeSpan diff = prevDate - oldestDateTimeEntry;
					// Requires the oldest date to be before today, and the span from it to
					// yesterday, plus one, to reach the configured minimum number of days.
					if((diffFromCurrentDate.TotalMinutes>0 && diff.TotalDays+1 >= RYConfigManager.SharedInstance().minimumDaysToConsiderForChurning()))
					{			
						TimeSpan totalDiffToCalculateStreakFrom = prevDate - oldestDateTimeEntry;
						int streakBreakCount=0;
						TimeSpan diffFromPrevDate;
						do 
						{
							DateTime yesterdayRelativeToPrevDate = prevDate.AddDays(-1);
							
							if(!sessionData.ContainsKey(prevDate.ToShortDateString()))
							{
								streakBreakCount++;
								prevDate=prevDate.AddDays(-1);
							}
							else if(!sessionData.ContainsKey(yesterdayRelativeToPrevDate.ToShortDateString()))
							{
								// A played day whose previous day has no entry is not counted
								// here; the missing previous day is counted on the next pass.
								prevDate=prevDate.AddDays(-1);
							}
							else if(sessionData.ContainsKey(prevDate.ToShortDateString()) && sessionData.ContainsKey(yesterdayRelativeToPrevDate.ToShortDateString()))
							{
								double alreadyPlayedOnPrevDate = Convert.ToDouble(sessionData[prevDate.ToShortDateString()]);
								double alreadyPlayedOnYesterDate = Convert.ToDouble(sessionData[yesterdayRelativeToPrevDate.ToShortDateString()]);

								if(alreadyPlayedOnPrevDate < alreadyPlayedOnYesterDate)
								{
									streakBreakCount++;
								}
								prevDate=prevDate.AddDays(-1);
							}
							else
							{
								prevDate=prevDate.AddDays(-1);
							}
							
							//Checking whether total difference is less than zero to wrap up the streak break loop
							diffFromPrevDate = prevDate - oldestDateTimeEntry;
							
						}while(diffFromPrevDate.TotalMinutes > 0);
						
						//streakBreakCount refers to the number of days the user hasn't played or played less than previous day.
						//If greater than 50%, risk of churning
						if(streakBreakCount >= (totalDiffToCalculateStreakFrom.TotalDays/2))
						{
							// Example: an oldest entry 10 days ago gives a 9-day span. 6 breaks
							// pass the half-span test (4.5) and give about 66.7, moderate
							// churning; 9 breaks give 100, churned.
							float churnFactor = (streakBreakCount/(float)totalDiffToCalculateStreakFrom.TotalDays)*100;
							if(churnFactor >= 100)
							{
								sourceValue = Almevia.ChurnType.eChurned;
							}
							else if(churnFactor >= 80)
							{
								sourceValue = Almevia.ChurnType.eHighChurning;
							}
							else if(churnFactor >= 65)
							{
								sourceValue = Almevia.ChurnType.eModerateChurning;
							}
							else if(churnFactor >= 50)
							{
								sourceValue = Almevia.ChurnType.eLowChurning;
							}
	                    }
					}
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the type of the player skill.
	/// </summary>
	/// <returns>The player skill level.</returns>
	/// <param name="inLevel">In level.</param>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public Almevia.PlayerSkillLevel GetPlayerSkillLevel(int inLevel, bool isForced = false)
	{
		// Runs only when player skill is enabled or forced. Sums configured max attempts and
		// recorded failures over up to the configured number of levels before inLevel, skipping
		// levels where DDA impact is off, then compares the two totals.
		Almevia.PlayerSkillLevel sourceValue = Almevia.PlayerSkillLevel.eOptimalSkilledPlayer;
		if(RYConfigManager.SharedInstance().IsEnablePlayerSkill() || isForced)
		{
			int totalMaxAttempts = 0;
			int totalFailedAttempts = 0;
			int levelsToCheckSkillOn = RYConfigManager.SharedInstance().LevelsToConsiderForPlayerSkill();
			int firstLevelIndex = inLevel - levelsToCheckSkillOn;
			if(firstLevelIndex <= 0)
			{
				firstLevelIndex = 1;
			}
			for(int i = firstLevelIndex; i < inLevel; i++)
			{
				if(RYConfigManager.SharedInstance().IsEnableDDAImpact(i))
				{
					totalMaxAttempts += RYConfigManager.SharedInstance().getMaxAttemptsForLevel(i, true);
					totalFailedAttempts += SharedInstance().getFailedAttemptCountForLevel(i);
				}
			}

			// Equal totals, including both being zero, mean optimal.
			if(totalFailedAttempts == totalMaxAttempts)
			{
				sourceValue = Almevia.PlayerSkillLevel.eOptimalSkilledPlayer;
			}
			else if(totalFailedAttempts > totalMaxAttempts)
			{
				float lowPerformanceThreshold = RYConfigManager.SharedInstance().getPerformancePercentageLow();
				int failedAttempts = totalFailedAttempts - totalMaxAttempts;
				// Example: 26 failures against 20 max attempts is 30 percent over, so low skilled
				// if that reaches the low threshold. 12 against 20 is 40 percent under, so high
				// skilled if that reaches the high threshold. With failures but zero counted max
				// attempts, the float division gives infinity, which meets any threshold.
				float percentage = (((float)failedAttempts / totalMaxAttempts) * 100);
				if(percentage >= lowPerformanceThreshold)
				{
					sourceValue = Almevia.PlayerSkillLevel.eLowSkilledPlayer;
				}
			}else if(totalFailedAttempts < totalMaxAttempts)
			{
				float highPerformanceThreshold = RYConfigManager.SharedInstance().getPerformancePercentageHigh();
				int failedAttempts = totalMaxAttempts - totalFailedAttempts;
				float percentage =  (((float)failedAttempts / totalMaxAttempts) * 100);
				if(percentage >= highPerformanceThreshold)
				{
					sourceValue = Almevia.PlayerSkillLevel.eHighSkilledPlayer;
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the type of the addiction.
	/// </summary>
	/// <returns>The addiction type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public Almevia.AddictionType GetAddictionType(bool isForced = false)
	{
		//for the first level and the first play
		Almevia.AddictionType sourceValue = Almevia.AddictionType.eLessAddicted;
		// Measures the minutes between the saved session end and the time held in PlayerPrefs
		// "current_time_new", read as ticks. Without either value the result stays eLessAddicted
		// and the ignore flag is set, which makes the addiction DDA factor eNone.
		if(RYConfigManager.SharedInstance().IsEnableAddiction() || isForced)
		{
			if(PlayerPrefs.HasKey("current_time_new"))
			{
				string sessionEndTime = SharedInstance().GetSessionEndTime();
				if(sessionEndTime != null)
				{
					DateTime sessionTimeSaved = Convert.ToDateTime(sessionEndTime);
					DateTime currentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));

					int gapTime=(int)(currentTime - sessionTimeSaved).TotalMinutes;
					int minimumReturnTime = RYConfigManager.SharedInstance().MinimumReturnTime();
					// Example with minimum return 5, heavy 60 and fairly 240: a 45-minute gap is
					// heavily addicted, 120 fairly, 500 less. A gap at or under the minimum counts
					// as heavily addicted but also sets the ignore flag.
					if(gapTime > minimumReturnTime)
					{
						
						int heavilyAddictedThreshold = RYConfigManager.SharedInstance().ThresholdForHeavilyAddicted();
						int fairlyAddictedThreshold = RYConfigManager.SharedInstance().ThresholdForFairlyAddicted();

						//Heavy Addicteded
						if(gapTime <= heavilyAddictedThreshold)
						{
							sourceValue = Almevia.AddictionType.eHeavilyAddicted;
						}
						//Fairly Addicted
						else if(gapTime <= fairlyAddictedThreshold)
						{
							sourceValue = Almevia.AddictionType.eFairlyAddicted;
						}
						//Less Addicted
						else
						{
							sourceValue = Almevia.AddictionType.eLessAddicted;
						}
					}
					else
					{
						sourceValue = Almevia.AddictionType.eHeavilyAddicted;
						mIsIgnoreAddiction = true;
					}
				}
				else
				{
					//If first level, first time play, ignore addiction. Heavily Addicted is just a lie to the algorithm
					mIsIgnoreAddiction = true;
				}
			}
			else{
				//If first level, first time play, ignore addiction. Heavily Addicted is just a lie to the algorithm
				mIsIgnoreAddiction = true;
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the type of the spending.
	/// </summary>
	/// <returns>The spending type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public Almevia.SpendingType GetSpendingType(bool isForced = false)
	{
		Almevia.SpendingType sourceValue = Almevia.SpendingType.eNonSpender;
		if(RYConfigManager.SharedInstance().IsEnableSpending() || isForced)
		{
			// Levels are grouped by configured max attempts; each goes into the first group whose
			// bound it meets: at least 10, at least 4, or at least 0. Levels with negative max
			// attempts fall into no group.
			List<int> maxAttemptConstraints = new List<int>{10, 4, 0};
			int heapCount = maxAttemptConstraints.Count;
			// The level count comes from LevelProgress, so on the special-event screen it counts
			// event levels.
			int totalLevelsPlayed = SharedInstance().LevelProgress.Count ;
			float[] nonClimaticLevelSpending = new float[heapCount];
			if(totalLevelsPlayed > 0)
			{
				int[] levelSpendingPerHeap = new int[heapCount];
				int[] levelCountPerHeap = new int[heapCount];

				for(int i = 1; i <= totalLevelsPlayed; i++)
				{
					int maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(i, true);
					for(int j = 0; j < heapCount; j++)
					{
						if(maxAttempts >= maxAttemptConstraints[j])
						{
							levelCountPerHeap[j] = levelCountPerHeap[j] + 1;
							levelSpendingPerHeap[j] = levelSpendingPerHeap[j] + GetSpendingsOfLevel(i);
							break;
						}
					}
				}

				for(int i = 0; i < heapCount; i++)
				{
					if(levelCountPerHeap[i] > 0)
					{
						int heapMultiplier;
						if(i==0)
						{
							heapMultiplier = RYConfigManager.SharedInstance().BlockerLevelMultiplier();
						}
						else if(i==1)
						{
							heapMultiplier = RYConfigManager.SharedInstance().BuildUpLevelMultiplier();
						}
						else
						{
							heapMultiplier = RYConfigManager.SharedInstance().SimpleLevelMultiplier();
						}

						// Average spending per level in each group, multiplied by that group's
						// multiplier from config.
						nonClimaticLevelSpending[i] = (((float)levelSpendingPerHeap[i])/((float)levelCountPerHeap[i])) * heapMultiplier;
					}
				}

				float spendingWithMultipliers = 0;
				for(int i = 0; i < heapCount; i++)
				{
					spendingWithMultipliers = spendingWithMultipliers + nonClimaticLevelSpending[i];
				}

				spendingWithMultipliers = spendingWithMultipliers + (GetNoMoreLivesPurchasedCount() * RYConfigManager.SharedInstance().NoMoreLivesMultiplier());
				spendingWithMultipliers = spendingWithMultipliers + (GetChefPurchasedCount() * RYConfigManager.SharedInstance().SpecialChefUnlockMultiplier());

				// Spending percentage over a baseline of one unit per level played. Example: 10
				// levels and a weighted total of 15 give 50.
				float spendingPercentage = (((float)spendingWithMultipliers - totalLevelsPlayed) / (float)totalLevelsPlayed) * 100 ;

				if(spendingPercentage >= RYConfigManager.SharedInstance().SpendingPercentageHeavy())
				{
					sourceValue = Almevia.SpendingType.eHeavySpender;
				}
				else if(spendingPercentage >= RYConfigManager.SharedInstance().SpendingPercentageMedium())
				{
					sourceValue = Almevia.SpendingType.eMediumSpender;
				}
				else if(spendingPercentage >= RYConfigManager.SharedInstance().SpendingPercentageLow())
				{
					sourceValue = Almevia.SpendingType.eLowSpender;
				}
				else
				{
					sourceValue = Almevia.SpendingType.eNonSpender;
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the type of the booster accumulator.
	/// </summary>
	/// <returns>The booster accumulator type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public Almevia.BoosterAccumulatorType GetBoosterAccumulatorType(bool isForced = false)
	{
		Almevia.BoosterAccumulatorType sourceValue = Almevia.BoosterAccumulatorType.eNonBoosterAccumulator;
		if(RYConfigManager.SharedInstance().IsEnableBoosterAccumulator() || isForced)
		{
			// Uses the spending type stored by the last applyDDA, which computes spending just
			// before this. Only low or non spenders can count as accumulators, and any of the
			// three boosters above its configured threshold is enough.
			if(mPlayerSpendingType == Almevia.SpendingType.eLowSpender || mPlayerSpendingType == Almevia.SpendingType.eNonSpender)
			{
				List<Almevia.VirtualPurchaseItems> boosterItemsToCheckFor = new List<Almevia.VirtualPurchaseItems>
				{
					Almevia.VirtualPurchaseItems.eSmasher,
					Almevia.VirtualPurchaseItems.eColorBomb,
					Almevia.VirtualPurchaseItems.eSwapper
					//Add other IN_GAME boosters here for DDA checks.
				};

				for(int i=0;i<boosterItemsToCheckFor.Count; i++)
				{
					int defThreshold = RYConfigManager.SharedInstance().GetInGameBoosterThresholdCount(boosterItemsToCheckFor[i]);

					if(GetUserInGameBoosterCount(boosterItemsToCheckFor[i]) > defThreshold)
					{
						sourceValue = Almevia.BoosterAccumulatorType.eBoosterAccumulator;
						break;
					}
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the spendings of level.
	/// </summary>
	/// <returns>The spendings of level.</returns>
	/// <param name="inLevel">In level.</param>
	public int GetSpendingsOfLevel(int inLevel)
	{
		// Adds the purchased move packs and every booster count used on the level, as merged by
		// writeUserPlayDataToFile. Levels without play data give 0.
		int sourceValue = 0;
		if(mUserPlayData != null)
		{
			string levelKey = "level_{0}";
			levelKey = string.Format(levelKey,inLevel);
			if(mUserPlayData.ContainsKey(levelKey))
			{
				Dictionary<string, object> levelSpending =  mUserPlayData[levelKey] as Dictionary<string, object>;

				string movesPurchasedKey = "total_5moves";
				string boostersUsed = "ingame_booster_used";
				if(levelSpending.ContainsKey(movesPurchasedKey))
				{
					sourceValue += Convert.ToInt32(levelSpending[movesPurchasedKey]);
				}

				if(levelSpending.ContainsKey(boostersUsed))
				{
					Dictionary<string, object> savedInGameBoosterDetails = levelSpending[boostersUsed] as Dictionary<string, object>;
					if(savedInGameBoosterDetails != null && savedInGameBoosterDetails.Count > 0)
					{
						foreach(KeyValuePair<string,object>  booster in savedInGameBoosterDetails)
						{
							sourceValue += Convert.ToInt32(booster.Value);
						}
					}
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Applies the DDA.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	public void applyDDA(int inLevel)
	{
		// Refreshes the churn, skill, spending and booster classes; addiction comes from the value
		// last assigned to USER_ADDICTION_TYPE. The chosen factor is then turned into max-attempt
		// offsets for a window of levels starting at inLevel.
		Almevia.DDAFactors sourcevalue = Almevia.DDAFactors.eNone;
		
		//Garner or Get new values for all factors
		mPlayerChurnType = GetUserChurType ();
		mPlayerSkillLevel = GetPlayerSkillLevel (inLevel);
		mPlayerSpendingType = GetSpendingType ();
		mPlayerBoosterAccumulatorType = GetBoosterAccumulatorType ();

		//Apply DDA
		if(RYConfigManager.SharedInstance().IsEnableDDA())
		{
			sourcevalue = GetPriorityDDAFactor(mPlayerChurnType, mPlayerSkillLevel, mPlayerAddictionType, mPlayerSpendingType, mPlayerBoosterAccumulatorType);
			if(sourcevalue != Almevia.DDAFactors.eNone)
			{
				//Skip if Lower Priority DDA Factor Encountered when a Higher priority DDA Effect is already in place.
				if(sourcevalue <= mPlayerDDAFactor && mLevelAffectedCount != 0 && inLevel < mLevelDDAEffectStart + mLevelAffectedCount)
				{
					// Inside an active window, a new factor whose enum value is not above the
					// active one is ignored, and the stored factor and offsets stay as they are.
					// This compares enum values, not positions in the configured priority list.
					return;
				}

				// Target max attempts indexed by difficulty step. Each offset is the target minus
				// the level's configured max attempts.
				List<int> maxAttemptsFromNegativeToPositiveFactor = new List<int>{0, 1, 2, 4, 6, 8, 10, 13, 16, 20, 24};

				int numberOfLevelsAffected = RYConfigManager.SharedInstance().LevelsToAffectDDA(sourcevalue);
				bool makeLevelEasy = RYConfigManager.SharedInstance().MakeLevelEasy(sourcevalue);
				mLevelDDAEffectStart = inLevel;
				mLevelAffectedCount = numberOfLevelsAffected;

				// Making levels easy sets the offset to minus the configured max attempts for
				// levels whose difficulty step is above 0, which brings the target to the table's
				// first entry, 0. Other levels get offset 0.
				if(makeLevelEasy)
				{
					for(int i=mLevelDDAEffectStart; i<(mLevelDDAEffectStart + mLevelAffectedCount); i++)
					{
						if(RYConfigManager.SharedInstance().IsEnableDDAImpact(i))
						{
							if((int)RYConfigManager.SharedInstance().getDifficultyStepForLevelFromConfig(i) > 0)
							{
								int offset = - RYConfigManager.SharedInstance().getMaxAttemptsForLevel(i, false);
								SharedInstance().setDDAOffsetForMaxAttempts(i,offset, true);
							}
							else
							{
								SharedInstance().setDDAOffsetForMaxAttempts(i,0, true);
							}
						}
						else
						{
							SharedInstance().setDDAOffsetForMaxAttempts(i,0, true);
						}
					}
				}
				else
				{
					int difficultyChangeSteps = RYConfigManager.SharedInstance().GetDifficultyChangeSteps(sourcevalue);
					for(int i=mLevelDDAEffectStart; i<(mLevelDDAEffectStart + mLevelAffectedCount); i++)
					{
						if(RYConfigManager.SharedInstance().IsEnableDDAImpact(i))
						{
							if(difficultyChangeSteps != 0)
							{
								int difficultLevel = (int)RYConfigManager.SharedInstance().getDifficultyStepForLevelFromConfig(i);
								// Easing applies only from step 3 up and never goes below step 2.
								// Example: step 6 with configured max attempts 10 and a change of
								// -2 moves to step 4, target 6, offset -4.
								if(difficultyChangeSteps < 0 )
								{
									if(difficultLevel >= 3)
									{
										int newDifficultyKey = difficultLevel + difficultyChangeSteps;
										int lowerThreshold = 2;
										if(newDifficultyKey < lowerThreshold)
										{
											newDifficultyKey = lowerThreshold;
										}

										int maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(i,false);
										int offset = maxAttemptsFromNegativeToPositiveFactor[newDifficultyKey] - maxAttempts;

										SharedInstance().setDDAOffsetForMaxAttempts(i,offset, true);

									}
									else
									{
										// cannniot make the level more easier
										SharedInstance().setDDAOffsetForMaxAttempts(i,0, true);
									}
								}
								else
								{
									// Harder steps are capped at the last table index. Example:
									// step 8 with configured max attempts 16 and +3 goes to step
									// 11, capped at 10, target 24, offset 8.
									int newDifficultyKey = difficultLevel + difficultyChangeSteps; 
									
									if(newDifficultyKey >= maxAttemptsFromNegativeToPositiveFactor.Count)
									{
										newDifficultyKey = maxAttemptsFromNegativeToPositiveFactor.Count - 1;
									}
									
									int maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(i,false);
									int offset = maxAttemptsFromNegativeToPositiveFactor[newDifficultyKey] - maxAttempts;
									
									SharedInstance().setDDAOffsetForMaxAttempts(i, offset, true);
								}
							}
							else
							{
								// No changes for this DDA factor
								SharedInstance().setDDAOffsetForMaxAttempts(i,0, true);
							}
						}
						else
						{
							SharedInstance().setDDAOffsetForMaxAttempts(i,0, true);
						}
					}
				}
			}
			else
			{
				// No factor was chosen, so only the current level's offset is cleared.
				SharedInstance().setDDAOffsetForMaxAttempts(inLevel,0, true);
			}
		}
		// Stored even when DDA is disabled, in which case it is eNone.
		mPlayerDDAFactor = sourcevalue;
	}

	/// <summary>
	/// Checks the DDA factor considered.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	public void CheckDDAFactorConsidered(int inLevel)
	{
		// Fires on the last level of the active window, and whenever no window is active, since
		// the bounds are then 0. The source of the factor that just ran is switched off so it is
		// not chosen again, and the window is cleared.
		if(inLevel >= (mLevelDDAEffectStart + mLevelAffectedCount - 1))
		{
			//Reset Ignore Factors
			if(RYConfigManager.SharedInstance().IsEnableDDA())
			{
				if(mPlayerDDAFactor == Almevia.DDAFactors.eHeavilyAddicted || mPlayerDDAFactor == Almevia.DDAFactors.eFairlyAddicted || mPlayerDDAFactor == Almevia.DDAFactors.eLessAddicted)
				{
					mIsIgnoreAddiction = true;
				}
				else if(mPlayerDDAFactor == Almevia.DDAFactors.eInAppPurchase)
				{
					mInAppPurchaseEffect = false;
				}
				else if(mPlayerDDAFactor == Almevia.DDAFactors.eChurning || mPlayerDDAFactor == Almevia.DDAFactors.eNonChurning)
				{
					mIsIgnoreChurning = true;
				}

				mLevelDDAEffectStart = 0;
				mLevelAffectedCount = 0;
			}
		}
	}

	/// <summary>
	/// Gets the priority highest DDA factor.
	/// </summary>
	/// <returns>The priority D DA factor.</returns>
	/// <param name="inChurn">In churn.</param>
	/// <param name="inPlayerSkill">In player skill.</param>
	/// <param name="inAddiction">In addiction.</param>
	/// <param name="inSpending">In spending.</param>
	public Almevia.DDAFactors GetPriorityDDAFactor(Almevia.ChurnType inChurn, Almevia.PlayerSkillLevel inPlayerSkill, Almevia.AddictionType inAddiction, Almevia.SpendingType inSpending, Almevia.BoosterAccumulatorType inAccumulator)
	{
		// Six factors: in-app purchase, churn, skill, addiction, spending and booster
		// accumulation. Without a priority list from config, the highest enum value wins. With
		// one, each factor is replaced by its index in the list, so a factor later in the list
		// outranks earlier ones, and a factor absent from the list gets -1.
		int factorSize = 6;
		List<int> priorityList = RYConfigManager.SharedInstance().DDAPriorityList();
		
		//get priority
		int[] factors = new int[factorSize];
		if(priorityList == null)
		{
			factors[0] = (int)GetInAppPurchaseEquivalentDDAFactor();
			factors[1] = (int)GetChurningEquivalentDDAFactor(inChurn);
			factors[2] = (int)GetPlayerSkillEquivalentDDAFactor(inPlayerSkill);
			factors[3] = (int)GetAddictionEquivalentDDAFactor(inAddiction);
			factors[4] = (int)GetSpendingEquivalentDDAFactor(inSpending);
			factors[5] = (int)GetBoosterAccumulatorEquivalentDDAFactor(inAccumulator);
		}
		else
		{
			factors[0] = priorityList.IndexOf((int)GetInAppPurchaseEquivalentDDAFactor());
			factors[1] = priorityList.IndexOf((int)GetChurningEquivalentDDAFactor(inChurn));
			factors[2] = priorityList.IndexOf((int)GetPlayerSkillEquivalentDDAFactor(inPlayerSkill));
			factors[3] = priorityList.IndexOf((int)GetAddictionEquivalentDDAFactor(inAddiction));
			factors[4] = priorityList.IndexOf((int)GetSpendingEquivalentDDAFactor(inSpending));
			factors[5] = priorityList.IndexOf((int)GetBoosterAccumulatorEquivalentDDAFactor(inAccumulator));
		}
		
		
		int highestDDAFactorPriority = factors[0];
		
		for (int i=1;i<factorSize;i++)
		{
			if(factors[i] > highestDDAFactorPriority)
			{
				highestDDAFactorPriority = factors[i];
			}
		}
		
		Almevia.DDAFactors sourceValue=Almevia.DDAFactors.eNone;
		if(priorityList==null)
		{
			sourceValue =(Almevia.DDAFactors)highestDDAFactorPriority;
		}
		else
		{
			// Maps the winning index back through the list to the factor itself.
			sourceValue=(Almevia.DDAFactors)priorityList[highestDDAFactorPriority];
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the in application purchase equivalent DDA factor.
	/// </summary>
	/// <returns>The in application purchase equivalent DD factor.</returns>
	public Almevia.DDAFactors GetInAppPurchaseEquivalentDDAFactor()
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;
		// Returns the purchase factor only when the effect is enabled in config and the flag is
		// set. CheckDDAFactorConsidered clears the flag.
		if(RYConfigManager.SharedInstance().IsEnableInAppPurchaseEffect())
		{
			if(mInAppPurchaseEffect == true)
			{
				sourceValue =  Almevia.DDAFactors.eInAppPurchase;
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the churning equivalent DDA factor.
	/// </summary>
	/// <returns>The churning equivalent DD factor.</returns>
	/// <param name="inChurn">In churn.</param>
	public Almevia.DDAFactors GetChurningEquivalentDDAFactor(Almevia.ChurnType inChurn)
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;

		// Needs churning enabled, churn not ignored, and no session minutes recorded for today.
		// All churn classes collapse into the single eChurning factor.
		if(RYConfigManager.SharedInstance().IsEnableChurning())
		{
			if(!mIsIgnoreChurning)
			{
				if(!SharedInstance().UserSessionTimeExistsForDate(DateTime.Now))
				{
					switch (inChurn)
					{
						case Almevia.ChurnType.eNonChurning:
							sourceValue =  Almevia.DDAFactors.eNonChurning;
							break;
						case 
							 Almevia.ChurnType.eLowChurning  :
						case  Almevia.ChurnType.eModerateChurning :
						case  	 Almevia.ChurnType.eHighChurning :
						case  	 Almevia.ChurnType.eChurned :
							sourceValue =  Almevia.DDAFactors.eChurning;
							break;
						default:
							sourceValue = Almevia.DDAFactors.eNone;
							break;
					}
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the player skill equivalent DDA factor.
	/// </summary>
	/// <returns>The player skill equivalent DD factor.</returns>
	/// <param name="inPlayerSkill">In player skill.</param>
	public Almevia.DDAFactors GetPlayerSkillEquivalentDDAFactor(Almevia.PlayerSkillLevel inPlayerSkill)
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;
		
		// Maps each skill class to its factor when player skill is enabled; otherwise returns
		// eNone.
		if(RYConfigManager.SharedInstance().IsEnablePlayerSkill())
		{
			switch (inPlayerSkill)
			{
				case Almevia.PlayerSkillLevel.eOptimalSkilledPlayer:
					sourceValue = Almevia.DDAFactors.eOptimalSkilled;
					break;
				case  Almevia.PlayerSkillLevel.eLowSkilledPlayer :
					sourceValue = Almevia.DDAFactors.eLowSkilled;
					break;
				case  Almevia.PlayerSkillLevel.eHighSkilledPlayer :
					sourceValue = Almevia.DDAFactors.eHighSkilled;
					break;
				default:
					sourceValue = Almevia.DDAFactors.eNone;
					break;
				}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the addiction equivalent DDA factor.
	/// </summary>
	/// <returns>The addiction equivalent DD factor.</returns>
	/// <param name="inAddiction">In addiction.</param>
	public Almevia.DDAFactors GetAddictionEquivalentDDAFactor(Almevia.AddictionType inAddiction)
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;
		
		// Returns eNone once the ignore flag has been set.
		if(RYConfigManager.SharedInstance().IsEnableAddiction())
		{
			if(!mIsIgnoreAddiction)
			{
				switch (inAddiction)
				{
					case Almevia.AddictionType.eLessAddicted:
						sourceValue =  Almevia.DDAFactors.eLessAddicted;
						break;
					case  Almevia.AddictionType.eFairlyAddicted :
						sourceValue =  Almevia.DDAFactors.eFairlyAddicted;
						break;
					case  Almevia.AddictionType.eHeavilyAddicted :
						sourceValue =  Almevia.DDAFactors.eHeavilyAddicted;
						break;
					default:
						sourceValue = Almevia.DDAFactors.eNone;
						break;
				}
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the spending equivalent DDA factor.
	/// </summary>
	/// <returns>The spending equivalent DD factor.</returns>
	/// <param name="inSpending">In spending.</param>
	public Almevia.DDAFactors GetSpendingEquivalentDDAFactor(Almevia.SpendingType inSpending)
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;
		
		// Maps each spending class one to one to its factor when spending is enabled.
		if(RYConfigManager.SharedInstance().IsEnableSpending())
		{
			switch (inSpending)
			{
				case Almevia.SpendingType.eNonSpender:
					sourceValue = Almevia.DDAFactors.eNonSpender;
					break;
				case  Almevia.SpendingType.eLowSpender:
					sourceValue = Almevia.DDAFactors.eLowSpender;
					break;
				case  Almevia.SpendingType.eMediumSpender :
					sourceValue = Almevia.DDAFactors.eMediumSpender;
					break;
				case  Almevia.SpendingType.eHeavySpender :
					sourceValue = Almevia.DDAFactors.eHeavySpender;
					break;
				default:
					sourceValue = Almevia.DDAFactors.eNone;
					break;
			}
		}
		return sourceValue;
	}

	/// <summary>
	/// Gets the booster accumulator equivalent DDA factor.
	/// </summary>
	/// <returns>The booster accumulator equivalent DD factor.</returns>
	/// <param name="inAccumulator">In accumulator.</param>
	public Almevia.DDAFactors GetBoosterAccumulatorEquivalentDDAFactor(Almevia.BoosterAccumulatorType inAccumulator)
	{
		Almevia.DDAFactors sourceValue = Almevia.DDAFactors.eNone;
		// Same one-to-one mapping for booster accumulation.
		if(RYConfigManager.SharedInstance().IsEnableBoosterAccumulator())
		{
			switch (inAccumulator)
			{
				case   Almevia.BoosterAccumulatorType.eBoosterAccumulator:
					sourceValue = Almevia.DDAFactors.eBoosterAccumulator;
					break;
				case  Almevia.BoosterAccumulatorType.eNonBoosterAccumulator:
					sourceValue = Almevia.DDAFactors.eNonBoosterAccumulator;
					break;
				default:
					sourceValue = Almevia.DDAFactors.eNone;
					break;
			}
		}
		return sourceValue;
	}
	#endregion

	/// <summary>
	/// Gets the payer status.
	/// </summary>
	/// <returns>The payer status.</returns>
	public string GetPayerStatus()
	{
		// A missing status defaults to "Non_Payer" and that default is stored.
		string sourceValue = "Non_Payer";
		if(mUserDetails.ContainsKey(kPayerStatus))
		{
			sourceValue = mUserDetails[kPayerStatus].ToString();
		}
		else
		{
			mUserDetails.Add(kPayerStatus, sourceValue);
		}
		return sourceValue;
	}
	
	/// <summary>
	/// Sets the payer status.
	/// </summary>
	/// <param name="payerStatus">Payer status.</param>
	public void SetPayerStatus(string payerStatus)
	{
		if(mUserDetails.ContainsKey(kPayerStatus))
		{
			mUserDetails[kPayerStatus] = payerStatus;
			return;
		}
		mUserDetails.Add(kPayerStatus, payerStatus);
	}

	/// <summary>
	/// Gets the IAP cost status.
	/// </summary>
	/// <returns>The IAP cost status.</returns>
	public float GetIAPCostStatus()
	{
		// A missing cost defaults to 0, and the default is stored.
		float sourceValue = 0.00f;
		if(mUserDetails.ContainsKey(kIAPCostStatus))
		{
			sourceValue = Convert.ToSingle(mUserDetails[kIAPCostStatus]);
		}
		else
		{
			mUserDetails.Add(kIAPCostStatus, sourceValue);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the IAP cost status.
	/// </summary>
	/// <param name="iapCost">Iap cost.</param>
	public void SetIAPCostStatus(float iapCost)
	{
		if(mUserDetails.ContainsKey(kIAPCostStatus))
		{
			mUserDetails[kIAPCostStatus] = iapCost;
			return;
		}
		mUserDetails.Add(kIAPCostStatus, iapCost);
	}

	/// <summary>
	/// Gets the IAP count.
	/// </summary>
	/// <returns>The IAP count.</returns>
	public int GetIAPCount()
	{
		// A missing count defaults to 0, and the default is stored.
		int sourceValue = 0;
		if(mUserDetails.ContainsKey(kIAPCountStatus))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kIAPCountStatus]);
		}
		else
		{
			mUserDetails.Add(kIAPCountStatus, sourceValue);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the IAP count.
	/// </summary>
	/// <param name="iapCount">Iap count.</param>
	public void SetIAPCount(int iapCount)
	{
		if(mUserDetails.ContainsKey(kIAPCountStatus))
		{
			mUserDetails[kIAPCountStatus] = iapCount;
			return;
		}
		mUserDetails.Add(kIAPCountStatus, iapCount);
	}

	/// <summary>
	/// Determines whether this instance is magic wand tutorial shown.
	/// </summary>
	/// <returns><c>true</c> if this instance is magic wand tutorial shown; otherwise, <c>false</c>.</returns>
	public bool IsMagicWandTutorialShown()
	{
		bool sourceValue = false;
		if(mUserDetails.ContainsKey(kMagicWandTutShown))
		{
			sourceValue = Convert.ToBoolean(mUserDetails[kMagicWandTutShown]);
		}
		return sourceValue;
	}

	/// <summary>
	/// Sets the magic wand tutorial shown.
	/// </summary>
	public void SetMagicWandTutorialShown()
	{
		// The flag is only ever set to true; nothing in this class resets it.
		if(mUserDetails.ContainsKey(kMagicWandTutShown))
		{
			mUserDetails[kMagicWandTutShown] = true;
			return;
		}
		mUserDetails.Add(kMagicWandTutShown, true);
	}


	/// <summary>
	/// Saves the subscription info.
	/// </summary>
	/// <param name="info">Info.</param>
	public void SaveSubscriptionInfo(Dictionary<string,object> info)
	{
		// Saves user data immediately, unlike most setters.
		if(mUserDetails.ContainsKey(kSubscriptionInfoDetail))
		{
			mUserDetails[kSubscriptionInfoDetail] = info;	
		}
		else
		{
			mUserDetails.Add(kSubscriptionInfoDetail,info);
		}

		SaveUpdatedUserData();
	}

	/// <summary>
	/// Gets the subscription info.
	/// </summary>
	/// <returns>The subscription info.</returns>
	public Dictionary<string, object> GetSubscriptionInfo()
	{
		Dictionary<string,object> sourceValue = null;
		if(mUserDetails.ContainsKey(kSubscriptionInfoDetail))
		{
			sourceValue = mUserDetails[kSubscriptionInfoDetail] as Dictionary<string,object>; 
		}
		return sourceValue;
	}

	/// <summary>
	/// Deletes the subscription info.
	/// </summary>
	public void DeleteSubscriptionInfo()
	{
		// Removes the info in memory only; it reaches disk with the next user-data save.
		if(mUserDetails.ContainsKey(kSubscriptionInfoDetail))
		{
			mUserDetails.Remove(kSubscriptionInfoDetail);
		}
	}

	/// <summary>
	/// Saves for reused pack.
	/// </summary>
	/// <param name="packID">Pack I.</param>
	public void SaveForReusedPack(int packID)
	{
		// Counts how many times each pack id was used: the first use stores 1, the second 2.
		// IsPackUsedAlready checks only whether the id is present.
		string key = packID.ToString();

		if(mUserDetails.ContainsKey(kSubscriptionPackIdsCount))
		{
			Dictionary<string,object>	idDictionary = mUserDetails[kSubscriptionPackIdsCount] as Dictionary<string,object>;
			if(idDictionary == null)
			{
				idDictionary = new Dictionary<string,object>();
			}
			if(idDictionary.ContainsKey(key))
			{
				int count = Convert.ToInt32(idDictionary[key]);
				count++;
				idDictionary[key] = count;

				mUserDetails[kSubscriptionPackIdsCount] = (object)idDictionary;
			}
			else
			{
				idDictionary.Add(key,1);
				mUserDetails[kSubscriptionPackIdsCount] = (object)idDictionary;
			}
		}
		else
		{
			Dictionary<string,object> newIdsDict = new Dictionary<string, object>(); 
			newIdsDict.Add(key,(int)1);
			mUserDetails.Add(kSubscriptionPackIdsCount,(object)newIdsDict);
		}
	}

	/// <summary>
	/// Determines whether this instance is pack used already the specified packID.
	/// </summary>
	/// <returns><c>true</c> if this instance is pack used already the specified packID; otherwise, <c>false</c>.</returns>
	/// <param name="packID">Pack I.</param>
	public bool IsPackUsedAlready(int packID)
	{
		bool sourceValue = false;

		string key = packID.ToString(); 
		if(mUserDetails.ContainsKey(kSubscriptionPackIdsCount))
		{
			Dictionary<string,object>	idDictionary = mUserDetails[kSubscriptionPackIdsCount] as Dictionary<string,object>;

			if(idDictionary != null)
			{
				if(idDictionary.ContainsKey(key))
				{
					sourceValue = true;	
				}
			}
		}
		return sourceValue;
	}


	/// <summary>
	/// Sets the social activities count.
	/// </summary>
	/// <param name="activityType">Activity type.</param>
	/// <param name="count">Count.</param>
	public void SetSocialActivitiesCount(Almevia.SocialActivities activityType,int count)
	{
		// Adds count to the running total for the activity type; 4 stored shares plus 1 gives 5.
		// For shares, the achievement check receives that new total.
		int iType = (int)activityType;
		string key = iType.ToString();
		int finalCount = count;
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kSocialActivity) ? eachItemAmount = null : mUserDetails[kSocialActivity] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		
		if(eachItemAmount.ContainsKey(key))
		{
			finalCount = Convert.ToInt32(eachItemAmount[key]) + count;
			eachItemAmount[key] = finalCount;
		}
		else
		{
			eachItemAmount[key] = finalCount;
		}		
		mUserDetails[kSocialActivity] = eachItemAmount;

		if(activityType == Almevia.SocialActivities.eShares)
		{
			RYAchievementManager.SharedInstance().AchievementCheckForShareWithFriends(finalCount);
		}
	}
	
	/// <summary>
	/// Gets the social activity count.
	/// </summary>
	/// <returns>The social activity count.</returns>
	/// <param name="activityType">Activity type.</param>
	public int GetSocialActivityCount(Almevia.SocialActivities activityType)
	{
		int count =0;
		
		int iType = (int)activityType;
		string key = iType.ToString();
		
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kSocialActivity) ? eachItemAmount = null : mUserDetails[kSocialActivity] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		
		if(eachItemAmount.ContainsKey(key))
		{
			count = Convert.ToInt32(eachItemAmount[key]);
		}
		return count;
	}

	
	/// <summary>
	/// Sets the places where consumer has spent the gold.
	/// </summary>
	/// <param name="sinkLocation">Sink location.</param>
	public void SetGoldSinkTimesAtLocation(Almevia.GoldSinkLocation sinkLocation)
	{
		// Each call adds one use at the location, then reports the new count as a custom user
		// detail named after the location.
		int iType = (int)sinkLocation;
		string key = iType.ToString();
		long finalCount = 1;
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kGoldSinkLocation) ? eachItemAmount = null : mUserDetails[kGoldSinkLocation] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		
		if(eachItemAmount.ContainsKey(key))
		{
			finalCount = Convert.ToInt64(eachItemAmount[key]) + finalCount;
			eachItemAmount[key] = finalCount;
		}
		else
		{
			eachItemAmount[key] = finalCount;
		}		
		mUserDetails[kGoldSinkLocation] = eachItemAmount;
		
		RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("gold_sink_"+sinkLocation,GetGoldSinkTimesAtLocation(sinkLocation));

	}
	
	/// <summary>
	/// Gets the gold sink time.
	/// </summary>
	/// <returns>The gold sink time.</returns>
	/// <param name="sinkLocation">Sink location.</param>
	public int GetGoldSinkTimesAtLocation(Almevia.GoldSinkLocation sinkLocation)
	{
		int count =0;
		
		int iType = (int)sinkLocation;
		string key = iType.ToString();
		
		Dictionary<string, object> eachItemAmount = !mUserDetails.ContainsKey(kGoldSinkLocation) ? eachItemAmount = null : mUserDetails[kGoldSinkLocation] as Dictionary<string, object>; 
		eachItemAmount = eachItemAmount != null ? eachItemAmount : new Dictionary<string, object>();
		
		if(eachItemAmount.ContainsKey(key))
		{
			count = Convert.ToInt32(eachItemAmount[key]);
		}
		return count;
	}

	/// <summary>
	/// Appends the chef id on every call, so repeat purchases of the same chef raise the count
	/// returned by the method below more than once.
	/// </summary>
	public void SetChefPurchaseFromRobinhood(int chefID)
	{
		List<object> info = !mUserDetails.ContainsKey(kRobinhoodChefPurchase) ? info = null : mUserDetails[kRobinhoodChefPurchase] as List<object>; 
		info = info != null ? info : new List<object>();

		info.Add(chefID);
		mUserDetails[kRobinhoodChefPurchase] = info;
	}

	public int GetChefPurchaseFromRobinhoodCount()
	{
		int count = 0;
		List<object> info = !mUserDetails.ContainsKey(kRobinhoodChefPurchase) ? info = null : mUserDetails[kRobinhoodChefPurchase] as List<object>; 
		if(info != null)
		{
			count = info.Count;
		}
		return count;
	}


	#region DataSplitInUserDetail

	/// <summary>
	/// Performs the data split in user detail for old users.
	/// </summary>
	private void PerformDataSplitInUserDetailForOldUsers()
	{
		// Chef upgrades, chef purchases, currency balances and achievements found in user details
		// are moved into crucial progress, overwriting any value already there. Achievements are
		// then moved out of crucial progress into their own dictionary. Running it again finds
		// nothing to move.
		if(mUserDetails != null)
		{
			if(mCrucialUserProgress == null)
			{
				mCrucialUserProgress = new Dictionary<string, object>();
			}

			if(mUserDetails.ContainsKey(kChefUpgradeKey))
			{
				mCrucialUserProgress[kChefUpgradeKey] = mUserDetails[kChefUpgradeKey];
				mUserDetails.Remove(kChefUpgradeKey);
			}
			if(mUserDetails.ContainsKey(kChefPurchaseKey))
			{
				mCrucialUserProgress[kChefPurchaseKey] = mUserDetails[kChefPurchaseKey];
				mUserDetails.Remove(kChefPurchaseKey);
			}
			if(mUserDetails.ContainsKey(kUserCreditBalanceKey))
			{
				mCrucialUserProgress[kUserCreditBalanceKey] = mUserDetails[kUserCreditBalanceKey];
				mUserDetails.Remove(kUserCreditBalanceKey);
			}
			if(mUserDetails.ContainsKey(kAchivementProgress))
			{
				mCrucialUserProgress[kAchivementProgress] = mUserDetails[kAchivementProgress];
				mUserDetails.Remove(kAchivementProgress);
			}
		}
		if(mCrucialUserProgress != null)
		{
			if(mAchievementProgress == null)
			{
				mAchievementProgress = new Dictionary<string, object>();
			}

			if(mCrucialUserProgress.ContainsKey(kAchivementProgress))
			{
				// A non-dictionary value here leaves the field null; the AchievementProgress
				// getter recreates an empty one.
				mAchievementProgress = mCrucialUserProgress[kAchivementProgress] as Dictionary<string, object>;
				mCrucialUserProgress.Remove(kAchivementProgress);
			}

		}
	}
	#endregion

	#region DDA
	/// <summary>
	/// Window of levels affected by the current DDA factor. applyDDA sets it,
	/// CheckDDAFactorConsidered clears it, and it is never saved.
	/// </summary>
	int mLevelDDAEffectStart = 0;
	int mLevelAffectedCount = 0;
	#endregion

	System.TimeSpan m_freeChefBoxRemainingTime;
	DateTime m_freeChefBoxOpeningTime;
	#endregion


	/// <summary>
	/// Sets the iap details for promotion.
	/// </summary>
	/// <param name="StoreID">Store I.</param>
	public void SaveInAppIDOfPromotion(string StoreID)
	{
		// Promotion ids form a queue: new ids are appended, GetInAppIDOfPromotion reads the
		// oldest, and RemoveInAppIDOfPromotion drops it.
		if(mUserDetails.ContainsKey("promotional_inapp_id"))
		{
			List<object> inAppList = mUserDetails["promotional_inapp_id"] as List<object>;
			if(inAppList != null)
			{
				inAppList.Add(StoreID);
			}
			else
			{
				inAppList = new List<object>();
				inAppList.Add(StoreID);
			}
			
		}
		else
		{
			List<object> inAppList = new List<object>();
			inAppList.Add(StoreID);
			mUserDetails["promotional_inapp_id"] = inAppList ;
		}
	}
	
	public string GetInAppIDOfPromotion()
	{
		// Returns an empty string when no promotion id is queued.
		string storeID = string.Empty;
		
		if(mUserDetails.ContainsKey("promotional_inapp_id"))
		{
			List<object> inAppList = mUserDetails["promotional_inapp_id"] as List<object>;
			if(inAppList != null && inAppList.Count > 0)
			{
				storeID = inAppList[0].ToString();
			}
		}
		return storeID;
	}
	
	public void RemoveInAppIDOfPromotion()
	{
		if(mUserDetails.ContainsKey("promotional_inapp_id"))
		{
			List<object> inAppList = mUserDetails["promotional_inapp_id"] as List<object>;
			if(inAppList != null && inAppList.Count > 0)
			{
				inAppList.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Saves the heart count.
	/// </summary>
	/// <param name="heartCount">Heart count.</param>
	public void SaveHeartCount(int heartCount)
	{
		if(mUserDetails.ContainsKey(kHeartCounts))
		{
			mUserDetails[kHeartCounts] = heartCount;
			return;
		}
		mUserDetails.Add(kHeartCounts, heartCount);
	}

	/// <summary>
	/// Gets the saved heart count.
	/// </summary>
	/// <returns>The heart count, or -1 if none is saved.</returns>
	public int GetHeartCount()
	{
		int sourceValue = -1;
		if(mUserDetails.ContainsKey(kHeartCounts))
		{
			sourceValue = Convert.ToInt32(mUserDetails[kHeartCounts]);
		}
		return sourceValue;
	}
	
	public string GetDisableDateForDDAChurn()
	{
		// Returns an empty string when no disable date is stored.
		string  sourceValue = string.Empty;
		if(mUserDetails.ContainsKey("dda_disabled_date_churn"))
		{
			sourceValue = mUserDetails["dda_disabled_date_churn"].ToString();
		}
		return sourceValue;
	}
	
	public void SetDisableDateForDDAChurn(string inDate)
	{
		mUserDetails["dda_disabled_date_churn"] = inDate;
	}

	public void SetRobinhoodChurnGiftDetails(Dictionary<string,object> giftDetalis)
	{
		// Churn gift details are stored as given and read back only while the stored value is
		// still a dictionary.
		mUserDetails["robinhood_churn_gift_details"] = giftDetalis;
	}

	public Dictionary<string,object> GetRobinhoodChurnGiftDetails()
	{
		Dictionary<string,object> sourceValue = null;
		
		if(mUserDetails.ContainsKey("robinhood_churn_gift_details"))
		{
			sourceValue = mUserDetails["robinhood_churn_gift_details"] as Dictionary<string,object>;
		}
		return sourceValue;
	}

	public void DeleteRobinhoodGiftEntry()
	{
		if(mUserDetails.ContainsKey("robinhood_churn_gift_details"))
		{
			mUserDetails.Remove("robinhood_churn_gift_details");
		}
	}


	//**************
	// Inbox Holding
	//**************
	#region InboxHolding

	public void AddInboxItemToList(int inCount, Almevia.NewInboxItemSourceEnum inSource, Almevia.NewInboxItemType inType)
	{
		// Items are merged by source and type. A match adds inCount to its count; otherwise a new
		// entry is appended. Example: adding 2 and then 3 with the same source and type gives one
		// entry of 5.
		if(mUserDetails.ContainsKey("inbox_data"))
		{
			List<object> inboxItems = mUserDetails["inbox_data"] as List<object>;
			int count; 
			for(count = 0;count < inboxItems.Count; count++)
			{
				Dictionary<string, object> inboxData = inboxItems[count] as Dictionary<string, object>;
				if((Convert.ToInt32(inboxData["source"]) == (int)inSource) && (Convert.ToInt32(inboxData["type"]) == (int)inType))
				{
					inboxData["count"] = (Convert.ToInt32(inboxData["count"]) + inCount);
					break;
				}
			}
			// The loop leaves count equal to the list length only when no entry matched.
			if(count == inboxItems.Count)
			{
				inboxItems.Add(new Dictionary<string, object>(){{"source",(int)inSource},{"count",inCount},{"type",(int)inType}});
				mUserDetails["inbox_data"] = inboxItems;
			}
		}
		else
		{
			Dictionary<string,object> data = new Dictionary<string, object>();
			data.Add("source",(int)inSource);
			data.Add("count",inCount);
			data.Add ("type", (int)inType);
			List<object> dataList = new List<object>();
			dataList.Add(data);
			mUserDetails["inbox_data"] = dataList;
		}
	}
	
	public void RemoveInboxItemFromList(int inCount, Almevia.NewInboxItemSourceEnum inSource, Almevia.NewInboxItemType inType)
	{
		// Subtracts from the first matching entry and removes it once the count reaches 0 or
		// below. Example: 3 minus 2 leaves 1; 3 minus 3 removes the entry.
		int removeId = -1;
		if(mUserDetails.ContainsKey("inbox_data"))
		{
			List<object> inboxItems = mUserDetails["inbox_data"] as List<object>;
			for(int count = 0;count < inboxItems.Count; count++)
			{
				Dictionary<string, object> inboxData = inboxItems[count] as Dictionary<string, object>;
				if((Convert.ToInt32(inboxData["source"]) == (int)inSource) && (Convert.ToInt32(inboxData["type"]) == (int)inType))
				{
					int existingCount =  Convert.ToInt32(inboxData["count"]) - inCount;
					if(existingCount > 0)
					{
						inboxData["count"] = existingCount;
					}
					else
					{
						removeId = count;
					}
					break;
				}
			}
			if(removeId >= 0)
			{
				inboxItems.RemoveAt(removeId);
			}
			mUserDetails["inbox_data"] = inboxItems;
		}
	}
	
	public List<NewInboxData> GetInboxItem()
	{
		// Builds a fresh list of NewInboxData from the stored entries, with empty strings for the
		// text fields. Changing the result does not affect storage.
		List<NewInboxData> list = new List<NewInboxData>();
		if(mUserDetails.ContainsKey("inbox_data"))
		{
			List<object> inboxItems = mUserDetails["inbox_data"] as List<object>;
			for(int count = 0;count < inboxItems.Count; count++)
			{
				Dictionary<string, object> inboxData = inboxItems[count] as Dictionary<string, object>;
				int itemCount = Convert.ToInt32(inboxData["count"]);
				Almevia.NewInboxItemType currItemType = (Almevia.NewInboxItemType)Convert.ToInt32(inboxData["type"]);
				Almevia.NewInboxItemSourceEnum currItemSource = (Almevia.NewInboxItemSourceEnum)Convert.ToInt32(inboxData["source"]);
				NewInboxData currInboxData = new NewInboxData(itemCount, string.Empty, currItemSource, currItemType, string.Empty);
				list.Add(currInboxData);
			}
		}
		return list;
	}

	public int GetTotalInboxItemCount(Almevia.NewInboxItemType inType)
	{
		// Totals the item counts of one type across all sources.
		int count = 0;
		List<NewInboxData> newInboxList = GetInboxItem();
		for (int count2 = 0; count2 < newInboxList.Count; count2++) {
			if(newInboxList[count2].ITEM_TYPE == inType) {
				count += newInboxList[count2].ITEM_COUNT;
			}
		}
		return count;
	}

	#endregion

	#region Crew

	/// <summary>
	/// Saves the name of the username for crew.
	/// </summary>
	/// <param name="inName">Name.</param>
	public void SaveUsernameForCrew(string inName)
	{
		// Crew data lives in one "clan_data" dictionary holding the username, cached clan info,
		// request date, and the helped, liked and reported message id lists.
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData != null)
			{
				currData["username"] = inName;
				mUserDetails["clan_data"]=currData;
			}
		}
		else
		{
			Dictionary<string, object> data = new Dictionary<string,object>();
			data.Add("username",inName);
			mUserDetails["clan_data"] = data;
		}
	}

	/// <summary>
	/// Gets the name of the username in crew.
	/// </summary>
	/// <returns>The username in crew.</returns>
	public string GetUsernameInCrew()
	{
		string val = string.Empty;
		
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("username"))
			{
				val = currData["username"].ToString();
			}
		}
		return val;
	}

	/// <summary>
	/// Updates the custom data fields.
	/// </summary>
	/// <param name="inClanId">In clan identifier.</param>
	/// <param name="inPlayerId">In player identifier.</param>
	public void UpdateCustomDataFields(string inClanId, string inPlayerId)
	{
		// Passes the clan id to the game player's volatile user data when that exists. Nothing is
		// stored here.
		if(RYGamePlayer.SharedInstance().VolatileUserData!=null) {
			RYGamePlayer.SharedInstance().VolatileUserData.UpdateClanId(inClanId);
		}
	}

	/// <summary>
	/// Saves the crew data for user.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SaveCrewData(string inData)
	{
		// Saves user data immediately after storing the clan info string.
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData != null)
			{
				currData["cur_clan_info"] = inData;
				mUserDetails["clan_data"]=currData;
			}
		}
		else
		{
			Dictionary<string, object> data = new Dictionary<string,object>();
			data.Add("cur_clan_info",inData);
			mUserDetails["clan_data"] = data;
		}

		SaveUpdatedUserData();
	}

	/// <summary>
	/// Gets the saved crew data.
	/// </summary>
	/// <returns>The saved crew data.</returns>
	public string GetSavedCrewData()
	{
		string val = string.Empty;
		
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("cur_clan_info"))
			{
				val = currData["cur_clan_info"].ToString();
			}
		}
		return val;
	}

	/// <summary>
	/// Adds to helped crew requests.
	/// </summary>
	/// <param name="inMessageID">In message I.</param>
	public void AddToHelpedCrewRequests(string inMessageID)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData != null)
			{
				if(currData.ContainsKey("helped_req"))
				{
					// The serialize-then-deserialize round trip turns whatever list is stored, a
					// List<string> built in memory or a List<object> loaded from file, into a
					// fresh List<object> that can be appended to.
					List<object> idsList = Json.Deserialize(Json.Serialize(currData["helped_req"])) as List<object>;
					if(idsList != null)
					{
						idsList.Add(inMessageID);
						currData["helped_req"]=idsList;
						mUserDetails["clan_data"]=currData;
					}
					else
					{
						currData["helped_req"] = new List<object>(){inMessageID};
						mUserDetails["clan_data"]=currData;
					}
				}
				else
				{
					// When the list key is absent it is created in place. The dictionary is
					// already referenced from user details, so no reassignment is needed.
					currData["helped_req"] = new List<object>(){inMessageID};
				}
			}
		}
		else
		{
			List<string> ids = new List<string>();
			ids.Add(inMessageID);
			
			Dictionary<string, object> data = new Dictionary<string,object>();
			data["helped_req"]=ids;
			mUserDetails["clan_data"] = data;
		}
	}

	/// <summary>
	/// Determines whether this instance is crew request already helped the specified inMessageID.
	/// </summary>
	/// <returns><c>true</c> if this instance is crew request already helped the specified inMessageID; otherwise, <c>false</c>.</returns>
	/// <param name="inMessageID">In message I.</param>
	public bool isCrewRequestAlreadyHelped(string inMessageID)
	{
		bool found = false;
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("helped_req"))
			{
				object userData = currData["helped_req"];
				if(userData != null)
				{
					// Same round trip for reading, then compares each stored id as a string.
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					for(int i=0; i<idsList.Count; i++)
					{
						object id = idsList[i];
						if(id != null && id.ToString().Equals(inMessageID))
						{
							found = true;
							break;
						}
					}
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Removes the other helped crew requests.
	/// </summary>
	/// <param name="inCurrentMessageIDs">In current message I ds.</param>
	public void RemoveOtherHelpedCrewRequests(List<string> inCurrentMessageIDs)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> clanData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(clanData.ContainsKey("helped_req"))
			{
				object userData = clanData["helped_req"];
				if(userData != null)
				{
					// Keeps only ids also found in inCurrentMessageIDs; Intersect also drops
					// duplicates. Example: stored a, b, b, c with current b, c, d keeps b and c.
					// An empty result removes the key.
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					if(idsList != null)
					{
						List<string> finalData = new List<string>();
						for(int i=0; i<idsList.Count; i++)
						{
							if(idsList[i] != null)
								finalData.Add(idsList[i].ToString());
						}
						finalData = finalData.Intersect(inCurrentMessageIDs).ToList<string>();
						
						if(finalData != null && finalData.Count > 0)
						{
							clanData["helped_req"] = finalData;
						}
						else
						{
							clanData.Remove("helped_req");
						}
						mUserDetails["clan_data"] = clanData;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds to liked messages in crew.
	/// </summary>
	/// <param name="inMessageID">In message I.</param>
	public void AddToLikedMessagesInCrew(string inMessageID)
	{

		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData != null)
			{
				if(currData.ContainsKey("liked_msgs"))
				{
					// Same append pattern as helped requests, applied to liked message ids.
					List<object> idsList = Json.Deserialize(Json.Serialize(currData["liked_msgs"])) as List<object>;
					if(idsList != null)
					{
						idsList.Add(inMessageID);
						currData["liked_msgs"]=idsList;
						mUserDetails["clan_data"]=currData;
					}
					else
					{
						currData["liked_msgs"] = new List<object>(){inMessageID};
						mUserDetails["clan_data"]=currData;
					}
				}
				else
				{
					currData["liked_msgs"] = new List<string>(){inMessageID};
				}
			}
		}
		else
		{
			List<string> ids = new List<string>();
			ids.Add(inMessageID);
			
			Dictionary<string, object> data = new Dictionary<string,object>();
			data["liked_msgs"]=ids;
			mUserDetails["clan_data"] = data;
		}
	}

	/// <summary>
	/// Determines whether this instance is message already liked in crew the specified inMessageID.
	/// </summary>
	/// <returns><c>true</c> if this instance is message already liked in crew the specified inMessageID; otherwise, <c>false</c>.</returns>
	/// <param name="inMessageID">In message I.</param>
	public bool IsMessageAlreadyLikedInCrew(string inMessageID)
	{
		bool found = false;
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("liked_msgs"))
			{
				object userData = currData["liked_msgs"];
				if(userData != null)
				{
					// Same round trip and string comparison as the helped-request check, for liked
					// ids.
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					for(int i=0; i<idsList.Count; i++)
					{
						object id = idsList[i];
						if(id != null && id.ToString().Equals(inMessageID))
						{
							found = true;
							break;
						}
					}
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Removes the other liked messages in crew.
	/// </summary>
	/// <param name="inCurrentMessageIDs">In current message I ds.</param>
	public void RemoveOtherLikedMessagesInCrew(List<string> inCurrentMessageIDs)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("liked_msgs"))
			{
				object userData = currData["liked_msgs"];
				if(userData != null)
				{
					// Same intersect-and-prune step as helped requests, for liked ids.
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					if(idsList != null)
					{
						List<string> finalData = new List<string>();
						for(int i=0; i<idsList.Count; i++)
						{
							if(idsList[i] != null)
								finalData.Add(idsList[i].ToString());
						}
						finalData = finalData.Intersect(inCurrentMessageIDs).ToList<string>();
						if(finalData != null && finalData.Count > 0)
						{
							currData["liked_msgs"] = finalData;
						}
						else
						{
							currData.Remove("liked_msgs");
						}
						mUserDetails["clan_data"] = currData;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds to reported messages in crew.
	/// </summary>
	/// <param name="inMessageID">In message I.</param>
	public void AddToReportedMessagesInCrew(string inMessageID)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData != null)
			{
				if(currData.ContainsKey("reported_msgs"))
				{
					// Same append pattern, for reported message ids.
					List<object> idsList = Json.Deserialize(Json.Serialize(currData["reported_msgs"])) as List<object>;
					if(idsList != null)
					{
						idsList.Add(inMessageID);
						currData["reported_msgs"]=idsList;
						mUserDetails["clan_data"]=currData;
					}
					else
					{
						currData["reported_msgs"] = new List<string>(){inMessageID};
						mUserDetails["clan_data"]=currData;
					}
				}
				else
				{
					currData["reported_msgs"] = new List<string>(){inMessageID};
				}
			}
		}
		else
		{
			List<string> ids = new List<string>();
			ids.Add(inMessageID);
			
			Dictionary<string, object> data = new Dictionary<string,object>();
			data["reported_msgs"]=ids;
			mUserDetails["clan_data"] = data;
		}
	}

	/// <summary>
	/// Determines whether this instance is message already reported in crew the specified inMessageID.
	/// </summary>
	/// <returns><c>true</c> if this instance is message already reported in crew the specified inMessageID; otherwise, <c>false</c>.</returns>
	/// <param name="inMessageID">In message I.</param>
	public bool IsMessageAlreadyReportedInCrew(string inMessageID)
	{
		bool found = false;
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("reported_msgs"))
			{
				object userData = currData["reported_msgs"];
				if(userData != null)
				{
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					for(int i=0; i<idsList.Count; i++)
					{
						object id = idsList[i];
						if(id != null && id.ToString().Equals(inMessageID))
						{
							found = true;
							break;
						}
					}
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Removes the other reported messages in crew.
	/// </summary>
	/// <param name="inCurrentMessageIDs">In current message I ds.</param>
	public void RemoveOtherReportedMessagesInCrew(List<string> inCurrentMessageIDs)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("reported_msgs"))
			{
				object userData = currData["reported_msgs"];
				if(userData != null)
				{
					List<object> idsList = Json.Deserialize(Json.Serialize(userData)) as List<object>;
					if(idsList != null)
					{
						List<string> finalData = new List<string>();
						for(int i=0; i<idsList.Count; i++)
						{
							if(idsList[i] != null)
								finalData.Add(idsList[i].ToString());
						}
						// Same intersect-and-prune step, for reported ids.
						finalData = finalData.Intersect(inCurrentMessageIDs).ToList<string>();
						if(finalData != null && finalData.Count > 0)
						{
							currData["reported_msgs"] = finalData;
						}
						else
						{
							currData.Remove("reported_msgs");
						}
						mUserDetails["clan_data"] = currData;
					}
				}
			}
		}
	}

	/// <summary>
	/// Gets the last resource request date in crew.
	/// </summary>
	/// <returns>The last resource request date in crew.</returns>
	public string GetLastResourceRequestDateInCrew()
	{
		// Returns an empty string when no request date is stored.
		string val = string.Empty;
		
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			if(currData.ContainsKey("request_date"))
			{
				val = currData["request_date"].ToString();
			}
		}
		return val;
	}

	/// <summary>
	/// Sets the last resource request date in crew.
	/// </summary>
	/// <param name="inDate">In date.</param>
	public void SetLastResourceRequestDateInCrew(string inDate)
	{
		if(mUserDetails.ContainsKey("clan_data"))
		{
			Dictionary<string, object> currData = mUserDetails["clan_data"] as Dictionary<string,object>;
			// An existing dictionary is updated in place and the method returns; a null value is
			// replaced with a new dictionary.
			if(currData != null)
			{
				currData["request_date"] = inDate;
				return;
			}
			else
			{
				Dictionary<string, object> data = new Dictionary<string,object>();
				data["request_date"] = inDate;
				mUserDetails["clan_data"] = data;
			}
		}
		else
		{
			Dictionary<string, object> data = new Dictionary<string,object>();
			data["request_date"] = inDate;
			mUserDetails["clan_data"] = data;
		}
	}


	/// <summary>
	/// Claims the cached message.
	/// </summary>
	/// <param name="inReqMessage">In req message.</param>
	public void ClaimCachedMessage(RYCrewHelpMessagePooling.CrewHelpedRequest inReqMessage)
	{
		// Removes the cached request whose clan id and message id both match, then stores the rest
		// without writing user data to disk.
		RYCrewHelpMessagePooling.CachedMessageInfo info = GetCachedCrewMessages();
		if(info != null)
		{
			if(info.mCachedRequests != null && info.mCachedRequests.Count > 0)
			{
				RYCrewHelpMessagePooling.CrewHelpedRequest request = info.mCachedRequests.Find((msg)=>{return msg.ClanId == inReqMessage.ClanId && msg.MessageId == inReqMessage.MessageId;});
				if(request != null)
				{
					info.mCachedRequests.Remove(request);
					SaveCachedCrewMessages(info,false);
				}
			}
		}
	}

	/// <summary>
	/// Gets the cached crew messages.
	/// </summary>
	/// <returns>The cached crew messages.</returns>
	public RYCrewHelpMessagePooling.CachedMessageInfo GetCachedCrewMessages()
	{
		string key = "inbox_data_crew";
		if(mUserDetails.ContainsKey(key))
		{
			// The cache is kept in user details as a JSON string and deserialized with
			// Newtonsoft.Json on every call. Changes to the returned object persist only after
			// SaveCachedCrewMessages.
			return (Newtonsoft.Json.JsonConvert.DeserializeObject<RYCrewHelpMessagePooling.CachedMessageInfo>(mUserDetails[key].ToString()));
		}
		return null;
	}

	/// <summary>
	/// Saves the cached crew messages.
	/// </summary>
	/// <param name="inInfo">In info.</param>
	/// <param name="immediateSave">If set to <c>true</c> immediate save.</param>
	public void SaveCachedCrewMessages(RYCrewHelpMessagePooling.CachedMessageInfo inInfo, bool immediateSave = true)
	{
		string key = "inbox_data_crew";
	
		// Default and null members are left out of the JSON, so they come back as defaults when
		// deserialized. immediateSave additionally writes all user data.
		Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings();
		settings.DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore;
		settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
		mUserDetails[key] = Newtonsoft.Json.JsonConvert.SerializeObject(inInfo, Newtonsoft.Json.Formatting.None, settings);
		if(immediateSave)
		{
			SaveUpdatedUserData();
		}
	}

	#endregion

	#region Badge Chest
	/// <summary>
	/// Sets the badge chest progress.
	/// </summary>
	/// <param name="inCount">In count.</param>
	public void SetBadgeChestProgress(int inCount)
	{
		// Overwrites the badge chest progress in memory; it reaches disk with the next user-data
		// save.
		mUserDetails["badge_chest"] = inCount;
	}

	/// <summary>
	/// Gets the badge chest progress.
	/// </summary>
	/// <returns>The badge chest progress.</returns>
	public int GetBadgeChestProgress()
	{
		int sourceValue = 0;
		if(mUserDetails.ContainsKey("badge_chest"))
		{
			sourceValue = Convert.ToInt32(mUserDetails["badge_chest"]);
		}
		return sourceValue;
	}

	#endregion

}
