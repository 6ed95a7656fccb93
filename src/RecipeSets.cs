// The recipes of the journal's cooking tasks by set. A task names its recipes by number, and these
// numbers are the recipe numbers of RecipeType where the dish is one of its recipes (53 is the first
// number after them); every number is used once, since one switch compares them all.

public enum DrinksRecipe
{
	eOrangeFreeze = 9,
	eBerryBlast = 13,
	eMangoShake = 22,
	eKiwiSmoothie = 28,
	ePineAppleGrill = 29
}

public enum HalalEatsRecipe
{
	eBalkavaBars = 37,
	ePhylloShrimpBoreks = 38,
	ePide = 39
}

public enum EuropeanRecipe
{
	eQuickCabbageRolls = 40,
	eUkrainianBorsch = 41,
	eRussianHoneycakes = 42
}

public enum European2ndRecipe
{
	eIrishEgg = 43,
	eBritishFishAndChips = 44,
	eScotchEggs = 53
}

public enum GulfRecipe
{
	eFishMachboos = 45,
	eMiniMeatShawarma = 46,
	eEshAsarya = 47
}

public enum Gulf2ndRecipe
{
	eHamburger = 48,
	eMeatPai = 49,
	ePavlova = 50
}

public enum SnapRecipe
{
	eTomatoSoup = 0,
	eHashBrown = 1,
	eFiddleChicken = 2,
	eDougnutCake = 7,
	eFruitCake = 11,
	eMushroomSoup = 12,
	eSteamyMomos = 14,
	eChadangoMagician = 16,
	eRamenNoodlesMonk = 17,
	eVietnamShamDong = 21,
	eRiceNoodleRollsSumo = 25,
	eMoltenDrippingWaffles = 26,
	eBambooChicken = 27,
	eSizzlingBrownies = 31,
	eTribalSalad = 34,
	eLeafWrappedFish = 35
}

public enum SnapRecipe2
{
	eBeefThighs = 3,
	eShrimpTempura = 4,
	eHotCrossChicken = 5,
	ePepperoniPizza = 6,
	eEgyptianFalafel = 8,
	eChineseEggTart = 10,
	eSushiEbiMaki = 15,
	eTwistedPasta = 19,
	eBiriyani = 20,
	eSnowFlakeCupcake = 23,
	eGingerBreadMen = 24,
	eBrazilianCheeseBreads = 30,
	eThaiCoconutSoup = 36,
	eStuffedPeppers = 51,
	ePancakes = 52
}
