namespace Almevia
{
    /// <summary>
    /// Notification gifts
    /// </summary>
    public enum NotificationGift
    {
        ePicker,
        eSwapper,
        eColorBlast,
        eGold,
        eLives,
    }
}
