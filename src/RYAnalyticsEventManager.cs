/*
 * Turns game actions into analytics calls. A caller invokes one event method on the shared
 * instance. That method reads progress from RYUserConfigManager, RYGamePlayer and other managers,
 * formats names through LevelName, Snake and BoosterName, and calls the matching method on some of
 * the five senders; which senders get it differs from event to event. State kept in PlayerPrefs
 * lasts across restarts, while the fields of the single instance last only for the session. The
 * level events need an order: LevelBeginEvent clears the booster flag, BoosterSinks sets it, and
 * LevelOverEvents and LevelCompleteOnceEvent read it.
 */
using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using ZaldaLia.ClanSystem;

/// <summary>
/// The one place the game reports its analytics events: each event method builds the parameters
/// the senders expect from what the caller passes and the player's progress (level names are
/// "Level_NNN", days since install "NNN") and hands them to the game's senders (deltaDNA,
/// Localytics, AppsFlyer, Singular through RYApsalarEventsManager, and RensaVo's learning data
/// through RYRobinHoodEventManager). It also keeps the launch state the first scene reads
/// ("Analytics_FirstLaunch": 0 never launched, 2 intro cut-scene due, 3 cut-scene seen and the
/// after-splash event due, 1 done; "Analytics_FirstLaunchDate", which the senders read), the
/// config download state the progress screen shows, and the player's status values that the
/// server requests carry.
/// </summary>
public class RYAnalyticsEventManager
{
    /// <summary>
    /// The single instance, created on first use by SharedInstance and kept for the rest of the
    /// session.
    /// </summary>
    private static RYAnalyticsEventManager mGlobalRef;

