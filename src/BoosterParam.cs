/// <summary>
/// Indexes the name, description and strength display parameters of a booster.
/// </summary>
public enum BoosterParam
{
	eName = 0,
	eDescription = 1,
	eStrengthDisplay = 2,
}
