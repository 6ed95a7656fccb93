using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class RYLevelMapScreen : RYUserInterface
{
#if PARTIAL_HALF_NOT_IN_FIRST_COMMIT
	private sealed partial class CheckForRateUsIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		/// <summary>
		/// Hand-written coroutine step. State 0 runs the check, state 1 resumes after the yielded
		/// wait, and -1 means finished. Once finished, any later call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = fdt;
			RYLevelMapScreen ryLevelMapScreen = fdv;
			switch (num)
			{
			case 0:
			{
				fdt = -1;
				Debug.Log((object)"devlog--设置联系我们--CheckForRateUs");
				int rateUsStartLevel = RYConfigManager.SharedInstance().getRateUsStartLevel();
				int rateUsInterval = RYConfigManager.SharedInstance().getRateUsInterval();
				RYConfigManager.SharedInstance().getRateUsRewardCount();
				// The count of completed levels plus one gives the level the player is about to
				// play.
				int num2 = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
				PlayerPrefs.SetInt("rate_us", 1);
				int @int = PlayerPrefs.GetInt("rate_us", 0);
				bool flag = false;
				if (RYUserConfigManager.SharedInstance().animateLevelCell())
				{
					// For example, with a start level of 10 and an interval of 5, this matches
					// level 10 and then every multiple of 15 (15, 30, 45 and so on). Level 10
					// itself is not a multiple of 15, so it only passes through the first test.
					flag = (@int == 0 && (num2 == rateUsStartLevel || num2 % (rateUsStartLevel + rateUsInterval) == 0));
				}
				// When the prompt is due, the chain stops here and does not call PrePointerChecks.
				// Otherwise the next check runs at once.
				if (flag)
				{
					// The pause lets the map settle before the prompt appears.
					fdu = ryLevelMapScreen.mWait03;
					fdt = 1;
					return true;
				}
				ryLevelMapScreen.PrePointerChecks();
				return false;
			}
			case 1:
				fdt = -1;
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RateUs, null);
				return false;
			default:
				return false;
			}
		}

		/// <summary>
		/// Returns the wait object last yielded, which the coroutine runner waits on.
		/// </summary>
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return fdu;
			}
		}

		/// <summary>
		/// These iterators run once only, so they cannot be restarted.
		/// </summary>
		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return fdu;
			}
		}
	}
