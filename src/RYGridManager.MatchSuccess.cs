/*
 * Handles what the grid does around a player's chain of matched cells, which is held in the shared
 * list m_matchedCells. matchSuccessful runs on an accepted chain: it judges colour-specific and
 * mussel blockers next to the chain, updates move counters and per-move flags, advances or shows
 * tutorials, scores the chain and starts the chop animation on its first cell. recipeCompleted
 * returns the chained cells to normal, clears that list and starts the tile-fall calculations.
 * getAvailableMatchCount turns the grid into five per-ingredient boolean masks in row-major order,
 * the same layout getIdByIndex and its two inverses use, and sums what the flood-fill helper
 * reports for each mask. Smaller helpers time the chop, look for blockers beside the chain, run
 * delayed tutorial steps and undo a swapper selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
///     This is the class that handles all the game logic and game related actions
/// </summary>
public partial class RYGridManager : MonoBehaviour
{
    /// <summary>
    ///     Gets the total number of matches that can be done in the grid.
    /// </summary>
    /// <returns>Returns the total number of matches that can be made in the grid.</returns>
    private int getAvailableMatchCount()
    {
        // Five parallel masks, one per ingredient type, filled in row-major order so entry i *
        // m_GridColumnCount + j describes cell (i, j), matching getIdByIndex. Every branch below
        // adds exactly one entry to each mask, so all five end up rows × columns long, which the
        // flood-fill helper receives along with the row and column counts.
        var fruitMatchFromPosition = new List<bool>();
        var vegetableMatchFromPosition = new List<bool>();
        var meatMatchFromPosition = new List<bool>();
        var milkMatchFromPosition = new List<bool>();
        var spicesMatchFromPosition = new List<bool>();

        for (var i = 0; i < m_GridRowCount; i++)
        {
            for (var j = 0; j < m_GridColumnCount; j++)
            {
                // Only CellTypes.eNormal cells can be true in any mask; every other cell type
                // writes false into all five, so the flood fill treats it like an empty square.
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eNormal)
                {
                    if (m_cells[i, j].CELL_INDEX == Almevia.IngredientsType.eFruits)
                    {
                        fruitMatchFromPosition.Add(true);
                        vegetableMatchFromPosition.Add(false);
                        meatMatchFromPosition.Add(false);
                        milkMatchFromPosition.Add(false);
                        spicesMatchFromPosition.Add(false);
                    }
                    else if (m_cells[i, j].CELL_INDEX == Almevia.IngredientsType.eVeggies)
                    {
                        fruitMatchFromPosition.Add(false);
                        vegetableMatchFromPosition.Add(true);
                        meatMatchFromPosition.Add(false);
                        milkMatchFromPosition.Add(false);
                        spicesMatchFromPosition.Add(false);
                    }
                    else if (m_cells[i, j].CELL_INDEX == Almevia.IngredientsType.eMeat)
                    {
                        fruitMatchFromPosition.Add(false);
                        vegetableMatchFromPosition.Add(false);
                        meatMatchFromPosition.Add(true);
                        milkMatchFromPosition.Add(false);
                        spicesMatchFromPosition.Add(false);
                    }
                    else if (m_cells[i, j].CELL_INDEX == Almevia.IngredientsType.eMilkProducts)
                    {
                        fruitMatchFromPosition.Add(false);
                        vegetableMatchFromPosition.Add(false);
                        meatMatchFromPosition.Add(false);
                        milkMatchFromPosition.Add(true);
                        spicesMatchFromPosition.Add(false);
                    }
                    else if (m_cells[i, j].CELL_INDEX == Almevia.IngredientsType.eSpices)
                    {
                        fruitMatchFromPosition.Add(false);
                        vegetableMatchFromPosition.Add(false);
                        meatMatchFromPosition.Add(false);
                        milkMatchFromPosition.Add(false);
                        spicesMatchFromPosition.Add(true);
                    }
                    else
                    {
                        // A normal cell whose ingredient is none of the five listed types belongs
                        // to no mask.
                        fruitMatchFromPosition.Add(false);
                        vegetableMatchFromPosition.Add(false);
                        meatMatchFromPosition.Add(false);
                        milkMatchFromPosition.Add(false);
                        spicesMatchFromPosition.Add(false);
                    }
                }
                else
                {
                    fruitMatchFromPosition.Add(false);
                    vegetableMatchFromPosition.Add(false);
                    meatMatchFromPosition.Add(false);
                    milkMatchFromPosition.Add(false);
                    spicesMatchFromPosition.Add(false);
                }
            }
        }

        // The total is the sum of the five per-ingredient counts from FloodFillingAlgo; each mask
        // is counted on its own, so cells of different ingredients never combine.
        var availableMatchCount = 0;
        availableMatchCount +=
            FloodFillingAlgo.getTotalAvailableMatchesCount(m_GridRowCount, m_GridColumnCount,
                fruitMatchFromPosition);
        availableMatchCount +=
            FloodFillingAlgo.getTotalAvailableMatchesCount(m_GridRowCount, m_GridColumnCount,
                vegetableMatchFromPosition);
        availableMatchCount +=
            FloodFillingAlgo.getTotalAvailableMatchesCount(m_GridRowCount, m_GridColumnCount,
                milkMatchFromPosition);
        availableMatchCount +=
            FloodFillingAlgo.getTotalAvailableMatchesCount(m_GridRowCount, m_GridColumnCount,
                meatMatchFromPosition);
        availableMatchCount +=
            FloodFillingAlgo.getTotalAvailableMatchesCount(m_GridRowCount, m_GridColumnCount,
                spicesMatchFromPosition);
        return availableMatchCount;
    }

    /// <summary>
    /// Row-major flattening: with 7 columns, cell (2, 3) gets id 2 * 7 + 3 = 17. Needs a non-zero
    /// m_GridColumnCount.
    /// </summary>
    public int getIdByIndex(int i, int j)
    {
        return i * m_GridColumnCount + j;
    }

    /// <summary>
    /// Inverse of getIdByIndex for the row: with 7 columns, id 17 gives 17 / 7 = 2 through integer
    /// division.
    /// </summary>
    public int getRowIndexById(int id)
    {
        return id / m_GridColumnCount;
    }

    /// <summary>
    /// Inverse of getIdByIndex for the column: with 7 columns, id 17 gives 17 % 7 = 3.
    /// </summary>
    public int getColumnIndexById(int id)
    {
        return id % m_GridColumnCount;
    }

    private void playActiveAnimationForMonster()
    {
        // True only for a candy chain at least m_validMatchLength long; the test reads element 0,
        // so a non-null list must hold at least one cell here.
        var matchLengthMoreThanSpecified = false;

        if (m_matchedCells != null &&
            m_matchedCells[0].CELL_TYPE == Almevia.CellTypes.eCandies &&
            m_matchedCells.Count >= m_validMatchLength)
            matchLengthMoreThanSpecified = true;

        // The chain's last cell is the one monsters react to, but only when the chain has two or
        // more cells and that last cell is not a basket.
        RYCell lastMatchCell = null;
        if (m_matchedCells != null && m_matchedCells.Count > 1 &&
            m_matchedCells[m_matchedCells.Count - 1].CELL_TYPE != Almevia.CellTypes.eBasket)
            lastMatchCell = m_matchedCells[m_matchedCells.Count - 1];

        // Every chocolate monster on the grid is gathered first, then each one is tested against
        // the last chained cell.
        var chocholateMonsterCells = new List<RYCell>();

        for (var i = 0; i < m_GridRowCount; i++)
        {
            for (var j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eChocolateMonster)
                    chocholateMonsterCells.Add(m_cells[i, j]);
            }
        }


        // Both conditions must hold: a long enough candy chain and a usable last cell; otherwise
        // no monster animates.
        if (matchLengthMoreThanSpecified && lastMatchCell != null)
        {
            // A monster reacts only when getCellPosition places the last chained cell on one of
            // these four sides.
            var allPossibleTiles = new List<Almevia.Positions>();
            allPossibleTiles.Add(Almevia.Positions.eLeft);
            allPossibleTiles.Add(Almevia.Positions.eRight);
            allPossibleTiles.Add(Almevia.Positions.eTop);
            allPossibleTiles.Add(Almevia.Positions.eBottom);

            for (var i = 0; i < chocholateMonsterCells.Count; i++)
            {
                var adjCells = getAdjacentCells(chocholateMonsterCells[i]);

                if (adjCells.Contains(lastMatchCell))
                {
                    var position = getCellPosition(lastMatchCell, chocholateMonsterCells[i]);

                    // A stick between the monster and the cell with STRENGTH above zero blocks the
                    // reaction; no stick, or one worn down to zero, lets the active animation
                    // play.
                    var currentStickUnit = getInBetweenStick(lastMatchCell, chocholateMonsterCells[i]);
                    var allow = false;

                    if (currentStickUnit != null && currentStickUnit.STRENGTH > 0) allow = true;

                    if (!allow)
                        if (allPossibleTiles.Contains(position))
                            chocholateMonsterCells[i].playMonsterActiveAnimation(true);
                }
            }
        }
    }

    public void recipeCompleted()
    {
        // Restores the chained cells after the chop. The display refresh inside the loop depends
        // only on the chain length, so a chain shorter than m_validMatchLength goes back to the
        // normal state with no display update.
        resetAllCellSize();


        mHintTrail.StopTrailAnimation();

        GameEventManager.Instance.onEventGridActionCompleted();

        if (m_matchedCells != null)
        {
            for (var i = 0; i < m_matchedCells.Count; i++)
            {
                m_matchedCells[i].enteredNormalState();
                if (m_matchedCells.Count >= m_validMatchLength)
                    m_matchedCells[i].updateCellDisplay(true);
            }
        }

        // Cleared only after the loop above has read it; later code that tests m_matchedCells for
        // null still sees an empty list.
        if (m_matchedCells != null)
            m_matchedCells
                .Clear();
        mCanSpredTablelCloth = false;
        resetAllCellsPositions();

        RYGamePlayer.SharedInstance().TABLE_CLOTH_ANIMATION_TIME = 0;
        // TABLE_CLOTH_ANIMATION_TIME is zeroed just before the pre-fall calculations run.
        preTileFallCalculations();

        // With a dummy recipe showing, the health bar is reported as full straight away.
        if (RYGamePlayer.SharedInstance().CanShowDummyRecipe)
            healthBarFillComplete(true);
    }

    private void animateBoosterUsageHint()
    {
        // Asks the game-scene screen to show its booster usage hint with no specific item (eNone);
        // nothing happens when that screen has no RYGamePlayScreen component.
        var _temp =
            RYUserInterfaceManager.SharedInstance()
                .GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene);
        var gamePlayScreen = _temp.GetComponent<RYGamePlayScreen>();
        if (gamePlayScreen != null)
            gamePlayScreen.BoosterUsageHint(Almevia.VirtualPurchaseItems.eNone);
    }

    private float timeRequiredToChop(int totalCells)
    {
        // Chains longer than three cost 0.45 s plus 0.05 s for each cell after the first; shorter
        // chains cost 0.25 s for each cell after the first; the result is then halved. For
        // example, 5 cells give (0.45 + 0.2) * 0.5 = 0.325 s, 3 cells give 0.5 * 0.5 = 0.25 s, and
        // 1 cell gives 0.
        var timeRequired = 0.0f;


        if (totalCells > 3)
            timeRequired = 0.45f + 0.05f * (totalCells - 1);
        else
            timeRequired = 0.25f * (totalCells - 1);

        timeRequired *= 0.5f;

        return timeRequired;
    }

    /// <summary>
    /// Same formula as the private overload but without halving, and it reads the length of
    /// m_matchedCells, treating a null list as zero cells; 5 cells give 0.65 s here.
    /// </summary>
    public float timeRequiredToChop()
    {
        var timeRequired = 0.0f;

        var totalCells = m_matchedCells == null ? 0 : m_matchedCells.Count;
        if (totalCells > 3)
            timeRequired = 0.45f + 0.05f * (totalCells - 1);
        else
            timeRequired = 0.25f * (totalCells - 1);
        return timeRequired;
    }

    /// <summary>
    /// Builds a three-cell line centred on the given cell from its neighbours that share its
    /// ingredient: [first match, cell, second match], in the order getAdjacentCells returns them.
    /// Fewer than two matching neighbours gives an empty list, and any matches past the second are
    /// ignored.
    /// </summary>
    private List<RYCell> getMatchUsingCell(RYCell cell)
    {
        var cells = getAdjacentCells(cell);

        var tempCells = new List<RYCell>();
        var currentCells = new List<RYCell>();
        var count = 0;

        for (var i = 0; i < cells.Count; i++)
        {
            if (cells[i].CELL_INDEX == cell.CELL_INDEX)
            {
                currentCells.Add(cells[i]);
                count++;
            }
        }

        if (count > 1)
        {
            tempCells.Add(currentCells[0]);
            tempCells.Add(cell);
            tempCells.Add(currentCells[1]);
        }


        return tempCells;
    }

    private bool canCloseIngredientsColorTutorial()
    {
        // Reads m_matchedCells[0], so it must be called with a non-empty chain. Both branches of
        // the level test pick eVeggies, so the tutorial can close on any level once a veggie chain
        // is made.
        var result = false;

        var outCome = RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2
            ? Almevia.IngredientsType.eVeggies
            : Almevia.IngredientsType.eVeggies;

        if (m_matchedCells[0].CELL_INDEX == outCome)
            result = true;

        return result;
    }


    private IEnumerator delayedTriggerTutorialComplete()
    {
        // Waits 4.2 s before stopping booster selections and marking the current tutorial
        // executed; matchSuccessful starts this for one specific tutorial id instead of completing
        // that tutorial at once.
        yield return new WaitForSeconds(4.2f);


        mBoosterSelectionManager.StopAllBoosterSelections();

        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
    }

    private IEnumerator delayedTutorialCall(float waitTime)
    {
        // Logs the delay, then shows whatever tutorial the manager reports as current when the
        // wait ends.
        yield return new WaitForSeconds(waitTime);


        RYUtilities.DisplayText("Displaying tutorial after delay: " + waitTime);
        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
    }

    private void resetBoosterBlockerSelectionAnimation()
    {
        // Stops booster selection first, then resets the blocker selection animation on every cell
        // of the grid.
        mBoosterSelectionManager.StopAllBoosterSelections();
        for (var i = 0; i < m_GridRowCount; i++)
            for (var j = 0; j < m_GridColumnCount; j++)
                m_cells[i, j].resetBlockerSelectionAnimation();
    }

    private bool IsAnyOfTheAdjcentCellsAreSpider()
    {
        // Checks every neighbour of every chained cell. A neighbour counts only when no stick with
        // strength above zero lies between the two cells, and its blocker must be colour-specific.
        var isAnyOfTheAdjcentCellsAreSpider = false;
        for (var i = 0; i < m_matchedCells.Count; i++)
        {
            var currentMatchAdjCells = getAdjacentCells(m_matchedCells[i]);

            for (var j = 0; j < currentMatchAdjCells.Count; j++)
            {
                var currentStickUnit = getInBetweenStick(m_matchedCells[i], currentMatchAdjCells[j]);
                if (currentStickUnit == null || currentStickUnit.STRENGTH <= 0)
                    if (RYGamePlayer.SharedInstance()
                        .IsColorSpecificBlocker(currentMatchAdjCells[j].CELL_BLOCKER))
                    {
                        isAnyOfTheAdjcentCellsAreSpider = true;

                        // Setting i to the list count together with the break leaves both loops on
                        // the first hit.
                        i = m_matchedCells.Count;
                        break;
                    }
            }
        }

        return isAnyOfTheAdjcentCellsAreSpider;
    }

    private bool IsAnyOfTheAdjcentCellsAreMussels()
    {
        // Same scan as the spider check, but a hit needs a breakable-blocker cell whose blocker is
        // eMussels; the stick rule and the early exit work the same way.
        var isAnyOfTheAdjcentCellsAreSpider = false;
        for (var i = 0; i < m_matchedCells.Count; i++)
        {
            var currentMatchAdjCells = getAdjacentCells(m_matchedCells[i]);

            for (var j = 0; j < currentMatchAdjCells.Count; j++)
            {
                var currentStickUnit = getInBetweenStick(m_matchedCells[i], currentMatchAdjCells[j]);
                if (currentStickUnit == null || currentStickUnit.STRENGTH <= 0)
                    if (currentMatchAdjCells[j].CELL_TYPE == Almevia.CellTypes.eBreakableBlocker &&
                        currentMatchAdjCells[j].CELL_BLOCKER == Almevia.IngredientBlockers.eMussels)
                    {
                        isAnyOfTheAdjcentCellsAreSpider = true;

                        i = m_matchedCells.Count;
                        break;
                    }
            }
        }

        return isAnyOfTheAdjcentCellsAreSpider;
    }

    /// <summary>
    ///     This is called when the player makes a valid match on the grid.
    /// </summary>
    public void matchSuccessful()
    {
        // Records whether a tutorial was on screen at the moment the chain was accepted, before
        // the tutorial steps below can change that.
        mTutorialInViewWhenPointerUp = RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW;

        #region Adjacent Ingredient Check using Flood Filling Algorithm

        // Each reachable colour-specific neighbour overwrites m_adjcentWrongMatchForSpider, so the
        // last one visited decides the flag. If a valid neighbour is visited first and an invalid
        // one second, the flag ends true.
        if (IsAnyOfTheAdjcentCellsAreSpider())
        {
            for (var i = 0; i < m_matchedCells.Count; i++)
            {
                var currentMatchAdjCells = getAdjacentCells(m_matchedCells[i]);
                for (var j = 0; j < currentMatchAdjCells.Count; j++)
                {
                    var currentStickUnit =
                        getInBetweenStick(m_matchedCells[i], currentMatchAdjCells[j]);
                    if (currentStickUnit == null || currentStickUnit.STRENGTH <= 0)
                        if (RYGamePlayer.SharedInstance()
                            .IsColorSpecificBlocker(currentMatchAdjCells[j].CELL_BLOCKER))
                            m_adjcentWrongMatchForSpider =
                                !RYGamePlayer.SharedInstance()
                                    .isBlockerDestructionIsValidForColoredBlocker(
                                        m_matchedCells[i].CELL_INDEX, currentMatchAdjCells[j].CELL_BLOCKER);
                }
            }
        }
        else
        {
            m_adjcentWrongMatchForSpider = false;
        }

        #endregion Adjacent Ingredient Check using Flood Filling Algorithm

        #region Adjacent Ingredient Check For Mussels

        // Starts out true, meaning a wrong match for mussels. A reachable mussel with
        // BLOCKER_STRENGTH of 2 or more sets it false and resets the away counter. The break exits
        // only the inner loop, so later hits simply repeat those same assignments.
        m_adjecentWrongMatchForMussels = true;
        if (IsAnyOfTheAdjcentCellsAreMussels())
        {
            for (var i = 0; i < m_matchedCells.Count; i++)
            {
                var currentMatchAdjCells = getAdjacentCells(m_matchedCells[i]);
                for (var j = 0; j < currentMatchAdjCells.Count; j++)
                {
                    var currentStickUnit =
                        getInBetweenStick(m_matchedCells[i], currentMatchAdjCells[j]);
                    if (currentStickUnit == null || currentStickUnit.STRENGTH <= 0)
                        if (currentMatchAdjCells[j].CELL_BLOCKER == Almevia.IngredientBlockers.eMussels &&
                            currentMatchAdjCells[j].BLOCKER_STRENGTH >= 2)
                        {
                            m_adjecentWrongMatchForMussels = false;
                            m_consecutiveMovesMadeAwayFromMussels = 0;
                            break;
                        }
                }
            }
        }
        else
        {
            // No mussel next to the chain counts as one more move made away from mussels. When
            // mussels are adjacent but all have strength below 2, the flag stays true and this
            // counter is neither raised nor reset.
            m_adjecentWrongMatchForMussels = true;
            m_consecutiveMovesMadeAwayFromMussels++;
        }

        #endregion Adjacent Ingredient Check For Mussels

        // Clears every cell's affected list and raises the listed blocker, crate, basket and crab
        // cells to sorting order 12.
        for (var i = 0; i < m_GridRowCount; i++)
        {
            for (var j = 0; j < m_GridColumnCount; j++)
            {
                m_cells[i, j].clearAffectedCells();
                if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cells[i, j].CELL_BLOCKER) ||
                    m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eCrate ||
                    m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eStationaryChickenEgg ||
                    m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eBasket ||
                    m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eCrab ||
                    m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eCrabCrate)
                    m_cells[i, j].changeSortingOrder(12);
            }
        }

        // Counts one more move without fungus removal on every accepted chain.
        m_consecutiveMovesMadeWithoutFungusRemoval++;

        RYGamePlayer.SharedInstance().storeMatchedCellsDetails(m_matchedCells);
        m_recipeCompleted = false;

        // Flags a running grid animation and records the chain length before the tutorial and
        // scoring steps.
        RYGameSceneManager.SharedInstance().RUNNING_GRID_ANIMATION = true;
        RYGamePlayer.SharedInstance().setCurrentMathLength(m_matchedCells.Count);

        #region First Match Condition Check

        // True when any goal is a recipe goal that still has a count above zero.
        var showingRecipeTutorial = false;

        var goals = RYGamePlayer.SharedInstance().GOAL_DETAILS;

        mBoosterSelectionManager.StopAllBoosterSelections();
        /* Check if recipe is there */
        for (var i = 0; i < goals.Count; i++)
            if (
                goals[i].GOAL_TYPE == Almevia.GoalType.eRecipe &&
                goals[i].COUNT > 0
            )
            {
                showingRecipeTutorial = true;
                break;
            }

        // The tutorial wait time is set on level 2 when a recipe goal is live, on level 2 without
        // one when the chain is veggies, and on level 3 when the chain is fruits; otherwise the
        // earlier value stays.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 && showingRecipeTutorial != false)
            mTutorialWaitTime = mWaitTimeForTutorials;
        else if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 && showingRecipeTutorial == false &&
                 m_matchedCells[0].CELL_INDEX == Almevia.IngredientsType.eVeggies)
            mTutorialWaitTime = mWaitTimeForTutorials;
        else if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3 &&
                 m_matchedCells[0].CELL_INDEX == Almevia.IngredientsType.eFruits)
            mTutorialWaitTime = mWaitTimeForTutorials;

        #endregion First Match Condition Check

        #region Tutorial Stuffs
        /* Check if current tutorial handling (is first time)*/
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
            RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
        {
            // Completion pass for a tutorial that has a follow-up. The chef plays a happy
            // animation unless a chef entry is still pending.
            var nextTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;

            if (!RYTutorialManager.SharedInstance().SHOULD_PLAY_CHEF_ENTRY)
            {
                var chefAnim =
                    new TutorialUIRelatedData(TutorialScreenCommand.eUpdateChefAnimations,
                        new List<object>
                        {
                            Almevia.ChefAnimationStatus.eTutHappy,
                            false
                        });

                RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(chefAnim);
            }

            // For the invalid-ingredient tutorial, a non-veggie chain shakes the dialogue and
            // leaves the tutorial open, while a veggie chain completes it.
            if (nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eInvalidIngredientTutorial)
            {
                if (m_matchedCells[0].CELL_INDEX != Almevia.IngredientsType.eVeggies)
                {
                    var data = new TutorialUIRelatedData(TutorialScreenCommand.eShakeDialogue, null);

                    RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(data);
                }
                else
                {
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                }
            }
            else
            {
                // Any tutorial other than the colour-type one completes on this match; the
                // colour-type one completes only when canCloseIngredientsColorTutorial agrees.
                if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
                    RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE !=
                    Almevia.TutorialType.eIngredientColorType)
                {
                    // This id completes through the 4.2 s coroutine instead of at once.
                    if (nextTutorial.TUTORIAL_ID == 350)
                    {
                        StartCoroutine(delayedTriggerTutorialComplete());
                    }
                    else
                    {
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    }
                }
                else if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
                         RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE ==
                         Almevia.TutorialType.eIngredientColorType &&
                         canCloseIngredientsColorTutorial())
                {
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                }
            }
        }
        else
        {
            // Without a follow-up tutorial there is no delayed id and no invalid-ingredient case,
            // so any non-colour tutorial, including the invalid-ingredient one, completes
            // immediately.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE !=
                Almevia.TutorialType.eIngredientColorType)
            {
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            }
            else if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
                     RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE ==
                     Almevia.TutorialType.eIngredientColorType &&
                     canCloseIngredientsColorTutorial())
            {
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            }
        }
        #endregion
        /* Check if current tutorial handling .. is executed before*/
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
            RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
        {
            // Reads the manager again instead of reusing the earlier variable, so this display
            // pass acts on the tutorial the manager reports after the completion calls above.
            var nextTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;

            if (nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eIngredientTutorial ||
                nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eGamePlay ||
                nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eGoalTutorial)
            {
                // These ids are shown after fixed delays through delayedTutorialCall; any other
                // tutorial of these three types is shown at once.
                if (nextTutorial.TUTORIAL_ID == 346)
                    StartCoroutine(delayedTutorialCall(3.54159f));
                else if (nextTutorial.TUTORIAL_ID == 354)
                    StartCoroutine(delayedTutorialCall(4f));
                else if (nextTutorial.TUTORIAL_ID == 502 ||
                         nextTutorial.TUTORIAL_ID == 505 ||
                         nextTutorial.TUTORIAL_ID == 509 ||
                         nextTutorial.TUTORIAL_ID == 512)
                    StartCoroutine(delayedTutorialCall(2f));
                else
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            }
            else if (nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eInvalidIngredientTutorial)
            {
                // Shown only for a non-veggie chain, and invalidTutorialShown keeps it from being
                // shown a second time.
                if (m_matchedCells[0].CELL_INDEX != Almevia.IngredientsType.eVeggies && !invalidTutorialShown)
                {
                    invalidTutorialShown = true;
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                }
            }
            else if (nextTutorial.TUTORIAL_TYPE == Almevia.TutorialType.eIngredientColorType)
            {
                var outCome = RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2
                    ? Almevia.IngredientsType.eVeggies
                    : Almevia.IngredientsType.eVeggies;

                // A non-veggie chain brings the colour tutorial back, but only when the board
                // still offers a veggie match of more than two cells and the tutorial is not
                // already on screen.
                if (m_matchedCells[0].CELL_INDEX != outCome)
                {
                    var availableMatchesForColorTutorial = false;
                    var obviousMatchAvailableForColorTutorial = false;

                    var allPossibleMatches = RYBOT.SharedInstance().getAllPossibleMatches(outCome);

                    if (allPossibleMatches != null)
                        for (var i = 0; i < allPossibleMatches.Count; i++)
                        {
                            var currentMatchElement = allPossibleMatches[i];
                            if (currentMatchElement != null && currentMatchElement.Count > 2)
                            {
                                obviousMatchAvailableForColorTutorial = true;
                                break;
                            }
                        }

                    if (obviousMatchAvailableForColorTutorial)
                        availableMatchesForColorTutorial = true;


                    if (availableMatchesForColorTutorial)
                    {
                        if (!(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
                              RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE ==
                              Almevia.TutorialType.eIngredientColorType &&
                              RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW))
                        {
                            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        }
                    }
                }
            }
        }

        // Per-move reset: the table cloth and hint timers restart at their full values, and each
        // blocker's can-act flag is set back to true on every accepted chain.
        mTableClothRemaingTime = TABLE_CLOTH_TIME;
        mIsTableClothAnimating = false;
        m_hintShowing = false;
        m_hintRemainingTime = HINT_TIME;
        mIsBasketCollectionExists = false;
        m_canSpawnOilSpill = true;
        m_canSpawnColorEaters = true;
        m_canMoveCounterBlockers = true;
        m_canChangeCupcakeType = true;
        m_rotateCells = true;
        m_CanMoveCellEaters = true;
        m_CanChocolateMonsterJump = true;
        m_CanMoveChocolateMonster = true;
        m_IsNeutralJellyActive = true;
        mCanBunnyMove = true;
        mCanHoneyMove = true;
        // Countdowns that trigger on reaching exactly zero. For example, a fungus counter of 1
        // drops to 0, is reloaded from the grid config, and sets spawnFungusForNextMove.
        m_moveTrackCounter--;
        m_moveFungusCounter--;
        if (m_moveFungusCounter == 0)
        {
            m_moveFungusCounter = RYGridConfigManger.Instance().getFungusCounter();
            spawnFungusForNextMove = true;
        }

        if (m_moveTrackCounter == 0)
        {
            m_moveTrackCounter = RYGridConfigManger.Instance().getMoveTrackCounter();
            m_CanMoveTrack = true;
        }

        updateCellEatersMoves();

        // Rebuilt on every match as the union of sticks next to any chained cell; Contains skips a
        // stick shared by two chained cells, so it is listed once.
        if (m_allAffecteSticks == null) m_allAffecteSticks = new List<RYStickUnit>();
        else m_allAffecteSticks.Clear();

        for (var i = 0; i < m_matchedCells.Count; i++)
        {
            var adjcentSticksOfCell = getAdjcentSticksOfCell(m_matchedCells[i]);

            for (var j = 0; j < adjcentSticksOfCell.Count; j++)
                if (!m_allAffecteSticks.Contains(adjcentSticksOfCell[j]))
                    m_allAffecteSticks.Add(adjcentSticksOfCell[j]);
        }

        // World positions of the chained cells are captured here, before any cell animation
        // starts.
        var matchedCellsPositions = new Vector3[m_matchedCells.Count];

        for (var i = 0; i < m_matchedCells.Count; i++)
        {
            matchedCellsPositions[i] = m_matchedCells[i].gameObject.transform.position;
        }

        RYGameSceneManager.SharedInstance().PostMatch(m_matchedCells[0].CELL_INDEX, m_matchedCells.Count);

        // dod is invoked only when something is subscribed to it.
        if (dod != null)
            dod();

        //set all necessary flags
        m_isGridBusy = true;
        // Together with m_isGridBusy, this marks the grid as mid-move until the fall completes.
        postCellFallComplete = false;

        #region Player Stats Record Updates for Statistics

        RYGamePlayer.SharedInstance().userMadeAMove(m_matchedCells[0].CELL_INDEX, m_matchedCells.Count);

        #endregion Player Stats Record Updates for Statistics

        #region Health Points Related Calculations and Animations

        // The score is computed once and reused for the alpha, recipe progress, health point,
        // floating score and hit points, so all of them agree.
        var scorePlayer = getScore();

        RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(scorePlayer);

        m_kitchenActivityCompleted = false;
        m_allMoveEffectsCompleted = false;

        fillBoosterMeter();
        RYGamePlayer.SharedInstance().updateRecipeCompletedInThisTurn(scorePlayer);

        // Gets the halved chop time; for a 4-cell chain that is (0.45 + 0.15) * 0.5 = 0.3 s.
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint(scorePlayer,
            timeRequiredToChop(m_matchedCells.Count), m_matchedCells.Count, true, false, getComboMultiplier());
        // The floating score appears at the position of the last chained cell.
        animateScoreValueOnIngredient(scorePlayer, m_matchedCells[0].CELL_INDEX,
            m_matchedCells[m_matchedCells.Count - 1].gameObject.transform.position);

        RYGamePlayer.SharedInstance().updateRemainingHitPoints(scorePlayer);
        // Fades the overlay from 0 up to m_finalAlpha over m_overlayTime.
        animateOverLay(0.0f, m_finalAlpha, m_overlayTime);

        #endregion Health Points Related Calculations and Animations

        #region Post Match Healper Functions

        RYGamePlayer.SharedInstance().updateScoreForMatch(m_matchedCells);

        try
        {
            // Any exception from the chop-loop animation on the last cell is caught and logged, so
            // the rest of the match still runs.
            m_matchedCells[m_matchedCells.Count - 1]
                .playCellAnimation(Almevia.CellAnimations.eChopLoop, true, 1f, null, true);
        }
        catch
        {
            RYUtilities.LogText("This may happen only for bot");
        }
        #endregion

        // The first chain of the level raises FirstMatch; unsubscribing firstMatchDone keeps it
        // from running again on later matches; removing a handler that is not subscribed does nothing.
        if (FirstMatch != null) FirstMatch();
        FirstMatch -= new GameEvent(firstMatchDone);
        updateMatchedCellsAndBoosterAffectedCellsCount();
        // Resets the chop index to -1 before the chop animation starts on the first chained cell.
        m_chopAdvancedIndex = -1;
        m_matchedCells[0].playChopAnimation(0);

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_chain_collect_01);
    }

    public bool canDeselectSwapper()
    {
        // Deselection is refused only when a swapper ring exists and both of its ingredient slots
        // are filled.
        var tempDeselect = true;

        if (m_currentSwapperRing != null)
        {
            var swapper = m_currentSwapperRing.GetComponent<RYSwapperRing>();
            if (swapper.mIngredient1 != null && swapper.mIngredient2 != null)
                tempDeselect = false;
        }

        return tempDeselect;
    }

    public void resetSwapperSelection()
    {
        if (m_currentSwapperRing != null)
        {
            // Only the first ingredient is restored; mIngredient2 is left as it is. Its DOTween
            // tweens are killed before it is moved, so a running tween cannot move it again.
            var swapper = m_currentSwapperRing.GetComponent<RYSwapperRing>();
            swapper.resetTrails();

            if (swapper.mIngredient1 != null)
            {
                swapper.mIngredient1.transform.DOKill();
                var currentCell = swapper.mIngredient1.GetComponent<RYCell>();
                // Sorting order 13, the cell-holder parent, the grid-slot position at (X, Y) and
                // the saved scale put the cell back as it sat on the board.
                currentCell.changeSortingOrder(13);
                swapper.mIngredient1.transform.SetParent(mCellHolder.transform);
                swapper.mIngredient1.transform.position = m_gridPositions[currentCell.X, currentCell.Y].transform.position;
                swapper.mIngredient1.transform.localScale = swapper.prevScale;
                swapper.mIngredient1 = null;
            }
        }
    }

    private void testingNewAlgorithm()
    {
        // Gathers every island RYBOT reports for each of the five ingredient types into one local
        // list.
        var ings = new[]
        {
            Almevia.IngredientsType.eFruits, Almevia.IngredientsType.eVeggies, Almevia.IngredientsType.eSpices,
            Almevia.IngredientsType.eMeat, Almevia.IngredientsType.eMilkProducts
        };
        var cells = new List<List<RYCell>>();

        for (var k = 0; k < ings.Length; k++)
        {
            cells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(ings[k]));
        }
    }
}
