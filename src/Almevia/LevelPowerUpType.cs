namespace Almevia
{
    /// <summary>
    /// What a cell's booster bits (CELL_BOOSTER) may hold besides the IngredientBoosters: a cell
    /// with eInteractableObsticle holds an interactable obstacle (a wooden box or a statue), which the
    /// fungus does not spread to. Its bit stays clear of every booster's.
    /// </summary>
    public enum LevelPowerUpType
    {
        eNone = 0,
        eInteractableObsticle = 1 << 30
    }
}
