namespace Almevia
{
    /// <summary>
    /// Recipe goal procedure "GoalSubTypeForGoalRecipe". Simply add new goal type here like
    /// eCupCakes, and call it accordingly in the "GoalSubTypeForGoalRecipe".
    /// </summary>
    public enum GoalSubTypeForGoalRecipes
    {
        /// <summary>
        /// Each value depends on declaration order, so append new goal subtypes.
        /// </summary>
        eIngrdientType,
        eStars,
        eCupCakes,
        eChocolateBox,
        ePumpkins,
        eBlueBerryJam,
        ePizzaSlice,
        eTomatoStrawbery,
        eDonuts,
        ePopcorns,
        eBreadToaster,
        eMussels,
        eIcingFlower,
        eHoney,
	    eBunnyCarrot
    }

    /// <summary>
    /// Types of goals for each objective in each level
    /// </summary>
    public enum GoalType
    {
        /// <summary>
        /// Declaration order sets the values.
        /// </summary>
        eIngredient,
        eRecipe,
        eBlockers,
        eCollectible,
        eHiddenObject
    }
}
