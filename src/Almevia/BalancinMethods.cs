/*
 * Selects a BalancinMethods mode, with eDefault as the zero value.
 */
namespace Almevia
{
    public enum BalancinMethods
    {
        eDefault,
        eIngredientBased,
        eNonIngredientBased,
        eMoveBased
    }
}
