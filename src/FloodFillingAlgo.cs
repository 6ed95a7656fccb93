/*
 * Finds groups of connected open cells on a row-major board and reports how many there are, which
 * paths they hold, or the longest greedy run among them. Each public entry point loads the board
 * into shared static fields and scores every cell by its unblocked 8-way neighbours. It then keeps
 * taking the lowest-scoring unexplored cell as a seed: a seed touching an explored cell is linked
 * to it, and any other seed becomes a root whose NODE walks a path. Linked nodes resolve to their
 * root's path through getPath. All helpers read the static board, so each call replaces the
 * previous call's state and calls must not overlap.
 */
using UnityEngine;
using System.Collections.Generic;


public class FloodFillingAlgo {
	
	/// <summary>
	/// Every NODE created during the current call, both roots and linked ones; getPath searches
	/// this list to resolve links.
	/// </summary>
	private static List<NODE> ALL_TRA_NODES;
	/// <summary>
	/// Cell ids already used as seeds, searched linearly by IsExploredIdContains.
	/// </summary>
	private static List<int> EXPLORED_IDS;
	
	/// <summary>
	/// Open flag per cell, indexed by id = row * m_no_col + col; its length is expected to be
	/// m_no_row * m_no_col.
	/// </summary>
	private static List<bool> grid=new List<bool>();
	public static int m_no_col=0; //Width
	public static int m_no_row=0; //Height
	/// <summary>
	/// Per-cell count of open, unblocked neighbours (0 to 8) built by generateValueGrid; createPath
	/// works on a copy, so this list keeps its values for the whole call.
	/// </summary>
	private static List<int> mValueGrid=new List<int>();
	
	/// <summary>
	/// With m_no_col = 5, row 2 and column 3 give id 13.
	/// </summary>
	private static int getIdByIndex(int i,int j){
		return (i*m_no_col)+j;
	}
	
	/// <summary>
	/// Inverse of getIdByIndex together with getColIndexById: with m_no_col = 5, id 13 gives row 2
	/// and column 3. m_no_col must be set and non-zero first.
	/// </summary>
	private static int getRowIndexById(int id){
		return id/m_no_col;
	}
	
	private static int getColIndexById(int id){
		return id%m_no_col;
	}
	
