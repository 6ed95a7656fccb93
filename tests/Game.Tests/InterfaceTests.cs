using System.IO;
using Almevia;
using Almevia.UserInterface;
using Object = UnityEngine.Object;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Screens and dialogues that once left the interface busy for good: after each, the interface is idle,
	// takes input, and the next screen opens from a tap.
	[Collection("Engine")]
	public class InterfaceTests
	{
		static bool Idle(UserInterfaceStates state) => Screen == state && !Ui.UI_ANIMATION_STATUS && !Ui.UI_EXIT_ANIMATION_STATUS && Ui.EVENT_SYSTEM.enabled;

		static RYLevelMapScreen Map => Object.FindObjectOfType<RYLevelMapScreen>();

		// The map with its pop-ups closed by their back buttons (a dialogue by its close button), idle for three seconds.
		static void Settled()
		{
			int quiet = 0;
			for (int f = 0; f < 6000 && quiet < 90; f++)
			{
				quiet = Idle(UserInterfaceStates.LevelMap) && !Ui.mSimpleDialogue.gameObject.activeSelf ? quiet + 1 : 0;
				if (f % 20 == 19 && Ui.mSimpleDialogue.gameObject.activeSelf && !Ui.mSimpleDialogue.CLOSE_ANIM_STATUS)
					Ui.mSimpleDialogue.OnCloseButtonClick();
				else if (f % 20 == 19 && Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS)
					CloseTop();
				UnityEngine.HeadlessEngine.Step();
			}
			Assert.True(quiet >= 90, "the map did not settle, screen " + Screen);
		}

		// Level 1 played from the start to its level complete screen.
		static void LevelOneComplete()
		{
			Start();
			OpenNextLevel();
			PlayToLevelComplete();
			Assert.True(Until(() => Idle(UserInterfaceStates.LevelComplete), 600), "level complete not idle");
		}

		// A player back on the map after level 1.
		static void MapAfterLevelOne()
		{
			LevelOneComplete();
			Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
			Settled();
		}

		// The map takes the next level's tap: team selection, then the level's grid.
		static void TapsStillTaken() => OpenNextLevel();

		[Fact]
		public void TheFacebookButtonOnLevelCompleteOpensTheLoginWhichClosesDuringItsEntryAndHandsTheInterfaceBack()
		{
			Logged(() =>
			{
				LevelOneComplete();
				Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickFacebookLogin();
				Assert.Equal(UserInterfaceStates.FBLoginLevelMap, Screen);
				// The stand-in's log-in comes back cancelled on the next frame, during the login's entry.
				Assert.True(Until(() => Idle(UserInterfaceStates.LevelComplete), 600), "not back on level complete, screen " + Screen);
				Assert.True(Ui.mSimpleDialogue.gameObject.activeSelf);
				Ui.mSimpleDialogue.OnCloseButtonClick();
				Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 300), "the failure dialogue stayed");
				Object.FindObjectOfType<RYUIScreenLevelCompleted>().OnClickContinue();
				TapsStillTaken();
			});
		}

		[Fact]
		public void APayGateUnlockingWhileTheMapOpensAPopUpOverItLeavesTheStackAndBackStillWorks()
		{
			Logged(() =>
			{
				File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "paygate_details.json"),
					"{\"paygates\":{\"level_5\":{\"price\":20,\"currency_type\":21,\"conditions\":[{\"condition_type\":0,\"count\":6}]}}}");
				MapAfterLevelOne();
				RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, 25);
				RYGamePlayer.SharedInstance().CURRENT_LEVEL = 5;
				Ui.DisplayUserInterface(UserInterfaceStates.PayGate);
				Assert.True(Until(() => Idle(UserInterfaceStates.PayGate), 600), "no pay gate, screen " + Screen);
				RYUIScreenPayGate gate = Object.FindObjectOfType<RYUIScreenPayGate>();
				gate.OnClickUnlockNowButton();
				// The map's pop-up pass opens the crew prompt over the gate (as PrePointerChecksLetsTeamUp does) while its lock still breaks.
				UnityEngine.HeadlessEngine.RunFrames(30);
				UnityEngine.PlayerPrefs.SetInt("ShowLetsTeamUp", 1);
				Ui.DisplayUserInterface(UserInterfaceStates.CrewLetsTeamUp, 1);
				Assert.Equal(gate, Ui.GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.PayGate));
				Assert.True(Until(() => !gate.gameObject.activeSelf, 900), "the gate did not close");
				Assert.Null(Ui.GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.PayGate));
				Assert.True(Until(() => Idle(UserInterfaceStates.CrewLetsTeamUp), 600), "crew prompt not idle, screen " + Screen);
				Ui.CURRENT_UI.OnBackButtonClick();
				Settled();
				Assert.True(RYPayGateManager.SharedInstance().isPaygateUnlocked(5));
				TapsStillTaken();
			});
		}

		[Fact]
		public void TheCrewButtonBelowTheCrewLevelSlidesInTheRequirementWhichSlidesOutOnContinue()
		{
			Logged(() =>
			{
				File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "chef_crew_config.json"), "{\"min_level_to_create\":10}");
				MapAfterLevelOne();
				Map.OnClickChefCrewButton();
				Assert.True(Ui.mSimpleDialogue.gameObject.activeSelf, "no dialogue");
				UnityEngine.HeadlessEngine.RunFrames(30);
				Ui.mSimpleDialogue.OnOKButtonClick();
				Assert.True(Until(() => !Ui.mSimpleDialogue.gameObject.activeSelf, 300), "the dialogue stayed");
				TapsStillTaken();
			});
		}

		[Fact]
		public void TheMapsEventLivesButtonOpensMoreLivesWhenLivesAreShort()
		{
			Logged(() =>
			{
				MapAfterLevelOne();
				RYEnergyController.SharedInstance().ReduceEnergy();
				Map.OnClickSpecialEventHealthButton();
				Assert.True(Until(() => Idle(UserInterfaceStates.SpecialEventGetMoreLivesPopUp), 600), "no more lives, screen " + Screen);
				Ui.CURRENT_UI.OnBackButtonClick();
				TapsStillTaken();
			});
		}

		[Fact]
		public void TheProgressPanelSetsTheLevelToPlayNextWhichTheMapOpensAfterARestart()
		{
			Logged(() =>
			{
				Start();
				Map.OnProgressButtonClick();
				RYProgressUI panel = Ui.mProgressEditUI;
				Assert.True(panel.gameObject.activeSelf);
				panel.mLevelProgress.GetComponent<UnityEngine.UI.InputField>().text = "3";
				panel.OnUpdateProgressClicked();
				panel.OnCloseClicked();
				Assert.Equal(2, RYUserConfigManager.SharedInstance().LevelProgress.Count);

				Start();
				Assert.Equal(3, OpenNextLevel());
			});
		}

		// The auto-upgrade button turned on (green), then level 12 set: levels 1 to 11 count as won, so each chef (unlocked at level 1)
		// reaches the tiers of chef_details' thresholds 0, 3, 6 and 10, not 15: tier 4, whose cooking speed (25) its chef screen shows.
		[Fact]
		public void TheProgressPanelsAutoUpgradeButtonLetsUpdateProgressSetEachChefsTierByItsThresholds()
		{
			Logged(() =>
			{
				Start();
				Map.OnProgressButtonClick();
				RYProgressUI panel = Ui.mProgressEditUI;
				panel.onClickAutoUpgradeButton();
				Assert.Equal(new UnityEngine.Color(0f, 1f, 0f), panel.mAutoUpgrage.GetComponent<UnityEngine.UI.Image>().color);
				panel.mLevelProgress.GetComponent<UnityEngine.UI.InputField>().text = "12";
				panel.OnUpdateProgressClicked();
				panel.OnCloseClicked();
				var chefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
				for (int i = 0; i < chefIds.Count; i++)
				{
					RYChefDescriptionScreen chefs = LevelMapScreensTests.ChefFromMap(i);
					Assert.Equal(chefIds[i], (int)LevelMapScreensTests.Get(chefs, "mSelectedChefId"));
					Assert.Equal(4, RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefIds[i]));
					Assert.Equal("25", ((TMPro.TextMeshProUGUI)LevelMapScreensTests.Get(chefs.mChefUpgradeUI, "mCookingSpeedText")).text);
					chefs.OnPressedCloseButton(false);
				}
				LevelMapScreensTests.BackOnMap(Map);
			});
		}
	}
}
