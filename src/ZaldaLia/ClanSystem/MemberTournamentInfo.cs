/*
 * One member's tournament entry mapped to JSON: player id, name, score and whether the reward was
 * claimed, each exposed by a read-only getter.
 */
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    public class MemberTournamentInfo
    {
        /// <summary>
        /// The getters are JsonIgnore, so only these four fields and their JSON names take part in
        /// serialization.
        /// </summary>
        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("name")]
        private string mPlayerName;

        [JsonProperty("score")]
        private long mScore;

        [JsonProperty("reward_claimed")]
        private bool mIsRewardClaimed;

        /// <summary>
        /// Private, so no code outside this class can call it directly.
        /// </summary>
        private MemberTournamentInfo(string inPlayerID, string inPlayerName, int inScore, bool isRewardClaimed)
        {
            mPlayerID = inPlayerID;
            mPlayerName = inPlayerName;
            mScore = inScore;
            mIsRewardClaimed = isRewardClaimed;
        }

        [JsonIgnore]
        public string PlayerID
        {
            get { return mPlayerID; }
        }

        [JsonIgnore]
        public string PlayerName
        {
            get { return mPlayerName; }
        }

        [JsonIgnore]
        public long Score
        {
            get { return mScore; }
        }

        [JsonIgnore]
        public bool IsRewardClaimed
        {
            get { return mIsRewardClaimed; }
        }
    }
}
