/// <summary>
/// Names the subscription events, numbered 0 to 4, for analytics reporting.
/// </summary>
public enum Analytics_Subscription
{
	ePackPurchased = 0,
	eFreeTrialStarted = 1,
	eFreeTrialExpired = 2,
	ePackRenewd = 3,
	ePackExpired = 4
}
