/*
 * Reads one subscription pack of the subscription config into read-only properties. Each
 * constructor only picks the pack's dictionary: the one it is given, the one at a position in the
 * config's list, or the first whose "product_id" matches. It then hands that dictionary to Read,
 * which converts every key. An out-of-range index or an unmatched product id hands Read null
 * instead.
 */
using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// One subscription pack of the subscription_details config ("packs"). Durations are in
/// minutes; a missing key reads as 0 (or ChefType.eNone for "chef_type").
/// </summary>
public class SubscriptionInfo
{
	public int PACK_ID { get; private set; }
	public string PACK_NAME { get; private set; }
	public SubscriptionPackType PACK_TYPE { get; private set; }
	public string PRODUCT_ID { get; private set; }
	public float PRODUCT_PRICE { get; private set; }
	public string ANALYTICS_NAME { get; private set; }
	/// <summary>
	/// The configured length, replaced by the receipt's once the purchase is verified.
	/// </summary>
	public double SUBSCRIPTN_DURATION { get; set; }
	public double FREE_TRIAL_DURATION { get; private set; }
	public ChefType CHEF_AVAILABLE_TYPE { get; private set; }
	public string CHEF_DESC_STRING { get; private set; }
	public int HEART_REFIL_PERCNT { get; private set; }
	public int HEART_EXTRA_CAPACITY { get; private set; }
	public int DIALY_EXTRA_SPIN { get; private set; }
	public int DIALY_EXTRA_GOLD { get; private set; }
	public int SPIN_REWARD_MUL { get; private set; }

	public SubscriptionInfo(Dictionary<string, object> inPackDetails)
	{
		Read(inPackDetails);
	}

	/// <summary>
	/// The pack at this position in the config's list.
	/// </summary>
	public SubscriptionInfo(int inPackIndex)
	{
		List<object> packs = RYConfigManager.SharedInstance().GetSubscriptionDetailListAll();
		// A negative or too-large index passes null rather than throwing; for example, index 3 of
		// a three-pack list gives null.
		Read(inPackIndex >= 0 && inPackIndex < packs.Count ? packs[inPackIndex] as Dictionary<string, object> : null);
	}

	/// <summary>
	/// The pack sold as this store product.
	/// </summary>
	public SubscriptionInfo(string inProductId)
	{
		Dictionary<string, object> found = null;
		foreach (object pack in RYConfigManager.SharedInstance().GetSubscriptionDetailListAll())
		{
			Dictionary<string, object> details = pack as Dictionary<string, object>;
			// The config value is compared as a string, so a numeric "product_id" in the config
			// still matches the store's id text. The loop stops at the first match.
			if (details != null && details.ContainsKey("product_id") && Convert.ToString(details["product_id"]) == inProductId)
			{
				found = details;
				break;
			}
		}
		Read(found);
	}

	private void Read(Dictionary<string, object> inDetails)
	{
		// Every property reads through this one lookup on the same dictionary. A null value
		// converts to 0, 0.0 or an empty string.
		Func<string, object> value = key => RYConfigManager.Get(inDetails, key);
		PACK_ID = Convert.ToInt32(value("pack_id"));
		PACK_NAME = Convert.ToString(value("pack_name"));
		PACK_TYPE = (SubscriptionPackType)Convert.ToInt32(value("pack_type"));
		PRODUCT_ID = Convert.ToString(value("product_id"));
		PRODUCT_PRICE = Convert.ToSingle(value("price"));
		ANALYTICS_NAME = Convert.ToString(value("analytics_name"));
		SUBSCRIPTN_DURATION = Convert.ToDouble(value("duration"));
		FREE_TRIAL_DURATION = Convert.ToDouble(value("free_trial_duration"));
		// Null is checked first because Convert.ToInt32(null) gives 0, which need not be
		// ChefType.eNone.
		CHEF_AVAILABLE_TYPE = value("chef_type") == null ? ChefType.eNone : (ChefType)Convert.ToInt32(value("chef_type"));
		CHEF_DESC_STRING = Convert.ToString(value("chef_desc"));
		HEART_REFIL_PERCNT = Convert.ToInt32(value("heart_refill_percent"));
		HEART_EXTRA_CAPACITY = Convert.ToInt32(value("heart_extra_capacity"));
		DIALY_EXTRA_SPIN = Convert.ToInt32(value("daily_extra_spin"));
		DIALY_EXTRA_GOLD = Convert.ToInt32(value("daily_extra_gold"));
		SPIN_REWARD_MUL = Convert.ToInt32(value("spin_reward_mul"));
	}
}
