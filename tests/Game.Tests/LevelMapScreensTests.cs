using System;
using System.Linq;
using System.Reflection;
using Almevia;
using Almevia.UserInterface;
using HeadlessEngine = UnityEngine.HeadlessEngine;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// Screens opened from the level map through their own buttons (or their own automatic opening), used, and closed back to the map.
	[Collection("Engine")]
	public class LevelMapScreensTests
	{
		static RYLevelMapScreen Map => UnityEngine.Object.FindObjectOfType<RYLevelMapScreen>();

		static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		static bool MapIdle => Screen == UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && (bool)Get(Map, "m_canTakeButtonsClick") && !(bool)Get(Map, "isAnimating") && RYChunkManager.SharedInstance().getLevelClickAlow();

		static void Shows(UserInterfaceStates state)
		{
			Assert.True(Until(() => Screen == state && !Ui.UI_ANIMATION_STATUS, 900), "no " + state + ", screen " + Screen);
		}

		// A player who has won the first levels (with 2, 3, 1, 2, 3... stars, saved as the game saves a won level), started again: the map idle.
		static RYLevelMapScreen Reached(int levels)
		{
			Start();
			for (int l = 1; l <= levels; l++)
				RYUserConfigManager.SharedInstance().SaveLevelProgress(l, 0, 1000, l % 3 + 1, true);
			Start();
			// The map's own pop-ups on the way in are closed with their back button.
			int idle = 0;
			Until(() =>
			{
				if (Screen != UserInterfaceStates.LevelMap && !Ui.UI_ANIMATION_STATUS && idle++ % 30 == 29) Ui.CURRENT_UI.OnBackButtonClick();
				return MapIdle && ++idle > 60;
			}, 1500);
			Assert.True(MapIdle, "map not idle, screen " + Screen);
			return Map;
		}

		// Back to the map, which takes the next tap (the settings button opens settings again).
		static void BackOnMap(RYLevelMapScreen map)
		{
			Assert.True(Until(() => MapIdle, 900), "not back on the map, screen " + Screen);
			map.OnClickSettingButton();
			Shows(UserInterfaceStates.Settings);
			Ui.CURRENT_UI.OnBackButtonClick();
			Assert.True(Until(() => MapIdle, 900), "settings did not close, screen " + Screen);
		}

		[Fact]
		public void EachWonLevelOnTheMapShowsItsStarsAsMedals()
		{
			Logged(() =>
			{
				Reached(5);
				var cells = UnityEngine.Object.FindObjectsOfType<RYLevelController>().ToDictionary(c => (int)Get(c, "LevelNo"));
				for (int l = 1; l <= 5; l++)
					Assert.Equal(l % 3 + 1, ((RYLevelMapMedals)Get(cells[l], "medalObj")).m_medals.Count(m => m.gameObject.activeSelf));
			});
		}

		[Fact]
		public void SettingsStoresTheMusicToggleAndOpensReferAFriend()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				map.OnClickSettingButton();
				Shows(UserInterfaceStates.Settings);
				RYUIScreenSettings settings = UnityEngine.Object.FindObjectOfType<RYUIScreenSettings>();
				settings.OnClickMusic();
				Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("music_enabled", 1));
				settings.OnClickReferAFriend();
				Shows(UserInterfaceStates.ReferAFriend);
				UnityEngine.Object.FindObjectOfType<RYUIReferAFriend>().OnClickExitButton();
				Shows(UserInterfaceStates.Settings);
				settings.OnBackButtonClick();
				BackOnMap(map);
			});
		}

		[Fact]
		public void TheChefButtonOpensTheChefsAPickedChefShowsItsUpgradePanelAndCloseReturnsToTheMap()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(5);
				map.OnClickChefUpgradeUIButton();
				Shows(UserInterfaceStates.ChefDescriptionScreen);
				RYChefDescriptionScreen chefs = UnityEngine.Object.FindObjectOfType<RYChefDescriptionScreen>();
				RYRingController ring = chefs.GetComponentsInChildren<RYRingController>()[1];
				Assert.True(Until(() => (bool)Get(ring, "isChefLoaded"), 300), "chef not loaded");
				ring.OnClickedChefSelectButton();
				Assert.True(Until(() => chefs.mChefUpgradeUI.gameObject.activeSelf && !chefs.isScreenMoveFinish(), 300), "no upgrade panel");
				Assert.Equal(RYChefDetailManager.SharedInstance().GetAllChefIds()[1], (int)Get(chefs, "mSelectedChefId"));
				HeadlessEngine.RunFrames(60);
				chefs.OnPressedCloseButton(false);
				BackOnMap(map);
			});
		}

		[Fact]
		public void ALevelTappedWithNoLivesOpensGetMoreLivesWhereGoldBuysAFullSet()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				RYEnergyController energy = RYEnergyController.SharedInstance();
				for (int i = 0; i < 5; i++) GameEventManager.Instance.onEventReduceEnergySuccess();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				user.SetUserBalance(CurrencyType.eGoldBars, 1000);
				TapLevel(3);
				Shows(UserInterfaceStates.GetMoreLivesPopUp);
				UnityEngine.Object.FindObjectOfType<RYUIScreenNoMoreLives>().OnClickBuyLives();
				Assert.True(energy.IsEnergyFull());
				Assert.True(user.GetUserBalance(CurrencyType.eGoldBars) < 1000);
				BackOnMap(map);
			});
		}

		[Fact]
		public void UnlimitedLivesCountDownOnTheMapAndEnd()
		{
			Logged(() =>
			{
				RYLevelMapScreen map = Reached(2);
				RYUnlimitedLivesManager lives = RYUnlimitedLivesManager.SharedInstance();
				lives.AddUnlimitedLives(1);
				var timer = (TMPro.TextMeshProUGUI)Get(map, "m_unlimitedLivesTimerText");
				Assert.True(Until(() => timer.text != "", 30), "no countdown");
				// The period's end, brought to a second from now, read again as the game reads it.
				UnityEngine.PlayerPrefs.SetString("UnlimitedLives_EndTime", DateTime.Now.AddSeconds(1).ToBinary().ToString());
				Assert.True(lives.IsUnlimitedLivesEnabled());
				Assert.True(Until(() => timer.text == "", 100, 20), "the countdown did not end");
				Assert.False(lives.IsUnlimitedLivesEnabled());
				BackOnMap(map);
			});
		}
	}
}
