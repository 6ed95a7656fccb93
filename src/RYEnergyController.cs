using System;
using Almevia;
using UnityEngine;

/// <summary>
/// The player's lives (hearts). The count is kept in the user details (RYUserConfigManager's heart
/// count, -1 for a new player, who starts full) and the time the next heart started filling in
/// PlayerPrefs as a DateTime.ToBinary string, as RYUnlimitedLivesManager keeps its times. One
/// heart comes back for each "heart_refill_minutes" since that time, up to "max_hearts", also for
/// the time the game was closed. A life is spent when the game raises the reduce-energy event
/// (a failed or abandoned level) and when a level was left by killing the game: StartGame sets
/// "ForceQuit_GamePlay" and ending the level clears it, so a marker still set at launch costs one.
/// An active subscription adds its heart perks. RYUtilityManagerController calls UpdateTimer
/// every frame; the screens get the count and the countdown (empty when full) through
/// GameEventManager.
/// </summary>
public class RYEnergyController
{
    private static RYEnergyController mGlobalRef;
    private int mEnergy;
    private DateTime mRefillStart;
    private float mProgressTime;
    private string mTimerText;

    /// <summary>True once a life was lost on a level; LAST_LEVEL_FAIL_QUIT is that level.</summary>
    public bool IS_LEVEL_FAIL_QUIT { get; private set; }
    public int LAST_LEVEL_FAIL_QUIT { get; private set; }
    /// <summary>Seconds the next heart has been filling.</summary>
    public float GET_PROGRESSIVE_TIME { get { return mProgressTime; } }

