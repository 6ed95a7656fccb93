namespace Almevia
{
    public enum AppleWatchRewardType
    {
        ePicker, // This is must for generating the sprites indexing. Do not remove it. Add new reward after this.
        eColorBomb,
        eSwaper,
        eHeart,
        eUnlimitedHeart,
        eGold,
        eStars,
        eMagicWand,
        /// <summary>
        /// Value 8, and the seven rewards lie between the two pickers.
        /// </summary>
        ePickerLast
    }
}
