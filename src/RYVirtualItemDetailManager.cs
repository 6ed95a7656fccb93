/*
 * Reads virtual item and booster details from the config's VirtualItemsDetails table, keyed by the
 * item's numeric id as a string. getKeyByParam turns a parameter enum into the table's field name.
 * getVirtualCurrencyParam and GetInGameBoosterPacksDetails look fields up, and
 * GetBoosterUnlockedAtLevel scans every item through getVirtualCurrencyParam. Missing items or
 * fields in getVirtualCurrencyParam fall back to fixed defaults instead of throwing.
 * getBoosterLength takes a booster range from the active chef animation or, failing that, from
 * chef upgrade data.
 */
using System;
using System.Collections.Generic;
using Almevia;

public class RYVirtualItemDetailManager
{
    #region Variables

    /// <summary>
    /// Created on the first SharedInstance call and kept afterwards; creation has no locking.
    /// </summary>
    static RYVirtualItemDetailManager m_GlobalRef = null;

    #endregion

    #region Functions

    /// <summary>
    /// Access reference to sharedinstance
    /// </summary>
    public static RYVirtualItemDetailManager SharedInstance()
    {
        if (m_GlobalRef == null)
        {
            m_GlobalRef = new RYVirtualItemDetailManager();
        }

        return m_GlobalRef;
    }

    /// <summary>
    /// Returns the item's ingame_cost_units field; only the field lookup is guarded, so a missing
    /// field yields null.
    /// </summary>
    public object GetInGameBoosterPacksDetails(VirtualPurchaseItems item)
    {
        object description = null;
        Dictionary<string, object> boosterpackItem = (Dictionary<string, object>)RYConfigManager.SharedInstance().VirtualItemsDetails[((int)item).ToString()];
        if (boosterpackItem != null)
        { }
        try
        {
            description = boosterpackItem[getKeyByParam(VirtualItemsParam.ePackUnits)];
        }
        catch
        {
        }
        return description;
    }

    /// <summary>
    /// Maps a parameter to its config field name. Any other parameter gives an empty string, whose
    /// lookup then falls through to the caller's defaults.
    /// </summary>
    private string getKeyByParam(VirtualItemsParam param)
    {
        string key = string.Empty;
        switch (param)
        {
            case VirtualItemsParam.ePackUnits:
                key = "ingame_cost_units";
                break;
            case VirtualItemsParam.eCountPerStep:
                key = "count_per_step";
                break;
            case VirtualItemsParam.eCurrencyType:
                key = "currency_type";
                break;
            case VirtualItemsParam.eName:
                key = "name";
                break;
            case VirtualItemsParam.ePrice:
                key = "cost";
                break;
            case VirtualItemsParam.eQuantity:
                key = "quantity";
                break;
            case VirtualItemsParam.eUnlockLevel:
                key = "unlock_level";
                break;
            case VirtualItemsParam.eDescription:
                key = "description";
                break;
            case VirtualItemsParam.eIgnoreCostPerLife:
                key = "ignore_cost_per_life";
                break;
            default:
                key = string.Empty;
                break;
        }
        return key;
    }

    /// <summary>
    /// Returns one field of an item. If the item can't be read, type-specific defaults are
    /// returned. If the item lacks the field, the same defaults apply except the unlock level:
    /// 20000 for a missing item, -1 for a missing field.
    /// </summary>
    public object getVirtualCurrencyParam(VirtualPurchaseItems id, VirtualItemsParam param)
    {
        object retVal = null;
        Dictionary<string, object> desc = null;

