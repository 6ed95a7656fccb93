/*
 * Drives a badge chest popup that shows progress toward a configured badge target and, once the
 * target is reached, lets the player open the chest for rewards. When the entry animation starts,
 * InitializeScreen reads the saved progress and the target, then sets the fill bar, texts, stars
 * and which button shows. Tapping Open fetches the rewards for the next level and credits them to
 * the saved balances and booster counts, resetting progress to zero. It then runs a chained tween
 * sequence that ends in the AnimateGiftBox coroutine laying out one, two or three reward icons.
 * Tapping to claim rebuilds the screen from the now-reset progress, fades the reward overlay and
 * closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYUIScreenBadgeChest : RYUserInterface
{
    [Header("---------Localization------")]
    [SerializeField]
    TextMeshProUGUI mTitleText;
    [SerializeField]
    TextMeshProUGUI mTitleTextShadow;
    [SerializeField]
    TextMeshProUGUI mDescText;
    [SerializeField]
    TextMeshProUGUI mProgressDescText;
    [SerializeField]
    TextMeshProUGUI mClaimText;
    [SerializeField]
    TextMeshProUGUI mContinueText;
    [SerializeField]
    TextMeshProUGUI mRewardTitleText;
    [SerializeField]
    TextMeshProUGUI mTapToClaimText;
    
    [Header("---------------")]
    [SerializeField]
    RYSpineLevelMapGiftBoxUI mBadgeChestSpine;
    [SerializeField]
    Image mBadgeChestProgress;
    [SerializeField]
    GameObject mProgressParent;
    [SerializeField]
    GameObject mButtonClaim;
    [SerializeField]
    GameObject mButtonContinue;
    [SerializeField]
    RYSpineParticleSystem[] mStars;

    [Header("---------RewardScreen References------")]
    [SerializeField]
    Sprite[] mRewardSprites = null;
    [SerializeField]
    CanvasGroup mRewardScreen = null;
    [SerializeField]
    ParticleSystem mConfetti = null;
    [SerializeField]
    Transform mChestFinalPos = null;
    [SerializeField]
    Transform[] mRewardPositions = null;
    [SerializeField]
    Image[] mRewardImages = null;
    [SerializeField]
    TextMeshProUGUI[] mRewardImagesCount = null;
    [SerializeField]
    RYSpineLevelMapGiftBoxUI mRewardChestSpine = null;
    [SerializeField]
    Button mTapToClaimButton = null;

    /// <summary>
    /// Saved badge progress, clamped to mTarget by InitializeScreen, and the configured target;
    /// both are refreshed on every InitializeScreen call.
    /// </summary>
    int mProgress = 0;
    int mTarget = 0;
    /// <summary>
    /// Rewards fetched in OnClickOpen and read later by CreditRewards and the AnimateGiftBox
    /// coroutine, so it must stay set until the reward animation has laid out its icons.
    /// </summary>
    BadgeChestReward[] mRewards = null;
    /// <summary>
    /// Set only when InitializeScreen finds the target reached, and cleared at the start of
    /// OnClickOpen, so only one credit happens per full chest.
    /// </summary>
    bool mCanClaim = false;

    
    /// <summary>
    /// Sets the static title, shadow title, claim and continue labels; the two titles use the same
    /// string so the shadow stays aligned with the main text.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        base.UpdateDetails(data);
        mBadgeChestSpine.AssignGiftLevelMapProperties();
        mBadgeChestSpine.ChangeSkin("blue");
        mTitleTextShadow.text = OnChinesization("Badge Chest");
        mTitleText.text = OnChinesization("Badge Chest");
        mClaimText.text = OnChinesization("Open");
        mContinueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("badge_chest_continue");
    }

    /// <summary>
    /// The screen state is built when the entry animation begins, not in UpdateDetails, so progress
    /// is read fresh each time the dialog appears.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        base.OnDialogueEntryAnimationStarted();
        InitializeScreen();
    }

    /// <summary>
    /// Passing true restarts every star effect; passing false only hides them.
    /// </summary>
    void ShowStarEffect(bool isShow = true)
    {
        if (isShow)
        {
            for (int i = 0; i < mStars.Length; i++)
            {
                // Turning the object off and then on again resets it before the animation is
                // reapplied, so the star animation plays from the start even if it was already
                // showing.
                mStars[i].gameObject.SetActive(false);
                mStars[i].gameObject.SetActive(true);
                mStars[i].AssignParticleSystemProperties();
                mStars[i].PlaySpineAnimation("star_02");
            }
        }
        else
        {
            for (int i = 0; i < mStars.Length; i++)
            {
                mStars[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads progress and target, then picks one of two states: a full chest with the Open button
    /// and star effects, or a partial chest with the Continue button and a count of badges still
    /// needed.
    /// </summary>
    void InitializeScreen()
    {
        mProgress = RYUserConfigManager.SharedInstance().GetBadgeChestProgress();
        mTarget = RYConfigManager.SharedInstance().BadgeChestConfig.Target;

        // Progress above the target is clamped so the bar never scales past full and the remaining
        // count shown later never goes negative.
        if (mProgress > mTarget)
        {
            mProgress = mTarget;
        }
        
        // The fill bar is scaled on x by the progress ratio, for example 3 of 10 badges gives 0.3
        // and a full chest gives 1.
        mBadgeChestProgress.transform.localScale = new Vector3(mProgress/(mTarget*1.0f), 1, 1);

        // After the clamp this branch is taken exactly when progress equals the target.
        if (mProgress >= mTarget)
        {
            // The reward chest is prepared here, ahead of time, so it already has its skin when
            // ClaimEffects starts animating it.
            mRewardChestSpine.AssignGiftLevelMapProperties();
            mRewardChestSpine.ChangeSkin("blue");

            ShowStarEffect(true);

            mCanClaim = true;
            // These two descriptions are fixed text assigned directly, while the reward title and
            // tap prompt come from localization keys.
            mProgressDescText.text = "所有收集的徽章";
            mDescText.text = "太棒了!你把箱子装满了。";
            mRewardTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("badge_chest_reward_title");
            mTapToClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_claim_reward");
            Debug.Log("lumo--BadgeChest--mTapToClaimText:" + mTapToClaimText.text);
            mBadgeChestSpine.PlaySpineAnimation("Target Achieved_Ready to Open");

            mButtonClaim.SetActive(true);
            mButtonContinue.SetActive(false);
        }
        else
        {
            ShowStarEffect(false);

            // The status line is formatted with the badges still needed, for example target 10 and
            // progress 7 gives 3, and the description is formatted with the target itself.
            mProgressDescText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("badge_chest_progress_status"), mTarget - mProgress);
            mDescText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("badge_chest_progress_desc"), mTarget);
            mBadgeChestSpine.PlaySpineAnimation("Idle3");

            mButtonClaim.SetActive(false);
            mButtonContinue.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing unless the chest is full. mCanClaim is cleared before any reward work, so a
    /// second tap during the animation cannot credit twice.
    /// </summary>
    public void OnClickOpen()
    {
        if (mCanClaim)
        {
            Debug.Log("lumo--RYUIScreenBadgeChest--打开徽章宝箱");
            MyAdvertisementManager.OnShowNativeAds(MyAdRequestedScreen.eBadgePackScreen);

            mCanClaim = false;
            // The reward table is keyed by the next level to play, one more than the number of
            // entries in the level progress list.
            int level = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            mRewards = RYConfigManager.SharedInstance().BadgeChestConfig.GetRewardForLevel(level);

            // With no rewards for that level nothing is credited and no effects run, but mCanClaim
            // stays false, so Open stays inert until InitializeScreen runs again.
            if (null != mRewards)
            {
                CreditRewards();
                ClaimEffects();
            }
        }
    }

    /// <summary>
    /// Hides the prompt and calls InitializeScreen, which now reads the zero progress saved by
    /// CreditRewards, so the dialog behind the overlay shows an empty chest before it closes.
    /// </summary>
    public void OnClickTapToClaim()
    {

        mTapToClaimText.gameObject.SetActive(false);
        InitializeScreen();
        // The overlay fade and the shrinking of the chest and reward icons all last 0.5 seconds;
        // the dialog closes when the fade completes.
        mRewardScreen.DOFade(0.0f, 0.5f).OnComplete(() =>
        {
            OnBackButtonClick();
        });
        mRewardChestSpine.transform.DOScale(Vector3.zero, 0.5f);
        // All three reward image slots are shrunk whatever the reward count, and the overlay is
        // disabled in the completion callback of the third slot.
        mRewardImages[0].transform.DOScale(Vector3.zero, 0.5f);
        mRewardImages[1].transform.DOScale(Vector3.zero, 0.5f);
        mRewardImages[2].transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
        {
            mRewardScreen.gameObject.SetActive(false);
        });
    }
    
    /// <summary>
    /// Progress is reset to zero first, then each reward is added on top of the player's current
    /// amount by reading the stored value and writing back the sum, so repeated reward types add
    /// up.
    /// </summary>
    private void CreditRewards()
    {
        RYUserConfigManager.SharedInstance().SetBadgeChestProgress(0);

        for (int i = 0; i < mRewards.Length; i++)
        {
            int count = mRewards[i].Count;

            switch (mRewards[i].RewardType)
            {
                // A picker reward is credited to the smasher booster count.
                case AppleWatchRewardType.ePicker:
                    int smashCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
                    // Each booster write passes true to save to the cloud, and each booster,
                    // lives, gold or stars credit is followed by an analytics event tagged with
                    // the badge chest source.
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, count + smashCount, true /*saveToCloud*/);
                    RYAnalyticsEventManager.SharedInstance().BoosterSources("badge_chest", 
                        new Dictionary<VirtualPurchaseItems, int> 
                        {
                            {VirtualPurchaseItems.eSmasher, count}
                        });
                    break;

                case AppleWatchRewardType.eColorBomb:
                    int colorBombCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, count + colorBombCount, true /*saveToCloud*/);
                    RYAnalyticsEventManager.SharedInstance().BoosterSources("badge_chest",
                       new Dictionary<VirtualPurchaseItems, int>
                       {
                            {VirtualPurchaseItems.eColorBomb, count}
                       });
                    break;

                case AppleWatchRewardType.eSwaper:
                    int swapperCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, count + swapperCount, true /*saveToCloud*/);
                    RYAnalyticsEventManager.SharedInstance().BoosterSources("badge_chest",
                        new Dictionary<VirtualPurchaseItems, int>
                        {
                            {VirtualPurchaseItems.eSwapper, count}
                        });
                    break;

                case AppleWatchRewardType.eHeart:
                    RYEnergyController.SharedInstance().CreditEnergy(count, NewInboxItemSourceEnum.eBadgeChest);
                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(count, "badge_chest");
                    break;

                // An unlimited-heart count is passed to AddUnlimitedLives as is; the reward screen
                // shows the same count as hours and minutes, so it is treated as minutes.
                case AppleWatchRewardType.eUnlimitedHeart:
                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(count);
                    break;
            
                case AppleWatchRewardType.eGold:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, count + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), true);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(count, "badge_chest");
                    break;

                case AppleWatchRewardType.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, count + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars), true);
                    // Names the next level for analytics, for example a level progress count of 7
                    // gives "Level_008".
                    string nextLevelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");/*D3 means 3 whole number digits*/
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(count, "badge_chest", nextLevelName);
                    break;

                case AppleWatchRewardType.eMagicWand:
                    int magicWandCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, count + magicWandCount, true /*saveToCloud*/);
                    RYAnalyticsEventManager.SharedInstance().BoosterSources("badge_chest",
                         new Dictionary<VirtualPurchaseItems, int>
                         {
                            {VirtualPurchaseItems.eMagicWand, count}
                         });
                    break;
            }
        }
    }

    /// <summary>
    /// Fades the overlay in from fully transparent over one second and plays the chest's idle
    /// animation.
    /// </summary>
    void ClaimEffects()
    {
        mRewardScreen.gameObject.SetActive(true);
        mRewardScreen.alpha = 0.0f;
        mRewardScreen.DOFade(1, 1f);
        mRewardChestSpine.PlaySpineAnimation("Idle3");
        // The chest scale-up to 1.3 starts the move to its final position in its OnStart callback,
        // so the two tweens overlap; only when the 1.5 second move finishes does the chest open
        // and the reward coroutine begin.
        mRewardChestSpine.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1f).SetEase(Ease.OutExpo).OnStart(()=> 
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
            mRewardChestSpine.transform.DOMove(mChestFinalPos.position, 1.5f, false).SetEase(Ease.OutExpo).OnComplete
                (()=>
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_animation);
                    // The one-shot open animation hands over to a looping open idle once it
                    // completes.
                    mRewardChestSpine.PlaySpineAnimation("open", false, (resp) =>
                    {
                        mRewardChestSpine.PlaySpineAnimation("open_idle", true);
                    });
                    StartCoroutine(AnimateGiftBox());
                });
        });
    }

    /// <summary>
    /// Formats a minute count as hours and minutes, for example 90 gives "1H:30M", 120 gives "2H"
    /// and 45 gives "45M".
    /// </summary>
    string GetUnLimitedLivesOfferTime(int inTimeInMinutes)
    {
        string szTimeString = string.Empty;
        if (inTimeInMinutes >= 60)
        {
            int hours = inTimeInMinutes / 60;
            int minutes = inTimeInMinutes % 60;
            if (minutes == 0)
            {
                szTimeString = string.Format("{0}H", hours);
            }
            else
            {
                szTimeString = string.Format("{0}H:{1}M", hours, minutes);
            }
        }
        else
        {
            szTimeString = string.Format("{0}M", inTimeInMinutes);
        }
        return szTimeString;
    }

    /// <summary>
    /// Waits half a second after the chest opens, starts confetti, then lays out the reward icons
    /// by count: one reward goes to position 1, two rewards go to positions 3 and 4, and any other
    /// count uses the three-slot layout with positions 0, 1 and 2 for the first three rewards.
    /// </summary>
    IEnumerator AnimateGiftBox()
    {
        yield return new WaitForSeconds(0.5f);
        mConfetti.gameObject.SetActive(true);
        mConfetti.Play();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
        // Every icon starts at zero scale, flies to its slot over 1.5 seconds while growing to
        // full size, and then bobs 40 units down and back in an endless yoyo loop.
        if (mRewards.Length == 1)
        {
            mRewardImages[0].transform.localScale = Vector3.zero;
            mRewardImages[0].gameObject.SetActive(true);
            // The sprite is picked by the reward type's integer value, so mRewardSprites must be
            // ordered to match the reward type enum.
            mRewardImages[0].sprite = mRewardSprites[(int)mRewards[0].RewardType];
            mRewardImagesCount[0].text = mRewards[0].Count.ToString();
            // An unlimited-heart count is replaced by its hours and minutes form.
            if (mRewards[0].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[0].text = GetUnLimitedLivesOfferTime(mRewards[0].Count);
            }
            mRewardImages[0].transform.DOMove(mRewardPositions[1].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[0].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(()=> 
            {
                mRewardImages[0].transform.DOLocalMoveY(mRewardImages[0].transform.localPosition.y - 40, 1f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                // The tap-to-claim button and prompt are enabled only when the first icon finishes
                // its move, which keeps the player from claiming before the layout settles.
                mTapToClaimButton.interactable = true;
                mTapToClaimText.gameObject.SetActive(true);
            });
        }
        else if (mRewards.Length == 2)
        {
            mRewardImages[0].transform.localScale = Vector3.zero;
            mRewardImages[0].gameObject.SetActive(true);
            mRewardImages[0].sprite = mRewardSprites[(int)mRewards[0].RewardType];
            mRewardImagesCount[0].text = mRewards[0].Count.ToString();
            if (mRewards[0].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[0].text = GetUnLimitedLivesOfferTime(mRewards[0].Count);
            }
            mRewardImages[0].transform.DOMove(mRewardPositions[3].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[0].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(() =>
            {
                mRewardImages[0].transform.DOLocalMoveY(mRewardImages[0].transform.localPosition.y - 40, 1f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                mTapToClaimButton.interactable = true;
                mTapToClaimText.gameObject.SetActive(true);
            });
            mRewardImages[1].transform.localScale = Vector3.zero;
            mRewardImages[1].gameObject.SetActive(true);
            mRewardImages[1].sprite = mRewardSprites[(int)mRewards[1].RewardType];
            mRewardImagesCount[1].text = mRewards[1].Count.ToString();
            if (mRewards[1].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[1].text = GetUnLimitedLivesOfferTime(mRewards[1].Count);
            }
            mRewardImages[1].transform.DOMove(mRewardPositions[4].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[1].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(() =>
            {
                // The second icon waits one extra second before it starts bobbing, so it moves out
                // of step with the first.
                mRewardImages[1].transform.DOLocalMoveY(mRewardImages[1].transform.localPosition.y - 40, 1f, false).SetDelay(1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            });
        }
        else
        {
            mRewardImages[0].transform.localScale = Vector3.zero;
            mRewardImages[0].gameObject.SetActive(true);
            mRewardImages[0].sprite = mRewardSprites[(int)mRewards[0].RewardType];
            mRewardImagesCount[0].text = mRewards[0].Count.ToString();
            if (mRewards[0].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[0].text = GetUnLimitedLivesOfferTime(mRewards[0].Count);
            }
            mRewardImages[0].transform.DOMove(mRewardPositions[0].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[0].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(() =>
            {
                mRewardImages[0].transform.DOLocalMoveY(mRewardImages[0].transform.localPosition.y - 40, 1f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                mTapToClaimButton.interactable = true;
                mTapToClaimText.gameObject.SetActive(true);
            });

            mRewardImages[1].transform.localScale = Vector3.zero;
            mRewardImages[1].gameObject.SetActive(true);
            mRewardImages[1].sprite = mRewardSprites[(int)mRewards[1].RewardType];
            mRewardImagesCount[1].text = mRewards[1].Count.ToString();
            if (mRewards[1].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[1].text = GetUnLimitedLivesOfferTime(mRewards[1].Count);
            }
            // The middle icon of the three-slot layout uses position 1, the same centre slot used
            // for a single reward.
            int value = 1;
            mRewardImages[1].transform.DOMove(mRewardPositions[value].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[1].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(() =>
            {
                mRewardImages[1].transform.DOLocalMoveY(mRewardImages[1].transform.localPosition.y - 40, 1f, false).SetDelay(1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            });

            mRewardImages[2].transform.localScale = Vector3.zero;
            mRewardImages[2].gameObject.SetActive(true);
            mRewardImages[2].sprite = mRewardSprites[(int)mRewards[2].RewardType];
            mRewardImagesCount[2].text = mRewards[2].Count.ToString();
            if (mRewards[2].RewardType == AppleWatchRewardType.eUnlimitedHeart)
            {
                mRewardImagesCount[2].text = GetUnLimitedLivesOfferTime(mRewards[2].Count);
            }
            int value2 = 2;
            mRewardImages[2].transform.DOMove(mRewardPositions[value2].position, 1.5f, false).SetEase(Ease.OutExpo).OnStart(() =>
            {
                mRewardImages[2].transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);

            }).OnComplete(() => 
            {
                // The third icon has no start delay on its bobbing, so it moves in step with the
                // first icon while the second one lags behind.
                mRewardImages[2].transform.DOLocalMoveY(mRewardImages[2].transform.localPosition.y - 40, 1f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            });
        }        
    }

    /// <summary>
    /// Maps the two English keys "Badge Chest" and "Open" to fixed replacement text and returns any
    /// other string unchanged.
    /// </summary>
    string OnChinesization(string str)
    {
        if (str.Equals("Badge Chest"))
        {
            str = "徽章宝箱";
        }

        if (str.Equals("Open"))
        {
            str = "打开";
        }

        return str;
    }
}
