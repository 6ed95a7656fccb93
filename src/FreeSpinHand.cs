/// <summary>
/// Whether the level map's hand has pointed at the free spin wheel, stored in PlayerPrefs
/// ("spinwheel_levelmap_hand_shown").
/// </summary>
public enum FreeSpinHand
{
	enotShown = 0,
	eProgressConditonSatisfied,
	eshown
}
