/*
 * Journal task kinds numbered implicitly 0 to 42, with eNone at 0 as the value of an unset field.
 */
namespace Almevia
{
    public enum JournalTaskType
    {
        eNone,
        eRustleUpDishes,
        eCollectIngredients,
        eGetCookies,
        eDiscoverChefs,
        eUpgradeChefs,
        eCatchYummies,
        eCollectStars,
        eHatchEggs,
        eCollectIcePops,
        eCleanUpKitchen,
        eTravelNewPlace,
        eStartFantasticKitchen,
        eLearnCookingBasics,
        eCookNewRecipe,
        eCupcakeTower,
        eRemoveSpiders,
        eCollectPumpkins,
        ePackChocolates,
        eRemoveChocolateMonsters,
        eCollectCrabs,
        eCollectBlueberryJam,
        eCollectPizzaSlices,
        eFillGroceryBaskets,
        eRatControl,
        eRatIntroduction,
        eMonsterIntroduction,
        eTomatoPlantIntro,
        eWobblyJellyCollection,
        eDonutsCollection,
        eMagicIngredientsIntro,
        ePotalsIntro,
        eGroceryBagCollection,
        eCollectToaster,
        eCollectPopcorn,
        eBreadToasterIntro,
        ePopcornMachineIntro,
        eJamJarCollection,
        eMussleCollection,
        eIcingFlower,
        eCarrotCollection,
        eTableClothCollection,
        /// <summary>
        /// Last member, at 42; tasks appended after it keep all earlier values, while an insertion
        /// above shifts every later one, so eHoneyJar would become 43.
        /// </summary>
        eHoneyJar
    }
}
