/*
 * Resolves what happens to one grid tile when a match chops it or a booster blast reaches it.
 * Blocker strength is lowered, goal counters are reported to RYGamePlayer, pooled collection
 * pieces are launched, and the grid manager is told to continue with nextCellToChop(m_matchIndex).
 * A match enters through playChopAnimation. A blast enters through newCircularBlastEffect, then
 * waitForEffect, then eachCellBlast. Other code polls the IsNewBoosterEffectCompleted and
 * isAnimationCompleted flags to learn when a tile is done. Custom boosters remove their own bit
 * from m_booster.m_boosterIndex, choose target cells and schedule delayed changes on them. Candies
 * moving along paths and baskets being filled are also handled here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Almevia;


public partial class RYCell : MonoBehaviour, IRYCell
{
    #region BLAST EFFECT
    /// <summary>
    /// Shrinks the tile, then either shows the booster's own blast (val true) or continues into the
    /// tile's own blast. myScale stays Vector3.zero unless the cell holds an ingredient that is not
    /// valid and is not eNone; only then does the tween keep the tile at its current scale instead
    /// of shrinking it away.
    /// </summary>
    private void newCircularBlastEffect(bool val, int inBooster)
    {
        // Cleared first so that anything waiting on this flag, such as
        // playAnimationForAffectedCells, holds until a branch below or in eachCellBlast sets it
        // back to true.
        IsNewBoosterEffectCompleted = false;
        Sequence soundSequence = DOTween.Sequence();
        Vector3 myScale = Vector3.zero;

        if (!RYGamePlayer.SharedInstance().IsValidIngredient(m_cellIndex) && m_cellIndex != IngredientsType.eNone)
        {
            myScale = gameObject.transform.localScale;
        }

        // OnComplete is attached to the sequence returned by Append, so the callback runs only
        // once the delayed 0.1 s scale tween has ended.
        soundSequence.Append(transform.DOScale(myScale, 0.1F).SetEase(Ease.Linear).SetDelay(0.1F)).OnComplete(delegate
               {
                   
                   // The blast particle is skipped when either the incoming booster mask or
                   // mAffectedBooster has the eEatAll bit set. Both are checked as bitmasks, so a
                   // combined mask containing eEatAll also suppresses it.
                   if ((inBooster & BoosterType.eEatAll) == 0 && ((mAffectedBooster & BoosterType.eEatAll) == 0))
                   {
                       // The effect comes from the shared pool in m_piecesMechanism and is moved
                       // onto this tile before it starts.
                       RYEachCellblastEffect lEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getCellBlastEffect();
                       lEffect.gameObject.transform.position = gameObject.transform.position;
                       lEffect.StartParticleAnimation(val);
                   }

                   // A booster's own circular blast (val, from animateAffectedCellsList, which has
                   // already set its cells off) only shows, and is complete here. A tile hit by a
                   // blast goes on to its blast, which starts only after the scale tween has
                   // finished, plus another 0.1 s in waitForEffect. Any visual change made to the
                   // tile before then is shown under the shrinking tile.
                   if (val)
                       IsNewBoosterEffectCompleted = true;
                   else
                       StartCoroutine(waitForEffect(inBooster));
               });
    }

    /// <summary>
    /// A fixed 0.1 s pause between the end of the shrink tween and the tile's own blast. Nothing
    /// else is checked during the wait.
    /// </summary>
    IEnumerator waitForEffect(int boosterIndex)
    {
        yield return new WaitForSeconds(0.1F);
        StartCoroutine(eachCellBlast(boosterIndex));
    }

    /// <summary>
    /// Applies a booster hit to this tile. The order is fixed: record booster use, pass the blast
    /// on to affected cells, then adjacent cells, then sticks, and only then resolve this tile by
    /// CELL_TYPE. Every branch except the last sets IsNewBoosterEffectCompleted and calls
    /// nextCellToChop itself; the last branch leaves completion to playPiece. There is no yield
    /// before the final one, so the whole body runs in the frame the coroutine starts.
    /// </summary>
    IEnumerator eachCellBlast(int boosterIndex)
    {

        // Uses the mask passed in rather than m_booster, so the caller decides which bits are
        // counted.
        userUsedBooster(boosterIndex);
        animateAffectedCellsList(boosterIndex);

        affectedAdjcentCellsAnimations();
        animateAffectedSticks();
        if (CELL_TYPE == CellTypes.eGlaze)
        {
            // Cached so the completion callback below and the strength maths share one grid
            // manager reference.
            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;

            IsNewBoosterEffectCompleted = false;
			bool isBlockerAnimationPlayed = false;
            // Oil spill, fungus and charcoal get their own removal sound. Any other blocker gets
            // the generic one. Both cases animate the blocker pieces and mark the animation as
            // played.
            if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
            {
                animateBlockerPieces();
				isBlockerAnimationPlayed = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
            }
            else if (m_cellBlockerType != IngredientBlockers.eNone)
            {
                animateBlockerPieces();
				isBlockerAnimationPlayed = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
            }

            string glaceAnimationIdleName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop, false);
            // The callback re-enables hammer control only when a blocker animation was actually
            // started above and the game has already ended. A bare glaze chop leaves the hammer
            // state alone.
            m_blockerSpinModel.playAnimation(glaceAnimationIdleName, false, delegate (bool val)
            {
				if(isBlockerAnimationPlayed)
				{
					if(lGridManager.hasGameEnded)
					{
						lGridManager.m_gameEndManager.enableHammerControl();
						lGridManager.m_gameEndManager.mIsDeactiveHammerEngine = false;
					}
				}
            });

            List<RYCell> lMatchedCells = lGridManager.MATCHED_CELLS;

			int lTotalCellsToDecrementBlockerStrength = 0;
            // A tile that is part of the current match loses one strength per same-type cell in
            // the match plus one per cell of that type hit by a booster. A tile hit only by the
            // blast loses one. Worked example: strength 5, three cherries matched and none hit by
            // a booster, gives 5 - 3 = 2.
            if (lMatchedCells != null && lMatchedCells.Contains(this))
            {
                lTotalCellsToDecrementBlockerStrength += lGridManager.totalCellsOfTypeInMatch(CELL_INDEX) + lGridManager.totalCellsAffectedByBooster(CELL_INDEX);
                m_blocker_strength -= lTotalCellsToDecrementBlockerStrength;

               // In ingredient-drop levels, a cherry glaze in a match that covers several glazes
               // is cleared outright, whatever the count above produced.
               if(RYGamePlayer.SharedInstance().CurrentLevelMode == LevelMode.Mode_Ingredients_Drop
			       && CELL_INDEX == IngredientsType.eCherry
			       && lGridManager.isMultipleGlazeMatch(lMatchedCells))
            {
			        m_blocker_strength = 0;
			    }

            }
            else
            {
                m_blocker_strength--;
            }

			//to avoid blocker strength goes to negative
			if(m_blocker_strength <= lTotalCellsToDecrementBlockerStrength)	
			{
				m_blocker_strength += lTotalCellsToDecrementBlockerStrength - 1; //-1 to take care for clean up gameover case.
			}

            // The new strength is written to the cell before the removal checks, so the display
            // and any strength-based state reflect it even when the blocker survives.
            changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);

            // During a clean-up run, each remaining strength point is reported as one broken
            // blocker through brokeBlockers(type, 1). Strength 2 gives two calls. The removal
            // sound then plays once after the loop.
            if (lGridManager.m_isCleanUpRun)
            {
                for (int i = 0; i < m_blocker_strength; i++)
                {
                    RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

                    if (m_blocker_strength <= 0)
                    {

                        if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
                        {

                            ///Cupcakes collections aniamtiojn
                            cupcakeCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
                        {
                            ///Chick egg animation
                            chickEggCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eBread ||
                                                    m_cellBlockerType == IngredientBlockers.ePopCorn ||
                                                    m_cellBlockerType == IngredientBlockers.eHoney ||
                                                    m_cellBlockerType == IngredientBlockers.eMussels)
                        {

                            ///Genric collection Aniamtion
                            genericCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eStarPanelBarrier ||
                                                    m_cellBlockerType == IngredientBlockers.eLayeredJam)
                        {
                            genericCollectionAnimation();
                        }

                        changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
                    }
                }
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0F, 1F, 1F);
            }
			else
			{
			 // Outside clean-up, a blocker counts as broken only once its strength is at or below
			 // zero. The collection animation is then picked by blocker family, and the cell is
			 // reset to no blocker with strength 0.
			 if (m_blocker_strength <= 0)
				{
					RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

					// The six counter-blocker variants, whether moving, stagnant, normal or their
					// colour versions, share the cupcake fly-out.
					if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
						m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
						m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
						m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
						m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
						m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
					{

						///Cupcakes collections aniamtiojn
						cupcakeCollectionAnimation();
					}
					else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
					{
						///Chick egg animation
						chickEggCollectionAnimation();
					}
					else if (m_cellBlockerType == IngredientBlockers.eBread ||
												m_cellBlockerType == IngredientBlockers.ePopCorn ||
                                                m_cellBlockerType == IngredientBlockers.eHoney ||
												m_cellBlockerType == IngredientBlockers.eMussels)
					{

						///Genric collection Aniamtion
						genericCollectionAnimation();
					}
                    else if (m_cellBlockerType == IngredientBlockers.eStarPanelBarrier ||
                            m_cellBlockerType == IngredientBlockers.eLayeredJam)
                    {
                        genericCollectionAnimation();
                    }

					changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
				}
			}

            // The display is refreshed after all type changes so it reflects the final blocker
            // state.
            updateCellDisplay();

            IsNewBoosterEffectCompleted = true;
            // m_matchIndex is whatever playChopAnimation last stored, so the grid manager
            // continues in the sequence this tile was chopped from.
            lGridManager.nextCellToChop(m_matchIndex);
        }
        else if (CELL_TYPE == CellTypes.eBasket) /////TO Blast all cadny baskes
        {
            IsNewBoosterEffectCompleted = false;
			bool isBlockerAnimationPlayed = false;
            // Unlike the glaze branch, other blocker types here only play the sound.
            // animateBlockerPieces and the hammer re-enable happen only for oil spill, fungus and
            // charcoal.
            if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
            {
                animateBlockerPieces();
				isBlockerAnimationPlayed = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
            }
            else if(m_cellBlockerType != IngredientBlockers.eNone)
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
            }

            string glaceAnimationIdleName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop, false);
            m_blockerSpinModel.playAnimation(glaceAnimationIdleName, false, delegate (bool val)
            {
				if(isBlockerAnimationPlayed)
				{

					if(RYGameSceneManager.SharedInstance().mGridManager.hasGameEnded)
					{
						RYGameSceneManager.SharedInstance().mGridManager.m_gameEndManager.enableHammerControl();
						RYGameSceneManager.SharedInstance().mGridManager.m_gameEndManager.mIsDeactiveHammerEngine = false;
					}

				}

            });

            // A candy basket break is counted on every basket blast, before any strength check.
            RYGamePlayer.SharedInstance().brokeBlockers(IngredientBlockers.eCandyBasket);

            List<RYCell> lMatchedCells = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;

            // Both outcomes assign 0, so the removal block below runs for every basket tile that
            // reaches this branch.
            if (RYGameSceneManager.SharedInstance().mGridManager.isMultipleBasketMatch(lMatchedCells))
            {
                m_blocker_strength = 0;
            }
            else
            {
                m_blocker_strength = 0;
            }

            changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);

            if (m_blocker_strength <= 0)
            {
                // Egg baskets use the chick-egg animation. Other blocker types are removed without
                // a fly-out.
                if (m_cellBlockerType == IngredientBlockers.eBasket)
                {
                    chickEggCollectionAnimation();
                }

                // Unlike the glaze branch, the current m_booster is passed on, so a booster
                // sitting on the tile survives the basket being cleared.
                changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
            }
            IsNewBoosterEffectCompleted = true;
            RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
        }
        else if (CELL_TYPE == CellTypes.eCandies || CELL_TYPE == CellTypes.eSkyCandy)/////TO Blast all candy lock cells
        {
            // Candy tiles do not lose strength here. They are removed only if their strength is
            // already zero or below; otherwise only the blocker effects and sound play.
            IsNewBoosterEffectCompleted = false;
            
            if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
            {
                animateBlockerPieces();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
            }
            else if(m_cellBlockerType != IngredientBlockers.eNone)
            {
                animateBlockerPieces();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
            }

            if (m_blocker_strength <= 0)
            {
                RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
                changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
            }

            updateCellDisplay();
            IsNewBoosterEffectCompleted = true;
            RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
        }
        else if (RYGameSceneManager.SharedInstance().mGridManager.isPuzzelPackMission(RYGamePlayer.SharedInstance().CURRENT_LEVEL) && CELL_TYPE == CellTypes.eCollect_x)
        {
            IsNewBoosterEffectCompleted = false;
            playChopAnimation((int)PuzzelScoreType.eSkyCounter);
            updateCellDisplay();
            IsNewBoosterEffectCompleted = true;
            RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
        }
        else
        {
            // Any other tile shows its score popup and hands completion to the playPiece
            // coroutine.
            animateScoreValueOnIngredient();

            StartCoroutine(playPiece());
        }
        yield return null;
    }
    /// <summary>
    /// Reports the whole mask once to usedBoostersCount, then calls userUsedTheBooster(CELL_INDEX)
    /// once for each tested bit that is set. A mask of 0 gives only the first call. A mask with two
    /// tested bits set gives two extra calls for the same ingredient.
    /// </summary>
    private void userUsedBooster(int boosterIndex)
    {
        RYGamePlayer.SharedInstance().usedBoostersCount(boosterIndex);

        // Some bits are tested by raw numeric values and others by named BoosterType constants.
        // Each test is independent, so the order does not matter.
        if ((boosterIndex & 1) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.eMultipleIngredientConverter) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.eMagicalHatBooster) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 2) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.eMoves) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 256) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 512) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.ePestBuster) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.eEatAll) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 4) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 32) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & 1024) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
        if ((boosterIndex & BoosterType.eElfBooster) != 0)
        {
            RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
        }
    }
    #endregion

    #region CANDY COLLECTION AND ROTATOR
    /// <summary>
    /// Sends this tile along positions while a pooled trail follows the same path. The sorting
    /// order is raised to 23 so the tile draws above the board. SetSpeedBased makes 7 a speed of 7
    /// units per second rather than a duration, so longer paths take longer. callback is optional
    /// and may be null.
    /// </summary>
    public void moveCandy(List<Vector3> positions, bool isCollected, Action<bool> callback)
    {
        changeSortingOrder(23);
        RYCandyTrail lCandyTrail = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCandyTrail();
        lCandyTrail.transform.localScale = Vector3.one;
        lCandyTrail.transform.position = gameObject.transform.position;
        lCandyTrail.startAnimation(positions, 7F);

        if (isCollected)
        {
            // A collected candy keeps spinning and vanishes on arrival while
            // waitAndShowCandyCollectEffect runs. The tweens get string ids so collectedCandy can
            // stop them.
            gameObject.transform.DOPath(positions.ToArray(), 7F, PathType.Linear).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                StartCoroutine(waitAndShowCandyCollectEffect());
                // A zero-duration relative rotation of 50 degrees repeated with incremental
                // infinite loops gives a continuous spin. It runs until
                // DOTween.Kill("rotateCandy") is called.
                m_cellSpinModel.transform.DOLocalRotate(new Vector3(0, 0, 50), 0).SetRelative(true).SetLoops(-1, LoopType.Incremental).SetId("rotateCandy");
                // A zero-duration scale to zero hides the spin model at once. Its OnComplete is
                // where the caller hears the candy arrived.
                m_cellSpinModel.transform.DOScale(new Vector3(0, 0, 0), 0).SetId("scaleCandy").OnComplete(()=>
                {
                   if(callback != null)
                        callback(true);
                });
            });
        }
        else
        {
            // An uncollected candy only travels. The callback is told true on arrival and nothing
            // else happens to the tile.
            gameObject.transform.DOPath(positions.ToArray(), 7F, PathType.Linear).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                if (callback != null)
                        callback(true);
            });
        }
    }

    /// <summary>
    /// The effect appears 0.5 s after arrival, and the basket is credited 0.1 s later, so
    /// collectedCandy runs about 0.6 s after the path ends.
    /// </summary>
    IEnumerator waitAndShowCandyCollectEffect()
    {
        yield return new WaitForSeconds(0.5F);
        RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.showChocolateCollectEffect(this);
        yield return new WaitForSeconds(0.1F);
        collectedCandy();
        yield return null;
    }

    /// <summary>
    /// Credits one candy into this cell's basket. It bumps the chocolate-collect achievement, stops
    /// the arrival tweens, clears the booster, restores the spin model's transform, then either
    /// completes or closes the basket.
    /// </summary>
    public void collectedCandy()
    {
        ///achivement check for candy collected
        int lTotalCount = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Chocolates_x);
        // The achievement receives the new total rather than an increment. Progress 4 is passed on
        // as 5.
        lTotalCount++;
        RYAchievementManager.SharedInstance().AchievementCheckForChocolatesCollect(lTotalCount);

        RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED = true;
        // DOTween.Kill by id stops every tween carrying that id, not only those on this cell.
        DOTween.Kill("rotateCandy");
        DOTween.Kill("scaleCandy");

        // The booster is replaced by a fresh BoosterData instead of being set to null, so later
        // null checks on m_booster still pass.
        m_booster = new BoosterData();

        // The spin tweens left the model at zero scale and rotated. Both local and world rotation
        // are reset so the model shows upright again.
        m_cellSpinModel.transform.localScale = Vector3.one;
        m_cellSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_cellSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // The strength is clamped at 0. With 3 it becomes 2: the goals panel updates and the
        // basket closes after a delay. With 1 it becomes 0: the basket collection plays and the
        // blocker is removed.
        m_blocker_strength -= 1;
        m_blocker_strength = m_blocker_strength >= 0 ? m_blocker_strength : 0;
        if (m_blocker_strength <= 0)
        {
            basketCollectionAnimation();
            changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, m_blocker_strength, null);
            updateCellDisplay();
        }
        else
        {
            RYGamePlayer.SharedInstance().updateBasketBlockerGoalsPanel();
            StartCoroutine(CloseCandyBasket());
        }
    }

    /// <summary>
    /// Waits 1.4 s, which lets the collect effect play, then returns to the bouncy idle and starts
    /// changeCellBlockerAfterTime.
    /// </summary>
    IEnumerator CloseCandyBasket()
    {
        yield return new WaitForSeconds(1.4F);
        playCellAnimation(CellAnimations.eBouncyIdle, true);
        StartCoroutine(changeCellBlockerAfterTime());
        yield return null;
    }

    /// <summary>
    /// The flip clip name is the entry for the current ingredient in m_IngridientTypeName, indexed
    /// by the enum's integer value, with the suffix "rt_blur_flip" added. The switch to toChange
    /// waits for the clip's completion callback. Blocker, strength and booster data are kept as
    /// they are.
    /// </summary>
    public void rotatorAnimation(IngredientsType toChange)
    {
        string glaceAnimationIdleName = RYCellDisplayManager.SharedInstance().m_IngridientTypeName[(int)m_cellIndex];
        glaceAnimationIdleName = glaceAnimationIdleName + "rt_blur_flip";

        changeSortingOrder(20);

        m_cellSpinModel.playAnimationNoRandom(glaceAnimationIdleName, false, delegate (bool val)
        {
            changeCellTypeTo(toChange, CELL_BLOCKER, BLOCKER_STRENGTH, CELL_BOOSTER_DATA);
            updateCellDisplay();
            playCellAnimation(CellAnimations.eIdle, true);
        });
    }
    #endregion

    #region CHOP ANIMATION
    /// <summary>
    /// Resolves a match chop for this tile. While isAnimationCompleted is false, repeat calls do
    /// nothing. index becomes m_matchIndex, which every nextCellToChop call below passes back to
    /// the grid manager.
    /// </summary>
    public void playChopAnimation(int index)
    {
        // The mask is copied into lBoosterCheck before movesBoosterAnimation and
        // customBoosterActions remove their bits from m_booster. userUsedBooster and
        // animateAffectedCellsList below therefore still see the original mask.
        int lBoosterCheck = 0;
        if (m_booster != null)
        {
            lBoosterCheck = m_booster.m_boosterIndex;
        }

        if (isAnimationCompleted == true)
        {
            // The spin model is hidden right away. Any collection or blocker animation started
            // below plays with the tile itself already gone.
            m_cellSpinModel.gameObject.SetActive(false);
            isAnimationCompleted = false;

            movesBoosterAnimation();
            customBoosterActions();
            // Ingredients count towards collection goals only when no blocker covers them. Blocked
            // tiles are scored in the blocker branches.
            if (m_cellIndex != IngredientsType.eNone && m_cellBlockerType == IngredientBlockers.eNone)
            {
                ///Collect the ingredients
                RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex);
				RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);

            }

            // m_matchIndex must be set before any branch calls nextCellToChop. eachCellBlast
            // below runs immediately and reads it.
            m_matchIndex = index;
            if ((lBoosterCheck & BoosterType.eEatAll) != 0)
            {

                blastMove();
                // For eEatAll, eachCellBlast resolves glaze and basket tiles fully, so the code
                // below is skipped for them.
                bool lIsResolvedByBlast = CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket;
                // Unlike lBoosterCheck, this reads m_booster after the moves and custom-booster
                // bits have been removed. Because eachCellBlast runs straight through, a glaze or
                // basket tile has already called nextCellToChop when this returns.
                StartCoroutine(eachCellBlast(m_booster != null ? m_booster.m_boosterIndex : 0));
                if (lIsResolvedByBlast)
                {
                    isAnimationCompleted = true;
                    return;
                }

            }
            else
            {
                // The pulse animation plays only when the grid manager reports the relevant sky
                // blockers.
                if (RYGameSceneManager.SharedInstance().mGridManager.CheckParicularSkyBlockers())
                    playCellAnimation(CellAnimations.ePulse, true, 1f, null, true);
                animateScoreValueOnIngredient();
            }
            // The flag stays false until one of the branches below finishes this tile.
            isAnimationCompleted = false;

            userUsedBooster(lBoosterCheck);
            animateAffectedCellsList(lBoosterCheck);

            affectedAdjcentCellsAnimations();
            animateAffectedSticks();

            // This mirrors the glaze branch in eachCellBlast, with two differences: it reports
            // through isAnimationCompleted, and its instant-clear rule is for starfish instead of
            // cherry.
            if (CELL_TYPE == CellTypes.eGlaze)
            {
                RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;
                isAnimationCompleted = false;
				bool isBlockerAnimationPlayed = false;
                if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
                {
                    animateBlockerPieces();
					isBlockerAnimationPlayed = true;
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
                }
                else if (m_cellBlockerType != IngredientBlockers.eNone)
                {
                    animateBlockerPieces();
					isBlockerAnimationPlayed = true;
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
                }

                string glaceAnimationIdleName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop, false);
                m_blockerSpinModel.playAnimation(glaceAnimationIdleName, false, delegate (bool val)
                {
					if(isBlockerAnimationPlayed)
					{					
						if(lGridManager.hasGameEnded)
						{
							lGridManager.m_gameEndManager.enableHammerControl();
							lGridManager.m_gameEndManager.mIsDeactiveHammerEngine = false;
						}
					}
                });

                List<RYCell> lMatchedCells = lGridManager.MATCHED_CELLS;

				int lTotalCellsToDecrementBlockerStrength = 0;
                // Example: a glaze with strength 4, two starfish matched and one starfish hit by a
                // booster loses 3, leaving 1.
                if (lMatchedCells != null && lMatchedCells.Contains(this))
                {
                    lTotalCellsToDecrementBlockerStrength += lGridManager.totalCellsOfTypeInMatch(CELL_INDEX) + lGridManager.totalCellsAffectedByBooster(CELL_INDEX);
                    m_blocker_strength -= lTotalCellsToDecrementBlockerStrength;

					//Starfish
                    if (RYGamePlayer.SharedInstance().CurrentLevelMode == LevelMode.Mode_Ingredients_Drop
                        && CELL_INDEX == IngredientsType.eStarFish
                        && lGridManager.isMultipleGlazeMatch(lMatchedCells))
                    {
                        m_blocker_strength = 0;
                    }

                }
                else
                {
                    m_blocker_strength--;
                }

				//to avoid blocker strength goes to negative
				if(m_blocker_strength <= lTotalCellsToDecrementBlockerStrength)	
				{
					m_blocker_strength += lTotalCellsToDecrementBlockerStrength - 1; //-1 to take care for clean up gameover case.
				}

                changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);

				// In a clean-up run, each remaining strength point is reported as one broken
				// blocker before the single removal sound.
				if(lGridManager.m_isCleanUpRun)
				{
					for(int i = 0; i < m_blocker_strength; i++)
					{
						RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType,1);
						
						if (m_blocker_strength <= 0)
						{
							if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
								m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
								m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
								m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
								m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker  ||
								m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
							{
								
								///Cupcakes collections aniamtiojn
								cupcakeCollectionAnimation();	
							}
							else if(m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
							{
								///Chick egg animation
								chickEggCollectionAnimation();
							}
							else if (m_cellBlockerType == IngredientBlockers.eBread || 
                                    m_cellBlockerType == IngredientBlockers.ePopCorn ||
                                    m_cellBlockerType == IngredientBlockers.eHoney ||
									m_cellBlockerType == IngredientBlockers.eMussels)
							{
									
								///Genric collection Aniamtion
								genericCollectionAnimation();
                            }
                            else if (m_cellBlockerType == IngredientBlockers.eStarPanelBarrier ||
                                m_cellBlockerType == IngredientBlockers.eLayeredJam)
                            {
                                genericCollectionAnimation();
                            }

                            changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
						}
					}
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0F, 1F, 1F);
				}
                else
                {				
					// Outside clean-up, removal happens only once the strength is zero or below,
					// using the same blocker-family animation choice as eachCellBlast.
					if (m_blocker_strength <= 0)
					{
                        if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
                        {
							///Cupcakes collections aniamtiojn
                            cupcakeCollectionAnimation();	
                        }
                        else if(m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
                        {
                            ///Chick egg animation
                            chickEggCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eBread ||
                                m_cellBlockerType == IngredientBlockers.ePopCorn ||
                                m_cellBlockerType == IngredientBlockers.eHoney ||
								m_cellBlockerType == IngredientBlockers.eMussels)
                        {	
							///Genric collection Aniamtion
                            genericCollectionAnimation();
                        }
                        else if (m_cellBlockerType ==IngredientBlockers.eStarPanelBarrier ||
                            m_cellBlockerType == IngredientBlockers.eLayeredJam)
                        {
                            genericCollectionAnimation();
                        }

						changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
					}
                }
                updateCellDisplay();

                isAnimationCompleted = true;
                // Completion is flagged before moving on, so anything polling this tile sees it
                // finished before the next one starts.
                RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
            }
            else if (CELL_TYPE == CellTypes.eBasket)
            {
                isAnimationCompleted = false;

                // The basket break is counted before any blocker effects, on every basket chop.
                RYGamePlayer.SharedInstance().brokeBlockers(IngredientBlockers.eCandyBasket);
                if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
                {
                    animateBlockerPieces();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);


                }
                else if (m_cellBlockerType != IngredientBlockers.eNone)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
                }

                string glaceAnimationIdleName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop, false);
                // The chop clip is played with an empty completion callback. Unlike the glaze
                // branch, the hammer state is not touched here.
                m_blockerSpinModel.playAnimation(glaceAnimationIdleName, false, delegate (bool val)
                {
                    
                });

                List<RYCell> lMatchedCells = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;
                // Both outcomes set the strength to 0.
                if (RYGameSceneManager.SharedInstance().mGridManager.isMultipleCandiMatch(lMatchedCells))
                {
                    m_blocker_strength = 0;
                }
                else
                {
                    m_blocker_strength = 0;
                }

                // A clean-up run on a tile that still holds an ingredient only plays the removal
                // sound here. Every other case goes through the strength check below.
                if (RYGameSceneManager.SharedInstance().mGridManager.m_isCleanUpRun &&
                    m_cellIndex != IngredientsType.eNone)
                {
                    for (int i = 0; i < m_blocker_strength; i++)
                    {

                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex);
                    }

                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0F, 1F, 1F);
                }
                else
                {
                    // Egg baskets fly out as chick eggs. Every other blocker in this branch uses
                    // the candy fly-out. The booster on the tile is kept when the blocker is
                    // cleared.
                    if (m_blocker_strength <= 0)
                    {
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);

                        ///If basket, animate gather eggs
                        if (m_cellBlockerType == IngredientBlockers.eBasket)
                        {
                            chickEggCollectionAnimation();
                        }
                        else
                        {
                            candyCollectionAnimation();
                        }

                        changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
                    }
                }
                updateCellDisplay();
                isAnimationCompleted = true;
                RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
            }
            else if (CELL_TYPE == CellTypes.eCandies || CELL_TYPE == CellTypes.eSkyCandy)
            {
                // Candy tiles are not decremented here. They are cleared only if their strength is
                // already zero or below.
                isAnimationCompleted = false;
                
                if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
                {
                    animateBlockerPieces();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
                

                }
                else if (m_cellBlockerType != IngredientBlockers.eNone)
                {
                    animateBlockerPieces();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
                }

                if (m_blocker_strength <= 0)
                {
                    RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);

                    candyCollectionAnimation();

                    changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
                }
                updateCellDisplay();
                isAnimationCompleted = true;
                RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
            }
            else if (RYGameSceneManager.SharedInstance().mGridManager.isPuzzelPackMission(RYGamePlayer.SharedInstance().CURRENT_LEVEL) && CELL_TYPE == CellTypes.eCollect_x)
            {
                // Both remaining cases hand completion to playPiece, which must set
                // isAnimationCompleted again. Until it does, further chops of this tile are
                // ignored.
                StartCoroutine(playPiece());
            }
            else
            {
                StartCoroutine(playPiece());
            }
        }
    }

    /// <summary>
    /// Each collection helper takes a piece from the m_piecesMechanism pool and copies this tile's
    /// world position and scale onto it before starting it, so the piece starts out looking like
    /// the tile.
    /// </summary>
    private void cupcakeCollectionAnimation()
    {
        RYCupCakeCollection lCupCake = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCupCake();
        lCupCake.transform.localScale = gameObject.transform.localScale;
        lCupCake.transform.position = gameObject.transform.position;
        lCupCake.startAnimation(gameObject.transform.position, m_cellBlockerType, m_cellIndex, this);
    }

    /// <summary>
    /// The basket and candy pieces are always started with eCandyBasket and eCandy, whatever this
    /// cell's own blocker and ingredient are.
    /// </summary>
    private void basketCollectionAnimation()
    {
        RYBasketCollection lBasket = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBasket();
        lBasket.transform.localScale = gameObject.transform.localScale;
        lBasket.transform.position = gameObject.transform.position;
        lBasket.startAnimation(gameObject.transform.position, IngredientBlockers.eCandyBasket, IngredientsType.eCandy, this);
    }

    private void candyCollectionAnimation()
    {
        RYCandyCollection lCandy = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCandyCollection();
        lCandy.transform.localScale = gameObject.transform.localScale;
        lCandy.transform.position = gameObject.transform.position;
        lCandy.startAnimation(gameObject.transform.position, IngredientBlockers.eCandyBasket, IngredientsType.eCandy, this);
    }

    private void chickEggCollectionAnimation()
    {
        RYChickeEggCollection lChickenEgg = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableChickenEgg();
        lChickenEgg.transform.localScale = gameObject.transform.localScale;
        lChickenEgg.transform.position = gameObject.transform.position;
        lChickenEgg.startAnimation(gameObject.transform.position, m_cellBlockerType);
    }

    /// <summary>
    /// Honey records its destroy turn on the grid at this cell's coordinates before anything else.
    /// After that, a blocker type that is a level goal gets a flying piece; any other type only
    /// updates the goals panel directly.
    /// </summary>
    private void genericCollectionAnimation()
    {
        if (m_cellBlockerType == IngredientBlockers.eHoney)
        {
            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;
            lGridManager.SetHoneyJarDestroyTurn(x_CoOrdinate, y_CoOrdinate);
        }
        if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(m_cellBlockerType))
        {
            RYGenericGoalCollection lBread = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
            lBread.transform.localScale = gameObject.transform.localScale;
            lBread.transform.position = gameObject.transform.position;
            lBread.startAnimation(gameObject.transform.position, m_cellBlockerType, m_cellIndex);
        }
        else
        {
            RYGamePlayer.SharedInstance().updateBlockerGoalsPanel(m_cellBlockerType);
        }

    }

    /// <summary>
    /// Polls every frame until IsNewBoosterEffectCompleted is true, then marks the chop finished
    /// and lets the grid move on. This bridges the blast flag to the chop flag.
    /// </summary>
    IEnumerator playAnimationForAffectedCells()
    {
        yield return new WaitWhile(delegate
        {
            return !IsNewBoosterEffectCompleted;
        });
        isAnimationCompleted = true;
        RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);

        yield return null;
    }

    #endregion
    #region Moves Booster
    /// <summary>
    /// Grants CELL_BOOSTER_RANGE extra moves. Range 3 adds 3 to the remaining moves, and the
    /// floating piece shows that range and the new total from 3.5 units above the tile. The eMoves
    /// bit is then removed, so a second chop cannot grant the moves again.
    /// </summary>
    private void movesBoosterAnimation()
    {
        if (m_booster != null && (m_booster.m_boosterIndex & BoosterType.eMoves) != 0)
        {
            int lBoosterRange = CELL_BOOSTER_RANGE;
            RYGamePlayer.SharedInstance().addToTheRemainingMove(lBoosterRange);

            RY3MovesPiece l3Moves = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailable3MovesBoosterPiece();
            l3Moves.StartAnimation(transform.position, new Vector3(0, 3.5F, 0), lBoosterRange, RYGamePlayer.SharedInstance().REMAINING_MOVES, m_booster.m_boosterIndex, m_cellIndex);

            m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(BoosterType.eMoves, m_booster.m_boosterIndex);
        }
    }
    #endregion

    #region Custom Booster Actions
    /// <summary>
    /// When any of the four custom bits is set, the flag is cleared and all four handlers are
    /// called. Each handler checks and removes only its own bit, so one mask can trigger several of
    /// them in the order shown.
    /// </summary>
    private void customBoosterActions()
    {
        if (m_booster != null)
        {
            if ((m_booster.m_boosterIndex & BoosterType.ePestBuster) != 0 ||
                (m_booster.m_boosterIndex & BoosterType.eElfBooster) != 0 ||
                (m_booster.m_boosterIndex & BoosterType.eMultipleIngredientConverter) != 0 ||
                (m_booster.m_boosterIndex & BoosterType.eMagicalHatBooster) != 0)
            {
                isCustomBoosterActionCompleted = false;
                pestBusterAnimation();

                multiIngredientVariantAnimation();
                MagicalHatAnimation();
                ElfBagAnimation();
            }
        }
    }

    /// <summary>
    /// Targets every cell carrying fungus, oil spill or either colour-eater blocker. One particle
    /// flies to each target, and all targets are rewritten together 0.7 s later.
    /// </summary>
    private void pestBusterAnimation()
    {
        if (m_booster != null && (m_booster.m_boosterIndex & BoosterType.ePestBuster) != 0)
        {
            int lBoosterRange = CELL_BOOSTER_RANGE;
            m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(BoosterType.ePestBuster, m_booster.m_boosterIndex);

            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;

            // getBlockerCells' list for fungus is extended in place with the other three types, so
            // the list grows with each AddRange.
            List<RYCell> lSourcesFungusCells = lGridManager.getBlockerCells(IngredientBlockers.eFungus);
            lSourcesFungusCells.AddRange(lGridManager.getBlockerCells(IngredientBlockers.eOilSpill));
            lSourcesFungusCells.AddRange(lGridManager.getBlockerCells(IngredientBlockers.eSelfSameColorEater));
            lSourcesFungusCells.AddRange(lGridManager.getBlockerCells(IngredientBlockers.eColorEater));

            RYPestBusterCenterParticle lPestBusterCenter = lGridManager.m_piecesMechanism.getAvailablePestBusterCenterParticle();
            lPestBusterCenter.transform.position = gameObject.transform.position;
            lPestBusterCenter.startAnimation();

            for (int i = 0; i < lSourcesFungusCells.Count; i++)
            {

                RYPestBusterParticle lPestBusterParticle = lGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
                lPestBusterParticle.transform.position = gameObject.transform.position;
                lPestBusterParticle.startAnimation(lSourcesFungusCells[i], IngredientBoosters.ePestBuster, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            }

            // The clear is scheduled on this cell. If this cell's ingredient changes during the
            // 0.7 s, the changed value is the one written into the targets.
            StartCoroutine(waitAndClearPestAffectedCells(lSourcesFungusCells));
        }
    }

    /// <summary>
    /// After 0.2 s, puts this same tile back as a plain ingredient, with no blocker, at sorting
    /// order 17 and in idle. The temporary hat copy is still on top at that point because it sits
    /// at order 35.
    /// </summary>
    IEnumerator starFromMagicHat()
    {
        yield return new WaitForSeconds(0.2F);
        RYCell lCell = GetComponent<RYCell>();
        if (lCell != null)
        {
            lCell.changeSortingOrder(17);
            lCell.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone);
            lCell.updateCellDisplay();
            lCell.playCellAnimation(CellAnimations.eIdle, true);
        }
        yield return null;
    }

    IEnumerator starFromElfBag()
    {
        yield return new WaitForSeconds(0.2F);
        RYCell lCell = GetComponent<RYCell>();
        if (lCell != null)
        {
            lCell.changeSortingOrder(20);
            lCell.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone);
            lCell.updateCellDisplay();
            lCell.playCellAnimation(CellAnimations.eIdle, true);
        }
        yield return null;
    }
    /// <summary>
    /// Spreads boosters from this tile to cells chosen by the grid manager. This tile and every
    /// cell already in magicalHatSelectedCells are excluded. The chosen cells are added to that
    /// shared list, so later hat or elf bag triggers cannot pick them again.
    /// </summary>
    private void MagicalHatAnimation()
    {
        if (m_booster != null && (m_booster.m_boosterIndex & BoosterType.eMagicalHatBooster) != 0)
        {
            int lBoosterRange = CELL_BOOSTER_RANGE;
            m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(BoosterType.eMagicalHatBooster, m_booster.m_boosterIndex);

            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;

            List<RYCell> lSourcesFungusCells = new List<RYCell>();

            lSourcesFungusCells.AddRange(lGridManager.magicalHatSelectedCells);
            lSourcesFungusCells.Add(this);

            List<RYCell> lTempObject = lGridManager.getCellsToPlaceCustomBooster(IngredientBoosters.eMagicalHatBooster, m_cellIndex, CELL_BOOSTER_RANGE, lSourcesFungusCells);
            lGridManager.magicalHatSelectedCells.AddRange(lTempObject);
            if (lTempObject.Count > 0)
            {
                // A temporary copy of the tile, 10% larger, in pressed state and at sorting order
                // 35, plays over the board and is destroyed after 1 s. It appears only when at
                // least one target was found.
                RYCell lCell = lGridManager.createAExtraCell(this, IngredientBoosters.eMagicalHatBooster);
                lCell.gameObject.transform.position = gameObject.transform.position;
                lCell.gameObject.transform.localScale = (gameObject.transform.localScale * 1.1f);
                lCell.enteredPressedState();
                lCell.changeSortingOrder(35);
                StartCoroutine(starFromMagicHat());
                Destroy(lCell.gameObject, 1);
            }

            IngredientBoosters lOption = IngredientBoosters.eNone;
            for (int i = 0; i < lTempObject.Count; i++)
            {
                // The booster for each target comes from the spawn-order table at the shared
                // CURRENT_MAGICAL_HAT_SPAWN_ORDER. The counter advances once per target, so three
                // targets use three consecutive entries.
                lOption = RYGamePlayer.SharedInstance().kMagicalHatBoosterSpawnOrders[RYGamePlayer.SharedInstance().CURRENT_MAGICAL_HAT_SPAWN_ORDER];


                RYPestBusterParticle lPestBusterParticle = lGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
                lPestBusterParticle.transform.position = gameObject.transform.position;
                lPestBusterParticle.startAnimation(lTempObject[i], lOption, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

                // RYCellDetails holds the pending state: this tile's ingredient, no blocker,
                // strength 0 and the chosen booster. The target applies it after the delay.
                RYCellDetails det = new RYCellDetails();
                int lComputedBoosterRange = RYChefDetailManager.SharedInstance().GetChefBoosterRangeByIngredientType(lOption, m_cellIndex);
                // A chef range of 0 or below is raised to 1. Range 0 becomes 1; range 2 stays 2.
                if (lComputedBoosterRange <= 0)
                {
                    lComputedBoosterRange = 1;
                }

                det.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, new BoosterData(lOption, lComputedBoosterRange));


                RYGamePlayer.SharedInstance().CURRENT_MAGICAL_HAT_SPAWN_ORDER++;
                // The coroutine runs on this tile's MonoBehaviour but is the target's own method,
                // so it waits on the target's isCustomBoosterActionCompleted, not this tile's.
                StartCoroutine(lTempObject[i].waitAndChangeTheCellBooster(det));
            }

            // Setting this flag only affects waits that read this tile's own flag.
            isCustomBoosterActionCompleted = true;
        }
    }
    /// <summary>
    /// Works like the magical hat and shares the same magicalHatSelectedCells exclusion list. The
    /// differences: one range is computed once for all targets, boosters come from the elf spawn
    /// order, and after 2 s a nearby glaze cell is given each target's booster.
    /// </summary>
    private void ElfBagAnimation()
    {
        if (m_booster != null && (m_booster.m_boosterIndex & BoosterType.eElfBooster) != 0)
        {
            int lBoosterRange = CELL_BOOSTER_RANGE;
            m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(BoosterType.eElfBooster, m_booster.m_boosterIndex);

            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;


            List<RYCell> lSourcesFungusCells = new List<RYCell>();

            lSourcesFungusCells.AddRange(lGridManager.magicalHatSelectedCells);
            lSourcesFungusCells.Add(this);
            List<RYCell> lTempObject = lGridManager.getCellsToPlaceCustomBooster(IngredientBoosters.eElfBooster, m_cellIndex, CELL_BOOSTER_RANGE, lSourcesFungusCells);
            lGridManager.magicalHatSelectedCells.AddRange(lTempObject);

            if (lTempObject.Count > 0)
            {
                RYCell lCell = lGridManager.createAExtraCell(this, IngredientBoosters.eElfBooster);
                lCell.gameObject.transform.position = gameObject.transform.position;
                lCell.gameObject.transform.localScale = (gameObject.transform.localScale * 1.1f);
                lCell.enteredPressedState();
                lCell.changeSortingOrder(35);
                StartCoroutine(starFromElfBag());
                Destroy(lCell.gameObject, 1);
            }

            int lComputedBoosterRange = RYGamePlayer.SharedInstance().GetIndivisualBoosterRangeForElfBag(IngredientBoosters.eElfBooster, CELL_BOOSTER_RANGE);
            IngredientBoosters lOption = IngredientBoosters.eNone;
            for (int i = 0; i < lTempObject.Count; i++)
            {
                lOption = RYGamePlayer.SharedInstance().kElfBoosterSpawnOrder[RYGamePlayer.SharedInstance().CURRENT_ELF_BAG_SPAWN_ORDER];

                RYPestBusterParticle lPestBusterParticle = lGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
                lPestBusterParticle.transform.position = gameObject.transform.position;
                lPestBusterParticle.startAnimation(lTempObject[i], lOption, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                
                RYCellDetails det = new RYCellDetails();
                det.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, new BoosterData(lOption, lComputedBoosterRange));

                
                RYGamePlayer.SharedInstance().CURRENT_ELF_BAG_SPAWN_ORDER++;
                StartCoroutine(lTempObject[i].waitAndChangeTheCellBooster(det));
            }

            StartCoroutine(BlastBoosterBagAffectedCells(lTempObject));
        }
    }

    /// <summary>
    /// After 2 s, the pieces mechanism supplies a random glaze cell for each target's coordinates.
    /// That cell is moved onto the target and is set to take the target's current booster mask,
    /// keeping its own blocker and strength. Targets for which it returns null are skipped.
    /// </summary>
    IEnumerator BlastBoosterBagAffectedCells(List<RYCell> affectedCells)
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < affectedCells.Count; i++)
        {

            RYCell lCell = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getRandomCellFromCells(CellTypes.eGlaze, affectedCells[i].x_CoOrdinate, affectedCells[i].y_CoOrdinate, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), RYGameSceneManager.SharedInstance().mGridManager.TOTAL_ROWS, RYGameSceneManager.SharedInstance().mGridManager.TOTAL_COLUMNS);
            if (lCell != null)
            {
                lCell.gameObject.transform.position = affectedCells[i].gameObject.transform.position;
                RYCellDetails det = new RYCellDetails();
                det.changeCellTypeTo(lCell.m_cellIndex, lCell.CELL_BLOCKER, lCell.BLOCKER_STRENGTH, new BoosterData(affectedCells[i].m_booster.m_boosterIndex, lCell.CELL_BOOSTER_RANGE));
                StartCoroutine(lCell.waitAndChangeTheCellBooster(det));
            }



        }
        yield return null;
    }
    #endregion

    #region MultiIngrediant Variant
    /// <summary>
    /// Converts each chosen cell to this tile's ingredient after a particle reaches it. Unlike the
    /// hat and elf bag, no exclusion list is passed, and the targets are not recorded in
    /// magicalHatSelectedCells.
    /// </summary>
    private void multiIngredientVariantAnimation()
    {
        if (m_booster != null && (m_booster.m_boosterIndex & BoosterType.eMultipleIngredientConverter) != 0)
        {
            int lBoosterRange = CELL_BOOSTER_RANGE;
            m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(BoosterType.eMultipleIngredientConverter, m_booster.m_boosterIndex);

            RYGridManager lGridManager = RYGameSceneManager.SharedInstance().mGridManager;

            List<RYCell> lTempObject = lGridManager.getCellsToPlaceCustomBooster(IngredientBoosters.eMultipleIngredientConverter, m_cellIndex, CELL_BOOSTER_RANGE);
            for (int i = 0; i < lTempObject.Count; i++)
            {


                RYPestBusterParticle lPestBusterParticle = lGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
                lPestBusterParticle.transform.position = gameObject.transform.position;
                lPestBusterParticle.startAnimation(lTempObject[i], IngredientBoosters.eMultipleIngredientConverter, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

                StartCoroutine(lTempObject[i].waitAndChangeTheCellType(m_cellIndex));
            }
            isCustomBoosterActionCompleted = true;
        }
    }
    #endregion
    /// <summary>
    /// Waits until this cell's isCustomBoosterActionCompleted is true, then another 0.5 s, applies
    /// the stored state and redraws. The flag is then cleared again, so a later pending change on
    /// the same cell waits for a new signal.
    /// </summary>
    public IEnumerator waitAndChangeTheCellBooster(RYCellDetails det)
    {
        yield return new WaitWhile(delegate
        {
            return !isCustomBoosterActionCompleted;
        });
        yield return new WaitForSeconds(0.5F);
        changeCellTypeTo(det.INGREDIENT_TYPE, det.CELL_BLOCKER, det.BLOCKER_STRENGTH, det.CELL_BOOSTER_DATA);
        updateCellDisplay();
        isCustomBoosterActionCompleted = false;
    }
    /// <summary>
    /// Same gating as waitAndChangeTheCellBooster, but only the ingredient type changes, through
    /// changeCellType. Blocker and booster are left to that method.
    /// </summary>
    public IEnumerator waitAndChangeTheCellType(IngredientsType type)
    {
        yield return new WaitWhile(delegate
        {
            return !isCustomBoosterActionCompleted;
        });
        yield return new WaitForSeconds(0.5F);
        changeCellType(type);
        isCustomBoosterActionCompleted = false;
    }
    /// <summary>
    /// Each affected cell takes this tile's ingredient, keeps its blocker type and booster data,
    /// and has its strength set to 0.
    /// </summary>
    IEnumerator waitAndClearPestAffectedCells(List<RYCell> pestBusterAffectedCells)
    {
        yield return new WaitForSeconds(0.7F);
        for (int i = 0; i < pestBusterAffectedCells.Count; i++)
        {
            pestBusterAffectedCells[i].changeCellTypeTo(m_cellIndex, pestBusterAffectedCells[i].CELL_BLOCKER, 0, pestBusterAffectedCells[i].CELL_BOOSTER_DATA);
            pestBusterAffectedCells[i].updateCellDisplay();
        }

        yield return null;
    }
}