	/// <summary>
	/// Closed cells score 0, and an open cell gets one point for each open neighbour among its 8
	/// surrounding positions that isSticksBlockingMatch does not block. A centre cell with all
	/// eight neighbours open and unblocked scores 8, which is why other code starts its searches at
	/// 9.
	/// </summary>
	private static List<int> generateValueGrid() {
		List<int>valueGrid=new List<int>();
		for (int j=0; j<grid.Count; j++) {
			int val=0;
			if(grid[j]){
				int i=getRowIndexById(j);
				int k=getColIndexById(j);
				
				RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
				RYCell[,] CELL_HOLDER = gridMgr.CELL_HOLDER;
				
				// The flags record which straight neighbours are in range, so the diagonal checks
				// below only index cells inside the board.
				bool isLeft=false, isRight=false, isTop=false, isBottom=false;
				if(i-1>-1){
					isLeft=true;
					int id=getIdByIndex(i-1,k);
					if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, k], CELL_HOLDER[i, k])){
						val+=1;
					}
				}
				if(i+1<m_no_row){
					isRight=true;
					int id=getIdByIndex(i+1,k);
					if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, k], CELL_HOLDER[i, k])){
						val+=1;
					}
				}
				if(k-1>-1){
					isTop=true;
					int id=getIdByIndex(i,k-1);
					if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i, k-1], CELL_HOLDER[i, k])){
						val+=1;
					}
				}
				if(k+1<m_no_col){
					isBottom=true;
					int id=getIdByIndex(i,k+1);
					if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i, k+1], CELL_HOLDER[i, k])){
						val+=1;
					}
				}
				if(isRight){
					if(isBottom){
						int id=getIdByIndex(i+1,k+1);
						if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, k+1], CELL_HOLDER[i, k])){
							val+=1;
						}
					}
				}
				if(isRight){
					if(isTop){
						int id=getIdByIndex(i+1,k-1);
						if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, k-1], CELL_HOLDER[i, k])){
							val+=1;
						}
					}
				}
				if(isLeft){
					if(isBottom){
						int id=getIdByIndex(i-1,k+1);
						if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, k+1], CELL_HOLDER[i, k])){
							val+=1;
						}
					}
				}
				if(isLeft){
					if(isTop){
						int id=getIdByIndex(i-1,k-1);
						if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, k-1], CELL_HOLDER[i, k])){
							val+=1;
						}
					}
				}
			}
			
			// Closed cells still get an entry so valueGrid stays aligned with grid by id.
			valueGrid.Add(val);
		}
		return valueGrid;
	}
	
	
	/// <summary>
	/// Returns the ids of the open neighbours of (i, j) in all 8 directions that sticks do not
	/// block, in a fixed order: straight neighbours first, then diagonals. createPath depends on
	/// this order to break ties, because it keeps the first candidate with the lowest value.
	/// Whether the cell itself is open is not checked.
	/// </summary>
	private static List<int> getAdjcentIds(int i, int j){
		List<int> subList= new List<int>();
		
		RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
		RYCell[,] CELL_HOLDER = gridMgr.CELL_HOLDER;
				
		bool isLeft=false, isRight=false, isTop=false, isBottom=false;
		if(i-1>-1){
			isLeft=true;
			int id=getIdByIndex(i-1,j);
			if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, j], CELL_HOLDER[i, j])){
				subList.Add(id);
			}
		}
		if(i+1<m_no_row){
			isRight=true;
			int id=getIdByIndex(i+1,j);
			if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, j], CELL_HOLDER[i, j])){
				subList.Add(id);
			}
		}
		if(j-1>-1){
			isTop=true;
			int id=getIdByIndex(i,j-1);
			if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i, j-1], CELL_HOLDER[i, j])){
				subList.Add(id);
			}
		}
		if(j+1<m_no_col){
			isBottom=true;
			int id=getIdByIndex(i,j+1);
			if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i, j+1], CELL_HOLDER[i, j])){
				subList.Add(id);
			}
		}
		if(isRight){
			if(isTop){
				int id=getIdByIndex(i+1,j-1);
				if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, j-1], CELL_HOLDER[i, j])){
					subList.Add(id);
				}
			}
		}
		if(isRight){
			if(isBottom){
				int id=getIdByIndex(i+1,j+1);
				if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i + 1, j+1], CELL_HOLDER[i, j])){
					subList.Add(id);
				}
			}
		}
		if(isLeft){
			if(isTop){
				int id=getIdByIndex(i-1,j-1);
				if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, j-1], CELL_HOLDER[i, j])){
					subList.Add(id);
				}
			}
		}
		if(isLeft){
			if(isBottom){
				int id=getIdByIndex(i-1,j+1);
				if(grid[id] && !gridMgr.isSticksBlockingMatch(CELL_HOLDER[i - 1, j+1], CELL_HOLDER[i, j])){
					subList.Add(id);
				}
			}
		}
		return subList;
	}
	
	/// <summary>
	/// Counts root nodes whose path has at least 3 cells, then halves that count and rounds up; for
	/// example, 3 qualifying roots give ceil(1.5) = 2. Linked nodes are skipped so that no path is
	/// counted twice.
	/// </summary>
	public static int getTotalAvailableMatchesCount(int row, int col, List<bool>inGrid)
	{
		// Replaces the shared board state that every helper below reads.
		m_no_row = row;
		m_no_col = col;
		grid = inGrid;
		
		mValueGrid = generateValueGrid();
		ALL_TRA_NODES=new List<NODE>();
		EXPLORED_IDS=new List<int>();

		// The first seed always becomes a root because nothing is explored yet.
		int id=getIdwithValidMinValue();
		NODE n;
		if(id!=-1){
			n=new NODE(id, -1);
			n.createPath(mValueGrid);
			EXPLORED_IDS.Add(id);
			ALL_TRA_NODES.Add(n);
		}
		
		// Each pass explores at most one cell, and open cells never outnumber grid.Count, so this
		// loop seeds every open cell; surplus passes get -1 and do nothing.
		for (int j=0; j<grid.Count; j++) {
			id=getIdwithValidMinValue();
			if(id!=-1){
				int similarId=-1;
				List<int> adjIds=getAdjcentIds(id);
				 bool sameForAnyAdjacentNode=false;
				// A seed next to an explored cell is linked to the first such neighbour instead of
				// walking its own path.
				for(int i=0;i<adjIds.Count;i++){
					if(IsExploredIdContains(adjIds[i])){
						similarId=adjIds[i];
						EXPLORED_IDS.Add(id);
						sameForAnyAdjacentNode=true;
						ALL_TRA_NODES.Add(new NODE(id,adjIds[i]));
						break;
					}
				}
				
				if(!sameForAnyAdjacentNode){
					n=new NODE(id, -1);
					n.createPath(mValueGrid);
					EXPLORED_IDS.Add(id);
					ALL_TRA_NODES.Add(n);
				}
			}
		}

		int minMatchRequirement=3;
		int count = 0;

		for(int g=0;g<ALL_TRA_NODES.Count;g++){
			if(ALL_TRA_NODES[g].SIMILAR_ID == -1)
			{
				int pathLen = ALL_TRA_NODES[g].getPath(ALL_TRA_NODES).Count;
				if(pathLen>=minMatchRequirement)
				{
					count++;
				}
			}
		}
		
		return Mathf.CeilToInt(count / 2f);
	}

	// method for the purpose of finding all possible matches 
	public static List<object> allPossibleMatches(int row, int col, List<bool>inGrid)
	{
		// Builds the nodes exactly as getTotalAvailableMatchesCount does, then keeps each distinct
		// path of at least 3 cells.
		List<object> matchesAvailable = new List<object>();
		m_no_row = row;
		m_no_col = col;
		grid = inGrid;
		
		mValueGrid = generateValueGrid();
		ALL_TRA_NODES=new List<NODE>();
		EXPLORED_IDS=new List<int>();

		int id=getIdwithValidMinValue();
		NODE n;
		if(id!=-1){
			n=new NODE(id, -1);
			n.createPath(mValueGrid);
			EXPLORED_IDS.Add(id);
			ALL_TRA_NODES.Add(n);
		}
		
		for (int j=0; j<grid.Count; j++) {
			id=getIdwithValidMinValue();
			if(id!=-1){
				int similarId=-1;
				List<int> adjIds=getAdjcentIds(id);
				 bool sameForAnyAdjacentNode=false;
				for(int i=0;i<adjIds.Count;i++){
					if(IsExploredIdContains(adjIds[i])){
						similarId=adjIds[i];
						EXPLORED_IDS.Add(id);
						sameForAnyAdjacentNode=true;
						ALL_TRA_NODES.Add(new NODE(id,adjIds[i]));
						break;
					}
				}
				
				if(!sameForAnyAdjacentNode){
					n=new NODE(id, -1);
					n.createPath(mValueGrid);
					EXPLORED_IDS.Add(id);
					ALL_TRA_NODES.Add(n);
				}
			}
		}

		int minMatchRequirement=3;

		for(int g=0;g<ALL_TRA_NODES.Count;g++){
            List<int> resultItem = ALL_TRA_NODES[g].getPath(ALL_TRA_NODES);
            int pLength = resultItem.Count;
            if (pLength >= minMatchRequirement)
            {
                object temp = (object)resultItem;
                // List<int> does not override Equals, so Contains compares references; duplicates
                // are still dropped because every linked node returns its root's own m_path
                // instance.
                if (matchesAvailable.Contains(temp) == false)
                {
                    matchesAvailable.Add(temp);
                }
            }
		}
		return matchesAvailable;
	}

	/// <summary>
	/// Builds the nodes like the other entry points, except that a seed links only to an explored
	/// neighbour with a strictly lower score; it then returns the longest path. Only paths longer
	/// than 1 qualify, and among equal lengths the first one wins. An empty list comes back when no
	/// path qualifies, including on an empty board.
	/// </summary>
	public static List<int> AvailableMatch(int row, int col, List<bool>inGrid)
	{
		m_no_row = row;
		m_no_col = col;
		grid = inGrid;
		
		mValueGrid = generateValueGrid();
		ALL_TRA_NODES=new List<NODE>();
		EXPLORED_IDS=new List<int>();

		int id=getIdwithValidMinValue();
		NODE n;
		if(id!=-1){
			n=new NODE(id, -1);
			n.createPath(mValueGrid);
			EXPLORED_IDS.Add(id);
			ALL_TRA_NODES.Add(n);
		}
		
		for (int j=0; j<grid.Count; j++) {
			id=getIdwithValidMinValue();
			if(id!=-1){
				int similarId=-1;
				List<int> adjIds=getAdjcentIds(id);
				// This local shadows the field but refers to the same list.
				List<int> mValueGrid = FloodFillingAlgo.mValueGrid;
				 bool sameForAnyAdjacentNode=false;
				for(int i=0;i<adjIds.Count;i++){
					// Example: a seed scoring 3 next to an explored cell scoring 2 links to it,
					// while next to an explored cell scoring 3 it becomes its own root.
					if(mValueGrid[adjIds[i]]<mValueGrid[id] && IsExploredIdContains(adjIds[i])){
						similarId=adjIds[i];
						EXPLORED_IDS.Add(id);
						sameForAnyAdjacentNode=true;
						ALL_TRA_NODES.Add(new NODE(id,adjIds[i]));
						break;
					}
				}
				
				if(!sameForAnyAdjacentNode){
					n=new NODE(id, -1);
					n.createPath(mValueGrid);
					EXPLORED_IDS.Add(id);
					ALL_TRA_NODES.Add(n);
				}
			}
		}
		
		int minMatchRequirement=1;
		int bestNodeIndex=-1;
		for(int j=0;j<ALL_TRA_NODES.Count;j++){
			int pLength = ALL_TRA_NODES[j].getPath(ALL_TRA_NODES).Count;
			if(pLength>minMatchRequirement){
				minMatchRequirement=pLength;
				bestNodeIndex=j;
			}
		}
		
		if(bestNodeIndex>-1){
			// The returned list is the root node's own m_path, not a copy.
			return ALL_TRA_NODES[bestNodeIndex].getPath(ALL_TRA_NODES);
		}
		return new List<int>();
	}
		
	/// <summary>
	/// Returns false while EXPLORED_IDS is still null.
	/// </summary>
	private static bool IsExploredIdContains(int id){

		bool contains = false;
		if(EXPLORED_IDS!=null)
		{
			for(int i=0;i<EXPLORED_IDS.Count;i++)
			{
				if(EXPLORED_IDS[i]==id)
				{
					contains = true;
					break;
				}
			}
		}
		return contains;
	}


	/// <summary>
	/// One seed cell. A root (similarToId = -1) owns a path built by createPath, while a linked
	/// node stores the id of an explored neighbour and borrows that node's path.
	/// </summary>
	private class NODE {
		private int selfId;
		private int similarToId=-1;

		private List<int> m_path;
		/// <summary>
		/// Working copy of the scores, lowered as the path grows.
		/// </summary>
		private List<int> m_grid;

		public NODE(int inSelf, int inSimilar){
			selfId=inSelf;
			similarToId=inSimilar;
		}
		
		public int SELF_ID{
			get{
				return selfId;
			}
		}
		
		public int SIMILAR_ID{
			get{
				return similarToId;
			}
		}

		/// <summary>
		/// Greedy walk from selfId. Each step lowers the remaining scores around the newest cell,
		/// then moves to its unvisited neighbour with the lowest score above 0, falling back to one
		/// whose score is 0. Each pass adds at most one cell, so the index always reaches the
		/// newest cell, and the walk ends on the first step that adds nothing. Example: if, after
		/// the update, the neighbours score 2 and 1, the walk moves to the one scoring 1.
		/// </summary>
		public void createPath(List<int> inGrid)
		{
			// Copying keeps the shared mValueGrid unchanged for the other nodes.
			m_grid=new List<int>();
			m_grid.AddRange(inGrid);
			m_path = new List<int>();
			m_path.Add(selfId);
			for(int index=0;index<m_path.Count; index++)
			{
				m_grid = updateGrid(m_grid,m_path[index]);
				
				List<int> adjIds=getAdjcentIds(m_path[index]);
				// 9 is above the highest possible score of 8, so any valid neighbour beats it.
				int val=9;
				int indexId=-1;
				for (int i=0; i<adjIds.Count; i++) {
					if((!m_path.Contains(adjIds[i])) && m_grid[adjIds[i]]<val ){
						if(m_grid[adjIds[i]] > 0){
							val=m_grid[adjIds[i]];
							indexId = adjIds[i];
						}
					}
				}

				// The fallback accepts neighbours whose remaining score has dropped to 0.
				if(indexId==-1) {
					val=9;
					for (int i=0; i<adjIds.Count; i++) {
						if((!m_path.Contains(adjIds[i])) && m_grid[adjIds[i]]<val ){
							if(m_grid[adjIds[i]] > -1){
								val=m_grid[adjIds[i]];
								indexId = adjIds[i];
							}
						}
					}
				}
				if(indexId!=-1){
					m_path.Add(indexId);
				}
			}
		}
		
		/// <summary>
		/// Lowers by one, but not below 0, the score of each neighbour of id that is not yet on the
		/// path; n and g are the same list, so the change happens in place.
		/// </summary>
		private List<int> updateGrid(List<int>g, int id){
			List<int> n = g;
			
			List<int> adjIds=getAdjcentIds(id);
			for (int i=0; i<adjIds.Count; i++) {
				if (!m_path.Contains(adjIds[i])) {
					int val=n[adjIds[i]];
					val--;
					val=(val>=0)?val:0;
					n[adjIds[i]]=val;
				}
			}
			return n;
		}
		
		/// <summary>
		/// Follows links until it reaches a root and returns that root's m_path; a link whose
		/// target is not in inNodes yields an empty list.
		/// </summary>
		public List<int> getPath(List<NODE>inNodes)
		{
			if(similarToId==-1){
				return m_path;
			}
			NODE involvedNode = null;
			try{
				involvedNode= inNodes.Find(delegate(NODE a) { return a.SELF_ID==similarToId; });
			}catch{}
			if(involvedNode!=null){
				return involvedNode.getPath(inNodes);
			}
			return new List<int>();
		}
	}
			
	/// <summary>
	/// Picks the next seed. Among unexplored open cells with the lowest score above 0, it prefers
	/// one next to an explored cell, and if several qualify the last one in the list wins because
	/// the outer loop keeps going. If no unexplored open cell scores above 0, any unexplored open
	/// cell with the lowest score is taken, so -1 means every open cell is explored.
	/// </summary>
	private static int getIdwithValidMinValue()
	{
		List<int>valueGrid = mValueGrid;
		int selfId=-1;

		int val=9;
		//
		// Find the Id of the tile with minimum weighted value
		//
		List<int>doubleTestList = new List<int>();
		for (int i=0; i<valueGrid.Count; i++) {
			if(grid[i] && !IsExploredIdContains(i) && val>valueGrid[i] && valueGrid[i]>0){
				selfId=i;
				val=valueGrid[i];
			}
		}
		
		if(selfId!=-1){
			doubleTestList.Add(selfId);
			// Gathers every cell tied for that minimum; if none of them touches an explored cell,
			// selfId ends on the last tie.
			for (int i=0; i<valueGrid.Count; i++) {
				if(grid[i] && !IsExploredIdContains(i) && val==valueGrid[i] && valueGrid[i]>0){
				if(!doubleTestList.Contains(i)){
					doubleTestList.Add(i);
				}
				selfId=i;
				}
			}
		}
		
		
		// doubleTestList holds every tile with the minimum value, so one next to an explored tile
		// is preferred.
		for (int j=0; j<doubleTestList.Count; j++) {
			// FIND NEIGHBOUR ID's
			List<int> adjIds=getAdjcentIds(doubleTestList[j]);
			for(int a=0;a<=adjIds.Count-1;a++){
				if(EXPLORED_IDS!=null && IsExploredIdContains(adjIds[a])){
					selfId = doubleTestList[j];
					break;
					
				}
			}
		}
		
		if (selfId==-1) {
			val=9;
			// FIND MIN VAL ID's
			for (int i=0; i<valueGrid.Count; i++) {
				if( grid[i] && !IsExploredIdContains(i) && val > valueGrid[i] ){
					selfId=i;
					val=valueGrid[i];
				}
			}
		}
		
		return selfId;
	}
	
	/// <summary>
	/// Id-based overload used by the seeding code and by NODE.
	/// </summary>
	private static List<int> getAdjcentIds(int id){
		return getAdjcentIds(getRowIndexById(id), getColIndexById(id));
	}
	
}
