namespace Almevia
{
	/// <summary>
	/// Kitchen theme parameters
	/// </summary>
	public enum KitchenThemeParam
	{
		eKitchenThemeId,
		eKitchenThemeType,
		eKitchenThemeWallItems,
		eKitchenThemeWallPattern
	}
}
