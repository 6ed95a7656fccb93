/*
 * Drives one row of the new inbox. Initialise copies count, type, source and message id from a
 * NewInboxData and takes the profile and item sprites from the parent screen. The description
 * comes from the data itself for clan help, or from a localization key chosen by source. Claiming
 * goes through the parent's shared CAN_CLAIM flag: OnClickClaim clears it, shows a spinner and a
 * floating icon, credits energy, then reports to the parent. RefreshCell hides the spinner, hides
 * the row once nothing is left and sets CAN_CLAIM again.
 */
using DG.Tweening;
using Almevia;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class RYUIScreenNewInboxCellDetails : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI m_descriptionText;
    [SerializeField]
    private Image m_profilePic;
    [SerializeField]
    private Image m_itemSprite;
    [SerializeField]
    private TextMeshProUGUI m_countText;
    [SerializeField]
    private TextMeshProUGUI m_claimText;
    [SerializeField]
    private RYUIScreenNewInbox m_parentUI;
    [SerializeField]
    private Image m_claimButtonImage;
    [SerializeField]
    private Button m_claimButton;
    [SerializeField]
    private GameObject m_loadingObj;
    private NewInboxData mInboxData;
    private int m_itemCount;
    private string m_messageID = string.Empty;
    private NewInboxItemType m_currentItemType;
    private NewInboxItemSourceEnum m_currentItemSource;
    /// <summary>
    /// Optional callback from the caller, which OnMessageUpdate invokes only when it is set.
    /// </summary>
    private Action mOnUpdateMessage;
    private bool m_isLoadingEnabled = false;
    private void OnMessageUpdate () {
        if (mOnUpdateMessage != null) {
            mOnUpdateMessage ();
        }
    }
    public void Initialise (NewInboxData itemData, Action inUpdateMessageUnit) {
        mInboxData = itemData;
        mOnUpdateMessage = inUpdateMessageUnit;
        m_itemCount = itemData.ITEM_COUNT;
        m_currentItemType = itemData.ITEM_TYPE;
        m_currentItemSource = itemData.ITEM_SOURCE;
        m_profilePic.sprite = m_parentUI.GetProfilSpriteForType (m_currentItemSource);
        m_itemSprite.sprite = m_parentUI.GetItemSpriteForType (m_currentItemType);
        m_countText.text = m_itemCount.ToString ();
        m_messageID = itemData.MESSAGE_ID;
        if (m_currentItemSource == NewInboxItemSourceEnum.eClanHelp) {
            m_descriptionText.text = itemData.ITEM_DESC;
        } else {
            m_descriptionText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (GetDescKeyForType ());
        }
        m_claimText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("claim");
        // Called last so the label and visibility match the data just copied. A row arriving with
        // a count of zero or less is hidden at once.
        RefreshCell ();

    }

    /// <summary>
    /// Maps the item source to a localization key. Sources not listed return an empty key.
    /// </summary>
    private string GetDescKeyForType () {
        string returnString = string.Empty;
        switch (m_currentItemSource) {
        case NewInboxItemSourceEnum.eDailyLoginReward:
            returnString = "newinbox_desc_dailylogin";
            break;
        case NewInboxItemSourceEnum.eLevelMapGiftBox:
            returnString = "newinbox_desc_levelgiftbox";
            break;
        case NewInboxItemSourceEnum.eSpinWheel:
            returnString = "newinbox_desc_spinwheel";
            break;
        case NewInboxItemSourceEnum.eCustomerSupportGift:
            returnString = "newinbox_desc_customersupport";
            break;
        case NewInboxItemSourceEnum.eAppleWatchReward:
            returnString = "newinbox_desc_applewatch";
            break;
        case NewInboxItemSourceEnum.eFacebookFriendGift:
            returnString = "newinbox_desc_fbgift";
            break;
        case NewInboxItemSourceEnum.eRewardedAds:
            returnString = "newinbox_desc_rewardedads";
            break;
        case NewInboxItemSourceEnum.eSpecialEventReward:
            returnString = "newinbox_desc_specialevent";
            break;
        case NewInboxItemSourceEnum.eClanHelp:
            returnString = "newinbox_desc_clan";
            break;
        case NewInboxItemSourceEnum.eTournamentReward:
            returnString = "newinbox_desc_rewardedads";
            break;
        case NewInboxItemSourceEnum.eBadgeChest:
            returnString = "newinbox_desc_badgechest";
            break;
        default:
            break;
        }
        return returnString;
    }

    /// <summary>
    /// Stops the spinner and re-enables claiming for all rows through the parent flag. The count
    /// label is only redrawn for hearts.
    /// </summary>
    public void RefreshCell () {
        EnableLoading (false);
        switch (m_currentItemType) {
        case NewInboxItemType.eHearts:
            m_countText.text = m_itemCount.ToString ();
            break;
        default:
            break;
        }

        if (m_itemCount <= 0) {
            gameObject.SetActive (false);
        }
        m_parentUI.CAN_CLAIM = true;
    }

    public void AnimateFlyerObject () {
        // Clones the parent's flyer image under the same parent and starts it at this row's item
        // icon. It moves 100 units up from there while fading over one second, and the clone is
        // destroyed when the fade completes.
        var flyerClone = Instantiate (m_parentUI.FlyerObject, m_parentUI.FlyerObject.transform.parent, false) as Image;
        flyerClone.transform.position = m_itemSprite.transform.position;
        flyerClone.gameObject.SetActive (true);
        flyerClone.transform.DOLocalMoveY (100, 1f).SetRelative ();
        flyerClone.DOFade (0, 1f).SetEase (Ease.InSine).OnComplete (() => {
            Destroy (flyerClone.gameObject);
        });
    }

    public void OnClickClaim () {
        if (m_parentUI.CAN_CLAIM) {
            // A full energy bar blocks the claim with a flyer message and leaves CAN_CLAIM set.
            if (RYEnergyController.SharedInstance ().IsEnergyFull ()) {
                m_parentUI.AnimateFlyerText (RYLocalizationManager.SharedInstance ().getLocalizedString ("life_full"));
                return;
            }
            // Clearing the shared flag first stops other rows from claiming until RefreshCell sets
            // it again. The spinner also disables this row's button.
            m_parentUI.CAN_CLAIM = false;
            EnableLoading (true);
            AnimateFlyerObject ();
            // The handler ignores its bool, and CreditItemsBySource calls it synchronously in both
            // branches.
            CreditItemsBySource ((response) => {
                m_parentUI.OnItemClaim (m_currentItemType);
            });
        }
    }

    /// <summary>
    /// Clan help credits energy by source whatever the item type. All other sources fall to
    /// CreditItems, which only handles hearts.
    /// </summary>
    void CreditItemsBySource (Action<bool> completionHandler) {
        switch (m_currentItemSource) {
        case NewInboxItemSourceEnum.eClanHelp:
            int remainingLifeToBeFull = RYEnergyController.SharedInstance ().GetRemainingEnergyToBeFull ();
            // When the whole count fits, the cached crew message is claimed. Otherwise only the
            // part that fits is removed from the stored list, and the rest stays in m_itemCount.
            if (m_itemCount <= remainingLifeToBeFull) {
                RYEnergyController.SharedInstance ().CreditEnergyFromInbox (m_itemCount);
                RYUserConfigManager.SharedInstance ().ClaimCachedMessage (mInboxData.CREW_MESSAGE);
                m_itemCount = 0;
            } else {
                int leftLifesToCredit = m_itemCount - remainingLifeToBeFull;
                RYEnergyController.SharedInstance ().CreditEnergyFromInbox (remainingLifeToBeFull);
                RYUserConfigManager.SharedInstance ().RemoveInboxItemFromList (remainingLifeToBeFull, m_currentItemSource, m_currentItemType);
                m_itemCount = leftLifesToCredit;
            }
            completionHandler (true);
            break;
        default:
            CreditItems ();
            completionHandler (true);
            break;
        }
    }
    void CreditItems () {
        switch (m_currentItemType) {
        case NewInboxItemType.eHearts:
            // Credits at most what fills the energy bar. For example, 5 hearts with 3 missing
            // credits 3, removes 3 from the list and leaves 2 on the row. With 2 hearts and 3
            // missing, both are credited and the count becomes 0.
            int remainingLifeToBeFull = RYEnergyController.SharedInstance ().GetRemainingEnergyToBeFull ();
            if (m_itemCount <= remainingLifeToBeFull) {
                RYEnergyController.SharedInstance ().CreditEnergyFromInbox (m_itemCount);
                RYUserConfigManager.SharedInstance ().RemoveInboxItemFromList (m_itemCount, m_currentItemSource, m_currentItemType);
                m_itemCount = 0;
            } else {
                int leftLifesToCredit = m_itemCount - remainingLifeToBeFull;
                RYEnergyController.SharedInstance ().CreditEnergyFromInbox (remainingLifeToBeFull);
                RYUserConfigManager.SharedInstance ().RemoveInboxItemFromList (remainingLifeToBeFull, m_currentItemSource, m_currentItemType);
                m_itemCount = leftLifesToCredit;
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// DOKill stops any earlier spin before a restart, so repeated calls don't stack tweens. While
    /// enabled, the spinner turns a full relative rotation each second and loops forever.
    /// </summary>
    void EnableLoading (bool enable) {
        m_isLoadingEnabled = enable;
        m_claimButton.interactable = !enable;
        m_loadingObj.SetActive (enable);
        m_loadingObj.transform.DOKill ();
        if (enable) {
            m_loadingObj.transform.DORotate (new Vector3 (0, 0, -360), 1f).SetRelative ().SetLoops (-1);
        }
    }
}
