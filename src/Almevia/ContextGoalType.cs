/*
 * Goal categories numbered implicitly, from eNone at 0 to eCollectTomato at 23.
 */
namespace Almevia
{
	/// <summary>
	/// Context Goal Type List
	/// </summary>
	public enum ContextGoalType
    {
        /// <summary>
        /// Being 0, this is also the value an unset field of this type holds.
        /// </summary>
        eNone,
		eCookingDishes,
		eCollectYummies,
		eCleanTheKitchen,
		eCupCakeCollection,
		eChickenCollection,
		ePumpkinCollection,
		eChocklateCollection,
		eHiddenCollection,
		eBlueBerryCollection,
		ePizzaCollection,
		eCookies,
		eCollectCrabs,
		eCollectWobblyJellies,
		eCollectDonuts,
		eCollectGroceryBags,
	    eCollectBreadSlices,
		eCollectPopcornBoxes,
		eCollectJamJars,
		eCollectMussels,
		eCollectIcyFlower,
		eCollectCarrot,
		eCollectHoney,
		eCollectTomato
    }
}
