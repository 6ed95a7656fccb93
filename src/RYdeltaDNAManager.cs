/*
 * Sends gameplay, economy, social and tournament analytics to the DeltaDNA SDK through one lazily
 * created Unity component. SharedInstance builds that component under the shared utility
 * controller and starts the SDK. Each public method then builds a GameEvent with its own
 * parameters. Most pass it to RecordEvent, which appends a common block of user-state parameters
 * before handing it to DDNA.Instance. The splash, test level-complete, mission and
 * purchase-transaction events go straight to DDNA.Instance and carry none of that block. Crew and
 * tournament events first pass through a helper that adds clan fields read from the clan manager.
 */
using UnityEngine;
using System.Collections.Generic;
using DeltaDNA;
using Almevia;

/// <summary>
/// Kept as one static instance. Only SharedInstance calls Initialize, so a copy of this component
/// added any other way never starts the SDK.
/// </summary>
public class RYdeltaDNAManager : MonoBehaviour {

	#region MEMBERS

	/// <summary>
	/// These three constants are passed together, in this order, to StartSDK in Initialize.
	/// </summary>
	public const string ENVIRONMENT_KEY = "YOUR_ENVIRONMENT_KEY";
	public const string COLLECT_URL = "https://collectYOUR_APP_ID.deltadna.net/collect/api";
	public const string ENGAGE_URL = "https://engageYOUR_APP_ID.deltadna.net";

	/// <summary>
	/// Set only by SharedInstance; every later call returns this reference while it is alive.
	/// </summary>
	private static RYdeltaDNAManager mGlobalRef = null;

	#endregion

	#region INIT

	/// <summary>
	/// Returns the shared instance, creating it on first use. A new GameObject is parented under
	/// the controller object, the component is added, and Initialize starts the SDK.
	/// UnityEngine.Object overloads ==, so an instance whose GameObject was destroyed also compares
	/// equal to null. A later call then builds and initializes a fresh one.
	/// </summary>
	public static RYdeltaDNAManager SharedInstance ()
	{
		if (mGlobalRef == null) {
			//Setup class in root game object
			GameObject controllerObj = RYUtilityManagerController.GetController ();
			GameObject ryDeltaDNAObj = new GameObject ("RYdeltaDNAManager");
			// As a child of the controller, this object is destroyed whenever the controller's
			// GameObject is destroyed.
			ryDeltaDNAObj.transform.SetParent (controllerObj.transform);

			mGlobalRef = ryDeltaDNAObj.AddComponent<RYdeltaDNAManager> ();

			// Initialize runs only here, right after AddComponent, so the SDK is started once per
			// created instance.
			mGlobalRef.Initialize ();
		}
		return mGlobalRef;
	}

	void Initialize ()
	{

		// When DDNA.Instance is null the logging level, client version and SDK start are all
		// skipped.
		if (DDNA.Instance != null)
		{
			DDNA.Instance.SetLoggingLevel(DeltaDNA.Logger.Level.DEBUG);
			DDNA.Instance.ClientVersion = "1.8.2";
			// Logging level and client version are set before this call, so they are already in
			// place when the SDK starts.
			DDNA.Instance.StartSDK(
				ENVIRONMENT_KEY,
			    COLLECT_URL,
			    ENGAGE_URL);
		}
	}
	#endregion


	#region PUBLIC

	/// <summary>
	/// Returns the SDK's user id, or an empty string when DDNA.Instance is null.
	/// </summary>
	public string GetDDNAUserID ()
	{
		string ddnaID = string.Empty;
		if (DDNA.Instance != null) {
			ddnaID = DDNA.Instance.UserID;
		}
		return ddnaID;
	}

	/// <summary>
	/// Splashs the loading once in gameLaunch and after loading completed.
	/// </summary>
	/// <param name="isDoneLoading">if set to <c>true</c> is done loading.</param>
	public void SplashLoadingOnce (bool isDoneLoading)
	{
		// false maps to before_splash and true to after_splash.
		string stringIndication = !isDoneLoading ? "before_splash" : "after_splash";
		GameEvent ryGameEvent = new GameEvent ("game_launch_once")
			.AddParam ("status", stringIndication);

        RYUtilities.LogText("RYdeltaDNAManager : game_launch_once : " + stringIndication);
        
		// Recorded directly on DDNA.Instance, so RecordEvent's common parameters are not appended.
		DDNA.Instance.RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Levels the complete event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	public void LevelCompleteEventTest (string levelNo)
	{
		// Star and gold bar balances are read from RYUserConfigManager at the moment of the call.
		// The event then goes straight to the SDK, without the common parameters.
		GameEvent ryGameEvent = new GameEvent ("z_levelComplete")
			.AddParam ("z_levelNumber", levelNo)
			.AddParam ("z_starsLevelEnd", RYUserConfigManager.SharedInstance ().GetUserBalance (CurrencyType.eStars))
			.AddParam ("z_goldbarLevelEnd", RYUserConfigManager.SharedInstance ().GetUserBalance (CurrencyType.eGoldBars));

		DDNA.Instance.RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Levels the complete event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="levelAttempt">Level attempt.</param>
	/// <param name="daysToString">Days to string.</param>
	public void LevelCompleteEvent (string levelNo, int levelAttempt, string daysToString, bool easyLevelByRobinHood, string boosterUsageStatus, int expectedLevelAttempt, long score, bool isOutOfMovesPurchased, string journalTask)
	{

		// The flags become report values: the easy-level offer is enabled or disabled, and
		// churnImpact becomes 1 only when RYGamePlayer's IS_CUSTOM_MAX_ATTEMPTS is set.
		string easyLevel = !easyLevelByRobinHood ? "disabled" : "enabled";
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		int churnImpact = 0;

		// next_final_distribution comes from the grid config. final_distribution below is the
		// caller's expectedLevelAttempt, not a derived value.
		int finalDistributionLevelCount = RYGridConfigManger.Instance ().GetNextAttemptForFinalDistibution ();
		// The repeat cycle count is reported one higher: a count of 0 yields FD_1, and a count of
		// 2 yields FD_3.
		string currentFDCycleString = "FD_" + (RYGridConfigManger.Instance ().GetRepeatCycleCount () + 1).ToString ();
		// A null or empty attribution status is reported as attr_not_set. Every method here that
		// sends attribution_name uses the same fallback.
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}
		if (RYGamePlayer.SharedInstance ().IS_CUSTOM_MAX_ATTEMPTS) {
			churnImpact = 1;
		}

		// Each user classification is read from RYUserConfigManager or RYGamePlayer and turned
		// into a report value by RYAnalyticsEventManager. Music and sound effects are reported as
		// ON or OFF.
		GameEvent ryGameEvent = new GameEvent ("level_completed")
			.AddParam ("completed_level", levelNo)
			.AddParam ("userLevel", RYGamePlayer.SharedInstance ().CURRENT_LEVEL)
			.AddParam ("isTutorial", RYGridConfigManger.Instance ().LevelHasTutorial ())
			.AddParam ("level_attempts", levelAttempt)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("dayz_since_install", daysToString)
			.AddParam ("booster_usage_status", boosterUsageStatus)
			.AddParam ("user_skill_level", RYAnalyticsEventManager.SharedInstance ().GetUserSkillLevel (RYUserConfigManager.SharedInstance ().GetPlayerSkillLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, true)))
			.AddParam ("user_addiction_type", RYAnalyticsEventManager.SharedInstance ().GetUserAddictionType (RYUserConfigManager.SharedInstance ().USER_ADDICTION_TYPE))
			.AddParam ("user_churning_type", RYAnalyticsEventManager.SharedInstance ().GetUserChurningType (RYUserConfigManager.SharedInstance ().GetUserChurType (true)))
			.AddParam ("user_spending_type", RYAnalyticsEventManager.SharedInstance ().GetUserSpendingType (RYUserConfigManager.SharedInstance ().GetSpendingType (true)))
			.AddParam ("user_booster_accumulator_type", RYAnalyticsEventManager.SharedInstance ().GetUserBoosterAccumulatorType (RYUserConfigManager.SharedInstance ().GetBoosterAccumulatorType (true)))
			.AddParam ("user_dda_factor", RYAnalyticsEventManager.SharedInstance ().GetUserDDAFactor (RYGamePlayer.SharedInstance ().PLAYER_LEVEL_DDA_FACTOR))
			.AddParam ("robinhood_easylevel_offer", easyLevel)
			.AddParam ("level_score", score)
			.AddParam ("robinhood_churn_impact", churnImpact)
			.AddParam ("out_of_moves_purchased", isOutOfMovesPurchased)
			.AddParam ("final_distribution", expectedLevelAttempt)
			.AddParam ("next_final_distribution", finalDistributionLevelCount)
			.AddParam ("moves_made", RYGamePlayer.SharedInstance ().TOTAL_MOVES_MADE)
			.AddParam ("current_distribution_cycle", currentFDCycleString)
            .AddParam ("game_music", RYSoundManager.SharedInstance ().IsMusicOn () ? "ON" : "OFF")
            .AddParam ("game_sfx", RYSoundManager.SharedInstance ().IsSFXOn () ? "ON" : "OFF")
		    .AddParam ("journal_task", journalTask)
            .AddParam ("current_language", RYUtilities.getFileNameForLanguage (RYUtilities.GetUserLanguage ()));


		// The daily login fields are optional. They are added only when a day has been processed
		// (LatestDayProcessed above 0). Any exception while reading or adding them is swallowed,
		// so level_completed is still recorded without them.
		try {
			// Track current Daily Login activity day of the bonus series, before level is completed
			if (RYAnalyticsEventManager.SharedInstance().LatestDayProcessed > 0) {
				ryGameEvent.AddParam ("daily_login_day", RYAnalyticsEventManager.SharedInstance().LatestDayProcessed);

				// Track which bonus series user is in, before level is completed
				int bonusSeriesMultiplier = (int) Mathf.Floor(RYAnalyticsEventManager.SharedInstance().BonusSeriesMultiplierProcessed / 7);
				string bonusSeriesKey = (bonusSeriesMultiplier == 0) ? "reward" : "bonus_" + bonusSeriesMultiplier;
				ryGameEvent.AddParam ("daily_login_bonus_series", bonusSeriesKey);
			}
		} catch {
			;
		}

		// Goes through RecordEvent, so the common parameters are appended. The missionCompleted
		// event sent next does not get them.
		RecordEvent (ryGameEvent);

		// Track Mission completed event
		TriggerMissionCompletedEvent(levelNo);
	}

