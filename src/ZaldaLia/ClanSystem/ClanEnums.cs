/*
 * Enums for the clan system: chat message kinds, join approval, clan openness, leaderboard and
 * tournament scope, roles, server request codes and status codes.
 */
namespace ZaldaLia.ClanSystem
{
	public enum ChatMessageType
	{
		eNone,
		eWantsToJoinClan,
		eJoinedClan,
		eLeftClan,
		eRequestedResource,
		eEditedClanInfo,
		eChangedRole,
		eCreditedResource,
		eEditedPlayerInfo,
		eEmote,
		eTextMessage,
		eRejectedJoinClan,
		eCreatedClan
	}

	/// <summary>
	/// Values start at 1, so a zero-initialized value matches no member.
	/// </summary>
	public enum ClanApprovalStatus
	{
		eRejected = 1,
		ePending = 2,
		eApproved = 3
	}

	public enum ClanType
	{
		eNone,
		eOpen,
		eClosed
	}

	public enum LeaderBoardType
	{
		eNone,
		eIntraClanLeaderBoard,
		eInterClanLeaderBoard
	}

	/// <summary>
	/// Each status occupies its own bit, 1 through 64, so eFailed | eExpired gives 12.
	/// </summary>
	public enum RequestStatus
	{
		eWaiting = 1,
		eProcessing = 2,
		eFailed = 4,
		eExpired = 8,
		eSuccess = 16,
		eSuspended = 32,
		ePaused = 64
	}

	public enum Role
	{
		eNone,
		eAdmin,
		eMember
	}

	internal enum ServerMessageType
	{
		/// <summary>
		/// Request codes run from 99 to 120 with gaps at 108, 112 and 119.
		/// </summary>
		eRefreshToken = 99,
		eSearchClan = 100,
		eJoinClan = 101,
		eJoinClanAcknowledgement = 102,
		eDeleteRequestDocument = 103,
		eClanDetails = 104,
		eMemberDetails = 105,
		eUpdatePlayerDetails = 106,
		eCreateOrEditClan = 107,
		eMemberStatusOrClanExit = 109,
		eSendMessage = 110,
		eGetMessages = 111,
		eModifyOrDeleteMessage = 113,
		eCreateTournament = 114,
		eGetTournamentIDs = 115,
		eGetTournament = 116,
		eGetTournamentLeaderBoard = 117,
		eUpdateTournamentDetails = 118,
		eGetGeneralLeaderboard = 120
	}

	/// <summary>
	/// Not in numeric order: eAlreadyAMember is 208 but follows 209, and 200 is success.
	/// </summary>
	public enum ServerStatusCode
	{
		eSessionExpired = 198,
		eInvalidToken = 199,
		eOk = 200,
		eHashUnchanged = 204,
		eJoinClanRejected = 205,
		eJoinClanNoResponse = 206,
		eClanFullCantJoin = 209,
		eAlreadyAMember = 208,
		eBannedCantJoin = 210,
		eTournamentTargetAlreadyReached = 218,
		eTorunamentRewardAlreadyClaimed = 220,
		eInvalidClan = 221,
		eInvalidTournament = 222,
		eInvalidPlayer = 223,
		eInvalidMember = 224,
		eInvalidTargetMessage = 225,
		eAlreadyRequestedToJoin = 226,
		eUnAuthorized = 401,
		eError = 500
	}

	public enum TournamentType
	{
		eNone,
		eIntraClan,
		eInterClan,
		eIndividual
	}
}
