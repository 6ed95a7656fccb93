namespace Almevia
{
    /// <summary>
    /// All the large blocker special size
    /// </summary>
    public enum LargeBlockerSize
    {
        /// <summary>
        /// Starts at 1, so a zero value matches no size.
        /// </summary>
        eTwoTwo = 1,
        eTwoThree,
        eThreeTwo,
    }
}
