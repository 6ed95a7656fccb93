/*
 * Runs a chef upgrade screen: it reads the chef's evolve level, upgrade level and star balance
 * from the user config and shows them as a progress bar, base-chef strip, star requirement and
 * stat panels. Tapping upgrade deducts stars and tweens the meter. A delayed
 * OnProgressBarAnimationComplete then classifies the step as minor (same evolve level) or major
 * (next evolve level) and starts a matching tween chain. The major chain runs MovePanelsOut,
 * AnimateCenterChefToDown, AnimateText, AnimateCenterChefToUp and MovePanelIn, and ends when the
 * vine grow animation completes. Evolve level 5 or above hands the centre display to
 * mFullUpgradeUI. The public animation flags, read through IsAnimationRunning, block taps while
 * any of these chains run.
 */
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene component whose serialized references are all wired in the Inspector; only
/// mCookingSpeedText, mPowerText and mPartyParticles are null-checked before use, so every other
/// reference must be assigned.
/// </summary>
public class RYChefUpgradeUI : MonoBehaviour
{
    [SerializeField] private GameObject mScorePanelBig;
    [SerializeField] private GameObject mScorePanelSmall;
    [SerializeField] private ParticleSystem[] mVineSurroundingParticles;
    [SerializeField] private Image mBackgroundImage;
    [SerializeField] private Image mShadow;
    [SerializeField] private ParticleSystem mPartyParticles;
    [SerializeField] private ParticleSystem mConfettiParticles;
    [SerializeField] public RYChefDescriptionScreen mChefDescScreen;
    /// <summary>
    /// Snapshot of the mInitialPos transforms' world positions, taken once in Start; MovePanelIn
    /// and AnimateText tween back to these stored vectors even after the panels themselves have
    /// been moved.
    /// </summary>
    private InitialVectorPositions mInitialVectorPos;
    [SerializeField] private RestUIHolder mPanelHolder;
    [SerializeField] private CardBase[] mSkillCardBase;
    [SerializeField] private EvolveLevel[] mChefEvolveLevels;
    [SerializeField] private ColorBgs mPanelBgs;
    [SerializeField] private Slider mFillignBar;

    [SerializeField] private Sprite mFullHandle;
    [SerializeField] private Sprite mMediateHandle;
    [SerializeField] private Image mHandleImage;

    //cooking speed and power* texts
    [SerializeField] private TMPro.TextMeshProUGUI mCookingSpeedText;
    [SerializeField] private TMPro.TextMeshProUGUI mPowerText;

    //booster spine animations 
    [SerializeField] private RYChefUI mBoosterSpine;
    [SerializeField] private RYChefUI[] mBaseChefSpines;
    [SerializeField] private Image[] mBaseChefSpinesGlows;
    [SerializeField] private RYBoxSpineUI mBoxSpine;
    [SerializeField] private TextAnims mTextAnimObjects;
    [SerializeField] private Transform[] mCardPositions;
    [SerializeField] private Material mGhostMaterial;
    [SerializeField] private Material mGhostWhiteMaterial;
    [SerializeField] private Material mNormalMaterial;
    [SerializeField] private Material mUpgradeButtonGrayMaterial;

    [SerializeField] private CenterObjects mCenterObjects;
    [SerializeField] private MinorObjects mMinorUpgradeObjects;
    [SerializeField] private UIButtons mButtons;
    [SerializeField] private InitialPositions mInitialPos;
    [SerializeField] private RYFullUpgradeChef mFullUpgradeUI;
    [SerializeField] private TextObjects mTextObjects;
    [SerializeField] private StarBase mStarBase;
    [SerializeField] private GameObject m_chefObject;

    #region Hidden global Variables

    /// <summary>
    /// Stays -1 until InitializeScreen runs; every config and detail lookup casts it to ChefType,
    /// so the screen must be initialized before anything else touches it.
    /// </summary>
    int mChefId = -1;
    Almevia.IngredientsType mIngredientType;
    /// <summary>
    /// Set by CenterImageAnimated and read by OnInfoButtonClicked, where true clears the animation
    /// flags and skips the animated hand-over to the info screen.
    /// </summary>
    bool isByPass;
    /// <summary>
    /// Set true in startBackgroundAnimation and false in stopBackgroundAnimation, together with the
    /// background image's visibility.
    /// </summary>
    bool m_animateBackground = false;
    /// <summary>
    /// eNone after ResetScreenElements; OnProgressBarAnimationComplete sets eMinor or eMajor, which
    /// picks the animation chain, makes UpdateChefLevel refresh cards only for eMajor, and stops
    /// UpdatePowerValues from doing anything until the next reset.
    /// </summary>
    private UpgradeType mUpgradeType;
    /// <summary>
    /// True from a successful upgrade tap until FlipCardsFrom90 (minor) or OnVineGrowComplete with
    /// eMajor (major); IsAnimationRunning reads it to block further taps.
    /// </summary>
    public bool mUpgradeAnimationRunning;
    /// <summary>
    /// Read by the tap guards; OnVineGrowComplete clears it, and OnInfoButtonClicked clears it on
    /// the bypass path.
    /// </summary>
    public bool mInitialScreenEntryAnimation;
    /// <summary>
    /// Recomputed by UpdateCards from the player's level progress; FadeStarBase uses it to decide
    /// whether the star image and its particle may be shown.
    /// </summary>
    private bool mCanUpgrade;
    /// <summary>
    /// Set when the upgrade tap lacked stars and opened the star shop, so OnPopUpClosed knows to
    /// re-show the star image it hid.
    /// </summary>
    private bool m_fromIAPScreen;
    [SerializeField] private Button m_SkipButton;
    /// <summary>
    /// Holds the burst particle instance from a minor upgrade; it is destroyed before a new one is
    /// made and in KillAllTweens, so at most one exists.
    /// </summary>
    private GameObject mBurstObject1;
    /// <summary>
    /// Guard that lets AnimateCenterChefToUp run its body once per major upgrade, because both the
    /// skip button and AnimateText's power tween can start it.
    /// </summary>
    private bool m_IsChefDanceCompleted;
    /// <summary>
    /// Ring particle played on the upgraded meter marker; it is replaced the same way as
    /// mBurstObject1.
    /// </summary>
    private GameObject mRingObject;
    /// <summary>
    /// Set by the skip button; AnimateText then leaves its text objects inactive while its tweens
    /// still run.
    /// </summary>
    private bool m_isSkipButtonPressed;
    /// <summary>
    /// Applied to the vine when the masking background's scale tween starts; until then
    /// ResetScreenElements keeps the vine at zero scale.
    /// </summary>
    private Vector3 mVineScale = new Vector3(0.87f, 0.9f, 1f);
    #endregion

    public Almevia.IngredientsType CURRENT_INGREDIENT
    {
        get { return mIngredientType; }
    }
    public int CURRENT_CHEF
    {
        get { return mChefId; }
    }

    /// <summary>
    /// Caches the panel positions before any tween moves them and hides the skip button, which only
    /// appears during the major-upgrade sequence.
    /// </summary>
    void Start()
    {
        mInitialVectorPos = new InitialVectorPositions();
        mInitialVectorPos.mBoxPanelPos = mInitialPos.mBoxPanelPos.position;
        mInitialVectorPos.mCardBasePos = mInitialPos.mCardBasePos.position;
        mInitialVectorPos.mHeaderPos = mInitialPos.mHeaderPos.position;
        mInitialVectorPos.mInfoPos = mInitialPos.mInfoPos.position;
        mInitialVectorPos.mPowerPos = mInitialPos.mPowerPos.position;

        mInitialVectorPos.mAnimTextPos = mInitialPos.mAnimTextPos.position;
        mInitialVectorPos.mBoosterTextAnimPos = mInitialPos.mBoosterTextAnimPos.position;
        m_SkipButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Prepares the screen for one chef and ingredient type; isBypass true leaves activation of
    /// this object to the caller.
    /// </summary>
    public void InitializeScreen(int inChefId, Almevia.IngredientsType inIngType, bool isBypass = false)
    {
        // Cleared here so FadeStarBase cannot show the star image before UpdateCards has checked
        // the level requirement.
        mCanUpgrade = false;
        if (!mChefDescScreen.FROM_AUTO_UPGRADE)
        {
            mChefDescScreen.UpdateBackButtonState(true);
        }
        mUpgradeAnimationRunning = false;
        mChefId = inChefId;
        mIngredientType = inIngType;
        UpdateStrings();
        // ResetScreenElements sets mUpgradeType to eNone, and UpdatePowerValues below only does
        // anything in that state, so this call must come first.
        ResetScreenElements();
        // Gives the centre chef this chef's properties before UpdatePowerValues reads CHEF_BOOSTER
        // and BOOSTER_RANGE from it.
        UpdateReleventChefs(false);
        UpdateColorS();
        UpdatePowerValues();
        UpdateCards();
        UpdateUpgradeBar();
        if (!isBypass)
        {
            gameObject.SetActive(true);
        }

        // On devices matched by this check the chef object is moved to a fixed local position of
        // (-25, -250).
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_chefObject.transform.localPosition = new Vector3(-25f, -250f, 0f);
        }
    }

    private void UpdateStrings()
    {
        mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("stars_required_for_upgrade");
    }

