/*
 * Answers questions about chefs and their boosters using config dictionaries from RYConfigManager,
 * combined with the player's progress from RYUserConfigManager. Chef records are keyed by chef ID
 * string. Each record holds an upgrade table indexed first by evolve level (1-based, read at list
 * index minus one) and then by upgrade level. Most lookups go through GetChefDataFromParam, which
 * turns a ChefParam into a field name. Thresholds and available levels read from that table are
 * shifted by the level at which the player purchased the chef. The auto-upgrade and unlock pickers
 * keep rotation state in PlayerPrefs, so repeated calls move through chefs.
 * GenerateUpgradeCurrencyRequirement, called directly or through UpdateChefConfig, must run before
 * UPGRADE_CARD_REQUIREMENT holds data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYChefDetailManager
{
    /// <summary>
    /// Created lazily by SharedInstance; every caller shares this one instance and its cached
    /// config references.
    /// </summary>
    private static RYChefDetailManager mGlobalRef;
    /// <summary>
    /// Chef config keyed by chef ID as a string; each value is expected to be a field dictionary
    /// that repeats the ID under "id", which GetChefDataFromParam checks.
    /// </summary>
    private Dictionary<string, object> mChefDetails;
    /// <summary>
    /// Booster config keyed by the numeric strings chosen in GetBoosterDetails; each value is a
    /// list of per-evolve-level dictionaries of text fields.
    /// </summary>
    private Dictionary<string, object> mBoosterDetails;
    /// <summary>
    /// Threshold-to-currency table built by GenerateUpgradeCurrencyRequirement; it stays null until
    /// that method runs, since the constructor does not build it.
    /// </summary>
    private Dictionary<string, object> mUpgradeCardData;
    /// <summary>
    /// Chef types treated as seasonal by IsSeasonalChef, which the purchase and display checks use
    /// to keep these chefs out of the normal purchase offers. Public and mutable, so entries can be
    /// changed at runtime.
    /// </summary>
    public List<ChefType> m_seasonalChefsList = new List<ChefType> { ChefType.eElf };
	#region properties
    /// <summary>
    /// Null until GenerateUpgradeCurrencyRequirement has run; hands out the live table itself.
    /// </summary>
    public Dictionary<string,object> UPGRADE_CARD_REQUIREMENT
    {
        get{ return mUpgradeCardData; }
    }
    #endregion

    /// <summary>
    /// Caches the config dictionaries current at construction; later config reloads reach this
    /// object only through UpdateChefConfig and updateChefBoosterConfig.
    /// </summary>
    private RYChefDetailManager()
    {
        mChefDetails = RYConfigManager.SharedInstance().ChefDetails;
        mBoosterDetails = RYConfigManager.SharedInstance().ChefBoosterDetails;
    }
    public static RYChefDetailManager SharedInstance()
    {
        // The instance is created on the first call, so RYConfigManager should have its chef
        // config loaded before anything first touches this manager.
        if(mGlobalRef == null)
        {
            mGlobalRef = new RYChefDetailManager();
        }
        return mGlobalRef;
    }

    public bool IsSeasonalChef(ChefType typ)
    {
        bool res = false;
        // Linear scan over a short list; a match ends the loop early.
        for (int nI = 0, nLen = m_seasonalChefsList.Count; nI < nLen; nI++) 
        {
            if(typ == m_seasonalChefsList[nI])
            {
                res = true;
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Looks up a localized text field for a booster at an evolve level. The booster chooses the
    /// key in the booster config, the param chooses the field name, and evolveLevel is used as a
    /// 0-based index clamped to the last entry: with three entries, evolveLevel 5 reads index 2 and
    /// evolveLevel 1 reads index 1. When the key or list is missing, the empty string still passes
    /// through localization.
    /// </summary>
    public string GetBoosterDetails(IngredientBoosters booster, BoosterParam param, int evolveLevel)
	{
		string retVal = string.Empty;
		
        //! which indicate which special booster
		IngredientBoosters type = booster;
		string keyData = "1";
		// These numbers match the booster_type values decoded by
		// GetChefIngredientBoosterFromBoosterType, so both parts of the config share one
		// numbering; any booster not listed falls back to the horizontal booster's entry.
		switch (type)
		{
		case IngredientBoosters.eHorizontalBooster:				keyData = "1";break;
		case IngredientBoosters.eVerticalBooster:				keyData = "2";break;
		case IngredientBoosters.eConverterBooster:				keyData = "3";break;	
		case IngredientBoosters.e3MovesBooster:					keyData = "4";break;	
		case IngredientBoosters.eBomberBooster:					keyData = "5";break;	
		case IngredientBoosters.eCrossBlaster:					keyData = "6";break;	
		case IngredientBoosters.eMultipleIngredientConverter:	keyData = "7";break;
		case IngredientBoosters.ePestBuster:					keyData = "8";break;
		case IngredientBoosters.eExtraMatchBooster:             keyData = "9";break;
		case IngredientBoosters.eIngredientRotator:				keyData = "10";break;	
		case IngredientBoosters.eDiagonalBooster:				keyData = "11";break;
        case IngredientBoosters.eMagicalHatBooster:             keyData = "12";break;
        case IngredientBoosters.eElfBooster:                    keyData = "13";break;
		default:												keyData = "1";break;
		}
		if(mBoosterDetails.ContainsKey(keyData))
		{
			string paramKey = GetKeyFromParam(param);
			//! finding the level detail data
			List<object> levelDetails = mBoosterDetails[keyData] as List<object>;
			int index = -1;
			if(levelDetails != null)
			{
				// An empty list gives Count - 1 = -1, which the next check treats as no data.
				index = levelDetails.Count > evolveLevel ? evolveLevel : levelDetails.Count -1;
			}

			if(index != -1)
			{
				Dictionary<string, object> data = levelDetails[index] as Dictionary<string,object>;			
				retVal = data[paramKey] as string;
			}
		}

        retVal = RYLocalizationManager.SharedInstance().getLocalizedString(retVal);

        return retVal;
	}

	/// <summary>
	/// Returns null for any BoosterParam not handled here.
	/// </summary>
	private string GetKeyFromParam(BoosterParam inParam)
	{
		string key = null;
		switch (inParam) 
		{
		case BoosterParam.eDescription:
		{
			key = "description";
		}break;
		
		case BoosterParam.eName:
		{
			key = "name";
		}break;
		
		case BoosterParam.eStrengthDisplay:
		{
			key = "strength_display";
		}break;
		}
                       
		return key;
	}

	#region chef details
	/// <summary>
	/// Maps each ChefParam to its field name in a chef record; unhandled values yield null, which
	/// then matches no field.
	/// </summary>
	private string GetKeyFromParam(ChefParam inParam)
	{
		string key = null;
		switch (inParam) 
		{
		case ChefParam.eChefID:
		{
			key = "id";
		}break;

        case ChefParam.eIngredientType:
        {
            key = "ingredient_type";
        }break;
            
		case ChefParam.eChefDesc:
		{
			key = "chef_description";
		}break;

		case ChefParam.eChefName:
		{
			key = "name";
		}break;
		
		case ChefParam.eChefUnlockLevel:
		{
			key = "unlock_level";
		}break;

        case ChefParam.eChefOneLiner:
        { 
            key = "one_liner";
        }break;

        case ChefParam.eChefAvailableLevel:
        {
            key = "chef_avl_lvl";
        }break;

        case ChefParam.eChefCards:
        {
            key = "cards";
        }break;
            
        case ChefParam.eChefThrushHold:
        {
            key = "threshold_level";
        }break;

        case ChefParam.eChefSpecialType:
        {
            key = "chef_special_type";
        }break;

        case ChefParam.eChefPurchaseLevel:
        {
            key = "purchase_level";
        }break;
                
        case ChefParam.eChefGroupType:
        {
            key = "group_type";
        }break;

        case ChefParam.ePurchaseCost:
        {
            key = "purchase_cost";
        }break;
                
        case ChefParam.eChefUpgradeLevels:
        {
            key = "upgrade_levels";
        }break;

        case ChefParam.eChefCurrencyValue:
        {
            key = "currency_count";
        }break;                               

        case ChefParam.eBoosterType:
        {
            key = "booster_type";
        }break;

        case ChefParam.eBoosterRange:
        {
            key = "booster_range";
        }break;

        case ChefParam.eBoosterTriggerCount:
        {
            key = "trigger_count";
        }break;
            
        case ChefParam.eChefHitPoint:
        {
            key = "hit_point";
        }
        break;

        // Read in place of booster_range by GetChefUpgradeData when the chef's special type is
        // eSpecial.
        case ChefParam.eSpecialBoosterRange:
        {
            key = "special_booster_offset";
        }break;
        }

		return key;
	}

	/// <summary>
	/// Returns the raw config object for one chef field, or null when the chef config is missing,
	/// the ID is absent, the record's own "id" differs from inID, or the field is absent. Callers
	/// pass the result to Convert.ToInt32, which turns null into 0, so a missing unlock or purchase
	/// level reads as level 0.
	/// </summary>
	public object GetChefDataFromParam(int inID, ChefParam inParam)
	{
		object obj = null;
		string keyUsed = GetKeyFromParam(inParam);
		Dictionary<string,object> chefDetail = null;
		if(!RYUtilities.isGameObjectNull(mChefDetails) && mChefDetails.ContainsKey(inID.ToString()))
		{
			chefDetail = mChefDetails[inID.ToString()] as Dictionary<string,object>;

			// The stored id is compared as well as the dictionary key, so a record filed under a
			// different key than its id is ignored.
			if(chefDetail.ContainsKey("id"))
			{
				int id = Convert.ToInt32(chefDetail["id"]);
				if(id == inID)
				{
					if(chefDetail.ContainsKey(keyUsed))
						obj = chefDetail[keyUsed];
				}
			}
		}

		return obj;
	}

    /// <summary>
    /// Reads an integer field from the upgrade table at an evolve level (1-based) and an upgrade
    /// level (0-based index), returning 0 when nothing is found. The list-size check runs on the
    /// requested upgrade level before it is clamped to the evolve level's maximum.
    /// </summary>
    public int GetChefUpgradeData(int inID, ChefParam inParam, int inUpgradeLevel, int inEvolveLevel)
    {
        int retVal = 0;

        List<object> evolveData = GetChefDataFromParam(inID, ChefParam.eChefUpgradeLevels) as List<object>;
        // Evolve levels are 1-based, so Count >= inEvolveLevel is enough for index inEvolveLevel -
        // 1.
        if (evolveData != null && evolveData.Count >= inEvolveLevel)
        {
            List<object> levelData = evolveData[inEvolveLevel - 1] as List<object>;
            if (levelData != null && levelData.Count > inUpgradeLevel)
            {
                int maxLevelAllowedForEvolve = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(inEvolveLevel);
                // Clamps to the maximum upgrade level configured for this evolve level: requesting
                // upgrade 8 when the evolve level allows 5 reads index 5.
                inUpgradeLevel = (inUpgradeLevel <= maxLevelAllowedForEvolve ? inUpgradeLevel : maxLevelAllowedForEvolve);
                inUpgradeLevel = (inUpgradeLevel != 0 ? inUpgradeLevel : 0);

                Dictionary<string, object> data = levelData[inUpgradeLevel] as Dictionary<string, object>;

                ChefSpecialType chefSpecialType = (ChefSpecialType)Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefSpecialType));

                string key = GetKeyFromParam(inParam); 

                // Special chefs keep their booster range under a separate field, so a range
                // request is redirected for them.
                if (chefSpecialType == ChefSpecialType.eSpecial && inParam == ChefParam.eBoosterRange)
                {
                    key = GetKeyFromParam(ChefParam.eSpecialBoosterRange);
                }

                if (data != null && data.ContainsKey(key))
                {
                    retVal = Convert.ToInt32(data[key]);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Same lookup as GetChefUpgradeCardsThrushHold but for the chef_avl_lvl field. It returns -1
    /// when the field is absent or stored as -1, and otherwise the stored value plus the level at
    /// which the player purchased the chef.
    /// </summary>
    public int GetChefUpgradeAvailableLevel(int inID, int inLevel, int inEvolveLevel)
    {
        int retVal = -1;

        List<object> evolveData = GetChefDataFromParam(inID, ChefParam.eChefUpgradeLevels) as List<object>;
        if (evolveData != null && evolveData.Count >= inEvolveLevel)
        {
            List<object> levelData = null;
            // An evolve level of 0 or below makes the index negative. The throw is swallowed, so
            // levelData stays null and -1 is returned.
            try
            {
                levelData = evolveData[inEvolveLevel - 1] as List<object>;
            }
            catch { }

            int maxLevelAllowedForEvolve = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(inEvolveLevel);
            inLevel = (inLevel <= maxLevelAllowedForEvolve ? inLevel : maxLevelAllowedForEvolve);


            if (levelData != null && levelData.Count > inLevel)
            {
                inLevel = (inLevel != 0 ? inLevel : 0);

                Dictionary<string, object> data = levelData[inLevel] as Dictionary<string, object>;

                string key = GetKeyFromParam(ChefParam.eChefAvailableLevel);

                if (data != null && data.ContainsKey(key))
                {
                    retVal = Convert.ToInt32(data[key]);
                    // A stored -1 is kept as is, so it still means no value after the purchase
                    // offset; any other value is shifted by the chef's purchase level.
                    if (retVal != -1)
                    {
                        retVal = Convert.ToInt32(data[key]) + RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(inID);
                    }
                    else
                    {
                        retVal = Convert.ToInt32(data[key]);
                    }
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Builds one entry for each upgrade index j and evolve level i from 1 to 5 whose threshold is
    /// not -1. The entries are ordered from the highest evoLevel and upLevel down, and the method
    /// returns the upLevel of the first entry whose threshold is at or below level. With thresholds
    /// 10 at evolve 1 upgrade 0, 20 at evolve 1 upgrade 1 and 30 at evolve 2 upgrade 0, level 25
    /// yields upgrade 1. It returns -1 when no threshold has been reached.
    /// </summary>
    public int GetExpectedUpgradeLevelForChefAtLevel(int chefID, int level)
    {
        int retVal = -1;
        List<ChefProDetails> chefDetails = new List<ChefProDetails>();
        for (int i = 1; i <= 5; i++)
        {
            int maxLevelAllowedForEvolve = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(i);
            for (int j = 0; j <= maxLevelAllowedForEvolve; j++)
            {
                // Thresholds already include the chef's purchase level, so level is compared on
                // the same shifted scale.
                int threshold = Convert.ToInt32(SharedInstance().GetChefUpgradeCardsThrushHold(chefID, j, i));
                if (threshold != -1)
                {
                    ChefProDetails proDetail = new ChefProDetails(j, i, threshold, chefID);
                    chefDetails.Add(proDetail);
                }
            }
        }

        // The parameters are named in reverse, so this comparison sorts descending by evoLevel,
        // then descending by upLevel; the first match below is therefore the furthest step
        // reached.
        chefDetails.Sort(delegate (ChefProDetails p2, ChefProDetails p1)
            {
                int retval = p1.evoLevel.CompareTo(p2.evoLevel);
                if (retval == 0)
                    retval = p1.upLevel.CompareTo(p2.upLevel);
                return retval;
            }
        );

        for (int i = 0; i < chefDetails.Count; i++)
        {
            if (chefDetails[i].thresholudLevel <= level)
            {
                retVal = chefDetails[i].upLevel;
                break;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Same search as GetExpectedUpgradeLevelForChefAtLevel but returns the evoLevel of the first
    /// reached entry; in that example, level 25 yields evolve level 1 and level 30 yields 2.
    /// </summary>
    public int GetExpectedEvolveLevelForChefAtLevel(int chefID, int level)
    {
        int retVal = -1;
        List<ChefProDetails> chefDetails = new List<ChefProDetails>();
        for (int i = 1; i <= 5; i++)
        {
            int maxLevelAllowedForEvolve = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(i);
            for (int j = 0; j <= maxLevelAllowedForEvolve; j++)
            {
                int threshold = Convert.ToInt32(SharedInstance().GetChefUpgradeCardsThrushHold(chefID, j, i));
                if (threshold != -1)
                {
                    ChefProDetails proDetail = new ChefProDetails(j, i, threshold, chefID);
                    chefDetails.Add(proDetail);
                }
            }
        }

        chefDetails.Sort(delegate (ChefProDetails p2, ChefProDetails p1)
            {
                int retval = p1.evoLevel.CompareTo(p2.evoLevel);
                if (retval == 0)
                    retval = p1.upLevel.CompareTo(p2.upLevel);
                return retval;
            }
        );

        for (int i = 0; i < chefDetails.Count; i++)
        {
            if (chefDetails[i].thresholudLevel <= level)
            {
                retVal = chefDetails[i].evoLevel;
                break;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Returns the level threshold for reaching upgrade inLevel at evolve inEvolveLevel, or -1 when
    /// the table has no such entry or stores -1. inLevel is first clamped to the evolve level's
    /// maximum. A stored value other than -1 is offset by the chef's purchase level, so stored 12
    /// with purchase level 30 gives 42.
    /// </summary>
    public int GetChefUpgradeCardsThrushHold(int inID, int inLevel, int inEvolveLevel)
    {
        int retVal = -1;

        List<object> evolveData = GetChefDataFromParam(inID, ChefParam.eChefUpgradeLevels) as List<object>;
        if (evolveData != null && evolveData.Count >= inEvolveLevel)
        {
            List<object> levelData = null;
            try
            {			
                levelData = evolveData[inEvolveLevel - 1] as List<object>;
            }
            catch{}

            int maxLevelAllowedForEvolve = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(inEvolveLevel);
            inLevel = (inLevel <= maxLevelAllowedForEvolve ? inLevel : maxLevelAllowedForEvolve);

            if (levelData != null && levelData.Count > inLevel)
            {
                inLevel = (inLevel != 0 ? inLevel : 0);

                Dictionary<string, object> data = levelData[inLevel] as Dictionary<string, object>;

                string key = GetKeyFromParam(ChefParam.eChefThrushHold);

                if (data != null && data.ContainsKey(key))
                {
                    retVal = Convert.ToInt32(data[key]);
                    if (retVal != -1)
                    {
                        retVal = Convert.ToInt32(data[key]) + RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(inID);
                    }
                    else
                    {
                        retVal = Convert.ToInt32(data[key]);
                    }
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Returns every chef ID ordered by ascending unlock level, sorting as it goes: each new ID is
    /// appended and then swapped toward the front past every earlier entry with a higher unlock
    /// level. Appending B (3) after A (5) gives [B, A]; then C (4) is swapped past A only, giving
    /// [B, C, A]. Chefs with equal unlock levels keep their dictionary order.
    /// </summary>
    public List<int> GetAllChefIds()
    {
        List<int> retVal = new List<int>();

        if (!RYUtilities.isGameObjectNull(mChefDetails))
        {
            int counter = 0;
            foreach (KeyValuePair<string,object> dataPair in mChefDetails)
            {
                int id = Convert.ToInt32(dataPair.Key);
                int curUnlocklevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefUnlockLevel));

                retVal.Add(id);

                for (int i = counter; i >= 0; i--)
                {
                    int toBeCompared = Convert.ToInt32(GetChefDataFromParam(retVal[i], ChefParam.eChefUnlockLevel));
                    if (toBeCompared > curUnlocklevel)
                    {
                        int temp = retVal[i];
                        // IndexOf finds where the new ID has moved after earlier swaps in this
                        // pass.
                        int index = retVal.IndexOf(id);
                        retVal[i] = id;
                        retVal[index] = temp;
                    }
                }

                ++counter;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Unlike GetAvailableChefs, this ignores special type and purchases and compares unlock_level
    /// against the given level only.
    /// </summary>
    public List<int> GetUnlcokedChefsTillLevel(int Level)
    {
        List<int> retVal = new List<int>();
        
        if (!RYUtilities.isGameObjectNull(mChefDetails))
        {
            foreach (KeyValuePair<string, object> dataPair in mChefDetails)
            {
                int id = Convert.ToInt32(dataPair.Key);
                int curUnlocklevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefUnlockLevel));
                if (curUnlocklevel <= Level)
                {
                    retVal.Add(id);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// The current level is the number of LevelProgress entries plus one. Normal chefs need
    /// unlock_level at or below it, and special chefs also qualify once purchased. Chefs of any
    /// other special type are never returned.
    /// </summary>
    public List<int> GetAvailableChefs()
    {
        List<int> retVal = new List<int>();

        if(!RYUtilities.isGameObjectNull(mChefDetails))
        {
            foreach(KeyValuePair<string,object> dataPair in mChefDetails)
            {
                int id = Convert.ToInt32(dataPair.Key);
                int curUnlocklevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefUnlockLevel));
                int curLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

                ChefSpecialType chefSpecialType = (ChefSpecialType)Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefSpecialType));
                if (chefSpecialType == ChefSpecialType.eNormal)
                {
                    if (curUnlocklevel <= curLevel)
                    {
                        retVal.Add(id);
                    }
                }
                else if (chefSpecialType == ChefSpecialType.eSpecial)
                {
                    if (RYUserConfigManager.SharedInstance().IsChefPurchased(id) || curUnlocklevel <= curLevel)
                        retVal.Add(id);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Keeps chefs whose recorded purchase level is at or above inLevel: for inLevel 10 and
    /// purchases {3: 8, 4: 12} the result is [4]. Returns an empty list when the player has no
    /// purchase record.
    /// </summary>
    public List<int> GetChefPurchasedChefsTillLevel(int inLevel)
    {
        List<int> retVal = new List<int>();
        Dictionary<string, object> chefPurData = RYUserConfigManager.SharedInstance().GetChefPurchasedChefData();

        if (chefPurData != null && chefPurData.Count > 0)
        {
            List<string> chefIds = new List<string>(chefPurData.Keys);
            for (int i = 0; i < chefIds.Count; i++)
            {
                int chefId = Convert.ToInt32(chefIds[i]);
                int purLevel = Convert.ToInt32(chefPurData[chefId.ToString()]);
                if(inLevel <= purLevel)
                    retVal.Add(chefId);
            }
        }

        return retVal;
    }

    /// <summary>
    /// Picks a chef to present for a level, returning -1 when none applies. Level is incremented
    /// first to match the unlock_level scale. With teamSelection 0, the last chef in key order
    /// unlocked exactly at that level wins, with no PlayerPrefs check. Otherwise the first such
    /// chef whose chef_shown flag is not 2 is chosen and flagged 1. If there is none, the first
    /// purchased chef whose chef_purchased_shown flag is not 2 is chosen instead.
    /// </summary>
    public int GetUnlcokedChefUnlockedAtLevel(int Level, int teamSelection = 0)
    {
        int retVal = -1;
        //! changing the level to user level boundry
        Level++;

        if (teamSelection == 0)
        {
            if (!RYUtilities.isGameObjectNull(mChefDetails))
            {
                List<string> chefIds = new List<string>(mChefDetails.Keys);
                for (int i = 0; i < chefIds.Count; i++)
                {
                    string key = chefIds[i];
                    int id = Convert.ToInt32(key);
                    int curUnlocklevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefUnlockLevel));
                    // There is no break here, so when several chefs share this level the later key
                    // overrides the earlier one.
                    if (curUnlocklevel == Level)
                    {
                        retVal = id;
                    }                    
                }
            }
        }
        else
        {
            //! First check for level based chef unlock
            if (!RYUtilities.isGameObjectNull(mChefDetails))
            {
                List<string> chefIds = new List<string>(mChefDetails.Keys);
                for (int k = 0; k < chefIds.Count; k++)
                {
                    string key = chefIds[k];
                    int id = Convert.ToInt32(key);
                    int curUnlocklevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefUnlockLevel));

                    // The key combines chef ID and unlock level, so chef 4 unlocked at 12 uses
                    // chef_shown_4_12.
                    string prefKey = string.Format("chef_shown_{0}_{1}", id.ToString(), curUnlocklevel.ToString());
                    if (curUnlocklevel == Level && PlayerPrefs.GetInt(prefKey, 0) != 2)
                    {
                        retVal = id;
                        // The flag is set to 1, and only a value of 2 skips the chef, so repeated
                        // calls return the same chef until the flag becomes 2.
                        PlayerPrefs.SetInt(prefKey, 1);
                        break;
                    }
                }

                //! if no more level and unlock based products, check for purchased chef
                if (retVal == -1)
                {
                    // Level is already incremented here, so this keeps chefs bought at or after
                    // that incremented level.
                    List<int> chefsList = GetChefPurchasedChefsTillLevel(Level);
                    for (int j = 0; j < chefsList.Count; j++)
                    {
                        int id = chefsList[j];
                        int purLevel = RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(id);

                        string prefKey = string.Format("chef_purchased_shown_{0}_{1}", id.ToString(), purLevel.ToString());
                        if (PlayerPrefs.GetInt(prefKey, 0) != 2)
                        {
                            retVal = id;
                            PlayerPrefs.SetInt(prefKey, 1);
                            break;
                        }
                    }
                }
            }
        }
        


        if (retVal != -1)
        {

            // A special chef the player already owns is not returned, whichever branch picked it.
            ChefSpecialType chefSpecialType = (ChefSpecialType)Convert.ToInt32(GetChefDataFromParam(retVal, ChefParam.eChefSpecialType));

            if (chefSpecialType == ChefSpecialType.eSpecial && RYUserConfigManager.SharedInstance().IsChefPurchased(retVal))
            {
                retVal = -1;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Returns every non-seasonal chef whose purchase_level equals Level + 1; the match is exact,
    /// so chefs purchasable earlier are not included.
    /// </summary>
    public List<int> GetChefAvailableForPurchaseByLevel(int Level)
    {
        List<int> retVal = new List<int>();
        
        //! changing the level to user level boundry
        Level++;

        if (!RYUtilities.isGameObjectNull(mChefDetails))
        {
            foreach (KeyValuePair<string, object> dataPair in mChefDetails)
            {
                int id = Convert.ToInt32(dataPair.Key);
                int curLevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefPurchaseLevel));
                // Chef IDs are cast straight to ChefType here, so each ID is checked as that enum
                // value.
                if (IsSeasonalChef((ChefType)id) == true)
                {
                    //! Seasonal chefs wont be available normally, so skip it
                    continue;
                }
                if (curLevel == Level)
                {
                    retVal.Add(id);
                }
            }
        }


        return retVal;
    }

    /// <summary>
    /// Seasonal counterpart of GetChefAvailableForPurchaseByLevel: returns the first seasonal chef,
    /// in key order, whose purchase_level equals Level + 1, or -1.
    /// </summary>
    public int GetSeasonalChefAvailableForPurchaseByLevel(int Level)
    {
        int retVal = -1;

        //! changing the level to user level boundry
        Level++;

        if (!RYUtilities.isGameObjectNull(mChefDetails))
        {
            foreach (KeyValuePair<string, object> dataPair in mChefDetails)
            {
                int id = Convert.ToInt32(dataPair.Key);
                int curLevel = Convert.ToInt32(GetChefDataFromParam(id, ChefParam.eChefPurchaseLevel));
                if (IsSeasonalChef((ChefType)id) == false)
                {
                    //! not checked as a seasonal chef, so continue
                    continue;
                }
                if (curLevel == Level)
                {
                    retVal = id;
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Same rule as GetAvailableChefs for one chef, but the current level is counted from
    /// NormalLevelProgress instead of LevelProgress.
    /// </summary>
    public bool IsCharacterUnlocked(int inID)
    {
        bool retVal = false;

        int curLevel = RYUserConfigManager.SharedInstance().NormalLevelProgress.Count + 1;

        ChefSpecialType chefSpecialType = (ChefSpecialType)Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefSpecialType));

        int unlockLevel  = Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefUnlockLevel));
        
        if (chefSpecialType == ChefSpecialType.eNormal)
        {
            if (unlockLevel <= curLevel)
            {
                retVal = true; 
            }
        }
        else if (chefSpecialType == ChefSpecialType.eSpecial)
        {
            if (RYUserConfigManager.SharedInstance().IsChefPurchased(inID) || unlockLevel <= curLevel)
                retVal = true;
        }

        return retVal;
    }

    public bool IsChefMaxUpgradedForSpecialEvent(int inID)
    {
        bool retVal = false;
        // An evolve level of 5 or more counts as maxed, the same cap IsChefReadyToBeUpgraded uses.
        if (RYUserConfigManager.SharedInstance().GetEvolveLevelForSpecialEventTeamSelection((ChefType)inID) >= 5)
        {
            retVal = true;
        }

        return retVal;
    }

    /// <summary>
    /// Decides whether a chef is shown. Normal chefs appear once unlock_level is reached. Seasonal
    /// special chefs appear when owned, or when seasonal chefs are enabled, purchase_level is
    /// reached and the chef is currently purchasable. Other special chefs appear once
    /// purchase_level is reached or when owned. Chefs of any other type are hidden.
    /// </summary>
    public bool CanDisplayChef(int inID)
    {
        bool retVal = false;

        int curLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        ChefSpecialType chefSpecialType = (ChefSpecialType)Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefSpecialType));

        int unlockLevel = Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefUnlockLevel));
        int purchaseLevel = Convert.ToInt32(GetChefDataFromParam(inID, ChefParam.eChefPurchaseLevel));

        if (chefSpecialType == ChefSpecialType.eNormal)
        {
            if (unlockLevel <= curLevel )
            {
                retVal = true;
            }
        }
        else if (chefSpecialType == ChefSpecialType.eSpecial)
        {
            //! In case of seasonal chef, need to check for availabe in season or not.
            if (IsSeasonalChef((ChefType)inID) == true)
            {
                //! If alreay purchased show, show it.
                if(RYUserConfigManager.SharedInstance().IsChefPurchased(inID) == true)
                {
                    retVal = true;
                }
                //! if not checking for seasonal chef enabled, purchase and season in case of else allow to see it in pop
                else if(RYConfigManager.SharedInstance().IsSeasonalChefEnable() == true && purchaseLevel <= curLevel && RYConfigManager.SharedInstance().IsSeasonalChefAvailabaleToPurchase(inID) == true)
                {
                    retVal = true;
                }
            }
            //! direct chef normal or special chef show always with off check
            else if (purchaseLevel <= curLevel || RYUserConfigManager.SharedInstance().IsChefPurchased(inID))
            {
                retVal = true;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Rebuilds mUpgradeCardData by inserting the entries of inData in ascending numeric key order.
    /// Keys are parsed to int before sorting because string order would put "10" before "9", so
    /// keys "9", "10" and "2" are inserted as 2, 9, 10. The old table is replaced, not merged.
    /// </summary>
    private void UpdateUpgradeCurrencyRequiremnt(Dictionary<string, object> inData)
    {
        List<string> keys = new List<string>(inData.Keys);
        List<int> list = new List<int>();
        for (int i = 0; i < keys.Count; i++)
        {
            list.Add(Convert.ToInt32(keys[i]));
        }

        list.Sort();

        mUpgradeCardData = new Dictionary<string, object>();

        //! sort based on the SP needed
        for (int j = 0; j < list.Count; j++)
        {
            string key = list[j].ToString();

            mUpgradeCardData[key] = inData[key];
        }
    }

    /// <summary>
    /// Generates the SP required for chef's upgrade
    /// </summary>
    public void GenerateUpgradeCurrencyRequirement()
    {
        // For every chef, evolve level and upgrade entry with a threshold other than -1, records
        // its currency_count under the threshold shifted by the chef's purchase level: threshold
        // 10, purchase level 5 and currency 200 give "15": 200. When chefs share a shifted
        // threshold, the chef later in GetAllChefIds order overwrites the earlier value. Purchase
        // levels are read now, so the table reflects them as of this call.
        Dictionary<string, object> totalRecord = new Dictionary<string, object>();
        List<int> chefsList = SharedInstance().GetAllChefIds();

        if (chefsList != null && chefsList.Count > 0)
        {
            for (int i = 0; i < chefsList.Count; i++)
            {
                int id = chefsList[i];
                // Each level of the table is deep copied before reading, so nothing here alters
                // the cached config.
                List<object> chefUpgratedLevel = RYUtilities.DeepCopy<List<object>>(GetChefDataFromParam(id, ChefParam.eChefUpgradeLevels) as List<object>);
                //! chef evolve level
                if (chefUpgratedLevel != null)
                {
                    for (int j = 0; j < chefUpgratedLevel.Count; j++)//! iterate through each of it
                    {
                        List<object> evolFe = RYUtilities.DeepCopy<List<object>>(chefUpgratedLevel[j] as List<object>); 
                        if (evolFe != null)
                        {
                            for (int k = 0; k < evolFe.Count; k++)//! check for evolve fe for threshold
                            {
                                Dictionary<string, object> evolData = RYUtilities.DeepCopy<Dictionary<string, object>>(evolFe[k] as Dictionary<string, object>);
                                if (evolData != null && evolData.ContainsKey(GetKeyFromParam(ChefParam.eChefThrushHold)))
                                {
                                    int threshold =  Convert.ToInt32(evolData[GetKeyFromParam(ChefParam.eChefThrushHold)]);
                                    if (threshold != -1)
                                    {
                                        int threshold2nd = threshold + RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(id);
                                        //! if the data contains threshold
                                        string oneToMatchWith = GetKeyFromParam(ChefParam.eChefCurrencyValue);
                                        if (evolData.ContainsKey(oneToMatchWith))
                                        {
                                            int val = Convert.ToInt32(evolData[oneToMatchWith]);
                                            if (!totalRecord.ContainsKey(threshold2nd.ToString()))
                                            {
                                                totalRecord.Add(threshold2nd.ToString(), val);
                                            }
                                            else
                                            {
                                                totalRecord[threshold2nd.ToString()] = val;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        UpdateUpgradeCurrencyRequiremnt(totalRecord);
    }

	/// <summary>
	/// Decodes the chef's numeric booster_type into a booster, using the same 1 to 13 numbering as
	/// the keys in GetBoosterDetails. A missing field reads as 0 through Convert and, like any
	/// unlisted value, gives eNone.
	/// </summary>
	public IngredientBoosters GetChefIngredientBoosterFromBoosterType(int inChefID)
	{
        IngredientBoosters inBooster = IngredientBoosters.eNone;
        switch (Convert.ToInt16(SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eBoosterType)))
		{
        case 0:
        {
            inBooster = IngredientBoosters.eNone;
        }
        break;
        case 1:
		{
                inBooster = IngredientBoosters.eHorizontalBooster;
		}
		break;
        case 2:
		{
            inBooster = IngredientBoosters.eVerticalBooster;
		}
		break;
        case 3:
		{
            inBooster = IngredientBoosters.eConverterBooster;
		}
		break;
        case 4:
		{
            inBooster = IngredientBoosters.e3MovesBooster;
		}
		break;
        case 5:
		{
            inBooster = IngredientBoosters.eBomberBooster;
		}
		break;
        case 6:
		{
            inBooster = IngredientBoosters.eCrossBlaster;
		}
		break;
        case 7:
		{
            inBooster = IngredientBoosters.eMultipleIngredientConverter;
		}
		break;
        case 8:
		{
            inBooster = IngredientBoosters.ePestBuster;
		}
		break;
        case 9:
		{
            inBooster = IngredientBoosters.eExtraMatchBooster;
		}
		break;
        case 10:
		{
            inBooster = IngredientBoosters.eIngredientRotator;
		}
		break;
        case 11:
		{
            inBooster = IngredientBoosters.eDiagonalBooster;
		}
		break;
        case 12:
        {
            inBooster = IngredientBoosters.eMagicalHatBooster;
        }
        break;
        case 13:
        {
            inBooster = IngredientBoosters.eElfBooster;
        }
        break;
        default:
		{
            inBooster = IngredientBoosters.eNone;
		}
		break;
		}

        return inBooster;
	}

    /// <summary>
    /// Finds the first available chef whose ingredient_type is inType and whose booster is
    /// inBooster. It returns that chef's booster range at the player's current upgrade and evolve
    /// levels, or -1 when no chef matches. For special chefs the range comes from
    /// special_booster_offset through GetChefUpgradeData.
    /// </summary>
    public int GetChefBoosterRangeByIngredientType(IngredientBoosters inBooster, IngredientsType inType) 
    {
        int retVal = -1;

        List<int> chefsList = GetAvailableChefs();
        List<int> validChefList = new List<int>();
        int chefId = -1;
        //! to find the type matching with the currency provided        
        if (chefsList != null && chefsList.Count > 0)
        {
            for (int j = 0; j < chefsList.Count; j++)
            {
                chefId = chefsList[j];
                IngredientsType curType = (IngredientsType)Convert.ToInt32(GetChefDataFromParam(chefId, ChefParam.eIngredientType));
                if (curType == inType)
                {
                    validChefList.Add(chefId);
                }
            }

            for (int i = 0; i < validChefList.Count; i++)
            {
                chefId = validChefList[i];
                IngredientBoosters curBooster = GetChefIngredientBoosterFromBoosterType(chefId);
                if (curBooster == inBooster)
                {
                    int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
                    int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
                    // A 0 here means the upgrade table had no value, which is distinct from the -1
                    // returned when no chef matches.
                    retVal = Convert.ToInt16(SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, upgradeLevel, evolveLevel));
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// This method will be called at the level complete to check hit point of the chef upgrade card
    /// So that, all active chefs are allowed to be upgraded..
    /// </summary>
    /// <param name="level">Level.</param>
    public int GetChefForAutoUpgradeForLevelHitPoint( int level)
    {
        // Rotates through the grid's upgrade-check chefs and returns the first one not upgraded as
        // expected for level. The chosen chef is stored in last_auto_upgrade_shown_chef, so the
        // next call starts after it. Without a grid config, or on a level that is not a
        // chef-upgrade level, it falls back to GetChefForAutoUpgrade.
        int retVal = -1;

        //! in case of upgradation level, then only check for other cases
        if (RYGridConfigManger.Instance() != null)
        {
            if (RYGridConfigManger.Instance().IsChefUpgradeLevel())
            {
                int count = 0;
                int chef = -1;
                bool isReadyToUpgrade = false;
                // Holds a chef ID, not an index; 0 is the default when nothing has been stored.
                int curChef = PlayerPrefs.GetInt("last_auto_upgrade_shown_chef", 0); //Cur chef for cycling through

                List<int> chefsList = RYGridConfigManger.Instance().GetUpgradeCheckChefIDs();
                count = (chefsList != null ? chefsList.Count : 0);

                if (chefsList != null && count > 0)
                {
                    // A stored value of 0 or below means no chef has been shown yet, so the scan
                    // starts from the first chef.
                    if (curChef <= 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            chef = chefsList[i];
                            isReadyToUpgrade = RYUserConfigManager.SharedInstance().ISChefUpgradeAsExpected(chef, level);
                            if (!isReadyToUpgrade)
                            {
                                retVal = chef;
                                PlayerPrefs.SetInt("last_auto_upgrade_shown_chef", retVal);
                                break;
                            }
                        }
                    }
                    else if (curChef > 0)
                    {
                        int idx = 0;
                        // Walks forward from the last shown chef, wrapping once. For list [3, 7,
                        // 9] with 7 last shown, 9 is checked at index 1; if 9 is fine, curChef
                        // becomes 9, which matches at index 2, and 3 is checked next. The walk
                        // stops at the end of the list, so other chefs before the last shown one
                        // are left to the full scan below.
                        for (int i = 0; i < count; i++)
                        {
                            if (curChef == chefsList[i])
                            {
                                idx = ((i + 1) >= count ? 0 : i + 1);
                                isReadyToUpgrade = RYUserConfigManager.SharedInstance().ISChefUpgradeAsExpected(chefsList[idx], level);
                                if (!isReadyToUpgrade)
                                {
                                    retVal = chefsList[idx];
                                    PlayerPrefs.SetInt("last_auto_upgrade_shown_chef", retVal);
                                    break;
                                }
                                else
                                {
                                    curChef = chefsList[idx];
                                }
                            }
                        }

                        // Also reached when the stored chef is no longer in the list, since the
                        // walk above then never matches.
                        if (retVal == -1)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                chef = chefsList[i];
                                isReadyToUpgrade = RYUserConfigManager.SharedInstance().ISChefUpgradeAsExpected(chef, level);
                                if (!isReadyToUpgrade)
                                {
                                    retVal = chef;
                                    PlayerPrefs.SetInt("last_auto_upgrade_shown_chef", retVal);
                                    break;
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                retVal = GetChefForAutoUpgrade();
            }
        }
        else
        {
            retVal = GetChefForAutoUpgrade();
        }

        return retVal;
    }

    /// <summary>
    /// Cycles through the available chefs and returns the next one that is ready to be upgraded, or -1.
    /// </summary>
    public int GetChefForAutoUpgrade()
    {
        // Advances the persisted auto_upgrade_index through the available chefs, wrapping to 0
        // past the end, and tries at most one full round. With 3 chefs and a stored index of 2,
        // the first candidate is index 0. The index is saved on every try, and since it indexes
        // the current list, a change in available chefs shifts which chef it points at.
        int retVal = -1;


        List<int> chefsList = GetAvailableChefs();

        int count = chefsList.Count;
        if (chefsList != null && chefsList.Count > 0)
        {
            do
            {
                // After one try per chef, the loop exits here with -1 instead of cycling again.
                if (count <= 0)
                {
                    retVal = -1;
                    break;
                }

                int curUpgradeIndex = PlayerPrefs.GetInt("auto_upgrade_index", 0);

                int incrementor = curUpgradeIndex + 1;
                if (incrementor > chefsList.Count - 1)
                    incrementor = 0;
                retVal = chefsList[incrementor];
                PlayerPrefs.SetInt("auto_upgrade_index", incrementor);
                count--;
            }
            while (!IsChefReadyToBeUpgraded(retVal));
        }

        // For an empty list or an exhausted loop, retVal is already -1 and stays -1; otherwise
        // this confirms the chosen chef once more.
        if (!IsChefReadyToBeUpgraded(retVal))
        {
            retVal = -1;
        }

        return retVal;
    }

    /// <summary>
    /// A chef is ready when it is below evolve level 5 and the number of LevelProgress entries has
    /// reached one less than the threshold for its next step: threshold 42 is met with 41 entries.
    /// A threshold of 0 or -1 never counts as ready.
    /// </summary>
    public bool IsChefReadyToBeUpgraded(int chefID)
    {
        bool retVal = false;

        int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefID);
        if (evolveLevel >= 5)
        {
            retVal = false;
        }
        else
        {
            List<int> nextLevel = new List<int>();
            nextLevel = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)chefID);
            int totalCardCollected = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            // The next-step list is read with index 1 as the upgrade level and index 0 as the
            // evolve level passed to the threshold lookup.
            int nextLevel2nd = nextLevel[1];
            int nextEvol = nextLevel[0];
            int threshold = SharedInstance().GetChefUpgradeCardsThrushHold(chefID, nextLevel2nd, nextEvol);

            if (totalCardCollected >= threshold - 1 && threshold > 0)
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Refreshes only the booster table; the cached chef table and the upgrade table are left as
    /// they were.
    /// </summary>
    public void updateChefBoosterConfig()
    {
        mBoosterDetails = RYConfigManager.SharedInstance().ChefBoosterDetails;
    }

    /// <summary>
    /// Reloads the chef table and rebuilds the threshold-to-currency table from it, which is also
    /// what first fills UPGRADE_CARD_REQUIREMENT.
    /// </summary>
    public void UpdateChefConfig()
    {
        mChefDetails = RYConfigManager.SharedInstance().ChefDetails;
        GenerateUpgradeCurrencyRequirement();
    }
    #endregion
}
