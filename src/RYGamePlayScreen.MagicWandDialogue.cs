/*
 * Coroutine that shows an in-game chef hint for the magic wand booster once and grants free magic
 * wand boosters. It runs only when no tutorial is active, the booster is unlocked, the current
 * level is past the unlock level and the tutorial flag is unset. It then yields, hides the chefs,
 * disables the upgrade-chef button, opens the hint screen, adds the boosters and sets the flag so
 * later calls do nothing.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class RYGamePlayScreen : Almevia.UserInterface.RYUserInterface
{
	IEnumerator showMagicWandDialogue ()
	{
		// The comparison is strict, so on the unlock level itself nothing is shown; the hint first
		// appears on a later level.
		if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null && 
		    RYUserConfigManager.SharedInstance().isBoosterUnlocked (VirtualPurchaseItems.eMagicWand) && 
		    RYUserConfigManager.SharedInstance().GetBoosterUnLockLevel(VirtualPurchaseItems.eMagicWand) < 
		    RYGamePlayer.SharedInstance().CURRENT_LEVEL && !RYUserConfigManager.SharedInstance ().IsMagicWandTutorialShown ()) {
			// Yields RYConstants.kOneSeconds before any UI changes, so the hint does not open on
			// the same frame the coroutine starts.
			yield return RYConstants.kOneSeconds;
			// The flag, chef id and hint key travel to the ChefHintInGame screen through this
			// dictionary inside the communication data.
			Dictionary<string, object> tutorialDataParams = new Dictionary<string, object> ();
			tutorialDataParams.Add ("isMagicWandTut", true);
			tutorialDataParams.Add ("chef_id",202);
			tutorialDataParams.Add ("hint_string","Bob_New_MagicBowl_Booster_Popout");
			RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);
			RYGameSceneManager.SharedInstance ().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false,false);
			RYUserInterface.UserInterfaceCommunicationData showNPCHintData = new RYUserInterface.UserInterfaceCommunicationData (
				                                                                 UserInterfaceStates.GameScene,
				                                                                 AlertStatus.eNuetral, tutorialDataParams);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefHintInGame,showNPCHintData);

			int existingBoosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
			// Fallback grant of 3 when no pack details are returned.
			int boosterCount = 3;
			List<object> pricePacks = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(VirtualPurchaseItems.eMagicWand) as List<object>;
			if( pricePacks != null)
			{
				// Reads element 1 of the first pack entry as that pack's booster quantity.
				boosterCount = Convert.ToInt32((pricePacks [0] as List<object>) [1]); 
				// Grants one fewer than the pack size, but never drops to zero or below: a pack of
				// 5 gives 4, while a pack of 1 stays 1.
				boosterCount = ( boosterCount - 1 <= 0 ) ? boosterCount : boosterCount - 1;
			}

			// Adds to the current count rather than replacing it: with 2 owned and a pack of 5,
			// the stored count becomes 2 + 4 = 6.
			RYUserConfigManager.SharedInstance ().SetUserInGameBoosterCount (VirtualPurchaseItems.eMagicWand, existingBoosterCount + boosterCount, true);
			// Setting this last makes the IsMagicWandTutorialShown check at the top fail on every
			// later call, so the grant happens once.
			RYUserConfigManager.SharedInstance ().SetMagicWandTutorialShown ();
		}
	}
}
