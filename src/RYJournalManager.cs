/*
 * Tracks progress on the tasks of one journal day. Each day covers an inclusive range of level
 * numbers and has a task list taken from the journal config. JournalSetup and SetJournalDay choose
 * the day, and CheckJournalDay moves forward to the day that holds the player's next level.
 * SetDayData, when confirming, loads a target list that keeps each task's original count and a
 * progress list that keeps what is still to do, then replays the levels already finished. Level
 * goals, chef state, travel and introductions are all applied through UpdateTask, which lowers the
 * first unfinished progress task of a type and records its index until JournalShown resets that
 * record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYJournalManager : MonoBehaviour
{
    #region PROPERTIES

    /// <summary>
    /// Set only by SharedInstance, which creates the object on first use.
    /// </summary>
    private static RYJournalManager m_Instance;

    [SerializeField]
    private int m_Day = -1;

    /// <summary>
    /// First and last level numbers of the current day. Both bounds are inclusive. SetDayData
    /// refreshes them every time it runs, even when it is not confirming.
    /// </summary>
    private int m_StartLevel;

    private int m_EndLevel;

    /// <summary>
    /// Remaining count of each task, at the same index as in m_TargetTasks. It stays null until
    /// SetDayData confirms a day.
    /// </summary>
    private List<TaskDetail> m_ProgressTasks;

    /// <summary>
    /// Original counts and task settings from the config. The UI getters read this list by task
    /// index.
    /// </summary>
    private List<TaskDetail> m_TargetTasks = new List<TaskDetail>();

    /// <summary>
    /// Indices of tasks completed since JournalShown last ran. The list is created on the first
    /// completion and set back to null by JournalShown.
    /// </summary>
    private List<int> m_RecentlyClearedTask;

    /// <summary>
    /// Set by UpdateTask and ForceUpdateTask when a task reaches zero. Only JournalShown clears it.
    /// </summary>
    private bool m_IsTaskCleared;

    private bool m_JournalAutoOpened;

    private bool m_NewDishCooked;

    private bool m_NewDishAvailable;

    #endregion

    #region PROPERTY Called from UI

    private bool m_SetJournal;

    public bool SET_JOURNAL
    {
        get { return m_SetJournal; }
        set { m_SetJournal = value; }
    }

    #endregion

    #region BUSINESS LOGIC

    public bool TASK_CLEARED
    {
        get { return m_IsTaskCleared; }
    }

    public int JOURNAL_DAY
    {
        get { return m_Day; }
        set { m_Day = value; }
    }

    public bool JOURNAL_AUTO_OPENED
    {
        get { return m_JournalAutoOpened; }
        set { m_JournalAutoOpened = value; }
    }

    public bool NEW_DISH_COOKED
    {
        get { return m_NewDishCooked; }
        set { m_NewDishCooked = value; }
    }

    public bool NEW_DISH_AVAILABLE
    {
        get { return m_NewDishAvailable; }
        set { m_NewDishAvailable = value; }
    }

    public List<int> RECENTLY_CLEARED_TASK
    {
        // Returns null when nothing has been cleared since JournalShown last ran, so callers must
        // check for null.
        get { return m_RecentlyClearedTask; }
    }

    #endregion

    #region SINGLETON

    /// <summary>
    /// Creates the manager on first call, as a new GameObject parented under the utility
    /// controller, and returns the same component on later calls.
    /// </summary>
    public static RYJournalManager SharedInstance()
    {
        if (m_Instance == null)
        {
            GameObject controller = RYUtilityManagerController.GetController();

            GameObject GO = new GameObject("ChefJournalManager");
            GO.transform.SetParent(controller.transform);
            m_Instance = GO.AddComponent<RYJournalManager>();
        }

        return m_Instance;
    }

    #endregion
    #region INITIALISATION

    /// <summary>
    /// Reloads the saved day. With isCheck, the level range is loaded first and CheckJournalDay
    /// then advances to the day that contains the player's next level before confirming. Without
    /// isCheck, the saved day is confirmed as it is and no search is made.
    /// </summary>
    public void SetJournalDay(bool isCheck = false)
    {
        m_Day = RYUserConfigManager.SharedInstance().GetChefJournalDay();

        if (isCheck)
        {
            SetDayData();
            CheckJournalDay();
        }
        else
        {
            SetDayData(true);
        }
    }

    public void CheckJournalDay()
    {
        // The number of levels played plus one, which is the level the player faces next. For
        // example, 14 levels done gives 15.
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        // Example: day 1 covers levels 1–10, day 2 covers 11–20 and currentLevel is 15. Day 1 does
        // not contain 15, so m_Day becomes 2 and only the range is loaded. On the next pass 15
        // lies in 11–20, so the day is confirmed and the loop ends.
        while (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            if (!IsLevelInDay(currentLevel))
            {
                m_Day = m_Day + 1;
                // Loads only the range here. The tasks are loaded and saved once, when a day that
                // contains the level is found.
                SetDayData();
            }
            else
            {
                SetDayData(true);
                break;
            }
        }
        // If the loop ran past the last configured day, the saved day is reset to 0, while m_Day
        // keeps the day number that has no config entry.
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day) == false)
        {
            RYUserConfigManager.SharedInstance().SetChefJournalDay(0);
        }
    }

    /// <summary>
    /// Without isConfirm, only m_StartLevel and m_EndLevel are updated. CheckJournalDay relies on
    /// this to test ranges cheaply.
    /// </summary>
    public void SetDayData(bool isConfirm = false)
    {
        m_StartLevel = RYJournalConfigManager.SharedInstance().GetStartLevelNumber(m_Day);
        m_EndLevel = RYJournalConfigManager.SharedInstance().GetEndLevelNumber(m_Day);

        if (isConfirm)
        {
            if (m_TargetTasks != null)
                m_TargetTasks.Clear();
            if (m_ProgressTasks != null)
                m_ProgressTasks.Clear();

            // Both lists are read from the same config call, so their indices match.
            // GetTaskProgressCount and IsTaskCleared depend on this.
            m_TargetTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);
            m_ProgressTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);

            // Saves the confirmed day only when it differs from the stored one.
            if (RYUserConfigManager.SharedInstance().GetChefJournalDay() != m_Day)
                RYUserConfigManager.SharedInstance().SetChefJournalDay(m_Day);

            // Replays finished levels and non-level state into the new progress list, so the
            // counts show work already done.
            UpdateProgressTask();
            // Clears the completions recorded by the replay, so tasks that were already done are
            // not shown as newly cleared.
            JournalShown();
        }
    }

    /// <summary>
    /// Reloads the remaining counts from the config. This drops all progress and completion flags,
    /// but leaves the target list and the recently-cleared record as they are.
    /// </summary>
    public void ReassignProgressTasks()
    {
        if (m_ProgressTasks != null)
            m_ProgressTasks.Clear();

        m_ProgressTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);
    }

    /// <summary>
    /// Sets every remaining count above zero to 0 and records each index as cleared. IS_COMPLETE is
    /// not set here, so IsTaskCleared and IsDayCleared, which read COUNT, see these tasks as done,
    /// while getCompletedTaskCount, which reads IS_COMPLETE, does not count them.
    /// </summary>
    public void ForceUpdateTask()
    {
        for (int index = 0; index < m_ProgressTasks.Count; ++index)
        {
            if (m_ProgressTasks[index].COUNT > 0)
            {
                m_ProgressTasks[index].COUNT = 0;

                if (m_RecentlyClearedTask == null)
                    m_RecentlyClearedTask = new List<int>();

                m_RecentlyClearedTask.Add(index);
                m_IsTaskCleared = true;
            }
        }
    }

    /// <summary>
    /// Feeds the goals of every finished level in the day's range to CheckLevelTask, then checks
    /// the travel, chef and introduction tasks.
    /// </summary>
    public void UpdateProgressTask()
    {
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        // Example: range 11–20 with currentLevel 15 replays levels 11 to 14. The break stops at
        // the first level not yet played.
        for (int level = m_StartLevel; level <= m_EndLevel; ++level)
        {
            if (level >= currentLevel)
            {
                break;
            }

            List<GoalDetail> levelGoal = RYLevelConfig.Instance().GetLevelGoals(level);
            CheckLevelTask(level, levelGoal);
        }

        CheckNonLevelTask(JournalTaskType.eTravelNewPlace);
        CheckNonLevelTask(JournalTaskType.eDiscoverChefs);
        CheckNonLevelTask(JournalTaskType.eUpgradeChefs);
        CheckIntroductionTask();
    }

    /// <summary>
    /// Inclusive test. With range 11–20, both 11 and 20 return true.
    /// </summary>
    private bool IsLevelInDay(int inLevel)
    {
        bool isIt = false;

        if (inLevel >= m_StartLevel && inLevel <= m_EndLevel)
            isIt = true;

        return isIt;
    }

    /// <summary>
    /// True only beyond the level that follows the last one. For example, with end level 20, 21
    /// returns false and 22 returns true.
    /// </summary>
    public bool IsLastLevelOfDayCrossed(int inLevel)
    {
        bool isIt = false;

        if (inLevel > m_EndLevel + 1)
            isIt = true;

        return isIt;
    }

    /// <summary>
    /// Only the first unfinished progress task of the type is changed, because of the break.
    /// Example: COUNT 3 and inCount 5 give -2, which is clamped to 0. The task is marked complete,
    /// and the extra 2 is not passed on to a second task of the same type.
    /// </summary>
    private void UpdateTask(JournalTaskType inTaskType, int inCount)
    {
        for (int index = 0; index < m_ProgressTasks.Count; ++index)
        {
            // Tasks already complete are skipped, so a second task of the same type receives later
            // updates.
            if (m_ProgressTasks[index].TASK_TYPE == inTaskType && !m_ProgressTasks[index].IS_COMPLETE)
            {
                m_ProgressTasks[index].COUNT -= inCount;

                if (m_ProgressTasks[index].COUNT <= 0)
                {
                    m_ProgressTasks[index].COUNT = 0;
                    m_ProgressTasks[index].IS_COMPLETE = true;

                    if (m_RecentlyClearedTask == null)
                        m_RecentlyClearedTask = new List<int>();

                    m_RecentlyClearedTask.Add(index);
                    m_IsTaskCleared = true;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Counts by the IS_COMPLETE flag and returns 0 before any day has been confirmed.
    /// </summary>
    public int getCompletedTaskCount()
    {
        int completedTaskCount = 0;

        if (m_ProgressTasks != null)
        {
            for (int i = 0; i < m_ProgressTasks.Count; ++i)
            {
                if (m_ProgressTasks[i].IS_COMPLETE)
                    completedTaskCount++;
            }
        }
        return completedTaskCount;
    }

    /// <summary>
    /// Mirror of getCompletedTaskCount. The two results always add up to the number of progress
    /// tasks.
    /// </summary>
    public int getInCompletedTaskCount()
    {
        int incompletedTaskCount = 0;

        if (m_ProgressTasks != null)
        {
            for (int i = 0; i < m_ProgressTasks.Count; ++i)
            {
                if (m_ProgressTasks[i].IS_COMPLETE == false)
                    incompletedTaskCount++;
            }
        }
        return incompletedTaskCount;
    }

    /// <summary>
    /// True only when the day exists in the config, has at least one task, and no remaining count
    /// is above zero. An empty task list returns false.
    /// </summary>
    public bool IsDayCleared()
    {
        bool isCleared = false;
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day) && m_ProgressTasks.Count > 0)
        {
            isCleared = true;
            for (int index = 0; index < m_ProgressTasks.Count; ++index)
            {
                if (m_ProgressTasks[index].COUNT > 0)
                {
                    isCleared = false;
                    break;
                }
            }
        }
        return isCleared;
    }

    /// <summary>
    /// Applies one finished level's goals to the day's tasks. Nothing happens when the day is
    /// missing or the level is outside its range, so goals from levels of other days are ignored.
    /// </summary>
    public void CheckLevelTask(int inLevel, List<GoalDetail> inGoals)
    {
        if (m_TargetTasks != null && RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day) && IsLevelInDay(inLevel))
        {
            int index = 0, score = 0;

            // The switch runs once for each distinct task type in the day's targets, so a repeated
            // type charges its score only once per level; recipe tasks run per task because each
            // has its own recipe list. Score is reset per target task because each case
            // accumulates into it.
            for (index = 0; index < m_TargetTasks.Count; ++index)
            {
                score = 0;
                JournalTaskType Type = m_TargetTasks[index].TASK_TYPE;
                bool seenType = false;
                for (int j = 0; j < index; ++j)
                {
                    if (m_TargetTasks[j].TASK_TYPE == Type)
                        seenType = true;
                }
                if (seenType && Type != JournalTaskType.eCookNewRecipe)
                    continue;
                switch (Type)
                {
                    case JournalTaskType.eStartFantasticKitchen:
                        {
                            if (inLevel == 1)
                                UpdateTask(JournalTaskType.eStartFantasticKitchen, 1);
                        }
                        break;
                    case JournalTaskType.eLearnCookingBasics:
                        {
                            if (inLevel == 1)
                                UpdateTask(JournalTaskType.eLearnCookingBasics, 1);
                        }
                        break;
                    case JournalTaskType.eRustleUpDishes:
                        {
                            // The flag is the inverse of CanShowDummyRecipe, so recipe tasks
                            // advance only while dummy recipes are not shown.
                            bool canShowDummy = !RYGamePlayer.SharedInstance().CanShowDummyRecipe;
                            if (canShowDummy && inGoals != null)
                            {
                                {
                                    score = 0;
                                    // Counts only the recipe goals at the start of the list. For
                                    // example, goals [recipe, recipe, ingredient, recipe] give a
                                    // score of 2.
                                    for (int i = 0; i < inGoals.Count; ++i)
                                    {
                                        if (inGoals[i].GOAL_TYPE == GoalType.eRecipe)
                                            score += 1;
                                        else
                                            break;
                                    }

                                }

                                if (score > 0)
                                    UpdateTask(JournalTaskType.eRustleUpDishes, score);
                            }
                        }
                        break;
                    case JournalTaskType.eCookNewRecipe:
                        {
                            bool canShowDummy = !RYGamePlayer.SharedInstance().CanShowDummyRecipe;
                            if (canShowDummy && inGoals != null)
                            {
                                {
                                    score = 0;
                                    // Like the dish count, but each leading recipe goal counts
                                    // only if its SubType appears in this task's own RECIPE_ID
                                    // list. The resulting UpdateTask call goes to the first
                                    // unfinished cook task, which may not be the task at index.
                                    for (int i = 0; i < inGoals.Count; ++i)
                                    {
                                        if (inGoals[i].GOAL_TYPE == GoalType.eRecipe)
                                        {
                                            List<int> recipeId = m_TargetTasks[index].RECIPE_ID;
                                            if (recipeId != null && recipeId.Count > 0 && recipeId.Contains(inGoals[i].SubType))
                                                score += 1;
                                        }
                                        else
                                            break;
                                    }

                                }

                                if (score > 0)
                                    UpdateTask(JournalTaskType.eCookNewRecipe, score);
                            }
                        }
                        break;
                    case JournalTaskType.eCollectIngredients:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Adds up ingredient goal counts whose SubType is not zero and
                                    // lies below the eStar value. Stars are counted by
                                    // eCollectStars instead.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eIngredient && inGoals[i].SubType != 0 &&
                                        inGoals[i].SubType < (int)IngredientsType.eStar)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectIngredients, score);
                        }
                        break;
                    case JournalTaskType.eGetCookies:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eCollectible &&
                                        (inGoals[i].SubType != (int)IngredientBlockers.eMoverMachine
                                        && inGoals[i].SubType == (int)IngredientBlockers.eTrafficCone
                                        || inGoals[i].SubType == (int)IngredientBlockers.eArrow
                                        || inGoals[i].SubType == (int)IngredientBlockers.eBlueArrow
                                        || inGoals[i].SubType == (int)IngredientBlockers.eLetterM
                                        || inGoals[i].SubType == (int)IngredientBlockers.eLetterY)
                                        )
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eGetCookies, score);
                        }
                        break;
                    case JournalTaskType.eCatchYummies:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Adds up the counts of ingredient goals whose type is listed
                                    // in the player's kItemTypesIngredients.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eIngredient && RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((IngredientsType)inGoals[i].SubType))
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCatchYummies, score);
                        }
                        break;
                    case JournalTaskType.eCollectStars:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Only star ingredients count here. This is the one value that
                                    // the eCollectIngredients range leaves out.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eIngredient && inGoals[i].SubType == (int)IngredientsType.eStar)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectStars, score);
                        }
                        break;
                    case JournalTaskType.eHatchEggs:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eEggMonster)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eHatchEggs, score);
                        }
                        break;
                    case JournalTaskType.eRemoveSpiders:
                        {
                            // The five pot blockers that count for this task. The list is built
                            // again on every pass.
                            List<IngredientBlockers> spidersAndPots = new List<IngredientBlockers>() { IngredientBlockers.eGreenPot, IngredientBlockers.eRedPot, IngredientBlockers.eYellowPot, IngredientBlockers.eBrownPot, IngredientBlockers.ePinkPot };

                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && spidersAndPots.Contains((IngredientBlockers)inGoals[i].SubType))
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eRemoveSpiders, score);
                        }
                        break;
                    case JournalTaskType.eRatControl:
                        {
                            // The two color-eater blocker types that count toward rat control.
                            List<IngredientBlockers> magicIngredients = new List<IngredientBlockers>() { IngredientBlockers.eSelfSameColorEater, IngredientBlockers.eColorEater };

                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && magicIngredients.Contains((IngredientBlockers)inGoals[i].SubType))
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eRatControl, score);
                        }
                        break;
                    case JournalTaskType.eCollectPumpkins:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.ePumpkin)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectPumpkins, score);
                        }
                        break;
                    case JournalTaskType.ePackChocolates:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eChocolateOre)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.ePackChocolates, score);
                        }
                        break;
                    case JournalTaskType.eRemoveChocolateMonsters:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eChocolateMonster)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eRemoveChocolateMonsters, score);
                        }
                        break;
                    case JournalTaskType.eCollectCrabs:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eCrab)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectCrabs, score);
                        }
                        break;
                    case JournalTaskType.eCollectBlueberryJam:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Blueberry jars are matched as collectible goals, not as
                                    // blocker goals.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eCollectible && inGoals[i].SubType == (int)IngredientBlockers.eBlueberryJar)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectBlueberryJam, score);
                        }
                        break;
                    case JournalTaskType.eTableClothCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Adds up the counts of collectible goals for any of the four
                                    // cloth types.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eCollectible)
                                    {
                                        if (inGoals[i].SubType == (int)IngredientBlockers.eChocolateCloth ||
                                            inGoals[i].SubType == (int)IngredientBlockers.eHoneyCloth ||
                                            inGoals[i].SubType == (int)IngredientBlockers.eJamCloth ||
                                            inGoals[i].SubType == (int)IngredientBlockers.eOrangeCloth)
                                            score += inGoals[i].COUNT;
                                    }
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eTableClothCollection, score);
                        }
                        break;
                    case JournalTaskType.eHoneyJar:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eHoneyJar)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eHoneyJar, score);
                        }
                        break;
                    case JournalTaskType.eCollectPizzaSlices:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eFrostedPizza)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectPizzaSlices, score);
                        }
                        break;
                    case JournalTaskType.eFillGroceryBaskets:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // The same eGroceryBasket subtype also drives
                                    // eGroceryBagCollection, so one level's goal can advance both
                                    // task types.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eGroceryBasket)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eFillGroceryBaskets, score);
                        }
                        break;
                    case JournalTaskType.eCollectIcePops:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Every hidden-object goal counts, whatever its SubType.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eHiddenObject)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectIcePops, score);
                        }
                        break;
                    case JournalTaskType.eCleanUpKitchen:
                        {
                            // The level counts only when all of its goals are kitchen blockers.
                            // Example: [garbage, charcoal] gives score 2, which equals Count, so
                            // the task advances by 1. [garbage, crab] stops at 1, and nothing
                            // happens.
                            List<IngredientBlockers> kitchenBlockers = new List<IngredientBlockers>() { IngredientBlockers.eGarabage, IngredientBlockers.eWaterSink4, IngredientBlockers.eDesert, IngredientBlockers.eGarden, IngredientBlockers.eCharcoal };

                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Unlike most cases, this adds 1 per goal and not the goal's
                                    // COUNT, and it stops at the first goal that does not match.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && kitchenBlockers.Contains((IngredientBlockers)inGoals[i].SubType))
                                        score++;
                                    else
                                        break;
                                }
                            }

                            // A missing or empty goals list never advances this task.
                            if (inGoals != null && inGoals.Count > 0 && score == inGoals.Count)
                                UpdateTask(JournalTaskType.eCleanUpKitchen, 1);
                        }
                        break;
                    case JournalTaskType.eCupcakeTower:
                        {
                            // The six counter-blocker types that count toward the cupcake tower.
                            List<IngredientBlockers> cupcakesBlockers = new List<IngredientBlockers>()
                            {
                                IngredientBlockers.eStagnantCounterBlocker,
                                IngredientBlockers.eNormalCounterBlocker,
                                IngredientBlockers.eMovingCounterBlocker,
                                IngredientBlockers.eColorMovingCounterBlocker,
                                IngredientBlockers.eColorNormalCounterBlocker,
                                IngredientBlockers.eColorStagnantCounterBlocker
                            };

                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && cupcakesBlockers.Contains((IngredientBlockers)inGoals[i].SubType))
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCupcakeTower, score);
                        }
                        break;
                    case JournalTaskType.eDonutsCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eDonut)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eDonutsCollection, score);
                        }
                        break;
                    case JournalTaskType.eWobblyJellyCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eSwirlFirst)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eWobblyJellyCollection, score);
                        }
                        break;
                    case JournalTaskType.eJamJarCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    // Adds up the counts of blueberry and raspberry cluster goals.
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers &&
                                        (inGoals[i].SubType == (int)IngredientBlockers.eBlueberryCluster ||
                                        inGoals[i].SubType == (int)IngredientBlockers.eRaspberryCluster))
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eJamJarCollection, score);
                        }
                        break;
                    case JournalTaskType.eGroceryBagCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eGroceryBasket)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eGroceryBagCollection, score);
                        }
                        break;
                    case JournalTaskType.eCollectToaster:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eToasterMachine)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectToaster, score);
                        }
                        break;
                    case JournalTaskType.eMussleCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eMussels)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eMussleCollection, score);
                        }
                        break;
                    case JournalTaskType.eIcingFlower:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eIcingBlocker)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eIcingFlower, score);
                        }
                        break;
                    case JournalTaskType.eCarrotCollection:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.eOrangeCarrot)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCarrotCollection, score);
                        }
                        break;
                    case JournalTaskType.eCollectPopcorn:
                        {
                            if (inGoals != null)
                            {
                                for (int i = 0; i < inGoals.Count; ++i)
                                {
                                    if (inGoals[i].GOAL_TYPE == GoalType.eBlockers && inGoals[i].SubType == (int)IngredientBlockers.ePopCorn)
                                        score += inGoals[i].COUNT;
                                }
                            }

                            if (score > 0)
                                UpdateTask(JournalTaskType.eCollectPopcorn, score);
                        }
                        break;
                    // Task types without a case here, such as travel, chef and introduction tasks,
                    // are not changed by level goals.
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Handles tasks that depend on saved player state rather than level goals. It makes one
    /// UpdateTask call for each target task of the given type that meets its condition, and each
    /// call goes to the first unfinished progress task of that type.
    /// </summary>
    public void CheckNonLevelTask(JournalTaskType inTaskType)
    {
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            for (int index = 0; index < m_TargetTasks.Count; ++index)
            {
                if (m_TargetTasks[index].TASK_TYPE == inTaskType)
                {
                    JournalTaskType Type = m_TargetTasks[index].TASK_TYPE;
                    switch (Type)
                    {
                        case JournalTaskType.eTravelNewPlace:
                            {
                                int cLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                                int tLevel = m_TargetTasks[index].LEVEL_NUMBER;

                                // Met once the player's next level reaches the task's level
                                // number. With 9 levels done, cLevel is 10, which satisfies a
                                // target of 10.
                                if (cLevel >= tLevel)
                                {
                                    UpdateTask(JournalTaskType.eTravelNewPlace, 1);
                                }
                            }
                            break;
                        case JournalTaskType.eDiscoverChefs:
                            {
                                int chefId = m_TargetTasks[index].CHEF_ID;

                                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefId))
                                {
                                    UpdateTask(JournalTaskType.eDiscoverChefs, 1);
                                }
                            }
                            break;
                        case JournalTaskType.eUpgradeChefs:
                            {
                                int chefId = m_TargetTasks[index].CHEF_ID;
                                int evolveLevel = m_TargetTasks[index].EVOLVE_LEVEL;
                                int upgradeLevel = m_TargetTasks[index].UPGRADE_LEVEL;

                                int currentEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
                                int currentUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);

                                // Evolve level is compared first and upgrade level only breaks a
                                // tie. With a target of evolve 2 and upgrade 3, current 3/0 or 2/3
                                // pass and 2/2 fails.
                                if (currentEvolveLevel > evolveLevel || (currentEvolveLevel == evolveLevel && currentUpgradeLevel >= upgradeLevel))
                                {
                                    UpdateTask(JournalTaskType.eUpgradeChefs, 1);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each introduction task of the day advances once the player has finished its level.
    /// </summary>
    public void CheckIntroductionTask()
    {
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            // This is the count of finished levels without the +1 used elsewhere, so a level-5
            // introduction needs 5 levels done.
            int cLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            int tLevel = 0;

            for (int index = 0; index < m_TargetTasks.Count; ++index)
            {
                tLevel = m_TargetTasks[index].LEVEL_NUMBER;

                switch (m_TargetTasks[index].TASK_TYPE)
                {
                    case JournalTaskType.eRatIntroduction:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.eRatIntroduction, 1);
                            }
                        }
                        break;
                    case JournalTaskType.eMonsterIntroduction:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.eMonsterIntroduction, 1);
                            }
                        }
                        break;
                    case JournalTaskType.eTomatoPlantIntro:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.eTomatoPlantIntro, 1);
                            }
                        }
                        break;
                    case JournalTaskType.eMagicIngredientsIntro:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.eMagicIngredientsIntro, 1);
                            }
                        }
                        break;
                    case JournalTaskType.ePotalsIntro:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.ePotalsIntro, 1);
                            }
                        }
                        break;
                    case JournalTaskType.eBreadToasterIntro:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.eBreadToasterIntro, 1);
                            }
                        }
                        break;
                    case JournalTaskType.ePopcornMachineIntro:
                        {
                            if (cLevel >= tLevel)
                            {
                                UpdateTask(JournalTaskType.ePopcornMachineIntro, 1);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Called after the UI has shown the journal, and also by SetDayData. The next completion
    /// starts a fresh list.
    /// </summary>
    public void JournalShown()
    {
        m_IsTaskCleared = false;

        if (m_RecentlyClearedTask != null)
            m_RecentlyClearedTask.Clear();

        m_RecentlyClearedTask = null;
    }

    /// <summary>
    /// The getters below take a task's position in the day's lists and index m_TargetTasks
    /// directly. The same position indexes m_ProgressTasks and appears in RECENTLY_CLEARED_TASK.
    /// </summary>
    public JournalTaskType GetTaskType(int inId)
    {
        return m_TargetTasks[inId].TASK_TYPE;
    }

    public bool isNewJournalTask(int inId)
    {
        return m_TargetTasks[inId].IS_NEW_JOURNAL_TASK;
    }

    public string GetTaskDescription(int inId)
    {
        return m_TargetTasks[inId].DESCRIPTION_KEY;
    }

    /// <summary>
    /// Returns the original target count from the target list, not the remaining count.
    /// </summary>
    public string GetTaskTargetCount(int inId)
    {
        return m_TargetTasks[inId].COUNT.ToString();
    }

    /// <summary>
    /// Amount done, found by subtracting the remaining count from the target. For example, target
    /// 30 with 12 left returns "18".
    /// </summary>
    public string GetTaskProgressCount(int inId)
    {
        return (m_TargetTasks[inId].COUNT - m_ProgressTasks[inId].COUNT).ToString();
    }

    public int GetChefId(int inId)
    {
        return m_TargetTasks[inId].CHEF_ID;
    }

    public List<int> GetRecipeId(int inId)
    {
        return m_TargetTasks[inId].RECIPE_ID;
    }

    public int GetWorldUnlockLevel(int inId)
    {
        return m_TargetTasks[inId].LEVEL_NUMBER;
    }

    /// <summary>
    /// Reads the remaining count and not IS_COMPLETE, so tasks zeroed by ForceUpdateTask also
    /// report true.
    /// </summary>
    public bool IsTaskCleared(int inId)
    {
        bool isCompleted = false;

        if (m_ProgressTasks[inId].COUNT == 0)
            isCompleted = true;

        return isCompleted;
    }

    /// <summary>
    /// True only when the current day exists in the config and the player's next level is past day
    /// 1's last level. For example, if day 1 ends at level 10, 10 finished levels make currentLevel
    /// 11 and the journal can show.
    /// </summary>
    public bool CanShowJournal()
    {
        bool showJournal = false;

        int startLevel = 1; // inDay which is hard-coded
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int lastLevel = RYJournalConfigManager.SharedInstance().GetEndLevelNumber(startLevel);

        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day) && currentLevel > lastLevel)
            showJournal = true;

        return showJournal;
    }

    /// <summary>
    /// Acts only on the first play of the current level. Replays leave both dish flags as they are.
    /// </summary>
    public void CheckIfDishIsNew(int inRecipeId)
    {
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        if (replayCount < 1)
        {
            // Each cook task whose recipes lack the dish sets both flags to false. A later match
            // sets them to true and stops. With no cook tasks at all, the flags keep their old
            // values.
            for (int index = 0; index < m_TargetTasks.Count; ++index)
            {
                if (m_TargetTasks[index].TASK_TYPE == JournalTaskType.eCookNewRecipe)
                {
                    List<int> recipeId = m_TargetTasks[index].RECIPE_ID;

                    if (recipeId != null && recipeId.Count > 0 && recipeId.Contains(inRecipeId))
                    {
                        m_NewDishCooked = true;
                        m_NewDishAvailable = true;
                        break;
                    }
                    else
                    {
                        m_NewDishCooked = false;
                        m_NewDishAvailable = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while the journal is disabled in the config.
    /// </summary>
    public void JournalSetup(bool isForceSetup = false)
    {
        if (RYConfigManager.SharedInstance().IsJournalEnabled())
        {
            if (!isForceSetup)
            {
                // On the first opening, or when forced, the saved day is set to 1 and
                // SetJournalDay(true) walks forward from there. Otherwise the saved day is
                // confirmed as it is, with no search.
                if (RYUserConfigManager.SharedInstance().ChefJournalOpenFirstTime())
                {
                    RYUserConfigManager.SharedInstance().SetChefJournalDay(1);
                    // Works through SharedInstance and not through this object, so the calls reach
                    // the singleton even when called from another instance.
                    RYJournalManager.SharedInstance().SetJournalDay(true);
                }
                else
                {
                    RYJournalManager.SharedInstance().SetJournalDay();
                }
            }
            else
            {
                RYUserConfigManager.SharedInstance().SetChefJournalDay(1);
                RYJournalManager.SharedInstance().SetJournalDay(true);
            }
        }
    }

    /// <summary>
    /// The loop keeps the last match, so the result reflects the last progress task of the type.
    /// For example, with two such tasks, the first unfinished and the second complete, it returns
    /// false. It also returns false when no task has the type.
    /// </summary>
    public bool IsTaskInDayInCompleted(Almevia.JournalTaskType inTaskType)
    {
        bool isIn = false;

        for (int index = 0; index < m_ProgressTasks.Count; ++index)
        {
            if (m_ProgressTasks[index].TASK_TYPE == inTaskType)
                isIn = !m_ProgressTasks[index].IS_COMPLETE;
        }
        return isIn;
    }

    #endregion
}
