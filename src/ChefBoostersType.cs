/// <summary>
/// A chef's booster as the chef configuration numbers it (ChefParam.eBoosterType), in the order of
/// the IngredientBoosters bits that it stands for.
/// </summary>
public enum ChefBoostersType
{
	eNone = 0,
	eHorizontalBooster,
	eVerticalBooster,
	eConverterBooster,
	e3MovesBooster,
	eBomberBooster,
	eCrossBlaster,
	eMultipleIngredientConverter,
	ePestBuster,
	eExtraMatchBooster,
	eIngredientRotator,
	eDiagonalBooster,
	eMagicalHatBooster,
	eElfBooster
}
