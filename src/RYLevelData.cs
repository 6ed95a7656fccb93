/// <summary>
/// Timings of the grid's blockers.
/// </summary>
public static class RYLevelData
{
	/// <summary>
	/// Seconds a honey step takes before the grid goes on.
	/// </summary>
	public const float RYBLOCKER_HONEY_MOVE_TIME = 0.5f;
}
