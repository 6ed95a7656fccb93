using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Basic clan record. Fields are private with JsonProperty, and the getters are JsonIgnore so
    /// each value is written only once.
    /// </summary>
    public class ClanInfo
    {
        /// <summary>
        /// "id":  The ID of the clan
        /// </summary>
        [JsonProperty("id")]
        private string mID;

        /// <summary>
        /// "name":  The Name of the clan
        /// </summary>
        [JsonProperty("name")]
        private string mName;

        /// <summary>
        /// "icon":  The Icon ID of the clan
        /// </summary>
        [JsonProperty("icon")]
        private int mIconID;

        /// <summary>
        /// "cur_cap": The current strength of the clan 
        /// </summary>
        [JsonProperty("cur_cap")]
        private int mStrength;

        /// <summary>
        /// "max_cap": The maximum strenfth of the clan
        /// </summary>
        [JsonProperty("max_cap")]
        private int mCapacity;

        /// <summary>
        /// "manual_creation": If this is true, the clan is a bot clan. 
        /// Do not try to perfrom any action if the clan is a bot clan.
        /// </summary>
        [JsonProperty("manual_creation")]
        private bool mBotClan;

        /// <summary>
        /// The parameters come in a different order from the field assignments; match by name, not
        /// position.
        /// </summary>
        public ClanInfo(string inID, string inName, int inIconID, int inStrength, int inCapacity, bool inBotClan)
        {
            mID = inID;
            mName = inName;
            mIconID = inIconID;
            mCapacity = inCapacity;
            mBotClan = inBotClan;
            mStrength = inStrength;
        }

        /// <summary>
        /// "id":  The ID of the clan
        /// </summary>
        /// <returns>The ID of the clan</returns>
        [JsonIgnore]
        public string Id
        {
            get { return mID; }
        }

        /// <summary>
        /// "name":  The Name of the clan
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// "icon":  The Icon ID of the clan
        /// </summary>
        [JsonIgnore]
        public int IconId
        {
            get { return mIconID; }
        }

        /// <summary>
        /// "cur_cap": The current strength of the clan 
        /// </summary>
        /// <returns>Returns the current strength of the clan </returns>
        [JsonIgnore]
        public int CurrentStrength
        {
            get { return mStrength; }
        }

        /// <summary>
        /// "manual_creation": If this is true, the clan is a bot clan. 
        /// Do not try to perfrom any action if the clan is a bot clan.
        /// </summary>
        /// <returns>True, if the clan is a bot clan, false otherwise</returns>
        [JsonIgnore]
        public bool BotClan
        {
            get { return mBotClan; }
        }

        /// <summary>
        /// "max_cap": The maximum strenfth of the clan
        /// </summary>
        /// <returns>Returns the maximum strength of the clan</returns>
        [JsonIgnore]
        public int MaxCapacity
        {
            get { return mCapacity; }
        }
    }
}
