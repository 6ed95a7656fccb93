/*
 * Resolves appliance records held by the shared RYConfigManager's ApplianceDetails table, which is
 * keyed by the appliance ID as a string. The single lazily created instance keeps a reference to
 * that table, so a reloaded configuration is only seen after UpdateApplianceConfig runs.
 * GetApplianceDataFromParam returns one raw field chosen by an ApplianceParam, and
 * GetApplianceItems returns one of the object lists converted to integers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RYApplianceDetailManager
{
    /// <summary>
    /// Created on the first SharedInstance call and reused afterwards.
    /// </summary>
    private static RYApplianceDetailManager mGlobalRef;
    /// <summary>
    /// Each value is expected to be a nested dictionary of one appliance's fields, such as
    /// "left_objects".
    /// </summary>
    Dictionary<string, object> mApplianceDetails;

    private RYApplianceDetailManager()
    {
        mApplianceDetails = RYConfigManager.SharedInstance().ApplianceDetails;
    }

    public static RYApplianceDetailManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYApplianceDetailManager();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// Maps each parameter to its field name in an appliance record; any parameter without a case
    /// returns null.
    /// </summary>
    private string GetKeyFromParam(Almevia.ApplianceParam inParam)
    {
        string Key = null;
        switch (inParam)
        {
            case Almevia.ApplianceParam.eApplianceId:
                Key = "appliance_id";
                break;
            case Almevia.ApplianceParam.eApplianceBaseId:
                Key = "appliance_base_id";
                break;
            case Almevia.ApplianceParam.eApplianceTopId:
                Key = "appliance_top_id";
                break;
            case Almevia.ApplianceParam.eApplianceCenterId:
                Key = "appliance_center_id";
                break;
            case Almevia.ApplianceParam.eApplianceLeftItems:
                Key = "left_objects";
                break;
            case Almevia.ApplianceParam.eApplianceRightItems:
                Key = "right_objects";
                break;
            case Almevia.ApplianceParam.eApplianceAllObjects:
                Key = "appliance_objects";
                break;
            default:
                break;

        }
        return Key;
    }

    /// <summary>
    /// Returns the field as a raw object for the caller to cast, or null when the ID or the field
    /// is absent.
    /// </summary>
    public object GetApplianceDataFromParam(int inID, Almevia.ApplianceParam inParam)
    {
        object retVal = null;
        string value = GetKeyFromParam(inParam);
        Dictionary<string, object> appliance = null;
        // The table is keyed by the decimal text of the ID, so 12 looks up "12".
        string id = inID.ToString();

        // Lookups go ahead only when RYUtilities.isGameObjectNull reports the table as not null.
        if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mApplianceDetails))
        {
            if (mApplianceDetails.ContainsKey(id))
            {
                appliance = mApplianceDetails[id] as Dictionary<string, object>;
                if (appliance.ContainsKey(value))
                {
                    retVal = appliance[value];
                }
            }
            
           
        }
        return retVal;
    }

    public List<int> GetApplianceItems(int inId, Almevia.ApplianceItemType inType)
    {
        // The result is never null: an unknown ID, an unhandled type or a missing list leaves it
        // empty.
        List<int> retVal = new List<int>();
        string id = inId.ToString();
        if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mApplianceDetails))
        {
            if (mApplianceDetails.ContainsKey(id))
            {
                Dictionary<string, object> appliance = null;
                List<object> itemList=null;
                appliance = mApplianceDetails[id] as Dictionary<string, object>;
                switch (inType)
                {
                    case Almevia.ApplianceItemType.eLeftItems:
                        // A missing key, or a value that is not a List<object>, gives null here,
                        // so nothing is added.
                        itemList = (appliance != null && appliance.ContainsKey("left_objects")) ? appliance["left_objects"] as List<object> : null;
                        break;
                    case Almevia.ApplianceItemType.eRightItems:
                        itemList = (appliance != null && appliance.ContainsKey("right_objects")) ? appliance["right_objects"] as List<object> : null;
                        break;
                    case Almevia.ApplianceItemType.eAllItems:
                        itemList = (appliance != null && appliance.ContainsKey("appliance_objects")) ? appliance["appliance_objects"] as List<object> : null;
                        break;
                    default:
                        break;
                }
                if (itemList != null)
                {
                    itemList.ForEach(x =>
                    {
                        // Each entry goes through Convert.ToInt16, so an entry of 7L becomes 7,
                        // and values outside -32768 to 32767 throw OverflowException.
                        int value = Convert.ToInt16(x);
                        retVal.Add(value);
                    });
                }
            }
           
        }
        return retVal;
    }


    /// <summary>
    /// Updates the appliance configuration.
    /// </summary>
    public void UpdateApplianceConfig()
    {
        mApplianceDetails = RYConfigManager.SharedInstance().ApplianceDetails;
    }
}
