/*
 * Keeps a local cache of the player's individual tournaments and their leaderboards, and answers
 * score, reward and remaining-time queries from that cache. A refresh starts in
 * FetchUpdatedTournamentDetails, which queues the locally stored tournament id, creates server
 * tournaments for other active templates, and prunes the cache. Update then works through the
 * queue one request per pass, storing details and then the leaderboard for each id. Processing and
 * Ready are shared flags: Processing is set when a refresh starts, and both change only when the
 * queue empties. ClaimReward waits on them before calling the server.
 */
using Newtonsoft.Json;
using ZaldaLia.ClanSystem;
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using UnityEngine;

public class RYIndividualTournamentManager : MonoBehaviour
{
    /// <summary>
    /// Cache of server tournament details, each paired with its leaderboard once fetched;
    /// CurrentIndividualCrewTournament filters and re-sorts this list in place.
    /// </summary>
    private List<IndividualTournamentLocalInfo> mCurrentTournments = new List<IndividualTournamentLocalInfo>();
    private bool mIsOnlyForInterTournaments = true;
    /// <summary>
    /// Set when the queue below holds work; Update keeps draining the queue while this is true.
    /// </summary>
    private bool mProcessPendingRequest;
    /// <summary>
    /// True while one queued request or its leaderboard fetch is in flight, so Update starts at
    /// most one request at a time.
    /// </summary>
    private bool mIsProcessingPendingRequest;
    private bool mUpdatingTournmentDetails;
    /// <summary>
    /// Queue of tournament ids still waiting for detail fetches; Update always takes the head
    /// entry.
    /// </summary>
    private List<string> mTournmentIdToProcess = new List<string>();
    private float mUpdateInterval = 2f;
    /// <summary>
    /// Created lazily on first use by CurrentIndividualCrewTournament.
    /// </summary>
    private TournamentLocalInfoSorter mSorter;

    private void Awake()
	{
    }

    private static RYIndividualTournamentManager mManger;
    /// <summary>
    /// Lazily creates the manager as a child GameObject under the utility controller's root, so the
    /// component lives in the scene and can run Update and coroutines; nested classes also reach
    /// shared state through it.
    /// </summary>
    public static RYIndividualTournamentManager Instance
    {
        get
        {
            if (mManger == null)
            {
                var rootObj = RYUtilityManagerController.GetController();
                var childObj = new GameObject("RYIndividualTournamentManager");
                childObj.transform.SetParent(rootObj.transform);
                mManger = childObj.AddComponent<RYIndividualTournamentManager>();
            }

            return mManger;
        }
    }

    //get current event leaderboard for this user.
    public List<GeneralLeaderboard> GetCurrentCrewLeaderBoard(string inTournamentId)
    {
        ReadOnlyCollection<GeneralLeaderboard> leaderBoard = null;
        var curTour = mCurrentTournments.Find(tur => tur.mTournamentDetails.TournamentDetail.TournamentID == inTournamentId);
        if(curTour != null && curTour.mIndividualTournamentLeaderBoard != null)
        {
            leaderBoard = curTour.mIndividualTournamentLeaderBoard.Leaderboard;
        }
        if(mLeaderboardSorter == null)
        {
            mLeaderboardSorter = new GeneralLeaderboardSorter();
        }
        if(leaderBoard != null)
        {
            var lboard = leaderBoard.ToList<GeneralLeaderboard>();
            lboard.Sort(mLeaderboardSorter);
            leaderBoard = lboard.AsReadOnly();
        }

        return leaderBoard == null ? null : leaderBoard.ToList<GeneralLeaderboard>();
    }
    /// <summary>
    /// Returns the current player's score from the sorted leaderboard, matched by UID, or 0 when
    /// the tournament, board or player entry is missing.
    /// </summary>
    public long GetTournamentScore(string inTournamentId)
    {
        long score = 0L;
        var board = GetCurrentCrewLeaderBoard(inTournamentId);
        if (board != null)
        {
            var gleaderboard = board.Find(u => u.ID == GetUID());
            if(gleaderboard != null)
            {
                score = gleaderboard.Score;
            }
        }
        return score;
    }
    /// <summary>
    /// Like GetTournamentScore, but returns the whole entry, or null; null rows in the board are
    /// skipped.
    /// </summary>
    public GeneralLeaderboard CurrentPlayerEntryInLeaderboard(string inTournamentId)
    {
        GeneralLeaderboard player = null;
        var board = GetCurrentCrewLeaderBoard(inTournamentId);
        if (board != null)
        {
            player = board.Find(l => l != null && l.ID == GetUID());
        }
        return player;
    }

