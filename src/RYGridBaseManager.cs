/*
 * Builds the border layer behind a level's grid: one border sprite for each grid position, sized
 * and placed to fit the main camera, followed by a chain of passes that decide which border pieces
 * each sprite shows. createBaseBorders places the sprites and then calls updateBorders. That
 * method marks outer edges wherever a filled cell meets an empty or off-grid position, then adds
 * inside corners, line continuations and outside corners on empty positions. It then hands off to
 * updateMidPart, which adds middle pieces and runs the corner passes in a fixed order, because
 * later passes test flags that earlier ones enable. Only after all passes does each sprite apply
 * its visibility. Every pass shares m_gridLayout, where -1 marks an empty position, and m_borders,
 * which holds one RYBorder per position.
 */
using UnityEngine;
using Almevia;

public class RYGridBaseManager : MonoBehaviour {
	/// <summary>
	/// Prefab cloned once per grid position by createBaseBorders; the clone must carry an RYBorder
	/// and a SpriteRenderer, since both are fetched from it.
	/// </summary>
	[SerializeField]
	private GameObject pBaseBorder;
	/// <summary>
	/// Indexed [row, column], with an entry for every position, including empty (-1) ones, so that
	/// empty positions can hold outside corners.
	/// </summary>
	private RYBorder[,] m_borders;
	private GameObject m_borderHolder;
	/// <summary>
	/// Level layout indexed [row, column]; -1 means no cell, and every pass skips or specially
	/// treats those positions.
	/// </summary>
	private int[,] m_gridLayout;
	/// <summary>
	/// Row and column counts bound every loop and every bounds check below, so they must match the
	/// layout's size.
	/// </summary>
	private int m_GridRowCount;
	private int m_GridColumnCount;
	private RYGridManager mGridManager;
	private RYCell[,] m_Cells;
	[SerializeField]
	private Material mAlphaBlendMaterial;



	#region GRID LIFECYCLE
	/// <summary>
	/// Returns -1 for off-grid positions, the same value as an empty cell. Because of this,
	/// updateBorders puts outer borders along the grid's edge as well as around holes; for example,
	/// in a 3x3 grid, cell (0,1) always gets a top border.
	/// </summary>
	int getCellIdAt (int i, int j){
		int id = -1;
		if (i >= 0 && j >=0 && i < m_GridRowCount && j < m_GridColumnCount) {
			id = m_gridLayout [i, j];
		}
		return id;
	}

	/// <summary>
	/// Returns null only when the position is off the grid. An empty (-1) position still has a
	/// border object, so callers that care whether a neighbour is filled test its flags rather than
	/// comparing with null.
	/// </summary>
	public RYBorder getCellBorderAt(int i, int j){
		RYBorder b = null;
		if (i >= 0 && j >=0 && i < m_GridRowCount && j < m_GridColumnCount) {
			b = m_borders [i, j];
		}
		return b;
	}

