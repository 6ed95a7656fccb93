using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using ZaldaLia.ClanSystem;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;

public partial class RYLevelMapScreen : RYUserInterface
{
#if PARTIAL_HALF_NOT_IN_FIRST_COMMIT
	private sealed partial class PrePointerDelayIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		object IEnumerator.Current => fbt;
	}
#endif

	private sealed class AppleWatchRewardCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;
		private Dictionary<AppleWatchRewardType, int> m_rewards;

		[DebuggerHidden]
		public AppleWatchRewardCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Every check iterator follows one pattern: state is set to -1 before the switch, so a
		/// step that returns false leaves the iterator finished, and any later MoveNext falls
		/// through to false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				m_rewards = null;
				// m_rewards is cleared just above, so this branch always runs: the chain moves
				// straight to PrePointerChecks and the wait and reward popup in state 1 are never
				// reached.
				if (m_rewards == null)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait02;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				// The rewards dictionary is passed through to the credit popup inside the
				// communication data along with this screen's state.
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, new UserInterfaceCommunicationData(owner.UI_STATE, AlertStatus.eNuetral, m_rewards));
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class TimedGiftCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public TimedGiftCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				if (RYGiftManager.SharedInstance().IsTimedGiftBoxIsAvailable())
				{
					// lastGiftLevel is read and not used, so an available timed gift changes
					// nothing in this loop.
					int lastGiftLevel = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
				}
				break;
			case 1:
				break;
			default:
				return false;
			}
			// Both the first step and every later step land here, so once started this iterator
			// yields a one-second wait forever and never finishes on its own; whoever runs it must
			// stop it.
			_current = owner.mWait1Sec;
			_state = 1;
			return true;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class CurrentLevelPressIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public CurrentLevelPressIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				// A short wait lets the map settle before the current level is pressed as if
				// tapped.
				_current = owner.mWait07;
				_state = 1;
				return true;
			case 1:
				owner.LevelPressed(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class InterCrewTournamentCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;
		private bool m_isClanEligible;

		[DebuggerHidden]
		public InterCrewTournamentCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				m_isClanEligible = PlayerPrefs.GetInt("inter_trn", 0) != 0 && PlayerPrefs.GetInt("ntwrk_status", 0) != 0 && ClanManager.Instance.IsMemberOfClan;
				owner.m_interTournamentButton.SetActive(m_isClanEligible);
				// A player outside a clan has the inter-crew flag cleared in PlayerPrefs, so
				// eligibility stays off until something sets it again, even after joining.
				if (!ClanManager.Instance.IsMemberOfClan)
				{
					PlayerPrefs.SetInt("inter_trn", 0);
					owner.InterCrewIconAnimation();
					return false;
				}
				break;
			case 1:
				break;
			default:
				return false;
			}
			// Polls every tenth of a second until the tournament manager is ready; state 1
			// re-enters here without re-reading the eligibility flags captured in state 0.
			if (!RYTournmentManager.Instance.Ready)
			{
				_current = RYConstants.kPointOneSeconds;
				_state = 1;
				return true;
			}
			bool hasTournament = RYTournmentManager.Instance.CurrentInterCrewTournament != null;
			// Non-short-circuit & is used on two bools, so both sides are always evaluated; the
			// result equals && here.
			owner.m_interTournamentButton.SetActive(hasTournament & m_isClanEligible);
			owner.InterCrewIconAnimation();
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class IndividualTournamentCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;
		private bool m_isIndEligible;

		[DebuggerHidden]
		public IndividualTournamentCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				m_isIndEligible = PlayerPrefs.GetInt("indi_trn", 0) != 0 && PlayerPrefs.GetInt("ntwrk_status", 0) != 0;
				break;
			case 1:
				break;
			default:
				return false;
			}
			if (!RYIndividualTournamentManager.Instance.Ready)
			{
				_current = RYConstants.kPointOneSeconds;
				_state = 1;
				return true;
			}
			// The level shown to the player is completed levels plus one, e.g. 9 finished levels
			// means level 10; the button appears only when that reaches the configured required
			// level.
			bool hasTournament = RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament != null && !(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < RYConfigManager.SharedInstance().GetIndividualTournamentRequiredLevel());
			owner.m_individual_TournamentButton.SetActive(hasTournament & m_isIndEligible);
			owner.IndividualCrewIconAnimation();
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class ReferralRewardCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public ReferralRewardCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
			{
				int installReward = RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD;
				int referralReward = RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD;
				// Only shows the refer-a-friend popup when at least one of the two rewards is
				// positive; zero or negative values for both skip it.
				if (installReward <= 0 && referralReward <= 0)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait02;
				_state = 1;
				return true;
			}
			case 1:
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend, (object)owner.UI_STATE);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class LocalNotifCreditCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public LocalNotifCreditCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				// Credits the notification gift first, so FREE_CREDIT_DATA_LOCALNOTIF below
				// reflects any credit it assigned.
				RYRemyExtraDataHolderManager.SharedInstance().CreditGiftThroungRewardNotif(false);
				if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF == null)
				{
					// Unlike the sibling checks, the chain only continues if a pre-pointer pass is
					// running, so calling this on its own does not start the chain.
					if (owner.m_prePointerCheckExecuting)
					{
						owner.PrePointerChecks();
					}
					return false;
				}
				_current = owner.mWait02;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class SupportCreditCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public SupportCreditCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT == null)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait02;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class RobinhoodCreditCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public RobinhoodCreditCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				// Must run before the null check so the Robinhood credit data can be filled in for
				// this visit.
				RYRobinHoodConfigManager.SharedInstance().AssignRobinhoodFreeCredit();
				if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_ROBINHOOD == null)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait02;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class PushAlertCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public PushAlertCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			if (_state != 0)
			{
				return false;
			}
			_state = -1;
			int pushStartLevel = RYConfigManager.SharedInstance().getPushStartLevel();
			int pushInterval = RYConfigManager.SharedInstance().getPushInterval();
			int maxPushRepeatTime = RYConfigManager.SharedInstance().getPushUIRepeatTime();
			int curLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
			bool isPushAlertEnabled = RYPushNotificationManager.isNotificationsEnabled();
			int isAlreadyShown = PlayerPrefs.GetInt("push_alert_shown", 0);
			int shownCountLimit = PlayerPrefs.GetInt("push_alert_shown_count", 0);
			int shownCountLastLevel = PlayerPrefs.GetInt("push_alert_last_shown_level", 0);
			bool isPushEnabled = RYPushNotificationManager.isNotificationsEnabled();
			// shownCountLimit holds the number of times the alert was shown, not a limit; the
			// inner check compares it against the configured repeat count.
			if (shownCountLimit != 0 || curLevel < pushStartLevel)
			{
				if (!isPushEnabled && shownCountLimit < maxPushRepeatTime && shownCountLastLevel < curLevel && isAlreadyShown == 0 && !isPushAlertEnabled && curLevel != pushStartLevel)
				{
					// levelOffset is computed but never read, so this branch has no effect;
					// whatever the conditions, the chain always continues with PrePointerChecks
					// below.
					int levelOffset = curLevel % (pushStartLevel + pushInterval);
				}
			}
			owner.PrePointerChecks();
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class SpinWheelCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;
		private RYRobinhoodChurnConditionManager.SpinnerAutoOpenType m_rewardForAutoOpen;

		[DebuggerHidden]
		public SpinWheelCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
			{
				// The free spin needs a completed level count at or above the configured value,
				// which is stored as a string and parsed with Convert.ToInt32; a non-numeric value
				// throws FormatException.
				bool isFreeSpinAvailable = RYUserConfigManager.SharedInstance().LevelProgress.Count >= Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
				int stopButtonCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
				int ingredientsRequiredCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
				m_rewardForAutoOpen = RYRobinhoodChurnConditionManager.SharedInstance().GetAutoOpenSpinnerType();
				if (isFreeSpinAvailable)
				{
					if (PlayerPrefs.HasKey("current_time_new"))
					{
						if (PlayerPrefs.HasKey("robinhood_auto_open_spin_date"))
						{
							// Both PlayerPrefs values hold DateTime tick counts as strings; they
							// are truncated to the date so that at most one auto-open happens per
							// calendar day of current_time_new.
							long lastOpenTicks = Convert.ToInt64(PlayerPrefs.GetString("robinhood_auto_open_spin_date"));
							DateTime lastOpen = new DateTime(lastOpenTicks);
							DateTime now = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
							DateTime today = new DateTime(now.Year, now.Month, now.Day);
							DateTime lastOpenDay = new DateTime(lastOpen.Year, lastOpen.Month, lastOpen.Day);
							if (today <= lastOpenDay)
							{
								isFreeSpinAvailable = false;
							}
						}
					}
					else
					{
						// Without a stored current time there is no day to compare, so the
						// auto-open spin is suppressed.
						isFreeSpinAvailable = false;
					}
				}
				// The wheel opens only if a spin is free today, the stop button count is still
				// below the required trials and a reward type was chosen; otherwise the chain
				// moves on.
				if (!isFreeSpinAvailable || ingredientsRequiredCount <= stopButtonCount || m_rewardForAutoOpen == RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eNone)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait03;
				_state = 1;
				return true;
			}
			case 1:
			{
				Dictionary<string, object> dataNecessaryForSpinWheel = new Dictionary<string, object>();
				dataNecessaryForSpinWheel["from_prepointer"] = true;
				dataNecessaryForSpinWheel["reward_for_auto_open"] = m_rewardForAutoOpen;
				UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(owner.UI_STATE, AlertStatus.eNuetral, dataNecessaryForSpinWheel);
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpinWheel, data);
				// The open date is recorded after the popup is shown, using the same stored clock
				// as the check, so the next visit on that day skips the wheel.
				if (PlayerPrefs.HasKey("current_time_new"))
				{
					DateTime now = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
					PlayerPrefs.SetString("robinhood_auto_open_spin_date", now.Ticks.ToString());
				}
				return false;
			}
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class FriendsBeatenCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public FriendsBeatenCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
			{
				bool canShowLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYUserConfigManager.SharedInstance().LevelProgress.Count);
				RYLeaderboardFriendInfo userHigherScore = RYGamePlayer.SharedInstance().USER_HIGHER_SCORE;
				// Both friend and user high scores must exist and the leaderboard must be allowed
				// at the current completed level count before the popup is queued.
				if (!((RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE != null && userHigherScore != null) & canShowLeaderBoard))
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait03;
				_state = 1;
				return true;
			}
			case 1:
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FriendsBeaten, null);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class JoinCrewCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public JoinCrewCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			if (_state != 0)
			{
				return false;
			}
			_state = -1;
			bool isEligible = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().GetCrewRequiredLevel();
			int interval = RYConfigManager.SharedInstance().GetCrewRequiredIntervel();
			int perDayShowCount = RYConfigManager.SharedInstance().GetCrewPerDayShowCount();
			int perDayLimit = PlayerPrefs.GetInt("JoinCrew_Perday_Limit", 0);
			if (PlayerPrefs.HasKey("JoinCrew_NextDisplayLevel"))
			{
				// Both PlayerPrefs.GetInt calls here discard their result and write nothing, so
				// this method only reads settings and always hands control back to
				// PrePointerChecks.
				PlayerPrefs.GetInt("JoinCrew_NextDisplayLevel", 0);
			}
			else if (isEligible && !ClanManager.Instance.IsMemberOfClan && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - RYConfigManager.SharedInstance().GetCrewRequiredLevel()) % interval == 0 && perDayShowCount >= perDayLimit)
			{
				// The second argument of GetInt is only a default for a missing key; it does not
				// store the level.
				PlayerPrefs.GetInt("JoinCrew_NextDisplayLevel", RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
			}
			owner.PrePointerChecks();
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class LetsTeamUpCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public LetsTeamUpCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				// Shown only once: the flag is set in state 1 when the popup opens, so a player
				// who leaves during the wait can see it again next time.
				if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew || PlayerPrefs.GetInt("ShowLetsTeamUp", 0) != 0 || ClanManager.Instance.IsMemberOfClan)
				{
					owner.PrePointerChecks();
					return false;
				}
				_current = owner.mWait03;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				PlayerPrefs.SetInt("ShowLetsTeamUp", 1);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.CrewLetsTeamUp, (object)1);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

	private sealed class NewGameAlertCheckIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public NewGameAlertCheckIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int state = _state;
			_state = -1;
			switch (state)
			{
			case 0:
				// The alert level is compared with completed levels plus one, e.g. alert level 20
				// fires once the player reaches level 20.
				if (PlayerPrefs.GetInt("NewGameAlertShownOnce", 0) != 0 || RYConfigManager.SharedInstance().getLevelForNewGameAlert() > RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 || !RYConfigManager.SharedInstance().isNewGameAlertShow())
				{
					owner.PrePointerChecks();
					return false;
				}
				// The flag is saved before the wait, so the alert counts as shown even if the
				// screen is left before state 1 runs.
				PlayerPrefs.SetInt("NewGameAlertShownOnce", 1);
				_current = owner.mWait03;
				_state = 1;
				return true;
			case 1:
				owner.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewGameAlertScreen, (object)1);
				return false;
			}
			return false;
		}

		[DebuggerHidden]
		object IEnumerator<object>.Current => _current;

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object IEnumerator.Current => _current;
	}

#if PARTIAL_HALF_NOT_IN_FIRST_COMMIT
	private sealed partial class PrePointerPendingIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int _state;
		private object _current;
		public RYLevelMapScreen owner;

		[DebuggerHidden]
		public PrePointerPendingIterator(int state)
		{
			_state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	}
#endif
}
