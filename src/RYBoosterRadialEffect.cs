/*
 * Keeps a particle effect attached to a focus transform by copying its position every frame once
 * Initialize has set it, and forwards Play and Stop to the particle system.
 */
using UnityEngine;

public class RYBoosterRadialEffect : MonoBehaviour {
	[SerializeField]
	private ParticleSystem mParticleSytem;
	private Transform mFocusObject;
	void Start () {
		
	}

	public void Initialize(Transform transform){
		mFocusObject = transform;
	}

	public void Stop(bool val = true){
		mParticleSytem.Stop (val);
	}

	public void Play(bool val = true){
		mParticleSytem.Play (val);
	}

	// Update is called once per frame
	void Update () {
		if(mFocusObject != null){
			this.gameObject.transform.position = mFocusObject.transform.position;
		}
	}
}
