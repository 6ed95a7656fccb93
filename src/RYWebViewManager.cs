/*
 * Opens web pages for the game, either in a UniWebView built from a Resources prefab or in the
 * device's external browser. A lazily created singleton survives scene loads, and on Awake it
 * decides from the Android SDK level whether in-app webviews are allowed. OpenUrl first runs the
 * CheckForInternet coroutine, then creates a fresh webview, loads the page and shows it. The one
 * current webview lives in mUniWebView. CloseWebView, the webview's own close request and the
 * Android back key all end in DestroyWebView, which unhooks the handlers and destroys the object.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class RYWebViewManager : MonoBehaviour
{
    /// <summary>
    /// Only SharedInstance assigns this field, so an instance placed in a scene does not become the
    /// shared one.
    /// </summary>
    private static RYWebViewManager m_GlobalRef;
    /// <summary>
    /// Holds the single live webview and is non-null while one is open, which is what
    /// IS_WEBVIEW_IN_VIEW reports.
    /// </summary>
    [SerializeField] private UniWebView mUniWebView;
    [SerializeField] private UniWebView mPrefab;

    public bool IS_WEBVIEW_IN_VIEW
    {
        get
        {
            return (mUniWebView != null);
        }
    }

    /// <summary>
    /// Awake overwrites this through CheckWebViewCompatibility, and false sends OpenUrl to the
    /// external browser instead.
    /// </summary>
    private bool mAllowWebView = true;

    //SINGLETON

    public static RYWebViewManager SharedInstance()
    {
        // The first call builds a GameObject and adds this component, and that component's Awake
        // then keeps it alive across scene loads.
        if (m_GlobalRef == null)
        {
            GameObject lObject = new GameObject("WebViewManager");
            m_GlobalRef = lObject.AddComponent<RYWebViewManager>();
        }
        return m_GlobalRef;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        CheckWebViewCompatibility();
    }

    /// <summary>
    /// Checks webview compatibility based on the Android SDK level.
    /// </summary>
    void CheckWebViewCompatibility()
    {
        // When the lookup fails it returns -1, so the webview is disallowed; for example, level 21
        // disallows it and level 22 allows it.
        int lSDKLevel = GetAndroidSDKLevel();
        if (lSDKLevel > 21)
            mAllowWebView = true;
        else
            mAllowWebView = false;
    }

    /// <summary>
    /// Creates the webview based on some compatibility conditions.
    /// </summary>
    void CreateWebView()
    {
        // Only one webview is kept, so any existing one is torn down before the new one is made.
        if (mUniWebView != null)
        {
            DestroyWebView(mUniWebView);
        }
        GameObject lPrefab = Resources.Load("UniWebView/UniWebView") as GameObject;
        GameObject lObj = Instantiate(lPrefab) as GameObject;

        mUniWebView = lObj.GetComponent<UniWebView>();
        // Removing each handler before adding it keeps it from being attached twice to the same
        // webview.
        mUniWebView.OnShouldClose -= DestroyWebView;
        mUniWebView.OnShouldClose += DestroyWebView;
        mUniWebView.OnKeyCodeReceived -= OnKeyCodePressed;
        mUniWebView.OnKeyCodeReceived += OnKeyCodePressed;
    }

    /// <summary>
    /// Opens the Url in WebView or phone's default browser.
    /// </summary>
    /// <param name="inUrl">In URL.</param>
    /// <param name="inAutoPlay">If set to <c>true</c> auto play.</param>
    public void OpenUrl(string inUrl, bool inAutoPlay = false, bool inFade = false, UniWebViewTransitionEdge inEdge = UniWebViewTransitionEdge.None, float inDuration = 0.4f, System.Action<bool> inCompletionCallBack = null)
    {
        // All the work waits for the connectivity check. When offline, the URL goes to the
        // external browser; when online, a URL that does not contain "http" opens nothing.
        StartCoroutine(CheckForInternet((resp) =>
        {
            if (resp)
            {
                if (inUrl.Contains("http"))
                {
                    if (mAllowWebView)
                    {
                        CreateWebView();
                        if (mUniWebView != null)
                        {
                            mUniWebView.Load(inUrl);
                            // Links followed inside the page are handed to the external browser.
                            mUniWebView.SetOpenLinksInExternalBrowser(true);
                            mUniWebView.SetAllowAutoPlay(inAutoPlay);
                            mUniWebView.SetShowSpinnerWhileLoading(true);
                            // The callback gets true once the show transition ends, and the
                            // external-browser paths never invoke it.
                            mUniWebView.Show(inFade, inEdge, inDuration, () =>
                            {
                                inCompletionCallBack?.Invoke(true);
                            });
                        }
                        else
                        {
                            Debug.Log("WEBVIEW IS NULLL");
                        }
                    }
                    else
                    {
                        Application.OpenURL(inUrl);
                    }
                }
            }
            else
            {
                Application.OpenURL(inUrl);
            }
        }));
    }

    public void CloseWebView(bool inFade = false, UniWebViewTransitionEdge inEdge = UniWebViewTransitionEdge.None, float inDuration = 0.4f, System.Action<bool> inCompletionCallBack = null)
    {
        if (mUniWebView != null)
        {
            // The callback runs before the webview is destroyed; with no webview open nothing
            // happens and the callback is never invoked.
            mUniWebView.Hide(inFade, inEdge, inDuration, () =>
            {
                if (inCompletionCallBack != null)
                {
                    inCompletionCallBack(true);
                }
                DestroyWebView(mUniWebView);
            });
        }
    }

    /// <summary>
    /// Checks if there is an active internet Connection
    /// Sets the callback whether it is true or false.
    /// </summary>
    /// <returns>The for internet.</returns>
    /// <param name="inCall">In call.</param>
    public IEnumerator CheckForInternet(System.Action<bool> inCall)
    {
        Debug.Log("dbg--RYWebViewManager--CheckForInternet");
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        // Only LAN or carrier reachability is probed further, and any other state reports false
        // without waiting.
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    Ping pingServer = new Ping("8.8.8.8");
                    float startTime = Time.time;
                    // Polls every 0.1 s for up to 5 s of game time; for example, a reply at 0.3 s
                    // ends the loop after about three waits.
                    while (!pingServer.isDone && Time.time < startTime + 5.0f)
                    {
                        yield return wait;
                    }
                    // A ping that finishes within the window counts as connected.
                    if (pingServer.isDone)
                    {
                        if (inCall != null)
                        {
                            inCall(true);
                        }
                        pingServer.DestroyPing();
                    }
                    else
                    {
                        // If the ping times out, a web request is tried instead, and any error on
                        // it reports offline.
                        WWW www = new WWW("https://www.google.co.in");
                        yield return www;

                        if (www.error == null)
                        {
                            if (inCall != null)
                            {
                                inCall(true);
                            }
                        }
                        else
                        {
                            if (inCall != null)
                            {
                                inCall(false);
                            }
                        }
                        www.Dispose();
                        pingServer.DestroyPing();
                    }
                    break;
                }
            default:
                {
                    if (inCall != null)
                    {
                        inCall(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Disposes the existing webview instance.
    /// </summary>
    /// <param name="inWebView">In web view.</param>
    private bool DestroyWebView(UniWebView inWebView)
    {
        // Becomes true once the handlers are removed, and this value is the answer to
        // OnShouldClose; if something throws before that, the exception is swallowed and false is
        // returned.
        bool lCan = false;
        try
        {
            mUniWebView.OnShouldClose -= DestroyWebView;
            mUniWebView.OnKeyCodeReceived -= OnKeyCodePressed;
            lCan = true;
            UniWebView lRef = mUniWebView;
            mUniWebView.Stop();
            mUniWebView.CleanCache();
            DestroyImmediate(mUniWebView.gameObject);
            mUniWebView = null;
            if (lRef != null)
            {
                Destroy(lRef);
            }
        }
        catch (System.Exception)
        {
        }

        return lCan;
    }

    private void OnKeyCodePressed(UniWebView webView, int keyCode)
    {
        if (webView != null)
        {
            // Close the web view on the Android "back" button
            if (keyCode == 4)
            {
                // Like the other close paths, this tears down the current mUniWebView whichever
                // webview sent the key.
                DestroyWebView(mUniWebView);
            }
        }
    }

    #region Utils

    /// <summary>
    /// Gets the Android SDK level from the device.
    /// </summary>
    /// <returns>The android SD klevel.</returns>
    private int GetAndroidSDKLevel()
    {
        try
        {
            int lAPI = -1;
            using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                // Reads Build.VERSION.SDK_INT through the Java bridge, and any exception yields
                // -1.
                lAPI = version.GetStatic<int>("SDK_INT");
            }
            return lAPI;
        }
        catch
        {
            return -1;
        }
    }

    /// <summary>
    /// Gets the iO sversion from the device.
    /// </summary>
    /// <returns>The iO sversion.</returns>
    private int GetiOSVersion()
    {
        try
        {
            string lVersion = SystemInfo.operatingSystem;
            int lIOS = -1;
            // Takes the first run of digits as the major version, so "iOS 14.2" gives 14; with no
            // digits the result stays -1.
            Regex lRegex = new Regex(@"\d+");
            var lMatch = lRegex.Match(lVersion);
            if (lMatch.Success)
            {
                lIOS = System.Convert.ToInt32(lMatch.Value);
            }
            return lIOS;
        }
        catch
        {
            return -1;
        }
    }

    #endregion
}
