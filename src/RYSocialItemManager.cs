/*
 * Connects the game's social features to the server. It sends gift requests to friends, fetches,
 * counts and updates received gifts, looks up friends' levels, and pushes and pulls score
 * leaderboards for normal levels and special events. RYSocialItemManager is a lazily created
 * singleton component. Its public methods check the login flag, call RYServerInterface with a
 * callback, and turn the loosely typed dictionary and list responses into the small holder classes
 * declared below. Friend-based lookups first fetch friend ids through
 * RYFacebookManager.GetUserFriends, so they nest two asynchronous calls. Results come back through
 * completion delegates, and ValidateDateForGifts with GetValidFriendList keep daily ask state in
 * PlayerPrefs and RYUserConfigManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// @ingroup Managers
/// @class RYSocialItemManager : MonoBehaviour
/// @brief handles friend gift requests, friend levels and friend leaderboards
/// </summary>
public class RYSocialItemManager : MonoBehaviour
{
    //request for gifts for friends
    //get list of gifts from server on req

    private static RYSocialItemManager mGlobalRef;

    #region Common

    /// <summary>
    /// Attaches a instance of RYSocialItemManager component on a  GameObject in the scene
    /// </summary>
    /// <returns>The instance of RYSocialItemManager</returns>
    public static RYSocialItemManager SharedInstance()
    {
        // Created on first use: a new GameObject is parented under the object from
        // RYUtilityManagerController.GetController and the component is added to it, so later
        // calls get the same component. Unity's overloaded == also reports a destroyed component
        // as null, so a destroyed instance is rebuilt on the next call.
        if (mGlobalRef == null)
        {
            GameObject RYUtilityMasterObject = RYUtilityManagerController.GetController();
            GameObject aGameObject = new GameObject("RYSocialItemManager");
            aGameObject.transform.SetParent(RYUtilityMasterObject.transform);
            mGlobalRef = aGameObject.AddComponent<RYSocialItemManager>();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// Flattens one gift request into the five keys used by the request batch, storing both enums
    /// as their int values. A null input yields an empty dictionary, not null.
    /// </summary>
    public Dictionary<string, object> ConvertFriendItemInfoToObject(RYFriendGiftInfo inFriendInfo)
    {
        Dictionary<string, object> retVal = new Dictionary<string, object>();
        if (inFriendInfo != null)
        {
            retVal.Add("friend_id", inFriendInfo.GetFriendId);
            retVal.Add("friend_name", inFriendInfo.GetFriendName);
            retVal.Add("item_count", inFriendInfo.GetItemCount);
            retVal.Add("item_state", (int)inFriendInfo.GetItemStatus);
            retVal.Add("item_type", (int)inFriendInfo.GetItemType);
        }
        return retVal;
    }

    /// <summary>
    /// Reverses ConvertFriendItemInfoToObject, but only for a dictionary with exactly five entries;
    /// null or any other count returns null. Missing keys fall back to null strings, count 0 and -1
    /// for both enums. Example: {friend_id:"7", friend_name:"A", item_count:2, item_state:0,
    /// item_type:1} gives friend "7" with 2 items of type 1 in state 0.
    /// </summary>
    public RYFriendGiftInfo ConvertObjectToItemInfo(Dictionary<string, object> inObject)
    {
        RYFriendGiftInfo retVal = null;
        if (inObject != null && inObject.Count == 5)
        {
            string friend_id = inObject.ContainsKey("friend_id") ? inObject["friend_id"].ToString() : null;
            string friend_name = inObject.ContainsKey("friend_name") ? inObject["friend_name"].ToString() : null;
            // Convert.ToInt32 accepts any IConvertible number, so counts stored as long, double or
            // numeric string all convert.
            int item_count = inObject.ContainsKey("item_count") ? Convert.ToInt32(inObject["item_count"]) : 0;
            SocialItem item_type = (SocialItem)(inObject.ContainsKey("item_type") ? Convert.ToInt32(inObject["item_type"]) : -1);
            SocialItemStatus item_state = (SocialItemStatus)(inObject.ContainsKey("item_state") ? Convert.ToInt32(inObject["item_state"]) : -1);
            retVal = new RYFriendGiftInfo(friend_id, friend_name, item_type, item_state, item_count);
        }
        return retVal;
    }

    #endregion

    #region Friends methods

    /// <summary>
    /// Sends one entry per friend, each with state eRequested and the same item type and count;
    /// inFriendList maps friend id to friend name. The completion reports only whether the server
    /// answered with Success, and it is reached only after the login check passes.
    /// </summary>
    public void RequestGifts(Dictionary<string, string> inFriendList, SocialItem inItem, int inItemCount, Action<bool> inCompletion)
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            // On the macOS editor no server call is made, and the completion reports success at
            // once.
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                List<Dictionary<string, object>> item_data = new List<Dictionary<string, object>>();
                if (inFriendList != null)
                {
                    // A Dictionary enumerates Keys and Values in matching order, so index i pairs
                    // each friend id with its own name.
                    List<string> allKeys = new List<string>(inFriendList.Keys);
                    List<string> allValues = new List<string>(inFriendList.Values);
                    for (int i = 0; i < inFriendList.Count; i++)
                    {
                        string friend_id = allKeys[i];
                        string friend_name = allValues[i];
                        SocialItemStatus item_state = SocialItemStatus.eRequested;
                        SocialItem item_type = inItem;
                        int item_count = inItemCount;
                        // Constructor order is item, state, count, as RYFriendGiftInfo declares
                        // it, not the order of the local variables above.
                        RYFriendGiftInfo giftInfo = new RYFriendGiftInfo(friend_id, friend_name, item_type, item_state, item_count);
                        Dictionary<string, object> itemDict = ConvertFriendItemInfoToObject(giftInfo);
                        item_data.Add(itemDict);
                    }
                }
                // Only a non-empty batch is sent; with an empty or null friend list the method
                // ends here without calling inCompletion.
                if (item_data.Count > 0)
                {
                    RYServerInterface.SharedInstance().RequestUserSocialGift(item_data, (RYServerResponse resp) =>
                    {
                        // Any status other than Success is reported as false, whatever its cause.
                        if (resp.m_status == Almevia.eResponseStatus.Success)
                        {
                            if (inCompletion != null)
                            {
                                inCompletion(true);
                            }
                        }
                        else
                        {
                            if (inCompletion != null)
                            {
                                inCompletion(false);
                            }
                        }
                    });
                }
            }
            else
            {
                if (inCompletion != null)
                {
                    inCompletion(true);
                }
            }
        }
    }

    /// <summary>
    /// Looks up levels in two stages: GetUserFriends supplies the friend ids, then
    /// RYServerInterface.GetFriendsLevels returns a level per id. Every failure reports (false,
    /// null), including no friends, a non-success status, missing data or a missing friends_level
    /// list. (true, list) is given only when at least one level was parsed.
    /// </summary>
    public void GetFriendsLevels(Action<bool, List<RYFriendLevelInfo>> inCompletionCallback)
    {
        // retVal is filled inside the nested server callback, after this method has already
        // returned.
        List<RYFriendLevelInfo> retVal = new List<RYFriendLevelInfo>();
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            // friendList is captured by the lambda and filled only when the friend query answers.
            List<string> friendList = new List<string>();
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                RYFacebookManager.SharedInstance().GetUserFriends(new Action<bool, List<FBFriendInfoDetails>>((status, resp) =>
                {
                    if (status)
                    {
                        //friend ids
                        if (resp != null && resp.Count > 0)
                        {
                            for (int i = 0; i < resp.Count; i++)
                            {
                                // Only each friend's mFbID is passed on to the server.
                                friendList.Add(resp[i].mFbID);
                            }
                        }

                        if (friendList != null && friendList.Count > 0)
                        {
                            RYServerInterface.SharedInstance().GetFriendsLevels(friendList, (RYServerResponse callback) =>
                            {
                                if (callback.m_status == Almevia.eResponseStatus.Success)
                                {
                                    if (callback.m_data != null)
                                    {
                                        Dictionary<string, object> dict = callback.m_data as Dictionary<string, object>;
                                        if (dict != null && dict.ContainsKey("friends_level"))
                                        {
                                            List<object> friendsLevelList = dict["friends_level"] as List<object>;
                                            if (friendsLevelList != null)
                                            {

                                                for (int i = 0; i < friendsLevelList.Count; i++)
                                                {
                                                    // Each element must be a dictionary whose first key
                                                    // is the friend id and whose value is that friend's
                                                    // level; only that first key is read. Example:
                                                    // {"1002": 14} becomes RYFriendLevelInfo("1002",
                                                    // 14).
                                                    Dictionary<string, object> item = (Dictionary<string, object>)friendsLevelList[i];
                                                    List<string> allKeys = new List<string>(item.Keys);
                                                    retVal.Add(new RYFriendLevelInfo(allKeys[0], Convert.ToInt32(item[allKeys[0]])));
                                                }

                                                // An empty friends_level list leaves retVal empty,
                                                // which falls through to (false, null) rather than
                                                // an empty success.
                                                if (inCompletionCallback != null && retVal.Count > 0)
                                                {
                                                    inCompletionCallback(true, retVal);
                                                }
                                                else if (inCompletionCallback != null)
                                                {
                                                    inCompletionCallback(false, null);
                                                }
                                            }
                                            else
                                            {
                                                if (inCompletionCallback != null)
                                                {
                                                    inCompletionCallback(false, null);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (inCompletionCallback != null)
                                            {
                                                inCompletionCallback(false, null);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (inCompletionCallback != null)
                                        {
                                            inCompletionCallback(false, null);
                                        }
                                    }
                                }
                                else
                                {
                                    if (inCompletionCallback != null)
                                    {
                                        inCompletionCallback(false, null);
                                    }
                                }
                            });
                        }
                        else
                        {
                            if (inCompletionCallback != null)
                            {
                                inCompletionCallback(false, null);
                            }
                        }
                    }
                    else
                    {
                        if (inCompletionCallback != null)
                        {
                            inCompletionCallback(false, null);
                        }
                    }
                }));
            }
            else
            {
                if (inCompletionCallback != null)
                {
                    inCompletionCallback(false, null);
                }
            }
        }
        else
        {
            if (inCompletionCallback != null)
            {
                inCompletionCallback(false, null);
            }
        }
    }
    #endregion

    #region Friend Gift methods

    /// <summary>
    /// Fetches the gifts stored for this user and passes the raw gift_data list to OnGiftsReceived.
    /// That method builds, sorts and reports the RYGiftInfo objects, so the server path calls the
    /// completion from there.
    /// </summary>
    public void GetSocialGifts(Action<bool, List<RYGiftInfo>> inCompletionCallback)
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                RYServerInterface.SharedInstance().GetUserSocialGifts((RYServerResponse resp) =>
                {
                    // A non-success status reports (false, null); a successful response is handed
                    // on only when it holds a gift_data list.
                    if (resp.m_status == Almevia.eResponseStatus.Success)
                    {
                        if (resp.m_data != null)
                        {
                            Dictionary<string, object> dict = resp.m_data as Dictionary<string, object>;
                            if (dict != null && dict.ContainsKey("gift_data"))
                            {
                                List<object> gift_list = dict["gift_data"] as List<object>;
                                if (gift_list != null)
                                {
                                    OnGiftsReceived(gift_list, inCompletionCallback);
                                }
                                else
                                {
                                    if (inCompletionCallback != null)
                                    {
                                        inCompletionCallback(false, null);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (inCompletionCallback != null)
                        {
                            inCompletionCallback(false, null);
                        }
                    }
                });
            }
            else
            {
                // On the macOS editor a fixed list of eight eLifes gifts from three friends is
                // returned instead, with no server call.
                List<RYGiftInfo> local_list = new List<RYGiftInfo>();
                local_list.Add(new RYGiftInfo("11111111", "100000000000001", "Test Friend A", SocialItem.eLifes, SocialItemStatus.eRequested, 1, Almevia.FbGenderType.eFemale));

                local_list.Add(new RYGiftInfo("23211111", "100000000000001", "Test Friend A", SocialItem.eLifes, SocialItemStatus.eApproved, 1, Almevia.FbGenderType.eFemale));

                local_list.Add(new RYGiftInfo("23211451", "100000000000002", "Test Friend B", SocialItem.eLifes, SocialItemStatus.eRequested, 1, Almevia.FbGenderType.eMale));
                local_list.Add(new RYGiftInfo("23211451", "100000000000002", "Test Friend B", SocialItem.eLifes, SocialItemStatus.eApproved, 1, Almevia.FbGenderType.eMale));

                local_list.Add(new RYGiftInfo("87568758", "100000000000003", "Test Friend C", SocialItem.eLifes, SocialItemStatus.eRequested, 1, Almevia.FbGenderType.eMale));
                local_list.Add(new RYGiftInfo("87568758", "100000000000003", "Test Friend C", SocialItem.eLifes, SocialItemStatus.eApproved, 1, Almevia.FbGenderType.eMale));
                local_list.Add(new RYGiftInfo("87568758", "100000000000003", "Test Friend C", SocialItem.eLifes, SocialItemStatus.eApproved, 1, Almevia.FbGenderType.eMale));
                local_list.Add(new RYGiftInfo("87568758", "100000000000003", "Test Friend C", SocialItem.eLifes, SocialItemStatus.eApproved, 1, Almevia.FbGenderType.eMale));

                // Sorted the same way OnGiftsReceived sorts server data. Enum CompareTo compares
                // the underlying values, so lower status numbers come first; List.Sort is not
                // stable, so equal statuses may change order.
                local_list.Sort((item1, item2) => item1.GetItemStatus.CompareTo(item2.GetItemStatus));

                if (inCompletionCallback != null)
                {
                    inCompletionCallback(true, local_list);
                }

            }
        }
    }

    /// <summary>
    /// Gets the social gifts count.
    /// </summary>
    /// <param name="inCompletionCallback">Called with the success flag and the gift count.</param>
    public void GetSocialGiftsCount(Action<bool, int> inCompletionCallback)
    {
        // Reports how many gifts the server holds for this user. On the server path a null
        // completion is tolerated only in the zero and failure branches, so callers should always
        // pass a delegate.
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                RYServerInterface.SharedInstance().GetUserSocialGiftsCount((RYServerResponse resp) =>
                {
                    if (resp.m_status == Almevia.eResponseStatus.Success)
                    {
                        if (resp.m_data != null)
                        {
                            Dictionary<string, object> dict = resp.m_data as Dictionary<string, object>;
                            if (dict != null && dict.ContainsKey("count"))
                            {
                                int gift_count = Convert.ToInt32(dict["count"]);
                                // A count of zero is reported as (false, 0), so true means the
                                // server gave a nonzero count. Example: count 3 gives (true, 3);
                                // count 0 gives (false, 0).
                                if (gift_count != 0)
                                {
                                    inCompletionCallback(true, gift_count);
                                }
                                else
                                {
                                    if (inCompletionCallback != null)
                                    {
                                        inCompletionCallback(false, 0);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (inCompletionCallback != null)
                        {
                            inCompletionCallback(false, 0);
                        }
                    }
                });
            }
            else
            {
                // On the macOS editor a fixed count of 6 is reported without a server call.
                int gift_count = 6;
                inCompletionCallback(true, gift_count);
            }
        }
        else
        {
            // Not logged in reports (false, 0). Like the editor branch, this calls the delegate
            // without a null check, so a delegate must be supplied.
            inCompletionCallback(false, 0);
        }
    }

    /// <summary>
    /// Converts each element of the server's gift list into an RYGiftInfo, skipping elements that
    /// are not dictionaries. Missing fields default to null ids and name, count 0, -1 for status
    /// and type, and gender value 1.
    /// </summary>
    private void OnGiftsReceived(List<object> inData, Action<bool, List<RYGiftInfo>> inCallback)
    {
        List<RYGiftInfo> giftInfos = new List<RYGiftInfo>();
        for (int i = 0; i < inData.Count; i++)
        {
            Dictionary<string, object> dict = inData[i] as Dictionary<string, object>;
            if (dict != null)
            {
                string objId = dict.ContainsKey("obj_id") ? dict["obj_id"].ToString() : null;
                string friendId = dict.ContainsKey("friend_id") ? dict["friend_id"].ToString() : null;
                string friendName = dict.ContainsKey("friend_name") ? dict["friend_name"].ToString() : null;
                // Status and type are cast straight from the int, so a number with no named enum
                // member still yields a value of that enum type.
                SocialItemStatus itemStatus = (SocialItemStatus)(dict.ContainsKey("item_state") ? Convert.ToInt32(dict["item_state"]) : -1);
                SocialItem item = (SocialItem)(dict.ContainsKey("item_type") ? Convert.ToInt32(dict["item_type"]) : -1);
                int count = dict.ContainsKey("item_count") ? Convert.ToInt32(dict["item_count"]) : 0;
                Almevia.FbGenderType gender = (Almevia.FbGenderType)(dict.ContainsKey("gender") ? Convert.ToInt32(dict["gender"]) : 1);
                giftInfos.Add(new RYGiftInfo(objId, friendId, friendName, item, itemStatus, count, gender));
            }
        }

        // Nothing is reported when inCallback is null. An empty result, including one where every
        // element was skipped, reports (false, null); otherwise the list is sorted by status
        // ascending and reported as true.
        if (inCallback != null)
        {
            if (giftInfos.Count > 0)
            {
                giftInfos.Sort((item1, item2) => item1.GetItemStatus.CompareTo(item2.GetItemStatus));
                inCallback(true, giftInfos);
            }
            else
            {
                inCallback(false, null);
            }
        }
    }

    /// <summary>
    /// Sends a list of object ids to the server through UpdateUserSocialGift and reports success or
    /// failure. As in RequestGifts, it answers true at once on the macOS editor, and the completion
    /// is reached only after the login check passes.
    /// </summary>
    public void UpdateSocialItems(List<string> inObjectIds, Action<bool> inCompletion)
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                RYServerInterface.SharedInstance().UpdateUserSocialGift(inObjectIds, (RYServerResponse resp) =>
                {
                    if (resp.m_status == Almevia.eResponseStatus.Success)
                    {
                        if (inCompletion != null)
                        {
                            inCompletion(true);
                        }
                    }
                    else
                    {
                        if (inCompletion != null)
                        {
                            inCompletion(false);
                        }
                    }
                });
            }
            else
            {
                if (inCompletion != null)
                {
                    inCompletion(true);
                }
            }
        }
    }
    #endregion

    #region LeaderBoard
    /// <summary>
    /// Runs only while the special event screen flag is set and the user is logged in. Sums the
    /// score of every entry in SpecialEventLevelProgress into one total and sends it with the
    /// current event id. Example: {"1": {score:120}, "2": {score:80}, "3": {stars:2}} sends 200;
    /// the third entry has no score and adds nothing. The outcome is only logged.
    /// </summary>
    public void SetSpeccialEventLeaderboard()
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN 
            && RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            Dictionary<string, object> leaderBoardProgress = RYUserConfigManager.SharedInstance().SpecialEventLevelProgress;
            long score = 0;
            // The event id is read before the progress check, so it is fetched even when nothing
            // is sent.
            string eventID = RYSpecialEventDetailManager.SharedInstance().
                                    GetDataFromParam(SpecialEventParam.eEventID).ToString();
            
            if (leaderBoardProgress != null)
            {
                foreach (KeyValuePair<string, object> entry in leaderBoardProgress)
                {
                    Dictionary<string, object> item = entry.Value as Dictionary<string, object>;
                    if (item != null && item.ContainsKey("score"))
                    {
                        // The total is a long, so sums past int range still add correctly.
                        score += Convert.ToInt64(item["score"]);
                    }
                }

                // A non-null but empty progress dictionary still sends a score of 0.
                RYServerInterface.SharedInstance().SetSpecialEventUserLeaderboard(score, eventID,
                    (RYServerResponse resp) =>
                    {
                        if (resp.m_status == Almevia.eResponseStatus.Success)
                        {
                            RYUtilities.LogText("RYSocialItemManager: Special event LeaderBoard Sent");
                        }
                        else
                        {
                            RYUtilities.LogText("RYSocialItemManager: Special event Set LeaderBoard failed");
                        }
                    });
            }
        }
    }

    /// <summary>
    /// Fetches the leaderboard for the current special event. Every failure reports false together
    /// with the empty retVal list, not null, and every path calls inCompletion without a null
    /// check, so a delegate must be supplied.
    /// </summary>
    public void GetSpecialEventLeaderBoard(Action<bool, List<RYLeaderboardFriendInfo>> inCompletion)
    {
        List<RYLeaderboardFriendInfo> retVal = new List<RYLeaderboardFriendInfo>();
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                string eventID = RYSpecialEventDetailManager.SharedInstance().
                        GetDataFromParam(SpecialEventParam.eEventID).ToString();

                RYServerInterface.SharedInstance().GetSpecialEventUserLeaderboard(eventID, (RYServerResponse callback) =>
                {
                    if (callback.m_status == Almevia.eResponseStatus.Success)
                    {
                        if (callback.m_data != null)
                        {
                            Dictionary<string, object> data = callback.m_data as Dictionary<string, object>;
                            if (data != null && data.ContainsKey("event_id"))
                            {
                                // A response whose event_id differs from the id that was requested
                                // is treated as a failure.
                                if (data["event_id"].ToString() == eventID)
                                {
                                    if (data.ContainsKey("leaderboard_data"))
                                    {
                                        List<object> friends_list = data["leaderboard_data"] as List<object>;
                                        if (friends_list != null && friends_list.Count > 0)
                                        {
                                            for (int i = 0; i < friends_list.Count; i++)
                                            {
                                                // Each element must be a dictionary, because item is
                                                // used directly. A missing name or fbid becomes
                                                // null, and a missing score becomes 0.
                                                Dictionary<string, object> item = friends_list[i] as Dictionary<string, object>;
                                                string name = item.ContainsKey("name") ? item["name"].ToString() : null;
                                                long score = item.ContainsKey("score") ? Convert.ToInt64(item["score"]) : 0;
                                                string fb_id = item.ContainsKey("fbid") ? item["fbid"].ToString() : null;
                                                retVal.Add(new RYLeaderboardFriendInfo(fb_id, name, score));
                                            }

                                            // The list is non-empty by this point, so the false
                                            // branch below is reached only if no entries were
                                            // added.
                                            if (retVal.Count > 0)
                                            {
                                                inCompletion(true, retVal);
                                            }
                                            else
                                            {
                                                inCompletion(false, retVal);
                                            }
                                        }
                                        else
                                        {
                                            inCompletion(false, retVal);
                                        }
                                    }
                                    else
                                    {
                                        inCompletion(false, retVal);
                                    }
                                }
                                else
                                {
                                    inCompletion(false, retVal);
                                }
                            }
                            else
                            {
                                inCompletion(false, retVal);
                            }
                        }
                        else
                        {
                            inCompletion(false, retVal);
                        }
                    }
                    else
                    {
                        inCompletion(false, retVal);
                    }
                });
            }
            else
            {
                inCompletion(false, retVal);
            }
        }
        else
        {
            inCompletion(false, retVal);
        }
    }

    /// <summary>
    /// Copies the score of each entry in LevelProgress into a flat map under the same key and sends
    /// that map. Entries without a score are left out, and nothing is sent when none remain.
    /// Example: {"3": {score:500, stars:2}, "4": {stars:1}} sends {"3": 500}. The outcome is only
    /// logged.
    /// </summary>
    public void SetUserLeaderboard()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            Dictionary<string, object> leaderBoardProgress = new Dictionary<string, object>();

            Dictionary<string, object> localLeaderBoardProgress = RYUserConfigManager.SharedInstance().LevelProgress;
            if (localLeaderBoardProgress != null && localLeaderBoardProgress.Count > 0)
            {
                foreach (KeyValuePair<string, object> entry in localLeaderBoardProgress)
                {
                    Dictionary<string, object> item = entry.Value as Dictionary<string, object>;
                    if (item != null && item.ContainsKey("score"))
                    {
                        // The score object is passed on as stored, without numeric conversion. A
                        // key can appear only once, because it comes from another dictionary's
                        // keys.
                        leaderBoardProgress.Add(entry.Key, item["score"]);
                    }
                }
            }

            if (leaderBoardProgress != null && leaderBoardProgress.Count > 0)
            {
                RYServerInterface.SharedInstance().SetUserLeaderboard(leaderBoardProgress, (RYServerResponse resp) =>
                {
                    if (resp.m_status == Almevia.eResponseStatus.Success)
                    {
                        RYUtilities.LogText("RYSocialItemManager: LeaderBoard Sent");
                    }
                    else
                    {
                        RYUtilities.LogText("RYSocialItemManager: Set LeaderBoard failed");
                    }
                });
            }
        }
    }

    /// <summary>
    /// Like GetFriendsLevels, this first loads friend ids through GetUserFriends. It then asks the
    /// server for the leaderboard of the player's current level among those friends.
    /// </summary>
    public void GetUserLeaderboard(Action<bool, List<RYLeaderboardFriendInfo>> inCompletion)
    {
        List<RYLeaderboardFriendInfo> retVal = new List<RYLeaderboardFriendInfo>();
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            List<string> friendList = new List<string>();
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                RYFacebookManager.SharedInstance().GetUserFriends(new Action<bool, List<FBFriendInfoDetails>>((status, resp) =>
                {
                    if (status)
                    {
                        if (resp != null && resp.Count > 0)
                        {
                            for (int i = 0; i < resp.Count; i++)
                            {
                                friendList.Add(resp[i].mFbID);
                            }
                        }

                        // CURRENT_LEVEL is read when the friend list arrives, not when this method
                        // was called.
                        int level_num = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

                        if (friendList != null && friendList.Count > 0)
                        {
                            RYServerInterface.SharedInstance().GetUserLeaderboard(level_num, friendList, (RYServerResponse callback) =>
                            {
                                if (callback.m_status == Almevia.eResponseStatus.Success)
                                {
                                    if (callback.m_data != null)
                                    {
                                        Dictionary<string, object> dict = callback.m_data as Dictionary<string, object>;
                                        if (dict != null && dict.ContainsKey("leaderboard_data"))
                                        {
                                            // A missing or empty leaderboard_data list leaves
                                            // retVal empty and ends in (false, retVal) below.
                                            List<object> friends_list = dict["leaderboard_data"] as List<object>;
                                            if (friends_list != null && friends_list.Count > 0)
                                            {
                                                for (int i = 0; i < friends_list.Count; i++)
                                                {
                                                    Dictionary<string, object> item = friends_list[i] as Dictionary<string, object>;
                                                    string name = item.ContainsKey("name") ? item["name"].ToString() : null;
                                                    long score = item.ContainsKey("score") ? Convert.ToInt64(item["score"]) : 0;
                                                    string fb_id = item.ContainsKey("fbid") ? item["fbid"].ToString() : null;
                                                    retVal.Add(new RYLeaderboardFriendInfo(fb_id, name, score));
                                                }
                                            }

                                            // Success needs at least one row. The false branch
                                            // passes an empty list rather than null and calls
                                            // inCompletion without a null check.
                                            if (inCompletion != null && retVal.Count > 0)
                                            {
                                                inCompletion(true, retVal);
                                            }
                                            else
                                            {
                                                inCompletion(false, retVal);
                                            }
                                        }
                                        else
                                        {
                                            // A response without leaderboard_data reports (false,
                                            // null), as do a non-success status and an empty
                                            // friend list.
                                            if (inCompletion != null)
                                            {
                                                inCompletion(false, null);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (inCompletion != null)
                                    {
                                        inCompletion(false, null);
                                    }
                                }
                            });
                        }
                        else
                        {
                            if (inCompletion != null)
                            {
                                inCompletion(false, null);
                            }
                        }
                    }
                    else
                    {
                        if (inCompletion != null)
                        {
                            inCompletion(false, null);
                        }
                    }
                }));
            }
        }
    }

    #endregion

    /// <summary>
    /// Resets the daily ask state when the calendar day recorded in current_date differs from the
    /// one in current_time_new. The reset zeroes today_askfriend_count and clears the saved
    /// requested ids through SaveRequestedUserId(null, true). Nothing happens until
    /// current_time_new has been stored.
    /// </summary>
    public void ValidateDateForGifts()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            // current_time_new is read as a tick count through the DateTime(long) constructor,
            // while current_date is read as DateTime.ToBinary output; the two keys use different
            // encodings. A missing current_date defaults to one day after CurrentTime.
            DateTime CurrentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            DateTime gDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("current_date", CurrentTime.AddDays(1).ToBinary().ToString())));
            TimeSpan gTimeSpan = CurrentTime.Subtract(gDate);
            // TimeSpan.Days truncates toward zero, so it is 0 whenever the two times are less than
            // a full day apart in either direction. The dates are then compared without their time
            // of day. Example: stored 4th 23:00 and current 5th 10:00 are 11 hours apart, so Days
            // is 0, but the dates differ by one day and the state resets. Stored 5th 08:00 and
            // current 5th 10:00 leave it unchanged.
            if (gTimeSpan.Days == 0)
            {
                CurrentTime = new DateTime(CurrentTime.Year, CurrentTime.Month, CurrentTime.Day);
                gDate = new DateTime(gDate.Year, gDate.Month, gDate.Day);
                TimeSpan spntime = CurrentTime - gDate;
                if (spntime.Days != 0)
                {
                    // The date stored here is CurrentTime truncated to midnight, because
                    // CurrentTime was rebuilt from its date parts above.
                    PlayerPrefs.SetString("current_date", CurrentTime.ToBinary().ToString());
                    PlayerPrefs.SetInt("today_askfriend_count", 0);
                    RYUserConfigManager.SharedInstance().SaveRequestedUserId(null, true);
                }
            }
            else
            {
                // A gap of a full day or more, in either direction, always resets. This includes
                // the first run, where the default date one day ahead gives Days == -1. Here
                // CurrentTime keeps its time of day.
                PlayerPrefs.SetString("current_date", CurrentTime.ToBinary().ToString());
                PlayerPrefs.SetInt("today_askfriend_count", 0);
                RYUserConfigManager.SharedInstance().SaveRequestedUserId(null, true);
            }
        }
    }

    /// <summary>
    /// Returns a new list in input order, dropping each friend whose mFbID HasRequestedForToday
    /// reports. Null or empty input returns an empty list, never null.
    /// </summary>
    public List<FBFriendInfoDetails> GetValidFriendList(List<FBFriendInfoDetails> inList)
    {
        List<FBFriendInfoDetails> retVal = new List<FBFriendInfoDetails>();
        if (inList != null && inList.Count > 0)
        {
            for (int i = 0; i < inList.Count; i++)
            {
                if (!RYUserConfigManager.SharedInstance().HasRequestedForToday(inList[i].mFbID))
                {
                    retVal.Add(inList[i]);
                }
            }
        }
        return retVal;
    }
}


/// <summary>
/// @ingroup GamePlay
/// @class  RYFriendGiftInfo
/// @brief  this holds gift information from friend list
/// </summary>
public class RYFriendGiftInfo
{
    /// <summary>
    /// Filled from a friend-list entry in RequestGifts or from a five-key dictionary in
    /// ConvertObjectToItemInfo.
    /// </summary>
    private string mFriendId;
    private string mFriendName;
    private SocialItem mItemType;
    private int mItemCount;
    /// <summary>
    /// Exported as an int under item_state by ConvertFriendItemInfoToObject.
    /// </summary>
    private SocialItemStatus mItemStatus;

    /// <summary>
    /// Initializes a new instance of the <see cref="RYFriendGiftInfo"/> class.
    /// </summary>
    /// <param name="inFriendId">In friend identifier.</param>
    /// <param name="inFriendName">In friend name.</param>
    /// <param name="inItem">In item.</param>
    /// <param name="inState">In state.</param>
    public RYFriendGiftInfo(string inFriendId, string inFriendName, SocialItem inItem, SocialItemStatus inState, int inCount)
    {
        // Takes item, state, count in that order; RequestGifts and ConvertObjectToItemInfo pass
        // their values in this order.
        mFriendId = inFriendId;
        mFriendName = inFriendName;
        mItemType = inItem;
        mItemCount = inCount;
        mItemStatus = inState;
    }

    /// <summary>
    /// Gets the friend identifier.
    /// </summary>
    /// <value>The friend identifier.</value>
    public string GetFriendId
    {
        get { return mFriendId; }
    }

    /// <summary>
    /// Gets the name of the friend.
    /// </summary>
    /// <value>The name of the friend.</value>
    public string GetFriendName
    {
        get { return mFriendName; }
    }

    /// <summary>
    /// Gets the type of the item.
    /// </summary>
    /// <value>The type of the item.</value>
    public SocialItem GetItemType
    {
        get { return mItemType; }
    }

    /// <summary>
    /// Gets the item status.
    /// </summary>
    /// <value>The item status.</value>
    public SocialItemStatus GetItemStatus
    {
        get { return mItemStatus; }
    }

    /// <summary>
    /// Gets the item count.
    /// </summary>
    /// <value>The item count.</value>
    public int GetItemCount
    {
        get { return mItemCount; }
    }
}

/// <summary>
/// @ingroup GamePlay
/// @class  RYFriendLevelInfo
/// @brief  this holds friend level information
/// </summary>
public class RYFriendLevelInfo
{
    /// <summary>
    /// GetFriendsLevels sets this from the single key of one friends_level entry and mLevel from
    /// its value.
    /// </summary>
    private string mFriendId;
    private int mLevel;

    /// <summary>
    /// Initializes a new instance of the <see cref="RYFriendLevelInfo"/> class.
    /// </summary>
    /// <param name="inFriendId">In friend identifier.</param>
    /// <param name="inLevel">In level.</param>
    public RYFriendLevelInfo(string inFriendId, int inLevel)
    {
        mFriendId = inFriendId;
        mLevel = inLevel;
    }

    /// <summary>
    /// Gets the friend identifier.
    /// </summary>
    /// <value>The friend identifier.</value>
    public string GetFriendId
    {
        get { return mFriendId; }
    }

    /// <summary>
    /// Gets the level.
    /// </summary>
    /// <value>The level.</value>
    public int GetLevel
    {
        get { return mLevel; }
    }
}



/// <summary>
/// @ingroup GamePlay
/// @class  RYGiftInfo
/// @brief  this holds gift information from DB
/// </summary>
public class RYGiftInfo
{
    /// <summary>
    /// Read from obj_id. The editor data reuses one id for several entries, so it is not unique
    /// there.
    /// </summary>
    private string mObjId;
    private string mFriendId;
    private string mFriendName;
    private SocialItem mItemType;
    private int mItemCount;
    private Almevia.FbGenderType mGender;
    /// <summary>
    /// The key by which GetSocialGifts and OnGiftsReceived sort their lists.
    /// </summary>
    private SocialItemStatus mItemStatus;

    /// <summary>
    /// Initializes a new instance of the <see cref="RYGiftInfo"/> class.
    /// </summary>
    /// <param name="inObjId">In object identifier.</param>
    /// <param name="inFriendId">In friend identifier.</param>
    /// <param name="inFriendName">In friend name.</param>
    /// <param name="inItem">In item.</param>
    /// <param name="inState">In state.</param>
    public RYGiftInfo(string inObjId, string inFriendId, string inFriendName, SocialItem inItem, SocialItemStatus inState, int inCount, Almevia.FbGenderType mGender)
    {
        mObjId = inObjId;
        mFriendId = inFriendId;
        mFriendName = inFriendName;
        mItemType = inItem;
        mItemCount = inCount;
        mItemStatus = inState;
        // The parameter has the same name as the field, so this. is needed. Without it, the
        // parameter would be assigned to itself and mGender would keep its default.
        this.mGender = mGender;
    }

    /// <summary>
    /// Gets the object identifier.
    /// </summary>
    /// <value>The object identifier.</value>
    public string GetObjId
    {
        get { return mObjId; }
    }
    /// <summary>
    /// Gets the friend identifier.
    /// </summary>
    /// <value>The friend identifier.</value>
    public string GetFriendId
    {
        get { return mFriendId; }
    }

    /// <summary>
    /// Gets the name of the friend.
    /// </summary>
    /// <value>The name of the friend.</value>
    public string GetFriendName
    {
        get { return mFriendName; }
    }

    /// <summary>
    /// Gets the type of the item.
    /// </summary>
    /// <value>The type of the item.</value>
    public SocialItem GetItemType
    {
        get { return mItemType; }
    }

    /// <summary>
    /// Gets the item status.
    /// </summary>
    /// <value>The item status.</value>
    public SocialItemStatus GetItemStatus
    {
        get { return mItemStatus; }
    }

    /// <summary>
    /// Gets the item count.
    /// </summary>
    /// <value>The item count.</value>
    public int GetItemCount
    {
        get { return mItemCount; }
    }

    /// <summary>
    /// Gets the gender.
    /// </summary>
    /// <value>The gender.</value>
    public Almevia.FbGenderType GetGender
    {
        get { return mGender; }
    }
}


/// <summary>
/// @ingroup GamePlay
/// @class  RYLeaderboardFriendInfo
/// @brief  this holds leaderboard information for friends
/// </summary>
public class RYLeaderboardFriendInfo
{
    /// <summary>
    /// Holds one leaderboard row from fbid, name and score; the score is a long to match the
    /// Convert.ToInt64 used by the parsers above.
    /// </summary>
    private string mFbId;
    private string mFbName;
    private long mScore;


    /// <summary>
    /// Initializes a new instance of the <see cref="RYLeaderboardFriendInfo"/> class.
    /// </summary>
    /// <param name="inFbId">In fb identifier.</param>
    /// <param name="inFbName">In fb name.</param>
    /// <param name="inScore">In score.</param>
    public RYLeaderboardFriendInfo(string inFbId, string inFbName, long inScore)
    {
        mFbId = inFbId;
        mFbName = inFbName;
        mScore = inScore;
    }

    /// <summary>
    /// Gets the fb identifier.
    /// </summary>
    /// <value>The fb identifier.</value>
    public string GetFbId
    {
        get { return mFbId; }
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>The name.</value>
    public string GetName
    {
        get { return mFbName; }
    }

    /// <summary>
    /// Gets the score.
    /// </summary>
    /// <value>The score.</value>
    public long GetScore
    {
        get { return mScore; }
    }
}
