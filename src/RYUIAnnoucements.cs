/*
 * Runs the announcements dialog: a spinner shows while the announcement config downloads, then
 * banner and post units are built under a scrollable panel, with a Load More button that pages in
 * further posts. The dialog's lifecycle overrides set the order: entry-start resets texts and
 * starts the spinner, entry-complete asks RYAnnouncementManager for fresh data and builds the
 * list, and exit-complete records viewed ids and sends pending likes to the server. A detail panel
 * swaps with the scroll view for long descriptions. mLastPostIndexLoaded is shared by the first
 * build and every Load More, so paging continues where the last batch stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// Dialog controller; child units and the banner holder get this instance passed to them, so they
/// can call back into it to open details or fetch default icons.
/// </summary>
public class RYUIAnnoucements : RYUserInterface
{
    //--------------------------------------------------------------
    #region PRIVATE_SERIALIZED_VARIABLES
    //--------------------------------------------------------------
    [SerializeField]
    private ScrollRect m_iapScrollRect;
    [SerializeField]
    private RectTransform m_scrolablePanel;
    [SerializeField]
    private RectTransform mLoadMoreButtonPanel;

    [SerializeField]
    private RYAnnoucementBaseUnit pAncmMediumUnit;
    [SerializeField]
    private RYAnnoucementBaseUnit pAncmTextOnlyUnit;
    [SerializeField]
    private RYBannerCellHolder pBannerCellHolder;
    [SerializeField]
    private RYAnnoucementDetailPanel mAnnouncementDetailPanel;
    [SerializeField]
    private Image mAnnoucementLoader;
    [SerializeField]
    private TextMeshProUGUI mAnnouncementNoticeText;
    [SerializeField]
    private TextMeshProUGUI mAnnouncementLoadMoreText;
    [SerializeField]
    private TextMeshProUGUI mAnnouncementTitleText;
    [SerializeField]
    private TextMeshProUGUI mAnnouncementTitleText1;
    [SerializeField]
    private TextMeshProUGUI mAnnouncementFollowUsText;
    [SerializeField]
    private RectTransform mTitleBG;
    [SerializeField]
    private RectTransform mSocialBG;
    [SerializeField]
    private RectTransform mSocialBGBorder;
    [SerializeField]
    private GameObject mSocialButtonFb;
    [SerializeField]
    private GameObject mSocialButtonInsta;
    [SerializeField]
    private GameObject mSocialButtonTwitter;
    [SerializeField]
    private GameObject mSocialButtonYoutube;
    [SerializeField]
    private GameObject m_closeButtonObj;
    #endregion
    //--------------------------------------------------------------
    #region PRIVATE_VARIABLES
    //--------------------------------------------------------------
    private RYBannerCellHolder mCurrentHolder;
    /// <summary>
    /// Count of non-banner posts instantiated so far, which is also the index of the next post Load
    /// More will show.
    /// </summary>
    private int mLastPostIndexLoaded = 0;

    #endregion

    #region SERIALIZED_VARIABLES

    /// <summary>
    /// Lookup table of default sprites per announcement sub type, filled in the inspector and
    /// searched by GetDefaultTextureForAnnoucementSubType.
    /// </summary>
    [SerializeField]
    private AnnoucementIconInfo[] mAnnoucementIcons;
    #endregion
    #region EVENT_HANDLING

    private void startLoadingAnimations()
    {
        mAnnoucementLoader.gameObject.SetActive(true);
         // Relative -360 degree turn over one second, looped forever with linear easing, gives a
         // steady spin with no pause between turns.
         mAnnoucementLoader.transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.Fast).SetRelative(true).SetLoops(-1).SetEase(Ease.Linear);
    }

    private void stopLoadingAnimations()
    {
        // Killing the tween before hiding stops the infinite rotation from running on a hidden
        // object; startLoadingAnimations adds a new tween each time.
        mAnnoucementLoader.transform.DOKill();
        mAnnoucementLoader.gameObject.SetActive(false);
    }


    public override void OnDialogueExitAnimationCompleted()
    {
        // The close button is hidden while the detail panel is open, so it is restored here before
        // the dialog finishes closing.
        m_closeButtonObj.SetActive(true);
        //SaveViewedAnnouncementIds
        saveViewedAnnouncementIds();
        //Server Exchange For Annoucement Liked
        List<ushort> idsToSend = RYUserConfigManager.SharedInstance().GetAnnoucementIdsToSendToServer();
        // Nothing is sent when there are no pending liked ids.
        if (idsToSend != null && idsToSend.Count > 0)
        {
            RYServerInterface.SharedInstance().LikedOnAnnoucementsId(idsToSend, (RYServerResponse obj) => {
                if (obj.m_status == eResponseStatus.Success)
                {
                    // Pending ids are marked as sent only on a successful response, so after a
                    // failure they remain pending for a later send.
                    RYUserConfigManager.SharedInstance().AnnoucementIdsUpdatedInServer();
                    //Like Achievement
                    int currentProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eLikeAnnouncementPost);
                    // Progress grows by the number of ids sent, e.g. stored progress 3 plus 2
                    // liked posts gives 5.
                    currentProgress = currentProgress + idsToSend.Count;
                    RYAchievementManager.SharedInstance().AchievementCheckForAnnouncementPostLikes(currentProgress);
                }
            });
        }
        base.OnDialogueExitAnimationCompleted();
    }
    private void saveViewedAnnouncementIds()
    {
        List<ushort> allAnnoucementsId = RYAnnouncementManager.Instance.GetAllAnnoucementsIds();
        RYUserConfigManager.SharedInstance().AddViewedAnnouncementIds(allAnnoucementsId);
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // The callback can run after the dialog has been closed or destroyed; any exception while
        // updating the UI is caught and logged, not propagated.
        RYAnnouncementManager.Instance.UpdateAnnoucemntConfig((bool downloadSuccess) =>
        {
            try
            {
                if(this.gameObject != null)
                {
                    stopLoadingAnimations();
                    // On success the list is built; on failure only the no-internet notice is
                    // shown and the scroll panel stays empty.
                    if(downloadSuccess)
                    {
                        InitializeUI();
                    }
                    else
                    {
                        mAnnouncementNoticeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_internet_announcements");
                    }
                }
            }
            catch
            {
                RYUtilities.LogText("Server response was late");
            }
        }, true);
        base.OnDialogueEntryAnimationCompleted();
    }
    /// <summary>
    /// Runs before any data arrives: the Load More button and detail panel are hidden and the
    /// notice text cleared, so no stale state from a previous opening shows while the spinner runs.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        // Init Load More Button
        mLoadMoreButtonPanel.gameObject.SetActive(false);

        //Update Localized Strings
        mAnnouncementTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("announcement_title");
        mAnnouncementTitleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("announcement_title");
        RYLocalizationManager.SharedInstance().SetTextMat(mAnnouncementTitleText, FontMatType.eTitleMat);
        mAnnouncementFollowUsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("follow_us_announcement");
        mAnnouncementLoadMoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("load_more");
        mAnnouncementNoticeText.text = string.Empty;
        mAnnouncementDetailPanel.gameObject.SetActive(false);
        m_iapScrollRect.gameObject.SetActive(true);
        //Animate Loader
        startLoadingAnimations();
        
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Builds the list from the manager's cached data: an optional banner holder first, then up to
    /// MaxPostOnLaunch post units, then a Load More button if posts remain. If both lists are null
    /// or empty, only the no-announcements notice is set.
    /// </summary>
    void InitializeUI()
    {
        //Updates Counter before UI!
        //We only want to show the indicator when received new update
        //but not when the scroller is idle
        RYAnnouncementManager.Instance.ShowIndicator = false;

        List<RYAnnouncementInfo> pAnnouncementList = RYAnnouncementManager.Instance.GetAllExceptBigBannerAnnoucements();
        List<RYAnnouncementInfo> pBigBannerList = RYAnnouncementManager.Instance.GetAllBigBannerAnnoucements();

        bool isAnnouncmentAvailable = (pAnnouncementList != null && pAnnouncementList.Count > 0);
        bool isBannerAnnouncementAvailable = (pBigBannerList != null && pBigBannerList.Count > 0);
        if (isAnnouncmentAvailable || isBannerAnnouncementAvailable)
        {
            if (isBannerAnnouncementAvailable)
            {
                RYBannerCellHolder pBannerHolder;
                int maxBannerCount = RYAnnouncementManager.Instance.MaxBannersToDisplay;
                // A MaxBannersToDisplay of zero or less skips the banner holder entirely, leaving
                // mCurrentHolder null.
                if (maxBannerCount > 0)
                {
                    pBannerHolder = GameObject.Instantiate(pBannerCellHolder);
                    pBannerHolder.Initialize(pBigBannerList, maxBannerCount, this);
                    // Each new object is moved to the panel position, parented, and its scale
                    // reset to one, so it is not left with the scale it had when it was spawned at
                    // the root.
                    pBannerHolder.transform.position = m_scrolablePanel.position;
                    pBannerHolder.transform.SetParent(m_scrolablePanel);
                    pBannerHolder.transform.localScale = Vector3.one;
                    mCurrentHolder = pBannerHolder;
                }
            }

            if (isAnnouncmentAvailable)
            {
                RYAnnoucementBaseUnit pUnitView;
                int maxPostOnLaunch = RYAnnouncementManager.Instance.MaxPostOnLaunch;

                // Example: 12 posts with MaxPostOnLaunch 5 builds posts 0 to 4, leaves
                // mLastPostIndexLoaded at 5, and since 12 > 5 the Load More button is added.
                for (int i = 0; i < pAnnouncementList.Count && i < maxPostOnLaunch; i++)
                {
                    RYAnnouncementInfo announcementInfo = pAnnouncementList[i];
                    // Image-based posts use the medium unit prefab; every other type uses the
                    // text-only prefab.
                    if (announcementInfo.AnnoucementType == AnnouncementType.eNormalImageBased)
                        pUnitView = GameObject.Instantiate(pAncmMediumUnit);
                    else
                        pUnitView = GameObject.Instantiate(pAncmTextOnlyUnit);

                    pUnitView.transform.position = m_scrolablePanel.position;
                    pUnitView.transform.SetParent(m_scrolablePanel);
                    pUnitView.transform.localScale = Vector3.one;
                    pUnitView.Intialize(announcementInfo, this);
                    mLastPostIndexLoaded++;
                }
                if (pAnnouncementList.Count > mLastPostIndexLoaded)
                    addLoadMoreButton();
            }
        }
        else
        {
            mAnnouncementNoticeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_announcements");
        }

        // Scroll setup for the banner holder runs after all posts are added.
        if(mCurrentHolder != null)
        {
            mCurrentHolder.SetScrollProperties();
        }
    }

    /// <summary>
    /// Shows the next batch of up to MaxPostsOnLoadMore posts, starting at mLastPostIndexLoaded.
    /// </summary>
    public void OnclickLoadMoreButton()
    {
        mLoadMoreButtonPanel.gameObject.SetActive(false);

        RYAnnoucementBaseUnit pUnitView;
        List<RYAnnouncementInfo> pAnnouncementList = RYAnnouncementManager.Instance.GetAllExceptBigBannerAnnoucements();
        int maxPostOnLoadMore = RYAnnouncementManager.Instance.MaxPostsOnLoadMore;
        bool isAnnouncmentAvailable = (pAnnouncementList != null && pAnnouncementList.Count > 0);
        if (isAnnouncmentAvailable)
        {
            // Continuing the example with MaxPostsOnLoadMore 5: the first click shows posts 5 to
            // 9; the second stops at the list end after 10 and 11, and since 12 is not greater
            // than 12 the button stays hidden.
            int maxPostToShow = maxPostOnLoadMore + mLastPostIndexLoaded;
            for (int i = mLastPostIndexLoaded; i < pAnnouncementList.Count && i < maxPostToShow; i++)
            {
                RYAnnouncementInfo announcementInfo = pAnnouncementList[i];
                if (announcementInfo.AnnoucementType == AnnouncementType.eNormalImageBased)
                    pUnitView = GameObject.Instantiate(pAncmMediumUnit);
                else
                    pUnitView = GameObject.Instantiate(pAncmTextOnlyUnit);

                pUnitView.transform.position = m_scrolablePanel.position;
                pUnitView.transform.SetParent(m_scrolablePanel);
                pUnitView.transform.localScale = Vector3.one;
                pUnitView.Intialize(announcementInfo, this);
                mLastPostIndexLoaded++;
            }

            if (pAnnouncementList.Count > mLastPostIndexLoaded)
                addLoadMoreButton();
            else
                mLoadMoreButtonPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// SetParent appends a transform as the last child, so detaching to the panel's parent and
    /// reattaching moves the button below the posts just added.
    /// </summary>
    private void addLoadMoreButton()
    {
        mLoadMoreButtonPanel.gameObject.SetActive(false);
        mLoadMoreButtonPanel.transform.SetParent(m_scrolablePanel.parent.transform);
        mLoadMoreButtonPanel.transform.position =  m_scrolablePanel.position;
        mLoadMoreButtonPanel.transform.SetParent(m_scrolablePanel);
        mLoadMoreButtonPanel.transform.localScale = Vector3.one;
        mLoadMoreButtonPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Swaps the scroll view for the detail panel and hides the close button, so back or close must
    /// go through CloseAnnouncementPanel to restore them.
    /// </summary>
    public void DisplayLongDescriptionAnnouncementPanel(RYAnnouncementInfo info)
    {
        m_closeButtonObj.SetActive(false);
        m_iapScrollRect.gameObject.SetActive(false);
        mAnnouncementDetailPanel.gameObject.SetActive(true);
        mAnnouncementDetailPanel.Intialize(info, this);
    }

    public void CloseAnnouncementPanel()
    {
        m_closeButtonObj.SetActive(true);
        // The scroll view is re-enabled before searching for units because GetComponentsInChildren
        // without includeInactive skips inactive objects; searching first would find no units to
        // refresh.
        m_iapScrollRect.gameObject.SetActive(true);
        mAnnouncementDetailPanel.gameObject.SetActive(false);

        //Refresh NewTag AXIS-3820
        RYAnnoucementBaseUnit[] pUnitView = m_iapScrollRect.GetComponentsInChildren<RYAnnoucementBaseUnit>();
        if (pUnitView != null)
        {
            for (int i = 0; i < pUnitView.Length; i++)
            {
                if (pUnitView[i] != null)
                {
                    // Each unit refreshes itself, so state changed while the detail panel was
                    // open, such as its new tag, is updated.
                    pUnitView[i].RefreshPanel();
                }
            }
        }
    }

    public override void OnBackButtonClick()
    {
        // Back closes the detail panel first; only when it is already closed does the dialog
        // handle back normally.
        if (mAnnouncementDetailPanel.gameObject.activeSelf)
            CloseAnnouncementPanel();
        else
            base.OnBackButtonClick();
    }

    public override void UpdateDetails(object data)
    {

        // On devices matched by IsDeviceIPhoneX the title and social areas get fixed offsets, and
        // the four social buttons are placed at local y 25, keeping their x and z.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mTitleBG.offsetMax = new Vector2(311f, -530f);
            mTitleBG.offsetMin = new Vector3(-311f, -600f);
            mSocialBG.offsetMax = new Vector2(490f, -600f);
            mSocialBG.offsetMin = new Vector2(-490f, -930f);
            mSocialBGBorder.offsetMax = new Vector2(0f, 300);
            mSocialBGBorder.offsetMin = new Vector2(0f, 280);

            Vector3 fb = mSocialButtonFb.transform.localPosition;
            Vector3 insta = mSocialButtonInsta.transform.localPosition;
            Vector3 twitter = mSocialButtonTwitter.transform.localPosition;
            Vector3 youtube = mSocialButtonYoutube.transform.localPosition;

            mSocialButtonFb.transform.localPosition = new Vector3(fb.x,25,fb.z);
            mSocialButtonInsta.transform.localPosition = new Vector3(insta.x, 25, insta.z);
            mSocialButtonTwitter.transform.localPosition = new Vector3(twitter.x, 25, twitter.z);
            mSocialButtonYoutube.transform.localPosition = new Vector3(youtube.x, 25, youtube.z);
        }

        base.UpdateDetails(data);
    }

    /// <summary>
    /// Each social button reads a config dictionary and passes its android_app and default entries
    /// to OpenAppURL; when the config is null a fixed URL is opened. The analytics click event is
    /// sent in both cases.
    /// </summary>
    public void OnClickFaceBookButton()
    {
        Dictionary<string, object> socialURLs = RYConfigManager.SharedInstance().GetFbPageUrl();
        if (socialURLs != null)
        {
            RYUtilities.OpenAppURL(socialURLs["android_app"].ToString(), socialURLs["default"].ToString());
        }
        else
        {
            Application.OpenURL("http://links.example/facebook");
        }
        
        RYAnalyticsEventManager.SharedInstance().AnnoucementsSocialClick("facebook");
    }

    public void OnClickYouTubeButton()
    {
        Dictionary<string, object> socialURLs = RYConfigManager.SharedInstance().GetYoutubePageUrl();
        if (socialURLs != null)
        {
            RYUtilities.OpenAppURL(socialURLs["android_app"].ToString(), socialURLs["default"].ToString());
        }
        else
        {
            Application.OpenURL("http://links.example/youtube");
        }
        RYAnalyticsEventManager.SharedInstance().AnnoucementsSocialClick("youtube");
    }

    public void OnClickTwiterButton()
    {
        Dictionary<string, object> socialURLs = RYConfigManager.SharedInstance().GetTwitterPageUrl();
        if (socialURLs != null)
        {
            RYUtilities.OpenAppURL(socialURLs["android_app"].ToString(), socialURLs["default"].ToString());
        }
        else
        {
            Application.OpenURL("http://links.example/twitter");
        }

        RYAnalyticsEventManager.SharedInstance().AnnoucementsSocialClick("twitter");
    }

    public void OnClickInstagramButton()
    {
        Dictionary<string, object> socialURLs = RYConfigManager.SharedInstance().GetInstagramPageUrl();
        if (socialURLs != null)
        {
            RYUtilities.OpenAppURL(socialURLs["android_app"].ToString(), socialURLs["default"].ToString());
        }
        else
        {
            Application.OpenURL("http://links.example/instagram");
        }

        RYAnalyticsEventManager.SharedInstance().AnnoucementsSocialClick("instagram");
    }


    /// <summary>
    /// Scans every entry without breaking, so if several entries share a sub type the last one
    /// wins; returns null when none match or the array is empty.
    /// </summary>
    public Sprite GetDefaultTextureForAnnoucementSubType(AnnouncementSubType typ)
    {
        Sprite pSprite = null;

        for (int i = 0; i < mAnnoucementIcons.Length; i++)
        {
            if (typ == mAnnoucementIcons[i].mSubType)
            {
                pSprite = mAnnoucementIcons[i].mDefaultSprite;
            }
        }
        return pSprite;
    }
    #endregion
    #region HELPER
    /// <summary>
    /// Serializable so the pairs can be edited as an array in the inspector.
    /// </summary>
    [System.Serializable]
    public class AnnoucementIconInfo
    {
        public AnnouncementSubType mSubType;
        public Sprite mDefaultSprite;
    }
    #endregion
}
