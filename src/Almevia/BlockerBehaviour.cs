/*
 * Whether a blocker acts once per move or on a timer.
 */
namespace Almevia {
    public enum BlockerBehaviour
    {
        eMoveBased,
        eTimeBased
    }
}
