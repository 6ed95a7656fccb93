using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level on a special event map: its number, the lock, the badges won on it and a glow on the
/// current level. A tap on an unlocked cell is handed to the map.
/// </summary>
public class RYSpecialEventLevelCell : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI mLevelText;
	[SerializeField] private Image mLockImage;
	[SerializeField] private GameObject[] mBadges;
	[SerializeField] private GameObject mCurrentGlow;

	private int mLevelNumber;
	private bool mIsUnlocked;

	public bool IS_UNLOCKED
	{
		get { return mIsUnlocked; }
	}

	public void Initialize(int inLevelNumber, bool inIsUnlocked, int inBadgeCount, bool inIsCurrent)
	{
		mLevelNumber = inLevelNumber;
		mIsUnlocked = inIsUnlocked;
		mLevelText.text = inLevelNumber.ToString();
		mLevelText.gameObject.SetActive(inIsUnlocked);
		for (int i = 0; i < mBadges.Length; i++)
		{
			mBadges[i].SetActive(i < inBadgeCount);
		}
		mCurrentGlow.SetActive(inIsCurrent);
	}

	public void AssignLockStatusSprite(Sprite inSprite)
	{
		mLockImage.sprite = inSprite;
	}

	/// <summary>
	/// The newly reached level: the lock shows, pops and turns into the unlocked look.
	/// </summary>
	public void AnimateLevelCell(Sprite inLockedSprite, Sprite inUnlockedSprite)
	{
		mLockImage.sprite = inLockedSprite;
		mLevelText.gameObject.SetActive(false);
		transform.DOKill();
		transform.DOPunchScale(Vector3.one * 0.3f, 0.5f).SetDelay(0.5f).OnComplete(() =>
		{
			mLockImage.sprite = inUnlockedSprite;
			mLevelText.gameObject.SetActive(true);
		});
	}

	public void OnClickCell()
	{
		RySpecialEventLevelMap map = GetComponentInParent<RySpecialEventLevelMap>();
		if (map != null)
		{
			map.OnClickLevelCell(mLevelNumber);
		}
	}
}
