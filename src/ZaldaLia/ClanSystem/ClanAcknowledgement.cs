using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Join-request outcome.
    /// </summary>
    public class ClanAcknowledgement
    {
        /// <summary>
        /// "clan_id": The id of the clan of which the member has sent the request
        /// </summary>
        [JsonProperty("clan_id")]
        private string mClanID;

        /// <summary>
        /// Never set by the constructor; filled only on deserialization.
        /// </summary>
        [JsonProperty("player_id")]
        private string mPlayerID;

        /// <summary>
        /// "request_id": The id of the request
        /// </summary>
        [JsonProperty("request_id")]
        private string mRequestID;

        /// <summary>
        /// "status": The approval status
        /// </summary>
        [JsonProperty("status")]
        private ClanApprovalStatus mStatus;

        /// <summary>
        /// PlayerID is left null here.
        /// </summary>
        public ClanAcknowledgement(string inClanID,
                                   string inRequestID, ClanApprovalStatus inStatus)
        {
            mClanID = inClanID;
            mRequestID = inRequestID;
            mStatus = inStatus;
        }

        /// <summary>
        /// "clan_id": The id of the clan of which the member has sent the request
        /// </summary>
        /// <returns>The ID of the clan</returns>
        [JsonIgnore]
        public string ClanID
        {
            get { return mClanID; }
        }

        /// <summary>
        /// "request_id": The id of the request
        /// </summary>
        /// <returns>The ID of the request</returns>
        [JsonIgnore]
        public string RequestID
        {
            get { return mRequestID; } 
        }

        /// <summary>
        /// "status": The approval status
        /// </summary>
        /// <returns>THe Approval status</returns>
        [JsonIgnore]
        public ClanApprovalStatus Status
        {
            get { return mStatus; }
        }

        [JsonIgnore]
        public string PlayerID
        {
            get { return mPlayerID; }
        }
    }
}
