using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// The gate that the level map opens by itself on the player's next level once the level before is won.
	[Collection("Engine")]
	public class PayGateTests
	{
		// From the start, levels 1 to 19 won by play: the map opens level 20's gate by itself.
		static RYUIScreenPayGate GateReachedByPlay()
		{
			Start();
			for (int level = 1; level < 20; level++) WinAndContinue();
			LevelMapScreensTests.ToMap(UserInterfaceStates.PayGate);
			return UnityEngine.Object.FindObjectOfType<RYUIScreenPayGate>();
		}

		// The shipped gate (level 20; its goal, a chef upgraded to level 2, unmet by play) priced at 240 stars, more than
		// play gives by level 19 (2 a level and at most 10 from the board's clear): a player arriving by play is sent
		// to the star shop and back, replays won levels (each gives the board's clear again) and pays; level 20, the
		// first city's last, won after one of the magic wands credited on the way is used by its booster on a cell
		// (one spent, the board regrouped): the next city is announced, and its first level follows.
		[Fact]
		public void TheShippedGateReachedByPlayUnlocksForItsPriceAndItsLevelWonOpensTheNextCity()
		{
			Logged(() =>
			{
				GateReachedByPlay().OnClickUnlockNowButton();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				LevelMapScreensTests.Shows(UserInterfaceStates.ShopStarUIScreen);
				Ui.CURRENT_UI.OnBackButtonClick();
				LevelMapScreensTests.Shows(UserInterfaceStates.PayGate);
				Assert.False(RYPayGateManager.SharedInstance().isPaygateUnlocked(20));
				for (int level = 1; user.GetUserBalance(CurrencyType.eStars) < 240; level++) WinAndContinue(level);
				LevelMapScreensTests.ToMap();
				TapLevel(20);
				LevelMapScreensTests.Shows(UserInterfaceStates.PayGate);
				long stars = user.GetUserBalance(CurrencyType.eStars);
				UnityEngine.Object.FindObjectOfType<RYUIScreenPayGate>().OnClickUnlockNowButton();
				Assert.True(RYPayGateManager.SharedInstance().isPaygateUnlocked(20));
				Assert.Equal(stars - 240, user.GetUserBalance(CurrencyType.eStars));
				OpenNextLevel();
				IngredientsType[,] board = Board();
				UnityEngine.Object.FindObjectsOfType<RYInGameUI>().First(u => u.m_currentInGameType == InGameUIDisplay.eMagicWand).OnBooster_PickerClicked();
				Drag(new List<RYCell> { Grid.CELL_HOLDER[3, 3] });
				Assert.True(Until(() => Grid.INGAME_BOOSTER_USAGE_DONE && Grid.GRID_PLAY_STATE == GridGamePlayState.ePlay, 600), "the wand did not finish");
				Assert.Equal(2, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand));
				Assert.NotEqual(board, Board());
				WinAndContinue();
				LevelMapScreensTests.ToMap(UserInterfaceStates.NewWorldUnlocked);
				Assert.Equal("Welcome to Europe!", ((TMPro.TextMeshProUGUI)LevelMapScreensTests.Get(UnityEngine.Object.FindObjectOfType<RYNewWorldUnlockScreen>(), "m_newWorldWelcomeText")).text);
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.Equal(21, OpenNextLevel());
			});
		}

		// The shipped gate's goal met from the gate, in the session that played up to it: its goal's row opens the
		// chefs, a picked chef is upgraded (30 stars) and closed back to the gate, which then unlocks free.
		[Fact]
		public void TheShippedGatesGoalMetThroughItsRowUnlocksItFree()
		{
			Logged(() =>
			{
				RYUIScreenPayGate gate = GateReachedByPlay();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				gate.OnClickPaygateConditionsButton(0);
				LevelMapScreensTests.Shows(UserInterfaceStates.ChefDescriptionScreen);
				RYChefDescriptionScreen chefs = LevelMapScreensTests.PickChef(1);
				chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
				Assert.True(Until(() => !chefs.mChefUpgradeUI.IsAnimationRunning(), 1500), "the upgrade did not finish");
				chefs.OnPressedCloseButton(false);
				LevelMapScreensTests.Shows(UserInterfaceStates.PayGate);
				Assert.Equal(2, user.GetChefEvolveLevel((ChefType)RYChefDetailManager.SharedInstance().GetAllChefIds()[1]));
				long stars = user.GetUserBalance(CurrencyType.eStars);
				gate.OnClickUnlockNowButton();
				Assert.True(RYPayGateManager.SharedInstance().isPaygateUnlocked(20));
				Assert.Equal(stars, user.GetUserBalance(CurrencyType.eStars));
				Assert.True(Until(() => Screen != UserInterfaceStates.PayGate, 900), "the gate did not close");
			});
		}
	}
}
