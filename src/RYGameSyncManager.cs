/*
 * Keeps the player's save in step with the server for users signed in through Facebook or Game
 * Center. The download path asks the server whether a best game exists, fetches the progress, and
 * decodes each profile blob (base64, gzip, UTF-8, then JSON) into RYUserConfigManager. The upload
 * path compares the cloud's reported level with the local level-progress count before posting.
 * Both paths hand results back through server callbacks. The class is a lazily created singleton
 * attached under the utility controller's object.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
/// <summary>
/// Coordinates cloud save sync: pulls the server save into the local managers and pushes local
/// progress when the server reports no save or a lower level.
/// </summary>
public class RYGameSyncManager : MonoBehaviour
{
    /// <summary>
    /// Holds the single instance; it stays null until the first SharedInstance call builds it.
    /// </summary>
    private static RYGameSyncManager mGlobalRef;
    public static RYGameSyncManager SharedInstance()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // destroyed instance is replaced by a new GameObject here.
        if (mGlobalRef == null)
        {
            var controller = RYUtilityManagerController.GetController();
            var sync_manager = new GameObject("RYGameSyncManager");
            // Parenting to the controller's transform places the sync object inside that
            // controller's hierarchy.
            sync_manager.transform.SetParent(controller.transform);
            mGlobalRef = sync_manager.AddComponent<RYGameSyncManager>();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// Will fetch the saved progress from the server and apply it locally
    /// </summary>
    public void GetUserProgressFromServer(Action<bool> inCompletion, bool forcedFetch = false)
    {
        // A user counts as logged in with either Facebook plus a non-null current user, or Game
        // Center plus a non-null player id.
        var isFbOrGameCenterLoggedIn =
            (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) ||
            (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);

        // With neither login present, the method returns without calling inCompletion, so no
        // result is reported at all.
        if (isFbOrGameCenterLoggedIn)
        {
            // This flag is captured by the callback and set only there, so it reflects the
            // CheckBestGame response, not any state from before the call.
            var hasBestGame = false;
            RYServerInterface.SharedInstance().CheckBestGame((resp) => {
                    if (resp.m_status == Almevia.eResponseStatus.Success)
                    {
                        hasBestGame = true;
                    }

                    // Passing forcedFetch true downloads progress even when CheckBestGame did not
                    // return Success.
                    if (hasBestGame || forcedFetch)
                    {
                        RYServerInterface.SharedInstance().GetProgressFromServer((callback) => {
                            if (callback.m_status == Almevia.eResponseStatus.Success)
                            {
                                // A Success response whose data is null, is not a dictionary,
                                // lacks profile_data, or holds a non-dictionary profile_data ends
                                // here without calling inCompletion.
                                if (callback.m_data != null)
                                {
                                    var wrapper = callback.m_data as Dictionary<string, object>;
                                    if (wrapper != null && wrapper.ContainsKey("profile_data"))
                                    {
                                        var profile_data = wrapper["profile_data"] as Dictionary<string, object>;
                                        if (profile_data != null)
                                        {
                                            // The profile is applied before reporting true, so the
                                            // completion handler already sees the synced local
                                            // state.
                                            OnProfileDataReceived(profile_data);
                                            if (inCompletion != null)
                                            {
                                                inCompletion(true);
                                            }
                                        }
                                    }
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
                    else if (inCompletion != null)
                    {
                        inCompletion(false);
                    }
                });
        }
    }

    /// <summary>
    /// Reads five optional keys from the profile; each becomes null when it is missing or holds
    /// null, and any other value is turned into a string with Convert.ToString.
    /// </summary>
    private void OnProfileDataReceived(Dictionary<string, object> inProfileData)
    {
        if (inProfileData != null)
        {
            // Repeats the null check from the enclosing if, so it changes nothing.
            if (inProfileData != null)
            {
                var user_data = inProfileData.ContainsKey("user_data") && inProfileData["user_data"] != null ? Convert.ToString(inProfileData["user_data"]) : null;
                var level_data = inProfileData.ContainsKey("level_data") && inProfileData["level_data"] != null ? Convert.ToString(inProfileData["level_data"]) : null;
                var user_progress = inProfileData.ContainsKey("crucial_user_progress") && inProfileData["crucial_user_progress"] != null ? Convert.ToString(inProfileData["crucial_user_progress"]) : null;
                var achievement_progress = inProfileData.ContainsKey("achievement_progress") && inProfileData["achievement_progress"] != null ? Convert.ToString(inProfileData["achievement_progress"]) : null;
                var record_id = inProfileData.ContainsKey("record_id") && inProfileData["record_id"] != null ? Convert.ToString(inProfileData["record_id"]) : null;
                // The record id reaches the event manager only when it is non-empty; an empty
                // string is skipped like a missing key.
                if (!String.IsNullOrEmpty(record_id)) {
                    RYRobinHoodEventManager.SharedInstance().GameSyncFromDeviceID(record_id);
                }

                // Decodes the blob from base64, decompresses it, round-trips it through UTF-8, and
                // parses the result as JSON. MiniJSON returns a List for a top-level array, and
                // the dictionary cast would then throw.
                if (user_data != null)
                {
                    var converted_profile_data = RYUtilities.ConvertFromBase64(user_data);
                    var uncompressed_string = RYGZip.DecompressBase64(converted_profile_data);
                    var saved_bytes = RYUtilities.GetUTF8EncodedBytes(uncompressed_string);
                    var saved_string = RYUtilities.GetUTF8EncodedString(saved_bytes);
                    if (saved_string != null)
                    {
                        var saved_data = (Dictionary<string, object>)Json.Deserialize(saved_string);
                        if (saved_data != null)
                        {
                            RYUserConfigManager.SharedInstance().SyncUserData(saved_data);
                        }
                    }

                    // Logs the decoded text even when the decode produced null.
                    RYUtilities.LogText(saved_string);
                }

                // Crucial progress is decoded the same way but goes to SyncCrucialUserProgress.
                // Each blob is applied on its own, so one missing key does not stop the others.
                if (user_progress != null)
                {
                    var converted_profile_data = RYUtilities.ConvertFromBase64(user_progress);
                    var uncompressed_string = RYGZip.DecompressBase64(converted_profile_data);
                    var saved_bytes = RYUtilities.GetUTF8EncodedBytes(uncompressed_string);
                    var saved_string = RYUtilities.GetUTF8EncodedString(saved_bytes);
                    if (saved_string != null)
                    {
                        var saved_data = (Dictionary<string, object>)Json.Deserialize(saved_string);
                        if (saved_data != null)
                        {
                            RYUserConfigManager.SharedInstance().SyncCrucialUserProgress(saved_data);
                        }
                    }

                    RYUtilities.LogText(saved_string);
                }

                // Achievement data follows user data and crucial progress, in this fixed order.
                if (achievement_progress != null)
                {
                    var converted_ach_progress = RYUtilities.ConvertFromBase64(achievement_progress);
                    var uncompressed_ach_string = RYGZip.DecompressBase64(converted_ach_progress);
                    var saved_ach_bytes = RYUtilities.GetUTF8EncodedBytes(uncompressed_ach_string);
                    var saved_ach_string = RYUtilities.GetUTF8EncodedString(saved_ach_bytes);
                    if (saved_ach_string != null)
                    {
                        var saved_data = (Dictionary<string, object>)Json.Deserialize(saved_ach_string);
                        if (saved_data != null)
                        {
                            RYUserConfigManager.SharedInstance().SyncAchievementProgress(saved_data);
                        }
                    }

                    RYUtilities.LogText(saved_ach_string);
                }

                // Level data is applied last of the four blobs.
                if (level_data != null)
                {
                    var converted_profile_data = RYUtilities.ConvertFromBase64(level_data);
                    var uncompressed_string = RYGZip.DecompressBase64(converted_profile_data);
                    var saved_bytes = RYUtilities.GetUTF8EncodedBytes(uncompressed_string);
                    var saved_string = RYUtilities.GetUTF8EncodedString(saved_bytes);
                    if (saved_string != null)
                    {
                        var saved_data = (Dictionary<string, object>)Json.Deserialize(saved_string);
                        if (saved_data != null)
                        {
                            RYUserConfigManager.SharedInstance().SyncLevelData(saved_data);
                        }
                    }

                    RYUtilities.LogText(saved_string);
                }
            }
        }
    }

    /// <summary>
    /// One callback shared by every instance and call. It is created on the first post and reused,
    /// so each upload reports through the same handler.
    /// </summary>
    static Action<RYServerResponse> dns;
    /// <summary>
    /// Will send data to the server
    /// </summary>
    public void PostUserProgressToServer()
    {
        var server_interface = RYServerInterface.SharedInstance();
        if (dns == null) {
            dns = (resp) => {
                if (resp.m_status == Almevia.eResponseStatus.Success)
                {
                    RYUtilities.LogText("Progress sent");
                    // Clears the sync_continue_clicked flag only after the server confirms the
                    // upload; a failed send leaves it unchanged.
                    PlayerPrefs.SetInt("sync_continue_clicked", 0); // sync complete
                }
                else
                {
                    RYUtilities.LogText("Progress not sent");
                }
            };
        }

        server_interface.SaveProgressToServer(dns);
    }

    /// <summary>
    /// Uploads local progress only for a logged-in user. Nothing is sent and nothing is reported
    /// when no login is present.
    /// </summary>
    public void SaveLevelDataToServer()
    {
        var isFbOrGameCenterLoggedIn =
            (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) ||
            (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);

        if (isFbOrGameCenterLoggedIn)
        {
            // A Failure status from CheckBestGame means the server has no save; on Success the
            // local progress is uploaded only when it is not behind the cloud's level.
            RYServerInterface.SharedInstance().CheckBestGame((resp)=>{
                // Statuses other than Success and Failure lead to no upload.
                if(resp.m_status == Almevia.eResponseStatus.Success)
                {
                    if(resp.m_data != null)
                    {
                        var wrapper = resp.m_data as Dictionary<string, object>;
                        if(wrapper != null && wrapper.ContainsKey("quick_data"))
                        {
                            // quick_data holds JSON text, so it is parsed a second time here. A
                            // missing level key makes the indexer below throw
                            // KeyNotFoundException.
                            var json_data = (Dictionary<string, object>)Json.Deserialize(wrapper["quick_data"].ToString());
                            if(json_data != null)
                            {
                                int currentLevel = Convert.ToInt32(json_data["level"]);
                                int levelProgressCount = RYUserConfigManager.SharedInstance().LevelProgress.Count;
                                // The number of local level entries is compared against the cloud
                                // level. For example, a cloud level of 12 with 12 or more entries
                                // uploads, while 11 entries skips the upload so that the cloud is
                                // not overwritten with less progress.
                                if(levelProgressCount >= currentLevel)
                                    PostUserProgressToServer();
                            }
                        }
                    }
                }
                else if(resp.m_status == Almevia.eResponseStatus.Failure)
                {
                    PostUserProgressToServer();
                }
            });
        }
    }
}
