using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// "message_data" of the clan details, member details, tournament ids and refresh token calls.
    /// </summary>
    class ClientRequestClanOrMemberDetails : ClientRequestData
    {
        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("clan_id")]
        private string mClanID;

        /// <summary>
        /// "member_ids": the members whose details are asked for
        /// </summary>
        [JsonProperty("member_ids")]
        private List<string> mMemberIDs;

        /// <summary>
        /// "hash": the clan hash already held; the server answers eHashUnchanged when it still matches
        /// </summary>
        [JsonProperty("hash")]
        private string mHash;

        public ClientRequestClanOrMemberDetails(string inPlayerID, string inClanID, List<string> inMemberIDs, string inHash)
        {
            mPlayerID = inPlayerID;
            mClanID = inClanID;
            mMemberIDs = inMemberIDs;
            mHash = inHash;
        }
    }

    /// <summary>
    /// "message_data" of the create and edit clan call; a null clan id creates a new clan.
    /// </summary>
    class ClientRequestCreateOrEditClan : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("request_id")]
        private string mRequestID;

        [JsonProperty("username")]
        private string mUsername;

        [JsonProperty("name")]
        private string mClanName;

        [JsonProperty("type")]
        private int mClanType;

        [JsonProperty("icon")]
        private int mIconID;

        [JsonProperty("desc")]
        private string mDescription;

        [JsonProperty("country")]
        private string mCountry;

        [JsonProperty("max_cap")]
        private int mCapacity;

        [JsonProperty("req_level")]
        private int mRequiredLevel;

        /// <summary>
        /// "score": the creator's score, 0 when editing
        /// </summary>
        [JsonProperty("score")]
        private long mScore;

        public ClientRequestCreateOrEditClan(string inClanID, string inPlayerID, string inRequestID, string inUsername,
                                             string inClanName, int inClanType, int inIconID, string inDescription,
                                             string inCountry, int inCapacity, int inRequiredLevel, long inScore)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mRequestID = inRequestID;
            mUsername = inUsername;
            mClanName = inClanName;
            mClanType = inClanType;
            mIconID = inIconID;
            mDescription = inDescription;
            mCountry = inCountry;
            mCapacity = inCapacity;
            mRequiredLevel = inRequiredLevel;
            mScore = inScore;
        }
    }

    /// <summary>
    /// "message_data" of the player details update; zero or null fields are left out and stay
    /// unchanged on the server.
    /// </summary>
    class ClientRequestUpdateClanMemberDetails : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("score")]
        private long mScore;

        [JsonProperty("level")]
        private int mLevel;

        [JsonProperty("username")]
        private string mUsername;

        public ClientRequestUpdateClanMemberDetails(string inClanID, string inPlayerID, long inScore, int inLevel, string inUsername)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mScore = inScore;
            mLevel = inLevel;
            mUsername = inUsername;
        }
    }

    /// <summary>
    /// "message_data" of the role change, kick and leave call: "role" is the new Role of the
    /// member, 0 when the player leaves and -1 when the member is kicked out.
    /// </summary>
    class ClientRequestMemberRoleOrClanExit : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("member_id")]
        private string mMemberID;

        [JsonProperty("role")]
        private int mRole;

        public ClientRequestMemberRoleOrClanExit(string inClanID, string inPlayerID, string inMemberID, int inRole)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mMemberID = inMemberID;
            mRole = inRole;
        }
    }

    /// <summary>
    /// "message_data" of the send message call; "type" is a ChatMessageType and "expiry" the
    /// minutes after which the server deletes the message.
    /// </summary>
    class ClientRequestSendMessage : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("type")]
        private int mMessageType;

        [JsonProperty("data")]
        private string mData;

        [JsonProperty("limit")]
        private int mLimit;

        [JsonProperty("expiry")]
        private int mExpiryDuration;

        public ClientRequestSendMessage(string inClanID, string inPlayerID, int inMessageType, string inData, int inLimit, int inExpiryDuration)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mMessageType = inMessageType;
            mData = inData;
            mLimit = inLimit;
            mExpiryDuration = inExpiryDuration;
        }
    }

    /// <summary>
    /// "message_data" of the get messages call; "type" 0 asks for every ChatMessageType.
    /// </summary>
    class ClientRequestClanMessages : ClientRequestData
    {
        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("clan_id")]
        private string mClanID;

        /// <summary>
        /// "hash": the chat hash already held; the server answers eHashUnchanged when it still matches
        /// </summary>
        [JsonProperty("hash")]
        private string mHash;

        [JsonProperty("type")]
        private int mMessageType;

        [JsonProperty("count")]
        private int mSearchCount;

        [JsonProperty("page")]
        private int mPage;

        public ClientRequestClanMessages(string inPlayerID, string inClanID, string inHash, int inMessageType, int inSearchCount, int inPage)
        {
            mPlayerID = inPlayerID;
            mClanID = inClanID;
            mHash = inHash;
            mMessageType = inMessageType;
            mSearchCount = inSearchCount;
            mPage = inPage;
        }
    }

    /// <summary>
    /// "message_data" of the modify message call: "action" 1 claims a received resource, 2 sends
    /// help, 3 accepts and 4 rejects a join request, 5 reports and 6 likes the message.
    /// </summary>
    class ClientRequestModifyMessage : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("message_id")]
        private string mTargetMessageID;

        [JsonProperty("action")]
        private int mAction;

        [JsonProperty("username")]
        private string mUsername;

        public ClientRequestModifyMessage(string inClanID, string inPlayerID, string inTargetMessageID, int inAction, string inUsername)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mTargetMessageID = inTargetMessageID;
            mAction = inAction;
            mUsername = inUsername;
        }
    }

    /// <summary>
    /// "message_data" of the get tournament and update tournament calls: a score is added to the
    /// player's, and "claim_reward" marks the reward claimed.
    /// </summary>
    class ClientRequestTournamentDetails : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("tournament_id")]
        private string mTournamentID;

        [JsonProperty("hash")]
        private string mHash;

        [JsonProperty("score")]
        private long mScore;

        [JsonProperty("claim_reward")]
        private bool mClaimReward;

        [JsonProperty("username")]
        private string mUsername;

        public ClientRequestTournamentDetails(string inClanID, string inPlayerID, string inTournamentID, string inHash,
                                              long inScore, bool inClaimReward, string inUsername)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mTournamentID = inTournamentID;
            mHash = inHash;
            mScore = inScore;
            mClaimReward = inClaimReward;
            mUsername = inUsername;
        }
    }

    /// <summary>
    /// "message_data" of the leaderboard calls: the general one pages by country, the tournament
    /// one names the tournament and the board (LeaderBoardType).
    /// </summary>
    class ClientRequestLeaderboard : ClientRequestData
    {
        [JsonProperty("country")]
        private string mCountry;

        [JsonProperty("page")]
        private int mPage;

        [JsonProperty("count")]
        private int mSearchCount;

        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        [JsonProperty("tournament_id")]
        private string mTournamentID;

        [JsonProperty("type")]
        private int mLeaderboardType;

        public ClientRequestLeaderboard(string inCountry, int inPage, int inSearchCount, string inPlayerID, LeaderBoardType inType)
        {
            mCountry = inCountry;
            mPage = inPage;
            mSearchCount = inSearchCount;
            mPlayerID = inPlayerID;
            mLeaderboardType = (int)inType;
        }

        public ClientRequestLeaderboard(string inClanID, string inPlayerID, string inTournamentID, LeaderBoardType inType)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mTournamentID = inTournamentID;
            mLeaderboardType = (int)inType;
        }
    }

    /// <summary>
    /// "message_data" of the create tournament call; "duration" is in minutes and "start_time" in
    /// seconds since 1970.
    /// </summary>
    class ClientRequestCreateTournament : ClientRequestData
    {
        [JsonProperty("clan_id")]
        private string mClanID;

        [JsonProperty("player_id")]
        private string mPlayerID;

        /// <summary>
        /// "unique_id": the player's own id for an individual tournament
        /// </summary>
        [JsonProperty("unique_id")]
        private string mUniqueID;

        [JsonProperty("username")]
        private string mUsername;

        [JsonProperty("template_id")]
        private int mTemplateID;

        [JsonProperty("type")]
        private int mTournamentType;

        [JsonProperty("target")]
        private long mTarget;

        [JsonProperty("duration")]
        private long mDuration;

        [JsonProperty("start_time")]
        private long mStartTime;

        [JsonProperty("rewards")]
        private long[] mRewards;

        [JsonProperty("min_clan_level")]
        private int mMinClanLevel;

        [JsonProperty("max_clan_level")]
        private int mMaxClanLevel;

        [JsonProperty("participants")]
        private int mParticipantCount;

        [JsonProperty("clan_score")]
        private long mClanScore;

        public ClientRequestCreateTournament(string inClanID, string inPlayerID, string inUniqueID, string inUsername, int inTemplateID,
                                             TournamentType inType, long inTarget, long inDuration, long inStartTime, long[] inRewards,
                                             int inMinClanLevel, int inMaxClanLevel, int inParticipantCount, long inClanScore)
        {
            mClanID = inClanID;
            mPlayerID = inPlayerID;
            mUniqueID = inUniqueID;
            mUsername = inUsername;
            mTemplateID = inTemplateID;
            mTournamentType = (int)inType;
            mTarget = inTarget;
            mDuration = inDuration;
            mStartTime = inStartTime;
            mRewards = inRewards;
            mMinClanLevel = inMinClanLevel;
            mMaxClanLevel = inMaxClanLevel;
            mParticipantCount = inParticipantCount;
            mClanScore = inClanScore;
        }
    }
}
