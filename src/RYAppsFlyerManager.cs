using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared analytics hook. Every event method has an empty body, so game code can keep calling them
/// and nothing is sent until the bodies are filled in.
/// </summary>
public class RYAppsFlyerManager : MonoBehaviour
{
    //===============================
    //Configuration
    //===============================
    private static RYAppsFlyerManager mGlobalRef;
    /// <summary>
    /// Key and app id are text placeholders and are not read anywhere in this class.
    /// </summary>
    public const string APPSFLYER_KEY = "YOUR_APPSFLYER_DEV_KEY";
    public const string AppID = "YOUR_APP_ID";

    /// <summary>
    /// The first call builds a GameObject under the utility manager controller, so it must run on
    /// the main thread and after that controller is available.
    /// </summary>
    public static RYAppsFlyerManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            var tManagerParent = RYUtilityManagerController.GetController();
            var obj = new GameObject("RYAppsFlyerManager");
            obj.transform.SetParent(tManagerParent.transform);
            // Assigned before Initialize so that any SharedInstance call made during
            // initialisation reuses this instance instead of building a second object.
            mGlobalRef = obj.AddComponent<RYAppsFlyerManager>();
            mGlobalRef.Initialize();
        }

        return mGlobalRef;
    }

    private void Initialize()
    {
    }

    //============= SPLASH ANALYTICS ==============//
    /// <summary>
    /// Splashs the loading once.
    /// </summary>
    public void SplashLoadingOnce(bool isDoneLoading)
    {
    }

    /// <summary>
    /// Levels the completed.
    /// </summary>
    public void LevelCompleted(string levelNo, int levelAttempt, string daysToString, string boosterUsageStatus, string journalTask)
    {
    }

    /// <summary>
    /// Any skill level other than high or low, including values added later, reports as the optimal
    /// level.
    /// </summary>
    string GetUserSkillLevel(Almevia.PlayerSkillLevel eType)
    {
        string retVal = "optimal_skill_level";
        switch (eType)
        {
            case Almevia.PlayerSkillLevel.eHighSkilledPlayer:
                retVal = "high_skill_level";
                break;
            case Almevia.PlayerSkillLevel.eLowSkilledPlayer:
                retVal = "low_skill_level";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// Accepts the level-over details and currently discards them, like the other event methods.
    /// </summary>
    public void LevelOver(string levelNo, bool isLevelComplete, string  levelOverReson, string daysToString, string nearMissStatus, string boosterUsageStatus)
    {
    }

    //============= STARS/HINT ANALYTICS ==============//

    /// <summary>
    /// Starses the sink by level.
    /// </summary>
    /// <param name="fromLocation">From location.</param>
    public void StarsSinkByLevel(string fromLocation, string levelNo)
    {
    }

    public void StarsSourceByLevel(string fromLocation, string levelNo)
    {
    }

    //============= GOLD ANALYTICS ==============//

    /// <summary>
    /// Golds the sink by level.
    /// </summary>
    /// <param name="fromLocation">From location.</param>
    public void GoldSinkByLevel(string fromLocation, string levelNo)
    {
    }

    public void GoldSourceByLevel(string fromLocation, string levelNo)
    {
    }

    //============= SOCIAL LOGIN ANALYTICS ==============//

    /// <summary>
    /// Facebooks the login.
    /// </summary>
    /// <param name="levelNo">level number.</param>
    public void FacebookLogin(string levelNo)
    {
    }

    //============= SOCIAL SHARE ANALYTICS ==============//

    /// <summary>
    /// Facebooks the share.
    /// </summary>
    /// <param name="shareLocation">Share location.</param>
    /// <param name="levelNo">level number</param>
    public void FacebookShare(string shareLocation, string levelNo)
    {
    }

    public void FacebookInvite(string levelNo)
    {
    }

    public void FacebookGiftSent(string levelNo)
    {
    }

    //============= RATE US ANALYTICS ==============//
    /// <summary>
    /// Rates the US.
    /// </summary>
    /// <param name="EventName">Event name.</param>
    /// <param name="levelNo">level number.</param>
    public void RateUSEvents(string EventName, string levelNo)
    {
    }


    /// <summary>
    /// Chefs the box collected.
    /// </summary>
    /// <param name="cardsDetails">Cards details.</param>
    /// <param name="levelNo">level number</param>
    public void ChefBoxCollected(string cardsDetails, string levelNo)
    {
    }

    /// <summary>
    /// Ins the app purchased.
    /// </summary>
    /// <param name="payerType">Payer type.</param>
    /// <param name="levelNo">level number</param>
    public void InAppPurchased(string payerType, string m_packName, string levelNo, string daysToString, float price, string productID, string productType, string fromLocationScreen)
    {
    }

    /// <summary>
    /// Ins the A pbefor server validation.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    public void IAPbeforServerValidation(string levelNo, string productID, string productName, string daysToString, string payerType)
    {
    }
    //============= LEVELBEGIN ANALYTICS ==============//
    /// <summary>
    /// Levels the begin event.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    public void LevelBeginEvent(string levelNo)
    {
    }
    //============= Multitask  Analytics ==============//
    /// <summary>
    /// Multitasks the event.
    /// </summary>
    /// <param name="multitaskEventName">Multitask event name.</param>
    /// <param name="levelNo">Level no.</param>
    public void MultitaskEvent(string multitaskEventName, string levelNo, string levelFailedAttempt)
    {
    }
    /// <summary>
    /// Triggers the launch by notification.
    /// </summary>
    /// <param name="inId">In identifier.</param>
    public void TriggerLaunchByNotification(int inId)
    {
        // The name pads the count of entries in level progress to three digits, so 7 entries give
        // "Level_007" and 1234 gives "Level_1234". The result is built but not sent, so this call
        // still reads the user configuration manager.
        string levelName = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
    }
    /// <summary>
    /// Triggers the session start event.
    /// </summary>
    /// <param name="daysToString">Days to string.</param>
    public void TriggerSessionStartEvent(string daysToString)
    {
        // Built the same way as in the notification launch event, and likewise not used after it
        // is made.
        string levelName = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");

    }
    /// <summary>
    /// Triggers the push enabled event.
    /// </summary>
    /// <param name="compltedLevel">Complted level.</param>
    public void TriggerPushEnabledEvent(string compltedLevel)
    {
    }
    /// <summary>
    /// Triggers the push disabled event.
    /// </summary>
    /// <param name="compltedLevel">Complted level.</param>
    public void TriggerPushDisabledEvent(string compltedLevel)
    {
    }

    public void TriggerPushDisabledCustomEvent(string compltedLevel)
    {
    }

    public void TriggerPushCustomShownEvent(string compltedLevel)
    {
    }

    public void TriggerPushCustomYesClickedEvent(string compltedLevel)
    {
    }


    /// <summary>
    /// Pushs the notification event.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    public void PushNotificationEvent(string levelNo, string pushStatus)
    {
    }


    public void PushNotificationCustomEvent(string levelNo, string pushStatus)
    {
    }

    /// <summary>
    /// Lasts the screen before quit.
    /// </summary>
    /// <param name="lastScreenName">Last screen name.</param>
    /// <param name="levelNo">Level no.</param>
    /// <param name="daysToString">Days to string.</param>
    public void LastScreenBeforQuit(string lastScreenName, string levelNo, string daysToString)
    {
    }
    /// <summary>
    /// Cuts the scene event.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    /// <param name="status">Status.</param>
    public void CutSceneEvent(string levelNo, string status)
    {
    }
    /// <summary>
    /// Rewards the claimed.
    /// </summary>
    /// <param name="rewardType">Reward type.</param>
    /// <param name="levelNo">Level no.</param>
    /// <param name="boosterDictAnalytics">Booster dic analytics.</param>
    public void RewardClaimed(string rewardType, string levelNo, Dictionary<string, object> boosterDictAnalytics)
    {
    }

    public void DynamicRewardShown(string levelShown, string levelNo, string duration)
    {
    }
    public void DynamicRewardUnClaimed(string levelShown, string levelNo)
    {
    }

    /// <summary>
    /// Rewards the view.
    /// </summary>
    /// <param name="rewardType">Reward type.</param>
    public void RewardView(string rewardType)
    {
    }
    /// <summary>
    /// News the world close press.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    /// <param name="WorldName">World name.</param>
    public void NewWorldClosePress(string levelNo, string WorldName)
    {
    }


  
    public void LevelFaliedreminderScreen(string eventName, string levelNo, string isAcceptPressed)
    {
    }

    /// <summary>
    /// Dukes the you factor.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    /// <param name="colorBlasterCount">Color blaster count.</param>
    /// <param name="swaperCount">Swaper count.</param>
    /// <param name="pickerCount">Picker count.</param>
    /// <param name="extraMovesCount">Extra moves count.</param>
    public void DuckYouFactor(string levelNo, int colorBlasterCount, int swaperCount, int pickerCount, int extraMovesCount, float duckYouFactor)
    {
    }
    /// <summary>
    /// Spins the wheelreward.
    /// </summary>
    /// <param name="levelNo">Level no</param>
    /// <param name="itemName">Item string</param>
    /// <param name="itemCount">Item count.</param>
    public void SpinWheelreward(string levelNo, string itemName, int itemCount)
    {
    }

    public void SpinWheelComboCreditEvent(string levelNo, string paramName, string itemNamecode)
    {
    }

    public void Ads_Interaction(string levelNo, string adsName)
    {
    }

    public void SkipLevel(string levelNo, string skipFrom, string attempt)
    {
    }

    public void ComicStripClickCount(string comicName)
    {
    }

    public void JournalButonClickCount(string day)
    {
    }

    public void UserInstalledByReferralLink()
    {
    }

    public void ReferredUserReferralLink(int count)
    {
    }

    public void ClaimedRewardForReferral(int count)
    {
    }

    public void ClaimedInstallRewardByLink(int count)
    {
    }

    public void SpecialEventClickCount(string eventName)
    {
    }

    public void SpecialEventRewardClaim(string rewardString)
    {
    }
}
