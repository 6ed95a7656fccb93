namespace Almevia
{
    /// <summary>
    /// The chef card tutorials' achievements, by the ids their progress is saved under
    /// (RYUserConfigManager.SetTutorialProgress): the ids below 30, which AchievementId leaves free.
    /// Bob's card tutorial holds the first nine, Leo's the rest.
    /// </summary>
    public enum AchievementTypes
    {
        eFourStarInMinTime = 1,
        eFourStarWithMaxLife,
        eLevelMapAchiev8,
        eTwoStarWithNoFlame,
        eLevelMapAchiev5,
        eLevelMapAchiev6,
        eLevelMapAchiev7,
        eFiveStarWithInMinTime,
        eFiveStarWithMaxLifeLeft,
        eLevelMapAchiev10,
        eLevelMapAchiev11,
        eLevelMapAchiev12,
        eOneStarWithIngredientLit,
        eFiveStarLevelsFinishAt6thLife,
        eFiveStarLevel950s,
        eFiveStarLevel750s,
        eFourStarWithFalloutSection
    }
}
