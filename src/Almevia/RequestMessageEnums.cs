/*
 * Response status codes and request message type codes, each member pinned to a fixed integer by
 * explicit starting values.
 */
using System;

namespace Almevia
{
	/// <summary>
	/// Enum type for the result of the response
	/// </summary>
	public enum eResponseStatus
	{
		Success = 301,
		Failure,
		/// <summary>
		/// Set to 320, leaving 303 to 319 without a member.
		/// </summary>
		FailedToConnect = 320,
	}

	/// <summary>
	/// Request message types
	/// </summary>
    public enum eRequestMessageType
    {
        GameConfig = 104,
        RedeemFreeOffer,
        VerifyReceipt,
        ServerTime,
        /// <summary>
        /// Restarts at 101, filling 101 to 103 below the 104 to 107 run above; without the explicit
        /// 108 on BestGame, it would take 104 and duplicate GameConfig.
        /// </summary>
        PushNotification = 101,
        SetProgress,
        GetProgress,
        BestGame = 108,
        RequestGift,
        UpdateGift,
        GetGifts,
        GetGiftCount,
        SetLeaderboard,
        GetLeaderboard,
	    GetFriendLevels,
        dumpUserPlayData,
        SetLeaderboardForSpecialEvent,
        GetLeaderboardForSpecialEvent,
        GetAppleWatchConfig,
        /// <summary>
        /// Explicit 121 leaves 120 without a member; numbering continues up to GetVolatileData at
        /// 134.
        /// </summary>
        GetAppleWatchRewards = 121,
        ClearAppleWatchRewards,
        PushNotificationMessage,
        UpdateIAPDetails,
	    UpdateSpecialEventDetail,
        SendDDNAid,
        GetAnnouncements,
        LikedOnPost,
        LikesCount,
        DeepLinkOffer,
        ErrorAnalysis,
        FetchAttributionStatus,
        SetVolatileData,
        GetVolatileData
    }
}
