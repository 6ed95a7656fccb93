namespace Almevia
{
    /// <summary>
    /// Playercategory types.
    /// </summary>
    public enum PlayerCategoryType
    {
        eCasualPlayer,
        eHardcorePlayer,
        eBeggingAccumulator
    }
}
