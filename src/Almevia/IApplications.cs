namespace Almevia
{
    public enum ApplianceParam
    {
        eApplianceId,
        eApplianceBaseId,
        eApplianceTopId,
        eApplianceCenterId,
        eApplianceLeftItems,         // Left Item Ids
        eApplianceRightItems,         // Right Item Ids
        eApplianceAllObjects                //Left and right item Ids   
    }

    /// <summary>
    /// Values 0 to 2 differ from ApplianceParam's 4 to 6, so one cannot be cast directly to the
    /// other.
    /// </summary>
    public enum ApplianceItemType
    {
        eLeftItems,
        eRightItems,
        eAllItems
    }
}
