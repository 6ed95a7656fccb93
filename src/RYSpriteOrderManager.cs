/*
 * Once at start, sets each direct child's SpriteRenderer sorting order to its world z times -10,
 * truncated; children without one are skipped.
 */
using UnityEngine;

public class RYSpriteOrderManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		int childrenCount = this.transform.childCount;
		for (int i = 0; i < childrenCount; i++)
		{
			Transform child = this.transform.GetChild(i);
			SpriteRenderer childRenderer = child.GetComponent<SpriteRenderer> ();
			if ( childRenderer != null )
			{
				float id = child.position.z * -10;
				childRenderer.sortingOrder = (int)id;
			}
		}
	}
}
