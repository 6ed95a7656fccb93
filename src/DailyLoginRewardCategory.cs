/// <summary>
/// Splits daily login rewards into common and giant categories.
/// </summary>
public enum DailyLoginRewardCategory
{
	eCommon = 0,
	eGiant = 1,
}
