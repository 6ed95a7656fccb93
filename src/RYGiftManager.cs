/*
 * Runs two kinds of level-map gift box. One is a permanent gift per level, read from "level_gifts"
 * in the gift config. The other is a timed gift placed on a chosen level that counts down, hides,
 * waits a spawn delay and is then placed again. Claiming a box credits boosters, unlimited-life
 * minutes and hearts through other managers and reports one analytics event. Timer state lives in
 * PlayerPrefs, as seconds strings and tick strings, so it survives restarts. startGiftSystem must
 * run after "current_time_new" holds a server time (updateGiftTimes' callback stores it) before
 * updateTimedGiftBox does anything. The private mLocked flag starts true and is cleared by
 * startGiftSystem; together with the static mStartGiftSystem it gates those once-per-second
 * updates.
 */
using System ;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so the timer only advances when another script calls updateTimedGiftBox,
/// and all state beyond the two flags lives in PlayerPrefs.
/// </summary>
public class RYGiftManager
{
    /// <summary>
    /// Null until the first SharedInstance call; every later call returns this same object.
    /// </summary>
    private static RYGiftManager mGlobalRef = null ;
    
    // bool flag to lock and unlock call to update time.
    private bool mLocked = true ;

    // keys for json parsing for config
    private const string kKeyMinLevel                   =   "min_level";
    /// <summary>
    /// min_level and max_level are inclusive bounds of one gift_ranges entry: a level matches when
    /// min_level &lt;= level &lt;= max_level.
    /// </summary>
    private const string kKeyMaxLevel                   =   "max_level";
    private const string kKeyNextSpawnAttempts          =   "next_spawn_attempts";
    private const string kKeyGiftRanges                 =   "gift_ranges";
    private const string kKeyTimerGift                  =   "timer_gifts";
    private const string kKeyTimerGiftDuration          =   "duration";
    private const string kKeyNextSpawnTime              =   "next_spawn_time";
    
    // flag to only start the gift system timer once.
    private static bool mStartGiftSystem = false ;

    // singleton member method to return a static instance of the gift manager.
    public static RYGiftManager SharedInstance()
	{
        // Created lazily on first use; no setup is needed before calling members.
        if(mGlobalRef == null)
        {
            mGlobalRef = new RYGiftManager();
        }

        return mGlobalRef;
	}
    
    // method to get level map gift box contents, giftType parameter is used to neglect timedgift at level 1
    public Dictionary<string, object> getGiftBoxContents(Almevia.GiftType giftType, int inLevel)
    {
        Dictionary<string, object> retDict = null;
        // GiftType value 0 is the normal, permanent gift and any other value is treated as the
        // timed gift.
        if ((int)giftType != 0)
        {
            // getCurrentTimerGiftDetails does not read inLevel; it uses LAST_GIFT_LEVEL or the
            // Robin Hood content, so this returns the current timed box whatever level is passed.
            retDict = getCurrentTimerGiftDetails(inLevel);
        }
        else
        {
            retDict = getPermanentGiftBoxContentsForLevel(inLevel);
        }
    // Null when the level has no level_gifts entry or no timed range matches.
    return retDict;
    }
    
    // method to claim gift box content.
    public void claimGiftBoxContents(Almevia.GiftType giftType, int inLevel, Action<bool> callback)
    {
        bool claimed = false;
        // Read before claiming so the analytics event from claimTimedGiftBox can be flagged as a
        // Robin Hood gift.
        bool isRobinHoodGift = IsRobinHoodGift;
        // An already claimed gift credits nothing and the callback receives false.
        if (RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(giftType, inLevel))
        {
            if (callback != null)
            {
                callback(claimed);
            }
        }
        else
        {
            if ((int)giftType != 0)
            {
                // The claimed flag is stored only on success, so a null content lookup leaves the
                // level claimable; the callback runs in both outcomes.
                claimed = claimTimedGiftBox(inLevel, isRobinHoodGift);
                if (claimed)
                {
                    // Stored under eTimedGift for any non-zero giftType, matching the key that
                    // getGiftBoxesForLevel checks.
                    RYUserConfigManager.SharedInstance().setGiftClaimedForLevel(Almevia.GiftType.eTimedGift, inLevel);
                }
                if (callback != null)
                {
                    callback(claimed);
                }
            }
            else
            {
                // The normal path mirrors the timed one but marks eNormalGift.
                claimed = claimPermanentGiftBox(inLevel);
                if (claimed)
                {
                    RYUserConfigManager.SharedInstance().setGiftClaimedForLevel(Almevia.GiftType.eNormalGift, inLevel);
                }
                if (callback != null)
                {
                    callback(claimed);
                }
            }
        }
    }

