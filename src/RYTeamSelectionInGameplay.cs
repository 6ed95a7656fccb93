/*
 * Runs the in-game team screen: five card stacks, one per ingredient type, each holding the chef
 * cards a player can cycle through, with a hit-point readout and an upgrade button under every
 * stack. When the entry animation starts, the slots are blanked, updateAllSlots fills the
 * per-ingredient card lists and initialises the stacks, SetCookingSpeedValue fills readouts and
 * buttons, and the stacks are clubbed and then spread 0.6 seconds later. Clicking a stack shuffles
 * it, and SetCookingSpeedValueForChef records the new top chef in m_chefIdsForButton and pushes
 * the rebuilt team to RYGamePlayer; clicking an upgrade button opens the chef description screen,
 * whose close is handled in OnPopUpClosed. Tutorials 402, 404 and 405 move a button or card under
 * the tutorial overlay and later put it back using the parent and sibling index saved before the
 * move. On exit, each stack's selected chef is written to PlayerPrefs.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYTeamSelectionInGameplay : RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI m_levelText;
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    /// <summary>
    /// Disabled upgrade buttons get m_grayColor on their image and m_grayColorText on their label;
    /// enabled ones take m_evolvButtonColor for their slot and white text.
    /// </summary>
    [SerializeField]
    private Color m_grayColor;
    [SerializeField]
    private Color m_grayColorText;
    /// <summary>
    /// Close button moved under the tutorial overlay by SetupTutorialClickToCloseButton; its
    /// original parent and sibling index go into m_closeButtonParent and m_closeButtonSiblingIndex
    /// so OnBackButtonClick can put it back while tutorial 405 is current.
    /// </summary>
    [SerializeField]
    private Transform m_closeButtonTrans;
    /// <summary>
    /// Object moved under the tutorial overlay during tutorial 404; m_cardStackRedParent and
    /// m_cardStackRedSiblingIndex keep its original place so SetupTutorialClickToCloseButton can
    /// restore it.
    /// </summary>
    [SerializeField]
    private Transform m_redCardParent;
    [SerializeField]
    private GameObject[] m_cookingTextParentObject;

    /// <summary>
    /// Indexed by ingredient slot: 0 spices, 1 fruits, 2 veggies, 3 milk products, 4 meat, the
    /// mapping used by SetCookingSpeedValue, SetCookingSpeedValueForChef and updateAllSlots. The
    /// other five-element arrays (buttons, texts, colours, m_cookingTextParentObject) follow the
    /// same index.
    /// </summary>
    [SerializeField]
    private RYCardsStack[] m_cardStacks = new RYCardsStack[5];

    [SerializeField]
    private Button[] m_evolveButtons = new Button[5];

    [SerializeField]
    private TextMeshProUGUI[] m_cookingSpeecText = new TextMeshProUGUI[5];
    [SerializeField]
    private TextMeshProUGUI[] m_cookingSpeecVal = new TextMeshProUGUI[5];
    [SerializeField]
    private TextMeshProUGUI[] m_evolveText = new TextMeshProUGUI[5];

    [SerializeField]
    private Color[] m_evolvButtonColor = new Color[5];

    /// <summary>
    /// Chef id currently shown in each slot, read by OnClickChefUpgrade to pick the chef the
    /// description screen opens for. A value of 0 or less counts as an empty slot when
    /// SetCookingSpeedValueForChef rebuilds the team list. OnDialogueEntryAnimationStarted does not
    /// clear this array.
    /// </summary>
    private int[] m_chefIdsForButton = new int[5];

    /// <summary>
    /// True while a stack shuffle runs; onCardStackClick, OnClickChefUpgrade and OnBackButtonClick
    /// ignore input while it is set. Only the shuffle callback or an early-out in onCardStackClick
    /// clears it.
    /// </summary>
    private bool m_isAnimatingCards = false;
    /// <summary>
    /// Card lists per ingredient, filled by addChefToTheSlot and handed to the stacks in
    /// updateAllSlots: m_bracolliCardSlot holds veggies, m_meatCardSlot meat, m_cheeseCardSlot milk
    /// products, m_spiceardSlot spices, m_strawberryCardSlot fruits. The order of each list decides
    /// which card its stack shows first.
    /// </summary>
    private List<RYChefCard> m_bracolliCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_meatCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_cheeseCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_spiceardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_strawberryCardSlot = new List<RYChefCard>();

    /// <summary>
    /// Set when an upgrade button is used during tutorial 402. While true, further upgrade and
    /// stack clicks are ignored, the description screen request carries autoclose_after_evolve, and
    /// OnPopUpClosed hides this screen and closes it after 0.5 seconds.
    /// </summary>
    private bool m_chefEvolveTutorial = false;
    /// <summary>
    /// Original parent and sibling index of upgrade button 2, saved before tutorial 402 moves it
    /// under the overlay and restored in OnClickChefUpgrade.
    /// </summary>
    private Transform m_chefUpgradeButtonParent;
    private int m_chefUpgradeButtonSiblingIndex;
    private Transform m_cardStackRedParent;
    private int m_cardStackRedSiblingIndex;
    private Transform m_closeButtonParent;
    private int m_closeButtonSiblingIndex;
    #region Overriden Methods

    public override void OnDialogueEntryAnimationStarted()
    {
        // Cleared on every opening so stack and upgrade clicks are not blocked by a flag left from
        // an earlier visit.
        m_chefEvolveTutorial = false;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            if(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
            {
                // In a special event with a stage above 0 selected, the levels before that stage
                // are removed: levels counted up to the current stage minus the levels in the
                // selected stage. Example: CURRENT_LEVEL 10025, 30 levels up to the current stage
                // and 10 in stage 1 give 10025 - 20 = 10005, which shows as Level 5 after the
                // 10000 subtraction on the next line.
                currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL -  (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage()- RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
            }
            m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentLevel - 10000).ToString();
        }
        else
        {
            m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
        }
        // The level label is filled but kept hidden.
        m_levelText.gameObject.SetActive(false);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_change_evolve_title");

        // Puts all five slots in a blank state: readout hidden, value "-:-", upgrade button grey,
        // disabled and hidden. SetCookingSpeedValue later re-enables only the slots that receive a
        // chef, so a slot with no chef keeps this state.
        for (int i = 0; i < 5; i++)
        {
            m_cookingTextParentObject[i].SetActive(false);
            m_cookingSpeecText[i].text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
            m_cookingSpeecVal[i].text = "-:-";

            m_evolveText[i].text = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade");
            m_evolveButtons[i].interactable = false;
            m_evolveButtons[i].image.color = m_grayColor;
            m_evolveText[i].color = m_grayColorText;
            m_evolveButtons[i].gameObject.SetActive(false);
        }



        // updateAllSlots must initialise the stacks before the readouts are filled; the stacks are
        // clubbed only after that and spread 0.6 seconds later by spreadAllTheCardsOfStack.
        updateAllSlots(true);
        SetCookingSpeedValue();

        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].clubAllCards();
        }
        StartCoroutine(spreadAllTheCardsOfStack());
        base.OnDialogueEntryAnimationStarted();
    }

    void CheckForTutorial()
    {
        // A level tutorial is started only on the first failed attempt with no replays: failed
        // count exactly 1 and replay count 0. Any other combination leaves tutorials alone.
        if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 &&
            RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
        {
            RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UI_STATE, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // CheckForTutorial runs first, so the CURRENT_TUTORIAL read below comes after any tutorial
        // it starts.
        CheckForTutorial();
        base.OnDialogueEntryAnimationCompleted();
        RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tut != null)
        {
            if (tut.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial && tut.TUTORIAL_ID == 402)
            {
                // TU 1, S2, E2
                int currentLevelOfChef = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eBob);
                // Tutorial 402 is shown only when chef eBob has evolve level 2 or lower, no
                // upgrades, and the level is on its first failed attempt with no replays;
                // otherwise it is skipped at once.
                int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(ChefType.eBob);
                // Chef upgrades should be available.
                if (currentLevelOfChef <= 2 && upgradeLevel == 0 // Chef not upgraded yet
                    && RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 &&
                    RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                {
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                    // The button's parent and sibling index are saved now, before
                    // tutorialDisplayEvolve moves it one second later, so OnClickChefUpgrade can
                    // restore them.
                    SetUpChefUpgradeButtonTut();
                    StartCoroutine(tutorialDisplayEvolve());
                }
                else
                {
                    RYTutorialManager.SharedInstance().SkipCurrentTutorial();
                }
            }
            else if (tut.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial && tut.TUTORIAL_ID == 404) // TU 2, S2, E4
            {
                // Tutorial 404 runs only when the fruits chef in the team is not id 201; if 201 is
                // already selected, the tutorial is skipped.
                if (!IsSelectedChefLeo())
                {
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                    SetUpChefChangeButtonTut();
                    StartCoroutine(tutorialDisplayChange());
                }
                else
                {
                    // Skipping tutorial
                    RYTutorialManager.SharedInstance().SkipCurrentTutorial();
                    RYTutorialManager.SharedInstance().SkipCurrentTutorial();
                }
            }
        }
    }

    private bool IsSelectedChefLeo()
    {
        // Only the first fruits chef in CurrentChefList is checked; the loop stops there whether
        // or not it is 201. With no fruits chef in the list the result is false.
        bool isLeoSelected = false;
        List<int> selectedChefs = RYGamePlayer.SharedInstance().CurrentChefList;
        for (int i = 0; i < selectedChefs.Count; i++)
        {
            IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(selectedChefs[i], ChefParam.eIngredientType));
            if (inType == IngredientsType.eFruits)
            {

                if (selectedChefs[i] == 201)
                {
                    isLeoSelected = true;
                }
                break;
            }
        }
        return isLeoSelected;
    }

    private void SetUpChefUpgradeButtonTut()
    {
        // Index 2 is the veggies slot, so this tutorial always works on that slot's upgrade
        // button.
        m_chefUpgradeButtonParent = m_evolveButtons[2].gameObject.transform.parent;
        m_chefUpgradeButtonSiblingIndex = m_evolveButtons[2].gameObject.transform.GetSiblingIndex();
    }

    IEnumerator tutorialDisplayEvolve()
    {
        // Waits one second, then moves the button under the tutorial overlay object and starts the
        // hand animation at offset (0, -500); OnClickChefUpgrade undoes the move.
        yield return new WaitForSeconds(1);
        // SET PARENT To hand
        m_evolveButtons[2].gameObject.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(0f, -500f), TutorialHandAnimElements.eChefEvolvChangeBtnTeamSelection);
    }

    private void SetUpChefChangeButtonTut()
    {
        // The object's original parent and sibling index are saved before tutorialDisplayChange
        // moves it, for SetupTutorialClickToCloseButton to restore.
        m_cardStackRedParent = m_redCardParent.parent;
        m_cardStackRedSiblingIndex = m_redCardParent.GetSiblingIndex();
    }

    IEnumerator tutorialDisplayChange()
    {
        // Same one-second delay as tutorialDisplayEvolve, here moving the card object under the
        // overlay with the hand at offset (-175, 0).
        yield return new WaitForSeconds(1);
        // SET PARENT To hand
        m_redCardParent.gameObject.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(-175f, 0f), TutorialHandAnimElements.eChefEvolvChangeBtnTeamSelection);
    }

    private void SetupTutorialClickToCloseButton()
    {
        // Called from the shuffle callback once chef 201 reaches the top during tutorial 404. It
        // first returns the card object to its saved parent and sibling index, marks the step
        // executed and shows the next step, then moves the close button under the overlay.
        m_redCardParent.SetParent(m_cardStackRedParent);
        m_redCardParent.SetSiblingIndex(m_cardStackRedSiblingIndex);
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
        // The close button's place must be saved before the SetParent below, or the restore in
        // OnBackButtonClick would use the overlay or default values.
        m_closeButtonParent = m_closeButtonTrans.parent;
        m_closeButtonSiblingIndex = m_closeButtonTrans.GetSiblingIndex();
        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
        m_closeButtonTrans.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(450, 400, 0), TutorialHandAnimElements.eChefEvolvChangeBtnTeamSelection);
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        // Only closes whose source is the chef description screen are handled here; any other
        // source goes straight to the base class.
        if (inData != null)
        {
            UserInterfaceStates uiState = inData.mSourceState;
            if (uiState == UserInterfaceStates.ChefDescriptionScreen)
            {
                if (inData.mOtherData != null)
                {
                    // Upadting the looked chef.
                    Dictionary<string, object> otherData = inData.mOtherData as Dictionary<string, object>;
                    if (otherData != null)
                    {
                        if (otherData.ContainsKey("Chef_id"))
                        {
                            // Refreshing the slot for Chef_id also rewrites m_chefIdsForButton and
                            // pushes the team to RYGamePlayer through SetCookingSpeedValueForChef.
                            // Convert.ToInt32 throws if the stored value cannot be converted to an
                            // int.
                            SetCookingSpeedValueForChef(Convert.ToInt32(otherData["Chef_id"]));
                        }
                    }
                    // Level labels on all five stacks are refreshed whenever mOtherData is
                    // present, even without a Chef_id key.
                    for (int i = 0; i < 5; i++)
                    {
                        m_cardStacks[i].UpdateChefLevelText();
                    }
                }
                // In the evolve tutorial the screen is made invisible at once through the canvas
                // alpha and closed after 0.5 seconds through DealayedCallForAutoClose.
                if (m_chefEvolveTutorial)
                {
                    CANVAS_ELEMENT.alpha = 0;
                    StartCoroutine(DealayedCallForAutoClose());
                }
                // Total hit points are recalculated on every close from the description screen,
                // whether or not any data came back.
                RYGamePlayer.SharedInstance().ChangeTotalHitPointsAfterChefUpgrade();
            }
        }
        base.OnPopUpClosed(inData);
    }

    IEnumerator DealayedCallForAutoClose()
    {
        yield return new WaitForSeconds(0.5f);
        // m_chefEvolveTutorial is still true here and OnBackButtonClick clears it. The call
        // returns without closing if a shuffle is running or tutorial 402 is still current.
        OnBackButtonClick();
    }

    public override void OnBackButtonClick()
    {
        // Back is ignored while a shuffle runs and, below, while tutorial 402 is current.
        if (m_isAnimatingCards)
        {
            return;
        }
        // Cleared before the 402 check, so even a blocked back press leaves the tutorial flag
        // false.
        m_chefEvolveTutorial = false;
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 402)
        {
            return;
        }
        // During tutorial 405 the step is marked executed and the close button is returned to its
        // saved parent and sibling index before the screen closes.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 405)
        {
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            m_closeButtonTrans.SetParent(m_closeButtonParent);
            m_closeButtonTrans.SetSiblingIndex(m_closeButtonSiblingIndex);
        }
        // The close callback data names this screen as source with a neutral alert and the value
        // 1.
        UserInterfaceCommunicationData commData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, 1);
        SetPopUpCloseCallbackData(commData);
        base.OnBackButtonClick();
    }
    #endregion
    #region Card Shuffling
    IEnumerator spreadAllTheCardsOfStack()
    {
        // Started right after clubAllCards in OnDialogueEntryAnimationStarted; the 0.6 second wait
        // separates the club and spread animations.
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].spreadAllCards();
        }
    }

    public void OnClickChefUpgrade(int index)
    {
        // Ignored during a shuffle, and while m_chefEvolveTutorial is set, so the description
        // screen is not opened a second time during the tutorial's auto-close.
        if (m_isAnimatingCards || m_chefEvolveTutorial)
        {
            return;
        }

        // Do not allow user to Evolve inorder to complete the guide.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 402)
        {
            // Tutorial 402: the step is marked executed, upgrade button 2 goes back to its saved
            // parent and sibling index, and the flag set here makes the request below carry
            // autoclose_after_evolve.
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            m_evolveButtons[2].gameObject.transform.SetParent(m_chefUpgradeButtonParent);
            m_evolveButtons[2].gameObject.transform.SetSiblingIndex(m_chefUpgradeButtonSiblingIndex);
            m_chefEvolveTutorial = true;
        }
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = true;

        Dictionary<string, object> chefs = new Dictionary<string, object>();
        // The chef id comes from m_chefIdsForButton, filled by SetCookingSpeedValue or
        // SetCookingSpeedValueForChef for the slot this button belongs to.
        chefs.Add("chef", m_chefIdsForButton[index]);
        if (m_chefEvolveTutorial)
        {
            chefs.Add("autoclose_after_evolve", true);
        }
        UserInterfaceCommunicationData interfaceData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, chefs);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, interfaceData);
    }

    // Card stack clicked.
    public void onCardStackClick(int index)
    {
        // Each path below that does not start a shuffle clears m_isAnimatingCards again; a started
        // shuffle leaves it set until its callback runs, so clicks on any stack, upgrade button or
        // back are ignored in between.
        if (m_isAnimatingCards || m_chefEvolveTutorial)
        {
            return;
        }
        m_isAnimatingCards = true;

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 404)
        {
            // A stack that is already shuffling, or holds one card or none, is left alone.
            if (m_cardStacks[index].SHUFFLING == false)
            {
                if (m_cardStacks[index].TOTAL_CARDS > 1)
                {
                    // The callback receives the chef id now on top; SetCookingSpeedValueForChef
                    // updates that slot and the team, and reaching chef 201 moves the tutorial on
                    // to the close-button step.
                    m_cardStacks[index].Shuffle((int id) =>
                    {
                        m_isAnimatingCards = false;
                        SetCookingSpeedValueForChef(id);
                        if (id == 201)
                        {
                            SetupTutorialClickToCloseButton();
                        }
                    });
                    // The analytics team-changed flag is set as soon as the tutorial shuffle
                    // starts, before its callback runs.
                    RYAnalyticsEventManager.SharedInstance().m_isChefTeamChanged = true;
                }
                else
                {
                    m_isAnimatingCards = false;
                }
            }
            else
            {
                m_isAnimatingCards = false;
            }
        }
        else
        {
            if (m_cardStacks[index].SHUFFLING == false)
            {
                if (m_cardStacks[index].TOTAL_CARDS > 1)
                {
                    // Outside tutorial 404 the callback only unlocks input and refreshes the slot
                    // for the chef now on top.
                    m_cardStacks[index].Shuffle((int id) =>
                    {
                        m_isAnimatingCards = false;
                        SetCookingSpeedValueForChef(id);
                    });
                }
                else
                {
                    m_isAnimatingCards = false;
                }
            }
            else
            {
                m_isAnimatingCards = false;
            }
        }
    }
    #endregion
    /// <summary>
    /// Builds the chef list SetCookingSpeedValue shows. In a special event it is the event's
    /// configured chefs followed by every unlocked chef that is max upgraded for special events and
    /// not already listed. Example: chef_type entries 101, -1, 203 and max-level chefs 203, 305
    /// give 101, 203, 305.
    /// </summary>
    List<int> GetListOfValidChefs()
    {
        List<int> chefListDataUpdated = new List<int>();
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            List<int> unlockedMaxLevelList = new List<int>();
            List<int> allChefsIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
            if (allChefsIds != null)
            {
                for (int i = 0; i < allChefsIds.Count; i++)
                {
                    if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefsIds[i]))
                    {
                        if (RYChefDetailManager.SharedInstance().IsChefMaxUpgradedForSpecialEvent(allChefsIds[i]))
                        {
                            unlockedMaxLevelList.Add(allChefsIds[i]);
                        }
                    }

                }
            }

            // The cast throws if the parameter is not a List<object>, and Count throws on null.
            // Entries that are not dictionaries, or whose chef_type is -1, are skipped; a
            // dictionary without a chef_type key throws from the indexer.
            List<object> chefdata = (List<object>)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
            int tot = chefdata.Count;
            Dictionary<string, object> chefDataForEachIndex;
            int chefId = 0;
            int chefIdInArray = 0;
            List<int> selectedChefList = new List<int>();
            for (int i = 0; i < tot; i++)
            {
                chefDataForEachIndex = chefdata[i] as Dictionary<string, object>;
                if (chefDataForEachIndex != null)
                {
                    chefId = Convert.ToInt32(chefDataForEachIndex["chef_type"]);
                    if (chefId != -1)
                    {
                        selectedChefList.Add(chefId);
                    }
                }
            }
            bool isAlreadyPreesnt = false;
            // Appends each max-level chef that the event list does not already contain, keeping
            // the event's own chefs first.
            for (int i = 0; i < unlockedMaxLevelList.Count; i++)
            {
                isAlreadyPreesnt = false;
                for (int j = 0; j < selectedChefList.Count; j++)
                {
                    if (unlockedMaxLevelList[i] == selectedChefList[j])
                    {
                        isAlreadyPreesnt = true;
                        break;
                    }
                }
                if (isAlreadyPreesnt == false)
                {
                    selectedChefList.Add(unlockedMaxLevelList[i]);
                }
            }
            chefListDataUpdated = selectedChefList;

        }
        else
        {
            // Outside events the result depends on the tutorial check: when it is true and fewer
            // than six chefs are unlocked up to the current level, that unlocked list is returned;
            // otherwise a copy of CurrentChefList is returned.
            List<int> unlockedChefs = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // Bool value to check if it is a tutorial level.
            bool tutoCheck = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();

            List<int> currentChefs = new List<int>(RYGamePlayer.SharedInstance().CurrentChefList);
            if (currentChefs != null)
            {
                for (int i = 0; i < currentChefs.Count; i++)
                {
                    bool isUnlocked = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(currentChefs[i]);
                    if (isUnlocked)
                    {
                        chefListDataUpdated.Add(currentChefs[i]);
                    }
                }
            }

            // Remvoing and displaying based on the leveling.
            if (tutoCheck && unlockedChefs != null && unlockedChefs.Count < 6)
            {
                chefListDataUpdated = unlockedChefs;
            }
            else
            {
                chefListDataUpdated = currentChefs;
            }
        }
        return chefListDataUpdated;
    }

    /// <summary>
    /// Keeps CurrentChefList first and in order, then appends each chef of chefListData not found
    /// in CurrentChefList. Example: current 5, 7 and input 7, 9, 5, 11 give 5, 7, 9, 11. Duplicates
    /// inside chefListData are kept, because only CurrentChefList is checked.
    /// </summary>
    List<int> GetSortedChefsData(List<int> chefListData)
    {
        List<int> sortedChefData = new List<int>();
        List<int> intialChefData = RYGamePlayer.SharedInstance().CurrentChefList;
        int sortedCount = intialChefData.Count;
        int count = chefListData.Count;
        for (int i = 0; i < sortedCount; i++)
        {
            sortedChefData.Add(intialChefData[i]);
        }

        bool isAlreadyPresent = false;
        for (int i = 0; i < count; i++)
        {
            isAlreadyPresent = false;
            for (int j = 0; j < sortedCount; j++)
            {
                if (chefListData[i] == intialChefData[j])
                {
                    isAlreadyPresent = true;
                    break;
                }
            }
            if (!isAlreadyPresent)
            {
                sortedChefData.Add(chefListData[i]);
            }
        }
        return sortedChefData;
    }

    /**
     * @brief Update the current speed of chef in the card section using the evolve level.
     */
    public void SetCookingSpeedValue()
    {
        // Updating the Speed value
        List<int> inputData = GetListOfValidChefs();
        List<int> chefData = null;
        int count = 0;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Combining the brought and offered chefs.
            chefData = GetSortedChefsData(inputData);
            // In a special event the merged list is capped at five chefs, so only the first five
            // after GetSortedChefsData get slots; outside events every chef from
            // GetListOfValidChefs is processed.
            count = chefData.Count;
            count = (count <= 5) ? count : 5;
        }
        else
        {
            chefData = inputData;
            count = chefData.Count;
        }
        int chefEvolveLevel = 0;
        int chefUpgradeLevel = 0;
        int chefHP = 0;
        int index = 0;
        IngredientsType cookingType;

        // When two chefs share an ingredient, the later one overwrites that slot's value, button
        // state and m_chefIdsForButton entry, so the last chef of each ingredient in the list is
        // the one shown.
        for (int i = 0; i < count; i++)
        {
            chefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefData[i]);
            chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefData[i]);
            cookingType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefData[i], ChefParam.eIngredientType));
            // Maps ingredient to slot index. An ingredient type outside these five leaves index at
            // its previous value (0 for the first chef), so that chef is written into the previous
            // slot.
            switch (cookingType)
            {
                case IngredientsType.eSpices:
                    index = 0;
                    break;
                case IngredientsType.eFruits:
                    index = 1;
                    break;
                case IngredientsType.eVeggies:
                    index = 2;
                    break;
                case IngredientsType.eMilkProducts:
                    index = 3;
                    break;
                case IngredientsType.eMeat:
                    index = 4;
                    break;
            }

            // The value shown in the cooking speed readout is the chef's hit points at its current
            // upgrade and evolve level. Convert.ToInt16 throws an OverflowException for values
            // above 32767 or below -32768.
            chefHP = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefData[i], ChefParam.eChefHitPoint, chefUpgradeLevel, chefEvolveLevel));
            m_cookingTextParentObject[index].SetActive(true);
            m_cookingSpeecVal[index].text = chefHP.ToString();

            int currentLevelOfChef = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefData[i]);
            bool IsChefMaxUpgrade = false;
            // Evolve level 5 or higher counts as fully upgraded and always greys the button.
            if (currentLevelOfChef >= 5)
            {
                IsChefMaxUpgrade = true;
            }
        
            // GetChefNextUpgradeLevel must return at least two entries: index 0 is read as the
            // evolve level and index 1 as the upgrade level passed to
            // GetChefUpgradeAvailableLevel.
            List<int> nextUpgradeAvailableToLevel = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)chefData[i]);
            int upgradeLevel = nextUpgradeAvailableToLevel[1];
            int levelEvolve = nextUpgradeAvailableToLevel[0];
            // Player star level is one more than the number of LevelProgress entries. Example: 11
            // entries give 12; with a required level of 10 the button is enabled, with 15 it stays
            // grey.
            int playerStarLvl = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            int limitToAskUser = RYChefDetailManager.SharedInstance().GetChefUpgradeAvailableLevel(chefData[i], upgradeLevel, levelEvolve);

            //Update the upgrade button. ids and cick funtions.(check for sib index)
            m_chefIdsForButton[(int)index] = chefData[i];
            // The button is shown for every slot that receives a chef, even when it stays disabled
            // and grey.
            m_evolveButtons[(int)index].gameObject.SetActive(true);
            if (playerStarLvl >= limitToAskUser && !IsChefMaxUpgrade)
            {
                m_evolveButtons[(int)index].interactable = true;
                m_evolveButtons[(int)index].image.color = m_evolvButtonColor[(int)index];
                m_evolveText[(int)index].color = Color.white;
            }
            else
            {
                m_evolveButtons[(int)index].interactable = false;
                m_evolveButtons[(int)index].image.color = m_grayColor;
                m_evolveText[(int)index].color = m_grayColorText;
            }
        }
    }

    /// <summary>
    /// Refreshes one slot after its chef changes, with the same ingredient mapping, hit-point
    /// readout and button rule as SetCookingSpeedValue, then rebuilds the whole team from
    /// m_chefIdsForButton and hands it to RYGamePlayer.
    /// </summary>
    public void SetCookingSpeedValueForChef(int chefId)
    {
        int chefEvolveLevel = 0;
        int chefUpgradeLevel = 0;
        int chefHP = 0;
        int index = 0;
        chefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        IngredientsType cookingType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eIngredientType));
        switch (cookingType)
        {
            case IngredientsType.eSpices:
                index = 0;
                break;
            case IngredientsType.eFruits:
                index = 1;
                break;
            case IngredientsType.eVeggies:
                index = 2;
                break;
            case IngredientsType.eMilkProducts:
                index = 3;
                break;
            case IngredientsType.eMeat:
                index = 4;
                break;
        }

        chefHP = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eChefHitPoint, chefUpgradeLevel, chefEvolveLevel));
        m_cookingSpeecVal[index].text = chefHP.ToString();
        // The id is stored before the team list is built, so the new chef replaces the old chef of
        // its ingredient in that list.
        m_chefIdsForButton[index] = chefId;

        List<int> chefListForThisLevel = new List<int>();
        // Team order follows slot index, spices first and meat last, and slots holding 0 or less
        // are left out. Example: slots 12, 0, 33, 40, 51 with new fruits chef 21 give 12, 21, 33,
        // 40, 51.
        for (int i = 0; i < 5; i++)
        {
            if (m_chefIdsForButton[i] > 0)
            {
                chefListForThisLevel.Add(m_chefIdsForButton[i]);
            }
        }

        int currentLevelOfChef = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        bool IsChefMaxUpgrade = false;
        if (currentLevelOfChef >= 5)
        {
            IsChefMaxUpgrade = true;
        }

 
        List<int> nextUpgradeAvailableToLevel = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)chefId);
        int upgradeLevel = nextUpgradeAvailableToLevel[1];
        int levelEvolve = nextUpgradeAvailableToLevel[0];
        int playerStarLvl = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int limitToAskUser = RYChefDetailManager.SharedInstance().GetChefUpgradeAvailableLevel(chefId, upgradeLevel, levelEvolve);

        //Update the upgrade button. ids and cick funtions.(check for sib index)
        m_evolveButtons[(int)index].gameObject.SetActive(true);
        if (playerStarLvl >= limitToAskUser && !IsChefMaxUpgrade)
        {
            m_evolveButtons[(int)index].interactable = true;
            m_evolveButtons[(int)index].image.color = m_evolvButtonColor[(int)index];
            m_evolveText[(int)index].color = Color.white;
        }
        else
        {
            m_evolveButtons[(int)index].interactable = false;
            m_evolveButtons[(int)index].image.color = m_grayColor;
            m_evolveText[(int)index].color = m_grayColorText;
        }
        //Update Game player data
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // The boolean passed to UpdateCurrentLevelChefs is whether the special event screen is
            // active.
            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(chefListForThisLevel, true);
        }
        else
        {
            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(chefListForThisLevel, false);
        }
    }

    /// <summary>
    /// Builds the five per-ingredient card lists and initialises each stack from them. Chefs come
    /// from the event's configured chefs plus max-level unlocked ones in a special event, or from
    /// every unlocked chef otherwise; each list is then rotated so the chef CurrentChefList has for
    /// that ingredient comes first. A stack whose list is empty gets one card for a locked chef of
    /// that ingredient instead. reset is passed on as 1 or 0.
    /// </summary>
    private void updateAllSlots(bool reset = true)
    {
        // Get a list of all the chefs and the unlocked ones.
        List<int> allChefsIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
        List<int> unlockedChefs = new List<int>();
        List<int> maxLevelUnlockedChefs = new List<int>();
        List<int> specialEventChefs = new List<int>();
        // Fill both the list based on unlocked property.
        if (allChefsIds != null)
        {
            for (int i = 0; i < allChefsIds.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefsIds[i]))
                {
                    unlockedChefs.Add(allChefsIds[i]);
                    // Max upgrade for special events is checked only for unlocked chefs.
                    if (RYChefDetailManager.SharedInstance().IsChefMaxUpgradedForSpecialEvent(allChefsIds[i]))
                    {
                        maxLevelUnlockedChefs.Add(allChefsIds[i]);
                    }
                }
            }
        }

        // Unlocked Chefs.

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Same event chef extraction as GetListOfValidChefs: non-dictionary entries and
            // chef_type -1 are skipped, then max-level unlocked chefs the event does not already
            // list are appended.
            List<object> chefdata = (List<object>)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
            int tot = chefdata.Count;
            Dictionary<string, object> chefDataForEachIndex;
            int chefId = 0;
            int chefIdInArray = 0;
            List<int> selectedChefList = new List<int>();
            for (int i = 0; i < tot; i++)
            {
                chefDataForEachIndex = chefdata[i] as Dictionary<string, object>;
                if (chefDataForEachIndex != null)
                {
                    chefId = Convert.ToInt32(chefDataForEachIndex["chef_type"]);
                    if (chefId != -1)
                    {
                        selectedChefList.Add(chefId);
                    }
                }
            }
            bool isAlreadyPreesnt = false;
            for (int i = 0; i < maxLevelUnlockedChefs.Count; i++)
            {
                isAlreadyPreesnt = false;
                for (int j = 0; j < selectedChefList.Count; j++)
                {
                    if (maxLevelUnlockedChefs[i] == selectedChefList[j])
                    {
                        isAlreadyPreesnt = true;
                        break;
                    }
                }
                if (isAlreadyPreesnt == false)
                {
                    selectedChefList.Add(maxLevelUnlockedChefs[i]);
                    specialEventChefs.Add(maxLevelUnlockedChefs[i]);
                }
            }

            // Each chosen chef becomes a card appended to its ingredient's list in this order:
            // event chefs first, then the appended max-level ones.
            for (int i = 0; i < selectedChefList.Count; i++)
            {
                IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(selectedChefList[i], ChefParam.eIngredientType));
                addChefToTheSlot(selectedChefList[i], inType);
            }
        }
        else
        {
            for (int i = 0; i < unlockedChefs.Count; i++)
            {
                IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(unlockedChefs[i], ChefParam.eIngredientType));
                addChefToTheSlot(unlockedChefs[i], inType);
            }
        }

        // Locked Chefs.
        List<int> lockedChefs = new List<int>();
        // Locked chefs feed the single-card placeholder used below when an ingredient list ends up
        // empty.
        if (allChefsIds != null)
        {
            for (int i = 0; i < allChefsIds.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefsIds[i]) == false)
                {
                    lockedChefs.Add(allChefsIds[i]);
                }
            }
        }

        List<int> chefIdsPlus = new List<int>();
        // Locked chef one from each ingridient. This should be present for all the locked ingrident
        IngredientsType[] allIngredients = { IngredientsType.eMeat, IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eMilkProducts, IngredientsType.eSpices };


        // chefIdsPlus gets one entry per ingredient in the order meat, fruits, veggies, milk
        // products, spices, which the IntializeStack calls below read as indices 0 to 4. An
        // ingredient with no locked chef stores -1.
        for (int i = 0; i < allIngredients.Length; i++)
        {
            List<int> tempList = new List<int>();
            for (int j = 0; j < lockedChefs.Count; j++)
            {
                IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(lockedChefs[j], ChefParam.eIngredientType));
                if (inType == allIngredients[i])
                {
                    // ADD TO LIST FOR THIS INGRIDIENT
                    tempList.Add(lockedChefs[j]);
                }
            }

            int selectedChef = -1;
            if (tempList.Count > 0)
            {
                for (int k = (tempList.Count - 1); k >= 0; k--)
                {
                    IngredientsType inType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tempList[k], ChefParam.eIngredientType));
                    int chefLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tempList[k], ChefParam.eChefUnlockLevel));
                    selectedChef = tempList[k];
                    for (int l = (k - 1); l >= 0; l--)
                    {
                        IngredientsType inTypeToCompare = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tempList[l], ChefParam.eIngredientType));
                        int chefLevelToCompare = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tempList[l], ChefParam.eChefUnlockLevel));
                        if (inType == inTypeToCompare && chefLevelToCompare < chefLevel)
                        {
                            selectedChef = tempList[l];
                        }
                    }
                }
            }

            chefIdsPlus.Add(selectedChef);
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Updating the index that should be initialy shown to the user.
            List<int> selectedChefs = RYGamePlayer.SharedInstance().CurrentChefList;
            // Each ingredient list is rotated, front card moved to the back, until its first card
            // is the chef CurrentChefList has for that ingredient. Example: list A, B, C with C
            // selected becomes B, C, A and then C, A, B. The selected chef must have a card in
            // that list, because the loop stops only when that chef reaches the front.
            int count = selectedChefs.Count;
            // An entry stays true only for an ingredient with no chef in CurrentChefList; it is
            // passed to that ingredient's stack.
            bool[] isIngridientsPresent = { true, true, true, true, true };

            for (int i = 0; i < count; i++)
            {
                IngredientsType cookingType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(selectedChefs[i], ChefParam.eIngredientType));
                switch (cookingType)
                {
                    case IngredientsType.eSpices:
                        isIngridientsPresent[0] = false;
                        if (m_spiceardSlot.Count > 0)
                        {
                            while (m_spiceardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_spiceardSlot[0];
                                m_spiceardSlot.Remove(tempCard);
                                m_spiceardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eFruits:
                        isIngridientsPresent[1] = false;
                        if (m_strawberryCardSlot.Count > 0)
                        {
                            while (m_strawberryCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_strawberryCardSlot[0];
                                m_strawberryCardSlot.Remove(tempCard);
                                m_strawberryCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eVeggies:
                        isIngridientsPresent[2] = false;
                        if (m_bracolliCardSlot.Count > 0)
                        {
                            while (m_bracolliCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_bracolliCardSlot[0];
                                m_bracolliCardSlot.Remove(tempCard);
                                m_bracolliCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eMilkProducts:
                        isIngridientsPresent[3] = false;
                        if (m_cheeseCardSlot.Count > 0)
                        {
                            while (m_cheeseCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_cheeseCardSlot[0];
                                m_cheeseCardSlot.Remove(tempCard);
                                m_cheeseCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eMeat:
                        isIngridientsPresent[4] = false;
                        if (m_meatCardSlot.Count > 0)
                        {
                            while (m_meatCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_meatCardSlot[0];
                                m_meatCardSlot.Remove(tempCard);
                                m_meatCardSlot.Add(tempCard);
                            }
                        }
                        break;
                }
            }
            // Stack indices follow the slot mapping: meat to 4, fruits to 1, veggies to 2, milk
            // products to 3, spices to 0. An empty list is replaced by a one-card list built from
            // chefIdsPlus, while the count argument stays 0 in that case.
            m_cardStacks[4].IntializeStack((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[0], IngredientsType.eMeat) }, m_meatCardSlot.Count, IngredientsType.eMeat, reset ? 1 : 0, isIngridientsPresent[4], true);
            m_cardStacks[1].IntializeStack((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[1], IngredientsType.eFruits) }, m_strawberryCardSlot.Count, IngredientsType.eFruits, reset ? 1 : 0, isIngridientsPresent[1], true);
            m_cardStacks[2].IntializeStack((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[2], IngredientsType.eVeggies) }, m_bracolliCardSlot.Count, IngredientsType.eVeggies, reset ? 1 : 0, isIngridientsPresent[2], true);
            m_cardStacks[3].IntializeStack((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[3], IngredientsType.eMilkProducts) }, m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, reset ? 1 : 0, isIngridientsPresent[3], true);
            m_cardStacks[0].IntializeStack((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[4], IngredientsType.eSpices) }, m_spiceardSlot.Count, IngredientsType.eSpices, reset ? 1 : 0, isIngridientsPresent[0], true);
        }
        else
        {
            // Updating the index that should be initialy shown to the user.
            List<int> selectedChefs = RYGamePlayer.SharedInstance().CurrentChefList;
            // Same rotation as the event branch, without tracking which ingredients have a
            // selected chef.
            int count = selectedChefs.Count;
            for (int i = 0; i < count; i++)
            {
                IngredientsType cookingType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(selectedChefs[i], ChefParam.eIngredientType));
                switch (cookingType)
                {
                    case IngredientsType.eMeat:
                        if (m_meatCardSlot.Count > 0)
                        {
                            while (m_meatCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_meatCardSlot[0];
                                m_meatCardSlot.Remove(tempCard);
                                m_meatCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eVeggies:
                        if (m_bracolliCardSlot.Count > 0)
                        {
                            while (m_bracolliCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_bracolliCardSlot[0];
                                m_bracolliCardSlot.Remove(tempCard);
                                m_bracolliCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eFruits:
                        if (m_strawberryCardSlot.Count > 0)
                        {
                            while (m_strawberryCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_strawberryCardSlot[0];
                                m_strawberryCardSlot.Remove(tempCard);
                                m_strawberryCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eMilkProducts:
                        if (m_cheeseCardSlot.Count > 0)
                        {
                            while (m_cheeseCardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_cheeseCardSlot[0];
                                m_cheeseCardSlot.Remove(tempCard);
                                m_cheeseCardSlot.Add(tempCard);
                            }
                        }
                        break;
                    case IngredientsType.eSpices:
                        if (m_spiceardSlot.Count > 0)
                        {
                            while (m_spiceardSlot[0].CHEF_ID != selectedChefs[i])
                            {
                                RYChefCard tempCard = m_spiceardSlot[0];
                                m_spiceardSlot.Remove(tempCard);
                                m_spiceardSlot.Add(tempCard);
                            }
                        }
                        break;
                }
            }

            // Outside events the fifth IntializeStack argument is always false.
            m_cardStacks[4].IntializeStack((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[0], IngredientsType.eMeat) }, m_meatCardSlot.Count, IngredientsType.eMeat, reset ? 1 : 0, false, true);
            m_cardStacks[1].IntializeStack((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[1], IngredientsType.eFruits) }, m_strawberryCardSlot.Count, IngredientsType.eFruits, reset ? 1 : 0, false, true);
            m_cardStacks[2].IntializeStack((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[2], IngredientsType.eVeggies) }, m_bracolliCardSlot.Count, IngredientsType.eVeggies, reset ? 1 : 0, false, true);
            m_cardStacks[3].IntializeStack((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[3], IngredientsType.eMilkProducts) }, m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, reset ? 1 : 0, false, true);
            m_cardStacks[0].IntializeStack((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(chefIdsPlus[4], IngredientsType.eSpices) }, m_spiceardSlot.Count, IngredientsType.eSpices, reset ? 1 : 0, false, true);
        }
       
    }

    /// <summary>
    /// Builds a card with the chef's localised name, evolve level, booster and booster range at its
    /// current upgrade and evolve level, without adding it to any list; updateAllSlots uses it for
    /// the locked placeholder cards.
    /// </summary>
    private RYChefCard createCardById(int chefId, IngredientsType inType)
    {
        // Values.
        string descText = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
        int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int bRange = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, upgradeLevel, evolveLevel);
        // Booster ids 0 to 13 map to the matching IngredientBoosters values; any other id falls
        // back to eNone.
        int boosterId = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType));
        IngredientBoosters booster;
        switch (boosterId)
        {
            case 0:
                booster = IngredientBoosters.eNone;
                break;
            case 1:
                booster = IngredientBoosters.eHorizontalBooster;
                break;
            case 2:
                booster = IngredientBoosters.eVerticalBooster;
                break;
            case 3:
                booster = IngredientBoosters.eConverterBooster;
                break;
            case 4:
                booster = IngredientBoosters.e3MovesBooster;
                break;
            case 5:
                booster = IngredientBoosters.eBomberBooster;
                break;
            case 6:
                booster = IngredientBoosters.eCrossBlaster;
                break;
            case 7:
                booster = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case 8:
                booster = IngredientBoosters.ePestBuster;
                break;
            case 9:
                booster = IngredientBoosters.eExtraMatchBooster;
                break;
            case 10:
                booster = IngredientBoosters.eIngredientRotator;
                break;
            case 11:
                booster = IngredientBoosters.eDiagonalBooster;
                break;
            case 12:
                booster = IngredientBoosters.eMagicalHatBooster;
                break;
            case 13:
                booster = IngredientBoosters.eElfBooster;
                break;
            default:
                booster = IngredientBoosters.eNone;
                break;
        }

        RYChefCard cCard = new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(descText), evolveLevel, booster, inType, bRange);
        return cCard;
    }

    /// <summary>
    /// Builds a card the same way as createCardById and appends it to the list for its ingredient;
    /// a card whose ingredient is none of the five is built but not stored.
    /// </summary>
    private void addChefToTheSlot(int chefId, IngredientsType inType, bool lockedChef = false)
    {
        // Values.
        string descText = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
        int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int bRange = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, upgradeLevel, evolveLevel);
        int boosterId = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType));
        IngredientBoosters booster;
        switch (boosterId)
        {
            case 0:
                booster = IngredientBoosters.eNone;
                break;
            case 1:
                booster = IngredientBoosters.eHorizontalBooster;
                break;
            case 2:
                booster = IngredientBoosters.eVerticalBooster;
                break;
            case 3:
                booster = IngredientBoosters.eConverterBooster;
                break;
            case 4:
                booster = IngredientBoosters.e3MovesBooster;
                break;
            case 5:
                booster = IngredientBoosters.eBomberBooster;
                break;
            case 6:
                booster = IngredientBoosters.eCrossBlaster;
                break;
            case 7:
                booster = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case 8:
                booster = IngredientBoosters.ePestBuster;
                break;
            case 9:
                booster = IngredientBoosters.eExtraMatchBooster;
                break;
            case 10:
                booster = IngredientBoosters.eIngredientRotator;
                break;
            case 11:
                booster = IngredientBoosters.eDiagonalBooster;
                break;
            case 12:
                booster = IngredientBoosters.eMagicalHatBooster;
                break;
            case 13:
                booster = IngredientBoosters.eElfBooster;
                break;
            default:
                booster = IngredientBoosters.eNone;
                break;
        }

        RYChefCard cCard = new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(descText), evolveLevel, booster, inType, bRange);
        // Appending keeps the order in which updateAllSlots adds chefs, which it later rotates to
        // bring the selected chef to the front.
        switch (inType)
        {
            case IngredientsType.eFruits:

                m_strawberryCardSlot.Add(cCard);
                break;
            case IngredientsType.eMeat:

                m_meatCardSlot.Add(cCard);
                break;
            case IngredientsType.eMilkProducts:

                m_cheeseCardSlot.Add(cCard);
                break;
            case IngredientsType.eSpices:

                m_spiceardSlot.Add(cCard);
                break;
            case IngredientsType.eVeggies:
                m_bracolliCardSlot.Add(cCard);
                break;
        }
    }

    #region Dialogue Closed
    public override void OnDialogueExitAnimationCompleted()
    {
        // Selections are saved before the base exit handling runs.
        selectedChefs();
        base.OnDialogueExitAnimationCompleted();
    }

    /**
     *  @brief Update the Chef which are selected by user in the playerpref fro local storage.
     */
    private void selectedChefs()
    {
        // Writes each stack's SELECTED_CHEF_ID under a fixed key for its index: 0 brown_chef, 1
        // red_chef, 2 green_chef, 3 yellow_chef, 4 pink_chef. A stack reporting -1 leaves its
        // stored key unchanged.
        for (int i = 0; i < 5; i++)
        {
            int selectedId = m_cardStacks[i].SELECTED_CHEF_ID;
            if (selectedId != -1)
            {
                switch (i)
                {
                    case 0:
                        PlayerPrefs.SetInt("brown_chef", selectedId);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("red_chef", selectedId);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("green_chef", selectedId);
                        break;
                    case 3:
                        PlayerPrefs.SetInt("yellow_chef", selectedId);
                        break;
                    case 4:
                        PlayerPrefs.SetInt("pink_chef", selectedId);
                        break;
                }
            }

        }
    }
    #endregion
}
