/*
 * Scrolls a water material's texture offset by a fixed x and y step at each fixed-timestep
 * interval and draws this renderer at sorting order -2.
 */
using UnityEngine;

public class RYMoveWater : MonoBehaviour {

    public MeshRenderer m_WaterMat;

    public float xSpeed;
    public float ySpeed;

    Material myMat;
	// Use this for initialization
	void Start () {

        GetComponent<Renderer>().sortingOrder = -2;
        myMat = m_WaterMat.material;
        InvokeRepeating("MoveOffset", Time.deltaTime, Time.fixedDeltaTime);
	}
	
	void MoveOffset()
    {
        myMat.mainTextureOffset += new Vector2(xSpeed, ySpeed);
    }
}
