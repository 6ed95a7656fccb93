namespace Almevia
{
    /// <summary>
    /// Cell type
    /// </summary>
    public enum IAPCellType
    {
        eNormal,
        eCombo
    }

    /// <summary>
    /// IAP Enums
    /// </summary>
    public enum IAPCreditType
    {
        eChef,
        eIAPitemStar,
        eIAPitemGold,
        ePicker,
        eSwaper,
        eColorBomb,
        eUnlimitedHeart,
        eMagicWand
    }
}
