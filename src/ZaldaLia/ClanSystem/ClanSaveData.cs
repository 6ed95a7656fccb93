using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// What the clan system keeps between runs, handed to IClanDataHandler: the player's clan and
    /// member id, or the pending join request and the clans it was sent to.
    /// </summary>
    public class ClanSaveData
    {
        [JsonProperty("clan_id")]
        private string mClanId;

        [JsonProperty("player_id")]
        private string mPlayerId;

        [JsonProperty("request_id")]
        private string mRequestId;

        [JsonProperty("requested_clan_ids")]
        private string[] mRequestedClanIds;

        public ClanSaveData(string inClanId, string inPlayerId, string inRequestId, string[] inRequestedClanIds)
        {
            ChangeDetails(inClanId, inPlayerId, inRequestId, inRequestedClanIds);
        }

        public void ChangeDetails(string inClanId, string inPlayerId, string inRequestId, string[] inRequestedClanIds)
        {
            mClanId = inClanId;
            mPlayerId = inPlayerId;
            mRequestId = inRequestId;
            mRequestedClanIds = inRequestedClanIds;
        }

        [JsonIgnore]
        public string ClanId
        {
            get { return mClanId; }
        }

        [JsonIgnore]
        public string PlayerId
        {
            get { return mPlayerId; }
        }

        [JsonIgnore]
        public string RequestId
        {
            get { return mRequestId; }
        }

        [JsonIgnore]
        public string[] RequestedClanIds
        {
            get { return mRequestedClanIds; }
        }
    }
}