    public static RYAnalyticsEventManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAnalyticsEventManager();
            // The install date is written only when the key is absent, so it keeps the first
            // launch's time from then on. It is stored as the DateTime.ToBinary value in text,
            // which InstallDays reads back.
            if (!PlayerPrefs.HasKey("Analytics_FirstLaunchDate"))
                PlayerPrefs.SetString("Analytics_FirstLaunchDate", DateTime.Now.ToBinary().ToString());
        }
        return mGlobalRef;
    }

    #region STATE
    // Config download state, shown by the progress screen.
    public bool isFingerPrintDownloaded;
    /// <summary>
    /// These download flags and counts are only stored here for the progress screen to read;
    /// nothing in this class sets or reads them.
    /// </summary>
    public bool isVersionUpgradeServerEnabled;
    public bool isVersionUpgradeLocalEnabled;
    public bool isFreeOffers;
    public int totalFilesDownloaded;
    /// <summary>
    /// Reads "None" until a download records file names.
    /// </summary>
    public string filesDownloadedNames = "None";

    /// <summary>Set when the chef team changed before the level; reported with the level's end.</summary>
    public bool m_isChefTeamChanged;
    /// <summary>The daily login day last completed, 0 before any.</summary>
    public int LatestDayProcessed { get; private set; }
    /// <summary>Days completed over all daily login cycles before the last one; divided by 7 it is the bonus series.</summary>
    public int BonusSeriesMultiplierProcessed { get; private set; }

    /// <summary>
    /// Whether a booster was spent in the level being played. LevelBeginEvent clears it and
    /// BoosterSinks sets it. The end events read it through BoosterUsageStatus and do not clear it,
    /// so a level must begin before its result is reported.
    /// </summary>
    private bool mBoosterUsedInLevel;
    #endregion

    #region HELPERS
    /// <summary>
    /// Each sender property fetches that sender's shared instance on every use rather than caching
    /// it.
    /// </summary>
    static RYdeltaDNAManager DeltaDNA { get { return RYdeltaDNAManager.SharedInstance(); } }
    static RYLocalyticsManager Localytics { get { return RYLocalyticsManager.SharedInstance(); } }
    static RYAppsFlyerManager AppsFlyer { get { return RYAppsFlyerManager.SharedInstance(); } }
    static RYApsalarEventsManager Singular { get { return RYApsalarEventsManager.SharedInstance(); } }
    static RYRobinHoodEventManager RobinHood { get { return RYRobinHoodEventManager.SharedInstance(); } }

    /// <summary>
    /// "D3" pads to at least three digits: level 7 gives "Level_007", and level 1234 gives
    /// "Level_1234" with no cut.
    /// </summary>
    static string LevelName(int inLevel) { return "Level_" + inLevel.ToString("D3"); }
    /// <summary>The next level to play.</summary>
    static string NextLevelName { get { return LevelName(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1); } }
    /// <summary>
    /// The level in play, unlike NextLevelName, which is the player's map progress.
    /// </summary>
    static string PlayedLevelName { get { return LevelName(RYGamePlayer.SharedInstance().CURRENT_LEVEL); } }
    /// <summary>
    /// The attempt being played is the failed count plus one, so a level failed twice reports
    /// attempt 3.
    /// </summary>
    static int Attempt(int inLevel) { return RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(inLevel) + 1; }

    /// <summary>Whole days since the first launch.</summary>
    internal static int InstallDays()
    {
        // If the key is missing, the fallback is the current time, which gives 0 days.
        DateTime installed = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate", DateTime.Now.ToBinary().ToString())));
        // TimeSpan.Days keeps only whole days, so 1 day and 23 hours since install gives 1.
        return DateTime.Now.Subtract(installed).Days;
    }

    /// <summary>
    /// Three-digit text, so 5 days gives "005" and 120 days gives "120".
    /// </summary>
    static string DaysSinceInstall() { return InstallDays().ToString("D3"); }

    static string CurrentScreen()
    {
        RYUserInterfaceManager ui = RYUserInterfaceManager.SharedInstance();
        // Reports "none" when there is no UI manager or no screen is open; otherwise it reports
        // the name of the current screen's UI_STATE value.
        return ui != null && ui.CURRENT_UI != null ? ui.CURRENT_UI.UI_STATE.ToString() : "none";
    }

    /// <summary>An enum value as an analytics name: eLowSkilledPlayer is "low_skilled_player".</summary>
    static string Snake(Enum inValue) { return RYConfigManager.KeyOf(inValue); }

    /// <summary>
    /// The four main boosters have fixed analytics names; any other item falls back to its Snake
    /// name.
    /// </summary>
    static string BoosterName(VirtualPurchaseItems inItem)
    {
        switch (inItem)
        {
            case VirtualPurchaseItems.eSmasher: return "spatula";
            case VirtualPurchaseItems.eColorBomb: return "color_bomb";
            case VirtualPurchaseItems.eSwapper: return "swapper";
            case VirtualPurchaseItems.eMagicWand: return "magic_wand";
        }
        return Snake(inItem);
    }

    /// <summary>The boosters RensaVo's currency tracking knows.</summary>
    static void TrackBooster(VirtualPurchaseItems inItem, RobinhoodSinksSorces inActivity, int inCount)
    {
        // Only these four boosters map to a tracked currency. Any other item returns without
        // sending, so BoosterSources and BoosterSinks still report it to the other senders.
        // eSmasher is tracked as ePicker.
        RobinhoodCurrencyType type;
        switch (inItem)
        {
            case VirtualPurchaseItems.eSmasher: type = RobinhoodCurrencyType.ePicker; break;
            case VirtualPurchaseItems.eColorBomb: type = RobinhoodCurrencyType.eColorBomb; break;
            case VirtualPurchaseItems.eSwapper: type = RobinhoodCurrencyType.eSwaper; break;
            case VirtualPurchaseItems.eMagicWand: type = RobinhoodCurrencyType.eMagicWand; break;
            default: return;
        }
        RobinHood.SinksSorcesEvent(type, inActivity, inCount);
    }

    /// <summary>
    /// Text sent with the level end and level complete events, set from the per-level booster flag.
    /// </summary>
    string BoosterUsageStatus { get { return mBoosterUsedInLevel ? "booster_used" : "no_booster_used"; } }
    /// <summary>
    /// True when the easy-levels campaign id is anything but 0.
    /// </summary>
    static bool EasyLevelByRobinHood { get { return RYRobinHoodConfigManager.SharedInstance().getCampaignId(RobinHoodConfigType.eEasyLevels) != 0; } }
    /// <summary>
    /// Built from the journal's current day and completed task count, e.g. day 4 with 2 tasks done
    /// gives "journal_day_4_tasks_2".
    /// </summary>
    static string JournalTask { get { return "journal_day_" + RYJournalManager.SharedInstance().JOURNAL_DAY + "_tasks_" + RYJournalManager.SharedInstance().getCompletedTaskCount(); } }
    #endregion

    #region LAUNCH_AND_SESSION
    /// <summary>Reports the first launch before and after the splash once per install.</summary>
    public void SplashLoadingOnce(bool inIsDoneLoading)
    {
        // Expected order: the call with false at state 0 moves it to 2, InitialCutSceneVideoStatus
        // moves it to 3, and the call with true at state 3 moves it to 1.
        int state = PlayerPrefs.GetInt("Analytics_FirstLaunch", 0);
        // The before-splash call acts only at state 0 and the after-splash call only at state 3. A
        // repeated call, or one out of order, returns without sending anything.
        if (inIsDoneLoading ? state != 3 : state != 0)
            return;
        // The state is saved before the senders are called, so a relaunch does not report the same
        // step again.
        PlayerPrefs.SetInt("Analytics_FirstLaunch", inIsDoneLoading ? 1 : 2);
        DeltaDNA.SplashLoadingOnce(inIsDoneLoading);
        Localytics.SplashLoadingOnce(inIsDoneLoading);
        AppsFlyer.SplashLoadingOnce(inIsDoneLoading);
    }

    /// <summary>2: the intro cut-scene played to its end; 3: it was skipped.</summary>
    public void InitialCutSceneVideoStatus(int inStatus)
    {
        // Moves the launch state to 3 whatever it held, which lets the after-splash report of
        // SplashLoadingOnce run.
        PlayerPrefs.SetInt("Analytics_FirstLaunch", 3);
        // Status 2 becomes "completed" and 3 becomes "skipped"; any other number is sent as its
        // digits, e.g. 5 becomes "5".
        string status = inStatus == 2 ? "completed" : inStatus == 3 ? "skipped" : inStatus.ToString();
        DeltaDNA.InitialCutSceneVideoStatus(status);
        Localytics.InitialCutSceneVideoStatus(status);
    }

    public void TriggerSessionstartEvent()
    {
        string days = DaysSinceInstall();
        DeltaDNA.TriggerSessionStartEvent(days);
        Localytics.TriggerSessionStartEvent(days);
        AppsFlyer.TriggerSessionStartEvent(days);
        // Singular gets the session start without the install days the other senders get.
        Singular.TriggerSessionStartEvent();
    }

    public void TriggerLaunchByNotification(int inId)
    {
        DeltaDNA.TriggerLaunchByNotification(inId);
        Localytics.TriggerLaunchByNotification(inId);
        AppsFlyer.TriggerLaunchByNotification(inId);
        Singular.TriggerLaunchByNotification(inId);
    }

    public void OnApplicationQuitEventCall()
    {
        // The three values are read once and shared by all four senders.
        string screen = CurrentScreen(), level = NextLevelName, days = DaysSinceInstall();
        DeltaDNA.LastScreenBeforQuit(screen, level, days);
        Localytics.LastScreenBeforQuit(screen, level, days);
        AppsFlyer.LastScreenBeforQuit(screen, level, days);
        Singular.LastScreenBeforQuit(screen, level, days);
    }

    /// <summary>
    /// Once the game is online: hands the deltaDNA id to the game server (counting the attempts)
    /// and to the attribution SDK, until the server took it.
    /// </summary>
    public void SetAttributionDataWhenOnline()
    {
        string ddnaId = DeltaDNA.GetDDNAUserID();
        // Nothing is counted or sent while deltaDNA has no id yet, or once the server has
        // confirmed receipt.
        if (string.IsNullOrEmpty(ddnaId) || PlayerPrefs.GetInt("Analytics_DDNAIdSent", 0) == 1)
            return;
        // The attempt counter goes up before the request, so the first request carries 1. A failed
        // response leaves the sent flag unset, and the next call tries again with 2.
        int attempt = PlayerPrefs.GetInt("Analytics_DDNAIdAttempts", 0) + 1;
        PlayerPrefs.SetInt("Analytics_DDNAIdAttempts", attempt);
        RYServerInterface.SharedInstance().SendDDNAIDtoServer(ddnaId, attempt, response =>
        {
            if (response.m_status == eResponseStatus.Success)
            {
                // Only a successful server response marks the id as sent and passes it on to the
                // attribution sender.
                PlayerPrefs.SetInt("Analytics_DDNAIdSent", 1);
                Singular.SendAttributionData(ddnaId);
            }
        });
    }

    public void SetCustomDimenstionConfig(int inConfig)
    {
        // Only Localytics receives the config number; Singular's call takes no argument here.
        Localytics.SetCustomDimenstionConfig(inConfig);
        Singular.SetABTestConfig();
    }
    #endregion

    #region PLAYER_STATUS
    /// <summary>"non_whale", or the spend band above 10 ("Whales_10to20" ... "Whales_Above300").</summary>
    public string GetWhaleStatus()
    {
        float spent = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
        // Spend up to and including 10 counts as non-whale.
        if (spent <= 10f)
            return "non_whale";
        long[] bands = { 20, 50, 100, 200, 300 };
        long low = 10;
        foreach (long high in bands)
        {
            // The spend is cut to a whole number before each band check: 10.5 becomes 10, which
            // fits 20 and gives "Whales_10to20". 45.7 fails 20, so low becomes 20, then fits 50
            // and gives "Whales_20to50". 300.9 gives "Whales_200to300".
            if ((long)spent <= high)
                return "Whales_" + low + "to" + high;
            low = high;
        }
        return "Whales_Above300";
    }

    public string GetConversionStatus()
    {
        return RYUserConfigManager.SharedInstance().GetIAPCount() > 0 ? "converted" : "non_converted";
    }

    /// <summary>The A/B test config the player is in, "Config_NNN", or "NotSet".</summary>
    public string GetConfigValue()
    {
        int config = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        // Any config of 0 or more is padded to three digits, e.g. 7 gives "Config_007" and 0 gives
        // "Config_000"; only a negative config gives "NotSet".
        return config > -1 ? "Config_" + config.ToString("D3") : "NotSet";
    }

    /// <summary>The last pack bought, "none" before any.</summary>
    public string GetPackPurchased()
    {
        return PlayerPrefs.GetString("Analytics_PackPurchased", "none");
    }

    public string GetEventType()
    {
        return RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN ? "special_event" : "normal_gameplay";
    }

    public string GetUserSkillLevel(PlayerSkillLevel inValue) { return Snake(inValue); }
    public string GetUserAddictionType(AddictionType inValue) { return Snake(inValue); }
    public string GetUserChurningType(ChurnType inValue) { return Snake(inValue); }
    public string GetUserSpendingType(SpendingType inValue) { return Snake(inValue); }
    public string GetUserBoosterAccumulatorType(BoosterAccumulatorType inValue) { return Snake(inValue); }
    public string GetUserDDAFactor(DDAFactors inValue) { return Snake(inValue); }

    /// <summary>The name ad interactions are counted under, e.g. "rewarded_video_spin_wheel".</summary>
    public string GetAdTypeName(AdsDisplayArea inArea, AdsType inType)
    {
        return Snake(inType) + "_" + Snake(inArea);
    }
    #endregion

    #region LEVEL
    public void LevelBeginEvent()
    {
        int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        string levelName = LevelName(level);
        int attempt = Attempt(level);
        // Starts each level with no booster used; the end events read this flag.
        mBoosterUsedInLevel = false;
        DeltaDNA.LevelBeginEvent(levelName, attempt);
        Localytics.LevelBeginEvent(levelName, attempt.ToString());
        AppsFlyer.LevelBeginEvent(levelName);
        Singular.LevelBeginEvent(levelName);
        // The learning-data sender gets a fixed "level_begin" event, counted once per level start.
        RobinHood.GameLearningEvent("level_begin", RobinHoodGameActivityType.eCoreLoop, 1);
    }

    public void LevelOverEvents(int inLevel, bool won, string inReason, bool inIsNearMiss)
    {
        string levelName = LevelName(inLevel), days = DaysSinceInstall();
        string nearMiss = inIsNearMiss ? "near_miss" : "no_near_miss";
        // Uses the failed count as it stands when called, so whether this attempt is already
        // counted depends on when the caller records the failure.
        int attempt = Attempt(inLevel);
        DeltaDNA.LevelOverEvent(m_isChefTeamChanged, inLevel, levelName, won, days, inReason, nearMiss, BoosterUsageStatus, attempt);
        Localytics.LevelOverLocalyticsEvents(levelName, won, days, inReason, nearMiss, BoosterUsageStatus, attempt.ToString());
        AppsFlyer.LevelOver(levelName, won, inReason, days, nearMiss, BoosterUsageStatus);
        Singular.LevelOverApsalarEvents(inLevel, won, inReason);
        // Cleared after reporting, so a team change is reported with only one level's end.
        m_isChefTeamChanged = false;
    }

    /// <summary>The first completion of the level just played.</summary>
    public void LevelCompleteOnceEvent(long inScore)
    {
        int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        string levelName = LevelName(level), days = DaysSinceInstall(), journal = JournalTask;
        int attempt = Attempt(level);
        bool easy = EasyLevelByRobinHood, movesBought = RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0;
        // The expected attempt is the level's configured maximum attempts plus one, sent only to
        // deltaDNA next to the actual attempt.
        int expectedAttempt = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(level, true) + 1;
        DeltaDNA.LevelCompleteEvent(levelName, attempt, days, easy, BoosterUsageStatus, expectedAttempt, inScore, movesBought, journal);
        Localytics.LevelCompleteEvent(levelName, days, attempt.ToString(), easy, BoosterUsageStatus, inScore.ToString(), movesBought, journal);
        AppsFlyer.LevelCompleted(levelName, attempt, days, BoosterUsageStatus, journal);
    }

    public void OutOfMoves(int inLevel) { Singular.OutOfMoves(inLevel); }
    public void OutOfStars() { Singular.OutOfStars(); }
    public void OutOfGoldBars() { Singular.OutOfGoldBars(); }

    public void PlusFiveMovesPurchased(int inCount)
    {
        int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        Singular.PlusFiveMovesPurchased(inCount);
        // Names the level in play, not NextLevelName, and sends its attempt number with the count
        // of moves bought.
        DeltaDNA.ExtraMovesPurchased(LevelName(level), inCount, Attempt(level));
        Localytics.ExtraMovesPurchased(LevelName(level), inCount.ToString(), Attempt(level).ToString());
    }

    public void SkipLevel(int inLevel, string inFrom)
    {
        int attempt = Attempt(inLevel);
        DeltaDNA.SkipLevel(LevelName(inLevel), inFrom, attempt);
        Localytics.SkipLevel(LevelName(inLevel), inFrom, attempt.ToString());
        AppsFlyer.SkipLevel(LevelName(inLevel), inFrom, attempt.ToString());
    }

    public void SpecialEventLevelRestart(int inLevel, int inStage, int inTryCount)
    {
        DeltaDNA.SpecialEventLevelRestart(LevelName(inLevel), inStage.ToString(), inTryCount);
        Localytics.SpecialEventLevelRestart(LevelName(inLevel), inStage.ToString(), inTryCount.ToString());
    }

    public void CutSceneEvent(string inStatus)
    {
        DeltaDNA.CutSceneEvent(PlayedLevelName, inStatus);
        Localytics.CutSceneEvent(PlayedLevelName, inStatus);
        AppsFlyer.CutSceneEvent(PlayedLevelName, inStatus);
    }

    public void TutorialEvent(string inTutorialId, string inDescription)
    {
        DeltaDNA.TutorialEvent(inDescription);
        Localytics.TutorialEvent(inDescription);
        Singular.TutorialEvents(inDescription);
    }

    public void PlayClickOnTeamSelection(int inLevel) { Singular.PlayClickOnTeamSelection(inLevel); }
    #endregion

    #region CURRENCY_AND_BOOSTERS
    public void GoldSourceByLevel(int inAmount, string inType)
    {
        // Currency and booster events tie themselves to the next level on the map, not to a level
        // in play.
        string level = NextLevelName;
        DeltaDNA.GoldSourceByLevel(inAmount, inType, level);
        Localytics.GoldSourceByLevel(inAmount, inType, level);
        AppsFlyer.GoldSourceByLevel(inType, level);
        Singular.GoldSourceByLevel(inType, level);
        // The learning-data sender gets the amount as a source; GoldSinkByLevel sends it as a
        // sink.
        RobinHood.SinksSorcesEvent(RobinhoodCurrencyType.eGold, RobinhoodSinksSorces.eSource, inAmount);
    }

    public void GoldSinkByLevel(int inAmount, string inType)
    {
        string level = NextLevelName;
        DeltaDNA.GoldSinkByLevel(inAmount, inType, level);
        Localytics.GoldSinkByLevel(inAmount, inType, level);
        AppsFlyer.GoldSinkByLevel(inType, level);
        Singular.GoldSinkByLevel(inType, level);
        RobinHood.SinksSorcesEvent(RobinhoodCurrencyType.eGold, RobinhoodSinksSorces.eSinks, inAmount);
    }

    /// <summary>
    /// Unlike the other currency events, the caller supplies the level name here.
    /// </summary>
    public void StarsSourceByLevel(int inAmount, string inType, string inLevelName)
    {
        DeltaDNA.StarsSourceByLevel(inAmount, inType, inLevelName);
        Localytics.StarsSourceByLevel(inAmount, inType, inLevelName);
        AppsFlyer.StarsSourceByLevel(inType, inLevelName);
        Singular.StarsSourceByLevel(inType, inLevelName);
        RobinHood.SinksSorcesEvent(RobinhoodCurrencyType.eStars, RobinhoodSinksSorces.eSource, inAmount);
    }

    public void StarsSinkByLevel(long inAmount, string inType)
    {
        string level = NextLevelName;
        DeltaDNA.StarsSinkByLevel(inAmount, inType, level);
        Localytics.StarsSinkByLevel(inAmount, inType, level);
        AppsFlyer.StarsSinkByLevel(inType, level);
        Singular.StarsSinkByLevel(inType, level);
        RobinHood.SinksSorcesEvent(RobinhoodCurrencyType.eStars, RobinhoodSinksSorces.eSinks, inAmount);
    }

    public void LivesSourceByLevel(int inAmount, string inFrom)
    {
        DeltaDNA.LivesSourceByLevel(inAmount, NextLevelName, inFrom);
        Localytics.LivesSourceByLevel(inAmount, NextLevelName, inFrom);
    }

    public void BoosterSources(string inFrom, Dictionary<VirtualPurchaseItems, int> inBoosters)
    {
        // A null dictionary sends nothing. An empty one sends nothing as well, since the loop has
        // no entries.
        if (inBoosters == null)
            return;
        string level = NextLevelName;
        foreach (KeyValuePair<VirtualPurchaseItems, int> booster in inBoosters)
        {
            // Each booster kind is reported as its own event carrying its count, e.g. 2 swappers
            // and 1 color bomb give two events.
            DeltaDNA.BoosterSources(level, inFrom, BoosterName(booster.Key), booster.Value);
            Localytics.BoosterSources(level, inFrom, BoosterName(booster.Key), booster.Value);
            TrackBooster(booster.Key, RobinhoodSinksSorces.eSource, booster.Value);
        }
    }

    /// <summary>A booster used in the level being played.</summary>
    public void BoosterSinks(int inLevel, VirtualPurchaseItems inBooster)
    {
        // Marks the current level as booster-assisted for its end and complete events.
        mBoosterUsedInLevel = true;
        DeltaDNA.BoosterSinks(LevelName(inLevel), BoosterName(inBooster));
        Localytics.BoosterSinks(LevelName(inLevel), BoosterName(inBooster));
        TrackBooster(inBooster, RobinhoodSinksSorces.eSinks, 1);
    }
    #endregion

    #region PURCHASES
    /// <summary>A pack bought: inProductId from the store, inGold and inStars the currency it gave.</summary>
    public void OfferPackPurchaseDoneEvents(string inPack, string inProductId, float inPrice, int inGold, int inStars)
    {
        // Saved before reporting, so GetPackPurchased returns this pack from now on.
        PlayerPrefs.SetString("Analytics_PackPurchased", inPack);
        // Marks the purchase as first when the IAP count is at most 1, so the count is read as
        // already including this purchase.
        string firstIAP = RYUserConfigManager.SharedInstance().GetIAPCount() <= 1 ? "yes" : "no";
        // Gold wins over stars: a pack giving 100 gold bars and 50 stars is "goldbars". A pack
        // giving neither is "pack".
        string type = inGold > 0 ? "goldbars" : inStars > 0 ? "stars" : "pack";
        string payer = RYUserConfigManager.SharedInstance().GetPayerStatus(), days = DaysSinceInstall(), screen = CurrentScreen();
        bool easy = EasyLevelByRobinHood;
        // deltaDNA gets the total currency as one amount, e.g. 100 gold and 50 stars give 150.
        DeltaDNA.InAppPurchased(firstIAP, inProductId, inPack, inPrice, days, inGold + inStars, type, inPack, payer, easy, screen);
        Localytics.InAppPurchased(firstIAP, inProductId, inPack, inPrice, days, payer, easy, screen);
        AppsFlyer.InAppPurchased(payer, inPack, NextLevelName, days, inPrice, inProductId, type, screen);
        Singular.OfferPackPurchaseDoneEvents(inPack, inGold > 0, inStars > 0, inPrice);
    }

    public void PurchaseEvent(bool inIsSuccess, string inPack, string inStoreId, string inMessage)
    {
        string status = inIsSuccess ? "success" : "failed";
        // A null message is sent as an empty string to each of the three senders.
        DeltaDNA.PurchaseEvent(NextLevelName, status, inPack, inStoreId, inMessage ?? string.Empty);
        Localytics.PurchaseEvent(NextLevelName, status, inPack, inStoreId, inMessage ?? string.Empty);
        Singular.PurchaseEvent(NextLevelName, status, inPack, inStoreId, inMessage ?? string.Empty);
        // Only a successful purchase reaches the learning-data sender, named by the pack.
        if (inIsSuccess)
            RobinHood.GameLearningEvent(inPack, RobinHoodGameActivityType.ePayer, 1);
    }

    public void SubscriptionEvents(Analytics_Subscription inEvent, string inPack)
    {
        DeltaDNA.SubscriptionEvents(Snake(inEvent), inPack, NextLevelName);
        Localytics.SubscriptionEvents(Snake(inEvent), inPack, NextLevelName);
    }

    public void ChefUnlockedBySubscription(ChefType inChef, string inPack)
    {
        // The chef goes out as its enum number in text, not as a name.
        DeltaDNA.ChefUnlockedBySubscription(((int)inChef).ToString(), inPack, NextLevelName);
        Localytics.ChefUnlockedBySubscription(((int)inChef).ToString(), inPack, NextLevelName);
    }

    public void PayGateEventsUnlock(int inLevel, bool inIsPaid = false)
    {
        // The status is "paid" when the gate was bought open, else "conditions_met".
        string status = inIsPaid ? "paid" : "conditions_met";
        DeltaDNA.PayGateEventsUnlock(LevelName(inLevel), status);
        Localytics.PayGateEventsUnlock(LevelName(inLevel), status);
    }

    public void PayGateEventsConditionCheck(Dictionary<string, bool> inConditions, int inLevel)
    {
        DeltaDNA.PayGateEventsConditionCheck(inConditions, LevelName(inLevel));
        Localytics.PayGateEventsConditionCheck(inConditions, LevelName(inLevel));
        List<string> attributes = new List<string>();
        foreach (KeyValuePair<string, bool> condition in inConditions)
            attributes.Add(condition.Key + "_" + (condition.Value ? "met" : "not_met"));
        Singular.PayGateEvents(attributes, inLevel);
    }
    #endregion

    #region CHEFS
    public void ChefUnlocked(int inChefId, string inFrom)
    {
        DeltaDNA.ChefUnlocked(inChefId, inFrom, NextLevelName);
    }

    public void ChefUpgraded(string inChefName, int inEvolveLevel, int inUpgradeLevel, bool inIsInGame = false)
    {
        // Builds one key per upgrade, e.g. an in-game upgrade of "baker" to evolve 2, upgrade 3
        // gives "ingame_baker_evolve_2_upgrade_3".
        string key = (inIsInGame ? "ingame_" : string.Empty) + inChefName + "_evolve_" + inEvolveLevel + "_upgrade_" + inUpgradeLevel;
        DeltaDNA.ChefUpgraded(key, NextLevelName);
        Localytics.ChefUpgraded(key, NextLevelName);
        Singular.ChefUpgraded(key, NextLevelName);
    }

    public void ChefInfoClicked(ChefType inChef) { Singular.ChefInfoClicked(inChef); }

    public void ComicStripEvents(string inStatus)
    {
        DeltaDNA.ComicStripClickCount(inStatus);
        Localytics.ComicStripClickCount(inStatus);
        AppsFlyer.ComicStripClickCount(inStatus);
    }
    #endregion

    #region SOCIAL
    public void FacebookLogin()
    {
        DeltaDNA.FacebookLogin(NextLevelName);
        Localytics.FacebookLogin(NextLevelName);
        AppsFlyer.FacebookLogin(NextLevelName);
        Singular.FacebookLogin(NextLevelName);
    }

    public void FacebookShare(string inLocation)
    {
        DeltaDNA.FacebookShare(NextLevelName, inLocation);
        Localytics.FacebookShare(inLocation, NextLevelName);
        AppsFlyer.FacebookShare(inLocation, NextLevelName);
        Singular.FacebookShare(inLocation, NextLevelName);
        RobinHood.GameLearningEvent(inLocation, RobinHoodGameActivityType.eSocial, 1);
    }

    public void FacebookInvite()
    {
        DeltaDNA.FacebookInvite(NextLevelName);
        Localytics.FacebookInvite(NextLevelName);
        AppsFlyer.FacebookInvite(NextLevelName);
        Singular.FacebookInvite(NextLevelName);
        RobinHood.GameLearningEvent("facebook_invite", RobinHoodGameActivityType.eSocial, 1);
    }

    public void FacebookGiftSent()
    {
        DeltaDNA.FacebookGiftSent(NextLevelName);
        Localytics.FacebookGiftSent(NextLevelName);
        AppsFlyer.FacebookGiftSent(NextLevelName);
        Singular.FacebookGiftSent(NextLevelName);
        RobinHood.GameLearningEvent("facebook_gift", RobinHoodGameActivityType.eSocial, 1);
    }

    public void JoinCrew(int inCrewStrength) { DeltaDNA.JoinCrew(inCrewStrength); }
    public void LeaveCrew(ClanInfoAdvanced inClan, string inPlayerId) { DeltaDNA.LeaveCrew(inClan, inPlayerId); }

    public void AnnoucementsSocialClick(string inName) { DeltaDNA.AnnoucementsSocialClick(inName); }

    public void RateSuccess()
    {
        DeltaDNA.RateUSEvents(NextLevelName);
        // Singular and AppsFlyer get the fixed name "rate_us_success"; deltaDNA gets only the
        // level.
        Singular.RateUSEvents("rate_us_success", NextLevelName);
        AppsFlyer.RateUSEvents("rate_us_success", NextLevelName);
    }
    #endregion

    #region TOURNAMENTS
    public void InterTournamentUpdateScore(long inScore) { DeltaDNA.InterTournamentUpdateScore(inScore); }
    public void InterTournamentForClaimReward(AppleWatchRewardType inType, int inCount, int inCrewRank) { DeltaDNA.InterTournamentForClaimReward(inType, inCount, inCrewRank); }
    public void IntraTournamentForClaimReward(AppleWatchRewardType inType, int inCount, int inRank) { DeltaDNA.IntraTournamentForClaimReward(inType, inCount, inRank); }
    public void IndividualTournamentForClaimReward(AppleWatchRewardType inType, int inCount, int inRank, string inPlayerId) { DeltaDNA.IndividualTournamentForClaimReward(inType, inCount, inRank, inPlayerId); }
    public void BadgeChestScoreUpdate(int inCount, int inProgress, int inTarget) { DeltaDNA.BadgeChestScoreUpdate(inCount, inProgress, inTarget); }
    #endregion

    #region SCREENS
    public void ButtonTaps(string inButton) { Singular.ButtonTaps(inButton, NextLevelName); }

    public void Ads_Interaction(AdsType inType, AdsDisplayArea inArea)
    {
        // One combined ad name is built once and shared by all five senders, so every report of
        // the interaction uses the same name.
        string name = GetAdTypeName(inArea, inType);
        DeltaDNA.Ads_Interaction(name);
        Localytics.Ads_Interaction(name);
        AppsFlyer.Ads_Interaction(NextLevelName, name);
        Singular.Ads_Interaction(NextLevelName, name);
        RobinHood.GameLearningEvent(name, RobinHoodGameActivityType.eAdView, 1);
    }

    public void DailyLoginDayCompleted(int inDay, int inGold, int inCycle, DailyLoginDayCompleteType inType)
    {
        LatestDayProcessed = inDay;
        // Counts days across cycles: cycle 2, day 3 gives (2 - 1) * 7 + 3 - 1 = 9; cycle 1, day 1
        // gives 0.
        BonusSeriesMultiplierProcessed = (inCycle - 1) * 7 + inDay - 1;
        DeltaDNA.DailyLoginDayCompleted(NextLevelName, inDay, inGold, inCycle, inType);
    }

    public void LevelMapRewardClaimed(GiftType inGift, Dictionary<string, object> inRewards, Dictionary<VirtualPurchaseItems, int> inBoosters, bool inIsFromRobinhood)
    {
        DeltaDNA.RewardClaimed(Snake(inGift), NextLevelName, inRewards, inIsFromRobinhood);
        Localytics.RewardClaimed(Snake(inGift), NextLevelName, inRewards);
        AppsFlyer.RewardClaimed(Snake(inGift), NextLevelName, inRewards);
        // Boosters in the reward are also reported as booster sources from "level_map_gift". A
        // null boosters dictionary is skipped by BoosterSources.
        BoosterSources("level_map_gift", inBoosters);
    }

    public void NewWorldClosePress(string inWorld)
    {
        DeltaDNA.NewWorldClosePress(NextLevelName, inWorld);
        Localytics.NewWorldClosePress(NextLevelName, inWorld);
        AppsFlyer.NewWorldClosePress(NextLevelName, inWorld);
    }

    public void JournalDaysEvent(string inDay)
    {
        DeltaDNA.JournalButonClickCount(inDay);
        Localytics.JournalButonClickCount(inDay);
        AppsFlyer.JournalButonClickCount(inDay);
    }

    public void SpinWheelFunnelEvent(SpinWheelFunnelTap inTap, SpinWheelFunnelType inType)
    {
        // The funnel type comes first, then the tap, joined by an underscore into one event name.
        DeltaDNA.SpinWheelFunnelEvent(Snake(inType) + "_" + Snake(inTap));
    }

    public void SpinWheelreward(SpinRewards inReward, int inCount, bool inIsFromRobinhoodGift)
    {
        // A reward from the gift has "_robinhood_gift" added to its name so it is counted apart
        // from a normal spin.
        string name = Snake(inReward) + (inIsFromRobinhoodGift ? "_robinhood_gift" : string.Empty);
        DeltaDNA.SpinWheelreward(name, inCount);
        Localytics.SpinWheelreward(name, inCount);
        AppsFlyer.SpinWheelreward(NextLevelName, name, inCount);
    }

    public void SpinWheelComboCreditEvent(AnaltcsSpinWheelCreditType inType, Dictionary<string, object> inItems)
    {
        List<string> items = new List<string>();
        foreach (KeyValuePair<string, object> item in inItems)
            items.Add(item.Key + "_" + item.Value);
        string codes = string.Join("|", items.ToArray());
        DeltaDNA.SpinWheelComboCreditEvent(Snake(inType), codes);
        Localytics.SpinWheelComboCreditEvent(Snake(inType), codes);
        AppsFlyer.SpinWheelComboCreditEvent(NextLevelName, Snake(inType), codes);
    }

    public void PushNotifiactionCustomDialogue(bool inAccepted)
    {
        // The player's answer to the custom push dialogue is sent as "yes" or "no".
        string status = inAccepted ? "yes" : "no";
        DeltaDNA.PushNotificationCustomEvent(NextLevelName, status);
        Localytics.PushNotificationCustomEvent(NextLevelName, status);
        AppsFlyer.PushNotificationCustomEvent(NextLevelName, status);
    }

    /// <summary>inIsChanged: the player picked the language, else the one the game started in.</summary>
    public void SendCurrentLanguageSelected(bool inIsChanged)
    {
        // The language itself is not sent, only whether it was changed or kept from launch.
        DeltaDNA.SendCurrentLanguageSelected(inIsChanged ? "language_changed" : "language_at_launch");
    }

    public void AppleWatchPlay()
    {
        // The watch play reports only the next level on the map, to two senders.
        DeltaDNA.AppleWatchPlay(NextLevelName);
        Localytics.AppleWatchPlay(NextLevelName);
    }
    #endregion
}
