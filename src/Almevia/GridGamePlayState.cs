namespace Almevia
{
    /// <summary>
    /// Grid game play state.
    /// </summary>
    public enum GridGamePlayState
    {
        /// <summary>
        /// ePlay is zero, so it is the default state.
        /// </summary>
        ePlay,
        ePause,
        eSwapperSelected,
        eReplacerSelected,
        ePopperSelected,
        eAntiBlockerSelected,
        eShuffleSelected,
        eColorBombSelected,
        eRowColumnBlasterSelected,
        eMagicWandSelected,
        eGameOverLost,
        eGameOverWon,
        eLevelCloseClicked,
        ePickerMode,
        eSwapperMode,
        /// <summary>
        /// The play state under the name the idle hint and table-cloth timers wait for.
        /// </summary>
        eNormal = ePlay
    }
}
