/*
 * Shows a friends leaderboard for a special event: a header with the logged-in player's picture,
 * name and score, and a scrolling list with one cell per ranked friend. When the dialog opens,
 * InitializeScreen fills the header and requests the event leaderboard after a network check.
 * CreateMessageCell then slots the player into the returned list by their live score and builds
 * the cells. Profile pictures arrive later through a shared Facebook-manager delegate and are
 * routed to the header or the matching cell by id. Cells live in m_friendsDetailCellList from
 * creation until ClearAllFriendsCell destroys them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class RYSpecialEventLeaderBoard : Almevia.UserInterface.RYUserInterface
{
    [SerializeField] private RYSpecialEventLEaderBoardCell m_friendsDetailCellPrefab;
    [SerializeField] private RectTransform m_friendCellParentPanel;
    [SerializeField] private GameObject m_mainLoadingObj;
    [SerializeField] private Image m_profilePicOfCurrentUser;
    [SerializeField] private TextMeshProUGUI m_userScoreOfCurrentUser;
    [SerializeField] private TextMeshProUGUI m_playerNameOfCurrentUser;
    /// <summary>
    /// Every cell instantiated by AddUserCell or CreateMessageCell is tracked here, so
    /// ClearAllFriendsCell can destroy them and AssignProfilePics can find the owner of an incoming
    /// picture.
    /// </summary>
    private List<RYSpecialEventLEaderBoardCell> m_friendsDetailCellList = new List<RYSpecialEventLEaderBoardCell>();
    /// <summary>
    /// Facebook id shown in the header; set by InitializeCellForCurrentUser and exposed through
    /// FB_ID.
    /// </summary>
    private string m_id = null;

    public string FB_ID => m_id;

    public override void OnDialogueEntryAnimationStarted()
    {
        // Tutorials are closed before the screen is built, so none is left open over the
        // leaderboard.
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
        // Cells are destroyed only after the exit animation, so the list stays visible while the
        // dialog animates out.
        ClearAllFriendsCell();
    }

    private void InitializeScreen()
    {
        // When not logged in, nothing is requested and the spinner is hidden, leaving the header
        // and list empty.
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            EnableMainLoading(true);
            InitializeCellForCurrentUser(new RYLeaderboardFriendInfo(RYFacebookManager.SharedInstance().CurrentUser.mFbID, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE));
            DisplayLeaderBoard();
        }
        else
        {
            EnableMainLoading(false);
        }
    }

    /// <summary>
    /// Fills the header from the given entry, then asks for that id's profile picture; the reply
    /// comes back later through AssignProfilePicsForCurrentUser.
    /// </summary>
    public void InitializeCellForCurrentUser(RYLeaderboardFriendInfo leaderbordFriendInfo)
    {
        // Removing before adding keeps exactly one subscription of this handler, even when the
        // screen is opened many times.
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePicsForCurrentUser;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePicsForCurrentUser;
        m_playerNameOfCurrentUser.text = leaderbordFriendInfo.GetName;
        // The "n0" format adds group separators and no decimals, e.g. 1234567 shows as "1,234,567"
        // in an English culture.
        m_userScoreOfCurrentUser.text = leaderbordFriendInfo.GetScore.ToString("n0");
        m_id = leaderbordFriendInfo.GetFbId;
        if (RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            // The player's own entry shows a localized label instead of their first name.
            if (m_id == RYFacebookManager.SharedInstance().CurrentUser.mFbID)
            {
                m_playerNameOfCurrentUser.text = RYLocalizationManager.SharedInstance().getLocalizedString("you");
            }
        }

        RYFacebookManager.SharedInstance().GetFacebookProfilePic(m_id);
    }

    public void OnProfilePictureArrived(Texture2D image)
    {
        if (m_profilePicOfCurrentUser != null)
        {
            // The sprite covers the whole texture with a centred pivot.
            var newSprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            m_profilePicOfCurrentUser.sprite = newSprite;
        }
    }

    private void DisplayLeaderBoard()
    {
        Debug.Log("dev--RYSpecialEventLeaderBoard--DisplayLeaderBoard");
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;
        EnableMainLoading(true);
        // The leaderboard is requested only after the coroutine confirms a connection; on every
        // failure path the list falls back to a single cell for the player.
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isNetworkAvailable) =>
        {
            if (isNetworkAvailable)
            {
                // The spinner is hidden as soon as the network is confirmed, before the
                // leaderboard reply arrives.
                EnableMainLoading(false);
                RYSocialItemManager.SharedInstance().GetSpecialEventLeaderBoard((response, friendInfo) =>
                {
                    if (!response)
                    {
                        AddUserCell();
                        return;
                    }
                    if (friendInfo.Count > 0)
                    {
                        // A copy is passed because CreateMessageCell inserts and removes entries
                        // in place.
                        CreateMessageCell(new List<RYLeaderboardFriendInfo>(friendInfo));
                    }
                    else
                    {
                        AddUserCell();
                    }
                });
            }
            else
            {
                AddUserCell();
            }
        }));
    }

    /// <summary>
    /// Builds one cell ranked 1 holding the player's current name and live score; it runs only
    /// while logged in with a current user.
    /// </summary>
    private void AddUserCell()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            RYSpecialEventLEaderBoardCell cell = Instantiate(m_friendsDetailCellPrefab);
            // Positioning at the parent and then resetting localScale after SetParent undoes the
            // scale change Unity applies when it keeps the world transform on reparenting.
            cell.transform.position = m_friendCellParentPanel.position;
            cell.transform.SetParent(m_friendCellParentPanel);
            cell.transform.localScale = Vector3.one;
            m_friendsDetailCellList.Add(cell);
            cell.InitializeCell(new RYLeaderboardFriendInfo(RYFacebookManager.SharedInstance().CurrentUser.mFbID, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE), 1);
        }
    }

    /// <summary>
    /// Merges the live score into the server list, which is ordered from highest to lowest, and
    /// builds one cell per entry ranked from 1. If the player is listed with a lower score than
    /// now, that entry is removed and the player goes before the first lower score: for [500,
    /// player 200, 100] with a live score of 400, the player's index is 1, the second loop stops at
    /// i = 1, and the list becomes [500, player 400, 100]. If the player is missing, they go before
    /// the first lower score or at the end, so equal scores rank ahead of the player.
    /// </summary>
    private void CreateMessageCell(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        ClearAllFriendsCell();
        string user_fb_id = RYFacebookManager.SharedInstance().CurrentUser.mFbID;
        int totalUserInMessageSize = leaderbordFriendInfo.Count;
        int deleteUserIndex = -1;
        bool isUserInLeaderBoard = false;
        // Stored rank index from USER_PREV_INDEX, compared at the end to see whether the player
        // moved up.
        int prevUserIndex = RYGamePlayer.SharedInstance().USER_PREV_INDEX;
        int currentUserIndex = -1;
        for (int i = 0; i < totalUserInMessageSize; i++)
        {
            if (leaderbordFriendInfo[i].GetFbId == user_fb_id)
            {
                // deleteUserIndex stays -1 when the listed score is already equal to or higher
                // than the live score, so the server entry is kept unchanged.
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    deleteUserIndex = i;
                }
                isUserInLeaderBoard = true;
                break;
            }
        }
        RYLeaderboardFriendInfo currentUser = new RYLeaderboardFriendInfo(user_fb_id, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE);
        if (deleteUserIndex != -1)
        {
            for (int i = 0; i < totalUserInMessageSize; i++)
            {
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    leaderbordFriendInfo.RemoveAt(deleteUserIndex);
                    if (leaderbordFriendInfo.Count > 0)
                    {
                        leaderbordFriendInfo.Insert(i, currentUser);
                    }
                    else
                    {
                        leaderbordFriendInfo.Add(currentUser);
                    }
                    break;
                }
            }
        }
        else if (!isUserInLeaderBoard)
        {
            // Example: for [500, 300, 100] and a live score of 250, i = 2 is the first lower
            // score, the player goes there, and the list becomes [500, 300, player, 100] with
            // ranks 1 to 4.
            for (int i = 0; i < totalUserInMessageSize; i++)
            {
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    if (leaderbordFriendInfo.Count > 0)
                    {
                        leaderbordFriendInfo.Insert(i, currentUser);
                    }
                    else
                    {
                        leaderbordFriendInfo.Add(currentUser);
                    }
                    isUserInLeaderBoard = true;
                    break;
                }
            }
            if (!isUserInLeaderBoard)
            {
                leaderbordFriendInfo.Add(currentUser);
            }
        }
        // The count is read again because inserting may have made the list one longer.
        totalUserInMessageSize = leaderbordFriendInfo.Count;
        for (int j = 0; j < totalUserInMessageSize; j++)
        {
            RYSpecialEventLEaderBoardCell cell = Instantiate(m_friendsDetailCellPrefab);
            cell.transform.position = m_friendCellParentPanel.position;
            cell.transform.SetParent(m_friendCellParentPanel);
            cell.transform.localScale = Vector3.one;
            m_friendsDetailCellList.Add(cell);
            cell.InitializeCell(leaderbordFriendInfo[j], j + 1);
        }
        // The player's final index is looked up again, since inserting and removing may have moved
        // it.
        for (int k = 0; k < leaderbordFriendInfo.Count; k++)
        {
            if (leaderbordFriendInfo[k].GetFbId == user_fb_id)
            {
                currentUserIndex = k;
                break;
            }
        }
        // A lower index than the stored one means the player climbed. The friend just below them
        // and that friend's 1-based rank are stored along with a snapshot of the player, unless
        // the player is now last.
        if (currentUserIndex < prevUserIndex && currentUserIndex != leaderbordFriendInfo.Count - 1)
        {
            RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE = leaderbordFriendInfo[currentUserIndex + 1];
            RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE_RANK = currentUserIndex + 1;
            RYGamePlayer.SharedInstance().USER_HIGHER_SCORE = new RYLeaderboardFriendInfo(user_fb_id, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE);
        }
    }

    /// <summary>
    /// Destroys each tracked cell's GameObject and empties the list, so a rebuild starts with no
    /// cells.
    /// </summary>
    private void ClearAllFriendsCell()
    {
        if (m_friendsDetailCellList != null)
        {
            for (int i = 0; i < m_friendsDetailCellList.Count; i++)
            {
                Destroy(m_friendsDetailCellList[i].gameObject);
            }
            m_friendsDetailCellList.Clear();
        }
    }

    /// <summary>
    /// Compares against the logged-in user's id rather than m_id, so only that user's picture
    /// reaches the header.
    /// </summary>
    private void AssignProfilePicsForCurrentUser(string inFbId, Texture2D inPic)
    {
        string user_fb_id = RYFacebookManager.SharedInstance().CurrentUser.mFbID;
        if (inFbId == user_fb_id)
        {
            OnProfilePictureArrived(inPic);
        }
    }

    /// <summary>
    /// A picture can arrive for any id; it goes to every cell whose FB_ID matches, and a null id
    /// matches none.
    /// </summary>
    private void AssignProfilePics(string inFbId, Texture2D inPic)
    {
        if ((m_friendsDetailCellList != null) && (m_friendsDetailCellList.Count > 0))
        {
            for (int i = 0; i < m_friendsDetailCellList.Count; i++)
            {
                RYSpecialEventLEaderBoardCell cell = m_friendsDetailCellList[i];
                if (cell != null)
                {
                    if (inFbId != null && inFbId.Equals(cell.FB_ID))
                    {
                        cell.OnProfilePictureArrived(inPic);
                    }
                }
            }
        }
    }

    private void EnableMainLoading(bool enable)
    {
        m_mainLoadingObj.SetActive(enable);
        // Killing existing tweens first stops repeated calls from stacking rotations, and it also
        // stops the spin when hiding.
        m_mainLoadingObj.transform.DOKill();
        if (enable)
        {
            // SetRelative turns the -360° into one full clockwise turn per second from the current
            // angle, repeated forever by SetLoops(-1).
            m_mainLoadingObj.transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    public void OnClickBackButton()
    {
        base.OnBackButtonClick();
    }
}
