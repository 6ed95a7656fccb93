using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack in the star or gold shop: a normal pack, a combo pack with its boosters, or a special
/// offer (robinhood) shown among the packs. It shows the pack's art, how much it gives, its tag and
/// its price. Its buy button buys the pack.
/// </summary>
public class RYUIScreenIAPCells : MonoBehaviour
{
	[SerializeField] private Image m_packImage;
	[SerializeField] private TextMeshProUGUI m_nameText;
	[SerializeField] private TextMeshProUGUI m_countText;
	[SerializeField] private TextMeshProUGUI m_priceText;
	[SerializeField] private TextMeshProUGUI m_tagText;
	[SerializeField] private GameObject m_tagObject;
	[SerializeField] private TextMeshProUGUI m_boostersText;

	private int mProductId;
	private CurrencyType mCurrencyType;
	private int mOfferCampaignId = -1;

	/// <summary>
	/// inBoosters (a combo pack's "special_items": booster key to count) is null for a normal pack.
	/// </summary>
	public void InitializeIAPCells(int inIndex, int inProductId, CurrencyType inCurrencyType, Sprite inSprite, IAPCellType inCellType, Dictionary<string, object> inBoosters)
	{
		RYInAppDetailManager details = RYInAppDetailManager.SharedInstance();
		RYLocalizationManager localization = RYLocalizationManager.SharedInstance();

		mProductId = inProductId;
		mCurrencyType = inCurrencyType;
		m_packImage.sprite = inSprite;
		InAppParam nameParam = inCellType == IAPCellType.eCombo ? InAppParam.eComboPackName : InAppParam.eProductName;
		m_nameText.text = localization.getLocalizedString(Convert.ToString(details.GetInAppData(inProductId, inCurrencyType, nameParam)));
		int count = Convert.ToInt32(details.GetInAppData(inProductId, inCurrencyType, InAppParam.eProductCount));
		if (inCellType == IAPCellType.eCombo)
		{
			count += details.GetExtraCurrencyCount(inCurrencyType, inProductId);
		}
		m_countText.text = count.ToString("n0");
		m_priceText.text = Convert.ToSingle(details.GetInAppData(inProductId, inCurrencyType, InAppParam.eProductPrice)).ToString("c2");

		string tag = Convert.ToString(details.GetInAppData(inProductId, inCurrencyType, InAppParam.eProductTagName));
		m_tagObject.SetActive(!string.IsNullOrEmpty(tag));
		m_tagText.text = string.IsNullOrEmpty(tag) ? string.Empty : localization.getLocalizedString(tag);
		ShowBoosters(inBoosters);
	}

	public void InitializeRobinhoodCells(RYSpecialOfferManagerBundle.OFFER_DETAILS inOffer)
	{
		RYLocalizationManager localization = RYLocalizationManager.SharedInstance();

		mOfferCampaignId = inOffer.mCompaignID;
		m_nameText.text = localization.getLocalizedString(inOffer.mOfferName);
		m_countText.text = (inOffer.mStarCount > 0 ? inOffer.mStarCount : inOffer.mGoldCount).ToString("n0");
		m_priceText.text = inOffer.mPrice.ToString("c2");
		m_tagObject.SetActive(inOffer.mOffPercent > 0f);
		m_tagText.text = inOffer.mOffPercent > 0f ? inOffer.mOffPercent + "%" : string.Empty;
		ShowBoosters(inOffer.mRewards);
	}

	/// <summary>
	/// The buy button. An offer opens its own screen, which buys it. A pack is bought through the store; what it
	/// gives is credited only when the purchase comes back done (paid and verified by the server), and the success
	/// dialogue, which the shop's balance follows, shows; otherwise the purchase failed dialogue shows.
	/// </summary>
	public void OnClickBuyButton()
	{
		RYInAppManager store = RYInAppManager.SharedInstance();
		if (store.isIAPManagerBusy())
			return;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		if (mOfferCampaignId >= 0)
		{
			Dictionary<string, object> offer = new Dictionary<string, object>();
			offer.Add("offer_index", RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList().FindIndex(o => o.mCompaignID == mOfferCampaignId));
			RYUserInterface shop = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialOfferBundle, new RYUserInterface.UserInterfaceCommunicationData(shop.UI_STATE, AlertStatus.eNuetral, offer));
			return;
		}
		RYInAppDetailManager details = RYInAppDetailManager.SharedInstance();
		string storeId = Convert.ToString(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eGoogleStoreId));
		string name = Convert.ToString(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eProductName));
		float price = Convert.ToSingle(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eProductPrice));
		store.BuyOfferPack(storeId, name, price, null, (isPurchaseDone, msg) =>
		{
			RYAnalyticsEventManager.SharedInstance().PurchaseEvent(isPurchaseDone, name, storeId, msg);
			Dictionary<string, object> dialogue = new Dictionary<string, object>();
			if (isPurchaseDone)
			{
				store.Credit(storeId);
				RYUserConfigManager.SharedInstance().IN_APP_PURCHASE = true;
				dialogue.Add("alert_type", SimpleAlertTypes.eCommonIAPSuccessDialogue);
				dialogue.Add("title", "purchase_success");
				dialogue.Add("desc", mCurrencyType == CurrencyType.eStars ? "purchase_success_stars_desc" : "purchase_success_gold_desc");
				dialogue.Add("bob_animation_name", "encouraging");
			}
			else
			{
				dialogue.Add("alert_type", SimpleAlertTypes.eCommonSlideInPanel);
				dialogue.Add("title", "purchase_failed");
				dialogue.Add("desc", "purchase_failed_desc");
				dialogue.Add("bob_animation_name", "sad");
			}
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogue);
		});
	}

	/// <summary>
	/// One "xN" line a booster with a count, in the pack's order.
	/// </summary>
	private void ShowBoosters(Dictionary<string, object> inBoosters)
	{
		string lines = string.Empty;
		if (inBoosters != null)
		{
			foreach (KeyValuePair<string, object> booster in inBoosters)
			{
				int boosterCount = Convert.ToInt32(booster.Value);
				if (boosterCount > 0)
				{
					lines += (lines.Length > 0 ? "\n" : string.Empty) + RYLocalizationManager.SharedInstance().getLocalizedString(booster.Key) + " x" + boosterCount;
				}
			}
		}
		m_boostersText.gameObject.SetActive(lines.Length > 0);
		m_boostersText.text = lines;
	}
}
