using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using UnityEngine;
using UnityEngine.UI;


public partial class RYGridManager : MonoBehaviour
{
	public void  createGridBackGround(bool animate)
	{
		// The cell width scales with rows: 0.48 of the view height divided by the row count. For
		// example, with an orthographic size of 5 (view height 10) and 8 rows, a cell is 0.6 high
		// and about 0.666 wide, using the 1.1098901 ratio.
		float ratio  =  1.1098901f;
		float o_size = 2.0f * Camera.main.orthographicSize;
		float total_width     = o_size * Camera.main.aspect;
		
		float width_of_cell = o_size * 0.48f/m_GridRowCount; 

		// using the dimensions finding the actual values 
		m_baseWidth  = width_of_cell * ratio;
		m_baseHeight = width_of_cell;

		// Integer division rounds the center down for odd counts, and even counts give a half
		// step. Example: 7 columns gives a center of 3, and 8 columns gives 3.5.
		float center_column =  ( m_GridColumnCount % 2 != 1 ) ? ( ( m_GridColumnCount - 1)/2.0f) :  (m_GridColumnCount/2);
		float center_row =  ( m_GridRowCount % 2     != 1 ) ? ( ( m_GridRowCount - 1 )/2.0f) :  (m_GridRowCount/2);
		
		float grid_offset_x = -( (center_column ) * ( width_of_cell + width_of_cell *( ratio/10)   ) );
		float grid_offset_y = -( width_of_cell/2   );

		// This puts the background's y at 0.645 of the view height measured from the bottom.
		// Example: a view height of 10 gives y = 1.45.
		float bg_offset_y   = o_size * 0.645f - o_size/2; 
		
		Vector3 position    = new Vector3(-total_width/2,bg_offset_y);
		
		GameObject background_grid                    = Instantiate(m_GridBackground, position, m_GridBackground.transform.rotation);
		SpriteRenderer background_grid_sprite         = background_grid.GetComponent<SpriteRenderer>();
		background_grid_sprite.sprite                 = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		background_grid_sprite.color                  = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		
		
		// Slot 0 holds the main background and slot 1 the top background. Other code reads both
		// slots through this array.
		m_TotalBorderRenderer[0] = background_grid.GetComponent<SpriteRenderer>();
		
		background_grid.transform.localScale          = new Vector3(total_width,o_size * 0.64f,1.0f);
		background_grid.transform.SetParent(      m_currentGridBackground.transform);

		GameObject backGroundGradient                 = Instantiate(m_GridBackground_gradient,position, m_GridBackground_gradient.transform.rotation);
		backGroundGradient.transform.localScale       = new Vector3(total_width * 0.79f,o_size * 0.64f * 0.79f,1.0f);
		backGroundGradient.transform.SetParent(   m_currentGridBackground.transform);
		
		// newHeight is the space left inside the 0.64 band after the rows at 1.11 cell heights
		// each. Both the top background and its gradient use it.
		float newHeight = (o_size * 0.64f - width_of_cell * 1.11f *  m_GridRowCount);
		// This represents the top gradient above the grid I can also make this width less 
		backGroundGradient.GetComponent<SpriteRenderer>().color = 
			RYCellDisplayManager.SharedInstance().getGridOverlayColorByTheme(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));

		GradientSprite = backGroundGradient.GetComponent<SpriteRenderer>();
		
