/*
 * Reads in-app product definitions from the server config and answers lookups on them through a
 * lazily created singleton. The data is nested three levels deep: currency type code as text, then
 * product id as text, then field name, and GetKeyFromParam supplies the field names. GetInAppData
 * walks those levels and returns null when any of them is missing. The two list methods split a
 * type's products by their special flag and sort them by display order, while two further methods
 * read a combo pack's booster table and extra count. UpdateInAppConfig reloads the data and then
 * reinitializes purchasing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using UnityEngine;

/// <summary>
/// Name: RYInAppDetailManager.cs
/// Desc: To Store InApp Details
/// </summary>

public class RYInAppDetailManager
{	
	//Static Intialization of global Refrences.
	private static RYInAppDetailManager mGlobalRef;
	
	#region Class Members
	//Server Config Details
	private Dictionary<string, object> mInAppDetails;
	#endregion
	
	#region Class Functions
	
	//Create an instance
	private RYInAppDetailManager()
	{	
		mInAppDetails = RYConfigManager.SharedInstance().InAppDetails;
	}
	
	//Initializes the class if not it will create the object
	public static RYInAppDetailManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYInAppDetailManager();
		}
		return mGlobalRef;	
	}
	
	//Get Key from inParam
	private string GetKeyFromParam(InAppParam inParam)
	{
		// Enum values without a case return null.
		string keyParam = null;
		
		switch(inParam)
		{
			case InAppParam.eAppleStoreId:
				keyParam = "ios_id";
				break;
			
			case InAppParam.eGoogleStoreId:
				keyParam = "android_id";
				break;
				
			case InAppParam.eFacebookID:
				keyParam = "gameroom_id";
				break;
			case InAppParam.eProductCount:
				keyParam = "count";
				break;
			case InAppParam.eProductDesc:
				keyParam = "desc";
				break;
			case InAppParam.eProductName:
				keyParam = "name";
				break;
			case InAppParam.eProductPrice:
				keyParam = "price";
				break;
			case InAppParam.eProductTagName:
				keyParam = "tag_name";
				break;
			case InAppParam.eProductDisplayOrder:
				keyParam = "disp_order";
				break;
			case InAppParam.eUnlimitedLivesDurationHours:
				keyParam = "unlimited_lives_duration";
				break;
			case InAppParam.eSpecialItem:
				keyParam = "special_items";
				break;
			case InAppParam.eIsSpecial:
				keyParam = "is_special";
				break;
			case InAppParam.eExtraCount:
				keyParam = "extra_count";
				break;
			case InAppParam.eComboPackName:
				keyParam = "combo_name";
				break;
		}
		return 	keyParam;
	}
	
	//Get InApp Data
	public object GetInAppData(int inId, CurrencyType inType, InAppParam inParam)
	{
		object val = null;
		string keyParam = GetKeyFromParam(inParam);
		Dictionary<string, object> indexType = null;
		// Currency types are keyed by their integer value as text, so a type whose value is 2
		// looks up "2".
		string type = ((int)inType).ToString();
	
		// Returns null when the config is missing, when the type or product is absent, when a
		// level is not a dictionary, or when the field is absent; callers must handle null.
		if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mInAppDetails) && mInAppDetails.ContainsKey(type))
		{
			indexType = mInAppDetails[type] as Dictionary<string, object>;
			if (indexType != null)
			{
				if (indexType.ContainsKey(inId.ToString()))
				{
					indexType = indexType[inId.ToString()] as Dictionary<string, object>;
				
					if (indexType != null)
					{
						if (indexType.ContainsKey(keyParam))
						{
							val = indexType[keyParam];
						}
					}
				}
			}
		}
		return 	val;
	}
	
	//Get All InApp Data
	public List<int> GetAllProductsOfCurrencyType(CurrencyType inType)
	{
		List<int> lstIDOrder = new List<int>();
		List<int> lstIDs = new List<int>();
		bool hasSpecialItems = false;
		
		string type = ((int)inType).ToString();
		if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mInAppDetails) && mInAppDetails.ContainsKey(type))
		{
			Dictionary<string, object> indexCount = mInAppDetails[type] as Dictionary<string, object>;
			if (indexCount != null && indexCount.Count > 0)
			{
				//Make non special items List
				foreach(KeyValuePair<string, object> pair in indexCount) 
				{
					// Product keys must parse as integers, because Convert.ToInt32 throws
					// otherwise. An empty product entry is skipped, and a product with no
					// is_special field counts as not special.
					int id = Convert.ToInt32(pair.Key);
					
					Dictionary<string, object> indexEachChef = indexCount[id.ToString()] as Dictionary<string, object>;
					if (indexEachChef != null && indexEachChef.Count > 0)
					{
						hasSpecialItems = false;
						string key_isSpecial = GetKeyFromParam(InAppParam.eIsSpecial);
						if (indexEachChef.ContainsKey(key_isSpecial))
						{
							hasSpecialItems = System.Convert.ToBoolean(indexEachChef[key_isSpecial]);
						}
					
						if (!hasSpecialItems)
						{
							lstIDs.Add(id);
						}
					}
				}
			}
		}
		
		//Reorder List Based on the order given by purchase prefreec
		int totalCount = lstIDs.Count;
		{
			int orderId;
			List<RYInAppDetailManager.IAP_DISPLAY_ORDER> list_iap_items = new List<RYInAppDetailManager.IAP_DISPLAY_ORDER>();
			// Products are sorted by display order ascending when this stored count is below 1 or
			// when the config asks for the same order; otherwise they are sorted descending.
			int apsalar_key_count = PlayerPrefs.GetInt("Apsalar_IAP_Count");
			if (totalCount > 0)
			{
				for (int i = 0; i < totalCount; i++)
				{
					object val = GetInAppData(lstIDs[i], inType, InAppParam.eProductDisplayOrder);
					// A missing disp_order counts as 1, and products with an order of 0 or less
					// are dropped. Example: ids 3 (order 2), 5 (no order) and 7 (order 0) yield
					// [5, 3] ascending or [3, 5] descending.
					orderId = val == null ? 1 : Convert.ToInt32(val);
					
					if (orderId > 0)
					{
						IAP_DISPLAY_ORDER iap_data = new IAP_DISPLAY_ORDER();
						iap_data.m_orderID = orderId;
						iap_data.m_iapID = lstIDs[i];
						list_iap_items.Add(iap_data);
					}
				}
			}
			
			//LINQ Approach for re-arranging list
			if(apsalar_key_count < 1)
			{
				// OrderBy and OrderByDescending are stable sorts, so products with equal orders
				// keep the dictionary's enumeration order.
				list_iap_items = list_iap_items.OrderBy(x => x.m_orderID).ToList();
			}
			else if(RYConfigManager.SharedInstance().IsSameIAPOrder())
			{
				list_iap_items = list_iap_items.OrderBy(x => x.m_orderID).ToList();
			}
			else
			{
				list_iap_items = list_iap_items.OrderByDescending(x => x.m_orderID).ToList();
			}

			totalCount = list_iap_items.Count;

			
			for (int i = 0; i < totalCount; i++)
			{
				lstIDOrder.Add(list_iap_items[i].m_iapID);
			}
			return lstIDOrder;
		}
	}
	
	//Get All Combo InApp Data
	public List<int> GetAllComboProductsOfCurrencyType(CurrencyType inType)
	{
		// Mirrors GetAllProductsOfCurrencyType with the special test inverted: only products whose
		// is_special is true are listed, and they are then filtered and sorted by display order in
		// the same way.
		List<int> lstIDOrder = new List<int>();
		List<int> lstIDs = new List<int>();
		bool hasSpecialItems = false;
		
		string type = ((int)inType).ToString();
		if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mInAppDetails) && mInAppDetails.ContainsKey(type))
		{
			Dictionary<string, object> indexCount = mInAppDetails[type] as Dictionary<string, object>;
			if (indexCount != null && indexCount.Count > 0)
			{
				//Make special items List
				foreach(KeyValuePair<string, object> pair in indexCount) 
				{
					int id = Convert.ToInt32(pair.Key);
					
					Dictionary<string, object> indexEachChef = indexCount[id.ToString()] as Dictionary<string, object>;
					if (indexEachChef != null && indexEachChef.Count > 0)
					{
						hasSpecialItems = false;
						string key_isSpecial = GetKeyFromParam(InAppParam.eIsSpecial);
						if (indexEachChef.ContainsKey(key_isSpecial))
						{
							hasSpecialItems = System.Convert.ToBoolean(indexEachChef[key_isSpecial]);
						}
					
						if (hasSpecialItems)
						{
							lstIDs.Add(id);
						}
					}
				}
			}
		}
		
		//Reorder List Based on the order given by purchase prefreec
		int totalCount = lstIDs.Count;
		{
			int orderId;
			List<RYInAppDetailManager.IAP_DISPLAY_ORDER> list_iap_items = new List<RYInAppDetailManager.IAP_DISPLAY_ORDER>();
			int apsalar_key_count = PlayerPrefs.GetInt("Apsalar_IAP_Count");
			if (totalCount > 0)
			{
				for (int i = 0; i < totalCount; i++)
				{
					object val = GetInAppData(lstIDs[i], inType, InAppParam.eProductDisplayOrder);
					orderId = val == null ? 1 : Convert.ToInt32(val);
					
					if (orderId > 0)
					{
						IAP_DISPLAY_ORDER iap_data = new IAP_DISPLAY_ORDER();
						iap_data.m_orderID = orderId;
						iap_data.m_iapID = lstIDs[i];
						list_iap_items.Add(iap_data);
					}
				}
			}
			
			//LINQ Approach for re-arranging list
			if(apsalar_key_count < 1)
			{
				list_iap_items = list_iap_items.OrderBy(x => x.m_orderID).ToList();
			}
			else if(RYConfigManager.SharedInstance().IsSameIAPOrder())
			{
				list_iap_items = list_iap_items.OrderBy(x => x.m_orderID).ToList();
			}
			else
			{
				list_iap_items = list_iap_items.OrderByDescending(x => x.m_orderID).ToList();
			}

			totalCount = list_iap_items.Count;


			for (int i = 0; i < totalCount; i++)
			{
				lstIDOrder.Add(list_iap_items[i].m_iapID);
			}
			return lstIDOrder;
		}
	}

	//Get All Combo Booster Pack Data
	public Dictionary<string, object> GetBoostersFromComboPack(CurrencyType inType, int id)
	{		
		// Returns the product's special_items dictionary when that field exists and an empty
		// dictionary otherwise. If special_items is not a dictionary, the as cast makes the result
		// null.
		Dictionary<string, object> dic_Boosters = new Dictionary<string, object>();
		Dictionary<string, object> boosterLvl2 = new Dictionary<string, object>();
		string type = ((int)inType).ToString();
		
		if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mInAppDetails) && mInAppDetails.ContainsKey(type))
		{
			Dictionary<string, object> indexCount = mInAppDetails[type] as Dictionary<string, object>;
			if (indexCount != null && indexCount.Count > 0)
			{
				// Unlike GetInAppData, this indexer throws KeyNotFoundException when id is not a
				// product of the type, so the id must exist.
				Dictionary<string, object> indexCount2 = indexCount[id.ToString()] as Dictionary<string, object>;
				if (indexCount2 != null && indexCount2.Count > 0)
				{
					foreach(KeyValuePair<string, object> pair in indexCount2) 
					{
						if (pair.Key == GetKeyFromParam(InAppParam.eSpecialItem))
						{
							boosterLvl2 = indexCount2[pair.Key] as Dictionary<string, object>;
						}
						// Assigned on every pass, so after the loop the result is the
						// special_items table if it was seen, or else the empty starting
						// dictionary.
						dic_Boosters = boosterLvl2;
					}
				}
			}
		}
		return dic_Boosters;
	}

	//Get Extra count in Combo Booster Pack Data
	public int GetExtraCurrencyCount(CurrencyType inType, int id)
	{		
		// Returns the product's extra_count field as an integer, or 0 when the field is absent or
		// null.
		int extraCount = 0;
		int extra_Count = 0;
		string type = ((int)inType).ToString();
		
		if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mInAppDetails) && mInAppDetails.ContainsKey(type))
		{
			Dictionary<string, object> indexCount = mInAppDetails[type] as Dictionary<string, object>;
			if (indexCount != null && indexCount.Count > 0)
			{
				// As in GetBoostersFromComboPack, an id missing from the type throws here.
				Dictionary<string, object> indexCount2 = indexCount[id.ToString()] as Dictionary<string, object>;
				if (indexCount2 != null && indexCount2.Count > 0)
				{
					foreach(KeyValuePair<string, object> pair in indexCount2) 
					{
						if (pair.Key == GetKeyFromParam(InAppParam.eExtraCount))
						{
							if(pair.Value != null)
							{
								extra_Count = Convert.ToInt32(pair.Value);
							}
							else
							{
								extra_Count = 0;
							}
						}
						// extra_Count changes only on the extra_count key, so after the loop
						// extraCount holds that value or 0.
						extraCount = extra_Count;
					}
				}
			}
		}
		return extraCount;
	}
	
	/// <summary>
	/// Updates the in-app config.
	/// </summary>
    public void UpdateInAppConfig()
    {
        // The data is reassigned before InitializePurchasing runs, so purchasing starts again only
        // after the new product data is in place.
        mInAppDetails = RYConfigManager.SharedInstance().InAppDetails;
		
		RYInAppManager.SharedInstance().InitializePurchasing(null);
    }
	#endregion
	
	/// <summary>
	/// Pairs a product id with its display order so the two list methods can sort by order and then
	/// read the ids back.
	/// </summary>
	public struct IAP_DISPLAY_ORDER
	{
		public int m_orderID;
		public int m_iapID;
	}
}
