namespace Almevia
{
    /// <summary>
    /// Special chefs purchase at different place.
    /// </summary>
	public enum SpecialChefPurchaseLocation
	{
		eEarlyUnlock,
		eRobinhoodOffer,
		eSubscription
	}

    /// <summary>
    /// Special chefs
    /// </summary>
    public enum SpecialChefs
    {
        /// <summary>
        /// The explicit ids are not in ascending order. Give any new chef an id that is still
        /// unused.
        /// </summary>
        eLily = 203,
        eKhufu = 206,
        eViking = 212,
        eHula = 216,
        eWitch = 222,
        eNinja = 219,
        eSumowrestler = 221,
        eCowBoy = 207,
        eMonk = 223,
        eMagician = 218,
        eTapDancer = 208,
        eRockstar = 220
    }
}
