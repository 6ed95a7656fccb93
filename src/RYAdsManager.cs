/*
 * Lazily creates one ad-manager component under the utility controller object and passes ad
 * requests to a mediation manager by ad type. Before an ad is shown, a shared in-game pause flag
 * is set; it is cleared by the callback handed to the mediation manager, or at once for
 * unsupported types. The component also stores several public flags that it never reads itself, so
 * their meaning rests with the callers that set and check them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RYAdsManager : MonoBehaviour
{
    private static RYAdsManager mGlobalRef;

    /// <summary>
    /// The first call builds a GameObject named "RYAdsManager", parents it to the controller object
    /// and adds this component. Initialize then creates the mediation manager too. Later calls
    /// return the same instance. Because Unity overloads == for destroyed objects, a destroyed
    /// instance also fails the null check and a fresh one is built.
    /// </summary>
    public static RYAdsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject g = RYUtilityManagerController.GetController();
            GameObject go = new GameObject($"{nameof(RYAdsManager)}");
            go.transform.SetParent(g.transform);
            mGlobalRef = go.AddComponent<RYAdsManager>() as RYAdsManager;
            mGlobalRef.Initialize();
        }
        return mGlobalRef;
    }

    //Skip Button in the Plan Time screen controll the quit Game Alert when ads failed
    private bool m_isSkipButtonClicked = false;
    public bool IS_SKIP_BUTTON_CLICKED
    {
        get
        {
            return m_isSkipButtonClicked;
        }
        set
        {
            m_isSkipButtonClicked = value;
        }
    }

    //To open or not open chef screen
    private bool m_isChefPerchasedInChefScreen = false;
    public bool IS_CHEF_PURCHASED_IN_CHEFSCREEN
    {
        get
        {
            return m_isChefPerchasedInChefScreen;
        }
        set
        {
            m_isChefPerchasedInChefScreen = value;
        }
    }

    //To identify Whether IAP get crashed while in progress in order to hide the ADs once it reopens plan time screen 
    private bool m_isIapPurchaseFail = false;
    public bool IS_IAP_PURCHASE_FAIL
    {
        get
        {
            return m_isIapPurchaseFail;
        }
        set
        {
            m_isIapPurchaseFail = value;
        }
    }


    private bool m_isSpinWheelAdsNotShown = false;
    public bool IS_SPINWHEEL_ADS_NOT_SHOWN
    {
        get
        {
            return m_isSpinWheelAdsNotShown;
        }
        set
        {
            m_isSpinWheelAdsNotShown = value;
        }
    }
    
    //To open the result screen if Ads is seen
    private bool m_isSpinWheelAdsTap = false;
    public bool IS_SPINWHEEL_ADS_TAP
    {
        get
        {
            return m_isSpinWheelAdsTap;
        }
        set
        {
            m_isSpinWheelAdsTap = value;
        }
    }

    //Whether free trail is over
    private bool m_isFreeTrailOver = false;
    public bool IS_FREE_TRAIL_OVER
    {
        get
        {
            return m_isFreeTrailOver;
        }
        set
        {
            m_isFreeTrailOver = value;
        }
    }

    private void Initialize()
    {
        InitializeRewardedVideoAds();
    }
    
    private void InitializeRewardedVideoAds()
    {
        RYAdsIronSourceMediationManager.SharedInstance();
    }

    /// <summary>
    /// Day-count resets live entirely in the mediation manager; this only forwards the call.
    /// </summary>
    public void ResetPerDayLimits()
    {
        RYAdsIronSourceMediationManager.SharedInstance().ResetDayCounts();
    }

    /// <summary>
    /// Returns true whatever the type or display area, so callers relying on it will always try to
    /// show an ad.
    /// </summary>
    public bool IsAdsAvailable(Almevia.AdsType adstype,Almevia.AdsDisplayArea adsDisplayArea)
    {
        return true;
    }

    /// <summary>
    /// For example, eRewardedVideo sets the pause flag and passes both onCompletionHandler and
    /// IsAdsShowDone to the rewarded call. Any type other than rewarded or interstitial clears the
    /// flag and reports (false, false) right away. A null handler is skipped only on that path.
    /// </summary>
    public void ShowAdsForType(Almevia.AdsType adstype, Action<bool, bool> onCompletionHandler, Almevia.AdsDisplayArea adsDisplayArea, string placementName)
    {
        UnityEngine.Debug.Log("devlog--显示广告--ShowAdsForType==" + adstype);        
        // Pauses the game before the ad starts; the IsAdsShowDone callback clears this flag,
        // and an ad type other than rewarded or interstitial clears it at once.
        RYRemyExtraDataHolderManager.SharedInstance().IS_INGAME_PLUGIN_PAUSE = true;
        int musicIdx = PlayerPrefs.GetInt("music_enabled", 1);

        if (adstype == Almevia.AdsType.eRewardedVideo)
        {
            RYAdsIronSourceMediationManager.SharedInstance().ShowRewaredVideoAd(onCompletionHandler, adsDisplayArea, IsAdsShowDone, placementName);
        }
        else if (adstype == Almevia.AdsType.eInterstitial)
        {
            RYAdsIronSourceMediationManager.SharedInstance().ShowInterestitialVideoAd(onCompletionHandler, adsDisplayArea, IsAdsShowDone, placementName);
        }
        else
        {
            IsAdsShowDone(false);
            onCompletionHandler?.Invoke(false, false);
        }
    }
    
    /// <summary>
    /// Waits 20 seconds, then forces the music preference on and starts the level-map background
    /// track, whatever the stored value was.
    /// </summary>
    IEnumerator playAudio()
    {
        yield return new WaitForSeconds(20f);
        PlayerPrefs.SetInt("music_enabled", 1);
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
    }

    /// <summary>
    /// Calls the handler with true after 10 seconds. There is no null check, so a null handler
    /// throws when the wait ends.
    /// </summary>
    IEnumerator AdsDisplayEditor(Action<bool> onCompletionHandler)
    {
        yield return new WaitForSeconds(10f);
        onCompletionHandler(true);
    }

    /// <summary>
    /// The bool result is ignored; this only lifts the pause set in ShowAdsForType.
    /// </summary>
    void IsAdsShowDone( bool val)
    {
        RYRemyExtraDataHolderManager.SharedInstance().IS_INGAME_PLUGIN_PAUSE = false;
    }

    private bool m_editorAdsAvailable;
    
    public void loadInterestitialAds()
    {
        RYAdsIronSourceMediationManager.SharedInstance().loadInterestitialAds();
    }

    public void InitilizeNativeAds(Transform canvas)
    {
        RYNativeAdsManager.SharedInstance().Initialize(canvas);
    }
}
