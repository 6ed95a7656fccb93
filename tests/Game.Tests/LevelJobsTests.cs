using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Jobs of a level beyond its chains: the chefs' booster meters, a lost or quit level, the idle hint, the in-game booster shop.
	[Collection("Engine")]
	public class LevelJobsTests
	{
		// A chain of the length from the cell over neighbouring cells of its ingredient, through booster cells or not, clear of the cells to avoid.
		static List<RYCell> ChainFrom(RYCell start, bool boosters, int length = 3, List<RYCell> avoid = null)
		{
			RYCell[,] cells = Grid.CELL_HOLDER;
			bool Fits(RYCell c) => c != null && c.CELL_INDEX == start.CELL_INDEX && c.CELL_TYPE == CellTypes.eNormal && (boosters || c.CELL_BOOSTER == 0) && (avoid == null || !avoid.Contains(c));
			List<RYCell> Extend(List<RYCell> path)
			{
				if (path.Count == length) return path;
				RYCell last = path[path.Count - 1];
				for (int i = last.X - 1; i <= last.X + 1; i++)
					for (int j = last.Y - 1; j <= last.Y + 1; j++)
						if (i >= 0 && j >= 0 && i < Grid.TOTAL_ROWS && j < Grid.TOTAL_COLUMNS && !path.Contains(cells[i, j]) && Fits(cells[i, j])
							&& Extend(new List<RYCell>(path) { cells[i, j] }) is List<RYCell> found)
							return found;
				return null;
			}
			return Fits(start) || boosters ? Extend(new List<RYCell> { start }) : null;
		}

		// A chain of three through the booster's cell: between two of its neighbours of its ingredient, or from it on.
		static List<RYCell> ChainThrough(RYCell booster)
		{
			List<RYCell> near = Grid.CELL_HOLDER.Cast<RYCell>().Where(c => c != null && c != booster && Math.Abs(c.X - booster.X) <= 1 && Math.Abs(c.Y - booster.Y) <= 1
				&& c.CELL_INDEX == booster.CELL_INDEX && c.CELL_TYPE == CellTypes.eNormal).ToList();
			return near.Count >= 2 ? new List<RYCell> { near[0], booster, near[1] } : ChainFrom(booster, true);
		}

		// The longest chain (three to six) of an ingredient that is no goal, over cells without boosters, that fits.
		static List<RYCell> PlainChain(Func<List<RYCell>, bool> fits = null) => Enumerable.Range(3, 4).Reverse().Select(n => Grid.CELL_HOLDER.Cast<RYCell>()
			.Where(c => c != null && !Goals.Contains(c.CELL_INDEX)).Select(c => ChainFrom(c, false, n)).FirstOrDefault(c => c != null && (fits == null || fits(c)))).FirstOrDefault(c => c != null);

		// Level 1 won, level 2 played with chains of three of other ingredients than its goal's until out of
		// moves, and given up: the out-of-moves screen (and what it opens on the way) closed until the level
		// fail screen shows. Returns the level.
		static int LoseLevelTwo()
		{
			WinAndContinue();
			Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelMap, 600), "no level map after level complete");
			int level = OpenNextLevel();
			while (Player.REMAINING_MOVES > 0 && LevelPlayTests.Screen == UserInterfaceStates.GameScene)
			{
				Drag(FindChain(3, 3, t => !Goals.Contains(t)) ?? FindChain(3, 3, t => true));
				Settle();
			}
			Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.OutOfMovesPopUp && !Ui.UI_ANIMATION_STATUS, 600), "no out of moves");
			for (int f = 0; f < 1500 && LevelPlayTests.Screen != UserInterfaceStates.LevelFail; f++)
			{
				if (!Ui.UI_ANIMATION_STATUS && f % 30 == 0) Ui.CURRENT_UI.OnBackButtonClick();
				HeadlessEngine.Step();
			}
			Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelFail && !Ui.UI_ANIMATION_STATUS, 600), "no level fail, screen " + LevelPlayTests.Screen);
			return level;
		}

		[Fact]
		public void AChefsFullBoosterMeterFiresItsBoosterOntoTheGridAndAChainThroughItBlasts()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				Assert.NotEmpty(RYGameSceneManager.SharedInstance().mChefController.mChefGenerated);
				// Chains fill the meters of their ingredients' chefs until one fires its booster onto a cell a chain can pass. The booster
				// lands in the longest chain left of the chef's ingredient (anywhere when none is), so a chain that fills a meter is taken
				// while it leaves another; else one that fills none; else, to stir the board, three of the goal's short of meeting it.
				Func<List<RYCell>, bool> fills = c => RYGameSceneManager.SharedInstance().mChefController.mChefGenerated.Select(h => h.mChefModel)
					.Any(chef => chef.INGRDIENT_TYPE == c[0].CELL_INDEX && chef.BOOSTER_PROGRESS_COUNT + c.Count >= chef.BOOSTER_TRIGGER_COUNT);
				Func<List<RYCell>, bool> leaves = c => Grid.CELL_HOLDER.Cast<RYCell>().Any(d => d != null && d.CELL_INDEX == c[0].CELL_INDEX && ChainFrom(d, false, 3, c) != null);
				List<RYCell> through = null;
				for (int m = 0; m < 19 && LevelPlayTests.Screen == UserInterfaceStates.GameScene; m++)
				{
					through = Grid.CELL_HOLDER.Cast<RYCell>().Where(c => c != null && c.CELL_BOOSTER != 0).Select(ChainThrough).FirstOrDefault(c => c != null);
					if (through != null) break;
					Drag(PlainChain(c => fills(c) && leaves(c)) ?? PlainChain(c => !fills(c)) ?? (Player.GOAL_DETAILS.All(g => g.COUNT > 3) ? FindChain(3, 3, t => Goals.Contains(t)) : null)
						?? PlainChain() ?? FindChain(3, 3, t => true));
					Settle();
					HeadlessEngine.RunFrames(30);
				}
				Assert.True(through != null, "screen " + LevelPlayTests.Screen + " moves " + Player.REMAINING_MOVES);
				Drag(through);
				Settle();
				// The chain set its booster off over the cells in its reach.
				Assert.True(Enum.GetValues(typeof(IngredientsType)).Cast<IngredientsType>().Sum(t => Grid.totalCellsAffectedByBooster(t)) > 0, "the chef's booster did not go off");
				// The blast is over and the grid takes chains again.
				Assert.True(Grid.GRID_ACTION_COMPLETED);
			});
		}

		[Fact]
		public void ALevelLostOutOfMovesGoesThroughLevelFailBackToTheMapWithALifeLessAndNoLivesLeftOpensGetMoreLives()
		{
			Logged(() =>
			{
				Start();
				RYEnergyController lives = RYEnergyController.SharedInstance();
				while (lives.GetCurrentEnergy() > 1) lives.ReduceEnergy();
				int level = LoseLevelTwo();
				Assert.Equal(1, lives.GetCurrentEnergy());
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS, 600), "no level map, screen " + LevelPlayTests.Screen);
				Assert.Equal(0, lives.GetCurrentEnergy());
				Assert.Equal(1, Progress);
				HeadlessEngine.RunFrames(300);
				TapLevel(level);
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.GetMoreLivesPopUp, 300), "no get more lives, screen " + LevelPlayTests.Screen);
			});
		}

		[Fact]
		public void TryAgainOnTheLevelFailScreenCostsALifeAndStartsTheLevelAgain()
		{
			Logged(() =>
			{
				Start();
				int level = LoseLevelTwo();
				int lives = RYEnergyController.SharedInstance().GetCurrentEnergy();
				// The level's config turns the extra move after its failed attempts off: the lost try gives none.
				((Dictionary<string, object>)RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(level)["level_" + level])["max_attempts"] = -1;
				UnityEngine.Object.FindObjectOfType<RYGameOverScreen>().OnClickTryAgain();
				// The level loads again: its grid is built anew (the initial load animation runs), then play starts.
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.GameScene && Player.m_InitialLoadAnimation, 1500), "no level again");
				Assert.True(Until(() => !Player.m_InitialLoadAnimation && Grid.GRID_ACTION_COMPLETED && Grid.m_introCompleted, 1500), "grid not ready");
				HeadlessEngine.RunFrames(30);
				Assert.Equal(lives - 1, RYEnergyController.SharedInstance().GetCurrentEnergy());
				Assert.Equal(level, Player.CURRENT_LEVEL);
				Assert.Equal(10, Player.REMAINING_MOVES);
				Drag(FindChain(3, 3, t => true));
				Settle();
				Assert.Equal(9, Player.REMAINING_MOVES);
			});
		}

		[Fact]
		public void TheHintShowsAfterTheLevelsIdleTime()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				FieldInfo hint = typeof(RYGridManager).GetField("m_hintShowing", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.False((bool)hint.GetValue(Grid));
				// The level has no hint_dur: the hint waits the default 5 s of an idle grid.
				Assert.True(Until(() => (bool)hint.GetValue(Grid), 30 * 6), "no hint");
			});
		}

		[Fact]
		public void QuittingAStartedLevelFromThePauseMenuCostsALifeAndTheLevelOpenedAgainPlays()
		{
			Logged(() =>
			{
				Start();
				WinAndContinue();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelMap, 600), "no level map after level complete");
				int level = OpenNextLevel();
				int lives = RYEnergyController.SharedInstance().GetCurrentEnergy();
				RYGamePlayScreen play = UnityEngine.Object.FindObjectOfType<RYGamePlayScreen>();
				void Quit(int wait)
				{
					play.OnPauseClicked();
					HeadlessEngine.RunFrames(wait);
					Assert.Equal(wait > 1, play.PAUSED);
					play.OnClickEndGame();
					Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.EndGamePopUp && !Ui.UI_ANIMATION_STATUS, 300), "no end game");
					UnityEngine.Object.FindObjectOfType<RYUIScreenEndGame>().OnClickEndGame();
					Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS, 600), "no level map, screen " + LevelPlayTests.Screen);
				}
				// Level 2 (its oil spills and its tutorial) played as a player does, twice: its tutorial comes up with its
				// dialogue (Level Complete's continue left the event blocker on; the map's full screen hid it), the one
				// chain ends it, the pause menu opens and its End Game costs a life; then it is opened again from the map.
				for (int opening = 1; opening <= 2; opening++)
				{
					Assert.True(Until(() => RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW, 300), "no tutorial");
					Assert.True(Until(() => !RYTutorialManager.SharedInstance().mTutorialAnimating && Ui.mTutorials.mChefModel.gameObject.activeSelf, 300), "no tutorial dialogue");
					int moves = Player.REMAINING_MOVES;
					Drag(PlainChain());
					Settle();
					Assert.False(RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW);
					Assert.Equal(moves - 1, Player.REMAINING_MOVES);
					Quit(30);
					Assert.Equal(lives - opening, RYEnergyController.SharedInstance().GetCurrentEnergy());
					Assert.Equal(level, OpenNextLevel(opening == 1));
				}
				// Quit while its grid sets up (the pause button takes no tap yet; End Game pressed all the same): no
				// move, no life lost, and none of its setup runs on over the cleared grid.
				Quit(1);
				Assert.Equal(lives - 2, RYEnergyController.SharedInstance().GetCurrentEnergy());
				// In the same session a chef's upgrade, with stars enough, is charged (30 stars, chef_details).
				RYChefDescriptionScreen chefs = LevelMapScreensTests.ChefFromMap(1);
				RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, 500);
				chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
				Assert.Equal(470, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));
			});
		}

		[Fact]
		public void AChainOfAChefsIngredientScoresMoreOnceTheChefIsUpgradedOnTheChefScreen()
		{
			Logged(() =>
			{
				Start();
				WinAndContinue();
				WinAndContinue();
				int chef = RYChefDetailManager.SharedInstance().GetAllChefIds()[0];
				var type = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chef, ChefParam.eIngredientType));
				// Levels 1 and 2 won; level 3 opened and a chain of three of the chef's ingredient played (chains of others first while there is none): the hit points it scored.
				double Chain()
				{
					OpenNextLevel();
					List<RYCell> chain;
					while ((chain = FindChain(3, 3, t => t == type)) == null) { Drag(FindChain(3, 3, t => t != type)); Settle(); }
					double before = Player.HITPOINTS_ACHIEVED;
					Drag(chain);
					Settle();
					return Player.HITPOINTS_ACHIEVED - before;
				}
				double first = Chain();
				// The game restarted, the chef upgraded with stars on the chef screen from the map, and level 3 played again.
				Start();
				RYChefDescriptionScreen chefs = LevelMapScreensTests.ChefFromMap(0);
				RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, 500);
				chefs.mChefUpgradeUI.OnClickUpgradeButtonClick();
				Assert.True(Until(() => RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chef) == 2 && !chefs.mChefUpgradeUI.IsAnimationRunning(), 1500), "not upgraded");
				chefs.OnPressedCloseButton(false);
				LevelMapScreensTests.ToMap();
				Assert.True(Chain() > first, "no more points than " + first);
			});
		}

		[Fact]
		public void ABoosterBoughtWithGoldInTheInGameShopIsUsedOnTheGrid()
		{
			string log = Logged(() =>
			{
				Start();
				OpenNextLevel();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				long gold = user.GetUserBalance(CurrencyType.eGoldBars);
				RYInGameUI picker = UnityEngine.Object.FindObjectsOfType<RYInGameUI>().First(u => u.m_currentInGameType == InGameUIDisplay.ePicker);
				// None owned: the tap opens the shop, where the first pack is bought.
				picker.OnBooster_PickerClicked();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.InGameBoosterShop && !Ui.UI_ANIMATION_STATUS, 300), "no booster shop");
				UnityEngine.Object.FindObjectOfType<RYUIIScreenBoosterPurchase>().OnClickBoosterBuy(0);
				HeadlessEngine.RunFrames(60);
				Assert.Equal(gold - 20, user.GetUserBalance(CurrencyType.eGoldBars));
				Assert.Equal(1, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher));
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.GameScene && !Ui.UI_ANIMATION_STATUS && Grid.GRID_ACTION_COMPLETED, 300), "not back in play");
				// Owned: the tap picks it, a second tap puts it back, a third picks it again, and a tap on a cell smashes that cell.
				picker.OnBooster_PickerClicked();
				Assert.Equal(GridGamePlayState.ePopperSelected, Grid.GRID_PLAY_STATE);
				picker.OnBooster_PickerClicked();
				Assert.Equal(GridGamePlayState.ePlay, Grid.GRID_PLAY_STATE);
				HeadlessEngine.RunFrames(30);
				picker.OnBooster_PickerClicked();
				Assert.Equal(GridGamePlayState.ePopperSelected, Grid.GRID_PLAY_STATE);
				int moves = Player.REMAINING_MOVES;
				Drag(new List<RYCell> { Grid.CELL_HOLDER[3, 3] });
				Settle();
				Assert.Equal(0, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher));
				Assert.Equal(GridGamePlayState.ePlay, Grid.GRID_PLAY_STATE);
				Assert.Equal(moves, Player.REMAINING_MOVES);
			});
			// The dim panel behind a picked booster fades in and out.
			Assert.DoesNotContain("DOTween:", log);
		}

		[Fact]
		public void ASwapperBoughtInTheInGameShopSwapsTheTwoCellsTapped()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				RYInGameUI swapper = UnityEngine.Object.FindObjectsOfType<RYInGameUI>().First(u => u.m_currentInGameType == InGameUIDisplay.eSwapper);
				// None owned: the tap opens the shop, where the first pack is bought.
				swapper.OnBooster_PickerClicked();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.InGameBoosterShop && !Ui.UI_ANIMATION_STATUS, 300), "no booster shop");
				UnityEngine.Object.FindObjectOfType<RYUIIScreenBoosterPurchase>().OnClickBoosterBuy(0);
				HeadlessEngine.RunFrames(60);
				Assert.Equal(30, user.GetUserBalance(CurrencyType.eGoldBars));
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.GameScene && !Ui.UI_ANIMATION_STATUS && Grid.GRID_ACTION_COMPLETED, 300), "not back in play");
				// Picked, then two cells of different ingredients tapped: the fork takes the first, the knife the second, and they swap.
				swapper.OnBooster_PickerClicked();
				Assert.Equal(GridGamePlayState.eSwapperSelected, Grid.GRID_PLAY_STATE);
				RYCell first = Grid.CELL_HOLDER.Cast<RYCell>().First(c => c != null && c.CELL_TYPE == CellTypes.eNormal);
				RYCell second = Grid.CELL_HOLDER.Cast<RYCell>().First(c => c != null && c.CELL_TYPE == CellTypes.eNormal && c.CELL_INDEX != first.CELL_INDEX);
				IngredientsType firstIngredient = first.CELL_INDEX, secondIngredient = second.CELL_INDEX;
				int moves = Player.REMAINING_MOVES;
				Drag(new List<RYCell> { first });
				Drag(new List<RYCell> { second });
				Assert.True(Until(() => Grid.GRID_PLAY_STATE == GridGamePlayState.ePlay, 300), "no swap");
				Settle();
				Assert.Equal(secondIngredient, first.CELL_INDEX);
				Assert.Equal(firstIngredient, second.CELL_INDEX);
				// Used up: the tray's button counts 0 and shows its plus (buy more).
				Assert.Equal(0, user.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper));
				Assert.Equal("0", ((TMPro.TextMeshProUGUI)LevelMapScreensTests.Get(swapper, "m_CountText")).text);
				Assert.True(((GameObject)LevelMapScreensTests.Get(swapper, "m_PlusIcon")).activeSelf);
				// Play goes on: the next chain is taken and costs a move.
				Assert.Equal(moves, Player.REMAINING_MOVES);
				Drag(FindChain(3, 3, t => true));
				Settle();
				Assert.Equal(moves - 1, Player.REMAINING_MOVES);
			});
		}
	}
}
