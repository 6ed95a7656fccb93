/*
 * Player factors numbered implicitly 0 to 15, with eNone at 0; spending, skill, engagement and
 * churn labels are interleaved rather than grouped.
 */
namespace Almevia
{
    /// <summary>
    /// D d a factors.
    /// </summary>
    public enum DDAFactors
    {
        eNone,
        eNonBoosterAccumulator,
        eNonChurning,
        eNonSpender,
        eLowSpender,
        eLessAddicted,
        eLowSkilled,
        eFairlyAddicted,
        eOptimalSkilled,
        eMediumSpender,
        eBoosterAccumulator,
        eHighSkilled,
        eHeavilyAddicted,
        eHeavySpender,
        eChurning,
        eInAppPurchase,
    }
}
