namespace Almevia
{
	/// <summary>
	/// Gender Type for Facebook
	/// </summary>
	public enum FbGenderType
	{
		/// <summary>
		/// eNone is 0, so an unset gender reads as none.
		/// </summary>
		eNone = 0x00,
		eMale = 0x01,
		eFemale = 0x02
	}

	/// <summary>
	/// Fb share open graph type.
	/// </summary>
	public enum FbShareOpenGraphType
	{
		eNone,
		eAchievement,
		eVictory,
		eGame
	}
}
