using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward image that flies from a daily login cell to where the reward is collected, along a
/// curve that bows upward, and tells the screen when it arrives.
/// </summary>
public class RYDailyRewardAnimator : MonoBehaviour
{
	[SerializeField] private Image mImage;

	public void SetImageSprite(Sprite inSprite)
	{
		mImage.sprite = inSprite;
	}

	/// <summary>
	/// Waits inDelay, then flies for inDuration; inShow makes the image visible for the flight and
	/// inHideOnArrive hides it when it lands.
	/// </summary>
	public void MoveComponent(Vector3 inFrom, Vector3 inTo, float inDelay, Action inOnArrived, float inDuration, bool inShow, PathType inPathType, bool inHideOnArrive)
	{
		transform.DOKill();
		transform.position = inFrom;
		if (inShow)
		{
			gameObject.SetActive(true);
		}
		Vector3 mid = (inFrom + inTo) / 2f;
		mid.y += Vector3.Distance(inFrom, inTo) * 0.25f;
		transform.DOPath(new Vector3[] { mid, inTo }, inDuration, inPathType).SetDelay(inDelay).SetEase(Ease.InOutSine).OnComplete(() =>
		{
			if (inHideOnArrive)
			{
				gameObject.SetActive(false);
			}
			if (inOnArrived != null)
			{
				inOnArrived();
			}
		});
	}
}
