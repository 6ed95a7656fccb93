using UnityEngine;

/// <summary>
/// Suspends a coroutine for the given number of milliseconds of game time.
/// </summary>
public class WaitForMilliseconds : CustomYieldInstruction
{
	private float mEndTime;

	public WaitForMilliseconds(int inMilliseconds)
	{
		mEndTime = Time.time + inMilliseconds / 1000f;
	}

	public override bool keepWaiting {
		get { return Time.time < mEndTime; }
	}
}
