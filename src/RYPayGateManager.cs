/*
 * Answers questions about pay gates, levels that need currency or chef progress before they open,
 * from the dictionary in RYConfigManager.PayGateDetails. Its "paygates" entry maps keys of the
 * form "level_N" to a level dictionary holding price, currency_type and a list of condition
 * dictionaries. Each public query rebuilds the key from a level number, walks the conditions in
 * configuration order, and switches on condition_type to private helpers that read count, level or
 * chef_id and compare them with player progress from RYChefDetailManager and RYUserConfigManager.
 * The count, limit and status lists get one entry per condition, so they line up index for index.
 * The sub-type and string lists leave some conditions out and can be shorter. No per-level state
 * is cached, so each call reads the configuration again.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;

public class RYPayGateManager : System.IDisposable {
	/// <summary>
	/// Created on the first SharedInstance call and reused afterwards; the private constructor
	/// leaves that accessor as the only way to get an instance.
	/// </summary>
	private static RYPayGateManager m_manger;
	
	/// <summary>
	/// Key names used to read the configuration: kPaygates names the top-level map of levels,
	/// kPrice and kCurrencytype are read from a level entry, and kConditionType, kCount, kLevel and
	/// kChefId are read from one condition.
	/// </summary>
	string kPaygates = "paygates";
	string kPrice = "price";

	string kCount = "count";
	string kConditionType = "condition_type";
	string kChefBoxId = "id";
	string kCurrencytype = "currency_type";

	string kLevel = "level";

	string kConditions = "conditions";
	string kChefId = "chef_id";
	
	/// <summary>
	/// condition_type is stored as an integer and cast to this enum, so the declaration order is
	/// the encoding: 0 unlock characters, 1 upgrade characters, 2 unlock chef boxes, 3 upgrade a
	/// specific chef.
	/// </summary>
	public enum PayGateConditionType
	{
		eUnlockCharacters,
		eUpgradeCharacters,
		eUnlockChefBoxes,
		eUpgradeSpecificChef
	};

	private RYPayGateManager()
	{
	
	}

	public static RYPayGateManager SharedInstance()
	{
		if(m_manger==null)
		{
			m_manger = new RYPayGateManager();
		}
		return m_manger;
	}





	/// <summary>
	/// Gives eStars when there is no config, no paygates map or no entry for the level. Otherwise
	/// it casts the integer currency_type, for example levelNo 12 reads
	/// paygates["level_12"]["currency_type"].
	/// </summary>
	public Almevia.CurrencyType currencyTypeOfPayGate(int levelNo)
	{
		Almevia.CurrencyType  currencyType  = Almevia.CurrencyType.eStars;
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				// The level entry is indexed directly, so a matching entry must carry
				// currency_type or the lookup throws.
				currencyType = (Almevia.CurrencyType)System.Convert.ToInt32(perticularLevel[kCurrencytype]);
			}
		}
		
		
		return currencyType;
	}

	/// <summary>
	/// Builds the player's current progress, one int per condition in configuration order. Chef-box
	/// conditions add 0, so index i here matches index i of getConditionsLimit and
	/// conditionsStatus.
	/// </summary>
	public List<int> getConditionsCompleteCount(int levelNo)
	{
		List<int>  conditionsCompleteCount  = new List<int> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				// Every level entry reached here must have a conditions list, because the loop
				// below uses it without a null check.
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{

					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					

					// Convert.ToInt32 accepts any boxed numeric type, so condition_type works
					// whether the parser produced an int, a long or a double.
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					int completeCount=0;
					
					switch(conditionType)
					{
					
					case PayGateConditionType.eUnlockCharacters:{
						// Progress for an unlock condition is the total number of unlocked chefs,
						// regardless of the condition's count.
						completeCount = totalNumberOfChefsUnlocked();
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						completeCount = getUpgradeCharactesCompleteCount(aCondition);
						}
						break;
							
					case PayGateConditionType.eUpgradeSpecificChef:
						{
							// Progress for a specific-chef condition is that chef's current evolve
							// level, which is compared with the condition's level.
							completeCount = GetUpgradeCompleteSpecificChef(aCondition);
						}
						break;
						
					}
					// The add comes after the switch, so conditions with no handled case still
					// produce an entry and the list stays aligned.
					conditionsCompleteCount.Add(completeCount);
				}
				
			}
		}
		
		
		
		return conditionsCompleteCount;
	}
	
	/// <summary>
	/// Reads the gate for the level after the ones recorded in LevelProgress; with 7 entries it
	/// looks at "level_8". It returns the chef_id of the condition at indexVal only if that
	/// condition is eUpgradeSpecificChef and has chef_id. In every other case, including an index
	/// past the end, it returns eBob.
	/// </summary>
	public ChefType GetUpgradeChefID(int indexVal)
	{
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey, RYUserConfigManager.SharedInstance().LevelProgress.Count+1);
		
		ChefType  chefID  = ChefType.eBob;
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data != null && data.ContainsKey(kPaygates))
		{
			Dictionary<string, object> paygates = data[kPaygates] as Dictionary<string, object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string, object> perticularLevel = paygates[payGateKey] as Dictionary<string, object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i = 0; i < conditions.Count; i++)
				{
					// The loop visits every condition but acts only on the one at indexVal; the
					// continue below skips just the rest of that iteration.
					if(indexVal == i)
					{
						Dictionary<string, object> aCondition = conditions[i] as Dictionary<string, object>;
						
						
						PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
						
						if(conditionType != PayGateConditionType.eUpgradeSpecificChef)
						{
							continue;
						}
						
						if(aCondition.ContainsKey(kChefId))
						{
							chefID = (Almevia.ChefType)System.Convert.ToInt32(aCondition[kChefId]);
						}
						
					}
				}
				
			}
		}
		
		
		
		return chefID;
	}
	
	/// <summary>
	/// Builds the target for each condition: count for unlock and upgrade conditions, level for a
	/// specific chef, 0 for chef boxes. For {condition_type:1, count:3, level:5} the limit is 3,
	/// and the matching complete count is the number of unlocked chefs at evolve level 5 or higher.
	/// </summary>
	public List<int> getConditionsLimit(int levelNo)
	{
		List<int>  conditionsLimit  = new List<int> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;


				for(int i=0;i<conditions.Count;i++)
				{
					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					int limit=0;
					
					switch(conditionType)
					{
						
					case PayGateConditionType.eUnlockCharacters:{
						limit = getUnlockCharactesLimit(aCondition);
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						limit = getUpgradeCharactesLimit(aCondition);
						}
						break;
						
					case PayGateConditionType.eUpgradeSpecificChef:{
						limit = getUpgradeSpecificCharactesLimit(aCondition);
						
                        }
						break;
					
					}
					conditionsLimit.Add(limit);
				}
			}
		}
		
		
		
		return conditionsLimit;
	}
	
	/// <summary>
	/// One completion flag per condition, aligned with the count and limit lists. Chef-box
	/// conditions are always false.
	/// </summary>
	public List<bool> conditionsStatus(int levelNo)
	{
		List<bool>  conditionsLimit  = new List<bool> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{
					
					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					
					
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					bool status=false;
					
					switch(conditionType)
					{
						
					case PayGateConditionType.eUnlockCharacters:{
						status = getUnlockCharactesStatus(aCondition);
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						status = getUpgradeCharactesStatus(aCondition);
						}
						break;
						
					case PayGateConditionType.eUpgradeSpecificChef:{
						status = GetUpgradeCompleteStatusSpecificChef(aCondition);
						
						}
						break;
					
					}
					conditionsLimit.Add(status);
				}
			}
		}
		
		
		
		return conditionsLimit;
	}


	/// <summary>
	/// Gives unlock conditions their count, upgrade conditions their level, and specific-chef
	/// conditions a constant 1 added after the switch. Chef-box conditions add nothing, so for
	/// [unlock count 4, chef boxes, upgrade count 2 level 3] the result is [4, 3] and indices shift
	/// past the chef-box entry.
	/// </summary>
	public List<int> getTotalPaygateCondtionSubTypes(int levelNo)
	{
		List<int> conditionSubTypes = new List<int>();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;


		if(data != null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{
					
					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					string formattedString = string.Empty;
					
					switch(conditionType)
					{
						
					case PayGateConditionType.eUnlockCharacters:{
						conditionSubTypes.Add(getSubTypeUnlockCharactes(aCondition));
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						conditionSubTypes.Add(getSubTypeForUpgradeCharactes(aCondition));
						
						}
						break;
						
					case PayGateConditionType.eUpgradeSpecificChef:{
						
						}
						break;
						
					};
					
					if(conditionType == PayGateConditionType.eUpgradeSpecificChef)
					{
						conditionSubTypes.Add(1);
					}
					
				}
			}
		}
		
		
		return conditionSubTypes;
	}
	



	/// <summary>
	/// Gives the raw type of every condition in order, one entry each, so callers can tell which
	/// kind each aligned count, limit or status entry belongs to.
	/// </summary>
	public List<PayGateConditionType> getTotalPaygateCondtionTypes(int levelNo)
	{
		List<PayGateConditionType>  conditionTypes  = new List<PayGateConditionType> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{
					
					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					string formattedString = string.Empty;
					conditionTypes.Add(conditionType);
				}
			}
		}
		
		
		return conditionTypes;
	}

	/// <summary>
	/// Gives the localized templates for unlock and upgrade conditions with their placeholders
	/// unfilled. The specific-chef helper already fills in the chef name and level.
	/// </summary>
	public List<string> getTotalUnFormattedConditionsString(int levelNo)
	{
		List<string>  conditionsStrings  = new List<string> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{
					
					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					string formattedString = string.Empty;
					
					switch(conditionType)
					{
						
					case PayGateConditionType.eUnlockCharacters:{
						formattedString = getUnFormattedStringForUnlockCharactes(aCondition);
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						formattedString = getUnFormattedStringForUpgradeCharactes(aCondition);
						}
						break;
						
					case PayGateConditionType.eUpgradeSpecificChef:{
						formattedString = getUnFormattedStringForUpgradeSpecificCharactes(aCondition);
						
						}
						break;
						
					};
					
					// Empty results, such as those of chef-box conditions, are dropped, so this
					// list need not line up with the per-condition count lists.
					if(formattedString != string.Empty)
					{
						conditionsStrings.Add(formattedString);
					}
				}
			}
		}
		
		
		return conditionsStrings;
	}

	/// <summary>
	/// Same walk as getTotalUnFormattedConditionsString, but the unlock and upgrade templates are
	/// filled with their count and level.
	/// </summary>
	public List<string> getTotalContiditionsString(int levelNo)
	{
		List<string>  conditionsStrings  = new List<string> ();
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				List<object> conditions = perticularLevel[kConditions] as List<object>;
				
				
				for(int i=0;i<conditions.Count;i++)
				{

					Dictionary<string,object> aCondition = conditions[i] as Dictionary<string,object>;
					PayGateConditionType conditionType = (PayGateConditionType)System.Convert.ToInt32(aCondition[kConditionType]);
					
					string formattedString = string.Empty;
					
					switch(conditionType)
					{
					
					case PayGateConditionType.eUnlockCharacters:{
						formattedString = getStringForUnlockCharactes(aCondition);
						}
						break;
						
					case PayGateConditionType.eUnlockChefBoxes:{
						}
						break;
						
					case PayGateConditionType.eUpgradeCharacters:{
						formattedString = getStringForUpgradeCharactes(aCondition);

						}
						break;
						
					case PayGateConditionType.eUpgradeSpecificChef:{
						// The specific-chef helper already returns a filled-in string, so both
						// string builders share it.
						formattedString = getUnFormattedStringForUpgradeSpecificCharactes(aCondition);

						}
						break;
						
					};
					
					// Empty strings are skipped, as in the unformatted variant.
					if(formattedString != string.Empty)
					{
						conditionsStrings.Add(formattedString);
					}
				}
			}
		}
		
		
		return conditionsStrings;
	}
	
	
	/// <summary>
	/// Counts the ids from GetAllChefIds for which IsCharacterUnlocked is true; a null id list
	/// gives 0.
	/// </summary>
	public int totalNumberOfChefsUnlocked()
	{
		List<int> chefIDs = RYChefDetailManager.SharedInstance().GetAllChefIds();
		List<int> chefsUnlockedCount = new List<int>();
		if(chefIDs!=null)
		{
			for(int i=0;i<chefIDs.Count;i++)
			{
				if(RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefIDs[i]))
				{
					chefsUnlockedCount.Add(chefIDs[i]);
				}
			}
		}
		
		return chefsUnlockedCount.Count;
	}
	
	/// <summary>
	/// Counts unlocked chefs whose evolve level is at least level. With unlocked chefs at levels 2,
	/// 4 and 5 and level 4, the result is 2.
	/// </summary>
	public int totalNumberOfChefsReachedUpgradeLevel(int level)
	{

		List<int> chefIDs = RYChefDetailManager.SharedInstance().GetAllChefIds();
		List<int> chefsUnlockedCount = new List<int>();
		if(chefIDs!=null)
		{
			for(int i=0;i<chefIDs.Count;i++)
			{
				if(RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefIDs[i]))
				{
					chefsUnlockedCount.Add(chefIDs[i]);
				}
			}
		}


		List<int> chefsReachedLevel = new List<int>();
		for(int i=0;i<chefsUnlockedCount.Count;i++)
		{
			
			// Chef ids from GetAllChefIds are cast straight to ChefType to look up the evolve
			// level.
			int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefsUnlockedCount[i]);
			if(evolveLevel >= level)
			{
				chefsReachedLevel.Add(chefsUnlockedCount[i]);
			}
		}
		
		return chefsReachedLevel.Count;
	}
	
	
	
	
	
	/// <summary>
	/// Returns the level's price as a long, or 0 when the level has no gate; a matching entry must
	/// carry price.
	/// </summary>
	public long currencyCountToUnlock(int  levelNo)
	{
		long  currencyAmount  = 0;
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		
		if(data!=null && data.ContainsKey(kPaygates))
		{
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates.ContainsKey(payGateKey))
			{
				Dictionary<string,object> perticularLevel = paygates[payGateKey] as Dictionary<string,object>;
				currencyAmount = System.Convert.ToInt64(perticularLevel[kPrice]);
			}
		}
		
		return currencyAmount;
	}



	
	/// <summary>
	/// Saves the unlock through RYUserConfigManager without checking that the level has a gate in
	/// the configuration.
	/// </summary>
	public void unlockPayGate(int levelNo)
	{
		RYUserConfigManager.SharedInstance().saveUnlockedPayGate(levelNo);
	}

	public bool isPaygateUnlocked(int levelNo)
	{
		return RYUserConfigManager.SharedInstance().isPayGateUnlocked(levelNo);
	}





	/// <summary>
	/// Returns the condition's level, 0 if absent; this is the value
	/// getTotalPaygateCondtionSubTypes reports for upgrade conditions.
	/// </summary>
	int getSubTypeForUpgradeCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}

		
		// Picks the singular template when count is 0 or 1 and the plural one otherwise.
		if(count <=1)
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chef_level");
		}
		else
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chefs_level");
		}
		conditionString = string.Format(conditionString,count,level);
		return level;
	}
	
	/// <summary>
	/// Picks the same singular or plural template as getStringForUpgradeCharactes but leaves its
	/// {0} and {1} placeholders unfilled.
	/// </summary>
	string getUnFormattedStringForUpgradeCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}

		
		
		if(count <=1)
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chef_level");
		}
		else
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chefs_level");
		}
		conditionString = conditionString;
		return conditionString;
	}
	string getStringForUpgradeCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}

		
		
		if(count <=1)
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chef_level");
		}
		else
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chefs_level");
		}
		// {0} becomes the chef count and {1} the level, for example count 3 and level 5 with the
		// plural template.
		conditionString = string.Format(conditionString,count,level);
		return conditionString;
	}

	/// <summary>
	/// The target of an upgrade condition is its count, the number of chefs that must reach the
	/// level; 0 if absent.
	/// </summary>
	int  getUpgradeCharactesLimit(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}
		int limit = count;
		return limit;
	}

	bool getUpgradeCharactesStatus(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		
		
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}



		// True once at least count unlocked chefs are at evolve level level or higher. A missing
		// count is 0, which makes the condition true at once.
		bool status = (totalNumberOfChefsReachedUpgradeLevel(level)>=count);
		return status;
	}

	int getUpgradeCharactesCompleteCount(Dictionary<string,object> condition)
	{
		int count=0;
		
		int level=0;
		

		
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}
		// Progress is the number of chefs that have reached the level; count only sets the target
		// and is not used here.
		int completeCount = totalNumberOfChefsReachedUpgradeLevel(level);

		return completeCount;
	}

	/// <summary>
	/// Returns the chef's evolve level, or 0 for a null condition. A missing chef_id becomes 0, the
	/// ChefType with value 0. The level read here is not compared; comparing it is left to
	/// GetUpgradeCompleteStatusSpecificChef.
	/// </summary>
	int GetUpgradeCompleteSpecificChef(Dictionary<string, object> condition)
	{
		int chefID = 0;
		int level = 0;
		int upgradeCount = 0;

		if(condition != null)
		{
			if(condition.ContainsKey(kChefId))
			{
				chefID = System.Convert.ToInt32(condition[kChefId]);
			}

			if(condition.ContainsKey(kLevel))
			{
				level = System.Convert.ToInt32(condition[kLevel]);
			}

			upgradeCount = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(((ChefType)chefID));
		}

		return upgradeCount;
	}

	/// <summary>
	/// True when the chef's evolve level is at least the condition's level, for example an evolve
	/// level of 3 against level 3; a null condition gives false.
	/// </summary>
	bool GetUpgradeCompleteStatusSpecificChef(Dictionary<string, object> condition)
	{
		int chefID = 0;
		int level = 0;
		bool isCompleted = false;

		if(condition != null)
		{
			if(condition.ContainsKey(kChefId))
			{
				chefID = System.Convert.ToInt32(condition[kChefId]);
			}
			
			if(condition.ContainsKey(kLevel))
			{
				level = System.Convert.ToInt32(condition[kLevel]);
			}

			int upgradeCount = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(((ChefType)chefID));

			if(upgradeCount >= level)
			{
				isCompleted = true;
			}
		}
		
		return isCompleted;
	}

	/// <summary>
	/// Builds the specific-chef text. It takes the chef's name key from the chef data, localizes
	/// it, and formats the template with {0} as the name and {1} as the level. A null condition
	/// gives an empty string, which both list builders drop.
	/// </summary>
	string getUnFormattedStringForUpgradeSpecificCharactes(Dictionary<string,object> condition)
	{
		int chefID = 0;
		
		int level=0;
		
		string conditionString = string.Empty;

		if(condition!=null)
		{
			if(condition.ContainsKey(kChefId))
			{
				chefID = System.Convert.ToInt32(condition[kChefId]);
			}
			
			if(condition.ContainsKey(kLevel))
			{
				level = System.Convert.ToInt32(condition[kLevel]);
			}


			string formatString = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_specificchef_level");
			string chefNameLocalizationKey = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefID,ChefParam.eChefName).ToString();
			string chefName = RYLocalizationManager.SharedInstance().getLocalizedString(chefNameLocalizationKey);
			conditionString = string.Format(formatString,chefName,level);

			
		}
		return conditionString;
	}
	
	/// <summary>
	/// The target of a specific-chef condition is the evolve level to reach, 0 if absent.
	/// </summary>
	int  getUpgradeSpecificCharactesLimit(Dictionary<string,object> condition)
	{
		int level=0;
		
		if(condition!=null && condition.ContainsKey(kLevel))
		{
			level = System.Convert.ToInt32(condition[kLevel]);
		}

		return level;
	}

	

	/// <summary>
	/// True once the number of unlocked chefs reaches count, for example 5 unlocked against a count
	/// of 4.
	/// </summary>
	bool getUnlockCharactesStatus(Dictionary<string,object> condition)
	{
		int count=0;
		
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		bool status = (totalNumberOfChefsUnlocked()>=count);
		return status;
	}

	/// <summary>
	/// The target of an unlock condition is its count, 0 if absent.
	/// </summary>
	int getUnlockCharactesLimit(Dictionary<string,object> condition)
	{
		int count=0;
		
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		int limit = count;
		return limit;
	}



	/// <summary>
	/// Returns the unlock count as the sub-type, 0 if absent.
	/// </summary>
	int getSubTypeUnlockCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		return count;
	}

	/// <summary>
	/// Uses the singular template for count 0 or 1 and the plural one otherwise, with {0} filled by
	/// count.
	/// </summary>
	string getStringForUnlockCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(count <=1)
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("unlock_chef");
		}
		else
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("unlock_chefs");
		}
		conditionString = string.Format(conditionString,count);
		return conditionString;
	}
	
	/// <summary>
	/// Same template choice as getStringForUnlockCharactes, returned unformatted.
	/// </summary>
	string getUnFormattedStringForUnlockCharactes(Dictionary<string,object> condition)
	{
		int count=0;
		
		string conditionString = string.Empty;
		if(condition!=null && condition.ContainsKey(kCount))
		{
			count = System.Convert.ToInt32(condition[kCount]);
		}
		
		if(count <=1)
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("unlock_chef");
		}
		else
		{
			conditionString = RYLocalizationManager.SharedInstance().getLocalizedString("unlock_chefs");
		}
		conditionString = conditionString;
		return conditionString;
	}

	/// <summary>
	/// True only when a "level_N" entry exists. Unlike most queries here, it also tolerates a
	/// paygates value that is not a dictionary.
	/// </summary>
	public bool isPayGateLevel(int levelNo)
	{
		bool payGateLevel  = false;
		string payGateKey = "level_{0}";
		payGateKey = string.Format(payGateKey,levelNo);
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		if(data!=null && data.ContainsKey(kPaygates) )
		{

			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates!=null && paygates.ContainsKey(payGateKey))
			{
				payGateLevel = true;
			}
		}
		
		return payGateLevel;
	}
	
	/// <summary>
	/// Lists the level numbers of all configured gates, in dictionary enumeration order, not
	/// sorted.
	/// </summary>
	public List<int> PayGateLevel()
	{
		List<int> payGateLevelList  = new List<int> ();
		
		Dictionary<string,object> data = RYConfigManager.SharedInstance().PayGateDetails;
		if(data!=null && data.ContainsKey(kPaygates) )
		{
			
			Dictionary<string,object> paygates = data[kPaygates] as Dictionary<string,object>;
			if(paygates!=null)
			{
				foreach(KeyValuePair<string,object> entry in paygates)
				{
					string stageName = entry.Key;
					// "_"[0] is the underscore character, so "level_12" splits into "level" and
					// "12", and 12 is added. Each key needs an underscore followed by a number, or
					// the index or the conversion throws.
					string[] seperatedStage = stageName.Split(new char[]{"_"[0]});
					
					string stageNumber  = seperatedStage[1];
					
					payGateLevelList.Add(System.Convert.ToInt32(stageNumber));
				
				}
			}
		}
		
		return payGateLevelList;
	}
	
	#region IDisposable implementation
	/// <summary>
	/// Holds no resources, so there is nothing to release.
	/// </summary>
	public void Dispose ()
	{
		
	}
	#endregion
}
