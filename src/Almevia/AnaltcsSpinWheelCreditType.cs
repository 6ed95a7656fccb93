/*
 * Kind of spin wheel credit, with eNone as the zero default.
 */
namespace Almevia
{
    public enum AnaltcsSpinWheelCreditType
    {
        eNone,
        eJackPot,
        eGiftBox

    }
}
