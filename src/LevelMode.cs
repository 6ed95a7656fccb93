/// <summary>
/// A level's mode (RYGamePlayer.CurrentLevelMode). In an ingredient-drop level a glaze of the drop
/// ingredient caught in a match of several glazes clears at once (RYCell).
/// </summary>
public enum LevelMode
{
    Mode_Normal,
    Mode_Ingredients_Drop
}

/// <summary>
/// The counter of a puzzle-pack mission that a chopped collect cell adds to (RYCell).
/// </summary>
public enum PuzzelScoreType
{
    eSkyCounter
}
