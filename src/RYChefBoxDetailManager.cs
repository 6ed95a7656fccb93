/*
 * Gives lazily created singleton access to chef box settings read from the config manager's
 * ChefBoxDetails dictionary. That dictionary is keyed by a ChefBoxes value's integer as a string,
 * and each entry is itself a string-keyed dictionary. GetChefBoxData maps a ChefBoxParam to its
 * key and looks the value up, returning null if any level is absent. GetMaxCards and
 * GetProbabilityCards go one level deeper, keyed by the skill card type's integer, and fall back
 * to 0 and 1.0. The dictionary reference is cached at construction, so UpdateConfig must be called
 * to pick up config changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;

public class RYChefBoxDetailManager 
{
	private static RYChefBoxDetailManager mGlobalRef;

	private Dictionary<string, object> mBoxDetails;

	private RYChefBoxDetailManager ()
	{
		mBoxDetails = RYConfigManager.SharedInstance().ChefBoxDetails;
	}
	
	/// <summary>
	/// For returing the singleton Instance
	/// </summary>
	/// <returns></returns>
	public static RYChefBoxDetailManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYChefBoxDetailManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// Returns the config key for a parameter, or null for any value not listed here.
	/// </summary>
	private string GetKeyFromParam(ChefBoxParam inParam)
	{
		string lKey = null;
		
		switch(inParam)
		{
		case ChefBoxParam.eChefBoxName:
			lKey = "name";
			break;
		case ChefBoxParam.eChefBoxStarCount:
			lKey = "star_count";
			break;
		case ChefBoxParam.eChefBoxReplenishTime:
			lKey = "replenish_time";
			break;
		case ChefBoxParam.eChefBoxIsFree:
			lKey = "is_free";
			break;
		case ChefBoxParam.eChefBoxMaxCards:
			lKey = "max_cards";
			break;
		case ChefBoxParam.eChefBoxProbabilityCards:
			lKey = "probability_cards";
			break;
		}
		
		return lKey;
	}

	public object GetChefBoxData(ChefBoxes inBox, ChefBoxParam inParam)
	{
		object lObject = null;
		string lParamKey = GetKeyFromParam(inParam);

		Dictionary<string,object> lDetailDictionary = null;
		// For example, a box whose enum value is 2 is looked up under the key "2".
		string keyId = ((int)inBox).ToString();
		if(!RYUtilities.isGameObjectNull(mBoxDetails) && mBoxDetails.ContainsKey(keyId))
		{
			lDetailDictionary = mBoxDetails[keyId] as Dictionary<string,object>;
		
			if(lDetailDictionary != null && lDetailDictionary.ContainsKey(lParamKey))
			{
				lObject = lDetailDictionary[lParamKey];
			}
		}

		return lObject;
	}

	public int GetMaxCards(ChefBoxes inBox, SkillCardType inSkillType)
	{
		int lCount = 0;
		Dictionary<string, object> lMaxCardDictionary = GetChefBoxData(inBox, ChefBoxParam.eChefBoxMaxCards) as Dictionary<string, object>;

		string lTypeString = ((int)inSkillType).ToString();

		if(lMaxCardDictionary != null && lMaxCardDictionary.Count > 0 && lMaxCardDictionary.ContainsKey(lTypeString))
		{
			lCount = Convert.ToInt32(lMaxCardDictionary[lTypeString]);
		}

		return lCount;
	}

	public float GetProbabilityCards(ChefBoxes inBox, SkillCardType inSkillType)
	{
		// Stays 1.0 when the box, its probability table or the skill type's entry is missing.
		float lValue = 1.0f;
		Dictionary<string, object> lProbabilityDictionary = GetChefBoxData(inBox, ChefBoxParam.eChefBoxProbabilityCards) as Dictionary<string, object>;
		
		string lTypeString = ((int)inSkillType).ToString();
		
		if(lProbabilityDictionary != null && lProbabilityDictionary.Count > 0 && lProbabilityDictionary.ContainsKey(lTypeString))
		{
			lValue = (float)Convert.ToDouble(lProbabilityDictionary[lTypeString]);
		}

		return lValue;
	}

	public void UpdateConfig()
	{
		mBoxDetails = RYConfigManager.SharedInstance().ChefBoxDetails;
	}

}
