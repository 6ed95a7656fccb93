/*
 * Pooled dust puffs: startAnimation marks one in use, places and shows it, tints its particles by
 * ingredient type and starts a coroutine that hides it and frees it again one second later, which
 * is what isAvailable reports.
 */
using System.Collections;
using Almevia;
using UnityEngine;

/// <summary>
/// Pooled puff of dust where an ingredient lands, tinted for the ingredient's type; frees itself one
/// second after it starts.
/// </summary>
public class RYDustEffect : MonoBehaviour
{
	public ParticleSystem m_partSystem;

	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(Vector3 inPos, IngredientsType inType)
	{
		m_isInUse = true;
		transform.position = inPos;
		gameObject.SetActive(true);
		// The main module is a handle onto the particle system, so setting startColor here changes
		// the system itself.
		ParticleSystem.MainModule main = m_partSystem.main;
		main.startColor = GetDustColor(inType);
		m_partSystem.Play();
		StartCoroutine(animationDone());
	}

	private static Color GetDustColor(IngredientsType inType)
	{
		switch (inType)
		{
		case IngredientsType.eFruits:
			return new Color(1f, 0.55f, 0.5f);
		case IngredientsType.eVeggies:
			return new Color(0.6f, 0.9f, 0.5f);
		case IngredientsType.eMeat:
			return new Color(1f, 0.7f, 0.85f);
		case IngredientsType.eMilkProducts:
			return new Color(1f, 0.95f, 0.6f);
		case IngredientsType.eSpices:
			return new Color(0.8f, 0.65f, 0.45f);
		// Ingredient types without a case get white dust.
		default:
			return Color.white;
		}
	}

	private IEnumerator animationDone()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
