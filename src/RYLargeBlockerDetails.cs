using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// A large blocker of a level's layout, as the level data gives it: { "id", "strength", "count",
/// "collectible_type", "ing_order" (ingredient layers, bottom first), "btl_order" and
/// "btl_str_order" (the bottles' ingredients and counts), "sz" }. Every cell the blocker covers
/// refers to the same details; UNIQUE_ID tells one blocker from another.
/// </summary>
public class RYLargeBlockerDetails
{
	private static int sNextUniqueId = 1;

	private readonly IngredientBlockers mId;
	private readonly int mStrength;
	private readonly IngredientsType mCollectibleType;
	private readonly List<IngredientsType> mIngredientOrder;
	private readonly EssenceBottle[] mEssenceBottles;
	private readonly LargeBlockerSize mBlockerSize;
	private readonly int mUniqueId;

	public RYLargeBlockerDetails(IngredientBlockers inId, int inStrength, int inCount, IngredientsType inCollectibleType, List<object> inIngredientOrder, List<object> inBottleOrder, List<object> inBottleStrengthOrder, LargeBlockerSize inBlockerSize)
	{
		mId = inId;
		mStrength = inStrength;
		mCollectibleType = inCollectibleType;
		mBlockerSize = inBlockerSize;
		mUniqueId = sNextUniqueId++;

		if (inIngredientOrder != null)
		{
			mIngredientOrder = new List<IngredientsType>();
			for (int i = 0; i < inIngredientOrder.Count; i++)
			{
				mIngredientOrder.Add((IngredientsType)Convert.ToUInt32(inIngredientOrder[i]));
			}
		}

		// Bottle i holds ingredient btl_order[i], btl_str_order[i] times; a bottle without a count
		// holds none.
		if (inBottleOrder != null)
		{
			mEssenceBottles = new EssenceBottle[inBottleOrder.Count];
			for (int i = 0; i < inBottleOrder.Count; i++)
			{
				mEssenceBottles[i].mIngType = (IngredientsType)Convert.ToUInt32(inBottleOrder[i]);
				mEssenceBottles[i].mCount = inBottleStrengthOrder != null && i < inBottleStrengthOrder.Count ? Convert.ToInt32(inBottleStrengthOrder[i]) : 0;
			}
		}
	}

	public IngredientBlockers ID
	{
		get { return mId; }
	}

	public int STRENGTH
	{
		get { return mStrength; }
	}

	public IngredientsType COLLLECTIBLE_TYPE
	{
		get { return mCollectibleType; }
	}

	/// <summary>
	/// Null when the level gives no layers.
	/// </summary>
	public List<IngredientsType> INGREDIENT_ORDER
	{
		get { return mIngredientOrder; }
	}

	/// <summary>
	/// Null when the level gives no bottles.
	/// </summary>
	public EssenceBottle[] ESSENCE_BOTTLES
	{
		get { return mEssenceBottles; }
	}

	public LargeBlockerSize BLOCKER_SIZE
	{
		get { return mBlockerSize; }
	}

	public int UNIQUE_ID
	{
		get { return mUniqueId; }
	}
}
