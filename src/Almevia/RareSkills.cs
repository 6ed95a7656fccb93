/*
 * Rare skills numbered explicitly from 20, eBakingSkill at 20 through ePizzaSkill at 23.
 */
namespace Almevia
{
    //Rare skills enums.
    public enum RareSkills
    {
        eBakingSkill=20,
        eBreadSkill,
        eDumplingSkill,
        ePizzaSkill
    }
}
