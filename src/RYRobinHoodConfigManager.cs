/*
 * Keeps per-feature offer settings in a JSON-backed dictionary that is read from the
 * "robin_config" file and written back after each change. SharedInstance builds one shared object
 * on its first call, and its constructor parses the file. getStringForType turns each feature enum
 * into a top-level key. Most entries are lists of dictionaries, but the free-credit entry is a
 * single dictionary. Readers scan a list for the first dictionary that carries a wanted field, and
 * updaters change that field and call SaveToFile, which serializes, writes and reparses so memory
 * matches the file.
 */
using System;
using System.Collections.Generic;

public class RYRobinHoodConfigManager
{
	/// <summary>
	/// Stays null until the first SharedInstance call.
	/// </summary>
	private static RYRobinHoodConfigManager mGlobalRef = null;
	/// <summary>
	/// Keys are the strings from getStringForType, and values are whatever MiniJSON produced or
	/// updateData stored.
	/// </summary>
	private Dictionary<string, object> mRobinDetails;

	private RYRobinHoodConfigManager()
	{
		mRobinDetails = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile ("robin_config")) as Dictionary<string, object>; 
		// When the parsed result is not a dictionary, an empty one is used so later ContainsKey
		// calls find nothing instead of dereferencing null.
		if (mRobinDetails == null) 
		{
			mRobinDetails = new Dictionary<string, object> ();
		}
	}

	/// <summary>
	/// The file is read only once, on the first call, and later calls return the same object.
	/// </summary>
	public static RYRobinHoodConfigManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYRobinHoodConfigManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// SaveToFile calls this after writing, so mRobinDetails is replaced by a fresh parse and any
	/// inner list or dictionary fetched earlier is no longer part of the stored data.
	/// </summary>
	private void LoadRobinhoodDectnFromFile()
	{
		mRobinDetails = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile ("robin_config")) as Dictionary<string, object>; 
		if (mRobinDetails == null) 
		{
			mRobinDetails = new Dictionary<string, object> ();
		}
	}

	/// <summary>
	/// Any enum value not listed returns string.Empty, and every caller checks for that before
	/// doing any work.
	/// </summary>
	public string getStringForType(Almevia.RobinHoodConfigType type)
	{
		string resultStr = string.Empty;
		switch (type) 
		{
		case Almevia.RobinHoodConfigType.eSpecialOffers:
			{
				resultStr = "special_offer";
				break;
			}
		case Almevia.RobinHoodConfigType.eEasyLevels:
			{
				resultStr = "easy_levels";
				break;
			}
		case Almevia.RobinHoodConfigType.eCustomMaxAttempts:
			{
				resultStr = "custom_max_attempts";
				break;
			}
		case Almevia.RobinHoodConfigType.eUnlimitedLives:
			{
				resultStr = "unlimited_lives";
				break;
			}
		case Almevia.RobinHoodConfigType.eFreeCredit:
			{
				resultStr = "free_gifts";
				break;
			}
		}
		return resultStr;
	}

	/// <summary>
	/// Free credit is replaced on each call and gets campaignId written into its dictionary. Other
	/// types are stored only when their key is absent, and a dictionary holding campaignId is then
	/// appended to the list, so easy levels [{level_count:3}] becomes
	/// [{level_count:3},{campaignId:"123"}]. An existing entry is left unchanged, but the file is
	/// still saved.
	/// </summary>
	public void updateData(Almevia.RobinHoodConfigType type, object data, string campaignId)
	{
		string typeStr = getStringForType (type);
		if (typeStr != string.Empty) 
		{
			if (typeStr == getStringForType(Almevia.RobinHoodConfigType.eFreeCredit)) 
			{
				// data must be a dictionary for the cast to work, and because the stored reference
				// is the caller's own object, the Add below changes that object too.
				mRobinDetails [typeStr] = data;
				Dictionary<string, object> tempDict = mRobinDetails [typeStr] as Dictionary<string, object>;
				tempDict.Add ("campaignId", campaignId);
			} 
			else if(!mRobinDetails.ContainsKey(typeStr))
			{
				mRobinDetails.Add (typeStr, data);
				// data must be a List<object> here, because the campaign dictionary is appended to
				// it.
				List<object> dataList = mRobinDetails [typeStr] as List<object>;
				Dictionary<string,object> campaignDictForData = new Dictionary<string, object> ();
				campaignDictForData.Add ("campaignId", campaignId);
				dataList.Add (campaignDictForData);
			}
			SaveToFile ();
		}
	}

	/// <summary>
	/// Returns the campaignId from the first list element that has one, or 0 when the key or field
	/// is missing; the entry must be a list.
	/// </summary>
	public int getCampaignId(Almevia.RobinHoodConfigType type)
	{
		int campaignId = 0;
		string typeStr = getStringForType (type);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			List<object> dataList = mRobinDetails [typeStr] as List<object>;
			for (int index = 0; index < dataList.Count; index++) {
				Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
				if (dataDictForData != null) 
				{
					if (dataDictForData.ContainsKey ("campaignId")) {
						campaignId = Convert.ToInt32 (dataDictForData["campaignId"]);
						break;
					}
				}
			}
		}
		return campaignId;
	}

	/// <summary>
	/// Reads the first value of attempts_order from the first dictionary that holds it, so [5,3]
	/// gives 5. Returns -1 when the entry, the field or the values are missing.
	/// </summary>
	public int currentCustomMaxAttempts()
	{
		int attempt = -1;
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			List<object> dataList = mRobinDetails[typeStr] as List<object>;
			if (dataList != null) 
			{
				for (int index = 0; index < dataList.Count; index++) {
					Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
					if (dataDictForData.ContainsKey ("attempts_order")) {
						// JSON arrays arrive as List<object> of boxed numbers, so each value goes
						// through Convert.ToInt32. The List<int> branch covers a value that was
						// stored as typed ints.
						List<object> attemptsObjectList = dataDictForData ["attempts_order"] as List<object>;
						List<int> attempts = null;
						if (attemptsObjectList != null) 
						{
							attempts = new List<int>();
							for (int index2 = 0; index2 < attemptsObjectList.Count; index2++) 
							{
								// Null elements are skipped, so [null,4] yields 4.
								if (attemptsObjectList [index2] != null) 
								{
									attempts.Add (Convert.ToInt32(attemptsObjectList [index2]));
								}
							}
						} 
						else 
						{
							attempts = dataDictForData ["attempts_order"] as List<int>;
						}
						if (attempts != null) {
							if (attempts.Count > 0) {
								attempt = Convert.ToInt32 (attempts [0]);
							}
						}
						break;
					}
				}
			}
		}
		return attempt;
	}

	/// <summary>
	/// Uses the same lookup but joins every value, each followed by " : ", so [5,3] gives "5 : 3 :
	/// ". Returns "-1" when nothing is found, and an empty string when the field exists but cannot
	/// be read as a list.
	/// </summary>
	public string currentCustomMaxAttemptsValuesInString()
	{
		string attempt = "-1";
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			List<object> dataList = mRobinDetails[typeStr] as List<object>;
			if (dataList != null) 
			{
				for (int index = 0; index < dataList.Count; index++) {
					Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
					if (dataDictForData.ContainsKey ("attempts_order")) {
						List<object> attemptsObjectList = dataDictForData ["attempts_order"] as List<object>;
						List<int> attempts = null;
						if (attemptsObjectList != null) 
						{
							attempts = new List<int>();
							for (int index2 = 0; index2 < attemptsObjectList.Count; index2++) 
							{
								if (attemptsObjectList [index2] != null) 
								{
									attempts.Add (Convert.ToInt32(attemptsObjectList [index2]));
								}
							}
						} 
						else 
						{
							attempts = dataDictForData ["attempts_order"] as List<int>;
						}
						attempt = string.Empty;
						if (attempts != null) {
							for (int index2 = 0; index2 < attempts.Count; index2++) {
								attempt += Convert.ToInt32 (attempts [index2]).ToString();
								attempt += " : ";
							}
						}
						break;
					}
				}
			}
		}
		return attempt;
	}

	/// <summary>
	/// With an existing entry, a positive count replaces level_count and saves, while zero or less
	/// removes the whole easy-levels entry. Without an entry, a positive count creates
	/// [{level_count:count}] through updateData, which appends the campaign dictionary.
	/// </summary>
	public void updateEasyLevelCount(int count)
	{
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eEasyLevels);
		if(typeStr != string.Empty)
		{
			if (mRobinDetails.ContainsKey (typeStr)) {
		
				List<object> dataList = mRobinDetails [typeStr] as List<object>;
				for (int index = 0; index < dataList.Count; index++) {
					Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
					if (dataDictForData != null) {
						if (dataDictForData.ContainsKey ("level_count")) {
							dataDictForData ["level_count"] = count;
							if (count > 0) {
								// Add appends a second reference at the end, and RemoveAt(index)
								// drops the original slot, which moves the dictionary to the end
								// of the list. The break that follows keeps the shifted indices
								// from mattering.
								dataList.Add (dataDictForData);
								dataList.RemoveAt (index);
								SaveToFile ();
							} else {
								removeDataOfType (Almevia.RobinHoodConfigType.eEasyLevels);
							}			
							break;
						}
					}
				}
			} 
			else if (count > 0) {
				Dictionary<string,object> dataDictForData = new Dictionary<string, object> ();
				dataDictForData.Add ("level_count", count);
				List<object> dataList = new List<object> ();
				dataList.Add (dataDictForData);
				updateData (Almevia.RobinHoodConfigType.eEasyLevels, dataList,"123");
			}
		}
	}

	/// <summary>
	/// Uses up the first attempt value on each call: [5,3] is saved as [3], and the next call
	/// empties the list and removes the whole entry. An unreadable attempts_order also removes the
	/// entry.
	/// </summary>
	public void updateCustomMaxAttempts()
	{
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			List<object> dataList = mRobinDetails[typeStr] as List<object>;
				if (dataList != null) 
				{
				for (int index = 0; index < dataList.Count; index++) {
					Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
					if (dataDictForData.ContainsKey ("attempts_order")) {
						List<object> attemptsObjectList = dataDictForData ["attempts_order"] as List<object>;
						List<int> attempts = null;
						if (attemptsObjectList != null) 
						{
							attempts = new List<int>();
							for (int index2 = 0; index2 < attemptsObjectList.Count; index2++) 
							{
								if (attemptsObjectList [index2] != null) 
								{
									attempts.Add (Convert.ToInt32(attemptsObjectList [index2]));
								}
							}
						} 
						else 
						{
							attempts = dataDictForData ["attempts_order"] as List<int>;
						}
						if (attempts != null) {
							if(attempts.Count > 0)
							{
								attempts.RemoveAt (0);
							}

							if (attempts.Count > 0) {
								// A List<int> is stored here, and the reparse in SaveToFile turns
								// it back into a List<object>.
								dataDictForData ["attempts_order"] = attempts;
								SaveToFile ();
							} 
							else 
							{
								removeDataOfType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
							}
						}
						else
						{
							removeDataOfType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns duration_in_minutes from the first list element that has it, or 0 when absent.
	/// </summary>
	public int unlimitedLivesDuration()
	{
		int duration = 0;
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eUnlimitedLives);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			List<object> dataList = mRobinDetails[typeStr] as List<object>;
			for (int index = 0; index < dataList.Count; index++) {
				Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
				if (dataDictForData != null) {
					if (dataDictForData.ContainsKey ("duration_in_minutes")) {
						duration = Convert.ToInt32 (dataDictForData["duration_in_minutes"]);
						break;
					}
				}
			}
		}
		return duration;
	}

	/// <summary>
	/// Each key other than campaignId is read as an integer reward type, and its value as an
	/// amount; amounts of zero or less are skipped. {"2":10,"5":0,"campaignId":"7"} gives rewards
	/// {2:10} with campaign 7. A non-numeric key or value makes Convert.ToInt32 throw.
	/// </summary>
	public void AssignRobinhoodFreeCredit()
	{
		Dictionary<Almevia.AppleWatchRewardType, int> robinHoodFreeCredit = null;
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eFreeCredit);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) {
		
			Dictionary<string,object> freeCreditDetails = mRobinDetails [typeStr] as Dictionary<string, object>;
			if (freeCreditDetails != null) 
			{
				int freeCredit = 0;
				int campaignId = 0;
				string robinOfferTitle = "churn_offer_title";
				string robinOfferDesc = "churn_offer_desc";
				robinHoodFreeCredit = new Dictionary<Almevia.AppleWatchRewardType, int> ();
				foreach (KeyValuePair<string, object> entry in freeCreditDetails) {
					freeCredit = Convert.ToInt32 (entry.Value);
					if (entry.Key == "campaignId") 
					{
						campaignId = freeCredit;
					} 
					else if (freeCredit > 0) {
						robinHoodFreeCredit.Add ((Almevia.AppleWatchRewardType)Convert.ToInt32 (entry.Key), freeCredit);
					}
				}
				// The holder is only set when at least one positive reward was found, so otherwise
				// it keeps any earlier value.
				if (robinHoodFreeCredit.Count > 0) {
					FreeCredit robinHoodFreeCreditclass = new FreeCredit (campaignId, robinOfferTitle, robinOfferDesc, FreeCreditType.eRobinHoodFreeCredit, robinHoodFreeCredit);
					RYRemyExtraDataHolderManager.SharedInstance ().FREE_CREDIT_DATA_ROBINHOOD = robinHoodFreeCreditclass;
				}
			}
		}
	}

	/// <summary>
	/// Subtracts one minute per call. A duration of 2 is saved as 1, and the next call reaches 0
	/// and removes the whole entry; while positive, the dictionary is moved to the end of the list
	/// as in updateEasyLevelCount.
	/// </summary>
	public void updateUnlimitedLives()
	{
		string typeStr = getStringForType (Almevia.RobinHoodConfigType.eUnlimitedLives);
		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{

			List<object> dataList = mRobinDetails [typeStr] as List<object>;
			for (int index = 0; index < dataList.Count; index++) {
				Dictionary<string, object> dataDictForData = dataList[index] as Dictionary<string, object>;
				if (dataDictForData != null) {
					if (dataDictForData.ContainsKey ("duration_in_minutes")) {
						int duration = Convert.ToInt32 (dataDictForData["duration_in_minutes"]);
						duration = duration - 1;
						dataDictForData ["duration_in_minutes"] = duration;
						if (duration > 0) {
							dataList.Add (dataDictForData);
							dataList.RemoveAt (index);
							SaveToFile ();
						} 
						else 
						{
							removeDataOfType (Almevia.RobinHoodConfigType.eUnlimitedLives);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Saves even when there was nothing to remove.
	/// </summary>
	public void removeDataOfType(Almevia.RobinHoodConfigType type)
	{
		string typeStr = getStringForType (type);

		if (typeStr != string.Empty && mRobinDetails.ContainsKey (typeStr)) 
		{
			mRobinDetails.Remove (typeStr);
		}
		SaveToFile ();
	}

	private void SaveToFile()
	{
		// persistentDataPath is Unity's per-application writable directory.
		string path = UnityEngine.Application.persistentDataPath;
		byte[] tempData = RYUtilities.GetUTF8EncodedBytes(MiniJSON.Json.Serialize(mRobinDetails));
		RYUtilities.SaveToFile ("robin_config", tempData, path, true);
		// Reparsing right after the write keeps the in-memory dictionary identical to the
		// serialized form, with typed lists turned back into List<object>.
		LoadRobinhoodDectnFromFile ();
	}
	
}
