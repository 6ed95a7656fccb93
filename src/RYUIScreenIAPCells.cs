using System;
using System.Collections.Generic;
using Almevia;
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
	private bool mIsOffer;
	private RYSpecialOfferManagerBundle.OFFER_DETAILS mOffer;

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

		mIsOffer = true;
		mOffer = inOffer;
		m_nameText.text = localization.getLocalizedString(inOffer.mOfferName);
		m_countText.text = (inOffer.mStarCount > 0 ? inOffer.mStarCount : inOffer.mGoldCount).ToString("n0");
		m_priceText.text = inOffer.mPrice.ToString("c2");
		m_tagObject.SetActive(inOffer.mOffPercent > 0f);
		m_tagText.text = inOffer.mOffPercent > 0f ? inOffer.mOffPercent + "%" : string.Empty;
		ShowBoosters(inOffer.mRewards);
	}

	/// <summary>
	/// The buy button: the pack (or offer) is bought through the store. What it gives is credited only when the
	/// purchase comes back done (paid and verified by the server), and the success dialogue, which the shop's
	/// balance follows, shows; otherwise the purchase failed dialogue shows.
	/// </summary>
	public void OnClickBuyButton()
	{
		RYInAppManager store = RYInAppManager.SharedInstance();
		if (store.isIAPManagerBusy())
			return;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		RYInAppDetailManager details = RYInAppDetailManager.SharedInstance();
		string storeId = mIsOffer ? mOffer.mStoreSpecificID : Convert.ToString(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eGoogleStoreId));
		string name = mIsOffer ? mOffer.mAnalyticsName : Convert.ToString(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eProductName));
		float price = mIsOffer ? mOffer.mPrice : Convert.ToSingle(details.GetInAppData(mProductId, mCurrencyType, InAppParam.eProductPrice));
		store.BuyOfferPack(storeId, name, price, null, (isPurchaseDone, msg) =>
		{
			RYAnalyticsEventManager.SharedInstance().PurchaseEvent(isPurchaseDone, name, storeId, msg);
			Dictionary<string, object> dialogue = new Dictionary<string, object>();
			if (isPurchaseDone)
			{
				if (mIsOffer)
					CreditOffer();
				else
					store.Credit(storeId);
				RYUserConfigManager.SharedInstance().IN_APP_PURCHASE = true;
				dialogue.Add("alert_type", SimpleAlertTypes.eCommonIAPSuccessDialogue);
				dialogue.Add("title", "purchase_success");
				dialogue.Add("desc", (mIsOffer ? mOffer.mStarCount > 0 : mCurrencyType == CurrencyType.eStars) ? "purchase_success_stars_desc" : "purchase_success_gold_desc");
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
		}, mIsOffer ? mOffer.mCompaignID : 0, mIsOffer ? mOffer.mOfferType : RYSpecialOfferManagerBundle.OfferType.eNone);
	}

	/// <summary>
	/// An offer's gold, stars, chef and rewards, as its own screen credits them (reward keys: 1 colour bomb,
	/// 2 picker, 3 swapper, 4 hours of unlimited lives, 5 magic wand); the offer is then used up.
	/// </summary>
	private void CreditOffer()
	{
		RYUserConfigManager user = RYUserConfigManager.SharedInstance();
		user.SetUserBalance(CurrencyType.eGoldBars, user.GetUserBalance(CurrencyType.eGoldBars) + mOffer.mGoldCount);
		user.SetUserBalance(CurrencyType.eStars, user.GetUserBalance(CurrencyType.eStars) + mOffer.mStarCount);
		if (mOffer.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters || mOffer.mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
			user.SaveChefPurchasedLevel(mOffer.mChef_id, user.LevelProgress.Count + 1, "shop_special_offer", SpecialChefPurchaseLocation.eRobinhoodOffer);
		VirtualPurchaseItems[] boosters = { VirtualPurchaseItems.eColorBomb, VirtualPurchaseItems.eSmasher, VirtualPurchaseItems.eSwapper, VirtualPurchaseItems.eNone, VirtualPurchaseItems.eMagicWand };
		foreach (KeyValuePair<string, object> reward in mOffer.mRewards ?? new Dictionary<string, object>())
		{
			int key = Convert.ToInt32(reward.Key), count = Convert.ToInt32(reward.Value);
			if (key == 4 && count > 0)
				RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(count * 60);
			else if (key >= 1 && key <= 5 && key != 4 && count > 0)
				user.SetUserInGameBoosterCount(boosters[key - 1], user.GetUserInGameBoosterCount(boosters[key - 1]) + count);
		}
		RYSpecialOfferManagerBundle.SharedInstance().OfferPurchased(mOffer.mCompaignID);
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
