/*
 * Groups the grid's normal cells holding fruit, meat, veggie, milk-product or spice ingredients
 * into connected same-ingredient clusters, and can swap cell contents to cut down the number of
 * clusters. Initialization binds the grid and the cluster limit and clears all state.
 * TotalClustersFormed then flood-fills the grid into mTotalClustersInfo, which every other query
 * here reads by list index. MergeClusters repeatedly picks two clusters of one ingredient and lets
 * MergeCluster swap the smaller one's cells with a third cluster that touches both. It then resets
 * and recounts. The stored clusters are rebuilt only by Initialization followed by
 * TotalClustersFormed, so swaps are not reflected in them until the next count.
 */
using Almevia;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RYMagicBowlAlgo
{
    /// <summary>
    /// One connected group of cells sharing an ingredient. Its cell list stays free of duplicates
    /// as long as cells enter only through the constructor and AddClusterCells.
    /// </summary>
    public class ClusterInfo
    {
        IngredientsType mClusterIngredientType;
        List<RYCell> mClusterCellIds;

        public ClusterInfo(IngredientsType ty, RYCell id)
        {
            mClusterIngredientType = ty;
            mClusterCellIds = new List<RYCell>();
            mClusterCellIds.Add(id);
        }

        /// <summary>
        /// Linear search using ==, so the cost grows with cluster size. An empty list gives false.
        /// </summary>
        public bool IsAlreadyExist(RYCell id)
        {
            bool lAlreadyExist = false;
            if (mClusterCellIds != null && mClusterCellIds.Count > 0)
            {
                int l_count = mClusterCellIds.Count;
                for (int i = 0; i < l_count; i++)
                {
                    if (mClusterCellIds[i] == id)
                    {
                        lAlreadyExist = true;
                        break;
                    }
                }
            }
            return lAlreadyExist;
        }
        /// <summary>
        /// Appends only cells not yet in the cluster. For example, a cluster holding [a] given [a,
        /// b, b] ends up as [a, b].
        /// </summary>
        public void AddClusterCells(List<RYCell> cellsToAdd)
        {
            for (int i = 0; i < cellsToAdd.Count; i++)
            {
                if (!IsAlreadyExist(cellsToAdd[i]))
                {
                    mClusterCellIds.Add(cellsToAdd[i]);
                }
            }
        }
        /// <summary>
        /// Returns the stored list itself rather than a copy, so a caller that changes it changes
        /// the cluster.
        /// </summary>
        public List<RYCell> AllClusterCellIds()
        {
            return mClusterCellIds;
        }
        public IngredientsType ClusterIngredient
        {
            get
            {
                return mClusterIngredientType;
            }
        }
    }


    /// <summary>
    /// Cells already handled by TotalClustersFormed, either skipped or taken into a cluster. A cell
    /// may appear here more than once.
    /// </summary>
    List<RYCell> mIdsIterated = new List<RYCell>();
    /// <summary>
    /// Clusters found since the last Initialization. Their positions in this list are the cluster
    /// indexes used by MergeCluster, GetClusterIndexTheCellBelowsTo and
    /// ClusterIndexAdjcentToCluster.
    /// </summary>
    List<ClusterInfo> mTotalClustersInfo = new List<ClusterInfo>();
    RYGridManager mCurrentGridManger;
    /// <summary>
    /// Only cells holding one of these five ingredients are clustered. The order also decides which
    /// ingredient ClustersWithSameIngredients checks first.
    /// </summary>
    List<IngredientsType> mIngredientsTypeToConsiderForClustering = new List<IngredientsType>() { IngredientsType.eFruits,
        IngredientsType.eMeat,
        IngredientsType.eVeggies,
        IngredientsType.eMilkProducts,
        IngredientsType.eSpices};
    /// <summary>
    /// Cluster count that MergeClusters keeps merging toward; it stops once TotalClustersFormed is
    /// at or below this.
    /// </summary>
    int MaxClusterToForm = 0;

    public RYMagicBowlAlgo()
    {
        mIdsIterated = new List<RYCell>();
        mTotalClustersInfo = new List<ClusterInfo>();
    }

    /// <summary>
    /// Must run before TotalClustersFormed, because the grid is read through mCurrentGridManger. It
    /// also wipes earlier results, so the next count starts from an empty state.
    /// </summary>
    public void Initialization(int totalClustersCount, RYGridManager grid)
    {
        mCurrentGridManger = grid;
        MaxClusterToForm = totalClustersCount;
        mIdsIterated = new List<RYCell>();
        mTotalClustersInfo = new List<ClusterInfo>();
    }

    /// <summary>
    /// Linear scan, so a full grid pass costs roughly cells times visited cells.
    /// </summary>
    bool IsIdAlreadyIterated(RYCell id)
    {
        bool lAlreadyExist = false;

        if (mIdsIterated != null && mIdsIterated.Count > 0)
        {
            int l_count = mIdsIterated.Count;
            for (int i = 0; i < l_count; i++)
            {
                if (mIdsIterated[i] == id)
                {
                    lAlreadyExist = true;
                    break;
                }
            }
        }
        return lAlreadyExist;
    }

    List<int> getIdsByCells(List<RYCell> cel)
    {
        List<int> total = new List<int>();
        if (cel != null && cel.Count > 0)
        {
            for (int i = 0; i < cel.Count; i++)
            {
                total.Add(mCurrentGridManger.getIdByIndex(cel[i].X, cel[i].Y));
            }
        }
        return total;
    }
    /// <summary>
    /// Walks the grid row by row and flood-fills each unvisited clusterable cell into a new
    /// cluster, then returns how many clusters exist. Calling it again without Initialization adds
    /// nothing, because every cell is already marked.
    /// </summary>
    public int TotalClustersFormed()
    {
        RYCell[,] lCellHolder = mCurrentGridManger.CELL_HOLDER;
        for (int i = 0; i < mCurrentGridManger.TOTAL_ROWS; i++)
        {
            for (int j = 0; j < mCurrentGridManger.TOTAL_COLUMNS; j++)
            {
                RYCell lCurrentCell = lCellHolder[i, j];

                // If the current cell was already checked just skip it.
                if (IsIdAlreadyIterated(lCurrentCell))
                    continue;

                // Blocked or special cells and unlisted ingredients are marked visited, so they
                // are never examined again.
                if (lCellHolder[i, j].CELL_TYPE != CellTypes.eNormal ||
                    !mIngredientsTypeToConsiderForClustering.Contains(lCellHolder[i, j].CELL_INDEX))
                {
                    mIdsIterated.Add(lCurrentCell);
                    continue;
                }

                IngredientsType typeOfCurrentCell = lCellHolder[i, j].CELL_INDEX;

                bool alreadyExist = false;

                // get all the cells are adjacent to the current cell
                List<RYCell> lAllAdjacentCells = mCurrentGridManger.getAdjacentCells(lCellHolder[i, j]);

                List<RYCell> currentClusterCells = new List<RYCell>();

                // Get only those are of similar type
                if (lAllAdjacentCells != null)
                {
                    for (int k = 0; k < lAllAdjacentCells.Count; k++)
                    {
                        if (lAllAdjacentCells[k].CELL_TYPE == CellTypes.eNormal &&
                            lAllAdjacentCells[k].CELL_INDEX == typeOfCurrentCell)
                        {
                            currentClusterCells.Add(lAllAdjacentCells[k]);
                        }
                    }
                }

                // Getting the stuff if already added.
                for (int k = 0; k < mTotalClustersInfo.Count; k++)
                {
                    ClusterInfo lTempClusterInfo = mTotalClustersInfo[k];
                    // A same-ingredient cluster that already holds this cell means the cell was
                    // reached from an earlier start cell.
                    if (lTempClusterInfo.ClusterIngredient == typeOfCurrentCell &&
                        lTempClusterInfo.IsAlreadyExist(lCurrentCell))
                    {
                        alreadyExist = true;
                        break;
                    }
                }

                if (!alreadyExist)
                {
                    // currentClusterCells grows inside this loop and Count is re-read on each
                    // pass, so the loop runs until every connected same-ingredient normal cell is
                    // collected. For three fruit cells in a row, starting at the left end, the
                    // middle one is found first and its neighbours then add the right end.
                    for (int k = 0; k < currentClusterCells.Count; k++)
                    {
                        if (currentClusterCells[k].CELL_INDEX == typeOfCurrentCell)
                        {
                            // Marking members visited here makes the outer scan skip them later,
                            // so each cluster is created only once.
                            mIdsIterated.Add(currentClusterCells[k]);

                            // get all the cells are adjacent to the current cell
                            List<RYCell> lAdjacentCellIdInner = mCurrentGridManger.getAdjacentCells(currentClusterCells[k]);

                            // Again get only those are of similar type
                            for (int l = 0; l < lAdjacentCellIdInner.Count; l++)
                            {
                                if (lAdjacentCellIdInner[l].CELL_TYPE == CellTypes.eNormal &&
                                    lAdjacentCellIdInner[l].CELL_INDEX == typeOfCurrentCell &&
                                    !currentClusterCells.Contains(lAdjacentCellIdInner[l]))
                                {
                                    currentClusterCells.Add(lAdjacentCellIdInner[l]);
                                }
                            }
                        }
                    }

                    ClusterInfo lClusterInfo = new ClusterInfo(typeOfCurrentCell, lCurrentCell);
                    // The start cell reappears in currentClusterCells as a neighbour of its own
                    // neighbours; AddClusterCells drops that duplicate.
                    lClusterInfo.AddClusterCells(currentClusterCells);
                    mTotalClustersInfo.Add(lClusterInfo);
                }

                mIdsIterated.Add(lCurrentCell);
            }
        }
        // Counts every cluster in mTotalClustersInfo, including those left from earlier calls
        // since the last Initialization.
        return mTotalClustersInfo.Count;
    }

    /// <summary>
    /// Returns, in list order, the indexes of all clusters of the first listed ingredient that has
    /// two or more clusters. With clusters [fruit, meat, fruit] it returns [0, 2]. If no ingredient
    /// has two, the list left is the one for spices, holding zero or one index.
    /// </summary>
    List<int> ClustersWithSameIngredients()
    {
        List<int> indexArray = new List<int>();

        for (int i = 0; i < mIngredientsTypeToConsiderForClustering.Count; i++)
        {
            IngredientsType lIngType = mIngredientsTypeToConsiderForClustering[i];
            indexArray.Clear();
            for (int j = 0; j < mTotalClustersInfo.Count; j++)
            {
                if (mTotalClustersInfo[j].ClusterIngredient == lIngType)
                {
                    indexArray.Add(j);
                }
            }
            //if cluster found return to calling function
            if (indexArray.Count > 1)
            {
                break;
            }
        }
        return indexArray;
    }


    /// <summary>
    /// Needs mTotalClustersInfo already filled by TotalClustersFormed, because the first pass reads
    /// it before any reset. Each pass tries pairs of same-ingredient clusters until one
    /// MergeCluster succeeds, then rebuilds the clusters from the changed grid. It stops when the
    /// count is at or below the limit, when a pass's last merge attempt failed, or after eight
    /// passes.
    /// </summary>
    public void MergeClusters(int totalClustersCount, RYGridManager grid)
    {
        bool ShouldEnterLoop = true;
        bool clusterSuccessfullyMerged = true;
        int count = 0;
        do
        {
            count++;
            //We get indexes of clusters which has the same ingredients
            List<int> indexArray = ClustersWithSameIngredients();

            //if cluster found
            if (indexArray.Count > 1)
            {
                // Setting i past the end after the first success ends both loops, so each pass
                // does one set of swaps on a cluster list that is still current.
                for (int i = 0; i < indexArray.Count - 1; i++)
                {
                    for (int j = i + 1; j < indexArray.Count; j++)
                    {
                        if (MergeCluster(indexArray[i], indexArray[j]))
                        {
                            clusterSuccessfullyMerged = true;
                            i = indexArray.Count;
                            break;
                        }
                        else
                        {
                            clusterSuccessfullyMerged = false;
                        }
                    }
                }
            }
            // Clears cluster state so that the loop condition's TotalClustersFormed call recounts
            // the grid after the swaps. It also resets MaxClusterToForm to totalClustersCount.
            Initialization(totalClustersCount, grid);

            // count reaches 8 on the eighth pass, which makes that pass the last.
            if (count > 7)
                ShouldEnterLoop = false;

        } while ((TotalClustersFormed() > MaxClusterToForm) && clusterSuccessfullyMerged && ShouldEnterLoop != false);
    }
    /// <summary>
    /// Index of the first cluster whose list holds the cell, or -1 for a cell in no cluster, such
    /// as a blocked cell or an unlisted ingredient.
    /// </summary>
    int GetClusterIndexTheCellBelowsTo(RYCell cell)
    {
        int index = -1;
        for (int i = 0; i < mTotalClustersInfo.Count; i++)
        {
            ClusterInfo lClusteInfo = mTotalClustersInfo[i];
            if (lClusteInfo.IsAlreadyExist(cell))
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Swaps the contents of the smaller cluster's cells with cells of a third cluster that touches
    /// both, and reports whether such a third cluster exists. When the two clusters share no
    /// neighbour cluster, it returns false without touching the grid.
    /// </summary>
    bool MergeCluster(int indexA, int indexB)
    {
        bool merged = true;
        int indexACount = mTotalClustersInfo[indexA].AllClusterCellIds().Count;
        int indexBCount = mTotalClustersInfo[indexB].AllClusterCellIds().Count;

        // The cluster with fewer cells is the one that gets moved.
        int smallClusterIndex = indexACount <= indexBCount ? indexA : indexB;
        // With equal sizes indexA counts as the smaller one, and largeClusterIndex is always the
        // other index.
        int largeClusterIndex = smallClusterIndex != indexA ? indexA : indexB;

        List<int> smallClusterAdjacentIndexes = ClusterIndexAdjcentToCluster(smallClusterIndex);
        List<int> largeClusterAdjacentIndexes = ClusterIndexAdjcentToCluster(largeClusterIndex);

        // On a size tie, the cluster with fewer neighbouring clusters is the one moved, and A
        // again wins ties. For example, sizes 3 and 3 with neighbour counts 2 and 4 keep A as the
        // smaller cluster.
        if (indexACount == indexBCount && smallClusterAdjacentIndexes.Count != largeClusterAdjacentIndexes.Count)
        {
            smallClusterIndex = smallClusterAdjacentIndexes.Count <= largeClusterAdjacentIndexes.Count ?
                                     smallClusterIndex :
                                     largeClusterIndex;
            largeClusterIndex = smallClusterIndex != indexA ? indexA : indexB;
        }

        // Neighbour lists are rebuilt because the roles may have swapped just above.
        smallClusterAdjacentIndexes = ClusterIndexAdjcentToCluster(smallClusterIndex);
        largeClusterAdjacentIndexes = ClusterIndexAdjcentToCluster(largeClusterIndex);

        List<RYCell> smallClusterCells = mTotalClustersInfo[smallClusterIndex].AllClusterCellIds();
        List<RYCell> largeClusterCells = mTotalClustersInfo[largeClusterIndex].AllClusterCellIds();

        // Neither list contains its own cluster, so the intersection holds only third clusters
        // that touch both. Its first entry, in the smaller cluster's order, is the one used.
        var intersect = smallClusterAdjacentIndexes.Intersect(largeClusterAdjacentIndexes).ToList();

        merged = intersect.Count > 0;

        int intersectIndex = 0;

        if (merged)
        {
            intersectIndex = intersect[0];

            List<RYCell> oneClusterCells = new List<RYCell>();
            List<RYCell> movedCells = new List<RYCell>();
            int cellIndex = 0;

            // Cycles over the smaller cluster's cells, wrapping back to the start, until it has
            // done as many swaps as that cluster has cells. A cell that cannot move on this visit
            // just advances the index.
            while (oneClusterCells.Count < smallClusterCells.Count)
            {
                if (cellIndex >= smallClusterCells.Count)
                    cellIndex = 0;

                RYCell lCurrentCell = smallClusterCells[cellIndex];

                // Only cells touching the shared neighbour cluster or an already moved cell can be swapped
                List<RYCell> lAdjacentCells = mCurrentGridManger.getAdjacentCells(lCurrentCell);
                bool canBeMoved = false;
                for (int k = 0; k < lAdjacentCells.Count; k++)
                {
                    RYCell lAdjacentCell = lAdjacentCells[k];
                    // Cluster lookups use the membership from the last count, not the cell
                    // contents after earlier swaps in this call.
                    int lClusterIndex = GetClusterIndexTheCellBelowsTo(lAdjacentCell);
                    if (intersectIndex == lClusterIndex)
                    {
                        canBeMoved = true;
                        break;
                    }
                    if (oneClusterCells.Contains(lAdjacentCell))
                    {
                        canBeMoved = true;
                        break;
                    }
                }

                if (canBeMoved)
                {
                    bool found = false;
                    RYCell lSwapCell = null;
                    // Takes the first cell of the larger cluster, in list order, that has a
                    // neighbour in the shared cluster. That neighbour becomes the swap partner.
                    for (int k = 0; k < largeClusterCells.Count; k++)
                    {
                        found = false;

                        // Find a cell of the shared neighbour cluster next to the other cluster
                        List<RYCell> lAdjacentCellInner = mCurrentGridManger.getAdjacentCells(largeClusterCells[k]);
                        for (int z = 0; z < lAdjacentCellInner.Count; z++)
                        {
                            RYCell lInnerCell = lAdjacentCellInner[z];
                            int lInnerClusterIndex = GetClusterIndexTheCellBelowsTo(lInnerCell);
                            if (intersectIndex == lInnerClusterIndex)
                            {
                                lSwapCell = lInnerCell;
                                found = true;
                                break;
                            }
                        }

                        if (found && lSwapCell != null)
                        {
                            // Both cells' ingredient, blocker, blocker strength, booster and
                            // booster range are copied before either cell changes. This way the
                            // second change does not read values the first has already
                            // overwritten.
                            RYCellDetails swapCellDetails = new RYCellDetails();
                            RYCellDetails currentDetails = new RYCellDetails();

                            swapCellDetails.changeCellTypeTo(lSwapCell.CELL_INDEX,
                                                             lSwapCell.CELL_BLOCKER,
                                                             lSwapCell.BLOCKER_STRENGTH,
                                                             lSwapCell.CELL_BOOSTER,
                                                             lSwapCell.CELL_BOOSTER_RANGE);

                            currentDetails.changeCellTypeTo(lCurrentCell.CELL_INDEX,
                                                            lCurrentCell.CELL_BLOCKER,
                                                            lCurrentCell.BLOCKER_STRENGTH,
                                                            lCurrentCell.CELL_BOOSTER,
                                                            lCurrentCell.CELL_BOOSTER_RANGE);

                            lSwapCell.changeCellTypeTo(currentDetails);
                            lCurrentCell.changeCellTypeTo(swapCellDetails);

                            movedCells.Add(lSwapCell);
                            // Records this cell position as moved, so a later cell next to it may
                            // move even if it does not touch the shared cluster.
                            oneClusterCells.Add(lCurrentCell);
                            break;
                        }
                    }
                }
                cellIndex++;
            }
        }
        return merged;
    }

    /// <summary>
    /// Lists, without duplicates, the indexes of other clusters that touch any cell of the given
    /// cluster. Neighbours in no cluster are dropped, and the cluster itself never appears because
    /// its own cells are excluded first.
    /// </summary>
    public List<int> ClusterIndexAdjcentToCluster(int index)
    {
        List<int> adjacentCluster = new List<int>();
        List<RYCell> matchingCellAdjacency = new List<RYCell>();
        ClusterInfo lClusterInfo = mTotalClustersInfo[index];
        List<RYCell> lAllClusterCells = lClusterInfo.AllClusterCellIds();
        // Holds a copy of the cluster's own cells, used below to skip neighbours inside the
        // cluster.
        List<RYCell> allAdjacentCells = new List<RYCell>();
        for (int j = 0; j < lAllClusterCells.Count; j++)
        {
            RYCell element = lAllClusterCells[j];
            allAdjacentCells.Add(element);
        }
        for (int j = 0; j < allAdjacentCells.Count; j++)
        {
            List<RYCell> lAdjacentCellInner = mCurrentGridManger.getAdjacentCells(allAdjacentCells[j]);
            for (int i = 0; i < lAdjacentCellInner.Count; i++)
            {
                if (!allAdjacentCells.Contains(lAdjacentCellInner[i]))
                {
                    // A cell that borders several cluster cells is added once per border; the
                    // Contains check below removes the resulting duplicate indexes.
                    matchingCellAdjacency.Add(lAdjacentCellInner[i]);
                }
            }
        }
        for (int j = 0; j < matchingCellAdjacency.Count; j++)
        {
            int cluster = GetClusterIndexTheCellBelowsTo(matchingCellAdjacency[j]);
            if (cluster != -1)
            {
                if (!adjacentCluster.Contains(cluster))
                {
                    adjacentCluster.Add(cluster);
                }
            }
        }
        return adjacentCluster;
    }
}
