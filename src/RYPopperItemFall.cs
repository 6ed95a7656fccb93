/*
 * Plays a falling copy of a cleared cell's contents. startAnimation picks the skeleton and popper
 * frame from either the cell's blocker or its ingredient. moveItem then sends the object up 0.8
 * units and down to y = -7, while scaleUp grows it by 1.5 times. m_isInUse marks the pooled object
 * busy from startAnimation until the path tween completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using UnityEngine;

public class RYPopperItemFall : RYSpineAnimationModel
{
    public cellSpinAnimationModel m_cellSpinModel;

    private bool m_isInUse;

    public void startAnimation(RYCell inCell)
    {
        gameObject.SetActive(true);
        m_isInUse = true;
        // These blocker types take their art from the blocker skeleton, with the frame chosen by
        // blocker and BLOCKER_STRENGTH; any other cell falls through to its ingredient art.
        var cellIDs = new List<IngredientBlockers>();
        cellIDs.Add(Almevia.IngredientBlockers.eBreakableBlocker);
        cellIDs.Add(Almevia.IngredientBlockers.eGrinder);
        cellIDs.Add(Almevia.IngredientBlockers.eGarabage);
        cellIDs.Add(Almevia.IngredientBlockers.eGarden);
        cellIDs.Add(Almevia.IngredientBlockers.eWaterSink4);
        cellIDs.Add(Almevia.IngredientBlockers.eRedPot);
        cellIDs.Add(Almevia.IngredientBlockers.ePinkPot);
        cellIDs.Add(Almevia.IngredientBlockers.eYellowPot);
        cellIDs.Add(Almevia.IngredientBlockers.eBrownPot);
        cellIDs.Add(Almevia.IngredientBlockers.eGreenPot);
        cellIDs.Add(Almevia.IngredientBlockers.eCandyBasket);
        cellIDs.Add(Almevia.IngredientBlockers.ePlant);
        cellIDs.Add(Almevia.IngredientBlockers.eBreadToaster);
        cellIDs.Add(Almevia.IngredientBlockers.eChocolateMonster);
        cellIDs.Add(Almevia.IngredientBlockers.eDesert);
        cellIDs.Add(Almevia.IngredientBlockers.eBread);
        cellIDs.Add(Almevia.IngredientBlockers.ePopCorn);
        cellIDs.Add(Almevia.IngredientBlockers.ePumpkin);
        cellIDs.Add(Almevia.IngredientBlockers.eStationaryChickenEgg);
        cellIDs.Add(Almevia.IngredientBlockers.eBlueberry);
        cellIDs.Add(Almevia.IngredientBlockers.eJumpingChocolateMonster);
        cellIDs.Add(Almevia.IngredientBlockers.eWobblyJelly);
        cellIDs.Add(Almevia.IngredientBlockers.ePopCornMachine);
        cellIDs.Add(Almevia.IngredientBlockers.eMussels);
        cellIDs.Add(Almevia.IngredientBlockers.eHoneyJar);

        cellIDs.Add(Almevia.IngredientBlockers.eIceCube);

        if (cellIDs.Contains(inCell.CELL_BLOCKER))
        {
            var ingredientSpine = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(inCell.CELL_BLOCKER);
            m_cellSpinModel.setSkeletonAsset(ingredientSpine);
            var nameOfAnimation =
                RYCellDisplayManager.SharedInstance().getBlockerFrameNameForPopper(inCell.CELL_BLOCKER,
                    inCell.BLOCKER_STRENGTH);
            PlayAnimation(nameOfAnimation, null, true, 0.5f, true, null);
        }
        else
        {
            // For eLargeBlockerBottom and eJumpingBunny no skeleton or animation is set, yet the
            // fall below still runs and the object is marked in use.
            if (inCell.CELL_BLOCKER != Almevia.IngredientBlockers.eLargeBlockerBottom &&
                inCell.CELL_BLOCKER != Almevia.IngredientBlockers.eJumpingBunny)
            {
                // Ingredient art is looked up by CELL_INDEX within the current level's ingredient
                // set.
                var ingredientSpine = RYCellDisplayManager.SharedInstance()
                    .getSkeletonDataForCell(inCell.CELL_INDEX,
                        RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                m_cellSpinModel.setSkeletonAsset(ingredientSpine);
                var nameOfAnimation =
                    RYCellDisplayManager.SharedInstance().getIngridientFrameNameForPopper(inCell.CELL_INDEX);
                PlayAnimation(nameOfAnimation, null, true, 0.5f, true, null);
            }
        }

        itemCollectionAnimation();
    }

    private void itemCollectionAnimation()
    {
        moveItem();
    }

    private void OnEnable()
    {
        try
        {
            // Caches the skeleton data asset in the inherited AnimationModel each time the object
            // is enabled. If no SkeletonAnimation component is present, the access throws and the
            // empty catch leaves AnimationModel as it was.
            AnimationModel = GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset;
        }
        catch
        {
        }
    }

    private void moveItem()
    {
        // DOPath starts from the current position, so the object rises 0.8 above the cell and then
        // drops to the fixed y of -7 at the same x, taking 0.6 s in total.
        Vector3 initialPos = gameObject.transform.position;
        Vector3 endPos = gameObject.transform.position;
        endPos.y = endPos.y + 0.8f;
        initialPos.y = -7f;
        var pathPoints = new Vector3[]
        {
            endPos,
            initialPos
        };

        gameObject.transform.DOPath(pathPoints, 0.6f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(
            moveCompleted);
        scaleUp();
    }

    private void scaleUp()
    {
        var theHashTable = new Hashtable();
        theHashTable["time"] = 0.4f;
        // Targets 1.5 times the current x and y scale with z set to 0; iTween runs this 0.4 s
        // scale alongside the 0.6 s path tween.
        theHashTable["scale"] = new Vector3(transform.localScale.x * 1.5f, transform.localScale.y * 1.5f, 0f);
        theHashTable["islocal"] = true;

        iTween.ScaleTo(gameObject, theHashTable);
    }

    public bool isAvailable()
    {
        return !m_isInUse;
    }

    private void moveCompleted()
    {
        // Only the path tween's completion frees the object; if that tween is killed first,
        // isAvailable keeps returning false.
        m_isInUse = false;
    }
}
