/*
 * Shows one free reward offer and credits it when the player claims. If the level map passes a
 * reward dictionary to UpdateDetails, that becomes a promotional in-app offer. Otherwise
 * OnDialogueEntryAnimationStarted takes the first non-null offer held by
 * RYRemyExtraDataHolderManager, checking local notification, then support, then Robin Hood.
 * Claiming, by button or back, branches on the credit type: customer-support offers are redeemed
 * on the server first, and the others are credited at once. CloseFreeCreditDialogue then clears
 * the offer's source, lets the level map run its next pre-pointer step and closes the popup.
 */
using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;


public class RYUIScreenGiftFromUsRewardCredit : RYUserInterface
{

    [SerializeField] private TextMeshProUGUI m_titleText, // gift from us text
                                             m_titleText1, // Title texts for different languages
                                             m_youHaveWonText, // you have won text..
                                             m_rewardClaimButtonText;// claim button text.

    [SerializeField] private GameObject m_loadingImage;

    /// <summary>
    /// The offer being shown and claimed; every claim and close path reads it, so it must be set
    /// before the player can tap.
    /// </summary>
    FreeCredit m_freeCreditData;
    /// <summary>
    /// True only when the most recent UpdateDetails supplied a promotional reward dictionary; it
    /// stops the entry animation from replacing that offer with a stored one.
    /// </summary>
    bool m_isCustomizedFreeCredit = false;

    // Image Icon for all rewards.
    [SerializeField] private UnityEngine.Sprite[] m_rewardSprites = new UnityEngine.Sprite[8]; // smasher, clor bomb, swap, life, infoin life, gold, reward, wand

    /// <summary>
    /// Display cells, indexed in the same order as the positions from GetItemPositionsForCount; the
    /// entry animation fills at most the first three.
    /// </summary>
    [SerializeField] private FreeCreditRewardUI[] m_rewardDisplayUICell = new FreeCreditRewardUI[7]; // maximum icon count.

    /// <summary>
    /// Cleared on the first accepted claim and set again on each entry animation, so one showing
    /// grants its rewards once even if the button and back are both pressed.
    /// </summary>
    bool m_canTakeContinueTap = true;