    public static RYEnergyController SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYEnergyController();
            mGlobalRef.SyncCurrentEnergy();
            GameEventManager.Instance.EventReduceEnergySuccess += mGlobalRef.ReduceEnergy;
            if (PlayerPrefs.GetInt("ForceQuit_GamePlay", 0) == 1)
            {
                PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);
                mGlobalRef.ReduceEnergy();
            }
        }
        return mGlobalRef;
    }

    #region STORAGE
    protected virtual string RefillTimeKey { get { return "Energy_RefillStartTime"; } }
    protected virtual int LoadCount() { return RYUserConfigManager.SharedInstance().GetHeartCount(); }
    protected virtual void SaveCount(int inCount) { RYUserConfigManager.SharedInstance().SaveHeartCount(inCount); }
    protected virtual void SetTexts(string inEnergy, string inTimer)
    {
        if (inEnergy != null) GameEventManager.Instance.OnEventSetEnergyText(inEnergy);
        if (inTimer != null) GameEventManager.Instance.OnEventSetEnergyTimerText(inTimer);
    }
    protected virtual bool IsUnlimited() { return RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled(); }

    /// <summary>An active subscription's heart perks: extra capacity and a refill faster by a percentage.</summary>
    protected virtual SubscriptionInfo Perks()
    {
        RYSubscriptionManager subscription = RYSubscriptionManager.SharedInstance();
        return subscription.IS_SUBCRIPTION_ACTIVE ? subscription.CURRENT_SBCPTN_INFO : null;
    }

    int MaxEnergy
    {
        get
        {
            SubscriptionInfo perks = Perks();
            return RYConfigManager.SharedInstance().getMaxHeartsCount() + (perks == null ? 0 : perks.HEART_EXTRA_CAPACITY);
        }
    }

    double SecondsForEachHeart
    {
        get
        {
            SubscriptionInfo perks = Perks();
            return RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60.0 * (perks == null ? 1 : (100 - perks.HEART_REFIL_PERCNT) / 100.0);
        }
    }

    void Save()
    {
        SaveCount(mEnergy);
        PlayerPrefs.SetString(RefillTimeKey, mRefillStart.ToBinary().ToString());
        SetTexts(mEnergy.ToString(), null);
    }
    #endregion

    /// <summary>
    /// Reads the saved count and refill time again (after a cloud sync replaced the user details)
    /// and adds the hearts filled since.
    /// </summary>
    public void SyncCurrentEnergy()
    {
        int saved = LoadCount();
        mEnergy = saved < 0 ? MaxEnergy : saved;
        string time = PlayerPrefs.GetString(RefillTimeKey, string.Empty);
        mRefillStart = string.IsNullOrEmpty(time) ? DateTime.Now : DateTime.FromBinary(Convert.ToInt64(time));
        Refill();
        Save();
    }

    /// <summary>Adds the hearts filled since the refill time; false if none was added.</summary>
    bool Refill()
    {
        DateTime now = DateTime.Now;
        double each = SecondsForEachHeart;
        // A full count, a missing refill time in the config or a clock set back restart the fill.
        if (mEnergy >= MaxEnergy || each <= 0 || now < mRefillStart)
        {
            mRefillStart = now;
            mProgressTime = 0;
            return false;
        }
        int filled = (int)((now - mRefillStart).TotalSeconds / each);
        if (filled > 0)
        {
            mEnergy = Math.Min(MaxEnergy, mEnergy + filled);
            mRefillStart = mEnergy >= MaxEnergy ? now : mRefillStart.AddSeconds(filled * each);
        }
        mProgressTime = (float)(now - mRefillStart).TotalSeconds;
        return filled > 0;
    }

    public void UpdateTimer()
    {
        if (Refill())
            Save();
        string timer = IsEnergyFull() ? string.Empty
            : RYUtilities.timeDisplay(TimeSpan.FromSeconds(Math.Ceiling(SecondsForEachHeart - mProgressTime)));
        if (timer != mTimerText)
        {
            mTimerText = timer;
            SetTexts(null, timer);
        }
    }

    public int GetCurrentEnergy() { return mEnergy; }
    public bool IsEnergyFull() { return mEnergy >= MaxEnergy; }
    public int GetRemainingEnergyToBeFull() { return Math.Max(0, MaxEnergy - mEnergy); }
    public bool HasSufficientEnergy() { return mEnergy > 0 || IsUnlimited(); }

    /// <summary>Seconds until every heart is filled.</summary>
    public double GetRemainingTimeToFullEnergy()
    {
        return IsEnergyFull() ? 0 : GetRemainingEnergyToBeFull() * SecondsForEachHeart - mProgressTime;
    }

    /// <summary>Spends one life.</summary>
    public void ReduceEnergy()
    {
        Refill();
        if (mEnergy > 0)
            mEnergy--;
        IS_LEVEL_FAIL_QUIT = true;
        LAST_LEVEL_FAIL_QUIT = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        Save();
    }

    public void SetFullEnergy() { AddEnergy(GetRemainingEnergyToBeFull()); }

    /// <summary>One life, e.g. for a rewarded ad.</summary>
    public void IncreaseEnergy() { AddEnergy(Math.Min(1, GetRemainingEnergyToBeFull())); }

    /// <summary>Hearts claimed from the inbox; the caller claims no more than are missing.</summary>
    public void CreditEnergyFromInbox(int inCount) { AddEnergy(inCount); }

    /// <summary>
    /// Hearts won from a source. What does not fit below the maximum goes to the inbox under that
    /// source, to be claimed later.
    /// </summary>
    public void CreditEnergy(int inCount, NewInboxItemSourceEnum inSource)
    {
        int fits = Math.Min(inCount, GetRemainingEnergyToBeFull());
        AddEnergy(fits);
        if (inCount > fits)
            RYUserConfigManager.SharedInstance().AddInboxItemToList(inCount - fits, inSource, NewInboxItemType.eHearts);
    }

    void AddEnergy(int inCount)
    {
        if (inCount <= 0)
            return;
        Refill();
        mEnergy += inCount;
        if (IsEnergyFull())
        {
            mRefillStart = DateTime.Now;
            mProgressTime = 0;
        }
        Save();
        GameEventManager.Instance.OnEventIncreaseEnergy(GetRemainingEnergyToBeFull());
    }
}
