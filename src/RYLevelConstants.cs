/// <summary>
/// Values of a level's layout: STICK_NONE marks a place in the stick layouts with no stick.
/// </summary>
public static class RYLevelConstants
{
	public const int STICK_NONE = -1;
}
