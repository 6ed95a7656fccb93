using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Almevia;
using MiniJSON;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Holds the game's configuration: one JSON file for each ConfigFiles entry, loaded through
/// RYUtilities.LoadFromFile (the saved copy in the persistent data folder, else
/// Resources/LocalFiles/&lt;name&gt;). RYConfigUpdateManager hands it the files the server updates
/// (UpdateConfigDictionary, SetLanguageFileForSave); WriteConfigFiles saves what changed. The
/// getters read their values from the files named in kFileNames; a value missing from its file
/// gives the fallback named at the getter.
/// Keys that stand for an enum value are that value's name without the leading 'e', in
/// snake_case (see KeyOf): AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel is
/// "rewarded_ads_required_in_spin_wheel". Keys that stand for an id are the decimal number.
/// </summary>
public class RYConfigManager
{
	#region FILE_NAMES
	/// <summary>
	/// The configuration file names, one for each ConfigFiles entry; the server's config keys use
	/// the same names. The levels are split over "level_details_1", "level_details_2", ... (each a
	/// dictionary of "level_N" entries), read in order up to the first missing one.
	/// </summary>
	public static readonly Dictionary<ConfigFiles, string> kFileNames = new Dictionary<ConfigFiles, string>
	{
		{ ConfigFiles.eLevelDetails, "level_details" },
		{ ConfigFiles.eAdsDisplayDetails, "ads_display_details" },
		{ ConfigFiles.eLocalNotifDetails, "local_notif_details" },
		{ ConfigFiles.eIapRobinDetails, "iap_robin_details" },
		{ ConfigFiles.eGameSettings, "game_settings" },
		{ ConfigFiles.eVirtualItemsDetails, "virtual_items_details" },
		{ ConfigFiles.eKitchenSetDetails, "kitchen_set_details" },
		{ ConfigFiles.eRecipeDetails, "recipe_details" },
		{ ConfigFiles.eChefDetails, "chef_details" },
		{ ConfigFiles.eChefBoosterDetails, "chef_booster_details" },
		{ ConfigFiles.eTutorialDetails, "tutorial_details" },
		{ ConfigFiles.eRewardDetails, "reward_details" },
		{ ConfigFiles.eVersionUpgrade, "version_upgrade" },
		{ ConfigFiles.eIAPDetails, "iap_details" },
		{ ConfigFiles.eSkillDetails, "skill_details" },
		{ ConfigFiles.eChefBoxDetails, "chef_box_details" },
		{ ConfigFiles.eApplianceDetails, "appliance_details" },
		{ ConfigFiles.eOfferDetails, "offer_details" },
		{ ConfigFiles.eInitialProfile, "initial_profile" },
		{ ConfigFiles.ePayGateDetails, "paygate_details" },
		{ ConfigFiles.eAchievementDetails, "achievement_details" },
		{ ConfigFiles.eRecipeBundle, "recipe_asset_info" },
		{ ConfigFiles.eGiftConfig, "gift_config" },
		{ ConfigFiles.eSoundConfig, "sound_config" },
		{ ConfigFiles.eHintDetails, "hint_details" },
		{ ConfigFiles.eSpecialEvent, "special_event" },
		{ ConfigFiles.eChefJournal, "chef_journal" },
		{ ConfigFiles.eSpecialOfferDetailsBundle, "special_offer_details_bundle" },
		{ ConfigFiles.eAnnoucementConfig, "annoucement_config" },
		{ ConfigFiles.eSubscription, "subscription_details" },
		{ ConfigFiles.eGridAssetBundle, "grid_asset_bundle" },
		{ ConfigFiles.eDailyLoginConfig, "daily_login_config" },
		{ ConfigFiles.eRobinhoodChurnCondition, "robinhood_churn_condition" },
		{ ConfigFiles.eInappPromotionConfig, "inapp_promotion_config" },
		{ ConfigFiles.eChefCrewConfig, "chef_crew_config" },
		{ ConfigFiles.eTournamentConfig, "tournament_config" },
		{ ConfigFiles.eBadgeChestConfig, "badge_chest_config" },
	};
	#endregion

	private static RYConfigManager mGlobalRef;
	private readonly Dictionary<string, object> mConfigs = new Dictionary<string, object>();
	private readonly List<string> mLevelFileNames = new List<string>();
	private readonly HashSet<string> mChangedFiles = new HashSet<string>();
	private RYTournamentConfig mTournamentConfig;
	private RYBadgeChestConfig mBadgeChestConfig;
	private RYChefCrewConfig mChefCrewConfig;

	private void LoadFiles()
	{
		foreach (KeyValuePair<ConfigFiles, string> file in kFileNames)
		{
			if (file.Key != ConfigFiles.eLevelDetails)
				mConfigs[file.Value] = Json.Deserialize(RYUtilities.LoadFromFile(file.Value));
		}
		for (int i = 1; ; i++)
		{
			string name = kFileNames[ConfigFiles.eLevelDetails] + "_" + i;
			Dictionary<string, object> levels = Json.Deserialize(RYUtilities.LoadFromFile(name)) as Dictionary<string, object>;
			if (levels == null || levels.Count == 0)
				break;
			mConfigs[name] = levels;
			mLevelFileNames.Add(name);
		}
	}

