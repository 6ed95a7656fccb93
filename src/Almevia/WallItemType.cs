namespace Almevia
{
	/// <summary>
	/// Type of the wall item.
	/// </summary>
	public enum WallItemType
	{
		eLowerItem,
		eUpperItem
	}
}
