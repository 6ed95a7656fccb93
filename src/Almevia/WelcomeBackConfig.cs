namespace Almevia
{
	/// <summary>
	/// Welcome back config.
	/// </summary>
	public enum WelcomeBackConfig
	{
		/// <summary>
		/// Values follow declaration order.
		/// </summary>
		eDays,
		eRewrdType,
		eRewardcount
	}
}
