/*
 * Puts the grid into the eReplacerSelected play state when the click handler runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Almevia;

public class RYReplacerButton : MonoBehaviour
{
    public void onReplacerButtonClick()
    {
        RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.eReplacerSelected;
    }
}
