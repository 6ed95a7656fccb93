/*
 * Runs the level-complete popup. When its entry animation starts, it credits the level's rewards:
 * stars, badge chest progress, tournament and clan scores, achievements and first-clear events. It
 * then starts the staged animation of the panel, score counters, medals and button. When the entry
 * finishes, it starts the rocket effect and, if the level allows it, loads the friends
 * leaderboard. That path checks connectivity, fetches friends' scores, merges the player's new
 * score, builds one cell per entry, then places the crown and spacing after a short delay.
 * Continue or back routes to the level map, the new-chef screen or the special-event screen, while
 * one loading flag shared by the invite, login and share spinners blocks the buttons during
 * requests.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using Facebook.Unity;
using TMPro;
using UnityEngine.UI;
using ZaldaLia.ClanSystem;

public class RYUIScreenLevelCompleted : RYUserInterface {

    [SerializeField]
    private RectTransform m_medalPanel;
    [SerializeField]
    private RectTransform m_buttonContinue;
    /// <summary>
    /// Indexed by medal number: updateMedals touches indices 0 to 2 and MedalFallAnimation indices
    /// up to m_medalcount - 1, so it needs at least three entries and at least as many as the badge
    /// count.
    /// </summary>
    [SerializeField]
    private Image[] m_medalSprite;
    [SerializeField]
    private TextMeshProUGUI m_rewardCount;
    [SerializeField]
    private TextMeshProUGUI m_scoreCount;
    [SerializeField]
    private ParticleSystem m_levelUpStarsEffect;
    /// <summary>
    /// Parallel to m_medalSprite: one particle system per medal slot, and StopParticleSyatem stops
    /// indices 0 to 2.
    /// </summary>
    [SerializeField]
    private ParticleSystem[] m_medalStarsParticals;
    [SerializeField]
    private GameObject m_mainStar;
    [SerializeField]
    private GameObject m_loginButton;
    [SerializeField]
    private GameObject m_inviteButton;
    /// <summary>
    /// Cloned once per leaderboard entry, or once for the lone player cell, and parented under
    /// m_highScoreCellParentPanel.
    /// </summary>
    [SerializeField]
    private RYUIScreenHighScoreCell m_highScoreCellPrefab;
    [SerializeField]
    private RectTransform m_highScoreCellParentPanel;
    /// <summary>
    /// Reset to its local origin before each rebuild; its width compared with m_border's width
    /// decides the layout spacing in SetInviteButtonPosition.
    /// </summary>
    [SerializeField]
    private RectTransform m_highScoreCellMainParent;
    [SerializeField]
    private ScrollRect m_scrollRect;
    [SerializeField]
    private RYSpineUISocialGift m_spineUISocialGift;
    [SerializeField]
    private GameObject m_loadingObjOuter;
    [SerializeField]
    private GameObject m_loadingObjInner;
    [SerializeField]
    private GameObject m_inviteButtonContentHolder;
    [SerializeField]
    private GameObject m_inviteContentOuter;
    [SerializeField]
    private GameObject m_inviteContentInner;
    [SerializeField]
    private GameObject m_continueButton;
    [SerializeField]
    private GameObject m_shareButton;
    [SerializeField]
    private GameObject m_shareButtonContents;
    [SerializeField]
    private GameObject m_shareButtonLoading;
    [SerializeField]
    private RYSpineUISocialGift m_spineUIShare;
    /// <summary>
    /// Its spacing is zeroed on init and whenever a leaderboard response arrives, then recomputed
    /// from the cell and border widths once the cells exist.
    /// </summary>
    [SerializeField]
    private HorizontalLayoutGroup m_horizontalLayoutGroup;
    [SerializeField]
    private RectTransform m_border;

    [SerializeField] private GameObject m_socialMainObject;
    [SerializeField] private ParticleSystem m_rocketEffect;
    [SerializeField] private RectTransform[] m_medalShineImage;
    /// <summary>
    /// Parallel to m_medalSprite: ScaleItemsToZero indexes this array with every m_medalSprite
    /// index, so it must be at least as long.
    /// </summary>
    [SerializeField] private Image[] m_medalCropedImage;

    /// <summary>
    /// Parked under m_crownHolder while there are no cells, and reparented onto the top leaderboard
    /// cell once the board is built.
    /// </summary>
    [SerializeField] private RectTransform m_goldenCrown;
    [SerializeField] private RectTransform m_crownHolder;

    [SerializeField] private Image m_titlePanelImage;
    [SerializeField] private Image m_BGPanelImage;
    [SerializeField] private Image m_medalPanelImage;
    [SerializeField] private RYTaskContextSpine m_taskContextSpine;

    [Header("Localization_Text")]
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    [SerializeField]
    private TextMeshProUGUI m_levelCompletedText;
    [SerializeField]
    private TextMeshProUGUI m_scoreText;
    [SerializeField]
    private TextMeshProUGUI m_continueText;
    [SerializeField]
    private TextMeshProUGUI m_highScoreText;
    [SerializeField]
    private TextMeshProUGUI m_connectText;
    [SerializeField]
    private TextMeshProUGUI m_inviteTextOuter;
    [SerializeField]
    private TextMeshProUGUI m_inviteTextInner;
    [SerializeField]
    private TextMeshProUGUI m_shareText;
    [SerializeField]
    private TextMeshProUGUI m_beatFreindsText;

    // New UI Changes
    [SerializeField] private RectTransform mSocialBG;
    [SerializeField] private RectTransform mHighScoreBG;
    [SerializeField] private RectTransform mGreenBorder;
    [SerializeField] private RectTransform mHighScoreBorder;
    /// <summary>
    /// Made fully transparent in UpdateDetails and faded back in when the entry animation
    /// completes.
    /// </summary>
    [SerializeField] private Image mPanelTint;
    [SerializeField] private RectTransform mFriendsBeatenTextObject;
    [SerializeField] private RectTransform mConnectButtonObject;
    [SerializeField] private RYRecipeSpine mRecipeSpine;
    /// <summary>
    /// Spinner shown while the leaderboard request is in flight; EnableHighScoreLoading turns it on
    /// and off.
    /// </summary>
    [SerializeField] private Image m_highScoreloading;

    /// <summary>
    /// Stars credited for this completion, which are zero on special-event screens; the "+N"
    /// counter tweens up to this value.
    /// </summary>
    private int m_starRewardCount;
    /// <summary>
    /// Captured from the player's SCORE in AnimatePopUp and counted up on screen from zero.
    /// </summary>
    private long m_score;
    /// <summary>
    /// Number of medals to animate; the badge chest and tournament steps also subtract the stored
    /// tournament badge count from it to get the newly earned badges.
    /// </summary>
    private int m_medalcount;
    /// <summary>
    /// Shared by EnableLoading and EnableShareLoading; while true, continue, Facebook login and
    /// invite clicks are ignored.
    /// </summary>
    private bool m_isLoadingEnabled = false;
    /// <summary>
    /// Cells in rank order, so index 0 is the top entry; the crown and the rank-one checks both
    /// rely on that.
    /// </summary>
    private List<RYUIScreenHighScoreCell> m_highScoreCellList = new List<RYUIScreenHighScoreCell>();
    private bool m_canShowLeaderBoard = false;
    /// <summary>
    /// Reused buffer of friend ids for the first-clear push message, cleared on each successful
    /// response.
    /// </summary>
    private List<string> FriendList = new List<string>();       
    /// <summary>
    /// Reloaded from the user config before each use, so it always reflects the stored list rather
    /// than an earlier copy.
    /// </summary>
    private List<int> LevelWithRankOne = new List<int>();
    private CanvasGroup mCanvasGroup;
    private Image mEventBlockerBg;
    /// <summary>
    /// Set by continue so that medal star particles are no longer started by a medal animation that
    /// is still running.
    /// </summary>
    private bool continueClicked;
    /// <summary>
    /// False from the start of the entry animation until it completes, and again after one accepted
    /// continue, so the continue flow runs at most once per showing.
    /// </summary>
    private bool m_isSafeToClickContinue;
    /// <summary>
    /// Hides the rocket effect on any frame where the current UI is not the level-complete state or
    /// there is no current UI, so the effect cannot linger over other screens.
    /// </summary>
    private void Update() {
        if (this.gameObject.activeSelf && RYUserInterfaceManager.SharedInstance() != null) {

            if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null) {
                if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.LevelComplete) {
                    m_rocketEffect.gameObject.SetActive(false);
                }
            }
            else {
                m_rocketEffect.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the leaderboard spinner; DOKill runs first so that repeated enables never
    /// stack several infinite rotations on the same image.
    /// </summary>
    private void EnableHighScoreLoading(bool isEnable) {
        m_highScoreloading.gameObject.SetActive(isEnable);
        m_highScoreloading.DOKill(false);
        if (isEnable) {
            // Relative -360 degree turns looped forever (-1) give a continuous one-second-per-turn
            // spin until the next DOKill.
            m_highScoreloading.transform.DORotate(new Vector3(0, 0, -360), 1.0f, RotateMode.Fast).SetRelative(true).SetLoops(-1);
        }
    }

    /// <summary>
    /// Applies device-specific layout, hides the shared event blocker and resets the tint before
    /// the base class handles the passed data.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        // On iPhone X class devices the social, high-score, border, text and button rects get
        // fixed offsets instead of their prefab layout.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mSocialBG.offsetMax = new Vector2(490, -585);
            mSocialBG.offsetMin = new Vector2(-490, -910);
            mHighScoreBG.offsetMax = new Vector2(311, -500);
            mHighScoreBG.offsetMin = new Vector2(-311, -570);
            mGreenBorder.offsetMax = new Vector2(0, 310);
            mGreenBorder.offsetMin = new Vector2(0, 290);
            mHighScoreBorder.offsetMax = new Vector2(0, 20);
            mHighScoreBorder.offsetMin = new Vector2(0, 50);
            mFriendsBeatenTextObject.offsetMax = new Vector2(0, 22);
            mFriendsBeatenTextObject.offsetMin = new Vector2(0, 22);
            mConnectButtonObject.offsetMax = new Vector2(0, 0);
            mConnectButtonObject.offsetMin = new Vector2(0, 45);
        }
        // The blocker comes from the UI manager and is shared between screens; it is hidden here
        // so the popup can be touched, and only the continue click turns it back on.
        mEventBlockerBg = RYUserInterfaceManager.SharedInstance().EVENT_BLOCKER_IMAGE;
        mEventBlockerBg.gameObject.SetActive(false);
        // A zero-duration fade sets alpha to 0 immediately; OnDialogueEntryAnimationCompleted
        // fades it back in over 0.2 s.
        mPanelTint.DOFade(0,0);
        base.UpdateDetails(data);
    }

    /// <summary>
    /// Runs on every entry, before the base entry logic. It resets visuals and texts, decides the
    /// medal count and leaderboard visibility, then applies rewards and starts the pop-up
    /// animation; later steps read m_medalcount, so that assignment must stay ahead of them.
    /// </summary>
    private void InitializeScreen()
    {
        m_mainStar.SetActive(false);
        m_levelUpStarsEffect.gameObject.SetActive(false);

        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        RYLocalizationManager.SharedInstance().SetTextMat(m_rewardCount, FontMatType.eBlackBorder);

        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);
        m_medalPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetDescriptionPanelSprite();

        // Flags the game grid busy while the popup shows.
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = true;

        m_goldenCrown.localScale = Vector3.zero;
        m_goldenCrown.gameObject.SetActive(false);
        // Alpha is forced back to 1 because the continue-to-map path sets it to 0 before leaving.
        mCanvasGroup = GetComponent<CanvasGroup>();
        mCanvasGroup.alpha = 1;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

            // Example: CURRENT_LEVEL 10025 with 30 levels up to the current stage and 10 in that
            // stage gives 10025 - (30 - 10) = 10005, which the title below shows as "Level 5".
            if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
            {
                currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL -
                               (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() -
                                RYSpecialEventDetailManager.SharedInstance()
                                    .GetTotalLevelCountInStage(
                                        RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
            }

            // The 10000 offset is removed for display, so a special-event level numbered 10005
            // reads as level 5.
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " +  (currentLevel - 10000);
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " +
                               (currentLevel - 10000);

        }
        else
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
        }
        m_levelCompletedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level_completed");
        m_scoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("score") + ":";
        m_continueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        m_highScoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("high_scores");
        m_connectText.text = RYLocalizationManager.SharedInstance().getLocalizedString("lets_find_out");
        m_inviteTextOuter.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");
        m_inviteTextInner.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");

        m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
        m_beatFreindsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("did_u_beat_ur_friends");

        // Counters start blank and are filled only by the tween callbacks, so no stale value shows
        // before the animation.
        m_rewardCount.text = string.Empty;
        m_scoreCount.text = string.Empty;

        InnerInviteHideShow(false);
        m_spineUISocialGift.gameObject.SetActive(false);
        m_spineUIShare.gameObject.SetActive(false);
        EnableLoading(false);
        EnableShareLoading(false);
        m_horizontalLayoutGroup.spacing = 0;
        mEventBlockerBg = RYUserInterfaceManager.SharedInstance().EVENT_BLOCKER_IMAGE;
        mEventBlockerBg.gameObject.SetActive(false);
        // Level-based gate from config; when false, the whole social block stays hidden and
        // InitializeHighScore is never called from the entry completion.
        m_canShowLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        if (!m_canShowLeaderBoard)
        {
            m_socialMainObject.SetActive(false);
        }
        else
        {
            m_socialMainObject.SetActive(true);
        }

        AssignGoalContextSpine();

        m_continueButton.SetActive(true);
        m_shareButton.SetActive(false);


        // A non-zero "from_skip_level" preference forces the full three medals; otherwise the
        // badge count earned in play is used.
        if (PlayerPrefs.GetInt("from_skip_level", 0) == 0)
        {
            m_medalcount = RYGamePlayer.SharedInstance().BADGE_COUNT;
        }
        else
        {
            m_medalcount = 3;
        }

        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_levelcomplete_a, true, 0, 0.6f);
        m_loginButton.SetActive(false);
        m_beatFreindsText.gameObject.SetActive(false);
        m_inviteButton.SetActive(false);
        m_scrollRect.gameObject.SetActive(false);

        // Zero scaling must run before updateMedals, because updateMedals then sets the medals to
        // scale 10 and alpha 0, which is the start state for their shrink-and-fade-in.
        ScaleItemsToZero();

        updateMedals();

        AnimatePopUp();
        ClanRelatedActions();
        TournamentRelatedActions();
        // Clan, tournament and badge chest updates all read m_medalcount or level progress as they
        // stand right after the completion.
        BadgeChestRelatedActions();
    }

    /// <summary>
    /// Adds newly earned badges to the badge chest when the feature is on and the player has
    /// reached the configured unlock level.
    /// </summary>
    private void BadgeChestRelatedActions()
    {
        if (RYConfigManager.SharedInstance().BadgeChestConfig.IsBadgeChestEnabled)
        {
            // Example: with 14 entries of user progress and an unlock level of 15, 14 + 1 >= 15
            // passes, so the chest counts this level.
            if (RYUserConfigManager.SharedInstance().UserProgress.Count + 1 >= RYConfigManager.SharedInstance().BadgeChestConfig.Level)
            {
                // Only badges above the stored tournament badge count are new, e.g. 3 medals with
                // 1 already counted gives 2; zero or negative adds nothing.
                int earnedBadges = m_medalcount - RYRemyExtraDataHolderManager.SharedInstance().m_tournamentBadgeCount;

                if (earnedBadges > 0)
                {
                    int badgeChestCurrentBadgeCount = RYUserConfigManager.SharedInstance().GetBadgeChestProgress() + earnedBadges;
                    int badgeChestBadgeTargetCount = RYConfigManager.SharedInstance().BadgeChestConfig.Target;

                    // Progress is capped at the target: 9 stored + 2 earned against a target of 10
                    // saves 10, and the analytics call reports the capped value.
                    if (badgeChestCurrentBadgeCount > badgeChestBadgeTargetCount)
                    {
                        badgeChestCurrentBadgeCount = badgeChestBadgeTargetCount;
                    }

                    RYAnalyticsEventManager.SharedInstance().BadgeChestScoreUpdate(earnedBadges, badgeChestCurrentBadgeCount, badgeChestBadgeTargetCount);
                    RYUserConfigManager.SharedInstance().SetBadgeChestProgress(badgeChestCurrentBadgeCount);
                }
            }
        }
    }

    /// <summary>
    /// Outside special events, pushes newly earned badges as score into badge-goal tournaments: the
    /// intra tournament, then the inter-crew and individual ones, each checked independently.
    /// </summary>
    private void TournamentRelatedActions()
    {
        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            IntraTournamentInfo currentIntraTournamentInfo = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO;
            // Only a live, unexpired intra tournament is considered, and its template id is
            // matched against the configured tournaments.
            if ((currentIntraTournamentInfo != null) && (!currentIntraTournamentInfo.SERVER_TOURNAMENT_DETAILS.Expired))
            {
                int tournamentID = Convert.ToInt32(currentIntraTournamentInfo.SERVER_TOURNAMENT_DETAILS.TournamentTemplateID);
                RYTournament currentTournament = Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, delegate (RYTournament t) { return t.TemplateId == tournamentID; });
                if ((currentTournament != null) && (currentTournament.GoalType == TournamentGoalType.eBadges))
                {
                    // Same delta as the badge chest: 3 medals with 1 already counted adds 2 to the
                    // tournament score.
                    int addScore = m_medalcount - RYRemyExtraDataHolderManager.SharedInstance().m_tournamentBadgeCount;
                    if (addScore > 0)
                    {
                        RYTournamentManagerIntra.SharedInstance().UpdateScore(addScore);
                    }
                }
            }

            // For Inter Tournament
            int tournamentGoalOfBadgesAddScore = m_medalcount - RYRemyExtraDataHolderManager.SharedInstance().m_tournamentBadgeCount;
            // Both the inter-crew and the individual tournaments receive the same delta when each
            // has details and a badge goal, so one completion can score in both.
            if (tournamentGoalOfBadgesAddScore > 0)
            {
                if ((RYTournmentManager.Instance.CurrentInterCrewTournament != null) && (RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail != null))
                {
                    RYTournament currentTournament = Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, delegate (RYTournament t) { return t.TemplateId == RYTournmentManager.Instance.CurrentInterCrewTournament.TournamentDetail.TournamentTemplateID; });
                    if ((currentTournament != null) && (currentTournament.GoalType == TournamentGoalType.eBadges))
                    {
                        RYAnalyticsEventManager.SharedInstance().InterTournamentUpdateScore(tournamentGoalOfBadgesAddScore);
                        RYTournmentManager.Instance.UpdateScore(tournamentGoalOfBadgesAddScore, TournamentGoalType.eBadges);
                    }
                }
                if ((RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament != null) && (RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail != null))
                {
                    RYTournament currentTournament = Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, delegate (RYTournament t) { return t.TemplateId == RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail.TournamentTemplateID; });
                    if ((currentTournament != null) && (currentTournament.GoalType == TournamentGoalType.eBadges))
                    {
                        RYIndividualTournamentManager.Instance.UpdateScore(tournamentGoalOfBadgesAddScore, TournamentGoalType.eBadges);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Raises the player's clan score to match completed levels, outside special events and only
    /// when the player is in a clan and has a member record.
    /// </summary>
    private void ClanRelatedActions()
    {
        MemberInfo info = ZaldaLia.ClanSystem.ClanManager.Instance.GetMemberInfoById(ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID);
        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && ZaldaLia.ClanSystem.ClanManager.Instance.IsMemberOfClan && info != null)
        {
            long currentScore = info.Score;
            // Example: 20 completed levels and a clan score of 18 give 20 + 1 - 18 = 3 to add; a
            // score already at or above progress + 1 sends nothing.
            long updatableScore = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - currentScore;

            if (updatableScore > 0)
            {
                long totalCount = RYConfigManager.SharedInstance().getTotalLevelCount();

                // The delta is sent only while the new total stays within the total level count;
                // otherwise an update with zero score and level is sent instead, and both
                // callbacks ignore the result.
                if ((currentScore + updatableScore) <= totalCount)
                    ZaldaLia.ClanSystem.ClanManager.Instance.UpdatePlayerDetails(
                                (status, response) => { },
                                inScore: updatableScore,
                                inLevel: 0
                            );
                else
                    ZaldaLia.ClanSystem.ClanManager.Instance.UpdatePlayerDetails(
                                (status, response) => { },
                                inScore: 0,
                                inLevel: 0
                            );
            }
        }
    }

    /// <summary>
    /// Logged-in players get the live leaderboard; others see the login button, the "beat your
    /// friends" text and the jumping social gift animation instead.
    /// </summary>
    private void InitializeHighScore()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            m_beatFreindsText.gameObject.SetActive(false);
            DisplayLeaderBoard();
        }
        else
        {
            m_scrollRect.gameObject.SetActive(false);
            m_inviteButton.SetActive(false);
            m_loginButton.SetActive(true);

            m_beatFreindsText.gameObject.SetActive(true);
            m_spineUISocialGift.gameObject.SetActive(true);
            m_spineUISocialGift.AssignSocialGiftUIProperties();
            m_spineUISocialGift.PlayJumpAnimation(null);
        }
    }

    /// <summary>
    /// Plays one rocket burst at a random spot, then waits 0.85 to 0.95 s and starts a fresh copy
    /// of itself, so bursts repeat for as long as this component keeps running coroutines.
    /// </summary>
    IEnumerator StartRocketBlast()
    {
        m_rocketEffect.gameObject.SetActive(true);
        // Stopping before moving makes the next Play start a new burst at the new position instead
        // of continuing the old one.
        m_rocketEffect.Stop();
        Vector3 pos = GetPostionForRocketBlast();
        m_rocketEffect.transform.localPosition = pos;
        m_rocketEffect.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.85f, 0.95f));
        StartCoroutine(StartRocketBlast());
    }

    private Vector3 GetPostionForRocketBlast()
    {
        // Random local position across x -300 to 300 and y 700 to 900, with z fixed at 0.
        return new Vector3(UnityEngine.Random.Range(-300f, 300f), UnityEngine.Random.Range(700f, 900f), 0);
    }
    private void InnerInviteHideShow(bool isShow)
    {
        m_inviteButtonContentHolder.SetActive(isShow);
    }

    /// <summary>
    /// Clears old cells, registers for profile pictures, then checks connectivity and requests the
    /// leaderboard; every failure path falls back to a single cell for the player.
    /// </summary>
    private void DisplayLeaderBoard()
    {
        ClearAllFriendsCell();
        // Removing before adding keeps exactly one registration of AssignProfilePics, even when
        // this runs again after a Facebook login.
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= new RYFacebookManager.OnFBProfilePicFetched(AssignProfilePics);
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += new RYFacebookManager.OnFBProfilePicFetched(AssignProfilePics);

        EnableHighScoreLoading(true);

        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isNetworkAvailable) =>
        {
            if (isNetworkAvailable)
            {
                RYSocialItemManager.SharedInstance().GetUserLeaderboard((response, friendInfo) =>
                {
                    EnableHighScoreLoading(false);
                    if (response)
                    {
                        // Spacing is zeroed while cells are rebuilt; SetInviteButtonPosition sets
                        // the real value afterwards.
                        m_horizontalLayoutGroup.spacing = 0;
                        if (friendInfo.Count > 0)
                        {
                            m_scrollRect.gameObject.SetActive(true);
                            m_inviteButton.SetActive(false);
                            CreateCells(friendInfo);
                        }
                        else
                        {
                            // An empty friend list shows the player's own cell, as do a failed
                            // response and no network.
                            AddUserCell();
                        }
                    }
                    else
                    {
                        AddUserCell();
                    }
                });
            }
            else
            {
                EnableHighScoreLoading(false);
                AddUserCell();
            }
        }));
    }

    /// <summary>
    /// Adds a lone rank-1 cell showing the player's current SCORE, only when logged in with a known
    /// user; otherwise nothing is shown.
    /// </summary>
    private void AddUserCell()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            RYUIScreenHighScoreCell highScoreCell = Instantiate(m_highScoreCellPrefab);
            highScoreCell.transform.position = m_highScoreCellParentPanel.position;
            highScoreCell.transform.SetParent(m_highScoreCellParentPanel);
            highScoreCell.transform.localScale = Vector3.one;
            m_highScoreCellList.Add(highScoreCell);
            highScoreCell.InitializeCell(new RYLeaderboardFriendInfo(RYFacebookManager.SharedInstance().CurrentUser.mFbID, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE), 1);
            m_scrollRect.enabled = true;
            m_scrollRect.gameObject.SetActive(true);
            // Invoke uses the method name as a string, so renaming SetInviteButtonPosition would
            // silently stop this delayed layout pass; the delay lets the new cell be laid out
            // before widths are read.
            Invoke("SetInviteButtonPosition", 0.2f);
        }
    }

    /// <summary>
    /// Keeps the first entry for each Facebook id in order of appearance; lists of zero or one
    /// entries are returned as the same list object.
    /// </summary>
    private List<RYLeaderboardFriendInfo> RemoveDuplicates(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        List<RYLeaderboardFriendInfo> nonDubList = new List<RYLeaderboardFriendInfo>();

        if (leaderbordFriendInfo.Count > 1)
        {
            for (int i = 0; i < leaderbordFriendInfo.Count; i++)
            {
                if (!nonDubList.Exists(delegate (RYLeaderboardFriendInfo a) { return a.GetFbId == leaderbordFriendInfo[i].GetFbId; }))
                {
                    nonDubList.Add(leaderbordFriendInfo[i]);
                }
            }
        }
        else
        {
            nonDubList = leaderbordFriendInfo;
        }

        return nonDubList;
    }

    /// <summary>
    /// Merges the player's new score into the friends list, builds one cell per entry with its
    /// 1-based rank, then checks the rank-one achievement and records a friend the player has just
    /// overtaken.
    /// </summary>
    private void CreateCells(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        // remove duplicates

        leaderbordFriendInfo = RemoveDuplicates(leaderbordFriendInfo);

        ClearAllFriendsCell();
        // Scrolling is disabled while cells are destroyed and rebuilt, and re-enabled at the end.
        m_scrollRect.enabled = false;
        string userid = RYFacebookManager.SharedInstance().CurrentUser.mFbID;

        m_highScoreCellMainParent.localPosition = Vector3.zero;

        int size = leaderbordFriendInfo.Count;
        int indexToRemove = -1;
        bool isOldCellRemoved = false;

        // Player's previous index on the board, compared below with the new index to detect moving
        // up.
        int prevscoreindex = RYGamePlayer.SharedInstance().USER_PREV_INDEX;
        int newScoreIndex = -1;

        // Finds the player's existing entry; if its stored score is lower than the new SCORE, that
        // entry is marked to be replaced.
        for (int i = 0; i < size; i++)
        {
            // compare fb id with current user
            if (leaderbordFriendInfo[i].GetFbId == userid)
            {
                // identify current user price is heighest or not
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    indexToRemove = i;
                }
                // Set whenever the player's entry is found at all, even when its score is not
                // lower; in that case neither branch below runs and the old entry stays as it is.
                isOldCellRemoved = true;
                break;
            }
        }

        // creating current user instance
        RYLeaderboardFriendInfo currentUserCell = new RYLeaderboardFriendInfo(userid, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE);

        // Example: [A 900, U 400, B 300] with a new score of 500 finds U at index 1; the first
        // lower score is U's own 400 at index 1, so U is removed and reinserted there as [A 900, U
        // 500, B 300].
        if (indexToRemove != -1)
        {
            for (int i = 0; i < size; i++)
            {
                // based on user score add the data in particular index
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    leaderbordFriendInfo.RemoveAt(indexToRemove);
                    if (leaderbordFriendInfo.Count > 0)
                    {
                        leaderbordFriendInfo.Insert(i, currentUserCell);
                    }
                    else
                    {
                        leaderbordFriendInfo.Add(currentUserCell);
                    }
                    break;
                }
            }
        }
        else if (!isOldCellRemoved)
        {
            // Player absent from the list: the new entry goes before the first lower score, e.g.
            // [A 900, B 300] with 500 becomes [A 900, U 500, B 300].
            for (int i = 0; i < size; i++)
            {
                if (leaderbordFriendInfo[i].GetScore < RYGamePlayer.SharedInstance().SCORE)
                {
                    if (leaderbordFriendInfo.Count > 0)
                    {
                        leaderbordFriendInfo.Insert(i, currentUserCell);
                    }
                    else
                    {
                        leaderbordFriendInfo.Add(currentUserCell);
                    }
                    isOldCellRemoved = true;
                    break;
                }
            }

            // No friend scored lower, so the player is appended at the bottom.
            if (!isOldCellRemoved)
            {
                leaderbordFriendInfo.Add(currentUserCell);
            }
        }

        // create the cell based on the data
        size = leaderbordFriendInfo.Count;

        // Cells are created in list order with rank i + 1, so m_highScoreCellList index 0 matches
        // the rank-1 entry.
        for (int i = 0; i < size; i++)
        {
            RYUIScreenHighScoreCell highScoreCell = Instantiate(m_highScoreCellPrefab);
            highScoreCell.transform.position = m_highScoreCellParentPanel.position;
            highScoreCell.transform.SetParent(m_highScoreCellParentPanel);
            highScoreCell.transform.localScale = Vector3.one;
            m_highScoreCellList.Add(highScoreCell);
            highScoreCell.InitializeCell(leaderbordFriendInfo[i], i + 1);
        }

        for (int i = 0; i < leaderbordFriendInfo.Count; i++)
        {
            if (leaderbordFriendInfo[i].GetFbId == userid)
            {
                newScoreIndex = i;
                break;
            }
        }

        // Must run after the cells exist, because the rank-one check looks up the player's cell
        // position in m_highScoreCellList.
        CheckRankOneAchievement();

        // Example: a previous index of 3 and a new index of 1 on a 4-entry board stores the friend
        // at index 2 as the one now beaten, with rank value 2; the last place never records a
        // friend below.
        if ((newScoreIndex < prevscoreindex) && (newScoreIndex != (leaderbordFriendInfo.Count - 1)))
        {
            RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE = leaderbordFriendInfo[newScoreIndex + 1];
            RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE_RANK = newScoreIndex + 1;
            RYGamePlayer.SharedInstance().USER_HIGHER_SCORE = new RYLeaderboardFriendInfo(userid, RYFacebookManager.SharedInstance().CurrentUser.mFirstName, RYGamePlayer.SharedInstance().SCORE);
        }

        m_scrollRect.enabled = true;
        // Cancelling first avoids two pending layout passes when a lone-cell add and a full
        // rebuild overlap.
        CancelInvoke("SetInviteButtonPosition");
        Invoke("SetInviteButtonPosition", 0.2f);
    }

    /// <summary>
    /// Once the board cells exist, credits the rank-one achievement when the user heads the board
    /// and this level is not yet stored in the rank-one list.
    /// </summary>
    private void CheckRankOneAchievement()
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN || !RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN || RYFacebookManager.SharedInstance().CurrentUser == null)
        {
            return;
        }
        int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        LevelWithRankOne = RYUserConfigManager.SharedInstance().GetUsersLevelCountInRankOne();
        if (LevelWithRankOne == null || LevelWithRankOne.Contains(level))
        {
            return;
        }
        // The level counts only when the player's cell is at index 0, that is rank 1; it is then
        // added to the stored list so the achievement is not credited twice for the same level.
        if (m_highScoreCellList.FindIndex(delegate (RYUIScreenHighScoreCell a) { return a.FB_ID == RYFacebookManager.SharedInstance().CurrentUser.mFbID; }) == 0)
        {
            int highestScoreInLevel = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eHighest_Score_In_Level_x);
            highestScoreInLevel++;
            RYAchievementManager.SharedInstance().AchievementCheckForHighestScoreInLevels(highestScoreInLevel);
            LevelWithRankOne.Add(level);
            RYUserConfigManager.SharedInstance().SetUsersLevelCountInRankOne(LevelWithRankOne);
        }
    }

    /// <summary>
    /// Sets the gap between the cells and the invite button: a cell area as wide as the border or
    /// wider gives 350 - 50 = 300; otherwise, e.g. a border of 600 and cells of 400, the gap is 600
    /// - 400 - 50 = 150.
    /// </summary>
    private void SetInviteButtonPosition()
    {
        m_horizontalLayoutGroup.spacing = 0;
        float borderWidth = 350;
        float border = m_border.rect.width;
        float cellParent = m_highScoreCellMainParent.rect.width;

        if (cellParent >= border)
        {
            m_horizontalLayoutGroup.spacing = borderWidth - (50);
        }
        else
        {
            m_horizontalLayoutGroup.spacing = border - cellParent - 50;
        }

        // The inner invite content stays hidden from init until this layout pass runs.
        InnerInviteHideShow(true);

        // The crown is attached to the first cell at x 100 and scaled up from zero with an
        // overshoot ease; with no cells it stays hidden in its holder.
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            m_goldenCrown.SetParent(m_highScoreCellList[0].gameObject.transform);
            m_goldenCrown.anchoredPosition = new Vector2(100.0f, 0);
            m_goldenCrown.gameObject.SetActive(true);
            m_goldenCrown.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Profile-picture callback from the Facebook manager; every cell whose id equals the incoming
    /// id gets the texture, and a null id matches nothing.
    /// </summary>
    private void AssignProfilePics(string inFbId, Texture2D inPic)
    {
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            for (int i = 0; i < m_highScoreCellList.Count; i++)
            {
                RYUIScreenHighScoreCell highscoreCell = m_highScoreCellList[i];
                if ((highscoreCell != null) && (inFbId != null && inFbId.Equals(highscoreCell.FB_ID)))
                {
                    highscoreCell.OnProfilePictureArrived(inPic);
                }

            }
        }
    }

    /// <summary>
    /// Empties the board: the crown goes back to its holder first, because destroying the first
    /// cell would otherwise destroy the crown with it.
    /// </summary>
    private void ClearAllFriendsCell()
    {
        m_scrollRect.enabled = false;
        m_highScoreCellMainParent.localPosition = Vector3.zero;
        m_goldenCrown.SetParent(m_crownHolder);

        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            // DestroyImmediate removes the cells in this same frame, so the rebuild that follows
            // can lay out new cells without old ones still counted.
            for (int i = m_highScoreCellList.Count - 1; i >= 0; i--)
            {
                DestroyImmediate(m_highScoreCellList[i].gameObject);
            }
            m_highScoreCellList.Clear();
        }
    }

    /// <summary>
    /// Credits the completion: stars, achievements, server save, analytics, first-clear events and
    /// friend notifications, then starts the panel tween that leads to the medal animation.
    /// </summary>
    private void AnimatePopUp()
    {
        m_score = RYGamePlayer.SharedInstance().SCORE;

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            m_starRewardCount = 0;
        }
        else
        {
            // here we will calculte the star rewards, and update the stars on user balance.
            int replaycount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // Stars come from the reward table for this level and replay count, plus any
            // STAR_CREDIT gathered during play.
            m_starRewardCount = RYRewardManager.SharedInstance().getStarToCreditOnLevelComplete(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replaycount);
            m_starRewardCount += RYGamePlayer.SharedInstance().STAR_CREDIT;

            // check if journal is available for user and add the count of stars is within the journal, else append the stars to user balance.
            if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal() && replaycount <= 1)
            {
                // Journal stars are banked only on the first play or a replay count of zero; in
                // every other case the stars go straight to the star balance with a "Level Over"
                // analytics event.
                RYUserConfigManager.SharedInstance().SetChefJournalStar(RYUserConfigManager.SharedInstance().GetChefJournalStar() + m_starRewardCount);
            }
            else
            {
                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + m_starRewardCount), false);
                // "D3" pads the level number to three digits, so level 7 is reported as
                // "Level_007".
                string levelName = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
                RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(m_starRewardCount, "Level Over", levelName);
            }

            // Cleaning and win-streak progress count only on the first completion of a level, not
            // on replays.
            if (replaycount <= 1)
            {
                if (RYGamePlayer.SharedInstance().isKitchenCleanedInLevel())
                {
                    int cleaningDaysCompleted = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCleaning_Days_Complete_x);
                    cleaningDaysCompleted++;
                    RYAchievementManager.SharedInstance().AchievementCheckForCleaningDayComplete(cleaningDaysCompleted);
                }

                // The win streak is incremented and saved first; the achievement check then uses
                // the saved streak, not the achievement's own stored progress.
                RYUserConfigManager.SharedInstance().SetWinStreakCount(RYUserConfigManager.SharedInstance().GetWinStreakCount() + 1);
                int winStreakCompleted = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eWinStreak);
                winStreakCompleted = RYUserConfigManager.SharedInstance().GetWinStreakCount();
                RYAchievementManager.SharedInstance().AchievementCheckForWinStreak(winStreakCompleted);
            }

            // check if he has the top in score of the level.
            bool alreadyhaveTopScore = false;
            // Rank-one credit here depends on cells already being in m_highScoreCellList; the
            // level is added to the stored list only when the player's cell is first.
            LevelWithRankOne = RYUserConfigManager.SharedInstance().GetUsersLevelCountInRankOne();
            if (LevelWithRankOne != null)
            {
                for (int i = 0; i < LevelWithRankOne.Count; i++)
                {
                    if (LevelWithRankOne[i] == RYGamePlayer.SharedInstance().CURRENT_LEVEL)
                    {
                        alreadyhaveTopScore = true;
                        break;
                    }
                }

                // Rank one acheivement for score is given on completing the level
                // now we are not taking in to consideration FB high score. so you can see weird conditions
                // in the achievements update code.
                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && !alreadyhaveTopScore)
                {
                    // check if the player is having rank one
                    if (m_highScoreCellList.FindIndex(delegate (RYUIScreenHighScoreCell a) { return a.FB_ID == RYFacebookManager.SharedInstance().CurrentUser.mFbID; }) == 0)
                    {
                        int highestScoreInLevel = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eHighest_Score_In_Level_x);
                        highestScoreInLevel++;
                        RYAchievementManager.SharedInstance().AchievementCheckForHighestScoreInLevels(highestScoreInLevel);
                        LevelWithRankOne.Add(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                        RYUserConfigManager.SharedInstance().SetUsersLevelCountInRankOne(LevelWithRankOne);
                    }
                }
            }
            // The cloud gets the level's progress again, now with its rewards.
            RYGameSyncManager.SharedInstance().SaveLevelDataToServer();
        }
        // Level-over analytics are sent for every completion, including special events and
        // replays.
        RYAnalyticsEventManager.SharedInstance().LevelOverEvents(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true, "Level_Completed", false);

        // Assume that there is no world unlock happen in the level.
        RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK = false;

        // check if he is playing the level completed for the first time
        if (RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1)
        {
            // here we will calculate the skill level for the player and save it,
            // this will be used for showing start in level cells.
            RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = true;
            // First completion sets the special-event auto-open and appliance flags; replays clear
            // both in the else branch.
            RYSpecialEventManager.SharedInstance().ANIMATE_LAST_UNLOCKED_APPIANCE = true;
            PlayerSkillLevel skillLevel = RYUserConfigManager.SharedInstance().GetPlayerSkillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true);
            RYUserConfigManager.SharedInstance().SavePlayerSkillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, skillLevel);

            // send the robinhood event with playerskill level.
            RYRobinHoodEventManager.SharedInstance().SendUserSkillUserEvent();
            RYAnalyticsEventManager.SharedInstance().LevelCompleteOnceEvent(m_score);
            RYRobinHoodEventManager.SharedInstance().SendLevelUpEvent();
            RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("user_skill_level",
                RYAnalyticsEventManager.SharedInstance().GetUserSkillLevel(skillLevel));

            // World-unlock handling is enabled only on this first-completion path; every other
            // path leaves the flag false as set above.
            RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK = true;
            // sending push notification to the friends that player has passed the level.
            RYSocialItemManager.SharedInstance().GetFriendsLevels((status, resp1) =>
            {
                if (status)
                {
                    FriendList.Clear();
                    for (int i = 0; i < resp1.Count; i++)
                    {
                        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                        {
                            // Friends exactly one level behind are notified: with 30 completed
                            // levels, a friend at level 29 is added and a friend at 28 or 30 is
                            // not.
                            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count - resp1[i].GetLevel) == 1)
                            {
                                FriendList.Add(resp1[i].GetFriendId);
                            }
                        }
                    }
                    // The push message is sent only when at least one friend qualifies; its result
                    // is only logged.
                    if (FriendList != null && FriendList.Count > 0)
                    {
                        RYServerInterface.SharedInstance().SendPushNotificationMessage(MessageID.eFriendSurpassedLevel, FriendList, null, null, (resp) =>
                        {
                            if (resp.m_status == eResponseStatus.Success)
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
            });
        }
        else
        {
            RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
            RYSpecialEventManager.SharedInstance().ANIMATE_LAST_UNLOCKED_APPIANCE = false;
        }

        try
        {
            // The medal panel scales in after 0.3 s with an overshoot ease.
            m_medalPanel.DOScale(Vector3.one, .2f).SetDelay(.3f).SetEase(Ease.OutBack);
            // Tweening to the current position changes nothing visible; it serves as a 0.6 s timer
            // whose completion starts the medal animation.
            transform.DOMove(transform.position, 0.6f).OnComplete((PopUpAnimationComplete));
        }
        catch
        {
            // If tween setup throws, the panel is snapped to full size and the medal animation
            // starts at once, so the screen still reaches its final state.
            m_medalPanel.localScale = Vector3.one;
            PopUpAnimationComplete();
        }
    }

    /// <summary>
    /// when pop up animation completes, a button position animation occurs
    /// then finally it starts the medal fall animation
    /// </summary>
    private void PopUpAnimationComplete()
    {
        StartCoroutine(MedalFallAnimation());
    }
    /// <summary>
    /// Places the score row, starts the counters, then drops the medals one after another and
    /// finally grows the continue button.
    /// </summary>
    IEnumerator MedalFallAnimation()
    {
        float delay = 0;
        // Special events, and levels where the journal is shown, hide the star reward row, so the
        // score row is centred at y 0 and only the score counts up.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN ||
            (RYConfigManager.SharedInstance().IsJournalEnabled()) && (RYJournalManager.SharedInstance().CanShowJournal()))
        {
            m_scoreText.transform.localPosition = new Vector3(-95.3f, 0, 0);
            m_scoreCount.transform.localPosition = new Vector3(110.7f, 0, 0);
            AnimateScoreTweenCount();

        }
        else
        {
            // Otherwise the score row sits 66 units higher to make room for the star reward count,
            // and the main star particles start.
            m_scoreText.transform.localPosition = new Vector3(-95.3f, 66, 0);
            m_scoreCount.transform.localPosition = new Vector3(110.7f, 66, 0);
            PlayParticleSyatem();
            AnimateRewardCount();
        }

        // Animate each medal, star, and find place holders 
        for (int i = 0; i < m_medalcount; i++)
        {
            // The wait grows by 0.2 s per medal: 0, 0.2, then 0.4 s before the first, second and
            // third medal, so they land at 0, 0.2 and 0.6 s.
            yield return new WaitForSeconds(delay);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_badgedrop);
            m_medalSprite[i].transform.DOScale(Vector3.one, 0.2f);
            m_medalCropedImage[i].DOFade(1, 0.2f);
            // Only the last medal's fade triggers the shine loop, so with zero medals no shine
            // ever starts.
            if (i == m_medalcount - 1)
            {
                m_medalSprite[i].DOFade(1, 0.2f).OnComplete(LastFadeCompleate);
            }
            else
            {
                m_medalSprite[i].DOFade(1, 0.2f);
            }

            delay += 0.2f;
            // After continue, the remaining medals still appear but no longer start their star
            // particles.
            if (!continueClicked)
            {
                m_medalStarsParticals[i].gameObject.SetActive(true);
                m_medalStarsParticals[i].Play();
            }




        }
        // Scheduled after the loop has yielded through every medal, so the continue button grows
        // only after the last medal begins to land.
        m_buttonContinue.DOScale(Vector3.one, .2f).SetDelay(0.4f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Starts a 4 s wait before the medal shine sweep, and is called again after each sweep, so the
    /// shine repeats while this component runs coroutines.
    /// </summary>
    private void LastFadeCompleate()
    {
        StartCoroutine(WaitForMedalAnim());

    }

    IEnumerator WaitForMedalAnim()
    {
        yield return new WaitForSeconds(4f);
        PlayMedalShineAnimation();
    }
    /// <summary>
    /// Sweeps a shine across each shown medal from x -120 to 150 over 1 s; the start delay rises by
    /// 1 each time, so the delays are 0.1, 1.1 and 2.1 s.
    /// </summary>
    private void PlayMedalShineAnimation()
    {
        float delay = .1f;

        if (m_medalShineImage != null)
        {
            for (int i = 0; i < m_medalcount; i++)
            {
                m_medalShineImage[i].DOKill(false);
                m_medalShineImage[i].localPosition = new Vector3(-120, 0, 0);
                m_medalShineImage[i].DOLocalMove(new Vector3(150, 0, 0), 1f, false).SetDelay(delay);
                delay++;
                if (i == m_medalcount - 1)
                {
                    // Reached on the last medal in the same pass that starts the sweeps, so the
                    // next 4 s wait counts from the start of the sweeps, not their end.
                    LastFadeCompleate();
                }
            }
        }
    }
    /// <summary>
    /// Star and score counters run together over 0.7 s; the score counter alone is used when the
    /// reward row is hidden.
    /// </summary>
    private void AnimateRewardCount()
    {
        DOVirtual.Float(0, m_starRewardCount, 0.7f, RewardTweenUpdate);
        AnimateScoreTweenCount();
    }
    void RewardTweenUpdate(float val)
    {
        // The tween value is truncated to an int and shown with group separators from the current
        // culture, e.g. 1234.9 becomes "1,234" in an English culture.
        int value = (int)val;
        m_rewardCount.text = "+" + value.ToString("n0");
    }
    void AnimateScoreTweenCount()
    {
        // The long score passes through a float tween, so very large scores are shown with float
        // precision while counting.
        DOVirtual.Float(0, m_score, 0.7f, ScoreTweenUpdate);
    }
    void ScoreTweenUpdate(float val)
    {
        int value = (int)val;
        m_scoreCount.text = value.ToString("n0");
    }

    /// <summary>
    /// Shows only the first m_medalcount of the three medal slots and sets them to scale 10 and
    /// alpha 0, ready to shrink and fade in.
    /// </summary>
    private void updateMedals()
    {
        for (int i = 0; i < 3; i++)
        {
            m_medalSprite[i].gameObject.SetActive(i < m_medalcount);
            m_medalSprite[i].color = new Color(1f, 1f, 1f, 0);
            m_medalSprite[i].transform.localScale = new Vector3(10f, 10f, 10f);
        }
    }

    private void ScaleItemsToZero()
    {
        for (int i = 0; i < m_medalSprite.Length; i++)
        {
            m_medalSprite[i].transform.localScale = Vector3.zero;
            m_medalCropedImage[i].color = new Color(1f, 1f, 1f, 0);
        }
        m_medalPanel.localScale = Vector3.zero;
        m_buttonContinue.localScale = Vector3.zero;
    }

    /// <summary>
    /// Shows the central star with its looping pulse and plays the level-up star burst; this runs
    /// only when the reward row is shown.
    /// </summary>
    private void PlayParticleSyatem()
    {
        m_mainStar.SetActive(true);
        StartMainStarAnimation();
        m_levelUpStarsEffect.gameObject.SetActive(true);
        m_levelUpStarsEffect.Play();
    }

    /// <summary>
    /// Kills existing scale tweens before starting, so restarting the pulse never runs two chains
    /// at once.
    /// </summary>
    private void StartMainStarAnimation()
    {
        m_mainStar.transform.DOKill(false);
        DecreaseMainStarSize();
    }

    /// <summary>
    /// Scales to 75 over 0.5 s, then hands over to the shrink step; together the two steps form an
    /// endless pulse.
    /// </summary>
    private void IncreaseMainStarSize()
    {
        m_mainStar.transform.DOScale(75, 0.5f).OnComplete(DecreaseMainStarSize);
    }

    /// <summary>
    /// Scales to 70 over 1 s, then grows again; the chain stops only through DOKill on the star's
    /// transform.
    /// </summary>
    private void DecreaseMainStarSize()
    {
        m_mainStar.transform.DOScale(70, 1.0f).OnComplete(IncreaseMainStarSize);
    }

    /// <summary>
    /// Turns off the main star, the level-up burst and the first three medal particle systems when
    /// continue is accepted.
    /// </summary>
    private void StopParticleSyatem()
    {

        m_mainStar.SetActive(false);
        m_levelUpStarsEffect.Stop();
        m_levelUpStarsEffect.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            m_medalStarsParticals[i].Stop();
            m_medalStarsParticals[i].gameObject.SetActive(false);
        }
    }

    #region Dialogue

    /// <summary>
    /// Resets the per-showing flags before InitializeScreen, so continue stays locked until the
    /// entry animation has completed.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        EnableHighScoreLoading(false);
        continueClicked = false;
        m_isSafeToClickContinue = false;
        RYAdsManager.SharedInstance().ResetPerDayLimits();
        RYAdsManager.SharedInstance().loadInterestitialAds();
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        // Completing the level resets that level's stored failed-attempt count to 0.
        RYUserConfigManager.SharedInstance().setBalancingFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, 0);
        RYRemyExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // Low-end devices get no rocket effect; others start the repeating burst coroutine.
        m_rocketEffect.gameObject.SetActive(true);
        if (RYUtilities.IS_LOW_END)
        {
            m_rocketEffect.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(StartRocketBlast());
        }

        // The leaderboard is requested only after the entry animation, and only for levels where
        // it is allowed.
        if (m_canShowLeaderBoard)
        {
            InitializeHighScore();
        }
        mPanelTint.DOFade(0.49803922f,0.2f);
        base.OnDialogueEntryAnimationCompleted();
        // Set last, after the base completion logic, so continue cannot be accepted during the
        // entry animation.
        m_isSafeToClickContinue = true;
    }


    public override void OnDialogueExitAnimationStarted()
    {
        mRecipeSpine.gameObject.SetActive(false);
        m_rocketEffect.gameObject.SetActive(false);
        base.OnDialogueExitAnimationStarted();
    }

    /// <summary>
    /// Destroys all leaderboard cells on exit, so each showing builds its board from scratch.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        m_rocketEffect.gameObject.SetActive(false);
        ClearAllFriendsCell();
        base.OnDialogueExitAnimationCompleted();
    }

    #endregion Dialogue

    /// <summary>
    /// Accepts at most one continue per showing, and none while a loading spinner runs. It stops
    /// effects, shows the event blocker, marks first clears for the map, then picks the next
    /// screen; sound effects are cleared whether or not the click was accepted.
    /// </summary>
    public void OnClickContinue()
    {
        if (!m_isLoadingEnabled && m_isSafeToClickContinue)
        {
            mRecipeSpine.gameObject.SetActive(false);
            m_rocketEffect.gameObject.SetActive(false);
            continueClicked = true;
            m_isSafeToClickContinue = false;
            m_rocketEffect.gameObject.SetActive(false);
            for (int i = 0; i < m_medalStarsParticals.Length; i++)
            {
                m_medalStarsParticals[i].gameObject.SetActive(false);
            }
            // The shared blocker is shown so that no other input reaches the UI during the
            // transition.
            mEventBlockerBg.gameObject.SetActive(true);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1, 1f);
            StopParticleSyatem();

            int actualLevelProgress;

            // Special-event levels carry the same 10000 offset that the title removes, so the
            // progress count is shifted to compare with CURRENT_LEVEL in one numbering.
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                actualLevelProgress = 10000 + RYUserConfigManager.SharedInstance().LevelProgress.Count;
            }
            else
            {
                actualLevelProgress = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            }

            // if that is the first time he has played the level, we will calculate the new level and do the animation on the map.
            if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == actualLevelProgress &&
                RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1)
            {
                // First clear of the frontier level: outside special events, the map is told to
                // animate the next level cell and a booster claim is flagged.
                if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    RYUserConfigManager.SharedInstance().setAnimateLevelCell(true);
                    RYRemyExtraDataHolderManager.SharedInstance().NEW_BOOSTER_CLAIM = true;
                }

                List<int> unlockedChef = RYChefDetailManager.SharedInstance().GetChefAvailableForPurchaseByLevel(actualLevelProgress);

                for (int i = 0; i < unlockedChef.Count; i++)
                {
                    RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(unlockedChef[i], false);
                    // Each chef unlocked at this progress is saved for display, and the preference
                    // keeps only the last id written.
                    PlayerPrefs.SetInt("chef_special_unlocked", unlockedChef[i]);
                }

                // A seasonal chef id other than -1 overwrites the same preference.
                int unlockedSeasonalChef = RYChefDetailManager.SharedInstance().GetSeasonalChefAvailableForPurchaseByLevel(actualLevelProgress);
                if (unlockedSeasonalChef != -1)
                {
                    PlayerPrefs.SetInt("chef_special_unlocked", unlockedSeasonalChef);
                }
            }
            else
            {
                // Replays and non-frontier levels turn off the level-cell animation, which
                // SetLevelMapData reads later.
                RYUserConfigManager.SharedInstance().setAnimateLevelCell(false);
            }

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1, 1f);

            // after the level completed pop up animation. we either open level complete pop up or newchefcreen or skillcreen or free stars purchase
            // screen based on the curret scenarios

            bool hasUserCompletedNextLevel = RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL + 1);
            // Read again here, after any changes during the popup, for the routing decision below.
            int replaycount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            int newchefID = -1;

            // A chef unlocked at this level is looked up only on a first clear whose next level
            // has not been played.
            if (!hasUserCompletedNextLevel && (replaycount == 1))
            {
                newchefID = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            }
            // Replays, already-passed next levels and chef id 202 go to the map or event screen
            // through the splash; the canvas is hidden and the scene reset after a 0.2 s tween
            // completes.
            if (hasUserCompletedNextLevel || (replaycount != 1) || (newchefID == 202))
            {
                RYGamePlayer.SharedInstance().SetShowLoadingPrecentage(false);
                RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
                transform.DOLocalMoveZ(transform.position.z, 0.2f).OnComplete(() =>
                {
                    mCanvasGroup.alpha = 0;
                    RYGameSceneManager.SharedInstance().ResetGameScene(false);
                    RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
                    transform.localScale = Vector3.zero;
                    StartCoroutine(SwitchToLevelMap());
                });
            }
            else if (newchefID != -1)
            {
                // A newly unlocked chef opens the new-chef screen directly with that chef id,
                // after the scene reset.
                RYGameSceneManager.SharedInstance().ResetGameScene(false);
                RYRemyExtraDataHolderManager.SharedInstance().CONTINUE_BUTTON_NOT_REQUIRED = false;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, newchefID);
                RYAnalyticsEventManager.SharedInstance().ChefUnlocked(newchefID, "normal");
            }
            else
            {
                // No chef unlock on a first clear: the scene is reset, then special events return
                // to their screen and everything else switches to the level map.
                RYGamePlayer.SharedInstance().SetShowLoadingPrecentage(false);
                RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
                RYGameSceneManager.SharedInstance().ResetGameScene(false);

                if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen, null);
                }
                else
                {
                    StartCoroutine(SwitchToLevelMap());
                }
            }
        }

        RYSoundManager.SharedInstance().CleareAllSFX();
    }

    /// <summary>
    /// True for levels divisible by 20, e.g. 40 is true and 41 false.
    /// </summary>
    private bool isNewWorldUnlockLevel()
    {
        bool isNewWorldLevel = false;

        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL % 20 == 0)
        {
            isNewWorldLevel = true;
        }

        return isNewWorldLevel;
    }

    /// <summary>
    /// Returns null unless the map should animate the level cell; then it passes "newWorldUnlock"
    /// on every 20th level and "Ads_Display" otherwise.
    /// </summary>
    private object SetLevelMapData()
    {
        object extraData = null;

        if (RYUserConfigManager.SharedInstance().animateLevelCell())
        {
            if (isNewWorldUnlockLevel())
            {
                Dictionary<string, object> mOtherData = new Dictionary<string, object>();
                mOtherData["newWorldUnlock"] = 1;
                extraData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, mOtherData);
            }
            else
            {
                Dictionary<string, object> mOtherData = new Dictionary<string, object>();
                mOtherData["Ads_Display"] = 1;
                extraData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, mOtherData);
            }
        }

        return extraData;
    }

    /// <summary>
    /// Waits a frame after the scene reset, then for the end of the next frame on the map path,
    /// before opening the map with the extra data built from the animate-cell flag.
    /// </summary>
    private IEnumerator SwitchToLevelMap()
    {
        yield return null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen, null);
        }
        else
        {
            yield return new WaitForEndOfFrame();
            object extraData = SetLevelMapData();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, extraData);
        }
        yield return null;
    }

    /// <summary>
    /// Shows the spinners and opens the Facebook login popup; OnPopUpClosed clears the loading
    /// state when that popup closes.
    /// </summary>
    public void OnClickFacebookLogin()
    {
        if (!m_isLoadingEnabled)
        {
            EnableLoading(true);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
        }
    }

    /// <summary>
    /// A login popup closed with "fbLoginClose" = 1 hides the login button and rebuilds the
    /// high-score area, which now takes the logged-in path; loading is cleared in every case.
    /// </summary>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);

        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> data = inData.mOtherData as Dictionary<string, object>;

            if (data.ContainsKey("fbLoginClose") && Convert.ToInt32(data["fbLoginClose"]) == 1)
            {
                m_loginButton.SetActive(false);
                InitializeHighScore();
            }
        }

        if (m_isLoadingEnabled)
        {
            EnableLoading(false);
        }
    }

    /// <summary>
    /// Keeps the invite spinners and the loading lock on until the invite callback returns, or
    /// until the no-network dialogue is shown.
    /// </summary>
    public void OnClickFBInviteButton()
    {
        if (!m_isLoadingEnabled)
        {
            EnableLoading(true);
            StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isNetworkAvailable) =>
            {
                if (isNetworkAvailable)
                {
                    RYFacebookManager.SharedInstance().InviteFriends((responce, invite_count) =>
                    {
                        EnableLoading(false);
                        if (responce)
                        {
                            RYAnalyticsEventManager.SharedInstance().FacebookInvite();
                        }
                    });
                }
                else
                {
                    EnableLoading(false);
                    displayNoNetworkDialogue();
                }
            }));
        }
    }

    /// <summary>
    /// Swaps the invite content for spinners on both invite buttons and sets the shared loading
    /// flag; the spin tweens are killed first so they never stack.
    /// </summary>
    private void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_loadingObjOuter.SetActive(enable);
        m_loadingObjInner.SetActive(enable);
        m_inviteContentOuter.SetActive(!enable);
        m_inviteContentInner.SetActive(!enable);
        m_loadingObjOuter.transform.DOKill(false);
        m_loadingObjInner.transform.DOKill(false);
        if (enable)
        {

            m_loadingObjOuter.transform.DORotate(new Vector3(0, 0, -360), 1.0f, RotateMode.Fast).SetRelative(true).SetLoops(-1);
            m_loadingObjInner.transform.DORotate(new Vector3(0, 0, -360), 1.0f, RotateMode.Fast).SetRelative(true).SetLoops(-1);
        }
    }

    /// <summary>
    /// Does nothing when either share object is missing; otherwise it sets the same loading flag as
    /// the invite spinners, so the two can clear each other's lock.
    /// </summary>
    private void EnableShareLoading(bool enable)
    {
        if (m_shareButtonContents != null && m_shareButtonLoading != null)
        {
            m_isLoadingEnabled = enable;
            m_shareButtonLoading.SetActive(enable);
            m_shareButtonContents.SetActive(!enable);
            m_shareButtonLoading.transform.DOKill(false);
            if (enable)
            {
                m_shareButtonLoading.transform.DORotate(new Vector3(0, 0, -360), 1.0f, RotateMode.Fast).SetRelative(true).SetLoops(-1);
            }
        }
    }

    /// <summary>
    /// The back button follows the same path and guards as continue.
    /// </summary>
    public override void OnBackButtonClick()
    {
        OnClickContinue();
    }

    /// <summary>
    /// Display No Network Dialogue
    /// </summary>
    private void displayNoNetworkDialogue()
    {
        Dictionary<string, object> otherData = new Dictionary<string, object>();
        otherData["alert_type"] = SimpleAlertTypes.eNoNetwork;
        otherData["title"] = "no_network_title";
        otherData["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(otherData);
    }

    #region TaskContext Spine & Recipe Spine
    /// <summary>
    /// Shows a goal-context animation for hidden-object goals, as a spine moving across the screen,
    /// or for cookie context goals, as a static spine. Low-end and small-resolution devices hide
    /// it.
    /// </summary>
    private void AssignGoalContextSpine()
    {
        mRecipeSpine.gameObject.SetActive(false);
        bool isHiddenObjectExists = false;
        bool isStartInventoryComplete = false;
        // Small resolution counts only on devices that are not low end; either condition hides the
        // spine and returns early.
        bool isDivider = (!RYUtilities.IS_LOW_END && RYUtilities.DEVICE_RESOLUTION == DeviceResolution.eSmallResolution) ? true : false;
        if (RYUtilities.IS_LOW_END || isDivider)
        {
            m_taskContextSpine.gameObject.SetActive(false);
            return;
        }

        string animationToPlay = null;
        List<GoalDetail> m_targetGoalDetail = RYGamePlayer.SharedInstance().TARGET_GOALS;
        if (m_targetGoalDetail != null)
        {
            // The first hidden-object goal decides the case; a cookie context goal is checked only
            // when no hidden-object goal exists.
            for (int i = 0; i < m_targetGoalDetail.Count; i++)
            {
                if (m_targetGoalDetail[i].GOAL_TYPE == GoalType.eHiddenObject)
                {
                    isHiddenObjectExists = true;
                    isStartInventoryComplete = false;
                    animationToPlay = "animation";
                    break;
                }
            }
        }

        bool customPositionBool = false;

        if (!isHiddenObjectExists && RYGridConfigManger.Instance().GetContextGoalType() == ContextGoalType.eCookies)
        {
            isHiddenObjectExists = true;
            isStartInventoryComplete = true;
            animationToPlay = "cookie_collected";
        }

        if (isHiddenObjectExists)
        {
            // Hidden-object case: starts at (-750, 560) and moves to x 1000 over 10 s; the
            // completion callback restarts the move after a pause, so it loops.
            if (!isStartInventoryComplete)
            {
                m_taskContextSpine.transform.DOKill(false);
                m_taskContextSpine.transform.localPosition = new Vector3(-750, 560, 0);
                m_taskContextSpine.transform.DOLocalMoveX(1000, 10).OnComplete(OnTaskContextMoveCompleted);
                m_taskContextSpine.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                if (customPositionBool)
                {
                    m_taskContextSpine.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                    m_taskContextSpine.transform.localPosition = new Vector3(-229, 561, 0);
                }
                else
                {
                    m_taskContextSpine.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    m_taskContextSpine.transform.localPosition = new Vector3(0, 561, 0);
                }
            }

            // The object is switched off and on again after its properties are assigned, which
            // runs its disable and enable handlers before the animation is chosen.
            m_taskContextSpine.gameObject.SetActive(true);
            m_taskContextSpine.AssignContextGoalUIProperties(isStartInventoryComplete, customPositionBool);
            m_taskContextSpine.gameObject.SetActive(false);
            m_taskContextSpine.gameObject.SetActive(true);
            UpdateRecipe(customPositionBool);

            if (animationToPlay != null)
            {
                m_taskContextSpine.PlayAnimation(animationToPlay);
            }
        }
        else
        {
            m_taskContextSpine.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each move completion starts the pause coroutine, which resets the position and starts the
    /// next move.
    /// </summary>
    private void OnTaskContextMoveCompleted()
    {
        StartCoroutine(StartTaskMoveWithDelay());
    }

    IEnumerator StartTaskMoveWithDelay()
    {
        yield return Almevia.RYConstants.kOnePointFiveSeconds;       
        m_taskContextSpine.transform.DOKill(false);
        m_taskContextSpine.transform.localPosition = new Vector3(-750, 560, 0);
        m_taskContextSpine.transform.DOLocalMoveX(1000, 10).OnComplete(OnTaskContextMoveCompleted);
        m_taskContextSpine.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Shows the recipe spine only when passed true and a new recipe id other than -1 exists; it
    /// then loads that recipe's type and skin and plays its looping idle animation.
    /// </summary>
    private void UpdateRecipe(bool vl)
    {
        if (vl == false)
        {
            mRecipeSpine.gameObject.SetActive(false);
            return;
        }
        if (RYGamePlayer.SharedInstance().NEW_RECIPE_ID != -1)
        {
            mRecipeSpine.gameObject.SetActive(true);
            RecipeType recipeType = (RecipeType)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(RYGamePlayer.SharedInstance().NEW_RECIPE_ID, RecipeParam.eRecipeType));
            string skinName = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(RYGamePlayer.SharedInstance().NEW_RECIPE_ID, RecipeParam.eRecipeSkinName).ToString();
            mRecipeSpine.AssignRecipeProperties(recipeType, RYGamePlayer.SharedInstance().NEW_RECIPE_ID);
            mRecipeSpine.ChangeRecipeSkin(skinName);
            mRecipeSpine.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeIdle, true);
            return;
        }
        mRecipeSpine.gameObject.SetActive(false);
    }
    #endregion TaskContext & RecipeSpine
    /// <summary>
    /// Runs on each activation of this popup's object, before the dialogue callbacks, and hides the
    /// social block.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("lumo--RYUIScreenLevelCompleted--OnEnable游戏完成");
        OnChinesization();
    }
    /// <summary>
    /// Looks up the child named "SocialObj" on every call and both deactivates it and scales it to
    /// zero, so later SetActive calls on it still leave it invisible.
    /// </summary>
    private void OnChinesization()
    {
        transform.Find("SocialObj").gameObject.SetActive(false);
        transform.Find("SocialObj").localScale = Vector3.zero;
    }
}
