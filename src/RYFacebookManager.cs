/*
 * Wraps the Facebook Unity SDK in a lazily created singleton component. The component initializes
 * the SDK, logs the player in, loads their profile, friends and profile pictures, reacts to
 * deep-link offers, and posts shares and invites. Initialization runs on Awake and again on each
 * resume; once the SDK is ready it checks the app link, activates the app and fetches the current
 * user if a session exists. A login runs LoginWithReadPermission, then OnSuccessfulLogin, then
 * GetMyDetails, and only then fires the stored login callback. Profile pictures are kept in
 * mCachedFbPics and reported through OnProfilePicReceivedDelegate, whether they come from the
 * cache or from a fresh download. Calls guarded by IS_FB_LOGGEDIN do nothing, and invoke no
 * callback, when there is no session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms.GameCenter;
using Almevia;
using Facebook.Unity;

/// <summary>
/// One instance is reached through SharedInstance; its fields carry the session's user, the last
/// downloaded picture and the pending login callback between asynchronous SDK responses.
/// </summary>
public class RYFacebookManager : MonoBehaviour
{
	#region EVENTS
	/// <summary>
	/// Subscribers receive every picture result and tell the results apart by fbId. The texture can
	/// be null if a download fails before any download has succeeded.
	/// </summary>
	public delegate void				OnFBProfilePicFetched(string fbId, Texture2D texture);
	public event						OnFBProfilePicFetched OnProfilePicReceivedDelegate = null;
	#endregion

	#region DATA_MEMBERS
	private static RYFacebookManager	mGlobalRef = null;
	/// <summary>
	/// Null until GetMyDetails parses a profile, and reset to null by the logout check.
	/// </summary>
	private FacebookUserDetails			mCurrentUser = null;
	/// <summary>
	/// Holds the texture from the latest successful download; a failed download leaves it unchanged
	/// and reports it again.
	/// </summary>
	private Texture2D					mFbProfilePic = null;
	/// <summary>
	/// One-shot: TriggerLoginCallback invokes it once and then clears it, so later profile fetches
	/// on resume do not call it again.
	/// </summary>
	private Action<bool, FacebookUserDetails> mLoginCallback = null;

	/// <summary>
	/// These read permissions are requested by LoginWithReadPermission.
	/// </summary>
	List<String> 						mReadPermissionList = new List<String> (){ "public_profile", "email", "user_friends", "user_gender"};
	#endregion

	public FacebookUserDetails			CurrentUser { get { return mCurrentUser; } }
	/// <summary>
	/// Maps a user id to its texture. Nothing in this class removes entries, so they survive logout
	/// for the component's lifetime.
	/// </summary>
	Dictionary<string, Texture2D>		mCachedFbPics = new Dictionary<string, Texture2D>();

	public void							MacOSCheckValidityOfLogin() { }
	public bool							IS_FB_LOGGEDIN { get { return Facebook.Unity.FB.IsLoggedIn; } }

	/// <summary>
	/// Creates the manager on first use as a child GameObject of the utility controller. Unity runs
	/// Awake inside AddComponent, so SDK initialization starts before this returns.
	/// </summary>
	public static RYFacebookManager		SharedInstance()
	{
		if (mGlobalRef == null)
		{
			GameObject pController = RYUtilityManagerController.GetController();
			GameObject newChild = new GameObject("RYFacebookManager");
			newChild.transform.SetParent(pController.transform);
			mGlobalRef = newChild.AddComponent<RYFacebookManager>();
		}
		return mGlobalRef;
	}

	//-------------
	void Awake()
	{
		InitializeFacebookSDK ();
	}

    //-------------
    private void InitializeFacebookSDK()
    {
        // On a resume after the first init, the SDK is already initialized and this branch runs
        // directly. The app link check, activation and profile fetch repeat on every resume.
        if (Facebook.Unity.FB.IsInitialized) 
        {
			FB.GetAppLink(new FacebookDelegate<IAppLinkResult>(DeepLinkCallback));
            RYUtilities.LogText("RYFacebookManager: Already Initialized Activating The App");
            FB.ActivateApp();
			GetMyDetails ();
        }
        else
        {
            RYUtilities.LogText("RYFacebookManager: Calling Facebook Init");
            // Init is asynchronous, so the same three steps are deferred into its completion
            // callback.
            Facebook.Unity.FB.Init(()=>
			{
                Facebook.Unity.FB.GetAppLink(new FacebookDelegate<IAppLinkResult>(DeepLinkCallback));
                FB.ActivateApp();
              	GetMyDetails ();
			});
        }
    }

    //--------------
    public void GetDetailsForGameroom()
    {
    }

    /// <summary>
    /// A false pauseStatus means the app returned to the foreground.
    /// </summary>
    void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus == false)
        {
			InitializeFacebookSDK ();
        }
    }

	//-------------
	public void LoginWithReadPermission(Action<bool, FacebookUserDetails> inCallback)
	{
        // The flag is set before the login state is checked, so it is set even when no login
        // starts.
        if (RYUtilities.IS_LOW_END)
			RYUtilities.PAUSED_FROM_OS = true;

        // When already logged in, only a log line is written and inCallback is neither stored nor
        // called. A null inCallback leaves any earlier pending callback in place.
        if (IS_FB_LOGGEDIN == false)
        {
            RYUtilities.LogText("Calling Facebook Loggin");
			FB.LogInWithReadPermissions(mReadPermissionList, OnSuccessfulLogin);
			if (inCallback != null)
				mLoginCallback = inCallback;
        }
        else
        {
		    RYUtilities.LogText("Already LoggedIn to FaceBook");
        }
	}

    private void DeepLinkCallback(IAppLinkResult result)
    {
        // Only a non-empty link is parsed; otherwise the SDK error is logged and no offer check
        // happens.
        if (!string.IsNullOrEmpty(result.Url))
        {
            try
            {
				string stringtoCheck = "&target_url";
				stringtoCheck = "&target_url";
                string url = result.Url;
                Uri u = new System.Uri(url);
                string queryPart = u.Query;

                // Uri.Query keeps the leading '?'. For a query "?id=42&target_url=x", this split
                // yields "?id=42", the split on "?id=" gives ["", "42"], and the id becomes 42.
                string[] valueGetter = queryPart.Split(new string[] { stringtoCheck }, StringSplitOptions.None);
                string share_id = valueGetter[0].Split(new string[] { "?id=" }, StringSplitOptions.None)[1];
                int deeplink_id = Convert.ToInt32(share_id);
				CheckIfDeeplinkOfferDisplay(deeplink_id,null);
				RYUtilities.LogText("DeepLinkCallback URL ---------> " + result.Url.ToString ());
            }
            catch
            {
				// A missing "?id=", a non-numeric id or an invalid URI all land here; the link is
				// dropped after a log line.
				RYUtilities.LogText("DeepLinkCallback URL ---------> Exception");
            }
        }
        else
        {
			RYUtilities.LogText("DeepLinkCallback Error---------> " + result.Error);
        }
    }

	public void CheckIfDeeplinkOfferDisplay(int inDeeplinkId, Action<bool> inCallback)
	{
		// The callback is reported false on every failure path. On success it is not called at
		// all, because the reward dialogue takes over.
		RYServerInterface.SharedInstance().CheckForDeepLinkOffer(inDeeplinkId, (resp) =>
	    {

			if (resp.m_status == eResponseStatus.Success)
			{
				// Valid Deeplink ad to show
				if (resp.m_data != null)
	            {
	                Dictionary<string, object> dataOfferResponse = resp.m_data as Dictionary<string, object>;
					// The offer is shown only when m_data is a dictionary containing an
					// "offer_data" dictionary.
					if (dataOfferResponse != null && dataOfferResponse.ContainsKey("offer_data")) 
					{
						Dictionary<string, object> offerData = dataOfferResponse["offer_data"] as Dictionary<string, object>;
						if (offerData != null)
		                {
		                    // The offer id is persisted before the dialogue opens, so later code
		                    // can read which deep link was redeemed.
		                    PlayerPrefs.SetInt("deepLink_id",inDeeplinkId);
		                    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplayDeeplinkRewardDialogue(offerData);
		                }
						else if (inCallback != null)
						{
							inCallback(false);
						}
					}
					else if (inCallback != null)
					{
						inCallback(false);
					}
				}
				else if (inCallback != null)
	            {
					inCallback(false);
				}
	        }
            else if (inCallback != null)
			{
				inCallback(false);
			}
	    });
	}

	public void GetUserFriends(Action<bool, List<FBFriendInfoDetails>> inCompletion)
	{
		// The list is captured by the Graph callback and filled there, after this method has
		// returned.
		List<FBFriendInfoDetails> retVal = new List<FBFriendInfoDetails>();
		if (IS_FB_LOGGEDIN == true)
		{
			// Only Android and iOS query the Graph API; other platforms get a fixed three-entry
			// list synchronously.
			if ((Application.platform == RuntimePlatform.Android)  || (Application.platform == RuntimePlatform.IPhonePlayer))
			{
				FB.API("me"+"/friends?limit=5000", HttpMethod.GET, (IGraphResult response) =>
				{
					if (string.IsNullOrEmpty (response.Error) == false)
					{
						RYUtilities.LogText ("RYFacebookManager: Received error in response");
						RYUtilities.LogText (response.Error);
						if (inCompletion != null)
							inCompletion(false, null);
						return;
					}
					if (response.Cancelled == true)
					{
						RYUtilities.LogText ("RYFacebookManager: Action was denied or cancelled");
						if (inCompletion != null)
							inCompletion(false, null);
						return;
					}
					// When the result dictionary is null or empty, inCompletion is never called.
					if (RYUtilities.isGameObjectNull<IDictionary<string,object>>(response.ResultDictionary) == false) 
					{
						if (response.ResultDictionary.Count > 0)
						{
							RYUtilities.LogText ("RYFacebookManager: Friends Received from Facebook");
							Dictionary<string, object> responseDict = response.ResultDictionary as Dictionary<string, object>;
							// Friends arrive as a list of dictionaries under "data"; an empty list
							// still reports success with an empty result.
							List<object> friendsList = responseDict["data"] as List<object>;
							if (friendsList.Count > 0)
							{
								foreach (Dictionary<string, object> eachFriend in friendsList)
								{
									foreach (KeyValuePair<string, object> item in eachFriend)
									{
										RYUtilities.LogText ("Key: " + item.Key + " Value " + item.Value.ToString ());
									}

									string id = null;
									string name = null;
									if(eachFriend != null )
								    {
										if (eachFriend.ContainsKey("name")) {
											name = eachFriend ["name"].ToString ();
										}

										if(eachFriend.ContainsKey("id")) {
											id = eachFriend["id"].ToString();
											// Each friend's picture is requested as soon as the id
											// is read, filling the cache and raising the picture
											// event for subscribers.
											GetFacebookProfilePic(id);
										}

									}

									if (id != null && name != null) {
										try {
											// Only the first word of a name with a space is kept;
											// a one-word name is kept whole, and a friend missing
											// either id or name is skipped.
											string[] names = name.Split (new char[]{ ' ' });
											if (names != null && names.Length > 1) {
												retVal.Add (new FBFriendInfoDetails (id, names [0]));
											} else {
												retVal.Add (new FBFriendInfoDetails (id, name));
											}
										} catch {
											retVal.Add (new FBFriendInfoDetails (id, name));
										}
									}
								}
							}

							// Success is reported after every friend has been processed.
							if (inCompletion != null) 
								inCompletion (true, retVal);
						}
					}
					if (retVal.Count > 0)
					{
						RYUtilities.LogText(string.Format("{0} Friends Play Remy", retVal.Count));
					}
					else
					{
						RYUtilities.LogText("RYLevelMapScreen: No friends Play Remy");
					}
					return;
				});
			}
			else
			{
				// These three entries are returned without any network request.
				retVal.Add(new FBFriendInfoDetails("100000000000001" , "Gusteau Gusteau"));
				retVal.Add(new FBFriendInfoDetails("100000000000002" , "Sultan"));
				retVal.Add(new FBFriendInfoDetails("100000000000003" , "Alex"));
				if (inCompletion != null)
					inCompletion (true, retVal);
			}
		}
	}
			

	public void ShareLinkWithImage(string inLinkToShare, Action<bool> inCallback, string inTitle, string inDescription)
	{
        // The share page URL carries the title, description and link as query values;
        // Uri.EscapeUriString then escapes characters such as spaces in the whole string.
        string play_store_url = string.Format("http://www.share-host.example/remy_share/index.php?title={0}&desc={1}&url={2}&&scrape=true", inTitle, inDescription, inLinkToShare);
        play_store_url = Uri.EscapeUriString(play_store_url);
        if(IS_FB_LOGGEDIN == true) {
            // The same escaped URL is passed as both the content link and the image link. Success
            // triggers the callback before the share counter increments by 1.
            FB.ShareLink(new System.Uri(play_store_url), inTitle, inDescription, new System.Uri(play_store_url), (IShareResult response) =>
                {
                    if (string.IsNullOrEmpty(response.Error) == false)
                    {
                        RYUtilities.LogText("RYFacebookManager:Share Link Image Received error in response" + response.Error);
                        RYUtilities.LogText(response.Error);
                        if (inCallback != null)
                            inCallback(false);
                        return;
                    }

                    if (response.Cancelled == true)
                    {
                        RYUtilities.LogText("RYFacebookManager:Share Link Image Action was denied or cancelled");
                        if (inCallback != null)
                            inCallback(false);
                        return;
                    }
                    RYUtilities.LogText("RYFacebookManager:Share Link Image Success");
                    if (inCallback != null)
                        inCallback(true);
                    RYUserConfigManager.SharedInstance().SetSocialActivitiesCount(SocialActivities.eShares, 1);
                });
		}
	}

	public void FacebookShareOpenGraphStory(string inPhotoURL, Action<bool> inCallback, string inParamTitle, string inParamDesc, FbShareOpenGraphType graphType)
	{
		try 
		{
			// With publish_actions already granted, the story is posted at once. Otherwise publish
			// permission is requested first.
			if(CanPublishContents())
			{
				PublishOpenGraphStoryUsingAPI(inPhotoURL,inParamTitle, inParamDesc,inCallback, graphType);
			}
			else 
			{
				List<string> permissionsNeeded = new List<string> ();
				permissionsNeeded.Add ("publish_actions");
				// The login result is not inspected, so the post is attempted either way; the
				// Graph call's outcome is what reaches inCallback.
				FB.LogInWithPublishPermissions (permissionsNeeded, (ILoginResult response) =>
				{
					PublishOpenGraphStoryUsingAPI(inPhotoURL, inParamTitle, inParamDesc, inCallback, graphType);
				});
			}
		} 
		catch 
		{
		}
	}

	/// <summary>
	/// Posts a story to the Graph API with the share-page URL as the object parameter.
	/// </summary>
	public void PublishOpenGraphStoryUsingAPI(string inPhotoURL, string inParamTitle, string inParamDesc, Action<bool> inCallback, FbShareOpenGraphType graphType)
	{
        string play_store_url = string.Format("http://www.share-host.example/remy_share/index.php?title={0}&desc={1}&url={2}&&scrape=true", inParamTitle, inParamDesc,  inPhotoURL);
        play_store_url = Uri.EscapeUriString(play_store_url);
        // The graphType argument is overwritten, so every call posts to "/me/games.celebrate" with
        // the key "victory".
        graphType = FbShareOpenGraphType.eVictory;

        Dictionary<string, string> paramsDict = new Dictionary<string, string>();
        // The object parameter is keyed by the short type name from GetOGType, with the escaped
        // share URL as its value.
        paramsDict.Add(GetOGType(graphType), play_store_url);
        paramsDict.Add("fb:explicitly_shared", "true");
        paramsDict.Add("no_feed_story", "false");
        
        
        FB.API(GetAPIpath(graphType), HttpMethod.POST, delegate(IGraphResult result)
        {
            // Results are handled only when inCallback is non-null. The share counter therefore
            // increments only when a callback was supplied.
            if (inCallback != null)
            {
                if (string.IsNullOrEmpty(result.Error) == false)
                {
                    RYUtilities.LogText("error" + result.Error);
                    inCallback(false);
                }
                else if (result.Cancelled == true)
                {
                    RYUtilities.LogText("canceled");
                    inCallback(false);
                }
                else
                {
                    RYUtilities.LogText("Sucess Share");
                    inCallback(true);
                    RYUserConfigManager.SharedInstance().SetSocialActivitiesCount(SocialActivities.eShares, 1);
                }
            }
        }, paramsDict);
	}

	/// <summary>
	/// Each of these four mappers starts from its achievement value, so an enum value that no case
	/// matches falls back to achievement.
	/// </summary>
	private string GetOGObjectType(FbShareOpenGraphType graphType)
	{
        string OGObjectType = "game.achievement";
		switch(graphType) 
		{
		    case FbShareOpenGraphType.eAchievement: 
			{
                OGObjectType = "game.achievement";
                break;
			}
		    case FbShareOpenGraphType.eGame: 
			{
                OGObjectType = "game";
                break;
			}
		    case FbShareOpenGraphType.eVictory: 
			{
                OGObjectType = "games.victory";
                break;
			}
		}
        return OGObjectType;
	}

	private string GetObjectAPIpath(FbShareOpenGraphType graphType)
	{
        string objectAPIpath = "/me/objects/game.achievement";
        switch (graphType)
        {
            case FbShareOpenGraphType.eAchievement:
                {
                    objectAPIpath = "/me/objects/game.achievement";
                    break;
                }
            case FbShareOpenGraphType.eGame:
                {
                    objectAPIpath = "/me/objects/game";
                    break;
                }
            case FbShareOpenGraphType.eVictory:
                {
                    objectAPIpath = "/me/objects/games.victory";
                    break;
                }
        }
        return objectAPIpath;
	}

	private string GetOGType(FbShareOpenGraphType graphType)
	{
        string OGType = "achievement";
        switch (graphType)
        {
            case FbShareOpenGraphType.eAchievement:
                {
                    OGType = "achievement";
                    break;
                }
            case FbShareOpenGraphType.eGame:
                {
                    OGType = "game";
                    break;
                }
            case FbShareOpenGraphType.eVictory:
                {
                    OGType = "victory";
                    break;
                }
        }
        return OGType;
	}

	private string GetAPIpath(FbShareOpenGraphType graphType)
	{
        string apiPath = "/me/games.achieves";

        switch (graphType)
        {
            case FbShareOpenGraphType.eAchievement:
                {
                    apiPath = "/me/games.achieves";
                    break;
                }
            case FbShareOpenGraphType.eGame:
                {
                    apiPath = "/me/games.plays";
                    break;
                }
            case FbShareOpenGraphType.eVictory:
                {
                    apiPath = "/me/games.celebrate";
                    break;
                }
        }
        return apiPath;
	}

    /// <summary>
    /// Scans the current token's permissions for an exact, case-sensitive match. The result is
    /// false when there is no token or no permission list.
    /// </summary>
    public bool HasGrantedPermission(string inPermission)
    {
        bool hasPermission = false;
        if (AccessToken.CurrentAccessToken != null)
        {
            if (AccessToken.CurrentAccessToken.Permissions != null)
            {
                foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
                {
                    if (inPermission == permission)
                    {
                        hasPermission = true;
                        break;
                    }
                }
            }
        }
        return hasPermission;
    }

    public bool CanPublishContents()
    {
        return HasGrantedPermission("publish_actions");
    }

    public void FeedShare(string inLinkToShare, string inTitle, string inCaption, string inDescription, string inPhotoURL, Action<bool> inCallback)
    {
		// Title and description are URL-escaped before they go into the query. The escaped forms
		// are also what is passed to FB.FeedShare.
		inTitle = WWW.EscapeURL (inTitle);
		inDescription = WWW.EscapeURL (inDescription);
        string play_store_url = string.Format("http://www.share-host.example/remy_share/index.php?title={0}&desc={1}&url={2}&&scrape=true", inTitle, inDescription, inPhotoURL);
        play_store_url = Uri.EscapeUriString(play_store_url);
        
        if (IS_FB_LOGGEDIN == true) {
            // The share page URL is the link, and inPhotoURL, unescaped, is the picture. An
            // invalid inPhotoURL makes the Uri constructor throw before the dialog opens.
            FB.FeedShare(string.Empty, new System.Uri(play_store_url), inTitle, inCaption, inDescription, new System.Uri(inPhotoURL), string.Empty, (IShareResult response) =>
            {
                if (string.IsNullOrEmpty(response.Error) == false)
                {
                    RYUtilities.LogText("RYFacebookManager:FeedShare Received error in response");
                    RYUtilities.LogText(response.Error);
                    if (inCallback != null)
                        inCallback(false);
                    return;
                }
                if (response.Cancelled == true)
                {
                    RYUtilities.LogText("RYFacebookManager:FeedShare Action was denied or cancelled");
                    if (inCallback != null)
                        inCallback(false);
                    return;
                }
                RYUtilities.LogText("RYFacebookManager:FeedShare Success");
                if (inCallback != null)
                    inCallback(true);
                RYUserConfigManager.SharedInstance().SetSocialActivitiesCount(SocialActivities.eShares, 1);
            });
        }
    }

	public void InviteFriends(Action<bool, int> inCompletion)
	{
		if (IS_FB_LOGGEDIN == true) 
		{
		    string message = RYLocalizationManager.SharedInstance().getLocalizedString("fb_app_request_message");
            // The title uses the same localization key as the message.
            string tTile = RYLocalizationManager.SharedInstance().getLocalizedString("fb_app_request_message");

				// Passes 30 in the SDK's maximum-recipients position, with no preset recipients,
				// filters or exclusions.
				FB.AppRequest (message, null, null, null, 30, String.Empty, tTile, (IAppRequestResult response) => {

					RYUtilities.LogText ("RYFacebookManager:InviteFriends Received error : " + response.Error);
					RYUtilities.LogText ("RYFacebookManager:InviteFriends Received Cancelled : " + response.Cancelled);
					RYUtilities.LogText ("RYFacebookManager:InviteFriends Received RawResult : " + response.RawResult);
					if (string.IsNullOrEmpty (response.Error) == false) {
						RYUtilities.LogText ("RYFacebookManager:InviteFriends Received error in response");
						RYUtilities.LogText (response.Error);
						if (inCompletion != null)
							inCompletion (false, 0);
						return;
					}

					if (response.Cancelled == true) {
						RYUtilities.LogText ("RYFacebookManager:InviteFriends Action was denied or cancelled");
						if (inCompletion != null)
							inCompletion (false, 0);
						return;
					}

					// Success requires a non-null, non-empty result that casts to
					// Dictionary<string, object>. The int passed to inCompletion is 0 on every
					// path.
					if (RYUtilities.isGameObjectNull (response.ResultDictionary) == false) {
						if (response.ResultDictionary.Count > 0) {
							
							Dictionary<string, object> responseDict = response.ResultDictionary as Dictionary<string, object>;
							if (responseDict != null) {
								if (inCompletion != null)
									inCompletion (true, 0);
								// The invite counter increments by 1 only after a successful
								// result, and it increments whether or not a callback was given.
								RYUserConfigManager.SharedInstance().SetSocialActivitiesCount(SocialActivities.eInvites, 1);

							} else {
								if (inCompletion != null)
									inCompletion (false, 0);
							}
						} else {
							if (inCompletion != null)
								inCompletion (false, 0);
						}
					} else {
						if (inCompletion != null)
							inCompletion (false, 0);
					}
				});
		}
	}

	//---------
	// private functions
	//---------
	private void OnSuccessfulLogin(IResult inDataReceived)
	{
		// Error and cancel both end the pending login with false and fetch no profile.
		if (string.IsNullOrEmpty (inDataReceived.Error) == false)
		{
			RYUtilities.LogText ("RYFacebookManager:OnSuccessfulLogin Received error in response");
			RYUtilities.LogText (inDataReceived.Error);
			TriggerLoginCallback(false);
			return;
		}

		if (inDataReceived.Cancelled == true)
		{
			RYUtilities.LogText ("RYFacebookManager:OnSuccessfulLogin Action was denied or cancelled");
			TriggerLoginCallback(false);
			return;
		}

		// A null or empty result triggers no callback, so mLoginCallback stays set until a later
		// result fires it.
		if (RYUtilities.isGameObjectNull (inDataReceived.ResultDictionary) == false)
		if (inDataReceived.ResultDictionary.Count > 0)
			{
                RYUtilities.LogText ("RYFacebookManager: OnSuccessfulLogin Response received from Facebook");
                Dictionary<string, object> resultDict = inDataReceived.ResultDictionary as Dictionary<string, object>;
                foreach (KeyValuePair<string, object> item in resultDict)
                {
                    // The token's value is masked in the log, and every other value is printed.
                    RYUtilities.LogText("Key: " + item.Key + " Value " + (item.Key == "access_token" ? "***" : item.Value.ToString()));
                }
				// The token and user id are persisted before the profile fetch; the logout check
				// deletes these same two keys.
				PlayerPrefs.SetString("fb_access_token", resultDict["access_token"].ToString());
				PlayerPrefs.SetString("fb_user_id", resultDict["user_id"].ToString());
				GetMyDetails ();
			}
	}

	private void GetMyDetails()
	{
		if (IS_FB_LOGGEDIN == true)
		{
			// The profile fetch runs from init, from resume and after login; it only affects a
			// caller when a login callback is pending.
			FB.API("me?fields=id,first_name,last_name,gender,email", HttpMethod.GET, (IGraphResult response) =>
			 {
	                if (string.IsNullOrEmpty(response.Error) == false)
	                {
	                    RYUtilities.LogText("RYFacebookManager: GetMyDetails Received error in response");
	                    RYUtilities.LogText(response.Error);
	                    TriggerLoginCallback(false);
	                    return;
	                }
	                if (response.Cancelled == true)
	                {
	                    RYUtilities.LogText("RYFacebookManager:GetMyDetails Action was denied or cancelled");
	                    TriggerLoginCallback(false);
	                    return;
	                }
	                if (RYUtilities.isGameObjectNull(response.ResultDictionary) == false)
	                    if (response.ResultDictionary.Count > 0)
	                {
						RYUtilities.LogText("RYFacebookManager:GetMyDetails Response received from Facebook");
						Dictionary<string, object> restultsDict = response.ResultDictionary as Dictionary<string, object>;
						foreach (KeyValuePair<string, object> item in restultsDict)
						{
							RYUtilities.LogText("Key: " + item.Key + " Value " + item.Value.ToString());
						}
						mCurrentUser = new FacebookUserDetails();
						// Each missing field becomes an empty string. Email is requested but not
						// copied into mCurrentUser.
						mCurrentUser.mFbID = (!restultsDict.ContainsKey("id")) ? string.Empty : restultsDict["id"].ToString();
						mCurrentUser.mFirstName = (!restultsDict.ContainsKey("first_name")) ? string.Empty : restultsDict["first_name"].ToString();
						mCurrentUser.mLastName = (!restultsDict.ContainsKey("last_name")) ? string.Empty : restultsDict["last_name"].ToString();
						mCurrentUser.mGender = (!restultsDict.ContainsKey("gender")) ? string.Empty : restultsDict["gender"].ToString();

						// The picture download starts before the callback fires, so its event can
						// arrive after the caller already has the user.
						GetFacebookProfilePic (mCurrentUser.mFbID);
	                    PlayerPrefs.SetString("first_name", mCurrentUser.mFirstName);
	                    // The login callback receives the freshly built mCurrentUser. The friend
	                    // fetch afterwards passes no completion and serves only to request
	                    // friends' pictures.
	                    TriggerLoginCallback(true);
	                    // call this to get the facebook friends
	                    GetUserFriends(null);
	                }
	            });
		}
	}

	private void TriggerLoginCallback(bool status)
	{
	   // Clearing after the call makes each stored callback fire at most once per login attempt.
	   if(mLoginCallback != null)
	   {
            mLoginCallback(status, mCurrentUser);
            mLoginCallback = null;
	   }
	}

	IEnumerator DownloadProfilePic(string inFbID)
	{
        // Requests a 200 by 200 picture for the id from the Graph picture endpoint.
        string url = "https://graph.facebook.com/" + inFbID + "/picture?width=200&height=200";
        WWW www = new WWW(url);
        yield return www;
		// On error the cache is left alone, but the event below still fires with the previous
		// texture, or with null.
		if (string.IsNullOrEmpty(www.error) == false) 
		{
			RYUtilities.LogText("Profile Pic: Download Error " + www.error);
		}
		else
		{
			mFbProfilePic = www.texture;
            mFbProfilePic.filterMode = FilterMode.Bilinear;
            // Two requests for the same id can both start before either finishes. Overwriting the
            // entry avoids the duplicate-key exception that Add would throw.
            if(mCachedFbPics.ContainsKey(inFbID) == true)
            {
                mCachedFbPics[inFbID] = mFbProfilePic;
            }
            else
            {
                mCachedFbPics.Add(inFbID, mFbProfilePic);
            }
		}

		// The event is raised on both success and error, so subscribers hear back from every
		// download.
		if(OnProfilePicReceivedDelegate != null) {
			OnProfilePicReceivedDelegate(inFbID, mFbProfilePic);
		}
	}

	public void GetFacebookProfilePic(string inID)
	{
		if (IS_FB_LOGGEDIN == true)
        {
            // A cache hit raises the event synchronously, inside this call, before the caller
            // continues.
            if (mCachedFbPics.ContainsKey(inID) == true)
            {
                RYUtilities.LogText("Profile Pic Already Cached");
                if (OnProfilePicReceivedDelegate != null)
                {
                    OnProfilePicReceivedDelegate(inID, mCachedFbPics[inID]);
                }
            }
            else
        	{
                // A cache miss starts a coroutine on this component, so the event arrives on a
                // later frame.
                StartCoroutine(DownloadProfilePic(inID));
        	}
		}
	}

	public void FacebookLogout(Action<bool> inComplete)
    {
        // Without a session nothing happens and inComplete is not called.
        if (Facebook.Unity.FB.IsLoggedIn == true)
        {
            FB.LogOut();
            // LogOut may not flip IsLoggedIn at once, so the state is polled instead of read right
            // away.
            StartCoroutine(CheckForSuccussfulLogout(inComplete));
        }
    }

    IEnumerator CheckForSuccussfulLogout(Action<bool> inComplete)
    {
        // The first check waits 0.1 seconds; each retry below starts a new coroutine that waits
        // again.
        yield return new WaitForSeconds(0.1f);
        if (FB.IsLoggedIn == false)
        {
            RYUtilities.LogText("RYFacebookManager: Facebook logged out");
            mCurrentUser = null;
            PlayerPrefs.DeleteKey("fb_access_token");
            PlayerPrefs.DeleteKey("fb_user_id");
            // The stored token and user id are removed, and this flag is reset to 0, before the
            // caller is told. inComplete is invoked directly, so it must be non-null.
            PlayerPrefs.SetInt("sync_continue_clicked", 0);
            inComplete(true);
        }
        else
        {
            // The loop repeats every 0.1 seconds until the SDK reports the player as logged out.
            StartCoroutine(CheckForSuccussfulLogout(inComplete));
        }
    }
}
