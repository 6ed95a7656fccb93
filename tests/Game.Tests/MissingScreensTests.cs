using System;
using System.Collections.Generic;
using System.IO;
using Almevia;
using Almevia.UserInterface;
using Application = UnityEngine.Application;
using HeadlessEngine = UnityEngine.HeadlessEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Screens the game shows that had none: the new game alert, the new booster, the subscriber's daily gold,
	// and the shops that a booster bought without enough currency opens.
	[Collection("Engine")]
	public class MissingScreensTests
	{
		static RYLevelMapScreen Map => UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>();
		static bool Idle => !Ui.UI_ANIMATION_STATUS && !Ui.UI_EXIT_ANIMATION_STATUS;

		// Runs the map's pop-up pass, closing with its back button each other screen it shows, until wanted is
		// on top (true) or the pass is over with the map on top (false); with wait, sleeping that many ms a frame
		// for the server's answers.
		static bool Pass(UserInterfaceStates wanted, int wait = 0)
		{
			for (int f = 0; f < 9000; f++)
			{
				if (Screen == wanted && Idle) return true;
				if (Screen == UserInterfaceStates.LevelMap && Idle && f > 90 && !Map.IsPrePointerExecuting()) return false;
				if (Screen != UserInterfaceStates.LevelMap && Idle && f % 20 == 0)
					CloseTop();
				HeadlessEngine.Step();
				if (wait > 0) System.Threading.Thread.Sleep(wait);
			}
			throw new Exception("the pass did not end, screen " + Screen);
		}

		// A new player's first level won from the map, and the map shown again (its pass then runs). The daily
		// login is kept for later levels: its screen is not these tests' (with the server's time it is due).
		static void WinLevelOne()
		{
			File.WriteAllText(DataFile("daily_login_config"), "{\"level\": 100}");
			Start();
			WinAndContinue();
			Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap, 600), "no level map after level complete");
		}

		static string DataFile(string name) => Path.Combine(Application.persistentDataPath, name + ".json");

		// game_settings as shipped, with the keys given added.
		static void Settings(string keys)
		{
			string shipped = UnityEngine.Resources.Load<UnityEngine.TextAsset>("LocalFiles/game_settings").text.TrimEnd();
			File.WriteAllText(DataFile("game_settings"), shipped.Substring(0, shipped.Length - 1) + ", " + keys + "}");
		}

		[Fact]
		public void TheNewGameAlertShowsOnceInTheMapsPassAtItsLevelAndAgainFromItsButton()
		{
			Logged(() =>
			{
				WinLevelOne();
				Assert.False(Pass(UserInterfaceStates.NewGameAlertScreen));
				// The player quits; the next start has the alert enabled at the player's level 2 (the first
				// start of an install deletes a saved game_settings).
				HeadlessEngine.Quit();
				Settings("\"new_game_alert_enabled\": true, \"new_game_alert_level\": 2");
				Start();
				Assert.True(Pass(UserInterfaceStates.NewGameAlertScreen), "no new game alert");
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.False(Pass(UserInterfaceStates.NewGameAlertScreen));

				HeadlessEngine.RunFrames(60);
				Map.OnClickNewGame();
				Assert.True(Until(() => Screen == UserInterfaceStates.NewGameAlertScreen && Idle, 300), "no alert from the button");
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap && Idle, 300), "not back at the map");
				Assert.False(Map.IsPrePointerExecuting());

				// The next start: the pass shows it no more.
				HeadlessEngine.Quit();
				Start();
				Assert.False(Pass(UserInterfaceStates.NewGameAlertScreen));
			});
		}

		[Fact]
		public void TheBoosterUnlockedAtTheNextLevelIsShownAfterTheWinAndItsQuantityCreditedOnce()
		{
			Logged(() =>
			{
				// The shipped magic wand unlocks at level 20: levels 1 to 19 won.
				WinLevelOne();
				for (int level = 2; level < 20; level++) WinAndContinue();
				Assert.True(Pass(UserInterfaceStates.NewBoosterScreen), "no new booster screen");
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				Assert.Equal(3, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand));
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.False(Pass(UserInterfaceStates.NewBoosterScreen));
				Assert.Equal(3, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand));

				HeadlessEngine.RunFrames(60);
				Map.OnClickGoldButton();
				Assert.True(Until(() => Screen == UserInterfaceStates.ShopGoldbarUIScreen && Idle, 300), "the map took no tap, screen " + Screen);
			});
		}

		[Fact]
		public void ABoosterBoughtWithTooLittleCurrencyOpensItsShopAndBackAtTheCallerTheNextTapBuysIt()
		{
			Logged(() =>
			{
				// The smasher sold for gold bars, the swapper for stars, each in one pack of 3 for 50.
				File.WriteAllText(DataFile("virtual_items_details"), "{\"14\": {\"currency_type\": 22, \"ingame_cost_units\": [[50, 3, 0]]},"
					+ " \"16\": {\"currency_type\": 21, \"ingame_cost_units\": [[50, 3, 0]]}}");
				Start();
				OpenNextLevel();
				// The game scene's art table and the in-game shop's pack rows (blank here).
				HeadlessEngine.SetFields(UnityEngine.Object.FindObjectOfType<RYCellDisplayManager>(), "{\"m_virtualItemDetails\": [{\"m_item\": 14}, {\"m_item\": 16}]}");
				HeadlessEngine.SetFields(UnityEngine.Resources.Load<UnityEngine.GameObject>("UserInterfaces/InGameBoosterShop").GetComponent<RYUIIScreenBoosterPurchase>(),
					"{\"m_boosterTypeImage\": 2, \"m_boosterCountText\": 1, \"m_boosterPriceText\": 1, \"m_offerTag\": 1, \"m_offerTagText\": 1, \"m_boosterPurchaseBtnImage\": 1}");
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				user.SetUserBalance(CurrencyType.eGoldBars, 10);
				user.SetUserBalance(CurrencyType.eStars, 10);

				// The fail reminder's smasher, as the goal panel shows it at a level's start: gold bars too few.
				Ui.DisplayUserInterface(UserInterfaceStates.LevelFailReminderScreen, new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.GameScene,
					AlertStatus.eNuetral, new Dictionary<string, object> { { "booster", VirtualPurchaseItems.eSmasher } }));
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelFailReminderScreen && Idle, 300), "no fail reminder, screen " + Screen);
				RYLevelFailReminderScreen reminder = UnityEngine.Object.FindObjectOfType<RYLevelFailReminderScreen>();
				reminder.OnClickSuggestionButton();
				Assert.True(Until(() => Screen == UserInterfaceStates.ShopGoldbarUIScreen && Idle, 300), "no gold shop, screen " + Screen);
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelFailReminderScreen && Idle, 300), "not back at the reminder, screen " + Screen);
				Assert.Equal(0, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher));
				user.SetUserBalance(CurrencyType.eGoldBars, 60);
				reminder.OnClickSuggestionButton();
				Assert.Equal(3, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher));
				Assert.Equal(10, user.GetUserBalance(CurrencyType.eGoldBars));
				Assert.True(Until(() => Screen == UserInterfaceStates.GameScene && Idle, 300), "the reminder did not close, screen " + Screen);

				// The in-game shop's swapper, as a tap on the booster tray opens it: stars too few.
				Ui.DisplayUserInterface(UserInterfaceStates.InGameBoosterShop, VirtualPurchaseItems.eSwapper);
				Assert.True(Until(() => Screen == UserInterfaceStates.InGameBoosterShop && Idle, 300), "no booster shop, screen " + Screen);
				RYUIIScreenBoosterPurchase shop = UnityEngine.Object.FindObjectOfType<RYUIIScreenBoosterPurchase>();
				shop.OnClickBoosterBuy(0);
				Assert.True(Until(() => Screen == UserInterfaceStates.ShopStarUIScreen && Idle, 300), "no star shop, screen " + Screen);
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.InGameBoosterShop && Idle, 300), "not back at the booster shop, screen " + Screen);
				user.SetUserBalance(CurrencyType.eStars, 60);
				shop.OnClickBoosterBuy(0);
				Assert.Equal(3, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper));
				Assert.Equal(10, user.GetUserBalance(CurrencyType.eStars));
			});
		}

		// Needs the stand-in game server (GAME_SERVER) for the server time that subscriptions run on.
		[Fact]
		public void ASubscribersDailyGoldIsShownByTheMapsPassAndCreditedOnceADay()
		{
			Logged(() =>
			{
				File.WriteAllText(DataFile("subscription_details"), "{\"packs\": [{\"pack_id\": 1, \"product_id\": \"subscription_1\", \"duration\": 10080, \"daily_extra_gold\": 25}], \"terms\": []}");
				WinLevelOne();
				RYSubscriptionManager subscription = RYSubscriptionManager.SharedInstance();
				Assert.True(Until(() => subscription.IS_SUB_INITIALIZED, 1500, 5), "no server time (GAME_SERVER: " + Environment.GetEnvironmentVariable("GAME_SERVER") + ")");
				Assert.False(Pass(UserInterfaceStates.SubscriptionDialyLogin, 2));
				// The pack bought, as the subscription screen hands on a paid purchase, a day before.
				subscription.OnSubscriptionPurchased(0);
				long now = Convert.ToInt64(UnityEngine.PlayerPrefs.GetString("current_time_new"));
				UnityEngine.PlayerPrefs.SetString("subscription_last_login_time", new DateTime(now).AddDays(-1).Ticks.ToString());
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				long gold = user.GetUserBalance(CurrencyType.eGoldBars);

				HeadlessEngine.Quit();
				Start();
				Assert.True(Pass(UserInterfaceStates.SubscriptionDialyLogin, 2), "no daily gold");
				user = RYUserConfigManager.SharedInstance();
				Assert.Equal(gold + 25, user.GetUserBalance(CurrencyType.eGoldBars));
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.False(Pass(UserInterfaceStates.SubscriptionDialyLogin, 2));

				// Later the same day: no more gold.
				HeadlessEngine.Quit();
				Start();
				Assert.False(Pass(UserInterfaceStates.SubscriptionDialyLogin, 2));
				Assert.Equal(gold + 25, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
				HeadlessEngine.RunFrames(60);
				Map.OnClickGoldButton();
				Assert.True(Until(() => Screen == UserInterfaceStates.ShopGoldbarUIScreen && Idle, 300), "the map took no tap, screen " + Screen);
			});
		}
	}
}
