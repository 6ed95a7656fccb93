using System.ComponentModel;
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Empty base type for request bodies.
    /// </summary>
    public class ClientRequestData
    {
        public ClientRequestData()
        {
        }
    }

    /// <summary>
    /// Search request body; the serializer leaves out empty and default fields.
    /// </summary>
    class ClientRequestClanSearch : ClientRequestData
    {
        /// <summary>
        /// "name": The name of the clan to be searched
        /// </summary>
        [JsonProperty("name")]
        private string mSearchName;

        /// <summary>
        /// "id": The id of the clan to be searched
        /// </summary>
        [JsonProperty("id")]
        private string mID;

        /// <summary>
        /// "country": The denoter of the search country
        /// </summary>
        [JsonProperty("country")]
        private string mCountry;
        
        /// <summary>
        /// "count": The server-specific limitation to the number of clan objects returned
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("count")]
        private int mSearchCount;

        /// <summary>
        /// "page": The server-specific page of clan objects in case of server-side paging
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("page")]
        private int mPage;

        /// <summary>
        /// "score" :Clients can search from scores (greater than or equal to) to scores(2 * score).
        /// If a client searched with a score of 400, the server will search the nearest clans from scores 400 to 800,
        /// if there are no clans in this range it will go to the higher range, which is 800 - 1200, and so on
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("score")]
        private long mScore;

        /// <summary>
        /// "type": Filter matching requests within the specific clan type
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("type")]
        private int mType = -1;

        public ClientRequestClanSearch(string inSearchName, string inID, string inCountry, int inType,
                                       int inSearchCount, int inPage, long inScore)
        {
            mScore = inScore;
            mSearchName = inSearchName;
            mID = inID;
            mCountry = inCountry;
            mType = inType;
            mSearchCount = inSearchCount;
            mPage = inPage;
        }
    }

    /// <summary>
    /// Join request body, also used to approve or reject by request id.
    /// </summary>
    class ClientRequestJoinClan : ClientRequestData
    {
        /// <summary>
        /// "clan_id": The id of the clan of which to send the request
        /// </summary>
        [JsonProperty("clan_id")]
        private string mClanID;

        /// <summary>
        /// "msg": The message to send with the request
        /// </summary>
        [JsonProperty("msg")]
        private string mMessage;

        /// <summary>
        /// "request_id": The request ID of the request to approve/reject. Pass in the joinClan request if 
        /// you are requesting to join
        /// </summary>
        [JsonProperty("request_id")]
        private string mRequestID;

        /// <summary>
        /// username of the player requesting to join a clan
        /// </summary>
        [JsonProperty("username")]
        private string mUsername;

        /// <summary>
        /// score of the player requesting to join a clan
        /// </summary>
        [JsonProperty("score")]
        private long mScore;


        public ClientRequestJoinClan(string inClanID,
                                     string inMessage, string inRequestID, string inUsername, long inScore)
        {
            mClanID = inClanID;
            mMessage = inMessage;
            mRequestID = inRequestID;
            mUsername = inUsername;
            mScore = inScore;
        }
    }
}
