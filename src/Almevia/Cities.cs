/*
 * Five place identifiers numbered 0 to 4 in declaration order.
 */
namespace Almevia
{
    /// <summary>
    /// Cities
    /// </summary>
    public enum Cities
    {
        eFrance,
        eEgypt,
        eEurope,
        eBarcelona,
        eMaxico
    }
}
