/*
 * Drives a dialog that lets the player ask friends for lives. When the dialog's entry animation
 * starts, InitializeScreen resets the UI and checks the network. It then checks a daily request
 * counter in PlayerPrefs and fetches and filters the friend list, building one cell per friend. A
 * counter of unticked cells is kept in step by the select-all toggle and by the public tick
 * methods, and it drives the "selected/total" label and whether Send is enabled. OnClickSend
 * gathers the selected cells and sends the gift request. On success it removes those cells, sends
 * a push notification, records the requested ids and bumps the daily counter. Two spinners are
 * used: the main one covers the friend fetch, and the send one also blocks back, select-all and
 * repeat sends.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;

using UnityEngine.SceneManagement;

using DG.Tweening;

public class RYUIScreenAskForLives : RYUserInterface
{
    [SerializeField] private TextMeshProUGUI m_friendsCountText = null;
    [SerializeField] private RYUIScreenFriendsDetailCell m_friendsDetailCellPrefab = null;
    [SerializeField] private RectTransform m_friendCellParentPanel = null;
    [SerializeField] private Image m_sendButtonImage = null;
    [SerializeField] private Button m_sendButton = null;
    [SerializeField] private Material m_grayScaleMaterial = null;
    [SerializeField] private GameObject m_selectAllTick = null;
    [SerializeField] private ScrollRect m_scrollRect = null;
    [SerializeField] private Image m_allFriendsButtonImage = null;
    [SerializeField] private Image m_gameFriendsButtonImage = null;
    [SerializeField] private GameObject m_loadingObj = null;
    [SerializeField] private GameObject m_mainLoadingObj = null;
    [SerializeField] private Sprite m_tabActive=null;
    [SerializeField] private Sprite m_tabInActive=null;
    [SerializeField] private Image m_titlePanelImage=null;
    [SerializeField] private Image m_BGPanelImage=null;
    [SerializeField] private TextMeshProUGUI m_flyerText;

    /// <summary>
    /// Cells built by CreateFreindsCell; each index is the one OnClickSend records for a selected
    /// cell, so removals must keep the order of the remaining entries.
    /// </summary>
    private List<RYUIScreenFriendsDetailCell> m_friendsDetailCellList = new List<RYUIScreenFriendsDetailCell>();

    //Localization Texts
    [Header( "Localization_Text" )]
    [SerializeField] private TextMeshProUGUI m_titleText = null;
    [SerializeField] private TextMeshProUGUI m_titleText1 = null;
    [SerializeField] private TextMeshProUGUI m_allFriendsText = null;
    [SerializeField] private TextMeshProUGUI m_gameFriendsText = null;
    [SerializeField] private TextMeshProUGUI m_sendText;
    [SerializeField] private TextMeshProUGUI m_limitReachedDescText;
    [SerializeField] private TextMeshProUGUI m_selectAllText;
    [SerializeField] private TextMeshProUGUI m_friendsSelectedText;


    private bool m_canShowFriends;
    private bool m_isSelectAll;
    /// <summary>
    /// Number of cells currently unticked; the label shows Count minus this value, and Send is
    /// disabled once it reaches Count.
    /// </summary>
    private int m_removedTickCount;
    private bool m_isLoadingEnabled;
    public eResponseStatus m_status;
    /// <summary>
    /// Set by EnableMainLoading; while true, reopening the screen does not start a second network
    /// check and fetch.
    /// </summary>
    private bool m_isServerRequestOnProgrss;
    private Vector3 m_initialFlyTextPos;
    /// <summary>
    /// Guards AnimateComingSoon so a new fly-up is ignored until the running fade completes.
    /// </summary>
    private bool m_tweenPlaying;

    /// <summary>
    /// Resets every piece of per-opening state before starting the asynchronous load, so state from
    /// an earlier opening of the dialog does not carry over.
    /// </summary>
    private void InitializeScreen()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite();
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite();

        m_canShowFriends = true;
        m_isSelectAll = true;
        m_selectAllTick.SetActive(true);
        m_removedTickCount = 0;
        m_allFriendsButtonImage.sprite = m_tabActive;
        m_gameFriendsButtonImage.sprite = m_tabInActive;


        ///localization
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("ask_for_lives");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("ask_for_lives");

        m_allFriendsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_friends");
        m_gameFriendsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_friends");
        m_sendText.text = RYLocalizationManager.SharedInstance().getLocalizedString("send");
        m_selectAllText.text = RYLocalizationManager.SharedInstance().getLocalizedString("select_all");
        m_friendsSelectedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("friends_selected");
        m_flyerText.text= RYLocalizationManager.SharedInstance().getLocalizedString("request_sent");

        EnableLoading(false);
        EnableSendButton(false);
        m_limitReachedDescText.gameObject.SetActive(false);
        m_friendsSelectedText.gameObject.SetActive(false);
        m_friendsCountText.gameObject.SetActive(false);

        m_initialFlyTextPos = m_flyerText.transform.position;
        m_tweenPlaying = false;

        // Alpha 0 keeps the "request sent" flyer invisible until AnimateComingSoon shows it.
        ColorTweenUpdate(0.0f);
        if (!m_isServerRequestOnProgrss)
        {
            EnableMainLoading(true);
            StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
            {
                if (isNetworkAvailable)
                {
                    // The daily ask count is stored under a PlayerPrefs key and is raised by one
                    // per successful send, not per friend. The fetch runs while the stored value
                    // is at or below the configured maximum.
                    if (PlayerPrefs.GetInt("today_askfriend_count", 0) <= RYConfigManager.SharedInstance().GetMaxAskFriends())
                    {
                        FetchFriends((bool response, List<FBFriendInfoDetails> friendsDetail) => {
                            EnableMainLoading(false);
                            if (response)
                            {
                                // A successful fetch that yields no valid friends shows the limit
                                // description instead of an empty list.
                                if (friendsDetail.Count == 0)
                                {
                                    EnableSendButton(false);
                                    // With no cells, RemoveSelectAllTick raises the unticked count
                                    // to 1. Since 1 >= 0, Send stays disabled, and the label it
                                    // writes is hidden just below.
                                    RemoveSelectAllTick();
                                    m_limitReachedDescText.gameObject.SetActive(true);
                                    m_limitReachedDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("askfriends_limit_desc");
                                    m_friendsSelectedText.gameObject.SetActive(false);
                                    m_friendsCountText.gameObject.SetActive(false);
                                }
                                else
                                {
                                    m_limitReachedDescText.gameObject.SetActive(false);
                                    CreateFreindsCell(friendsDetail);
                                    EnableSendButton(true);
                                    m_friendsCountText.gameObject.SetActive(true);
                                    m_friendsSelectedText.gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                EnableMainLoading(false);
                                EnableSendButton(false);
                                RemoveSelectAllTick();
                                m_limitReachedDescText.gameObject.SetActive(true);
                                m_limitReachedDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
                                m_friendsSelectedText.gameObject.SetActive(false);
                                m_friendsCountText.gameObject.SetActive(false);
                            }
                        });
                    }
                    else
                    {
                        EnableMainLoading(false);
                        EnableSendButton(false);
                        RemoveSelectAllTick();
                        m_limitReachedDescText.gameObject.SetActive(true);
                        m_limitReachedDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("askfriends_nofriends_desc");
                        m_friendsSelectedText.gameObject.SetActive(false);
                        m_friendsCountText.gameObject.SetActive(false);
                    }
                }
                else
                {
                    EnableSendButton(false);
                    RemoveSelectAllTick();
                    m_limitReachedDescText.gameObject.SetActive(true);
                    m_limitReachedDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
                    m_friendsSelectedText.gameObject.SetActive(false);
                    m_friendsCountText.gameObject.SetActive(false);
                }
            }));
        }
    }

    /// <summary>
    /// Asks the Facebook manager for the user's friends and, only on success, passes them through
    /// GetValidFriendList. On failure the handler receives false and a null list, so callers must
    /// check the flag before reading the list.
    /// </summary>
    private void FetchFriends(System.Action<bool, List<FBFriendInfoDetails>> completionHandler)
    {
        List<FBFriendInfoDetails> dataFriends = null;
        RYFacebookManager.SharedInstance().GetUserFriends((bool status, List<FBFriendInfoDetails> resp) =>{
            if (status)
            {
                dataFriends= RYSocialItemManager.SharedInstance().GetValidFriendList(resp);
            }
            completionHandler(status, dataFriends);
        });
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        // Initialisation runs before the base entry handling so the screen is reset as the dialog
        // animates in.
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
        // Cells are destroyed after the exit animation so they stay visible while the dialog
        // animates out.
        ClearAllFriendsCell();
    }

    public override void OnBackButtonClick()
    {
        // Back is blocked only while a send request is pending; the main fetch spinner does not
        // block it.
        if (!m_isLoadingEnabled)
        {
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// Turns the Send button on or off and shows the grayscale material while it is off. Any
    /// exception from these assignments is caught and discarded, so callers continue regardless.
    /// </summary>
    private void EnableSendButton(bool enable)
    {
        try
        {
            m_sendButton.enabled = enable;
            m_sendButtonImage.material = !enable ? m_grayScaleMaterial : null;
        }catch( System.Exception e)
        {
            
        }
    }

    private void CreateFreindsCell(List<FBFriendInfoDetails> friendListDetail)
    {
        ClearAllFriendsCell();
        // The scroll view is switched off while cells are added and switched back on once all are
        // parented.
        m_scrollRect.enabled = false;

        // Removing before adding keeps exactly one subscription however many times the list is
        // rebuilt, so each picture reaches AssignProfilePics once.
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;

        for (int i = 0; i < friendListDetail.Count; i++)
        {
            RYUIScreenFriendsDetailCell newCell = Instantiate(m_friendsDetailCellPrefab);
            // The cell is placed at the panel's world position before SetParent, which keeps world
            // position. Local scale is then reset to one, because SetParent also keeps world
            // scale.
            newCell.transform.position = m_friendCellParentPanel.position;
            newCell.transform.SetParent(m_friendCellParentPanel);
            newCell.transform.localScale = Vector3.one;
            m_friendsDetailCellList.Add(newCell);
            newCell.InitializeCell(this, friendListDetail[i].mFbID, friendListDetail[i].mFullName);
        }

        m_scrollRect.enabled = true;

        m_friendsCountText.text = string.Format("{0}/{0}", m_friendsDetailCellList.Count, m_friendsDetailCellList.Count);
    }

    /// <summary>
    /// Destroys every cell object and empties the list, iterating from the end. It leaves the
    /// scroll view disabled; CreateFreindsCell turns it back on.
    /// </summary>
    private void ClearAllFriendsCell()
    {
        m_scrollRect.enabled = false;

        if (m_friendsDetailCellList != null)
        {
            for (int i = m_friendsDetailCellList.Count - 1; i >= 0; i--)
            {
                Destroy(m_friendsDetailCellList[i].gameObject);
            }
            m_friendsDetailCellList.Clear();
        }
    }

    /// <summary>
    /// Shows or hides the full-screen spinner and records whether a fetch is in progress. DOKill
    /// stops any earlier rotation so repeated calls do not stack tweens; when enabled, the icon
    /// turns -360 degrees relative each second, looping forever.
    /// </summary>
    private void EnableMainLoading(bool enable)
    {
        m_isServerRequestOnProgrss = enable;
        if (m_mainLoadingObj != null)
        {
            m_mainLoadingObj.SetActive(enable);
            m_mainLoadingObj.transform.DOKill();
            if (enable) m_mainLoadingObj.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    //------ Profile Pic Callback ---------//

    private void AssignProfilePics(string inFbId, Texture2D inPic)
    {
        // Gives the arriving picture to every cell whose FB_ID equals the id. Pictures for friends
        // with no current cell are dropped.
        if (m_friendsDetailCellList != null && m_friendsDetailCellList.Count > 0)
        {
            for (int i = 0; i < m_friendsDetailCellList.Count; i++)
            {
                RYUIScreenFriendsDetailCell cellObj = m_friendsDetailCellList[i];
                if (cellObj != null && inFbId != null && inFbId.Equals(cellObj.FB_ID))
                {
                    cellObj.OnProfilePictureArrived(inPic);
                }
            }
        }
    }

    /// <summary>
    /// Swaps the Send label for a spinning loader and sets the flag that OnBackButtonClick,
    /// OnClickSelectAll and OnClickSend check before acting.
    /// </summary>
    private void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_sendText.gameObject.SetActive(!enable);
        m_loadingObj.SetActive(enable);
        m_loadingObj.transform.DOKill();
        if (enable) m_loadingObj.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
    }

    //-------- Click Events Functions --------//
    public void CheckSelectedCells()
    {
        m_removedTickCount--;
        if (m_removedTickCount <= 0)
        {
            m_removedTickCount = 0;
            m_selectAllTick.SetActive(true);
            m_isSelectAll = true;
        }
  
        EnableSendButton(true);
        m_friendsCountText.text = string.Format("{0}/{1}", m_friendsDetailCellList.Count - m_removedTickCount, m_friendsDetailCellList.Count);
    }

    /// <summary>
    /// Public step that marks one more cell as unticked and clears the select-all tick. Example:
    /// with 5 cells, going from 1 to 2 unticked shows "3/5" and keeps Send enabled; at 5 of 5 Send
    /// is disabled.
    /// </summary>
    public void RemoveSelectAllTick()
    {
        m_selectAllTick.SetActive(false);
        m_isSelectAll = false;
        m_removedTickCount++;
        m_friendsCountText.text = string.Format("{0}/{1}", m_friendsDetailCellList.Count - m_removedTickCount, m_friendsDetailCellList.Count);
        if (m_removedTickCount >= m_friendsDetailCellList.Count)
        {
            EnableSendButton(false);
        }
        else
        {
            EnableSendButton(true);
        }
    }

    /// <summary>
    /// Toggles every cell together; does nothing while sending or when there are no cells. Example:
    /// with 4 cells all ticked, one click unticks all, sets the unticked count to 4, shows "0/4"
    /// and disables Send. A second click restores "4/4".
    /// </summary>
    public void OnClickSelectAll()
    {
        if ((m_canShowFriends == true) && (m_isLoadingEnabled == false) && (m_friendsDetailCellList != null) && (m_friendsDetailCellList.Count > 0))
        {
            m_isSelectAll = !m_isSelectAll;
            m_selectAllTick.SetActive(m_isSelectAll);
            m_removedTickCount = m_isSelectAll ? 0 : m_friendsDetailCellList.Count;

            for (int i = 0; i < m_friendsDetailCellList.Count; i++)
            {
                m_friendsDetailCellList[i].SelectCell(m_isSelectAll);
            }

            EnableSendButton(m_isSelectAll);
            m_friendsCountText.text = string.Format("{0}/{1}", m_isSelectAll ? m_friendsDetailCellList.Count.ToString() : "0", m_friendsDetailCellList.Count);
        }
    }

    public void OnClickSend()
    {

        Debug.Log("devlog-AskForLives-OnClickSend");

        // Indices come out ascending because the loop runs forward; the reverse removal loop below
        // depends on that order.
        List<int> mListIndex = new List<int>();
        Dictionary<string, string> mFbIDFbName = new Dictionary<string, string>();
        List<string> mFbID = new List<string>();

        if (m_isLoadingEnabled == false)
        {
            for (int i = 0; i < m_friendsDetailCellList.Count; i++)
            {
                if (m_friendsDetailCellList[i].IS_SELECTED)
                {
                    mListIndex.Add(i);
                    // Dictionary.Add throws ArgumentException if two selected cells carry the same
                    // FB_ID.
                    mFbIDFbName.Add(m_friendsDetailCellList[i].FB_ID, m_friendsDetailCellList[i].FB_NAME);
                    mFbID.Add(m_friendsDetailCellList[i].FB_ID);
                }
            }


            if (mListIndex.Count > 0)
            {
                // The send spinner is turned on before the network check so the back button and
                // further clicks are blocked until a reply arrives.
                EnableLoading(true);
                StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool networkAvailable) => {
                    if (networkAvailable)
                    {
                        RYSocialItemManager.SharedInstance().RequestGifts(mFbIDFbName, SocialItem.eLifes, 1, (bool response) =>
                        {
                            EnableLoading(false);
                            if (response)
                            {
                                //Update our cell list
                                if (mListIndex.Count == m_friendsDetailCellList.Count)
                                {
                                    ClearAllFriendsCell();
                                    RemoveSelectAllTick();
                                    m_limitReachedDescText.gameObject.SetActive(true);
                                    m_limitReachedDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("askfriends_limit_desc_requestsent");
                                    m_friendsSelectedText.gameObject.SetActive(false);
                                    m_friendsCountText.gameObject.SetActive(false);
                                }
                                else
                                {
                                    // Removing from the highest index down keeps the lower
                                    // recorded indices valid. Example: for indices [1,3] out of 5,
                                    // index 3 is removed first and then index 1.
                                    for (int i = mListIndex.Count - 1; i >= 0; i--)
                                    {
                                        RYUIScreenFriendsDetailCell cellObj = m_friendsDetailCellList[mListIndex[i]];
                                        m_friendsDetailCellList.RemoveAt(mListIndex[i]);
                                        Destroy(cellObj.gameObject);
                                        m_friendsCountText.text = string.Format("{0}/{1}", "0", m_friendsDetailCellList.Count);

                                        // Called once per removed cell, but the m_tweenPlaying
                                        // guard lets only the first call start the flyer.
                                        AnimateComingSoon();
                                    }
                                }

                                // Notifies the selected friends by id. The reply is only logged
                                // and does not affect the screen.
                                RYServerInterface.SharedInstance().SendPushNotificationMessage(MessageID.eFriendRequestedForLife, mFbID, null, null, (RYServerResponse resp) => {
                                    if (resp.m_status == eResponseStatus.Success)
                                    {
                                        RYUtilities.LogText("RYSocialItemManager: Special event LeaderBoard Sent");
                                    }
                                    else
                                    {
                                        RYUtilities.LogText("RYSocialItemManager: Special event Set LeaderBoard failed");
                                    }
                                });


                                //-- update send
                                var idList = new List<string>(mFbIDFbName.Keys);
                                RYUserConfigManager.SharedInstance().SaveRequestedUserId(idList, false);


                                // One increment per successful send, whatever the number of
                                // friends; InitializeScreen compares this value with the
                                // configured maximum.
                                PlayerPrefs.SetInt("today_askfriend_count", PlayerPrefs.GetInt("today_askfriend_count", 0) + 1);

                                RYAnalyticsEventManager.SharedInstance().FacebookGiftSent();
                                // Send stays disabled after a successful request; the tick methods
                                // or select-all turn it back on.
                                EnableSendButton(false);
                            }
                        });
                    }
                    else
                    {
                        // With no network, the alert is shown and the send spinner is turned off,
                        // leaving the cells and their selection as they were.
                        DisplayNoNetworkDialogue();
                        EnableLoading(false);
                    }
                }));
            }
        }
    }

    /// <summary>
    /// Builds the data the simple dialogue reads: an alert type plus title and description keys,
    /// using the same key string as the no-network text set in InitializeScreen.
    /// </summary>
    private void DisplayNoNetworkDialogue()
    {
        Dictionary<string, System.Object> dataHash = new Dictionary<string, object>();
        dataHash["alert_type"] = SimpleAlertTypes.eNoNetwork;
        dataHash["title"] = "no_network_title";
        dataHash["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dataHash);
    }

    /// <summary>
    /// Only swaps the two tab sprites; the friend list is not changed by either tab.
    /// </summary>
    public void OnClickAllFriends()
    {
        m_allFriendsButtonImage.sprite = m_tabActive;
        m_gameFriendsButtonImage.sprite = m_tabInActive;
    }

    public void OnClickGameFriends()
    {
        m_allFriendsButtonImage.sprite = m_tabInActive;
        m_gameFriendsButtonImage.sprite = m_tabActive;
    }

    /// <summary>
    /// Shows the "request sent" flyer: it starts 500 units below its parent's origin at full alpha
    /// and rises to local y 0 over 2 seconds. Over 3 seconds with InExpo easing it fades to alpha
    /// 0, so it stays mostly visible before vanishing; completion clears the guard flag.
    /// </summary>
    private void AnimateComingSoon()
    {

        if (m_tweenPlaying)
            return;
        m_tweenPlaying = true;
        m_flyerText.transform.localPosition = new Vector3(0,-500,0);
        ColorTweenUpdate(1.0f);
        m_flyerText.transform.DOLocalMoveY(0, 2);
        m_flyerText.DOFade(0.0f, 3).SetEase(Ease.InExpo).OnComplete(ColorTweenComplete);
    }

    /// <summary>
    /// Sets the flyer to white with the given alpha; 0 hides it and 1 shows it fully.
    /// </summary>
    private void ColorTweenUpdate(float val)
    {
        m_flyerText.color = new Color(1.0f, 1.0f, 1.0f, val);
    }


    /// <summary>
    /// Fade completion callback; clearing the flag lets the next AnimateComingSoon call play.
    /// </summary>
    private void ColorTweenComplete()
    {
        m_tweenPlaying = false;
    }
}
