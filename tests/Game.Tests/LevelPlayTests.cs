using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	// A level played from the level map through the game's own code: the level's button, team selection,
	// then chains dragged with the mouse (Input.SetMouse at the cells' screen positions) through RYUserTouch.
	[Collection("Engine")]
	public class LevelPlayTests
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		internal static RYUserInterfaceManager Ui => RYUserInterfaceManager.SharedInstance();
		internal static UserInterfaceStates Screen => Ui != null && Ui.CURRENT_UI != null ? Ui.CURRENT_UI.UI_STATE : UserInterfaceStates.NoState;
		internal static RYGridManager Grid => RYGameSceneManager.SharedInstance().mGridManager;
		internal static RYGamePlayer Player => RYGamePlayer.SharedInstance();
		internal static int Progress => RYUserConfigManager.SharedInstance().NormalLevelProgress.Count;

		// Steps frames until done, at most frames of them; with wait, sleeps that many ms a frame for work off the frames (web requests).
		internal static bool Until(Func<bool> done, int frames, int wait = 0)
		{
			for (int f = 0; f < frames && !done(); f++)
			{
				HeadlessEngine.Step();
				if (wait > 0) Thread.Sleep(wait);
			}
			return done();
		}

		// The game's types and their static fields that a process starts afresh (the singletons among them).
		static readonly Type[] GameTypes = typeof(RYGamePlayer).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")).ToArray();
		static IEnumerable<FieldInfo> Statics => GameTypes.SelectMany(t => t.GetFields(Any | BindingFlags.DeclaredOnly)).Where(f => f.IsStatic && !f.IsLiteral && !f.IsInitOnly);

		// A new process in place of this one: the engine reset, the game's static fields cleared and their
		// initializers run again.
		static void NewProcess()
		{
			HeadlessEngine.Reset();
			foreach (FieldInfo f in Statics) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			foreach (Type t in GameTypes.Where(t => t.TypeInitializer != null))
			{
				var again = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = again.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)again.CreateDelegate(typeof(Action)))();
			}
		}

		// Starts the game from its first scene, as the host does, and waits for the level map.
		internal static void Start()
		{
			NewProcess();
			Program.RegisterScenes();
			SceneManager.LoadScene(0);
			Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS, 1500), "no level map");
		}

		// The screen on top closed as a player closes it: its back button; the chef journal of a day whose tasks
		// are done (its back waits for the reward) by collecting the reward, then starting the next day.
		internal static void CloseTop()
		{
			RYUIJournal journal = Screen == UserInterfaceStates.ChefJournal ? UnityEngine.Object.FindObjectOfType<RYUIJournal>() : null;
			if (journal == null) Ui.CURRENT_UI.OnBackButtonClick();
			else if ((bool)typeof(RYUIJournal).GetField("isStarCollected", Any).GetValue(journal)) journal.StartNewDay();
			else journal.OnNavigateButtonClick();
		}

		// From the map to the next level's grid: a new player's map opens level 1 by itself, otherwise the
		// level's button is tapped once the map is idle. Dialogues the map shows on its way are closed
		// (CloseTop); team selection is left with its play button. With ready false, it returns as soon as
		// the level's grid starts setting up. With at, that won level is replayed.
		internal static int OpenNextLevel(bool ready = true, int at = 0)
		{
			int level = at > 0 ? at : Progress + 1;
			for (int f = 0; f < 3000 && Screen != UserInterfaceStates.GameScene; f++)
			{
				bool idle = !Ui.UI_ANIMATION_STATUS && f % 20 == 0;
				if (Screen == UserInterfaceStates.TeamSelectionWithGoal && idle && f > 60)
					UnityEngine.Object.FindObjectOfType<RYTeamSelectionUserInterface>().OnRustUpButton();
				else if (Screen != UserInterfaceStates.LevelMap && Screen != UserInterfaceStates.TeamSelectionWithGoal && idle)
					CloseTop();
				else if (Screen == UserInterfaceStates.LevelMap && idle && f % 300 == 280 && RYChunkManager.SharedInstance().getLevelClickAlow())
					TapLevel(level);
				HeadlessEngine.Step();
			}
			if (!ready)
			{
				Assert.True(Until(() => Player.m_InitialLoadAnimation, 300), "level " + level + " grid not setting up");
				return level;
			}
			// The grid filled too: the last level's flags stay set while the level's recipe comes in.
			Assert.True(Until(() => Screen == UserInterfaceStates.GameScene && Grid.GRID_ACTION_COMPLETED && Grid.m_introCompleted
				&& !Player.m_InitialLoadAnimation && Grid.CELL_HOLDER != null && Grid.CELL_HOLDER.Cast<RYCell>().Any(c => c != null && c.CELL_TYPE != CellTypes.eEmpty), 1500),
				"level " + level + " grid not ready; screen " + Screen);
			HeadlessEngine.RunFrames(30);
			Assert.Equal(level, Player.CURRENT_LEVEL);
			return level;
		}

		// Unity sends a tapped level cell OnMouseDown and OnMouseUp; the stand-in has no colliders, so the test does.
		internal static void TapLevel(int level)
		{
			RYLevelController cell = UnityEngine.Object.FindObjectsOfType<RYLevelController>()
				.First(c => (int)typeof(RYLevelController).GetField("LevelNo", Any).GetValue(c) == level);
			Input.SetMouse(new Vector3(540, 960, 0), true);
			HeadlessEngine.RunFrames(2);
			typeof(RYLevelController).GetMethod("OnMouseDown", Any).Invoke(cell, null);
			Input.SetMouse(new Vector3(540, 960, 0), false);
			HeadlessEngine.RunFrames(2);
			typeof(RYLevelController).GetMethod("OnMouseUp", Any).Invoke(cell, null);
		}

		// The longest chain (up to max) of one ingredient over neighbouring cells (8 directions) passing the filter.
		internal static List<RYCell> FindChain(int min, int max, Func<IngredientsType, bool> wanted)
		{
			RYCell[,] cells = Grid.CELL_HOLDER;
			int rows = Grid.TOTAL_ROWS, cols = Grid.TOTAL_COLUMNS;
			List<RYCell> best = null;
			void Extend(List<RYCell> path)
			{
				if (best == null || path.Count > best.Count) best = new List<RYCell>(path);
				RYCell last = path[path.Count - 1];
				for (int di = -1; di <= 1 && best.Count < max; di++)
					for (int dj = -1; dj <= 1 && best.Count < max; dj++)
					{
						int i = last.X + di, j = last.Y + dj;
						if (i < 0 || j < 0 || i >= rows || j >= cols) continue;
						RYCell next = cells[i, j];
						if (next == null || path.Contains(next) || next.CELL_INDEX != path[0].CELL_INDEX || next.CELL_TYPE != CellTypes.eNormal) continue;
						path.Add(next); Extend(path); path.RemoveAt(path.Count - 1);
					}
			}
			List<RYCell> found = null;
			foreach (RYCell start in cells)
			{
				if (start == null || start.CELL_TYPE != CellTypes.eNormal || !wanted(start.CELL_INDEX)) continue;
				best = null;
				Extend(new List<RYCell> { start });
				if (best.Count >= min && (found == null || best.Count > found.Count)) found = best;
			}
			return found == null ? null : found.GetRange(0, Math.Min(max, found.Count));
		}

		// A finger drag: down on the first cell, over the others, up on the last, at the cells' screen positions.
		internal static void Drag(IList<RYCell> chain)
		{
			Vector3 At(RYCell c) => Camera.main.WorldToScreenPoint(c.transform.position);
			Input.SetMouse(At(chain[0]), true);
			HeadlessEngine.RunFrames(2);
			foreach (RYCell c in chain.Skip(1)) { Input.SetMouse(At(c), true); HeadlessEngine.RunFrames(2); }
			Input.SetMouse(At(chain[chain.Count - 1]), false);
			HeadlessEngine.RunFrames(2);
		}

		// The next level (or the won level at) opened from the map and played to its level complete screen, whose continue is tapped.
		internal static void WinAndContinue(int at = 0)
		{
			OpenNextLevel(true, at);
			PlayToLevelComplete();
			HeadlessEngine.RunFrames(120);
			UnityEngine.Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
		}

		internal static void Settle()
		{
			Until(() => Grid.GRID_ACTION_COMPLETED, 600);
			HeadlessEngine.RunFrames(10);
		}

		internal static IngredientsType[,] Board()
		{
			var board = new IngredientsType[Grid.TOTAL_ROWS, Grid.TOTAL_COLUMNS];
			for (int i = 0; i < Grid.TOTAL_ROWS; i++)
				for (int j = 0; j < Grid.TOTAL_COLUMNS; j++)
					board[i, j] = Grid.CELL_HOLDER[i, j] == null ? IngredientsType.eNone : Grid.CELL_HOLDER[i, j].CELL_INDEX;
			return board;
		}

		internal static HashSet<IngredientsType> Goals => new HashSet<IngredientsType>(Player.GOAL_DETAILS.Where(g => g.COUNT > 0).Select(g => (IngredientsType)g.SubType));

		// Runs a test as a new process in a data folder of its own, with the console captured; the game's log
		// must show no exception; returns the log. Afterwards the game's statics are as the test found them, for the other tests.
		internal static string Logged(Action test)
		{
			string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			Dictionary<FieldInfo, object> statics = Statics.ToDictionary(f => f, f => f.GetValue(null));
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-play-" + Guid.NewGuid().ToString("N")));
			Console.SetOut(log);
			try { test(); }
			catch (Exception e) { throw new Exception(e.Message + "\n" + Tail(log), e); }
			finally
			{
				Console.SetOut(console);
				HeadlessEngine.Reset();
				foreach (var f in statics) f.Key.SetValue(null, f.Value);
				Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			}
			Assert.DoesNotContain("Exception:", log.ToString());
			return log.ToString();
		}

		static string Tail(StringWriter log) { string s = log.ToString(); return s.Substring(Math.Max(0, s.Length - 4000)); }

		// Plays the open level with the longest chains of its goals' ingredients (others when there are none)
		// until the level complete screen shows; out of moves, a player buys five more with gold (twice at most).
		internal static void PlayToLevelComplete()
		{
			for (int buys = 0; ; buys++)
			{
				for (int m = Player.REMAINING_MOVES; m > 0 && Screen == UserInterfaceStates.GameScene && !Player.isGoalCleared(); m--)
				{
					Drag(FindChain(3, 7, t => Goals.Contains(t)) ?? FindChain(3, 7, t => true));
					Settle();
				}
				if (buys == 2 || Player.isGoalCleared() || !Until(() => Screen == UserInterfaceStates.OutOfMovesPopUp && !Ui.UI_ANIMATION_STATUS, 600)) break;
				UnityEngine.Object.FindObjectOfType<RYUIScreenOutOfMoves>().OnAddFiveMovesBtnClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.GameScene && !Ui.UI_ANIMATION_STATUS && Player.REMAINING_MOVES > 0, 600), "no moves bought, screen " + Screen);
			}
			Assert.True(Until(() => Screen == UserInterfaceStates.LevelComplete, 1500), "no level complete, screen " + Screen);
		}

		[Fact]
		public void ALevelPlayedToItsGoalsShowsLevelCompleteAndKeepsItsStarsAfterARestart()
		{
			Logged(() =>
			{
				Start();
				int level = OpenNextLevel();
				PlayToLevelComplete();
				int stars = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(level);
				Assert.InRange(stars, 1, 3);
				Assert.Equal(level, Progress);

				// A restart: the player's progress is read again from the saved files.
				Start();
				Assert.Equal(stars, RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(level));
				Assert.Equal(level, Progress);
			});
		}

		[Fact]
		public void TheNextLevelOpenedFromTheMapAndPlayedWithoutMeetingItsGoalsEndsOutOfMoves()
		{
			string log = Logged(() =>
			{
				Start();
				WinAndContinue();
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap, 600), "no level map after level complete");
				int level = OpenNextLevel();
				Assert.Equal(2, level);
				// Its recipe served, from the recipe's bundle (the basket, which levels without a recipe serve).
				Assert.True(Grid.m_recipeCompleted, "no recipe served");
				// Chains of three, of other ingredients while there are some: the goals stay unmet.
				while (Player.REMAINING_MOVES > 0 && Screen == UserInterfaceStates.GameScene)
				{
					int moves = Player.REMAINING_MOVES;
					Drag(FindChain(3, 3, t => !Goals.Contains(t)) ?? FindChain(3, 3, t => true));
					Settle();
					Assert.Equal(moves - 1, Player.REMAINING_MOVES);
				}
				Assert.True(Until(() => Screen == UserInterfaceStates.OutOfMovesPopUp, 1500), "no out of moves, screen " + Screen);
				Assert.False(Player.isGoalCleared());
				Assert.Equal(1, Progress);
			});
			// The bundle of level 2's oil spills opened.
			Assert.DoesNotContain("Unable to open archive", log);
		}

		[Fact]
		public void AChainTooShortOrOverDifferentIngredientsIsRefusedAndCostsNoMove()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				int moves = Player.REMAINING_MOVES;
				IngredientsType[,] board = Board();

				List<RYCell> pair = FindChain(2, 2, t => true);
				Assert.NotNull(pair);
				Drag(pair);
				Settle();
				Assert.Equal(moves, Player.REMAINING_MOVES);
				Assert.Equal(board, Board());

				// Three neighbouring cells in a row whose middle one differs from the first.
				RYCell[,] cells = Grid.CELL_HOLDER;
				List<RYCell> mixed = null;
				for (int i = 0; i < Grid.TOTAL_ROWS && mixed == null; i++)
					for (int j = 0; j + 2 < Grid.TOTAL_COLUMNS && mixed == null; j++)
						if (cells[i, j].CELL_INDEX != cells[i, j + 1].CELL_INDEX)
							mixed = new List<RYCell> { cells[i, j], cells[i, j + 1], cells[i, j + 2] };
				Drag(mixed);
				Settle();
				Assert.Equal(moves, Player.REMAINING_MOVES);
				Assert.Equal(board, Board());

				// The same touch path takes a chain of three.
				Drag(FindChain(3, 3, t => true));
				Settle();
				Assert.Equal(moves - 1, Player.REMAINING_MOVES);
			});
		}

		[Fact]
		public void AChainsCellsAreRemovedAndTheCellsAboveFallAndNewOnesFillEveryEmptiedCell()
		{
			Logged(() =>
			{
				Start();
				OpenNextLevel();
				IngredientsType[,] before = Board();
				List<RYCell> chain = FindChain(3, 3, t => true);
				var removed = new HashSet<(int, int)>(chain.Select(c => (c.X, c.Y)));
				int moves = Player.REMAINING_MOVES;
				Drag(chain);
				Settle();
				Assert.Equal(moves - 1, Player.REMAINING_MOVES);
				IngredientsType[,] after = Board();
				int rows = Grid.TOTAL_ROWS;
				for (int j = 0; j < Grid.TOTAL_COLUMNS; j++)
				{
					// Row 0 is the top: a column's kept cells, read from the bottom, sit at its bottom in the same order.
					var kept = Enumerable.Range(0, rows).Reverse().Where(i => !removed.Contains((i, j))).Select(i => before[i, j]).ToList();
					var now = Enumerable.Range(0, rows).Reverse().Select(i => after[i, j]).ToList();
					Assert.Equal(kept, now.Take(kept.Count));
					Assert.All(now, t => Assert.NotEqual(IngredientsType.eNone, t));
					Assert.All(Enumerable.Range(0, rows), i => Assert.NotNull(Grid.CELL_HOLDER[i, j]));
				}
			});
		}
	}
}
