/*
 * Drives the goal panel of the gameplay screen, whose slots are parallel arrays indexed by one
 * slot counter: count texts, goal images, their bases and borders, completion images and the last
 * shown count in prevCountValue. If the level has any recipe goal, slot 0 holds the sum of all
 * recipe counts and every other goal takes the next slot in list order; without a recipe, goals
 * start at slot 0. initializeObjectives fills every slot, UpdateObjectives refreshes the recipe
 * total and most blocker and ingredient slots, and the remaining methods move one kind of goal
 * slot down by a single step per call. That single step comes with a HUD effect and a punch
 * animation.
 */
using Almevia;
using Almevia.UserInterface;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static RYFacebookManager;

public partial class RYGamePlayScreen : RYUserInterface
{ 
    /// <summary>
    /// Steps the chicken egg blocker slot one count closer to its goal COUNT, leaving every other
    /// slot untouched. It must see the same objectives list, in the same order, that
    /// initializeObjectives used, or the slot index points at another goal's text and image.
    /// </summary>
    void UpdateChickenEggBlockerObjectives(List<GoalDetail> objectives)
    {
        // Only whether a recipe goal exists matters here, not where it sits in the list, since the
        // recipe total always lives in slot 0.
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        // With a recipe, non-recipe goals start at slot 1; for example, goals [Recipe, Blocker,
        // Ingredient] put the blocker in slot 1 and the ingredient in slot 2.
        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            // Recipe goals do not take a slot of their own in this loop, so skipping them keeps
            // the index in line with initializeObjectives.
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                if (objectives[i].SubType == (int)IngredientBlockers.eChickenEgg)
                {
                    // The shown count drops by exactly one per call, not straight to COUNT: with
                    // prevCountValue 3 and COUNT 1, this call shows 2 and a second call shows 1,
                    // after which the values match and nothing happens.
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        // Shows the count after this step, floored at 0 so the text never goes
                        // negative.
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        GameObject sparkleImage = null;
                        bool IsAllSolved = false;
                        // This step reaches zero, so the count text is hidden, the completion
                        // image is passed to the punch animation and the HUD effect is told the
                        // goal is solved.
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        {
                            // Still above zero, so the slot's text, image and bases are switched
                            // back on and the sprite is taken again for the current ingredient
                            // set.
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }
                        // Records the step just shown, clamped at 0, so the next call compares
                        // COUNT against what is now on screen.
                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];

                        // StartCoroutine cannot run on an inactive object, so both animations are
                        // skipped while the screen is hidden; the count and text are already
                        // updated.
                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            // The flying HUD effect plays only while the grid is in play, the
                            // splash and hint are closed and the left panel is shown at full
                            // alpha; otherwise only the punch animation runs.
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                            }

