using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYInappPromotionManager
{
	public static RYInappPromotionManager mGlobalRef;

	Dictionary<string, object> m_promotionDetailsDctn;
	List <object> m_promotionDetailsList;

	public RYInappPromotionManager()
	{
		// Constructor
    }

  	//! Get shared instance of InApp promotion manager
  	public static RYInappPromotionManager SharedInstance()
  	{
	    //create new object of InApp promotion manager  if it is null
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYInappPromotionManager();
			// Config is read only when the instance is first created, so later config changes need
			// an explicit UpdateConfigValues call.
			mGlobalRef.UpdateConfigValues();
		}
		return mGlobalRef;
  	}

  	//! Update config values of Promotion Manager i.e. values from promotion server API.
  	public void UpdateConfigValues()
  	{
  		m_promotionDetailsDctn = RYConfigManager.SharedInstance().InAppPromotionalDetailsDctn;

  		if (m_promotionDetailsDctn != null 
  			&& m_promotionDetailsDctn.ContainsKey ("inapp_promotion"))
  		{
			// If the key is missing or its value is not a List<object>, the list is not replaced
			// and keeps its previous value.
			m_promotionDetailsList = m_promotionDetailsDctn ["inapp_promotion"] as List<object>;
  		}
  	}

  	//! Get store item credits count for a specific store item id. It will return null if no specific store id match is found.
  	public Dictionary<AppleWatchRewardType, int> GetCreditItemsForStoreID (string storeID)
  	{
  		// Stays null when nothing matches. A matched offer with no positive counts returns an
  		// empty dictionary instead.
  		Dictionary<AppleWatchRewardType, int> specificStoreItemsDctn  = null;

  		if (m_promotionDetailsList != null)
  		{
	  		int promotionDetailsCount = m_promotionDetailsList.Count;
	  		Dictionary<string, object> currPromotionDetailsDctn = null;

  			// Only the first entry whose id matches is used, so later entries with the same id are
  			// ignored.
  			for (int i = 0; i < promotionDetailsCount; i++)
  			{
				currPromotionDetailsDctn = m_promotionDetailsList [i] as Dictionary<string, object>;

				// The id is compared as text, case-sensitively, so a numeric id such as 123
				// matches "123".
				if (currPromotionDetailsDctn.ContainsKey ("id")
					&& String.Equals(currPromotionDetailsDctn["id"].ToString(), storeID))
				{
					specificStoreItemsDctn = new Dictionary<AppleWatchRewardType, int> ();

					int rewardType;
					int rewardCount = 0;

					foreach (KeyValuePair<string, object> kvp in currPromotionDetailsDctn)
					{ 
						if (!String.Equals (kvp.Key, "id")) {
							// Every key except "id" must convert to an integer, or Convert.ToInt32
							// throws.
							rewardType = Convert.ToInt32(kvp.Key);
							rewardCount = Convert.ToInt32(kvp.Value);
							// Zero or negative counts are skipped, and reward types outside 1 to 8
							// fall through the switch unrecorded.
							if (rewardCount > 0)
							{
								switch (rewardType) {
								case 1:
									specificStoreItemsDctn [AppleWatchRewardType.eColorBomb] = rewardCount;
									break;
								case 2:
									specificStoreItemsDctn [AppleWatchRewardType.eSwaper] = rewardCount;
									break;
								case 3:
									specificStoreItemsDctn [AppleWatchRewardType.eHeart] = rewardCount;
									break;
								case 4:
									specificStoreItemsDctn [AppleWatchRewardType.eUnlimitedHeart] = rewardCount;
									break;
								case 5:
									specificStoreItemsDctn [AppleWatchRewardType.eGold] = rewardCount;
									break;
								case 6:
									specificStoreItemsDctn [AppleWatchRewardType.eStars] = rewardCount;
									break;
								case 7:
									specificStoreItemsDctn [AppleWatchRewardType.eMagicWand] = rewardCount;
									break;
								case 8:
									specificStoreItemsDctn [AppleWatchRewardType.ePicker] = rewardCount;
									break;
								}
							}
						}
					}

					//we found the storeID that matches our expectation
					break;
				} //END of if getting id with specific store id.
  				
  			} //End of loop to iterate through INAPP Promotion details list to check if the sku id is one of the specific promotional inapp.
  		} 

  		return specificStoreItemsDctn;
  	} //END of function GetCreditItemsForStoreID

  	//! Tells if the product is a promotional in app
    //! @param storeID id of the purchased product. This is responsible for if the product's promotional nature.
  	public bool IsPromotionalID (string storeID)
  	{
  		bool isPromotional = false;

  		if (m_promotionDetailsList != null)
  		{
	  		int promotionDetailsCount = m_promotionDetailsList.Count;
	  		Dictionary<string, object> currPromotionDetailsDctn = null;

  			for (int i = 0; i < promotionDetailsCount; i++)
  			{
				currPromotionDetailsDctn = m_promotionDetailsList [i] as Dictionary<string, object>;

				if (currPromotionDetailsDctn.ContainsKey ("id")
					&& String.Equals(currPromotionDetailsDctn["id"].ToString(), storeID))
				{
					// This is true even when the matched offer grants no items.
					isPromotional = true;
					break;
				} //END if getting id with specific store id.
  				
  			} //End of loop to iterate through INAPP Promotion details list to check if the sku id is one of the specific promotional inapp.
  		} 

  		return isPromotional;
  	} //END of function IsPromotionalID

} // END Class RYInappPromotionManager
