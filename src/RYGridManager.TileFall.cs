using System;
using Almevia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class manages all things related to the cells and its grid that
/// displays on the GameScene.
/// </summary>
public partial class RYGridManager : MonoBehaviour 
{
    /// <summary>
    /// Called before the cell fall calculations
    /// </summary>
    private void preTileFallCalculations()
    {
        // The chop-complete event, effect check and booster selection reset run before spawn
        // planning, so planning sees the board after these steps.
        GameEventManager.Instance.onEventChopAnimationComplete();
        RYGameSceneManager.SharedInstance().CheckForEffect();
        resetBoosterBlockerSelectionAnimation();
        RYCellDetails[,] spawnDetails = spawnIdCalculationsOnCellFall();

        // eBlancingEntity in the spawn map marks a cell that must receive a new piece from the
        // top. The count of such cells sets how many ingredients are generated.
        int totalNumberOfIngredientToSpawnOnTop = 0;
        for (int k = 0; k < m_GridRowCount; k++)
        {
            for (int l = 0; l < m_GridColumnCount; l++)
            {
                if (spawnDetails[k, l].INGREDIENT_TYPE == IngredientsType.eBlancingEntity)
                {
                    totalNumberOfIngredientToSpawnOnTop++;
                }
            }
        }
        // Marked as falling before the spawn list is generated and the cells are changed.
        RYGamePlayer.SharedInstance().m_itemsFalling = true;

        //Generate the list of ingredient to spawn from top
        bool isOddRow = true;
		// The order of this list is the order pieces are handed out below. Both fall modes rewrite
		// it, and with the default fall type it is used as generated.
		List<IngredientsType> ingredientsToSpawn = RYGridConfigManger.Instance ().generateIngredientBasedOnDistribution (totalNumberOfIngredientToSpawnOnTop, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));

        if (totalNumberOfIngredientToSpawnOnTop > 0)
        {
            // The fall counter only advances on moves that actually spawn something.
            RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT++;
        }

        // Calculate the ingredient id of the item that's about to fall in.
        List<IngredientsType> tempIngredients = new List<IngredientsType>();
        List<DistributionOrder> idOfcellsWhereUniquefallRequired = new List<DistributionOrder>();
        int countIdComparer = 0;

