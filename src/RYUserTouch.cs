using UnityEngine;
using Almevia.UserInterface;

public class RYUserTouch : MonoBehaviour
{

	bool held;

	#region MonoBehaviour

	/// <summary>
	/// Enables mouse simulation from touches, please don't remove this.
	/// </summary>
	void Start()
	{
		// Makes touch input show up as mouse button 0, so the mouse checks in Update also handle
		// touches on devices.
		Input.simulateMouseWithTouches = true;
	}


	/// <summary>
	/// Screen Point to world point and call GameEventManager.Instance method onEventPointerDown passing world point.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void pointerDown(Vector2 pos)
	{
		// The z of 0 sets the distance from the camera. With a perspective camera every tap maps
		// to the camera's own position, so this only works as intended with an orthographic
		// camera.
		Vector3 vec = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerDown(vec);
	}


	/// <summary>
	/// Screen Point to world point and call GameEventManager.Instance method onEventPointerUp passing world point.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void pointerUp(Vector2 pos)
	{
		Vector3 vec = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerUp(vec);
	}


	/// <summary>
	/// Screen Point to world point and call GameEventManager.Instance method onEventPointerEnter passing world point.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void pointerEnter(Vector2 pos)
	{
		Vector3 vec = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerEnter(vec);
	}


	/// <summary>
	/// Take inputs from user screen and call the appropriate function pointerDown,pointerEnter,pointerUp
	/// </summary>
	void Update()
	{
		if (held && Input.GetMouseButtonUp (0)) {
			held = false;
			pointerUp(Input.mousePosition);
			return;
		}

		// Input is ignored while the simple dialogue is showing, so taps on it do not reach the
		// board.
		if(RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf){ 
			return;
		}

		if (RYGamePlayer.SharedInstance ().m_disableTouch == true || RYGamePlayer.SharedInstance ().m_InitialLoadAnimation == true) {
			return;
		}


		if (Input.GetMouseButtonDown (0)) {
			held = true;
			pointerDown(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp (0)) 
		{
			held =  false;
			pointerUp(Input.mousePosition);
		}
		else if (Input.GetMouseButton (0)) {
			// Drags are only forwarded after a press seen by this script. A press that started
			// while input was blocked sends no enter events.
			if (held) 
			{
				pointerEnter(Input.mousePosition);
			}
		}
	}

	#endregion
}
