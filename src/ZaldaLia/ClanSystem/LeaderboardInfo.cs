/*
 * A clan's leaderboard entry read from JSON: clan id, name, icon and score, each exposed by a
 * read-only getter.
 */
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    public class LeaderboardInfo
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("name")]
        private string mClanName;

        [JsonProperty("icon")]
        private int mIcon;

        [JsonProperty("score")]
        private long mScore;

        /// <summary>
        /// Private, so only code inside this class or Json.NET, which this attribute directs to
        /// this constructor, can create instances.
        /// </summary>
        [JsonConstructor]
        private LeaderboardInfo(string inClanID, string inClanName, int inIcon, long inScore)
        {
            mClanID = inClanID;
            mClanName = inClanName;
            mIcon = inIcon;
            mScore = inScore;
        }

        [JsonIgnore]
        public string ClanID
        {
            get { return mClanID; }
        }

        [JsonIgnore]
        public string ClanName
        {
            get { return mClanName; }
        }

        [JsonIgnore]
        public int Icon
        {
            get { return mIcon; }
        }

        [JsonIgnore]
        public long Score
        {
            get { return mScore; }
        }
    }
}
