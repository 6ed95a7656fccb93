/*
 * Eleven inbox item sources numbered 0 to 10, with eDailyLoginReward first at 0.
 */
namespace Almevia
{
    public enum NewInboxItemSourceEnum
    {
        eDailyLoginReward,
        eLevelMapGiftBox,
        eSpinWheel,
        eCustomerSupportGift,
        eAppleWatchReward,
        eFacebookFriendGift,
        eRewardedAds,
	    eSpecialEventReward,
        eClanHelp,
        eTournamentReward,
        eBadgeChest
    }
}
