using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pooled ring that marks a cell a booster will hit while the player draws a match. It pulses until
/// Stop; the longer the match, the quicker the pulse. A stopped ring is hidden and free again.
/// </summary>
public class RYCircle : MonoBehaviour
{
	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void Play(int inMatchCount)
	{
		m_isInUse = true;
		gameObject.SetActive(true);
		Transform ring = transform;
		ring.DOKill();
		Vector3 scale = ring.localScale;
		// 0.6 s a pulse with no match, down to 0.3 s from a match of six.
		float pulse = Mathf.Max(0.3f, 0.6f - 0.05f * inMatchCount);
		ring.DOScale(scale * 1.15f, pulse).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
	}

	public void Stop()
	{
		transform.DOKill();
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
