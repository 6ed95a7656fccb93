/*
 * Runs the in-game HUD of the gameplay screen. It covers the pause menu's music and sound toggles
 * stored in PlayerPrefs, opening and closing pause, panel visibility, per-entry setup, the booster
 * tray layout, the low-moves warning on the move counter, and goal counters that count down one
 * step per call. The goal updaters share the per-slot arrays prevCountValue, textObjective_Count,
 * objGoals, objGoalsBase, BaseGoals and CompleateImg, all indexed by one slot number. A recipe
 * goal, when present, takes slot 0. DisableInGameAnimation caches the scroll position and
 * EnableInGameAnimation restores it, so pausing must run before resuming.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class RYGamePlayScreen : RYUserInterface
{
	/// <summary>
	/// Spins the pause button image about the z axis only; val is taken as Euler degrees.
	/// </summary>
	private void UpdatePauseRotation(float val)
	{
		m_pauseBtnImage.localRotation = Quaternion.Euler(0f, 0f, val);
	}

	public void OnClickMusicBtn()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		// The state is re-read from PlayerPrefs instead of trusting m_isMusicOn, so the toggle
		// follows the saved value; a missing key counts as on (default 1).
		m_isMusicOn = PlayerPrefs.GetInt("music_enabled", 1) != 0;
		// Sprite index 1 marks the off state and index 0 the on state. Turning music off stops all
		// background music, and turning it on restarts the in-game track.
		if (m_isMusicOn)
		{
			RYSoundManager.SharedInstance().StopAllBGMusic();
			m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
			m_isMusicOn = false;
			PlayerPrefs.SetInt("music_enabled", 0);
		}
		else
		{
			m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
			m_isMusicOn = true;
			PlayerPrefs.SetInt("music_enabled", 1);
			RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0f, 0.6f);
		}
	}

	public void OnClickSoundBtn()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		// Same toggle pattern as music, but only the pref, the field and the sprite change here;
		// no playback call is made.
		m_isSoundOn = PlayerPrefs.GetInt("sound_enabled", 1) != 0;
		if (m_isSoundOn)
		{
			m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
			m_isSoundOn = false;
			PlayerPrefs.SetInt("sound_enabled", 0);
		}
		else
		{
			m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
			m_isSoundOn = true;
			PlayerPrefs.SetInt("sound_enabled", 1);
		}
	}

	public void OnClickEndGame()
	{
		// Returns early if the end-game popup is already the current UI, so a second tap cannot
		// run the teardown twice.
		if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.EndGamePopUp)
		{
			return;
		}
		RYSoundManager.SharedInstance().StopLoopedSFX();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		// Order matters: the pause menu is hidden in end-game mode, animations are reset and the
		// scroll position is cached before the popup is shown.
		HidePauseMenu(fromEndGame: true);
		ResetAnimation();
		DisableInGameAnimation();
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.EndGamePopUp);
	}

	public void OnParentPanelClick()
	{
		// A tap on the backdrop only resumes. It goes through OnPauseClicked, so all of that
		// method's gates still apply.
		if (m_isPaused)
		{
			OnPauseClicked();
		}
	}

	public void AnimateBoosterMovesAdd()
	{
		// Punches the move panel by 0.2 on every axis over 2 seconds.
		iTween.PunchScale(m_movePanelAnimator.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 2f);
	}

	public void setLeftPanelVisibility(bool val)
	{
		m_leftPanel.SetActive(val);
	}

	public bool getLeftPanelVisibility()
	{
		// Reports the active state of mLeftPanel, the object whose alpha the goal updaters also
		// check before playing HUD effects.
		return mLeftPanel.gameObject.activeSelf;
	}

	public void setCenterPanleVisibility(bool val)
	{
		m_centeredPanel.gameObject.SetActive(val);
	}

	public void tutorialBoosterPosition()
	{
		// The scroll view is reset to entry 0 only when more than three boosters are unlocked.
		// With three or fewer, updateInGameBoosterPosition places the tray instead.
		if (UnlockedBoosters.Count > 3)
		{
			m_scrollView.UpdateSelection(0);
		}
	}

	public void setMovesPanleVisibility(bool val)
	{
		mMovesPanel.gameObject.SetActive(val);
	}

	public void slideInGoalPanel()
	{
		m_goalScreen.displayGoalPanel();
	}

	/// <summary>
	/// Resets per-level HUD state each time the screen enters. base.OnDialogueEntryAnimationStarted
	/// is called last, after all of this setup.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		InitialiseBoosterSetUp();
		UpgradeButtonCanTakeTap(canTakeTap: false);
		delayTimeForGoal = new WaitForSeconds(0.001f);
		FetchLeaderboardForFriendsBeat();
		m_FullSkipButtonObj.SetActive(false);
		m_TapToSkipTextParent.SetActive(false);
		m_outOfMovesShown = false;
		hideBoosterUsageUI(animate: false);
		m_boosterGlowParticle.Stop(val: true);
		m_boosterGlowParticle.gameObject.SetActive(value: false);
		InitializeAnimation();
		// Every booster entry is deselected and its count refreshed before the animation list
		// below is rebuilt.
		for (int i = 0; i < currentInGameBoosterUI.Count; i++)
		{
			currentInGameBoosterUI[i].deSelect();
			currentInGameBoosterUI[i].updateInGameBoosterCount();
		}
		mLoadProgress = 0f;
		m_goalScreen.initializeGoalPanel();
		m_lvlCmpltAlertScreen.initializeAlertPanel();
		if (uiRefForAnim != null && uiRefForAnim.Count > 0)
		{
			uiRefForAnim.Clear();
		}
		// The left panel starts visible only on level 1 and hidden on every other level.
		if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 1)
		{
			setLeftPanelVisibility(val: true);
		}
		else
		{
			setLeftPanelVisibility(val: false);
		}
		// Animation order is goal bases 2, 1, 0, followed by each booster entry in list order.
		uiRefForAnim = new List<GameObject> { BaseGoals[2].gameObject, BaseGoals[1].gameObject, BaseGoals[0].gameObject };
		for (int j = 0; j < currentInGameBoosterUI.Count; j++)
		{
			uiRefForAnim.Add(currentInGameBoosterUI[j].gameObject);
		}
		InitializePauseElements();
		for (int l = 0; l < currentInGameBoosterUI.Count; l++)
		{
			currentInGameBoosterUI[l].gameObject.SetActive(value: true);
		}
		// Fixed anchor layout is used only for 1 to 3 unlocked boosters; a count of 0 falls
		// through without effect.
		if (UnlockedBoosters.Count < 4)
		{
			updateInGameBoosterPosition();
		}
		RYLocalizationManager.SharedInstance().SetTextMat(m_NewDishCookedText, FontMatType.eTextEffect, null);
		m_NewDishCookedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_dish");
		m_NewDishCookedText.gameObject.SetActive(value: false);
		RYLocalizationManager.SharedInstance().SetTextMat(m_ShuffleTextEffect, FontMatType.eTextEffect, null);
		m_ShuffleTextEffect.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_more_matches");
		m_ShuffleTextEffect.gameObject.SetActive(value: false);
		RYUnlimitedLivesManager.SharedInstance().CheckForUnlimitedLives();
		m_chefUpgradeButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_change_evolve_title");
		EnableUpgradeChefButton(isActive: false, isForcedEnabled: false);
		SaveChefUpgradeButtonTutorialInfo();
		// On iPhone X both offsets of the booster highlight move down by 71 units.
		if (RYUtilities.IsDeviceIPhoneX())
		{
			m_boosterPanelHighlight.offsetMax = new Vector2(0f, -71f);
			m_boosterPanelHighlight.offsetMin = new Vector2(0f, -71f);
		}
		RYRemyExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING = false;
		RYRobinHoodEventManager.SharedInstance().CheckForRobinhoodFreeCredits();
		base.OnDialogueEntryAnimationStarted();
	}

	public void setGoalPanelDetails()
	{
		m_goalScreen.initializeGoalPanel();
	}

	public void ShowLevelCompleteAlert()
	{
		if (RYGameSceneManager.SharedInstance().mChefController != null)
		{
			RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
		}
		m_lvlCmpltAlertScreen.startTextAnimation();
	}

	/// <summary>
	/// Places the first child of each unlocked booster entry on anchor slots. Two boosters use
	/// anchors 1 and 3, three use 0, 2 and 4, and one uses the centre anchor 2. Any other count
	/// does nothing, and nothing moves once the tray has moved up.
	/// </summary>
	private void updateInGameBoosterPosition()
	{
		if (UnlockedBoosters == null)
		{
			return;
		}
		int count = UnlockedBoosters.Count;
		if (boosterTrayMovedUp)
		{
			return;
		}
		switch (count)
		{
		case 2:
		{
			List<Transform> list3 = new List<Transform>();
			list3.Add(m_inGameBoostersPositions[1]);
			list3.Add(m_inGameBoostersPositions[3]);
			int num3 = 0;
			// Only the first list3.Count entries are examined. num3 advances only for unlocked
			// entries, so locked ones leave no gap.
			for (int k = 0; k < currentInGameBoosterUI.Count; k++)
			{
				if (k >= list3.Count)
				{
					break;
				}
				if (currentInGameBoosterUI[k].IS_UNLOCKED)
				{
					currentInGameBoosterUI[k].DisableAnimator();
					currentInGameBoosterUI[k].transform.GetChild(0).gameObject.transform.position = list3[num3++].position;
					// Child scale is set to the inverse of the parent scale so the icon keeps unit
					// size; for example, a parent at 0.5 gives a child at 2. A zero parent scale
					// would divide by zero, so it falls back to Vector3.one.
					if (currentInGameBoosterUI[k].transform.localScale.x == 0f || currentInGameBoosterUI[k].transform.localScale.y == 0f)
					{
						currentInGameBoosterUI[k].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
					}
					else
					{
						currentInGameBoosterUI[k].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[k].transform.localScale.x, 1f / currentInGameBoosterUI[k].transform.localScale.y, 1f);
					}
				}
			}
			break;
		}
		case 3:
		{
			List<Transform> list2 = new List<Transform>();
			list2.Add(m_inGameBoostersPositions[0]);
			list2.Add(m_inGameBoostersPositions[2]);
			list2.Add(m_inGameBoostersPositions[4]);
			int num2 = 0;
			for (int j = 0; j < currentInGameBoosterUI.Count; j++)
			{
				if (j >= list2.Count)
				{
					break;
				}
				if (currentInGameBoosterUI[j].IS_UNLOCKED)
				{
					currentInGameBoosterUI[j].DisableAnimator();
					currentInGameBoosterUI[j].transform.GetChild(0).gameObject.transform.position = list2[num2++].position;
					if (currentInGameBoosterUI[j].transform.localScale.x == 0f || currentInGameBoosterUI[j].transform.localScale.y == 0f)
					{
						currentInGameBoosterUI[j].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
					}
					else
					{
						currentInGameBoosterUI[j].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[j].transform.localScale.x, 1f / currentInGameBoosterUI[j].transform.localScale.y, 1f);
					}
				}
			}
			break;
		}
		case 1:
		{
			int num = 0;
			// For a single booster, the first unlocked entry among the first two is centred, and
			// the loop then breaks.
			while (num < currentInGameBoosterUI.Count && num < 2)
			{
				if (currentInGameBoosterUI[num].IS_UNLOCKED)
				{
					currentInGameBoosterUI[num].DisableAnimator();
					currentInGameBoosterUI[num].transform.GetChild(0).gameObject.transform.position = m_inGameBoostersPositions[2].position;
					if (currentInGameBoosterUI[num].transform.localScale.x == 0f || currentInGameBoosterUI[num].transform.localScale.y == 0f)
					{
						currentInGameBoosterUI[num].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
					}
					else
					{
						currentInGameBoosterUI[num].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[num].transform.localScale.x, 1f / currentInGameBoosterUI[num].transform.localScale.y, 1f);
					}
					break;
				}
				num++;
			}
			break;
		}
		}
	}

	public void onWarpZoneClick()
	{
	}

	/// <summary>
	/// Flips the scene's STOP_CELL_FALL flag and shows its new value as TRUE or FALSE on TESTTEXT.
	/// </summary>
	public void TEstFall()
	{
		RYGameSceneManager.SharedInstance().STOP_CELL_FALL = !RYGameSceneManager.SharedInstance().STOP_CELL_FALL;
		if (RYGameSceneManager.SharedInstance().STOP_CELL_FALL)
		{
			TESTTEXT.text = "TRUE";
		}
		else
		{
			TESTTEXT.text = "FALSE";
		}
	}

	public void DisableInGameAnimation()
	{
		// Saves the scroll position so EnableInGameAnimation can restore it on resume.
		CachedScrollPosition = m_scrollController.currentScrollPosition;
	}

	private void EnableInGameAnimation()
	{
		m_scrollController.UpdatePosition(CachedScrollPosition);
	}

	/// <summary>
	/// Toggles pause. Taps are ignored while the button animates, after level complete, while an
	/// in-game booster is selected, at zero moves, once goals are cleared, while items fall, during
	/// the recipe effect, when the settings button is locked, or during certain tutorial dialogues.
	/// </summary>
	public void OnPauseClicked()
	{
		if (m_isPauseBtnAnimating || RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN || isAnyInGameUISelected() || RYGamePlayer.SharedInstance().REMAINING_MOVES <= 0 || RYGameSceneManager.SharedInstance() == null)
		{
			return;
		}
		if (RYGamePlayer.SharedInstance().isGoalCleared() || RYGamePlayer.SharedInstance().m_itemsFalling || RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning)
		{
			return;
		}
		if (!RYGameSceneManager.SharedInstance().CAN_SETTING_BUTTON_TAKE_TAP)
		{
			return;
		}
		if (RYUserInterfaceManager.SharedInstance().mTutorials.isDialogueAnimating && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eRecipeTutorial || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eMovesType || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial))
		{
			return;
		}
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
		if (!m_isPaused)
		{
			DisableInGameAnimation();
			EnableUpgradeChefButton(isActive: false, isForcedEnabled: false);
			// Pausing is allowed when no tutorial flow has started. The one exception is tutorial
			// 350, which may be paused mid-flow.
			bool flag = !RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED;
			if (!flag && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 350)
			{
				flag = true;
			}
			// Pausing also requires an idle grid. GRID_BUSY is then set so grid input stops while
			// the menu is up, and the level timer is paused.
			if (mGridManager != null && !mGridManager.GRID_BUSY && !mGridManager.INGREDIENTS_FALLING && flag)
			{
				mGridManager.GRID_BUSY = true;
				RYGamePlayer.SharedInstance().PauseLevelTimer();
				RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
				ShowPauseMenu();
			}
		}
		else
		{
			EnableUpgradeChefButton(isActive: true, isForcedEnabled: false);
			// On resume, the tutorials object is shown again unless a swapper is selected. The
			// grid is freed, the timer restarted and the cached scroll position restored.
			if (mGridManager.GRID_PLAY_STATE != GridGamePlayState.eSwapperSelected)
			{
				RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.SetActive(value: true);
			}
			mGridManager.GRID_BUSY = false;
			RYGamePlayer.SharedInstance().startLevelTimer(false);
			HidePauseMenu(false);
			EnableInGameAnimation();
		}
	}

	/// <summary>
	/// The back button behaves exactly like the pause button, including all of its gates.
	/// </summary>
	public override void OnBackButtonClick()
	{
		OnPauseClicked();
	}

	public void deselectInGameBooster(InGameUIDisplay item)
	{
		// Deselects every entry whose type matches item, not just the first match.
		for (int i = 0; i < currentInGameBoosterUI.Count; i++)
		{
			if (item == currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE)
			{
				currentInGameBoosterUI[i].deSelect();
			}
		}
	}

	/// <summary>
	/// Resets to unit scale before punching so each punch starts from the same size. The tick
	/// image, if any, is shown and punched 0.01 s later.
	/// </summary>
	private IEnumerator PlayGoalPunchAnimation(GameObject targetObj, GameObject tickImageObject = null)
	{
		targetObj.transform.localScale = Vector3.one;
		targetObj.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		yield return new WaitForSeconds(0.01f);
		if (tickImageObject != null)
		{
			tickImageObject.SetActive(value: true);
			tickImageObject.transform.localScale = Vector3.one;
			tickImageObject.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		}
		yield return new WaitForSeconds(0.001f);
	}

	/// <summary>
	/// Warning mode starts when moveCount is at or below m_animateFromMoveCount and the level is
	/// not complete. The animator and colour tween start only once, guarded by
	/// m_isAnimatingMovePanel.
	/// </summary>
	private void UpdateRemainingMoves(int moveCount)
	{
		if (moveCount <= m_animateFromMoveCount && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			if (!m_isAnimatingMovePanel)
			{
				m_isAnimatingMovePanel = true;
				m_moveCountBG.transform.localScale = Vector3.one;
				m_moveTextObj.transform.localScale = Vector3.one;
				m_movePanelAnimator.speed = 1f;
				m_movePanelAnimator.enabled = true;
				// iTween calls TweenUpdateAlpha each frame and TransitionColorComplete at the end,
				// both by string name, so renaming them silently breaks the tween. The result is
				// start to transition to end colour, 0.5 s per stage.
				iTween.ValueTo(base.gameObject, iTween.Hash("from", m_startColor, "to", m_transitionColor, "time", 0.5f, "onupdate", "TweenUpdateAlpha", "oncomplete", "TransitionColorComplete"));
			}
			// Speed rises 0.15 for each move below the threshold; for example, a threshold of 5
			// with 3 moves left gives 1.3.
			m_movePanelAnimator.speed = 1f + (float)(m_animateFromMoveCount - moveCount) * 0.15f;
		}
		else
		{
			// Above the threshold, or after level complete, colour, animator and scales return to
			// their resting state.
			m_moveCountBG.color = m_startColor;
			m_isAnimatingMovePanel = false;
			m_movePanelAnimator.enabled = false;
			m_moveCountBG.transform.localScale = Vector3.one;
			m_moveTextObj.transform.localScale = Vector3.one;
		}
		textMoveCount.text = string.Empty + moveCount;
	}

	private void TransitionColorComplete()
	{
		iTween.ValueTo(base.gameObject, iTween.Hash("from", m_transitionColor, "to", m_endColor, "time", 0.5f, "onupdate", "TweenUpdateAlpha"));
	}

	private void TweenUpdateAlpha(Color val)
	{
		m_moveCountBG.color = val;
	}

	/// <summary>
	/// Advances ingredient goal counters. The slot index num starts at 1 when any recipe goal
	/// exists, because that goal sits in slot 0. Recipe entries are skipped without advancing num.
	/// For example, [ingredient, recipe, blocker] puts the ingredient in slot 1 and the blocker in
	/// slot 2.
	/// </summary>
	private void UpdateItemObjectives(List<GoalDetail> objectives)
	{
		bool flag = false;
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
			{
				flag = true;
				break;
			}
		}
		int num = 0;
		if (flag)
		{
			num = 1;
		}
		for (int j = 0; j < objectives.Count; j++)
		{
			if (objectives[j].GOAL_TYPE == GoalType.eRecipe)
			{
				continue;
			}
			// Blocker and other goal types only advance the slot; this method animates ingredient
			// goals with SubType 7 or higher.
			if (objectives[j].GOAL_TYPE == GoalType.eBlockers)
			{
				num++;
			}
			else if (objectives[j].GOAL_TYPE == GoalType.eIngredient && objectives[j].SubType >= 7)
			{
				// The display moves down one step per call, not straight to COUNT. For example,
				// prev 3 with COUNT 1 shows 2, and the next call shows 1.
				if (prevCountValue[num] != objectives[j].COUNT)
				{
					textObjective_Count[num].text = ((prevCountValue[num] - 1 <= 0) ? 0 : (prevCountValue[num] - 1)).ToString();
					GameObject tickImageObject = null;
					bool flag2 = false;
					// When the counter reaches zero, the number is hidden and the slot's tick
					// image is handed to the punch animation instead.
					if (prevCountValue[num] - 1 == 0)
					{
						tickImageObject = CompleateImg[num].gameObject;
						flag2 = true;
						textObjective_Count[num].gameObject.SetActive(value: false);
					}
					else
					{
						textObjective_Count[num].gameObject.SetActive(value: true);
						objGoals[num].gameObject.SetActive(value: true);
						objGoalsBase[num].gameObject.SetActive(value: true);
						BaseGoals[num].gameObject.SetActive(value: true);
						objGoals[num].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, objectives[j].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
					}
					prevCountValue[num]--;
					// Clamped so repeated calls cannot push the stored count below zero.
					prevCountValue[num] = ((prevCountValue[num] < 0) ? 0 : prevCountValue[num]);
					if (base.transform.gameObject.activeSelf)
					{
						RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
						// The flying HUD effect plays only while grid play has started, splash and
						// hint are hidden, and the left panel is active at full alpha. The punch
						// still runs whenever this object is active.
						if (mGridManager != null && mGridManager.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
						{
							// SubType 7 selects the cheese effect; every higher subtype uses
							// onions.
							RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(objGoals[num].gameObject.transform.position, (objectives[j].SubType == 7) ? IngredientsType.eCheese : IngredientsType.eOnions, flag2);
						}
						StartCoroutine(PlayGoalPunchAnimation(objGoals[num].gameObject, tickImageObject));
					}
				}
				num++;
			}
			else
			{
				num++;
			}
		}
	}

	/// <summary>
	/// Same slot and countdown logic as UpdateItemObjectives, but only blocker goals with SubType
	/// 27 are animated, and the HUD effect uses eNone.
	/// </summary>
	public void UpdatePizzaBlockerObjectives(List<GoalDetail> objectives)
	{
		bool flag = false;
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
			{
				flag = true;
				break;
			}
		}
		int num = 0;
		if (flag)
		{
			num = 1;
		}
		for (int j = 0; j < objectives.Count; j++)
		{
			if (objectives[j].GOAL_TYPE == GoalType.eRecipe)
			{
				continue;
			}
			if (objectives[j].GOAL_TYPE == GoalType.eBlockers)
			{
				if (objectives[j].SubType == 27 && prevCountValue[num] != objectives[j].COUNT)
				{
					textObjective_Count[num].text = ((prevCountValue[num] - 1 <= 0) ? 0 : (prevCountValue[num] - 1)).ToString();
					GameObject tickImageObject = null;
					bool flag2 = false;
					if (prevCountValue[num] - 1 == 0)
					{
						tickImageObject = CompleateImg[num].gameObject;
						flag2 = true;
						textObjective_Count[num].gameObject.SetActive(value: false);
					}
					else
					{
						textObjective_Count[num].gameObject.SetActive(value: true);
						objGoals[num].gameObject.SetActive(value: true);
						objGoalsBase[num].gameObject.SetActive(value: true);
						BaseGoals[num].gameObject.SetActive(value: true);
						objGoals[num].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers, objectives[j].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
					}
					prevCountValue[num]--;
					prevCountValue[num] = ((prevCountValue[num] < 0) ? 0 : prevCountValue[num]);
					if (base.transform.gameObject.activeSelf)
					{
						RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
						if (mGridManager != null && mGridManager.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
						{
							RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(objGoals[num].gameObject.transform.position, IngredientsType.eNone, flag2);
						}
						StartCoroutine(PlayGoalPunchAnimation(objGoals[num].gameObject, tickImageObject));
					}
				}
				// Every blocker entry advances the slot, whether or not it matched subtype 27.
				num++;
			}
			else if (objectives[j].GOAL_TYPE == GoalType.eCollectible)
			{
				num++;
			}
			else
			{
				num++;
			}
		}
	}

	/// <summary>
	/// Same countdown logic, applied only to blocker goals with SubType 36.
	/// </summary>
	public void UpdateRainbowCakeObjectives(List<GoalDetail> objectives)
	{
		bool flag = false;
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
			{
				flag = true;
				break;
			}
		}
		int num = 0;
		if (flag)
		{
			num = 1;
		}
		for (int j = 0; j < objectives.Count; j++)
		{
			if (objectives[j].GOAL_TYPE == GoalType.eRecipe)
			{
				continue;
			}
			if (objectives[j].GOAL_TYPE == GoalType.eBlockers)
			{
				if (objectives[j].SubType == 36 && prevCountValue[num] != objectives[j].COUNT)
				{
					textObjective_Count[num].text = ((prevCountValue[num] - 1 <= 0) ? 0 : (prevCountValue[num] - 1)).ToString();
					GameObject tickImageObject = null;
					bool flag2 = false;
					if (prevCountValue[num] - 1 == 0)
					{
						tickImageObject = CompleateImg[num].gameObject;
						flag2 = true;
						textObjective_Count[num].gameObject.SetActive(value: false);
					}
					else
					{
						textObjective_Count[num].gameObject.SetActive(value: true);
						objGoals[num].gameObject.SetActive(value: true);
						objGoalsBase[num].gameObject.SetActive(value: true);
						BaseGoals[num].gameObject.SetActive(value: true);
						objGoals[num].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers, objectives[j].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
					}
					prevCountValue[num]--;
					prevCountValue[num] = ((prevCountValue[num] < 0) ? 0 : prevCountValue[num]);
					if (base.transform.gameObject.activeSelf)
					{
						RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
						if (mGridManager != null && mGridManager.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
						{
							RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(objGoals[num].gameObject.transform.position, IngredientsType.eNone, flag2);
						}
						StartCoroutine(PlayGoalPunchAnimation(objGoals[num].gameObject, tickImageObject));
					}
				}
				num++;
			}
			else if (objectives[j].GOAL_TYPE == GoalType.eCollectible)
			{
				num++;
			}
			else
			{
				num++;
			}
		}
	}

	/// <summary>
	/// Same countdown logic for blocker goals with SubType 33. Here the subtype test sits in the
	/// outer condition, so other blockers fall to the final branch and still advance the slot.
	/// </summary>
	public void UpdateGroceryBagObjectives(List<GoalDetail> objectives)
	{
		bool flag = false;
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
			{
				flag = true;
				break;
			}
		}
		int num = 0;
		if (flag)
		{
			num = 1;
		}
		for (int j = 0; j < objectives.Count; j++)
		{
			if (objectives[j].GOAL_TYPE == GoalType.eRecipe)
			{
				continue;
			}
			if (objectives[j].GOAL_TYPE == GoalType.eBlockers && objectives[j].SubType == 33)
			{
				if (prevCountValue[num] != objectives[j].COUNT)
				{
					textObjective_Count[num].text = ((prevCountValue[num] - 1 <= 0) ? 0 : (prevCountValue[num] - 1)).ToString();
					GameObject tickImageObject = null;
					bool flag2 = false;
					if (prevCountValue[num] - 1 == 0)
					{
						tickImageObject = CompleateImg[num].gameObject;
						flag2 = true;
						textObjective_Count[num].gameObject.SetActive(value: false);
					}
					else
					{
						textObjective_Count[num].gameObject.SetActive(value: true);
						objGoals[num].gameObject.SetActive(value: true);
						objGoalsBase[num].gameObject.SetActive(value: true);
						BaseGoals[num].gameObject.SetActive(value: true);
						objGoals[num].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers, objectives[j].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
					}
					prevCountValue[num]--;
					prevCountValue[num] = ((prevCountValue[num] < 0) ? 0 : prevCountValue[num]);
					if (base.transform.gameObject.activeSelf)
					{
						RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
						if (mGridManager != null && mGridManager.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
						{
							RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(objGoals[num].gameObject.transform.position, IngredientsType.eNone, flag2);
						}
						StartCoroutine(PlayGoalPunchAnimation(objGoals[num].gameObject, tickImageObject));
					}
				}
				num++;
			}
			else if (objectives[j].GOAL_TYPE == GoalType.eCollectible)
			{
				num++;
			}
			else
			{
				num++;
			}
		}
	}
}
