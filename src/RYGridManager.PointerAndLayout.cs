using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using Almevia;

public partial class RYGridManager : MonoBehaviour {
	public void onUserPointerEnter(Vector3 p)
	{
		// Bounds are recalculated first because the grid may have been moved since it was built,
		// for example by the entry slide.
		updateGridPosition();
		mTableClothRemaingTime = TABLE_CLOTH_TIME;
		m_hintRemainingTime = HINT_TIME;
		m_hintShowing = false;
		mIsTableClothAnimating = false;
		if(!m_isGridBusy && !m_isCellsFalling &&
			GRID_PLAY_STATE != GridGamePlayState.ePause 
			&& postCellFallComplete)
		{	
			if(p.x >= m_gridBaseLeftMostPos && p.x <= m_gridBaseRightMostPos
				&& p.y <= m_gridBaseTopMostPos && p.y >= m_gridBaseBottomMostPos)
			{
				// In the layout where width limits the cell size, each cell is tested directly
				// with a box of 0.7 of its size rather than computed from the first cell position.
				if(mIsIphoneX)
				{
					for(int i=0;i<m_GridRowCount;i++)
					{
						for(int j=0;j<m_GridColumnCount;j++)
						{
							Vector3 gridPos = m_gridPositions [i,j].transform.position;
							if(gridPos.x - (0.7f * m_baseWidth)/2 <= p.x && gridPos.x + (0.7f * m_baseWidth)/ 2 >= p.x
								&& gridPos.y - (0.7f * m_baseHeight)/2 <= p.y && gridPos.y + (0.7f * m_baseHeight)/ 2 >= p.y)
							{
								pointerEnteredOn(m_cells[i,j]);
								// Forcing the outer index to the row count together with break
								// exits both loops after the first hit.
								i = m_GridRowCount;
								break;
							}
						}
					}
				}
				else
				{
					Vector3 tmp = new Vector3 (p.x, 0.0f, 0.0f);
					Vector3 tmp2 = new Vector3 (m_firstCellPosition.x, 0.0f, 0.0f);
					float initialDist = Vector3.Distance (tmp, tmp2);
					// Despite its name, rows is the column index taken from the horizontal
					// distance. Adding half a width before the ceiling rounds to the nearest cell;
					// with a width of 1, a distance of 2.4 gives ceil(2.9) - 1 = 2.
					int rows = Mathf.CeilToInt ((initialDist + m_baseWidth / 2) / m_baseWidth) - 1;

					tmp.y = p.y;
					tmp.x = 0.0f;
					tmp2.y = m_firstCellPosition.y;
					tmp2.x = 0.0f;
					initialDist = Vector3.Distance (tmp, tmp2);

					// Vertical distance mapped to a row index the same way. Distance is unsigned,
					// so a point above or left of the first cell maps to the same index as one
					// below or right.
					int cols = Mathf.CeilToInt ((initialDist + m_baseHeight / 2) / m_baseHeight) - 1;
					// The names are swapped: cols is a row index and rows is a column index, so
					// the bounds checks pair them with the row and column counts in that crossed
					// way.
					if (cols < m_GridRowCount && cols > -1 && rows < m_GridColumnCount && rows > -1) {
						Vector2 cellPos = m_gridPositions [cols, rows].transform.position;
						float extent = 0.7f;
						if(RYUtilities.IS_LOW_END)
						{
							extent = 0.8f;
						}
						// The extent chosen above is never used here; the hit box is fixed at 0.5
						// of 1.5 cell sizes, i.e. 0.375 of a cell each side of the centre.
						float hor_extent = 0.5f * (m_baseWidth * 1.5f) / 2;
						float ver_extent = 0.5f * (m_baseHeight * 1.5f)/ 2;
						float tapRangeLeftMost = cellPos.x - hor_extent;
						float tapRangeRightMost = cellPos.x + hor_extent;
						float tapRangeTopMost = cellPos.y + ver_extent;
						float tapRangeBottomMost = cellPos.y - ver_extent;

						if (p.x >= tapRangeLeftMost && p.x <= tapRangeRightMost
							&& p.y <= tapRangeTopMost && p.y >= tapRangeBottomMost)
						{
							pointerEnteredOn (m_cells [cols, rows]);
						}
					}
				}
			}
		}
	}
	public void onUserPointerUp(Vector3 p)
	{
		mTableClothRemaingTime = TABLE_CLOTH_TIME;
		m_hintRemainingTime = HINT_TIME;
		m_hintShowing = false;
		mIsTableClothAnimating = false;
		if(!m_isGridBusy && !m_isCellsFalling && GRID_PLAY_STATE != GridGamePlayState.ePause 
			&& postCellFallComplete)
		{
			if(p.x >= m_gridBaseLeftMostPos && p.x <= m_gridBaseRightMostPos
				&& p.y <= m_gridBaseTopMostPos && p.y >= m_gridBaseBottomMostPos)
			{
				if(mIsIphoneX)
				{
					bool entered = false;
					for(int i=0;i<m_GridRowCount;i++)
					{
						for(int j=0;j<m_GridColumnCount;j++)
						{
							Vector3 gridPos = m_gridPositions [i,j].transform.position;
							if(gridPos.x - (0.7f * m_baseWidth)/2 <= p.x && gridPos.x + (0.7f * m_baseWidth)/ 2 >= p.x
								&& gridPos.y - (0.7f * m_baseHeight)/2 <= p.y && gridPos.y + (0.7f * m_baseHeight)/ 2 >= p.y)
							{
								pointerUpOn(m_cells[i,j]);
								i = m_GridRowCount;
								entered = true;
								break;
							}
						}
					}
					// A release that lands on no cell still calls pointerUpOn with null, so the
					// current drag always ends.
					if(!entered)
					{
						pointerUpOn(null);
					}
				}
				else
				{
					Vector3 tmp = new Vector3 (p.x, 0.0f, 0.0f);
					Vector3 tmp2 = new Vector3 (m_firstCellPosition.x, 0.0f, 0.0f);
					float initialDist = Vector3.Distance (tmp, tmp2);
					int rows = Mathf.CeilToInt ((initialDist + m_baseWidth / 2) / m_baseWidth) - 1;
					tmp.y = p.y;
					tmp.x = 0.0f;
					tmp2.y = m_firstCellPosition.y;
					tmp2.x = 0.0f;
					initialDist = Vector3.Distance (tmp, tmp2);

					int cols = Mathf.CeilToInt ((initialDist + m_baseHeight / 2) / m_baseHeight) - 1;
					if (cols < m_GridRowCount && cols > -1 && rows < m_GridColumnCount && rows > -1) {
						Vector2 cellPos = m_gridPositions [cols, rows].transform.position;
						float extent = 0.7f;
						// Unlike the enter path, the release hit box uses 0.7, giving 0.525 of a
						// cell each side of the centre, so a release is accepted slightly wider
						// than an enter.
						float hor_extent = extent* (m_baseWidth * 1.5f) / 2;
						float ver_extent = extent * (m_baseHeight * 1.5f)/ 2;
						float tapRangeLeftMost = cellPos.x - hor_extent;
						float tapRangeRightMost = cellPos.x + hor_extent;
						float tapRangeTopMost = cellPos.y + ver_extent;
						float tapRangeBottomMost = cellPos.y - ver_extent;
						if (p.x >= tapRangeLeftMost && p.x <= tapRangeRightMost
							&& p.y <= tapRangeTopMost && p.y >= tapRangeBottomMost) {
							pointerUpOn (m_cells [cols, rows]);
						} else {
							pointerUpOn(null);
						}
					}else
					{
						pointerUpOn(null);
					}
				}
			}else
			{
				pointerUpOn(null);
			}
			// Connected lines are cleared after every accepted release, whether or not it hit a
			// cell.
			ResetConnectedLines();
			ResetConnectedLinesForMushroom();
		}
		else
		{
			// While the grid is busy or paused, the release only hides the health point overlay,
			// and only once a grid exists.
			if(m_currentGrid != null)
			{
				RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
			}
		}
	}


