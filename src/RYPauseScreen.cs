/*
 * Handles the pause overlay's buttons. Give up records a failed attempt and returns to the level
 * map, and continue resumes grid play. Restart replays the level when energy allows and otherwise
 * leaves for the level map. Each path closes the overlay through OnBackButtonClick.
 */
using Almevia.UserInterface;
using UnityEngine;
using Almevia;
using UnityEngine.UI;

public class RYPauseScreen : RYUserInterface
{

    public Text LossEnergyText;

    public Text CurrentLevelText;

    #region Button-call-backs

    /// <summary>
    /// updateNearMissState must run before IS_NEAR_MISS is read for the failed-attempt record. On a
    /// replayed level, the replay failure count also grows by one, for example from 2 to 3, and is
    /// stored through the balancing setter.
    /// </summary>
    public void OnGiveUpClicked()
    {
        var gamePlayer = RYGamePlayer.SharedInstance();

        //Update near miss state based upon the parameters
        gamePlayer.updateNearMissState();

        RYUserConfigManager.SharedInstance().updateFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, gamePlayer.IS_NEAR_MISS, gamePlayer.GetPlayerCategoryType());

        if (RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
        {
            int failedAttemptOnReplayCnt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            failedAttemptOnReplayCnt += 1;
            RYUserConfigManager.SharedInstance().setBalancingFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, failedAttemptOnReplayCnt);
        }
        OnBackButtonClick();
        RYGameSceneManager.SharedInstance().ResetGameScene();
        RYTutorialManager.SharedInstance().EndTutorial(false);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
    }

    public void OnContinueClicked()
    {
        OnBackButtonClick();
        RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
    }

    public void OnRestartClicked()
    {
        // Without enough energy, restart acts like give up but records no failed attempt.
        if (RYEnergyController.SharedInstance().HasSufficientEnergy())
        {
            RYTutorialManager.SharedInstance().EndTutorial(false);
            RYGameSceneManager.SharedInstance().ResetGameScene(true);
            RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene);
        }
        else
        {
            OnBackButtonClick();
            RYGameSceneManager.SharedInstance().ResetGameScene();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
        }
    }
    #endregion

    #region Inherited-Methods
    public override void OnDialogueEntryAnimationCompleted()
    {
        base.OnDialogueEntryAnimationCompleted();
        // Example: level 12 shows as Level-12.
        CurrentLevelText.text = "Level-" + RYGamePlayer.SharedInstance().CURRENT_LEVEL;
    }
    #endregion

}