	/// <summary>
	/// Lazy creation with no locking; the first call loads every configuration file. The instance
	/// is set before loading, so code that a load reaches gets it instead of starting another.
	/// </summary>
	public static RYConfigManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYConfigManager();
			mGlobalRef.LoadFiles();
		}
		return mGlobalRef;
	}

	#region UPDATE_AND_SAVE
	/// <summary>
	/// Takes a configuration file the server sent (or one the game changed) in place of the one
	/// held, and refreshes the managers that keep their own copy of it. The file is saved by the
	/// next WriteConfigFiles. isLast marks the last file of a download batch.
	/// </summary>
	public void UpdateConfigDictionary(string key, object value, bool isLast)
	{
		mConfigs[key] = value;
		mChangedFiles.Add(key);
		if (key.StartsWith(kFileNames[ConfigFiles.eLevelDetails] + "_") && !mLevelFileNames.Contains(key))
		{
			mLevelFileNames.Add(key);
			mLevelFileNames.Sort((a, b) => LevelFileIndex(a).CompareTo(LevelFileIndex(b)));
		}

		ConfigFiles file = ConfigFileFor(key);
		switch (file)
		{
			case ConfigFiles.eChefDetails: RYChefDetailManager.SharedInstance().UpdateChefConfig(); break;
			case ConfigFiles.eChefBoosterDetails: RYChefDetailManager.SharedInstance().updateChefBoosterConfig(); break;
			case ConfigFiles.eIAPDetails: RYInAppDetailManager.SharedInstance().UpdateInAppConfig(); break;
			case ConfigFiles.eChefBoxDetails: RYChefBoxDetailManager.SharedInstance().UpdateConfig(); break;
			case ConfigFiles.eApplianceDetails: RYApplianceDetailManager.SharedInstance().UpdateApplianceConfig(); break;
			case ConfigFiles.eAchievementDetails: RYAchievementDetailManager.SharedInstance().UpdateAchivementConfig(); break;
			case ConfigFiles.eHintDetails: RYHintDetailsManager.SharedInstance().UpdateHintConfig(); break;
			case ConfigFiles.eTutorialDetails: RYTutorialDetailsManager.SharedInstance().UpdateTutorialConfig(); break;
			case ConfigFiles.eInappPromotionConfig: RYInappPromotionManager.SharedInstance().UpdateConfigValues(); break;
			case ConfigFiles.eTournamentConfig: mTournamentConfig = null; break;
			case ConfigFiles.eBadgeChestConfig: mBadgeChestConfig = null; break;
			case ConfigFiles.eChefCrewConfig: mChefCrewConfig = null; break;
		}
	}

	/// <summary>
	/// A language file from the server: the localization takes it now, and it is saved with the
	/// next WriteConfigFiles.
	/// </summary>
	public void SetLanguageFileForSave(string key, object value)
	{
		mConfigs[key] = value;
		mChangedFiles.Add(key);
		RYLocalizationManager.SharedInstance().UpdateLocalization(key, value);
	}

	/// <summary>
	/// Saves every configuration file that changed since the last write to the persistent data
	/// folder, encoded as RYUtilities saves. The files are written at once, so inImmediate (the
	/// callers' "write now") makes no difference here.
	/// </summary>
	public void WriteConfigFiles(bool inImmediate = false)
	{
		SaveFiles(new List<string>(mChangedFiles));
	}

	/// <summary>
	/// Saves the in-app configuration (iap details, special offer bundles, subscriptions) right
	/// after a purchase, so the offers a purchase used up stay used up. inFileNames names other
	/// files to save instead.
	/// </summary>
	public void InappCreditItemsSaveToFile(List<string> inFileNames = null)
	{
		if (inFileNames == null)
		{
			inFileNames = new List<string> { kFileNames[ConfigFiles.eIAPDetails], kFileNames[ConfigFiles.eSpecialOfferDetailsBundle], kFileNames[ConfigFiles.eSubscription] };
		}
		SaveFiles(inFileNames.FindAll(mChangedFiles.Contains));
	}

	private void SaveFiles(List<string> inNames)
	{
		foreach (string name in inNames)
		{
			object value;
			if (mConfigs.TryGetValue(name, out value) && RYUtilities.SaveToFile(name, Encoding.UTF8.GetBytes(Json.Serialize(value)), Application.persistentDataPath, true))
			{
				mChangedFiles.Remove(name);
			}
		}
	}

	private static ConfigFiles ConfigFileFor(string inName)
	{
		foreach (KeyValuePair<ConfigFiles, string> file in kFileNames)
		{
			if (file.Value == inName)
				return file.Key;
		}
		return ConfigFiles.eNone;
	}

	private static int LevelFileIndex(string inName)
	{
		int index;
		int.TryParse(inName.Substring(inName.LastIndexOf('_') + 1), out index);
		return index;
	}
	#endregion

	#region FILE_ACCESS
	/// <summary>
	/// The file's dictionary, kept here, so changes made through it stay. An absent or
	/// unreadable file is an empty dictionary.
	/// </summary>
	private Dictionary<string, object> File(ConfigFiles inFile)
	{
		string name = kFileNames[inFile];
		Dictionary<string, object> dict = null;
		object value;
		if (mConfigs.TryGetValue(name, out value))
			dict = value as Dictionary<string, object>;
		if (dict == null)
		{
			dict = new Dictionary<string, object>();
			mConfigs[name] = dict;
		}
		return dict;
	}

	internal static object Get(Dictionary<string, object> inDict, string inKey)
	{
		object value = null;
		if (inDict != null && inKey != null)
			inDict.TryGetValue(inKey, out value);
		return value;
	}

	private object Get(ConfigFiles inFile, string inKey)
	{
		return Get(File(inFile), inKey);
	}

	private int Int(ConfigFiles inFile, string inKey, int inFallback = 0)
	{
		object value = Get(inFile, inKey);
		return value == null ? inFallback : Convert.ToInt32(value);
	}

	private float Float(ConfigFiles inFile, string inKey, float inFallback = 0f)
	{
		object value = Get(inFile, inKey);
		return value == null ? inFallback : Convert.ToSingle(value);
	}

	private bool Bool(ConfigFiles inFile, string inKey)
	{
		object value = Get(inFile, inKey);
		return value != null && Convert.ToBoolean(value);
	}

	private string Str(ConfigFiles inFile, string inKey)
	{
		object value = Get(inFile, inKey);
		return value == null ? string.Empty : value.ToString();
	}

	private Dictionary<string, object> Dict(ConfigFiles inFile, string inKey)
	{
		return Get(inFile, inKey) as Dictionary<string, object>;
	}

	private List<int> IntList(ConfigFiles inFile, string inKey)
	{
		return IntListIn(File(inFile), inKey);
	}

	/// <summary>
	/// The key for an enum value: its name without the leading 'e', in snake_case
	/// (eRewardedAdsRequiredInSpinWheel is "rewarded_ads_required_in_spin_wheel", eEventID is
	/// "event_id").
	/// </summary>
	public static string KeyOf(Enum inValue)
	{
		string name = inValue.ToString();
		if (name.Length > 1 && name[0] == 'e' && char.IsUpper(name[1]))
			name = name.Substring(1);
		name = Regex.Replace(name, "([A-Z]+)([A-Z][a-z])", "$1_$2");
		name = Regex.Replace(name, "([a-z0-9])([A-Z])", "$1_$2");
		return name.ToLowerInvariant();
	}

	private static string IdKey(Enum inValue)
	{
		return Convert.ToInt64(inValue).ToString();
	}

	private static T Parse<T>(Dictionary<string, object> inDict) where T : class
	{
		return JObject.FromObject(inDict).ToObject<T>();
	}
	#endregion

	#region WHOLE_FILES
	public Dictionary<string, object> ChefDetails { get { return File(ConfigFiles.eChefDetails); } }
	public Dictionary<string, object> ChefBoosterDetails { get { return File(ConfigFiles.eChefBoosterDetails); } }
	public Dictionary<string, object> ChefBoxDetails { get { return File(ConfigFiles.eChefBoxDetails); } }
	public Dictionary<string, object> ApplianceDetails { get { return File(ConfigFiles.eApplianceDetails); } }
	public Dictionary<string, object> AchievementDetails { get { return File(ConfigFiles.eAchievementDetails); } }
	public Dictionary<string, object> InAppDetails { get { return File(ConfigFiles.eIAPDetails); } }
	public Dictionary<string, object> VirtualItemsDetails { get { return File(ConfigFiles.eVirtualItemsDetails); } }
	public Dictionary<string, object> TutorialDetails { get { return File(ConfigFiles.eTutorialDetails); } }
	public Dictionary<string, object> LevelHintDetails { get { return File(ConfigFiles.eHintDetails); } }
	public Dictionary<string, object> PayGateDetails { get { return File(ConfigFiles.ePayGateDetails); } }
	public Dictionary<string, object> GiftConfig { get { return File(ConfigFiles.eGiftConfig); } }
	public Dictionary<string, object> KITCHEN_SET { get { return File(ConfigFiles.eKitchenSetDetails); } }
	public Dictionary<string, object> VersionUpgradeDeatails { get { return File(ConfigFiles.eVersionUpgrade); } }
	public Dictionary<string, object> InAppPromotionalDetailsDctn { get { return File(ConfigFiles.eInappPromotionConfig); } }
	public Dictionary<string, object> SpecialOfferDetailsBundle { get { return File(ConfigFiles.eSpecialOfferDetailsBundle); } }

	/// <summary>
	/// Level-map bundles to download: "&lt;level&gt;" -> { "size", "&lt;RemyAssetBundle&gt;": {
	/// "&lt;RemyAssetBundleType&gt;": version } }, in level order.
	/// </summary>
	public Dictionary<string, object> GetAssetBundleData()
	{
		return File(ConfigFiles.eGridAssetBundle);
	}

	/// <summary>
	/// game_settings "border_details": one list of border codes for each BorderSpritesId, in the
	/// enum's order; empty when absent.
	/// </summary>
	public List<object> BorderDetails
	{
		get { return Get(ConfigFiles.eGameSettings, "border_details") as List<object> ?? new List<object>(); }
	}

	/// <summary>
	/// tournament_config: { "tournaments": [ RYTournament ] }; no tournaments when absent.
	/// </summary>
	public RYTournamentConfig TournamentsConfig
	{
		get
		{
			if (mTournamentConfig == null)
			{
				Dictionary<string, object> file = new Dictionary<string, object>(File(ConfigFiles.eTournamentConfig));
				if (!(Get(file, "tournaments") is List<object>))
					file["tournaments"] = new List<object>();
				mTournamentConfig = Parse<RYTournamentConfig>(file);
			}
			return mTournamentConfig;
		}
	}

	public RYBadgeChestConfig BadgeChestConfig
	{
		get { return mBadgeChestConfig ?? (mBadgeChestConfig = Parse<RYBadgeChestConfig>(File(ConfigFiles.eBadgeChestConfig))); }
	}

	public RYChefCrewConfig ChefCrewConfig
	{
		get { return mChefCrewConfig ?? (mChefCrewConfig = Parse<RYChefCrewConfig>(File(ConfigFiles.eChefCrewConfig))); }
	}
	#endregion

	#region LEVELS
	/// <summary>
	/// The level file that holds "level_&lt;inLevel&gt;" (special event levels, from 10001 on, come
	/// from the special event's stages); an empty dictionary when no file holds it.
	/// </summary>
	public Dictionary<string, object> GetLevelDetailFileForLevel(int inLevel)
	{
		string key = "level_" + inLevel;
		if (inLevel > 10000)
			return RYSpecialEventDetailManager.SharedInstance().GetLevelDetails();
		foreach (string name in mLevelFileNames)
		{
			Dictionary<string, object> levels = mConfigs[name] as Dictionary<string, object>;
			if (levels != null && levels.ContainsKey(key))
				return levels;
		}
		return new Dictionary<string, object>();
	}

	public int TotalLevelsInConfig()
	{
		int count = 0;
		foreach (string name in mLevelFileNames)
		{
			Dictionary<string, object> levels = mConfigs[name] as Dictionary<string, object>;
			count += levels == null ? 0 : levels.Count;
		}
		return count;
	}

	public int getTotalLevelCount()
	{
		return TotalLevelsInConfig();
	}

	private object LevelValue(int inLevel, string inKey)
	{
		return Get(GetLevelDetailFileForLevel(inLevel), "level_" + inLevel) is Dictionary<string, object> level ? Get(level, inKey) : null;
	}

	/// <summary>
	/// The level's "max_attempts" (0 when absent), with the player's DDA offset for the level
	/// added when inWithDDAOffset.
	/// </summary>
	public int getMaxAttemptsForLevel(int inLevel, bool inWithDDAOffset)
	{
		object value = LevelValue(inLevel, "max_attempts");
		int maxAttempts = value == null ? 0 : Convert.ToInt32(value);
		if (inWithDDAOffset)
			maxAttempts += RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(inLevel);
		return maxAttempts;
	}

	public bool LevelHasTutorial(int inLevel)
	{
		object value = LevelValue(inLevel, "has_tutorial");
		return value != null && Convert.ToInt32(value) != 0;
	}

	public DifficultyStep getDifficultyStepForLevelFromConfig(int inLevel)
	{
		object value = LevelValue(inLevel, "difficulty_step");
		return value == null ? DifficultyStep.eSimple1 : (DifficultyStep)Convert.ToInt32(value);
	}

	public bool IsEnableDDAImpact(int inLevel)
	{
		object value = LevelValue(inLevel, "dda_impact");
		return value != null && Convert.ToBoolean(value);
	}

	public bool IsRepeatCycleDistributionAlgorithmEnabled(int inLevel)
	{
		object value = LevelValue(inLevel, "repeat_cycle");
		return value != null && Convert.ToBoolean(value);
	}
	#endregion

	#region ASSET_BUNDLES
	/// <summary>
	/// recipe_asset_info "recipes": { "&lt;RecipeType&gt;": { "version", "bundle", "link", "size" } }.
	/// A recipe without an entry has version -1, no bundle, an empty link and size 0.
	/// </summary>
	public object GetRecipesBundleDetails(RecipeType inType, RecipeBundleDetails inDetail)
	{
		return BundleDetail("recipes", IdKey(inType), inDetail);
	}

	/// <summary>recipe_asset_info "blockers", keyed by IngredientBlockers, as for recipes.</summary>
	public object GetIngredientBlockerBundleDetails(IngredientBlockers inType, RecipeBundleDetails inDetail)
	{
		return BundleDetail("blockers", IdKey(inType), inDetail);
	}

	/// <summary>recipe_asset_info "asset_bundles", keyed by RemyAssetBundleType, as for recipes.</summary>
	public object GetIngredientBlockerBundleDetails(RemyAssetBundleType inType, RecipeBundleDetails inDetail)
	{
		return BundleDetail("asset_bundles", IdKey(inType), inDetail);
	}

	private object BundleDetail(string inGroup, string inId, RecipeBundleDetails inDetail)
	{
		object value = Get(Get(Dict(ConfigFiles.eRecipeBundle, inGroup), inId) as Dictionary<string, object>, KeyOf(inDetail));
		if (value != null)
			return value;
		switch (inDetail)
		{
			case RecipeBundleDetails.eVersion: return -1;
			case RecipeBundleDetails.eBundle: return false;
			case RecipeBundleDetails.eLink: return string.Empty;
			default: return 0;
		}
	}
	#endregion

	#region GAME_SETTINGS
	/// <summary>game_settings "online_support": whether the game keeps checking the network and
	/// holds the no-network dialogue open; off when absent.</summary>
	public bool checkForOnlineSupport() { return Bool(ConfigFiles.eGameSettings, "online_support"); }

	public int getMaxHeartsCount() { return Int(ConfigFiles.eGameSettings, "max_hearts"); }
	public int getRefillMinutesForEachHeart() { return Int(ConfigFiles.eGameSettings, "heart_refill_minutes"); }
	public List<string> GetLoadTexts()
	{
		List<object> texts = Get(ConfigFiles.eGameSettings, "load_texts") as List<object>;
		return texts == null ? new List<string>() : texts.ConvertAll(t => t.ToString());
	}
	public int GetMaxUpgradeLevelByEvolveLevel(int inEvolveLevel)
	{
		List<int> levels = IntList(ConfigFiles.eGameSettings, "max_upgrade_level_by_evolve");
		return levels != null && inEvolveLevel >= 1 && inEvolveLevel <= levels.Count ? levels[inEvolveLevel - 1] : 0;
	}
	public int AppleWatchRewardsClaimStartLevel() { return Int(ConfigFiles.eGameSettings, "apple_watch_rewards_start_level"); }
	public int getAutoPopUpstartLevel() { return Int(ConfigFiles.eGameSettings, "chef_auto_upgrade_popup_level"); }
	public int GetChefUpgradeIngameButtonLevel() { return Int(ConfigFiles.eGameSettings, "chef_upgrade_ingame_button_level"); }
	public int GetChefboxCost(ChefBoxes inBox) { return Convert.ToInt32(RYChefBoxDetailManager.SharedInstance().GetChefBoxData(inBox, ChefBoxParam.eChefBoxStarCount)); }
	public List<int> GetChefsForFriendBeaten() { return IntList(ConfigFiles.eGameSettings, "friend_beaten_chefs"); }
	public int getMaxDailyFriendBeatenLimit() { return Int(ConfigFiles.eGameSettings, "friend_beaten_daily_limit"); }
	public int GetMaxAskFriends() { return Int(ConfigFiles.eGameSettings, "max_ask_friends_per_day"); }
	public List<int> getCitiesDisplayOrder() { return IntList(ConfigFiles.eGameSettings, "cities_display_order") ?? new List<int>(); }
	public List<int> getThemeDisplayOrder() { return IntList(ConfigFiles.eGameSettings, "themes_display_order") ?? new List<int>(); }
	public string getCityMessage(int inCity) { object message = Get(Dict(ConfigFiles.eGameSettings, "city_messages"), inCity.ToString()); return message == null ? string.Empty : message.ToString(); }
	public bool canShowLeaderBoard(int inLevel) { return inLevel >= Int(ConfigFiles.eGameSettings, "leaderboard_start_level"); }
	public int GetTapToSkipLevelNumber() { return Int(ConfigFiles.eGameSettings, "tap_to_skip_level"); }
	public float getIntervalTimeForRatChattering() { return Float(ConfigFiles.eGameSettings, "rat_chattering_interval"); }
	public int MovesIntervalForEncouragement() { return Int(ConfigFiles.eGameSettings, "encouragement_moves_interval"); }
	public int GetNumberOfMovesToShowBoosterHighLight() { return Int(ConfigFiles.eGameSettings, "booster_highlight_moves_left"); }
	public int GetMaximumMatchCountToShowBoosterHighLight() { return Int(ConfigFiles.eGameSettings, "booster_highlight_max_match_count"); }
	public int GetMaximumMatchLengthToShowBoosterHighLight() { return Int(ConfigFiles.eGameSettings, "booster_highlight_max_match_length"); }
	public List<object> GetPooledHintIds() { return Get(ConfigFiles.eGameSettings, "pooled_hint_ids") as List<object>; }
	public List<object> getDefaultOutOfMovesConfig() { return Get(ConfigFiles.eGameSettings, "out_of_moves_config") as List<object> ?? new List<object>(); }
	public Dictionary<string, object> GetScoreSystemDetails() { return Dict(ConfigFiles.eGameSettings, "score_system") ?? new Dictionary<string, object>(); }
	/// <summary>sound_config: { "&lt;AudioClips name&gt;": volume }; full volume (1) when absent.</summary>
	public float getVolumeFromConfig(AudioClips inClip) { return Float(ConfigFiles.eSoundConfig, inClip.ToString(), 1f); }

	/// <summary>game_settings "loading_delays": { "&lt;hint status&gt;" or "&lt;hint status&gt;_try_again": seconds }.</summary>
	public int getLoadingDelay(HintStatus inHintStatus, bool inIsFromTryAgain)
	{
		object value = Get(Dict(ConfigFiles.eGameSettings, "loading_delays"), KeyOf(inHintStatus) + (inIsFromTryAgain ? "_try_again" : string.Empty));
		return value == null ? 0 : Convert.ToInt32(value);
	}

	/// <summary>game_settings "match_scores": { "normal": [score by match length], "target": [...] };
	/// a longer match scores as the last entry.</summary>
	public int getScoreForMatchLength(int inLength, bool inTargetIngredient)
	{
		List<int> scores = IntListIn(Dict(ConfigFiles.eGameSettings, "match_scores"), inTargetIngredient ? "target" : "normal");
		return scores == null || scores.Count == 0 ? 0 : scores[Mathf.Clamp(inLength, 0, scores.Count - 1)];
	}

	/// <summary>game_settings "combo_multipliers": [ { "length", "multiplier" } ] by rising length.</summary>
	public List<int> comboMultiplierLengths()
	{
		List<int> lengths = new List<int>();
		foreach (Dictionary<string, object> tier in ComboTiers())
			lengths.Add(Convert.ToInt32(Get(tier, "length")));
		return lengths;
	}

	/// <summary>The multiplier of the longest combo tier that inLength reaches; 1 below every tier.</summary>
	public float getComboMultipliers(int inLength)
	{
		float multiplier = 1f;
		foreach (Dictionary<string, object> tier in ComboTiers())
		{
			if (inLength >= Convert.ToInt32(Get(tier, "length")))
				multiplier = Convert.ToSingle(Get(tier, "multiplier"));
		}
		return multiplier;
	}

	private List<Dictionary<string, object>> ComboTiers()
	{
		List<object> tiers = Get(ConfigFiles.eGameSettings, "combo_multipliers") as List<object>;
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
		if (tiers != null)
			tiers.ForEach(t => { if (t is Dictionary<string, object> d) result.Add(d); });
		return result;
	}

	private static List<int> IntListIn(Dictionary<string, object> inDict, string inKey)
	{
		List<object> list = Get(inDict, inKey) as List<object>;
		return list == null ? null : list.ConvertAll(Convert.ToInt32);
	}

	public string boardCompleteRewards() { return Str(ConfigFiles.eGameSettings, "board_complete_rewards"); }

	/// <summary>game_settings "goal_specific_recipes": { "&lt;goal key&gt;": recipe id }; -1 when the goal has none.</summary>
	public int GetGoalSpecificRecipeIdForGoal(Enum inGoal)
	{
		object value = Get(Dict(ConfigFiles.eGameSettings, "goal_specific_recipes"), KeyOf(inGoal));
		return value == null ? -1 : Convert.ToInt32(value);
	}

	/// <summary>game_settings "recipe_complexity_rates": { "&lt;RecipeComplexityLevel&gt;": rate }.</summary>
	public double GetComplexityRateForLevel(RecipeComplexityLevel inLevel)
	{
		object value = Get(Dict(ConfigFiles.eGameSettings, "recipe_complexity_rates"), IdKey(inLevel));
		return value == null ? 0 : Convert.ToDouble(value);
	}

	// Spin wheel: game_settings "spin_wheel": { "<SpinWheelConfig key>": value, "contents": {
	// "<SpinRewards>": { "<ContentsOfSpinItems key>": value } }, "booster_pile": { the same } }.
	// "spin_wheel_items": { "<item number>": { "<ContentsOfSpinItems key>": value } } comes as SpinObjects keyed by
	// item number, "spin_wheel_item_number" (the wheel's item numbers in slot order) as a List<int>.
	public object GetIngredientsForSpinWheel(SpinWheelConfig inConfig)
	{
		object value = Get(Dict(ConfigFiles.eGameSettings, "spin_wheel"), KeyOf(inConfig));
		if (inConfig == SpinWheelConfig.eSpinWheelItems && value is Dictionary<string, object> items)
		{
			Dictionary<int, object> byNumber = new Dictionary<int, object>();
			foreach (KeyValuePair<string, object> item in items)
			{
				Dictionary<string, object> details = item.Value as Dictionary<string, object>;
				byNumber[Convert.ToInt32(item.Key)] = new SpinObjects
				{
					mProbability = Convert.ToSingle(Get(details, KeyOf(ContentsOfSpinItems.eProbability)) ?? 0),
					mSpinCount = Convert.ToInt32(Get(details, KeyOf(ContentsOfSpinItems.eSpinCount)) ?? 0),
					mItemCount = Convert.ToInt32(Get(details, KeyOf(ContentsOfSpinItems.eItemCount)) ?? 0)
				};
			}
			return byNumber;
		}
		if (inConfig == SpinWheelConfig.eSpinWheelItemNumber && value is List<object> numbers)
			return numbers.ConvertAll(n => Convert.ToInt32(n));
		return value;
	}
	public object GetSpinWheelContentDetails(SpinRewards inReward, ContentsOfSpinItems inContent) { return SpinItem("contents", inReward, inContent); }
	public object GetSpinWheelBoosterPileItemDetails(SpinRewards inReward, ContentsOfSpinItems inContent) { return SpinItem("booster_pile", inReward, inContent); }
	private object SpinItem(string inGroup, SpinRewards inReward, ContentsOfSpinItems inContent)
	{
		return Get(Get(Get(Dict(ConfigFiles.eGameSettings, "spin_wheel"), inGroup) as Dictionary<string, object>, IdKey(inReward)) as Dictionary<string, object>, KeyOf(inContent));
	}
	/// <summary>Every this many booster-pile wins one is a magic bowl; never when absent.</summary>
	public int GetSpinTurnInWhichMagicBowlCanBeCredited() { return Int(ConfigFiles.eGameSettings, "magic_bowl_spin_turn", int.MaxValue); }
	public int GetSpinTurnToIgnoreAfterMagicBowl() { return Int(ConfigFiles.eGameSettings, "spin_turns_to_ignore_after_magic_bowl"); }

	// Feature callout on the out-of-moves screen: game_settings "feature_callout": { "enabled",
	// "levels": { "<level>": { "feature_id", "text", "repeat", "chef_id" } } }.
	public bool CheckIfCalloutFeatureEnabled() { return Convert.ToBoolean(Get(Dict(ConfigFiles.eGameSettings, "feature_callout"), "enabled") ?? false); }
	public bool CheckCalloutEnabledForLevel(int inLevel) { return CalloutForLevel(inLevel) != null; }
	public bool CheckForCalloutRepetition(int inLevel) { return Convert.ToBoolean(Get(CalloutForLevel(inLevel), "repeat") ?? false); }
	public int GetFeatureForCallout(int inLevel) { return Convert.ToInt32(Get(CalloutForLevel(inLevel), "feature_id") ?? 0); }
	public string GetFeatureCalloutString(int inLevel) { return (Get(CalloutForLevel(inLevel), "text") ?? string.Empty).ToString(); }
	public int GetChefIdForCalloutDisplay(int inLevel) { return Convert.ToInt32(Get(CalloutForLevel(inLevel), "chef_id") ?? (int)ChefType.eNone); }
	private Dictionary<string, object> CalloutForLevel(int inLevel)
	{
		return Get(Get(Dict(ConfigFiles.eGameSettings, "feature_callout"), "levels") as Dictionary<string, object>, inLevel.ToString()) as Dictionary<string, object>;
	}

	// Skip level on the out-of-moves and end-game screens.
	public bool checkSkipButtonRequired() { return Bool(ConfigFiles.eGameSettings, "skip_level_enabled"); }
	public int getSkipButtonRequiredLevel() { return Int(ConfigFiles.eGameSettings, "skip_level_start_level"); }
	public int FailedAttemptsForSkipLevelOption() { return Int(ConfigFiles.eGameSettings, "skip_level_failed_attempts"); }
	public int getLevelSkipAmount() { return Int(ConfigFiles.eGameSettings, "skip_level_cost"); }

	// Prompts on the level map.
	public int getRateUsStartLevel() { return Int(ConfigFiles.eGameSettings, "rate_us_start_level"); }
	public int getRateUsInterval() { return Int(ConfigFiles.eGameSettings, "rate_us_interval"); }
	public int getPushStartLevel() { return Int(ConfigFiles.eGameSettings, "push_alert_start_level"); }
	public int getPushInterval() { return Int(ConfigFiles.eGameSettings, "push_alert_interval"); }
	public int getPushUIRepeatTime() { return Int(ConfigFiles.eGameSettings, "push_alert_repeat_count"); }
	public int getLevelForNewGameAlert() { return Int(ConfigFiles.eGameSettings, "new_game_alert_level"); }
	public bool isNewGameAlertShow() { return Bool(ConfigFiles.eGameSettings, "new_game_alert_enabled"); }
	public int ReferAfriendAutoPopUpLevel() { return Int(ConfigFiles.eGameSettings, "refer_friend_popup_level"); }
	public int GetFbShareStartLevel() { return Int(ConfigFiles.eGameSettings, "fb_share_start_level"); }
	public bool IsSharingEnabled() { return Bool(ConfigFiles.eGameSettings, "sharing_enabled"); }
	/// <summary>The level count (LevelProgress) from which quitting starts the loading tips again.</summary>
	public bool IsAboveLevelThreshHold() { return RYUserConfigManager.SharedInstance().LevelProgress.Count >= Int(ConfigFiles.eGameSettings, "load_texts_reset_level"); }
	public bool CanShowMoreGamesInSetting() { return Bool(ConfigFiles.eGameSettings, "more_games_enabled"); }
	public string GetMoreGamesImageLink() { return Str(ConfigFiles.eGameSettings, "more_games_image_link"); }
	public string GetMoreGamesReDirectLink() { return Str(ConfigFiles.eGameSettings, "more_games_link"); }

	// Social pages: game_settings "<site>_page": { "android_app", "default" }; null when absent.
	public Dictionary<string, object> GetFbPageUrl() { return Dict(ConfigFiles.eGameSettings, "facebook_page"); }
	public Dictionary<string, object> GetTwitterPageUrl() { return Dict(ConfigFiles.eGameSettings, "twitter_page"); }
	public Dictionary<string, object> GetYoutubePageUrl() { return Dict(ConfigFiles.eGameSettings, "youtube_page"); }
	public Dictionary<string, object> GetInstagramPageUrl() { return Dict(ConfigFiles.eGameSettings, "instagram_page"); }

	// Social media shown on the refer-a-friend screen: game_settings "trending_social_medias": {
	// "default", "US", "UK", "KR", "JP", "DE", "CN": [ index ] }.
	public List<object> getTrendingSocailMedias() { return TrendingSocialMedias("default"); }
	public List<object> getTrendingSocailMediasOfUSA() { return TrendingSocialMedias("US"); }
	public List<object> getTrendingSocailMediasOfUK() { return TrendingSocialMedias("UK"); }
	public List<object> getTrendingSocailMediasOfKorea() { return TrendingSocialMedias("KR"); }
	public List<object> getTrendingSocailMediasOfJapan() { return TrendingSocialMedias("JP"); }
	public List<object> getTrendingSocailMediasOfGermany() { return TrendingSocialMedias("DE"); }
	public List<object> getTrendingSocailMediasOfChina() { return TrendingSocialMedias("CN"); }
	private List<object> TrendingSocialMedias(string inCountry)
	{
		Dictionary<string, object> medias = Dict(ConfigFiles.eGameSettings, "trending_social_medias");
		List<object> list = Get(medias, inCountry) as List<object> ?? Get(medias, "default") as List<object>;
		return list == null ? new List<object>() : new List<object>(list);
	}

	// Shop order.
	public bool IsSameIAPOrder() { return Bool(ConfigFiles.eGameSettings, "same_iap_order"); }
	public bool ISBundleOfferAppendFirstIAPScreen() { return Bool(ConfigFiles.eGameSettings, "bundle_offer_first_in_shop"); }
	public bool IsRobinhoodOfferAppendFirstIAPScreen() { return Bool(ConfigFiles.eGameSettings, "robinhood_offer_first_in_shop"); }
	public bool IsSeasonalChefEnable() { return Bool(ConfigFiles.eGameSettings, "seasonal_chef_enabled"); }
	public bool IsSeasonalChefAvailabaleToPurchase(int inChefId)
	{
		List<int> chefs = IntList(ConfigFiles.eGameSettings, "seasonal_chefs_on_sale");
		return chefs != null && chefs.Contains(inChefId);
	}
	/// <summary>game_settings "push_daily_limits": { "&lt;MessageID&gt;": sends per day }; 0 is no limit.</summary>
	public int GetDailyLimitTrackerForPushNotification(MessageID inMessage)
	{
		return Convert.ToInt32(Get(Dict(ConfigFiles.eGameSettings, "push_daily_limits"), IdKey(inMessage)) ?? 0);
	}
	#endregion

	#region DIFFICULTY
	// Dynamic difficulty (DDA) and the player profiling it reads, all in game_settings.
	public bool IsEnableDDA() { return Bool(ConfigFiles.eGameSettings, "dda_enabled"); }
	public bool IsEnableChurning() { return Bool(ConfigFiles.eGameSettings, "churning_enabled"); }
	public bool IsEnablePlayerSkill() { return Bool(ConfigFiles.eGameSettings, "player_skill_enabled"); }
	public bool IsEnableAddiction() { return Bool(ConfigFiles.eGameSettings, "addiction_enabled"); }
	public bool IsEnableSpending() { return Bool(ConfigFiles.eGameSettings, "spending_enabled"); }
	public bool IsEnableBoosterAccumulator() { return Bool(ConfigFiles.eGameSettings, "booster_accumulator_enabled"); }
	public bool IsEnableInAppPurchaseEffect() { return Bool(ConfigFiles.eGameSettings, "inapp_purchase_effect_enabled"); }
	public bool IsNewDistributionAlgoEnabled() { return Bool(ConfigFiles.eGameSettings, "new_distribution_algo"); }
	/// <summary>game_settings "dda_priority_list": DDAFactors by priority; null when absent.</summary>
	public List<int> DDAPriorityList() { return IntList(ConfigFiles.eGameSettings, "dda_priority_list"); }
	public int previousDaysToConsiderForChurning() { return Int(ConfigFiles.eGameSettings, "churn_previous_days"); }
	public int minimumDaysToConsiderForChurning() { return Int(ConfigFiles.eGameSettings, "churn_minimum_days"); }
	public int LevelsToConsiderForPlayerSkill() { return Int(ConfigFiles.eGameSettings, "player_skill_levels"); }
	public float getPerformancePercentageLow() { return Float(ConfigFiles.eGameSettings, "performance_percentage_low"); }
	public float getPerformancePercentageHigh() { return Float(ConfigFiles.eGameSettings, "performance_percentage_high"); }
	public int MinimumReturnTime() { return Int(ConfigFiles.eGameSettings, "addiction_minimum_return_minutes"); }
	public int ThresholdForHeavilyAddicted() { return Int(ConfigFiles.eGameSettings, "heavily_addicted_minutes"); }
	public int ThresholdForFairlyAddicted() { return Int(ConfigFiles.eGameSettings, "fairly_addicted_minutes"); }
	public float SpendingPercentageHeavy() { return Float(ConfigFiles.eGameSettings, "spending_percentage_heavy"); }
	public float SpendingPercentageMedium() { return Float(ConfigFiles.eGameSettings, "spending_percentage_medium"); }
	public float SpendingPercentageLow() { return Float(ConfigFiles.eGameSettings, "spending_percentage_low"); }
	// Spending weights; a weight that is absent counts once (1).
	public int BlockerLevelMultiplier() { return Int(ConfigFiles.eGameSettings, "blocker_level_multiplier", 1); }
	public int BuildUpLevelMultiplier() { return Int(ConfigFiles.eGameSettings, "build_up_level_multiplier", 1); }
	public int SimpleLevelMultiplier() { return Int(ConfigFiles.eGameSettings, "simple_level_multiplier", 1); }
	public int NoMoreLivesMultiplier() { return Int(ConfigFiles.eGameSettings, "no_more_lives_multiplier", 1); }
	public int SpecialChefUnlockMultiplier() { return Int(ConfigFiles.eGameSettings, "special_chef_unlock_multiplier", 1); }
	/// <summary>game_settings "booster_accumulator_thresholds": { "&lt;VirtualPurchaseItems&gt;": count }.</summary>
	public int GetInGameBoosterThresholdCount(VirtualPurchaseItems inItem) { return Convert.ToInt32(Get(Dict(ConfigFiles.eGameSettings, "booster_accumulator_thresholds"), IdKey(inItem)) ?? 0); }
	public float getPercentageGoalCompletionTobeHardCorePlayer() { return Float(ConfigFiles.eGameSettings, "hardcore_goal_completion_percentage"); }
	/// <summary>game_settings "closeness_to_final_distribution": { "&lt;PlayerCategoryType&gt;": percentage };
	/// the full final distribution (100) when absent.</summary>
	public float getPercentageOfClosenessToFinalDistribution(PlayerCategoryType inCategory, int inCurrentAttempt, int inMaxAttempts)
	{
		return Convert.ToSingle(Get(Dict(ConfigFiles.eGameSettings, "closeness_to_final_distribution"), IdKey(inCategory)) ?? 100f);
	}
	public int GetTraingleNoToLoadFinalLayout() { return Int(ConfigFiles.eGameSettings, "triangle_no_to_load_final_layout"); }
	public float GetIncreaseInitialDropPercentageByPercentage() { return Float(ConfigFiles.eGameSettings, "increase_initial_drop_percentage"); }
	// game_settings "dda_factors": { "<DDAFactors>": { "levels_affected", "make_easy", "difficulty_change_steps" } }.
	public int LevelsToAffectDDA(DDAFactors inFactor) { return Convert.ToInt32(Get(DDAFactor(inFactor), "levels_affected") ?? 0); }
	public bool MakeLevelEasy(DDAFactors inFactor) { return Convert.ToBoolean(Get(DDAFactor(inFactor), "make_easy") ?? false); }
	public int GetDifficultyChangeSteps(DDAFactors inFactor) { return Convert.ToInt32(Get(DDAFactor(inFactor), "difficulty_change_steps") ?? 0); }
	private Dictionary<string, object> DDAFactor(DDAFactors inFactor)
	{
		return Get(Dict(ConfigFiles.eGameSettings, "dda_factors"), IdKey(inFactor)) as Dictionary<string, object>;
	}
	#endregion

	#region OTHER_FILES
	// ads_display_details: { "<AdsDisplayInfo key>": value, "required_level": { "<AdsType key>": level },
	// "native_ads_refresh_minutes" }.
	public object GetAdsDisplayDetails(AdsDisplayInfo inInfo) { return Get(ConfigFiles.eAdsDisplayDetails, KeyOf(inInfo)); }
	public int GetAdsRequiredLevel(AdsType inType) { return Convert.ToInt32(Get(Dict(ConfigFiles.eAdsDisplayDetails, "required_level"), KeyOf(inType)) ?? 0); }
	public int NativeAdsRefreshRate() { return Int(ConfigFiles.eAdsDisplayDetails, "native_ads_refresh_minutes"); }

	// local_notif_details: delays and offsets in minutes; 0 turns a notification off.
	public int GetAfterMinNotificationTime() { return Int(ConfigFiles.eLocalNotifDetails, "after_min_notification_minutes"); }
	public int GetSpecialEventLastNHoursNotificationTime() { return Int(ConfigFiles.eLocalNotifDetails, "special_event_last_minutes"); }
	public int GetSpecialOfferLastNHoursNotificationTime() { return Int(ConfigFiles.eLocalNotifDetails, "special_offer_last_minutes"); }
	public float GetTimeOffsetForYellowLabeledNotifications() { return Float(ConfigFiles.eLocalNotifDetails, "yellow_label_offset"); }
	public float GetTimeOffsetForBlueLabeledNotifications() { return Float(ConfigFiles.eLocalNotifDetails, "blue_label_offset"); }

	// reward_details: the rewards for social actions and returning players.
	public int GetFbLoginReward() { return Int(ConfigFiles.eRewardDetails, "fb_login_reward"); }
	public int GetFbShareReward() { return Int(ConfigFiles.eRewardDetails, "fb_share_reward"); }
	public int getRateUsRewardCount() { return Int(ConfigFiles.eRewardDetails, "rate_us_reward"); }
	public int getReferFriendRewardAmount() { return Int(ConfigFiles.eRewardDetails, "refer_friend_reward"); }
	/// <summary>reward_details "welcome_back": { "days", "rewrd_type", "rewardcount" }; 0 days turns it off.</summary>
	public int GetWelcomeBackConfig(WelcomeBackConfig inConfig) { return Convert.ToInt32(Get(Dict(ConfigFiles.eRewardDetails, "welcome_back"), KeyOf(inConfig)) ?? 0); }

	// initial_profile: { "currencies": { "<CurrencyType>": amount }, "virtual_items": { "<VirtualPurchaseItems>": amount } }.
	public long GetCurrencyDefault(CurrencyType inType) { return Convert.ToInt64(Get(Dict(ConfigFiles.eInitialProfile, "currencies"), IdKey(inType)) ?? 0); }
	public long GetDefaultVirtualItem(VirtualPurchaseItems inType) { return Convert.ToInt64(Get(Dict(ConfigFiles.eInitialProfile, "virtual_items"), IdKey(inType)) ?? 0); }

	public bool IsJournalEnabled() { return Bool(ConfigFiles.eChefJournal, "enabled"); }
	public float GetDailyLoginAutoCollectTime() { return Float(ConfigFiles.eDailyLoginConfig, "auto_collect_seconds"); }

	// chef_crew_config, besides RYChefCrewConfig's values: when the join-a-crew prompt shows.
	public int GetCrewRequiredLevel() { return Int(ConfigFiles.eChefCrewConfig, "join_prompt_level"); }
	/// <summary>Levels between two join prompts; every level (1) when absent.</summary>
	public int GetCrewRequiredIntervel() { return Int(ConfigFiles.eChefCrewConfig, "join_prompt_interval", 1); }
	public int GetCrewPerDayShowCount() { return Int(ConfigFiles.eChefCrewConfig, "join_prompt_per_day"); }

	public bool IsTournamentEnabled() { return Bool(ConfigFiles.eTournamentConfig, "enabled"); }
	public int GetIndividualTournamentRequiredLevel() { return Int(ConfigFiles.eTournamentConfig, "individual_required_level"); }

	// special_event, besides what RYSpecialEventDetailManager reads.
	public object checkSpecialFeatureRequired() { return Bool(ConfigFiles.eSpecialEvent, "feature_required"); }
	public bool IsSpecialEventFeatureEnabled() { return Bool(ConfigFiles.eSpecialEvent, "feature_enabled"); }
	public bool ShouldAutoDisplaySpecialEvent() { return Bool(ConfigFiles.eSpecialEvent, "auto_display"); }
	public bool checkIfLeaderBoardButtonRequired() { return Bool(ConfigFiles.eSpecialEvent, "leaderboard_required"); }
	public int getSpecialEventButtonOnLevel() { return Int(ConfigFiles.eSpecialEvent, "button_on_level"); }
	public int getSpecialEventTimerDurations() { return Int(ConfigFiles.eSpecialEvent, KeyOf(SpecialEventParam.eEventDurationInMins)); }
	public string getSpecialEventAssetBundleURL() { return Str(ConfigFiles.eSpecialEvent, "asset_bundle_url"); }
	public bool IsHalloweenEventComingSoonEnabled() { return Bool(ConfigFiles.eSpecialEvent, "coming_soon_enabled"); }
	public int HalloweenEventComingSoonStartLevel() { return Int(ConfigFiles.eSpecialEvent, "coming_soon_start_level"); }
	/// <summary>special_event "end_time", in seconds since 1970 (local time, as tournaments count);
	/// an event without one has ended.</summary>
	public DateTime GetSpecialEventEndDate()
	{
		object seconds = Get(ConfigFiles.eSpecialEvent, "end_time");
		return seconds == null ? DateTime.MinValue : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local).AddSeconds(Convert.ToDouble(seconds));
	}

	// subscription_details: { "packs": [ { "pack_id", ... } ], "terms": [ ... ], "user_terms_url",
	// "privacy_policy_url", "show_in_settings", "show_in_level_map" }.
	public List<object> GetSubscriptionDetailListAll() { return Get(ConfigFiles.eSubscription, "packs") as List<object> ?? new List<object>(); }
	public Dictionary<string, object> GetSubscriptionDetailInfoForID(int inPackId)
	{
		foreach (object pack in GetSubscriptionDetailListAll())
		{
			Dictionary<string, object> dict = pack as Dictionary<string, object>;
			if (dict != null && Convert.ToInt32(Get(dict, "pack_id") ?? -1) == inPackId)
				return dict;
		}
		return null;
	}
	public List<object> GetSubscriptionTandC() { return Get(ConfigFiles.eSubscription, "terms") as List<object> ?? new List<object>(); }
	public string GetSubUserTermsURL() { return Str(ConfigFiles.eSubscription, "user_terms_url"); }
	public string GetSubPrivacypolicyURL() { return Str(ConfigFiles.eSubscription, "privacy_policy_url"); }
	public bool CanAllowSubscriptionIconInSettings() { return Bool(ConfigFiles.eSubscription, "show_in_settings"); }
	public bool CanShowSubscriptionIconInLevelMap() { return Bool(ConfigFiles.eSubscription, "show_in_level_map"); }
	#endregion

	#region SPECIAL_OFFERS
	/// <summary>Replaces (or adds) the given offers in special_offer_details_bundle.</summary>
	public void updateSpecialOfferDetailsBundle(List<KeyValuePair<string, object>> inOffers)
	{
		foreach (KeyValuePair<string, object> offer in inOffers)
			File(ConfigFiles.eSpecialOfferDetailsBundle)[offer.Key] = offer.Value;
		mChangedFiles.Add(kFileNames[ConfigFiles.eSpecialOfferDetailsBundle]);
	}

	/// <summary>Adds an offer that the personalised-offer service (Robin Hood) sent.</summary>
	public void UpdateDataBundleFromRobinHood(KeyValuePair<string, object> inOffer)
	{
		updateSpecialOfferDetailsBundle(new List<KeyValuePair<string, object>> { inOffer });
	}

	public void RemoveSpecialOfferBundleFor(List<string> inOfferKeys)
	{
		foreach (string key in inOfferKeys)
			File(ConfigFiles.eSpecialOfferDetailsBundle).Remove(key);
		mChangedFiles.Add(kFileNames[ConfigFiles.eSpecialOfferDetailsBundle]);
	}
	#endregion

	/// <summary>Gives other managers their part of a file (robinhood churn, daily login, ...).</summary>
	public Dictionary<string, object> GetConfigFile(ConfigFiles inFile)
	{
		return File(inFile);
	}
}
