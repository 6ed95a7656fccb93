/*
 * Drives the timed back-screen finish sequences for levels and recipes, then signals their end
 * through GameEventManager. One shared instance is tracked: enabling a component registers it and
 * disabling clears it. When nothing is registered, SharedInstance looks the component up on the
 * scene manager's environment object. Both sequences run as coroutines that wait a total of three
 * seconds before raising onEventBackAnimationFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Main Controller for handling all the special effects
///
/// Effects like: BackScreen win sequence
///
/// </summary>

public class RYEffectManager : MonoBehaviour
{

	//Singleton class Object
	static RYEffectManager m_globalManger;

	bool IsActiveImpressiveAnimation;

	//This is used by dropjar to decide when to set the shadows etc


	public bool CanPlayDropAnimation {
		get { return IsActiveImpressiveAnimation; }
	}

	void OnEnable ()
	{
		m_globalManger = this;
	}

	void OnDisable ()
	{
		// Clearing the reference on disable keeps SharedInstance from handing out a disabled
		// instance, and makes it fall back to the lookup.
		m_globalManger = null;
	}
		
	
	public static RYEffectManager SharedInstance ()
	{
		if (m_globalManger == null) {
			// GetComponent yields null if the environment object has no RYEffectManager, so
			// callers can still receive null.
			m_globalManger = RYGameSceneManager.SharedInstance ().mEnvtSystem.gameObject.GetComponent<RYEffectManager> ();
		}

		return m_globalManger;
	}



	#region backscreen Animation
	public void createLevelFinishAnimation (Vector3 currentSetPos)
	{
		
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_level_complete_purplerays_01, false, 0f);
		// The coroutine is started by its name string, so renaming LevelFinishAnimation breaks
		// this silently. CheckForLevelComplete runs immediately, because StartCoroutine returns at
		// the first yield rather than after the animation.
		StartCoroutine ("LevelFinishAnimation");
		RYGameSceneManager.SharedInstance ().CheckForLevelComplete ();
	}

	public void createRecipeFinishAnimation (Vector3 currentSetPos)
	{
		StartCoroutine ("RecipeFinishAnimation");

	}


	IEnumerator LevelFinishAnimation ()
	{
		yield return new WaitForSeconds (1.5f);
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_level_complete_stars_01, false, 0f);
		yield return new WaitForSeconds (1.5f);
		// Fires 3 seconds after the sequence starts (1.5 + 1.5).
		GameEventManager.Instance.onEventBackAnimationFinish ();
	}
	IEnumerator RecipeFinishAnimation ()
	{
		yield return new WaitForSeconds (1.5f);
		// Both waits give the same 3-second total as the level sequence, but without the stars
		// sound.
		yield return new WaitForSeconds (1.5f);
		GameEventManager.Instance.onEventBackAnimationFinish ();
	}
	#endregion

}
