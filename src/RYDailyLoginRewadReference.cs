using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward icon of a daily login cell: what it gives, how many, and whether it is the day's
/// primary reward or a bonus.
/// </summary>
public class RYDailyLoginRewadReference : MonoBehaviour
{
	[SerializeField] private Image mRewardImage;
	[SerializeField] private TextMeshProUGUI mCountText;

	private bool mIsPrimary;
	private DailyLoginRewardType mRewardType;
	private int mCount;

	public int COUNT
	{
		get { return mCount; }
	}

	public bool IS_PRIMARY
	{
		get { return mIsPrimary; }
	}

	public DailyLoginRewardType REWARD_TYPE
	{
		get { return mRewardType; }
	}

	public void Init(bool inShowCount, bool inIsPrimary, DailyLoginRewardType inRewardType, Sprite inSprite, int inCount)
	{
		mIsPrimary = inIsPrimary;
		mRewardType = inRewardType;
		mRewardImage.sprite = inSprite;
		mCountText.gameObject.SetActive(inShowCount);
		UpdateCount(inCount);
		gameObject.SetActive(true);
	}

	public void UpdateCount(int inCount)
	{
		mCount = inCount;
		UpdateCountText(inCount);
	}

	/// <summary>
	/// Shows a count without changing the reward, as while a count tweens down.
	/// </summary>
	public void UpdateCountText(int inCount)
	{
		mCountText.text = "x" + inCount.ToString("n0");
	}

	public void SetMaterialForRewardImage(Material inMaterial)
	{
		mRewardImage.material = inMaterial;
	}

	/// <summary>
	/// The icon bounces, growing and shrinking back inNoOfLoops times.
	/// </summary>
	public void AnimateRewardImage(int inNoOfLoops)
	{
		Transform icon = mRewardImage.transform;
		icon.DOKill();
		icon.localScale = Vector3.one;
		icon.DOScale(Vector3.one * 1.15f, 0.25f).SetEase(Ease.InOutSine).SetLoops(inNoOfLoops * 2, LoopType.Yoyo);
	}
}
