	/*
	 * Runs a single shared chain of tutorial steps. The three setup methods choose a tutorial id,
	 * load its detail and store the detail's NEXT_ID. If no chain is pending, the id comes from a
	 * lookup; otherwise the stored next id is reused. DisplayTheCurrentTutorial turns the loaded
	 * detail into a parameter dictionary for the tutorial interface, and
	 * TriggerCurrentTutorialExecuted saves progress and either finishes the chain or loads the
	 * next step. The fields mCurrentTutorialData, mNextTutorialId, mStartedTutorialId and
	 * mCurrentTutorialUIState carry state between these calls, so a setup call must come before
	 * display, and display before the executed trigger.
	 */
	using UnityEngine;
using System;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using System.Collections.Generic;

public class RYTutorialManager: IDisposable {

	/// <summary>
	/// The single instance, created on first use by SharedInstance.
	/// </summary>
	private static RYTutorialManager m_tutorialManager;
	/// <summary>
	/// The screen state the current chain belongs to. It is the key for every detail lookup,
	/// including the next-step lookup in TriggerCurrentTutorialExecuted, and is NoState after
	/// EndTutorial.
	/// </summary>
	private UserInterfaceStates mCurrentTutorialUIState;
	/// <summary>
	/// Set when a setup call finds a tutorial id; only EndTutorial clears it.
	/// </summary>
	private bool mHasNextTutorial = false;
	// This flag show that the current tutoril is still in View
	private bool mTutorialInView = false; 
		
	/// <summary>
	/// A value of -1 means no chain is pending, so the setup methods do a fresh lookup; any other
	/// value is the NEXT_ID of the last loaded detail, and the chain continues from it.
	/// </summary>
	private int  mNextTutorialId = -1;
	/// <summary>
	/// Id of the tutorial last sent to the interface. TriggerCurrentTutorialExecuted compares it
	/// with the current detail to tell whether that detail was actually shown.
	/// </summary>
	private int mStartedTutorialId = -1;

    public bool mTutorialAnimating;
    /// <summary>
    /// Next-step ids for which the chef is hidden and chef entry is required, even when the next
    /// detail requires a chef; 91 also gets past the colour-type check.
    /// </summary>
    private List<int> exceptionalIds = new List<int>() { 75, 79, 81, 78, 91 };

    // This variable is used to check that user afte begining of forced tutorial can not goes back
	private bool mForcedTutorial = false;
	
	//this falg say that we Are able to executed dulicate tutorial , once per game 
	private bool mBoosterTutorials = false;
	
	/// <summary>
	/// Set true whenever a fresh chain starts; after each step it is recomputed from the next
	/// step's chef needs.
	/// </summary>
	private bool mChefEntryRequired = false;

	/// <summary>
	/// Detail of the step being prepared or shown; null when no tutorial is loaded.
	/// </summary>
	private RYTutorialDetail mCurrentTutorialData = null;
    /// <summary>
    /// Ingredient type of the chef from the last chef-required tutorial, starting at eFruits. It is
    /// cast to int and passed to DeactivateChefForCurrentLevel after every executed step.
    /// </summary>
    IngredientsType inType = IngredientsType.eFruits;
    #region PROPERTIES


    public bool HAS_NEXT_TUTORIAL {
		get {
			return mHasNextTutorial;
		}
	}
	
	public bool TUTORIAL_IN_VIEW {

		get {
			return mTutorialInView;
		}

		set {
			mTutorialInView = value;
		}
		
	}
	
	public bool FORCED_TUTORIAL {
		get {
			return mForcedTutorial;
		}
	}
	
	public bool BOOSTER_TUTORIALS {
		get {
			return mBoosterTutorials;
		}
	}
	
	public RYTutorialDetail CURRENT_TUTORIAL {

		get {
			return mCurrentTutorialData;
		}
	}
	
