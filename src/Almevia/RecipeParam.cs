/*
 * Recipe parameter keys numbered 0 to 12; eGoalRecipeFinishAnimName comes last at 12 rather than
 * beside the other animation names.
 */
namespace Almevia
{
    /// <summary>
    /// Recipe parameters
    /// </summary>
    public enum RecipeParam
    {
        eRecipeType,
        eRecipeName,
        eRecipeID,
        eRecipeIdleAnimName,
        eRecipeDropAnimName,
        eRecipeServedAnimName,
        eRecipeFinishAnimName,
        eRecipeSkinName,
        eRecipeComplexityLevel,
        eRecipeApplianceId,
        eRecipeIdleAnimationCount,
        eRecipeDropAnimationCount,
        eGoalRecipeFinishAnimName
    }
}
