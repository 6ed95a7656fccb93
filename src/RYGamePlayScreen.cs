/*
 * Holds the in-game HUD for the match screen: move counter, goal icons, pause menu, TV frame,
 * cutscene text and the scrolling booster tray. InitializeBoosters filters the fixed four-booster
 * list by unlock state, turns the result into FancyScrollView cell data, then labels the pooled
 * tray cells round-robin with a display type. The lookup, dimming and glow helpers all walk
 * currentInGameBoosterUI, which is null until InitializeBoosters has run, normally through
 * InitialiseBoosterSetUp. OnEnable resets pause and hint state and subscribes the HUD handlers to
 * GameEventManager. The pause menu opens and closes with DOTween scale tweens, and m_isPaused and
 * m_isPauseBtnAnimating record where those tweens are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using FancyScrollView;
using TextFx;
using TMPro;

public partial class RYGamePlayScreen : RYUserInterface
{
    public RYBoosterMeter mProgressBarCollections;
    public Image[] CompleateImg;

	public TMPro.TextMeshProUGUI textMoveCount;

    public Image[] objGoals;
    public Image[] objGoalsBorder;

	public Image[] objGoalsBase;

    public GameObject[] BaseGoals;
    /// <summary>
    /// Sized for three objectives, the same length as prevCountValue, so the two arrays can be
    /// indexed in parallel by goal slot.
    /// </summary>
    public TMPro.TextMeshProUGUI[] textObjective_Count = new TMPro.TextMeshProUGUI[3];

    //Material settings
    public GameObject myPanel;
    [SerializeField]
    Material m_grayScaleMat;

    //Buttons and Texts
    [SerializeField]
TMPro.TextMeshProUGUI m_movesText;

    [SerializeField]
RectTransform m_pauseBg;

    [SerializeField]
Button m_pauseBtnMusic;

    [SerializeField]
Button m_pauseBtnSound;

    [SerializeField]
    RectTransform m_pauseBtnEndGame;

    [SerializeField]
RectTransform m_pauseBtnImage;

    [SerializeField]
Animator m_movePanelAnimator;

    [SerializeField]
Image m_moveCountBG;

    [SerializeField]
    GameObject m_moveTextObj;

    [SerializeField]
    Image m_parentPanelImage;
    [SerializeField]
    TextMeshProUGUI m_CutSceneTextFx;
    [SerializeField]
    TextMeshProUGUI m_SkipText;
    
    //Panel 
    [SerializeField]
CanvasGroup mHintPanel;

    [SerializeField]
CanvasGroup mLeftPanel;

    [SerializeField]
CanvasGroup mCenterPanel;

    [SerializeField]
CanvasGroup mRightPanel;

    [SerializeField]
Transform[] m_inGameBoostersPositions;

    [SerializeField]
    GameObject mMovesPanel;

    [SerializeField]
    GameObject m_leftPanel;

    [SerializeField]
    GameObject mBoosterTrayImage;

    [SerializeField]
    Sprite iPhoneXtraySprite;

    [SerializeField]
    private GameObject mSplashScreen;
    [SerializeField]
    RYBoosterRadialEffect m_boosterGlowParticle;
    private List<RYInGameUI> currentInGameBoosterUI;

    [SerializeField]
RYHintUITemplate mHintTemplate;


    [SerializeField]
RYLoadingDotAnimation[] mLoadindTextAnimation;

    [SerializeField]
GameObject m_centeredPanel;

    [SerializeField]
RYGoalsPanelScreen m_goalScreen;

    [SerializeField]
    RYLevelCompleteAlertScreen m_lvlCmpltAlertScreen;

    [SerializeField]
    GameObject m_wrapZone;

    [SerializeField]
    GameObject m_chefUpgradeButton;

    [SerializeField]
    TextMeshProUGUI m_chefUpgradeButtonText;

    [SerializeField]
    Sprite[] m_TvOnOffSprites;
    [SerializeField]
    Image m_TvOnOffImage;

    [SerializeField]
    TVBorderData[] m_TvBorders;
    [SerializeField]
    Image[] m_MaskGridImg;

    [SerializeField]
    GameObject m_TvImage;
    [SerializeField]
    Image m_TvImageLeft;
    [SerializeField]
    Image m_TvImageRight;
    [SerializeField]
    Image m_TVImageShine;
    [SerializeField]
    Image m_TvBorderGradient;
    [SerializeField]
    GameObject m_TvMaskParent;
    [SerializeField]
    Image m_TvBorderExtraLeft;
    [SerializeField]
    Image m_TvBorderExtraRight;
    [SerializeField]
    Image m_scrollPanelImage;
    [SerializeField]
    private RectTransform m_gamePlayPanel;
    [SerializeField]
    Image m_topOverlayPanel;
    [SerializeField]
    GameObject m_topOverlayPanelObject;
    [SerializeField]
    GameObject m_FullSkipButtonObj;
    [SerializeField]
    TextMeshProUGUI m_TapToSkipText;
    [SerializeField]
    GameObject m_TapToSkipTextParent;
    [SerializeField]
    TextFxTextMeshProUGUI m_NewDishCookedText;
    [SerializeField]
    TextFxTextMeshProUGUI m_ShuffleTextEffect;
    #region FancyScroll
    [SerializeField] public ScrollView m_scrollView = default;
    [SerializeField] public ScrollPositionController m_scrollController = default;

    /// <summary>
    /// One cell per unlocked booster, whose cellID is the booster's VirtualPurchaseItems value cast
    /// to int, not its position in any list.
    /// </summary>
    private List<CellData> m_boosterCellData;
    private ScrollViewContext context;
    private List<VirtualPurchaseItems> m_unlockedInGameBoosters;
    /// <summary>
    /// Same order as m_unlockedInGameBoosters. A booster's index here is also its selection index
    /// in the scroll view, so the two must stay in step.
    /// </summary>
    private List<int> m_unlockedInGameBoosterIds;
    [SerializeField]
    private RectTransform m_boosterPanelHighlight;

    // Panel 
    List<VirtualPurchaseItems> m_totalInGameBoosters = new List<VirtualPurchaseItems>() { VirtualPurchaseItems.eSmasher, VirtualPurchaseItems.eColorBomb, VirtualPurchaseItems.eSwapper, VirtualPurchaseItems.eMagicWand };

    #endregion
    /// <summary>
    /// True while the tray sits at its raised position. MoveBoostersPanelDown animates only when
    /// this is true and clears it first, so a second call during the tween does nothing.
    /// </summary>
    public bool boosterTrayMovedUp = false;

    #region GETTER_SETTER
    [SerializeField]
    public RectTransform mBoosterTray;

    /// <summary>
    /// Returns the live list, not a copy, and it is null until InitializeBoosters has run.
    /// </summary>
    public List<int> UnlockedBoosters
    {
        get
        {
            return m_unlockedInGameBoosterIds;
        }
    }

    #endregion

    int m_animateFromMoveCount = 5;
    /// <summary>
    /// Default moves-panel tint only; InitializePauseElements replaces it with the colour chosen
    /// for the current level's grid before applying it to m_moveCountBG.
    /// </summary>
    Color m_startColor = new Color(87f / 255f, 90f / 255f, 141f / 255f, 1); 
    Color m_transitionColor = new Color(0.084f, 0.066f, 0.309f, 1);  
    Color m_endColor = new Color(255f / 255f, 0f / 255f, 110f / 255f, 1);

    int[] prevCountValue = new int[3];
    int mHintSelectedForDisplay = -1;

    [SerializeField]
RectTransform mHintLoadingTextObject;

    [SerializeField]
RectTransform mNewSplashHintTextObject;

    /// <summary>
    /// Set through OutOfMovesShown. While true, animateBoosterUsagePrompt still resets cell scales
    /// but starts no glow or hint animation.
    /// </summary>
    bool m_outOfMovesShown = false;

    /// <summary>
    /// Becomes true as soon as ShowPauseMenu starts. It turns false only when HidePauseMenu's last
    /// tween completes, so it stays true during the whole close animation.
    /// </summary>
    bool m_isPaused = false;
    /// <summary>
    /// True from the start of either pause tween until its final button tween completes.
    /// </summary>
    bool m_isPauseBtnAnimating = false;
    /// <summary>
    /// Loaded from PlayerPrefs in InitializePauseElements; a missing key counts as on.
    /// </summary>
    bool m_isSoundOn;
    bool m_isMusicOn;
    bool m_isAnimatingMovePanel = false;
    bool isInitialWaiting = false;
    bool m_chefEvlBtnFromPauseToResume = true;
    bool m_shouldShowTV = false;
    int lastMoveCount = 0;
    bool isCutSceneBeforePlay;
    string[] totalCutsceneLines;
    CutSceneType cutSceneType;
    bool isFromTryAgain;
    Vector3 cutSceneTextPrevPos;
    bool m_isEnabledByForce = false;
    IngredientBlockers[] mBlockerDoesntRequireImmediateGoalUpdate = { IngredientBlockers.eWobblyJelly, IngredientBlockers.eRainbowCake, IngredientBlockers.eGroceryBag, IngredientBlockers.ePizza, IngredientBlockers.eCrabCrate, IngredientBlockers.eMovingCounterBlocker, IngredientBlockers.eStagnantCounterBlocker, IngredientBlockers.eNormalCounterBlocker, IngredientBlockers.eColorMovingCounterBlocker, IngredientBlockers.eColorStagnantCounterBlocker ,IngredientBlockers.eColorNormalCounterBlocker, IngredientBlockers.eStationaryChickenEgg, IngredientBlockers.ePumpkin, IngredientBlockers.eBread, IngredientBlockers.eEssenceBottle, IngredientBlockers.eJamJarStack, IngredientBlockers.ePopCorn, IngredientBlockers.eMussels, IngredientBlockers.eJamJarQueue, IngredientBlockers.eIcingFlowers,IngredientBlockers.eJumpingBunny, IngredientBlockers.eHoney};
    Hashtable tweenEffect;
    List<GameObject> uiRefForAnim;
    WaitForSeconds delayTimeForGoal;
    public UnityEngine.UI.Text TESTTEXT;
    private float CachedScrollPosition;
    Color m_bgColor;
    [SerializeField]
    GameObject pBoosterUsageWhitePanel;
    GameObject mBoosterUsageWhitePanel;


    float mCurrentDisplayedPercentage = 0;
    float mCurrentAssetBundleProgress = 0;
    int mTotalAssetsDownloadedSoFar = 0;
    int mTotalAssetsToDownload = 0;
    bool mAssetDownloadComplete = false;
    /// <summary>
    /// Reset to zero on every OnEnable.
    /// </summary>
    float mLoadProgress;
    /// <summary>
    /// Rebuilds the unlocked booster lists and scroll data from scratch on every call. It then
    /// tunes looping and spacing by how many boosters are unlocked and assigns a display type to
    /// every pooled tray cell.
    /// </summary>
    public void InitializeBoosters()
    {
        m_unlockedInGameBoosters = new List<VirtualPurchaseItems>();
        m_unlockedInGameBoosterIds = new List<int>();
        
        //Select all the vaible boosters
        foreach(var item in m_totalInGameBoosters)
        {
            // Keeps the order of m_totalInGameBoosters (Smasher, ColorBomb, Swapper, MagicWand),
            // so locked boosters simply drop out without reordering the rest.
            if(IsBoosterUnlocked(item)) m_unlockedInGameBoosters.Add(item);
        }

        //Cast the List to List<Int>
        foreach(var item in m_unlockedInGameBoosters)
        {
            int index = (int) item;
            m_unlockedInGameBoosterIds.Add(index);
        }

        // For example, if only ColorBomb and MagicWand are unlocked, this yields two cells whose
        // cellIDs are those two enum values, in that order.
        m_boosterCellData = Enumerable.Range(0, m_unlockedInGameBoosterIds.Count).Select(i => new CellData { cellID = m_unlockedInGameBoosterIds[i] }).ToList();

        currentInGameBoosterUI = new List<RYInGameUI>();
        // The first allocation is discarded at once. The cells used from here on are whatever the
        // scroll view returns, and their count need not equal the number of unlocked boosters.
        currentInGameBoosterUI = m_scrollView.getList();

        context = new ScrollViewContext();
        // The callback is attached before UpdateData and UpdateSelection, so selection changes
        // made while loading the data already reach HandleSelectedIndexChanged.
        context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
        m_scrollView.UpdateData(m_boosterCellData, context);
        m_scrollView.UpdateSelection(context.SelectedIndex);

        // With more than three boosters the tray loops and scrolls freely. With three or fewer it
        // does not loop, and elastic movement bounces back at the ends.
        if (m_unlockedInGameBoosterIds.Count > 3)
        {
            m_scrollView.loop = true;
            m_scrollController.movementType = ScrollPositionController.MovementType.Unrestricted;
        }
        else
        {
            m_scrollView.loop = false;
            m_scrollController.movementType = ScrollPositionController.MovementType.Elastic;
        }

        // Only the four-or-more case shows the tray background image and sets cellInterval.
        // Smaller counts just shift cellOffset so the few cells sit centred.
        switch (m_unlockedInGameBoosterIds.Count)
        {
            case 0:
                m_scrollPanelImage.enabled = false;
                m_scrollView.cellOffset = 0.5f;
                break;
            case 1:
                m_scrollPanelImage.enabled = false;
                m_scrollView.cellOffset = 0.5f;
                break;
            case 2:
                m_scrollPanelImage.enabled = false;
                m_scrollView.cellOffset = 0.38f;
                break;
            case 3:
                m_scrollPanelImage.enabled = false;
                m_scrollView.cellOffset = 0.26f;
                break;
            default:
                m_scrollPanelImage.enabled = true;
                m_scrollView.cellOffset = 0.5f;
                m_scrollView.cellInterval = 0.21f;
                break;
        }

        int count = 0;
        // Guards the indexing below, since reading m_unlockedInGameBoosterIds[0] on an empty list
        // would throw. With nothing unlocked, the cells keep whatever type they already had.
        if (m_unlockedInGameBoosterIds.Count > 0)
        {
            // Walks every UI cell while count cycles through the unlocked ids and wraps to zero
            // after the last one. With [ColorBomb, Swapper] and five cells, the types become
            // ColorBomb, Swapper, ColorBomb, Swapper, ColorBomb.
            for (int i = 0; i < currentInGameBoosterUI.Count; i++)
            {
                switch (m_unlockedInGameBoosterIds[count])
                {
                    // The Smasher booster is shown with the ePicker display type; the other three
                    // map to display types of the same name.
                    case (int)VirtualPurchaseItems.eSmasher:
                        currentInGameBoosterUI[i].m_currentInGameType = InGameUIDisplay.ePicker;
                        break;
                    case (int)VirtualPurchaseItems.eColorBomb:
                        currentInGameBoosterUI[i].m_currentInGameType = InGameUIDisplay.eColorBomb;
                        break;
                    case (int)VirtualPurchaseItems.eSwapper:
                        currentInGameBoosterUI[i].m_currentInGameType = InGameUIDisplay.eSwapper;
                        break;
                    case (int)VirtualPurchaseItems.eMagicWand:
                        currentInGameBoosterUI[i].m_currentInGameType = InGameUIDisplay.eMagicWand;
                        break;
                }
                if (count < m_unlockedInGameBoosterIds.Count - 1)
                {
                    count++;
                }
                else
                {
                    count = 0;
                }

            }
        }

        // Every cell is activated, even when no booster is unlocked.
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            currentInGameBoosterUI[i].gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Treats a selection change as a tap on that cell only while the scroll view disallows
	/// scrolling. The index is used directly as a position in currentInGameBoosterUI.
	/// </summary>
	private void HandleSelectedIndexChanged(int index)
    {
        if(!m_scrollView.IsScrollingAllowed)
        {
            currentInGameBoosterUI[index].OnBooster_PickerClicked();
        }
    }
    

    public bool IsBoosterUnlocked(VirtualPurchaseItems item)
    {
        return RYUserConfigManager.SharedInstance().isBoosterUnlocked(item);
    }

    /// <summary>
    /// True from the moment ShowPauseMenu starts until HidePauseMenu's closing tween finishes.
    /// </summary>
    public bool PAUSED
    {
        get
        {
            return (m_isPaused);
        }
    }

    /// <summary>
    /// Returns the first cell whose type matches. If gb is given, the cell must also be that exact
    /// GameObject. Returns null when nothing matches, and since the tray can repeat a type, a null
    /// gb picks the earliest copy.
    /// </summary>
    public GameObject getInGameBoosterUI(InGameUIDisplay item, GameObject gb = null)
    {
        GameObject item1 = null;
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            bool isGameObjVaild = true;
            if(gb == null)
            {
                isGameObjVaild = false;
            }
            if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == item)
            {
                if(!isGameObjVaild || currentInGameBoosterUI[i].transform.gameObject == gb)
                {
                    item1 = currentInGameBoosterUI[i].gameObject;
                    break;
                }
            }
        }
        return item1;
    }

    /// <summary>
    /// Fades every cell of another type to 0.13 alpha through the CanvasGroup on its first child,
    /// which each cell is expected to have. getShowAllBoosters restores all of them to 1.
    /// </summary>
    public void getHideAllExcept(InGameUIDisplay item)
    {
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE != item)
            {
                currentInGameBoosterUI[i].gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0.13f;
            }
        }
    }

    public void getShowAllBoosters()
    {
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            currentInGameBoosterUI[i].gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 1;
        }
    }
    /// <summary>
    /// Scrolls the tray to the given booster once and plays the glow and hint animation on every
    /// visible cell of its type. Items other than the four boosters keep the ePicker default.
    /// </summary>
    public void animateBoosterUsagePrompt(VirtualPurchaseItems item)
    {
        InGameUIDisplay currentType = InGameUIDisplay.ePicker;
        switch (item)
        {
            case VirtualPurchaseItems.eSmasher:
                currentType = InGameUIDisplay.ePicker;
                break;
            case VirtualPurchaseItems.eColorBomb:
                currentType = InGameUIDisplay.eColorBomb;
                break;
            case VirtualPurchaseItems.eSwapper:
                currentType = InGameUIDisplay.eSwapper;
                break;
            case VirtualPurchaseItems.eMagicWand:
                currentType = InGameUIDisplay.eMagicWand;
                break;
        }
        // goLoop is the booster's position among the unlocked boosters, which is its scroll
        // index in the tray.
        int goLoop = m_unlockedInGameBoosterIds.IndexOf((int)item);
        // The shared flag gates only the scroll-to-booster step. After the first call sets it,
        // later calls leave the tray selection alone while it stays true, but still run the glow
        // loop below.
        if (!RYRemyExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING)
        {
                // IndexOf returns -1 for a booster that isn't unlocked, so the selection is left
                // unchanged.
                if (goLoop >= 0) m_scrollView.UpdateSelection(goLoop);
                RYRemyExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING = true;            
        }
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            // Every cell's first child goes back to unit scale before any highlighting, which
            // clears leftovers from an earlier prompt.
            currentInGameBoosterUI[i].transform.GetChild(0).transform.localScale = Vector3.one;
            // Inactive cells are skipped so the glow never attaches to a hidden copy. The particle
            // is re-initialized for each matching active cell in turn.
            if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == currentType && !m_outOfMovesShown && currentInGameBoosterUI[i].gameObject.activeSelf)
            {                
                m_boosterGlowParticle.Initialize(currentInGameBoosterUI[i].transform.GetChild(0).GetChild(0));
                m_boosterGlowParticle.gameObject.SetActive(true);
                m_boosterGlowParticle.Play(true);                
                currentInGameBoosterUI[i].animateHintOnBooster();
            }
        }
    }

    /// <summary>
    /// Hides the booster glow while the out-of-moves state is shown and brings it back when the
    /// state is cleared.
    /// </summary>
    public void OutOfMovesShown(bool val)
    {
        m_boosterGlowParticle.gameObject.SetActive(!val);
        m_outOfMovesShown = val;
    }

    /// <summary>
    /// Animates the count on every cell of that type, which is more than one when the looping tray
    /// repeats it.
    /// </summary>
    public void animateInGameBoosterCountText(InGameUIDisplay item)
    {
        for(int i =0;i<currentInGameBoosterUI.Count;i++)
        {
            if(currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == item)
            {
                currentInGameBoosterUI[i].animateCountOnce();
            }
        }
    }

    /// <summary>
    /// Each handler is removed before it is added, so repeated enables never leave a handler
    /// subscribed twice.
    /// </summary>
    void OnEnable()
    {
        m_isPaused = false;
        changeHintPanelAlpha(0f);
        mLoadProgress = 0f;
        m_centeredPanel.gameObject.SetActive(true);
        m_wrapZone.SetActive(false);
        GameEventManager.Instance.UpdateRemainingMoves -= UpdateRemainingMoves;
        GameEventManager.Instance.UpdateRemainingMoves += UpdateRemainingMoves;
        GameEventManager.Instance.UpdateObjectives -= UpdateObjectives;
        GameEventManager.Instance.UpdateObjectives += UpdateObjectives;
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnCloseSimpleDialogue;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnCloseSimpleDialogue;
        GameEventManager.Instance.ItemObjectivesUpdate -= UpdateItemObjectives;
        GameEventManager.Instance.ItemObjectivesUpdate += UpdateItemObjectives;
        GameEventManager.Instance.CollectibleObjectivesUpdate -= UpdateCollectibleObjectives;
        GameEventManager.Instance.CollectibleObjectivesUpdate += UpdateCollectibleObjectives;
        GameEventManager.Instance.CounterBlockerObjectivesUpdate -= UpdateCounterBlockerObjectives;
        GameEventManager.Instance.CounterBlockerObjectivesUpdate += UpdateCounterBlockerObjectives;
        GameEventManager.Instance.ChickenEggObjectiveUpdate -= UpdateChickenEggBlockerObjectives;
        GameEventManager.Instance.ChickenEggObjectiveUpdate += UpdateChickenEggBlockerObjectives;
        GameEventManager.Instance.StarsObjectivesUpdate -= UpdateStarsObjectives;
        GameEventManager.Instance.StarsObjectivesUpdate += UpdateStarsObjectives;
        GameEventManager.Instance.InitializeObjectives -= initializeObjectives;
        GameEventManager.Instance.InitializeObjectives += initializeObjectives;
        GameEventManager.Instance.EventCutSceneCompleate -= EventCutSceneCompleate;
        GameEventManager.Instance.EventCutSceneCompleate += EventCutSceneCompleate;
        if (RYUtilities.IsDeviceIPhoneX() && (m_gamePlayPanel != null))
        {
            // Pushes the top edge of the play panel down by 80 units on iPhone X.
            m_gamePlayPanel.offsetMax = new Vector2(0, -80);
        }
    }

    /// <summary>
    /// Resets the scroll view, rebuilds the boosters and then places the tray. On a level without
    /// auto-fill, before any move, the tray is pinned up at y 250. Otherwise the flag is set to
    /// true only so MoveBoostersPanelDown passes its guard and slides the tray down immediately.
    /// </summary>
    void InitialiseBoosterSetUp()
    {
        m_scrollController.enabled = true;
        m_scrollView.ResetScrollView();
        InitializeBoosters();
        boosterTrayMovedUp = false;
        if (RYGridConfigManger.Instance().getAutoFillForLevel() == false && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE < 1)
        {
            updateInGameBoosterPosition();
            boosterTrayMovedUp = true;
            mBoosterTray.anchoredPosition = new Vector2(0, 250f);
        }
        else
        {
            boosterTrayMovedUp = true;
            MoveBoostersPanelDown(false);
        }
    }

    /// <summary>
    /// Runs updateInGameBoosterPosition before the slide and again when it completes. The tray ends
    /// at x 30 on iPhone X and at the origin elsewhere.
    /// </summary>
    public void MoveBoostersPanelDown(bool isAfterFirstMatch = false)
    {
        if (boosterTrayMovedUp == true)
        {
            boosterTrayMovedUp = false;

            updateInGameBoosterPosition();            
            if (RYUtilities.IsDeviceIPhoneX())
                mBoosterTray.DOAnchorPos(new Vector2(30f, 0), 1F).SetEase(Ease.OutExpo).OnComplete(updateInGameBoosterPosition);
            else
                mBoosterTray.DOAnchorPos(new Vector2(0, 0), 1F).SetEase(Ease.OutExpo).OnComplete(updateInGameBoosterPosition);
        }
    }

    /// <summary>
    /// Puts the pause UI into its closed state: background squashed to zero height, buttons at zero
    /// scale and overlay transparent. It also loads the level's moves-panel colour and the saved
    /// music and sound settings.
    /// </summary>
    void InitializePauseElements()
    {
        StartCoroutine(PauseClickWait());
        m_startColor = RYCellDisplayManager.SharedInstance().getMovesPanelColor(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL)); ;
        //Move Pause Btn, Button Texts;
        m_movesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("moves");

        m_isAnimatingMovePanel = false;
        m_isPauseBtnAnimating = false;
        m_moveCountBG.color = m_startColor;
        m_pauseBg.localScale = new Vector3(1, 0, 1);
        m_pauseBtnMusic.transform.localScale = new Vector3(0, 0, 0);
        m_pauseBtnSound.transform.localScale = new Vector3(0, 0, 0);
        m_pauseBtnEndGame.localScale = new Vector3(0, 0, 0);
        m_parentPanelImage.color = new Color(0, 0, 0, 0);

        // A stored 0 means off, and any other value or a missing key means on. Sprite index 0 is
        // the on image and index 1 the off image, and the sound button below follows the same
        // rule.
        m_isMusicOn = PlayerPrefs.GetInt("music_enabled", 1) != 0;
        if (m_isMusicOn)
        {
            m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
        }
        else
        {
            m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
        }

        m_isSoundOn = PlayerPrefs.GetInt("sound_enabled", 1) != 0;
        if (m_isSoundOn)
        {
            m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
        }
        else
        {
            m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
        }

        PlayerPrefs.SetInt("Apsalar_Extra5MovesCount", 0);
    }

    IEnumerator PauseClickWait()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Opens the menu with staggered pops at 0.1, 0.2 and 0.3 s while the pause icon spins 0 to 360
    /// over 0.5 s. The animating flag is cleared only when the end-game button, which has the
    /// longest delay, finishes.
    /// </summary>
    void ShowPauseMenu()
    {
        m_isPauseBtnAnimating = true;

        m_pauseBg.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        DOVirtual.Float(0f, 360f, 0.5f, UpdatePauseRotation);

        m_pauseBtnMusic.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f);
        m_pauseBtnSound.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f);
        m_isPaused = true;
        m_pauseBtnEndGame.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.3f).OnComplete(() =>
        {
            m_isPauseBtnAnimating = false;
        });
        m_parentPanelImage.color = new Color(0, 0, 0, 0.5f);
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_topOverlayPanelObject.SetActive(true);
            m_topOverlayPanel.color = new Color(0, 0, 0, 0.5f);
        }
    }

    /// <summary>
    /// Closes all three buttons together after a 0.1 s delay, and the dimming overlay clears at
    /// once. The paused state clears only when the close tween completes, and booster animations
    /// and the usage hint are reset unless the close came from ending the game.
    /// </summary>
    void HidePauseMenu(bool fromEndGame)
    {
        m_isPauseBtnAnimating = true;
        m_pauseBg.DOScale(Vector3.zero, 0.3f);
        DOVirtual.Float(180f, 0f, 0.3f, UpdatePauseRotation);
        m_pauseBtnMusic.transform.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f);
        m_pauseBtnSound.transform.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f);
        m_pauseBtnEndGame.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f).OnComplete(() =>
        {
            m_isPaused = false;
            m_isPauseBtnAnimating = false;
            if (!fromEndGame)
            {
                ResetBoostersAnimations(false);
                // eNone is passed so no booster is left with an active usage hint.
                BoosterUsageHint(VirtualPurchaseItems.eNone);                
            }
        });
        m_parentPanelImage.color = new Color(0, 0, 0, 0);
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_topOverlayPanelObject.SetActive(false);
            m_topOverlayPanel.color = new Color(1, 1, 1, 0);
        }
    }

    [SerializeField]
    GameObject pBoosterpanel;

    GameObject mBoosterpanel;


    [SerializeField]
    Image mMainBoosterSprite, mMainBoosterBackgroundSprite;

    [SerializeField]
    TMPro.TextMeshProUGUI mMainBoosterDescription;

    /// <summary>
    /// Starts at eNone, meaning no booster is selected.
    /// </summary>
    InGameUIDisplay mCurrentSelectedBoosterType = InGameUIDisplay.eNone;

    float mDisplayProgressSpeed = 0.1f;

    bool mDisplayHealthBar = false;
    float totalTime = 0;
    bool mChefUpgradeBtnDisabledForBoosterUsage = false;
    Transform m_chefUpgradeButtonParent;
    int m_chefUpgradeButtonSiblingIndex;
    bool m_canUpgradeBtnTakeTap;
}
