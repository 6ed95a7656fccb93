using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// A clan server reply: {"message_type": n, "message_data": {"status": 200, ...}}; Data is the
    /// "message_data" object.
    /// </summary>
    public class ServerResponse<T>
    {
        [JsonProperty("message_data")]
        private T mData;

        [JsonIgnore]
        public T Data
        {
            get { return mData; }
        }
    }

    /// <summary>
    /// The fields every reply carries; the replies of calls that return nothing more are read as this.
    /// </summary>
    public class ServerBasicData
    {
        [JsonProperty("status")]
        private ServerStatusCode mStatus;

        public ServerBasicData()
        {
        }

        public ServerBasicData(ServerStatusCode inStatus)
        {
            mStatus = inStatus;
        }

        [JsonIgnore]
        public ServerStatusCode Status
        {
            get { return mStatus; }
        }
    }

    /// <summary>
    /// Reply to the refresh token call; ClanManager sends the token as the bearer of later calls.
    /// </summary>
    public class RefreshTokenServerInfo : ServerBasicData, ISessionToken
    {
        [JsonProperty("token")]
        private string mToken;

        [JsonProperty("expiry")]
        private int mExpiryDurationInMinutes;

        [JsonIgnore]
        public string Token
        {
            get { return mToken; }
        }

        [JsonIgnore]
        public int ExpiryDurationInMinutes
        {
            get { return mExpiryDurationInMinutes; }
        }
    }

    /// <summary>
    /// Reply to the clan details, join, create, edit and role calls. A join that waits for
    /// approval gives only "request_id"; otherwise "clan" and "clan_status" describe the clan.
    /// </summary>
    public class ServerResponseClanDetails : ServerBasicData
    {
        [JsonProperty("clan")]
        private ClanInfoAdvanced mClanInfo;

        [JsonProperty("clan_status")]
        private ClanStatus mClanStatus;

        [JsonProperty("request_id")]
        private string mRequestID;

        /// <summary>
        /// "clan_id": the clan a pending join request was sent to
        /// </summary>
        [JsonProperty("clan_id")]
        private string mRequestedClanID;

        public ServerResponseClanDetails(ClanInfoAdvanced inClanInfo, ClanStatus inClanStatus, string inRequestID,
                                         string inRequestedClanID, ServerStatusCode inStatus) : base(inStatus)
        {
            mClanInfo = inClanInfo;
            mClanStatus = inClanStatus;
            mRequestID = inRequestID;
            mRequestedClanID = inRequestedClanID;
        }

        [JsonIgnore]
        public ClanInfoAdvanced ClanInfo
        {
            get { return mClanInfo; }
        }

        [JsonIgnore]
        public ClanStatus CurrentClanStatus
        {
            get { return mClanStatus; }
        }

        [JsonIgnore]
        public string RequestID
        {
            get { return mRequestID; }
        }
    }

    /// <summary>
    /// Reply to the clan search call.
    /// </summary>
    public class ServerResponseClanSearch : ServerBasicData
    {
        [JsonProperty("clans")]
        private List<ClanInfoAdvanced> mClans;

        [JsonIgnore]
        public ReadOnlyCollection<ClanInfoAdvanced> Clans
        {
            get { return (mClans == null) ? null : mClans.AsReadOnly(); }
        }
    }

    /// <summary>
    /// Reply to the member details call.
    /// </summary>
    public class ServerResponseMemberDetails : ServerBasicData
    {
    }

    /// <summary>
    /// Reply to the join acknowledgement call: the state of each join request of the player.
    /// </summary>
    public class ServerResponseJoinClanAcknowledgement : ServerBasicData
    {
        [JsonProperty("acknowledgements")]
        private List<ClanAcknowledgement> mAcknowledgements;

        [JsonIgnore]
        public ReadOnlyCollection<ClanAcknowledgement> AcknowledgementStatus
        {
            get { return (mAcknowledgements == null) ? null : mAcknowledgements.AsReadOnly(); }
        }
    }

    /// <summary>
    /// Reply to the get messages call; "server_time" is the server's time stamp, to compare with
    /// each message's "delete_after".
    /// </summary>
    public class ServerResponseGetMessages : ServerBasicData
    {
        [JsonProperty("hash")]
        private string mChatHash;

        [JsonProperty("messages")]
        private List<MessageInfo> mMessages;

        [JsonProperty("server_time")]
        private long mCurrentServerTime;

        public ServerResponseGetMessages(string inChatHash, List<MessageInfo> inMessages, ServerStatusCode inStatus) : base(inStatus)
        {
            mChatHash = inChatHash;
            mMessages = inMessages;
        }

        [JsonIgnore]
        public string ChatHash
        {
            get { return mChatHash; }
        }

        [JsonIgnore]
        public ReadOnlyCollection<MessageInfo> Messages
        {
            get { return (mMessages == null) ? null : mMessages.AsReadOnly(); }
        }

        [JsonIgnore]
        public long CurrentServerTime
        {
            get { return mCurrentServerTime; }
        }
    }

    /// <summary>
    /// Reply to the leaderboard calls.
    /// </summary>
    public class ServerResponseLeaderboard : ServerBasicData
    {
        [JsonProperty("leaderboard")]
        private List<GeneralLeaderboard> mLeaderboard;

        [JsonIgnore]
        public ReadOnlyCollection<GeneralLeaderboard> Leaderboard
        {
            get { return (mLeaderboard == null) ? null : mLeaderboard.AsReadOnly(); }
        }
    }

    /// <summary>
    /// Reply to the create tournament call.
    /// </summary>
    public class ServerResponseCreateTournment : ServerBasicData
    {
        [JsonProperty("tournament_id")]
        private string mTournamentID;

        /// <summary>
        /// "unique_id": the id the server gave the player for individual tournaments
        /// </summary>
        [JsonProperty("unique_id")]
        private string mUniqueID;

        [JsonIgnore]
        public string TournamanentID
        {
            get { return mTournamentID; }
        }

        [JsonIgnore]
        public string UniqueID
        {
            get { return mUniqueID; }
        }
    }

    /// <summary>
    /// Reply to the tournament ids call: the tournaments of the player's clan.
    /// </summary>
    public class ServerResponseTournamentIds : ServerBasicData
    {
        [JsonProperty("tournaments")]
        private List<TournamentBasicDetails> mTournaments;

        [JsonIgnore]
        public List<TournamentBasicDetails> TournamentsBasicDetails
        {
            get { return mTournaments; }
        }
    }

    public class TournamentBasicDetails
    {
        [JsonProperty("id")]
        private string mTournamentID;

        [JsonProperty("template_id")]
        private int mTemplateID;

        [JsonIgnore]
        public string TournamentID
        {
            get { return mTournamentID; }
        }

        [JsonIgnore]
        public int TemplateID
        {
            get { return mTemplateID; }
        }
    }

    /// <summary>
    /// Reply to the get tournament call.
    /// </summary>
    public class ServerResponseTournamentDetails : ServerBasicData
    {
        [JsonProperty("tournament")]
        private TournamentInfo mTournament;

        [JsonIgnore]
        public TournamentInfo TournamentDetail
        {
            get { return mTournament; }
        }
    }

    /// <summary>
    /// One tournament as the server keeps it: "score" is the clan's total so far, "unlock_time"
    /// the start in seconds since 1970.
    /// </summary>
    public class TournamentInfo
    {
        [JsonProperty("id")]
        private string mTournamentID;

        [JsonProperty("template_id")]
        private int mTemplateID;

        [JsonProperty("type")]
        private TournamentType mType;

        [JsonProperty("target")]
        private long mTarget;

        [JsonProperty("score")]
        private long mScore;

        [JsonProperty("unlock_time")]
        private long mUnlockTime;

        [JsonProperty("expired")]
        private bool mExpired;

        [JsonIgnore]
        public string TournamentID
        {
            get { return mTournamentID; }
        }

        [JsonIgnore]
        public int TournamentTemplateID
        {
            get { return mTemplateID; }
        }

        [JsonIgnore]
        public TournamentType TournamentType
        {
            get { return mType; }
        }

        [JsonIgnore]
        public long Target
        {
            get { return mTarget; }
        }

        [JsonIgnore]
        public long Score
        {
            get { return mScore; }
        }

        [JsonIgnore]
        public long UnlockTime
        {
            get { return mUnlockTime; }
        }

        [JsonIgnore]
        public bool Expired
        {
            get { return mExpired; }
        }
    }
}
