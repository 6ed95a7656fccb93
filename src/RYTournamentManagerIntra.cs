using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using UnityEngine;
using ZaldaLia.ClanSystem;

/// <summary>
/// The tournament inside the player's crew (a badge goal the members reach together), kept over
/// ZaldaLia's ClanManager the way RYTournmentManager keeps the tournament between crews: the
/// crew's intra tournament found among the crew's tournaments (created on the server when the
/// configuration has one running and the crew has none), its details and the members'
/// leaderboard. RYUtilityManagerController calls UpdateTournamentTimer every frame: once a
/// second the remaining time goes out as the timer text (empty once finished), and the info is
/// fetched again every minute, or at once after ForceCheckEnable.
/// </summary>
public class RYTournamentManagerIntra
{
    private const float kRefreshSeconds = 60f;
    private static RYTournamentManagerIntra mGlobalRef;
    private bool mFetching;
    private bool mForceCheck = true;
    private float mNextRefresh;
    private float mNextSecond;

    public static RYTournamentManagerIntra SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYTournamentManagerIntra();
        }
        return mGlobalRef;
    }

    public IntraTournamentInfo CURRENT_INTRA_TOURNAMENT_INFO { get; private set; }
    public bool IS_TOURNAMENT_INFO_DOWNLOADED { get; private set; }
    /// <summary>Set while one of the intra tournament screens is open.</summary>
    public bool IS_IN_TOURNAMENT_SCREEN { get; set; }

    /// <summary>The tournament's time is over (by its template's start and duration).</summary>
    public bool IS_TOURNAMENT_FINISHED
    {
        get
        {
            IntraTournamentInfo info = CURRENT_INTRA_TOURNAMENT_INFO;
            return info != null && (info.SERVER_TOURNAMENT_DETAILS.Expired || RemainingTime(info).TotalSeconds <= 0);
        }
    }

    /// <summary>The badges the player has added to the crew's score.</summary>
    public long SELF_TOTAL_BADGES
    {
        get
        {
            GeneralLeaderboard entry = CURRENT_INTRA_TOURNAMENT_INFO == null ? null : CURRENT_INTRA_TOURNAMENT_INFO.PLAYER_INFO.Find(e => e.ID == ClanManager.Instance.PlayerID);
            return entry == null ? 0 : entry.Score;
        }
    }

    static TimeSpan RemainingTime(IntraTournamentInfo inInfo)
    {
        return RYTournmentManager.Instance.GetRemainingTime(inInfo.SERVER_TOURNAMENT_DETAILS.TournamentTemplateID);
    }

    static bool IsActive
    {
        get { return ClanManager.Instance.IsMemberOfClan && RYConfigManager.SharedInstance().IsTournamentEnabled(); }
    }

    #region FETCH
    /// <summary>The next timer tick fetches the tournament again.</summary>
    public void ForceCheckEnable()
    {
        mForceCheck = true;
    }

    /// <summary>Fetches the crew's intra tournament, its details and leaderboard.</summary>
    public void UpdateCurrentTournamentInfo()
    {
        if (mFetching || !IsActive)
            return;
        mFetching = true;
        mForceCheck = false;
        mNextRefresh = Time.time + kRefreshSeconds;
        ClanManager.Instance.GetTournamentIDs((status, ids) =>
        {
            RYTournamentConfig config = RYConfigManager.SharedInstance().TournamentsConfig;
            TournamentBasicDetails current = null;
            RYTournament currentTemplate = null;
            if (status == RequestStatus.eSuccess && ids != null && ids.TournamentsBasicDetails != null && config != null)
            {
                foreach (TournamentBasicDetails tournament in ids.TournamentsBasicDetails)
                {
                    RYTournament template = config.GetTournamentBy(tournament.TemplateID);
                    if (template != null && template.TournamentType == TournamentType.eIntraClan && (currentTemplate == null || template.StartTimeStamp > currentTemplate.StartTimeStamp))
                    {
                        current = tournament;
                        currentTemplate = template;
                    }
                }
            }
            if (current == null)
            {
                if (status == RequestStatus.eSuccess)
                    CreateRunningTournament(config);
                mFetching = false;
                return;
            }
            FetchDetails(current.TournamentID);
        });
    }

    void FetchDetails(string inTournamentId)
    {
        ClanManager.Instance.GetTournamentDetails(inTournamentId, (status, details) =>
        {
            if (status != RequestStatus.eSuccess || details == null || details.TournamentDetail == null)
            {
                mFetching = false;
                return;
            }
            ClanManager.Instance.GetTournamentLeaderboard(ClanManager.Instance.ClanID, inTournamentId, TournamentType.eIntraClan, LeaderBoardType.eIntraClanLeaderBoard, (boardStatus, board) =>
            {
                IntraTournamentInfo info = new IntraTournamentInfo();
                info.SERVER_TOURNAMENT_DETAILS = details.TournamentDetail;
                info.PLAYER_INFO = boardStatus == RequestStatus.eSuccess && board != null && board.Leaderboard != null ? board.Leaderboard.ToList() : new List<GeneralLeaderboard>();
                CURRENT_INTRA_TOURNAMENT_INFO = info;
                IS_TOURNAMENT_INFO_DOWNLOADED = true;
                mFetching = false;
                GameEventManager.Instance.OnIntraTournamentInfoUpdate();
            });
        });
    }

    /// <summary>The crew has no intra tournament while the configuration runs one: it is created on the server.</summary>
    void CreateRunningTournament(RYTournamentConfig inConfig)
    {
        if (inConfig == null || !PlayerPrefs.HasKey("current_time_new") || ClanManager.Instance.CurrentClan == null)
            return;
        DateTime now = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
        RYTournament template = inConfig.GetActiveTournament(now, TournamentType.eIntraClan);
        if (template == null)
            return;
        ClanManager.Instance.CreateTournament(null, null, template.TemplateId, TournamentType.eIntraClan, ClanManager.Instance.CurrentClan.Score,
            !template.LeaderBoardBased ? template.Target : long.MaxValue, template.Duration, template.StartTimeStamp, null, 1, 30000, template.ParticipantsCount,
            (status, response) =>
            {
                if (status == RequestStatus.eSuccess && response != null && response.Status == ServerStatusCode.eOk)
                    mForceCheck = true;
            });
    }
    #endregion

    #region TIMER
    public void UpdateTournamentTimer()
    {
        if (!IsActive)
            return;
        if (mForceCheck || Time.time >= mNextRefresh)
            UpdateCurrentTournamentInfo();
        if (Time.time < mNextSecond || CURRENT_INTRA_TOURNAMENT_INFO == null)
            return;
        mNextSecond = Time.time + 1f;
        TimeSpan remaining = RemainingTime(CURRENT_INTRA_TOURNAMENT_INFO);
        GameEventManager.Instance.OnIntraTournamentTimerUpdate(remaining.TotalSeconds > 0 && !CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Expired ? RYUtilities.timeDisplay(remaining) : string.Empty);
    }

    /// <summary>The tournament is over for the player (e.g. the player left the crew).</summary>
    public void TriggerTimerCompletedEvent()
    {
        CURRENT_INTRA_TOURNAMENT_INFO = null;
        IS_TOURNAMENT_INFO_DOWNLOADED = false;
        GameEventManager.Instance.OnIntraTournamentTimerUpdate(string.Empty);
    }
    #endregion

    #region SCORE_AND_REWARD
    /// <summary>Adds badges the player won on a level to the crew's score.</summary>
    public void UpdateScore(int inBadges)
    {
        IntraTournamentInfo info = CURRENT_INTRA_TOURNAMENT_INFO;
        if (info == null || !IsActive || IS_TOURNAMENT_FINISHED)
            return;
        RYdeltaDNAManager.SharedInstance().IntraTournamentUpdateScore(inBadges);
        RYRemyExtraDataHolderManager.SharedInstance().TOURNAMENT_INTRA_BADGE_COLLECTED = true;
        ClanManager.Instance.UpdateClanTournamentScore(null, TournamentType.eIntraClan, (status, response) =>
        {
            if (status == RequestStatus.eSuccess)
                mForceCheck = true;
        }, inBadges, info.SERVER_TOURNAMENT_DETAILS.TournamentID);
    }

    /// <summary>The reward of a tournament can be claimed once its time is over, until the server expires it.</summary>
    public bool CanClaimReward(int inTemplateId)
    {
        IntraTournamentInfo info = CURRENT_INTRA_TOURNAMENT_INFO;
        return info != null && info.SERVER_TOURNAMENT_DETAILS.TournamentTemplateID == inTemplateId
            && !info.SERVER_TOURNAMENT_DETAILS.Expired && RemainingTime(info).TotalSeconds <= 0;
    }

    public void ClaimReward(Action<RequestStatus, ServerBasicData> inCallback)
    {
        IntraTournamentInfo info = CURRENT_INTRA_TOURNAMENT_INFO;
        if (info == null)
        {
            if (inCallback != null) inCallback(RequestStatus.eFailed, null);
            return;
        }
        ClanManager.Instance.ClaimTournamentReward(null, TournamentType.eIntraClan, (status, response) =>
        {
            if (status == RequestStatus.eSuccess)
                mForceCheck = true;
            if (inCallback != null)
                inCallback(status, response);
        }, info.SERVER_TOURNAMENT_DETAILS.TournamentID);
    }

    /// <summary>The entries by score, then level, both highest first.</summary>
    public List<GeneralLeaderboard> GetSortedIntraCrewLeaderboard(List<GeneralLeaderboard> inEntries)
    {
        if (inEntries == null)
            return new List<GeneralLeaderboard>();
        return inEntries.Where(e => e != null).OrderByDescending(e => e.Score).ThenByDescending(e => e.Level).ToList();
    }

    /// <summary>The 1-based rank of a player in a sorted list, equal scores sharing a rank; 0 when absent.</summary>
    public int GetRankById(string inId, List<GeneralLeaderboard> inSorted)
    {
        GeneralLeaderboard entry = inSorted.Find(e => e.ID == inId);
        return entry == null ? 0 : inSorted.FindIndex(e => e.Score == entry.Score) + 1;
    }
    #endregion
}
