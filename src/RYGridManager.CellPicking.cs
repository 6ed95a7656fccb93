/*
 * Picks grid cells for special pieces: where a color eater spawns, where an oil spill lands, and
 * where a booster or custom booster is placed. Each picker first builds a list of acceptable
 * ingredient types: the given type, or five ingredient types when eNone is passed. It then gathers
 * islands and possible matches from RYBOT and walks a numbered strategy ladder, starting from a
 * step chosen by player behaviour or level state. A step that finds nothing hands over to the
 * next, and the ladder stops at the first cell found or after step 3, so null can come back. The
 * booster pickers retry once with eNone when a specific type leaves no candidates, and
 * isASpawnPointForBlockers keeps bread and popcorn spawn cells out of cellToPlaceBooster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
public partial class RYGridManager : MonoBehaviour
{
	#region Get Cell Methods

	/// <summary>
	/// Returns a cell for a color eater, or null. Type1 and any unlisted behaviour start at
	/// strategy 0, and Type2 starts at 2. Strategy 0 takes the first normal cell of an accepted
	/// type that already holds a booster not in avoidTheseBoosters. Strategy 1 takes the middle of
	/// the longest possible match. Strategy 2 takes the middle of the smallest island of size 1 to
	/// 3 that has no booster. Strategy 3 picks at random among normal cells of an accepted type.
	/// </summary>
	private RYCell getCellToSpawnColorEater(IngredientsType type, List<RYCell> avoidTheseCells, List<IngredientBoosters> avoidTheseBoosters) {
		RYCell tCellObj = null;
		int tStrategy = 0;
		switch (RYGridConfigManger.Instance().getPlayerCurrentBehaviourType())
		{
			case PlayerBehaviourType.Type1:
				tStrategy = 0;
				break;
			case PlayerBehaviourType.Type2:
				tStrategy = 2;
				break;

			default:
				tStrategy = 0;
				break;
		}

		// With eNone all five ingredient types are accepted; strategies 0 and 3 test CELL_INDEX
		// against this list with Contains.
		List<IngredientsType> tArrAcceptableTypes = new List<IngredientsType>();
		if (type != IngredientsType.eNone)
		{
			tArrAcceptableTypes.Add(type);
		}
		else 
		{
			tArrAcceptableTypes.Add(IngredientsType.eSpices);
			tArrAcceptableTypes.Add(IngredientsType.eFruits);
			tArrAcceptableTypes.Add(IngredientsType.eMeat);
			tArrAcceptableTypes.Add(IngredientsType.eMilkProducts);
			tArrAcceptableTypes.Add(IngredientsType.eVeggies);
		}

		// Islands for strategy 2 are gathered up front on every call; with eNone the islands of
		// all five types are concatenated, so the list mixes types.
		List<List<RYCell>> tMapCells = new List<List<RYCell>>();
		IngredientsType[] tTypes = { IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts };
		if (type != IngredientsType.eNone)
		{
			tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(type));
		}
		else
		{
			for (int i = 0; i < tTypes.Length; i++)
			{
				tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(tTypes[i]));
			}
		}


		// Possible matches for strategy 1 are merged across types in the same way.
		List<List<RYCell>> tMatchesCells = new List<List<RYCell>>();
		if (type != IngredientsType.eNone)
		{
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(type));
		}
		else 
		{
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eFruits));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eVeggies));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMeat));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMilkProducts));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eSpices));
		}

		// Each pass runs one strategy. A failed pass moves tStrategy up by one, and the loop ends
		// on the first cell found or once tStrategy reaches 4, which leaves null.
		do {
			bool tIsSuccess = false;
			switch (tStrategy)
			{
				case 0:
				{
					for (int i = 0; i < m_GridRowCount; i++)
					{
						for (int j = 0; j < m_GridColumnCount; j++)
						{
							// A cell qualifies only if it already carries a booster, and that
							// booster, cast from the int CELL_BOOSTER, is not in
							// avoidTheseBoosters.
							if (tArrAcceptableTypes.Contains(m_cells[i, j].CELL_INDEX) &&
									m_cells[i, j].CELL_TYPE == CellTypes.eNormal &&
									m_cells[i, j].CELL_BOOSTER != (int)IngredientBoosters.eNone &&
						            !avoidTheseCells.Contains(m_cells[i,j]) &&
												!avoidTheseBoosters.Contains((IngredientBoosters)m_cells[i, j].CELL_BOOSTER))
							{
								tCellObj = m_cells[i, j];
								// Pushing i to the row count ends the outer loop once break leaves
								// the inner one, so the first hit in row-major order wins.
								i = m_GridRowCount;
								tIsSuccess = true;
								break;
							}
						}
					}
				}
				break;

				case 1:
				{
					//Look for sky with max length > 2 and whose strating cell type is normal
					int rMaxLength			=	2;
					// rMaxLength starts at 2 and the test is strictly greater, so only matches of
					// 3 or more count, and among equal lengths the earliest in tMatchesCells is
					// kept. Only the middle cell's type is checked: a 5-cell match uses index 5/2
					// = 2, and a 4-cell match also uses index 2.
					List<RYCell> rMaxLengthSky = new List<RYCell>();
					for (int i = 0; i < tMatchesCells.Count; i++)
					{
						List<RYCell> rSkyCell = tMatchesCells[i];
						if (rSkyCell.Count > rMaxLength && rSkyCell[rSkyCell.Count/2].CELL_TYPE == CellTypes.eNormal)
						{
							rMaxLength		=	rSkyCell.Count;
							rMaxLengthSky	=	rSkyCell;
						}
					}

					//Return its middle element cell
					if (rMaxLengthSky.Count > 0 && !avoidTheseCells.Contains(rMaxLengthSky[rMaxLengthSky.Count / 2]))
					{
						// If the longest match's middle cell is in avoidTheseCells, this strategy
						// fails as a whole; shorter matches are not tried.
						tCellObj			=	rMaxLengthSky[rMaxLengthSky.Count / 2];
						tIsSuccess = true;
					}
				}
				break;

				case 2:
				{
					// Island sizes are tried as 1, 2, then 3, so the smallest qualifying island
					// wins; an island of 3 yields its cell at index 1. Islands of 4 or more are
					// never chosen here.
					int tCurrentCellCount		=	1;
					bool tIsFoundAndContinue	=	false;

					do
					{
						for (int i = 0; i < tMapCells.Count; i++) 
						{
							List<RYCell> tmpElement = tMapCells[i];
							// Here the middle cell must carry no booster, the opposite of strategy
							// 0, and must be outside avoidTheseCells.
							if (tmpElement.Count == tCurrentCellCount 
							    && !avoidTheseCells.Contains(tmpElement[tmpElement.Count / 2]) 
							    && tmpElement[tmpElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone)
							{
								tIsFoundAndContinue			= true;
								tCellObj					= tmpElement[tmpElement.Count / 2];
								break;
							}
						}

						if (tIsFoundAndContinue)
						{
							tIsSuccess = true;
							// This break leaves the size loop; the case's own break follows it.
							break;
						}

						tCurrentCellCount	+= 1;
					} while (tCurrentCellCount < 4);
				}
				break;

				case 3:
				{
					// Strategy 3 ignores boosters and avoidTheseBoosters and needs only a normal
					// cell of an accepted type.
					List<RYCell> tPossibleCells = new List<RYCell> ();
					for (int i = 0; i < m_GridRowCount; i++)
					{
						for (int j = 0; j < m_GridColumnCount; j++)
						{
							if (m_cells [i, j].CELL_TYPE == CellTypes.eNormal && tArrAcceptableTypes.Contains (m_cells [i, j].CELL_INDEX))
							{
								tPossibleCells.Add (m_cells [i, j]);
							}
						}
					}

					while (tPossibleCells.Count > 0)
					{
						// Draws are made without replacement: an avoided pick is removed and
						// another is drawn, so the loop ends within tPossibleCells.Count tries. If
						// every candidate is avoided, the strategy fails and null is returned.
						int tRanN = UnityEngine.Random.Range (0, tPossibleCells.Count);
			            if (!avoidTheseCells.Contains(tPossibleCells[tRanN]))
			            {
							tCellObj	=	tPossibleCells [tRanN];
							tIsSuccess	=	true;
							break;
						}
						tPossibleCells.RemoveAt (tRanN);
					}
				}
				break;
			}

			if (!tIsSuccess) {
				tStrategy++;
			}
		} while (tCellObj == null && tStrategy < 4);
		
		// The result is null when every strategy reached fails, so callers must handle it.
		return tCellObj;
	}

	/// <summary>
	/// Uses the same ladder, starting step and strategy rules as getCellToSpawnColorEater. The only
	/// difference is that islands are fetched only when strategy 2 is actually reached.
	/// </summary>
	private RYCell getCellToSpillOilSpill(IngredientsType type, List<RYCell> avoidTheseCells, List<IngredientBoosters> avoidTheseBoosters)
	{
		RYCell tCellObj							=	null;
		int tStrategy = 0;
		// Type2 begins at strategy 2, skipping both the booster-holding search and the match
		// search.
		switch (RYGridConfigManger.Instance().getPlayerCurrentBehaviourType())
		{
			case PlayerBehaviourType.Type1:
				tStrategy = 0;
				break;
			case PlayerBehaviourType.Type2:
				tStrategy = 2;
				break;

			default:
				tStrategy = 0;
				break;
		}

		List<IngredientsType> tArrAcceptableTypes = new List<IngredientsType>();
		if (type != IngredientsType.eNone)
		{
			tArrAcceptableTypes.Add(type);
		}
		else 
		{
			tArrAcceptableTypes.Add(IngredientsType.eSpices);
			tArrAcceptableTypes.Add(IngredientsType.eFruits);
			tArrAcceptableTypes.Add(IngredientsType.eMeat);
			tArrAcceptableTypes.Add(IngredientsType.eMilkProducts);
			tArrAcceptableTypes.Add(IngredientsType.eVeggies);
		}


		// Left null here and filled inside strategy 2, so the island lookup is skipped when
		// strategy 0 or 1 already succeeds.
		List<List<RYCell>> tMapCells			=	null;
		IngredientsType[] tTypes				=	{ IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts };

		// Matches are still gathered eagerly because strategy 1 reads them.
		List<List<RYCell>> tMatchesCells = new List<List<RYCell>>();
		if (type != IngredientsType.eNone)
		{
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(type));
		}
		else 
		{
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eFruits));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eVeggies));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMeat));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMilkProducts));
			tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eSpices));
		}

		do
		{
			bool tIsSuccess = false;
			switch (tStrategy)
			{
				case 0:
				{
					for (int i = 0; i < m_GridRowCount; i++)
					{
						for (int j = 0; j < m_GridColumnCount; j++)
						{
							// Same rule as for the color eater: the cell must already hold a
							// booster that is not in avoidTheseBoosters.
							if (tArrAcceptableTypes.Contains(m_cells[i, j].CELL_INDEX) &&
									m_cells[i, j].CELL_TYPE == CellTypes.eNormal &&
									m_cells[i, j].CELL_BOOSTER != (int)IngredientBoosters.eNone &&
									!avoidTheseCells.Contains(m_cells[i,j]) &&
									!avoidTheseBoosters.Contains((IngredientBoosters)m_cells[i, j].CELL_BOOSTER))
							{
								tCellObj = m_cells[i, j];
								i = m_GridRowCount;
								tIsSuccess = true;
								break;
							}
						}
					}
				}
				break;

				case 1:
				{
					//Look for sky with max length > 2 and whose strating cell type is normal
					int rMaxLength			=	2;
					// Longest match of 3 or more with a normal middle cell; an avoided middle
					// fails the strategy.
					List<RYCell> rMaxLengthSky = new List<RYCell>();
					for (int i = 0; i < tMatchesCells.Count; i++)
					{
						List<RYCell> rSkyCell = tMatchesCells[i];
						if (rSkyCell.Count > rMaxLength && rSkyCell[rSkyCell.Count/2].CELL_TYPE == CellTypes.eNormal)
						{
							rMaxLength		=	rSkyCell.Count;
							rMaxLengthSky	=	rSkyCell;
						}
					}

					//Return its middle element cell
					if (rMaxLengthSky.Count > 0 && !avoidTheseCells.Contains(rMaxLengthSky[rMaxLengthSky.Count / 2]))
					{
						tCellObj			=	rMaxLengthSky[rMaxLengthSky.Count / 2];
						tIsSuccess = true;
					}
				}
				break;

				case 2:
				{
					int tCurrentCellCount		=	1;
					bool tIsFoundAndContinue	=	false;

					// Strategy 2 runs at most once per call because tStrategy only grows, so this
					// fill happens once. Either branch leaves tMapCells non-null before the loop
					// below reads it.
					if (tMapCells == null)
					{ 
						if (type != IngredientsType.eNone)
						{
							if (tMapCells == null)
							{ 
								tMapCells = new List<List<RYCell>>(); 
							}
							tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(type));
						}
						else
						{
							for (int i = 0; i < tTypes.Length; i++)
							{
								if (tMapCells == null)
								{ 
									tMapCells = new List<List<RYCell>>(); 
								}
								tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(tTypes[i]));
							}
						}
					}

					do
					{
						// Same smallest-island search: sizes 1, 2 and 3, with a middle cell that
						// has no booster and is not avoided.
						for (int i = 0; i < tMapCells.Count; i++) 
						{
							List<RYCell> tmpElement = tMapCells[i];
							if (tmpElement.Count == tCurrentCellCount 
							    && !avoidTheseCells.Contains(tmpElement[tmpElement.Count / 2]) 
							    && tmpElement[tmpElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone)
							{
								tIsFoundAndContinue			= true;
								tCellObj					= tmpElement[tmpElement.Count / 2];
								break;
							}
						}

						if (tIsFoundAndContinue)
						{
							tIsSuccess = true;
							break;
						}

						tCurrentCellCount	+= 1;
					} while (tCurrentCellCount < 4);
				}
				break;

				case 3:
				{
					// Random fallback, identical to the color eater's, drawing without replacement
					// until a cell outside avoidTheseCells appears.
					List<RYCell> tPossibleCells = new List<RYCell> ();
					for (int i = 0; i < m_GridRowCount; i++)
					{
						for (int j = 0; j < m_GridColumnCount; j++)
						{
							if (m_cells [i, j].CELL_TYPE == CellTypes.eNormal && tArrAcceptableTypes.Contains (m_cells [i, j].CELL_INDEX))
							{
								tPossibleCells.Add (m_cells [i, j]);
							}
						}
					}

					while (tPossibleCells.Count > 0)
					{
						int tRanN = UnityEngine.Random.Range (0, tPossibleCells.Count);
						if (!avoidTheseCells.Contains(tPossibleCells[tRanN]))
						{
							tCellObj	=	tPossibleCells [tRanN];
							tIsSuccess	=	true;
							break;
						}
						tPossibleCells.RemoveAt (tRanN);
					}
				}
				break;
			}

			if (!tIsSuccess) {
				tStrategy++;
			}
		} while (tCellObj == null && tStrategy < 4);

		return tCellObj;
	}

	/// <summary>
	/// True when incell is in the bread or popcorn spawn list; a null list counts as empty.
	/// </summary>
	private bool isASpawnPointForBlockers(RYCell incell)
	{
		bool isSpawnPoint = false;
		if (mBreadSpawnPoints != null && mBreadSpawnPoints.Contains(incell))
		{
			isSpawnPoint = true;
		}

		if (mPopCornSpawnPoints != null && mPopCornSpawnPoints.Contains(incell))
		{
			isSpawnPoint = true;
		}

		return isSpawnPoint;
	}

	/// <summary>
	/// This method returns the desired cell to place boosters .
	/// </summary>
	/// <param name="boost">Boost type.</param>
	/// <param name="ingtype">Ingredient type.</param>
	private RYCell cellToPlaceBooster(IngredientBoosters boost,  IngredientsType ingtype)
	{
		RYCell tCellObj								=		null;
		// avoidTheseCells here gathers the cells fit for a booster: normal, of an accepted type,
		// not a broomstick or star, with no booster yet, and not a blocker spawn point. Strategy 3
		// picks from this list.
		List<RYCell> avoidTheseCells				=		new List <RYCell> ();

		IngredientsType[] tTypes					=		{ IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts };

		// With eNone the same five types are accepted in a different order; order does not matter
		// because the list is only used with Contains.
		List<IngredientsType> tArrAcceptableTypes = new List<IngredientsType>();
		if (ingtype != IngredientsType.eNone)
		{
			tArrAcceptableTypes.Add(ingtype);
		}
		else 
		{
			tArrAcceptableTypes.Add(IngredientsType.eVeggies);
			tArrAcceptableTypes.Add(IngredientsType.eFruits);
			tArrAcceptableTypes.Add(IngredientsType.eSpices);
			tArrAcceptableTypes.Add(IngredientsType.eMilkProducts);
			tArrAcceptableTypes.Add(IngredientsType.eMeat);
		}

		for (int i = 0; i < m_GridRowCount; i++)
		{
			for (int j = 0; j < m_GridColumnCount; j++)
			{
				if (	m_cells[i, j].CELL_TYPE == CellTypes.eNormal && 
						tArrAcceptableTypes.Contains (m_cells[i, j].CELL_INDEX) && 
						m_cells[i, j].CELL_INDEX != IngredientsType.eBroomStick && 
						m_cells[i, j].CELL_INDEX != IngredientsType.eStar && 
						m_cells[i, j].CELL_BOOSTER == (int)IngredientBoosters.eNone &&
						!isASpawnPointForBlockers(m_cells[i,j]))
				{
					avoidTheseCells.Add (m_cells [i, j]);
				}
			}
		}

		// With eNone nothing is left to widen to, so null comes back.
		if (avoidTheseCells.Count < 1 && ingtype == IngredientsType.eNone)
		{ 
			return null; 
		}

		if (avoidTheseCells.Count < 1)
		{
			// A specific type with no candidates is retried once across all five types. That call
			// cannot recurse again because its ingtype is eNone.
			tCellObj = cellToPlaceBooster(boost, IngredientsType.eNone);
		}
		else
		{
			//Default strategy based on current behaviour of player.
			int tStrategy									=	0;

			PlayerBehaviourType tCurrentBehaviorType = PlayerBehaviourType.Type1;
			// The special event screen forces Type2 behaviour regardless of the player type from
			// the config.
			if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				tCurrentBehaviorType = PlayerBehaviourType.Type2;
			}
			else
			{
				tCurrentBehaviorType = RYGridConfigManger.Instance().getPlayerCurrentBehaviourType();
			}

			switch (tCurrentBehaviorType)
			{
				case PlayerBehaviourType.Type1:
					tStrategy = 0;
					break;
				case PlayerBehaviourType.Type2:
					tStrategy = 2;
					break;

				default:
					tStrategy = 0;
					break;
			}

			// The starting strategy is set by these checks. It is 2 when the final layout can load
			// or the drop percentage is not reached, and 3 when the drop percentage is reached.
			if (RYGridConfigManger.Instance().CanLoadFinalLayout ())
			{
				tStrategy									=	2;
			} 
			else if (RYGridConfigManger.Instance().DropPercentageReached) 
			{
				tStrategy									=	3;
			}
			else 
			{
				tStrategy									=	2;
			}

			// More than 10 sticks from GetAllSticksInCurrentLevel moves a random start back to the
			// match-based strategy 2.
			if (tStrategy == 3 && GetAllSticksInCurrentLevel() > 10)
			{
				tStrategy = 2;
			}

			// Islands are gathered for the island-based cases and matches for strategy 2,
			// whichever strategy starts.
			List<List<RYCell>> tMapCells			=	new List<List<RYCell>>();
			if (ingtype != IngredientsType.eNone)
			{ 
				tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(ingtype)); 
			}
			else 
			{
				for (int i = 0; i < tTypes.Length; i++) 
				{
					tMapCells.AddRange (RYBOT.SharedInstance ().getAllPossibleIsLands (tTypes [i]));
				}
			}

			List<List<RYCell>> tMatchesCells		=	new List<List<RYCell>>();
			if (ingtype != IngredientsType.eNone)
			{ 
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(ingtype)); 
			}
			else 
			{
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eFruits));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eVeggies));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMeat));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMilkProducts));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eSpices));
			}

			// From a start of 2 the ladder tries the longest-match middle and then the random
			// pick; from a start of 3 it tries only the random pick.
			do {
				bool tIsSuccess = false;
				switch (tStrategy)
				{
					case 0:
					{
						int rMaxLength			=	1;
						bool rFoundAndContinue	=	false;
						do
						{
							for (int i = 0; i < tMapCells.Count; i++)
							{
								List<RYCell> rMapElement = tMapCells[i];
								List<RYCell> adjacentCells = getAdjacentCells(rMapElement[rMapElement.Count/2]);
								bool adjacentIsSack = false;
								for (int j = 0; j < adjacentCells.Count; j++) {
									if(adjacentCells[j].CELL_TYPE == CellTypes.eBreakableBlocker || adjacentCells[j].CELL_TYPE == CellTypes.eCrab || adjacentCells[j].CELL_TYPE == CellTypes.eStar || adjacentCells[j].CELL_INDEX == IngredientsType.eBroomStick)
									{
										adjacentIsSack = true;
										break;
									}
								}

								//if a cell has crab or broken glass around dont use it
								if(!adjacentIsSack  
									&& rMapElement.Count == rMaxLength 
									&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
									&& rMapElement[rMapElement.Count / 2].CELL_TYPE == CellTypes.eNormal
									&& tArrAcceptableTypes.Contains(rMapElement[rMapElement.Count / 2].CELL_INDEX)
									&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eBroomStick
									&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eStar
									&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
									&& !isASpawnPointForBlockers(rMapElement[rMapElement.Count/2]))
								{
									rFoundAndContinue	=	true;
									tCellObj			=	rMapElement[rMapElement.Count / 2];
									break;
								}
							}

							if (rFoundAndContinue)
							{
								tIsSuccess				=	true;
								break;
							}

							rMaxLength					+=	1;
						} while (rMaxLength < 4);
					}
				break;

				case 1:
				{
					int rMaxLength			=	1;
					bool rFoundAndContinue	=	false;
					do
					{
						for (int i = 0; i < tMapCells.Count; i++)
						{
							List<RYCell> rMapElement = tMapCells[i];
							if(rMapElement.Count == rMaxLength 
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& rMapElement[rMapElement.Count / 2].CELL_TYPE == CellTypes.eNormal
								&& tArrAcceptableTypes.Contains(rMapElement[rMapElement.Count / 2].CELL_INDEX)
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eBroomStick
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eStar
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& !isASpawnPointForBlockers(rMapElement[rMapElement.Count/2]))
							{
								rFoundAndContinue	=	true;
								tCellObj			=	rMapElement[rMapElement.Count / 2];
								break;
							}
						}

						if (rFoundAndContinue)
						{
							tIsSuccess				=	true;
							break;
						}

						rMaxLength					+=	1;
					} while (rMaxLength < 4);
				}
				break;

				case 2:
				{
					//Look for sky with max length > 2 and whose strating cell type is normal
					int rMaxLength			=	2;
					// Every filter is applied to a match's middle cell during the scan, so a
					// rejected middle lets a shorter qualifying match win. Example: given matches
					// of 5 and 3 where the 5-match's middle holds a booster, the 3-match's cell at
					// index 1 is chosen.
					List<RYCell> rMaxLengthSky = new List<RYCell>();
					for (int i = 0; i < tMatchesCells.Count; i++)
					{
						List<RYCell> rSkyCell = tMatchesCells[i];
						if (rSkyCell.Count > rMaxLength && 
						    rSkyCell[rSkyCell.Count/2].CELL_TYPE == CellTypes.eNormal &&
						    tArrAcceptableTypes.Contains(rSkyCell[rSkyCell.Count/2].CELL_INDEX) && 
								rSkyCell[rSkyCell.Count/2].CELL_INDEX != IngredientsType.eBroomStick &&
								rSkyCell[rSkyCell.Count/2].CELL_INDEX != IngredientsType.eStar &&
								rSkyCell[rSkyCell.Count/2].CELL_BOOSTER == (int)IngredientBoosters.eNone &&
								!isASpawnPointForBlockers(rSkyCell[rSkyCell.Count/2]))
						{
							rMaxLength		=	rSkyCell.Count;
							rMaxLengthSky	=	rSkyCell;
						}
					}

					//Return its middle element cell
					if (rMaxLengthSky.Count > 0)
					{
						tCellObj			=	rMaxLengthSky[rMaxLengthSky.Count / 2];
						tIsSuccess = true;
					}
				}
				break;

				//Default logic for player, random
				case 3:
		            {
		                if(avoidTheseCells.Count >= 1) {
		                    // avoidTheseCells is non-empty on this path, as checked above, so this
		                    // random pick succeeds and ends the ladder.
		                    tCellObj = avoidTheseCells[UnityEngine.Random.Range(0, avoidTheseCells.Count)];
		                    tIsSuccess = true;
		                }
		            }
		            break;
				}

				if (!tIsSuccess) {
					tStrategy++;
				}
            } while (tCellObj == null && tStrategy < 4);
		}
		
		// Null here comes only from the empty case with eNone, reached directly or through the
		// recursive call.
		return tCellObj;
        
	}

	/// <summary>
	/// This methods return the desired cell to place a custom booster.
	/// </summary>
	/// <param name="boost">Boost type.</param>
	/// <param name="ingtype">Ingredient type.</param>
	/// <param name="avoidTheseCells">Cells to avoid.</param>
	private RYCell cellToPlaceCustomBooster(IngredientBoosters boost, IngredientsType ingtype, List<RYCell> avoidTheseCells)
	{
		RYCell tCellObj								=		null;
		
		// tPossibleCells takes the same kinds of cells as cellToPlaceBooster's candidates, minus
		// avoidTheseCells; blocker spawn points are not excluded here.
		List<RYCell> tPossibleCells					=		new List<RYCell>();
		IngredientsType[] tTypes					=		{ IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts };

		List<IngredientsType> tArrAcceptableTypes = new List<IngredientsType>();
		if (ingtype != IngredientsType.eNone)
		{
			tArrAcceptableTypes.Add(ingtype);
		}
		else 
		{
			tArrAcceptableTypes.Add(IngredientsType.eVeggies);
			tArrAcceptableTypes.Add(IngredientsType.eFruits);
			tArrAcceptableTypes.Add(IngredientsType.eSpices);
			tArrAcceptableTypes.Add(IngredientsType.eMilkProducts);
			tArrAcceptableTypes.Add(IngredientsType.eMeat);
		}

		for (int i = 0; i < m_GridRowCount; i++)
		{
			for (int j = 0; j < m_GridColumnCount; j++)
			{
				if (	
						!avoidTheseCells.Contains(m_cells[i, j]) &&
						m_cells[i, j].CELL_TYPE == CellTypes.eNormal && 
						tArrAcceptableTypes.Contains (m_cells[i, j].CELL_INDEX) && 
						m_cells[i, j].CELL_INDEX != IngredientsType.eBroomStick && 
						m_cells[i, j].CELL_INDEX != IngredientsType.eStar && 
						m_cells[i, j].CELL_BOOSTER == (int)IngredientBoosters.eNone)
				{
					tPossibleCells.Add (m_cells [i, j]);
				}
			}
		}

		// An empty list with eNone leaves no wider type set to try, so null is returned.
		if (tPossibleCells.Count < 1 && ingtype == IngredientsType.eNone)
		{ 
			return null; 
		}

		if (tPossibleCells.Count < 1)
		{
			// Retries once across all five types, passing along the same avoidTheseCells.
			tCellObj = cellToPlaceCustomBooster(boost, IngredientsType.eNone, avoidTheseCells);
		}
		else
		{
			//Default strategy based on current behaviour of player.
			int tStrategy									=	0;

			PlayerBehaviourType tCurrentBehaviorType = PlayerBehaviourType.Type1;
			// The behaviour type alone picks the start here: 0 for Type1 and unlisted types, 2 for
			// Type2, and the special event screen forces Type2.
			if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				tCurrentBehaviorType = PlayerBehaviourType.Type2;
			}
			else
			{
				tCurrentBehaviorType = RYGridConfigManger.Instance().getPlayerCurrentBehaviourType();
			}

			switch (tCurrentBehaviorType)
			{
				case PlayerBehaviourType.Type1:
					tStrategy = 0;
					break;
				case PlayerBehaviourType.Type2:
					tStrategy = 2;
					break;

				default:
					tStrategy = 0;
					break;
			}
			
			// Islands feed strategies 0 and 1, and matches feed strategy 2; both are gathered
			// whichever strategy starts.
			List<List<RYCell>> tMapCells			=	new List<List<RYCell>>();
			if (ingtype != IngredientsType.eNone)
			{ 
				tMapCells.AddRange(RYBOT.SharedInstance().getAllPossibleIsLands(ingtype)); 
			}
			else 
			{
				for (int i = 0; i < tTypes.Length; i++) 
				{
					tMapCells.AddRange (RYBOT.SharedInstance ().getAllPossibleIsLands (tTypes [i]));
				}
			}

			List<List<RYCell>> tMatchesCells		=	new List<List<RYCell>>();
			if (ingtype != IngredientsType.eNone)
			{ 
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(ingtype)); 
			}
			else 
			{
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eFruits));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eVeggies));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMeat));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eMilkProducts));
				tMatchesCells.AddRange(RYBOT.SharedInstance().getAllPossibleMatches(IngredientsType.eSpices));
			}

			// Starting at 0, the ladder tries islands with clear neighbours, then any island, then
			// the longest match, then a random cell; starting at 2, it tries only the last two.
			do
			{
				bool tIsSuccess = false;
				switch (tStrategy)
				{
				case 0:
				{
					// Sizes 1, 2 and 3 are tried in turn. The first island of the current size
					// whose middle cell passes every filter wins, so single cells come first;
					// islands of 2 and 3 both yield index 1.
					int rMaxLength			=	1;
					bool rFoundAndContinue	=	false;
					do
					{
						for (int i = 0; i < tMapCells.Count; i++)
						{
							List<RYCell> rMapElement = tMapCells[i];
							// The middle cell's neighbours from getAdjacentCells are checked for
							// every island. A breakable blocker, crab or star cell, or a
							// broomstick, makes that island unusable.
							List<RYCell> adjacentCells = getAdjacentCells(rMapElement[rMapElement.Count/2]);
							bool adjacentIsSack = false;
							for (int j = 0; j < adjacentCells.Count; j++) {
								if(adjacentCells[j].CELL_TYPE == CellTypes.eBreakableBlocker || adjacentCells[j].CELL_TYPE == CellTypes.eCrab || adjacentCells[j].CELL_TYPE == CellTypes.eStar || adjacentCells[j].CELL_INDEX == IngredientsType.eBroomStick)
								{
									adjacentIsSack = true;
									break;
								}
							}

							//if a cell has crab or broken glass around dont use it
							if(!adjacentIsSack && 
							   rMapElement.Count == rMaxLength 
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& rMapElement[rMapElement.Count / 2].CELL_TYPE == CellTypes.eNormal
								&& tArrAcceptableTypes.Contains(rMapElement[rMapElement.Count / 2].CELL_INDEX)
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eBroomStick
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eStar
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& !avoidTheseCells.Contains(rMapElement[rMapElement.Count/2]))
							{
								rFoundAndContinue	=	true;
								tCellObj			=	rMapElement[rMapElement.Count / 2];
								break;
							}
						}
						
						if (rFoundAndContinue)
						{
							tIsSuccess				=	true;
							break;
						}
						
								rMaxLength					+=	1;
					} while (rMaxLength < 4);
				}
				break;
				
				case 1:
				{
					// Same size walk as strategy 0 without the neighbour check, used when no
					// island has a clear neighbourhood.
					int rMaxLength			=	1;
					bool rFoundAndContinue	=	false;
					do
					{
						for (int i = 0; i < tMapCells.Count; i++)
						{
							List<RYCell> rMapElement = tMapCells[i];
							if(rMapElement.Count == rMaxLength 
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& rMapElement[rMapElement.Count / 2].CELL_TYPE == CellTypes.eNormal
								&& tArrAcceptableTypes.Contains(rMapElement[rMapElement.Count / 2].CELL_INDEX)
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eBroomStick
								&& rMapElement[rMapElement.Count / 2].CELL_INDEX != IngredientsType.eStar
								&& rMapElement[rMapElement.Count / 2].CELL_BOOSTER == (int)IngredientBoosters.eNone
								&& !avoidTheseCells.Contains(rMapElement[rMapElement.Count/2]))
							{
								rFoundAndContinue	=	true;
								tCellObj			=	rMapElement[rMapElement.Count / 2];
								break;
							}
						}
						
						if (rFoundAndContinue)
						{
							tIsSuccess				=	true;
							break;
						}
						
								rMaxLength					+=	1;
					} while (rMaxLength < 4);
				}
				break;
				
				case 2:
				{
					//Look for sky with max length > 2 and whose strating cell type is normal
					int rMaxLength			=	2;
					// Keeps the longest match of 3 or more whose middle cell passes the filters;
					// the earliest match wins ties.
					List<RYCell> rMaxLengthSky = new List<RYCell>();
					for (int i = 0; i < tMatchesCells.Count; i++)
					{
						List<RYCell> rSkyCell = tMatchesCells[i];
						if (rSkyCell.Count > rMaxLength && 
						    rSkyCell[rSkyCell.Count/2].CELL_TYPE == CellTypes.eNormal &&
						    tArrAcceptableTypes.Contains(rSkyCell[rSkyCell.Count/2].CELL_INDEX) && 
								rSkyCell[rSkyCell.Count/2].CELL_INDEX != IngredientsType.eBroomStick &&
								rSkyCell[rSkyCell.Count/2].CELL_INDEX != IngredientsType.eStar &&
								rSkyCell[rSkyCell.Count/2].CELL_BOOSTER == (int)IngredientBoosters.eNone &&
								!avoidTheseCells.Contains(rSkyCell[rSkyCell.Count/2]))
						{
							rMaxLength		=	rSkyCell.Count;
							rMaxLengthSky	=	rSkyCell;
						}
					}

					//Return its middle element cell
					if (rMaxLengthSky.Count > 0 && !avoidTheseCells.Contains(rMaxLengthSky[rMaxLengthSky.Count / 2]))
					{
						tCellObj			=	rMaxLengthSky[rMaxLengthSky.Count / 2];
						tIsSuccess = true;
					}
				}
				break;
				
				//Default logic for player, random
				case 3:
		            {
		                // tPossibleCells is non-empty on this path, so this pick always succeeds
		                // and the ladder ends here at the latest.
		                if(tPossibleCells.Count >= 1) {
		                    tCellObj = tPossibleCells[UnityEngine.Random.Range(0, tPossibleCells.Count)];
		                    tIsSuccess = true;
		                }
		            }
		            break;
				}

				if (!tIsSuccess) {
					tStrategy++;
				}
			} while (tCellObj == null && tStrategy < 4);
		}
		
		return tCellObj;
		
	}
	#endregion
}
