using System.Collections.Generic;

/// <summary>
/// A spin wheel item as the spin wheel configuration gives it (GetIngredientsForSpinWheel with
/// SpinWheelConfig.eSpinWheelItems, keyed by item number): its chance in percent, the spin count
/// that unlocks it (0 for always) and how many of the item a win gives.
/// </summary>
public class SpinObjects
{
	public float mProbability;
	public int mSpinCount;
	public int mItemCount;
}

/// <summary>
/// A spin wheel item as the wheel draws it.
/// </summary>
public class SpinInfo
{
	public int mItemNumber;
	public float mProbability;
	public int mSpinCount;
	public int mItemCount;
}

/// <summary>
/// The spin wheel items of one draw.
/// </summary>
public class SpinList
{
	public List<SpinInfo> mSpinCounts = new List<SpinInfo>();
}

/// <summary>
/// An item number with its chance (0 to 1) of being drawn.
/// </summary>
public class RandomSelection
{
	private int mValue;
	public float probability;

	public RandomSelection(int inValue, float inProbability)
	{
		mValue = inValue;
		probability = inProbability;
	}

	public int GetValue()
	{
		return mValue;
	}
}
