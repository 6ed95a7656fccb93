/*
 * Plays a requested animation on a grid cell and, when the request is a chop, applies one hit to
 * whatever blocker sits in the cell. A single method picks a branch from the cell's blocker or
 * cell type. In chop branches, m_blockerDestroyedInThisTurn lets at most one hit through per turn,
 * m_blocker_strength is lowered, broken blockers are reported to RYGamePlayer, pooled collection
 * effects are taken from the grid manager's m_piecesMechanism, and the cell is converted or
 * cleared and redrawn. The shared flag isAnimationCompleted is lowered while a hit is being
 * handled and raised again, either before or after the Spine animation ends. Requests that are not
 * chops mostly hand the caller's callback straight to the blocker or cell Spine model.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Almevia;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// anim selects both the animation name and the branch behaviour; eChop is the request that
    /// deals damage. loop, timeScale and setUpPose are forwarded to the Spine models on most paths,
    /// but several branches replace them with fixed values. callback, when given, is invoked with
    /// true on most chop paths, either at once or from the Spine completion handler. On other paths
    /// it is passed to the model as the completion action.
    /// </summary>
    public void playCellAnimation(CellAnimations anim, bool loop, float timeScale = 1f, Action<bool> callback = null, bool setUpPose = true)
    {
        // The cell type is read once at entry, so every branch test below compares against the
        // same value even after a branch converts the cell.
        CellTypes _CELL_TYPE = CELL_TYPE;
        // Cached grid manager, used by the pumpkin, bunny, honey jar and jelly branches to reach
        // pooled effects and honey queries.
        RYGridManager gridM = RYGameSceneManager.SharedInstance().mGridManager;

        // Before any branch runs, pressed and chop requests on a cell carrying a booster with a
        // nonzero index get sorting order 14. Several branches below later override this with 19.
        if (anim == CellAnimations.ePressed || anim == CellAnimations.ePressedLoop || anim == CellAnimations.eChop || anim == CellAnimations.eChopLoop)
        {
            if (m_booster != null && m_booster.m_boosterIndex != 0)
            {
                changeSortingOrder(14);
            }
        }

        // Breakable blockers are tested before any cell type, so a cell holding one takes this
        // branch whatever CELL_TYPE says.
        if (RYGamePlayer.SharedInstance().IsBreakableBlocker(m_cellBlockerType))
        {
            // The name is looked up before strength or type is changed, so the lookup sees the
            // cell as it was before this hit.
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            if (anim == CellAnimations.eChop)
            {
                // Lowered while the hit is applied. It is raised again either when the hit is
                // skipped or once the strength bookkeeping is done, before the blocker animation
                // starts.
                this.isAnimationCompleted = false;
                // Fungus spawning is switched off on every chop of a fungus cell, including chops
                // that the per-turn guard below rejects.
                if (m_cellBlockerType == IngredientBlockers.eFungus)
                {
                    RYGameSceneManager.SharedInstance().mGridManager.setFungusSpawning(false);
                }
                // Only one hit per turn is accepted. Mussels already at strength 1 never take a
                // hit here and fall to the immediate-completion path. For example, mussels at
                // strength 2 go to 1 on the first chop, and every later chop only completes.
                if (m_blockerDestroyedInThisTurn == false && !(m_blocker_strength == 1 && m_cellBlockerType == IngredientBlockers.eMussels))
                {
                    m_blockerDestroyedInThisTurn = true;
                    // Picks the break effect and sound by blocker type. Oil spill, fungus and
                    // charcoal scatter pieces, color eaters only play a hit sound, and honey plays
                    // a sound without pieces. The final else covers every other non-empty blocker,
                    // mussels included, with pieces and the generic removal sound.
                    if (m_cellBlockerType == IngredientBlockers.eOilSpill ||
                        m_cellBlockerType == IngredientBlockers.eFungus ||
                        m_cellBlockerType == IngredientBlockers.eCharcoal)
                    {
                        animateBlockerPieces();
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01, false, 0f, 1f, 1f);
                    }
                    else if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_hit, false, 0, 1f, 1.0f);
                    }
                    else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
                    {
                        animateBlockerPieces();
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_egg_blocker_breakage, false, 0, 1f, 1.0f);
                    }
                    else if (m_cellBlockerType == IngredientBlockers.eHoney)
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01, false, 0f, 1f, 1f);
                    }
                    else if (m_cellBlockerType == IngredientBlockers.eRedPot ||
                             m_cellBlockerType == IngredientBlockers.ePinkPot ||
                             m_cellBlockerType == IngredientBlockers.eYellowPot ||
                             m_cellBlockerType == IngredientBlockers.eGreenPot ||
                             m_cellBlockerType == IngredientBlockers.eBrownPot)
                    {
                        // Pots take a pooled spider animation from the grid's pieces mechanism and
                        // start it at the cell's world position, tagged with the pot type.
                        RYSpiderCollections spider = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.GetAvailableAnimation<RYSpiderCollections>();
                        spider.Animate(m_cellBlockerType, gameObject.transform.position);
                    }
                    else if (m_cellBlockerType == IngredientBlockers.eIceCube)
                    {
                        animateBlockerPieces();
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_sideblock_removal_01, false, 0, 1f, 1.0f);
                    }
                    else if (m_cellBlockerType != IngredientBlockers.eNone)
                    {
                        animateBlockerPieces();
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0, 1f, 1.0f);
                    }
                    // Eggs and color-specific blockers are moved to sorting order 19 for the break
                    // animation, on top of the booster order set at entry.
                    if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg
                        || RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType))
                    {
                        changeSortingOrder(19);
                    }
                    // One point of strength per accepted hit. A blocker at 3 drops to 2 and stays
                    // in place; one at 1 drops to 0 and is broken below.
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        // Each broken blocker is reported once, with its type still intact, before
                        // the cell is converted.
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        // The collection effect depends on the blocker type. The six counter
                        // blocker types use the cupcake animation, the egg uses the chick
                        // animation, and bread, popcorn and honey use the generic one. Every other
                        // type starts no collection effect.
                        if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
                            m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
                        {
                            cupcakeCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
                        {
                            chickEggCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn)
                        {
                            genericCollectionAnimation();
                        }
                        else if (m_cellBlockerType == IngredientBlockers.eHoney)
                        {
                            // Honey first queries the grid with this cell's coordinates, then
                            // starts the generic collection.
                            RYGameSceneManager.SharedInstance().mGridManager.IsHoneyHasStrengthIsOne(x_CoOrdinate, y_CoOrdinate);

                            genericCollectionAnimation();
                        }

                        // Clears the blocker with strength argument 0 while keeping the ingredient
                        // and booster. It runs after the collection effects, so those still see
                        // the old m_cellBlockerType.
                        changeCellTypeTo(this.m_cellIndex, IngredientBlockers.eNone, 0, this.m_booster);

                    }
                    // This runs after any conversion above, so it tests whatever blocker type
                    // changeCellTypeTo left in the field.
                    if (m_cellBlockerType == IngredientBlockers.eMussels)
                    {
                        RYGamePlayer.SharedInstance().UpdateMusselsCount();
                    }
                    this.isAnimationCompleted = true;
                    // The chop animation uses the name looked up before the hit. Its completion
                    // handler reads m_cellBlockerType at the moment the animation ends, not the
                    // value from when it was started.
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        // A color eater that is still present switches to a looping pain
                        // animation, and its display is refreshed with false. Every other blocker
                        // gets a plain display refresh.
                        if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
                        {
                            string anima = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePain);
                            m_blockerSpinModel.playAnimation(anima, true, null);
                            updateCellDisplay(false);
                        }
                        else
                        {
                            updateCellDisplay();
                        }
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    // A hit rejected by the per-turn guard, or a mussel at strength 1, finishes at
                    // once with no animation.
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
            {
                // For color eaters the caller's timeScale is ignored. Unity's float Random.Range
                // returns a speed between 0.9 and 1.2, both ends inclusive.
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale: UnityEngine.Random.Range(0.9f, 1.2f), setUpPose: setUpPose);
            }
            else
            {
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose: setUpPose);
            }
            // After any breakable-blocker request, the ingredient underneath is set looping. A
            // star gets its idle animation and everything else gets the eNone animation name. This
            // starts at once, not when the blocker animation ends.
            string animationNameIngredient = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, m_cellIndex == IngredientsType.eStar ? CellAnimations.eIdle : CellAnimations.eNone);
            m_cellSpinModel.playAnimation(animationNameIngredient, true, null, 1f, true);
        }

        else if (_CELL_TYPE == CellTypes.eGlaze)
        {
            // Glaze takes no damage here. The request only animates the glaze layer, and the
            // ingredient beneath always loops its idle animation.
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose);

            string animationNameIngredient = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, CellAnimations.eIdle);
            m_cellSpinModel.playAnimation(animationNameIngredient, true, null, 1f, true);
        }
        else if (_CELL_TYPE == CellTypes.eCrabCrate)
        {
            // Crab crates follow the generic chop pattern without type-specific effects. Every
            // chop request moves the cell to sorting order 19, even one the guard rejects.
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            if (anim == CellAnimations.eChop)
            {
                changeSortingOrder(19);
                this.isAnimationCompleted = false;

                if (m_blockerDestroyedInThisTurn == false)
                {
                    m_blockerDestroyedInThisTurn = true;
                    animateBlockerPieces();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0, 1f, 1.0f);
                    // At strength 0 the crate is counted and converted to no blocker, keeping the
                    // ingredient and booster. The animation name was fetched before the
                    // conversion.
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        changeCellTypeTo(this.m_cellIndex, IngredientBlockers.eNone, 0, this.m_booster);
                    }
                    // Completion is raised before the chop animation starts. The callback still
                    // waits for the animation to end.
                    this.isAnimationCompleted = true;
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        updateCellDisplay();
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose);
            }

            // As with breakable blockers, the ingredient under the crab crate loops idle if it is
            // a star and otherwise the eNone animation.
            string animationNameIngredient = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, m_cellIndex == IngredientsType.eStar ? CellAnimations.eIdle : CellAnimations.eNone);
            m_cellSpinModel.playAnimation(animationNameIngredient, true, null, 1f, true);
        }
        else if (_CELL_TYPE == CellTypes.eCrate)
        {
            // Crates follow the crab crate pattern, except that the display is also refreshed as
            // soon as the crate breaks and again when the animation ends.
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            if (anim == CellAnimations.eChop)
            {
                this.isAnimationCompleted = false;
                changeSortingOrder(19);
                if (m_blockerDestroyedInThisTurn == false)
                {
                    m_blockerDestroyedInThisTurn = true;
                    animateBlockerPieces();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0, 1f, 1.0f);
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        changeCellTypeTo(this.m_cellIndex, IngredientBlockers.eNone, 0, this.m_booster);
                        // This refresh shows the converted cell while the break animation is still
                        // playing. The completion handler refreshes a second time.
                        updateCellDisplay();
                    }
                    this.isAnimationCompleted = true;
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        updateCellDisplay();
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose);
            }
            string animationNameIngredient = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, m_cellIndex == IngredientsType.eStar ? CellAnimations.eIdle : CellAnimations.eNone);

            m_cellSpinModel.playAnimation(animationNameIngredient, true, null, 1f, true);
        }
        else if (_CELL_TYPE == CellTypes.eBasket)
        {
            // Baskets only play the requested animation on the blocker model. No damage is applied
            // and no ingredient animation is set.
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose);
        }
        else if (_CELL_TYPE == CellTypes.eChocolateMonster)
        {
            // Chocolate monsters take one hit per turn. The final hit removes the monster without
            // playing the chop animation.
            if (anim == CellAnimations.eChop)
            {
                changeSortingOrder(19);
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (m_blockerDestroyedInThisTurn == false)
                {
                    m_blockerDestroyedInThisTurn = true;
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        // On break, a pooled monster collection starts at the cell. The ingredient
                        // and blocker fields are then cleared directly rather than through
                        // changeCellTypeTo, and the callback fires immediately.
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        RYMonsterCollections per = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.GetAvailableAnimation<RYMonsterCollections>();
                        per.Animate(m_cellBlockerType, this.gameObject.transform.position);
                        m_cellIndex = IngredientsType.eNone;
                        m_cellBlockerType = IngredientBlockers.eNone;
                        updateCellDisplay();
                        this.isAnimationCompleted = true;
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }
                    else
                    {
                        // A hit that leaves strength above zero plays the chop animation.
                        // Completion and the callback wait for it to finish.
                        m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                        {
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                            if (callback != null)
                            {
                                callback(true);
                            }
                        }, timeScale, setUpPose);
                    }
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
                // Order 19 is applied again at the end of the chop path, after any callback
                // invoked synchronously above has run.
                changeSortingOrder(19);
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                // Requests that are not chops on the monster ignore the caller's timeScale and
                // setUpPose and use 1 and true.
                m_blockerSpinModel.playAnimation(animationName, loop, callback, 1f, true);
                // The cell is raised to order 19 unless the active tutorial has ID 378. When no
                // tutorial is active, the raise always happens.
                if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 378)
                {
                    changeSortingOrder(19);
                }
            }
        }
        else if (_CELL_TYPE == CellTypes.ePlant)
        {
            if (anim == CellAnimations.eChop)
            {
                changeSortingOrder(19);
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (m_blockerDestroyedInThisTurn == false)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // At strength 1 the plant is not damaged. It is marked grown up in m_plantData
                    // and completes at once, without animation. For example, a plant at 1 stays at
                    // 1 and only its m_grownUp flag changes.
                    if (m_blocker_strength == 1)
                    {
                        m_plantData.m_grownUp = true;
                        this.isAnimationCompleted = true;
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }
                    else
                    {
                        // Above 1 a hit costs one point, so 3 becomes 2 and completion is raised
                        // at once. If strength ends at 0 or below, the plant is counted as broken
                        // and completion stays lowered until the animation ends.
                        m_blocker_strength--;
                        if (m_blocker_strength <= 0)
                        {
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            this.isAnimationCompleted = false;
                        }
                        else
                        {
                            this.isAnimationCompleted = true;
                        }
                        m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                        {
                            if (m_blocker_strength <= 0)
                            {
                                // A broken plant does not leave the cell. Its strength is restored
                                // to m_plantData.m_totalStrength before the redraw.
                                m_blocker_strength = m_plantData.m_totalStrength;
                                updateCellDisplay();
                                this.isAnimationCompleted = true;
                            }
                            else
                            {
                                updateCellDisplay();
                                // Spine's SkeletonAnimation.Update(0) applies the current
                                // animation state to the skeleton without advancing time, so the
                                // refreshed display takes effect in the same frame.
                                m_blockerSpinModel.GetComponent<Spine.Unity.SkeletonAnimation>().Update(0);
                            }
                            if (callback != null)
                            {
                                callback(true);
                            }
                        }, timeScale, setUpPose);
                    }
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
                changeSortingOrder(19);
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                // Requests that are not chops are played with a fixed speed of 1 and setUpPose
                // true, and the cell moves to order 19.
                m_blockerSpinModel.playAnimationNoRandom(animationName, loop, callback, timeScale: 1f, true);
                changeSortingOrder(19);
            }
        }
        else if (_CELL_TYPE == CellTypes.ePumkin)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // For pumpkins, strength is lowered inside the completion handler, so it
                    // changes only after the chop animation has finished.
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        m_blocker_strength--;
                        if (m_blocker_strength <= 0)
                        {
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            animateBlockerPieces();
                            // A pooled pumpkin collection is placed at the cell and given the
                            // cell's local scale. Strength is then reset to 1, so the pumpkin can
                            // grow back rather than leave the cell.
                            RYPumpkinCollection pump = gridM.m_piecesMechanism.getAvailablePumpkin();
                            pump.transform.position = gameObject.transform.position;
                            pump.startAnimation(gameObject.transform.position, m_cellBlockerType);
                            pump.gameObject.transform.localScale = gameObject.transform.localScale;
                            m_blocker_strength = 1;
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        else
                        {
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        // The callback runs before the leaves loop and the waitAndGrowPumpkin
                        // coroutine are started. This applies to broken and damaged pumpkins
                        // alike.
                        if (callback != null)
                        {
                            callback(true);
                        }
                        m_blockerSpinModel.playAnimationNoRandom("pumpkin_leaves", true, null, 1f, true);
                        StartCoroutine(waitAndGrowPumpkin());
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimationNoRandom(animationName, loop, callback, timeScale: 1f, true);
            }
            // Pumpkins end at sorting order 19 for every request, chop or not.
            changeSortingOrder(19);
        }
        else if (_CELL_TYPE == CellTypes.eJumpingBunny)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // For bunnies, strength is lowered at once. Only the final hit plays the chop
                    // animation. A bunny at 2 drops to 1 and completes immediately with no
                    // animation.
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        animateBlockerPieces();
                        // A pooled carrot collection starts at the cell and receives the blocker
                        // model's scale. The carrot's own scale is then set to match the cell.
                        RYBunnyCarotCollection carrot = gridM.m_piecesMechanism.GetAvailableBunnyCarrot();
                        carrot.transform.position = gameObject.transform.position;
                        carrot.startAnimation(gameObject.transform.position, m_cellBlockerType, m_blockerSpinModel.transform.localScale);
                        carrot.gameObject.transform.localScale = gameObject.transform.localScale;
                        m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                        {
                            this.isAnimationCompleted = true;
                            updateCellDisplay();
                            // When the break animation ends, the blocker model is scaled to zero,
                            // which hides the bunny after the redraw.
                            m_blockerSpinModel.transform.localScale = Vector3.zero;
                            if (callback != null)
                            {
                                callback(true);
                            }
                        }, timeScale, setUpPose);
                    }
                    else
                    {
                        this.isAnimationCompleted = true;
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale: 1f, true);
            }
            // Bunnies end at sorting order 19 for every request.
            changeSortingOrder(19);
        }
        else if (_CELL_TYPE == CellTypes.eCrab)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    changeSortingOrder(19);
                    m_blockerDestroyedInThisTurn = true;
                    // For crabs, strength is lowered inside the completion handler, after the chop
                    // animation has played.
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        m_blocker_strength--;
                        if (m_blocker_strength <= 0)
                        {
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            // The generic collection is started with IngredientBlockers.eCrabCrate
                            // and the current ingredient, before both cell fields are cleared. It
                            // therefore receives the ingredient the crab held.
                            RYGenericGoalCollection bread = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
                            bread.transform.position = gameObject.transform.position;
                            bread.startAnimation(gameObject.transform.position, IngredientBlockers.eCrabCrate, m_cellIndex);
                            m_cellIndex = IngredientsType.eNone;
                            m_cellBlockerType = IngredientBlockers.eNone;
                        }
                        updateCellDisplay();
                        this.isAnimationCompleted = true;
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }

            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimationNoRandom(animationName, loop, callback, timeScale: 1f, true);

            }
        }
        else if (_CELL_TYPE == CellTypes.eJar)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // For jars, strength is lowered at once. At 0 the jar is counted, converted to
                    // no blocker, and given a blueberry jam collectible. The conversion runs
                    // before the collectible is set.
                    m_blocker_strength--;
                    if (m_blocker_strength <= 0)
                    {
                        animateBlockerPieces();
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        changeCellTypeTo(this.m_cellIndex, IngredientBlockers.eNone, 0, this.m_booster);
                        RYGameSceneManager.SharedInstance().mGridManager.setCollectibleForCell(this, Collectibles.eBlueberryJam);
                    }
                    // Completion is raised before the jar animation starts. The redraw and
                    // callback wait for it to end.
                    this.isAnimationCompleted = true;
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        updateCellDisplay();
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimationNoRandom(animationName, loop, callback, timeScale: 1f, true);
            }
            changeSortingOrder(19);
        }
        else if (_CELL_TYPE == CellTypes.eHoneyJar)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    // A honey jar takes damage only when the grid reports honey below it at this
                    // cell's coordinates. Otherwise the jar only shakes.
                    if (gridM.IsHoneyExistBelowHoneyJar(x_CoOrdinate, y_CoOrdinate))
                    {
                        m_blockerDestroyedInThisTurn = true;
                        // One point per accepted hit. At 0 or below, both m_canAffectHoneyJar and
                        // mCanHoneyJarStrengthBeReduced are lowered and the jar is redrawn without
                        // an animation.
                        m_blocker_strength--;

                        if (m_blocker_strength <= 0)
                        {
                            m_canAffectHoneyJar = false;
                        }

                        if (m_blocker_strength <= 0)
                        {
                            mCanHoneyJarStrengthBeReduced = false;
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        else
                        {
                            // Above 0, the hit animation name is chosen with the grid's report of
                            // whether this jar still holds honey.
                            bool haseHoney = false;
                            if (gridM.IsHoneyJarHaseHoney(x_CoOrdinate, y_CoOrdinate))
                            {
                                haseHoney = true;
                            }
                            this.isAnimationCompleted = true;
                            string anim1 = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim, haseHoney);
                            m_blockerSpinModel.playAnimationNoRandom(anim1, false, delegate (bool b)
                            {
                                updateCellDisplay();
                            }, 1f, true);
                            // Forces the new hit animation onto the skeleton in the same frame.
                            // The callback below then runs without waiting for the animation to
                            // end.
                            m_blockerSpinModel.GetComponent<Spine.Unity.SkeletonAnimation>().Update(0);

                        }

                        if (callback != null)
                        {
                            callback(true);
                        }
                    }
                    else
                    {


                        // Without honey below, the shake runs only while m_canAnimateHoneyJar is
                        // set, and starting it lowers the flag. Later chops in that state only
                        // complete.
                        if (m_canAnimateHoneyJar)
                        {

                            m_canAnimateHoneyJar = false;
                            Vector3 e = new Vector3(0, 0, 20);
                            // DOTween punch of 20 degrees around z, lasting 1 second with vibrato
                            // 10 and elasticity 1. OnKill and OnComplete both zero the local
                            // rotation, so an interrupted shake also leaves the jar upright.
                            transform.DOPunchRotation(e, 1, 10, 1).From().SetLoops(1, LoopType.Yoyo).OnKill(() =>
                            {
                                transform.localEulerAngles = Vector3.zero;
                            }).OnComplete(() =>
                            {
                                transform.localEulerAngles = Vector3.zero;
                            });

                        }
                        this.isAnimationCompleted = true;

                        if (callback != null)
                        {
                            callback(true);
                        }
                    }


                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                // Requests that are not chops animate only a jar with strength left. The animation
                // always loops, and the caller's loop and setUpPose are replaced with true and
                // false.
                if (m_blocker_strength > 0)
                {
                    bool haseHoney = false;
                    if (gridM.IsHoneyJarHaseHoney(x_CoOrdinate, y_CoOrdinate))
                    {
                        haseHoney = true;
                    }
                    string anim1 = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim, haseHoney);
                    m_blockerSpinModel.playAnimationNoRandom(anim1, true, callback, 1f, false);
                }
            }
            // Honey jars end at sorting order 19 for every request.
            changeSortingOrder(19);
        }

        else if (_CELL_TYPE == CellTypes.eLargeBlockerBottom
                 && (m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.ePizza
                    || m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eRainbowCake
                    || m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eEssenceBottle
                    || m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eIcingFlowers))
        {
            // Only the bottom cell of a pizza, rainbow cake, essence bottle or icing flowers large
            // blocker comes here. Completion is lowered until the large blocker reports back.
            this.isAnimationCompleted = false;
            if (anim == CellAnimations.eChop)
            {
                if (m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eIcingFlowers)
                {
                    // Icing flowers are passed mIcingFlowerIngredientType, which is reset to eNone
                    // right after the call returns, before the completion delegate may run. Other
                    // large blockers are passed this cell's ingredient.
                    m_LargeBlocker.playCellAnimation(anim, loop, timeScale, mIcingFlowerIngredientType, (bool val) =>
                    {
                        this.isAnimationCompleted = true;
                    }, setUpPose);
                    mIcingFlowerIngredientType = IngredientsType.eNone;
                }
                else
                {
                    m_LargeBlocker.playCellAnimation(anim, loop, timeScale, m_cellIndex, (bool val) =>
                    {
                        this.isAnimationCompleted = true;
                    }, setUpPose);
                }
            }
            else
            {
                // Requests that are not chops on these large blockers play nothing and complete at
                // once.
                this.isAnimationCompleted = true;
            }
        }

        else if (_CELL_TYPE == CellTypes.eJumpingMonster)
        {
            if (anim == CellAnimations.eChop)
            {
                changeSortingOrder(19);
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (m_blockerDestroyedInThisTurn == false)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // For jumping monsters, strength is lowered after the chop animation. At 0 the
                    // ingredient and blocker fields are cleared directly before the redraw.
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {
                        m_blocker_strength--;
                        if (m_blocker_strength <= 0)
                        {
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            m_cellIndex = IngredientsType.eNone;
                            m_cellBlockerType = IngredientBlockers.eNone;
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        else
                        {
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
                // Order 19 is applied again at the end of the chop path, after any callback
                // invoked synchronously above has run.
                changeSortingOrder(19);
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale: 1f, true);
            }
        }
        else if (_CELL_TYPE == CellTypes.eJelly)
        {
            if (anim == CellAnimations.eChop)
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                this.isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
                    // Pieces scatter as soon as the hit is accepted, but strength is lowered only
                    // when the chop animation ends. That animation always runs at speed 1.
                    animateBlockerPieces();
                    m_blockerSpinModel.playAnimationNoRandom(animationName, loop, (bool val) =>
                    {

                        m_blocker_strength--;
                        // The removal sound is skipped if it is already playing, so jellies
                        // finishing together do not layer copies of it.
                        if (!RYSoundManager.SharedInstance().IsSFXPlaying(AudioClips.sx_blocker_removal_01))
                        {
                            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0, 1f, 1.0f);
                        }

                        if (m_blocker_strength <= 0)
                        {
                            // A broken jelly starts a pooled wobbly jelly collection carrying the
                            // ingredient, sized like the cell, and is then counted as broken.
                            RYWobblyJellyCollection jelly = gridM.m_piecesMechanism.getAvailableWobblyJellyCollection();
                            jelly.transform.position = gameObject.transform.position;
                            jelly.startAnimation(gameObject.transform.position, m_cellIndex);
                            jelly.gameObject.transform.localScale = gameObject.transform.localScale;
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
                            // If this cell already has tablecloth, spreading is switched on for
                            // the whole grid. Once spreading is on, tablecloth is also laid on
                            // this cell before the cell is emptied.
                            bool hasTableCloth = gridManager.HasTableCloth(x_CoOrdinate, y_CoOrdinate);
                            if (hasTableCloth)
                            {
                                gridManager.CAN_SPRED_TABLECLOTH = true;
                            }
                            if (gridManager.CAN_SPRED_TABLECLOTH)
                            {
                                gridManager.SetTableCloth(x_CoOrdinate, y_CoOrdinate);
                            }
                            // Unlike most conversions above, this clears the ingredient as well as
                            // the blocker, keeping only the booster.
                            changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, this.m_booster);
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }
                        else
                        {
                            updateCellDisplay();
                            this.isAnimationCompleted = true;
                        }

                        if (callback != null)
                        {
                            callback(true);
                        }
                    }, timeScale: 1f, setUpPose);
                }
                else
                {
                    this.isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                }
            }
            else
            {
                string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                m_blockerSpinModel.playAnimation(animationName, loop, callback, timeScale: 1f, true);
            }
            changeSortingOrder(19);
        }
        else if (anim == CellAnimations.eBoosterAffectedCellBlast)
        {
            // A booster blast with none of the types above strips the blocker and the booster but
            // keeps the ingredient. It plays no animation and does not invoke the callback.
            changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
            updateCellDisplay();
        }
        else
        {
            // Plain cells: a bounce leaves the sorting order alone. A pressed or chop request with
            // an indexed booster uses 14. Otherwise order 12 is used only while a tutorial other
            // than ID 388 is active; with no tutorial, the order is unchanged.
            if (anim != CellAnimations.eBounce)
            {
                if ((anim == CellAnimations.ePressed || anim == CellAnimations.ePressedLoop || anim == CellAnimations.eChop || anim == CellAnimations.eChopLoop)
                    && m_booster != null && m_booster.m_boosterIndex != 0)
                {
                    changeSortingOrder(14);
                }
                else if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 388)
                {
                    changeSortingOrder(12);
                }
            }
            string animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
            // A chopped star plays the pressed animation instead. It launches a star reward effect
            // from the cell and empties the cell before that animation starts.
            if (anim == CellAnimations.eChop && m_cellIndex == IngredientsType.eStar)
            {
                animationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressed);
                RYStarCollection star = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarCollection();
                star.StartAnimation(gameObject.transform.position, Vector3.zero, RewardTypes.eStars);
                changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                m_cellSpinModel.playAnimation(animationName, loop, delegate (bool val)
                {
                    // When the star animation ends, the tablecloth rule from the jelly branch is
                    // applied and the cell is cleared again. Completion and the callback come
                    // before the star is counted and the collectible is taken.
                    RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
                    bool hasTableCloth = gridManager.HasTableCloth(x_CoOrdinate, y_CoOrdinate);
                    if (hasTableCloth)
                    {
                        gridManager.CAN_SPRED_TABLECLOTH = true;
                    }
                    if (gridManager.CAN_SPRED_TABLECLOTH)
                    {
                        gridManager.SetTableCloth(x_CoOrdinate, y_CoOrdinate);
                    }
                    changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                    isAnimationCompleted = true;
                    if (callback != null)
                    {
                        callback(true);
                    }
                    RYGamePlayer.SharedInstance().collectedIngredients(IngredientsType.eStar, 1);
                    RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
                    updateCellDisplay();

                }, timeScale, setUpPose);


            }
            else if (anim == CellAnimations.eBounce)
            {
                // Only bounce uses the NoRandom variant on the cell model. Every other request
                // here goes through playAnimation.
                m_cellSpinModel.playAnimationNoRandom(animationName, loop, callback, timeScale, setUpPose);
            }
            else
            {
                m_cellSpinModel.playAnimation(animationName, loop, callback, timeScale, setUpPose);
            }
        }
    }
}
