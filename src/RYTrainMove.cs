/*
 * Shuttles a train between local z -62 and 62 at its starting x and y. Each leg is a 3 s linear
 * move; the first waits 5 s, and each later one waits 6 s after the train turns.
 */
using UnityEngine;

public class RYTrainMove : MonoBehaviour {

	Vector3 endPos;
	Vector3 startPos;
	float zRotation;

	void Start () {
		startPos = new Vector3 (transform.localPosition.x,transform.localPosition.y,-62);
		endPos = new Vector3 (startPos.x,startPos.y,62);

		zRotation = 0;

		transform.localPosition = startPos;

		MoveTrain (endPos, 5.0f);

	
	}
	
	void MoveTrain (Vector3 finalPos,float delayValue) {
		iTween.MoveTo (gameObject,iTween.Hash(
			"position",finalPos,
			"time",3f,
			"delay",delayValue,
			"easetype",iTween.EaseType.linear,
			"islocal",true,
			"oncomplete","TrainReached",
			"oncompletetarget",gameObject));
	}

	void TrainReached()
	{
		// The turn is about the y axis: 90 degrees facing one way and 270 the other.
		if (zRotation == 90) {
			zRotation = 270;
			transform.localRotation = Quaternion.Euler (new Vector3 (0, zRotation, 0));
			MoveTrain (startPos, 6);
		} else {
			zRotation = 90;
			transform.localRotation = Quaternion.Euler (new Vector3 (0, zRotation, 0));
			MoveTrain (endPos, 6);
		}
	}


}
