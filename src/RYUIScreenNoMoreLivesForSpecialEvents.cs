/*
 * Runs the out-of-lives dialogue for the special event heart pool, which uses
 * RYSpecialEventEnergyController and the special event text events in place of the main energy
 * controller. OnEnable subscribes and seeds the heart, timer and gold texts, and OnDisable
 * unsubscribes them. InitializeScreen localizes labels, animates the buy button and stores the
 * refill price in m_instantFillCost, which OnClickBuyLives later charges to fill event energy.
 * Unlike the main out-of-lives screen, it has no ad, ask-friends or subscription options.
 */
using UnityEngine;
using System;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class RYUIScreenNoMoreLivesForSpecialEvents : RYUserInterface
{
    [SerializeField]
    RectTransform m_buttonBuyLives;
    [SerializeField]
    TextMeshProUGUI m_livesCost;
    [SerializeField]
    TextMeshProUGUI m_timerText;
    [SerializeField]
    TextMeshProUGUI m_currentHeartsCountText;

    [SerializeField]
    TextMeshProUGUI m_goldBarCount;

    [SerializeField]
    RectTransform m_bgObject;

    #region Localization_Text
    [Header("Localization_Text")]
    [SerializeField]
    TextMeshProUGUI m_titleText;
    [SerializeField]
    TextMeshProUGUI m_titleText1;

    [SerializeField]
    TextMeshProUGUI m_nextLifeIn;
    [SerializeField]
    TextMeshProUGUI m_buyLives;
    #endregion
    /// <summary>
    /// Gold bar price of refilling event energy, set on each entry by InitializeScreen.
    /// </summary>
    int m_instantFillCost = 0;


    #region Life Cycle Callbacks
    void OnEnable()
    {
        // Removing before adding keeps each handler from being registered twice if OnEnable runs
        // more than once.
        GameEventManager.Instance.SpecialEventSetEnergyTimerText -= EventSetEnergyTimerText;
        GameEventManager.Instance.SpecialEventSetEnergyTimerText += EventSetEnergyTimerText;

        GameEventManager.Instance.SpecialEventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.SpecialEventSetEnergyText += EventSetEnergyText;

        // Seeds the event heart count at once, while the timer stays blank until its next event.
        EventSetEnergyText(RYSpecialEventEnergyController.SharedInstance().GetCurrentEnergy().ToString());

        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;

        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));


        EventSetEnergyTimerText(string.Empty);
    }

    void OnDisable()
    {
        GameEventManager.Instance.SpecialEventSetEnergyTimerText -= EventSetEnergyTimerText;
        GameEventManager.Instance.SpecialEventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
    }

    void EventSetEnergyTimerText(string value)
    {
        m_timerText.text = value;
    }


    void EventSetEnergyText(string value)
    {
        m_currentHeartsCountText.text = value;
    }

    void UpdateGoldCurrency(long totalGoldbars)
    {
        if (m_goldBarCount != null)
        {
            // The n0 format gives grouped digits and no decimals, as in 12,345.
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        }
    }
    protected void InitializeScreen()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

        m_nextLifeIn.text = RYLocalizationManager.SharedInstance().getLocalizedString("next_life_in");
  
        m_buyLives.text = RYLocalizationManager.SharedInstance().getLocalizedString("buy_lives");

        ScaleItemsToZero();
        AnimatePopUp();

        // The flag and price come from the same one-heart item the main screen uses; without the
        // flag the cost scales with missing event hearts, so 2 missing at 100 each gives 200.
        bool event_ignore_cost_per_life = (bool)RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.eIgnoreCostPerLife);
        if (event_ignore_cost_per_life)
        {
            m_instantFillCost = Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.ePrice));
        }
        else
        {
            m_instantFillCost = RYSpecialEventEnergyController.SharedInstance().GetRemainingEnergyToBeFull() *
           Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.ePrice));
        }

        m_livesCost.text = m_instantFillCost.ToString();
    }


    void ScaleItemsToZero()
    {
        // The buy button starts at zero scale so the tween in AnimatePopUp can pop it to full size
        // after a 0.3 s delay over 0.2 s.
        m_buttonBuyLives.localScale = new Vector3(0f, 0f, 0f);
    }

    void AnimatePopUp()
    {
        m_buttonBuyLives.DOScale(Vector3.one, 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
    }
    #endregion

    #region overrides
    public override void OnDialogueEntryAnimationStarted()
    {
        // Requires mTutorials to be set on the manager before this screen opens.
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }


    public override void UpdateDetails(object data)
    {
        base.UpdateDetails(data);
        // Non-null data selects the get-more-lives title and null selects no-more-lives.
        if (data != null)
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_more_lives");
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_more_lives");

        }
        else
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_more_lives");
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_more_lives");
        }
    }


    #endregion

    #region Button_Callback

    public void OnClickBuyLives()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        long currentBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        currentBalance = currentBalance - m_instantFillCost;

        // Too little gold sends the player to the shop, and enough gold with full event energy
        // does nothing; 150 bars against a cost of 200 leaves -50 and opens the shop.
        if (currentBalance >= 0)
        {
            if (!RYSpecialEventEnergyController.SharedInstance().IsEnergyFull())
            {
                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, currentBalance);
                RYSpecialEventEnergyController.SharedInstance().SetFullEnergy();

                RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(m_instantFillCost, "Refill Energy");
                RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eOutOfLives);
                RYUserConfigManager.SharedInstance().AddGamePlayThrough("36");

                OnBackButtonClick();
            }
        }
        else
        {
            UserInterfaceCommunicationData userInterfaceCommunicationData = new UserInterfaceCommunicationData(UserInterfaceStates.GetMoreLivesPopUp, AlertStatus.eNuetral);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, userInterfaceCommunicationData);
        }

    }
    #endregion
}
