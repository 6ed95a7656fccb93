/*
 * Keeps the player's level-map progress, a set of cities with their levels and star counts, in one
 * LevelMapData object and stores it as JSON in a fixed file under Unity's persistent data path.
 * Awake registers the component as the shared instance and then calls Load. Load reads the file
 * when it exists and otherwise builds default progress in memory. Save writes the current object
 * back to the same file. SharedInstance returns null, after logging, until Awake has run.
 */
using UnityEngine;
using System.IO;
using System;

/// <summary>
/// Marked Serializable so JsonUtility writes and reads it as part of the nested GameData object; in
/// the default data totalLevels equals the length of levelInfo.
/// </summary>
[Serializable]
public class City
{
    public bool cityLockStatus;
    public int totalLevels;
    public LevelInfo[] levelInfo;
}

[Serializable]
public class LevelInfo
{
    public int stars;
}
[Serializable]
public class LevelMapData
{
    public int lastUnlockLevel;
    public int totalCities;
    public City[] city;
}

[Serializable]
class GameData
{
    public LevelMapData levelMapData;
}

public class RYLevelMapDataManager : MonoBehaviour {

    public LevelMapData levelMapData = null;
    /// <summary>
    /// Set by Awake, so if several of these components wake, the last one to do so is the one
    /// returned.
    /// </summary>
    static private RYLevelMapDataManager m_globalManger = null;
    public static RYLevelMapDataManager SharedInstance()
    {
        if (m_globalManger == null) {
            RYUtilities.LogText ("LevelMapDataManager is null ");
        }
        return m_globalManger;
    }

    // Use this for initialization
    void Awake () {
        m_globalManger = this;
        RYUtilities.LogText ("LevelMapDataManager is not null ");
        // Gives Load's default branch an object to fill; when the save file exists, Load replaces
        // this object with the parsed one.
        levelMapData = new LevelMapData ();
        Load ();
    }

    public void Save ()
    {
        // Wrapping the data gives the JSON a root object with a levelMapData field, which is the
        // shape Load parses back.
        GameData data = new GameData();
        data.levelMapData = levelMapData;
        // WriteAllText replaces the whole file on every save, at the same path that Load checks.
        File.WriteAllText (Application.persistentDataPath + "/" + "LevelInfo" + ".dat", JsonUtility.ToJson (data));
    }

    public void Load()
    {
        if (File.Exists (Application.persistentDataPath + "/" + "LevelInfo" + ".dat"))
        {
            GameData data = JsonUtility.FromJson<GameData> (File.ReadAllText (Application.persistentDataPath + "/" + "LevelInfo" + ".dat"));
            levelMapData = data.levelMapData;
        }
        else
        {
            // Default progress has 2 cities with 34 levels each, so 68 LevelInfo entries with 0
            // stars; nothing is written to disk until Save is called.
            levelMapData.lastUnlockLevel = 0;
            levelMapData.totalCities = 2;
            levelMapData.city = new City[levelMapData.totalCities];
            for(int i=0; i<levelMapData.totalCities;i++)
            {
                levelMapData.city [i] = new City ();
                if (i == 0) {
                    levelMapData.city[i].cityLockStatus = false;
                } else {
                    levelMapData.city[i].cityLockStatus = false;
                }
                levelMapData.city[i].totalLevels = 34;
                levelMapData.city[i].levelInfo = new LevelInfo[levelMapData.city[i].totalLevels];
                for (int j=0; j < levelMapData.city [i].totalLevels;j++)
                {
                    levelMapData.city [i].levelInfo [j] = new LevelInfo ();
                    levelMapData.city [i].levelInfo [j].stars = 0;
                }
            }
        }
    }
}
