/*
 * Runs a screen that offers one locked chef for gold bars and presents it with a scripted entry.
 * UpdateDetails must set mChefId and mIngredientType before InitializeScreen runs, since every
 * manager lookup and colour is keyed on them and mChefId is otherwise -1.
 * OnDialogueEntryAnimationStarted calls InitializeScreen, which hides the panels, fills texts,
 * colours and booster data, then moves the chef spine to its target. When that move completes, the
 * particles start, the panels fade in, the special offer grows and the confetti plays. The
 * isChefAnimating flag is shared by tap handling and a repeating idle timer, so only one extra
 * chef animation plays at a time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using TMPro;

public class RYAutoLaunchChefScreenNew : Almevia.UserInterface.RYUserInterface
{
    //local variables
    private int mChefId = -1;
    [SerializeField] private TextMeshProUGUI m_homeButtonText;
    /// <summary>
    /// Set in UpdateOtherItems and read by onClickGetNowChefButton, so it is zero until
    /// InitializeScreen has run.
    /// </summary>
    private int m_chefPrice;

    #region GameObjectReferences
    [SerializeField] private GameObject mSpecialOffer;
    [SerializeField] private TextMeshProUGUI mSpecialOfferText;
    [SerializeField] private Button m_homeButton;
    [SerializeField] private RectTransform m_chefInitialPos;
    [SerializeField] private RectTransform m_chefTargetPosition;
    [SerializeField] private RYChefUI mChefSpine;
    [SerializeField] private BoosterPanel mBoosterObjects;

    //--Background Elements
    [SerializeField] private Image mPlatform;
    [SerializeField] private Image mGlowImage;
    [SerializeField] private Image mMiddleBg;
    [SerializeField] private Image m_upperBar;
    [SerializeField] private Image m_seperatorBar;

    [SerializeField] private RestUIHolder mPanelHolder;
    [SerializeField] private ColorBgs mPanelBgs;
    [SerializeField] private TextMeshProUGUI m_ChefNameValue;
    [SerializeField] private GameObject m_ChefButton;
    [SerializeField] private GameObject m_pithajiHolder;
    [SerializeField] private ParticleSystem m_pithajiBgParticle;

    [SerializeField] ParticleSystem confittiLeft;
    [SerializeField] ParticleSystem confittiRight;

    [Header("Localization_Text")]
    [SerializeField] private TextMeshProUGUI m_getNowText;
    [SerializeField] private TextMeshProUGUI m_powerText;
    [SerializeField] private TextMeshProUGUI m_cookingSpeedText;

    #endregion

    /// <summary>
    /// Selects the platform sprite, every ingredient-based colour and the booster spine properties.
    /// </summary>
    private Almevia.IngredientsType mIngredientType;
    [SerializeField] private RectTransform m_autoLaunchTopPanel;
    [SerializeField] private GameObject m_chefHat;
    [SerializeField] private GameObject m_chefTitle;
    [SerializeField] private GameObject m_goBackText;
    [SerializeField] private GameObject m_goBackButton;
    [SerializeField] private GameObject m_getNowButton;

    /// <summary>
    /// Hides the panels and the chef spine as soon as the object is created, so nothing shows
    /// before the entry sequence.
    /// </summary>
    private void Awake()
    {
        ResetScreenElements();
    }

    /// <summary>
    /// The chef's ingredient type is read from chef data, converted with Convert.ToInt16 and then
    /// cast to IngredientsType.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        mChefId = Convert.ToInt32(data);
        mIngredientType = (Almevia.IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32(mChefId),
            ChefParam.eIngredientType));
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        InitializeScreen();
        mSpecialOfferText.text = RYLocalizationManager.SharedInstance().getLocalizedString("special_chef");
        m_homeButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goback");
        // Loops forever (-1 loops, yoyo) between the current scale and 0.2 larger on x and y with
        // z kept; for example 1,1 pulses to 1.2,1.2 and back every 0.5 s.
        m_homeButton.transform.DOScale(new Vector3(m_homeButton.transform.localScale.x + 0.2f, m_homeButton.transform.localScale.y + 0.2f, m_homeButton.transform.localScale.z), 0.5f).SetLoops(-1, LoopType.Yoyo);
        // The base entry logic runs only after the screen content has been filled.
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Order matters here: UpdateReleventChefs assigns the chef to mChefSpine before
    /// UpdatePowerValues reads CHEF_BOOSTER and BOOSTER_RANGE from it.
    /// </summary>
    public void InitializeScreen()
    {
        // The background particles stay off until the chef's move completes in
        // OnInfoButtonClicked.
        m_pithajiBgParticle.Stop();
        m_pithajiBgParticle.gameObject.SetActive(false);

        // This also deactivates the chef spine, which is switched back on a few steps later.
        ResetScreenElements();
        AssignLocalisationStrings();
        UpdateColorS();
        UpdateReleventChefs();
        UpdatePowerValues();
        UpdateChefBaseImg();
        gameObject.SetActive(true);
        UpdateOtherItems();
        mChefSpine.gameObject.SetActive(true);
        // Collapses the special offer instantly (zero duration) so OnInfoButtonClicked can grow it
        // later.
        mSpecialOffer.transform.DOScale(new Vector3(0f, 0f, 0f), 0f);

        // The first idle-loop wait is 2 s instead of the default 5 s.
        CheckForLoopAnimation(2f);
        OnInfoButtonClicked();
        // Fixed layout values: the top panel extends 30 units past its anchors at top and bottom,
        // and the header items and the get-now button get hard-set local positions.
        if(RYUtilities.IsDeviceIPhoneX())
        {
            m_autoLaunchTopPanel.offsetMax = new Vector2(0f, 30f);
            m_autoLaunchTopPanel.offsetMin = new Vector2(0f, -30f);
            m_chefHat.transform.localPosition = new Vector2(-450f, -42f);
            m_chefTitle.transform.localPosition = new Vector2(-80f, -57f);
            m_goBackText.transform.localPosition = new Vector2(450f, -90f);
            m_goBackButton.transform.localPosition = new Vector2(450f, 0f);
            m_getNowButton.transform.localPosition = new Vector2(0f, -1050f);
        }
    }

    private void AssignLocalisationStrings()
    {
        m_getNowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_now");
        m_powerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        m_cookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed_single");
    }

    private void UpdateOtherItems()
    {
        // The purchase cost comes from chef data as an object and is converted to int.
        m_chefPrice = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId,
          ChefParam.ePurchaseCost));
        mBoosterObjects.mPriceText.text = m_chefPrice.ToString();
        // The chef name field holds a localization key, not display text.
        string mChefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eChefName).ToString();
        m_ChefNameValue.text = RYLocalizationManager.SharedInstance().getLocalizedString(mChefName);
    }

    /// <summary>
    /// Puts the screen in its pre-entry state, with the same panel and glow values that
    /// UpdateAlpha(0) gives, and the chef hidden at the initial position.
    /// </summary>
    private void ResetScreenElements()
    {
        mPanelHolder.mPowerPanel.alpha = 0f;
        mPanelHolder.mBottom.alpha = 0f;
        mPanelHolder.mCardBasePanel.alpha = 0f;
        mPanelHolder.mUpgradeMeterPanel.alpha = 0f;
        // This equals the 0.8 target of the scale tween in OnInfoButtonClicked, so that tween
        // leaves the size unchanged and only the move shows.
        mChefSpine.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        mChefSpine.gameObject.SetActive(false);
        mChefSpine.transform.position = m_chefInitialPos.position;

        mPlatform.color = new Color(1, 1, 1, 0f);
        mGlowImage.transform.localScale = Vector3.zero;
    }

    private void UpdateChefBaseImg()
    {
        mPlatform.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(mIngredientType);
    }

    private void AnimateRestUI()
    {
        // Tweens a float from 0 to 1 over 0.5 s and hands each step to UpdateAlpha.
        DOTween.To(UpdateAlpha, 0f, 1f, 0.5f);
    }

    //Update the constituents Alpha
    void UpdateAlpha(float val)
    {
        mPanelHolder.mPowerPanel.alpha = val;
        mPanelHolder.mBottom.alpha = val;
        mPanelHolder.mCardBasePanel.alpha = val;
        mPanelHolder.mUpgradeMeterPanel.alpha = val;
        mPlatform.color = new Color(1, 1, 1, val);
        mGlowImage.transform.localScale = new Vector3(val, val, val);
    }

    void UpdatePowerValues()
    {
        int evolveLvl = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int upgradeLvl = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        // Hit points are read at the user's current upgrade and evolve levels and shown in the
        // cooking speed text.
        int chefHP = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, upgradeLvl,evolveLvl));

        mBoosterObjects.mCookingSpeedText.text = chefHP.ToString();
        mBoosterObjects.mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
        mBoosterObjects.mBoosterSpine.gameObject.SetActive(true);
        mBoosterObjects.mGridAnim.PlayBoosterAnimation(mChefSpine.CHEF_BOOSTER, mIngredientType);

        // Converts the one-based range to a zero-based index and clamps it at 0; for example 3
        // gives 2, and 0 or any negative value gives 0.
        int boosterIndex = mChefSpine.BOOSTER_RANGE;
        boosterIndex--;
        boosterIndex = (boosterIndex <= -1) ? 0 : boosterIndex;
        //update Booster details
        mBoosterObjects.mBoosterRange.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mChefSpine.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, boosterIndex);
        mBoosterObjects.mBoosterNameText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mChefSpine.CHEF_BOOSTER, BoosterParam.eName, boosterIndex);
        mBoosterObjects.mBoosterDesc.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mChefSpine.CHEF_BOOSTER, BoosterParam.eDescription, boosterIndex);

        //Update Chef Description
        string mChefDesc = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32((ChefType)mChefId), ChefParam.eChefDesc).ToString();
        mBoosterObjects.mChefDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString(mChefDesc);
    }

    void UpdateReleventChefs()
    {
        int curEvolveLvl = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);

        //Update spine Animations
        mChefSpine.AssignChefProperties(mChefId);
        mChefSpine.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);

    }

    void MoveToChefUpgradeScreen()
    {
    }

    /// <summary>
    /// Reverses AnimateRestUI, fading panels and glow from 1 to 0 over 0.5 s after hiding the
    /// booster spine.
    /// </summary>
    void HideAllExceptCenterChef()
    {
        mBoosterObjects.mBoosterSpine.gameObject.SetActive(false);
        DOTween.To(UpdateAlpha, 1f, 0f, 0.5f);
    }

    /// <summary>
    /// Moves the chef to m_chefTargetPosition over 1.5 s with InExpo easing. The completion chain
    /// then starts the particles, fades the panels in, replays the booster grid, grows the special
    /// offer after a 0.5 s delay and ends with confetti.
    /// </summary>
    public void OnInfoButtonClicked()
    {

        mChefSpine.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetEase(Ease.InExpo);
        mChefSpine.transform.DOMove(m_chefTargetPosition.position, 1.5f).SetEase(Ease.InExpo).OnComplete(() =>
        {
            StartParticles();

            AnimateRestUI();
            mBoosterObjects.mGridAnim.PlayBoosterAnimation(mChefSpine.CHEF_BOOSTER, mIngredientType);
            // The special offer takes the platform's x and y scale, with z set to 0.
            mSpecialOffer.transform.DOScale(new Vector3(mPlatform.transform.localScale.x, mPlatform.transform.localScale.y, 0f), 1f).SetDelay(0.5f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                PlayConfettiAnimation();
            });
        });
        //play the chef animation
        mChefSpine.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1, (bool resp) =>
        {
            mChefSpine.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        });
        mBoosterObjects.mBoosterSpine.gameObject.SetActive(true);
    }

    void PlayConfettiAnimation()
    {
        confittiLeft.Play();
        confittiRight.Play();
    }

    private void UpdateColorS()
    {
        mPanelBgs.mCardBasePanel.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
        mPanelBgs.mUpgradeUIGradientBg.color = RYColorDataManager.SharedInstance().GetChefScreenGradientColor(mIngredientType);
        mBoosterObjects.mBoosterNameText.color = RYColorDataManager.SharedInstance().GetChefBoosterNameColor(mIngredientType);
        mBoosterObjects.mBoosterDesc.color = RYColorDataManager.SharedInstance().GetChefBoosterDescriptionColor(mIngredientType);
        mBoosterObjects.mChefDesc.color = RYColorDataManager.SharedInstance().GetChefDescriptionColor(mIngredientType);
        mGlowImage.color = RYColorDataManager.SharedInstance().GetChefBgInfoGradient(mIngredientType);
        mMiddleBg.color = RYColorDataManager.SharedInstance().GetChefScreenDotPatternColor(mIngredientType);
        m_upperBar.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
        m_seperatorBar.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
        m_ChefNameValue.color = RYColorDataManager.SharedInstance().GetChefScreenTextColor(mIngredientType);
    }

    /// <summary>
    /// Buys when the balance is at least the price, so an equal balance is enough; for example 500
    /// gold bars and price 300 leaves 200, which is saved.
    /// </summary>
    public void onClickGetNowChefButton()
    {
        long userBal = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        int amount = m_chefPrice;
        if (userBal >= amount)
        {
            userBal -= amount;
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, userBal, true);

            //Analytics Event
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(amount, "Early_Chef_Purchase_" + mChefId);

            //Add chef in available list
            RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(mChefId, true);
            //purchase
            RYUserConfigManager.SharedInstance().SaveChefPurchasedLevel(mChefId, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1,
                "levelmap_autolaunch_ui", SpecialChefPurchaseLocation.eEarlyUnlock, true);

            StopParticles();
            // show up ui screen
            RYChunkManager.SharedInstance().ResetValues(false);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, mChefId);
        }
        else
        {
            //open shop screen
            StopParticles();
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.AutoLaunchChefScreen, AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, data);
        }
    }
    public override void OnBackButtonClick()
    {
        RYLevelMapScreen levelMapScreen = null;
        // Any exception from the lookup, such as no level map in the hierarchy, is swallowed and
        // leaves levelMapScreen null, so the pre-pointer checks are skipped.
        try
        {
            levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).
                gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch { }


        if (levelMapScreen != null)
        {
            levelMapScreen.PrePointerChecks();
        }

        base.OnBackButtonClick();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        StartParticles();
    }

    void StartParticles()
    {
        // The holder is activated before the particle object so the particles can actually play.
        m_pithajiHolder.SetActive(true);
        m_pithajiBgParticle.gameObject.SetActive(true);
        m_pithajiBgParticle.Play(true);
    }

    void StopParticles()
    {
        m_pithajiBgParticle.Stop();
        m_pithajiBgParticle.gameObject.SetActive(false);
        m_pithajiHolder.SetActive(false);
    }

    /// <summary>
    /// Shared by OnPressedChef, FinishDanceAnim and CheckForLoopAnimation. While it is true, taps
    /// are ignored and the idle timer plays nothing.
    /// </summary>
    bool isChefAnimating = false;
    public void OnPressedChef()
    {
        if (!isChefAnimating)
        {
            isChefAnimating = true;
            ChefAnimationStatus selectedAnimation = ChefAnimationStatus.eCookingAnim;
            // The integer overload excludes the maximum, so 0, 1 and 2 are equally likely and
            // select cooking, booster or dance.
            int randAnimation = UnityEngine.Random.Range(0, 3);
            bool isDanceAnim = false;
            switch (randAnimation)
            {
                case 0:
                    break;

                case 1:
                    selectedAnimation = ChefAnimationStatus.eBoosterAnim;
                    break;

                case 2:
                    selectedAnimation = ChefAnimationStatus.eDanceAnim;
                    isDanceAnim = true;
                    break;
            }

            // Dance is played looped and gives no end callback, so an empty 3.5 s tween serves as
            // the timer that ends it.
            if (isDanceAnim)
            {
                mChefSpine.PlayChefAnimation(selectedAnimation, true);
                DOTween.To((float res)=>{}, 0, 1 , 3.5f).OnComplete(() =>
                {
                    FinishDanceAnim();
                });
            }
            else
            {
                // isDanceAnim is always false on this branch, so the animation plays once and its
                // callback restores idle.
                mChefSpine.PlayChefAnimation(selectedAnimation, isDanceAnim, 1, (bool resp) =>
                {
                    mChefSpine.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
                    isChefAnimating = false;

                    CheckForLoopAnimation();
                });
            }
        }
    }

    /// <summary>
    /// Also serves as the end callback for the idle-loop cooking animation, so that loop keeps
    /// rescheduling itself.
    /// </summary>
    private void FinishDanceAnim()
    {
        mChefSpine.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        isChefAnimating = false;
        CheckForLoopAnimation();
    }

    /// <summary>
    /// DOKill cancels any pending timer on the chef button so that only one is pending. The scale
    /// tween to one is used as the wait. When it ends with no animation running and the button
    /// active, cooking plays once, FinishDanceAnim clears the flag and schedules the next check 5 s
    /// later. If a tap was animating, nothing plays, but the tap's completion calls this method
    /// again.
    /// </summary>
    private void CheckForLoopAnimation(float waitTime = 5f)
    {
        m_ChefButton.transform.DOKill();
        m_ChefButton.transform.DOScale(Vector3.one,waitTime).OnComplete(() =>
        {
            if (!isChefAnimating && m_ChefButton.gameObject.activeSelf)
            {
                isChefAnimating = true;

                mChefSpine.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1, (bool res) =>
                {
                    FinishDanceAnim();
                });
                
            }
            
        });
    }

}
