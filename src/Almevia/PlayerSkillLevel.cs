namespace Almevia
{
    /// <summary>
    /// Player skill level enums.
    /// </summary>
    public enum PlayerSkillLevel
    {
        /// <summary>
        /// eOptimalSkilledPlayer is explicitly zero, so it is the default.
        /// </summary>
        eOptimalSkilledPlayer = 0,
        eLowSkilledPlayer,
        eHighSkilledPlayer
    }
}
