/*
 * Puts the grid into the ePopperSelected play state when the click handler runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Almevia;

public class RYPopperButton : MonoBehaviour
{
    public void onPopperButtonClick()
    {
        RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePopperSelected;
    }
}
