/*
 * Builds and runs the star shop screen. Start asks the in-app detail manager and the special offer
 * manager for star products, combo packs and offers, and creates one cell from a single prefab for
 * each into a scrollable panel; config flags decide whether offers and combos come before or after
 * the normal star packs. When the screen's entry animation starts it fills in the title,
 * background and balance. A close of the IAP success dialogue plays an effect and counts the
 * balance up to its new value. UpdateDetails records where the screen was opened from, and
 * GetLocationForAnalytics returns that value.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using DG.Tweening;
using Almevia.UserInterface;
using Almevia;

public class RYUIScreenShopStars : RYUserInterface
{

    [SerializeField]
    private RYUIScreenIAPCells m_starIAPPrefab;

    [SerializeField]
    private ScrollRect m_iapScrollRect;

    [SerializeField]
    private RectTransform m_scrolablePanel;

    [SerializeField]
    private TextMeshProUGUI m_starCount;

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
    private Image m_topStarPanelImage;

    [Header("InApp Stars Sprites")]

    public Sprite[] m_iapStarSprites;
    public Sprite[] m_iapComboStarsSprites;
    #region Localization_Text

    [Header("Localization_Text")]
    [SerializeField]
    private TextMeshProUGUI m_titleText;

    [SerializeField]
    private TextMeshProUGUI m_titleText1;

    [SerializeField]
    private UnityEngine.UI.RYVariableGridLayoutGroup m_scrolablePanelGrid;

    #endregion

    /// <summary>
    /// Booster data for a combo pack, fetched again for each combo cell just before that cell is
    /// initialized.
    /// </summary>
    private Dictionary<string, object> mComboPackBoosters = new Dictionary<string, object>();

    /// <summary>
    /// Product ids of the normal star packs, set in Start and indexed in step with m_iapCellList.
    /// </summary>
    private List<int> mInAppDetails;
    private List<int> mInAppComboDetails;

    /// <summary>
    /// Offers that got a cell, held in the same order as m_iapRobinhoodCellList, so index n in one
    /// list matches index n in the other.
    /// </summary>
    private List<RYSpecialOfferManagerBundle.OFFER_DETAILS> robinhoodSelectedOffers = new List<RYSpecialOfferManagerBundle.OFFER_DETAILS>();

    private List<object> m_offerDetailsList;

    private List<RYUIScreenIAPCells> m_iapCellList = new List<RYUIScreenIAPCells>();

    private List<RYUIScreenIAPCells> m_iapComboCellList = new List<RYUIScreenIAPCells>();

    private List<RYUIScreenIAPCells> m_iapRobinhoodCellList = new List<RYUIScreenIAPCells>();

    /// <summary>
    /// Normal plus combo star products; used only for the scrolling threshold in Start.
    /// </summary>
    private int m_totalStarIAP;
    /// <summary>
    /// Balance last written by UpdateStarCurrency; the purchase count-up tween starts from this
    /// value.
    /// </summary>
    private int m_totalStarsCount;

    private string m_analyticsLocation;
    /// <summary>
    /// True when a RYGamePlayScreen sits in the GameScene UI hierarchy; chef offers with boosters
    /// are then left out of the shop.
    /// </summary>
    private bool m_hideChefOfferScreen;

    void Start()
    {
        m_hideChefOfferScreen = false;
        mInAppDetails = RYInAppDetailManager.SharedInstance().GetAllProductsOfCurrencyType(CurrencyType.eStars);
        mInAppComboDetails = RYInAppDetailManager.SharedInstance().GetAllComboProductsOfCurrencyType(CurrencyType.eStars);
        m_totalStarIAP = mInAppDetails.Count + mInAppComboDetails.Count;
        // A stored count of zero, or the config asking for the same IAP order, keeps the sprites
        // in index order for the normal packs.
        int appsalarIAPCount = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);

        // Starts at 0.5; OnClickScrolRect lowers it to 0.1 after the first tap on the scroll area.
        m_iapScrollRect.elasticity = 0.5f;
        List<RYSpecialOfferManagerBundle.OFFER_DETAILS> offerList = RYSpecialOfferManagerBundle.SharedInstance().GetAllAvailableOffersForShopScreen();

        RYUserInterface anyUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene);
        if (anyUI != null && anyUI.GetComponent<RYGamePlayScreen>() != null)
        {
            m_hideChefOfferScreen = true;
        }
        // Scrolling is switched on only when there is more than one screen of content. For
        // example, 4 normal packs with no combos and no offers give a total of 4, so scrolling
        // stays off. The offer count here includes gold offers that are filtered out below.
        if (mInAppComboDetails.Count > 0 || m_totalStarIAP > 5 || offerList.Count > 0)
        {
            m_iapScrollRect.enabled = true;
        }
        else
        {
            m_iapScrollRect.enabled = false;
        }
        int i = 0;
        int limit = 0;
        // Cells are added as the panel's last child, so the order of these blocks sets the layout
        // order. With both append flags set the order is offers, combos, normal packs; with
        // neither it is normal packs, offers, combos.
        if (RYConfigManager.SharedInstance().IsRobinhoodOfferAppendFirstIAPScreen())
        {
            #region PRINT_ROBINHOOD_OFFER
            limit = offerList.Count;
            for (i = 0; i < limit; i++)
            {
                // Gold pack and gold bar offers never appear on the star shop.
                if (offerList[i].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters && offerList[i].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldBars)
                {
                    if (!((m_hideChefOfferScreen && offerList[i].mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)))
                    {
                        RYUIScreenIAPCells robinhoodCell = Instantiate(m_starIAPPrefab);
                        // SetParent keeps the world position by default, so the cell starts at the
                        // panel's position. The scale is reset afterwards because that kind of
                        // reparenting can change the local scale.
                        robinhoodCell.transform.position = m_scrolablePanel.position;
                        robinhoodCell.transform.SetParent(m_scrolablePanel);
                        robinhoodCell.transform.localScale = Vector3.one;
                        m_iapRobinhoodCellList.Add(robinhoodCell);
                        robinhoodSelectedOffers.Add(offerList[i]);
                        robinhoodCell.InitializeRobinhoodCells(offerList[i]);
                    }

                }

            }
            #endregion
        }
        if (RYConfigManager.SharedInstance().ISBundleOfferAppendFirstIAPScreen())
        {
            #region PRINT_COMBO_OFFER
            limit = mInAppComboDetails.Count;
            for (i = 0; i < limit; i++)
            {
                RYUIScreenIAPCells comboCell = Instantiate(m_starIAPPrefab);
                comboCell.transform.position = m_scrolablePanel.position;
                comboCell.transform.SetParent(m_scrolablePanel);
                comboCell.transform.localScale = Vector3.one;
                m_iapComboCellList.Add(comboCell);
                mComboPackBoosters = RYInAppDetailManager.SharedInstance().GetBoostersFromComboPack(CurrencyType.eStars, mInAppComboDetails[i]);
                // Mathf.Clamp(i, 0, 0) is always 0, so every combo cell gets the first combo
                // sprite. The array needs at least one entry whenever combos exist.
                comboCell.InitializeIAPCells(i, mInAppComboDetails[i], CurrencyType.eStars, m_iapComboStarsSprites[Mathf.Clamp(i, 0, 0)], IAPCellType.eCombo, mComboPackBoosters);

            }
            #endregion
        }
        #region PRINT_IAP_OFFER
        limit = mInAppDetails.Count;
        for (i = 0; i < limit; i++)
        {
            RYUIScreenIAPCells starCell = Instantiate(m_starIAPPrefab);
            starCell.transform.position = m_scrolablePanel.position;
            starCell.transform.SetParent(m_scrolablePanel);
            starCell.transform.localScale = Vector3.one;
            m_iapCellList.Add(starCell);
            if(appsalarIAPCount > 0 && !RYConfigManager.SharedInstance().IsSameIAPOrder())
            {
                // Reversed sprite order: i = 0 uses sprite 5, i = 4 uses sprite 1, and i of 5 or
                // more uses sprite 0. Both branches read indices 0 to 5, so m_iapStarSprites must
                // hold at least six sprites.
                starCell.InitializeIAPCells(i, mInAppDetails[i], CurrencyType.eStars, m_iapStarSprites[5 - Mathf.Clamp(i, 0, 5)], IAPCellType.eNormal, null);
            }
            else
            {
                starCell.InitializeIAPCells(i, mInAppDetails[i], CurrencyType.eStars, m_iapStarSprites[Mathf.Clamp(i, 0, 5)], IAPCellType.eNormal, null);
            }

        }

        #endregion
        #region PRINT_ROBINHOOD_OFFER

        // Runs only when the offers were not already placed first, so each offer is added once.
        if (!RYConfigManager.SharedInstance().IsRobinhoodOfferAppendFirstIAPScreen())
        {
            limit = offerList.Count;
            for (i = 0; i < limit; i++)
            {
                if (offerList[i].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters && offerList[i].mOfferType != RYSpecialOfferManagerBundle.OfferType.eGoldBars)
                {
                    if (!((m_hideChefOfferScreen && offerList[i].mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)))
                    {
                        RYUIScreenIAPCells robinhoodCell = Instantiate(m_starIAPPrefab);
                        robinhoodCell.transform.position = m_scrolablePanel.position;
                        robinhoodCell.transform.SetParent(m_scrolablePanel);
                        robinhoodCell.transform.localScale = Vector3.one;
                        m_iapRobinhoodCellList.Add(robinhoodCell);
                        robinhoodSelectedOffers.Add(offerList[i]);
                        robinhoodCell.InitializeRobinhoodCells(offerList[i]);
                    }
                }

            }
        }
        #endregion
        #region PRINT_COMBO_OFFER
        if (!RYConfigManager.SharedInstance().ISBundleOfferAppendFirstIAPScreen())
        {
            limit = mInAppComboDetails.Count;
            for (i = 0; i < limit; i++)
            {
                RYUIScreenIAPCells comboCell = Instantiate(m_starIAPPrefab);
                comboCell.transform.position = m_scrolablePanel.position;
                comboCell.transform.SetParent(m_scrolablePanel);
                comboCell.transform.localScale = Vector3.one;
                m_iapComboCellList.Add(comboCell);
                mComboPackBoosters = RYInAppDetailManager.SharedInstance().GetBoostersFromComboPack(CurrencyType.eStars, mInAppComboDetails[i]);
                comboCell.InitializeIAPCells(i, mInAppComboDetails[i], CurrencyType.eStars, m_iapComboStarsSprites[Mathf.Clamp(i, 0, 0)], IAPCellType.eCombo, mComboPackBoosters);

            }
        }
        #endregion


        // Moves the panel down by 100 units after all the cells are built.
        m_scrolablePanel.localPosition = new Vector3(0, -100f, 0);

    }
    public void OnClickScrolRect()
    {
        m_iapScrollRect.elasticity = 0.1f;
    }
   
    #region RYUSERINTERFACE_METHODS
    /// <summary>
    /// Removing the handler before adding it keeps a single subscription when the screen is enabled
    /// more than once.
    /// </summary>
    void OnEnable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimplerDIalogurClose;
    }
    void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
    }
    #endregion

    #region PUBLIC_API

    /// <summary>
    /// Updates the star currency on UI
    /// </summary>
    public void UpdateStarCurrency()
    {
        // Writes the balance with the "n0" format, which adds group separators for the current
        // culture, for example 12345 becomes "12,345". It also stores the balance as the starting
        // point for the next count-up.
        long starCoins = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        if (m_starCount != null)
        {
            m_starCount.text = starCoins.ToString("n0");
            Debug.Log("dev--商品星星的数量是：" + starCoins.ToString("n0"));
        }
        m_totalStarsCount = Convert.ToInt32(starCoins);
    }

    #endregion

    #region PRIVATE_API
    /// <summary>
    /// Initialize the UI components
    /// </summary>

    void InitializeScreen()
    {

        // Called from OnDialogueEntryAnimationStarted before the base call, so the sprites, texts
        // and balance are set each time the screen is shown. It hides the loading overlay and sets
        // the static _Instance.
        Debug.Log("dev--商店星星界面--InitializeScreen");
        
        MyAdvertisementManager.OnShowBannerAds(false);
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite();
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite();
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("shop");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("shop");
        EnableBobLoadingAnimation(false);

        UpdateStarCurrency();
        _Instance = this;
        #region LocalizationFontMat
        // Writes the names of every descendant and every TextMeshPro text under this screen to the
        // debug log.
        OnShowChild(transform);

        OnShowText(transform);
        #endregion
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnBackButtonClick()
    {
        // While the IAP manager reports it is busy, back presses are ignored and the screen stays
        // open.
        if (RYInAppManager.SharedInstance().isIAPManagerBusy())
        {
            return;
        }

        Debug.Log("dev--商店星星界面--OnBackButtonClick返回");
        MyAdvertisementManager.OnHideBannerAds();
        // The close callback carries this screen's own state and a neutral alert status, and it is
        // set before the base class closes the screen.
        UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(
            UI_STATE,
            AlertStatus.eNuetral
            );
        SetPopUpCloseCallbackData(data);
        base.OnBackButtonClick();
    }

    /// <summary>
    /// Dialogue closed callback
    /// </summary>
    public void OnSimplerDIalogurClose(int alertType)
    {

        // Only the IAP success dialogue triggers a reaction. The icon punch adds 0.3 to its scale
        // over 1 second, with 10 vibrations and elasticity 1.
        if (alertType == (int)SimpleAlertTypes.eCommonIAPSuccessDialogue)
        {

            if (m_purchaseEffect != null)
            {
                m_purchaseEffect.Play();
            }
            if (m_currencyIcon != null)
            {
                m_currencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f);
            }
            // Counts from the old stored balance to the new one over 1 second. For example, going
            // from 1,000 to 1,500 shows values such as "1250" without separators. When the tween
            // completes, UpdateStarCurrency rewrites the text as "1,500" and stores the new
            // balance.
            DOVirtual.Float(m_totalStarsCount, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars), 1f, TweenStarText).OnComplete(UpdateStarCurrency);
        }
    }

    /// <summary>
    /// Update star data in tweening
    /// </summary>
    /// <param name="val">Value.</param>
    private void TweenStarText(float val)
    {
        // Casting to int drops the fraction, so the text shows whole numbers only.
        int tempVal = (int)val;
        m_starCount.text = tempVal.ToString();
    }



    /// <summary>
    /// Shows or hides the loading tint and the spine together. Only when showing does it set up the
    /// spine and start its animation.
    /// </summary>
    public void EnableBobLoadingAnimation(bool val)
    {
        m_LoadingTintObj.SetActive(val);
        m_specialOfferBOBSpine.gameObject.SetActive(val);
        if (val)
        {
            SetUpSpecialOfferSpine();
        }
        
    }

    private void SetUpSpecialOfferSpine()
    {
        m_specialOfferBOBSpine.AssignSpecialOfferUIProperties();
        m_specialOfferBOBSpine.PlayAnimation("offer_01", "star");
    }

    /// <summary>
    /// Returns null until UpdateDetails has run, and "unknown_location" when no usable source was
    /// given.
    /// </summary>
    public string GetLocationForAnalytics()
    {
        return m_analyticsLocation;
    }

    #endregion

    #region BASE_CLASS_METHODS
    public override void UpdateDetails(object data)
    {
        base.UpdateDetails(data);

        // This default stays in place when data is null or is not a
        // UserInterfaceCommunicationData.
        m_analyticsLocation = "unknown_location";

        // On special event screens a null data value returns early with the default location.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN == true)
        {
            if (data == null)
            {
                return;
            }
            else
            {
                try
                {
                    UserInterfaceCommunicationData userData = data as UserInterfaceCommunicationData;
                    // For example, a source state of ChefDescriptionScreen first gives
                    // "special_event_ChefDescriptionScreen". If mOtherData is set, that is
                    // replaced on the next line.
                    m_analyticsLocation = string.Format("special_event_{0}", userData.mSourceState.ToString());
                    if (userData.mSourceState == UserInterfaceStates.ChefDescriptionScreen && userData.mOtherData != null)
                    {
                        m_analyticsLocation = "chef_evolve_chenge_ingame";
                    }
                }
                catch { }
            }
        }
        else
        {
            if (data != null)
            {
                try
                {
                    UserInterfaceCommunicationData userData = data as UserInterfaceCommunicationData;
                    m_analyticsLocation = userData.mSourceState.ToString();
                    if (userData.mSourceState == UserInterfaceStates.ChefDescriptionScreen && userData.mOtherData != null)
                    {
                        m_analyticsLocation = "chef_evolve_chenge_ingame";
                    }
                }
                catch { }
            }
        }


    }
    #endregion

    #region DIAGNOSTIC_METHODS
    /// <summary>
    /// Points to the screen that ran InitializeScreen most recently.
    /// </summary>
    public static RYUIScreenShopStars _Instance;

    /// <summary>
    /// Walks the hierarchy depth first and logs each parent and child name pair.
    /// </summary>
    void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    void OnShowText(Transform parent)
    {
        // GetComponentsInChildren also includes components on the parent itself, and by default
        // only those on active objects.
        TextMeshProUGUI[] txts = parent.transform.GetComponentsInChildren<TextMeshProUGUI>();
        for (int i = 0; i < txts.Length; i++)
        {
            Debug.Log("字体父对象的名字是：" + txts[i].transform.parent.name + "字体的名字是：" + txts[i].transform.name + "字体是" + txts[i].text);
        }
    }

    void OnShowImg(Transform parent)
    {
        // Images that have no sprite are skipped when logging.
        Image[] imgs = parent.transform.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgs.Length; i++)
        {
            if (imgs[i].sprite != null)
            {
                Debug.Log("图片父对象的名字是：" + imgs[i].transform.parent.name + "图片的名字是：" + imgs[i].transform.name + "图片是" + imgs[i].sprite.name);
            }

        }
    }
    #endregion
}
