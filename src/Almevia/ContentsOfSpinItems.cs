namespace Almevia
{
    /// <summary>
    /// Contents of spin items 
    /// </summary>
    public enum ContentsOfSpinItems
    {
        eProbability,
        eSpinCount,
        eItemCount
    }
}
