namespace Almevia
{
    /// <summary>
    /// Movable counter blocker directions at launch.
    /// </summary>
    public enum MovableCounterBlockerDirections
    {
        /// <summary>
        /// eLeft is zero, so it is the default.
        /// </summary>
        eLeft = 0,
        eRight,
        eTop,
        eBottom
    }
}
