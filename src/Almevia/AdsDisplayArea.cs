/*
 * Enums for the ad system: the kind of ad, the screen where it shows, and keys for per-placement
 * settings.
 */
namespace Almevia
{
    public enum AdsType
    {
        eInterstitial, // INTERSTITIAL ADS
        eNativeAds,    // NATIVE ADS  

        eRewardedVideo,  // REWARDED VIDEO
        ePromotionGames // show in watch video and ask life screen time to time
    }



    public enum AdsDisplayArea
    {
        eAskLife,
        eSpinWheel,   
        //INTERESTITIAL ADS
        eInterestitialInChefScreen,
        //INTERESTITIAL ADS
        eInterestitialInIAPScreen = 4, 
        // INTERESTITIAL ADS
        eInterestitialInLevelCompleteScreen,

        // NATIVE ADS

        eFBMessageInBox,
                /// <summary>
                /// With eInterestitialInIAPScreen pinned to 4, the value 3 names no area and this
                /// member is 7; inserting members above shifts those that follow.
                /// </summary>
                eNativeAdsOnLevelMap,
        eNativeAdsOnAchievementScreen,
        eSettingsScreen,
        eDailyLogin
    }

    /// <summary>
    /// Setting keys per placement: how many ads are required and the level range where that
    /// placement applies.
    /// </summary>
    public enum AdsDisplayInfo
    {
        eRewardedAdsRequiredInSpinWheel,
        eRewardedAdsRequiredInOutOflifeDialogue,
        eRewardedAdsRequiredLevelInSpinWheel,
        eLevelRangeForSpinWheel,
        eLevelRangeForAskLife,
        eInterestitialAdsRequiredInIapGold,
        enterestitialAdsRequiredInIapStar,
        eInterestitialAdsRequiredInChefScreen,
        eInterestitialAdsRequiredInLevelComplete,
        eLevelRangeForLevelCompleteAds,
        eLevelRangeForIapAds,
        eLevelRangeForChefScreenAds,

        eNativeAdsRequiredInLevelMap,
        eNativeAdsRequiredInAchievementsScreen,
        eNativeAdsRequiredInMsgInboxScreen,
        eLevelRangeForNativeAdsInLevelMap,
        eLevelRangeForNativeAdsInAchievementsScreen,
        eLevelRangeForNativeAdsInMsgInboxScreen,

        /// <summary>
        /// Keys for which list cell holds a native ad on the inbox and achievements screens.
        /// </summary>
        eCellNoTOdisplayNativeAdsInMsgInboxScreen,
        eCellNoTOdisplayNativeAdsInAchievementsScreen
    }
}
