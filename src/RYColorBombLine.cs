using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pooled line that shoots from the colour bomb (or the swapper) to one target cell. When it arrives
/// the target can be put in its pressed state through the callback, which is handed the target's
/// grid position; the line is then hidden and free again.
/// </summary>
public class RYColorBombLine : MonoBehaviour
{
	[SerializeField]
	private TrailRenderer m_trail;

	private bool m_isInUse;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	/// <summary>
	/// The line covers the way in 1/inSpeed seconds (half a second at speed 2).
	/// </summary>
	public void playAnimation(Vector3 inFrom, Vector3 inTo, float inSpeed, RYCell inTarget, Action<int, int> inOnReach, bool inApplyOnReach)
	{
		m_isInUse = true;
		transform.DOKill();
		transform.position = inFrom;
		gameObject.SetActive(true);
		if (m_trail != null)
		{
			m_trail.Clear();
		}
		transform.DOMove(inTo, 1f / Mathf.Max(inSpeed, 0.01f)).SetEase(Ease.InSine).OnComplete(() =>
		{
			if (inApplyOnReach && inOnReach != null && inTarget != null)
			{
				inOnReach(inTarget.X, inTarget.Y);
			}
			gameObject.SetActive(false);
			m_isInUse = false;
		});
	}
}
