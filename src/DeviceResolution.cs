/// <summary>
/// Separates small-resolution devices (0) from high-resolution devices (1).
/// </summary>
public enum DeviceResolution
{
	eSmallResolution = 0,
	eHighResolution = 1,
}
