using UnityEngine;
using Almevia.UserInterface;
using UnityEngine.UI;

using Almevia;

/// <summary>
/// A menu screen whose buttons close it and open another state. The input fields and progress bars
/// are assigned in the Inspector.
/// </summary>
public class RYMainMenuScreen : RYUserInterface
{
    #region Public Variables

    public GameObject myPanel;

    public Button ButtonPlay;
    public InputField ingredient_1;
    public InputField ingredient_2;
    public InputField ingredient_3;
    public InputField ingredient_4;
    public InputField ingredient_5;
    public GameObject[] mProgressBarCollections;

    public InputField noOfMoves;
    public InputField noOfRecipies;

    #endregion Public Variables

    #region Private variables

    #endregion Private variables

    #region Public Variables

    #endregion Public Methods

    #region View All Buttons Animation

    /// <summary>
    /// This method closes this screen and displays the level complete screen.
    /// </summary>
    public void OnChefUpgradeScreenClick()
    {
        // This screen is closed first and only then is the next state requested.
        OnBackButtonClick();

        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelComplete);
    }
    /// <summary>
    /// This method closes this screen and displays no screen state.
    /// </summary>
    public void OnViewAllChefClick()
    {
        OnBackButtonClick();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NoState);
    }

    #endregion View Render Buttons Animation

    #region Play Button animations

    /// <summary>
    /// This method will display the map screen.
    /// </summary>
    public void OnPlayClicked()
    {
        OnBackButtonClick();
        // Play opens the LevelComplete state.
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelComplete);
    }

    #endregion Play Button animations

    /// <summary>
    /// This method clears all the persistent datapath and userconfigs
    /// </summary>
    public void ClearAllLevelProgress()
    {
        // Removes every saved file and every PlayerPrefs key, leaving the game with no progress at
        // all.
        RYUtilities.DeletePersistentPath();
        PlayerPrefs.DeleteAll();
    }

}
