/*
 * Upgrade kinds: eGeneral at 0, eForced at 1 and eNone last at 2, so an unset field reads as
 * eGeneral.
 */
namespace Almevia
{
    public enum VersionUpgradeType
    {
        eGeneral,
        eForced,
        eNone
    }
}
