/*
 * Drives the dialog for a tournament between crews. It loads the current tournament from
 * RYTournmentManager, then shows either an intro panel or a leaderboard panel with the player's
 * crew rank, a reward preview and a claim or continue button. Opening the dialog starts the
 * Initialize coroutine, which waits for the manager to be ready, starts the UpdateTimer countdown
 * and picks a panel; the timer, a resumed application and an unusable claim reply all restart
 * Initialize by name. OnClickCrewsLeaderboard must run before SetUpDescriptionAndClaimButtons
 * because it fills the crew rank fields and reward flag that the latter reads. Claiming credits
 * each configured reward, divided by the crew capacity, and then TestMethod and OnClickTapToSkip
 * play the reward screen, counting the gold text up from the balance stored before crediting.
 */
using DG.Tweening;
using ZaldaLia.ClanSystem;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Derives from RYUserInterface, whose dialog entry and exit callbacks start and stop this screen's
/// work. All state lives in the fields below and is shared between coroutines, tween callbacks and
/// button handlers.
/// </summary>
public class RYInterCrewTournamentUI : RYUserInterface
{
    #region Data Fields
    //List of sprites to be shown for rank
    [SerializeField]
    private List<Sprite> mRankSprites = new List<Sprite>();
    /// <summary>
    /// Which of the two content panels is visible; eNone hides both and is applied while loading.
    /// </summary>
    private enum ActivePanel
    {
        eNone = 0,
        eIntro,
        eTournament
    };

    [Header("Localization")]
    [SerializeField]
    private TextMeshProUGUI mHeaderText;
    [SerializeField]
    private TextMeshProUGUI mHeaderTextShadow;
    [SerializeField]
    private TextMeshProUGUI mDescriptionText;
    [SerializeField]
    private TextMeshProUGUI mIntroDescTopPanel;
    [SerializeField]
    private TextMeshProUGUI mTournamentDescTopPanel;
    [SerializeField]
    private TextMeshProUGUI mIntroPanelTimerText;
    [SerializeField]
    private TextMeshProUGUI mTournamentPanelTimerText;
    [SerializeField]
    private TextMeshProUGUI mCrewRankTopPanel;
    [SerializeField]
    private TextMeshProUGUI mYourRewardTopPanel;
    [SerializeField]
    private TextMeshProUGUI m_Tap_To_Skip_Text;
    [SerializeField]
    private TextMeshProUGUI m_Congrats_Text;
    [SerializeField]
    private TextMeshProUGUI m_gold_count_text;
    [SerializeField]
    private TextMeshProUGUI mClaimText;
    [SerializeField]
    private TextMeshProUGUI mContinueText;
    [SerializeField]
    private TextMeshProUGUI mNoNetworkText;

    [Header("---------")]
    [SerializeField]
    private GameObject m_GoldBarObj;
    [SerializeField]
    private GameObject mIntroPanel;
    [SerializeField]
    private GameObject mTournamentPanel;
    [SerializeField]
    private GameObject mNoNetworkPanel;
    [SerializeField]
    private GameObject mLoadingObj;
    [SerializeField]
    private GameObject mFinishedClaimButton;
    [SerializeField]
    private GameObject mFinishedContinueButton;
    [SerializeField]
    private RYUIScreenTournamentPlayerPreafb mLeaderboardItem;
    [SerializeField]
    private Transform mPlayerLeaderboardParent;
    [SerializeField]
    private Transform mCrewLeaderboardParent;
    [SerializeField]
    private GameObject mCrewsLeaderboard;
    [SerializeField]
    private GameObject mPlayerLeaderboard;
    [SerializeField]
    private TextMeshProUGUI mRewardCountTopPanel;
    [SerializeField]
    private Image mRewardImageTop;
    [SerializeField]
    private GameObject mNonParticipantItem;
    [SerializeField]
    private GameObject mTopBG;
    [SerializeField]
    private Mask mTopPanelMask;
    [SerializeField]
    private List<Image> mRayObjects;
    [SerializeField]
    private RYSpineParticleSystem mStartEffectLeft;
    [SerializeField]
    private RYSpineParticleSystem mStartEffectRight;
    [SerializeField]
    private ChefCrewIcon[] mChefCrewIconSet;
    [SerializeField]
    private Image mCurrentIconBase;
    [SerializeField]
    private Image mCurrentIconInner;
    [SerializeField]
    private GameObject mIconCrown;
    [SerializeField]
    private Material mGreyMaterial;
    [SerializeField]
    private GameObject mRewardCountBG;


    [Header("Reward animation")]
    [SerializeField]
    private TextMeshProUGUI m_goldBarCount;
    [SerializeField]
    private TextMeshProUGUI m_GoldRewardCount;
    [SerializeField]
    private Image m_RewardImage;
    [SerializeField]
    private GameObject m_RewardImagePos;
    [SerializeField]
    private GameObject m_RewardScreen;
    [SerializeField]
    private Button m_TapToSkip;
    [SerializeField]
    private List<GameObject> m_GoldBar;
    [SerializeField]
    private List<GameObject> m_GoldBarPos;
    [SerializeField]
    private GameObject m_GoldBarPosition;
    [SerializeField]
    private GameObject m_currencyIcon;
    [SerializeField]
    private ParticleSystem m_purchaseEffect;
    [SerializeField]
    private ParticleSystem confitti;
    [SerializeField]
    private Sprite[] m_rewardSprites;
    [SerializeField]
    private RYSpineLevelMapGiftBoxUI m_goldSpine;
    [SerializeField]
    private GameObject m_GiftItemPosition_1;
    [SerializeField]
    private Sprite m_no_rewardSprites;

