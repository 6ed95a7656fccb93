using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using Xunit;
using ZaldaLia.ClanSystem;
using static Game.Tests.ClanManagerTests;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Against the stand-in game server (stubs/GameServer), which .ci/run starts and names in GAME_SERVER:
	// the addresses the game's code names are routed there by the Unity stand-in.
	[Collection("Engine")]
	public class GameServerTests
	{
		static void RunUntil(Func<bool> done)
		{
			Assert.True(Until(done, 1500, 5), "no answer from the stand-in game server (GAME_SERVER: " + Environment.GetEnvironmentVariable("GAME_SERVER") + ")");
		}

		[Fact]
		public void ProgressSavedToTheServerComesBackAfterAFreshStart()
		{
			HeadlessEngine.Reset();
			Social.SignInForTest("player-" + Guid.NewGuid().ToString("N"));
			RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars); // a first write only seeds the default
			RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, 1234);
			// The test raises this flag itself and waits below for it to go back to 0, which marks
			// that the post has finished.
			PlayerPrefs.SetInt("sync_continue_clicked", 1);
			RYGameSyncManager.SharedInstance().PostUserProgressToServer();
			RunUntil(() => PlayerPrefs.GetInt("sync_continue_clicked") == 0);

			HeadlessEngine.Reset();
			bool? synced = null;
			RYGameSyncManager.SharedInstance().GetUserProgressFromServer(ok => synced = ok);
			RunUntil(() => synced != null);
			RYServerResponse best = null;
			RYServerInterface.SharedInstance().CheckBestGame(r => best = r);
			RunUntil(() => best != null);
			// Signing in with null drops the test player before any assert can fail.
			Social.SignInForTest(null);

			Assert.True(synced);
			Assert.Equal(eResponseStatus.Success, best.m_status);
			// quick_data holds a JSON string inside the response data; MiniJSON reads whole
			// numbers as long, hence Convert.ToInt64 and 1234L.
			var quick = (Dictionary<string, object>)MiniJSON.Json.Deserialize(((Dictionary<string, object>)best.m_data)["quick_data"].ToString());
			Assert.Equal(1234L, Convert.ToInt64(quick["gold"]));
		}

		[Fact]
		public void CrewCreatedIsFoundAndJoinedByAnotherPlayerWhoReadsTheMessageSent()
		{
			// Eight hex digits of a new Guid give the crew a name of its own, so searching the
			// shared server finds only this run's crew.
			string name = "Test Kitchen " + Guid.NewGuid().ToString("N").Substring(0, 8);
			HeadlessEngine.Reset();
			ClanManager.Instance.Initialize(new NoSavedCrew(), RYServerInterface.SharedInstance().GetCommonData(), "https://clans.example/clans/api/common.php");
			ServerResponseClanDetails created = null;
			ClanManager.Instance.CreateClan((s, r) => created = r, "Ann", name, ClanType.eOpen, 1, "We bake", "IN", 30, 0, 10);
			RunUntil(() => created != null);
			string crewId = ClanManager.Instance.ClanID;
			ServerBasicData sent = null;
			ClanManager.Instance.SendTextMessage((s, r) => sent = r, "hello crew");
			RunUntil(() => sent != null);

			// After the reset the second player starts with no crew and knows it only by the name
			// and the id taken from the first half.
			HeadlessEngine.Reset();
			ClanManager.Instance.Initialize(new NoSavedCrew(), RYServerInterface.SharedInstance().GetCommonData(), "https://clans.example/clans/api/common.php");
			ServerResponseClanSearch found = null;
			ClanManager.Instance.SearchClans((s, r) => found = r, 1, name);
			RunUntil(() => found != null);
			ServerResponseClanDetails joined = null;
			ClanManager.Instance.JoinClan((s, r) => joined = r, "Bob", crewId, 5);
			RunUntil(() => joined != null);
			ServerResponseGetMessages chat = null;
			ClanManager.Instance.GetMessages((s, r) => chat = r, 20, 1);
			RunUntil(() => chat != null);

			Assert.Equal(ServerStatusCode.eOk, created.Status);
			Assert.Equal(ServerStatusCode.eOk, sent.Status);
			Assert.Equal(ServerStatusCode.eOk, found.Status);
			Assert.Contains(found.Clans, c => c.Id == crewId && c.Name == name);
			Assert.Equal(ServerStatusCode.eOk, joined.Status);
			// The creator is listed first and the player who joined second.
			Assert.Equal(new[] { "Ann", "Bob" }, new[] { joined.ClanInfo.MemberList[0].Name, joined.ClanInfo.MemberList[1].Name });
			Assert.True(ClanManager.Instance.IsMemberOfClan);
			Assert.Contains(chat.Messages, m => m.MessageType == ChatMessageType.eTextMessage && m.SenderName == "Ann" && m.Data == "hello crew");
		}
	}
}
