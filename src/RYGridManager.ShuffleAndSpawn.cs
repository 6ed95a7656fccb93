/*
 * Refills the board after matches, reshuffles it when no move is left, and prepares track
 * movement, all as Unity coroutines on the shared grid. postFallSpawnAnimation moves cell contents
 * down into empty slots and drops new ingredients into row 0, recording a path for each moved
 * cell, and then animates every cell along its path. newSetOfCellSpawnAnimation runs after a
 * refill: it either builds track paths and calls moveOnTrack, or checks for a possible match and,
 * if none exists, runs shuffleTheGrid. The flags m_isCellsFalling, m_boardShuffling and
 * postCellFallComplete tell other code whether the board is busy. The smaller coroutines order
 * state saving around seed throwing and fungus spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Almevia;

public partial class RYGridManager : MonoBehaviour {
	IEnumerator postFallSpawnAnimation(System.Action callback) {
		bool isSpawning = false;
		// Asks for as many ingredient types as cells must be filled, passing the current level and
		// the counts from getTotalItemsORCandiesCountInGrid for true and false.
		int ingredientRequired = noOfIngredientsToFall ();
		List<IngredientsType> ingredients = RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(ingredientRequired, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
		
		// A null result is treated as an empty list, so the code below always has a list to index.
		if (ingredients == null) {
			ingredients = new List<IngredientsType>();
		}
		
		// The count is captured first because each Add grows Count, and reading Count in the loop
		// would never end. For example, [A,B,C] becomes [A,B,C,A,B,C], so ingredientIndex has
		// twice as many entries to draw from.
		int tIngredientsCount = ingredients.Count;
		for (int i = 0; i < tIngredientsCount; i++) {
			ingredients.Add (ingredients[i]);
		}
		
		if (m_cells != null) {
			int ingredientIndex = 0;
			// -2 means no jump is pending. Any value of -1 or more is a row to jump back to, and
			// the loop's ++r then resumes on the next row.
			int skipRow = -2;
			m_isCellsFalling = true;
			for (int r = 0; r < m_GridRowCount; ++r) {
				bool isAnyCellFalling = false;
				// Flips every time the row loop advances, including after a rewind, and is passed
				// to getNextOccupingCellCoOrdinate.
				isSpawning = !isSpawning;
				for (int c = 0; c < m_GridColumnCount; ++c) {
					if (m_cells [r, c].CELL_TYPE == CellTypes.eEmpty) {
						// An empty top-row cell gets a fresh ingredient unless it is a portal
						// exit, which instead pulls from its source in the else branch.
						if (r == 0 && (m_portalCells == null || m_portalCells[r, c].PORTAL_TYPE != CellPortalType.eExit)) {
							IngredientsType it = ingredients [ingredientIndex];
							ingredientIndex++;
							m_cells [r, c].changeCellTypeTo (it, IngredientBlockers.eNone, 0, 0, 0);
							m_cells [r, c].setCoOrdinatesOfCell (r, c);
							
							Vector3 ingredientSpawnPos = m_gridPositions[r,c].gameObject.transform.position;
							
							// When a horizontal stick with positive strength sits above the cell,
							// the spawn start moves to the next column, or to the previous one in
							// the last column.
							RYStickUnit stick = getHorizontalStickOfCellAt(m_cells[r,c], Positions.eTop);
							if(stick != null){
								if(stick.STRENGTH > 0){
									int newCol = ((c+1)<m_GridColumnCount)?c+1:c-1;
									
									ingredientSpawnPos = m_gridPositions[r,newCol].gameObject.transform.position;
								}
							}
							// Raises the start point by twice the cell's local y scale, so the new
							// ingredient enters from above its slot.
							ingredientSpawnPos.y = ingredientSpawnPos.y + m_cells [r, c].transform.localScale.y * 2.0f;
							
							// Only the start point is recorded here; the slot itself is appended
							// to the path in the animation loop below.
							m_cells[r,c].addToPath(ingredientSpawnPos);
							m_cells[r,c].transform.position = ingredientSpawnPos;
						}
						else {
							// The result is [row, col]. A row outside the grid means there is
							// nothing to pull, and a column of -1 means a new ingredient fills the
							// cell.
							int[] nextOccupingCellCoOrdinate = getNextOccupingCellCoOrdinate(r, c, isSpawning);
							if (nextOccupingCellCoOrdinate[0] >= 0 && nextOccupingCellCoOrdinate[0] < m_GridRowCount) {
								if(nextOccupingCellCoOrdinate[1] == -1){
									m_cells[r,c].changeCellTypeTo(ingredients[ingredientIndex],IngredientBlockers.eNone, 0, null);
									ingredientIndex++;
									m_cells[r,c].setCoOrdinatesOfCell(r, c);
									isAnyCellFalling = true;
								}else{
									// Copies the source cell's index, blocker, strength, booster
									// and booster range into this cell. The source is cleared just
									// after, so the content moves down rather than being
									// duplicated.
									m_cells[r,c].changeCellTypeTo(m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].CELL_INDEX, m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].CELL_BLOCKER, m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].BLOCKER_STRENGTH, m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].CELL_BOOSTER, m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].CELL_BOOSTER_RANGE);
									m_cells[r,c].setCoOrdinatesOfCell(r, c);
									
									m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].changeCellTypeTo(IngredientsType.eNone,IngredientBlockers.eNone, 0, null);
									
									//Animate Cell
									Vector3 newPosition = m_cells[nextOccupingCellCoOrdinate[0], nextOccupingCellCoOrdinate[1]].gameObject.transform.position;
									
									// The cell's current position is recorded first, and the
									// object is then placed at the source's position, so the later
									// path animation shows it travelling down from there.
									m_cells[r,c].addToPath(m_cells[r,c].transform.position);
									m_cells[r,c].transform.position = newPosition;
									
									isAnyCellFalling = true;

									// Filling a portal exit whose entry lies higher up sets
									// skipRow to the row above that entry. For example, an entry
									// at row 2 gives skipRow 1, and scanning resumes at row 2 so
									// cells there fall again. The <= check keeps the highest such
									// row.
									CellPortalType portalType = getPortalTypeAtPosition(r, c);
									if(portalType == CellPortalType.eExit){
										RYPortal entryCell = getEntryCellByExitPortalId(m_portalCells[r,c].PORTAL_ID);
										if(entryCell.X < r){
											if(skipRow < 0 || (skipRow >= 0 && entryCell.X <= skipRow)){
												skipRow = entryCell.X-1;
											}
										}
									}else if(portalType == CellPortalType.eEntry){
										// An entry portal only forces a rewind when its linked
										// exit is still empty and lies above this row.
										RYPortal exitCell = getExitCellByEntryPortalId(m_portalCells[r,c].PORTAL_ID);
										if(m_cells[exitCell.X, exitCell.Y].CELL_TYPE == CellTypes.eEmpty){
											if(exitCell.X < r){
												if(skipRow < 0 || (skipRow >= 0 && exitCell.X <= skipRow)){
													skipRow = exitCell.X-1;
												}
											}
										}
									}
								}
							}
						}
					}
					
					// Stops at the first cell that changed in this row and rewinds. Without a
					// portal jump, r-2 followed by ++r rescans the row above. The clamp to -1
					// makes the next row 0; for example, r=0 gives -2, which is clamped to -1, so
					// scanning resumes at row 0. New top-row spawns never set this flag, so row 0
					// fills without rewinding.
					if(isAnyCellFalling){
						if(skipRow >=  -1){
							r = skipRow;
							skipRow = -2;
						}else{
							r = r - 2;
						}
						
						if(r < -1){
							r = -1;
						}
						
						break;
					}
				}
			}
			
			// The spacing between rows 0 and 1 in column 0 is passed to every moveCellTo call.
			float distanceBetweenCell = Vector3.Distance(m_gridPositions[0,0].transform.position, m_gridPositions[1,0].transform.position);
			// Runs from the bottom row up. Each recorded path is given the cell's slot as its
			// final point when it does not already end there, so every move finishes on the grid.
			for (int row = m_GridRowCount - 1; row >= 0; --row) {
				for (int col = 0; col < m_GridColumnCount; col++) {
					Vector3[] path = m_cells[row,col].getPath();
					if(path != null){
						m_cells[row,col].updateCellDisplay(true);
						if(path[path.Length-1] != m_gridPositions[row,col].transform.position){
							System.Array.Resize(ref path, path.Length + 1);
							path[path.Length-1] = m_gridPositions[row,col].transform.position;
						}
						List<Vector3> moveTo = new List<Vector3>();
						for(int i = 0; i < path.Length; i++){
							moveTo.Add(path[i]);
						}
						m_cells[row,col].moveCellTo(moveTo, distanceBetweenCell);
					}
				}
			}
			
			
		}
		
		// A fixed wait before the state is saved and the flags are cleared; it does not wait for
		// the moves to finish.
		yield return RYConstants.kPointEightSeconds;
		
		saveIntialCellState();
		
		postCellFallComplete = true;
		m_isCellsFalling = false;
		
		if(callback != null){
			callback();
		}
	}
	
	IEnumerator shuffleTheGrid(Almevia.IngredientsType matchType){
		RYGamePlayScreen playScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		playScreen.DisplayShuffleTextEffect ();
		
		yield return RYConstants.kOneSeconds;
		m_boardShuffling = true;
		// Collects cells of the matchable type until m_validMatchLength of them are found; the two
		// breaks leave both loops as soon as that count is reached.
		List<RYCell> matchCells = new List<RYCell> ();
		for (int r = 0; r < m_GridRowCount; r++) {
			for(int c = 0; c < m_GridColumnCount; c++){
				if(m_cells[r,c].CELL_TYPE == CellTypes.eNormal && m_cells[r,c].CELL_INDEX == matchType){
					matchCells.Add(m_cells[r,c]);
					if(matchCells.Count >= m_validMatchLength){
						break;
					}
				}
			}
			
			if(matchCells.Count >= m_validMatchLength){
				break;
			}
		}

		// These cells are held back from the random swaps so the match can be placed on them
		// afterwards.
		List<RYCell> positions = getPositionToPlaceMatch ();
		
		for (int r = 0; r < m_GridRowCount; r++) {
			for(int c = 0; c < m_GridColumnCount; c++){
				if(!matchCells.Contains(m_cells[r,c]) && !positions.Contains(m_cells[r,c])){
					// Only plain normal cells that are not star, broom stick or rainbow are
					// shuffled.
					if(m_cells[r,c].CELL_TYPE == CellTypes.eNormal && m_cells[r,c].CELL_INDEX != IngredientsType.eStar && m_cells[r,c].CELL_INDEX != IngredientsType.eBroomStick && m_cells[r,c].CELL_INDEX != IngredientsType.eRainbow){
						
						int randomRow = 0;
						int randomCol = 0;
						bool invalidChoice = true;
						
						// Rejection sampling keeps picking until it finds a plain, movable cell
						// that is not itself and not reserved for the match; once every cell has
						// been tried without success, this cell is left where it is.
						HashSet<int> triedCells = new HashSet<int>();
						do {
							randomRow = Random.Range(0, m_GridRowCount);
							randomCol = Random.Range(0, m_GridColumnCount);
							
							invalidChoice = (randomRow == r && randomCol == c);
							invalidChoice = invalidChoice || isABlockerCell(m_cells[randomRow, randomCol]);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eBasket);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.ePlant);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eChocolateMonster);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eJumpingMonster);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eCrab);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eCrate);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eCrabCrate);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.ePumkin);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eCandies);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eHoneyJar);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eJar);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eJelly);
							invalidChoice = invalidChoice || (m_cells[randomRow, randomCol].CELL_INDEX == IngredientsType.eBroomStick) || (m_cells[randomRow, randomCol].CELL_INDEX == IngredientsType.eStar) || RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(m_cells[randomRow, randomCol].CELL_INDEX);
							invalidChoice = invalidChoice || m_cells[randomRow, randomCol].CELL_INDEX == IngredientsType.eRainbow;
							invalidChoice = invalidChoice || m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eEmpty;
							invalidChoice = invalidChoice || matchCells.Contains(m_cells[randomRow, randomCol]);
							invalidChoice = invalidChoice || m_cells[randomRow, randomCol].CELL_TYPE == CellTypes.eJumpingBunny;
							invalidChoice = invalidChoice || positions.Contains(m_cells[randomRow, randomCol]);
							// Each cell is keyed as row * columns + column; for example, with 9
							// columns, cell (2,3) becomes 21. The count only reaches the grid size
							// once every distinct cell has been drawn.
							triedCells.Add(randomRow * m_GridColumnCount + randomCol);
							if(invalidChoice && triedCells.Count >= m_GridRowCount * m_GridColumnCount){
								break;
							}
						}while(invalidChoice);				
						
						if(invalidChoice){
							continue;
						}
						
						// Snapshots the partner's data before it is overwritten, so the two cells
						// can exchange their contents.
						var tempType = new { cell_index = m_cells[randomRow, randomCol].CELL_INDEX, blocker_type = m_cells[randomRow, randomCol].CELL_BLOCKER, blocker_Strength = m_cells[randomRow, randomCol].BLOCKER_STRENGTH, booster_data = m_cells[randomRow, randomCol].CELL_BOOSTER_DATA };
						
						m_cells[randomRow, randomCol].changeCellTypeTo(m_cells[r, c].CELL_INDEX, m_cells[r, c].CELL_BLOCKER, m_cells[r, c].BLOCKER_STRENGTH, m_cells[r, c].CELL_BOOSTER_DATA);						
						m_cells[r, c].changeCellTypeTo(tempType.cell_index, tempType.blocker_type, tempType.blocker_Strength, tempType.booster_data);
						
						m_cells[r, c].updateCellDisplay (true);
						m_cells[randomRow, randomCol].updateCellDisplay (true);
						
						// The objects also exchange positions, so each one sits where the other
						// was; the arc tween below then moves each back to its own slot, which is
						// what the player sees as the shuffle.
						Vector3 temp = m_cells[r, c].transform.position;
						m_cells[r, c].transform.position = m_cells[randomRow, randomCol].transform.position;
						m_cells[randomRow, randomCol].transform.position = temp;
					}
				}
			}
		}
		
		// Each reserved position takes one match cell, and that match cell is removed from the
		// list afterwards. A position that is already a match cell exchanges with itself, which
		// leaves its contents unchanged.
		for (int i = 0; i < positions.Count; i++) {
			bool isMatchedCell = false;
			for(int j = 0; j < matchCells.Count; j++){
				if(matchCells[j] == positions[i]){
					isMatchedCell = true;
					
					var temp = new { cell_index = positions[i].CELL_INDEX, blocker_Strength = positions[i].BLOCKER_STRENGTH, blocker_type = positions[i].CELL_BLOCKER, booster_data = positions[i].CELL_BOOSTER_DATA };
					
					positions[i].changeCellTypeTo(matchCells[j].CELL_INDEX, matchCells[j].CELL_BLOCKER, matchCells[j].BLOCKER_STRENGTH, matchCells[j].CELL_BOOSTER_DATA);
					positions[i].updateCellDisplay(true);
					Vector3 tempPos = positions[i].transform.position;
					positions[i].transform.position = matchCells[j].transform.position;
					
					matchCells[j].changeCellTypeTo(temp.cell_index, temp.blocker_type, temp.blocker_Strength, temp.booster_data);
					matchCells[j].updateCellDisplay(true);
					matchCells[j].transform.position = tempPos;
					
					matchCells.Remove(matchCells[j]);
					
					break;
				}
			}
			
			// Otherwise the position exchanges contents and positions with the first match cell
			// still in the list.
			if(!isMatchedCell){
				var temp = new { blocker_type = positions[i].CELL_BLOCKER, blocker_strength = positions[i].BLOCKER_STRENGTH, cell_index = positions[i].CELL_INDEX, booster_data = positions[i].CELL_BOOSTER_DATA };
				
				positions[i].changeCellTypeTo(matchCells[0].CELL_INDEX, matchCells[0].CELL_BLOCKER, matchCells[0].BLOCKER_STRENGTH, matchCells[0].CELL_BOOSTER_DATA);
				
				
				positions[i].updateCellDisplay(true);	
				Vector3 tempPos = positions[i].transform.position;
				positions[i].transform.position = matchCells[0].transform.position;
				
				matchCells[0].changeCellTypeTo(temp.cell_index, temp.blocker_type, temp.blocker_strength, temp.booster_data);
				
				matchCells[0].updateCellDisplay(true);
				matchCells[0].transform.position = tempPos;
				
				matchCells.Remove(matchCells[0]);
			}
		}
		
		
		
		// Every normal non-rainbow cell arcs back to its slot along a three-point CatmullRom path.
		// The midpoint x is halfway between start and end, and its height is the higher of the two
		// y values, plus 1 unless that equals row 0's y in this column. For example, start y=2,
		// end y=0 and row 0 at y=4 give a midpoint height of 3.
		for (int r = 0; r < m_GridRowCount; r++) {
			for(int c = 0; c < m_GridColumnCount; c++){
				Vector3 endPoint = m_gridPositions[r, c].transform.position;
				Vector3 startPoint = m_cells[r,c].transform.position;
				
				if(m_cells[r,c].CELL_TYPE == CellTypes.eNormal && m_cells[r,c].CELL_INDEX != IngredientsType.eRainbow){
					
					Vector3[] path = new Vector3[3];
					path[0] = startPoint;
					
					
					float endHeight = (startPoint.y > endPoint.y)? startPoint.y : endPoint.y;
					if(m_gridPositions[0, c].transform.position.y != endHeight){
						endHeight += 1.0f;
					}
					path[1] = new Vector3((endPoint.x + startPoint.x)/2.0f, endHeight, endPoint.z);
					path[2] = endPoint;
					
					
					// Raises the sorting order for the tween so moving cells draw above the
					// others.
					m_cells[r,c].changeSortingOrder(12);
					
					DG.Tweening.ShortcutExtensions.DOPath(m_cells[r,c].gameObject.transform, path, 1.0f, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D);
				}
			}
		}
		
		// Matches the 1-second tween duration before the shuffle flag is cleared.
		yield return new WaitForSeconds(1.0f);
		
		m_boardShuffling = false;
		postCellFallActions ();
		m_isCellsFalling = false;
		
		// Discards the saved initial cell state once the shuffle is done.
		m_intial_cells_state = null;
	}
	
	/// <summary>
	/// When val is true, the state is saved and throwSeeds waits one frame; otherwise it runs in
	/// the same frame.
	/// </summary>
	IEnumerator throwSeedsCoroutine(bool val){
		if(val){
			saveIntialCellState();
			
			yield return null;
		}
		
		throwSeeds ();
	}
	
	/// <summary>
	/// Waits the given time, saves the state and then spawns fungus.
	/// </summary>
	IEnumerator checkForFungusSpawn(float waitTime, bool seedThrown){
		yield return new WaitForSeconds (waitTime);
		saveIntialCellState ();
		spawnFungus (seedThrown);
	}
	
	IEnumerator waitUntilSeedsFalls(){
		// Blocks until mSeedsFalling turns true, then sets every cell back to idle.
		yield return new WaitUntil(() => mSeedsFalling == true);
		changeAllCellStateToIdle ();
	}
	
	IEnumerator newSetOfCellSpawnAnimation(){
		// When portal cells exist, waits a little longer before acting.
		if (RYGridConfigManger.Instance().IsPortalCellsAvailable()) {
			yield return RYConstants.kPointFourSeconds;
		}
		
		int LEVEL_FOR_SWAP_TUTORIAL = RYTutorialDetailsManager.SharedInstance().GetLevelNumberForTutorial (Almevia.UserInterface.UserInterfaceStates.GameScene, 350);
		
		// Clearing m_CanMoveTrack means the track paths are built once, until other code sets the
		// flag again.
		if (m_CanMoveTrack && mCurrentTracks != null && mCurrentTracks.Count > 0){
			m_CanMoveTrack = false;
			for(int i = 0; i < mCurrentTracks.Count; i++){
				if(mCurrentTracks[i].TRACK_TYPE == TrackType.eOpen){
					List<int> trackOrder = mCurrentTracks[i].GetTrackOrder ();
					for(int j = 0; j < trackOrder.Count; j++){
						// For an open track, the first cell heads toward the next one. A cloned
						// cell carrying the last cell's contents starts off-grid next to the first
						// slot and moves onto it. Because j+1 is read here, an open track needs at
						// least two ids.
						if(j == 0){
							
							int tempRow = getRowIndexById (trackOrder[j]);
							int tempCol = getColumnIndexById (trackOrder [j]);
							
							int tempRow1 = getRowIndexById (trackOrder[j+1]);
							int tempCol1 = getColumnIndexById (trackOrder [j+1]);
							
							Vector3 destination = m_cells[tempRow1, tempCol1].gameObject.transform.position;
							m_cells [tempRow, tempCol].addToTrackPath (destination, true);
							
							int tempRow2 = getRowIndexById (trackOrder[trackOrder.Count-1]);
							int tempCol2 = getColumnIndexById (trackOrder [trackOrder.Count-1]);
							
							GameObject tempObject = Instantiate(m_cellUnit);
							RYCell tempCell = m_cells [tempRow2, tempCol2];
							// Replacing the whole name with "t" plus itself just adds a "t"
							// prefix; for example, "Cell(Clone)" becomes "tCell(Clone)".
							tempObject.name = tempObject.name.Replace (tempObject.name, "t" + tempObject.name);
							tempObject.GetComponent<RYCell>().changeCellTypeTo(tempCell.CELL_INDEX, tempCell.CELL_BLOCKER, tempCell.BLOCKER_STRENGTH, tempCell.CELL_BOOSTER_DATA);
							tempObject.GetComponent<RYCell>().updateCellDisplay(true);
							Vector3 temp = m_gridPositions[tempRow2,tempCol2].transform.localScale;
							// Half the slot scale is stored in m_trackerCellLocalScale, and the
							// clone's scale is then set to zero.
							temp = temp * 0.5f;
							m_trackerCellLocalScale = temp;
							tempObject.transform.localScale = temp;
							tempObject.transform.SetParent(mCellHolder.transform);
							
							float yOffsetFactor = 0;
							float xOffsetFactor = 0;
							
							int trackID = trackOrder[j];
							int trackLayout = mTrackLayout[trackID];
							
							// The layout code of the first track cell picks the side the clone
							// starts on. Codes 4-6 place it one base width to the left, 10-12 to
							// the right, 7-9 one base height above, and 1-3 below. Any other code
							// leaves no offset.
							switch(trackLayout){
							case 4:
							case 5:
							case 6:
								xOffsetFactor = -m_baseWidth;
								break;
								
							case 10:
							case 11:
							case 12:
								xOffsetFactor = m_baseWidth;
								break;
								
							case 7:
							case 8:
							case 9:
								yOffsetFactor = m_baseHeight;
								break;
								
							case 1:
							case 2:
							case 3:
								yOffsetFactor = -m_baseHeight;
								break;
							}
							
							destination = m_cells[tempRow, tempCol].gameObject.transform.position;
							tempObject.transform.position = destination + new Vector3(xOffsetFactor, yOffsetFactor, 0);
							tempObject.GetComponent<RYCell>().addToTrackPath(destination, true);
							tempObject.transform.localScale = Vector3.zero;
							changeShader(tempObject.GetComponent<RYCell>());
							mTrackCells.Add(tempObject.GetComponent<RYCell>());
							
						}
						else if(j == trackOrder.Count - 1){
							int tempRow = getRowIndexById (trackOrder[j]);
							int tempCol = getColumnIndexById (trackOrder [j]);
							
							Vector3 destination = m_cells[tempRow, tempCol].gameObject.transform.position;
							
							float yOffsetFactor = 0;
							float xOffsetFactor = 0;
							
							int trackID = trackOrder[j];
							int trackLayout = mTrackLayout[trackID];
							
							// The last cell's layout uses a different grouping to move it one cell
							// past its slot, and the cell is flagged as being at the end of the
							// track.
							switch(trackLayout){
							case 2:
							case 9:
							case 10:
								xOffsetFactor = -m_baseWidth;
								break;
								
							case 3:
							case 4:
							case 8:
								xOffsetFactor = m_baseWidth;
								break;
								
							case 6:
							case 7:
							case 11:
								yOffsetFactor = -m_baseHeight;
								break;
								
							case 1:
							case 5:
							case 12:
								yOffsetFactor = m_baseHeight;
								break;
							}
							
							destination.y += yOffsetFactor;
							destination.x +=  xOffsetFactor;
							m_cells [tempRow, tempCol].addToTrackPath (destination, true);
							m_cells[tempRow, tempCol].IS_AT_END_OF_TRACK = true;
							
						}else{
							int tempRow = getRowIndexById (trackOrder[j]);
							int tempCol = getColumnIndexById (trackOrder [j]);
							
							int tempRow1 = getRowIndexById (trackOrder[j+1]);
							int tempCol1 = getColumnIndexById (trackOrder [j+1]);
							
							Vector3 destination = m_cells[tempRow1, tempCol1].gameObject.transform.position;
							m_cells [tempRow, tempCol].addToTrackPath (destination, false);
						}
					}
				}
				else if(mCurrentTracks[i].TRACK_TYPE == TrackType.eClosed){
					// In a closed track, each cell moves to the next one and the last wraps back
					// to the first, so no clone is needed.
					List<int> trackOrder = mCurrentTracks[i].GetTrackOrder ();
					for(int j = 0; j < trackOrder.Count; j++){
						if(j == trackOrder.Count - 1){
							
							int tempRow = getRowIndexById (trackOrder[j]);
							int tempCol = getColumnIndexById (trackOrder [j]);
							
							int tempRow1 = getRowIndexById (trackOrder[0]);
							int tempCol1 = getColumnIndexById (trackOrder [0]);
							
							Vector3 destination = m_cells[tempRow1, tempCol1].gameObject.transform.position;
							m_cells [tempRow, tempCol].addToTrackPath (destination, false);
							
						}
						else{
							int tempRow = getRowIndexById (trackOrder[j]);
							int tempCol = getColumnIndexById (trackOrder [j]);
							
							int tempRow1 = getRowIndexById (trackOrder[j+1]);
							int tempCol1 = getColumnIndexById (trackOrder [j+1]);
							
							Vector3 destination = m_cells[tempRow1, tempCol1].gameObject.transform.position;
							m_cells [tempRow, tempCol].addToTrackPath (destination, false);
						}
					}
				}
			}
			
			// A short pause after all paths are queued, before moveOnTrack starts the movement.
			yield return RYConstants.kPointZeroFiveSeconds;
			
			moveOnTrack ();
		
		}else{
			// On the swap tutorial level, during the first two moves, the match check is skipped
			// and the refill is marked complete.
			if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == LEVEL_FOR_SWAP_TUTORIAL && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE <= 2){
				postCellFallComplete = true;
				yield break;
			}
			
			// When no match exists, isMatchPossibleByShufflingBoard picks a type that a shuffle
			// can form. shuffleTheGrid clears m_boardShuffling itself, so the WaitUntil returns as
			// soon as the shuffle is done.
			if (!isMatchAvailable()) {
				Almevia.IngredientsType matchType = isMatchPossibleByShufflingBoard();
				if(matchType != Almevia.IngredientsType.eNone){
					yield return StartCoroutine(shuffleTheGrid(matchType));
					
					yield return new WaitUntil(() => (m_boardShuffling == false));
				}else{
					// When no type can be formed, this coroutine starts again a frame later, and
					// this run still goes on to set postCellFallComplete.
					yield return null;
					StartCoroutine (newSetOfCellSpawnAnimation());
					m_isCellsFalling = false;
				}
			}
			
			postCellFallComplete = true;
		}
		
	}
}
