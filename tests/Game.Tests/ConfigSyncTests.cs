using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Configs handed out by the stand-in game server, and the cloud save, through the game's own start and screens.
	[Collection("Engine")]
	public class ConfigSyncTests
	{
		// A stand-in game server of a test's own (the build .ci/run makes), started with args (its configs, its state).
		internal static Process StartServer(string args, out string url)
		{
			string root = AppContext.BaseDirectory;
			while (root != null && !File.Exists(Path.Combine(root, "stubs/GameServer/GameServer.csproj"))) root = Path.GetDirectoryName(root);
			string dll = Path.Combine(root ?? "", "stubs/GameServer/bin/Debug/net10.0/GameServer.dll");
			Assert.True(File.Exists(dll), "the stand-in game server is not built: dotnet build stubs/GameServer/GameServer.csproj");
			var free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			var server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} {args}") { RedirectStandardOutput = true });
			server.BeginOutputReadLine(); // its log is not kept
			url = "http://127.0.0.1:" + port;
			for (int i = 0; i < 100; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return server; }
				catch (SocketException) { System.Threading.Thread.Sleep(100); }
			}
			server.Kill();
			throw new Exception("the stand-in game server did not start");
		}

		[Fact]
		public void ServerConfigsReplaceTheShippedOnesAndStayAfterARestartWithoutTheServer()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-configs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string settings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets/Resources/LocalFiles/game_settings.json")).Replace("\"max_hearts\": 5", "\"max_hearts\": 7");
			File.WriteAllText(Path.Combine(dir, "game_settings.json"), settings);
			string gameServer = Environment.GetEnvironmentVariable("GAME_SERVER");
			Process server = StartServer($"--configs \"{dir}\"", out string url);
			try
			{
				Logged(() =>
				{
					Environment.SetEnvironmentVariable("GAME_SERVER", url);
					Start();
					Assert.True(Until(() => RYConfigManager.SharedInstance().getMaxHeartsCount() == 7, 1500, 5), "game_settings not taken from the server");
					Assert.NotEmpty(RYConfigManager.SharedInstance().GetLoadTexts());
					HeadlessEngine.Quit();

					// A restart with no server: the saved copy and the server's fingerprint are read again.
					Environment.SetEnvironmentVariable("GAME_SERVER", null);
					Start();
					Assert.Equal(7, RYConfigManager.SharedInstance().getMaxHeartsCount());
					var fingerprints = (Dictionary<string, object>)MiniJSON.Json.Deserialize(RYUtilities.LoadFromFile("game_config"));
					Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(settings))).ToLowerInvariant(), fingerprints["game_settings"]);
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_SERVER", gameServer);
				server.Kill();
				server.WaitForExit();
				Directory.Delete(dir, true);
			}
		}

		// The cloud's quick data (gold, star, level) of the signed-in player; null when the cloud has no save.
		static Dictionary<string, object> CloudQuickData()
		{
			RYServerResponse best = null;
			RYServerInterface.SharedInstance().CheckBestGame(r => best = r);
			Assert.True(Until(() => best != null, 1500, 5), "no answer from the stand-in game server (GAME_SERVER: " + Environment.GetEnvironmentVariable("GAME_SERVER") + ")");
			return best.m_status != eResponseStatus.Success ? null : (Dictionary<string, object>)MiniJSON.Json.Deserialize(((Dictionary<string, object>)best.m_data)["quick_data"].ToString());
		}

		static RYUserConfigManager User => RYUserConfigManager.SharedInstance();

		// Wins the level the map opens and goes back to the map.
		static void WinALevel()
		{
			WinAndContinue();
			Assert.True(Until(() => LevelPlayTests.Screen == Almevia.UserInterface.UserInterfaceStates.LevelMap, 600), "no level map after level complete");
		}

		[Fact]
		public void ALevelWonOnOneDeviceIsLoadedOnAnotherByTheSameSignedInPlayer()
		{
			Dictionary<string, object> cloud = null;
			Dictionary<string, object> level1 = null;
			Social.SignInForTest("player-" + Guid.NewGuid().ToString("N"));
			try
			{
				Logged(() =>
				{
					// The map's first sync check finds no cloud save and posts level 0; each level won is posted with its stars.
					Start();
					Assert.True(Until(() => (cloud = CloudQuickData()) != null, 300, 5), "no first save posted");
					Assert.Equal(0L, Convert.ToInt64(cloud["level"]));
					// Stars the player has (level 1's own wait in the chef journal until its day's reward is collected).
					User.SetUserBalance(CurrencyType.eStars, 25);
					WinALevel();
					WinALevel();
					Assert.True(Until(() => Convert.ToInt32((cloud = CloudQuickData())["level"]) == 2, 20, 5), "the cloud did not get level 2");
					Assert.Equal(User.GetUserBalance(CurrencyType.eStars), Convert.ToInt64(cloud["star"]));
					Assert.Equal(User.GetUserBalance(CurrencyType.eGoldBars), Convert.ToInt64(cloud["gold"]));
					level1 = (Dictionary<string, object>)User.LevelProgress["level_1"];
				});

				// Another device, a new data folder: its new player wins the level the map opens (not ahead of
				// the cloud, so not posted); back on the map, the sync dialogue's "Load game" brings the cloud's save.
				Logged(() =>
				{
					Start();
					WinALevel();
					RYSimpleDialogue dialogue = Ui.mSimpleDialogue;
					FieldInfo shown = typeof(RYSimpleDialogue).GetField("mAlertStype", BindingFlags.NonPublic | BindingFlags.Instance);
					Assert.True(Until(() => (SimpleAlertTypes)shown.GetValue(dialogue) == SimpleAlertTypes.eGameSyncDialogue, 600, 5), "no game sync dialogue");
					Assert.NotEqual(Convert.ToInt64(cloud["star"]), User.GetUserBalance(CurrencyType.eStars));
					UnityEngine.Object.FindObjectOfType<GameSyncButtonClickEvents>().OnClickLoadGame();
					Assert.True(Until(() => User.GetUserBalance(CurrencyType.eStars) == Convert.ToInt64(cloud["star"]), 600, 5), "stars not loaded");
					var loaded = (Dictionary<string, object>)User.LevelProgress["level_1"];
					Assert.Equal(2, User.LevelProgress.Count);
					Assert.Equal(Convert.ToInt64(level1["score"]), Convert.ToInt64(loaded["score"]));
					Assert.Equal(Convert.ToInt64(level1["badgeCount"]), Convert.ToInt64(loaded["badgeCount"]));
					Assert.Equal(Convert.ToInt64(cloud["gold"]), User.GetUserBalance(CurrencyType.eGoldBars));
					// The loaded levels are open on the map at once: after the map's pop-ups (which may open its next
					// level, or level 3's timed gift, by themselves), back on the map, level 3's cell is tapped and opens it.
					UserInterfaceStates Shown() => LevelPlayTests.Screen;
					for (int f = 0; f < 1500 && !(Shown() == UserInterfaceStates.TeamSelectionWithGoal && !Ui.UI_ANIMATION_STATUS); f++)
					{
						if (Shown() != UserInterfaceStates.LevelMap && Shown() != UserInterfaceStates.TeamSelectionWithGoal && !Ui.UI_ANIMATION_STATUS && f % 20 == 0)
							CloseTop();
						HeadlessEngine.Step();
					}
					if (Shown() == UserInterfaceStates.TeamSelectionWithGoal) Ui.CURRENT_UI.OnBackButtonClick();
					Assert.True(Until(() => Shown() == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && RYChunkManager.SharedInstance().getLevelClickAlow(), 600), "no level map");
					TapLevel(3);
					Assert.True(Until(() => Shown() == UserInterfaceStates.TeamSelectionWithGoal, 300), "level 3 does not open, screen " + Shown());
				});
			}
			finally
			{
				Social.SignInForTest(null);
			}
		}

		[Fact]
		public void AReturningPlayerWhoWinsALevelSeesLevelComplete()
		{
			Logged(() =>
			{
				// The first session is kept on quit; the next start reads it when the level is won (churn_previous_days).
				Start();
				HeadlessEngine.Quit();
				Start();
				OpenNextLevel();
				PlayToLevelComplete();
			});
		}
	}
}
