namespace Almevia
{
    /// <summary>
    /// Tournament states
    /// </summary>
    public enum TournamentState
    {
        /// <summary>
        /// eNone is the zero default.
        /// </summary>
        eNone,
        eFinished,
        eIdle,
        eParticipated
    }
}
