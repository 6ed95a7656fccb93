/*
 * Game features numbered from 1, so the default zero of this type names no feature; eTableCloth
 * ends the list at 29.
 */
namespace Almevia
{
    /// <summary>
    /// Game feature types
    /// </summary>
    public enum GameFeatureType
    {
        /// <summary>
        /// Explicitly set to 1; each following member counts up by one, so eFrenchFries is 2 and
        /// ePortalCells is 15.
        /// </summary>
        eIcePops = 1,
        eFrenchFries,
        eDonut,
        eFungus,
        eConeGirl,
        eRats,
        eCupcakes,
        eSpiders,
        ePumpkins,
        eChocolateBox,
        eChocolateMonsters,
        eCrab,
        eBlueBerryJam,
        ePizzaBlocker,
        ePortalCells,
        eNewWorldUnlock,
        eNewChefUnloack,
        eSpecialEvents,
        eTomotoPlantIntro,
        eGroceryBagIntro,
        eWobblyJellyIntro,
        eMagicIngredientsIntro,
        eBreadToasterIntro,
        eJamJarStachIntro,
        ePopcornIntro,
        eMussels,
        eIcingFlowers,
		eCarrotBunny,
		eTableCloth
	}
}
