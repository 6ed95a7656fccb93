using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name: RYHintDetailsManager.cs
/// Desc: To Store Level Hints Details
/// </summary>

public class RYHintDetailsManager
{	
	//Static Intialization of global Refrences.
	private static RYHintDetailsManager mGlobalRef ;
	
	#region Class Members
	//Server Config Details
	private Dictionary<string, object> mLevelHintsDetails;
	#endregion
	
	#region Class Functions
	
	//Create an instance
	private RYHintDetailsManager()
	{	
		//Initialize Level Hints Config
		mLevelHintsDetails = RYConfigManager.SharedInstance().LevelHintDetails;
	}
	
	//Initializes the class if not it will create the object
	public static RYHintDetailsManager SharedInstance()
	{
		// Config is captured on first use. After a server config refresh, call UpdateHintConfig.
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYHintDetailsManager();
		}
		return mGlobalRef;	
	}
	
	//Get Key from inParam
	private string GetKeyFromParam(HintsParam inParam)
	{
		string keyParam = null;
		
		// Any other HintsParam value yields a null key.
		switch(inParam)
		{
			case HintsParam.eDescription:
				keyParam = "desc";
				break;
			
			case HintsParam.eChefId:
				keyParam = "chef_id";
				break;
				
			case HintsParam.eHintType:
				keyParam = "hint_type";
				break;
			
            case HintsParam.eStartLevel:
                keyParam = "start_level";
                break;
        }
		return 	keyParam;
	}

    #endregion

    #region : Static Functions

	/// <summary>
	/// Get Level hints
	/// </summary>
	/// <returns>The levels hints data from param.</returns>
	/// <param name="inID">In I.</param>
	/// <param name="inParam">In parameter.</param>
    public object GetHintsDataFromParam(int inID, HintsParam inParam)
    {
        // The config is keyed by level number as a decimal string, then by field. Returns null
        // when the config, the level or the field is absent.
        object val = null;
        string keyParam = GetKeyFromParam(inParam);
        Dictionary<string, object> indexChef = null;
        string level = inID.ToString();

        if (!RYUtilities.isGameObjectNull<Dictionary<string, object>>(mLevelHintsDetails) && mLevelHintsDetails.ContainsKey(level))
        {
            indexChef = mLevelHintsDetails[level] as Dictionary<string, object>;

            if (indexChef.ContainsKey(keyParam))
            {
                val = indexChef[keyParam];
            }
        }
        return val;
    }

	/// <summary>
	/// Updates the hints config.
	/// </summary>
    public void UpdateHintConfig()
    {
        // Replaces the cached reference with the config manager's current hint details.
        mLevelHintsDetails = RYConfigManager.SharedInstance().LevelHintDetails;
    }

    #endregion
}
