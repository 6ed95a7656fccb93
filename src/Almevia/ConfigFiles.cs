/*
 * Configuration set identifiers numbered implicitly, from eNone at 0 through eBadgeChestConfig at
 * 37.
 */
namespace Almevia
{
    /// <summary>
    /// Enums Config Files
    /// </summary>
    public enum ConfigFiles
    {
        /// <summary>
        /// As value 0, eNone is also what an unset field of this type holds.
        /// </summary>
        eNone,
        eLevelDetails,
        eAdsDisplayDetails,
        eLocalNotifDetails,
        eIapRobinDetails,
        eGameSettings,
        eVirtualItemsDetails,
        eKitchenSetDetails,
        eRecipeDetails,
        eChefDetails,
        eChefBoosterDetails,
        eTutorialDetails,
        eRewardDetails,
        eVersionUpgrade,
        eIAPDetails,
        eSkillDetails,
        eChefBoxDetails,
        eApplianceDetails,
        eOfferDetails,
        eInitialProfile,
        ePayGateDetails,
        eAchievementDetails,
        eRecipeBundle,
        eGiftConfig,
        eSoundConfig,
        eHintDetails,
        eSpecialEvent,
        eChefJournal,
        eSpecialOfferDetailsBundle,
        eAnnoucementConfig,
        eSubscription,
        eGridAssetBundle,
        eDailyLoginConfig,
        eRobinhoodChurnCondition,
        eInappPromotionConfig,
        eChefCrewConfig,
        eTournamentConfig,
        /// <summary>
        /// Last member, value 37; entries appended after it take 38 and up, while an insertion
        /// above would shift every later value by one.
        /// </summary>
        eBadgeChestConfig
    }
}
