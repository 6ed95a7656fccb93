/*
 * Drives a grid cell's visual and movement behaviour: predicted blocker-counter display, oil-spill
 * and charcoal drop-ins, color-eater placement and eating, moving the cell along a path,
 * adjacent-cell reactions to a match, booster data, and an aggregated "all animations finished"
 * check. Movement state is shared through fields: addToPath/addToPathId fill m_path and m_pathIds,
 * the getters hand those same lists out, and cellMoveComplete resets them once a tween finishes.
 * cellMoving is raised by moveCellTo and lowered by cellMoveComplete. ANIMATION_COMPLETED combines
 * this cell's own flags with the ANIMATION_COMPLETED of every cell in the affected-cell lists,
 * which clearAffectedCells empties.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Spine.Unity;
using UnityEngine;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// Shows the counter only for glaze or basket cells and for self-same-color or color-eater
    /// blockers; every other cell hides it. The value shown is blocker strength minus the matched
    /// cell count, clamped at zero, so strength 3 with 5 matched cells shows 0 and strength 3 with
    /// 1 matched shows 2.
    /// </summary>
    public void displayPredictedCounterBlockerStrength(int matchCellCount)
    {
        if (CELL_TYPE == CellTypes.eGlaze ||
            CELL_TYPE == CellTypes.eBasket ||
            m_cellBlockerType == IngredientBlockers.eSelfSameColorEater ||
            m_cellBlockerType == IngredientBlockers.eColorEater)
        {
            RYUtilities.LogText("displapredicted");
            m_CounterBlockerCountText.gameObject.SetActive(true);
            int counterStrength = m_blocker_strength - matchCellCount;
            counterStrength = (counterStrength >= 0) ? counterStrength : 0;
            m_CounterBlockerCountText.DOKill();
            // The scale is forced back to the 0.6 base before the punch, and again when it
            // completes, so repeated calls always punch from and settle on the same size.
            m_CounterBlockerCountText.transform.localScale = new Vector3(.6f, .6f, 1f);
            (m_CounterBlockerCountText.transform.DOPunchScale(new Vector3(.5f, .5f, 0), 0.2f, 0)).OnComplete(() =>
            {
                m_CounterBlockerCountText.transform.localScale = new Vector3(.6f, .6f, 1f);
            });
            m_CounterBlockerCountText.text = counterStrength.ToString();
        }
        else
        {
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }
    }
    public void setCellGridPositionId(int id)
    {
        m_cellMovedAtGridPosition = id;
    }
    /// <summary>
    /// Returns the m_path list itself, not a copy, in the order addToPath added positions. It is
    /// null before the first addToPath and again after cellMoveComplete.
    /// </summary>
    public List<Vector3> getPathReverse()
    {
        return m_path;
    }
    /// <summary>
    /// Returns the live m_pathIds list. Unlike m_path it is emptied, not nulled, when a move
    /// completes.
    /// </summary>
    public List<int> getPathIdInReverse()
    {
        return m_pathIds;
    }
    public int BLOCKER_STRENGTH
    {
        get
        {
            return m_blocker_strength;
        }
    }
    /// <summary>
    /// Reads and writes the color-eater's remaining-moves counter held in m_colorEaterData, so
    /// m_colorEaterData must already exist.
    /// </summary>
    public int BLOCKER_POS_MOVES
    {
        get
        {
            return m_colorEaterData.m_remainingMovesToBlockerUpdate;
        }
        set
        {
            m_colorEaterData.m_remainingMovesToBlockerUpdate = value;
        }
    }
    /// <summary>
    /// Starts the destroy animation on each stick the grid manager reports as adjacent to this
    /// cell, with no completion callback.
    /// </summary>
    private void animateAffectedSticks()
    {
        List<RYStickUnit> list = RYGameSceneManager.SharedInstance().mGridManager.getAdjcentSticksOfCell(this);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].playStickDestoryAnimation(null);
        }
    }
    /// <summary>
    /// The callback is kept in the oilSpilled field because, for the oil-spill blocker, it is
    /// invoked later by oilDropped. The oil model starts at world point (0, 3.5) at 0.2 scale and
    /// on sorting order 19 so it draws above the board while the looping drop animation plays and
    /// moveOilSpill flies it in.
    /// </summary>
    public void dropOilSpill(Action<bool> callback)
    {
        oilSpilled = callback;
        if (m_cellBlockerType == Almevia.IngredientBlockers.eOilSpill)
        {
            m_blockerSpinModel.transform.position = new Vector3(0, 3.5f);
            m_blockerSpinModel.transform.localScale = new Vector3(.2f, .2f, 1f);
            changeSortingOrder(19);
            string animName = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eDrop);
            m_blockerSpinModel.playAnimation(animName, true);
            moveOilSpill();
        }
        else
        {
            // For any other blocker a pooled charcoal piece at one-third scale flies from the same
            // start point to this cell. Only when it lands is the cell display refreshed and the
            // callback told true.
            RYCharcoalPiece pObj = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCharcoalPiece();
            Vector3 fromPos = new Vector3(0, 3.5f);
            pObj.transform.localScale = Vector3.one / 3;
            pObj.startAnimation(fromPos, this.gameObject.transform.position, 1, (bool obj) =>
            {
                updateCellDisplay(true);
                if(oilSpilled != null)
                {
                    oilSpilled(true);
                }
            });
        }
    }
    /// <summary>
    /// Places the eater model at fromPos, shrinks it to zero in 0.01 s, then snaps it to this cell
    /// and grows it back to full size in 0.01 s. After that it shrinks and offsets the ingredient
    /// so both are visible in the one cell.
    /// </summary>
    public void moveCellEater(Vector3 fromPos)
    {
        m_blockerSpinModel.transform.position = fromPos;
        m_blockerSpinModel.gameObject.transform.DOScale(new Vector3(0, 0, 0f), 0.01f).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                m_blockerSpinModel.gameObject.transform.position = this.gameObject.transform.position;
                m_blockerSpinModel.gameObject.transform.DOScale(new Vector3(1, 1, 0f), 0.01f).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    positionIngredientForColorEater();
                });
            });
    }
    /// <summary>
    /// Undoes positionIngredientForColorEater by restoring full scale and the parent origin.
    /// </summary>
    public void rePositionIngredientForColorEater()
    {
        m_cellSpinModel.transform.localScale = Vector3.one;
        m_cellSpinModel.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Shrinks the ingredient to 0.8 and shifts it right and down in local space, leaving room for
    /// the color-eater model.
    /// </summary>
    public void positionIngredientForColorEater()
    {
        m_cellSpinModel.transform.localScale = new Vector3(0.8f, 0.8f);
        m_cellSpinModel.transform.localPosition = new Vector3(0.3f, -0.316f, 0);
    }
    /// <summary>
    /// Builds a three-point Catmull-Rom curve from world point (0, 3.5) to this cell. The middle
    /// point lies halfway along x at height 4, since -x/2 + x = x/2; a cell at x = 2 gives the
    /// control point (1, 4, 0).
    /// </summary>
    private void moveOilSpill()
    {
        Vector3[] path = new Vector3[3];
        path[0] = new Vector3(0, 3.5f);
        path[2] = this.gameObject.transform.position;
        path[1] = new Vector3((-path[2].x / 2f + path[2].x), 4.0f, 0);
        // The scale reaches 1 after 0.7 s, slightly before the 0.8 s path, whose InQuad ease makes
        // the drop speed up as it falls. oilDropped runs when the path completes, and the sound
        // starts at launch.
        m_blockerSpinModel.gameObject.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.Linear);
        m_blockerSpinModel.gameObject.transform.DOPath(path, .8f, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D).SetEase(Ease.InQuad).OnComplete(oilDropped);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_01);
    }
    /// <summary>
    /// Resets the model to the parent origin at full scale and restores the base sorting order
    /// raised by dropOilSpill. The stored callback fires before the spawn animation starts, so
    /// callers continue while the spawn-then-idle sequence is still playing.
    /// </summary>
    private void oilDropped()
    {
        m_blockerSpinModel.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_blockerSpinModel.gameObject.transform.localScale = new Vector3(1, 1, 1);
        changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
        string spawnAnim = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eSpawn);
        string idleAnim = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eIdle);
        if (oilSpilled != null)
        {
            oilSpilled(true);
        }
        m_blockerSpinModel.playAnimation(spawnAnim, false, (bool v) => {
            m_blockerSpinModel.playAnimation(idleAnim, true);
        });
    }
    /// <summary>
    /// path must hold at least one point, because the last element is read before the count is
    /// checked. A multi-point path is followed linearly in a fixed 0.05 s and a single point is
    /// reached with a 0.01 s move; both end in cellMoveComplete.
    /// </summary>
    public void moveCellTo(List<Vector3> path, float unitDistance)
    {
        float dist = Vector3.Distance(path[path.Count - 1], this.gameObject.transform.position);
        float transitionTime = dist / unitDistance;
        if (path.Count > 1)
        {
            (this.transform.DOPath(path.ToArray(), 0.05f, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.Full3D)).OnComplete(cellMoveComplete);
        }
        else
        {
            this.transform.DOMove(path[0], 0.01f).OnComplete(cellMoveComplete);
        }
        // The tween runs over later frames, so cellMoving stays true from here until
        // cellMoveComplete clears it.
        cellMoving = true;
        path = null;
    }
    /// <summary>
    /// Portal-aware move: the cell first loops its idle animation, and the walk along the path is
    /// done by the moveToCell coroutine instead of a tween.
    /// </summary>
    public void moveCellTo(List<Vector3> path, List<Almevia.CellPortalType> portalCells, float unitDistance)
    {
        playCellAnimation(Almevia.CellAnimations.eIdle, true, 1, (bool v) => {
        });
        float dist = Vector3.Distance(path[path.Count - 1], this.gameObject.transform.position);
        float transitionTime = dist / unitDistance;
        if (portalCells != null)
        {
            // Walks from the last entry down to index 1 and marks the entry before each exit as an
            // entry, so [none, none, exit, none] becomes [none, entry, exit, none]. The list is
            // changed in place, so the caller's list sees the change too.
            for (int i = portalCells.Count - 1; i > 0; i--)
            {
                if (portalCells[i] == Almevia.CellPortalType.eExit)
                {
                    if ((i - 1) >= 0)
                        portalCells[i - 1] = Almevia.CellPortalType.eEntry;
                }
            }
        }
        StartCoroutine(moveToCell(path, portalCells));
        cellMoving = true;
    }
    public void setInvalid()
    {
        m_invalidCell = true;
    }
    /// <summary>
    /// Collects the neighbours that a match on this cell affects, then plays their reactions.
    /// Collection happens only when this cell is none of breakable blocker, blocker, default,
    /// crate, crab crate, jar, jelly or honey jar. A neighbour qualifies only if any stick between
    /// the two cells is missing or at zero strength, and the neighbour is not glaze.
    /// </summary>
    private void affectedAdjcentCellsAnimations()
    {
        RYGridManager mManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> affectedAdjacentCellList = mManager.getAdjacentCells(this);
        List<RYCell> cellsWillBeAffectedInMatch = new List<RYCell>();
        if (CELL_TYPE != Almevia.CellTypes.eBreakableBlocker && CELL_TYPE != Almevia.CellTypes.eBlocker &&
            CELL_TYPE != Almevia.CellTypes.eDefault && CELL_TYPE != Almevia.CellTypes.eCrate &&
            CELL_TYPE != Almevia.CellTypes.eCrabCrate && CELL_TYPE != Almevia.CellTypes.eJar && CELL_TYPE != Almevia.CellTypes.eJelly && CELL_TYPE != Almevia.CellTypes.eHoneyJar)
        {
            for (int x = 0; x < affectedAdjacentCellList.Count; x++)
            {
                RYStickUnit _stick = mManager.getInBetweenStick(this, affectedAdjacentCellList[x]);
                // The if on the next line has no braces, so it and the whole block below form the
                // body of this stick check.
                if(_stick == null || _stick.STRENGTH <= 0)
                    if (affectedAdjacentCellList[x].CELL_TYPE != Almevia.CellTypes.eGlaze)
                {
                    if (affectedAdjacentCellList[x].CELL_TYPE == Almevia.CellTypes.eChocolateMonster)
                    {
                        continue;
                    }
                    // A star next to a cell whose blocker is solid gets no reaction.
                    if(affectedAdjacentCellList[x].CELL_TYPE == Almevia.CellTypes.eStar && RYGamePlayer.SharedInstance().IsSolidBlocker(m_cellBlockerType))
                    {
                        continue;
                    }
                    // Color-specific blockers react only when the player logic accepts this cell's
                    // ingredient for that blocker.
                    if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(affectedAdjacentCellList[x].CELL_BLOCKER))
                    {
                        if (RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex,affectedAdjacentCellList[x].CELL_BLOCKER))
                        {
                            cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                        }
                    }
                    else if (affectedAdjacentCellList[x].CELL_TYPE == CellTypes.eJelly)
                    {
                        if (!RYGamePlayer.SharedInstance().IsValidIngredient(affectedAdjacentCellList[x].CELL_INDEX))
                        {
                            Positions position = mManager.getCellPosition(this, affectedAdjacentCellList[x]);
                            if (position == Positions.eTop ||
                                position == Positions.eBottom || 
                                position == Positions.eLeft || 
                                position == Positions.eRight)
                            {
                                affectedAdjacentCellList[x].JellyAdjacentCellBroken(CELL_INDEX);
                            }
                        }
                        else
                        {
                            if(CELL_INDEX == affectedAdjacentCellList[x].CELL_INDEX)
                            {
                                cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                            }
                        }
                    }
                    else if (affectedAdjacentCellList[x].CELL_TYPE == CellTypes.ePlant &&
                    (affectedAdjacentCellList[x].CELL_BLOCKER == IngredientBlockers.eBreadToaster || affectedAdjacentCellList[x].CELL_BLOCKER == IngredientBlockers.ePopCornMachine))
                    {
                        Positions position = mManager.getCellPosition(this, affectedAdjacentCellList[x]);
                        bool cornMachineAndBreadToasterValid = false;
                        if(position == Positions.eTop ||
                            position == Positions.eBottom || 
                            position == Positions.eLeft || 
                            position == Positions.eRight)
                        {
                            cornMachineAndBreadToasterValid = true;
                        }
                        if (cornMachineAndBreadToasterValid)
                        {
                            if (!RYGamePlayer.SharedInstance().IsValidIngredient(affectedAdjacentCellList[x].CELL_INDEX))
                            {
                                cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                            }
                            else
                            {
                                if (affectedAdjacentCellList[x].CELL_INDEX == m_cellIndex)
                                {
                                    cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                                }
                            }
                        }
                    }
                    else if (affectedAdjacentCellList[x].CELL_TYPE == Almevia.CellTypes.eLargeBlockerBottom && affectedAdjacentCellList[x].m_LargeBlocker != null
                        && (affectedAdjacentCellList[x].m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eRainbowCake 
                        || affectedAdjacentCellList[x].m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eEssenceBottle
                        || affectedAdjacentCellList[x].m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eIcingFlowers))
                    {
                        if (affectedAdjacentCellList[x].isLargeBlockerValidForDestruction(this.CELL_INDEX))
                        {
                            cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                        }
                        else
                        {
                            RYGridManager mgrid = RYGameSceneManager.SharedInstance().mGridManager;
                            Almevia.Positions position = mgrid.getCellPosition(this, affectedAdjacentCellList[x]);
                            if (position != Almevia.Positions.eBottomLeft && position != Almevia.Positions.eBottomRight &&
                                position != Almevia.Positions.eTopLeft && position != Almevia.Positions.eTopRight)
                            {
                                affectedAdjacentCellList[x].m_LargeBlocker.ShakeIcingFlower();
                            }
                        }
                    }
                    else
                    {
                        cellsWillBeAffectedInMatch.Add(affectedAdjacentCellList[x]);
                    }
                }
            }
        }
        // Neighbours collected above may still be diagonal, so this second pass reacts only when
        // the neighbour's position relative to this cell is left, right, top or bottom. Note that
        // the argument order here is the reverse of the one used in the first pass.
        Almevia.Positions[] validPositionsForBreadingBlockers = { Almevia.Positions.eLeft, Almevia.Positions.eRight, Almevia.Positions.eBottom, Almevia.Positions.eTop};
        for (int i = 0; i < cellsWillBeAffectedInMatch.Count; i++)
        {
            Almevia.Positions position = mManager.getCellPosition(cellsWillBeAffectedInMatch[i], this);
            bool positionFound = false;
            for (int j = 0; j < validPositionsForBreadingBlockers.Length; j++)
            {
                if (validPositionsForBreadingBlockers[j] == position)
                {
                    positionFound = true;
                    break;
                }
            }
            // Listed types play the chop animation only if their own previous animation has
            // finished. Stars react only when this cell's ingredient is not a star and pass 2
            // instead of 1 as the third argument.
            if (cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eLargeBlockerBottom 
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.ePumkin 
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eChocolateMonster 
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.ePlant 
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eBreakableBlocker 
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eCrab
                || (cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eStar && ((this.m_cellIndex != Almevia.IngredientsType.eStar)))
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eJar
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eJelly
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == CellTypes.eJumpingBunny
                || cellsWillBeAffectedInMatch[i].CELL_TYPE == CellTypes.eHoneyJar)
            {
                if (positionFound && cellsWillBeAffectedInMatch[i].isAnimationCompleted)
                {
                    cellsWillBeAffectedInMatch[i].playCellAnimation(Almevia.CellAnimations.eChop, false, (cellsWillBeAffectedInMatch[i].CELL_TYPE != CellTypes.eStar) ? 1 : 2, (bool val) => {
                    });
                }
            }
            else if(cellsWillBeAffectedInMatch[i].CELL_TYPE == Almevia.CellTypes.eJumpingMonster)
            {
                if (positionFound && cellsWillBeAffectedInMatch[i].isAnimationCompleted)
                {
                    cellsWillBeAffectedInMatch[i].CheckJumpingMonsterAwake();
                }
            }
        }
    }
    /// <summary>
    /// Counts at most one adjacent match per turn, guarded by m_IsAdjacentMatchMadeInThisTurn. The
    /// remaining count drops toward zero and never below it. With 2 left, the first counted match
    /// plays idle and leaves 1, and the next plays the active animation at 0. Once at 0, later
    /// counted turns play the active animation again without decrementing.
    /// </summary>
    void CheckJumpingMonsterAwake()
    {
        if(!m_monsterData.m_IsAdjacentMatchMadeInThisTurn)
        {
            m_monsterData.m_IsAdjacentMatchMadeInThisTurn = true;
            if (m_monsterData.m_AwakeAdjacentMatchLeft > 0)
            {
                m_monsterData.m_AwakeAdjacentMatchLeft--;
            }
            if (m_monsterData.m_AwakeAdjacentMatchLeft <= 0)
            {
                playCellAnimation(Almevia.CellAnimations.eMonsterActive, false, 1, (bool val) => {
                });
            }
            else
            {
                playCellAnimation(Almevia.CellAnimations.eIdle, false, 1, (bool val) => {
                });
            }
        }
    }
    /// <summary>
    /// Creates the booster data on first use and overwrites both the index and the range.
    /// </summary>
    public void changeBoosterType(int boost, int range)
    {
        if (m_booster == null)
            m_booster = new BoosterData();

        m_booster.m_boosterIndex = boost;
        m_booster.m_boosterRange = range;
    }
    /// <summary>
    /// Sets only the index. The range is reset to 0 for eNone; for any other booster the previous
    /// range is kept.
    /// </summary>
    public void changeBoosterType(Almevia.IngredientBoosters boost)
    {
        if (m_booster == null)
            m_booster = new BoosterData();

        m_booster.m_boosterIndex = (int)boost;

        if (boost == Almevia.IngredientBoosters.eNone)
        {
            m_booster.m_boosterRange = 0;
        }
    }
    /// <summary>
    /// Empties each of the fourteen affected-cell lists that exists, keeping the list objects, so
    /// the ANIMATION_COMPLETED checks see them as empty rather than null.
    /// </summary>
    public void clearAffectedCells()
    {
        if(cellsAffectedBottomSide != null)
        {
            cellsAffectedBottomSide.Clear();
        }
        if(cellsAffectedTopSide != null)
        {
            cellsAffectedTopSide.Clear();
        }
        if(cellsAffectedLeftSide != null)
        {
            cellsAffectedLeftSide.Clear();
        }
        if(cellsAffectedRightSide != null)
        {
            cellsAffectedRightSide.Clear();
        }
        if (cellsAffectedBomberSide != null)
        {
            cellsAffectedBomberSide.Clear();
        }
        if(cellsAffectedBroomStickSide != null)
        {
            cellsAffectedBroomStickSide.Clear();
        }
        if(cellsAffectedLeftSideCrossBlaster != null)
        {
            cellsAffectedLeftSideCrossBlaster.Clear();
        }
        if(cellsAffectedRightSideCrossBlaster != null)
        {
            cellsAffectedRightSideCrossBlaster.Clear();
        }
        if(cellsAffectedBottomSideCrossBlaster != null)
        {
            cellsAffectedBottomSideCrossBlaster.Clear();
        }
        if (cellsAffectedTopSideCrossBlaster != null)
        {
            cellsAffectedTopSideCrossBlaster.Clear();
        }
        if (cellsAffectedBottomLeftSideDiagonalBlaster != null)
        {
            cellsAffectedBottomLeftSideDiagonalBlaster.Clear();
        }
        if(cellsAffectedBottomRightSideDiagonalBlaster != null)
        {
            cellsAffectedBottomRightSideDiagonalBlaster.Clear();
        }
        if(cellsAffectedTopLeftSideDiagonalBlaster != null)
        {
            cellsAffectedTopLeftSideDiagonalBlaster.Clear();
        }
        if(cellsAffectedTopRightSideDiagonalBlaster != null)
        {
            cellsAffectedTopRightSideDiagonalBlaster.Clear();
        }
    }

    /// <summary>
    /// The side checks in this group return true when their list is null or empty, and false at the
    /// first cell whose ANIMATION_COMPLETED is false. Because that property repeats these checks on
    /// the other cell, completion is checked along whole chains of affected cells.
    /// </summary>
    private bool leftsideCellsAnimationCompleted()
    {
        bool val = true;
        if (cellsAffectedLeftSide != null)
        for (int i = 0; i < cellsAffectedLeftSide.Count; i++)
        {
            val = cellsAffectedLeftSide[i].ANIMATION_COMPLETED;
            if (!val)
                break;
        }

        return val;
    }
    private bool rightsideCellsAnimationCompleted()
    {
        bool val = true;
        if(cellsAffectedRightSide != null)
        for (int i = 0; i < cellsAffectedRightSide.Count; i++)
        {
            val = cellsAffectedRightSide[i].ANIMATION_COMPLETED;
            if (!val)
                break;
        }
        return val;
    }
    private bool topsideCellsAnimationCompleted()
    {
        bool val = true;
        if (cellsAffectedTopSide != null)
        {
            for (int i = 0; i < cellsAffectedTopSide.Count; i++)
            {
                val = cellsAffectedTopSide[i].ANIMATION_COMPLETED;
                if (!val)
                    break;
            }
         }

        return val;
    }
    private bool bottomsideCellsAnimationCompleted()
    {
        bool val = true;
        if (cellsAffectedBottomSide != null)
        {
            for (int i = 0; i < cellsAffectedBottomSide.Count; i++)
            {
                val = cellsAffectedBottomSide[i].ANIMATION_COMPLETED;
                if (!val)
                    break;
            }
        }

        return val;
    }
    /// <summary>
    /// Checks the bottom, top, left and right cross-blaster lists in turn and skips the remaining
    /// lists once any cell is still animating.
    /// </summary>
    private bool crossBlasterCellsAnimationCompleted()
    {
        bool val = true;
        if(cellsAffectedBottomSideCrossBlaster != null)
        for (int i = 0; i < cellsAffectedBottomSideCrossBlaster.Count; i++)
        {
                val = cellsAffectedBottomSideCrossBlaster[i].ANIMATION_COMPLETED;
                if (!val)
                break;
        }

        if (val && cellsAffectedTopSideCrossBlaster != null)
        {
                for (int i = 0; i < cellsAffectedTopSideCrossBlaster.Count; i++)
                {
                    val = cellsAffectedTopSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!val)
                        break;
                }
        }
        if (val && cellsAffectedLeftSideCrossBlaster != null)
        {
                for (int i = 0; i < cellsAffectedLeftSideCrossBlaster.Count; i++)
                {
                    val = cellsAffectedLeftSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!val)
                        break;
                }
        }
        if (val && cellsAffectedRightSideCrossBlaster != null)
        {
                for (int i = 0; i < cellsAffectedRightSideCrossBlaster.Count; i++)
                {
                    val = cellsAffectedRightSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!val)
                        break;
                }
        }
        return val;
    }
    /// <summary>
    /// Same pattern as the cross-blaster check over the four diagonal lists: top-left, top-right,
    /// bottom-left and bottom-right.
    /// </summary>
    private bool diagonalBlasterCellsAnimationCompleted()
    {
        bool val = true;
        if (cellsAffectedTopLeftSideDiagonalBlaster != null)
        for (int i = 0; i < cellsAffectedTopLeftSideDiagonalBlaster.Count; i++)
        {
                val = cellsAffectedTopLeftSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                if (!val)
                break;
        }

        if (val && cellsAffectedTopRightSideDiagonalBlaster != null)
        {
            for (int i = 0; i < cellsAffectedTopRightSideDiagonalBlaster.Count; i++)
            {
                val = cellsAffectedTopRightSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                if (!val)
                    break;
            }
        }
        if (val && cellsAffectedBottomLeftSideDiagonalBlaster != null)
        {
            for (int i = 0; i < cellsAffectedBottomLeftSideDiagonalBlaster.Count; i++)
            {
                val = cellsAffectedBottomLeftSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                if (!val)
                    break;
            }
        }
        if (val && cellsAffectedBottomRightSideDiagonalBlaster != null)
        {
            for (int i = 0; i < cellsAffectedBottomRightSideDiagonalBlaster.Count; i++)
            {
                val = cellsAffectedBottomRightSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                if (!val)
                    break;
            }
        }
        return val;
    }
    /// <summary>
    /// Same pattern over the broomstick list.
    /// </summary>
    private bool broomstickCellAnimationCompleted()
    {
        bool val = true;
        if(cellsAffectedBroomStickSide != null)
        for (int i = 0; i < cellsAffectedBroomStickSide.Count; i++)
        {
            val = cellsAffectedBroomStickSide[i].ANIMATION_COMPLETED;
            if (!val)
                break;
        }

        return val;
    }
    private bool bomberCellsAnimationCompleted()
    {
        bool val = true;
        if(cellsAffectedBomberSide != null)
        for (int i = 0; i < cellsAffectedBomberSide.Count; i++)
        {
            val = cellsAffectedBomberSide[i].ANIMATION_COMPLETED;
            if (!val)
                break;
        }

        return val;
    }
    /// <summary>
    /// True only when this cell's custom-booster, animation and new-booster-effect flags are all
    /// set and every cell in the side, bomber, cross-blaster and diagonal lists reports completion.
    /// The &amp;&amp; chain stops at the first false, so later lists are not walked then.
    /// </summary>
    public bool ANIMATION_COMPLETED
    {
        get
        {
            bool val = true;

            val = isCustomBoosterActionCompleted &&  isAnimationCompleted && IsNewBoosterEffectCompleted && leftsideCellsAnimationCompleted() && rightsideCellsAnimationCompleted() && topsideCellsAnimationCompleted() && bottomsideCellsAnimationCompleted() && bomberCellsAnimationCompleted() && crossBlasterCellsAnimationCompleted() && diagonalBlasterCellsAnimationCompleted();

            return val;
        }
    }
    public bool CELL_MOVING
    {
        get
        {
            return cellMoving;
        }
    }
    /// <summary>
    /// Ends a move. Cells with a booster loop idle. Items in the last row loop idle and move to
    /// sorting order 26, and all other cells bounce once at speed 1.5 before looping idle.
    /// </summary>
    private void cellMoveComplete()
    {
        cellMoving = false;
        if(CELL_BOOSTER != (int)Almevia.IngredientBoosters.eNone)
        {
            playCellAnimation(Almevia.CellAnimations.eIdle, true, 1, null, false);
        }
        else if (CELL_TYPE == Almevia.CellTypes.eItem && RYGameSceneManager.SharedInstance().mGridManager.isItemIsInLastRow(x_CoOrdinate, y_CoOrdinate))
        {
            playCellAnimation(Almevia.CellAnimations.eIdle, true);
            
            if(RYGameSceneManager.SharedInstance().mGridManager.isItemIsInLastRow(x_CoOrdinate,y_CoOrdinate))
            {
                changeSortingOrder(26);
            }
        }
        else
        {
            playCellAnimation(Almevia.CellAnimations.eBounce, false, 1.5f, (bool v) =>
            {
                playCellAnimation(Almevia.CellAnimations.eIdle, true);
            }, false);
        }
        // Nulling m_path means the next addToPath allocates a fresh list, while m_pathIds keeps
        // its list object and is only emptied.
        m_path = null;
        if(m_pathIds != null)
        {
            m_pathIds.Clear();
        }
    }
    /// <summary>
    /// Creates the list on first use and skips a position already present, so a path revisiting a
    /// point keeps only its first occurrence.
    /// </summary>
    public void addToPath(Vector3 pos)
    {
        if (m_path == null)
        {
            m_path = new List<Vector3>();
        }
        if (!m_path.Contains(pos))
            m_path.Add(pos);
    }
    /// <summary>
    /// Creates the list on first use and ignores an id already present. An id one above or below an
    /// existing id is added only when this cell's own grid coordinates hold a portal that is not
    /// eNone; if the portal matrix is null it is dropped. With [5], adding 9 succeeds, but adding 6
    /// needs that portal.
    /// </summary>
    public void addToPathId(int id)
    {
        if (m_pathIds == null)
        {
            m_pathIds = new List<int>();
        }

        bool alreadyExist = false;
        for (int i = 0; i < m_pathIds.Count; i++)
        {
            if(m_pathIds[i] == id)
            {
                alreadyExist = true;
                break;
            }
        }

        if (!alreadyExist)
        {
            if (m_pathIds.Contains(id + 1) || m_pathIds.Contains(id - 1))
            {
                RYPortal[,] PortalMatrix = RYGameSceneManager.SharedInstance().mGridManager.m_portalCells;
                if (PortalMatrix != null)
                {
                    if (PortalMatrix[x_CoOrdinate, y_CoOrdinate].PORTAL_TYPE != CellPortalType.eNone)
                        m_pathIds.Add(id);
                }
            }
            else
            {
                m_pathIds.Add(id);
            }
        }
    }
    /// <summary>
    /// Empties only the position list; path ids are left as they are.
    /// </summary>
    public void clearPath()
    {
        if(m_path != null)
        {
            m_path.Clear();
        }
    }
    public Almevia.IngredientBlockers CELL_BLOCKER
    {
        get
        {
            return m_cellBlockerType;
        }
    }
    public BoosterData CELL_BOOSTER_DATA
    {
        get
        {
            return m_booster;
        }
    }


    /// <summary>
    /// With no booster data this reports eNone as an int, and CELL_BOOSTER_RANGE below reports 0,
    /// so callers need no null check.
    /// </summary>
    public int CELL_BOOSTER
    {
        get
        {
            if (m_booster == null)
                return (int)Almevia.IngredientBoosters.eNone;

            return m_booster.m_boosterIndex;
        }
    }
    public int CELL_BOOSTER_RANGE
    {
        get
        {
            if (m_booster == null)
                return 0;

            return m_booster.m_boosterRange;
        }
    }
    public int X
    {
        get
        {
            return x_CoOrdinate;
        }
    }
    public int Y
    {
        get
        {
            return y_CoOrdinate;
        }
    }

    public bool IS_CELL_AT_EDGE_OF_TRACK
    {
        get
        {
            return mIsCellAtEdgeOfTheTrack;
        }
    }
    /// <summary>
    /// Swaps the shader on the skeleton asset, when there is one, and on the cell and blocker
    /// renderers. Reading Renderer.material gives each renderer its own material instance. Any
    /// exception on the cell renderer is swallowed so the blocker renderer is still updated, but
    /// the blocker line has no such guard.
    /// </summary>
    public void changeShader(Shader sh)
    {
        SkeletonDataAsset _gridbgAsset = m_cellSpinModel.getSkeletonAsset();
        if (_gridbgAsset != null)
            _gridbgAsset.ChangeShader(sh);

        try
        {
            m_cellRender.material.shader = sh;
        }
        catch
        {

        }

        m_blockerRender.material.shader = sh;

    }
    /// <summary>
    /// These coordinates feed X and Y, the last-row check in cellMoveComplete and the portal lookup
    /// in addToPathId.
    /// </summary>
    public void setCoOrdinatesOfCell(int x, int y)
    {
        x_CoOrdinate = x;
        y_CoOrdinate = y;
    }

    public int InitialBunnyStrength
    {
        get
        {
            return mInitialBunnyStrength;
        }
    }
    public int InitialBunnyMoves
    {
        get
        {
            return mInitialbunnyMoves;
        }
        set
        {
            mInitialbunnyMoves = value;
        }
    }
    public int BunnyMoves
    {
        get
        {
            return mBunnyMoves;
        }
        set
        {
            mBunnyMoves = value;
        }
    }
    public int InitialHoneyData
    {
        get
        {
            return mInitialHoneyData;
        }
    }

    /// <summary>
    /// The first argument is the initial move count and the second the current one, which is the
    /// reverse of the order of the assignments below.
    /// </summary>
    public void UpdateBunnyData(int inIntialBunnyMoves, int inBunnyMoves)
    {
        mBunnyMoves = inBunnyMoves;
        mInitialbunnyMoves = inIntialBunnyMoves;
    }
    public void SetInitialBlockerStrengthForBunny(int inStrength)
    {
        mInitialBunnyStrength = inStrength;
    }
    public Almevia.IngredientsType CELL_INDEX
    {
        get
        {
            return m_cellIndex;
        }
    }

    /// <summary>
    /// Raises the sorting order to 16 and, over 0.2 s, slides the ingredient up-left while
    /// shrinking it to zero, as the eater model enlarged to 1.2 plays its eat animation with a
    /// flash and a sound. When that animation ends the ingredient is restored to full scale at the
    /// origin and the callback receives true; the eater's 1.2 scale is left as it is.
    /// </summary>
    public void animateColorEaterEatingAnimation(Action<bool> callback)
    {
        changeSortingOrder(16);
        m_cellSpinModel.transform.DOLocalMove(new Vector3(-.4f, .5f, 0), 0.2f);
        m_cellSpinModel.transform.DOScale(new Vector3(0, 0, 0), 0.2f);
        string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.eEat);
        m_blockerSpinModel.transform.localScale = Vector3.one * 1.2f;
        RYFlashEffectPiece fObj = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
        fObj.StartAnimation(m_blockerSpinModel.transform.position);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_rat_eating_ingredient);
        m_blockerSpinModel.playAnimationNoRandom(animName, false, (bool b) => {
            m_cellSpinModel.transform.localScale = Vector3.one;
            m_cellSpinModel.transform.localPosition = Vector3.zero;
            if (callback != null)
            {
                callback(true);
            }
        }, 2f);
    }
    public Almevia.IngredientBlockers SPAWN_TYPE
    {
        get
        {
            return mSpawnBlocker;
        }
        set
        {
            mSpawnBlocker = value;
        }
    }
}
