/*
 * Boots the engine from a reset, loads scene 0 and waits up to 900 steps for the level map to
 * settle, then checks the first scene's start was logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	[Collection("Engine")]
	public class StartTests
	{
		static bool LevelMapShown()
		{
			RYUserInterfaceManager ui = RYUserInterfaceManager.SharedInstance();
			// A null manager counts as not shown, since polling begins before any screen exists.
			return ui != null && ui.CURRENT_UI is RYLevelMapScreen && !ui.UI_ANIMATION_STATUS;
		}

		[Fact]
		public void ANewPlayerStartGoesFromTheFirstSceneToTheDisplayedLevelMap()
		{
			string log = Logged(() =>
			{
				HeadlessEngine.Reset();
				Program.RegisterScenes();
				SceneManager.LoadScene(0);
				Assert.True(Until(LevelMapShown, 900), "no level map");
			});
			Assert.Contains("kiro--RYFirstSceneManager--Start", log);
		}
	}
}
