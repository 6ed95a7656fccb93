/*
 * Static wrappers pass ad requests from Unity to static methods of one Android Java bridge class.
 * Each call logs a line, builds a new AndroidJavaClass and calls a named static method.
 * Interstitial, native and full-screen video requests go through only on a random roll. A banner
 * is shown only when the bridge reports a media flag other than 0.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>广告管理类</summary>
public class MyAdvertisementManager
{
    /// <summary>
    /// Static and set to true at start, so one value lasts for the whole app session.
    /// </summary>
    public static bool isFirstInGame = true;


    /// <summary>
    /// Random.Range with ints returns 0 to 9, so indexborder is a chance out of ten. A value of 3
    /// shows an ad 30% of the time, 0 or less never, and 10 or more always.
    /// </summary>
    public static void OnShowInnerAds(int indexborder)
    {
        Debug.Log("sasa--弹出插屏广告："+ indexborder);
        if (Random.Range(0, 10) < indexborder)
        {
            AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jo_1.CallStatic("mediaLoadInter");
        }
    }

    public static void OnShowBannerAds(bool istop)
    {
        Debug.Log("sasa--弹出Banner广告：" + istop);
        // A flag of 0 stops the method here, before any banner call.
        int media = OnGetMediaFlag();
        if (media == 0)
            return;

        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jo_1.CallStatic("mediaLoadBanner", istop);
    }

    public static void OnHideBannerAds()
    {
        Debug.Log("sasa--隐藏Banner广告：");
        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jo_1.CallStatic("mediaHideBanner");
    }

    /// <summary>
    /// Uses the same roll as OnShowInnerAds and calls the same interstitial Java method.
    /// </summary>
    public static void OnShowNativeAds(int indexborder)
    {
        Debug.Log("sasa--弹出原生插屏广告：" + indexborder);
        if(Random.Range(0,10)< indexborder)
        {
            AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jo_1.CallStatic("mediaLoadInter");
        }
    }

    /// <summary>
    /// Makes a blocking call to the bridge and returns its int unchanged.
    /// </summary>
    public static int OnGetMediaFlag()
    {
        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        int flag = jo_1.CallStatic<int>("getMediaFlag");
        return flag;
    }

    public static void OnShowVideoAds()
    {
        Debug.Log("sasa--弹出视频广告：");
        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jo_1.CallStatic("mediaLoadVideo");
    }
    /// <summary>
    /// Requests a video with no roll, through a separate confirm-video method on the bridge.
    /// </summary>
    public static void OnShowConfirmVideoAds()
    {
        Debug.Log("sasa--弹出视频广告：");
        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jo_1.CallStatic("mediaLoadConfirmVideo");
    }

    /// <summary>
    /// Uses the same chance-out-of-ten roll, but for a full-screen video.
    /// </summary>
    public static void OnShowScreenVideoAds(int indexborder)
    {
        Debug.Log("sasa--弹出全屏视频广告：" + indexborder);
        if (Random.Range(0, 10) < indexborder)
        {
            AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jo_1.CallStatic("mediaLoadInterVideo");
        }
    }

    /// <summary>
    /// Here istop appears only in the log, because the Java call takes no arguments.
    /// </summary>
    public static void OnShowLoopBannerAds(bool istop)
    {
        Debug.Log("sasa--弹出LoopBanner广告：" + istop);
        AndroidJavaClass jo_1 = new AndroidJavaClass("org.roid.sharp.ILBridge");
        jo_1.CallStatic("mediaLoopBanner");
    }


}
