using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using DG.Tweening;

using System.Linq;
using System;
using UnityEngine.Purchasing;

public partial class RYGridManager : MonoBehaviour
{
    #region Event Listeners

    /// <summary>
    /// Ripples the tiles around onCell outward. X is used as the row and Y as the column, matching
    /// the [row, column] indexing of m_cells.
    /// </summary>
    public void ingredientMoveEffect(RYCell onCell, bool wholeGrid = true)
    {
        int c_R = onCell.X;
        int c_C = onCell.Y;

        float from = 0.1f;
        float time = 0.3f;

        Vector3 startPos = onCell.gameObject.transform.position;
        float max_distance = 0.1f;
        float distance_falloff = 0.01f;
        if (m_cells != null)
        {
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (!(i == c_R && j == c_C))
                    {
                        // Only cells without a blocker move, so blockers stay fixed while the
                        // tiles around them shake.
                        if (m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eNone)
                        {
                            // Travel shrinks by distance_falloff for each row or column away.
                            // Example: two rows and one column away gives Xtravel 0.1 - 0.02 =
                            // 0.08 and Ytravel 0.1 - 0.01 = 0.09. Ten or more steps away makes it
                            // zero or negative.
                            float Xtravel =(max_distance - (Mathf.Abs(c_R - i) * distance_falloff)), Ytravel = (max_distance - (Mathf.Abs(c_C - j) * distance_falloff));

                            // Adjacent means one of the eight surrounding cells. Only these may
                            // get an enlarged starting scale below.
                            bool ingredient_adjacent = true;

                            if(Mathf.Abs(c_R-i) > 1)
                            {
                                ingredient_adjacent = false;
                            }

                            if(Mathf.Abs(c_C - j) > 1 )
                            {
                                ingredient_adjacent = false;
                            }

                            // With wholeGrid false, everything beyond the eight neighbours gets
                            // zero travel and is skipped by the check below.
                            if (!wholeGrid)
                            {
                                if (Mathf.Abs(c_R - i) > 1 || Mathf.Abs(c_C - j) > 1)
                                {
                                    Ytravel = 0f;
                                    Xtravel = 0f;
                                }
                            }
                            
                            if(Ytravel > 0f || Xtravel>0f)
                            {
                                Vector3 worldPos = m_cells[i, j].gameObject.transform.position;

                                // Only the sign of each axis is kept. The row-based travel
                                // (Xtravel) goes on the world y axis and the column-based travel
                                // (Ytravel) on the x axis, because rows run vertically on screen.
                                Vector3 directionVector = worldPos - startPos;

                                if (directionVector.x != 0f)
                                {
                                    directionVector.x = (directionVector.x > 0 ? 1 : -1) * Ytravel;
                                }

                                if (directionVector.y != 0f)
                                {
                                    directionVector.y = (directionVector.y > 0 ? 1 : -1) * Xtravel;
                                }

                                // Picks the larger axis travel as the distance that sets delay and
                                // scale. A cell in the same row as onCell has y == 0, so only its
                                // x travel counts.
                                float travelled_distance = Mathf.Abs(Xtravel);

                                if (directionVector.y == 0f)
                                {
                                    travelled_distance = 0f;
                                }
                                if (directionVector.x != 0 && Mathf.Abs(directionVector.x) > travelled_distance)
                                {
                                    travelled_distance = Mathf.Abs(directionVector.x);
                                }

                                // Turns travel back into a step count: 0.09 / 0.01 = 9, so a
                                // direct neighbour gives delay_percent 0 and zero delay. Two steps
                                // away (0.08) gives 1, and delay_time 0.1 * 1 * 0.5 = 0.05 s.
                                float delay_percent = 9.0f-(travelled_distance / distance_falloff);

                                float delay_time = from * delay_percent * 0.5f;

                                // A direct neighbour starts at scale 1.5 - 0 * 0.6 = 1.5. One step
                                // further gives 0.9, which is clamped to 1. So in practice only
                                // adjacent tiles pop.
                                float _from = 1.5f-delay_percent*0.6f;

                                if(_from < 1 || !ingredient_adjacent)
                                {
                                    _from = 1f;
                                }

                                // The z scale is 0, which is harmless for flat sprites.
                                Vector3 fromScale = new Vector3(_from, _from, 0f);

                                m_cells[i, j].moveCellEffect(fromScale, from, time, directionVector, delay_time);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fades the overlay from its current alpha to 'to'. Killing its running tweens first keeps an
    /// earlier fade from fighting this one.
    /// </summary>
    private void animateBlackOverlay(float from, float to, float time)
    {
        int tutorialId = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null ? -1 : RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID;
        // The overlay is created lazily, because nullGrid clears the reference between levels.
        if (mBlackOverlayRender == null)
            createBlackOverlay();

        // In these two tutorials, the overlay, gradient and border are dropped to sorting order 6
        // so the tutorial elements can show above them.
        if(tutorialId == 355||tutorialId==388)
        {
            AlterBlackOverlyOrderForTutorial(inStatus:true);
        }

        DOTween.Kill(mBlackOverlayRender, false);
        mBlackOverlayRender.DOFade(to, time).SetEase(Ease.Linear);
    }

    private void AlterBlackOverlyOrderForTutorial(bool inStatus = false)
    {
        if (mBlackOverlayRender != null)
        {
            if (inStatus)
            {
                mBlackOverlayRender.sortingOrder = 6;
                GradientSpriteChild.sortingOrder = 6;
                // Index 1 of m_TotalBorderRenderer must exist whenever the overlay does.
                m_TotalBorderRenderer[1].sortingOrder = 6;
            }
            else
            {
                mBlackOverlayRender.sortingOrder = 19;
                GradientSpriteChild.sortingOrder = 14;
                m_TotalBorderRenderer[1].sortingOrder = 14;
            }
        }
    }
    #endregion

    /// <summary>
    /// Resets per-level state so the next level starts fresh. Removing a handler with -= on a new
    /// delegate of the same method takes off one subscription. Removing one that is not subscribed
    /// does nothing, so the repeated removals are harmless.
    /// </summary>
    public void nullGrid()
    {
        // The level's coroutines (its setup, idle animations, napkin waves, star pushes) end with
        // it, so none of them runs on over the cells cleared below.
        base.StopAllCoroutines();
        m_MusselsCells.Clear();
        m_stopThrowingRewards = false;
        mBoosterSelectionManager.clearCircles();
        mMoveArrows.Clear();
        // A null overlay makes animateBlackOverlay build a new one on next use.
        mBlackOverlayRender = null;
        m_gridStarted = false;
        m_isCellsFalling = false;
        GRID_PLAY_STATE = GridGamePlayState.ePlay;
        postCellFallComplete = true;
        GameEventManager.Instance.EventPointerEnter -= new GameEventManager.GameTouchEvent(onUserPointerEnter);
        GameEventManager.Instance.EventPointerUp -= new GameEventManager.GameTouchEvent(onUserPointerUp);
        GameEventManager.Instance.EventPointerDown -= new GameEventManager.GameTouchEvent(onUserPointerDown);
        GameEventManager.Instance.EventRecipeServed -= new GameEventManager.GameEventInt(recipeServed);

        GameEventManager.Instance.EventCompleateEnvtScene -= new GameEventManager.GameEventBool(healthBarFillComplete);

        m_isCoroutineAlreadyStarted = false;

        GameEventManager.Instance.EventForcedTutorialClicked -= new GameEventManager.GameEventInt(hideTutorialPanel);
        GameEventManager.Instance.EventCompleateEnvtScene -= new GameEventManager.GameEventBool(healthBarFillComplete);
        GameEventManager.Instance.EventRecipeServed -= new GameEventManager.GameEventInt(recipeServed);
        GameEventManager.Instance.EventPointerEnter -= new GameEventManager.GameTouchEvent(onUserPointerEnter);
        GameEventManager.Instance.EventPointerUp -= new GameEventManager.GameTouchEvent(onUserPointerUp);
        GameEventManager.Instance.EventPointerDown -= new GameEventManager.GameTouchEvent(onUserPointerDown);

        // Remove event from game manager
        GameEventManager.Instance.EventPointerEnter -= new GameEventManager.GameTouchEvent(onUserPointerEnter);
        GameEventManager.Instance.EventPointerUp -= new GameEventManager.GameTouchEvent(onUserPointerUp);
        GameEventManager.Instance.EventPointerDown -= new GameEventManager.GameTouchEvent(onUserPointerDown);
        GameEventManager.Instance.EventRecipeServed -= new GameEventManager.GameEventInt(recipeServed);

        GameEventManager.Instance.EventCompleateEnvtScene -= new GameEventManager.GameEventBool(healthBarFillComplete);
       
        mTableClothAnimationPos = null;
        mTableClothId = Collectibles.eNone;

        // After this, any method that loops over m_cells without a null check will throw until the
        // grid is rebuilt.
        m_cells = null;
        m_intial_cells_state = null;
        m_gridPositions = null;

        m_boosterSelectedCells = null;
        m_matchedCells = null;
        m_allAffecteSticks = null;



        m_horizontalSticks = null;
        m_verticalSticks = null;

        mBreadSpawnPoints = null;

        mPopCornSpawnPoints = null;

        m_collectiblesLayout = null;
    }

    #region Power and Extra Number Animation Coroutine

#if REPEAT_OF_RYGRIDMANAGER_BOOSTER_USE
    /// <summary>
    /// Runs only when exactly four napkins remain. It uses the fixed cell [4,4] and scans rows and
    /// columns 0-4, so the grid must be at least 5x5.
    /// </summary>
    public IEnumerator playNapkinAnimation()
    {
        
        if (RYGamePlayer.SharedInstance().REMAINING_NAPKIN == 4)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_Napkin_Falling_One_By_One);

            RYCellDetails m_tempDetails = new RYCellDetails();
            m_tempDetails.CELL_BLOCKER = IngredientBlockers.eNapkin;
            m_tempDetails.CELL_TYPE = CellTypes.eBreakableBlocker;
            // A clone of the centre cell is shown as the falling napkin. The real cell is then
            // cleared of its blocker and emptied.
            GameObject mTempGO = Instantiate(m_cells[4, 4].gameObject);
            mTempGO.transform.parent = m_cells[4, 4].gameObject.transform.parent;
            mTempGO.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            RYCell naprinCellReplica = mTempGO.GetComponent<RYCell>();
          
            naprinCellReplica.XibInitialize(m_cells[4, 4].X,m_cells[4, 4].Y);
            naprinCellReplica.initialize(m_tempDetails);
            // The clone's base sort order is the centre item's renderer order minus the item's own
            // offset, so it layers like a cell-level object.
            naprinCellReplica.DEFAULT_SORT_ORDER =m_cells[4, 4].gridItem.GetComponent<SpriteRenderer>().sortingOrder- m_cells[4, 4].gridItem.GetComponent<RYGridItem>().SORTING_ORDER;
            m_cells[4, 4].CELL_BLOCKER = IngredientBlockers.eNone;
            m_cells[4, 4].RemoveImmediately();
            action.PlayType1(naprinCellReplica);
            Vector3 mMoveto = Vector3.zero;
            // mMoveto ends up at the last non-blocker cell with an item in row-major order over
            // the 5x5 area. If there is none, it stays at the world origin.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (m_cells[i, j].CELL_TYPE  != CellTypes.eBreakableBlocker)
                    {
                        if (m_cells[i, j].gridItem!=null)
                        {
                            mMoveto = m_cells[i, j].gridItem.transform.position;
                        }
                       
                    }
                }
            }

            iTween.MoveTo(naprinCellReplica.gameObject, iTween.Hash("position", mMoveto, "easetype", iTween.EaseType.linear, "time",0.5f));
            // The waits match the 0.5 s move, then 0.5 s for the collide effect. The final 5 s
            // holds the caller before it continues.
            yield return new WaitForSeconds(0.5f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_Napkin_collides);
            action.PlayType2(naprinCellReplica);

            yield return new WaitForSeconds(0.5f);
            naprinCellReplica.RemoveImmediately();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_Napkin_Falling_One_By_One);
            yield return new WaitForSeconds(5f);
        }


        yield return null;
    }
#endif
    #endregion

