/*
 * Animation states a blocker plays: idle, drop, spawn and destroy.
 */
namespace Almevia
{
    public enum BlockerAnimations
    {
        eIdle,
        eDrop,
        eSpawn,
        eDestroy
    }
}
