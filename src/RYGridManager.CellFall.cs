/*
 * Runs the color bomb booster and the motion of cells after a fall. useInGameBoosterColorBomb
 * pauses play and uses up one booster outside tutorials. It then gathers every cell sharing the
 * tapped cell's ingredient type, scores them, draws a line to each and strips their blockers. It
 * waits on cell animations before handing control back through recipeCompleted and the
 * chop-complete event. moveCellsToNewPosition_1 sends each cell along its path to its grid slot,
 * then starts afterCellFallActions. afterTileFallCalculation either collects last-row items and
 * calls preTileFallCalculations again, or settles the board and shuffles or respawns it when no
 * match is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using Almevia;

public partial class RYGridManager : MonoBehaviour 
{
    public IEnumerator useInGameBoosterColorBomb(RYCell inCell)
    {
        // Scrolling is set to 0 while the booster runs. It is set back to 2 at the end only when
        // more than three boosters are unlocked.
        RYGamePlayScreen gameScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        gameScreen.m_scrollController.SetScrollSensitivity(0.0f);
        bool canUserDoubleColorCandy = true;

        RYGamePlayer.SharedInstance().BoosterSelectedIngredient = inCell;
        // While tutorial 112 is shown, the bomb works only on the cell whose id equals the first
        // entry of the tutorial's MATCH_CELLS.
        if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 112)
            {
                if(this.getIdByIndex(inCell.X,inCell.Y) == Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0]))
                    canUserDoubleColorCandy = true;
                else
                    canUserDoubleColorCandy = false;
            }
        }
        
        // Candy cells, non-interactable cells and a tutorial-refused cell end the method here. In
        // those cases the board state, inventory and score are left untouched.
        if (isIntractableCell(inCell) && canUserDoubleColorCandy && inCell.CELL_TYPE != Almevia.CellTypes.eCandies)
        {
            // mInGameBoosterUsageDone stays false and the grid stays in ePause until the end of
            // the sequence below.
            mInGameBoosterUsageDone = false;
            mGridGamePlayState = Almevia.GridGamePlayState.ePause;

            RYSoundManager.SharedInstance().StopLoopedSFX();

            RYGamePlayScreen recipeUI = ((Component)RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene)).gameObject.GetComponent<RYGamePlayScreen>();

            //consume the booster item from the user inventory 
            if(!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
            {
                // The count is clamped at zero, so a count of 0 becomes -1 and is stored back as 0
                // instead of going negative.
                int boosterCount = RYUserConfigManager.SharedInstance ().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eColorBomb);
                boosterCount = boosterCount - 1;
                boosterCount = (boosterCount >= 0) ? boosterCount : 0;
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eColorBomb,boosterCount,true);

                //update analytics details for booster sink
                RYAnalyticsEventManager.SharedInstance().BoosterSinks(RYGamePlayer.SharedInstance().CURRENT_LEVEL, Almevia.VirtualPurchaseItems.eColorBomb);
                RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(Almevia.VirtualPurchaseItems.eColorBomb, 1);
            }

            RYGameSceneManager.SharedInstance().OnColorUserd();
            RYGamePlayer.SharedInstance().updateInGameBoosterDetails(Almevia.VirtualPurchaseItems.eColorBomb);
            hideBoosterUsageUI();
            recipeUI.updateInGameBoosterCount();

            RYGamePlayer.SharedInstance().updateScoreForInGameBooster(Almevia.VirtualPurchaseItems.eColorBomb);
			
			// Every cell is put back to its idle animation before the bomb plays.
			for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    m_cells[i,j].playCellAnimation(Almevia.CellAnimations.eIdle,true);
                }
            }
            
            // The hint callback runs once and is then cleared so a later use will not fire it
            // again.
            if (mColorBoosterUsageHint != null)
            {
                mColorBoosterUsageHint();
                mColorBoosterUsageHint = null;
            }
            
            setTopGradientVisiblity(true);
            mCanBunnyMove = true;
            mCanHoneyMove = true;
            // The spinning bomb sprite sits over the tapped cell at half of m_baseHeight. It turns
            // -360 degrees every 0.8 seconds, looping without end until it is hidden after the 0.5
            // + 0.7 second wait further down.
            GameObject colorBombNode = (GameObject)Instantiate(p_colorCandy, Vector3.zero, Quaternion.identity);
            colorBombNode.transform.SetParent(m_currentGrid.transform);
            colorBombNode.transform.position = inCell.transform.position;

            colorBombNode.transform.localScale = new Vector3 ((m_baseHeight /2), (m_baseHeight /2), 0);

            colorBombNode.transform.DORotate(new Vector3(0,0,-360),0.8f,RotateMode.Fast).SetLoops(-1).SetRelative();
            
            inCell.enteredPressedState();
            RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();

            //play some effect here and continue to blast the items
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_color_blaster, false, 0.0f, 1.0f, 1.0f);
            m_intial_cells_state = null;
            m_isGridBusy = true;

            // Every target is picked by this ingredient type, not by board position.
            Almevia.IngredientsType lastCellIndex = inCell.CELL_INDEX;
            RYCell lastcell = null;
            // tmpCellList holds every target and drives scoring and clearing. tmpCellListCombo
            // keeps only targets without a blocker, and those alone fill the booster meter.
            List<RYCell> tmpCellList = new List<RYCell>();
            List<RYCell> tmpCellListCombo = new List<RYCell>();
            tmpCellList.Add(inCell);

            if (inCell.CELL_BLOCKER == Almevia.IngredientBlockers.eNone)
                tmpCellListCombo.Add(inCell);
            // The tapped cell's own booster gets the same highlight pass as every other target.
            getBoosterHighlightedCells(inCell, inCell.CELL_BOOSTER);
            lastcell = inCell;

            RYGameSceneManager.SharedInstance().PostMatch(lastcell.CELL_INDEX, 1);

            for(int i =0; i < m_GridRowCount; i++)
            {
                for(int j =0; j < m_GridColumnCount; j++)
                {
                    // The scan also finds inCell itself, but the inequality check below keeps it
                    // from being added twice. Crates, monsters, plants, crab crates, jelly and
                    // jumping bunnies of the same ingredient are left out.
                    if (m_cells[i, j].CELL_INDEX == lastCellIndex &&
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eCrate &&
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eChocolateMonster &&
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eJumpingMonster &&
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.ePlant && 
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eCrabCrate && 
                        m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eJelly && 
						m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eJumpingBunny)
                    {
                        lastcell = m_cells[i, j];
                        if (lastcell != inCell)
                        {
                            getBoosterHighlightedCells(m_cells[i, j], m_cells[i, j].CELL_BOOSTER);
                            tmpCellList.Add(m_cells[i, j]);

							if (lastcell.CELL_BLOCKER == Almevia.IngredientBlockers.eNone)
	                            	tmpCellListCombo.Add(m_cells[i, j]);
                        }                        
                    }
                }
            }

            fillBoosterMeter(tmpCellListCombo);

            // This one total drives the recipe progress, environment health, the score shown over
            // the tapped cell and the remaining hit points.
            int totalScore = getScore(tmpCellList);

            RYGamePlayer.SharedInstance().updateInGameBoosterCount();

            m_allMoveEffectsCompleted = false;
            m_kitchenActivityCompleted = false;
            RYGamePlayer.SharedInstance().updateRecipeCompletedInThisTurn(totalScore);

            RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint (totalScore, 0.0f, 1, false, true);

            animateScoreValueOnIngredient(totalScore, inCell.CELL_INDEX, inCell.transform.position);

            RYGamePlayer.SharedInstance().updateRemainingHitPoints(totalScore);

            if(HasTableCloth(0,0,tmpCellList))
                this.mCanSpredTablelCloth = true;

            // The copy lets tmpCellList keep inCell at index 0 for clearing. The copy drops it, so
            // that, say, 6 targets give totalCount 6 but only 5 lines and 5 remaining cells.
            List<RYCell> remainingCells = new List<RYCell>(tmpCellList);
            int totalCount = remainingCells.Count;
            if (remainingCells != null && remainingCells.Count > 0)
            {
                remainingCells.RemoveAt(0);
            }

            if (remainingCells != null)
            {

                // Lines are drawn and cells handled in the order returned by shuffleTheList, not
                // in grid scan order.
                remainingCells = shuffleTheList(remainingCells);
                for (int i = 0; i < remainingCells.Count; i++)
                {
                    // One pooled line per remaining cell runs from the bomb to that cell over 2
                    // seconds, with applyPressedState passed as its callback.
                    RYColorBombLine newColorBombLine = m_piecesMechanism.getAvailableColorBombLine();

                    if (i < remainingCells.Count)
                    {
                        newColorBombLine.playAnimation(inCell.transform.position, remainingCells[i].transform.position, 2f, remainingCells[i],
                            applyPressedState, true);
                    }
                }
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < remainingCells.Count; i++)
                {
                    remainingCells[i].shakeIngredient();
                }

                yield return new WaitForSeconds(0.7f);
                colorBombNode.SetActive(false);

                // inCell gets the full target count, inCell included.
                inCell.colorBomberAction(totalCount);
                for (int i = 0; i < remainingCells.Count; i++)
                {
                    // brokeBlockers reads CELL_BLOCKER before changeCellTypeTo sets it to eNone.
                    // Reversing the two steps would record eNone instead of honey or ice.
                    if (remainingCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eHoney)
                    {
                        mIsVirtualItemUsed = true;
                        remainingCells[i].CollectHoney(remainingCells[i].X, remainingCells[i].Y);
                        RYGamePlayer.SharedInstance().brokeBlockers(remainingCells[i].CELL_BLOCKER);
                    }
                    if (remainingCells[i].CELL_BLOCKER == Almevia.IngredientBlockers.eIceCube)
                    {
                        RYGamePlayer.SharedInstance().brokeBlockers(remainingCells[i].CELL_BLOCKER);
                    }
                    // Non-glaze cells keep their ingredient, booster and booster range but lose
                    // their blocker.
                    if (remainingCells[i].CELL_TYPE != Almevia.CellTypes.eGlaze)
                    {
                        remainingCells[i].changeCellTypeTo(remainingCells[i].CELL_INDEX, Almevia.IngredientBlockers.eNone, 0,
                            remainingCells[i].CELL_BOOSTER, remainingCells[i].CELL_BOOSTER_RANGE);
                    }
                }


                // Each target fires its action 0.01 seconds after the one before, which staggers
                // the blast along the order of the reordered list.
                for (int i = 0; i < remainingCells.Count; i++)
                {
                    lastcell = remainingCells[i];
                    getBoosterHighlightedCells(remainingCells[i], remainingCells[i].CELL_BOOSTER);
                    lastcell.colorBomberAction(totalCount);
                    yield return new WaitForSeconds(0.01f);
                }

                for (int i = 0; i < remainingCells.Count; i++)
                {
                    remainingCells[i].stopAnimations();
                }

                if (lastcell != null)
                {
                    // The wait is for the last processed cell, then the bomb cell, then every
                    // remaining cell, plus a 0.4 second pause before clearing.
                    yield return new WaitUntil(() => {
                        bool val = true;
                        return  lastcell.ANIMATION_COMPLETED == val;
                    });
                    yield return new WaitUntil(() => inCell.ANIMATION_COMPLETED == true);
                    yield return new WaitUntil(() => getCellsAnimationCompleted(remainingCells) == true);
                    yield return new WaitForSeconds(0.4f);

                    for (int i = 0; i < tmpCellList.Count; i++)
                    {
                        tmpCellList[i].clearAffectedCells();
                    }
                    // Cells gathered in m_boosterSelectedCells are cleared as well.
                    if (m_boosterSelectedCells != null)
                    {
                        for (int i = 0; i < m_boosterSelectedCells.Count; i++)
                        {
                            m_boosterSelectedCells[i].clearAffectedCells();
                        }
                    }

                    // After clearing, the code waits again until lastcell and then every cell on
                    // the grid have finished animating.
                    yield return new WaitUntil(() => lastcell.ANIMATION_COMPLETED == true);
                    yield return new WaitUntil(() => allCellsAnimationCompleted() == true);

                    for (int i = 0; i < m_GridRowCount; i++)
                    {
                        for (int j = 0; j < m_GridColumnCount; j++)
                        {
                            Almevia.IngredientBlockers blocker = m_cells[i, j].CELL_BLOCKER;
                            // All six counter-blocker kinds, moving, normal, stagnant and their
                            // colored variants, are reset to idle.
                            if (blocker == Almevia.IngredientBlockers.eMovingCounterBlocker ||
                                blocker == Almevia.IngredientBlockers.eNormalCounterBlocker ||
                                blocker == Almevia.IngredientBlockers.eStagnantCounterBlocker ||
                                blocker == Almevia.IngredientBlockers.eColorMovingCounterBlocker ||
                                blocker == Almevia.IngredientBlockers.eColorNormalCounterBlocker ||
                                blocker == Almevia.IngredientBlockers.eColorStagnantCounterBlocker)
                            {
                                m_cells[i, j].playCellAnimation(Almevia.CellAnimations.eIdle, true);
                            }
                        }
                    }

                    m_IsNeutralJellyActive = true;
                    recipeCompleted();
                    setBlockerDestructionForCells(true);
                    // The 1.5 second wait comes before the last clear of inCell, the chop-complete
                    // event and the return to ePause's opposite, ePlay.
                    yield return new WaitForSeconds(1.5f);

                    if (inCell != null)
                    {
                        inCell.clearAffectedCells();
                    }

                    GameEventManager.Instance.onEventChopAnimationComplete ();
                    mGridGamePlayState = Almevia.GridGamePlayState.ePlay;
                    mIsVirtualItemUsed = false;
                }
            }
            // The booster is deselected and usage marked done whether or not the animation branch
            // above ran.
            recipeUI.deselectInGameBooster(InGameUIDisplay.eColorBomb);
            mInGameBoosterUsageDone = true;
            if (gameScreen.UnlockedBoosters.Count > 3)
            {
                gameScreen.m_scrollController.SetScrollSensitivity(2.0f);
            }
        }
    }
    public bool finishedColorCandyAnimatin = false;

	/// <summary>
	/// Each cell is snapped to the grid position at its own X and Y. A cell's X and Y can differ
	/// from the array slot it sits in.
	/// </summary>
	void changeLayerCellPositionsAfterFall()
	{
		//update cell positions based on their grid position
		for (int i = 0; i < m_GridRowCount; i++)
		{
			for (int j = 0; j < m_GridColumnCount; j++)
			{
				int row = m_cells [i, j].X;
				int col = m_cells [i, j].Y;
				m_cells [i, j].transform.position = m_gridPositions [row, col].transform.position;
			}
		}
	}

    IEnumerator moveCellsToNewPosition_1()
    {
        // The gap between grid slots [0,0] and [1,0] is one row step. Every cell's move uses it.
        float distBetCell = Vector3.Distance(m_gridPositions[0, 0].transform.position, m_gridPositions[1, 0].transform.position);

        // Rows are started from the highest index down to row 0.
        for (int i = m_GridRowCount - 1; i >= 0; --i)
        {
            int tilesMoving = 0;
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (!RYGridConfigManger.Instance().IsPortalCellsAvailable())
                {
                    // A null path means the cell is not moving, so it neither counts nor moves.
                    List<Vector3> pathToDestination = getPathByGridIds(m_cells[i, j].getPathIds());
                    if (pathToDestination != null)
                    {
                        tilesMoving++;

                        // The cell's own slot is added when the path does not already end there,
                        // so every moving cell lands on the slot it now belongs to.
                        if (pathToDestination[pathToDestination.Count - 1] != m_gridPositions[i, j].transform.transform.position)
                        {
                            pathToDestination.Add(m_gridPositions[i, j].transform.transform.position);
                        }
                        m_cells[i, j].moveCellTo(pathToDestination, distBetCell);
                    }
                }
                else {
                    List<Vector3> pathToDestination = getPathByGridIds(m_cells[i, j].getPathIds());
                    List<CellPortalType> pathPortalType = getPortalExistsByGridIds(m_cells[i, j].getPathIds());
                    if (pathToDestination != null)
                    {
                        tilesMoving++;

                        if (pathToDestination[pathToDestination.Count - 1] != m_gridPositions[i, j].transform.transform.position)
                        {
                            pathToDestination.Add(m_gridPositions[i, j].transform.transform.position);
                            // The portal type of the same slot is added next to the extra point,
                            // keeping the position and portal lists the same length.
                            pathPortalType.Add(m_portalCells[i, j].PORTAL_TYPE);
                        }
                        
                        m_cells[i, j].moveCellTo(pathToDestination, pathPortalType, distBetCell);
                    }
                }
            }
            // Without portals, each row that had moving cells waits kPointZeroFiveSeconds before
            // the next row starts. With portals, all rows start together.
            if (!RYGridConfigManger.Instance().IsPortalCellsAvailable() && tilesMoving > 0)
                yield return Almevia.RYConstants.kPointZeroFiveSeconds;
        }
        // The move counts as finished once row 0 has no cell still moving.
        yield return new WaitUntil(() => !cellsMovingInRow(0));

        saveIntialCellState();
        int levelNumber = RYTutorialDetailsManager.SharedInstance().GetLevelNumberForTutorial(Almevia.UserInterface.UserInterfaceStates.GameScene, 350);
        // The extra 2.2 seconds applies only on the tutorial level with a live tutorial and
        // exactly one move made.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == levelNumber && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null &&
            RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE != 0 && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE < 2)
        {
            yield return new WaitForSeconds(2.2f);
        }

        // Unused assets are unloaded every 100 moves, or every 5 on low-end devices. On a low-end
        // device move 10 unloads, while elsewhere only moves 100, 200 and so on do.
        int intervalForUnloadingUnusedResources = 100;
        if (RYUtilities.IS_LOW_END)
        {
            intervalForUnloadingUnusedResources = 5;
        }
        if ((RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE % intervalForUnloadingUnusedResources) == 0 && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
        {
            Resources.UnloadUnusedAssets();
        }

        StartCoroutine(afterCellFallActions());
    }

    /// <summary>
    /// The value returned by displayEncouragementText is not used here. afterTileFallCalculation
    /// does its own timing.
    /// </summary>
    public void postCellFallActions()
    {
        float enCou = displayEncouragementText();
        StartCoroutine(afterTileFallCalculation());
    }

    public void resetAllCellsPositions()
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                // The grid position is looked up from the cell's X and Y, not from the loop
                // indices.
                m_cells[i, j].transform.position = m_gridPositions[m_cells[i, j].X, m_cells[i, j].Y].transform.position;
            }
        }
    }

    public IEnumerator afterTileFallCalculation()
    {
        int levelNumber = RYTutorialDetailsManager.SharedInstance().GetLevelNumberForTutorial(Almevia.UserInterface.UserInterfaceStates.GameScene, 350);
        // Positions are snapped first so every check below sees settled cells.
        resetAllCellsPositions();

        // When items reach the last row they are collected, the state is saved and
        // preTileFallCalculations runs again. The settling steps below do not run in that case.
        if (isAnyItemIsInLastRow())
        {
            if (RYGridConfigManger.Instance().IsPortalCellsAvailable())
                yield return Almevia.RYConstants.kPointFiveSeconds;

            collectItemsInLastRow();
            saveIntialCellState();
            preTileFallCalculations();
        }
        else
        {
            float enCou = displayEncouragementText();
            // Play resumes only after the encouragement text's own duration has passed.
            yield return new WaitForSeconds(enCou);

            RYGameSceneManager.SharedInstance().RUNNING_GRID_ANIMATION = false;
            m_allMoveEffectsCompleted = true;
            hideOverlay();
            animateBoosterUsageHint();
            triggerFilledBoosterMeters();
            RYGamePlayer.SharedInstance().m_itemsFalling = false;

            // On the tutorial level the first two moves go straight on even with no match, so the
            // board is not shuffled during the tutorial; nor once the goals are met, as the level's
            // end then clears the board (a shuffle would run over the cleared cells).
            if (isMatchAvailable() || RYGamePlayer.SharedInstance().isGoalCleared() || (RYGamePlayer.SharedInstance().CURRENT_LEVEL == levelNumber && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE <= 2))
            {
                // postCellFallComplete is set true only on this path. The shuffle and respawn
                // paths leave it as it was.
                postCellFallComplete = true;
                m_isCellsFalling = false;
            }
            else
            {
                // isMatchPossibleByShufflingBoard returns eNone when no shuffle can make a match,
                // and the board then gets a new set of cells instead.
                Almevia.IngredientsType matchAvailable = isMatchPossibleByShufflingBoard();
                if (matchAvailable != Almevia.IngredientsType.eNone)
                {
                    StartCoroutine(shuffleTheGrid(matchAvailable));
                    // The shuffle coroutine runs separately. This waits only until
                    // m_boardShuffling turns true, and m_isCellsFalling is not cleared on this
                    // path.
                    yield return new WaitUntil(() => m_boardShuffling == true);
                }
                else
                {
                    StartCoroutine(newSetOfCellSpawnAnimation());
                    m_isCellsFalling = false;
                }
            }
        }
    }
}
