using Almevia;

/// <summary>
/// Booster numbers as ints. The cell boosters are the bits of IngredientBoosters (a cell's
/// m_boosterIndex; eEatAll is the bomber, which clears everything round it); the store boosters
/// are the item numbers of an offer's "combo_items_decn" (ComboIAPItems).
/// </summary>
public static class BoosterType
{
	public const int eMoves = (int)IngredientBoosters.e3MovesBooster;
	public const int eEatAll = (int)IngredientBoosters.eBomberBooster;
	public const int eMultipleIngredientConverter = (int)IngredientBoosters.eMultipleIngredientConverter;
	public const int ePestBuster = (int)IngredientBoosters.ePestBuster;
	public const int eMagicalHatBooster = (int)IngredientBoosters.eMagicalHatBooster;
	public const int eElfBooster = (int)IngredientBoosters.eElfBooster;

	public const int eColorBomb = (int)ComboIAPItems.eColorBomb;
	public const int ePickaxe = (int)ComboIAPItems.ePicker;
	public const int eLevelSwap = (int)ComboIAPItems.eSwapper;
	public const int eInfiniteHeart = (int)ComboIAPItems.eUnlimitedLives;
	public const int eMagicWand = (int)ComboIAPItems.eMagicBowl;
}

/// <summary>
/// Masks over a cell's booster bits (IngredientBoosters): eChef is any chef booster.
/// </summary>
public enum BoosterTypes : ushort
{
	eMagicalHat = (ushort)IngredientBoosters.eMagicalHatBooster,
	eElf = (ushort)IngredientBoosters.eElfBooster,
	eChef = (ushort)(IngredientBoosters.eHorizontalBooster | IngredientBoosters.eVerticalBooster | IngredientBoosters.eConverterBooster
		| IngredientBoosters.e3MovesBooster | IngredientBoosters.eBomberBooster | IngredientBoosters.eCrossBlaster
		| IngredientBoosters.eMultipleIngredientConverter | IngredientBoosters.ePestBuster | IngredientBoosters.eExtraMatchBooster
		| IngredientBoosters.eIngredientRotator | IngredientBoosters.eDiagonalBooster | IngredientBoosters.eMagicalHatBooster
		| IngredientBoosters.eElfBooster)
}

/// <summary>
/// The bits RYGamePlayer counts in a move's booster index. The boosters a player uses carry the
/// IngredientBoosters bits (the rotator is counted as the multiple-ingredient converter, the elf as
/// the second magical hat); the effects a chef booster sets off are the first eleven bits.
/// </summary>
public enum MatchBooster
{
	eHorizontal = (int)IngredientBoosters.eHorizontalBooster,
	eVertical = (int)IngredientBoosters.eVerticalBooster,
	eConverter = (int)IngredientBoosters.eConverterBooster,
	e3Move = (int)IngredientBoosters.e3MovesBooster,
	eBomber = (int)IngredientBoosters.eBomberBooster,
	eCross = (int)IngredientBoosters.eCrossBlaster,
	eIngredientRotator = (int)IngredientBoosters.eMultipleIngredientConverter,
	ePestBstr = (int)IngredientBoosters.ePestBuster,
	eExtraMatch = (int)IngredientBoosters.eExtraMatchBooster,
	eDailgonal = (int)IngredientBoosters.eDiagonalBooster,
	eMagicalHat = (int)IngredientBoosters.eMagicalHatBooster,
	eMagicalHatV2 = (int)IngredientBoosters.eElfBooster,

	eExtraScore = 1 << 0,
	eSpawnExtraItem = 1 << 1,
	eCandyCrusher = 1 << 2,
	eReverseRotation = 1 << 3,
	eFastFall = 1 << 4,
	ePoisonEater = 1 << 5,
	eDoubleScore = 1 << 6,
	eFungusEater = 1 << 7,
	eExtraMoves = 1 << 8,
	eStarFinder = 1 << 9,
	eDestroyCrate = 1 << 10
}