        // Analyse ingredient type to be placed at particular grid positions based on its surrounding cells
        // Top --> Down cell add stuffs.
        bool isHardFall = RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eHardFall;
        if (isHardFall)
        {
            for (int i = 0; i < totalNumberOfIngredientToSpawnOnTop; i++)
            {
                tempIngredients.Add(ingredientsToSpawn[i]);
            }
            // Walking backwards lets RemoveAt drop invalid entries without shifting the ones still
            // to be visited.
            for (int i = totalNumberOfIngredientToSpawnOnTop - 1; i >= 0; i--)
            {
                if (RYGamePlayer.SharedInstance ().IsValidIngredient(tempIngredients [i]) == false) {
                    // Invalid ingredients are pinned to a fixed slot in the final order rather
                    // than matched to a cell by colour.
                    DistributionOrder d = new DistributionOrder(i, tempIngredients[i]);
                    idOfcellsWhereUniquefallRequired.Add(d);
                    tempIngredients.RemoveAt(i);
                }
            }
            for (int i = m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (spawnDetails[i, j].INGREDIENT_TYPE == IngredientsType.eBlancingEntity)
                    {
                        bool isAlreadyPlaced = false;
                        for (int k = 0; k < idOfcellsWhereUniquefallRequired.Count; k++)
                        {
                            // A cell whose SPAWN_ID already has a pinned entry keeps that entry
                            // and is not given a colour here.
                            if (idOfcellsWhereUniquefallRequired[k].m_indexInList == spawnDetails[i, j].SPAWN_ID)
                            {
                                isAlreadyPlaced = true;
                                break;
                            }
                        }
                        if (!isAlreadyPlaced)
                        {
                            List<RYCellDetails> adjCells = RYCellDetails.getAdjacentCells(spawnDetails[i, j], m_GridRowCount, m_GridColumnCount, spawnDetails);
                            List<IngredientsType> typesList = new List<IngredientsType>();
                            for (int k = 0; k < adjCells.Count; k++)
                            {
                                RYStickUnit inBetweenStick = RYCellDetails.getInBetweenStick(spawnDetails[i, j], adjCells[k], m_horizontalSticks, m_verticalSticks);
                                // A neighbour behind a standing wall cannot form a match with this
                                // cell, so its colour is not avoided.
                                if (inBetweenStick != null && inBetweenStick.STRENGTH > 0)
                                {
                                    continue;
                                }
                                bool isColorBlocker = isBlockerWithColor(adjCells[k].CELL_BLOCKER);
                                // Only neighbours whose colour can match count: coloured blockers,
                                // free cells, and wobbly jelly holding a valid ingredient.
                                if (isColorBlocker
                                    || adjCells[k].CELL_BLOCKER == IngredientBlockers.eNone
                                    || (adjCells[k].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && RYGamePlayer.SharedInstance().IsValidIngredient(adjCells[k].INGREDIENT_TYPE)))
                                {
                                    if (!typesList.Contains(adjCells[k].INGREDIENT_TYPE))
                                    {
                                        typesList.Add(adjCells[k].INGREDIENT_TYPE);
                                    }
                                }
                            }
                            List<IngredientsType> rowColTypes = new List<IngredientsType>();
                            rowColTypes.Add(IngredientsType.eFruits);
                            rowColTypes.Add(IngredientsType.eSpices);
                            rowColTypes.Add(IngredientsType.eMeat);
                            rowColTypes.Add(IngredientsType.eMilkProducts);
                            rowColTypes.Add(IngredientsType.eVeggies);

                            //Remove the colors that is already occuring in the surrounding queue
                            for (int k = 0; k < typesList.Count; k++)
                            {
                                if (rowColTypes.Contains(typesList[k]))
                                {
                                    rowColTypes.Remove(typesList[k]);
                                }
                            }

                            // If no remaining colour is both allowed and still in the pool, the
                            // cell keeps eBlancingEntity. That pinned slot is later treated as
                            // free and filled from the leftover pool.
                            IngredientsType ingrType = IngredientsType.eBlancingEntity;
                            
                            // Shuffling avoids always favouring the first listed colour among
                            // those still allowed.
                            rowColTypes = RYGridConfigManger.Instance().shuffleTheList(rowColTypes);
                            for (int k = 0; k < rowColTypes.Count; k++)
                            {
                                if (tempIngredients.Contains(rowColTypes[k]))
                                {
                                    ingrType = rowColTypes[k];
                                    tempIngredients.Remove(rowColTypes[k]);
                                    break;
                                }
                            }


                            DistributionOrder d = new DistributionOrder(spawnDetails[i, j].SPAWN_ID, ingrType);
                            // Writing the chosen colour into the spawn map lets cells processed
                            // later, from the top rows in this bottom-up loop, see it as a
                            // neighbour.
                            spawnDetails[i, j].changeCellTypeTo(ingrType,
                                spawnDetails[i, j].CELL_BLOCKER,
                                spawnDetails[i, j].BLOCKER_STRENGTH,
                                spawnDetails[i, j].CELL_BOOSTER_DATA);
                            idOfcellsWhereUniquefallRequired.Add(d);
                        }
                    }
                }
            }
            List<IngredientsType> dummyArrangement = new List<IngredientsType>();
            for (int i = 0; i < totalNumberOfIngredientToSpawnOnTop; i++)
            {
                bool isForced = false;
                // Each spawn index either takes its pinned ingredient or is left blank to be
                // filled from the unpinned pool.
                for (int j = 0; j < idOfcellsWhereUniquefallRequired.Count; j++)
                {
                    if (idOfcellsWhereUniquefallRequired[j].m_indexInList == i)
                    {
                        isForced = true;
                        dummyArrangement.Add(idOfcellsWhereUniquefallRequired[j].m_ingredientToPlace);
                        break;
                    }
                }
                if (!isForced)
                {
                    dummyArrangement.Add(IngredientsType.eBlancingEntity);
                }
            }
            // Replace all the empty slot with values from unordered list
            for (int i = 0; i < totalNumberOfIngredientToSpawnOnTop; i++)
            {
                // Blanks are filled in pool order. This relies on the pool having at least as many
                // entries as there are blank slots.
                if (dummyArrangement[i] == IngredientsType.eBlancingEntity)
                {
                    dummyArrangement[i] = tempIngredients[0];
                    tempIngredients.RemoveAt(0);
                }
            }
            ingredientsToSpawn = dummyArrangement;
        }
        else if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eCustomEasyFall)
        {

            // This counts neighbours already showing the colour. A colour pot counts as showing
            // its own colour: red fruits, yellow milk, green veggies, pink meat, brown spices.
            Func<List<RYCellDetails>, IngredientsType, int> numberOfTypesPlacedInAdjacent = ((adjceCell, ty) =>
                {
                    int cnt = 0;
                    if (adjceCell != null)
                    {
                        for (int i = 0 ; i < adjceCell.Count; i++)
                        {
                            if (adjceCell[i].INGREDIENT_TYPE == ty)
                            {
                                cnt++;
                            }
                            else if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(adjceCell[i].CELL_BLOCKER))
                            {
                                IngredientsType tempIType = IngredientsType.eNone;
                                switch (adjceCell[i].CELL_BLOCKER)
                                {
                                    case IngredientBlockers.eRedPot:
                                        tempIType = IngredientsType.eFruits;
                                        break;
                                    case IngredientBlockers.eYellowPot:
                                        tempIType = IngredientsType.eMilkProducts;
                                        break;
                                    case IngredientBlockers.eGreenPot:
                                        tempIType = IngredientsType.eVeggies;
                                        break;
                                    case IngredientBlockers.ePinkPot:
                                        tempIType = IngredientsType.eMeat;
                                        break;
                                    case IngredientBlockers.eBrownPot:
                                        tempIType = IngredientsType.eSpices;
                                        break;
                                }
                                if (tempIType == ty)
                                {
                                    cnt++;
                                }
                            }
                        }
                    }
                    return cnt;
                });
            // Convert the available ingredients list into a queue(FIFO) and remove invilid
            // ingredients, convert it into direct occurence relative to column id
            for (int k = 0; k < totalNumberOfIngredientToSpawnOnTop; k++)
            {
                tempIngredients.Add(ingredientsToSpawn[k]);

            }
            for (int k = totalNumberOfIngredientToSpawnOnTop - 1; k >=0 ; k--)
            {
                if (RYGamePlayer.SharedInstance().IsValidIngredient(tempIngredients[k]) == false) {
                    DistributionOrder d = new DistributionOrder(k, tempIngredients[k]);
                    idOfcellsWhereUniquefallRequired.Add(d);
                    tempIngredients.RemoveAt(k);
                }

            }
            for (int i = m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (spawnDetails[i, j].INGREDIENT_TYPE == IngredientsType.eBlancingEntity)
                    {
                        bool isAlreadyPlaced = false;
                        for (int k = 0; k < idOfcellsWhereUniquefallRequired.Count; k++)
                        {
                            if (idOfcellsWhereUniquefallRequired[k].m_indexInList == spawnDetails[i, j].SPAWN_ID)
                            {
                                isAlreadyPlaced = true;
                                break;
                            }
                        }
                        if (!isAlreadyPlaced)
                        {
                            List<RYCellDetails> adjCells = RYCellDetails.getAdjacentCells(spawnDetails[i, j], m_GridRowCount, m_GridColumnCount, spawnDetails);
                            List<RYCellDetails> adjCellSpindle = RYCellDetails.getNonDiagonalAdjacentCells(spawnDetails[i, j], m_GridRowCount, m_GridColumnCount, spawnDetails);
                            List<IngredientsType> hashQueue = new List<IngredientsType>();

                            // Emember and remove the type of blocker that is in place in the adjust cell so it can't be repeated.
                            for (int k = 0; k < adjCells.Count; k++)
                            {
                                // Diagonal pots are skipped because a diagonal neighbour cannot
                                // line up with this cell.
                                if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(adjCells[k].CELL_BLOCKER)
                                    && adjCellSpindle.Contains(adjCells[k]))
                                {
                                    IngredientsType tempIType = IngredientsType.eNone;
                                    switch (adjCells[k].CELL_BLOCKER)
                                    {
                                        case IngredientBlockers.eRedPot:
                                            tempIType = IngredientsType.eFruits;
                                            break;
                                        case IngredientBlockers.eGreenPot:
                                            tempIType = IngredientsType.eVeggies;
                                            break;
                                        case IngredientBlockers.eBrownPot:
                                            tempIType = IngredientsType.eSpices;
                                            break;
                                        case IngredientBlockers.eYellowPot:
                                            tempIType = IngredientsType.eMilkProducts;
                                            break;
                                        case IngredientBlockers.ePinkPot:
                                            tempIType = IngredientsType.eMeat;
                                            break;
                                        default:
                                            tempIType = IngredientsType.eNone;
                                            break;
                                    }

                                    if (!hashQueue.Contains(tempIType) && RYGamePlayer.SharedInstance().IsValidIngredient(tempIType))
                                    {
                                        hashQueue.Add(tempIType);
                                    }
                                }
                                if (isBlockerWithColor(adjCells[k].CELL_BLOCKER) && !hashQueue.Contains(adjCells[k].INGREDIENT_TYPE) && RYGamePlayer.SharedInstance().IsValidIngredient(adjCells[k].INGREDIENT_TYPE))
                                {
                                    hashQueue.Add(adjCells[k].INGREDIENT_TYPE);
                                }

                            }

                            // Each round appends the unranked valid colour with the most matching
                            // neighbours, so up to five colours are queued in falling order of
                            // usefulness.
                            for (int k = 0; k < 5; k++)
                            {
                                IngredientsType tempIngredient = IngredientsType.eNone;

                                // Starting at int.MinValue lets the first candidate win even with
                                // zero matching neighbours.
                                int cls = int.MinValue;
                                for (int l = 0; l < RYGamePlayer.SharedInstance().mValidIngredients.Length; l++)
                                {
                                    if (!hashQueue.Contains(RYGamePlayer.SharedInstance().mValidIngredients[l]))
                                    {
                                        int tyCt = numberOfTypesPlacedInAdjacent(adjCells, RYGamePlayer.SharedInstance().mValidIngredients[l]);
                                        // Using <= means a tie goes to the later colour in
                                        // mValidIngredients.
                                        if (cls <= tyCt)
                                        {
                                            cls = tyCt;
                                            tempIngredient = RYGamePlayer.SharedInstance().mValidIngredients[l];
                                        }
                                    }
                                }
                        
                                if (tempIngredient != IngredientsType.eNone)
                                {
                                    if (!hashQueue.Contains(tempIngredient))
                                    {
                                        hashQueue.Add(tempIngredient);
                                    }
                                }
                            }
                            // Next get the list of all the color of adjacent cells, remove them from the available ingredients.
                            IngredientsType ingrType = IngredientsType.eBlancingEntity;

                            // The first queued colour still left in the pool is taken. If none is
                            // left, the cell keeps eBlancingEntity and is filled from the pool
                            // later.
                            for (int k = 0; k < hashQueue.Count; k++)
                            {
                                if (tempIngredients.Contains(hashQueue[k]))
                                {
                                    ingrType = hashQueue[k];
                                    tempIngredients.Remove(hashQueue[k]);
                                    break;
                                }
                            }


                            DistributionOrder d = new DistributionOrder(spawnDetails[i, j].SPAWN_ID, ingrType);
                            spawnDetails[i, j].changeCellTypeTo(ingrType,
                                spawnDetails[i, j].CELL_BLOCKER,
                                spawnDetails[i, j].BLOCKER_STRENGTH,
                                spawnDetails[i, j].CELL_BOOSTER_DATA);
                            idOfcellsWhereUniquefallRequired.Add(d);
                        }
                    }
                }
            }
            // Now play the order against the original list 
            // generaate the dummy result ordering and place the uniquely defined positions at particular position.
            List<IngredientsType> dummyArrangement = new List<IngredientsType>();
            for (int i = 0; i < totalNumberOfIngredientToSpawnOnTop; i++)
            {
                bool isForced = false;
                for (int j = 0; j < idOfcellsWhereUniquefallRequired.Count; j++)
                {
                    if (idOfcellsWhereUniquefallRequired[j].m_indexInList == i)
                    {
                        isForced = true;
                        dummyArrangement.Add(idOfcellsWhereUniquefallRequired[j].m_ingredientToPlace);
                        break;
                    }
                }
                if (!isForced)
                {
                    dummyArrangement.Add(IngredientsType.eBlancingEntity);
                }
            }
            // Replace all the empty slot with values from unordered list
            for (int i = 0; i < totalNumberOfIngredientToSpawnOnTop; i++)
            {
                if (dummyArrangement[i] == IngredientsType.eBlancingEntity)
                {
                    dummyArrangement[i] = tempIngredients[0];
                    tempIngredients.RemoveAt(0);
                }
            }
            ingredientsToSpawn = dummyArrangement;

        }//End of Easy fall pattern

        // Calculate the magic tiles to be added to the grid based on reference of valid item from Spawn list and do not add on 
        // Glazed tiles
        // Get the glaze indexes into a list and when a new item is spawned check if it's a candidate for magic tile, if so plant the
        // Invalid type instead.
        List<IngredientsType> glazedItems = new List<IngredientsType>();
        // Colours needed by clear-ingredient goals and colours already on glaze cells never
        // receive a magic booster.
        for (int k = 0; k < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; k++)
        {
            GoalDetail tempGoal = RYGamePlayer.SharedInstance().GOAL_DETAILS[k];
            if (tempGoal.GOAL_TYPE == GoalType.eIngredient)
            {
                IngredientsType ingredType = (IngredientsType)tempGoal.SubType;
                glazedItems.Add(ingredType);
            }
        }

        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {

                if (m_cells[i, j].CELL_TYPE == CellTypes.eGlaze)
                {
                    bool isAvailable = false;
                    for (int k = 0; k < glazedItems.Count; k++)
                    {
                        if (glazedItems[k] == m_cells[i, j].CELL_INDEX)
                        {
                            isAvailable = true;
                            break;
                        }
                    }
                    if (!isAvailable)
                    {
                        glazedItems.Add(m_cells[i, j].CELL_INDEX);
                    }
                }
            }
        }

        // Only spawns whose colour is outside the goal and glaze set can carry a booster, so this
        // count is what the magic distribution works from.
        int predefitemsinqueue = 0;
        for (int i = 0; i < ingredientsToSpawn.Count; i++)
        {
            bool isAvalable = false;
            for (int j = 0; j < glazedItems.Count; j++)
            {
                if (glazedItems[j] == ingredientsToSpawn[i])
                {
                    isAvalable = true;
                    break;
                }
            }

            if (!isAvalable)
            {
                predefitemsinqueue++;
            }

        }
        int magicalItemCount = RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(predefitemsinqueue, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));

        int cntr = 0;
        m_isCellsFalling = true;
        // -2 means no portal restart is pending. -1 is a valid stop that resumes the scan at row
        // 0, so the check below is >= -1, not >= 0.
        int rowStop = -2;
        for (int i = 0; i < m_GridRowCount; i++)
        {

            bool isTilePlacedInRow = false;

            // This toggles once per pass, including rescans, so the parity seen by
            // getNextOccupingCellCoOrdinate follows how many passes have run, not the row index.
            // It starts true, so the first pass sees false.
            isOddRow = !isOddRow;
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                //Cell's type is empty. 
                if (m_cells[i, j].CELL_TYPE == CellTypes.eEmpty)
                {
                    if (i == 0)
                    {
                        // An exit portal on the top row is fed by its entry portal, so nothing
                        // spawns from above into it.
                        if (m_portalCells != null && m_portalCells[i, j].PORTAL_TYPE == CellPortalType.eExit)
                        {

                        }
                        else
                        {
                            Vector3 pos = m_gridPositions[i, j].gameObject.transform.position;
                            //Get the sticks in the top, left right of  the cell.
                            RYStickUnit stickWhichCover = getHorizontalStickOfCellAt(m_cells[i, j], Positions.eTop);
                            RYStickUnit stickLeftOfCell = getVerticalStickOfCellAt(m_cells[i, j], Positions.eLeft);
                            RYStickUnit stickRightOfCell = getVerticalStickOfCellAt(m_cells[i, j], Positions.eRight);
                            //Check for block sticks on top and either side of the cell
                            if (stickWhichCover != null && stickWhichCover.STRENGTH > 0)
                            {
                                bool rightColExists = j + 1 < m_GridColumnCount;
                                bool leftColExists = j - 1 >= 0;
                                RYStickUnit rightSideStickTopOfCell = null;
                                RYStickUnit leftSideStickTopOfCell = null;
                                if (rightColExists)
                                {
                                    rightSideStickTopOfCell = getHorizontalStickOfCellAt(m_cells[i, j + 1], Positions.eTop);
                                }
                                if (leftColExists)
                                {
                                    leftSideStickTopOfCell = getHorizontalStickOfCellAt(m_cells[i, j - 1], Positions.eTop);
                                }
                                //Scan right and insert tile
                                if (rightColExists && (stickRightOfCell == null || stickRightOfCell.STRENGTH <= 0) && (rightSideStickTopOfCell == null || rightSideStickTopOfCell.STRENGTH <= 0))
                                {
                                    IngredientsType ingrType = IngredientsType.eNone;
                                    // Once the planned list is used up, a random entry of that
                                    // list is reused. A valid ingredient is preferred, and
                                    // invalid entries are dropped from the candidate indexes one
                                    // at a time.
                                    if (ingredientsToSpawn.Count > cntr)
                                    {
                                        ingrType = ingredientsToSpawn[cntr];
                                    }
                                    else
                                    {
                                        List<int> l = new List<int>();
                                        for (int t = 0; t < ingredientsToSpawn.Count; t++)
                                        {
                                            l.Add(t);
                                        }
                                        int randomIndex = UnityEngine.Random.Range(0, l.Count);
                                        ingrType = ingredientsToSpawn[l[randomIndex]];
                                        while (RYGamePlayer.SharedInstance().IsValidIngredient(ingrType) == false && l.Count > 1)
                                        {
                                            l.RemoveAt(randomIndex);
                                            randomIndex = UnityEngine.Random.Range(0, l.Count);
                                            ingrType = ingredientsToSpawn[l[randomIndex]];
                                        }
                                    }
                                    cntr++;
                                
                                    bool isGlazedType = false;
                                    for (int k = 0; k < glazedItems.Count; k++)
                                    {
                                        if (glazedItems[k] == ingrType)
                                        {
                                            isGlazedType = true;
                                            break;
                                        }
                                    }

                                    // Rotator boosters are only attached to colours that are not
                                    // goal or glaze colours. This keeps those pieces plain, and
                                    // magicalItemCount drops by one each time a booster is given.
                                    if (magicalItemCount > 0 && !isGlazedType)
                                    {
                                        BoosterData bd = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                        m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                            , bd
                                            );
                                        magicalItemCount --;
                                    }
                                    else
                                    {
                                        m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                            ,null
                                            );
                                    }
                                    m_cells[i, j].FORCE_UPDATE_DISPLAY = true;
                                    m_cells[i, j].setCoOrdinatesOfCell(i, j);
                                    // The start position comes from the neighbouring column, so
                                    // the piece appears to slide in sideways from that column's
                                    // top.
                                    pos = m_gridPositions[i, j + 1].gameObject.transform.position;
                                    //Add offset from top.
                                    m_cells[i, j].addToPathId(getIdByIndex(i, j));
                                    // Start two cell-heights above the slot so the piece visibly
                                    // drops in from off the board.
                                    pos.y = pos.y + m_cells[i, j].transform.localScale.y * 2;
                                    m_cells[i, j].setCellGridPositionId(getIdByIndex(i, j));
                                    m_cells[i, j].transform.position = pos;
                                   
                                }
                                //If not Scan left and insert tile.
                                else if (leftColExists && (stickLeftOfCell == null || stickLeftOfCell.STRENGTH <= 0) && (leftSideStickTopOfCell == null || leftSideStickTopOfCell.STRENGTH <= 0))
                                {
                                    IngredientsType ingrType = IngredientsType.eNone;
                                    if (ingredientsToSpawn.Count > cntr)
                                    {
                                        ingrType = ingredientsToSpawn[cntr];
                                    }
                                    else
                                    {
                                        List<int> l = new List<int>();
                                        for (int t = 0; t < ingredientsToSpawn.Count; t++)
                                        {
                                            l.Add(t);
                                        }
                                        int randomIndex = UnityEngine.Random.Range(0, l.Count);
                                        ingrType = ingredientsToSpawn[l[randomIndex]];
                                        while (RYGamePlayer.SharedInstance().IsValidIngredient(ingrType) == false && l.Count > 1)
                                        {
                                            l.RemoveAt(randomIndex);
                                            randomIndex = UnityEngine.Random.Range(0, l.Count);
                                            ingrType = ingredientsToSpawn[l[randomIndex]];
                                        }
                                    }
                                    cntr++;
                                    bool isGlazedType = false;
                                    for (int k = 0; k < glazedItems.Count; k++)
                                    {
                                        if (glazedItems[k] == ingrType)
                                        {
                                            isGlazedType = true;
                                            break;
                                        }
                                    }

                                    if (magicalItemCount > 0 && !isGlazedType)
                                    {
                                        m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0, 
                                            new BoosterData(IngredientBoosters.eIngredientRotator, 1)
                                            );
                                        magicalItemCount --;
                                    }
                                    else
                                    {
                                        m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                            ,null
                                            );
                                    }
                                    m_cells[i, j].setCoOrdinatesOfCell(i, j);
                                    m_cells[i, j].FORCE_UPDATE_DISPLAY = true;
                                    pos = m_gridPositions[i, j - 1].gameObject.transform.position;
                                    //Add offset from top.
                                    m_cells[i, j].addToPathId(getIdByIndex(i, j));
                                    pos.y = pos.y + m_cells[i, j].transform.localScale.y * 2;
                                    m_cells[i, j].setCellGridPositionId(getIdByIndex(i, j));
                                    m_cells[i, j].transform.position = pos; 
                                }

                            }
                            else
                            {
                                IngredientsType ingrType = IngredientsType.eNone;
                                if (ingredientsToSpawn.Count > cntr)
                                {
                                    ingrType = ingredientsToSpawn[cntr];
                                }
                                else
                                {
                                    List<int> l = new List<int>();
                                    for (int t = 0; t < ingredientsToSpawn.Count; t++)
                                    {
                                        l.Add(t);
                                    }
                                    int randomIndex = UnityEngine.Random.Range(0, l.Count);
                                    ingrType = ingredientsToSpawn[l[randomIndex]];
                                    while (RYGamePlayer.SharedInstance().IsValidIngredient(ingrType) == false && l.Count > 1)
                                    {
                                        l.RemoveAt(randomIndex);
                                        randomIndex = UnityEngine.Random.Range(0, l.Count);
                                        ingrType = ingredientsToSpawn[l[randomIndex]];
                                    }
                                }
                                cntr++;
                                bool isGlazedType = false;
                                for (int k = 0; k < glazedItems.Count; k++)
                                {
                                    if (glazedItems[k] == ingrType)
                                    {
                                        isGlazedType = true;
                                        break;
                                    }
                                }

                                if (magicalItemCount > 0 && !isGlazedType)
                                {
                                    BoosterData bd = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                    m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                        , bd
                                        );
                                    magicalItemCount --;
                                }
                                else
                                {
                                    m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                        , null
                                        );
                                }
                                m_cells[i, j].FORCE_UPDATE_DISPLAY = true;
                                m_cells[i, j].setCoOrdinatesOfCell(i, j);
                                //Add offset from top.
                                m_cells[i, j].addToPathId(getIdByIndex(i, j));
                                pos.y = pos.y + m_cells[i, j].transform.localScale.y * 2;
                                m_cells[i, j].setCellGridPositionId(getIdByIndex(i, j));
                                m_cells[i, j].transform.position = pos;
                            }
                            continue; // Go to next step no navigation performed.
                        }
                    }
                    // [1] == -1 means nothing lies above to pull down, so a new piece is created
                    // in place. Any other value is the cell the piece is moved from.
                    int[] otherCellCordinates = getNextOccupingCellCoOrdinate(i, j, isOddRow);
                    if (otherCellCordinates[0] >= 0 && otherCellCordinates[0] < m_GridRowCount)
                    {
                        if (otherCellCordinates[1] == -1)
                        {
                            //Instantiate on outside
                            IngredientsType ingrType = IngredientsType.eNone;
                            if (ingredientsToSpawn.Count > cntr)
                            {
                                ingrType = ingredientsToSpawn[cntr];
                            }
                            else
                            {
                                List<int> l = new List<int>();
                                for (int t = 0; t < ingredientsToSpawn.Count; t++)
                                {
                                    l.Add(t);
                                }
                                int randomIndex = UnityEngine.Random.Range(0, l.Count);
                                ingrType = ingredientsToSpawn[l[randomIndex]];
                                while (RYGamePlayer.SharedInstance().IsValidIngredient(ingrType) == false && l.Count > 1)
                                {
                                    l.RemoveAt(randomIndex);
                                    randomIndex = UnityEngine.Random.Range(0, l.Count);
                                    ingrType = ingredientsToSpawn[l[randomIndex]];
                                }
                            }
                            cntr++;
                            bool isGlazedType = false;
                            for (int k = 0; k < glazedItems.Count; k++)
                            {
                                if (glazedItems[k] == ingrType)
                                {
                                    isGlazedType = true;
                                    break;
                                }
                            }

                            if (magicalItemCount > 0 && !isGlazedType)
                            {
                                BoosterData bd = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                    , bd
                                    );
                                magicalItemCount --;
                            }
                            else
                            {
                                m_cells[i, j].changeCellTypeTo(ingrType, IngredientBlockers.eNone, 0
                                    , null
                                    );
                            }
                            m_cells[i, j].FORCE_UPDATE_DISPLAY = true;
                            m_cells[i, j].setCoOrdinatesOfCell(i, j);
                            isTilePlacedInRow = true;
                        }
                        else
                        {
                            //Move tile from position otherCellCordinates[0], otherCellCordinates[1]

                            m_cells[i, j].changeCellTypeTo(m_cells[otherCellCordinates[0], otherCellCordinates[1]].CELL_INDEX,
                                m_cells[otherCellCordinates[0], otherCellCordinates[1]].CELL_BLOCKER,
                                m_cells[otherCellCordinates[0], otherCellCordinates[1]].BLOCKER_STRENGTH,
                                m_cells[otherCellCordinates[0], otherCellCordinates[1]].CELL_BOOSTER_DATA
                                );
                            m_cells[i, j].FORCE_UPDATE_DISPLAY = true;
                            m_cells[i, j].setCoOrdinatesOfCell(i, j);

                            // The source becomes eNone, so it counts as empty on the rescan and is
                            // filled from further up or from a new spawn.
                            m_cells[otherCellCordinates[0], otherCellCordinates[1]].
                                changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0,
                                    null
                                );
                            m_cells[otherCellCordinates[0], otherCellCordinates[1]].FORCE_UPDATE_DISPLAY = true;

                            // Placing the object at the source position makes the later fall
                            // animate from there to this cell.
                            Vector3 pos = m_cells[otherCellCordinates[0], otherCellCordinates[1]].gameObject.transform.position;

                            // The source's path is appended after this cell's own id, so the fall
                            // animation retraces every cell the piece crossed, including portals.
                            List<int> pathIds = m_cells[otherCellCordinates[0], otherCellCordinates[1]].getPathIdInReverse();
                            m_cells[i, j].addToPathId(getIdByIndex(i, j));
                            // The piece keeps the source's start position id, so it animates from
                            // where it visually was, not from this cell.
                            m_cells[i, j].setCellGridPositionId(m_cells[otherCellCordinates[0], otherCellCordinates[1]].CELL_GRID_POSITION_INDEX);

                            if (pathIds != null)
                            {
                                for (int k = 0; k < pathIds.Count; k++)
                                {
                                    m_cells[i, j].addToPathId(pathIds[k]);
                                }
                            }
                        
                            m_cells[i, j].transform.position = pos;
                            isTilePlacedInRow = true;

                            CellPortalType posType = getPortalTypeAtPosition(i, j);
                            if (posType == CellPortalType.eExit)
                            {
                                RYPortal positionEntryCell = getEntryCellByExitPortalId(m_portalCells[i, j].PORTAL_ID);
                                if (positionEntryCell.X < i)
                                {
                                    // Keep the highest pending stop, i.e. the smallest row, so a
                                    // later portal can only move the restart further up, never
                                    // further down.
                                    if (rowStop < 0 || rowStop >= 0 && positionEntryCell.X <= rowStop)
                                        rowStop = positionEntryCell.X - 1;
                                }
                            }
                            else if(posType == CellPortalType.eEntry)
                            {
                                RYPortal exitCellPos = getExitCellByEntryPortalId(m_portalCells[i, j].PORTAL_ID);
                                // A restart is only needed when the exit cell is still empty.
                                // Pieces leaving through the entry must refill it from above.
                                if (m_cells[exitCellPos.X, exitCellPos.Y].CELL_TYPE == CellTypes.eEmpty)
                                {
                                    if (exitCellPos.X < i)
                                    {
                                        if (rowStop < 0 || rowStop >= 0 && exitCellPos.X <= rowStop)
                                            rowStop = exitCellPos.X - 1;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // After a piece is placed in a row, the row loop restarts higher up so cells emptied
            // by the move get filled in turn. With no portal stop, i -= 2 followed by the loop's
            // i++ rescans the row above (e.g. a placement on row 4 continues at row 3).
            if (isTilePlacedInRow)
            {
                // A portal may have set rowStop to (portal row - 1). After the loop's i++, the
                // scan resumes exactly at the portal's row. For an entry at row 2, rowStop = 1 and
                // scanning resumes at row 2.
                if (rowStop >= -1)
                {
                    i = rowStop;
                    rowStop = -2;
                }
                else
                {
                    i -= 2;
                }
                // The clamp keeps the next pass at row 0 at the earliest. Without it, a placement
                // on row 0 would give i = -2 and then index row -1.
                if (i < -1)
                {
                    i = -1;
                }
            }
        }

        // Display refresh is deferred to one pass after all moves, so each cell is redrawn once
        // even if it was touched several times.
        for (int k = 0; k < m_GridRowCount; k++)
        {
            for (int l = 0; l < m_GridColumnCount; l++)
            {
                if (m_cells[k, l].FORCE_UPDATE_DISPLAY)
                {
                    m_cells[k, l].FORCE_UPDATE_DISPLAY = false;
                    m_cells[k, l].updateCellDisplay(true);
                }
            }
        }

        // The fall animation starts only after every cell has its final type and path.
        StartCoroutine(moveCellsToNewPosition_1());
    }

    /// <summary>
    /// Set the rat noise on for one noisy rat it not already on any other rat
    /// </summary>
    private void setOneNoisyRat()
    {
        // Only one live eater may be noisy. If one already is, nothing changes.
        bool hasSetted = false;
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater || m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorEater)
                {
                    if (m_cells[i, j].BLOCKER_STRENGTH > 0 && m_cells[i, j].COLOR_EATER_DATA.m_isNoisyRat)
                    {
                        hasSetted = true;
                        // Setting i past the last row ends the outer loop as well as the inner
                        // one.
                        i = m_GridRowCount;
                        break;
                    }
                }
            }
        }
        if (!hasSetted)
        {
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater || m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorEater)
                    {
                        if (m_cells[i, j].BLOCKER_STRENGTH > 0)
                        {
                            // The first live eater in row-major order becomes the noisy one.
                            m_cells[i, j].setRatNoise(true);
                            i = m_GridRowCount;
                            break;
                        }
                    }
                }
            }
        }
    }



