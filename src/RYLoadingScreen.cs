/*
 * Spins the loading icon in a loop and, one second after the entry animation finishes, calls the
 * exit-animation-completed handler.
 */
using UnityEngine;
using System.Collections;
using Almevia.UserInterface;
using Almevia;

public class RYLoadingScreen : RYUserInterface
{

    #region Public Variables

    public GameObject mLoadingIcon;

    #endregion Public Variables

    #region Private Variables

    #endregion Private Variables

    #region Unity Callbacks

    #endregion Unity Callbacks

    #region Public Methods
    public override void OnDialogueEntryAnimationCompleted() {
        // Both coroutines are started by their method name as a string, so renaming either method
        // stops it from running.
        StartCoroutine("PlayLoadingAnimation");
        StartCoroutine("OpenNextUI");

        base.OnDialogueEntryAnimationCompleted();
    }

    #endregion Public Methods

    #region Cross-Class Methods

    #endregion Cross-Class Methods

    #region Private Methods

    /// <summary>
    /// This method loops animation
    /// </summary>
    private IEnumerator PlayLoadingAnimation()
    {
        yield return null;

        Hashtable parameters = new Hashtable();
        parameters.Add("time", 0.1f);
        parameters.Add("looptype", iTween.LoopType.loop);
        // Rotates from 180 degrees on z back to the icon's current rotation every 0.1 seconds,
        // repeating without end.
        parameters.Add("z", 180);

        iTween.RotateFrom(mLoadingIcon, parameters);
    }

    /// <summary>
    /// This method will trigger main menu after some seconds
    /// </summary>
    private IEnumerator OpenNextUI()
    {
        yield return new WaitForSeconds(1f);
        // Called straight after the one-second wait, not from an animation event.
        OnDialogueExitAnimationCompleted();
    }

    #endregion Private Methods
}
