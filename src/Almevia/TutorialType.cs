/*
 * Tutorial kinds numbered 0 to 21, with eNone explicitly at 0.
 */
namespace Almevia
{
    /// <summary>
    /// Tutorial types.
    /// </summary>
    public enum TutorialType
    {
        eNone = 0,
        eGamePlay,
        eIngredientTutorial,
        eBoostertTutorial,
        eGoalTutorial,
        eBonusTutorial,
        eRecipeTutorial,
        eInvalidIngredientTutorial,
        eNonGamePlay,
        /// <summary>
        /// eBooster75 has value 9; the 75 in its name is not its value.
        /// </summary>
        eBooster75,
        eMovesType,
        eIngredientColorType,
        eGenericGamePlay,
        ePicker,
        eColorBomb,
        eCollectible,
        eBoosterFall,
        eSwapper,
        eSpecialBoosterTutorial,
        eBlockerReminderTutorial,
        eChefEvolvAndUpgradeTutorial,
        eMagicWandTutorial
    }
}
