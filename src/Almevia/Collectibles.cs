/*
 * Collectible kinds numbered 0 to 11, with eNone at 0 and eInvalid at 11 at either end of the ten
 * named kinds.
 */
namespace Almevia
{
    /// <summary>
    /// Collectibles
    /// </summary>
    public enum Collectibles
    {
        eNone,
        eNapkinBrown,
        eNapkinGreen,
        eNapkinPink,
        eNapkinRed,
        eNapkinYellow,
        eBlueberryJam,
        ePurpleCrisCross,
        eBlueCrisCross1,
        eBlueChecks,
        eBlueCrisCross2,
        eInvalid
    }
}
