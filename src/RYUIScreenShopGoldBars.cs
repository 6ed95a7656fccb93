/*
 * Builds and runs a gold bar shop screen. On Start it asks the in-app detail and special offer
 * managers for products and offers, and creates one prefab cell per item under a scrollable panel.
 * Two config flags decide whether offer and combo cells come before or after the normal cells. The
 * gold label is filled when the entry animation starts. After a purchase success dialogue closes,
 * the label is tweened from the last stored balance to the new one. UpdateDetails records where
 * the screen was opened from, for analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using System;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenShopGoldBars : RYUserInterface
{

    [SerializeField]
    private RYUIScreenIAPCells m_goldBarIAPPrefab;

    [SerializeField]
    private ScrollRect m_iapScrollRect;

    [SerializeField]
    private RectTransform m_scrolablePanel;

    [SerializeField]
    private TMPro.TextMeshProUGUI m_goldBarCount;

    [SerializeField]
    private GameObject m_currencyIcon;

    [SerializeField]
    private ParticleSystem m_purchaseEffect;

    [SerializeField]
    private RYSpineUISpecialOfferBOB m_specialOfferBOBSpine;

    [SerializeField]
    private GameObject m_LoadingTintObj;

    [SerializeField]
    private Image m_titlePanelImage;

    [SerializeField]
    private Image m_BGPanelImage;

    [SerializeField]
    private Image m_topGoldPanelImage;

    /// <summary>
    /// Normal cells index this array with a value clamped to 0..5, so it needs at least six
    /// sprites, and items past the sixth reuse an end sprite.
    /// </summary>
    [Header("InApp Gold Sprites")]
    public Sprite[] m_iapGoldSprites;
    /// <summary>
    /// Only element 0 is read, because combo cells clamp their index to the range 0..0.
    /// </summary>
    public Sprite[] m_iapComboGoldSprites;

    [Header("Localization_Text")]
    [SerializeField]
    TextMeshProUGUI m_titleText = null;

    [SerializeField]
    TextMeshProUGUI m_titleText1 = null;

    private List<int> mInAppDetails;             //store inapp item details
    private List<int> mInAppComboDetails;             //store inapp combo item details
    /// <summary>
    /// Overwritten for each combo cell with that pack's boosters, so after Start it holds only the
    /// last combo pack's boosters.
    /// </summary>
    private Dictionary<string, object> mComboPackBoosters = new Dictionary<string, object>();
    /// <summary>
    /// Filled in step with m_iapRobinhoodCellList, so entry i is the offer shown by cell i.
    /// </summary>
    private List<RYSpecialOfferManagerBundle.OFFER_DETAILS> robinhoodSelectedOffers = new List<RYSpecialOfferManagerBundle.OFFER_DETAILS>();
    private List<object> m_offerDetailsList;
    private List<RYUIScreenIAPCells> m_iapCellList = new List<RYUIScreenIAPCells>();   //Add to scrollable panel to avoid index conflict with combo IAp and normal IAP
    private List<RYUIScreenIAPCells> m_iapComboCellList = new List<RYUIScreenIAPCells>();
    private List<RYUIScreenIAPCells> m_iapRobinhoodCellList = new List<RYUIScreenIAPCells>();

    /// <summary>
    /// Count of normal plus combo gold bar products, used to decide whether the list needs
    /// scrolling.
    /// </summary>
    private int m_totalGoldBarIAP;
    /// <summary>
    /// Balance as last written by UpdateGoldCurrency; the purchase tween starts from this value.
    /// </summary>
    private int m_totalGoldBarCount;
    /// <summary>
    /// Set by UpdateDetails and stays null until that has run.
    /// </summary>
    private string m_analyticsLocation;
    /// <summary>
    /// True when a game play screen is in the hierarchy, in which case chef offers are left out of
    /// the list.
    /// </summary>
    private bool m_hideChefOfferScreen;

    /// Singleton instance
    public static RYUIScreenShopGoldBars _Instance;


    // Use this for initialization
    void Start()
    {
        // Reset first because the code below only ever sets it to true.
        m_hideChefOfferScreen = false;
        mInAppDetails = RYInAppDetailManager.SharedInstance().GetAllProductsOfCurrencyType(CurrencyType.eGoldBars);
        mInAppComboDetails = RYInAppDetailManager.SharedInstance().GetAllComboProductsOfCurrencyType(CurrencyType.eGoldBars);
        m_totalGoldBarIAP = mInAppDetails.Count + mInAppComboDetails.Count;
        // A stored purchase count; any earlier purchase, together with a config flag, reverses the
        // sprite order of the normal cells below.
        int purchaseCount = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        m_iapScrollRect.elasticity = 0.5f;

        // Offers are fetched once, and the same list feeds whichever of the two offer loops runs.
        List<RYSpecialOfferManagerBundle.OFFER_DETAILS> mAllRobinhoodUnpurchasedOffers = RYSpecialOfferManagerBundle.SharedInstance().GetAllAvailableOffersForShopScreen();
        RYUserInterface previousScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene);
        if (previousScreen != null && previousScreen.GetComponent<RYGamePlayScreen>() != null)
        {
            m_hideChefOfferScreen = true;
        }

        // Scrolling is on when there is any combo, more than five gold products in total, or any
        // offer, counting offers that are later skipped by type; for example 4 normal products, no
        // combos and no offers give a fixed list.
        if (mInAppComboDetails.Count > 0 || m_totalGoldBarIAP > 5 || mAllRobinhoodUnpurchasedOffers.Count > 0)
        {
            m_iapScrollRect.enabled = true;
        }
        else
        {
            m_iapScrollRect.enabled = false;
        }

        int count;

        // Cells are laid out in the order they are parented, so the loop order sets the list
        // order: offers and combos go before the normal cells when their flag is set and after
        // them otherwise, and each group is built once.
        if (RYConfigManager.SharedInstance().IsRobinhoodOfferAppendFirstIAPScreen())
        {
            count = mAllRobinhoodUnpurchasedOffers.Count;

            for (int index = 0; index < count; index++)    //for shop robinhood appe
            {
                // Star packs and gold packs with boosters are not turned into offer cells here.
                if (mAllRobinhoodUnpurchasedOffers[index].mOfferType != RYSpecialOfferManagerBundle.OfferType.eStarPackWithBoosters && mAllRobinhoodUnpurchasedOffers[index].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters)
                {
                    if (m_hideChefOfferScreen && mAllRobinhoodUnpurchasedOffers[index].mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)
                    {
                        continue;
                    }

                    RYUIScreenIAPCells cell = Instantiate(m_goldBarIAPPrefab) as RYUIScreenIAPCells;
                    // Position is set before parenting so the cell starts at the panel's position;
                    // SetParent keeps world scale by default, so local scale is reset to one
                    // afterwards.
                    cell.transform.position = m_scrolablePanel.position;
                    cell.transform.SetParent(m_scrolablePanel);
                    cell.transform.localScale = Vector3.one;
                    m_iapRobinhoodCellList.Add(cell);
                    robinhoodSelectedOffers.Add(mAllRobinhoodUnpurchasedOffers[index]);

                    cell.InitializeRobinhoodCells(mAllRobinhoodUnpurchasedOffers[index]);
                }
            }
        }

        if (RYConfigManager.SharedInstance().ISBundleOfferAppendFirstIAPScreen())
        {
            count = mInAppComboDetails.Count;
            for (int index = 0; index < count; index++)    //for shop bundle offer appe
            {
                RYUIScreenIAPCells cell = Instantiate(m_goldBarIAPPrefab) as RYUIScreenIAPCells;
                cell.transform.position = m_scrolablePanel.position;
                cell.transform.SetParent(m_scrolablePanel);
                cell.transform.localScale = Vector3.one;
                m_iapComboCellList.Add(cell);

                mComboPackBoosters = RYInAppDetailManager.SharedInstance().GetBoostersFromComboPack(CurrencyType.eGoldBars, mInAppComboDetails[index]);
                // Every combo cell takes m_iapComboGoldSprites[0], since Clamp(index, 0, 0) is 0
                // for any index.
                cell.InitializeIAPCells(index, mInAppComboDetails[index], CurrencyType.eGoldBars, m_iapComboGoldSprites[Mathf.Clamp(index, 0, 0)], IAPCellType.eCombo, mComboPackBoosters);
            }
        }

        count = mInAppDetails.Count;
        for (int index = 0; index < count; index++)
        {
            RYUIScreenIAPCells cell = Instantiate(m_goldBarIAPPrefab) as RYUIScreenIAPCells;
            cell.transform.position = m_scrolablePanel.position;
            cell.transform.SetParent(m_scrolablePanel);
            cell.transform.localScale = Vector3.one;
            m_iapCellList.Add(cell);

            // With a prior purchase and IsSameIAPOrder false, sprites run in reverse: index 0 gets
            // sprite 5, index 2 gets sprite 3, and any index from 5 up gets sprite 0.
            if (purchaseCount > 0 && !RYConfigManager.SharedInstance().IsSameIAPOrder())
            {
                cell.InitializeIAPCells(index, mInAppDetails[index], CurrencyType.eGoldBars,
                        m_iapGoldSprites[5 -Mathf.Clamp(index, 0, 5)], IAPCellType.eNormal, null);
            }
            else
            {
                // Default order: index 0 gets sprite 0, and every index from 5 up gets sprite 5.
                cell.InitializeIAPCells(index, mInAppDetails[index], CurrencyType.eGoldBars,
                        m_iapGoldSprites[Mathf.Clamp(index, 0, 5)], IAPCellType.eNormal, null);
            }
        }

        // Same offer loop as above, run only when offers are not placed first.
        if (!RYConfigManager.SharedInstance().IsRobinhoodOfferAppendFirstIAPScreen())
        {
            count = mAllRobinhoodUnpurchasedOffers.Count;

            for (int index = 0; index < count; index++)    //for shop robinhood appe
            {
                if (mAllRobinhoodUnpurchasedOffers[index].mOfferType != RYSpecialOfferManagerBundle.OfferType.eStarPackWithBoosters && mAllRobinhoodUnpurchasedOffers[index].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters)
                {
                    if (m_hideChefOfferScreen && mAllRobinhoodUnpurchasedOffers[index].mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)
                    {
                        continue;
                    }

                    RYUIScreenIAPCells cell = Instantiate(m_goldBarIAPPrefab) as RYUIScreenIAPCells;
                    cell.transform.position = m_scrolablePanel.position;
                    cell.transform.SetParent(m_scrolablePanel);
                    cell.transform.localScale = Vector3.one;
                    m_iapRobinhoodCellList.Add(cell);
                    robinhoodSelectedOffers.Add(mAllRobinhoodUnpurchasedOffers[index]);

                    cell.InitializeRobinhoodCells(mAllRobinhoodUnpurchasedOffers[index]);
                }
            }
        }

        // Same combo loop as above, run only when combos are not placed first.
        if (!RYConfigManager.SharedInstance().ISBundleOfferAppendFirstIAPScreen())
        {
            count = mInAppComboDetails.Count;
            for (int index = 0; index < count; index++)    //for shop bundle offer appe
            {
                RYUIScreenIAPCells cell = Instantiate(m_goldBarIAPPrefab) as RYUIScreenIAPCells;
                cell.transform.position = m_scrolablePanel.position;
                cell.transform.SetParent(m_scrolablePanel);
                cell.transform.localScale = Vector3.one;
                m_iapComboCellList.Add(cell);

                mComboPackBoosters = RYInAppDetailManager.SharedInstance().GetBoostersFromComboPack(CurrencyType.eGoldBars, mInAppComboDetails[index]);
                cell.InitializeIAPCells(index, mInAppComboDetails[index], CurrencyType.eGoldBars, m_iapComboGoldSprites[Mathf.Clamp(index, 0, 0)], IAPCellType.eCombo, mComboPackBoosters);
            }
        }

        // Set after all cells are added, so the panel starts 100 units lower in local space.
        m_scrolablePanel.localPosition = new Vector3(0f, -100f, 0f);

    }

    public void OnClickScrolRect()
    {
        // Lowers the scroll bounce from the 0.5 set in Start.
        m_iapScrollRect.elasticity = 0.1f;
    }

    //add event listeners
    void OnEnable()
    {
        // Removing before adding keeps a single subscription when the screen is enabled more than
        // once.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimplerDIalogurClose;
    }

    //remove event listeners
    void OnDisable()
    {
        // Unsubscribed on disable so the handler stops receiving dialogue close events while the
        // screen is inactive.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
    }

    public void UpdateGoldCurrency()
    {
        long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        if (m_goldBarCount != null)
        {
            // "n0" adds group separators and drops decimals, e.g. 12345 becomes "12,345" under an
            // English culture.
            m_goldBarCount.text = gold.ToString("n0");


            Debug.Log("lordetec--商品金币的数量是：" + gold.ToString("n0"));
        }
        // Stored as the starting point for the next purchase tween.
        m_totalGoldBarCount = Convert.ToInt32(gold);
    }

    private void InitializeScreen()
    {
        Debug.Log("lordetec--商店金砖界面--initizlizeScreen");

        MyAdvertisementManager.OnShowBannerAds(false);
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat, null);
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);

        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("shop");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("shop");
        // The loading tint and offer animation start hidden.
        EnableBobLoadingAnimation(false);

        // Fills the label and seeds m_totalGoldBarCount before any purchase tween can run.
        UpdateGoldCurrency();
    }

    /// <summary>
    /// Raises the dialogue entry animation started event.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        // Screen contents are set up before the base entry handling runs, and _Instance is only
        // set after both.
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
        _Instance = this;
    }

    public override void OnBackButtonClick()
    {
        // Back presses are ignored while the purchase manager reports busy.
        if (RYInAppManager.SharedInstance().isIAPManagerBusy())
        {
            return;
        }

        Debug.Log("lordetec--商店星星界面--OnBackButtonClick返回");

        MyAdvertisementManager.OnHideBannerAds();

        // The close data carries this screen's own state with a neutral alert.
        UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE,
                                                                                 AlertStatus.eNuetral, null);
        SetPopUpCloseCallbackData(data);

        base.OnBackButtonClick();

    }

    /// <summary>
    /// Callback Called when simple dialogur was closed with alert type.
    /// </summary>
    /// <param name="alertType">Alert type.</param>
    public void OnSimplerDIalogurClose(int alertType)
    {
        // Only the IAP success dialogue starts the effect and count-up; other alert types are
        // ignored.
        if (alertType == (int)SimpleAlertTypes.eCommonIAPSuccessDialogue)
        {
            if (m_purchaseEffect != null)
            {
                m_purchaseEffect.Play();
            }
            if (m_currencyIcon != null)
            {
                m_currencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1.0f, 10, 1.0f);
            }
            // Counts the label up over one second from m_totalGoldBarCount to the current balance,
            // e.g. 1200 to 1500, then UpdateGoldCurrency writes the formatted final value and
            // stores 1500 as the next start.
            DOVirtual.Float(m_totalGoldBarCount, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), 1.0f, TweenGoldText).OnComplete(UpdateGoldCurrency);
        }
    }

    private void TweenGoldText(float val)
    {
        // Truncates to an int and writes it without separators; the formatted text returns only
        // when the tween completes.
        int value = (int)val;
        m_goldBarCount.text = value.ToString();
    }

    //=======BOB LOGIC=============
    public void EnableBobLoadingAnimation(bool val)
    {
        m_LoadingTintObj.SetActive(val); //this needs to be shown if BOb is be shown
        // Tint and animation are toggled together, and the animation is only set up and played
        // when shown.
        m_specialOfferBOBSpine.gameObject.SetActive(val);
        if (val)
        {
            SetUpSpecialOfferSpine();
        }
    }

    private void SetUpSpecialOfferSpine()
    {

        // Properties are assigned before the animation is played.
        m_specialOfferBOBSpine.AssignSpecialOfferUIProperties();
        m_specialOfferBOBSpine.PlayAnimation("offer_01", "gold", null);
    }
    //===================================================

    public string GetLocationForAnalytics()
    {
        return m_analyticsLocation;
    }



    public override void UpdateDetails(System.Object data)
    {
        base.UpdateDetails(data);

        // Reset on every call, so a location from an earlier opening never carries over.
        m_analyticsLocation = "unknown_location";
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // In special event mode, null data leaves "unknown_location".
            if (data == null)
            { return; }

            try
            {
                // If data is not communication data, the cast gives null, reading mSourceState
                // throws, the empty catch swallows it, and the location stays "unknown_location".
                RYUserInterface.UserInterfaceCommunicationData commData = data as RYUserInterface.UserInterfaceCommunicationData;
                // A source state that prints as GameScene gives "special_event_GameScene".
                m_analyticsLocation = string.Format("special_event_{0}", commData.mSourceState.ToString());
            }
            catch
            {

            }
        }
        else
        {

            if (data != null)
            {
                try
                {
                    RYUserInterface.UserInterfaceCommunicationData commData = data as RYUserInterface.UserInterfaceCommunicationData;
                    // Outside special events the location is the plain source state name, with the
                    // same null and catch handling as above.
                    m_analyticsLocation = commData.mSourceState.ToString();
                }
                catch
                {

                }
            }
        }
    }
}
