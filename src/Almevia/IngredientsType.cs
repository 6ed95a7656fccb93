/*
 * Ingredient kinds numbered implicitly from eNone at 0 to eToppingNone at 26.
 */
namespace Almevia
{
    /// <summary>
    /// Ingredient types
    /// </summary>
    public enum IngredientsType
    {
        eNone,
        eFruits,
        eMeat,
        eVeggies,
        eMilkProducts,
        eSpices,
        eStar,
        eItem,
        eBroomStick,
        eHumptyDumpty,
        eGummyBear,
        eFrenchFries,
        eDonut,
        eConeGirl,
        eCandy,
        eBlancingEntity,
        eRainbow,
	    eBunny,
	    /// <summary>
	    /// None is 18 and eNONE below is 22; neither equals eNone, which is 0.
	    /// </summary>
	    None,
	    eCheese,
	    eCherry,
	    eInvalidIngredient,
	    eNONE,
	    eNull,
	    eOnions,
	    eStarFish,
	    eToppingNone
    }
}
