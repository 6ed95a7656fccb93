/*
 * Pools RYCircle objects for booster selection: getAvailableCircle reuses the first available
 * pooled circle or instantiates a new one, and StopAllBoosterSelections stops every pooled circle.
 */
using System.Collections.Generic;
using UnityEngine;

public class RYBoosterSelectionManager : MonoBehaviour
{
	[SerializeField]
	RYCircle mCirclePrefab;
	List<RYCircle> mPooledCircles;

	/// <summary>
	/// Only drops the list reference; the next getAvailableCircle call starts a fresh list.
	/// </summary>
	public void clearCircles()
	{
		mPooledCircles = null;
	}

	public RYCircle getAvailableCircle()
	{
		RYCircle availableCircleObj = null;

		if (mPooledCircles == null)
			mPooledCircles = new List<RYCircle> ();
		else 
		{
			for(int i = 0; i < mPooledCircles.Count; i ++)
			{
				if (mPooledCircles [i].isAvailable ()) 
				{
					availableCircleObj = mPooledCircles [i];
					break;
				} 
			}
		}
		if (availableCircleObj == null) 
		{
			RYCircle prefabCircle = Instantiate (mCirclePrefab);
			mPooledCircles.Add (prefabCircle);
			availableCircleObj = prefabCircle;
		}

		// Every returned circle is reparented to the current grid, whether it was reused or newly
		// created.
		availableCircleObj.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return availableCircleObj;
    }

    /// <summary>
    /// Does nothing when the pool was never created or has just been cleared.
    /// </summary>
    public void StopAllBoosterSelections()
    {
        if (mPooledCircles != null)
        {
            for (int i = 0; i < mPooledCircles.Count; i++)
            {
                mPooledCircles[i].Stop();
            }
        }
    }
}
