/*
 * Loads an Audience Network native ad for a placement, downloads its icon and then its cover image
 * into sprites, and exposes them together with readiness flags. StartNativeAdsDownload starts the
 * load coroutine, which builds a fresh button object under the given parent for impression
 * tracking; the ad's load callback then chains LoadIconImage into LoadCoverImage.
 * isIconImageLoaded turns true after the icon, and isLoadedNativeAd only after the cover as well,
 * at which point OnAdIconRegisterd is raised. ChangeImpressionData and getNativeAdRef need the
 * load coroutine to have created the ad first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using UnityEngine.UI;
using System;
using AudienceNetwork;

[RequireComponent(typeof(RectTransform))]
public class RYNativeAdsLoadandCache : MonoBehaviour {

    public string adIDs;

    NativeAd nativeAds;
    bool didLoadnativeAds = false;

    public Sprite m_iconImages;
    public Sprite m_coverImages;

    public Button mDummyButton;

    GameObject mDummyObject;

    bool iconImageLoaded = false;

    public Action<bool> OnAdIconRegisterd;

    Dictionary<string, object> dictn = new Dictionary<string, object>();

    bool firstTime = true;

    private string m_placementId = "NO id";

    public void StartNativeAdsDownload(float seconds,string placementId, Transform adsparent,bool canDownloadAds)
    {
        // Nothing is loaded when canDownloadAds is false.
        if(canDownloadAds)
            StartCoroutine(StartLoadingAds(seconds,placementId, adsparent));
    }


   


    IEnumerator StartLoadingAds(float seconds, string placementId, Transform adsparent)
    {
        yield return new WaitForSeconds(1f);

        m_placementId = placementId;

        nativeAds = new AudienceNetwork.NativeAd(placementId);

        // The previous dummy object is destroyed, so after a reload only the latest one from this
        // component remains under a parent.
        if (mDummyObject != null)
            Destroy(mDummyObject);

        mDummyObject = new GameObject(placementId);
        Button dummyButton = mDummyObject.AddComponent<Button>();
        mDummyObject.transform.SetParent(adsparent);
        mDummyObject.transform.localPosition = Vector3.zero;
        mDummyObject.transform.localScale = Vector3.one;


        // The dummy object and its button are what the ad counts impressions and clicks on until
        // ChangeImpressionData swaps them.
        nativeAds.RegisterGameObjectForImpression(mDummyObject, new Button[] { dummyButton });

        nativeAds.NativeAdDidLoad = () => {
            // Image downloads start only once the ad has loaded, because the image URLs are read
            // from it.
            StartCoroutine(LoadIconImage());
        };

        nativeAds.NativeAdWillLogImpression = () => {
            RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eNativeAds, AdsDisplayArea.eNativeAdsOnAchievementScreen);
            RYUtilities.LogText("Native ad logged impression.");
        };

        nativeAds.NativeAdDidFailWithError = (error) => {
            RYUtilities.LogText("Native ad failed to load with error: " + error + " placementId :" + placementId);
        };

        nativeAds.NativeAdDidClick = () => {
            RYUtilities.LogText("Native ad clicked. : "+ placementId);
        };

        nativeAds.LoadAd();

    }

    public void ChangeImpressionData(Button obj)
    {
        // Throws if called before StartLoadingAds has created the ad; it also replaces the
        // impression handler.
        nativeAds.RegisterGameObjectForImpression(obj.gameObject, new Button[] { obj });
        nativeAds.NativeAdWillLogImpression = () => {
            RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eNativeAds, AdsDisplayArea.eNativeAdsOnAchievementScreen);
            RYUtilities.LogText("Native ad logged impression.");
        };

    }

    public IEnumerator LoadIconImage()
    {
        string url = this.nativeAds.IconImageURL;

        // The 4x4 texture is only a holder; LoadImageIntoTexture resizes it to the downloaded
        // image.
        Texture2D tempTex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
       WWW www = new WWW(url);
       yield return www;
       if (string.IsNullOrEmpty(www.error))
       {
                www.LoadImageIntoTexture(tempTex);

                if (tempTex)
                {
                    // The sprite covers the whole texture with its pivot at the centre.
                    m_iconImages = Sprite.Create(tempTex, new Rect(0, 0, tempTex.width, tempTex.height), new Vector2(0.5f, 0.5f));
                    iconImageLoaded = true;
                    // The cover download begins only after the icon succeeds, so a failed icon
                    // leaves both flags false.
                    StartCoroutine(LoadCoverImage());
                }
       }
    }

    public IEnumerator LoadCoverImage()
    {
        string url = this.nativeAds.CoverImageURL;

        Texture2D tempTex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        WWW www = new WWW(url);
        yield return www;

        // If the download fails, nothing is set and the ad is not marked as loaded.
        www.LoadImageIntoTexture(tempTex);
        if (string.IsNullOrEmpty(www.error) && tempTex)
        {
            m_coverImages = Sprite.Create(tempTex, new Rect(0, 0, tempTex.width, tempTex.height), new Vector2(0.5f, 0.5f));
            didLoadnativeAds = true;
            // OnAdIconRegisterd is raised only here, and always with true.
            if(OnAdIconRegisterd != null)
                OnAdIconRegisterd(true);

        }
    }

    public NativeAd getNativeAdRef()
    {
        return nativeAds;
    }

    public bool isLoadedNativeAd()
    {
        return didLoadnativeAds;
    }

    public bool isIconImageLoaded()
    {
        return iconImageLoaded;
    }

    public Sprite GetIconImage()
    {
        return m_iconImages;
    }

    public Sprite GetCoverImage()
    {
        return m_coverImages;
    }

    public void onInstallClick()
    {
        // Ignored until an ad object exists.
        if (nativeAds != null)
        {
            nativeAds.ExternalClick();
        }
    }
}
