using UnityEngine;

/// <summary>
/// Where the chef upgrade screen's panels and texts first stand, kept so that its animations can
/// bring them back.
/// </summary>
public class InitialVectorPositions
{
	public Vector3 mBoxPanelPos;
	public Vector3 mCardBasePos;
	public Vector3 mHeaderPos;
	public Vector3 mInfoPos;
	public Vector3 mPowerPos;
	public Vector3 mAnimTextPos;
	public Vector3 mBoosterTextAnimPos;
}