	/// <summary>
	/// I have added this property so that we don't have to create any different event system specifically 
	/// for tutorials , whenever we complete a level we will first activate a tutoril
	/// and when ever we deactivate tutorial we will check if this particular flag is there , then we will go
	/// for the transition of next scene
	/// </summary>
	/// <value>
	/// The sh ould play ch ef entry.
	/// </value>
	public bool SHOULD_PLAY_CHEF_ENTRY {
		get {
			return mChefEntryRequired;
		}
		
	}

    #endregion PROPERTIES

    #region OVERRIDE FUNCTIONS

    public void Dispose () {
	
	}
	
	#endregion

	//this function will return us the singleton
	public static RYTutorialManager SharedInstance()
	{
		// Lazy creation with no locking, so calls are expected from a single thread.
		if( m_tutorialManager == null)
		{
			m_tutorialManager = new RYTutorialManager();
		}
		return m_tutorialManager;
	}
	
	//this function will give us the information that if there is any tutorial that we have for the current level at 
	// current screen
	public void InitiateTutorialForLevel(UserInterfaceStates inState, int inLevel)
	{
		// The state is stored before the NoState check, so even a NoState call replaces the key
		// used for later lookups.
		mCurrentTutorialUIState = inState;
		
		if(mCurrentTutorialUIState != UserInterfaceStates.NoState)
		{
			int tutorialId = -1;
			
			// With no pending chain, look up a tutorial for this state and level, passing 0 as the
			// third argument. Otherwise continue with the stored next id and ignore inLevel.
			if(mNextTutorialId == -1)
			{
				mChefEntryRequired = true;
				tutorialId = RYTutorialDetailsManager.SharedInstance().CheckIfTutorialAvailbale(mCurrentTutorialUIState, inLevel,0);
			}
			else
			{
				tutorialId = mNextTutorialId;
			}
			
			bool hasCompleted = RYUserConfigManager.SharedInstance().HasCompletedTutorial(tutorialId);
			
			// A completed tutorial stops the call, except in these four states, where it is loaded
			// again anyway.
			if(hasCompleted &&
				mCurrentTutorialUIState != UserInterfaceStates.GameScene &&
				mCurrentTutorialUIState != UserInterfaceStates.TeamSelectionWithGoal &&
				mCurrentTutorialUIState != UserInterfaceStates.TeamSelectionInGameplay &&
				mCurrentTutorialUIState != UserInterfaceStates.ChefJournal)
			{
				return;
			}
			
			if (tutorialId != -1)
			{
				
				// CURRENT_TUTORIAL still holds the previous detail here, because it is reassigned
				// below. The upgrade chef button is disabled unless that previous step was an
				// evolve-and-upgrade tutorial.
				if( RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN != null &&
                    CURRENT_TUTORIAL != null && CURRENT_TUTORIAL.TUTORIAL_TYPE != TutorialType.eChefEvolvAndUpgradeTutorial)
                {
					RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
				}
				
				mHasNextTutorial = true;
				
				// A null detail leaves mNextTutorialId unchanged. Example: detail 10 with NEXT_ID
				// 11 sets mNextTutorialId to 11, so the next setup call loads 11 without a lookup.
				mCurrentTutorialData = RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(mCurrentTutorialUIState, tutorialId);
				
				if ( mCurrentTutorialData != null)
				{
					mNextTutorialId = mCurrentTutorialData.NEXT_ID;
				}
			}
			else
			{
				return;
			}
		}
	}
	
