/// <summary>
/// A payer's tier by total spend, stored as a number in PlayerPrefs ("Apsalar_Player_IAP_Type");
/// a player moves up one tier at a time.
/// </summary>
public enum Player_IAP_Type
{
	eUnKnown = 0,
	eMinnow,
	eDolphin,
	eWhale,
	eSuperWhale
}