    /// <summary>
    /// Reads the score from the tournament chosen by CurrentIndividualCrewTournament, so calling it
    /// also filters and re-sorts the cache and writes the "indi_trn" flag.
    /// </summary>
    public long GetCurrentScore()
    {
        long score = 0L;
        var currentTournament = CurrentIndividualCrewTournament;
        if (currentTournament == null || currentTournament.TournamentDetail == null)
        {
            return score;
        }
		var player = CurrentPlayerEntryInLeaderboard(currentTournament.TournamentDetail.TournamentID);
        if(player != null)
        {
            score = player.Score;
        }
        return score;
    }

    /// <summary>
    /// Starts a refresh only when tournaments are enabled and volatile user data exists. It returns
    /// false just when a refresh is already running. When tournaments are disabled or user data is
    /// missing it returns true without starting anything, so Ready is left as it was.
    /// </summary>
    public bool FetchUpdatedTournamentDetails()
    {
        var updatePossible = true;

        if (RYConfigManager.SharedInstance().IsTournamentEnabled() && RYGamePlayer.SharedInstance().VolatileUserData != null)
        {
            if (!mProcessing)
            {
                // Processing is raised and Ready lowered before the work starts; if the internal
                // update queues no ids, both are settled again within this call.
                mProcessing = true;
                mIsReady = false;
                UpdateTournmentDetailsInternal();
               
            }
            else
            {
                updatePossible = false;
            }
        }
        return updatePossible;
    }

	/// <summary>
	/// Waits for any running refresh to end, polling every tenth of a second, and triggers a new
	/// refresh only if the previous one completed. It then waits for Ready before claiming, so the
	/// claim uses fresh cache state. If Ready was never set, the second loop keeps waiting.
	/// </summary>
	private IEnumerator ClaimRewardAPI(Action<RequestStatus, ServerBasicData> inCallback, string inTournamentID)
	{
		while (RYIndividualTournamentManager.Instance.Processing)
		{
			yield return Almevia.RYConstants.kPointOneSeconds;
		}

		if (RYIndividualTournamentManager.Instance.Ready)
		{
			RYIndividualTournamentManager.Instance.FetchUpdatedTournamentDetails();
		}

		while (!RYIndividualTournamentManager.Instance.Ready)
		{
			yield return Almevia.RYConstants.kPointOneSeconds;
		}

		ZaldaLia.ClanSystem.ClanManager.Instance.ClaimTournamentReward(GetUID(), TournamentType.eIndividual,
			(status, data) =>
			{
                // A successful claim zeroes the stored remaining time; the caller's callback runs
                // whatever the outcome.
                if(status == RequestStatus.eSuccess && data.Status == ServerStatusCode.eOk)
                {
                    mRemainingTime = 0f;
                }
				if (inCallback != null)
				{
					inCallback(status, data);
				}
			}, inTournamentID);
	}

    /// <summary>
    /// Runs the claim as a coroutine on this component. When tournaments are disabled the callback
    /// is invoked at once with success and null data, so callers must handle a null payload.
    /// </summary>
    public void ClaimReward(Action<RequestStatus, ServerBasicData> inCallback, string inTournamentID)
    {
        if (RYConfigManager.SharedInstance().IsTournamentEnabled())
        {
            StartCoroutine(ClaimRewardAPI(inCallback, inTournamentID));
        }
        else if (inCallback != null)
        {
            inCallback(RequestStatus.eSuccess, null);
        }
    }

