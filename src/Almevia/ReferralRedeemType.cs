namespace Almevia
{
    /// <summary>
    /// Type of referral redeem.
    /// </summary>
    public enum ReferralRedeemType
    {
        /// <summary>
        /// The first value is zero, and the second follows as 1.
        /// </summary>
        eFirstInstallReward = 0,
        eRefferalAcceptReward,
    }
}
