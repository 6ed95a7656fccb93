/*
 * Runs the out-of-lives dialogue for the main heart pool. It shows current hearts, the refill
 * timer and the gold bar balance, and offers a rewarded ad, a full refill bought with gold bars,
 * and a subscription benefits panel. OnEnable subscribes the three text handlers to
 * GameEventManager events and seeds them with current values, and OnDisable removes them. When the
 * entry animation starts, InitializeScreen decides whether ads are available, localizes labels,
 * lays out the buttons, stores the refill price in m_instantFillCost and builds the subscription
 * panel. The button callbacks then charge that price, grant a life after an ad, or set
 * shouldOpenNewInbox so the inbox opens once the exit animation has completed.
 */
using UnityEngine;
using System;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using DG.Tweening;

public class RYUIScreenNoMoreLives : RYUserInterface
{
    [SerializeField]
    GameObject m_adsButton;
    [SerializeField]
    RectTransform m_buttonAskFriends;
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

    [SerializeField]
    Image m_HeartBG;

    [SerializeField]
    GameObject m_subBenifitParent;

    [SerializeField]
    GameObject m_subExtraHeartParent;

    [SerializeField]
    GameObject m_subFastRefilParent;


    [SerializeField]
    TextMeshProUGUI m_sub_title_text;

    [SerializeField]
    TextMeshProUGUI m_sub_extra_heart_text;

    [SerializeField]
    TextMeshProUGUI m_sub_fast_refill_text;


    [SerializeField]
    Image m_sub_mainImage;


    /// <summary>
    /// Indexed both by subscription pack type and by the fixed index 3 used for non-subscribers, so
    /// it needs at least four sprites and one for every pack type value that can occur.
    /// </summary>
    [SerializeField]
    Sprite[] m_sub_hat_default_image;



    #region Localization_Text
    [Header("Localization_Text")]
    [SerializeField]
    TextMeshProUGUI m_titleText;
    [SerializeField]
    TextMeshProUGUI m_titleText1;

    [SerializeField]
    TextMeshProUGUI m_nextLifeIn;
    [SerializeField]
    TextMeshProUGUI m_askFriends;
    [SerializeField]
    TextMeshProUGUI m_buyLives;

    [SerializeField]
    Image m_titlePanelImage;

    [SerializeField]
    Image m_BGPanelImage;

    #endregion
    /// <summary>
    /// Gold bar price of a refill, computed in InitializeScreen and charged by OnClickBuyLives; it
    /// keeps the value from the last initialization even if energy changes while the screen is
    /// open.
    /// </summary>
    int m_instantFillCost = 0;
    string m_comingSoon;

    private bool m_canShowComingSoonText = true;
    /// <summary>
    /// Set by InitializeScreen from ad availability and the server flag; OnClickWatchAds does
    /// nothing while it is false.
    /// </summary>
    private bool mIsAdvertisementAvailable;
    /// <summary>
    /// Set by OnClickAskFriends and read once the exit animation ends, so the inbox opens only
    /// after this dialogue has fully closed; OnEnable clears it so an earlier request does not
    /// carry into the next showing.
    /// </summary>
    private bool shouldOpenNewInbox;