#if REPEAT_OF_RYGRIDMANAGER_SHUFFLE_AND_SPAWN
    /// <summary>
    /// Waits TIME_DELAY_BEFORE_SHUFFLE_START, rebuilds every cell as an empty-typed detail holding
    /// its ingredient, blocker, booster and hit count, then places one blocker and reports the
    /// result.
    /// </summary>
    IEnumerator shuffleTheGrid (IngredientsType matchType)
    {
        yield return new WaitForSeconds(TIME_DELAY_BEFORE_SHUFFLE_START);
        RYCellDetails[,] tempInstance2 = new RYCellDetails[m_cells.GetLength(0), m_cells.GetLength(1)];
        for (int i = 0; i < m_cells.GetLength(0); i++)
        {
            for (int j = 0; j < m_cells.GetLength(1); j++)
            {
                // Detail ids are i * (cols + 1) + j + 1. With 9 columns, cell (1, 2) gets 1 * 10 +
                // 2 + 1 = 13.
                tempInstance2[i, j] = new RYCellDetails(m_cells[i, j].INGREDIENT_TYPE,
                        i * (this.m_GridColumnCount + 1) + j + 1,
                        m_cells[i, j].CELL_BLOCKER.ToCellConstraints(),
                        m_cells[i,j].CELL_BOOSTER,
                        m_cells[i, j].CELL_BOOSTER_DATA == null ? 0 : m_cells[i, j].CELL_BOOSTER_DATA.m_hitsToTrigger,
                        CellTypes.eEmpty);
                RYCellDetails.swapWith(ref m_cells[i, j], ref tempInstance2[i, j]);
            }
        }
        RYGridLibrary.SharedInstance().setOneAnyBlockerDuringShuffle(m_cells);
        // One frame passes between the blocker placement and the shuffle-end notifications.
        yield return null;
        // The event receives tempInstance2 after the per-cell swaps, before the player is told
        // about the shuffled grid.
        GameEventManager.Instance.OnShuffleCompletelyEnds(tempInstance2);
        RYGamePlayer.SharedInstance().onGridShuffle(m_cells);
    }