    // method to claim a timed box, random gifts are picked up
    bool claimTimedGiftBox(int inLevel, bool isFromRobinhood)
    {
        // Held for the whole claim so an update tick arriving mid-claim does nothing; cleared at
        // the end whether or not content was found.
        mLocked = true ;
        bool retValue = false;

        /*
            Iterate through the json at the correct location, load the dictionary and add the values to user profile.  
        */
        Dictionary<string, object> analyticsDict = new Dictionary<string, object>();
        var giftBoxContent = getCurrentTimerGiftDetails(inLevel);
        if(giftBoxContent != null)
        {
            // "boosters" maps booster ids written as strings to counts, e.g. {"15": 2} adds 2 to
            // booster 15's stored count.
            Dictionary<string, object> dict = giftBoxContent["boosters"] as Dictionary<string, object> ;
            foreach(KeyValuePair<string, object> kvp in dict)
            {
                // Each key must parse as an integer; it is cast straight to VirtualPurchaseItems.
                Almevia.VirtualPurchaseItems key = (Almevia.VirtualPurchaseItems)System.Convert.ToInt32(kvp.Key);
                int value = System.Convert.ToInt32( kvp.Value );

                if(value > 0)
                {
                    // Only positive counts go to analytics, but every entry, including zero, is
                    // added to the stored count below.
                    analyticsDict.Add(kvp.Key, value);
                }

                int existing = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(key) ;
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(key, existing + value, true);
            }

            int unlimited_gameplay_min = 0;
            // The key must exist in the content or the indexer throws; a null value converts to 0
            // and is skipped.
            unlimited_gameplay_min = System.Convert.ToInt32( giftBoxContent["unlimited_gameplay_min"] );
            if ( unlimited_gameplay_min > 0 )
            {
                // Reported under "28", which GetAnalyticsStringForBooster maps to
                // "unlimited_lives".
                analyticsDict.Add("28", unlimited_gameplay_min);
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(unlimited_gameplay_min, false, 0);
            }

            int heartCount = 0;
            heartCount = System.Convert.ToInt32( giftBoxContent["heart"] );
            if ( heartCount > 0 )
            {
                // Hearts are credited as energy tagged with the level-map gift box source.
                RYEnergyController.SharedInstance().CreditEnergy(heartCount, Almevia.NewInboxItemSourceEnum.eLevelMapGiftBox) ;
            }
            

            /*
                reset the timer to user new values
            */

            GIFT_TIMER = new TimeSpan(0 , 0 , 1)  ;
            // With GIFT_TIMER at one second, the next visible tick counts it down to zero and the
            // tick after that hides the box and starts the spawn delay.
            retValue = true;
        }
        // Sent even when no content was found, in which case the dictionary is empty.
        claimAnalyticsEvent(analyticsDict, Almevia.GiftType.eTimedGift, isFromRobinhood);
        mLocked = false ;
        return retValue;
    }

    /// <summary>
    /// Credits the level_gifts entry for inLevel the same way claimTimedGiftBox credits timed
    /// content, but leaves mLocked and all timers alone and always reports the Robin Hood flag as
    /// false.
    /// </summary>
    bool claimPermanentGiftBox(int inLevel)
    {
        Dictionary<string, object> analyticsDict = new Dictionary<string, object>();
        bool retValue = false;

        var giftBoxContent = getPermanentGiftBoxContentsForLevel(inLevel);
        if(giftBoxContent != null)
        {
            Dictionary<string, object> dict = giftBoxContent["boosters"] as Dictionary<string, object> ;
            foreach(KeyValuePair<string, object> kvp in dict)
            {
                Almevia.VirtualPurchaseItems key = (Almevia.VirtualPurchaseItems)System.Convert.ToInt32(kvp.Key);
                int value = System.Convert.ToInt32( kvp.Value );

                if(value > 0)
                {
                    analyticsDict.Add(kvp.Key, value);
                }

                int existing = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(key) ;
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(key, existing + value, true);
            }

            int unlimited_gameplay_min = 0;
            unlimited_gameplay_min = System.Convert.ToInt32( giftBoxContent["unlimited_gameplay_min"] );
            if ( unlimited_gameplay_min > 0 )
            {
                analyticsDict.Add("28", unlimited_gameplay_min);
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(unlimited_gameplay_min, false, 0);
            }

            int heartCount = 0;
            heartCount = System.Convert.ToInt32( giftBoxContent["heart"] );
            if ( heartCount > 0 )
            {
                RYEnergyController.SharedInstance().CreditEnergy(heartCount, Almevia.NewInboxItemSourceEnum.eLevelMapGiftBox) ;
            }
            retValue = true;
        }
        claimAnalyticsEvent(analyticsDict, Almevia.GiftType.eNormalGift, false);
        return retValue;
        
    }

    /// <summary>
    /// Maps the numeric ids used as content keys to analytics names; an id without a case yields
    /// string.Empty.
    /// </summary>
    string GetAnalyticsStringForBooster(int boosterID)
    {
        string analyticsString = string.Empty;
        switch( boosterID )
        {
            case 17:
                analyticsString = "magic_wand";
                break;
            case 15:
                analyticsString = "color_bomb";
                break;
            case 16:
                analyticsString = "swapper";
                break;
            case 14:
                analyticsString = "spatula";
                break;
            case 28:
                analyticsString = "unlimited_lives";
                break;
        }
        return analyticsString;
    }
        
    /// <summary>
    /// Builds two views of one claim. The first maps a name to a count for every entry. The second
    /// is a typed dictionary for the three booster cases in the switch. Example: {"15": 2, "28":
    /// 30} gives {"color_bomb": 2, "unlimited_lives": 30} in the first.
    /// </summary>
    void claimAnalyticsEvent(Dictionary<string, object> det, Almevia.GiftType giftBoxClaimedType, bool isFromRobinhood)
    {
        Dictionary<string, object> levelMapReward = new Dictionary<string, object>();
        Dictionary<Almevia.VirtualPurchaseItems, int> analyticsDict = new Dictionary<Almevia.VirtualPurchaseItems, int>();
        foreach(KeyValuePair<string, object> kvp in det)
        {
            int key = Convert.ToInt32(kvp.Key);
            int value = Convert.ToInt32(kvp.Value);

            // An id with no case in the switch maps to an empty name. Two such ids in one claim
            // share that key, and the later value is kept.
            levelMapReward[GetAnalyticsStringForBooster(key)] = value;

            // Ids other than these three cases appear only in levelMapReward.
            switch((Almevia.VirtualPurchaseItems)key)
            {
                case Almevia.VirtualPurchaseItems.eColorBomb:
                {
                    analyticsDict.Add(Almevia.VirtualPurchaseItems.eColorBomb, value);
                    break;
                }
                case Almevia.VirtualPurchaseItems.eSmasher:
                {
                    analyticsDict.Add(Almevia.VirtualPurchaseItems.eSmasher, value);
                    break;
                }
                case Almevia.VirtualPurchaseItems.eSwapper:
                {
                    analyticsDict.Add(Almevia.VirtualPurchaseItems.eSwapper, value);
                    break;
                }
            }
        }
        RYAnalyticsEventManager.SharedInstance().LevelMapRewardClaimed(giftBoxClaimedType, levelMapReward, analyticsDict, isFromRobinhood);
    }

