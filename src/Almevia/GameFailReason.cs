namespace Almevia
{
    /// <summary>
    /// Reason why the game has failed
    /// </summary>
    public enum GameFailReason
    {
        /// <summary>
        /// eNone is zero, so it means no failure.
        /// </summary>
        eNone,
        eHitPoints,
        eIngredientGoalFail,
        eNearMissGoal,
    }
}