    /// <summary>
    /// Returns every animated element to its hidden start state: panels at alpha 0, lines and glows
    /// at zero scale, and panels back at the mInitialPos transforms. AnimateRestUI and the masking
    /// tween then bring them in, and anything not reset here keeps whatever state the last upgrade
    /// left behind.
    /// </summary>
    private void ResetScreenElements()
    {
        mButtons.mUpgradeButton.interactable = false;
        mUpgradeType = UpgradeType.eNone;
        mPanelHolder.mCardBasePanel.transform.position = mInitialPos.mCardBasePos.position;
        mPanelHolder.mPowerPanel.transform.position = mInitialPos.mPowerPos.position;
        mPanelHolder.mInfo.transform.position = mInitialPos.mInfoPos.position;
        mPanelHolder.mHeader.transform.position = mInitialPos.mHeaderPos.position;
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mFullUpgradeUI.mChefHolderCanvas.alpha = 0f;
        mMinorUpgradeObjects.mChefUpgarde.alpha = 0f;
        mPanelHolder.mPowerPanel.alpha = 0f;
        mPanelHolder.mInfo.alpha = 0f;
        mPanelHolder.mBottom.alpha = 0f;
        mPanelHolder.mTextAnimBg.alpha = 0f;
        mPanelHolder.mFullUpgrade.alpha = 0f;
        mPanelHolder.mCardBasePanel.alpha = 0f;
        mStarBase.mStarImage.color = new Color(1f, 1f, 1f, 0f);
        mPanelHolder.mUpgradeMeterPanel.alpha = 0f;
        mMinorUpgradeObjects.mMainPanel.alpha = 0f;
        mPanelHolder.mFullUpgrade.transform.localScale = Vector3.zero;
        mPanelHolder.mChefLine.transform.localScale = Vector3.zero;
        mPanelHolder.mGlowList.transform.localScale = Vector3.zero;
        mPanelHolder.mBackGroundBg.gameObject.SetActive(false);
        mPanelHolder.mChefLine.gameObject.SetActive(true);
        mCenterObjects.mBGGlow.transform.localScale = new Vector3(1.03f, 1f, 1f);
        mCenterObjects.mBGGlow1.transform.localScale = new Vector3(1f, 1.03f, 1f);
        mPanelHolder.mGlowList.gameObject.SetActive(true);
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mCenterObjects.mBGImage.gameObject.SetActive(true);
        mCenterObjects.mCenterChef.gameObject.SetActive(false);
        // Base scale of the centre chef; AnimateCenterChefToUp returns to 0.75 for chefs below
        // evolve level 5 and 0.85 for the rest.
        mCenterObjects.mCenterChef.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
        // The resting position that AnimateCenterChefToDown offsets from and AnimateCenterChefToUp
        // returns to.
        mCenterObjects.mCenterChef.transform.position = mChefDescScreen.GetChefPossition(false, mChefId);
    }

    /// <summary>
    /// Hides all regular centre visuals and hands display to mFullUpgradeUI for chefs at evolve
    /// level 5 or above. fromFullAnim true keeps the centre chef active, so a chef still dancing
    /// after a major upgrade is not cut off; OnDanceOfChefComplete hides it later.
    /// </summary>
    private void OnChefFullUpgrade(bool fromFullAnim = false)
    {
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mBGImage.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mPanelHolder.mGlowList.gameObject.SetActive(false);
        mCenterObjects.mVine.gameObject.SetActive(false);
        if (!fromFullAnim)
        {
            mCenterObjects.mCenterChef.gameObject.SetActive(false);
        }
        mStarBase.mStarImage.gameObject.SetActive(false);
        mPanelHolder.mCardBasePanel.gameObject.SetActive(false);
        mPanelHolder.mChefLine.gameObject.SetActive(false);
        mFullUpgradeUI.InitializeScreen(mChefId, mIngredientType, false);
        mPanelHolder.mFullUpgrade.alpha = 1f;
        mFullUpgradeUI.CenterFullImageAnimated(false);
    }

