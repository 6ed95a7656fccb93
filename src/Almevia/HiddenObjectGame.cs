namespace Almevia
{
	/// <summary>
	/// Hidden Object Types
	/// </summary>
	public enum HiddenObjectTypes
	{
		/// <summary>
		/// The values pair up in mirror order: eOneTwo is 2 and eTwoOne is 1. Each name keeps its
		/// own fixed value, so do not reorder.
		/// </summary>
		eNone = 0x00,
		eOneTwo = 0x02,
		eTwoOne = 0x01,
		eTwoThree = 0x04,
		eThreeTwo = 0x03,
		eThreeFour = 0x06,
		eFourThree = 0x05,
		eFourFive = 0x08,
		eFiveFour = 0x07
	}

	/// <summary>
	/// Hidden Object Variations
	/// </summary>
	public enum HiddenObjectVariations
	{
		eCandy = 1,
		eMarshamallow = 2
	}
}
