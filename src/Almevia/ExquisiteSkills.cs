namespace Almevia
{
    /// <summary>
    /// Exquisite skills enums.
    /// </summary>
    public enum ExquisiteSkills
    {
        /// <summary>
        /// Exquisite skills start at 30 and run up to 33.
        /// </summary>
        eChocolateSkill = 30,
        eSugarartSkill,
        eSushiSkill,
        eTieredCakeSkill
    }
}
