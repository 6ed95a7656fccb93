using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Member record; role is a raw int here.
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// "id": The ID of the member
        /// </summary>
        [JsonProperty("id")]
        private string mID;

        /// <summary>
        /// "name": The member name
        /// </summary>
        [JsonProperty("name")]
        private string mName;

        /// <summary>
        /// "joined_on": TimeStamp of the member joined
        /// </summary>
        [JsonProperty("joined_on")]
        private long mJoinedTimeStamp;

        /// <summary>
        /// "role":  The role of the member
        /// </summary>
        [JsonProperty("role")]
        private int mRole;

        /// <summary>
        /// "score": The current score of the member
        /// </summary>
        [JsonProperty("score")]
        private long mScore;

        /// <summary>
        /// "online": True if the member is online. Useful for the display
        /// </summary>
        [JsonProperty("online")]
        private bool mIsOnline;

        /// <summary>
        /// "helps_given": The total helps given by the member, to the clan members to help increase the score 
        /// the member or clan member.
        /// </summary>
        [JsonProperty("helps_given")]
        private long mHelpsGiven;

        /// <summary>
        /// The last parameter is the join timestamp, even though the field is declared first.
        /// </summary>
        public MemberInfo(string inID, string inName, int inRole, 
                          long inScore, bool isOnline, long inHelpsGiven, long inJoinedOn)
        {
            mID = inID;
            mName = inName;
            mRole = inRole;
            mScore = inScore;
            mIsOnline = isOnline;
            mHelpsGiven = inHelpsGiven;
            mJoinedTimeStamp = inJoinedOn;
        }

        /// <summary>
        /// "id": The ID of the member
        /// </summary>
        /// <returns>The Member ID</returns>
        [JsonIgnore]
        public string ID
        {
            get { return mID; }
        }

        /// <summary>
        /// "name": The member name
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get { return mName; }
        }


        /// <summary>
        /// "role":  The role of the member
        /// </summary>
        [JsonIgnore]
        public int Role
        {
            get { return mRole; }
        }

        /// <summary>
        /// "score": The current score of the member
        /// </summary>
        [JsonIgnore]
        public long Score
        {
            get { return mScore; }
        }

        /// <summary>
        /// "online": True if the member is online. Useful for the display
        /// </summary>
        [JsonIgnore]
        public bool IsOnline
        {
            get { return mIsOnline; }
        }

        /// <summary>
        /// "helps_given": The total helps given by the member, to the clan members to help increase the score 
        /// the member or clan member.
        /// </summary>
        [JsonIgnore]
        public long HelpsGiven
        {
            get { return mHelpsGiven; }
        }

        [JsonIgnore]
        public long JoinedOn
        {
            get { return mJoinedTimeStamp; }
        }
    }
}
