namespace Almevia
{
    /// <summary>
    /// Side blockers.
    /// </summary>
    public enum SideBlockers
    {
        /// <summary>
        /// eWood is zero, so it is the default.
        /// </summary>
        eWood = 0,
        eSnowStick,
        eNone
    }
}
