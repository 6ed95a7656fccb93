using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Full clan record that adds details and members to the base fields.
    /// </summary>
    public class ClanInfoAdvanced : ClanInfo
    {
        /// <summary>
        /// "desc": The description of the clan, a description for the clan, used by the clan owners
        /// to help the users know more about the clan. 
        /// </summary>
        [JsonProperty("desc")]
        private string mDescription;

        /// <summary>
        /// "country": country of the clan, Used by Server to e.g. List clans of user's nationality in the result
        /// </summary>
        [JsonProperty("country")]
        private string mCountry;

        /// <summary>
        /// "type": the type of the clan, Open or Closed
        /// </summary>
        [JsonProperty("type")]
        private ClanType mType;

        /// <summary>
        /// "score": the total score of the clan.
        /// </summary>
        [JsonProperty("score")]
        private long mScore;

        /// <summary>
        /// "clan_level": the clan level of the clan
        /// </summary>
        [JsonProperty("clan_level")]
        private int mClanLevel;

        /// <summary>
        /// "req_level": the level required to join the clan
        /// </summary>
        [JsonProperty("req_level")]
        private int mRequiredLevel;

        /// <summary>
        /// "helps_given": The total helps given by the clan members, 
        /// Clan members keep helping each other to develope their city/farm to increase their score in the
        /// tournament and also to help in the clan score.
        /// </summary>
        [JsonProperty("helps_given")]
        private int mHelpsGiven;

        /// <summary>
        /// "active_pts": active points of the clan
        /// </summary>
        [JsonProperty("active_pts")]
        private float mActivePoints;

        /// <summary>
        /// The count of the times the clan has won the tournament.
        /// </summary>
        [JsonProperty("tournament_won")]
        private int mTournamentWon;

        /// <summary>
        /// "members": list of all the members of the clan.
        /// </summary>
        [JsonProperty("members")]
        private List<MemberInfo> mMemberList;

        /// <summary>
        /// Members are copied into a new list, so later changes to the caller's list do not reach
        /// this object; a null list stays null.
        /// </summary>
        public ClanInfoAdvanced(string inID, string inName, int inIconID, int inStrength, int inCapacity,
                                string inDescription, string inCountry,
                                ClanType inType, long inScore, int inClanLevel, int inReqLevel,
                                int inHelpsGiven, float inActPoints, int inTournamentWon,
                                List<MemberInfo> inMembers, bool inBotClan) : base(inID, inName, inIconID, inStrength, inCapacity, inBotClan)
        {
            mDescription = inDescription;
            mCountry = inCountry;
            mType = inType;
            mScore = inScore;
            mClanLevel = inClanLevel;
            mRequiredLevel = inReqLevel;
            mHelpsGiven = inHelpsGiven;
            mActivePoints = inActPoints;
            mTournamentWon = inTournamentWon;

            if (inMembers != null)
            {
                mMemberList = new List<MemberInfo>();
                mMemberList.AddRange(inMembers);
            }
        }
        /// <summary>
        /// "desc": The description of the clan, a description for the clan, used by the clan owners
        /// </summary>
        //to help the users know more about the clan. 
        [JsonIgnore]
        public string Description
        {
            get { return mDescription; }
        }

        /// <summary>
        /// "country": country of the clan, Used by Server to e.g. List clans of user's nationality in the result
        /// </summary>
        [JsonIgnore]
        public string Country
        {
            get { return mCountry; }
        }

        /// <summary>
        /// "type": the type of the clan, Open or Closed
        /// </summary>
        [JsonIgnore]
        public ClanType Type
        {
            get { return mType; } 
        }

        /// <summary>
        /// "score": the total score of the clan.
        /// </summary>
        [JsonIgnore]
        public long Score
        {
            get { return mScore; } 
        }

        /// <summary>
        /// The count of the times the clan has won the tournament.
        /// </summary>
        [JsonIgnore]
        public int TotalTournamentWon
        {
            get { return mTournamentWon; }
        }

        /// <summary>
        /// "clan_level": the clan level of the clan
        /// </summary>
        [JsonIgnore]
        public int ClanLevel
        {
            get { return mClanLevel; } 
        }

        /// <summary>
        /// "req_level": the level required to join the clan
        /// </summary>
        [JsonIgnore]
        public int RequiredLevel
        {
            get { return mRequiredLevel; } 
        }

        /// <summary>
        /// "helps_given": The total helps given by the clan members, 
        /// Clan members keep helping each other to develope their city/farm to increase their score in the
        /// tournament and also to help in the clan score.
        /// </summary>
        [JsonIgnore]
        public int HelpsGiven
        {
            get { return mHelpsGiven; } 
        }

        /// <summary>
        /// "active_pts": active points of the clan
        /// </summary>
        /// <returns>Active points of the clan. </returns>
        [JsonIgnore]
        public float ActivePoints
        {
            get { return mActivePoints; }
        }

        /// <summary>
        /// "members": list of all the members of the clan.
        /// </summary>
        /// <returns>A readonly copy of all the list of the 
        /// members of the clan</returns>
        [JsonIgnore]
        public System.Collections.ObjectModel.ReadOnlyCollection<MemberInfo> MemberList
        {
            // Returns null rather than empty when there is no member list; callers must check it.
            get { return (mMemberList == null)? null : mMemberList.AsReadOnly(); } 
        }

        /// <summary>
        /// Null entries in the list are skipped and never counted as online.
        /// </summary>
        public int GetTotalOnlinePlayerCount()
        {
            int totalCount = 0;
            if (mMemberList != null)
            {
                for (int i = 0; i < mMemberList.Count; i++)
                {
                    MemberInfo memberInfo = mMemberList[i];
                    totalCount += ((memberInfo != null) && memberInfo.IsOnline) ? 1 : 0;
                }
            }

            return totalCount;
        }

        /// <summary>
        /// Compares with ordinal string equality, so ID matching is case-sensitive. A null id
        /// matches only a member whose ID is null, and returns false when the list is null.
        /// </summary>
        public bool IsPlayerIdExistInClan(string inPlayerId)
        {
            bool isAvailable = false;
            if (mMemberList != null)
            {
                for (int i = 0; i < mMemberList.Count; i++)
                {
                    if (mMemberList[i] != null)
                    {
                        if (mMemberList[i].ID == inPlayerId)
                        {
                            isAvailable = true;
                            break;
                        }
                    }
                }
            }

            return isAvailable;
        }
    }
}
