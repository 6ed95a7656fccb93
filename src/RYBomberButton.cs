/*
 * Declares an empty component whose constructor does nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class RYBomberButton : MonoBehaviour
{
	public RYBomberButton()
	{

	}
}
