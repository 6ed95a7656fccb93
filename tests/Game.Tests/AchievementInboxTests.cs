using System.Linq;
using Almevia;
using Almevia.UserInterface;
using Object = UnityEngine.Object;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// The achievements screen and the inbox, opened from the level map's buttons; their cells' claims.
	[Collection("Engine")]
	public class AchievementInboxTests
	{
		static RYLevelMapScreen Map => Object.FindObjectOfType<RYLevelMapScreen>();
		static long Gold => RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

		// An achievement cell's description, progress and whether its Claim button shows.
		static (string, string, bool) Shown(RYAchievementCell cell) => (
			((TMPro.TextMeshProUGUI)LevelMapScreensTests.Get(cell, "m_descText")).text,
			((TMPro.TextMeshProUGUI)LevelMapScreensTests.Get(cell, "m_progressText")).text,
			((UnityEngine.GameObject)LevelMapScreensTests.Get(cell, "m_claimButton")).activeSelf);

		// A new player's map opens level 1 by itself; once it is won, the map stays.
		static void WinLevelOne()
		{
			Start();
			WinAndContinue();
		}

		// Taps a map button once the map has stayed idle a while, dialogues it shows on its way closed with their back button.
		static void Open(System.Action tap, UserInterfaceStates screen)
		{
			for (int idle = 0, f = 0; idle < 200 && f < 3000; f++)
			{
				idle = Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS ? idle + 1 : 0;
				if (Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && f % 20 == 0)
					CloseTop();
				UnityEngine.HeadlessEngine.Step();
			}
			tap();
			Assert.True(Until(() => Screen == screen && !Ui.UI_ANIMATION_STATUS, 600), "no " + screen + ", screen " + Screen);
		}

		[Fact]
		public void AnAchievementReachedByWinningLevelOneIsClaimedFromItsScreenOnce()
		{
			Logged(() =>
			{
				WinLevelOne();
				Assert.Equal(1, RYAchievementManager.SharedInstance().GetUnClaimedCount());

				Open(() => Map.OnClickAchivementButton(), UserInterfaceStates.AchievementUIScreen);
				RYAchievementCell cell = Object.FindObjectsOfType<RYAchievementCell>().Single(c => c.ACHIEVEMENT_ID == AchievementId.eFinish_level_x);
				Assert.True(cell.IsReadyForClaim());
				// The cell shows the stage its claim pays: finish 2 levels, reached, with Claim.
				Assert.Equal(("Finish 2 levels.", "2/2", true), Shown(cell));
				long gold = Gold;
				cell.OnClickClaim();
				cell.OnClickClaim();
				// achievement_details: the first stage of finishing levels gives 5 gold bars.
				Assert.Equal(gold + 5, Gold);
				Assert.False(cell.IsReadyForClaim());
				// Then the next stage, 11 levels, not reached yet.
				Assert.Equal(("Finish 11 levels.", "2/11", false), Shown(cell));
				Assert.Equal(0, RYAchievementManager.SharedInstance().GetUnClaimedCount());
				UnityEngine.HeadlessEngine.RunFrames(60);
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap, 600), "no level map after achievements");
				// Opened again, it shows the one achievement once.
				Open(() => Map.OnClickAchivementButton(), UserInterfaceStates.AchievementUIScreen);
				Assert.Single(Object.FindObjectsOfType<RYAchievementCell>());
				Ui.CURRENT_UI.OnBackButtonClick();
				Assert.True(Until(() => Screen == UserInterfaceStates.LevelMap, 600), "no level map after achievements");

				// A restart reads the claim back from the saved files.
				Start();
				Assert.Equal(gold + 5, Gold);
				Assert.Equal(0, RYAchievementManager.SharedInstance().GetUnClaimedCount());
			});
		}

		[Fact]
		public void HeartsWonAtFullLivesWaitInTheInboxAndAreClaimedFromIt()
		{
			Logged(() =>
			{
				WinLevelOne();
				RYEnergyController energy = RYEnergyController.SharedInstance();
				energy.SetFullEnergy();
				// What a badge chest's hearts do at full lives.
				energy.CreditEnergy(2, NewInboxItemSourceEnum.eBadgeChest);
				GameEventManager.Instance.onEventReduceEnergySuccess();
				Assert.Equal(4, energy.GetCurrentEnergy());

				Open(() => Map.onClickFbMsgButton(), UserInterfaceStates.NewInboxScreen);
				RYUIScreenNewInboxCellDetails cell = Object.FindObjectsOfType<RYUIScreenNewInboxCellDetails>().Single();
				cell.OnClickClaim();
				Assert.Equal(5, energy.GetCurrentEnergy());
				Assert.Equal(1, RYUserConfigManager.SharedInstance().GetTotalInboxItemCount(NewInboxItemType.eHearts));
				Assert.True(cell.gameObject.activeSelf);
				// At full lives a claim only says so.
				cell.OnClickClaim();
				Assert.Equal(1, RYUserConfigManager.SharedInstance().GetTotalInboxItemCount(NewInboxItemType.eHearts));
				// Opened again, it shows the heart left once.
				Ui.CURRENT_UI.OnBackButtonClick();
				Open(() => Map.onClickFbMsgButton(), UserInterfaceStates.NewInboxScreen);
				Assert.Single(Object.FindObjectsOfType<RYUIScreenNewInboxCellDetails>());
			});
		}
	}
}