        try
        {
            desc = (Dictionary<string, object>)RYConfigManager.SharedInstance().VirtualItemsDetails[((int)id).ToString()];
        }
        catch
        {
            // Item missing or not a dictionary: defaults are set and desc stays null, so the field
            // lookup below is skipped.
            switch (param)
            {
                case VirtualItemsParam.eCountPerStep:
                    retVal = 1;
                    break;
                case VirtualItemsParam.eCurrencyType:
                    retVal = CurrencyType.eGoldBars;
                    break;
                case VirtualItemsParam.eName:
                    retVal = "notFound";
                    break;
                case VirtualItemsParam.ePrice:
                    retVal = 2;
                    break;
                case VirtualItemsParam.eQuantity:
                    retVal = 1;
                    break;
                case VirtualItemsParam.eUnlockLevel:
                    retVal = 20000;
                    break;
                case VirtualItemsParam.eIgnoreCostPerLife:
                    retVal = (bool)false;
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
        }
        if (desc != null)
        {
            try
            {
                retVal = desc[getKeyByParam(param)];
            }
            catch
            {
                switch (param)
                {
                    case VirtualItemsParam.eCountPerStep:
                        retVal = 1;
                        break;
                    case VirtualItemsParam.eCurrencyType:
                        retVal = CurrencyType.eGoldBars;
                        break;
                    case VirtualItemsParam.eName:
                        retVal = "notFound";
                        break;
                    case VirtualItemsParam.ePrice:
                        retVal = 2;
                        break;
                    case VirtualItemsParam.eQuantity:
                        retVal = 1;
                        break;
                    case VirtualItemsParam.eUnlockLevel:
                        // -1 marks an item without an unlock level field, which
                        // GetBoosterUnlockedAtLevel skips.
                        retVal = -1;
                        break;
                    case VirtualItemsParam.eIgnoreCostPerLife:
                        retVal = (bool)false;
                        break;
                    default:
                        retVal = string.Empty;
                        break;
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Returns 0 for eNone. Otherwise it uses the range of the chef animation serving that
    /// ingredient. When that lookup yields nothing, it reads the booster range of the first chef in
    /// the current list with a matching ingredient, at that chef's upgrade and evolve levels. With
    /// no match the result is 1.
    /// </summary>
    public int getBoosterLength(IngredientBoosters booster, IngredientsType type)
    {
        int retval = 0;

        if (type == IngredientsType.eNone)
            return retval;

        RYChefAnimation ichef = null;
        try
        {
            ichef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(type);
        }
        catch
        {
        }
        int defaultrange = 1;
        if (ichef == null)
        {
            List<int> cardslist = RYGamePlayer.SharedInstance().CurrentChefList;
            for (int j = 0; j < cardslist.Count; j++)
            {
                IngredientsType itype = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(cardslist[j], ChefParam.eIngredientType));
                if (type == itype)
                {
                    int level = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)cardslist[j]);
                    int evolve = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)cardslist[j]);
                    defaultrange = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeData(cardslist[j], ChefParam.eBoosterRange, level, evolve));    
                    break;
                }
            }
        }
        else
        {  
            defaultrange = ichef.BOOSTER_RANGE;
        }
        retval = defaultrange;
        return retval;
    }

    /// <summary>
    /// Returns the id of the last item, in dictionary enumeration order, whose unlock level equals
    /// Level, or -1 if none matches. Items reporting -1 are skipped, so a Level of -1 never
    /// matches. Keys must be numeric strings for Convert.ToInt32.
    /// </summary>
    public int GetBoosterUnlockedAtLevel(int Level)
    {
        int ret_val = -1;
        Dictionary<string, object>  boosterDictionary = null;
        try
        {
            boosterDictionary = RYConfigManager.SharedInstance().VirtualItemsDetails;
        }
        catch
        {
        }
        if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(boosterDictionary))
        {
            foreach (KeyValuePair<string, object> item in boosterDictionary)
            {
                int identifier = Convert.ToInt32(item.Key);
                int unlocklvl = Convert.ToInt32(getVirtualCurrencyParam((VirtualPurchaseItems)identifier, VirtualItemsParam.eUnlockLevel));
                if (unlocklvl != -1)
                    if (unlocklvl == Level)
                    {
                        ret_val = identifier;
                    }
            }
        }
        return ret_val;
        
    }

    #endregion

    public void Dispose()
    {
    }
}
