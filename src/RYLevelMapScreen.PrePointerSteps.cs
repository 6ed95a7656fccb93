/*
 * Coroutine steps for the level map screen, each checking one condition before the screen hands
 * the player a pointer. A typical step reads config from RYConfigManager, progress from
 * RYUserConfigManager and flags saved in PlayerPrefs. If its condition holds, it waits a short
 * delay, often calls ResetAnimation, and opens a dialog through RYUserInterfaceManager. Otherwise
 * it calls PrePointerChecks, which the map uses to go on with its checks. Two other coroutines
 * poll tournament managers until they are Ready and then set the visibility of the tournament
 * buttons.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RYLevelMapScreen : RYUserInterface
{
	/// <summary>
	/// The button is first set from saved flags alone, then set again once the manager is ready.
	/// For example, with inter_trn=1, ntwrk_status=1 and clan membership, the button shows at once
	/// and hides later if there is no current inter-crew tournament. Non-members have inter_trn
	/// reset to 0.
	/// </summary>
	private IEnumerator DisplayTournamentButton()
	{
		bool num = (PlayerPrefs.GetInt("inter_trn", 0) != 0) && (PlayerPrefs.GetInt("ntwrk_status", 0) != 0) && ZaldaLia.ClanSystem.ClanManager.Instance.IsMemberOfClan;
		m_interTournamentButton.SetActive(num);
		if (ZaldaLia.ClanSystem.ClanManager.Instance.IsMemberOfClan)
		{
			// Polls every kPointOneSeconds; while Ready stays false, the code below, including the
			// icon animation, does not run.
			while (!RYTournmentManager.Instance.Ready)
			{
				yield return RYConstants.kPointOneSeconds;
			}
			// `&` on two bools is a logical AND, so the button stays visible only when both the
			// saved flags and a live tournament agree.
			bool num2 = RYTournmentManager.Instance.CurrentInterCrewTournament != null;
			m_interTournamentButton.SetActive(num2 & num);
		}
		else
			PlayerPrefs.SetInt("inter_trn", 0);
		// Runs in both branches, but for clan members only after the manager has become ready.
		InterCrewIconAnimation();
	}

	/// <summary>
	/// Unlike the inter-crew button, no clan membership is needed, and the wait for Ready happens
	/// unconditionally.
	/// </summary>
	private IEnumerator IndividualTournament() {

		bool num = (PlayerPrefs.GetInt("indi_trn", 0) != 0) && (PlayerPrefs.GetInt("ntwrk_status", 0) != 0);
		while (!RYIndividualTournamentManager.Instance.Ready)
		{
			yield return RYConstants.kPointOneSeconds;
		}
		// LevelProgress.Count + 1 is the level about to be played: 9 completed entries gives 10,
		// which meets a required level of 10.
		bool num2 = RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament != null && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().GetIndividualTournamentRequiredLevel());
		m_individual_TournamentButton.SetActive(num2 & num);
		IndividualCrewIconAnimation();
	}

	/// <summary>
	/// Either a positive install reward or a positive referral reward opens ReferAFriend, with the
	/// current UI_STATE passed along. This step does not call ResetAnimation before the dialog.
	/// </summary>
	private IEnumerator PrePointerChecksReferral()
	{
		var getInstallReward = RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD;
		var getReferralReward = RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD;
		if (getInstallReward > 0 || getReferralReward > 0)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend, UI_STATE);
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksLocalNotification()
	{
		// check local notification first; no server interaction involved
		RYRemyExtraDataHolderManager.SharedInstance().CreditGiftThroungRewardNotif(false);
		if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF != null)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
		}
		else
		{
			// If no check sequence is executing, the coroutine ends here without a dialog and
			// without calling PrePointerChecks.
			if (m_prePointerCheckExecuting)
			{
				PrePointerChecks();
			}
		}
	}

	/// <summary>
	/// Uses the same gift dialog as the local-notification and Robinhood steps, with null data, so
	/// the dialog itself decides which credit to show.
	/// </summary>
	private IEnumerator PrePointerChecksSupportCredit()
	{
		// check support free credit
		if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT != null)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksRobinhood()
	{
		// Runs before the null check, so the check sees the Robinhood credit state this call
		// leaves.
		RYRobinHoodConfigManager.SharedInstance().AssignRobinhoodFreeCredit();
		if (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_ROBINHOOD != null)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit, null);
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksPush()
	{
		int start, interval, repeatCount;
		int level;
		start = RYConfigManager.SharedInstance().getPushStartLevel();
		interval = RYConfigManager.SharedInstance().getPushInterval();
		repeatCount = RYConfigManager.SharedInstance().getPushUIRepeatTime();
		level = (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		bool isReplayCheck = RYPushNotificationManager.isNotificationsEnabled();
		int shownCount = PlayerPrefs.GetInt("push_alert_shown_count", 0);
		int lastShownLevel = PlayerPrefs.GetInt("push_alert_last_shown_level", 0);
		bool hasShown = PlayerPrefs.GetInt("push_alert_shown", 0) != 0;

		// Called whatever values were read above, so this step never shows a dialog. yield break
		// ends the coroutine on its first step.
		PrePointerChecks();
		yield break;
	}

	private IEnumerator PrePointerChecksSpinWheel()
	{
		// Compares completed levels (no + 1) with the config threshold for free spins.
		var canAutoOpen = RYUserConfigManager.SharedInstance().LevelProgress.Count >= System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
		var totalTrialsUsed = RYUserConfigManager.SharedInstance().GetStopButtonCount();
		var restTrails = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
		var autoOpenSpinnerType = RYRobinhoodChurnConditionManager.SharedInstance().GetAutoOpenSpinnerType();
		if (canAutoOpen)
		{
			// Without a saved current time the auto-open is blocked. With a saved last-open date
			// it is allowed once per calendar day.
			if (PlayerPrefs.HasKey("current_time_new"))
			{
				if (PlayerPrefs.HasKey("robinhood_auto_open_spin_date")) 
				{
					var lastRobinhoodAutoOpenTime = System.Convert.ToInt64(PlayerPrefs.GetString("robinhood_auto_open_spin_date"));
					var time1 = new System.DateTime(lastRobinhoodAutoOpenTime);

					var CurrentDate = new System.DateTime(System.Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
					var time2 = new System.DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
					var time3 = new System.DateTime(time1.Year, time1.Month, time1.Day);

					// Only the dates are compared. A last open on day D at 23:00 blocks everything
					// on day D and allows day D+1.
					if (time2 <= time3)
						canAutoOpen = false;
				}
			}
			else canAutoOpen = false;
		}
		// Free trials must remain, so 3 trials with 2 used passes and 3 with 3 used fails. A
		// spinner type of eNone also blocks.
		if (canAutoOpen && restTrails > totalTrialsUsed && autoOpenSpinnerType != RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eNone)
		{
			yield return mWait03;
			Dictionary<string, System.Object> dictTosend = new Dictionary<string, System.Object>();
			dictTosend["from_prepointer"] = true;
			dictTosend["reward_for_auto_open"] = autoOpenSpinnerType;
			var userInterfaceData = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, dictTosend);
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpinWheel, userInterfaceData);
			if (PlayerPrefs.HasKey("current_time_new"))
			{
				var CurrentDate = new System.DateTime(System.Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
				// The current date is stored as a ticks string, which the day check above reads
				// back on later visits.
				PlayerPrefs.SetString("robinhood_auto_open_spin_date", CurrentDate.Ticks.ToString());
			}
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksFriendsBeaten()
	{	
		// check friends beaten dialog prerequisities
		bool canShowLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYUserConfigManager.SharedInstance().LevelProgress.Count);
		// Both scores must exist and the leaderboard must be allowed for the completed level
		// count.
		RYLeaderboardFriendInfo userHigherInfo = RYGamePlayer.SharedInstance().USER_HIGHER_SCORE;
		if (RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE != null
			&& userHigherInfo != null
			&& canShowLeaderBoard)
		{
			yield return mWait03;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FriendsBeaten, null);
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksLetsTeamUp()
	{
		//CREW : Let's team up
		if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew &&
			PlayerPrefs.GetInt("ShowLetsTeamUp", 0) == 0 &&
			!ZaldaLia.ClanSystem.ClanManager.Instance.IsMemberOfClan)
		{
			yield return mWait03;
			ResetAnimation();
			// The flag is set before the dialog opens, so this prompt appears at most once.
			PlayerPrefs.SetInt("ShowLetsTeamUp", 1);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.CrewLetsTeamUp, 1);
		}
		else
		{
			PrePointerChecks();
		}
	}
	private IEnumerator PrePointerChecksJoinCrew() {
	
		// showed means the upcoming level has reached the crew level. The later modulo picks every
		// required_int-th level from there, so a required level of 10 with an interval of 5 gives
		// 10, 15, 20.
		bool showed = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().GetCrewRequiredLevel();
		int required_int = RYConfigManager.SharedInstance().GetCrewRequiredIntervel();
		var per_day = RYConfigManager.SharedInstance().GetCrewPerDayShowCount();
		var nextShowLevel = PlayerPrefs.GetInt("JoinCrew_Perday_Limit", 0);
		// A saved next-display level overrides nextShowLevel and skips the interval branch.
		if (PlayerPrefs.HasKey("JoinCrew_NextDisplayLevel")) {
			nextShowLevel = PlayerPrefs.GetInt("JoinCrew_NextDisplayLevel", 0);
		}
		else if (showed && !ZaldaLia.ClanSystem.ClanManager.Instance.IsMemberOfClan 
			&& ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - RYConfigManager.SharedInstance().GetCrewRequiredLevel()) % required_int == 0) && per_day >= nextShowLevel)
		{
			PlayerPrefs.GetInt("JoinCrew_NextDisplayLevel", RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		}
		// Reached on every path, so this step never opens a dialog.
		PrePointerChecks();
		yield break;
	}

	private IEnumerator PrePointerChecksNewGameAlert()
	{
		if (PlayerPrefs.GetInt("NewGameAlertShownOnce", 0) == 0 &&
			RYConfigManager.SharedInstance().getLevelForNewGameAlert() <= RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 &&
			RYConfigManager.SharedInstance().isNewGameAlertShow())
		{
			// The flag is set before the wait, so it stays recorded even if the coroutine is
			// stopped during the delay.
			PlayerPrefs.SetInt("NewGameAlertShownOnce", 1);
			yield return mWait03;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewGameAlertScreen, 1);
		}
		else
		{
			PrePointerChecks();
		}
	}

    private IEnumerator PrePointerChecksRateUs()
	{
		var start = RYConfigManager.SharedInstance().getRateUsStartLevel();
		var interval = RYConfigManager.SharedInstance().getRateUsInterval();
		var rewardcount = RYConfigManager.SharedInstance().getRateUsRewardCount();

		var level = (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		PlayerPrefs.SetInt("rate_us", 1);
		var status = PlayerPrefs.GetInt("rate_us", 0);
		var display = false;
		// When status is 0, the level test passes at level start and at multiples of start +
		// interval: start 5 with interval 10 gives 5, 15, 30.
		if (RYUserConfigManager.SharedInstance().animateLevelCell())
			display = status == 0 && (level == start || level % (start + interval) == 0);

		if (display)
		{
			yield return mWait03;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RateUs, null);
		}
		else
		{
			PrePointerChecks();
		}
	}

	private IEnumerator PrePointerChecksEnterName()
	{
		var currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
		if (currentUI != null)
		{
			var STATE = currentUI.UI_STATE;
		}
		var levelplayed = RYUserConfigManager.SharedInstance().LevelProgress.Count;
		// Marks the name dialog as having appeared, then continues the checks without showing
		// anything.
		PlayerPrefs.SetInt("enter_name_dialogue_appeared", 1);
		PrePointerChecks();
		yield break;
	}

	private IEnumerator PrePointerChecksVersionUpgrade()
	{
		// SHOULD_DISPLAY_VERSION_UPGRADE is tested first. Both flags open the same simple dialog
		// with VERSION_UPGRADE_SIMPLE_UI_DETAIL, without calling ResetAnimation.
		if (RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
		}
		else if (RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
		}
		else
		{
			PrePointerChecks();
		}
	}
}
