using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	[Collection("Engine")]
	public class LevelJobsTests
	{
		readonly ITestOutputHelper output;
		public LevelJobsTests(ITestOutputHelper o) { output = o; }

		static IEnumerable<int> AllIndexes(string s, string w) { for (int i = s.IndexOf(w); i >= 0; i = s.IndexOf(w, i + 1)) yield return i; }

		[Fact]
		public void Probe()
		{
			string log = null;
			try {
			log = Logged(() =>
			{
				Start();
				int level = OpenNextLevel();
				var chefs = RYGameSceneManager.SharedInstance().mChefController.mChefGenerated;
				output.WriteLine("level " + level + " chefs " + chefs.Count + " " + string.Join(",", chefs.Select(c => c.mChefModel.CHEF_ID + ":" + c.mChefModel.INGRDIENT_TYPE + ":" + c.mChefModel.CHEF_BOOSTER)));
				for (int m = 0; m < 8 && LevelPlayTests.Screen == UserInterfaceStates.GameScene; m++)
				{
					var ch = FindChain(3, 7, t => t == IngredientsType.eMeat) ?? FindChain(3, 7, t => true);
					Drag(ch);
					Settle();
					output.WriteLine("move " + m + " made " + Player.USER_MADE_MOVE + " meters " + string.Join(",", chefs.Select(c => c.mChefModel.BOOSTER_METER.GetFillValue())) + " boosters on grid " + Grid.CELL_HOLDER.Cast<RYCell>().Count(c => c != null && c.CELL_BOOSTER != 0) + " state " + Grid.GRID_PLAY_STATE);
					HeadlessEngine.RunFrames(30);
					var b = Grid.CELL_HOLDER.Cast<RYCell>().FirstOrDefault(c => c != null && c.CELL_BOOSTER != 0);
					if (b != null) { output.WriteLine("booster at " + b.X + "," + b.Y + " " + b.CELL_INDEX + " " + b.CELL_BOOSTER); }
				}
				var tw = Console.Out; var fld = tw.GetType().GetField("_out", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance); string lg = (fld != null ? fld.GetValue(tw) : tw).ToString();
				foreach (int at in AllIndexes(lg, "Exception:")) output.WriteLine(lg.Substring(Math.Max(0, at - 300), Math.Min(1500, lg.Length - Math.Max(0, at - 300))));
			});
			} catch (Exception e) { output.WriteLine(e.Message.Substring(Math.Max(0, e.Message.Length - 6000))); throw; }
		}
	}
}
