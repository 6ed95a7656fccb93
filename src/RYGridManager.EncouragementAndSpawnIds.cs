/*
 * Picks the encouragement text and voice-over to show after a move. It also works out, on a copy
 * of the grid, where each piece ends up once cells fall and new pieces spawn.
 * displayEncouragementText reads the per-move data kept on the shared RYGamePlayer, stores the
 * clip it chose there and then clears that move's data, so the next message can avoid repeating
 * the clip. spawnIdCalculationsOnCellFall fills empty cells from above, through portals or with
 * new spawns, and numbers each new spawn so its piece can be followed to where it settles. The
 * remaining helpers count empty cells, test a column for items, test a blocker against the
 * coloured list and defer work by a frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
public partial class RYGridManager : MonoBehaviour
{
	/// <summary>
	/// Builds at most one encouragement message for the move just made and hands it to
	/// displayTextAfterDelay as a dictionary with "wait_time", "text" and "audio_clip" keys. It
	/// always returns 0.0f, so callers get no delay from it; the message's own delay travels in
	/// "wait_time".
	/// </summary>
	private float displayEncouragementText()
	{
		bool isStarGingyCollectedThisturn = RYGamePlayer.SharedInstance().isStarOrGingyGettingCollected;

		// Pushes the message back 1.7 seconds when a star or gingy is being collected this turn;
		// every case below adds this to its "wait_time".
		float additionalDelayForTextToDisplay = (isStarGingyCollectedThisturn) ? 1.7f : 0.0f;

		EncouragingCondition encouragementCondition = RYGamePlayer.SharedInstance().getEncouragingCondition();

		Dictionary<string, object> propertyDict = new Dictionary<string, object>();

		// Rate limit: if the previous move showed a message and no more than the configured
		// interval of moves has passed since then, the condition is dropped to eNone and nothing
		// is shown. Example with an interval of 3 and a message at move 10: at move 13 the gap is
		// 3, so it is suppressed; at move 14 the gap is 4 and the condition is kept.
		if (RYGamePlayer.SharedInstance().IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE && (RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE - RYGamePlayer.SharedInstance().MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN <= RYConfigManager.SharedInstance().MovesIntervalForEncouragement()))
		{
			encouragementCondition = EncouragingCondition.eNone;
		}

		// Every case follows one pattern: if the last voice-over was this condition's main clip,
		// the alternate text and a different clip are used instead, so the chosen clip always
		// differs from PREVIOUS_VOICE_OVER. That field is shared by all conditions, so a message
		// can open on its alternate because another condition played the same clip. Example:
		// NICEMOVE for multiple stars, then a blockers message next gets WELLDONE.
		switch (encouragementCondition)
		{
			case EncouragingCondition.eMoreThan1Dish:
			{
				int numberOfDishesCompleted = RYGamePlayer.SharedInstance().TOTAL_RECIPES_COMPLETED_THIS_TURN;

				float baseWaitTime = 0.0f;

				// A zero base plus the star delay gives 1.7 seconds when a star or gingy is
				// collected and 0 otherwise.
				propertyDict.Add("wait_time", baseWaitTime + additionalDelayForTextToDisplay);

				// Three multi-dish messages in a row play YUMMILICIOUS, then NICEMOVE with the
				// alternate text, then YUMMILICIOUS again.
				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_YUMMILICIOUS )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_dishes"));
					propertyDict.Add("audio_clip", AudioClips.VO_YUMMILICIOUS);

					// Recording the clip here is what drives the alternation for the next message,
					// whichever condition it has.
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_YUMMILICIOUS;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_dishes_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				// The coroutine runs on this MonoBehaviour, so Unity stops it, and the message is
				// never shown, if the GameObject is deactivated or this component destroyed before
				// the wait ends.
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;

			case EncouragingCondition.eMultipleStars:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_NICEMOVE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_stars"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_stars_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eRemoveMoreThan3Blockers:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_NICEMOVE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_static_blockers"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_static_blockers_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan1Crab:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_WELLDONE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_crabs"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_crabs_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan1BlockerWithBooster:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_FANTASTIC )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_blocker_with_booster"));
					propertyDict.Add("audio_clip", AudioClips.VO_FANTASTIC);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_FANTASTIC;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_blocker_with_booster_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan1Chicken:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_WELLDONE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chick"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chick_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;

			case EncouragingCondition.eBoosterMoreThan1Chick:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_NICEMOVE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chick_with_booster"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chick_with_booster_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;

			case EncouragingCondition.eMoreThan1ChefBoosters:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_YUMMILICIOUS )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chef_boosters"));
					propertyDict.Add("audio_clip", AudioClips.VO_YUMMILICIOUS);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_YUMMILICIOUS;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_chef_boosters_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan1Yummies:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_FANTASTIC )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_collectibles"));
					propertyDict.Add("audio_clip", AudioClips.VO_FANTASTIC);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_FANTASTIC;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_collectibles_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMultipleGoalsInOneMove:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_FANTASTIC )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_goals"));
					propertyDict.Add("audio_clip", AudioClips.VO_FANTASTIC);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_FANTASTIC;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("multiple_goals_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan5Napkin:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_WELLDONE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("napkin_3_plus"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("napkin_3_plus_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eConsecutive2Collection:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_FANTASTIC )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("consecutive_2_collection"));
					propertyDict.Add("audio_clip", AudioClips.VO_FANTASTIC);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_FANTASTIC;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("consecutive_2_collection_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			case EncouragingCondition.eMoreThan1HiddenObject:
			{
				propertyDict.Add("wait_time", additionalDelayForTextToDisplay);

				if( RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_NICEMOVE )
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("hidden_objects_2_plus"));
					propertyDict.Add("audio_clip", AudioClips.VO_NICEMOVE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
				}
				else
				{
					propertyDict.Add("text", RYLocalizationManager.SharedInstance().getLocalizedString("hidden_objects_2_plus_alternate"));
					propertyDict.Add("audio_clip", AudioClips.VO_WELLDONE);
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
				}
				StartCoroutine(displayTextAfterDelay(propertyDict));
			}
				break;
			// Conditions with no case here, eNone included, start no coroutine and set no
			// voice-over.
			default:
				break;
		}

		if (encouragementCondition == EncouragingCondition.eNone)
		{
			int currentMatchLength = RYGamePlayer.SharedInstance().CURRENT_MATCH_LENGTH;

			List<int> comboIntervals = RYConfigManager.SharedInstance().comboMultiplierLengths();
		}

		// Both clears run on every call, whether a message was shown, rate-limited or never
		// matched.
		RYGamePlayer.SharedInstance().clearThisMovesEncouragementRelatedData();
		RYGamePlayer.SharedInstance().clearThisMovesBoosterUsedRelatedData();

		return 0.0f;
	}

	/// <summary>
	/// Coroutine wrapper: postCellFallActions runs on the first step, in the same frame
	/// StartCoroutine is called, and the coroutine ends right after.
	/// </summary>
	private IEnumerator afterCellFallActions()
	{
		postCellFallActions();
		yield break;
	}

	/// <summary>
	/// Counts cells of type eEmpty over every row and column, one per cell still waiting for a
	/// piece; a full grid gives 0.
	/// </summary>
	private int noOfIngredientsToFall()
	{
		int noOfIngredients = 0;

		for(int i = 0; i < m_GridRowCount; i++)
		{
			for(int j = 0; j < m_GridColumnCount; j++)
			{
				if(m_cells[i, j].CELL_TYPE == CellTypes.eEmpty)
				{
					noOfIngredients++;
				}
			}
		}

		return noOfIngredients;
	}

	/// <summary>
	/// Waits one frame, since yield return null resumes on the next frame, and only then invokes
	/// callback. A null callback throws a NullReferenceException at that point.
	/// </summary>
	private IEnumerator preTileFallCalculationsAfterLevelComplete(Action callback)
	{
		yield return null;

		callback();

		yield break;
	}

	/// <summary>
	/// True as soon as any row in the column holds a cell of type eItem; the loop stops at the
	/// first hit. A colIndex at or past m_GridColumnCount skips every row and gives false.
	/// </summary>
	private bool isColumnContainsItem(int colIndex)
	{
		bool returnValue = false;
		for(int i = 0; i < m_GridRowCount; i++)
		{
			if(colIndex < m_GridColumnCount)
			{
				returnValue = m_cells[i, colIndex].CELL_TYPE == CellTypes.eItem;

				if(returnValue == true)
				{
					break;
				}
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Simulates the board settling on a copy and writes only to that copy. It returns the grid
	/// after falling, where each piece that moved or spawned carries a spawn id, either freshly
	/// numbered or taken from the cell it fell from.
	/// </summary>
	private RYCellDetails[,] spawnIdCalculationsOnCellFall()
	{
		// Copy phase: each cell takes its index, blocker, blocker strength, invalid flag and
		// position from m_cells, with no booster data; every later move and spawn works on this
		// copy.
		RYCellDetails[,] allCalculatedCells = new RYCellDetails[m_GridRowCount, m_GridColumnCount];

		for(int i = 0;i < m_GridRowCount;i++)
		{
			for(int j = 0;j < m_GridColumnCount;j++)
			{
				RYCell currentCell = m_cells[i, j];

				allCalculatedCells[i, j] = new RYCellDetails();

				allCalculatedCells[i, j].changeCellTypeTo(currentCell.CELL_INDEX, currentCell.CELL_BLOCKER, currentCell.BLOCKER_STRENGTH, null);
				allCalculatedCells[i, j].SetCellInValid(currentCell.CELL_TYPE == CellTypes.eInvalid);
				allCalculatedCells[i, j].setCoOrdinatesOfCell(currentCell.X, currentCell.Y);
			}
		}

		// -2 means no portal restart is pending; -1 or more is the row just above a portal to
		// resume from, because the loop's i++ then lands on the portal row itself.
		int upperMostRowIndex = -2;

		// Flipped at the start of every row pass, re-scans included, so the first pass over row 0
		// uses false and the value given to getNextOccupingCellCoOrdinate alternates from pass to
		// pass.
		bool computeLeftGoingColumnsFirst = true;

		// Counts pieces created so far; each new piece gets spawnId - 1 after the increment, so
		// ids run 0, 1, 2 in creation order.
		int spawnId = 0;

		for(int i = 0;i < m_GridRowCount;i++)
		{
			// Set when a piece moves or spawns into this row below the top row; it triggers the
			// step back at the end of the pass.
			bool ingredientFilledInRow = false;
			
			computeLeftGoingColumnsFirst = !computeLeftGoingColumnsFirst ;
			
			for(int j = 0; j < m_GridColumnCount; j++)
			{
				if( allCalculatedCells[i, j].CELL_TYPE == CellTypes.eEmpty )
				{
					// Top-row cells that are not portal exits are filled only by new spawns.
					// Portal exits on the top row, and every lower row, ask for a piece to pull in
					// instead.
					if(i == 0 && (m_portalCells == null || m_portalCells[i, j].PORTAL_TYPE != CellPortalType.eExit) )
					{
						//Top Stick
						RYStickUnit topStick = RYCellDetails.getHorizontalStickOfCellAt(allCalculatedCells[i, j], Positions.eTop, m_horizontalSticks);
						
						//Left Stick
						RYStickUnit leftStick = RYCellDetails.getVerticalStickOfCellAt(allCalculatedCells[i, j], Positions.eLeft, m_verticalSticks);
						
						//Right Stick
						RYStickUnit rightStick = RYCellDetails.getVerticalStickOfCellAt(allCalculatedCells[i, j], Positions.eRight, m_verticalSticks);

						// A top stick with strength above zero blocks spawning straight in. The
						// cell is then filled only through a side neighbour, right first, then
						// left, and only if no stick of strength above zero stands on that side of
						// this cell or on that neighbour's top. If both sides are shut, the cell
						// stays empty.
						if(topStick != null && topStick.STRENGTH > 0)
						{
							// Column bounds: the last column has no right neighbour and column 0
							// has no left one, so those sides are never tried.
							bool isRightColumnAvailable = (j + 1) < m_GridColumnCount;

							bool isLeftColumnAvailable = (j - 1) >= 0;

							RYStickUnit rightCellStick = null;

							if(isRightColumnAvailable)
							{
								rightCellStick = RYCellDetails.getHorizontalStickOfCellAt(allCalculatedCells[i,j + 1], Positions.eTop, m_horizontalSticks);
							}
							
							RYStickUnit leftCellStick = null;
							
							if(isLeftColumnAvailable)
							{
								leftCellStick = RYCellDetails.getHorizontalStickOfCellAt(allCalculatedCells[i,j - 1], Positions.eTop, m_horizontalSticks);
							}

							if(isRightColumnAvailable)
							{
								if(rightStick == null || rightStick.STRENGTH <= 0)
								{
									if(rightCellStick == null || rightCellStick.STRENGTH <= 0)
									{
										IngredientsType ingredient = IngredientsType.eBlancingEntity;
										
										spawnId = spawnId + 1;

										allCalculatedCells[i,j].changeCellTypeTo(ingredient, IngredientBlockers.eNone, 0, null);
										allCalculatedCells[i,j].SPAWN_ID = (spawnId - 1);
										allCalculatedCells[i,j].setCoOrdinatesOfCell(i, j);

										// Skips the left-side check so the same cell is not
										// spawned into a second time.
										continue;
									}
								}
							}

							if(isLeftColumnAvailable)
							{
								if(leftStick == null || leftStick.STRENGTH <= 0)
								{
									if(leftCellStick == null || leftCellStick.STRENGTH <= 0)
									{
										IngredientsType ingredient = IngredientsType.eBlancingEntity;

										spawnId = spawnId + 1;

										allCalculatedCells[i,j].SPAWN_ID = (spawnId - 1);

										allCalculatedCells[i,j].changeCellTypeTo(ingredient, IngredientBlockers.eNone, 0,null);
										allCalculatedCells[i,j].setCoOrdinatesOfCell(i, j);
									}
								}
							}
						}
						else
						{
							// No blocking top stick: a new piece always spawns here.
							IngredientsType ingredient = IngredientsType.eBlancingEntity;
							
							spawnId = spawnId + 1 ;
							
							allCalculatedCells[i,j].changeCellTypeTo(ingredient, IngredientBlockers.eNone, 0,null);
							allCalculatedCells[i,j].SPAWN_ID = (spawnId - 1);
							allCalculatedCells[i,j].setCoOrdinatesOfCell(i, j);
						}
					}
					else
					{

						// Gives {row, column} of the piece that should fall into (i, j). A row
						// outside 0 to m_GridRowCount - 1 leaves the cell empty on this pass, and
						// a column of -1 means a new piece spawns here.
						int[] cellFallCoOrdinatesForCurrentIndex = RYCellDetails.getNextOccupingCellCoOrdinate(i, j, computeLeftGoingColumnsFirst, allCalculatedCells, m_GridRowCount, m_GridColumnCount, m_horizontalSticks, m_verticalSticks, m_portalCells);

						if(cellFallCoOrdinatesForCurrentIndex[0] >= 0 && cellFallCoOrdinatesForCurrentIndex[0] < m_GridRowCount)
						{
							if(cellFallCoOrdinatesForCurrentIndex[1] == -1)
							{
								IngredientsType ingredient = IngredientsType.eBlancingEntity;

								spawnId = spawnId + 1;

								allCalculatedCells[i, j].changeCellTypeTo(ingredient, IngredientBlockers.eNone, 0,null);
								allCalculatedCells[i, j].SPAWN_ID = (spawnId - 1);
								allCalculatedCells[i, j].setCoOrdinatesOfCell(i, j);
								ingredientFilledInRow = true;
							}
							else
							{
								// Moves the piece: type, blocker, strength, booster data and spawn
								// id are copied into (i, j), then the source is set to eNone with
								// no blocker. The spawn id travels with the piece, so a spawned
								// piece keeps its number wherever it finally settles.
								allCalculatedCells[i, j].changeCellTypeTo(allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0], cellFallCoOrdinatesForCurrentIndex[1]].INGREDIENT_TYPE, allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0], cellFallCoOrdinatesForCurrentIndex[1]].CELL_BLOCKER, allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0],cellFallCoOrdinatesForCurrentIndex[1]].BLOCKER_STRENGTH, allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0],cellFallCoOrdinatesForCurrentIndex[1]].CELL_BOOSTER_DATA);
								allCalculatedCells[i, j].SPAWN_ID = allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0], cellFallCoOrdinatesForCurrentIndex[1]].SPAWN_ID;
                                allCalculatedCells[i, j].setCoOrdinatesOfCell(i, j);
								allCalculatedCells[cellFallCoOrdinatesForCurrentIndex[0], cellFallCoOrdinatesForCurrentIndex[1]].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);

								ingredientFilledInRow = true;

								// For a portal exit whose entry sits on a higher row, or a portal
								// entry whose exit sits higher and is still empty, the scan is set
								// to resume at that other portal's row.
								CellPortalType portalType = getPortalTypeAtPosition(i, j);

								if(portalType == CellPortalType.eExit)
								{
									RYPortal entryPortal = getEntryCellByExitPortalId(m_portalCells[i,j].PORTAL_ID);
									
									if(entryPortal.X < i)
									{
										// Keeps the highest such row when several portals are met
										// before the step back. Example: an entry on row 4 stores
										// 3; a portal on row 2 then replaces it with 1, while one
										// on row 5 is ignored.
										if(upperMostRowIndex < 0 || (upperMostRowIndex >= 0 && entryPortal.X <= upperMostRowIndex) )
										{
											upperMostRowIndex = (entryPortal.X - 1);
										}
									}
								}
								else if(portalType == CellPortalType.eEntry)
								{
									RYPortal exitPortal = getExitCellByEntryPortalId(m_portalCells[i,j].PORTAL_ID);
									
									if(allCalculatedCells[exitPortal.X,exitPortal.Y].CELL_TYPE == CellTypes.eEmpty && exitPortal.X < i)
									{
										if(upperMostRowIndex < 0 || (upperMostRowIndex >= 0 && exitPortal.X <= upperMostRowIndex) )
										{
											upperMostRowIndex = (exitPortal.X - 1);
										}
									}
								}
							}
						}
					}
				}
			}

			// After a row gains a piece the scan steps back. With no portal restart, i - 2 plus
			// the loop's i++ re-scans the row above: a fill on row 5 sets i to 3 and the next pass
			// runs row 4. With a restart, i becomes the stored row, so a stored 1 runs row 2 next
			// and resets the marker to -2.
			if(ingredientFilledInRow)
			{
				if(upperMostRowIndex >= -1)
				{
					i = upperMostRowIndex;
					upperMostRowIndex = -2;
				}
				else
				{
					i = i - 2;
				}

				// Clamp so the next pass never starts above row 0: a fill on row 1 gives -1, and a
				// portal fill on row 0 gives -2, clamped to -1; both resume at row 0.
				if(i < -1)
				{
					i = -1;
				}
			}
		}

		return allCalculatedCells;
	}

	/// <summary>
	/// Linear search of blockerWithColor for blocker: true on the first match, false when nothing
	/// matches or the array is empty.
	/// </summary>
	private bool isBlockerWithColor(IngredientBlockers blocker)
	{
		bool isBlocker = false;

		for(int i = 0;i < blockerWithColor.Length;i++)
		{
			if(blockerWithColor[i] == blocker)
			{
				isBlocker = true;
				break;
			}
		}

		return isBlocker;
	}
}