		// Top background for the grid 
		GameObject tGridBackGround    = Instantiate(m_GridBackground_top, position, m_GridBackground_top.transform.rotation);
		background_grid_sprite        = tGridBackGround.GetComponent<SpriteRenderer>();
		background_grid_sprite.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		background_grid_sprite.color  = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));

		
		// Overlay gradient for the top grid background 
		GameObject backGradnet_new                            = Instantiate(m_GridBackground_gradient_top,position, m_GridBackground_top.transform.rotation);
		backGradnet_new.name = "new_gradient";
		mNewTopGradient                                       = backGradnet_new.transform.GetChild(0).GetComponent<SpriteRenderer>();
		backGradnet_new.transform.localScale                  = new Vector3(total_width,newHeight,1.0f);
		backGradnet_new.transform.SetParent(m_currentGridBackground.transform);
		backGradnet_new.transform.GetChild(0).GetComponent<SpriteRenderer>().color = RYCellDisplayManager.SharedInstance().getGridOverlayColorByTheme(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		// The gradient is reparented a second time under the main gradient. The later
		// GetChild(0).GetChild(0) lookup relies on this nesting.
		backGradnet_new.transform.SetParent(backGroundGradient.gameObject.transform);

		m_TotalBorderRenderer[1]                      = tGridBackGround.GetComponent<SpriteRenderer>();
		m_TopGridBackground = tGridBackGround;

		tGridBackGround.transform.localScale          = new Vector3(total_width,     newHeight,           1.0f);
		Vector3 tempPos                               = tGridBackGround.transform.localPosition;
		// z = 1 sets the top background at a different depth from the other grid layers.
		tempPos.z                                     = 1.0f;
		tGridBackGround.transform.localPosition       = tempPos;
		tGridBackGround.transform.SetParent(          m_currentGridBackground.transform);
		
		Vector3 mynewPos = position;
		mynewPos.y = 5.0f;
		mynewPos.x = -1.0f * total_width/2;
		
		// Animated entry starts the background holder far below its rest position, so the entry
		// motion can move it up.
		if(animate)
		{
			Vector3 t = m_currentGridBackground.transform.localPosition;
			t.y = -347.6f;
			m_currentGridBackground.transform.localPosition = t;
		}
		
		GradientSpriteChild                           = GradientSprite.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
	}

	public void gridStartAnimation()
	{
		StartCoroutine(setupGrid());
	}

	public void placeBoosterOverCell(RYCell inCell,int boosterType,IngredientsType inType)
	{
		// The converter is the only booster whose data is built as BoosterData. Every other
		// booster passes its type and length directly. Both paths keep the cell's blocker and its
		// strength.
		if (boosterType == (int)IngredientBoosters.eMultipleIngredientConverter)
		{
			var converterEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableMultipleIngredientConverterEffectPiece();
			converterEffect.StartAnimation(inCell.transform.position);
			BoosterData newBData = new BoosterData((IngredientBoosters)IngredientBoosters.eMultipleIngredientConverter, RYVirtualItemDetailManager.SharedInstance().getBoosterLength((IngredientBoosters)boosterType, inType));
			inCell.changeCellTypeTo(inType,inCell.CELL_BLOCKER,inCell.BLOCKER_STRENGTH,newBData);
			inCell.updateCellDisplay(true);
		}
		else
		{
			inCell.changeCellTypeTo(inType, inCell.CELL_BLOCKER, inCell.BLOCKER_STRENGTH, boosterType, RYVirtualItemDetailManager.SharedInstance().getBoosterLength((IngredientBoosters)boosterType, inType));
			inCell.updateCellDisplay(true);
		}

		// only subclash particles if moving tracks are not moving 
		if(mCurrentTracks.Count == 0)
		{
			RYDustEffect dE = m_piecesMechanism.getAvailableDustEffect();
			dE.startAnimation(inCell.gameObject.transform.position, IngredientsType.eVeggies);

			ingredientMoveEffect(inCell, true);
	     
			RYFlashEffectPiece flashpiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
			flashpiece.StartAnimation(inCell.transform.position);
			 
			RYFireBlast firePiece = m_piecesMechanism.getAvailableBlastPiece();
			firePiece.scales(inCell.gameObject.transform.position);
		}

		// The cell state is saved after the conversion, so the booster becomes part of the initial
		// state.
		saveIntialCellState();
	}
	
	
	private void createSticks()
	{
		createHorizontalSticks();
		createVerticalSticks();
	}

	public bool IsMovingTrackExist()
	{
		// True only when at least one moving track is active.
		bool ret = true;
		if(mCurrentTracks.Count == 0)
		{
			ret = false;
		}
		return ret;
	}

#if REPEAT_OF_RYGRIDMANAGER_SHUFFLE_AND_SPAWN
	/// <summary>
	/// This older spawn path applies the partial layout with honey traversal first, yields one
	/// frame, then spawns cells in batches like cellSpawnAnimation. It stops when
	/// iterationCompleted reaches 1.
	/// </summary>
	IEnumerator newSetOfCellSpawnAnimation()
	{
		 {
			RYCellDetails[,] spawnIdForCells    = spawnIdCalculationWithPartialCellLayout();
			RYGameSceneManager.SharedInstance().mGridManager.setCellLayoutDetails(spawnIdForCells, GameCellTraversalOrder.eCellOrderInHoney);
			RYCellTraversalOrder.SharedIntance().debugLog(spawnIdCalculationWithCurrentGridLayout());
			
			yield return null;
		}
		 
		 
		int max_cells = m_GridRowCount * m_GridColumnCount;
		bool FinishAnimation = false;
		
		List<RYCell> onetext_cell = new List<RYCell>();
		
		// get the current cell 
		RYCell currentCell = RYGameSceneManager.SharedInstance().mGridManager.GetSpawnCellWithProgress();
		while(RYGameSceneManager.SharedInstance().mGridManager.iterationCompleted < 1)
		{
			while(m_piecesMechanism.mCoroutinesRunningForFalling > 0)
			{
				yield return null;
			}
			currentCell = RYGameSceneManager.SharedInstance().mGridManager.GetSpawnCellWithProgress();
	
			if(currentCell == null)
			{
				break;
			}
	    

			if(!RYGameSceneManager.SharedInstance().isGameLevelOpen || RYGameSceneManager.SharedInstance().isLevelEnding)
			{
				bailObjectMechanism();
				break;
			}

			IngredientsType cellType = IngredientsType.eFruits;
			cellType = IngredientsType.eBlancingEntity;
			
			RYCell cell = m_cells[currentCell.X,currentCell.Y].GetComponent<RYCell>();

			if(cell.CELL_TYPE != CellTypes.eInvalid)
			{
				RYGameManager.SharedInstance().putHomogeniousCellLayout(cell.CELL_INDEX);
				cell.changeCellTypeTo(cellType,IngredientBlockers.eNone,0);
				onetext_cell.Add(cell);
				
				// Unlike cellSpawnAnimation, the last batch is flushed here once
				// iterationCompleted reaches 1.
				if( (onetext_cell.Count == (int)(RYGameSceneManager.SharedInstance().testCellCount ) ) 
				    || (RYGameSceneManager.SharedInstance().iterationCompleted >=1  && onetext_cell.Count > 0))
				{
					AudioManager.SharedInstance().PlaySound(AudioManager.sfx_iceBlockPopUp.name);
					
					foreach(RYCell c in onetext_cell)
					{
						c.changeSortingOrder(10);
					}
					float mGridRepeatTimerTest = 0.02f;
					yield return new WaitForSeconds(mGridRepeatTimerTest);
					foreach(RYCell c in onetext_cell)
					{
						c.updateCellDisplay(true);
					}
					
				}

    		}

		}
		
		FinishAnimation = true;
		// Both spawn coroutines mark that no animation is running, even when they exit early
		// through the bail path.
		mCurrentCoroutineAnimation = NoAnimationRunning;
		
	}
