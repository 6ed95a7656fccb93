/*
 * Drives a Facebook login panel. A login click starts an endlessly looping spinner and asks
 * RYFacebookManager for a read-permission login. The result comes back in OnLoginSuccessful, which
 * hides the spinner and, on success, swaps the login button for a greeting. CheckServerProgress
 * asks the server for a saved game. Depending on that answer it either reveals the current-game
 * button through OnProgressExistsInServer or falls back to OnBackButtonClick. Every status message
 * reads the first name from RYFacebookManager's CurrentUser, so a user must be logged in before
 * those messages are built.
 */
using System;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using TMPro;
using DG.Tweening;

public class RYFacebookLogin : Almevia.UserInterface.RYUserInterface
{
    #region assets_references
    [SerializeField]
    private TextMeshProUGUI mStatusText;

    [SerializeField]
    private Button mLoginButton;

    [SerializeField]
    private Button mCurrentGameButton;

    [SerializeField]
    private Button mGetProgressButton;

    [SerializeField]
    private GameObject mLoadingGO;
    #endregion

    public void OnLoginClicked()
    {
        // Killing earlier tweens first keeps repeated clicks from stacking several rotation loops
        // on the same transform.
        mLoadingGO.transform.DOKill();
        // SetRelative turns the spinner a further -360 degrees every 0.5 seconds from wherever it
        // is, and SetLoops(-1) repeats that until the tween is killed.
        mLoadingGO.transform.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.Fast).SetRelative().SetLoops(-1);
        RYFacebookManager.SharedInstance().LoginWithReadPermission(OnLoginSuccessful);
    }

    public void OnCurrentGameButton()
    {
        OnBackButtonClick();
    }

    public void OnGetGameButton()
    {
        // The callback ignores its result, so this request gives no feedback on this panel.
        RYGameSyncManager.SharedInstance().GetUserProgressFromServer((bool resp) => {
        }, true);
    }

    #region ui delegates
    public override void UpdateDetails(object data)
    {
        // Resets the panel each time it is shown: spinner visible, current-game button hidden,
        // default status text, then the base class handles the data.
        mLoadingGO.gameObject.SetActive(true);
        mCurrentGameButton.gameObject.SetActive(false);
        mCurrentGameButton.gameObject.SetActive(false);
        mStatusText.text = "Login to Save Progress";
        base.UpdateDetails(data);
    }

    /// <summary>
    /// Login callback: the spinner is hidden on both outcomes, and on failure the login button
    /// stays visible so the user can try again.
    /// </summary>
    private void OnLoginSuccessful(bool status, FacebookUserDetails inData)
    {
        mLoadingGO.gameObject.SetActive(false);
        if (!status)
        {
            return;
        }
        mLoginButton.gameObject.SetActive(false);
        // The greeting reads the name from CurrentUser, not from inData, and is shown only when
        // the status flag is set.
        mStatusText.text = string.Format("Congratulations {0}. Your Progress will be saved from now.", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);

    }

    private void CheckServerProgress()
    {
        mLoadingGO.gameObject.SetActive(true);

        mLoadingGO.transform.DOKill();
        mLoadingGO.transform.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.Fast).SetRelative().SetLoops(-1);
        // The server check shows its own spinner and message, and the response callback hides the
        // spinner again.
        mStatusText.text = string.Format("{0} We are Checking Server for your Progress.", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);

        // A Success status means a saved game exists; any other status leads to OnBackButtonClick.
        // The spinner is hidden after either branch.
        RYServerInterface.SharedInstance().CheckBestGame((RYServerResponse resp) =>
       {
           if (resp.m_status == eResponseStatus.Success)
           {
               OnProgressExistsInServer();
           }
           else
           {
               OnBackButtonClick();
           }
           mLoadingGO.gameObject.SetActive(false);
       });
    }

    /// <summary>
    /// Replaces the status text and reveals the current-game button, whose handler
    /// OnCurrentGameButton leads to OnBackButtonClick.
    /// </summary>
    private void OnProgressExistsInServer()
    {
        mStatusText.text = string.Format("Congrats {0},We have your level progress..", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);
        mCurrentGameButton.gameObject.SetActive(true);
        mCurrentGameButton.gameObject.SetActive(true);
    }
    #endregion
}
