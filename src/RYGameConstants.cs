/// <summary>
/// Game constants.
/// </summary>
public static class RYGameConstants
{
	/// <summary>
	/// The levels of the chef card tutorials. No card tutorial ships, so neither has a level (0):
	/// ChefTutorialCheck counts each done once the won levels (LevelProgress.Count) pass it, from
	/// the first won level, and no longer resets an upgrade bought with its stars.
	/// </summary>
	public enum TUTORIAL_LEVEL
	{
		BOB_CHEF_CARD_TUT = 0,
		LEO_CHEF_CARD_TUT = 0
	}
}
