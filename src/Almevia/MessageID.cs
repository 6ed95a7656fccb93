/*
 * Message identifiers fixed explicitly at 20 through 26, so zero, the type's default, matches no
 * member.
 */
namespace Almevia
{
    /// <summary>
    /// Message id.
    /// </summary>
    public enum MessageID
    {
        eFriendRequestedForLife = 20,
        eFriendSendLifeToPlayer = 21,
        eFriendBeatScore = 22,
        eFriendJoinedThroughReferalLink = 23,
        eSpecialOfferPackIsAvailableForPurchase = 24,
        eSpecialEventAvailable = 25,
        eFriendSurpassedLevel=26
    }
}
