/*
 * Works out how one grid cell reacts when poppers, pest busters, color bombs, broom sticks and
 * other boosters hit it. Each path plays effects, reports collected ingredients and broken
 * blockers to the player singleton, lowers blocker strength, rewrites the cell through
 * changeCellTypeTo and then refreshes its display. The isAnimationCompleted flag is shared across
 * these paths as a busy marker: several entry points act only when it is true, set it false while
 * effects play, and set it true again when the effect or its callback ends. The per-turn flags set
 * by ENABLE_BLOCKER_DESTRUCTION and DISABLE_MULTIPLE_DESTRUCTION_PER_BLOCKER are read by
 * boosterAffectedBlocker to limit how often a blocker can be hit in one turn. The jelly helpers
 * record the ingredient types of broken neighbours and use the level's drop percentages to pick a
 * new ingredient for a destroyed wobbly jelly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using DG.Tweening;

public partial class RYCell : MonoBehaviour, IRYCell
{
	#region POP_ACTIONS

	/// <summary>
	/// Unlike popperAction, this path does not check isAnimationCompleted first. It sets the flag
	/// false and back to true within the same call, so the flag ends up true even while the
	/// eachCellBlast coroutine is still running.
	/// </summary>
	public void pestBusterAffectedAction ()
	{
		blastMove ();
		// When the cell holds no booster, index 0 is passed.
		StartCoroutine (eachCellBlast (m_booster != null ? m_booster.m_boosterIndex : 0));
		animateScoreValueOnIngredient ();
		isAnimationCompleted = false;

		// A loose ingredient counts as collected only when no blocker covers it; a covered cell
		// loses one blocker layer instead.
		if ((m_cellIndex != IngredientsType.eNone) && (m_cellBlockerType == IngredientBlockers.eNone)) {						
			RYGamePlayer.SharedInstance ().collectedIngredients (m_cellIndex);
			RYGameSceneManager.SharedInstance ().mGridManager.collectCollectible (this);
		}
		// The sorting order is raised to 14 for the effect and set back to 12 at the end of the
		// method.
		changeSortingOrder (14);
		animateAffectedSticks ();
		// One layer comes off per hit and the value is clamped at zero. For example, strength 1
		// becomes 0: the blocker is reported broken, its type becomes eNone, and changeCellTypeTo
		// keeps the ingredient and booster. Strength 3 becomes 2 and the blocker type is kept.
		if (m_blocker_strength > 0) {
			animateBlockerPieces ();
			m_blocker_strength -= 1;
			m_blocker_strength = m_blocker_strength >= 0 ? m_blocker_strength : 0;
			if (m_blocker_strength == 0) {
				RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
			}
			m_cellBlockerType = m_blocker_strength <= 0 ? IngredientBlockers.eNone : m_cellBlockerType;						
			changeCellTypeTo (m_cellIndex, m_cellBlockerType, m_blocker_strength, m_booster);
		} else {

			// With no blocker left, the cell is emptied. If this cell has table cloth, the
			// grid-wide CAN_SPRED_TABLECLOTH flag is switched on. While that flag is on, every
			// cell emptied here also receives cloth, so one clothed cell lets cloth spread to the
			// cells handled after it.
			RYGridManager gm = RYGameSceneManager.SharedInstance ().mGridManager;
			bool hasTableCloth = gm.HasTableCloth (x_CoOrdinate, y_CoOrdinate);
			if (hasTableCloth) {
				gm.CAN_SPRED_TABLECLOTH = true;
			}

			if (gm.CAN_SPRED_TABLECLOTH) {
				gm.SetTableCloth (x_CoOrdinate, y_CoOrdinate);
			}

			// The ingredient is cleared, but m_booster is passed through and stays on the cell.
			changeCellTypeTo (IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
		}
		isAnimationCompleted = true; 
		changeSortingOrder (12);
		updateCellDisplay (true);
	}

	private void animateBlockerPieces ()
	{
		// Counter blockers, color eaters and honey spawn no breaking pieces. Wobbly jelly spawns
		// them only when BLOCKER_STRENGTH is not 1.
		if (m_cellBlockerType != IngredientBlockers.eColorEater 
			&& m_cellBlockerType != IngredientBlockers.eSelfSameColorEater 
			&& m_cellBlockerType != IngredientBlockers.eMovingCounterBlocker
			&& m_cellBlockerType != IngredientBlockers.eStagnantCounterBlocker && m_cellBlockerType != IngredientBlockers.eNormalCounterBlocker
			&& m_cellBlockerType != IngredientBlockers.eColorStagnantCounterBlocker && m_cellBlockerType != IngredientBlockers.eColorNormalCounterBlocker
			&& m_cellBlockerType != IngredientBlockers.eColorMovingCounterBlocker && m_cellBlockerType != IngredientBlockers.eHoney) {
			if (m_cellBlockerType != IngredientBlockers.eWobblyJelly || BLOCKER_STRENGTH != 1) {
				// Takes a pooled piece from the pieces mechanism and animates it from the cell's
				// world position, using the current blocker and ingredient types.
				RYBlockerPieces blockerPiece = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableBlockerPiece ();
				blockerPiece.animateBlockerPieces (this.gameObject.transform.position, m_cellBlockerType, m_cellIndex);
			}
		}
	}

	private void animateScoreValueOnIngredient ()
	{
	}

	public void MusselCollectionAnimation ()
	{
		// Plays a pooled generic collection effect with the eMussels type, then empties the cell
		// and drops its booster by passing null.
		RYGenericGoalCollection musselCollection = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableGenericCollection ();
		musselCollection.transform.position = this.gameObject.transform.position;
		musselCollection.startAnimation (this.gameObject.transform.position, IngredientBlockers.eMussels, m_cellIndex);
		// brokeBlockers must run before changeCellTypeTo, because it reads m_cellBlockerType,
		// which the next call resets to eNone.
		RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
		changeCellTypeTo (IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
		updateCellDisplay (true);
	}

	public void popperAction ()
	{		
		// The main path runs only when the cell is idle and is not a large blocker bottom. The
		// branches after it are reached only when the cell is busy or is a large blocker bottom.
		// In those branches, a large blocker bottom hands off to AnimateLargeBlockerForPicker, and
		// bunnies and chocolate monsters only play a chop.
		if (isAnimationCompleted && CELL_TYPE != CellTypes.eLargeBlockerBottom) {			
			blastMove ();
			StartCoroutine (eachCellBlast (m_booster != null ? m_booster.m_boosterIndex : 0));
			animateScoreValueOnIngredient ();
			isAnimationCompleted = false;

			if ((m_cellIndex != IngredientsType.eNone) && (m_cellBlockerType == IngredientBlockers.eNone)) {						
				RYGamePlayer.SharedInstance ().collectedIngredients (m_cellIndex);
				RYGameSceneManager.SharedInstance ().mGridManager.collectCollectible (this);
			}
			changeSortingOrder (14);
			int boosterTypeIndex = 0;
			if (m_booster != null) {
				boosterTypeIndex = m_booster.m_boosterIndex;
			}
			// userUsedBooster receives the booster index, which is 0 without a booster, before the
			// booster-specific animations in the next steps run.
			userUsedBooster (boosterTypeIndex);
		
			movesBoosterAnimation ();
			customBoosterActions ();
			animateAffectedCellsList (boosterTypeIndex);
			affectedAdjcentCellsAnimations ();
			animateAffectedSticks ();
			bool canFly = false;
			if (m_blocker_strength > 0) {
				animateBlockerPieces ();
				// Mussels at strength 1 are left as they are here: strength, type and display do
				// not change, and canFly stays false.
				if (m_blocker_strength == 1 && m_cellBlockerType == IngredientBlockers.eMussels) {

				}
				else{
					m_blocker_strength -= 1;
					m_blocker_strength = m_blocker_strength >= 0 ? m_blocker_strength : 0;
					// When the strength reaches zero, the broken blocker picks its collection
					// effect. Counter blockers get none here; eggs, bread, popcorn, mussels, nuts
					// and honey use their own effects; wobbly jelly gets a pooled piece scaled to
					// match the cell.
					if (m_blocker_strength == 0) {
						RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
						if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker
							|| m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker
							|| m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker) {
						} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
							chickEggCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn || m_cellBlockerType == IngredientBlockers.eMussels  || m_cellBlockerType == IngredientBlockers.eNuts) {
                            genericCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eHoney) {

							genericCollectionAnimation ();
							if (!RYGameSceneManager.SharedInstance ().mGridManager.IsHoneyHasStrengthIsOne (x_CoOrdinate, y_CoOrdinate)) {
								
							}
						} else if (m_cellBlockerType == IngredientBlockers.eWobblyJelly) {
							RYWobblyJellyCollection wjc = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableWobblyJellyCollection ();
							wjc.transform.position = this.gameObject.transform.position;
							wjc.startAnimation (this.gameObject.transform.position, m_cellIndex);
							wjc.gameObject.transform.localScale = this.gameObject.transform.localScale;
						}
					}

					// The mussel count is updated on every hit that lowers the strength, not only
					// on the final one.
					if (m_cellBlockerType == IngredientBlockers.eMussels) {
						RYGamePlayer.SharedInstance().UpdateMusselsCount();
					}
					m_cellBlockerType = m_blocker_strength <= 0 ? IngredientBlockers.eNone : m_cellBlockerType;
					changeCellTypeTo (m_cellIndex, m_cellBlockerType, m_blocker_strength, m_booster);
				}
			} else {
				// Only a cell that had no blocker is allowed to fly; poperFlyAnimation receives
				// this choice.
				canFly = true;
			}
			StartCoroutine (poperFlyAnimation (canFly));
		} else if (CELL_TYPE == CellTypes.eLargeBlockerBottom) {
			AnimateLargeBlockerForPicker ();
		}

		else if(CELL_TYPE == CellTypes.eJumpingBunny){
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);		
		}

		else if (m_cellBlockerType == IngredientBlockers.eChocolateMonster || m_cellBlockerType == IngredientBlockers.eJumpingChocolateMonster) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		}
	}

	/// <summary>
	/// The whole cellCount is subtracted from glaze strength at once. For example, glaze at 3 hit
	/// with cellCount 5 drops to -2, is reported broken, and is then clamped to 0 and cleared by
	/// the block below.
	/// </summary>
	public void colorBomberAction (int cellCount)
	{
		if (isAnimationCompleted) {	
			mAffectedByColorBomb = true;
			if (CELL_TYPE == CellTypes.eGlaze) {
				if (m_blocker_strength > 0) {
					m_blocker_strength -= cellCount;
					if (m_blocker_strength <= 0) {
						RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
						if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker
							|| m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker
							|| m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker) {
							cupcakeCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
							chickEggCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn) {
							genericCollectionAnimation ();
						}
					}
				}
				if (m_blocker_strength <= 0) {
					m_blocker_strength = 0;
					m_cellBlockerType = IngredientBlockers.eNone;
				}
				updateCellDisplay (true);
			} else if (CELL_BLOCKER == IngredientBlockers.eHoney) {
				// Dont change ingridient for honey
			} else if (CELL_BLOCKER == IngredientBlockers.eIceCube) {				
				RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
			} else {					
				changeCellTypeTo (m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
			}
			// For ingredient types listed in kItemTypesIngredients, collectItem empties the cell
			// and sends the item to a free collection position.
			if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains (m_cellIndex)) {
				collectItem (m_cellIndex, RYGamePlayer.SharedInstance().getAvailablePositionForCollection (), true);
			}
			// This method never clears isAnimationCompleted, so the guard inside playFlyAnimation
			// passes and blastAnimation starts.
			playFlyAnimation (0f, CELL_BOOSTER, 1);
		}
	}

	public void setAnimationState (bool val)
	{
		isAnimationCompleted = val;
	}

	/// <summary>
	/// Records which booster hit the cell and marks the cell busy. blastAnimation runs after the
	/// given wait and sets the flag back to true. The reward fly plays only once the level-complete
	/// screen has been shown.
	/// </summary>
	public void playFlyAnimation (float wait, int boosterAffected, int rewardCount = 1)
	{
		if (isAnimationCompleted) {
			mAffectedBooster = boosterAffected;
			if (RYGamePlayer.SharedInstance ().LEVEL_COMPLETE_SHOWN) {
				rewardFlyAnimation (rewardCount);
			}
			isAnimationCompleted = false;
			float waitTime = wait;
			StartCoroutine (blastAnimation (waitTime));
		}
	}

	/// <summary>
	/// This property only has a setter, and the value is inverted: setting it to true forbids more
	/// than one destruction of the same blocker in a turn.
	/// </summary>
	public bool DISABLE_MULTIPLE_DESTRUCTION_PER_BLOCKER {
		set {
			m_allowMultipleBlockerDestruction = !value;
		}
	}

	/// <summary>
	/// Unlike playFlyAnimation, a cell without a booster (index 0) blasts even while busy; only a
	/// cell with a booster is skipped while busy. The method also lifts the per-turn limit that
	/// boosterAffectedBlocker applies to this cell.
	/// </summary>
	public void playFlyAnimationBroomStick (float wait, int rewardCount = 1)
	{
		int boosterTypeIndex = 0;
		if (m_booster != null) {
			boosterTypeIndex = m_booster.m_boosterIndex;
		}

		if (boosterTypeIndex != 0 && isAnimationCompleted == false) {
			return;
		}

		m_allowMultipleBlockerDestruction = true;

		if (RYGamePlayer.SharedInstance ().LEVEL_COMPLETE_SHOWN) {
			rewardFlyAnimation (rewardCount);
		}
		isAnimationCompleted = false;
		float waitTime = wait;
		StartCoroutine (blastAnimation (waitTime));
	}

	/// <summary>
	/// After the delay, the cell's scale is reset and one strength is removed without clamping. A
	/// cell at 0 goes to -1 and takes the blastCell(10f) path before being reported broken; a cell
	/// at 3 goes to 2 and takes blastCell(2f).
	/// </summary>
	IEnumerator blastAnimation (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		this.gameObject.transform.localScale = Vector3.one;
		m_blocker_strength -= 1;
		if (m_blocker_strength <= 0) {
			yield return blastCell (10f);
			RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
		} else {
			yield return blastCell (2f);
		}

		// Clears the mark that colorBomberAction set and returns the cell to idle.
		mAffectedByColorBomb = false;
		updateCellDisplay (true); 
		isAnimationCompleted = true;
	}

	public Almevia.CellAnimations getCurrentRunningAnimation ()
	{
		// Maps the cell model's current clip name back to a CellAnimations value through the
		// display manager.
		return RYCellDisplayManager.SharedInstance ().getAnimationByName (m_cellSpinModel.getCurrentAnimationName ());
	}

	public string getCurrentRunningBlockerAnimationName ()
	{
		string resultAnimName = string.Empty;
		resultAnimName = m_blockerSpinModel.getCurrentAnimationName ();
		return resultAnimName;
	}

	public string getCurrentRunningAnimationName ()
	{
		return m_cellSpinModel.getCurrentAnimationName ();
	}

	public void playPressedAndMoved ()
	{
		bool setUpPose = true;
		playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, callback: (bool val) => {
			playCellAnimation (CellAnimations.eChopLoop, loop: true, timeScale: 1f, setUpPose: setUpPose);
		}, setUpPose: setUpPose);
	}

	public void scaleCandyBasket (Vector3 scale, float time)
	{
		// Tweens the blocker model to the given scale over 0.05 seconds with DOTween.
		m_blockerSpinModel.transform.DOScale (scale, 0.05f);
	}

	public void collectItem (Almevia.IngredientsType itemtype, Vector3 pos, bool isAllocatedPos)
	{
		// Reports the cell's current ingredient as collected, then empties the cell and removes
		// its booster.
		RYGamePlayer.SharedInstance ().collectedIngredients (m_cellIndex);
		changeCellTypeTo (IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
		RYItemCollection ritemc = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableItemPiece ();
		ritemc.transform.localScale = this.gameObject.transform.localScale;
		ritemc.transform.position = this.gameObject.transform.position;
		ritemc.transform.SetParent (RYGameSceneManager.SharedInstance ().mGridManager.m_currentGrid.transform);
		// SetParent keeps the world scale by default, which changes the local scale. Setting the
		// local scale again makes it match the cell's local scale.
		ritemc.transform.localScale = this.gameObject.transform.localScale;

		
		// The item starts one cell-height below the cell. For example, with a y scale of 1 it
		// starts one unit lower, then moves toward pos.
		ritemc.startAnimation (this.gameObject.transform.position + new Vector3(0f,-this.gameObject.transform.localScale.y, 0f), itemtype, pos , isAllocatedPos, this.gameObject.transform.localScale);

		updateCellDisplay (true);
	}

	public void animateFungus ()
	{		
		// Resets the blocker model's scale, plays its pressed clip once, and when that clip ends
		// the cell goes back to a looping idle.
		m_blockerSpinModel.transform.localScale = Vector3.one;
		string clip = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, CellAnimations.ePressed, false);
		m_blockerSpinModel.playAnimation (clip, false, (bool val) => {
			playCellAnimation (CellAnimations.eIdle, loop: true, timeScale: 1f, setUpPose: true);
		}, isSpeedy: true);
	}

	public bool ENABLE_BLOCKER_DESTRUCTION {
		// Setting this to true clears the destroyed-this-turn flag, allows the honey jar animation
		// and clears the monster's adjacent-match flag. Setting it to false does the opposite.
		set {
			m_blockerDestroyedInThisTurn = !value;
			m_canAnimateHoneyJar = value;

			if (m_monsterData != null) {
				m_monsterData.m_IsAdjacentMatchMadeInThisTurn = !value;
			}
		}
	}

	#endregion

	#region PUBLIC_API

	public string getAnimationNameByState (Almevia.CellAnimations anim)
	{
		string clip = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, anim, false);
		return clip;
	}

	/// <summary>
	/// Handles three groups of cells. Breakable blockers lose one strength when their chop clip
	/// finishes. Glaze loses a strength equal to the number of cells of its ingredient affected by
	/// the booster or in the match. The listed cell types only play a chop.
	/// </summary>
	public void boosterAffectedBlocker ()
	{
		RYGridManager gridM = RYGameSceneManager.SharedInstance ().mGridManager;

		if (RYGamePlayer.SharedInstance ().IsBreakableBlocker (m_cellBlockerType))
		{
			string clip = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, CellAnimations.eChop, false);

			isAnimationCompleted = false;
			if (m_cellBlockerType == IngredientBlockers.eFungus) {
				// Hitting fungus stops fungus from spawning on the grid.
				RYGameSceneManager.SharedInstance ().mGridManager.setFungusSpawning (false);
			}
			// A blocker already hit this turn ignores further hits unless multiple destruction is
			// allowed. Mussels at strength 1 are ignored too. In both skipped cases the busy flag
			// is set back to true at once.
			if (!m_blockerDestroyedInThisTurn || m_allowMultipleBlockerDestruction) {
				
				if (m_cellBlockerType != IngredientBlockers.eMussels || m_blocker_strength != 1) {
					m_blockerDestroyedInThisTurn = true;
					if (m_cellBlockerType == IngredientBlockers.eOilSpill ||
						m_cellBlockerType == IngredientBlockers.eFungus ||
						m_cellBlockerType == IngredientBlockers.eCharcoal) {
						animateBlockerPieces ();
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_oildrop_fungus_removal_01);
					} else if (m_cellBlockerType == IngredientBlockers.eColorEater ||
						m_cellBlockerType == IngredientBlockers.eSelfSameColorEater) {
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_mouse_hit);
					} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
						animateBlockerPieces ();
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_egg_blocker_breakage);
					} else if (m_cellBlockerType == IngredientBlockers.eRedPot || m_cellBlockerType == IngredientBlockers.ePinkPot
						|| m_cellBlockerType == IngredientBlockers.eYellowPot || m_cellBlockerType == IngredientBlockers.eGreenPot
						|| m_cellBlockerType == IngredientBlockers.eBrownPot) {
						RYSpiderCollections spiderCollection = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.GetAvailableAnimation<RYSpiderCollections> ();
						spiderCollection.Animate (m_cellBlockerType, this.gameObject.transform.position);
					} else if (m_cellBlockerType == IngredientBlockers.eMussels) {

					} else if (m_cellBlockerType == IngredientBlockers.eHoney) {
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_oildrop_fungus_removal_01);
					} else if (m_cellBlockerType == IngredientBlockers.eIceCube) {
						animateBlockerPieces ();
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_sideblock_removal_01);
                    } else if (m_cellBlockerType != IngredientBlockers.eNone) {
						animateBlockerPieces ();
						RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_blocker_removal_01);
					}

					// Strength is only lowered when the chop clip completes, so the cell stays
					// busy until then. At zero the blocker is reported broken, plays its
					// collection effect, and is removed while the ingredient and booster stay.
					m_blockerSpinModel.playAnimation (clip, false, (bool val) => {
						m_blocker_strength -= 1;
						if (m_blocker_strength <= 0) {
							RYGamePlayer.SharedInstance ().brokeBlockers (m_cellBlockerType);
                            if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker
                                || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker
								|| m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker) {
								cupcakeCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
							chickEggCollectionAnimation ();
                        } else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn) {
							genericCollectionAnimation ();
						} else if (m_cellBlockerType == IngredientBlockers.eHoney) {
							genericCollectionAnimation ();
                            if (!RYGameSceneManager.SharedInstance().mGridManager.IsHoneyHasStrengthIsOne (x_CoOrdinate, y_CoOrdinate))
							{
						
							}
						}
						changeCellTypeTo (m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
						}
						updateCellDisplay (true); 
						isAnimationCompleted = true;
					}, isSpeedy: true);
				}
				else {
					isAnimationCompleted = true;
				}

			} else {
				isAnimationCompleted = true;
			}

			// In every breakable-blocker case, the cell model switches to a looping idle clip.
			string damageClip = RYCellDisplayManager.SharedInstance ().getExplicityIngredientAnimationNames (this, CellAnimations.eIdle);
			m_cellSpinModel.playAnimation (damageClip, isLoop: true, isSpeedy: true);
		} else if (CELL_TYPE == CellTypes.eGlaze) {
			string clipIdle = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, CellAnimations.eIdle, false);
			m_blockerSpinModel.playAnimation (clipIdle, false, isComplete: (bool val) => {
				List<RYCell> matchedList = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;
				// For example, glaze at 5, with 2 cells of its ingredient hit by the booster and 3
				// in the match, drops to 0 and is reported broken.
				m_blocker_strength -= (gridM.totalCellsAffectedByBooster(m_cellIndex) + gridM.totalCellsOfTypeInMatch(m_cellIndex));

				m_blocker_strength = m_blocker_strength >= 0 ? m_blocker_strength : 0;
				// The clamped strength is written before the zero check, so the display also
				// reflects partial damage.
				changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength);
				if (m_blocker_strength <= 0) {
					RYGamePlayer.SharedInstance().brokeBlockers (m_cellBlockerType);
                    if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker 
                        || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker
						|| m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker) {
						cupcakeCollectionAnimation ();
					} 
					changeCellTypeTo (m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
				}
				updateCellDisplay (true); 
				isAnimationCompleted = true;		
			}, isSpeedy: false);
		} else if (CELL_TYPE == CellTypes.ePumkin) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eCrate) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eCrabCrate) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.ePlant) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eChocolateMonster || CELL_TYPE == CellTypes.eJumpingMonster || CELL_TYPE == CellTypes.eJumpingBunny) {			
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eCrab) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eJar) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eLargeBlockerBottom) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eJelly) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		} else if (CELL_TYPE == CellTypes.eJumpingBunny) {
			playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		}
			else if (CELL_TYPE == CellTypes.eHoneyJar) {
				playCellAnimation (CellAnimations.eChop, loop: false, timeScale: 1f, setUpPose: true);
		}
	}

	public List<int> JELLY_ADJACENT_CELL_DESTROYED {
		get {
			// Holds the ingredient types of broken neighbours as ints. It is null until the first
			// one is recorded and is reset to null after a jelly is repainted.
			return mJellyAdjacentCellsType;
		}
	}


	private void JellyAdjacentCellBroken (IngredientsType inType)
	{
		// Duplicate types are recorded only once, and the jelly check runs after each record.
		int cellType = (int)inType;
		if (mJellyAdjacentCellsType == null) {
			mJellyAdjacentCellsType = new List<int> ();
		}
		if (mJellyAdjacentCellsType.Contains (cellType) == false)
			mJellyAdjacentCellsType.Add (cellType);

		ChangeJellyType ();
	}

	public void ChangeJellyType (IngredientsType inType)
	{		
		// Repaints the cell to the given ingredient while keeping its blocker, strength and
		// booster, and clears the neighbour list. The display is only refreshed when the spiral
		// effect finishes.
		changeCellTypeTo (inType, m_cellBlockerType, m_blocker_strength, m_booster);
		mJellyAdjacentCellsType = null;
		RYGridManager gridm = RYGameSceneManager.SharedInstance ().mGridManager;
		RYSpiralEffect spiralEffect = gridm.m_piecesMechanism.getAvailableSpiralEffect ();
		spiralEffect.StartEffect (this.gameObject.transform.position, inType, () => {
			updateCellDisplay (true);           
		});
	}

	private void ChangeJellyType ()
	{
		// Acts only on a wobbly jelly whose ingredient is no longer valid, and marks its blocker
		// as destroyed this turn.
		if (m_cellBlockerType == IngredientBlockers.eWobblyJelly && !RYGamePlayer.SharedInstance ().IsValidIngredient (m_cellIndex)) {
			// This Jelly has been destoryed, Ingridient has been changed.
			m_blockerDestroyedInThisTurn = true;
			// Which strategy is used depends on whether the final layout can load or the drop
			// percentage has been reached.
			bool hasCompletePropDis = RYGridConfigManger.Instance ().CanLoadFinalLayout () || RYGridConfigManger.Instance ().DropPercentageReached;
			List<int> nearByJellyTypes = JELLY_ADJACENT_CELL_DESTROYED;
			if (nearByJellyTypes != null) {
				IngredientsType ingredientType = IngredientsType.eNone;
				// A single neighbour type is used as it is. With more than one, the distribution
				// array is indexed by the type's int value.
				if (nearByJellyTypes.Count == 1) {
					ingredientType = (IngredientsType)nearByJellyTypes [0];
				} else {					
					float[] distributionArray = RYGridConfigManger.Instance ().GetCurrentPercentageDistribution ();
					int targetIndex = nearByJellyTypes [0];
					// Picks the rarest type with a nonzero percentage. For example, with
					// percentages [0.5, 0.2, 0.3] and neighbours 0, 1 and 2, type 1 is chosen.
					if (!hasCompletePropDis) {                        
						// Try Finding low percentage key
						for (int counter = 1; counter < nearByJellyTypes.Count; counter++) {
							float nextPercentage = distributionArray [nearByJellyTypes [counter]];
							if (nextPercentage != 0 && distributionArray [targetIndex] > nextPercentage) {
								targetIndex = nearByJellyTypes [counter];
							}
						}										
					} else if (hasCompletePropDis) {
						// pick highest Percentage
						for (int counter = 1; counter < nearByJellyTypes.Count; counter++) {
							float nextPercentage = distributionArray [nearByJellyTypes [counter]];
							if (nextPercentage != 0 && distributionArray [targetIndex] < nextPercentage) {
								targetIndex = nearByJellyTypes [counter];
							}
						}
					}
					ingredientType = (IngredientsType)targetIndex;
				}
				ChangeJellyType (ingredientType);
			}
		}
	}
	#endregion
}