	/// <summary>
	/// Same flow as InitiateTutorialForLevel, but the state is fixed to SpecialBoosterTut and the
	/// lookup is by booster. A completed tutorial always stops it, with no state exceptions. The
	/// NoState check always passes because the state was just assigned.
	/// </summary>
	public void SetSpecialChefBoosterTutorial(IngredientBoosters inBooster)
	{	
		mCurrentTutorialUIState = UserInterfaceStates.SpecialBoosterTut;
		
		if(mCurrentTutorialUIState != UserInterfaceStates.NoState)
		{
			int tutorialId = -1;
			
			if(mNextTutorialId == -1)
			{
				mChefEntryRequired = true;
				tutorialId = RYTutorialDetailsManager.SharedInstance().CheckForBoosterTutorials(mCurrentTutorialUIState,inBooster);
			}
			else
			{
				tutorialId = mNextTutorialId;
			}
			
			bool hasCompleted = RYUserConfigManager.SharedInstance().HasCompletedTutorial(tutorialId);
			
			if(hasCompleted)
			{
				return;
			}
			
			if (tutorialId != -1)
			{
				mHasNextTutorial = true;
				
				mCurrentTutorialData = RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(mCurrentTutorialUIState, tutorialId);
				
				// GetTutorialDetails can return null, so NEXT_ID is read only when a detail exists.
				if ( mCurrentTutorialData != null)
				{
					mNextTutorialId = mCurrentTutorialData.NEXT_ID;
				}
			}
			else
			{
				return;
			}
		}
	}
	
	/// <summary>
	/// This will set the blocker related tutorial which will be repeated for every level of a world if not executed already ,
	/// </summary>
	/// <param name='inBooster'>
	/// In booster.
	/// </param>
	public void SetBlockerRepetiveTutorial(IngredientBlockers inBooster)
	{
		mCurrentTutorialUIState = UserInterfaceStates.ReminderBlockerTutorials;

		// The fixed state always passes the first test. The second test means nothing happens
		// while another detail is still loaded, so an ongoing tutorial is never replaced.
		if(mCurrentTutorialUIState != UserInterfaceStates.NoState && mCurrentTutorialData == null)
		{
			int tutorialId = -1;
			
			if(mNextTutorialId == -1)
			{
				mChefEntryRequired = true;
				
				tutorialId = RYTutorialDetailsManager.SharedInstance().CheckForBlockerTutorials(mCurrentTutorialUIState,inBooster);
			}
			else
			{
				tutorialId = mNextTutorialId;
			}
			
			bool hasCompleted = RYUserConfigManager.SharedInstance().HasCompletedTutorial(tutorialId);
			
			if (tutorialId != -1)
			{
				mHasNextTutorial = true;
				
				mCurrentTutorialData = RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(mCurrentTutorialUIState, tutorialId);
				
				if ( mCurrentTutorialData != null)
				{
					mNextTutorialId = mCurrentTutorialData.NEXT_ID;
				}
			}
			else
			{
				return;
			}
		}
	}

