using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;


/// <summary>
/// <para>This class takes care of filling the tutorial details specific to the levels from the tutorial configuration. </para>
/// </summary>
public class RYTutorialDetailsManager
{
	/// <summary>
	/// This is the global instance of this class.
	/// This class is a singleton, so only once instance exists and is returned 
	/// whenever the user makes a call to SharedInstance()
	/// </summary>
	static RYTutorialDetailsManager mGlobalRef = null;

	/// <summary>
	/// Dictionary to store tutorial process, Key is uniuqe value for tut  vlaue store Object can be any type
	/// </summary>
	Dictionary<string,System.Object> mTutorialDetails;

	/// <summary>
	/// Config is read once on first construction; later config changes are only picked up through
	/// UpdateTutorialConfig.
	/// </summary>
	private RYTutorialDetailsManager()
	{
		mTutorialDetails = RYConfigManager.SharedInstance().TutorialDetails;	
	}

	/// <summary>
	/// Singleton object. Always returns only one reference to the class.
	/// </summary>
	/// <returns></returns>
	public static RYTutorialDetailsManager SharedInstance()
	{
		// Not thread-safe: two callers racing here could each create an instance, which is
		// acceptable only if all access happens on one thread.
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYTutorialDetailsManager();
		}
		
		return mGlobalRef;
	}

	/// <summary>
	/// This method provides the tutorials configured for the UI state passed
	/// </summary>
	/// <returns>The tutorial.</returns>
	/// <param name="inState">In state.</param>
	private Dictionary<string,System.Object> GetTutorialForUserInterface(UserInterfaceStates inState)
	{
        Dictionary<string,System.Object> dictLevel =null;

        int intKey = (int) inState;
		// Config keys are strings, so the enum's integer value is turned into text, e.g. state 5
		// looks up "5". Returns null when the state has no tutorials or the config is missing.
		if(mTutorialDetails != null && mTutorialDetails.ContainsKey(intKey+"") )
        {
			dictLevel = mTutorialDetails[intKey+""] as Dictionary<string,System.Object>;
        }

		return dictLevel;
	}


	/// <summary>
	/// This method returns the last tutorial ID for given level if applicable , i.e if there is only one tutorial configured , then
	/// the ID of the same is returned. And if there are multiple tutorials to be fired for the same level. Then the tutorial Id of 
	/// the last tutorial to be fired in the sequence is returned.
	/// This is used to know the trigger point for opening the ingredients scene or for firing the level specific information popup.
	/// </summary>
	/// <returns>Tutorial id thats corresponds to the running tutorial.</returns>
	/// <param name="inLevel">In level.</param>
	public int GetLastTutorialIdForLevel(int inLevel, UserInterfaceStates inUI)
	{
		int inTutId = -1;

		UserInterfaceStates inState = inUI;

		Dictionary<string,System.Object> dictTutorial = GetTutorialForUserInterface(inState);

        if (inState != UserInterfaceStates.NoState && dictTutorial != null)
        {
			foreach(KeyValuePair<string,System.Object> eachValue in dictTutorial)
			{
				// A tutorial with no "lvl_no" entry counts as level 0, so asking for level 0
				// matches every tutorial without a level.
				int levelNum = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, System.Convert.ToInt32(eachValue.Key)) == null ? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.etutLevelNo, System.Convert.ToInt32(eachValue.Key)));
				if(inLevel == levelNum)
				{
					int tempId = System.Convert.ToInt32(eachValue.Key);
					// Keeps the highest numeric id among the matches, not the last one in
					// dictionary order, since enumeration order of a Dictionary is not guaranteed.
					if(inTutId < tempId)
					{
						inTutId = tempId;
					}
				}
            }
        }	
		
		// Returns -1 when the state is NoState, has no tutorials, or no tutorial is set for the
		// level.
		return inTutId;
	}

	private System.Object GetTutorialParamValue(UserInterfaceStates inState, TutorialParam inParam , int inTutID)
	{
		System.Object paramValue= null;
		// Assumes the state has a tutorial dictionary; a null result here would throw, so callers
		// check the state's dictionary first.
		Dictionary<string,System.Object> dictLevel = GetTutorialForUserInterface(inState);
		// Tutorial ids are matched as decimal strings, so a config key with leading zeros, such as
		// "07", is never found.
		Dictionary<string,System.Object> tutorialLevel = dictLevel.ContainsKey(inTutID+"") ? dictLevel[inTutID+""] as Dictionary<string,System.Object> : null;
		string keyForParam = GetKetFromParam(inParam);

        if(tutorialLevel != null && keyForParam != null && tutorialLevel.ContainsKey(keyForParam))
        {
			paramValue = tutorialLevel == null || !tutorialLevel.ContainsKey(keyForParam)? null : tutorialLevel[keyForParam];
        }

		return paramValue;
	}


	/// <summary>
	/// Returns -1 when the tutorial is not configured for the state or has no "lvl_no" entry.
	/// </summary>
	public int GetLevelNumberForTutorial(UserInterfaceStates inUIState , int inTutId)
	{
		int retVal = -1;
		Dictionary<string,System.Object> dictUITutorial = GetTutorialForUserInterface(inUIState);

		if(dictUITutorial != null && dictUITutorial.ContainsKey(inTutId+""))
		{
			retVal = GetTutorialParamValue(inUIState, TutorialParam.etutLevelNo,inTutId) == null? -1 : System.Convert.ToInt32(GetTutorialParamValue(inUIState, TutorialParam.etutLevelNo,inTutId));
		}

		return retVal;
	}



	/// <summary>
	/// This method provides the configuration key for the tutorial parameter passed.
	/// </summary>
	/// <returns>The key of the parameter, or null if none.</returns>
	/// <param name="inParam">In param.</param>
	private String GetKetFromParam(TutorialParam inParam)
	{
		String paramKey = null;
		// Any parameter without a case here yields null, and GetTutorialParamValue then returns
		// null for it.
		switch(inParam)
		{
		case TutorialParam.eTutNexIdParam:
			paramKey = "next_id";
			break;
		case TutorialParam.eTutDescription:
			paramKey = "tut_desc";
			break;
		case TutorialParam.eTutChefAlignment:
			paramKey = "chef_alignment";
			break;
		case TutorialParam.eTutTextAlignment:
			paramKey = "text_alignment";
			break;
		case TutorialParam.eTutForceType:
			paramKey = "force_type";
			break;
		case TutorialParam.eTutImage:
			paramKey = "tut_image";
			break;
		case TutorialParam.etutLevelNo:
			paramKey = "lvl_no";
			break;
		case TutorialParam.eTutMatchCells:
			paramKey = "match_cells";
			break;
		case TutorialParam.eTutMatchOnMove:
			paramKey = "on_move";
			break;
		case TutorialParam.eTutRequireGesture:
			paramKey = "require_gesture";
			break;
		case TutorialParam.eTutTitle:
			paramKey = "tut_title";
			break;
		case TutorialParam.eTutType:
			paramKey = "tut_type";
			break;
		case TutorialParam.eRequireChef:
			paramKey = "require_chef";
			break;
		case TutorialParam.eChefId:
			paramKey = "chef_id";
			break;
		case TutorialParam.mReverseMatch:
			paramKey = "enable_reverse_match";
			break;
		}
		return paramKey;

	}

	/// <summary>
	/// This method takes in input UI state, current level and move of the user to provide weather any tutorial is available for the combination or not.
	/// </summary>
	/// <returns>
	///  If tutorial is available then positive value is returned otherwise, -1 is returned.
	/// </returns>
	/// <param name="inState">UI state </param>
	/// <param name="inLevel">Current Level</param>
	/// <param name="inOnMove">Current Move.activeScene</param>
	public int CheckIfTutorialAvailbale(UserInterfaceStates inState, int inLevel, int inOnMove = 0)
	{
		int inTutId = -1;

		// For the gameplay and team selection states the completed-tutorial check below is
		// skipped, and repetition is decided per level instead.
		bool isTutorialToShow = true;

        switch (inState)
        {
            case UserInterfaceStates.GameScene:
            case UserInterfaceStates.TeamSelectionWithGoal:
            case UserInterfaceStates.TeamSelectionInGameplay:
                isTutorialToShow = false;
                break;
            default:
                break;
        }

		Dictionary<string,System.Object> dictTutorial = GetTutorialForUserInterface(inState);

        if (dictTutorial != null)
        {
			foreach(KeyValuePair<string,System.Object> eachTut in dictTutorial)
			{
				Dictionary<string,System.Object> tutorials = eachTut.Value as Dictionary<string,System.Object>;

				bool isTutorialAllowedMultipleTimes = true;

				switch (inState)
				{
                    case UserInterfaceStates.GameScene:
					case UserInterfaceStates.TeamSelectionWithGoal:
					case UserInterfaceStates.TeamSelectionInGameplay:
						// If the grid config cannot answer, for example because it is not ready,
						// the tutorial is treated as one-time for the level.
						try {
							isTutorialAllowedMultipleTimes = RYGridConfigManger.Instance ().IsTutorialRepetitive ();


						} catch {
							isTutorialAllowedMultipleTimes = false;
						}
						break;
					default:
						break;
				}

				// here is a check to avoid repeating the tutorial
				if (isTutorialToShow == true && RYUserConfigManager.SharedInstance ().HasCompletedTutorial (Convert.ToInt16(eachTut.Key)) == true) {
					continue;


					/** this chnage makes sure that once it has been played once for a level then it need not be displayed again for the same level.
					 *  This is applicable only in case new tutorials are added to an already played level. 	
					 */
				} else if (isTutorialAllowedMultipleTimes == false && RYUserConfigManager.SharedInstance ().IsTutorialCompletedForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL) == true) {
					continue;
				}

				int levelNum = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, System.Convert.ToInt16(eachTut.Key))==null? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.etutLevelNo, System.Convert.ToInt16(eachTut.Key)));
				int levelMove = GetTutorialParamValue(inState, TutorialParam.eTutMatchOnMove, System.Convert.ToInt16(eachTut.Key))==null?0:System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutMatchOnMove, System.Convert.ToInt16(eachTut.Key)));

				// Takes the first match in dictionary enumeration order, which is not guaranteed.
				// If two tutorials share a level and move, either one may be returned.
				if(inLevel == levelNum && inOnMove == levelMove)
				{
					inTutId = System.Convert.ToInt16(eachTut.Key);
					break;
				}
            }
        }	
		return inTutId;
	}

	public int CheckForBoosterTutorials(UserInterfaceStates inState, Almevia.IngredientBoosters inBooster)
	{
		int inTutId = -1;
		string uniqueKey;
		// The id is the state number followed by the booster number as digits, e.g. state 3 and
		// booster 12 give "312". A large pair can overflow ToInt32 and throw.
		uniqueKey = (((int)inState)+"") + ((int)inBooster);
		int uniqueId = Convert.ToInt32(uniqueKey);

		Dictionary<string,System.Object> dictTutorial = GetTutorialForUserInterface(inState);

		if(dictTutorial != null && dictTutorial.ContainsKey(uniqueKey) )
		{
			inTutId = uniqueId;
		}

		return inTutId;
	}

	public int CheckForBlockerTutorials(UserInterfaceStates inState, Almevia.IngredientBlockers inBlocker)
	{
		int inTutId = -1;
		string uniqueKey;
		// Uses the same digit joining as the booster id, and the result is also only returned when
		// the tutorial's level equals the player's current level.
		uniqueKey = (((int)inState)+"") + ((int)inBlocker);
		int uniqueId = Convert.ToInt32(uniqueKey);

		Dictionary<string,System.Object> dictTutorial = GetTutorialForUserInterface(inState);

		if(dictTutorial != null && dictTutorial.ContainsKey(uniqueKey) )
		{
			object val = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, uniqueId);
			var levelNum = val!=null? Convert.ToInt32(val) : -1;
			if(levelNum == RYGamePlayer.SharedInstance().CURRENT_LEVEL)
				inTutId = uniqueId;
		}

		return inTutId;
	}


	/// <summary>
	/// This is provides the UI state where in the particular tutorial should be fired .
	/// </summary>
	/// <returns>The user interface for tutorial.</returns>
	/// <param name="tutId">Tut identifier.</param>
	public UserInterfaceStates GetUserInterfaceForTutorial(int tutId)
	{
		UserInterfaceStates retUIState = UserInterfaceStates.NoState;

		// Returns the first state in enum order whose tutorials contain the id, so an id shared by
		// several states resolves to the earliest one.
		foreach(UserInterfaceStates inState in Enum.GetValues(typeof(UserInterfaceStates)))
		{
			Dictionary<string,System.Object> dictTutorial = GetTutorialForUserInterface(inState);

			if(dictTutorial != null && dictTutorial.ContainsKey(tutId+""))
			{
				retUIState = inState;
				break;
			}
		}            
		return retUIState;
	}


	public RYTutorialDetail GetTutorialDetails(UserInterfaceStates inState , int tutID)
	{
		RYTutorialDetail tutDetails = null;

		Dictionary<string,System.Object> dictLevel = GetTutorialForUserInterface(inState);

		if(dictLevel != null && dictLevel.ContainsKey(tutID+""))
		{
			// A missing next id gives 0, so there is no following tutorial.
			int nextTutId = GetTutorialParamValue(inState, TutorialParam.eTutNexIdParam, tutID) == null ? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutNexIdParam, tutID));

			int tutorialForLevel = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, tutID) == null ? -1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.etutLevelNo, tutID));

			TutorialType tutType = (TutorialType) (GetTutorialParamValue(inState, TutorialParam.eTutType, tutID) == null? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutType, tutID)));

			MandatoryLevel forceType = (MandatoryLevel) (GetTutorialParamValue(inState, TutorialParam.eTutForceType, tutID)== null? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutForceType, tutID)));

			// A missing flag defaults to 1, so gesture, chef and reverse-match are on unless the
			// config sets 0. Any nonzero value counts as true.
			bool requireGesture = Convert.ToBoolean(GetTutorialParamValue(inState, TutorialParam.eTutRequireGesture, tutID) == null? 1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutRequireGesture, tutID)));

			string tutorialTitle = GetTutorialParamValue(inState, TutorialParam.eTutTitle, tutID) == null ? string.Empty : GetTutorialParamValue(inState, TutorialParam.eTutTitle, tutID).ToString();

			string tutorialDescription = GetTutorialParamValue(inState, TutorialParam.eTutDescription, tutID) == null ? string.Empty : GetTutorialParamValue(inState, TutorialParam.eTutDescription, tutID).ToString();

			// On mission ind with two flow - free match 3 tutorial - required special tut - can't be generic - Tut ID = 121 
			// free match game play - no mission indicator tutorial - target specific tut. 
			if(tutID == 121)
			{
				tutorialDescription = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString(tutorialDescription), RYLocalizationManager.SharedInstance().getLocalizedString("android"));
			}


			int tutorialImageToShow = GetTutorialParamValue(inState, TutorialParam.eTutImage, tutID) == null ? -1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutImage, tutID));

			bool showChef = Convert.ToBoolean(GetTutorialParamValue(inState, TutorialParam.eRequireChef, tutID) == null? 1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eRequireChef, tutID)));

			TutorialPositions chefAlignment = (TutorialPositions) (GetTutorialParamValue(inState, TutorialParam.eTutChefAlignment, tutID) == null ? 0 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutChefAlignment, tutID)));

			// A missing alignment becomes -1 cast to Positions, a value that may have no named
			// member.
			Positions textlignment = (Positions) (GetTutorialParamValue(inState, TutorialParam.eTutTextAlignment, tutID) == null ? -1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eTutTextAlignment, tutID)));

			// Null when the entry is missing or is not a List<object>.
			List<System.Object> oValues = GetTutorialParamValue(inState, TutorialParam.eTutMatchCells, tutID) == null ? null : GetTutorialParamValue(inState, TutorialParam.eTutMatchCells, tutID) as List<System.Object>;

			// A tutorial without "chef_id" uses chef 201.
			int inChefID = GetTutorialParamValue(inState, TutorialParam.eChefId, tutID) == null ? 201 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.eChefId, tutID));

			bool enableReverseMatchBtn = Convert.ToBoolean(GetTutorialParamValue(inState, TutorialParam.mReverseMatch, tutID) == null? 1 : System.Convert.ToInt32(GetTutorialParamValue(inState, TutorialParam.mReverseMatch, tutID)));

			tutDetails = new RYTutorialDetail(tutID,oValues,nextTutId,tutorialForLevel,tutType,forceType,requireGesture,tutorialTitle,tutorialDescription,tutorialImageToShow,chefAlignment,textlignment,showChef,inChefID, enableReverseMatchBtn);
		}
		// Null when the tutorial id is not configured for the state.
		return tutDetails;
	}


    public void UpdateTutorialConfig()
    {
        mTutorialDetails = RYConfigManager.SharedInstance().TutorialDetails;
    }

}
