using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
using Almevia.UserInterface;
/// <summary>
/// The level-fail screen, shown once a level is given up out of moves. Closing it ends the level as
/// lost, as the other out-of-moves exits do: the game scene is reset, a life is spent unless lives
/// are unlimited and the level-over analytics are sent; then the map (or the event screen) shows.
/// </summary>
public class RYGameOverScreen : Almevia.UserInterface.RYUserInterface {

    public RYGameOverScreen()
    {
        
    }

    public override void OnBackButtonClick()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        base.OnBackButtonClick();
        RYGameSceneManager.SharedInstance().ResetGameScene(false);
        if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            GameEventManager.Instance.onEventReduceEnergySuccess();
        }
        RYAnalyticsEventManager.SharedInstance().LevelOverEvents(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false, "Out of Moves", RYGamePlayer.SharedInstance().IS_NEAR_MISS);
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        RYTutorialManager.SharedInstance().EndTutorial(false);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN ? UserInterfaceStates.SpecialEventScreen : UserInterfaceStates.LevelMap);
    }
}
