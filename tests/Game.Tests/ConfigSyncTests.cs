using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Almevia;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Configs handed out by the stand-in game server, and the cloud save, through the game's own start and screens.
	[Collection("Engine")]
	public class ConfigSyncTests
	{
		// A stand-in game server of this test's own (the build .ci/run makes), handing out the configs of dir.
		static Process StartServer(string dir, out string url)
		{
			string root = AppContext.BaseDirectory;
			while (root != null && !File.Exists(Path.Combine(root, "stubs/GameServer/GameServer.csproj"))) root = Path.GetDirectoryName(root);
			string dll = Path.Combine(root ?? "", "stubs/GameServer/bin/Debug/net10.0/GameServer.dll");
			Assert.True(File.Exists(dll), "the stand-in game server is not built: dotnet build stubs/GameServer/GameServer.csproj");
			var free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			var server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} --configs \"{dir}\"") { RedirectStandardOutput = true });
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
			Process server = StartServer(dir, out string url);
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
		static Dictionary<string, object> CloudQuickData()
		{
			RYServerResponse best = null;
			RYServerInterface.SharedInstance().CheckBestGame(r => best = r);
			Assert.True(Until(() => best != null, 1500, 5), "no answer from the stand-in game server (GAME_SERVER: " + Environment.GetEnvironmentVariable("GAME_SERVER") + ")");
			Assert.Equal(eResponseStatus.Success, best.m_status);
			return (Dictionary<string, object>)MiniJSON.Json.Deserialize(((Dictionary<string, object>)best.m_data)["quick_data"].ToString());
		}

		static RYUserConfigManager User => RYUserConfigManager.SharedInstance();

		[Fact]
		public void LevelsWonOnOneDeviceAreLoadedOnAnotherByTheSameSignedInPlayer()
		{
			long stars = 0, gold = 0; int badges = 0;
			Social.SignInForTest("player-" + Guid.NewGuid().ToString("N"));
			try
			{
				Logged(() =>
				{
					Start();
					for (int i = 0; i < 2; i++)
					{
						OpenNextLevel();
						PlayToLevelComplete();
						HeadlessEngine.RunFrames(120);
						UnityEngine.Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
						Assert.True(Until(() => LevelPlayTests.Screen == Almevia.UserInterface.UserInterfaceStates.LevelMap, 600), "no level map after level complete");
					}
					// The progress is posted as the level is won, before that level's stars are credited.
					Dictionary<string, object> cloud = null;
					Assert.True(Until(() => Convert.ToInt32((cloud = CloudQuickData())["level"]) == 2, 20, 5), "the cloud did not get level 2");
					stars = Convert.ToInt64(cloud["star"]);
					gold = Convert.ToInt64(cloud["gold"]);
					Assert.True(stars > 0);
					badges = User.getUserBadgeCountForLevel(1) + User.getUserBadgeCountForLevel(2);
				});

				// Another device: a new data folder, the same player; the map offers the cloud's progress.
				Logged(() =>
				{
					Start();
					Assert.Equal(0, User.LevelProgress.Count);
					GameSyncButtonClickEvents sync = null;
					Assert.True(Until(() => (sync = UnityEngine.Object.FindObjectOfType<GameSyncButtonClickEvents>()) != null, 1500, 5), "no game sync dialogue");
					sync.OnClickLoadGame();
					Assert.True(Until(() => User.LevelProgress.Count == 2, 1500, 5), "progress not loaded");
					Assert.Equal(stars, User.GetUserBalance(CurrencyType.eStars));
					Assert.Equal(gold, User.GetUserBalance(CurrencyType.eGoldBars));
					Assert.Equal(badges, User.getUserBadgeCountForLevel(1) + User.getUserBadgeCountForLevel(2));
				});
			}
			finally
			{
				Social.SignInForTest(null);
			}
		}
	}
}
