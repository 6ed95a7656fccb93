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
        eNormal,
        ePickerMode,
        eSwapperMode
    }
}
