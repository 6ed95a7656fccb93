/*
 * Combines this object's child meshes for static batching, one fixed timestep after each enable.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour {
	
	void OnEnable()
	{
		Invoke("Batch",Time.fixedDeltaTime);
	}

	void Batch()
	{
		StaticBatchingUtility.Combine(gameObject);
	}
}
