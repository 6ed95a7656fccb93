using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using Almevia;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class RYCell : MonoBehaviour, IRYCell
{
    IEnumerator startChopEffect()
    {
        int flag = 0;
        m_cellSpinModel.gameObject.SetActive(false);
        if (CELL_TYPE != CellTypes.eGlaze)
        {
            RYChefAnimation chef = RYGameSceneManager.SharedInstance().mChefController.CURRENT_CHEF;
            RYRecipeAnimation recipe = RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE;
            RYChefPlayerController chefViewContoller = RYGameSceneManager.SharedInstance().mChefController;

            // The chef goal counts as active only when the recipe is not a basket recipe, the chef
            // controller is visible, and a current chef exists. Any one of these failing sends the
            // cell down the cut-piece path.
            bool isChefGoalActive = (recipe != null && recipe.mRecipeType == RecipeType.eBasket) || (chefViewContoller != null && !chefViewContoller.gameObject.activeSelf) || chef == null ? false : true;
            bool isTutorialMove = RYGameSceneManager.SharedInstance().mGridManager.TutorialMatchWhenPointerUp ? true : false;
            RYGamePlayer.SharedInstance().MATCHED_CELL = this;
            RYGamePlayer.SharedInstance().MATCH_COUNT = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count;
            // Rainbow cells launch no piece. They only hand the chop chain on to the next matched
            // cell.
            if (m_cellIndex == IngredientsType.eRainbow)
            {
                m_cellSpinModel.gameObject.SetActive(false);
                RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
            }
            else if (isChefGoalActive && !isTutorialMove)
            {
                // The piece comes from a shared pool. If none is available, nothing flies and this
                // branch does not call nextCellToChop.
                RYIngridientPiece freshPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngridientPiece(this);
                if (freshPiece != null)
                {
                    Vector3 chefPos = Vector3.zero;
                    RYLargeBlocker basketCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);
                    // The out parameter fills chefPos with the jam jar stack position. The stack
                    // branch below uses it as the flight target without changing it.
                    RYLargeBlocker jamJarCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex, out chefPos);
                    RYLargeBlocker jamJarNextCollectibleComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);

                    // Containers are checked in a fixed order: grocery bag, then jam jar stack,
                    // then jam jar queue. Only the first one found gets the piece and the display
                    // update.
                    if (basketCollectionComponent != null)
                    {
                        basketCollectionComponent.UpdateCellBlockerDisplay(1);
                        basketCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, true);
                        chefPos = basketCollectionComponent.gameObject.transform.position;
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        freshPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (jamJarCollectionComponent != null)
                    {
                        jamJarCollectionComponent.UpdateCellBlockerDisplay(1);
                        jamJarCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        freshPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (jamJarNextCollectibleComponent != null)
                    {
                        jamJarNextCollectibleComponent.UpdateCellBlockerDisplay(1);
                        chefPos = jamJarNextCollectibleComponent.gameObject.transform.position;
                        jamJarNextCollectibleComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        freshPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (!RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
                        freshPiece.startAnimation(gameObject.transform.position, this);

                    float delayTime1 = 0.0f;
                    try
                    {
                        if (RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count <= 3)
                        {
                            delayTime1 = 0.0f;
                        }
                    }
                    catch
                    {

                    }
                    // The wait applies only when a container received the piece. Other chops move
                    // straight on to the next cell.
                    if (basketCollectionComponent != null|| jamJarCollectionComponent != null || jamJarNextCollectibleComponent != null)
                    {
                        yield return new WaitForSeconds(delayTime1);
                    }
                    if (flag == 0 )
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
                    }
                }
            }
            else
            {

                // This path is taken for tutorial moves, or when the chef goal is inactive and the
                // cell is not a rainbow.
                RYIngredientCutPieces ingreidentCutPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngredientCutPieces(this);
                if (ingreidentCutPiece != null)
                {
                    bool isChoppingWithChef = chef != null ? true : false;
                    Vector3 chefPos = Vector3.zero;
                    RYLargeBlocker basketCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);
                    RYLargeBlocker jamJarCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex, out chefPos);
                    RYLargeBlocker jamJarNextCollectibleComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);
                    // The container order is the same as in the chef branch, so both paths send a
                    // given ingredient to the same container.
                    if (basketCollectionComponent != null)
                    {
                        basketCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, true);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        basketCollectionComponent.UpdateCellBlockerDisplay(1);
                        chefPos = basketCollectionComponent.gameObject.transform.position;
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        ingreidentCutPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (jamJarCollectionComponent != null)
                    {
                        jamJarCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        jamJarCollectionComponent.UpdateCellBlockerDisplay(1);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        ingreidentCutPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (jamJarNextCollectibleComponent != null)
                    {
                        chefPos = jamJarNextCollectibleComponent.gameObject.transform.position;
                        jamJarNextCollectibleComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        jamJarNextCollectibleComponent.UpdateCellBlockerDisplay(1);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        ingreidentCutPiece.startAnimation(gameObject.transform.position, this, chefPos, true);
                    }
                    else if (!isTutorialMove && isChoppingWithChef && recipe.mRecipeType != RecipeType.eBasket && chefViewContoller != null && chefViewContoller.gameObject.activeSelf)
                    {
                        chefPos = RYGameSceneManager.SharedInstance().mChefController.GetPositionOfCurrentChef().position;
                    }
                    else
                    {
                        chefPos = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
                    }
                    Vector3 srcPos = gameObject.transform.position;
                    // On iPhone X the start depth is flattened to zero before the flight begins.
                    if (RYUtilities.IsDeviceIPhoneX())
                    {
                        srcPos.z = 0.0f;
                    }
                    // The final flag tells the piece whether it is heading into a bag or a jam jar
                    // stack. It stays false for a jam jar queue.
                    if (basketCollectionComponent == null && jamJarCollectionComponent == null && jamJarNextCollectibleComponent == null && !RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
                        ingreidentCutPiece.startAnimation(srcPos, this, chefPos, (basketCollectionComponent != null || jamJarCollectionComponent!=null));
                    // Small matches chop more slowly. Three or fewer matched cells wait 0.1 s,
                    // larger matches wait 0.05 s. If reading the count throws, the wait stays at
                    // 0.05 s.
                    float delayTime = 0.05f;
                    try
                    {
                        if (RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count <= 3)
                        {
                            delayTime = 0.1f;
                        }
                    }
                    catch
                    {
                    }
                    yield return new WaitForSeconds(delayTime);
                    if (flag == 0)
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
                    }
                }
            }
        }
        else
        {
            // Glaze cells spawn no piece and pass the chain on at once.
            RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
        }
        // This is read before changeCellTypeTo clears the cell, while the booster index still
        // reflects this match.
        bool justBoosterGenerated = (m_booster != null && m_booster.m_boosterIndex != 0) ? true : false;

        RYGridManager gm = RYGameSceneManager.SharedInstance().mGridManager;
        // A match on a table cloth cell sets the grid-wide spread flag. Because the flag lives on
        // the grid manager, later cells in the same chain also get cloth even if they had none.
        bool matchedWithTableCloth = gm.HasTableCloth(x_CoOrdinate, y_CoOrdinate, null, null);
        if (matchedWithTableCloth)
        {
            gm.CAN_SPRED_TABLECLOTH = true;
        }

        if (gm.CAN_SPRED_TABLECLOTH)
        {
            gm.SetTableCloth(x_CoOrdinate, y_CoOrdinate);
        }

        // The cell is emptied only after its piece has been launched and the cloth checked, so the
        // flight and the container lookups used the old ingredient.
        changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0);
        updateCellDisplay();
        if ((justBoosterGenerated) && (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN))
        {
            // A freshly generated booster gets one extra step before completion, unless the
            // level-complete screen is already showing.
            yield return RYConstants.kZeroSecond;
        }
        // The chop only counts as finished once every linked cell reports destroyed. Callers
        // polling isAnimationCompleted therefore wait on the whole group.
        yield return new WaitUntil(() => m_allAffectedCellsDestroyed == true);
        isAnimationCompleted = true;
       
    }

    IEnumerator startBoosterEffect()
    {
        // Chef boosters hold the effect longer than other boosters before it completes.
        if ((mAffectedBooster & (ushort)BoosterTypes.eChef) != 0)
        {
            yield return RYConstants.kPointOneTwoSeconds;
        }
        else
        {
            yield return new WaitForSeconds(0.00001f);
        }
        // The mask is cleared so the next booster hit on this cell starts from no flags.
        mAffectedBooster = 0;
        IsNewBoosterEffectCompleted = true;

    }

