/*
 * Builds the ice covers that sit over grid cells, places hidden objects underneath them, and
 * reports which hidden objects have been fully uncovered. createHiddenObjectIceCoverLayout must
 * run first. It resets the shared state, then fills mIceCoverLayout with one cover per valid cell,
 * and calls createHiddenObject for cells whose detail carries a real hidden-object type.
 * clearedIceAt marks a single cover as collected and starts its removal animation.
 * getHiddenObjectToCollect then compares the collected and uncollected covers by COUNT_ID to find
 * hidden objects that no cover hides any more. Every spawned object is parented under the scene's
 * current grid.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;

public class RYGridHiddenObjectManager : MonoBehaviour
{
	[SerializeField]
	private GameObject pIcePrefab;
	[SerializeField]
	private GameObject pHiddenObjectPrefab;

	/// <summary>
	/// Indexed [row, column]. A null entry means the cell has no ice: the cell is invalid, or no
	/// hidden-object goal was active when the layout was built.
	/// </summary>
	private RYIceCover[,] mIceCoverLayout;
	/// <summary>
	/// Stays null until the first hidden object is spawned. Each entry is unique by COUNT_ID.
	/// </summary>
	private List<RYHiddenObject> mHiddenObjects;

	private int mTotalRows;
	private int mTotalColumns;

	/// <summary>
	/// Several cells can share one detail COUNT. The scan runs row by row, so only the first of
	/// those cells (topmost row, then leftmost) spawns the object, and its position becomes the
	/// anchor that getFinalPosition offsets from.
	/// </summary>
	private void createHiddenObject(RYHiddenObjectDetail deta, Vector3 initialPosition, float baseHeight)
	{
		bool alreadyCreatedHiddenOBjectForThisCell = false;
		if (mHiddenObjects != null)
		{
			for (int i =0;i<mHiddenObjects.Count;i++)
			{
				if (mHiddenObjects[i].COUNT_ID == deta.COUNT)
				{
					alreadyCreatedHiddenOBjectForThisCell = true;
					break;
				}
			}
		}

		if (alreadyCreatedHiddenOBjectForThisCell)
		{
			return;
		}

		HiddenObjectTypes tempType = deta.ID;
		Vector3 adjustPosition = getFinalPosition(deta.ID,initialPosition,baseHeight * 1.1098901f,baseHeight);
		// The prefab is created with the ice prefab's rotation, but two lines below, localRotation
		// replaces it with the type's own angle.
		GameObject hiddenObjCell= GameObject.Instantiate(pHiddenObjectPrefab,adjustPosition ,pIcePrefab.transform.rotation) as GameObject;
		hiddenObjCell.transform.localScale = getLocalScale(tempType,baseHeight);
		hiddenObjCell.transform.localRotation = Quaternion.Euler(getLocalRotation(tempType));

		hiddenObjCell.GetComponent<RYHiddenObject>().initialize(deta);
		if (mHiddenObjects == null)
		{
			mHiddenObjects = new List<RYHiddenObject>();
		}
		mHiddenObjects.Add(hiddenObjCell.GetComponent<RYHiddenObject>());
		// SetParent keeps world position by default, so the adjusted position and scale set above
		// stay in place.
		hiddenObjCell.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
	}

	/// <summary>
	/// Starts from a base of 0.2 × baseHeight × 1.1098901 on x and y, then divides y by 1.5, and
	/// stretches that base per type. For baseHeight 1, the base is x ≈ 0.222 and y ≈ 0.148. For
	/// eTwoThree, y becomes ≈ 0.385 and x becomes ≈ 0.444. Types not listed, eNone included, keep
	/// the base size. z is always 1.
	/// </summary>
	private Vector3 getLocalScale(HiddenObjectTypes type, float baseHeight)
	{
		Vector3 localScale = Vector3.one;
		localScale = new Vector3(baseHeight * 1.1098901f/1.0f,baseHeight * 1.1098901f/1.0f,1.0f);
		localScale = 0.2f * localScale;
		localScale.y = localScale.y/1.5f;
		switch(type)
		{
			case HiddenObjectTypes.eOneTwo:
			{
				localScale.y = 1.5f * localScale.y;
				break;
			}
			case HiddenObjectTypes.eTwoOne:
			{
				localScale.y = 2.0f * localScale.y; 
				break;
			}
			case HiddenObjectTypes.eTwoThree:
			{
				localScale.y = 2.6f * localScale.y;
				localScale.x = 2.0f * localScale.x; 
				break;
			}
			case HiddenObjectTypes.eThreeTwo:
			{
				localScale.y = 2.8f * localScale.y; 
				localScale.x = 2.0f * localScale.x; 
				break;
			}
			case HiddenObjectTypes.eFourThree:
			{
				localScale.y = 4.0f * localScale.y;
				localScale.x = 3.0f * localScale.x; 
				break;
			}
			case HiddenObjectTypes.eThreeFour:
			{
				localScale.y = 3.5f * localScale.y ; 
				localScale.x = 3.0f * localScale.x ; 
				break;
			}
			case HiddenObjectTypes.eFiveFour:
			{
				localScale.y = 5.0f * localScale.y;
				localScale.x = 4.0f * localScale.x; 
				break;
			}
			case HiddenObjectTypes.eFourFive:
			{
				localScale.y = 4.5f  * localScale.y;
				localScale.x = 4.0f * localScale.x; 
				break;
			}
		}
		return localScale;
	}

	/// <summary>
	/// Only z is ever set. eTwoOne, eThreeTwo, eFourThree and eFiveFour turn 90 degrees. Every
	/// other type stays at zero.
	/// </summary>
	private Vector3 getLocalRotation(Almevia.HiddenObjectTypes type)
	{
		Vector3 localRotation = Vector3.zero;
		switch(type)
		{
		case HiddenObjectTypes.eOneTwo:
			{
				break;
			}
		case HiddenObjectTypes.eTwoOne:
			{
				localRotation.z = 90.0f;
				break;
			}
		case HiddenObjectTypes.eTwoThree:
			{
				break;
			}
		case HiddenObjectTypes.eThreeTwo:
			{
				localRotation.z = 90.0f;
				break;
			}
		case HiddenObjectTypes.eThreeFour:
			{
				localRotation.z = 0.0f;
				break;
			}
		case HiddenObjectTypes.eFourThree:
			{
				localRotation.z = 90.0f;
				break;
			}
		case HiddenObjectTypes.eFiveFour:
			{
				localRotation.z = 90.0f;
				break;
			}
		case HiddenObjectTypes.eFourFive:
			{
				localRotation.z = 0.0f;
				break;
			}

		}
		return localRotation;
	}

	/// <summary>
	/// Moves the anchor cell's position right by multiples of width and down by multiples of
	/// height, depending on the type; types not listed are returned unchanged. For example, with
	/// width 1.11 and height 1, eFourThree moves 1.665 right and 1 down.
	/// </summary>
	private Vector3 getFinalPosition(HiddenObjectTypes type, Vector3 intialPos, float width, float height)
	{
		Vector3 localRotation = intialPos;
		switch(type)
		{
		case HiddenObjectTypes.eOneTwo:
			{
				localRotation.y = localRotation.y - height/2.0f;
				break;
			}
		case HiddenObjectTypes.eTwoOne:
			{
				localRotation.x = localRotation.x + width/2.0f;
				break;
			}
		case HiddenObjectTypes.eTwoThree:
			{
				localRotation.x = localRotation.x + width/2.0f;
				localRotation.y = localRotation.y - height;
				break;
			}
		case HiddenObjectTypes.eThreeTwo:
			{
				localRotation.x = localRotation.x + width;
				localRotation.y = localRotation.y - height/2.0f;
				break;
			}
		case HiddenObjectTypes.eFourThree:
			{
				localRotation.x = localRotation.x + (width * 1.5f);
				localRotation.y = localRotation.y - height;
				break;
			}
		case HiddenObjectTypes.eThreeFour:
			{
				localRotation.x = localRotation.x + width;
				localRotation.y = localRotation.y - (height * 1.5f);
				break;
			}
		case HiddenObjectTypes.eFiveFour:
			{
				localRotation.x = localRotation.x + (width * 2.0f);
				localRotation.y = localRotation.y - (height * 1.5f);
				break;
			}
		case HiddenObjectTypes.eFourFive:
			{
				localRotation.x = localRotation.x + (width * 1.5f);
				localRotation.y = localRotation.y - (height * 2.0f);
				break;
			}
			
		}
		return localRotation;
	}


	/// <summary>
	/// cells and cellLayout, when used, must be at least rowCount × columnCount. Each call discards
	/// the previous hidden-object list and cover array without destroying the old GameObjects.
	/// </summary>
	public void createHiddenObjectIceCoverLayout(RYCell[,] cells,RYHiddenObjectDetail[,] cellLayout, int rowCount, int columnCount, float startx, float starty, float baseHeight)
	{
		mTotalRows = rowCount;
		mTotalColumns = columnCount;
		mHiddenObjects = null;
        mIceCoverLayout = new RYIceCover[rowCount, columnCount];
		bool hiddenObjectCollectionGoalPresent = false;
		// Hidden objects and ice exist only when the player's goals include eHiddenObject.
		// Otherwise cellLayout is nulled, and every cover entry ends up null.
		for (int i = 0;i<RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
		{
			GoalDetail detail = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
			if (detail.GOAL_TYPE == Almevia.GoalType.eHiddenObject)
			{
				hiddenObjectCollectionGoalPresent = true;
				break;
			}
		}
		if (!hiddenObjectCollectionGoalPresent)
		{
			cellLayout = null;
		}

        for (int i = 0; i < rowCount; i++)
        {
            for (int j = 0; j < columnCount; j++)
            {
                if (cellLayout != null)
                {
					RYHiddenObjectDetail deta = cellLayout[i, j];
                    if (deta != null)
                    {
						if (deta.ID != Almevia.HiddenObjectTypes.eNone)
						{
	                        // The column step is baseHeight × 1.11098901 and the row step is
	                        // baseHeight. For baseHeight 1 at row 2, column 3, the position is
	                        // (startx + 3.333, starty − 2).
	                        Vector3 initialPosition = new Vector3(startx + (baseHeight + (baseHeight * 0.11098901f)) * j, starty - baseHeight * 1.0f * i);
	                        createHiddenObject(deta, initialPosition, baseHeight);

							GameObject icecell = GameObject.Instantiate(pIcePrefab, initialPosition, pIcePrefab.transform.rotation) as GameObject;
							icecell.transform.localScale = new Vector3(baseHeight * 1.1098901f/1.5f, baseHeight * 1.1098901f/1.5f, 1.0f);
							HiddenObjectTypes tempType = deta.ID;
							mIceCoverLayout[i, j] = icecell.GetComponent<RYIceCover>();
							mIceCoverLayout[i, j].initialize(deta);
							icecell.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
						}
						else
						{
							// A detail of type eNone is treated like a missing detail: a valid
							// cell gets a plain cover with id −1, and an invalid cell gets no
							// cover.
							if (cells[i, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
							{
								Vector3 initialPosition = new Vector3(startx + (baseHeight + (baseHeight * 0.11098901f)) * j, starty - baseHeight * 1.0f * i);
								GameObject icecell = GameObject.Instantiate(pIcePrefab, initialPosition, pIcePrefab.transform.rotation) as GameObject;
								icecell.transform.localScale = new Vector3(baseHeight * 1.1098901f/1.5f, baseHeight * 1.1098901f/1.5f, 1.0f);
								mIceCoverLayout[i, j] = icecell.GetComponent<RYIceCover>();
								mIceCoverLayout[i, j].initialize(new RYHiddenObjectDetail(Almevia.HiddenObjectTypes.eNone, -1));
								icecell.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
							}
							else
							{
								mIceCoverLayout[i, j] = null;
							}
						}
                    }
					else
					{
						if (cells[i, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
						{
							Vector3 initialPosition = new Vector3(startx + (baseHeight + (baseHeight * 0.11098901f)) * j, starty - baseHeight * 1.0f * i);
							GameObject icecell = GameObject.Instantiate(pIcePrefab, initialPosition, pIcePrefab.transform.rotation) as GameObject;
							icecell.transform.localScale = new Vector3(baseHeight * 1.1098901f/1.5f, baseHeight * 1.1098901f/1.5f, 1.0f);
							mIceCoverLayout[i, j] = icecell.GetComponent<RYIceCover>();
							mIceCoverLayout[i, j].initialize(new RYHiddenObjectDetail(Almevia.HiddenObjectTypes.eNone, -1));
							icecell.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
						}
						else
						{
							mIceCoverLayout[i, j] = null;
						}
					}
                }
                else
                {
                    mIceCoverLayout[i, j] = null;
                }
            }
        }
    }

    /// <summary>
    /// i and j must lie inside the layout's bounds, since no range check is made. Returns true only
    /// on the call that first clears an uncollected cover. Later calls, cells without a cover, and
    /// a missing layout all return false. The cover is marked collected either way.
    /// </summary>
    public bool clearedIceAt(int i, int j)
    {
        bool atCellHasIce = false;
        if (mIceCoverLayout != null )
        {
            if (mIceCoverLayout[i, j] != null)
            {
                atCellHasIce = !mIceCoverLayout[i, j].COLLECTED;
                mIceCoverLayout[i, j].COLLECTED = true;
				if (atCellHasIce)
				{
					mIceCoverLayout[i, j].iceRemoveAnimation();
				}
            }
        }
        return atCellHasIce;
    }

	public List<RYHiddenObject> getHiddenObjectToCollect()
	{
		List<RYHiddenObject> hiddenObject = null;

		// A COUNT_ID can span several covers. It counts as uncovered only if none of its covers is
		// still uncollected.
		List<int> collectedIceIds = new List<int>();
		List<int> notCollectedIceIds = new List<int>();
		if (mIceCoverLayout != null)
		{
			for (int i = 0;i < mTotalRows;i++)
			{
				for (int j = 0;j < mTotalColumns; j++)
				{
					if (mIceCoverLayout[i,j] != null)
					{
						if (mIceCoverLayout[i,j].COLLECTED)
						{
							collectedIceIds.Add(mIceCoverLayout[i,j].COUNT_ID);
						}
						else
						{
							notCollectedIceIds.Add(mIceCoverLayout[i,j].COUNT_ID);
						}
					}
				}
			}
		}
		// For example, ids collected {4, 4, 7} and not collected {7} leave {4, 4}. Duplicates are
		// harmless, because the Contains check below adds each object only once.
		List<int> actualCollectedIceIds = new List<int>();
		for(int i = 0;i< collectedIceIds.Count;i++)
		{
			if (!notCollectedIceIds.Contains(collectedIceIds[i]))
			{
				actualCollectedIceIds.Add(collectedIceIds[i]);
			}
		}
		for (int i = 0;i < actualCollectedIceIds.Count; i++)
		{
			// Only hidden objects not yet marked COLLECTED are returned, so an object reported
			// earlier appears again until its own flag is set.
			for (int j = 0;j < mHiddenObjects.Count;j++)
			{
				if (!mHiddenObjects[j].COLLECTED)
				{
					if (mHiddenObjects[j].COUNT_ID == actualCollectedIceIds[i])
					{
						if (hiddenObject == null)
						{
							hiddenObject = new List<RYHiddenObject>();
						}
						if (!hiddenObject.Contains(mHiddenObjects[j]))
						{
							hiddenObject.Add(mHiddenObjects[j]);
						}
					}
				}
			}
		}
		// Returns null, not an empty list, when nothing is ready to collect.
		return 	hiddenObject;
	}

	

}
