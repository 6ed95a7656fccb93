namespace Almevia.UserInterface
{
    /// <summary>
    /// Alert status
    /// </summary>
    public enum AlertStatus
    {
        /// <summary>
        /// eOk is zero.
        /// </summary>
        eOk,
        eNo,
        eNuetral
    }
}
