/*
 * Five churn levels numbered 0 to 4, from eNonChurning up to eChurned.
 */
namespace Almevia
{
    public enum ChurnType
    {
        eNonChurning,
        eLowChurning,
        eModerateChurning,
        eHighChurning,
        eChurned
    }
}
