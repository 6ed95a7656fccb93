using System;
using System.Linq;
using System.Reflection;
using Almevia;
using Almevia.UserInterface;
using HeadlessEngine = UnityEngine.HeadlessEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Screens opened from the level map through their own buttons (or their own automatic opening), used, and closed back to the map.
	[Collection("Engine")]
	public class LevelMapScreensTests
	{
		static RYLevelMapScreen Map => UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>();

		internal static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		static bool MapIdle => Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && (bool)Get(Map, "m_canTakeButtonsClick") && !(bool)Get(Map, "isAnimating") && RYChunkManager.SharedInstance().getLevelClickAlow();

		internal static void Shows(UserInterfaceStates state)
		{
			Assert.True(Until(() => Screen == state && !Ui.UI_ANIMATION_STATUS, 900), "no " + state + ", screen " + Screen);
		}

		// The chef of the chef screen's ring picked once loaded: its upgrade panel shows and settles.
		internal static RYChefDescriptionScreen PickChef(int ringIndex)
		{
			RYChefDescriptionScreen chefs = UnityEngine.Object.FindObjectOfType<RYChefDescriptionScreen>();
			RYRingController ring = chefs.GetComponentsInChildren<RYRingController>()[ringIndex];
			Assert.True(Until(() => (bool)Get(ring, "isChefLoaded"), 300), "chef not loaded");
			ring.OnClickedChefSelectButton();
			Assert.True(Until(() => chefs.mChefUpgradeUI.gameObject.activeSelf && !chefs.isScreenMoveFinish(), 300), "no upgrade panel");
			Assert.True(Until(() => !chefs.mChefUpgradeUI.IsAnimationRunning(), 300), "the upgrade panel did not settle");
			return chefs;
		}

		// The idle map's chef button tapped: the chef screen opens and the chef of its ring's index is picked.
		internal static RYChefDescriptionScreen ChefFromMap(int ringIndex)
		{
			ToMap().OnClickChefUpgradeUIButton();
			Shows(UserInterfaceStates.ChefDescriptionScreen);
			return PickChef(ringIndex);
		}

		// A player who has won the first levels (with 2, 3, 1, 2, 3... stars, saved as the game saves a won level),
		// started again: the map idle, or the screen wanted shown by the map.
		static RYLevelMapScreen Reached(int levels, UserInterfaceStates wanted = UserInterfaceStates.NoState)
		{
			Start();
			for (int l = 1; l <= levels; l++)
				RYUserConfigManager.SharedInstance().SaveLevelProgress(l, 0, 1000, l % 3 + 1, true);
			return Restart(wanted);
		}

		// The game started again; the map's other pop-ups on the way in are closed with their back button.
		static RYLevelMapScreen Restart(UserInterfaceStates wanted = UserInterfaceStates.NoState)
		{
			Start();
			return ToMap(wanted);
		}

		// The map's pop-ups closed with their back button until the map is idle, or the one wanted shows.
		internal static RYLevelMapScreen ToMap(UserInterfaceStates wanted = UserInterfaceStates.NoState)
		{
			int idle = 0;
			Until(() =>
			{
				if (Screen == wanted && !Ui.UI_ANIMATION_STATUS) return true;
				if (Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && idle++ % 30 == 29)
				{
					if (Screen == UserInterfaceStates.DailyLoginScreen) TapDailyLogin();
					else Ui.CURRENT_UI.OnBackButtonClick();
				}
				return wanted == UserInterfaceStates.NoState && MapIdle && ++idle > 60;
			}, 1500, wanted == UserInterfaceStates.NoState ? 0 : 2);
			Assert.True(wanted == UserInterfaceStates.NoState ? MapIdle : Screen == wanted, "map not idle or no " + wanted + ", screen " + Screen);
			return Map;
		}

		// Back to the map, which takes the next tap (the settings button opens settings again).
		internal static void BackOnMap(RYLevelMapScreen map)
		{
			Assert.True(Until(() => MapIdle, 900), "not back on the map, screen " + Screen);
			map.OnClickSettingButton();
			Shows(UserInterfaceStates.Settings);
			Ui.CURRENT_UI.OnBackButtonClick();
			Assert.True(Until(() => MapIdle, 900), "settings did not close, screen " + Screen);
		}

		// The player taps the screen's panels (its back button) as they come, until it has closed.
		static void TapUntilClosed(Almevia.UserInterface.RYUserInterface screen, Action tap = null)
		{
			int f = 0;
			Assert.True(Until(() =>
			{
				if (++f % 30 == 0 && screen != null && screen.gameObject.activeInHierarchy) (tap ?? screen.OnBackButtonClick)();
				return !screen.gameObject.activeInHierarchy;
			}, 1500), screen.GetType().Name + " did not close, screen " + Screen);
			ToMap();
		}

		[Fact]
		public void EachWonLevelOnTheMapShowsItsStarsAsMedals()
		{
			Logged(() =>
			{
				Reached(5);
				var cells = UnityEngine.Object.FindObjectsOfType<RYLevelController>().ToDictionary(c => (int)Get(c, "LevelNo"));
				for (int l = 1; l <= 5; l++)
					Assert.Equal(l % 3 + 1, ((RYLevelMapMedals)Get(cells[l], "medalObj")).m_medals.Count(m => m.gameObject.activeSelf));
			});
		}

		[Fact]
		public void SettingsStoresItsTogglesOpensAboutUsAndReferAFriendAndTellsOfAFailedRestore()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				map.OnClickSettingButton();
				Shows(UserInterfaceStates.Settings);
				RYUIScreenSettings settings = UnityEngine.Object.FindObjectOfType<RYUIScreenSettings>();
				settings.OnClickMusic();
				Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("music_enabled", 1));
				settings.OnClickNotification();
				Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("isEnableNotification", 1));
				settings.OnClickAboutUS();
				Shows(UserInterfaceStates.AboutUsScreen);
				Ui.CURRENT_UI.OnBackButtonClick();
				Shows(UserInterfaceStates.Settings);
				settings.OnClickReferAFriend();
				Shows(UserInterfaceStates.ReferAFriend);
				// Its rewards for one friend and for three (reward_details: 50 gold bars a friend).
				RYUIReferAFriend refer = UnityEngine.Object.FindObjectOfType<RYUIReferAFriend>();
				Assert.Equal("50", ((TMPro.TextMeshProUGUI)Get(refer, "mRewardAmountForReferingOneUser")).text);
				Assert.Equal("150", ((TMPro.TextMeshProUGUI)Get(refer, "mRewardAmountForReferingThreeUser")).text);
				refer.OnClickExitButton();
				Shows(UserInterfaceStates.Settings);
				// The billing stand-in restores nothing: the failure's slide-in dialogue, closed by its button.
				settings.OnClickRestorePurchase();
				Assert.True(Until(() => Ui.mSimpleDialogue.gameObject.activeSelf, 60), "no restore failure dialogue");
				Ui.mSimpleDialogue.OnCloseButtonClick();
				Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 300), "the failure dialogue stayed");
				settings.OnBackButtonClick();
				BackOnMap(map);
			});
		}

		[Fact]
		public void TheChefButtonOpensTheChefsAPickedChefShowsItsUpgradePanelAndCloseReturnsToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				RYChefDescriptionScreen chefs = ChefFromMap(1);
				Assert.Equal(RYChefDetailManager.SharedInstance().GetAllChefIds()[1], (int)Get(chefs, "mSelectedChefId"));
				chefs.mChefUpgradeUI.OnInfoButtonClicked();
				Assert.True(Until(() => chefs.mChefInfoUI.gameObject.activeSelf && !chefs.mChefUpgradeUI.gameObject.activeSelf, 300), "no info panel");
				HeadlessEngine.RunFrames(60);
				chefs.OnPressedCloseButton(false);
				BackOnMap(map);
			});
		}

		[Fact]
		public void ALevelTappedWithNoLivesOpensGetMoreLivesWhereGoldBuysAFullSetAtTheHeartsPrice()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				RYEnergyController energy = RYEnergyController.SharedInstance();
				for (int i = 0; i < 5; i++) GameEventManager.Instance.onEventReduceEnergySuccess();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				user.SetUserBalance(CurrencyType.eGoldBars, 1000);
				TapLevel(3);
				Shows(UserInterfaceStates.GetMoreLivesPopUp);
				UnityEngine.Object.FindObjectOfType<RYUIScreenNoMoreLives>().OnClickBuyLives();
				Assert.True(energy.IsEnergyFull());
				// Five hearts at the shipped price of one (virtual item 11).
				Assert.Equal(950, user.GetUserBalance(CurrencyType.eGoldBars));
				BackOnMap(map);
			});
		}

		[Fact]
		public void UnlimitedLivesCountDownOnTheMapAndEnd()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				RYUnlimitedLivesManager lives = RYUnlimitedLivesManager.SharedInstance();
				lives.AddUnlimitedLives(1);
				var timer = (TMPro.TextMeshProUGUI)Get(map, "m_unlimitedLivesTimerText");
				Assert.True(Until(() => timer.text != "", 30), "no countdown");
				// The period's end, brought to a second from now, read again as the game reads it.
				UnityEngine.PlayerPrefs.SetString("UnlimitedLives_EndTime", DateTime.Now.AddSeconds(1).ToBinary().ToString());
				Assert.True(lives.IsUnlimitedLivesEnabled());
				Assert.True(Until(() => timer.text == "", 100, 20), "the countdown did not end");
				Assert.False(lives.IsUnlimitedLivesEnabled());
				BackOnMap(map);
			});
		}

		// Its panels tapped as they come: the intro's, the day's (tap anywhere), then the one that closes it.
		static void TapDailyLogin()
		{
			RYUIScreenDailyLogin login = UnityEngine.Object.FindObjectOfType<RYUIScreenDailyLogin>();
			RYUserConfigManager user = RYUserConfigManager.SharedInstance();
			bool Shown(string panel) => ((UnityEngine.GameObject)Get(login, panel)).activeSelf;
			if (!user.IsDailyLoginIntroDone()) { if (Shown("mOnClikIntroContinuePanel")) login.OnClickIntroContinue(); }
			else if (!user.IsDailyLoginClaimedForToday()) { if (Shown("mOnClickAnywherePanel")) login.OnClickAnyWhere(); }
			else if (Shown("mOnClickSkipPanel")) login.OnClickSkipPanel();
		}

		// Needs the stand-in game server (GAME_SERVER) for the server's day.
		[Fact]
		public void DailyLoginClaimsEachDayOfTheWeekOnceOnTheNextServerDayAndTheEighthStartsANewWeek()
		{
			Logged(() =>
			{
				Reached(2, UserInterfaceStates.DailyLoginScreen);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				long gold = user.GetUserBalance(CurrencyType.eGoldBars);
				// The first day's intro (opened with confetti) left with back, and back on each next panel: day 1 is paid once.
				RYUIScreenDailyLogin login = UnityEngine.Object.FindObjectOfType<RYUIScreenDailyLogin>();
				Assert.True(Until(() => ((UnityEngine.ParticleSystem)Get(login, "mConfettiCommon")).isPlaying && ((UnityEngine.GameObject)Get(login, "mOnClikIntroContinuePanel")).activeSelf, 600), "no intro");
				TapUntilClosed(login);
				Assert.Equal(RewardClaimStatus.eClaimed, user.GetLoginRewardClaimStatusForDay(0));
				Assert.Equal(gold + 50, user.GetUserBalance(CurrencyType.eGoldBars));

				// Each next day by the server's clock (the day claimed moved back one day) is claimed once.
				long Claim(CurrencyType currency)
				{
					user.SetDailyLoginSavedDate(DateTime.Parse(user.GetDailyLoginSavedDate()).AddDays(-1).ToString());
					HeadlessEngine.Quit();
					Restart(UserInterfaceStates.DailyLoginScreen);
					user = RYUserConfigManager.SharedInstance();
					long before = user.GetUserBalance(currency);
					TapUntilClosed(UnityEngine.Object.FindObjectOfType<RYUIScreenDailyLogin>(), TapDailyLogin);
					return user.GetUserBalance(currency) - before;
				}
				Assert.Equal(5, Claim(CurrencyType.eStars));
				Assert.Equal(RewardClaimStatus.eClaimed, user.GetLoginRewardClaimStatusForDay(1));
				for (int day = 3; day <= 6; day++) Assert.Equal(day == 4 ? 100 : 0, Claim(CurrencyType.eGoldBars));
				// Day 7, the giant cauldron's 200 gold; day 8 is day 1 of a new week.
				Assert.Equal(200, Claim(CurrencyType.eGoldBars));
				Assert.Equal(50, Claim(CurrencyType.eGoldBars));
				Assert.Equal(RewardClaimStatus.eClaimed, user.GetLoginRewardClaimStatusForDay(0));
				Assert.Equal(RewardClaimStatus.eCannotClaimYet, user.GetLoginRewardClaimStatusForDay(1));
				BackOnMap(Map);
			});
		}

		[Fact]
		public void TheSpinButtonOpensTheWheelWhoseSpinCreditsTheRewardItStopsOnAndWhoseNextSpinsCostGold()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				long gold = user.GetUserBalance(CurrencyType.eGoldBars), stars = user.GetUserBalance(CurrencyType.eStars);
				int hearts = RYEnergyController.SharedInstance().GetCurrentEnergy();
				map.OnSpinButtonClick();
				Shows(UserInterfaceStates.SpinWheel);
				RYUISpinWheel wheel = UnityEngine.Object.FindObjectOfType<RYUISpinWheel>();
				wheel.OnClickSpinButton();
				HeadlessEngine.RunFrames(60);
				wheel.OnClickSpinButton();
				HeadlessEngine.RunFrames(300);
				Assert.True(user.GetUserBalance(CurrencyType.eGoldBars) > gold || user.GetUserBalance(CurrencyType.eStars) > stars
					|| RYEnergyController.SharedInstance().GetCurrentEnergy() > hearts || RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled()
					|| user.GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) > 0, "nothing credited");
				// The prize collected; the next spin costs gold (game_settings: 10, then 5 more a spin), less any gold it wins.
				wheel.OnClickEmptyObject();
				HeadlessEngine.RunFrames(60);
				Assert.Equal("10", ((TMPro.TextMeshProUGUI)Get(wheel, "mExtraGoldForSpinText")).text);
				wheel.OnClickSpinButton();
				HeadlessEngine.RunFrames(60);
				gold = user.GetUserBalance(CurrencyType.eGoldBars);
				wheel.OnClickSpinButton();
				Assert.Contains(user.GetUserBalance(CurrencyType.eGoldBars) - gold, new long[] { -10, 50 - 10, 25 - 10 });
				HeadlessEngine.RunFrames(300);
				// Too little gold for the third: the spin button opens the gold shop, which closes back to the wheel.
				user.SetUserBalance(CurrencyType.eGoldBars, 5);
				wheel.OnClickEmptyObject();
				HeadlessEngine.RunFrames(60);
				wheel.OnClickSpinButton();
				Shows(UserInterfaceStates.ShopGoldbarUIScreen);
				Ui.CURRENT_UI.OnBackButtonClick();
				Shows(UserInterfaceStates.SpinWheel);
				TapUntilClosed(wheel);
			});
		}

		// Needs the stand-in game server (GAME_SERVER): the timed gift runs on the server's clock.
		[Fact]
		public void TheTimedGiftAppearsOnALevelAheadAndIsClaimedWhenTheMapOpensThatLevel()
		{
			Logged(() =>
			{
				// gift_config: once a level is won, a timed gift (a swapper) on level 3.
				RYLevelMapScreen map = Reached(1);
				RYGiftController gift = null;
				Assert.True(Until(() => (gift = UnityEngine.Object.FindObjectsOfType<RYGiftController>().FirstOrDefault(g => g.GetMyType() == GiftType.eTimedGift && g.GetMyLevel() == 3)) != null, 900, 2), "no timed gift on the map");
				// Its box shows the gift's time left, and counts down with it while the map is not dragged.
				string Label() => ((TMPro.TextMeshPro)Get(gift, "timerText")).text;
				string shown = Label();
				Assert.Equal(RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER), shown);
				Assert.True(Until(() => Label() != shown, 150), "the gift's time stays " + shown);
				Assert.Equal(RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER), Label());
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				int swappers = user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
				// Level 2 won: the map opens level 3, whose gift comes first.
				WinAndContinue();
				ToMap(UserInterfaceStates.RewardOpenLevelMapScreen);
				Assert.True(user.isGiftClaimedForLevel(GiftType.eTimedGift, 3));
				Assert.Equal(swappers + 1, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper));
				TapUntilClosed(Ui.CURRENT_UI);
				BackOnMap(map);
			});
		}

		[Fact]
		public void TheChefJournalOpensAfterLevelOneIsWonAndItsDaysRewardIsCollectedIntoTheStars()
		{
			Logged(() =>
			{
				Start();
				WinAndContinue();
				// chef_journal: day 1 is level 1, whose one task the win does; the level's stars wait in the journal.
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				int reward = user.GetChefJournalStar();
				Assert.True(reward > 0);
				long stars = user.GetUserBalance(CurrencyType.eStars);
				RYLevelMapScreen map = ToMap(UserInterfaceStates.ChefJournal);
				RYUIJournal journal = UnityEngine.Object.FindObjectOfType<RYUIJournal>();
				// Its collect button, then the reward screen's tap to start the next day, which the journal has not: it closes.
				TapUntilClosed(journal, CloseTop);
				Assert.Equal(stars + reward, user.GetUserBalance(CurrencyType.eStars));
				Assert.Equal(0, user.GetChefJournalStar());
				BackOnMap(map);
			});
		}

		[Fact]
		public void AFriendsBeatenShareGoesToTheFacebookLogInWhoseCancelIsToldAndTheScreenClosesToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				// As the map's pass shows it for a friend beaten.
				Ui.DisplayUserInterface(UserInterfaceStates.FriendsBeaten);
				Shows(UserInterfaceStates.FriendsBeaten);
				RYFriendsBeaten beaten = UnityEngine.Object.FindObjectOfType<RYFriendsBeaten>();
				// game_settings enables sharing; the player is not logged in to Facebook, so the share logs in first.
				Assert.True(((UnityEngine.GameObject)Get(beaten, "mShareButton")).activeSelf);
				beaten.OnClickShare();
				Assert.Equal(UserInterfaceStates.FBLoginLevelMap, Screen);
				// The stand-in's log-in comes back cancelled: the failure is told over the friends beaten screen.
				Assert.True(Until(() => Screen == UserInterfaceStates.FriendsBeaten && Ui.mSimpleDialogue.gameObject.activeSelf, 600), "no failure told, screen " + Screen);
				Ui.mSimpleDialogue.OnCloseButtonClick();
				Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 300), "the failure dialogue stayed");
				TapUntilClosed(beaten);
				BackOnMap(map);
			});
		}

		[Fact]
		public void AGiftLevelTappedShowsItsRewardCreditsItAndReturnsToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(3);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				TapLevel(4);
				Shows(UserInterfaceStates.RewardOpenLevelMapScreen);
				Assert.True(user.isGiftClaimedForLevel(GiftType.eNormalGift, 4));
				TapUntilClosed(Ui.CURRENT_UI);
				BackOnMap(map);
			});
		}

		[Fact]
		public void AGiftAheadOfThePlayerTappedOnTheMapShowsItsRewardAndReturnsToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(1);
				// Unity sends the gift's box OnMouseDown and OnMouseUp; the stand-in has no colliders, so the test does.
				RYGiftController gift = UnityEngine.Object.FindObjectsOfType<RYGiftController>().First(g => g.GetMyLevel() == 4);
				typeof(RYGiftController).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gift, null);
				typeof(RYGiftController).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gift, null);
				Shows(UserInterfaceStates.RewardLevelMapScreen);
				Assert.False(RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(GiftType.eNormalGift, 4));
				TapUntilClosed(Ui.CURRENT_UI);
				BackOnMap(map);
			});
		}

		[Fact]
		public void TheBadgeChestFilledToItsTargetOpensCreditsItsRewardsAndClosesToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				// The medals won fill the chest to its target (badge_chest_config).
				user.SetBadgeChestProgress(6);
				long gold = user.GetUserBalance(CurrencyType.eGoldBars);
				int bombs = user.GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
				map.OnClickBadgeChest();
				Shows(UserInterfaceStates.BadgeChestScreen);
				RYUIScreenBadgeChest chest = UnityEngine.Object.FindObjectOfType<RYUIScreenBadgeChest>();
				Assert.True(Until(() => (bool)Get(chest, "mCanClaim"), 300), "the chest cannot be opened");
				chest.OnClickOpen();
				Assert.Equal(gold + 100, user.GetUserBalance(CurrencyType.eGoldBars));
				Assert.Equal(bombs + 1, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb));
				Assert.Equal(0, user.GetBadgeChestProgress());
				HeadlessEngine.RunFrames(120);
				TapUntilClosed(chest, chest.OnClickTapToClaim);
				BackOnMap(map);
			});
		}

		[Fact]
		public void APayGateReusedAfterALockedLevelsViewShowsItsUnlockButtonAgain()
		{
			Logged(() =>
			{
				Reached(2);
				Ui.DisplayUserInterface(UserInterfaceStates.PayGate, "locked");
				Shows(UserInterfaceStates.PayGate);
				RYUIScreenPayGate gate = UnityEngine.Object.FindObjectOfType<RYUIScreenPayGate>();
				Assert.False(((UnityEngine.Component)Get(gate, "m_unlockButton")).gameObject.activeSelf);
				gate.OnBackButtonClick();
				ToMap();
				Ui.DisplayUserInterface(UserInterfaceStates.PayGate);
				Shows(UserInterfaceStates.PayGate);
				Assert.True(((UnityEngine.Component)Get(gate, "m_unlockButton")).gameObject.activeSelf);
				gate.OnBackButtonClick();
				ToMap();
			});
		}

		[Fact]
		public void TheAutoChefUpgradesUpgradeNowOpensTheChefWhoseUpgradeButtonUpgradesItForStarsOrOpensTheStarShop()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				int chef = RYChefDetailManager.SharedInstance().GetAllChefIds()[0];
				// As the map's pass shows it for a chef ready to be upgraded.
				Ui.DisplayUserInterface(UserInterfaceStates.AutoChefUpgrade, new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eOk, chef));
				Shows(UserInterfaceStates.AutoChefUpgrade);
				UnityEngine.Object.FindObjectOfType<RYAutoChefUpgrade>().OnUpgradeNowClicked();
				Shows(UserInterfaceStates.ChefDescriptionScreen);
				RYChefDescriptionScreen chefs = UnityEngine.Object.FindObjectOfType<RYChefDescriptionScreen>();
				Assert.True(Until(() => chefs.mChefUpgradeUI.gameObject.activeSelf && !chefs.mChefUpgradeUI.IsAnimationRunning(), 300), "no upgrade panel");
				Assert.Equal(1, user.GetChefEvolveLevel((ChefType)chef));
				Assert.True(Until(() => Math.Abs(UnityEngine.Mathf.DeltaAngle(0f, ((CenterObjects)Get(chefs.mChefUpgradeUI, "mCenterObjects")).mBGGlow.transform.localEulerAngles.z)) > 5f, 120), "the card's glow does not spin");
				// game_settings gives no upgrade levels for an evolve level, so each upgrade is the next evolve level, priced
				// by chef_details: 30, 40, 50 then 60 stars. Short of them, the star shop opens, and closes back to the chef.
				int[] price = { 0, 0, 30, 40, 50, 60 };
				// The cooking speed the chef's panel shows rises with each upgrade (chef_details' hit points).
				TMPro.TextMeshProUGUI speed = (TMPro.TextMeshProUGUI)Get(chefs.mChefUpgradeUI, "mCookingSpeedText");
				int shown = int.Parse(speed.text);
				for (int evolve = 1; evolve < 5; evolve++)
				{
					user.SetUserBalance(CurrencyType.eStars, price[evolve + 1] - 1);
					chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
					Shows(UserInterfaceStates.ShopStarUIScreen);
					Ui.CURRENT_UI.OnBackButtonClick();
					Shows(UserInterfaceStates.ChefDescriptionScreen);
					Assert.Equal(evolve, user.GetChefEvolveLevel((ChefType)chef));
					user.SetUserBalance(CurrencyType.eStars, 500);
					chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
					Assert.Equal(500 - price[evolve + 1], user.GetUserBalance(CurrencyType.eStars));
					Assert.True(Until(() => user.GetChefEvolveLevel((ChefType)chef) == evolve + 1, 900), "the chef was not upgraded to " + (evolve + 1));
					Assert.True(Until(() => !chefs.mChefUpgradeUI.IsAnimationRunning(), 1500), "the upgrade to " + (evolve + 1) + " did not finish");
					int now = int.Parse(speed.text);
					Assert.True(now > shown, "cooking speed " + now + " at " + (evolve + 1));
					shown = now;
				}
				chefs.OnPressedCloseButton(false);
				// The fully upgraded chef's screen opens from the map's chef button and closes back to the map.
				Assert.Equal(chefs, ChefFromMap(0));
				Assert.Equal(chef, (int)Get(chefs, "mSelectedChefId"));
				// The fully upgraded chef shows in the full upgrade panel, which hides the card panel and its Upgrade button.
				RYFullUpgradeChef full = (RYFullUpgradeChef)Get(chefs.mChefUpgradeUI, "mFullUpgradeUI");
				Assert.True(full.mCenterObjects.mCenterChef.gameObject.activeInHierarchy, "the fully upgraded chef is not shown");
				// Behind the chef, its glow spins.
				Assert.True(Until(() => Math.Abs(UnityEngine.Mathf.DeltaAngle(0f, full.mCenterObjects.mBGGlow.transform.localEulerAngles.z)) > 5f, 120), "the glow does not spin");
				Assert.False(chefs.mChefUpgradeUI.GetUpgradeButton().gameObject.activeInHierarchy);
				chefs.OnPressedCloseButton(false);
				ToMap();
				BackOnMap(map);
			});
		}

		// Leo upgraded on its chef screen with the stars of the first three won levels (no card tutorial ships): the game quit and
		// started again keeps the upgrade and the stars left.
		[Fact]
		public void AChefUpgradedAfterTheFirstWonLevelsStaysUpgradedAfterARestart()
		{
			Logged(() =>
			{
				Start();
				for (int level = 1; level <= 3; level++) WinAndContinue();
				RYChefDescriptionScreen chefs = ChefFromMap(0);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				long stars = user.GetUserBalance(CurrencyType.eStars);
				chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
				Assert.True(Until(() => user.GetChefEvolveLevel(ChefType.eLeo) == 2 && !chefs.mChefUpgradeUI.IsAnimationRunning(), 1500), "Leo not upgraded");
				long left = user.GetUserBalance(CurrencyType.eStars);
				Assert.True(left < stars, "no stars paid");
				HeadlessEngine.Quit();
				Restart();
				Assert.Equal(2, RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eLeo));
				Assert.Equal(left, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));
			});
		}

		// After three levels won by play, Leo's chef screen shows the stars owned and the 30 its upgrade needs, its label as a text,
		// and its booster's power at its range 3 (chef_booster_details).
		[Fact]
		public void TheChefScreenShowsTheStarsOwnedAndNeededForTheUpgrade()
		{
			Logged(() =>
			{
				Start();
				for (int level = 1; level <= 3; level++) WinAndContinue();
				RYChefDescriptionScreen chefs = ChefFromMap(0);
				long stars = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
				Assert.Equal("<color=green>" + stars.ToString("000") + "</color>/030", ((StarBase)Get(chefs.mChefUpgradeUI, "mStarBase")).mRightSkillCount.text);
				Assert.Equal("You have enough stars to upgrade!", ((TextObjects)Get(chefs.mChefUpgradeUI, "mTextObjects")).mStarRequired.text);
				Assert.Equal("High", ((TMPro.TextMeshProUGUI)Get(chefs.mChefUpgradeUI, "mPowerText")).text);
			});
		}

		// A paid subscription whose pack gives a chef opens the chef bonus (RYUIScreenSubscriptionAll.DisplayChef): it shows that
		// chef's booster power at the chef's range 3, and its button opens the new chef screen.
		[Fact]
		public void TheSubscriptionChefBonusShowsTheChefsBoosterPower()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(1);
				Ui.DisplayUserInterface(UserInterfaceStates.Subscription_Chef_Bonus_UI, (int)ChefType.eLeo);
				Shows(UserInterfaceStates.Subscription_Chef_Bonus_UI);
				Assert.Equal("High", ((TMPro.TextMeshProUGUI)Get(Ui.CURRENT_UI, "mPowerValue")).text);
				((RYSubscriptionChefBonus)Ui.CURRENT_UI).OnClickAwesomeButton();
				Shows(UserInterfaceStates.NewChefOpenScreen);
				ToMap();
				BackOnMap(map);
			});
		}

		[Fact]
		public void OnADayAfterTheRoundRobinsFirstPopUpTheMapOffersAReadyChefsUpgradeWhichChargesTheTiersStars()
		{
			Logged(() =>
			{
				// Three levels won: tier 2's threshold (chef_details: 3 levels after the chef's unlock) is reached, with the stars they gave.
				Start();
				for (int l = 0; l < 3; l++) WinAndContinue();
				// Short of 11 gold bars, the round robin's first turn shows Refer a Friend and saves its day.
				RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, 10);
				HeadlessEngine.Quit();
				Restart(UserInterfaceStates.ReferAFriend);
				Ui.CURRENT_UI.OnBackButtonClick();
				ToMap();
				// A day later (the days saved moved back one), the turn is the chef upgrade's.
				UnityEngine.PlayerPrefs.SetString("RoundRobinDateString", DateTime.Now.Date.AddDays(-1).ToString());
				UnityEngine.PlayerPrefs.SetString("RoundRobinTurnDate", DateTime.Now.Date.AddDays(-1).ToString());
				HeadlessEngine.Quit();
				Restart(UserInterfaceStates.AutoChefUpgrade);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				RYAutoChefUpgrade offer = UnityEngine.Object.FindObjectOfType<RYAutoChefUpgrade>();
				ChefType chef = (ChefType)(int)Get(offer, "mChefId");
				Assert.Equal("High", ((TMPro.TextMeshProUGUI)Get(offer, "mCookingPower")).text);
				long stars = user.GetUserBalance(CurrencyType.eStars);
				offer.OnUpgradeNowClicked();
				Shows(UserInterfaceStates.ChefDescriptionScreen);
				RYChefDescriptionScreen chefs = UnityEngine.Object.FindObjectOfType<RYChefDescriptionScreen>();
				Assert.True(Until(() => chefs.mChefUpgradeUI.gameObject.activeSelf && !chefs.mChefUpgradeUI.IsAnimationRunning(), 300), "no upgrade panel");
				chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
				Assert.Equal(stars - 30, user.GetUserBalance(CurrencyType.eStars));
				Assert.True(Until(() => user.GetChefEvolveLevel(chef) == 2 && !chefs.mChefUpgradeUI.IsAnimationRunning(), 1500), "the chef was not upgraded");
				// Tier 3 waits for 6 levels won, so the offer closes itself once the chef screen closes.
				chefs.OnPressedCloseButton(false);
				Assert.True(Until(() => !offer.gameObject.activeInHierarchy, 300), "the offer did not close");
				ToMap();
				Assert.Equal(4, OpenNextLevel());
			});
		}

		[Fact]
		public void APlayerKeepingTheShippedGoldGetsTheChefUpgradeOfferTheNextDayOnceThatDay()
		{
			Logged(() =>
			{
				// Three levels won by a player keeping 50 gold bars (the shipped start), 11 or more: the round robin's first turn, Refer a Friend, shows nothing.
				Start();
				for (int l = 0; l < 3; l++) WinAndContinue();
				RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, 50);
				// A screen shown since the start stays in the interface manager's pool.
				Func<UserInterfaceStates, bool> shown = state => ((System.Collections.Generic.List<RYUserInterface>)Get(Ui, "mPooledUIObjects")).Any(u => u.UI_STATE == state);
				HeadlessEngine.Quit();
				Restart();
				Assert.False(shown(UserInterfaceStates.ReferAFriend) || shown(UserInterfaceStates.AutoChefUpgrade));
				// A day later (the turn's saved day moved back one), the turn passes to the chef upgrade, offered by itself once that day.
				UnityEngine.PlayerPrefs.SetString("RoundRobinTurnDate", DateTime.Now.Date.AddDays(-1).ToString());
				HeadlessEngine.Quit();
				Restart(UserInterfaceStates.AutoChefUpgrade);
				Ui.CURRENT_UI.OnBackButtonClick();
				ToMap();
				// Started again the same day: the chef, still ready, is not offered again.
				HeadlessEngine.Quit();
				Restart();
				Assert.False(shown(UserInterfaceStates.AutoChefUpgrade));
			});
		}

		[Fact]
		public void TheAutoLaunchedChefBoughtForGoldOpensTheNewChefScreenWhichClosesToTheMap()
		{
			Logged(() =>
			{
				// The shipped chefs, the last one made a special chef sold for gold, saved in the data folder.
				var details = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets/Resources/LocalFiles/chef_details.json")));
				int chef = 205;
				details[chef.ToString()]["chef_special_type"] = 1;
				details[chef.ToString()]["purchase_cost"] = 300;
				System.IO.File.WriteAllText(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "chef_details.json"), details.ToString());
				Reached(2);
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				user.SetUserBalance(CurrencyType.eGoldBars, 1000);
				Assert.False(user.IsChefPurchased(chef));
				// As the map's pass shows it for a chef saved for display at launch.
				Ui.DisplayUserInterface(UserInterfaceStates.AutoLaunchChefScreen, chef);
				Shows(UserInterfaceStates.AutoLaunchChefScreen);
				UnityEngine.Object.FindObjectOfType<RYAutoLaunchChefScreen>().onClickGetNowChefButton();
				Shows(UserInterfaceStates.NewChefOpenScreen);
				Assert.True(user.IsChefPurchased(chef));
				Assert.Equal(700, user.GetUserBalance(CurrencyType.eGoldBars));
				Ui.CURRENT_UI.OnBackButtonClick();
				ToMap();
				Assert.Equal(3, OpenNextLevel());
			});
		}

		[Fact]
		public void TheAutoLaunchedChefAndTheNewChefScreenEachCloseToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				int chef = RYChefDetailManager.SharedInstance().GetAllChefIds()[4];
				// As the map's pass shows the offer for a chef saved for display at launch.
				Ui.DisplayUserInterface(UserInterfaceStates.AutoLaunchChefScreen, chef);
				Shows(UserInterfaceStates.AutoLaunchChefScreen);
				RYAutoLaunchChefScreen offer = UnityEngine.Object.FindObjectOfType<RYAutoLaunchChefScreen>();
				offer.OnPressedChef();
				HeadlessEngine.RunFrames(60);
				offer.OnPressedCloseButton();
				ToMap();
				// As a won level that unlocks a chef shows it.
				Ui.DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, chef);
				Shows(UserInterfaceStates.NewChefOpenScreen);
				TapUntilClosed(UnityEngine.Object.FindObjectOfType<RYNewChefOpenScreen>());
				BackOnMap(map);
			});
		}

		// Needs the stand-in game server (GAME_SERVER): the event runs on the server's clock.
		[Fact]
		public void TheSpecialEventButtonOpensTheEventWhoseFirstLevelIsPlayedAndTheMapTakesTheNextTap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				var button = (UnityEngine.GameObject)Get(map, "mSpecialEventButton");
				Assert.True(Until(() => button.activeSelf, 300, 2), "no special event button");
				map.OnClickSpecialEventButton();
				Shows(UserInterfaceStates.SpecialEventScreen);
				RySpecialEventLevelMap eventMap = UnityEngine.Object.FindObjectOfType<RySpecialEventLevelMap>();
				HeadlessEngine.RunFrames(300);
				eventMap.m_levels[0].OnClickCell();
				Shows(UserInterfaceStates.TeamSelectionWithGoal);
				HeadlessEngine.RunFrames(60);
				UnityEngine.Object.FindObjectOfType<RYTeamSelectionUserInterface>().OnRustUpButton();
				Assert.True(Until(() => Screen == UserInterfaceStates.GameScene && RYGameSceneManager.SharedInstance().mGridManager.GRID_ACTION_COMPLETED
					&& RYGameSceneManager.SharedInstance().mGridManager.m_introCompleted && !RYGamePlayer.SharedInstance().m_InitialLoadAnimation, 1500), "no event level, screen " + Screen);
				Assert.Equal(10001, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
				PlayToLevelComplete();
				HeadlessEngine.RunFrames(120);
				UnityEngine.Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
				Shows(UserInterfaceStates.SpecialEventScreen);
				Assert.InRange(RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(10001), 1, 3);
				TapUntilClosed(UnityEngine.Object.FindObjectOfType<RYUIScreenSpecialEvent>());
				BackOnMap(map);
			});
		}
	}
}
