/*
 * Runs the magic wand booster and a few timed board effects as Unity coroutines on the grid
 * manager. handlePreUpdates checks the tapped cell and charges the booster. It snapshots every
 * eNormal cell and turns those cells into eBlancingEntity placeholders. It then refills the
 * placeholders, either regrouped by ingredient into connected regions or in capture order. Finally
 * it animates the items into and out of the magic bowl. m_isGridBusy is shared across these
 * coroutines: the wand sets it for its whole run, and the wobble effect skips any tween while it
 * is set. The rest are short delayed actions: chef visibility, a text effect, a diagonal wave over
 * collectibles, and tutorial triggers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using Stores;
using UnityEngine;
using UnityEngine.UI;

public partial class RYGridManager : MonoBehaviour
{
    /// <summary>
    /// Polls once per frame until m_boardShuffling becomes true, then shows every chef; if the flag
    /// never turns true, the coroutine never finishes.
    /// </summary>
    private IEnumerator WaitToActivateAllChefs()
    {
        yield return new WaitUntil(() => (m_boardShuffling == true));
        RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
    }

    //dynamic booster animation
    private IEnumerator DoDynamicBoosterAnimation(Dictionary<string, object> obj)
    {
        // These casts unbox, so "wait_time" must hold a boxed float exactly (a boxed int or double
        // throws InvalidCastException) and "audio_clip" a boxed AudioClips; "text" may be any
        // non-null object because only ToString is called, and a missing key throws
        // KeyNotFoundException.
        float waitTime = (float)obj["wait_time"];
        string text = obj["text"].ToString();
        AudioClips clip = (AudioClips)obj["audio_clip"];
        var wait = new WaitForSeconds(waitTime);
        yield return wait;
        AnimateTextEffect(text, clip);
    }

    /// <summary>
    /// Applies the magic wand to the whole board when inCell passes every filter below and the grid
    /// is idle; otherwise it only zeroes the scroll sensitivity and ends.
    /// </summary>
    private IEnumerator handlePreUpdates(RYCell inCell)
    {
        RYGamePlayScreen gameplayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        // Scrolling stays locked from here on; it is set back to 2 only at the very end of a
        // completed wand run, and only when more than three boosters are unlocked.
        gameplayScreen.m_scrollController.SetScrollSensitivity(0f);

        bool canUseBooster = true;
        bool canUseMagicWand = true;

        canUseMagicWand = RYGridConfigManger.Instance().checkIfMagicWandAffects();
        // While tutorial 252 is showing, the wand is accepted only on the cell whose id equals the
        // first MATCH_CELLS entry after Convert.ToInt32, so a tap anywhere else is rejected.
        if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 252))
        {        
            if (getIdByIndex(inCell.X, inCell.Y) == System.Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0]))
            {
                canUseBooster = true;
            }
            else
            {
                canUseBooster = false;
            }
        }
        // Tapping a cell of any of these types rejects the wand.
        var excludedList = new List<CellTypes>()
        {
            CellTypes.eEmpty,
            CellTypes.eInvalid,
            CellTypes.eItem,
            CellTypes.eStar,
            CellTypes.eCrab,
            CellTypes.eBasket,
            CellTypes.ePlant,
            CellTypes.eChocolateMonster,
            CellTypes.ePumkin,
            CellTypes.eCandies,
            CellTypes.eJar,
            CellTypes.eLargeBlockerBottom,
            CellTypes.eJumpingMonster,
            CellTypes.eJelly,
            CellTypes.eJumpingBunny,
            CellTypes.eHoneyJar
        };

        // Tapping a cell holding any of these ingredients also rejects the wand.
        var excludedIngList = new List<IngredientsType>()
        {
            IngredientsType.eBroomStick,
            IngredientsType.eHumptyDumpty,
            IngredientsType.eGummyBear,
            IngredientsType.eFrenchFries,
            IngredientsType.eDonut,
            IngredientsType.eConeGirl,
            IngredientsType.eCandy,
            IngredientsType.eRainbow,
            IngredientsType.eStar,
            IngredientsType.eItem
        };

        var excludedBlockerList = new List<IngredientBlockers>();
        // Every blocker value except eNone, so a tapped cell carrying any blocker at all rejects
        // the wand.
        excludedBlockerList = Enum.GetValues(typeof(IngredientBlockers)).Cast<IngredientBlockers>().ToList();
        excludedBlockerList.Remove(IngredientBlockers.eNone);
        // All four conditions must hold: allowed type, allowed ingredient, no blocker, and the
        // tutorial check.
        bool canUseGameMechanism = !excludedList.Contains(inCell.CELL_TYPE) && !excludedIngList.Contains(inCell.CELL_INDEX) 
            && !excludedBlockerList.Contains(inCell.CELL_BLOCKER) && canUseBooster;
        
        if (canUseGameMechanism)
        {
            var cellDetailList = new List<RYCellDetails>();
            // Guards against a second run while one is in progress: the flag is set before the
            // board is rearranged and cleared only after the animations finish.
            if (!m_isGridBusy)
            {
                mInGameBoosterUsageDone = false;
                hideBoosterUsageUI();
                RYGamePlayScreen gamePlayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
                if (gamePlayScreen != null)
                    gamePlayScreen.deselectInGameBooster(InGameUIDisplay.eMagicWand);
                gamePlayScreen.DisableChefUpgradeButtonOnBoosterUsage();

                RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);

                // The booster is charged only outside a tutorial and only when
                // checkIfMagicWandAffects is true; the count is clamped so a stock of 0 is saved
                // as 0, not -1.
                if (!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && RYGridConfigManger.Instance().checkIfMagicWandAffects())
                {
                    int remBoosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
                    remBoosterCount--;
                    remBoosterCount = remBoosterCount >= 0 ? remBoosterCount : 0;
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, remBoosterCount, true);

                    RYAnalyticsEventManager.SharedInstance().BoosterSinks(RYGamePlayer.SharedInstance().CURRENT_LEVEL, VirtualPurchaseItems.eMagicWand);
                    RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(VirtualPurchaseItems.eMagicWand, 1);
                }
                RYGameSceneManager.SharedInstance().OnMagicWandUsed();
                var magicWand = m_piecesMechanism.getAvailableMagicWand();
                magicWand.StartMagicWandAnimation();
                RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);
                
                m_isGridBusy = true;
                // Captures each eNormal cell's ingredient, blocker, strength, booster data and
                // (row, col) in row-major order before the board is rewritten.
                for (int row = 0; row < m_GridRowCount; row++)
                {
                    for (int col = 0; col < m_GridColumnCount; col++)
                    {
                        if (m_cells[row, col].CELL_TYPE == CellTypes.eNormal)
                        {
                            RYCellDetails cDetails = new RYCellDetails();
                            cDetails.changeCellTypeTo(m_cells[row, col].CELL_INDEX, m_cells[row, col].CELL_BLOCKER,
                                m_cells[row, col].BLOCKER_STRENGTH,
                                new BoosterData(m_cells[row, col].CELL_BOOSTER, m_cells[row, col].CELL_BOOSTER_RANGE));
                            cDetails.setCoOrdinatesOfCell(row, col);
                            cellDetailList.Add(cDetails);
                            // Only the ingredient is replaced; the blocker, strength and booster
                            // data stay. The eBlancingEntity value marks the cell as an empty slot
                            // that the placement passes below look for.
                            m_cells[row, col].changeCellTypeTo(IngredientsType.eBlancingEntity,
                                m_cells[row, col].CELL_BLOCKER, m_cells[row, col].BLOCKER_STRENGTH,
                                m_cells[row, col].CELL_BOOSTER_DATA);
                        }
                    }
                }

                /*
                 magic bowl algo starts here
                 */

                //run the algor only if a MM isn't guarenteed otherwise just do a normal shuffle ourside the condition
                if (RYGridConfigManger.Instance().checkIfMagicWandAffects() || mMagicWandMatchCount > 0)
                {
                    // Ascending ingredient order puts equal ingredients next to each other, which
                    // the run-splitting loop relies on.
                    cellDetailList.Sort((RYCellDetails c2, RYCellDetails c1) =>
                        c2.INGREDIENT_TYPE.CompareTo(c1.INGREDIENT_TYPE));

                    var groups = new List<List<RYCellDetails>>();
                    int begin = 0;
                    int groupLength = 0;
                    // Splits the sorted list into runs of equal ingredient. For types A,A,B: at
                    // k=1, A differs from B, so range (0,2) is added and begin becomes 2. The last
                    // run is added after the loop.
                    for (int k = 0;k<cellDetailList.Count - 1;k++)
                    {
                        groupLength++;

                        if (cellDetailList[k].INGREDIENT_TYPE != cellDetailList[k + 1].INGREDIENT_TYPE)
                        {
                            groups.Add(cellDetailList.GetRange(begin,groupLength));
                            begin = k+1;
                            groupLength = 0;
                        }
                    }
                    // The loop stops one short of the end and never counts the final element,
                    // hence groupLength+1. With a single cell the loop does not run, and
                    // GetRange(0, 1) holds that cell.
                    groups.Add(cellDetailList.GetRange(begin,groupLength+1));
                
                    groups.Sort((List<RYCellDetails> c2, List<RYCellDetails> c1) => c2.Count.CompareTo(c1.Count));

                    List<RYCellDetails> finalCellList = new List<RYCellDetails>();

                    // Sorting largest first and then appending from the back leaves finalCellList
                    // with the smallest group first. Sizes 5,2,3 become 2,3,5. Groups of equal
                    // size have no guaranteed order, since List.Sort is unstable.
                    groups.Sort((List<RYCellDetails> a,List<RYCellDetails> b) => b.Count.CompareTo(a.Count));
                    for (int k = groups.Count - 1; k >= 0; k--)
                    {
                        finalCellList.AddRange(groups[k]);
                    }
                
                    int groupIndex = 0;
                    var neighbourCells = new List<RYCell>();
                    int tempCount = finalCellList.Count;
                    // Tracks which group is being laid down; a mismatch with
                    // finalCellList[groupIndex] means the previous group is used up.
                    IngredientsType currentIngredient = finalCellList[groupIndex].INGREDIENT_TYPE;
                    bool changeIngreCondition;
                    
                    /*
                     * rearange the grid in following order - (satisfy 1 & 2) 
                     * 1. place the 3 ing in the first cell in grid
                     * 2. place the next box anywhere in the adjacent 8 grids
                     * 3. filled in shuffled manner
                     */
                    for (int row = 0; row < m_GridRowCount;row++)
                    {
                        for (int col = 0; col < m_GridColumnCount;col++)
                        {
                            // Each grid cell starts a fresh region. Only a placeholder becomes the
                            // seed, so cells already filled are skipped on every rescan.
                            neighbourCells.Clear();
                            //check is the cell is a blancingEntity
                            if (m_cells[row, col].CELL_INDEX == IngredientsType.eBlancingEntity)
                            {
                                neighbourCells.Clear();
                                neighbourCells.Add(m_cells[row, col]);
                            }
                            
                            changeIngreCondition = false;
                            // neighbourCells.Count is re-read on every pass and filled cells are
                            // appended below, so this loop grows the current group outward like a
                            // breadth-first flood from the seed.
                            for (int k = 0; groupIndex < tempCount && k < neighbourCells.Count; k++)
                            {
                                // A new group restarts the scan at the top-left: col is set to -1
                                // so that the column loop's increment brings it to 0 in row 0. The
                                // next group then seeds at the first placeholder left.
                                if (groupIndex < finalCellList.Count && currentIngredient != finalCellList[groupIndex].INGREDIENT_TYPE)
                                {
                                    currentIngredient = finalCellList[groupIndex].INGREDIENT_TYPE;
                                    row = 0;
                                    col = -1;
                                    break;
                                }
                                if (neighbourCells[k].CELL_INDEX == IngredientsType.eBlancingEntity)
                                {
                                    var cell = finalCellList[groupIndex];
                                    groupIndex++;
                                    
                                    neighbourCells[k].changeCellTypeTo(cell.INGREDIENT_TYPE,
                                        cell.CELL_BLOCKER, cell.BLOCKER_STRENGTH,
                                        cell.CELL_BOOSTER_DATA);
                                    neighbourCells[k].updateCellDisplay(true);
                                    // The item is first placed at its source cell's position, and
                                    // the from/to pair is saved so the bowl animation can later
                                    // move it from its old spot to its new one.
                                    neighbourCells[k].transform.position =
                                        m_gridPositions[cell.X, cell.Y].transform.position;
                                    neighbourCells[k].SaveItemMovementDetailsToMagicBowl(
                                        m_gridPositions[cell.X,cell.Y].transform.position,
                                        m_gridPositions[neighbourCells[k].X,neighbourCells[k].Y].transform.position);
                                }
                                // Candidate cells around the current region cell; only those still
                                // holding a placeholder are filled.
                                var adjCells = getAdjacentCells(neighbourCells[k]);
                                
                                int count1 = adjCells.Count;
                                RYCell cellTofill = null;
                                
                                // When the region has no placeholder neighbours left, the outer
                                // scan moves on and seeds the same ingredient elsewhere. That is
                                // how one group can end up in several clusters.
                                for (int l = 0; groupIndex < tempCount && l < count1; l++)
                                {
                                    if (groupIndex < finalCellList.Count && currentIngredient != finalCellList[groupIndex].INGREDIENT_TYPE)
                                    {
                                        currentIngredient = finalCellList[groupIndex].INGREDIENT_TYPE;
                                        changeIngreCondition = true;
                                        break;
                                    }
                                    if (adjCells[l].CELL_INDEX == IngredientsType.eBlancingEntity)
                                    {
                                        var cell = finalCellList[groupIndex];
                                        groupIndex++;

                                        adjCells[l].changeCellTypeTo(cell.INGREDIENT_TYPE,
                                            cell.CELL_BLOCKER, cell.BLOCKER_STRENGTH,
                                            cell.CELL_BOOSTER_DATA);
                                        adjCells[l].updateCellDisplay(true);
                                        adjCells[l].transform.position =
                                            m_gridPositions[cell.X, cell.Y].transform.position;
                                        adjCells[l].SaveItemMovementDetailsToMagicBowl(
                                            m_gridPositions[cell.X,cell.Y].transform.position,
                                            m_gridPositions[adjCells[l].X,adjCells[l].Y].transform.position);
                                        
                                        cellTofill = adjCells[l];
                                        
                                        // Queued so that the filled cell's own neighbours are
                                        // tried later in the k loop.
                                        if (cellTofill != null && !neighbourCells.Contains(cellTofill))
                                        {
                                            neighbourCells.Add(cellTofill);
                                        }
                                    }
                                }
                                /* if the ingredient changed while filling the adjacent cells,
                                 * restart the loop from the beginning of the grid */
                                if (changeIngreCondition)
                                {
                                    row = 0;
                                    col = -1;
                                    break;
                                }
                            }
                            
                            // All captured items are placed. Setting row to the row count makes
                            // the outer condition fail after its increment.
                            if (groupIndex >= tempCount)
                            {
                                //exits out both the loops
                                row = m_GridRowCount;
                                col = m_GridColumnCount;
                                break;
                            }
                        }
                    }

                    /*
                     * if entire matrix has been covered the below if condition gets breached -> 
                     * checks how many clusters have been formed, and merge the cluster
                     */
                    mMagicBowlAlgo.Initialization(groups.Count,this);
                    // The algorithm is given the group count and this grid; MergeClusters is
                    // called only when the number of clusters it reports exceeds the number of
                    // ingredient groups.
                    int count = mMagicBowlAlgo.TotalClustersFormed();
                    if ( count > groups.Count) //ideal count should be less or equal, to the groups family count
                    {
                        mMagicBowlAlgo.MergeClusters(groups.Count,this);
                    }
                }
                else
                {
                    // if mm is guaranteed then auto-increment the mw move count
                    mMagicWandMatchCount++;
                    
                    // Placeholders are visited in the same row-major order that built
                    // cellDetailList. When the placeholders are exactly the cells converted above,
                    // each one gets its own snapshot back.
                    int i = 0;
                    
                    //uses mm guarantee shuffle method based variables to do outside condition shuffling in case of
                    //a grid without MM
                    for (int row = 0; row < m_GridRowCount;row++)
                    {
                        for (int col = 0; col < m_GridColumnCount;col++)
                        {
                           if (m_cells[row, col].CELL_INDEX == IngredientsType.eBlancingEntity)
                           {
                               var cell = cellDetailList[i++];
                               m_cells[row,col].changeCellTypeTo(cell.INGREDIENT_TYPE,
                                   cell.CELL_BLOCKER, cell.BLOCKER_STRENGTH,
                                   cell.CELL_BOOSTER_DATA);
                               m_cells[row,col].updateCellDisplay(true);
                               m_cells[row, col].transform.position =
                                   m_gridPositions[cell.X, cell.Y].transform.position;
                               m_cells[row,col].SaveItemMovementDetailsToMagicBowl(
                                   m_gridPositions[cell.X,cell.Y].transform.position,
                                   m_gridPositions[m_cells[row,col].X,m_cells[row,col].Y].transform.position);
                           }
                        }
                    }
                }
                /*
                 * magic bowl algo ends here
                 */

                //the only responsibility the below loop has is to move the cells frame by frame
                for (int row = 0; row < m_GridRowCount; row++)
                {
                    for (int col = 0; col < m_GridColumnCount; col++)
                    {
                        if (m_cells[row, col].CELL_TYPE == CellTypes.eNormal)
                        {
                            // Every eNormal cell starts its move toward the bowl, using the
                            // from/to positions saved during placement.
                            m_cells[row, col].MoveItemToMagicBowl();
                        }
                    }
                }
                // Gives the move into the bowl a second before the displays are refreshed and the
                // bowl rotates.
                var wait = new WaitForSeconds(1.0f);
                yield return wait;

                for (int row = 0; row < m_GridRowCount; row++)
                {
                    for (int col = 0; col < m_GridColumnCount; col++)
                    {
                        if (m_cells[row, col].CELL_TYPE == CellTypes.eNormal)
                        {
                            m_cells[row, col].updateCellDisplay(true);
                        }
                    }
                }

                magicWand.PlayBowlRotateAnimation();
                wait = new WaitForSeconds(1.0f);
                yield return wait;
                
                for (int row = 0; row < m_GridRowCount; row++)
                {
                    for (int col = 0; col < m_GridColumnCount; col++)
                    {
                        if (m_cells[row, col].CELL_TYPE == CellTypes.eNormal)
                        {
                            // Sends each item from the bowl to its newly assigned grid position.
                            m_cells[row, col].MoveItemFromMagicBowl();
                        }
                    }
                }

                if (gamePlayScreen != null)
                    gamePlayScreen.updateInGameBoosterCount();

                // The fixed RYConstants waits let the return animation settle before input and
                // chefs come back.
                yield return RYConstants.kOnePointFiveSeconds;
                yield return RYConstants.kPointTwoSeconds;
                gamePlayScreen.EnableChefUpgradeButtonOnBoosterUsage();
                RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
                // Clearing the busy flag here, after all movement, is what lets the next wand use
                // or star wobble run.
                m_isGridBusy = false;
                mGridGamePlayState = GridGamePlayState.ePlay;
                mInGameBoosterUsageDone = true;
                // Called only after every item has landed, so the saved initial state is the
                // rearranged layout.
                saveIntialCellState();
                yield return RYConstants.kPointEightSeconds;
                yield return RYConstants.kOnePointFiveSeconds;
                // With three or fewer unlocked boosters, the sensitivity set to 0 at the start is
                // left in place.
                if (gameplayScreen.UnlockedBoosters.Count > 3)
                {
                    gameplayScreen.m_scrollController.SetScrollSensitivity(2f);
                }
            }
        }
    }

    /// <summary>
    /// Shakes a star cell and then its same-row neighbours in sequence. Each tween is skipped if
    /// the grid is busy at the moment it would start.
    /// </summary>
    private IEnumerator wobbleStarCell(RYCell starCell)
    {
        RYCell leftCell = null;
        RYCell rightCell = null;
        // Neighbours are m_cells[X, Y±1]; Y is bounds-checked against the column count, so a star
        // at the edge has only one neighbour.
        if (starCell.Y - 1 >= 0)
        {
            leftCell = m_cells[starCell.X, starCell.Y - 1];
        }
        if (starCell.Y + 1 < m_GridColumnCount)
        {
            rightCell = m_cells[starCell.X, starCell.Y + 1];
        }

        if (!m_isGridBusy)
        {
            // Relative yoyo with two loops: the star moves 0.25 right and back, and on completion
            // 0.25 left and back, each leg lasting 0.4 seconds.
            starCell.transform.DOLocalMoveX(0.25f, 0.4f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InExpo).SetRelative()
                .OnComplete(() =>
                {
                    starCell.transform.DOLocalMoveX(-0.25f, 0.4f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InExpo).SetRelative();
                });
        }
        yield return new WaitForSeconds(0.5f);

        // The right neighbour moves half a second after the star starts, the left one 0.6 seconds
        // after that, each by 0.15 and back.
        if (rightCell != null && !m_isGridBusy)
        {
            rightCell.transform.DOLocalMoveX(0.15f, 0.4f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutExpo).SetRelative();
        }
        yield return new WaitForSeconds(0.6f);

        if (leftCell != null && !m_isGridBusy)
        {
            leftCell.transform.DOLocalMoveX(-0.15f, 0.4f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutExpo).SetRelative();
        }
    }

    private delegate void GameEvent();

    /// <summary>
    /// Plays a wave animation on collectibles, sweeping anti-diagonals from the top-left corner.
    /// m_napkinAnimating prevents two sweeps from overlapping.
    /// </summary>
    private IEnumerator wavinghand()
    {
        if (m_collectiblesLayout != null)
        {
            if (mCollectibleExistForCurrentGrid && !m_napkinAnimating)
            {
                m_napkinAnimating = true;
                // Each value of col is one anti-diagonal with row + column == col; only index sums
                // up to 2*m_GridRowCount - 1 are visited. For col = 2 the cells visited are [2,0],
                // [1,1] and [0,2].
                for (int col = 0; col < 2 * m_GridRowCount; col++)
                {
                    bool hasCollectible = false;
                    int count = 0;
                    for (int a = col; a >= 0; a--)
                    { 
                        // Diagonal positions that fall outside the grid are skipped, but count
                        // still advances so the sum stays equal to col.
                        if (a < m_GridRowCount && count < m_GridColumnCount)
                        {
                            // A COLLECTIBLE_ID of zero is treated as no collectible.
                            if (m_collectiblesLayout != null && m_collectiblesLayout[a, count] != null && (int)m_collectiblesLayout[a, count].COLLECTIBLE_ID != 0)
                            {
                                hasCollectible = true;
                                m_collectiblesLayout[a, count].playWaveAnimation();
                            }
                        }
                        count++;
                    }

                    if (hasCollectible)
                    {
                        // The pause comes only after a diagonal that actually waved, so empty
                        // diagonals add no delay.
                        yield return new WaitForSeconds(0.8f);
                    }
                }
                m_napkinAnimating = false;
            }
            // This 4-second pause runs whenever the layout exists, even when the sweep was
            // skipped, so a caller that yields on this coroutine waits at least that long.
            yield return new WaitForSeconds(4.0f);
        }
    }
    
    private IEnumerator shouldEndLevel()
    {
        // After a fixed 2.6-second delay, marks the current tutorial as executed.
        yield return new WaitForSeconds(2.6f);
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
    }

    private IEnumerator shouldDisplayTutorial(float waitTime)
    {
        // waitTime is in seconds; the current tutorial is displayed only after that delay.
        yield return new WaitForSeconds(waitTime);
        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
    }
}
