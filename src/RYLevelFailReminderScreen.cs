/*
 * Shows a pop-up after a failed level that suggests either the chef upgrade or one of three
 * in-game boosters, and lets the player buy a booster pack on the spot. UpdateDetails clears the
 * UI and chooses the screen from the caller's dictionary. When the entry animation starts,
 * StartImageAnimation sets up the visuals and the item id, and InitializeText then builds the
 * texts from that id. A purchase deducts currency, adds boosters, plays tweens and then closes the
 * pop-up; if the balance is too low, a shop opens instead, and OnPopUpClosed restores the state.
 * While the pop-up is enabled, the gold bar label follows the currency update event.
 */
using UnityEngine;
using System.Collections;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using Almevia;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class RYLevelFailReminderScreen : RYUserInterface
{
    [SerializeField] TextMeshProUGUI m_itemPanelText;
    [SerializeField] TextMeshProUGUI m_itemPanelBackgroundText;
    [SerializeField] TextMeshProUGUI m_DiscriptionText;
    [SerializeField] TextMeshProUGUI m_OKButtonText;

    [SerializeField] GameObject m_SuggestedImg;

    [SerializeField] RYSpineUIBOB m_rySpineUIBOB;

    [SerializeField] Image m_bgGlow;
    [SerializeField] GameObject m_bgGlowSmall;

    [SerializeField] GameObject m_colorBlasterParent;
    [SerializeField] Animator m_colorBlasterAnimator;

    [SerializeField] Animator m_swaperAnimator;

    [SerializeField] RYSpineUISpatula m_spatulaSpine;

    [SerializeField] RYSpineParticleSystem m_particleSystemSpine;

    [SerializeField] TextMeshProUGUI m_boosterCountText;
    [SerializeField] TextMeshProUGUI m_boosterPriceText;
    [SerializeField] GameObject m_boosterBuyButtonParent;

    [SerializeField] TextMeshProUGUI m_boosterCountTextTop;
    [SerializeField] TextMeshProUGUI m_goldBarCount;

    [SerializeField] Image m_boosterIconImage;

    [SerializeField] GameObject m_goldTopParent;
    [SerializeField] GameObject m_boosterTopParent;

    [SerializeField] TextMeshProUGUI m_buyText;

    [SerializeField] TextMeshProUGUI m_goldCountDeductionText;
    [SerializeField] GameObject m_currencyIcon;
    [SerializeField] Image m_currencyDeductionIcon;


    /// <summary>
    /// Not cleared by ResetAllUIelements, so a showing whose data matches no case keeps the screen
    /// chosen by the previous showing.
    /// </summary>
    RemiderScreen currentScreen;
    int m_boosterPrice = 0;
    int m_boosterCount = 0;
    /// <summary>
    /// Set in StartImageAnimation, either through SetBoosterDetails or to eNone for the chef
    /// screen, and read by InitializeText and the purchase code afterwards.
    /// </summary>
    VirtualPurchaseItems m_itemId;

    /// <summary>
    /// Indexed by (int)currentScreen, so its order must match the RemiderScreen enum: chef, color,
    /// picker, swapper.
    /// </summary>
    string[] discriptionText = new string[]{  "chef_upgrade_reminder_dis", "color_booster_reminder_dis",
                                            "picker_booster_reminder_dis","swapper_booster_reminder_dis" };

    /// <summary>
    /// True from the start of a purchase until the deduction tween finishes or the shop pop-up
    /// closes; while set, taps and back presses are ignored.
    /// </summary>
    bool isAnimating = false;
    bool isEventTriggerd = false;
    /// <summary>
    /// Deliberately left out of ResetAllUIelements so the top bars are shifted only once for the
    /// life of this object.
    /// </summary>
    bool m_topBarsShifted = false;

    #region Inheritance Methods

    void OnEnable()
    {
        // Removing before adding keeps a single handler even if OnEnable runs twice without an
        // OnDisable in between.
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
        // Shows the current balance at once instead of waiting for the next currency event.
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
    }

    void OnDisable()
    {
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
    }

    public override void UpdateDetails(object data)
    {
        // Every showing starts with all optional visuals hidden and price and count at 0, so a
        // booster with no pack data shows no price.
        ResetAllUIelements();

        if (data != null)
        {
            UserInterfaceCommunicationData getData = data as UserInterfaceCommunicationData;
            // Only data coming from the game scene is handled. Any other source leaves
            // currentScreen as it was.
            switch (getData.mSourceState)
            {
                case UserInterfaceStates.GameScene:
                    if (getData.mOtherData != null)
                    {
                        Dictionary<string, object> dataConverted = getData.mOtherData as Dictionary<string, object>;
                        if (dataConverted.ContainsKey("booster"))
                        {
                            // The value is converted to int and cast to the enum. Items other than
                            // the three listed leave currentScreen unchanged.
                            VirtualPurchaseItems itemId = (VirtualPurchaseItems)Convert.ToInt32(dataConverted["booster"]);
                            switch (itemId)
                            {
                                case VirtualPurchaseItems.eColorBomb:
                                    currentScreen = RemiderScreen.eColorBooster;
                                    break;

                                case VirtualPurchaseItems.eSmasher:
                                    currentScreen = RemiderScreen.ePickerBooster;
                                    break;

                                case VirtualPurchaseItems.eSwapper:
                                    currentScreen = RemiderScreen.eSwapperBooster;
                                    break;

                            }
                        }
                        else if (dataConverted.ContainsKey("chef_upgrade"))
                        {
                            // The chef upgrade path sets currentScreen to eChefUpgrade.
                            currentScreen = RemiderScreen.eChefUpgrade;
                            // Runs as a coroutine on this pop-up, so it stops if this object is
                            // disabled.
                            StartCoroutine(RYGameSceneManager.SharedInstance().mChefController.PlayChefEnableAnimation());
                        }
                    }
                    break;
            }
        }
        
    }

    /// <summary>
    /// Clears the purchase flags as well, so a pop-up closed in the middle of an animation does not
    /// stay locked the next time it opens.
    /// </summary>
    void ResetAllUIelements()
    {
        isAnimating = false;
        isEventTriggerd = false;
        m_SuggestedImg.SetActive(false);
        m_colorBlasterParent.SetActive(false);
        m_swaperAnimator.gameObject.SetActive(false);
        m_spatulaSpine.gameObject.SetActive(false);

        m_bgGlow.gameObject.SetActive(false);
        m_bgGlowSmall.gameObject.SetActive(false);
        m_particleSystemSpine.gameObject.SetActive(false);

        m_boosterCountText.text = string.Empty;
        m_boosterPriceText.text = string.Empty;

        m_boosterTopParent.SetActive(false);
        m_goldTopParent.SetActive(false);
        m_boosterBuyButtonParent.SetActive(false);
        m_OKButtonText.gameObject.SetActive(false);

        m_boosterPrice = 0;
        m_boosterCount = 0;
    }

    void InitializeText()
    {
        // Moves both top bars down 150 local units so they clear the taller top inset on that
        // device. They are moved only once, so repeated entries keep them in place.
        if(RYUtilities.IsDeviceIPhoneX() && !m_topBarsShifted)
        {
            m_topBarsShifted = true;
            Vector3 newPos = m_goldTopParent.transform.localPosition;
            newPos.y -= 150;
            m_goldTopParent.transform.localPosition = newPos;

            newPos = m_boosterTopParent.transform.localPosition;
            newPos.y -= 150;
            m_boosterTopParent.transform.localPosition = newPos;
        }

        RYLocalizationManager.SharedInstance().SetTextMat(m_itemPanelText, FontMatType.eTitleMat);

        string itemName = string.Empty;
        if(m_itemId != VirtualPurchaseItems.eNone)
        {
            // The item's eName parameter is a localization key. The chef screen has no item, so it
            // uses a fixed title key.
            itemName = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eName).ToString());
        }
        else
        {
            itemName = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgrade_title");
        }
        m_itemPanelText.text = itemName;
        m_itemPanelBackgroundText.text = itemName;

        m_DiscriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(discriptionText[(int)currentScreen]);

        // When the player already holds this booster, OK replaces the buy button. On the chef
        // screen the count is read for eNone.
        if (RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId) > 0)
        {
            m_OKButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("ok");
            m_OKButtonText.gameObject.SetActive(true);
            m_boosterCountText.gameObject.SetActive(false);
        }
        else
        {
            m_buyText.text = RYLocalizationManager.SharedInstance().getLocalizedString("buy");
            m_boosterBuyButtonParent.SetActive(true);
            m_boosterCountText.gameObject.SetActive(true);
        }

        // The default of 2 also covers eNone, so the chef screen sends the swapper index.
        int moveIndex = 2;  //For Swapper Booster
        switch(m_itemId)
        {
            case VirtualPurchaseItems.eSmasher:
                moveIndex = 0;
            break;

            case VirtualPurchaseItems.eColorBomb:
                moveIndex = 1;
            break;

            case VirtualPurchaseItems.eSwapper:
                moveIndex = 2;
            break;

            case VirtualPurchaseItems.eMagicWand:
                moveIndex = 3;
            break;

        }

        Dictionary<string, object> dataToSend = new Dictionary<string, object>();
        // Passed back to the caller when the pop-up closes, as the value under the key
        // "boosterMoveIndex".
        dataToSend.Add("boosterMoveIndex", moveIndex);

        UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE,
                                                                                                AlertStatus.eNuetral, dataToSend);
        SetPopUpCloseCallbackData(data);
        
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        base.OnDialogueEntryAnimationStarted();
        // StartImageAnimation must run before InitializeText, because it sets m_itemId, which
        // InitializeText uses to choose the title, description and buttons.
        startChefAnimation();
        StartImageAnimation();
        InitializeText();
    }

    void StartImageAnimation()
    {
        if(currentScreen == RemiderScreen.eChefUpgrade)
        {
            // eNone makes InitializeText use the chef title and ask for the booster count of
            // eNone.
            m_itemId = VirtualPurchaseItems.eNone;
            m_SuggestedImg.SetActive(true);
        }
        else
        {
            // Every booster screen except the color booster uses the "star_02" particle animation.
            string animName = "star_02";
            m_bgGlow.gameObject.SetActive(true);
            m_boosterTopParent.SetActive(true);
            m_goldTopParent.SetActive(true);

            switch (currentScreen)
            {
                case RemiderScreen.eColorBooster:
                    m_bgGlow.color = new Color(0.89f, 0.41f, 0.92f, 1);
                    // The animator is switched off here and EnableAnimator turns it back on one
                    // second later, so its animation starts after that delay.
                    m_colorBlasterAnimator.enabled = false;
                    StartCoroutine(EnableAnimator(m_colorBlasterAnimator));
                    m_colorBlasterParent.SetActive(true);
                    animName = "star_01";
                                        
                    SetBoosterDetails(VirtualPurchaseItems.eColorBomb);

                break;

                case RemiderScreen.eSwapperBooster:
                    m_bgGlow.color = new Color(0.84f, 0.47f, 0.94f, 1);
                    m_bgGlowSmall.gameObject.SetActive(true);
                    m_swaperAnimator.enabled = false;
                    StartCoroutine(EnableAnimator(m_swaperAnimator));
                    m_swaperAnimator.gameObject.SetActive(true);

                    SetBoosterDetails(VirtualPurchaseItems.eSwapper);

                    break;

                case RemiderScreen.ePickerBooster:
                    m_bgGlow.color = new Color(0.84f, 0.47f, 0.94f, 1);
                    m_bgGlowSmall.gameObject.SetActive(true);
                    m_spatulaSpine.gameObject.SetActive(true);
                    m_spatulaSpine.AssignSpatualProperties();
                    m_spatulaSpine.PlaySpineAnimation();

                    SetBoosterDetails(VirtualPurchaseItems.eSmasher);

                break;
            }
            m_particleSystemSpine.gameObject.SetActive(true);
            m_particleSystemSpine.AssignParticleSystemProperties();
            m_particleSystemSpine.PlaySpineAnimation(animName);
        }


    }

    /// <summary>
    /// Stores the item id, loads its icon and held count, and reads the first pack entry as [price,
    /// count]. For example [[100, 3]] gives a price of 100 and a label of "x3". If no pack list
    /// comes back, price and count keep the 0 set by the reset.
    /// </summary>
    void SetBoosterDetails(VirtualPurchaseItems itemId)
    {
        m_itemId = itemId;
        Sprite itemImg = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(itemId);
        m_boosterIconImage.sprite = itemImg;

        m_boosterCountTextTop.text = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(itemId).ToString();

        List<object> inGameBoosterList = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(itemId) as List<object>;
        if (inGameBoosterList != null)
        {
            List<object> boosterDetails = inGameBoosterList[0] as List<object>;

            m_boosterCount = Convert.ToInt32(boosterDetails[1]);
            m_boosterCountText.text = string.Format("x{0}", m_boosterCount);

            m_boosterPrice = Convert.ToInt32(boosterDetails[0]);
            m_boosterPriceText.text = m_boosterPrice.ToString();

        }

    }

    public IEnumerator EnableAnimator(Animator anim)
    {
        // WaitForSeconds uses scaled time, so the delay stretches or pauses with Time.timeScale.
        yield return new WaitForSeconds(1.0f);
        anim.enabled = true;
    }

    public override void OnBackButtonClick()
    {
        if (isAnimating)
            return;

        if (!isEventTriggerd)
        {
            isEventTriggerd = true;
        }

        // Booster screens restart the chef controller's coroutine before closing. The chef screen
        // skips this step.
        if (currentScreen != RemiderScreen.eChefUpgrade)
        {
            RYGameSceneManager.SharedInstance().mChefController.StartTheCoroutin();
        }

        base.OnBackButtonClick();
    }

    void startChefAnimation()
    {
        m_rySpineUIBOB.AssignUIBOBProperties();
        m_rySpineUIBOB.PlayUIBOBAnimation("thinking");
    }

    #endregion


    #region CallBackMethods

    public void OnClickSuggestionButton()
    {
        if (isAnimating)
            return;

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        // The chef path closes through the base implementation, which bypasses this class's
        // override and its chef controller call. It then resets the level and opens the chef
        // description screen.
        if (currentScreen == RemiderScreen.eChefUpgrade)
        {
            base.OnBackButtonClick();
            ResetOtherData();
            isEventTriggerd = true;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

            UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE,
                AlertStatus.eNuetral,null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, data);

        }
        else
        {
            // A player who already holds this booster gets no purchase; the tap only closes the
            // pop-up.
            if (RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId) > 0)
            {
                OnBackButtonClick();
                return;
            }

            // Locks input until ColorTweenComplete or OnPopUpClosed clears the flag.
            isAnimating = true;

            isEventTriggerd = true;
            bool enoughCash = false;
            CurrencyType boosterCurrency = (CurrencyType)System.Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eCurrencyType));
            long currentBalance = 0;

            currentBalance = RYUserConfigManager.SharedInstance().GetUserBalance(boosterCurrency);
            // A balance equal to the price is enough. For example, 100 against a price of 100
            // leaves 0.
            enoughCash = currentBalance >= m_boosterPrice ? true : false;
            int currentBoosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId);
            if (enoughCash)
            {
                // For example, a balance of 500 and a price of 100 stores 400, and 2 held boosters
                // plus a pack of 3 stores 5.
                currentBalance -= m_boosterPrice;
                AnimateGoldDeduction(m_goldBarCount.transform.position, m_boosterPrice);
                RYUserConfigManager.SharedInstance().SetUserBalance(boosterCurrency, currentBalance);
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_itemId, currentBoosterCount + m_boosterCount);
                RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(m_boosterPrice, "InGameBooster_Purchase_" + m_itemId);

                AnimateBoosterAddition(m_boosterCount);

            }
            else
            {
                // The gold bar hides while the shop is open, and OnPopUpClosed shows it again.
                m_goldTopParent.SetActive(false);
                UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.LevelFailReminderScreen,
                    AlertStatus.eNuetral, null);
                // Any currency other than gold bars is sent to the star shop.
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(boosterCurrency != CurrencyType.eGoldBars ? UserInterfaceStates.ShopStarUIScreen : UserInterfaceStates.ShopGoldbarUIScreen, data);
            }
        }
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        // Runs when a pop-up opened from here, such as the shop, closes. It unlocks input so the
        // player can try buying again.
        isAnimating = false;
        m_goldTopParent.SetActive(true);
        base.OnPopUpClosed(inData);
    }

    /// <summary>
    /// Resets the game scene, takes energy unless unlimited lives are active, logs the level as
    /// lost with "Out of Moves" and ends any tutorial. It is called only on the chef path before
    /// the next screen opens.
    /// </summary>
    internal static void ResetOtherData()
    {
        RYGameSceneManager.SharedInstance().ResetGameScene(false);
        if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            GameEventManager.Instance.onEventReduceEnergySuccess();
        }
        RYAnalyticsEventManager.SharedInstance().LevelOverEvents(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false, "Out of Moves", RYGamePlayer.SharedInstance().IS_NEAR_MISS);
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        RYTutorialManager.SharedInstance().EndTutorial(false);
    }

    #endregion

    #region Gold Deduction
    void UpdateGoldCurrency(long totalGoldbars)
    {
        if (m_goldBarCount != null)
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        
    }

        /// <summary>
        /// The "-price" label starts at the gold counter's world position and drifts 0.75 units
        /// down over one second while the icon pulses. The alpha tween runs for the same second and
        /// then ends the purchase.
        /// </summary>
        void AnimateGoldDeduction(Vector3 pos, int deductionVal)
    {
        m_goldCountDeductionText.text = "-" + deductionVal.ToString();
        m_goldCountDeductionText.transform.position = pos;
        pos.y -= 0.75f;
        m_goldCountDeductionText.transform.DOMove(pos, 1.0f);
        m_currencyIcon.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1.0f, 10, 1);
        DOVirtual.Float(1, 0.5f, 1.0f, ColorTweenUpdate).OnComplete(ColorTweenComplete);
    }

    void ColorTweenUpdate(float val)
    {
        // The alpha only fades from 1 to 0.5 during the tween, and ColorTweenComplete drops it to
        // 0 at the end.
        m_goldCountDeductionText.color = new Color(1.0f, 0.5f, 0.5f, val);
        Color c = m_currencyDeductionIcon.color;
        c.a = val;
        m_currencyDeductionIcon.color = c;
    }

    void ColorTweenComplete()
    {
        m_goldCountDeductionText.color = new Color(1.0f, 0.5f, 0.5f, 0);
        Color c = m_currencyDeductionIcon.color;
        c.a = 0;
        m_currencyDeductionIcon.color = c;

        // The flag must be cleared first, because OnBackButtonClick does nothing while isAnimating
        // is set.
        isAnimating = false;
        OnBackButtonClick();
    }

    #endregion

    #region Booster Addition
    void AnimateBoosterAddition(int addedCount)
    {
        // Reads the count after the purchase has stored it and counts up from its old value. For
        // example, a stored 5 with 3 added shows 2, 3, 4 and 5 over 0.6 seconds.
        int finalVal = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId);
        m_boosterIconImage.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1.0f, 10, 1);
        DOVirtual.Float(finalVal - addedCount, finalVal, 0.6f, BoosterTweenUpdate).OnComplete(BoosterTweenComplete);
    }

    void BoosterTweenUpdate(float val)
    {
        // The cast truncates, so in-between frames show the lower whole number.
        int boosterCount = (int)val;
        m_boosterCountTextTop.text = boosterCount.ToString();
    }

    void BoosterTweenComplete()
    {
        // Sets the exact stored count, so truncation in the tween cannot leave a stale value on
        // screen.
        m_boosterCountTextTop.text = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId).ToString();
    }
    #endregion

    /// <summary>
    /// The numeric values index discriptionText, so changing the order here also changes which
    /// description each screen shows.
    /// </summary>
    enum RemiderScreen
    {
        eChefUpgrade,
        eColorBooster,
        ePickerBooster,
        eSwapperBooster
    }
}
