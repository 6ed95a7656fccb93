/*
 * Finds chains of neighbouring occupied cells on a row-major grid. Each entry point stores the row
 * count, column count and occupancy list in shared static fields, then gives each occupied cell a
 * neighbour count: the occupied cells among the eight around it, not counting links the grid
 * manager reports as blocked by sticks. Cells are visited in order of fewest neighbours. Each
 * visited cell either starts its own greedy walk through its neighbours or joins the walk of a
 * neighbour already explored. allPossibleMatches returns the separate walks of at most three
 * cells; AvailableMatch returns the longest walk, reusing the counts from the last
 * allPossibleMatches call.
 */
using System.Collections.Generic;
using UnityEngine;

public class IsLandAlgo
{
    /// <summary>
    /// Occupancy per cell id, set to the caller's list itself (not a copy) on each entry call; true
    /// marks a cell that can join a chain.
    /// </summary>
    private static List<bool> grid = new List<bool>();
    public static int m_no_col = 0, m_no_row = 0;

    /// <summary>
    /// Every node made in the current call, roots and linked nodes together; getPath searches it to
    /// resolve links.
    /// </summary>
    private static List<NODE> ALL_TRA_NODES;
    /// <summary>
    /// Ids that already have a node; it steers the next pick and decides whether a new node links
    /// to a neighbour or starts its own walk.
    /// </summary>
    private static List<int> EXPLORED_IDS;
    /// <summary>
    /// Neighbour count per cell id, 0 for unoccupied or isolated cells; 9 is used below as a start
    /// value above any count, since eight neighbours is the most.
    /// </summary>
    private static List<int> mValueGrid;

    /// <summary>
    /// One visited cell: a root (similarToId -1) owns a walk built by createPath, while a linked
    /// node stores an explored neighbour's id and borrows that cell's walk.
    /// </summary>
    private class NODE
    {
        private int similarToId = -1;
        private int selfId;
        private List<int> m_path;
        private List<int> m_grid;

        public NODE(int inSelf, int inSimilar)
        {
            selfId = inSelf;
            similarToId = inSimilar;
        }
        public int SELF_ID
        {
            get
            {
                return selfId;
            }
        }

        public int SIMILAR_ID
        {
            get
            {
                return similarToId;
            }
        }

        /// <summary>
        /// Builds a greedy walk from selfId on a private copy of the counts, so mValueGrid is not
        /// changed. Each pass takes the newest cell, lowers its unvisited neighbours' counts, then
        /// steps to the unvisited neighbour with the smallest positive count; the first of equal
        /// counts in getAdjcentIds order wins. At most one cell is added per pass, so the loop ends
        /// when the newest cell has no unvisited neighbour.
        /// </summary>
        public void createPath(List<int> inGrid)
        {
            m_grid = new List<int>();
            m_grid.AddRange(inGrid);
            m_path = new List<int>();
            m_path.Add(selfId);
            // Example: one row of three occupied cells, counts 1,2,1, starting at id 2: the middle
            // drops to 1 and is taken, then cell 0 drops to 0, so the walk is [2,1,0].
            for (int i = 0; i < m_path.Count; i++)
            {
                m_grid = updateGrid(m_grid, m_path[i]);
                List<int> adjcents = getAdjcentIds(m_path[i]);
                int mvalue = 9;
                int mSeletedId = -1;
                for (int j = 0; j < adjcents.Count; j++)
                {
                    if (!m_path.Contains(adjcents[j]))
                    {
                        if (m_grid[adjcents[j]] < mvalue && m_grid[adjcents[j]] > 0)
                        {
                            mvalue = m_grid[adjcents[j]];
                            mSeletedId = adjcents[j];
                        }
                    }
                }
                // No neighbour kept a positive count after the lowering, so this second pass also
                // accepts 0, letting the walk reach cells whose counts are used up.
                if (mSeletedId == -1)
                {
                    mvalue = 9;
                    for (int j = 0; j < adjcents.Count; j++)
                    {
                        if (!m_path.Contains(adjcents[j]))
                        {
                            if (m_grid[adjcents[j]] < mvalue && m_grid[adjcents[j]] > -1)
                            {
                                mvalue = m_grid[adjcents[j]];
                                mSeletedId = adjcents[j];
                            }
                        }
                    }
                }
                if (mSeletedId != -1)
                {
                    m_path.Add(mSeletedId);

                }
            }
        }

