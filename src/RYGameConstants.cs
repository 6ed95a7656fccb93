/// <summary>
/// Game constants.
/// </summary>
public static class RYGameConstants
{
	/// <summary>
	/// The levels of the chef card tutorials: Bob's on the first team selection with a tutorial,
	/// Leo's on the next.
	/// </summary>
	public enum TUTORIAL_LEVEL
	{
		BOB_CHEF_CARD_TUT = 2,
		LEO_CHEF_CARD_TUT = 3
	}
}
