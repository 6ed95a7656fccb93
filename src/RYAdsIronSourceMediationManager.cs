using System;
using Almevia;

/// <summary>
/// Rewarded and interstitial video ads through the IronSource mediation. No ad network is linked
/// into this build, so no ad is ever loaded: a request answers at once that no video was
/// available (and none completed), and the caller's not-available branch runs.
/// </summary>
public class RYAdsIronSourceMediationManager
{
    private static RYAdsIronSourceMediationManager mGlobalRef;

    public static RYAdsIronSourceMediationManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAdsIronSourceMediationManager();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// inOnCompletion gets (video available, ad completed); inOnDone gets whether an ad was shown.
    /// </summary>
    public void ShowRewaredVideoAd(Action<bool, bool> inOnCompletion, AdsDisplayArea inArea, Action<bool> inOnDone, string inPlacement)
    {
        NotAvailable(inOnCompletion, inOnDone);
    }

    public void ShowInterestitialVideoAd(Action<bool, bool> inOnCompletion, AdsDisplayArea inArea, Action<bool> inOnDone, string inPlacement)
    {
        NotAvailable(inOnCompletion, inOnDone);
    }

    /// <summary>Asks the mediation to load the next interstitial; there is no network to load from.</summary>
    public void loadInterestitialAds()
    {
    }

    /// <summary>Starts a new day of ad limits; no ad was shown, so there is no count to clear.</summary>
    public void ResetDayCounts()
    {
    }

    static void NotAvailable(Action<bool, bool> inOnCompletion, Action<bool> inOnDone)
    {
        if (inOnCompletion != null) inOnCompletion(false, false);
        if (inOnDone != null) inOnDone(false);
    }
}