    // method to get gift content for permanent level map gift box at current level.
    Dictionary<string, object> getPermanentGiftBoxContentsForLevel(int inLevel)
    {
        // Never null; a missing or malformed config gives an empty list, so the loop simply finds
        // nothing.
        var giftContentForAllLevels = getPermanentGiftsForConfig() ;
        Dictionary<string, object> giftContentAtCurrentLevel = null ;

        /*
            load the giftcontents for each level for gift config and return the dictionary with values
                in the presentation layer.
        */
        for(int i = 0 ; i < giftContentForAllLevels.Count ; i ++)
        {
            // Each entry must be a dictionary with a "level_no" key, or the lookup throws.
            Dictionary<string, object> dict = giftContentForAllLevels[i] as Dictionary<string, object> ;
            int level = Convert.ToInt32( dict["level_no"] );

            // The loop keeps going after a match, so when two entries share a level_no the later
            // one is returned.
            if(level == inLevel)
            {
                giftContentAtCurrentLevel = dict ;
            }
        }

        // Null when no entry has level_no equal to inLevel.
        return giftContentAtCurrentLevel ;
    }

    // utility method to get list of gifts at each level from the gift config
    List<object> getPermanentGiftsForConfig ()
    {
        List<object> retObj = new List<object>();
        try{
            // A missing key throws and is caught; a value that is not a list gives null through
            // the cast. Both end as an empty list below.
            retObj = RYConfigManager.SharedInstance().GiftConfig["level_gifts"] as List<object> ;
        }
        catch{
            // no key found.
        }
    
        if(retObj == null){
            retObj = new List<object>();
        }
        return retObj ;
    }

    // to check if current gift type should be visibled or not
    public bool isLevelMapGiftEnabled(Almevia.GiftType type)
    {
        bool retValue = false ;
        try
        {
            // Type 0 reads "normalGiftEnabled" and any other type reads "timedGiftEnabled".
            if((int)type == 0)
            {
                retValue = (bool)RYConfigManager.SharedInstance().GiftConfig [ "normalGiftEnabled" ] ;
            }
            else
            {
                retValue = (bool)RYConfigManager.SharedInstance().GiftConfig [ "timedGiftEnabled" ] ;
            }
        }
        catch
        {
            // A missing key or a value that is not a bool makes the cast throw, which counts as
            // disabled.
            retValue = false ;
        }
        return retValue ;
    }

