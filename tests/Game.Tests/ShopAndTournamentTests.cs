using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.Purchasing;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Shops, subscriptions, offers and tournaments used from the level map through their screens' own handlers.
	[Collection("Engine")]
	public class ShopAndTournamentTests
	{
		static RYLevelMapScreen Map => UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>();
		static RYUserConfigManager User => RYUserConfigManager.SharedInstance();

		// Opens a screen from the idle map (the pop-ups the map shows on its way closed with their back button)
		// and waits for it to be on top and still.
		static void Open(Action tap, UserInterfaceStates screen)
		{
			for (int f = 0; f < 3000 && !(Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && !Map.IsPrePointerExecuting()); f++)
			{
				if (Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && f % 20 == 19)
					CloseTop();
				UnityEngine.HeadlessEngine.Step();
			}
			Assert.True(Screen == UserInterfaceStates.LevelMap && !Map.IsPrePointerExecuting(), "map not idle, screen " + Screen);
			UnityEngine.HeadlessEngine.RunFrames(30); // the map's buttons come in
			tap();
			Assert.True(Until(() => Screen == screen && !Ui.UI_ANIMATION_STATUS, 600), "no " + screen + ", screen " + Screen);
			UnityEngine.HeadlessEngine.RunFrames(30);
		}

		// Closes the screen on top with its back button and waits for the map.
		static void BackToMap()
		{
			Ui.CURRENT_UI.OnBackButtonClick();
			Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS, 600), "no map, screen " + Screen);
		}

		// Taps a pack's buy button; the purchase's answer comes back and the game says so.
		static void Buy(RYUIScreenIAPCells cell)
		{
			cell.OnClickBuyButton();
			Assert.True(RYInAppManager.SharedInstance().isIAPManagerBusy());
			Assert.True(Until(() => !RYInAppManager.SharedInstance().isIAPManagerBusy(), 1500, 5), "purchase never answered");
			Said();
		}

		// The game's dialogue shows the purchase's answer; its OK button closes it.
		static void Said()
		{
			Assert.True(Until(() => Ui.mSimpleDialogue.gameObject.activeSelf, 60), "no dialogue");
			UnityEngine.HeadlessEngine.RunFrames(60);
			Ui.mSimpleDialogue.OnOKButtonClick();
			Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 300), "dialogue not closed");
		}

		// A new player's map opens level 1 by itself: it is played and won (see WinNextLevel).
		static void StartPastLevel1(UserInterfaceStates stopAt = UserInterfaceStates.TeamSelectionWithGoal)
		{
			Start();
			// Today's daily login is taken already, so the map's checks go on past it.
			User.SetDailyLoginSavedDate(DateTime.Now.ToString());
			User.SetDailyLoginClaimedForToday(true);
			WinNextLevel(stopAt);
		}

		// The next level opened from the map and won; back on the map, its pop-ups are closed (up to stopAt); then the
		// map opens the next level's team selection, which is closed too.
		static void WinNextLevel(UserInterfaceStates stopAt = UserInterfaceStates.TeamSelectionWithGoal)
		{
			WinAndContinue();
			for (int f = 0; f < 3000 && Screen != UserInterfaceStates.TeamSelectionWithGoal && Screen != stopAt; f++)
			{
				if (Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && f % 20 == 19)
					CloseTop();
				UnityEngine.HeadlessEngine.Step();
			}
			Assert.True(Until(() => Screen == stopAt && !Ui.UI_ANIMATION_STATUS, 600), "no " + stopAt + ", screen " + Screen);
			if (stopAt == UserInterfaceStates.TeamSelectionWithGoal)
				BackToMap();
		}

		[Fact]
		public void EachShopBuysItsOfferUnpaidAndAPaidPackTheReceiptCheckRefusesCreditingNothing()
		{
			Logged(() =>
			{
				StartPastLevel1();
				foreach (var (screen, currency) in new[] { (UserInterfaceStates.ShopGoldbarUIScreen, CurrencyType.eGoldBars), (UserInterfaceStates.ShopStarUIScreen, CurrencyType.eStars) })
				{
					Open(() => { if (currency == CurrencyType.eGoldBars) Map.OnClickGoldButton(); else Map.OnClickStarButton(); }, screen);
					// The shop's tiles: its two packs, and in the gold shop the gold offer the map has shown, bought unpaid.
					List<RYUIScreenIAPCells> Tiles(string list) => (List<RYUIScreenIAPCells>)Ui.CURRENT_UI.GetType().GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.CURRENT_UI);
					Assert.Equal(2, Tiles("m_iapCellList").Count);
					Assert.Equal(currency == CurrencyType.eGoldBars ? 1 : 0, Tiles("m_iapRobinhoodCellList").Count);
					long gold = User.GetUserBalance(CurrencyType.eGoldBars), stars = User.GetUserBalance(CurrencyType.eStars);
					Buy(Tiles("m_iapRobinhoodCellList").Concat(Tiles("m_iapCellList")).First());
					StandardPurchasingModule.PayForTest(currency == CurrencyType.eGoldBars ? "com.example.gold_pack_2" : "com.example.star_pack_2");
					Buy(Tiles("m_iapCellList")[1]);
					Assert.Equal(gold, User.GetUserBalance(CurrencyType.eGoldBars));
					Assert.Equal(stars, User.GetUserBalance(CurrencyType.eStars));
					BackToMap();
				}
			});
		}

		// The subscription screen's purchase: the terms it opens are read to the end and agreed to.
		static void PurchaseAgreeingToTheTerms(RYUIScreenSubscriptionAll subscriptions)
		{
			subscriptions.OnClickPurchaseSubscription();
			Assert.True(Until(() => Screen == UserInterfaceStates.SubscriptionTermsCondition && !Ui.UI_ANIMATION_STATUS, 600), "no terms, screen " + Screen);
			var terms = UnityEngine.Object.FindObjectOfType<RYUIScreenSubTandC>();
			UnityEngine.HeadlessEngine.RunFrames(30);
			terms.OnScrollingStarted();
			terms.OnScrollValueChanges();
			terms.OnClickContinue();
		}

		[Fact]
		public void TheSubscriptionAgreedToAndBoughtUnpaidThenPaidButRefusedStaysInactive()
		{
			Logged(() =>
			{
				StartPastLevel1();
				// As the settings' subscription button opens it, over the map.
				Open(() => Ui.DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen), UserInterfaceStates.SubscriptionAllScreen);
				Assert.True(Until(() => Screen == UserInterfaceStates.SubscriptionAllScreen && !Ui.UI_ANIMATION_STATUS, 600), "no subscriptions, screen " + Screen);
				var subscriptions = UnityEngine.Object.FindObjectOfType<RYUIScreenSubscriptionAll>();
				foreach (bool paid in new[] { false, true })
				{
					UnityEngine.HeadlessEngine.RunFrames(30);
					if (paid) StandardPurchasingModule.PayForTest("com.example.subscription_weekly");
					PurchaseAgreeingToTheTerms(subscriptions);
					Assert.True(Until(() => RYInAppManager.SharedInstance().isIAPManagerBusy(), 300), "no purchase");
					Assert.True(Until(() => !RYInAppManager.SharedInstance().isIAPManagerBusy(), 1500, 5), "purchase never answered");
					Said();
					Assert.True(Until(() => Screen == UserInterfaceStates.SubscriptionAllScreen && !Ui.UI_ANIMATION_STATUS, 600), "screen " + Screen);
					Assert.False(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE);
				}
				UnityEngine.HeadlessEngine.RunFrames(60);
				BackToMap();
				// A subscription config without packs: the screen shows none, and its purchase, terms agreed to, buys nothing.
				RYConfigManager.SharedInstance().GetSubscriptionDetailListAll().Clear();
				Open(() => Ui.DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen), UserInterfaceStates.SubscriptionAllScreen);
				PurchaseAgreeingToTheTerms(UnityEngine.Object.FindObjectOfType<RYUIScreenSubscriptionAll>());
				Assert.True(Until(() => Screen == UserInterfaceStates.SubscriptionAllScreen && !Ui.UI_ANIMATION_STATUS, 600), "screen " + Screen);
				Assert.False(RYInAppManager.SharedInstance().isIAPManagerBusy());
				BackToMap();
			});
		}

		[Fact]
		public void TheOfferTheMapShowsByItselfIsBoughtUnpaidThenPaidButRefusedAndCreditsNothing()
		{
			Logged(() =>
			{
				// The offer service's offer (special_offer_details_bundle) opens by itself in the map's checks.
				StartPastLevel1(UserInterfaceStates.SpecialOfferBundle);
				var offer = UnityEngine.Object.FindObjectOfType<RYUIScreenSpecialOfferBundle>();
				long gold = User.GetUserBalance(CurrencyType.eGoldBars);
				foreach (bool paid in new[] { false, true })
				{
					UnityEngine.HeadlessEngine.RunFrames(30);
					if (paid) StandardPurchasingModule.PayForTest("com.example.gold_offer_1");
					offer.OnClickBuyNowButton();
					Assert.True(Until(() => RYInAppManager.SharedInstance().isIAPManagerBusy(), 300, 5), "no purchase");
					Assert.True(Until(() => !RYInAppManager.SharedInstance().isIAPManagerBusy(), 1500, 5), "purchase never answered");
					Said();
					Assert.Equal(UserInterfaceStates.SpecialOfferBundle, Screen);
				}
				Assert.Equal(gold, User.GetUserBalance(CurrencyType.eGoldBars));
				Assert.Single(RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList());
				BackToMap();
			});
		}

		[Fact]
		public void TheTeamOpenedTwiceInALevelClosesBackToTheLevelWhichPlaysOn()
		{
			Logged(() =>
			{
				LevelPlayTests.Start();
				OpenNextLevel();
				for (int i = 0; i < 2; i++)
				{
					UnityEngine.Object.FindObjectOfType<RYGamePlayScreen>().OnclickUpgradeChefButton();
					Assert.True(Until(() => Screen == UserInterfaceStates.TeamSelectionInGameplay && !Ui.UI_ANIMATION_STATUS, 600), "no team selection, screen " + Screen);
					UnityEngine.HeadlessEngine.RunFrames(60);
					Ui.CURRENT_UI.OnBackButtonClick();
					Assert.True(Until(() => Screen == UserInterfaceStates.GameScene && !Ui.UI_ANIMATION_STATUS, 600), "no level, screen " + Screen);
				}
				int moves = Player.REMAINING_MOVES;
				Drag(FindChain(3, 3, t => true));
				Settle();
				Assert.Equal(moves - 1, Player.REMAINING_MOVES);
			});
		}

		// Needs the stand-in game server (GAME_SERVER).
		[Fact]
		public void EachTournamentOpensFromTheMapAndShowsTheBadgesOfALevelWon()
		{
			Logged(() =>
			{
				StartPastLevel1();
				// A crew made through ClanManager, as the crew screen makes one; the player's name in it.
				ZaldaLia.ClanSystem.ServerResponseClanDetails created = null;
				ZaldaLia.ClanSystem.ClanManager.Instance.CreateClan((st, r) => created = r, "Ann", "Kitchen " + Guid.NewGuid().ToString("N").Substring(0, 8), ZaldaLia.ClanSystem.ClanType.eOpen, 1, "We bake", "IN", 30, 0, 10);
				Assert.True(Until(() => created != null, 1500, 5), "no crew");
				User.SaveUsernameForCrew("Ann");
				RYTournamentManagerIntra.SharedInstance().ForceCheckEnable();
				Assert.True(Until(() => RYTournamentManagerIntra.SharedInstance().IS_TOURNAMENT_INFO_DOWNLOADED, 1500, 5), "no intra tournament");
				// The crew's first tournaments are made on the server as the map comes back (from the intra one's screen),
				// and fetched the next time.
				for (int i = 0; i < 2; i++)
				{
					Open(Map.OnClickTournamentIntra, UserInterfaceStates.Tournament_Intra_Intro);
					BackToMap();
					Assert.True(Until(() => RYTournmentManager.Instance.Ready && RYIndividualTournamentManager.Instance.Ready, 1500, 5), "tournament fetch never ended");
					UnityEngine.HeadlessEngine.RunFrames(30);
				}

				void OpenEach(Action<UserInterfaceStates> seen)
				{
					foreach (var (tap, button, screen) in new (Action, string, UserInterfaceStates)[] {
						(Map.OnClickTournamentIntra, "m_intraTournamentButton", RYTournamentManagerIntra.SharedInstance().SELF_TOTAL_BADGES > 0 ? UserInterfaceStates.Tournament_Intra_Running : UserInterfaceStates.Tournament_Intra_Intro),
						(Map.OnClickTournamentInter, "m_interTournamentButton", UserInterfaceStates.CrewInterTournamentUI),
						(Map.OnClickIndividualTournament, "m_individual_TournamentButton", UserInterfaceStates.CrewIndividualTournamentUI) })
					{
						Open(() => { Assert.True(((UnityEngine.GameObject)typeof(RYLevelMapScreen).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Map)).activeSelf, button + " hidden"); tap(); }, screen);
						Assert.True(Until(() => !RYTournmentManager.Instance.Processing && !RYIndividualTournamentManager.Instance.Processing, 1500, 5), "tournament fetch never ended");
						UnityEngine.HeadlessEngine.RunFrames(60);
						Assert.Equal(screen, Screen);
						seen(screen);
						BackToMap();
					}
				}
				OpenEach(s => { });
				// The new crew's tournaments start at 0; the individual one (no crew needed, this device's entry) has its own.
				Assert.Equal(0, RYTournamentManagerIntra.SharedInstance().SELF_TOTAL_BADGES);
				Assert.Equal(0, RYTournmentManager.Instance.GetCurrentScore());
				long individual = RYIndividualTournamentManager.Instance.GetCurrentScore();
				Assert.True(individual >= User.getUserBadgeCountForLevel(1));

				// A level won adds its badges to each tournament; each screen, opened again, shows them. (The map opens
				// level 3's timed gift (gift_config) before its team selection.)
				WinNextLevel(UserInterfaceStates.RewardOpenLevelMapScreen);
				int badges = User.getUserBadgeCountForLevel(2);
				Assert.InRange(badges, 1, 3);
				Assert.True(Until(() => RYTournamentManagerIntra.SharedInstance().SELF_TOTAL_BADGES == badges, 1500, 5), "no intra score");
				OpenEach(screen =>
				{
					if (screen == UserInterfaceStates.Tournament_Intra_Running) Assert.Equal(badges, RYTournamentManagerIntra.SharedInstance().SELF_TOTAL_BADGES);
					if (screen == UserInterfaceStates.CrewInterTournamentUI) Assert.Equal(badges, RYTournmentManager.Instance.GetCurrentScore());
					if (screen == UserInterfaceStates.CrewIndividualTournamentUI) Assert.Equal(individual + badges, RYIndividualTournamentManager.Instance.GetCurrentScore());
				});
				// Opened again, the running intra screen lists the crew's one member once.
				Open(Map.OnClickTournamentIntra, UserInterfaceStates.Tournament_Intra_Running);
				var running = UnityEngine.Object.FindObjectOfType<RYUIScreenTournamentIntraRunning>();
				Func<string, object> field = f => typeof(RYUIScreenTournamentIntraRunning).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(running);
				Assert.Single(((UnityEngine.Transform)field("m_scrollParent")).GetComponentsInChildren<RYUIScreenTournamentPlayerPreafb>(), r => (object)r != field("m_playerPrefab"));
				BackToMap();
			});
		}

		// The game comes back to the front from a deep link (as it does from any return, it asks for the link it was
		// opened from); a stand-in game server of its own holds offer 77 (50 gold), which the player takes once.
		[Fact]
		public void ADeepLinkToTheServersOfferCreditsItsGiftOnceAndASecondUseOrAnUnknownOfferIsRefused()
		{
			string state = System.IO.Path.GetTempFileName(), gameServer = Environment.GetEnvironmentVariable("GAME_SERVER");
			System.IO.File.WriteAllText(state, "{\"offers\": {\"77\": {\"offer_title\": \"gift\", \"offer_desc\": \"gift_desc\", \"reward_items\": {\"5\": 50}}}}");
			var server = ConfigSyncTests.StartServer($"--state \"{state}\"", out string url);
			var shown = typeof(RYSimpleDialogue).GetField("mAlertStype", BindingFlags.NonPublic | BindingFlags.Instance);
			bool Offered() => Ui.mSimpleDialogue.gameObject.activeSelf && (SimpleAlertTypes)shown.GetValue(Ui.mSimpleDialogue) == SimpleAlertTypes.eCreditFreeOffer;
			try
			{
				Logged(() =>
				{
					Environment.SetEnvironmentVariable("GAME_SERVER", url);
					StartPastLevel1();
					// The first link's offer is taken; the same link again, and a link to an offer the server does not hold, show nothing.
					foreach (var (id, taken) in new[] { ("77", true), ("77", false), ("78", false) })
					{
						Facebook.Unity.FB.OpenFromLinkForTest("https://game.example/share?id=" + id + "&target_url=x");
						UnityEngine.HeadlessEngine.SendApplicationPause(true);
						UnityEngine.HeadlessEngine.RunFrames(30);
						UnityEngine.HeadlessEngine.SendApplicationPause(false);
						long gold = User.GetUserBalance(CurrencyType.eGoldBars);
						Assert.Equal(taken, Until(Offered, 300, 5));
						if (taken)
						{
							UnityEngine.HeadlessEngine.RunFrames(60);
							UnityEngine.Object.FindObjectOfType<RYGiftFromUsSimpleDialogue>().OnClickContinue();
							Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 600, 5), "gift not closed");
						}
						Assert.Equal(taken ? gold + 50 : gold, User.GetUserBalance(CurrencyType.eGoldBars));
						Assert.Equal(UserInterfaceStates.LevelMap, Screen);
					}
				});
			}
			finally
			{
				Facebook.Unity.FB.OpenFromLinkForTest(null);
				Environment.SetEnvironmentVariable("GAME_SERVER", gameServer);
				server.Kill();
				server.WaitForExit();
				System.IO.File.Delete(state);
			}
		}
	}
}
