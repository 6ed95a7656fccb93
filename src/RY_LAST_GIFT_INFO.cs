/// <summary>
/// The level of the last timed gift box, as RYGiftManager.LAST_GIFT_LEVEL gives it (-1 for none).
/// </summary>
public struct RY_LAST_GIFT_INFO
{
	public int LEVEL;

	public static implicit operator RY_LAST_GIFT_INFO(int inLevel)
	{
		return new RY_LAST_GIFT_INFO { LEVEL = inLevel };
	}
}
