using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Clan hash paired with a player id.
    /// </summary>
    public class ClanStatus
    {
        /// <summary>
        /// "hash": The hash value of the clan
        /// </summary>
        [JsonProperty("hash")]
        private string mClanHash;

        /// <summary>
        /// "player_id": The ID of the player
        /// </summary>
        [JsonProperty("player_id")]
        private string mPlayerID;

        /// <summary>
        /// Both values are stored as given, with no checks.
        /// </summary>
        public ClanStatus(string inClanHash,
                          string inPlayerID)
        {
            mClanHash = inClanHash;
            mPlayerID = inPlayerID;
        }

        /// <summary>
        /// "hash": The hash value of the clan
        /// </summary>
        /// <returns>The hash value of the clan</returns>This value can be used for comparing wiuth other clan hash.
        [JsonIgnore]
        public string ClanHash
        {
            get { return mClanHash; }
        }

        /// <summary>
        /// "player_id": The ID of the player
        /// </summary>
        /// <returns>The Id of the player</returns>
        [JsonIgnore]
        public string PlayerID
        {
            get { return mPlayerID; }
        }
    }
}
