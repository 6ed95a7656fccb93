namespace Almevia
{
	/// <summary>
	/// Game balancing moves curve type.
	/// </summary>
    public enum GameBalancingMovesCurve
    {
        /// <summary>
        /// eDefault is zero, so unset values select the default curve.
        /// </summary>
        eDefault = 0,
        eCustom1,
        eCustom2
    }
}