                            // sparkleImage is null unless this step completed the goal, so only
                            // the final step brings up the completion image.
                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    // Every non-recipe goal advances the slot, whatever its type, so later goals
                    // keep the slot initializeObjectives gave them.
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }

    /// <summary>
    /// Same one-step update as the chicken egg method, but for the blocker subtype passed in as
    /// blockerType, so one method serves any single blocker kind.
    /// </summary>
    public void UpdateBlockerObjectives(List<GoalDetail> objectives, IngredientBlockers blockerType)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                // Goals of another blocker subtype only advance the slot; if two goals share
                // blockerType, each of their slots may step in the same call.
                if (objectives[i].SubType == (int)blockerType)
                {
                    // Example: prevCountValue 1 and COUNT 0 shows 0, hides the count text and
                    // plays the completion image; with prevCountValue 0 and COUNT 0 nothing
                    // changes.
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        GameObject sparkleImage = null;
                        bool IsAllSolved = false;
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        { 
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }
                        // Clamped at 0 so a stepped-down count cannot keep falling below zero on
                        // later calls.
                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];
                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            // Same gate as the other stepwise updates: the grid manager must
                            // exist, play must have started and the left panel must be fully
                            // visible.
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                            }

                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }

    /// <summary>
    /// One-step update limited to pumpkin blocker goals; all other goals only move the slot index
    /// forward.
    /// </summary>
    public void UpdatePumpkinBlockerObjectives(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                // SubType is compared as an int against the pumpkin enum value, since GoalDetail
                // stores subtypes as integers.
                if (objectives[i].SubType == (int)IngredientBlockers.ePumpkin)
                {
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        GameObject sparkleImage = null;
                        bool IsAllSolved = false;
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        {
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }
                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];
                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                            }

                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }


    /// <summary>
    /// One-step update for hidden object goals of the candy or marshmallow variation; it uses the
    /// same slot layout and animations as the blocker updates.
    /// </summary>
    public void updateHiddenObjectGoalsPanel(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
            {
                HiddenObjectVariations objectiveType = (HiddenObjectVariations)objectives[i].SubType;
                // Hidden object goals of other variations still use a slot but are never stepped
                // here.
                if (objectiveType == HiddenObjectVariations.eCandy || objectiveType == HiddenObjectVariations.eMarshamallow)
                {
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        bool IsAllSolved = false;
                        GameObject sparkleImage = null;
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        {
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }

                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];

                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);

                            }
                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }

    /// <summary>
    /// One-step update limited to basket ice blocker goals, with the same slot indexing as the
    /// other blocker updates.
    /// </summary>
    public void UpdateBasketBlockerObjectives(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                // Only basket ice goals step here; any other blocker subtype just advances the
                // slot.
                if (objectives[i].SubType == (int)IngredientBlockers.eBasketIce)
                {
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        GameObject sparkleImage = null;
                        bool IsAllSolved = false;
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        {
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }
                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];
                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                            }

                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }

    /// <summary>
    /// One-step update shared by all six counter blocker kinds, so one call can step several
    /// counter blocker slots if several such goals differ from their COUNT.
    /// </summary>
    private void UpdateCounterBlockerObjectives(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers subType = (IngredientBlockers)objectives[i].SubType;
                // Moving, stagnant and normal counter blockers, each in plain and color form,
                // count as counter blockers here.
                if (subType == IngredientBlockers.eMovingCounterBlocker ||
                    subType == IngredientBlockers.eStagnantCounterBlocker ||
                    subType == IngredientBlockers.eNormalCounterBlocker||
                    subType == IngredientBlockers.eColorMovingCounterBlocker ||
                    subType == IngredientBlockers.eColorStagnantCounterBlocker ||
                    subType == IngredientBlockers.eColorNormalCounterBlocker)
                {
                    if (prevCountValue[textCounter] != objectives[i].COUNT)
                    {
                        textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                        GameObject sparkleImage = null;
                        bool IsAllSolved = false;
                        if ((prevCountValue[textCounter] - 1) == 0)
                        {
                            sparkleImage = CompleateImg[textCounter].gameObject;
                            IsAllSolved = true;
                            textObjective_Count[textCounter].gameObject.SetActive(false);
                        }
                        else
                        {
                            textObjective_Count[textCounter].gameObject.SetActive(true);
                            objGoals[textCounter].gameObject.SetActive(true);
                            objGoalsBase[textCounter].gameObject.SetActive(true);
                            BaseGoals[textCounter].gameObject.SetActive(true);
                            this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                        }
                        prevCountValue[textCounter]--;
                        prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];
                        if (gameObject.activeSelf)
                        {
                            RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                            if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                            {
                                RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                            }

                            StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                        }
                    }
                    textCounter++;
                }
                else
                {
                    textCounter++;
                }
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                textCounter++;
            }
        }
    }

    /// <summary>
    /// One-step update for every collectible goal; unlike the blocker updates, no subtype is
    /// checked.
    /// </summary>
    private void UpdateCollectibleObjectives(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            // Blocker slots are passed over here; only collectible slots change.
            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                // Each collectible slot whose shown count differs from COUNT steps down by one,
                // with the same zero handling as the blocker updates.
                if (prevCountValue[textCounter] != objectives[i].COUNT)
                {
                    textObjective_Count[textCounter].text = "" + (prevCountValue[textCounter] - 1 <= 0 ? 0 : prevCountValue[textCounter] - 1);
                    GameObject sparkleImage = null;
                    bool IsAllSolved = false;
                    if ((prevCountValue[textCounter] - 1) == 0)
                    {
                        sparkleImage = CompleateImg[textCounter].gameObject;
                        IsAllSolved = true;
                        textObjective_Count[textCounter].gameObject.SetActive(false);
                    }
                    else
                    {
                        textObjective_Count[textCounter].gameObject.SetActive(true);
                        objGoals[textCounter].gameObject.SetActive(true);
                        objGoalsBase[textCounter].gameObject.SetActive(true);
                        BaseGoals[textCounter].gameObject.SetActive(true);
                        this.objGoals[textCounter].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                    }
                    prevCountValue[textCounter]--;
                    prevCountValue[textCounter] = prevCountValue[textCounter] < 0 ? 0 : prevCountValue[textCounter];
                    if (gameObject.activeSelf)
                    {
                        RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                        if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                        {
                            RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                        }

                        StartCoroutine(PlayGoalPunchAnimation(this.objGoals[textCounter].transform.gameObject, sparkleImage));

                    }
                }
                textCounter++;
            }
            else
            {
                // Ingredient and hidden object goals also fall here and only advance the slot.
                textCounter++;
            }
        }
    }

    /// <summary>
    /// Sets up every goal slot: the summed recipe total in slot 0 if any recipe exists, then one
    /// slot per other goal in list order. Its slot order is the one all the update methods in this
    /// file rely on.
    /// </summary>
    void initializeObjectives(List<GoalDetail> objectives)
    {
        int textCounter = 0;

        int recipeCount = 0;

        bool containRecipe = false;
        // All recipe goals are summed into one figure; for example, two recipe goals with COUNT 2
        // and 3 show 5 in slot 0.
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                recipeCount += objectives[i].COUNT;
                containRecipe = true;
                textObjective_Count[0].gameObject.SetActive(true);
                objGoals[0].gameObject.SetActive(true);
                objGoalsBase[0].gameObject.SetActive(true);
                BaseGoals[0].gameObject.SetActive(true);
                // The recipe slot always uses the recipe sprite with subtype 0, whatever subtypes
                // the recipe goals carry.
                objGoals[0].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eRecipe, 0, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            }
        }

        textCounter = 0;

        if (containRecipe)
        {
            GameObject sparkleImage = null;

            // A total of zero or less hides the count text and picks the completion image for the
            // punch animation.
            if (recipeCount <= 0)
            {
                sparkleImage = CompleateImg[0].gameObject;
                textObjective_Count[0].gameObject.SetActive(false);
                
            }
            else
            {
                textObjective_Count[0].gameObject.SetActive(true);
            }

            // The text and prevCountValue[0] change only when the total differs from what is
            // stored, so if it already matches, the text is not set and no animation plays.
            if (prevCountValue[0] != recipeCount)
            {
                this.textObjective_Count[0].text = "" + recipeCount;
                prevCountValue[0] = recipeCount;
                if (this.gameObject.activeSelf)
                {
                    StartCoroutine(PlayGoalPunchAnimation(objGoals[0].transform.gameObject, sparkleImage));
                }
            }
            textCounter = 1;
        }

        // Turns on the borders of the first three slots, so objGoalsBorder needs at least three
        // entries; collectible slots switch theirs off below.
        for (int i = 0; i < 3; i++)
        {
            objGoalsBorder[i].enabled = true;
        }

        for (int i = 0; i < objectives.Count; ++i)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
            {
                SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                // Collectible slots are drawn without a border.
                objGoalsBorder[textCounter].enabled = false;
                SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                textCounter++;
            }
            else
            {
                // Any goal that is not recipe, blocker, hidden object or collectible is drawn with
                // an ingredient sprite for its subtype.
                SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                textCounter++;
            }
        }
    }

    /// <summary>
    /// Refreshes only the star ingredient slots through SetObjGoals, skipping the rest while
    /// keeping the same slot indexing.
    /// </summary>
    private void UpdateStarsObjectives(List<GoalDetail> objectives)
    {
        bool containsRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                containsRecipe = true;
                break;
            }
        }

        int textCounter = 0;

        if (containsRecipe)
        {
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                textCounter++;
            }
            else
            {
                // Only the star subtype is refreshed; other ingredient slots are passed over but
                // still counted.
                if (objectives[i].SubType == (int)IngredientsType.eStar)
                {
                    SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                }
                textCounter++;
            }
        }
    }

    /// <summary>
    /// Returns true when the blocker appears in mBlockerDoesntRequireImmediateGoalUpdate, found by
    /// a linear scan that stops at the first match; an empty array gives false for every blocker.
    /// </summary>
    private bool DoesntRequireImmediateUpdateInGoalUI(IngredientBlockers blocker)
    {
        bool DoesntRequireImmediateUpdate = false;

        for (int i = 0; i < mBlockerDoesntRequireImmediateGoalUpdate.Length; i++)
        {
            if (mBlockerDoesntRequireImmediateGoalUpdate[i] == blocker)
            {
                DoesntRequireImmediateUpdate = true;
                break;
            }
        }

        return DoesntRequireImmediateUpdate;
    }

    /// <summary>
    /// Refreshes the goal panel from current objectives: the recipe total in slot 0 jumps straight
    /// to its new value, and blocker and ingredient slots go through SetObjGoals except those
    /// excluded below.
    /// </summary>
    void UpdateObjectives(List<GoalDetail> objectives)
    {
        int recipeCount = 0;

        bool containRecipe = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
            {
                // Recipe counts are summed as in initializeObjectives; the recipe sprite is not
                // set again here.
                recipeCount += objectives[i].COUNT;
                containRecipe = true;
                textObjective_Count[0].gameObject.SetActive(true);
                objGoals[0].gameObject.SetActive(true);
                objGoalsBase[0].gameObject.SetActive(true);
                BaseGoals[0].gameObject.SetActive(true);
            }
        }

        int textCounter = 0;

        if (containRecipe)
        {
            GameObject sparkleImage = null;
            bool IsAllSolved = false;
            // A total of zero or less marks the recipe goal solved for the HUD effect and hides
            // its count text.
            if (recipeCount <= 0)
            {
                IsAllSolved = true;
                sparkleImage = CompleateImg[0].gameObject;
                textObjective_Count[0].gameObject.SetActive(false);
            }
            else
            {
                textObjective_Count[0].gameObject.SetActive(true);
            }

            // Unlike the stepwise blocker updates, the recipe text moves to the new total in one
            // call; for example, from 5 straight to 3.
            if (prevCountValue[0] != recipeCount)
            {
                this.textObjective_Count[0].text = "" + recipeCount;
                prevCountValue[0] = recipeCount;
                if (this.gameObject.activeSelf)
                {
                    RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
                    if (gridMgr != null && gridMgr.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1f)
                    {
                        // textCounter is still 0 at this point, so the effect starts at the recipe
                        // slot.
                        RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect().startAnimation(this.objGoals[textCounter].transform.gameObject.transform.position, IngredientsType.eNone, IsAllSolved);
                    }

                    StartCoroutine(PlayGoalPunchAnimation(objGoals[0].transform.gameObject, sparkleImage));
                }
            }
            textCounter = 1;
        }

        for (int i = 0; i < objectives.Count; ++i)
        {
            if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
                continue;

            if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers blockerType = (IngredientBlockers)objectives[i].SubType;
                // Blockers listed in mBlockerDoesntRequireImmediateGoalUpdate are left alone here
                // and keep their shown count; their slot is still counted.
                if (!DoesntRequireImmediateUpdateInGoalUI(blockerType))
                {
                    SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(objectives[i].GOAL_TYPE, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                }
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
            {
                // Collectible slots are not touched here; UpdateCollectibleObjectives steps them
                // instead.
                textCounter++;
            }
            else if (objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
            {
                // Hidden object slots are not touched here; updateHiddenObjectGoalsPanel steps the
                // candy and marshmallow ones.
                textCounter++;
            }
            else
            {
                // Star ingredients and ingredients in kItemTypesIngredients are skipped here;
                // every other ingredient slot is refreshed with an ingredient sprite.
                if (objectives[i].SubType != (int) IngredientsType.eStar && !RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((IngredientsType)objectives[i].SubType))
                {
                    SetObjGoals(objectives, i, textCounter, RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
                }
                // Every ingredient goal advances the slot, refreshed or not, so later slots stay
                // aligned.
                textCounter++;
            }
        }
    }

}
