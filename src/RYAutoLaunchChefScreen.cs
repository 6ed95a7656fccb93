/*
 * Shows one chef offered for early purchase with gold bars. UpdateDetails takes a chef type id and
 * runs InitializeText, ResetAnimation, updateScreenData and FinishFirstAnim in that order, so
 * every element is hidden at zero scale before the intro tweens grow it. The intro moves the
 * character set from the upgrade anchor to the info anchor and then pops in the info panels. When
 * the last panel tween ends, the chef button becomes tappable and a five-second timer chain starts
 * idle animations whenever isChefAnimating is clear. onClickGetNowChefButton either spends the
 * displayed cost or opens the gold bar shop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYAutoLaunchChefScreen : RYUserInterface
{
    /// <summary>
    /// AssignChefProperties fills INGRDIENT_TYPE, CHEF_BOOSTER and BOOSTER_RANGE on this rig, and
    /// the booster and text lookups then read those values.
    /// </summary>
    [SerializeField] RYChefUI ryChefUI;
    [SerializeField] Button m_HomeButton;

    /// <summary>
    /// The intro starts from this anchor's position and local scale and ends at
    /// infoScreenTransform's position.
    /// </summary>
    [SerializeField] RectTransform upgradeScreenTransform;
    [SerializeField] RectTransform infoScreenTransform;
    [SerializeField] GameObject CharacterSet;
    [SerializeField] GameObject infoTextPanel;

    [SerializeField] GameObject m_TopPanel;
    [SerializeField] GameObject m_MiddlePanel;
    [SerializeField] public Image MiddleColorImg;
    [SerializeField] VerticalLayoutGroup m_VerticalLayoutGroup;

    [SerializeField] GameObject m_getNowButton;
    /// <summary>
    /// Purchase parses this label back into the price, so it must hold only the cost digits.
    /// </summary>
    [SerializeField] TextMeshProUGUI m_ChefCostText;

    [Header("Localization_Text")]
    [SerializeField] TextMeshProUGUI m_ChefNameValue;
    [SerializeField] TextMeshProUGUI m_getNowText;
    [SerializeField] TextMeshProUGUI m_ChefDescriptionText;
    [SerializeField] Button m_ChefButton;
    
    [SerializeField] Image m_upperBar;
    [SerializeField] Image m_Seprator;

    [SerializeField] TextMeshProUGUI m_InfoCookingHeaderText;
    [SerializeField] TextMeshProUGUI m_InfoCookingValue;
    [SerializeField] TextMeshProUGUI m_InfoPowerHeaderText;
    
    [SerializeField] TextMeshProUGUI m_BoosterLevelText;
    [SerializeField] TextMeshProUGUI m_BoosterTitleText;
    [SerializeField] TextMeshProUGUI m_BoosterDescriptionText;
    [SerializeField] Image mChefBaseImg;
    [SerializeField] Image mInfoBoosterBorderSpeedImg;
    [SerializeField] Image mInfoBoosterBorderPowerImg;
    
    [SerializeField] Image mInfoBoosterTextBaseSpeedImg;
    [SerializeField] Image mInfoBoosterTextBasePowerImg;
    
    [SerializeField] GameObject infoCookingSpeedPanel;
    [SerializeField] GameObject infoPowerPanel;

    [SerializeField] public RYChefUI ryBoooster;
    /// <summary>
    /// Every element is tinted, but only the first element's parent is scaled, so the array needs
    /// at least one entry.
    /// </summary>
    [SerializeField] Image[] m_BackRayGlowObj;

    /// <summary>
    /// Set from the id passed to UpdateDetails, and used as the key for every chef data lookup.
    /// </summary>
    ChefType clickedChefType;
    /// <summary>
    /// Guard so tap-triggered and timer-triggered chef animations never overlap; it is cleared in
    /// the animation callbacks.
    /// </summary>
    bool isChefAnimating;
    /// <summary>
    /// Decides whether the glow rays are scaled in once the chef reaches the info screen.
    /// </summary>
    bool isSpecialChef;
    /// <summary>
    /// While true, close and back presses do nothing.
    /// </summary>
    bool m_isLoadingEnabled;
    int chefCost;

    /// <summary>
    /// data goes through Convert.ToInt32, so a boxed number or a numeric string works; for example
    /// 3 becomes ChefType value 3, and the value is cast without a range check.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        int res = Convert.ToInt32(data);
        clickedChefType = (ChefType)res;
        InitializeText();
        ResetAnimation();
        updateScreenData();
        FinishFirstAnim();
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Music starts before the base entry animation runs.
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, true, 0.0f, 0.6f);
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        base.OnDialogueEntryAnimationCompleted();
    }

    void InitializeText()
    {
        // The cost comes from chef data and is shown as plain digits without formatting.
        chefCost = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)clickedChefType, ChefParam.ePurchaseCost));
        m_ChefCostText.text = chefCost+"";
        m_getNowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_now");
    }

    //Reset Everything If user open this screen partially Collapsed
    void ResetAnimation()
    {
        // ResetAnimation returns the character to the start anchor at zero scale. DOKill(false)
        // stops running tweens without jumping them to their end values, so a reopened screen is
        // not resized by leftover intro tweens.
        CharacterSet.transform.position = upgradeScreenTransform.transform.position;
        CharacterSet.transform.localScale = Vector3.zero;

        m_TopPanel.SetActive(false);
        m_MiddlePanel.SetActive(false);

        infoTextPanel.transform.DOKill(false);
        infoTextPanel.transform.localScale = Vector3.zero;
        infoTextPanel.SetActive(false);

        m_getNowButton.transform.DOKill(false);
        m_getNowButton.transform.localScale = Vector3.zero;
        m_getNowButton.SetActive(false);

        infoCookingSpeedPanel.transform.DOKill(false);
        infoCookingSpeedPanel.transform.localScale = Vector3.zero;
        infoCookingSpeedPanel.SetActive(false);
        
        infoPowerPanel.transform.DOKill(false);
        infoPowerPanel.transform.localScale = Vector3.zero;
        infoPowerPanel.SetActive(false);

        ryBoooster.transform.DOKill(false);
        ryBoooster.transform.localScale = Vector3.zero;

        mChefBaseImg.transform.DOKill(false);
        mChefBaseImg.transform.localScale = Vector3.zero;

        m_BackRayGlowObj[0].transform.parent.transform.DOKill(false);
        m_BackRayGlowObj[0].transform.parent.transform.localScale = Vector3.zero;

        m_ChefDescriptionText.transform.DOKill(false);
        m_ChefDescriptionText.transform.localScale = Vector3.zero;

        // The chef button stays disabled until FinishUpgradeToInfoScreenAnimation runs.
        isChefAnimating = false;
        m_ChefButton.interactable = false;
    }

    void updateChefBaseImg(IngredientsType currentIngredientsType)
    {
        mChefBaseImg.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(currentIngredientsType);
    }

    void updateScreenData()
    {
        //---------------color base-----------------//
        setBgColor();

        // This must run before the booster lines below, because they read INGRDIENT_TYPE and
        // CHEF_BOOSTER from ryChefUI.
        ryChefUI.AssignChefProperties((int)clickedChefType);
        ryChefUI.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
        ryBoooster.AssignIngredientProperties(ryChefUI.INGRDIENT_TYPE, clickedChefType);
        string boosterAnimationString = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames((int)clickedChefType, ryChefUI.INGRDIENT_TYPE, ryChefUI.CHEF_BOOSTER);
        ryBoooster.PlayIngredientAnimation(boosterAnimationString, true, 1.0f, null, true, true);
        //Resetting for Booster cache issue
        ryBoooster.gameObject.SetActive(false);
        ryBoooster.gameObject.SetActive(true);

        // The chef data value is a localization key; the localized result is what is displayed.
        string stringName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32(clickedChefType), ChefParam.eChefName).ToString();
        m_ChefNameValue.text = RYLocalizationManager.SharedInstance().getLocalizedString(stringName);

        stringName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32(clickedChefType), ChefParam.eChefDesc).ToString();
        m_ChefDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(stringName);

        // Convert.ToInt16 throws OverflowException if the stored value falls outside the short
        // range.
        int chefCookingSpeedLevels = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData((int)clickedChefType, ChefParam.eChefHitPoint, 0, 1));
        m_InfoCookingValue.text = chefCookingSpeedLevels+ "";

        //If Chef dont have booster display none as boosterName
        int level = ryChefUI.BOOSTER_RANGE;
        // BOOSTER_RANGE is converted to a zero-based index that is clamped at 0: 3 becomes 2, and
        // 0 becomes -1 and then 0.
        level = level - 1;
        level = level <= -1 ? 0 : level;
        m_BoosterLevelText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, level);
        m_BoosterTitleText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER, BoosterParam.eName, level);
        m_BoosterDescriptionText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER, BoosterParam.eDescription, level);

        // Scale is reset to one before killing tweens, so a pulse left from an earlier Leo visit
        // cannot leave the button enlarged.
        m_HomeButton.transform.localScale = Vector3.one;
        m_HomeButton.transform.DOKill(false);
        if (clickedChefType == ChefType.eLeo)
        {
            // For Leo the home button pulses without end (-1 loops, yoyo) between scale 1 and 1.2
            // on x and y, taking 0.5 s each way.
            m_HomeButton.transform.DOScale(new Vector3(m_HomeButton.transform.localScale.x + 0.2f, m_HomeButton.transform.localScale.y + 0.2f, m_HomeButton.transform.localScale.z), 0.5f)
                .SetLoops(-1, LoopType.Yoyo);
            ryBoooster.PlayIngredientAnimation(boosterAnimationString, true, 0f, null, true, true);
        }

        // The special type only controls whether the glow rays appear in ChefReachedOnInfoScreen.
        ChefSpecialType purchaseType = (ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)clickedChefType, ChefParam.eChefSpecialType));
        if (purchaseType == ChefSpecialType.eSpecial)
        {
            isSpecialChef = true;
        }
        else
        {
            isSpecialChef = false;
        }

        // Shows the middle panel that ResetAnimation hid.
        m_MiddlePanel.SetActive(true);
    }

    void FinishFirstAnim()
    {
        m_TopPanel.SetActive(true);
        m_MiddlePanel.SetActive(true);
        // Sets the starting scale for the 0.9 DOScale that follows.
        CharacterSet.transform.localScale = upgradeScreenTransform.localScale;
        // The layout group is off during the intro so it does not reposition children while they
        // scale; FinishUpgradeToInfoScreenAnimation turns it back on.
        m_VerticalLayoutGroup.enabled = false;
        StartUpgradeToInfoScreenAnimation();
    }

    void StartUpgradeToInfoScreenAnimation()
    {
        m_getNowButton.SetActive(true);
        infoTextPanel.SetActive(true);
        infoCookingSpeedPanel.SetActive(true);
        infoPowerPanel.SetActive(true);

        // Scale and move share the same 1 s duration and 0.3 s delay, so both end together at 1.3
        // s; only the move's completion continues the flow.
        CharacterSet.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).SetDelay(0.3f);
        CharacterSet.transform.DOMove(infoScreenTransform.position, 1f).SetDelay(0.3f).OnComplete(ChefReachedOnInfoScreen);

        // The cooking animation plays once, and its completion callback drops the chef back to
        // idle.
        ryChefUI.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, (bool resp) =>
        {
            ryChefUI.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
        }, true);
    }

    void ChefReachedOnInfoScreen()
    {
        // Each pop takes 0.3 s, and only infoTextPanel's completion moves the flow on.
        infoCookingSpeedPanel.transform.DOScale(Vector3.one, 0.3f);
        infoPowerPanel.transform.DOScale(Vector3.one, 0.3f);
        ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f);
        mChefBaseImg.transform.DOScale(Vector3.one, 0.3f);
        // Non-special chefs keep the glow at the zero scale set by ResetAnimation.
        if (isSpecialChef)
            m_BackRayGlowObj[0].transform.parent.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);

        m_getNowButton.transform.DOScale(Vector3.one, 0.3f);
        infoTextPanel.transform.DOScale(Vector3.one, 0.3f).OnComplete(FinishUpgradeToInfoScreenAnimation);
    }

    /// <summary>
    /// This is an iTween alternative to the panel pop, which reaches
    /// FinishUpgradeToInfoScreenAnimation by name as a message sent to this gameObject.
    /// </summary>
    void CharacterSetReached()
    {
        float delay = 0.0f;

        iTween.ScaleTo(infoTextPanel, iTween.Hash("scale", Vector3.one, "delay", delay, "time", 0.4, "easetype", iTween.EaseType.easeOutExpo
            , "oncomplete", "FinishUpgradeToInfoScreenAnimation", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Ends the intro: layout back on, description shown at full size without a tween, button
    /// tappable, and the idle timer started.
    /// </summary>
    void FinishUpgradeToInfoScreenAnimation()
    {
        m_VerticalLayoutGroup.enabled = true;
        m_ChefDescriptionText.transform.localScale = Vector3.one;
        m_ChefButton.gameObject.SetActive(true);
        m_ChefButton.interactable = true;
        CheckForLoopAnimation();
    }

    /// <summary>
    /// The ingredient type stored for the chef selects every color and the base sprite, so chefs
    /// sharing an ingredient look the same.
    /// </summary>
    void setBgColor()
    {
        IngredientsType currentIngredientsType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32(clickedChefType), ChefParam.eIngredientType));
        MiddleColorImg.color = RYColorDataManager.SharedInstance().GetChefUpgradePatternBgColor(currentIngredientsType);
        m_upperBar.color = RYColorDataManager.SharedInstance().GetHeaderBaseColor(currentIngredientsType);
        m_Seprator.color = RYColorDataManager.SharedInstance().GetHeaderBorderColor(currentIngredientsType);
        infoTextPanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetInfoBasePanelColor(currentIngredientsType);
        mInfoBoosterBorderSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);
        mInfoBoosterBorderPowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);
        mInfoBoosterTextBaseSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);
        mInfoBoosterTextBasePowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);
        m_InfoCookingValue.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);
        m_BoosterTitleText.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);
        m_BoosterLevelText.color = RYColorDataManager.SharedInstance().GetInfoBoosterLevelColor(currentIngredientsType);
        m_BoosterDescriptionText.color = RYColorDataManager.SharedInstance().GetInfoBoosterDescriptionColor(currentIngredientsType);
        updateChefBaseImg(currentIngredientsType);

        for (int i = 0; i < m_BackRayGlowObj.Length; i++)
        {
            m_BackRayGlowObj[i].color = RYColorDataManager.SharedInstance().GetInfoScreenRayColor(currentIngredientsType);
        }
    }

    public void OnPressedCloseButton()
    {
        // Close presses are ignored while loading is enabled.
        if (!m_isLoadingEnabled)
        {
            OnBackButtonClick();

        }
    }

    public void OnPressedChef()
    {
        if (!isChefAnimating)
        {
            isChefAnimating = true;
            ChefAnimationStatus status = ChefAnimationStatus.eCookingAnim;
            // The integer Range excludes its upper bound, so 0, 1 and 2 are equally likely: 0
            // keeps cooking, 1 picks booster, 2 picks dance.
            int randomValue = UnityEngine.Random.Range(0, 3);
            bool isDanceAnim = false;
            switch (randomValue)
            {
                case 1:
                    status = ChefAnimationStatus.eBoosterAnim;
                    break;
                case 2:
                    status = ChefAnimationStatus.eDanceAnim;
                    isDanceAnim = true;
                    break;
            }

            if (isDanceAnim)
            {
                // Dance plays looping, so a 3.5 s dummy tween with an empty setter ends it through
                // FinishDanceAnim.
                ryChefUI.PlayChefAnimation(status, true);
                DG.Tweening.DOTween.To(delegate(float res) { }, 0, 1, 3.5f).OnComplete(FinishDanceAnim);
            }
            else
            {
                // Cooking and booster play once, and their callback does the same cleanup as
                // FinishDanceAnim.
                ryChefUI.PlayChefAnimation(status, isDanceAnim, 1f, (bool resp) =>
                {
                    ryChefUI.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
                    isChefAnimating = false;
                    CheckForLoopAnimation();
                },true);
            }
        }
    }

    /// <summary>
    /// Shared end step: return to idle, clear the guard, and restart the idle timer.
    /// </summary>
    void FinishDanceAnim()
    {
        ryChefUI.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
        isChefAnimating = false;
        CheckForLoopAnimation();
    }

    void CheckForLoopAnimation()
    {
        // Killing first keeps only one timer pending; the five-second DOScale to one serves as the
        // delay before startLoopAnimation.
        m_ChefButton.transform.DOKill(false);
        m_ChefButton.transform.DOScale(Vector3.one, 5.0f).OnComplete(startLoopAnimation);
    }

    void startLoopAnimation()
    {
        // Skips if a tap animation is running or the button is inactive. Otherwise cooking plays
        // and its completion re-arms the timer, so an untouched chef cooks again about every five
        // seconds plus the clip length.
        if (!isChefAnimating && m_ChefButton.gameObject.activeSelf)
        {
            isChefAnimating = true;
            ryChefUI.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, (bool res) =>
            {
                FinishDanceAnim();
            },true);
        }
    }

    public override void OnBackButtonClick()
    {
        if (!m_isLoadingEnabled)
        {
            RYLevelMapScreen _LevelMapScreen = null;
            // Any exception during the lookup is swallowed and leaves _LevelMapScreen null, so
            // back navigation still goes ahead.
            try
            {
                _LevelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
            }
            catch
            {

            }
            if (_LevelMapScreen != null)
            {
                // The level map gets its pointer checks before the base class handles the back
                // action.
                _LevelMapScreen.PrePointerChecks();
            }
            base.OnBackButtonClick();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        }
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
    }

    public void onClickGetNowChefButton()
    {
        // The balance is a long while the cost is parsed from the label with Convert.ToInt16; for
        // example a balance of 500 and a cost of 300 saves 200.
        long goldBarBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        int cost = Convert.ToInt16(m_ChefCostText.text);

        if (goldBarBalance >= cost)
        {
            goldBarBalance -= cost;
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, goldBarBalance, true);
            // The analytics tag carries the chef's numeric id, so chef 3 is logged as
            // Early_Chef_Purchase_3.
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(cost, "Early_Chef_Purchase_"+(int)clickedChefType);
            RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay((int)clickedChefType, true);
            //Save This as chefPurchasedLevel
            RYUserConfigManager.SharedInstance().SaveChefPurchasedLevel((int)clickedChefType, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1, "levelmap_autolaunch", SpecialChefPurchaseLocation.eEarlyUnlock);
            
            RYChunkManager.SharedInstance().ResetValues();
            // The new chef screen receives the same integer id this screen was opened with.
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, (int)clickedChefType);
        }
        else
        {
            // The shop receives this screen's state with a neutral alert, so it is told where the
            // request came from.
            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.AutoLaunchChefScreen, AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, data);
        }

    }
}