        /// <summary>
        /// Lowers by one, never below 0, the count of each neighbour of id not yet on the walk; it
        /// writes into g itself and returns that same list.
        /// </summary>
        List<int> updateGrid(List<int> g, int id)
        {
            List<int> newGrid = g;
            List<int> adjcents = getAdjcentIds(id);
            for (int j = 0; j < adjcents.Count; j++)
            {
                if (!m_path.Contains(adjcents[j]))
                {
                    int value = newGrid[adjcents[j]];
                    value--;
                    value = value >= 0 ? value : 0;
                    newGrid[adjcents[j]] = value;
                }
            }
            return newGrid;
        }

        /// <summary>
        /// A root returns its own walk. A linked node follows similarToId through inNodes
        /// recursively until it reaches a root, or gets a new empty list if the id is absent. Links
        /// point only to cells explored earlier, so the chain ends. Every node linked to a root
        /// returns that root's same list object.
        /// </summary>
        public List<int> getPath(List<NODE> inNodes)
        {
            if (similarToId == -1)
            {
                return m_path;
            }
            else
            {
                NODE m_NODE = null;
                try
                {
                    m_NODE = inNodes.Find(a => a.SELF_ID == similarToId);
                }
                catch
                {
                }
                if (m_NODE != null)
                {
                    return m_NODE.getPath(inNodes);
                }
            }
            return new List<int>();
        }
    }

    /// <summary>
    /// Row-major id: with 5 columns, row 2 column 3 gives 13, and the two helpers below recover
    /// 13/5 = 2 and 13%5 = 3.
    /// </summary>
    static int getIdByIndex(int i, int j)
    {
        return i * m_no_col + j;
    }

    static int getRowIndexById(int id)
    {
        return id / m_no_col;
    }

    static int getColIndexById(int id)
    {
        return id % m_no_col;
    }

    /// <summary>
    /// Counts, for each occupied cell, the neighbours getAdjcentIds reports, so sticks lower the
    /// count; one row of three occupied cells with no sticks gives 1, 2, 1.
    /// </summary>
    static List<int> generateValueGrid()
    {
        List<int> g = new List<int>();
        for (int i = 0; i < grid.Count; i++)
        {
            int count = 0;
            if (grid[i] == true)
            {
                List<int> mAdjacents = getAdjcentIds(i);
                for (int j = 0; j < mAdjacents.Count; j++)
                {
                    if (grid[mAdjacents[j]] == true)
                    {
                        count++;
                    }
                }
            }
            g.Add(count);
        }
        return g;
    }

    /// <summary>
    /// Returns the occupied cells among the up to eight around row i, column j, leaving out those
    /// the grid manager says are cut off by sticks. The edge flags keep the diagonals inside the
    /// grid. The scene's cell array must cover m_no_row by m_no_col. The order is up, down, left,
    /// right, then diagonals, and it decides ties wherever the first match is kept.
    /// </summary>
    static List<int> getAdjcentIds(int i, int j)
    {
        List<int> mAdjacentIds = new List<int>();
        RYGridManager m_holder = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] mCellHolder = m_holder.CELL_HOLDER;
        bool top = false, bottom = false, left = false, right = false;

