/*
 * Sends gameplay, economy, purchase and session analytics events through SingularSDK.Event, each
 * built as a dictionary of attributes plus an event name. State lives in PlayerPrefs under
 * "Apsalar_*" keys, and level numbers come from RYUserConfigManager and RYGamePlayer. The single
 * instance is created lazily by SharedInstance, whose Initialize call updates the session counter
 * and launch timestamp. After that, callers use the public methods, which mostly format the level
 * as "Level_NNN" and send one event. The purchase methods also move a stored spender tier up one
 * step per call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Almevia;

public class RYApsalarEventsManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for the lazily created singleton; Unity's overloaded null check makes it
    /// compare equal to null again once its GameObject is destroyed.
    /// </summary>
    private static RYApsalarEventsManager mGlobalRef;

    /// <summary>
    /// Builds the manager on first use as a child GameObject of the utility controller and runs
    /// Initialize once. If that GameObject is later destroyed, the next call builds a new one and
    /// Initialize runs again, counting another session.
    /// </summary>
    public static RYApsalarEventsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject controllerInstance = RYUtilityManagerController.GetController();
            GameObject apsalarObj = new GameObject("RYApsalarManager");
            apsalarObj.transform.SetParent(controllerInstance.transform);
            mGlobalRef = apsalarObj.AddComponent<RYApsalarEventsManager>();
            // Initialize must run before any event method, because it sets the PlayerPrefs keys
            // that the other methods read, such as Apsalar_Session_Count and
            // Apsalar_Player_IAP_Type.
            mGlobalRef.Initialize();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// On the first launch it only seeds defaults. On later launches it first reports the previous
    /// session against days since install, and only then increments the session count and stamps
    /// the new launch time. That order makes the reported values describe the session that just
    /// ended.
    /// </summary>
    void Initialize()
    {
        // A missing Apsalar_FirstLaunch key reads as 0, so this branch runs exactly once per
        // install unless PlayerPrefs are cleared.
        if (PlayerPrefs.GetInt("Apsalar_FirstLaunch", 0) == 0)
        {
            // Starts the spender tier at eUnKnown, which the purchase methods step up through
            // eMinnow, eDolphin, eWhale and eSuperWhale.
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eUnKnown);
            PlayerPrefs.SetInt("Apsalar_FirstLaunch", 1);
            PlayerPrefs.SetString("Apsalar_GamePlayThrough", string.Empty);
            PlayerPrefs.SetFloat("Apsalar_SessionDuration", 0);
        }
        else
        {
            Dictionary<string, object> sessionHistoryAttributes = new Dictionary<string, object>();

            string levelNumber = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
            // The count is read before it is incremented at the end of this method, so it is the
            // number of the previous session. For example, a stored 7 becomes "Session_0007".
            string sessionCount = "Session_" + (PlayerPrefs.GetInt("Apsalar_Session_Count")).ToString("D4");

            // Expects Analytics_FirstLaunchDate to hold a DateTime.ToBinary value written outside
            // this class; a value that is not an integer makes Convert.ToInt64 throw.
            long time = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
            DateTime firstLaunchDT = DateTime.FromBinary(time);

            // This key is written at the end of every Initialize call, so on any non-first launch
            // it holds the previous launch time.
            long SessionlaunchTime = Convert.ToInt64(PlayerPrefs.GetString("Apsalar_SessionLaunchDate"));
            DateTime SessionlaunchDT = DateTime.FromBinary(SessionlaunchTime);
            // TimeSpan.Days truncates, so a gap of 3 days and 20 hours gives the key "Day3".
            TimeSpan lifeTime = SessionlaunchDT.Subtract(firstLaunchDT);
            sessionHistoryAttributes.Add("Day" + lifeTime.Days.ToString(), sessionCount);
            SingularSDK.Event(sessionHistoryAttributes,"Session Cmplt Vs DSI");

            PlayerPrefs.SetString("Apsalar_GamePlayThrough", string.Empty);
            SetABTestConfig();
        }
        // Runs on every launch, including the first, so the first launch stores 1 and the next
        // launch reports "Session_0001".
        PlayerPrefs.SetInt("Apsalar_Session_Count", PlayerPrefs.GetInt("Apsalar_Session_Count", 0) + 1);
        // Stored as the ToBinary long converted to text, the same form this method reads back with
        // Convert.ToInt64 and DateTime.FromBinary.
        PlayerPrefs.SetString("Apsalar_SessionLaunchDate", DateTime.Now.ToBinary().ToString());
    }

    public void SendSingularFirstEvent()
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("remy_sing_param","first_event");
        SingularSDK.Event(attributes, "singular_remy_first");
        
        Debug.Log(" ****** SENT SINGULAR FIRST EVENT ****** ");
    }

    /// <summary>
    /// Sends the supplied user id as the only attribute of the install postback event.
    /// </summary>
    public void SendAttributionData(string ddnaUserID)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("remy_attr_user_id", ddnaUserID);
        SingularSDK.Event(attributes, "ddna_install_postback");
    }

    /// <summary>
    /// Uses LevelProgress.Count without adding 1, unlike OutOfStars and similar methods. With 4
    /// entries this gives "Level_004".
    /// </summary>
    public void TriggerSessionStartEvent()
    {
        string levelNumber = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count).ToString("D3");
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            attributes.Add("level_number", levelNumber);
            SingularSDK.Event(attributes, "Session Start");
        }
    }

    /// <summary>
    /// Sends the notification id as an int attribute next to the formatted level string.
    /// </summary>
    public void TriggerLaunchByNotification(int inId)
    {
        string levelNumber = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count).ToString("D3");
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("level_number", levelNumber);
        attributes.Add("notification_id", inId);
        SingularSDK.Event(attributes, "launch_by_notification");
    }

    /// <summary>
    /// Runs at the end of a level. The completion events are sent only when getReplayCount reports
    /// 1 for the level and the level was completed. Booster usage and the booster total are then
    /// sent on every call, whether the level was won or lost.
    /// </summary>
    public void LevelOverApsalarEvents(int levelNumber, bool isLevelComplete, string levelOverReson)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        // D3 pads to three digits: 7 gives "Level_007". Numbers of 1000 or more keep all of their
        // digits.
        string levelName = "Level_" + (levelNumber).ToString("D3");
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 1)
        {
            if (isLevelComplete)
            {
                // The per-level "_Completed" event is limited to levels 1 through 50; the general
                // "Completed Level" event below has no such limit.
                if (levelNumber <= 50)
                {
                    SingularSDK.Event(levelName + "_Completed");
                }
                RYUserConfigManager.SharedInstance().AddGamePlayThrough("11");
                // One dictionary is reused for several events, so it is cleared before each new
                // set of attributes to keep keys from earlier events out.
                attributes.Clear();
                attributes.Add("Complete", levelName);
                SingularSDK.Event(attributes, "Completed Level");
                attributes.Clear();

                long time = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
                DateTime firstLaunchDT = DateTime.FromBinary(time);
                DateTime lastLaunchDT = DateTime.Now;
                TimeSpan lifeTime = lastLaunchDT.Subtract(firstLaunchDT);
                // Same day arithmetic as Initialize, but measured from install to now. Completing
                // level 12 on day 5 sends {"Day5": "Level_012"}.
                attributes.Add("Day" + lifeTime.Days, levelName);
                SingularSDK.Event(attributes, "Lvl Cmplt Vs DSI");
            }
        }
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("12");
        attributes.Clear();
        // Declared outside the block below because the "Max Boosters Used" event after the block
        // also reads it.
        int totalChefPowerUsage = 0;
        {
            Dictionary<string, int> events = RYGamePlayer.SharedInstance().CHEF_BOOSTERS_USED;
            foreach (KeyValuePair<string, int> keyValue in events)
            {
                totalChefPowerUsage += keyValue.Value;
                // Each key joins a booster name and its use count. For example, {A:2, B:1} gives
                // the keys "A_2" and "B_1" with the level name as value, and a total of 3.
                attributes.Add(keyValue.Key + "_" + keyValue.Value, levelName);
            }
            // The per-booster event is skipped when no boosters were used.
            if (totalChefPowerUsage > 0)
            {
                SingularSDK.Event(attributes, "Chef PowerUp Usage");
            }
        }
        attributes.Clear();
        // The total is both the key (as text) and the value. With the total of 3 above, the
        // attributes are {"3": 3}, and a total of 0 still sends {"0": 0}.
        attributes.Add(totalChefPowerUsage.ToString(), totalChefPowerUsage);
        SingularSDK.Event(attributes, "Max Boosters Used");
        attributes.Clear();
        {
            Dictionary<string, int> events = RYGamePlayer.SharedInstance().CONNECTION_DETAILS;
            foreach (KeyValuePair<string, int> keyValue in events)
            {
                // Each ingredient key is mapped to a color name and its count is padded to two
                // digits. For example, eMeat with 4 gives "Pink_04".
                attributes.Add(GetNameOfIngredients(keyValue.Key) + "_" + keyValue.Value.ToString("D2"), levelName);
            }
            // Builds and sends its own dictionary, so the attributes collected in the loop above
            // are not part of the event it sends.
            SendApsalarLvlOverResourceEvent();
        }
    }

    /// <summary>
    /// Sends "Source - Star", the same event name as StarsSourceByLevel, with the fixed key "Level
    /// Over" and the level from RYGamePlayer.CURRENT_LEVEL.
    /// </summary>
    void SendApsalarLvlOverResourceEvent()
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        {
            attributes.Clear();
            attributes.Add("Level Over", levelNumber);
            SingularSDK.Event(attributes, "Source - Star");
        }
    }

    /// <summary>
    /// Here and in the three methods that follow, the caller's location string becomes the
    /// attribute key and the caller's pre-formatted level string becomes its value.
    /// </summary>
    public void GoldSourceByLevel(string fromLocation, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(fromLocation, levelNo);
        SingularSDK.Event(attributes, "Source - GoldBar");
    }

    public void GoldSinkByLevel(string fromLocation, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(fromLocation, levelNo);
        SingularSDK.Event(attributes, "Sink - GoldBar");
    }

    public void StarsSourceByLevel(string fromLocation, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(fromLocation, levelNo);
        SingularSDK.Event(attributes, "Source - Star");
    }

    public void StarsSinkByLevel(string fromLocation, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(fromLocation, levelNo);
        SingularSDK.Event(attributes, "Sink - Star");
    }

    public void ChefBoxCollected(string ChefBoxName, string cardsDetails, string levelNo)
    {

    }

    public void ChefUpgraded(string paramKey, string levelNo)
    {

    }

    /// <summary>
    /// Formats the level from the number passed in, whereas the other "Out of" methods derive it
    /// from LevelProgress.Count + 1.
    /// </summary>
    public void OutOfMoves(int levelNumber)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelName = "Level_" + levelNumber.ToString("D3");
        attributes.Add("Levels", levelName);
        SingularSDK.Event(attributes, "Out of Moves");
    }

    public void OutOfStars()
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        // LevelProgress.Count + 1 is used as the level the player is on. With 9 entries this gives
        // "Level_010".
        string levelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        attributes.Add("Levels", levelName);
        SingularSDK.Event(attributes, "Out of Stars");
    }

    public void OutOfGoldBars()
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        attributes.Add("Levels", levelName);
        SingularSDK.Event(attributes, "Out of GoldBars");
    }

    public void OutOfLives()
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        attributes.Add("Levels", levelName);
        SingularSDK.Event(attributes, "Out of Life");
    }

    /// <summary>
    /// The enum is turned into its name string so that GetNameOfIngredients can compare it. For
    /// example, eVeggies with 3 gives "Green_03".
    /// </summary>
    public void IngredientConnectedByLevel(IngredientsType eType, int count)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        attributes.Add(GetNameOfIngredients(eType.ToString()) + "_" + count.ToString("D2"), levelNumber);
        SingularSDK.Event(attributes, "Ingredients Connected By Level");
    }

    public void ButtonTaps(string buttonName, string levelNo)
    {

    }

    public void PlusFiveMovesPurchased(int extraMovesCount)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelName = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        // The count is padded to three digits inside the key: 5 becomes "Count005".
        attributes.Add("Count" + extraMovesCount.ToString("D3"), levelName);
        SingularSDK.Event(attributes, "Plus 5 Moves Purchaced");
    }

    /// <summary>
    /// The event name comes from the caller. The attribute key is the current session number, taken
    /// after Initialize has incremented it, and the value is the next level.
    /// </summary>
    public void TutorialEvents(string tutorialLvl)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        {
            string sessionCount = "Session_" + (PlayerPrefs.GetInt("Apsalar_Session_Count")).ToString("D4");
            attributes.Add(sessionCount, levelNumber);
            SingularSDK.Event(attributes, tutorialLvl);
        }
    }

    /// <summary>
    /// The caller supplies both the event name and the pack key; the value is the next level.
    /// </summary>
    public void ViewInAppItems(string eventName, string packName)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        attributes.Add(packName, levelNumber);
        SingularSDK.Event(attributes, eventName);
    }

    public void LevelBeginEvent(string levelNumber)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Level", levelNumber);
        SingularSDK.Event(attributes, "Level Begin");
    }

    /// <summary>
    /// Reports only while getReplayCount is 0 for the level. PlayClickOnTeamSelection below uses
    /// the same check.
    /// </summary>
    public void LevelButtonOnMapClick(int levelNumber)
    {
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 0)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            string levelNo = "Level_" + (levelNumber).ToString("D3");
            attributes.Add("Level", levelNo);
            SingularSDK.Event(attributes, "Level Btn Click OnMap");
        }
    }

    public void PlayClickOnTeamSelection(int levelNumber)
    {
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 0)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            string levelNo = "Level_" + (levelNumber).ToString("D3");
            attributes.Add("Level", levelNo);
            SingularSDK.Event(attributes, "Play OnTeamSelectn");
        }
    }

    public void ChefInfoClicked(ChefType chefID)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        attributes.Add(chefID.ToString(), levelName);
        SingularSDK.Event(attributes, "Chef Info Tap");
    }

    /// <summary>
    /// Every list entry becomes a key with the same level value. Dictionary.Add throws
    /// ArgumentException when the list holds the same string twice, and an empty list sends the
    /// event with no attributes.
    /// </summary>
    public void PayGateEvents(List<string> attribute, int level)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + (level).ToString("D3");

        for (int count = 0; count < attribute.Count; count++)
        {
            attributes.Add(attribute[count], levelNumber);
        }
        SingularSDK.Event(attributes, "Paygate Info");
    }

    public void PayGateShown(int LevelNumber)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + (LevelNumber).ToString("D3");
        attributes.Add("Level", levelNumber);
        SingularSDK.Event(attributes, "Paygate Shown");
    }

    public void PayGateClosedClick(int LevelNumber)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNumber = "Level_" + (LevelNumber).ToString("D3");
        attributes.Add("Level", levelNumber);
        SingularSDK.Event(attributes, "Paygate Closed Click");
    }

    public void FacebookLogin(string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Level", levelNo);
        SingularSDK.Event(attributes, "Login Success - Facebook");
    }

    public void FacebookShare(string shareLocation, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(shareLocation, levelNo);
        SingularSDK.Event(attributes, "Virality - Facebook shares");
    }

    public void FacebookInvite(string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Invites", levelNo);
        SingularSDK.Event(attributes, "Virality - Facebook Invites");
    }

    public void FacebookGiftSent(string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Sent", levelNo);
        SingularSDK.Event(attributes, "Virality: Gifts Sent");
    }

    /// <summary>
    /// The caller names the event; the only attribute is the level.
    /// </summary>
    public void RateUSEvents(string EventName, string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Level", levelNo);
        SingularSDK.Event(attributes, EventName);
    }

    /// <summary>
    /// Reads Apsalar_IAP_Count but does not change it. The stored count picks the history key, for
    /// example "Purchase3", and decides whether a payer event follows.
    /// </summary>
    public void InAppPurchased(string m_packName,  string levelNo)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(m_packName, levelNo);
        SingularSDK.Event(attributes, "All IAP");
        {
            int currentIAP = 0;
            currentIAP = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
            attributes.Clear();
            string iapHistoryAttr = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
            attributes.Add(iapHistoryAttr, m_packName + "_" + levelNo);
            SingularSDK.Event(attributes, "Purchase History");
            attributes.Clear();
            // Only counts of exactly 1 or 2 send a payer event; any other count sends none.
            if (currentIAP == 1)
            {
                attributes.Add("First Purchase", levelNo);
                SingularSDK.Event(attributes, "New Payer");
            }
            else if (currentIAP == 2)
            {
                attributes.Add("Repeat Purchase", levelNo);
                SingularSDK.Event(attributes, "Repeat Payer");
            }
        }
    }


    /// <summary>
    /// Sends the same "All IAP", "Purchase History" and payer events as InAppPurchased, using the
    /// next level. It then may move the stored spender tier up one step and finally reports the
    /// currency source. Apsalar_IAP_Total_Cost is read here but never written by this method.
    /// </summary>
    public void IAPPurchaseDoneEvents(string m_packName, CurrencyType inType, float price)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        int currentIAP = 0;
        currentIAP = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        float currentIAPTotalCost = PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0);
        attributes.Add(m_packName, levelNo);
        SingularSDK.Event(attributes, "All IAP");
        attributes.Clear();
        string iapHistoryAttr = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
        attributes.Add(iapHistoryAttr, m_packName + "_" + levelNo);
        SingularSDK.Event(attributes, "Purchase History");
        attributes.Clear();
        // The payer event depends on the stored purchase count alone: 1 sends New Payer, 2 sends
        // Repeat Payer, and other values send nothing.
        if (currentIAP == 1)
        {
            attributes.Add("First Purchase", levelNo);
            SingularSDK.Event(attributes, "New Payer");
        }
        else if (currentIAP == 2)
        {
            attributes.Add("Repeat Purchase", levelNo);
            SingularSDK.Event(attributes, "Repeat Payer");
        }
        attributes.Clear();
        string eventName = string.Empty;
        {
            long time = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
            DateTime firstLaunchDT = DateTime.FromBinary(time);
            DateTime lastLaunchDT = DateTime.Now;
            TimeSpan lifeTime = lastLaunchDT.Subtract(firstLaunchDT);
            // These three attributes are shared by whichever tier event fires below. DayOfEntry
            // uses the same truncated day count as the level events.
            attributes.Add("LevelOfEntry", levelNo);
            attributes.Add("SessionOfEntry", PlayerPrefs.GetInt("Apsalar_Session_Count").ToString());
            attributes.Add("DayOfEntry", "Day"+lifeTime.Days.ToString());
        }
        // The else-if chain checks the stored tier, so each call can raise it by one step at most.
        // eUnKnown becomes eMinnow whatever the cost. eMinnow needs a total above 3, eDolphin
        // above 10 and eWhale above 300. A player whose tier is eUnKnown and whose total is 500
        // therefore needs four calls to reach eSuperWhale, and a call whose threshold is not met
        // sends no tier event.
        if (currentIAPTotalCost > 300 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eWhale)
        {
            eventName = "Super_Whales";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eSuperWhale);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("55");
        }
        else if (currentIAPTotalCost > 10 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eDolphin)
        {
            eventName = "Whales";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eWhale);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("54");
        }
        else if (currentIAPTotalCost > 3 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eMinnow)
        {
            eventName = "Dolphins";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eDolphin);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("53");
        }
        else if (PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eUnKnown)
        {
            eventName = "Minnows";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eMinnow);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("52");
        }
        attributes.Clear();
        // Only gold bar and star purchases produce a source event, labelled "Made IAP" with the
        // next level; other currency types fall to the default case and send nothing further.
        switch (inType)
        {
            case CurrencyType.eGoldBars:
                {
                    GoldSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
                    RYUserConfigManager.SharedInstance().AddGamePlayThrough("02");
                }
                break;
            case CurrencyType.eStars:
                {
                    StarsSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
                    RYUserConfigManager.SharedInstance().AddGamePlayThrough("01");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Follows the same steps as IAPPurchaseDoneEvents. The currency is given as two flags instead
    /// of an enum, so both star and gold source events can fire for one pack.
    /// AddGamePlayThrough("05") is called whatever the flags are.
    /// </summary>
    public void OfferPackPurchaseDoneEvents(string m_packName, bool isGoldBar, bool isStars, float price)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        int currentIAP = 0;
        currentIAP = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        float currentIAPTotalCost = PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0);
        attributes.Add(m_packName, levelNo);
        SingularSDK.Event(attributes, "All IAP");
        attributes.Clear();
        string iapHistoryAttr = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
        attributes.Add(iapHistoryAttr, m_packName + "_" + levelNo);
        SingularSDK.Event(attributes, "Purchase History");
        attributes.Clear();
        if (currentIAP == 1)
        {
            attributes.Add("First Purchase", levelNo);
            SingularSDK.Event(attributes, "New Payer");
        }
        else if (currentIAP == 2)
        {
            attributes.Add("Repeat Purchase", levelNo);
            SingularSDK.Event(attributes, "Repeat Payer");
        }
        attributes.Clear();
        string eventName = string.Empty;
        {
            long time = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
            DateTime firstLaunchDT = DateTime.FromBinary(time);
            DateTime lastLaunchDT = DateTime.Now;
            TimeSpan lifeTime = lastLaunchDT.Subtract(firstLaunchDT);
            attributes.Add("LevelOfEntry", levelNo);
            attributes.Add("SessionOfEntry", PlayerPrefs.GetInt("Apsalar_Session_Count").ToString());
            attributes.Add("DayOfEntry", "Day" + lifeTime.Days.ToString());
        }
        // Same one-step tier ladder and thresholds as in IAPPurchaseDoneEvents.
        if (currentIAPTotalCost > 300 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eWhale)
        {
            eventName = "Super_Whales";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eSuperWhale);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("55");
        }
        else if (currentIAPTotalCost > 10 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eDolphin)
        {
            eventName = "Whales";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eWhale);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("54");
        }
        else if (currentIAPTotalCost > 3 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eMinnow)
        {
            eventName = "Dolphins";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eDolphin);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("53");
        }
        else if (PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == (int)Player_IAP_Type.eUnKnown)
        {
            eventName = "Minnows";
            SingularSDK.Event(attributes, eventName);
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", (int)Player_IAP_Type.eMinnow);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("52");
        }
        attributes.Clear();
        // The two flags are checked independently; if both are false, no source event is sent.
        if (isStars == true)
        {
            StarsSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
        }
        if (isGoldBar == true)
        {
            GoldSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
        }
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("05");
    }

    public void TriggerChefEligible(string attrName)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("Chef_Eligible", attrName);
        SingularSDK.Event(attributes, "Chef_Upgrade_Eligible");
    }

    public void TriggerChefBoxSource(string attrName)
    {
    }

    public void TriggerChefBoxSink(string attrName)
    {
    }

    public void MultitaskEvent(string multitaskCount, string levelNo, string levelFailedAttempt)
    {
    }

    /// <summary>
    /// The caller's days string is the attribute key with the level as value, and the screen name
    /// is added under "screen_name".
    /// </summary>
    public void LastScreenBeforQuit(string lastScreenName, string levelNo, string daysToString)
    {
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            attributes.Add(daysToString, levelNo);
            attributes.Add("screen_name", lastScreenName);
            SingularSDK.Event(attributes, "LastScreen_BeforQuit");
        }
    }

    /// <summary>
    /// Sends all five caller strings as attributes of one "purchase_status" event.
    /// </summary>
    public void PurchaseEvent(string levelNo, string statusString, string packName, string storeId, string msg)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("level_number", levelNo);
        attributes.Add("product_name", packName);
        attributes.Add("product_id", storeId);
        attributes.Add("status", statusString);
        attributes.Add("reason", msg);
        SingularSDK.Event(attributes, "purchase_status");
    }

    /// <summary>
    /// Called from Initialize on every launch except the first. An id of 0 or less sends no event;
    /// a positive id such as 2 sends {"config_value": "config_2"}.
    /// </summary>
    public void SetABTestConfig()
    {
        int id = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (id > 0)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            attributes.Add("config_value", "config_" + id);
            SingularSDK.Event(attributes, "player_config");
        }
    }

    /// <summary>
    /// Sends two events: an "ad_interaction" event keyed by the ad name, and a second event with no
    /// attributes whose name is the ad name itself.
    /// </summary>
    public void Ads_Interaction(string levelNo, string adsName)
    {
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add(adsName, levelNo);
        SingularSDK.Event(attributes, "ad_interaction");
        SingularSDK.Event(adsName);
    }

    /// <summary>
    /// Maps the user's balance of the given currency to a text bucket. Ranges are inclusive and
    /// checked in order, so 150 falls in "101 to 200". Any balance that matches no row, such as
    /// 60000 or a negative value, returns "more than 50000".
    /// </summary>
    string RemainingCoinsStars(CurrencyType eType)
    {
        // Each row holds the inclusive bounds of the label at the same index in values, so the two
        // arrays must stay the same length and in the same order.
        long[,] minMax = new long[,] {
            {0 , 5 },
            {6 , 10 },
            {11 , 20 },
            {21 , 50 },
            {51 , 100},
            {101 , 200},
            {201 , 300},
            {301 , 400},
            {401 , 500},
            {501 , 700},
            {701 , 1000},
            {1001 , 1500},
            {1501 , 2000},
            {2001 , 3000},
            {3001 , 5000},
            {5001 , 10000},
            {10001 , 15000},
            {15001 , 20000},
            {20001 , 30000},
            {30001 , 40000},
            {40001 , 50000},
        };
        string[] values = new string[] {
            "0 to 5",
            "6 to 10",
            "11 to 20",
            "21 to 50",
            "51 to 100",
            "101 to 200",
            "201 to 300",
            "301 to 400",
            "401 to 500",
            "501 to 700",
            "701 to 1000",
            "1001 to 1500",
            "1501 to 2000",
            "2001 to 3000",
            "3001 to 5000",
            "5001 to 10000",
            "10001 to 15000",
            "15001 to 20000",
            "20001 to 30000",
            "30001 to 40000",
            "40001 to 50000",
        };
        long availableBalance = RYUserConfigManager.SharedInstance().GetUserBalance(eType);
        for (int index = 0; index < values.Length; index++)
        {
            if (minMax[index, 0] <= availableBalance && minMax[index, 1] >= availableBalance)
            {
                return values[index];
            }
        }
        return "more than 50000";
    }

    /// <summary>
    /// Divides the stored duration by 60 and buckets it by minutes. Bounds are shared between
    /// neighbouring rows and the first match wins, so 120 stored gives exactly 2 and lands in "1 to
    /// 2 min".
    /// </summary>
    string GetSessionDuration()
    {
        float session = PlayerPrefs.GetFloat("Apsalar_SessionDuration") / 60;
        float[,] minMax = new float[,] {
            {0 , 1 },
            {1 , 2 },
            {2 , 5 },
            {5 , 10 },
            {10 , 20}
        };
        string[] values = new string[] {
            "0 to 1 min",
            "1 to 2 min",
            "2 to 5 min",
            "5 to 10 min",
            "10 to 20 min",
        };
        for (int index = 0; index < values.Length; index++)
        {
            if (minMax[index, 0] <= session && minMax[index, 1] >= session)
            {
                return values[index];
            }
        }
        // The stored duration is reset only when it falls past every bucket, which includes values
        // above 20 and negative values; a duration inside a bucket is left as it is.
        PlayerPrefs.SetFloat("Apsalar_SessionDuration", 0);
        return "> 20 min";
    }

    /// <summary>
    /// Buckets the current level's duration in minutes with the same table and first-match rule as
    /// GetSessionDuration, but it writes nothing to PlayerPrefs.
    /// </summary>
    string GetLevelDuration()
    {
        float time = RYGamePlayer.SharedInstance().LevelDurationInMinuts();
        float[,] minMax = new float[,] {
            {0 , 1 },
            {1 , 2 },
            {2 , 5 },
            {5 , 10 },
            {10 , 20}
        };
        string[] values = new string[] {
            "0 to 1 min",
            "1 to 2 min",
            "2 to 5 min",
            "5 to 10 min",
            "10 to 20 min",
        };
        for (int index = 0; index < values.Length; index++)
        {
            if (minMax[index, 0] <= time && minMax[index, 1] >= time)
            {
                return values[index];
            }
        }
        return "> 20 min";
    }
    
    /// <summary>
    /// Compares the string against IngredientsType names, so callers must pass the exact enum name,
    /// for example "eFruits", which maps to "Red". Any other string returns "None".
    /// </summary>
    public string GetNameOfIngredients(string eType)
    {
        string ingredientsName = "None";
        if (eType == IngredientsType.eFruits.ToString())
        {
            ingredientsName = "Red";
        }
        else if (eType == IngredientsType.eMeat.ToString())
        {
            ingredientsName = "Pink";
        }
        else if (eType == IngredientsType.eMilkProducts.ToString())
        {
            ingredientsName = "Yellow";
        }
        else if (eType == IngredientsType.eSpices.ToString())
        {
            ingredientsName = "Brown";
        }
        else if (eType == IngredientsType.eVeggies.ToString())
        {
            ingredientsName = "Green";
        }
        return ingredientsName;
    }
}
