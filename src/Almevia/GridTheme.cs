namespace Almevia
{
    /// <summary>
    /// Side blocker skins
    /// </summary>
    public enum SideBlockerSkin
    {
        /// <summary>
        /// eNo is zero, so no skin is the default.
        /// </summary>
        eNo,
        eGrass,
        eNormal,
        eDesert,
        eCandy
    }

    /// <summary>
    /// Grid Cell Theme
    /// </summary>
    public enum GridTheme
    {
        eGrass,
        eNormal,
        eDesert
    }
}
