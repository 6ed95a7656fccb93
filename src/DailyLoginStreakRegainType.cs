/// <summary>
/// Lists the ways a lost login streak can be regained, if any.
/// </summary>
public enum DailyLoginStreakRegainType
{
	eNone = 0,
	eWatchAd = 1,
	ePerformIAP = 2,
}
