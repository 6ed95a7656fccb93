/*
 * Recipe kinds in three numbered blocks: dish recipes from eSoup at 0 to eOkonomiyaki at 52,
 * kitchen goal recipes from 80 to 94, and eBasket and eCollector at 999 and 1000. eNone is -1, so
 * the default zero of this type is eSoup, not eNone.
 */
namespace Almevia
{
    /// <summary>
    /// Recipe types
    /// </summary>
    public enum RecipeType
    {
        eNone = -1,
        eSoup = 0x00,
        eFries1,
        eGrill1,
        eGrill2,
        eGrill3,
        eBBQ,
        eWoodFire,
        eOven,
        eMexican,
        eJuicer,
        ePastry1,
        ePastry2,
        eFries2,
        eIceCream,
        eDimSum,
        eSushi,
        eJapanese,
        eChinese,
        eMasalaDosa,
        eButterChicken,
        eBiriyani,
        eFriedKadai,
        eIceCreamSandwich_snow,
        eSnowCake,
        eSnowManCupCake,
        eSnowManSushi,
        eWafersWithDip_snow,
        eJungleReciepe1,
        eJungleReciepe2,
        eJungleReciepe3,
        eCheeseBread_brazil,
        eSizzlingBrownie_lawa,
        eTribalCookie,
        eTribalTeepeeCupcakes,
        eTribalSalad,
        eGrilledLeafFriedFish_tribal,
        eThailandRecipe,
        eTurkeyBaklavaBorek,
        eTurkeyManti,
        eTurkeyPedi,
        eRussiaCabbageRolls,
        eRussiaRedBeetrootSoup,
        eRussiaHoneyCake,
        eEnglishBreakfast_ScothEggs,
        eFishAndChips,
        eFishMachboos,
        eShawarma,
        eEshAsarya,
        eHamburger,
        eMeatPie,
        ePavlova,
        eStuffedPepper,
        eOkonomiyaki,
        /// <summary>
        /// Restarts at 80, leaving 53 to 79 free, so up to 27 dish recipes can be appended after
        /// eOkonomiyaki without colliding with this block.
        /// </summary>
        eKitchenYummyGummy = 80,
        eKitchenStars,
        eKitchenCupCakes,
        eKitchenChocolateBox,
        eKitchenPumpkins,
        eKitchenBlueBeryJam,
        eKitchenPizzaSlice,
        eKitchenTomatoStrawbery,
        eKitchenDonuts,
        eKitchenPopCorns,
        eKitchenBreadToaster,
        eKitchenMussles,
        eIcingFlower,
        eKitchenHoney,
	    eKitchenCarrot,
        eBasket = 999,
        eCollector
    }
}
