/*
 * A leaderboard entry mapped to JSON: id, name, clan, icon, score, level and a reward-claimed
 * flag. Json.NET reads and writes the private fields by their JsonProperty names, while the public
 * getters are JsonIgnore, so each value appears once in JSON.
 */
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    public class GeneralLeaderboard
    {
        [JsonProperty("id")]
        private string mID;

        [JsonProperty("name")]
        private string mName;

        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("clan_name")]
        private string mClanName;

        /// <summary>
        /// Nullable so a missing or null "icon" stays null here; IconID reports that case as 0.
        /// </summary>
        [JsonProperty("icon")]
        private int? mIconID;

        /// <summary>
        /// Nullable for the same reason as the icon; Score reports null as 0.
        /// </summary>
        [JsonProperty("score")]
        private long? mScore;

        [JsonProperty("level")]
        private int mLevel;

        [JsonProperty("reward_claimed")]
        private bool mIsRewardClaimed;

        /// <summary>
        /// The constructor takes no clan ID, so mClanID is left null by it.
        /// </summary>
        public GeneralLeaderboard(string inID, string inName, string inClanName, int inIconID, long inScore, int inLevel, bool inIsRewardClaimed)
        {
            mID = inID;
            mName = inName;
            mClanName = inClanName;
            mIconID = inIconID;
            mScore = inScore;
            mLevel = inLevel;
            mIsRewardClaimed = inIsRewardClaimed;
        }

        [JsonIgnore]
        public string ID
        {
            get { return mID; }
        }

        [JsonIgnore]
        public string Name
        {
            get { return mName; }
        }

        [JsonIgnore]
        public string ClanName
        {
            get { return mClanName; }
        }

        [JsonIgnore]
        public int IconID
        {
            get { return (mIconID == null)? 0 : (int)mIconID; }
        }

        [JsonIgnore]
        public long Score
        {
            get { return (mScore == null) ? 0 : (long)mScore; }
        }

        [JsonIgnore]
        public int Level
        {
            get { return mLevel; }
        }

        [JsonIgnore]
        public string ClanID
        {
            get { return mClanID; }
        }

        [JsonIgnore]
        public bool RewardClaimed
        {
            get { return mIsRewardClaimed; } 
        }
    }
}
