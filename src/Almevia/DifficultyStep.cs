/*
 * Eleven steps in three bands: simple 0 to 2, build-up 3 to 5, blocker 6 to 10.
 */
namespace Almevia
{
    /// <summary>
    /// Difficulty steps.
    /// </summary>
    public enum DifficultyStep
    {
        eSimple1,
        eSimple2,
        eSimple3,
        eBuildUp1,
        eBuildUp2,
        eBuildUp3,
        eBlocker1,
        eBlocker2,
        eBlocker3,
        eBlocker4,
        eBlocker5,
    }
}
