using DG.Tweening;
using UnityEngine;

/// <summary>
/// The bonus star over the board at the end of a level: it grows in with a short pop.
/// </summary>
public class RYBonusStar : MonoBehaviour
{
	public void scaleUp()
	{
		gameObject.SetActive(true);
		transform.DOKill();
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
	}
}
