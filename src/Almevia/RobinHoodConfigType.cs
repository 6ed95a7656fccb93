/*
 * Five config types numbered 0 to 4, with eSpecialOffers first.
 */
namespace Almevia
{
    public enum RobinHoodConfigType
    {
        eSpecialOffers,
        eUnlimitedLives,
        eEasyLevels,
        eCustomMaxAttempts,
        eFreeCredit,
    }
}
