namespace FancyScrollView
{
    /// <summary>
    /// One entry of the in-game booster tray: the booster's id (its VirtualPurchaseItems value).
    /// </summary>
    public class CellData
    {
        public int cellID;
    }
}