#endif

	private sealed class CheckForEnterNameIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForEnterNameIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// This check performs no waiting. It records that the name dialogue has appeared and
		/// always passes on to the next check.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			if (num != 0)
			{
				return false;
			}
			state = -1;
			Debug.Log((object)"devlog--主界面是否显示UICrewEnterNameIndividual");
			RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
			if (currentUI != null)
			{
				_ = currentUI.UI_STATE;
			}
			_ = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			// Setting this flag every time means later reads of it always find 1.
			PlayerPrefs.SetInt("enter_name_dialogue_appeared", 1);
			ryLevelMapScreen.PrePointerChecks();
			return false;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForGenericVersionUpgradeIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForGenericVersionUpgradeIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// There are two ways to reach the same upgrade dialogue. SHOULD_DISPLAY_VERSION_UPGRADE
		/// wins and resumes in state 1. IS_VERSION_UPGRADED is tested only when the first is false,
		/// and it resumes in state 2.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForGenericVersionUpgrade");
				if (RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE)
				{
					current = ryLevelMapScreen.mWait02;
					state = 1;
					return true;
				}
				break;
			case 1:
				state = -1;
				RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
				return false;
			case 2:
				state = -1;
				RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
				return false;
			}
			// This point is reached only from state 0 via the break, never after a resume.
			if (RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED)
			{
				current = ryLevelMapScreen.mWait02;
				state = 2;
				return true;
			}
			ryLevelMapScreen.PrePointerChecks();
			return false;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForAchievementIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForAchievementIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// GAME_LAUNCH_NOTIFICATION_ID is reset to -1 on both paths, whether or not the dialogue
		/// shows. This keeps a launch notification from being handled twice.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
				state = -1;
				if (!RYRemyExtraDataHolderManager.SharedInstance().ShouldShowAchievementDialogue())
				{
					ryLevelMapScreen.PrePointerChecks();
					RYRemyExtraDataHolderManager.SharedInstance().GAME_LAUNCH_NOTIFICATION_ID = -1;
					return false;
				}
				current = ryLevelMapScreen.mWait02;
				state = 1;
				return true;
			case 1:
			{
				state = -1;
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				// from_prepointer tells the achievement screen it was opened by this chain of
				// checks.
				dictionary["from_prepointer"] = true;
				UserInterfaceCommunicationData objCommunicationData = new UserInterfaceCommunicationData(ryLevelMapScreen.UI_STATE, AlertStatus.eNuetral, dictionary);
				// The map animation is reset before the other screen is shown, so it does not
				// carry on behind it.
				ryLevelMapScreen.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AchievementUIScreen, objCommunicationData);
				RYRemyExtraDataHolderManager.SharedInstance().GAME_LAUNCH_NOTIFICATION_ID = -1;
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForBoosterUnlockIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForBoosterUnlockIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// This check always pauses first and tests afterwards, so it costs one wait even when no
		/// booster is shown.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForBoosterUnlock");
				current = ryLevelMapScreen.mWait02;
				state = 1;
				return true;
			case 1:
			{
				state = -1;
				int num2 = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
				int num3 = -1;
				if (RYUserConfigManager.SharedInstance().animateLevelCell() && RYRemyExtraDataHolderManager.SharedInstance().NEW_BOOSTER_CLAIM)
				{
					// The level about to be played decides which booster is unlocked. A result of
					// -1 means none.
					num3 = RYVirtualItemDetailManager.SharedInstance().GetBoosterUnlockedAtLevel(num2);
				}
				// The claim flag is cleared on every path, so a given unlock is offered at most
				// once.
				RYRemyExtraDataHolderManager.SharedInstance().NEW_BOOSTER_CLAIM = false;
				if (num3 != -1)
				{
					RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewBoosterScreen, num3);
				}
				else
				{
					ryLevelMapScreen.PrePointerChecks();
				}
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForMoreLevelsToComeIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForMoreLevelsToComeIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// This shows the more-levels notice once the player has finished the last level the map
		/// can display.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
			{
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForMoreLevelsToCome");
				// Levels are grouped 20 per city. For example, 95 levels gives Ceil(95 / 20) = 5
				// cities.
				int num4 = Convert.ToInt32(Mathf.Ceil((float)RYConfigManager.SharedInstance().getTotalLevelCount() / 20f));
				List<int> citiesDisplayOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();
				// The count is capped by the cities actually listed. With 4 cities the cap is 4 ×
				// 20 = 80, so the notice is tied to level 80 even if more levels are configured.
				int num5 = Mathf.Min(num4, citiesDisplayOrder.Count);
				num5 *= 20;
				// Both things must hold: progress must be exactly at the cap, and the level just
				// completed must be the cap. Simply sitting at the cap after replaying does not
				// trigger it.
				bool flag = num5 == RYRemyExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED;
				if (RYUserConfigManager.SharedInstance().LevelProgress.Count == num5 && flag)
				{
					current = ryLevelMapScreen.mWait02;
					state = 1;
					return true;
				}
				ryLevelMapScreen.PrePointerChecks();
				return false;
			}
			case 1:
			{
				state = -1;
				ryLevelMapScreen.m_isMoreLevelsIndication = true;
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
				dictionary["title"] = "more_level_indication_title";
				dictionary["desc"] = "more_level_indication_desc";
				dictionary["bob_animation_name"] = "encouraging";
				RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
				// Clearing LAST_LEVEL_COMPLETED stops the notice from showing again on the next
				// return to the map.
				RYRemyExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED = 0;
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForSubscriptionInfoIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		private Dictionary<string, object> dictionary;

		[DebuggerHidden]
		public CheckForSubscriptionInfoIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// The three subscription notices are tested in priority order: expired, free trial ended,
		/// auto-renewed. Only the first that applies is shown per pass.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForSubscriptionInfo");
				// The dictionary is created before the wait and filled after it, so the resumed
				// state adds to the same instance. It is a fresh dictionary on each run, so the
				// Add calls cannot hit duplicate keys.
				dictionary = new Dictionary<string, object>();
				dictionary.Add("from_prepointer", true);
				if (RYSubscriptionManager.SharedInstance().CanShowSubscriptionExpiredUI())
				{
					current = ryLevelMapScreen.mWait02;
					state = 1;
					return true;
				}
				break;
			case 1:
			{
				state = -1;
				// Subscription details are read after the pause, so they reflect the state at
				// display time rather than at check time.
				dictionary.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
				string value = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
				string localizedString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_timeexpire");
				dictionary.Add("localized_title", string.Format(localizedString, value));
				localizedString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_timeexpire");
				dictionary.Add("localized_desc", string.Format(localizedString, value));
				UserInterfaceCommunicationData objCommunicationData3 = new UserInterfaceCommunicationData(ryLevelMapScreen.UI_STATE, AlertStatus.eNuetral, dictionary);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, objCommunicationData3);
				return false;
			}
			case 2:
			{
				state = -1;
				dictionary.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
				string value2 = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
				string text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_freetrialexpire");
				// Unlike the other two notices, the free-trial title is used as is, without the
				// pack name formatted into it.
				dictionary.Add("localized_title", text);
				text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_freetrialexpire");
				dictionary.Add("localized_desc", string.Format(text, value2));
				UserInterfaceCommunicationData objCommunicationData2 = new UserInterfaceCommunicationData(ryLevelMapScreen.UI_STATE, AlertStatus.eNuetral, dictionary);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, objCommunicationData2);
				return false;
			}
			case 3:
			{
				state = -1;
				dictionary.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
				string value3 = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
				string localizedString2 = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_packrenewd");
				dictionary.Add("localized_title", string.Format(localizedString2, value3));
				localizedString2 = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_packrenewd");
				dictionary.Add("localized_desc", string.Format(localizedString2, value3));
				UserInterfaceCommunicationData objCommunicationData = new UserInterfaceCommunicationData(ryLevelMapScreen.UI_STATE, AlertStatus.eNuetral, dictionary);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, objCommunicationData);
				return false;
			}
			}
			// These branches are reached only from state 0 via the break, and only when the
			// expired notice does not apply.
			if (RYSubscriptionManager.SharedInstance().CanShowFreeTrialExpiredUI())
			{
				current = ryLevelMapScreen.mWait02;
				state = 2;
				return true;
			}
			if (RYSubscriptionManager.SharedInstance().CanShowSubscriptnAutoRenewUI())
			{
				current = ryLevelMapScreen.mWait02;
				state = 3;
				return true;
			}
			ryLevelMapScreen.PrePointerChecks();
			return false;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForSubscriptionDailyLoginIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForSubscriptionDailyLoginIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
				state = -1;
				// No gold for today means there is nothing to claim, so the chain moves on.
				if (RYSubscriptionManager.SharedInstance().GoldAwardCountForCurrentDay() <= 0)
				{
					ryLevelMapScreen.PrePointerChecks();
					return false;
				}
				Debug.Log((object)"devlog--主界面显示每日登陆");
				current = ryLevelMapScreen.mWait02;
				state = 1;
				return true;
			case 1:
				state = -1;
				ryLevelMapScreen.ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionDialyLogin, null);
				return false;
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForGiftTutorialIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		private Dictionary<string, object> objDictionaryDetail;

		private Dictionary<string, GiftType> dictGiftBoxDetail;

		[DebuggerHidden]
		public CheckForGiftTutorialIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForGiftTutorial");
				// This flag is stored and never cleared in this code. After the gift screen has
				// auto-opened once, this check always passes straight through.
				if (PlayerPrefs.GetInt("auto_open_reward_screen", 0) != 0)
				{
					ryLevelMapScreen.PrePointerChecks();
					return false;
				}
				if (!RYGiftManager.SharedInstance().IsTimedGiftBoxIsAvailableForPopUp())
				{
					ryLevelMapScreen.PrePointerChecks();
					return false;
				}
				objDictionaryDetail = new Dictionary<string, object>();
				dictGiftBoxDetail = new Dictionary<string, GiftType>();
				current = ryLevelMapScreen.mWait02;
				state = 1;
				return true;
			case 1:
				state = -1;
				// The gift level is used as the key, plus an auto_open marker key. Both map to the
				// timed-gift type for the reward screen.
				dictGiftBoxDetail.Add(RYGiftManager.SharedInstance().LAST_GIFT_LEVEL.ToString(), GiftType.eTimedGift);
				dictGiftBoxDetail.Add("auto_open", GiftType.eTimedGift);
				PlayerPrefs.SetInt("auto_open_reward_screen", 1);
				ryLevelMapScreen.ResetAnimation();
				objDictionaryDetail.Add("server_config_data", dictGiftBoxDetail);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardLevelMapScreen, objDictionaryDetail);
				// The dictionaries are dropped once handed over, so this iterator keeps no
				// reference to them.
				objDictionaryDetail = null;
				dictGiftBoxDetail = null;
				return false;
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForAppleWatchCreditIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForAppleWatchCreditIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			case 0:
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForAppleWatchCredit");
				// Credit is skipped when the next level is below the configured start level, or
				// when none of the seven stored reward counts is positive. A single positive count
				// is enough to show it.
				if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < RYConfigManager.SharedInstance().AppleWatchRewardsClaimStartLevel() || (PlayerPrefs.GetInt("appleWatch_Picker", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_Swaper", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_ColorBomb", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_Heart", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_UnlimitedHeart", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_Golds", 0) <= 0 && PlayerPrefs.GetInt("appleWatch_Stars", 0) <= 0))
				{
					// Fresh rewards are requested only on the skip path, not when a credit is
					// about to be shown.
					RYConfigUpdateManager.SharedInstance().DownloadAppleWatchRewards();
					ryLevelMapScreen.PrePointerChecks();
					return false;
				}
				current = ryLevelMapScreen.mWait02;
				state = 1;
				return true;
			case 1:
				state = -1;
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AppleWatchRewardCredit, null);
				return false;
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForSpecialEventAutoPopUpIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForSpecialEventAutoPopUpIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			switch (num)
			{
			default:
				return false;
			case 0:
			{
				state = -1;
				Debug.Log((object)"devlog--主界面是否显示--CheckForSpecialEventAutoPopUp");
				// Cleared on every run. It becomes true only when this check opens the event.
				ryLevelMapScreen.m_fromSpecialEventAutoOpen = false;
				// Convert.ToInt16 throws an OverflowException if the configured level is outside
				// -32768 to 32767.
				int buttonOnLevel = Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
				int nextLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
				// The popup needs all of these: a stored current_time_new, a reached button level,
				// the config allowing auto display, both shown-once flags unset, the timer flag at
				// 0, and an event that is neither over nor expired before starting.
				if (PlayerPrefs.HasKey("current_time_new") && nextLevel >= buttonOnLevel && RYConfigManager.SharedInstance().ShouldAutoDisplaySpecialEvent() && PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 0 && PlayerPrefs.GetInt("specialEventAutoPopUpShownOnce", 0) == 0 && PlayerPrefs.GetInt("SpecialEventTimer", 0) == 0 && !RYSpecialEventManager.SharedInstance().EventOver() && !RYSpecialEventManager.SharedInstance().IsEventNotStartedAndExipred())
				{
					current = ryLevelMapScreen.mWait02;
					state = 1;
					return true;
				}
				// When there is no popup, the event button state is still refreshed before the
				// chain moves on.
				ryLevelMapScreen.CheckSpecialEvent();
				ryLevelMapScreen.PrePointerChecks();
				return false;
			}
			case 1:
				state = -1;
				// This is set before the click handler runs, so the handler sees that the open
				// came from this chain.
				ryLevelMapScreen.m_specialEventPrePointerMove = true;
				ryLevelMapScreen.OnClickSpecialEventButton();
				ryLevelMapScreen.m_fromSpecialEventAutoOpen = true;
				// Marks the popup as shown, so that the condition above fails on every later pass.
				PlayerPrefs.SetInt("specialEventAutoPopUpShownOnce", 1);
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

	private sealed class CheckForLevelProgressIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		[DebuggerHidden]
		public CheckForLevelProgressIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// This check performs no waiting and always passes on to the next check.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = state;
			RYLevelMapScreen ryLevelMapScreen = self;
			if (num != 0)
			{
				return false;
			}
			state = -1;
			_ = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			ryLevelMapScreen.PrePointerChecks();
			return false;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}
	}

#if PARTIAL_HALF_NOT_IN_FIRST_COMMIT
	private sealed partial class ForcedAnimationIterator : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;

		private object current;

		public RYLevelMapScreen self;

		private int index;

		[DebuggerHidden]
		public ForcedAnimationIterator(int state)
		{
			this.state = state;
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	}
#endif
}
