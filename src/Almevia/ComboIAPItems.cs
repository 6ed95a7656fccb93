namespace Almevia
{
    /// <summary>
    /// Comnbo items enums
    /// </summary>
    public enum ComboIAPItems
    {
        /// <summary>
        /// Values start at 1, so 0 is not a named member.
        /// </summary>
        eColorBomb = 1,
        ePicker = 2,
        eSwapper = 3,
        eUnlimitedLives = 4,
        eMagicBowl = 5,
    }
}
