namespace Almevia
{
	/// <summary>
	/// Enum for checking popup after FTUE.
	/// </summary>
	public enum MandatoryLevel
	{
		/// <summary>
		/// eNone is -1, so the default value 0 means eCustom.
		/// </summary>
		eNone = -1,
		eCustom = 0,
		eForced = 1,
		eNonForced
	}
}