	/// <summary>
	/// Attribution falls back to attr_not_set. amount is a long here, unlike the int amounts of the
	/// other currency source and sink methods.
	/// </summary>
	public void StarsSinkByLevel (long amount, string type, string levelNo)
	{
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}
		GameEvent ryGameEvent = new GameEvent ("star_sinks_by_level")
			.AddParam ("level_number", levelNo)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("star_sink_from", type)
			.AddParam ("star_sink_count", amount);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Unlike the sink methods, no attribution_name is added to star sources.
	/// </summary>
	public void StarsSourceByLevel (int amount, string type, string levelNo)
	{

		GameEvent ryGameEvent = new GameEvent ("star_source_by_level")
			.AddParam ("level_number", levelNo)
			.AddParam ("star_source_from", type)
			.AddParam ("star_source_count", amount);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Gold bar sinks carry attribution_name with the attr_not_set fallback, like star sinks.
	/// </summary>
	public void GoldSinkByLevel (int amount, string type, string levelNo)
	{
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}

		GameEvent ryGameEvent = new GameEvent ("goldBar_sinks_by_level")
			.AddParam ("level_number", levelNo)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("goldbar_sink_from", type)
			.AddParam ("goldbar_sink_count", amount);

		RecordEvent (ryGameEvent);
	}