    #region cleanAndReleaseUtility


    private class DistributionOrder
    {
        public int m_indexInList = -1;
        public IngredientsType m_ingredientToPlace = IngredientsType.eBlancingEntity;


        public DistributionOrder(int index, IngredientsType type)
        {
            m_indexInList = index;
            m_ingredientToPlace = type;
        }

    }

    /// <summary>
    /// Only bit 0 of booster_value is tested.
    /// </summary>
    private bool isBoosterExistInCell(Almevia.IngredientBoosters booster, int booster_value)
    {
        bool bExist = false;

        if ((booster_value & 1) != 0)
        {
            bExist = true;
        }

        return bExist;
    }


    #endregion

    /// <summary>
    /// Pass true to count cells whose ingredient is in kItemTypesIngredients, or false to count
    /// candy-type cells. A null grid returns 0, and null cells are skipped.
    /// </summary>
    private int getTotalItemsORCandiesCountInGrid(bool getItemCount)
    {
        int iCellCount = 0;

        //For iterating grids cells
        if (m_cells != null)
        {
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j] != null)
                    {
                        if (getItemCount)
                        {
                            bool isItemType = false;

                            for (int k = 0; k < RYGamePlayer.SharedInstance().kItemTypesIngredients.Count; k++)
                            {
                                if (RYGamePlayer.SharedInstance().kItemTypesIngredients[k] == m_cells[i, j].CELL_INDEX)
                                {
                                    isItemType = true;
                                    break;
                                }
                            }

                            if (isItemType)
                            {
                                iCellCount++;
                            }
                        }
                        else
                        {
                            bool isCandyType = false;

                            isCandyType = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_cells[i, j].CELL_INDEX);

                            if (isCandyType)
                            {
                                iCellCount++;
                            }
                        }
                    }
                }
            }
        }

        return iCellCount;
    }

    

    /// <summary>
    /// Requires m_cells to be set. The result is in row-major order and is empty when no cell
    /// matches.
    /// </summary>
    public List<RYCell> getBlockerCells(IngredientBlockers blockerType)
    {
        List<RYCell> m_blockerCells = new List<RYCell>();

        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == CellTypes.eBreakableBlocker && m_cells[i, j].CELL_BLOCKER == blockerType)
                {
                    m_blockerCells.Add(m_cells[i, j]);
                }
            }
        }

        return m_blockerCells;
    }

    private enum SeedLocationType { Islands, CandyCombination, LevelSpecific, RandomPosition }

    /// <summary>
    /// Returns a normal, booster-free cell for a seed blocker, or null. Cells in avoidTheseCells,
    /// and cells holding the avoided ingredient, a broom stick or a star, are never chosen from the
    /// candidate list.
    /// </summary>
    public RYCell cellToThrowSeed(IngredientsType avoidThisIngredientType, List<RYCell> avoidTheseCells)
    {
        RYCell pickedCell = null;
        List<RYCell> possibleCells = new List<RYCell>();

        IngredientsType[] blockerSupportedTypes = { IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts };

        List<IngredientsType> avoidIngredients = new List<IngredientsType>();

        if (avoidThisIngredientType != IngredientsType.eNone)
        {
            avoidIngredients.Add(avoidThisIngredientType);
        }

        for (int iRow = 0; iRow < m_GridRowCount; iRow++)
        {
            for (int iCol = 0; iCol < m_GridColumnCount; iCol++)
            {
                if (avoidTheseCells.Contains(m_cells[iRow, iCol]) == false && m_cells[iRow, iCol].CELL_TYPE == CellTypes.eNormal && !avoidIngredients.Contains(m_cells[iRow, iCol].CELL_INDEX) && m_cells[iRow, iCol].CELL_INDEX != IngredientsType.eBroomStick && m_cells[iRow, iCol].CELL_INDEX != IngredientsType.eStar && m_cells[iRow, iCol].CELL_BOOSTER == (int)IngredientBoosters.eNone && m_cells[iRow, iCol].IS_AVAILABLE_TO_THROW_SEED)
                {
                    possibleCells.Add(m_cells[iRow, iCol]);
                }
            }
        }

        if (possibleCells.Count < 1 && avoidThisIngredientType == IngredientsType.eNone)
        {
            return null;
        }

        // If only the avoided ingredient had candidates, it tries once more with no ingredient
        // avoided. That call returns null rather than recursing again when it is also empty.
        if (possibleCells.Count < 1)
        {
            pickedCell = cellToThrowSeed(IngredientsType.eNone,avoidTheseCells);
            return pickedCell;
        }

        int selectedType = 0;

        Almevia.PlayerBehaviourType behaviourType = PlayerBehaviourType.Type1;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            behaviourType = PlayerBehaviourType.Type2;
        }
        else
        {
            behaviourType = RYGridConfigManger.Instance().getPlayerCurrentBehaviourType();
        }
        if (RYGridConfigManger.Instance().CanLoadFinalLayout())
        {
            selectedType = (int)SeedLocationType.LevelSpecific;
        }
        else if (RYGridConfigManger.Instance().DropPercentageReached)
        {
            selectedType = (int)SeedLocationType.RandomPosition;
        }
        else
        {
            selectedType = (int)SeedLocationType.LevelSpecific;
        }

        // The player behaviour type decides which strategy is tried first. The loop below moves on
        // to the next enum value whenever a strategy picks nothing.
        switch (behaviourType)
        {
            case PlayerBehaviourType.Type1:
                selectedType = (int)SeedLocationType.Islands;
                break;
            case PlayerBehaviourType.Type2:
                selectedType = (int)SeedLocationType.LevelSpecific;
                break;
            default:
                selectedType = (int)SeedLocationType.Islands;
                break;
        }

            // Possible islands are gathered for every seedable type except the avoided one.
            List<List<RYCell>> islands = new List<List<RYCell>>();

            if (avoidThisIngredientType == IngredientsType.eNone)
            {
                for (int iType = 0; iType < blockerSupportedTypes.Length; iType++)
                {
                    islands.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(blockerSupportedTypes[iType]));
                }
            }
            else
            {
                for (int iType = 0; iType < blockerSupportedTypes.Length; iType++)
                {
                    if (blockerSupportedTypes[iType] != avoidThisIngredientType)
                    {
                        islands.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(blockerSupportedTypes[iType]));
                    }
                }

            }

            // Order of fallbacks: Islands, then CandyCombination (picks nothing), then
            // LevelSpecific, then RandomPosition. RandomPosition always succeeds here because
            // possibleCells is non-empty by this point.
            do
            {
                bool pickCell = false;
                if (selectedType == (int)SeedLocationType.Islands)
                { //try island first
                    // Tries islands of size 1, then 2, then 3, and takes the middle cell (Count /
                    // 2). Smaller islands are preferred.
                    int iCountType = 1;

                    bool forceBreak = false;

                    do
                    {
                        for (int iIsland = 0; iIsland < islands.Count; iIsland++)
                        {
                            List<RYCell> cell = islands[iIsland];

                            // An island is skipped if its middle cell touches a blocker, crab,
                            // star or broom stick.
                            List<RYCell> adjacentCells = getAdjacentCells(cell[cell.Count / 2]);
                            bool isAdjacentCellHaveBlocker = false;
                            for (int i = 0; i < adjacentCells.Count; i++)
                            {
                                if(adjacentCells[i].CELL_TYPE == CellTypes.eBreakableBlocker  ||
                                   adjacentCells[i].CELL_TYPE == CellTypes.eCrab ||
                                    adjacentCells[i].CELL_TYPE == CellTypes.eStar ||
                                    adjacentCells[i].CELL_INDEX == IngredientsType.eBroomStick)
                                {
                                    isAdjacentCellHaveBlocker = true;
                                    break;
                                }
                            }
                            
                            if (!isAdjacentCellHaveBlocker && cell.Count == iCountType && cell[cell.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone && cell[cell.Count / 2].CELL_TYPE == CellTypes.eNormal && !avoidIngredients.Contains(cell[cell.Count / 2].CELL_INDEX) && cell[cell.Count / 2].CELL_INDEX != IngredientsType.eBroomStick && cell[cell.Count / 2].CELL_INDEX != IngredientsType.eStar &&  cell[cell.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone && !avoidTheseCells.Contains(cell[cell.Count / 2]) && cell[cell.Count / 2].IS_AVAILABLE_TO_THROW_SEED)
                            {
                                forceBreak = true;

                                pickedCell = cell[cell.Count / 2];
                                break;
                            }
                        }

                        if (forceBreak == true)
                        {
                            pickCell = true;
                            break;
                        }

                        iCountType++;
                    }
                    while (iCountType < 4);
                }
                else if (selectedType == (int)SeedLocationType.CandyCombination)
                {
                }
                else if (selectedType == (int)SeedLocationType.LevelSpecific)
                {
                    // Targets a cell next to one holding the avoided ingredient. The last
                    // qualifying neighbour in the scan wins. With no avoided ingredient, this
                    // strategy picks nothing.
                    for (int iRow = 0; iRow < m_GridRowCount; iRow++)
                    {
                        for (int iCol = 0; iCol < m_GridColumnCount; iCol++)
                        {
                            if (m_cells[iRow, iCol].CELL_TYPE == CellTypes.eNormal && avoidIngredients.Contains(m_cells[iRow, iCol].CELL_INDEX))
                            {
                                List<RYCell> adjacentCells = getAdjacentCells(m_cells[iRow, iCol]);

                                for (int jCell = 0; jCell < adjacentCells.Count; jCell++)
                                {
                                    if (adjacentCells[jCell].CELL_TYPE == CellTypes.eNormal && avoidIngredients.Contains(adjacentCells[jCell].CELL_INDEX) == false && adjacentCells[jCell].CELL_INDEX != IngredientsType.eBroomStick && adjacentCells[jCell].CELL_INDEX != IngredientsType.eStar && adjacentCells[jCell].CELL_BOOSTER == (int)IngredientBoosters.eNone && avoidTheseCells.Contains(adjacentCells[jCell]) == false && adjacentCells[jCell].IS_AVAILABLE_TO_THROW_SEED)
                                    {
                                        pickedCell = adjacentCells[jCell];
                                        pickCell = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (selectedType == (int)SeedLocationType.RandomPosition)
                {
                    if (possibleCells.Count >= 1)
                    {
                        pickedCell = possibleCells[UnityEngine.Random.Range(0, possibleCells.Count)];
                        pickCell = true;
                    }
                }

                if (!pickCell)
                {
                    selectedType++;
                }
            }
            while (pickedCell == null && selectedType < 4);
        

        return pickedCell;
    }
    
    /// <summary>
    /// Returns false if any possible match of a supported type is longer than maxMatchLength, or if
    /// the running match count goes over maxMatchCount. Types after the first failure are not
    /// queried.
    /// </summary>
    public bool IsBoardConditonMet(int maxMatchCount, int maxMatchLength)
    {
        bool isConditionMet = true;

        List<List<RYCell>> allList = new List<List<RYCell>>();

        int iMatchCount = 0;

        if (isConditionMet)
        {
            //Fruits
            List<List<RYCell>> matches = RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eFruits);

            if (matches != null)
            {
                // Every list is checked, so one long match is enough to fail.
                for (int iIndex = matches.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (matches[iIndex].Count > maxMatchLength)
                    {
                        isConditionMet = false;
                    }
                }
            }

            allList.AddRange(matches);

            if (allList != null)
            {
                iMatchCount = allList.Count;
            }

            if (iMatchCount > maxMatchCount)
            {
                isConditionMet = false;
            }
        }

        //Veggies
        if (isConditionMet)
        {
            List<List<RYCell>> matches = RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eVeggies);

            if (matches != null)
            {
                for (int iIndex = matches.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (matches[iIndex].Count > maxMatchLength)
                    {
                        isConditionMet = false;
                    }
                }
            }

            allList.AddRange(matches);

            if (allList != null)
            {
                iMatchCount = allList.Count;
            }

            if (iMatchCount > maxMatchCount)
            {
                isConditionMet = false;
            }
        }

        //Meats
        if (isConditionMet)
        {
            List<List<RYCell>> matches = RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMeat);

            if (matches != null)
            {
                for (int iIndex = matches.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (matches[iIndex].Count > maxMatchLength)
                    {
                        isConditionMet = false;
                    }
                }
            }

            allList.AddRange(matches);

            if (allList != null)
            {
                iMatchCount = allList.Count;
            }

            if (iMatchCount > maxMatchCount)
            {
                isConditionMet = false;
            }
        }

        //MilkProducts
        if (isConditionMet)
        {
            List<List<RYCell>> matches = RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMilkProducts);

            if (matches != null)
            {
                for (int iIndex = matches.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (matches[iIndex].Count > maxMatchLength)
                    {
                        isConditionMet = false;
                    }
                }
            }

            allList.AddRange(matches);

            if (allList != null)
            {
                iMatchCount = allList.Count;
            }

            if (iMatchCount > maxMatchCount)
            {
                isConditionMet = false;
            }
        }

        //Spices
        if (isConditionMet)
        {
            List<List<RYCell>> matches = RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eSpices);

            if (matches != null)
            {
                for (int iIndex = matches.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (matches[iIndex].Count > maxMatchLength)
                    {
                        isConditionMet = false;
                    }
                }
            }

            allList.AddRange(matches);

            if (allList != null)
            {
                iMatchCount = allList.Count;
            }

            if (iMatchCount > maxMatchCount)
            {
                isConditionMet = false;
            }
        }

        return isConditionMet;
    }


    /// <summary>
    /// Only starts each collectible's animation. The flag is cleared at once, not when the
    /// animations finish.
    /// </summary>
    private void PlayFlyAnimationForTableCloth()
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_collectiblesLayout[i, j] != null)
                {
                    m_collectiblesLayout[i, j].PlayFlyAnimationForTableCloth();
                }

            }

        }

        mIsTableClothAnimating = false;
    }

    /// <summary>
    /// Counts sticks with strength above zero. Horizontal sticks lie on row edges, so there are
    /// rows + 1 of them; vertical sticks lie on column edges, so there are columns + 1.
    /// </summary>
    public int GetAllSticksInCurrentLevel()
    {
        int iResult = 0;
        if (m_horizontalSticks != null)
        {
            for (int iRow = 0; iRow < (m_GridRowCount + 1); iRow++)
            {
                for (int iCol = 0; iCol < m_GridColumnCount; iCol++)
                {
                    if (m_horizontalSticks[iRow, iCol] != null && m_horizontalSticks[iRow, iCol].STRENGTH >0)
                    {
                        iResult++;
                    }
                }
            }
        }
        if (m_verticalSticks != null)
        {
            for (int iRow = 0; iRow < m_GridRowCount; iRow++)
            {
                for (int iCol = 0; iCol < (m_GridColumnCount + 1); iCol++)
                {
                    if (m_verticalSticks[iRow, iCol] != null && m_verticalSticks[iRow, iCol].STRENGTH > 0)
                    {
                        iResult++;
                    }
                }
            }
        }

        return iResult;
    }
    /// <summary>
    /// Skips the end-of-level booster blast. It stops further reward throws and marks the coroutine
    /// as started so it is not run again. It then tells the scene that the blast animation has
    /// finished.
    /// </summary>
    public void StopCoroutineForBlastBooster()
    {
        m_stopThrowingRewards = true;
        base.StopCoroutine("blastCellBoosterAllAtOnce");
        m_isCoroutineAlreadyStarted = true;
        RYGameSceneManager.SharedInstance().mLevelEndEffect.IS_SKIP_BUTTON_PRESSED = true;
        RYGameSceneManager.SharedInstance().OnLevelBlastAnimationComplete();
    }
}
