/*
 * Runs a countdown for the locally stored starter pack: StartUpdateTimer reads the saved end time
 * and arms the timer, and TimerUpdate sends the remaining time as text until expiry fires a
 * completion event.
 */
using UnityEngine;
using System;
using Almevia.UserInterface;

public class RYStarterPackLocalManager : IDisposable 
{
	static RYStarterPackLocalManager m_manger = null;
	#region SingleTon
	public static RYStarterPackLocalManager SharedInstance()
	{
		if( m_manger == null )
		{
			m_manger = new RYStarterPackLocalManager();
		}
		
		return m_manger;
	}
	#endregion SingleTon

	DateTime endDate;
    TimeSpan remainingDays;

    public void StartUpdateTimer()
    {
      if (updateOfferPackTimer == false)
       {
            // The end time is saved as DateTime.ToBinary output in a PlayerPrefs string; the timer
            // is only armed while it lies in the future.
            Int64 temp = Convert.ToInt64(PlayerPrefs.GetString("starterpack_end_time"));
			endDate = DateTime.FromBinary(temp);

          remainingDays = endDate.Subtract(DateTime.Now);
            if (remainingDays.TotalSeconds > 0)
            {
                updateOfferPackTimer = true;
            }
        }
    }

    bool updateOfferPackTimer = false;
    /// <summary>
    /// Expiry fires the completion event once and disarms the timer until StartUpdateTimer is
    /// called again.
    /// </summary>
    public void TimerUpdate()
    {
       
        if (updateOfferPackTimer == true)
        {
            remainingDays = endDate.Subtract(DateTime.Now);
            if (remainingDays.TotalSeconds > 0)
            {
                GameEventManager.Instance.onEventUpdateLocalStarterPackTimer(RYUtilities.timeDisplay(remainingDays));
            }
            else
            {
                GameEventManager.Instance.onEventCompleateLocalStarterPackTimer();
                updateOfferPackTimer = false;
            }
        }
    }
	public void Dispose()
	{

	}

}