#endif

    /// <summary>
    /// Moves source cell to destination cell and eats the ingredients 
    /// and calls the callback eater animation is shown
    /// </summary>
    /// <param name="cellA">Cell a.</param>
    /// <param name="cellB">Cell b.</param>
    void moveCellEaterFromCellAtoB(RYCell cellA, RYCell cellB, Action<bool> callback)
    {

        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                // Normal cells are faded while the eater animation plays.
                if (m_cells[i, j].CELL_TYPE == CellTypes.eNormal)
                {
                    m_cells[i, j].animateAlpha(1, 0.5f, 0.3f);
                }
            }
        }
        cellA.animateColorEaterEatingAnimation((obj) =>
            {
                IngredientBlockers oldBlocker = cellA.CELL_BLOCKER;
                int blockerStrength = cellA.BLOCKER_STRENGTH;
                ColorEaterData colorEaterData = cellA.COLOR_EATER_DATA;
                // Each jump resets the countdown to the next jump to the full m_movesToJump.
                colorEaterData.m_remainingMovesToBlockerUpdate = colorEaterData.m_movesToJump;
                colorEaterData.m_remainingIngredientLeftToEat--;
                // The remaining count is clamped at zero. It never goes negative, even when it was
                // already zero.
                colorEaterData.m_remainingIngredientLeftToEat = colorEaterData.m_remainingIngredientLeftToEat >= 0 ? colorEaterData.m_remainingIngredientLeftToEat : 0;
                //Remove the existing blocker from current cell.
                cellA.changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                cellA.updateCellDisplay(true);

                // An eater with nothing left to eat is removed instead of moved. Only the clearing
                // of cellA happens.
                if (colorEaterData.m_remainingIngredientLeftToEat > 0)
                {
                    // cellB keeps its own ingredient and booster and only takes on the eater
                    // blocker and strength.
                    cellB.changeCellTypeTo(cellB.CELL_INDEX, oldBlocker, blockerStrength, cellB.CELL_BOOSTER_DATA);
                    cellB.UpdateColorEaterProperties(colorEaterData);
                    cellB.updateCellDisplay(true);
                
                    cellB.rePositionIngredientForColorEater();
                    // The eater animates from cellA's position into cellB.
                    cellB.moveCellEater(cellA.gameObject.transform.position);
                }
                // The state is saved after the move, so any restore uses the eater's new cell.
                saveIntialCellState();
                if (callback != null)
                {
                    callback(true);
                }
            });
    }

}
