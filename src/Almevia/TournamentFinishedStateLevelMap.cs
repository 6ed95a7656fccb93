namespace Almevia
{
    /// <summary>
    /// Claim = Tournament finished, no claim = no points, none = tournament idle 
    /// </summary>
    public enum TournamentFinishedStateLevelMap
    {
        /// <summary>
        /// eNone is zero, meaning the tournament is idle.
        /// </summary>
        eNone,
        eClaim,
        eNoClaim
    }
}