    #region Life Cycle Callbacks
    void OnEnable()
    {
        shouldOpenNewInbox = false;

        // Removing before adding keeps each handler from being registered twice if OnEnable runs
        // more than once.
        GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
        GameEventManager.Instance.EventSetEnergyTimerText += EventSetEnergyTimerText;

        GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.EventSetEnergyText += EventSetEnergyText;




        // Seeds the heart count right away rather than waiting for the next energy event.
        EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());

        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;

        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));


        // Clears the timer text, which stays blank until the next timer event arrives.
        EventSetEnergyTimerText(string.Empty);
    }

    void OnDisable()
    {
        // Unsubscribing stops a disabled screen from receiving updates and writing to its texts.
        GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
        GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;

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
            // The n0 format gives grouped digits and no decimals for the current culture, so 12345
            // shows as 12,345 under an English culture.
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        }
    }
    protected void InitializeScreen()
    {

        // The config value may be null, and null counts as false, so the ad button shows only when
        // the server enables it and a rewarded video is available for the ask-life area.
        object displayAds = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eRewardedAdsRequiredInOutOflifeDialogue);
        bool isDisplayAdsFromServer = displayAds != null && Convert.ToBoolean(displayAds);

        if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eRewardedVideo, AdsDisplayArea.eAskLife) && isDisplayAdsFromServer)
        {
            mIsAdvertisementAvailable = true;
            m_adsButton.SetActive(true);
        }
        else
        {
            mIsAdvertisementAvailable = false;
            m_adsButton.SetActive(false);
        }

        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);

        m_HeartBG.sprite = RYCellDisplayManager.SharedInstance().GetDescriptionPanelSprite();


        m_nextLifeIn.text = RYLocalizationManager.SharedInstance().getLocalizedString("next_life_in");
        m_askFriends.text = RYLocalizationManager.SharedInstance().getLocalizedString("ask_more_lives");
        m_buyLives.text = RYLocalizationManager.SharedInstance().getLocalizedString("buy_lives");
        m_comingSoon = RYLocalizationManager.SharedInstance().getLocalizedString("coming_soon");

        SetUIElements();

        m_canShowComingSoonText = true;

        // Buttons are shrunk to zero first so the tweens in AnimatePopUp grow them from nothing to
        // full size.
        ScaleItemsToZero();
        AnimatePopUp();

        // With the ignore flag the refill costs one heart's price however many hearts are missing;
        // otherwise the price is multiplied by the missing hearts, so 3 missing at 100 each gives
        // 300.
        if ((bool)RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.eIgnoreCostPerLife))
        {
            m_instantFillCost = Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.ePrice));
        }
        else
        {
            m_instantFillCost = RYEnergyController.SharedInstance().GetRemainingEnergyToBeFull() *
            Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eOneHeart, VirtualItemsParam.ePrice));

        }

        m_livesCost.text = m_instantFillCost.ToString();

        // Chinesization runs last, so its changes to objects it finds by path override anything
        // the earlier steps set on those objects.
        SetUpSubscriptionPanel();

        Chinesization();
    }

    /// <summary>
    /// Builds the subscription benefits panel in one of several layouts: hidden when config
    /// disallows subscriptions, a two-row upsell for non-subscribers, or for subscribers zero, one
    /// or two rows depending on which benefits apply. Both rows are hidden first so each branch
    /// shows only the rows it needs.
    /// </summary>
    void SetUpSubscriptionPanel()
    {
        if(RYConfigManager.SharedInstance().CanAllowSubscriptionIconInSettings())
        {
            m_subBenifitParent.gameObject.SetActive(true);
            m_subExtraHeartParent.gameObject.SetActive(false);
            m_subFastRefilParent.gameObject.SetActive(false);

            if (!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
            {
                m_sub_mainImage.sprite = m_sub_hat_default_image[3];
                m_sub_title_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_playinlux_toget");

                m_sub_extra_heart_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_extra_heart");
                m_sub_fast_refill_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_faster_refill");

                m_subExtraHeartParent.gameObject.SetActive(true);
                m_subFastRefilParent.gameObject.SetActive(true);

                // Two rows are stacked at y 9 and y -61, while a single row is placed at y -15
                // instead.
                m_subExtraHeartParent.transform.localPosition = new Vector3(-169, 9, 0);
                m_subFastRefilParent.transform.localPosition = new Vector3(-169, -61, 0);

            }
            else
            {
                m_sub_title_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_current_benefits");

                m_sub_mainImage.sprite = m_sub_hat_default_image[(int)RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE];
                // A refill percent must exceed 1 to count as a benefit, while extra capacity only
                // needs to exceed 0; a subscriber with neither benefit gets the title and image
                // but no rows.
                if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_EXTRA_CAPACITY > 0 && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_REFIL_PERCNT > 1)
                {

                    m_sub_extra_heart_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_extra_desc"), RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_EXTRA_CAPACITY);
                    m_sub_fast_refill_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_refil_desc"), RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_REFIL_PERCNT);

                    m_subExtraHeartParent.gameObject.SetActive(true);
                    m_subFastRefilParent.gameObject.SetActive(true);

                    m_subExtraHeartParent.transform.localPosition = new Vector3(-169, 9, 0);
                    m_subFastRefilParent.transform.localPosition = new Vector3(-169, -61, 0);

                }
                else if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_EXTRA_CAPACITY > 0)
                {
                    m_sub_extra_heart_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_extra_desc"), RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_EXTRA_CAPACITY);
                    m_subExtraHeartParent.gameObject.SetActive(true);

                    m_subExtraHeartParent.transform.localPosition = new Vector3(-169, -15, 0);


                }
                else if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_REFIL_PERCNT > 1  )
                {
                    m_sub_fast_refill_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_refil_desc"),RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_REFIL_PERCNT);
                    m_subFastRefilParent.gameObject.SetActive(true);

                    m_subFastRefilParent.transform.localPosition = new Vector3(-169, -15, 0);
                }


            }
           
        }
        else
        {
            m_subBenifitParent.gameObject.SetActive(false);
        }
    }

    public void OnClickSubscriptionBenefits()
    {
        // Only non-subscribers are sent to the subscription screen; for active subscribers the tap
        // does nothing.
        if(!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen);
        }
    }

    /// <summary>
    /// Outside a special event screen only the ask-friends button is hidden and the layout stays as
    /// it is. Inside one, heart type 1 also moves and resizes the background and moves the buy
    /// button to y -90; every path hides the ask-friends button.
    /// </summary>
    void SetUIElements()
    {

        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            m_buttonAskFriends.gameObject.SetActive(false);
            return;
        }


        int heartType = Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));


        if (heartType == 1)
        {
            m_bgObject.localPosition = new Vector3(0, 100, 0);
            m_bgObject.sizeDelta = new Vector2(866, 800);

            m_buttonBuyLives.localPosition = new Vector3(0, -90, 0);
            m_buttonAskFriends.gameObject.SetActive(false);

        }
        else
        {
            m_buttonAskFriends.gameObject.SetActive(false);
        }
    }

    void ScaleItemsToZero()
    {
        m_buttonAskFriends.localScale = new Vector3(0f, 0f, 0f);
        m_buttonBuyLives.localScale = new Vector3(0f, 0f, 0f);
    }

    void AnimatePopUp()
    {
        // The ask-friends button pops in after 0.2 s and the buy button after 0.3 s, each growing
        // over 0.2 s with an overshooting ease.
        m_buttonAskFriends.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetEase(Ease.OutBack);
        m_buttonBuyLives.DOScale(Vector3.one, 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
    }
    #endregion

    #region overrides
    public override void OnDialogueEntryAnimationStarted()
    {
        // Tutorials are closed only when the manager holds a tutorial object.
        if (RYUserInterfaceManager.SharedInstance().mTutorials != null)
        {
            RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        }

        // The screen content is filled in before the base entry handling runs.
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }


    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();

        // Opening the inbox here rather than on the tap lets this dialogue finish closing first.
        if (shouldOpenNewInbox)
        {
            Debug.Log("devlog--NoMoreLives--显示NewInboxScreen");
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewInboxScreen);
        }
    }

    public override void UpdateDetails(object data)
    {
        base.UpdateDetails(data);
        // Any non-null data, whatever it holds, selects the get-more-lives title; null selects the
        // no-more-lives title for both title texts.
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
    public void OnClickAskFriends()
    {


        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        // The flag must be set before closing, because the inbox is opened from
        // OnDialogueExitAnimationCompleted.
        shouldOpenNewInbox = true;
        OnBackButtonClick();
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        if (inData != null)
        {
            switch (inData.mSourceState)
            {

                case UserInterfaceStates.FBLoginLevelMap:
                    {
                        if (inData.mOtherData != null)
                        {
                            // The other data must be a Dictionary<string, object>; for any other
                            // type the as cast yields null and the ContainsKey call throws.
                            Dictionary<string, object> dictOtherData = inData.mOtherData as Dictionary<string, object>;
                            // Ask-for-lives opens only when the login screen reports fbLoginClose
                            // as 1 and the player is now logged in to Facebook.
                            if (dictOtherData.ContainsKey("fbLoginClose") && Convert.ToInt32(dictOtherData["fbLoginClose"]) == 1)
                            {
                                if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
                                {
                                    DisplayAskForLives();
                                }
                            }

                        }
                    }
                    break;
                case UserInterfaceStates.SubscriptionAllScreen:
                {
                    // The player may have subscribed on that screen, so the panel is rebuilt from
                    // the current subscription state.
                    SetUpSubscriptionPanel();
                    break;
                    }
            }
        }
    }

    void DisplayAskForLives()
    {

        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBAskForLives);
    }

    public void OnClickWatchAds()
    {
        Debug.Log("devlog--NoMoreLives--OnClickWatchAds看视频");


        // Taps are ignored unless InitializeScreen found an ad available.
        if (mIsAdvertisementAvailable)
        {
            RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eRewardedVideo, (response, value) =>
            {
                // Any stored value other than 0 turns the level map music back on after the ad and
                // writes the setting back as 1.
                if (PlayerPrefs.GetInt("music_enabled", 1) != 0)
                {
                    PlayerPrefs.SetInt("music_enabled", 1);
                    RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false);
                }

                // A completed ad grants energy through IncreaseEnergy and closes the dialogue; a
                // failed one leaves the screen open for another try.
                if (response)
                {
                    RYEnergyController.SharedInstance().IncreaseEnergy();
                    OnBackButtonClick();
                }
                else
                {
                    mIsAdvertisementAvailable = true;
                }
            }, AdsDisplayArea.eAskLife, "Out_of_Lives");
        }
    }

    /// <summary>
    /// Displays the purchase failed dialogue.
    /// </summary>

    void displayPurchaseFailedDialogue()
    {
        Dictionary<string, object> dictOtherData = new Dictionary<string, object>();
        dictOtherData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dictOtherData["title"] = "ads_not_available_title";
        dictOtherData["desc"] = "ads_not_available_disc";
        dictOtherData["bob_animation_name"] = "sad";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictOtherData);
    }

    public void OnClickBuyLives()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        long currentBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        // The balance after paying is worked out first; 250 bars against a cost of 300 gives -50,
        // which sends the player to the gold bar shop instead.
        currentBalance = currentBalance - m_instantFillCost;

        if (currentBalance >= 0)
        {
            // When energy is already full, nothing is charged and the screen stays open.
            if (!RYEnergyController.SharedInstance().IsEnergyFull())
            {
                // Gold is deducted before energy is filled, and the analytics and purchase
                // counters below are updated only after both calls return.
                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, currentBalance);
                RYEnergyController.SharedInstance().SetFullEnergy();

                RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(m_instantFillCost, "Refill Energy");
                RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eOutOfLives);
                RYUserConfigManager.SharedInstance().AddGamePlayThrough("36");

                RYUserConfigManager.SharedInstance().SetNoMoreLivesPurchasedCount(RYUserConfigManager.SharedInstance().GetNoMoreLivesPurchasedCount() + 1);

                OnBackButtonClick();
            }
        }
        else
        {
            // The shop request carries GetMoreLivesPopUp as its source state.
            UserInterfaceCommunicationData userInterfaceCommunicationData = new UserInterfaceCommunicationData(UserInterfaceStates.GetMoreLivesPopUp, AlertStatus.eNuetral);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, userInterfaceCommunicationData);
        }

    }
    #endregion

    /// <summary>
    /// Overwrites the ad label and its price badge text with fixed literal strings, then hides and
    /// zero-scales the object at ParentObj/Sub BenefitsParents. Each path must exist under this
    /// transform, because Find returns null for a missing path and the chained call would then
    /// throw.
    /// </summary>
    void Chinesization()
    {
        transform.Find("ParentObj/Ads/TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = "看视频广告，获取一个生命";
        transform.Find("ParentObj/Ads/Image/TextMeshPro Text").GetComponent<TextMeshProUGUI>().text = "免费";
        transform.Find("ParentObj/Sub BenefitsParents").gameObject.SetActive(false);
        transform.Find("ParentObj/Sub BenefitsParents").localScale = Vector3.zero;
    }

}