    // method to return wether a gift is enabled for a  level or not.
    public List<Almevia.GiftType> getGiftBoxesForLevel(int level) {

        List<Almevia.GiftType> retValue = new List<Almevia.GiftType>() ;
        // Gifts are only listed for levels past LevelProgress.Count, the count of completed
        // levels. Example: with 10 entries, level 11 and beyond qualify and level 10 returns an
        // empty list.
        if(level > RYUserConfigManager.SharedInstance().LevelProgress.Count)
        {
            var giftBoxAtLevel = getPermanentGiftBoxContentsForLevel(level) ;
            if(giftBoxAtLevel != null)
            {
                if(!RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(Almevia.GiftType.eNormalGift, level))
                {
                    if(isLevelMapGiftEnabled(Almevia.GiftType.eNormalGift))
                    {
                        // The normal gift is added first, so a level holding both lists
                        // eNormalGift at index 0; the level searches rely on this when they test
                        // giftTypes[0] == 0.
                        retValue.Add(Almevia.GiftType.eNormalGift);
                    }
                }
            }
            // The timed gift is listed only on the stored LAST_GIFT_LEVEL, while its countdown is
            // running and the box is not hidden.
            if(IsTimedGiftBoxIsAvailable() && LAST_GIFT_LEVEL == level && !HIDE_TIMER_GIFT_BOX)
            {
                if(!RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(Almevia.GiftType.eTimedGift, level))
                {
                    if(isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift))
                    {
                        retValue.Add(Almevia.GiftType.eTimedGift);
                    }
                }
            }
        }
        return retValue ;
    }

    // timer related methods and properties

    // property variable declarations
    public int LAST_GIFT_LEVEL {
        get{
            // -1 means no timed gift level has been chosen yet; updateTimedGiftBox picks one when
            // it reads -1.
            int retValue = PlayerPrefs.GetInt("last_timed_gift_level", -1) ;
            return retValue ;
        }
        set{
            PlayerPrefs.SetInt("last_timed_gift_level", value) ;
        }
    }

    public bool IsRobinHoodGift {
        get{
            // Stored as 0 or 1, and anything non-zero reads as true.
            int retValue = PlayerPrefs.GetInt("isrobinhoodgift" , 0);
            return retValue != 0 ;
        }
        set{
            int intValueToStore = 0;
            if(value){
                intValueToStore = 1 ;
            }
            PlayerPrefs.SetInt("isrobinhoodgift" , intValueToStore) ;
        }
    }

    bool CAN_SPAWN_NEXT_GIFT_BOX {
        get {
            // Defaults to true on a first run. It is false while a spawn delay is pending and true
            // again once a new box gets content.
            int retValue = PlayerPrefs.GetInt("can_spawn_timed_gift", 1);
            return retValue != 0 ;
        }
        set {
            PlayerPrefs.SetInt("can_spawn_timed_gift" , (value)? 1 : 0) ;
        }
    }

    bool HIDE_TIMER_GIFT_BOX {
        get {
            // Defaults to hidden, so no timed box shows until updateTimedGiftBox places one and
            // clears this.
            int returnValue = PlayerPrefs.GetInt("hide_timer_gift" , 1) ;
            return returnValue != 0 ;
        }
        set {
            PlayerPrefs.SetInt("hide_timer_gift" , (value) ? 1 : 0) ;
        }
    }

    public TimeSpan GIFT_TIMER {
        get {
            // Stored as total seconds in a string; the int cast drops fractions, so "90.5" reads
            // back as 90 seconds.
            string valueToConvert = PlayerPrefs.GetString("gift_timer" , "0");
            TimeSpan retValue = new TimeSpan(0 , 0 , (int)Convert.ToDouble(valueToConvert));
            return retValue ;
        }
        set {
            // TotalSeconds can be negative, as when startGiftSystem finds the end time already
            // passed; such a value reads back as a negative TimeSpan and counts as expired.
            string valueToStore = value.TotalSeconds.ToString();
            PlayerPrefs.SetString("gift_timer", valueToStore) ;
        }
    }

    public TimeSpan GIFT_SPAWN_TIMER {

        get {
            // Same storage and truncation as GIFT_TIMER, for the remaining delay before the next
            // box.
            string valueToConvert = PlayerPrefs.GetString("gift_spawn_timer" , "0");
            TimeSpan retValue = new TimeSpan(0, 0, (int)Convert.ToDouble(valueToConvert));
            return retValue ;
        }
        set {
            string valueToStore = value.TotalSeconds.ToString();
            PlayerPrefs.SetString("gift_spawn_timer", valueToStore) ;
        }
    }

    /// <summary>
    /// Absolute end of the visible countdown, stored as ticks. startGiftSystem subtracts the saved
    /// server time from it to rebuild GIFT_TIMER after a restart, and it checks HasKey before
    /// reading.
    /// </summary>
    DateTime GIFT_END_DATETIME {
        get {
            string dateAsTicks = PlayerPrefs.GetString("gift_end_dateTime");
            DateTime retValue = new DateTime(Convert.ToInt64(dateAsTicks));
            return retValue ;
        }
        set {
            PlayerPrefs.SetString("gift_end_dateTime", value.Ticks.ToString()) ;
        }
    }

    /// <summary>
    /// Absolute end of the spawn delay as ticks, used the same way to rebuild GIFT_SPAWN_TIMER.
    /// </summary>
    DateTime GIFT_SPAWN_DATETIME {
        get {
            string dateAsTicks = PlayerPrefs.GetString("gift_spawn_dateTime");
            DateTime retValue = new DateTime(Convert.ToInt64(dateAsTicks));
            return retValue ;
        }
        set {
            PlayerPrefs.SetString("gift_spawn_dateTime", value.Ticks.ToString()) ;
        }
    }

    // setup required for timer gift, levelnumber is picked up from levelmanager scripts which has a list of levels with timer gift enabled.
    public int getLevelNumberForTimedBox(int lastGiftLevel, out bool inIsRobinHoodGift){

        // Returns the level for the next timed box, or -1. With lastGiftLevel -1 the search starts
        // at first_timed_gift_level. Otherwise a pending Robin Hood placement takes priority;
        // failing that, the gift range holding lastGiftLevel supplies a failed-attempts budget
        // that is spent on the max_attempts of the levels ahead.
        inIsRobinHoodGift = false;
        int retVal = -1 ;
        Dictionary<string, object> timerGiftConfig = null ;
        try{ 
            // With no timer_gifts section the result is -1 and the Robin Hood flag stays false.
            timerGiftConfig = RYConfigManager.SharedInstance().GiftConfig[kKeyTimerGift] as Dictionary<string, object> ;
        }
        catch{ 
            // key not found.
        }

        if(timerGiftConfig != null)
        {
            if(lastGiftLevel == -1)
            {
                int FirstGiftLevel = Convert.ToInt32(timerGiftConfig["first_timed_gift_level"]);
                // Once the player has reached the first gift level, the call recurses with that
                // level as lastGiftLevel, so placement follows the range rules instead. Example:
                // first level 8 and 9 completed levels gives current level 10 >= 8, so the search
                // continues from 8.
                if(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= FirstGiftLevel)
                {
                    retVal = getLevelNumberForTimedBox(FirstGiftLevel, out inIsRobinHoodGift);
                }
                else
                {
                    List<Almevia.GiftType> giftTypes = getGiftBoxesForLevel(FirstGiftLevel);
                    // Lowered by one so the do-while's first increment tests FirstGiftLevel
                    // itself.
                    FirstGiftLevel--;
                    bool findBetterLevel = false;
                    do
                    {
                        FirstGiftLevel++;
                        if(RYConfigManager.SharedInstance().TotalLevelsInConfig() < FirstGiftLevel)
                        {
                            // When the configured levels run out, FirstGiftLevel is left one past
                            // the total and is returned as is.
                            break;
                        }
                        //eNormalGift
                        giftTypes = getGiftBoxesForLevel(FirstGiftLevel);
                        // A level is skipped when its list starts with a normal gift (GiftType
                        // value 0), when it has a tutorial, or when it is at or past the
                        // configured level count. That last rule keeps the loop moving until the
                        // level count in the config is exceeded.
                        findBetterLevel = (giftTypes != null && giftTypes.Count > 0 && giftTypes[0] == 0) || IsLevelhasTutorial(FirstGiftLevel);
                        findBetterLevel = findBetterLevel || RYConfigManager.SharedInstance().TotalLevelsInConfig() <= FirstGiftLevel;

                    }while(findBetterLevel);
                    retVal = FirstGiftLevel;
                }
            }
            else
            {
                // A Robin Hood placement, when present, is used as is, and the gift ranges are not
                // consulted.
                retVal = getLevelNumberForRobinHoodTimedBox(lastGiftLevel);
                if(retVal != -1)
                {
                    inIsRobinHoodGift = true;
                }
                List<object> giftRangesArray = timerGiftConfig[kKeyGiftRanges] as List<object> ;

                if(retVal == -1)
                {
                    
                    // Only the first range containing lastGiftLevel is used; when none contains
                    // it, the result stays -1.
                    for(int i = 0 ; i < giftRangesArray.Count ; i ++)
                    {

                        Dictionary<string,object> obj = giftRangesArray[i] as Dictionary<string, object> ;
                        int lowerLimit = Convert.ToInt32(obj[kKeyMinLevel]);
                        int upperLimit = Convert.ToInt32(obj[kKeyMaxLevel]);

                        if(lastGiftLevel >= lowerLimit && lastGiftLevel <= upperLimit)
                        {
                            // The budget comes from the range holding the player's current level,
                            // which can differ from the range holding lastGiftLevel.
                            int neededCount = getFailedAttemptsCountForNextGiftBox() ;
                            int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 ;
                            // Starts one below the current level so the first increment tests the
                            // current level.
                            int levelToStore = currentLevel - 1 ;
                            int failures = 0;
                            bool findBetterLevel = false;

                            List<Almevia.GiftType> giftTypes = getGiftBoxesForLevel(levelToStore);
                            
                            do
                            {
                                levelToStore++ ;
                                if(RYConfigManager.SharedInstance().TotalLevelsInConfig() < levelToStore)
                                {
                                    break;
                                }
                                // Sums max_attempts of each level from the current one onward
                                // until the sum reaches the budget. Example: budget 20 and levels
                                // of 8 attempts each give sums 8, 16 and 24, so the third level is
                                // chosen. A level without details adds 9999.
                                failures += getMaxFailedAttemptsCountForLevel(levelToStore);
                                findBetterLevel = (giftTypes != null && giftTypes.Count > 0 && giftTypes[0] == 0) || IsLevelhasTutorial(levelToStore);
                                findBetterLevel = findBetterLevel || RYConfigManager.SharedInstance().TotalLevelsInConfig() <= levelToStore;

                            }while(failures < neededCount || findBetterLevel);

                            // If the player has already reached the chosen level, the search
                            // recurses from it to look further ahead. When that level equals
                            // lastGiftLevel, nothing is chosen and -1 is returned.
                            if(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= levelToStore)
                            {
                                if(levelToStore == lastGiftLevel){
                                }
                                else
                                {
                                    retVal = getLevelNumberForTimedBox(levelToStore, out inIsRobinHoodGift);
                                }
                            }
                            else
                            {
                                // The chosen level is still ahead, so it moves forward past levels
                                // with a tutorial or a normal gift, as in the first-gift search.
                                retVal = levelToStore;
                                giftTypes = getGiftBoxesForLevel(levelToStore);
                                levelToStore--;
                                findBetterLevel = false;
                                do
                                {
                                    levelToStore++;
                                    if(RYConfigManager.SharedInstance().TotalLevelsInConfig() < levelToStore)
                                    {
                                        break;
                                    }
                                    giftTypes = getGiftBoxesForLevel(levelToStore);
                                    findBetterLevel = (giftTypes != null && giftTypes.Count > 0 && giftTypes[0] == 0) || IsLevelhasTutorial(levelToStore);
                                    findBetterLevel = findBetterLevel || RYConfigManager.SharedInstance().TotalLevelsInConfig() <= levelToStore;

                                }while(findBetterLevel);
                                retVal = levelToStore;
                            }
                            // Ends the range loop after the first matching range.
                            break;
                        }
                    }
                }
            }
        }
        return retVal ;
    }

    /// <summary>
    /// Returns next_spawn_attempts from the range containing the current level, falling back to the
    /// first range. Example: ranges 1-20 with 30 and 21-50 with 40, at current level 60, give 30.
    /// Returns -1 without a timer_gifts section.
    /// </summary>
    int getFailedAttemptsCountForNextGiftBox () {

        int retVal = -1 ;
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 ; // it's plus 1 because in the count is (n-1) when the level is n.
        Dictionary<string,object> giftConfig = null ;
        try{
            giftConfig = RYConfigManager.SharedInstance().GiftConfig[kKeyTimerGift] as Dictionary<string,object> ;
        }
        catch{
            // key not present;
        }

        if(giftConfig != null)
        {

            List<object> giftRangesArray = giftConfig[kKeyGiftRanges] as List<object> ;
            for(int i = 0 ; i < giftRangesArray.Count ; i ++)
            {
                Dictionary<string,object> obj = giftRangesArray[i] as Dictionary<string, object> ;
                int lowerLimit = Convert.ToInt32(obj[kKeyMinLevel]);
                int upperLimit = Convert.ToInt32(obj[kKeyMaxLevel]);
                if(currentLevel >= lowerLimit && currentLevel <= upperLimit){
                    retVal = Convert.ToInt32(obj[kKeyNextSpawnAttempts]);
                    break;
                }
            }

            if(retVal == -1)
            {
                // Reached only when no range matched; an empty gift_ranges list throws here.
                Dictionary<string,object> obj = giftRangesArray[0] as Dictionary<string, object> ;
                retVal = Convert.ToInt32(obj[kKeyNextSpawnAttempts]);
            }

        }
        return retVal ;
    }

    /// <summary>
    /// Returns a level for a Robin Hood gift when the churn manager's placement level is still
    /// ahead of the player, stepping past levels with a tutorial or a normal gift. Otherwise it
    /// returns -1 and removes the stored Robin Hood gift data.
    /// </summary>
    int getLevelNumberForRobinHoodTimedBox(int lastGiftLevel){
        // check how many level are failed or how many levels has he complted.
        int levelToStore = -1 ;
        int robinHoodPlaceAt = RYRobinhoodChurnConditionManager.SharedInstance().GetGiftBoxPlaceNextLevel();
        if(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < robinHoodPlaceAt)
        {
            int currentLevel = robinHoodPlaceAt ;
            // One below the placement level so the first increment tests the placement level
            // itself.
            levelToStore = currentLevel - 1 ;
            bool findBetterLevel = false;

            do{
                levelToStore++ ;
                if(RYConfigManager.SharedInstance().TotalLevelsInConfig() < levelToStore)
                {
                    break;
                }
                List<Almevia.GiftType> giftTypes = getGiftBoxesForLevel(levelToStore);
                findBetterLevel = (giftTypes != null && giftTypes.Count > 0 && giftTypes[0] == 0) || IsLevelhasTutorial(levelToStore);
                findBetterLevel = findBetterLevel || RYConfigManager.SharedInstance().TotalLevelsInConfig() <= levelToStore;

            }while(findBetterLevel);
            
        
        }

        if(levelToStore == -1)
        {
            RYRobinhoodChurnConditionManager.SharedInstance().RemoveRobinhoodGiftData();
        }
        
        return levelToStore ;
    }

    bool IsLevelhasTutorial(int level){
        bool retValue = false;
        // Level details are keyed "level_{n}", e.g. "level_12", inside the file returned for that
        // level.
        string key = String.Format("level_{0}" , level);
        Dictionary<string, object> info = null;

        try{
            info = RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(level)[key] as Dictionary<string, object>;
        }
        catch{
            // no key found 
        }
        if(info != null)
        {
            // value check.
            int flag = (!info.ContainsKey("has_tutorial")) ? 0 : Convert.ToInt32(info["has_tutorial"]);
            
            retValue = (flag == 0) ? false : true;
        }
        return retValue ;
    }

    int getMaxFailedAttemptsCountForLevel(int level){
        // 9999 when the level's details are missing, which ends the budget loop in
        // getLevelNumberForTimedBox at that level for any budget up to 9999.
        int retValue = 9999;
        
        string key = String.Format("level_{0}" , level);
        Dictionary<string, object> info = null;
        try{
            Dictionary<string, object> data = RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(level);info = data[key] as Dictionary<string, object>;
        }
        catch{
            // no key found 
        }
        if(info != null)
        {
            // The entry must hold "max_attempts" once found; this line is outside the try, so a
            // missing key throws to the caller.
            retValue = Convert.ToInt32(info["max_attempts"]);
        }

        return retValue ;
    }

    public void startGiftSystem(){

        // Starts the timer only once: timed gifts must be enabled, a server time must be saved,
        // and the system must not already be started. updateGiftTimes clears mStartGiftSystem to
        // allow a restart.
        if(isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift) && PlayerPrefs.HasKey("current_time_new") && !mStartGiftSystem)
        {
            mStartGiftSystem = true ;
            // "current_time_new" holds the ticks of the last server time stored by
            // updateGiftTimes.
            DateTime currentDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) ;

            if(PlayerPrefs.HasKey("gift_end_dateTime"))
            {
                // Rebuilds the remaining time from the saved end time. Example: end 30 minutes
                // after the saved server time gives a 30-minute GIFT_TIMER. An end already passed
                // gives a negative value, which the next tick treats as expired.
                TimeSpan updatedDate = GIFT_END_DATETIME - currentDate ;
                GIFT_TIMER = updatedDate ;
            }

            if(PlayerPrefs.HasKey("gift_spawn_dateTime"))
            {
                GIFT_SPAWN_TIMER = GIFT_SPAWN_DATETIME - currentDate;
            }

            // The per-second update is unlocked only after both timers are rebuilt.
            mLocked = false ;
            GameEventManager.Instance.onEventTimerGiftSystemStarted();
        }
        
    }

    bool canDisplayTimedGiftBox(){
        bool retValue = true;
        // Used when the config lacks timer_gifts or display_level; the inner catches swallow those
        // cases, so the outer catch logs only other failures.
        int displayLevel = 7 ;
        try{ 
            Dictionary<string, object> timerGiftConfig = null ;
            try {
                timerGiftConfig = RYConfigManager.SharedInstance().GiftConfig[kKeyTimerGift] as Dictionary<string, object> ;
            }
            catch {
                // key not found.
            }
            if(timerGiftConfig != null)
            {
                try {
                    displayLevel = Convert.ToInt32(timerGiftConfig["display_level"]) ;
                }
                catch {
                    // display level key not found .
                }
            }
        }
        catch{
            RYUtilities.LogText("display_level key not found");
        }
        // Compares completed levels, so display_level 7 shows the box from current level 8 onward.
        retValue =  RYUserConfigManager.SharedInstance().LevelProgress.Count >= displayLevel ;
        
        return retValue ;
    }

    public void updateTimedGiftBox(){

        /*
            check if start gift system has been executed or not
            check if the flag to clear entry.
            Consider this function gets called every second.
        */
        if(mStartGiftSystem && !mLocked)
        {
            // Locked for the whole tick and released at the end, so a call arriving while a tick
            // runs does nothing.
            mLocked = true ;
            if(isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift) && PlayerPrefs.HasKey("current_time_new") && canDisplayTimedGiftBox())
            {
                // First placement: choose a level, store the Robin Hood flag, then start the
                // countdown from the range's "duration" in minutes.
                if(LAST_GIFT_LEVEL == -1)
                {
                    bool isRobinHoodGift = false;
                    LAST_GIFT_LEVEL = getLevelNumberForTimedBox(LAST_GIFT_LEVEL, out isRobinHoodGift);
                    IsRobinHoodGift = isRobinHoodGift;

                    if(LAST_GIFT_LEVEL != -1)
                    {
                        var giftContent = getCurrentTimerGiftDetails(LAST_GIFT_LEVEL) ;
                        if(giftContent!=null)
                        {
                            DateTime currentDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) ;
                            // "duration" is in minutes, e.g. 30 gives a 1800-second countdown.
                            GIFT_TIMER = new TimeSpan(0 , Convert.ToInt32(giftContent[kKeyTimerGiftDuration]), 0);

                            // this has required, in case if the game is closed before timer runs over
                            GIFT_END_DATETIME = currentDate.Add(GIFT_TIMER) ;
                            // The box is unhidden only when content exists; otherwise the level
                            // stays stored with the box hidden.
                            HIDE_TIMER_GIFT_BOX = false;
                        }
                    }
                    
                }
                else
                {
                    // One branch runs per tick, in this order: visible countdown, hidden spawn
                    // delay, countdown just expired, spawn delay just expired.
                    if(GIFT_TIMER.TotalSeconds > 0 && !HIDE_TIMER_GIFT_BOX)
                    {
                        TimeSpan timeToRemove = new TimeSpan(0 , 0, 1) ;
                        GIFT_TIMER = GIFT_TIMER.Subtract(timeToRemove) ;
                        // The chunk manager refreshes the shown countdown after each decrement.
                        RYChunkManager.SharedInstance().UpdateTimedGiftTime();
                    }
                    else if(GIFT_SPAWN_TIMER.TotalSeconds > 0 && HIDE_TIMER_GIFT_BOX)
                    {
                        TimeSpan timeToRemove = new TimeSpan(0 , 0, 1) ;
                        GIFT_SPAWN_TIMER = GIFT_SPAWN_TIMER.Subtract(timeToRemove) ;
                    }
                    else if(GIFT_TIMER.TotalSeconds <= 0 && CAN_SPAWN_NEXT_GIFT_BOX)
                    {
                        // On expiry the box is hidden first. With no content,
                        // CAN_SPAWN_NEXT_GIFT_BOX stays true and no delay is set.
                        HIDE_TIMER_GIFT_BOX = true ;
                        var giftContent = getCurrentTimerGiftDetails(LAST_GIFT_LEVEL) ;
                        if(giftContent == null)
                        {
                            CAN_SPAWN_NEXT_GIFT_BOX = true;
                        }
                        else
                        {
                            CAN_SPAWN_NEXT_GIFT_BOX = false;
                            DateTime currentDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) ;
                            // "next_spawn_time" is in minutes and is stored both as an absolute
                            // time, for restarts, and as remaining seconds.
                            GIFT_SPAWN_DATETIME = currentDate.AddMinutes(Convert.ToInt32(giftContent[kKeyNextSpawnTime]));
                            GIFT_SPAWN_TIMER = new TimeSpan(0,Convert.ToInt32(giftContent[kKeyNextSpawnTime]), 0);
                        }
                        if(IsRobinHoodGift)
                        {
                            // An expired Robin Hood box removes its gift data.
                            RYRobinhoodChurnConditionManager.SharedInstance().RemoveRobinhoodGiftData();
                        }

                    }
                    else if(GIFT_SPAWN_TIMER.TotalSeconds <= 0 && !CAN_SPAWN_NEXT_GIFT_BOX)
                    {
                        // Picks the next level starting from the previous one. The countdown, end
                        // time and re-armed expiry branch are set only when that level has
                        // content.
                        HIDE_TIMER_GIFT_BOX = false;
                        bool isRobinHoodGift= false;
                        LAST_GIFT_LEVEL = getLevelNumberForTimedBox(LAST_GIFT_LEVEL, out isRobinHoodGift);
                        IsRobinHoodGift = isRobinHoodGift;
                        var giftContent = getCurrentTimerGiftDetails(LAST_GIFT_LEVEL) ;
                        DateTime currentDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) ;
                        if(giftContent != null)
                        {
                            CAN_SPAWN_NEXT_GIFT_BOX = true;
                            GIFT_TIMER = new TimeSpan(0 , Convert.ToInt32(giftContent[kKeyTimerGiftDuration]), 0);

                            // this has required, in case if the game is closed before timer runs over
                            GIFT_END_DATETIME = currentDate.Add(GIFT_TIMER) ;
                        }
                    }
                }
            }
            // Released whether or not any branch ran, so the next tick can proceed.
            mLocked = false ;
        }
    }

    // daily timer gift specific methods 
    Dictionary<string, object> getCurrentTimerGiftDetails(int level) {
        // Content comes from the Robin Hood manager when IsRobinHoodGift is set. Otherwise it is
        // the first gift_ranges entry containing LAST_GIFT_LEVEL, and the level argument is not
        // read. Example: ranges 1-20 and 21-50 with LAST_GIFT_LEVEL 25 return the second entry.
        Dictionary<string, object> retValue = null ;

        Dictionary<string, object> timerGiftConfig = null ;
        try{ 
            timerGiftConfig = RYConfigManager.SharedInstance().GiftConfig[kKeyTimerGift] as Dictionary<string, object> ;
        }
        catch{
            // key not found.
        }

        if(IsRobinHoodGift) {
            retValue = RYRobinhoodChurnConditionManager.SharedInstance().GetRobinhoodGiftContentDetils();
        }
        else if(timerGiftConfig != null)
        {
            var giftRanges = timerGiftConfig[kKeyGiftRanges] as List<object> ;
            if (giftRanges != null)
            {
                for(int i = 0 ; i < giftRanges.Count ; i ++)
                {
                    Dictionary<string,object> obj = giftRanges[i] as Dictionary<string, object> ;
                    int lowerLimit = Convert.ToInt32(obj[kKeyMinLevel]);
                    int upperLimit = Convert.ToInt32(obj[kKeyMaxLevel]);
                    if(LAST_GIFT_LEVEL >= lowerLimit && LAST_GIFT_LEVEL <= upperLimit){
                        retValue = obj ;
                        break ;
                    }
                }
            }
        }

        return retValue ;
    }

    // property methods for the timer values.
    public bool IsTimedGiftBoxIsAvailable() {
        // The box counts as available only after startGiftSystem, while it is visible with time
        // left and a level chosen (LAST_GIFT_LEVEL > 0).
        return (canDisplayTimedGiftBox() && mStartGiftSystem && isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift) && !HIDE_TIMER_GIFT_BOX
            && GIFT_TIMER.TotalSeconds > 0 && LAST_GIFT_LEVEL > 0) ;
    }

    public bool IsTimedGiftBoxIsAvailableForPopUp() {
        // Same as IsTimedGiftBoxIsAvailable except it skips the mStartGiftSystem check, so it
        // stays true between updateGiftTimes and the server reply.
        return (canDisplayTimedGiftBox() && isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift) && !HIDE_TIMER_GIFT_BOX
            && GIFT_TIMER.TotalSeconds > 0 && LAST_GIFT_LEVEL > 0) ;
    }

    /// <summary>
    /// Refreshes the server time: it stops and locks the timer, then requests the time. On success
    /// it stores it as ticks, saves the install time and restarts through startGiftSystem. It acts
    /// only while the system is started, so calls during a pending request do nothing.
    /// </summary>
    public void updateGiftTimes() {
        if(isLevelMapGiftEnabled(Almevia.GiftType.eTimedGift) && PlayerPrefs.HasKey("current_time_new"))
        {
            if(mStartGiftSystem)
            {
                mStartGiftSystem = false;
                // only update config and return back to map level, no need to star the gift system again, it takes care of itself.
                mLocked = true ;
                RYServerInterface.SharedInstance().getCurrentTimeFromServer(
                (obj) => {
                    
                    if(obj.m_status == Almevia.eResponseStatus.Success)
                    {
                        Dictionary<string, object> dict = obj.m_data as Dictionary<string, object> ;
                        // "server_time" is seconds since the Unix epoch, added to a UTC epoch
                        // DateTime below and stored as its ticks.
                        double timeString = Convert.ToDouble( dict["server_time"].ToString() );
                        System.DateTime myDate = new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , 0 , System.DateTimeKind.Utc);
                        myDate = myDate.AddSeconds(timeString) ;
                        
                        // Overwrites the key read by startGiftSystem and updateTimedGiftBox before
                        // the restart reads it.
                        PlayerPrefs.DeleteKey("current_time_new") ;
                        PlayerPrefs.SetString("current_time_new", myDate.Ticks.ToString());

                        RYUserConfigManager.SharedInstance().SaveInstallTime(myDate); 
                        
                        SharedInstance().startGiftSystem();
                    }
                }
                ) ;
            }
        }
    }

    /// <summary>
    /// Schedules a reminder percentage_notification percent of the duration before expiry. Example:
    /// duration 30 minutes and 20 percent give 6 minutes, or 360 s; with 1000 s left, the
    /// notification comes in 640 s.
    /// </summary>
    public void ScheduleLocalNotificationForGiftBox() {
        var giftContent = getCurrentTimerGiftDetails(LAST_GIFT_LEVEL) ;
        if(giftContent!=null && IsTimedGiftBoxIsAvailable())
        {
            string headline = RYLocalizationManager.SharedInstance().getLocalizedString( giftContent["notification_header"].ToString()) ;
            string body = RYLocalizationManager.SharedInstance().getLocalizedString(giftContent["notification_msg"].ToString()) ;
            int percentage = Convert.ToInt32(giftContent["percentage_notification"].ToString()) ;
            int timerSpawn = Convert.ToInt32(giftContent[kKeyTimerGiftDuration]) ;
            float durationToSchuleNotification = (float)timerSpawn * percentage / 100f ;
            // CeilToInt rounds up the seconds left before the reminder point; when that point has
            // already passed the result is zero or less, and nothing is scheduled.
            int timeForLocalNotification =  (int)Mathf.CeilToInt((float)(GIFT_TIMER.TotalSeconds - ( durationToSchuleNotification * 60 ))) ;
            if(timeForLocalNotification > 0)
            {
                RYLocalNotificationManager.SharedInstance().ScheduleLocalNoftificationForTimerGift(body, headline , timeForLocalNotification);
            }
        }
    }

}