    /// <summary>
    /// Gold bar balance read just before a claim credits rewards; the reward screen shows it first
    /// and counts up from it to the new balance.
    /// </summary>
    private long mOldGoldBalance;
    /// <summary>
    /// Dense rank of the player's crew, where tied scores share a rank, used to look up rewards;
    /// stays -1 until OnClickCrewsLeaderboard finds the crew.
    /// </summary>
    int mCurrentCrewRank = -1;
    /// <summary>
    /// One-based position of the crew in the sorted list, used for display texts only. It differs
    /// from the reward rank when scores tie: scores 100, 100, 80 give the third crew position 3 but
    /// rank 2.
    /// </summary>
    int mCurrentCrewRankToDisplay = -1;
    /// <summary>
    /// Divisor applied to every configured reward count, read from config on dialog entry; each
    /// count is split per crew member with integer division.
    /// </summary>
    private int mMaxCrewCapacity;
    long mCurrentPlayerScore;
    long mCurrentCrewScore;

    /// <summary>
    /// Set from config by OnClickCrewsLeaderboard for mCurrentCrewRank and read by
    /// SetUpDescriptionAndClaimButtons.
    /// </summary>
    bool mCurrentClanHasReward;
    /// <summary>
    /// Rewards looked up during a successful claim; the reward animation reads only the first
    /// entry.
    /// </summary>
    TournamentReward[] mMyRewards;
    TimeSpan mRemainingTime;
    /// <summary>
    /// Last panel passed to SetActivePanel; EnableLoading reapplies it when loading ends.
    /// </summary>
    ActivePanel mActivePanel;
    /// <summary>
    /// Starts true and is cleared on the first skip tap so the exit animation runs once; nothing
    /// shown here sets it back.
    /// </summary>
    private bool TapToClaimTapped = true;


    /// <summary>
    /// Assigned in Initialize from the manager; methods such as UpdateTimer and
    /// OnClickCrewsLeaderboard dereference its TournamentDetail, so they rely on Initialize having
    /// found a tournament.
    /// </summary>
    private ServerResponseTournamentDetails mCurrentTournament;

    #endregion

