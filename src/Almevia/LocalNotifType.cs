namespace Almevia
{
    /// <summary>
    /// Local notification types
    /// </summary>
    public enum LocalNotifType
    {
        eNotifRewarded,
        eNotifJournal,
        eNotifAchievemnet
    }
}
