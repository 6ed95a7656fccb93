/// <summary>
/// Ranks device capability from the weakest class at 0 to high end at 2.
/// </summary>
public enum DeviceCategory
{
	eDeadlyLowEnd = 0,
	eLowEnd = 1,
	eHighEnd = 2,
}
