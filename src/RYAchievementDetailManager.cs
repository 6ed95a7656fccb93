/*
 * Gives a lazily created single instance that reads achievement configuration and user progress
 * stored as nested string-keyed dictionaries. Each enum parameter is turned into a field name by a
 * switch, and the Get...Data methods turn an integer id into its decimal string, pick that id's
 * inner dictionary, then read the mapped field. They return null when the outer dictionary, the id
 * or the field is absent. Stage-level lookups take a stage dictionary the caller has already
 * pulled out. The config reference is read at construction and replaced only by
 * UpdateAchivementConfig.
 */
using System.Collections.Generic;
using Almevia;

public class RYAchievementDetailManager
{

    private static RYAchievementDetailManager mGlobalRef;

    /// <summary>
    /// Snapshot of the config manager's achievement details, keyed by achievement id as a decimal
    /// string, with each value read as a Dictionary&lt;string, object&gt; of fields.
    /// </summary>
    private Dictionary<string, object> mAchievmentDetails;

    private RYAchievementDetailManager()
    {
        mAchievmentDetails = RYConfigManager.SharedInstance().AchievementDetails;
    }

    /// <summary>
    /// The instance is built on the first call, so the details snapshot reflects whatever the
    /// config manager held at that moment.
    /// </summary>
    public static RYAchievementDetailManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAchievementDetailManager();
        }
        return mGlobalRef;
    }



    /// <summary>
    /// Enum values not listed here return null as the key.
    /// </summary>
    public string GetServerKey(AchivementParam inParam)
    {
        string returnKey = null;

        switch (inParam)
        {
            case AchivementParam.eAchivementId:
                returnKey = "id";
                break;
            case AchivementParam.eAchivementMainTitle:
                returnKey = "title";
                break;
            case AchivementParam.eAchivementMainDesc:
                returnKey = "main_desc";
                break;
            case AchivementParam.eAchivementRewardType:
                returnKey = "reward_type";
                break;
            // This field holds the list of stage entries, not a number; GetTotalStageCount counts
            // the list.
            case AchivementParam.eAchivementTotalStages:
                returnKey = "stages";
                break;           
            case AchivementParam.eAchivementOrder:
                returnKey = "order";
                break;           
        }

        return returnKey;
    }

    public string GetServerStageKey(AchivementStageParam inParam)
    {
        string returnKey = null;

        switch (inParam)
        {
            case AchivementStageParam.eAchivementName:
                returnKey = "name";
                break;
            case AchivementStageParam.eAchivementTargetCount:
                // Key strings are compared exactly against dictionary keys, so their spelling must
                // stay as written.
                returnKey = "taget_count";
                break;
            case AchivementStageParam.eAchivementOtherTargetCount:
                returnKey = "other_taget_count";
                break;
            case AchivementStageParam.eAchivementRewardCount:
                returnKey = "reward_count";
                break;           
            case AchivementStageParam.eAchivementXpPoints:
                returnKey = "xp_points";
                break;           
            // Only the Android-suffixed field is read for this parameter.
            case AchivementStageParam.eAchievementGcId:
                returnKey = "gc_id_android";
                break;
        }

        return returnKey;
    }

    public string GetProgressKey(AchivementProgressParam inParam)
    {
        string returnKey = null;

        switch (inParam)
        {
            case AchivementProgressParam.eCurrentProgress:
                returnKey = "current_progress";
                break;
            case AchivementProgressParam.eTotalStage:
                // Same field name as the server stage list, but read from the progress dictionary
                // instead.
                returnKey = "stages";
                break;
        }

        return returnKey;
    }

    public string GetProgressStageKey(AchivementProgressStageParam inParam)
    {
        string returnKey = null;

        switch (inParam)
        {
            // As with the other keys, these strings must match the progress data exactly.
            case AchivementProgressStageParam.eIsAchived:
                returnKey = "isAchived";
                break;
            case AchivementProgressStageParam.eIsClaimed:
                returnKey = "isClamed";
                break;
        }

        return returnKey;
    }

    /// <summary>
    /// Example: id 7 looks up "7"; if that entry is a dictionary containing the mapped field (say
    /// "title"), its object is returned, otherwise null.
    /// </summary>
    public object GetServerData(int inID, AchivementParam inParam)
    {
        object getData = null;

        string nkey = GetServerKey(inParam);

        Dictionary<string, object> _dict = null;

        string achvId = inID.ToString();

        if (!RYUtilities.isGameObjectNull(mAchievmentDetails) && mAchievmentDetails.ContainsKey(achvId))
        {
            _dict = mAchievmentDetails[achvId] as Dictionary<string, object>;

            if (_dict.ContainsKey(nkey))
            {
                getData = _dict[nkey];
            }
        }


        return getData;
    }

    /// <summary>
    /// Reads one field from a single stage dictionary, such as an element of the "stages" list;
    /// null or missing input gives null.
    /// </summary>
    public object GetServerStageData(Dictionary<string, object> inData, AchivementStageParam inParam)
    {
        object getData = null;

        string nkey = GetServerStageKey(inParam);

        if (!RYUtilities.isGameObjectNull(inData) && inData.ContainsKey(nkey))
        {
            getData = inData[nkey];
        }


        return getData;
    }


    /// <summary>
    /// Same lookup as GetServerData, but against a progress dictionary passed in by the caller
    /// instead of the cached config.
    /// </summary>
    public object GetProgressData(int inID, AchivementProgressParam inParam, Dictionary<string, object> userProgressDisctionary)
    {
        object getData = null;

        string nkey = GetProgressKey(inParam);

        Dictionary<string, object> _dict = null;

        string achvId = inID.ToString();

        if (!RYUtilities.isGameObjectNull(userProgressDisctionary) && userProgressDisctionary.ContainsKey(achvId))
        {
            _dict = userProgressDisctionary[achvId] as Dictionary<string, object>;

            if (_dict.ContainsKey(nkey))
            {
                getData = _dict[nkey];
            }
        }


        return getData;
    }

    /// <summary>
    /// Reads an achieved or claimed flag from one progress stage entry, returning null if the entry
    /// or field is absent.
    /// </summary>
    public object GetProgressStageData(Dictionary<string, object> inData, AchivementProgressStageParam inParam)
    {
        object getData = null;

        string nkey = GetProgressStageKey(inParam);

        if (!RYUtilities.isGameObjectNull(inData) && inData.ContainsKey(nkey))
        {
            getData = inData[nkey];
        }


        return getData;
    }




    /// <summary>
    /// Returns 0 when details are not loaded or the id is absent; otherwise the length of the
    /// "stages" list, so three stage entries give 3.
    /// </summary>
    public int GetTotalStageCount(int inID)
    {
        int stageC = 0;

        string achvId = inID.ToString();

        if (!RYUtilities.isGameObjectNull(mAchievmentDetails) && mAchievmentDetails.ContainsKey(achvId))
        {

            // The id check above only confirms the entry exists, so this relies on the entry
            // having a "stages" list.
            List<object> _listTemp = GetServerData(inID, AchivementParam.eAchivementTotalStages) as List<object>;

            stageC = _listTemp.Count;

        }

        return stageC;
    }

    /// <summary>
    /// True only when details are loaded and the id's decimal string is a key.
    /// </summary>
    public bool IskeyInServer(int inId)
    {
        bool isTrue = false;

        string achvId = inId.ToString();

        if (!RYUtilities.isGameObjectNull(mAchievmentDetails) && mAchievmentDetails.ContainsKey(achvId))
        {
            isTrue = true;
        }

        return isTrue;
    }

    /// <summary>
    /// Lookups made before this call keep using the previous snapshot.
    /// </summary>
    public void UpdateAchivementConfig()
    {
        mAchievmentDetails = RYConfigManager.SharedInstance().AchievementDetails;
    }

}

/// <summary>
/// Counts of achieved and claimed stages for one achievement.
/// </summary>
public struct AchievedAndClaimedStruct
{
    public int AchievedCountPerAchievement;
    public int ClaimedCountPerAchievement;

    public AchievedAndClaimedStruct(int achievedCount, int claimedCount)
    {
        AchievedCountPerAchievement = achievedCount;
        ClaimedCountPerAchievement = claimedCount;
    }
}

/// <summary>
/// Pairs an achievement id with its title key; the constructor's nameKey argument becomes TitleKey.
/// </summary>
public struct AchievedPanelDataStruct
{
    public AchievementId achievementId;
    public string TitleKey;

    public AchievedPanelDataStruct(AchievementId id, string nameKey)
    {
        achievementId = id;
        TitleKey = nameKey;
    }
}
