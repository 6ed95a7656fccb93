/*
 * Shows the screen that announces a newly unlocked world. UpdateDetails maps a chunk index through
 * the configured city display order to a CityOrderEnum value, which picks the preview prefab name
 * and the analytics city name, and sets the texts and ribbon to their starting pose. When the
 * entry animation starts, the screen fills in localized texts, switches the camera state, loads
 * and instantiates the preview prefab from asset bundles, and runs a staggered DOTween timeline.
 * The close button works only after that timeline finishes, and closing destroys the preview and
 * returns to the level map. The share button posts through one of three RYFacebookManager routes
 * or opens the login screen, and a successful share closes the screen without sending the close
 * analytics event.
 */
using System.Collections.Generic;
using DG.Tweening;
using Almevia.UserInterface;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Almevia;
using TMPro;

public class RYNewWorldUnlockScreen : RYUserInterface
{
    [SerializeField]
    private GameObject m_shareButtonLoading;

    [SerializeField]
    private GameObject m_shareButtonContents;

    [SerializeField]
    private RYSpineUISocialGift m_spineUIShare;

    [SerializeField]
    private GameObject m_shareButton;

    [SerializeField]
    private GameObject m_CloseButton;

    [SerializeField]
    private CanvasGroup m_BaseRibbonObj;

    [Header("Localization_Text")]
    [SerializeField]
    private TextMeshProUGUI m_newWorldUnlockedText;
    [SerializeField]
    private TextMeshProUGUI m_newWorldWelcomeText;
    [SerializeField]
    private TextMeshProUGUI m_shareDescriptionText;
    [SerializeField]
    private TextMeshProUGUI m_shareText;

    [SerializeField]
    private GameObject m_ParticalObjLeft;
    [SerializeField]
    private GameObject m_ParticalObjRight;

    /// <summary>
    /// Holds city values in display order, as returned by the config manager; SetScreenData
    /// replaces the whole list on each call and indexes it by the incoming chunk index.
    /// </summary>
    private List<int> cityDisplayOrder = new List<int>();
    /// <summary>
    /// True while a share request is pending; OnClickShare ignores taps while it is set, and only
    /// EnableShareLoading changes it.
    /// </summary>
    private bool m_isLoadingEnabled = false;

    /// <summary>
    /// Set by setEnvtPrefabName and searched for by name in the asset bundles, so it must be set
    /// before the entry animation starts loading the preview.
    /// </summary>
    private string envtPrefabName;
    /// <summary>
    /// City key sent with the analytics events and formatted into the share image address.
    /// </summary>
    private string analyticsCityName;

    /// <summary>
    /// The instantiated preview; while it is non-null the bundle fallback search stops, and closing
    /// the screen destroys it.
    /// </summary>
    private GameObject envtPrefabObj;

    /// <summary>
    /// Set only after a successful share so the close analytics event is not also sent;
    /// InitializeScreen resets it on each entry.
    /// </summary>
    private bool isShareClicked;
    /// <summary>
    /// False until the last entry tween finishes; it makes OnPressedCloseButton do nothing
    /// mid-animation or on a second press.
    /// </summary>
    private bool isCloseButtonActive;

