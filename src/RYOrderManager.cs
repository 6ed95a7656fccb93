/// <summary>
/// Sorting orders of game elements drawn over the grid: the chefs beside it (with their
/// platforms) and the cell a forced tutorial points at, which sits with the tutorial's allowed
/// cells above the tutorial's dark overlay.
/// </summary>
public static class RYOrderManager
{
    public enum GameElements
    {
        CHEF = 15,
        FORCE_TUTORIAL_CELL = 19
    }
}
