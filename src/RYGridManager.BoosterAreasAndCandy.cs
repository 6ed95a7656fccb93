using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public partial class RYGridManager : MonoBehaviour {
    #region TO_CHECK_MATCHES
    //TO_CHECK_MATCHES
    public List<RYCell> getDiagonalBoosterAffectedCells(RYCell cellContainingBooster, Positions direction, bool includeMatchedCells = false) {
        // Collects the cells a diagonal booster reaches in one direction, starting next to the
        // booster and moving outward. Cells off the grid come back null and are skipped, so the
        // list can be shorter than the range or empty.
        List<RYCell> boostedCells = new List<RYCell>();
        int range = cellContainingBooster.CELL_BOOSTER_RANGE;
        int num = 3;
        switch (range) {
            case 1:
                num = 3;
                break;
            case 2:
                num = 5;
                break;
            case 3:
                num = 7;
                break;
            case 4:
                num = 9;
                break;
        }
        num = num - 1;
        // A range of 1 to 4 maps to 3, 5, 7 or 9, and the loop then walks (num - 1) / 2 cells
        // outward. For example, range 2 gives 5, then 4, then 2 cells. Any other range keeps the
        // default of 3 and reaches 1 cell.
        for (int i = 0; i < num / 2; i++) {
            RYCell target                                       = null;
            if (direction == Positions.eTopLeft)                 target = getCellAtPosition(cellContainingBooster.X - 1 - i, cellContainingBooster.Y - 1 - i);
            else if (direction == Positions.eTopRight)           target = getCellAtPosition(cellContainingBooster.X - 1 - i, cellContainingBooster.Y + 1 + i);
            else if (direction == Positions.eBottomLeft)         target = getCellAtPosition(cellContainingBooster.X + 1 + i, cellContainingBooster.Y - 1 - i);
            else if (direction == Positions.eBottomRight)        target = getCellAtPosition(cellContainingBooster.X + 1 + i, cellContainingBooster.Y + 1 + i);
            if (target != null)
            {
                // A color-specific blocker is hit only when the booster cell's ingredient is valid
                // for that blocker colour. Every other blocker passes this check.
                bool checkForValidCellToDestroy = (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(target.CELL_BLOCKER) ||
                   (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(target.CELL_BLOCKER) &&
                   RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, target.CELL_BLOCKER)));

                bool checkWhetherTargetCellIsValidForJellyDestruction = false;

                // A wobbly jelly is hit only when its ingredient matches the booster cell's
                // ingredient.
                if (target.CELL_BLOCKER != IngredientBlockers.eWobblyJelly || (target.CELL_BLOCKER == IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX == target.CELL_INDEX)) {
                    checkWhetherTargetCellIsValidForJellyDestruction = true;
                }

                if (checkForValidCellToDestroy && checkWhetherTargetCellIsValidForJellyDestruction) {
                   // Invalid and item cells are never returned.
                   bool doesCellContainablocker = (target.CELL_TYPE != CellTypes.eInvalid && target.CELL_TYPE != CellTypes.eItem) ? true : false;
                    if (doesCellContainablocker) {
                        bool isCallContainAnyMatches = false;
                        // Cells already in the current match are left out unless
                        // includeMatchedCells is set. When m_matchedCells is null, nothing is
                        // added unless includeMatchedCells is set.
                        if (m_matchedCells != null && !m_matchedCells.Contains(target)) {
                            isCallContainAnyMatches = true;
                        }
                        if (isCallContainAnyMatches || includeMatchedCells)
                            boostedCells.Add(target);
                    }
                }

            }
        }
        return boostedCells;
    }

    /// <summary>
    /// Same rules as the diagonal version, but the walk runs straight along a row (left/right
    /// changes Y) or a column (top/bottom changes X).
    /// </summary>
    public List<RYCell> getCrossBoosterAffectedCells(RYCell cellContainingBooster, Positions direction, bool includeMatchedCells = false) {
        List<RYCell> boostedCells = new List<RYCell>();
        int range = cellContainingBooster.CELL_BOOSTER_RANGE;
        int num = 3;
        switch (range) {
            case 1:
                num = 3;
                break;
            case 2:
                num = 5;
                break;
            case 3:
                num = 7;
                break;
            case 4:
                num = 9;
                break;
        }
        num = num - 1;
        // For example, range 3 gives 7, then 6, then 3 cells in the given direction.
        for (int i = 0; i < num / 2; i++) {
            RYCell target                                       = null;
            if (direction == Positions.eLeft)                   target = getCellAtPosition(cellContainingBooster.X, cellContainingBooster.Y - 1 - i);
            else if (direction == Positions.eRight)             target = getCellAtPosition(cellContainingBooster.X, cellContainingBooster.Y + 1 + i);
            else if (direction == Positions.eTop)               target = getCellAtPosition(cellContainingBooster.X - 1 - i, cellContainingBooster.Y);
            else if (direction == Positions.eBottom)            target = getCellAtPosition(cellContainingBooster.X + 1 + i, cellContainingBooster.Y);
            if (target != null)
            {
                bool checkForValidCellToDestroy = (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(target.CELL_BLOCKER) ||
                                                (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(target.CELL_BLOCKER) &&
                                                RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, target.CELL_BLOCKER)));
                bool checkWhetherTargetCellIsValidForJellyDestruction = false;
                if (target.CELL_BLOCKER != IngredientBlockers.eWobblyJelly || (target.CELL_BLOCKER == IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX == target.CELL_INDEX)) {
                    checkWhetherTargetCellIsValidForJellyDestruction = true;
                }
                if (checkForValidCellToDestroy && checkWhetherTargetCellIsValidForJellyDestruction) {
                    bool doesCellContainablocker = (target.CELL_TYPE != CellTypes.eInvalid && target.CELL_TYPE != CellTypes.eItem) ? true : false;
                    if (doesCellContainablocker) {
                        bool isCallContainAnyMatches = false;
                        if (m_matchedCells != null && !m_matchedCells.Contains(target)) {
                            isCallContainAnyMatches = true;
                        }
                        if (isCallContainAnyMatches || includeMatchedCells)
                            boostedCells.Add(target);
                    }
                }
            }
        }
        return boostedCells;
    }

    /// <summary>
    /// Builds the bomb area by falling through from the highest range down to 1, so each range
    /// keeps every ring below it. Range 1 gives the 8 neighbours, 2 gives 12, 3 gives 16, 4 gives
    /// 20, and 5 gives 24, the full 5x5 square minus the centre. A range of 0 or less hits the
    /// default case and returns an empty list.
    /// </summary>
    public List<RYCell> getBomberBoosterAffectedCells(RYCell inCell) {
        List<RYCell> boostedCells = new List<RYCell>();
        int range = inCell.CELL_BOOSTER_RANGE;
        // Ranges above 5 are capped at 5, so the area never grows beyond 5x5.
        range = (range <= 5) ? range : 5;
        List<RYCell> bombCells = new List<RYCell>();
        switch (range) {
            case 5: {
                    RYCell cell1 = getCellAtPosition(inCell.X - 2, inCell.Y - 2);
                    RYCell cell2 = getCellAtPosition(inCell.X - 2, inCell.Y + 2);
                    RYCell cell3 = getCellAtPosition(inCell.X + 2, inCell.Y - 2);
                    RYCell cell4 = getCellAtPosition(inCell.X + 2, inCell.Y + 2);
                    if (cell1 != null) bombCells.Add(cell1);
                    if (cell2 != null) bombCells.Add(cell2);
                    if (cell3 != null) bombCells.Add(cell3);
                    if (cell4 != null) bombCells.Add(cell4);
                }
                // goto keeps the smaller rings. Removing it would leave holes in the pattern.
                goto case 4;
            case 4: {
                    RYCell cell1 = getCellAtPosition(inCell.X - 1, inCell.Y - 2);
                    RYCell cell2 = getCellAtPosition(inCell.X + 1, inCell.Y - 2);
                    RYCell cell3 = getCellAtPosition(inCell.X - 1, inCell.Y + 2);
                    RYCell cell4 = getCellAtPosition(inCell.X + 1, inCell.Y + 2);
                    if (cell1 != null) bombCells.Add(cell1);
                    if (cell2 != null) bombCells.Add(cell2);
                    if (cell3 != null) bombCells.Add(cell3);
                    if (cell4 != null) bombCells.Add(cell4);
                }
                goto case 3;
            case 3: {
                    RYCell cell1 = getCellAtPosition(inCell.X - 2, inCell.Y - 1);
                    RYCell cell2 = getCellAtPosition(inCell.X - 2, inCell.Y + 1);
                    RYCell cell3 = getCellAtPosition(inCell.X + 2, inCell.Y - 1);
                    RYCell cell4 = getCellAtPosition(inCell.X + 2, inCell.Y + 1);
                    if (cell1 != null) bombCells.Add(cell1);
                    if (cell2 != null) bombCells.Add(cell2);
                    if (cell3 != null) bombCells.Add(cell3);
                    if (cell4 != null) bombCells.Add(cell4);
                }
                goto case 2;
            case 2: {
                    RYCell cell1 = getCellAtPosition(inCell.X - 2, inCell.Y);
                    RYCell cell2 = getCellAtPosition(inCell.X + 2, inCell.Y);
                    RYCell cell3 = getCellAtPosition(inCell.X, inCell.Y - 2);
                    RYCell cell4 = getCellAtPosition(inCell.X, inCell.Y + 2);
                    if (cell1 != null) bombCells.Add(cell1);
                    if (cell2 != null) bombCells.Add(cell2);
                    if (cell3 != null) bombCells.Add(cell3);
                    if (cell4 != null) bombCells.Add(cell4);
                }
                goto case 1;
            case 1: {
                    RYCell cell1 = getCellAtPosition(inCell.X - 1, inCell.Y + 0);
                    RYCell cell2 = getCellAtPosition(inCell.X + 1, inCell.Y + 0);
                    RYCell cell3 = getCellAtPosition(inCell.X + 0, inCell.Y - 1);
                    RYCell cell4 = getCellAtPosition(inCell.X + 0, inCell.Y + 1);

                    RYCell cell5 = getCellAtPosition(inCell.X - 1, inCell.Y - 1);
                    RYCell cell6 = getCellAtPosition(inCell.X - 1, inCell.Y + 1);
                    RYCell cell7 = getCellAtPosition(inCell.X + 1, inCell.Y - 1);
                    RYCell cell8 = getCellAtPosition(inCell.X + 1, inCell.Y + 1);

                    if (cell1 != null) bombCells.Add(cell1);
                    if (cell2 != null) bombCells.Add(cell2);
                    if (cell3 != null) bombCells.Add(cell3);
                    if (cell4 != null) bombCells.Add(cell4);
                    if (cell5 != null) bombCells.Add(cell5);
                    if (cell6 != null) bombCells.Add(cell6);
                    if (cell7 != null) bombCells.Add(cell7);
                    if (cell8 != null) bombCells.Add(cell8);
                }
                break;
            default:
                break;
        }

        for (int i = 0; i < bombCells.Count; i++) {
            bool checkCondition = false;
            // Cells already matched are skipped. A null m_matchedCells makes the result empty.
            if (m_matchedCells != null && !m_matchedCells.Contains(bombCells[i])) {
                checkCondition = true;
            }
            if (checkCondition) {
                bool checkWhetherNotColoredBlockerOrRightTargetCell = (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bombCells[i].CELL_BLOCKER) ||
                        (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bombCells[i].CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(inCell.CELL_INDEX, bombCells[i].CELL_BLOCKER))) ? true : false;
                if (checkWhetherNotColoredBlockerOrRightTargetCell) {
                    bool checkForValidCellToDestroy = (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bombCells[i].CELL_BLOCKER) ||
                       (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(bombCells[i].CELL_BLOCKER) &&
                       RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(inCell.CELL_INDEX, bombCells[i].CELL_BLOCKER)));

                    bool checkWhetherTargetCellIsValidForJellyDestruction = false;

                    // A wobbly jelly survives unless its ingredient equals the bomb cell's
                    // ingredient.
                    if (bombCells[i].CELL_BLOCKER != IngredientBlockers.eWobblyJelly || (bombCells[i].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && inCell.CELL_INDEX == bombCells[i].CELL_INDEX)) {
                        checkWhetherTargetCellIsValidForJellyDestruction = true;
                    }

                    if (checkForValidCellToDestroy && checkWhetherTargetCellIsValidForJellyDestruction) {
                        // Invalid and item cells are never added, even when they pass the blocker
                        // checks.
                        if (bombCells[i].CELL_TYPE != CellTypes.eInvalid && bombCells[i].CELL_TYPE != CellTypes.eItem)
                            boostedCells.Add(bombCells[i]);
                    }
                }
            }
        }
        return boostedCells;
    }
    #endregion

    #region BASIC_GRID_CELLS_HELPERS

    /// <summary>
    /// True only when every grid cell and every large blocker has finished animating.
    /// </summary>
    bool allCellsAnimationCompleted() {
        bool isAnimationCompleted = true;
        for (int row = 0; row < m_GridRowCount; row++) {
            for (int col = 0; col < m_GridColumnCount; col++) {
                if (!m_cells[row, col].ANIMATION_COMPLETED) {
                    isAnimationCompleted = false;
                    // Setting row to the row count ends the outer loop once the first unfinished
                    // cell is found.
                    row = m_GridRowCount;
                    break;
                }
            }
        }

        // Large blockers are asked only after the grid cells are done, which saves that call when
        // the answer is already false.
        if (isAnimationCompleted) {
            isAnimationCompleted = mLargeBlockerObjectManager.allLargeBlockerCellsAnimationCompleted();
        }
        return isAnimationCompleted;
    }

    /// <summary>
    /// An empty list counts as completed.
    /// </summary>
    bool getCellsAnimationCompleted(List<RYCell> cells) {
        bool isAnimationCompleted = true;
        for (int col = 0; col < cells.Count; col++) {
            if (!cells[col].ANIMATION_COMPLETED) {
                isAnimationCompleted = false;
                break;
            }
        }
        return isAnimationCompleted;
    }

    /// <summary>
    /// Starts the next matched cell's pressed animation 0.1 seconds later. An index already at the
    /// last cell does nothing.
    /// </summary>
    IEnumerator nextPieceAnim(int index) {
        yield return new WaitForSeconds(0.1f);

        index++;
        if (index < m_matchedCells.Count) {
            m_matchedCells[index].playPressedAndMoved();
        }
    }

    /// <summary>
    /// After a short delay, a collected candy is handed to the last matched cell, and the first
    /// cell is emptied to eNone.
    /// </summary>
    IEnumerator candyMoveCompleted(bool isCandyCollected) {
        yield return new WaitForSeconds(0.1f);
        if (isCandyCollected) {
            //For candy collection
            m_matchedCells[m_matchedCells.Count - 1].collectedCandy();

            m_matchedCells[0].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
        }
        // The match ends once every plain matched cell has been chopped empty.
        yield return new WaitUntil(() => m_matchedCells.TrueForAll(cell => cell.CELL_TYPE != CellTypes.eNormal));
        StartCoroutine(finishCandyCollection(isCandyCollected));
    }

    /// <summary>
    /// The first matched cell holds the candy, and the path runs through every matched cell in
    /// match order. For an ingredient that is not a candy, only the completion coroutine runs, and
    /// it collects nothing.
    /// </summary>
    void candyMovementAfterMatch() {
        bool isCandyCollected = false;
        if (RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_matchedCells[0].CELL_INDEX)) {
            List<Vector3> pathVectors = new List<Vector3>();
            for (int i = 0; i < m_matchedCells.Count; i++) {
                pathVectors.Add(m_matchedCells[i].gameObject.transform.position);
            }

            bool isCandyBasket = false;
            if (m_matchedCells[m_matchedCells.Count - 1].CELL_TYPE == CellTypes.eBasket) {
                isCandyCollected = true;
                // Sorting order 21 draws the basket above the candy while it scales up to 1.5 over
                // 0.5 seconds.
                m_matchedCells[m_matchedCells.Count - 1].changeSortingOrder(21);
                m_matchedCells[m_matchedCells.Count - 1].playPressedAndMoved();
                m_matchedCells[m_matchedCells.Count - 1].scaleCandyBasket(Vector3.one * 1.5f, 0.5f);
                isCandyBasket = true;
            }

            // This callback runs when the move ends. The basket is restored to scale 1 at once.
            m_matchedCells[0].moveCandy(pathVectors, isCandyBasket, (bool val) => {
                RYCell lastCell = m_matchedCells[m_matchedCells.Count - 1];
                if (lastCell.CELL_TYPE == CellTypes.eBasket) {
                    lastCell.collectedCandy();
                    m_matchedCells[0].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                    lastCell.scaleCandyBasket(Vector3.one, 0);
                }
                else {
                    // The first cell's contents are copied into a temporary first, because the
                    // next step overwrites them before the last cell receives them. Together the
                    // steps swap the two cells.
                    RYCellDetails temp = new RYCellDetails();
                    temp.changeCellTypeTo(m_matchedCells[0].CELL_INDEX,
                        m_matchedCells[0].CELL_BLOCKER,
                        m_matchedCells[0].BLOCKER_STRENGTH,
                        m_matchedCells[0].CELL_BOOSTER_DATA);

                    m_matchedCells[0].changeCellTypeTo(lastCell.CELL_INDEX,
                        lastCell.CELL_BLOCKER,
                        lastCell.BLOCKER_STRENGTH,
                        lastCell.CELL_BOOSTER_DATA);

                    lastCell.changeCellTypeTo(temp);
                }

                StartCoroutine(candyMoveCompleted(false));
            });
        }
        else {
            StartCoroutine(candyMoveCompleted(isCandyCollected));
        }
    }
    #endregion
    #region SPECIAL_HELPERS

    /// <summary>
    /// The current tutorial is shown only when it is a moves tutorial. Blocker reminders are
    /// checked only when no tutorial is current.
    /// </summary>
    void showMovesTutorial() {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null) {
            RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            if (tutorial.TUTORIAL_TYPE == TutorialType.eMovesType) {
                RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            }
        }
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null) {
            CheckForReminderTutorials();
        }
    }

    void CheckForReminderTutorials() {
        // The fungus reminder is considered on every third consecutive move without fungus removal
        // (3, 6, 9 and so on), and never at 0.
        if (m_consecutiveMovesMadeWithoutFungusRemoval != 0 && m_consecutiveMovesMadeWithoutFungusRemoval % 3 == 0) {
            int fungusCount = PlayerPrefs.GetInt("has_cleared_fungus", 0);
            bool isFungusInPlay = false;
            for (int row = 0; row < m_GridRowCount; row++) {
                for (int col = 0; col < m_GridColumnCount; col++) {
                    if (m_cells[row, col].CELL_TYPE == CellTypes.eBreakableBlocker) {
                        if (m_cells[row, col].CELL_BLOCKER == Almevia.IngredientBlockers.eFungus) {
                            isFungusInPlay = true;
                            break;
                        }
                    }
                }
            }

            // Each reminder is shown at most twice across sessions. The stored count rises only
            // when the reminder actually became the current tutorial and was displayed.
            if (fungusCount < 2) {
                if (isFungusInPlay) {
                    RYTutorialManager.SharedInstance().SetBlockerRepetiveTutorial(IngredientBlockers.eFungus);

                    if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eBlockerReminderTutorial) {
                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        PlayerPrefs.SetInt("has_cleared_fungus", fungusCount + 1);
                    }
                }
            }
        }
        else if (m_adjcentWrongMatchForSpider) {
            bool isSpiderInPlay = false;
            for (int row = 0; row < m_GridRowCount; row++) {
                for (int col = 0; col < m_GridColumnCount; col++) {
                    if (m_cells[row, col].CELL_TYPE == CellTypes.eBreakableBlocker) {
                        // Any color-specific blocker counts here, although the reminder set below
                        // is for eRedPot.
                        if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(
                            m_cells[row, col].CELL_BLOCKER)) {
                            isSpiderInPlay = true;
                            break;
                        }
                    }
                }
            }

            int spiderCount = PlayerPrefs.GetInt("has_cleared_spider", 0);
            if (spiderCount < 2) {
                if (isSpiderInPlay) {
                    RYTutorialManager.SharedInstance().SetBlockerRepetiveTutorial(IngredientBlockers.eRedPot);
                    if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eBlockerReminderTutorial) {

                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

                        PlayerPrefs.SetInt("has_cleared_spider", spiderCount + 1);
                    }
                }
            }
        }

        // The mussel reminder is independent of the two branches above, so it can be checked on
        // the same move.
        if (m_adjecentWrongMatchForMussels) {
            bool isMusselInPlay = false;
            for (int row = 0; row < m_GridRowCount; row++) {
                for (int col = 0; col < m_GridColumnCount; col++) {
                    if (m_cells[row, col].CELL_TYPE == CellTypes.eBreakableBlocker) {
                        if (m_cells[row, col].CELL_BLOCKER == Almevia.IngredientBlockers.eMussels) {
                            isMusselInPlay = true;
                            break;
                        }
                    }
                }
            }

            int musselCount = PlayerPrefs.GetInt("has_cleared_mussel", 0);
            // Fires on every third consecutive move away from mussels, counting from 3.
            if ((m_consecutiveMovesMadeAwayFromMussels >= 3 && m_consecutiveMovesMadeAwayFromMussels % 3 == 0) && musselCount < 2) {
                if (isMusselInPlay) {
                    RYTutorialManager.SharedInstance().SetBlockerRepetiveTutorial(IngredientBlockers.eMussels);
                    if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eBlockerReminderTutorial) {

                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        PlayerPrefs.SetInt("has_cleared_mussel", musselCount + 1);
                    }
                }
            }
        }
    }

    //GRID_MATCH_HELPERS_METHOD
    public int TOTAL_CONSECUTIVE_MOVES_MADE_WITHOUT_FUNGUS_REMOVAL {
        get {
            return m_consecutiveMovesMadeWithoutFungusRemoval;
        }
        set {
            m_consecutiveMovesMadeWithoutFungusRemoval = value;
        }
    }

    /// <summary>
    /// Both cell flags always take the same value, and large blockers are updated too so the whole
    /// grid stays consistent.
    /// </summary>
    void setBlockerDestructionForCells(bool val) {
        for (int row = 0; row < m_GridRowCount; row++) {
            for (int col = 0; col < m_GridColumnCount; col++) {
                m_cells[row, col].ENABLE_BLOCKER_DESTRUCTION = val;
                m_cells[row, col].DISABLE_MULTIPLE_DESTRUCTION_PER_BLOCKER = val;
            }
        }
        mLargeBlockerObjectManager.setBlockerDestructionForAllBlockers(val);
    }

