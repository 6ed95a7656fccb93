/*
 * Fills the grid when a level starts. For each empty cell it either copies a piece from the
 * level's fixed layout or places a piece drawn from a generated list, then animates the cells in
 * and saves the initial state. With no layout, every empty cell is generated; with one, only the
 * cells whose layout entry is null are. On hard-fall and custom-easy-fall levels the generated
 * list is first reordered against a grid of spawn-id placeholders: hard fall avoids the basic
 * types seen next to each slot, and easy fall puts them first. RYGamePlayer's
 * m_InitialLoadAnimation stays raised for the whole run, and completion flags and caches are set
 * only at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class RYGridManager:MonoBehaviour
{
    /// <summary>
    /// Coroutine, so it does nothing unless driven by StartCoroutine. It waits one second before
    /// any piece is placed and two half-second pauses after spawning, so
    /// mCellSpawnAnimationCompleted turns true at least two seconds after the start. All balancing
    /// works on the grid returned by one of the two spawn-id calculations. Only the final spawn
    /// loop writes the results into m_cells.
    /// </summary>
    public IEnumerator setupGrid()
    {
        WaitForSeconds spawnAnimationWaitForSeconds = new WaitForSeconds(0.01f);
        // Raised here and lowered only on the coroutine's last lines, after both half-second
        // waits, so anything reading this shared flag sees the load as running for the whole
        // setup.
        RYGamePlayer.SharedInstance().m_InitialLoadAnimation = true;
        // A null result sends the coroutine down the fully generated path. A non-null result is
        // read with the same row and column indexes as m_cells: null entries mark cells to
        // generate, and any other entry is copied into its cell as it stands.
        var cellLayout =
            RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        // Read here but only consulted in the layout path, and there only when the fall type is
        // neither hard fall nor custom easy fall; in that case it makes the generated list sorted.
        var isUsingEasyDistribution = RYGridConfigManger.Instance().overrideWithEasyDistribution() &&
                                      RYGridConfigManger.Instance().CanLoadFinalLayout();
        // Started and not awaited, so the scene's load animation runs alongside the rest of this
        // coroutine, including the one-second pause below.
        StartCoroutine(RYGameSceneManager.SharedInstance().OnGridLoadAnimation());

        if (cellLayout == null)
        {
            // spawn entirely randomly
            var partialEmptyBlockerCount = 0;
            var partialEmptyGlowCount = 0;

            // Returns a grid of cell details indexed like m_cells. Cells holding the
            // eBlancingEntity placeholder are the slots to fill, each tagged with a SPAWN_ID.
            // Balancing below reads and rewrites this grid, not m_cells.
            var resultIdCalculations = this.spawnIdCalculationWhenCellLayoutIsNull();

            // The size of the generated list comes from the placeholders in this grid. The spawn
            // loop, however, reads one entry for each empty cell of m_cells, so the placeholder
            // count must be at least the number of empty cells to keep that indexing in range.
            for (int i = 0; i < this.m_GridRowCount; i++)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    if (resultIdCalculations[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                    {
                        partialEmptyBlockerCount++;
                    }
                }
            }

            if (cellLayout == null)
            {
                for (int i = this.m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eEmpty)
                        {
                            partialEmptyGlowCount++;
                        }
                    }
                }
            }

            var idsSpawnCounter = 0;
            // Asks for partialEmptyBlockerCount pieces for this level, passing the grid's current
            // item and candy totals. Order matters: entry n goes to the nth empty cell in the
            // spawn loop's scan, unless a balancing branch reorders the list first.
            var generatedIngredients =
                RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(partialEmptyBlockerCount,
                    RYGamePlayer.SharedInstance().CURRENT_LEVEL, this.getTotalItemsORCandiesCountInGrid(true),
                    this.getTotalItemsORCandiesCountInGrid(false));
            // Types named by blocker goals are gathered so they never receive the rotator booster
            // in the spawn loop. The goal's SubType is reused as an ingredient type by a plain
            // cast.
            var excludedElementBasedOnGoal = new List<Almevia.IngredientsType>();
            for (var i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
            {
                var goalCell = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
                if (goalCell.GOAL_TYPE == GoalType.eBlockers)
                {
                    var ingredientType = ((Almevia.IngredientsType) goalCell.SubType);
                    excludedElementBasedOnGoal.Add(ingredientType);
                }
            }

            for (int i = 0; i < this.m_GridRowCount; i++)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    // Glaze cells add their CELL_INDEX to the same exclusion list, skipping values
                    // already present, so the list holds each type once.
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eGlaze &&
                        !excludedElementBasedOnGoal.Contains(m_cells[i, j].CELL_INDEX))
                    {
                        excludedElementBasedOnGoal.Add(m_cells[i, j].CELL_INDEX);
                    }
                }
            }

            // Counts the generated pieces that are allowed to carry a booster. This count, not the
            // list length, is what the magical-ingredient generator receives. It is taken before
            // balancing runs. Example: 20 pieces, 4 of them an excluded type, gives 16.
            var calculatedPartialEmptyGlowCount = 0;
            for (int i = 0; i < generatedIngredients.Count; i++)
            {
                if (!excludedElementBasedOnGoal.Contains(generatedIngredients[i]))
                {
                    calculatedPartialEmptyGlowCount++;
                }
            }

            // Collects (position, type) pairs. First comes every non-basic piece pinned to its own
            // position, then one entry per placeholder in scan order. The m_indexInList values are
            // matched both against SPAWN_ID and against list positions 0 to count-1, so the two
            // numberings have to coincide.
            List<DistributionOrder> balancerIndexDistribution = new List<DistributionOrder>();

            // Hard fall: each placeholder gets a basic type that none of its counted neighbours
            // shows, picked at random from the types the pool still holds.
            if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eHardFall)
            {
                //Balanced Stage
                List<Almevia.IngredientsType> ingredientDistributionLIst = new List<Almevia.IngredientsType>();
                // The working pool is the first partialEmptyBlockerCount generated pieces, so the
                // generated list needs at least that many entries. Each placement removes its
                // piece from the pool, so no generated piece is placed twice.
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    ingredientDistributionLIst.Add(generatedIngredients[i]);
                }

                // A neighbour behind one of these six counter blockers, or behind no blocker at
                // all, is a neighbour whose type counts against the slot. Neighbours with any
                // other blocker are ignored.
                List<Almevia.IngredientBlockers> blockABalancingWithOrLikeThisList = new List<Almevia.IngredientBlockers>();
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> earlierOccurredBalancingList = new List<Almevia.IngredientsType>();

                // The five basic types. Only these are moved by balancing; every other type keeps
                // its original list position through the backward pass below.
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eFruits);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eSpices);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMeat);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMilkProducts);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eVeggies);
                var earlierOccurredBalancingIndex = 0;
                // Walks backwards so that RemoveAt(i) only shifts entries already visited. Every
                // entry that is not one of the five basic types is pulled out of the pool and
                // recorded under its own position, so that spawn id keeps it.
                for (int i = partialEmptyBlockerCount - 1; i >= 0; i--)
                {
                    if (!earlierOccurredBalancingList.Contains(ingredientDistributionLIst[i]))
                    {
                        var distributionOrder =
                            new DistributionOrder(i, ingredientDistributionLIst[i]);
                        balancerIndexDistribution.Add(distributionOrder);
                        ingredientDistributionLIst.RemoveAt(i);
                    }
                }

                // Scans the placeholder grid from the last row to the first, left to right within
                // a row. Each pick is written back into the grid, so a later placeholder sees the
                // types already given to earlier neighbours and avoids them too. Changing the scan
                // order therefore changes the outcome.
                for (int i = this.m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        if (resultIdCalculations[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            // A placeholder whose SPAWN_ID already has a DistributionOrder entry
                            // keeps that assignment and is not rebalanced. Because of the step
                            // above, this includes every spawn id whose pooled piece was not a
                            // basic type.
                            bool isExist = false;
                            for (int k = 0; k < balancerIndexDistribution.Count; k++)
                            {
                                if (balancerIndexDistribution[k].m_indexInList ==
                                    resultIdCalculations[i, j].SPAWN_ID)
                                {
                                    isExist = true;
                                    break;
                                }
                            }

                            if (isExist)
                            {
                                continue;
                            }

                            // get all adjcent cell except diagonal adjacent cell here
                            var adjceCell = RYCellDetails.getAdjacentCells(resultIdCalculations[i, j],
                                this.m_GridRowCount, this.m_GridColumnCount, resultIdCalculations);

                            // Distinct types of the neighbours that count. A neighbour still
                            // holding a placeholder adds eBlancingEntity here, which does no harm
                            // because it is never one of the five candidates.
                            List<Almevia.IngredientsType> indexListBalancing = new List<Almevia.IngredientsType>();

                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                // A neighbour separated from the slot by a stick with positive
                                // STRENGTH is skipped, so its type does not restrict this slot.
                                var stick = RYCellDetails.getInBetweenStick(resultIdCalculations[i, j], adjceCell[k],
                                    this.m_horizontalSticks, this.m_verticalSticks);
                                // check here for stick on blancer spawn it it has then continue
                                if (stick != null && stick.STRENGTH > 0)
                                {
                                    continue;
                                }

                                if (blockABalancingWithOrLikeThisList.Contains(adjceCell[k].CELL_BLOCKER) ||
                                    adjceCell[k].CELL_BLOCKER == IngredientBlockers.eNone)
                                {
                                    // The check keeps each type once, so a type seen on three
                                    // neighbours is still removed from the candidates only once.
                                    if (!indexListBalancing.Contains(adjceCell[k].INGREDIENT_TYPE))
                                    {
                                        indexListBalancing.Add(adjceCell[k].INGREDIENT_TYPE);
                                    }
                                }
                            }

                            // Candidates start as all five basic types and lose every type found
                            // among the counted neighbours. Example: neighbours showing Fruits and
                            // Meat leave Spices, MilkProducts and Veggies.
                            List<Almevia.IngredientsType> replacesAbleBalancingImageIndex =
                                new List<Almevia.IngredientsType>();
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eFruits);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eSpices);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMeat);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMilkProducts);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eVeggies);
                            for (int k = 0; k < indexListBalancing.Count; k++)
                            {
                                if (replacesAbleBalancingImageIndex.Contains(indexListBalancing[k]))
                                {
                                    replacesAbleBalancingImageIndex.Remove(indexListBalancing[k]);
                                }
                            }

                            // Stays eBlancingEntity when no remaining candidate is in the pool,
                            // for example when the pool holds only neighbour types or is empty.
                            // Such a slot is filled later from the front of the pool.
                            var toReplaceBalancingImageIndex = IngredientsType.eBlancingEntity;
                            // Shuffling makes the pick random among the candidates the pool still
                            // holds. The first shuffled candidate found in the pool wins, and one
                            // copy of it leaves the pool.
                            replacesAbleBalancingImageIndex =
                                RYGridConfigManger.Instance().shuffleTheList(replacesAbleBalancingImageIndex);
                            for (int k = 0; k < replacesAbleBalancingImageIndex.Count; k++)
                            {
                                if (ingredientDistributionLIst.Contains(replacesAbleBalancingImageIndex[k]))
                                {
                                    toReplaceBalancingImageIndex = replacesAbleBalancingImageIndex[k];
                                    ingredientDistributionLIst.Remove(replacesAbleBalancingImageIndex[k]);
                                    break;
                                }
                            }

                            // Keyed by SPAWN_ID, so the rebuild below places this pick at list
                            // position SPAWN_ID.
                            var distributionOrderBalancerArrangement = new DistributionOrder(
                                resultIdCalculations[i, j].SPAWN_ID,
                                toReplaceBalancingImageIndex);
                            // Writes the pick into the placeholder grid and keeps its blocker,
                            // strength and booster data unchanged. Later slots in the scan see
                            // this type as a neighbour.
                            resultIdCalculations[i, j].changeCellTypeTo(toReplaceBalancingImageIndex,
                                resultIdCalculations[i, j].CELL_BLOCKER, resultIdCalculations[i, j].BLOCKER_STRENGTH,
                                resultIdCalculations[i, j].CELL_BOOSTER_DATA);
                            balancerIndexDistribution.Add(distributionOrderBalancerArrangement);
                        }
                    }
                }

                //UNBALANCING

                List<Almevia.IngredientsType> revertedIndex = new List<Almevia.IngredientsType>();
                // Rebuilds a list of partialEmptyBlockerCount entries. Position j takes the type
                // of the first recorded pair whose index is j, or a marker if there is none.
                // Pinned non-basic pieces were recorded first, so they win over a balanced pick
                // with the same number.
                for (int j = 0; j < partialEmptyBlockerCount; j++)
                {
                    bool isAlteredIndex = false;
                    for (int i = 0; i < balancerIndexDistribution.Count; i++)
                    {
                        if (balancerIndexDistribution[i].m_indexInList == j)
                        {
                            isAlteredIndex = true;
                            revertedIndex.Add(balancerIndexDistribution[i].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (isAlteredIndex == false)
                    {
                        revertedIndex.Add(IngredientsType.eBlancingEntity);
                    }
                }

                // Fills each marker, including any slot whose search found nothing, from the front
                // of the pool in order. Example with 4 slots and pool [Fruits, X, Meat, Fruits], X
                // non-basic: X is pinned at 1 and the pool becomes [Fruits, Meat, Fruits]. Slot 0,
                // beside Fruits, takes Meat. Slot 1 is skipped. Slot 2, beside Meat, takes Fruits.
                // Slot 3, beside both, finds no candidate in [Fruits]. The rebuild gives [Meat, X,
                // Fruits, marker], and this fill turns it into [Meat, X, Fruits, Fruits].
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    if (revertedIndex[i] == IngredientsType.eBlancingEntity)
                    {
                        revertedIndex[i] = ingredientDistributionLIst[0];
                        ingredientDistributionLIst.RemoveAt(0);
                    }
                }

                // When the placeholders' SPAWN_IDs are exactly 0 to count-1 with no repeats, this
                // is a reordering of the same generated pieces: every pool entry is used once,
                // either by a pick or by the marker fill.
                generatedIngredients = revertedIndex;
            }
            else if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eCustomEasyFall)
            {
                // Counts neighbours that either hold type ty or sit under a colour pot mapped to
                // ty (red Fruits, yellow MilkProducts, green Veggies, pink Meat, brown Spices).
                // Each neighbour counts at most once, and a null list gives 0. Example: neighbours
                // Fruits, a red-pot cell whose type is Meat, and Veggies, with ty Fruits, give 2.
                Func<List<RYCellDetails>, IngredientsType, int> getCountOfNoOfSameTypeForIngredientNearTargetType =
                    (adjceCell, ty) =>
                    {
                        List<Almevia.IngredientBlockers> blockers = new List<IngredientBlockers>();
                        blockers.Add(IngredientBlockers.eRedPot);
                        blockers.Add(IngredientBlockers.eYellowPot);
                        blockers.Add(IngredientBlockers.eGreenPot);
                        blockers.Add(IngredientBlockers.ePinkPot);
                        blockers.Add(IngredientBlockers.eBrownPot);
                        var count = 0;
                        if (adjceCell != null)
                        {
                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                if (adjceCell[k].INGREDIENT_TYPE == ty)
                                {
                                    count += 1;
                                }
                                else
                                {
                                    if (blockers.Contains(adjceCell[k].CELL_BLOCKER))
                                    {
                                        IngredientsType convertedIngredient = IngredientsType.eNone;
                                        switch (adjceCell[k].CELL_BLOCKER)
                                        {
                                            case IngredientBlockers.eRedPot:
                                                convertedIngredient = IngredientsType.eFruits;
                                                break;
                                            case IngredientBlockers.eYellowPot:
                                                convertedIngredient = IngredientsType.eMilkProducts;
                                                break;
                                            case IngredientBlockers.eGreenPot:
                                                convertedIngredient = IngredientsType.eVeggies;
                                                break;
                                            case IngredientBlockers.ePinkPot:
                                                convertedIngredient = IngredientsType.eMeat;
                                                break;
                                            case IngredientBlockers.eBrownPot:
                                                convertedIngredient = IngredientsType.eSpices;
                                                break;
                                        }

                                        if (convertedIngredient == ty)
                                        {
                                            count += 1;
                                        }
                                    }
                                }
                            }
                        }

                        return count;
                    };

                //Balanced Stage
                List<Almevia.IngredientsType> ingredientDistributionLIst = new List<Almevia.IngredientsType>();
                // Same pool setup as the hard-fall branch: the first partialEmptyBlockerCount
                // pieces, with non-basic ones pinned to their positions by the backward loop
                // below.
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    ingredientDistributionLIst.Add(generatedIngredients[i]);
                }

                // Here a neighbour's own type is proposed only when it sits behind one of these
                // counter blockers. Unlike hard fall, an unblocked neighbour proposes nothing.
                List<Almevia.IngredientBlockers> blockABalancingWithOrLikeThisList = new List<Almevia.IngredientBlockers>();
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> earlierOccurredBalancingList = new List<Almevia.IngredientsType>();
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eFruits);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eSpices);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMeat);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMilkProducts);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eVeggies);
                var earlierOccurredBalancingIndex = 0;
                // Walks backwards for the same reason as in hard fall: each RemoveAt(i) shifts
                // only entries that were already visited.
                for (int i = partialEmptyBlockerCount - 1; i >= 0; i--)
                {
                    if (!earlierOccurredBalancingList.Contains(ingredientDistributionLIst[i]))
                    {
                        var distributionOrder =
                            new DistributionOrder(i, ingredientDistributionLIst[i]);
                        balancerIndexDistribution.Add(distributionOrder);
                        ingredientDistributionLIst.RemoveAt(i);
                    }
                }

                // Same scan order as hard fall, and picks are again written back so later slots
                // see them. Here, though, neighbour types are preferred rather than avoided.
                for (int i = this.m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        if (resultIdCalculations[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isExist = false;
                            for (int k = 0; k < balancerIndexDistribution.Count; k++)
                            {
                                if (balancerIndexDistribution[k].m_indexInList ==
                                    resultIdCalculations[i, j].SPAWN_ID)
                                {
                                    isExist = true;
                                    break;
                                }
                            }

                            if (isExist)
                            {
                                continue;
                            }

                            // In this branch the candidate list is never shrunk. It serves as a
                            // filter for proposed types and as the set the five rounds below draw
                            // from.
                            List<Almevia.IngredientsType> replacesAbleBalancingImageIndex =
                                new List<Almevia.IngredientsType>();
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eFruits);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eSpices);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMeat);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMilkProducts);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eVeggies);
                            // get all adjcent cell except diagonal adjacent cell here
                            var adjceCell = RYCellDetails.getAdjacentCells(resultIdCalculations[i, j],
                                this.m_GridRowCount, this.m_GridColumnCount, resultIdCalculations);

                            // Pot neighbours count only when they also appear in the non-diagonal
                            // list, whereas counter-blocked neighbours count from the full
                            // adjacent list.
                            var nonDiagonalAdjceCell = RYCellDetails.getNonDiagonalAdjacentCells(
                                resultIdCalculations[i, j], this.m_GridRowCount, this.m_GridColumnCount,
                                resultIdCalculations);

                            List<Almevia.IngredientsType> indexListBalancing = new List<Almevia.IngredientsType>();

                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                // A colour-specific blocker next to the slot proposes the type its
                                // colour maps to. Any colour outside the five pots maps to eNone,
                                // which the candidate check then drops.
                                if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(adjceCell[k].CELL_BLOCKER) &&
                                    nonDiagonalAdjceCell.Contains(adjceCell[k]))
                                {
                                    var convertedIngredient = IngredientsType.eNone;
                                    var colorBlocker = adjceCell[k].CELL_BLOCKER;

                                    switch (colorBlocker)
                                    {
                                        case IngredientBlockers.eRedPot:
                                            convertedIngredient = IngredientsType.eFruits;
                                            break;
                                        case IngredientBlockers.eGreenPot:
                                            convertedIngredient = IngredientsType.eVeggies;
                                            break;
                                        case IngredientBlockers.eBrownPot:
                                            convertedIngredient = IngredientsType.eSpices;
                                            break;
                                        case IngredientBlockers.eYellowPot:
                                            convertedIngredient = IngredientsType.eMilkProducts;
                                            break;
                                        case IngredientBlockers.ePinkPot:
                                            convertedIngredient = IngredientsType.eMeat;
                                            break;
                                        default:
                                            convertedIngredient = IngredientsType.eNone;
                                            break;
                                    }

                                    if (!indexListBalancing.Contains(convertedIngredient) &&
                                        replacesAbleBalancingImageIndex.Contains(convertedIngredient))
                                    {
                                        indexListBalancing.Add(convertedIngredient);
                                    }
                                }

                                // A counter-blocked neighbour proposes its own type if that type
                                // is basic and not yet listed.
                                if (blockABalancingWithOrLikeThisList.Contains(adjceCell[k].CELL_BLOCKER) &&
                                    !indexListBalancing.Contains(adjceCell[k].INGREDIENT_TYPE) &&
                                    replacesAbleBalancingImageIndex.Contains(adjceCell[k].INGREDIENT_TYPE))
                                {
                                    indexListBalancing.Add(adjceCell[k].INGREDIENT_TYPE);
                                }
                            }

                            // Five rounds, each adding at most one basic type not yet listed. The
                            // list holds only basic types, so it ends with all five:
                            // neighbour-proposed types first, in the order they were met, then the
                            // rest in the order these rounds add them. The helper's count is
                            // worked out for every remaining candidate in every round.
                            for (int s = 0; s < 5; s++)
                            {
                                IngredientsType farFromAll = Almevia.IngredientsType.eNone;
                                int mostFarFromAll = int.MinValue;
                                for (int m = 0; m < replacesAbleBalancingImageIndex.Count; m++)
                                {
                                    if (!indexListBalancing.Contains(replacesAbleBalancingImageIndex[m]))
                                    {
                                        var countOfThisTypeOfIngredients =
                                            getCountOfNoOfSameTypeForIngredientNearTargetType(adjceCell,
                                                replacesAbleBalancingImageIndex[m]);
                                        if (mostFarFromAll <= countOfThisTypeOfIngredients)
                                        {
                                            farFromAll = replacesAbleBalancingImageIndex[m];
                                        }
                                    }
                                }

                                if (farFromAll != Almevia.IngredientsType.eNone)
                                {
                                    if (!indexListBalancing.Contains(farFromAll))
                                    {
                                        indexListBalancing.Add(farFromAll);
                                    }
                                }
                            }

                            // Takes the first listed type the pool still holds, so a
                            // neighbour-proposed type wins whenever one is available. After
                            // pinning the pool holds only basic types and the list holds all five,
                            // so only an empty pool leaves the slot at eBlancingEntity.
                            var toReplaceBalancingImageIndex = IngredientsType.eBlancingEntity;
                            for (int k = 0; k < indexListBalancing.Count; k++)
                            {
                                if (ingredientDistributionLIst.Contains(indexListBalancing[k]))
                                {
                                    toReplaceBalancingImageIndex = indexListBalancing[k];
                                    ingredientDistributionLIst.Remove(indexListBalancing[k]);
                                    break;
                                }
                            }

                            // Recorded by SPAWN_ID and written back into the placeholder grid
                            // exactly as in the hard-fall branch.
                            var distributionOrderBalancerArrangement = new DistributionOrder(
                                resultIdCalculations[i, j].SPAWN_ID,
                                toReplaceBalancingImageIndex);
                            resultIdCalculations[i, j].changeCellTypeTo(toReplaceBalancingImageIndex,
                                resultIdCalculations[i, j].CELL_BLOCKER, resultIdCalculations[i, j].BLOCKER_STRENGTH,
                                resultIdCalculations[i, j].CELL_BOOSTER_DATA);
                            balancerIndexDistribution.Add(distributionOrderBalancerArrangement);
                        }
                    }
                }

                //UNBALANCING

                List<Almevia.IngredientsType> revertedIndex = new List<Almevia.IngredientsType>();
                // Same rebuild as in hard fall: pinned pieces and balanced picks take their
                // positions, and markers left in the gaps are filled from the front of the
                // remaining pool.
                for (int j = 0; j < partialEmptyBlockerCount; j++)
                {
                    bool isAlteredIndex = false;
                    for (int i = 0; i < balancerIndexDistribution.Count; i++)
                    {
                        if (balancerIndexDistribution[i].m_indexInList == j)
                        {
                            isAlteredIndex = true;
                            revertedIndex.Add(balancerIndexDistribution[i].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (isAlteredIndex == false)
                    {
                        revertedIndex.Add(IngredientsType.eBlancingEntity);
                    }
                }

                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    if (revertedIndex[i] == IngredientsType.eBlancingEntity)
                    {
                        revertedIndex[i] = ingredientDistributionLIst[0];
                        ingredientDistributionLIst.RemoveAt(0);
                    }
                }

                // When neither balancing branch runs, the generated list is used in the order it
                // came from the generator.
                generatedIngredients = revertedIndex;
            }

            // Asks how many generated pieces get the rotator booster. It passes the non-excluded
            // count worked out before balancing and the grid totals as they stand now.
            var calculatedUniqueItemPowers =
                RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(
                    calculatedPartialEmptyGlowCount, RYGamePlayer.SharedInstance().CURRENT_LEVEL,
                    this.getTotalItemsORCandiesCountInGrid(true), this.getTotalItemsORCandiesCountInGrid(false)
                );

            // Nothing is placed until one second after start, and the pop-up sound plays once for
            // the whole batch rather than once per cell.
            yield return new WaitForSeconds(1f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01);

            // Fills empty cells from the last row to the first, left to right, reading the list in
            // order, so position n lands on the nth empty cell in this scan. The list must hold at
            // least as many entries as there are empty cells.
            for (int i = this.m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eEmpty)
                    {
                        var ingredientToSpawn = Almevia.IngredientsType.eFruits;
                        ingredientToSpawn = generatedIngredients[idsSpawnCounter];
                        idsSpawnCounter++;
                        if (m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            //Spawn unique items according to their count in each level
                            if (!excludedElementBasedOnGoal.Contains(ingredientToSpawn) &&
                                calculatedUniqueItemPowers > 0)
                            {
                                // In scan order, the first eligible cells get the rotator booster
                                // until the count runs out. A piece of an excluded type never
                                // takes one and does not use up the count. Example: a count of 2
                                // with first pieces Fruits (excluded), Meat and Veggies puts
                                // boosters on Meat and Veggies.
                                var addCandy = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                m_cells[i, j].changeCellTypeTo(ingredientToSpawn, IngredientBlockers.eNone,
                                    0, addCandy);
                                calculatedUniqueItemPowers--;
                            }
                            else
                            {
                                // Each generated piece spawns with no blocker and strength 0,
                                // whatever the cell held before.
                                m_cells[i, j].changeCellTypeTo(ingredientToSpawn, IngredientBlockers.eNone, 0,
                                    null);
                            }
                        }

                        m_cells[i, j].updateCellDisplay(true);
                        m_cells[i, j].playCellAnimation(Almevia.CellAnimations.eIdle, true, 1f);
                        // From() makes each tween run from the given value to the cell's current
                        // one: the cell scales in from zero over 0.2 seconds.
                        m_cells[i, j].gameObject.transform.DOScale(Vector3.zero, 0.2f).From();
                        m_cells[i, j]
                            .playCellAnimation(Almevia.CellAnimations.eIdle, true, 1f); //UI SMOOTHNESS ISSUE is here
                        // Only the cells filled here get their shader reset in this path;
                        // non-empty cells keep theirs.
                        m_cells[i, j].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                        // Turns in from a 180-degree offset relative to the current rotation. Two
                        // loops of 0.25 seconds each make the turn last half a second.
                        m_cells[i, j].gameObject.transform.DORotate(new Vector3(0, 0, 180), 0.25f).SetRelative()
                            .From()
                            .SetLoops(2);
                        // Waits one frame per filled cell, so cells appear one after another in
                        // scan order. A grid with 60 empty cells spends 60 frames here.
                        yield return null;
                    }
                }
            }
        }
        else
        {
            //Job of this function is to arrange pairing id at each cell level and pair it with cell in custom but
            //required numbers and type distribution
            var resultIdCalculations = this.spawnIdCalculationWithPartialCellLayout();

            // Counts empty cells whose layout entry is null. These are the cells to generate, and
            // the generated list is sized to this count.
            var partialEmptyBlockerCount = 0;

            for (int i = 0; i < this.m_GridRowCount; i++)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eEmpty)
                    {
                        var checkingCell = cellLayout[i, j];
                        if (checkingCell == null)
                        {
                            partialEmptyBlockerCount++;
                        }
                    }
                }
            }

            // Here the item and candy totals come from the layout's fixed entries rather than from
            // the grid. Because the two tests are separate, an entry can add to both counts.
            var ingredientCount = 0;
            var candyCount = 0;
            if (cellLayout != null)
            {
                for (int i = 0; i < this.m_GridRowCount; i++)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        var checkingCell = cellLayout[i, j];
                        if (checkingCell != null)
                        {
                            if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(checkingCell.INGREDIENT_TYPE))
                            {
                                ingredientCount++;
                            }

                            if (RYGamePlayer.SharedInstance().IsCandyTypeIngredient(checkingCell.INGREDIENT_TYPE))
                            {
                                candyCount++;
                            }
                        }
                    }
                }
            }

            // Requests one piece for each empty cell the layout leaves null, passing the
            // layout-based totals.
            var generatedIngredients =
                RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(partialEmptyBlockerCount,
                    RYGamePlayer.SharedInstance().CURRENT_LEVEL, ingredientCount, candyCount);
            // Same exclusion rules as the generated path: types named by blocker goals, plus the
            // CELL_INDEX of each glaze cell, held once each.
            var excludedElementBasedOnGoal = new List<Almevia.IngredientsType>();
            for (var i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
            {
                var goalCell = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
                if (goalCell.GOAL_TYPE == GoalType.eBlockers)
                {
                    var ingredientType = ((Almevia.IngredientsType) goalCell.SubType);
                    excludedElementBasedOnGoal.Add(ingredientType);
                }
            }

            for (int i = 0; i < this.m_GridRowCount; i++)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eGlaze &&
                        !excludedElementBasedOnGoal.Contains(m_cells[i, j].CELL_INDEX))
                    {
                        excludedElementBasedOnGoal.Add(m_cells[i, j].CELL_INDEX);
                    }
                }
            }

            // Counted before balancing, as in the generated path, from the pieces that are allowed
            // a booster.
            var calculatedPartialEmptyGlowCount = 0;
            for (int i = 0; i < generatedIngredients.Count; i++)
            {
                if (!excludedElementBasedOnGoal.Contains(generatedIngredients[i]))
                {
                    calculatedPartialEmptyGlowCount++;
                }
            }

            // The booster count uses grid totals, unlike the ingredient generator above, which was
            // given the layout totals.
            var calculatedItemPowers =
                RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(
                    calculatedPartialEmptyGlowCount,
                    RYGamePlayer.SharedInstance().CURRENT_LEVEL, this.getTotalItemsORCandiesCountInGrid(true),
                    this.getTotalItemsORCandiesCountInGrid(false));
            // generateBalancingArrangementData is this path's pool. Both lists stay empty when
            // neither balancing branch runs.
            var generateBalancingArrangementData = new List<Almevia.IngredientsType>();
            var balancerIndexDistribution = new List<DistributionOrder>();
            // Unlike the generated path, the one-second wait and the sound come before balancing
            // here. Everything after them, up to the half-second wait at the end, runs within a
            // single frame.
            yield return new WaitForSeconds(1f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01);

            // Hard-fall balancing identical to the generated path's, but run against the grid from
            // spawnIdCalculationWithPartialCellLayout. Positions and SPAWN_IDs line up only when
            // that grid's placeholders are numbered 0 to partialEmptyBlockerCount-1.
            if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eHardFall)
            {
                //Balanced Stage
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    generateBalancingArrangementData.Add(generatedIngredients[i]);
                }

                List<Almevia.IngredientBlockers> blockABalancingWithOrLikeThisList = new List<Almevia.IngredientBlockers>();
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> earlierOccurredBalancingList = new List<Almevia.IngredientsType>();
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eFruits);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eSpices);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMeat);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMilkProducts);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eVeggies);
                var earlierOccurredBalancingIndex = 0;
                // Pins each non-basic piece to its position and takes it out of the pool, walking
                // backwards so RemoveAt does not shift entries still to be visited.
                for (int i = partialEmptyBlockerCount - 1; i >= 0; i--)
                {
                    if (!earlierOccurredBalancingList.Contains(generateBalancingArrangementData[i]))
                    {
                        var distributionOrder =
                            new DistributionOrder(i, generateBalancingArrangementData[i]);
                        balancerIndexDistribution.Add(distributionOrder);
                        generateBalancingArrangementData.RemoveAt(i);
                    }
                }

                // Scans placeholders from the last row to the first, left to right.
                // Non-placeholder neighbours are read with whatever type and blocker this grid
                // gives them.
                for (int i = this.m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        if (resultIdCalculations[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            // A placeholder whose SPAWN_ID already matches a pinned position keeps
                            // that pinned piece and is not rebalanced.
                            bool isExist = false;
                            for (int k = 0; k < balancerIndexDistribution.Count; k++)
                            {
                                if (balancerIndexDistribution[k].m_indexInList ==
                                    resultIdCalculations[i, j].SPAWN_ID)
                                {
                                    isExist = true;
                                    break;
                                }
                            }

                            if (isExist)
                            {
                                continue;
                            }

                            // get all adjcent cell except diagonal adjacent cell here
                            var adjceCell = RYCellDetails.getAdjacentCells(resultIdCalculations[i, j],
                                this.m_GridRowCount, this.m_GridColumnCount, resultIdCalculations);

                            List<Almevia.IngredientsType> indexListBalancing = new List<Almevia.IngredientsType>();

                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                // A neighbour behind a stick with positive STRENGTH does not
                                // restrict the slot.
                                var stick = RYCellDetails.getInBetweenStick(resultIdCalculations[i, j], adjceCell[k],
                                    this.m_horizontalSticks, this.m_verticalSticks);
                                // check here for stick on blancer spawn it it has then continue
                                if (stick != null && stick.STRENGTH > 0)
                                {
                                    continue;
                                }

                                // Counter-blocked and unblocked neighbours add their type once
                                // each; neighbours with any other blocker are ignored.
                                if (blockABalancingWithOrLikeThisList.Contains(adjceCell[k].CELL_BLOCKER) ||
                                    adjceCell[k].CELL_BLOCKER == IngredientBlockers.eNone)
                                {
                                    if (!indexListBalancing.Contains(adjceCell[k].INGREDIENT_TYPE))
                                    {
                                        indexListBalancing.Add(adjceCell[k].INGREDIENT_TYPE);
                                    }
                                }
                            }

                            // Removing the neighbour types leaves the candidates. If all five were
                            // seen, nothing is left and the slot waits for the final fill.
                            List<Almevia.IngredientsType> replacesAbleBalancingImageIndex =
                                new List<Almevia.IngredientsType>();
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eFruits);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eSpices);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMeat);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMilkProducts);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eVeggies);
                            for (int k = 0; k < indexListBalancing.Count; k++)
                            {
                                if (replacesAbleBalancingImageIndex.Contains(indexListBalancing[k]))
                                {
                                    replacesAbleBalancingImageIndex.Remove(indexListBalancing[k]);
                                }
                            }

                            var toReplaceBalancingImageIndex = IngredientsType.eBlancingEntity;
                            // Random pick among the candidates still in the pool; one copy of the
                            // chosen type leaves the pool.
                            replacesAbleBalancingImageIndex =
                                RYGridConfigManger.Instance().shuffleTheList(replacesAbleBalancingImageIndex);
                            for (int k = 0; k < replacesAbleBalancingImageIndex.Count; k++)
                            {
                                if (generateBalancingArrangementData.Contains(replacesAbleBalancingImageIndex[k]))
                                {
                                    toReplaceBalancingImageIndex = replacesAbleBalancingImageIndex[k];
                                    generateBalancingArrangementData.Remove(replacesAbleBalancingImageIndex[k]);
                                    break;
                                }
                            }

                            // Keyed by SPAWN_ID and written back into the placeholder grid so
                            // later slots see the pick.
                            var distributionOrderBalancerArrangement = new DistributionOrder(
                                resultIdCalculations[i, j].SPAWN_ID,
                                toReplaceBalancingImageIndex);
                            resultIdCalculations[i, j].changeCellTypeTo(toReplaceBalancingImageIndex,
                                resultIdCalculations[i, j].CELL_BLOCKER, resultIdCalculations[i, j].BLOCKER_STRENGTH,
                                resultIdCalculations[i, j].CELL_BOOSTER_DATA);
                            balancerIndexDistribution.Add(distributionOrderBalancerArrangement);
                        }
                    }
                }

                //UNBALANCING

                List<Almevia.IngredientsType> revertedIndex = new List<Almevia.IngredientsType>();
                // Position j takes the first recorded pair with index j, pinned pieces first, or a
                // marker when no pair matches.
                for (int j = 0; j < partialEmptyBlockerCount; j++)
                {
                    bool isAlteredIndex = false;
                    for (int i = 0; i < balancerIndexDistribution.Count; i++)
                    {
                        if (balancerIndexDistribution[i].m_indexInList == j)
                        {
                            isAlteredIndex = true;
                            revertedIndex.Add(balancerIndexDistribution[i].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (isAlteredIndex == false)
                    {
                        revertedIndex.Add(IngredientsType.eBlancingEntity);
                    }
                }

                // Markers are filled from the front of the remaining pool, so leftovers keep their
                // generated order.
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    if (revertedIndex[i] == IngredientsType.eBlancingEntity)
                    {
                        revertedIndex[i] = generateBalancingArrangementData[0];
                        generateBalancingArrangementData.RemoveAt(0);
                    }
                }

                generatedIngredients = revertedIndex;
            }
            else if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == CellFallTypes.eCustomEasyFall)
            {
                // Same neighbour counter as in the generated path: a match is either the type
                // itself or a pot whose colour maps to it.
                Func<List<RYCellDetails>, IngredientsType, int> getCountOfNoOfSameTypeForIngredientNearTargetType =
                    (adjceCell, ty) =>
                    {
                        List<Almevia.IngredientBlockers> blockers = new List<IngredientBlockers>();
                        blockers.Add(IngredientBlockers.eRedPot);
                        blockers.Add(IngredientBlockers.eYellowPot);
                        blockers.Add(IngredientBlockers.eGreenPot);
                        blockers.Add(IngredientBlockers.ePinkPot);
                        blockers.Add(IngredientBlockers.eBrownPot);
                        var count = 0;
                        if (adjceCell != null)
                        {
                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                if (adjceCell[k].INGREDIENT_TYPE == ty)
                                {
                                    count += 1;
                                }
                                else
                                {
                                    if (blockers.Contains(adjceCell[k].CELL_BLOCKER))
                                    {
                                        IngredientsType convertedIngredient = IngredientsType.eNone;
                                        switch (adjceCell[k].CELL_BLOCKER)
                                        {
                                            case IngredientBlockers.eRedPot:
                                                convertedIngredient = IngredientsType.eFruits;
                                                break;
                                            case IngredientBlockers.eYellowPot:
                                                convertedIngredient = IngredientsType.eMilkProducts;
                                                break;
                                            case IngredientBlockers.eGreenPot:
                                                convertedIngredient = IngredientsType.eVeggies;
                                                break;
                                            case IngredientBlockers.ePinkPot:
                                                convertedIngredient = IngredientsType.eMeat;
                                                break;
                                            case IngredientBlockers.eBrownPot:
                                                convertedIngredient = IngredientsType.eSpices;
                                                break;
                                        }

                                        if (convertedIngredient == ty)
                                        {
                                            count += 1;
                                        }
                                    }
                                }
                            }
                        }

                        return count;
                    };

                //Balanced Stage
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    // Pool of the first partialEmptyBlockerCount generated pieces, as in every
                    // balancing branch.
                    generateBalancingArrangementData.Add(generatedIngredients[i]);
                }

                List<Almevia.IngredientBlockers> blockABalancingWithOrLikeThisList = new List<Almevia.IngredientBlockers>();
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                blockABalancingWithOrLikeThisList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> earlierOccurredBalancingList = new List<Almevia.IngredientsType>();
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eFruits);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eSpices);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMeat);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eMilkProducts);
                earlierOccurredBalancingList.Add(Almevia.IngredientsType.eVeggies);
                var earlierOccurredBalancingIndex = 0;
                // Pins non-basic pieces to their positions, walking backwards so removals do not
                // shift unvisited entries.
                for (int i = partialEmptyBlockerCount - 1; i >= 0; i--)
                {
                    if (!earlierOccurredBalancingList.Contains(generateBalancingArrangementData[i]))
                    {
                        var distributionOrder =
                            new DistributionOrder(i, generateBalancingArrangementData[i]);
                        balancerIndexDistribution.Add(distributionOrder);
                        generateBalancingArrangementData.RemoveAt(i);
                    }
                }

                // Same scan order, with picks written back into the grid before the next slot is
                // examined.
                for (int i = this.m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < this.m_GridColumnCount; j++)
                    {
                        if (resultIdCalculations[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isExist = false;
                            for (int k = 0; k < balancerIndexDistribution.Count; k++)
                            {
                                if (balancerIndexDistribution[k].m_indexInList ==
                                    resultIdCalculations[i, j].SPAWN_ID)
                                {
                                    isExist = true;
                                    break;
                                }
                            }

                            if (isExist)
                            {
                                continue;
                            }

                            List<Almevia.IngredientsType> replacesAbleBalancingImageIndex =
                                new List<Almevia.IngredientsType>();
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eFruits);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eSpices);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMeat);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eMilkProducts);
                            replacesAbleBalancingImageIndex.Add(Almevia.IngredientsType.eVeggies);

                            // The full adjacent list supplies counter-blocked neighbours; the
                            // non-diagonal list restricts which pot neighbours count.
                            var adjceCell = RYCellDetails.getAdjacentCells(resultIdCalculations[i, j],
                                this.m_GridRowCount, this.m_GridColumnCount, resultIdCalculations);
                            var nonDiagonalAdjceCell = RYCellDetails.getNonDiagonalAdjacentCells(
                                resultIdCalculations[i, j], this.m_GridRowCount, this.m_GridColumnCount,
                                resultIdCalculations);

                            List<Almevia.IngredientsType> indexListBalancing = new List<Almevia.IngredientsType>();

                            for (int k = 0; k < adjceCell.Count; k++)
                            {
                                // A colour pot beside the slot proposes its mapped type; unmapped
                                // colours become eNone and fail the candidate check.
                                if (RYGamePlayer.SharedInstance()
                                        .IsColorSpecificBlocker(adjceCell[k].CELL_BLOCKER) &&
                                    nonDiagonalAdjceCell.Contains(adjceCell[k]))
                                {
                                    var convertedIngredient = IngredientsType.eNone;
                                    var colorBlocker = adjceCell[k].CELL_BLOCKER;

                                    switch (colorBlocker)
                                    {
                                        case IngredientBlockers.eRedPot:
                                            convertedIngredient = IngredientsType.eFruits;
                                            break;
                                        case IngredientBlockers.eGreenPot:
                                            convertedIngredient = IngredientsType.eVeggies;
                                            break;
                                        case IngredientBlockers.eBrownPot:
                                            convertedIngredient = IngredientsType.eSpices;
                                            break;
                                        case IngredientBlockers.eYellowPot:
                                            convertedIngredient = IngredientsType.eMilkProducts;
                                            break;
                                        case IngredientBlockers.ePinkPot:
                                            convertedIngredient = IngredientsType.eMeat;
                                            break;
                                        default:
                                            convertedIngredient = IngredientsType.eNone;
                                            break;
                                    }

                                    if (!indexListBalancing.Contains(convertedIngredient) &&
                                        replacesAbleBalancingImageIndex.Contains(convertedIngredient))
                                    {
                                        indexListBalancing.Add(convertedIngredient);
                                    }
                                }

                                // A counter-blocked neighbour proposes its own basic type if it is
                                // not listed yet.
                                if (blockABalancingWithOrLikeThisList.Contains(adjceCell[k].CELL_BLOCKER) &&
                                    !indexListBalancing.Contains(adjceCell[k].INGREDIENT_TYPE) &&
                                    replacesAbleBalancingImageIndex.Contains(adjceCell[k].INGREDIENT_TYPE))
                                {
                                    indexListBalancing.Add(adjceCell[k].INGREDIENT_TYPE);
                                }
                            }

                            // Five rounds that complete the list with every basic type not yet
                            // proposed, so the pick below can fall back on them in turn.
                            for (int s = 0; s < 5; s++)
                            {
                                IngredientsType farFromAll = Almevia.IngredientsType.eNone;
                                int mostFarFromAll = int.MinValue;
                                for (int m = 0; m < replacesAbleBalancingImageIndex.Count; m++)
                                {
                                    if (!indexListBalancing.Contains(replacesAbleBalancingImageIndex[m]))
                                    {
                                        var countOfThisTypeOfIngredients =
                                            getCountOfNoOfSameTypeForIngredientNearTargetType(adjceCell,
                                                replacesAbleBalancingImageIndex[m]);
                                        if (mostFarFromAll <= countOfThisTypeOfIngredients)
                                        {
                                            farFromAll = replacesAbleBalancingImageIndex[m];
                                        }
                                    }
                                }

                                if (farFromAll != Almevia.IngredientsType.eNone)
                                {
                                    if (!indexListBalancing.Contains(farFromAll))
                                    {
                                        indexListBalancing.Add(farFromAll);
                                    }
                                }
                            }

                            // First listed type still in the pool wins, and neighbour proposals
                            // come first. Only an empty pool leaves eBlancingEntity.
                            var toReplaceBalancingImageIndex = IngredientsType.eBlancingEntity;

                            for (int k = 0; k < indexListBalancing.Count; k++)
                            {
                                if (generateBalancingArrangementData.Contains(indexListBalancing[k]))
                                {
                                    toReplaceBalancingImageIndex = indexListBalancing[k];
                                    generateBalancingArrangementData.Remove(indexListBalancing[k]);
                                    break;
                                }
                            }

                            // Recorded by SPAWN_ID, then written into the placeholder grid with
                            // its blocker, strength and booster data kept.
                            var distributionOrderBalancerArrangement = new DistributionOrder(
                                resultIdCalculations[i, j].SPAWN_ID,
                                toReplaceBalancingImageIndex);
                            resultIdCalculations[i, j].changeCellTypeTo(toReplaceBalancingImageIndex,
                                resultIdCalculations[i, j].CELL_BLOCKER,
                                resultIdCalculations[i, j].BLOCKER_STRENGTH,
                                resultIdCalculations[i, j].CELL_BOOSTER_DATA);
                            balancerIndexDistribution.Add(distributionOrderBalancerArrangement);
                        }
                    }
                }

                //UNBALANCING

                List<Almevia.IngredientsType> revertedIndex = new List<Almevia.IngredientsType>();
                // Rebuild over positions 0 to partialEmptyBlockerCount-1, with pinned pieces
                // winning over balanced picks that have the same number.
                for (int j = 0; j < partialEmptyBlockerCount; j++)
                {
                    bool isAlteredIndex = false;
                    for (int i = 0; i < balancerIndexDistribution.Count; i++)
                    {
                        if (balancerIndexDistribution[i].m_indexInList == j)
                        {
                            isAlteredIndex = true;
                            revertedIndex.Add(balancerIndexDistribution[i].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (isAlteredIndex == false)
                    {
                        revertedIndex.Add(IngredientsType.eBlancingEntity);
                    }
                }

                // Gaps and slots with no pick are filled from the front of the leftover pool.
                for (int i = 0; i < partialEmptyBlockerCount; i++)
                {
                    if (revertedIndex[i] == IngredientsType.eBlancingEntity)
                    {
                        revertedIndex[i] = generateBalancingArrangementData[0];
                        generateBalancingArrangementData.RemoveAt(0);
                    }
                }

                generatedIngredients = revertedIndex;
            }
            else if (isUsingEasyDistribution)
            {
                // Sorts with the enum's own CompareTo, which compares underlying values, so pieces
                // of the same type end up next to each other in ascending order. The spawn loop
                // reads the list from the last row first, so the lowest values fill the last rows.
                generatedIngredients.Sort((c2, c1) =>
                {
                    int balanced = c2.CompareTo(c1);
                    return balanced;
                });
            }

            // Advances only for generated cells, so it indexes the generated list however many
            // fixed layout cells come before a generated one.
            var idsSpawnCounter = 0;
            for (int i = this.m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < this.m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eEmpty)
                    {
                        // A null entry means this cell is generated; any other entry is copied in
                        // as it stands.
                        var checkingCell = cellLayout[i, j];
                        if (m_cells[i, j].CELL_TYPE != Almevia.CellTypes.eInvalid)
                        {
                            if (checkingCell == null)
                            {
                                //Spawn unique items according to their count in each level
                                if (!excludedElementBasedOnGoal.Contains(generatedIngredients[idsSpawnCounter]) &&
                                    calculatedItemPowers > 0)
                                {
                                    // Same booster rule as the generated path: the first eligible
                                    // generated cells in scan order get the rotator booster while
                                    // the count lasts. The index increments inside the call, after
                                    // the read.
                                    var candy = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                    m_cells[i, j].changeCellTypeTo(generatedIngredients[idsSpawnCounter++],
                                        Almevia.IngredientBlockers.eNone, 0, candy);
                                    calculatedItemPowers--;
                                }
                                else
                                {
                                    m_cells[i, j].changeCellTypeTo(generatedIngredients[idsSpawnCounter++],
                                        Almevia.IngredientBlockers.eNone, 0, null);
                                }
                            }
                            else
                            {
                                // Fixed cells take their whole description from the layout entry;
                                // SPAWN_TYPE is copied separately on the next line.
                                m_cells[i, j].changeCellTypeTo(checkingCell);
                                m_cells[i, j].SPAWN_TYPE = checkingCell.SPAWN_TYPE;
                                // Colour-eater blockers of either kind get their piece
                                // repositioned after the copy.
                                if (m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorEater ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater)
                                {
                                    m_cells[i, j].positionIngredientForColorEater();
                                }
                                else if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eJumpingBunny)
                                {
                                }
                            }
                        }

                        // There is no per-cell yield in this path: every filled cell starts its
                        // 0.2-second scale-in and a single 0.4-second turn from a 180-degree
                        // offset in the same frame.
                        m_cells[i, j].updateCellDisplay(true);
                        m_cells[i, j].gameObject.transform.DOScale(Vector3.zero, 0.2f).From();
                        m_cells[i, j]
                            .playCellAnimation(Almevia.CellAnimations.eIdle, true, 1f); //UI SMOOTHNESS ISSUE is here
                        m_cells[i, j].gameObject.transform.DORotate(new Vector3(0, 0, 180), 0.4f).SetRelative()
                            .From()
                            .SetLoops(1);
                    }

                    // This call sits outside the empty-cell test, so every cell in the grid, empty
                    // or not, gets the normal shader in this path.
                    m_cells[i, j].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                }
            }
        }

        // Both paths meet here, after all spawning is done, so the state saved next holds every
        // placed piece.
        yield return new WaitForSeconds(0.5f);
        // Taken before the optional auto-fill step and before the completion flags are set.
        this.saveIntialCellState();
        RYGamePlayer.SharedInstance().CELLS_SPAWNED_FIRST_TIME = true;
        // Auto-fill is a per-level setting read from the grid configuration.
        if (RYGridConfigManger.Instance().getAutoFillForLevel())
        {
            this.preTileFallCalculations();
        }

        // Levels numbered 1 or below also start the chef's enable animation, which is not awaited.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 1)
        {
            StartCoroutine(RYGameSceneManager.SharedInstance().mChefController.PlayChefEnableAnimation());
        }

        this.setOneNoisyRat();
        // Second half-second wait. Only after it is the load-animation flag cleared and spawn
        // completion flagged, which gives a total run of at least two seconds.
        yield return new WaitForSeconds(0.5f);
        RYGamePlayer.SharedInstance().m_InitialLoadAnimation = false;
        this.mCellSpawnAnimationCompleted = true;
        // Caching runs after every other step of the setup, once completion has been flagged.
        this.CacheCurrentGridDetails();
        CacheSpawnPointsForBreadAndPopCorn();
    }
}
