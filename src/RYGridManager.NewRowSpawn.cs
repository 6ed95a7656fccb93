/*
 * Coroutine that refills every empty grid cell with a new ingredient and animates each one in. It
 * counts the empty cells and asks the config manager for that many ingredient types. It gathers
 * the goal ingredient types, plus the types under glaze cells, and decides how many non-goal
 * refills get a rotator booster. It then fills the cells one at a time and finally snapshots the
 * grid and runs the pre-fall calculations.
 */
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using DG.Tweening;
using Facebook.Unity;
using System;
using System.Linq;
using UnityEngine.UI;

public partial class RYGridManager : MonoBehaviour {
    private IEnumerator spawnNewRowFromTop () {
        var LevelIngredients = new List<IngredientsType>();
        var magicalIngredientsToShuffleCount = 0;
        var obstacleCount = 0;
        // Despite its name, obstacleCount counts empty cells, and it sets how many ingredients are
        // requested below.
        for(var row = m_GridRowCount - 1; row >= 0; row--){
            for(var col = 0; col < m_GridColumnCount; col++){
                if(m_cells[row, col].CELL_TYPE == CellTypes.eEmpty){
                    obstacleCount++;    
                }
            }
        }

        var ingredientIndexToMove = 0;

        // The fill loop below reads one entry from this list per empty cell, in the same scan
        // order used for counting.
        LevelIngredients = RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(obstacleCount, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
        var goalIngredients = new List<IngredientsType>();

        for(var goalIndex = 0; goalIndex < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; goalIndex++){
            var goal = RYGamePlayer.SharedInstance().GOAL_DETAILS[goalIndex];
            if(goal.GOAL_TYPE == GoalType.eIngredient){
                var goalType = (IngredientsType)goal.SubType;
                goalIngredients.Add(goalType);
            }
        }

        // Types sitting under glaze cells are treated like goal types, so they never receive a
        // rotator booster.
        for(var row = 0; row < m_GridRowCount; row++){
            for(var col = 0; col < m_GridColumnCount; col++){
                if(m_cells[row, col].CELL_TYPE == CellTypes.eGlaze){
                    if(!goalIngredients.Contains(m_cells[row, col].CELL_INDEX)){
                        goalIngredients.Add(m_cells[row, col].CELL_INDEX);
                    }
                }
            }
        }

        var ingredientToShuffleCountBasedOnGoal = 0;

        // For example, if 5 types are generated and 2 of them are goal types, 3 cells are
        // candidates for a rotator.
        for(var ingIndex = 0; ingIndex < LevelIngredients.Count; ingIndex++){
            if(!goalIngredients.Contains(LevelIngredients[ingIndex])){
                ingredientToShuffleCountBasedOnGoal++;
            }
        }

        magicalIngredientsToShuffleCount = RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(ingredientToShuffleCountBasedOnGoal, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));

        var wait = new WaitForSeconds(0.01f);

        for(var row = m_GridRowCount - 1; row >= 0; row--){
            for(var col = 0; col < m_GridColumnCount; col++){
                if(m_cells[row, col].CELL_TYPE == CellTypes.eEmpty){
                    var ingredientType = IngredientsType.eFruits;
                    var matchLength = 0;

                    ingredientType = LevelIngredients[ingredientIndexToMove];

                    ingredientIndexToMove++;

                    if(!goalIngredients.Contains(ingredientType) && magicalIngredientsToShuffleCount > 0){
                      var ingredientCell = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                      m_cells[row, col].changeCellTypeTo(ingredientType, IngredientBlockers.eNone, 0, ingredientCell);
                      magicalIngredientsToShuffleCount--;
                    } else {
                        m_cells[row, col].changeCellTypeTo(ingredientType, IngredientBlockers.eNone, 0, null);
                    }


                // These animation steps are still inside the empty-cell check, so only refilled
                // cells animate.
                m_cells[row, col].updateCellDisplay(true);
                // From() makes the cell grow from zero up to its current scale.
                m_cells[row, col].gameObject.transform.DOScale(Vector3.zero, 0.2f).From();
                m_cells[row, col].playCellAnimation(CellAnimations.eIdle, true, 1f, null, true);
                m_cells[row, col].gameObject.transform.DORotate(new Vector3(0, 0, 180), 0.25f).SetRelative().From().SetLoops(2);
                    // Yielding after each filled cell staggers the appearance by 0.01 seconds.
                    yield return wait;
                }
            }
       }

        // The snapshot runs after every empty cell is filled, so it includes the new ingredients.
        saveIntialCellState();
        preTileFallCalculations();
    }

}
