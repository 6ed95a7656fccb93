/*
 * Shows an in-game shop popup for one booster item and sells packs of it. UpdateDetails stores the
 * item id and calls InitializeScreen, which fills the title, description, owned count and one
 * button per server-provided pack, then plays a glow and animation chosen by item.
 * OnClickBoosterBuy re-reads the packs, deducts the price from the item's configured currency,
 * credits the boosters, and flies an icon to the header, where a tween counts up the total. While
 * the icon is flying, m_isBoosterAddAnimating blocks further purchases and the back button. If the
 * balance is too low, it hides the currency icon and opens a gold bar or star shop; OnPopUpClosed
 * shows the icon again.
 */
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYUIIScreenBoosterPurchase : RYUserInterface
{
    [SerializeField] TextMeshProUGUI m_titleText;
    [SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_goldBarCount;
    [SerializeField] TextMeshProUGUI m_boosterdescription;
    [SerializeField] Image m_boosterIconImage;
    /// <summary>
    /// Index 0 is the header icon, and index i + 1 belongs to pack button i, so this list needs one
    /// more entry than there are packs.
    /// </summary>
    [SerializeField] List<Image> m_boosterTypeImage;
    [SerializeField] List<TextMeshProUGUI> m_boosterCountText;
    [SerializeField] List<TextMeshProUGUI> m_boosterPriceText;
    /// <summary>
    /// Offer tags and their texts are parallel to the pack buttons, indexed by pack.
    /// </summary>
    [SerializeField] List<GameObject> m_offerTag;
    [SerializeField] List<TextMeshProUGUI> m_offerTagText;
    [SerializeField] TextMeshProUGUI m_goldCountDeductionText;
    [SerializeField] Image m_currencyDeductionIcon;
    [SerializeField] TextMeshProUGUI m_boosterCountTextTop;
    [SerializeField] GameObject m_currencyIcon;
    [SerializeField] GameObject m_currencyIconParent;
    [SerializeField] RYBoosterPurchaseAnimator m_animator;
    [SerializeField] Image m_bgGlow;
    [SerializeField] GameObject m_bgGlowSmall;
    [SerializeField] Animator m_colorBlasterAnimator;
    [SerializeField] Animator m_swaperAnimator;
    [SerializeField] RYSpineUISpatula m_spatulaSpine;
    [SerializeField] RYSpineUISpatula m_magicWandSpine;
    [SerializeField] RYSpineParticleSystem m_particleSystemSpine;
    [SerializeField] Image m_titlePanelImage;
    [SerializeField] Image m_BGPanelImage;
    [SerializeField] List<Image> m_boosterPurchaseBtnImage;

    /// <summary>
    /// Set by UpdateDetails before InitializeScreen and every purchase read it.
    /// </summary>
    VirtualPurchaseItems m_itemId;
    /// <summary>
    /// Localized "off" suffix, cached once per initialization and used by the offer tags.
    /// </summary>
    string m_offText;
    /// <summary>
    /// True from a successful purchase until the fly-in callback runs. InitializeScreen also clears
    /// it.
    /// </summary>
    bool m_isBoosterAddAnimating;

    void OnEnable()
    {
        // Removing before adding keeps a single subscription. The call below then shows the
        // current balance at once, so the label is correct before any event arrives.
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
    }

    void OnDisable()
    {
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
    }

    /// <summary>
    /// The unboxing cast throws if data is not a VirtualPurchaseItems value. The screen is filled
    /// before the base class handles the data.
    /// </summary>
    public override void UpdateDetails(System.Object data)
    {
        m_itemId = (VirtualPurchaseItems)data;
        InitializeScreen();
        base.UpdateDetails(data);
    }

    void InitializeScreen()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite();
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite();

        // Makes the deduction label and icon fully transparent, so they stay hidden until a
        // purchase animates them.
        ColorTweenComplete();
        m_isBoosterAddAnimating = false;
        Sprite itemSprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(m_itemId);
        Sprite bgAurSprite = RYCellDisplayManager.SharedInstance().GetIAPCellPanelSprite();
        m_boosterTypeImage[0].sprite = itemSprite;
        m_boosterIconImage.sprite = itemSprite;


        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eName).ToString());
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eName).ToString());
        m_offText = RYLocalizationManager.SharedInstance().getLocalizedString("off");
        m_boosterCountTextTop.text = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId).ToString();

        m_currencyIconParent.SetActive(true);
        m_boosterdescription.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eDescription).ToString());
        // Each entry is read as a list of price, count and percent off. For example, [50, 3, 20]
        // shows "3x", "50" and "20% " followed by the localized "off".
        List<object> boosterList = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(m_itemId) as List<object>;
        if (boosterList != null)
        {

            // Pack i writes into UI slot i (and slot i + 1 of m_boosterTypeImage), so the server
            // must not send more packs than the prefab has slots.
            for (int i = 0; i < boosterList.Count; i++)
            {
                List<object> boosterDetail = boosterList[i] as List<object>;
                m_boosterTypeImage[i + 1].sprite = itemSprite;
                m_boosterPurchaseBtnImage[i].sprite = bgAurSprite;
                m_boosterCountText[i].text = string.Format("{0}x", System.Convert.ToInt32(boosterDetail[1]));
                m_boosterPriceText[i].text = System.Convert.ToInt32(boosterDetail[0]).ToString();

                int off = System.Convert.ToInt32(boosterDetail[2]);
                // A zero discount hides the tag. Any other value, including a negative one, shows
                // it.
                if (off != 0)
                {
                    m_offerTag[i].SetActive(true);
                    m_offerTagText[i].text = string.Format("{0}% {1}", off, m_offText);
                }
                else
                {
                    m_offerTag[i].SetActive(false);
                }
            }
        }
        else
        {
            RYUtilities.LogError("data not provided from server for ingame booster");
        }

        // Every item uses this particle animation except the color bomb, which switches to
        // "star_01".
        string spineAnim = "star_02";
        m_bgGlow.gameObject.SetActive(true);
        m_bgGlowSmall.gameObject.SetActive(false);
        // Each case shows only its own animator or spine and hides the others. Any other item
        // keeps the previous glow colour and active states.
        switch (m_itemId)
        {
            case VirtualPurchaseItems.eColorBomb:
                {

                    m_bgGlow.color = new Color(0.89f, 0.41f, 0.92f, 1);
                    // The animator is switched off here, and EnableAnimator turns it back on one
                    // second later.
                    m_colorBlasterAnimator.enabled = false;
                    StartCoroutine(EnableAnimator(m_colorBlasterAnimator));
                    m_colorBlasterAnimator.gameObject.SetActive(true);
                    m_swaperAnimator.gameObject.SetActive(false);
                    m_spatulaSpine.gameObject.SetActive(false);
                    m_magicWandSpine.gameObject.SetActive(false);
                    spineAnim = "star_01";
                    break;
                }
            case VirtualPurchaseItems.eSwapper:
                {
                    m_bgGlow.color = new Color(0.84f, 0.47f, 0.94f, 1);
                    m_bgGlowSmall.gameObject.SetActive(true);

                    m_swaperAnimator.enabled = false;
                    StartCoroutine(EnableAnimator(m_swaperAnimator));
                    m_colorBlasterAnimator.gameObject.SetActive(false);
                    m_swaperAnimator.gameObject.SetActive(true);
                    m_spatulaSpine.gameObject.SetActive(false);
                    m_magicWandSpine.gameObject.SetActive(false);
                    break;
                }
            case VirtualPurchaseItems.eSmasher:
                {
                    m_bgGlow.color = new Color(0.84f, 0.47f, 0.94f, 1);
                    m_bgGlowSmall.gameObject.SetActive(true);
                    m_colorBlasterAnimator.gameObject.SetActive(false);
                    m_swaperAnimator.gameObject.SetActive(false);
                    m_magicWandSpine.gameObject.SetActive(false);
                    m_spatulaSpine.gameObject.SetActive(true);
                    m_spatulaSpine.AssignSpatualProperties();
                    m_spatulaSpine.PlaySpineAnimation();
                    break;
                }
            case VirtualPurchaseItems.eMagicWand:
                {
                    m_bgGlow.color = new Color(0.84f, 0.47f, 0.94f, 1);
                    m_bgGlowSmall.gameObject.SetActive(true);
                    m_colorBlasterAnimator.gameObject.SetActive(false);
                    m_swaperAnimator.gameObject.SetActive(false);
                    m_spatulaSpine.gameObject.SetActive(false);
                    m_magicWandSpine.gameObject.SetActive(true);
                    m_magicWandSpine.AssignSpatualProperties();
                    m_magicWandSpine.PlaySpineAnimation();
                    break;
                }
        }
        // Turning the object off and then on again restarts it before the chosen star animation
        // loops.
        m_particleSystemSpine.gameObject.SetActive(false);
        m_particleSystemSpine.gameObject.SetActive(true);
        m_particleSystemSpine.AssignParticleSystemProperties();
        m_particleSystemSpine.PlaySpineAnimation(spineAnim, true);
    }

    /// <summary>
    /// Runs as a coroutine on this component. WaitForSeconds uses scaled time, and the coroutine
    /// stops if this object is disabled before the second has passed.
    /// </summary>
    public System.Collections.IEnumerator EnableAnimator(Animator anim)
    {
        yield return new WaitForSeconds(1f);
        anim.enabled = true;
    }

    void UpdateGoldCurrency(long totalGoldbars)
    {
        if (m_goldBarCount != null)
        {
            // "n0" adds digit grouping and no decimals, so 12345 becomes "12,345" in an English
            // culture.
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        }
    }

    public override void OnBackButtonClick()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        // While the purchased booster is flying, the back tap still plays a sound but does not
        // close the screen.
        if (!m_isBoosterAddAnimating)
        {
            // Any exception raised while reaching the scene's grid manager is swallowed, so the
            // screen still closes after GRID_BUSY is cleared when possible.
            try
            {
                RYGridManager gridManagerRef = RYGameSceneManager.SharedInstance().mGridManager;
                if (gridManagerRef != null)
                {                    
                    gridManagerRef.GRID_BUSY = false;
                }                

            }
            catch { }
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// buttonValue is the zero-based pack index, the same index InitializeScreen used to fill the
    /// button.
    /// </summary>
    public void OnClickBoosterBuy(int buttonValue)
    {
        if (m_isBoosterAddAnimating)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        // The pack list is fetched again rather than cached, so the price and count come from the
        // current server data.
        List<object> boosterList = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(m_itemId) as List<object>;
        if (boosterList != null)
        {
            List<object> boosterDetail = boosterList[buttonValue] as List<object>;
            int count = System.Convert.ToInt32(boosterDetail[1]);
            int cost = System.Convert.ToInt32(boosterDetail[0]);


            bool hasRequiredBars = false;
            // The currency comes from the item's configuration, so the balance checked may be gold
            // bars or another type.
            CurrencyType currencyType = (CurrencyType)System.Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eCurrencyType));
            long currencyAmount = 0;
            currencyAmount = RYUserConfigManager.SharedInstance().GetUserBalance(currencyType);
            // With a balance of 120 and a cost of 50 this is true, and 70 is stored.
            hasRequiredBars = currencyAmount >= cost;
            int currBoosterVal = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId);

            if (hasRequiredBars)
            {
                currencyAmount -= cost;
                // The "-cost" text always starts at the gold bar label, whatever the currency
                // type.
                AnimateGoldDeduction(m_goldBarCount.transform.position, cost);

                // The balance and booster count are saved before any animation runs, so the fly-in
                // is only visual.
                RYUserConfigManager.SharedInstance().SetUserBalance(currencyType, currencyAmount, true);
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_itemId, currBoosterVal + count, true);
                
                Sprite boosterSprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(m_itemId);
                Vector3 startPos = m_boosterTypeImage[buttonValue + 1].transform.position;
                Vector3 endPos = m_boosterIconImage.gameObject.transform.position;
                // Set before the flight starts, so taps during it are ignored until the callback
                // clears the flag.
                m_isBoosterAddAnimating = true;

                m_animator.animateBooster(boosterSprite, startPos, endPos, () => {
                    m_isBoosterAddAnimating = false;
                    // AnimateBoosterAddition reads the stored count, which already includes this
                    // purchase.
                    AnimateBoosterAddition(count);
                });
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_buying_ingame_booster);

                RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(cost, "InGameBooster_Purchase_" + m_itemId);

                Dictionary<VirtualPurchaseItems, int> itemToAmount = new Dictionary<VirtualPurchaseItems, int>();
                itemToAmount.Add(m_itemId, count);
                RYAnalyticsEventManager.SharedInstance().BoosterSources("ingame_purchase", itemToAmount);

            }
            else
            {               
               
                // Stays hidden while the shop is open, until OnPopUpClosed shows it again.
                m_currencyIconParent.SetActive(false);
                RYUserInterface.UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.InGameBoosterShop, AlertStatus.eNuetral);
                // Any currency other than gold bars opens the star shop.
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface((currencyType == CurrencyType.eGoldBars) ? UserInterfaceStates.ShopGoldbarUIScreen : UserInterfaceStates.ShopStarUIScreen, data); 
            }
        }
        else
        {
            RYUtilities.LogError("data not provided from server for ingame booster");
        }
    }

    void AnimateGoldDeduction(Vector3 pos, int deductionVal)
    {
        // With a cost of 50 this shows "-50" at pos, then drifts 0.75 world units down over one
        // second.
        m_goldCountDeductionText.text = "-" + deductionVal.ToString();
        m_goldCountDeductionText.transform.position = pos;
        pos.y = pos.y - 0.75f;
        m_goldCountDeductionText.transform.DOMove(pos, 1f);
        m_currencyIcon.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1f, 10, 1f);
        // Alpha fades from 1 to 0.5 over one second, and ColorTweenComplete then hides both the
        // label and the icon.
        DOVirtual.Float(1f, 0.5f, 1f, ColorTweenUpdate).OnComplete(ColorTweenComplete);

    }

    void ColorTweenUpdate(float val)
    {
        // A fixed pinkish-red tint is used, and only the alpha follows the tween.
        m_goldCountDeductionText.color = new Color(1f, 0.5f, 0.5f, val);
        Color col = m_currencyDeductionIcon.color;
        col.a = val;
        m_currencyDeductionIcon.color = col;
    }

    void ColorTweenComplete()
    {
        m_goldCountDeductionText.color = new Color(1f, 0.5f, 0.5f, 0f);
        Color col = m_currencyDeductionIcon.color;
        col.a = 0f;
        m_currencyDeductionIcon.color = col;
    }

    void AnimateBoosterAddition(int addedCount)
    {
        int currentbooster = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId);
        m_boosterIconImage.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1f, 10, 1f);
        // If the stored count is 8 after adding 3, the label counts from 5 to 8 over 0.6 seconds.
        DOVirtual.Float(currentbooster - addedCount, currentbooster, 0.6f, BoosterTweenUpdate).OnComplete(BoosterTweenComplete);

    }

    void BoosterTweenUpdate(float val)
    {
        // The cast truncates, so 5.9 still shows 5.
        int temp = (int)val;
        m_boosterCountTextTop.text = temp.ToString();
    }

    void BoosterTweenComplete()
    {

        // The final value is read back from storage, so the label ends exactly on the saved count
        // even if the last tween update truncated below it.
        m_boosterCountTextTop.text = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId).ToString();
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        // Restores the icon hidden when a purchase failed for lack of currency.
        m_currencyIconParent.SetActive(true);
        base.OnPopUpClosed(inData);
    }
}
