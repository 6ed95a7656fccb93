using System;
using System.Collections.Generic;
using Almevia;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack in the star or gold shop: a normal pack, a combo pack with its boosters, or a special
/// offer (robinhood) shown among the packs. It shows the pack's art, how much it gives, its tag and
/// its price.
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

	/// <summary>
	/// inBoosters (a combo pack's "special_items": booster key to count) is null for a normal pack.
	/// </summary>
	public void InitializeIAPCells(int inIndex, int inProductId, CurrencyType inCurrencyType, Sprite inSprite, IAPCellType inCellType, Dictionary<string, object> inBoosters)
	{
		RYInAppDetailManager details = RYInAppDetailManager.SharedInstance();
		RYLocalizationManager localization = RYLocalizationManager.SharedInstance();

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

		m_nameText.text = localization.getLocalizedString(inOffer.mOfferName);
		m_countText.text = (inOffer.mStarCount > 0 ? inOffer.mStarCount : inOffer.mGoldCount).ToString("n0");
		m_priceText.text = inOffer.mPrice.ToString("c2");
		m_tagObject.SetActive(inOffer.mOffPercent > 0f);
		m_tagText.text = inOffer.mOffPercent > 0f ? inOffer.mOffPercent + "%" : string.Empty;
		ShowBoosters(inOffer.mRewards);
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