#if REPEAT_OF_RYCELL_BLAST_AND_COLLECTION
    public IEnumerator candyCollectionAnimation()
    {
        yield return null;
        candyCollectionAnimation();
    }
#endif

    private IEnumerator destroyCell(int boosterIndex)
    {
        // Cleared first, then set again either by the blast effect or directly below when a
        // blocker absorbs the hit.
        IsNewBoosterEffectCompleted = false;
        // Chef boosters delay the blast so it lines up with the chef animation timing. All others
        // wait a single frame.
        if ((mAffectedBooster & (ushort)BoosterTypes.eChef) != 0)
        {
            yield return RYConstants.kPointEightSeconds;
        }
        else
        {
            yield return null;
        }
        // Cells under a blocker skip the circular blast and report completion immediately.
        if (m_cellBlockerType == IngredientBlockers.eNone)
            newCircularBlastEffect(false, boosterIndex);
        else
            IsNewBoosterEffectCompleted = true;
        // Containers still play their chop animation here, but no display count is updated in this
        // method.
        RYLargeBlocker basketCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);
        Vector3 pos;
        RYLargeBlocker jamJarCollectionComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex, out pos);
        RYLargeBlocker jamJarNextCollectibleComponent = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);
        if (basketCollectionComponent != null)
        {
            basketCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, true);
        }
        else if (jamJarCollectionComponent != null)
        {
            jamJarCollectionComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
        }
        else if (jamJarNextCollectibleComponent != null)
        {
            jamJarNextCollectibleComponent.playCellAnimation(CellAnimations.eChop, false, 1.0f, m_cellIndex, null, false);
        }
        RYGridManager gm = RYGameSceneManager.SharedInstance().mGridManager;
        // After the level-complete screen, a fire blast replaces the splash. The two branches
        // never both run in one call.
        if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
        {
            RYFireBlast fireBlastPiece = gm.m_piecesMechanism.getAvailableBlastPiece();
            if (fireBlastPiece != null)
            {
                fireBlastPiece.scales(gameObject.transform.position);
            }
        }
        if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
        {
            RYSplashesNew splashesPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableSplashesNewPiece();
            IngredientBoosters boostersAfterSplash = IngredientBoosters.eNone;
                if (m_booster != null)
                {
                    // The magical hat takes precedence over the elf when both bits are set in the
                    // booster index.
                    if ((m_booster.m_boosterIndex & (ushort)(BoosterTypes.eMagicalHat)) != 0)
                    {
                        boostersAfterSplash = IngredientBoosters.eMagicalHatBooster;
                    }
                    else if ((m_booster.m_boosterIndex & (ushort)(BoosterTypes.eElf)) != 0)
                    {
                        boostersAfterSplash = IngredientBoosters.eElfBooster;
                    }
                }
                splashesPiece.displaySplash(gameObject.transform.position, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), boostersAfterSplash, true);


            
        }
    }

    IEnumerator changeCellBlockerAfterTime()
    {
        yield return RYConstants.kPointTwoSeconds;
        // The cell type is reapplied only in the animation callback, using the cell's own current
        // values, so the display refreshes after the basket has visibly closed.
        m_blockerSpinModel.playAnimationNoRandom("basket_close", false, (bool val) =>
        {
            changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength);
            updateCellDisplay();
        }, 2.0f, true);

    }
}
