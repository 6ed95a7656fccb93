using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Jobs of a level beyond its chains: the chefs' booster meters, a lost level.
	[Collection("Engine")]
	public class LevelJobsTests
	{
		// A chain of the length from the cell over neighbouring cells of its ingredient, through booster cells or not.
		static List<RYCell> ChainFrom(RYCell start, bool boosters, int length = 3)
		{
			RYCell[,] cells = Grid.CELL_HOLDER;
			bool Fits(RYCell c) => c != null && c.CELL_INDEX == start.CELL_INDEX && c.CELL_TYPE == CellTypes.eNormal && (boosters || c.CELL_BOOSTER == 0);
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

		// The longest chain (three to six) of an ingredient that is no goal, over cells without boosters.
		static List<RYCell> PlainChain() => Enumerable.Range(3, 4).Reverse().Select(n => Grid.CELL_HOLDER.Cast<RYCell>()
			.Where(c => c != null && !Goals.Contains(c.CELL_INDEX)).Select(c => ChainFrom(c, false, n)).FirstOrDefault(c => c != null)).FirstOrDefault(c => c != null);

		[Fact]
		public void AChefsFullBoosterMeterFiresItsBoosterOntoTheGridAndAChainThroughItBlasts()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				Assert.NotEmpty(RYGameSceneManager.SharedInstance().mChefController.mChefGenerated);
				// Chains fill the meters of their ingredients' chefs until one fires its booster onto a cell a chain can pass.
				List<RYCell> through = null;
				for (int m = 0; m < 15 && LevelPlayTests.Screen == UserInterfaceStates.GameScene; m++)
				{
					through = Grid.CELL_HOLDER.Cast<RYCell>().Where(c => c != null && c.CELL_BOOSTER != 0).Select(c => ChainFrom(c, true)).FirstOrDefault(c => c != null);
					if (through != null) break;
					Drag(PlainChain() ?? FindChain(3, 3, t => true));
					Settle();
					HeadlessEngine.RunFrames(30);
				}
				Assert.NotNull(through);
				Drag(through);
				Settle();
				// The chain took the booster's cells with it.
				Assert.True(Enum.GetValues(typeof(IngredientsType)).Cast<IngredientsType>().Sum(t => Grid.totalCellsAffectedByBooster(t)) > 0, "the chef's booster did not go off");
				var BF = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Assert.True(Grid.GRID_ACTION_COMPLETED, "busy " + typeof(RYGridManager).GetField("m_isGridBusy", BF).GetValue(Grid) + " falling " + typeof(RYGridManager).GetField("m_isCellsFalling", BF).GetValue(Grid) + " state " + Grid.GRID_PLAY_STATE + " post " + typeof(RYGridManager).GetField("postCellFallComplete", BF)?.GetValue(Grid) + " chain " + string.Join(" ", through.Select(c => c.CELL_INDEX + "/" + c.CELL_BOOSTER)) + " waiting " + string.Join(" | ", Grid.CELL_HOLDER.Cast<RYCell>().Where(c => !c.ANIMATION_COMPLETED).Select(c => c.X + "," + c.Y + " " + c.CELL_INDEX + " " + string.Join(",", new[] { "isCustomBoosterActionCompleted", "isAnimationCompleted", "IsNewBoosterEffectCompleted", "m_allAffectedCellsDestroyed", "mAffectedBooster" }.Select(n => n + "=" + typeof(RYCell).GetField(n, BF)?.GetValue(c))) + " lists " + string.Join(",", typeof(RYCell).GetFields(BF).Where(f => f.FieldType == typeof(List<RYCell>)).Select(f => f.Name + ":" + ((List<RYCell>)f.GetValue(c))?.Count(x => !x.ANIMATION_COMPLETED))))));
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
				// Level 1 won, level 2 played with chains of three of other ingredients than its goal's, until out of moves.
				OpenNextLevel();
				PlayToLevelComplete();
				HeadlessEngine.RunFrames(120);
				UnityEngine.Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelMap, 600), "no level map after level complete");
				int level = OpenNextLevel();
				while (Player.REMAINING_MOVES > 0 && LevelPlayTests.Screen == UserInterfaceStates.GameScene)
				{
					Drag(FindChain(3, 3, t => !Goals.Contains(t)) ?? FindChain(3, 3, t => true));
					Settle();
				}
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.OutOfMovesPopUp && !Ui.UI_ANIMATION_STATUS, 600), "no out of moves");
				// Giving up: the out-of-moves screen (and what it opens on the way) closed until the level fail screen shows.
				for (int f = 0; f < 1500 && LevelPlayTests.Screen != UserInterfaceStates.LevelFail; f++)
				{
					if (!Ui.UI_ANIMATION_STATUS && f % 30 == 0) Ui.CURRENT_UI.OnBackButtonClick();
					HeadlessEngine.Step();
				}
				Assert.True(Until(() => LevelPlayTests.Screen == UserInterfaceStates.LevelFail && !Ui.UI_ANIMATION_STATUS, 600), "no level fail, screen " + LevelPlayTests.Screen);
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
	}
}
