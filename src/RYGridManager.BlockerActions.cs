using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Linq;

public partial class RYGridManager : MonoBehaviour
{
    #region BUNNY_MOVE
    /// <summary>
    /// Picks up to count distinct Normal cells for the blocker to land on. When the drop threshold
    /// is reached and the final layout is not loading, cells whose neighbours are outside every
    /// possible ingredient match are tried first. Otherwise any free Normal cell is picked at
    /// random.
    /// </summary>
    private List<RYCell> GetCellsForBunny(List<RYCell> inAvoidTheseCells, int count)
    {
        List<RYCell> lTempList = new List<RYCell>();
        List<RYCell> lFreeToFill = new List<RYCell>();
        List<RYCell> freeCells = new List<RYCell>();

        bool sub_target_spawn = false;
        // Loading the final layout takes priority over the drop threshold, so sub_target_spawn is
        // true only when the threshold is reached and the final layout cannot load.
        if (RYGridConfigManger.Instance().CanLoadFinalLayout())
        {
            sub_target_spawn = false;
        }
        else if (RYGridConfigManger.Instance().DropPercentageReached)
        {
            sub_target_spawn = true;
        }
        else
        {
            sub_target_spawn = false;
        }

        bool randomCell = false;

        int fillcount = count;

        // A cell counts as free only if it is Normal and, when a track layout exists, its track
        // value is zero or less. With a null track layout every Normal cell is free.
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eNormal)
                {
                    if (null != mTrackLayout)
                    {
                        if (0 >= mTrackLayout[getIdByIndex(i, j)])
                        {
                            freeCells.Add(m_cells[i, j]);
                        }
                    }
                    else
                    {
                        freeCells.Add(m_cells[i, j]);
                    }
                }

            }
        }

        if (sub_target_spawn)
        {
            List<List<RYCell>> lPossibleMatches = new List<List<RYCell>>();
            // Possible matches are gathered for the five ingredient groups only when at least one
            // free cell exists, so an empty board leaves the match list empty.
            if (freeCells.Count > 0)
            {
                lPossibleMatches.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(Almevia.IngredientsType.eFruits));
                lPossibleMatches.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(Almevia.IngredientsType.eVeggies));
                lPossibleMatches.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(Almevia.IngredientsType.eMeat));
                lPossibleMatches.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(Almevia.IngredientsType.eMilkProducts));
                lPossibleMatches.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(Almevia.IngredientsType.eSpices));
            }

            int count1 = freeCells.Count;
            int count2 = lPossibleMatches.Count;
            RYCell currentCell = null;
            List<RYCell> adjList = new List<RYCell>();
            for (int i = 0; i < count1; i++)
            {
                currentCell = freeCells[i];
                adjList.Clear();
                int x = currentCell.X;
                int y = currentCell.Y;
                // Neighbours are read with the first index as X. The vertical bounds check uses
                // m_GridColumnCount and the horizontal one uses m_GridRowCount, so both depend on
                // how X and Y map onto rows and columns.
                int right = x + 1;
                int down = y - 1;
                int up = y + 1;
                int left = x - 1;

                if (down >= 0)
                {
                    if (m_cells[x, down].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells[x, down].CELL_TYPE != Almevia.CellTypes.eInvalid)
                    {
                        RYStickUnit c = getInBetweenStick(currentCell, m_cells[x, down]);
                        // A neighbour is reachable only when there is no stick between the two
                        // cells or the stick's strength has dropped to zero.
                        if (c == null || c.STRENGTH == 0)
                        {
                            adjList.Add(m_cells[x, down]);
                        }
                    }
                }

                if (up < m_GridColumnCount)
                {
                    if (m_cells[x, up].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells[x, up].CELL_TYPE != Almevia.CellTypes.eInvalid)
                    {
                        RYStickUnit c1 = getInBetweenStick(currentCell, m_cells[x, up]);
                        if (c1 == null || c1.STRENGTH == 0)
                        {
                            adjList.Add(m_cells[x, up]);
                        }
                    }
                }

                if (left >= 0)
                {
                    if (m_cells[left, y].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells[left, y].CELL_TYPE != Almevia.CellTypes.eInvalid)
                    {
                        RYStickUnit sw = getInBetweenStick(currentCell, m_cells[left, y]);
                        if (sw == null || sw.STRENGTH == 0)
                            adjList.Add(m_cells[left, y]);
                    }
                }

                if (right < m_GridRowCount)
                {
                    if (m_cells[right, y].CELL_TYPE == Almevia.CellTypes.eNormal && m_cells[right, y].CELL_TYPE != Almevia.CellTypes.eInvalid)
                    {
                        RYStickUnit se = getInBetweenStick(currentCell, m_cells[right, y]);
                        if (se == null || se.STRENGTH == 0)
                            adjList.Add(m_cells[right, y]);
                    }
                }

                // A free cell goes into lFreeToFill when a neighbour is not found in any of the
                // match lists. Each cell is added at most once.
                for (int k = 0; k < adjList.Count; k++)
                {
                    for (int l = 0; l < count2; l++)
                    {
                        List<RYCell> possibleMatchList = lPossibleMatches[l];
                        if (possibleMatchList.Contains(adjList[k]))
                        {
                            break;
                        }
                        if (l == count2 - 1 && !lFreeToFill.Contains(currentCell))
                        {
                            lFreeToFill.Add(currentCell);
                        }

                    }
                }
            }
            lTempList.Clear();
            // Random picks from lFreeToFill are used only when it holds strictly more cells than
            // requested. With an equal or smaller count the code falls back to all free cells.
            if (lFreeToFill.Count > fillcount)
            {
                int j = 0;
                // Each chosen entry is removed, so later picks cannot hit it again. Entries are
                // distinct, so the Contains check does not reject a pick. This loop repeats
                // until fillcount distinct cells are found, so it needs at least that many
                // distinct cells.
                while (j < fillcount)
                {
                    int counts = lFreeToFill.Count;
                    int value = Random.Range(0, counts);

                    if (!lTempList.Contains(lFreeToFill[value]))
                    {
                        lTempList.Add(lFreeToFill[value]);
                        lFreeToFill.RemoveAt(value);
                        j++;
                    }
                }
            }
            else
            {
                int v = 0;
                // The loop stops only after fillcount cells are taken. If freeCells holds fewer
                // than fillcount cells, it keeps drawing from a list that grows shorter each time.
                // With zero cells, Random.Range(0, 0) returns 0 and the index is out of range.
                while (v < fillcount)
                {
                    int randomValue = Random.Range(0, freeCells.Count);
                    if (!lTempList.Contains(freeCells[randomValue]))
                    {
                        if (freeCells[randomValue].CELL_TYPE == Almevia.CellTypes.eNormal && freeCells[randomValue].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            lTempList.Add(freeCells[randomValue]);
                            freeCells.RemoveAt(randomValue);
                            v++;
                        }
                    }
                }
            }
        }
        else
        {
            int j = 0;
            // Plain random pick used when no sub-target spawn applies. It needs at least fillcount
            // free cells to finish, the same as the fallback branch.
            while (j < fillcount)
            {
                int value = Random.Range(0, freeCells.Count);

                if (!lTempList.Contains(freeCells[value]))
                {
                    if (freeCells[value].CELL_TYPE == Almevia.CellTypes.eNormal && freeCells[value].CELL_TYPE != Almevia.CellTypes.eInvalid)
                    {
                        lTempList.Add(freeCells[value]);
                        freeCells.RemoveAt(value);
                        j++;
                    }
                }
            }
        }
        return lTempList;
    }