    /// <summary>
    /// Sends inScore to every cached tournament whose configured goal type matches inGoalType. If a
    /// cached entry has no config for its template, it gets no update. Server responses are
    /// ignored, so a failed send is not retried here.
    /// </summary>
    public void UpdateScore(long inScore, TournamentGoalType inGoalType)
    {
        if (RYConfigManager.SharedInstance().IsTournamentEnabled())
        {
            if (mCurrentTournments != null)
            {
                for (int ii = 0; ii < mCurrentTournments.Count; ++ii)
                {
                    if (mCurrentTournments[ii].mTournamentDetails != null)
                    {
                        var gTournamentInfo = Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments,
                            t => t.TemplateId == mCurrentTournments[ii].mTournamentDetails.TournamentDetail.TournamentTemplateID);

                        if(gTournamentInfo != null && (gTournamentInfo.GoalType == inGoalType))
                        {
                            var userName = RYUserConfigManager.SharedInstance().GetUsernameInCrew();
                            if (string.IsNullOrEmpty(userName))
                            {
                                // Unity's integer Random.Range excludes the upper bound, so the
                                // fallback name runs from "Chef 1" to "Chef 99".
                                var randomNumber = UnityEngine.Random.Range(1, 100);
                                userName = "Chef " + randomNumber;
                            }

                            // update the username in server with crew score.
                            RYGamePlayer.SharedInstance().UpdateVolatileUserName(userName);

                            // The callback ignores the result, so the local cache and leaderboard
                            // are not changed by this call.
                            ZaldaLia.ClanSystem.ClanManager.Instance.UpdateClanTournamentScore(GetUID(), TournamentType.eIndividual,
                                (status, r) =>
                                {
                                }, inScore, mCurrentTournments[ii].mTournamentDetails.TournamentDetail.TournamentID, userName);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the player's reward for a template is claimed. It returns the entry's
    /// RewardClaimed flag only when the template is configured and cached with a leaderboard that
    /// contains the player. Every other case, including a missing player row, counts as claimed,
    /// which pushes such tournaments to the back in TournamentLocalInfoSorter.
    /// </summary>
    public bool IsRewardClaimed(int inTemplateId)
    {
        var claimRewarded = false;
        var tournament = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(inTemplateId);
        if (mCurrentTournments != null && tournament != null)
        {
            var tourObj = mCurrentTournments.Find(unit => unit != null && object.Equals(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID, inTemplateId));
            if(tourObj != null)
            {
                if(tourObj.mIndividualTournamentLeaderBoard != null && tourObj.mIndividualTournamentLeaderBoard.Leaderboard != null)
                {
                    var lb = tourObj.mIndividualTournamentLeaderBoard.Leaderboard.ToList<GeneralLeaderboard>();
                    var cGameLb = lb.Find(unitLb => unitLb.ID == GetUID());
                    if(cGameLb != null)
                    {
                        claimRewarded = cGameLb.RewardClaimed;
                    }
                    else
                    {
                        claimRewarded = true;
                    }
                }
                else
                {
                    claimRewarded = true;
                }
            }
            else
            {
                claimRewarded = true;
            }
        }
        else
        {
            claimRewarded = true;
        }
        return claimRewarded;
    }

    /// <summary>
    /// Prunes invalid entries, sorts the cache with TournamentLocalInfoSorter and returns the first
    /// individual tournament's details, or null. It also records in PlayerPrefs key "indi_trn"
    /// whether one exists (1) or not (0), so even a read has side effects on the list order and
    /// stored prefs.
    /// </summary>
    public ServerResponseTournamentDetails CurrentIndividualCrewTournament
    {
        get
        {
            ServerResponseTournamentDetails details = null;
            if (mCurrentTournments != null && mCurrentTournments.Count > 0)
            {
                FilterTournaments();
                if(mSorter == null)
                {
                    mSorter = new TournamentLocalInfoSorter();
                }
                mCurrentTournments.Sort(mSorter);
                var localInfo = mCurrentTournments.Find(t => t.mTournamentDetails.TournamentDetail.TournamentType == TournamentType.eIndividual);
                if(localInfo != null)
                {
                    details = localInfo.mTournamentDetails;
                }
            }

            PlayerPrefs.SetInt("indi_trn", (details == null) ? 0 : 1);
            return details;
        }
    }

    /// <summary>
    /// True when a cached entry with the template id has non-null details; the lookup expects every
    /// cached entry to carry a TournamentDetail.
    /// </summary>
    private bool IsInfoAlreadyCached(int inTemplateId)
    {
        var isCached = false;
        if (mCurrentTournments != null)
        {
            var tourInfo = mCurrentTournments.Find(unit => unit != null && object.Equals(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID, inTemplateId));
            var tourCached = tourInfo == null ? null : tourInfo.mTournamentDetails;
            isCached = tourCached != null;
        }
        return isCached;
    }

    private bool mProcessing = false;
    /// <summary>
    /// True from the start of a refresh until Update or the internal update finds no queued ids
    /// left.
    /// </summary>
    public bool Processing
    {
        get
        {
            return mProcessing;
        }
    }

    private bool mIsReady;
    /// <summary>
    /// Set together with clearing Processing, once the cache has been rebuilt and filtered.
    /// </summary>
    public bool Ready
    {
        get { return mIsReady; }
    }

    /// <summary>
    /// Drains the id queue one request at a time: the in-flight flag stays set until the server
    /// callback, or the leaderboard callback after it, clears it, and only then does a later frame
    /// take the next head entry. An empty queue ends the refresh.
    /// </summary>
    void Update() {
        if(mProcessPendingRequest && !mIsProcessingPendingRequest)
        {
            mIsProcessingPendingRequest = true;
            if(mTournmentIdToProcess != null && mTournmentIdToProcess.Count > 0)
            {
                var idToProcess = mTournmentIdToProcess[0];

                ZaldaLia.ClanSystem.ClanManager.Instance.GetTournamentDetails(idToProcess,
                    (ZaldaLia.ClanSystem.RequestStatus instatus, ServerResponseTournamentDetails turInfo) =>
                    {
                        IndividualTournamentLocalInfo info = null;
                        var detailsUpdated = false;
                        if(instatus == ZaldaLia.ClanSystem.RequestStatus.eSuccess)
                        {
                            if(turInfo != null && turInfo.TournamentDetail != null)
                            {
                                // check that this tournament is there in remote config..
                                var tournamentConfig = System.Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, tc => tc.TemplateId == turInfo.TournamentDetail.TournamentTemplateID);
                                if(tournamentConfig != null)
                                {
                                    // Dequeued by the id in the response; the cached entry is then
                                    // updated in place or appended, and marked for a leaderboard
                                    // fetch.
                                    mTournmentIdToProcess.Remove(turInfo.TournamentDetail.TournamentID);

                                    // update the locally cached info.
                                    var currentTournament = mCurrentTournments.Find(tur => tur.mTournamentDetails.TournamentDetail.TournamentID == turInfo.TournamentDetail.TournamentID);
                                    var foundTournament = currentTournament == null ? null : currentTournament.mTournamentDetails;
                                    if (foundTournament != null)
                                    {
                                        currentTournament.UpdateDetails(turInfo);
                                        info = currentTournament;
                                        detailsUpdated = true;
                                    }
                                    else
                                    {
                                        mCurrentTournments.Add(new IndividualTournamentLocalInfo(turInfo));
                                        info = mCurrentTournments[mCurrentTournments.Count - 1];
                                        detailsUpdated = true;
                                    }
                                }
                                else
                                {
                                    // remove the tournament.
                                    var removeTournament = mCurrentTournments.Find(tur => tur.mTournamentDetails.TournamentDetail.TournamentID == turInfo.TournamentDetail.TournamentID);
                                    // When the template is no longer in remote config the entry
                                    // leaves the cache; the in-flight flag is cleared further down
                                    // because no leaderboard fetch follows.
                                    mCurrentTournments.Remove(removeTournament);
                                }
                            }
                            else
                            {
                                // remove the tournament.
                                var removeTournament = mCurrentTournments.Find(tur => tur.mTournamentDetails.TournamentDetail.TournamentID == idToProcess);
                                // Empty details mean the tournament is gone: the cache entry is
                                // dropped, the "indi_trn" flag is cleared and the id is dequeued.
                                mCurrentTournments.Remove(removeTournament);

                                PlayerPrefs.SetInt("indi_trn", 0);
                                mTournmentIdToProcess.Remove(idToProcess);
                                mIsProcessingPendingRequest = false;
                            }
                        }
                        else
                        {
                            // A failed request dequeues the id without retrying, so the cached
                            // entry keeps its older details.
                            mTournmentIdToProcess.Remove(idToProcess);
                            mIsProcessingPendingRequest = false;
                        }

                        if(detailsUpdated && info != null)
                        {
                            // The in-flight flag is released only after the leaderboard answers,
                            // whatever its status, so the next id cannot overtake this fetch.
                            info.FetchLeaderBoardDetails((ZaldaLia.ClanSystem.RequestStatus inLeaderboardStatus) =>
                                {
                                    mIsProcessingPendingRequest = false;
                                });
                        }
                        else
                        {
                            mIsProcessingPendingRequest = false;
                        }
                    });
            }
            else
            {
                // Queue empty: the refresh ends here and the cache is pruned before Ready is
                // raised.
                mIsProcessingPendingRequest = false;
                mProcessPendingRequest = false;
                FilterTournaments();
                mIsReady = true;
                mProcessing = false;
            }
        }
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift entries that are still to be checked; null
    /// entries are kept.
    /// </summary>
    private void FilterTournaments()
    {
        if(mCurrentTournments != null)
        {
            for(int ti = mCurrentTournments.Count - 1; ti >= 0; --ti)
            {
                if( mCurrentTournments[ti] != null && mCurrentTournments[ti].IsInvalid())
                {
                    mCurrentTournments.RemoveAt(ti);
                }
            }
        }
    }

    /// <summary>
    /// Computes remaining time as the configured start time plus Duration minutes, minus the
    /// current time stored in PlayerPrefs as DateTime ticks. For example, start 10:00 with Duration
    /// 90 gives an end of 11:30, and a stored time of 11:00 leaves 30 minutes. With no stored time
    /// or an unknown template, the result is one second, which counts as still running.
    /// </summary>
    public TimeSpan GetRemainingTime(int inTemplateId)
    {
        var remtime = new TimeSpan(0, 0, 1);
        if(PlayerPrefs.HasKey("current_time_new"))
        {
            var localeInfo = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(inTemplateId);
            if (localeInfo != null)
            {
                var currentTime = new System.DateTime(System.Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
                var endTime = (localeInfo.StartTime);
                endTime = endTime.AddSeconds(localeInfo.Duration * 60);
                remtime = endTime - currentTime;
            }
        }
        return remtime;
    }

    private GeneralLeaderboardSorter mLeaderboardSorter;

    private float mRemainingTime;

    #region utilities
    /// <summary>
    /// Returns null until volatile user data exists, so lookups by UID then match only rows whose
    /// ID is null.
    /// </summary>
    public string GetUID()
    {
        if (RYGamePlayer.SharedInstance().VolatileUserData != null)
        {
            return RYGamePlayer.SharedInstance().VolatileUserData.UID;
        }
        return null;
    }

    /// <summary>
    /// Asks the server to create a tournament for one template; clan tournament types are skipped.
    /// A leaderboard-based template gets long.MaxValue as its target, and others get the configured
    /// target. The player's name is pushed first, falling back to a random "Chef" name.
    /// </summary>
    private void CreateTournament(int intemplateId)
    {
        var userName = RYUserConfigManager.SharedInstance().GetUsernameInCrew();
        if (string.IsNullOrEmpty(userName))
        {
            var randomNumber = UnityEngine.Random.Range(1, 100);
            userName = "Chef " + randomNumber;
        }

        // update the username in server with crew score.
        RYGamePlayer.SharedInstance().UpdateVolatileUserName(userName);

        var gTournamentInfo = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(intemplateId);

        if (gTournamentInfo != null)
        {
            if (gTournamentInfo.TournamentType == TournamentType.eIntraClan || gTournamentInfo.TournamentType == TournamentType.eInterClan)
            {
                return;
            }

            ZaldaLia.ClanSystem.ClanManager.Instance.CreateTournament(GetUID(), userName, intemplateId, gTournamentInfo.TournamentType, 0, gTournamentInfo.LeaderBoardBased ? long.MaxValue : gTournamentInfo.Target,
               gTournamentInfo.Duration, gTournamentInfo.StartTimeStamp, null, 1, 
                30000, gTournamentInfo.ParticipantsCount, (status1, response1) =>
                {
                    // Only a successful, OK response stores the returned unique id as the player's
                    // UID and saves the new tournament id with its template locally; failures
                    // leave local state unchanged.
                    if (status1 == ZaldaLia.ClanSystem.RequestStatus.eSuccess && response1 != null && response1.Status == ServerStatusCode.eOk)
                    {
                        var uid = response1.UniqueID;
                        RYGamePlayer.SharedInstance().UpdateVolatileDataUID(uid);
                        RYGamePlayer.SharedInstance().VolatileUserData.UpdateTournamnetId(new LocalIndividualTournamentDetail(response1.TournamanentID, intemplateId));
                    }
                });
        }
    }

    /// <summary>
    /// Drops cached entries whose template id is not in the given list. Entries with null details
    /// or TournamentDetail are kept, because the filter never selects them.
    /// </summary>
    private void RemoveUnAvailableTournamentDetails(List<int> availableTemplateIds)
    {
        if (mCurrentTournments != null)
        {
            var invalidTournaments = mCurrentTournments.FindAll(unit => unit != null
                                                      && unit.mTournamentDetails != null 
                                                      && unit.mTournamentDetails.TournamentDetail != null
                                                      && !availableTemplateIds.Contains(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID));
            if (invalidTournaments != null)
            {
                for (int ii = 0; ii < invalidTournaments.Count; ++ii)
                {
                    mCurrentTournments.Remove(invalidTournaments[ii]);
                }
            }
        }
    }

    private LocalIndividualTournamentDetail GetLocallyStoredIndividualTournamentDetail()
    {
        return RYGamePlayer.SharedInstance().GetIndividualTournamentDetails();
    }
    #endregion

    #region classes
    /// <summary>
    /// The tournament id and template id the player is enrolled in, serialized with JSON keys
    /// "temp_id" and "tid". Only the private fields carry those keys, because the read-only
    /// properties are excluded from JSON.
    /// </summary>
    public class LocalIndividualTournamentDetail
    {
        [JsonProperty("temp_id")]
        private int mTemplateId;
        [JsonProperty("tid")]
        private string mTournamentId;
        public LocalIndividualTournamentDetail(string inTournamanentId, int inTemplateId)
        {
            mTemplateId = inTemplateId;
            mTournamentId = inTournamanentId;
        }

        [JsonIgnore]
        public int TemplateID { get { return mTemplateId; } }

        [JsonIgnore]
        public string TournamentID
        {
            get { return mTournamentId; }
        }
    }


    /// <summary>
    /// One cached tournament: its server details plus its leaderboard, which stays null until
    /// FetchLeaderBoardDetails succeeds.
    /// </summary>
    private class IndividualTournamentLocalInfo
    {
        public ServerResponseTournamentDetails mTournamentDetails;
        public ServerResponseLeaderboard mIndividualTournamentLeaderBoard;

        public IndividualTournamentLocalInfo(ServerResponseTournamentDetails inDetails)
        {
            mTournamentDetails = inDetails;
        }

        public void UpdateIndividualLeaderboardDetails(ServerResponseLeaderboard inLeaderboard)
        {
            mIndividualTournamentLeaderBoard = inLeaderboard;
        }

        /// <summary>
        /// An entry is removed only once its remaining time is zero or less. In that case it also
        /// has to meet one of these: its template has left config, it has no leaderboard, the
        /// player is missing from it, the reward is claimed, or the score is not positive. For
        /// example, time over with an unclaimed score of 120 keeps the entry so the reward can be
        /// claimed. A claimed reward with five minutes left also keeps it.
        /// </summary>
        public bool IsInvalid()
        {
            var invalid = false;
            if(mTournamentDetails != null && mTournamentDetails.TournamentDetail != null)
            {
                var tournamentConfig = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(mTournamentDetails.TournamentDetail.TournamentTemplateID);
                if (tournamentConfig != null)
                {
                    if (mIndividualTournamentLeaderBoard != null && mIndividualTournamentLeaderBoard.Leaderboard != null)
                    {
                        var lboard = mIndividualTournamentLeaderBoard.Leaderboard.ToList<GeneralLeaderboard>();
                        // Without volatile user data the player cannot be matched, so this step
                        // leaves the entry marked as valid.
                        if (RYGamePlayer.SharedInstance().VolatileUserData != null)
                        {
                            var lb = lboard.Find(lb1 => lb1.ID == RYGamePlayer.SharedInstance().VolatileUserData.UID);
                            if (lb != null)
                            {
                                invalid = lb.RewardClaimed;
                            }
                            else
                            {
                                invalid = true;
                            }
                        }
                    }
                    else
                    {
                        invalid = true;
                    }
                }
                else
                {
                    invalid = true;
                }

                if(!invalid)
                {
                    var tournamentScore = RYIndividualTournamentManager.Instance.GetTournamentScore(mTournamentDetails.TournamentDetail.TournamentID);
                    var remtime = RYIndividualTournamentManager.Instance.GetRemainingTime(mTournamentDetails.TournamentDetail.TournamentTemplateID);
                    // A finished tournament with no positive score is invalid even though its
                    // reward is unclaimed.
                    invalid = (remtime.TotalSeconds <= 0 && !(tournamentScore > 0));
                }
            }
            return (RYIndividualTournamentManager.Instance.GetRemainingTime(mTournamentDetails.TournamentDetail.TournamentTemplateID).TotalSeconds <= 0 && invalid);
        }

        public void UpdateDetails(ServerResponseTournamentDetails indetails)
        {
            mTournamentDetails = indetails;
        }

        /// <summary>
        /// Fetches the leaderboard for this tournament's id and stores it only when both the
        /// request and the server status succeed. The callback gets the raw request status either
        /// way, and Update relies on that to release its in-flight flag.
        /// </summary>
        public void FetchLeaderBoardDetails(System.Action<ZaldaLia.ClanSystem.RequestStatus> inCallbackStatus)
        {
            ZaldaLia.ClanSystem.ClanManager.Instance.GetTournamentLeaderboard(null, mTournamentDetails.TournamentDetail.TournamentID, TournamentType.eIndividual, LeaderBoardType.eIntraClanLeaderBoard,
                (ZaldaLia.ClanSystem.RequestStatus arg1, ServerResponseLeaderboard arg2) =>
                {
                    if(arg1 == ZaldaLia.ClanSystem.RequestStatus.eSuccess && arg2.Status == ServerStatusCode.eOk)
                    {
                        UpdateIndividualLeaderboardDetails(arg2);
                    }

                    if(inCallbackStatus != null)
                    {
                        inCallbackStatus(arg1);
                    }
                });
        }
    }

    /// <summary>
    /// Orders rows by descending score, then descending level. For example, rows with scores 50 at
    /// level 3 and 50 at level 5 put the level 5 row first, and a row scoring 80 precedes both.
    /// </summary>
    private class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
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

            if (g1.Level < g2.Level)
            {
                return 1;
            }
            else if (g1.Level > g2.Level)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Puts unclaimed tournaments before claimed ones. Among unclaimed ones, expired tournaments
    /// come before running ones, and remaining ties go by ascending template id. For example,
    /// unclaimed expired template 7, unclaimed running template 3 and claimed template 2 sort as 7,
    /// 3, 2. Each comparison calls IsRewardClaimed twice, and each of those calls scans the cache.
    /// </summary>
    private class TournamentLocalInfoSorter : IComparer<IndividualTournamentLocalInfo>
    {
        public int Compare(IndividualTournamentLocalInfo t1, IndividualTournamentLocalInfo t2)
        {
            var template1 = t1.mTournamentDetails.TournamentDetail.TournamentTemplateID;
            var template2 = t2.mTournamentDetails.TournamentDetail.TournamentTemplateID;
            var isRewardClaimed1 = RYIndividualTournamentManager.Instance.IsRewardClaimed(template1);
            var isRewardClaimed2 = RYIndividualTournamentManager.Instance.IsRewardClaimed(template2);
            var isExpired1 = t1.mTournamentDetails.TournamentDetail.Expired;
            var isExpired2 = t2.mTournamentDetails.TournamentDetail.Expired;
            if (isRewardClaimed1 != isRewardClaimed2)
            {
                if (isRewardClaimed1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (!isRewardClaimed1)
                {
                    if (isExpired1 != isExpired2)
                    {
                        if (isExpired1)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (template1 > template2)
                        {
                            return 1;
                        }
                        else if (template1 < template2)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    if (template1 > template2)
                    {
                        return 1;
                    }
                    else if (template1 < template2)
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
    }
    #endregion

    #region updated methods
    /// <summary>
    /// Rebuilds the refresh plan once no queued work remains: the enrolled tournament is queued for
    /// a detail fetch, and every other active template gets a create request. The cache is then cut
    /// down to the enrolled template. If nothing was queued, Ready and Processing are settled here;
    /// otherwise Update settles them when the queue drains.
    /// </summary>
    private void UpdateTournmentDetailsInternal()
    {
        if (!mUpdatingTournmentDetails)
        {
            if (!mProcessPendingRequest && !mIsProcessingPendingRequest)
            {
                List<int> availableEventTemplateIds = new List<int>();
                var tourConfig = RYConfigManager.SharedInstance().TournamentsConfig;
                if (tourConfig != null)
                {
                    availableEventTemplateIds = tourConfig.GetActiveTournamentTemplateIds();
                }
                var activeTournamentIds = new List<int>();
                var currentTournmant = GetLocallyStoredIndividualTournamentDetail();
                if (currentTournmant != null)
                {
                    if (currentTournmant != null)
                    {
                        // Removing the enrolled template from the list stops a second tournament
                        // from being created for it below.
                        availableEventTemplateIds.Remove(currentTournmant.TemplateID);
                        activeTournamentIds.Add(currentTournmant.TemplateID);
                        Almevia.RYTournament localInfo = null;
                        if(tourConfig != null && tourConfig.Tournaments != null)
                        {
                            localInfo = Array.Find(tourConfig.Tournaments, tc => tc != null && tc.TemplateId == currentTournmant.TemplateID);
                        }

                        if (localInfo != null)
                        {
                            if(localInfo.TournamentType == TournamentType.eIndividual)
                            {
                                // Only individual tournaments are queued; if the stored template
                                // is missing from config or is a clan type, nothing is queued and
                                // the refresh ends in this call.
                                mTournmentIdToProcess.Add(currentTournmant.TournamentID);
                                mProcessPendingRequest = true;
                            }
                        }
                    }
                }


                if (availableEventTemplateIds.Count > 0)
                {
                    for (int ii = 0; ii < availableEventTemplateIds.Count; ++ii)
                    {
                        // Create requests are sent without waiting; their results change only
                        // stored user data, not this pass's cache or queue.
                        CreateTournament(availableEventTemplateIds[ii]);
                    }
                }
                // The keep-list holds at most the enrolled template, so every other cached
                // tournament is dropped, and with no enrolled template every entry with details is
                // cleared.
                RemoveUnAvailableTournamentDetails(activeTournamentIds);
                if (!mProcessPendingRequest)
                {
                    FilterTournaments();
                    mIsReady = true;
                    mProcessing = false;
                }
                mUpdatingTournmentDetails = false;
            }
        }
    }
    #endregion
}
