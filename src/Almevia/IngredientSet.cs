namespace Almevia
{
    /// <summary>
    /// Ingredient Set
    /// Is the sub type of the ingredient type.
    /// </summary>
    public enum IngredientSet
    {
        /// <summary>
        /// eVegetable is zero, so it is the default.
        /// </summary>
        eVegetable = 0,
        eFruits,
        eMeat
    }
}
