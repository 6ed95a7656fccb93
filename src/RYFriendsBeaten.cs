/*
 * Runs the celebration screen shown after the player passes a friend's score. UpdateDetails picks
 * a rotating chef, fills the two leaderboard cells, requests profile pictures and sends the
 * friend-beaten notification. CheckForDayLimit then decides from stored ticks and a daily counter
 * whether the Share or the Awesome button shows. When the entry animation ends, the particles play
 * and the cells split apart. A successful share raises the daily counter, and closing its result
 * dialogue closes the screen. The beaten-friend state on RYGamePlayer is cleared on every exit
 * through OnBackButtonClick.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using System;

public class RYFriendsBeaten : Almevia.UserInterface.RYUserInterface
{
    [SerializeField] GameObject mShareButton = null;
    [SerializeField] GameObject mAwesomeButton = null;

    [SerializeField] TextMeshProUGUI mAwesomeText = null;
    [SerializeField] TextMeshProUGUI mHeaderText = null;
    [SerializeField] TextMeshProUGUI mHeaderTextShadow = null;
    [SerializeField] TextMeshProUGUI mDescText = null;

    [SerializeField] RYUIScreenHighScoreCell mTopCell = null;
    [SerializeField] RYUIScreenHighScoreCell mBotCell = null;

    [SerializeField] RYChefUI mCenterChef = null;
    [SerializeField] RYSpineUISocialGift mSocialGift = null;

    [SerializeField] ParticleSystem mRayParticle = null;
    [SerializeField] ParticleSystem mStarsParticle = null;

    [SerializeField] ParticleSystem mBotTrail = null;
    [SerializeField] ParticleSystem mTopTrail = null;

    [SerializeField] GameObject m_shareButtonLoading = null;
    [SerializeField] GameObject m_shareButtonContents = null;
    [SerializeField] RYSpineUISocialGift m_spineUIShare = null;
    [SerializeField] TextMeshProUGUI m_shareText = null;
    [SerializeField] RectTransform m_friendsBeatenTopPanel;

    /// <summary>
    /// True while a share request is in flight; OnClickShare ignores taps while it is set, so one
    /// tap sends one request.
    /// </summary>
    bool m_isLoadingEnabled = false;

    #region Refrences
    /// <summary>
    /// Whether sharing is allowed right now; set only by CheckForDayLimit and read to choose the
    /// button and to gate both click handlers.
    /// </summary>
    bool mCanShare = false;
    #endregion

    /// <summary>
    /// Appended with no separator to the analytics label, giving "Friend Beaten Sharefb_friend".
    /// </summary>
    string analyticsCityName = "fb_friend";

    #region Conditions

    private void OnEnable()
    {
        // Removing before adding keeps exactly one subscription if the object is enabled again
        // without being disabled in between.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimplerDIalogurClose;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
    }

    /// <summary>
    /// Event Handled For Simple Dialogue Closed
    /// </summary>
    /// <param name="alertType">Just To Differentiate Alert Type</param>
    public void OnSimplerDIalogurClose(int alertType)
    {
        // The success and failure dialogues opened from this screen use this alert type, so
        // closing either one leaves the screen.
        if (alertType == (int)Almevia.SimpleAlertTypes.eCommonSlideInPanel)
        {
            OnBackButtonClick();
        }
    }

    /// <summary>
    /// Populating User Interface Data For Game Over
    /// </summary>
    /// <param name="data">
    /// We Can Pass Any Type Variable/Object To This Parameter
    /// Like If We Want To Pass A String we can do like string x = "ABC";
    /// UpdateDetails(x). Now If We Want To Get Back This Value 
    /// string y = (string) data;
    /// .....................................................
    /// Or We Want To Pass A Number Then int x = 5;
    /// UpdateDetails(x). Now If We Want to Get Back This Value
    /// int y = (int) data;
    /// </param>
    public override void UpdateDetails(object data)
    {
        // Same remove-then-add pattern, so repeated UpdateDetails calls never stack handlers for
        // the profile pictures requested in UpdateCellsOfFriends.
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;

        //Loading Chef
        List<int> mChefsForSpin=RYConfigManager.SharedInstance().GetChefsForFriendBeaten();
        // Chef used when the config list is null or empty, and also when the index lookup throws.
        int chef_id = 202;
        if (mChefsForSpin != null && mChefsForSpin.Count > 0)
        {
            //Choosing Chef By Index
            int index = PlayerPrefs.GetInt("fr_chef_index", -1) + 1;
            // The stored index advances by one per showing and wraps. With three chefs, stored
            // values -1, 0 and 1 give indexes 0, 1 and 2; stored 2 gives 3, so -1 is stored and
            // index 0 is used.
            if (index < mChefsForSpin.Count)
                PlayerPrefs.SetInt("fr_chef_index", index);
            else
            {
                PlayerPrefs.SetInt("fr_chef_index", -1);
                index = 0;
            }

            //Although index Cant Be -1 here because we protected above but as a precaution
            try
            {
                chef_id = mChefsForSpin[index];
            }
            catch
            {
                chef_id = 202;
            }
        }
        mCenterChef.AssignChefProperties(chef_id);
        mCenterChef.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim);

        mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_header");
        mHeaderTextShadow.text = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_header");

        // The particles start at zero scale and grow to full size over 1.5 s while the dialogue
        // enters; they start playing only once entry completes.
        mRayParticle.transform.localScale = Vector3.zero;
        mStarsParticle.transform.localScale = Vector3.zero;
        mRayParticle.transform.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutCirc);
        mStarsParticle.transform.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutCirc);

        mSocialGift.AssignSocialGiftUIProperties();
        mSocialGift.PlayJumpAnimation();

        // Fills the cells before they are moved, so both start stacked at the ray particle's
        // height and AnimateLeaderboardCell spreads them apart from there.
        UpdateCellsOfFriends();

        mBotCell.transform.localPosition = new Vector3(mBotCell.transform.localPosition.x, mRayParticle.transform.localPosition.y, 0);
        mTopCell.transform.localPosition = new Vector3(mTopCell.transform.localPosition.x, mRayParticle.transform.localPosition.y, 0);

        // Runs after the cells are filled and decides which button the dialogue opens with.
        CheckForDayLimit();

        base.UpdateDetails(data);
    }

    void CheckForDayLimit()
    {
        // Starts false so every branch below sets it explicitly. The final result is also ANDed
        // with the config switch further down.
        mCanShare = false;
        // The stored values are DateTime tick counts kept as strings. Without the current-time
        // key, the limit cannot be checked and sharing is allowed.
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            int max_limit = RYConfigManager.SharedInstance().getMaxDailyFriendBeatenLimit();
            string last_fr_time = PlayerPrefs.GetString("current_time_new");
            string last_beaten_friend_time = PlayerPrefs.GetString("last_friend_beaten_date", last_fr_time);
            // On the first check the last-beaten date is seeded with the current time. The day
            // difference is then 0, so the counter decides.
            if (!PlayerPrefs.HasKey("last_friend_beaten_date"))
                PlayerPrefs.SetString("last_friend_beaten_date", last_fr_time);
            int tracker = PlayerPrefs.GetInt("frnd_beaten_tracker", 0);

            long time = Convert.ToInt64(last_fr_time);
            DateTime current = new DateTime(time);
            time = Convert.ToInt64(last_beaten_friend_time);
            DateTime last_friend_beat_date = new DateTime(time);

            // TimeSpan.Days counts whole 24-hour spans, not calendar days. 30 hours since the last
            // reset gives 1 and resets the counter; 20 hours gives 0 and the counter is compared
            // with the limit.
            if ((current - last_friend_beat_date).Days > 0)
            {
                PlayerPrefs.SetString("last_friend_beaten_date", last_fr_time);
                PlayerPrefs.SetInt("frnd_beaten_tracker", 0);
                mCanShare = true;
            }
            else if(tracker < max_limit)
            {
                mCanShare = true;
            }
            else
            {
                mCanShare = false;
            }
        }
        else
        {
            mCanShare = true;
        }

        if (mCanShare)
        {
            // Even when the daily limit allows it, the remote config can turn sharing off.
            mCanShare = RYConfigManager.SharedInstance().IsSharingEnabled();
        }
        UpdateShareText();
    }

    void UpdateShareText()
    {
        // The Share and Awesome buttons are mutually exclusive.
        if (mCanShare)
        {
            mShareButton.SetActive(true);
            mAwesomeButton.SetActive(false);
            m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
            
            
			// The gift animation on the share button shows only when a share reward can be given.
			// This method never hides it; the entry animation handler does.
			if(RYUtilities.CanFBReward())
			{
				m_spineUIShare.gameObject.SetActive(true);
				m_spineUIShare.AssignSocialGiftUIProperties();
				m_spineUIShare.PlayJumpAnimation();	
			}
        }
        else
        {
            mAwesomeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("awesome");

            mShareButton.SetActive(false);
            mAwesomeButton.SetActive(true);
        }
    }

    /// <summary>
    /// Virtual Call Back When Dialog will Start Entering or Intro animation has started
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(mHeaderText, Almevia.FontMatType.eTitleMat);
        base.OnDialogueEntryAnimationStarted();

        // Clears any spinner left over from an earlier showing, which also resets
        // m_isLoadingEnabled.
        EnableShareLoading(false);

        // Hidden first, then shown again only when a reward is possible and sharing is allowed.
        m_spineUIShare.gameObject.SetActive(false);
        if (RYUtilities.CanFBReward() && mCanShare)
        {
            m_spineUIShare.gameObject.SetActive(true);
            m_spineUIShare.AssignSocialGiftUIProperties();
            m_spineUIShare.PlayJumpAnimation();
        }
    }

    /// <summary>
    /// Virtual Call Back When Dialog Entry Animation is Completed
    /// Or Intro Animation is Completed
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        // The particles and the cell animation start only after the dialogue is fully in place.
        mRayParticle.Play();
        mStarsParticle.Play();

        AnimateLeaderboardCell();
        base.OnDialogueEntryAnimationCompleted();
    }

    void UpdateCellsOfFriends()
    {
        RYLeaderboardFriendInfo friend = RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE;
        RYLeaderboardFriendInfo user = RYGamePlayer.SharedInstance().USER_HIGHER_SCORE;
        List<string> mFriendFbids = new List<string>();
        mDescText.text = string.Empty;
        // All three conditions are needed. Otherwise the description stays empty and the cells,
        // pictures, achievement and notification are all skipped.
        if (friend != null && user != null && RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            mDescText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_desc"), friend.GetName, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // The friend drops one place below the rank they held, and the user takes that rank in
            // the top cell.
            mBotCell.InitializeCell(friend, RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE_RANK+1);
            mTopCell.InitializeCell(user, RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE_RANK);

            // Pictures arrive later through AssignProfilePics, which matches them to a cell by
            // Facebook id.
            RYFacebookManager.SharedInstance().GetFacebookProfilePic(user.GetFbId);
            RYFacebookManager.SharedInstance().GetFacebookProfilePic(friend.GetFbId);

            mFriendFbids.Add(friend.GetFbId);

            int achievementProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eBeatScore);
            // Adds one per beaten friend to the stored progress. Only one id is ever added here,
            // so progress rises by one per showing.
            achievementProgress += mFriendFbids.Count;
            RYAchievementManager.SharedInstance().AchievementCheckForFriendBeaten(achievementProgress);

            // Notifies the beaten friend. The callback only logs the outcome and does not change
            // the UI.
            RYServerInterface.SharedInstance().SendPushNotificationMessage(Almevia.MessageID.eFriendBeatScore, mFriendFbids, null, null, (RYServerResponse resp) =>
            {
                if (resp.m_status == Almevia.eResponseStatus.Success)
                    RYUtilities.LogText("RYSocialItemManager: Special event LeaderBoard Sent");
                else
                    RYUtilities.LogText("RYSocialItemManager: Special event Set LeaderBoard failed");
            });
        }
    }

    void AnimateLeaderboardCell()
    {
        // Despite its name, this holds the ray particle's local position. The cells were placed at
        // its y in UpdateDetails.
        Vector3 worldPos = mRayParticle.transform.localPosition;
        mBotTrail.gameObject.SetActive(true);
        mBotTrail.Play();

        mTopTrail.gameObject.SetActive(true);
        mTopTrail.Play();

        // The bottom cell moves 170 units down in 0.7 s. From() then starts it at 1.2 times its
        // scale and shrinks it back. Its trail stops when it lands.
        mBotCell.transform.DOLocalMoveY(worldPos.y - 170, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
            mBotCell.transform.DOScale(mBotCell.transform.localScale * 1.2f, 0.8f).From().SetEase(Ease.OutBack);
            mBotTrail.gameObject.SetActive(false);
            mBotTrail.Stop();
        });

        // The top cell moves 170 units up. Its pop starts from 1.4 times the bottom cell's scale
        // and returns to its own scale.
        mTopCell.transform.DOLocalMoveY(worldPos.y + 170, 0.7f).SetEase(Ease.OutBack).OnComplete(()=>
        {
            mTopCell.transform.DOScale(mBotCell.transform.localScale * 1.4f, 0.8f).From().SetEase(Ease.OutBack);
            mTopTrail.gameObject.SetActive(false);
            mTopTrail.Stop();
        });
    }

    void AssignProfilePics(string inID, Texture2D inTexture)
    {
        RYLeaderboardFriendInfo friend = RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE;
        RYLeaderboardFriendInfo user = RYGamePlayer.SharedInstance().USER_HIGHER_SCORE;
        // The friend's id is checked first, so if both ids matched, only the bottom cell would get
        // the picture. Ids that match neither are ignored.
        if (friend != null && inID.Equals(friend.GetFbId))
        {
            mBotCell.OnProfilePictureArrived(inTexture);
        }
        else if(user != null && inID.Equals(user.GetFbId))
        {
            mTopCell.OnProfilePictureArrived(inTexture);
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Receiving Back Button Click
    /// </summary>
    public override void OnBackButtonClick()
    {
        // Clears the beaten-friend data and resets the user's previous index, so these values are
        // not reused on the next showing.
        RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE = null;
        RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE_RANK = -1;
        RYGamePlayer.SharedInstance().USER_PREV_INDEX = int.MaxValue;
        RYGamePlayer.SharedInstance().USER_HIGHER_SCORE = null;
		RYLevelMapScreen curLevelMapScreen = null;
		try{
			// If the lookup throws, the catch leaves curLevelMapScreen null and the level map
			// checks are skipped.
			curLevelMapScreen = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (Almevia.UserInterface.UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen> ();
		}
		catch
		{
		}
		if (curLevelMapScreen != null)
			curLevelMapScreen.PrePointerChecks ();
        
        base.OnBackButtonClick();
    }

    /// <summary>
    /// Invoked From Awesome Click Button
    /// </summary>
    public void OnAwesomeClick()
    {
        // Acts only while the Awesome button is the one showing.
        if (!mCanShare)
            OnBackButtonClick();
    }

    public void OnClickShare()
    {
        // The loading flag blocks repeated taps. It is cleared in every callback below and on the
        // not-logged-in path.
        if (!m_isLoadingEnabled && mCanShare)
        {
            EnableShareLoading(true);

            string picurl = "https://images.example/share/friend_beaten.png";
            // Falls back to a fixed name when the friend data has already been cleared.
            string user = RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE == null ? "Remy" : RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE.GetName;
            string desc = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("share_friend_beaten_desc"), user, RYGamePlayer.SharedInstance().CURRENT_LEVEL);

            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");

                // Three share methods are tried in order of capability: feed share, Open Graph
                // story, then link with image. Each callback clears the spinner and shows the
                // success or failure dialogue.
                if (RYUtilities.CanUseFBFeedShare())
                {
                    RYFacebookManager.SharedInstance().FeedShare("https://play.google.com/store/apps/details?id=com.example.cookinggame", RYLocalizationManager.SharedInstance().getLocalizedString("share_friend_beaten_title"), string.Empty, desc, picurl, (responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            displayShareSucessDialogue();
                            // Analytics are recorded only for successful shares.
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("Friend Beaten Share" + analyticsCityName);
                        }
                        else
                            displayShareFailureDialogue();
                    });
                }
                else if (RYUtilities.CanUseFBOpenGraphStory())
                {
                    RYFacebookManager.SharedInstance().FacebookShareOpenGraphStory(picurl, (bool responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            displayShareSucessDialogue();
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("Friend Beaten Share" + analyticsCityName);
                        }
                        else
                            displayShareFailureDialogue();
                    }, RYLocalizationManager.SharedInstance().getLocalizedString("share_friend_beaten_title"), desc, Almevia.FbShareOpenGraphType.eVictory);
                }
                else
                {
                    RYFacebookManager.SharedInstance().ShareLinkWithImage(picurl, (bool responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            displayShareSucessDialogue();
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("Friend Beaten Share" + analyticsCityName);
                        }
                        else
                            displayShareFailureDialogue();
                    }, RYLocalizationManager.SharedInstance().getLocalizedString("share_friend_beaten_title"), desc);
                }
            }
            else
            {
                // Not logged in opens the Facebook login screen. When it closes, OnPopUpClosed
                // rechecks the limit if login succeeded.
                EnableShareLoading(false);
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.FBLoginLevelMap, 1);
            }
        }
    }

    /// <summary>
    /// Enable and Disable Loading On share button
    /// </summary>
    /// <param name="enable"></param>
    void EnableShareLoading(bool enable)
    {
        try
        {
            // Nothing changes, not even the flag, unless both objects are assigned.
            if (m_shareButtonContents != null && m_shareButtonLoading != null)
            {
                m_isLoadingEnabled = enable;

                m_shareButtonLoading.SetActive(enable);
                m_shareButtonContents.SetActive(!enable);

                // Kills any earlier spin tween so enabling twice never stacks rotations.
                m_shareButtonLoading.transform.DOKill();

                if (enable)
                {
                    // A relative -360° turn each second, looped forever, until the next call kills
                    // it.
                    m_shareButtonLoading.transform.DORotate(new Vector3(0, 0, -360), 1).SetRelative().SetLoops(-1);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Displaying Share Sucess Message
    /// </summary>
    void displayShareSucessDialogue()
    {
        // This counter is the one CheckForDayLimit compares with the daily maximum.
        int tracker = PlayerPrefs.GetInt("frnd_beaten_tracker", 0);
        tracker++;
        PlayerPrefs.SetInt("frnd_beaten_tracker", tracker);
        Debug.Log("ZZZZZZ Increasing frnd_beaten_tracker " + tracker);
        Dictionary<string, object> dialog = new Dictionary<string, object>();
        // The gold bar reward is added only when the config amount is positive and
        // RYUtilities.CanFBReward allows it. Otherwise the dialogue shows without a reward.
        int rewardCount = RYConfigManager.SharedInstance().GetFbShareReward();;
        // This alert type makes closing the dialogue call OnSimplerDIalogurClose, which leaves
        // this screen.
        dialog["alert_type"] = Almevia.SimpleAlertTypes.eCommonSlideInPanel;
        dialog["title"] = "success";
        dialog["desc"] = "world_share_success_desc";
        dialog["bob_animation_name"] = "encouraging";
        if (rewardCount > 0 && RYUtilities.CanFBReward())
        {
            dialog["should_reward"] = 1;
            dialog["reward_type"] = Almevia.RewardTypes.eGoldBars;
            dialog["reward_count"] = rewardCount;
        }
        dialog["reward_reason"] = "New World Share";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialog);

    }

    /// <summary>
    /// Displaying Share Failed Message
    /// </summary>
    void displayShareFailureDialogue()
    {
        Dictionary<string, object> dialog = new Dictionary<string, object>();

        dialog["alert_type"] = Almevia.SimpleAlertTypes.eCommonSlideInPanel;
        dialog["title"] = "failed";
        dialog["desc"] = "share_failed_desc";
        dialog["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialog);
    }

    #endregion

    #region UserInterface Event
    /// <summary>
    /// When Login Popup Is Closed This Event Is Invoked
    /// </summary>
    public override void OnPopUpClosed(Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        // Only a login popup that reports fbLoginClose equal to 1 triggers a recheck. The recheck
        // can turn the Awesome button into Share.
        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> dict = inData.mOtherData as Dictionary<string, object>;
            if (dict.ContainsKey("fbLoginClose"))
            {
                int fbLogin = Convert.ToInt32(dict["fbLoginClose"]);
                if (fbLogin == 1)
                {
                    CheckForDayLimit();
                }
            }
        }
    }
    #endregion
}
