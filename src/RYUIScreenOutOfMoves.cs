/*
 * Runs the pop-up shown when a level runs out of moves. It offers a gold-bar purchase of extra
 * moves, which can also bundle up to two boosters and a period of unlimited lives, plus an
 * optional paid level skip and a give-up path into the level-fail flow. When the entry animation
 * starts, InitializeScreen sets up music, the callout and the skip button; SetUpElements then
 * reads the out-of-moves config for the current purchase count and fills m_activeItems, which
 * DisplayElements lays out. The purchase and back handlers set m_isFiveMovesPurchased or
 * m_isGotoLevelFail and close through CloseEndGamePannel. OnDialogueExitAnimationCompleted reads
 * those flags after the exit animation to resume play or run OnGiveUpClicked, and the gold-bar
 * label stays in sync through a GameEventManager subscription held only while the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

/// <summary>
/// Class to create, handle and destroy the moves left pop-up out of moves
/// </summary>
public class RYUIScreenOutOfMoves : RYUserInterface
{
	#region INSPECTOR_PROPERTIES
	/// <summary>
	/// The skip button text
	/// </summary>    
	[SerializeField]

	private TextMeshProUGUI mSkipButtonText;

    /// <summary>
    /// Shows m_extraMovesCost, the gold-bar price of the extra-moves offer, set in SetUpElements
    /// from the config's gold_count entry.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_moveCost;
    /// <summary>
    /// The bob UI object
    /// </summary>
    [SerializeField]
    private RYSpineUIBOB m_rySpineUIBOB;
    /// <summary>
    /// The skip level button
    /// </summary>
    [SerializeField]
    private Button mSkipLevelButton;
    /// <summary>
    /// The Gray scale Image on buys button
    /// </summary>
    [SerializeField]
    private Image mSkipLevelButtonDisableImage;
    /// <summary>
    /// The skip button gray scale material
    /// </summary>
    [SerializeField]
    private Material m_grayScaleMaterial;
    /// <summary>
    /// The level skip amount text
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_LevelSkipAmountText;
    /// <summary>
    /// The gold bar count text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_goldBarCount;
    /// <summary>
    /// The skip level text line2.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_SkipLevelTextLine2;

    /// <summary>
    /// The m_warning call out.
    /// </summary>
    [SerializeField]
    private GameObject m_warningCallOut;

    /// <summary>
    /// The m_feature call out.
    /// </summary>
    [SerializeField]
    private GameObject m_featureCallout;

    /// <summary>
    /// The m_callout feature image.
    /// </summary>
    [SerializeField]
    private Image m_calloutFeatureImage;

    /// <summary>
    /// The m_close button.
    /// </summary>
    [SerializeField]
    private GameObject m_closeButton;

    /// <summary>
    /// The m_single credit holder.
    /// </summary>
    [Header("Single Credit")]

    [SerializeField]
    private GameObject m_singleCreditHolder;
    /// <summary>
    /// The m_single extra moves count.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_singleExtraMovesCountText;

    /// <summary>
    /// The m_multiple credit holder.
    /// </summary>
    [Header("Multiple Credit")]

    [SerializeField]
    private GameObject m_multipleCreditHolder;
    /// <summary>
    /// The m_plus text items.
    /// </summary>
    [SerializeField]
    private GameObject[] m_plusTextItems;

    /// <summary>
    /// The m_extra moves object.
    /// </summary>
    [SerializeField]
    private GameObject m_extraMovesObject;
    /// <summary>
    /// The m_multiple extra moves count.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_multipleExtraMovesCountText;
    /// <summary>
    /// The m_booster objects array.
    /// </summary>
    [SerializeField]
    private OutOfMovesBoosterCredit[] m_boosterObjectsArray;
    /// <summary>
    /// The m_unlimited lives object.
    /// </summary>
    [SerializeField]
    private GameObject m_unlimitedLivesObject;
    /// <summary>
    /// The m_unlimited lives duration text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_unlimitedLivesDurationText;
    /// <summary>
    /// Out of Moves Text
    /// </summary>
    [Header("Localization_Text")]
    [SerializeField]
    private TextMeshProUGUI m_outOfMovesText;
    /// <summary>
    /// The text of '5 extra moves'
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_add5movesToText;
    /// <summary>
    /// The m_play on text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_playOnText;
    /// <summary>
    /// The inner text of '+5 move'
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_extraMovesInnerText;
    /// <summary>
    /// The m_unlimited text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_unlimitedText;
    /// <summary>
    /// The m_warning text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_warningText;

    /// <summary>
    /// The m_callout text.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_calloutText;
	#endregion

    #region Private_Variables
    /// <summary>
    /// The m_active items.
    /// </summary>
    private List<GameObject> m_activeItems = new List<GameObject>();
    /// <summary>
    /// The moves add message.
    /// </summary>
    private string m_extraMovesdFormat;
    /// <summary>
    /// The m_booster to credit.
    /// </summary>

    private List<BoosterToCredit> m_boosterToCredit = new List<BoosterToCredit>();
    /// <summary>
    /// The m_extra moves count.
    /// </summary>
    private int m_extraMovesCount;
    /// <summary>
    /// The m_extra moves cost.
    /// </summary>
    private int m_extraMovesCost;
    /// <summary>
    /// The m_game play screen.
    /// </summary>
    private RYGamePlayScreen m_gamePlayScreen;

    /// <summary>
    /// The m_rect dimensions
    /// </summary>
    private float m_rectWidth;

    /// <summary>
    /// The m_moves quantity.
    /// </summary>
    private int m_movesQuantity;
    /// <summary>
    /// The m_is goto level fail.
    /// </summary>
    private bool m_isGotoLevelFail = false;
    /// <summary>
    /// The m_unlimited life duration.
    /// </summary>
    private int m_unlimitedLifeDuration;
    /// <summary>
    /// The m_unlimited lives available.
    /// </summary>
    private bool m_unlimitedLivesAvailable = false;
    /// <summary>
    /// The m_is five moves purchased.
    /// </summary>
    private bool m_isFiveMovesPurchased;
    #endregion

    #region Override_Properties
    /// <summary>
    /// Called when [enable] , when the attached object is in enabled state.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("debug--RYUIScreenOutOfMoves--OnEnable");
        // Removing the handler first keeps a single subscription, since adding the same handler
        // twice would make it run twice per event.
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
        // The event covers later balance changes; the current balance is written now so the label
        // is filled as soon as the screen appears.
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
        // The feature callout starts hidden on every enable; InitializeScreen shows it again only
        // when the callout rules pass.
        m_featureCallout.SetActive(false);
    }


    /// <summary>
    /// Called when [disable], when the attached object is in disabled state .
    /// </summary>
    private void OnDisable()
    {
        // Unsubscribing while disabled stops the hidden pop-up from updating its label and drops
        // the event's reference to this handler.
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
    }
    /// <summary>
    /// Updates the gold currency.
    /// </summary>
    /// <param name='totalGoldbars'>
    /// Total goldbars.
    /// </param>
    private void UpdateGoldCurrency(long totalGoldbars)
    {
        // updates local text as well
        if (m_goldBarCount != null)
        {
            // The n0 format gives a whole number with the current culture's group separators, for
            // example 12345 becomes 12,345 under an English culture.
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        }
    }

    #endregion

    #region methods

    /// <summary>
    /// Assigns the localized text.
    /// </summary>
    private void AssignLocalizedText()
    {
        // All labels are re-read on each showing, so they follow the current localization.
        m_outOfMovesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("out_of_moves");
        // Kept as a format string and not applied yet; SetUpElements passes it to string.Format
        // with the configured moves count, so this must run before SetUpElements.
        m_extraMovesdFormat = RYLocalizationManager.SharedInstance().getLocalizedString("add_{0}_moves_to");
        m_playOnText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_on");
        m_extraMovesInnerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("moves");
        m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
        m_warningText.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_out_of_move_alert");
    }
    /// <summary>
    /// Initializes the screen.
    /// </summary>
    private void InitializeScreen()
    {
        // Switches the background music to the out-of-moves track; OnAddFiveMovesBtnClick switches
        // back to the in-game track when moves are bought.
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_outofmoves, true, 0.0f, 0.6f);
        // Deactivating and reactivating the character object makes Unity call OnDisable and
        // OnEnable on its components, so it starts fresh on each showing.
        m_rySpineUIBOB.gameObject.SetActive(false);
        m_rySpineUIBOB.gameObject.SetActive(true);

        // Cleared on each showing so a purchase from an earlier showing does not resume play in
        // OnDialogueExitAnimationCompleted.
        m_isFiveMovesPurchased = false;

        // The game-play screen is looked up once and cached; later showings reuse it.
        if (m_gamePlayScreen == null)
        {
            m_gamePlayScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen>();
        }
        // Tells the game-play screen the pop-up is up and hides its moves panel;
        // CloseEndGamePannel shows the panel again on either way out.
        m_gamePlayScreen.OutOfMovesShown(true);
        m_gamePlayScreen.setMovesPanleVisibility(false);
        // show the bob icon
        m_rySpineUIBOB.AssignUIBOBProperties();
        // Reset so a skip or purchase closes without running the give-up flow; only
        // OnBackButtonClick leads CloseEndGamePannel to set it to true.
        m_isGotoLevelFail = false;
        // Must come before SetUpElements, which formats m_extraMovesdFormat.
        AssignLocalizedText();
        SetUpSkipButtonStates();
        int levelIndex = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        // Stored failures plus one counts the current failure, so a value of 1 means this is the
        // first time the player has failed this level.
        int levelFailCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(levelIndex) + 1;
        // Number of extra-moves purchases made so far, incremented in OnAddFiveMovesBtnClick; zero
        // means the player has never bought extra moves.
        int fivemoveFTUEDone = PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0);
        if (RYConfigManager.SharedInstance().CheckIfCalloutFeatureEnabled())
        {
            if (RYConfigManager.SharedInstance().CheckCalloutEnabledForLevel(levelIndex))
            {
                bool isCalloutRepeatationEnabled = RYConfigManager.SharedInstance().CheckForCalloutRepetition(levelIndex);
                // The callout shows when (the player has never bought extra moves or repetition is
                // on) and (this is the first failure or repetition is on). For example, with
                // repetition off, no purchases and one stored failure, levelFailCount is 2 and no
                // callout appears.
                if ((fivemoveFTUEDone < 1 || isCalloutRepeatationEnabled) && (levelFailCount == 1 || isCalloutRepeatationEnabled))
                {
                    // Shown first, then hidden again when the configured feature id is 0; the text
                    // and sprite are still assigned in that case.
                    m_featureCallout.SetActive(true);
                    int featureForCallOutID = RYConfigManager.SharedInstance().GetFeatureForCallout(levelIndex);
                    string calloutString = RYConfigManager.SharedInstance().GetFeatureCalloutString(levelIndex);
                    if (featureForCallOutID == 0)
                    {
                        m_featureCallout.SetActive(false);
                    }
                    m_calloutText.text = RYLocalizationManager.SharedInstance().getLocalizedString(calloutString);

                    // Ids 16 and 17 take their sprite from the level: 16 from
                    // GetWorldUnlockForFeatureCallout and 17 from the chef id configured for the
                    // level. Every other id, listed or not, looks up the sprite by the id itself.
                    switch (featureForCallOutID)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                        case 29:
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetFeatureCalloutSprite(featureForCallOutID);
                            break;
                        case 16:
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetWorldUnlockForFeatureCallout(levelIndex);
                            break;
                        case 17:
                            // The config returns an int that is cast to ChefType without a range
                            // check.
                            ChefType ctype = (ChefType)RYConfigManager.SharedInstance().GetChefIdForCalloutDisplay(levelIndex);
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().getChefDiscoverSprite(ctype);
                            break;
                        default:
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetFeatureCalloutSprite(featureForCallOutID);
                            break;
                    }

                }
            }
        }
        // Analytics and the AddGamePlayThrough entry are sent on every showing, whether or not the
        // callout appears.
        RYAnalyticsEventManager.SharedInstance().OutOfMoves(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("31");
        // Builds the offer last, after the localized format string has been loaded.
        SetUpElements();
    }
    /// <summary>
    /// Toggles the skip properties.
    /// </summary>
    /// <param name='inStatus'>
    /// If set to <c>true</c> in status.
    /// </param>
    private void ToggleSkipProperties(bool inStatus)
    {
        // With true, the button's active state is left as it is and only the gray material is
        // removed; with false, the button is hidden and the gray material applied.
        if (inStatus == false)
            mSkipLevelButton.gameObject.SetActive(inStatus);
        mSkipLevelButtonDisableImage.material = inStatus == false ? m_grayScaleMaterial : null;
    }
    /// <summary>
    /// Sets up skip button states.
    /// </summary>
    private void SetUpSkipButtonStates()
    {
        // All of these must hold for the skip option to appear: the level has no tutorial,
        // skipping is switched on in config, the player has at least one in-app purchase, the
        // player has reached the configured level, the level's replay count is 0, the failures
        // reach the configured limit, and this is not a special-event level.
        bool isConditionsFullFilled = RYConfigManager.SharedInstance().checkSkipButtonRequired() && RYUserConfigManager.SharedInstance().GetIAPCount() > 0;
        int skipShowLevelIndex = RYConfigManager.SharedInstance().getSkipButtonRequiredLevel();
        // Completed levels plus one; for example, 20 entries in LevelProgress give 21, which is
        // compared against the level from which the skip is offered.
        int lastPassedLevelIndex = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int currentLevelIndex = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(currentLevelIndex);
        int failedAttemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(currentLevelIndex);
        // failedAttemptCount counts stored failures only, so with a limit of 3 and two stored
        // failures the button stays hidden; a third stored failure shows it.
        int failureLimit = RYConfigManager.SharedInstance().FailedAttemptsForSkipLevelOption();
        if (!RYGridConfigManger.Instance().LevelHasTutorial() && (isConditionsFullFilled && lastPassedLevelIndex >= skipShowLevelIndex) && replayCount == 0 && failedAttemptCount >= failureLimit && !RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // The price is read again when the button is clicked, so the label and the charge both
            // come from getLevelSkipAmount.
            int skipLevelCost = RYConfigManager.SharedInstance().getLevelSkipAmount();
            m_LevelSkipAmountText.text = skipLevelCost.ToString();
            mSkipButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip");
            m_SkipLevelTextLine2.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip_this_level");
            ToggleSkipProperties(true);
        }
        else
        {
            ToggleSkipProperties(false);
        }
    }

    /// <summary>
    /// Resets the all global variables, when the state screen is set
    /// </summary>
    private void ResetAllGlobalVariables()
    {
        // Both lists are refilled on every showing; without clearing them, items and boosters from
        // the previous showing would be shown and credited again. m_extraMovesCost is not reset
        // here and keeps its last value when a config has no gold_count.
        m_activeItems.Clear();
        m_boosterToCredit.Clear();
        m_unlimitedLivesAvailable = false;
        m_unlimitedLifeDuration = 0;
        m_movesQuantity = 0;
    }
    /// <summary>
    /// Handles The click event for the button to skip a level
    /// </summary>
    public void OnClickSkipLevelButton()
    {
        // The balance is checked against the current configured price; nothing is charged when it
        // falls short.
        long userBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        int skipLevelCost = RYConfigManager.SharedInstance().getLevelSkipAmount();

        // For example, a balance of 50 against a cost of 60 opens the gold-bar shop, passing this
        // pop-up's state in the communication data.
        if (userBalance >= (long)skipLevelCost)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, userBalance - skipLevelCost, true);
            m_LevelSkipAmountText.text = skipLevelCost.ToString();
            // The incremented replay count is what SaveLevelProgress stores, and a non-zero count
            // keeps SetUpSkipButtonStates from offering the skip on this level again.
            int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // For skip level, the replay count gives the number of times the player has been gifted a skip. This is given each time a
            // player presses the skip button on a level
            replayCount++;
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(skipLevelCost, "skip_level_outofmoves");
            RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eSkipALevel);
            // Saves the level as progressed with the current score and the new replay count, then
            // writes play data, before the screen closes.
            RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replayCount, RYGamePlayer.SharedInstance().SCORE, 0, true, false);
            RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0.0f);
            // Calls the base close directly, not this class's OnBackButtonClick, so
            // m_isGotoLevelFail stays false and the level-fail flow does not run after the exit
            // animation; the game scene then goes straight to level complete.
            base.OnBackButtonClick();
            RYGameSceneManager.SharedInstance().OnSkipToLevelComplete();
            RYAnalyticsEventManager.SharedInstance().SkipLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, "out_of_moves");
        }
        else
        {
            UserInterfaceCommunicationData commData = new UserInterfaceCommunicationData(UserInterfaceStates.OutOfMovesPopUp,
                                                        AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, commData);
        }
    }
    /// <summary>
    /// Sets up elements.
    /// </summary>
    private void SetUpElements()
    {
        // Clears the last showing's state first, because every step below appends to m_activeItems
        // and m_boosterToCredit.
        ResetAllGlobalVariables();
        m_singleCreditHolder.SetActive(false);
        m_multipleCreditHolder.SetActive(false);
        // Only two booster slots are used, so the array must hold at least two entries.
        m_boosterObjectsArray[0].m_mainGameObject.SetActive(false);
        m_boosterObjectsArray[1].m_mainGameObject.SetActive(false);
        m_unlimitedLivesObject.gameObject.SetActive(false);
        // All plus separators start hidden; DisplayElements shows only the ones it places.
        for (int i = 0; i < m_plusTextItems.Length; i++)
        {
            m_plusTextItems[i].SetActive(false);
        }
        m_unlimitedLivesAvailable = RYUnlimitedLivesManager.SharedInstance().IsRobinHoodUnlimitedLivesAvailable();
        // The offer depends on MOVES_PURCHASE_COUNT, which OnAddFiveMovesBtnClick advances through
        // updateMovesPurchaseCount, so a later showing can bring a different move count, booster
        // set or price.
        Dictionary<string, object> outOfMovesConfig = RYGridConfigManger.Instance().getCurrentOutOfMovesConfig(RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT);
        if (outOfMovesConfig.ContainsKey("moves_count"))
        {
            // When present, the extra-moves item is first in m_activeItems, so it takes the
            // leftmost position.
            m_activeItems.Add(m_extraMovesObject);
            // Convert.ToInt32 accepts the boxed number whatever numeric type the parsed config
            // used.
            m_movesQuantity = System.Convert.ToInt32(outOfMovesConfig["moves_count"]);
            m_add5movesToText.text = string.Format(m_extraMovesdFormat, m_movesQuantity);
            m_singleExtraMovesCountText.text = "+" + m_movesQuantity.ToString();
            m_multipleExtraMovesCountText.text = "+" + m_movesQuantity.ToString();

            // Counts of 5 or less are white and larger counts use a yellow tint, so +5 is white
            // and +8 is yellow.
            m_multipleExtraMovesCountText.color = m_movesQuantity <= 5 ? Color.white : new Color(1.0f, 0.95f, 0.21f, 1.0f);
        }
        if (outOfMovesConfig.ContainsKey("boosters"))
        {
            // The as cast leaves boosterConfig null when the entry is not a string-keyed
            // dictionary, and then no boosters are offered.
            var boosterConfig = outOfMovesConfig["boosters"] as Dictionary<string, object>;
            if (boosterConfig != null)
            {
                List<OutOfMovesBoosterCredit> acitveBoosters = new List<OutOfMovesBoosterCredit>();
                int boosterIndexRef = 0;
                foreach (KeyValuePair<string, object> entry in boosterConfig)
                {
                    // Each key is a numeric booster id held as text and converted to
                    // VirtualPurchaseItems; its value is the count to credit.
                    VirtualPurchaseItems boosterType = (VirtualPurchaseItems)(System.Convert.ToInt32(entry.Key));
                    int boosterCount = System.Convert.ToInt32(entry.Value);
                    // Boosters with a zero or negative count, or that the player has not unlocked,
                    // are left out of both the display and the credit list.
                    if (boosterCount > 0 && RYUserConfigManager.SharedInstance().isBoosterUnlocked(boosterType))
                    {
                        m_boosterObjectsArray[boosterIndexRef].m_boosterImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(boosterType);
                        // A single booster shows no count label; two or more show it as x2, x3 and
                        // so on.
                        if (boosterCount > 1)
                        {
                            m_boosterObjectsArray[boosterIndexRef].m_boosterCount.text = "x" + boosterCount.ToString();
                        }
                        else
                        {
                            m_boosterObjectsArray[boosterIndexRef].m_boosterCount.text = string.Empty;
                        }
                        acitveBoosters.Add(m_boosterObjectsArray[boosterIndexRef]);
                        m_boosterToCredit.Add(new BoosterToCredit(boosterType, boosterCount));
                        boosterIndexRef++;
                        // The slot index stops at 1, so it never goes past the two display slots.
                        boosterIndexRef = Mathf.Clamp(boosterIndexRef, 0, 1);
                    }
                }
                // At most two booster slots join m_activeItems, after the extra-moves item.
                for (int index = 0; index < Mathf.Clamp(acitveBoosters.Count, 0, 2); index++)
                {
                    m_activeItems.Add(acitveBoosters[index].m_mainGameObject);
                }
            }
        }
        if (outOfMovesConfig.ContainsKey("gold_count"))
        {
            // This price is charged later by OnAddFiveMovesBtnClick.
            m_extraMovesCost = System.Convert.ToInt32(outOfMovesConfig["gold_count"]);
            m_moveCost.text = m_extraMovesCost.ToString();
        }
        // Lives are offered only when the manager reports them available and the duration is
        // positive; a zero duration clears the flag so the purchase grants no lives. Showing the
        // item also records the offer as viewed.
        if (m_unlimitedLivesAvailable)
        {
            m_unlimitedLifeDuration = RYUnlimitedLivesManager.SharedInstance().RobinHoodUnlimitedLivesDuration();
            if (m_unlimitedLifeDuration > 0)
            {
                m_activeItems.Add(m_unlimitedLivesObject);
                m_unlimitedLivesDurationText.text = RYUtilities.GetTotalTimerForTimedGift(m_unlimitedLifeDuration);
                RYUnlimitedLivesManager.SharedInstance().LivesOfferViewd();
            }
            else
            {
                m_unlimitedLivesAvailable = false;
            }
        }
        // m_activeItems now holds up to four items in this order: extra moves, up to two boosters,
        // unlimited lives.
        DisplayElements();
    }
    /// <summary>
    /// Displays the elements.
    /// </summary>
    private void DisplayElements()
    {
        // With zero items, neither holder is shown.
        int activeCount = m_activeItems.Count;
        // A single item uses the single-credit layout, which has its own moves label, so no
        // positions are set.
        if (activeCount == 1)
        {
            m_singleCreditHolder.SetActive(true);
        }
        else if (activeCount > 1)
        {
            m_multipleCreditHolder.SetActive(true);
            int counter = 0;
            // Insert the plus object and position all the elements
            for (int i = activeCount - 1; i > 0; i--)
            {
                m_activeItems.Insert(i, m_plusTextItems[counter]);
                counter++;
            }
            // Two, three or four items become 3, 5 or 7 entries, exactly the counts
            // GetPredefiendPositoion handles. With five entries, A lands at -260, p1 at -128, B at
            // 0, p0 at 128 and C at 260.
            float[] predefinedValue = GetPredefiendPositoion(m_activeItems.Count);
            for (int i = 0; i < predefinedValue.Length; i++)
            {
                m_activeItems[i].transform.localPosition = new Vector3(predefinedValue[i], 0, 0);
                m_activeItems[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Gets the predefiend positoion.
    /// </summary>
    /// <returns>
    /// The predefiend positoion.
    /// </returns>
    /// <param name='elementCount'>
    /// Element count.
    /// </param>
    private float[] GetPredefiendPositoion(int elementCount)
    {
        // Any other count returns null; DisplayElements relies on the count being 3, 5 or 7.
        float[] returnValue = null;
        switch (elementCount)
        {
            case 3:
                // Local x offsets centred on zero; each array is symmetric, so the row stays
                // centred in its holder.
                returnValue = new float[] { -150, 0, 150 };
                break;
            case 5:
                returnValue = new float[] { -260, -128, 0.0f, 128.0f, 260 };
                break;
            case 7:
                returnValue = new float[] { -390, -260, -130.0f, 0.0f, 130.0f, 260, 390 };
                break;

        }
        return returnValue;
    }
    #endregion

    #region override_methods
    /// <summary>
    /// Called on dialogue entry animation completed.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        // The sad loop starts once the pop-up has finished entering.
        m_rySpineUIBOB.PlayUIBOBAnimation("sad", true);
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            bool canRestrictLevelReplay = (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
            // Subtracts the levels before the selected stage (the total up to the current stage
            // minus the stage's own count), then 10000. For example, CURRENT_LEVEL 10023, a total
            // of 30 and a stage of 10 give 10023 - 20 - 10000 = 3.
            int displayLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
            displayLevel -= 10000;
            int levelReplayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // When the event resets levels on failure, the warning callout is shown from the
            // second level of the stage onward, or whenever the level has a replay count; the
            // character moves right to make room for it.
            if (canRestrictLevelReplay)
            {
                if (displayLevel > 1 || levelReplayCount > 0)
                {
                    m_rySpineUIBOB.transform.localPosition = new Vector3(250, 50, 0);
                    m_warningCallOut.SetActive(true);
                    // The warning grows from the zero scale set in OnDialogueEntryAnimationStarted
                    // to 0.2 over one second, after a one-second delay. Only when that finishes
                    // does the close button scale in over half a second after a further
                    // half-second delay, about three seconds after entry.
                    m_warningCallOut.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1).SetDelay(1).SetEase(Ease.OutBack).OnComplete(() => m_closeButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f));
                }
                else
                {
                    m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                    m_warningCallOut.SetActive(false);
                    // With no warning, the close button is shown at once, undoing the zero scale
                    // set on entry.
                    m_closeButton.transform.localScale = Vector3.one;
                }
            }
            else
            {
                m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                m_warningCallOut.SetActive(false);
                m_closeButton.transform.localScale = Vector3.one;
            }
        }
        else
        {
            // Repeats the callout rules from InitializeScreen to decide where the character
            // stands: shifted right beside the callout, or centred.
            if (RYConfigManager.SharedInstance().CheckIfCalloutFeatureEnabled())
            {
                int levelIndex = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                int levelFailCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(levelIndex) + 1;
                bool isCalloutRepeatationEnabled = RYConfigManager.SharedInstance().CheckForCalloutRepetition(levelIndex);
                if (RYConfigManager.SharedInstance().CheckCalloutEnabledForLevel(levelIndex))
                {
                    if (PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0) < 1 || isCalloutRepeatationEnabled)
                    {
                        if (levelFailCount == 1 || isCalloutRepeatationEnabled)
                        {
                            m_rySpineUIBOB.transform.localPosition = new Vector3(250, 50, 0);
                        }
                    }
                    else
                    {
                        m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                        m_warningCallOut.SetActive(false);
                    }
                }
            }
            else
            {
                m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                m_warningCallOut.SetActive(false);
            }
        }
        // The base handler runs after the positions and the warning state are set.
        base.OnDialogueEntryAnimationCompleted();
    }
    /// <summary>
    /// Resets the exit animation .
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {

        // The base handler runs first; the flags set by the close handlers are read afterwards.
        base.OnDialogueExitAnimationCompleted();
        if (m_isGotoLevelFail == true)
        {
            // This flag is set only through OnBackButtonClick, so the give-up flow starts once the
            // pop-up has fully left.
            OnGiveUpClicked();
        }
        if (m_isFiveMovesPurchased == true)
        {
            Debug.Log(" ************ OUT OF MOVES Exit Animation : GRID PLAY STATE ************");
            // The play state is set here after the exit animation as well as at purchase time in
            // OnAddFiveMovesBtnClick.
            RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
        }
    }
    /// <summary>
    /// Called on dialogue entry animation started.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        // Open tutorials are closed before the pop-up enters.
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        m_warningCallOut.SetActive(false);
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // In special events the warning and close button start at zero scale;
            // OnDialogueEntryAnimationCompleted later animates them in or shows the close button
            // at once.
            m_warningCallOut.transform.localScale = Vector3.zero;
            m_closeButton.transform.localScale = Vector3.zero;
        }
        // Content is built here, at the start of the entry animation, before the base handler
        // runs.
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }
    /// <summary>
    /// Closes the end game panel.
    /// </summary>
    /// <param name='val'>
    /// Whether to go on to the level fail flow.
    /// </param>
    /// <param name="mBoosterStatusDict">The boosters credited.</param>
    private void CloseEndGamePannel(bool val, Dictionary<int, BoosterToCredit> mBoosterStatusDict = null)
    {

        // Stored for OnDialogueExitAnimationCompleted: true leads to the give-up flow after the
        // exit animation.
        m_isGotoLevelFail = val;
        // Restores the moves panel hidden in InitializeScreen on every way out through this
        // method.
        m_gamePlayScreen.setMovesPanleVisibility(true);

        //pass data is true when needed and not null
        if (val == false && mBoosterStatusDict != null)
        {
            Dictionary<string, object> commData = new Dictionary<string, object>();
            int boosterIndexRef = 0;
            int totalBoosterCount = mBoosterStatusDict.Count;
            // Flattens the boosters into numbered keys in the dictionary's enumeration order. For
            // example, two boosters give totalBoosterCount 2, then boosterAddedCount_0 and
            // boosteType_0, then boosterAddedCount_1 and boosteType_1.
            commData["totalBoosterCount"] = totalBoosterCount;
            foreach (KeyValuePair<int, BoosterToCredit> entry in mBoosterStatusDict)
            {
                commData["boosterAddedCount_" + boosterIndexRef] = entry.Value.m_boosterCount;
                commData["boosteType_" + boosterIndexRef] = entry.Value.m_boosterType;
                boosterIndexRef++;
            }
            UserInterfaceCommunicationData commDataToPass = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, commData);
            // The data is handed over as close callback data before the base close is triggered.
            SetPopUpCloseCallbackData(commDataToPass);
        }
        else
        {
            UserInterfaceCommunicationData commDataToPass = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null);
            SetPopUpCloseCallbackData(commDataToPass);
        }
        // Calls the base close, not this class's override, since the override would call back into
        // this method.
        base.OnBackButtonClick();
    }

    /// <summary>
    /// Raises the give up clicked event.
    /// </summary>
    private void OnGiveUpClicked()
    {
        // Ends any running tutorial before the failure is recorded.
        RYTutorialManager.SharedInstance().EndTutorial(false);

        // The near-miss state is refreshed first because updateFailedAttemptsCountForLevel records
        // IS_NEAR_MISS along with the failure.
        RYGamePlayer.SharedInstance().updateNearMissState();
        RYUserConfigManager.SharedInstance().updateFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL,
                                                                               RYGamePlayer.SharedInstance().IS_NEAR_MISS, RYGamePlayer.SharedInstance().GetPlayerCategoryType());
        // no more moves check for failed levels reasons      
        if (RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
        {
            // For a level played before, a separate replay failure counter is read, increased by
            // one and stored through setBalancingFailedAttemptsCountForLevel.
            int failedAttemptOnReplayCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            failedAttemptOnReplayCount++;
            RYUserConfigManager.SharedInstance().setBalancingFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, failedAttemptOnReplayCount);
        }
        // Play data is written before the next screen opens.
        RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false);
        UserInterfaceStates nextScreen = UserInterfaceStates.LevelFail;
        Dictionary<string, object> config = new Dictionary<string, object>();
        GameFailReason failReasonToCheck;

        // Special-event levels always go to the plain level-fail screen.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
            failReasonToCheck = GameFailReason.eNone;
        }
        else
		{
            failReasonToCheck = RYGamePlayer.SharedInstance().getLevelFailReason();
            // This count already includes the failure recorded above, so it is the new total.
            int levelFailCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // The reminder flag starts at -1 and becomes 0 when CanShowReminderDialog allows it;
            // when it does not, the fail reason is dropped, so only the plain level-fail screen is
            // used.
            PlayerPrefs.SetInt("can_show_boosterReminderDialogue", -1);
            if (RYGridConfigManger.Instance().CanShowReminderDialog(levelFailCount) == true)
            {
                PlayerPrefs.SetInt("can_show_boosterReminderDialogue", 0);
            }
            else
            {
                failReasonToCheck = GameFailReason.eNone;
            }
        }
        UserInterfaceCommunicationData commData = null;
        // Every branch except a hit-points fail with a chef available leaves nextScreen as
        // LevelFail; the other branches mostly adjust the reminder flag.
        switch (failReasonToCheck)
        {
            case GameFailReason.eNone:
                {
                    nextScreen = UserInterfaceStates.LevelFail;
                }
                break;
            case GameFailReason.eHitPoints:
                {
                    // Hit-points fails clear the reminder flag and show the chef upgrade screen
                    // with the chef id, falling back to level fail when the lookup returns -1.
                    PlayerPrefs.SetInt("can_show_boosterReminderDialogue", -1);
                    nextScreen = UserInterfaceStates.AutoChefUpgrade;
                    int chef = RYChefDetailManager.SharedInstance().GetChefForAutoUpgradeForLevelHitPoint(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                    if (chef != -1)
                    {
                        commData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, chef);
                    }
                    else
                    {
                        nextScreen = UserInterfaceStates.LevelFail;
                    }
                }
                break;
            case GameFailReason.eIngredientGoalFail:
                {
                    // The flag becomes 1 only when the colour bomb is unlocked; otherwise it keeps
                    // the 0 set above.
                    if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb) == true)
                    {
                        PlayerPrefs.SetInt("can_show_boosterReminderDialogue", 1);
                    }
                }
                break;
            case GameFailReason.eNearMissGoal:
                {
                    // booster basket logic
                    if (PlayerPrefs.GetInt("boosterTurn_may18", 0) == 0)
                    {
                        // The stored turn flag picks which booster comes next. From 0, smasher (1)
                        // is chosen if unlocked, else swapper (0); from 1, swapper (0) if
                        // unlocked, else smasher (1). With both unlocked, it alternates on each
                        // near-miss fail.
                        if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                        {
                            PlayerPrefs.SetInt("boosterTurn_may18", 1);
                        }
                        else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
                        {
                            PlayerPrefs.SetInt("boosterTurn_may18", 0);
                        }
                    }
                    else
                    {
                        if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
                        {
                            PlayerPrefs.SetInt("boosterTurn_may18", 0);
                        }
                        else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                        {
                            PlayerPrefs.SetInt("boosterTurn_may18", 1);
                        }
                    }
                    break;
                }
        }
        // Any branch without chef data sends the empty config dictionary with a neutral status.
        if (commData == null)
        {
            commData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, config);
        }
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(nextScreen, commData);


    }
    /// <summary>
    /// Raises the out of moves button click event.
    /// </summary>
    public void OnAddFiveMovesBtnClick()
    {
        // The cost is subtracted before the check, so a balance equal to the cost is enough: 90
        // against 90 leaves 0 and buys, while 80 against 90 gives -10 and opens the shop.
        long userBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        Dictionary<int, BoosterToCredit> mBoosterStatusDict = new Dictionary<int, BoosterToCredit>();
        userBalance = userBalance - m_extraMovesCost;
        if (userBalance >= 0)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, userBalance, true);
            // m_movesQuantity from the config is added, not a fixed five.
            RYGamePlayer.SharedInstance().addToTheRemainingMove(m_movesQuantity);

            Dictionary<VirtualPurchaseItems, int> itemsToSave = new Dictionary<VirtualPurchaseItems, int>();
            // Each booster in the offer is added to the player's in-game stock and recorded twice:
            // by list index for the close data and by type for analytics.
            for (int i = 0; i < m_boosterToCredit.Count; i++)
            {
                int inGameBoosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_boosterToCredit[i].m_boosterType);
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_boosterToCredit[i].m_boosterType, inGameBoosterCount + m_boosterToCredit[i].m_boosterCount, true);
                mBoosterStatusDict[i] = m_boosterToCredit[i];
                itemsToSave.Add(m_boosterToCredit[i].m_boosterType, m_boosterToCredit[i].m_boosterCount);
            }
            //Analytics for boosters moves by stream
            if (itemsToSave.Count > 0)
            {
                RYAnalyticsEventManager.SharedInstance().BoosterSources("extra_moves", itemsToSave);
            }

            // Lives are granted only when SetUpElements found a positive duration.
            if (m_unlimitedLivesAvailable)
            {
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(m_unlimitedLifeDuration, true, 0);
                RYUnlimitedLivesManager.SharedInstance().LivesOfferPurchased();
            }
            RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT++;
            // Broadcasts the new remaining-moves total so listeners refresh.
            GameEventManager.Instance.onUpdateRemainingMoves(RYGamePlayer.SharedInstance().REMAINING_MOVES);

            m_isFiveMovesPurchased = true;
            // Play resumes at once; OnDialogueExitAnimationCompleted sets the same state again
            // after the pop-up leaves.
            RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
            Debug.Log(" ************ OUT OF MOVES : GRID PLAY STATE ************");
            // Advancing the purchase count makes the next out-of-moves showing read the config for
            // the new count.
            RYGamePlayer.SharedInstance().updateMovesPurchaseCount();
            // This counter also feeds the callout rule, so after the first purchase the callout
            // appears only on levels with repetition enabled.
            int apsalarPlusFiveMovesPurchased = PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0);
            apsalarPlusFiveMovesPurchased++;
            PlayerPrefs.SetInt("Apsalar_Extra5MovesCount", apsalarPlusFiveMovesPurchased);
            RYAnalyticsEventManager.SharedInstance().PlusFiveMovesPurchased(apsalarPlusFiveMovesPurchased);
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("35");
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(m_extraMovesCost, "Extra Moves");
            RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eExtraMoves);
            // Closes with false so no give-up flow runs, passing the credited boosters as close
            // data.
            CloseEndGamePannel(false, mBoosterStatusDict);
            // Switches back to in-game music once the close has started.
            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0.0f, 0.6f);
        }
        else
        {
            // Not enough gold: a tap sound plays and the gold-bar shop opens with this pop-up's
            // state; nothing is charged or credited.
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0.0f);
            UserInterfaceCommunicationData commData = new UserInterfaceCommunicationData(UserInterfaceStates.OutOfMovesPopUp, AlertStatus.eNuetral, null);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, commData);
        }
    }

    /// <summary>
    /// Raises the back button click event.
    /// </summary>
    public override void OnBackButtonClick()
    {
        // A back press means giving up. This clears the force-quit flag, and in special events the
        // energy-on-pause flag, then closes with true so OnGiveUpClicked runs after the exit
        // animation.
        PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 0);
        }
        CloseEndGamePannel(true, null);
    }
    #endregion

    #region internalClassStructures
    /// <summary>
    /// Struct containing all data required for boosters and their counts
    /// </summary>
    struct BoosterToCredit
    {
        /// <summary>
        /// Booster type and count taken from the offer config; the list of these is what
        /// OnAddFiveMovesBtnClick credits and passes on as close data.
        /// </summary>
        public VirtualPurchaseItems m_boosterType;
        public int m_boosterCount;
        public BoosterToCredit(VirtualPurchaseItems boosterType, int boosterCount)
        {
            m_boosterType = boosterType;
            m_boosterCount = boosterCount;
        }
    }

	/// <summary>
	/// Out of moves booster credit display settings.
	/// </summary>
	[System.Serializable]
	public struct OutOfMovesBoosterCredit
	{
        /// <summary>
        /// A display slot filled by SetUpElements: m_mainGameObject joins the layout,
        /// m_boosterImage gets the booster sprite and m_boosterCount the xN label.
        /// </summary>
        public GameObject m_mainGameObject;
        public Image m_boosterImage;
        public TextMeshProUGUI m_boosterCount;
    }
    #endregion
}
