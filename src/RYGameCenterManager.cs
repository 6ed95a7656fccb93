using System;
using UnityEngine;

/// <summary>
/// Sign-in to Google Play Games / Game Center through Unity's Social API. A player who logs out
/// from the settings is not signed in again automatically at launch, only from the settings
/// button. The player's id, the achievements screen and achievement progress belong to the signed
/// in platform: without a sign-in there is no id, the screen asks for a sign-in and progress is
/// not reported (it stays with the game's own achievements).
/// </summary>
public class RYGameCenterManager
{
    private static RYGameCenterManager mGlobalRef;
    private const string kLoggedOutKey = "GameCenter_LoggedOut";

    public static RYGameCenterManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYGameCenterManager();
        }
        return mGlobalRef;
    }

    public bool IsGameCenterLoggedIn()
    {
        return Social.localUser.authenticated && PlayerPrefs.GetInt(kLoggedOutKey, 0) == 0;
    }

    /// <summary>The signed-in player's id, null when not signed in.</summary>
    public string GetGameCenterId()
    {
        return IsGameCenterLoggedIn() ? Social.localUser.id : null;
    }

    /// <summary>
    /// inFromUser is a sign-in the player asked for; an automatic one (at launch) is skipped after
    /// the player logged out. The callback gets whether the player is signed in.
    /// </summary>
    public void LoginToGameCenter(Action<bool> inCallback, bool inFromUser = false)
    {
        if (!inFromUser && PlayerPrefs.GetInt(kLoggedOutKey, 0) == 1)
        {
            if (inCallback != null) inCallback(false);
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            if (success)
                PlayerPrefs.SetInt(kLoggedOutKey, 0);
            if (inCallback != null) inCallback(success);
        });
    }

    public void LogOut()
    {
        PlayerPrefs.SetInt(kLoggedOutKey, 1);
    }

    public void ShowAchievementUI()
    {
        if (!IsGameCenterLoggedIn())
            LoginToGameCenter(null, true);
        else
            Social.ShowAchievementsUI();
    }

    /// <summary>inPercent is the share of the achievement reached, 0 to 100; reported only while signed in.</summary>
    public void SetAchievementProgress(string inId, float inPercent)
    {
        if (IsGameCenterLoggedIn())
            Social.ReportProgress(inId, inPercent, OnReported);
    }

    /// <summary>inSteps is the count reached on an achievement that counts steps; reported only while signed in.</summary>
    public void SetIncrementAchievementProgress(string inId, int inSteps)
    {
        if (IsGameCenterLoggedIn())
            Social.ReportProgress(inId, inSteps, OnReported);
    }

    void OnReported(bool inSuccess)
    {
        if (!inSuccess)
            Debug.Log("RYGameCenterManager : achievement progress not reported");
    }
}
