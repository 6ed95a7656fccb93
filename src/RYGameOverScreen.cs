using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
using Almevia.UserInterface;
/// <summary>
/// The level-fail screen, shown once a level is given up out of moves. Closing it ends the level as
/// lost, as the other out-of-moves exits do: the game scene is reset, a life is spent unless lives
/// are unlimited and the level-over analytics are sent; then the map (or the event screen) shows,
/// or, on try again, the level starts again.
/// </summary>
public class RYGameOverScreen : Almevia.UserInterface.RYUserInterface {

    public RYGameOverScreen()
    {
        
    }

    public override void OnBackButtonClick()
    {
        EndLostLevel();
        ShowMap();
    }

    // The map, or the event screen when the level was the event's.
    void ShowMap()
    {
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN ? UserInterfaceStates.SpecialEventScreen : UserInterfaceStates.LevelMap);
    }

    /// <summary>
    /// Try again: the lost level ends as on closing, then, with a life left, starts again on the
    /// gameplay screen, told it comes from here; with none left the map (or the event screen) shows.
    /// </summary>
    public void OnClickTryAgain()
    {
        EndLostLevel();
        if (RYEnergyController.SharedInstance().HasSufficientEnergy())
        {
            RYRemyExtraDataHolderManager.SharedInstance().IS_TRY_AGAIN_CLICK = true;
            // Setting the level again starts its play afresh, as the pause screen's restart does.
            RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, new System.Collections.Generic.Dictionary<string, int> { { "FromTryAgainScreen", 1 } });
        }
        else
        {
            ShowMap();
        }
    }

    void EndLostLevel()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        base.OnBackButtonClick();
        // The fail reminder's own end of a lost level.
        RYLevelFailReminderScreen.ResetOtherData();
    }
}
