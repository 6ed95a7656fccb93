/*
 * Checks the lives counter of RYEnergyController through its shared instance: a life spent through
 * the game event manager, lives won back as time passes, and hearts won past the maximum going to
 * the inbox. Passing time is faked by rewriting the refill start time kept in PlayerPrefs and
 * calling SyncCurrentEnergy, which counts the lives again from it.
 */
using System;
using Almevia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Hearts come from game_settings.json (Assets/Resources/LocalFiles): 5 at most, one each 30 minutes.
	[Collection("Engine")]
	public class EnergyTests
	{
		static void RefillStartedMinutesAgo(double inMinutes)
		{
			// The refill start is stored as DateTime.ToBinary text, so moving it back by n minutes
			// looks to the controller as if n minutes have gone by.
			PlayerPrefs.SetString("Energy_RefillStartTime", DateTime.Now.AddMinutes(-inMinutes).ToBinary().ToString());
		}

		[Fact]
		public void ALostLevelSpendsALifeAndTheTimeSinceRefillsIt()
		{
			RYEnergyController energy = RYEnergyController.SharedInstance();
			energy.SetFullEnergy();
			GameEventManager.Instance.onEventReduceEnergySuccess();
			Assert.Equal(4, energy.GetCurrentEnergy());
			Assert.False(energy.IsEnergyFull());

			RefillStartedMinutesAgo(31);
			energy.SyncCurrentEnergy();
			Assert.Equal(5, energy.GetCurrentEnergy());
			Assert.True(energy.IsEnergyFull());
		}

		[Fact]
		public void NoLifeIsSpentBelowZeroAndRefillGoesOneHeartEachPeriodUpToTheMaximum()
		{
			RYEnergyController energy = RYEnergyController.SharedInstance();
			energy.SetFullEnergy();
			// Six spends from five lives: the sixth finds none left, and the count stays at 0.
			for (int i = 0; i < 6; i++)
				GameEventManager.Instance.onEventReduceEnergySuccess();
			Assert.Equal(0, energy.GetCurrentEnergy());
			Assert.False(energy.HasSufficientEnergy());

			// 61 minutes covers two full 30-minute periods, so the count goes from 0 to 2.
			RefillStartedMinutesAgo(61);
			energy.SyncCurrentEnergy();
			Assert.Equal(2, energy.GetCurrentEnergy());

			// 600 minutes would be 20 periods, but the count stops at the maximum of 5.
			RefillStartedMinutesAgo(10 * 60);
			energy.SyncCurrentEnergy();
			Assert.Equal(5, energy.GetCurrentEnergy());
		}

		[Fact]
		public void HeartsWonPastTheMaximumGoToTheInbox()
		{
			RYEnergyController energy = RYEnergyController.SharedInstance();
			energy.SetFullEnergy();
			GameEventManager.Instance.onEventReduceEnergySuccess();
			int inboxBefore = RYUserConfigManager.SharedInstance().GetTotalInboxItemCount(NewInboxItemType.eHearts);

			// Four lives leave room for one heart, so of the 3 hearts credited one is added and 2
			// go to the inbox.
			energy.CreditEnergy(3, NewInboxItemSourceEnum.eSpinWheel);
			Assert.Equal(5, energy.GetCurrentEnergy());
			Assert.Equal(inboxBefore + 2, RYUserConfigManager.SharedInstance().GetTotalInboxItemCount(NewInboxItemType.eHearts));
		}
	}
}
