/*
 * Turns a level's configured per-ingredient spawn shares into the share array for the next
 * attempt. It lowers ingredient shares once goal progress reaches a cap that depends on the
 * attempt, then spreads the freed share over the other slots. Attempts form a ramp up to attempt M
 * (mMaxAttemptsForLevelFromConfig) followed by repeating cycles, called triangles, of S+1
 * attempts, where S is GetNextTriangleSteps(). Attempt M and every S+1 attempts after it use the
 * alternate initial distribution and a cap of 100. The cap, the distribution choice and the
 * triangle index all share this modulo arithmetic. The public distribution call also writes the
 * fall type, the fall pattern counter and the drop flag into shared singletons, so it changes
 * state beyond its return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using DG.Tweening;
using UnityEngine;
public class RYRepeatCycleDistribution
{
    /// <summary>
    /// Fall types stepped through by CELL_FALL_COUNTER before attempt M. It is indexed modulo its
    /// Count, so it must not be empty when that path runs.
    /// </summary>
    private List<CellFallTypes> mCellFallPattern;
    /// <summary>
    /// Ordinary per-ingredient shares as fractions of 1. Slot n of the six-slot result holds index
    /// n−1 of this array, so the array may hold at most five entries.
    /// </summary>
    private float[] mIntialDistributionFromConfigForLevel;
    /// <summary>
    /// Target shares, read only by the non-ingredient-based drop, which lowers each valid
    /// ingredient by the gap between its initial share and this one.
    /// </summary>
    private float[] mFinalDistributionFromConfigForLevel;
    /// <summary>
    /// Alternate initial shares. They are used when M is 0, on attempt M, and on each attempt where
    /// (attempt−M) is a multiple of S+1.
    /// </summary>
    private float[] mIntialDistributionFinalFromConfigForLevel;
    /// <summary>
    /// M: length of the first ramp. When it is 0 the cap is always 100, this array set is always
    /// the alternate one, and the final layout is always loadable.
    /// </summary>
    private int mMaxAttemptsForLevelFromConfig;
    /// <summary>
    /// Starting cap, in goal percent, at attempt 0. The constructor replaces this default and the
    /// next three.
    /// </summary>
    private float mInitialDropPercentage = 20.0f;
    /// <summary>
    /// Raises the starting cap by this percent of itself in every cycle after the ramp, so 10 turns
    /// a start of 20 into 22.
    /// </summary>
    private float mIncreaseInitialDropPercentageByPercentage = 10.0f;
    /// <summary>
    /// Cap reached at the last climbing attempt of the ramp and of each cycle, just before it jumps
    /// to 100.
    /// </summary>
    private float mFinalDropPercentage = 80.0f;
    /// <summary>
    /// 1-based cycle number from which CanLoadFinalLayout returns true; 1 counts the ramp itself as
    /// the first cycle.
    /// </summary>
    private int mTriangleNoToLoadFinalLayout = 1;

    /// <summary>
    /// Stores configuration only. The arrays and the pattern list are kept by reference, not
    /// copied.
    /// </summary>
    public RYRepeatCycleDistribution(int inTriangleNoToLoadFinalLayout,int inMaxAttemptFromConfig,float inInitialDropPercentage,float inIncreaseInitialDropPercentageByPercentage,float finalDropPercentage, float[] inInitialDistribution, float[] inInitialDistributionFinal,float[] inFinalDistribution,List<CellFallTypes> inCellFallPattern)
    {
        mTriangleNoToLoadFinalLayout = inTriangleNoToLoadFinalLayout;
        mCellFallPattern = inCellFallPattern;
        mMaxAttemptsForLevelFromConfig = inMaxAttemptFromConfig;
        mInitialDropPercentage = inInitialDropPercentage;
        mIncreaseInitialDropPercentageByPercentage = inIncreaseInitialDropPercentageByPercentage;
        mFinalDropPercentage = finalDropPercentage;
        mFinalDistributionFromConfigForLevel = inFinalDistribution;
        mIntialDistributionFromConfigForLevel = inInitialDistribution;
        mIntialDistributionFinalFromConfigForLevel = inInitialDistributionFinal;
    }

    /// <summary>
    /// S: M clamped to the range 1..4, so M=7 gives 4, M=2 gives 2 and M=0 gives 1. Each cycle
    /// after the ramp spans S+1 attempts.
    /// </summary>
    private int GetNextTriangleSteps()
    {
        int nextTriangleStep = 4;
        if (mMaxAttemptsForLevelFromConfig < 4)
        {
            nextTriangleStep = mMaxAttemptsForLevelFromConfig;
        }
        if (nextTriangleStep < 1)
        {
            nextTriangleStep = 1;
        }
        return nextTriangleStep;
    }

    /// <summary>
    /// Returns true once the attempt lies in a later cycle than T. Inside cycle T, it returns true
    /// once the attempt reaches that cycle's next alternate-distribution attempt, searched from
    /// currentAttemptCount−1 so the current attempt itself can match. With M=5 and T=1, attempt 3
    /// needs 5 and gives false, attempt 5 gives true, and attempt 6 lies in cycle 1 and gives true.
    /// </summary>
    public bool CanLoadFinalLayout(int currentAttemptCount)
    {
        bool canLoadFinalLayout = false;
        if (mMaxAttemptsForLevelFromConfig == 0)
        {
            canLoadFinalLayout = true;
        }
        else
        {
            int currentTriangleIndex = GetCurrentTriangleIndex(currentAttemptCount);
            if (currentTriangleIndex + 1 > mTriangleNoToLoadFinalLayout)
            {
                canLoadFinalLayout = true;
            }
            else if (currentTriangleIndex + 1 == mTriangleNoToLoadFinalLayout)
            {
                int attemptneeded = GetNextAttemptForFinalDistibution(currentAttemptCount - 1);
                if (currentAttemptCount >= attemptneeded)
                {
                    canLoadFinalLayout = true;
                }
            }
        }
        return canLoadFinalLayout;
    }

    /// <summary>
    /// Ingredient-based trigger: true when this target's completion has reached the cap for the
    /// attempt; ingType does not affect the result.
    /// </summary>
    bool dropTargetIngredientPercentageByHappening(IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        bool successful = false;
        float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
        successful = percentageCompleted >= percentageCap;
        return successful;
    }

    /// <summary>
    /// Maps an attempt to its cycle: 0 through attempt M, then 1, 2 and so on, each cycle S+1
    /// attempts long. With M=5 and S=4, attempts 6–10 give 1, 11–15 give floor(5..9/5)+1=2, and 16
    /// gives 3.
    /// </summary>
    public int GetCurrentTriangleIndex(int inCurrentAttempt)
    {
        int traingleNumber = 0;
        if (inCurrentAttempt <= mMaxAttemptsForLevelFromConfig)
        {
            traingleNumber = 0;
        }
        else
        {
            int currentTriangleAttempt = (inCurrentAttempt - mMaxAttemptsForLevelFromConfig - 1);
            if (currentTriangleAttempt <= GetNextTriangleSteps())
            {
                traingleNumber = 1;
            }
            else
            {
                float floatingTriangleNo = (float)((float)(currentTriangleAttempt) / (float)(GetNextTriangleSteps() + 1));

                traingleNumber = Mathf.FloorToInt(floatingTriangleNo);

                traingleNumber = 1 + traingleNumber;
            }
        }
        return traingleNumber;
    }

    /// <summary>
    /// Chooses the array by the same modulo rule as the cap. With M=4 and S=4, attempts 4, 9 and 14
    /// use the alternate shares and every other attempt uses the ordinary ones.
    /// </summary>
    float[] GetInitialDistributionToConsider(int inCurrentAttempt)
    {
        float[] initialDitributionToConsider;
        if (mMaxAttemptsForLevelFromConfig == 0)
        {
            initialDitributionToConsider = mIntialDistributionFinalFromConfigForLevel;
        }
        else
        {
            if (inCurrentAttempt == 0 || (inCurrentAttempt < mMaxAttemptsForLevelFromConfig))
            {
                initialDitributionToConsider = mIntialDistributionFromConfigForLevel;
            }
            else
            {
                if (inCurrentAttempt < mMaxAttemptsForLevelFromConfig)
                {
                    initialDitributionToConsider = mIntialDistributionFromConfigForLevel;
                }
                else if (inCurrentAttempt == mMaxAttemptsForLevelFromConfig)
                {
                    initialDitributionToConsider = mIntialDistributionFinalFromConfigForLevel;
                }
                else
                {
                    int currentAttemptTriangleAttempt = inCurrentAttempt - mMaxAttemptsForLevelFromConfig;
                    if (currentAttemptTriangleAttempt % (GetNextTriangleSteps() + 1) == 0)
                    {
                        initialDitributionToConsider = mIntialDistributionFinalFromConfigForLevel;
                    }
                    else if (currentAttemptTriangleAttempt % (GetNextTriangleSteps() + 1) == 1)
                    {
                        initialDitributionToConsider = mIntialDistributionFromConfigForLevel;
                    }
                    else
                    {
                        initialDitributionToConsider = mIntialDistributionFromConfigForLevel;
                    }
                }
            }
            
        }
        return initialDitributionToConsider;
    }

    /// <summary>
    /// Returns the first attempt after inCurrentAttempt that uses the alternate shares: M itself,
    /// or M plus a positive multiple of S+1. With M=5 and S=4, a start of 0 returns 5 and a start
    /// of 5 returns 10. The search stops below M*100, so it returns 0 when M is 0 or when no match
    /// is found.
    /// </summary>
    public int GetNextAttemptForFinalDistibution(int inCurrentAttempt)
    {
        int attemptToGet = 0;
        for (int index = (inCurrentAttempt + 1); index < mMaxAttemptsForLevelFromConfig * 100; index++)
        {
            if (index == mMaxAttemptsForLevelFromConfig)
            {
                attemptToGet = index;
                break;
            }
            else
            {
                int currentAttemptTriangleAttempt = index - mMaxAttemptsForLevelFromConfig;
                if (currentAttemptTriangleAttempt > 0 && currentAttemptTriangleAttempt % (GetNextTriangleSteps() + 1) == 0)
                {
                    attemptToGet = index;
                    break;
                }
            }
        }
        return attemptToGet;
    }

    /// <summary>
    /// Goal-completion percentage from which shares start to drop. During the ramp the cap rises
    /// linearly over attempts 0..M−1; with 20, 80 and M=4 it gives 20, 40, 60 and 80, then 100 at
    /// attempt 4.
    /// </summary>
    public float GetPercentageCapWhereDropHasToBeMade(int inCurrentAttempt)
    {
        float percentageCap = 0;
        if (mMaxAttemptsForLevelFromConfig == 0)
        {
            percentageCap = 100;
        }
        else
        {
            if (inCurrentAttempt == 0)
            {
                percentageCap = mInitialDropPercentage;
            }
            else
            {
                if (inCurrentAttempt < mMaxAttemptsForLevelFromConfig)
                {
                    // This branch runs only for 0 < attempt < M, which needs M to be at least 2.
                    float step = (mFinalDropPercentage - mInitialDropPercentage) / ((mMaxAttemptsForLevelFromConfig - 1) > 0 ? (mMaxAttemptsForLevelFromConfig - 1) : 1);
                    percentageCap = mInitialDropPercentage + step * (inCurrentAttempt);
                }
                else if (inCurrentAttempt == mMaxAttemptsForLevelFromConfig)
                {
                    percentageCap = 100;
                }
                else
                {
                    // Any attempt reaching this point is past M, so its cycle index is at least 1
                    // and the raised start is always used.
                    int currentTriangleAttempt = GetCurrentTriangleIndex(inCurrentAttempt);
                    float mLocalInitialDropPercentage = mInitialDropPercentage;
                    if (currentTriangleAttempt > 0)
                    {
                        // Worked numbers: an increase of 10 and a start of 20 give 20 + 0.1·20 =
                        // 22.
                        mLocalInitialDropPercentage = mIncreaseInitialDropPercentageByPercentage * 0.01f * mInitialDropPercentage + mInitialDropPercentage;
                    }
                    
                    int currentAttemptTriangleAttempt = inCurrentAttempt - mMaxAttemptsForLevelFromConfig;
                    // With k = attempt − M, k%(S+1)==0 closes the cycle at 100, ==1 opens it at
                    // the raised start, and the other offsets climb linearly, reaching
                    // mFinalDropPercentage at offset S.
                    if (currentAttemptTriangleAttempt % (GetNextTriangleSteps() + 1) == 0)
                    {
                        percentageCap = 100;
                    }
                    else if (currentAttemptTriangleAttempt % (GetNextTriangleSteps() + 1) == 1)
                    {
                        percentageCap = mLocalInitialDropPercentage;
                    }
                    else
                    {
                        // With S=4, a start of 22 and a final of 80, the step is 58/3, so offsets
                        // 2, 3 and 4 give about 41.3, 60.7 and 80. When S is 1 the offset modulo 2
                        // is only 0 or 1, so this division by S−1 is never reached.
                        float step = (mFinalDropPercentage - mLocalInitialDropPercentage) / (GetNextTriangleSteps() - 1);
                        percentageCap = mLocalInitialDropPercentage + step * ((currentAttemptTriangleAttempt - 1) % (GetNextTriangleSteps() + 1));
                    }


                }
            }
        }
        return percentageCap;
    }

    /// <summary>
    /// Share to remove from a target once its completion reaches the cap, else 0. The share is cut
    /// by levelCount/(levelCount+1), and each purchased move gives back one slice of
    /// share/(levelCount+1). For a share of 0.3 and levelCount 5, the slice is 0.05, the full drop
    /// is 0.25, and 2 purchases leave 0.15.
    /// </summary>
    float DropTargetIngredientPercentageBy(IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        float drop_by = 0;


        float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);

        int levelCount = mMaxAttemptsForLevelFromConfig;
        // Inside the cycles the slice size follows the cycle length S instead of M.
        if (GetCurrentTriangleIndex(currentAttempt) > 0)
        {
            levelCount = GetNextTriangleSteps();
        }

        float[] initialDitributionToConsider = GetInitialDistributionToConsider(currentAttempt);

        // The configured arrays sit one index below the result array, where slot (int)type holds
        // index (int)type−1.
        int ingredientIndex = (int)ingType - 1;

        float no = (float)(1.0f / (levelCount + 1)) * initialDitributionToConsider[ingredientIndex];

        float drop_percentage_by = initialDitributionToConsider[ingredientIndex] - no;

        if (percentageCompleted >= percentageCap)
        {
            // A purchase count above levelCount makes this negative, so subtracting it in the
            // caller raises the share.
            drop_by = drop_percentage_by - RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * no;
        }
        else
        {
            drop_by = 0;
        }
        return drop_by;
    }


    /// <summary>
    /// A replay count above zero for the current level counts as completed; every fall-type branch
    /// then picks random fall.
    /// </summary>
    private bool HasAlreadyCompletedTheLevel()
    {
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        bool hasAlreadyCompletedLevel = (replayCount > 0) ? true : false;

        return hasAlreadyCompletedLevel;
    }

    private List<CellFallTypes> getCellFallPatternForLevel()
    {
        return mCellFallPattern;
    }

    /// <summary>
    /// Both paths return a six-slot array of fractions and also set CELL_FALL_TYPE and
    /// DropPercentageReached, and may advance CELL_FALL_COUNTER.
    /// </summary>
    public float[] getPercentageDistributionByRepeatTraingle(BalancinMethods inCurrentBalancing, int currentAttempt)
    {
        if (inCurrentBalancing == BalancinMethods.eIngredientBased)
        {
            return getPercentageDistributionForIngredientBased(currentAttempt);
        }
        else
        {
            return getPercentageDistributionForNonIngredientBased(currentAttempt);
        }
    }

    private float[] getPercentageDistributionForIngredientBased(int currentAttempt)
    {
        float[] initialDitributionToConsider = GetInitialDistributionToConsider(currentAttempt);
        // Slot 0 starts at 0 and is excluded from the top-up, so it stays 0.
        float[] percentage_dist = new float[6];

        percentage_dist[0] = 0f;
        for (int d = 0; d < initialDitributionToConsider.Length; d++)
        {
            percentage_dist[d + 1] = initialDitributionToConsider[d];
        }

        int levelCount = mMaxAttemptsForLevelFromConfig;

        List<IngredientsType> LevelTargetIngredientTypes = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();
        List<IngredientsType> AvailableIngTypesInGrid = new List<IngredientsType>();
        AvailableIngTypesInGrid.Add(IngredientsType.eFruits);
        AvailableIngTypesInGrid.Add(IngredientsType.eMeat);
        AvailableIngTypesInGrid.Add(IngredientsType.eVeggies);
        AvailableIngTypesInGrid.Add(IngredientsType.eMilkProducts);
        AvailableIngTypesInGrid.Add(IngredientsType.eSpices);

        // Walks backward so RemoveAt does not skip the entry that follows. It removes targets
        // outside the five listed types from the list returned by targetIngredientsTypesForLevel.
        for (int levelTragetTypeCounter = LevelTargetIngredientTypes.Count - 1; levelTragetTypeCounter >= 0; levelTragetTypeCounter--)
        {
            bool contains = false;
            for (int availIngTypeCounter = 0; availIngTypeCounter < AvailableIngTypesInGrid.Count; availIngTypeCounter++)
            {
                if (AvailableIngTypesInGrid[availIngTypeCounter] == LevelTargetIngredientTypes[levelTragetTypeCounter])
                {
                    contains = true;
                    break;
                }
            }
            if (!contains)
            {
                LevelTargetIngredientTypes.RemoveAt(levelTragetTypeCounter);
            }
        }

        List<int> targetIngrTypeIndexList = new List<int>();
        for (int targetIngrTypeCounter = 0; targetIngrTypeCounter < LevelTargetIngredientTypes.Count; targetIngrTypeCounter++)
        {
            targetIngrTypeIndexList.Add((int)LevelTargetIngredientTypes[targetIngrTypeCounter]);
        }
        // Slot 0 joins the targets in the excluded list, so the freed share only goes to
        // non-target slots.
        targetIngrTypeIndexList.Add(0);

        bool shouldBoostGridHappensForATarget = false;
        // The flag is true when any single target's own completion reaches the cap; the loop stops
        // at the first such target.
        for (int count = 0; count < LevelTargetIngredientTypes.Count; count++)
        {
            shouldBoostGridHappensForATarget = dropTargetIngredientPercentageByHappening(LevelTargetIngredientTypes[count], RYGamePlayer.SharedInstance().percentageOfGoalCompleted(LevelTargetIngredientTypes[count]), currentAttempt);
            if (shouldBoostGridHappensForATarget)
            {
                break;
            }
        }

        RYGridConfigManger.Instance().DropPercentageReached = shouldBoostGridHappensForATarget;

        int maxAttemptCountsForLevel = levelCount;
        // From attempt M on, the fall is easy or custom easy, or random when no cells have fallen
        // yet. Before M, a triggered drop keeps the pattern entry when moves were bought and uses
        // hard fall otherwise. With no drop, the pattern entry is used and the counter advances. A
        // completed level always gets random fall.
        if (currentAttempt >= maxAttemptCountsForLevel)
        {
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
            }
            else
            {
                if (RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                }
                else
                {
                    if (RYGridConfigManger.Instance().IsCustomEasyFallLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eCustomEasyFall;
                    }
                    else
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eEasyFall;
                    }
                }
            }
        }
        else
        {
            if (shouldBoostGridHappensForATarget)
            {
                if (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
                {
                    List<CellFallTypes> FallPattern = getCellFallPatternForLevel();
                    if (HasAlreadyCompletedTheLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                    }
                    else
                    {
                        // The counter is read but not advanced here, so the next call reads the
                        // same entry.
                        CellFallTypes tempCounter = FallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = tempCounter;
                    }
                }
                else
                {
                    if (HasAlreadyCompletedTheLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                    }
                    else
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eHardFall;
                    }
                }
            }
            else
            {
                List<CellFallTypes> FallPattern = getCellFallPatternForLevel();
                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                }
                else
                {
                    CellFallTypes tempCounter = FallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = tempCounter;
                    RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % FallPattern.Count;
                }
            }

        }

        for (int count = 0; count < LevelTargetIngredientTypes.Count; count++)
        {
            // Each target's slot is lowered by its own drop; non-target slots are left for the
            // top-up below.
            percentage_dist[(int)LevelTargetIngredientTypes[count]] -= DropTargetIngredientPercentageBy(LevelTargetIngredientTypes[count], RYGamePlayer.SharedInstance().percentageOfGoalCompleted(LevelTargetIngredientTypes[count]), currentAttempt);
        }

        // Clamping stops a drop larger than the share at 0 instead of below it.
        for (int d = 0; d < percentage_dist.Length; d++)
        {
            percentage_dist[d] = (percentage_dist[d] < 0) ? 0.0f : percentage_dist[d];
        }

        float totalPercentage = 0;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            // Summed in percent, so shares adding to 1 give 100 before any drop.
            totalPercentage = totalPercentage + percentage_dist[d] * 100;
        }

        float percentageLeft = 100f - totalPercentage;

        int count_exclude = 0;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            if (!targetIngrTypeIndexList.Contains(d))
            {
                count_exclude++;
            }
        }
        
        // The freed percent is split evenly over the non-excluded slots and turned back into a
        // fraction. With 0.2 in each of slots 1..5 and one target dropping 0.15, the total is 85,
        // 15 percent is left, and the 4 other slots each gain 0.0375, so the shares again add to
        // 1.
        float per = percentageLeft / count_exclude;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            if (!targetIngrTypeIndexList.Contains(d))
            {
                percentage_dist[d] += ( per / 100f );
            }
        }
        return percentage_dist;
    }

    /// <summary>
    /// Only the completion-versus-cap comparison decides the result; the values computed from the
    /// distributions do not.
    /// </summary>
    bool dropTargetIngredientPercentageByForNonIngredientTypeHappening(IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        bool successful = false;
        float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
        int levelCount = mMaxAttemptsForLevelFromConfig;

        float[] initialDitributionToConsider = GetInitialDistributionToConsider(currentAttempt);
        float[] finalDitributionToConsider = mFinalDistributionFromConfigForLevel;

        int ingredientIndex = (int)ingType - 1;

        float no = (float)(1.0f / (levelCount + 1)) * initialDitributionToConsider[ingredientIndex];

        float drop_percentage_by = initialDitributionToConsider[ingredientIndex] - finalDitributionToConsider[ingredientIndex];

        successful = percentageCompleted >= percentageCap;
        return successful;
    }

    /// <summary>
    /// Here progress is one cumulative goal completion, and every valid ingredient, not only the
    /// targets, is lowered toward its final share.
    /// </summary>
    private float[] getPercentageDistributionForNonIngredientBased(int currentAttempt)
    {
        float[] initialDitributionToConsider = GetInitialDistributionToConsider(currentAttempt);
        float[] percentage_dist = new float[6];

        percentage_dist[0] = 0f;
        for (int d = 0; d < initialDitributionToConsider.Length; d++)
        {
            percentage_dist[d + 1] = initialDitributionToConsider[d];
        }

        int levelCount = mMaxAttemptsForLevelFromConfig;

        List<IngredientsType> LevelTargetIngredientTypes = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();
        // Keeps only targets found in mValidIngredients, walking backward so RemoveAt skips
        // nothing.
        for (int levelTragetTypeCounter = LevelTargetIngredientTypes.Count - 1; levelTragetTypeCounter >= 0; levelTragetTypeCounter--)
        {
            bool contains = false;
            for (int availIngTypeCounter = 0; availIngTypeCounter < RYGamePlayer.SharedInstance().mValidIngredients.Length; availIngTypeCounter++)
            {
                if (RYGamePlayer.SharedInstance().mValidIngredients[availIngTypeCounter] == LevelTargetIngredientTypes[levelTragetTypeCounter])
                {
                    contains = true;
                    break;
                }
            }
            if (!contains)
            {
                LevelTargetIngredientTypes.RemoveAt(levelTragetTypeCounter);
            }
        }

        List<int> targetIngrTypeIndexList = new List<int>();
        for (int targetIngrTypeCounter = 0; targetIngrTypeCounter < LevelTargetIngredientTypes.Count; targetIngrTypeCounter++)
        {
            targetIngrTypeIndexList.Add((int)LevelTargetIngredientTypes[targetIngrTypeCounter]);
        }
        targetIngrTypeIndexList.Add(0);

        // One completion value for the whole level, so the loop below is true exactly when a valid
        // ingredient exists and this value reaches the cap.
        float cumulativePercentageOfGoalCompletion = RYGamePlayer.SharedInstance().cumulativePercentageOfGoalCompletion(false);



        bool shouldBoostGridHappensForATarget = false;


        for (int validIngredientsCounter = 0; validIngredientsCounter < RYGamePlayer.SharedInstance().mValidIngredients.Length; validIngredientsCounter++)
        {
            shouldBoostGridHappensForATarget = dropTargetIngredientPercentageByForNonIngredientTypeHappening(RYGamePlayer.SharedInstance().mValidIngredients[validIngredientsCounter], cumulativePercentageOfGoalCompletion, currentAttempt);
            if (shouldBoostGridHappensForATarget)
            {
                break;
            }
        }

        RYGridConfigManger.Instance().DropPercentageReached = shouldBoostGridHappensForATarget;

        int maxAttemptCountsForLevel = levelCount;
        if (currentAttempt >= maxAttemptCountsForLevel)
        {
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
            }
            else
            {
                if (RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                }
                else
                {
                    if (RYGridConfigManger.Instance().IsCustomEasyFallLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eCustomEasyFall;
                    }
                    else
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eEasyFall;
                    }
                }
            }
        }
        else
        {
            if (shouldBoostGridHappensForATarget)
            {
                if (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
                {
                    List<CellFallTypes> FallPattern = getCellFallPatternForLevel();
                    // Unlike the ingredient-based path, the counter advances before the pattern is
                    // read here, so the entry after the stored one is used.
                    RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % FallPattern.Count;
                    if (HasAlreadyCompletedTheLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                    }
                    else
                    {
                        CellFallTypes tempCounter = FallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = tempCounter;
                    }
                }
                else
                {
                    if (HasAlreadyCompletedTheLevel())
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                    }
                    else
                    {
                        RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eHardFall;
                    }
                }
            }
            else
            {
                List<CellFallTypes> FallPattern = getCellFallPatternForLevel();
                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
                }
                else
                {
                    CellFallTypes tempCounter = FallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = tempCounter;
                    RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % FallPattern.Count;
                }
            }

        }



        // Every valid ingredient drops. Only targets and slot 0 are excluded from the top-up, so
        // non-target valid ingredients win back part of the freed share.
        for (int count = 0; count < RYGamePlayer.SharedInstance().mValidIngredients.Length; count++)
        {
            percentage_dist[(int)RYGamePlayer.SharedInstance().mValidIngredients[count]] -= dropTargetIngredientPercentageByForNonIngredientType(RYGamePlayer.SharedInstance().mValidIngredients[count], cumulativePercentageOfGoalCompletion, currentAttempt);
        }

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            percentage_dist[d] = (percentage_dist[d] < 0) ? 0.0f : percentage_dist[d];
        }

        float totalPercentage = 0;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            totalPercentage = totalPercentage + percentage_dist[d] * 100;
        }

        float percentageLeft = 100f - totalPercentage;

        int count_exclude = 0;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            if (!targetIngrTypeIndexList.Contains(d))
            {
                count_exclude++;
            }
        }

        // The same even split as the ingredient-based path, over the slots that are neither slot 0
        // nor a remaining target.
        float per = percentageLeft / count_exclude;

        for (int d = 0; d < percentage_dist.Length; d++)
        {
            if (!targetIngrTypeIndexList.Contains(d))
            {
                percentage_dist[d] += (per / 100f);
            }
        }
        return percentage_dist;
    }

    /// <summary>
    /// The drop is the gap between the initial and final share, minus one initial/(M+1) slice per
    /// purchased move. An initial share of 0.3, a final of 0.1, M=5 and one purchase give 0.2 −
    /// 0.05 = 0.15. The slice always uses M, even inside cycles.
    /// </summary>
    float dropTargetIngredientPercentageByForNonIngredientType(IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        float drop_by = 0;
        float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);


        int levelCount = mMaxAttemptsForLevelFromConfig;

        float[] initialDitributionToConsider = GetInitialDistributionToConsider(currentAttempt);
        float[] finalDitributionToConsider = mFinalDistributionFromConfigForLevel;

        int ingredientIndex = (int)ingType - 1;

        float no = (float)(1.0f / (levelCount + 1)) * initialDitributionToConsider[ingredientIndex];

        float drop_percentage_by = initialDitributionToConsider[ingredientIndex] - finalDitributionToConsider[ingredientIndex];
        if (percentageCompleted >= percentageCap)
        {
            drop_by = drop_percentage_by - RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * no;
        }
        else
        {
            drop_by = 0;
        }
        return drop_by;
    }
}
