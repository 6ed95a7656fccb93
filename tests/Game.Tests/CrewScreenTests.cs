using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZaldaLia.ClanSystem;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Two players on the stand-in crew server (GAME_SERVER), each in a data folder of its own, taking turns
	// (a turn is a fresh start of the game, ended as a device closes it) through the map's crew button, the crew
	// name entry and the crew screen; and the name entry before the individual tournament.
	[Collection("Engine")]
	public class CrewScreenTests
	{
		static RYUIScreenChefCrew Crew => UnityEngine.Object.FindObjectOfType<RYUIScreenChefCrew>();
		static UserInterfaceStates Now => LevelPlayTests.Screen;
		static bool Idle => !Ui.UI_ANIMATION_STATUS && !Ui.UI_EXIT_ANIMATION_STATUS;

		// A serialized field of a screen: the input the player types in, a row the player taps.
		static T Field<T>(object screen, string name) =>
			(T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);

		static void Wait(Func<bool> done, string what) => Assert.True(Until(done, 1500, 5), what + "; screen " + Now);

		static Transform[] Rows(string parent)
		{
			Transform rows = Field<Transform>(Crew, parent);
			return Enumerable.Range(0, rows.childCount).Select(rows.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
		}

		static string[] ChatTexts => Rows("mChatParent").Select(r => r.GetComponent<TextMeshProUGUI>()?.text).Where(t => t != null).ToArray();

		// The player of this data folder starts the game and opens the crew screen from the map's crew button,
		// giving a crew name first when asked (an empty one is refused).
		static void OpenCrewScreen(string dir, string name)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			Start();
			// A new player's map opens level 1 by itself: it is played first.
			if (RYUserConfigManager.SharedInstance().LevelProgress.Count == 0)
			{
				WinAndContinue();
			}
			for (int f = 0; f < 3000 && Now != UserInterfaceStates.UIChefCrewScreen && Now != UserInterfaceStates.UICrewEnterName; f++)
			{
				if (f % 20 == 0 && Idle)
				{
					if (Now == UserInterfaceStates.LevelMap) UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>().OnClickChefCrewButton();
					else CloseTop();
				}
				HeadlessEngine.Step();
			}
			if (Now == UserInterfaceStates.UICrewEnterName)
			{
				var enter = (RYUIScreenCrewEnterName)Ui.CURRENT_UI;
				Until(() => Idle, 100);
				Field<InputField>(enter, "mNameInput").text = "  ";
				enter.OnClickOk();
				HeadlessEngine.RunFrames(10);
				Assert.Equal(UserInterfaceStates.UICrewEnterName, Now);
				Assert.Equal("", RYUserConfigManager.SharedInstance().GetUsernameInCrew());
				Field<InputField>(enter, "mNameInput").text = name;
				enter.OnClickOk();
			}
			Wait(() => Now == UserInterfaceStates.UIChefCrewScreen && Idle, "no crew screen");
			Assert.Equal(name, RYUserConfigManager.SharedInstance().GetUsernameInCrew());
		}

		static void Send(string text)
		{
			Field<InputField>(Crew, "mChatInput").text = text;
			Crew.OnClickSendMessage();
			Wait(() => ChatTexts.Any(t => t.EndsWith(": " + text)), "message not shown: " + text);
		}

		static void SearchAndJoin(string crewName, string crewId)
		{
			Field<InputField>(Crew, "mSearchInput").text = crewName;
			Crew.OnClickSearch();
			Wait(() => Rows("mSearchResultParent").Length == 1, "crew not found");
			Assert.Equal(crewName, Rows("mSearchResultParent")[0].GetComponentInChildren<TextMeshProUGUI>().text);
			Rows("mSearchResultParent")[0].GetComponent<Button>().onClick.Invoke();
			Wait(() => Now == UserInterfaceStates.AboutThisChef && Idle, "no crew page");
			var page = (RYUIScreenAboutThisChef)Ui.CURRENT_UI;
			Wait(() => Field<TextMeshProUGUI>(page, "m_CrewName").text == crewName, "crew page not loaded");
			page.OnClickJoinCrew();
			Wait(() => Now == UserInterfaceStates.UIChefCrewScreen && Idle && ClanManager.Instance.ClanID == crewId
				&& Field<GameObject>(Crew, "mCrewPanel").activeSelf, "not joined");
		}

		// Two players, each on a device (data folder) of its own: each has an entry of its own, with its own level won,
		// and the next level won puts the name given on the entry the board shows.
		[Fact]
		public void TheIndividualTournamentAsksANameFirstAndOpensOnceItIsSavedOnTheEntryOfEachPlayer()
		{
			Logged(() =>
			{
				var entries = new System.Collections.Generic.HashSet<string>();
				void OpenIndividual(UserInterfaceStates wanted)
				{
					for (int f = 0; f < 3000 && Now != wanted; f++)
					{
						if (f % 20 == 0 && Idle)
						{
							if (Now == UserInterfaceStates.LevelMap) UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>().OnClickIndividualTournament();
							else CloseTop();
						}
						HeadlessEngine.Step();
					}
				}
				foreach (string name in new[] { "Cleo", "Dan" })
				{
					Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "solo-" + name + "-" + Guid.NewGuid().ToString("N")));
					Start();
					WinAndContinue();
					OpenIndividual(UserInterfaceStates.UICrewEnterNameIndividual);
					Wait(() => Now == UserInterfaceStates.UICrewEnterNameIndividual && Idle, "no name entry");
					var enter = (RYUIScreenCrewEnterName)Ui.CURRENT_UI;
					Field<InputField>(enter, "mNameInput").text = name;
					enter.OnClickOk();
					Wait(() => Now == UserInterfaceStates.CrewIndividualTournamentUI && Idle, "no individual tournament");
					HeadlessEngine.RunFrames(60);
					Assert.Equal(UserInterfaceStates.CrewIndividualTournamentUI, Now);
					Assert.Equal(name, RYUserConfigManager.SharedInstance().GetUsernameInCrew());
					Assert.True(entries.Add(RYIndividualTournamentManager.Instance.GetUID()), name + " has another's entry");
					Assert.Equal(RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(1), RYIndividualTournamentManager.Instance.GetCurrentScore());
					WinAndContinue();
					OpenIndividual(UserInterfaceStates.CrewIndividualTournamentUI);
					Wait(() => Idle && !RYIndividualTournamentManager.Instance.Processing && RYIndividualTournamentManager.Instance.Ready, "no individual board");
					Assert.Equal(name, RYIndividualTournamentManager.Instance.CurrentPlayerEntryInLeaderboard(RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament.TournamentDetail.TournamentID).Name);
				}
			});
		}

		[Fact]
		public void TwoPlayersCreateJoinChatHelpKickAndLeaveACrewThroughTheCrewScreen()
		{
			Logged(() =>
			{
				string ann = Path.Combine(Path.GetTempPath(), "crew-ann-" + Guid.NewGuid().ToString("N"));
				string bob = Path.Combine(Path.GetTempPath(), "crew-bob-" + Guid.NewGuid().ToString("N"));
				string crewName = "Pastry " + Guid.NewGuid().ToString("N").Substring(0, 8);

				// Ann names herself and creates a crew; an empty crew name is refused.
				OpenCrewScreen(ann, "Ann");
				Assert.True(Field<GameObject>(Crew, "mNoCrewPanel").activeSelf);
				Crew.OnClickCreateCrew();
				HeadlessEngine.RunFrames(30);
				Assert.False(ClanManager.Instance.IsMemberOfClan);
				Field<InputField>(Crew, "mCreateNameInput").text = crewName;
				Crew.OnClickCreateCrew();
				Wait(() => Field<GameObject>(Crew, "mCrewPanel").activeSelf && Rows("mMemberParent").Length == 1, "crew not created");
				string crewId = ClanManager.Instance.ClanID;
				Assert.Equal(crewName, Field<TextMeshProUGUI>(Crew, "mCrewNameText").text);
				HeadlessEngine.Quit();

				// Bob finds no crew of a name none has, then finds Ann's, opens its page and joins; he writes and asks for lives.
				OpenCrewScreen(bob, "Bob");
				Field<InputField>(Crew, "mSearchInput").text = "No such crew " + Guid.NewGuid().ToString("N");
				Crew.OnClickSearch();
				Wait(() => Field<TextMeshProUGUI>(Crew, "mFlyerText").text == "No crews found", "no empty search");
				Assert.Empty(Rows("mSearchResultParent"));
				SearchAndJoin(crewName, crewId);
				Wait(() => Rows("mMemberParent").Length == 2, "members not shown");
				Send("hello Ann");
				Crew.OnClickAskForLives();
				Wait(() => Rows("mChatParent").Any(r => r.GetComponent<Button>() != null), "no help request");
				HeadlessEngine.Quit();

				// Ann, started again, is still in her crew; she reads Bob, answers and helps him.
				OpenCrewScreen(ann, "Ann");
				Wait(() => Field<GameObject>(Crew, "mCrewPanel").activeSelf && ChatTexts.Contains("Bob: hello Ann"), "Ann's crew or chat lost");
				Send("hello Bob");
				Button help = Rows("mChatParent").Select(r => r.GetComponent<Button>()).Single(b => b != null);
				Assert.True(help.interactable);
				help.onClick.Invoke();
				Wait(() => Rows("mChatParent").Any(r => r.GetComponent<Button>() != null && !r.GetComponent<Button>().interactable), "help not given");
				HeadlessEngine.Quit();

				// Bob reads Ann, and the help he received is claimed into his inbox.
				OpenCrewScreen(bob, "Bob");
				Wait(() => ChatTexts.Contains("Ann: hello Bob"), "Bob's crew or chat lost");
				Wait(() => RYUserConfigManager.SharedInstance().GetCachedCrewMessages()?.mCachedRequests?.Count == 1, "help not claimed");
				var claimed = RYUserConfigManager.SharedInstance().GetCachedCrewMessages().mCachedRequests[0];
				Assert.Equal(NewInboxItemType.eHearts, claimed.ItemType);
				Assert.Equal("Ann", claimed.SenderName);
				// A life lost, Bob claims Ann's help from his inbox as a life.
				RYEnergyController energy = RYEnergyController.SharedInstance();
				GameEventManager.Instance.onEventReduceEnergySuccess();
				int lives = energy.GetCurrentEnergy();
				Ui.CURRENT_UI.OnBackButtonClick();
				Wait(() => Now == UserInterfaceStates.LevelMap && Idle, "no map");
				UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>().onClickFbMsgButton();
				Wait(() => Now == UserInterfaceStates.NewInboxScreen && Idle, "no inbox");
				UnityEngine.Object.FindObjectsOfType<RYUIScreenNewInboxCellDetails>().Single().OnClickClaim();
				Assert.Equal(lives + 1, energy.GetCurrentEnergy());
				Assert.Empty(RYUserConfigManager.SharedInstance().GetCachedCrewMessages().mCachedRequests);
				HeadlessEngine.Quit();

				// Ann, the admin, kicks Bob through the confirmation.
				OpenCrewScreen(ann, "Ann");
				Wait(() => Rows("mMemberParent").Length == 2, "members not shown");
				RYCPlayerPrefabCell bobCell = Rows("mMemberParent").Select(r => r.GetComponent<RYCPlayerPrefabCell>())
					.Single(c => Field<Text>(c, "m_playerNameText").text == "Bob");
				bobCell.OnClickThisItem();
				bobCell.OnClickKick();
				Wait(() => Now == UserInterfaceStates.ConfirmKickPlayer && Idle, "no kick confirmation");
				((RYUIScreenConfirmKickPlayer)Ui.CURRENT_UI).OnClickYes();
				Wait(() => Now == UserInterfaceStates.UIChefCrewScreen && Idle && Rows("mMemberParent").Length == 1, "not kicked");
				HeadlessEngine.Quit();

				// Bob is out; he joins again, then leaves through the confirmation.
				OpenCrewScreen(bob, "Bob");
				Wait(() => Field<GameObject>(Crew, "mNoCrewPanel").activeSelf && !ClanManager.Instance.IsMemberOfClan, "kicked player still in");
				SearchAndJoin(crewName, crewId);
				Crew.OnClickLeaveCrew();
				Wait(() => Now == UserInterfaceStates.ConfirmLeaveCrew && Idle, "no leave confirmation");
				((RYUIScreenConfirm_LeaveCrew)Ui.CURRENT_UI).OnClickYes();
				Wait(() => Now == UserInterfaceStates.UIChefCrewScreen && Idle && Field<GameObject>(Crew, "mNoCrewPanel").activeSelf, "not left");
				HeadlessEngine.Quit();

				// After a restart each keeps his own state: Bob has no crew, Ann has hers, alone.
				OpenCrewScreen(bob, "Bob");
				Assert.False(ClanManager.Instance.IsMemberOfClan);
				HeadlessEngine.Quit();
				OpenCrewScreen(ann, "Ann");
				Wait(() => Field<GameObject>(Crew, "mCrewPanel").activeSelf && Rows("mMemberParent").Length == 1, "Ann's crew lost");
				Assert.Equal(crewId, ClanManager.Instance.ClanID);
			});
		}
	}
}
