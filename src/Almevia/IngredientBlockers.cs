/*
 * Blocker kinds with mostly implicit values. eNone is 0, the run up to eIcingFlowers takes 1 to
 * 45, and an explicit restart at 47 carries the rest up to eTrafficCone at 82. Values are the only
 * link between a stored number and a member, so reordering renumbers later entries.
 */
namespace Almevia
{
    /// <summary>
    /// If you add a new blocker here, you would have also add the 
    /// path to that in the resources folder and the path in the 
    /// GetIngredientBlockerPath() function.
    /// </summary>
    public enum IngredientBlockers
    {
        eNone = 0,
        eBreakableBlocker,
        eOilSpill,
        eFungus,
        eSelfSameColorEater,
        eColorEater,
        eStagnantCounterBlocker,
        eGarabage,
        eWaterSink4,
        eGarden,
        eDesert,
        eGrinder,
        eNormalCounterBlocker,
        eMovingCounterBlocker,
        eStationaryChickenEgg,
        eCandyBasket,
        eCharcoal,
        ePlant,
        ePumpkin,
        eWoodenCrate,
        eCrabCrate,
        eRedPot,
        ePinkPot,
        eGreenPot,
        eYellowPot,
        eBrownPot,
        eChocolateMonster,
        ePizza,
        eLargeBlockerBottom,
        eBlueberry,
        eColorStagnantCounterBlocker,
        eColorNormalCounterBlocker,
        eColorMovingCounterBlocker,
        eGroceryBag,
        eJumpingChocolateMonster,
        eWobblyJelly,
        eRainbowCake,
        eBread,
        eBreadToaster,
        eEssenceBottle,
        ePopCorn,
        ePopCornMachine,
        eJamJarStack,
        eMussels,
        eJamJarQueue,
        eIcingFlowers,
        /// <summary>
        /// Explicitly set to 47, leaving 46 without a member; eHoneyJar follows as 48.
        /// </summary>
        eJumpingBunny = 47,
        eHoneyJar,
        eHoney,
        eIceCube,
        /// <summary>
        /// From here to the end the names run in alphabetical order, from eArrow at 51 to
        /// eTrafficCone at 82; placing a new name alphabetically would shift every later value.
        /// </summary>
        eArrow,
        eBasket,
        eBasketIce,
        eBlueArrow,
        eBlueberryCluster,
        eBlueberryJar,
        eChickenEgg,
        eChocolateCloth,
        eChocolateOre,
        eCrab,
        eDefault,
        eDonut,
        eEggMonster,
        eFrostedPizza,
        eGroceryBasket,
        eHoneyCloth,
        eIcingBlocker,
        eJamCloth,
        eLayeredJam,
        eLetterM,
        eLetterY,
        eMoverMachine,
        eNormal,
        eNuts,
        eOrangeCarrot,
        eOrangeCloth,
        ePumpkinTower,
        eRaspberryCluster,
        eStarPanelBarrier,
        eSwirlFirst,
        eToasterMachine,
        eTrafficCone
    }
}