	/// <summary>
	/// Maps a point to (row, column) using the first base's scale as the cell size; (-1,-1) means
	/// outside. The 7 limit is fixed and does not follow the level's grid size.
	/// </summary>
	private Vector2 fallsInRange2(Vector3 p)
	{
		Vector2 cellToEngage = new Vector2(-1,-1);
		int X = (int)((p.x -  (m_gridPositions [0, 0].transform.position.x + m_gridPositions [0, 0].transform.localScale.x/2)) / (m_gridPositions [0, 0].transform.localScale.x));
		int  Y = (int)((p.y -  (m_gridPositions [0, 0].transform.position.y + m_gridPositions [0, 0].transform.localScale.y/2)) / m_gridPositions [0, 0].transform.localScale.y);
		if(X < 7 && Y < 7 && X > -1 && Y > -1)
		{
			cellToEngage.x = Y;
			cellToEngage.y = X;	
		}
		return cellToEngage;
	}
	/// <summary>
	/// The horizontal range is widened by a tenth of the cell height on top of the width, which
	/// matches the spacing between columns.
	/// </summary>
	bool fallsInTheRange(int i,int j,Vector3 p)
	{
		float x = m_gridPositions[i,j].transform.position.x - ((m_gridPositions[i,j].transform.localScale.x + m_gridPositions[i,j].transform.localScale.y* 0.1f)/2);
		float xMax = m_gridPositions[i,j].transform.position.x + ((m_gridPositions[i,j].transform.localScale.x + m_gridPositions[i,j].transform.localScale.y* 0.1f)/2);
		if(p.x >= x && p.x <= xMax)
		{
			float y = m_gridPositions[i,j].transform.position.y - m_gridPositions[i,j].transform.localScale.y/2;
			float yMax = m_gridPositions[i,j].transform.position.y + m_gridPositions[i,j].transform.localScale.y/2;
			if(p.y >= y && p.y <= yMax)
			{
				return true;
			}
			return false;
		}
		return false;
	}
	/// <summary>
	/// Alpha grows with distance from the centre cell, from min/255 at the centre to max/255 at the
	/// farthest cell. Brown keeps the defaults of 128 and 255.
	/// </summary>
	Color getBaseColor(int i,int j,GridColor gridColor)
	{
		Color b = RYCellDisplayManager.SharedInstance().getAlternateBaseColorByTheme(gridColor);
		float min = 128;
		float max = 255;
		switch (gridColor) {
		case GridColor.eNormalBlue:
			min = 128;
			max = 255;
			break;
		case GridColor.eNormalPurple:
			min = 76;
			max = 128;
			break;
		case GridColor.eDesertLandBrown:
			break;
		case GridColor.eHalloweenOrange:
			min = 128;
			max = 255;
			break;

		}
		Vector2 centerCell = m_gridPositions [m_GridRowCount / 2, m_GridColumnCount / 2].transform.position;
		float max1 = float.MinValue;
		float blockDistance = 0.0f;
		for(int k=0;k<m_GridRowCount;k++)
		{
			for(int l=0;l<m_GridColumnCount;l++)
			{
				Vector2 p = m_gridPositions [k, l].transform.position;
				float dist = Vector2.Distance(p,centerCell);
				if(i == k && j == l)
				{
					blockDistance = dist;
				}
				if(dist > max1)
				{
					max1 = dist;
				}
			}
		}
		// With the purple range (76, 128), a cell halfway out gets an alpha of about 0.4.
		float value = Mathf.Lerp (min/255.0f, max/255.0f, blockDistance / max1);
		b.a = value;
		return b;
	}
	public void colorChange(GridColor c)
	{
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				Color b = RYCellDisplayManager.SharedInstance().getAlternateBaseColorByTheme(c);
				m_gridPositions [i, j].GetComponent<SpriteRenderer> ().color = b;
			}
		}
	}
	void updateBaseColor()
	{
		GridColor c = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		for (int i = 0; i < m_GridRowCount; i++) {
			for (int j = 0; j < m_GridColumnCount; j++) {
				m_gridPositions[i,j].GetComponent<SpriteRenderer>().color = getBaseColor(i,j,c);
				Color b = m_gridPositions[i,j].GetComponent<SpriteRenderer>().color;
				// The graded alpha is overwritten with 1 here, so every base is drawn fully
				// opaque.
				b.a = 1;
				m_gridPositions[i,j].GetComponent<SpriteRenderer>().color = b;
			}
		}
	}
	public void updateGridPosition()
	{
		m_gridBaseLeftMostPos = m_gridPositions [0, 0].transform.position.x - (m_baseWidth / 2);
		m_gridBaseRightMostPos = m_gridPositions [0, m_GridColumnCount - 1].transform.position.x + (m_baseWidth / 2);
		m_gridBaseTopMostPos = m_gridPositions [0, 0].transform.position.y + (m_baseHeight / 2);
		m_gridBaseBottomMostPos = m_gridPositions [m_GridRowCount - 1, m_GridColumnCount - 1].transform.position.y - (m_baseHeight / 2);
	}
	/// <summary>
	/// Cell size is the smaller of the height limit (48% of the screen height split across rows)
	/// and the width limit (screen width split across columns, each widened by 1.1098901).
	/// </summary>
	void createGridOrtho()
	{
		float widthMultiplier = 1.1098901f;
		float h = 2f * Camera.main.orthographicSize;
        float w = h * Camera.main.aspect;
		float hmax = h * 0.48f/m_GridRowCount;
		float wmax = w / (m_GridColumnCount*widthMultiplier);
		float baseUnitWidth = 0.0f;
		if(hmax > wmax)
		{
			baseUnitWidth = wmax;

			// When width is the limit, pointer hits switch to per-cell box tests.
			mIsIphoneX = true;
		}
		else
		{
			baseUnitWidth = hmax;
		}

		m_baseWidth = baseUnitWidth * widthMultiplier;
		m_baseHeight = baseUnitWidth;
		// Column offset from the centre: an odd count of 7 gives 3 (integer division), an even
		// count of 6 gives 2.5, so the middle column sits on x = 0 either way.
		float rowBase = m_GridColumnCount % 2 != 1 ?  (m_GridColumnCount - 1)/2f : m_GridColumnCount / 2;
		float columnBase = m_GridRowCount % 2 != 1 ?  (m_GridRowCount - 1)/2f : m_GridRowCount / 2;
		// Columns are spaced by width plus about 11% of it, and laid out left to right from x = 0
		// minus the offset. Rows step down by one unit from y = -unit/2.
		float topy = -(rowBase * (baseUnitWidth + baseUnitWidth * (widthMultiplier / 10)));
		float topx = -(baseUnitWidth / 2);
		bool flip = true;
		for (int i = 0; i < m_GridRowCount; i++) 
		{
			// A checkerboard: the cell at (0,0) is active and neighbours alternate, so only every
			// other base is shown.
			if(i%2 == 0)
			{
				flip = true;
			}
			else
			{
				flip = false;
			}
			for (int j = 0; j < m_GridColumnCount; j++)
			{
				Vector3 p = new Vector3 (topy + (baseUnitWidth + baseUnitWidth * (widthMultiplier/10)) * j, topx - baseUnitWidth * 1 * i);
				GameObject g = (GameObject)Instantiate (m_GridBaseUnitOrth, p, m_GridBaseUnitOrth.transform.rotation);
				g.transform.localScale = new Vector3(baseUnitWidth*widthMultiplier,baseUnitWidth*widthMultiplier,1.0f);
				g.GetComponent<SpriteRenderer>().color = Color.white;
				m_gridPositions [i, j] = g;
				g.SetActive (flip);
				flip = !flip;
				g.transform.SetParent(mBaseHolder.transform);
			}
		}
		m_gridBaseLeftMostPos = m_gridPositions [0, 0].transform.position.x - (m_baseWidth / 2);
		m_gridBaseRightMostPos = m_gridPositions [0, m_GridColumnCount - 1].transform.position.x + (m_baseWidth / 2);
		m_gridBaseTopMostPos = m_gridPositions [0, 0].transform.position.y + (m_baseHeight / 2);
		m_gridBaseBottomMostPos = m_gridPositions [m_GridRowCount - 1, m_GridColumnCount - 1].transform.position.y - (m_baseHeight / 2);

        // This position is computed but not used.
        float topGridBackgroundYPos = h * 0.64f - h / 2;
        Vector3 topGridBackgroundPos = new Vector3(-w /2, topGridBackgroundYPos);
    }
	public void setTopGridBackgroundVisibility(bool value)
	{
		if (m_TopGridBackground != null) {
			m_TopGridBackground.SetActive (value);
		}
	}
	private void setGridBaseVisibility()
	{
		for(int i=0;i<m_GridRowCount;i++)
		{
			for(int j =0;j<m_GridColumnCount;j++)
			{
				// Only bases left visible by the checkerboard are checked; they are hidden where
				// the cell is invalid. Bases already hidden stay hidden.
				if(m_gridPositions[i,j].activeSelf)
				{
					m_gridPositions[i,j].SetActive(m_cells[i,j].CELL_TYPE != CellTypes.eInvalid);
				}
			}
		}
	}

	IEnumerator itemRandomIdleAnimationPlay()
	{
		for(int i=0;i<m_GridRowCount;i++)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
				// Idle animations are staggered by 35 ms per cell so cells do not all start
				// together.
				if(m_cells[i,j] && m_cells[i,j].CELL_TYPE != CellTypes.eInvalid)
				{
					float randomTime = UnityEngine.Random.Range(15.0f,30.0f);
					if(m_cells[i,j].CELL_BLOCKER == IngredientBlockers.eBlueberry)
						randomTime = 25.0f;
					m_cells[i,j].plantRandomIdleAnimator(randomTime);
					yield return new WaitForSeconds(0.035f);
				}
			}
		}
	}

	IEnumerator starPushAnimationPlay()
	{
		yield return new WaitForSeconds(3.0f);
		for(int i=0;i<m_GridRowCount;i++)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
				if(m_cells[i,j] && m_cells[i,j].CELL_TYPE != CellTypes.eInvalid)
				{
					m_cells[i,j].StarPushAnimation();
				}
			}
		}
		yield return new WaitForSeconds(2.0f);
		// Restarting by name keeps the five-second star push loop stoppable by StopCoroutine with
		// the same string.
		StartCoroutine("starPushAnimationPlay");
	}

	private void gridShadow()
	{
	}
	public bool GRID_PLAY_STARTED
	{
		get
		{
			return m_gridStarted;
		}
	}
	void createHiddenObjectLayout()
	{
		float rowBase = m_GridColumnCount % 2 != 1 ?  (m_GridColumnCount - 1)/2f : m_GridColumnCount / 2;
		// 0.11098901 is a tenth of the width multiplier, so these overlays line up with the base
		// spacing from createGridOrtho.
		float topy = -(rowBase * (m_baseHeight + m_baseHeight * 0.11098901f));
		float topx = -(m_baseHeight / 2);
		RYHiddenObjectDetail[,] hiddenObjects = RYGridConfigManger.Instance().getHiddenObjectForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		mHiddenObjectManager.createHiddenObjectIceCoverLayout(m_cells,hiddenObjects,m_GridRowCount,m_GridColumnCount,topy,topx,m_baseHeight);
	}
	void createLargeBlockersLayout()
	{
		float rowBase = m_GridColumnCount % 2 != 1 ?  (m_GridColumnCount - 1)/2f : m_GridColumnCount / 2;
		float topy = -(rowBase * (m_baseHeight + m_baseHeight * 0.11098901f));
		float topx = -(m_baseHeight / 2);
		RYLargeBlockerDetails[,] largeBlockers = RYGridConfigManger.Instance().getLargeBlockerLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		mLargeBlockerObjectManager.createLargeBlockerLayout(m_cells,largeBlockers,m_GridRowCount,m_GridColumnCount,topy,topx,m_baseHeight);
		if(largeBlockers != null)
		{
			for(int i=0;i<m_GridRowCount;i++)
			{
				for(int j=0;j<m_GridColumnCount;j++)
				{
					RYLargeBlockerDetails blockerDetail = largeBlockers[i,j];
					if(blockerDetail != null && blockerDetail.ID != IngredientBlockers.eNone)
					{
						RYLargeBlocker blocker = mLargeBlockerObjectManager.getLargeBlockerObjectOfID(blockerDetail.UNIQUE_ID);
						if(blocker != null)
						{
							blocker.addToBottomCells(m_cells[i,j]);
						}
                        // Each covered cell becomes a blocker bottom without an ingredient, even
                        // when no blocker object was found.
                        m_cells[i, j].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eLargeBlockerBottom, 1,null);
						m_cells[i,j].setAssociatedLargeBlocker(blocker);
					}
				}
			}
		}
	}
	/// <summary>
	/// Order matters: counts must be read before the bases are built, bases before the cells, and
	/// cells before portals, overlays, visibility and colour, which all read m_cells or
	/// m_gridPositions.
	/// </summary>
	public void StartGrid(bool animate)
	{
		mTableClothRemaingTime = TABLE_CLOTH_TIME;
		mCellSpawnAnimationCompleted = false;
		m_hintRemainingTime = HINT_TIME;
		RYGridConfigManger.Instance().ForceUpdateGridConfigData();
		mPooledMusroomConnections = new List<GameObject>();
		m_isCoroutineAlreadyStarted = false;
		mIsBasketCollectionExists = false;
		m_stopThrowingRewards = false;
		m_napkinAnimating = false;
		m_moveTrackCounter = RYGridConfigManger.Instance().getMoveTrackCounter();
		m_moveFungusCounter = RYGridConfigManger.Instance().getFungusCounter();
		mRatChatteringTimeRemaining = 0.0f;
		m_firstCellPosition = new Vector3(0.0f,0.0f,0.0f);
		m_canMoveCounterBlockers = false;
		m_canChangeCupcakeType = false;
		spawnFungusForNextMove = false;
		mInGameBoosterUsageDone = true;
		m_consecutiveMovesMadeAwayFromMussels = 0;
		m_consecutiveMovesMadeWithoutFungusRemoval = 0;
#if REPEAT_OF_RYGRIDMANAGER_UPDATE_AND_HINTS
		StartCoroutine (playIntervalSounds ());
#endif
		RYGamePlayer.SharedInstance().isInGridGamePlay = true;
		// Removing before adding prevents a duplicate handler when a grid is started more than
		// once.
		GameEventManager.Instance.EventForcedTutorialClicked -= hideTutorialPanel;
		GameEventManager.Instance.EventForcedTutorialClicked += hideTutorialPanel;
		RYGamePlayer.SharedInstance().startLevelTimer(true);
		m_CanMoveTrack = false;
		m_isGridBusy = true;
		m_intial_cells_state = null;
		m_SpawnOilOnBooster = 0;
		FirstMatch -= firstMatchDone;
		FirstMatch += firstMatchDone;
		m_GridRowCount = RYGridConfigManger.Instance().gridMaxRowCount( RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		m_GridColumnCount = RYGridConfigManger.Instance().gridMaxColumnCount( RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		intializeGrid();
		mGridGamePlayState = GridGamePlayState.ePlay;
		if (m_matchedCells != null) {
			m_matchedCells.Clear ();
		}
		if (m_boosterSelectedCells != null) {
			m_boosterSelectedCells.Clear ();
		}
		createGridOrtho ();
		createCellsOrtho ();
		createIntialGridLayOut ();
		gridShadow ();
		createCollectibleLayOut ();
        createSpawnPointIndicator ();
		createPortalCells ();
		createHiddenObjectLayout ();
		createLargeBlockersLayout ();
		StartCoroutine (playNapkinAnimation ());
		createSticks();
		setGridBaseVisibility ();
		createTutorialShadow();

		createItemArrows();
		updateBaseColor ();
		createCurrentTrackInfo ();

		RYGameSceneManager.SharedInstance().mGridBaseManager.createBaseBorders(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		if (animate) {
			Vector3 localPos = m_currentGrid.transform.localPosition;
			mgridLocalPosForAnimation = localPos;
			// Parks the grid off screen so it can slide in later to mgridLocalPosForAnimation. In
			// this path m_gridStarted stays false.
			localPos.y = -1041.48f;
			m_currentGrid.transform.localPosition = localPos;
		} else {
			Vector3 localPos = m_currentGrid.transform.localPosition;
			mgridLocalPosForAnimation = localPos;
			m_gridStarted = true;
		}
		CacheCurrentGridDetails ();
		StartCoroutine (itemRandomIdleAnimationPlay());
		if (mStarExistForCurrentGrid) {
			StartCoroutine ("starPushAnimationPlay");
		}
	}
	void CacheCurrentGridDetails()
	{
		mCollectibleExistForCurrentGrid = false;
		m_MusselsCells.Clear ();
		for(int i=0;i<m_GridRowCount;i++)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
                if (m_collectiblesLayout != null && m_collectiblesLayout [i, j] != null && m_collectiblesLayout [i, j].COLLECTIBLE_ID != Collectibles.eNone)
                {
                    mCollectibleExistForCurrentGrid = true;
                }

                IngredientBlockers cellBlocker = m_cells [i, j].CELL_BLOCKER;
				IngredientsType ingredientType = m_cells [i, j].CELL_INDEX;
				if (cellBlocker == IngredientBlockers.eBlueberry) {
					mCollectibleExistForCurrentGrid = true;
				}
				if (ingredientType == IngredientsType.eStar) {
					// This flag is never reset here, so it stays set from any earlier grid that
					// had a star.
					mStarExistForCurrentGrid = true;
				}
				if (m_cells [i, j].CELL_BLOCKER == IngredientBlockers.eMussels) {
					m_MusselsCells.Add (m_cells [i, j]);
				}
			}
		}
	}
	private void createPortalCells()
	{
		m_portalCells = null;
		if (RYGridConfigManger.Instance ().IsPortalCellsAvailable ()) {
			GameObject parentPortalCells = new GameObject ("PortalCellsHolder");
			parentPortalCells.transform.SetParent (m_currentGrid.transform);
			// The step between rows 0 and 1 sets the portal asset size; this needs at least two
			// rows.
			float gridUnitWidth = Vector3.Distance (m_gridPositions [0, 0].transform.position, m_gridPositions [1, 0].transform.position);
			m_portalCells = new RYPortal[m_GridRowCount, m_GridColumnCount];
			float rowBase = m_GridColumnCount % 2 != 1 ? (m_GridColumnCount - 1) / 2f : m_GridColumnCount / 2;
			float topy = -(rowBase * (m_baseHeight + m_baseHeight * 0.11098901f));
			float topx = -(m_baseHeight / 2);
			for (int i = 0; i < m_GridRowCount; i++) {
				for (int j = 0; j < m_GridColumnCount; j++) {
					Vector3 p = new Vector3 (topy + (m_baseHeight + m_baseHeight * 0.11098901f) * j, topx - m_baseHeight * 1 * i);
					GameObject g = (GameObject)Instantiate (p_portal, p, p_portal.transform.rotation);
					g.transform.localScale = new Vector3 (m_baseHeight * 1.1098901f / 1.5f, m_baseHeight * 1.1098901f / 1.5f, 1.0f);
					m_portalCells [i, j] = g.GetComponent <RYPortal> ();
					g.transform.SetParent (parentPortalCells.transform);
				}
			}

			RYCellDetails[,] cellDetail = RYGridConfigManger.Instance ().getIntialCellLayoutForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL);
			if (cellDetail != null) {
				// Portals with no detail, or on invalid cells, are set to eNone with id 0.
				for (int i = (m_GridRowCount-1); i >= 0; i--) {
					for (int j = (m_GridColumnCount-1); j >= 0; j--) {
						CellPortalType type = CellPortalType.eNone;
						int id = 0;
						if (m_cells [i, j].CELL_TYPE != CellTypes.eInvalid) {
							RYCellDetails details = cellDetail [i, j];
							if (details != null) {
								type = details.PORTAL_TYPE;
								id = details.PORTAL_ID;
							}
						}
						m_portalCells [i, j].setCellPortal (type, id);
						m_portalCells [i, j].intializeAsset (gridUnitWidth);
						m_portalCells [i, j].setCoOrdinates (i, j);
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the first entry portal found with this id, scanning row by row, or null.
	/// </summary>
	public RYPortal getEntryCellByExitPortalId(int inPortalId)
	{
		RYPortal entryCell = null;
		if (m_portalCells != null) {
			for (int i = 0; i < m_GridRowCount; i++) {
				for (int j = 0; j < m_GridColumnCount; j++) {
					if (m_portalCells[i, j].PORTAL_ID == inPortalId && 
						m_portalCells[i, j].PORTAL_TYPE == CellPortalType.eEntry)
					{
						entryCell = m_portalCells[i, j];
						break;
					}
				}
				if (entryCell != null) {
					break;
				}
			}
		}
		return entryCell;
	}
	public RYPortal getExitCellByEntryPortalId(int inPortalId)
	{
		RYPortal exitCell = null;
		if (m_portalCells != null) {
			for (int i = 0; i < m_GridRowCount; i++) {
				for (int j = 0; j < m_GridColumnCount; j++) {
					if (m_portalCells[i, j].PORTAL_ID == inPortalId && 
						m_portalCells[i, j].PORTAL_TYPE == CellPortalType.eExit)
					{
						exitCell = m_portalCells[i, j];
						break;
					}
				}
				if (exitCell != null) {
					break;
				}
			}
		}
		return exitCell;
	}

	public void SetFadeToBorders(float fadeValue,float inTime, float delayTime)
	{
		for (int i = 0; i < m_TotalBorderRenderer.Length; i++) {
			// Stops any running fade before starting the new one, so fades do not fight.
			m_TotalBorderRenderer [i].transform.DOKill ();
			m_TotalBorderRenderer [i].DOFade (fadeValue, inTime).SetDelay(delayTime);
		}
	}
	public void ChangeGradientAlpha(float value,float inTime)
	{
		// A time of zero clears both sprites straight to transparent and ignores the value passed
		// in.
		if(inTime == 0)
		{
			GradientSprite.DOKill();
			Color myColor = GradientSprite.color;
			myColor.a = 0;
			GradientSprite.color = myColor;
            GradientSpriteChild.color = myColor;
		}
		else
		{
			GradientSprite.DOKill();
			GradientSprite.DOFade(value,inTime);
            GradientSpriteChild.DOFade(value, inTime);
		}
	}
	public void setTopGradientVisiblity(bool value)
	{
		if (mNewTopGradient != null) {
			mNewTopGradient.gameObject.SetActive(value);
		}
	}
	public void ratChatteringSoundSFX()
	{
		// The sound plays at most once per interval; playIntervalSounds counts the interval down.
		if (mRatChatteringTimeRemaining <= 0)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_idle ,false,0f,1f,1f);
			mRatChatteringTimeRemaining = RYConfigManager.SharedInstance().getIntervalTimeForRatChattering ();
		}
	}
#if REPEAT_OF_RYGRIDMANAGER_UPDATE_AND_HINTS
    IEnumerator playIntervalNapkinWaveAnimation()
    {
        yield return new WaitForSeconds(RYTutorialManager.SharedInstance().getTutorialTime());
        // The flag is checked again after each wait because it may change during the delay.
        if(m_canMoveCounterBlockers)
        {
            int cycles = 0;
            if(spawnFungusForNextMove)
            {
                yield return new WaitForSeconds(1.0f);
                if(m_canMoveCounterBlockers)
                {
                    while(cycles < 3)
                    {
                        plantSpawnIndicator.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
                        yield return new WaitForSeconds(1.5f);
                        plantSpawnIndicator.transform.localScale = Vector3.one;
                        yield return new WaitForSeconds(1.0f);
                        cycles++;
                    }
                }
            }
            else
            {
                yield return new WaitForSeconds(4.0f);
                if(m_canMoveCounterBlockers)
                {
                    while(cycles < 3)
                    {
                        m_napkin.SetActive(true);
                        m_napkinAnimating = true;
                        m_napkinScratchAnimation.playAnimation(false);
                        yield return new WaitForSeconds(1.5f);
                        yield return new WaitForSeconds(1.0f);
                        cycles++;
                    }
                }
            }
        }
    }
	IEnumerator playIntervalSounds()
	{
		// Runs every 0.1 s until the game ends. All timers here are counted in 0.1 s steps, and
		// while paused they all freeze.
		while (GRID_PLAY_STATE != GridGamePlayState.eGameOverWon && 
			GRID_PLAY_STATE != GridGamePlayState.eGameOverLost && 
			GRID_PLAY_STATE != GridGamePlayState.eLevelCloseClicked) {
			if(!RYGamePlayer.SharedInstance().isPaused)
			{
				if(mNapkinCounterAttackToggleCounter < 1)
				{
					mWaitForNextNapkinCounterAttack -= 0.1f;
				}
				if (mWaitForNextNapkinCounterAttack <= 0)
				{
					mWaitForNextNapkinCounterAttack = UnityEngine.Random.Range(5f, 7f);
					StartCoroutine("playIntervalNapkinWaveAnimation");
				}

				// When the hint time runs out, at most one tutorial or hint runs, in the priority
				// order below.
				if (m_hintRemainingTime > 0) {
					m_hintRemainingTime -= 0.1f;
					if (m_hintRemainingTime <= 0) {
						m_hintShowing = true;
						m_isComboHintShown = false;
						if (m_gridPositions != null) {
							if (RYTutorialManager.SharedInstance ().checkForTutorialForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, RYGameScene.kNrghammerBoosterTutorial)) {
								playHammerTutorial ();
							} else if (!RYGridConfigManger.Instance ().isBombTutorial () &&
								RYTutorialManager.SharedInstance ().checkForTutorialForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, RYGameScene.kBombBoosterTutorial)) {
								playBombTutorial ();
							} else if (RYTutorialManager.SharedInstance ().checkForTutorialForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, RYGameScene.kTutorialGameEasyHint)) {
								playEasyModeTutorial ();
							} else if (RYUtilities.checkForTutorialMatch3Axis (RYGamePlayer.SharedInstance ().CURRENT_LEVEL)) {
								playMatch3AxisTutorial ();
							} else if (RYGridConfigManger.Instance ().hyper_cube_exists ()) {
								playHyperCubeTutorial ();
							} else {
								playSingleCellPopTutorial ();
							}
						}
					}
				}
				if (mTableClothRemaingTime > 0) {
					mTableClothRemaingTime -= 0.1f;
					if (mTableClothRemaingTime <= 0) {
						mIsTableClothAnimating = true;
						float alpha = UnityEngine.Random.Range (0.7f, 0.85f);
						ChangeGradientAlpha (alpha, 1.25f);
					}

				}
				if (mRatChatteringTimeRemaining >= 0)
					mRatChatteringTimeRemaining -= 0.1f;	
			}
			yield return new WaitForSeconds (0.1f);
		}
		yield return null;
	}
#endif
}
