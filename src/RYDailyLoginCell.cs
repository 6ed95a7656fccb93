/*
 * Drives one day cell of a daily login reward panel. It builds reward entries from the daily login
 * config, shows claimed, missed and claimable states, plays tweens and particle effects, and adds
 * the rewards to the user's balances. Init fills either mRewardList, with a primary and a bonus
 * entry per reward type, or mDistinctCumilitiveRewards, with one merged entry per type, depending
 * on the day's box category. On a claim, primary rewards are credited at once, while bonus rewards
 * are tallied on a separate giant cell that credits its merged totals when it is claimed itself.
 * The reward prefab is active only while clones are being made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DG.Tweening;
using Almevia;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYDailyLoginCell : MonoBehaviour
{
	[SerializeField]
	private Button mButton;

	[SerializeField]
	private TextMeshProUGUI mClaimedOrMissedText;

	[SerializeField]
	private Image mCheckMark;

	[SerializeField]
	private Image mCrossMark;

	[SerializeField]
	private GameObject mClaimBG;

	[SerializeField]
	private Image mNormalBG;

	[SerializeField]
	private Image mNormalDayPanel;

	[SerializeField]
	private GameObject mClaimDayPanel;

	[SerializeField]
	private TextMeshProUGUI mDayNumberText;

	[SerializeField]
	private RectTransform mRectTransform;

	[SerializeField]
	private LayoutElement mRewardParent;

	[SerializeField]
	private LayoutElement mCumilitiveRewardParent;

	[SerializeField]
	private RYSpineAnimationUIModel mCauldronSpine;

	[SerializeField]
	private RYDailyLoginRewadReference mRewardCellPrefab;

	[SerializeField]
	private CanvasGroup mCanvasGroup;

	[SerializeField]
	private List<Transform> mSunRays;

	[SerializeField]
	private List<Transform> mStarParticles;

	[SerializeField]
	private ParticleSystem mCollectionEffect;

	/// <summary>
	/// Per-day entries, primary and bonus alike; AddRewards tells them apart by IS_PRIMARY, and
	/// materials and image animations are applied only to these entries.
	/// </summary>
	[SerializeField]
	private List<RYDailyLoginRewadReference> mRewardList = new List<RYDailyLoginRewadReference>();

	/// <summary>
	/// One merged entry per reward type; a later request for a type already present adds to that
	/// entry's count instead of making another clone.
	/// </summary>
	private Dictionary<DailyLoginRewardType, RYDailyLoginRewadReference> mDistinctCumilitiveRewards = new Dictionary<DailyLoginRewardType, RYDailyLoginRewadReference>();

	/// <summary>
	/// Clones the reward prefab under inParent and sets its count. A count of -1 means read it from
	/// the config, from the primary or bonus table as isPrimaryReward says. Nothing is created when
	/// the count is zero or less. Cumulative entries also fold in the bonus counts of earlier
	/// claimed days.
	/// </summary>
	public void CreateReward(int inCellIndex, bool isPrimaryReward, DailyLoginRewardType inRewardType, Sprite inSprite, bool isCumilitive, Transform inParent = null, int count = -1, string cloneName = "", bool createdExplicitly = false)
	{
		// The prefab is switched on so that clones start active, and is switched off again at the
		// end.
		mRewardCellPrefab.gameObject.SetActive(true);
		if (cloneName.Equals(string.Empty) || string.IsNullOrEmpty(cloneName))
		{
			cloneName = mRewardCellPrefab.name;
		}
		if (inParent == null)
		{
			inParent = mRewardCellPrefab.transform.parent;
		}
		bool showCount = RYDailyLoginConfig.SharedInstance().ShowRewardCountTextForDay(inCellIndex);
		if (count == -1)
		{
			count = ((!isPrimaryReward) ? RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(inCellIndex, inRewardType) : RYDailyLoginConfig.SharedInstance().GetPrimaryRewardCountForDay(inCellIndex, inRewardType));
		}
		if (count > 0)
		{
			if (isCumilitive)
			{
				// Sums this type's bonus counts over each day before the current login index whose
				// status is eClaimed. For example, at index 3 with days 0 and 2 claimed for 5 and
				// 10 gold, num is 15.
				int num = 0;
				int currentDailyLoginIndex = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex();
				for (int i = 0; i < currentDailyLoginIndex; i++)
				{
					if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) == RewardClaimStatus.eClaimed)
					{
						num += RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(i, inRewardType);
					}
				}
				// For a type already merged, only the claimed history num is added to the stored
				// count; this call's own count is not added.
				if (mDistinctCumilitiveRewards.ContainsKey(inRewardType))
				{
					RYDailyLoginRewadReference existingReward = mDistinctCumilitiveRewards[inRewardType];
					int currentCount = existingReward.COUNT;
					existingReward.UpdateCount(currentCount + num);
				}
				else
				{
					RYDailyLoginRewadReference newReward = UnityEngine.Object.Instantiate(mRewardCellPrefab.gameObject).GetComponent<RYDailyLoginRewadReference>();
					newReward.transform.SetParent(inParent, false);
					// With createdExplicitly the entry starts at the claimed history alone;
					// otherwise this day's count is added, so count 5 and num 15 start it at 20.
					newReward.Init(showCount, isPrimaryReward, inRewardType, inSprite, (!createdExplicitly) ? (count + num) : num);
					newReward.name = cloneName;
					mDistinctCumilitiveRewards.Add(inRewardType, newReward);
				}
			}
			else
			{
				RYDailyLoginRewadReference newReward = UnityEngine.Object.Instantiate(mRewardCellPrefab.gameObject).GetComponent<RYDailyLoginRewadReference>();
				newReward.transform.SetParent(inParent, false);
				newReward.Init(showCount, isPrimaryReward, inRewardType, inSprite, count);
				newReward.name = cloneName;
				mRewardList.Add(newReward);
			}
		}
		mRewardCellPrefab.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds this cell's entries for day inCellIndex. Both sprite lists are indexed by the enum's
	/// integer value, so each needs a sprite for every DailyLoginRewardType value. Common days get
	/// primary entries for every type, then bonus entries. Other days get cumulative bonus entries
	/// drawn with the individual sprites. Types whose count is zero produce nothing.
	/// </summary>
	public void Init(int inCellIndex, ReadOnlyCollection<Sprite> inSprites, ReadOnlyCollection<Sprite> inSpriteIndividual)
	{
		mRewardCellPrefab.gameObject.SetActive(true);
		DailyLoginRewardType[] array = (DailyLoginRewardType[])Enum.GetValues(typeof(DailyLoginRewardType));
		DailyLoginRewardCategory rewardBoxTypeForDay = RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(inCellIndex);
		if (rewardBoxTypeForDay == DailyLoginRewardCategory.eCommon)
		{
			for (int i = 0; i < array.Length; i++)
			{
				CreateReward(inCellIndex, true, array[i], inSprites[(int)array[i]], false, mRewardCellPrefab.transform.parent);
			}
			for (int j = 0; j < array.Length; j++)
			{
				CreateReward(inCellIndex, false, array[j], inSprites[(int)array[j]], false, mRewardCellPrefab.transform.parent);
			}
		}
		else
		{
			for (int k = 0; k < array.Length; k++)
			{
				CreateReward(inCellIndex, false, array[k], inSpriteIndividual[(int)array[k]], true, mRewardCellPrefab.transform.parent);
			}
		}
		mRewardCellPrefab.gameObject.SetActive(false);
	}

	/// <summary>
	/// Tweens each merged entry's count text down to zero over two seconds through UpdateCountText,
	/// then hides the entry when its tween completes.
	/// </summary>
	public void AnimateAndResetCumilitiveRewards()
	{
		if (mDistinctCumilitiveRewards != null)
		{
			using (Dictionary<DailyLoginRewardType, RYDailyLoginRewadReference>.Enumerator enumerator = mDistinctCumilitiveRewards.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// rew is declared inside the loop, so each tween's callbacks keep their own
					// entry.
					KeyValuePair<DailyLoginRewardType, RYDailyLoginRewadReference> rew = enumerator.Current;
					DOVirtual.Float((float)rew.Value.COUNT, 0f, 2f, delegate(float count)
					{
						rew.Value.UpdateCountText((int)count);
					}).OnComplete(delegate
					{
						rew.Value.gameObject.SetActive(false);
					});
				}
			}
		}
	}

	public List<DailyLoginRewardType> GetTypesOfCumilitiveRewards()
	{
		// Returns a new list each time, empty when there are no merged rewards.
		List<DailyLoginRewardType> list = new List<DailyLoginRewardType>();
		if (mDistinctCumilitiveRewards != null)
		{
			list = new List<DailyLoginRewardType>(mDistinctCumilitiveRewards.Keys);
		}
		return list;
	}

	public void OnClickClaim(RYDailyLoginCell giantCell, ReadOnlyCollection<Sprite> inSprites)
	{
		AddRewards(giantCell, inSprites);
	}

	/// <summary>
	/// Primary entries are credited immediately. Bonus entries are credited directly when giantCell
	/// is this cell, added to giantCell's merged tally when it is another cell, and skipped when
	/// giantCell is null.
	/// </summary>
	private void AddRewards(RYDailyLoginCell giantCell, ReadOnlyCollection<Sprite> inSprites)
	{
		for (int i = 0; i < mRewardList.Count; i++)
		{
			if (mRewardList[i].IS_PRIMARY)
			{
				AddRewardByType(mRewardList[i]);
			}
			else if (giantCell != null)
			{
				if (giantCell != this)
				{
					// The giant cell's cumulative area is shown before its counts start tweening.
					giantCell.mCumilitiveRewardParent.gameObject.SetActive(true);
					if (giantCell.mDistinctCumilitiveRewards.ContainsKey(mRewardList[i].REWARD_TYPE))
					{
						RYDailyLoginRewadReference instantiatedReference = giantCell.mDistinctCumilitiveRewards[mRewardList[i].REWARD_TYPE];
						int currentValue = instantiatedReference.COUNT;
						int newCount = currentValue + mRewardList[i].COUNT;
						// Counts up over one second, e.g. from 10 to 15 when this day gives 5.
						// OnComplete sets the exact total because casting the tweened float
						// truncates.
						DOVirtual.Float((float)currentValue, newCount, 1f, delegate(float count)
						{
							instantiatedReference.UpdateCount((int)count);
						}).OnComplete(delegate
						{
							instantiatedReference.UpdateCount(newCount);
						});
					}
					else
					{
						// A type not yet on the giant cell gets a new entry with its count text
						// shown, starting at 0, which then counts up to this day's amount.
						giantCell.mRewardCellPrefab.gameObject.SetActive(true);
						RYDailyLoginRewadReference reward = UnityEngine.Object.Instantiate(giantCell.mRewardCellPrefab.gameObject).GetComponent<RYDailyLoginRewadReference>();
						reward.name = "HALP";
						reward.transform.SetParent(giantCell.mRewardCellPrefab.transform.parent, false);
						reward.Init(true, false, mRewardList[i].REWARD_TYPE, inSprites[(int)mRewardList[i].REWARD_TYPE], 0);
						giantCell.mDistinctCumilitiveRewards.Add(mRewardList[i].REWARD_TYPE, reward);
						giantCell.mRewardCellPrefab.gameObject.SetActive(false);
						int currentCount = reward.COUNT;
						int newCount = currentCount + mRewardList[i].COUNT;
						DOVirtual.Float((float)currentCount, newCount, 1f, delegate(float count)
						{
							reward.UpdateCount((int)count);
						}).OnComplete(delegate
						{
							reward.UpdateCount(newCount);
						});
					}
				}
				else
				{
					AddRewardByType(mRewardList[i]);
				}
			}
		}
		// Merged totals are credited only when this cell is itself the giant cell.
		if (giantCell != this)
		{
			return;
		}
		foreach (KeyValuePair<DailyLoginRewardType, RYDailyLoginRewadReference> mDistinctCumilitiveReward in mDistinctCumilitiveRewards)
		{
			AddRewardByType(mDistinctCumilitiveReward.Value);
		}
	}

	/// <summary>
	/// Adds the entry's COUNT to the matching balance, booster count, energy or unlimited lives,
	/// and reports most sources to analytics under daily_login_bonus. Types without a case credit
	/// nothing.
	/// </summary>
	private void AddRewardByType(RYDailyLoginRewadReference inRewardReference)
	{
		switch (inRewardReference.REWARD_TYPE)
		{
		case DailyLoginRewardType.eGold:
			RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, inRewardReference.COUNT + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
			RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(inRewardReference.COUNT, "daily_login_bonus");
			break;
		case DailyLoginRewardType.eStars:
		{
			RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, inRewardReference.COUNT + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));
			string levelPrefix = "Level_";
			// Names the level after those recorded in LevelProgress, padded to three digits, so 4
			// entries give Level_005.
			int num = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
			string levelName = levelPrefix + num.ToString("D3");
			RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(inRewardReference.COUNT, "daily_login_bonus", levelName);
			break;
		}
		// The picker reward is credited as the eSmasher booster.
		case DailyLoginRewardType.ePicker:
		{
			int smasherCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
			RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, smasherCount + inRewardReference.COUNT);
			RYAnalyticsEventManager.SharedInstance().BoosterSources("daily_login_bonus", new Dictionary<VirtualPurchaseItems, int>
			{
				{
					VirtualPurchaseItems.eSmasher,
					inRewardReference.COUNT
				}
			});
			break;
		}
		case DailyLoginRewardType.eColorBomb:
		{
			int colorBombCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
			RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, colorBombCount + inRewardReference.COUNT);
			RYAnalyticsEventManager.SharedInstance().BoosterSources("daily_login_bonus", new Dictionary<VirtualPurchaseItems, int>
			{
				{
					VirtualPurchaseItems.eColorBomb,
					inRewardReference.COUNT
				}
			});
			break;
		}
		case DailyLoginRewardType.eSwaper:
		{
			int swapperCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
			RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, swapperCount + inRewardReference.COUNT);
			RYAnalyticsEventManager.SharedInstance().BoosterSources("daily_login_bonus", new Dictionary<VirtualPurchaseItems, int>
			{
				{
					VirtualPurchaseItems.eSwapper,
					inRewardReference.COUNT
				}
			});
			break;
		}
		case DailyLoginRewardType.eHeart:
			RYEnergyController.SharedInstance().CreditEnergy(inRewardReference.COUNT, NewInboxItemSourceEnum.eDailyLoginReward);
			RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(inRewardReference.COUNT, "daily_login_bonus");
			break;
		case DailyLoginRewardType.eUnlimitedHeart:
			RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(inRewardReference.COUNT);
			break;
		case DailyLoginRewardType.eMagicWand:
		{
			int magicWandCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
			RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, magicWandCount + inRewardReference.COUNT);
			RYAnalyticsEventManager.SharedInstance().BoosterSources("daily_login_bonus", new Dictionary<VirtualPurchaseItems, int>
			{
				{
					VirtualPurchaseItems.eMagicWand,
					inRewardReference.COUNT
				}
			});
			break;
		}
		}
	}

	public void SetClaimText(string inText)
	{
		mClaimedOrMissedText.text = inText;
	}

	public void SetDayNumberText(string inText)
	{
		mDayNumberText.text = inText;
	}

	public void SetInteractable(bool isInteractable)
	{
		if (mButton != null)
		{
			mButton.interactable = isInteractable;
		}
	}

	/// <summary>
	/// Stretches the cell to fill its parent with zero offsets, as used for the giant cell.
	/// </summary>
	public void AdjustRectTransformForGiantCell()
	{
		mRectTransform.anchorMin = Vector2.zero;
		mRectTransform.anchorMax = Vector2.one;
		mRectTransform.offsetMin = Vector3.zero;
		mRectTransform.offsetMax = Vector3.zero;
	}

	public void OnClickAnimation()
	{
		// Punches the scale by 0.2 over half a second with one vibration, then starts the reward
		// image animation and switches the rays off.
		Tweener t = base.gameObject.transform.DOPunchScale(Vector3.one * 0.2f, 0.5f, 1, 1f);
		t.SetRelative();
		AnimateRewardImage();
		StopRayAnimation(true);
	}

	public Vector3 GetDayPanelPosition()
	{
		return mClaimDayPanel.transform.position;
	}

	/// <summary>
	/// Swaps between the claim look and the normal look; each part is skipped when it is
	/// unassigned.
	/// </summary>
	public void SetClaimBGVisibility(bool isVisible)
	{
		if (mClaimBG != null)
		{
			mClaimBG.SetActive(isVisible);
		}
		if (mClaimDayPanel != null)
		{
			mClaimDayPanel.SetActive(isVisible);
		}
		if (mNormalBG != null)
		{
			mNormalBG.gameObject.SetActive(!isVisible);
		}
		if (mNormalDayPanel != null)
		{
			mNormalDayPanel.gameObject.SetActive(!isVisible);
		}
	}

	public void SetClaimBGActiveWithDelay(float startDelay = 0.5f)
	{
		StartCoroutine(setClaimBGActiveWithDelay(startDelay));
	}

	/// <summary>
	/// After the delay, shows the claim look; unlike SetClaimBGVisibility, it leaves mNormalBG as
	/// it is.
	/// </summary>
	private IEnumerator setClaimBGActiveWithDelay(float startDelay)
	{
		yield return new WaitForSeconds(startDelay);
		if (mClaimBG != null)
		{
			mClaimBG.SetActive(true);
		}
		if (mClaimDayPanel != null)
		{
			mClaimDayPanel.SetActive(true);
		}
		if (mNormalDayPanel != null)
		{
			mNormalDayPanel.gameObject.SetActive(false);
		}
	}

	public void SetMaterialForCell(Material inMaterial)
	{
		// Materials are applied only when mNormalDayPanel is assigned, and mNormalBG is then used
		// without its own check.
		if (mNormalDayPanel != null)
		{
			mNormalDayPanel.material = inMaterial;
			mNormalBG.material = inMaterial;
			for (int i = 0; i < mRewardList.Count; i++)
			{
				mRewardList[i].SetMaterialForRewardImage(inMaterial);
			}
		}
	}

	public void ShowCheckMark(bool showCheckMark)
	{
		if (mCheckMark != null)
		{
			// Each mark is moved to the end of the sibling list so it draws above the rest of the
			// cell; the cross shows whenever the check does not.
			mCheckMark.transform.SetAsLastSibling();
			mCheckMark.gameObject.SetActive(showCheckMark);
		}
		if (mCrossMark != null)
		{
			mCrossMark.transform.SetAsLastSibling();
			mCrossMark.gameObject.SetActive(!showCheckMark);
		}
	}

	public void SetCellAlpha(float inAlpha)
	{
		if (mCanvasGroup != null)
		{
			// Clamps alpha to the range 0 to 1, so 1.5 becomes 1 and -0.2 becomes 0.
			if (inAlpha > 1f)
			{
				inAlpha = 1f;
			}
			if (inAlpha < 0f)
			{
				inAlpha = 0f;
			}
			mCanvasGroup.alpha = inAlpha;
		}
	}

	/// <summary>
	/// After startDelay, grows the check mark in from four times its size over one second. As that
	/// tween starts, it plays a sound, fills the mark over one second before calling inCallback,
	/// shows the normal background and fades the claim background out. mClaimBG needs an Image
	/// component.
	/// </summary>
	public void AnimateCheckMark(Action inCallback = null, float startDelay = 0f)
	{
		if (mCheckMark != null)
		{
			mCheckMark.fillAmount = 0f;
			mCheckMark.transform.DOScale(Vector3.one * 4f, 1f).SetEase(Ease.OutExpo).From()
				.OnStart(delegate
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_complete_01);
				mCheckMark.DOFillAmount(1f, 1f).SetEase(Ease.InExpo).OnComplete(delegate
				{
					if (inCallback != null)
					{
						inCallback();
					}
				});
				if (mNormalBG != null)
				{
					mNormalBG.gameObject.SetActive(true);
				}
				mClaimBG.GetComponent<Image>().DOFade(0f, 1f).SetEase(Ease.InExpo);
			})
				.SetDelay(startDelay);
		}
	}

	public RYSpineAnimationUIModel GetCauldronSpine()
	{
		// Fills in the animation model from the SkeletonGraphic's data asset the first time it is
		// missing.
		if (mCauldronSpine.AnimationModel == null)
		{
			mCauldronSpine.AnimationModel = mCauldronSpine.GetComponent<SkeletonGraphic>().SkeletonDataAsset;
		}
		return mCauldronSpine;
	}

	public void AnimateRays()
	{
		if (mSunRays != null)
		{
			for (int i = 0; i < mSunRays.Count; i++)
			{
				mSunRays[i].gameObject.SetActive(true);
				// Turns each ray one full turn clockwise every eight seconds, looping without end
				// until StopRayAnimation kills the tween.
				mSunRays[i].DORotate(new Vector3(0f, 0f, -360f), 8f, RotateMode.Fast).SetRelative().SetLoops(-1)
					.SetEase(Ease.Linear);
			}
		}
	}

	/// <summary>
	/// Kills every tween on each ray; the rays stay visible unless disableRays is true.
	/// </summary>
	public void StopRayAnimation(bool disableRays = false)
	{
		for (int i = 0; i < mSunRays.Count; i++)
		{
			mSunRays[i].gameObject.SetActive(!disableRays);
			mSunRays[i].DOKill();
		}
	}

	public void AnimateStarParticles()
	{
		if (mStarParticles != null)
		{
			StartCoroutine(animateStarsWithDelay());
		}
	}

	/// <summary>
	/// Star i waits i times half a second after the previous star, so the waits add up: the first
	/// four stars start at 0, 0.5, 1.5 and 3 seconds.
	/// </summary>
	private IEnumerator animateStarsWithDelay()
	{
		for (int i = 0; i < mStarParticles.Count; i++)
		{
			yield return new WaitForSeconds((float)i * 0.5f);
			mStarParticles[i].gameObject.SetActive(true);
			mStarParticles[i].DORotate(new Vector3(0f, 0f, 360f), 3f, RotateMode.Fast).SetRelative().SetLoops(-1)
				.SetEase(Ease.Linear);
			// Scales each star up from zero over two seconds, then back down, looping.
			mStarParticles[i].DOScale(Vector3.zero, 2f).From().SetLoops(-1, LoopType.Yoyo);
		}
	}

	public void AnimateRewardImage(int noOfLoops = 7)
	{
		for (int i = 0; i < mRewardList.Count; i++)
		{
			mRewardList[i].AnimateRewardImage(noOfLoops);
		}
	}

	/// <summary>
	/// The effect plays only when skip is false; skip is read and never changed.
	/// </summary>
	public void AnimateCollectionEffect(ref bool skip)
	{
		if (mCollectionEffect != null && !skip)
		{
			mCollectionEffect.Play();
		}
	}
}
