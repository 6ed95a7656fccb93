/*
 * Tracks a timed unlimited-lives period stored in PlayerPrefs as an enabled flag plus end and
 * start times saved as DateTime.ToBinary strings. AddUnlimitedLives starts or extends the period,
 * IsUnlimitedLivesEnabled reads it and expires it, and UpdateUnlimitedLivesTimer is polled to
 * raise countdown and completion events through GameEventManager. CheckForUnlimitedLives
 * separately asks the RobinHood config for an offer and keeps its campaign id for LivesOfferViewd
 * and LivesOfferPurchased.
 */
using System;
using UnityEngine;
public class RYUnlimitedLivesManager : IDisposable
{
    #region VARIABLES
    private static RYUnlimitedLivesManager m_manger;
    /// <summary>
    /// Gates UpdateUnlimitedLivesTimer; IsUnlimitedLivesEnabled and AddUnlimitedLives set it, and
    /// expiry clears it.
    /// </summary>
    private bool m_updateTimer = false;

    /// <summary>
    /// Holds the duration being added in AddUnlimitedLives, and later the time left before the end.
    /// </summary>
    private TimeSpan remainingDays;
    /// <summary>
    /// Cached end time read by the timer, so IsUnlimitedLivesEnabled or AddUnlimitedLives must run
    /// first to load it.
    /// </summary>
    private DateTime endDate;
    private bool m_isLivesAvailable;
    private int m_livesDuration;
    private int m_campaignID;
    #endregion

    public static RYUnlimitedLivesManager SharedInstance()
    {
        if (m_manger == null)
        {
            m_manger = new RYUnlimitedLivesManager();
        }
        return m_manger;
    }

    public void CheckForUnlimitedLives()
    {
        // An offer is considered only when no period is running. A positive configured duration
        // marks the offer and fetches its campaign id; otherwise the event manager does its own
        // check.
        m_isLivesAvailable = false;
        if (IsUnlimitedLivesEnabled() == false)
        {
            m_livesDuration = RYRobinHoodConfigManager.SharedInstance().unlimitedLivesDuration();
            if (m_livesDuration > 0)
            {
                m_isLivesAvailable = true;
                m_campaignID = RYRobinHoodConfigManager.SharedInstance().getCampaignId(Almevia.RobinHoodConfigType.eUnlimitedLives);
            }
            else
                RYRobinHoodEventManager.SharedInstance().CheckForUnlimitedLives();
        }
    }

    public void LivesOfferViewd()
    {
        RYRobinHoodEventManager.SharedInstance().OfferSeen(m_campaignID);
    }

    public void LivesOfferPurchased()
    {
        RYRobinHoodConfigManager.SharedInstance().removeDataOfType(Almevia.RobinHoodConfigType.eUnlimitedLives);
        RYRobinHoodEventManager.SharedInstance().OfferPurchased(m_campaignID);
        m_isLivesAvailable = false;
    }

    public bool IsRobinHoodUnlimitedLivesAvailable()
    {
        return m_isLivesAvailable;
    }
    public int RobinHoodUnlimitedLivesDuration()
    {
        return m_livesDuration;
    }



    public bool IsUnlimitedLivesEnabled()
    {
        Boolean isEnabled = false;
        // -1 means disabled, and any other value, such as the 1 written by AddUnlimitedLives,
        // means enabled. An expired end time resets the flag to -1, so later calls skip the
        // parsing.
        if (PlayerPrefs.GetInt("UnlimitedLives_IsEnabled", -1) != -1)
        {
            string str = PlayerPrefs.GetString("UnlimitedLives_EndTime");
            long temp = Convert.ToInt64(str);

            endDate = DateTime.FromBinary(temp);
            if (endDate.Subtract(DateTime.Now).TotalSeconds > 0)
            {
                isEnabled = true;
            }
            else
            {
                PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", -1);
            }
        }



        m_updateTimer = isEnabled;
        return isEnabled;

    }
    /// <summary>
    /// The m_campaignID parameter hides the field, so OfferSeen receives the argument and the field
    /// stays unchanged.
    /// </summary>
    public void AddUnlimitedLives(int durationInMinuts, Boolean isFromRobinHood = false, int m_campaignID = 0)
    {
        remainingDays = new TimeSpan(0, durationInMinuts, 0);
        if (IsUnlimitedLivesEnabled() == true)
        {
            string str = PlayerPrefs.GetString("UnlimitedLives_EndTime");
            long temp = Convert.ToInt64(str);

            endDate = DateTime.FromBinary(temp);


            // Extension counts from the stored end, not from now. Example: end 10:00 plus 30
            // minutes gives 10:30 even if it is already 10:20.
            DateTime newDate = endDate.Add(remainingDays);
            endDate = newDate;


            PlayerPrefs.SetString("UnlimitedLives_EndTime", newDate.ToBinary().ToString());
        }
        else
        {
            // A new period fills energy, or sets a flag in the extra data holder when no energy
            // controller exists. It then sets end = now + duration and stores the start time.
            if (RYEnergyController.SharedInstance() != null)
                RYEnergyController.SharedInstance().SetFullEnergy();
            else
                RYRemyExtraDataHolderManager.SharedInstance().SET_FULL_ENERGY = true;

            DateTime newDate = DateTime.Now.Add(remainingDays);
            endDate = newDate;
            PlayerPrefs.SetString("UnlimitedLives_EndTime", newDate.ToBinary().ToString());
            PlayerPrefs.SetString("UnlimitedLives_StartTime", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", 1);

            if (isFromRobinHood)
                RYRobinHoodEventManager.SharedInstance().OfferSeen(m_campaignID);

        }

        m_updateTimer = true;
        GameEventManager.Instance.OnEventUnlimitedHeartActivated();
    }

    public void UpdateUnlimitedLivesTimer()
    {


        if (m_updateTimer == true)
        {

            remainingDays = endDate.Subtract(DateTime.Now);
            // Countdown events are skipped on the game scene. Completion fires once, because the
            // flag is cleared right after.
            if (remainingDays.TotalSeconds > 0)
            {
                if (RYUserInterfaceManager.SharedInstance() != null &&
                    RYUserInterfaceManager.SharedInstance().CURRENT_UI != null &&
                    RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != Almevia.UserInterface.UserInterfaceStates.GameScene)
                {
                    GameEventManager.Instance.OnEventUpdateUnlimitedLivesTimer(RYUtilities.timeDisplay(remainingDays));
                }
            }
            else
            {
                GameEventManager.Instance.OnEventCompleteUnlimitedLivesTimer();
                m_updateTimer = false;
            }
        }

    }

    public void OnPauseApplication()
    {
        // If the stored start is in the past, it is moved forward to now. Example: start 9:00, now
        // 9:05, so start becomes 9:05. If now is not after the start, the period is disabled and
        // completion is raised.
        if (PlayerPrefs.GetInt("UnlimitedLives_IsEnabled", -1) != -1 && PlayerPrefs.HasKey("UnlimitedLives_StartTime"))
        {
            string str2 = PlayerPrefs.GetString("UnlimitedLives_StartTime");
            TimeSpan runSpan;
            DateTime date = DateTime.FromBinary(Convert.ToInt64(str2));
            runSpan = DateTime.Now.Subtract(date);
            if (runSpan.TotalSeconds > 0)
            {
                PlayerPrefs.SetString("UnlimitedLives_StartTime", DateTime.Now.ToBinary().ToString());
            }
            else
            {
                PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", -1);
                GameEventManager.Instance.OnEventCompleteUnlimitedLivesTimer();
                m_updateTimer = false;
            }
        }
    }

    public void Dispose()
    {

    }
}
