using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The combo multiplier banner over the board: it shows "xN" for the match being drawn, pops in, holds
/// and shrinks away. The grid waits timeToWaitToAnimateOut before it plays the next one.
/// </summary>
public class RYComboMultiplierBehaviour : MonoBehaviour
{
	private const string kComboMultiplier = "comboMultiplier";
	private const float kInTime = 0.3f;
	private const float kHoldTime = 0.4f;
	private const float kOutTime = 0.2f;

	[SerializeField]
	private TextMeshPro m_multiplierText;
	[SerializeField]
	private Transform m_banner;

	public void setMultiplierText(float inMultiplier)
	{
		m_multiplierText.text = "x" + inMultiplier;
	}

	/// <summary>
	/// The higher the multiplier, the bigger the banner: 1.1 at x2, up to 1.5.
	/// </summary>
	public void animateIn(int inMultiplier)
	{
		Transform banner = m_banner != null ? m_banner : transform;
		float size = Mathf.Min(1f + 0.1f * (inMultiplier - 1), 1.5f);
		banner.gameObject.SetActive(true);
		banner.DOKill();
		banner.localScale = Vector3.zero;
		banner.DOScale(Vector3.one * size, kInTime).SetEase(Ease.OutBack).OnComplete(() =>
			banner.DOScale(Vector3.zero, kOutTime).SetDelay(kHoldTime).SetEase(Ease.InBack));
	}

	/// <summary>
	/// How long the named animation shows the banner before it leaves; 0 for an unknown one.
	/// </summary>
	public float timeToWaitToAnimateOut(string inAnimationName)
	{
		return inAnimationName == kComboMultiplier ? kInTime + kHoldTime : 0f;
	}
}
