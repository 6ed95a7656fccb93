/*
 * Keeps a local cache of the clan's current tournaments and their leaderboards, refreshes it from
 * the clan server, and answers score, reward and timing queries from that cache. A refresh starts
 * with FetchUpdatedTournamentDetails. It asks the server for its tournament IDs, asks the server
 * to create tournaments for active config templates the server did not list, and queues the
 * relevant tournament IDs. Update then works through that queue one request at a time, fetching
 * details and both leaderboards for each. When the queue is empty it filters out finished entries
 * and raises Ready. Callers poll Processing and Ready before trusting the cache, as ClaimRewardAPI
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using ZaldaLia.ClanSystem;
using Almevia;
using UnityEngine;
using System;
using System.Linq;

public class RYTournmentManager:MonoBehaviour
{
	/// <summary>
	/// Set when a refresh has queued tournament IDs; Update keeps working while it is true and
	/// clears it once the queue is empty.
	/// </summary>
	bool mProcessPendingRequest = false;
	/// <summary>
	/// True while one queued details request and its leaderboard requests are in flight, so Update
	/// starts at most one at a time.
	/// </summary>
	bool mIsProcessingPendingRequest = false;
	/// <summary>
	/// The cache every query reads; Update adds or updates entries, while FilterTournaments,
	/// RemoveUnAvailableTournamentDetails and Update remove them.
	/// </summary>
	List<TournamentLocalInfo> mCurrentTournments = new List<TournamentLocalInfo>();
	bool mUpdatingTournmentDetails = false;
	/// <summary>
	/// Kept true here, so CreateTournament and the refresh only deal with inter-clan templates.
	/// </summary>
	bool mIsOnlyForInterTournaments = true;
	/// <summary>
	/// Tournament IDs still to fetch; Update always takes the first element.
	/// </summary>
	List<string> mTournmentIdToProcess = new List<string>();
	TournamentLocalInfoSorter mSorter = null;
	/// <summary>
	/// Backing field of the lazily created Instance.
	/// </summary>
	static RYTournmentManager mManger;
	/// <summary>
	/// Cleared when a refresh starts and set when it finishes or when the ID request fails.
	/// </summary>
	bool mIsReady = false;
	float mUpdateInterval = 2f;
	/// <summary>
	/// One cached tournament: the server details plus its intra-clan (player) and inter-clan (clan)
	/// leaderboards, which FetchLeaderBoardDetails fills in.
	/// </summary>
	private class TournamentLocalInfo
	{
		public ServerResponseTournamentDetails mTournamentDetails;
		public ServerResponseLeaderboard mIntraTournamentLeaderBoard;
		public ServerResponseLeaderboard mInterTournamentLeaderBoard;
		
		public TournamentLocalInfo(ServerResponseTournamentDetails inDetails)
		{
			mTournamentDetails = inDetails;
		}
		public void UpdateInterLeaderboardDetails(ServerResponseLeaderboard inLeaderboard) {
			mInterTournamentLeaderBoard = inLeaderboard;
		}
		public void UpdateIntraLeaderboardDetails(ServerResponseLeaderboard inLeaderboard) {
			mIntraTournamentLeaderBoard = inLeaderboard;
		}
		/// <summary>
		/// Decides whether FilterTournaments should drop this entry. A missing config template or
		/// member record makes it invalid. If the player is in the intra-clan leaderboard, it is
		/// invalid once their reward is claimed; otherwise it is invalid when they joined at or
		/// after the end. For example, start 1000 plus 60 minutes gives an end of 4600, so a join
		/// time of 5000 is invalid. The result only counts once the remaining time has run out, so
		/// a running tournament returns false.
		/// </summary>
		public bool IsInvalid() {
			bool isInvalid = false;
			if(mTournamentDetails != null && mTournamentDetails.TournamentDetail != null) {
				RYTournament curTournment = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(mTournamentDetails.TournamentDetail.TournamentTemplateID);
				MemberInfo curMemInfo = ClanManager.Instance.GetMemberInfoById(ClanManager.Instance.PlayerID);
				if(curTournment != null && curMemInfo != null) {
					if(mIntraTournamentLeaderBoard != null && mIntraTournamentLeaderBoard.Leaderboard != null) {
						List<GeneralLeaderboard> inLeaderboard = mIntraTournamentLeaderBoard.Leaderboard.ToList();
						GeneralLeaderboard memExists = inLeaderboard.Find(lb => (lb.ID == ClanManager.Instance.PlayerID));
						if(memExists != null) {
							isInvalid = memExists.RewardClaimed;
						}
						else {
							var joinTime = System.Convert.ToInt64(curMemInfo.JoinedOn);
							if(joinTime < curTournment.StartTimeStamp + (curTournment.Duration*60L)) {
								isInvalid = false;
							}
							else {
								isInvalid = true;
							}
						}
					}
					else {
						var joinTime = System.Convert.ToInt64(curMemInfo.JoinedOn);
						if(joinTime < curTournment.StartTimeStamp + (curTournment.Duration*60L)) {
							isInvalid = false;
						}
						else {
							isInvalid = true;
						}
					}
				}
				else {
					isInvalid = true;
				}
				// An entry that is still valid is also dropped when time is up and the clan has no
				// score in the inter-clan leaderboard.
				if(!isInvalid) {
					long score = RYTournmentManager.Instance.GetTournamentScore(mTournamentDetails.TournamentDetail.TournamentID);
					System.TimeSpan rTime = RYTournmentManager.Instance.GetRemainingTime(mTournamentDetails.TournamentDetail.TournamentTemplateID);
					isInvalid = rTime.TotalSeconds <= 0d && score < 1;
				}
			}
			if(RYTournmentManager.Instance.GetRemainingTime(mTournamentDetails.TournamentDetail.TournamentTemplateID).TotalSeconds <= 0d) {
				return isInvalid;
			}
			return false;
		}
		public void UpdateDetails(ServerResponseTournamentDetails indetails) {
			mTournamentDetails = indetails;
		}
		/// <summary>
		/// Requests the intra-clan leaderboard, then the inter-clan one from inside its callback,
		/// so the two never overlap. The second request runs even if the first failed, and the
		/// callback only receives the second request's status.
		/// </summary>
		public void FetchLeaderBoardDetails(System.Action<RequestStatus> inCallbackStatus) {
			ClanManager.Instance.GetTournamentLeaderboard(ClanManager.Instance.ClanID, mTournamentDetails.TournamentDetail.TournamentID, TournamentType.eInterClan, LeaderBoardType.eIntraClanLeaderBoard, (arg1, arg2) => {
				if(arg1 == RequestStatus.eSuccess && arg2.Status == ServerStatusCode.eOk) {
					UpdateIntraLeaderboardDetails(arg2);
				}
				ClanManager.Instance.GetTournamentLeaderboard(ClanManager.Instance.ClanID, mTournamentDetails.TournamentDetail.TournamentID, TournamentType.eInterClan, LeaderBoardType.eInterClanLeaderBoard, (arg1sub, arg2sub) => {
					if(arg1sub == RequestStatus.eSuccess && arg2sub.Status == ServerStatusCode.eOk) {
						UpdateInterLeaderboardDetails(arg2sub);
					}
					if(inCallbackStatus != null) {
						inCallbackStatus(arg1sub);
					}
				});
			});
		}
	}

	void Awake() {
	}
	/// <summary>
	/// Lazily creates the singleton as a new GameObject parented under the utility controller's
	/// transform.
	/// </summary>
	public static RYTournmentManager Instance
    {
        get
        {
            if (mManger == null)
            {
                var mGoGlobalController = RYUtilityManagerController.GetController();

                var _goBgmManager = new GameObject("RYTournmentManager");
                _goBgmManager.transform.SetParent(mGoGlobalController.transform);
                mManger = _goBgmManager.AddComponent<RYTournmentManager>();
            }

            return mManger;
        }
    }
	/// <summary>
	/// Returns a sorted copy of the chosen leaderboard for a cached tournament, ordered by score
	/// and then level, highest first. Returns null when the tournament isn't cached or that
	/// leaderboard hasn't been fetched. Callers can change the list without touching the cache.
	/// </summary>
	public List<GeneralLeaderboard> GetCurrentCrewLeaderBoard(string inTournamentId, LeaderBoardType inLeaderboardType) {
		IList<GeneralLeaderboard> inLeaderboard = null;
		TournamentLocalInfo inTournment = mCurrentTournments.Find(tur => (tur.mTournamentDetails.TournamentDetail.TournamentID == inTournamentId));
		if(inTournment != null && (
			(inLeaderboardType == LeaderBoardType.eIntraClanLeaderBoard && inTournment.mIntraTournamentLeaderBoard != null) ||
			(inLeaderboardType == LeaderBoardType.eInterClanLeaderBoard && inTournment.mInterTournamentLeaderBoard != null)
			)) {
				inLeaderboard = (inLeaderboardType == LeaderBoardType.eIntraClanLeaderBoard) ? inTournment.mIntraTournamentLeaderBoard.Leaderboard : inTournment.mInterTournamentLeaderBoard.Leaderboard;
			}
		// The sorter is created on first use and reused afterwards.
		if(mLeaderboardSorter == null) {
			mLeaderboardSorter = new GeneralLeaderboardSorter();
		}
		if(inLeaderboard != null) {
			List<GeneralLeaderboard> inResults = inLeaderboard.ToList();
			inResults.Sort(mLeaderboardSorter);
			inLeaderboard = inResults.AsReadOnly();
		}
		return inLeaderboard != null ? inLeaderboard.ToList() : null;
	}
	
	/// <summary>
	/// The clan's own score, found by ClanID in the inter-clan leaderboard; 0 when the tournament,
	/// the leaderboard or the clan's row is missing.
	/// </summary>
	public long GetTournamentScore(string inTournamentId) {
		long score = 0;
		List<GeneralLeaderboard> inLeaderboard = GetCurrentCrewLeaderBoard(inTournamentId, LeaderBoardType.eInterClanLeaderBoard);
		if(inLeaderboard != null) {
			GeneralLeaderboard curCrew = inLeaderboard.Find(u => (u.ID == ClanManager.Instance.ClanID));
			if(curCrew != null) {
				score = curCrew.Score;
			}
		}
		return score;
	}
	/// <summary>
	/// The player's own row, matched by PlayerID in the intra-clan leaderboard, or null.
	/// </summary>
	public GeneralLeaderboard CurrentPlayerEntryInLeaderboard(string inTournamentId) {
		string currentPlayerId = ClanManager.Instance.PlayerID;
		GeneralLeaderboard curEntry = null;
		List<GeneralLeaderboard> inLeaderboard = GetCurrentCrewLeaderBoard(inTournamentId, LeaderBoardType.eIntraClanLeaderBoard);
		if(inLeaderboard != null) {
			curEntry = inLeaderboard.Find(l => (l != null && l.ID == currentPlayerId));
		}
		return curEntry;
	}
	/// <summary>
	/// Reads through CurrentInterCrewTournament, which also filters and re-sorts the cache; the
	/// score is 0 when the player has no row.
	/// </summary>
	public long GetCurrentScore() {
		long inScore = 0;
		GeneralLeaderboard curEntry = CurrentPlayerEntryInLeaderboard(CurrentInterCrewTournament.TournamentDetail.TournamentID);
		inScore = (curEntry != null) ? curEntry.Score : 0;
		return inScore;
	}

	/// <summary>
	/// Starts a refresh only when the player is in a clan and tournaments are enabled. Returns
	/// false only when a refresh is already running, and true even when nothing was started.
	/// </summary>
	public bool FetchUpdatedTournamentDetails() {
		bool canFetch = true;  
		if(ClanManager.Instance.IsMemberOfClan && RYConfigManager.SharedInstance().IsTournamentEnabled()) {
			if(!mProcessing) {
				mProcessing = true;
				// Ready drops to false here and is raised again by Update or
				// UpdateTournmentDetailsInternal when the refresh ends.
				mIsReady = false;
				UpdateTournmentDetailsInternal();
			}
			else {
				canFetch = false;
			}
		}
		return canFetch;
	}
	/// <summary>
	/// With tournaments disabled, the callback is invoked at once with success and null data, so
	/// callers don't wait.
	/// </summary>
	public void ClaimReward(Action<RequestStatus, ServerBasicData> inCallback, string inTournamentID) {
		if(RYConfigManager.SharedInstance().IsTournamentEnabled()) {
			StartCoroutine(ClaimRewardAPI(inCallback, inTournamentID));
		}
		else {
			if(inCallback != null) {
				inCallback(RequestStatus.eSuccess, null);
			}
		}
	}

	/// <summary>
	/// Waits out any running refresh, then starts a fresh one and waits for it too, polling every
	/// kPointOneSeconds. This way the claim is sent only after the cache is current.
	/// </summary>
	private IEnumerator ClaimRewardAPI(Action<RequestStatus, ServerBasicData> inCallback, string inTournamentID) {
		if(Processing) {
			while(!Ready) {
				yield return Almevia.RYConstants.kPointOneSeconds;
			}
		}
        RYTournmentManager.Instance.FetchUpdatedTournamentDetails();
		while(!Ready) {
   			yield return Almevia.RYConstants.kPointOneSeconds;
   		}
		ClanManager.Instance.ClaimTournamentReward(null, TournamentType.eInterClan, (status, data) => {
			if(status == RequestStatus.eSuccess && data.Status == ServerStatusCode.eOk) {
				mRemainingTime = 0f;
			}
			if(inCallback != null) {
				inCallback(status, data);
			}
		}, inTournamentID);
	}
	
	/// <summary>
	/// Reports the score to the server for each cached tournament whose config template has the
	/// given goal type; tournaments with other goal types are left alone.
	/// </summary>
	public void UpdateScore(long inScore, TournamentGoalType inGoalType) {
		if(ClanManager.Instance.IsMemberOfClan && RYConfigManager.SharedInstance().IsTournamentEnabled() && mCurrentTournments != null) {
			for(int i = 0; i < mCurrentTournments.Count; i++) {
				if(mCurrentTournments[i].mTournamentDetails != null) {
					RYTournament curTour = System.Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, t => (t.TemplateId == mCurrentTournments[i].mTournamentDetails.TournamentDetail.TournamentTemplateID));
					if(curTour != null && curTour.GoalType == inGoalType) {
						ClanManager.Instance.UpdateClanTournamentScore(null, TournamentType.eInterClan, null, inScore, mCurrentTournments[i].mTournamentDetails.TournamentDetail.TournamentID, null);
					}
				}
			}
		}
	}
	/// <summary>
	/// Uses the same checks as the first half of IsInvalid, except that anything missing counts as
	/// claimed: the template, the member record or the cached tournament. A player absent from the
	/// intra-clan leaderboard counts as claimed only when they joined at or after the end time.
	/// </summary>
	public bool IsRewardClaimed(int inTemplateId) {
		bool isClaimed = false;
		RYTournament inTemp = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(inTemplateId);
		MemberInfo curMemInfo = ClanManager.Instance.GetMemberInfoById(ClanManager.Instance.PlayerID);
		if(mCurrentTournments != null && inTemp != null && curMemInfo != null) {
			TournamentLocalInfo curTunment = mCurrentTournments.Find(unit => (unit != null && object.Equals(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID, inTemplateId)));
			if(curTunment != null) {
				if(curTunment.mIntraTournamentLeaderBoard != null && curTunment.mIntraTournamentLeaderBoard.Leaderboard != null) {
					List<GeneralLeaderboard> inLeaderboard = curTunment.mIntraTournamentLeaderBoard.Leaderboard.ToList();
					GeneralLeaderboard memExists = inLeaderboard.Find(lb => (lb.ID == ClanManager.Instance.PlayerID));
					if(memExists != null) {
						isClaimed = memExists.RewardClaimed;
					}
					else {
							var joinTime = System.Convert.ToInt64(curMemInfo.JoinedOn);
							if(joinTime < inTemp.StartTimeStamp + (inTemp.Duration*60L)) {
								isClaimed = false;
							}
							else {
								isClaimed = true;
							}
					}
				}
				else {
						var joinTime = System.Convert.ToInt64(curMemInfo.JoinedOn);
						if(joinTime < inTemp.StartTimeStamp + (inTemp.Duration*60L)) {
							isClaimed = false;
						}
						else {
							isClaimed = true;
						}
				}
			}
			else {
				isClaimed = true;
			}
		}
		else {
			isClaimed = true;
		}
		return isClaimed;
	}
	/// <summary>
	/// Each read filters out invalid entries, sorts the cache with TournamentLocalInfoSorter and
	/// returns the first inter-clan entry, so the cache's order changes as a side effect.
	/// </summary>
	public ServerResponseTournamentDetails CurrentInterCrewTournament {
		get {
			ServerResponseTournamentDetails tourDetail = null;
			if(ClanManager.Instance.IsMemberOfClan && mCurrentTournments != null && mCurrentTournments.Count > 0) {
				FilterTournaments();
				if(mSorter == null) {
					mSorter = new TournamentLocalInfoSorter();
				}
				mCurrentTournments.Sort(mSorter);
				TournamentLocalInfo curTournament = mCurrentTournments.Find(t => t.mTournamentDetails.TournamentDetail.TournamentType == TournamentType.eInterClan);
				if(curTournament != null)
					tourDetail = curTournament.mTournamentDetails;
			}
			// On every read, stores 1 in PlayerPrefs under inter_trn when an inter-clan tournament
			// was found, otherwise 0.
			PlayerPrefs.SetInt("inter_trn", tourDetail == null ? 0 : 1);
			return tourDetail;
		}
	}
	/// <summary>
	/// True when a cached entry with this template ID has details.
	/// </summary>
	bool IsInfoAlreadyCached(int inTemplateId) {
		bool isAlreadyCached = false;
		if(mCurrentTournments != null) {
			TournamentLocalInfo curTurnfo = mCurrentTournments.Find(unit => (unit != null && object.Equals(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID, inTemplateId)));
			var curTournamentDetail = curTurnfo == null ? null : curTurnfo.mTournamentDetails;
			isAlreadyCached = (curTournamentDetail != null);
		}
		return isAlreadyCached;
	}
	bool mProcessing = false;
	public bool Processing { get { return mProcessing; } }
	public bool Ready { get { return mIsReady; } }
	/// <summary>
	/// Works through mTournmentIdToProcess one ID at a time. It fetches the ID's details, updates
	/// or adds the cache entry, then fetches its leaderboards, and only after that allows the next
	/// ID. An empty queue ends the refresh.
	/// </summary>
	void Update() {
		if(ClanManager.Instance.IsMemberOfClan && mProcessPendingRequest && !mIsProcessingPendingRequest) {
			mIsProcessingPendingRequest = true;
			if(mTournmentIdToProcess != null && mTournmentIdToProcess.Count > 0) {
				string idToProcess = mTournmentIdToProcess[0];
				ClanManager.Instance.GetTournamentDetails(idToProcess, (instatus, turInfo) => {
					TournamentLocalInfo tInfo = null;
					bool isDatatoProcess = false;
					if(instatus == RequestStatus.eSuccess)  {
						if(turInfo != null && turInfo.TournamentDetail != null) {
							// Only templates known to the config are kept, and this is the success
							// path that removes the ID from the queue.
							if(System.Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, tc => (tc.TemplateId == turInfo.TournamentDetail.TournamentTemplateID)) != null) {
								mTournmentIdToProcess.Remove(turInfo.TournamentDetail.TournamentID);
								TournamentLocalInfo alreadyExistTurInfo = mCurrentTournments.Find(tur => (tur.mTournamentDetails.TournamentDetail.TournamentID == turInfo.TournamentDetail.TournamentID));
								var unitDetail = alreadyExistTurInfo == null ? null : alreadyExistTurInfo.mTournamentDetails;
								// An existing entry keeps its leaderboards while its details are
								// replaced.
								if(unitDetail != null) {
									alreadyExistTurInfo.UpdateDetails(turInfo);
									tInfo = alreadyExistTurInfo;
									isDatatoProcess = true;
								}
								else {
									mCurrentTournments.Add(new TournamentLocalInfo(turInfo));	
									tInfo = mCurrentTournments[mCurrentTournments.Count - 1];									
									isDatatoProcess = true;
								}
							}
							else {
								// The template is unknown to the config, so any cached entry for
								// this tournament is removed.
								TournamentLocalInfo alreadyExistTurInfo = mCurrentTournments.Find(tur => (tur.mTournamentDetails.TournamentDetail.TournamentID == turInfo.TournamentDetail.TournamentID));
								mCurrentTournments.Remove(alreadyExistTurInfo);
							}
						}
						else {
							mTournmentIdToProcess.Remove(idToProcess);
							mIsProcessingPendingRequest = false;
						}
					}
					else {
						mTournmentIdToProcess.Remove(idToProcess);
						mIsProcessingPendingRequest = false;
					}

					if(isDatatoProcess && tInfo != null) {
						// The in-flight flag is cleared only after both leaderboard requests have
						// answered, whatever their status.
						tInfo.FetchLeaderBoardDetails((inLeaderboardStatus) => {
							mIsProcessingPendingRequest = false;
						});
					}
					else {
						mIsProcessingPendingRequest = false;
					}
				});
			}
			else {
				// The queue is empty, so the refresh finishes here after invalid entries are
				// dropped.
				mIsProcessingPendingRequest = false;
				mProcessPendingRequest = false;
				FilterTournaments();
				mIsReady = true;
				mProcessing = false;
			}
		}
	}
	/// <summary>
	/// Walks backwards so RemoveAt doesn't shift entries that haven't been checked yet.
	/// </summary>
	void FilterTournaments() {
		if(mCurrentTournments != null) {
			for(int i = mCurrentTournments.Count - 1; i >= 0; i--) {
				if(mCurrentTournments[i] != null && mCurrentTournments[i].IsInvalid()) {
					mCurrentTournments.RemoveAt(i);
				}
			}
		}
	}
	/// <summary>
	/// Returns the end time minus the stored current time. The end is the template's StartTime plus
	/// Duration minutes, and the stored value is read as DateTime ticks. For example, StartTime
	/// 10:00, Duration 90 and a stored time of 11:00 give 30 minutes. Without a stored time or
	/// template it returns one second, which callers treat as still running.
	/// </summary>
	public TimeSpan GetRemainingTime(int inTemplateId) {
		TimeSpan remainTime = new TimeSpan(0,0,1);
		if(PlayerPrefs.HasKey("current_time_new")) {
			RYTournament inTemp = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(inTemplateId);
			if(inTemp != null) {
				DateTime curTime = new DateTime(System.Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
				DateTime endDateTime = inTemp.StartTime;
				endDateTime = endDateTime.AddSeconds(inTemp.Duration*60L);
				remainTime = endDateTime - curTime;
			}
		}
		return remainTime;
	}
	/// <summary>
	/// Asks the server to create a tournament from a config template, skipping intra-clan and
	/// individual types while only inter-clan tournaments are handled.
	/// </summary>
	void CreateTournament(int intemplateId) {
		RYTournament inTemp = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentBy(intemplateId);
		if(inTemp != null) {
			if(mIsOnlyForInterTournaments) {
				if(inTemp.TournamentType == TournamentType.eIntraClan || inTemp.TournamentType == TournamentType.eIndividual) {
					return;
				}
			}
			// Leaderboard-based templates get long.MaxValue as their target, so no score can reach
			// it; other templates use their Target. The clan's current score is passed along.
			ClanManager.Instance.CreateTournament(null, null, intemplateId, inTemp.TournamentType, ClanManager.Instance.CurrentClan.Score, !inTemp.LeaderBoardBased ? inTemp.Target : long.MaxValue,
				inTemp.Duration, inTemp.StartTimeStamp, null, 1, 30000, inTemp.ParticipantsCount, (status1, response1) => {
					if(status1 == RequestStatus.eSuccess && response1 != null && response1.Status == ServerStatusCode.eOk) {
						Debug.Log("-------------------CREATED TOURNAMENT----------------");
					}
				});
		}
	}
	/// <summary>
	/// Drops cached entries whose template ID isn't in the given list; matches are collected first
	/// so the cache isn't changed while it is being searched.
	/// </summary>
	void RemoveUnAvailableTournamentDetails(List<int> availableTemplateIds) {
		if(mCurrentTournments != null) {
			List<TournamentLocalInfo> outDetails = mCurrentTournments.FindAll(unit => (unit != null && unit.mTournamentDetails != null && unit.mTournamentDetails.TournamentDetail != null && !availableTemplateIds.Contains(unit.mTournamentDetails.TournamentDetail.TournamentTemplateID)));
			if(outDetails != null) {
				for(int i = 0; i < outDetails.Count; i++) {
					mCurrentTournments.Remove(outDetails[i]);
				}
			}
		}
	}
	/// <summary>
	/// Runs only when no queued work is pending or in flight.
	/// </summary>
	void UpdateTournmentDetailsInternal() {
		if(!mUpdatingTournmentDetails && !mProcessPendingRequest && !mIsProcessingPendingRequest) {
			ClanManager.Instance.GetTournamentIDs((status, idInfo) => {
				if(status == RequestStatus.eSuccess) {
					List<int> availableTemplateIds = new List<int>();
					RYTournamentConfig inTempsConfig = RYConfigManager.SharedInstance().TournamentsConfig;
					if(inTempsConfig != null) {
						// Starts from all active templates; those the server already has are
						// removed below, leaving only the templates to create.
						availableTemplateIds = inTempsConfig.GetActiveTournamentTemplateIds();
					}
					List<int> existingTemplateIds = new List<int>();
					if(idInfo != null) {
						List<TournamentBasicDetails> curTournaments = idInfo.TournamentsBasicDetails;
						if(curTournaments != null) {
							for(int i = 0; i < curTournaments.Count; i++) {
								TournamentBasicDetails curTournment = curTournaments[i];
								if(curTournment != null) {
									availableTemplateIds.Remove(curTournment.TemplateID);
									existingTemplateIds.Add(curTournment.TemplateID);
									RYTournament inTemp = null;
									if(inTempsConfig != null && inTempsConfig.Tournaments != null) {
										inTemp = System.Array.Find(inTempsConfig.Tournaments, tc => (tc != null && tc.TemplateId == curTournment.TemplateID));										
									}
									if(inTemp != null) {
										if(!mIsOnlyForInterTournaments || inTemp.TournamentType == TournamentType.eInterClan) {
											// Queues a tournament only if it ends after the player
											// joined the clan; for example, an end of 4600 and a
											// join time of 5000 skips it.
											if(ClanManager.Instance.CurrentPlayerInfo != null && (inTemp.StartTimeStamp + (inTemp.Duration*60L)) > (ClanManager.Instance.CurrentPlayerInfo.JoinedOn)) {
												mTournmentIdToProcess.Add(curTournment.TournamentID);
												mProcessPendingRequest = true;
											}
										}
									}
								}
							}
						}
					}
					if(availableTemplateIds.Count > 0 && ClanManager.Instance.IsMemberOfClan) {
						for(int i = 0; i < availableTemplateIds.Count; i++) {
							CreateTournament(availableTemplateIds[i]);
						}
					}
					// Entries whose template the server no longer listed are dropped.
					RemoveUnAvailableTournamentDetails(existingTemplateIds);
					// With nothing queued, Update has no work, so the refresh finishes here;
					// otherwise Update finishes it.
					if(!mProcessPendingRequest) {
						FilterTournaments();
						mIsReady = true;
						mProcessing = false;
					}
				}
				else {
					// A failed ID request still ends the refresh, so waiters such as
					// ClaimRewardAPI stop waiting and use the old cache.
					mIsReady = true;
					mProcessing = false;
				}
			});
			mUpdatingTournmentDetails = false;
		}
	}
	GeneralLeaderboardSorter mLeaderboardSorter = null;
	float mRemainingTime = 0f;
	/// <summary>
	/// Orders leaderboard rows by score, highest first, then by level, highest first. For example,
	/// scores 50 and 80 put 80 first, and equal scores with levels 3 and 7 put level 7 first.
	/// </summary>
	private class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
    {
        public GeneralLeaderboardSorter()
        {
        }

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
			//Sort by Level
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
	//Used for sorting Tournaments...
	private class TournamentLocalInfoSorter : IComparer<TournamentLocalInfo>
    {
        public TournamentLocalInfoSorter()
        {
        }

        /// <summary>
        /// Orders unclaimed tournaments before claimed ones, and among unclaimed ones puts expired
        /// before running; remaining ties go by template ID, ascending. Each comparison calls
        /// IsRewardClaimed twice.
        /// </summary>
        public int Compare(TournamentLocalInfo t1, TournamentLocalInfo t2)
        {
			int t1templateId = t1.mTournamentDetails.TournamentDetail.TournamentTemplateID;
			int t2templateId = t2.mTournamentDetails.TournamentDetail.TournamentTemplateID;

			var alreadyClaimedRewardT1 = RYTournmentManager.Instance.IsRewardClaimed(t1templateId);
			var alreadyClaimedRewardT2 = RYTournmentManager.Instance.IsRewardClaimed(t2templateId);

			var isT1Expired = t1.mTournamentDetails.TournamentDetail.Expired;
			var isT2Expired = t2.mTournamentDetails.TournamentDetail.Expired;

			if(alreadyClaimedRewardT1 != alreadyClaimedRewardT2) {
				if(alreadyClaimedRewardT1) {
					return 1;
				}
				else {
					return -1;
				}
			}

			if(!alreadyClaimedRewardT1) { //Both arent claimed
				if(isT1Expired != isT2Expired) {
					if(isT1Expired) {
						return -1;
					}
					else {
						return 1;
					}
				}
				else { 
					if(t1templateId > t2templateId)
					{
						return 1;
					}

					else if(t1templateId < t2templateId)
					{
						return -1;
					}
					return 0;
				}
			}
			
			//Both are claimed
			if(t1templateId > t2templateId)
			{
				return 1;
			}

			else if(t1templateId < t2templateId)
			{
				return -1;
			}
			return 0;
        }
    }
}
