using System.Collections;
using Almevia;
using UnityEngine;

/// <summary>
/// Pooled burst of debris where a blocker (or a stick between cells) breaks; frees itself one second
/// after it starts.
/// </summary>
public class RYBlockerPieces : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_blockerParticles;
	[SerializeField]
	private ParticleSystem m_stickParticles;

	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void animateBlockerPieces(Vector3 inPos, IngredientBlockers inBlocker, IngredientsType inType, bool inIsStick = false)
	{
		m_isInUse = true;
		transform.position = inPos;
		gameObject.SetActive(true);
		(inIsStick ? m_stickParticles : m_blockerParticles).Play();
		StartCoroutine(animationDone());
	}

	private IEnumerator animationDone()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
