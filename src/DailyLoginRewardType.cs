/// <summary>
/// Lists the reward kinds a daily login can give, numbered 0 to 7.
/// </summary>
public enum DailyLoginRewardType
{
	eGold = 0,
	eStars = 1,
	ePicker = 2,
	eColorBomb = 3,
	eSwaper = 4,
	eHeart = 5,
	eUnlimitedHeart = 6,
	eMagicWand = 7,
}
