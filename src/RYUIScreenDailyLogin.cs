/*
 * Runs the daily login reward screen: it builds one cell per configured day, plays an opening and
 * reveal sequence, and lets the player claim today's reward. UpdateDetails is the entry point. It
 * reads the current day, date and missed-streak state, then picks one of three paths: the
 * missed-streak panel (regain by ad or purchase, or start over), a first-time intro panel, or the
 * normal reveal. Each path rebuilds the cells through CreateCells and ends in CellEffect.
 * CellEffect leads to OnClickAnyWhere, which saves the claim, flies reward images to the giant
 * cell or to the top bar, and then closes the screen. Shared fields such as mCurDayIndex,
 * mCellList, mGiantCell and the skip flags tie these steps together, so the order UpdateDetails,
 * CreateCells, CellEffect, OnClickAnyWhere matters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYUIScreenDailyLogin : RYUserInterface
{
    /// <summary>
    /// Read-only view of the basket sprites. Cells receive it in Init and OnClickClaim.
    /// </summary>
    public ReadOnlyCollection<Sprite> REWARD_SPRITES_BASKET { get { return mRewardSpritesBasket.AsReadOnly(); } }
    /// <summary>
    /// Read-only view of the individual reward sprites. DistributeAndSetAnimSprites indexes it by
    /// the numeric value of a DailyLoginRewardType.
    /// </summary>
    public ReadOnlyCollection<Sprite> REWARD_SPRITES_INDIVIDUAL { get { return mRewardSpritesIndividual.AsReadOnly(); } }

    [SerializeField]
    GameObject mCellPrefab;
    [SerializeField]
    GameObject mGiantCellPrefab;

    [SerializeField]
    GridLayoutGroup mCommonCellGrid;
    [SerializeField]
    Transform mGiantCellHolder;
    
    [SerializeField]
    TextMeshProUGUI mTitleText;
    [SerializeField]
    TextMeshProUGUI mHeaderText;
    /// <summary>
    /// Zero-based index of the day being shown. It is set from UpdateDetails data, reset to 0 by
    /// OnClickContinue and moved to the regained day by OnClickRegainCallback. Most methods index
    /// mCellList with it.
    /// </summary>
    int mCurDayIndex;
    /// <summary>
    /// Date taken from the details data. It is saved as the daily login saved date when the streak
    /// is restarted, regained or a cycle rolls over.
    /// </summary>
    DateTime mNewCurrentDate;
    [SerializeField]
    GameObject mOnClickSkipPanel;
    [SerializeField]
    GameObject mOnClickSkipCellEffectPanel;
    [SerializeField]
    GameObject mOnClickAnywherePanel;
    [SerializeField]
    CanvasGroup mOnClickContinuePanel;
    [SerializeField]
    GameObject mOnClikIntroContinuePanel;
    [SerializeField]
    Material mGreyScaleMaterial;

    /// <summary>
    /// Serialized, but CreateCells replaces it with a new list on every call, so it always holds
    /// the cells of the latest build in day order.
    /// </summary>
    [SerializeField]
    List<RYDailyLoginCell> mCellList;
    [SerializeField]
    RYSpineAnimationUIModel mCatSpine;
    [SerializeField]
    RYChefUI mWitchSpine;
    /// <summary>
    /// Not serialized. CreateCells takes it from the giant cell, so it is only valid after
    /// CreateCells has run.
    /// </summary>
    RYSpineAnimationUIModel mCauldronSpine;
    [SerializeField]
    List<RYDailyRewardAnimator> mImageToAnimate;
    
    [SerializeField]
    [Header("Don't Change Order")]
    List<Sprite> mRewardSpritesBasket;
    [SerializeField]
    List<Sprite> mRewardSpritesIndividual;
    
    /// <summary>
    /// Number of days before mCurDayIndex that were not missed. It picks the cauldron stage
    /// animation, such as "03_day_static" for three claims, and sets how many extra images the
    /// giant claim clones.
    /// </summary>
    int mClaimCountTillCurDay;

    /// <summary>
    /// First cell whose day is configured as eGiant. Common-day rewards are collected into it.
    /// </summary>
    RYDailyLoginCell mGiantCell;

    [Header("Top Reward Panel")]
    [SerializeField]
    GameObject mTopRewardBar;
    [SerializeField]
    Image mTopRewardBarImage;
    [SerializeField]
    TextMeshProUGUI mTopRewardBarCount;
    [SerializeField]
    ParticleSystem mTopRewardBarEffect;

    [SerializeField]
    ParticleSystem mConfettiOnFocusCurrent;
    [SerializeField]
    ParticleSystem mConfettiOnTickCurrent;
    [SerializeField]
    ParticleSystem mConfettiCommon;

    [SerializeField]
    RectTransform mMainPanel;
    [Header("Wood Board")]

    [SerializeField]
    Transform mLeftLeaf;
    [SerializeField]
    Transform mRightLeaf1;

    [Header("Missed Panel")]
    [SerializeField]
    CanvasGroup mMissedPanel;
    [SerializeField]
    TextMeshProUGUI mMissedTitle;
    [SerializeField]
    TextMeshProUGUI mMissedDesc1;
    [SerializeField]
    TextMeshProUGUI mMissedDesc2;
    [SerializeField]
    TextMeshProUGUI mMissedContinue;
    [SerializeField]
    TextMeshProUGUI mMissedDesc;
    [SerializeField]
    CanvasGroup mMissedContinueCanvasGroup;
    [SerializeField]
    Button mWatchAd;
    [SerializeField]
    Button mPerformIAP;
    [SerializeField]
    TextMeshProUGUI mWatchAdText;
    [SerializeField]
    Text mPerformIapText;
    [SerializeField]
    TextMeshProUGUI mStartOverText;
    [SerializeField]
    GameObject mLoadingImage;
    /// <summary>
    /// Store product id for regaining the streak. ShowMissedPanel sets it, and the purchase and
    /// price-refresh code read it.
    /// </summary>
    string mRegainIapID = string.Empty;
    float mRegainIapPrice;

    [Header("Intro Panel")]
    [SerializeField]
    CanvasGroup mIntroPanel;
    [SerializeField]
    TextMeshProUGUI mIntroDesc;
    [SerializeField]
    TextMeshProUGUI mIntroBannerText;
    [SerializeField]
    TextMeshProUGUI mIntroContinue;
    [SerializeField]
    CanvasGroup mIntroContinueCanvasGroup;
    [SerializeField]
    RectTransform mIntroMask;
    
    /// <summary>
    /// Day index the streak can be restored to. It comes from the "regainNextOnly" entry and is
    /// used for the regain message, the regain product and the day to jump to.
    /// </summary>
    int mCurDayIndexStreak;
    /// <summary>
    /// When true, UpdateDetails takes the missed-streak path and the entry-complete sound is
    /// skipped.
    /// </summary>
    bool mHasMissed;
    /// <summary>
    /// Last saved day index. Days strictly between it and the giant day are reported to analytics
    /// as completed when the giant reward is claimed.
    /// </summary>
    int mSavedDayIndex;
    /// <summary>
    /// Set by the skip panel. It is passed by reference to the giant cell's collection effect on
    /// each image arrival.
    /// </summary>
    public bool mSkipAnimation;
    /// <summary>
    /// Set by the skip button. CellEffect stops growing cells and finishing its focus step once
    /// this is true.
    /// </summary>
    public bool mSkipCellEffect;
    /// <summary>
    /// Makes the common-day fly-in and witch celebration run only once per screen instance.
    /// </summary>
    bool mCollectionAnimationDoneOnce;

    void OnDisable()
    {
        // Balances the subscription that ShowMissedPanel adds when the store price was not yet
        // available.
        GameEventManager.Instance.EventInappInitialized -= UpdateCurrencyValue;
    }

    /// <summary>
    /// The default argument is Vector3.zero. Calling with no argument collapses every cell, which
    /// lets CellEffect grow them back to full size.
    /// </summary>
    void ScaleCells(Vector3 inScale = new Vector3())
    {
        for (int i = 0; i < mCellList.Count; i++)
            mCellList[i].transform.localScale = inScale;
    }
    
    /// <summary>
    /// Indices 0 to 9 pick the chain clips 01 to 10; any other value plays clip 01. CellEffect
    /// passes a pre-incremented counter, so its first cell sends 1.
    /// </summary>
    void playSoundForCellEffect(int i, float volume = 0.5f)
    {
        switch (i)
        {
            case 0:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_01, false, 0, volume, 1);
                break;
            case 1:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_02, false, 0, volume, 1);
                break;
            case 2:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_03, false, 0, volume, 1);
                break;
            case 3:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_04, false, 0, volume, 1);
                break;
            case 4:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_05, false, 0, volume, 1);
                break;
            case 5:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_06, false, 0, volume, 1);
                break;
            case 6:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_07, false, 0, volume, 1);
                break;
            case 7:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_08, false, 0, volume, 1);
                break;
            case 8:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_09, false, 0, volume, 1);
                break;
            case 9:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_10, false, 0, volume, 1);
                break;
            default:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_01, false, 0, volume, 1);
                break;
        }
    }

    void CellEffect()
    {
        // soundCount is incremented as each scale tween starts, and count as each one completes.
        // Both are captured by the lambdas and shared across iterations.
        int soundCount = 0, count = 0;
        for (int i = 0; i < mCellList.Count; i++)
        {
            var loopLocalI = i;
            var loopLocalDuration = 0.66f;
            
            // If the skip flag is already set, all cells snap to full size and no tweens are
            // created. The skip handler then performs the focus step itself.
            if (mSkipCellEffect)
            {
                ScaleCells(Vector3.one);
                break;
            }
            
            // Cells grow one after another, 0.2 s apart. With 7 cells the last tween starts at 1.2
            // s and ends at 1.86 s.
            mCellList[i].transform.DOScale(Vector3.one, loopLocalDuration).OnStart(() =>
            {
                playSoundForCellEffect(++soundCount);
            }).SetDelay(loopLocalI * 0.2f).OnComplete(() =>
            {
                // Tweens already running when the player skips still finish scaling, but they do
                // nothing further.
                if(mSkipCellEffect)
                    return;

                // The focus step runs once, when the completion count reaches one less than the
                // cell count. With 7 cells that is the sixth completed tween.
                if (++count == mCellList.Count - 1)
                {
                    mCellList[mCurDayIndex].SetClaimBGActiveWithDelay();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01);
                    mCellList[mCurDayIndex].transform.DOPunchScale(Vector3.one * 0.3f, loopLocalDuration, 4).SetDelay(0.5f).OnComplete(() =>
                    {
                        mOnClickAnywherePanel.SetActive(true);
                        mOnClickSkipCellEffectPanel.SetActive(false);
                    });
                    
                    // Confetti goes to the cell's own position for a normal cell, or to its day
                    // panel when the current day is the giant cell.
                    mConfettiOnFocusCurrent.transform.position = (mCellList[mCurDayIndex] != mGiantCell) ? mCellList[mCurDayIndex].transform.position : mCellList[mCurDayIndex].GetDayPanelPosition();
                    mConfettiOnFocusCurrent.Play();
                    
                    // On every day before the last, the claim is tapped automatically after the
                    // configured delay if the player hasn't tapped. On the last day the cauldron
                    // pulses forever, yoyo between 0.75 and 0.7 scale, and waits for a tap.
                    if (mCurDayIndex < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays() - 1)
                    {
                        StartCoroutine(autoTap(RYConfigManager.SharedInstance().GetDailyLoginAutoCollectTime()));
                    }
                    else
                    {
                        mCauldronSpine.transform.DOKill();
                        mCauldronSpine.transform.localScale = Vector3.one * 0.7f;
                        mCauldronSpine.transform.DOScale(Vector3.one * 0.75f, 0.5f).From().SetLoops(-1, LoopType.Yoyo);
                    }
                }
            });
        }
    }

    void CreateCells()
    {
        int maxDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();
        // Sets the grid width: 2 columns for up to 5 days, otherwise 3. A 7-day config uses 3
        // columns.
        mCommonCellGrid.constraintCount = (maxDays <= 5) ? 2 : 3;
        mCellList = new List<RYDailyLoginCell>();
        // The template objects are enabled so their clones come out active, then disabled again at
        // the end of the method so the templates stay hidden.
        mCellPrefab.SetActive(true);
        mGiantCellPrefab.SetActive(true);
        
        for (int i = 0; i < maxDays; i++)
        {
            DailyLoginRewardCategory rewardBoxtype = RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(i);
            RYDailyLoginCell cell;
            // Giant days go under the separate giant holder with their own layout. All other days
            // flow into the grid, so cell order in mCellList still matches day index.
            if(rewardBoxtype == DailyLoginRewardCategory.eGiant)
            {
                cell = GameObject.Instantiate<GameObject>(mGiantCellPrefab).GetComponent<RYDailyLoginCell>();
                cell.transform.SetParent(mGiantCellHolder, false);
                cell.AdjustRectTransformForGiantCell();
            }
            else
            {
                cell = GameObject.Instantiate<GameObject>(mCellPrefab).GetComponent<RYDailyLoginCell>();
                cell.transform.SetParent(mCommonCellGrid.transform, false);
            }
            
            cell.Init(i, REWARD_SPRITES_BASKET, REWARD_SPRITES_INDIVIDUAL);
            cell.SetDayNumberText(RYLocalizationManager.SharedInstance().getLocalizedString("journal_day") + " " + (i + 1));
            // Only today's cell is interactable and gets the rays and star effects. A non-giant
            // today cell is also enlarged to 1.1 by 1.15.
            bool isFocusedCell = (i == mCurDayIndex);
            cell.SetInteractable(isFocusedCell);
            cell.SetClaimBGVisibility(false);
            
            if (isFocusedCell)
            {
                cell.AnimateRays();
                cell.AnimateStarParticles();
                if (rewardBoxtype != DailyLoginRewardCategory.eGiant)
                {
                    cell.transform.localScale = new Vector3(1.1f, 1.15f, 1f);
                }
            }
            else
            {
                cell.transform.localScale = Vector3.one;
            }
            mCellList.Add(cell);
        }

        mClaimCountTillCurDay = 0;
        // Walks the days before today. Missed days are greyed and lose the checkmark. Every other
        // status counts as claimed and is shown with a checkmark.
        for (int i = 0; i < mCurDayIndex; i++)
        {
            RewardClaimStatus claimStatus = RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i);
            if (claimStatus == RewardClaimStatus.eMissed)
            {
                mCellList[i].SetMaterialForCell(mGreyScaleMaterial);
                mCellList[i].ShowCheckMark(false);
            }
            else
            {
                mClaimCountTillCurDay++;
                mCellList[i].ShowCheckMark(true);
            }
            
            mCellList[i].SetClaimText(claimStatus.ToString());
        }

        // The method needs at least one day configured as eGiant; otherwise mGiantCell is null and
        // the next line fails.
        mGiantCell = GetFirstDailyCellOfCategoty(DailyLoginRewardCategory.eGiant);
        mCauldronSpine = mGiantCell.GetCauldronSpine();
        // Picks the cauldron fill stage from the claim count. Two earlier claims give
        // "02_day_static". On day 0 with no gold bonus on the last day, it gives
        // "00_day_static_02".
        string animName = $"0{mClaimCountTillCurDay}_day_static";
        if (mCurDayIndex == 0 && RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(maxDays - 1, DailyLoginRewardType.eGold) == 0)
            animName += "_02";
        mCauldronSpine.PlayAnimation(animName, null, true);
        
        // When today is the giant day, the top bar shows the current gold bar balance formatted
        // with group separators, for example 12345 as "12,345" in an English culture. Otherwise
        // today's reward image is animated in its cell.
        if (mCellList[mCurDayIndex] == mGiantCell)
        {
            mTopRewardBar.SetActive(true);
            var val = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
            mTopRewardBarCount.text = val.ToString("n0");
        }
        else
        {
            mCellList[mCurDayIndex].AnimateRewardImage();
        }

        // After day 0, when the last day has no gold bonus configured, a gold reward with the
        // first individual sprite is still added to the giant cell.
        if (mCurDayIndex != 0 && RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(maxDays - 1, DailyLoginRewardType.eGold) == 0)
        {
            mGiantCell.CreateReward(maxDays - 1, false, DailyLoginRewardType.eGold, REWARD_SPRITES_INDIVIDUAL[0], true);
        }
            
        mCellPrefab.SetActive(false);
        mGiantCellPrefab.SetActive(false);
    }
    
    public override void UpdateDetails(object data)
    {
        mClaimCountTillCurDay = 0;
        // Expects a Dictionary<string, object> with "curDayIndex", "dateTime", "hasMissed",
        // "savedDayIndex" and "regainNextOnly". A missing key or a non-dictionary argument throws.
        Dictionary<string, object> detailsData = (Dictionary<string, object>)data;
        mCurDayIndex = Convert.ToInt32(detailsData["curDayIndex"]);
        mNewCurrentDate = Convert.ToDateTime(detailsData["dateTime"]);
        mHasMissed = Convert.ToBoolean(detailsData["hasMissed"]);
        mSavedDayIndex = Convert.ToInt32(detailsData["savedDayIndex"]);
        mCurDayIndexStreak = Convert.ToInt32(detailsData["regainNextOnly"]);
        
        // Missed-streak path. The witch and cat turn sad, cells are built collapsed, and every
        // day's status is reset to eCannotClaimYet before the player decides to regain or start
        // over.
        if (mHasMissed)
        {
            InitWitchWithAnimName("daily_bonus_sad", true);
            InitCat("sad", true);
            
            mHeaderText.gameObject.SetActive(false);
            CreateCells();
            ScaleCells();
            for (var i = 0; i < mCellList.Count; i++)
                RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);

            // ScrollEffectUIOpen runs its first callback on completion and its second on start.
            // The missed panel therefore appears as the scroll starts opening, and the continue
            // panel only becomes interactable after the scroll has fully opened.
            ScrollEffectUIOpen(() => { mOnClickContinuePanel.interactable = true; },
                () =>
            {
                mOnClickContinuePanel.interactable = false;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_failed_01);
                mOnClickSkipCellEffectPanel.SetActive(false);
                ShowMissedPanel(() =>
                {
                    mOnClickContinuePanel.gameObject.SetActive(true);
                    mOnClickContinuePanel.transform.localScale = Vector3.one;
                });
            }, 0.75f);
        }
        else if (RYUserConfigManager.SharedInstance().IsDailyLoginIntroDone())
        {
            InitCat("idle", true);
            InitWitch();
            
            CreateCells();
            ScaleCells();
            mOnClickSkipCellEffectPanel.SetActive(true);
            ScrollEffectUIOpen(null, () =>
            {
                mHeaderText.DOFade(1, 5);
                CellEffect();
            }, 1.5f);
        }
        else
        {
            InitCat("idle", true);
            InitWitch();

            mHeaderText.gameObject.SetActive(false);
            CreateCells();
            ScaleCells();

            ScrollEffectUIOpen(() =>
            {
                mConfettiCommon.Play();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade);
                mOnClickSkipCellEffectPanel.SetActive(false);
                
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_combo_multiplier, false, 0, 1, 0.7f);
                ShowIntroPanel(() =>
                {
                    mOnClikIntroContinuePanel.SetActive(true);
                    mOnClickSkipCellEffectPanel.SetActive(true);
                });
            }, null, 1.5f);
        }
        
        base.UpdateDetails(data);
    }

    void ShowAdOrIapButton()
    {
        // Exactly one of the two buttons is shown. The ad button needs both a day configured for
        // eWatchAd and an available rewarded video; otherwise the purchase button is shown.
        var showAdsButton = RYDailyLoginConfig.SharedInstance().GetStreakRegainTypeForDay(mCurDayIndex) == DailyLoginStreakRegainType.eWatchAd && RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eRewardedVideo, AdsDisplayArea.eDailyLogin);
        mWatchAd.gameObject.SetActive(showAdsButton);
        mPerformIAP.gameObject.SetActive(!showAdsButton);
    }
    
    void ShowMissedPanel(Action callback = null)
    {
        int dayIndex = mCurDayIndexStreak;
        // The message shows the regainable day as one-based: a streak index of 3 reads as day 4.
        mMissedDesc.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_regain_msg"), dayIndex + 1);
        mMissedPanel.gameObject.SetActive(true);

        mMissedContinueCanvasGroup.DOFade(1, 1).From().SetLoops(-1, LoopType.Yoyo);
        // With a zero duration the scale completes right away, so the buttons and price text are
        // filled as soon as the panel is shown.
        mMissedPanel.transform.DOScale(Vector3.one, 0).SetEase(Ease.OutBack).OnComplete(() =>
        {
            ShowAdOrIapButton();
            mRegainIapID = RYDailyLoginConfig.SharedInstance().GetStreakRegainIapIdForDay(dayIndex);
            mRegainIapPrice = RYDailyLoginConfig.SharedInstance().GetStreakRegainIapLocalPriceForDay(dayIndex);
            string iapData = (string)RYInAppManager.SharedInstance().GetSpecialOfferCurrencyDataShopScreen(true, mRegainIapID);
            // If the store has no price text for the product yet, the configured price is shown
            // with a dollar sign. The screen then listens for store initialization and updates the
            // text; unsubscribing first keeps a second call from adding a duplicate handler.
            if(string.IsNullOrEmpty(iapData))
            {
                GameEventManager.Instance.EventInappInitialized -= UpdateCurrencyValue;
                GameEventManager.Instance.EventInappInitialized += UpdateCurrencyValue;
                iapData = string.Format("${0}", mRegainIapPrice);
            }
            mPerformIapText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_regain_iap"), iapData);
            if (callback != null)
                callback();
        });
    }
    
    /// <summary>
    /// Fills the purchase button text from the store once it has initialized, using the product id
    /// kept from ShowMissedPanel.
    /// </summary>
    void UpdateCurrencyValue()
    {
        string iapData = (string)RYInAppManager.SharedInstance().GetSpecialOfferCurrencyDataShopScreen(true, mRegainIapID);
        mPerformIapText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_regain_iap"), iapData);
    }

    void ShowIntroPanel(Action callback = null)
    {
        mIntroPanel.gameObject.SetActive(true);

        // The tap-to-continue text pulses between transparent and opaque for as long as the panel
        // is open. HideIntroPanel kills this loop.
        mIntroContinueCanvasGroup.DOFade(1, 1).From().SetLoops(-1, LoopType.Yoyo);
        mIntroPanel.transform.DOScale(Vector3.one, 0.66f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            var maskHeight = mIntroMask.rect.height;
            // Over 3 s the mask's top offset moves from 0 down to minus its full starting height.
            // For a 400-unit mask it ends at -400. The callback runs only after this finishes.
            DOVirtual.Float(0, maskHeight, 3.0f, (value) =>
            {
                mIntroMask.offsetMax = new Vector2(mIntroMask.offsetMax.x, -1 * value);
            }).OnComplete(() =>
            {
                if (callback != null)
                    callback();
            });
        });
    }
    
    void HideMissedPanel(Action callback = null)
    {
        // The looping pulse on the continue text is stopped before the fade, so it doesn't keep
        // running on the hidden panel.
        mMissedContinueCanvasGroup.DOKill();
        mMissedPanel.DOFade(0, 1).OnStart(() => { RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01); })
            .OnComplete(() =>
            {
                mMissedPanel.gameObject.SetActive(false);
                if (callback != null)
                    callback();
            });
    }
    
    void HideIntroPanel(Action callback = null)
    {
        mIntroContinueCanvasGroup.DOKill();
        mIntroPanel.DOFade(0, 1).OnStart(() => { RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01); })
            .OnComplete(() =>
            {
                mIntroPanel.gameObject.SetActive(false);
                if (callback != null)
                    callback();
            });
    }
    
    /// <summary>
    /// Start over: clears the stored completion type, sets the cycle back to 1 and both day indices
    /// to 0, resets every day's status, rebuilds the cells from day 0, and saves today's date. The
    /// cell effect then runs after the missed panel has faded.
    /// </summary>
    public void OnClickContinue()
    {
        if (mTopRewardBar.activeSelf)
        {
            mTopRewardBar.SetActive(false);
        }

        RYUserConfigManager.SharedInstance().ClearDayCompleteType();
        mOnClickContinuePanel.gameObject.SetActive(false);
        RYUserConfigManager.SharedInstance().SetDailyLoginCycle(1);
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(0);
        RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(0);
        mCurDayIndex = 0;
        
        // This uses the count of the cell list built before the rebuild. That matches the
        // configured day count, because each build makes one cell per day.
        for (int i = 0; i < mCellList.Count; i++)
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
        CreateCells();
        ScaleCells();

        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString());
        mOnClickSkipCellEffectPanel.SetActive(true);
        HideMissedPanel(() =>
        {
            InitWitch();
            InitCat("idle", true);
            CellEffect();
            mHeaderText.gameObject.SetActive(true);

            // When the cell effect was skipped, the header stays fully visible instead of fading
            // in again.
            if (!mSkipCellEffect)
            {
                mHeaderText.alpha = 0;
                mHeaderText.DOFade(1, 5);
            }
        });
    }
    
    void EnableLoading(bool enable)
    {
        if (mLoadingImage != null)
        {
            mLoadingImage.SetActive(enable);
            // Existing rotation tweens are killed before a new one starts, so repeated calls don't
            // stack spins. The spinner turns 360 degrees clockwise per second without end.
            mLoadingImage.transform.DOKill();
            if (enable)
            {
                mLoadingImage.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
            }
        }
    }

    public void OnClickRegainWatchAd()
    {
        // The button stays disabled until a failure dialog turns it back on, which blocks repeated
        // taps while the ad is pending.
        mWatchAd.interactable = false;
        EnableLoading(true);
        Debug.Log("dbg-RYUIScreenDailyLogin-OnClickRegainWatchAd");
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isInternetAvailable) =>
        {
            if (isInternetAvailable)
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eRewardedVideo, (response, value) =>
                {
                    EnableLoading(false);
                    // Unless music was turned off (stored 0), the flag is stored as 1 and the map
                    // background music is restarted after the ad.
                    if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0, 0.6f);
                    }
                    // A true second argument is handled as a failure before the response is
                    // checked. Only a true response with a false second argument regains the
                    // streak.
                    if (value)
                    { 
                        displayAdsFailedDialogue();
                        return;
                    }
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eRewardedVideo, AdsDisplayArea.eDailyLogin);
                        // Records that the day was completed through an ad. The giant-day claim
                        // reads this when it reports completed days to analytics.
                        RYUserConfigManager.SharedInstance().SetDayCompleteType(DailyLoginDayCompleteType.WatchAd);
                        OnClickRegainCallback();
                    }
                    else
                    {
                        displayAdsFailedDialogue();
                    }
                }, AdsDisplayArea.eDailyLogin, "Weekly_Bonus");
            }
            else
            {
                displayAdsFailedDialogue();
            }
        }));
    }

    public void OnClickRegainPerformIAP()
    {
        Debug.Log("dbg-RYUIScreenDailyLogin-OnClickRegainPerformIAP");

        // Disabled until displayPurchaseFailedDialogue turns it back on. The success path goes
        // straight to regaining the streak.
        mPerformIAP.interactable = false;
        EnableLoading(true);
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isInternetAvailable) =>
        {
            if (isInternetAvailable)
            {
                RYInAppManager.SharedInstance().BuyOfferPack(mRegainIapID, "daily_login_streak_regain", mRegainIapPrice, null, delegate(bool isPurchasedone, string msg)
                {
                    EnableLoading(false);
                    if (isPurchasedone)
                    {
                        // Records that the day was completed through a purchase. Skipped days are
                        // then reported as AutoInApp when the giant reward is claimed.
                        RYUserConfigManager.SharedInstance().SetDayCompleteType(DailyLoginDayCompleteType.InApp);
                        RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents("daily_login_streak_regain", mRegainIapID, mRegainIapPrice, 0, 0);
                        OnClickRegainCallback();
                    }
                    else {
                        displayPurchaseFailedDialogue(); }
                }, 70, RYSpecialOfferManagerBundle.OfferType.eNone, false);
            }
            else
            {
                displayPurchaseFailedDialogue();
            }
        }));
    }

    /// <summary>
    /// Restores the streak. The current day becomes mCurDayIndexStreak, and every earlier day is
    /// stored as claimed. With a streak index of 3, days 0 to 2 get checkmarks and the cauldron
    /// shows "03_day_static".
    /// </summary>
    void OnClickRegainCallback()
    {
        mOnClickContinuePanel.gameObject.SetActive(false);
        mCurDayIndex = mCurDayIndexStreak;
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(mCurDayIndex);
        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString());

        for (int i = 0; i < mCurDayIndex; i++)
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eClaimed);
        
        // The cells are rebuilt after the statuses are saved, because CreateCells reads them to
        // set checkmarks and the claim count.
        CreateCells();
        ScaleCells();
        mOnClickSkipCellEffectPanel.SetActive(true);
        HideMissedPanel(() =>
        {
            InitWitch();
            InitCat("idle", true);
            CellEffect();
            mHeaderText.gameObject.SetActive(true);

            if (!mSkipCellEffect)
            {
                mHeaderText.alpha = 0;
                mHeaderText.DOFade(1, 5);
            }
        });
    }

    void displayPurchaseFailedDialogue()
    {
        EnableLoading(false);
        // Turns the purchase button back on and re-evaluates which button to show, since ad
        // availability may have changed while waiting.
        mPerformIAP.interactable = true;
        ShowAdOrIapButton();
        Dictionary<string, object> streakData = new Dictionary<string, object>();
        streakData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        streakData["title"] = "purchase_failed";
        streakData["desc"] = "purchase_failed_desc";
        streakData["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(streakData);
    }

    void displayAdsFailedDialogue()
    {
        EnableLoading(false);
        // Turns the ad button back on and re-checks availability. If no rewarded video is ready
        // now, the purchase button is shown instead.
        mWatchAd.interactable = true;
        ShowAdOrIapButton();
        Dictionary<string, object> streakData = new Dictionary<string, object>();
        streakData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        streakData["title"] = "dly_log_ad_fail_title";
        streakData["desc"] = "dly_log_ad_fail_desc";
        streakData["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(streakData);
    }
    
    public void OnClickIntroContinue()
    {
        mOnClikIntroContinuePanel.SetActive(false);
        // Stores that the intro was seen, so later openings take the normal reveal path in
        // UpdateDetails.
        RYUserConfigManager.SharedInstance().SetDailyLoginIntroDone(true);
        mOnClickSkipCellEffectPanel.SetActive(true);
        HideIntroPanel(() =>
        {
            CellEffect();
            mHeaderText.gameObject.SetActive(true);
            if (!mSkipCellEffect)
            {
                mHeaderText.alpha = 0;
                mHeaderText.DOFade(1, 5);
            }
        });
    }

    /// <summary>
    /// Plays the witch's start animation once and then loops the idle animation. A negative
    /// witchAudioDelay silences the witch sound; any other value delays it by that many seconds.
    /// The two leaves punch 2.25 s and 2.45 s after the call.
    /// </summary>
    void InitWitch(float playSpeed = 1, float witchAudioDelay = 1.5f)
    {
        mWitchSpine.AssignChefProperties(222);
        mWitchSpine.PlayIngredientAnimation("daily_bonus_start", false, playSpeed, delegate(bool complete)
        {
            mWitchSpine.PlayIngredientAnimation("daily_bonus_idle", true);
        }, true, true);

        if(witchAudioDelay >= 0)
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster, false, witchAudioDelay);
            
        mLeftLeaf.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10).SetDelay(2.25f);
        mRightLeaf1.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10).SetDelay(2.45f);
    }
    
    void InitWitchWithAnimName(string animName, bool isLoop, bool playSound = false, bool isSetupPose = false, float playSpeed = 1)
    {
        mWitchSpine.AssignChefProperties(222);
        // The completion callback is empty, so a non-looping animation here doesn't chain into any
        // other animation.
        mWitchSpine.PlayIngredientAnimation(animName, isLoop, playSpeed, delegate(bool complete)
        {
        }, true, isSetupPose);
        
        // The sound and leaf punches play only when playSound is set. They come sooner than in
        // InitWitch, at 1.85 s and 2.05 s.
        if (playSound)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster);
            mLeftLeaf.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10).SetDelay(1.85f);
            mRightLeaf1.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10).SetDelay(2.05f);
        }
    }
    
    void InitCat(string animName, bool isLoop)
    {
        // The skeleton data is assigned from the attached SkeletonGraphic only when none is set
        // yet, so later calls reuse it.
        if (mCatSpine.AnimationModel == null)
        {
            mCatSpine.AnimationModel = mCatSpine.GetComponent<Spine.Unity.SkeletonGraphic>().SkeletonDataAsset;
        }
        mCatSpine.PlayAnimation(animName, null, isLoop);
    }
    
    void ScrollEffectUIOpen(Action closeCallback, Action startCallback = null, float openDuration = 1.5f)
    {
        // Keeps a 46-unit strip of the panel showing. For an 800-unit panel the bottom offset
        // starts at 754 and animates back to 0 with an overshooting ease, unrolling the panel
        // downward.
        float viewHeight = mMainPanel.rect.height - 46;

        mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, viewHeight);
        
        DOVirtual.Float(viewHeight, 0, openDuration, (heightVal) =>
        {
            mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, heightVal);
        }).SetEase(Ease.OutBack).OnComplete(()=>
        {
            if (closeCallback != null)
                closeCallback();
        }).OnStart(()=>
        {
            if (startCallback != null)
                startCallback();
        });

    }

    void ScrollEffectUIClose(Action closeCallback, float startDelay = 0.0f, float closeDuraion = 1.0f,  Action startCallback = null)
    {
        // Reverses the open. The bottom offset goes from 0 back up to height minus 46. The cat
        // shrinks to nothing over the same duration, and both start after startDelay.
        float viewHeight = mMainPanel.rect.height - 46;

        DOVirtual.Float(0, viewHeight, closeDuraion, (heightVal) =>
        {
            mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, heightVal);
        }).
            OnStart(() => {
                if (startCallback != null)
                    startCallback();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
                mCatSpine.transform.DOScale(Vector3.zero, closeDuraion);
                }).SetDelay(startDelay).OnComplete(() => {
                    if (closeCallback != null)
                        closeCallback();
                });
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        base.OnDialogueEntryAnimationStarted();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);

        // Fills the localized labels each time the screen opens. The intro continue label reuses
        // the missed panel's "tap to continue" text.
        mTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_ttle");
        mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_notifier");
        mMissedContinue.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_tap_to_continue");
        mIntroContinue.text = mMissedContinue.text;
        mIntroDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString("weekly_bonus_intro_message");
        mIntroBannerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("weekly_bonus_intro_header");
        mStartOverText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_start_over_btn");
        mWatchAdText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_regain_watch_ad");
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // The celebratory sound is skipped on the missed-streak path.
        if (!mHasMissed)
        {
            Debug.Log("dbg--DailyLogin--OnDialogueEntryAnimationCompleted");
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_logo_animation);
        }
        base.OnDialogueEntryAnimationCompleted();
    }

    public override void OnDialogueExitAnimationStarted()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
        base.OnDialogueExitAnimationStarted();
    }

    /// <summary>
    /// A back press doesn't close the screen directly. It acts like tapping whichever prompt is
    /// active. Each check reads the panel state after the previous handler has run.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (mOnClickAnywherePanel.activeSelf)
            OnClickAnyWhere();
        if (mOnClickContinuePanel.gameObject.activeSelf)
            OnClickContinue();
        if(mOnClikIntroContinuePanel.activeSelf)
            OnClickIntroContinue();
    }
    
    IEnumerator ResetCauldron(System.Action inCallback)
    {
        mClaimCountTillCurDay = 0;
        while (mClaimCountTillCurDay >= 0)
        {
            mCauldronSpine.PlayAnimation(string.Format("0{0}_day_static", mClaimCountTillCurDay), null, true);
            yield return new WaitForSeconds(1);
            mClaimCountTillCurDay--;
        }

        if (inCallback != null)
            inCallback();
        yield return null;
    }

    private void OnClickGiantCell(System.Action inCallback)
    {
        Debug.Log("dbg--DailyLogin--OnClickGiantCell");
        mCauldronSpine.transform.DOScale(Vector3.one * 1.4f, 3).OnComplete(delegate()
        {
            mCauldronSpine.PlayAnimation("00_day_loop", null, false);
            if (inCallback != null)
                inCallback();
        });
    }

    void OnBackButtonActions()
    {
        // The lookup is wrapped in try/catch, so a failure to find the level map screen leaves
        // levelMap null and only skips PrePointerChecks. The base back handling runs either way.
        RYLevelMapScreen levelMap = null;
        try
        {
           levelMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch
        { }

        if (levelMap != null)
        {
            levelMap.PrePointerChecks();
        }

        base.OnBackButtonClick();
    }

    /// <summary>
    /// Waits the configured delay, then claims for the player. It skips the claim on the last day,
    /// or when the prompt was already tapped or skipped and the panel is inactive.
    /// </summary>
    IEnumerator autoTap(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (mCurDayIndex < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays() - 1 && mOnClickAnywherePanel.activeSelf)
        {
            OnClickAnyWhere();
        }
    }

    public void OnClickSkipPanel()
    {
        // Skipping hides every flying image and closes the scroll with zero delay and zero
        // duration, so the screen goes straight to the back actions.
        mSkipAnimation = true;

        for (int i = 0; i < mImageToAnimate.Count; i++)
        {
            mImageToAnimate[i].gameObject.SetActive(false);
        }

        mOnClickSkipPanel.SetActive(false);

        ScrollEffectUIClose(() => { OnBackButtonActions(); }, 0, 0);
    }
    /// <summary>
    /// Ends the reveal at once. The header is shown fully and every cell is set to full size at the
    /// end.
    /// </summary>
    public void OnClickSkipCellEffect()
    {
        mSkipCellEffect = true;

        mOnClickSkipCellEffectPanel.SetActive(false);

        mHeaderText.transform.localScale = Vector3.one;
        mHeaderText.gameObject.SetActive(true);
        mHeaderText.alpha = 1;

        // Before the last day the claim is made immediately. On the last day this repeats
        // CellEffect's focus step on today's cell, then waits for the player to tap.
        if (mCurDayIndex < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays() - 1)
        {
            mOnClickAnywherePanel.SetActive(true);
            if (mOnClickAnywherePanel.activeSelf)
                OnClickAnyWhere();
        }
        else
        {
            mCellList[mCurDayIndex].SetClaimBGActiveWithDelay();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01);
            mCellList[mCurDayIndex].transform.DOPunchScale(Vector3.one * 0.3f, 0.66f, 4).SetDelay(0.5f).OnComplete(() =>
            {
                mOnClickAnywherePanel.SetActive(true);
            });
            mConfettiOnFocusCurrent.transform.position = mCellList[mCurDayIndex].GetDayPanelPosition();
            mConfettiOnFocusCurrent.Play();
            
            mCauldronSpine.transform.DOKill();
            mCauldronSpine.transform.localScale = Vector3.one * 0.7f;
            mCauldronSpine.transform.DOScale(Vector3.one * 0.75f, 0.5f).From().SetLoops(-1, LoopType.Yoyo);
        }

        ScaleCells(Vector3.one);
    }
    public void OnClickAnyWhere()
    {
        // Runs the claim for today's cell. The cell becomes non-interactable, the tap prompt is
        // hidden, and every other cell is dimmed to half alpha.
        RYDailyLoginCell inCell = mCellList[mCurDayIndex];
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        inCell.SetInteractable(false);
        mOnClickAnywherePanel.SetActive(false);
        for (int i = 0; i < mCellList.Count; i++)
        {
            if (i != mCurDayIndex)
                mCellList[i].SetCellAlpha(0.5f);
        }

        int maxDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();

        // The skip button is offered for every day except the last.
        if (mCurDayIndex != maxDays - 1)
        {
            mOnClickSkipPanel.SetActive(true);
        }
        
        DailyLoginRewardCategory rewardBoxtype = RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(mCurDayIndex);
        switch (rewardBoxtype)
        {
            case DailyLoginRewardCategory.eCommon:
                // A common day is claimed at the tap: its primary rewards are credited and its
                // bonus rewards go to the giant cell's totals.
                RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(true);
                RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(mCurDayIndex, RewardClaimStatus.eClaimed);
                RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(mCurDayIndex);
                inCell.OnClickClaim(mGiantCell, REWARD_SPRITES_BASKET);
                break;
            case DailyLoginRewardCategory.eGiant:
                {
                    RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(true);
                    RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(mCurDayIndex, RewardClaimStatus.eClaimed);

                    int bonusForCurDay = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(mCurDayIndex, DailyLoginRewardType.eGold);
                    int cycle = RYUserConfigManager.SharedInstance().GetDailyLoginCycle();
                    DailyLoginDayCompleteType dayCompleteType = RYUserConfigManager.SharedInstance().GetDayCompleteType();
                    // This block saves the giant-day claim at the tap; OnFirstRewardArrived repeats
                    // the save when the first image lands, and must not undo a new cycle begun here.
                    for (int i = mSavedDayIndex + 1; i < mCurDayIndex; i++)
                    {
                        int bonusCount = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(i, DailyLoginRewardType.eGold);
                        DailyLoginDayCompleteType completeType = DailyLoginDayCompleteType.Normal;
                        if (dayCompleteType == DailyLoginDayCompleteType.InApp)
                        {
                            completeType = DailyLoginDayCompleteType.AutoInApp;
                        }
                        else if (dayCompleteType == DailyLoginDayCompleteType.WatchAd)
                        {
                            completeType = DailyLoginDayCompleteType.AutoWatchAd;
                        }
                        RYAnalyticsEventManager.SharedInstance().DailyLoginDayCompleted(i + 1, bonusCount, cycle, completeType);
                    }

                    RYAnalyticsEventManager.SharedInstance().DailyLoginDayCompleted(mCurDayIndex + 1, bonusForCurDay, cycle, dayCompleteType);
                    RYUserConfigManager.SharedInstance().ClearDayCompleteType();

                    // When the stored current index is the last day, the cycle rolls over. The
                    // cycle count goes up by one, the current index is set to -1, the previous
                    // index to 0, all statuses are reset, and the date is saved.
                    if (RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex() == maxDays - 1)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginCycle(cycle + 1);
                        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(-1);
                        RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(0);
                        for (int i = 0; i < maxDays; i++)
                            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString());
                    }
                    else
                    {
                        RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(mCurDayIndex);
                        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(mCurDayIndex);
                    }
                }
                break;
        }

        // Both reward kinds play the same cat animation, which then returns to the looping idle.
        string animName = (rewardBoxtype != DailyLoginRewardCategory.eGiant) ? "idle6" : "idle6";
        mCatSpine.PlayAnimation(animName, delegate (bool complete)
        {
            mCatSpine.PlayAnimation("idle", null, true);
        }, false);

        // Finishing step. The giant path ticks the cell, plays confetti, closes the screen after
        // 2.25 s and advances the cauldron to the next stage, for example "07_day" after six
        // claims. The common path celebrates at the top bar and closes after 3 s.
        System.Action callback = () =>
        {
            if (rewardBoxtype == DailyLoginRewardCategory.eGiant)
            {
                // With more than one image, OnFirstRewardArrived has claimed the reward already.
                if (mImageToAnimate.Count == 1)
                    inCell.OnClickClaim(mGiantCell, REWARD_SPRITES_INDIVIDUAL);
                // Built from the claim count plus one, so it names the stage the cauldron moves to
                // after today's claim.
                string dayAnimName = string.Format("0{0}_day", mClaimCountTillCurDay + 1);
                mCellList[mCurDayIndex].ShowCheckMark(true);
                mCellList[mCurDayIndex].AnimateCheckMark(() =>
                {
                    mCellList[mCurDayIndex].transform.DOPunchScale(Vector3.one * 0.3f, 0.66f, 4);
                    mConfettiOnTickCurrent.transform.position = mCellList[mCurDayIndex].transform.position;
                    mConfettiOnTickCurrent.Play();
                    // The close starts 2.25 s after the checkmark animation. The skip button is
                    // hidden as soon as the close begins.
                    ScrollEffectUIClose(() => { OnBackButtonActions(); }, 2.25f, 1, () =>
                    {
                        mOnClickSkipPanel.SetActive(false);
                    });
                }, 0);
                mCauldronSpine.PlayAnimation(dayAnimName, delegate (bool complete)
                {
                }, false, 1.5f);
                return;
            }

            if (mTopRewardBarEffect != null)
                mTopRewardBarEffect.Play();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
            if (mTopRewardBarImage != null)
            {
                mTopRewardBarImage.transform.DOPunchScale(Vector3.one * 0.3f, 1, 10).OnComplete(() =>
                {
                    InitWitchWithAnimName("daily_bonus_happy_loop", true, true);
                    mConfettiCommon.Play();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade);
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
                    ScrollEffectUIClose(() => { OnBackButtonActions(); }, 3, 1);
                    // The giant cell fades out over 2 s while the screen waits 3 s before closing.
                    DOVirtual.Float(1, 0, 2, (alphaVal) =>
                    {
                        mGiantCell.SetCellAlpha(alphaVal);
                    });
                    mCauldronSpine.transform.DOScale(Vector3.one * 0.7f, 0.25f);
                });
            }
        };

        // Giant-day claim. The cauldron grows from 0.7 to 0.95 over 1 s. Then one extra reward
        // image is cloned per earlier claim, sprites are assigned, and all images start on today's
        // cell before flying to the top bar.
        if (rewardBoxtype == DailyLoginRewardCategory.eGiant)
        {
            inCell.StopRayAnimation(true);
            InitWitchWithAnimName("dance", true);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01, false, 0, 7, 0.75f);
            mCauldronSpine.transform.DOKill();
            mCauldronSpine.transform.localScale = Vector3.one * 0.7f;
            mCauldronSpine.transform.DOScale(Vector3.one * 0.95f, 1).OnComplete(delegate()
            {
                mCauldronSpine.PlayAnimation("06_day_static_02", delegate(bool complete)
                {
                    mCauldronSpine.PlayAnimation("00_day_static_02", null, true, 1, false);
                }, false, 1.5f);

                // Clones the template image once per earlier claimed day. With one template and 6
                // earlier claims, 7 images fly.
                for (int i = 0; i < mClaimCountTillCurDay; i++)
                {
                    mImageToAnimate.Add(GameObject.Instantiate<GameObject>(mImageToAnimate[0].gameObject, mImageToAnimate[0].transform.parent).GetComponent<RYDailyRewardAnimator>());
                }
                DistributeAndSetAnimSprites();

                // Without distortion every image starts at the exact position of today's cell.
                SetAnimatingImagesPosition(mCellList[mCurDayIndex].transform.position, false, 2);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01);

                Action OnFirstRewardArrived = () =>
                {
                    RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(true);
                    RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(mCurDayIndex, RewardClaimStatus.eClaimed);

                    int bonusForToday = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(mCurDayIndex, DailyLoginRewardType.eGold);
                    int loginCycle = RYUserConfigManager.SharedInstance().GetDailyLoginCycle();
                    DailyLoginDayCompleteType todayCompleteType = RYUserConfigManager.SharedInstance().GetDayCompleteType();
                    for (int day = mSavedDayIndex + 1; day < mCurDayIndex; day++)
                    {
                        int dayBonusCount = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(day, DailyLoginRewardType.eGold);
                        DailyLoginDayCompleteType dayType = DailyLoginDayCompleteType.Normal;
                        if (todayCompleteType == DailyLoginDayCompleteType.InApp)
                        {
                            dayType = DailyLoginDayCompleteType.AutoInApp;
                        }
                        else if (todayCompleteType == DailyLoginDayCompleteType.WatchAd)
                        {
                            dayType = DailyLoginDayCompleteType.AutoWatchAd;
                        }
                        RYAnalyticsEventManager.SharedInstance().DailyLoginDayCompleted(day + 1, dayBonusCount, loginCycle, dayType);
                    }

                    RYAnalyticsEventManager.SharedInstance().DailyLoginDayCompleted(mCurDayIndex + 1, bonusForToday, loginCycle, todayCompleteType);
                    RYUserConfigManager.SharedInstance().ClearDayCompleteType();

                    if (RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex() == maxDays - 1)
                    {
                        RYUserConfigManager.SharedInstance().SetDailyLoginCycle(loginCycle + 1);
                        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(-1);
                        RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(0);
                        for (int day = 0; day < maxDays; day++)
                            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(day, RewardClaimStatus.eCannotClaimYet);
                        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString());
                    }
                    else if (RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex() != -1)
                    {
                        RYUserConfigManager.SharedInstance().SetPrevDailyLoginIndex(mCurDayIndex);
                        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(mCurDayIndex);
                    }

                    // Reads the gold bar balance before and after crediting, then animates the top
                    // bar count between them. From 100 to 250 the count ticks up over 1.5 s.
                    long prevBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                    inCell.OnClickClaim(mGiantCell, REWARD_SPRITES_BASKET);
                    long newBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                    DOVirtual.Float(prevBalance, newBalance, 1.5f, (count) =>
                    {
                        mTopRewardBarCount.text = ((int)count).ToString("n0");
                    });
                };

                // Used by every image between the first and the last. It plays the stars sound
                // only if it isn't already playing, so many arrivals don't stack the clip.
                Action OnpunchAudioCallback = () =>
                {
                    if (!RYSoundManager.SharedInstance().IsSFXPlaying(AudioClips.sx_level_complete_stars_01))
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
                    if (mTopRewardBarEffect != null)
                        mTopRewardBarEffect.Play();
                };

                for (int i = 0; i < mImageToAnimate.Count; i++)
                {
                    Action onArrived;
                    // The last flying image runs the shared finish callback and the first one
                    // commits the claim; when the list holds a single image, only the finish
                    // callback runs and credits the reward (the tap saved the claim).
                    if (i == mImageToAnimate.Count - 1)
                        onArrived = callback;
                    else if (i == 0)
                        onArrived = OnFirstRewardArrived;
                    else
                        onArrived = OnpunchAudioCallback;

                    // Images leave 0.05 s apart, starting at 0.05 s, so with 7 images the last one
                    // leaves 0.35 s after the first.
                    mImageToAnimate[i].MoveComponent(mImageToAnimate[i].transform.position,
                    mTopRewardBarImage.transform.position,
                    (i + 1) * 0.05f, onArrived, 1, true, PathType.CatmullRom, true);
                }
                // Runs right after the flights are set up; it doesn't wait for the images to land.
                mGiantCell.AnimateAndResetCumilitiveRewards();
            });
            return;
        }

        // Common-day claim. Images fly from today's cell to just above the giant cell, and each
        // landing plays the giant cell's collection effect.
        if (!mCollectionAnimationDoneOnce)
        {
            mCollectionAnimationDoneOnce = true;
            InitWitchWithAnimName("daily_bonus_happy_loop", true, !mSkipCellEffect);
            inCell.OnClickAnimation();
            SetAnimatingImagesPosition(mCellList[mCurDayIndex].transform.position, false, 2);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);

            for (int i = 0; i < mImageToAnimate.Count; i++)
            {
                mImageToAnimate[i].MoveComponent(mImageToAnimate[i].transform.position,
                mGiantCell.transform.position + new Vector3(0, 0.3f, 0),
                i * 0.05f, () =>
                {
                    mGiantCell.AnimateCollectionEffect(ref mSkipAnimation);
                }, 0.5f, true, PathType.CatmullRom, false);

                // The finishing callback runs right after the last flight is set up, not when the
                // images land, so the top bar celebration and the close delay start at once.
                if (i == mImageToAnimate.Count - 1)
                    callback();
            }
        }
    }

    /// <summary>
    /// Returns the first cell whose day has the given category, or null if no day has it. It relies
    /// on mCellList being in day order.
    /// </summary>
    RYDailyLoginCell GetFirstDailyCellOfCategoty(DailyLoginRewardCategory inCategory)
    {
        for (int i = 0; i < mCellList.Count; i++)
        {
            if (RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(i) == inCategory)
            {
                return mCellList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// With distortion on, each image's offset is added to the one before it, so the positions
    /// drift in a random walk. Each step moves up to distortionFactor on each axis, and
    /// Random.Range(0, 2) picks the sign.
    /// </summary>
    void SetAnimatingImagesPosition(Vector3 initPos, bool distort = false, float distortionFactor = 2)
    {
        for (int i = 0; i < mImageToAnimate.Count; i++)
        {
            if (distort)
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                    initPos.x += UnityEngine.Random.Range(0, distortionFactor);
                else
                    initPos.x -= UnityEngine.Random.Range(0, distortionFactor);

                if (UnityEngine.Random.Range(0, 2) == 0)
                    initPos.y += UnityEngine.Random.Range(0, distortionFactor);
                else
                    initPos.y -= UnityEngine.Random.Range(0, distortionFactor);
            }
            mImageToAnimate[i].transform.position = initPos;
        }
    }

    void DistributeAndSetAnimSprites()
    {
        // Gives each reward type an equal run of images. With 7 images and 2 types, each type gets
        // 7 / 2 = 3 images: indices 0 to 2 and 3 to 5. The leftover index 6 then gets individual
        // sprite 6 modulo the sprite count.
        List<DailyLoginRewardType> animTypes = mGiantCell.GetTypesOfCumilitiveRewards();
        var animCount = mImageToAnimate.Count;
        var animTypeCount = animTypes.Count;
        if (animTypeCount > 0 && animCount > 0)
        {
            int i = 0;
            for (int sprIndex = 0; sprIndex < animTypeCount; sprIndex++)
            {
                // Uses the reward type's numeric value as an index into the individual sprite
                // list.
                Sprite inSprite = REWARD_SPRITES_INDIVIDUAL[(int)animTypes[sprIndex]];
                // With more types than images the integer share is 0, so no run is filled and i
                // stays 0. Every image is then filled by the modulo loop below.
                i = sprIndex * (animCount / animTypeCount);

                while (i < (sprIndex + 1) * (animCount / animTypeCount))
                {
                    mImageToAnimate[i].SetImageSprite(inSprite);
                    i++;
                }
            }

            // Fills any images left over after the even split, cycling through the individual
            // sprites by image index.
            while (i < animCount)
            {
                mImageToAnimate[i].SetImageSprite(REWARD_SPRITES_INDIVIDUAL[(int)(i % REWARD_SPRITES_INDIVIDUAL.Count)]);
                i++;
            }
        }

    }
}
