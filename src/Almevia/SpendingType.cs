/*
 * Spender tiers from eNonSpender at 0 up to eHeavySpender at 3.
 */
namespace Almevia
{
    public enum SpendingType
    {
        eNonSpender = 0,
        eLowSpender,
        eMediumSpender,
        eHeavySpender
    }
}
