/*
 * Two gift kinds: eNormalGift at 0, which is the default, and eTimedGift at 1.
 */
namespace Almevia
{
    public enum GiftType
    {
        eNormalGift,
        eTimedGift
    }
}
