using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tutorial pointer (the small or the big one): its root, the arrows on each side of the dialogue
/// and its OK button.
/// </summary>
[System.Serializable]
public class PointerImages
{
	public GameObject mMain;
	public Image mMidLeft;
	public Image mMidRight;
	public Image mMidTop;
	public Image mMidBot;
	public Button mOkButton;
}
