/*
 * Fills one subscription-benefit row by setting its picture and writing a localized description
 * chosen by the benefit kind. For the numeric benefits, the count is formatted into the localized
 * template. For the chef benefit, the caller's key is looked up directly and the count is ignored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYSubscriptionCell : MonoBehaviour
{
    [SerializeField] private Image m_itemImage = null;
    [SerializeField] private TextMeshProUGUI m_desc_text = null;

    public void InitialiseCell(SubscriptionBenifitesInfo benefitInfo, int itemCount, string chefDescKey, Sprite imageSprite)
    {
        m_itemImage.sprite = imageSprite;

        // A benefit kind with no case here leaves the description text as it was, although the
        // sprite has already been replaced.
        switch (benefitInfo)
        {
            case SubscriptionBenifitesInfo.eHEART_REFIL_PERCENT:        
                // string.Format puts itemCount where the localized template has {0}; with
                // itemCount 5, the row shows 5 in that spot.
                m_desc_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_refil_desc"),itemCount);
                break;

            case SubscriptionBenifitesInfo.eEXTRA_HEART_CAPACITY:
                m_desc_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_life_extra_desc"), itemCount);
                break;

            case SubscriptionBenifitesInfo.eDIALY_SPIN:
                m_desc_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_extra_spin_desc"), itemCount);
                break;

            case SubscriptionBenifitesInfo.eDIALY_GOLD:
                m_desc_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_extra_gold_desc"), itemCount);
                break;

            case SubscriptionBenifitesInfo.eREWARD_MUL:
                m_desc_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_spin_mul_desc"), itemCount);
                break;

            case SubscriptionBenifitesInfo.eCHEF:
                // Here the key itself changes with each chef, so the localized text is shown as it
                // is and no count is inserted.
                m_desc_text.text = RYLocalizationManager.SharedInstance().getLocalizedString(chefDescKey);
                break;
        }

    }
}