    /// <summary>
    /// Subscribes while enabled, removing first so that re-enabling never registers the handler
    /// twice.
    /// </summary>
    private void OnEnable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
    }

    /// <summary>
    /// The success and failure dialogues of the server redeem both use eCommonSlideInPanel, so
    /// dismissing either one closes this popup through CloseFreeCreditDialogue.
    /// </summary>
    private void OnSimpleDialogueClosed(int alertType)
    {
        if ((SimpleAlertTypes)alertType == SimpleAlertTypes.eCommonSlideInPanel)//success alert dialogue closed
        {
            CloseFreeCreditDialogue();
        }
    }

    /// <summary>
    /// Non-null data is expected to be a UserInterfaceCommunicationData. A reward dictionary is
    /// taken only when the data comes from the level map with other data attached; it then builds a
    /// promotional offer that the entry animation keeps.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        m_isCustomizedFreeCredit = false;
        if (data != null)
        {
            UserInterfaceCommunicationData popUpData = data as UserInterfaceCommunicationData;
            if ( popUpData.mSourceState == UserInterfaceStates.LevelMap && popUpData.mOtherData != null)
            {
                var rewardDict = popUpData.mOtherData as Dictionary<AppleWatchRewardType, int>;
                m_freeCreditData = new FreeCredit(-1, "promo_inap_title", "promo_inap_desc", FreeCreditType.ePromotionalInApp, rewardDict); // this offer id is not important here for promotional offer
                m_isCustomizedFreeCredit = true;
            }
        }

        base.UpdateDetails(data);
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        m_canTakeContinueTap = true;
        // Starts each showing with the claim button text visible and the spinner stopped.
        EnableLoading(false);

        if (!m_isCustomizedFreeCredit)
        {
            // Checks sources in order: local notification, then customer support, then Robin Hood,
            // and shows the first non-null one. Only a Robin Hood offer is reported as seen, and
            // only when it is the one picked.
            m_freeCreditData = RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF;

            if (m_freeCreditData == null)
            {
                m_freeCreditData = RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT;

                if (m_freeCreditData == null)
                {
                    m_freeCreditData = RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_ROBINHOOD;
                    if (m_freeCreditData != null)
                    {
                        RYRobinHoodEventManager.SharedInstance().OfferSeen(m_freeCreditData.m_offerID);
                    }

                }
            }
        }

        if(m_freeCreditData!=null) // all values will be initialized here.
        {
            //Hide initially.
            for (int i = 0; i < m_rewardDisplayUICell.Length; i++)
            {
                // All cells are hidden first so icons from a previous offer do not remain when
                // this one has fewer rewards.
                m_rewardDisplayUICell[i].itemImage.gameObject.SetActive(false);
            }

            //Locatizing 
            RYLocalizationManager.SharedInstance().SetTextMat(this.m_titleText, Almevia.FontMatType.eTitleMat);
            // The offer's title and description are localization keys looked up here; the claim
            // button text is fixed.
            this.m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            //Title text1
            this.m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            this.m_youHaveWonText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerDesc);
            this.m_rewardClaimButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("freeCredit_claim_rewards");


            var rewardDict = m_freeCreditData.m_rewardedItems;
            //Display number of count icon as per relative positions.
            int rewardCount = rewardDict.Count;
            // Capped at 3, so only the single-row layouts are used. Example: 5 rewards give
            // positions x = -200, 0 and 200 at y = 0; the loop still counts entries 4 and 5, but
            // the length check skips them. With no rewards the array is empty and nothing is
            // shown.
            rewardCount = rewardCount <= 3 ? rewardCount : 3;
            var positionArr = GetItemPositionsForCount(rewardCount);

            int count = 0;
            // Entries are placed in the dictionary's enumeration order; each cell gets its sprite,
            // count text and position.
            foreach (var item in rewardDict)
            {
                if (positionArr.Length > count)
                {
                    m_rewardDisplayUICell[count].itemImage.sprite = GetItemSpriteForType(item.Key);
                    m_rewardDisplayUICell[count].m_count.text = item.Value.ToString();

                    m_rewardDisplayUICell[count].itemImage.gameObject.SetActive(true);
                    m_rewardDisplayUICell[count].itemImage.transform.localPosition = positionArr[count];
                }
                count++;
            }
        }

        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Returns local positions for itemCount icons: one row spaced 200 apart for 1 to 3, or two
    /// rows at y = 90 and -90 for 4 to 6. Any other count yields that many zero vectors, so 0 gives
    /// an empty array.
    /// </summary>
    Vector3[] GetItemPositionsForCount(int itemCount)
    {
        Vector3[] arr = new Vector3[itemCount];
        switch (itemCount)
        {
            case 1:
                arr[0] = new Vector3(0f, 0f, 0f);
                break;
            case 2:
                arr[0] = new Vector3(-100f, 0f, 0f);
                arr[1] = new Vector3(100f, 0f, 0f);
                break;
            case 3:
                arr[0] = new Vector3(-200, 0f, 0f);
                arr[1] = new Vector3(0f, 0f, 0f);
                arr[2] = new Vector3(200f, 0f, 0f);
                break;
            case 4:
                arr[0] = new Vector3(-100f, 90f, 0f);
                arr[1] = new Vector3(100f, 90f, 0f);
                arr[2] = new Vector3(-100f, -90f, 0f);
                arr[3] = new Vector3(100f, -90f, 0f);
                break;
            case 5:
                arr[0] = new Vector3(-200, 90f, 0f);
                arr[1] = new Vector3(0f, 90f, 0f);
                arr[2] = new Vector3(200f, 90f, 0f);
                arr[3] = new Vector3(-100f, -90f, 0f);
                arr[4] = new Vector3(100f, -90f, 0f);
                break;
            case 6:
                arr[0] = new Vector3(-200, 90f, 0f);
                arr[1] = new Vector3(0f, 90f, 0f);
                arr[2] = new Vector3(200f, 90f, 0f);
                arr[3] = new Vector3(-200, -90f, 0f);
                arr[4] = new Vector3(0f, -90f, 0f);
                arr[5] = new Vector3(200f, -90f, 0f);
                break;
        }

        return arr;
    }

    /// <summary>
    /// Maps a reward type to its slot in m_rewardSprites. ePicker and ePickerLast share slot 0, and
    /// a type not listed returns null.
    /// </summary>
    Sprite GetItemSpriteForType(AppleWatchRewardType rewardType)
    {
        UnityEngine.Sprite sprite = null;

        switch (rewardType)
        {
            case AppleWatchRewardType.ePicker:
            case AppleWatchRewardType.ePickerLast:  sprite = m_rewardSprites[0]; break;
            case AppleWatchRewardType.eColorBomb:   sprite = m_rewardSprites[1]; break;
            case AppleWatchRewardType.eSwaper:      sprite = m_rewardSprites[2]; break;
            case AppleWatchRewardType.eHeart:       sprite = m_rewardSprites[3]; break;
            case AppleWatchRewardType.eUnlimitedHeart: sprite = m_rewardSprites[4]; break;
            case AppleWatchRewardType.eGold: sprite = m_rewardSprites[5]; break;
            case AppleWatchRewardType.eStars: sprite = m_rewardSprites[6]; break;
            case AppleWatchRewardType.eMagicWand: sprite = m_rewardSprites[7]; break;
        }

        return sprite;
    }

    /// <summary>
    /// Back does not dismiss the offer; it claims it, exactly like the claim button.
    /// </summary>
    public override void OnBackButtonClick()
    { 
        OnClickContinue();
    }

    //If claim reward is clcked now we are claiming rewards.
    public void OnClickContinue()
    {
        // Requires an offer and an unused tap. The flag is cleared before any branch, so a second
        // tap during the server call is ignored.
        if (m_freeCreditData != null&& m_canTakeContinueTap)
        {
            m_canTakeContinueTap = false;

            if (m_freeCreditData.m_creditType == FreeCreditType.eCustomerSupport)
            {
                //send to server now immediately.
                EnableLoading(true);
                // Customer-support rewards are granted only after the server confirms the redeem.
                // The tap flag stays cleared on failure, so the claim cannot be repeated until the
                // screen is shown again. Closing either result dialogue closes the popup.
                RYServerInterface.SharedInstance().RedeemFreeOffer(m_freeCreditData.m_offerID, (response) =>
                {
                    EnableLoading(false);
                    if (response.m_status == eResponseStatus.Success)
                    {
                        CreditFreeItems();
                        displayPurchaseSuccessDialogue();
                    }
                    else
                    {
                        displayPurchaseFailedDialogue();

                    }
                });
            }
            else if (m_freeCreditData.m_creditType == FreeCreditType.eRobinHoodFreeCredit)
            {
                // Reports the purchase and removes the Robin Hood free-credit config entry, then
                // credits and closes without a confirmation dialogue.
                RYRobinHoodEventManager.SharedInstance().OfferPurchased(m_freeCreditData.m_offerID);
                RYRobinHoodConfigManager.SharedInstance().removeDataOfType(RobinHoodConfigType.eFreeCredit);
                CreditFreeItems();
                CloseFreeCreditDialogue();
            }
            else
            {
                CreditFreeItems();
                CloseFreeCreditDialogue(); // else condition is for local notif and promotional offers.
            }
        }

    }

    /// <summary>
    /// Unlike the login screen's version, this stores no loading state; the claim guard is
    /// m_canTakeContinueTap. DOKill before the new tween stops rotations from stacking.
    /// </summary>
    private void EnableLoading(bool isEnable)
    {
        m_loadingImage.SetActive(isEnable);
        m_loadingImage.transform.DOKill();
        if (isEnable)
        {
            m_loadingImage.transform.DORotate(new Vector3(0f, 0f, -360f), 1f).SetRelative().SetLoops(-1);
        }

        m_rewardClaimButtonText.gameObject.SetActive(!isEnable);
    }
    void displayPurchaseFailedDialogue()
    {
        var dict = new System.Collections.Generic.Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dict["title"] = "free_credit_failed";
        dict["desc"] = "free_credit_failed_desc";
        dict["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }

    void displayPurchaseSuccessDialogue()
    {
        // finds all message and set dynamic message.
        var dict = new System.Collections.Generic.Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dict["title"] = "free_credit_success";
        dict["desc"] = "free_credit_success_desc";
        dict["bob_animation_name"] = "encouraging";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }

    /// <summary>
    /// Clears the stored source for the offer's type, so the next showing falls through to the next
    /// source in the entry animation's order. A promotional offer instead removes its in-app id
    /// from the user config.
    /// </summary>
    private void CloseFreeCreditDialogue()
    {
        switch (m_freeCreditData.m_creditType)
        {
            case FreeCreditType.eCustomerSupport: RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT = null; break;
            case FreeCreditType.eLocalNotification: RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF = null; break;
            case FreeCreditType.eRobinHoodFreeCredit: RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_ROBINHOOD = null; break;
            case FreeCreditType.ePromotionalInApp: RYUserConfigManager.SharedInstance().RemoveInAppIDOfPromotion(); break;
        }

        //check if shoud en any other pop up dialog.
        RYLevelMapScreen m = null;
        try
        {
            // Throws if the level map is absent; the empty catch leaves m null, and the level-map
            // steps are skipped.
            m = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch { }

        if (m != null)
        {
            
            if(m_freeCreditData.m_creditType == FreeCreditType.ePromotionalInApp)// there is more than one event view now. we need to point the correct next event.
            {
                // For a promotional offer, the level map is told which dialogue comes next before
                // it runs its pre-pointer checks.
                m.SetPrepointerNextDialogueToPromotionalIAP();
            }

            m.PrePointerChecks();
        }
        // The close callback carries no extra data; the base class then closes the popup.
        this.SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(this.UI_STATE, AlertStatus.eNuetral, null));
        base.OnBackButtonClick();
    }

    /// <summary>
    /// Adds each reward to the player's stock by reading the current value and writing back the
    /// sum. It logs the matching analytics under a screen name built from the credit type, such as
    /// free_credit_eLocalNotification.
    /// </summary>
    void CreditFreeItems()
    {
        Debug.Log("dev--UIScreenGiftFromUsRewardCreedit--CreditFreeItems");
        MyAdvertisementManager.OnShowNativeAds(10);


        var rewardDict = m_freeCreditData.m_rewardedItems;
        var booster_analytics_items = new Dictionary<VirtualPurchaseItems, int>();

        //So that we can find value later.
        string screenName = string.Format("free_credit_{0}", m_freeCreditData.m_creditType.ToString());

        //iterate through each data
        foreach (var item in rewardDict)
        {
            // ePicker and ePickerLast both credit the smasher booster. Booster rewards are only
            // collected here and reported together after the loop; lives, gold and stars are
            // reported per item, and unlimited lives not at all.
            switch (item.Key)
            {
                case AppleWatchRewardType.ePicker:
                case AppleWatchRewardType.ePickerLast:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + item.Value);
                    booster_analytics_items.Add(VirtualPurchaseItems.eSmasher, item.Value);
                    break;
                case AppleWatchRewardType.eColorBomb:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + item.Value);
                    booster_analytics_items.Add(VirtualPurchaseItems.eColorBomb, item.Value);
                    break;
                case AppleWatchRewardType.eSwaper:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + item.Value);
                    booster_analytics_items.Add(VirtualPurchaseItems.eSwapper, item.Value);
                    break;
                case AppleWatchRewardType.eHeart:
                    // Lives from every offer type are credited with the customer-support gift
                    // source.
                    RYEnergyController.SharedInstance().CreditEnergy(item.Value, NewInboxItemSourceEnum.eCustomerSupportGift);
                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(item.Value, screenName); //analytics
                    break;
                case AppleWatchRewardType.eUnlimitedHeart:
                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(item.Value); //no need for credit item analytics ;add is an events
                    break;
                case AppleWatchRewardType.eGold:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + item.Value);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(item.Value, screenName); //analytics screenname
                    break;
                case AppleWatchRewardType.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + item.Value);

                    // Names the level the player is on: completed levels plus one, padded to three
                    // digits, so 11 completed levels give Level_012.
                    string currentLevelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(item.Value, screenName, currentLevelName); //analytics
                    break;
                case AppleWatchRewardType.eMagicWand:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand) + item.Value);
                    booster_analytics_items.Add(VirtualPurchaseItems.eMagicWand, item.Value);
                    break;
            }
        }

        //booster sources common, for items under booster credit_link
        if (booster_analytics_items.Count > 0)
        {
            // Sent once, and only when at least one booster was credited.
            RYAnalyticsEventManager.SharedInstance().BoosterSources(screenName, booster_analytics_items);
        }
    }

    /// <summary>
    /// Serializable so each cell's image and count text can be assigned in the inspector.
    /// </summary>
    [Serializable]
    private class FreeCreditRewardUI
    {
        public Image itemImage;
        public TextMeshProUGUI m_count;
    }

}
