/*
 * Enums for chefs: animation states, chef box kinds with matching box animations, and group and
 * special categories.
 */
namespace Almevia
{
    public enum ChefAnimationStatus
    {
        eNone,

        eIdleAnim,
        eDanceAnim,
        eBoosterAnim,
        eAttentiveAnim,
        eCookingAnim,

        eAttentiveLoop,
        eAttentiveReverse,

        eJump,
        eJumpReverse,

        eTutIdle,
        eTutHappy,
        eTutEncourage,
        eDisappoint,
        eExcite,
        eWorried,
        eRowBoosterHoldingBack,
        eRowBoosterFlipingInHand,
        eLevelEnd
    }

    public enum ChefBoxesAnimation
    {
        /// <summary>
        /// Each member copies a ChefBoxes value, so these are 101 to 103 and a cast maps common to
        /// idle, rare to open and exquisite to close-idle.
        /// </summary>
        eBoxIdel = (int)ChefBoxes.eCommonChefBox,
        eBoxOpen = (int)ChefBoxes.eRareChefBox,
        eBoxCloseIdle = (int)ChefBoxes.eExquisiteChefBox,
    }

    public enum ChefBoxes
    {
        eCommonChefBox = 101,
        eRareChefBox = 102,
        eExquisiteChefBox = 103,
    }

    public enum ChefGroupType
    {
        eGroup1,
        eGroup2,
        eGroup3
    }

    public enum ChefSpecialType
    {
        eNormal,
        eSpecial,
        eSubcription
    }
}
