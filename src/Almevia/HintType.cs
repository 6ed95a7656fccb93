namespace Almevia
{
    /// <summary>
    /// Hint status
    /// </summary>
    public enum HintStatus
    {
        eNoHint,
        eLevelSpecific,
        ePooledHints
    }

    /// <summary>
    /// Hint Type
    /// </summary>
    public enum HintType
    {
        eChefHint,
        eImageHint,
        ePlainHint,
        eNone
    }
    
}
