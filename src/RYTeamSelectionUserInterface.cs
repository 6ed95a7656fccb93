/*
 * Runs the team selection popup shown before a level. It lists the level's goals, builds five chef
 * card stacks (one per ingredient type) from unlocked or special-event chefs, and adds a friends
 * leaderboard or a login/invite area. OnDialogueEntryAnimationStarted lays out the screen, fills
 * the goals, rebuilds the stacks and sets up tutorials; OnDialogueEntryAnimationCompleted then
 * starts the staggered stack animations and the tutorial coroutine. The play button sets
 * takeToGamePlay, which blocks further input, and leaves through base.OnBackButtonClick.
 * OnDialogueExitAnimationCompleted then stores the chosen chefs and opens the game scene. The five
 * per-ingredient slot lists are shared state: updateAllSlots fills them, and they are cleared on
 * entry, on refresh and on exit.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYTeamSelectionUserInterface : RYUserInterface
{

    #region ucnomment region

    /// <summary>
    /// One goal cell in the goal row. updateGoals turns m_parent on only for cells it fills, sets
    /// the goal sprite, and writes the required count as text.
    /// </summary>
    [Serializable]
    public class UiGoalDetails
    {
        [SerializeField]
        public Image m_mainSprite;

        [SerializeField]
        public TextMeshProUGUI m_goalCount;

        [SerializeField]
        public GameObject m_parent; 

    }

    [SerializeField]
    private TextMeshProUGUI m_goalsText;

    [SerializeField]
    private TextMeshProUGUI m_levelText;

    [SerializeField]
    private TextMeshProUGUI m_levelText1;

    [SerializeField]
    private TextMeshProUGUI m_teamSelectionText;

    /// <summary>
    /// Goal cells filled in order by updateGoals. Recipe goals always take index 0 when present.
    /// updateGoals and animateGoalBoxes both index 0 to 2 directly, so the inspector array must
    /// hold at least three entries.
    /// </summary>
    [SerializeField]
    private UiGoalDetails[] m_goalDetails = new UiGoalDetails[3];

    /// <summary>
    /// updateGoals moves the three goal boxes horizontally to centre however many goals are shown.
    /// m_teamSelectionPart is only shown when the current level is above 3.
    /// </summary>
    [SerializeField]
    private GameObject m_goalBox1, m_goalBox2, m_goalBox3, m_teamSelectionPart;

    /// <summary>
    /// The stack index sets the ingredient type given in updateAllSlots: 0 spices, 1 fruits, 2
    /// veggies, 3 milk products, 4 meat. Several loops here use a fixed count of 5, so the array
    /// needs five entries. The keys used in selectedChefs also follow these indices.
    /// </summary>
    [SerializeField]
    private RYCardsStack[] m_cardStacks = new RYCardsStack[5];

    /// <summary>
    /// Hidden and scaled to zero on every entry. SetInviteButtonPosition reparents it onto the
    /// first leaderboard cell and scales it back up.
    /// </summary>
    [SerializeField]
    private RectTransform m_goldenCrown;

    [SerializeField]
    private RectTransform m_titlePanelTrans;

    [SerializeField]
    private RectTransform m_bgPanelTrans;

    [SerializeField]
    private RectTransform m_goalHolderTrans;

    [SerializeField]
    private Image m_goalHolderImage;

    [SerializeField]
    private TextMeshProUGUI m_goalHolderText;

    [SerializeField]
    private RectTransform m_teamSelectionPartTrans;

    [SerializeField]
    private RectTransform m_rustleUpBtnTrans;

    [SerializeField]
    private GameObject m_highEndGoalPanel;

    [SerializeField]
    private GameObject m_goalHolderNewDesign;

    [SerializeField]
    private TextMeshProUGUI m_highEndgoalHolderText;

    [SerializeField]
    private TextMeshProUGUI m_highEndgoalDescText;

    [SerializeField]
    private TextMeshProUGUI m_highEndgoalHolderTextNewDesign;

    [SerializeField]
    private TextMeshProUGUI m_highEndgoalDescTextNewDesign;

    [SerializeField]
    private RYContextGoalSpine m_contextGoalSpine;

    /// <summary>
    /// Goal animation used only by the layout for higher-end devices in SetUpUIAlignments. It falls
    /// back to the cooking animation when the requested one cannot be assigned.
    /// </summary>
    [SerializeField]
    private RYContextGoalSpine m_contextGoalSpineNewDesign;

    [SerializeField]
    private RYSpineUISocialGift m_spineUISocialGift;

    [SerializeField]
    private RectTransform m_mainParentPanel;

    /// <summary>
    /// Stage badge, shown in special events only when the event type parameter is 0. It is hidden
    /// at the start of every layout pass.
    /// </summary>
    [SerializeField]
    private GameObject m_stageNumberBG;
    [SerializeField]
    private TextMeshProUGUI m_stageText;
    [SerializeField]
    private TextMeshProUGUI m_levelNumberText;

    [SerializeField]
    private GameObject m_playButtonPart;

    [SerializeField]
    private TextMeshProUGUI m_playText,m_highScoreText,m_goalsHighEndText;

    [SerializeField]
    private GameObject m_loginButton;

    /// <summary>
    /// The two loading spinners and the two invite content objects are always toggled opposite each
    /// other by EnableLoading.
    /// </summary>
    [SerializeField]
    private GameObject m_loadingObjOuter;

    [SerializeField]
    private GameObject m_loadingObjInner;

    [SerializeField]
    private GameObject m_inviteContentOuter;

    [SerializeField]
    private GameObject m_inviteContentInner;

    [SerializeField]
    private GameObject m_inviteButton;

    /// <summary>
    /// One copy of this prefab is instantiated per de-duplicated leaderboard entry in CreateCells,
    /// and ClearAllFriendsCell destroys them again.
    /// </summary>
    [SerializeField]
    private RYUIScreenHighScoreCell m_highScoreCellPrefab;

    [SerializeField]
    private ScrollRect m_scrollRect;

    /// <summary>
    /// Spacing is reset to 0 whenever the social area is laid out. SetInviteButtonPosition
    /// recomputes it from the widths of m_border and m_highScoreCellMainParent.
    /// </summary>
    [SerializeField]
    private HorizontalLayoutGroup m_horizontalLayoutGroup;

    [SerializeField]
    private RectTransform m_highScoreCellMainParent;

    [SerializeField]
    private RectTransform m_highScoreCellParentPanel;

    [SerializeField]
    private RectTransform m_border;

    [SerializeField]
    private GameObject m_inviteButtonContentHolder;

    [SerializeField]
    private GameObject m_socialMainObject;

    [SerializeField]
    private TextMeshProUGUI m_connectText;

    [SerializeField]
    private TextMeshProUGUI m_playwithFriendsText;

    [SerializeField]
    private TextMeshProUGUI m_inviteTextOuter;

    [SerializeField]
    private TextMeshProUGUI m_inviteTextInner;

    /// <summary>
    /// Leaderboard cells currently on screen, in rank order. AssignProfilePics searches this list,
    /// and the golden crown is attached to its first element.
    /// </summary>
    private List<RYUIScreenHighScoreCell> m_highScoreCellList = new List<RYUIScreenHighScoreCell>();

    
    /// <summary>
    /// True while an invite request is in flight. It blocks both the login and invite buttons from
    /// starting a second request.
    /// </summary>
    bool m_isLoadingEnabled;

    
    [SerializeField]
    private Image m_highScoreloading;

    [SerializeField]
    private Image m_titlePanelImage;

    [SerializeField]
    private Image m_BGPanelImage;

    /// <summary>
    /// Level tuning texts; OnDialogueEntryAnimationStarted hides all of them on every entry.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_UserDDAFactorText;

    [SerializeField]
    private TextMeshProUGUI m_MaxAttemptText;

    [SerializeField]
    private TextMeshProUGUI m_CustomMaxAttemptText;

    [SerializeField]
    private TextMeshProUGUI m_ServerMaxAttemptText;

    [SerializeField]
    private TextMeshProUGUI m_DDAOffsetAttemptText;
    
    [SerializeField]
    private TextMeshProUGUI m_CustomMaxAttemptAllText;

    [SerializeField]
    private TextMeshProUGUI m_UserTypeText;

    
    /// <summary>
    /// These rects get fixed offsets in UpdateDetails, but only on devices reported as iPhone X.
    /// </summary>
    [SerializeField]
    private RectTransform mHighScoreBGPanel;
    [SerializeField]
    private RectTransform mSocialBGPanel;

    [SerializeField]
    private RectTransform mHighScoreBorder;
    [SerializeField]
    private RectTransform mSocialObjBorder;

    [SerializeField]
    private RectTransform mPlayWithFriendsRect;
    [SerializeField]
    private RectTransform mButtonConnect;

    #endregion

    /// <summary>
    /// Set by UpdateDetails when the level map opened this popup with a true flag.
    /// OnBackButtonClick then calls PrePointerChecks on the level map before closing.
    /// </summary>
    private bool m_isFromAutoPopUp;

    /// <summary>
    /// Index of the stack the flipping tutorial picked, or -1. It is reset on every entry.
    /// </summary>
    private int mCardStackSelectedForTutorial = -1;

    /// <summary>
    /// Pointer that AnimateFlippingAnimation places over the chosen stack and pulses.
    /// forcedTutorialClosed and the end of the flipping loop hide it.
    /// </summary>
    [SerializeField]
    private GameObject mTutorialHand;

    /// <summary>
    /// Set once the player commits to playing. It blocks stack shuffles, back, login and invite,
    /// and tells OnDialogueExitAnimationCompleted to add the gamePlay callback data and switch to
    /// the game scene.
    /// </summary>
    bool takeToGamePlay;

    /// <summary>
    /// True while the level-3 tutorial chef is flying to stack 2. OnBackButtonClick does nothing
    /// during that time; chefAnimationCompleted clears it.
    /// </summary>
    bool m_tutorialAnimating;

    /// <summary>
    /// Unlocked cards grouped by ingredient type, filled by addChefToTheSlot. This list is veggies,
    /// then meat, milk products, spices and fruits on the next lines. Each list is handed to the
    /// matching stack in updateAllSlots.
    /// </summary>
    List<RYChefCard> m_bracolliCardSlot = new List<RYChefCard>();
    List<RYChefCard> m_meatCardSlot = new List<RYChefCard>();
    List<RYChefCard> m_cheeseCardSlot = new List<RYChefCard>();
    List<RYChefCard> m_spiceardSlot = new List<RYChefCard>();
    List<RYChefCard> m_strawberryCardSlot = new List<RYChefCard>();
    

    /// <summary>
    /// The subscription info UI event passes false when that UI goes away. The stacks are then
    /// rebuilt, because chef availability may have changed while it was open.
    /// </summary>
    void OnSubscriptionInfoUIEnabled(bool status)
    {
        if(status== false)
        {
            RefreshSlots();
        }
    }

    /// <summary>
    /// Scripted shuffle demo for tutorial 23. It picks a stack with more than one card, shows the
    /// hand over it, and shuffles that stack once per kOneSeconds step. This repeats until the
    /// tutorial is no longer current and the stack shows the most recently unlocked chef.
    /// </summary>
    IEnumerator AnimateFlippingAnimation()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 23)
        {
            // Four waits on the shared kPointOneSeconds yield instruction give the entry
            // animations time before the demo starts.
            yield return RYConstants.kPointOneSeconds;
            yield return RYConstants.kPointOneSeconds;
            yield return RYConstants.kPointOneSeconds;
            yield return RYConstants.kPointOneSeconds;
            
            // Both branches below end up choosing the first stack holding more than one card. For
            // example, TOTAL_CARDS of 1, 3, 1, 2, 1 selects index 1.
            int containsStacksCount = 0;
            for (int i = 0; i < m_cardStacks.Length; i++)
            {
                if (m_cardStacks[i].TOTAL_CARDS > 1)
                {
                    containsStacksCount++;
                }
            }
            int cardStackIndexToShuffle = -1;
            if (containsStacksCount > 1)
            {
                for (int i = 0; i < m_cardStacks.Length; i++)
                {
                    if (m_cardStacks[i].TOTAL_CARDS > 1)
                    {
                        cardStackIndexToShuffle = i;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_cardStacks.Length; i++)
                {
                    if (m_cardStacks[i].TOTAL_CARDS > 1)
                    {
                        cardStackIndexToShuffle = i;
                        break;
                    }
                }
            }
            // The social section and play button are hidden during the demo. Remembering whether
            // the social section was visible lets the code restore it only in that case.
            bool wasSocialSectionActive = false;
            if (m_socialMainObject.activeSelf)
            {
                wasSocialSectionActive = true;
            }
            m_socialMainObject.SetActive(false);
            m_rustleUpBtnTrans.gameObject.SetActive(false);
            // If every stack has one card or fewer, the index stays -1, the hand never appears,
            // and only the restore steps below run.
            if (cardStackIndexToShuffle > -1)
            {
                mCardStackSelectedForTutorial = cardStackIndexToShuffle;
                int latestChefId = m_cardStacks[cardStackIndexToShuffle].GetRecentlyUnlockedChefId();
                mTutorialHand.gameObject.transform.position = m_cardStacks[cardStackIndexToShuffle].gameObject.transform.position;
                mTutorialHand.gameObject.SetActive(true);
                
                // The loop also ends when this object is deactivated, so closing the popup stops
                // the demo.
                while (this.gameObject.activeSelf)
                {
                    // After the tutorial ends, the hidden UI is restored on every pass. Shuffling
                    // continues until the stack's selected chef equals the one captured before the
                    // loop.
                    if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 23)
                    {
                        if (wasSocialSectionActive)
                        {
                            m_socialMainObject.SetActive(true);
                        }
                        m_rustleUpBtnTrans.gameObject.SetActive(true);
                        if (latestChefId == m_cardStacks[cardStackIndexToShuffle].SELECTED_CHEF_ID)
                        {
                            break;
                        }
                    }
                    // A negative punch shrinks and springs the hand back over 0.8 seconds, in step
                    // with the click below.
                    mTutorialHand.transform.DOPunchScale(Vector3.one * -0.1f, 0.8f, 0, 1f).SetRelative();
                    // Goes through the normal click path, so the shuffling and takeToGamePlay
                    // guards and the analytics flag apply just as for a real tap.
                    onCardStackClick(cardStackIndexToShuffle);
                    yield return RYConstants.kOneSeconds;
                }
                mTutorialHand.SetActive(false);
            }
            if (wasSocialSectionActive)
            {
                m_socialMainObject.SetActive(true);
            }
            m_rustleUpBtnTrans.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs when the tutorial dialog finishes animating. It stops the pulsating dialog and grows
    /// the play button from zero. Levels 2 and 3 start that button at scale zero on entry.
    /// </summary>
    void tutorialDialogAnimationComplete()
    {
        if (this.gameObject.activeSelf)
        {
            RYUserInterfaceManager.SharedInstance().mTutorials.animatePlusatingDialog(false);
            ScaleUpButton();
        }
    }

    /// <summary>
    /// Unsubscribes both handlers so a disabled popup does not react to tutorial or subscription
    /// events.
    /// </summary>
    void OnDisable()
    {
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= tutorialDialogAnimationComplete;
        GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
    }

    /// <summary>
    /// Each handler is removed before being added, so repeated enables never register it twice.
    /// </summary>
    private void OnEnable()
    {
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= tutorialDialogAnimationComplete;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += tutorialDialogAnimationComplete;

        GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
        GameEventManager.Instance.SubscriptionInfoUIEnable += OnSubscriptionInfoUIEnabled;

        Debug.Log("kelo--RYTeamSelectionUserInterface--OnEnable");
        // A child named SocialObj, if present, starts hidden and at zero scale each time the popup
        // is enabled.
        if (transform.Find("SocialObj"))
        {
            transform.Find("SocialObj").gameObject.SetActive(false);
            transform.Find("SocialObj").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Prepares every piece of state before the entry animation. Goals and stacks are rebuilt from
    /// the player's current level and chef data, the stacks are collapsed so they can spread later,
    /// and tutorial setup runs last so it sees the finished layout.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        #region UI Related

        RYRemyExtraDataHolderManager.SharedInstance().IS_TRY_AGAIN_CLICK = false;
       
        EnableHighScoreLoading(false);
        mCardStackSelectedForTutorial = -1;
        m_UserDDAFactorText.gameObject.SetActive(false);
        m_MaxAttemptText.gameObject.SetActive(false);
        m_CustomMaxAttemptText.gameObject.SetActive(false);
        m_ServerMaxAttemptText.gameObject.SetActive(false);
        m_DDAOffsetAttemptText.gameObject.SetActive(false);
        m_UserTypeText.gameObject.SetActive(false);
        m_CustomMaxAttemptAllText.gameObject.SetActive(false);
        m_inviteTextOuter.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");
        m_inviteTextInner.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");

        // Chinese, Japanese and Simplified Chinese are passed as a filter to SetTextMat when the
        // black-border material is applied to the play label.
        List<Languages> filter = new List<Languages>();
        filter.Add(Languages.eChinese);
        filter.Add(Languages.eJapanese);
        filter.Add(Languages.eSimplifiedChinese);
        RYLocalizationManager.SharedInstance().SetTextMat(m_playText, FontMatType.eBlackBorder, filter);

        SetUpUIAlignments();

        m_goldenCrown.localScale = Vector3.zero;
        m_goldenCrown.gameObject.SetActive(false);

        // At levels 2 and 3 the play button starts at zero scale and grows only when
        // tutorialDialogAnimationComplete calls ScaleUpButton. Any pending scale-down tween,
        // tagged rustleUpButtonAnim in scaleDownButton, is killed in both cases.
        if((RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2) || RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
        {
            DOTween.Kill("rustleUpButtonAnim");
            m_playButtonPart.transform.localScale = Vector3.zero;
        }
        else
        {
            DOTween.Kill("rustleUpButtonAnim");
            m_playButtonPart.transform.localScale = Vector3.one;
        }
        takeToGamePlay = false;
        m_tutorialAnimating = false;

        // The slot lists are cleared before updateAllSlots adds to them. Without this, a second
        // opening would keep the cards from the first.
        m_bracolliCardSlot.Clear();
        m_meatCardSlot.Clear();
        m_cheeseCardSlot.Clear();
        m_spiceardSlot.Clear();
        m_strawberryCardSlot.Clear();


        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01, false, 0, 1f, 1f);


        // Team selection header and card area appear only above level 3. Level 3 shows the team_up
        // text instead of the normal header.
        m_teamSelectionText.gameObject.SetActive(RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3);

        m_highScoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("high_scores");
        m_playText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play");

        if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
        {
            m_teamSelectionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("team_up");
        }
        else
        {
            m_teamSelectionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("team_selection_header");
        }

        // Order matters. positionTeamSelectionText reads TOTAL_CARDS, which updateAllSlots sets.
        // clubAllCards collapses the stacks so the spread in OnDialogueEntryAnimationCompleted has
        // something to animate.
        updateGoals();
        
        updateAllSlots();

        for (int i = 0; i < m_cardStacks.Length; i++)
        {
            m_cardStacks[i].clubAllCards();
        }
        
        m_teamSelectionPart.SetActive(RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3);
        
        positionTeamSelectionText();

        animateGoalBoxes();
        
        CheckForTutorial();

        BadgeChestRelatedActions();

        #endregion
        
        base.OnDialogueEntryAnimationStarted();
    }
    /// <summary>
    /// Copies the saved badge chest progress into the shared data holder so other screens can read
    /// it while this popup is open.
    /// </summary>
    void BadgeChestRelatedActions()
    {
        RYRemyExtraDataHolderManager.SharedInstance().mBadgeChestProgress = RYUserConfigManager.SharedInstance().GetBadgeChestProgress();
    }


    /// <summary>
    /// Sets up panel sprites and the social area, then picks one of two layouts. Low-end or
    /// small-resolution devices get the older title-panel layout with fixed positions. All other
    /// devices get the layout with a level label, optional stage badge and an animated context
    /// goal.
    /// </summary>
    void SetUpUIAlignments()
    {
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);
        EnableLoading(false);

        m_horizontalLayoutGroup.spacing = 0;

        m_loginButton.SetActive(false);
        m_inviteButton.SetActive(false);
        m_scrollRect.gameObject.SetActive(false);

        // When the leaderboard is allowed for this level, the social section is shown and filled.
        // Otherwise the main panel drops down to use the free space.
        bool canShowLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        if (canShowLeaderBoard)
        {
            m_socialMainObject.SetActive(true);
            InitializeHighScore();

            m_mainParentPanel.anchoredPosition = Vector2.zero;
        }
        else
        {
            m_socialMainObject.SetActive(false);
            m_mainParentPanel.anchoredPosition = new Vector2(0, -110);
        }

        m_titlePanelTrans.gameObject.SetActive(true);

        m_goalHolderNewDesign.SetActive(false);
        m_stageNumberBG.SetActive(false);
        m_stageText.text = string.Empty;
        m_levelNumberText.text = string.Empty;
        // Low-end devices and small screens both take the fixed-position layout below.
        bool canShow = RYUtilities.DEVICE_RESOLUTION == DeviceResolution.eSmallResolution;
        if (RYUtilities.IS_LOW_END || canShow)
        {
            

            m_titlePanelTrans.anchoredPosition = new Vector2(0, 708);
            m_bgPanelTrans.anchoredPosition = new Vector2(0, 104);
            m_bgPanelTrans.sizeDelta = new Vector2(970, 1298);


            m_teamSelectionText.transform.localPosition = new Vector2(0, 218);
            
            m_highEndGoalPanel.SetActive(false);
            m_goalHolderText.gameObject.SetActive(true);
            m_goalHolderImage.enabled = true;
            m_goalHolderTrans.sizeDelta = new Vector2(736, 256);
            m_goalHolderTrans.anchoredPosition = new Vector2(0, 403);

            m_teamSelectionPartTrans.anchoredPosition = new Vector2(10, -37);
            m_rustleUpBtnTrans.anchoredPosition = new Vector2(0, -410);


        }
        else
        {
            //new design
            if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                //it may have more than 99 levels so changing level text to show stage index
                int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                // From the second stage on, the levels of earlier stages are subtracted. For
                // example, CURRENT_LEVEL 10025 with 30 levels up to this stage and 15 in it gives
                // 10010, and the 10000 subtraction below then shows Level 10.
                if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
                {
                    currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
                }
                // The stage badge is shown only for special events whose event type parameter is
                // 0. The stage and level texts are set for every special event.
                if(Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 0)
                {
                    m_stageNumberBG.SetActive(true);
                }
                m_stageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("stage") + " " + (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX + 1);
                m_levelNumberText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentLevel - 10000).ToString();
            }
            else
            {
                m_levelNumberText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
            }

            // Overrides the main panel position set earlier in this method with values for this
            // layout.
            if(canShowLeaderBoard)
            {
                m_mainParentPanel.anchoredPosition = new Vector2(0, -35);
            }
            else
            {
                m_mainParentPanel.anchoredPosition = new Vector2(0, -200);
            }

            m_titlePanelTrans.gameObject.SetActive(false);
            m_bgPanelTrans.anchoredPosition = new Vector2(0, 57.2f);
            m_bgPanelTrans.sizeDelta = new Vector2(970, 1181.6f);

            m_goalHolderNewDesign.SetActive(true);
            m_goalHolderImage.enabled = false;
            m_goalHolderTrans.sizeDelta = new Vector2(736, 200);
            m_goalHolderTrans.anchoredPosition = new Vector2(0, 423);
            m_highEndGoalPanel.SetActive(false);
            m_teamSelectionPartTrans.anchoredPosition = new Vector2(10, -6);
            m_rustleUpBtnTrans.anchoredPosition = new Vector2(0, -391);

            string currentGoal = string.Empty;
            string goalAnim;
            // Maps the level's context goal type to a spine animation name and a localization key
            // for its description. Unlisted types use the cooking pair.
            switch (RYGridConfigManger.Instance().GetContextGoalType())
            {
                case ContextGoalType.eCookingDishes:
                    goalAnim = "cooking";
                    currentGoal = "cooking_goal_desc";
                    break;
                case ContextGoalType.eCollectYummies:
                    goalAnim = "collectable";
                    currentGoal = "collectable_goal_desc";
                    break;
                case ContextGoalType.eCleanTheKitchen:
                    goalAnim = "blockers";
                    currentGoal = "blocker_goal_desc";
                    break;
                case ContextGoalType.eCupCakeCollection:
                    goalAnim = "cake";
                    currentGoal = "cake_goal_desc";
                    break;
                case ContextGoalType.eChickenCollection:
                    goalAnim = "chik";
                    currentGoal = "chik_goal_desc";
                    break;
                case ContextGoalType.ePumpkinCollection:
                    goalAnim = "pumpkin_fair";
                    currentGoal = "pumpkin_goal_desc";
                    break;
                case ContextGoalType.eChocklateCollection:
                    goalAnim = "chocolate_fair";
                    currentGoal = "chocolate_goal_desc";
                    break;
                case ContextGoalType.eHiddenCollection:
                    goalAnim = "candy";
                    currentGoal = "candy_goal_desc";
                    break;
                case ContextGoalType.eBlueBerryCollection:
                    goalAnim = "blueberry_fair";
                    currentGoal = "blueberry_goal_desc";
                    break;
                case ContextGoalType.ePizzaCollection:
                    goalAnim = "pizza";
                    currentGoal = "pizza_goal_desc";
                    break;
                case ContextGoalType.eCookies:
                    goalAnim = "cookie";
                    currentGoal = "cookie_goal_desc";
                    break;
                case ContextGoalType.eCollectCrabs:
                    goalAnim = "carb_collected";
                    currentGoal = "crab_goal_desc";
                    break;
                case ContextGoalType.eCollectWobblyJellies:
                    goalAnim = "wobblee_play";
                    currentGoal = "wobbly_goal_desc";
                    break;
                case ContextGoalType.eCollectDonuts:
                    goalAnim = "donut_collected";
                    currentGoal = "donut_goal_desc";
                    break;
                case ContextGoalType.eCollectGroceryBags:
                    goalAnim = "grocery";
                    currentGoal = "grocery_goal_desc";
                    break;
                case ContextGoalType.eCollectBreadSlices:
                    goalAnim = "bread_collected";
                    currentGoal = "bread_goal_desc";
                    break;
                case ContextGoalType.eCollectPopcornBoxes:
                    goalAnim = "popcorn";
                    currentGoal = "popcorn_goal_desc";
                    break;
                case ContextGoalType.eCollectJamJars:
                    goalAnim = "jar";
                    currentGoal = "jamjar_goal_desc";
                    break;
                case ContextGoalType.eCollectMussels:
                    goalAnim = "mussels";
                    currentGoal = "mussels_goal_desc";
                    break;
                case ContextGoalType.eCollectIcyFlower:
                    goalAnim = "icy_flower";
                    currentGoal = "icing_flowers_goal_desc";
                    break;
                case ContextGoalType.eCollectCarrot:
                    goalAnim = "bunny";
                    currentGoal = "bunny_goal_desc";
                    break;
                case ContextGoalType.eCollectHoney:
                    goalAnim = "honey";
                    currentGoal = "honeyjar_goal_desc";
                    break;
                case ContextGoalType.eCollectTomato:
                    goalAnim = "tomato";
                    currentGoal = "tomato_plant_goal_desc";
                    break;
                default:
                    goalAnim = "cooking";
                    currentGoal = "cooking_goal_desc";
                    break;
            }
            m_highEndgoalDescTextNewDesign.text = RYLocalizationManager.SharedInstance().getLocalizedString(currentGoal);
            m_highEndgoalHolderTextNewDesign.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");

            // If the spine cannot take the requested animation, both text and animation fall back
            // to the cooking goal, so a mismatch never leaves a blank goal graphic.
            if(!m_contextGoalSpineNewDesign.AssignContextGoalUIProperties(goalAnim))
            {
                goalAnim = "cooking";
                currentGoal = "cooking_goal_desc";
                m_highEndgoalDescTextNewDesign.text = RYLocalizationManager.SharedInstance().getLocalizedString(currentGoal);
                m_contextGoalSpineNewDesign.AssignContextGoalUIProperties(goalAnim);
            }
            m_contextGoalSpineNewDesign.PlayAnimation(goalAnim, null);

        }
    }


    #region animation funcitons

    void ScaleUpButton()
    {
        m_playButtonPart.transform.DOScale(Vector3.one, 0.3f);
    }

    /// <summary>
    /// From() makes each goal cell bounce in from zero to its current scale over 0.2 seconds.
    /// </summary>
    void animateGoalBoxes()
    {
        for (int i = 0; i < 3; i++)
        {
            m_goalDetails[i].m_parent.transform.DOScale(Vector3.zero, 0.2f).From().SetEase(Ease.OutBounce);
        }
    }
    #endregion


    /// <summary>
    /// Asks the tutorial manager whether this screen at this level has a tutorial. The pulsating
    /// dialog is stopped right away; tutorialFlow and the dialog-complete event drive it
    /// afterwards.
    /// </summary>
    void CheckForTutorial()
    {
        RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.TeamSelectionWithGoal, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserInterfaceManager.SharedInstance().mTutorials.animatePlusatingDialog(false);
    }

    /// <summary>
    /// Starts the timed entry steps once the popup is fully shown. Above level 3 the stacks pop in
    /// from a flat Y scale. Then three coroutines run in parallel: the stacks spread at 0.6
    /// seconds, the new-chef highlight plays at 0.8 seconds, and the tutorial begins at 1 second.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {

        // Setting Y scale to 0 with X and Z at 1 lets animateStack grow each stack vertically.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3 )
        {
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].gameObject.transform.localScale = new Vector3(1, 0, 1);
            }
            popUpAllCards();
        }


         StartCoroutine(spreadAllTheCardsOfStack());

        StartCoroutine(newChefUnlockedAnimation());
        
        StartCoroutine(tutorialFlow());

        base.OnDialogueEntryAnimationCompleted();
    }

    IEnumerator newChefUnlockedAnimation()
    {
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].showNewUnlockedChefAnimation();
        }
    }

    IEnumerator spreadAllTheCardsOfStack()
    {
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].spreadAllCards();
        }
    }

    /// <summary>
    /// Only runs when a tutorial is current. Tutorial 23 hides the play button and social section
    /// before the dialog appears. AnimateFlippingAnimation checks the ID again and does nothing for
    /// other tutorials.
    /// </summary>
    IEnumerator tutorialFlow()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 23)
            {
                m_rustleUpBtnTrans.gameObject.SetActive(false);
                m_socialMainObject.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(1);


            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

            StartCoroutine(AnimateFlippingAnimation());
        }
    }

    void popUpAllCards()
    {
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].animateStack();
        }
    }

    /// <summary>
    /// Fills the level label and the goal row from the player's goal list. All recipe goals are
    /// summed into one cell at index 0. Every other goal with a positive count takes the next free
    /// cell. The filled count then sets the box layout, for example recipe counts 3 and 2 plus one
    /// ingredient goal give two cells.
    /// </summary>
    void updateGoals()
    {
        try
        {
            RYLocalizationManager.SharedInstance().SetTextMat(m_levelText, FontMatType.eTitleMat);

            m_goalsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");
            m_goalsHighEndText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");

            // Special-event level numbers are shown relative to the selected stage and offset by
            // 10000, the same calculation as in SetUpUIAlignments.
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                //it may have more than 99 levels so changing level text to show stage index
                int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                if(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
                {
                    currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
                }
                m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentLevel - 10000).ToString();
                m_levelText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentLevel - 10000).ToString();

            }
            else
            {
                m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
                m_levelText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
            }

            List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
            
            // All cells start hidden, so cells left over from a previous level with more goals do
            // not stay visible.
            for (int i = 0; i < 3; i++)
            {
                m_goalDetails[i].m_parent.SetActive(false);
            }

            int writeCellIndex = 0;

            int recipeGoalCount = 0;
            for(int i = 0; i < goalDetails.Count; i++)
            {
                if(goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
                {
                    recipeGoalCount += goalDetails[i].COUNT;
                }
            }

            // Recipe goals use a subtype of 0 with the level's ingredient set for their sprite,
            // and show only the summed count.
            if (recipeGoalCount > 0)
            {
                m_goalDetails[0].m_parent.SetActive(true);
                m_goalDetails[0].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eRecipe, 0,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                m_goalDetails[0].m_goalCount.text = recipeGoalCount.ToString();
                writeCellIndex++;
            }

            for (int i = 0; i < goalDetails.Count; i++)
            { 
                if (goalDetails[i].COUNT > 0 && goalDetails[i].GOAL_TYPE != GoalType.eRecipe)
                {
                    m_goalDetails[writeCellIndex].m_parent.SetActive(true);
                    m_goalDetails[writeCellIndex].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(goalDetails[i].GOAL_TYPE, goalDetails[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                    m_goalDetails[writeCellIndex].m_goalCount.text = goalDetails[i].COUNT.ToString();
                    writeCellIndex++;
                }
            }

            m_goalBox1.gameObject.SetActive(true);
            m_goalBox2.gameObject.SetActive(true);
            m_goalBox3.gameObject.SetActive(true);

            // Three or more cells are spread at x -200, 0 and 200. Two sit at -80 and 80 with the
            // third box hidden. One is centred with the other two hidden. With zero cells all
            // three boxes stay active at their previous positions.
            if(writeCellIndex >= 3)
            {
                m_goalBox1.transform.localPosition = new Vector3(-200, m_goalBox1.transform.localPosition.y, 0);
                m_goalBox2.transform.localPosition = new Vector3(0, m_goalBox2.transform.localPosition.y, 0);
                m_goalBox3.transform.localPosition = new Vector3(200, m_goalBox3.transform.localPosition.y, 0);
            }
            else if (writeCellIndex == 2)
            {
                m_goalBox1.transform.localPosition = new Vector3(-80, m_goalBox1.transform.localPosition.y, 0);
                m_goalBox2.transform.localPosition = new Vector3(80, m_goalBox2.transform.localPosition.y, 0);
                m_goalBox3.gameObject.SetActive(false);
            }
            else if (writeCellIndex == 1)
            {
                m_goalBox1.transform.localPosition = new Vector3(0, m_goalBox1.transform.localPosition.y, 0);
                m_goalBox2.gameObject.SetActive(false);
                m_goalBox3.gameObject.SetActive(false);
            }
        }
        catch
        {
            // Any exception in the block, such as more than three non-recipe goals running past
            // the cell array, is logged here and not passed on.
            RYUtilities.LogText("Remy : Unity Reporting : RYTeamSelectionUserInterface : updateGoals : NullReferenceException");
        }       
    }

    /// <summary>
    /// Rebuilds the stacks with the current chef data without the entry animations. reset=false
    /// passes 0 to IntializeStack. Each stack is collapsed and immediately spread again.
    /// </summary>
    public void RefreshSlots()
    {
        if (this.gameObject != null)
        {
            m_bracolliCardSlot.Clear();
            m_meatCardSlot.Clear();
            m_cheeseCardSlot.Clear();
            m_spiceardSlot.Clear();
            m_strawberryCardSlot.Clear();
            updateAllSlots(false);
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].clubAllCards();
            }
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].spreadAllCards();
            }
        }
    }
    
    /// <summary>
    /// Sorts chefs into the five ingredient slot lists and initializes each stack. Outside special
    /// events every unlocked chef is used. In special events the event's chef list is used, plus
    /// max-upgraded chefs when the event type is not 0. A type with no cards gets one card for its
    /// lowest-unlock-level locked chef.
    /// </summary>
    void updateAllSlots(bool reset = true)
    {
        List<int> availableChefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
        //All unlocked chefs
        List<int> unlockedChefs = new List<int>();
        List<int> unassignedChefsWithMotorCycle = new List<int>();

        // A null chef id list leaves both the unlocked and the locked lists empty, so every stack
        // gets only a locked placeholder.
        if (availableChefIds != null)
        {
            for (int i = 0; i < availableChefIds.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(availableChefIds[i]))
                {
                    unlockedChefs.Add(availableChefIds[i]);
                }
            }
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Each event entry is expected to be a dictionary with a chef_type value. Entries that
            // are not dictionaries, or whose id is -1, are skipped.
            List<object> chefDatas = (List<object>)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
            int chefDataCount = chefDatas.Count;
            List<int> chefIdsToMatchIngredientType = new List<int>();

            for(int i = 0; i < chefDataCount; i++)
            {
                Dictionary<string, object> chefData = chefDatas[i] as Dictionary<string, object>;
                if (chefData != null)
                {
                    int chefId = Convert.ToInt32(chefData["chef_type"]);
                    if (chefId != -1)
                    {
                        chefIdsToMatchIngredientType.Add(chefId);
                    }
                }
            }

            
            // Unlocked chefs that IsChefMaxUpgradedForSpecialEvent accepts are candidates for
            // extra use in the event.
            List<int> chefIdsWithMotorCycle = new List<int>();
            for (int i = 0; i < unlockedChefs.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsChefMaxUpgradedForSpecialEvent(unlockedChefs[i]))
                {
                    chefIdsWithMotorCycle.Add(unlockedChefs[i]);
                }
            }


            for (int i = 0; i < chefIdsWithMotorCycle.Count; i++)
            {
                bool isChefIdAlreadyAssigned = false;

                for (int j = 0; j < chefIdsToMatchIngredientType.Count; j++)
                {
                    if (chefIdsWithMotorCycle[i] == chefIdsToMatchIngredientType[j])
                    {
                        isChefIdAlreadyAssigned = true;
                        break;
                    }
                }
                // A candidate that the event data does not already list is recorded as unassigned.
                // When the event type is not 0 it is also added to the chefs placed into stacks.
                if (!isChefIdAlreadyAssigned)
                {
                    if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) != 0)
                    {
                        chefIdsToMatchIngredientType.Add(chefIdsWithMotorCycle[i]);
                    }
                    unassignedChefsWithMotorCycle.Add(chefIdsWithMotorCycle[i]);
                }
            }

            // Each chosen id goes into the slot list for its own ingredient type. An event chef
            // list with the same id twice would add two cards.
            for (int i = 0; i < chefIdsToMatchIngredientType.Count; i++)
            {
                IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefIdsToMatchIngredientType[i], ChefParam.eIngredientType));
                addChefToTheSlot(chefIdsToMatchIngredientType[i], inType);

            }


        }
        else
        {
            // Regular levels place every unlocked chef into its ingredient slot, in the order
            // GetAllChefIds returns them.
            for (int i = 0; i < unlockedChefs.Count; i++)
            {
                IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(unlockedChefs[i], ChefParam.eIngredientType));
                addChefToTheSlot(unlockedChefs[i], inType);
            }
        }

        // now storing the lockedChefs

        List<int> lockedChefIds = new List<int>();

        // Locked chefs are gathered so that a stack with no unlocked chef can still show which
        // chef unlocks next.
        if (availableChefIds != null)
        {
            for (int i = 0; i < availableChefIds.Count; i++)
            {
                if (!RYChefDetailManager.SharedInstance().IsCharacterUnlocked(availableChefIds[i]))
                {
                    lockedChefIds.Add(availableChefIds[i]);
                }
            }
        }

        List<int> lockedCharacterIds = new List<int>();

        // The order here sets the order of lockedCharacterIds: index 0 meat, 1 fruits, 2 veggies,
        // 3 milk products, 4 spices. The IntializeStack calls below depend on this order.
        IngredientsType[] ingredientTypes = new IngredientsType[5] { IngredientsType.eMeat, IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eMilkProducts, IngredientsType.eSpices };

        for (int j = 0; j < ingredientTypes.Length; j++)
        {
            List<int> sameIngredientTypeChefs = new List<int>();
            for (int i = 0; i < lockedChefIds.Count; i++)
            {
                if (Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(lockedChefIds[i], ChefParam.eIngredientType)) == (int)ingredientTypes[j])
                {
                    sameIngredientTypeChefs.Add(lockedChefIds[i]);
                }
            }
            // The result stays -1 when no locked chef has this ingredient type, and -1 is still
            // added so the indices stay aligned.
            int chefIdToAssign = -1;
            int lowestLockLevel = int.MaxValue;
            if (sameIngredientTypeChefs.Count > 0)
            {
                // Each pass compares chefs against the lowest unlock level found so far and keeps
                // that chef as the candidate; of chefs with the same level the first in the list
                // is kept. For example, three locked meat chefs with unlock levels 20, 10 and 30
                // give chef index 1 (level 10) as the final assignment.
                for (int k = sameIngredientTypeChefs.Count - 1; k >= 0; k--)
                {
                    IngredientsType inType = ((IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(sameIngredientTypeChefs[k], ChefParam.eIngredientType)));
                    int lockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(sameIngredientTypeChefs[k], ChefParam.eChefUnlockLevel));
                    if (lockLevel <= lowestLockLevel)
                    {
                        lowestLockLevel = lockLevel;
                        chefIdToAssign = sameIngredientTypeChefs[k];
                    }
                    for (int i = k - 1; i >= 0; i--)
                    {
                        IngredientsType inType1 = ((IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(sameIngredientTypeChefs[i], ChefParam.eIngredientType)));
                        int lockLevel1 = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(sameIngredientTypeChefs[i], ChefParam.eChefUnlockLevel));
                        if (inType == inType1)
                        {
                            if (lockLevel1 <= lowestLockLevel)
                            {
                                lowestLockLevel = lockLevel1;
                                chefIdToAssign = sameIngredientTypeChefs[i];
                            }
                        }
                    }
                }
            }
            lockedCharacterIds.Add(chefIdToAssign);

        }

        // In special events each stack also gets a flag. It starts true and becomes false when the
        // stack's ingredient type appears among the chefs available for the event or the
        // unassigned max-upgraded chefs.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            List<int> chefIdsWithMotorCycle = RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse();
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                if (Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) != 0)
                {
                    for (int i = 0; i < unassignedChefsWithMotorCycle.Count; i++)
                    {
                        chefIdsWithMotorCycle.Add(unassignedChefsWithMotorCycle[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < unassignedChefsWithMotorCycle.Count; i++)
                {
                    chefIdsWithMotorCycle.Add(unassignedChefsWithMotorCycle[i]);
                }
            }

            int sameIngredientTypeChefsCount = chefIdsWithMotorCycle.Count;
            // Flag indices match stack indices, not the ingredientTypes order: meat clears
            // flags[4], fruits flags[1], veggies flags[2], milk products flags[3], spices
            // flags[0].
            bool[] flags = {
                    true,
                    true,
                    true,
                    true,
                    true
                };

            for (int i = 0; i < sameIngredientTypeChefsCount; i++)
            {
                var inType = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefIdsWithMotorCycle[i], ChefParam.eIngredientType));
                switch (inType)
                {
                    case (short)IngredientsType.eMeat:
                        flags[4] = false;
                        break;
                    case (short)IngredientsType.eFruits:
                        flags[1] = false;
                        break;
                    case (short)IngredientsType.eVeggies:
                        flags[2] = false;
                        break;
                    case (short)IngredientsType.eMilkProducts:
                        flags[3] = false;
                        break;
                    case (short)IngredientsType.eSpices:
                        flags[0] = false;
                        break;
                }
            }

            // Each stack gets its slot list when the list is non-empty, with its real count.
            // Otherwise it gets a one-card list holding the locked chef from lockedCharacterIds
            // and a count of 0. For example, no unlocked meat chef gives stack 4 the cheapest
            // locked meat chef with count 0.
            m_cardStacks[4].IntializeStack(((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[0], IngredientsType.eMeat) }), m_meatCardSlot.Count, IngredientsType.eMeat, reset ? 1 : 0, flags[4]);
            m_cardStacks[1].IntializeStack(((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[1], IngredientsType.eFruits) }), m_strawberryCardSlot.Count, IngredientsType.eFruits, reset ? 1 : 0, flags[1]);
            m_cardStacks[2].IntializeStack(((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[2], IngredientsType.eVeggies) }), m_bracolliCardSlot.Count, IngredientsType.eVeggies, reset ? 1 : 0, flags[2]);
            m_cardStacks[3].IntializeStack(((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[3], IngredientsType.eMilkProducts) }), m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, reset ? 1 : 0, flags[3]);
            m_cardStacks[0].IntializeStack(((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[4], IngredientsType.eSpices) }), m_spiceardSlot.Count, IngredientsType.eSpices, reset ? 1 : 0, flags[0]);
        }
        else
        {
            // Same pairing of stacks, slot lists and locked placeholders as above, without the
            // special-event flag.
            m_cardStacks[4].IntializeStack(((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[0], IngredientsType.eMeat) }), m_meatCardSlot.Count, IngredientsType.eMeat, reset ? 1 : 0);
            m_cardStacks[1].IntializeStack(((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[1], IngredientsType.eFruits) }), m_strawberryCardSlot.Count, IngredientsType.eFruits, reset ? 1 : 0);
            m_cardStacks[2].IntializeStack(((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[2], IngredientsType.eVeggies) }), m_bracolliCardSlot.Count, IngredientsType.eVeggies, reset ? 1 : 0);
            m_cardStacks[3].IntializeStack(((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[3], IngredientsType.eMilkProducts) }), m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, reset ? 1 : 0);
            m_cardStacks[0].IntializeStack(((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(lockedCharacterIds[4], IngredientsType.eSpices) }), m_spiceardSlot.Count, IngredientsType.eSpices, reset ? 1 : 0);
        }

        

    }

    /// <summary>
    /// Builds a card for one chef from its stored name key, evolve and upgrade levels, booster
    /// range, and booster type mapped to the ingredient booster of the same name. It only returns
    /// the card; updateAllSlots uses it for the locked placeholder of an empty stack.
    /// </summary>
    RYChefCard createCardById(int chefId, IngredientsType inType)
    {

        string chefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
        int chefEvolvelevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int chefUpgradelevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int range = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, chefUpgradelevel, chefEvolvelevel);
        IngredientBoosters booster;
        // Unknown booster type values give eNone, as does ChefBoostersType.eNone.
        switch (Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType)))
        {
            case (int)ChefBoostersType.eNone:
                booster = IngredientBoosters.eNone;
                break;
            case (int)ChefBoostersType.eHorizontalBooster:
                booster = IngredientBoosters.eHorizontalBooster;
                break;
            case (int)ChefBoostersType.eVerticalBooster:
                booster = IngredientBoosters.eVerticalBooster;
                break;
            case (int)ChefBoostersType.eConverterBooster:
                booster = IngredientBoosters.eConverterBooster;
                break;
            case (int)ChefBoostersType.e3MovesBooster:
                booster = IngredientBoosters.e3MovesBooster;
                break;
            case (int)ChefBoostersType.eBomberBooster:
                booster = IngredientBoosters.eBomberBooster;
                break;
            case (int)ChefBoostersType.eCrossBlaster:
                booster = IngredientBoosters.eCrossBlaster;
                break;
            case (int)ChefBoostersType.eMultipleIngredientConverter:
                booster = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case (int)ChefBoostersType.ePestBuster:
                booster = IngredientBoosters.ePestBuster;
                break;
            case (int)ChefBoostersType.eExtraMatchBooster:
                booster = IngredientBoosters.eExtraMatchBooster;
                break;
            case (int)ChefBoostersType.eIngredientRotator:
                booster = IngredientBoosters.eIngredientRotator;
                break;
            case (int)ChefBoostersType.eDiagonalBooster:
                booster = IngredientBoosters.eDiagonalBooster;
                break;
            case (int)ChefBoostersType.eMagicalHatBooster:
                booster = IngredientBoosters.eMagicalHatBooster;
                break;
            case (int)ChefBoostersType.eElfBooster:
                booster = IngredientBoosters.eElfBooster;
                break;
            default:
                booster = IngredientBoosters.eNone;
                break;
        }
        return new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(chefName), chefEvolvelevel, booster, inType, range);
    }

    /// <summary>
    /// Builds a card exactly as createCardById does, then appends it to the slot list for inType. A
    /// type outside the five listed cases creates the card but adds it nowhere.
    /// </summary>
    void addChefToTheSlot(int chefId,IngredientsType inType,bool lockedChef=false)
    {
        string chefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
        int chefEvolvelevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int chefUpgradelevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int range = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, chefUpgradelevel, chefEvolvelevel);
        IngredientBoosters booster;
        switch (Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType)))
        {
            case (int)ChefBoostersType.eNone:
                booster = IngredientBoosters.eNone;
                break;
            case (int)ChefBoostersType.eHorizontalBooster:
                booster = IngredientBoosters.eHorizontalBooster;
                break;
            case (int)ChefBoostersType.eVerticalBooster:
                booster = IngredientBoosters.eVerticalBooster;
                break;
            case (int)ChefBoostersType.eConverterBooster:
                booster = IngredientBoosters.eConverterBooster;
                break;
            case (int)ChefBoostersType.e3MovesBooster:
                booster = IngredientBoosters.e3MovesBooster;
                break;
            case (int)ChefBoostersType.eBomberBooster:
                booster = IngredientBoosters.eBomberBooster;
                break;
            case (int)ChefBoostersType.eCrossBlaster:
                booster = IngredientBoosters.eCrossBlaster;
                break;
            case (int)ChefBoostersType.eMultipleIngredientConverter:
                booster = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case (int)ChefBoostersType.ePestBuster:
                booster = IngredientBoosters.ePestBuster;
                break;
            case (int)ChefBoostersType.eExtraMatchBooster:
                booster = IngredientBoosters.eExtraMatchBooster;
                break;
            case (int)ChefBoostersType.eIngredientRotator:
                booster = IngredientBoosters.eIngredientRotator;
                break;
            case (int)ChefBoostersType.eDiagonalBooster:
                booster = IngredientBoosters.eDiagonalBooster;
                break;
            case (int)ChefBoostersType.eMagicalHatBooster:
                booster = IngredientBoosters.eMagicalHatBooster;
                break;
            case (int)ChefBoostersType.eElfBooster:
                booster = IngredientBoosters.eElfBooster;
                break;
            default:
                booster = IngredientBoosters.eNone;
                break;
        }
        RYChefCard newChefCard = new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(chefName), chefEvolvelevel, booster, inType, range);


        switch (inType)
        {
            case IngredientsType.eFruits:
                m_strawberryCardSlot.Add(newChefCard);
                break;

            case IngredientsType.eMeat:
                m_meatCardSlot.Add(newChefCard);
                break;


            case IngredientsType.eVeggies:
                m_bracolliCardSlot.Add(newChefCard);
                break;

            case IngredientsType.eMilkProducts:
                m_cheeseCardSlot.Add(newChefCard);
                break;

            case IngredientsType.eSpices:
                m_spiceardSlot.Add(newChefCard);
                break;
        }
    }

    /// <summary>
    /// Shuffles the clicked stack unless it is already shuffling or the popup is leaving for
    /// gameplay. In special events with event type 0 the click does nothing at all. In every other
    /// case the analytics team-changed flag is set, even when the shuffle is skipped.
    /// </summary>
    public void onCardStackClick(int index)
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            if (Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) != 0)
            {
                if (!m_cardStacks[index].SHUFFLING &&  takeToGamePlay == false)
                {
                    m_cardStacks[index].Shuffle(delegate (int id)
                    {
                    });
                }
                RYAnalyticsEventManager.SharedInstance().m_isChefTeamChanged = true;
            }
        }
        else
        {
            if (!m_cardStacks[index].SHUFFLING && takeToGamePlay == false)
            {
                m_cardStacks[index].Shuffle(delegate (int id)
                {
               });
            }
            RYAnalyticsEventManager.SharedInstance().m_isChefTeamChanged = true;
        }
    }

    /// <summary>
    /// Resets the special-event manager or the regular chunk manager, whichever matches this
    /// screen, before switching to the game scene.
    /// </summary>
    void TakeToGamePlay()
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            RYSpecialEventManager.SharedInstance().ResetValues();
        }
        else
        {
            RYChunkManager.SharedInstance().ResetValues();
        }

        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene);

    }


    
    /// <summary>
    /// Order matters here. The gamePlay callback data must be set before
    /// base.OnDialogueExitAnimationCompleted hands it to the caller. The selected chefs are stored
    /// before the game scene is requested. The slot lists are cleared last, after the stacks have
    /// been read.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        //comminication Back
        if (takeToGamePlay)
        {
            Dictionary<string, object> mOtherData = new Dictionary<string, object>();
            mOtherData.Add("gamePlay", 1);
            SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, mOtherData));
        }

        // Runs on every exit, including the back button, so the last selection is saved even when
        // no level starts.
        selectedChefs();

        base.OnDialogueExitAnimationCompleted();

        if (takeToGamePlay)
        {
            TakeToGamePlay();
        }

        m_strawberryCardSlot.Clear();
        m_bracolliCardSlot.Clear();
        m_cheeseCardSlot.Clear();
        m_spiceardSlot.Clear();
        m_meatCardSlot.Clear();
    }

    public override void OnDialogueExitAnimationStarted()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01, false, 0, 1f, 1f);
        base.OnDialogueExitAnimationStarted();
    }


    /// <summary>
    /// Saves each stack's selected chef to PlayerPrefs under a per-stack key, skipping -1. It then
    /// tells the player which chefs to use. In special events with event type 0 the event's
    /// available chefs are used instead of the stacks' selections, and both special-event branches
    /// pass true as the objectives flag.
    /// </summary>
    private void selectedChefs()
    {
        List<int> chefIds = new List<int>();

        for (int i = 0; i < 5; i++)
        {
            int chefId = m_cardStacks[i].SELECTED_CHEF_ID;

            // The keys follow stack indices 0 to 4, so changing the order of m_cardStacks changes
            // what each key holds.
            switch (i)
            {
                case 0:
                    if (chefId != -1)
                        PlayerPrefs.SetInt("brown_chef", chefId);
                    break;
                case 1:
                    if (chefId != -1)
                        PlayerPrefs.SetInt("red_chef", chefId);
                    break;
                case 2:
                    if (chefId != -1)
                        PlayerPrefs.SetInt("green_chef", chefId);
                    break;
                case 3:
                    if (chefId != -1)
                        PlayerPrefs.SetInt("yellow_chef", chefId);
                    break;
                case 4:
                    if (chefId != -1)
                        PlayerPrefs.SetInt("pink_chef", chefId);
                    break;
            }

            if (chefId != -1)
                chefIds.Add(chefId);
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            bool chefsUsedForObjectivesSelected;
            if (Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 0)
            {
                chefsUsedForObjectivesSelected = true;
                RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse(), chefsUsedForObjectivesSelected);
            }
            else
            {
                chefsUsedForObjectivesSelected = true;
                RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(chefIds, chefsUsedForObjectivesSelected);
            }
        }
        else
        {
            bool chefsUsedForObjectivesSelected = false;
            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(chefIds, chefsUsedForObjectivesSelected);
        }
        
    }

    /// <summary>
    /// Ignored while the tutorial chef is animating or while leaving for gameplay. Otherwise it
    /// stops all shuffles and ends any tutorial before the base close.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (!m_tutorialAnimating && !takeToGamePlay)
        {
            if (m_isFromAutoPopUp)
            {
                // The level map lookup may fail when no such screen is in the hierarchy. The
                // exception is swallowed and lm stays null, so the pre-pointer checks are just
                // skipped.
                RYLevelMapScreen lm = null;
                try
                {
                    lm = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
                }
                catch
                {

                }
                if (lm != null)
                {
                    lm.PrePointerChecks();
                }

            }
            
            for(int i = 0; i < m_cardStacks.Length; i++)
            {
                m_cardStacks[i].stopShuffling();
            }
            RYTutorialManager.SharedInstance().EndTutorial(false);
            base.OnBackButtonClick();
        }
    }
    
    /// <summary>
    /// The level-3 tutorial finish. It hides the hand and stack 2's selected chef card, pops the
    /// stacks in if the popup is active, and flies the tutorial chef model onto stack 2. The id
    /// argument is not read.
    /// </summary>
    void forcedTutorialClosed(int id)
    {
        mTutorialHand.SetActive(false);
        // The card stays hidden until chefAnimationCompleted shows it again, so the flying chef
        // model seems to land in its place.
        m_cardStacks[2].SELECTED_CHEF.gameObject.SetActive(false);
        if (this.gameObject.activeSelf)
        {
            m_tutorialAnimating = true;
            m_teamSelectionPart.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].gameObject.transform.localScale = new Vector3(1, 0, 1);
            }
            popUpAllCards();
        }
        moveTutorialChef();
    }

    /// <summary>
    /// Hides the tutorial dialogue, starts the booster animation on the tutorial chef, and moves
    /// the chef along a three-point path onto stack 2. When the path ends, chefAnimationCompleted
    /// runs.
    /// </summary>
    void moveTutorialChef()
    {
        RYTutorialInterface tutorialInterface = RYUserInterfaceManager.SharedInstance().mTutorials;
        TutorialUIRelatedData m_data = new TutorialUIRelatedData(TutorialScreenCommand.eHideElements, new List<TutorialElements> { TutorialElements.eTutorialDialogue });
        tutorialInterface.UpdateDetails(m_data);
        
        TutorialUIRelatedData m_data1 = new TutorialUIRelatedData(TutorialScreenCommand.eAnimateChef, new List<object> { ChefAnimationStatus.eBoosterAnim, false });
        RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(m_data1);
        Vector3[] wayPoints = new Vector3[3] { tutorialInterface.mChefModel.gameObject.transform.position, Vector3.zero, m_cardStacks[2].transform.position + new Vector3(0, 0.5f) };
        // The middle waypoint is halfway across and 0.5 above the higher end. For example, a start
        // at (0, -2) and a target at (2, 1.5) give (1, 2.0), so the chef arcs over.
        wayPoints[1] = new Vector3((wayPoints[0].x + wayPoints[2].x)/2f, ((wayPoints[0].y > wayPoints[2].y ? wayPoints[0].y : wayPoints[2].y) + 0.5f));
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01, false, 0f, 1f, 1f);
        // The 0.8 second path and the scale-down with 0.4 second delay over 0.4 seconds both end
        // at 0.8 seconds.
        tutorialInterface.mChefModel.gameObject.transform.DOPath(wayPoints, 0.8f, PathType.Linear).OnComplete(chefAnimationCompleted);
        (tutorialInterface.mChefModel.gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.4f)).SetDelay(0.4f);
    }

    /// <summary>
    /// Ends the chef flight. It marks the tutorial step as executed, shows the real card on stack
    /// 2, and after 0.7 seconds leaves for gameplay through getInGameScene.
    /// </summary>
    void chefAnimationCompleted()
    {
        m_tutorialAnimating = false;
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
        m_cardStacks[2].SELECTED_CHEF.gameObject.SetActive(true);
        StartCoroutine(getInGameScene());
    }

    IEnumerator getInGameScene()
    {
        yield return new WaitForSeconds(0.7f);
        takeToGamePlay = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        StartCoroutine(exitTeamSelectionUI());
    }

    /// <summary>
    /// With takeToGamePlay set, the stacks play their chef animation and the exit waits 1 second;
    /// otherwise it waits 0.1 seconds. base.OnBackButtonClick is called directly because this
    /// class's override does nothing while takeToGamePlay is true.
    /// </summary>
    IEnumerator exitTeamSelectionUI()
    {
        
        if (takeToGamePlay)
        {

            for (int i = 0; i < 5; i++)
            {               
                m_cardStacks[i].animateChefs();
            }
            yield return new WaitForSeconds(1f);
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            base.OnBackButtonClick();
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            base.OnBackButtonClick();
        }
    }
    /// <summary>
    /// True only when a tutorial is current and the level is exactly 3, which selects the scripted
    /// chef flight in OnRustUpButton.
    /// </summary>
    bool isTutorialIsRunning()
    {
        bool status = false;
        if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
            {
                status = true;
            }
        }
        return status;
    }

    /// <summary>
    /// The tween id lets OnDialogueEntryAnimationStarted kill this scale-down if the popup opens
    /// again while it is still running.
    /// </summary>
    void scaleDownButton()
    {
        m_playButtonPart.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBounce).SetId("rustleUpButtonAnim");
    }

    /// <summary>
    /// Play button handler. It only acts once, because takeToGamePlay is set at once and checked on
    /// entry. Outside the level-3 tutorial it goes straight to exitTeamSelectionUI; during it, the
    /// chef flight runs first and the exit follows from chefAnimationCompleted.
    /// </summary>
    public void OnRustUpButton()
    {
        if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            RYSpecialEventManager.SharedInstance().ANIMATE_LAST_UNLOCKED_APPIANCE = false;
        }
        if (!takeToGamePlay)
        {
            // In both branches the analytics click event is sent once, with the current level.
            if (!isTutorialIsRunning())
            {
                takeToGamePlay = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
                StartCoroutine(exitTeamSelectionUI());
            }
            else
            {
                // takeToGamePlay is set before the chef flight so stack clicks and back presses
                // are ignored for the whole sequence.
                takeToGamePlay = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
                forcedTutorialClosed(0);
                scaleDownButton();
            }
            RYAnalyticsEventManager.SharedInstance().PlayClickOnTeamSelection(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
           
        }

    }
   

    /// <summary>
    /// Raises the team selection header by the height of the tallest middle stack. It takes the
    /// maximum TOTAL_CARDS of stacks 1, 2 and 3 and maps it to a fixed y. For example, counts 2, 4
    /// and 1 give 4, which is y 210 on low-end devices and 234 otherwise. Counts above 5 fall back
    /// to the value for 0.
    /// </summary>
    void positionTeamSelectionText()
    {
        int callStackLength = m_cardStacks[1].TOTAL_CARDS;
        callStackLength = (callStackLength <= m_cardStacks[2].TOTAL_CARDS) ? m_cardStacks[2].TOTAL_CARDS : callStackLength;
        callStackLength = (callStackLength <= m_cardStacks[3].TOTAL_CARDS) ? m_cardStacks[3].TOTAL_CARDS : callStackLength;
        var position = m_teamSelectionText.gameObject.transform.localPosition;
        if (RYUtilities.IS_LOW_END == true)
        {
            switch (callStackLength)
            {
                case 0:
                    position.y = 170;
                    break;
                case 1:
                    position.y = 180;
                    break;
                case 2:
                    position.y = 190;
                    break;
                case 3:
                    position.y = 200;
                    break;
                case 4:
                    position.y = 210;
                    break;
                case 5:
                    position.y = 220;
                    break;
                default:
                    position.y = 170;
                    break;
            }
        }
        else
        {
            switch (callStackLength)
            {
                case 0:
                    position.y = 194;
                    break;
                case 1:
                    position.y = 204;
                    break;
                case 2:
                    position.y = 214;
                    break;
                case 3:
                    position.y = 224;
                    break;
                case 4:
                    position.y = 234;
                    break;
                case 5:
                    position.y = 274.8f;
                    break;
                default:
                    position.y = 194;
                    break;
            }
        }
        m_teamSelectionText.gameObject.transform.localPosition = position;
    }

    /// <summary>
    /// Opens the Facebook login popup unless an invite is loading or the popup is leaving for
    /// gameplay. OnPopUpClosed handles what the login popup returns.
    /// </summary>
    public void OnClickFacebookLogin()
    {
        if (!m_isLoadingEnabled && takeToGamePlay == false)
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 3);
        }
    }

    /// <summary>
    /// When the login popup reports fbLoginClose equal to 1, the login button is hidden and the
    /// social area is rebuilt, which shows the leaderboard if the player is now logged in.
    /// </summary>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> data = inData.mOtherData as Dictionary<string, object>;
            if (data.ContainsKey("fbLoginClose") && Convert.ToInt32(data["fbLoginClose"]) == 1)
            {
                m_loginButton.SetActive(false);
                InitializeHighScore();
            }
        }
    }

    /// <summary>
    /// Shows the spinner, checks for internet, and then either opens the Facebook invite flow or
    /// shows the no-network dialog. Both paths turn the spinner off again. A successful invite
    /// response is reported to analytics.
    /// </summary>
    public void OnClickFBInviteButton()
    {
        Debug.Log("kelo-RYTeamSelectionUserInterface-OnClickFBInviteButton");
        
        if (!m_isLoadingEnabled && takeToGamePlay == false)
        {
            EnableLoading(true);
            StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet(delegate (bool isNetworkAvailable)
            {
                if (isNetworkAvailable)
                {
                    RYFacebookManager.SharedInstance().InviteFriends(delegate (bool responce, int invite_count)
                    {
                        EnableLoading(false);

                        if (responce == true)
                        {
                            RYAnalyticsEventManager.SharedInstance().FacebookInvite();
                        }

                    });
                }
                else
                {
                    EnableLoading(false);
                    displayNoNetworkDialogue();
                }
            }));
        }
    }

    /// <summary>
    /// Sets the flag that blocks login and invite clicks, and swaps the invite content for the
    /// spinners.
    /// </summary>
    void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_loadingObjOuter.SetActive(enable);
        m_loadingObjInner.SetActive(enable);
        m_inviteContentOuter.SetActive(!enable);
        m_inviteContentInner.SetActive(!enable);

        // Existing rotation tweens are killed first, so enabling twice does not stack two endless
        // rotations on the same transform.
        DOTween.Kill(m_loadingObjOuter.transform, false);
        DOTween.Kill(m_loadingObjInner.transform, false);

        if (enable)
        {
            // Each loop turns the spinner a further -360 degrees around Z over 1 second, repeating
            // forever until the next EnableLoading call kills it.
            m_loadingObjOuter.transform.DORotate(new Vector3(0f, 0f, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
            m_loadingObjInner.transform.DORotate(new Vector3(0f, 0f, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
        }

    }
    
    /// <summary>
    /// Logged-in players get the friends leaderboard. Others get the connect button, the
    /// play-with-friends text and the jumping social gift animation, with the scroll view and
    /// invite button hidden.
    /// </summary>
    void InitializeHighScore()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            m_playwithFriendsText.gameObject.SetActive(false);
            DisplayLeaderBoard();
        }
        else
        {
            m_scrollRect.gameObject.SetActive(false);
            m_inviteButton.SetActive(false);
            m_loginButton.SetActive(true);

            m_playwithFriendsText.gameObject.SetActive(true);
            m_connectText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
            m_playwithFriendsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");



            m_spineUISocialGift.gameObject.SetActive(true);

            m_spineUISocialGift.AssignSocialGiftUIProperties();
            m_spineUISocialGift.PlayJumpAnimation(null);
        }
    }

    /// <summary>
    /// Loads the friends leaderboard. A failed request, no network or an empty list shows the
    /// invite button. A non-empty list is copied and turned into cells. Profile pictures arrive
    /// later through AssignProfilePics.
    /// </summary>
    void DisplayLeaderBoard()
    {
        Debug.Log("kelo--RYTeamSelectionUserInterface--DisplayLeaderBoard");
        // Removing before adding keeps exactly one subscription even when the leaderboard is
        // loaded more than once.
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;
        EnableHighScoreLoading(true);
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet(delegate (bool isNetworkAvailable)
        {
            if (isNetworkAvailable)
            {
                RYSocialItemManager.SharedInstance().GetUserLeaderboard(delegate (bool response, List<RYLeaderboardFriendInfo> friendInfo)
                {
                    EnableHighScoreLoading(false);
                    if (response == false)
                    {
                        // The null checks on m_inviteButton guard callbacks that may arrive after
                        // the popup's objects are gone.
                        if (m_inviteButton != null)
                        {
                            m_inviteButton.SetActive(true);
                            m_scrollRect.gameObject.SetActive(false);
                        }
                    }
                    else 
                    {
                        if (m_inviteButton != null)
                        {
                            m_horizontalLayoutGroup.spacing = 0;
                            if (friendInfo.Count > 0)
                            {
                                m_scrollRect.gameObject.SetActive(true);
                                m_inviteButton.SetActive(false);

                                CreateCells(new List<RYLeaderboardFriendInfo>(friendInfo));
                            }
                            else
                            {
                                m_inviteButton.SetActive(true);
                                m_scrollRect.gameObject.SetActive(false);
                            }

                        }
                    }
                });
            }
            else
            {
                EnableHighScoreLoading(false);
                m_inviteButton.SetActive(true);
                m_scrollRect.gameObject.SetActive(false);
            }
        }));
    }

    /// <summary>
    /// The kill targets the transform the rotation is created on.
    /// </summary>
    void EnableHighScoreLoading(bool isEnable)
    {
        // The spinner is optional: with no image assigned, nothing happens. Otherwise it is shown
        // or hidden, and on enable it rotates -360 degrees per second forever.
        if (m_highScoreloading != null)
        {
            m_highScoreloading.gameObject.SetActive(isEnable);
            DOTween.Kill(m_highScoreloading.transform, false);
            if (isEnable)
            {
                m_highScoreloading.transform.DORotate(new Vector3(0f, 0f, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
            }
        }
    }

    /// <summary>
    /// Keeps the first entry for each Facebook id, in order. For example, ids A, B, A give A, B.
    /// Lists with zero or one entry are returned as the same instance without copying.
    /// </summary>
    List<RYLeaderboardFriendInfo> RemoveDuplicates(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        List<RYLeaderboardFriendInfo> dupliFreeInfo = new List<RYLeaderboardFriendInfo>();
        if (leaderbordFriendInfo.Count > 1)
        {
            for (int i = 0; i < leaderbordFriendInfo.Count; i++)
            {
                if (!dupliFreeInfo.Exists(a => a.GetFbId == leaderbordFriendInfo[i].GetFbId))
                {
                    dupliFreeInfo.Add(leaderbordFriendInfo[i]);
                }
            }
        }
        else
        {
            dupliFreeInfo = leaderbordFriendInfo;
        }
        return dupliFreeInfo;
    }

    /// <summary>
    /// Replaces all leaderboard cells with one per unique friend, ranked from 1 in list order.
    /// Scrolling stays disabled and the content is reset to the origin until
    /// SetInviteButtonPosition runs.
    /// </summary>
    void CreateCells(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        leaderbordFriendInfo = RemoveDuplicates(leaderbordFriendInfo);
        ClearAllFriendsCell();

        m_scrollRect.enabled = false;

        m_highScoreCellMainParent.localPosition = Vector3.zero;

        for (int i = 0, length = leaderbordFriendInfo.Count; i < length; i++)
        {
            RYUIScreenHighScoreCell newFriendCell = GameObject.Instantiate(m_highScoreCellPrefab) as RYUIScreenHighScoreCell;
            newFriendCell.transform.position = m_highScoreCellParentPanel.position;
            newFriendCell.transform.SetParent(m_highScoreCellParentPanel);
            newFriendCell.transform.localScale = Vector3.one;
            m_highScoreCellList.Add(newFriendCell);
            newFriendCell.InitializeCell(leaderbordFriendInfo[i], i + 1);
        }

        // Any earlier pending layout call is cancelled so only one runs. The call waits 0.2
        // seconds before reading rect widths for the new cells.
        this.CancelInvoke("SetInviteButtonPosition");
        Invoke("SetInviteButtonPosition", 0.2f);
    }

    /// <summary>
    /// Turns scrolling back on and sets the gap after the cells. When the content is at least as
    /// wide as the border the gap is 300. Otherwise the gap is the leftover width minus 50: a
    /// 900-wide border and 600-wide content give 250. The crown then moves onto the first-ranked
    /// cell.
    /// </summary>
    void SetInviteButtonPosition()
    {
        m_scrollRect.enabled = true;
        m_horizontalLayoutGroup.spacing = 0;
        float padding = 350f;
        float borderWidth = m_border.rect.width;
        float cellScrollWidht = m_highScoreCellMainParent.rect.width;

        if (cellScrollWidht >= borderWidth)
        {
            m_horizontalLayoutGroup.spacing = padding - 50;
        }
        else
        {
            m_horizontalLayoutGroup.spacing = (borderWidth - cellScrollWidht) - 50;
        }

        InnerInviteHideShow(true);

        // The crown is reparented onto the top cell at (100, 0) and scales up from the zero scale
        // set on entry.
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            m_goldenCrown.SetParent(m_highScoreCellList[0].gameObject.transform);
            m_goldenCrown.anchoredPosition = new Vector2(100,0);
            m_goldenCrown.gameObject.SetActive(true);
            m_goldenCrown.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Delivers a downloaded profile picture to every current cell whose FB_ID matches. Pictures
    /// for ids with no cell are ignored.
    /// </summary>
    void AssignProfilePics(string inFbId, Texture2D inPic)
    {
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            for (int i = 0; i < m_highScoreCellList.Count; i++)
            {
                RYUIScreenHighScoreCell temp = m_highScoreCellList[i] as RYUIScreenHighScoreCell;

                if (temp != null)
                {
                    if (inFbId != null && inFbId.Equals(temp.FB_ID))
                    {
                        temp.OnProfilePictureArrived(inPic);
                    }
                }
            }
        }



    }

    /// <summary>
    /// Destroys every current cell at once, from last to first, then empties the list so the crown
    /// and picture lookups cannot reach destroyed cells.
    /// </summary>
    void ClearAllFriendsCell()
    {
        m_scrollRect.enabled = false;
        m_highScoreCellMainParent.localPosition = Vector3.zero;
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            for (int i = m_highScoreCellList.Count - 1; i >= 0; i--)
            {
                DestroyImmediate(m_highScoreCellList[i].gameObject);
            }
            m_highScoreCellList.Clear();
        }
    }

    void InnerInviteHideShow(bool isShow)
    {
        m_inviteButtonContentHolder.SetActive(isShow);
    }

    /// <summary>
    /// Receives the opening data. On iPhone X it first applies fixed offsets to the social and
    /// high-score rects. It then sets the popup background alpha to 0.85 and records whether the
    /// level map opened this popup automatically.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mPlayWithFriendsRect.offsetMax = new Vector2(0, 15);
            mPlayWithFriendsRect.offsetMin = new Vector2(0, 30);

            mButtonConnect.offsetMax = new Vector2(0, 0);
            mButtonConnect.offsetMin = new Vector2(0, 45);

            mHighScoreBGPanel.offsetMax = new Vector2(311, -515);
            mHighScoreBGPanel.offsetMin = new Vector2(-311, -600);

            mSocialBGPanel.offsetMax = new Vector2(490, -590);
            mSocialBGPanel.offsetMin = new Vector2(-490, -910);

            mSocialObjBorder.offsetMax = new Vector2(0, 288);
            mSocialObjBorder.offsetMin = new Vector2(0, 268);

            mHighScoreBorder.offsetMax = new Vector2(0, -80);
            mHighScoreBorder.offsetMin = new Vector2(0, 145);
        }
        base.UpdateDetails(data);
        m_isFromAutoPopUp = false;
        RYUserInterfaceManager.SharedInstance().UpdatePopUpBgAlpha(0.85f);
        // m_isFromAutoPopUp becomes true only when the source is LevelMap and mOtherData converts
        // to true. Any other data leaves it false after the reset above.
        if (data != null)
        {
            UserInterfaceCommunicationData passingData = data as UserInterfaceCommunicationData;
            if (passingData.mSourceState == UserInterfaceStates.LevelMap)
            {
                if (passingData.mOtherData != null)
                {
                    if (Convert.ToBoolean(passingData.mOtherData) == true)
                    {
                        m_isFromAutoPopUp = true;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Opens the shared no-network alert, passing localization keys for the title and description.
    /// </summary>
    void displayNoNetworkDialogue()
    {
        Dictionary<string, object> mdata = new Dictionary<string, object>();
        mdata["alert_type"] = SimpleAlertTypes.eNoNetwork;
        mdata["title"] = "no_network_title";
        mdata["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(mdata);
    }

}
