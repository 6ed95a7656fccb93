/*
 * Dialogue identifiers numbered implicitly 0 to 34.
 */
namespace Almevia
{
	/// <summary>
	/// Contains the order of the popups that we show
	/// after showing a specific dialogue.
	/// </summary>
	public enum NextDialogueEnums
	{
		/// <summary>
		/// eRateUs is 0, so an unset field of this type reads as eRateUs, not eNone.
		/// </summary>
		eRateUs,
		eDailyLogin,
		eVersionUpgrade,
		eReferralRewards,
		eFreeCreditNotification,
		eFreeCreditRewards,
		eRobinhoodFreeCreditRewards,
		eAchievementsAutoOpen,
		ePushNotification,
		eSpecialoffers,
		eAutoChefUpgrade,
		eFacebookLogin,
		eFriendBeaten,
		eEnterName,
		eCrewLetsTeamUp,
		eJoinAChefCrew,
		eSpinwheelAutoOpen,
		eNewGameAlert,
		eSpecialChefUnlock,
		eSpecialSingleChefUnlock,
		eGiftTutorial,
		eSpecialEvent,
		eBoosterUnlock,
		eAfter220Level,
		eSubscriptionExpire,
		eSubscriptionDialyLoginGold,
		eChefTutorialCheck,
		eNewWorldUnlock,
		eDeeplinkRewardDialogue,
		eGameSyncDialogue,
		ePromotionalInAppCreditItems,
		eTeamSelectionFromWorldUnlock,
		eJournalDayComplete,
		/// <summary>
		/// eNone sits at 33, not 0, and ePromtionalOffer follows it at 34.
		/// </summary>
		eNone,
		ePromtionalOffer
	}
}