    /// <summary>
    /// Starts the centre entry animation and always ends with AnimateRestUI. Evolve level 5 or
    /// above goes to the full-upgrade display. Otherwise, unless bypassing to the info screen, the
    /// masking background spins and grows after 1.3 s, and only when that grow starts are the
    /// glows, vine and vine particles turned on.
    /// </summary>
    public void CenterImageAnimated(bool isByPassToInfoScreen = false, bool fromFull = false)
    {
        isByPass = isByPassToInfoScreen;
        if (RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId) >= 5)
        {
            OnChefFullUpgrade(fromFull);
        }
        else if (!isByPassToInfoScreen)
        {
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
            mCenterObjects.mMaskingBG.gameObject.SetActive(true);
            // Kills earlier tweens on the mask so repeated calls do not stack rotations or scale
            // tweens.
            mCenterObjects.mMaskingBG.transform.DOKill();
            mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
            // The id 9991 lets this rotation be found or killed through DOTween's id-based calls.
            mCenterObjects.mMaskingBG.transform.DORotate(new Vector3(0f, 0f, -360f), 0.1f).SetRelative().SetDelay(0f).SetId(9991);
            mCenterObjects.mMaskingBG.transform.DOScale(Vector3.one, 0.1f).SetDelay(1.3f).SetEase(Ease.OutCirc)
                            .OnStart(delegate
                            {
                                mCenterObjects.mBGGlow.transform.DOKill();
                                mCenterObjects.mBGGlow1.transform.DOKill();
                                mCenterObjects.mBGGlow.gameObject.SetActive(true);
                                mCenterObjects.mBGGlow1.gameObject.SetActive(true);
                                // Relative -360 degrees per 8 s with infinite incremental loops
                                // spins the glows forever; only DOKill, here on the next call or
                                // in KillAllTweens, stops them.
                                mCenterObjects.mBGGlow1.transform.DORotate(new Vector3(0f, 0f, -360f), 8f).SetRelative().SetDelay(0f).SetLoops(-1, LoopType.Incremental);
                                mCenterObjects.mBGGlow.transform.DORotate(new Vector3(0f, 0f, -360f), 8f).SetRelative().SetLoops(-1, LoopType.Incremental);
                                mCenterObjects.mVine.gameObject.SetActive(true);
                                mCenterObjects.mVine.transform.localScale = mVineScale;
                                PlayVine();
                            })
                            .OnComplete(delegate
                            {
                                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_leaves_animation, false);
                            });
        }
        AnimateRestUI();
    }

    public RYChefUI GetChefForTut()
    {
        return mCenterObjects.mCenterChef;
    }

    public Button GetUpgradeButton()
    {
        return mButtons.mUpgradeButton;
    }

    public Button GetChefBoxButton()
    {
        return mButtons.mChefBoxButton;
    }

    /// <summary>
    /// Ignored while any entry or upgrade animation runs; otherwise it plays the tap sound and
    /// stops the vine particles.
    /// </summary>
    public void OnClickChefBoxButton()
    {
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        stopVineSurroundingParticles();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
    }

    /// <summary>
    /// Unsubscribing before subscribing keeps exactly one OnVineGrowComplete handler even if
    /// PlayVine runs several times. ClearTracks makes vine_grow start from its first frame.
    /// </summary>
    void PlayVine()
    {
        if (mCenterObjects.mVine.AnimationState != null)
        {
            mCenterObjects.mVine.AnimationState.Complete -= new Spine.AnimationState.TrackEntryDelegate(OnVineGrowComplete);
            mCenterObjects.mVine.AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(OnVineGrowComplete);
            mCenterObjects.mVine.AnimationState.ClearTracks();
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_grow", false);
            startVineSurroundingParticles();
        }
    }

    /// <summary>
    /// Spine fires Complete at the end of every loop of a looping animation, so the handler removes
    /// itself once it switches to the looping vine_idle. For a major upgrade this is the last step
    /// of the chain and clears mUpgradeAnimationRunning.
    /// </summary>
    void OnVineGrowComplete(Spine.TrackEntry inEntry)
    {
        mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_idle", true);
        mCenterObjects.mVine.AnimationState.Complete -= OnVineGrowComplete;
        if (mUpgradeType == UpgradeType.eMajor)
        {
            mUpgradeAnimationRunning = false;
            mChefDescScreen.TutorialAfterPromoteAnimation();
        }
        mInitialScreenEntryAnimation = false;
        mChefDescScreen.mChefInfoUI.mInitialInfoScreenBackAnimation = false;
        mChefDescScreen.TutorialAfterUpgradeScreenAnimation();
    }

    /// <summary>
    /// Shows the regular or the full-upgrade centre chef according to evolve level; isBypass then
    /// jumps straight to the info screen.
    /// </summary>
    public void EnableCenterChef(bool isBypass = false)
    {
        if (RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId) >= 5)
            mFullUpgradeUI.EnableCenterChef(false);
        else
            mCenterObjects.mCenterChef.gameObject.SetActive(true);

        if (isBypass)
        {
            OnInfoButtonClicked();
        }
    }

    /// <summary>
    /// Returns a new empty list; the two discarded index reads throw if the next-level list has
    /// fewer than two entries.
    /// </summary>
    private List<Cards> GetCardsForBase()
    {
        List<Cards> cards = new List<Cards>();
        List<int> list = new List<int>();
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        _ = list[1];
        _ = list[0];
        return cards;
    }

    /// <summary>
    /// End of a dance: a chef now at evolve level 5 or above swaps to the full-upgrade chef,
    /// otherwise the idle loop resumes. The music paused in AnimateCenterChefToDown resumes here.
    /// </summary>
    private void OnDanceOfChefComplete()
    {
        if (RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId) >= 5)
        {
            mCenterObjects.mCenterChef.gameObject.SetActive(false);
            mFullUpgradeUI.EnableCenterChef(false);
        }
        else
        {
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        }
        RYSoundManager.SharedInstance().ResumeBGMusic();
    }

    /// <summary>
    /// Called when a popup over this screen closes; after a trip to the star shop it re-shows the
    /// star image and recomputes the star texts, since the balance may have changed.
    /// </summary>
    public void OnPopUpClosed()
    {
        if (m_fromIAPScreen)
        {
            mStarBase.mStarImage.gameObject.SetActive(true);
        }
        UpdateCards();
        startVineSurroundingParticles();
    }

    /// <summary>
    /// Rebuilds the star requirement area from the current balance and the next upgrade's cost and
    /// level gate, and sets the upgrade button state.
    /// </summary>
    public void UpdateCards()
    {
        // Skips the refresh while the description screen is inactive; any exception from reading
        // that reference is swallowed and the refresh goes on.
        try
        {
            if (!mChefDescScreen.gameObject.activeSelf)
            {
                return;
            }
        }
        catch { }

        // Full chefs show the full-upgrade panel instead of the card base and star image.
        if (RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId) >= 5)
        {
            mPanelHolder.mFullUpgrade.gameObject.SetActive(true);
            mPanelHolder.mCardBasePanel.gameObject.SetActive(false);
            mStarBase.mStarImage.gameObject.SetActive(false);
        }
        else
        {
            mPanelHolder.mFullUpgrade.gameObject.SetActive(false);
            mPanelHolder.mCardBasePanel.gameObject.SetActive(true);
        }
        GetCardsForBase();
        // Indexes 0 to 2 require mSkillCardBase to hold at least three entries.
        mSkillCardBase[0].mTargetObject.gameObject.SetActive(false);
        mSkillCardBase[1].mTargetObject.gameObject.SetActive(false);
        mSkillCardBase[2].mTargetObject.gameObject.SetActive(false);
        long userBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        List<int> list = new List<int>();
        // The next upgrade step comes back as [evolve, upgrade], and the cost is looked up for
        // that step.
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int mUpgradeLevel = list[1];
        int mEvolveLevel = list[0];
        int requiredCount = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, mUpgradeLevel, mEvolveLevel));
        // Values below 100 are padded to three digits, so 7 becomes "007" and 45 becomes "045",
        // while 120 stays "120".
        string avlCount = (userBalance >= 100) ? userBalance.ToString() : userBalance.ToString("000");
        string reqCount = (requiredCount >= 100) ? requiredCount.ToString() : requiredCount.ToString("000");
        string _strCOunt = String.Empty;

        // Change color if there are enough Stars
        if (userBalance < requiredCount)
        {
            _strCOunt = String.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_red_upgrade_star_count"), avlCount, reqCount);
        }
        else
        {
            _strCOunt = String.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_green_upgrade_star_count"), avlCount, reqCount);
        }
        mStarBase.mRightSkillCount.text = _strCOunt;
        mStarBase.mLeftSkillCount.color = Color.white;
        mStarBase.mRightSkillCount.color = Color.white;
        mTextObjects.mStarRequired.gameObject.SetActive(false);
        mStarBase.mLeftSkillCount.gameObject.SetActive(false);
        mStarBase.mRightSkillCount.gameObject.SetActive(false);
        mStarBase.mTickImg.gameObject.SetActive(false);

        // The level the player is on is the completed-level count plus one; with 14 levels done it
        // is 15, which passes a requirement of 15 but not 16.
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int CanReuqestLevel = RYChefDetailManager.SharedInstance().GetChefUpgradeAvailableLevel(mChefId, mUpgradeLevel, mEvolveLevel);
        mCanUpgrade = false;
        if (currentLevel >= CanReuqestLevel)
        {
            mTextObjects.mStarRequired.gameObject.SetActive(true);
            mTextObjects.mLevelPassDesc.gameObject.SetActive(false);
            mStarBase.mTargetObject.gameObject.SetActive(true);
            mCanUpgrade = true;

        }
        else
        {
            mTextObjects.mLevelPassDesc.gameObject.SetActive(true);
            mTextObjects.mStarRequired.gameObject.SetActive(false);
            // Below the required level the requirement text shows that level, and the button turns
            // grey, which from in-game team selection also starts the description screen's
            // auto-close.
            mTextObjects.mLevelPassDesc.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("chef_next_upgrade_available"), CanReuqestLevel.ToString());
            mCanUpgrade = false;
            SetUpgradButtonState(false);
        }
        if (mCanUpgrade)
        {
            mTextObjects.mStarRequired.gameObject.SetActive(true);
            mStarBase.mStarEffectParticle.gameObject.SetActive(true);
            mStarBase.mLeftSkillCount.gameObject.SetActive(true);
            mStarBase.mRightSkillCount.gameObject.SetActive(true);
            // Both branches enable the button; only the text and the colour of the left count
            // differ, because a tap without enough stars is routed to the shop by
            // OnClickUpgradeButtonClick.
            if (userBalance >= requiredCount)
            {

                mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("you_have_enough_stars_to_upgrade");
                mStarBase.mLeftSkillCount.gameObject.SetActive(true);
                mStarBase.mRightSkillCount.gameObject.SetActive(true);
                mStarBase.mLeftSkillCount.color = Color.green;
                SetUpgradButtonState(true);
                mStarBase.mStarEffectParticle.Play();
            }

            else
            {
                mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("you_dont_have_enough_stars_to_upgrade");
                mStarBase.mLeftSkillCount.gameObject.SetActive(true);
                mStarBase.mRightSkillCount.gameObject.SetActive(true);
                mStarBase.mLeftSkillCount.color = Color.red;
                SetUpgradButtonState(true);
                mStarBase.mStarEffectParticle.Play();
            }
        }
    }

    private void UpdateFillerValue(float fillerValue)
    {
        mFillignBar.value = fillerValue;
    }

    /// <summary>
    /// Refreshes the centre chef and the strip of base chefs: spine i stands for evolve level i +
    /// 1. With evolve level 3 and five spines, spines 0 to 2 get the normal material, only spine 2
    /// shows its glow, and spines 3 and 4 are ghosted. mBaseChefSpinesGlows must be at least as
    /// long as mBaseChefSpines.
    /// </summary>
    private void UpdateReleventChefs(bool fromUpgradeAnim)
    {
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);

        mCenterObjects.mCenterChef.AssignChefProperties(mChefId);

        // During the upgrade animation the idle loop is not started, so the booster or dance
        // animation already playing is not replaced.
        if (!fromUpgradeAnim)
        {
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        }

        for (int i = 0; i < mBaseChefSpines.Length; i++)
        {
            RYChefUI _chef = mBaseChefSpines[i];
            _chef.AssignChefProperties(mChefId);
            _chef.ChangeChefLook(i + 1, 1);
            if (i + 1 <= mEvolveLevel)
            {
                MakeChefNormal(_chef);
                if ((i + 1) == mEvolveLevel)
                {
                    mBaseChefSpinesGlows[i].gameObject.SetActive(true);
                    Color _c = mBaseChefSpinesGlows[i].color;
                    _c.a = alphaForGlow(mIngredientType);
                    mBaseChefSpinesGlows[i].color = _c;
                }
                else
                {
                    mBaseChefSpinesGlows[i].gameObject.SetActive(false);
                }
            }
            else
            {
                MakeChefHidden(_chef);
                mBaseChefSpinesGlows[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Alpha for the current-level glow by ingredient type; any type not listed keeps 1.
    /// </summary>
    private float alphaForGlow(Almevia.IngredientsType type)
    {
        float val = 1f;
        switch (type)
        {
            case Almevia.IngredientsType.eFruits:
                val = 0.6156863f;
                break;
            case Almevia.IngredientsType.eMeat:
                val = 0.68235296f;
                break;
            case Almevia.IngredientsType.eVeggies:
                val = 1f;
                break;
            case Almevia.IngredientsType.eMilkProducts:
                val = 1f;
                break;
            case Almevia.IngredientsType.eSpices:
                val = 0.56078434f;
                break;
        }
        return val;
    }

    /// <summary>
    /// Writes the cooking speed and power texts and restarts the booster spine, but only while
    /// mUpgradeType is eNone, that is, between a reset and the next upgrade step.
    /// </summary>
    private void UpdatePowerValues()
    {
        if (mUpgradeType == UpgradeType.eNone)
        {
            int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
            int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
            // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767.
            int CookingSpeedValue = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, mUpgradeLevel, mEvolveLevel));
            if (mCookingSpeedText != null)
            {
                mCookingSpeedText.text = CookingSpeedValue.ToString();
            }
            mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
            var boosterSpineAnimName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mIngredientType, mCenterObjects.mCenterChef.CHEF_BOOSTER);
            mBoosterSpine.PlayIngredientAnimation(boosterSpineAnimName, true, 1f, null, true, true);
            // Deactivating and reactivating the booster spine's object makes Unity run its
            // OnDisable and OnEnable.
            mBoosterSpine.gameObject.SetActive(false);
            mBoosterSpine.gameObject.SetActive(true);
            // The booster range is turned into a zero-based index and clamped at 0: range 3 gives
            // index 2, and range 0 gives -1, which becomes 0.
            int _strPower = mCenterObjects.mCenterChef.BOOSTER_RANGE;
            _strPower -= 1;
            _strPower = _strPower <= -1 ? 0 : _strPower;
            if (mPowerText != null)
            {
                mPowerText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, _strPower);
                // An empty power text swaps the large score panel background for the small one.
                if (mPowerText.text == string.Empty)
                {
                    mScorePanelBig.GetComponent<Image>().enabled = false;
                    mScorePanelSmall.GetComponent<Image>().enabled = true;
                }
                else
                {
                    mScorePanelBig.GetComponent<Image>().enabled = true;
                    mScorePanelSmall.GetComponent<Image>().enabled = false;
                }
            }
        }
    }

    private void MakeChefNormal(RYChefUI inChef)
    {
        inChef.SpineCompo.material = mNormalMaterial;
    }

    /// <summary>
    /// Ghosted chefs use mGhostMaterial tinted with the ingredient's card-name colour.
    /// </summary>
    private void MakeChefHidden(RYChefUI inChef)
    {
        inChef.SpineCompo.material = mGhostMaterial;
        inChef.SpineCompo.material.color = RYColorDataManager.SharedInstance().GetSkillCardNameHolderColor(mIngredientType);
    }

    /// <summary>
    /// Sets the progress bar fill, the handle sprite and the evolve and upgrade markers from the
    /// current levels. Levels at or below the current one show their complete image. In the current
    /// level, reached pips are opaque and the current pip is scaled 1.3; later pips use alpha 0.7.
    /// With evolve 4 and upgrade 1, pips 0 and 1 are opaque, pip 1 is enlarged and pip 2 is faded.
    /// </summary>
    private void UpdateUpgradeBar()
    {
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        float fillerVal = GetFloatValueForFiller(mEvolveLevel, mUpgradeLevel);
        UpdateFillerValue(fillerVal);

        if (mEvolveLevel >= 5)
        {
            mHandleImage.sprite = mFullHandle;
        }
        else
        {
            mHandleImage.sprite = mMediateHandle;
        }

        for (int i = 0; i < mChefEvolveLevels.Length; i++)
        {
            EvolveLevel _evLevel = mChefEvolveLevels[i];
            // Fruits and spices use fixed marker colours; every other type takes the card panel
            // colour from the colour manager.
            if (mIngredientType == IngredientsType.eFruits)
            {
                _evLevel.mGameObject.color = new Color(0.7647059f, 0.29411766f, 0.23137255f);
            }
            else if (mIngredientType == IngredientsType.eSpices)
            {
                _evLevel.mGameObject.color = new Color(0.6117647f, 0.38039216f, 0.1764706f);
            }
            else
            {
                _evLevel.mGameObject.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
            }

            if (_evLevel.mEvolveLevel <= mEvolveLevel)
            {
                _evLevel.mCompleteImage.gameObject.SetActive(true);
                if (_evLevel.mUpgradeLevel != null)
                {
                    foreach (var item in _evLevel.mUpgradeLevel)
                    {
                        item.mBaseImage.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);
                        if (_evLevel.mEvolveLevel == mEvolveLevel)
                        {
                            if (item.mUpgradeLevel <= mUpgradeLevel)
                            {
                                item.mBaseImage.color = new Color(1f, 1f, 1f, 1f);
                                if (item.mUpgradeLevel == mUpgradeLevel)
                                {
                                    item.mBaseImage.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                                }
                                else
                                {
                                    item.mBaseImage.gameObject.transform.localScale = Vector3.one;
                                }
                            }
                            else
                            {
                                item.mBaseImage.color = new Color(1f, 1f, 1f, 0.7f);
                                item.mBaseImage.gameObject.transform.localScale = Vector3.one;
                            }
                        }
                        else
                        {
                            item.mBaseImage.color = new Color(1f, 1f, 1f, 1f);
                            item.mBaseImage.gameObject.transform.localScale = Vector3.one;
                        }
                    }
                }
            }
            else
            {
                _evLevel.mCompleteImage.gameObject.SetActive(false);
                if (_evLevel.mUpgradeLevel != null)
                {
                    foreach (var item in _evLevel.mUpgradeLevel)
                    {
                        item.mBaseImage.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);
                        item.mBaseImage.color = new Color(1f, 1f, 1f, 0.7f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fades the rest of the UI in over 0.5 s through UpdateAlpha and brings the star area back,
    /// subject to mCanUpgrade.
    /// </summary>
    private void AnimateRestUI()
    {
        DG.Tweening.DOTween.To(UpdateAlpha, 0f, 1f, 0.5f);
        FadeStarBase(1f);
        mStarBase.mStarEffectParticle.gameObject.SetActive(true);
        mStarBase.mStarEffectParticle.Play();
    }

    /// <summary>
    /// Setter shared by the fade-in (0 to 1) and the fade-outs (1 to 0). It reads the evolve level
    /// on every call, so full chefs scale the full-upgrade panel while others drive the star, card,
    /// meter and chef-line elements.
    /// </summary>
    private void UpdateAlpha(float val)
    {
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        mPanelHolder.mPowerPanel.alpha = val;
        if (mEvolveLevel >= 5)
        {
            mPanelHolder.mFullUpgrade.transform.localScale = new Vector3(val, val, val);
        }
        else
        {
            mStarBase.mStarImage.color = new Color(1f, 1f, 1f, val);
            mPanelHolder.mCardBasePanel.alpha = val;
            mPanelHolder.mUpgradeMeterPanel.alpha = val;
            mPanelHolder.mChefLine.transform.localScale = new Vector3(val, val, val);
        }
        mPanelHolder.mGlowList.transform.localScale = new Vector3(val, val, val);
        mPanelHolder.mInfo.alpha = val;
    }

    /// <summary>
    /// Maps an (evolve, upgrade) pair to a slider value. Pairs not in the table return 0: (2, 2)
    /// gives 0, (4, 2) gives 0.869, and evolve 1 gives 0.092 for any upgrade. Only upgrade 0 is
    /// mapped at evolve 5.
    /// </summary>
    private float GetFloatValueForFiller(int evolve, int upgrade)
    {
        float result = 0f;

        switch (evolve)
        {
            case 1:
                result = 0.092f;
                break;

            case 2:
                if (upgrade == 0)
                {
                    result = 0.304f;
                }
                else if (upgrade == 1)
                {
                    result = 0.413f;
                }
                break;

            case 3:
                if (upgrade == 0)
                {
                    result = 0.522f;
                }
                else if (upgrade == 1)
                {
                    result = 0.62f;
                }
                break;

            case 4:
                if (upgrade == 0)
                {
                    result = 0.741f;
                }
                else if (upgrade == 1)
                {
                    result = 0.805f;
                }
                else if (upgrade == 2)
                {
                    result = 0.869f;
                }
                break;
            case 5:
                if (upgrade == 0)
                {
                    result = 0.985f;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Counts the star text from the old to the new balance over 1 s; each frame the float is cast
    /// to int, so values are truncated, and the green format is always used.
    /// </summary>
    private void AnimateStarDeduction(long from, long to, long req)
    {
        DG.Tweening.DOTween.To(delegate (float val)
        {
            int value = (int)val;
            string _strCount = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_green_upgrade_star_count"), value, req);
            mStarBase.mRightSkillCount.text = _strCount;
        }, from, to, 1f);
    }

    /// <summary>
    /// Handles the upgrade tap. Taps are ignored during tutorial or screen animations. Without
    /// enough stars it opens the star shop instead, giving communication data that names the chef
    /// description screen. Otherwise it deducts the cost, logs analytics, refreshes the cards,
    /// notifies the description screen, counts the stars down and starts the meter animation.
    /// </summary>
    public void OnClickUpgradeButtonClick()
    {
        if ((RYTutorialManager.SharedInstance().mTutorialAnimating == true))
        {
            return;
        }
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;
        m_fromIAPScreen = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        List<int> list = new List<int>();
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int mUpgradeLevel = list[1];
        int mEvolveLevel = list[0];
        long userBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        int requiredCount = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, mUpgradeLevel, mEvolveLevel));
        if (userBalance < requiredCount)
        {
            m_fromIAPScreen = true;
            mStarBase.mStarImage.gameObject.SetActive(false);
            mStarBase.mStarEffectParticle.Stop();
            stopVineSurroundingParticles();
            RYUserInterface.UserInterfaceCommunicationData _commDat = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.ChefDescriptionScreen, AlertStatus.eNuetral, 1);
            // The star image, its particle and the vine particles are hidden before the shop
            // opens; OnPopUpClosed restores them.
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopStarUIScreen, _commDat);
            return;
        }

        long _prevBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        long _requiredCount = RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, mUpgradeLevel, mEvolveLevel);
        long _newBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) - _requiredCount;
        // The new balance is clamped at 0, so a balance of 50 and a cost of 50 leaves 0, never a
        // negative value.
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, _newBalance <= 0 ? 0 : _newBalance, true);
        // The analytics label depends on whether the screen was opened from in-game team
        // selection.
        if (mChefDescScreen.FROM_TEAMSELECTION_INGAME)
        {
            RYAnalyticsEventManager.SharedInstance().StarsSinkByLevel(_requiredCount, "InGame_Chef_Upgrade_" + mChefId);
        }
        else
        {
            RYAnalyticsEventManager.SharedInstance().StarsSinkByLevel(_requiredCount, "Chef_Upgrade_" + mChefId);
        }
        // UpdateCards writes the new balance at once, and the deduction tween started after it
        // overwrites that text while counting down.
        UpdateCards();
        mChefDescScreen.OnPromoteClicked();
        AnimateStarDeduction(_prevBalance, _newBalance, _requiredCount);
        AnimateStarDeduction(_prevBalance, _newBalance, _requiredCount);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUgrade Button");
        // Set before AnimateUpgradeMeter so the guard above blocks new taps for the whole chain
        // that follows.
        mUpgradeAnimationRunning = true;
        AnimateUpgradeMeter();
    }

    /// <summary>
    /// Applies a finished upgrade step to the display: it passes the next [evolve, upgrade] step to
    /// the centre chef and refreshes the power values, meter and base chefs, then runs the
    /// achievement, journal and analytics checks. Cards are refreshed here only for a major
    /// upgrade; minor upgrades refresh them at the end of FlipCardsTo90.
    /// </summary>
    private void UpdateChefLevel()
    {
        List<int> list = new List<int>();
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        mCenterObjects.mCenterChef.UpdateChefLevel(list[0], list[1]);
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        UpdatePowerValues();

        //we need to update card to display the new current star requirement
        if (mUpgradeType == UpgradeType.eMajor)
        {
            UpdateCards();
        }

        UpdateUpgradeBar();
        UpdateReleventChefs(true);

        RYAchievementManager.SharedInstance().AchievementCheckAfterChefUpgrade();
        if (RYConfigManager.SharedInstance().IsJournalEnabled())
        {
            RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eUpgradeChefs);
        }
        SendChefSinkDataToAnalytics();
    }

    /// <summary>
    /// Starts the hand-over to the info screen: the vine goes back to its frame, the rest of the UI
    /// fades out over 0.5 s and the glows, vine and mask shrink to zero. Exceptions from the vine's
    /// Spine state are swallowed so the fades still run.
    /// </summary>
    private void HideAllExceptCenterChef()
    {
        try
        {
            mCenterObjects.mVine.AnimationState.ClearTracks();
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
        }
        catch { }
        mBoosterSpine.gameObject.SetActive(false);
        DG.Tweening.DOTween.To(UpdateAlpha, 1f, 0f, 0.5f);
        mCenterObjects.mBGGlow.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mBGGlow1.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mVine.transform.DOScale(Vector3.zero, 0.5f);
        stopVineSurroundingParticles();
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
        mStarBase.mStarEffectParticle.gameObject.SetActive(false);
    }

    private void HideAllExceptFullCenterChef()
    {
        mBoosterSpine.gameObject.SetActive(false);
        DG.Tweening.DOTween.To(UpdateAlpha, 1f, 0f, 0.5f);
        mFullUpgradeUI.HideAllExceptFullCenterChef();
        mStarBase.mStarEffectParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves from this screen to the chef info screen. On the animated path the info screen's entry
    /// flag is set first, so IsAnimationRunning blocks taps. The chef, regular or full-upgrade
    /// depending on evolve level, scales to 0.8 and moves to the info position over 0.7 s while its
    /// cooking animation plays, and that animation's callback opens the info screen and deactivates
    /// this one. The bypass path opens the info screen at once and leaves this object active.
    /// </summary>
    public void OnInfoButtonClicked()
    {
        // Bypass clears both flags so the guard below cannot reject the call.
        if (isByPass) { mUpgradeAnimationRunning = false; mInitialScreenEntryAnimation = false; }
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        RYAnalyticsEventManager.SharedInstance().ChefInfoClicked((ChefType)mChefId);
        var fullChef = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId) >= 5;
        if (!isByPass)
        {
            mChefDescScreen.mChefInfoUI.mInitialInfoScreenEntryAnimation = true;

            if (!fullChef)
            {
                HideAllExceptCenterChef();
                mCenterObjects.mCenterChef.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.7f).SetEase(Ease.InExpo);
                mCenterObjects.mCenterChef.transform.DOMove(mChefDescScreen.GetChefPossition(true, mChefId), 0.7f).SetEase(Ease.InExpo).OnComplete(delegate
                {

                });
                mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, delegate
                {
                    mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType, isByPass);
                    mCenterObjects.mCenterChef.gameObject.SetActive(false);
                    mChefDescScreen.mChefInfoUI.EnableCenterChef();
                    gameObject.SetActive(false);
                }, true);
            }
            else
            {
                HideAllExceptFullCenterChef();
                mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.7f).SetEase(Ease.InExpo);
                mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOMove(mChefDescScreen.GetChefPossition(true, mChefId), 0.7f).SetEase(Ease.InExpo).OnComplete(delegate
                {

                });
                mFullUpgradeUI.mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, delegate
                {
                    mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType, isByPass);
                    mCenterObjects.mCenterChef.gameObject.SetActive(false);
                    mChefDescScreen.mChefInfoUI.EnableCenterChef();
                    gameObject.SetActive(false);
                }, true);
            }
            
        }
        else
        {
            mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType, isByPass);
            mChefDescScreen.mChefInfoUI.EnableCenterChef();
        }
    }

    /// <summary>
    /// Colours the pattern background, card panel and gradient by ingredient type.
    /// </summary>
    private void UpdateColorS()
    {
        mCenterObjects.mBGImage.color = RYColorDataManager.SharedInstance().GetChefUpgradePatternBgColor(mIngredientType);
        mPanelBgs.mCardBasePanel.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
        mPanelBgs.mUpgradeUIGradientBg.color = RYColorDataManager.SharedInstance().GetChefScreenGradientColor(mIngredientType);
    }

    /// <summary>
    /// First step of the major-upgrade animation: panels slide off relative to where they are (card
    /// base 5 units down, header 2 up, info 2 left, power 2 right) over 3 s, and the meter, lines
    /// and glows fade or shrink. Then the centre chef drops. MovePanelIn later returns the panels
    /// to the positions cached in Start.
    /// </summary>
    void MovePanelsOut()
    {
        stopVineSurroundingParticles();
        mPanelHolder.mCardBasePanel.transform.DOMoveY(mPanelHolder.mCardBasePanel.transform.position.y - 5f, 3f).SetEase(Ease.OutExpo);
        mPanelHolder.mHeader.transform.DOMoveY(mPanelHolder.mHeader.transform.position.y + 2f, 3f).SetEase(Ease.OutExpo);
        mPanelHolder.mInfo.transform.DOMoveX(mPanelHolder.mInfo.transform.position.x - 2f, 3f).SetEase(Ease.OutExpo);
        mPanelHolder.mPowerPanel.transform.DOMoveX(mPanelHolder.mPowerPanel.transform.position.x + 2f, 3f).SetEase(Ease.OutExpo);
        mPanelHolder.mUpgradeMeterPanel.DOFade(0f, 0.5f);
        mPanelHolder.mChefLine.transform.DOScale(Vector3.zero, 0.5f);
        mPanelHolder.mGlowList.transform.DOScale(Vector3.zero, 0.5f);
        mPanelBgs.mUpgradeUIGradientBg.transform.DOScaleY(1.5f, 1f);
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);

        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        AnimateCenterChefToDown();
    }

    /// <summary>
    /// Brings the panels back to the positions cached in Start. It also re-runs the centre entry
    /// animation, whose vine completion ends the major chain.
    /// </summary>
    void MovePanelIn()
    {
        mPanelHolder.mCardBasePanel.transform.DOMoveY(mInitialVectorPos.mCardBasePos.y, 2f).SetEase(Ease.OutExpo);
        mPanelHolder.mHeader.transform.DOMoveY(mInitialVectorPos.mHeaderPos.y, 1.5f).SetEase(Ease.OutExpo);
        mPanelHolder.mInfo.transform.DOMoveX(mInitialVectorPos.mInfoPos.x, 1.5f).SetEase(Ease.OutExpo);
        mPanelHolder.mPowerPanel.transform.DOMoveX(mInitialVectorPos.mPowerPos.x, 1.5f).SetEase(Ease.OutExpo);
        mPanelBgs.mUpgradeUIGradientBg.transform.DOScaleY(1f, 1f);
        EnableCenterChef();
        CenterImageAnimated(false, true);
    }

    /// <summary>
    /// Minor-upgrade animation: cards flip edge-on, the new stats fly from the upgraded pip, a
    /// burst particle plays 400 units above this transform and the chef dances. An empty 4-second
    /// tween serves as the timer that calls OnDanceOfChefComplete.
    /// </summary>
    void AnimateChefForMinorUpgrade(GameObject target)
    {
        FlipCardsTo90();
        MinorCookingSpeedAnim(target);
        if (mBurstObject1 != null)
            Destroy(mBurstObject1);
        mBurstObject1 = RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eUpgardeBurst), transform, new Vector3(0f, 400f, 0f), 5f);
        if (mCenterObjects.mCenterChef != null)
        {
            DG.Tweening.DOTween.To(delegate (float res)
            {
            }, 0f, 1f, 4f)
                .OnComplete(OnDanceOfChefComplete);
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
        }
    }

    /// <summary>
    /// Prepares the flying stat icons and values: alpha 0, placed on the upgraded pip, and filled
    /// with the cooking speed and power read from the config. It uses the same zero-based power
    /// index clamp as UpdatePowerValues.
    /// </summary>
    void MinorCookingSpeedAnim(GameObject target)
    {
        mMinorUpgradeObjects.mBoosetAnimPower.color = new Color(mMinorUpgradeObjects.mBoosetAnimPower.color.r, mMinorUpgradeObjects.mBoosetAnimPower.color.g, mMinorUpgradeObjects.mBoosetAnimPower.color.b, 0f);
        mMinorUpgradeObjects.mBoosetAnimSpeed.color = new Color(mMinorUpgradeObjects.mBoosetAnimSpeed.color.r, mMinorUpgradeObjects.mBoosetAnimSpeed.color.g, mMinorUpgradeObjects.mBoosetAnimSpeed.color.b, 0f);
        mMinorUpgradeObjects.mCookingSpeedValue.color = new Color(mMinorUpgradeObjects.mCookingSpeedValue.color.r, mMinorUpgradeObjects.mCookingSpeedValue.color.g, mMinorUpgradeObjects.mCookingSpeedValue.color.b, 0f);
        mMinorUpgradeObjects.mPowerValue.color = new Color(mMinorUpgradeObjects.mPowerValue.color.r, mMinorUpgradeObjects.mPowerValue.color.g, mMinorUpgradeObjects.mPowerValue.color.b, 0f);
        mMinorUpgradeObjects.mBoosetAnimPower.transform.position = target.transform.position;
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.position = target.transform.position;
        mMinorUpgradeObjects.mBoosetAnimPower.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);
        mMinorUpgradeObjects.mBoosetAnimSpeed.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        int CookingSpeedValue = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, mUpgradeLevel, mEvolveLevel));
        mMinorUpgradeObjects.mCookingSpeedValue.text = CookingSpeedValue.ToString();
        int _strPower = mCenterObjects.mCenterChef.BOOSTER_RANGE;
        _strPower -= 1;
        _strPower = _strPower <= -1 ? 0 : _strPower;
        mMinorUpgradeObjects.mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, _strPower);
        mMinorUpgradeObjects.mMainPanel.alpha = 1f;
        mMinorUpgradeObjects.mBoosetAnimPower.gameObject.SetActive(true);
        mMinorUpgradeObjects.mBoosetAnimSpeed.gameObject.SetActive(true);
        mMinorUpgradeObjects.mCookingSpeedValue.gameObject.SetActive(true);
        mMinorUpgradeObjects.mPowerValue.gameObject.SetActive(true);
        AnimateMinorAnim(target);
    }

    /// <summary>
    /// Minor-upgrade stat flight. The speed icon rises 1.2 units, pulses to 1.8, flies to the
    /// cooking speed text and counts it up over 1 s. After the speed value rises, the power icon
    /// rises 0.6 units and flies to the power text, which then takes the new value. Both texts must
    /// hold plain integers, or Convert.ToInt32 throws FormatException.
    /// </summary>
    private void AnimateMinorAnim(GameObject target)
    {
        mMinorUpgradeObjects.mBoosetAnimSpeed.DOFade(1f, 0.6f);
        mMinorUpgradeObjects.mCookingSpeedValue.DOFade(1f, 0.6f);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_upgrade_text_speed_animation);
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOMoveY(target.transform.position.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
        {
            mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
            });
            mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOMove(mCookingSpeedText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mMinorUpgradeObjects.mBoosetAnimSpeed.gameObject.SetActive(false);
                int _OldValue = Convert.ToInt32(mCookingSpeedText.text);
                int _newValue = Convert.ToInt32(mMinorUpgradeObjects.mCookingSpeedValue.text);
                DG.Tweening.DOTween.To(IncreasingCookingSpeed, _OldValue, _newValue, 1f).OnComplete(OnCookingSpeedIncreaseComplete);
                mCookingSpeedText.transform.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    mCookingSpeedText.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                    {
                    });
                });
            });
        });
        mMinorUpgradeObjects.mCookingSpeedValue.transform.DOMoveY(target.transform.position.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
        {
            mMinorUpgradeObjects.mBoosetAnimPower.DOFade(1f, 0.6f);
            mMinorUpgradeObjects.mPowerValue.DOFade(1f, 0.6f);
            mMinorUpgradeObjects.mBoosetAnimPower.transform.DOMoveY(target.transform.position.y + 0.6f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mMinorUpgradeObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    mMinorUpgradeObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                });
                mMinorUpgradeObjects.mBoosetAnimPower.transform.DOMove(mPowerText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    mMinorUpgradeObjects.mBoosetAnimPower.gameObject.SetActive(false);
                    mPowerText.text = mMinorUpgradeObjects.mPowerValue.text;
                    // Same panel swap as in UpdatePowerValues, since that method does nothing once
                    // mUpgradeType is no longer eNone.
                    if (mPowerText.text == string.Empty)
                    {
                        mScorePanelBig.GetComponent<Image>().enabled = false;
                        mScorePanelSmall.GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        mScorePanelBig.GetComponent<Image>().enabled = true;
                        mScorePanelSmall.GetComponent<Image>().enabled = false;
                    }
                    mPowerText.transform.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                    {
                        mPowerText.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                    });
                });
            });
            mMinorUpgradeObjects.mPowerValue.transform.DOMoveY(target.transform.position.y + 0.6f, 0.8f).SetEase(Ease.OutSine);
        });
    }

    /// <summary>
    /// Gives the centre chef the white ghost material at full alpha, so it flashes after fading to
    /// 0.2.
    /// </summary>
    private void changeMat()
    {
        mCenterObjects.mCenterChef.SpineCompo.material = mGhostWhiteMaterial;
        mCenterObjects.mCenterChefAlpha.alpha = 1f;
    }

    /// <summary>
    /// Major-upgrade centre sequence. Music pauses unless the "bg_paused" pref is non-zero, and
    /// OnDanceOfChefComplete resumes it. The chef drops 2.7 units below its resting spot over 1 s,
    /// then the party background fades in and the chef fades to 0.2 and flashes white. The level is
    /// applied, the skip button appears, and after the booster animation the dance, confetti and
    /// stat texts start. Alongside the drop, the chef's scale pops to 1.3 and settles at 1.1.
    /// </summary>
    void AnimateCenterChefToDown()
    {

        if (PlayerPrefs.GetInt("bg_paused", 0) == 0)
        {
            RYSoundManager.SharedInstance().PauseBGMusic();
        }
        mCenterObjects.mCenterChef.transform.DOMoveY(mChefDescScreen.GetChefPossition(false, mChefId).y - 2.7f, 1f).SetEase(Ease.OutSine).OnComplete(delegate
        {
            mPanelHolder.mBackGroundBg.alpha = 0f;
            startBackgroundAnimation();
            mPanelHolder.mBackGroundBg.DOFade(1f, 0.6f);
            mCenterObjects.mCenterChefAlpha.DOFade(0.2f, 0.3f).SetDelay(0.3f).SetEase(Ease.OutExpo)
            .OnComplete(delegate
            {
                changeMat();
                UpdateChefLevel();
                // The skip flags are reset here, when the skip button becomes visible, so a skip
                // from an earlier upgrade cannot carry over.
                m_SkipButton.gameObject.SetActive(true);
                m_IsChefDanceCompleted = false;
                m_isSkipButtonPressed = false;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01);
                mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1f, delegate (bool resp)
                {
                    if (mCenterObjects.mCenterChef != null)
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade_dancing);
                        mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
                        playConfettiparticle();
                        mCenterObjects.mCenterChef.SpineCompo.material = mNormalMaterial;
                        AnimateText();
                    }
                }, true);
            });
        });

        mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
        {
            mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetEase(Ease.OutSine);
        });

    }

    /// <summary>
    /// Returns the chef after a major upgrade. It runs once per upgrade because of
    /// m_IsChefDanceCompleted. The party background fades out, and after 1 s the chef moves back to
    /// its resting y. A 3-second empty tween then ends the dance. The scale pops to 1.3, then
    /// settles at 0.75, or 0.85 at evolve level 5 or above, and the panels move back in.
    /// </summary>
    private IEnumerator AnimateCenterChefToUp()
    {
        if (!m_IsChefDanceCompleted)
        {
            m_IsChefDanceCompleted = true;
            m_SkipButton.gameObject.SetActive(false);
            mPanelHolder.mBackGroundBg.DOFade(0f, 0.4f).OnComplete(delegate
            {
                stopBackgroundAnimation();
            });
            yield return new WaitForSeconds(1f);
            int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
            mCenterObjects.mCenterChef.transform.DOMoveY(mChefDescScreen.GetChefPossition(false, mChefId).y, 1f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                DG.Tweening.DOTween.To(delegate (float res)
                {
                }, 0f, 1f, 3f)
                    .OnComplete(OnDanceOfChefComplete);
            });
            float scale = 0.75f;
            if (mEvolveLevel >= 5)
                scale = 0.85f;
            mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mCenterObjects.mCenterChef.transform.DOScale(new Vector3(scale, scale, scale), 0.5f).SetEase(Ease.OutSine);

                MovePanelIn();
            });

        }
    }

    /// <summary>
    /// Tweens the meter to the value for the next [evolve, upgrade] step, for example next step (3,
    /// 0) fills to 0.522. It then updates the handle and pulses the base chef for that evolve
    /// level, which needs nxtEvolveLevel between 1 and mBaseChefSpines.Length.
    /// OnProgressBarAnimationComplete is invoked after 1.1 s, just after the 1 s fill.
    /// </summary>
    void AnimateUpgradeMeter()
    {
        List<int> list = new List<int>();
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int mUpgradeLevel = list[1];
        int nxtEvolveLevel = list[0];
        float fillerVal = GetFloatValueForFiller(nxtEvolveLevel, mUpgradeLevel);
        mFillignBar.DOValue(fillerVal, 1f).SetEase(Ease.OutExpo).OnComplete(delegate
        {
            if (nxtEvolveLevel >= 5)
            {
                mHandleImage.sprite = mFullHandle;
            }
            else
            {
                mHandleImage.sprite = mMediateHandle;
            }

            MakeChefNormal(mBaseChefSpines[nxtEvolveLevel - 1]);
            mBaseChefSpines[nxtEvolveLevel - 1].transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.3f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mBaseChefSpines[nxtEvolveLevel - 1].transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f).SetEase(Ease.OutSine).OnComplete(delegate
                {

                });
            });
        });

        Invoke("OnProgressBarAnimationComplete", 1.1f);
    }

    /// <summary>
    /// Classifies the step and picks its marker. A next evolve level above the current one is a
    /// major upgrade and targets that level's complete image. An equal level is minor and targets
    /// the pip with the next upgrade level. With current evolve 2 and next (3, 0) it is major; with
    /// current 3 and next (3, 1) it is minor, targeting pip 1. If no marker matches, target stays
    /// null and the chain stops here.
    /// </summary>
    void OnProgressBarAnimationComplete()
    {
        List<int> list = new List<int>();
        list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int mUpgradeLevel = list[1];
        int mEvolveLevel = list[0];
        int _chefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        Image target = null;

        for (int i = 0; i < mChefEvolveLevels.Length; i++)
        {
            EvolveLevel _text = mChefEvolveLevels[i];
            if (_text.mEvolveLevel == mEvolveLevel)
            {
                if (mEvolveLevel > _chefEvolveLevel)
                {
                    mUpgradeType = UpgradeType.eMajor;
                    target = _text.mCompleteImage;
                    target.gameObject.SetActive(true);
                    break;
                }
                else
                {
                    mUpgradeType = UpgradeType.eMinor;
                    if (_text.mUpgradeLevel != null)
                    {
                        foreach (var item in _text.mUpgradeLevel)
                        {
                            if (mUpgradeLevel == item.mUpgradeLevel)
                            {
                                mUpgradeType = UpgradeType.eMinor;
                                target = item.mBaseImage;
                                item.mBaseImage.color = Color.white;
                                target.gameObject.SetActive(true);
                                break;
                            }
                        }

                        if (target != null)
                            break;
                    }
                }
            }
        }

        if (target != null)
        {
            Vector3 initialScale = Vector3.one;
            float scaleVal;
            // A major marker pops to 1.5 and returns to 1; a minor pip pops to 2.5 and returns to
            // 1.3, the current-pip size used by UpdateUpgradeBar. Only then does
            // OnCheckMarkAnimated start the chain.
            if (mUpgradeType == UpgradeType.eMajor)
            {
                scaleVal = 1.5f;
            }
            else
            {
                scaleVal = 2.5f;
                initialScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            target.transform.DOScale(new Vector3(scaleVal, scaleVal, scaleVal), 0.3f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                target.transform.DOScale(initialScale, 0.3f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    OnCheckMarkAnimated(mUpgradeType, target.gameObject);
                });
            });
            if (mRingObject != null)
                Destroy(mRingObject);
            mRingObject = RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eRing), target.transform, Vector3.zero, 3f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade);
        }
    }

    /// <summary>
    /// Minor-upgrade card sequence: the star area fades, each card turns 90 degrees on Y and
    /// becomes edge-on, and the level is applied. A "chef upgraded" header pops, holds, then fades,
    /// after which the cards are refreshed and turned back. After the loop _idx equals the card
    /// count, so the header delay is count × 0.2 s, for example 0.6 s for three cards.
    /// </summary>
    void FlipCardsTo90()
    {
        FadeStarBase(0f);
        int _idx = 0;
        for (int i = 0; i < mSkillCardBase.Length; i++)
        {
            GameObject _go = mSkillCardBase[i].mTargetObject.gameObject;
            _idx++;
            _go.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 0.3f).SetDelay(0.2f).SetEase(Ease.OutSine);
        }
        UpdateChefLevel();

        mMinorUpgradeObjects.mChefUpgarde.transform.localScale = Vector3.zero;
        mMinorUpgradeObjects.mChefUpgarde.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");
        mMinorUpgradeObjects.mChefUpgarde.DOKill();
        mMinorUpgradeObjects.mChefUpgarde.alpha = 1f;
        mMinorUpgradeObjects.mChefUpgarde.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetDelay(_idx * 0.2f).SetEase(Ease.OutSine).
                                    OnComplete(delegate
                                    {
                                        mMinorUpgradeObjects.mChefUpgarde.alpha = 1f;
                                        mMinorUpgradeObjects.mChefUpgarde.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                                        {
                                            mMinorUpgradeObjects.mChefUpgarde.DOFade(0f, 0.5f).SetDelay(0.6f).OnComplete(delegate
                                            {
                                                UpdateCards();
                                                FlipCardsFrom90();
                                            });
                                        });
                                    });
    }

    /// <summary>
    /// Fades the star panel to val over 0.4 s. The star image and its particle appear only when
    /// mCanUpgrade is true; otherwise they are switched off and only the panel fades. Earlier fades
    /// are killed first so a later call wins.
    /// </summary>
    void FadeStarBase(float val)
    {
        if (mCanUpgrade)
        {
            mStarBase.mStarImage.gameObject.SetActive(true);
            mStarBase.mPanelHolder.DOKill();
            mStarBase.mStarImage.DOKill();
            mStarBase.mPanelHolder.DOFade(val, 0.4f);
            mStarBase.mStarImage.DOFade(val, 0.4f);
            if (val > 0f)
                mStarBase.mStarEffectParticle.gameObject.SetActive(true);
            else
                mStarBase.mStarEffectParticle.gameObject.SetActive(false);
        }
        else
        {
            mStarBase.mStarImage.gameObject.SetActive(false);
            mStarBase.mStarEffectParticle.gameObject.SetActive(false);
            mStarBase.mPanelHolder.DOFade(val, 0.4f);
        }
    }

    /// <summary>
    /// Turns the cards back face-on and clears mUpgradeAnimationRunning at once, without waiting
    /// for the 0.3 s rotation.
    /// </summary>
    void FlipCardsFrom90()
    {
        FadeStarBase(1f);
        for (int i = 0; i < mSkillCardBase.Length; i++)
        {
            GameObject _go = mSkillCardBase[i].mTargetObject.gameObject;
            _go.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.3f).SetDelay(0.2f).SetEase(Ease.OutSine).OnComplete(delegate
            {
            });
        }

        mUpgradeAnimationRunning = false;
    }

    /// <summary>
    /// Convert.ToInt16 rounds half to even rather than truncating: 12.5 shows 12 and 13.5 shows 14.
    /// </summary>
    void IncreasingCookingSpeed(float value)
    {
        int val = Convert.ToInt16(value);
        mCookingSpeedText.text = val.ToString();
    }

    /// <summary>
    /// Runs when the count-up ends; it writes the texts only if mUpgradeType has been reset to
    /// eNone.
    /// </summary>
    void OnCookingSpeedIncreaseComplete()
    {
        UpdatePowerValues();
    }

    /// <summary>
    /// Major-upgrade stat texts. Each text object starts transparent at the positions cached in
    /// Start and is filled from the config. The header pops, the speed texts rise 1.2 units, the
    /// power panel slides back to its cached x, and the speed icon flies into the cooking speed
    /// text while it counts up. The power texts rise 0.6 units and the power icon flies into the
    /// power text. When that last flight starts, the labels fade and, for a major upgrade,
    /// AnimateCenterChefToUp begins. The ids Anim1 to Anim6 allow these tweens to be addressed by
    /// id.
    /// </summary>
    void AnimateText()
    {
        mTextAnimObjects.mBoosetAnimPower.color = new Color(mTextAnimObjects.mBoosetAnimPower.color.r, mTextAnimObjects.mBoosetAnimPower.color.g, mTextAnimObjects.mBoosetAnimPower.color.b, 0f);
        mTextAnimObjects.mBoosetAnimSpeed.color = new Color(mTextAnimObjects.mBoosetAnimSpeed.color.r, mTextAnimObjects.mBoosetAnimSpeed.color.g, mTextAnimObjects.mBoosetAnimSpeed.color.b, 0f);
        mTextAnimObjects.mCookingSpeedText.color = new Color(mTextAnimObjects.mCookingSpeedText.color.r, mTextAnimObjects.mCookingSpeedText.color.g, mTextAnimObjects.mCookingSpeedText.color.b, 0f);
        mTextAnimObjects.mCookingSpeedValue.color = new Color(mTextAnimObjects.mCookingSpeedValue.color.r, mTextAnimObjects.mCookingSpeedValue.color.g, mTextAnimObjects.mCookingSpeedValue.color.b, 0f);
        mTextAnimObjects.mMainHeader.transform.localScale = Vector3.zero;
        mTextAnimObjects.mPowerText.color = new Color(mTextAnimObjects.mPowerText.color.r, mTextAnimObjects.mPowerText.color.g, mTextAnimObjects.mPowerText.color.b, 0f);
        mTextAnimObjects.mPowerValue.color = new Color(mTextAnimObjects.mPowerValue.color.r, mTextAnimObjects.mPowerValue.color.g, mTextAnimObjects.mPowerValue.color.b, 0f);
        mTextAnimObjects.mBoosetAnimPower.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mBoosetAnimSpeed.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mCookingSpeedText.transform.position = mInitialVectorPos.mAnimTextPos;
        mTextAnimObjects.mCookingSpeedValue.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mPowerText.transform.position = mInitialVectorPos.mAnimTextPos;
        mTextAnimObjects.mPowerValue.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mBoosetAnimPower.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);
        mTextAnimObjects.mBoosetAnimSpeed.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, (int)mIngredientType, IngredientSet.eVegetable);

        mTextAnimObjects.mCookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        mTextAnimObjects.mPowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        int CookingSpeedValue = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, mUpgradeLevel, mEvolveLevel));
        mTextAnimObjects.mCookingSpeedValue.text = CookingSpeedValue.ToString();
        int _strPower = mCenterObjects.mCenterChef.BOOSTER_RANGE;
        _strPower -= 1;
        _strPower = _strPower <= -1 ? 0 : _strPower;
        mTextAnimObjects.mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, _strPower);
        mTextAnimObjects.mMainHeader.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");

        // After a skip the objects stay inactive but the tweens still run, so values still land in
        // the panel texts and the chain still reaches AnimateCenterChefToUp, whose guard makes
        // that second start do nothing.
        if (!m_isSkipButtonPressed)
        {
            mTextAnimObjects.mBoosetAnimPower.gameObject.SetActive(true);
            mTextAnimObjects.mBoosetAnimSpeed.gameObject.SetActive(true);
            mTextAnimObjects.mCookingSpeedText.gameObject.SetActive(true);
            mTextAnimObjects.mCookingSpeedValue.gameObject.SetActive(true);
            mTextAnimObjects.mMainHeader.gameObject.SetActive(true);
            mTextAnimObjects.mPowerText.gameObject.SetActive(true);
            mTextAnimObjects.mPowerValue.gameObject.SetActive(true);
        }
        mTextAnimObjects.mMainHeader.DOKill();
        mPanelHolder.mTextAnimBg.alpha = 1f;
        mTextAnimObjects.mMainHeader.alpha = 1f;
        mTextAnimObjects.mMainHeader.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
        {
            mTextAnimObjects.mMainHeader.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                mTextAnimObjects.mCookingSpeedText.DOFade(1f, 0.6f);
                mTextAnimObjects.mBoosetAnimSpeed.DOFade(1f, 0.6f);
                mTextAnimObjects.mCookingSpeedValue.DOFade(1f, 0.6f);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_upgrade_text_speed_animation);
                mTextAnimObjects.mCookingSpeedText.transform.DOMoveY(mInitialVectorPos.mAnimTextPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine);
                mTextAnimObjects.mBoosetAnimSpeed.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    mTextAnimObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                    {
                        mTextAnimObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                    });
                    mPanelHolder.mPowerPanel.transform.DOMoveX(mInitialVectorPos.mPowerPos.x, 0.5f).SetEase(Ease.OutExpo).OnComplete(delegate
                    {
                        mTextAnimObjects.mBoosetAnimSpeed.transform.DOMove(mCookingSpeedText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(delegate
                        {
                            mTextAnimObjects.mBoosetAnimSpeed.gameObject.SetActive(false);
                            int _OldValue = Convert.ToInt32(mCookingSpeedText.text);
                            int _newValue = Convert.ToInt32(mTextAnimObjects.mCookingSpeedValue.text);
                            DG.Tweening.DOTween.To(IncreasingCookingSpeed, _OldValue, _newValue, 1f).OnComplete(OnCookingSpeedIncreaseComplete);
                            mCookingSpeedText.transform.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                            {
                                mCookingSpeedText.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                            });
                        });
                    });
                });
                mTextAnimObjects.mCookingSpeedValue.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
                {
                    mTextAnimObjects.mPowerText.DOFade(1f, 0.6f);
                    mTextAnimObjects.mBoosetAnimPower.DOFade(1f, 0.6f);
                    mTextAnimObjects.mPowerValue.DOFade(1f, 0.6f);
                    mTextAnimObjects.mPowerText.transform.DOMoveY(mInitialVectorPos.mAnimTextPos.y + 0.6f, 0.8f).SetEase(Ease.OutSine);
                    mTextAnimObjects.mBoosetAnimPower.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 0.6f, 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
                    {
                        mTextAnimObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                        {
                            mTextAnimObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                        }).SetId("Anim6");
                        mTextAnimObjects.mBoosetAnimPower.transform.DOMove(mPowerText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(delegate
                        {
                            mTextAnimObjects.mBoosetAnimPower.gameObject.SetActive(false);
                            mPowerText.text = mTextAnimObjects.mPowerValue.text;
                            mPowerText.transform.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.5f).SetEase(Ease.OutSine).OnComplete(delegate
                            {
                                mPowerText.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                            });
                            // The booster spine is restarted here directly, because
                            // UpdatePowerValues does nothing while mUpgradeType is eMajor.
                            mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
                            var boosterSpineAnimName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mIngredientType, mCenterObjects.mCenterChef.CHEF_BOOSTER);
                            mBoosterSpine.PlayIngredientAnimation(boosterSpineAnimName, true, 1f, null, true, true);
                            mBoosterSpine.gameObject.SetActive(false);
                            mBoosterSpine.gameObject.SetActive(true);
                        }).OnStart(delegate
                        {
                            DisappearTextAnim();
                            if (mUpgradeType == UpgradeType.eMajor)
                            {
                                StartCoroutine(AnimateCenterChefToUp());
                            }
                        }).SetId("Anim5");
                    }).SetId("Anim4");
                    mTextAnimObjects.mPowerValue.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 0.6f, 0.8f).SetEase(Ease.OutSine);
                }).SetId("Anim1");
            }).SetId("Anim2");
        }).SetId("Anim3");
    }

    /// <summary>
    /// Fades only the label and header texts; the flying icons hide themselves when they arrive.
    /// </summary>
    private void DisappearTextAnim()
    {
        mTextAnimObjects.mCookingSpeedText.DOFade(0f, 0.6f);
        mTextAnimObjects.mPowerText.DOFade(0f, 0.6f);
        mTextAnimObjects.mMainHeader.DOFade(0f, 0.6f);
    }

    /// <summary>
    /// Dispatches the upgrade type to its animation chain; eNone starts nothing.
    /// </summary>
    void OnCheckMarkAnimated(UpgradeType inType, GameObject target)
    {
        if (inType == UpgradeType.eMajor)
        {
            stopVineSurroundingParticles();
            MovePanelsOut();
        }
        else if (inType == UpgradeType.eMinor)
        {
            AnimateChefForMinorUpgrade(target);
        }
    }

    /// <summary>
    /// Puts back the top inset that startBackgroundAnimation removed: -54 or -25 by device check,
    /// and if both checks match, the later -25 wins.
    /// </summary>
    void stopBackgroundAnimation()
    {
        if (RYUtilities.IsDeviceIPhoneX())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0f, -54f);
        }
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0f, -25f);
        }
        if (mPartyParticles != null)
            mPartyParticles.Stop();
        m_animateBackground = false;
        mBackgroundImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the top offset to 0 on those devices so the party background covers the full screen
    /// while it plays.
    /// </summary>
    void startBackgroundAnimation()
    {
        if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
        }
        mPanelHolder.mBackGroundBg.gameObject.SetActive(true);
        mBackgroundImage.gameObject.SetActive(true);
        m_animateBackground = true;
        if (mPartyParticles != null)
            mPartyParticles.Play();
    }

    /// <summary>
    /// Shows and plays every vine particle. For chef ids 201 and 202 this only happens when the
    /// matching user config check allows it.
    /// </summary>
    void startVineSurroundingParticles()
    {
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        if (mChefId == 201)
        {
            if (!RYUserConfigManager.SharedInstance().CanShowChefBoxLevelMap()) { return; }
        }
        else if (mChefId == 202)
        {
            if (!RYUserConfigManager.SharedInstance().CanShowChefBox()) { return; }
        }
        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(true);
            mVineSurroundingParticles[i].Play();
        }
    }

    void stopVineSurroundingParticles()
    {
        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(false);
            mVineSurroundingParticles[i].Stop();
        }
    }

    /// <summary>
    /// Tweens the shadow image's alpha from one value to another over the given time, keeping its
    /// RGB.
    /// </summary>
    void fadeInShadow(float from, float to, float time)
    {
        DG.Tweening.DOTween.To(delegate (float val)
        {
            Color _col = mShadow.color;
            _col.a = val;
            mShadow.color = _col;
        }, from, to, time);
    }

    /// <summary>
    /// True while any of this screen's two flags or the info screen's two animation flags is set;
    /// all tap handlers here check it.
    /// </summary>
    public bool IsAnimationRunning()
    {
        return (mUpgradeAnimationRunning == true ||
            mInitialScreenEntryAnimation == true ||
            mChefDescScreen.mChefInfoUI.mInitialInfoScreenEntryAnimation == true ||
             mChefDescScreen.mChefInfoUI.mInitialInfoScreenBackAnimation == true);
    }

    /// <summary>
    /// Switches the upgrade button between its normal look (default colour, animator on, no
    /// material) and a grey, non-interactive look. Greying it while opened from in-game team
    /// selection also starts the description screen's auto-close coroutine, and UpdateCards greys
    /// it whenever the level gate is not met.
    /// </summary>
    public void SetUpgradButtonState(bool isActive)
    {
        if (isActive)
        {
            mPanelHolder.mUpgradeButton.color = RYColorDataManager.SharedInstance().GetDefalultColor();
            mButtons.mUpgradeButton.GetComponent<Animator>().enabled = true;
            mPanelHolder.mUpgradeButton.material = null;
            mButtons.mUpgradeButton.interactable = true;
        }
        else
        {
            if (mChefDescScreen.FROM_TEAMSELECTION_INGAME)
            {
                StartCoroutine(mChefDescScreen.AutoCloseRequestFromTeamSelcnInGame());
            }
            mPanelHolder.mUpgradeButton.material = mUpgradeButtonGrayMaterial;
            mButtons.mUpgradeButton.GetComponent<Animator>().enabled = false;
            mButtons.mUpgradeButton.interactable = false;
        }
    }

    private void playConfettiparticle()
    {
        mConfettiParticles.Play();
    }

    private void stopConfettiParticle()
    {
        mConfettiParticles.Stop();
    }

    /// <summary>
    /// Stops tweens on the centre objects of both displays, the panels, and the stat text and icon
    /// objects, and destroys the burst particle. DOKill(true) on the centre chefs first completes
    /// their tweens, so they jump to their end state, before killing them. Tweens made with
    /// DOTween.To have no target here and are not reached by these calls.
    /// </summary>
    public void KillAllTweens()
    {
        mCenterObjects.mMaskingBG.transform.DOKill();
        mCenterObjects.mBGGlow1.transform.DOKill();
        mCenterObjects.mBGGlow.transform.DOKill();
        mCenterObjects.mVine.transform.DOKill();
        mCenterObjects.mCenterChef.transform.DOKill(true);
        mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOKill(true);
        mFullUpgradeUI.mCenterObjects.mMaskingBG.transform.DOKill();
        mFullUpgradeUI.mCenterObjects.mBGGlow1.transform.DOKill();
        mFullUpgradeUI.mCenterObjects.mBGGlow.transform.DOKill();
        mFullUpgradeUI.mCenterObjects.mVine.transform.DOKill();
        mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOKill(true);
        mPanelHolder.mCardBasePanel.transform.DOKill();
        mPanelHolder.mBottom.transform.DOKill();
        mPanelHolder.mHeader.transform.DOKill();
        mPanelHolder.mInfo.transform.DOKill();
        mPanelHolder.mPowerPanel.transform.DOKill();
        mPanelHolder.mUpgradeMeterPanel.DOKill();
        mPanelHolder.mChefLine.transform.DOKill();
        mPanelHolder.mGlowList.transform.DOKill();
        mPanelBgs.mUpgradeUIGradientBg.transform.DOKill();
        if (mBurstObject1 != null)
            Destroy(mBurstObject1);
        //boosters
        mMinorUpgradeObjects.mBoosetAnimSpeed.DOKill();
        mMinorUpgradeObjects.mCookingSpeedValue.DOKill();
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOKill();
        mCookingSpeedText.transform.transform.DOKill();
        mCookingSpeedText.transform.transform.DOKill();
        mMinorUpgradeObjects.mCookingSpeedValue.transform.DOKill();
        mMinorUpgradeObjects.mBoosetAnimPower.transform.DOKill();
        mPowerText.transform.DOKill();
        mMinorUpgradeObjects.mPowerValue.transform.DOKill();
        mPanelHolder.mBackGroundBg.DOKill();
        mTextAnimObjects.mMainHeader.transform.DOKill();
        mTextAnimObjects.mCookingSpeedText.transform.DOKill();
        mTextAnimObjects.mBoosetAnimSpeed.transform.DOKill();
        mPanelHolder.mPowerPanel.transform.DOKill();
        mTextAnimObjects.mBoosetAnimSpeed.transform.DOKill();
        mCookingSpeedText.transform.DOKill();
        mCookingSpeedText.transform.DOKill();
        mTextAnimObjects.mCookingSpeedValue.transform.DOKill();
        mTextAnimObjects.mPowerText.DOKill();
        mTextAnimObjects.mBoosetAnimPower.DOKill();
        mTextAnimObjects.mPowerValue.DOKill();
        mTextAnimObjects.mPowerText.transform.DOKill();
        mTextAnimObjects.mBoosetAnimPower.transform.DOKill();
        mTextAnimObjects.mBoosetAnimPower.transform.DOKill();
        mTextAnimObjects.mPowerValue.transform.DOKill();
    }

    /// <summary>
    /// Reports the chef's current evolve and upgrade levels, with whether the screen came from
    /// in-game team selection, after recording the play-through entry.
    /// </summary>
    void SendChefSinkDataToAnalytics()
    {
        int mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);

        RYUserConfigManager.SharedInstance().AddGamePlayThrough("39");
        string mChefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eChefID).ToString();
        RYAnalyticsEventManager.SharedInstance().ChefUpgraded(mChefName, mEvolveLevel, mUpgradeLevel, mChefDescScreen.FROM_TEAMSELECTION_INGAME);
    }

    /// <summary>
    /// Skips the major-upgrade celebration: it works only while the skip button is visible, hides
    /// the stat text objects and starts the return of the chef. Setting m_isSkipButtonPressed keeps
    /// AnimateText from showing the texts again if it has not yet run.
    /// </summary>
    public void OnClickTapToSkipButton()
    {
        if (m_SkipButton.isActiveAndEnabled)
        {
            m_SkipButton.gameObject.SetActive(false);
            m_isSkipButtonPressed = true;

            mTextAnimObjects.mBoosetAnimPower.gameObject.SetActive(false);
            mTextAnimObjects.mBoosetAnimSpeed.gameObject.SetActive(false);
            mTextAnimObjects.mCookingSpeedText.gameObject.SetActive(false);
            mTextAnimObjects.mCookingSpeedValue.gameObject.SetActive(false);
            mTextAnimObjects.mMainHeader.gameObject.SetActive(false);
            mTextAnimObjects.mPowerText.gameObject.SetActive(false);
            mTextAnimObjects.mPowerValue.gameObject.SetActive(false);

            StartCoroutine(AnimateCenterChefToUp());
        }
    }
}
