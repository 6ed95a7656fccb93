using System;
using System.Collections.Generic;
using UnityEngine;

namespace Almevia
{
	/// <summary>
	/// Waits shared by the coroutines (one instance each, as Unity allows), the cell types that
	/// stay in place when tiles fall, and the callback waiting for the tutorial chef's animation.
	/// </summary>
	public static class RYConstants
	{
		public static readonly WaitForSeconds kZeroSecond = new WaitForSeconds(0f);
		public static readonly WaitForSeconds kPointZeroFiveSeconds = new WaitForSeconds(0.05f);
		public static readonly WaitForSeconds kPointOneSeconds = new WaitForSeconds(0.1f);
		public static readonly WaitForSeconds kPointOneTwoSeconds = new WaitForSeconds(0.12f);
		public static readonly WaitForSeconds kPointTwoSeconds = new WaitForSeconds(0.2f);
		public static readonly WaitForSeconds kPointFourSeconds = new WaitForSeconds(0.4f);
		public static readonly WaitForSeconds kPointFiveSeconds = new WaitForSeconds(0.5f);
		public static readonly WaitForSeconds kPointEightSeconds = new WaitForSeconds(0.8f);
		public static readonly WaitForSeconds kOneSeconds = new WaitForSeconds(1f);
		public static readonly WaitForSeconds kOnePointFiveSeconds = new WaitForSeconds(1.5f);

		public static readonly List<CellTypes> kBlockerCellTypes = new List<CellTypes> {
			CellTypes.eBlocker,
			CellTypes.eBreakableBlocker,
			CellTypes.ePlant,
			CellTypes.ePumkin,
			CellTypes.eCrate,
			CellTypes.eCrabCrate,
			CellTypes.eChocolateMonster,
			CellTypes.eLargeBlockerBottom,
			CellTypes.eJar,
			CellTypes.eJumpingMonster,
			CellTypes.eJelly,
			CellTypes.eHoneyJar
		};

		/// <summary>
		/// Called once, with true, when the tutorial chef's animation ends; set by RYTutorialManager.
		/// </summary>
		public static Action<bool> mTutorialCallbackChef;
	}
}
