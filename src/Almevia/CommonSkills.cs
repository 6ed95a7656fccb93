namespace Almevia
{
    /// <summary>
    /// Common skills enum
    /// </summary>
    public enum CommonSkills
    {
        /// <summary>
        /// Common skills start at 10 so they do not share values with the rare (20) and exquisite
        /// (30) skill ranges.
        /// </summary>
        eJuiceSkill = 10,
        eKnifeSkill,
        eSauceSkill,
        eSoupSkill
    }
}
