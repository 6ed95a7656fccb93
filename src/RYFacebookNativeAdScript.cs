/*
 * Fills a native ad cell from a shared load-and-cache object. InitilizeCell must run first: it
 * binds the cache, its icon-registered event and the call-to-action button, and shows the ad right
 * away when the cache already holds one. ShowNativeAds and OnclickShowAd copy the ad's title and
 * the cached icon into the UI and reveal the button, while OnClickCloseAd hides it. Install clicks
 * are forwarded to the cache, and OnDestroy removes the event subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using AudienceNetwork.Utility;
using TMPro;

/// <summary>
/// A sample native ad script to how to render a native ad with icon, title, cta button and the privacy icon
/// </summary>

[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class RYFacebookNativeAdScript : MonoBehaviour
{

    // The UI Native ad object that is required for rendering a native ad
    private NativeAd nativeAd;

    #region Public, private fields and delegates

    [Header("Text:")]
    public TextMeshProUGUI title;

    public TextMeshProUGUI m_sponsered;
    public TextMeshProUGUI m_installButtonText;

    [Header("Images:")]
    public Image iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

    Dictionary<string, object> dictn = new Dictionary<string, object>();

    /// <summary>
    /// Cache supplying the ad reference, icon sprite, load state and install handling; null until
    /// InitilizeCell runs.
    /// </summary>
    RYNativeAdsLoadandCache m_nativeAdsLoadandCache;
    private static RYFacebookNativeAdScript mGlobalRef = null;

    public static RYFacebookNativeAdScript SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYFacebookNativeAdScript();
        }
        return mGlobalRef;
    }

    private Image m_buttonImage;
    #endregion

    private bool m_showAd;

    public void InitilizeCell(RYNativeAdsLoadandCache m_nativeAdsLoadandCacheTemp)
    {
        m_nativeAdsLoadandCache = m_nativeAdsLoadandCacheTemp;
        m_nativeAdsLoadandCache.OnAdIconRegisterd += OnAdIconRegisterd;
        callToActionButton.onClick.AddListener(OnclickInstallButton);
        // The button is handed to the cache and stays hidden until an ad is shown.
        m_nativeAdsLoadandCache.ChangeImpressionData(callToActionButton);
        m_showAd = false;
        callToActionButton.gameObject.SetActive(false);
        if (m_nativeAdsLoadandCache.isLoadedNativeAd())
        {
            nativeAd = m_nativeAdsLoadandCache.getNativeAdRef();
            AdImageLoaded();
        }
        // Runs only once an ad has been loaded by now or on an earlier call, since it reads
        // nativeAd.Title.
        if (nativeAd != null)
            OnclickShowAd();
    }

    /// <summary>
    /// Unsubscribes so the cache no longer calls back into this destroyed component; skipped if
    /// InitilizeCell never ran.
    /// </summary>
    void OnDestroy()
    {
        if (m_nativeAdsLoadandCache != null)
            m_nativeAdsLoadandCache.OnAdIconRegisterd -= OnAdIconRegisterd;
    }

    /// <summary>
    /// Reads the cache, so InitilizeCell must run first.
    /// </summary>
    public bool IsNativeAdsAvailable()
    {
        if (m_nativeAdsLoadandCache.isLoadedNativeAd())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes a fresh ad reference from the cache and sets the localized sponsored label, leaving
    /// the call-to-action text as it was.
    /// </summary>
    public void ShowNativeAds()
    {
        m_showAd = true;
        callToActionButton.gameObject.SetActive(true);
        nativeAd = m_nativeAdsLoadandCache.getNativeAdRef();
        title.text = nativeAd.Title;
        m_sponsered.text = RYLocalizationManager.SharedInstance().getLocalizedString("sponsered");
        iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage();
    }

    /// <summary>
    /// Uses the nativeAd already held rather than asking the cache, and also fills the
    /// call-to-action text.
    /// </summary>
    public void OnclickShowAd()
    {
        m_showAd = true;
        callToActionButton.gameObject.SetActive(true);
        title.text = nativeAd.Title;
        m_installButtonText.text = nativeAd.CallToAction;
        iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage();

    }

    /// <summary>
    /// Hides the call-to-action button; the title and icon keep their values.
    /// </summary>
    public void OnClickCloseAd()
    {
        m_showAd = false;
        callToActionButton.gameObject.SetActive(false);
    }

    public void OnclickInstallButton()
    {
        m_nativeAdsLoadandCache.onInstallClick();
    }

    #region private methods

    private void OnAdIconRegisterd(bool val)
    {
    }

    private void AdImageLoaded()
    {

    }


    #endregion
}
