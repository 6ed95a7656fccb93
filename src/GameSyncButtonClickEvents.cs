/*
 * Handles the two buttons of the game sync dialogue. Load Game asks the sync manager for server
 * progress while a spinner runs, but only when a Facebook or Game Center user is signed in. On
 * success it clears cached volatile data, refreshes the level map, chunk, clan and journal state,
 * and deletes the stored sync keys. On failure, or with no sign-in, it shows a failure panel.
 * Continue Game keeps local progress and pushes it to the server when it is ahead of the stored
 * cloud level. m_isLoading blocks a new load while one is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia.UserInterface;
using System.Collections.Generic;
using ZaldaLia.ClanSystem;
using Almevia;
/// <summary>
/// This class is to handle the button callback.
/// </summary>
public class GameSyncButtonClickEvents : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// Spinner shown in place of the load text while a server request is pending.
    /// </summary>
    [SerializeField]
    private GameObject m_loadingImage;

    [SerializeField]
    private GameObject m_loadGameTextObj;

    /// <summary>
    /// True from EnableLoading(true) until the server callback; while set, a load click only plays
    /// the tap sound, and Continue skips its sign-in and save step.
    /// </summary>
    private bool m_isLoading;

    #endregion

    #region Start Method
    /// <summary>
    /// To perform initialization
    /// </summary>
    void Start()
    {
        // Starts with the spinner hidden, the load text shown and m_isLoading cleared.
        EnableLoading(false);
    }
    #endregion

    #region Unity Callbacks
    public void OnClickLoadGame()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        if (m_isLoading == false)
        {
            EnableLoading(true);

            // A user counts as signed in with either a Facebook login that has a current user or a
            // Game Center login that returns an id.
            bool isUserLoggedIn = (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                                   || (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);

            if (isUserLoggedIn)
            {
                RYGameSyncManager.SharedInstance().GetUserProgressFromServer((bool resp) =>
                {
                    // The spinner stops as soon as the server answers, whatever the result.
                    EnableLoading(false);

                    if (resp)
                    {
                        RYGamePlayer.SharedInstance().VolatileUserData = null;
                        RYLevelMapScreen levelMap = null;
                        // Any exception while finding the level map screen or running its check is
                        // swallowed, so the reset and refresh steps below still run.
                        try
                        {
                            levelMap = ((RYUserInterface)RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap)).gameObject.GetComponent<RYLevelMapScreen>();
                            levelMap.CustomDataCheck();
                        }
                        catch { }
                        // The stored GameSync keys are deleted here only on success; a failed load
                        // leaves them in place.
                        ResetSyncData();
                        RYChunkManager.SharedInstance().UpdateFBProgressLevels();
                        ClanManager.Instance.Initialize(new RYChefCrewDataHandler(), RYServerInterface.SharedInstance().GetCommonData(), "https://clans.example/clans/api/common.php");
                        RYJournalManager.SharedInstance().JournalSetup(true);
                    }
                    else 
                    {
                        DisplaySyncFailedDialogue();
                    }
                    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eGameSyncDialogue);


                }, true);
            }
            else
            {
                // Without a sign-in no request is made: the spinner is undone, the dialogue is
                // closed and the failure panel is shown at once.
                EnableLoading(false);
                RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eGameSyncDialogue);
                DisplaySyncFailedDialogue();
            }
        }
    }

    private void DisplaySyncFailedDialogue()
    {

        // The panel is described by a dictionary of alert type, title, description and animation
        // name, which DisplaySimpleDialogue reads.
        Dictionary<string, object> dictn = new Dictionary<string, object>();
        dictn["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dictn["title"] = "sync_failed";
        dictn["desc"] = "sync_failed_desc";
        dictn["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictn);
    }

    private void EnableLoading(bool enable)
    {
        m_isLoading = enable;

        m_loadGameTextObj.SetActive(!enable);
        m_loadingImage.SetActive(enable);

        // Tweens already on the spinner are killed first, so repeated calls never stack rotations
        // and a disable call stops the spin.
        m_loadingImage.transform.DOKill();
        if (enable)
        {
            // Turns the spinner a relative -360 degrees on z each second, looping without end (-1)
            // until the next DOKill.
            m_loadingImage.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    public void OnClickContinueGame()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        if (m_isLoading == false)
        {
            bool isUserLoggedIn = (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                       || (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);

           if(isUserLoggedIn)
            {
                // The stored cloud level defaults to 0 when absent and is compared with the count
                // of local level progress entries.
                int serverLevelEarlier = PlayerPrefs.GetInt("GameSync_CloudLevel", 0);
                int currentLevelEarlier = RYUserConfigManager.SharedInstance().LevelProgress.Count;

                PlayerPrefs.SetInt("sync_continue_clicked", 1);

                // Local data is sent only when local progress is ahead: cloud 12 against local 15
                // saves, while cloud 15 against local 12, or equal counts, sends nothing here.
                if (serverLevelEarlier > currentLevelEarlier)
                {
                }
                else if (serverLevelEarlier < currentLevelEarlier)
                {
                    RYGameSyncManager.SharedInstance().SaveLevelDataToServer();
                }
                // Volatile user data is sent whatever the level comparison; only a successful
                // response copies the tournament UID into the local copy.
                RYServerInterface.SharedInstance().SetVolatileUserData((obj) =>
                {
                    if (obj != null && obj.m_status == eResponseStatus.Success)
                    {
                        RYGamePlayer.SharedInstance().VolatileUserData.UID = RYIndividualTournamentManager.Instance.GetUID();                                                                                      
                    }
                });
            }
        }

        // This runs regardless of the loading or sign-in state, and any exception from the pointer
        // update is ignored.
        try
        {
            RYChunkManager.SharedInstance().UpdateLevelPointer();
        }
        catch
        {
           
        }

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eGameSyncDialogue);
        // The sync keys are cleared after the dialogue closes, so the cloud level read above is
        // gone by the next click.
        ResetSyncData();
    }

    private void ResetSyncData()
    {
        PlayerPrefs.DeleteKey("GameSync_HasCloudProgress");
        PlayerPrefs.DeleteKey("GameSync_CloudLevel");
        PlayerPrefs.DeleteKey("GameSync_Stars");
        PlayerPrefs.DeleteKey("GameSync_GOldBars");
    }

    #endregion // Unity Callbacks
}
