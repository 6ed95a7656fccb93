using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Chat message record.
    /// </summary>
    public class MessageInfo
    {
        /// <summary>
        /// "id": The id of the message.
        /// </summary>
        [JsonProperty("id")]
        private string mMessageID;

        /// <summary>
        /// "sender_id": The ID of the sender
        /// </summary>
        [JsonProperty("sender_id")]
        private string mSenderID;

        /// <summary>
        /// "sender_name": The name of the message sender
        /// </summary>
        [JsonProperty("sender_name")]
        private string mSenderName;

        /// <summary>
        /// "data": Message string
        /// </summary>
        [JsonProperty("data")]
        private string mData;

        /// <summary>
        /// "type": The type of the message
        /// </summary>
        [JsonProperty("type")]
        private int mMessageType;

        /// <summary>
        /// "limit": Can be viewed by this number of users
        /// </summary>
        [JsonProperty("limit")]
        private int mLimit;

        /// <summary>
        /// "current_limit": Available quota to view the message
        /// </summary>
        [JsonProperty("current_limit")]
        private int? mCurrentLimit;

        /// <summary>
        /// "created_on": Time on which the message is created
        /// </summary>
        [JsonProperty("created_on")]
        private string mTimeStamp;

        /// <summary>
        /// "delete_after": The message will be deleted automatically after the given time stamp
        /// </summary>
        [JsonProperty("delete_after")]
        private long mDeleteOnTimeStamp;

        /// <summary>
        /// "likes": The count of the like for the message
        /// </summary>
        [JsonProperty("likes")]
        private int mLikeCount;

        /// <summary>
        /// delete_after is not a parameter and stays 0 here.
        /// </summary>
        public MessageInfo(string inMessageID, string inSenderID, string inSenderName, string inData,
                        int inMessageType, int inLimit, int inCurrentLimit, string inTimeStamp, int inLikeCount)
        {
            mMessageID = inMessageID;
            mSenderID = inSenderID;
            mSenderName = inSenderName;
            mData = inData;
            mMessageType = inMessageType;
            mLimit = inLimit;
            mCurrentLimit = inCurrentLimit;
            mTimeStamp = inTimeStamp;
            mLikeCount = inLikeCount;
        }

        [JsonIgnore]
        public long DeleteAfterTimeStamp
        {
            get { return mDeleteOnTimeStamp; }
        }

        /// <summary>
        /// "id": The id of the message.
        /// </summary>
        /// <returns>The message ID</returns>
        [JsonIgnore]
        public string MessageID
        {
            get { return mMessageID; } 
        }

        /// <summary>
        /// "sender_id": The ID of the sender
        /// </summary>
        /// <returns>The senders ID</returns>
        [JsonIgnore]
        public string SenderID
        {
            get { return mSenderID; } 
        }

        /// <summary>
        /// "sender_name": The name of the message sender
        /// </summary>
        [JsonIgnore]
        public string SenderName
        {
            get { return mSenderName; } 
        }

        /// <summary>
        /// "data": Message string
        /// </summary>
        /// <returns>The sender message</returns>
        [JsonIgnore]
        public string Data
        {
            get { return mData; }
        }

        /// <summary>
        /// "type": The type of the message
        /// </summary>
        [JsonIgnore]
        public ChatMessageType MessageType
        {
            // Casts the raw int without checking, so an unknown server value gives an undefined
            // ChatMessageType.
            get { return (ChatMessageType)mMessageType; }
        }

        /// <summary>
        /// "limit": Can be viewed by this number of users
        /// </summary>
        /// <returns>The person count who can view the message</returns>
        [JsonIgnore]
        public int Limit
        {
            get { return mLimit; } 
        }

        /// <summary>
        /// "current_limit": Available quota to view the message
        /// </summary>
        /// <returns>The available quota, 0 if the server did not provide one.</returns>
        [JsonIgnore]
        public int CurrentLimit
        {
            // A missing value reads as 0, the same as an exhausted quota.
            get { return (mCurrentLimit == null)? 0 :(int)mCurrentLimit; }
        }

        /// <summary>
        /// "created_on": Time on which the message is created
        /// </summary>
        [JsonIgnore]
        public string TimeStamp
        {
            get { return mTimeStamp; } 
        }

        /// <summary>
        /// "likes": The count of the like for the message
        /// </summary>
        /// <returns>The count of the like for the message</returns>
        [JsonIgnore]
        public int LikeCount
        {
            get { return mLikeCount; }
        }

        /// <summary>
        /// Two nulls count as equal. DeleteAfterTimeStamp is not compared, and CurrentLimit is
        /// compared after null becomes 0, so null and 0 count as equal.
        /// </summary>
        public static bool EqualsTo(MessageInfo b, MessageInfo c)
        {
            if (b == null && c == null)
            {
                return true;
            }
            else if (b == null || c == null)
            {
                return false;
            }
            else
            {
                return b.MessageID == c.MessageID && b.SenderID == c.SenderID && b.SenderName == c.SenderName && b.Data == c.Data && b.MessageType == c.MessageType && b.Limit == c.Limit && b.CurrentLimit == c.CurrentLimit && b.TimeStamp == c.TimeStamp && b.LikeCount == c.LikeCount;
            }
        }
    }
}
