namespace Almevia
{
    /// <summary>
    /// Spin wheel rewards.
    /// </summary>
    public enum SpinRewards
    {
        /// <summary>
        /// The values are out of order: eJackpot is 83 and eLifeIndicator is 84. eStar at 85 is
        /// what starts the implicit run, so ePicker is 86.
        /// </summary>
        eUnlimitedLivesTime = 81,
        eGold = 82,
        eLifeIndicator = 84,
        eJackpot = 83,
        eStar = 85,
        ePicker,
        eSwapper,
        eColorBlaster,
        eGiftBoxCombo,
        eMagicBowl,
        eBoosterPile,
	    eCommonGold
    }

    /// <summary>
    /// Spin wheel button state.
    /// </summary>
    public enum SpinWheelButtonState
    {
        eStart,
        eStop
    }

	/// <summary>
	/// Spin wheel config.
	/// </summary>
	public enum SpinWheelConfig
	{
		/// <summary>
		/// Members after eFreeTrails take implicit values from zero. Reordering them changes every
		/// value.
		/// </summary>
		eFreeTrails,
		eSpinWheelItems,
		eExtraSpinRate,
		eSpinWheelItemNumber,
		eSpinWheelJackpot,
		eSpinWheelComboItems,
		eFreeSpinAvailable,
		eUnlimitedLifeTime,
		eSpinButtonRequired,
		eSpinWheelTime,
		eTimeDurationBetweenAds,
		eNoOfAdsPerDay,
		eNoOfAdsPerDayForNonPayer,
		eEachGoldIncrementAfterEachSpin,
	}

    /// <summary>
    /// Spin Wheel Funnel Tap
    /// </summary>
    public enum SpinWheelFunnelTap
    {
        eStartTap,
        eStopTap,
        eClaimTap,
    }

    /// <summary>
    /// Sping Wheel Funnel Type
    /// </summary>
    public enum SpinWheelFunnelType
    {
        eFreeSpin,
        eSubFreeSpin,
        eAdsSpin,
        eGoldSpin,
        eNone
    }
}
