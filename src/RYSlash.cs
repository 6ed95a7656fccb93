/*
 * Draws a swipe trail from the first touch through a LineRenderer. Update samples the touch each
 * frame and records a screen position only when it lies more than m_distance pixels from the last
 * one. The list keeps at most m_trailLength points, and each point is projected through
 * Camera.main to 410 units along its ray. The points are then smoothed by makeSmoothCurve and
 * given to the line. Lifting the finger or having no touch clears the points and hides the line,
 * and holding still drops the oldest point each frame so the trail shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class RYSlash : MonoBehaviour
{
	public LineRenderer lineRenderer;

	bool ready;

	List<Vector3> positions = new List<Vector3>();

	/// <summary>
	/// Minimum gap in screen pixels between recorded touch samples.
	/// </summary>
	float m_distance = 10.0f;

	/// <summary>
	/// The line is only redrawn on a move once at least this many points exist.
	/// </summary>
	int m_totalPoints = 3;
	/// <summary>
	/// Cap on stored points; beyond it the oldest is removed.
	/// </summary>
	int m_trailLength = 30;
	/// <summary>
	/// Depth along the camera ray at which screen points are placed in the world.
	/// </summary>
	float distance = 410f;
	/// <summary>
	/// Treats the input as control points of one Bezier curve and samples it with De Casteljau's
	/// method at newPoints+1 evenly spaced t values. With 3 points and smoothness 1, newPoints is
	/// 2, so t is 0, 0.5 and 1 and the output has 3 points. The ends equal the first and last
	/// inputs. An empty list gives an empty array, and a single point is returned as-is because
	/// InverseLerp(0,0,0) is 0.
	/// </summary>
	public Vector3[] makeSmoothCurve(List<Vector3> arrayToCurve, float smoothness) {

		List<Vector3> pointsList;

		int p = 0;

		
		int newPoints = 0;

		if (smoothness < 1.0) smoothness = 1.0f;
	
		p = arrayToCurve.Count;
		newPoints = p * Mathf.RoundToInt(smoothness) - 1;
		var newPointsList = new List<Vector3>(Mathf.Max(newPoints, 0));
		
		float spaceBetweenPoints = 0.0f;
		
		
	    for (int i = 0; i < newPoints + 1; i++) {
	    
	    	spaceBetweenPoints = Mathf.InverseLerp(0f, newPoints, i);
	    	
	    	// A fresh copy is needed for each t, because the reduction below overwrites entries in
	    	// place.
	    	pointsList = new List<Vector3>(arrayToCurve);
            // Each pass blends neighbours and leaves one fewer useful point, so after p-1 passes
            // index 0 holds the curve point at t.
            for ( int j = p - 1; j > 0; j--) {
                for (int k = 0; k < j; k++) {
                        pointsList[k] = (1 - spaceBetweenPoints) * pointsList[k] + spaceBetweenPoints * pointsList[k+1];
                }
            }
            
            newPointsList.Add(pointsList[0]);
            
        }

        return newPointsList.ToArray();
    }
	// Update is called once per frame
	void Update ()
	{
		getTouchPosition();
	}

	void getTouchPosition() {
		if (Input.touchCount > 0) {
			var touch = Input.GetTouch(0);



			// Only moving touches add points; other phases only shrink or clear the trail.
			if (touch.phase == TouchPhase.Moved) {

				Vector3 frontPos = touch.position;

				if (positions.Count == 0) {
					positions.Add(frontPos);
				} else {
					Vector3 lastPositionAdded = positions[positions.Count - 1];

					float distance = Vector3.Distance(lastPositionAdded, frontPos);

					if (distance > m_distance)
					{
						RYUtilities.LogText("RemyRemyadding point to list");
						positions.Add(frontPos);

						// For example, the 31st accepted point pushes the count past 30 and
						// removes the oldest, keeping the trail at 30.
						if (positions.Count >= m_totalPoints) {
							if (positions.Count > m_trailLength)
							{
								positions.RemoveAt(0);
							}	
							List<Vector3> tmpList = new List<Vector3>();

							 for (int i=0; i<positions.Count;i++){
		                      // this works in screenspace.
		                      Ray ray = Camera.main.ScreenPointToRay(positions[i]);
		                      // this.distance is required here because the local distance above,
		                      // the pixel gap, hides the 410 depth field.
		                      Vector3 a = ray.origin + ray.direction * this.distance;
		                      tmpList.Add(a);
		                    }

		                    Vector3[] lPositions = makeSmoothCurve(tmpList, 1.0f);
                        // The vertex count is set first so that it matches the array passed to
                        // SetPositions.
                        lineRenderer.SetVertexCount(lPositions.Length);
                        lineRenderer.SetPositions(lPositions);

						}
					} else {
						RYUtilities.LogText("RemyRemydistance is not enough");
					}
				}

			} else if (touch.phase == TouchPhase.Ended) {
				positions.Clear();
				lineRenderer.SetVertexCount(0);
			} else if (touch.phase == TouchPhase.Stationary) {

				// While the finger rests, one point goes per frame until the list is empty, and
				// the line then gets zero vertices.
				if (positions.Count > 0) {
					positions.RemoveAt(0);
				}
				List<Vector3> tmpList = new List<Vector3>();

				 for (int i=0; i<positions.Count;i++){
                      // this works in screenspace.
                      Ray ray = Camera.main.ScreenPointToRay(positions[i]);
                      Vector3 a = ray.origin + ray.direction * distance;
                      tmpList.Add(a);
                    }

                    Vector3[] lPositions = makeSmoothCurve(tmpList, 1.0f);
                        lineRenderer.SetVertexCount(lPositions.Length);
                        lineRenderer.SetPositions(lPositions);

			}
		} else {
			// With no touch at all, the state resets so the next swipe starts fresh.
			positions.Clear();
			lineRenderer.SetVertexCount(0);
		}




	}

	/// <summary>
	/// A mouse-driven scheme: it starts on button down, spaces samples 20 pixels apart, and redraws
	/// each time the count reaches 10, after dropping the oldest. Releasing the button clears the
	/// points.
	/// </summary>
	void getMousePosition() {
		if (Input.GetMouseButtonDown(0)) {
			ready = true;


		}

		if (ready) {
			Vector3 frontPos = Input.mousePosition;

			if (positions.Count == 0) {
				positions.Add(frontPos);
			} else {
				Vector3 lastPositionAdded = positions[positions.Count - 1];

				float distance = Vector3.Distance(lastPositionAdded, frontPos);

				if (distance > 20.0f)
				{
					RYUtilities.LogText("RemyRemyadding point to list");
					positions.Add(frontPos);

					if (positions.Count == 10) {
						positions.RemoveAt(0);
						List<Vector3> tmpList = new List<Vector3>();

						 for (int i=0; i<positions.Count;i++){
	                      // this works in screenspace.
	                      Ray ray = Camera.main.ScreenPointToRay(positions[i]);
	                      Vector3 a = ray.origin + ray.direction * distance;
	                      tmpList.Add(a);
	                    }

	                    Vector3[] lPositions = makeSmoothCurve(tmpList, 1.0f);
                       lineRenderer.SetVertexCount(lPositions.Length);
                        lineRenderer.SetPositions(lPositions);

					} else if (positions.Count > 10) {
						positions.Clear(); 
					}
				} else {
					RYUtilities.LogText("RemyRemydistance is not enough");
				}
			}

		} 
		if (Input.GetMouseButtonUp(0)) {
			ready = false;
			positions.Clear();
		}
	}


	/// <summary>
	/// A variant that appends the mouse position at depth 15 on every moved-touch frame, without
	/// spacing or length limits, and smooths with factor 2.
	/// </summary>
	void Update1 ()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Moved)
			{
				Vector3 newPos = Input.mousePosition;
				Vector3 pos = new Vector3(newPos.x, Input.mousePosition.y, 15);

				positions.Add (pos);

				lineRenderer.SetVertexCount(positions.Count);
				lineRenderer.SetPositions( makeSmoothCurve( positions, 2.0f ) );
				
			}
			if (touch.phase == TouchPhase.Ended)
			{
				lineRenderer.SetVertexCount(0);
			}
		}
	}
}