	public void ChefUnlocked (int inChefId, string inUnlockMode, string levelNo)
	{
		// The chef id is zero-padded to four digits and joined to the unlock mode. Id 7 with mode
		// shop gives 0007_shop; ids above 9999 keep all their digits.
		GameEvent ryGameEvent = new GameEvent ("chef_unlocked")
			.AddParam ("level_number", levelNo)
			.AddParam ("chef", string.Format ("{0}_{1}", inChefId.ToString ("0000"), inUnlockMode));
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// The event name is spelled goldbar while its parameters use goldBar. Both spellings are sent
	/// exactly as written.
	/// </summary>
	public void GoldSourceByLevel (int amount, string type, string levelNo)
	{
		GameEvent ryGameEvent = new GameEvent ("goldbar_source_by_level")
			.AddParam ("level_number", levelNo)
			.AddParam ("goldBar_source_from", type)
			.AddParam ("goldBar_source_count", amount);

		RecordEvent (ryGameEvent);
	}

	public void TutorialEvent (string tutorialID)
	{
		// Sends one event per call with the caller's tutorial id; nothing guards against sending
		// the same id twice.
		GameEvent ryGameEvent = new GameEvent ("tutorial_event")
			.AddParam ("completed_tutorial", tutorialID);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Levels the over event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="isLevelComplete">If set to <c>true</c> is level complete.</param>
	/// <param name="daysToString">Days to string.</param>
	/// <param name="levelFailReason">Level fail reason.</param>
	/// <param name="nearMissStatus">Near miss status.</param>
	/// <param name="boosterUsageStatus">Booster usage status.</param>
	/// <param name="levelAttempt">Level attempt.</param>
	public void LevelOverEvent (bool isChefTeamChanged, int level, string levelNo, bool isLevelComplete, string daysToString, string levelFailReason, string nearMissStatus, string boosterUsageStatus, int levelAttempt)
	{

		// games_played is always recorded first. A failed level also produces level_failures and
		// may produce missionFailed.
		string status = !isLevelComplete ? "fail" : "pass";
		string teamChange = !isChefTeamChanged ? "no" : "yes";

		// chefs_team is built by GetChefTeamName from the int level argument, not from the levelNo
		// string.
		GameEvent ryGameEvent = new GameEvent ("games_played")
			.AddParam ("level_number", levelNo)
			.AddParam ("status", status)
			.AddParam ("chef_team_change", teamChange)
			.AddParam ("chefs_team", GetChefTeamName (level))
			.AddParam ("dayz_since_install", daysToString);

		RecordEvent (ryGameEvent);

		if (!isLevelComplete) {
			
			// level_failures is built only when RYGamePlayer.SharedInstance returns non-null.
			// MissionFailed further down is called either way.
			if (RYGamePlayer.SharedInstance () != null) {

				// next_final_distribution and the FD_ cycle string are computed the same way as in
				// LevelCompleteEvent.
				int finalDistributionLevelCount = RYGridConfigManger.Instance ().GetNextAttemptForFinalDistibution ();
				string currentFDCycleString = "FD_" + (RYGridConfigManger.Instance ().GetRepeatCycleCount () + 1).ToString ();
				// Unlike LevelCompleteEvent, final_distribution here is derived: the level's
				// maximum attempts plus one. A maximum of 5 reports 6.
				int finalDistributionAttemptNumber = RYConfigManager.SharedInstance ().getMaxAttemptsForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, true) + 1;

				GameEvent levelFail = new GameEvent ("level_failures")
					.AddParam ("level_number", levelNo)
					.AddParam ("level_failed_from", levelFailReason)
					.AddParam ("near_miss_status", nearMissStatus)
					.AddParam ("booster_usage_status", boosterUsageStatus)
					.AddParam ("final_distribution", finalDistributionAttemptNumber)
					.AddParam ("next_final_distribution", finalDistributionLevelCount)
					.AddParam ("current_distribution_cycle", currentFDCycleString)
					.AddParam ("level_attempts", levelAttempt)
					.AddParam ("near_miss_percent", RYGamePlayer.SharedInstance ().NEAR_MISS_PERCENTAGE)
					.AddParam ("dayz_since_install", daysToString);

					// This is the same optional daily login block as in LevelCompleteEvent,
					// attached to levelFail. An exception skips only these fields.
					try {
						// Track current Daily Login activity day of the bonus series, before level is completed
						if (RYAnalyticsEventManager.SharedInstance().LatestDayProcessed > 0) {
							levelFail.AddParam ("daily_login_day", RYAnalyticsEventManager.SharedInstance().LatestDayProcessed);

							// Track which bonus series user is in, before level is completed
							int bonusSeriesMultiplier = (int) Mathf.Floor(RYAnalyticsEventManager.SharedInstance().BonusSeriesMultiplierProcessed / 7);
							string bonusSeriesKey = (bonusSeriesMultiplier == 0) ? "reward" : "bonus_" + bonusSeriesMultiplier;
							levelFail.AddParam ("daily_login_bonus_series", bonusSeriesKey);
						}
					} catch {
						;
					}
		
				RecordEvent (levelFail);
			}
			
			// Track Mission failed
			MissionFailed(levelNo);
		}
	}

	/// <summary>
	/// Builds a fixed five-slot string from the brown, red, green, yellow and pink chef ids in
	/// PlayerPrefs, in that order. Each id is padded to three digits and followed by y when
	/// RYUserConfigManager reports that chef's upgrade as expected for the level, otherwise n.
	/// Example: brown 12 upgraded as expected, red 5 not, others empty gives
	/// 012y_005n_000n_000n_000n.
	/// </summary>
	string GetChefTeamName (int level)
	{
		string team_names;
		int count = 0;
		// Ten placeholders, taken as five id and flag pairs joined by underscores.
		string format = "{0}{1}_{2}{3}_{4}{5}_{6}{7}_{8}{9}";
		int[] chef_ids = new int[5];
		char[] is_upgarde_as_expected = new char[5];
		chef_ids [0] = PlayerPrefs.GetInt ("brown_chef", 0);
		chef_ids [1] = PlayerPrefs.GetInt ("red_chef", 0);
		chef_ids [2] = PlayerPrefs.GetInt ("green_chef", 0);
		chef_ids [3] = PlayerPrefs.GetInt ("yellow_chef", 0);
		chef_ids [4] = PlayerPrefs.GetInt ("pink_chef", 0);

		for (int i = 0; i < 5; i++) {
			// Every slot defaults to n. An id of 0 marks an empty slot and skips the upgrade
			// lookup entirely.
			is_upgarde_as_expected [i] = 'n';
			if (chef_ids [i] != 0) {
				if (RYUserConfigManager.SharedInstance ().ISChefUpgradeAsExpected (chef_ids [i], level)) {
					is_upgarde_as_expected [i] = 'y';
				}
			}
		}
		// D3 pads to at least three digits; an id of 1234 keeps all four, which makes that slot
		// wider.
		team_names = string.Format (format,
			chef_ids [0].ToString ("D3"), is_upgarde_as_expected [0],
			chef_ids [1].ToString ("D3"), is_upgarde_as_expected [1],
			chef_ids [2].ToString ("D3"), is_upgarde_as_expected [2],
			chef_ids [3].ToString ("D3"), is_upgarde_as_expected [3],
			chef_ids [4].ToString ("D3"), is_upgarde_as_expected [4]);
		return team_names;
	}

	/// <summary>
	/// Stars at level end.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	void StarsAndGoldCountAtLevelEnd (string levelNo)
	{
		// Snapshots the current star and gold bar balances and records them through RecordEvent
		// with the common parameters.
		GameEvent ryGameEvent = new GameEvent ("stargoldbar_count_lvlend")
			.AddParam ("level_number", levelNo)
			.AddParam ("stars_count_lvlend", RYUserConfigManager.SharedInstance ().GetUserBalance (CurrencyType.eStars))
			.AddParam ("goldbar_count_lvlend", RYUserConfigManager.SharedInstance ().GetUserBalance (CurrencyType.eGoldBars));

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Facebook login.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	public void FacebookLogin (string levelNo)
	{
		// Each Facebook event carries only the level string plus RecordEvent's common parameters.
		GameEvent ryGameEvent = new GameEvent ("facebook_login_success")
			.AddParam ("level_number", levelNo);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Facebooks the share.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	public void FacebookShare (string levelNo, string shareLocation)
	{
		// share_location is passed through as given by the caller.
		GameEvent ryGameEvent = new GameEvent ("facebook_virality_shares")
			.AddParam ("level_number", levelNo)
			.AddParam ("share_location", shareLocation);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Facebooks the invite.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	public void FacebookInvite (string levelNo)
	{
		GameEvent ryGameEvent = new GameEvent ("facebook_virality_invites")
			.AddParam ("level_number", levelNo);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Facebooks the gift sent.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	public void FacebookGiftSent (string levelNo)
	{
		GameEvent ryGameEvent = new GameEvent ("facebook_virality_giftssent")
			.AddParam ("level_number", levelNo);

		RecordEvent (ryGameEvent);
	}


	/// <summary>
	/// Ins the app purchased.
	/// </summary>
	/// <param name="firstIAP">First I.</param>
	/// <param name="productID">Product I.</param>
	/// <param name="productName">Product name.</param>
	/// <param name="price">Price.</param>
	/// <param name="daysToString">Days to string.</param>
	/// <param name="itemAmount">Item amount.</param>
	/// <param name="productType">Product type.</param>
	/// <param name="productIAPName">Product IAP name.</param>
	/// <param name="payerType">Payer type.</param>
	/// <param name="easyLevelByRobinHood">If set to <c>true</c> easy level by robin hood.</param>
	/// <param name="fromLocationScreen">From location screen.</param>
	public void InAppPurchased (string firstIAP, string productID, string productName, float price, string daysToString, int itemAmount, string productType, string productIAPName, string payerType, bool easyLevelByRobinHood, string fromLocationScreen)
	{
		// Attribution uses the attr_not_set fallback, and the easy-level flag becomes enabled or
		// disabled, as in LevelCompleteEvent.
		string easyLevel = !easyLevelByRobinHood ? "disabled" : "enabled";
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}


		// Each purchase sends two events: this in_app_purchase game event with the common
		// parameters, then a Transaction sent directly to the SDK.
		GameEvent ryGameEvent = new GameEvent ("in_app_purchase")
			.AddParam ("first_iap", firstIAP)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("product_id", productID)
			.AddParam ("product_name", productName)
			.AddParam ("product_price", price)
			.AddParam ("payer_type", payerType)
			.AddParam ("robinhood_easylevel_offer", easyLevel)
			.AddParam ("purchased_from", fromLocationScreen)
			.AddParam ("dayz_since_install", daysToString);

        
		RecordEvent (ryGameEvent);

		// The reward is a single item of type productType, named productName, with itemAmount
		// units.
		Product reward = new Product()
			.AddItem(productName, productType, itemAmount);

		Product cost = new Product()
			.SetRealCurrency("USD", Product.ConvertCurrency("USD", (decimal) price));

		Transaction transaction = new Transaction(productIAPName, "PURCHASE", reward, cost)
			.SetProductId(productID);
		
		// These are extra transaction fields. Any exception here is ignored, so the transaction is
		// still recorded, possibly without them. last_level_completed uses RecordEvent's Count
		// plus one numbering but never the special-event prefix.
		try { 
			transaction.AddParam("config", RYAnalyticsEventManager.SharedInstance ().GetConfigValue())
			.AddParam("last_level_completed", "Level_" + (RYUserConfigManager.SharedInstance ().LevelProgress.Count+1).ToString("D3"))
			.AddParam ("dayz_since_install", daysToString)
			.AddParam ("first_iap", firstIAP);
		}
		catch  {
			;
		}

		// This is a direct SDK call, so the transaction gets only the fields added above, not
		// RecordEvent's other common parameters.
		DDNA.Instance.RecordEvent (transaction);
	}

	public void IAPbeforServerValidation (string levelNo, string firstIAP, string productID, string productName, float price, string daysToString, string productType, string payerType)
	{
		// Unlike InAppPurchased, no attribution is attached and no transaction is sent; this is a
		// plain game event.
		GameEvent ryGameEvent = new GameEvent ("iap_befor_validation")
			.AddParam ("level_number", levelNo)
			.AddParam ("first_iap", firstIAP)
			.AddParam ("product_id", productID)
			.AddParam ("product_name", productName)
			.AddParam ("product_price", price)
			.AddParam ("payer_type", payerType)
			.AddParam ("dayz_since_install", daysToString);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Triggers the chef eligible.
	/// </summary>
	/// <param name="attValue">Att value.</param>
	public void TriggerChefEligible (string attValue)
	{
		// The three chef box and eligibility events each pass one caller-built string as their
		// only own parameter.
		GameEvent ryGameEvent = new GameEvent ("chef_upgrade_eligible_event")
			.AddParam ("chef_eligible_param", attValue);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Triggers the chef box source.
	/// </summary>
	/// <param name="attValue">Att value.</param>
	public void TriggerChefBoxSource (string attValue)
	{
		GameEvent ryGameEvent = new GameEvent ("chef_box_source_event")
			.AddParam ("chefbox_source_param", attValue);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Triggers the chef box sink.
	/// </summary>
	/// <param name="attValue">Att value.</param>
	public void TriggerChefBoxSink (string attValue)
	{
		GameEvent ryGameEvent = new GameEvent ("chef_box_sink_event")
			.AddParam ("chefbox_sink_param", attValue);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Chef the upgraded.
	/// </summary>
	/// <param name="attValue">Att value.</param>
	/// <param name="levelNo">Level no.</param>
	public void ChefUpgraded (string attValue, string levelNo)
	{
		// The upgrade detail arrives as one preformatted string, and the level string goes
		// alongside it.
		GameEvent ryGameEvent = new GameEvent ("chef_level_upgrade_event")
			.AddParam ("level_number", levelNo)
			.AddParam ("chef_level_upgrade_param", attValue);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Levels the begin event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="levelAttempt">Level attempt.</param>
	public void LevelBeginEvent (string levelNo, int levelAttempt)
	{
		// Attribution falls back to attr_not_set. After level_begin_event is recorded,
		// missionStarted is sent as a separate direct event.
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}
		GameEvent ryGameEvent = new GameEvent ("level_begin_event")
			.AddParam ("level_number", levelNo)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("level_attempts", levelAttempt);

		RecordEvent (ryGameEvent);

		// Track Mission Started event
		TriggerMissionStarted(levelNo);
	}

	/// <summary>
	/// Multitaskes the event.
	/// </summary>
	/// <param name="multitaskEventName">Multitask event name.</param>
	/// <param name="levelNo">Level no.</param>
	/// <param name="levelFailedAttempt">Level failed attempt.</param>
	public void MultitaskEvent (string multitaskEventName, string levelNo, string levelFailedAttempt)
	{
		// The event name comes from the caller, while the two parameter names are fixed. The
		// failed count is passed as a string, not a number.
		GameEvent ryGameEvent = new GameEvent (multitaskEventName)
			.AddParam ("level_number", levelNo)
			.AddParam ("level_failed_count", levelFailedAttempt);
		RecordEvent (ryGameEvent);
	}

	public void TriggerLaunchByNotification (int inId)
	{
		// The level here is LevelProgress.Count without the plus one used by RecordEvent. With 41
		// entries this reports Level_041, while the appended last_level_completed reads Level_042.
		string level = "Level_" + RYUserConfigManager.SharedInstance ().LevelProgress.Count.ToString ("D3");
		GameEvent ryGameEvent = new GameEvent ("launch_by_notification")
			                        .AddParam ("level_number", level)
			                        .AddParam ("notification_id", inId);
		RecordEvent (ryGameEvent);
	}

	public void TriggerSessionStartEvent (string daysToString)
	{
		// Uses the same Count-based level as TriggerLaunchByNotification, one below the appended
		// last_level_completed.
		string level = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString ("D3");
		GameEvent ryGameEvent = new GameEvent ("session_start")
			.AddParam ("level_number", level)
			.AddParam ("dayz_since_install", daysToString);
		RecordEvent (ryGameEvent);
	}

	public void TriggerPushEnabledEvent (string compltedLevel)
	{
		// Sent once per device: the DD_push_enabled PlayerPrefs flag is set after the first send.
		// Later calls do nothing until that key is cleared.
		if (PlayerPrefs.GetInt ("DD_push_enabled", 0) == 0) {
			GameEvent ryGameEvent = new GameEvent ("push_enabled").AddParam ("level_number", compltedLevel);
			RecordEvent (ryGameEvent);
			PlayerPrefs.SetInt ("DD_push_enabled", 1);
		}
	}

	public void TriggerPushDisabledEvent (string compltedLevel)
	{
		// Sent once per device, guarded by the DD_push_disabled_os flag in the same way.
		if (PlayerPrefs.GetInt ("DD_push_disabled_os", 0) == 0) {
			GameEvent ryGameEvent = new GameEvent ("push_disabled_os").AddParam ("level_number", compltedLevel);
			RecordEvent (ryGameEvent);
			PlayerPrefs.SetInt ("DD_push_disabled_os", 1);
		}
	}

	public void TriggerPushDisabledCustomEvent (string compltedLevel)
	{
		// Sent once per device, guarded by the DD_push_disabled_custom flag.
		if (PlayerPrefs.GetInt ("DD_push_disabled_custom", 0) == 0) {
			GameEvent ryGameEvent = new GameEvent ("push_disabled_custom").AddParam ("level_number", compltedLevel);
			RecordEvent (ryGameEvent);
			PlayerPrefs.SetInt ("DD_push_disabled_custom", 1);
		}
	}

	public void TriggerPushCustomShownEvent (string compltedLevel)
	{
		// This event has no PlayerPrefs guard and is recorded on every call.
		GameEvent ryGameEvent = new GameEvent ("push_custom_shown").AddParam ("level_number", compltedLevel);
		RecordEvent (ryGameEvent);
	}

	public void TriggerPushCustomYesClickedEvent (string compltedLevel)
	{
		// Sent once per device, guarded by the DD_push_custom_yes_clicked flag.
		if (PlayerPrefs.GetInt ("DD_push_custom_yes_clicked", 0) == 0) {
			GameEvent ryGameEvent = new GameEvent ("push_custom_yes_clicked").AddParam ("level_number", compltedLevel);
			RecordEvent (ryGameEvent);
			PlayerPrefs.SetInt ("DD_push_custom_yes_clicked", 1);
		}
	}


	/// <summary>
	/// Pushs the notification event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="pushStatus">Push status.</param>
	public void PushNotificationEvent (string levelNo, string pushStatus)
	{
		// The status string is passed through unchanged; push_notifications_custom below takes the
		// same two values under a different event name.
		GameEvent ryGameEvent = new GameEvent ("push_notifications")
			.AddParam ("level_number", levelNo)
			.AddParam ("status", pushStatus);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Pushs the notification event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="pushStatus">Push status.</param>
	public void PushNotificationCustomEvent (string levelNo, string pushStatus)
	{
		GameEvent ryGameEvent = new GameEvent ("push_notifications_custom")
			.AddParam ("level_number", levelNo)
			.AddParam ("status", pushStatus);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Lasts the screen befor quit.
	/// </summary>
	/// <param name="lastScreenName">Last screen name.</param>
	/// <param name="levelNo">Level no.</param>
	/// <param name="daysToString">Days to string.</param>
	public void LastScreenBeforQuit (string lastScreenName, string levelNo, string daysToString)
	{
		// Records the last screen name with the level and days-since-install strings supplied by
		// the caller.
		GameEvent ryGameEvent = new GameEvent ("last_screen_befor_quit")
			.AddParam ("level_number", levelNo)
			.AddParam ("dayz_since_install", daysToString)
			.AddParam ("screen_name", lastScreenName);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Cuts the scene event.
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	/// <param name="status">Status.</param>
	public void CutSceneEvent (string levelNo, string status)
	{
		GameEvent ryGameEvent = new GameEvent ("cut_scene")
			.AddParam ("level_number", levelNo)
			.AddParam ("status", status);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Rewards the claimed.
	/// </summary>
	/// <param name="rewardType">Reward type.</param>
	/// <param name="levelNo">Level no.</param>
	/// <param name="boosterDictAnalytics">Booster dic analytics.</param>
	/// <param name="isFromRobinhood">If set to <c>true</c> is from robinhood.</param>
	public void RewardClaimed (string rewardType, string levelNo, Dictionary<string, object> boosterDictAnalytics, bool isFromRobinhood)
	{
		// isFromRobinhood becomes robinhood_churn_impact 1, otherwise 0.
		int churnImpact = !isFromRobinhood ? 0 : 1;
		GameEvent ryGameEvent = new GameEvent ("reward_claimed")
			.AddParam ("level_number", levelNo)
			.AddParam ("robinhood_churn_impact", churnImpact)
			.AddParam ("reward_type", rewardType);

		// Each entry of boosterDictAnalytics becomes an extra parameter under its own key. Entries
		// with a null or empty key are skipped.
		foreach (KeyValuePair<string, object> pair in boosterDictAnalytics) {
			if (!string.IsNullOrEmpty (pair.Key))
			{
				ryGameEvent.AddParam(pair.Key, pair.Value);
			}
		}
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Dynamics the reward shown.
	/// </summary>
	/// <param name="levelShown">Level shown.</param>
	/// <param name="levelNo">Level no.</param>
	/// <param name="duration">Duration.</param>
	public void DynamicRewardShown (string levelShown, string levelNo, float duration)
	{
		GameEvent ryGameEvent = new GameEvent ("reward_shown")
			.AddParam ("level_number", levelNo)
			.AddParam ("reward_shown_level", levelShown)
			.AddParam ("duration", (int)duration);

		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Dynamics the reward un claimed.
	/// </summary>
	/// <param name="levelShown">Level shown.</param>
	/// <param name="levelNo">Level no.</param>
	public void DynamicRewardUnClaimed (string levelShown, string levelNo)
	{
		// Pairs with reward_shown: the same two level fields, without a duration.
		GameEvent ryGameEvent = new GameEvent ("reward_unclaimed")
			.AddParam ("level_number", levelNo)
			.AddParam ("reward_shown_level", levelShown);

		RecordEvent (ryGameEvent);
	}

	public void RewardView (string rewardType)
	{
		GameEvent ryGameEvent = new GameEvent ("reward_viewed")
			.AddParam ("reward_type", rewardType);
		RecordEvent (ryGameEvent);
	}

	public void NewWorldClosePress (string levelNo, string WorldName)
	{
		// Sends the level string with the world name from the caller.
		GameEvent ryGameEvent = new GameEvent ("new_world_close_press")
			.AddParam ("level_number", levelNo)
			.AddParam ("world_name", WorldName);
		RecordEvent (ryGameEvent);
	}


	public void LevelFaliedreminderScreen (string eventName, string levelNo, string acceptPressed)
	{
		// The event name is chosen by the caller; only level_number and accept_status are fixed.
		GameEvent ryGameEvent = new GameEvent (eventName)
			.AddParam ("level_number", levelNo)
			.AddParam ("accept_status", acceptPressed);
		RecordEvent (ryGameEvent);
	}

	public void DuckYouFactor (string levelNo, int colorBlasterCount, int swaperCount, int pickerCount, int extraMovesCount, float duckYouFactor, float duckYouPercentage)
	{
		// Attribution uses the attr_not_set fallback. The two float values are sent without
		// rounding.
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}

		GameEvent ryGameEvent = new GameEvent ("duck_you_factor")
			.AddParam ("level_number", levelNo)
			.AddParam ("attribution_name", attributionText)
			.AddParam ("color_blaster_count", colorBlasterCount)
			.AddParam ("swaper_count", swaperCount)
			.AddParam ("picker_count", pickerCount)
			.AddParam ("extra_moves_count", extraMovesCount)
			.AddParam ("duck_you_factor_value", duckYouFactor)
			.AddParam ("duck_you_percentage", duckYouPercentage);

		RecordEvent (ryGameEvent);
	}

	// ---------------------------------------------------------------------------------

	#region Mission Events

	private void TriggerMissionStarted(string levelNo)
    {
		// missionStarted, missionCompleted and missionFailed are recorded directly on
		// DDNA.Instance. Each fixes isTutorial to false and uses the level string as missionName,
		// and none gets RecordEvent's common parameters.
		GameEvent ryGameEvent = new GameEvent("missionStarted")
				.AddParam("isTutorial", false)
				.AddParam("missionName", levelNo);

        DDNA.Instance.RecordEvent(ryGameEvent);
    }

    private void TriggerMissionCompletedEvent(string levelNo)
    {
		// Called from LevelCompleteEvent only after level_completed has been recorded.
		GameEvent ryGameEvent = new GameEvent("missionCompleted")
				.AddParam("isTutorial", false)
				.AddParam("missionName", levelNo);

        DDNA.Instance.RecordEvent(ryGameEvent);
    }

    private void MissionFailed(string levelNo)
    {
        // Only a replay count of exactly 1 for RYGamePlayer's current level sends missionFailed.
        // Any other count, including 0, sends nothing.
        if (RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1)
        {
            GameEvent ryGameEvent = new GameEvent("missionFailed")
                    .AddParam("isTutorial", false)
                    .AddParam("missionName", levelNo);

            DDNA.Instance.RecordEvent(ryGameEvent);
        }
    }

    #endregion

    // ---------------------------------------------------------------------------------


    #region Spin Wheel Event

    public void SpinWheelreward (string itemName, int itemCount)
	{
		// robinhood_churn_type is resolved through GetRobinhoodChurnTypeName at call time.
		GameEvent ryGameEvent = new GameEvent ("spin_wheel_reward")
			.AddParam ("spin_wheel_reward_name", itemName)
			.AddParam ("robinhood_churn_type", GetRobinhoodChurnTypeName ())
			.AddParam ("spin_wheel_reward_count", itemCount);
		RecordEvent (ryGameEvent);
	}

	public void SpinWheelComboCreditEvent (string paramName, string itemNamecode)
	{
		// The name of the second parameter is supplied by the caller; the churn type uses the same
		// mapping as SpinWheelreward.
		GameEvent ryGameEvent = new GameEvent ("spin_wheel_combo_reward")
			.AddParam ("robinhood_churn_type", GetRobinhoodChurnTypeName ())
			.AddParam (paramName, itemNamecode);
		RecordEvent (ryGameEvent);
	}

	public void Ads_Interaction (string adsName)
	{
		// Attribution uses the attr_not_set fallback, like the other events that send
		// attribution_name.
		string attributionText = RYUserConfigManager.SharedInstance ().GetUserAttributionStatus ();
		if (string.IsNullOrEmpty (attributionText)) {
			attributionText = "attr_not_set";
		}
		GameEvent ryGameEvent = new GameEvent ("ad_interaction")
			.AddParam ("ad_type", adsName)
			.AddParam ("attribution_name", attributionText);
		RecordEvent (ryGameEvent);
	}

	#endregion

	#region Skip Level

	public void SkipLevel (string levelNo, string skipFrom, int attempt)
	{
		// Sends the skip source and attempt count with the level string, through RecordEvent.
		GameEvent ryGameEvent = new GameEvent ("skip_level")
			.AddParam ("level_number", levelNo)
			.AddParam ("skip_from", skipFrom)
			.AddParam ("level_attempts", attempt);

		RecordEvent (ryGameEvent);
	}

	#endregion

	#region Comic Strip Event

	public void ComicStripClickCount (string comicStatus)
	{
		GameEvent ryGameEvent = new GameEvent ("comic_strip")
			.AddParam ("comic_strip_status", comicStatus);
		RecordEvent (ryGameEvent);
	}

	#endregion

	/// <summary>
	/// Journals the buton click count.
	/// </summary>
	/// <param name="day">Day.</param>
	public void JournalButonClickCount (string day)
	{
		// The day arrives as a string and goes out unchanged as journal_day_status.
		GameEvent ryGameEvent = new GameEvent ("journal_task")
			.AddParam ("journal_day_status", day);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Users the installed by referral link.
	/// </summary>
	public void UserInstalledByReferralLink ()
	{
		// This event has no own parameters; only the common block from RecordEvent is attached.
		GameEvent ryGameEvent = new GameEvent ("referral_link_user_installed");
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Referreds the user referral link.
	/// </summary>
	/// <param name="count">Count.</param>
	public void ReferredUserReferralLink (int count)
	{
		// referral events each send a single count; the two reward events share the parameter name
		// reward_count.
		GameEvent ryGameEvent = new GameEvent ("referral_link_referred_user_count")
			.AddParam ("user_count", count);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Claimeds the reward for referral.
	/// </summary>
	/// <param name="count">Count.</param>
	public void ClaimedRewardForReferral (int count)
	{
		GameEvent ryGameEvent = new GameEvent ("referral_link_referred_reward")
			.AddParam ("reward_count", count);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Claimeds the install reward by link.
	/// </summary>
	/// <param name="count">Count.</param>
	public void ClaimedInstallRewardByLink (int count)
	{
		GameEvent ryGameEvent = new GameEvent ("referral_link_referred_install_reward")
			.AddParam ("reward_count", count);
		RecordEvent (ryGameEvent);
	}

	public void SpecialEventClickCount (string eventName)
	{
		GameEvent ryGameEvent = new GameEvent ("special_event_click_once")
			.AddParam ("special_event_name", eventName);
		RecordEvent (ryGameEvent);
	}

	public void SpecialEventRewardClaim (string rewardString)
	{
		GameEvent ryGameEvent = new GameEvent ("special_event_reward_claim")
			.AddParam ("special_event_reward_name", rewardString);
		RecordEvent (ryGameEvent);
	}

	public void InitialCutSceneVideoStatus (string paramName)
	{
		
		GameEvent ryGameEvent = new GameEvent ("initial_cutscene_event")
			.AddParam ("initial_cutscene_status", paramName);
		RecordEvent (ryGameEvent);
	}

	public void OutOfLives (string levelNo)
	{
		GameEvent ryGameEvent = new GameEvent ("out_of_lives")
			.AddParam ("level_number", levelNo);
		RecordEvent (ryGameEvent);
	}

	public void SpecialEventLevelRestart (string levelNo,string stageNo,int tryCount)
	{
		// Restart events send the level and stage strings plus the try count as an int.
		GameEvent ryGameEvent = new GameEvent ("special_event_level_restart")
			.AddParam ("level_number", levelNo)
			.AddParam ("try_count", tryCount)
			.AddParam ("stage_number", stageNo);
		RecordEvent (ryGameEvent);
	}



	public void BoosterSources (string levelNo, string formLocation, string boosterName, int boosterCount)
	{
		// booster_source carries the location and count, while booster_sinks below carries only
		// the booster type.
		GameEvent ryGameEvent = new GameEvent ("booster_source")
			.AddParam ("level_number",levelNo)
			.AddParam("from_location",formLocation)
			.AddParam ("booster_type", boosterName)
			.AddParam ("booster_count", boosterCount);

		RecordEvent (ryGameEvent);
	}

	public void BoosterSinks (string levelNo, string boosterName)
	{
		GameEvent ryGameEvent = new GameEvent ("booster_sinks")
			.AddParam ("level_number", levelNo)
			.AddParam ("booster_type", boosterName);
		RecordEvent (ryGameEvent);
	}

	public void PurchaseEvent (string levelNo, string statusString, string packName, string storeId,string msg)
	{
		// Purchase status events pass the caller's reason message as a separate parameter next to
		// the status.
		GameEvent ryGameEvent = new GameEvent ("purchase_status")
			.AddParam ("level_number", levelNo)
			.AddParam("product_name",packName)
			.AddParam("product_id",storeId)
			.AddParam ("status", statusString)
			.AddParam("reason",msg);
		RecordEvent (ryGameEvent);
	}

	public void PayGateEventsUnlock (string levelComplted, string statusString)
	{
		GameEvent ryGameEvent = new GameEvent ("paygate_unlock_click")
			.AddParam ("level_number", levelComplted)
			.AddParam ("status", statusString);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Each condition becomes a parameter named by its key. Its value is the string True or False,
	/// from bool.ToString.
	/// </summary>
	public void PayGateEventsConditionCheck (Dictionary<string,bool> paygateAtribute, string levelComplted)
	{
		GameEvent ryGameEvent = new GameEvent ("paygate_conditions_report")
			.AddParam ("level_number", levelComplted);
		foreach (KeyValuePair<string, bool> pair in paygateAtribute) {
			ryGameEvent.AddParam(pair.Key,pair.Value.ToString());
		}
		RecordEvent (ryGameEvent);
	}

	public void AppleWatchPlay (string levelComplted)
	{
		GameEvent ryGameEvent = new GameEvent ("apple_watch_shown_once")
			.AddParam ("level_number", levelComplted);
		RecordEvent (ryGameEvent);
	}

	public void ExtraMovesPurchased (string levelNumber, int extraMovePurchaseCount, int levelAttempts)
	{
		// Sends the purchase count and attempts as ints with the level string.
		GameEvent ryGameEvent = new GameEvent ("extra_moves_purchase")
			.AddParam ("level_number", levelNumber)
			.AddParam("em_purchased_count", extraMovePurchaseCount)
			.AddParam("level_attempts", levelAttempts);
		RecordEvent (ryGameEvent);
	}

	public void LivesSourceByLevel (int amount, string levelNumber, string sourceFrom)
	{
		// lives_source takes amount first but sends it as lives_source_count after the level.
		GameEvent ryGameEvent = new GameEvent ("lives_source")
			.AddParam ("level_number", levelNumber)
			.AddParam ("lives_source_count", amount)
			.AddParam ("lives_source_from", sourceFrom);

		RecordEvent (ryGameEvent);
	}

	public void MatchLenth (string levelNumber, string levelPassFail, int match3Length, int match4_6Length, int match7aboveLength)
	{
		// Match counts are bucketed by the caller into lengths 3, 4 to 6, and 7 or more.
		GameEvent ryGameEvent = new GameEvent ("match_length")
			.AddParam ("level_number", levelNumber)
			.AddParam ("level_status", levelPassFail)
			.AddParam ("match_length_3", match3Length)
			.AddParam ("match_length_4_6", match4_6Length)
			.AddParam ("match_length_7_above", match7aboveLength);

		RecordEvent (ryGameEvent);
	}

	public void AnnoucementsLike (int id, string levelNumber)
	{
		GameEvent ryGameEvent = new GameEvent ("announcement_like")
			.AddParam ("level_number", levelNumber)
			.AddParam ("announcement_id", id);

		RecordEvent (ryGameEvent);
	}

	public void AnnoucementsPostClick (int id, string levelNumber)
	{
		GameEvent ryGameEvent = new GameEvent ("announcement_post_click")
			.AddParam ("level_number", levelNumber)
			.AddParam ("announcement_id", id);

		RecordEvent (ryGameEvent);
	}

	public void SubscriptionEvents (string eventName, string packName, string levelNumber)
	{
		// The event name comes from the caller; the pack name and level are the fixed parameters.
		GameEvent ryGameEvent = new GameEvent (eventName)
			.AddParam ("level_number", levelNumber)
			.AddParam ("sub_pack_name", packName);

		RecordEvent (ryGameEvent);
	}

	public void ChefUnlockedBySubscription (string chefID, string packName, string levelNumber)
	{
		GameEvent ryGameEvent = new GameEvent ("sub_chef_unlock_event")
			.AddParam ("level_number", levelNumber)
			.AddParam ("sub_pack_name", packName)
			.AddParam ("sub_chef_id", chefID);

		RecordEvent (ryGameEvent);
	}

	public void DailyLoginDayCompleted (string levelNumber, int dayNo, int goldCount, int cycleNo, DailyLoginDayCompleteType completeType)
	{
		// completeType is sent as its enum member name via ToString.
		GameEvent ryGameEvent = new GameEvent ("daily_login_day_complete")
			.AddParam ("level_number", levelNumber)
			.AddParam ("day_completed", dayNo)
			.AddParam ("gold_bonus", goldCount)
			.AddParam ("current_cycle", cycleNo)
			.AddParam ("complete_type", completeType.ToString ());


		RecordEvent (ryGameEvent);
	}

	public void AnnoucementsSocialClick (string name)
	{
		GameEvent ryGameEvent = new GameEvent ("announcement_social")
			.AddParam ("social_name", name);

		RecordEvent (ryGameEvent);
	}

	public void RateUSEvents (string level)
	{
		GameEvent ryGameEvent = new GameEvent ("rate_us_success")
			.AddParam ("level_number", level);

		RecordEvent (ryGameEvent);
	}

	public void SpinWheelFunnelEvent (string parameterValue)
	{
		GameEvent ryGameEvent = new GameEvent ("spin_wheel_funnel")
			.AddParam ("funnel_parm", parameterValue);

		RecordEvent (ryGameEvent);
	}

	public void SendCurrentLanguageSelected (string paramKey)
	{
		// The parameter key is chosen by the caller. The value is the language file name for
		// RYLocalizationManager's current language.
		GameEvent ryGameEvent = new GameEvent ("language_selected")
			.AddParam (paramKey,RYUtilities.getFileNameForLanguage(RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE));
		RecordEvent (ryGameEvent);
	}

	#region TourNament

	/// <summary>
	/// Specials the event start.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	public void SpecialEventStart (string eventName)
	{
		// Unlike the crew events below, this goes straight through RecordEvent and adds no clan
		// fields.
		GameEvent ryGameEvent = new GameEvent ("special_event_start")
			.AddParam ("special_event_name", eventName);
		RecordEvent (ryGameEvent);
	}
	/// <summary>
	/// Creates the event crew in tourNament.
	/// </summary>
	public void CreateCrew ()
	{
		// Crew events add at most one field of their own and rely on CrewEventCommonParam, which
		// adds the clan fields and records. When ClanManager.Instance is null, the event is
		// dropped.
		GameEvent ryGameEvent = new GameEvent ("event_crew_create");
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Joins the event crew in tourNament.
	/// </summary>
	public void JoinCrew (int inCrewStrength)
	{
		GameEvent ryGameEvent = new GameEvent ("event_crew_join")
			.AddParam ("crew_member_count", inCrewStrength);
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Leaves the event crew in tourNament.
	/// </summary>
	public void LeaveCrew (ZaldaLia.ClanSystem.ClanInfoAdvanced clanDetails, string playerid)
	{
		// The crew fields come from the clanDetails argument and the given player id, not from
		// ClanManager. The event is recorded directly through RecordEvent.
		GameEvent ryGameEvent = new GameEvent ("event_crew_leave");
		ryGameEvent.AddParam ("crew_name", clanDetails.Name)
			.AddParam ("crew_player_id", playerid)
			.AddParam ("crew_id", clanDetails.Id)
			.AddParam ("crew_type", clanDetails.Type)
			.AddParam ("crew_required_level", clanDetails.RequiredLevel);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// Requests the heart from strangers.
	/// </summary>
	public void RequestHeart ()
	{
		GameEvent ryGameEvent = new GameEvent ("event_crew_request");
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Donate heart to the members in crew.
	/// </summary>
	public void DonateHeart ()
	{
		GameEvent ryGameEvent = new GameEvent ("event_crew_donate");
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Kicks the player.
	/// </summary>
	public void KickPlayer ()
	{
		GameEvent ryGameEvent = new GameEvent ("event_crew_playerkick");
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// msg sent in chat.
	/// </summary>
	public void ChatMsgSent ()
	{
		GameEvent ryGameEvent = new GameEvent ("event_crew_chatsend");
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Chats the reported.
	/// </summary>
	public void ChatReported (string toWhomPlayerID)
	{
		// The reported player's id is added before the common clan fields.
		GameEvent ryGameEvent = new GameEvent ("event_crew_chatreported").AddParam ("crew_reported_to", toWhomPlayerID);
		CrewEventCommonParam (ryGameEvent);
	}

	/// <summary>
	/// Adds the current clan's name, player id, clan id, type and required level, then records
	/// through RecordEvent. When the event or ClanManager.Instance is null, nothing is added and
	/// nothing is recorded.
	/// </summary>
	private void CrewEventCommonParam (GameEvent ryGameEvent)
	{
		if (ryGameEvent != null && ZaldaLia.ClanSystem.ClanManager.Instance != null) {
			ryGameEvent.AddParam ("crew_name", ZaldaLia.ClanSystem.ClanManager.Instance.ClanName)
				.AddParam ("crew_player_id", ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID)
				.AddParam ("crew_id", ZaldaLia.ClanSystem.ClanManager.Instance.ClanID)
				.AddParam ("crew_type", ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.Type)
				.AddParam ("crew_required_level", ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.RequiredLevel);
			RecordEvent (ryGameEvent);
		}
	}


	/// <summary>
	/// This variant is for individual tournaments. Clan id, name and player id become not_set when
	/// null, and the crew type falls back to eNone when there is no current clan.
	/// crew_required_level is not added, and the event is always recorded.
	/// </summary>
	private void CrewEventCommonParamForIndividualTournamnet (GameEvent ryGameEvent)
	{
		string clanId = string.Empty;
		if (ZaldaLia.ClanSystem.ClanManager.Instance.ClanID != null) {
			clanId = ZaldaLia.ClanSystem.ClanManager.Instance.ClanID;
		} else {
			clanId = "not_set";
		}

		string clanName = string.Empty;
		if (ZaldaLia.ClanSystem.ClanManager.Instance.ClanName != null) {
			clanName = ZaldaLia.ClanSystem.ClanManager.Instance.ClanName;
		} else {
			clanName = "not_set";
		}

		string playerUniqueId = string.Empty;
		if (ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID != null) {
			playerUniqueId = ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID;
		} else {
			playerUniqueId = "not_set";
		}

		ZaldaLia.ClanSystem.ClanType crewType = ZaldaLia.ClanSystem.ClanType.eNone;
		if (ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan != null) {
			crewType = ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.Type;
		}

		ryGameEvent.AddParam ("crew_name", clanName)
            .AddParam ("crew_player_id", playerUniqueId)
		    .AddParam ("crew_id", clanId)
		    .AddParam ("crew_type", crewType);
		
		RecordEvent (ryGameEvent);

	}

	/// <summary>
	/// Returns whole days between an unlock time in Unix seconds and now, zero-padded to three
	/// digits. Now comes from the ticks string stored under current_time_new when that PlayerPrefs
	/// key exists, otherwise from DateTime.Now. Example: 3 days 20 hours gives 003, because
	/// TimeSpan.Days drops the fraction.
	/// </summary>
	private string GetTournamentDateSince (long inUnlockTime)
	{
		long unixTimestamp = inUnlockTime;
		System.DateTime unlockDateTime = new System.DateTime (1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
		unlockDateTime = unlockDateTime.AddSeconds (unixTimestamp);
		System.DateTime currentDateTime;
		if (PlayerPrefs.HasKey("current_time_new")) { 
			// The stored string is parsed as a tick count for the DateTime(long) constructor. A
			// non-numeric value makes Convert.ToInt64 throw.
			currentDateTime = new System.DateTime (System.Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
		} else {
			currentDateTime = System.DateTime.Now;
		}
		System.TimeSpan ts = currentDateTime.Subtract (unlockDateTime);
		return (ts.Days.ToString ("D3"));
	}

	public void IntraTournamentUpdateScore (long scoreCount)
	{
		// The tournament score is the server score plus this level's score, capped at the
		// tournament target. Score 90 with scoreCount 20 and target 100 reports 100.
		long totalScore = RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Score + scoreCount;
		if (totalScore > RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target) {
			totalScore = RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target;
		}
		GameEvent ryGameEvent = new GameEvent ("intra_update_score");
		// intra_self_total_score adds scoreCount to SELF_TOTAL_BADGES and is not capped.
		ryGameEvent.AddParam ("intra_player_count", RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.PLAYER_INFO.Count)
			.AddParam ("intra_self_total_score", (RYTournamentManagerIntra.SharedInstance ().SELF_TOTAL_BADGES + scoreCount))
			.AddParam ("intra_level_score_count", scoreCount)
			.AddParam ("intra_tournament_score", totalScore)
			.AddParam ("intra_tournament_id", RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.TournamentID)
			.AddParam ("intra_day_since", GetTournamentDateSince (RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.UnlockTime));
		// Recorded through CrewEventCommonParam, so the event is dropped when ClanManager.Instance
		// is null.
		CrewEventCommonParam (ryGameEvent);
	}

	public void IntraTournamentForClaimReward (AppleWatchRewardType rewardType, int rewardCount, int playerRank)
	{
		GameEvent ryGameEvent = new GameEvent ("intra_Claim_rewards")
			.AddParam ("intra_player_count", RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.PLAYER_INFO.Count)
			.AddParam ("intra_reward_type", rewardType.ToString ())
			.AddParam ("intra_reward_count", rewardCount)
			.AddParam ("intra_player_rank", playerRank)
			.AddParam ("intra_tournament_id", RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.TournamentID)
			.AddParam ("intra_day_since", GetTournamentDateSince (RYTournamentManagerIntra.SharedInstance ().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.UnlockTime));

		CrewEventCommonParam (ryGameEvent);
	}

	public void InterTournamentUpdateScore (long scoreCount)
	{
		// Nothing is sent when the player has no current clan. Otherwise the same capping applies
		// as in the intra version, using the score RYTournmentManager keeps for the current
		// inter-crew tournament.
		if (ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan != null) { 
			long tournamentscore = RYTournmentManager.Instance.GetTournamentScore(RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.TournamentID);
			long tournamentScore = tournamentscore + scoreCount;
			if (tournamentScore > RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.Target) {
				tournamentScore = RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.Target;
			}
			GameEvent ryGameEvent = new GameEvent ("inter_update_score");
			ryGameEvent.AddParam ("inter_player_count", ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.CurrentStrength)
				.AddParam ("inter_self_total_score", (RYTournmentManager.Instance.GetCurrentScore() + scoreCount))
				.AddParam ("inter_level_score_count", scoreCount)
				.AddParam ("inter_tournament_score", tournamentScore)
				.AddParam ("inter_tournament_id", RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.TournamentID)
				.AddParam ("inter_day_since", GetTournamentDateSince (RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.UnlockTime));
			CrewEventCommonParam (ryGameEvent);
		}
	}

	public void InterTournamentForClaimReward (AppleWatchRewardType rewardType, int rewardCount, int crewRank)
	{
		// The current clan and the tournament detail must both be present, or nothing is sent.
		if (ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan != null && RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail != null) {
			GameEvent ryGameEvent = new GameEvent ("inter_Claim_rewards")
				.AddParam ("inter_player_count", ZaldaLia.ClanSystem.ClanManager.Instance.CurrentClan.CurrentStrength)
				.AddParam ("inter_reward_type", rewardType.ToString ())
				.AddParam ("inter_reward_count_v1", rewardCount)
				.AddParam ("inter_crew_rank", crewRank)
				.AddParam ("inter_tournament_id", RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.TournamentID)
				.AddParam ("inter_day_since", GetTournamentDateSince (RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.UnlockTime));

			CrewEventCommonParam (ryGameEvent);
		}
	}

	public void IndividualTournamentForClaimReward (AppleWatchRewardType rewardType, int rewardCount, int playerRank, string playerUniqueId)
	{
		// Sent only when the current individual tournament has details; the clan fields are then
		// filled with not_set fallbacks.
		if (RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail != null) {
			GameEvent ryGameEvent = new GameEvent ("individual_claim_rewards")
				.AddParam ("individual_tournament_player_id", playerUniqueId)
				.AddParam ("individual_reward_type", rewardType.ToString ())
				.AddParam ("individual_reward_count", rewardCount)
				.AddParam ("individual_player_rank", playerRank)
				.AddParam ("individual_tournament_id", RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail.TournamentID)
				.AddParam ("individual_days_since", GetTournamentDateSince (RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail.UnlockTime));

			CrewEventCommonParamForIndividualTournamnet (ryGameEvent);
		}
	}

	#endregion

	public void BadgeChestScoreUpdate (int inCount, int inProgress, int inTarget)
	{
		// Becomes true once progress reaches the target: 10 of 10 is true, 9 of 10 is false.
		bool status = inProgress >= inTarget;
		GameEvent ryGameEvent = new GameEvent ("badge_chest_event")
			.AddParam ("badge_count", inCount)
			.AddParam ("badge_progress", inProgress)
			.AddParam ("badge_target", inTarget)
			.AddParam ("badge_status", status);
		RecordEvent (ryGameEvent);
	}

	/// <summary>
	/// This is the common path for most events: it appends shared user-state parameters, then
	/// records on DDNA.Instance. last_level_completed is the next level, LevelProgress.Count plus
	/// one padded to three digits, so 41 entries gives Level_042.
	/// </summary>
	void RecordEvent (GameEvent ryGameEvent)
	{
		string lastlevelCompleted;
		// While the special-event screen is active, the special event's name is prefixed, giving
		// name_Level_042 for the same count.
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) { //Track Special event ids
			string specialEventName = RYSpecialEventDetailManager.SharedInstance ().GetDataFromParam (SpecialEventParam.eEventName).ToString ();
			lastlevelCompleted = string.Format ("{0}_Level_{1}", specialEventName, (RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1).ToString ("D3"));
		} else {
			lastlevelCompleted = string.Format ("Level_{0}", (RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1).ToString ("D3"));
		}
		// These parameters follow the caller's own. user_churned_type reduces USER_CHURN_TYPE to
		// churned or non_churned via GetChurnType.
		ryGameEvent.AddParam ("last_level_completed", lastlevelCompleted)
			.AddParam ("payer_status", RYUserConfigManager.SharedInstance ().GetPayerStatus ())
			.AddParam ("whale_status", RYAnalyticsEventManager.SharedInstance ().GetWhaleStatus ())
			.AddParam ("conversion", RYAnalyticsEventManager.SharedInstance ().GetConversionStatus ())
			.AddParam ("config", RYAnalyticsEventManager.SharedInstance ().GetConfigValue ())
			.AddParam ("pack_purchased", RYAnalyticsEventManager.SharedInstance ().GetPackPurchased ())
			.AddParam ("event_type", RYAnalyticsEventManager.SharedInstance ().GetEventType ())
			.AddParam ("user_churned_type", GetChurnType (RYUserConfigManager.SharedInstance ().USER_CHURN_TYPE));
	

		DDNA.Instance.RecordEvent (ryGameEvent);
	}

	#endregion

	#region PRIVATE METHODS

	/// <summary>
	/// Two-way mapping: only eNonChurning gives non_churned, and every other ChurnType value gives
	/// churned.
	/// </summary>
	private string GetChurnType (ChurnType type)
	{
		string name = "non_churned";
		switch (type) {
		case ChurnType.eNonChurning:
			name = "non_churned";
			break;
		default:
			name = "churned";
			break;
		}
		return name;
	}

	/// <summary>
	/// Renames attribution keys to their report names, for example campaign to afAttrCampaign and
	/// media_source to acquisitionChannel. A key not listed is returned unchanged, so a null key
	/// returns null.
	/// </summary>
	string DeepLinkAttributeKeyMap (string pair_key)
	{
		string attributionParm = pair_key;
		switch (pair_key)
		{
			case "af_status":
				attributionParm = "afAttrStatus";
				break;
			case "media_source":
				attributionParm = "acquisitionChannel";
				break;
			case "af_message":
				attributionParm = "afAttrMessage";
				break;
			case "campaign":
				attributionParm = "afAttrCampaign";
				break;
			case "clickid":
				attributionParm = "afAttrClickID";
				break;
			case "af_siteid":
				attributionParm = "afAttrSiteID";
				break;
			case "install_time":
				attributionParm = "afAttrInstallTime";
				break;
			case "campaign_id":
				attributionParm = "afAttrCampaignID";
				break;
			case "ad_id":
				attributionParm = "afAttrAdID";
				break;
			case "adgroup_id":
				attributionParm = "afAttrAdgroupID";
				break;
			case "adgroup":
				attributionParm = "afAttrAdgroupName";
				break;
			case "adset_id":
				attributionParm = "afAttrAdsetID";
				break;
			case "adset":
				attributionParm = "afAttrAdsetName";
				break;
			case "agency":
				attributionParm = "afAttrAgency";
				break;
			case "click_time":
				attributionParm = "afAttrClickTime";
				break;
			case "is_fb":
				attributionParm = "afAttrIsFacebook";
				break;
		}
		return attributionParm;
	}

	/// <summary>
	/// Gets the name of the robinhood churn type.
	/// </summary>
	/// <returns>The robinhood churn type name.</returns>
	string GetRobinhoodChurnTypeName ()
	{
		// Four ChurnType values have names here; any other value, including eNonChurning, keeps
		// non_churn. These labels end in churn, unlike GetChurnType's churned and non_churned,
		// except for eChurned.
		string rrName = "non_churn";
		switch (RYRobinHoodEventManager.SharedInstance ().GetRobinhoodChurnType ()) {
		case ChurnType.eLowChurning:
			rrName = "low_churn";
			break;

		case ChurnType.eModerateChurning:
			rrName = "moderate_churn";
			break;

		case ChurnType.eHighChurning:
			rrName = "high_churn";
			break;

		case ChurnType.eChurned:
			rrName = "churned";
			break;
		}
		return rrName;
	}

	#endregion
}
