using UnityEngine;

/// <summary>
/// The special event's own lives, for events whose heart type is not the normal heart: the same
/// maximum and refill time as the normal lives, a count of their own in PlayerPrefs, spent on the
/// special-event reduce-energy event, shown through the special-event texts, and not covered by
/// unlimited lives or subscription perks.
/// </summary>
public class RYSpecialEventEnergyController : RYEnergyController
{
    private static RYSpecialEventEnergyController mGlobalRef;

    public static new RYSpecialEventEnergyController SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYSpecialEventEnergyController();
            mGlobalRef.SyncCurrentEnergy();
            GameEventManager.Instance.SpecialEventReduceEnergySuccess += mGlobalRef.ReduceEnergy;
        }
        return mGlobalRef;
    }

    protected override string RefillTimeKey { get { return "SpecialEvent_Energy_RefillStartTime"; } }
    protected override int LoadCount() { return PlayerPrefs.GetInt("SpecialEvent_HeartCount", -1); }
    protected override void SaveCount(int inCount) { PlayerPrefs.SetInt("SpecialEvent_HeartCount", inCount); }
    protected override bool IsUnlimited() { return false; }
    protected override SubscriptionInfo Perks() { return null; }
    protected override void SetTexts(string inEnergy, string inTimer)
    {
        if (inEnergy != null) GameEventManager.Instance.OnSpecialEventSetEnergyText(inEnergy);
        if (inTimer != null) GameEventManager.Instance.OnSpecialEventSetEnergyTimerText(inTimer);
    }
}