	/// <summary>
	/// Runs after updateCornerContinue. For each corner of a filled cell that has no inside,
	/// outside, line-continue or two-sided corner-continue piece, this enables a one-sided
	/// continuation toward whichever neighbour has the matching outside corner. Because the
	/// two-sided flag is in the guard, a corner already handled by updateCornerContinue is skipped
	/// here.
	/// </summary>
	void updateCornerContinueOneSide (){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {

					#region RIGHT
					if ((!m_borders [i, j].isBorderVisible (BorderSides.eTopRightInsideBorder)) 
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eTopRightOutsideBorder))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eTopLineRightContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineTopContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleTopRightCornerContinue)) 
						) {

						// The top-side piece also requires this cell's top edge to be a middle
						// piece or a border. It also requires the position above to carry
						// eBottomRightOutsideBorder, which updateBorders sets only on empty
						// positions.
						RYBorder topBorderRef = getCellBorderAt (i - 1, j);
						if (topBorderRef != null) {
							if ((m_borders [i, j].isBorderVisible (BorderSides.eMiddleTop)) 
								|| (m_borders [i, j].isBorderVisible (BorderSides.eTopBorder))) {
								if (topBorderRef.isBorderVisible (BorderSides.eBottomRightOutsideBorder)) {
									m_borders [i, j].enableBorder (BorderSides.eMiddleTopRightSideContinue);
								}
							}
						}
						// The right-side piece only needs the position to the right to carry
						// eTopLeftOutsideBorder; this cell's own right edge is not tested.
						RYBorder rightBorderRef = getCellBorderAt (i, j + 1);
						if (rightBorderRef != null) {
							if (rightBorderRef.isBorderVisible (BorderSides.eTopLeftOutsideBorder)) {
								m_borders [i, j].enableBorder (BorderSides.eMiddleRightTopSideContinue);
							}
						}
					} //END RIGHT TOP CORNER 1 SIDE CONTINUE

					if (!m_borders [i, j].isBorderVisible (BorderSides.eBottomRightInsideBorder) 
						&& !m_borders [i, j].isBorderVisible (BorderSides.eBottomRightOutsideBorder)
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLineRightContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineBottomContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomRightCornerContinue))
						) {
						// Mirror of the top-right case for the bottom-right corner, using the
						// position below and the one to the right.
						RYBorder bottomBorderRef = getCellBorderAt (i + 1, j);
						if (bottomBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottom) || 
								m_borders [i, j].isBorderVisible (BorderSides.eBottomBorder)) {
								if (bottomBorderRef.isBorderVisible (BorderSides.eTopRightOutsideBorder)) {
									m_borders [i, j].enableBorder (BorderSides.eMiddleBottomRightSideContinue);
								}
							}
						}
						RYBorder rightBorderRef = getCellBorderAt (i, j + 1);
						if (rightBorderRef != null) {
							if (rightBorderRef.isBorderVisible (BorderSides.eBottomLeftOutsideBorder)) {
								m_borders [i, j].enableBorder (BorderSides.eMiddleRightBottomSideContinue);
							}
						}
					} //END RIGHT BOTTOM CORNER 1 SIDE CONTINUE
					#endregion

					#region LEFT
					if (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftInsideBorder) 
						&& !m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftOutsideBorder)
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLineLeftContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eLeftLineBottomContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomLeftCornerContinue))
						) {
						// Same pattern for the bottom-left corner, checking the position below and
						// the one to the left for their facing outside corners.
						RYBorder bottomBorderRef = getCellBorderAt (i + 1, j);
						if (bottomBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottom) || 
								m_borders [i, j].isBorderVisible (BorderSides.eBottomBorder)) {
								if (bottomBorderRef.isBorderVisible (BorderSides.eTopLeftOutsideBorder)) {
									m_borders [i, j].enableBorder (BorderSides.eMiddleBottomLeftSideContinue);
								}
							}
						}
						RYBorder leftBorderRef = getCellBorderAt (i, j - 1);
						if (leftBorderRef != null) {
							if (leftBorderRef.isBorderVisible (BorderSides.eBottomRightOutsideBorder)) {
								m_borders [i, j].enableBorder (BorderSides.eMiddleLeftBottomSideContinue);
							}
						}
					} //END LEFT BOTTOM CORNER 1 SIDE CONTINUE

					if ((!m_borders [i, j].isBorderVisible (BorderSides.eTopLeftInsideBorder)) && 
						(!m_borders [i, j].isBorderVisible (BorderSides.eTopLeftOutsideBorder))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eTopLineLeftContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eLeftLineTopContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleLeftTopCornerContinue))
						) {
						
						// Same pattern for the top-left corner, checking the position above and
						// the one to the left.
						RYBorder topBorderRef = getCellBorderAt (i - 1, j);
						if (topBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleTop) || 
								m_borders [i, j].isBorderVisible (BorderSides.eTopBorder)) {
								if (topBorderRef.isBorderVisible (BorderSides.eBottomLeftOutsideBorder)) {
									m_borders [i, j].enableBorder (BorderSides.eMiddleTopLeftSideContinue);
								}
							}
						}
						RYBorder leftBorderRef = getCellBorderAt (i, j - 1);
						if (leftBorderRef != null) {
							if (leftBorderRef.isBorderVisible (BorderSides.eTopRightOutsideBorder)) {
								m_borders [i, j].enableBorder (BorderSides.eMiddleLeftTopSideContinue);
							}
						}
					} //END LEFT TOP CORNER 1 SIDE CONTINUE
					#endregion
				}
			}
		}
	}

	/// <summary>
	/// Enables a two-sided corner continuation only in a diagonal pinch. Example for top-right:
	/// cells (2,2) and (1,3) are filled while (1,2) and (2,3) are empty. Cell (2,2) then has top
	/// and right borders. Position (1,2) gets eBottomRightOutsideBorder and (2,3) gets
	/// eTopLeftOutsideBorder, so (2,2) gets eMiddleTopRightCornerContinue. No inside corner was set
	/// there, because (1,3) shows a left border.
	/// </summary>
	void updateCornerContinue(){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {

					#region RIGHT
					if ((!m_borders [i, j].isBorderVisible (BorderSides.eTopRightInsideBorder)) 
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eTopRightOutsideBorder))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eTopLineRightContinue))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineTopContinue))
					    ) {

						RYBorder topBorderRef = getCellBorderAt (i - 1, j);
						// The right neighbour is fetched before the null test on the top
						// neighbour, so its own null check sits inside the final condition.
						RYBorder rightBorderRef = getCellBorderAt (i, j + 1);
						if (topBorderRef != null) {
							if ((m_borders [i, j].isBorderVisible (BorderSides.eMiddleTop)) 
							    || (m_borders [i, j].isBorderVisible (BorderSides.eTopBorder))) {
								if ((m_borders [i, j].isBorderVisible (BorderSides.eRightBorder)) 
									&& (topBorderRef.isBorderVisible (BorderSides.eBottomRightOutsideBorder)) 
									&& (rightBorderRef != null) && (rightBorderRef.isBorderVisible (BorderSides.eTopLeftOutsideBorder))) {
									m_borders [i, j].enableBorder (BorderSides.eMiddleTopRightCornerContinue);
								}
							}
						}
					} //END RIGHT TOP CORNER CONTINUE

					if ((!m_borders [i, j].isBorderVisible (BorderSides.eBottomRightInsideBorder)) 
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eBottomRightOutsideBorder))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLineRightContinue))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineBottomContinue))
					    ) {
						// Bottom-right version of the pinch test, using the position below and the
						// one to the right.
						RYBorder bottomBorderRef = getCellBorderAt (i + 1, j);
						RYBorder rightBorderRef = getCellBorderAt (i, j + 1);
						if (bottomBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottom) || 
								m_borders [i, j].isBorderVisible (BorderSides.eBottomBorder)) {
								if ((m_borders [i, j].isBorderVisible (BorderSides.eRightBorder)) 
									&& (bottomBorderRef.isBorderVisible (BorderSides.eTopRightOutsideBorder)) 
									&& (rightBorderRef != null) && (rightBorderRef.isBorderVisible (BorderSides.eBottomLeftOutsideBorder)))
								{
									m_borders [i, j].enableBorder (BorderSides.eMiddleBottomRightCornerContinue);
								}
							}
						}
					} //END RIGHT BOTTOM CORNER CONTINUE
					#endregion

					#region LEFT
					if (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftInsideBorder) 
					    && !m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftOutsideBorder)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eBottomLineLeftContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eLeftLineBottomContinue)
					    ) {
						// Bottom-left version, which needs this cell's left border plus the facing
						// outside corners on the positions below and to the left.
						RYBorder bottomBorderRef = getCellBorderAt (i + 1, j);
						RYBorder leftBorderRef = getCellBorderAt (i, j - 1);
						if (bottomBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottom) || 
								m_borders [i, j].isBorderVisible (BorderSides.eBottomBorder)) {
								if ((m_borders [i, j].isBorderVisible (BorderSides.eLeftBorder)) 
									&& (bottomBorderRef.isBorderVisible (BorderSides.eTopLeftOutsideBorder)) 
									&& (leftBorderRef != null) && (leftBorderRef.isBorderVisible (BorderSides.eBottomRightOutsideBorder)))
								{
									m_borders [i, j].enableBorder (BorderSides.eMiddleBottomLeftCornerContinue);
								}
							}
						}
					} //END LEFT BOTTOM CORNER CONTINUE

					if (!m_borders [i, j].isBorderVisible (BorderSides.eTopLeftInsideBorder) && 
					    !m_borders [i, j].isBorderVisible (BorderSides.eTopLeftOutsideBorder)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eTopLineLeftContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eLeftLineTopContinue)
					    ) {
						// Top-left version, which needs the left border plus the facing outside
						// corners on the positions above and to the left.
						RYBorder topBorderRef = getCellBorderAt (i - 1, j);
						RYBorder leftBorderRef = getCellBorderAt (i, j - 1);
						if (topBorderRef != null) {
							if (m_borders [i, j].isBorderVisible (BorderSides.eMiddleTop) || 
								m_borders [i, j].isBorderVisible (BorderSides.eTopBorder)) {
								if ((m_borders [i, j].isBorderVisible (BorderSides.eLeftBorder)) 
									&& (topBorderRef.isBorderVisible (BorderSides.eBottomLeftOutsideBorder)) 
									&& (leftBorderRef != null) && (leftBorderRef.isBorderVisible (BorderSides.eTopRightOutsideBorder)))
								{
									m_borders [i, j].enableBorder (BorderSides.eMiddleLeftTopCornerContinue);
								}
							}
						}
					} //END LEFT TOP CORNER CONTINUE
					#endregion
				}
			}
		}

	}

	/// <summary>
	/// Runs after both continuation passes. A corner of a filled cell gets the plain middle corner
	/// piece only when none of the inside, outside, line-continue, two-sided or one-sided pieces
	/// claims it. Moving this pass earlier would let it add plain corners where continuations are
	/// later enabled as well.
	/// </summary>
	void updateCornerMidParts (){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {

					#region RIGHT
					if ((!m_borders [i, j].isBorderVisible (BorderSides.eTopRightInsideBorder)) 
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eTopRightOutsideBorder))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eTopLineRightContinue))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineTopContinue))
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleTopRightCornerContinue)) 
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleTopRightSideContinue)) 
					    && (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleRightTopSideContinue)) 
					    ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleTopRightCorner);
					} //END RIGHT TOP CORNER

					if ((!m_borders [i, j].isBorderVisible (BorderSides.eBottomRightInsideBorder)) 
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eBottomRightOutsideBorder))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLineRightContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eRightLineBottomContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomRightCornerContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleRightBottomSideContinue))
						&& (!m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomRightSideContinue))
						) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleBottomRightCorner);
					} //END RIGHT BOTTOM CORNER 
					#endregion

					#region LEFT
					if (!m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftInsideBorder) 
					    && !m_borders [i, j].isBorderVisible (BorderSides.eBottomLeftOutsideBorder)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eBottomLineLeftContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eLeftLineBottomContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomLeftCornerContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleBottomLeftSideContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleLeftBottomSideContinue)
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleBottomLeftCorner);
					} //END LEFT BOTTOM CORNER

					if (!m_borders [i, j].isBorderVisible (BorderSides.eTopLeftInsideBorder) && 
					    !m_borders [i, j].isBorderVisible (BorderSides.eTopLeftOutsideBorder)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eTopLineLeftContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eLeftLineTopContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleLeftTopCornerContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleLeftTopSideContinue)
					    && !m_borders [i, j].isBorderVisible (BorderSides.eMiddleTopLeftSideContinue)
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleLeftTopCorner);
					} //END LEFT TOP CORNER 
					#endregion
				}
			}
		}
	}
		
	/// <summary>
	/// Every filled cell gets eMiddle, plus a middle strip on each side without an outer border. As
	/// a result, a side shared with a filled neighbour is drawn as a middle strip rather than an
	/// edge.
	/// </summary>
	void updateMidPart(){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {
					m_borders [i, j].enableBorder (BorderSides.eMiddle);
					if (!m_borders [i, j].isBorderVisible (BorderSides.eTopBorder)) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleTop);
					}

					if (!m_borders [i, j].isBorderVisible (BorderSides.eRightBorder)) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleRight);
					}

					if (!m_borders [i, j].isBorderVisible (BorderSides.eLeftBorder)) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleLeft);
					}

					if (!m_borders [i, j].isBorderVisible (BorderSides.eBottomBorder)) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleBottom);
					}
				}
			}
		}
		// The order matters. The one-sided pass skips corners that the two-sided pass claimed. The
		// mid-corner pass tests the flags of both. The gradient pass reads the one-sided flags on
		// neighbours.
		updateCornerContinue ();
		updateCornerContinueOneSide ();
		updateCornerMidParts ();
		updateMidCornerGradient ();

		// Visibility is applied for every position, empty ones included, because empty positions
		// can carry outside corners from updateBorders.
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				m_borders [i, j].updateBorderVisibility ();
			}
		}

	}
		
	/// <summary>
	/// Reads the one-sided continuation flags set on neighbouring cells, so it must run after
	/// updateCornerContinueOneSide. For example, the top-right gradient needs the cell above to
	/// show eMiddleRightBottomSideContinue and the cell to the right to show
	/// eMiddleTopLeftSideContinue.
	/// </summary>
	void updateMidCornerGradient(){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {
					RYBorder topBorderRef = getCellBorderAt (i - 1, j);
					RYBorder bottomBorderRef = getCellBorderAt (i + 1, j);
					RYBorder leftBorderRef = getCellBorderAt (i, j - 1);
					RYBorder rightBorderRef = getCellBorderAt (i, j + 1);
					if ((topBorderRef != null) && (rightBorderRef != null) &&
					    (topBorderRef.isBorderVisible (BorderSides.eMiddleRightBottomSideContinue)) &&
					    (rightBorderRef.isBorderVisible (BorderSides.eMiddleTopLeftSideContinue))
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleTopRightGradient);
					}

					if ((bottomBorderRef != null) && (rightBorderRef != null) &&
					    (bottomBorderRef.isBorderVisible (BorderSides.eMiddleRightTopSideContinue)) &&
					    (rightBorderRef.isBorderVisible (BorderSides.eMiddleBottomLeftSideContinue))
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleBottomRightGradient);
					}


					if ((bottomBorderRef != null) && (leftBorderRef != null) &&
					    (bottomBorderRef.isBorderVisible (BorderSides.eMiddleLeftTopSideContinue)) &&
					    (leftBorderRef.isBorderVisible (BorderSides.eMiddleBottomRightSideContinue))
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleBottomLeftGradient);
					}


					if ((topBorderRef != null) && (leftBorderRef != null) &&
					    (topBorderRef.isBorderVisible (BorderSides.eMiddleLeftBottomSideContinue)) &&
					    (leftBorderRef.isBorderVisible (BorderSides.eMiddleTopRightSideContinue))
					   ) {
						m_borders [i, j].enableBorder (BorderSides.eMiddleTopLeftGradient);
					}

				}
			}
		}
	}

	/// <summary>
	/// Sets the edge pieces in four loops over the whole grid. Each loop reads flags that an
	/// earlier loop set on neighbours, so no loop can be folded into the one before it. The method
	/// then ends by calling updateMidPart.
	/// </summary>
	void updateBorders(){
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				if (m_gridLayout [i, j] != -1) {
					// Neighbour ids, where -1 means empty or off-grid; either case puts a border
					// on that side.
					int topBorderRef = getCellIdAt(i - 1, j);
					int bottomBorderRef = getCellIdAt(i + 1, j);
					int leftBorderRef = getCellIdAt(i, j - 1);
					int rightBorderRef = getCellIdAt(i, j + 1);

					if (topBorderRef == -1) {
						m_borders[i, j].enableBorder (BorderSides.eTopBorder);
					}

					if (bottomBorderRef == -1) {
						m_borders[i, j].enableBorder (BorderSides.eBottomBorder);
					}

					if (leftBorderRef == -1) {
						m_borders[i, j].enableBorder (BorderSides.eLeftBorder);
					}


					if (rightBorderRef == -1) {
						m_borders[i, j].enableBorder (BorderSides.eRightBorder);
					}
				} //END CELL LAYOUT CHECK
			}
		} //END FIRST LOOP

		// Needs the outer borders of all positions from the first loop, because it reads diagonal
		// neighbours. The first loop enables outer borders only on filled cells.
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				bool t = m_borders [i, j].isBorderVisible (BorderSides.eTopBorder);
				bool r = m_borders[i, j].isBorderVisible(BorderSides.eRightBorder);
				bool b = m_borders[i, j].isBorderVisible(BorderSides.eBottomBorder);
				bool l = m_borders[i, j].isBorderVisible(BorderSides.eLeftBorder);


				#region INSIDE BORDER CHECK
				// Top and right borders form an inside corner unless the diagonal position shows a
				// left border. For example, if (i-1,j+1) is filled, its left neighbour (i-1,j) is
				// empty, so it shows a left border and the corner is shared with it. An off-grid
				// diagonal always gives the inside corner.
				if (t) {
					if (r) {
						RYBorder topRightCornerRef = getCellBorderAt (i - 1, j + 1);	
						if (topRightCornerRef != null) {
							bool leftTopRightCornerRef = topRightCornerRef.isBorderVisible (BorderSides.eLeftBorder);
							if (!leftTopRightCornerRef) {
								m_borders [i, j].enableBorder (BorderSides.eTopRightInsideBorder);
							}
						} else {
							m_borders [i, j].enableBorder (BorderSides.eTopRightInsideBorder);
						}
					}
				}

				// Top-left inside corner, suppressed when the diagonal (i-1,j-1) shows a right
				// border.
				if (t) {
					if (l) {
						RYBorder topLeftCornerRef = getCellBorderAt (i - 1, j - 1);	
						if (topLeftCornerRef != null) {
							bool rightTopLeftCornerRef = topLeftCornerRef.isBorderVisible(BorderSides.eRightBorder);
							if (!rightTopLeftCornerRef) {
								m_borders [i, j].enableBorder (BorderSides.eTopLeftInsideBorder);
							}
						} else {
							m_borders [i, j].enableBorder (BorderSides.eTopLeftInsideBorder);
						}
					}
				}

				// Bottom-right inside corner, suppressed when the diagonal (i+1,j+1) shows a left
				// border.
				if (b) {
					if (r) {
						RYBorder bottomRightCornerRef = getCellBorderAt (i + 1, j + 1);	
						if (bottomRightCornerRef != null) {
							bool leftBottomRightCornerRef = bottomRightCornerRef.isBorderVisible(BorderSides.eLeftBorder);
							if (!leftBottomRightCornerRef) {
								m_borders [i, j].enableBorder (BorderSides.eBottomRightInsideBorder);
							}
						} else {
							m_borders [i, j].enableBorder (BorderSides.eBottomRightInsideBorder);
						}
					}
				}

				// Bottom-left inside corner, suppressed when the diagonal (i+1,j-1) shows a right
				// border.
				if (b) {
					if (l) {
						RYBorder topLeftCornerRef = getCellBorderAt (i + 1, j - 1);
						if (topLeftCornerRef != null) {
							bool rightTopLeftCornerRef = topLeftCornerRef.isBorderVisible (BorderSides.eRightBorder);
							if (!rightTopLeftCornerRef) {
								m_borders [i, j].enableBorder (BorderSides.eBottomLeftInsideBorder);
							}
						} else {
							m_borders [i, j].enableBorder (BorderSides.eBottomLeftInsideBorder);
						}
					}
				}
				#endregion
			}
		} //END SECOND LOOP

		//LINE CONTINUE
		for (int i = 0; i < m_GridRowCount; i++) {
			// A side continues toward a neighbour when that neighbour shows the same side border.
			// For example, top borders on both (i,j) and (i,j+1) form one straight edge, so (i,j)
			// gets eTopLineRightContinue. Off-grid neighbours give no continuation.
			for (int j = 0; j < m_GridColumnCount; j++) {
				bool t = m_borders [i, j].isBorderVisible (BorderSides.eTopBorder);
				bool r = m_borders[i, j].isBorderVisible(BorderSides.eRightBorder);
				bool b = m_borders[i, j].isBorderVisible(BorderSides.eBottomBorder);
				bool l = m_borders[i, j].isBorderVisible(BorderSides.eLeftBorder);
				//t,r
				if (t) {
					// Top edge running on to the right.
					RYBorder topRightArgRef = getCellBorderAt(i,j + 1);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eTopBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eTopLineRightContinue);
						}
					}
				}
				//r,t
				if (r) {
					// Right edge running on upward.
					RYBorder topRightArgRef = getCellBorderAt(i - 1 , j);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eRightBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eRightLineTopContinue);
						}
					}
				}
				//r,b
				if (r) {
					// Right edge running on downward.
					RYBorder topRightArgRef = getCellBorderAt(i + 1 , j);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eRightBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eRightLineBottomContinue);
						}
					}
				}
				//b,r
				if (b) {
					// Bottom edge running on to the right.
					RYBorder topRightArgRef = getCellBorderAt(i ,j + 1);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eBottomBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eBottomLineRightContinue);
						}
					}
				}
				//b,l
				if (b) {
					// Bottom edge running on to the left.
					RYBorder topRightArgRef = getCellBorderAt(i ,j - 1);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eBottomBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eBottomLineLeftContinue);
						}
					}
				}
				//l,b
				if (l) {
					// Left edge running on downward.
					RYBorder topRightArgRef = getCellBorderAt(i + 1 ,j);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eLeftBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eLeftLineBottomContinue);
						}
					}
				}
				//l,t
				if (l) {
					// Left edge running on upward.
					RYBorder topRightArgRef = getCellBorderAt(i-1 ,j);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eLeftBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eLeftLineTopContinue);
						}
					}
				}
				//t,l
				if (t) {
					// Top edge running on to the left.
					RYBorder topRightArgRef = getCellBorderAt(i,j-1);
					if (topRightArgRef != null) {
						bool argRef = topRightArgRef.isBorderVisible (BorderSides.eTopBorder);
						if (argRef) {
							m_borders [i, j].enableBorder (BorderSides.eTopLineLeftContinue);
						}
					}
				}
			}
		}

		//corner outside
		for (int i = 0; i < m_GridRowCount; i++) {
			// Outside corners go only on empty positions. A neighbour showing the side border that
			// faces this position must be a filled cell. So, for example, an empty position whose
			// left neighbour shows a right border and whose lower neighbour shows a top border
			// gets eBottomLeftOutsideBorder.
			for (int j = 0; j < m_GridColumnCount; j++) {
				RYBorder lb = getCellBorderAt (i, j - 1);
				RYBorder rb = getCellBorderAt (i, j + 1);
				RYBorder tb = getCellBorderAt (i - 1, j);
				RYBorder bb = getCellBorderAt (i + 1, j);
				RYBorder sb = m_borders [i, j];
				if (m_gridLayout [i, j] == -1) {
					if ((lb != null) && (bb != null) && 
						lb.isBorderVisible (BorderSides.eRightBorder) && 
						bb.isBorderVisible (BorderSides.eTopBorder)
					   ) {
						sb.enableBorder (BorderSides.eBottomLeftOutsideBorder);
					}
					if ((rb != null) && (bb != null) && 
						rb.isBorderVisible (BorderSides.eLeftBorder) && 
						bb.isBorderVisible (BorderSides.eTopBorder)
					   ) {
						sb.enableBorder (BorderSides.eBottomRightOutsideBorder);
					}
					if ((rb != null) && (tb != null) &&
						(rb.isBorderVisible (BorderSides.eLeftBorder)) &&
						(tb.isBorderVisible (BorderSides.eBottomBorder))
					   ) {
						sb.enableBorder (BorderSides.eTopRightOutsideBorder);
					}
					if ((lb != null) && (tb != null) &&
						(lb.isBorderVisible (BorderSides.eRightBorder)) &&
						(tb.isBorderVisible (BorderSides.eBottomBorder))
					   ) {
						sb.enableBorder (BorderSides.eTopLeftOutsideBorder);
					}
				}
			}
		}
		// Middle pieces and corner passes depend on every edge flag set above, so they run last.
		updateMidPart ();
	}

	/// <summary>
	/// Passes straight through to the border at row i, column j, with no bounds check like the one
	/// in getCellBorderAt.
	/// </summary>
	public void printBorderId(int i, int j){
		m_borders [i, j].printBorderId();
	}
	#endregion
	#region PUBLIC CALLS
	/// <summary>
	/// Must run before any other public method here, because it sets the row and column counts and
	/// fills m_borders. The counts come from the scene's grid manager and the layout comes from the
	/// config for the player's current level.
	/// </summary>
	public void createBaseBorders(GridColor theme){
		

		mGridManager = RYGameSceneManager.SharedInstance ().mGridManager;
		m_GridRowCount = mGridManager.TOTAL_ROWS;
		m_GridColumnCount = mGridManager.TOTAL_COLUMNS;
		m_gridLayout = new int[m_GridRowCount, m_GridColumnCount];
		// Every loop indexes this layout with the grid manager's counts, so the level's layout
		// must be at least that size.
		m_gridLayout = RYGridConfigManger.Instance().getTheGridForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL);

		// The holder is parented under the current grid's transform, so all border sprites are
		// grouped under it.
		m_borderHolder = new GameObject ("borderHolder");		
		m_borderHolder.transform.SetParent (RYGameSceneManager.SharedInstance ().mGridManager.m_currentGrid.transform);

		// Cell size is the smaller of two fits. Example: orthographicSize 5 and aspect 0.5625 give
		// height 10 and width 5.625. With 8 rows and 6 columns, byHeight = 10*0.48/8 = 0.6 and
		// byWidth = 5.625/(6*1.0989012) ≈ 0.853, so cellSize is 0.6.
		float camWorldHeight = 2 * Camera.main.orthographicSize;
		float camWorldWidth = camWorldHeight * Camera.main.aspect;
		float defaultCellWidthByHeight = camWorldHeight * 0.48f / m_GridRowCount;
		// Each column step is cellSize*(1+0.10989011), so cols*1.0989012*cellSize is the full row
		// width; dividing by that keeps all the columns inside the camera width.
		float defaultCellWidthByWidth = camWorldWidth / (m_GridColumnCount * 1.0989012f);
		float cellSize = defaultCellWidthByHeight > defaultCellWidthByWidth ? defaultCellWidthByWidth : defaultCellWidthByHeight;
		m_borders = new RYBorder [m_GridRowCount, m_GridColumnCount];

		// Half the column span, in steps, so that the columns centre on x = 0. With 6 columns,
		// (6-1)/2f = 2.5, giving leftX = -2.5*0.666 ≈ -1.665 and the last column at +1.665. With
		// an odd count such as 7, integer division gives 3.
		float lrCols = m_GridColumnCount % 2 != 1 ?
						 (m_GridColumnCount - 1) / 2f
						 : m_GridColumnCount / 2;
		float leftXcordinate = -(lrCols * (cellSize + cellSize * 0.10989011f) );
		// Row 0 sits half a cell below y = 0, and each later row steps down by exactly one
		// cellSize, with no gap, unlike the columns.
		float topYcordinate = -(cellSize / 2);

		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				Vector3 pos = new Vector3 (leftXcordinate + (cellSize + cellSize * 0.10989011f) * j,
					topYcordinate - cellSize * 1f * i);
				// The one-argument SetParent below keeps world position, so each sprite stays at
				// pos after it moves under the holder.
				GameObject g = Instantiate (pBaseBorder, pos, pBaseBorder.transform.rotation);
				g.transform.localScale = new Vector3 (cellSize * 1.1098901f, cellSize * 1.1098901f, 1);
				m_borders [i, j] = g.GetComponent<RYBorder> ();
				// The theme colour is set on the sprite and also passed to setIndex along with the
				// row and column, and the overlay starts fully transparent.
				m_borders [i, j].GetComponent<SpriteRenderer> ().color = RYCellDisplayManager.SharedInstance().getGridColorByTheme (theme);

				m_borders [i, j].setIndex (i, j, RYCellDisplayManager.SharedInstance ().getGridColorByTheme (theme));
				m_borders [i, j].changeOverLayAlpha (0);
				g.transform.SetParent (m_borderHolder.transform);
			}
		}
		// Runs only after every position has a border, because each pass reads neighbours through
		// m_borders.
		updateBorders ();


		Color c = Color.black;
		c.a = 128 / 255f;

		c = RYCellDisplayManager.SharedInstance().HexToColor("58585875");
		c.a = 117 / 255f;

		if (RYUtilities.IS_LOW_END) {
		} 
	}

	/// <summary>
	/// Sets the overlay alpha for every position, empty ones included.
	/// </summary>
	public void changeOverLaysAlpha (float alpha) {
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				m_borders [i, j].changeOverLayAlpha (alpha);
			}
		}
	}

	/// <summary>
	/// x is the row index and y the column, matching m_borders[i, j].
	/// </summary>
	public void changeOverLayForPosition(int x, int y, float alph) {
		m_borders[x,y].changeOverLayAlpha(alph);
	}

	/// <summary>
	/// Drops the array references; createBaseBorders must run again before any method that indexes
	/// m_borders.
	/// </summary>
	public void clearCurrentBaseSetup (){
		m_borders = null;
		m_Cells = null;
	}
	#endregion
}
