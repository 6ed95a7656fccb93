/*
 * Conditions numbered implicitly 0 to 14, with eNone at 0; counts in the names, such as 3 napkins,
 * are not values the enum carries.
 */
namespace Almevia
{
    /// <summary>
    /// Encouraging messages id
    /// </summary>
    public enum EncouragingCondition
    {
        eNone,
        eMultipleStars,
        eMoreThan3Napkins,
        eRemoveMoreThan3Blockers,
        eMoreThan1Yummies,
        eMoreThan1ChefBoosters,
        eMultipleGoalsInOneMove,
        eMoreThan5Napkin,
        eMoreThan1Dish,
        eMoreThan1Crab,
        eMoreThan1HiddenObject,
        eMoreThan1Chicken,
        eBoosterMoreThan1Chick,
        eMoreThan1BlockerWithBooster,
        eConsecutive2Collection

        
    }
}
