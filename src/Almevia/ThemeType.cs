namespace Almevia
{
	/// <summary>
	/// Enum for the level theme
	/// </summary>
    public enum ThemeType
    {
        eIndoor,
        eOutdoor
    }
}
