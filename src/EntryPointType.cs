/// <summary>
/// Game-play-through actions that the game records by number (RYUserConfigManager.AddGamePlayThrough)
/// and that are named in code; the others are written as their numbers.
/// </summary>
public enum EntryPointType
{
	eNotEnoughEnergy = 3
}
