/*
 * Adds two coroutine-driven animations to a cell. throwIngredientSeed takes a pooled seed for each
 * target cell and flies it from this cell to the target. It then sets each target's type from this
 * cell's blocker type, and refreshes the targets once the flight time has passed.
 * startBlockerAnimation plays a one-shot drop animation, switches to a looping idle animation and
 * then reports completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using UnityEngine.Events;
using Spine.Unity;

public partial class RYCell : MonoBehaviour, IRYCell
{
    public void throwIngredientSeed(List<RYCell> cells, bool isLose = false)
    {
        // The local iterator captures cells and this cell's fields, so blocker type and plant data
        // are read as each step runs, not when the method is called.
        IEnumerator throwSeeds()
        {
            float animationTime = 0.5f;

            // Waiting one frame before launching puts every seed's start one frame after the call.
            yield return null;
            for (int k = 0; k < cells.Count; k++)
            {
                RYIngredientSeed ingredientSeed = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngredientSeed();
                ingredientSeed.transform.position = transform.gameObject.transform.position;
                // A toaster throws bread and a popcorn machine throws popcorn; any other blocker
                // throws its plant's ingredient type.
                if (m_cellBlockerType == IngredientBlockers.eBreadToaster)
                {
                    ingredientSeed.startAnimation(IngredientBlockers.eBread, transform.gameObject.transform.position, cells[k].transform.position,
                          animationTime, cells[k], (bool val) => {});
                }
                else if (m_cellBlockerType == IngredientBlockers.ePopCornMachine)
                {
                    ingredientSeed.startAnimation(IngredientBlockers.ePopCorn, transform.gameObject.transform.position, cells[k].transform.position,
                                        animationTime, cells[k], (bool val) => { });
                }
                else
                {
                    ingredientSeed.startAnimation(m_plantData.m_ingredientType, transform.gameObject.transform.position, cells[k].transform.position,
                                                    animationTime, cells[k], (bool val) => {}); 
                }
            }
            yield return null;
            // Targets change type right after launch, before the seeds land. A blocker type other
            // than toaster, popcorn machine or plant still throws seeds but changes no target
            // type.
            for (int k = 0; k < cells.Count; k++)
            {
                cells[k].IS_AVAILABLE_TO_THROW_SEED = true;
                
                if (m_cellBlockerType == IngredientBlockers.eBreadToaster)
                    cells[k].changeCellTypeTo(IngredientsType.eNone,IngredientBlockers.eBread);
                else if (m_cellBlockerType == IngredientBlockers.ePopCornMachine)
                    cells[k].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.ePopCorn);
                else if (m_cellBlockerType == IngredientBlockers.ePlant)
                    cells[k].changeCellTypeTo(m_plantData.m_ingredientType);
            }
            // With animationTime 0.5 this waits 0.6 seconds, which outlasts the flight before
            // displays refresh.
            yield return new WaitForSeconds(animationTime + 0.1f);

            for (int k = 0; k < cells.Count; k++)
            {
                cells[k].updateCellDisplay();
            }
        }

        StartCoroutine(throwSeeds());
    }

    public void startBlockerAnimation(Action<bool> callback)
    {
        IEnumerator playBlockerAnimation()
        {
            // The flag stays false from the start of the drop until the idle loop is running.
            isAnimationCompleted = false;

            string animation_Name;

            m_blockerSpinModel.playAnimationNoRandom("drop3",false,(bool b) => { updateCellDisplay(); });

            yield return Almevia.RYConstants.kPointEightSeconds;

            animation_Name = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle);

            m_blockerSpinModel.playAnimationNoRandom(animation_Name, true, (bool c) => { updateCellDisplay(); }, 1.0f,true);
            // Updating the skeleton with zero time applies the idle pose at once instead of on the
            // next frame.
            m_blockerSpinModel.GetComponent<SkeletonAnimation>().Update(0);

            isAnimationCompleted = true;
            // The callback is optional and runs only after the idle loop has started.
            if (callback != null)
                callback(true);
        }

        StartCoroutine(playBlockerAnimation());
    }
}