    /// <summary>
    /// Runs until stopped: each pass waits, then, if the manager is ready, counts down the
    /// remaining time of the current template and refreshes the timer text of whichever panel is
    /// active. When time runs out it restarts Initialize, whose first step stops this coroutine by
    /// name, and shows the finished text. If the manager is not ready or the detail is null, the
    /// finished text is written and the outer loop tries again after its next wait.
    /// </summary>
    private IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return RYConstants.kOneSeconds;
            if (RYTournmentManager.Instance.Ready)
            {
                mRemainingTime = RYTournmentManager.Instance.GetRemainingTime(mCurrentTournament.TournamentDetail.TournamentTemplateID);
                // Each pass waits kPointOneSeconds, rereads the remaining time, updates the text
                // and then waits kOneSeconds before checking again.
                while (mRemainingTime.TotalSeconds > 0)
                {
                    yield return RYConstants.kPointOneSeconds;
                    if (mCurrentTournament.TournamentDetail != null)
                    {
                        mRemainingTime = RYTournmentManager.Instance.GetRemainingTime(mCurrentTournament.TournamentDetail.TournamentTemplateID);
                        if (mRemainingTime.TotalSeconds <= 0)
                        {
                            // Stopping by name before starting again keeps two loads from running
                            // side by side; this only works because Initialize is always started
                            // with its string name.
                            StopCoroutine("Initialize");
                            StartCoroutine("Initialize");
                            mIntroPanelTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
                            mTournamentPanelTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
                            break;
                        }
                        // Only the visible panel's text is refreshed; the hidden one catches up on
                        // the next pass after it becomes active.
                        if (mIntroPanel.activeSelf)
                        {
                            mIntroPanelTimerText.text = RYUtilities.timeDisplayWithDHMS(mRemainingTime, true);
                        }
                        if (mTournamentPanel.activeSelf)
                        {
                            mTournamentPanelTimerText.text = RYUtilities.timeDisplayWithDHMS(mRemainingTime, true);
                        }
                        yield return RYConstants.kOneSeconds;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            mIntroPanelTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
            mTournamentPanelTimerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
            // Yields one frame so the outer loop never spins without yielding.
            yield return null;
        }
    }

    /// <summary>
    /// Handler for the server interface's network notifier, subscribed while the dialog is open.
    /// Going offline shows the no-network panel and deletes the stored ntwrk_status preference;
    /// coming back online only hides the panel.
    /// </summary>
    private void NetworkConnectionStatus(bool isOnline)
    {
        mNoNetworkPanel.SetActive(!isOnline);
        if (!isOnline)
        {
            PlayerPrefs.DeleteKey("ntwrk_status");
        }
    }

    /// <summary>
    /// Stores the choice before applying it so EnableLoading(false) can reapply it. Because
    /// EnableLoading(true) itself calls this with eNone, the stored value after a load is eNone and
    /// both panels stay hidden until Initialize picks one.
    /// </summary>
    private void SetActivePanel(ActivePanel inPanel)
    {
        mActivePanel = inPanel;
        mTournamentPanel.SetActive(inPanel == ActivePanel.eTournament);
        mIntroPanel.SetActive(inPanel == ActivePanel.eIntro);
    }

    /// <summary>
    /// Copies the base and inner sprites of the first icon set entry whose id matches the current
    /// crew's icon; with no current crew or no match the previous sprites remain.
    /// </summary>
    private void SetIcon()
    {
        for (int i = 0; i < mChefCrewIconSet.Length; i++)
        {
            if (ClanManager.Instance.CurrentClan != null && mChefCrewIconSet[i].m_iconId == ClanManager.Instance.CurrentClan.IconId)
            {
                mCurrentIconBase.sprite = mChefCrewIconSet[i].m_iconImageBase;
                mCurrentIconInner.sprite = mChefCrewIconSet[i].m_iconImageInner;
                break;
            }
        }
    }

    /// <summary>
    /// Removing the handler before adding it keeps a single subscription when the dialog is opened
    /// again. The crew capacity is read before Initialize starts because every reward count shown
    /// or credited is divided by it. Initialize is started by its string name so the StopCoroutine
    /// calls elsewhere can stop it.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        RYServerInterface.SharedInstance().OnNetworkNotifier += NetworkConnectionStatus;
        SetIcon();
        mMaxCrewCapacity = RYConfigManager.SharedInstance().ChefCrewConfig.MaxCrewCapacity;
        StartCoroutine("Initialize");
        m_RewardScreen.SetActive(false);
        confitti.gameObject.SetActive(false);
        confitti.Stop();
        // Tap to skip stays disabled until the reward animation finishes its move.
        m_TapToSkip.interactable = false;
        mIntroDescTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("desc_sub_inter_intro");
        m_Congrats_Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("generic_congrats");
        m_Tap_To_Skip_Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_claim_reward");
        mClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_claim");
        mContinueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
        mNoNetworkText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
        base.OnDialogueEntryAnimationStarted();

    }
    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
    }
    /// <summary>
    /// Unsubscribes so a closing dialog no longer reacts to network changes.
    /// </summary>
    public override void OnDialogueExitAnimationStarted()
    {
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        base.OnDialogueExitAnimationStarted();
    }

    /// <summary>
    /// Closes the dialog through the back button handling when there is no inter-crew tournament to
    /// show.
    /// </summary>
    private void DisplayNoTournamentDialog()
    {
        OnBackButtonClick();
    }

    /// <summary>
    /// Fills the top panel text, reward preview and claim or continue buttons from
    /// mCurrentClanHasReward, mCurrentCrewRank and the display rank, so OnClickCrewsLeaderboard
    /// must have run first. The first block sets reward or no-reward visuals; the second block then
    /// overrides the description and buttons by tournament state, so a running tournament always
    /// shows the running text and only the continue button.
    /// </summary>
    private void SetUpDescriptionAndClaimButtons()
    {
        if (mCurrentClanHasReward)
        {
            TournamentReward[] rewards = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(mCurrentCrewRank, mCurrentTournament.TournamentDetail.TournamentTemplateID);
            mRewardImageTop.material = null;
            mYourRewardTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("inter_your_reward");
            mRewardCountBG.SetActive(true);
            // Shown count is the first reward's count divided by crew capacity with integer
            // division: 100 over a capacity of 30 shows x 3.
            mRewardCountTopPanel.text = "x " + (rewards[0].Count / mMaxCrewCapacity);
            mTournamentDescTopPanel.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_inter_reward_scored"), mCurrentCrewRankToDisplay);
            mFinishedClaimButton.SetActive(true);
            mFinishedContinueButton.SetActive(false);
        }
        else
        {
            mIconCrown.SetActive(false);
            // Any non-white color hides the top background and mask graphic in SetRaysColor;
            // passing true leaves ray objects active.
            SetRaysColor(new Color(224.0f / 255.0f, 146.0f / 255.0f, 227.0f / 255.0f), true);
            mRewardImageTop.material = mGreyMaterial;
            mYourRewardTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("inter_no_reward");
            mRewardCountBG.SetActive(false);
            mTournamentDescTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_inter_no_reward");
            mFinishedClaimButton.SetActive(false);
            mFinishedContinueButton.SetActive(true);
        }

        if (!mCurrentTournament.TournamentDetail.Expired)
        {

            mTournamentDescTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_inter_desc_running");
            mFinishedClaimButton.SetActive(false);
            mFinishedContinueButton.SetActive(true);

        }
        else
        {
            if (mCurrentClanHasReward)
            {
                // After expiry a crew with a reward sees the claim button until the manager
                // reports the reward claimed, then the continue button with the claimed text.
                bool rewardClaimed = RYTournmentManager.Instance.IsRewardClaimed(mCurrentTournament.TournamentDetail.TournamentTemplateID);
                mFinishedClaimButton.SetActive(!rewardClaimed);
                mFinishedContinueButton.SetActive(rewardClaimed);
                if (rewardClaimed)
                {
                    mTournamentDescTopPanel.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_inter_reward_claimed"), mCurrentCrewRankToDisplay);
                }
            }
            else
            {
                // Passing false deactivates objects named with Ray, and the star effects are
                // hidden for an expired tournament without a reward.
                SetRaysColor(new Color(224.0f / 255.0f, 146.0f / 255.0f, 227.0f / 255.0f), false);
                ShowStarEffect(false);
                mFinishedClaimButton.SetActive(false);
                mFinishedContinueButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the leaderboard panel. The crew board is built first because it sets the crew rank and
    /// reward flag that SetUpDescriptionAndClaimButtons reads; the member board is built too but
    /// hidden, with the crew list shown by default.
    /// </summary>
    private void DisplayTournamentLeaderboardDialog()
    {
        ShowStarEffect(true);
        SetRaysColor(Color.white);
        SetActivePanel(ActivePanel.eTournament);
        OnClickCrewsLeaderboard();
        OnClickPlayerLeaderboard();
        SetUpDescriptionAndClaimButtons();
        mCrewsLeaderboard.SetActive(true);
        mPlayerLeaderboard.SetActive(false);
    }

    /// <summary>
    /// Builds the list of the player's own crew members. Server entries are kept only if their ID
    /// is in the current member list and their clan ID is the current clan, then each member
    /// without an entry is added using the score on the member record. Example: server entries A
    /// (50) and B (another crew) plus member C with no entry give A and a new entry for C. The
    /// result is sorted by score, then level, descending and is never null.
    /// </summary>
    private List<GeneralLeaderboard> GetIntraCrewLeaderboard()
    {

        List<GeneralLeaderboard> serverLeaderboard = RYTournmentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID, LeaderBoardType.eIntraClanLeaderBoard);
        ClanInfoAdvanced myClan = ClanManager.Instance.CurrentClan;
        List<GeneralLeaderboard> leaderboardToDisplay = new List<GeneralLeaderboard>();
        if (serverLeaderboard != null)
        {
            for (int i = 0; i < serverLeaderboard.Count; i++)
            {
                leaderboardToDisplay.Add(serverLeaderboard[i]);
            }
        }


        if (myClan != null && myClan.MemberList != null)
        {
            List<MemberInfo> myClanMemberList = myClan.MemberList.ToList<MemberInfo>();
            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = leaderboardToDisplay.Count - 1; i >= 0; i--)
            {
                MemberInfo matchedMem = myClanMemberList.Find(mem => mem.ID == leaderboardToDisplay[i].ID);
                if (matchedMem == null || leaderboardToDisplay[i].ClanID != ClanManager.Instance.ClanID)
                {
                    leaderboardToDisplay.RemoveAt(i);
                }
            }


            for (int i = 0; i < myClanMemberList.Count; i++)
            {
                string memId = myClanMemberList[i].ID;
                GeneralLeaderboard entryInLb = leaderboardToDisplay.Find(entry => entry.ID == memId);
                if (entryInLb == null)
                {
                    // The member record's score is cast to int for the new entry.
                    GeneralLeaderboard lb = new GeneralLeaderboard(memId, myClanMemberList[i].Name, ClanManager.Instance.ClanID, myClan.IconId, 0, (int)myClanMemberList[i].Score, false);
                    leaderboardToDisplay.Add(lb);
                }
            }
        }

        leaderboardToDisplay.Sort(new GeneralLeaderboardSorter());
        return leaderboardToDisplay;
    }

    /// <summary>
    /// Chooses the panel for a running tournament: a player score of zero or less shows the intro
    /// panel with non-white rays, and any positive score shows the leaderboard.
    /// </summary>
    private void DisplayTournamentDetails()
    {
        GeneralLeaderboard userEntryInLb = RYTournmentManager.Instance.CurrentPlayerEntryInLeaderboard(mCurrentTournament.TournamentDetail.TournamentID);
        long myScore = RYTournmentManager.Instance.GetTournamentScore(mCurrentTournament.TournamentDetail.TournamentID);
        if (myScore <= 0)
        {
            SetRaysColor(new Color(224.0f / 255.0f, 146.0f / 255.0f, 227.0f / 255.0f));
            mIntroDescTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_inter_desc_intro");
            SetActivePanel(ActivePanel.eIntro);
        }
        else
        {
            DisplayTournamentLeaderboardDialog();
        }
    }

    /// <summary>
    /// Loads and displays the tournament. It stops the timer, shows the spinner, waits briefly,
    /// waits out any request the manager has in flight, and fetches details only if the manager is
    /// not ready, polling until it is. Without a current inter-crew tournament or its detail the
    /// dialog closes; otherwise the timer restarts and the panel is chosen from the expiry flag.
    /// Stopping and restarting this coroutine by name is how every refresh path reloads the screen.
    /// </summary>
    IEnumerator Initialize()
    {
        StopCoroutine("UpdateTimer");
        EnableLoading(true);
        #region load from server
        yield return RYConstants.kPointFourSeconds;
        while (RYTournmentManager.Instance.Processing)
        {
            yield return RYConstants.kPointOneSeconds;
        }

        if (!RYTournmentManager.Instance.Ready)
        {
            RYTournmentManager.Instance.FetchUpdatedTournamentDetails();
            while (!RYTournmentManager.Instance.Ready)
            {
                yield return RYConstants.kPointOneSeconds;
            }
        }
        EnableLoading(false);

        mCurrentTournament = RYTournmentManager.Instance.CurrentInterCrewTournament;
        if (mCurrentTournament == null || mCurrentTournament.TournamentDetail == null)
        {
            DisplayNoTournamentDialog();
            yield break;
        }

        StartCoroutine("UpdateTimer");

        List<GeneralLeaderboard> lb = RYTournmentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID, LeaderBoardType.eInterClanLeaderBoard);
        if (lb != null)
        {
            // FindIndex returns -1 when the crew is absent, so the stored rank is 0 then. This
            // uses the server list order, without the score filter and sort applied by
            // OnClickCrewsLeaderboard.
            int crewRank = lb.FindIndex(
                delegate (GeneralLeaderboard entry)
                {
                    return entry.ClanID == ClanManager.Instance.ClanID;
                }) + 1;

            RYGamePlayer.SharedInstance().InterCrewLeaderboardPrevRank = crewRank;
        }

        //Initialize Texts
        RYTournament tourDesc = Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, x => x.TemplateId == mCurrentTournament.TournamentDetail.TournamentTemplateID);
        if (tourDesc != null)
        {
            mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString(tourDesc.Title);
            mHeaderTextShadow.text =  RYLocalizationManager.SharedInstance().getLocalizedString(tourDesc.Title);
            mDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(tourDesc.Description);
        }


        // An expired tournament always shows the leaderboard so the result can be claimed; a
        // running one lets DisplayTournamentDetails decide by score.
        if (mCurrentTournament.TournamentDetail.Expired)
        {
            DisplayTournamentLeaderboardDialog();
        }
        else
        {
            DisplayTournamentDetails();
        }
        #endregion
    }

    /// <summary>
    /// Shows or hides the spinner and hides both panels while loading. DOKill removes any running
    /// rotation first so repeated calls do not stack tweens; when enabled, the spinner turns a
    /// relative -360 degrees each second in an endless loop.
    /// </summary>
    private void EnableLoading(bool enable)
    {
        if (enable)
        {
            SetActivePanel(ActivePanel.eNone);
        }
        else
        {
            SetActivePanel(mActivePanel);
        }
        mLoadingObj.SetActive(enable);
        mLoadingObj.transform.DOKill();
        if (enable)
        {
            mLoadingObj.transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    /// <summary>
    /// Both continue handlers close the dialog through the base back button handling.
    /// </summary>
    public void OnClickIntroContinue()
    {
        base.OnBackButtonClick();
    }

    public void OnClickFinishedContinue()
    {
        base.OnBackButtonClick();
    }


    /// <summary>
    /// Sends the claim for the current tournament ID and handles the reply in a callback. A
    /// successful request with a missing or non-ok response reloads the screen through Initialize.
    /// A successful ok reply credits rewards locally and plays the reward screen; a failed request
    /// shows the no-network panel, and any other status does nothing.
    /// </summary>
    public void OnClickFinishedClaim()
    {
        RYTournmentManager.Instance.ClaimReward((status, response) =>
        {
            if (status == RequestStatus.eSuccess)
            {
                if (response == null || response.Status != ServerStatusCode.eOk)
                {
                    StopCoroutine("Initialize");
                    StartCoroutine("Initialize");
                    return;
                }
            }

            // When status is success, response is non-null here because the earlier branch
            // returned otherwise; when status is not success, the && stops before reading it.
            if (status == RequestStatus.eSuccess && response.Status == ServerStatusCode.eOk)
            {
                // Read before crediting so the reward screen can count up from the old value to
                // the new one.
                mOldGoldBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                // Looked up with the dense reward rank, the same rank OnClickCrewsLeaderboard used
                // for the preview.
                mMyRewards = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(mCurrentCrewRank, mCurrentTournament.TournamentDetail.TournamentTemplateID);
                if (mMyRewards != null)
                {
                    for (int i = 0; i < mMyRewards.Length; i++)
                    {
                        // Each configured count is split per crew member with integer division, so
                        // 50 over a capacity of 30 credits 1; that value is both logged and
                        // credited.
                        int rwdCnt = mMyRewards[i].Count / mMaxCrewCapacity;
                        RYAnalyticsEventManager.SharedInstance().InterTournamentForClaimReward(mMyRewards[i].RewardType, rwdCnt, mCurrentCrewRankToDisplay);

                        // A reward type with no case here is logged to analytics but not credited.
                        switch (mMyRewards[i].RewardType)
                        {
                            case AppleWatchRewardType.eGold:
                                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, rwdCnt + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
                                RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(rwdCnt, "tournament_reward");
                                break;
                            case AppleWatchRewardType.eStars:
                                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, rwdCnt + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));
                                // Level label is the number of level progress entries plus one,
                                // padded to three digits: 41 entries give Level_042.
                                string strStarLevelType = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
                                RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(rwdCnt, "tournament_reward", strStarLevelType);
                                break;
                            case AppleWatchRewardType.ePicker:
                                int boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, boosterCount + rwdCnt);
                                RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eSmasher, rwdCnt } });
                                break;
                            case AppleWatchRewardType.eColorBomb:
                                boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, boosterCount + rwdCnt);
                                RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eColorBomb, rwdCnt } });
                                break;
                            case AppleWatchRewardType.eSwaper:
                                boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, boosterCount + rwdCnt);
                                RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eSwapper, rwdCnt } });
                                break;
                            case AppleWatchRewardType.eHeart:
                                RYEnergyController.SharedInstance().CreditEnergy(rwdCnt, NewInboxItemSourceEnum.eTournamentReward);
                                RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(rwdCnt, "tournament_reward");
                                break;
                            case AppleWatchRewardType.eUnlimitedHeart:
                                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(rwdCnt);
                                break;
                            case AppleWatchRewardType.eMagicWand:
                                boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, boosterCount + rwdCnt);
                                RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eMagicWand, rwdCnt } });
                                break;
                        }
                    }
                }



                // Starts the reward screen after every reward has been credited.
                TestMethod();

            }
            else if (status == RequestStatus.eFailed)
            {
                mNoNetworkPanel.SetActive(true);
            }
        }, mCurrentTournament.TournamentDetail.TournamentID);

    }

    /// <summary>
    /// Rebuilds the member leaderboard: clears existing rows, creates one row per entry from
    /// GetIntraCrewLeaderboard and records the player's own score. Positions are i + 1 without tie
    /// sharing; the first three rows use the first three rank sprites and later rows use the last
    /// one, so mRankSprites needs at least three entries once there are three rows.
    /// </summary>
    public void OnClickPlayerLeaderboard()
    {
        List<GeneralLeaderboard> leaderboard = GetIntraCrewLeaderboard();
        if (leaderboard != null)
        {
            ClearChildren(mPlayerLeaderboardParent);
            for (int i = 0; i < leaderboard.Count; i++)
            {
                if (leaderboard[i].ID.Equals(ClanManager.Instance.PlayerID))
                {
                    mCurrentPlayerScore = leaderboard[i].Score;
                }
                RYUIScreenTournamentPlayerPreafb rank = (RYUIScreenTournamentPlayerPreafb)Instantiate(mLeaderboardItem);
                rank.gameObject.SetActive(true);
                rank.transform.SetParent(mPlayerLeaderboardParent, false);
                rank.InitializeMember(leaderboard[i].ID, leaderboard[i].Name, leaderboard[i].Score, i + 1, ((i >= 3) ? mRankSprites[mRankSprites.Count - 1] : mRankSprites[i]));
            }
        }
    }

    /// <summary>
    /// Returns a dense rank for inId in a list already sorted by descending score: the counter
    /// rises only when an entry's score differs from the one before it, so tied scores share a
    /// rank. Example: scores 90, 90, 70, 50 give the entry with 70 rank 2. If inId is absent the
    /// result is the number of distinct scores, and an empty list gives 1.
    /// </summary>
    public int GetRankById(string inId, List<GeneralLeaderboard> leaderboard) 
    { 
        int rank = 0;
        for (int i = 0; i < leaderboard.Count; i++)
        {
            GeneralLeaderboard current = leaderboard[i];
            GeneralLeaderboard next = null;

            if (i - 1 >= 0)
            {
                next = leaderboard[i - 1];
            }

            if (next != null && next.Score == current.Score)
            {
                
            }
            else if (next != null)
            {
                rank++;
            }

            if (leaderboard[i].ID == inId)
            {
                break;
            }
        }
        rank++;

        return rank;
    }

    /// <summary>
    /// Rebuilds the crew leaderboard from the inter-clan list, keeping only crews with a score
    /// above zero, sorted by score then level. Each crew's reward is looked up by its dense rank
    /// while its row shows its position, so tied crews share a reward but show different positions.
    /// When the player's crew is found it sets the rank fields, crew score and top reward image;
    /// afterwards the rank text and mCurrentClanHasReward are set. A null server list changes
    /// nothing.
    /// </summary>
    public void OnClickCrewsLeaderboard()
    {
        List<GeneralLeaderboard> leaderboard = RYTournmentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID, LeaderBoardType.eInterClanLeaderBoard);
        List<GeneralLeaderboard> leaderboardToSort = new List<GeneralLeaderboard>();
        if (leaderboard != null)
        {
            for (int i = 0; i < leaderboard.Count; i++)
            {
                if (leaderboard[i].Score > 0)
                {
                    leaderboardToSort.Add(leaderboard[i]);
                }
            }
            Sprite mySpriteIntoGame = null;
            Sprite mySpriteFinished = null;
            leaderboardToSort.Sort(new GeneralLeaderboardSorter());
            ClearChildren(mCrewLeaderboardParent);
            for (int i = 0; i < leaderboardToSort.Count; i++)
            {
                // An entry with no ID gets no row, but it stays in the list passed to GetRankById
                // and still affects other crews' ranks.
                if (string.IsNullOrEmpty(leaderboardToSort[i].ID))
                {
                    continue;
                }
                int rewardCount = 0;
                int rank = GetRankById(leaderboardToSort[i].ID, leaderboardToSort);
                TournamentReward[] reward = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(rank, mCurrentTournament.TournamentDetail.TournamentTemplateID);

                if (reward != null)
                {

                    // Only the first configured reward is previewed, with its full count rather
                    // than the per-member share.
                    rewardCount = reward[0].Count;
                    mySpriteIntoGame = GetRewardSpriteForType(reward[0].RewardType);
                }

                if (leaderboardToSort[i].ID.Equals(ClanManager.Instance.ClanID))
                {
                    mCurrentCrewRank = GetRankById(ClanManager.Instance.ClanID, leaderboardToSort);
                    mCurrentCrewRankToDisplay = i + 1;
                    mCurrentCrewScore = leaderboardToSort[i].Score;
                    mySpriteFinished = mySpriteIntoGame;
                    if (mySpriteFinished != null && reward != null)
                    {
                        mRewardCountTopPanel.gameObject.SetActive(true);
                        mRewardImageTop.sprite = mySpriteFinished;
                    }
                    else
                    {
                        mRewardImageTop.sprite = m_no_rewardSprites;
                        mRewardCountTopPanel.gameObject.SetActive(false);
                    }

                }


                RYUIScreenTournamentPlayerPreafb rankItem = (RYUIScreenTournamentPlayerPreafb)Instantiate(mLeaderboardItem);
                rankItem.gameObject.SetActive(true);
                rankItem.transform.SetParent(mCrewLeaderboardParent, false);
                rankItem.InitializeCrew(leaderboardToSort[i].ID, leaderboardToSort[i].Name, leaderboardToSort[i].Score, i + 1, ((i >= 3) ? mRankSprites[mRankSprites.Count - 1] : mRankSprites[i]), rewardCount, mySpriteIntoGame);

            }
            // A crew that was never found keeps -1, shown as a dash, and any # character in the
            // localized text is then removed.
            string currentCrewRank = mCurrentCrewRankToDisplay != -1 ? mCurrentCrewRankToDisplay.ToString() : "-";
            mCrewRankTopPanel.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("inter_crew_rank"), currentCrewRank);
            if (mCurrentCrewRankToDisplay == -1)
            {
                mCrewRankTopPanel.text = mCrewRankTopPanel.text.Replace("#", string.Empty);
            }
            // Uses the dense rank, the same one the claim uses to look up rewards.
            mCurrentClanHasReward = RYConfigManager.SharedInstance().TournamentsConfig.HasReward(mCurrentCrewRank, mCurrentTournament.TournamentDetail.TournamentTemplateID);
        }
    }

    /// <summary>
    /// Orders entries by score descending, then by level descending; equal score and level compare
    /// as 0, and List.Sort does not keep the original order of such entries.
    /// </summary>
    class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
    {
        public int Compare(GeneralLeaderboard g1, GeneralLeaderboard g2)
        {
            if (g1.Score < g2.Score)
            {
                return 1;
            }
            else if (g1.Score > g2.Score)
            {
                return -1;
            }
            else
            {
                if (g1.Level < g2.Level)
                {
                    return 1;
                }
                else if (g1.Level > g2.Level)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    /// <summary>
    /// Destroys children from the last index down; Unity destroys objects at the end of the frame,
    /// so the old rows stay in the hierarchy until then.
    /// </summary>
    private void ClearChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Maps a reward type to its slot in m_rewardSprites, so the array needs eight entries in this
    /// order; ePicker and ePickerLast share slot 0, and any unlisted type also falls back to slot
    /// 0.
    /// </summary>
    Sprite GetRewardSpriteForType(AppleWatchRewardType rewardType)
    {
        int rewardSpriteIndex = 0;
        switch (rewardType)
        {
            case AppleWatchRewardType.ePicker:
            case AppleWatchRewardType.ePickerLast:
                rewardSpriteIndex = 0;
                break;
            case AppleWatchRewardType.eColorBomb:
                rewardSpriteIndex = 1;
                break;
            case  AppleWatchRewardType.eSwaper:
                rewardSpriteIndex = 2;
                break;
            case AppleWatchRewardType.eHeart:
                rewardSpriteIndex = 3;
                break;
            case AppleWatchRewardType.eUnlimitedHeart:
                rewardSpriteIndex = 4;
                break;
            case  AppleWatchRewardType.eGold:
                rewardSpriteIndex = 5;
                break;
            case AppleWatchRewardType.eStars:
                rewardSpriteIndex = 6;
                break;
            case AppleWatchRewardType.eMagicWand:
                rewardSpriteIndex = 7;
                break;
        }

        return m_rewardSprites[rewardSpriteIndex];
    }

    /// <summary>
    /// Sets up and starts the reward screen for the first claimed reward. The gold counter starts
    /// at the balance saved before crediting, all flying gold bars are hidden and the amount shown
    /// is the per-member share. A non-gold reward slides its image into place, grows to 1.5 scale,
    /// then bobs 40 units up and down forever; gold uses the gift spine instead. Both paths hide
    /// claim at the start and enable tap to skip and continue only when the move finishes.
    /// </summary>
    public void TestMethod()
    {
        if (mMyRewards[0] != null)
        {
            if (mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
            {
                m_GoldBarObj.SetActive(false);
            }
            else
            {
                m_GoldBarObj.SetActive(true);
            }
        }
        
        m_goldBarCount.text = mOldGoldBalance.ToString();
        int all;
        for (all = 0; all < m_GoldBar.Count; all++)
        {
            m_GoldBar[all].SetActive(false);
        }
        // Per-member share of the first reward: 100 over a capacity of 20 shows 5.
        long mSmashers = mMyRewards != null ? mMyRewards[0].Count / mMaxCrewCapacity : 5;
        if (mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
        {
            m_GoldRewardCount.text = mSmashers + "";
        }
        else
        {
            m_gold_count_text.text = mSmashers + "";
        }
        m_RewardScreen.SetActive(true);
        m_RewardScreen.GetComponent<Image>().DOFade(1.0f, 1f);
        m_RewardImage.sprite = GetRewardSpriteForType(mMyRewards != null ? mMyRewards[0].RewardType : AppleWatchRewardType.eGold);
        if (mMyRewards[0].RewardType != AppleWatchRewardType.eGold) //this is done for others which dont use gift box
        {
            m_goldSpine.gameObject.SetActive(false);
            m_RewardImage.gameObject.SetActive(true);
            m_RewardImage.gameObject.transform.DOMove(m_RewardImagePos.transform.position, 1f).OnStart(() =>
            {
                mFinishedClaimButton.SetActive(false);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
                m_RewardImage.gameObject.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 1.0f).SetEase(Ease.OutExpo);
            }).OnComplete(() =>
            {
                confitti.gameObject.SetActive(true);
                confitti.Play();
                m_RewardImage.gameObject.transform.DOLocalMoveY((m_RewardImage.transform.localPosition.y) - 40.0f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
                m_TapToSkip.interactable = true;
                mFinishedContinueButton.SetActive(true);});
           
        }
        else
        {
            m_RewardImage.gameObject.SetActive(false);
            m_goldSpine.gameObject.SetActive(true);
            m_goldSpine.gameObject.transform.DOMove(m_GiftItemPosition_1.transform.position, 1f).OnStart(() =>
            {
                mFinishedClaimButton.SetActive(false);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
                m_RewardImage.gameObject.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 1.0f).SetEase(Ease.OutExpo);
            }).OnComplete(() =>
            {
                confitti.gameObject.SetActive(true);
                confitti.Play();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
                m_TapToSkip.interactable = true;
                mFinishedContinueButton.SetActive(true);
            });
            
        }

    }

    /// <summary>
    /// Plays the exit of the reward screen once. A non-gold reward's image shrinks to zero in half
    /// a second and then the screen closes. For gold, the spine is scaled to zero at once and ten
    /// gold bars, indices 0 to 9, are shown; bars 1 to 9 spread to their m_GoldBarPos slots while
    /// bar 0 is hidden, so both lists need at least ten entries.
    /// </summary>
    public void OnClickTapToSkip()
    {
        if (TapToClaimTapped)
        {
            TapToClaimTapped = false;
            if (mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
            {
                m_goldSpine.gameObject.SetActive(false);
                m_RewardImage.gameObject.SetActive(true);
                m_RewardImage.gameObject.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    m_RewardScreen.SetActive(false);
                });
            }
            else
            {
                m_goldSpine.gameObject.SetActive(true);
                m_RewardImage.gameObject.SetActive(false);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

                m_goldSpine.gameObject.transform.DOScale(Vector3.zero, 0.0f).SetEase(Ease.OutExpo);
                for (int i = 0; i < m_GoldBar.Count; i++)
                {
                    m_GoldBar[i].SetActive(true);
                }
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
                m_GoldBar[1].transform.DOMove(m_GoldBarPos[1].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[2].transform.DOMove(m_GoldBarPos[2].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[3].transform.DOMove(m_GoldBarPos[3].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[4].transform.DOMove(m_GoldBarPos[4].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[5].transform.DOMove(m_GoldBarPos[5].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[6].transform.DOMove(m_GoldBarPos[6].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[7].transform.DOMove(m_GoldBarPos[7].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[8].transform.DOMove(m_GoldBarPos[8].transform.position, 1f).SetEase(Ease.OutExpo);
                m_GoldBar[0].SetActive(false);
                // When bar 9 lands, the currency icon is punched and the bars fly in pairs to the
                // counter with delays from 0.2 to 0.6 seconds, each playing a collect sound as it
                // starts.
                m_GoldBar[9].transform.DOMove(m_GoldBarPos[9].transform.position, 1f).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    if (m_currencyIcon != null)
                    {
                        m_currencyIcon.transform.DOPunchScale(new Vector3(.3f, .3f, .3f), 1f, 10, 1f);
                    }
                    m_GoldBar[4].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.2f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);

                    });
                    m_GoldBar[5].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.23f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[4].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[5].transform.DOScale(Vector3.one, 1f);

                    m_GoldBar[3].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.3f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);

                    });
                    m_GoldBar[6].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.33f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[3].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[6].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[7].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.4f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[2].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.43f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[7].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[2].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[8].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.5f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[1].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.53f).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[8].transform.DOScale(Vector3.one, 1f);
                    m_GoldBar[1].transform.DOScale(Vector3.one, 1f);
                    // Bar 9 starts last: its start plays the purchase effect and counts the gold
                    // text from the saved old balance up to the current balance over one second,
                    // and its completion closes the reward screen.
                    m_GoldBar[9].transform.DOMove(m_GoldBarPosition.transform.position, 1f).SetEase(Ease.OutExpo).SetDelay(.6f).OnStart(() =>
                    {
                        m_GoldBar[9].transform.DOScale(Vector3.one, 1f);
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);

                        if (m_purchaseEffect != null)
                        {
                            m_purchaseEffect.Play();
                        }
                        DOVirtual.Float(mOldGoldBalance, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), 1f, TweenGoldText).OnComplete(() =>
                        {
                            UpdateGoldCurrency();
                        });
                    }).OnComplete(() =>
                    {
                        m_RewardScreen.SetActive(false);
                    });
                });
            }
        }
    }

    /// <summary>
    /// Writes the exact balance once the count-up ends, because TweenGoldText shows truncated
    /// intermediate values.
    /// </summary>
    private void UpdateGoldCurrency()
    {
        m_goldBarCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars).ToString();
    }

    /// <summary>
    /// Called on each step of the count-up tween; the cast drops the fraction, so 149.7 shows as
    /// 149.
    /// </summary>
    private void TweenGoldText(float val)
    {
        m_goldBarCount.text = ((int)val).ToString();
    }

    /// <summary>
    /// Deactivating and then reactivating each effect restarts it before the looping star_02
    /// animation plays; false only hides both.
    /// </summary>
    private void ShowStarEffect(bool isShow = true)
    {
        if (isShow)
        {
            mStartEffectLeft.gameObject.SetActive(false);
            mStartEffectLeft.gameObject.SetActive(true);
            mStartEffectLeft.AssignParticleSystemProperties();
            mStartEffectLeft.PlaySpineAnimation("star_02", true);

            mStartEffectRight.gameObject.SetActive(false);
            mStartEffectRight.gameObject.SetActive(true);
            mStartEffectRight.AssignParticleSystemProperties();
            mStartEffectRight.PlaySpineAnimation("star_02", true);
        }
        else
        {
            mStartEffectLeft.gameObject.SetActive(false);
            mStartEffectRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tints every ray image with inColor. Only exact white shows the mask graphic and top
    /// background; any other color hides them. With showRays false, images whose name contains Ray
    /// are deactivated, and nothing here activates them again.
    /// </summary>
    private void SetRaysColor(Color inColor, bool showRays = true)
    {
        bool showGraphics = inColor == Color.white;
        mTopPanelMask.showMaskGraphic = showGraphics;
        mTopBG.SetActive(showGraphics);
        for (int i = 0; i < mRayObjects.Count; i++)
        {
            mRayObjects[i].color = inColor;
            if (mRayObjects[i].name.Contains("Ray") && !showRays)
            {
                mRayObjects[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reloads the screen through Initialize when the application resumes; pausing itself does
    /// nothing.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            StopCoroutine("Initialize");
            StartCoroutine("Initialize");
        }
    }
}
