using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Adds platform ids. The JSON keys are lowercase "fbid", "gcid" and "gpgsid", not the
    /// camelCase shown in the summaries.
    /// </summary>
    public class MemberInfoAdvanced : MemberInfo
    {
        /// <summary>
        /// "fbId": Facebook ID of the member, Used by the server to sync the Facebook friends in a clan
        /// </summary>
        [JsonProperty("fbid")]
        private string mFbID;

        /// <summary>
        /// "gcId": GameCenter ID of the member, Used by the server to send notifications Useful for iOS users 
        /// </summary>
        [JsonProperty("gcid")]
        private string mGcID;

        /// <summary>
        /// "gpgsId": GPGS ID of the member, Used by the server to send notifications, Useful for Android users
        /// </summary>
        [JsonProperty("gpgsid")]
        private string mGpgsID;

        /// <summary>
        /// The platform ids come first, then the base member parameters.
        /// </summary>
        public MemberInfoAdvanced(string inFbID,
                                  string inGcID, string inGpgsID,
                                  string inID, string inName, int inRole, long inScore, 
                                  bool isOnline, long inHelpsGiven, long inJoinedOn) : base(inID, inName, inRole, inScore,
                                                                                            isOnline, inHelpsGiven, inJoinedOn)
        {
            mFbID = inFbID;
            mGcID = inGcID;
            mGpgsID = inGpgsID;
        }

        /// <summary>
        /// "fbId": Facebook ID of the member, Used by the server to sync the Facebook friends in a clan
        /// </summary>
        [JsonIgnore]
        public string FbId
        {
            get { return mFbID; }
        }

        /// <summary>
        /// "gcId": GameCenter ID of the member, Used by the server to send notifications Useful for iOS users 
        /// </summary>
        [JsonIgnore]
        public string GcId
        {
            get { return mGcID; }
        }

        /// <summary>
        /// "gpgsId": GPGS ID of the member, Used by the server to send notifications, Useful for Android users
        /// </summary>
        [JsonIgnore]
        public string GpgsId
        {
            get { return mGpgsID; }
        }

    }
}
