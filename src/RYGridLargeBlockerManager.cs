/*
 * Spawns large multi-cell blockers from a per-cell layout and answers gameplay queries about them.
 * createLargeBlockerLayout scans the cells row by row and hands each non-null detail to
 * createLargeBlockerObject. That method spawns a blocker only the first time a UNIQUE_ID is seen,
 * so a blocker covering several cells is created once, from its first cell found. The blocker is
 * offset by getFinalPosition, scaled up, initialized with the cell size and parented under the
 * current grid. The remaining public methods read the shared mLargeBlockerObjects list for
 * animation state, destruction toggles, id lookup and ingredient-targeted searches.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;

public class RYGridLargeBlockerManager : MonoBehaviour
{
	[SerializeField]
	private GameObject pLargeBlockerPrefab;

	/// <summary>
	/// Null until the first blocker is created. Each rebuild of the layout resets it to null.
	/// </summary>
	private List<RYLargeBlocker> mLargeBlockerObjects;

	private int mTotalRows;
	private int mTotalColumns;

	/// <summary>
	/// Also returns true when no blockers exist.
	/// </summary>
	public bool allLargeBlockerCellsAnimationCompleted()
	{
		bool done = true;
		if (mLargeBlockerObjects != null)
		{
			for (int i = 0;i<mLargeBlockerObjects.Count;i++)
			{
				if (!mLargeBlockerObjects[i].ANIMATION_COMPLETED)
				{
					done = false;
					break;
				}	
			}
		}
		return done;
	}

	/// <summary>
	/// The column step is baseHeight × 1.11098901 and the row step is baseHeight, matching the
	/// other grid managers. Blockers from an earlier layout are dropped from the list but not
	/// destroyed.
	/// </summary>
	public void createLargeBlockerLayout(RYCell[,] cells, RYLargeBlockerDetails[,] cellLayout, int rowCount, int columnCount, float startx, float starty, float baseHeight)
	{
		mTotalRows = rowCount;
		mTotalColumns = columnCount;
		mLargeBlockerObjects = null;
		for (int i = 0;i < rowCount; i++)
		{
			for (int j = 0; j < columnCount; j++)
			{
				if (cellLayout != null)
				{
					RYLargeBlockerDetails deta = cellLayout[i,j];
					if (deta != null)
					{
						Vector3 initialPosition = new Vector3(startx + ((baseHeight + (baseHeight * 0.11098901f))) * j, starty - baseHeight * 1.0f * i);
						createLargeBlockerObject(deta,initialPosition,baseHeight);
					}
				}
			}
		}
	}


	/// <summary>
	/// Most types shift half a width right and half a height down from the anchor cell. A jam jar
	/// stack of size eTwoThree moves a full width right, and one of size eThreeTwo moves a full
	/// height down. Types not listed keep the anchor position.
	/// </summary>
	private Vector3 getFinalPosition(Almevia.IngredientBlockers type,Almevia.LargeBlockerSize blckSize, Vector3 intialPos, float width, float height)
	{
		Vector3 finalPosition = intialPos;
		switch(type)
		{
		case IngredientBlockers.eEssenceBottle:
		{
			finalPosition.y = finalPosition.y - height/2.0f;
			finalPosition.x = finalPosition.x + width/2.0f;
			break;
		}
		case IngredientBlockers.eJamJarStack:
		{
			switch(blckSize)
			{
			case Almevia.LargeBlockerSize.eTwoTwo:
				{
					finalPosition.y = finalPosition.y - height/2.0f;
					finalPosition.x = finalPosition.x + width/2.0f;
					break;
				}
			case Almevia.LargeBlockerSize.eTwoThree:
				{
					finalPosition.y = finalPosition.y - height/2.0f;
					finalPosition.x = finalPosition.x + width;
					break;
				}
			case Almevia.LargeBlockerSize.eThreeTwo:
				{
					finalPosition.y = finalPosition.y - height;
					finalPosition.x = finalPosition.x + width/2.0f;
					break;
				}
			default:
				{
					finalPosition.y = finalPosition.y - height/2.0f;
					finalPosition.x = finalPosition.x + width/2.0f;
					break;
				}
			}
			break;
		}
		case IngredientBlockers.eGroceryBag:
		case IngredientBlockers.eRainbowCake:
		case IngredientBlockers.ePizza:
		{
			finalPosition.y = finalPosition.y - height/2.0f;
			finalPosition.x = finalPosition.x + width/2.0f;
			break;
		}
		case IngredientBlockers.eJamJarQueue:
		{
			finalPosition.y = finalPosition.y - height/2.0f;
			finalPosition.x = finalPosition.x + width/2.0f;
			break;
		}
		case IngredientBlockers.eIcingFlowers:
		{
			finalPosition.y = finalPosition.y - height/2.0f;
			finalPosition.x = finalPosition.x + width/2.0f;
			break;
		}
		}
		
		return finalPosition;
	}

	/// <summary>
	/// Has no effect before a layout has spawned any blockers.
	/// </summary>
	public void  setBlockerDestructionForAllBlockers(bool val)
	{
		if (mLargeBlockerObjects != null)
		{
			for (int i = 0;i<mLargeBlockerObjects.Count;i++)
			{
				mLargeBlockerObjects[i].ENABLE_BLOCKER_DESTRUCTION = val;
			}
		}
	}

	/// <summary>
	/// Returns the first blocker with a matching UNIQUE_ID, or null.
	/// </summary>
	public RYLargeBlocker getLargeBlockerObjectOfID(int id)
	{
		RYLargeBlocker tempBlocker = null;
		if (mLargeBlockerObjects != null)
		{
			for (int i = 0; i< mLargeBlockerObjects.Count; i++)
			{
				if (mLargeBlockerObjects[i].UNIQUE_ID == id)
				{
					tempBlocker = mLargeBlockerObjects[i];
					break;
				}
			}
		}
		return tempBlocker;
	}

	private void createLargeBlockerObject(RYLargeBlockerDetails deta, Vector3 initialPosition, float baseHeight)
	{
        // x is baseHeight × 1.1098901 and y is baseHeight, so for baseHeight 1 the size is (1.11,
        // 1). It is passed to the blocker's initialize.
        Vector2 lcellSize = new Vector2(baseHeight * 1.1098901f, baseHeight);

		bool alreadyCreatedLargeBlockerObjectForThisCell = false;
		if (mLargeBlockerObjects != null)
		{
			for (int i =0;i<mLargeBlockerObjects.Count;i++)
			{
				if (mLargeBlockerObjects[i].UNIQUE_ID == deta.UNIQUE_ID)
				{
					alreadyCreatedLargeBlockerObjectForThisCell = true;
					break;
				}
			}
		}
		
		if (alreadyCreatedLargeBlockerObjectForThisCell)
		{
			return;
		}
		
		IngredientBlockers tempType = deta.ID;
		Vector3 adjustPosition = getFinalPosition(deta.ID,deta.BLOCKER_SIZE,initialPosition,baseHeight * 1.1098901f,baseHeight);
		GameObject largeBlockerCell = GameObject.Instantiate(pLargeBlockerPrefab,adjustPosition ,Quaternion.identity) as GameObject;

		// Multiplies the prefab's existing scale rather than setting an absolute size. For
		// example, a prefab scale of 1 becomes 1.8 when RYUtilities reports an iPhone X, and 2
		// otherwise.
		largeBlockerCell.transform.localScale = (RYUtilities.IsDeviceIPhoneX() ? 1.8f : 2.0f) * largeBlockerCell.transform.localScale;
        largeBlockerCell.GetComponent<RYLargeBlocker>().initialize(deta, lcellSize);
		if (mLargeBlockerObjects == null)
		{
			mLargeBlockerObjects = new List<RYLargeBlocker>();
		}
		mLargeBlockerObjects.Add(largeBlockerCell.GetComponent<RYLargeBlocker>());
		largeBlockerCell.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
	}

	/// <summary>
	/// Returns the manager's own list, or null, so changes made by callers affect the manager.
	/// </summary>
	public List<RYLargeBlocker> CurrentLargeBlockerLayout()
	{
		return mLargeBlockerObjects;
	}

	/// <summary>
	/// Returns the first grocery bag in creation order that targets the ingredient and still has
	/// strength, or null.
	/// </summary>
	public RYLargeBlocker GetGroceryBagOfCollectibleType(Almevia.IngredientsType inType)
	{
		RYLargeBlocker targetBag = null;
		if (mLargeBlockerObjects != null)
		{
			for (int i = 0;i < mLargeBlockerObjects.Count; i++)
			{
				if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eGroceryBag &&
				    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
				    mLargeBlockerObjects[i].STRENGTH > 0)
				{
					targetBag = mLargeBlockerObjects[i];
					break;
				}
			}
		}
		return targetBag;
	}

	/// <summary>
	/// bottlePos stays at Vector3.zero when no jam jar stack matches.
	/// </summary>
	public RYLargeBlocker GetJamJarStackOfCollectibleType(Almevia.IngredientsType inType,out Vector3 bottlePos)
	{
		bottlePos = Vector3.zero;
		RYLargeBlocker targetBag = null;
		if (mLargeBlockerObjects != null)
		{
			for (int i = 0;i < mLargeBlockerObjects.Count; i++)
			{
				if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eJamJarStack &&
				    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
				    mLargeBlockerObjects[i].STRENGTH > 0)
				{
					bottlePos = mLargeBlockerObjects[i].GetIngredientBottlePosition(inType);
					targetBag = mLargeBlockerObjects[i];
					break;
				}
			}
		}
		return targetBag;

	}

	/// <summary>
	/// Same first-match rule as the other searches, limited to jam jar queues. It logs the
	/// targeting check before returning.
	/// </summary>
	public RYLargeBlocker GetJamJarQueueCollectableTypes(Almevia.IngredientsType inType)
	{
		RYLargeBlocker targetBlocker = null;
		if (mLargeBlockerObjects != null )
		{
			for (int i = 0;i < mLargeBlockerObjects.Count; i++)
			{
				if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eJamJarQueue &&
				    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
				    mLargeBlockerObjects[i].STRENGTH > 0)
				{
					RYUtilities.LogText(mLargeBlockerObjects[i].IsTargettedIngredient(inType).ToString());
					targetBlocker = mLargeBlockerObjects[i];
					break;
				}
			}
		}
		return targetBlocker;
	}

}
