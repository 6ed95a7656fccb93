/*
 * Runs the on-screen tutorial overlay: a small or big speech dialogue, an optional chef model, a
 * pointing hand gesture, an optional image and several screen overlays, all driven by data handed
 * in from the tutorial manager. DisplayUserInterface starts a coroutine that polls until gameplay
 * is neither animating nor paused, resets every element, then passes the data to UpdateDetails.
 * UpdateDetails either runs a screen command carried in a TutorialUIRelatedData or lays out a
 * dialogue from a string-keyed dictionary through AssignDialogueProperties and then ChefAlignment
 * or DialogueAlignment, which end in the AnimateDialogue scale-in. A tap or the OK button runs
 * okButtonAction, which re-enables the grid, does per-tutorial cleanup and normally reports the
 * current tutorial as executed. The flags oneClick, okBtnPressed, isDialogueAnimating and
 * mForcedTutdisplaying are shared by these paths and are cleared again in OnDisable and
 * DisableAllTutorialElements.
 */
using UnityEngine;
using DG.Tweening;
using Almevia;
using UnityEngine.UI;
using Almevia.UserInterface;
using System.Collections;
using System;
using System.Collections.Generic;
using TMPro;
using Prime31;
using UnityEngine.EventSystems;

/// <summary>
/// Lives on a GameObject that is switched on for each tutorial display and off by CloseTutorials or
/// DisableAllTutorialElements, so most of its state is rebuilt on every display.
/// </summary>
public class RYTutorialInterface : MonoBehaviour
{
    //-----------------------------------------------------------------
    #region PUBLIC_VARIABLES

    [SerializeField] private GameObject mSmallDialogue;
    /// <summary>
    /// Full-screen overlay whose fillAmount EnableOverlay sets; DiableOverlay hides it and restores
    /// fillAmount to 1.
    /// </summary>
    [SerializeField] private Image mOverLay;
    /// <summary>
    /// Screen-specific overlays from here to mCornerChefBoxOverlay are turned on one at a time by
    /// EnableScreenOverlay and all turned off together by DiableOverlay.
    /// </summary>
    [SerializeField] private Image mUpgradeOverLay;
    [SerializeField] private Image mCommonBoxOverlay;
    [SerializeField] private Image mRareBoxOverlay;
    [SerializeField] private Image mCornerChefBoxOverlay;
    /// <summary>
    /// Dialogue used when the description is longer than 100 characters; it must have the same
    /// child order as the small dialogue, because AssignDialogueProperties reads children 2 to 5 by
    /// index.
    /// </summary>
    [SerializeField] private GameObject mBigDialogue;
    /// <summary>
    /// Pointing hand image; it is moved along paths by the gesture loop, bobbed by AnimateHand, and
    /// cloned as the template for collectible hands.
    /// </summary>
    [SerializeField] public Image mGesture;
    [SerializeField] public RYChefUI mChefModel;
    /// <summary>
    /// Anchor transforms indexed by casting TutorialDialoguePositions and TutorialChefPositions
    /// values to int, so the array order in the inspector must match those enum values.
    /// </summary>
    [SerializeField] private RectTransform[] mPositions;
    /// <summary>
    /// Pointer arrow sets for the small and big dialogues; AssignDialogueProperties copies one of
    /// them into mPointerImages.
    /// </summary>
    [SerializeField] private PointerImages mSmallPointer;
    [SerializeField] private PointerImages mBigPointer;

    #endregion


    //-----------------------------------------------------------------

    #region PRIVATE_VARIABLES
    private GameObject mDialogue;
    /// <summary>
    /// Button, title, description, image and pointer set below all belong to whichever dialogue
    /// AssignDialogueProperties last chose; before its first call they are null, which is why
    /// several methods test mDialogue first.
    /// </summary>
    private Button mDialogueButton;
    private TextMeshProUGUI mTitle;
    private TextMeshProUGUI mDescription;
    private PointerImages mPointerImages;
    private Image mImage;
    /// <summary>
    /// Chooses the divisors used for the dialogue offsets in DialogueAlignment and ChefAlignment.
    /// </summary>
    private bool mIsBigDialogue = false;
    private UIFlippable mDialogueFlipScript;
    private RectTransform mDialogueRect;
    /// <summary>
    /// True from AnimateDialogue until the DOMoveZ tween started in AnimateDialogueComplete
    /// finishes; OnMouseDown ignores taps while it is set.
    /// </summary>
    public bool isDialogueAnimating = false;
    /// <summary>
    /// Set when a forced tutorial is laid out and cleared when the dialogue finishes its scale-in
    /// or when DiableOverlay runs.
    /// </summary>
    private bool mForcedTutdisplaying = false;
    /// <summary>
    /// Last require_chef value read by UpdateUIElements; dialogueDisplay shows the chef only when
    /// it is nonzero.
    /// </summary>
    public int requireChef = 0;
    /// <summary>
    /// Guards OnMouseDown so a burst of presses starts TappedOnPanel once; okButtonAction clears
    /// it.
    /// </summary>
    private bool oneClick = false;
    private bool isCalled = false;
    /// <summary>
    /// Guards okButtonAction against a second run while the first is still waiting on the grid.
    /// </summary>
    private bool okBtnPressed = false;
    #endregion

    //-----------------------------------------------------------------
    #region PRIVATE_METHODS

    [SerializeField] private GameObject mHolder;
    /// <summary>
    /// Clones of the gesture made for collectible tutorials; cutPreviousHands destroys them and
    /// nulls the array.
    /// </summary>
    private GameObject[] m_hands;

    /// <summary>
    /// Position last requested for the dialogue; ChefAlignment stores the caller's value here even
    /// when it later overrides the local copy to the middle.
    /// </summary>
    private TutorialPositions mDialoguePosition;
    #endregion
    //-----------------------------------------------------------------
    #region PUBLIC_METHODS

    /// <summary>
    /// Initialize the ui elements of the tutorial
    /// </summary>
    private void InitializeUIElements()
    {
        // Scales both OK buttons to 1.5 over half a second on every reset.
        mSmallPointer.mOkButton.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
        mBigPointer.mOkButton.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
        // Hides both dialogues, both pointer sets, the gesture and the chef, so each display
        // starts from a blank screen.
        isDialogueAnimating = false;
        mBigPointer.mMain.SetActive(false);
        mSmallPointer.mMain.SetActive(false);
        mSmallDialogue.SetActive(false);
        mBigDialogue.SetActive(false);
        mGesture.gameObject.SetActive(false);
        mChefModel.gameObject.SetActive(false);
    }


    #region 4.HELP_INTERFACE

    /// -----------------------------------------------------------------
    /// <summary>
    /// Display the tutorial for the Tutorial ID
    /// </summary>
    /// -----------------------------------------------------------------
    public void DisplayUserInterface(System.Object data)
    {
        // Marks a tutorial flow as starting; resetScale clears it once the dialogue scale-in has
        // run, and OnMouseDown ignores taps while it is set.
        RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED = true;
        this.gameObject.SetActive(true);
        // Display is deferred to a coroutine so it can wait for the game to become idle before
        // touching any element.
        StartCoroutine(dispalyTuyt(data));
    }

    /// <summary>
    /// Polls every 0.01 seconds until ShouldWaitForExecution returns false, hiding the chef
    /// meanwhile whenever ShouldDisableChef says so.
    /// </summary>
    IEnumerator dispalyTuyt(object data)
    {
        bool shouldWait = true;

        while (shouldWait)
        {
            if (ShouldWaitForExecution())
            {
                if (ShouldDisableChef())
                {
                    mChefModel.gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }

        // Clears both tap guards so the new dialogue accepts a tap.
        okBtnPressed = false;
        oneClick = false;
        mChefModel.gameObject.SetActive(true);
        resetGesture();
        animatePlusatingDialog(true);
        this.gameObject.SetActive(true);
        // Puff is the default chef; ChefAlignment reassigns properties when the data names another
        // chef.
        mChefModel.AssignChefProperties((int)RYChefConfigurationManager.ChefName.Puff);
        // Runs after the activations above, so the chef, gesture and dialogues end up hidden again
        // until UpdateDetails lays them out.
        InitializeUIElements();
        UpdateDetails(data);

        // Tells the tutorial manager the display step is over once the layout has been applied.
        RYTutorialManager.SharedInstance().mTutorialAnimating = false;
    }

    /// <summary>
    /// Returns true while any of these hold: the grid is animating, the gameplay screen is paused,
    /// the player has PAUSE_ON_VIEW set, the new-recipe effect is running, or the gameplay screen
    /// exists and the event blocker image is active with no in-game team selection screen and no
    /// level fail screen in the hierarchy.
    /// </summary>
    bool ShouldWaitForExecution()
    {
        var gamePlayScreenUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene);
        var gamePlayScreen = gamePlayScreenUI == null ? null : gamePlayScreenUI.GetComponent<RYGamePlayScreen>();
        var screenInHier_teamSelectInGamePlay = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.TeamSelectionInGameplay);
        var screenInHier_LevelFail = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelFail);
        var isBlockerImageActive = RYUserInterfaceManager.SharedInstance().EVENT_BLOCKER_IMAGE.IsActive();
        bool teamSelectionInGameplayIsActive = false;
        // The blocker image counts only when the in-game team selection screen is absent, e.g.
        // blocker on and team selection open gives false.
        if (screenInHier_teamSelectInGamePlay==null)
        {
            teamSelectionInGameplayIsActive = isBlockerImageActive;
        }
        else
        {
            teamSelectionInGameplayIsActive = false;
        }

