namespace RensaVo
{
	/// <summary>
	/// What a RensaVoEventsManager call returns at once, before any server reply.
	/// </summary>
	public enum STEResult
	{
		Success,
		Failure,
		InvalidEvent,
		InvalidParameters,
		NoNetwork,
		SDKNotInitialized
	}

	/// <summary>
	/// Transport result of one request (STEServerResponse.m_status).
	/// </summary>
	public enum eSTEResponseStatus
	{
		Success,
		Failure,
		FailedToConnect
	}

	/// <summary>
	/// The "status" inside a reply's "message_data" (see STEServerConstants).
	/// </summary>
	public enum eServerResponseStatus
	{
		Success = STEServerConstants.kREQUESTKEY_STATUS_SUCCESS,
		Failure = STEServerConstants.kREQUESTKEY_STATUS_FAILUE
	}

	public enum eSTEServerType
	{
		live_server,
		stage_server,
		development_server
	}

	/// <summary>
	/// An event's "type", sent as its number.
	/// </summary>
	public enum STEventType
	{
	}

	/// <summary>
	/// The "message_type" of a request, and of the reply the server sends back for it. Each
	/// request is listed with its reply; the server answers a request that has no reply of its
	/// own with the request's number.
	/// </summary>
	public enum eSTEMessageType
	{
		eReq_InitSDK = 1,
		eRsp_InitSDK = 2,
		eReq_Settings = 3,
		eRsp_Settings = 4,
		eReq_HasCampain = 5,
		eRsp_HasCampain = 6,
		eReq_Campain_Reached = 7,
		eRsp_Reached = 8,
		eReq_Campain_Viewed = 9,
		eRsp_Viewed = 10,
		eReq_Campain_Converted = 11,
		eRsp_Converted = 12,
		/// <summary>Replied to with EReq_CampainPushReceived.</summary>
		eReq_Campain_Push_Recieved = 13,
		EReq_CampainPushReceived = 14,
		/// <summary>A triggered (live) event list; replied to with eRsp_TrackBatchEvent.</summary>
		eReq_TrackEvent = 15,
		eRsp_TrackBatchEvent = 16,
		/// <summary>The saved event batch; replied to with eRsp_Track_Batched_Events.</summary>
		eReq_Track_BatchEvent = 17,
		eRsp_Track_Batched_Events = 18,
		eReq_TrackIAPEvent = 19,
		eRsp_TrackIAPEvent = 20,
		/// <summary>The saved purchase batch; replied to with eRsp_Track_BatchEvent, which clears
		/// the batch, and with eRsp_Track_Batch_IAPEvent when a campaign comes with it.</summary>
		eReq_Track_Batch_IAPEvent = 21,
		eRsp_Track_BatchEvent = 22,
		eRsp_Track_Batch_IAPEvent = 23,
		eReq_Analytics = 24,
		eRsp_Analytics = 25,
		/// <summary>Replied to with eRsp_Unregister_device.</summary>
		eReq_Reg_PushToken = 26,
		eReq_Is_Push_Registered = 27,
		eRsp_Unregister_device = 28,
		eReq_ChurnDetails = 29,
		eRsp_ChurnDetails = 30,
		eReq_Set_UserDetails = 31,
		/// <summary>Replied to with EReq_Reset_custom_userid, which starts the session counts anew.</summary>
		eReq_Game_Sync = 32,
		EReq_Reset_custom_userid = 33,
		eReq_Game_Launch_Complete = 34,
		eReq_Console_Log = 35,
		EReq_PostMLDetails = 36
	}
}
