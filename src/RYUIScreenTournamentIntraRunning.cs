/*
 * Shows the running intra-crew tournament: the crew's progress toward its badge target and a
 * ranked list of crew members. On entry it asks the tournament manager to refresh, sets the crew
 * icon, builds member rows from the server leaderboard merged with the local member list, and
 * starts the star effects. While enabled, it listens for timer updates, which can close the screen
 * once the tournament finishes, and for info updates, which refresh the crew score and progress
 * bar. The network listener is added on entry and removed in OnDisable. The manager's
 * IS_IN_TOURNAMENT_SCREEN flag stays true from entry until the exit animation completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using ZaldaLia.ClanSystem;
using System.Linq;

public class RYUIScreenTournamentIntraRunning : RYUserInterface
{
    /// <summary>
    /// Orders entries by Score descending, then by Level descending as a tie-break; entries equal
    /// on both compare as 0, and List.Sort is not stable, so their relative order is unspecified.
    /// E.g. scores 50 and 30 put 50 first; two entries at 40 with levels 12 and 9 put level 12
    /// first.
    /// </summary>
    private class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
    {
        public int Compare(GeneralLeaderboard g1, GeneralLeaderboard g2)
        {
            if (g1.Score < g2.Score)
            {
                return 1;
            }
            if (g1.Score > g2.Score)
            {
                return -1;
            }
            if (g1.Level < g2.Level)
            {
                return 1;
            }
            if (g1.Level > g2.Level)
            {
                return -1;
            }
            return 0;
        }
    }

    [SerializeField] private TextMeshProUGUI m_titleText = null;
    [SerializeField] private TextMeshProUGUI m_titleText1 = null;
    [SerializeField] private Text m_crewName = null;
    [SerializeField] private TextMeshProUGUI m_crewScore = null;
    [SerializeField] private TextMeshProUGUI m_descText = null;
    [SerializeField] private TextMeshProUGUI m_timerText = null;
    [SerializeField] private RYIconPreafbCell m_crewIcon = null;
    [SerializeField] private RYUIScreenTournamentPlayerPreafb m_playerPrefab = null;
    [SerializeField] private GameObject m_nonParticpantspanel = null;
    [SerializeField] private TextMeshProUGUI m_nonParticipantsText = null;
    [SerializeField] private Transform m_scrollParent = null;
    [SerializeField] private Transform m_progressBarChildImage = null;
    [SerializeField] private List<Sprite> m_badgeSprites = new List<Sprite>();

    [SerializeField] private RYSpineParticleSystem m_particleSystemSpine = null;
    [SerializeField] private RYSpineParticleSystem m_particleSystemSpineOne = null;
    [SerializeField] private GameObject mNoNetworkPanel;
    [SerializeField] private TextMeshProUGUI mNoNetworkText;
    [SerializeField] private ChefCrewIcon[] mChefCrewIconSet = null;
    [SerializeField] private Image mCurrentIconInner;
    [SerializeField] private Image mCurrentIconBase;


    /// <summary>
    /// Set by InitializeIntraTournamentRunning when the local player's row has a score above zero.
    /// </summary>
    private bool m_isParticipent = false;
    /// <summary>
    /// Guards EventSetTimerText so the initial empty-string call on entry does not close the
    /// screen; it is set true right after that call.
    /// </summary>
    private bool m_canCloseUI = false;


    private void OnEnable()
    {   
        GameEventManager.Instance.IntraTournamentTimerUpdate -= EventSetTimerText;
        GameEventManager.Instance.IntraTournamentTimerUpdate += EventSetTimerText;

        GameEventManager.Instance.IntraTournamentInfoUpdate -= UpdateTotalScore;
        GameEventManager.Instance.IntraTournamentInfoUpdate += UpdateTotalScore;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.IntraTournamentTimerUpdate -= EventSetTimerText;
        GameEventManager.Instance.IntraTournamentInfoUpdate -= UpdateTotalScore;
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Removing before adding keeps a single subscription if the entry animation starts more
        // than once.
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        RYServerInterface.SharedInstance().OnNetworkNotifier += NetworkConnectionStatus;
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = true;
        RYTournamentManagerIntra.SharedInstance().ForceCheckEnable();
        RYTournamentManagerIntra.SharedInstance().UpdateCurrentTournamentInfo();
        SetIcon();
        mNoNetworkText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
        m_nonParticipantsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_non_participants");

        // The empty value makes EventSetTimerText show the "finished" text; with m_canCloseUI
        // false at this point, that call never triggers OnBackButtonClick, which later empty timer
        // events can.
        m_canCloseUI = false;
        EventSetTimerText (string.Empty);
        m_canCloseUI = true;

        InitializeIntraTournamentRunning ();
        
        ShowStarEffect ();
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Uses the first icon set whose m_iconId equals the current crew's IconId; with no crew or no
    /// match, both images keep their previous sprites.
    /// </summary>
    void SetIcon()
    {
        for(int i = 0; i < mChefCrewIconSet.Length; i++)
        { 
            if(ClanManager.Instance.CurrentClan != null && ClanManager.Instance.CurrentClan.IconId == mChefCrewIconSet[i].m_iconId)
            {
                mCurrentIconBase.sprite = mChefCrewIconSet[i].m_iconImageBase;
                mCurrentIconInner.sprite = mChefCrewIconSet[i].m_iconImageInner;
                break;
            }
        }
    }

    /// <summary>
    /// Turning each object off and back on runs its components' OnDisable and OnEnable again before
    /// the properties are reassigned and "star_02" is played looping.
    /// </summary>
    void ShowStarEffect ()
	{
        m_particleSystemSpine.gameObject.SetActive (false);
        m_particleSystemSpine.gameObject.SetActive (true);
        m_particleSystemSpine.AssignParticleSystemProperties ();
        m_particleSystemSpine.PlaySpineAnimation ("star_02", true);

        m_particleSystemSpineOne.gameObject.SetActive (false);
        m_particleSystemSpineOne.gameObject.SetActive (true);
        m_particleSystemSpineOne.AssignParticleSystemProperties ();
        m_particleSystemSpineOne.PlaySpineAnimation ("star_02", true);
	}

    public override void OnDialogueExitAnimationCompleted ()
    {
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = false;
		base.OnDialogueExitAnimationCompleted ();
	}

	public void OnClickBackButton()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        OnBackButtonClick();
    }

    /// <summary>
    /// Merges the server leaderboard with the local crew: entries whose IDs are not in the member
    /// list are dropped, each member lacking an entry gets one built from local member data, and
    /// the result is sorted. E.g. server entries A(30) and X(10) with members A and B: X is
    /// removed, B is added, and the sorter sets the final order. A null leaderboard yields only the
    /// local members, and with no crew or member list the copy is only sorted.
    /// </summary>
    private List<GeneralLeaderboard> GetIntraCrewLeaderboard(List<GeneralLeaderboard> leaderboard)
    {
        ClanInfoAdvanced myClan = ClanManager.Instance.CurrentClan;
        List<GeneralLeaderboard> leaderboardToDisplay = new List<GeneralLeaderboard>();
        // Copies into a new list so the removals below never change the caller's list.
        if(leaderboard != null)
        {
            for (int i = 0; i < leaderboard.Count; i++)
            {
                leaderboardToDisplay.Add(leaderboard[i]);
            }
        }

        if (myClan != null && myClan.MemberList != null)
        {
            List<MemberInfo> memberList = myClan.MemberList.ToList();

            // Walks backwards so RemoveAt(i) only shifts entries already checked.
            for (int i = leaderboardToDisplay.Count - 1; i >= 0; i--)
            {
                MemberInfo localEntry = memberList.Find(mem => mem.ID == leaderboardToDisplay[i].ID);
                if (localEntry == null)
                {
                    leaderboardToDisplay.RemoveAt(i);
                }
            }

            for (int i = 0; i < memberList.Count; i++)
            {
                string memId = memberList[i].ID;
                GeneralLeaderboard matchingEntry = leaderboardToDisplay.Find(entry => entry.ID == memId);
                if (matchingEntry == null)
                {
                    GeneralLeaderboard leaderboardEntry = new GeneralLeaderboard(memId, memberList[i].Name, ClanManager.Instance.ClanID, myClan.IconId, 0, (int)memberList [i].Score, false);
                    leaderboardToDisplay.Add(leaderboardEntry);
                }
            }
        }

        leaderboardToDisplay.Sort(new GeneralLeaderboardSorter());

        return leaderboardToDisplay;
    }

    public void InitializeIntraTournamentRunning()
    {
        m_isParticipent = false;

        IntraTournamentInfo tourInfo = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO;

        // Clears rows from a previous build while keeping the template m_playerPrefab so it can be
        // cloned below. Unity's Destroy takes effect at frame end, so the child enumeration is not
        // disturbed.
        foreach (Transform child in m_scrollParent)
        {
            RYUIScreenTournamentPlayerPreafb oldRow = child.GetComponent<RYUIScreenTournamentPlayerPreafb>();
            if (oldRow != null && oldRow != m_playerPrefab)
            {
                Destroy(child.gameObject);
            }
        }

        List<GeneralLeaderboard> leaderboardToDisplay = GetIntraCrewLeaderboard(tourInfo.PLAYER_INFO);

        int leaderboardCount = leaderboardToDisplay.Count;

        for (int i = 0; i < leaderboardCount; ++i)
        {
            RYUIScreenTournamentPlayerPreafb tempPlayerPreafb;
            // Rows for IDs that ClanManager cannot resolve to a member are skipped, but the rank
            // number still comes from the sorted index.
            if (ClanManager.Instance.GetMemberInfoById(leaderboardToDisplay[i].ID) == null)
            {
                continue;
            }
            Sprite badgeSprite = null;
            // The first three positions get m_badgeSprites[0..2]; every later row uses the list's
            // last sprite, e.g. position 5 gets the last one.
            if (i < 3)
            {
                badgeSprite = m_badgeSprites[i];
            }
            else
            {
                badgeSprite = m_badgeSprites[m_badgeSprites.Count - 1];
            }

            tempPlayerPreafb = Instantiate(m_playerPrefab, m_scrollParent);
            tempPlayerPreafb.name = string.Format("playerPrefab{0}", i + 1);
            tempPlayerPreafb.InitializeMember(leaderboardToDisplay[i].ID, leaderboardToDisplay[i].Name, leaderboardToDisplay[i].Score, i + 1, badgeSprite);
            tempPlayerPreafb.gameObject.SetActive(true);

            if (ClanManager.Instance.PlayerID == leaderboardToDisplay[i].ID && leaderboardToDisplay[i].Score > 0)
            {
                m_isParticipent = true;
            }
        }

        long totalScore = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO != null ? 
            RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Score : 0;
        long targetScore = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO != null ? 
            RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target : 0;
        // Multiplying by 1f forces float division; with pure long division, 30/120 would give 0
        // instead of 0.25, which becomes the bar's x scale.
        float progress = totalScore / (targetScore * 1f);
        m_progressBarChildImage.localScale = new Vector3(progress, 1f, 1f);

        m_crewName.text = ClanManager.Instance.ClanName;
        m_crewScore.text = totalScore.ToString() + "/" + targetScore.ToString();
        // Reaching or passing the target replaces both the description and the "score/target"
        // text.
        if (totalScore >= targetScore)
        {
            UpdateTextOnAchievingTarget(targetScore);
        }
        else
        {
            m_descText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_condition_text"), targetScore);
        }
    }

    /// <summary>
    /// Runs on IntraTournamentInfoUpdate and repeats only the score part of
    /// InitializeIntraTournamentRunning; the description changes only once the target is reached
    /// and otherwise keeps its current text.
    /// </summary>
    private void UpdateTotalScore()
    {
        IntraTournamentInfo tourInfo = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO;
        long totalScore = tourInfo.SERVER_TOURNAMENT_DETAILS.Score;
        long targetScore = tourInfo.SERVER_TOURNAMENT_DETAILS.Target;
        float progress = totalScore / (targetScore * 1f);
        m_progressBarChildImage.localScale = new Vector3(progress, 1f, 1f);
        m_crewName.text = ClanManager.Instance.ClanName;
        m_crewScore.text = totalScore.ToString() + "/" + targetScore.ToString();
        if (totalScore >= targetScore)
        {
            UpdateTextOnAchievingTarget(targetScore);
        }
    }

    /// <summary>
    /// Overwrites the "total/target" text set just before with the localized all-collected string,
    /// formatted with the target.
    /// </summary>
    private void UpdateTextOnAchievingTarget(long targetBades)
    {
        m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_collect_rewards_later");
        m_crewScore.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_all_badges_collected"), targetBades);
    }

    private void EventSetTimerText(string value)
    {
        if(string.IsNullOrEmpty(value))
        {
            m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
            // Closing needs both the entry setup to be finished and the manager to report the
            // tournament finished.
            if(m_canCloseUI && RYTournamentManagerIntra.SharedInstance().IS_TOURNAMENT_FINISHED)
            {
                OnBackButtonClick();
            }
        }
        else
        {
            m_timerText.text = value;
        }
    }

    /// <summary>
    /// Only shows or hides the no-network panel; the rest of the screen stays active.
    /// </summary>
    void NetworkConnectionStatus(bool isOnline)
    {
        mNoNetworkPanel.SetActive(!isOnline);
    }
}
