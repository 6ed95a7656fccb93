/*
 * Runs the grid's per-frame timers and drives its hints, tutorial highlighting, track rotation and
 * a few one-shot effects, all reading and writing the shared grid state: m_cells, the row and
 * column counts, m_isGridBusy, postCellFallComplete and the hint and table-cloth timers. Update
 * counts the hint and table-cloth timers down only while the grid is loaded, idle and settled, and
 * starts the effect once a timer is spent and no blocking tutorial is pending. Hints come from
 * getHintByTree-style scans: each builds row-major boolean masks of where each ingredient sits and
 * passes them to FloodFillingAlgo.AvailableMatch, mapping the returned ids back to cells.
 * moveOnTrack animates cells along their tracks and, after a short tween, shifts each track's
 * contents by one place with wrap-around. It then saves cell state and calls
 * preTileFallCalculations, in that order.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Almevia;

public partial class RYGridManager : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of the empty tween in moveOnTrack; cell data is only rotated when that
    /// tween completes, so this sets how long cells travel along the path before their contents are
    /// reassigned.
    /// </summary>
    const float LAST_CELL_MOVE_DURATION_ON_TRACK = 0.3f;

    /// <summary>
    /// Shows a text popup at a fixed point below the grid centre (y -2.4) unless the level-complete
    /// screen is already up. The shared player's encouragement flag and the move count are written
    /// before the null check on the pooled effect, so they are set even when no effect object is
    /// free and nothing is drawn.
    /// </summary>
    public void AnimateTextEffect(string s, AudioClips soundToPlay)
    {
        if (!(RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN))
        {
            RYTextEffect displayEffect = m_piecesMechanism.getAvailableTextEffect();
            RYGamePlayer.SharedInstance().IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE = true;
            RYGamePlayer.SharedInstance().MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN = RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE;
            if (displayEffect != null)
            {
                displayEffect.displayEffect(
                    s,
                    new Vector3(0.0f, -2.4f, 0.0f),
                    soundToPlay);
            }
        }
    }
    /// <summary>
    /// Shakes the grid parent for 0.5 s with the given strength on each axis, 10 vibrations and
    /// zero randomness; on completion the position is set back to GRID_CENTER_POINT, so drift left
    /// by one shake does not carry into the next.
    /// </summary>
    public void shakeGrid(float xOffset, float yOffset)
    {
        m_currentGridParent.transform.DOShakePosition(0.5f, new Vector3(xOffset, yOffset), 10, 0f).OnComplete(() => m_currentGridParent.transform.position = GRID_CENTER_POINT);
    }
    private void idlePlay()
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
            }
        }
    }
    /// <summary>
    /// Switches one cell onto the masking shader held by the display manager singleton; moveOnTrack
    /// does the same switch inline for the cells it moves.
    /// </summary>
    private void changeShader(RYCell cell)
    {
        cell.changeShader(RYCellDisplayManager.SharedInstance().getMaskingShader());
    }
    #region RYTutorial
    /// <summary>
    /// Resolves the current tutorial's MATCH_CELLS ids into cells, then visits every grid position.
    /// Entry-portal cells not in that list are dimmed with eInActive and dropped to sorting order
    /// 5, entry-portal cells in the list bounce, and every non-entry-portal cell bounces. With no
    /// current tutorial or no match cells, nothing changes; resrPortalForTutorial undoes the
    /// effect.
    /// </summary>
    public void animatePortalForTutorial()
    {
        // MATCH_CELLS holds boxed ids, hence the Convert.ToInt32 calls below; a missing tutorial
        // yields null, which the following check uses to skip all work.
        List<object> matchCells = (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null ? null : RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS);
        List<RYCell> list = new List<RYCell>();
        if (matchCells != null)
        {
            for (int index = 0; index < matchCells.Count; index++)
            {
                // Ids are split back into row and column with the same scheme getIdByIndex
                // produces elsewhere in this class.
                int rows = getRowIndexById(Convert.ToInt32(matchCells[index]));
                int coloumns = getColumnIndexById(Convert.ToInt32(matchCells[index]));
                list.Add(m_cells[rows, coloumns]);
            }
            for (int rows = 0; rows < m_GridRowCount; rows++)
            {
                for (int columns = 0; columns < m_GridColumnCount; columns++)
                {
                    if (m_portalCells[rows, columns].PORTAL_TYPE == CellPortalType.eEntry)
                    {
                        if (!(list.Contains(m_cells[rows, columns])))
                        {
                            m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f);
                            m_cells[rows, columns].changeSortingOrder(5);
                        }
                        else
                        {
                            m_cells[rows, columns].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
                        }
                    }
                    else
                    {
                        m_cells[rows, columns].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Puts every cell back to a looping idle animation at sorting order 14 and lowers the black
    /// overlay, whichever cells the portal highlight had touched.
    /// </summary>
    public void resrPortalForTutorial()
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                m_cells[rows, columns].playCellAnimation(CellAnimations.eIdle, true, 1.0f);
                m_cells[rows, columns].changeSortingOrder(14);
            }
        }
        AlterBlackOverlyOrderForTutorial(false);
    }
    /// <summary>
    /// Uses mTrackLayout, indexed by cell id, to tell track cells from the rest: an entry above
    /// zero marks a track cell, which bounces, while zero or below dims the cell and drops it to
    /// sorting order 5. The track visuals are then set to order 7.
    /// </summary>
    public void animateTrackForTutorial()
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                var trackIndex = getIdByIndex(rows, columns);
                if (mTrackLayout[trackIndex] <= 0)
                {
                    m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f);
                    m_cells[rows, columns].changeSortingOrder(5);
                }
                else
                {
                    m_cells[rows, columns].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
                }
            }
        }
        mTrackManager.changeTrackSortingOrder(7);
    }
    /// <summary>
    /// Resets every cell to idle at sorting order 14, lowers the overlay and sets the track order
    /// to 7, the same value animateTrackForTutorial applies.
    /// </summary>
    public void resrTrackForTutorial()
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                m_cells[rows, columns].playCellAnimation(CellAnimations.eIdle, true, 1.0f);
                m_cells[rows, columns].changeSortingOrder(14);
            }
        }
        AlterBlackOverlyOrderForTutorial(false);
        mTrackManager.changeTrackSortingOrder(7);
    }
    #endregion
    /// <summary>
    /// Yielding the nested enumerator makes this coroutine wait until handlePreUpdates finishes for
    /// the cell, then pause one more second before its caller resumes.
    /// </summary>
    IEnumerator MagicWandAction(RYCell inCell)
    {
        yield return handlePreUpdates(inCell);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Gets the ids around the star cell from GetSurroundingCells, bounded by the grid size, and
    /// turns them into cells. It plays each cell's eaten animation one at a time, starting the next
    /// only after the current cell reports DONE_WITH_EATEN_ANIMATION, then waits one second. A cell
    /// whose flag never turns true holds the coroutine at that wait.
    /// </summary>
    IEnumerator pushStarAdjcentCells(RYCell starCell)
    {
        List<int> adjacentCellIndexs = GetSurroundingCells(getIdByIndex(starCell.X, starCell.Y), m_GridRowCount, m_GridColumnCount);
        List<RYCell> adjacentCells = new List<RYCell>();

        for (int indexOfIndex = 0; indexOfIndex < adjacentCellIndexs.Count; indexOfIndex++)
        {
            int index = adjacentCellIndexs[indexOfIndex];
            int row = getRowIndexById(index);
            int column = getColumnIndexById(index);
            adjacentCells.Add(m_cells[row, column]);
        }

        for (int indexOfCell = 0; indexOfCell < adjacentCells.Count; indexOfCell++)
        {

            adjacentCells[indexOfCell].playCellAnimation(CellAnimations.eEaten, false);
            // The lambda captures indexOfCell, but the loop cannot advance while the wait is
            // pending, so on every check the index still refers to the cell whose animation just
            // started.
            yield return new WaitUntil(() => adjacentCells[indexOfCell].DONE_WITH_EATEN_ANIMATION == true);
        }

        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Copies the details of every normal cell in row-major order, switching each grid cell to
    /// eBlancingEntity right after copying it, so the copies keep the original ingredient. The
    /// copies are then split into runs of consecutive equal INGREDIENT_TYPE. The run count
    /// initialises mMagicBowlAlgo, and if that algorithm forms more clusters than runs, it is asked
    /// to merge down to the run count.
    /// </summary>
    void testAlgo()
    {
        List<RYCellDetails> inputData = new List<RYCellDetails>();
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int coloumns = 0; coloumns < m_GridColumnCount; coloumns++)
            {
                if (m_cells[rows, coloumns].CELL_TYPE == CellTypes.eNormal)
                {
                    RYCellDetails tempData = new RYCellDetails();
                    tempData.changeCellTypeTo(m_cells[rows, coloumns].CELL_INDEX, m_cells[rows, coloumns].CELL_BLOCKER, m_cells[rows, coloumns].BLOCKER_STRENGTH, new BoosterData(m_cells[rows, coloumns].CELL_BOOSTER, m_cells[rows, coloumns].CELL_BOOSTER_RANGE));
                    tempData.setCoOrdinatesOfCell(rows, coloumns);
                    inputData.Add(tempData);
                    m_cells[rows, coloumns].changeCellTypeTo(IngredientsType.eBlancingEntity, m_cells[rows, coloumns].CELL_BLOCKER, m_cells[rows, coloumns].BLOCKER_STRENGTH, m_cells[rows, coloumns].CELL_BOOSTER_DATA);
                }
            }
        }
        List<List<RYCellDetails>> eachIngredientTypeData = new List<List<RYCellDetails>>();
        var tempStartindex = 0;
        var tempCountIndex = 0;
        // Example with types A, A, B: at index 0 the count becomes 1 and the next type matches; at
        // index 1 the count becomes 2 and the next type differs, so range (0, 2) is added and the
        // start moves to 2 with the count at 0.
        for (int index = 0; index < inputData.Count - 1; index++)
        {
            tempCountIndex++;
            if (inputData[index].INGREDIENT_TYPE != inputData[index + 1].INGREDIENT_TYPE)
            {
                eachIngredientTypeData.Add(inputData.GetRange(tempStartindex, tempCountIndex));
                tempStartindex = index + 1;
                tempCountIndex = 0;
            }
        }
        // The loop stops one short of the end because it compares each item with the next, so the
        // final run gets +1; in the A, A, B example this adds range (2, 1).
        eachIngredientTypeData.Add(inputData.GetRange(tempStartindex, tempCountIndex + 1));
        mMagicBowlAlgo.Initialization(eachIngredientTypeData.Count, this);
        var clustersFormed = mMagicBowlAlgo.TotalClustersFormed();
        if (clustersFormed > eachIngredientTypeData.Count)
        {
            mMagicBowlAlgo.MergeClusters(eachIngredientTypeData.Count, this);
        }
    }

    #region RYGRIDMENUPLAYLOGIC
    /// <summary>
    /// Scans m_MusselsCells and stops at the first one whose BLOCKER_STRENGTH is not 1. If the list
    /// is non-empty and the scan reached its end, every mussel is at strength 1 and they are all
    /// collected; otherwise, including when the list is empty, HoneyAction runs instead.
    /// </summary>
    public void CollectMussels()
    {
        int countOfActiveMussels = 0;
        for (countOfActiveMussels = 0; countOfActiveMussels < m_MusselsCells.Count; countOfActiveMussels++)
        {
            if (m_MusselsCells[countOfActiveMussels].BLOCKER_STRENGTH != 1)
            {
                break;
            }
        }
        if (m_MusselsCells.Count > 0 && countOfActiveMussels == m_MusselsCells.Count)
        {
            for (int index = 0; index < m_MusselsCells.Count; index++)
            {
                m_MusselsCells[index].MusselCollectionAnimation();
            }
            // Cell state is saved, then the list is cleared so the same mussels cannot be
            // collected again, and only then does the fall calculation start.
            saveIntialCellState();
            m_MusselsCells.Clear();
            preTileFallCalculations();
        }
        else
        {
            HoneyAction();
        }
    }
    #endregion

    /// <summary>
    /// Runs once per frame: counts down the rat chattering wait, paces the level 2 and 3 tutorial
    /// prompt, counts down and fires the hint, and drives the table-cloth timer while a table-cloth
    /// collectible is set.
    /// </summary>
    public void Update()
    {
        // Check and reduce up the wait time for rat chattering
        if (mRatChatteringTimeRemaining > 0)
        {
            mRatChatteringTimeRemaining -= Time.deltaTime;
        }

        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 || (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3))
        {
            if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null)
            {
            }
            // recipeLeft is true as soon as any recipe goal still has a count above zero.
            var ggoals = RYGamePlayer.SharedInstance().GOAL_DETAILS;
            var recipeLeft = false;
            for (int i = 0; i < ggoals.Count; i++)
            {
                if (ggoals[i].GOAL_TYPE == GoalType.eRecipe && ggoals[i].COUNT > 0)
                {
                    recipeLeft = true;
                    break;
                }
            }

            // This timer counts down on every frame of levels 2 and 3 and refills to
            // mWaitTimeForTutorials when it runs out. On level 2 the generic gameplay tutorial is
            // therefore re-shown at that interval while a recipe goal remains and the grid is not
            // busy.
            mTutorialWaitTime -= Time.deltaTime;
            if (mTutorialWaitTime <= 0)
            {
                mTutorialWaitTime = mWaitTimeForTutorials;
                if (recipeLeft && RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 && !m_isGridBusy)
                {
                    if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eGenericGamePlay)
                    {
                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    }
                }
                else if (!recipeLeft && RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2)
                {
                }
                else if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
                {
                }
            }
        }
        #region RYHintLogic
        // The hint countdown only advances while a grid is loaded and idle, no hint is showing,
        // falls have settled, play is in the normal state and the spawn animation has finished; if
        // any of these fails, the timer pauses rather than resetting.
        if ((m_currentGrid != null) && (!m_isGridBusy) && (!m_hintShowing) && postCellFallComplete && (GRID_PLAY_STATE == GridGamePlayState.eNormal) && mCellSpawnAnimationCompleted)
        {
            m_hintRemainingTime -= Time.deltaTime;
        }
        // An expired timer stays at or below zero until a hint actually starts, so this check
        // repeats each frame and the hint appears on the first frame that all conditions hold.
        if (m_hintRemainingTime <= 0)
        {
            bool showTutorialHint = false;
            if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
            {
                // If there is a tutorial, dont show hint.
                RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                // Ingredient, picker, colour bomb, swapper and magic wand tutorials suppress the
                // idle hint while they are the current tutorial.
                if (tutorial != null && (tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial || tutorial.TUTORIAL_TYPE == TutorialType.ePicker || tutorial.TUTORIAL_TYPE == TutorialType.eColorBomb || tutorial.TUTORIAL_TYPE == TutorialType.eSwapper || tutorial.TUTORIAL_TYPE == TutorialType.eMagicWandTutorial))
                {
                    showTutorialHint = true;
                }
            }


            // The start test repeats the idle conditions and adds the level-complete screen, a
            // forced match and a forced tutorial, since the timer may have expired before any of
            // these changed.
            if ((RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false) && (m_currentGrid != null) && (!m_isGridBusy) && postCellFallComplete && (m_hintShowing == false) && (!showTutorialHint) && !m_forceMatch && !(RYTutorialManager.SharedInstance().FORCED_TUTORIAL) && (GRID_PLAY_STATE == GridGamePlayState.eNormal))
            {
                // m_hintShowing stays true from here, which stops the countdown above and blocks a
                // second hint until it is cleared, and the timer is refilled to HINT_TIME.
                m_hintShowing = true;
                m_hintRemainingTime = HINT_TIME;
                animateHint();
            }
        }
        #endregion

        if (mTableClothId != Collectibles.eNone)
        {
            PlayTable_ClothFlyAnimation();
        }
    }

    /// <summary>
    /// Mirrors the hint timer for the table-cloth fly animation, using mIsTableClothAnimating,
    /// mTableClothRemaingTime and TABLE_CLOTH_TIME with the same idle gating and the same tutorial
    /// suppression list. The level-complete check applies only to starting the animation, not to
    /// the countdown.
    /// </summary>
    private void PlayTable_ClothFlyAnimation()
    {
        if ((m_currentGrid != null) && (!m_isGridBusy) && (!mIsTableClothAnimating) && postCellFallComplete && (GRID_PLAY_STATE == GridGamePlayState.eNormal) && mCellSpawnAnimationCompleted)
        {
            mTableClothRemaingTime -= Time.deltaTime;
        }
        if (mTableClothRemaingTime <= 0)
        {
            bool showTutorialHint = false;
            if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
            {
                // If there is a tutorial, dont show hint.
                RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                if (tutorial != null && (tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial || tutorial.TUTORIAL_TYPE == TutorialType.ePicker || tutorial.TUTORIAL_TYPE == TutorialType.eColorBomb || tutorial.TUTORIAL_TYPE == TutorialType.eSwapper || tutorial.TUTORIAL_TYPE == TutorialType.eMagicWandTutorial))
                {
                    showTutorialHint = true;
                }
            }


            if ((RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false) && (m_currentGrid != null) && (!m_isGridBusy) && postCellFallComplete && (mIsTableClothAnimating == false) && (!showTutorialHint) && !m_forceMatch && !(RYTutorialManager.SharedInstance().FORCED_TUTORIAL) && (GRID_PLAY_STATE == GridGamePlayState.eNormal))
            {
                mIsTableClothAnimating = true;
                mTableClothRemaingTime = TABLE_CLOTH_TIME;
                PlayFlyAnimationForTableCloth();
            }
        }
    }

    /// <summary>
    /// Sets whether fungus spawns on the next move. Turning it off reloads m_moveFungusCounter from
    /// the grid config, so the count restarts at its configured value; turning it on leaves the
    /// counter as it is.
    /// </summary>
    public void setFungusSpawning(bool val)
    {
        spawnFungusForNextMove = val;
        if (!val)
            m_moveFungusCounter = RYGridConfigManger.Instance().getFungusCounter();
    }

    /// <summary>
    /// Rotates every track's contents by one place. First every cell starts along its track path,
    /// with on-track cells at a track edge switched to the masking shader, and the temporary track
    /// cells are shown, rescaled, masked and moved too. When the timing tween ends, each track's
    /// data is shifted, all cells are snapped back to their grid positions and the temporary cells
    /// are destroyed. Shaders are then restored, and state is saved before the next fall pass
    /// starts.
    /// </summary>
    private void moveOnTrack()
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                // The null check on mTrackLayout comes before the indexing, so a grid without
                // tracks still calls moveOnTrackPath on every cell.
                if (mTrackLayout != null && mTrackLayout[getIdByIndex(rows, columns)] > 0 && m_cells[rows, columns].IS_CELL_AT_EDGE_OF_TRACK)
                {

                    m_cells[rows, columns].changeShader(RYCellDisplayManager.SharedInstance().getMaskingShader());
                }
                m_cells[rows, columns].moveOnTrackPath();
            }
        }
        for (int index = 0; index < mTrackCells.Count; index++)
        {
            mTrackCells[index].gameObject.SetActive(true);
            mTrackCells[index].gameObject.transform.localScale = m_trackerCellLocalScale;
            mTrackCells[index].changeShader(RYCellDisplayManager.SharedInstance().getMaskingShader());
            mTrackCells[index].moveOnTrackPath();
        }
        float moveDurationOnTrackTime = CELL_MOVE_DURATION_ON_TRACK;
        moveDurationOnTrackTime = LAST_CELL_MOVE_DURATION_ON_TRACK;
        // The tween animates nothing; its empty setter makes it act as a timer whose OnComplete
        // runs the data shift once the travel time has passed.
        DOTween.To(x => { }, 0.0f, 1.0f, moveDurationOnTrackTime).OnComplete(() =>
        {
            for (int trackIndex = 0; trackIndex < mCurrentTracks.Count; trackIndex++)
            {
                int row, column;
                // GetTrackOrder gives the track's cell ids in path order; each id is resolved to
                // its grid cell so contents can be passed along that order.
                List<int> trackOrder = mCurrentTracks[trackIndex].GetTrackOrder();
                List<RYCell> trackOrderToCell = new List<RYCell>();
                // Add all tracks in a track to list of track cell
                for (int index = 0; index < trackOrder.Count; index++)
                {
                    row = getRowIndexById(trackOrder[index]);
                    column = getColumnIndexById(trackOrder[index]);
                    trackOrderToCell.Add(m_cells[row, column]);
                }
                // The last cell's ingredient, blocker, strength, booster and its colour-eater,
                // plant and monster data are captured first, because the loop below overwrites
                // that cell before the first cell can take it.
                RYCellDetails lastItem = new RYCellDetails();
                //Save last track item -> To update first track
                lastItem.changeCellTypeTo(trackOrderToCell[trackOrderToCell.Count - 1].CELL_INDEX, trackOrderToCell[trackOrderToCell.Count - 1].CELL_BLOCKER, trackOrderToCell[trackOrderToCell.Count - 1].BLOCKER_STRENGTH
                    , trackOrderToCell[trackOrderToCell.Count - 1].CELL_BOOSTER, trackOrderToCell[trackOrderToCell.Count - 1].CELL_BOOSTER_RANGE);
                var colorEaterdata = trackOrderToCell[trackOrderToCell.Count - 1].COLOR_EATER_DATA;
                var plantdata = trackOrderToCell[trackOrderToCell.Count - 1].PLANT_DATA;
                var monsterdata = trackOrderToCell[trackOrderToCell.Count - 1].MONSTER_DATA;

                // Walking from the end towards the start lets each cell copy its predecessor
                // before that predecessor is overwritten. Example: cells A, B, C holding x, y, z
                // become C = y and B = x, then A = z from the saved copy, giving z, x, y.
                for (int index = trackOrderToCell.Count - 1; index > 0; index--)
                {
                    var prevData = trackOrderToCell[index - 1];
                    trackOrderToCell[index].changeCellTypeTo(prevData.CELL_INDEX, prevData.CELL_BLOCKER, prevData.BLOCKER_STRENGTH, prevData.CELL_BOOSTER, prevData.CELL_BOOSTER_RANGE);
                    trackOrderToCell[index].UpdateColorEaterProperties(prevData.COLOR_EATER_DATA);
                    trackOrderToCell[index].UpdatePlantProperties(prevData.PLANT_DATA);
                    trackOrderToCell[index].UpdateMonsterProperties(prevData.MONSTER_DATA);
                }
                trackOrderToCell[0].changeCellTypeTo(lastItem);
                trackOrderToCell[0].UpdateColorEaterProperties(colorEaterdata);
                trackOrderToCell[0].UpdatePlantProperties(plantdata);
                trackOrderToCell[0].UpdateMonsterProperties(monsterdata);
                // Update Grid data, moved cells to new track
                for (int index = 0; index < trackOrderToCell.Count; index++)
                {
                    // Displays are refreshed only after every data move on the track, so no cell
                    // draws a half-shifted state.
                    trackOrderToCell[index].updateCellDisplay(true);
                }
                // Every cell in the grid, not only track cells, is placed back on its grid
                // position transform, undoing the path movement; because this sits inside the
                // per-track loop, it repeats once per track.
                for (int rows = 0; rows < m_GridRowCount; rows++)
                {
                    for (int columns = 0; columns < m_GridColumnCount; columns++)
                    {
                        m_cells[rows, columns].transform.position = m_gridPositions[rows, columns].transform.position;
                    }
                }
            }
            // The temporary track cells are destroyed from the end of the list, and the list
            // itself is cleared after state is saved.
            for (int index = mTrackCells.Count - 1; index >= 0; index--)
            {
                Destroy(mTrackCells[index].gameObject);
            }
            for (int rows = 0; rows < m_GridRowCount; rows++)
            {
                for (int columns = 0; columns < m_GridColumnCount; columns++)
                {
                    // All cells return to the normal shader with rendering on, since on-track
                    // cells were switched to masking while they moved.
                    m_cells[rows, columns].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                    m_cells[rows, columns].setRenderingOfCell(true);
                }
            }
            // postCellFallComplete is set before preTileFallCalculations runs, so the fall pass
            // starts from the rotated grid.
            saveIntialCellState();
            mTrackCells.Clear();
            postCellFallComplete = true;
            preTileFallCalculations();
        });
    }
    #region HintsAndAnimationMethods
    /// <summary>
    /// Takes the hint from getHint; null shows nothing, although the caller in Update has already
    /// set m_hintShowing. The hint's length decides how it is drawn: longer than
    /// LongMatchHintLength makes every hint cell bounce, and otherwise the cell positions go to
    /// mHintTrail as a trail. For example, if that length were 4, a 5-cell hint would bounce and a
    /// 4-cell hint would draw a trail.
    /// </summary>
    private void animateHint()
    {
        List<RYCell> hint = getHint();
        if (hint != null)
        {
            int sizeOfHint = 3;
            sizeOfHint = hint.Count;
            List<Vector3> hintPositions = new List<Vector3>();
            for (int hintIndex = 0; hintIndex < sizeOfHint && hintIndex < hint.Count; hintIndex++)
            {
                hintPositions.Add(hint[hintIndex].gameObject.transform.position);
                if (sizeOfHint > RYGridConfigManger.Instance().LongMatchHintLength())
                {
                    hint[hintIndex].playCellAnimation(CellAnimations.eBounce, true, 1f);
                }
            }
            if (sizeOfHint <= RYGridConfigManger.Instance().LongMatchHintLength())
            {
                mHintTrail.AnimateHintTrail(hintPositions);
            }
        }
    }

    /// <summary>
    /// Acts only for ingredient or booster tutorials: it dims every cell outside the given match,
    /// bounces the match cells and sends their world positions, in match order, to the tutorial UI
    /// as an eAnimateHand command.
    /// </summary>
    private void animateMatchForTutorial(List<RYCell> match)
    {
        if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
        {
            RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            if (tutorial != null && (tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial || tutorial.TUTORIAL_TYPE == TutorialType.eBoostertTutorial))
            {
                List<Vector3> worldPositionOfCells = new List<Vector3>();
                for (int rows = 0; rows < m_GridRowCount; rows++)
                {
                    for (int columns = 0; columns < m_GridColumnCount; columns++)
                    {
                        if (!match.Contains(m_cells[rows, columns]))
                        {
                            m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f);
                        }
                    }
                }
                for (int index = 0; index < match.Count; index++)
                {
                    match[index].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
                    worldPositionOfCells.Add(match[index].transform.position);
                }
                TutorialUIRelatedData uIRelatedData = new TutorialUIRelatedData(TutorialScreenCommand.eAnimateHand, worldPositionOfCells);

                RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(uIRelatedData);
            }
        }
    }

    /// <summary>
    /// Turns the current tutorial's MATCH_CELLS ids into cells in listed order; it reads the
    /// tutorial and its list without null checks, so both must exist when it is called.
    /// </summary>
    private List<RYCell> getTutorialMatch()
    {
        RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        List<RYCell> list = new List<RYCell>();
        List<object> matchCells = tutorial.MATCH_CELLS;
        for (int index = 0; index < matchCells.Count; index++)
        {
            int rows = getRowIndexById(Convert.ToInt32(matchCells[index]));
            int coloumns = getColumnIndexById(Convert.ToInt32(matchCells[index]));
            list.Add(m_cells[rows, coloumns]);
        }
        return list;

    }
    /// <summary>
    /// Bounces only the given cell and dims every other cell in the grid, comparing by reference.
    /// </summary>
    public void animateCellForTutorial(RYCell inCell)
    {
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                if (m_cells[rows, columns] != inCell)
                    m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f);
                else
                    m_cells[rows, columns].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
            }
        }
    }

    /// <summary>
    /// Acts only while a tutorial is pending, no cells are currently matched and the tutorial is
    /// one of the listed types. It resolves the match cells, runs animateNapkins on them, then
    /// sweeps the whole grid once for each listed cell. The current swapper ring's first ingredient
    /// stays idle, the cell equal to the current listed cell bounces and has its position recorded,
    /// and cells outside the list are dimmed.
    /// </summary>
    public void animateMatchForTutorial()
    {
        if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
        {
            if (m_matchedCells == null || m_matchedCells.Count == 0)
            {
                RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                if (tutorial != null && (tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial || tutorial.TUTORIAL_TYPE == TutorialType.eCollectible || tutorial.TUTORIAL_TYPE == TutorialType.ePicker || tutorial.TUTORIAL_TYPE == TutorialType.eColorBomb || tutorial.TUTORIAL_TYPE == TutorialType.eSwapper || tutorial.TUTORIAL_TYPE == TutorialType.eMagicWandTutorial))
                {
                    List<object> matchCells = tutorial.MATCH_CELLS;
                    List<RYCell> list = new List<RYCell>();
                    if (matchCells != null)
                    {
                        for (int index = 0; index < matchCells.Count; index++)
                        {
                            int rows = getRowIndexById(Convert.ToInt32(matchCells[index]));
                            int coloumns = getColumnIndexById(Convert.ToInt32(matchCells[index]));
                            list.Add(m_cells[rows, coloumns]);
                        }
                        List<Vector3> worldPositionOfCells = new List<Vector3>();
                        animateNapkins(list);
                        // Because the outer loop runs over the list, recorded hand positions
                        // follow the tutorial's listed order rather than grid order.
                        for (int listIndex = 0; listIndex < list.Count; listIndex++)
                        {

                            for (int rows = 0; rows < m_GridRowCount; rows++)
                            {
                                for (int columns = 0; columns < m_GridColumnCount; columns++)
                                {
                                    if (m_currentSwapperRing != null && m_currentSwapperRing.mIngredient1 != null &&
                                        m_currentSwapperRing.mIngredient1.GetComponent<RYCell>() == m_cells[rows, columns])//we show free shuffle on this so dont do the above change
                                    {
                                        m_cells[rows, columns].playCellAnimation(CellAnimations.eIdle, true, 1.0f);
                                    }
                                    else if (m_cells[rows, columns] == list[listIndex])
                                    {
                                        m_cells[rows, columns].playCellAnimation(CellAnimations.eBounce, true, 1.0f);
                                        worldPositionOfCells.Add(m_cells[rows, columns].transform.position);
                                    }
                                    else if (!(list.Contains(m_cells[rows, columns])))
                                    {
                                        if (m_cells[rows, columns].CELL_INDEX != IngredientsType.eSpices && RYGamePlayer.SharedInstance().CURRENT_LEVEL == 4 || RYGamePlayer.SharedInstance().CURRENT_LEVEL == 61)
                                        {
                                            if (m_cells[rows, columns].getCurrentRunningAnimation() != CellAnimations.eInActive)
                                            {
                                                m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f, null, false);
                                            }
                                        }

                                        else
                                        {
                                            // Checking the running animation first keeps a cell
                                            // dimmed by an earlier pass of the outer loop from
                                            // restarting eInActive.
                                            if (m_cells[rows, columns].getCurrentRunningAnimation() != CellAnimations.eInActive)
                                                m_cells[rows, columns].playCellAnimation(CellAnimations.eInActive, true, 1.0f);
                                        }
                                    }
                                }
                            }
                        }
                        // Collectible tutorials still get the highlighting, but no hand animation
                        // is sent to the UI.
                        if (tutorial.TUTORIAL_TYPE != TutorialType.eCollectible)
                        {
                            TutorialUIRelatedData uIRelatedData = new TutorialUIRelatedData(TutorialScreenCommand.eAnimateHand, worldPositionOfCells);
                            RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(uIRelatedData);
                        }
                    }
                }
            }
        }

    }
    #endregion

    #region HintDetectionUsingTree

    /// <summary>
    /// Builds five boolean masks, one per ingredient, each holding one entry per grid position in
    /// row-major order and true only where a normal cell holds that ingredient. Each mask goes to
    /// FloodFillingAlgo.AvailableMatch with the grid size, and the longest returned id list wins.
    /// The strict comparisons settle ties in favour of the type checked earlier, in the order
    /// fruits, meat, veggies, milk products, spices: fruits 4, meat 4, veggies 5 picks veggies,
    /// while fruits 4, meat 4 picks fruits. The result is empty if every list is empty.
    /// </summary>
    public List<RYCell> getHintByTree()
    {
        List<bool> fruits = new List<bool>();
        List<bool> veggies = new List<bool>();
        List<bool> meat = new List<bool>();
        List<bool> milkproducts = new List<bool>();
        List<bool> spices = new List<bool>();
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                // Every branch adds to all five lists, keeping them the same length as the grid so
                // that list position maps to the cell id AvailableMatch works with.
                if (m_cells[rows, columns].CELL_TYPE == CellTypes.eNormal)
                {
                    if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eFruits)
                    {
                        fruits.Add(true);
                        veggies.Add(false);
                        meat.Add(false);
                        milkproducts.Add(false);
                        spices.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eVeggies)
                    {
                        veggies.Add(true);
                        fruits.Add(false);
                        meat.Add(false);
                        milkproducts.Add(false);
                        spices.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eMeat)
                    {
                        meat.Add(true);
                        veggies.Add(false);
                        fruits.Add(false);
                        milkproducts.Add(false);
                        spices.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eMilkProducts)
                    {
                        milkproducts.Add(true);
                        fruits.Add(false);
                        meat.Add(false);
                        veggies.Add(false);
                        spices.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eSpices)
                    {
                        spices.Add(true);
                        fruits.Add(false);
                        meat.Add(false);
                        veggies.Add(false);
                        milkproducts.Add(false);
                    }
                    else
                    {
                        fruits.Add(false);
                        veggies.Add(false);
                        meat.Add(false);
                        milkproducts.Add(false);
                        spices.Add(false);
                    }
                }
                else
                {
                    fruits.Add(false);
                    veggies.Add(false);
                    meat.Add(false);
                    milkproducts.Add(false);
                    spices.Add(false);
                }
            }
        }
        List<int> ListOfIndexForFruits = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, fruits);
        List<int> ListOfIndexForVeggies = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, veggies);
        List<int> ListOfIndexForMilkproducts = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, milkproducts);
        List<int> ListOfIndexForMeat = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, meat);
        List<int> ListOfIndexForSpices = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, spices);
        List<RYCell> finalHint = new List<RYCell>();
        List<int> listWithMaxNumbers = new List<int>();
        int maxLength = 0;
        if (ListOfIndexForFruits.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndexForFruits);
            maxLength = ListOfIndexForFruits.Count;
        }
        if (ListOfIndexForMeat.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndexForMeat);
            maxLength = ListOfIndexForMeat.Count;
        }
        if (ListOfIndexForVeggies.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndexForVeggies);
            maxLength = ListOfIndexForVeggies.Count;
        }
        if (ListOfIndexForMilkproducts.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndexForMilkproducts);
            maxLength = ListOfIndexForMilkproducts.Count;
        }
        if (ListOfIndexForSpices.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndexForSpices);
            maxLength = ListOfIndexForSpices.Count;
        }
        // The winning ids are mapped back to cells through the same row and column helpers, in the
        // order AvailableMatch returned them.
        for (int index = 0; index < listWithMaxNumbers.Count; index++)
        {
            finalHint.Add(m_cells[getRowIndexById(listWithMaxNumbers[index]), getColumnIndexById(listWithMaxNumbers[index])]);
        }
        return finalHint;
    }

    /// <summary>
    /// Builds a single row-major mask that is true only where a normal cell's CELL_INDEX equals
    /// ingredientType; every other branch adds false. It then returns the cells for the ids
    /// AvailableMatch finds.
    /// </summary>
    public List<RYCell> getHintByTree(IngredientsType ingredientType)
    {
        List<bool> result = new List<bool>();
        for (int rows = 0; rows < m_GridRowCount; rows++)
        {
            for (int columns = 0; columns < m_GridColumnCount; columns++)
            {
                if (m_cells[rows, columns].CELL_TYPE == CellTypes.eNormal)
                {
                    if (m_cells[rows, columns].CELL_INDEX == ingredientType)
                    {
                        result.Add(true);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eVeggies)
                    {
                        result.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eMeat)
                    {
                        result.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eMilkProducts)
                    {
                        result.Add(false);
                    }
                    else if (m_cells[rows, columns].CELL_INDEX == IngredientsType.eSpices)
                    {
                        result.Add(false);
                    }
                    else
                    {
                        result.Add(false);
                    }
                }
                else
                {
                    result.Add(false);
                }
            }
        }
        List<int> ListOfIndex = FloodFillingAlgo.AvailableMatch(m_GridRowCount, m_GridColumnCount, result);
        List<RYCell> finalHint = new List<RYCell>();
        List<int> listWithMaxNumbers = new List<int>();
        int maxLength = 0;
        // With one list and maxLength starting at zero, this copies the result whenever it is
        // non-empty, so the method returns every id AvailableMatch gave, or an empty list.
        if (ListOfIndex.Count > maxLength)
        {
            listWithMaxNumbers.Clear();
            listWithMaxNumbers.AddRange(ListOfIndex);
            maxLength = ListOfIndex.Count;
        }
        for (int index = 0; index < listWithMaxNumbers.Count; index++)
        {
            finalHint.Add(m_cells[getRowIndexById(listWithMaxNumbers[index]), getColumnIndexById(listWithMaxNumbers[index])]);
        }
        return finalHint;
    }
    #endregion
}
