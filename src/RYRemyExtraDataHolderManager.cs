using System.Collections.Generic;
using Almevia;
using UnityEngine;

/// <summary>
/// In-memory flags and values that screens and managers hand to each other during one run of the
/// game (nothing here is saved): pending free credits, the notification that launched the game,
/// the last level completed, one-time UI flags.
/// </summary>
public class RYRemyExtraDataHolderManager
{
    private static RYRemyExtraDataHolderManager mGlobalRef;

    public static RYRemyExtraDataHolderManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYRemyExtraDataHolderManager();
        }
        return mGlobalRef;
    }

    // Free credits waiting to be shown on the gift-from-us screen, one for each source.
    public FreeCredit FREE_CREDIT_DATA_LOCALNOTIF;
    public FreeCredit FREE_CREDIT_DATA_SUPPORT;
    public FreeCredit FREE_CREDIT_DATA_ROBINHOOD;

    /// <summary>Id of the local notification that launched or resumed the game, -1 for none.</summary>
    public int GAME_LAUNCH_NOTIFICATION_ID = -1;
    /// <summary>Set once the launch notification was looked at; cleared on each resume.</summary>
    public bool IS_NOTIFI_CLEARED;
    public string IOS_DEVICE_PUSH_TOKEN = string.Empty;
    /// <summary>True while an ad or share plugin has paused the game, so the pause saves nothing.</summary>
    public bool IS_INGAME_PLUGIN_PAUSE;

    public bool CAN_EXECUTE_NEWWORLDUNLOCK;
    public int LAST_LEVEL_COMPLETED;
    public bool NEW_BOOSTER_CLAIM;
    public bool CONTINUE_BUTTON_NOT_REQUIRED;
    public bool BOOSTER_GLOW_ANIMATING;
    public bool IS_TRY_AGAIN_CLICK;
    public bool SET_FULL_ENERGY;
    public bool SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT;
    public bool SPECIAL_EVNT_REWARD_SHOWING;
    public bool TOURNAMENT_INTRA_BADGE_COLLECTED;
    public int mBadgeChestProgress;
    /// <summary>Badges the player already had on the level being played.</summary>
    public int m_tournamentBadgeCount;

    /// <summary>
    /// When the game was launched (or resumed, inIsResume) from a rewarded local notification, its
    /// rewards become the pending local-notification free credit. The rewarded notifications
    /// looked up are those of the day they were last scheduled for; each launch is looked at once.
    /// </summary>
    public void CreditGiftThroungRewardNotif(bool inIsResume)
    {
        if (IS_NOTIFI_CLEARED || GAME_LAUNCH_NOTIFICATION_ID <= 0 || FREE_CREDIT_DATA_LOCALNOTIF != null)
            return;
        IS_NOTIFI_CLEARED = true;
        List<LocalNotificationDataGeneric> rewarded = RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(PlayerPrefs.GetInt("Analytics_reward_LN_Day", 0));
        foreach (LocalNotificationDataGeneric notification in rewarded)
        {
            if (notification.m_notifId == GAME_LAUNCH_NOTIFICATION_ID && notification.m_rewardsDectn.Count > 0)
            {
                FREE_CREDIT_DATA_LOCALNOTIF = new FreeCredit(notification.m_notifId, notification.m_rewardTitle, notification.m_rewardDesc, FreeCreditType.eLocalNotification, notification.m_rewardsDectn);
            }
        }
    }

    /// <summary>True when the game was launched from an achievement notification.</summary>
    public bool ShouldShowAchievementDialogue()
    {
        if (GAME_LAUNCH_NOTIFICATION_ID <= 0)
            return false;
        foreach (LocalNotificationDataGeneric notification in RYLocalNotificationDetails.SharedInstance().GetDataAchievementData())
        {
            if (notification.m_notifId == GAME_LAUNCH_NOTIFICATION_ID)
                return true;
        }
        return false;
    }
}
