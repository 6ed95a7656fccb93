namespace Almevia
{
    /// <summary>
    /// Reward types e.g stars, gold bars, lives
    /// </summary>
    public enum RewardTypes
    {
        /// <summary>
        /// eNone is 20, not 0, so a default int of 0 is not a valid member.
        /// </summary>
        eNone = 20,
        eStars,
        eGoldBars,
        eLives,
        eFreeOfferCombo
    }
}
