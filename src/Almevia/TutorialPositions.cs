/*
 * Tutorial placements with eNone at -1 and the rest from 0 to 9, so an unset field reads as eLeft.
 */
namespace Almevia
{
    /// <summary>
    /// Tutorial positions.
    /// </summary>
    public enum TutorialPositions
    {
        eNone = -1,
        eLeft = 0,
        eRight,
        eBottomLeft,
        eBottomRight,
        eMidLeft,
        eBottomRightMid,
        eBottomLeftMid,
        eMid,
        eMidLeftPlus,
        eBottomRightTeamSelection
    }
}
