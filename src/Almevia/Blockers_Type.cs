namespace Almevia
{
    /// <summary>
    /// Blocker goals whose collection pieces RYPiecesMechanism makes ready before play, by their
    /// goal ids. The chicken egg is IngredientBlockers' egg; the neon, rad and santa hat blockers
    /// are not among this game's blockers, so their ids match no goal.
    /// </summary>
    public enum Blockers_Type
    {
        eObstacleEgg = (int)IngredientBlockers.eChickenEgg,
        eNeon = -1,
        eRad = -2,
        eSantaHat = -3
    }
}
