/*
 * Keeps the attached GameObject alive across scene loads by marking it in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
