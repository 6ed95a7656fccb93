/*
 * Runs the single recipe vessel shown during play, from loading each recipe through its drop,
 * finish and serve animations. InitializeRecipe takes the vessel and goal-complete models from the
 * Spine controller, then UpdateCenterRecipe and GetRecipe load either the current goal's recipe or
 * a basket, reset the counters and start the idle animation. Game events are subscribed in
 * OnEnable and routed to handlers. The collection handlers play drop animations on goal-specific
 * recipes, gated by CanAllowNextDropAnimation through the shared flags mIsGolaOrientedDropPlaying
 * and mIsServerAnimationPlaying. A finished recipe runs OnRecipeComplete, then the
 * PlayRecipeServeAnimation coroutine, then OnRecipeServeCompleted, DinerAnimationFinished and
 * MoveDiner, and ends in DinerMoveComplete, which notifies the scene manager, the objectives and
 * the grid manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.SpineController;
using Almevia.UserInterface;

public class RYRecipePlayController : MonoBehaviour
{ 
	/// <summary>
	/// Vessel animation component set by InitializeRecipe; it is null before that and after
	/// ResetAllRecipes, and most methods here skip their work while it is null.
	/// </summary>
	private RYRecipeAnimation mCenteredRecipe;

	/// <summary>
	/// Goal-complete model parented under the vessel; it is hidden at load, shown just below the
	/// vessel when serving ends, and hidden again in DinerMoveComplete.
	/// </summary>
	private RYRecipeGoalCompleteAnimation mRecipeGoalCompletion;

	/// <summary>
	/// Step count passed to every PlayRecipeAnimation call; GetRecipe resets it to 0 and sets it
	/// from the idle-animation count only for goal-specific recipes, so the initial 4 holds only
	/// until the first recipe loads.
	/// </summary>
	private int mTotalStepCount = 4;

	/// <summary>
	/// True when UpdateCenterRecipe found no current goal detail while the goal was not cleared, so
	/// a basket was loaded in place of a recipe.
	/// </summary>
	private bool mBasketHasCome = false;

	/// <summary>
	/// Set by OnRecipeComplete and cleared by GetRecipe; in between it stops the idle and drop
	/// animations from replacing the finish and serve animations.
	/// </summary>
	private bool mIsRecipeCompleted = false;

	/// <summary>
	/// ID given to the last GetRecipe call; used for data lookups, every animation call, the
	/// journal check, the grid notification and objective updates.
	/// </summary>
	private int mCurrentRecipeID;

    /// <summary>
    /// Cut-scene flag stored by InitializeRecipe and consumed once by the next GetRecipe, which
    /// then skips the scale reset, passes the flag to ResetRecipeObject and clears it.
    /// </summary>
    private bool mRecipeIntroCutScene = false;

	private RYGamePlayScreen mGamePlayScreen;

	/// <summary>
	/// True while a goal-driven drop animation is playing; collection handlers set it, and the
	/// animation callback, InitializeRecipe and the serve coroutine clear it. While it is set, idle
	/// is suppressed and further drops are throttled.
	/// </summary>
	private bool mIsGolaOrientedDropPlaying = false;

	/// <summary>
	/// Set when the serve animation starts and cleared by the next GetRecipe or InitializeRecipe;
	/// while it is true, CanAllowNextDropAnimation rejects every drop.
	/// </summary>
	private bool mIsServerAnimationPlaying = false;

	/// <summary>
	/// Progress counter passed to animations; GetRecipe zeroes it, and only pizza, donut, honey and
	/// blueberry jam collections increment it.
	/// </summary>
	private int mTotalCollected = 0;

	public bool BASKET_IS_LAST
	{
		get
		{
			return mBasketHasCome;
		}
	}

	public RYRecipeAnimation CURRENT_RECIPE
	{
		get
		{
			return mCenteredRecipe;
		}
		set
		{
			mCenteredRecipe = null;
		}
	}
	public bool IS_GOAL_ORIENTED_DROP_PLAYING
	{
		get
		{
			return mIsGolaOrientedDropPlaying;
		}
	}

	//** when enabling the current recipe controller, subscibe the update event for camera move comletw
	void OnEnable()
	{
		mGamePlayScreen = RYGameSceneManager.SharedInstance ().GAME_PLAY_SCREEN;
		// Each handler is removed before it is added, so a repeated OnEnable still leaves exactly
		// one subscription per event.
		GameEventManager.Instance.EventCompleateCameraMove -= UpdateCenterRecipe;
		GameEventManager.Instance.EventSmokeChange -= EventSmokeChange;
		GameEventManager.Instance.EventFinishRecipie -= OnRecipeComplete;
		GameEventManager.Instance.EventCompleateCameraMove += UpdateCenterRecipe;
		GameEventManager.Instance.EventFinishRecipie += OnRecipeComplete;
		GameEventManager.Instance.EventSmokeChange += EventSmokeChange;
		GameEventManager.Instance.EventItemCollected -= OnItemsCollected;
		GameEventManager.Instance.EventItemCollected += OnItemsCollected;
		GameEventManager.Instance.EventBlockerItemCollected -= OnBlockerCollected;
		GameEventManager.Instance.EventBlockerItemCollected += OnBlockerCollected;
		GameEventManager.Instance.EventCollectibleItemCollected -= OnCollectableCollected;
		GameEventManager.Instance.EventCollectibleItemCollected += OnCollectableCollected;
	}

	void OnDisable()
	{
		// Unsubscribing here keeps events from reaching this controller while it is disabled.
		GameEventManager.Instance.EventCompleateCameraMove -= UpdateCenterRecipe;
		GameEventManager.Instance.EventSmokeChange -= EventSmokeChange;
		GameEventManager.Instance.EventFinishRecipie -= OnRecipeComplete;
		GameEventManager.Instance.EventItemCollected -= OnItemsCollected;
		GameEventManager.Instance.EventBlockerItemCollected -= OnBlockerCollected;
		GameEventManager.Instance.EventCollectibleItemCollected -= OnCollectableCollected;
	}

	#region RECIPE FUNCTIONS
	
	/// <summary>
	/// Clears both animation flags, fetches the two models, parents the vessel under the scene's
	/// recipe controller and the goal model under the vessel, then loads the current recipe. It
	/// must run before the event handlers can do anything useful.
	/// </summary>
	public void InitializeRecipe(bool isIntroCutScene = false, bool isCutSceneSecond = false)
	{
		List<RecipeType> lRecipeInLevel = RYRecipeDetailManager.SharedInstance().GetCurrentLevelRecipies();

		mIsGolaOrientedDropPlaying = false;
		mIsServerAnimationPlaying = false;

		mCenteredRecipe = RYSpineAnimationController.SharedInstance().GetVesselModel().GetComponent<RYRecipeAnimation>();

		mRecipeGoalCompletion = RYSpineAnimationController.SharedInstance().GetRecipeGoalCompleteModel().GetComponent<RYRecipeGoalCompleteAnimation>();

		mCenteredRecipe.transform.SetParent(RYGameSceneManager.SharedInstance().mRecipeController.transform);

		mRecipeGoalCompletion.transform.SetParent(mCenteredRecipe.transform);

		// This zero is a world position; OnRecipeServeCompleted later places the model at a local
		// offset before showing it.
		mRecipeGoalCompletion.transform.position = Vector3.zero;

		mRecipeGoalCompletion.gameObject.SetActive(false);

        mRecipeIntroCutScene = isIntroCutScene;

		// isCutSceneSecond only matters in the level-1 basket branch of UpdateCenterRecipe.
		UpdateCenterRecipe(isCutSceneSecond);
	}

	public void OnRecipeComplete()
	{
		// Set before the null check, so idle and drop animations stop even when no vessel is
		// loaded.
		mIsRecipeCompleted = true;

		if (mCenteredRecipe != null)
		{
			RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = true;

			bool lPlayServeAnimationDelay = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);

			mCenteredRecipe.setBubbleEnable(false);

			// Goal-specific recipes start the serve coroutine at once; other recipes first play
			// the finish animation and start serving from its completion callback.
			if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(mCenteredRecipe.mRecipeType))
			{
				StartCoroutine (PlayRecipeServeAnimation ());
			}
			else
			{
				mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "OnRecipeComplete", RecipeAnimationStatus.eRecipeFinish, mTotalCollected, mTotalStepCount, false, 1f, (bool resp) => {
					StartCoroutine(PlayRecipeServeAnimation());
				});
			}

			// The stored progress is read and incremented locally, so the check includes this
			// dish; a progress of 9 is passed as 10.
			int lTotalCompletedRecipeCount = RYAchievementManager.SharedInstance ().GetAchievementCurrentProgress (AchievementId.eComplete_Dishes_x);
			lTotalCompletedRecipeCount++;
			RYAchievementManager.SharedInstance ().AchievementCheckForDishCompleate (lTotalCompletedRecipeCount);

			//** check if journal is enabled and evaluate this dish for a journal enntrie
			if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
			{
				RYJournalManager.SharedInstance().CheckIfDishIsNew(mCurrentRecipeID);
			}
		}
	}

	//** play the recipe serve animation which is not common for all the recipes
	IEnumerator PlayRecipeServeAnimation()
	{
		// Timing: it waits GerServerAnimationWaitTime (0.75 s, or 2 s for goal-specific recipes),
		// plus 0.5 s on level 2, then shows the new-dish intro or the finish effect, waits 1.5 s
		// or 0.75 s, and hands over to OnRecipeServeCompleted. For example, a new non-goal dish on
		// level 2 takes 0.75 + 0.5 + 1.5 = 2.75 s.
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_recipe_completion_01, false);

		bool lIsNewDish = false;
		if (mCenteredRecipe != null)
		{
			//** play Basket animation and return back for a basket
			if (mCenteredRecipe.mRecipeType == RecipeType.eBasket)
			{
				mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayRecipeServeAnimation", RecipeAnimationStatus.eRecipeFinish, mTotalCollected, mTotalStepCount, false);
			}
			else
			{//**play the recipt serve animation and destroy the recipe item

				// The result overwrites the effect-running flag set in OnRecipeComplete and picks
				// the intro or finish-effect path below.
				lIsNewDish = mGamePlayScreen.NewDishCooked();

				if (lIsNewDish)
				{
					RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = true;
				}
				else
				{
					RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = false;
				}

				mIsGolaOrientedDropPlaying = false;
				mIsServerAnimationPlaying = true;

				mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayRecipeServeAnimation", RecipeAnimationStatus.eRecipeServed, mTotalCollected, mTotalStepCount, false, 1f, (bool resp) => {
                    // Setting the time scale to zero holds the served pose once the animation
                    // ends.
                    mCenteredRecipe.ChangeTimeScale(0f);
				});
			}

		}

		// The waits start when the animations are started, not when they finish.
		yield return new WaitForSeconds(GerServerAnimationWaitTime());

		if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (lIsNewDish)
		{
			// The new recipe ID is recorded before the intro animation is started.
			RYGamePlayer.SharedInstance().NEW_RECIPE_ID = mCenteredRecipe.mCurrentRecipeId;
			RYGameSceneManager.SharedInstance().mNewRecipeEffect.PlayNewRecipeIntroAnimation(mCenteredRecipe, () => {});
		}
		else
		{
			mCenteredRecipe.mFinishEffect.gameObject.SetActive(true);
		}

		if (lIsNewDish)
		{
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.75f);			
		}

		OnRecipeServeCompleted(true);
	}

	/// <summary>
	/// Reads mCenteredRecipe without a null check, so it is only safe to call while a vessel is
	/// loaded.
	/// </summary>
	private float GerServerAnimationWaitTime()
	{
		float lWaitTime = 0.75f;

		if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(mCenteredRecipe.mRecipeType))
		{
			lWaitTime = 2f;
		}

		return lWaitTime;
	}

	public void UpdateCenterRecipe(bool isCutSceneSecond = false)
	{
		// There are three outcomes. With a current goal detail, its SubType and HEALTH are loaded.
		// With none and the goal not cleared, a basket is loaded, with IDs chosen by level and
		// cut-scene state. Otherwise nothing is loaded, but the chef calls at the end still run.
		GoalDetailTemp lCurrentRecipeTemp = RYGamePlayer.SharedInstance().getCurrentRecipeTemp();

		if (mCenteredRecipe != null && lCurrentRecipeTemp != null)
		{
			mBasketHasCome = false;
			GetRecipe(lCurrentRecipeTemp.SubType, lCurrentRecipeTemp.HEALTH);
		}
		else if (mCenteredRecipe != null && lCurrentRecipeTemp == null && !RYGamePlayer.SharedInstance().isGoalCleared())
		{
			mBasketHasCome = true;

			// hackery way for cut scene
			if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 1)
			{
				if (isCutSceneSecond)
				{
					// This second cut-scene pass passes the same ID and health values as the
					// ordinary basket branches and also forwards isCutSceneSecond.
					GetRecipe(999, 999, isCutSceneSecond);
				}
				else
				{
					//** this condition check is when the controller is reloaded after the cut scene call completes
					if (RYGridConfigManger.Instance().getCutSceneType() == CutSceneType.eCutSceneLvl_1)
					{
						//** in cut scene the fries with cheese basket is places in position of recipe
						//** so normal basket get place out of the screen
						//** basket health and id is feeded up here
						GetRecipe(101, -999);
					}
					else
					{
						GetRecipe(999, 999);
					}
				}
			}
			else
			{
				GetRecipe(999, 999);
			}

			mCenteredRecipe.gameObject.SetActive(true);
		}

		//** make sure that null reference exception is handled properly
		if (RYGameSceneManager.SharedInstance().mChefController != null)
		{
			//** called to make surethat the chef teardrop is nt set to null
			RYGameSceneManager.SharedInstance().mChefController.PlayIdleAnimationOnCurrentChef();
			RYGameSceneManager.SharedInstance().mChefController.PlayPendingCallback();
		}
	}

	public void ResetRecipeAfterCutScene(Ease inType, float inTime)
	{
		if (mCenteredRecipe != null)
		{
			mCenteredRecipe.MoveRecipeAfterCutScene(inType, inTime);
		}
	}
		
	public void StartParallaxEffect(float delayTime)
	{
		if (mCenteredRecipe != null)
		{
			mCenteredRecipe.StartParallaxEffect (delayTime);
		}
	}

	private void GetRecipe(int recipeID, int recipeHealth, bool isCutSceneSecond = false)
	{
		// The counters are reset before the null check, so they are zeroed even when no vessel
		// exists.
		mTotalCollected = 0;
		mTotalStepCount = 0;

		// Any exception in the lookups, conversions or animation calls is caught below and logged,
		// which leaves the remaining setup steps undone.
		try
		{
			if (mCenteredRecipe == null)
			{
				print("mCenteredRecipe is null");
				return;
			}

            if (!mRecipeIntroCutScene)
			     mCenteredRecipe.transform.localScale = Vector3.one;

			// Runs as a coroutine on this controller; the cut-scene flag is cleared straight
			// after, so it affects only this one load.
			StartCoroutine(mCenteredRecipe.ResetRecipeObject(mRecipeIntroCutScene, isCutSceneSecond));

			mRecipeIntroCutScene = false;

			mIsRecipeCompleted = false;

			mCurrentRecipeID = recipeID;

			mCenteredRecipe.transform.position = new Vector3(0f, 10f, 0f);

			mCenteredRecipe.gameObject.SetActive(true);

			string lRecipeSkinName = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeSkinName).ToString();
			// Convert.ToInt32 throws on non-numeric recipe data, which jumps to the outer catch.
			RecipeType lRecipeType = (RecipeType)System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));
			int lRecipeHealth = recipeHealth;

			mCenteredRecipe.AssignRecipeProperties(lRecipeType, mCurrentRecipeID);

			mCenteredRecipe.ChangeRecipeSkin(lRecipeSkinName);

			mCenteredRecipe.UpdateColor(Color.white);

			RecipeType lRecipe = (RecipeType)System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));
			// Only goal-specific recipes get a step count; if the idle-count lookup fails, the
			// inner catch leaves it at 0.
			if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(lRecipe))
			{
				try
				{
					mTotalStepCount = System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeIdleAnimationCount));
				}
				catch
				{
				}
			}

			mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "GetRecipe", RecipeAnimationStatus.eRecipeIdle, mTotalCollected, mTotalStepCount, true, 1f, null, true);

			RecipeComplexityLevel lRecipeLevel = (RecipeComplexityLevel)System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeComplexityLevel));

			RYGameSceneManager.SharedInstance().mGridManager.m_recipeCompleted = true;

			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateRecipieHealth(lRecipeHealth, lRecipeLevel, lRecipeType);

			// The listed types have their smoke disabled; every other type keeps its current smoke
			// state.
			switch (lRecipeType)
			{
				case RecipeType.eOven:
				case RecipeType.eMexican:
				case RecipeType.eJuicer:
				case RecipeType.ePastry1:
				case RecipeType.ePastry2:
				case RecipeType.eBasket:
				case RecipeType.eKitchenYummyGummy:
				case RecipeType.eKitchenStars:
				case RecipeType.eKitchenCupCakes:
				case RecipeType.eKitchenChocolateBox:
				case RecipeType.eKitchenPumpkins:
				case RecipeType.eKitchenBlueBeryJam:
				case RecipeType.eKitchenPizzaSlice:
				case RecipeType.eKitchenTomatoStrawbery:
				case RecipeType.eKitchenDonuts:
				case RecipeType.eKitchenPopCorns:
				case RecipeType.eKitchenBreadToaster:
				case RecipeType.eKitchenMussles:
				case RecipeType.eIcingFlower:
				case RecipeType.eKitchenHoney:
				case RecipeType.eKitchenCarrot:
				{
					mCenteredRecipe.SetSmokeEnable(false);
					break;
				}

				default:
				{
					break;
				}
			}
		}
		catch
		{
			RYUtilities.LogText("Remy : Unity Reporting : RYRecipePlayController : GetRecipe : NullReferenceException");
		}

		// Runs after a caught exception but not after the early return for a null vessel, because
		// that return leaves the method first.
		mIsServerAnimationPlaying = false;
	}

	private void OnRecipeServeCompleted(bool inData)
	{
		//** first reset all flames in game play scene
		if (RYGameSceneManager.SharedInstance().mEnvtSystem != null)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.ResetAllFlames();
		}

		if (mRecipeGoalCompletion != null)
		{
			mRecipeGoalCompletion.transform.localPosition = new Vector3(0f, -0.4f, 0f);
			mRecipeGoalCompletion.gameObject.SetActive(true);
		}

		//** call coroutine to play diner animation after
		//** little queue from completed recipe
		StartCoroutine(DinerAnimationFinished());

		//** call coroutine to do the delayed reipe hidin
		StartCoroutine(DelayedRecipeHide());
	}

	IEnumerator DelayedRecipeHide()
	{
		yield return new WaitForSeconds(2f);
	}

	/// <summary>
	/// With a current UI and a cached screen, it waits 0.5 s and moves the dish toward goal
	/// position 0. With no current UI, it completes at once. With a UI but no cached screen,
	/// neither path runs, so DinerMoveComplete is not reached from here.
	/// </summary>
	IEnumerator DinerAnimationFinished()
	{
		RYUserInterface lCurrentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;

        if (lCurrentUI != null)
		{
			if (mGamePlayScreen != null)
			{
				Vector3 lDinerEndPosition = mGamePlayScreen.getGoalPosition(0);
				
				yield return new WaitForSeconds(0.5f);
				
				MoveDiner(lDinerEndPosition);
			}
		}
		else
		{
			DinerMoveComplete();
		}
	}
	
	/// <summary>
	/// Reached directly or through the iTween oncomplete message by its name string, so renaming it
	/// breaks the tween callback. It hides the goal model, notifies the scene manager, restores the
	/// vessel scale undoing the 6% shrink, updates objectives and tells the grid the recipe was
	/// served.
	/// </summary>
	private void DinerMoveComplete()
	{
		if (mRecipeGoalCompletion != null)
		{
			mRecipeGoalCompletion.gameObject.SetActive(false);
			mRecipeGoalCompletion.transform.localPosition = Vector3.zero;
		}

		//** notify the gameplay screen that recipe serve animation is complete
		RYGameSceneManager.SharedInstance().OnRecipeAnimationFinished();

		if (mCenteredRecipe != null)
		{
			mCenteredRecipe.transform.localScale = Vector3.one;
		}

		//** tell objective manager to update the score
		GameEventManager.Instance.onUpdateObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);

		if (RYGameSceneManager.SharedInstance().mGridManager != null)
		{
			RYGameSceneManager.SharedInstance().mGridManager.recipeServed(mCurrentRecipeID);
		}
	}
	
	private void MoveDiner(Vector3 inPos)
	{
		if (mCenteredRecipe != null)
		{
			// For dummy or goal-specific recipes, the target is replaced by the current position,
			// so the dish stays put and fades its alpha from 1 to 0 over 0.2 s. Other recipes
			// shrink to 6% of their local scale while moving to the goal.
			if (RYGamePlayer.SharedInstance().CanShowDummyRecipe || RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
			{
				inPos = mCenteredRecipe.transform.position;

				DOVirtual.Float(1f, 0f, 0.2f, (float val) => {
					mCenteredRecipe.UpdateColor(new Color(mCenteredRecipe.SPINE_COLOR.r, mCenteredRecipe.SPINE_COLOR.g, mCenteredRecipe.SPINE_COLOR.b, val));
				});
			}
			else
			{
				Hashtable lHash = new Hashtable();
				lHash["time"] = 0.2f;
				lHash["easetype"] = iTween.EaseType.linear;
				lHash["scale"] = mCenteredRecipe.transform.localScale * 0.06f;
				lHash["islocal"] = true;
				iTween.ScaleTo(mCenteredRecipe.gameObject, lHash);
			}

			// The finish effect shown by the serve coroutine is hidden here, as the dish leaves.
			mCenteredRecipe.mFinishEffect.gameObject.SetActive(false);
			
			Hashtable lMoveHash = new Hashtable();
			lMoveHash["time"] = 0.2f;
			lMoveHash["position"] = inPos;
			// The move tween calls DinerMoveComplete by name on this GameObject when its 0.2 s
			// move ends; the 0.6 s overlay fade outlasts it.
			lMoveHash["oncomplete"] = "DinerMoveComplete";
			lMoveHash["oncompletetarget"] = this.gameObject;
			lMoveHash["easetype"] = iTween.EaseType.linear;
			iTween.MoveTo(mCenteredRecipe.gameObject, lMoveHash);
			
			mCenteredRecipe.mOverlay.DOFade(0f, 0.6f);
		}
		else
		{
			DinerMoveComplete();
		}
	}
	
	//** these functions are used to update the DIner animation according to player level progress
	public void PlayIdleOnCurrentRecipe()
	{
		// Skipped after completion and during a goal drop, so idle cannot cut those animations
		// short.
		if (mCenteredRecipe != null && !mIsRecipeCompleted && !mIsGolaOrientedDropPlaying)
		{
			bool lPlayIdleAnimationDelay = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);

			mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayIdleOnCurrentRecipe", RecipeAnimationStatus.eRecipeIdle, mTotalCollected, mTotalStepCount, true);
		}
	}
	
	public void PlayDropAnimOnCurrentRecipe()
	{
		// The drop animation plays only while the effect manager reports CanPlayDropAnimation as
		// false.
		if (!RYEffectManager.SharedInstance().CanPlayDropAnimation)
		{
			if (mCenteredRecipe != null && !mIsRecipeCompleted)
			{
				bool lPlayIdleAnimationDelay = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);

				mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayDropAnimOnCurrentRecipe", RecipeAnimationStatus.eRecipeDrop, mTotalCollected, mTotalStepCount, false);
			}
		}
	}

	public void PlayStirAnimation()
	{
		// Only BBQ recipes respond; the stir is played with the finish status and the loop
		// argument true.
		if (mCenteredRecipe != null && mCenteredRecipe.mRecipeType == RecipeType.eBBQ)
		{
			bool lIdleAnimationDelayed = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);

			mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayStirAnimation", RecipeAnimationStatus.eRecipeFinish, mTotalCollected, mTotalStepCount, true);
		}
	}
	#endregion

	//*** NOTIFICATIONS FOR RECIPES
	private void EventSmokeChange(float newAlphaValue)
	{
		if (mCenteredRecipe != null)
		{
			mCenteredRecipe.changeSmokeAlpha(newAlphaValue);
		}
	}

	//** called on from targetted goal final stages
	public void DisableRecipe()
	{
		//** disable the recipe
		if (mCenteredRecipe != null)
		{
			// A basket stays visible while the goal is not cleared; any other recipe is hidden.
			bool lDisable = true;

			if (mCenteredRecipe.mRecipeType == RecipeType.eBasket && !RYGamePlayer.SharedInstance().isGoalCleared())
			{
				lDisable = false;
			}

			if (lDisable)
			{
				mCenteredRecipe.gameObject.SetActive(false);
			}
		}
	}

	//** all gameobjects has to be assigned to as null when the game scene is unloaded and after transition is complete
	public void ResetAllRecipes()
	{
		// After this, most methods do nothing until InitializeRecipe fetches the models again.
		mCenteredRecipe = null;
		mRecipeGoalCompletion = null;
		mGamePlayScreen = null;
	}

	public Vector3 GetPositionOfCurrentRecipe()
	{
		// Defaults to (0, 2.5, 0) when no vessel is loaded or the type is not listed. Listed types
		// get an offset above the vessel: soup +1, grills +0.5, fries +0.3, BBQ +0.4. A soup
		// vessel at (0, 1, 0) gives (0, 2, 0).
		Vector3 lNewPosition = new Vector3(0f, 2.5f, 0f);

		if (mCenteredRecipe != null)
		{
			// No catch here, so non-numeric recipe data throws to the caller.
			int lRecipeType = System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));

			float lPosX = mCenteredRecipe.transform.position.x;
			float lPosY = mCenteredRecipe.transform.position.y;
			float lPosZ = mCenteredRecipe.transform.position.z;

			switch ((RecipeType)lRecipeType)
			{
			case RecipeType.eSoup:
				lNewPosition = new Vector3(lPosX, lPosY + 1f, lPosZ);
				break;

			case RecipeType.eGrill1:
			case RecipeType.eGrill2:
			case RecipeType.eGrill3:
				lNewPosition = new Vector3(lPosX, lPosY + 0.5f, lPosZ);
				break;

			case RecipeType.eFries1:
			case RecipeType.eFries2:
				lNewPosition = new Vector3(lPosX, lPosY + 0.3f, lPosZ);
				break;

			case RecipeType.eBBQ:
				lNewPosition = new Vector3(lPosX, lPosY + 0.4f, lPosZ);
				break;
			}
		}

		return lNewPosition;
	}

	//** to check and play the item collected animation on recipe.
	//** calling back checks if session blockers needs to be updated
	//** called from ingertdientcontroller
	private void OnItemsCollected(IngredientsType inItem)
	{
		// The recipe is read through the scene manager's controller with no null check. Only three
		// recipe types react, and the drop flag is set before the animation starts so later events
		// in the same cycle are throttled.
		if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType) && CanAllowNextDropAnimation())
		{
			switch (RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType)
			{
				case RecipeType.eKitchenYummyGummy:
				{
					if (RYGamePlayer.SharedInstance().IsItemTypeIngredient(inItem))
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
					break;
				case RecipeType.eKitchenStars:
				{
					if (inItem == IngredientsType.eStar)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
					break;
				case RecipeType.eKitchenTomatoStrawbery:
				{
					if (inItem == IngredientsType.eFruits)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
					break;
			}
		}
	}

	//** callback function after playing the goal type drop animation
	private void OnItemsCollectedAnimationCallBack(bool status)
	{
		// The flag is cleared first, so new drops can be checked at once; a true status sends the
		// vessel back to idle.
		mIsGolaOrientedDropPlaying = false;

		if (status)
		{
			mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "OnItemsCollectedAnimationCallBack", RecipeAnimationStatus.eRecipeIdle, mTotalCollected, mTotalStepCount, true);
		}
	}

	//** to check the animations which will be played on goal oriented recipe bubble changs in one aniamtion cycle
	private bool CanAllowNextDropAnimation()
	{
		// A drop is allowed unless one is already playing and the new item does not move the
		// animation index, or a serve is in progress. Counter goals reject any overlapping drop.
		// Percentage goals compare floor(ratio / 100 * steps) for the two ratios. With 4 steps,
		// 30% to 45% gives 1 and 1, so the drop is blocked; 30% to 50% gives 1 and 2, so it is
		// allowed. A failed lookup leaves the step count at 0, so both indices are 0 and the drop
		// is blocked.
		bool canAllowDropAnimation = true;

		//** pending animation is currently in playing state
		if (mIsGolaOrientedDropPlaying)
		{
			//** the non percentage based goals are not get effected by this since they are counter goals
			bool isNonPercentageSpecificRecipe = RYGamePlayer.SharedInstance().IsNonPercentageSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
			if (isNonPercentageSpecificRecipe)
			{
				canAllowDropAnimation = false;
			}
			else
			{
				int lTotalStepCount = 0;
				int lTotalIdleCount = 0;
				try
				{
					//** extract the count of idle anim count
					lTotalStepCount = System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mCurrentRecipeId, RecipeParam.eRecipeIdleAnimationCount));
					lTotalIdleCount = System.Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mCurrentRecipeId, RecipeParam.eRecipeDropAnimationCount));
				}
				catch
				{
				}

				//** calculate the animation index before and after the item has been added
				float lPereRatio = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(false, RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
				int lIndexPre = Mathf.FloorToInt((lPereRatio / 100f) * lTotalStepCount);

				float lCurPereRatio = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(true, RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
				int lCurIndex = Mathf.FloorToInt((lCurPereRatio / 100f) * lTotalStepCount);

				if (lCurIndex == lIndexPre)
				{
					canAllowDropAnimation = false;
				}
			}
		}

		//** if server side animation is plahqn haqlt other dropt
		if (mIsServerAnimationPlaying)
		{
			// A playing serve animation overrides every other result.
			canAllowDropAnimation = false;
		}

		return canAllowDropAnimation;
	}

	

	//** set the animation state and call to spine animation to play it
	private void PlayGoalRecipeAnimation()
	{
		// Uses mCenteredRecipe without a null check; OnItemsCollectedAnimationCallBack clears the
		// drop flag when the animation ends.
		mCenteredRecipe.PlayRecipeAnimation(mCurrentRecipeID, "PlayGoalRecipeAnimation", RecipeAnimationStatus.eRecipeDrop, mTotalCollected, mTotalStepCount, false, 1f, OnItemsCollectedAnimationCallBack);
	}

	//** to check and play the item collected animation on recipe.
	//** calling back checks if session blockers needs to be updated
	//** called from ingertdientcontroller
	private void OnBlockerCollected(IngredientBlockers inItem)
	{
		// Same gate as OnItemsCollected. Pizza, donut and honey increment mTotalCollected before
		// the animation, so the new count is passed to it.
		if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType) && CanAllowNextDropAnimation())
		{
			switch (RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType)
			{
				case RecipeType.eKitchenCupCakes:
				{
					if (RYGamePlayer.SharedInstance().IsCupCakeBlocker(inItem))
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenChocolateBox:
				{
					if (inItem == IngredientBlockers.eCandyBasket)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenPumpkins:
				{
					if (inItem == IngredientBlockers.ePumpkin)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenPizzaSlice:
				{
					if (inItem == IngredientBlockers.ePizza)
					{
						mIsGolaOrientedDropPlaying = true;
						mTotalCollected++;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenDonuts:
				{
					if (inItem == IngredientBlockers.eRainbowCake)
					{
						mIsGolaOrientedDropPlaying = true;
						mTotalCollected++;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenPopCorns:
				{
					if (inItem == IngredientBlockers.ePopCorn)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenBreadToaster:
				{
					if (inItem == IngredientBlockers.eBread)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenMussles:
				{
					if (inItem == IngredientBlockers.eMussels)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eIcingFlower:
				{
					if (inItem == IngredientBlockers.eIcingFlowers)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenHoney:
				{
					if (inItem == IngredientBlockers.eHoney)
					{
						mIsGolaOrientedDropPlaying = true;
						mTotalCollected++;
						PlayGoalRecipeAnimation();
					}
				}
				break;			
				case RecipeType.eKitchenCarrot:
				{
					if (inItem == IngredientBlockers.eJumpingBunny)
					{
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
			}
		}
	}

	//** to check and play the item collected animation on recipe.
	//** calling back checks if session blockers needs to be updated
	//** called from ingertdientcontroller
	private void OnCollectableCollected(Collectibles inItem, IngredientBlockers inBlocker = IngredientBlockers.eNone)
	{
		// Honey is matched on the optional blocker argument, so a collectible event that leaves it
		// at eNone does not count.
		if (RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType) && CanAllowNextDropAnimation())
		{
			switch (RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType)
			{
				case RecipeType.eKitchenBlueBeryJam:
				{
					if (inItem == Collectibles.eBlueberryJam)
					{
						mTotalCollected++;
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
				case RecipeType.eKitchenHoney:
				{
					if (inBlocker == IngredientBlockers.eHoney)
					{
						mTotalCollected++;
						mIsGolaOrientedDropPlaying = true;
						PlayGoalRecipeAnimation();
					}
				}
				break;
			}
		}
	}

	//**update obejctive while serving new recipe
	public void UpdateReciepeObjectives()
	{
		// Sends the ID from the last GetRecipe call, so it reflects the recipe currently loaded.
		GameEventManager.Instance.OnRecipeServed(mCurrentRecipeID);
	}
}
