using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pooled fire blast shown where a booster lands: it grows from nothing to full size with its
/// particles and frees itself one second after it starts.
/// </summary>
public class RYFireBlast : MonoBehaviour
{
	public ParticleSystem m_partSystem;

	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void scales(Vector3 inPos)
	{
		m_isInUse = true;
		transform.DOKill();
		transform.position = inPos;
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
		m_partSystem.Play();
		transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		StartCoroutine(animationDone());
	}

	private IEnumerator animationDone()
	{
		yield return new WaitForSeconds(1f);
		m_partSystem.Stop();
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
