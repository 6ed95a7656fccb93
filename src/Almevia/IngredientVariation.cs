namespace Almevia
{
    /// <summary>
    /// Ingredient variation
    /// </summary>
    public enum IngredientVariation
    {
        /// <summary>
        /// eDefault is zero.
        /// </summary>
        eDefault = 0,
        ePoision
    }
}
