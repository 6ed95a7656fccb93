namespace Almevia
{
    /// <summary>
    /// Types of boosters
    /// Ingredients that can be applied 
    /// onto the board. Also, there is a 
    /// property that is attached to each
    /// cell in the board which determines
    /// what booster each cell has.
    /// </summary>
    public enum IngredientBoosters
    {
        /// <summary>
        /// Each member is a distinct power of two, so the values can be OR-combined into one int.
        /// Keep any new member at the next unused bit.
        /// </summary>
        eNone = 0,
        eHorizontalBooster = 1,
        eVerticalBooster = 2,
        eConverterBooster = 4,
        e3MovesBooster = 8,
        eBomberBooster = 16,
        eCrossBlaster = 32,
        eMultipleIngredientConverter = 64,
        ePestBuster = 128,
        eExtraMatchBooster = 256,
        eIngredientRotator = 512,
        eDiagonalBooster = 1024,
        eMagicalHatBooster = 2048,
        eElfBooster = 4096,
        eBomb = 8192,
        eConverter = 16384,
        eCrossBooster = 32768,
        eMashRoomBoosterZeroMoveBooster = 65536,
        eMushRoom = 131072,
        ePoppers = 262144,
        eRocket = 524288,
        eScroller = 1048576
    }
}