        // An open level fail screen cancels the blocker check whatever the team selection state.
        if (screenInHier_LevelFail != null)
        {
            teamSelectionInGameplayIsActive = false;
        }

        var result = (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().RUNNING_GRID_ANIMATION)
            || (gamePlayScreen != null && gamePlayScreen.PAUSED)
            || RYGamePlayer.SharedInstance().PAUSE_ON_VIEW
            || (RYGameSceneManager.SharedInstance()!=null && RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning)
            || (gamePlayScreen != null && teamSelectionInGameplayIsActive);

        return result;
    }

    /// <summary>
    /// True when the game is paused (PAUSE_ON_VIEW or the gameplay screen's PAUSED) or when a
    /// gameplay screen exists and the event blocker image is active; dispalyTuyt then hides the
    /// chef while it waits.
    /// </summary>
    bool ShouldDisableChef()
    {
        var gamePlayScreenUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene);
        var gamePlayScreen = gamePlayScreenUI == null ? null : gamePlayScreenUI.GetComponent<RYGamePlayScreen>();
        bool isBlockerImageActive;
        if (RYGamePlayer.SharedInstance().PAUSE_ON_VIEW || (gamePlayScreen != null && gamePlayScreen.PAUSED) || RYGamePlayer.SharedInstance().PAUSE_ON_VIEW)
        {
            isBlockerImageActive = true;
        }
        else
        {
            isBlockerImageActive = gamePlayScreen != null && RYUserInterfaceManager.SharedInstance().EVENT_BLOCKER_IMAGE.IsActive();
        }

        return isBlockerImageActive;
    }

    public void animatePlusatingDialog(bool val)
    {
    }

    /// <summary>
    /// Calls GetType on data, so data must be non-null; the comparison is an exact type match, so
    /// only TutorialUIRelatedData itself takes the command path and everything else is read as a
    /// dictionary.
    /// </summary>
    public void UpdateDetails(object data)
    {
        bool isComplexType = data.GetType() == typeof(TutorialUIRelatedData);
        if (isComplexType)
        {
            if (data != null)
            {
                ExecuteSreenCommand((TutorialUIRelatedData)data);
            }
        }
        else
        {
            // The as-cast yields a dictionary only for Dictionary<string, object>; every other
            // type becomes null here.
            Dictionary<string, object> dataDict = data as Dictionary<string, object>;
            UpdateUIElements(dataDict);
        }
    }

    /// <summary>
    /// Handles only the chef and OK-button entries; eOkButton hides the whole current dialogue, and
    /// other element kinds in the list are skipped.
    /// </summary>
    void HideTutorialElements(List<TutorialElements> entry)
    {
        foreach (var element in entry)
        {
            switch (element)
            {
                case TutorialElements.eTutorialChef:
                    if (mChefModel != null)
                    {
                        mChefModel.gameObject.SetActive(false);
                    }
                    break;
                case TutorialElements.eOkButton:
                    if (mDialogue != null) { mDialogue.SetActive(false); }
                    break;
               
            }
        }
    }

    /// -----------------------------------------------------------------
    /// <summary>
    /// Update the user inteference for Particular tutorial ID
    /// </summary>
    /// -----------------------------------------------------------------
    void UpdateUIElements(Dictionary<string, object> dataDict)
    {
        // Cleared first so a dictionary without require_chef leaves the chef hidden when
        // dialogueDisplay runs.
        requireChef = 0;

        // The dialogue size is chosen from the description length before any text is written, so
        // mTitle and mDescription point into the right dialogue; e.g. a 120-character description
        // selects the big dialogue.
        if (dataDict.ContainsKey("tut_desc"))
        {
            var description = dataDict["tut_desc"].ToString();
            AssignDialogueProperties(description.Length);
            if (!string.IsNullOrEmpty(description))
            {
                mDescription.text = description ?? "tut_desc";
            }

            if (dataDict.ContainsKey("tut_title"))
            {
                var title = dataDict["tut_title"].ToString();
                mTitle.text = title ?? "tut_title";
            }
        }

        // require_gesture present and nonzero shows the hand; present and zero leaves it as
        // InitializeUIElements left it (hidden); absent hides it explicitly.
        if (dataDict.ContainsKey("require_gesture"))
        {
            int doDisplay = Convert.ToInt32(dataDict["require_gesture"]);
            if (doDisplay != 0)
            {
                mGesture.gameObject.SetActive(true);
            }
        }
        else
        {
            mGesture.gameObject.SetActive(false);
        }

        // With a nonzero require_chef and a chef_alignment key, the dialogue is hidden and
        // ChefAlignment positions chef and dialogue, showing the dialogue again through
        // AnimateDialogue.
        if (dataDict.ContainsKey("require_chef"))
        {
            int doDisplayChef = Convert.ToInt32(dataDict["require_chef"]);
            requireChef = doDisplayChef;
            if (doDisplayChef != 0 && dataDict.ContainsKey("chef_alignment"))
            {
                int chefAlignment = Convert.ToInt32(dataDict["chef_alignment"]);
                // An alignment of -1 is mapped to 0, the first TutorialPositions value.
                chefAlignment = chefAlignment == -1 ? 0 : chefAlignment;
                
                mDialogue.gameObject.SetActive(false);
                // tut_type defaults to eNone and chef_id to Puff when the keys are missing.
                TutorialType tutorialType = TutorialType.eNone;
                if (dataDict.ContainsKey("tut_type"))
                {
                    tutorialType = (TutorialType)Convert.ToInt32(dataDict["tut_type"]);
                }
                var chefID = (int)RYChefConfigurationManager.ChefName.Puff;
                if (dataDict.ContainsKey("chef_id"))
                {
                    chefID = Convert.ToInt32(dataDict["chef_id"]);
                }
                ChefAlignment((TutorialPositions)chefAlignment, tutorialType, chefID);
            }
        }
        else if (dataDict.ContainsKey("tut_desc"))
        {
            // Reached only when require_chef is missing, so the dialogue is placed by
            // DialogueAlignment with no chef positioning.
            var description = dataDict["tut_desc"].ToString();
            AssignDialogueProperties(description.Length);
            if (!string.IsNullOrEmpty(description))
            {
              
                mDescription.text = description ?? "tut_desc";
                if (!dataDict.ContainsKey("require_chef"))
                {
                    DialogueAlignment();
                }
            }
        }
        // -1 stands for a missing tut_id and matches none of the special IDs.
        int tutorialId = dataDict != null && dataDict.ContainsKey("tut_id") ? Convert.ToInt32(dataDict["tut_id"]) : -1;
        // A forced tutorial shows the dialogue button and deactivates the grid so only the
        // dialogue can be used; exceptions from the grid call are swallowed, e.g. when no game
        // scene manager exists on a menu screen.
        if (dataDict.ContainsKey("force_type"))
        {
            int isForcedTut = Convert.ToInt32(dataDict["force_type"]);
            MandatoryLevel tutorialPriority = (MandatoryLevel)isForcedTut;
            if (tutorialPriority == MandatoryLevel.eForced)
            {
                mForcedTutdisplaying = true;
                mDialogueButton.gameObject.SetActive(true);
                try
                {
                    RYGameSceneManager.SharedInstance().mGridManager.deActivateGrid();
                }
                catch (Exception ex) { }


            }
            else if (tutorialPriority == MandatoryLevel.eNonForced)
            {
                // Non-forced and eNone tutorials hide the dialogue button; any other value leaves
                // it as AssignDialogueProperties set it (hidden).
                mDialogueButton.gameObject.SetActive(false);
            }
            else if (tutorialPriority == MandatoryLevel.eNone)
            {
                mDialogueButton.gameObject.SetActive(false);
            }
        }
        // Lets one specific tutorial ID deactivate the grid even when it is not forced.
        DisplayGridOverlayForSpecificTutorials(tutorialId);
        //--SHOW IMAGE
        if (dataDict.ContainsKey("tut_image"))
        { 
            // tut_image -1 hides the image; any other value is cast to a sprite ID and shown; with
            // no tut_image key the image keeps its previous state.
            int tutImageId = Convert.ToInt32(dataDict["tut_image"]);
            if (tutImageId != -1)
            {
                mImage.sprite = RYSpriteUtility.SharedInstance().GetSpriteOfID((RYSpriteUtility.SpriteIds)tutImageId);
                mImage.gameObject.SetActive(true);
            }
            else
            {
                mImage.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Deactivates the grid only for tutorial ID 388; exceptions are swallowed, so outside a game
    /// scene it does nothing.
    /// </summary>
    private void DisplayGridOverlayForSpecificTutorials(int tutID)
    {
        try
        {
            if (tutID == 388)
            {
                RYGameSceneManager.SharedInstance().mGridManager.deActivateGrid();
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Dispatches on data.mType; the runtime type of mData depends on the command: a list of
    /// elements, a list of world positions, a two-item object list, or anything whose ToString
    /// gives the dialogue text.
    /// </summary>
    void ExecuteSreenCommand(TutorialUIRelatedData data)
    {

        TutorialScreenCommand command = data.mType;
        switch (command)
        {
            case TutorialScreenCommand.eHideElements:
                {
                    List<TutorialElements> listOfElements = data.mData as List<TutorialElements>;
                    HideTutorialElements(listOfElements);
                }
                break;
            case TutorialScreenCommand.eAnimateHand:
                {
                    // The shift below writes back into the caller's list, so the passed positions
                    // are moved 0.3 units down permanently.
                    List<Vector3> positions = data.mData as List<Vector3>;
                    List<Vector3> trancPos = new List<Vector3>();
                    //Shift the positions a bit
                    for (int index = 0; index < positions.Count; index++)
                    {
                        positions[index] = new Vector3(positions[index].x, positions[index].y - 0.3f, positions[index].z);
                    }

                    if (positions != null)
                    {
                        foreach (var pos in positions)
                        {
                            // For tutorials 367, 341 and 351 each point moves another 0.3 down,
                            // otherwise 1 up; e.g. y 2.0 becomes 1.7 after the shift, then 1.4 or
                            // 2.7.
                            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 367 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 341 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 351))
                            {
                                trancPos.Add(new Vector3(pos.x, pos.y - 0.3f, pos.z));
                            }
                            else
                            {
                                trancPos.Add(new Vector3(pos.x, pos.y + 1f, pos.z));
                            }
                        }

                        // Same ID set as above: the hand is upright for those tutorials and
                        // rotated 180 degrees for all others, matching resetGesture.
                        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 367 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 341 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 351))
                        {
                            mGesture.transform.rotation = Quaternion.identity;
                        }
                        else
                        {
                            mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
                        }
                        AnimateGestureBegin(trancPos);
                    }
                }
                break;
            case TutorialScreenCommand.eStopHandAnim:
                // Killing the transform tweens stops the path, but the alpha tweens keep their own
                // IDs; hiding the object keeps them from being seen.
                mGesture.transform.DOKill();
                mGesture.gameObject.SetActive(false);
                break;
            case TutorialScreenCommand.eAnimateChef:
                {
                    // param[0] is the ChefAnimationStatus and param[1] the loop flag; both are
                    // unboxed with direct casts.
                    List<object> param = data.mData as List<object>;
                    ChefAnimationStatus animParam = (ChefAnimationStatus)param[0];
                    bool doLoop = (bool)param[1];
                    PlayChefAnimation(animParam, doLoop);
                }
                break;
            case TutorialScreenCommand.eShakeDialogue:
                ShakeDialogue();
                break;
            case TutorialScreenCommand.eGenericDialogue:
                {
                    string str = data.mData.ToString();
                    DisplayGenericDialogue(str);
                }
                break;
        }
    }

    /// <summary>
    /// Acts only when the current dialogue is hidden and reuses the widgets from the last
    /// AssignDialogueProperties call without resizing; the chef controller is tinted with a fully
    /// transparent white.
    /// </summary>
    void DisplayGenericDialogue(string inString)
    {
        if (!mDialogue.activeSelf)
        {
            mDescription.text = inString;
            RYGameSceneManager.SharedInstance().mChefController.ChangeColorOfChefToGrey(new Color(1, 1, 1, 0));
            // A hidden tutorial chef is brought in on the left, Drago on level 6 and Puff on other
            // levels; a visible one just goes idle and the dialogue is realigned.
            if (!mChefModel.gameObject.activeSelf)
            {
                int ChefId = (int)RYChefConfigurationManager.ChefName.Puff;
                if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 6)
                {
                    ChefId = (int)RYChefConfigurationManager.ChefName.Drago;
                }
                else
                {
                    ChefId = (int)RYChefConfigurationManager.ChefName.Puff;
                }
                ChefAlignment(TutorialPositions.eLeft, TutorialType.eNone, ChefId);
            }
            else
            {
                this.PlayChefAnimation(Almevia.ChefAnimationStatus.eTutIdle, false);
                DialogueAlignment();
            }
        }
    }
        

   /// <summary>
   /// Rotation is reset first so repeated punches always start from zero instead of from a
   /// half-finished punch.
   /// </summary>
   void ShakeDialogue()
    {
        if (mDialogue != null)
        {
            mDialogue.transform.localRotation = Quaternion.identity;
            // Punches by (10, 10, 5) degrees for one second with 10 vibrations and elasticity 1.
            mDialogue.transform.DOPunchRotation(new Vector3(10, 10, 5), 1f, 10, 1f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Proceeds only when all hold: not (object active and a forced tutorial still displaying), the
    /// dialogue is not hidden, a current tutorial exists and is forced, no dialogue animation is
    /// running, and HAS_TUT_FLOW_STARTED is false.
    /// </summary>
    public void OnMouseDown()
    {
        if ((this.gameObject.activeSelf && mForcedTutdisplaying == true) || ((mDialogue != null && mDialogue.activeSelf == false) || (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.FORCE_TYPE != MandatoryLevel.eForced) || isDialogueAnimating || RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED))
        {
            return;
        }
        // Setting oneClick before the coroutine starts stops further presses within the 0.05
        // second delay from starting more coroutines.
        if (!oneClick && !okBtnPressed)
        {
            oneClick = true;
            StartCoroutine(TappedOnPanel());
        }
       
    }


    /// <summary>
    /// Waits 0.05 seconds before acting on the tap, then follows the same path as the OK button.
    /// </summary>
    IEnumerator TappedOnPanel()
    {
        yield return new WaitForSeconds(0.05f);
        OnOkButtonClick();
    }

    /// <summary>
    /// okBtnPressed is held only across the optional wait for tutorial 378, where the coroutine
    /// waits until the grid reports GRID_ACTION_COMPLETED; after that the grid is marked not busy
    /// and reactivated, with exceptions swallowed.
    /// </summary>
    IEnumerator okButtonAction()
    {
        if (!okBtnPressed)
        {
            okBtnPressed = true;
            oneClick = false;
            if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mGridManager != null)
            {
                RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = false;
            }
            if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mGridManager != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 378)
            {
                yield return new WaitUntil(() => { bool val = true; return RYGameSceneManager.SharedInstance().mGridManager.GRID_ACTION_COMPLETED == val; });
            }
            okBtnPressed = false;
            try
            {
                RYGameSceneManager.SharedInstance().mGridManager.ActivateGrid();
            }
            catch (Exception ex)
            { }


            // Menu tutorials are those whose UI is team selection with goal, the level map or the
            // chef description screen; tutorial 23 is always treated as not a menu tutorial.
            UserInterfaceStates tutorialState = RYTutorialDetailsManager.SharedInstance().GetUserInterfaceForTutorial(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID);
            bool isMenuState = (tutorialState == UserInterfaceStates.TeamSelectionWithGoal || tutorialState == UserInterfaceStates.LevelMap || tutorialState == UserInterfaceStates.ChefDescriptionScreen);



            //CLEANUP SCRIPT
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 23)
                {
                    isMenuState = false;
                }

                // Per-tutorial cleanup: 75 loops the idle animation, 355 and 388 ask the grid to
                // reset tracks or portals, each inside a swallowed try.
                if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 75)
                {
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true);

                }
                else if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 355)
                {
                    try
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.resrTrackForTutorial();
                    }
                    catch (Exception ex)
                    {   }
                }
                else if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 388)
                {
                    try
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.resrPortalForTutorial();
                    }
                    catch (Exception ex)
                    {  }
                }

            }


            // Skips the executed report for a forced tutorial on a menu screen; every other case
            // reports it, e.g. forced on the game scene or non-forced anywhere.
            if (!(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.FORCE_TYPE == MandatoryLevel.eForced && isMenuState == true))
            {
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            }
            // The forced-click event is raised every time the guard above is passed, whether or
            // not the executed report was sent.
            GameEventManager.Instance.onEventForcedTutorialClicked(1);

        }
    }

    /// <summary>
    /// Entry point for the OK button; the coroutine keeps the grid wait from blocking the caller.
    /// </summary>
    public void OnOkButtonClick()
    {
        StartCoroutine(okButtonAction());
    }

    /// <summary>
    /// Resets the gesture, places it at the first point, then moves it along the path when there
    /// are two or more points or just shows it in place for a single point.
    /// </summary>
    public void AnimateGestureBegin(List<Vector3> inPositions)
    {
        resetGesture();
        if (inPositions != null && inPositions.Count != 0)
        {
            mGesture.transform.position = inPositions[0];
        }
        if (inPositions.Count > 1)
        {
            moveTheHand(inPositions);
        }
        else
        {
            mGesture.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// The path takes 0.2 seconds per point with linear ease, e.g. 3 points give 0.6 seconds;
    /// completion starts the fade-out step of the loop and the tween carries the GESTURE_ANIMATION
    /// ID so it can be killed.
    /// </summary>
    void moveTheHand(List<Vector3> inPosition)
    {
        mGesture.gameObject.SetActive(true);
        updateHandAlpha(Color.white);
        if (inPosition != null && inPosition.Count != 0)
        {
            mGesture.transform.DOKill();
            mGesture.transform.DOPath(inPosition.ToArray(), (inPosition.Count * 0.2f), PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() => { handAnimationComplete(inPosition); }).SetId((int)TweenIDs.GESTURE_ANIMATION);
        }
        else
        {
            mGesture.transform.DOKill();
            mGesture.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades the hand to transparent over 0.5 seconds, killing any earlier fade-out first so only
    /// one runs.
    /// </summary>
    void handAnimationComplete(object initialPos)
    {
        DOTween.Kill((int)TweenIDs.HIDE_GESTURE_ALPHA, false);
        DOTween.To(() => mGesture.color, updateHandAlpha, new Color(1f, 1f, 1f, 0f), 0.5f)
        .OnComplete(() => { fadeInHand(initialPos); })
        .SetId((int)TweenIDs.HIDE_GESTURE_ALPHA);

    }

    /// <summary>
    /// Setter handed to DOTween.To, so each alpha tween step writes straight into the gesture image
    /// colour.
    /// </summary>
    void updateHandAlpha(Color inColor)
    {
        mGesture.color = inColor;

    }

    /// <summary>
    /// Snaps back to the first point while transparent, then after a 2 second delay fades in over
    /// 0.5 seconds; a 3-point loop lasts 0.6 + 0.5 + 2 + 0.5 = 3.6 seconds.
    /// </summary>
    void fadeInHand(object inPos)
    {
        DOTween.Kill((int)TweenIDs.SHOW_GESTURE_ALPHA, false);
        List<Vector3> Pos = inPos as List<Vector3>;
        mGesture.transform.position = Pos[0];
        updateHandAlpha(new Color(1f, 1f, 1f, 0f));
        DOTween.To(() => mGesture.color, updateHandAlpha, Color.white, 0.5f)
            .SetDelay(2f)
            .OnComplete(() => { OnFadeInComplete(inPos); }).SetId((int)TweenIDs.SHOW_GESTURE_ALPHA);
    }

    /// <summary>
    /// Kills all three gesture tweens and starts again through AnimateGestureBegin, so the loop
    /// repeats until eStopHandAnim or resetGesture breaks it.
    /// </summary>
    void OnFadeInComplete(object pos)
    {
        DOTween.Kill((int)TweenIDs.HIDE_GESTURE_ALPHA, false);
        DOTween.Kill((int)TweenIDs.GESTURE_ANIMATION, false);
        DOTween.Kill((int)TweenIDs.SHOW_GESTURE_ALPHA, false);
        List<Vector3> Pos = pos as List<Vector3>;
        AnimateGestureBegin(Pos);
    }

    /// <summary>
    /// Kills the alpha tweens and the transform tweens, hides the hand and makes it transparent;
    /// the rotation follows the same ID rule as ExecuteSreenCommand, with 180 degrees when no
    /// tutorial is current.
    /// </summary>
    void resetGesture()
    {
        DOTween.Kill((int)TweenIDs.HIDE_GESTURE_ALPHA, false);
        DOTween.Kill((int)TweenIDs.SHOW_GESTURE_ALPHA, false);
        mGesture.transform.DOKill();
        mGesture.gameObject.SetActive(false);
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 367 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 341 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 351)
            {
                mGesture.transform.rotation = Quaternion.identity;
            }
            else
            {
                mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
            }
        }
        else
        {
            mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
        }
        updateHandAlpha(new Color(1f, 1f, 1f, 0f));
    }

    //---Chef-Model
    public void HideTutorialHand()
    {
        // Disables only the Image component, not the GameObject, so running tweens continue and
        // EnableHiddenTutorialHand makes the hand visible again at its current place.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eIngredientTutorial)
        {
            this.mGesture.enabled = false;
        }
    }

    public void EnableHiddenTutorialHand()
    {
        this.mGesture.enabled = true;
    }

    /// <summary>
    /// When the tutorial chef is hidden, the completion handler runs at once, so a callback stored
    /// in RYConstants.mTutorialCallbackChef still fires.
    /// </summary>
    public void PlayChefAnimation(ChefAnimationStatus inState, bool loop)
    {
        if (mChefModel != null && mChefModel.gameObject.activeSelf)
        {
            mChefModel.PlayChefAnimation(inState, loop, 1, this.OnChefAnimComplete, true);
        }
        else
        {
            OnChefAnimComplete(true);
        }
    }

    /// <summary>
    /// The stored callback is invoked once and then cleared so a later animation does not call it
    /// again; the chef then loops its idle animation.
    /// </summary>
    void OnChefAnimComplete(bool s)
    {
        if (RYConstants.mTutorialCallbackChef != null)
        {
            RYConstants.mTutorialCallbackChef(true);
            RYConstants.mTutorialCallbackChef = null;
        }
        mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true);
    }
    /// <summary>
    /// Positions the dialogue without moving a chef: always left, or middle for the start-map
    /// tutorial IDs in the list below; the offsets are fractions of the dialogue rect.
    /// </summary>
    private void DialogueAlignment()
    {
        mDialoguePosition = TutorialPositions.eLeft;
        Vector3 chefPos = Vector3.zero;
        Vector3 dialoguePos = Vector3.zero;
        UIFlippable diaFlip = mDialogueFlipScript;
        float diaWidth = this.mDialogueRect.rect.width;
        float diaHeight = this.mDialogueRect.rect.height;
        // Small dialogue example: a 450 by 300 rect gives a width offset of 100 and a height
        // offset of 400 (300 / 0.75).
        float dialogueWidthOffset = diaWidth / 4.5f;
        float dialogueHeightOffset = diaHeight / 0.75f;
        if (mIsBigDialogue)
        {
            dialogueHeightOffset = diaHeight / 3.5f;
        }
        // On iPhone X in the game scene the height offset becomes height / 6.25 for the big
        // dialogue and height / 3 for the small one, overriding the values above.
        if (RYUtilities.IsDeviceIPhoneX() && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.GameScene)
        {
            if (mIsBigDialogue)
            {
                dialogueHeightOffset = diaHeight / 6.25f;
            }
            else
            {
                dialogueHeightOffset = diaHeight / 3f;
            }
        }

        // Start-map tutorial IDs that force the middle layout; ChefAlignment keeps the same list.
        List<int> tutorialsInStartMap = new List<int>()
        {
            271,
            272,
            273,
            274,
            282,
            283
        };
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && tutorialsInStartMap.Contains(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID))
        {
            mDialoguePosition = TutorialPositions.eMid;
        }
        switch (mDialoguePosition)
        {
            case TutorialPositions.eLeft:
                // Left layout: anchor local position shifted right by the width offset and up by
                // the height offset, with the left pointer arrow shown.
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y + dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = true;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eRight:
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eRight].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y + dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = false;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomLeft:
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = true;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomRight:
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomRight].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = true;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMidLeft:
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eMidLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMidLeftPlus:
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eMidLeftPlus].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y + dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMid:
                chefPos = Vector3.zero;
                mChefModel.transform.position = chefPos;
                dialoguePos = Vector3.zero;
                // Middle layout centres the chef at world origin and places the dialogue 200 units
                // below the local origin with the top arrow.
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x, dialoguePos.y - 200, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidTop.gameObject.SetActive(true);
                break;
        }
        mPointerImages.mMain.gameObject.SetActive(true);

        // Tutorials 273, 274 and 283 turn off the vertical flip after the layout has set it.
        switch (currentTutorialID)
        {
            case 273:
                diaFlip.vertical = false;
                break;
            case 274:
                diaFlip.vertical = false;
                break;
            case 283:
                diaFlip.vertical = false;
                break;
            default:
                break;
        }
        // Shows the dialogue and starts its scale-in.
        AnimateDialogue();
    }


   
    /// <summary>
    /// Places chef and dialogue together for the requested position; chef positions come from
    /// anchor world positions plus chefOffset, dialogue positions from anchor local positions plus
    /// fractions of the dialogue rect.
    /// </summary>
    private void ChefAlignment(TutorialPositions inPos, TutorialType inType, int chefID)
    {
        mDialoguePosition = inPos;
        Vector3 chefPos = Vector3.zero;
        Vector3 dialoguePos = Vector3.zero;
        UIFlippable diaFlip = mDialogueFlipScript;
        float diaWidth = this.mDialogueRect.rect.width;
        float diaHeight = this.mDialogueRect.rect.height;
        // Small dialogue example: a 500 by 350 rect gives width offset 100 and height offset 200;
        // the big dialogue uses width / 3.8 and height / 3.5.
        float dialogueWidthOffset = diaWidth / 5;
        float dialogueHeightOffset = diaHeight / 1.75f;
        Vector3 chefOffset = Vector3.zero;

        if (mIsBigDialogue)
        {
            dialogueHeightOffset = diaHeight / 3.5f;
            dialogueWidthOffset = diaWidth / 3.8f;
        }

        //---
        if (RYUtilities.IsDeviceIPhoneX() && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.GameScene)
        {
            if (mIsBigDialogue)
            {
                dialogueHeightOffset = diaHeight / 8.25f;
            }
            else
            {
                dialogueHeightOffset = diaHeight / 1.35f;
            }

            chefOffset = new Vector3(0, 0.05f, 0f);
        }

        List<int> tutorialsInStartMap = new List<int>()
        {
            271,
            272,
            273,
            274,
            282,
            283
        };
        // The start-map IDs override the requested position to the middle for this layout only;
        // mDialoguePosition keeps the requested value.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && tutorialsInStartMap.Contains(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID))
        {
            inPos = TutorialPositions.eMid;
        }
        switch (inPos)
        {
            case TutorialPositions.eLeft:
                chefPos = mPositions[(int)TutorialChefPositions.eLeft].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y + dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eRight:
                chefPos = mPositions[(int)TutorialChefPositions.eRight].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eRight].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y + dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = false;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomLeft:
                chefPos = mPositions[(int)TutorialChefPositions.eBottomLeft].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = true;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomRight:
                chefPos = mPositions[(int)TutorialChefPositions.eBottomRight].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomRight].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset, dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = true;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomRightMid:
                chefPos = mPositions[(int)TutorialChefPositions.eBottomRight].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomRight].transform.localPosition;
                // Bottom-right-mid reuses the bottom-right anchors but drops the dialogue another
                // 1000 units; team selection drops 1500 and bottom-left-mid 1000.
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y - (dialogueHeightOffset + 1000), dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = true;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomRightTeamSelection:
                chefPos = mPositions[(int)TutorialChefPositions.eTeamSelection].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eTeamSelection].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x - dialogueWidthOffset, dialoguePos.y - (dialogueHeightOffset + 1500), dialoguePos.z);
                diaFlip.horizontal = true;
                diaFlip.vertical = true;
                mPointerImages.mMidRight.gameObject.SetActive(true);
                break;
            case TutorialPositions.eBottomLeftMid:
                chefPos = mPositions[(int)TutorialChefPositions.eBottomLeft].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eBottomLeft].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y - (dialogueHeightOffset + 1000), dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = true;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMidLeft:
                chefPos = mPositions[(int)TutorialChefPositions.eMidLeft].transform.position + chefOffset;
                mChefModel.transform.position = chefPos;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eMidLeft].transform.localPosition;
                // Mid-left raises the dialogue 400 units against the height offset, e.g. offset
                // 200 leaves it 200 above the anchor.
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y - dialogueHeightOffset + 400, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMid:
                chefPos = Vector3.zero;
                mChefModel.transform.position = chefPos + chefOffset;
                dialoguePos = Vector3.zero;
                // Middle places the dialogue 800 units below the local origin, further than
                // DialogueAlignment's 200.
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x, dialoguePos.y - 800, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidTop.gameObject.SetActive(true);
                break;
            case TutorialPositions.eMidLeftPlus:
                // Mid-left-plus applies chefOffset after the anchor lookup and uses no vertical
                // dialogue offset.
                chefPos = mPositions[(int)TutorialChefPositions.eMidLeftPlus].transform.position;
                mChefModel.transform.position = chefPos + chefOffset;
                dialoguePos = mPositions[(int)TutorialDialoguePositions.eMidLeftPlus].transform.localPosition;
                mDialogue.transform.localPosition = new Vector3(dialoguePos.x + dialogueWidthOffset, dialoguePos.y, dialoguePos.z);
                diaFlip.horizontal = false;
                diaFlip.vertical = false;
                mPointerImages.mMidLeft.gameObject.SetActive(true);
                break;
        }
        mPointerImages.mMain.gameObject.SetActive(true);

        mChefModel.gameObject.SetActive(true);

        // Scale 0.6 is the chef's resting size; the entry animation below scales back up to it
        // from zero.
        mChefModel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        // chefLocked is true when IsCharacterUnlocked returns true for chefID; with
        // SHOULD_PLAY_CHEF_ENTRY set and a gameplay tutorial it selects the 0.5 second entry delay
        // over 0.3.
        var chefLocked = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefID);
        mChefModel.AssignChefProperties(chefID);
        StartCoroutine(PlaySFX(currentTutorialID));

        // With an entry animation the dialogue appears only after the chef has scaled in, via
        // OnAnimationComplete; without one the chef plays an ID-specific animation and the
        // dialogue animates at once.
        if (RYTutorialManager.SharedInstance().SHOULD_PLAY_CHEF_ENTRY)
        {
            if (chefLocked && inType != TutorialType.eNonGamePlay)
            {
                mChefModel.transform.localScale = Vector3.zero;
                IngredientsType iType = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefID, ChefParam.eIngredientType));
                if (RYGameSceneManager.SharedInstance() != null)
                {
                    RYChefAnimation mChef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(iType);
                    mChefModel.transform.position = chefPos;
                    mChefModel.transform.localScale = Vector3.zero;
                    PlayChefEntryAnimation(0.5f);
                }
                else
                {
                    PlayChefEntryAnimation(0.5f);
                }
            }
            else
            {
                mChefModel.transform.localScale = Vector3.zero;
                PlayChefEntryAnimation(0.3f);
            }
        }
        else
        {
            // Tutorials 326, 329 and 332 loop a dance; 340, 341, 351 and 378 play worried once;
            // all others play the happy animation once, then OnAnimPlayComplete chooses what
            // follows.
            switch (currentTutorialID)
            {
                case 326:
                case 329:
                case 332:
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
                    break;
                case 340:
                case 341:
                case 351:
                case 378:
                   
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eWorried, false, 1, this.OnAnimPlayComplete);
                    break;
                default:
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutHappy, false, 1, this.OnAnimPlayComplete);
                   
                    break;
            }
            AnimateDialogue();
        }
    }

    /// <summary>
    /// For tutorials 340, 341, 351 and 378 plays the disgust voice clip 0.2 seconds after the chef
    /// layout starts; other IDs play nothing.
    /// </summary>
    IEnumerator PlaySFX(int currentTutorialID)
    {
        switch (currentTutorialID)
        {
            case 340:
            case 341:
            case 351:
            case 378:
                yield return new WaitForSeconds(0.2f);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_disgust, false, 0f, 1, 1);
                break;
            default:
                break;
        }
        yield return null;
    }

    /// <summary>
    /// Runs every frame: while the tutorial chef is visible it hides the gameplay chef controller,
    /// except in chef evolve and upgrade tutorials; otherwise it shows the controller again unless
    /// a popper, swapper, colour bomb or magic wand booster is selected on the grid.
    /// </summary>
    void Update()
    {
        if (mChefModel != null && mChefModel.gameObject.activeSelf == true)
        {
            if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE != TutorialType.eChefEvolvAndUpgradeTutorial)
            {
                RYGameSceneManager.SharedInstance().mChefController.gameObject.SetActive(false);
            }
        }
        else
        {
            if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
            {
                if (RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE == GridGamePlayState.ePopperSelected || RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE == GridGamePlayState.eSwapperSelected || RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE == GridGamePlayState.eColorBombSelected || RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE == GridGamePlayState.eMagicWandSelected)
                {
                    //do not disable 
                }
                else
                {
                    RYGameSceneManager.SharedInstance().mChefController.gameObject.SetActive(true);
                }
            }
        }
    }

    //------
    void Movechef(Vector3 from, Vector3 to)
    {
        // Builds a three-point arc whose middle point is halfway across and 1 unit above the
        // start, e.g. (0,0) to (4,2) passes (2,1), and tweens along it for one second under ID
        // 101.
        Vector3[] path = new Vector3[3];
        path[0] = from;
        path[2] = to;
        Vector3 mid = new Vector3((path[0].x + path[2].x) / 2, path[0].y + 1, path[0].z);
        path[1] = mid;
        DOTween.Kill(101, false);
        mChefModel.transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutExpo).SetId(101);
        PlayChefEntryAnimation(0.3f);
    }

    /// <summary>
    /// Setter for a position tween that writes the value straight onto the chef.
    /// </summary>
    void onMoveUpdate(Vector3 pos)
    {
        mChefModel.transform.position = pos;
    }

    //-----
    void PlayChefEntryAnimation(float delay = 0)
    {
        // Kills the previous entry tween (ID 91) so repeated calls restart cleanly; four IDs play
        // the worried animation before the chef scales to 0.6 over 0.4 seconds after the given
        // delay.
        DOTween.Kill(91, false);
        switch (currentTutorialID)
        {
            case 340:
            case 341:
            case 351:
            case 378:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eWorried, false, 1, null, true);
                break;
            default:
                break;
        }
        mChefModel.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.4f).OnComplete(OnAnimationComplete).SetEase(Ease.OutExpo).SetDelay(delay).SetId(91);
    }

    /// <summary>
    /// Called when the entry scale finishes: picks the follow-up animation by tutorial ID, then
    /// shows the dialogue.
    /// </summary>
    void OnAnimationComplete()
    {
        switch (currentTutorialID)
        {

            case 340:
            case 341:
            case 351:
            case 378:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eWorried, false, 1, this.OnAnimPlayComplete);
                break;
            case 334:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eRowBoosterHoldingBack, false, 1, this.OnAnimPlayComplete);
                break;
            default:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1, this.OnAnimPlayComplete);
                break;
        }
        AnimateDialogue();
    }

    /// <summary>
    /// -404 when there is no current tutorial; it matches no case, so every switch on this value
    /// takes its default branch.
    /// </summary>
    int currentTutorialID
    {
        get
        {
            int tutorialID = -404;
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                tutorialID = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID;
            }
            return tutorialID;
        }
    }

    /// <summary>
    /// Chooses what the chef does after a one-shot animation: 334 flips the booster in a loop, 43
    /// and 73/75/283/352 get an excited burst then idle, the worried IDs loop worried, 346 dances,
    /// 326/329/332 keep their dance, and the rest go idle.
    /// </summary>
    void OnAnimPlayComplete(bool state)
    {
        switch (currentTutorialID)
        {
            //RowBooster Anims
            case 334:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eRowBoosterFlipingInHand, true);
                break;
            case 326:
            case 329:
            case 332:
                break;
            case 43:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eExcite, false, 1, delegate (bool animB) {
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true);
                });
                break;
            case 73:
            case 75:
            case 283:
            case 352:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eExcite, false, 1, delegate (bool animB) {
                    mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true, 1, delegate (bool val) { });
                });
                break;
            case 340:
            case 341:
            case 351:
            case 378:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eWorried, true);
                break;
            case 346:
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
                break;
            default:

                mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true);
                break;
        }
    }


    /// <summary>
    /// Marks the dialogue as animating before showing it, so taps are ignored until
    /// AnimateDialogueComplete clears the flag.
    /// </summary>
    void AnimateDialogue()
    {
        isDialogueAnimating = true;
        mDialogue.SetActive(true);

        StartCoroutine(dialogueDisplay());
    }

    /// <summary>
    /// Re-flags the tutorial as in view when the interface is re-enabled while a dialogue is still
    /// shown.
    /// </summary>
    void OnEnable()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && mDialogue != null && mDialogue.gameObject.activeSelf)
        {
            RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW = true;
        }
    }
   
    /// <summary>
    /// Waits while PAUSE_ON_VIEW is set, then sets the holder to 0.2 and tweens From zero, so the
    /// holder grows from 0 to 0.2 over 0.5 seconds with an overshoot ease.
    /// </summary>
    IEnumerator dialogueDisplay()
    {
        while (RYGamePlayer.SharedInstance().PAUSE_ON_VIEW)
        {
            yield return new WaitForSeconds(0.01f);
        }
        mHolder.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        // The chef is shown only when the last dictionary asked for one.
        if (requireChef != 0)
        {
            mChefModel.gameObject.SetActive(true);
        }
        else
        {
            mChefModel.gameObject.SetActive(false);
        }

        RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW = true;
        mHolder.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).OnComplete(()=> { AnimateDialogueComplete(); }).From();
        mChefModel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        // resetScale runs when the 0.5 second scale-in should end, pinning the final scale and
        // clearing HAS_TUT_FLOW_STARTED so taps are accepted again.
        Invoke("resetScale", 0.5f);

    }

    /// <summary>
    /// Sets the holder to its resting scale of 0.2 and ends the flow-started state that blocks
    /// OnMouseDown.
    /// </summary>
    void resetScale()
    {
        mHolder.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED = false;

    }

    /// <summary>
    /// The match hint starts only while the interface is active; isDialogueAnimating is cleared 0.4
    /// seconds later when the Z move tween ends, and the forced flag is dropped at once.
    /// </summary>
    void AnimateDialogueComplete()
    {
        if (this.gameObject.activeSelf)
        {
            mHolder.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            StartCoroutine(AnimateMatch());
        }
        transform.DOMoveZ(0, 0.4f, false).OnComplete(() => {
            isDialogueAnimating = false;
        });
        mForcedTutdisplaying = false;
        GameEventManager.Instance.onEventTutorialDialogAnimationCompleted();
    }

    /// <summary>
    /// MATCH_CELLS holds flat cell indices turned into grid coordinates with the level's column
    /// count: row = index / columns, column = index % columns; e.g. 7 columns and index 17 give row
    /// 2, column 3.
    /// </summary>
    public IEnumerator AnimateMatch()
    {
        RYTutorialDetail lTutInstance = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (RYGameSceneManager.SharedInstance() != null && lTutInstance.MATCH_CELLS != null && lTutInstance.MATCH_CELLS.Count > 0)
        {
            // One cell, or a collectible tutorial, is shown with hands; two or more cells in other
            // tutorials are animated by the grid itself, and tutorial 83 also animates all
            // collectibles.
            if (lTutInstance.MATCH_CELLS.Count == 1 || lTutInstance.TUTORIAL_TYPE == TutorialType.eCollectible)
            {
                mGesture.transform.DOKill();
                DOTween.Kill((int)TweenIDs.HIDE_GESTURE_ALPHA, false);
                DOTween.Kill((int)TweenIDs.SHOW_GESTURE_ALPHA, false);
                if (lTutInstance.TUTORIAL_TYPE == TutorialType.eCollectible)
                {
                    if (lTutInstance.MATCH_CELLS.Count > 0)
                    {
                        // Collectible tutorials use up to the first three cells, one hand each at
                        // the cell's world position.
                        List<Vector3> returnPositions = new List<Vector3>();

                        int Pos1 = -1;
                        if (lTutInstance.MATCH_CELLS.Count > 0)
                        {
                            Pos1 = Convert.ToInt32(lTutInstance.MATCH_CELLS[0]);
                        }
                        int Pos2 = -1;
                        if (lTutInstance.MATCH_CELLS.Count > 1)
                        {
                            Pos2 = Convert.ToInt32(lTutInstance.MATCH_CELLS[1]);
                        }
                        int Pos3 = -1;
                        if (lTutInstance.MATCH_CELLS.Count > 2)
                        {
                            Pos3 = Convert.ToInt32(lTutInstance.MATCH_CELLS[2]);
                        }

                        GameObject cellInfo1 = null;
                        GameObject cellInfo2 = null;
                        GameObject cellInfo3 = null;

                        if (lTutInstance.MATCH_CELLS.Count > 0)
                        {
                            cellInfo1 = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER[Pos1 / RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL), Pos1 % RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL)].gameObject;
                        }
                        if (lTutInstance.MATCH_CELLS.Count > 1)
                        {
                            cellInfo2 = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER[Pos2 / RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL), Pos2 % RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL)].gameObject;
                        }
                          if (lTutInstance.MATCH_CELLS.Count > 2)
                        {
                            cellInfo3 = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER[Pos3 / RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL), Pos3 % RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL)].gameObject;
                        }

                        if(cellInfo1 != null)
                        {
                            returnPositions.Add(cellInfo1.transform.position);
                        }
                        if (cellInfo2 != null)
                        {
                            returnPositions.Add(cellInfo2.transform.position);
                        }
                        if (cellInfo3 != null)
                        {
                            returnPositions.Add(cellInfo3.transform.position);
                        }
                        AnimateHand(Vector3.one, TutorialHandAnimElements.Collectible, returnPositions);
                    }
                }



                else
                {
                    // A single cell shows the bobbing hand on that cell, except in tutorials 378
                    // and 340, which show no hand here.
                    if (lTutInstance.MATCH_CELLS.Count == 1 && lTutInstance.TUTORIAL_ID != 378 && lTutInstance.TUTORIAL_ID != 340)
                    {
                        int Pos1 = Convert.ToInt32(lTutInstance.MATCH_CELLS[0]);
                        GameObject cellInfo1 = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER[Pos1 / RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL), Pos1 % RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL)].gameObject;
                        AnimateHand(cellInfo1.transform.localPosition, TutorialHandAnimElements.eGridIngredients);
                    }
                }
            }
            else
            {

                RYGameSceneManager.SharedInstance().mGridManager.animateMatchForTutorial();
                if (lTutInstance != null && lTutInstance.TUTORIAL_ID == 83)
                {
                    RYGameSceneManager.SharedInstance().mGridManager.animateAllCollectibles();
                }
            }
        }
        else
        {
            // With no match cells the coroutine waits 0.8 seconds so the collectible animation for
            // tutorial 83 starts after the dialogue has settled.
            yield return new WaitForSeconds(0.8f);
            if (lTutInstance != null && lTutInstance.TUTORIAL_ID == 83)
            {
                RYGameSceneManager.SharedInstance().mGridManager.animateAllCollectibles();
            }
        }
    }

    /// <summary>
    /// Destroys every collectible hand clone still alive and drops the array so a new set can be
    /// made.
    /// </summary>
    public void cutPreviousHands()
    {
        if (m_hands != null)
        {
            for (var index = 0; index<m_hands.Length; index++)
            {
                if (m_hands[index] != null)
                {
                    Destroy(m_hands[index]);
                }
            }
        }
        m_hands = null;
    }

    /// <summary>
    /// Kills the previous "handTut" bob, makes the gesture opaque, centres it, points it down and
    /// draws it above its siblings before choosing a layout by element.
    /// </summary>
    public void AnimateHand(Vector3 inPos, TutorialHandAnimElements inEle = TutorialHandAnimElements.eNone, List<Vector3> inMultipleHandPos = null)
    {
        DOTween.Kill("handTut");
        mGesture.color = new Color(1f, 1f, 1f, 1f);
        mGesture.transform.localPosition = Vector3.zero;
        Vector3 newPos = Vector3.zero;
        mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
        mGesture.transform.SetAsLastSibling();
        if (inEle == TutorialHandAnimElements.Collectible)
        {
            if (inMultipleHandPos != null && inMultipleHandPos.Count > 0)
            {
                GameObject hand1 = null; 
                if (inMultipleHandPos.Count > 0)
                {
                    // Clones are made from the gesture itself and share its parent; earlier clones
                    // are removed only by cutPreviousHands, so it has to run before a new set is
                    // made.
                    hand1 = Instantiate(mGesture.gameObject, mGesture.transform.parent);
                }
                
                GameObject hand2 = null; 
                if (inMultipleHandPos.Count > 1)
                {
                    hand2 = Instantiate(mGesture.gameObject, mGesture.transform.parent);
                }
                
                GameObject hand3 = null; 
                if (inMultipleHandPos.Count > 2)
                {
                    hand3 = Instantiate(mGesture.gameObject, mGesture.transform.parent);
                }
                m_hands = new GameObject[3];
                m_hands[0] = hand1;
                m_hands[1] = hand2;
                m_hands[2] = hand3;
                if (hand1 != null)
                {
                    hand1.gameObject.SetActive(true);
                    hand1.transform.SetAsLastSibling();
                }
                if (hand2 != null)
                {
                    hand2.transform.gameObject.SetActive(true);
                    hand2.transform.SetAsLastSibling();
                }
                if (hand3 != null)
                {
                    hand3.gameObject.SetActive(true);
                    hand3.transform.SetAsLastSibling();
                }


                if (hand1 != null)
                {
                    // Subtracting (0, -0.8, 0) raises each hand 0.8 units above its cell; each
                    // then bobs between a point 0.2 units higher and its resting spot, looping
                    // forever.
                    hand1.transform.position = inMultipleHandPos[0] - new Vector3(0, -0.8f, 0);
                    hand1.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
                }
                if (hand2 != null)
                {
                    hand2.transform.position = inMultipleHandPos[1] - new Vector3(0, -0.8f, 0);
                    hand2.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
                }
                if (hand3 != null)
                {
                    hand3.transform.position = inMultipleHandPos[2] - new Vector3(0, -0.8f, 0);
                    hand3.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
                }

                Vector3 p1 = Vector3.zero;
                
                if (hand1 != null)
                {
                    p1 = hand1.transform.position + new Vector3(0, 0.2f, 0);
                }

                Vector3 p2 = Vector3.zero;
                if (hand2 != null)
                {
                    p2 = hand2.transform.position + new Vector3(0, 0.2f, 0);
                }

                Vector3 p3 = Vector3.zero;
                if (hand3 != null)
                {
                    p3 = hand3.transform.position + new Vector3(0, 0.2f, 0);
                }

                if (hand1 != null)
                {
                    hand1.transform.DOKill();
                    hand1.transform.DOMove(p1, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).From();
                }
                if (hand2 != null)
                {
                    hand2.transform.DOKill();
                    hand2.transform.DOMove(p2, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).From();
                }
                if (hand3 != null)
                {
                    hand3.transform.DOKill();
                    hand3.transform.DOMove(p3, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).From();
                }
                
            }
        }
        else
        {

            switch (inEle)
            {
                case TutorialHandAnimElements.eLevelMapMeButton:
                    // Each element subtracts a fixed offset from inPos in local space and sets a
                    // target; e.g. the level map button with inPos (0,0) sits at (120, 200),
                    // rotated 150 degrees, bobbing towards (130, 220).
                    mGesture.transform.localPosition = inPos - new Vector3(-120f, -200f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 150f));
                    newPos = mGesture.transform.localPosition + new Vector3(10f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.eChefUpgradeScreenLeo:
                    mGesture.transform.localPosition = inPos - new Vector3(-180f, 140f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(20f, -20f, 0f);
                    break;
                case TutorialHandAnimElements.ChefUpgradeChefBox:
                    mGesture.transform.localPosition = inPos - new Vector3(90f, -160f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -150f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.eLevelMapChefBox:
                    mGesture.transform.localPosition = inPos - new Vector3(150f, 200f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -47f));
                    newPos = mGesture.transform.localPosition + new Vector3(30f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.ChefUpgradeButton:
                    mGesture.transform.localPosition = inPos - new Vector3(-320f, 0, 0);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                    newPos = mGesture.transform.localPosition + new Vector3(-40f, 0, 0);
                    break;
                case TutorialHandAnimElements.ChefBoxScreenFreeButton:
                    mGesture.transform.localPosition = inPos - new Vector3(-100f, -200f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.ChefBoxScreenRareButton:
                    mGesture.transform.localPosition = inPos - new Vector3(-100f, 100f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.PickerBooster:
                    // Booster offsets depend on the device: iPhone X, high-display Android and all
                    // other devices each use their own vector.
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(-150f, 250f, 0f);
                    else if (RYUtilities.IsHighDisplayAndroidDevice())
                        mGesture.transform.localPosition = inPos - new Vector3(-100f, 250f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(-200f, 300f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.ColorBombBooster:
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(-200f, 250f, 0f);
                    else if (RYUtilities.IsHighDisplayAndroidDevice())
                        mGesture.transform.localPosition = inPos - new Vector3(-200f, 250f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(-250f, 300f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.eSwapperBooster:
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(-300f, 250f, 0f);
                    else if (RYUtilities.IsHighDisplayAndroidDevice())
                        mGesture.transform.localPosition = inPos - new Vector3(-300f, 250f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(-350f, 300f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.eMagicWandBooster:
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(-250f, 230f, 0f);
                    else if (RYUtilities.IsHighDisplayAndroidDevice())
                        mGesture.transform.localPosition = inPos - new Vector3(-250f, 230f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(-300f, 300f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(-20f, 20f, 0f);
                    break;
                case TutorialHandAnimElements.Collectible:
                    mGesture.transform.localPosition = inPos - new Vector3(-100f, 120f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.localPosition + new Vector3(40f, -60f, 0f);
                    break;
                case TutorialHandAnimElements.eGridIngredients:
                    // Grid ingredients use world space, so inPos is a world position and the
                    // offsets are in world units rather than UI units.
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.position = inPos - new Vector3(-0.3f, 0.8f, 0f);
                    else
                        mGesture.transform.position = inPos - new Vector3(-0.3f, 0.4f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 35f));
                    newPos = mGesture.transform.position + new Vector3(0.2f, -0.2f, 0f);
                    break;
                case TutorialHandAnimElements.eJournalButton:
                    mGesture.transform.localPosition = inPos - new Vector3(-300f, -150f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90f));
                    newPos = mGesture.transform.localPosition + new Vector3(40f, 0f, 0f);
                    break;
                case TutorialHandAnimElements.eChefEvolvChangeButton:
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(0f, 200f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(0f, 50f, 0f);
                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45f));
                    newPos = mGesture.transform.localPosition + new Vector3(0f, 25f, 0f);
                    break;
                case TutorialHandAnimElements.eChefEvolvChangeBtnTeamSelection:
                    if (RYUtilities.IsDeviceIPhoneX())
                        mGesture.transform.localPosition = inPos - new Vector3(-25, 50f, 0f);
                    else
                        mGesture.transform.localPosition = inPos - new Vector3(-25, 50f, 0f);
                    mGesture.transform.rotation = Quaternion.identity;
                    newPos = mGesture.transform.localPosition + new Vector3(0f, 25f, 0f);
                    break;
                case TutorialHandAnimElements.eChefEvolvChangeBtnChefUpgrade:

                    mGesture.transform.localPosition = inPos - new Vector3(0f, 50f, 0f);

                    mGesture.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45f));
                    newPos = mGesture.transform.localPosition + new Vector3(0f, 25f, 0f);
                    break;
                default:
                    break;
            }
            // From() starts the tween at newPos and moves back to the position set above, then
            // yoyos forever; grid ingredients tween in world space, every other element in local
            // space.
            mGesture.gameObject.SetActive(true);
            if (inEle == TutorialHandAnimElements.eGridIngredients)
            {
                mGesture.transform.DOMove(newPos, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).From().SetId("handTut");
            }
            else
            {
                mGesture.transform.DOLocalMove(newPos, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).From().SetId("handTut");
            }
        }
    }
    
    /// <summary>
    /// Descriptions over 100 characters use the big dialogue, 100 or fewer the small one; e.g.
    /// exactly 100 picks small. Children 2 to 5 must be title, description, button and image.
    /// </summary>
    public void AssignDialogueProperties(int length)
    {
        mIsBigDialogue = false;
        if (length > 100)
        {
            mPointerImages = mBigPointer;
            mDialogue = mBigDialogue;
            mTitle = mDialogue.transform.GetChild(2).GetComponent<TextMeshProUGUI>();
            mDescription = mDialogue.transform.GetChild(3).GetComponent<TextMeshProUGUI>();
            mDialogueButton = mDialogue.transform.GetChild(4).GetComponent<Button>();
            mImage = mDialogue.transform.GetChild(5).GetComponent<Image>();
            mIsBigDialogue = true;
            // The button starts hidden on both dialogues; UpdateUIElements shows it again only for
            // forced tutorials.
            mDialogueButton.gameObject.SetActive(false);
        }
        else
        {
            mPointerImages = mSmallPointer;
            mDialogue = mSmallDialogue;
            mTitle = mDialogue.transform.GetChild(2).GetComponent<TextMeshProUGUI>();
            mDescription = mDialogue.transform.GetChild(3).GetComponent<TextMeshProUGUI>();
            mDialogueButton = mDialogue.transform.GetChild(4).GetComponent<Button>();
            mImage = mDialogue.transform.GetChild(5).GetComponent<Image>();
            mIsBigDialogue = false;
            mDialogueButton.gameObject.SetActive(false);
        }

        // ResetPointers runs after mPointerImages is switched, so it hides the arrows of the
        // chosen set only.
        ResetPointers();
        if (mDialogue != null)
        {
            mDialogueFlipScript = mDialogue.GetComponent<UIFlippable>();
            mDialogueRect = mDialogue.GetComponent<RectTransform>();
        }
    }
    /// <summary>
    /// Deactivating the object also runs OnDisable, which clears the click guard and the in-view
    /// flag.
    /// </summary>
    public void CloseTutorials()
    {
        this.gameObject.SetActive(false);
        this.isDialogueAnimating = false;
    }

    /// <summary>
    /// Tutorials 102, 112, 348, 252 and 349 hide the overlay instead of filling it; with no current
    /// tutorial the overlay is shown at the given fill.
    /// </summary>
    public void EnableOverlay(float value = 1)
    {
        RYTutorialDetail currentTutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if(currentTutorialDetail == null || (currentTutorialDetail.TUTORIAL_ID != 102 &&
            currentTutorialDetail.TUTORIAL_ID != 112 &&
            currentTutorialDetail.TUTORIAL_ID != 348 &&
            currentTutorialDetail.TUTORIAL_ID != 252 &&
            currentTutorialDetail.TUTORIAL_ID != 349))
        {
            mOverLay.fillAmount = value;
            mOverLay.gameObject.SetActive(true);
        }
        else
        {
            mOverLay.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Turns on one screen overlay per call without hiding the others; unknown types do nothing.
    /// </summary>
    public void EnableScreenOverlay(OverLayType inType)
    {
        switch (inType)
        {
            case OverLayType.eUpgradeOverlay:
                mUpgradeOverLay.gameObject.SetActive(true);
                break;
            case OverLayType.eCommonChefBoxOverlay:
                mCommonBoxOverlay.gameObject.SetActive(true);
                break;
            case OverLayType.eRareChefBoxOverlay:
                mRareBoxOverlay.gameObject.SetActive(true);
                break;
            case OverLayType.eChefBoxUpgradeScreenOverlay:
                mCornerChefBoxOverlay.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides every overlay, restores the full fill and clears the forced-display flag that blocks
    /// OnMouseDown.
    /// </summary>
    public void DiableOverlay()
    {
        mForcedTutdisplaying = false;
        mOverLay.gameObject.SetActive(false);
        mOverLay.fillAmount = 1f;
        mUpgradeOverLay.gameObject.SetActive(false);
        mCommonBoxOverlay.gameObject.SetActive(false);
        mCornerChefBoxOverlay.gameObject.SetActive(false);
        mRareBoxOverlay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every element and the interface itself and clears both tap guards so the next display
    /// starts clean.
    /// </summary>
    public void DisableAllTutorialElements()
    {
        mBigPointer.mMain.SetActive(false);
        mSmallPointer.mMain.SetActive(false);
        mSmallDialogue.SetActive(false);
        mBigDialogue.SetActive(false);
        mGesture.gameObject.SetActive(false);
        mChefModel.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        oneClick = false;
        okBtnPressed = false;
    }

    /// <summary>
    /// Hides all four pointer arrows of the current set; the alignment methods then show the single
    /// arrow that matches the layout.
    /// </summary>
    private void ResetPointers()
    {
        this.mPointerImages.mMidLeft.gameObject.SetActive(false);
        this.mPointerImages.mMidRight.gameObject.SetActive(false);
        this.mPointerImages.mMidTop.gameObject.SetActive(false);
        this.mPointerImages.mMidBot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the animating flag and the click guard and tells the tutorial manager nothing is in
    /// view, so a half-finished display does not block the next one.
    /// </summary>
    void OnDisable()
    {
        if (isDialogueAnimating)
        {
            isDialogueAnimating = false;
        }
        oneClick = oneClick ? false : oneClick;
        RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW = false;
    }
    #endregion
    #endregion
    //-----------------------------------------------------------------
}
