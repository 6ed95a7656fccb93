/*
 * Enums for board cells: how new cells fall in, a cell's portal role and what a cell holds.
 */
namespace Almevia
{
    public enum CellFallTypes
    {
        eEasyFall,
        eRandomFall,
        eHardFall,
        eCustomEasyFall
    }

    public enum CellPortalType
    {
        eNone,
        eEntry,
        eExit
    }

    public enum CellTypes
    {
        /// <summary>
        /// eInvalid is -1 and eEmpty is 0, so a zero-initialized cell reads as empty rather than
        /// invalid; later members count up from 1.
        /// </summary>
        eInvalid = -1,
        eEmpty = 0,
        eNormal,
        eBlocker,
        eGlaze,
        eBreakableBlocker,
        eStar,
        eItem,
        eBasket,
        eCandies,
        ePlant,
        ePumkin,
        eCrate,
        eCrabCrate,
        eCrab,
        eChocolateMonster,
        eLargeBlockerBottom,
        eJar,
        eJumpingMonster,
        eJelly,
        eJumpingBunny,
        eHoneyJar,
        eBlockerObj,
        eCollect_x,
        eCrusher,
        eDefault,
        eSkyCandy
    }
}
