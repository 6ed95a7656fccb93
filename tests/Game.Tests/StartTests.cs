using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class StartTests
	{
		static bool LevelMapShown()
		{
			RYUserInterfaceManager ui = RYUserInterfaceManager.SharedInstance();
			return ui != null && ui.CURRENT_UI is RYLevelMapScreen && !ui.UI_ANIMATION_STATUS;
		}

		[Fact]
		public void ANewPlayerStartGoesFromTheFirstSceneToTheDisplayedLevelMap()
		{
			string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N")));
			HeadlessEngine.Reset();
			Console.SetOut(log);
			try
			{
				Program.RegisterScenes();
				SceneManager.LoadScene(0);
				for (int frame = 0; frame < 900 && !LevelMapShown(); frame++)
					HeadlessEngine.Step();
				Assert.True(LevelMapShown(), log.ToString());
			}
			finally
			{
				Console.SetOut(console);
				HeadlessEngine.Reset();
				Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			}
			Assert.Contains("kiro--RYFirstSceneManager--Start", log.ToString());
			Assert.DoesNotContain("Exception:", log.ToString());
		}
	}
}