#endif

	/// <summary>
	/// Copies the live grid into detail records, then marks every empty cell as a spawn entity with
	/// a bottom-up id.
	/// </summary>
	RYCellDetails[,] spawnIdCalculationWhenCellLayoutIsNull()
	{
		RYCellDetails[,]  details_cells = new RYCellDetails[m_GridRowCount,m_GridColumnCount];

		for(int i = 0; i < m_GridRowCount; i++)
		{
			for(int j = 0; j < m_GridColumnCount; j++)
			{
				RYCell my_cell = m_cells[i, j];
				details_cells[i,j] = new RYCellDetails();
				details_cells[i,j].changeCellTypeTo(my_cell.CELL_INDEX, my_cell.CELL_BLOCKER, my_cell.BLOCKER_STRENGTH,null);
				details_cells[i,j].SetCellInValid(my_cell.CELL_TYPE == CellTypes.eInvalid);
				details_cells[i,j].setCoOrdinatesOfCell(my_cell.X,my_cell.Y);
			}
		}

		// CELL SPAWN POINT SET WITH HONEY INDEX CONSIDERATION 
		int honeyCellPos = 0;

		for(int i=m_GridRowCount-1;i>=0;i--)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
				if(m_cells[i,j].CELL_TYPE == CellTypes.eEmpty)
				{
					honeyCellPos++;
					// This test is always true inside the eNone branch, since a cell of type eNone
					// cannot also be eInvalid.
					if(m_cells[i,j].CELL_TYPE != Almevia.CellTypes.eInvalid)
					{
						details_cells[i,j].changeCellTypeTo(IngredientsType.eBlancingEntity,Almevia.IngredientBlockers.eNone,0,null);
						details_cells[i,j].SPAWN_ID = honeyCellPos - 1;
					}
				}
			}
		}

		return details_cells;
	}

	/// <summary>
	/// easyDistribution/finalLayout is read here, but the layout below comes from the level's
	/// initial cell layout either way.
	/// </summary>
	RYCellDetails[,] spawnIdCalculationWithPartialCellLayout()
	{
		bool isMobileTestSessionStartedLastTime = RYGridConfigManger.Instance().overrideWithEasyDistribution() &&
		                                          RYGridConfigManger.Instance().CanLoadFinalLayout();
		
		RYCellDetails[,]  oldCell = new RYCellDetails[m_GridRowCount,m_GridColumnCount];

		for(int i = 0; i < m_GridRowCount; i++)
		{
			for(int j = 0; j < m_GridColumnCount; j++)
			{
				RYCell my_cell = m_cells[i, j];
				oldCell[i,j] = new RYCellDetails();
				oldCell[i,j].changeCellTypeTo(my_cell.CELL_INDEX, my_cell.CELL_BLOCKER, my_cell.BLOCKER_STRENGTH,null);
				oldCell[i,j].SetCellInValid(my_cell.CELL_TYPE == CellTypes.eInvalid);
				oldCell[i,j].setCoOrdinatesOfCell(my_cell.X,my_cell.Y);
			}
		}

		RYCellDetails[,] details_cells =
			RYGridConfigManger.Instance().getIntialCellLayoutForLevel( RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		
		// CELL SPAWN POINT SET WITH HONEY INDEX CONSIDERATION 
		int honeyCellPos = 0;

		for(int i=m_GridRowCount-1;i>=0;i--)
		{
			for(int j=0;j<m_GridColumnCount;j++)
			{
				if(m_cells[i,j].CELL_TYPE == CellTypes.eEmpty)
				{
					RYCellDetails cellLayout = details_cells[i, j];
					if(m_cells[i,j].CELL_TYPE != Almevia.CellTypes.eInvalid && cellLayout == null)
					{
						oldCell[i,j].changeCellTypeTo(IngredientsType.eBlancingEntity,Almevia.IngredientBlockers.eNone,0,null);
						oldCell[i,j].SPAWN_ID = honeyCellPos;
						honeyCellPos++;
					}
				}
			}
		}

		return oldCell;
	}
    
	
#if REPEAT_OF_RYGRIDMANAGER_SETUP_GRID
	IEnumerator cellSpawnAnimation()
	{

		                int max_cells = m_GridRowCount * m_GridColumnCount;
        		        bool FinishAnimation = false;

        		        List<RYCell> onetext_cell = new List<RYCell>();
        		        // get the current cell 
        		        RYCell currentCell = RYGameSceneManager.SharedInstance().mGridManager.GetSpawnCellWithProgress();
        		         
        		        int cellCount = 0; 
        		     
        		        DebugCheat debugCheat = RYGameSceneManager.SharedInstance().debugCheatObject;
		        
        		        while(RYGameSceneManager.SharedInstance().iterationCompleted < 1)
        		        {
        		            while(m_piecesMechanism.mCoroutinesRunningForFalling > 0)
        		            {
        		                yield return null;
        		            }
        		            
						  // progress is 1 then stop the loopm fi progress is not 1 
						  // then spawn the remaining next inremental queue list 
						  if(RYGameSceneManager.SharedInstance().iterationCompleted >= 1)
						  {
							  currentCell = null;
						  }
        		            else
        		            {
							// provide the next incremental queue list 
							RYGameSceneManager.SharedInstance().FillInCellSpawnOrderQueueWithNext();
        		            currentCell = RYGameSceneManager.SharedInstance().mGridManager.GetSpawnCellWithProgress();
        		            }
        		            
        		            if(currentCell == null)
        		            {
        		                break;
        		            }

        		            if(!RYGameSceneManager.SharedInstance().isGameLevelOpen || RYGameSceneManager.SharedInstance().isLevelEnding)
        		            {
        		                bailObjectMechanism();
        		                break;
        		            }

        		            IngredientsType cellType = IngredientsType.eFruits;
        		           cellType = IngredientsType.eBlancingEntity;

        		            if(m_cells[currentCell.X,currentCell.Y].CELL_TYPE != CellTypes.eInvalid)
        		            {
RYGameManager.SharedInstance().putHomogeniousCellLayout(m_cells[currentCell.X,currentCell.Y].CELL_INDEX);
        		                m_cells[currentCell.X,currentCell.Y].changeCellTypeTo(cellType,IngredientBlockers.eNone,0);
        		                onetext_cell.Add(m_cells[currentCell.X,currentCell.Y].GetComponent<RYCell>());

        		                // A batch is flushed when it reaches testCellCount cells, or once
        		                // the stacked rounds layout holds at least rows*columns entries,
        		                // so a short final batch still shows. Cells are never removed from
        		                // the list, so a later flush redraws every cell added so far.
        		                if(onetext_cell.Count == (int)(RYGameSceneManager.SharedInstance().testCellCount ) 
        		                   || (max_cells <= mStackedRoundsLayout.Count && onetext_cell.Count > 0))
        		                {
        		                    AudioManager.SharedInstance().PlaySound(AudioManager.sfx_iceBlockPopUp.name);
        		                     
        		                    foreach(RYCell c in onetext_cell)
        		                    {
        		                        c.changeSortingOrder(10);
        		                    }
        		                    float mGridRepeatTimerTest = 0.02f;

        		                    // Sorting order 10 is set before the 0.02 second wait so the
        		                    // batch already draws in front when its display refreshes
        		                    // after the wait.
        		                    yield return new WaitForSeconds(mGridRepeatTimerTest);

        		                    foreach(RYCell c in onetext_cell)
        		                    {
        		                        c.updateCellDisplay(true);
        		                    }
        		                    // mCellsSpawned counts flushed batches, not single cells.
        		                    debugCheat.mCellsSpawned = debugCheat.mCellsSpawned + 1 ;
        		                }

        		            }
        		        }
        		         
	        
		FinishAnimation = true;
		mCurrentCoroutineAnimation = NoAnimationRunning;
	}
#endif
	
    
           public RYCell GetNextSpawnPointCell(IngredientBlockers blck)
          {
              if (blck == IngredientBlockers.eBread)
              {
                   // The index starts at -1 after caching, so the first call lands on index 0.
                   // With an empty list the modulo throws, so this needs at least one bread spawn
                   // point cached.
                   mCurrentBreadSpawnPointIndex = (mCurrentBreadSpawnPointIndex + 1) % mBreadSpawnPoints.Count;
                   int lStartCellIndex          = mCurrentBreadSpawnPointIndex;
          
                   bool lbFindCurrCell          = true;
                   // The search walks the ring forward from the new index, skipping cells that
                   // already hold bread. It stops at the first free cell or after one full lap. If
                   // every point holds bread, it returns the start point anyway. Example: with 3
                   // points, index 1 occupied and 2 free, the call returns point 2.
                   do
                   {
                       if (mBreadSpawnPoints[lStartCellIndex].CELL_BLOCKER == IngredientBlockers.eBread)
                       {
                           lbFindCurrCell = false;
                           lStartCellIndex = (lStartCellIndex + 1) % mBreadSpawnPoints.Count;
                       }
                       else
                       {
                           lbFindCurrCell = true;
                       }
          
          
                   } while (!lbFindCurrCell && lStartCellIndex != mCurrentBreadSpawnPointIndex);
          
                   mCurrentBreadSpawnPointIndex = lStartCellIndex;
                   return mBreadSpawnPoints[lStartCellIndex];
              }
              else if (blck == IngredientBlockers.ePopCorn)
              {
                   // The same round-robin search as bread, over the popcorn spawn list. An empty
                   // list throws on the modulo.
                   mCurrentPopCornSpawnPointIndex = (mCurrentPopCornSpawnPointIndex +
                                                     1) % mPopCornSpawnPoints.Count;
          
                   int lStartPopCornCellIndex = mCurrentPopCornSpawnPointIndex;
                   bool lbFindCurrPopCornCell = true;
                   do
                   {
                       if (mPopCornSpawnPoints[lStartPopCornCellIndex].CELL_BLOCKER ==
                           IngredientBlockers.ePopCorn)
                       {
                           lbFindCurrPopCornCell = false;
                           lStartPopCornCellIndex = (lStartPopCornCellIndex + 1) %
                                                    mPopCornSpawnPoints.Count;
                       }
                       else
                       {
                           lbFindCurrPopCornCell = true;
                       }
          
          
                   } while (!lbFindCurrPopCornCell && lStartPopCornCellIndex != mCurrentPopCornSpawnPointIndex);
          
                   mCurrentPopCornSpawnPointIndex = lStartPopCornCellIndex;
                   return mPopCornSpawnPoints[lStartPopCornCellIndex];
              }
              
              // Any other blocker type has no spawn points, so callers get null.
              return null;
          }
          
          /// <summary>
          /// Rebuilds both spawn lists in row-major order and resets both cursors to -1, so the
          /// next pick starts from the first cached point. Invalid cells are never cached.
          /// </summary>
          private void CacheSpawnPointsForBreadAndPopCorn()
          {
              mCurrentBreadSpawnPointIndex = -1;
              mCurrentPopCornSpawnPointIndex = -1;
          
              mBreadSpawnPoints = new List<RYCell>();
              mPopCornSpawnPoints = new List<RYCell>();
          
              for (int i = 0; i < m_GridRowCount; i++)
              {
                  for (int j = 0; j < m_GridColumnCount; j++)
                  {
                      if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                      {
                          if (m_cells[i, j].SPAWN_TYPE == IngredientBlockers.eBread)
                          {
                              mBreadSpawnPoints.Add(m_cells[i, j]);
                          }
                          else if (m_cells[i, j].SPAWN_TYPE == IngredientBlockers.ePopCorn)
                          {
                              mPopCornSpawnPoints.Add(m_cells[i, j]);
                          }
                      }
                  }
              }
          }
          public void resetSortingOrderForCells()
          {
              for(int i=0;i<m_GridRowCount;i++)
              {
                  for(int j=0;j<m_GridColumnCount;j++)
                  {
                      m_cells[i,j].changeSortingOrder(18);
                  }
              }
          }
          private void resetAllNapkins()
          {
              if(mCollectibleExistForCurrentGrid)
              {
                  for(int i=0;i<m_GridRowCount;i++)
                  {
                      for(int j=0;j<m_GridColumnCount;j++)
                      {
                          if(m_collectiblesLayout != null && m_collectiblesLayout[i,j] != null && m_collectiblesLayout[i,j].COLLECTIBLE_ID != Collectibles.eNone)
                          {
                              m_collectiblesLayout[i,j].resetNapkinAlpha();
                          }
                      }
                  }
              }
          }
          
          public void createCellsOrtho()
          {
              for(int i=0;i<m_GridRowCount;i++)
              {
                  for(int j=0;j<m_GridColumnCount;j++)
                  {
                      // Cells are half the scale of their grid position markers and are placed at
                      // the same world position.
                      GameObject cell    = Instantiate(m_cellUnit);
                      
                      m_cells[i,j]       = cell.GetComponent<RYCell>();  

                      m_cells[i,j].IntializeTMP();

                      cell.GetComponent<RYCell>().setCoOrdinatesOfCell(i,j);
                      // The replace covers the whole name, so it just puts "t" in front.
                      cell.name = cell.name.Replace(cell.name, "t" + cell.name);
                      cell.GetComponent<RYCell>().changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone,0,null);
                      
                      cell.GetComponent<RYCell>().updateCellDisplay(true);

                      Vector3 v = m_gridPositions[i,j].transform.localScale;
                      v *= 0.5f;
                      cell.transform.localScale = v;

                      cell.transform.position   = m_gridPositions[i,j].transform.position;
                      cell.transform.SetParent(mCellHolder.transform);

                      m_cells[i,j].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                      
                      // Records the world position of cell (0,0) as the grid's reference point.
                      if(i == 0 && j == 0)
                      {
                          m_firstCellPosition = m_cells[0, 0].transform.position;
                      }

                  }
              }
          }
          
          public void animateNapkins(List<RYCell> match)
          {
              if(mCollectibleExistForCurrentGrid && m_collectiblesLayout != null)
              {
                  for(int i=0;i<m_GridRowCount;i++)
                  {
                      for(int j=0;j<m_GridColumnCount;j++)
                      {
                          // Only matches longer than two cells affect napkins. A collectible
                          // inside the match animates, and every other collectible fades.
                          if(m_collectiblesLayout[i,j] != null && match.Count > 2)
                          {
                              bool canAnimate = true;
                              for(int k=0;k<match.Count;k++)
                              {
                                  var _matchCollect = match[k];
                                  // The collectible for each matched cell is compared by reference
                                  // with the one at (i,j), so a single collectible that spans
                                  // several cells is treated as part of the match.
                                  if(m_collectiblesLayout[_matchCollect.X,_matchCollect.Y] == m_collectiblesLayout[i,j])
                                  {
                                      canAnimate = false;
                                      break;
                                  }
                              }
                              if(m_collectiblesLayout[i,j].COLLECTIBLE_ID != Collectibles.eNone && canAnimate == false)
                              {
                                  m_collectiblesLayout[i,j].animateCollectible();
                              }
                              else
                              {
                                  m_collectiblesLayout[i,j].fadeCollectible();
                              }
                          }
                      }
                  }
              }
          }
          
          private int totalCollectibleInTheMatch(List<RYCell> match)
          {
              RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
              int nCount = 0;
              for(int i=0;i<match.Count;i++)
              {
                  Collectibles type = gridManager.getCollectibleInTheCell(match[i]);
                  if(type != Collectibles.eNone)
                  {
                      nCount++;
                  }
              }
              return nCount;
          }
          
          /// <summary>
          /// Keeps the first match with the most collectibles. If no match has any, an empty list
          /// is returned rather than null.
          /// </summary>
          private List<RYCell> gettheMatchWithNapkin(List<List<RYCell>> matches)
          {
              List<RYCell> retMatch = new List<RYCell>();
              int totalNapkins      = 0;
              for(int i=0;i<matches.Count;i++)
              {
                  int napkins = totalCollectibleInTheMatch(matches[i]);
                  if(napkins > totalNapkins)
                  {
                      totalNapkins = napkins;
                      retMatch = matches[i];
                  }
              }
              return retMatch;
          }
          
          public void stopAllCollectibleAnimation()
          {
              if(mCollectibleExistForCurrentGrid && m_collectiblesLayout != null)
              {
                  for(int i=0;i<m_GridRowCount;i++)
                  {
                      for(int j=0;j<m_GridColumnCount;j++)
                      {
                          if(m_collectiblesLayout[i,j] != null && m_collectiblesLayout[i,j].COLLECTIBLE_ID != Collectibles.eNone)
                          {
                              m_collectiblesLayout[i,j].stopTween();
                          }
                      }
                  }
              }
          }
          
          public void animateAllCollectibles()
          {
              if(mCollectibleExistForCurrentGrid && m_collectiblesLayout != null)
              {
                  for(int i=0;i<m_GridRowCount;i++)
                  {
                      for(int j=0;j<m_GridColumnCount;j++)
                      {
                          if(m_collectiblesLayout[i,j] != null && m_collectiblesLayout[i,j].COLLECTIBLE_ID != Collectibles.eNone)
                          {
                              m_collectiblesLayout[i,j].animateCollectibleOnce(2);
                          }
                      }
                  }
              }
          }
       private List<RYCell> getMatchOf3WithNapkin(List<RYCell> match)
          {
              List<RYCell> retMatch = new List<RYCell>();
              // A match of three cells or fewer is returned as it is, including an empty one.
              if(match.Count<=3)
              {
                  retMatch = match;
              }
              else
              {
                  // The code scans three-cell windows from the end of the match backwards and
                  // keeps the first window with any collectible. For example, with 5 cells it
                  // tries indices 4,3,2 first, then 3,2,1, then 2,1,0. If no window has a
                  // collectible, the result is empty.
                  for(int i=1;i<=match.Count-2;i++)
                  {
                      int index1  = match.Count - i;
                      int index2  = match.Count - (i+1);
                      int index3  = match.Count - (i+2);
                      if(getCollectibleInTheCell(match[index1]) != Collectibles.eNone || getCollectibleInTheCell(match[index2]) != Collectibles.eNone  || getCollectibleInTheCell(match[index3]) != Collectibles.eNone)
                      {

                          retMatch.Add(match[index1]);
                          retMatch.Add(match[index2]);
                          retMatch.Add(match[index3]);

                          break;
                      }
                  }
              }
              return retMatch;
          }
          
          /// <summary>
          /// Hint priority works like this. Level 4 first prefers a three-cell window with a
          /// napkin. Next comes any possible match of three or more in ingredient order, or the
          /// longest match when long-match hints are set. Levels 2, 3, 5 and 6 then retry with all
          /// ingredients, because their first pass was limited to a reduced ingredient set. The
          /// result is empty when nothing is found.
          /// </summary>
          private  List<RYCell> getHint()
          {
              List<RYCell> targetCells = new List<RYCell>();
              IngredientsType[] arrIngredientsTypes;
              // Levels 2 and 5 widen to all ingredients while any recipe goal still has a count
              // above 0. Otherwise level 2 hints only veggies.
              if(RYGamePlayer.SharedInstance().CURRENT_LEVEL==2 || RYGamePlayer.SharedInstance().CURRENT_LEVEL==5)
              {
                  List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
                  bool isRecipeGoal = false;
                  for(int i=0;i<goalDetails.Count;i++)
                  {
                      if(goalDetails[i].GOAL_TYPE == GoalType.eRecipe && goalDetails[i].COUNT > 0)
                      {
                          isRecipeGoal = true;
                          break;
                      }
                  }
                  if(isRecipeGoal)
                  {
                      arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eVeggies,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts};
                  }
                  else
                  {
                      if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2)
                      {
                          arrIngredientsTypes = new IngredientsType[]{IngredientsType.eVeggies};
                      }
                      else
                      {
                          arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eVeggies,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts};
                      }
                  }
              }
              else if(RYGamePlayer.SharedInstance().CURRENT_LEVEL==6)
              {
                  arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits};
              }
              else if(RYGamePlayer.SharedInstance().CURRENT_LEVEL==3)
              {
                  arrIngredientsTypes = new IngredientsType[]{IngredientsType.eVeggies};
              }
              else
              {
                  arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eVeggies,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts};
              }
              List<IngredientsType> arrNapkinPriority = new List<IngredientsType>();
              bool canProceed = false;
          
              // matches with napkins
              if(RYGamePlayer.SharedInstance().CURRENT_LEVEL == 4)
              {
                  for(int j=0;j<arrIngredientsTypes.Length;j++)
                  {
                      List<List<RYCell>> allPossibleMatches = RYBOT.SharedInstance().getAllPossibleMatches(arrIngredientsTypes[j]);
          
                      if(allPossibleMatches != null)
                      {
                          List<RYCell> napkinMatch =  gettheMatchWithNapkin(allPossibleMatches);
                          napkinMatch              =  getMatchOf3WithNapkin(napkinMatch);
                          if(napkinMatch != null && napkinMatch.Count > 2)
                          {
                              canProceed = true;
                              targetCells     = napkinMatch;
                          }
                      }
                      if(canProceed)
                      {
                          break;
                      }
                  }
              }
              if(!canProceed)
              {
                  for(int j=0;j<arrIngredientsTypes.Length;j++)
                  {
                      List<List<RYCell>> allPossibleMatches = RYBOT.SharedInstance().getAllPossibleMatches(arrIngredientsTypes[j]);
                      if(allPossibleMatches != null)
                      {
                          for(int i=0;i<allPossibleMatches.Count;i++)
                          {
                              List<RYCell> match = allPossibleMatches[i];
                              if(match != null && match.Count > 2)
                              {
                                  // In long-match mode canProceed stays false, so every ingredient
                                  // is scanned and the overall longest match wins. That also runs
                                  // the fallback pass, which can replace the longest match with
                                  // the first match it finds on levels 2, 3, 5 and 6.
                                  if(RYGridConfigManger.Instance().LongMatchHintRequired())
                                  {
                                      if(match.Count > targetCells.Count)
                                      {
                                          targetCells = match;
                                      }
                                  }
                                  else
                                  {
                                      canProceed =  true;
                                      targetCells= match;
                                      break;
                                  }
                              }
                          }
                      }
                      if(canProceed)
                      {
                          break;
                      }
                  }
              }
              if(!canProceed)
              {
                  if( RYGamePlayer.SharedInstance().CURRENT_LEVEL==2 ||
                      RYGamePlayer.SharedInstance().CURRENT_LEVEL==3 ||
                      RYGamePlayer.SharedInstance().CURRENT_LEVEL==5 || RYGamePlayer.SharedInstance().CURRENT_LEVEL==6)
                  {
                      if(RYGamePlayer.SharedInstance().CURRENT_LEVEL==2)
                      {
                          // Level 2 moves veggies to the end here, so the fallback prefers other
                          // ingredients.
                          arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts,IngredientsType.eVeggies};
                      }
                      else
                      {
                          arrIngredientsTypes = new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eVeggies,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts};
                      }
                      for(int j=0;j<arrIngredientsTypes.Length;j++)
                      {
                          List<List<RYCell>> allPossibleMatches = RYBOT.SharedInstance().getAllPossibleMatches(arrIngredientsTypes[j]);
                          if(allPossibleMatches != null)
                          {
                              for(int i=0;i<allPossibleMatches.Count;i++)
                              {
                                  List<RYCell> match = allPossibleMatches[i];
                                  if(match != null && match.Count > 2)
                                  {
                                      canProceed =  true;
                                      targetCells= match;
                                      break;
                                  }
                              }
                          }
                          if(canProceed)
                          {
                              break;
                          }
                      }
                  }
              }
              return targetCells;
          }
          
          private bool isMatchAvailable()
          {
              bool retValue = false;
              IngredientsType[] arrIngredientsTypes =  new IngredientsType[]{IngredientsType.eFruits,IngredientsType.eVeggies,IngredientsType.eSpices,IngredientsType.eMeat,IngredientsType.eMilkProducts};
              for(int i=0;i<m_GridRowCount;i++)
              {
                  for(int j=0;j<m_GridColumnCount;j++)
                  {

                      // A normal ingredient counts as matchable when at least two of its
                      // neighbours share its ingredient, are normal cells, and are not cut off
                      // from it by a stick. The two neighbours do not have to lie in a line.
                      if(RYGamePlayer.SharedInstance().IsValidIngredient(m_cells[i,j].CELL_INDEX) && m_cells[i,j].CELL_TYPE == CellTypes.eNormal)
                      {
                          // Fewer than two neighbours can never give the count of two this check
                          // needs.
                          List<RYCell> adjacentIngs = getAdjacentCells(m_cells[i,j]);
                          int count = 0;
                          if(adjacentIngs != null && adjacentIngs.Count > 1)
                          {
                              for(int k=0;k<adjacentIngs.Count;k++)
                              {
                                  if(adjacentIngs[k].CELL_INDEX == m_cells[i,j].CELL_INDEX && adjacentIngs[k].CELL_TYPE == CellTypes.eNormal)
                                  {
                                      if(!isSticksBlockingMatch(adjacentIngs[k], m_cells[i,j]))
                                      {
                                          count ++;
                                          if(count > 1)
                                          {
                                              // Setting i and j to their limits, together with the
                                              // break, ends all three loops once a match is found.
                                              i                = m_GridRowCount;
                                              j                = m_GridColumnCount;
                                              retValue         = true;
                                              break;
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
              return retValue;
          }
          
          public void createVerticalSticks()
          {
              mVerticalStickHolder = new GameObject(VERTICAL_STICK_HOLDER_NAME);
    
              mVerticalStickHolder.transform.SetParent(m_currentGrid.transform);
    
              // There is one more stick column than cell columns, so sticks can sit on both outer
              // edges.
              m_verticalSticks = new RYStickUnit[m_GridRowCount, m_GridColumnCount + 1];
              /* Mathematics for the vertical sticks below */
              float center_pt_row     = ( m_GridColumnCount % 2 != 1 ) ? ( ( m_GridColumnCount - 1)/2.0f) : (m_GridColumnCount/2);
              // The x alignment uses height with the 1.11/10 spacing, matching the background's
              // cell spacing.
              float ptalign_x         = -( (center_pt_row ) * ( m_baseHeight + m_baseHeight *(1.11f/10) ) );
              float ptalign_y         = -( m_baseHeight/2   );
              int[,] gridSideBlockers = RYGridConfigManger.Instance().getTheVerticalStickForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
              float layOccscale       = m_baseHeight * 1.01f * 0.53030306f;
              if(gridSideBlockers != null)
              {
                  for(int i=0;i<m_GridRowCount;i++)
                  {
                      for(int j=0;j<m_GridColumnCount + 1;j++)
                      {
                          if(gridSideBlockers[i,j] != RYLevelConstants.STICK_NONE)
                          {
                              // Each stick sits half a cell width to the left of its column, so
                              // index j marks the left edge of cell j.
                              float pos_x     = ptalign_x + m_baseWidth * j - m_baseWidth / 2;
                              float pos_y     = ptalign_y - m_baseHeight * 1 * i;
                              Vector3 initPos =  new Vector3(pos_x, pos_y, 0);
                              GameObject obj  = Instantiate(p_verstick, initPos, m_GridBaseUnitOrth.transform.rotation);
                              obj.name        = "vertical"+i+j;
                              obj.transform.localScale = new Vector3(m_baseHeight * 1.01f * 0.53030306f, m_baseHeight * 1.01f * 0.53030306f,1.0f);
                              m_verticalSticks[i, j] = obj.GetComponent<RYStickUnit>();
                              m_verticalSticks[i, j].initializeStick(SideBlockers.eWood,gridSideBlockers[i,j]);
                              obj.transform.SetParent(mVerticalStickHolder.transform);
                          }
                          else
                          {
                              // Positions without a stick are set to null. If the level has no
                              // stick data, the array is left all null.
                              m_verticalSticks[i, j]  = null;
                          }
                      }
                  }
              }
          }

        private void updateMatchedCellsAndBoosterAffectedCellsCount()
        {  
          var inType = new List<IngredientsType>();
          inType.Add(IngredientsType.eFruits);
          inType.Add(IngredientsType.eSpices);
          inType.Add(IngredientsType.eMeat);
          inType.Add(IngredientsType.eMilkProducts);
          inType.Add(IngredientsType.eVeggies);

          // Both count arrays are cleared for indices 0 to 5. This assumes each array holds at
          // least six entries.
          for(int i=0;i<6;i++)
          {
              mBoosterAffectCellsCount[i] = 0;
              mMatchedCellsCountByIngredientType[i] = 0;
          }
          for(int i=0;i<inType.Count;i++)
          {
              var inTypeIndex = (int)inType[i];
              // The bounds checks skip any ingredient whose enum value lies outside the arrays, so
              // its count is left at 0.
              if(inTypeIndex < mBoosterAffectCellsCount.Length)
              {
                  mBoosterAffectCellsCount[inTypeIndex] = totalCellsBoosterAffectedCellsByType(inType[i]);
              }
              int matchCount = 0;
              if(m_matchedCells != null)
              {
                  for(int j=0;j<m_matchedCells.Count;j++)
                  {
                      if(m_matchedCells[j].CELL_INDEX == inType[i])
                      {
                          matchCount++;
                      }
                  }
              }
              if(inTypeIndex < mMatchedCellsCountByIngredientType.Length)
              {
                  mMatchedCellsCountByIngredientType[inTypeIndex] = matchCount;
              }

          }
      }
      /// <summary>
      /// Returns 0 for types outside the array. The values are the snapshot from the last count
      /// update, not live counts.
      /// </summary>
      public int totalCellsAffectedByBooster(IngredientsType type)
      {
          int ret = 0;
          int _type = (int)type;
          if(_type < mBoosterAffectCellsCount.Length)
          {
              ret = mBoosterAffectCellsCount[_type];
          }
          return ret;
      }
      public int totalCellsOfTypeInMatch(IngredientsType type)
      {
          int ret = 0;
          int _type = (int)type;
          if(_type < mMatchedCellsCountByIngredientType.Length)
          {
              ret = mMatchedCellsCountByIngredientType[_type];
          }
          return ret;
      }
      private int totalCellsBoosterAffectedCellsByType(IngredientsType type)
      {
          int ret = 0;
          if(m_boosterSelectedCells != null)
          {
              for(int i=0;i<m_boosterSelectedCells.Count;i++)
              {
                  // Glaze cells are not counted as booster-affected, even when their ingredient
                  // matches.
                  if(m_boosterSelectedCells[i].CELL_INDEX == type && m_boosterSelectedCells[i].CELL_TYPE != CellTypes.eGlaze)
                  {
                      ret++;
                  }
              }
          }
          return ret;
      }
      /// <summary>
      /// Linear scan. The blocker lists are short.
      /// </summary>
      private bool isUnshakableBlocker(IngredientBlockers inblocker)
      {
          bool retValue = false;
          for(int i=0;i<mUnshakableBlockers.Length;i++)
          {
              if(inblocker == mUnshakableBlockers[i])
              {
                  retValue = true;
                  break;
              }
          }
          return retValue;
      }
      
      
      private bool isBlockerRequiresCircularSelection(IngredientBlockers inblocker)
      {
          bool retValue = false;
          
          for(int i=0;i<mBlockerReqCircularSelectionAnim.Length;i++)
          {
              if(inblocker == mBlockerReqCircularSelectionAnim[i])
              {
                  retValue = true;
                  break;
              }
          }
          
          return retValue;
      }

}
