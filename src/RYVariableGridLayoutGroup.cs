namespace UnityEngine.UI
{
    /// <summary>
    /// The game's grid layout group whose rows and columns take the size of their largest cell.
    /// Layout is not computed headless, so it keeps only its enabled state.
    /// </summary>
    public class RYVariableGridLayoutGroup : LayoutGroup
    {
    }
}
