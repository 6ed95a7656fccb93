/*
 * Runs one level of the match-grid scene, from setup through tutorials to a win, a loss or a skip.
 * Other code reaches it through a static lookup. StartGame is the setup step: it resets the
 * per-level flags, subscribes the event handlers, and creates the chef and recipe controllers and
 * a pool of connection objects. StartTutorial then opens the level's tutorial or chef hint and
 * releases the grid. Booster tutorial steps share the scroll view's saved parent and sibling
 * index: OnTutorialDialogueEntryCompleted records them, and OnForcedtutClicked or OnGamePlayExit
 * restores them. Grid and recipe events lead to CheckForLevelComplete and showLevelCompleteUI,
 * which save progress, or to the out-of-moves popup, and ResetGameScene tears all of it down.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Almevia;
using Almevia.UserInterface;

public class RYGameSceneManager : MonoBehaviour {
    /// <summary>
    /// Cached scene instance returned by SharedInstance. OnEnable overwrites it with the component
    /// being enabled, and ResetGameScene clears it unless the reset is for a replay, which makes
    /// the next SharedInstance call search by tag again.
    /// </summary>
    private static RYGameSceneManager mGlobalRef;

    /// <summary>
    /// Screen behind GAME_PLAY_SCREEN; set in the inspector and refreshed in StartGame from the
    /// user interface manager's GameScene entry.
    /// </summary>
    [SerializeField]
    private RYGamePlayScreen mGamePlayScreen;
    public RYChefPlayerController mChefController;
    
    /// <summary>
    /// Created by CreateChefNRecipeManager or CreateRecipe, and destroyed and set to null in
    /// ResetGameScene, so handlers that use it check for null first.
    /// </summary>
    public RYRecipePlayController mRecipeController;
    public GameObject mConnectionPrefab;
    public GameObject mConnectionBoosterPrefab;
    
    public RYGridManager mGridManager;
    public RYBorderDisplayManager mBorderDisplayManger;
    public RYGridBaseManager mGridBaseManager;
    public RYEnvtSystem  mEnvtSystem;
    public RYLevelEndEffect mLevelEndEffect;
    public RYNewRecipeEffect mNewRecipeEffect;
    /// <summary>
    /// Filled by GenerateObjectsForConnection with a new list of 15 inactive copies of
    /// mConnectionPrefab at each start; ResetGameScene sets it to null.
    /// </summary>
    [SerializeField]
    public List<GameObject> mPooledObjectsForConnection;
    
    /// <summary>
    /// Container named ConnectionObjects under this transform that parents the pooled connection
    /// objects; destroying it in ResetGameScene removes all of them with it.
    /// </summary>
    private GameObject mConnectionObject;
    /// <summary>
    /// Original parent, sibling index and local position of the booster scroll view, captured when
    /// a booster tutorial moves the scroll view under the tutorials transform; OnForcedtutClicked
    /// and OnGamePlayExit restore the parent and sibling index.
    /// </summary>
    private Transform mButtonParent;
    private int mButtonIndex;
    private Vector3 mLocalPosition;
    private bool mRunningMatchAnimations;
    /// <summary>
    /// Backs CAN_SETTING_BUTTON_TAKE_TAP; StartGame clears it and StartTutorial decides its value
    /// for the level.
    /// </summary>
    private bool mCanSettingButtonTakeTap;
    public bool STOP_CELL_FALL;
    private bool m_isNewReciepeEffectRunning;
    private DateTime christmasDate = new DateTime(DateTime.Now.Year, 12, 25);
    [SerializeField]
    private ParticleSystem mSnowEffect;
    /// <summary>
    /// Orientation seen at the last StartGame, and the number of starts at which it differed. The
    /// field starts as DeviceOrientation.Unknown, so the first start on a device that reports a
    /// real orientation counts as one.
    /// </summary>
    private DeviceOrientation mPreviousScreenOrientation;
    public int mTotalDeviceRotation;
    /// <summary>
    /// Guard for OnLevelBlastAnimationComplete so the level-end effect starts once per level;
    /// StartGame clears it.
    /// </summary>
    private bool m_isBlastCompleted;

    public bool CAN_SETTING_BUTTON_TAKE_TAP
    {
        get { return mCanSettingButtonTakeTap; }
        set { mCanSettingButtonTakeTap = value; }
    }

    public bool RUNNING_GRID_ANIMATION {
        get { return mRunningMatchAnimations; }
        set { mRunningMatchAnimations = value; }
    }

    public RYGamePlayScreen GAME_PLAY_SCREEN
    {
        get
        {
            return mGamePlayScreen;
        }
    }

    public bool IS_NEW_RECIEPE_EFFECT_RUNNING
    {
        get
        {
            return m_isNewReciepeEffectRunning;
        }
        set
        {
            m_isNewReciepeEffectRunning = value;
        }
    }

    /// <summary>
    /// Returns the cached instance. On a miss it finds the GameObject tagged GameSceneManager and
    /// takes its RYGameSceneManager component; with no such object, or no component on it, the
    /// result is null and the next call searches again.
    /// </summary>
    public static RYGameSceneManager SharedInstance()
    {

        if (mGlobalRef == null)
        {
            GameObject gameSceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
            if (gameSceneManager != null)
            {
                mGlobalRef = gameSceneManager.GetComponent<RYGameSceneManager>();
            }
        }

        return mGlobalRef;
    }

    void OnEnable()
    {
        // Claims the static reference for the instance being enabled, so a scene manager enabled
        // later replaces an earlier one in SharedInstance.
        mGlobalRef = this;

        // Each handler is removed before it is added, so repeated enables leave exactly one
        // subscription; in C# removing a delegate that is not subscribed has no effect. StartGame
        // repeats this pair and OnDisable undoes it.
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventForcedTutorialClicked += OnForcedtutClicked;

        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += OnTutorialDialogueEntryCompleted;
    }
    /// <summary>
    /// Hides the current recipe's GameObject around a cut scene, and EnableRecipeAfterCutScenePlay
    /// shows it again. With no recipe controller both do nothing; when a controller exists, both
    /// expect CURRENT_RECIPE to be set.
    /// </summary>
    public void DisableRecipeForCutSceneType()
    {
        if(mRecipeController!=null)
            mRecipeController.CURRENT_RECIPE.gameObject.SetActive(false);
    }

    public void EnableRecipeAfterCutScenePlay()
    {
        if (mRecipeController != null)
            mRecipeController.CURRENT_RECIPE.gameObject.SetActive(true);
    }

    public int GetApplinceOrder()
    {
        return mEnvtSystem.GetApplinceOrderLayer ();
    }
    // Game Start.
    public void StartGame(bool isHintBeforePlay)
    {
        // Captured before mGamePlayScreen is refreshed below, so the booster count check at the
        // end of StartGame reads the screen reference as it was on entry.
        RYGamePlayScreen gamePlayScreen = SharedInstance().GAME_PLAY_SCREEN;
        // Per-level flags start out false for this level: recipe effect, blast guard, settings
        // button, new recipe effect and skip button.
        mNewRecipeEffect.mRecipeEffectRunning = false;
        m_isBlastCompleted = false;
        mCanSettingButtonTakeTap = false;
        m_isNewReciepeEffectRunning = false;
        mNewRecipeEffect.IS_SKIP_BUTTON_PRESSED = false;
        // On iPhone X the whole local position is zeroed here; after the environment system
        // starts, only y is zeroed again further down.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            transform.localPosition = Vector3.zero;
        }
        // PlayerPrefs markers are written at level start: ForceQuit_GamePlay only when unlimited
        // lives are off, and SpecialEvent_EnergyReducedOnPause only on the special event screen.
        // StartGame does not clear either of them.
        if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            PlayerPrefs.SetInt("ForceQuit_GamePlay", 1);
        }
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 1);
        }

        RYSoundManager.SharedInstance().PauseSFXSound();
        // If the interface lookup yields nothing, the chained GetComponent call throws and the
        // empty catch keeps the previous mGamePlayScreen. If the interface exists without an
        // RYGamePlayScreen, GetComponent returns null and that null is stored.
        try { mGamePlayScreen =  RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene).GetComponent<RYGamePlayScreen>();}
		catch{ };
        RYGamePlayer.SharedInstance ().HAS_TUT_FLOW_STARTED = false;
        // Repeats the OnEnable subscriptions. ResetGameScene calls OnDisable without disabling the
        // component, so on a replay OnEnable does not run again and these lines restore the
        // handlers.
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventForcedTutorialClicked += OnForcedtutClicked;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += OnTutorialDialogueEntryCompleted;
        // Makes the level-end backdrop fully transparent black; ResetGameScene only deactivates
        // it.
        mLevelEndEffect.mBackGroundBg.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        if (this.gameObject.activeSelf)
        {
            int sceneId = RYGamePlayer.SharedInstance ().CURRENT_LEVEL;          
        }

        RYAnalyticsEventManager.SharedInstance().LevelBeginEvent ();
        // With a hint before play the environment system is not started here, and
        // CreateChefNRecipeManager receives the same flag, so no recipe controller is made either.
        if (!isHintBeforePlay)
        {
            mEnvtSystem.StartEnvtSystem();
        }
        // Subscribes the level-fail, chop, piece-fall and back-animation handlers; OnDisable
        // removes them again.
        AssignEvents();
        if (RYUtilities.IsDeviceIPhoneX())
        {
            Vector3 finalPosition = transform.localPosition;
            finalPosition.y = 0f;
            transform.localPosition = finalPosition;
        }
        CreateChefNRecipeManager(isHintBeforePlay);

        GenerateObjectsForConnection();
        mGridManager.updateGridPosition();
        // Counts orientation changes across starts. Example: the first start in Portrait goes from
        // Unknown to Portrait, making the count 1; a second Portrait start leaves it at 1; a
        // LandscapeLeft start makes it 2.
        if(mPreviousScreenOrientation != Input.deviceOrientation)
        {
            mPreviousScreenOrientation = Input.deviceOrientation;
            mTotalDeviceRotation++;
        }

        // With fewer than four unlocked boosters the booster scroll is frozen at sensitivity 0;
        // with four or more it scrolls at 2. Example: three boosters give 0, five give 2.
        if (gamePlayScreen.UnlockedBoosters.Count < 4 )
        {
            gamePlayScreen.m_scrollController.SetScrollSensitivity(0.0f);
        }
        else
        {
            gamePlayScreen.m_scrollController.SetScrollSensitivity(2.0f);
        }
    }

    public void CheckForEffect()
    {
    }

    /// <summary>
    /// Marks the grid busy; StartTutorial clears the flag when it finishes.
    /// </summary>
    void keepGrodBusy()
    {
        mGridManager.GRID_BUSY = true;
    }

    public int GetRecipeAssetBundleVersion(RemyAssetBundleType asType)
    {
        int versionNumber = 3;
        return versionNumber;
    }


    /// <summary>
    /// Persists configuration, starts the grid's opening animation and sets from_skip_level back to
    /// 0; OnSkipToLevelComplete and WaitForMedalAnim set that key to 1.
    /// </summary>
    public void StartPlay()
    {
        writeToFiles();
        mGridManager.gridStartAnimation ();
        PlayerPrefs.SetInt ("from_skip_level", 0);
    }

    private void writeToFiles()
    {
        RYConfigManager.SharedInstance().WriteConfigFiles(true); // write to file
    }

    /// <summary>
    /// Runs the same goal panel steps as DisplayGoalPanel after a 1.3 second wait, without the
    /// level or active checks.
    /// </summary>
    IEnumerator delayedCall()
    {
        yield return new WaitForSeconds(1.3f);
        mGamePlayScreen.setGoalPanelDetails();
        mGamePlayScreen.slideInGoalPanel();
    }

    /// <summary>
    /// Shows the goal panel at once, but only for levels above 1 and while this GameObject is
    /// active; on level 1 nothing is shown.
    /// </summary>
    public void DisplayGoalPanel()
    {
        ///////////////check if level is above 1 //////////////////
        if (this.gameObject.activeSelf && RYGamePlayer.SharedInstance().CURRENT_LEVEL > 1)
        {
            mGamePlayScreen.setGoalPanelDetails();
            mGamePlayScreen.slideInGoalPanel();
        }
    }

    

    // Event Manager
    void OnDisable()
    {
        // Removes every handler this class subscribes: the two tutorial handlers from OnEnable and
        // StartGame and the four from AssignEvents. ResetGameScene calls this directly, so the
        // handlers are dropped even while the component stays enabled.
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventRecipeHealthFilled -= checkForLevelFail;
        GameEventManager.Instance.EventChopAnimationComplete -= OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted -= OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish -= EventBackAnimationFinish;

    }

    /// <summary>
    /// Coroutine that opens the level's tutorial or chef hint and sets the upgrade chef button's
    /// visibility and tap state for each case. Every branch continues to the grid release at the
    /// end.
    /// </summary>
    public IEnumerator StartTutorial()
    {
        // Waits 0.5 seconds when the current level has reached the unlock level stored for chef
        // 202; if that chef data is missing there is no wait. Example: with unlock level 10, level
        // 12 waits and level 8 does not.
        if (RYChefDetailManager.SharedInstance().GetChefDataFromParam(202, ChefParam.eChefUnlockLevel) != null)
        {
            int chef202UnlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(202, ChefParam.eChefUnlockLevel));

            if (RYGamePlayer.SharedInstance().CURRENT_LEVEL >= chef202UnlockLevel)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        ///////////////////////////// check if there is hint ///////////////
        if (!RYGridConfigManger.Instance().LevelHasHint())
        {
            // Levels without a hint wait a further 0.3 seconds, so such a level past the chef 202
            // unlock level waits 0.8 seconds in total.
            yield return new WaitForSeconds(0.3f);
        }
        // Input is turned back on before any tutorial is shown; the forced upgrade-button paths
        // below turn it off again.
        RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = true;
        // InitiateTutorialForLevel selects the tutorial for this level; CURRENT_TUTORIAL is read
        // right after and may still be null.
        if (RYGridConfigManger.Instance().LevelHasTutorial())
        {
            RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.GameScene, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;

            // Tutorial 401 keeps the settings button from taking taps; any other case, including
            // no current tutorial, allows them.
            if (tutorialDetail != null && tutorialDetail.TUTORIAL_ID == 401)
                mCanSettingButtonTakeTap = false;
            else
                mCanSettingButtonTakeTap = true;
            if (tutorialDetail != null)
            {
                // Types outside this list of nine take the generic path: the upgrade chef button
                // is hidden and made untappable, and the tutorial is displayed at once. The listed
                // types are handled in the branches below.
                if (tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eRecipeTutorial && tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eInvalidIngredientTutorial && 
                    tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eColorBomb && tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eSwapper && 
                    tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.ePicker && tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eMagicWandTutorial &&
                    tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eCollectible && tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eChefEvolvAndUpgradeTutorial &&
                     tutorialDetail.TUTORIAL_TYPE != Almevia.TutorialType.eBoosterFall)
                {
                    mGamePlayScreen.EnableUpgradeChefButton(false, false);
                    mGamePlayScreen.UpgradeButtonCanTakeTap(false);                  
                    mGamePlayScreen.PauseResumTutorialUpgradeChefButton(false);

                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                }
                else
                {
                    // Booster-fall tutorial: the tutorial is shown, then the tutorial chef's
                    // booster counter and meter are both filled to BOOSTER_TRIGGER_COUNT before
                    // the chef controller checks for a booster fall.
                    if(tutorialDetail.TUTORIAL_TYPE == Almevia.TutorialType.eBoosterFall)
                    {
                        mGamePlayScreen.EnableUpgradeChefButton(false, false);
                        mGamePlayScreen.UpgradeButtonCanTakeTap(false);
                        mGamePlayScreen.PauseResumTutorialUpgradeChefButton(false);

                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        // The chef data value for the tutorial's CHEF_ID is converted to int and
                        // then to IngredientsType, and that type is used to find the chef object.
                        IngredientsType ingredientsType = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tutorialDetail.CHEF_ID, ChefParam.eIngredientType));
                        RYChefAnimation chefObject = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(ingredientsType);
                        chefObject.UpdateBoosterProgressCount(chefObject.BOOSTER_TRIGGER_COUNT);
                        chefObject.UpdateProgressiveMeter(chefObject.BOOSTER_TRIGGER_COUNT);

                        yield return new WaitForSeconds(0.2f);
                        // The check is started only if this GameObject is still active after the
                        // 0.2 second wait, because Unity will not start a coroutine on an inactive
                        // object. Its callback OnBoosterFallChecked marks the tutorial executed
                        // and displays the current one.
                        if (this.gameObject.activeSelf)
                        {
                            StartCoroutine(RYGameSceneManager.SharedInstance().mChefController.CheckForBoosterFall(OnBoosterFallChecked));
                        }
                    }
                    else if(tutorialDetail.TUTORIAL_TYPE == Almevia.TutorialType.eInvalidIngredientTutorial && tutorialDetail.TUTORIAL_ID == 390
                            && RYGridConfigManger.Instance().LevelHasHint())
                    {
                        // Invalid-ingredient tutorial 390 on a level with a hint: the upgrade
                        // button is enabled and tappable, and the tutorial is displayed only if
                        // the grid config allows the chef upgrade tutorial.
                        mGamePlayScreen.UpgradeButtonCanTakeTap(true);
                        mGamePlayScreen.EnableUpgradeChefButton(true , false);                        

                        if (RYGridConfigManger.Instance().CanShowChefUpgradeTutorial())
                        {
                            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        }
                    }
                    else
                    {
                        // Evolve-and-upgrade tutorials 401 and 403 depend on ChefType.eBob's
                        // evolve and upgrade levels and on the attempt history of the current
                        // level; other IDs of this type go to CheckForTutorials.
                        if (tutorialDetail.TUTORIAL_TYPE == Almevia.TutorialType.eChefEvolvAndUpgradeTutorial)
                        {
                            if(tutorialDetail.TUTORIAL_ID == 401 || tutorialDetail.TUTORIAL_ID == 403)
                            {
                                int chefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(Almevia.ChefType.eBob);
                                int chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(Almevia.ChefType.eBob);

                                // This branch runs only when the level has exactly one failed
                                // attempt and zero replays. Example: failed 1 and replays 0
                                // qualifies; failed 2, or replays 1, falls to the checks below.
                                if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 && RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                                {
                                    // Tutorial 401 forces the upgrade button tutorial only while
                                    // eBob's evolve level is at most 2 and its upgrade level is 0.
                                    // Example: evolve 2 and upgrade 0 qualifies; evolve 3 or
                                    // upgrade 1 ends the tutorial instead.
                                    if (tutorialDetail.TUTORIAL_ID == 401 && chefEvolveLevel <= 2 && chefUpgradeLevel == 0)
                                    {
                                        // Enables the button and waits 0.5 seconds. It then turns
                                        // off the event system and shows the tutorial with a full
                                        // overlay and a hand on the chef change button at an x
                                        // offset of 400. Finally it pauses the grid. Tutorial 403
                                        // repeats these steps below.
                                        mGamePlayScreen.EnableUpgradeChefButton(true , true);
                                        yield return new WaitForSeconds(0.5f);

                                        RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = false;

                                        mGamePlayScreen.UpgradeButtonCanTakeTap(true);

                                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

                                        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);
                                        mGamePlayScreen.SetUpChefUpgradeButtonTut();
                                        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(400f, 0.0f, 0.0f), TutorialHandAnimElements.eChefEvolvChangeButton);
                                        mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;
                                        mGamePlayScreen.ResetAnimation();
                                    }
                                    else if (tutorialDetail.TUTORIAL_ID == 403)
                                    {
                                        // Scans the current chef list for chef 201 among chefs
                                        // whose ingredient type value is 1, stopping at the first
                                        // match. Example: for the list [105, 201], the flag is set
                                        // if 201 has type 1 and stays false if it has another
                                        // type.
                                        bool isEvolveRewardRecieved = false;

                                        List<int> chefList = RYGamePlayer.SharedInstance().CurrentChefList;
                                        for (int i = 0; i < chefList.Count; i++)
                                        {                                          
                                            if (Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefList[i], ChefParam.eIngredientType)) == 1)
                                            {
                                                if (chefList[i] == 201)
                                                {
                                                    isEvolveRewardRecieved = true;
                                                    break;
                                                }                                            
                                            }
                                        }

                                        // Without that chef, the forced upgrade sequence used for
                                        // tutorial 401 runs; with it, the button is enabled and
                                        // the tutorial ends without being displayed.
                                        if (!isEvolveRewardRecieved)
                                        {
                                            mGamePlayScreen.EnableUpgradeChefButton(true, true);
                                            yield return new WaitForSeconds(0.5f);

                                            RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = false;

                                            mGamePlayScreen.UpgradeButtonCanTakeTap(true);

                                            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

                                            RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);                                            
                                            mGamePlayScreen.SetUpChefUpgradeButtonTut();
                                            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(400f, 0.0f, 0.0f), TutorialHandAnimElements.eChefEvolvChangeButton);
                                            mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;
                                            mGamePlayScreen.ResetAnimation();
                                        }
                                        else
                                        {
                                            mGamePlayScreen.UpgradeButtonCanTakeTap(true);
                                            mGamePlayScreen.EnableUpgradeChefButton(true, false);
                                            RYTutorialManager.SharedInstance().EndTutorial(false);                                           
                                        }
                                    }
                                    else
                                    {
                                        // Tutorial 401 with eBob beyond those levels ends without
                                        // enabling the button.
                                        RYTutorialManager.SharedInstance().EndTutorial(false);
                                    }
                                }
                                else if(tutorialDetail.TUTORIAL_ID == 401)
                                {
                                    // A first attempt with no failures and no replays hides the
                                    // button and ends tutorial 401. Any other history, such as two
                                    // failures, enables the button and ends it.
                                    if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0 && RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                                    {
                                        mGamePlayScreen.PauseResumTutorialUpgradeChefButton(false);
                                        mGamePlayScreen.EnableUpgradeChefButton(false, false);
                                        RYTutorialManager.SharedInstance().EndTutorial(false);
                                    }
                                    else
                                    {
                                        mGamePlayScreen.UpgradeButtonCanTakeTap(true);
                                        mGamePlayScreen.EnableUpgradeChefButton(true, false);
                                        RYTutorialManager.SharedInstance().EndTutorial(false);
                                    }
                                }
                                else
                                {
                                    // Tutorial 403 outside the single-failure case ends with the
                                    // button enabled and tappable.
                                    mGamePlayScreen.PauseResumTutorialUpgradeChefButton(true);
                                    mGamePlayScreen.UpgradeButtonCanTakeTap(true);
                                    mGamePlayScreen.EnableUpgradeChefButton(true, false);
                                    RYTutorialManager.SharedInstance().EndTutorial(false);
                                }
                            }
                            else
                            {
                                // Other evolve-and-upgrade IDs hide the upgrade button and hand
                                // the current tutorial to CheckForTutorials, which acts only on
                                // the IDs it lists.
                                mGamePlayScreen.EnableUpgradeChefButton(false, false);
                                mGamePlayScreen.UpgradeButtonCanTakeTap(false);
                                CheckForTutorials();
                            }
                                      
                                
                        }
                        else
                        {
                            // The remaining listed types land here: recipe, invalid ingredient
                            // other than the 390 hint case, color bomb, swapper, picker, magic
                            // wand and collectible.
                            mGamePlayScreen.EnableUpgradeChefButton(false, false);
                            mGamePlayScreen.UpgradeButtonCanTakeTap(false);
                            CheckForTutorials();
                        }
                    }
                }                     
            }
            else
            {
                // The level is marked as having a tutorial but none was selected, so the upgrade
                // button is enabled as on a level without one.
                mGamePlayScreen.UpgradeButtonCanTakeTap(true);
                mGamePlayScreen.EnableUpgradeChefButton(true , false);
            }
        }
        else
        {
            // Without a tutorial, the upgrade and settings buttons take taps from the start.
            mGamePlayScreen.UpgradeButtonCanTakeTap(true);
            mGamePlayScreen.EnableUpgradeChefButton(true , false);

            mCanSettingButtonTakeTap = true;       
            // A key above 0 names the chef for an in-game hint. All chefs and the upgrade button
            // are hidden, and the ChefHintInGame interface receives the chef id and hint text in a
            // dictionary under isChefHint, chef_id and hint_string.
            KeyValuePair<int, string> keyValuePair = RYGridConfigManger.Instance().GetChefHintForGameplay();
            if (keyValuePair.Key > 0)
            {
                Dictionary<string, object> keyval = new Dictionary<string, object>();
                keyval.Add("isChefHint", true);
                keyval.Add("chef_id", keyValuePair.Key);
                keyval.Add("hint_string", keyValuePair.Value);

                RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);
                RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false , false);

                RYUserInterface.UserInterfaceCommunicationData chefCommunicationData = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.GameScene, AlertStatus.eNuetral, keyval);
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefHintInGame, chefCommunicationData);                
            }            
        }
        // All branches reach this point: the grid is no longer busy and its intro is marked
        // complete, including after the forced tutorials that paused it.
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = false;
        RYGameSceneManager.SharedInstance().mGridManager.m_introCompleted = true;
        RYGamePlayScreen gamePlayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

        // For picker, magic wand, swapper and color bomb tutorials the boosters panel is moved
        // with MoveBoostersPanelDown(false); other types leave it as it is.
        bool isBoosterTutorial = false;
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            isBoosterTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == Almevia.TutorialType.ePicker
                || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == Almevia.TutorialType.eMagicWandTutorial
                || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == Almevia.TutorialType.eSwapper
                || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == Almevia.TutorialType.eColorBomb;
        if(isBoosterTutorial)
            gamePlayScreen.MoveBoostersPanelDown(false);
    }

    /// <summary>
    /// The tutorial is marked executed before the manager is asked to display its current tutorial,
    /// so what is shown reflects the state after that mark.
    /// </summary>
    private void OnCompletingTutorialTrigger()
    {
        RYUtilities.LogText("Triggerred tutorial");
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
    }

    /// <summary>
    /// Runs when a tutorial dialog finishes animating in. For booster tutorials 251, 111, 101 and
    /// 347 it selects that booster, hides the others and moves the scroll view under the tutorials
    /// transform. SetParent keeps the world position by default, so the local position passed to
    /// AnimateHand is the button's position within the tutorials transform.
    /// </summary>
    void OnTutorialDialogueEntryCompleted()
    {
        RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutorialDetail != null)
        {
            switch (tutorialDetail.TUTORIAL_ID)
            {
                case 251:
                    if (mGamePlayScreen != null)
                    {
                        mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand, null);
                        mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eMagicWand);

                        // This capture must come before SetParent; OnForcedtutClicked and
                        // OnGamePlayExit use it to return the scroll view to its slot.
                        mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                        mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                        mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;

                        mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.eMagicWandBooster);
                        mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eMagicWand);
                    }
                    break;
                case 111:
                    if (mGamePlayScreen != null)
                    {
                        mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb, null);
                        mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eColorBomb);

                        mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                        mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                        mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;

                        mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition,TutorialHandAnimElements.ColorBombBooster);
                        mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eColorBomb);
                    }
                    break;
                case 101:
                    if (mGamePlayScreen != null)
                    {
                        mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker, null);
                        mGamePlayScreen.getHideAllExcept(InGameUIDisplay.ePicker);

                        mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                        mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                        mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;

                        mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.PickerBooster);
                        mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.ePicker);
                    }
                    break;
                    
                case 347:
                    if (mGamePlayScreen != null)
                    {
                        mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper, null);
                        mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eSwapper);

                        mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                        mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                        mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;

                        mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);                        
                        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.eSwapperBooster);
                        mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eSwapper);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets up the scene for the current tutorial ID. Opening steps 347, 101, 251 and 111 show a
    /// full overlay and disable grid touch. Follow-up steps 348, 349, 102, 252 and 112 show a half
    /// overlay, animate a match on the grid and start the tutorial's match animation. Other IDs, or
    /// no current tutorial, do nothing.
    /// </summary>
    private void CheckForTutorials()
    {
        RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutorialDetail != null)
        {
            switch (tutorialDetail.TUTORIAL_ID)
            {
                case 347:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                    break;

                case 348:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    break;

                case 349:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    break;

                case 101:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                    break;

                case 102:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    break;

                case 251:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);
                    // Only the magic wand opening step also sets the booster scroll sensitivity to
                    // 0 here.
                    mGamePlayScreen.m_scrollController.SetScrollSensitivity(0.0f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                    break;

                case 252:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    break;

                case 111:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1.0f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                    break;

                case 112:
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    break;

                case 121:
                    // The overlay value is 0.383 on iPhone X and 0.345 elsewhere; unlike the other
                    // follow-up steps, no AnimateMatch coroutine is started.
                    if (RYUtilities.IsDeviceIPhoneX())
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.383f);
                    }
                    else
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.345f);
                    }
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    break;
            }
        }
    }

    /// <summary>
    /// Advances the forced booster tutorials when the player performs the highlighted action. It
    /// acts only while a tutorial is current and in view, and the int argument is not read. Opening
    /// steps restore the scroll view and call CheckForTutorials again, which sets up whatever
    /// tutorial the manager reports after TriggerCurrentTutorialExecuted.
    /// </summary>
    void OnForcedtutClicked(int f)
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
        {
            switch (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID)
            {
                case 347:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper, null);
                    mGamePlayScreen.getShowAllBoosters();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    // Restores the parent and sibling index saved in
                    // OnTutorialDialogueEntryCompleted; with SetParent's default behaviour, the
                    // scroll view keeps its current world position.
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);                    
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    CheckForTutorials();
                    break;

                case 348:
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();                    
                    CheckForTutorials();
                    break;

                // Steps 349, 102, 112 and 252 finish here: the overlay is removed and the tutorial
                // marked executed, with no further setup.
                case 349:
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    break;

                case 101:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker, null);
                    mGamePlayScreen.getShowAllBoosters();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    CheckForTutorials();
                    break;

                case 102:
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    break;

                case 111:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb, null);
                    mGamePlayScreen.getShowAllBoosters();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    CheckForTutorials();
                    break;

                case 112:
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    break;

                case 251:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand, null);
                    mGamePlayScreen.getShowAllBoosters();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    CheckForTutorials();
                    break;

                case 252:
                    RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    // Completing step 252 also records in user config that the magic wand tutorial
                    // has been shown.
                    RYUserConfigManager.SharedInstance().SetMagicWandTutorialShown();
                    break;
            }
        }
    }

    /// <summary>
    /// Called from ResetGameScene to put the booster scroll view back when a level is left during a
    /// booster tutorial. mButtonParent is assigned only in OnTutorialDialogueEntryCompleted, so it
    /// stays null, and nothing is moved, until a booster dialog has run on this instance.
    /// </summary>
    void OnGamePlayExit()
    {
        RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if(tutorialDetail != null && mButtonParent != null)
        {
            switch (tutorialDetail.TUTORIAL_TYPE)
            {
                case TutorialType.ePicker:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker, null);
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    break;
                case TutorialType.eColorBomb:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb, null);
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    break;
                case TutorialType.eSwapper:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper, null);
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    break;
                case TutorialType.eMagicWandTutorial:
                    mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand, null);
                    mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                    mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    break;
            }
        }
    }

    /// <summary>
    /// Set while a cell picked with the picker stays pressed (RYGridManager.pickerMode).
    /// </summary>
    public bool shouldShowPickerTutorial;

    /// <summary>
    /// Routes booster actions to OnForcedtutClicked only at the matching step: picker click 101 and
    /// use 102, color bomb click 111 and use 112, swapper click 347 or 348 and use 348 or 349,
    /// magic wand click 251 and use 252.
    /// </summary>
    public void OnPickerClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 101)
        {
            OnForcedtutClicked(1);
        }
    }

    public void OnColorBombClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 111)
        {
            OnForcedtutClicked(1);
        }
    }

    /// <summary>
    /// At step 348, both the swapper click and its use advance the tutorial.
    /// </summary>
    public void OnSwapperClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 347 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 348)
            {
                OnForcedtutClicked(1);
            }
        }
    }

    public void OnMagicWandClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 251)
        {
            OnForcedtutClicked(1);
        }
    }

    public void OnSwapperUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 348 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 349)
            {
                OnForcedtutClicked(1);
            }
        }
    }

    public void OnPickerUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 102)
        {
            OnForcedtutClicked(1);
        }
    }

    public void OnColorUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 112)
        {
            OnForcedtutClicked(1);
        }
    }

    public void OnMagicWandUsed()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 252)
        {
            OnForcedtutClicked(1);
        }
    }

    /// <summary>
    /// Builds a new root GameObject named Chef_Controller, adds the chef controller and generates
    /// the chefs; mChefController then points to this new instance rather than to any inspector
    /// value.
    /// </summary>
    private void CreateChefs()
    {
        GameObject chefs = new GameObject("Chef_Controller");
        mChefController = chefs.AddComponent<RYChefPlayerController>();
        mChefController.GenerateChefs();


    }
    /// <summary>
    /// Chefs are always created, but the recipe controller only when isCutScene is false; StartGame
    /// passes isHintBeforePlay here, and CreateRecipe covers the other case later with its
    /// cut-scene flags.
    /// </summary>
    private void CreateChefNRecipeManager(bool isCutScene)
    {
        CreateChefs();
        if (!isCutScene)
        {
            GameObject recipes = new GameObject("Recipe_Controller");
            mRecipeController = recipes.AddComponent<RYRecipePlayController>();
            // Parents the recipe controller under the object tagged Player; FindWithTag returns
            // null when no active object has that tag, and the transform access then throws.
            mRecipeController.transform.SetParent(GameObject.FindWithTag("Player").transform);
            mRecipeController.InitializeRecipe(false, false);
        }
    }
    public void CreateRecipe(bool isIntroCutScene = false, bool isCutSceneSecond = false)
    {
        GameObject recipes = new GameObject("Recipe_Controller");
        mRecipeController = recipes.AddComponent<RYRecipePlayController>();
        mRecipeController.transform.SetParent(GameObject.FindWithTag("Player").transform);

        mRecipeController.InitializeRecipe(isIntroCutScene, isCutSceneSecond);
    }

    /// <summary>
    /// Creates the ConnectionObjects container under this transform with 15 inactive instances of
    /// mConnectionPrefab inside it, and replaces the pool list with a new one on each call.
    /// </summary>
    private void GenerateObjectsForConnection()
    {
        GameObject obj = new GameObject();
        mConnectionObject = obj;
        mConnectionObject.transform.SetParent(transform);

        mPooledObjectsForConnection = new List<GameObject>();
        obj.name = "ConnectionObjects";
        obj.transform.SetParent(this.transform);
        mConnectionObject = obj;

        for (int i = 0; i < 15; i++)
        {
            GameObject objConnection;
            objConnection = GameObject.Instantiate(mConnectionPrefab) as GameObject;
            objConnection.transform.SetParent(obj.transform);
            mPooledObjectsForConnection.Add(objConnection);
            objConnection.SetActive(false);
        }
    }

    /// <summary>
    /// poolObjects and clearPoolObjects delegate to the grid's piece mechanism; ResetGameScene also
    /// calls clearPool on it directly.
    /// </summary>
    public void poolObjects()
    {		
		mGridManager.m_piecesMechanism.poolAllPieces ();
	}

    public void clearPoolObjects()
    {
		mGridManager.m_piecesMechanism.clearPool ();
    }

    /// <summary>
    /// Passes a match's ingredient type and count on to the chef controller.
    /// </summary>
    public void PostMatch(Almevia.IngredientsType inType,int count)
    {
        mChefController.OnMakingMatch(inType, count);
    }
	/// <summary>
	/// On pointer release, copies isValid into the chef controller's grid overlay flag, and resets
	/// the chefs unless the current tutorial is 324, 327, 330, 333 or 336. Example: isValid false
	/// during tutorial 330 clears the overlay flag but leaves the chefs as they are; with no
	/// tutorial, the chefs are reset with false.
	/// </summary>
	public void OnUserPointerUp(bool isValid)
	{		
		bool isvalidForTutorial = false;
        // An exception while reading the current tutorial is logged and treated as no tutorial, so
        // the chefs are still reset.
        try {
		RYTutorialDetail detail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if(detail != null)
		{
		isvalidForTutorial= isvalidForTutorial || (detail != null && (detail.TUTORIAL_ID ==333 ||detail.TUTORIAL_ID ==336|| detail.TUTORIAL_ID ==327 ||detail.TUTORIAL_ID ==324|| detail.TUTORIAL_ID ==330));
		}
        } catch{ RYUtilities.LogError("current tutorial is probably null"); }
		if(isValid) {
			mChefController.IS_GRID_OVERLAY_ACTIVE = true;
		} else {
			mChefController.IS_GRID_OVERLAY_ACTIVE = false;
		}

		if (!isvalidForTutorial) {
			mChefController.ResetAllChefs (isValid);	
		}
	}

    /// <summary>
    /// When the back animation finishes, the recipe is disabled only if the controller reports
    /// BASKET_IS_LAST.
    /// </summary>
    private void EventBackAnimationFinish()
    {
        if (mRecipeController != null)
        {
            if (mRecipeController.BASKET_IS_LAST)
            {
                mRecipeController.DisableRecipe();
            }
        }
    }

    /// <summary>
    /// Disables the finished recipe if a controller exists, then chooses between level completion
    /// and the next recipe.
    /// </summary>
    public void OnRecipeAnimationFinished()
    {
        if (mRecipeController != null)
        {
            mRecipeController.DisableRecipe();
        }
        CheckForLevelComplete();
    }

    /// <summary>
    /// A cleared goal updates the goals panel and starts the chefs' dance; otherwise the
    /// environment moves the camera to the next recipe. A missing chef controller or environment
    /// system skips its step.
    /// </summary>
    public void CheckForLevelComplete()
    {
        if (RYGamePlayer.SharedInstance().isGoalCleared())
        { 
            RYGamePlayer.SharedInstance().updateItemsGoalsPanel();
            if (mChefController != null)
            {                
                StartCoroutine(mChefController.PlayDanceAnimationOnAllChefs());
            }
        }
        else
        {
            if (mEnvtSystem != null)
            {

                mEnvtSystem.MoveCameraToNextRecipe();
            }
        }
    }
    /// <summary>
    /// Handler for EventRecipeHealthFilled; the hideOverlay argument is not read, and the check is
    /// deferred to waitForItemsToFall.
    /// </summary>
    void checkForLevelFail(bool hideOverlay)
    {
        StartCoroutine(waitForItemsToFall());
    }

    /// <summary>
    /// Waits for falling items to settle and for the grid to report its action completed. It then
    /// ends the level with a dance after 2 seconds, or fails it when no moves are left. Example:
    /// goal not cleared with REMAINING_MOVES 0 fails the level; with 1 move left nothing happens.
    /// </summary>
    IEnumerator waitForItemsToFall()
    {
        yield return new WaitUntil(() => !RYGamePlayer.SharedInstance().m_itemsFalling);
        if (mGridManager != null)
        {
            // The wait checks mGridManager for null each frame. this != null uses Unity's
            // overloaded equality, which is false once the component has been destroyed, so a
            // scene torn down during the wait does nothing more.
            yield return new WaitUntil(() => mGridManager != null && mGridManager.GRID_ACTION_COMPLETED);
            if (this != null)
            {
                if ((RYGamePlayer.SharedInstance().isGoalCleared()) && this.gameObject.activeSelf)
                {
                    // Touch is disabled before the 2 second pause that precedes the dance.
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                    yield return new WaitForSeconds(2.0f);
                    if(mChefController != null)
                        StartCoroutine(mChefController.PlayDanceAnimationOnAllChefs());
                }
                else
                {
                    if (RYGamePlayer.SharedInstance().REMAINING_MOVES <= 0)
                        LevelFailed();
                }
            }
        }
    }

    private void LevelFailed()
    {
        StartCoroutine(waitAndFail());
    }

    /// <summary>
    /// Waits for grid actions again, then shows the out-of-moves popup unless it is already the
    /// current interface, so repeated triggers do not open it twice. The grid is paused and in-game
    /// animations are stopped first.
    /// </summary>
    IEnumerator waitAndFail()
    {
        yield return new WaitUntil(() => mGridManager.GRID_ACTION_COMPLETED);
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI == null
            || RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.OutOfMovesPopUp)
        {
            mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;
			mGamePlayScreen.DisableInGameAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.OutOfMovesPopUp);
			mGamePlayScreen.ResetAnimation();
        }
    }
    

    /// <summary>
    /// Shows level completion once per level: LEVEL_COMPLETE_SHOWN is set before
    /// showLevelCompleteUI, so later calls return without doing anything. The chefs are deactivated
    /// with the dance status first.
    /// </summary>
    public void LevelCompleted()
    {
        if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
        {
            mChefController.DeactivateAllChefs(ChefAnimationStatus.eDanceAnim, true);      
            RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN = true;                        
            RYUserConfigManager.SharedInstance().CheckDDAFactorConsidered(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            showLevelCompleteUI();
        }
    }

    /// <summary>
    /// Runs the level-end effect once per level, guarded by the m_isBlastCompleted flag that
    /// StartGame clears; low-end devices get the skip-level variant of the effect.
    /// </summary>
    public void OnLevelBlastAnimationComplete()
    {
        if (!m_isBlastCompleted)
        {
            m_isBlastCompleted = true;
            SharedInstance().mGridManager.hideBonusStar();
            mGamePlayScreen.ResetAnimation();
            if (mChefController != null)
            {
                if (RYUtilities.IS_LOW_END)
                {
                    StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
                }
                else
                {
                    StartCoroutine(mChefController.PlayLevelEndEffect());
                }
            }
        }
    }

    /// <summary>
    /// Skip-level path: sorting orders are reset, then progress is saved with 3 badges and the
    /// current replay count, which is not incremented as in showLevelCompleteUI. The save happens
    /// now, or after WaitForMedalAnim's delay when waitTime is positive. Example: waitTime 1.5
    /// defers it by 1.5 seconds; 0 or a negative value saves at once.
    /// </summary>
    public void OnSkipToLevelComplete(float waitTime = 0)
    {
        if (mGridManager != null)
        {
            mGridManager.resetSortingOrderForCells();
        }

        if (waitTime > 0.0f)
        {
            StartCoroutine(WaitForMedalAnim(waitTime));
        }
        else
        {
            PlayerPrefs.SetInt("from_skip_level", 1);
            int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replayCount, RYGamePlayer.SharedInstance().SCORE, 3, true);
            RYGamePlayer.SharedInstance().updateScoreForSkipLevel();
            SharedInstance().mGridManager.hideBonusStar();
            mGamePlayScreen.ResetAnimation();
            if (mChefController != null)
            {
                StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
            }
        }

        // The journal check runs at once in both cases, so it reads the replay count before any
        // deferred save; it applies only for replay counts up to 1 when the journal is enabled and
        // can be shown.
        if(RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) <= 1 && RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
        {
            RYJournalManager.SharedInstance().CheckLevelTask(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().TARGET_GOALS);
            RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eTravelNewPlace);
            RYJournalManager.SharedInstance().CheckIntroductionTask();
        }
        
    }

    /// <summary>
    /// Delayed copy of the immediate branch of OnSkipToLevelComplete; a change to one needs the
    /// same change in the other.
    /// </summary>
    IEnumerator WaitForMedalAnim(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayerPrefs.SetInt("from_skip_level", 1);
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replayCount, RYGamePlayer.SharedInstance().SCORE, 3, true);
        RYGamePlayer.SharedInstance().updateScoreForSkipLevel();
        SharedInstance().mGridManager.hideBonusStar();
        mGamePlayScreen.ResetAnimation();
        if (mChefController != null)
        {
                StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
        }
    }

    

    /// <summary>
    /// Finishes a completed level. The score is updated for remaining moves before SCORE is saved,
    /// and the incremented replay count is stored. Badges are compared with the stored value to
    /// advance achievements, and then the level-complete alert is shown.
    /// </summary>
    public void showLevelCompleteUI()
    {
        
        RYGamePlayer.SharedInstance().isInGridGamePlay = false;
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        // Example: a stored replay count of 0 is saved as 1, which also passes the replayCount <=
        // 1 journal check below; a later completion saves 2 and skips that check.
        replayCount++;
        RYGamePlayer.SharedInstance().updateScoreForRemaingMoves();

        // The stored badge count has to be read before SaveLevelProgress overwrites it. Only a
        // gain counts: stored 1 and now 3 adds 2 to the achievement progress, so 10 becomes 12;
        // stored 3 and now 2 leaves it at 10.
        int currentLevelBadgeCount = RYGamePlayer.SharedInstance().BADGE_COUNT;
        int badgeCountForAcheivementManager = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        int badgeDelta = currentLevelBadgeCount - badgeCountForAcheivementManager;

        int badgeCount = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eEarn_Badges_x);
        if (badgeDelta > 0)
        {
            badgeCount = badgeCount + badgeDelta;
        }
        RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replayCount, RYGamePlayer.SharedInstance().SCORE, currentLevelBadgeCount, true);

        // On the special event screen the user play data write and the journal checks are skipped;
        // achievements and the alert still run.
        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true);
            if (replayCount <= 1 && RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
            {
                RYJournalManager.SharedInstance().CheckLevelTask(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().TARGET_GOALS);
                RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eTravelNewPlace);
                RYJournalManager.SharedInstance().CheckIntroductionTask();
            }
        }

        RYAchievementManager.SharedInstance().AchievementCheckAfterLevelCompleate(badgeCount);
        mGamePlayScreen.ShowLevelCompleteAlert();
        // With IS_CUSTOM_MAX_ATTEMPTS set, the custom attempt limit is updated after the alert is
        // shown.
        if (RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS)
        {
            RYRobinHoodConfigManager.SharedInstance().updateCustomMaxAttempts();
        }
    }


    private void OnFinishAnimComplete(bool inStatus)
    {
        
    }

    // Match and other Animation starts here 			
    public void OnChopComplete()
    {
        // After a chop animation the recipe returns to idle, unless ShouldGotoChef is true or a
        // goal-oriented drop is playing. ShouldGotoChef reads both controllers through
        // SharedInstance, so both need to exist when a chop completes.
        if (mRecipeController != null && !(this.ShouldGotoChef()) && !mRecipeController.IS_GOAL_ORIENTED_DROP_PLAYING)
        {
            mRecipeController.PlayIdleOnCurrentRecipe();
        }
    }

    /// <summary>
    /// Both conditions have to hold: a current chef exists, the recipe is not a basket, and the
    /// chef controller is active. Both conditions treat a null recipe as not being a basket.
    /// </summary>
    public bool ShouldGotoChef()
    {
        // Example: with a current chef and a recipe of type eBasket the result is false; with a
        // current chef, a null recipe and an active controller it is true.
        RYChefAnimation currentChef = SharedInstance().mChefController.CURRENT_CHEF;
        RYRecipeAnimation currentRecipe = SharedInstance().mRecipeController.CURRENT_RECIPE;
        RYChefPlayerController chefController = SharedInstance().mChefController;
        bool boosterRecipeNotActive = (currentRecipe == null || currentRecipe.mRecipeType != Almevia.RecipeType.eBasket)
                                    && (chefController == null || chefController.gameObject.activeSelf) && (currentChef != null);
        bool boosterRecipeActive = (currentChef != null && (currentRecipe == null || currentRecipe.mRecipeType != Almevia.RecipeType.eBasket))
                                    && (chefController != null && chefController.gameObject.activeSelf);
        return boosterRecipeNotActive && boosterRecipeActive;
        
    }

    /// <summary>
    /// Handler for EventPieceFallCompleted, subscribed in AssignEvents; it plays the drop animation
    /// on the current recipe, so a recipe controller has to exist while pieces fall.
    /// </summary>
    void OnEachChoopedPieceFalllComplete()
    {
        mRecipeController.PlayDropAnimOnCurrentRecipe();
    }

    /// <summary>
    /// Plays the booster sound for a chef type, using the same playback arguments for each. ePops
    /// and any type not listed play nothing, and eTapDancer uses the same clip as ePirate.
    /// </summary>
    public void PlayBoosterSfx(ChefType cheftype)
    {
        switch (cheftype)
        {
            case ChefType.eLeo:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_leo_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eBob:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bob_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eLily:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_lily_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.ePops:
                break;
            case ChefType.eAmy:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_lady_baker_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eKhufu:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_khufu_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eCowBoy:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cowboy_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eTapDancer:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pirate_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eGrandMa:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_grandma_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.ePirate:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pirate_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eBallet:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_balletgirl_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eViking:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_viking_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eJake:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bartender_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.ePainter:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_painter_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eClown:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_clown_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eHula:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_hula_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eKung_fu_master:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_kung_fu_master_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eMagician:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_magician_booster_01, false, 0, 1f, 1f);
                break;

            case ChefType.eNinja:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ninja_booster_01, false, 0, 1f, 1f);
                break;
            case ChefType.eRockstar:                
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_rockstar_booster, false, 0, 1f, 1f);
                break;
            case ChefType.eSumowrestler:                
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_sumowrestler_booster, false, 0, 1f, 1f);
                break;
            case ChefType.eWitch:                
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster, false, 0, 1f, 1f);
                break;
            case ChefType.eMonk:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_monk_booster_01, false, 0, 1f, 1f);
                break;

        }
    }

    /// <summary>
    /// After 0.4 seconds, sends eAnimateUI to the current interface, but only if that interface is
    /// still the GameScene; CURRENT_UI has to be non-null at that point.
    /// </summary>
    public IEnumerator OnGridLoadAnimation()
    {
            yield return new WaitForSeconds(0.4f);
            GameScreenUIRelatedData uiData = new GameScreenUIRelatedData(GameScreenCommand.eAnimateUI);
            if (uiData != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.GameScene)
            {
            RYUserInterfaceManager.SharedInstance().CURRENT_UI.UpdateDetails(uiData);
            }
    }

    /// <summary>
    /// Tears down the level built by StartGame, in an order that matters. The tutorial scroll view
    /// is restored before the grid and recipes go, and the connection container is destroyed
    /// together with its pooled children. Grid spines and the piece pool are cleared before the
    /// grid objects are destroyed, and handlers are removed through OnDisable. Unity's Destroy
    /// takes effect at the end of the frame, so destroyed objects still exist for the rest of this
    /// call.
    /// </summary>
    public void ResetGameScene(bool fromReplay=false)
    {
        GAME_PLAY_SCREEN.m_scrollView.ResetScrollView();
        OnGamePlayExit();
        mLevelEndEffect.mBackGroundBg.gameObject.SetActive(false);

        if (mEnvtSystem != null)
		{
            mEnvtSystem.resetValue();
        }

        if (mChefController != null)
		{
            mChefController.DeleteAllBoosterMeter();
        }
		if (mConnectionObject != null)
		{
			Destroy(mConnectionObject.gameObject);
        }
        mGridManager.resetGrid();
		if (mGridManager.m_currentGrid != null)
		{
            RYCellDisplayManager.SharedInstance().clearGridSpines();
            mGridManager.nullGrid();            
            mGridManager.m_piecesMechanism.clearPool();            

            // The grid, its parent and its background are destroyed after nullGrid and clearPool
            // have run, and the base setup is cleared between them.
            Destroy((GameObject)mGridManager.m_currentGrid);
            Destroy((GameObject)mGridManager.m_currentGridParent);

            mGridBaseManager.clearCurrentBaseSetup();
            Destroy((GameObject)mGridManager.m_currentGridBackground);						
            
        }
        if (mRecipeController != null)
        {
            mRecipeController.ResetAllRecipes();
            Destroy(mRecipeController.gameObject);
            // Clearing the reference lets the null checks in the event handlers skip recipe work
            // until a new controller is created.
            mRecipeController = null;
        }
		
        mGridManager.m_currentGrid = null;

        mPooledObjectsForConnection = null;
       
        mGamePlayScreen.OnBackButtonClick();

        OnDisable();
        RYGamePlayer.SharedInstance().MATCHED_CELL = null;

        // A replay keeps the static reference, so SharedInstance keeps returning this instance;
        // otherwise the next call searches by tag.
        if (!fromReplay)
        {
            mGlobalRef = null;
        }
        if (RYUtilities.IsDeviceIPhoneX())
        {
            transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        // Asks Unity to free assets that are no longer referenced now that the level objects are
        // gone; the operation completes asynchronously.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Subscribes the level-fail, chop, piece-fall and back-animation handlers, removing each one
    /// first so repeated StartGame calls do not add duplicates. EventRecipeHealthFilled is re-added
    /// right after its removal, while the other three are removed as a group and then added.
    /// </summary>
    private void AssignEvents()
    {
        GameEventManager.Instance.EventRecipeHealthFilled -= checkForLevelFail;
        GameEventManager.Instance.EventRecipeHealthFilled += checkForLevelFail;
        GameEventManager.Instance.EventChopAnimationComplete -= OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted -= OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish -= EventBackAnimationFinish;

        GameEventManager.Instance.EventChopAnimationComplete += OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted += OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish += EventBackAnimationFinish;
    }

    /// <summary>
    /// Returns the hit points of the chef for an ingredient type, rounded to an int: 50 when no
    /// chef matches, and 10 when the value is 0 or negative. Example: 37.6 gives 38, 0 gives 10 and
    /// -5 gives 10.
    /// </summary>
    public int getIngredientBaseValue(Almevia.IngredientsType type)
    {
        RYChefAnimation chefAnimation = SharedInstance().mChefController.GetChefObjectFronIngredient(type);
        float baseValue = chefAnimation == null ? 50 : chefAnimation.CHEF_HIT_POINT;
        baseValue = baseValue == 0 ? 10 : baseValue;
        baseValue = baseValue <= 0 ? 10 : baseValue;
        return Mathf.RoundToInt(baseValue);
    }

    /// <summary>
    /// Callback from CheckForBoosterFall, started in StartTutorial; its bool argument is not read.
    /// </summary>
    private void OnBoosterFallChecked(bool obj)
    {
        OnCompletingTutorialTrigger();
    }

}
