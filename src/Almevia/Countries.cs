/*
 * Country codes run explicitly from 81 to 87, so the default zero matches no member; currency
 * codes run from 21 to 24.
 */
namespace Almevia
{
    /// <summary>
    /// Countries
    /// </summary>
    public enum Countries
    {
        eUSA = 81,
        eUK = 82,
        eJapan = 83,
        eChina = 84,
        eKorea = 85,
        eGermany = 86,
        eNone = 87
    }

    /// <summary>
    /// Types of Currency
    /// </summary>
    public enum CurrencyType
    {
        eStars = 21,
        eGoldBars = 22,
        eStrarterPack = 23,
	    eSubscription = 24
    }
}