    #region Public-Functions
    /// <summary>
    /// Expects a Dictionary&lt;string, int&gt; holding both the lastUnlockLevel and
    /// currentChunkIndex keys, and a missing key throws KeyNotFoundException. It sets
    /// envtPrefabName, which the entry animation needs, so it has to run before
    /// OnDialogueEntryAnimationStarted.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        if (data != null)
        {
            Dictionary<string, int> inData = data as Dictionary<string, int>;

            int lastLevelUnlocked = inData["lastUnlockLevel"];
            int currentChunkIndex = inData["currentChunkIndex"];

            // Example: with a display order of [0, 3, 1] and a chunk index of 1, the city value is
            // 3, which SetScreenData casts to eBarcelona.
            SetScreenData(currentChunkIndex);

            m_ParticalObjLeft.SetActive(false);
            m_ParticalObjRight.SetActive(false);

            isCloseButtonActive = false;

            // The ribbon and the unlocked text start at 30 times their size, and startAnimation
            // shrinks them to scale 1.
            float initialScale = 30.0f;

            m_BaseRibbonObj.transform.localScale = new Vector3(initialScale, initialScale, initialScale);

            // Only alpha is zeroed and each text keeps its colour, so the DOFade calls in
            // startAnimation can bring it back to fully opaque.
            Color color = m_newWorldUnlockedText.color;
            color.a = 0.0f;
            m_newWorldUnlockedText.color = color;

            color = m_newWorldWelcomeText.color;
            color.a = 0.0f;
            m_newWorldWelcomeText.color = color;

            color = m_shareDescriptionText.color;
            color.a = 0.0f;
            m_shareDescriptionText.color = color;

            m_newWorldUnlockedText.transform.localScale = new Vector3(initialScale, initialScale, initialScale);
        }
    }

    /// <summary>
    /// The chunk index must lie within the display order list, or the indexer throws
    /// ArgumentOutOfRangeException. The welcome text gets the config message for the city value,
    /// not for the chunk index.
    /// </summary>
    void SetScreenData(int cityIndex)
    {
        cityDisplayOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();

        int currentCityUnlocked = cityDisplayOrder[cityIndex];
        string cityMessage = RYConfigManager.SharedInstance().getCityMessage(currentCityUnlocked);
        m_newWorldWelcomeText.text = cityMessage;
        setEnvtPrefabName((CityOrderEnum)currentCityUnlocked);
    }

    /// <summary>
    /// Maps each city to the prefab name searched in the bundles and to its analytics key. eFrance
    /// has no case, so it falls to the default branch, as does any integer outside the enum.
    /// </summary>
    void setEnvtPrefabName(CityOrderEnum cityName)
    {
        switch (cityName)
        {
            case CityOrderEnum.eBarcelona:
                envtPrefabName = "Es_Cutscene";
                analyticsCityName = "barcelona";
                break;
            case CityOrderEnum.eEgypt:
                envtPrefabName = "Eg_Cutscene";
                analyticsCityName = "egypt";
                break;
            case CityOrderEnum.eEurope:
                envtPrefabName = "Eu_Cutscene";
                analyticsCityName = "europe";
                break;
            case CityOrderEnum.echina:
                envtPrefabName = "Ch_Cutscene";
                analyticsCityName = "china";
                break;
            case CityOrderEnum.eCarnival:
                envtPrefabName = "Cr_Cutscene";
                analyticsCityName = "carnival";
                break;
            case CityOrderEnum.eHawaii:
                envtPrefabName = "Hw_Cutscene";
                analyticsCityName = "hawaii";
                break;
            case CityOrderEnum.eJapan:
                envtPrefabName = "Jp_Cutscene";
                analyticsCityName = "japan";
                break;
            case CityOrderEnum.eMexico:
                envtPrefabName = "Mx_Cutscene";
                analyticsCityName = "mexico";
                break;
            case CityOrderEnum.eBrazil:
                envtPrefabName = "Br_Cutscene";
                analyticsCityName = "brazil";
                break;
            case CityOrderEnum.eIndia:
                envtPrefabName = "In_Cutscene";
                analyticsCityName = "india";
                break;
            case CityOrderEnum.eSnow:
                envtPrefabName = "Sn_Cutscene";
                analyticsCityName = "snow";
                break;
            case CityOrderEnum.eThailand:
                envtPrefabName = "Th_Cutscene";
                analyticsCityName = "thailand";
                break;
            case CityOrderEnum.eJungle:
                envtPrefabName = "Ju_Cutscene";
                analyticsCityName = "jungle";
                break;
            case CityOrderEnum.eTribal:
                envtPrefabName = "Tr_Cutscene";
                analyticsCityName = "tribal";
                break;
            case CityOrderEnum.eLawa:
                envtPrefabName = "La_Cutscene";
                analyticsCityName = "lawa";
                break;
            case CityOrderEnum.eTurkish:
                envtPrefabName = "Tu_Cutscene";
                analyticsCityName = "turkish";
                break;
            case CityOrderEnum.eModernJapan:
                envtPrefabName = "Mj_Cutscene";
                analyticsCityName = "modernJapan";
                break;
            case CityOrderEnum.eRussia:
                envtPrefabName = "Ru_Cutscene";
                analyticsCityName = "russia";
                break;
            case CityOrderEnum.eLondon:
                envtPrefabName = "Lo_Cutscene";
                analyticsCityName = "london";
                break;
            case CityOrderEnum.eDubai:
                envtPrefabName = "Du_Cutscene";
                analyticsCityName = "dubai";
                break;
            case CityOrderEnum.eAustralia:
                envtPrefabName = "Au_Cutscene";
                analyticsCityName = "australia";
                break;
            case CityOrderEnum.ePeru:
                envtPrefabName = "Pe_Cutscene";
                analyticsCityName = "peru";
                break;
            case CityOrderEnum.eTraditionalJapan:
                envtPrefabName = "Tjp_Cutscene";
                analyticsCityName = "traditionalJapan";
                break;
            case CityOrderEnum.eSemiForest:
                envtPrefabName = "Sf_Cutscene";
                analyticsCityName = "semiForest";
                break;
            case CityOrderEnum.eValley:
                envtPrefabName = "Va_Cutscene";
                analyticsCityName = "valley";
                break;
            case CityOrderEnum.eSouthIndia:
                envtPrefabName = "Sin_Cutscene";
                analyticsCityName = "southIndia";
                break;
            case CityOrderEnum.eHillSide:
                envtPrefabName = "Hs_Cutscene";
                analyticsCityName = "hillSide";
                break;
            case CityOrderEnum.eAfricanSafari:
                envtPrefabName = "As_Cutscene";
                analyticsCityName = "African_safari";
                break;
            case CityOrderEnum.eMexico_foodstreet:
                envtPrefabName = "Mm_Cutscene";
                analyticsCityName = "Mexico_Foodstreet";
                break;
            case CityOrderEnum.eMadrid:
                envtPrefabName = "Ma_Cutscene";
                analyticsCityName = "Madrid";
                break;
            // Reuses the europe preview prefab but sends its own analytics key.
            default:
                envtPrefabName = "Eu_Cutscene";
                analyticsCityName = "New_World6";
                break;
        }
    }

    #endregion


    #region UserInterface-Inherited-Methods
    /// <summary>
    /// The order matters. InitializeScreen resets the texts, the share state and the ribbon alpha
    /// before startAnimation fades them in. The camera state is set before the preview loads, and
    /// SetUpKitchen then starts the parallax effect.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        base.OnDialogueEntryAnimationStarted();
        InitializeScreen();
        RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eNewWorldOpen, false);
        InitializeEnvtPrefab();
        startAnimation();
    }

    /// <summary>
    /// Loads the preview from the kitchen-set bundle, downloading it first when
    /// checkIfAssetAvailable reports false and reading the cached copy when it reports true.
    /// </summary>
    private void InitializeEnvtPrefab()
    {
        // The same bundle address is used for the availability check, the download and the cached
        // load.
        var url = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.ekitchensetprefabs);
        System.Action loadPreview = () =>
        {
            // If the kitchen-set bundle lacks envtPrefabName, the search moves on to the level-map
            // bundles.
            RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(url, RemyAssetBundleType.ekitchensetprefabs, (obj) =>
            {
                var data = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.ekitchensetprefabs, envtPrefabName) as GameObject;
                if (data != null)
                {
                    SetUpKitchen(data);
                }
                else
                {
                    InitializeEnvtPrefabFromDownloadedAsset();
                }
            }, null);
        };
        // When the download callback reports failure, nothing is loaded and the screen runs
        // without a preview.
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(url, 25))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.ekitchensetprefabs, 25, url, null, (resp) =>
            {
                if (resp)
                {
                    loadPreview();
                }
            }, true, false, RemyAssetBundle.eNone);
        }
        else
        {
            loadPreview();
        }
    }

    /// <summary>
    /// Searches the level-map bundles in a fixed order, eAssetBundleAfter100, After180, After300,
    /// After380 and then After500, and stops at the first one that yields the prefab. Each later
    /// step runs only while envtPrefabObj is still null, and an empty address for any bundle ends
    /// the chain there. Example: a prefab found only in After300 costs three cached loads. The
    /// whole search is skipped if a preview already exists.
    /// </summary>
    private void InitializeEnvtPrefabFromDownloadedAsset()
    {
        if (envtPrefabObj == null)
        {
            var url = RYAssetBundleManager.SharedInstance().GetURLForAsset(RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter100);
            if (!string.IsNullOrEmpty(url))
            {
                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter100, (status) =>
                {
                    var data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, RemyAssetBundle.eAssetBundleAfter100);
                    if(data != null)
                    {
                        SetUpKitchen(data);
                    }
                    else if(envtPrefabObj == null)
                    {
                        // url and data are captured variables shared by every nested callback, so
                        // each step overwrites the previous miss.
                        url = RYAssetBundleManager.SharedInstance().GetURLForAsset(RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter180);
                        if (!string.IsNullOrEmpty(url))
                        {
                            RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter180, (resp) =>
                            {
                                data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, RemyAssetBundle.eAssetBundleAfter180);
                                if (data != null)
                                {
                                    SetUpKitchen(data);
                                }
                                else if(envtPrefabObj == null)
                                {
                                    url = RYAssetBundleManager.SharedInstance().GetURLForAsset(RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter300);
                                    if (!string.IsNullOrEmpty(url))
                                    {
                                        RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter300, (resp300) =>
                                        {
                                            data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, RemyAssetBundle.eAssetBundleAfter300);
                                            if (data != null)
                                            {
                                                SetUpKitchen(data);
                                            }
                                            else if(envtPrefabObj == null)
                                            {
                                                url = RYAssetBundleManager.SharedInstance().GetURLForAsset(RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter380);
                                                if (!string.IsNullOrEmpty(url))
                                                {
                                                    RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter380, (resp380) =>
                                                    {
                                                        data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, RemyAssetBundle.eAssetBundleAfter380);
                                                        if (data != null)
                                                        {
                                                            SetUpKitchen(data);
                                                        }
                                                        else if(envtPrefabObj == null)
                                                        {
                                                            url = RYAssetBundleManager.SharedInstance().GetURLForAsset(RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter500);
                                                            if (!string.IsNullOrEmpty(url))
                                                            {
                                                                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter500, (resp500) =>
                                                                {
                                                                    // This is the last bundle tried; if it also lacks
                                                                    // the prefab, no preview appears.
                                                                    data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, RemyAssetBundle.eAssetBundleAfter500);
                                                                    if (data != null)
                                                                    {
                                                                        SetUpKitchen(data);
                                                                    }
                                                                });
                                                            }
                                                        }
                                                    });
                                                }
                                            }
                                        });
                                    }
                                }
                            });
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Instantiates a copy at the source prefab's own position and rotation and keeps it in
    /// envtPrefabObj, which closing destroys. The parallax effect starts only here, so it runs only
    /// once a preview exists.
    /// </summary>
    void SetUpKitchen(GameObject inData)
    {
        envtPrefabObj = Instantiate(inData, inData.transform.position, inData.transform.rotation);
        if (envtPrefabObj != null)
        {
            envtPrefabObj.name = "New World Entry Preview Set";
        }
        
        RYEnvtCamController.SharedInstance().StartParallaxEffectForWorlOpen();
    }

    //Change Default sprite shader to sprite shader to fix unwanted effect from envt in current cam
    private void ChangeShaderForGameObject(GameObject g)
    {
        // Walks the hierarchy depth first, replacing the shader on each SpriteRenderer's shared
        // material. Because it edits sharedMaterial, every other renderer that uses the same
        // material changes too.
        if (g != null)
        {
            var currentSpriteRenderer = g.GetComponent<SpriteRenderer>();
            if (currentSpriteRenderer != null)
            {
                if (currentSpriteRenderer.sharedMaterial != null)
                    currentSpriteRenderer.sharedMaterial.shader = Shader.Find("Sprites/Default");
            }

            var childCnt = g.transform.childCount;
            for (int i = 0; i < childCnt; ++i)
            {
                ChangeShaderForGameObject(g.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Builds a staggered timeline from delays rather than a Sequence. The welcome text fades from
    /// 0.5 to 1.1 s and the ribbon scales and fades from 0.8 to 1.1 s. The unlocked text runs from
    /// 1.1 to 1.4 s and then starts the particles, the share description from 1.7 to 2.3 s, the
    /// share button from 2.3 to 2.6 s, and the close button from 2.6 to 2.9 s, after which
    /// CloseActive enables closing. Changing one increment shifts every later step.
    /// </summary>
    void startAnimation()
    {
        float tweenDelay = 0.5f;
        Ease EaseFlop = Ease.OutExpo;

        m_newWorldWelcomeText.DOFade(1, 0.6f).SetDelay(tweenDelay);

        tweenDelay += 0.3f;
        float tweenDur = 0.3f;

        m_BaseRibbonObj.transform.DOScale(Vector3.one, tweenDur).SetEase(EaseFlop).SetDelay(tweenDelay);
        m_BaseRibbonObj.DOFade(1, tweenDur).SetEase(EaseFlop).SetDelay(tweenDelay);

        tweenDelay += tweenDur;

        m_newWorldUnlockedText.transform.DOScale(Vector3.one, tweenDur).SetEase(EaseFlop).SetDelay(tweenDelay);
        m_newWorldUnlockedText.DOFade(1, tweenDur).SetEase(EaseFlop).SetDelay(tweenDelay).OnComplete(startParticals);

        tweenDelay += 0.6f;
        m_shareDescriptionText.DOFade(1, 0.6f).SetDelay(tweenDelay);

        tweenDelay += 0.6f;
        m_shareButton.transform.DOScale(Vector3.one, 0.3f).SetEase(EaseFlop).SetDelay(tweenDelay);

        tweenDelay += 0.3f;

        m_CloseButton.transform.DOScale(Vector3.one, 0.3f).SetEase(EaseFlop).SetDelay(tweenDelay).OnComplete(CloseActive);
    }

    /// <summary>
    /// Runs when the unlocked text fade completes, about 1.4 s in; UpdateDetails hid both particle
    /// objects beforehand.
    /// </summary>
    void startParticals()
    {
        m_ParticalObjLeft.SetActive(true);
        m_ParticalObjRight.SetActive(true);
    }

    /// <summary>
    /// Runs when the close button tween completes, about 2.9 s in; until then the close and back
    /// buttons do nothing.
    /// </summary>
    void CloseActive()
    {
        isCloseButtonActive = true;
    }

    /// <summary>
    /// Also reached from the back button and from each successful share callback, so all of them go
    /// through the isCloseButtonActive guard.
    /// </summary>
    public void OnPressedCloseButton()
    {
        if (isCloseButtonActive)
        {
            // Cleared first so a second press while the level map is being shown does not run the
            // teardown again.
            isCloseButtonActive = false;

            // The particle objects are hidden, not destroyed, so they can be shown again on the
            // next entry.
            m_ParticalObjLeft.SetActive(false);
            m_ParticalObjRight.SetActive(false);
            Destroy(envtPrefabObj);
            // Clearing the reference lets InitializeEnvtPrefabFromDownloadedAsset search again on
            // the next entry.
            envtPrefabObj = null;

            m_newWorldUnlockedText.transform.DOKill();
            m_newWorldWelcomeText.transform.DOKill();
            m_shareDescriptionText.transform.DOKill();
            m_shareButton.transform.DOKill();
            m_CloseButton.transform.DOKill();

            // A successful share has already logged its own event, so the close event is sent only
            // for a plain close.
            if (!isShareClicked)
            {
                RYAnalyticsEventManager.SharedInstance().NewWorldClosePress(analyticsCityName);
            }
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk));
        }
    }

    /// <summary>
    /// Refreshes the per-entry state. The share label follows the login state and the share
    /// button's visibility follows the config. The ribbon's alpha is zeroed here, while
    /// UpdateDetails sets its scale.
    /// </summary>
    private void InitializeScreen()
    {
        m_newWorldUnlockedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_world_unlocked");
        m_shareDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_world_share_desc");

        isShareClicked = false;
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
        else
            m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");

        if (RYConfigManager.SharedInstance().IsSharingEnabled())
            m_shareButton.SetActive(true);
        else
            m_shareButton.SetActive(false);

        EnableShareLoading(false);
        m_spineUIShare.gameObject.SetActive(false);

        // The gift is hidden just above and shown only when CanFBReward is true, so it does not
        // carry over from a previous entry.
        if (RYUtilities.CanFBReward())
        {
            m_spineUIShare.gameObject.SetActive(true);
            m_spineUIShare.AssignSocialGiftUIProperties();
            m_spineUIShare.PlayJumpAnimation();
        }

        m_BaseRibbonObj.alpha = 0;

    }

    /// <summary>
    /// When a closed popup reports fbLoginClose equal to 1, the share label switches to share.
    /// Convert.ToInt32 accepts a boxed int or a numeric string, and any other value leaves the
    /// label alone. mOtherData is expected to be a Dictionary&lt;string, object&gt;.
    /// </summary>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> rData = inData.mOtherData as Dictionary<string, object>;
            if (rData.ContainsKey("fbLoginClose"))
            {
                int fbLogin = System.Convert.ToInt32(rData["fbLoginClose"]);
                if (fbLogin == 1)
                {
                    m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
                }
            }
        }
    }

    /// <summary>
    /// Sends the back button through the same guard as the close button, so it is ignored until the
    /// entry animation ends.
    /// </summary>
    public override void OnBackButtonClick()
    {
        OnPressedCloseButton();
    }
    #endregion

    #region FB Share
    /// <summary>
    /// m_isLoadingEnabled blocks repeat taps until a share callback or the not-logged-in branch
    /// turns loading off. A logged-in share picks its route in priority order: feed share if
    /// allowed, else an open graph story if allowed, else a link with an image. Each success hides
    /// the button, marks the share, shows the reward dialogue, closes the screen and logs an event,
    /// for example "New World Sharebarcelona" for barcelona.
    /// </summary>
    public void OnClickShare()
    {
        if (!m_isLoadingEnabled)
        {
            EnableShareLoading(true);

            // The image name comes from analyticsCityName, so changing an analytics key also
            // changes which image is shared.
            string image_url = string.Format("https://images.game-host.example/fbimages/worlds/{0}.png", analyticsCityName);

            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");

                string msg = RYLocalizationManager.SharedInstance().getLocalizedString("share_world_title");
                string desc = RYLocalizationManager.SharedInstance().getLocalizedString("share_world_desc");

                if (RYUtilities.CanUseFBFeedShare())
                {
                    RYFacebookManager.SharedInstance().FeedShare("https://play.google.com/store/apps/details?id=com.example.app", msg, string.Empty, desc, image_url, (responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            m_shareButton.SetActive(false);
                            // Set before OnPressedCloseButton so the close analytics event is
                            // skipped for this share.
                            isShareClicked = true;
                            displayShareSucessDialogue();
                            // Closes only if the entry animation has finished; otherwise the
                            // screen stays open with the share button hidden.
                            OnPressedCloseButton();
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share" + analyticsCityName);
                        }
                        else
                        {
                            displayShareFailureDialogue();
                        }
                    });
                }
                else if (RYUtilities.CanUseFBOpenGraphStory())
                {
                    RYFacebookManager.SharedInstance().FacebookShareOpenGraphStory(image_url, (responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            m_shareButton.SetActive(false);
                            isShareClicked = true;
                            displayShareSucessDialogue();
                            OnPressedCloseButton();
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share" + analyticsCityName);
                        }
                        else
                        {
                            displayShareFailureDialogue();
                        }
                    }, msg, desc, FbShareOpenGraphType.eAchievement);
                }
                else
                {
                    RYFacebookManager.SharedInstance().ShareLinkWithImage(image_url, (responce) =>
                    {
                        EnableShareLoading(false);
                        if (responce)
                        {
                            m_shareButton.SetActive(false);
                            isShareClicked = true;
                            displayShareSucessDialogue();
                            OnPressedCloseButton();
                            RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share" + analyticsCityName);
                        }
                        else
                        {
                            displayShareFailureDialogue();
                        }
                    }, msg, desc);
                }
            }
            else
            {
                // Loading is turned off at once because no share request is pending in this
                // branch.
                EnableShareLoading(false);
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
            }
        }
    }

    /// <summary>
    /// The reward fields are added only when the configured reward is above zero and CanFBReward
    /// allows it; with a reward of 0, the success panel shows without a reward. reward_reason is
    /// set in every case.
    /// </summary>
    private void displayShareSucessDialogue()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        int fbShareReward = RYConfigManager.SharedInstance().GetFbShareReward();

        dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dict["title"] = "success";
        dict["desc"] = "world_share_success_desc";
        dict["bob_animation_name"] = "encouraging";
        if (fbShareReward > 0 && RYUtilities.CanFBReward())
        {
            dict["should_reward"] = 1;
            dict["reward_type"] = RewardTypes.eGoldBars;
            dict["reward_count"] = fbShareReward;
        }
        dict["reward_reason"] = "New World Share";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }

    /// <summary>
    /// Uses the same slide-in panel type as the success case, with the failure strings and no
    /// reward fields.
    /// </summary>
    private void displayShareFailureDialogue()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();

        dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dict["title"] = "failed";
        dict["desc"] = "share_failed_desc";
        dict["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }

    /// <summary>
    /// The flag and both objects change only when both references exist; if either is missing,
    /// m_isLoadingEnabled keeps its value. DOKill stops any earlier spin before a new one starts,
    /// so repeated enables do not stack rotations, and a loop count of -1 makes the relative -360
    /// degree turn repeat every second forever.
    /// </summary>
    void EnableShareLoading(bool enable)
    {
        try
        {
            if (m_shareButtonLoading != null && m_shareButtonContents != null)
            {
                m_isLoadingEnabled = enable;
                m_shareButtonLoading.SetActive(enable);
                m_shareButtonContents.SetActive(!enable);

                m_shareButtonLoading.transform.DOKill();
                if (enable)
                {
                    m_shareButtonLoading.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast)
                        .SetRelative(true).SetLoops(-1);
                }
            }
        }
        catch (System.Exception)
        { }
    }
    #endregion

    /// <summary>
    /// Values follow declaration order from eFrance at 0 to eMadrid at 30, and SetScreenData casts
    /// config integers straight to this enum, so inserting or reordering members changes which city
    /// a configured value means.
    /// </summary>
    public enum CityOrderEnum
    {
        eFrance,
        eEgypt,
        eEurope,
        eBarcelona,
        eMexico,
        echina,
        eHawaii,
        eCarnival,
        eJapan,
        eBrazil,
        eIndia,
        eSnow,
        eThailand,
        eJungle,
        eTribal,
        eLawa,
        eTurkish,
        eModernJapan,
        eRussia,
        eLondon,
        eDubai,
        eAustralia,
        ePeru,
        eTraditionalJapan,
        eSemiForest,
        eValley,
        eSouthIndia,
        eHillSide,
        eAfricanSafari,
        eMexico_foodstreet,
        eMadrid
    }
}
