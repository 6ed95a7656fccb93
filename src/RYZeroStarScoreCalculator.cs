/*
 * Estimates a baseline score for a level from its total hit points, move count and goals, using
 * match scores and combo multipliers from RYConfigManager. getMinimumMatchLength finds the
 * shortest match length whose multiplier lets the moves cover the hit points. getZeroStarScore
 * turns that length into a score, crediting ingredient matches when goals ask for the five listed
 * ingredient types.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYZeroStarScoreCalculator : MonoBehaviour
{
    private int getScoreForLength(int inLength, bool inTargetIngredient)
    {
        return RYConfigManager.SharedInstance().getScoreForMatchLength(inLength, inTargetIngredient);
    }
    
    private float comboMultiplierForLength(int chainLength)
        {
            return RYConfigManager.SharedInstance().getComboMultipliers(chainLength);
    }
    /// <summary>
    /// Tries lengths from 3 upward until moves × multiplier × 50 reaches leastHitPoint, and stops
    /// at 49 in any case. With 1000 hit points and 10 moves, a length whose multiplier is 2.0 gives
    /// 10 × 2 × 50 = 1000 and ends the loop.
    /// </summary>
    private int getMinimumMatchLength(int leastHitPoint, int No_moves)
    {
        int minimumMatchLength = 2;
        float multipl = 1.0f;

        do
        {
            minimumMatchLength = minimumMatchLength + 1;
            multipl = comboMultiplierForLength(minimumMatchLength);
            if (minimumMatchLength >= 49)
            {
                break;
            }
        }
        while (leastHitPoint > No_moves * multipl * 50);
        return minimumMatchLength;

    }
    public float getZeroStarScore(double totalHitPoints, int noMoves, List<GoalDetail> goalDetails)
    {
        List<IngredientsType> ingredientsToCheck = new List<IngredientsType>();
        ingredientsToCheck.Add(IngredientsType.eFruits);
        ingredientsToCheck.Add(IngredientsType.eMeat);
        ingredientsToCheck.Add(IngredientsType.eVeggies);
        ingredientsToCheck.Add(IngredientsType.eMilkProducts);
        ingredientsToCheck.Add(IngredientsType.eSpices);

        bool isIngredeitnPresent = false;
        int leastIngCount = 0;

        // Only ingredient goals whose subtype is one of the five listed types count, and their
        // counts are summed into leastIngCount.
        for (int i = 0; i < goalDetails.Count; i++)
        {
            GoalDetail goalDetail = goalDetails[i];
            if (goalDetail.GOAL_TYPE == GoalType.eIngredient)
            {
                IngredientsType ingType = (IngredientsType)goalDetail.SubType;
                if (ingredientsToCheck.Contains(ingType))
                {
                    isIngredeitnPresent = true;
                    break;
                }
            }
        }
        if (isIngredeitnPresent == true)
        {
            for (int i = 0; i < goalDetails.Count; i++)
            {
                GoalDetail goalDetail = goalDetails[i];
                if (goalDetail.GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType ingType = (IngredientsType)goalDetail.SubType;
                    if (ingredientsToCheck.Contains(ingType))
                    {
                        leastIngCount = leastIngCount + goalDetail.COUNT;
                    }
                }
            }
        }

        
        float HitPointAvg = (float)totalHitPoints / noMoves;
        int minimumMatchLength = getMinimumMatchLength(Mathf.CeilToInt((float)totalHitPoints),noMoves);

        float zeroStarScore = 0.0f;

        if (isIngredeitnPresent == false)
        {
            zeroStarScore = noMoves * getScoreForLength(minimumMatchLength, false);
        }
        else
        {
            // If the moves can collect every ingredient at this length, the rounded-up ingredients
            // per match are scored as ingredient matches and the rest as plain ones. For example,
            // 25 ingredients at length 4 with 10 moves gives 7 ingredient matches and 3 plain.
            if (leastIngCount <= minimumMatchLength * noMoves)
            {
                int total_match_needed = Mathf.CeilToInt((float)leastIngCount / minimumMatchLength);
                zeroStarScore = total_match_needed * getScoreForLength(minimumMatchLength, true) + (noMoves - total_match_needed) * (getScoreForLength(minimumMatchLength, false));
            }
            else
            {
                // In this branch leastIngCount exceeds length × moves, so noConditionMatch is
                // negative and the length grows until it covers them. For example, 45 ingredients
                // with 10 moves raises length 4 to 5, and then every move scores as an ingredient
                // match.
                int noConditionMatch = (minimumMatchLength * noMoves) - leastIngCount;
                if (noConditionMatch < 0)
                {
                    while ((minimumMatchLength * noMoves) < leastIngCount)
                    {
                        minimumMatchLength++;
                    }
                }
                zeroStarScore = noMoves * getScoreForLength(minimumMatchLength, true);
            }
        }
        return zeroStarScore;

    }
}
