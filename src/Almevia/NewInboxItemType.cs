/*
 * Inbox item kinds numbered 0 to 8, with ePicker first and ePickerLast at 8.
 */
namespace Almevia
{
    public enum NewInboxItemType
    {
        ePicker,
        eColorBomb,
        eSwaper,
        eHearts,
        eUnlimitedHeart,
        eGold,
        eStars,
        eMagicWand,
        ePickerLast
    }
}