        //Adjacent id up
        if (i - 1 > -1)
        {
            top = true;
            int id = getIdByIndex(i - 1, j);
            if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i - 1, j], mCellHolder[i, j])))
            {
                mAdjacentIds.Add(id);
            }
        }

        //Adjacent id bottom
        if (i + 1 < m_no_row)
        {
            bottom = true;
            int id = getIdByIndex(i + 1, j);
            if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i + 1, j], mCellHolder[i, j])))
            {
                mAdjacentIds.Add(id);
            }
        }

        //Adjacent id left
        if (j - 1 > -1)
        {
            left = true;
            int id = getIdByIndex(i, j - 1);
            if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i, j - 1], mCellHolder[i, j])))
            {
                mAdjacentIds.Add(id);
            }
        }

        //Adjacent id right
        if (j + 1 < m_no_col)
        {
            right = true;
            int id = getIdByIndex(i, j + 1);
            if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i, j + 1], mCellHolder[i, j])))
            {
                mAdjacentIds.Add(id);
            }
        }

        if (bottom)
        {
            //Adjacent id bottom left
            if (left)
            {
                int id = getIdByIndex(i + 1, j - 1);
                if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i + 1, j - 1], mCellHolder[i, j])))
                {
                    mAdjacentIds.Add(id);
                }
            }

            //Adjacent id bottom right
            if (right)
            {
                int id = getIdByIndex(i + 1, j + 1);
                if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i + 1, j + 1], mCellHolder[i, j])))
                {
                    mAdjacentIds.Add(id);
                }
            }
        }

        if (top)
        {
            //Adjacent id top left
            if (left)
            {
                int id = getIdByIndex(i - 1, j - 1);
                if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i - 1, j - 1], mCellHolder[i, j])))
                {
                    mAdjacentIds.Add(id);
                }
            }

            //Adjacent id top right
            if (right)
            {
                int id = getIdByIndex(i - 1, j + 1);
                if (grid[id] && !(m_holder.isSticksBlockingMatch(mCellHolder[i - 1, j + 1], mCellHolder[i, j])))
                {
                    mAdjacentIds.Add(id);
                }
            }
        }

        return mAdjacentIds;
    }

    //All possible matches
    public static List<object> allPossibleMatches(int row, int col, List<bool> inGrid)
    {
        List<object> POSSIBLE_MATCHES = new List<object>();

        m_no_row = row;
        m_no_col = col;
        grid = inGrid;
        mValueGrid = generateValueGrid();
        ALL_TRA_NODES = new List<NODE>();
        EXPLORED_IDS = new List<int>();

        // The first pick has no explored cells to link to, so it starts its own walk.
        int id = getIdwithValidMinValue();
        NODE data;
        if (id != -1)
        {
            data = new NODE(id, -1);
            data.createPath(mValueGrid);
            EXPLORED_IDS.Add(id);
            ALL_TRA_NODES.Add(data);
        }
        // Each successful pick explores one new id, so one pass per cell reaches every occupied
        // cell; after that the pick returns -1 and the remaining passes do nothing.
        for (int i = 0; i < grid.Count; i++)
        {
            id = getIdwithValidMinValue();
            NODE mData;
            if (id != -1)
            {
                int SIMILARITY_ID = -1;
                List<int> possibleNeighbors = getAdjcentIds(id);
                bool foundSimilarity = false;
                // Joins the first explored neighbour in getAdjcentIds order and skips createPath,
                // sharing that neighbour's walk.
                for (int j = 0; j < possibleNeighbors.Count; j++)
                {
                    if (EXPLORED_IDS.Contains(possibleNeighbors[j]))
                    {
                        SIMILARITY_ID = possibleNeighbors[j];
                        EXPLORED_IDS.Add(id);
                        foundSimilarity = true;
                        mData = new NODE(id, possibleNeighbors[j]);
                        ALL_TRA_NODES.Add(mData);
                        break;
                    }
                }
                if (!foundSimilarity)
                {
                    mData = new NODE(id, -1);
                    mData.createPath(mValueGrid);
                    EXPLORED_IDS.Add(id);
                    ALL_TRA_NODES.Add(mData);
                }
            }
        }
        int MATCH_THRESHOLD = 3;
        for (int i = 0; i < ALL_TRA_NODES.Count; i++)
        {
            List<int> ids = ALL_TRA_NODES[i].getPath(ALL_TRA_NODES);
            int matches = ids.Count;
            if (matches <= MATCH_THRESHOLD)
            {
                object idObject = (object)ids;
                // Contains compares list references, so a walk shared by a root and its linked
                // nodes is added once. Equal walks from different roots are still added
                // separately; in the three-cell example, roots 2 and 0 give [2,1,0] and [0,1,2].
                if (!POSSIBLE_MATCHES.Contains(idObject))
                {
                    POSSIBLE_MATCHES.Add(idObject);
                }
            }
        }
        return POSSIBLE_MATCHES;
    }

    /// <summary>
    /// Same traversal, except that mValueGrid is not rebuilt here, so allPossibleMatches must be
    /// called first for the same grid.
    /// </summary>
    public static List<int> AvailableMatch(int row, int col, List<bool> inGrid)
    {
        m_no_row = row;
        m_no_col = col;
        grid = inGrid;
        ALL_TRA_NODES = new List<NODE>();
        EXPLORED_IDS = new List<int>();

        int id = getIdwithValidMinValue();
        NODE data;
        if (id != -1)
        {
            data = new NODE(id, -1);
            data.createPath(mValueGrid);
            EXPLORED_IDS.Add(id);
            ALL_TRA_NODES.Add(data);
        }

        for (int i = 0; i < grid.Count; i++)
        {
            id = getIdwithValidMinValue();
            NODE mData;
            if (id != -1)
            {
                int SIMILARITY_ID = -1;
                List<int> possibleNeighbors = getAdjcentIds(id);
                List<int> grid_temp = mValueGrid;
                bool foundSimilarity = false;
                for (int j = 0; j < possibleNeighbors.Count; j++)
                {
                    // Links only to an explored neighbour with a strictly smaller count; otherwise
                    // the cell starts its own walk. In the three-cell example, the middle cell
                    // (count 2) links to cell 0 (count 1).
                    if (grid_temp[possibleNeighbors[j]] < grid_temp[id] && EXPLORED_IDS.Contains(possibleNeighbors[j]))
                    {
                        SIMILARITY_ID = possibleNeighbors[j];
                        EXPLORED_IDS.Add(id);
                        foundSimilarity = true;
                        mData = new NODE(id, possibleNeighbors[j]);
                        ALL_TRA_NODES.Add(mData);
                        break;
                    }
                }
                if (!foundSimilarity)
                {
                    mData = new NODE(id, -1);
                    mData.createPath(mValueGrid);
                    EXPLORED_IDS.Add(id);
                    ALL_TRA_NODES.Add(mData);
                }
            }
        }

        // Keeps the first node with the most cells, only if it has more than one; in the
        // three-cell example all three nodes give 3, so [2,1,0] from the first root is returned.
        int MATCH_THRESHOLD = 1;
        int selected = -1;
        for (int i = 0; i < ALL_TRA_NODES.Count; i++)
        {
            int matches = ALL_TRA_NODES[i].getPath(ALL_TRA_NODES).Count;
            if (matches > MATCH_THRESHOLD)
            {
                MATCH_THRESHOLD = matches;
                selected = i;
            }
        }
        if (selected > -1)
        {
            return ALL_TRA_NODES[selected].getPath(ALL_TRA_NODES);
        }
        return new List<int>(); ;
    }

    /// <summary>
    /// The smallest positive count among unexplored occupied cells wins, and among cells tied at
    /// that count, one touching an explored cell is preferred.
    /// </summary>
    static int getIdwithValidMinValue()
    {
        List<int> mValueGird = mValueGrid;
        int minvalue = 9;
        int mIndex = -1;
        List<int> Valid_ids = new List<int>();
        for (int i = 0; i < mValueGird.Count; i++)
        {
            if (grid[i] && !EXPLORED_IDS.Contains(i) && minvalue > mValueGird[i] && mValueGird[i] > 0)
            {
                mIndex = i;
                minvalue = mValueGird[i];
            }
        }
        if (mIndex != -1)
        {
            Valid_ids.Add(mIndex);
            // mIndex ends on the last tied cell, which is the pick if none of them touches an
            // explored cell.
            for (int i = 0; i < mValueGird.Count; i++)
            {
                if (grid[i] && !EXPLORED_IDS.Contains(i) && minvalue == mValueGird[i] && mValueGird[i] > 0)
                {
                    if (!Valid_ids.Contains(i))
                    {
                        Valid_ids.Add(i);
                    }
                    mIndex = i;
                }
            }
        }

        for (int i = 0; i < Valid_ids.Count; i++)
        {
            List<int> Adjacents = getAdjcentIds(Valid_ids[i]);
            for (int j = 0; j < Adjacents.Count; j++)
            {
                if (EXPLORED_IDS != null)
                {
                    if (EXPLORED_IDS.Contains(Adjacents[j]))
                    {
                        mIndex = Valid_ids[i];
                        // This break leaves only the inner loop, so if several tied cells touch
                        // explored ones, the last of them wins.
                        break;
                    }
                }
            }
        }

        // Only when no unexplored cell has a positive count does this pass accept 0, taking the
        // first isolated cell; -1 means every occupied cell is explored.
        if (mIndex == -1)
        {
            minvalue = 9;
            for (int i = 0; i < mValueGird.Count; i++)
            {
                if (grid[i] && !EXPLORED_IDS.Contains(i) && minvalue > mValueGird[i])
                {
                    mIndex = i;
                    minvalue = mValueGird[i];
                }
            }
        }

        return mIndex;
    }

    static List<int> getAdjcentIds(int id)
    {
        int i = getRowIndexById(id);
        int j = getColIndexById(id);
        return getAdjcentIds(i, j);
    }
}