#if REPEAT_OF_RYGRIDMANAGER_CELL_FALL
    /// <summary>
    /// Snaps every cell back to its grid anchor, discarding any offset left by movement or
    /// animation.
    /// </summary>
    void resetAllCellsPositions() {
        for (int row = 0; row < m_GridRowCount; row++) {
            for (int col = 0; col < m_GridColumnCount; col++) {
                m_cells[row, col].transform.position = this.m_gridPositions[row, col].transform.position;
            }
        }
    }
#endif

    /// <summary>
    /// Spawns a tablecloth under the cell at (x, y). It does so only when this grid uses
    /// collectibles and the spot has none yet, so repeated calls do not stack tablecloths.
    /// </summary>
    public void SetTableCloth(int x, int y) {
        if (mCollectibleExistForCurrentGrid && m_collectiblesLayout[x, y] == null) {
            Vector3 pos = m_cells[x, y].transform.position;
            GameObject spawntable = Instantiate(p_collectible, pos, p_collectible.transform.rotation);
            if (RYUtilities.IsDeviceIPhoneX()) {
                // The scale follows m_baseHeight, with separate factors for iPhone X class
                // devices.
                spawntable.transform.localScale = new Vector3(0.8f * (m_baseHeight * 1.3098902f) / 1.5f, 0.8f * (m_baseHeight * 1.3398901f) / 1.5f, 1);
            }
            else {
                spawntable.transform.localScale = new Vector3(m_baseHeight * 1.2298901f / 1.5f, m_baseHeight * 1.2598901f / 1.5f, 1);
            }
            m_collectiblesLayout[x, y] = spawntable.GetComponent<RYCollectible>();
            m_collectiblesLayout[x, y].SetOrderInLayer(9);
            // The animation flag is true while a match is in progress and false otherwise, for
            // example when the tablecloth is placed during setup.
            if (m_matchedCells.Count > 0) {
                m_collectiblesLayout[x, y].SetAnimation(mTableClothAnimationPos[x, y], true);
            }
            else {
                m_collectiblesLayout[x, y].SetAnimation(mTableClothAnimationPos[x, y], false);
            }
            m_collectiblesLayout[x, y].setCollectible(mTableClothId, true);
            // Parented under the base holder, so it moves with the board.
            spawntable.transform.SetParent(mBaseHolder.transform);
        }
    }

    /// <summary>
    /// True if any matched cell, any cell in inCell, or inPickerCell sits on a tablecloth. It is
    /// always false when the grid has no collectibles or the tablecloth id is eInvalid.
    /// </summary>
    public bool HasTableCloth(int x, int y, List<RYCell> inCell = null, RYCell inPickerCell = null) {

        bool bHasCollectible = false;
        int row = 0, col = 0;
        // The matched cells are always checked, so m_matchedCells must not be null here.
        if (mCollectibleExistForCurrentGrid && mTableClothId != Collectibles.eInvalid) {
            for (int i = 0; i < m_matchedCells.Count; i++) {
                row = m_matchedCells[i].X;
                col = m_matchedCells[i].Y;

                if (m_collectiblesLayout[row, col] != null) {
                    bHasCollectible = true;
                    break;
                }
            }
            if (inCell != null) {
                for (int i = 0; i < inCell.Count; i++) {
                    row = inCell[i].X;
                    col = inCell[i].Y;

                    if (m_collectiblesLayout[row, col] != null) {
                        bHasCollectible = true;
                        break;
                    }
                }
            }

            if (inPickerCell != null) {
                row = inPickerCell.X;
                col = inPickerCell.Y;
                if (m_collectiblesLayout[row, col] != null) {
                    bHasCollectible = true;
                }
            }
        }
        return bHasCollectible;
    }
    #endregion

    /// <summary>
    /// Marks the kitchen activity done. The overlay is hidden only when the grid is busy and the
    /// caller asks for it.
    /// </summary>
    private void healthBarFillComplete(bool isHideOverlay) {
        m_kitchenActivityCompleted = true;
        bool isGotoWin = false;
        if (!isGotoWin) {
            if (m_isGridBusy) {
                if (isHideOverlay) {
                    hideOverlay();
                }
            }
            // The grid is freed only when dod is null.
            if(dod == null) {
                m_isGridBusy = false;
            }
        }
    }

    /// <summary>
    /// Snapshots each cell's ingredient, blocker, strength and booster data. A fresh array is made
    /// on every call, so an older snapshot is replaced rather than merged.
    /// </summary>
    public void saveIntialCellState() {
        m_intial_cells_state = new RYCellDetails[m_GridRowCount, m_GridColumnCount];
        for (int row = 0; row < m_GridRowCount; row++) {
            for (int col = 0; col < m_GridColumnCount; col++) {
                BoosterData boosterData = m_cells[row, col].CELL_BOOSTER_DATA;
                IngredientsType ingredientType = m_cells[row, col].CELL_INDEX;
                int blockerStrength = m_cells[row, col].BLOCKER_STRENGTH;
                IngredientBlockers blockerType = m_cells[row, col].CELL_BLOCKER;
                if (m_intial_cells_state[row, col] == null) {
                    m_intial_cells_state[row, col] = new RYCellDetails();
                }
                m_intial_cells_state[row, col].changeCellTypeTo(ingredientType, blockerType, blockerStrength, boosterData);
            }
        }
    }
}
