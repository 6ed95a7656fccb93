namespace Almevia
{
    /// <summary>
    /// Buy in :
    /// 0 – Extra Moves
    /// 1 – Out of Lives
    /// 2 – Skip a Level
    /// 3 – Extra Spin
    /// </summary>
    public enum GoldSinkLocation
    {
        /// <summary>
        /// The explicit values 0 to 3 match the buy-in list in the summary above.
        /// </summary>
        eExtraMoves = 0,
        eOutOfLives = 1,
        eSkipALevel = 2 ,
        eExtraSpin = 3
    }
}
