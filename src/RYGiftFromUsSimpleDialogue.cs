/*
 * Shows a free-credit reward dialog and grants its rewards. UpdateDialogue fills the title,
 * description and up to three reward icons from a FreeCredit record. OnClickContinue then grants
 * the rewards and closes the dialog through the shared simple dialogue. Deep-link offers are first
 * redeemed on the server, and their rewards are granted only if that call succeeds. The component
 * also listens for the shared dialogue's close event and closes itself when a slide-in panel
 * closes.
 */
using Almevia;
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYGiftFromUsSimpleDialogue : MonoBehaviour
{
    /// <summary>
    /// One display slot: the reward icon and the text that shows its amount.
    /// </summary>
    [Serializable]
    private class FreeCreditRewardUI
    {
        public Image itemImage;
        public TextMeshProUGUI m_count;
    }
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    [SerializeField]
    private TextMeshProUGUI m_youHaveWonText;
    [SerializeField]
    private TextMeshProUGUI m_rewardClaimButtonText;
    /// <summary>
    /// Slots are filled in order from index 0. UpdateDialogue hides all of them first, so slots
    /// left from an earlier offer do not stay visible.
    /// </summary>
    [SerializeField]
    private FreeCreditRewardUI[] m_rewardDisplayUICell = new FreeCreditRewardUI[7];
    /// <summary>
    /// Indexed by GetItemSpriteForType, which uses indices 0 through 7.
    /// </summary>
    [SerializeField]
    private Sprite[] m_rewardSprites = new Sprite[8];
    [SerializeField]
    private GameObject m_loadingImage;
    FreeCredit m_freeCreditData;
    /// <summary>
    /// Blocks a second Continue tap while a claim is in progress. UpdateDialogue sets it back to
    /// true for each new offer.
    /// </summary>
    private bool m_canTakeContinueTap = true;

    void OnEnable()
    {
        // Removing the handler before adding it keeps it from being registered twice when the
        // object is enabled again.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;
    }

    void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
    }

    /// <summary>
    /// With null data only the tap flag and the spinner are reset, and the slots keep whatever they
    /// showed before.
    /// </summary>
    public void UpdateDialogue(FreeCredit inData)
    {
        m_canTakeContinueTap = true;
        EnableLoading(false);
        m_freeCreditData = inData;
        if(m_freeCreditData != null)
        {
            for(int i = 0; i < m_rewardDisplayUICell.Length; i++)
            {
                m_rewardDisplayUICell[i].itemImage.gameObject.SetActive(false);
            }

            RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            m_youHaveWonText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerDesc);
            m_rewardClaimButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("freeCredit_claim_rewards");

            Dictionary<AppleWatchRewardType, int> rewardDict = m_freeCreditData.m_rewardedItems;
            int rpCount = rewardDict.Count;
            // At most three rewards are laid out. For example, with 5 rewards rpCount becomes 3
            // and only the first three entries in the dictionary's enumeration order are shown.
            rpCount = rpCount <= 3 ? rpCount : 3;
            Vector3[] imagePositions = GetItemPositionsForCount(rpCount);

            int counter = 0;
            foreach(KeyValuePair<AppleWatchRewardType, int> item in rewardDict)
            {
                // Entries past the number of positions are skipped, but counter still advances.
                if(imagePositions.Length > counter)
                {
                    m_rewardDisplayUICell[counter].itemImage.sprite = GetItemSpriteForType(item.Key);
                    m_rewardDisplayUICell[counter].m_count.text = item.Value.ToString();
                    m_rewardDisplayUICell[counter].itemImage.gameObject.SetActive(true);
                    m_rewardDisplayUICell[counter].itemImage.transform.localPosition = imagePositions[counter]; 
                }
                counter++;
            }
        }
    }

    /// <summary>
    /// Returns fixed local positions: one to three items form a single row at y -91, and four to
    /// six form two rows at y 90 and -90. For 2 items you get (-100,-91) and (100,-91). Any other
    /// count returns an array of zero vectors of that length, and a count of 0 gives an empty
    /// array.
    /// </summary>
    private Vector3[] GetItemPositionsForCount(int itemCount)
    {
        Vector3[] positions = new Vector3[itemCount];
        switch(itemCount)
        {
            case 1:
                positions[0] = new Vector3(0, -91f, 0);
                break;
            case 2:
                positions[0] = new Vector3(-100, -91f, 0);
                positions[1] = new Vector3(100, -91f, 0);
                break;
            case 3:
                positions[0] = new Vector3(-200f, -91f, 0);
                positions[1] = new Vector3(0, -91f, 0);
                positions[2] = new Vector3(200f, -91f, 0);
                break;
            case 4:
                positions[0] = new Vector3(-100, 90f, 0);
                positions[1] = new Vector3(100, 90f, 0);
                positions[2] = new Vector3(-100, -90f, 0);
                positions[3] = new Vector3(100, -90f, 0);
                break;
            case 5:
                positions[0] = new Vector3(-200f, 90f, 0);
                positions[1] = new Vector3(0, 90f, 0);
                positions[2] = new Vector3(200f, 90f, 0);
                positions[3] = new Vector3(-100, -90f, 0);
                positions[4] = new Vector3(100, -90f, 0);
                break;
            case 6:
                positions[0] = new Vector3(-200f, 90f, 0);
                positions[1] = new Vector3(0, 90f, 0);
                positions[2] = new Vector3(200f, 90f, 0);
                positions[3] = new Vector3(-200f, -90f, 0);
                positions[4] = new Vector3(0, -90f, 0);
                positions[5] = new Vector3(200f, -90f, 0);
                break;
        }
        return positions;
    }

    /// <summary>
    /// ePicker and ePickerLast share sprite 0. Any reward type not listed returns null.
    /// </summary>
    private Sprite GetItemSpriteForType(AppleWatchRewardType rewardType)
    {
        Sprite returnSprite = null;
        switch (rewardType)
        {
            case AppleWatchRewardType.ePicker:
            case AppleWatchRewardType.ePickerLast:
                returnSprite = m_rewardSprites[0];
                break;
            case AppleWatchRewardType.eColorBomb:
                returnSprite = m_rewardSprites[1];
                break;
            case AppleWatchRewardType.eSwaper:
                returnSprite = m_rewardSprites[2];
                break;
            case AppleWatchRewardType.eHeart:
                returnSprite = m_rewardSprites[3];
                break;
            case AppleWatchRewardType.eUnlimitedHeart:
                returnSprite = m_rewardSprites[4];
                break;
            case AppleWatchRewardType.eGold:
                returnSprite = m_rewardSprites[5];
                break;
            case AppleWatchRewardType.eStars:
                returnSprite = m_rewardSprites[6];
                break;
            case AppleWatchRewardType.eMagicWand:
                returnSprite = m_rewardSprites[7];
                break;
        }
        return returnSprite;
    }

    /// <summary>
    /// The flag is cleared before branching so later taps do nothing. Deep-link offers show the
    /// spinner and call the server, and the callback closes the dialog on every outcome but grants
    /// rewards only on Success. Other offer types grant the rewards first and then close.
    /// </summary>
    public void OnClickContinue()
    {
        if(m_freeCreditData != null && m_canTakeContinueTap)
        {
            m_canTakeContinueTap = false;
            if (m_freeCreditData.m_creditType == FreeCreditType.eDeepLinkOffer)
            {
                EnableLoading(true);
                RYServerInterface.SharedInstance ().RedeemDeepLinkOffer (m_freeCreditData.m_offerID, (resp) => {

                    EnableLoading(false);
                    CloseFreeCreditDialogue();
                    if (resp.m_status == eResponseStatus.Success)
                    {
                        CreditFreeItems();
                    }
                });
            }
            else
            {
                CreditFreeItems();
                CloseFreeCreditDialogue();
            }
        }
    }

    /// <summary>
    /// DOKill runs on both paths, so turning loading off also stops the rotation. The claim
    /// button's text is hidden while the spinner is shown.
    /// </summary>
    private void EnableLoading(bool isEnable)
    {
        m_loadingImage.SetActive(isEnable);
        m_loadingImage.transform.DOKill();
        if(isEnable)
        {
            m_loadingImage.transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
        m_rewardClaimButtonText.gameObject.SetActive(!isEnable);
    }

    /// <summary>
    /// Passes localization keys and an animation name to the shared simple dialogue. It uses the
    /// slide-in panel type, which is the type OnSimpleDialogueClosed responds to.
    /// </summary>
    private void displayPurchaseFailedDialogue()
    {
        Dictionary<string, object> dialogData = new Dictionary<string, object>();
        dialogData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dialogData["title"] = "free_credit_failed";
        dialogData["desc"] = "free_credit_failed_desc";
        dialogData["bob_animation_name"] = "sad";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogData);
    }

    private void displayPurchaseSuccessDialogue()
    {
        Dictionary<string, object> dialogData = new Dictionary<string, object>();
        dialogData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dialogData["title"] = "free_credit_success";
        dialogData["desc"] = "free_credit_success_desc";
        dialogData["bob_animation_name"] = "encouraging";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogData);
    }

    /// <summary>
    /// The event carries the alert type as an int. Only closing an eCommonSlideInPanel closes this
    /// dialog, and every other type is ignored.
    /// </summary>
    private void OnSimpleDialogueClosed(int alertType)
    {

        SimpleAlertTypes panelType = (SimpleAlertTypes)alertType;
        if (panelType != SimpleAlertTypes.eCommonSlideInPanel)
        {
            return;
        }
        CloseFreeCreditDialogue();
    }

    private void CloseFreeCreditDialogue()
    {
        //Cancel deeplinking
        PlayerPrefs.SetInt("deepLink_id", -1);

        // Closing happens through the shared simple dialogue rather than by disabling this
        // component, and false is passed to its close handler.
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.OnCloseButtonClick(false);
    }

    /// <summary>
    /// Adds each reward to the player's current amount with a get followed by a set. The creditInfo
    /// string, for example "free_credit_eDeepLinkOffer", tags the analytics events. Booster rewards
    /// are also collected into one dictionary for a single analytics call.
    /// </summary>
    private void CreditFreeItems()
    {
        Dictionary<AppleWatchRewardType, int> rewardsDict = m_freeCreditData.m_rewardedItems;
        Dictionary<VirtualPurchaseItems, int> boosters = new Dictionary<VirtualPurchaseItems, int>();
        string creditInfo = "free_credit_" + m_freeCreditData.m_creditType.ToString();
        foreach (KeyValuePair<AppleWatchRewardType, int> item in rewardsDict)
        {
            switch (item.Key)
            {
                case AppleWatchRewardType.eColorBomb:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + item.Value, true);
                    boosters.Add(VirtualPurchaseItems.eColorBomb, item.Value);
                    break;
                case AppleWatchRewardType.ePicker:
                case AppleWatchRewardType.ePickerLast:
                    // Both picker reward types are granted as the eSmasher booster.
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + item.Value, true);
                    boosters.Add(VirtualPurchaseItems.eSmasher, item.Value);
                    break;
                case AppleWatchRewardType.eSwaper:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + item.Value, true);
                    boosters.Add(VirtualPurchaseItems.eSwapper, item.Value);
                    break;
                case AppleWatchRewardType.eHeart:
                    // Hearts are granted through the energy controller, tagged as a
                    // customer-support gift.
                    RYEnergyController.SharedInstance().CreditEnergy(item.Value, NewInboxItemSourceEnum.eCustomerSupportGift);
                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(item.Value, creditInfo);
                    break;
                case AppleWatchRewardType.eUnlimitedHeart:
                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(item.Value, false, UnlockType.eItem);
                    break;
                case AppleWatchRewardType.eGold:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + item.Value, true);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(item.Value, creditInfo);
                    break;
                case AppleWatchRewardType.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + item.Value, true);
                    // The level label is one above the number of level-progress entries, padded to
                    // three digits. For example, 41 entries gives "Level_042".
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(item.Value, creditInfo, "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
                    break;
                case AppleWatchRewardType.eMagicWand:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand,RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand) + item.Value, true);
                    boosters.Add(VirtualPurchaseItems.eMagicWand, item.Value);
                    break;
            }
        }

        // The booster analytics event is sent only if at least one booster reward was granted.
        if (boosters.Count>0)
        {
            RYAnalyticsEventManager.SharedInstance().BoosterSources(creditInfo, boosters);
        }
    }
}
