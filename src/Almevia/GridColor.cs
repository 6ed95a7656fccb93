/*
 * Eight grid colours: five plain ones numbered 0 to 4, then three themed ones numbered 5 to 7.
 */
namespace Almevia
{
    /// <summary>
    /// Grid Cells Colors
    /// </summary>
    public enum GridColor
    {
        eNormalBlue,
        eNormalYellow,
        eNormalGreen,
        eNormalPurple,
        eNormalRed,
        eGrassLandGreen,
        eDesertLandBrown,
        eHalloweenOrange
    }
}
