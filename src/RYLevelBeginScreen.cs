/*
 * Level start dialog: the play button opens the game scene only when there is enough energy and
 * otherwise closes the dialog. Once the entry animation ends, the dialog fills in the required
 * energy and the current level.
 */
using UnityEngine;
using Almevia;
using Almevia.UserInterface;

public class RYLevelBeginScreen:RYUserInterface
{
    public UnityEngine.UI.Text mEnergyRequiredText;
    public UnityEngine.UI.Text mCurrentLevelText;
    public void OnPlayButtonClick()
    {
        if (RYEnergyController.SharedInstance().HasSufficientEnergy())
        {
            // Calls the base method directly, which skips this class's override, so no eOk close
            // data is set before the game scene opens.
            base.OnBackButtonClick();
            RYChunkManager.SharedInstance().ResetValues();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, null);
        }
        else
        {
            print("you don't have enought energy to play");
            OnCloseButtonClick();
        }
    }


	public override void OnBackButtonClick ()
	{
		// Close callback data is set before the base close, so listeners receive eOk.
		SetPopUpCloseCallbackData (new RYUserInterface.UserInterfaceCommunicationData (UI_STATE,AlertStatus.eOk));
		base.OnBackButtonClick ();
	}

    public override void OnDialogueEntryAnimationCompleted()
    {
       base.OnDialogueEntryAnimationCompleted();
       // Concatenating with the empty string turns the numeric count into text.
       mEnergyRequiredText.text = string.Empty + RYGridConfigManger.Instance().getRequiredEnergyCount();
       // Level 12, for example, shows as "Level-12".
       mCurrentLevelText.text = "Level-"+RYGamePlayer.SharedInstance().CURRENT_LEVEL;
    }
}
