/*
 * Animation states a board cell can play; eIdle is zero while eNone is 7, so eNone is not the
 * default.
 */
namespace Almevia
{
    public enum CellAnimations
    {
        eIdle,
        ePressed,
        ePressedLoop,
        eInActive,
        eBounce,
        eChop,
        eChopLoop,
        eNone,
        eHorizontalBoosterAffected,
        eBoosterAffectedCellBlast,
        eEat,
        ePain,
        eGrow,
        eMonsterActive,
        eBlockerSelected,
        eBouncyIdle,
        eEaten,
        eIdleHand,
        ePulse
    }
}
