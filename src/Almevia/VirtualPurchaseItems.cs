namespace Almevia
{
    /// <summary>
    /// Keep it consecutive as the items are stored in play player pref in this order
    /// if we change it, data will be mixed
    /// </summary>
    public enum VirtualPurchaseItems
    {
        /// <summary>
        /// The members from 11 through eMagicWand must stay consecutive. eNone counts them: it is
        /// 18, one past eMagicWand at 17.
        /// </summary>
        eOneHeart = 11,
        e5Moves,
        eIncreaseCapacity,

        //Because of keeping backward compatibility on play player pref added here..
        eSmasher,
        eColorBomb,
        eSwapper,
        eMagicWand,

        //It should be after magic wand as itemss goes for item count in the playplayerpref
        eNone
    }
}