	//this function will call the tutorial class to excute the current tutorial details
	public void DisplayTheCurrentTutorial()
	{
		// Does nothing unless a setup method has loaded a detail.
		if( mCurrentTutorialData != null)
		{
			RYUtilities.LogText("RemyDisplayig the tutorial : "+mCurrentTutorialData.TUTORIAL_ID);
			
			// Keys read by the tutorial interface. require_gesture, require_chef and
			// chef_alignment are added only when set, so the dictionary leaves them out instead of
			// storing false or eNone.
			Dictionary<string,object> parametersToDisplayTutorial = new Dictionary<string, object>();
			
			parametersToDisplayTutorial.Add("tut_id",mCurrentTutorialData.TUTORIAL_ID);
			
			parametersToDisplayTutorial.Add("tut_desc", RYLocalizationManager.SharedInstance().getLocalizedString(mCurrentTutorialData.DESCRIPTION));
			
			parametersToDisplayTutorial.Add("tut_title",RYLocalizationManager.SharedInstance().getLocalizedString(mCurrentTutorialData.TITLE));
			
			parametersToDisplayTutorial.Add("force_type",mCurrentTutorialData.FORCE_TYPE);
			
			parametersToDisplayTutorial.Add("tut_type",mCurrentTutorialData.TUTORIAL_TYPE);
			
			parametersToDisplayTutorial.Add("tut_image",mCurrentTutorialData.IMAGE_ID);
			
			parametersToDisplayTutorial.Add("chef_id",mCurrentTutorialData.CHEF_ID);

            int chefID = mCurrentTutorialData.CHEF_ID;

            if (mCurrentTutorialData.GESTURE_REQUIRED)
			{
				parametersToDisplayTutorial.Add("require_gesture",mCurrentTutorialData.GESTURE_REQUIRED);
			}
			
			if( mCurrentTutorialData.CHEF_REQUIRED)
			{
				if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
                {
                    // TriggerCurrentTutorialExecuted later calls DeactivateChefForCurrentLevel
                    // again with this chef's ingredient type and true.
                    RYGameSceneManager.SharedInstance().mChefController.DeactivateChefForCurrentLevel(chefID);
                }
				
				parametersToDisplayTutorial.Add("require_chef",mCurrentTutorialData.CHEF_REQUIRED);

                 // The chef parameter comes back as an object and is converted to int, then to the
                 // enum. Keeping it in a field lets the executed step use it after the detail is
                 // gone.
                 inType = (IngredientsType) Convert.ToInt32(
                     RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefID, ChefParam.eIngredientType));
                if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
                {

                }
            }
			
			if(mCurrentTutorialData.CHEF_POSITION != TutorialPositions.eNone)
			{
				parametersToDisplayTutorial.Add("chef_alignment",mCurrentTutorialData.CHEF_POSITION);
			}
			
			// Forced tutorials also set mForcedTutorial, which FORCED_TUTORIAL exposes.
			// TriggerCurrentTutorialExecuted and EndTutorial clear both flags.
			mTutorialInView = true;
			
			// This line is added so that once tutorial is begin , we can not go back to any other screen we 
			// have to execute this tutorial 
			if (mCurrentTutorialData.FORCE_TYPE == MandatoryLevel.eForced)
			{
				mForcedTutorial = true;
			}
			
			// The grid tutorial panel is shown for recipe and goal tutorials and hidden for moves
			// tutorials; other types leave it unchanged.
			if(mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eRecipeTutorial ||
				mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eGoalTutorial)
			{
				RYGameSceneManager.SharedInstance().mGridManager.displayTutorialPanel(true);
			}
			else if(mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eMovesType)
			{
				RYGameSceneManager.SharedInstance().mGridManager.displayTutorialPanel(false);
			}
			
			// Overlays apply only to non-gameplay tutorials when the screen is not team selection
			// with goal or the chef journal. Specific tutorial ids choose specific overlay types,
			// and every other id gets the generic overlay.
			bool isNonGameplayCondition = mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eNonGamePlay &&
				RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.TeamSelectionWithGoal &&
				RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.ChefJournal;

			if(isNonGameplayCondition)
			{       
				List<int> ids = new List<int>() { 271, 273, 282 };
				if (ids.Contains(mCurrentTutorialData.TUTORIAL_ID))
				{
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableScreenOverlay(OverLayType.eUpgradeOverlay);
				}
				else if (mCurrentTutorialData.TUTORIAL_ID == 321)
				{
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableScreenOverlay(OverLayType.eCommonChefBoxOverlay);
                }
				else if (mCurrentTutorialData.TUTORIAL_ID == 323)
				{
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableScreenOverlay(OverLayType.eRareChefBoxOverlay);
                }
				else if (mCurrentTutorialData.TUTORIAL_ID == 272)
				{
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableScreenOverlay(OverLayType.eChefBoxUpgradeScreenOverlay);
                }
				else 
				{
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                }
			}
			
			if(mCurrentTutorialData != null && mCurrentTutorialData.TUTORIAL_ID == 355) 
			{      
				// Any exception from the grid or player call is caught, so display still goes on.
				// Touch disabled here is re-enabled by TriggerCurrentTutorialExecuted.
				try
				{
					RYGameSceneManager.SharedInstance().mGridManager.animateTrackForTutorial(); 
					RYGamePlayer.SharedInstance().m_disableTouch = true;
				}
				catch
				{
					
				}
			}
			
			if(mCurrentTutorialData != null && mCurrentTutorialData.TUTORIAL_ID == 388) 
			{
				try
				{RYGameSceneManager.SharedInstance().mGridManager.animatePortalForTutorial();}
				catch					{}

			}
			if(mCurrentTutorialData != null && mCurrentTutorialData.TUTORIAL_ID == 401)
			{  RYGameSceneManager.SharedInstance().CAN_SETTING_BUTTON_TAKE_TAP=true; } 
			// Recorded only after all flags are set and just before the interface is shown. The
			// executed trigger uses it to decide whether to finish the chain or advance it.
			mStartedTutorialId = CURRENT_TUTORIAL.TUTORIAL_ID;
			mTutorialAnimating = true;
			RYUserInterfaceManager.SharedInstance().mTutorials.DisplayUserInterface(parametersToDisplayTutorial);
		}
	}
	
	/// <summary>
	/// Closes the current step. It stops tweens, hands and gestures, re-enables touch, sends
	/// analytics, saves progress, and then either resets the chain or loads the next step.
	/// </summary>
	public void TriggerCurrentTutorialExecuted()
	{
		// Kills the DOTween tweens registered under ids 21, 22 and 23.
		DOTween.Kill(21);
		DOTween.Kill(22);
		DOTween.Kill (23);
        if(CURRENT_TUTORIAL != null && CURRENT_TUTORIAL.TUTORIAL_ID == 388)
        {
            // Reverts the portal animation started by DisplayTheCurrentTutorial for the same id;
            // any exception is ignored.
            try
            {RYGameSceneManager.SharedInstance().mGridManager.resrPortalForTutorial();}
            catch                { }

        }
        RYUserInterfaceManager.SharedInstance().mTutorials.PlayChefAnimation(ChefAnimationStatus.eExcite, false);
        if (mCurrentTutorialData != null && mCurrentTutorialData.NEXT_ID != -1 && mCurrentTutorialData.CHEF_ID == 202)
        {
        }
        // This will stop all hand animation in tutorial
        ((RYTutorialInterface)RYUserInterfaceManager.SharedInstance().mTutorials).transform.DOKill();
        ((RYTutorialInterface)RYUserInterfaceManager.SharedInstance().mTutorials).mGesture.gameObject.SetActive(false);
      
        RYUserInterfaceManager.SharedInstance().mTutorials.cutPreviousHands();

        RYGamePlayer.SharedInstance().m_disableTouch = false;
		mTutorialInView = false;
		mForcedTutorial = false;

		RYTutorialDetail nextTutorialDetail = null;
		
		if(mNextTutorialId != -1)
		{
			// Fetched before progress is saved so that the chef-visibility choices below can
			// inspect the next step.
			nextTutorialDetail = RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(mCurrentTutorialUIState,mNextTutorialId);
			
		}
		if( mCurrentTutorialData != null)
		{
			// Must run before SetTutorialProgress, because TriggerEvents reports only tutorials
			// not yet completed; reversing the order would suppress the analytics event.
			TriggerEvents ();
			
			if(RYGameSceneManager.SharedInstance() != null)
			{
				RYGameSceneManager.SharedInstance().mGridManager.hideFocusOverlay();
			}
			
			RYUserConfigManager.SharedInstance().SetTutorialProgress(mCurrentTutorialData.TUTORIAL_ID);
			mTutorialInView =false;
			mForcedTutorial = false;
		}
		else
		{
			// With nothing loaded, the whole chain state is reset.
			EndTutorial(false);
			return;
		}
		
		if(mNextTutorialId != -1)
		{
			// The chef is hidden and entry is required when the next step is missing, does not
			// need a chef, is in exceptionalIds, or follows a booster-fall tutorial. Colour-type
			// next steps keep the chef visible, except id 91. In every other case the chef stays
			// and no entry is played.
			if (nextTutorialDetail == null || nextTutorialDetail.CHEF_REQUIRED == false || exceptionalIds.Contains(mNextTutorialId)
                     || this.mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eBoosterFall)
            {
                if (nextTutorialDetail == null || nextTutorialDetail.TUTORIAL_TYPE != TutorialType.eIngredientColorType || mNextTutorialId == 91)
                {
                    TutorialUIRelatedData hideChefData = new TutorialUIRelatedData(TutorialScreenCommand.eHideElements, new List<TutorialElements>()
                    { TutorialElements.eTutorialChef });
                    RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(hideChefData);
                }
                mChefEntryRequired = true;
			}
			else
			{
				mChefEntryRequired = false;
			}

            TutorialUIRelatedData stopHandTutData = new TutorialUIRelatedData(TutorialScreenCommand.eStopHandAnim);
            RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(stopHandTutData);

            TutorialUIRelatedData data = new TutorialUIRelatedData (TutorialScreenCommand.eHideElements, new List<TutorialElements> () {TutorialElements.eTutorialDialogue});
			RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(data);
		}

        // The chain is finished when there is no next id and the current detail is the one that
        // was shown. Id 349 passes true, which makes EndTutorial skip restoring chef visibility,
        // or goes into the level-one dance path.
        if (mCurrentTutorialData != null && mNextTutorialId == -1 && mStartedTutorialId == mCurrentTutorialData.TUTORIAL_ID)
        {
            bool isWorldcomplete = false;
            if (mCurrentTutorialData.TUTORIAL_ID == 349)
            {
                isWorldcomplete = true;
            }
            mCurrentTutorialData = null;
            ResetLevelTutorials(isWorldcomplete);
            RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.SetActive(false);
		}
		else
		{
			mTutorialInView = false;
			
			RYUtilities.LogText("RemyNext tutorial : "+mNextTutorialId);
			RYUtilities.LogText("Remy : "+mCurrentTutorialData.TUTORIAL_ID +" " + mStartedTutorialId);
			if( mCurrentTutorialData != null && mStartedTutorialId == mCurrentTutorialData.TUTORIAL_ID )
			{
				// means we already have initiated to show the tutorial 
				RYUtilities.LogText("Remy : "+mCurrentTutorialData.TUTORIAL_ID +" " + mStartedTutorialId);

				RYTutorialDetail oldTutorial = mCurrentTutorialData;
				// Re-enters the setup with the stored level; because mNextTutorialId is set, the
				// next id is loaded rather than looked up. It is displayed here only when the step
				// changes from a non-ingredient to an ingredient tutorial; otherwise it is only
				// loaded.
				InitiateTutorialForLevel(mCurrentTutorialUIState, mCurrentTutorialData.LEVEL_NO);
				
				if(oldTutorial != null &&
			       oldTutorial.TUTORIAL_TYPE != TutorialType.eIngredientTutorial &&
			       mCurrentTutorialData != null &&
			       mCurrentTutorialData.TUTORIAL_TYPE == TutorialType.eIngredientTutorial)
				{
					DisplayTheCurrentTutorial();
				}
			}
			else
			{
				// The current detail was not the one shown, so the chef is hidden and the veggies
				// chef's colour is reset to white.
				if (nextTutorialDetail != null && nextTutorialDetail.TUTORIAL_TYPE != TutorialType.eIngredientColorType)
                {
                    TutorialUIRelatedData data = new TutorialUIRelatedData(TutorialScreenCommand.eHideElements, new List<TutorialElements>()
                    { TutorialElements.eTutorialChef });
                    RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(data);

                    if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
                    {
                        RYChefAnimation inAnim = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(IngredientsType.eVeggies);
                        if (inAnim != null)
                        {
                            inAnim.UpdateColorOfChef(Color.white);
                        }


                    }
                }
			}
		}
		// At the end of each tutorial , increase al chef brightness
		if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null)
        {
            // The stored ingredient type is passed as the chef argument with true, undoing the
            // call made during display.
            RYGameSceneManager.SharedInstance().mChefController.DeactivateChefForCurrentLevel((int)inType,true);
        }
        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
	}
	
	/// <summary>
	/// Setting the started id to the current one makes TriggerCurrentTutorialExecuted treat the
	/// step as shown, so a skipped step also saves progress and either advances or ends the chain.
	/// </summary>
	public void SkipCurrentTutorial()
	{
		//this func va be triggered when we are skipping the current tutorial
		if(mCurrentTutorialData != null)
		{
			mStartedTutorialId = CURRENT_TUTORIAL.TUTORIAL_ID;
			TriggerCurrentTutorialExecuted();
		}
	}


	/// <summary>
	/// On level 1 a looping dance animation is requested and OnDanceComplete is registered as the
	/// callback that ends the tutorial later. On other levels the tutorial ends at once.
	/// </summary>
	public void ResetLevelTutorials(bool isSwaperTutorialEnd)
	{    if( RYGamePlayer.SharedInstance().CURRENT_LEVEL == 1)
		{ Almevia.RYConstants.mTutorialCallbackChef = OnDanceComplete;    
			int cmd = (int) TutorialScreenCommand.ePlayAnimationChef;
			List<object> args = new List< object> ();
			args.Add(ChefAnimationStatus.eDanceAnim);
			args.Add(true);
			TutorialUIRelatedData data = new TutorialUIRelatedData(
				(TutorialScreenCommand) cmd
				, args);
			RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(data);
		}else{
		EndTutorial(isSwaperTutorialEnd);}
	
	}

	/// <summary>
	/// Clears all chain state, so the next setup call does a fresh lookup. mStartedTutorialId is
	/// kept, and the chef callback is removed so a later dance cannot end a new chain. The 401
	/// check runs before the detail is cleared.
	/// </summary>
	public void EndTutorial(bool isSwaperTutorialEnd=false)
	{       if (mCurrentTutorialData != null && mCurrentTutorialData.TUTORIAL_ID == 401) 
			RYGameSceneManager.SharedInstance().CAN_SETTING_BUTTON_TAKE_TAP = true;
		RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED = false;
		mHasNextTutorial = false;
		
		mCurrentTutorialData = null;
		
		mNextTutorialId = -1;
		
		mTutorialInView = false;
		
		mForcedTutorial = false;
		
		mCurrentTutorialUIState = UserInterfaceStates.NoState;

        if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController != null &&
            !isSwaperTutorialEnd)
        {
            RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
        }
        RYUserInterfaceManager.SharedInstance().mTutorials.DisableAllTutorialElements();
        RYConstants.mTutorialCallbackChef = null;
	}
	/// <summary>
	/// The status argument is not read. On the chef description screen the tutorial is not ended,
	/// and the callback stays registered.
	/// </summary>
	private void OnDanceComplete(Boolean status)
	{
		if(RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && 
		   RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.ChefDescriptionScreen)
		{
			EndTutorial(false);
		}
	}
	
	/// <summary>
	/// Sends an analytics event only for tutorials not yet completed. The label has the form
	/// Tutorials_{description}_{id}: a description key of Intro with id 12 gives
	/// Tutorials_Intro_12, and a null description gives Tutorials_No_Description_12.
	/// </summary>
	private void TriggerEvents()
	{
		if( mCurrentTutorialData != null && !RYUserConfigManager.SharedInstance().HasCompletedTutorial(mCurrentTutorialData.TUTORIAL_ID))
		{
			string tutDescription = string.Empty;
			if(mCurrentTutorialData.DESCRIPTION != null)
			{
				tutDescription = string.Format("Tutorials_{0}_{1}",mCurrentTutorialData.DESCRIPTION, mCurrentTutorialData.TUTORIAL_ID);
			}
			else
			{
				tutDescription = string.Format("Tutorials_{0}_{1}","No_Description", mCurrentTutorialData.TUTORIAL_ID);
			}
			
			
			RYAnalyticsEventManager.SharedInstance().TutorialEvent(mCurrentTutorialData.TUTORIAL_ID.ToString(), tutDescription);
		}
	}
}
