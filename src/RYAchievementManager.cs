/*
 * Tracks staged achievements for the player. Each check gets or computes a progress count and
 * compares it with the target of the first stage not yet achieved in the server stage list. It
 * records the result in a per-player progress dictionary keyed by the achievement id number as a
 * string. Every check also sends progress for each stage to the game center manager, and a newly
 * reached stage opens the achievement panel. The dictionary is taken from the user config manager
 * when the singleton is built and again in UpdateAchievementData. Updates change it only in
 * memory; SaveAchievementToFile and SetClaimStatus write it out.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using Almevia;
using UnityEngine;

/// <summary>
/// Plain class, not a MonoBehaviour; every other part of the program reaches it through
/// SharedInstance.
/// </summary>
public class RYAchievementManager
{
    /// <summary>
    /// Tells UpdateProgressData what to write into a stage's achieved flag: set it, clear it, or
    /// keep the stored value. For an achievement with no stored entry yet, ePrevValue falls back to
    /// false.
    /// </summary>
    public enum AchievedType
    {
        eAchieved = 0,
        eNotAchieved = 1,
        ePrevValue = 2
    }

    /// <summary>
    /// Tells UpdateProgressData what to write into a stage's claimed flag, with the same meanings
    /// as AchievedType. ePrevValue also becomes false when no entry exists.
    /// </summary>
    public enum ClaimedType
    {
        eClaimed = 0,
        eNotClaimed = 1,
        ePrevValue = 2
    }
    
    /// <summary>
    /// Single shared instance, built lazily by SharedInstance. The constructor is private, so that
    /// method is the only way to get one.
    /// </summary>
    static RYAchievementManager mGlobalRef = null;

    /// <summary>
    /// Per-player progress. The key is the achievement id's integer value as a decimal string. The
    /// value is a dictionary holding the current progress count and a list of stage dictionaries,
    /// each with an achieved flag and a claimed flag, under keys supplied by the achievement detail
    /// manager.
    /// </summary>
    public Dictionary<string, object> m_userAchivementProgress;

    /// <summary>
    /// Takes the progress dictionary from the user config manager once. Later reloads happen only
    /// through UpdateAchievementData.
    /// </summary>
    RYAchievementManager()
    {
        m_userAchivementProgress = RYUserConfigManager.SharedInstance().AchievementProgress;
    }

    public static RYAchievementManager SharedInstance()
    {
        // Created on first use, so the user config manager must already be able to supply
        // achievement progress at that point.
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAchievementManager();
        }

        return mGlobalRef;
    }

    /// <summary>
    /// Re-runs every check that can be driven from stored data. Counter achievements are fed their
    /// own saved current progress, so their stages are re-evaluated without new gameplay counts.
    /// Level, chef unlock and chef upgrade checks recompute from live level and chef data. The
    /// cleaning day, high score, kitchen event, referral, friend, share, heart, like, spin and win
    /// streak checks are not called here and advance only through their own methods.
    /// </summary>
    public void AchievementCheckForAllAchivements()
    {
        // The stored badge count is passed in so the badge achievement is rechecked together with
        // the level milestones.
        AchievementCheckAfterLevelCompleate(GetAchievementCurrentProgress(AchievementId.eEarn_Badges_x));
        AchievementCheckForChefUnlockAndEarlyUnlockSpecialChef();
        AchievementCheckAfterChefUpgrade();
        // Each counter check below receives the value it stored last time, so a stage whose target
        // is already met is marked achieved without any new progress.
        AchievementCheckForDishCompleate(GetAchievementCurrentProgress(AchievementId.eComplete_Dishes_x));
        AchievementCheckForChicksCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Chicks_x));
        AchievementCheckForWaterSinkClear(GetAchievementCurrentProgress(AchievementId.eClear_Water_Sink_Blockers_x));
        AchievementCheckForFlowerBedClear(GetAchievementCurrentProgress(AchievementId.eClear_Flower_Bed_Blockers_x));
        AchievementCheckForCactusClear(GetAchievementCurrentProgress(AchievementId.eClear_Cactus_Blockers_x));
        AchievementCheckForCharcoalClear(GetAchievementCurrentProgress(AchievementId.eClear_Charcoal_x));
        AchievementCheckForSpiderClear(GetAchievementCurrentProgress(AchievementId.eClear_Spiders_x));
        AchievementCheckForCupcakesCollect(GetAchievementCurrentProgress(AchievementId.eCollect_Cupcakes_x));
        AchievementCheckForChocolatesCollect(GetAchievementCurrentProgress(AchievementId.eCollect_Chocolates_x));
        AchievementCheckForHiddenCandiesCollect(GetAchievementCurrentProgress(AchievementId.eCollect_Hidden_Candies_x));
        AchievementCheckForGarabageClear(GetAchievementCurrentProgress(AchievementId.eClear_Garabage_x));
        AchievementCheckForStarsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Stars_x));
        AchievementCheckForCookiesCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Cookies_x));
        AchievementCheckForYummiesCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Yummies_x));
        AchievementCheckForFungusBlobsClear(GetAchievementCurrentProgress(AchievementId.eRemove_Fungus_Blogs_x));
        AchievementCheckForRatsClear(GetAchievementCurrentProgress(AchievementId.eRemove_Rats_x));
        AchievementCheckForPumpkinsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Pumpkins_x));
        AchievementCheckForCrabsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Crabs_x));
        AchievementCheckForPizzaSlicesCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Pizza_Slices_x));
        AchievementCheckForBlueberryJamCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Blueberry_Jam_x));
        AchievementCheckForWobblyJellyCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Wobbly_Jelly_x));
        AchievementCheckForDonutsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Donuts_x));
        AchievementCheckForGroceryBagsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Grocery_Bags_x));
        AchievementCheckForBreadToastCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Bread_Toast_x));
        AchievementCheckForJamJarsCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Jam_Jars_x));
        AchievementCheckForPopcornsBoxesCollection(GetAchievementCurrentProgress(AchievementId.eCollect_Popcorn_Boxes_x));
    }
    #region AchievementCheck Functions

    /// <summary>
    /// Recomputes level-based achievements from saved level progress. Every level milestone
    /// receives the same unlocked count and compares it with its own stage targets. Each call of
    /// CheckAchievementGeneric may advance one stage of each milestone.
    /// </summary>
    public void AchievementCheckAfterLevelCompleate(int totalBadgeCount = 0)
    {
        // The extra one counts the next playable level as unlocked: with 10 entries in level
        // progress the count is 11.
        int totalLevelUnlocked = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        CheckAchievementGeneric(AchievementId.eFinish_level_x, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_11, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_21, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_41, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_61, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_81, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_101, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_121, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_141, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_161, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_181, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_201, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_221, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_241, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_261, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_281, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_301, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_321, totalLevelUnlocked);
        CheckAchievementGeneric(AchievementId.eUnlockLevel_341, totalLevelUnlocked);

        // A negative badge count skips the badge achievement. The default of 0 does not, so a call
        // without an argument runs the badge check with 0 as its progress.
        if (totalBadgeCount > -1)
        {
            CheckAchievementGeneric(AchievementId.eEarn_Badges_x, totalBadgeCount);
        }
    }

    /// <summary>
    /// Counts unlocked chefs, and among those the ones whose special type is eSpecial, then checks
    /// both achievements. A null chef id list leaves both counts at 0, and both checks still run
    /// with 0.
    /// </summary>
    public void AchievementCheckForChefUnlockAndEarlyUnlockSpecialChef()
    {
        List<int> chefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
        int TotalUnlockedChefCount = 0;
        int TotalUnlockedSpecialCount = 0;
        if (chefIds != null)
        {
            // Each chef id is asked separately whether it is unlocked; locked chefs add to neither
            // count.
            for (int i = 0; i < chefIds.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefIds[i]))
                {
                    TotalUnlockedChefCount++;

                    // The special type comes back as a general object and is converted to int
                    // before casting to the enum. Only unlocked chefs reach this lookup.
                    Almevia.ChefSpecialType chefSpecialType =
                        (Almevia.ChefSpecialType)Convert.ToInt32(
                            RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefIds[i],
                                ChefParam.eChefSpecialType));
                    if (chefSpecialType == Almevia.ChefSpecialType.eSpecial)
                    {
                        TotalUnlockedSpecialCount++;
                    }
                }

            }
        }

        // The same two checks run on every call, so each may advance by one stage per call.
        CheckAchievementGeneric(AchievementId.eUnlock_chefs_x, TotalUnlockedChefCount);
        CheckAchievementGeneric(AchievementId.eEarlyUnlock_specialChef_x, TotalUnlockedSpecialCount);
    }

    /// <summary>
    /// Each counter check from here on forwards a running total unchanged. The value must be the
    /// cumulative count, not the amount gained in one level, because it replaces the stored current
    /// progress.
    /// </summary>
    public void AchievementCheckForDishCompleate(int totalCompleateDishes)
    {
        CheckAchievementGeneric(AchievementId.eComplete_Dishes_x, totalCompleateDishes);
    }

    public void AchievementCheckForChicksCollection(int totalChicksCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Chicks_x, totalChicksCollected);
    }

    public void AchievementCheckForWaterSinkClear(int totalWaterSinkCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Water_Sink_Blockers_x, totalWaterSinkCleared);
    }

    public void AchievementCheckForFlowerBedClear(int totalFlowerBedCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Flower_Bed_Blockers_x, totalFlowerBedCleared);
    }

    public void AchievementCheckForCactusClear(int totalCactusCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Cactus_Blockers_x, totalCactusCleared);
    }

    public void AchievementCheckForCharcoalClear(int totalCharcoalCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Charcoal_x, totalCharcoalCleared);
    }

    public void AchievementCheckForSpiderClear(int totalSpiderCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Spiders_x, totalSpiderCleared);
    }

    public void AchievementCheckForCupcakesCollect(int totalCupcakeCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Cupcakes_x, totalCupcakeCollected);
    }

    public void AchievementCheckForChocolatesCollect(int totalChocolatesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Chocolates_x, totalChocolatesCollected);
    }

    public void AchievementCheckForHiddenCandiesCollect(int totalHiddenCandiesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Hidden_Candies_x, totalHiddenCandiesCollected);
    }

    public void AchievementCheckForGarabageClear(int totalGarabageCleared)
    {
        CheckAchievementGeneric(AchievementId.eClear_Garabage_x, totalGarabageCleared);
    }

    /// <summary>
    /// Chef upgrade progress depends on each stage's own level requirement, so it has a dedicated
    /// check that computes progress per stage instead of taking a count.
    /// </summary>
    public void AchievementCheckAfterChefUpgrade()
    {
        CheckAchievementForUpgradeChefToRequiredLelve();
    }

    public void AchievementCheckForStarsCollection(int totalStarsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Stars_x, totalStarsCollected);
    }

    public void AchievementCheckForCookiesCollection(int totalCookiesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Cookies_x, totalCookiesCollected);
    }

    public void AchievementCheckForYummiesCollection(int totalYummiesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Yummies_x, totalYummiesCollected);
    }

    public void AchievementCheckForFungusBlobsClear(int totalFungusBlobsCleared)
    {
        CheckAchievementGeneric(AchievementId.eRemove_Fungus_Blogs_x, totalFungusBlobsCleared);
    }

    public void AchievementCheckForRatsClear(int totalRatsCleared)
    {
        CheckAchievementGeneric(AchievementId.eRemove_Rats_x, totalRatsCleared);
    }

    public void AchievementCheckForPumpkinsCollection(int totalPumpkinsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Pumpkins_x, totalPumpkinsCollected);
    }

    public void AchievementCheckForCrabsCollection(int totalCrabsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Crabs_x, totalCrabsCollected);
    }

    public void AchievementCheckForPizzaSlicesCollection(int totalPizzaSlicesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Pizza_Slices_x, totalPizzaSlicesCollected);
    }

    public void AchievementCheckForBlueberryJamCollection(int totalBlueberryJamCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Blueberry_Jam_x, totalBlueberryJamCollected);
    }

    public void AchievementCheckForWobblyJellyCollection(int totalWobblyJellyCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Wobbly_Jelly_x, totalWobblyJellyCollected);
    }

    public void AchievementCheckForDonutsCollection(int totalDonutsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Donuts_x, totalDonutsCollected);
    }

    public void AchievementCheckForGroceryBagsCollection(int totalGroceryBagsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Grocery_Bags_x, totalGroceryBagsCollected);
    }

    public void AchievementCheckForBreadToastCollection(int totalBreadToastCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Bread_Toast_x, totalBreadToastCollected);
    }

    public void AchievementCheckForJamJarsCollection(int totalJamJarsCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Jam_Jars_x, totalJamJarsCollected);
    }

    public void AchievementCheckForPopcornsBoxesCollection(int totalPopcornsBoxesCollected)
    {
        CheckAchievementGeneric(AchievementId.eCollect_Popcorn_Boxes_x, totalPopcornsBoxesCollected);
    }

    /// <summary>
    /// This and the following event and social checks run only when called directly;
    /// AchievementCheckForAllAchivements does not include them.
    /// </summary>
    public void AchievementCheckForCleaningDayComplete(int totalCleaningDayCompleted)
    {
        CheckAchievementGeneric(AchievementId.eCleaning_Days_Complete_x, totalCleaningDayCompleted);
    }

    public void AchievementCheckForHighestScoreInLevels(int totalHighestScoreInLevels)
    {
        CheckAchievementGeneric(AchievementId.eHighest_Score_In_Level_x, totalHighestScoreInLevels);
    }

    public void AchievementCheckForChefsKitchenEvenComplete(int totalChefsKitchenEvenCompleted)
    {
        CheckAchievementGeneric(AchievementId.eComplete_Chefs_Kitchen_Event_x, totalChefsKitchenEvenCompleted);
    }

    public void AchievementCheckForReferFantasticChefsToFriends(int totalReferalToFriends)
    {
        CheckAchievementGeneric(AchievementId.eRefer_Fantastic_Chefs_To_Friends_x, totalReferalToFriends);
    }

    /// <summary>
    /// Maps to eBeatScore; the argument is the cumulative number of friends beaten, which replaces
    /// the stored value.
    /// </summary>
    public void AchievementCheckForFriendBeaten(int totalFriendBeaten)
    {
        CheckAchievementGeneric(AchievementId.eBeatScore, totalFriendBeaten);
    }

    public void AchievementCheckForShareWithFriends(int totalShares)
    {
        CheckAchievementGeneric(AchievementId.eShareWithFriends, totalShares);
    }

    public void AchievementCheckForSendingHeartsToFriends(int totalHeartSent)
    {
        CheckAchievementGeneric(AchievementId.eSendHearts, totalHeartSent);
    }

    public void AchievementCheckForAnnouncementPostLikes(int totalAnnouncementPostLikes)
    {
        CheckAchievementGeneric(AchievementId.eLikeAnnouncementPost, totalAnnouncementPostLikes);
    }

    public void AchievementCheckForSpinnerSpinCount(int totalSpinnerSpinCount)
    {
        CheckAchievementGeneric(AchievementId.eSpinWheelSpinCount, totalSpinnerSpinCount);
    }

    public void AchievementCheckForWinStreak(int totalWinStreak)
    {
        CheckAchievementGeneric(AchievementId.eWinStreak, totalWinStreak);
    }

    #endregion //#region AchievementCheck Functions

    #region GameCenterCallback

    /// <summary>
    /// Reports one stage's progress to the game center manager. For a target of 1 or less it sends
    /// a percentage capped at 100: with target 1, progress 0 sends 0 and progress 3 sends 300
    /// capped to 100. For a larger target it sends the raw count to the incremental call. So a
    /// target of 50 with progress 20 sends 20, not 40 percent.
    /// </summary>
    void SetGameCenterAchievementProgress(int currentProgress, int targetCount, string gameCenterId)
    {
        // Float math keeps fractions; the percentage is computed for every target but only used in
        // the first branch below.
        float value = ((currentProgress * 100f) / targetCount);
        if (value > 100f)
        {
            value = 100f;
        }
        if (targetCount <= 1)
        {
            RYGameCenterManager.SharedInstance().SetAchievementProgress(gameCenterId, value);
        }
        else
        {
            RYGameCenterManager.SharedInstance().SetIncrementAchievementProgress(gameCenterId, currentProgress);
        }
    }

    #endregion //#region GameCenterCallback

    /// <summary>
    /// Advances at most one stage per call. Take targets 10, 50 and 100, one stage already achieved
    /// and progress 120: only the stage with target 50 is marked achieved. The target-100 stage
    /// waits for the next call, when the index has moved to 2. Progress is stored even when no
    /// stage is reached, and game center receives progress for every stage.
    /// </summary>
    void CheckAchievementGeneric(AchievementId achievementID, int currentProgress)
    {
        AchievedAndClaimedStruct achievedAndClaimedStruct = GetAchievedAndClaimedCount(achievementID);
        // Stages are treated as achieved in order: the number of consecutive achieved stages from
        // the start is the index of the first one still open.
        int nextStageIndex = achievedAndClaimedStruct.AchievedCountPerAchievement;
        List<object> allStages =
            RYAchievementDetailManager.SharedInstance().GetServerData(Convert.ToInt32(achievementID),
                AchivementParam.eAchivementTotalStages) as List<object>;

        //If the progress is more than stageProgress then that stage is achieved
        if (allStages != null)
        {
            for (int i = 0; i < allStages.Count; i++)
            {
                // Every stage but the next one gets its game center progress here, including
                // stages already achieved and those beyond the next. The next stage is reported at
                // the end, after its local state is updated.
                if (i != nextStageIndex)
                {
                    Dictionary<string, object> stageData = allStages[i] as Dictionary<string, object>;
                    if (stageData != null)
                    {
                        // Each stage dictionary supplies its own target and game center id;
                        // entries that are not dictionaries are skipped.
                        int gcStageTargetValue = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, AchivementStageParam.eAchivementTargetCount));
                        string gcId = RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, AchivementStageParam.eAchievementGcId).ToString();
                        SetGameCenterAchievementProgress(currentProgress, gcStageTargetValue, gcId);
                    }
                }
            }
        }
        // Nothing is stored when there is no stage list or every stage is achieved. After the last
        // stage, the stored current progress for that achievement stays at its last value.
        if (allStages == null || nextStageIndex >= allStages.Count)
        {
            return;
        }

        // Read from the same server list the loop walked, at the index derived from local
        // progress.
        Dictionary<string, object> nextStageData = allStages[nextStageIndex] as Dictionary<string, object>;

        int stageTargetValue = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchivementTargetCount));
        // Reaching the target exactly counts: a target of 50 is met by progress 50.
        if (currentProgress >= stageTargetValue)
        {
            // Marks only this stage achieved and keeps its stored claim flag, then shows the
            // achievement panel with the stage name from the server data.
            UpdateProgressData(achievementID, nextStageIndex, currentProgress, AchievedType.eAchieved, ClaimedType.ePrevValue);
            
            String achievementDescription = RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchivementName).ToString();
            AchievedPanelDataStruct achievedPanelDataStruct;
            achievedPanelDataStruct = new AchievedPanelDataStruct(achievementID, achievementDescription);
            RYUserInterfaceManager.SharedInstance().CallAchievementPanel(achievedPanelDataStruct);
        }
        else
        {
            // Below target, both flags keep their stored values and only the current progress is
            // written.
            UpdateProgressData(achievementID, nextStageIndex, currentProgress, AchievedType.ePrevValue, ClaimedType.ePrevValue);
        
        }
        // The game center id for the next stage comes from the same stage data as its target.
        string gameCenterId = RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchievementGcId).ToString();
        SetGameCenterAchievementProgress(currentProgress, stageTargetValue, gameCenterId);
    }

    /// <summary>
    /// Follows the same stage flow as CheckAchievementGeneric, but each stage carries two numbers:
    /// a required chef count as its target and a required chef level as its other target. Progress
    /// is the number of chefs at or above that stage's level, so different stages can see different
    /// progress values. A stage is reached when that number meets the chef count.
    /// </summary>
    private void CheckAchievementForUpgradeChefToRequiredLelve()
    {
        AchievementId upgradeChefToRequiredLelve = AchievementId.eUpgrade_x_chefsTo_lvl_y;
        AchievedAndClaimedStruct achievedAndClaimedStruct = GetAchievedAndClaimedCount(upgradeChefToRequiredLelve);
        int nextStageIndex = achievedAndClaimedStruct.AchievedCountPerAchievement;
        List<object> allStages =
            RYAchievementDetailManager.SharedInstance().GetServerData(Convert.ToInt32(upgradeChefToRequiredLelve),
                AchivementParam.eAchivementTotalStages) as List<object>;

        //If the progress is more than stageProgress then that stage is achieved
        if (allStages != null)
        {
            for (int i = 0; i < allStages.Count; i++)
            {
                if (i != nextStageIndex)
                {
                    Dictionary<string, object> stageData = allStages[i] as Dictionary<string, object>;
                    if (stageData != null)
                    {
                        int nextStageRequiredChefCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, AchivementStageParam.eAchivementTargetCount));
                        int nextStageRequiredLevelCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, AchivementStageParam.eAchivementOtherTargetCount));
                        // A stage other than the next has its own level requirement, so its
                        // progress is recomputed inside the loop rather than shared.
                        int currentProgress1 = getChefUpgradeCurrentProgress(nextStageRequiredChefCount, nextStageRequiredLevelCount);
                        string gcId = RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, AchivementStageParam.eAchievementGcId).ToString();
                        SetGameCenterAchievementProgress(currentProgress1, nextStageRequiredChefCount, gcId);
                    }
                }

            }
        }
        if (allStages == null || nextStageIndex >= allStages.Count)
        {
            return;
        }

        Dictionary<string, object> nextStageData = allStages[nextStageIndex] as Dictionary<string, object>;

        int requiredChefCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchivementTargetCount));
        int requiredLevelCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchivementOtherTargetCount));
        // Example: a next stage needing 3 chefs at level 5, with chef levels 6, 5 and 2, gives
        // progress 2. That is below 3, so the stage stays open and 2 is stored.
        int currentProgress = getChefUpgradeCurrentProgress(requiredChefCount, requiredLevelCount);
        if (currentProgress >= requiredChefCount)
        {

            UpdateProgressData(upgradeChefToRequiredLelve, nextStageIndex, currentProgress, AchievedType.eAchieved, ClaimedType.ePrevValue);

            String achievementDescription = RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchivementName).ToString();
            AchievedPanelDataStruct achievedPanelDataStruct;
            achievedPanelDataStruct = new AchievedPanelDataStruct(upgradeChefToRequiredLelve, achievementDescription);
            RYUserInterfaceManager.SharedInstance().CallAchievementPanel(achievedPanelDataStruct);
        }
        else
        {
            UpdateProgressData(upgradeChefToRequiredLelve, nextStageIndex, currentProgress, AchievedType.ePrevValue, ClaimedType.ePrevValue);
        
        }
        string gameCenterId = RYAchievementDetailManager.SharedInstance().GetServerStageData(nextStageData, AchivementStageParam.eAchievementGcId).ToString();
        SetGameCenterAchievementProgress(currentProgress, requiredChefCount, gameCenterId);
    }

    /// <summary>
    /// Counts every chef from the chef detail manager whose evolve level in the user config is at
    /// or above the required level. With levels 3, 5 and 2 and a required level of 3 it returns 2.
    /// A null chef id list returns 0.
    /// </summary>
    public int getChefUpgradeCurrentProgress(int requiredChefCount, int requiredLevelCount)
    {
        int currentProgress = 0;
        List<int> chefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
        if (chefIds != null)
        {
            for (int i = 0; i < chefIds.Count; i++)
            {
                // Chef ids are cast directly to ChefType, so ids from the chef detail manager must
                // match that enum's values.
                int currentLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType) chefIds[i]);
                if (currentLevel >= requiredLevelCount)
                {
                    currentProgress++;
                }
            }
        }
        return currentProgress;
    }

    /// <summary>
    /// Writes one stage's flags and the achievement's current progress into the in-memory
    /// dictionary without saving it. With an existing entry, only the stage at stageIndex is
    /// replaced. Without an entry, a full stage list is built from the server stage definition.
    /// </summary>
    void UpdateProgressData(AchievementId achievementID, int stageIndex, int currentProgress, AchievedType achievedType, ClaimedType claimedType)
    {
        string achievementIdKey = ((int)achievementID).ToString();
        if (!RYUtilities.isGameObjectNull(m_userAchivementProgress) &&
            m_userAchivementProgress.ContainsKey(achievementIdKey))
        {
            // The existing entry dictionary is changed in place and also stored back under its key
            // at the end.
            Dictionary<string, object> achievemntProgressParams = m_userAchivementProgress[achievementIdKey] as Dictionary<string, object>;
            // A fresh stage dictionary replaces the old one, so only the achieved and claimed
            // flags carry over to the rebuilt stage.
            Dictionary<string, object> stateDatsContents = new Dictionary<string, object>();
            List<object> totalStageCount =
            RYAchievementDetailManager.SharedInstance().GetProgressData(Convert.ToInt32(achievementID), AchivementProgressParam.eTotalStage, m_userAchivementProgress) as List<object>;
            // With a missing stage list or an index beyond it, nothing is written, and the current
            // progress is not stored either.
            if (totalStageCount != null && stageIndex < totalStageCount.Count)
            {
                Dictionary<string, object> stageContentData = totalStageCount[stageIndex] as Dictionary<string, object>;
                switch (achievedType)
                {
                    case AchievedType.eAchieved:
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsAchived), true);
                        break;
                    case AchievedType.eNotAchieved:
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsAchived), false);
                        break;
                    case AchievedType.ePrevValue:
                        // ePrevValue reads the flag from the stored stage. That stage must hold a
                        // bool under this key, or the lookup or cast throws.
                        bool isAchieved =
                            (bool)
                                stageContentData[
                                    RYAchievementDetailManager.SharedInstance()
                                        .GetProgressStageKey(AchivementProgressStageParam.eIsAchived)];
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsAchived), isAchieved);
                        break;
                }

                switch (claimedType)
                {
                    case ClaimedType.eClaimed:
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed), true);
                        break;
                    case ClaimedType.eNotClaimed:
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed), false);
                        break;
                    case ClaimedType.ePrevValue:
                        bool isClaimed =
                            (bool)
                                stageContentData[
                                    RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed)];
                        stateDatsContents.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed), isClaimed);
                        break;
                }

                // The rebuilt stage goes back into the same list object, which is then set again
                // on the entry.
                totalStageCount[stageIndex] = stateDatsContents;
                // Current progress is replaced, not added to, which is why every caller passes a
                // total.
                achievemntProgressParams[RYAchievementDetailManager.SharedInstance().GetProgressKey(AchivementProgressParam.eCurrentProgress)] = currentProgress;
                achievemntProgressParams[RYAchievementDetailManager.SharedInstance().GetProgressKey(AchivementProgressParam.eTotalStage)] = totalStageCount;
                m_userAchivementProgress[achievementIdKey] = achievemntProgressParams;
            }
        }
        else
        {
            // New entry. Callers in this class reach this branch only with stageIndex 0, because
            // the achieved count for an achievement with no entry is 0.
            Dictionary<string, object> achievemntProgressParams = new Dictionary<string, object>();
            int achievementId = Convert.ToInt32(achievementID);
            List<object> stageContents = new List<object>();
            List<object> allStages =
                RYAchievementDetailManager.SharedInstance().GetServerData(Convert.ToInt32(achievementID),
                    AchivementParam.eAchivementTotalStages) as List<object>;
            bool isAchieved = false;
            bool isClaimed = false;
            // With no stored stage to keep, ePrevValue for either flag becomes false.
            switch (achievedType)
            {
                case AchievedType.eAchieved:
                    isAchieved = true;
                    break;
                case AchievedType.eNotAchieved:
                    isAchieved = false;
                    break;
                case AchievedType.ePrevValue:
                    isAchieved = false;
                    break;
            }
            switch (claimedType)
            {
                case ClaimedType.eClaimed:
                    isClaimed = true;
                    break;
                case ClaimedType.eNotClaimed:
                    isClaimed = false;
                    break;
                case ClaimedType.ePrevValue:
                    isClaimed = false;
                    break;
            }
            // Callers reach here only after finding a server stage list for this id, which this
            // loop reads again to size the new entry.
            for (int i = 0; i < allStages.Count; i++)
            {
                // Stages up to and including stageIndex take the chosen flags, and later stages
                // start false. With stageIndex 0 and three server stages, the first stage gets the
                // chosen flags and the other two get false.
                if (i <= stageIndex)
                {
                    Dictionary<string, object> stageContentData = new Dictionary<string, object>();
                    stageContentData.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsAchived), isAchieved);
                    stageContentData.Add(RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed), isClaimed);
                    stageContents.Add(stageContentData);
                }
                else
                {
                    Dictionary<string, object> stageContentData = new Dictionary<string, object>();
                    stageContentData[RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsAchived)] = false;
                    stageContentData[RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed)] = false;
                    stageContents.Add(stageContentData);
                }
            }

            achievemntProgressParams.Add(RYAchievementDetailManager.SharedInstance().GetProgressKey(AchivementProgressParam.eCurrentProgress), currentProgress);
            achievemntProgressParams.Add(RYAchievementDetailManager.SharedInstance().GetProgressKey(AchivementProgressParam.eTotalStage), stageContents);
            // The key is the id's integer as a string, the same form every lookup in this class
            // builds.
            m_userAchivementProgress.Add(achievementId.ToString(), achievemntProgressParams);
        }
    }

    /// <summary>
    /// Writes the whole progress dictionary as MiniJSON text, UTF-8 encoded, to a file in the
    /// application's persistent data path. The top-level dictionary is copied first, but the nested
    /// entry dictionaries and stage lists are shared with the live data.
    /// </summary>
    public void SaveAchievementToFile()
    {
        string path = Application.persistentDataPath;
        string fileName = "achievement_user_progress";
        Dictionary<string, object> dataTable = new Dictionary<string, object>(m_userAchivementProgress);
        byte[] bytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(dataTable));
        RYUtilities.SaveToFile(fileName, bytes, path, true);
    }

    /// <summary>
    /// Counts achieved stages from the first stage up to the first one not achieved, and claimed
    /// stages among those visited. The claimed check comes before the break, so the first
    /// unachieved stage still counts if it is flagged claimed. Example: stages (achieved, claimed),
    /// (achieved, not), (not, not), (achieved, claimed) give 2 achieved and 1 claimed, and the
    /// fourth stage is never read. No entry gives 0 and 0.
    /// </summary>
    public AchievedAndClaimedStruct GetAchievedAndClaimedCount(AchievementId achievementID)
    {
        AchievedAndClaimedStruct achievedAndClaimedStruct;
        int achievedCountPerAchievement = 0;
        int claimedCountPerAchievement = 0;
        string achievementIdKey = ((int)achievementID).ToString();
        if (!RYUtilities.isGameObjectNull(m_userAchivementProgress) &&
            m_userAchivementProgress.ContainsKey(achievementIdKey))
        {
            List<System.Object> totalStageCount =
                        RYAchievementDetailManager.SharedInstance().GetProgressData(Convert.ToInt32(achievementID), AchivementProgressParam.eTotalStage, m_userAchivementProgress) as List<System.Object>;
            for (int i = 0; i < totalStageCount.Count; i++)
            {
                Dictionary<string, object> stageContentData = totalStageCount[i] as Dictionary<string, object>;
                // Both flags are cast straight to bool, so each stored stage must hold both as
                // bools.
                bool isAchieved = (bool)RYAchievementDetailManager.SharedInstance().GetProgressStageData(stageContentData, AchivementProgressStageParam.eIsAchived);
                bool isClaimed = (bool)RYAchievementDetailManager.SharedInstance().GetProgressStageData(stageContentData, AchivementProgressStageParam.eIsClaimed);
                if (isClaimed)
                {
                    claimedCountPerAchievement++;
                }
                if (isAchieved)
                {
                    achievedCountPerAchievement++;
                }
                else
                {
                    break;
                }
            }
        }
        achievedAndClaimedStruct = new AchievedAndClaimedStruct(achievedCountPerAchievement, claimedCountPerAchievement);
        return achievedAndClaimedStruct;
    }

    /// <summary>
    /// Returns the stored current progress for an achievement, or 0 when it has no entry yet. The
    /// counter checks in AchievementCheckForAllAchivements feed this value back in.
    /// </summary>
    public int GetAchievementCurrentProgress(AchievementId achievementID)
    {
        int currentProgress = 0;
        string achievementIdKey = ((int)achievementID).ToString();
        if (!RYUtilities.isGameObjectNull(m_userAchivementProgress) &&
            m_userAchivementProgress.ContainsKey(achievementIdKey))
        {
            currentProgress =
            Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetProgressData((int)achievementID, AchivementProgressParam.eCurrentProgress, m_userAchivementProgress));
        }
        return currentProgress;
    }

    /// <summary>
    /// Maps an achievement id to an image name in the achievements asset bundle and wraps the
    /// loaded texture in a sprite covering the whole texture. An id without a case leaves the
    /// template unformatted as the requested name. A missing texture returns null.
    /// </summary>
    public Sprite GetAchievementGoalSprite(AchievementId achievementID)
    {
        Sprite goalSprite = null;
        // Template filled with the asset name in each case below; names contain spaces and
        // punctuation and must match the bundle exactly.
        string spriteFileName = "{0}.png";
        switch (achievementID)
        {
            case AchievementId.eFinish_level_x:
                spriteFileName = string.Format(spriteFileName, "starter");
                break;
            case AchievementId.eUnlock_chefs_x:
                spriteFileName = string.Format(spriteFileName, "seeker,explorer,discover");
                break;
            case AchievementId.eEarlyUnlock_specialChef_x:
                spriteFileName = string.Format(spriteFileName, "special,1,2,3");
                break;
            case AchievementId.eUnlockLevel_11:
                spriteFileName = string.Format(spriteFileName, "Fantastic France");
                break;
            case AchievementId.eUnlockLevel_21:
                spriteFileName = string.Format(spriteFileName, "Blissful Barcelona");
                break;
            case AchievementId.eUnlockLevel_41:
                spriteFileName = string.Format(spriteFileName, "Charming Countryside");
                break;
            case AchievementId.eUnlockLevel_61:
                spriteFileName = string.Format(spriteFileName, "Eccentric Egypt");
                break;
            case AchievementId.eUnlockLevel_81:
                spriteFileName = string.Format(spriteFileName, "Chinese Champion");
                break;
            case AchievementId.eUnlockLevel_101:
                spriteFileName = string.Format(spriteFileName, "Carnival Cheer");
                break;
            case AchievementId.eUnlockLevel_121:
                spriteFileName = string.Format(spriteFileName, "Happening Hawaii");
                break;
            case AchievementId.eUnlockLevel_141:
                spriteFileName = string.Format(spriteFileName, "Japanese Delight");
                break;
            case AchievementId.eUnlockLevel_161:
                spriteFileName = string.Format(spriteFileName, "Mexican Master");
                break;
            case AchievementId.eUnlockLevel_181:
                spriteFileName = string.Format(spriteFileName, "Country of Football");
                break;
            case AchievementId.eUnlockLevel_201:
                spriteFileName = string.Format(spriteFileName, "Incredible Flavours");
                break;
            case AchievementId.eUnlockLevel_221:
                spriteFileName = string.Format(spriteFileName, "Icy Plains");
                break;
            case AchievementId.eUnlockLevel_241:
                spriteFileName = string.Format(spriteFileName, "Land of Smiles");
                break;
            case AchievementId.eUnlockLevel_261:
                spriteFileName = string.Format(spriteFileName, "Flavour Safari");
                break;
            case AchievementId.eUnlockLevel_281:
                spriteFileName = string.Format(spriteFileName, "Exotic Lands");
                break;
            case AchievementId.eUnlockLevel_301:
                spriteFileName = string.Format(spriteFileName, "Flames of Flavour");
                break;
            case AchievementId.eUnlockLevel_321:
                spriteFileName = string.Format(spriteFileName, "Turkish Delights");
                break;
            case AchievementId.eUnlockLevel_341:
                spriteFileName = string.Format(spriteFileName, "Bustling City Lights");
                break;
            case AchievementId.eEarn_Badges_x:
                spriteFileName = string.Format(spriteFileName, "super,master,fantastic");
                break;
            case AchievementId.eUpgrade_x_chefsTo_lvl_y:
                spriteFileName = string.Format(spriteFileName, "Cheftastic II");
                break;
            case AchievementId.eComplete_Dishes_x:
                spriteFileName = string.Format(spriteFileName, "Cuisine");
                break;
            case AchievementId.eCollect_Chicks_x:
                spriteFileName = string.Format(spriteFileName, "Chick-a-nator");
                break;
            case AchievementId.eClear_Water_Sink_Blockers_x:
                spriteFileName = string.Format(spriteFileName, "Down the Sink");
                break;
            case AchievementId.eClear_Flower_Bed_Blockers_x:
                spriteFileName = string.Format(spriteFileName, "Flower Fobia");
                break;
            case AchievementId.eClear_Cactus_Blockers_x:
                spriteFileName = string.Format(spriteFileName, "Cactus Conundrum");
                break;
            case AchievementId.eClear_Charcoal_x:
                spriteFileName = string.Format(spriteFileName, "charcoal");
                break;
            case AchievementId.eClear_Spiders_x:
                spriteFileName = string.Format(spriteFileName, "Itsy Bitsy Spidey");
                break;
            case AchievementId.eCollect_Cupcakes_x:
                spriteFileName = string.Format(spriteFileName, "Cupcake Collector");
                break;
            case AchievementId.eCollect_Chocolates_x:
                spriteFileName = string.Format(spriteFileName, "Sweet Tooth");
                break;
            case AchievementId.eCollect_Hidden_Candies_x:
                spriteFileName = string.Format(spriteFileName, "Icy Treats");
                break;
            case AchievementId.eClear_Garabage_x:
                spriteFileName = string.Format(spriteFileName, "Garbage Gobbler");
                break;
            case AchievementId.eCollect_Cookies_x:
                spriteFileName = string.Format(spriteFileName, "Cookies");
                break;
            case AchievementId.eCollect_Yummies_x:
                spriteFileName = string.Format(spriteFileName, "Yummie Chaser");
                break;
            case AchievementId.eRemove_Rats_x:
                spriteFileName = string.Format(spriteFileName, "Rat Control");
                break;
            case AchievementId.eRemove_Fungus_Blogs_x:
                spriteFileName = string.Format(spriteFileName, "Fungus");
                break;
            case AchievementId.eCollect_Pumpkins_x:
                spriteFileName = string.Format(spriteFileName, "Pulp Fiction");
                break;
            case AchievementId.eCollect_Crabs_x:
                spriteFileName = string.Format(spriteFileName, "Crab Grabber");
                break;
            case AchievementId.eCollect_Pizza_Slices_x:
                spriteFileName = string.Format(spriteFileName, "Slice of Happiness");
                break;
            case AchievementId.eCollect_Blueberry_Jam_x:
                spriteFileName = string.Format(spriteFileName, "It's Berry awesome");
                break;
            case AchievementId.eCollect_Wobbly_Jelly_x:
                spriteFileName = string.Format(spriteFileName, "Jello-some");
                break;
            case AchievementId.eCollect_Donuts_x:
                spriteFileName = string.Format(spriteFileName, "Donut Give Up");
                break;
            case AchievementId.eCollect_Grocery_Bags_x:
                spriteFileName = string.Format(spriteFileName, "Daliy Supplies");
                break;
            case AchievementId.eCollect_Bread_Toast_x:
                spriteFileName = string.Format(spriteFileName, "Roast n' Toast");
                break;
            case AchievementId.eCollect_Jam_Jars_x:
                spriteFileName = string.Format(spriteFileName, "Jamtastic");
                break;
            case AchievementId.eCollect_Popcorn_Boxes_x:
                spriteFileName = string.Format(spriteFileName, "Crunchy n' Munchy");
                break;
            case AchievementId.eCollect_Stars_x:
                spriteFileName = string.Format(spriteFileName, "Star-struck");
                break;
            case AchievementId.eCleaning_Days_Complete_x:
                spriteFileName = string.Format(spriteFileName, "Clean n' Tidy");
                break;
            case AchievementId.eHighest_Score_In_Level_x:
                spriteFileName = string.Format(spriteFileName, "Top Player");
                break;
            case AchievementId.eComplete_Chefs_Kitchen_Event_x:
                spriteFileName = string.Format(spriteFileName, "Champion");
                break;
            case AchievementId.eRefer_Fantastic_Chefs_To_Friends_x:
                spriteFileName = string.Format(spriteFileName, "Word of Mouth");
                break;
            case AchievementId.eBeatScore:
                spriteFileName = string.Format(spriteFileName, "Top of the Heap");
                break;
            case AchievementId.eShareWithFriends:
                spriteFileName = string.Format(spriteFileName, "Talk of the Town");
                break;
            case AchievementId.eSendHearts:
                spriteFileName = string.Format(spriteFileName, "Sharing is Caring");
                break;
            case AchievementId.eLikeAnnouncementPost:
                spriteFileName = string.Format(spriteFileName, "Admirer");
                break;
            case AchievementId.eSpinWheelSpinCount:
                spriteFileName = string.Format(spriteFileName, "Fortune Finder");
                break;
            case AchievementId.eWinStreak:
                spriteFileName = string.Format(spriteFileName, "On a Roll");
                break;
            default:
                break;
        }
        // The asset is requested as a Texture2D; an asset of another type gives null through the
        // as cast.
        Texture2D goalTexture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eAchievementsAssetBundle, spriteFileName) as Texture2D;
        if (goalTexture != null)
        {
            // Vector2.zero puts the sprite's pivot at the texture's bottom-left corner.
            goalSprite = Sprite.Create((Texture2D)goalTexture, new Rect(0, 0, goalTexture.width, goalTexture.height), Vector2.zero);
        }
        return goalSprite;
    }


    /// <summary>
    /// Sums achieved and claimed stage counts over every value of AchievementId and returns the
    /// difference, the number of reached stages not yet claimed. Claimed flags are counted as
    /// GetAchievedAndClaimedCount counts them, so a claimed stage beyond the first unachieved one
    /// does not lower the result.
    /// </summary>
    public int GetUnClaimedCount()
    {
        int totalAchievedCount = 0;
        int totalClaimedCount = 0;
        foreach (AchievementId achievementId in Enum.GetValues(typeof(AchievementId)))
        {
            AchievedAndClaimedStruct achievedAndClaimedStruct = GetAchievedAndClaimedCount(achievementId);
            totalAchievedCount = totalAchievedCount + achievedAndClaimedStruct.AchievedCountPerAchievement;
            totalClaimedCount = totalClaimedCount + achievedAndClaimedStruct.ClaimedCountPerAchievement;
        }

        int totalUnClaimedCount = totalAchievedCount - totalClaimedCount;
        return totalUnClaimedCount;
    }

    /// <summary>
    /// Sets the claimed flag of one stored stage in place, then saves the whole progress dictionary
    /// through the user config manager. The stage's achieved flag is not checked. An achievement
    /// without an entry, or an index beyond the stored stages, changes nothing, though the save
    /// still runs.
    /// </summary>
    public void SetClaimStatus(AchievementId achievementID,int stageIndex, bool isClaimed)
    {
        string achievementIdKey = ((int)achievementID).ToString();
        if (!RYUtilities.isGameObjectNull(m_userAchivementProgress) &&
            m_userAchivementProgress.ContainsKey(achievementIdKey))
        {

            List<System.Object> totalStageCount =
            RYAchievementDetailManager.SharedInstance().GetProgressData(Convert.ToInt32(achievementID), AchivementProgressParam.eTotalStage, m_userAchivementProgress) as List<System.Object>;
            // Only the upper bound is checked here, so callers must pass a stage index of 0 or
            // more.
            if (stageIndex < totalStageCount.Count)
            {
                Dictionary<string, object> stageContentData = totalStageCount[stageIndex] as Dictionary<string, object>;
                stageContentData[RYAchievementDetailManager.SharedInstance().GetProgressStageKey(AchivementProgressStageParam.eIsClaimed)] = isClaimed;
            }

        }
        RYUserConfigManager.SharedInstance().SaveAchievementProgress(m_userAchivementProgress);
    }

    /// <summary>
    /// Reloads the progress dictionary from the user config manager, then re-runs the stored-data
    /// checks. Call it after the saved progress has been replaced elsewhere.
    /// </summary>
    public void UpdateAchievementData()
    {
        m_userAchivementProgress = RYUserConfigManager.SharedInstance().AchievementProgress;
        AchievementCheckForAllAchivements();
    }
}
