using UnityEngine;

public class Waterfall : MonoBehaviour {

	public float speed;
	// Update is called once per frame
	void Update () {
		// Offset is recomputed from Time.time, not accumulated, so speed 0.5 gives an offset of 5
		// after ten seconds.
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, Time.time * speed);
	}
}
