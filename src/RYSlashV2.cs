/*
 * While the left mouse button is held, moves the trail transform each frame to m_trailDistance
 * along the camera ray under the cursor, so its TrailRenderer draws the swipe.
 */
using UnityEngine;

public class RYSlashV2 : MonoBehaviour
{
	public Transform m_trail;
	public float m_trailDistance = 10.0f;
	void Start()
	{
		m_trail.GetComponent<TrailRenderer>().sortingOrder = 11;
	}
	void Update()
	{
		UpdateHoldDrag();
	}

	void UpdateHoldDrag()
	{
		if (Input.GetMouseButton(0))
		{
			OldDrag();
		}
	}

	void OldDrag() {


        
       
                    
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    m_trail.position = ray.origin + ray.direction * m_trailDistance;
                    
	}
}