#if REPEAT_OF_RYGRIDMANAGER_MATCHING_AND_CHOP
    private IEnumerator Movebunny()
    {
        yield return 0;
    }
#endif



    /// <summary>
    /// Runs once per opening of m_CanMoveChocolateMonster and clears the flag first, so a repeat
    /// call before it is set again does nothing. With no eaters it hands off to the jumping monster
    /// step.
    /// </summary>
    private void chocolateMonsterAction()
    {
        if (!m_CanMoveChocolateMonster)
        {
            return;
        }

        m_CanMoveChocolateMonster = false;

        List<RYCell> cellEaters = new List<RYCell>();
        // Monsters that can eat and are about to die are queued first. The second scan adds the
        // remaining eaters, skipping any already listed, so each monster appears once.
        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = m_GridColumnCount - 1; j >= 0; j--)
            {
                if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eChocolateMonster &&
                    m_cells[i, j].chocolateAvailableToEat() && m_cells[i, j].IsChocolateMonsterAboutToDie())
                {
                    cellEaters.Add(m_cells[i, j]);
                }
            }
        }
        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = m_GridColumnCount - 1; j >= 0; j--)
            {
                if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eChocolateMonster &&
                    m_cells[i, j].chocolateAvailableToEat() && !cellEaters.Contains(m_cells[i, j]))
                {
                    cellEaters.Add(m_cells[i, j]);
                }
            }
        }
        bool lAvailableToMove = false;
        for (int i = 0; i < cellEaters.Count; i++)
        {
            lAvailableToMove = cellEaters[i].chocolateAvailableToEat();

            if (lAvailableToMove)
            {
                break;
            }
        }

        bool availabletomove = false;
        for (int i = 0; i < cellEaters.Count; i++)
        {
            availabletomove = cellEaters[i].IsChocolateMonsterAboutToDie();
            if (availabletomove)
            {
                break;
            }
        }
        float mWaittime = 0.0f;
        if (cellEaters.Count > 0)
        {
            int total_count = 0;
            // Both branches register the same callback. waitAndFall starts once total_count
            // reaches the number of eaters, that is, after every monster's callback has fired.
            for (int i = 0; i < cellEaters.Count; i++)
            {
                if (i == cellEaters.Count - 1)
                {
                    cellEaters[i].eatMonsterEatChocolate((val) =>
                    {
                        total_count++;
                        if (total_count >= cellEaters.Count)
                        {
                            StartCoroutine(waitAndFall(mWaittime));
                        }
                    });
                }
                else
                {
                    cellEaters[i].eatMonsterEatChocolate((val) =>
                    {
                        total_count++;
                        if (total_count >= cellEaters.Count)
                        {
                            StartCoroutine(waitAndFall(mWaittime));
                        }
                    });
                }

            }
        }
        else
        {
            JumpingMonsterAction();
        }
    }

    /// <summary>
    /// Runs once per opening of mCanHoneyMove. It moves honey one step toward the jars, then starts
    /// a wait. With no jars, or when the flag is closed, it goes on to the chocolate monster step.
    /// </summary>
    private void HoneyAction()
    {
        if (mCanHoneyMove)
        {
            mCanHoneyMove = false;
            List<RYCell> lHoneyMoveCells = new List<RYCell>();
            List<RYCell> honeyJarList = new List<RYCell>();
            List<RYCell> finalCellList = new List<RYCell>();
            List<int> blockerStrength = new List<int>();


            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eHoney)
                    {
                        lHoneyMoveCells.Add(m_cells[i, j]);
                    }

                    if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eHoneyJar)
                    {
                        honeyJarList.Add(m_cells[i, j]);
                        // Marks every jar as able to take honey before this round of moves is
                        // worked out.
                        m_cells[i, j].CAN_AFFECT_HONEY_JAR = true; //This will allow other cells to move to this cell.
                    }

                }
            }

            if (honeyJarList.Count > 0)
            {
                // A count is never negative, so this branch runs even with no honey cells.
                // GetCellForHoney then takes its no-honey path, which may refill jars.
                if (lHoneyMoveCells.Count >= 0)
                {
                    // The callback runs synchronously before GetCellForHoney returns, so
                    // blockerStrength is set before the loop below reads it by the same index.
                    finalCellList = GetCellForHoney(lHoneyMoveCells, honeyJarList, (List<int> b) =>
                     {

                         blockerStrength = b;

                     });


                    bool flag = false;
                    for (int i = 0; i < finalCellList.Count; i++)
                    {
                        // Null entries mean no move for that slot. Their strength is -1 and is
                        // never applied.
                        if (finalCellList[i] != null)
                        {
                           SetHoney(finalCellList[i].X, finalCellList[i].Y, blockerStrength[i]);
                        }
                    }


                    StartCoroutine(WaitAndMakeCalculation());
                }
            }
            else
            {
                chocolateMonsterAction();
            }
        }
        else
        {
            chocolateMonsterAction();
        }
    }

    IEnumerator WaitAndMakeCalculation()
    {
        yield return new WaitForSeconds(RYLevelData.RYBLOCKER_HONEY_MOVE_TIME);
    }

    /// <summary>
    /// Returns one target cell per entry, with null meaning no move. The strength list passed to
    /// inCallBack has the same length and order, so index i in both refers to the same move. The
    /// jar list is used directly, not copied.
    /// </summary>
    private List<RYCell> GetCellForHoney(List<RYCell> inCell, List<RYCell> inHoneyJar, System.Action<List<int>> inCallBack)
    {
        List<RYCell> lFinalHoneyCell = inHoneyJar;
        List<RYCell> lHoneyMoveCells = new List<RYCell>();
        List<int> blockerSrength = new List<int>();

        // With no honey on the board, each jar may drop new honey into the cell right below it (X
        // + 1). That cell is read without a bounds check, so a jar in the last row would index
        // past the grid.
        if (inCell.Count == 0)
        {

            for (int i = 0; i < lFinalHoneyCell.Count; i++)
            {
                RYCell cell = lFinalHoneyCell[i];
                // A jar with strength 1 puts out its InitialHoneyData only when strength reduction
                // is not flagged. Any other strength refills only when it is 0 or less, first
                // being reset to INITIAL_HONEY_DATA.
                if (cell.BLOCKER_STRENGTH == 1)
                {
                    if (m_cells[cell.X + 1, cell.Y].CELL_TYPE == Almevia.CellTypes.eNormal)
                    {
                        if (cell.CAN_HONEYJAR_STRENGTH_REDUCED == false &&
                            cell.BLOCKER_STRENGTH > 0)
                        {
                            blockerSrength.Add(cell.InitialHoneyData);
                            lHoneyMoveCells.Add(m_cells[cell.X + 1, cell.Y]);

                        }
                        else
                        {
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }

                    }
                    else
                    {
                        //Add cell only if it is in normal state
                        lHoneyMoveCells.Add(null);
                        blockerSrength.Add(-1);
                    }
                }
                else
                {
                    //if honeyjar is empty then set strength for honeyjar to blocker strength
                    if (m_cells[cell.X + 1, cell.Y].CELL_TYPE == Almevia.CellTypes.eNormal
                        && cell.CAN_HONEYJAR_STRENGTH_REDUCED == false)
                    {
                        if (cell.BLOCKER_STRENGTH <= 0)
                        {
                            cell.SetBlockerStrengthForhoneyJar(cell.INITIAL_HONEY_DATA);
                            blockerSrength.Add(cell.InitialHoneyData);
                            lHoneyMoveCells.Add(m_cells[cell.X + 1, cell.Y]);
                        }
                        else
                        {
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }
                    }
                    else
                    {
                        lHoneyMoveCells.Add(null);
                        blockerSrength.Add(-1);
                    }
                }
            }
        }
        else if (inCell.Count != lFinalHoneyCell.Count)
        {
            bool flag = false;
            for (int i = 0; i < lFinalHoneyCell.Count; i++)
            {
                // The whole column below the jar is scanned, so several honey cells in one column
                // each add an entry. The returned list can then be longer than the jar list.
                for (int j = lFinalHoneyCell[i].X + 1; j < m_GridRowCount; j++)
                {
                    if (m_cells[j, lFinalHoneyCell[i].Y].CELL_BLOCKER == Almevia.IngredientBlockers.eHoney)
                    {
                        flag = true;

                        if (isItemIsInLastRow(j, lFinalHoneyCell[i].Y))
                        {
                            //CollectHoneyCell.
                            StartCoroutine(m_cells[j, lFinalHoneyCell[i].Y].CollectHoney(lFinalHoneyCell[i].X,
                                lFinalHoneyCell[i].Y, lFinalHoneyCell[i].InitialHoneyData));
                            if (lFinalHoneyCell[i].BLOCKER_STRENGTH == 1)
                            {
                                lHoneyMoveCells.Add(null);
                                blockerSrength.Add(-1);
                            }
                            else
                            {
                                if (m_cells[lFinalHoneyCell[i].X + 1, lFinalHoneyCell[i].Y].CELL_TYPE == Almevia.CellTypes.eNormal
                                && lFinalHoneyCell[i].CAN_HONEYJAR_STRENGTH_REDUCED == false &&
                                getInBetweenStick(lFinalHoneyCell[i], m_cells[lFinalHoneyCell[i].X + 1, lFinalHoneyCell[i].Y]) == null)
                                {
                                    if (lFinalHoneyCell[i].BLOCKER_STRENGTH == 0)
                                    {
                                        lFinalHoneyCell[i].SetBlockerStrengthForhoneyJar(lFinalHoneyCell[i].INITIAL_HONEY_DATA);
                                        blockerSrength.Add(lFinalHoneyCell[i].InitialHoneyData);
                                        lHoneyMoveCells.Add(m_cells[lFinalHoneyCell[i].X + 1, lFinalHoneyCell[i].Y]);
                                    }
                                    else
                                    {
                                        //Add cell only if it is in normal state
                                        lHoneyMoveCells.Add(null);
                                        blockerSrength.Add(-1);
                                    }
                                }
                                else
                                {
                                    //Add cell only if it is in normal state
                                    lHoneyMoveCells.Add(null);
                                    blockerSrength.Add(-1);
                                }
                            }
                        }
                        else
                        {
                            // j + 1 is used without a bounds check. This relies on
                            // isItemIsInLastRow being true for honey in the bottom valid row, so
                            // the else branch is not reached there.
                            if (m_cells[j + 1, lFinalHoneyCell[i].Y].CELL_TYPE == Almevia.CellTypes.eNormal
                                && lFinalHoneyCell[i].CAN_HONEYJAR_STRENGTH_REDUCED == false &&
                                (getInBetweenStick(m_cells[j, lFinalHoneyCell[i].Y],
                                m_cells[j + 1, lFinalHoneyCell[i].Y]) == null || getInBetweenStick(m_cells[j, lFinalHoneyCell[i].Y],
                                m_cells[j + 1, lFinalHoneyCell[i].Y]).STRENGTH <= 0))
                            {

                                RYCell cc = m_cells[j, lFinalHoneyCell[i].Y];
                                blockerSrength.Add(cc.BLOCKER_STRENGTH);
                                ResetHoney(cc.X, cc.Y);
                                lHoneyMoveCells.Add(m_cells[cc.X + 1, cc.Y]);
                            }
                            else
                            {
                                //Add cell only if it is in normal state
                                lHoneyMoveCells.Add(null);
                                blockerSrength.Add(-1);
                            }
                        }
                    }
                }


                // No honey was found below this jar, so the jar itself may drop honey. With
                // INITIAL_HONEY_DATA of -1 it adds InitialHoneyData without changing strength.
                // Otherwise it refills only when strength is 0 or less and no live stick is below.
                if (flag == false)
                {
                    RYCell cell = lFinalHoneyCell[i];
                    if (cell.INITIAL_HONEY_DATA == -1)
                    {
                        //if honeyjar is empty then set strength for honeyjar to blocker strength
                        if (m_cells[cell.X + 1, cell.Y].CELL_TYPE == Almevia.CellTypes.eNormal
                            && cell.CAN_HONEYJAR_STRENGTH_REDUCED == false &&
                            getInBetweenStick(cell, m_cells[cell.X + 1, cell.Y]) == null)
                        {
                            blockerSrength.Add(cell.InitialHoneyData);
                            lHoneyMoveCells.Add(m_cells[cell.X + 1, cell.Y]);
                        }
                        else
                        {
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }
                    }
                    else
                    {
                        if (m_cells[cell.X + 1, cell.Y].CELL_TYPE == Almevia.CellTypes.eNormal
                        && cell.CAN_HONEYJAR_STRENGTH_REDUCED == false &&
                        cell.BLOCKER_STRENGTH <= 0 &&
                        (getInBetweenStick(cell, m_cells[cell.X + 1, cell.Y]) == null || getInBetweenStick(cell, m_cells[cell.X + 1, cell.Y]).STRENGTH <= 0))
                        {

                            cell.SetBlockerStrengthForhoneyJar(cell.INITIAL_HONEY_DATA);
                            blockerSrength.Add(cell.InitialHoneyData);
                            lHoneyMoveCells.Add(m_cells[cell.X + 1, cell.Y]);
                        }
                        else
                        {
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }

                    }
                }

                // Reset for the next jar so one column's honey does not stop refilling in another.
                flag = false;
            }
        }
        else
        {
            // With equal counts, each honey cell is handled on its own. Honey in the last row is
            // collected into the jar in its column. Other honey moves down one row when the cell
            // below is Normal and no live stick stands between them.
            for (int i = 0; i < inCell.Count; i++)
            {
                RYCell cell = inCell[i];
                RYCell hjC = null;
                if (isItemIsInLastRow(cell.X, cell.Y))
                {
                    // If several jars share the column, the last one in list order is used. If
                    // none does, hjC stays null.
                    for (int k = 0; k < lFinalHoneyCell.Count; k++)
                    {
                        if (cell.Y == lFinalHoneyCell[k].Y)
                        {
                            hjC = lFinalHoneyCell[k];
                        }
                    }


                    if (hjC.BLOCKER_STRENGTH == 1)
                    {
                        // The honey amount is read from the jar at the same index as the honey
                        // cell, not from hjC. This relies on the two lists lining up.
                        StartCoroutine(cell.CollectHoney(hjC.X, hjC.Y, lFinalHoneyCell[i].InitialHoneyData));
                        lHoneyMoveCells.Add(null);
                        blockerSrength.Add(-1);
                    }
                    else if (m_cells[hjC.X + 1, hjC.Y].CELL_TYPE == Almevia.CellTypes.eNormal
                      && hjC.CAN_HONEYJAR_STRENGTH_REDUCED == false)
                    {
                        StartCoroutine(cell.CollectHoney(hjC.X, hjC.Y, lFinalHoneyCell[i].InitialHoneyData));

                        if (hjC.BLOCKER_STRENGTH == 0)
                        {
                            hjC.SetBlockerStrengthForhoneyJar(hjC.INITIAL_HONEY_DATA);
                            blockerSrength.Add(hjC.InitialHoneyData);
                            lHoneyMoveCells.Add(m_cells[hjC.X + 1, hjC.Y]);

                        }
                        else
                        {
                            //Add cell only if it is in normal state
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }

                    }
                    else
                    {
                        //Add cell only if it is in normal state
                        lHoneyMoveCells.Add(null);
                        blockerSrength.Add(-1);
                    }
                }
                else
                {
                    // Honey with no row below stays in place and gets a null entry.
                    if (cell.X + 1 < m_GridRowCount)
                    {
                        if (m_cells[cell.X + 1, cell.Y].CELL_TYPE == Almevia.CellTypes.eNormal &&
                            (getInBetweenStick(m_cells[cell.X, cell.Y],
                            m_cells[cell.X + 1, cell.Y]) == null || getInBetweenStick(m_cells[cell.X, cell.Y],
                            m_cells[cell.X + 1, cell.Y]).STRENGTH <= 0))
                        {
                            blockerSrength.Add(cell.BLOCKER_STRENGTH);
                            // The honey's strength is recorded before ResetHoney clears the cell,
                            // so the value can be put back at the target cell.
                            ResetHoney(cell.X, cell.Y);

                            lHoneyMoveCells.Add(m_cells[cell.X + 1, cell.Y]);

                        }
                        else
                        {
                            //Add cell only if it is in normal state
                            lHoneyMoveCells.Add(null);
                            blockerSrength.Add(-1);
                        }
                    }
                    else
                    {
                        //Add cell only if it is in normal state
                        lHoneyMoveCells.Add(null);
                        blockerSrength.Add(-1);
                    }

                }
            }
        }


        inCallBack(blockerSrength);
        return lHoneyMoveCells;
    }

    public bool SetHoneyJarAffectValue(int x, int y)
    {
        bool flag = false;
        for (int i = 0; i < m_GridRowCount; i++)
        {
            if (m_cells[i, y].CELL_BLOCKER == Almevia.IngredientBlockers.eHoneyJar)
            {
            }
        }
        return flag;
    }

    #endregion

    #region JUMPINGCHOCOLATEMONSTER
    /// <summary>
    /// Runs once per opening of m_CanChocolateMonsterJump. Active jumping monsters are listed only
    /// when a candy cell is available to eat. The check is board-wide, so it is the same for every
    /// monster.
    /// </summary>
    private void JumpingMonsterAction()
    {
        if (!m_CanChocolateMonsterJump)
        {
            return;
        }
        m_CanChocolateMonsterJump = false;

        List<RYCell> jumpMonster = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eJumpingChocolateMonster && m_cells[i, j].IsMonsterActive())
                {
                    if (IsChocolateAvailableToJumpAndEat())
                    {
                        jumpMonster.Add(m_cells[i, j]);
                    }
                }
            }
        }
        float mWaittime = 0.0f;
        if (jumpMonster.Count > 0)
        {
            int mCount = 0;
            // mCount reaches jumpMonster.Count inside the loop. If a callback fires later, it
            // finds mCount at least Count - 1, and waitAndFall can start from more than one
            // callback.
            for(int i=0;i<jumpMonster.Count;i++)
            {
                jumpMonster[i].JumpMonsterEatChocolate((val) => 
                {
                    if (mCount >= jumpMonster.Count - 1)
                    {
                        StartCoroutine(waitAndFall(mWaittime));
                    }
                });
                mCount++;
            }

        }
        else
        {
            // With no jumping monsters, play goes on to moving the cell eaters.
            StartCoroutine(moveCellEaters());
        }
    }


    /// <summary>
    /// Plays the jar lid animation for every jar in column y. The x argument is not used.
    /// </summary>
    private void OpenHoneyJatLid(int x, int y)
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            if (m_cells[i, y].CELL_BLOCKER == Almevia.IngredientBlockers.eHoneyJar)
            {
                m_cells[i, y].ChageHoneyAnimation();
            }
        }
    }

    private bool IsChocolateAvailableToJumpAndEat()
    {
        bool mCanAvailableToJump = false;
        if (m_cells != null)
        {
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eCandies && m_cells[i, j].CANDY_AVAILABLE_TO_EAT)
                    {
                        mCanAvailableToJump = true;
                        // Setting both indices to their limits, together with the break, ends both
                        // loops at the first candy found.
                        i = m_GridRowCount;
                        j = m_GridColumnCount;
                        break;
                    }
                }
            }
        }

        return mCanAvailableToJump;
    }
    #endregion



    IEnumerator waitAndFall(float waitTime)
    {

        yield return new WaitForSeconds(waitTime);

        collectItemsInLastRow();

        yield return 0;
    }

    /// <summary>
    /// The first pass only counts. The second collects each item in the last row, asking for a
    /// fresh collection slot per item. Rows are scanned bottom-up.
    /// </summary>
    private void collectItemsInLastRow()
    {
        int count1 = 0;

        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eItem && isItemIsInLastRow(i, j))
                {
                    count1++;
                }
            }
        }
        int count = 0;
        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eItem && isItemIsInLastRow(i, j))
                {
                    m_cells[i, j].collectItem(m_cells[i, j].CELL_INDEX, RYGamePlayer.SharedInstance().getAvailablePositionForCollection(), true);
                    count++;
                }
            }
        }
    }

    // If cell is an item then check if its the last row, if it is an than it can be collected.
    public bool isItemIsInLastRow(int i, int j)
    {
        // An item or a honey cell counts as in the last row when no live stick is below it, no
        // valid cell follows in its column, and, when portals exist, it is not on a portal entry.
        // Any other cell returns true by default.
        bool flag = true;

        if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eItem)
        {


            RYStickUnit inBetweenStick = getHorizontalStickOfCellAt(m_cells[i, j], Almevia.Positions.eBottom);
            if (inBetweenStick == null || inBetweenStick.STRENGTH <= 0)
            {
                if (m_portalCells == null)
                {
                    for (int k = i + 1; k < m_GridRowCount; k++)
                    {
                        if (m_cells[k, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            flag = false;
                            k = m_GridRowCount;
                        }
                    }
                }
                else if (m_portalCells != null && m_portalCells[i, j].PORTAL_TYPE != Almevia.CellPortalType.eEntry)
                {
                    for (int k = i + 1; k < m_GridRowCount; k++)
                    {
                        if (m_cells[k, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            flag = false;
                            k = m_GridRowCount;
                        }
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eHoney)
        {
            RYStickUnit inBetweenStick = getHorizontalStickOfCellAt(m_cells[i, j], Almevia.Positions.eBottom);
            if (inBetweenStick == null || inBetweenStick.STRENGTH <= 0)
            {
                if (m_portalCells == null)
                {
                    for (int k = i + 1; k < m_GridRowCount; k++)
                    {
                        if (m_cells[k, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            flag = false;
                            k = m_GridRowCount;
                        }
                    }
                }
                else if (m_portalCells != null && m_portalCells[i, j].PORTAL_TYPE != Almevia.CellPortalType.eEntry)
                {
                    for (int k = i + 1; k < m_GridRowCount; k++)
                    {
                        if (m_cells[k, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            flag = false;
                            k = m_GridRowCount;
                        }
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }

            // Checking honey in the last row also opens the lids of the jars in its column, so
            // this check has a visible side effect.
            if (flag)
            {
                OpenHoneyJatLid(i, j);
            }
        }
        return flag;
    }

    // If any any item present is in last row or not
    private bool isAnyItemIsInLastRow()
    {
        // Returns true when at least one item is in the last row and false when there are no
        // items. Every isItemIsInLastRow call made on the way can have its side effects.
        bool flag = true;
        int itemCount = 0;
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eItem)
                {
                    itemCount++;
                }
            }
        }

        if (itemCount <= 0)
        {
            flag = false;
        }
        else
        {
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eItem)
                    {
                        flag = isItemIsInLastRow(i, j);
                        if (flag == true)
                        {
                            j = m_GridColumnCount;
                            i = m_GridRowCount;
                        }
                    }


                }
            }
        }
        return flag;
    }

    public bool CAN_BUNNY_MOVE
    {
        get
        {
            return mCanBunnyMove;
        }

        set
        {
            mCanBunnyMove = value;
        }
    }

    /// <summary>
    /// Saves the cell state first. At most one fungus spreads per move, and only when
    /// spawnFungusForNextMove is set. The flag is cleared before the spread. Either way, play goes
    /// on to WobblyJellyAction.
    /// </summary>
    void spawnFungus(bool seedThrown)
    {
        mSeedsFalling = false;

        saveIntialCellState();

        if (spawnFungusForNextMove)
        {
            spawnFungusForNextMove = false;
            RYCell fungusSuggestedCell = null;
            RYCell fungusCell = null;

            List<RYCell> fungusAdjacentCell = new List<RYCell>();
            List<List<RYCell>> fungusPossibleCell = new List<List<RYCell>>();
            int countf = 0;
            List<Almevia.Positions> pos = new List<Almevia.Positions>
            {
                Almevia.Positions.eBottom,
                Almevia.Positions.eTop,
                Almevia.Positions.eLeft,
                Almevia.Positions.eRight
            };

            List<RYCell> sampleAdjacentCell = new List<RYCell>();

            // Fungus cells are scanned bottom-up. Each one lists the neighbours it may spread to:
            // no stick blocking, no blocker, a valid non-zero type that is not an item, no
            // interactable obstacle, and not locked by the track layout.
            for (int i = m_GridRowCount - 1; i >= 0; i--)
            {
                bool flag = false;
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    sampleAdjacentCell.Clear();
                    if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eFungus)
                    {
                        List<RYCell> adjCell = getAdjacentCells(m_cells[i, j]);

                        for (int k = 0; k < adjCell.Count; k++)
                        {
                            bool isLocked = false;
                            if (null != mTrackLayout)
                            {
                                isLocked = 0 < mTrackLayout[getIdByIndex(adjCell[k].X, adjCell[k].Y)];

                            }


                            if (!isSticksBlockingMatch(adjCell[k], m_cells[i, j]) &&
                                pos.Contains(getCellPosition(adjCell[k], m_cells[i, j])) &&
                                adjCell[k].CELL_BLOCKER == Almevia.IngredientBlockers.eNone &&
                                adjCell[k].CELL_TYPE != Almevia.CellTypes.eInvalid &&
                                (int)adjCell[k].CELL_TYPE != 0 &&
                                adjCell[k].CELL_TYPE != Almevia.CellTypes.eItem && //Check if its not an item
                                (adjCell[k].CELL_BOOSTER & (int)Almevia.LevelPowerUpType.eInteractableObsticle) != (int)Almevia.LevelPowerUpType.eInteractableObsticle &&
                                isLocked == false) //Check if it is a interactable wooden box or statue
                            {
                                sampleAdjacentCell.Add(adjCell[k]);
                            }
                        }

                        fungusAdjacentCell.Add(m_cells[i, j]);
                        fungusPossibleCell.Add(new List<RYCell>(sampleAdjacentCell));
                        countf++;
                    }
                }
            }

            int targetType = 0;

            // The player behaviour sets the first preference tried. Type2 starts at 4, so for it
            // targets 0 to 3 are never tried.
            switch (RYGridConfigManger.Instance().getPlayerCurrentBehaviourType())
            {
                case Almevia.PlayerBehaviourType.Type1:
                    targetType = 0;
                    break;
                case Almevia.PlayerBehaviourType.Type2:
                    targetType = 4;
                    break;
                default:
                    targetType = 0;
                    break;
            }

            // Tries each preference in turn (booster, star, broom stick, collectible, plain, any)
            // until one matches. The first matching neighbour in bottom-up scan order wins.
            // Preference 5 takes any candidate, so a spread fails only when there are no
            // candidates at all.
            do
            {
                bool targetReached = false;
                for (int i = 0; i < fungusPossibleCell.Count; i++)
                {

                    List<RYCell> possibleCell = fungusPossibleCell[i];


                    for (int j = 0; j < possibleCell.Count; j++)
                    {
                        switch (targetType)
                        {
                            //  Powerup, star, broom, item, none, all
                            case 0:
                                if (possibleCell[j].CELL_BOOSTER != (int)Almevia.LevelPowerUpType.eNone &&
                                    possibleCell[j].CELL_BOOSTER != (int)Almevia.LevelPowerUpType.eInteractableObsticle)
                                {
                                    targetReached = true;
                                    fungusSuggestedCell = possibleCell[j];
                                    fungusCell = fungusAdjacentCell[i];
                                }
                                break;
                            case 1:
                                if (possibleCell[j].CELL_TYPE == Almevia.CellTypes.eStar)
                                {
                                    targetReached = true;
                                    fungusSuggestedCell = possibleCell[j];
                                    fungusCell = fungusAdjacentCell[i];
                                }
                                break;
                            case 2:
                                if (possibleCell[j].CELL_INDEX == Almevia.IngredientsType.eBroomStick)
                                {
                                    targetReached = true;
                                    fungusSuggestedCell = possibleCell[j];
                                    fungusCell = fungusAdjacentCell[i];
                                }
                                break;
                            case 3:
                                if (getCollectibleInTheCell(possibleCell[j]) != Almevia.Collectibles.eNone)
                                {
                                    targetReached = true;
                                    fungusSuggestedCell = possibleCell[j];
                                    fungusCell = fungusAdjacentCell[i];
                                }
                                break;
                            case 4:
                                if (possibleCell[j].CELL_TYPE != Almevia.CellTypes.eStar &&
                                possibleCell[j].CELL_INDEX != Almevia.IngredientsType.eBroomStick &&
                                getCollectibleInTheCell(possibleCell[j]) == Almevia.Collectibles.eNone)
                                {
                                    targetReached = true;
                                    fungusSuggestedCell = possibleCell[j];
                                    fungusCell = fungusAdjacentCell[i];
                                }
                                break;
                            case 5:
                                targetReached = true;
                                fungusSuggestedCell = possibleCell[j];
                                fungusCell = fungusAdjacentCell[i];
                                break;
                        }

                        if (targetReached)
                            break;
                    }

                    if (targetReached)
                        break;
                }

                if (targetReached)
                    break;

                targetType++;
            } while (targetType < 6);

            if (fungusSuggestedCell != null)
            {
                // The new fungus keeps the cell's ingredient and booster and takes the strength of
                // the fungus it spread from.
                fungusSuggestedCell.changeCellTypeTo(fungusSuggestedCell.CELL_INDEX, Almevia.IngredientBlockers.eFungus, fungusCell.BLOCKER_STRENGTH, fungusSuggestedCell.CELL_BOOSTER, fungusSuggestedCell.CELL_BOOSTER_RANGE);
                fungusSuggestedCell.updateCellDisplay(true);
                // The sound plays only while moves remain, so a spread after the last move is
                // silent.
                if (RYGamePlayer.SharedInstance().REMAINING_MOVES > 0)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_01);
                }
                fungusSuggestedCell.animateFungus();

                saveIntialCellState();
            }

            WobblyJellyAction();
        }
        else
        {
            WobblyJellyAction();
        }
    }

    private void WobblyJellyAction()
    {
        CollectMussels();
    }

    void getIngredientTypeForNeutralJelly(RYCell inJellyCell, Almevia.PlayerBehaviourType inBehaviourType)
    {

    }

    IEnumerator playCellClickAudio()
    {
        yield return new WaitForEndOfFrame();
    }
}
