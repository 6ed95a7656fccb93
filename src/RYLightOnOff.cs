/*
 * Runs endless iTween loops on a fairground scene. A light material's texture offset sweeps from 0
 * to 1 every 4 s. Two rides each make one full negative z turn every 10 s (iTween counts RotateBy
 * amounts in whole turns). A big ride turns once every 20 s while its seats are kept aimed at a
 * look-at point. Each loop restarts itself from its completion callback, so Start only begins the
 * cycles.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class RYLightOnOff : MonoBehaviour {
	public Material LightMat;
	public GameObject HorseRide;
	public GameObject SitRide;
	public GameObject BigRide;
	public GameObject[] sits;
	public GameObject lookAtPoint;
	private float bigRideRotateLimit = 24;
	private float lastBigRideAngle;
	// Use this for initialization
	void Start () {
		AnimateLight ();
		RotateHourseRide ();
		// The starting angle is recorded before PlayBigRide so that the first ResetSit step is
		// measured from the wheel's real start.
		lastBigRideAngle = BigRide.transform.eulerAngles.z;
		PlayBigRide ();
	}
	
	void AnimateLight()
	{
		float time = 4;
		iTween.ValueTo (gameObject,iTween.Hash(
			"from",0,
			"to",1,
			"time",time,
			"onupdate","UpdateLightOffset",
			"onupdatetarget",gameObject,
			"oncomplete","moveCompleate"));
	}

	void RotateHourseRide()
	{
		iTween.RotateBy (SitRide, iTween.Hash ("z", -1f, "time", 10f, "easetype", iTween.EaseType.linear));
		iTween.RotateBy (HorseRide, iTween.Hash (
			"z",-1f,
			"time",10f,
			"easetype",iTween.EaseType.linear,
			"oncomplete","RotateCompleate",
			"oncompletetarget",gameObject));
	}

	void PlayBigRide()
	{
		iTween.RotateBy (BigRide, iTween.Hash (
			"z",-1f,
			"time",20f,
			"easetype",iTween.EaseType.linear,
			"onupdate","ResetSit",
			"oncomplete","BigRideCompleate",
			"oncompletetarget",gameObject,
			"onupdatetarget",gameObject));
	}

	void ResetSit()
	{
		float bigRideAngle = BigRide.transform.eulerAngles.z;
		// DeltaAngle gives the signed shortest step, so a turn across 0/360 reads as, for example,
		// -2 rather than 358.
		float bigRideStep = Mathf.DeltaAngle (lastBigRideAngle, bigRideAngle);
		lastBigRideAngle = bigRideAngle;
		for (int i = 0; i < sits.Length; i++) {
			// Turns each seat about the wheel centre by the wheel's turn since the last update and then aims it at
			// lookAtPoint, so the seats stay level instead of spinning with the wheel.
			sits [i].transform.RotateAround (BigRide.transform.position, new Vector3 (0, 0, -1), -bigRideStep);
			sits [i].transform.LookAt (lookAtPoint.transform.position);
		}
	}

	void BigRideCompleate()
	{
		bigRideRotateLimit = -bigRideRotateLimit;
		PlayBigRide ();
	}

	void UpdateLightOffset(float value) {

		// Only the x offset is animated; y stays fixed at 0.5.
		float offseyx = 0.5f;
		LightMat.mainTextureOffset = new Vector2(value,offseyx);

	}
	void moveCompleate()
	{
		AnimateLight ();
	}
	void RotateCompleate()
	{
		RotateHourseRide ();

	}
}
