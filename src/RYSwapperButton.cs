/*
 * Clicking the button puts the game grid into swapper-selection state.
 */
using Almevia;
using UnityEngine;

public class RYSwapperButton : MonoBehaviour {

	public void onSwapperButtonClick () {
		RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.eSwapperSelected;
	}
}
