/*
 * Enums naming parameter slots for achievements: each achievement's definition, each stage's
 * targets and rewards, and a player's progress per stage and overall.
 */
namespace Almevia
{
    public enum AchivementParam
    {
        eAchivementId,
        eAchivementMainTitle,
        eAchivementMainDesc,
        eAchivementRewardType,      // Star or Gold
        eAchivementTotalStages,      // Total Stages in Achivement
        eAchivementOrder
    }
    public enum AchivementStageParam
    {
        eAchivementName,
        eAchivementTargetCount,
        eAchivementOtherTargetCount,
        eAchivementRewardCount,
        eAchivementXpPoints,
        eAchievementGcId
    }

    public enum AchivementProgressStageParam
    {
        /// <summary>
        /// One flag records reaching a stage and a separate one records claiming it.
        /// </summary>
        eIsAchived,
        eIsClaimed
    }

    public enum AchivementProgressParam
    {
        eCurrentProgress,   // 10
        eTotalStage         // 2
    }
}
