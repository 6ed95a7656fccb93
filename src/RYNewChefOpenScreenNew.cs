/*
 * Plays the reveal sequence for a newly unlocked chef: an optional comic strip, then a box-opening
 * animation that brings out the chef, then an info panel with power, booster details, share and
 * continue buttons. UpdateDetails must run first, because it stores the chef id, asset bundle type
 * and ingredient type that every later step reads. OnDialogueEntryAnimationStarted then calls
 * InitializeScreen, which resets and fills the UI and resolves the bundle path before
 * LoadComicStrip runs. From there either the strip coroutine plays or StartFirstAnimation runs at
 * once, and the chain continues through iTween and DOTween completion callbacks until
 * OnClickedInfo shows the info stage. Simple-dialogue show and close events pause and resume the
 * particle effects, and the back button leaves for the level map once the home button is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia.UserInterface;
using Almevia;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// Several private methods here (OpenBoxTrigger, ChefOpenCompleate) are reached only by name
/// through iTween "oncomplete" strings sent to this gameObject, so renaming them silently breaks
/// the reveal chain.
/// </summary>
public class RYNewChefOpenScreenNew : RYUserInterface
{
	#region Public_Vards


	#endregion

	#region Serialized_Varibles

	#region Split_Anim_Varibles
	[SerializeField]
	private RYSpineSpecialEventDustEffect m_ConfettiSpineLeft;
	[SerializeField]
	private RYSpineSpecialEventDustEffect m_ConfettiSpineRight;
	[SerializeField]
	private TextMeshProUGUI m_homeButtonText;
	[SerializeField]
	private RectTransform m_chefInitialPos;
	[SerializeField]
	private RectTransform m_chefTargetPosition;
	[SerializeField]
	private BoosterPanel mBoosterObjects;
	[SerializeField]
	private Image mPlatform;
	[SerializeField]
	private Image mGlowImage;
	[SerializeField]
	private Image mMiddleBg;
	[SerializeField]
	private Image m_upperBar;
	[SerializeField]
	private Image m_seperatorBar;
	[SerializeField]
	private RestUIHolder mPanelHolder;
	[SerializeField]
	private ColorBgs mPanelBgs;
	[SerializeField]
	private TextMeshProUGUI m_ChefNameValue;
	/// <summary>
	/// Spinner shown while a share request is pending; EnableShareLoading swaps it with
	/// m_shareButtonContents.
	/// </summary>
	[SerializeField]
	private GameObject m_shareButtonLoading;
	[SerializeField]
	private GameObject m_shareButtonContents; // To detect click on share button
	[SerializeField]
	private RYSpineUISocialGift m_spineUIShare;
	[SerializeField]
	private GameObject m_shareButton;
	[SerializeField]
	private RYBoxSpineUI m_BoxSpineUI;
	[SerializeField]
	private RYChefUI m_ChangeChefRYChefUi;
	[SerializeField]
	private GameObject m_ChefAnimScreen;
	[SerializeField]
	private GameObject m_TopPanel;
	[SerializeField]
	private GameObject m_MiddlePanel;
	[SerializeField]
	private Sprite[] m_BackScreenImg;
	[SerializeField]
	private RectTransform m_infoMainObj;
	[SerializeField]
	private GameObject m_homeButton;
	[SerializeField]
	private GameObject m_ChefButton;
	[SerializeField]
	private TextMeshProUGUI m_chefNameText;
	[SerializeField]
	private ParticleSystem m_particleConfettiLeft;
	[SerializeField]
	private ParticleSystem m_particleConfettiRight;
	[SerializeField]
	private CanvasGroup m_chefUnlockPanel;

	// Comic Strip
	[SerializeField]
	private Image[] m_comicStripImageHolder;
	[SerializeField]
	private Image[] m_comicStripCalloutHolder;
	[SerializeField]
	private TextMeshProUGUI[] m_comicStripTextHolder;
	[SerializeField]
	private TextMeshProUGUI[] m_comicStripBannerTextHolder;
	[SerializeField]
	private GameObject m_comicStripParent;
	[SerializeField]
	private GameObject m_comicStripContinueHolder;
    /// <summary>
    /// Set when LoadComicStrip starts and cleared on continue; this class only writes it.
    /// </summary>
    private bool isComicStripLoad = false;
    #endregion


    #region Localization Texts
    [Header("Localization_Text")]
	[SerializeField]
	private TextMeshProUGUI m_shareText;
	[SerializeField]
	private TextMeshProUGUI m_powerText;
	[SerializeField]
	private TextMeshProUGUI m_cookingSpeedText;
	[SerializeField]
	private TextMeshProUGUI m_continueText;
	[SerializeField]
	private TextMeshProUGUI m_YouOpenNewChefText;
	[SerializeField]
	private Image m_RedGlowBoxImg;
	[SerializeField]
	private Image m_YellowGlowBoxImg;
	[SerializeField]
	private Image m_RedGlowChefImg;
	[SerializeField]
	private Image m_YellowGlowChefImg;
	[SerializeField]
	private ParticleSystem m_particleRay;
	[SerializeField]
	private ParticleSystem m_particleStars;
	#endregion

	#region Info_Screen
	[SerializeField]
	private Image m_AlphaImg;
	[SerializeField]
	private UnityEngine.UI.ScrollRect m_ScrollRectScript;
	[SerializeField]
	private GameObject m_chefHat;
	[SerializeField]
	private GameObject m_chefTitle;
	[SerializeField]
	private GameObject m_goBackText;
	[SerializeField]
	private GameObject m_goBackButton;
	[SerializeField]
	private RectTransform m_infoScreen;
	#endregion

	#endregion

	#region Private_Varibles
	/// <summary>
	/// Stays -1 until UpdateDetails converts the incoming data.
	/// </summary>
	private int mChefId = -1;
	private RectTransform rectTransAlphaLayer;
	private Almevia.IngredientsType mIngredientType;
	/// <summary>
	/// Duration in seconds of the alpha-layer sweep from 0 to 680 units in startTextAlphaLayerMove.
	/// </summary>
	private float layerMoveTime = 5f;
	private bool m_isLoadingEnabled = false;
	/// <summary>
	/// Bundle path for the chef; an "http" path selects the download branch of LoadFromAssetBundle.
	/// </summary>
	private string currentUrl = string.Empty;
	private RYComicStripScriptableObject m_comicStripObj;
	/// <summary>
	/// Component caches filled in LoadComicStrip, index for index with the serialized holder
	/// arrays.
	/// </summary>
	private RectTransform[] m_comicStripImageHolderRectTrans;
	CanvasGroup[] m_comicStripImageHolderCanvasGroup;
	private RectTransform[] m_comicStripCalloutHolderRectTrans;
	private RectTransform[] m_comicStripTextRectTrans;
	private RectTransform[] m_comicStripBanerRectRectTrans;
	/// <summary>
	/// True once the whole strip is on screen, whether it played out or was skipped.
	/// </summary>
	private bool m_canClickComicStripContinue;
	/// <summary>
	/// Blocks the continue action while the continue button is still popping in or a continue is
	/// under way.
	/// </summary>
	private bool m_isComicBtnAnimating;
	/// <summary>
	/// When true, every wait in StartComicStripAnimations is skipped; it also marks that the strip
	/// has reached its final state.
	/// </summary>
	private bool m_comicStripDisplayAnimationSkip;
	/// <summary>
	/// Kept so a tap can stop the timed strip playback before drawing the final state instantly.
	/// </summary>
	private Coroutine m_comicStripCoroutine;
	/// <summary>
	/// Becomes true two seconds after the strip completes, so the tap that skips the strip cannot
	/// also continue past it.
	/// </summary>
	private bool mCanAllowContinueOnScreenTap;
	RemyAssetBundleType bundleType;
	#endregion

	#region Public_Methods
	/// <summary>
	/// Must run before the screen is shown: the chef id, bundle type and ingredient type set here
	/// are read by every initialization and animation method.
	/// </summary>
	public override void UpdateDetails(object data)
	{
		// Reset so a continue-on-tap allowance left from an earlier showing does not carry over.
		mCanAllowContinueOnScreenTap = false;

		// Removing before adding keeps a single subscription even if UpdateDetails runs several
		// times; removing a handler that is not subscribed does nothing.
		GameEventManager.Instance.EventOnSimpleDialogueShow -= new GameEventManager.GameEventInt(EventOnSimpleDialogueShow);
		GameEventManager.Instance.EventOnSimpleDialogueShow += new GameEventManager.GameEventInt(EventOnSimpleDialogueShow);
		GameEventManager.Instance.EventOnSimpleDialogueClose -= new GameEventManager.GameEventInt(EventOnSimpleDialogueClose);
		GameEventManager.Instance.EventOnSimpleDialogueClose += new GameEventManager.GameEventInt(EventOnSimpleDialogueClose);

		mChefId = Convert.ToInt32(data);
		bundleType = RYAssetBundleManager.SharedInstance().GetAssetBundleForChefId(mChefId);

		// The ingredient type drives the colors, platform sprite and booster spine chosen later.
		mIngredientType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32(mChefId), ChefParam.eIngredientType));
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f,0.6f);
	}


    /// <summary>
    /// While a simple dialogue is up, the particles stop and the chef canvas stops overriding sort
    /// order, so the chef is not drawn above the dialogue.
    /// </summary>
    private void EventOnSimpleDialogueShow(int alertType)
    {
		m_particleRay.Stop();
		m_particleStars.Stop();
		m_ChangeChefRYChefUi.gameObject.GetComponent<Canvas>().overrideSorting = false;
	}

    private void EventOnSimpleDialogueClose(int alertType)
    {
		// Effects come back one second after the dialogue closes, through startAnimAfterDelay.
		StartCoroutine(startAnimAfterDelay());
	}

	IEnumerator startAnimAfterDelay()
    {
		yield return new WaitForSeconds(1f);
		m_particleRay.Play();
		m_particleStars.Play();
		m_ChangeChefRYChefUi.gameObject.GetComponent<Canvas>().overrideSorting = true;
		yield return null;
	}

	private void AssetBundleLoadingProgress(float value)
	{
	}

	/// <summary>
	/// Builds the screen before the base entry handling runs, then prepares the confetti spines,
	/// sets the continue label and reports the chef unlock to achievements and, when enabled, the
	/// journal.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		InitializeScreen();
		m_ConfettiSpineLeft.AssignSpineProperties();
		m_ConfettiSpineRight.AssignSpineProperties();

		m_homeButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue"); 
		RYAchievementManager.SharedInstance().AchievementCheckForChefUnlockAndEarlyUnlockSpecialChef();
		if (RYConfigManager.SharedInstance().IsJournalEnabled())
		{
			RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eDiscoverChefs);
		}
		base.OnDialogueEntryAnimationStarted();
	}

	/// <summary>
	/// Order matters: ResetScreenElements puts elements into their start states, the following
	/// calls fill texts, colors and values from mChefId and mIngredientType, and only then is the
	/// bundle resolved and the strip or reveal started.
	/// </summary>
	public void InitializeScreen()
	{

		ResetScreenElements();
		AssignLocalisationStrings();
		UpdateOtherItems();
		UpdateColorS();
		UpdatePowerValues();
		UpdateChefBaseImg();

		gameObject.SetActive(true);

		m_comicStripParent.SetActive(false);
		// Continue button starts at zero scale so the strip completion can pop it in.
		m_comicStripContinueHolder.transform.localScale = Vector3.zero;
		// On iPhone X the continue button is raised by 50 units; each call adds another 50 to its
		// current position.
		if (RYUtilities.IsDeviceIPhoneX())
		{
			Vector3 temp = m_comicStripContinueHolder.transform.localPosition;
			temp.y += 50;
			m_comicStripContinueHolder.transform.localPosition = temp;
		}
        if(RYUtilities.IsDeviceIPhoneX())
        {
            m_chefHat.transform.localPosition = new Vector2(-450, -34);
            m_chefTitle.transform.localPosition = new Vector2(-80, -57);
            m_goBackText.transform.localPosition = new Vector2(450, -90);
            m_goBackButton.transform.localPosition = new Vector2(450, 0);
        }
		// Shown here; LoadComicStrip hides it again when no strip asset is found.
		m_comicStripParent.SetActive(true);

        currentUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(bundleType);
        // An empty path goes straight to LoadComicStrip; a path containing "http" is treated as
        // remote and passes false, any other path passes true.
        if (!string.IsNullOrEmpty(currentUrl))
        {
            if (currentUrl.Contains("http"))
            {
                LoadFromAssetBundle(false);
            }
            else
            {
                LoadFromAssetBundle();
            }
        }
        else
        {
            LoadComicStrip();
        }
	}

    /// <summary>
    /// Both branches check whether the bundle is available, download it if not and then load it
    /// from cache; every outcome, including a failed download, ends in LoadComicStrip, so the
    /// reveal still runs without the strip. The branches differ only in the last flag passed to
    /// downloadAssetBundles.
    /// </summary>
    void LoadFromAssetBundle(bool inStream = true)
    {
        currentUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(bundleType);

        if (inStream)
        {
            // 25 is the same value the other branch names timeOutForLoad.
            if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(currentUrl, 25))
            {
                RYAssetBundleManager.SharedInstance().downloadAssetBundles(bundleType, 25, currentUrl, null, (bool resp) =>
                {
                    if (resp)
                    {
                        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(currentUrl, bundleType, (bool obj) =>
                        {
                            LoadComicStrip();
                        });
                    }
                    else
                    {
                        LoadComicStrip();
                    }
                }, true);
            }
            else
            {
                RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(currentUrl, bundleType, (bool obj) =>
                {
                    LoadComicStrip();
                });
            }
        }
        else
        {
            int timeOutForLoad = 25;
            if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(currentUrl, timeOutForLoad))
            {
                RYAssetBundleManager.SharedInstance().downloadAssetBundles(bundleType, timeOutForLoad, currentUrl, null, (bool resp) =>
                {
                    if (resp)
                    {
                        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(currentUrl, bundleType, (bool obj) =>
                        {
                            LoadComicStrip();
                        });
                    }
                    else
                    {
                        LoadComicStrip();
                    }
                }, false);
            }
            else
            {
                RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(currentUrl, bundleType, (bool obj) =>
                {
                    LoadComicStrip();
                });
            }
        }

    }

	/// <summary>
	/// Looks up a strip asset named after the chef id (chef 7 looks for "7"). Without one it hides
	/// the strip and starts the reveal; with one it hides every holder, caches components, applies
	/// the asset's layout and starts the timed playback. Any exception in the block is caught and
	/// logged, and no further step is started from here.
	/// </summary>
	private void LoadComicStrip()
	{
        try
        {
            isComicStripLoad = true;
            m_continueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
            m_comicStripDisplayAnimationSkip = false;
            string stripName = string.Format("{0}", mChefId);
            object assetToLoad = null;
            assetToLoad = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(bundleType, stripName);

            if (assetToLoad == null)
            {
                m_comicStripParent.SetActive(false);
                StartFirstAnimation();
            }
            else
            {
                m_comicStripParent.SetActive(true);
                RYAnalyticsEventManager.SharedInstance().ComicStripEvents(string.Format("{0}_{1}", mChefId, "comic_started"));

                // Every holder starts hidden; only the ones the asset uses are shown again below.
                int i = m_comicStripImageHolder.Length;
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripImageHolder[inc].gameObject.SetActive(false);
                }
                i = m_comicStripCalloutHolder.Length;
                // The text holder is indexed with the callout count, which is why the two arrays
                // must be the same length or longer.
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripCalloutHolder[inc].gameObject.SetActive(false);
                    m_comicStripTextHolder[inc].gameObject.SetActive(false);
                }
                i = m_comicStripImageHolder.Length;
                m_comicStripImageHolderRectTrans = new RectTransform[i];
                m_comicStripImageHolderCanvasGroup = new CanvasGroup[i];
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripImageHolderRectTrans[inc] = m_comicStripImageHolder[inc].GetComponent<RectTransform>();
                    m_comicStripImageHolderCanvasGroup[inc] = m_comicStripImageHolder[inc].GetComponent<CanvasGroup>();
                    // Panels start transparent so StartComicStripAnimations can fade them in.
                    m_comicStripImageHolderCanvasGroup[inc].alpha = 0;
                }

                i = m_comicStripCalloutHolder.Length;
                m_comicStripCalloutHolderRectTrans = new RectTransform[i];
                m_comicStripTextRectTrans = new RectTransform[i];
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripCalloutHolderRectTrans[inc] = m_comicStripCalloutHolder[inc].GetComponent<RectTransform>();
                    m_comicStripTextRectTrans[inc] = m_comicStripTextHolder[inc].GetComponent<RectTransform>();
                }

                i = m_comicStripBannerTextHolder.Length;
                m_comicStripBanerRectRectTrans = new RectTransform[i];
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripBannerTextHolder[inc].gameObject.SetActive(false);
                    m_comicStripBanerRectRectTrans[inc] = m_comicStripBannerTextHolder[inc].GetComponent<RectTransform>();
                }

                // The asset must be an RYComicStripScriptableObject; any other type throws and
                // ends up in the catch.
                m_comicStripObj = (RYComicStripScriptableObject)(assetToLoad);

                // Only the first N image holders are used, N being the sprite count; the size and
                // position arrays must have at least N entries.
                i = m_comicStripObj.m_comicImagesSprites.Length;
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripImageHolder[inc].gameObject.SetActive(true);
                    m_comicStripImageHolder[inc].sprite = m_comicStripObj.m_comicImagesSprites[inc];
                    m_comicStripImageHolderRectTrans[inc].sizeDelta = m_comicStripObj.m_imageSizeDelta[inc];
                    m_comicStripImageHolderRectTrans[inc].localPosition = m_comicStripObj.m_imageLocalPositions[inc];
                }
                i = m_comicStripObj.m_callOutSprites.Length;
                for (int inc = 0; inc < i; inc++)
                {
                    m_comicStripCalloutHolderRectTrans[inc].localPosition = m_comicStripObj.m_callOutLocalPositions[inc];
                    m_comicStripCalloutHolderRectTrans[inc].sizeDelta = m_comicStripObj.m_callOutSizeDelta[inc];
                    // Callout rotation is given as Euler angles and applied as a world rotation.
                    m_comicStripCalloutHolderRectTrans[inc].rotation = Quaternion.Euler(m_comicStripObj.m_callOutRotaion[inc]);
                    m_comicStripCalloutHolder[inc].sprite = m_comicStripObj.m_callOutSprites[inc];
                    m_comicStripCalloutHolder[inc].gameObject.SetActive(true);
                    // Callouts start at zero scale and are popped in one at a time during
                    // playback.
                    m_comicStripCalloutHolder[inc].transform.localScale = Vector3.zero;
                    m_comicStripTextRectTrans[inc].localPosition = m_comicStripObj.m_callOutStringPositions[inc];
                    m_comicStripTextRectTrans[inc].sizeDelta = m_comicStripObj.m_callOutStringSizeDelta[inc];
                }

                // Banners are optional; without banner strings their layout is left unchanged.
                if (m_comicStripObj.m_bannerStrings != null)
                {
                    i = m_comicStripObj.m_bannerStrings.Length;
                    for (int inc = 0; inc < i; inc++)
                    {
                        m_comicStripBanerRectRectTrans[inc].localPosition = m_comicStripObj.m_bannerStringPositions[inc];
                        m_comicStripBanerRectRectTrans[inc].sizeDelta = m_comicStripObj.m_bannerStringSizeDelta[inc];
                        m_comicStripBanerRectRectTrans[inc].rotation = Quaternion.Euler(m_comicStripObj.m_bannerStringsRotaion[inc]);
                    }
                }
                m_comicStripCoroutine = StartCoroutine(StartComicStripAnimations());
            }
        }
        catch
        {
            RYUtilities.LogText("Remy : Unity Reporting : RYNewChefOpenScreenNew : LoadComicStrip : NullReferenceException");
        }
	}

	/// <summary>
	/// For each panel: wait one second, attach and color its banners, fade the panel in, then pop
	/// in its callouts one by one. For a panel with two callouts the waits are 0.5, 0.8, 0.2, then
	/// the between-callout time, 0.8 and finally 2 seconds. A panel without callouts waits
	/// m_timeBetweenEachTrip[inc], or 1 second if that entry is missing or zero. Once
	/// m_comicStripDisplayAnimationSkip is set, every wait is skipped.
	/// </summary>
	private IEnumerator StartComicStripAnimations()
	{
		float timeBetweenEachTrip = 0.5f;
		float timeBetweenEachCallout = 0;
		float waitTime = 0;
		int callOutIndex = 0;
		float waitTimeForAddingImage = 1;
		// Banner, color and callout indices run across all panels: with per-panel counts {2,1},
		// panel 0 takes entries 0 and 1 and panel 1 takes entry 2.
		int bannerIndex = 0;
		int bannerColorIndex = 0;
		int comicStripSpriteLength = m_comicStripObj.m_comicImagesSprites.Length;
		m_isComicBtnAnimating = true;
		if (comicStripSpriteLength > 0)
		{
			for (int inc = 0; inc < comicStripSpriteLength; inc++)
			{
				if (!m_comicStripDisplayAnimationSkip)
				{
					yield return new WaitForSeconds(waitTimeForAddingImage);
				}
                if (m_comicStripObj.m_banerstringCountInEachStrip != null && m_comicStripObj.m_bannerStrings != null && m_comicStripObj.m_banerstringCountInEachStrip.Length > 0 && m_comicStripObj.m_bannerStrings.Length > 0)
				{
					for (int inc1 = 0; inc1 < m_comicStripObj.m_banerstringCountInEachStrip[inc]; inc1++)
					{
						// Parenting the banner under its panel makes it fade with the panel's
						// CanvasGroup.
						m_comicStripBanerRectRectTrans[bannerIndex].SetParent(m_comicStripImageHolderRectTrans[inc]);
						m_comicStripBannerTextHolder[bannerIndex].gameObject.SetActive(true);
						m_comicStripBannerTextHolder[bannerIndex].text = RYLocalizationManager.SharedInstance().getLocalizedString(m_comicStripObj.m_bannerStrings[bannerIndex]);
						bannerIndex++;
					}
				}
                if (m_comicStripObj.m_banerstringCountInEachStrip != null && m_comicStripObj.m_bannerStringsColor != null && m_comicStripObj.m_banerstringCountInEachStrip.Length > 0 && m_comicStripObj.m_bannerStringsColor.Length > 0)
                {
                    for (int inc1 = 0; inc1 < m_comicStripObj.m_banerstringCountInEachStrip[inc]; inc1++)
					{
						m_comicStripBannerTextHolder[bannerColorIndex].color = m_comicStripObj.m_bannerStringsColor[bannerColorIndex];
						bannerColorIndex++;
					}
				}
				// The panel fades to full alpha over one second after a half-second delay.
				m_comicStripImageHolderCanvasGroup[inc].DOFade(1, 1).SetDelay(0.5f);
				timeBetweenEachTrip = 1.0f;
                // The length check makes sure an entry exists for this panel before it is read.
                if (m_comicStripObj.m_timeBetweenEachTrip != null && m_comicStripObj.m_timeBetweenEachTrip.Length >= inc+1)
                {
                    timeBetweenEachTrip = m_comicStripObj.m_timeBetweenEachTrip[inc];
                    if (timeBetweenEachTrip == 0)
                    {
                        timeBetweenEachTrip = 1.0f;
                    }
                }
                if (m_comicStripObj.m_callOutCountInEachStrip != null)
                {
                    for (int inc1 = 0; inc1 < m_comicStripObj.m_callOutCountInEachStrip[inc]; inc1++)
                    {
                        // A panel with callouts gets no extra wait at its end; the two-second
                        // pause after its last callout takes that role.
                        timeBetweenEachTrip = 0;
                        timeBetweenEachCallout = m_comicStripObj.mTimeBetweenEachCallout != 0 ? m_comicStripObj.mTimeBetweenEachCallout : 1.0f;
                        waitTime = 0.5f;
                        if (inc1 != 0)
                        {
                            if (!m_comicStripDisplayAnimationSkip)
                            {
                                yield return new WaitForSeconds(timeBetweenEachCallout);
                            }
                        }
                        else
                        {
                            if (!m_comicStripDisplayAnimationSkip)
                            {
                                yield return new WaitForSeconds(0.5f);
                            }
                        }
                        m_comicStripCalloutHolder[callOutIndex].transform.DOScale(Vector3.one, 0.5f).SetDelay(waitTime).SetEase(Ease.OutBack);
                        // Text stays empty until the bubble has had time to grow.
                        m_comicStripTextHolder[callOutIndex].text = string.Empty;
                        if (!m_comicStripDisplayAnimationSkip)
                        {
                            yield return new WaitForSeconds(0.8f);
                        }
                        m_comicStripTextHolder[callOutIndex].gameObject.SetActive(true);
                        m_comicStripTextHolder[callOutIndex].text = RYLocalizationManager.SharedInstance().getLocalizedString(m_comicStripObj.m_calloutStrings[callOutIndex]);
                        // The last callout of a panel is followed by 2 seconds, the others by 0.2
                        // seconds.
                        if (inc1 + 1 == m_comicStripObj.m_callOutCountInEachStrip[inc])
                        {
                            timeBetweenEachCallout = 2;
                        }
                        else
                        {
                            timeBetweenEachCallout = 0.2f;
                        }
                        if (!m_comicStripDisplayAnimationSkip)
                        {
                            yield return new WaitForSeconds(timeBetweenEachCallout);
                        }
                        callOutIndex++;
                    }
                }
                if (!m_comicStripDisplayAnimationSkip)
                {
                    yield return new WaitForSeconds(timeBetweenEachTrip);
                }
            }
			// A skip stops this coroutine and shows the final state through
			// StartComicStripAnimationsWithoutDelay, so this block runs only when playback reaches
			// its natural end.
			if (!m_comicStripDisplayAnimationSkip)
			{
				m_canClickComicStripContinue = true;
				m_comicStripDisplayAnimationSkip = true;
				StartCoroutine(EnableContinueOnScreenTap());
				m_comicStripContinueHolder.SetActive(true);
				// m_isComicBtnAnimating clears only when the pop-in completes, so taps during the
				// pop-in do not continue.
				m_comicStripContinueHolder.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
				{
					m_isComicBtnAnimating = false;
				});
			}
		}
	}

	/// <summary>
	/// Draws the final state of the strip at once, walking all panels from index 0 with the same
	/// running indices as the timed playback: panels fully opaque, callouts at full scale with
	/// their text. Panels already shown simply get the same values again. Then it enables continue,
	/// with the same two-second delay before a tap can continue.
	/// </summary>
	private void StartComicStripAnimationsWithoutDelay()
	{
        try
        {
            int callOutIndex = 0;
            int bannerIndex = 0;
            int bannerColorIndex = 0;
            int comicStripSpriteLength = m_comicStripObj.m_comicImagesSprites.Length;
            m_isComicBtnAnimating = true;
            for (int inc = 0; inc < comicStripSpriteLength; inc++)
            {
                if (m_comicStripObj.m_banerstringCountInEachStrip != null && m_comicStripObj.m_bannerStrings != null && m_comicStripObj.m_banerstringCountInEachStrip.Length > 0 && m_comicStripObj.m_bannerStrings.Length > 0)
                {
                    for (int inc1 = 0; inc1 < m_comicStripObj.m_banerstringCountInEachStrip[inc]; inc1++)
                    {
                        m_comicStripBanerRectRectTrans[bannerIndex].SetParent(m_comicStripImageHolderRectTrans[inc]);
                        m_comicStripBannerTextHolder[bannerIndex].gameObject.SetActive(true);
                        m_comicStripBannerTextHolder[bannerIndex].text = RYLocalizationManager.SharedInstance().getLocalizedString(m_comicStripObj.m_bannerStrings[bannerIndex]);
                        bannerIndex++;
                    }
                }
                if (m_comicStripObj.m_banerstringCountInEachStrip != null && m_comicStripObj.m_bannerStringsColor != null && m_comicStripObj.m_banerstringCountInEachStrip.Length > 0 && m_comicStripObj.m_bannerStringsColor.Length > 0)
                {
                    for (int inc1 = 0; inc1 < m_comicStripObj.m_banerstringCountInEachStrip[inc]; inc1++)
                    {
                        m_comicStripBannerTextHolder[bannerColorIndex].color = m_comicStripObj.m_bannerStringsColor[bannerColorIndex];
                        bannerColorIndex++;
                    }
                }
                m_comicStripImageHolderCanvasGroup[inc].alpha = 1;
                for (int inc1 = 0; inc1 < m_comicStripObj.m_callOutCountInEachStrip[inc]; inc1++)
                {
                    m_comicStripCalloutHolder[callOutIndex].transform.localScale = Vector3.one;
                    m_comicStripTextHolder[callOutIndex].text = string.Empty;
                    m_comicStripTextHolder[callOutIndex].gameObject.SetActive(true);
                    m_comicStripTextHolder[callOutIndex].text = RYLocalizationManager.SharedInstance().getLocalizedString(m_comicStripObj.m_calloutStrings[callOutIndex]);
                    callOutIndex++;
                }

            }
            m_comicStripContinueHolder.SetActive(true);
            m_canClickComicStripContinue = true;
            m_comicStripDisplayAnimationSkip = true;
            StartCoroutine(EnableContinueOnScreenTap());
            m_comicStripContinueHolder.transform.localScale = Vector3.one;

            m_isComicBtnAnimating = false;
        }
        catch (Exception e)
        {
            Debug.Log("sasa--RYNewChefOpenScreen异常：" + e.Message);
        }
	}
	/// <summary>
	/// Screen-tap handler. The first tap during playback skips to the final state; a later tap
	/// continues only when the strip is complete, the button is not animating and two seconds have
	/// passed. The skipping tap therefore cannot also continue, because
	/// mCanAllowContinueOnScreenTap is still false.
	/// </summary>
	public void OnClickComicStripBtnIndication()
	{
		if (!m_comicStripDisplayAnimationSkip)
		{
			if (m_comicStripCoroutine != null)
				StopCoroutine(m_comicStripCoroutine);
			m_comicStripDisplayAnimationSkip = true;
			StartComicStripAnimationsWithoutDelay();
		}
		if (m_canClickComicStripContinue && !(m_isComicBtnAnimating) && mCanAllowContinueOnScreenTap)
		{
			// Set before continuing so repeated taps do not trigger it again.
			m_isComicBtnAnimating = true;
			OnClickComicStripContinue();
		}
	}

	IEnumerator EnableContinueOnScreenTap()
	{
		yield return new WaitForSeconds(2);
		mCanAllowContinueOnScreenTap = true;
	}

	/// <summary>
	/// When CONTINUE_BUTTON_NOT_REQUIRED is set, the flag is cleared and the screen goes straight
	/// to the level map, skipping the chef reveal. Otherwise, once continue is allowed, it hides
	/// the strip, logs the end event and starts the reveal.
	/// </summary>
	public void OnClickComicStripContinue()
	{
        
        if (RYRemyExtraDataHolderManager.SharedInstance().CONTINUE_BUTTON_NOT_REQUIRED)
        {
            StartCoroutine(SwitchToLevelMap());
            RYRemyExtraDataHolderManager.SharedInstance().CONTINUE_BUTTON_NOT_REQUIRED = false;
            return;
        }
		if (m_canClickComicStripContinue)
		{
            isComicStripLoad = false;
            m_canClickComicStripContinue = false;
			m_comicStripParent.SetActive(false);
			m_comicStripContinueHolder.SetActive(false);
			RYRemyExtraDataHolderManager.SharedInstance().CONTINUE_BUTTON_NOT_REQUIRED = false;
			RYAnalyticsEventManager.SharedInstance().ComicStripEvents(string.Format("{0}_{1}", mChefId, "comic_ended"));
			StartFirstAnimation();
		}
	}


	#endregion

	#region Private_Methods
	/// <summary>
	/// Besides setting labels, this puts the unlock elements into their start states: the unlock
	/// panel is transparent at scale 30 so ChefOpenCompleate can shrink it to 1 while fading it in,
	/// the unlock text is at zero scale, and the chef name keeps its color at zero alpha so
	/// OpenBoxTrigger can fade it in.
	/// </summary>
	private void AssignLocalisationStrings()
	{
		if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
		{
			m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
		}
		else
		{
			m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
		}
		m_powerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
		m_cookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed_single");
		m_YouOpenNewChefText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_unlocked");
		m_chefNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eChefName).ToString());
		m_chefNameText.color = RYColorDataManager.SharedInstance().GetNewChefOpenChefNameAtUnlock(mIngredientType);
		m_YouOpenNewChefText.color = RYColorDataManager.SharedInstance().GetNewChefOpenUnlockTextColor(mIngredientType);
		m_chefUnlockPanel.alpha = 0;
		m_YouOpenNewChefText.transform.localScale = Vector3.zero;
		Color alpha = m_chefNameText.color;
		alpha.a = 0;
		m_chefNameText.color = alpha;

		float scale = 30;
		m_chefUnlockPanel.transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// Share and home buttons stay hidden until OnClickedInfo. The social gift spine shows only
	/// when a share reward is available, and the box is set to its closed idle state, ready for
	/// StartFirstAnimation.
	/// </summary>
	private void UpdateOtherItems()
	{
		EnableShareLoading(false);
		m_spineUIShare.gameObject.SetActive(false);
		if (RYUtilities.CanFBReward())
		{
			m_spineUIShare.gameObject.SetActive(true);
			m_spineUIShare.AssignSocialGiftUIProperties();
			m_spineUIShare.PlayJumpAnimation();

		}
		m_shareButton.SetActive(false);
		m_homeButton.SetActive(false);

		m_ChangeChefRYChefUi.AssignChefProperties(mChefId);
		m_ChangeChefRYChefUi.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);

		string chefNameKeyString = RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eChefName).ToString();
		m_ChefNameValue.text = RYLocalizationManager.SharedInstance().getLocalizedString(chefNameKeyString);

		m_BoxSpineUI.AssignBoxProperties(Almevia.ChefBoxes.eCommonChefBox);
		m_BoxSpineUI.PlayBoxAnimation(ChefBoxesAnimation.eBoxIdel, true);
	}

	/// <summary>
	/// Entry point of the reveal, reached from LoadComicStrip or OnClickComicStripContinue. The box
	/// glows fade in and the box grows from zero to 2.3 after 0.4 seconds; when the iTween ends,
	/// OpenBoxTrigger is called by name on this gameObject. On high-display Android devices the
	/// info screen's top offset is set to +20 here and to -20 in OnClickedInfo.
	/// </summary>
	private void StartFirstAnimation()
	{
		if(RYUtilities.IsHighDisplayAndroidDevice())
        {
			m_infoScreen.offsetMax = new Vector2(0,+20);
		}
		float delayTime = 0.4f;
		m_RedGlowBoxImg.DOFade(1, 0.4f).SetDelay(delayTime);
		m_YellowGlowBoxImg.DOFade(1, 0.4f).SetDelay(delayTime);

		iTween.ScaleTo(m_BoxSpineUI.gameObject, iTween.Hash(
					 "scale", new Vector3(2.3f, 2.3f, 2.3f),
					"delay", delayTime,
					"time", 0.4f,
					"easetype", iTween.EaseType.easeInOutElastic,
					"oncomplete", "OpenBoxTrigger",
					"oncompletetarget", gameObject
					));
	}

	/// <summary>
	/// Times are measured from this call: the box punch starts at 0.8 seconds, and at 0.9 seconds
	/// the chef moves from the box position set in ResetScreenElements to m_chefInitialPos while
	/// scaling from zero to one over one second. The name fades in at 1.4 seconds, and
	/// ChefOpenCompleate runs when the scale tween ends.
	/// </summary>
	private void OpenBoxTrigger()
	{
		m_BoxSpineUI.PlayBoxAnimation(Almevia.ChefBoxesAnimation.eBoxOpen, false);
		float timeDelay = 0.8f;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_animation, false, 0, 1, 1);

		iTween.PunchScale(m_BoxSpineUI.gameObject, iTween.Hash(
					"amount", new Vector3(3f, 3f, 3f),
					"delay", timeDelay,
					"time", 1f
					));

		timeDelay += 0.1f;

		iTween.MoveTo(m_ChangeChefRYChefUi.gameObject, iTween.Hash(
					"position", m_chefInitialPos.localPosition,
					"delay", timeDelay,
					"time", 1f,
					"easetype", iTween.EaseType.easeOutExpo,
					"islocal", true

					));

		iTween.ScaleTo(m_ChangeChefRYChefUi.gameObject, iTween.Hash(
					"scale", new Vector3(1.0f, 1.0f, 1.0f),
					"delay", timeDelay,
					"time", 1f,
					"easetype", iTween.EaseType.easeInOutElastic,
					"oncomplete", "ChefOpenCompleate",
					"oncompletetarget", gameObject
					));
		m_chefNameText.DOFade(1f, 0.5f).SetDelay(timeDelay + 0.5f);
		m_RedGlowChefImg.DOFade(1, 1f).SetDelay(timeDelay);
		m_YellowGlowChefImg.DOFade(1, 1f).SetDelay(timeDelay);
	}
	/// <summary>
	/// Shows the unlock: particles and dance start, the box and its glows disappear, and the unlock
	/// panel shrinks from 30 to 1 in 0.3 seconds while fading in over 0.5 seconds, then confetti
	/// fires and the unlock text pops in.
	/// </summary>
	private void ChefOpenCompleate()
	{
		m_particleRay.Play();
		m_particleStars.Play();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing, false, 0, 1, 1);

		float timeDelay = 0;
		m_ChangeChefRYChefUi.PlayChefAnimation(ChefAnimationStatus.eDanceAnim);

		m_RedGlowBoxImg.DOFade(0, 0.4f).SetDelay(timeDelay);
		m_YellowGlowBoxImg.DOFade(0, 0.4f).SetDelay(timeDelay);
		m_BoxSpineUI.transform.DOScale(Vector3.zero, 0.4f);

		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_text, false, 0, 1, 1);

		m_chefUnlockPanel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo);

		m_chefUnlockPanel.DOFade(1, 0.5f).OnComplete(() =>
		{

			m_particleConfettiLeft.Play();
			m_particleConfettiRight.Play(true);
			m_YouOpenNewChefText.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic);
		});

		// The background scale tween acts as a timer: it starts after 2 seconds, lasts 1 second,
		// and its completion hands over to FinishFirstAnim.
		timeDelay += 2;
		mMiddleBg.transform.DOScale(Vector3.one, 1f).SetDelay(timeDelay).OnComplete(FinishFirstAnim);
	}

	private void FinishFirstAnim()
	{
		OnClickedInfo();
	}

	/// <summary>
	/// The chef starts at the box's position with zero scale under the animation screen, so
	/// OpenBoxTrigger can grow it out of the box. The home and share buttons have their tweens
	/// killed before scale is reset, or the home button's endless pulse would keep overriding it.
	/// </summary>
	private void ResetScreenElements()
	{
		m_ChangeChefRYChefUi.gameObject.SetActive(true);
		m_particleRay.gameObject.SetActive(true);
		m_ChangeChefRYChefUi.transform.position = m_BoxSpineUI.transform.position;
		m_ChangeChefRYChefUi.transform.localScale = Vector3.zero;
		m_ChangeChefRYChefUi.transform.SetParent(m_ChefAnimScreen.transform);
        m_BoxSpineUI.transform.localScale = Vector3.zero;

        m_ChefAnimScreen.SetActive(true);

		m_shareButton.transform.DOKill();
		m_shareButton.transform.localScale = Vector3.zero;
		m_shareButton.SetActive(false);

		m_homeButton.transform.DOKill();
		m_homeButton.transform.localScale = Vector3.zero;
		m_homeButton.SetActive(false);

		// Panels, platform and glow start invisible; AnimateRestUI brings them back through
		// UpdateAlpha.
		mPanelHolder.mPowerPanel.alpha = 0;
		mPanelHolder.mCardBasePanel.alpha = 0;
		mPanelHolder.mUpgradeMeterPanel.alpha = 0;
		mPlatform.color = new Color(1, 1, 1, 0);
		mGlowImage.transform.localScale = Vector3.zero;

		m_AlphaImg.gameObject.SetActive(false);

		// Zero offsets make the alpha layer fill its parent; updateLayerMove later pulls its top
		// edge down.
		rectTransAlphaLayer = m_AlphaImg.rectTransform;
		rectTransAlphaLayer.offsetMin = new Vector2(0, 0);
		rectTransAlphaLayer.offsetMax = new Vector2(0, 0);
	}

	private void UpdateChefBaseImg()
	{
		mPlatform.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(mIngredientType);
	}

	/// <summary>
	/// Fades the info panels in over half a second, then schedules the idle chef loop in 2 seconds
	/// and starts the alpha-layer sweep.
	/// </summary>
	private void AnimateRestUI()
	{
		DOTween.To(UpdateAlpha, 0, 1, 0.5f).OnComplete(() =>
		{
			CheckForLoopAnimation(2);
			startTextAlphaLayerMove();
		});
	}

	private void startTextAlphaLayerMove()
	{
		m_AlphaImg.gameObject.SetActive(true);
		mBoosterObjects.mChefDesc.gameObject.SetActive(true);
		// The layer's top edge moves from 0 to 680 units down over layerMoveTime, after which
		// FinishLayerMove enables scrolling.
		DOTween.To(updateLayerMove, 0, 680, layerMoveTime).OnComplete(FinishLayerMove);
	}

	void updateLayerMove(float value)
	{
		rectTransAlphaLayer.offsetMax = new Vector2(0, -value);
	}
	void FinishLayerMove()
	{
		m_ScrollRectScript.enabled = true;
	}

	/// <summary>
	/// One tween value drives all of these: at 0.5 the panels and platform are half transparent and
	/// the glow is at half scale.
	/// </summary>
	private void UpdateAlpha(float val)
	{
		mPanelHolder.mPowerPanel.alpha = val;
		mPanelHolder.mCardBasePanel.alpha = val;
		mPanelHolder.mUpgradeMeterPanel.alpha = val;
		mPlatform.color = new Color(1, 1, 1, val);
		mGlowImage.transform.localScale = new Vector3(val, val, val);
	}

	/// <summary>
	/// Power comes from the chef's upgrade data at its stored upgrade and evolve levels and is
	/// written into mCookingSpeedText. The booster spine, texts and grid animation are all chosen
	/// from the chef's booster and ingredient type.
	/// </summary>
	private void UpdatePowerValues()
	{
		int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
		int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
		int chefPower = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, upgradeLevel, evolveLevel));

		mBoosterObjects.mCookingSpeedText.text = chefPower.ToString();

		mBoosterObjects.mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
		string animationName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mIngredientType, m_ChangeChefRYChefUi.CHEF_BOOSTER);
		mBoosterObjects.mBoosterSpine.PlayIngredientAnimation(animationName, true,1,null, true );
		mBoosterObjects.mBoosterSpine.gameObject.SetActive(false);
		mBoosterObjects.mBoosterSpine.gameObject.SetActive(true);
		// BOOSTER_RANGE becomes a zero-based level clamped at 0: a range of 3 gives level 2, and a
		// range of 0 gives -1 and then 0.
		int boosterLevel = m_ChangeChefRYChefUi.BOOSTER_RANGE;
		boosterLevel--;
		boosterLevel = (boosterLevel <= -1) ? 0 : boosterLevel;
		mBoosterObjects.mBoosterRange.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_ChangeChefRYChefUi.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, boosterLevel);

		mBoosterObjects.mBoosterNameText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_ChangeChefRYChefUi.CHEF_BOOSTER, BoosterParam.eName, boosterLevel);
		mBoosterObjects.mBoosterDesc.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_ChangeChefRYChefUi.CHEF_BOOSTER, BoosterParam.eDescription, boosterLevel);
		var chefNameKeyString = RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)(ChefType)mChefId, ChefParam.eChefDesc).ToString();
		mBoosterObjects.mChefDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString(chefNameKeyString);

		// The description stays hidden and scrolling off until the alpha-layer sweep starts and
		// finishes.
		mBoosterObjects.mChefDesc.gameObject.SetActive(false);
		m_ScrollRectScript.enabled = false;
		mBoosterObjects.mBoosterSpine.gameObject.SetActive(true);
		mBoosterObjects.mGridAnim.PlayBoosterAnimation(m_ChangeChefRYChefUi.CHEF_BOOSTER, mIngredientType);
	}
	/// <summary>
	/// A returning login popup reports "fbLoginClose"; status 1 switches the share button label
	/// from connect to share.
	/// </summary>
	public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
	{
		base.OnPopUpClosed(inData);
		if (inData != null && inData.mOtherData != null)
		{
			Dictionary<string, object> receivedData = inData.mOtherData as Dictionary<string, object>;
			if (receivedData.ContainsKey("fbLoginClose"))
			{
				int status = Convert.ToInt32(receivedData["fbLoginClose"]);
				if (status == 1)
				{
					m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
				}
			}
		}
	}

	private void HideAllExceptCenterChef()
	{
		mBoosterObjects.mBoosterSpine.gameObject.SetActive(false);
	}
	/// <summary>
	/// Setting both offsets to the same value moves the panel vertically without resizing it;
	/// OnClickedInfo tweens it from 200 to -20.
	/// </summary>
	private void SetTopPanelPos(float value)
	{
		RectTransform rect = m_TopPanel.GetComponent<RectTransform>();
		rect.offsetMin = new Vector2(0, value);
		rect.offsetMax = new Vector2(0, value);
	}

	/// <summary>
	/// Tweening from -188 to 0 moves the gradient's top edge from 188 units below its anchor back
	/// to it.
	/// </summary>
	private void SetmUpgradeUIGradientBgPanelPos(float value)
	{
		RectTransform rect = mPanelBgs.mUpgradeUIGradientBg.GetComponent<RectTransform>();
		rect.offsetMax = new Vector2(0, -value);
	}

	/// <summary>
	/// Reached from FinishFirstAnim. Moves the chef under the info object, fades out the unlock
	/// elements and particles, and over 1.5 seconds slides the panels in while the chef shrinks to
	/// 0.8 and moves to m_chefTargetPosition. On arrival, the share button appears only if the
	/// share start level is below the number of progressed levels and sharing is enabled, then the
	/// home button appears, the rest of the UI fades in and the particles are moved.
	/// </summary>
	public void OnClickedInfo()
	{
		
		HideAllExceptCenterChef();
		m_ChangeChefRYChefUi.transform.SetParent(m_infoMainObj);


		m_YouOpenNewChefText.DOFade(0, 1.5f);
		m_chefNameText.DOFade(0, 1.5f);
		m_chefUnlockPanel.DOFade(0, 1.5f);
		DOTween.To(SetTopPanelPos, 200, -20, 1.5f).SetEase(Ease.InExpo);
		DOTween.To(SetmUpgradeUIGradientBgPanelPos, -188, 0, 1.5f).SetEase(Ease.InExpo);
		m_RedGlowChefImg.DOFade(0, 1.5f).SetEase(Ease.InExpo);
		m_YellowGlowChefImg.DOFade(0, 1.5f).SetEase(Ease.InExpo);
		m_particleRay.Stop();
		m_particleStars.Stop();
		m_ChangeChefRYChefUi.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetEase(Ease.InExpo);
		m_ChangeChefRYChefUi.transform.DOMove(m_chefTargetPosition.position, 1.5f).SetEase(Ease.InExpo).OnComplete(() =>
		{
			if (RYConfigManager.SharedInstance().GetFbShareStartLevel() < RYUserConfigManager.SharedInstance().LevelProgress.Count && RYConfigManager.SharedInstance().IsSharingEnabled())
			{
				m_shareButton.SetActive(true);
				m_shareButton.transform.DOScale(Vector3.one, 0.3f);

			}
			else
			{

				m_shareButton.SetActive(false);
			}

			m_homeButton.SetActive(true);
			m_homeButton.transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
			{
				// The home button then pulses 0.2 larger and back forever; ResetScreenElements and
				// nothing else here kills this loop.
				m_homeButton.transform.DOScale(new Vector3(m_homeButton.transform.localScale.x + 0.2f, m_homeButton.transform.localScale.y + 0.2f, m_homeButton.transform.localScale.z), 0.5f).SetLoops(-1, LoopType.Yoyo);
			});
			AnimateRestUI();
			ResetParticalToChefPos();
		});

		// The chef cooks once during the move, then returns to idle.
		m_ChangeChefRYChefUi.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim, false, 1, (resp) =>
		{
			m_ChangeChefRYChefUi.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim);
		});

		mBoosterObjects.mBoosterSpine.gameObject.SetActive(true);
		if (RYUtilities.IsHighDisplayAndroidDevice())
		{
            m_infoScreen.offsetMax = new Vector2(0, -20);
        }
    }

	private void PlayConfettiSpine()
	{
		m_ConfettiSpineLeft.PlayConfettiAnimation();
		m_ConfettiSpineRight.PlayConfettiAnimation();
	}

	/// <summary>
	/// The ray is placed 0.1 units right of and 1.8 units above the chef's target world position
	/// and narrowed to 0.6 width; particle sizes are reduced to match the smaller chef in the info
	/// layout.
	/// </summary>
	private void ResetParticalToChefPos()
	{
		m_particleRay.transform.position = new Vector3(m_chefTargetPosition.position.x + 0.1f, m_chefTargetPosition.position.y + 1.8f, m_chefTargetPosition.position.z);
		m_particleRay.transform.localScale = new Vector3(0.6f, 1f, 1f);

		m_RedGlowChefImg.DOFade(1, 1.5f).SetEase(Ease.InExpo);
		m_YellowGlowChefImg.DOFade(1, 1.5f).SetEase(Ease.InExpo);
		m_particleRay.Play();
		m_particleStars.Play();
		ParticleSystem.MainModule modRay = m_particleRay.main;
		modRay.startSize = 0.7f;
		ParticleSystem.MainModule modstars = m_particleStars.main;
		modstars.startSize = 0.1f;
		modstars.startLifetime = 2.5f;
		m_particleStars.GetComponent<ParticleSystemRenderer>().maxParticleSize = 0.02f; 
		mBoosterObjects.mGridAnim.PlayBoosterAnimation(m_ChangeChefRYChefUi.CHEF_BOOSTER, mIngredientType);

	}

	/// <summary>
	/// Every color comes from the ingredient type; the card panel color is reused for the upper and
	/// separator bars, and the outer and inner glow colors are shared by the box and chef glows.
	/// </summary>
	private void UpdateColorS()
	{
		mPanelBgs.mCardBasePanel.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
		mPanelBgs.mUpgradeUIGradientBg.color = RYColorDataManager.SharedInstance().GetChefScreenGradientColor(mIngredientType);
		mBoosterObjects.mBoosterNameText.color = RYColorDataManager.SharedInstance().GetChefBoosterNameColor(mIngredientType);
		mBoosterObjects.mBoosterDesc.color = RYColorDataManager.SharedInstance().GetChefBoosterDescriptionColor(mIngredientType);
		mBoosterObjects.mChefDesc.color = RYColorDataManager.SharedInstance().GetChefDescriptionColor(mIngredientType);
		mGlowImage.color = RYColorDataManager.SharedInstance().GetChefBgInfoGradient(mIngredientType);
		mMiddleBg.color = RYColorDataManager.SharedInstance().GetChefScreenDotPatternColor(mIngredientType);

		m_upperBar.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
		m_seperatorBar.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
		m_ChefNameValue.color = RYColorDataManager.SharedInstance().GetChefScreenTextColor(mIngredientType);

		m_RedGlowBoxImg.color = RYColorDataManager.SharedInstance().GetNewChefOpenGlowOuter(mIngredientType);
		m_RedGlowChefImg.color = RYColorDataManager.SharedInstance().GetNewChefOpenGlowOuter(mIngredientType);
		m_YellowGlowBoxImg.color = RYColorDataManager.SharedInstance().GetNewChefOpenGlowInner(mIngredientType);
		m_YellowGlowChefImg.color = RYColorDataManager.SharedInstance().GetNewChefOpenGlowInner(mIngredientType);
		m_AlphaImg.color = RYColorDataManager.SharedInstance().GetChefInfoAlphaLayerColor(mIngredientType);
	}

	/// <summary>
	/// Swaps the share button contents with the spinner. DOKill stops any earlier spin so loops do
	/// not stack; when enabled, the spinner turns a relative -360 degrees every second without end.
	/// m_isLoadingEnabled is what OnClickShare checks to ignore repeated taps.
	/// </summary>
	private void EnableShareLoading(bool enable)
	{
        try
        {
            if (m_shareButtonContents != null && m_shareButtonLoading != null)
            {

                m_isLoadingEnabled = enable;
                m_shareButtonLoading.SetActive(enable);
                m_shareButtonContents.SetActive(!enable);
                m_shareButtonLoading.transform.DOKill();
                if (enable)
                {
                    m_shareButtonLoading.transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.Fast).SetRelative().SetLoops(-1);
                }
            }

        }
        catch
        {
            RYUtilities.LogText("Remy : Unity Reporting : RYNEWChefOpenScreenNew : EnableShareLoading : NullReferenceException");
        }
	}


	/// <summary>
	/// A visible home button means the info stage has been reached: handlers are removed, the
	/// environment camera and common splash are turned back on, the chef is hidden and the level
	/// map is shown a frame later. Before that, once the strip can be continued, the back button
	/// acts like a screen tap.
	/// </summary>
	public override void OnBackButtonClick()
	{
		if (m_homeButton.activeSelf)
		{
			GameEventManager.Instance.EventOnSimpleDialogueShow -= new GameEventManager.GameEventInt(EventOnSimpleDialogueShow);
			GameEventManager.Instance.EventOnSimpleDialogueClose -= new GameEventManager.GameEventInt(EventOnSimpleDialogueClose);
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0, 1, 1);
			RYEnvtCamController.SharedInstance().setCameraActiveState(true);
			m_ChangeChefRYChefUi.gameObject.SetActive(false);
			m_particleRay.gameObject.SetActive(false);
			RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
			StartCoroutine(SwitchToLevelMap());
		}
		else if (m_canClickComicStripContinue)
		{
			OnClickComicStripBtnIndication();
		}
	}

    /// <summary>
    /// Unsubscribes so a disabled screen no longer reacts to dialogue events.
    /// </summary>
    private void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueShow -= new GameEventManager.GameEventInt(EventOnSimpleDialogueShow);
        GameEventManager.Instance.EventOnSimpleDialogueClose -= new GameEventManager.GameEventInt(EventOnSimpleDialogueClose);
	}
    /// <summary>
    /// Waits one frame before switching to the level map and running the base back handling.
    /// </summary>
    IEnumerator SwitchToLevelMap()
	{
		yield return null;
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
        base.OnBackButtonClick();
		yield return null;
	}

	#endregion

	#region IosReview
	/// <summary>
	/// Ignored while a share is pending. When logged in, the first available share method is used,
	/// in order: feed share, open graph story, then link with image. Every callback clears the
	/// spinner; on success it hides the share button, shows the success dialogue and logs
	/// analytics, and on failure it shows the failure dialogue. When not logged in, the login
	/// screen opens, and OnPopUpClosed updates the label afterwards.
	/// </summary>
	public void OnClickShare()
	{
		if (!m_isLoadingEnabled)
		{
			
			EnableShareLoading(true);
			string chefUrl = string.Format("https://cdn.chefstudio.example/rustleup/images/fbimages/chefs/{0}.png", mChefId);
			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{
				m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
				string title = RYLocalizationManager.SharedInstance().getLocalizedString("fb_image_share_title");
				string desc = RYLocalizationManager.SharedInstance().getLocalizedString("fb_image_share_desc");

				if (RYUtilities.CanUseFBFeedShare())
				{
					RYFacebookManager.SharedInstance().FeedShare("https://play.google.com/store/apps/details?id=com.examplestudio.fantasticchefs", title, string.Empty, desc, chefUrl, (responce) =>
					{
						EnableShareLoading(false);
						if (responce)
						{
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
						else
						{
							displayShareFailureDialogue();
						}
					});
				}
				else if (RYUtilities.CanUseFBOpenGraphStory())
				{
					RYFacebookManager.SharedInstance().FacebookShareOpenGraphStory(chefUrl, (responce) =>
					{
						EnableShareLoading(false);
						if (responce)
						{
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
						else
						{
							displayShareFailureDialogue();
						}
					}, title, desc, FbShareOpenGraphType.eAchievement);
				}
				else
				{


					RYFacebookManager.SharedInstance().ShareLinkWithImage(chefUrl, (responce) =>
					{
						EnableShareLoading(false);
						if (responce)
						{
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
						else
						{
							displayShareFailureDialogue();
						}
					}, title, desc);
				}
			}
			else
			{
				EnableShareLoading(false);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
			}
		}
	}

	void displayShareFailureDialogue()
	{
		Dictionary<string, object> displayData = new Dictionary<string, object>();
		displayData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		displayData["title"] = "failed";
		displayData["desc"] = "share_failed_desc";
		displayData["bob_animation_name"] = "sad";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(displayData);
	}

	/// <summary>
	/// The reward fields are added only when the configured gold bar reward is above zero and a
	/// share reward is currently allowed; reward_reason is always set.
	/// </summary>
	private void displayShareSucessDialogue()
	{
		Dictionary<string, object> displayData = new Dictionary<string, object>();
		int goldBars = RYConfigManager.SharedInstance().GetFbShareReward();
		displayData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		displayData["title"] = "success";
		displayData["desc"] = "chef_share_success_desc";
		displayData["bob_animation_name"] = "encouraging";
		if (goldBars > 0 && RYUtilities.CanFBReward())
		{
			displayData["should_reward"] = 1;
			displayData["reward_type"] = RewardTypes.eGoldBars;
			displayData["reward_count"] = goldBars;
		}
		displayData["reward_reason"] = "Chef Share";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(displayData);


	}



	/// <summary>
	/// Shared by tap animations and the idle loop, so only one chef animation runs at a time.
	/// </summary>
	bool isChefAnimating;
	/// <summary>
	/// Random.Range with integers excludes the upper bound, so the index is 0, 1 or 2: 0 keeps
	/// cooking, 1 plays the booster animation and 2 loops the dance. The dance is ended by an empty
	/// 3.5-second tween used as a timer; the other two return to idle when they end, and the idle
	/// loop is scheduled again 5 seconds later.
	/// </summary>
	public void OnPressedChef()
	{
		if (!isChefAnimating)
		{
			isChefAnimating = true;
			ChefAnimationStatus animationState = ChefAnimationStatus.eCookingAnim;
			int randomIndex = UnityEngine.Random.Range(0, 3);
			bool isLoopRequired = false;

			switch(randomIndex)
			{
				case 1:
					animationState = ChefAnimationStatus.eBoosterAnim;
					break;
				case 2:
					animationState = ChefAnimationStatus.eDanceAnim;
					isLoopRequired = true;
					break;
			}

			if (isLoopRequired)
			{
				m_ChangeChefRYChefUi.PlayChefAnimation(animationState, true, 1, null, true);
				DOTween.To(res =>
				{
					
				}, 0, 1, 3.5f).OnComplete(FinishDanceAnim);
			}
			else
			{
				m_ChangeChefRYChefUi.PlayChefAnimation(animationState, isLoopRequired, 1, (resp) =>
				{
					m_ChangeChefRYChefUi.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
					isChefAnimating = false;
					CheckForLoopAnimation(5);
				}, true);
			}
		}
	}
	void FinishDanceAnim()
	{
		m_ChangeChefRYChefUi.PlayChefAnimation(ChefAnimationStatus.eIdleAnim);
		isChefAnimating = false;
		CheckForLoopAnimation(5);
	}

	/// <summary>
	/// The button scale tween to one acts as a timer: startLoopAnimation runs after waitTime
	/// seconds, for example 5. DOKill first keeps only one timer pending.
	/// </summary>
	void CheckForLoopAnimation(float waitTime)
	{
		m_ChefButton.transform.DOKill();
		m_ChefButton.transform.DOScale(Vector3.one, waitTime).OnComplete(startLoopAnimation);
	}
	/// <summary>
	/// Runs only when no chef animation is playing and the chef button is active. Cooking plays
	/// once, then FinishDanceAnim returns to idle and schedules the next run 5 seconds later, so
	/// the idle loop repeats on its own.
	/// </summary>
	void startLoopAnimation()
	{
		if (!isChefAnimating && m_ChefButton.gameObject.activeSelf)
		{
			isChefAnimating = true;
			ChefAnimationStatus animationState = ChefAnimationStatus.eCookingAnim;
			m_ChangeChefRYChefUi.PlayChefAnimation(animationState, false, 1, (res) =>
			 {
				 FinishDanceAnim();
			 }, true);
		}
	}

	#endregion
}
