/*
 * Animation states start at 1, from idle up to served at 4, so zero names none.
 */
namespace Almevia
{
    public enum RecipeAnimationStatus
    {
        eRecipeIdle = 1,
        eRecipeDrop,
        eRecipeFinish,
        eRecipeServed
    }
}
