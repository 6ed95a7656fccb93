namespace Almevia
{
	/// <summary>
	/// Grid style
	/// </summary>
	public enum GridStyle
	{
		eThemeBased,
		eCustom,
		eNormal
	}
}
