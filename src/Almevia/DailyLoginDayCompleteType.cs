/*
 * Five completion kinds numbered 0 to 4, with Normal as 0.
 */
namespace Almevia
{
    public enum DailyLoginDayCompleteType
    {
        Normal, 
        AutoInApp, 
        InApp,
        AutoWatchAd,
        WatchAd
    }
}
