namespace Almevia
{
    /// <summary>
    /// Simple alert types that shows up in the alert.
    /// </summary>
    public enum SimpleAlertTypes
    {
        /// <summary>
        /// eNone is -1, so eVersionUpgrade is the zero default.
        /// </summary>
        eNone = -1,
        eVersionUpgrade,
        eCreditFreeOffer,
        eWelcomeBack,
        eNoNetwork,
        eAndroidQuit,
        eCommonSuccess,
        eCommonFailure,
        eCommonSlideInPanel,
        eCommonIAPSuccessDialogue,
        eGameSyncDialogue,
        eLowMemoryWarning,
        eInfoScreen,
        eSubLoginScreen
    }
}
