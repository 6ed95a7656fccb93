namespace Almevia
{
    /// <summary>
    /// Skill card type enums
    /// </summary>
    public enum SkillCardType
    {
        /// <summary>
        /// Starts at 101, so eExquisiteCard is 103.
        /// </summary>
        eCommonSkillCard = 101,
        eRareSkillCard,
        eExquisiteCard,
    }
}
