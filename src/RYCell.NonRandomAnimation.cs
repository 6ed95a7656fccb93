/*
 * Plays a cell's animations and applies the game-state changes that go with them: blocker damage
 * and removal, star collection, plant growth, seed throwing and honey collection.
 * playCellAnimationNonRandom picks one of four paths: breakable blocker, glaze, booster blast, or
 * plain ingredient. On the chop paths, the completion lambda of playAnimationNoRandom changes the
 * cell state. Only after that does it set isAnimationCompleted and invoke the caller's callback
 * with true. These methods share m_blocker_strength, m_cellBlockerType, m_plantData and
 * isAnimationCompleted. The plant coroutines wait two seconds before changing m_plantData, and
 * throwSeeds acts only once a plant has grown up.
 */
using UnityEngine;
using System.Collections;
using Almevia;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public partial class RYCell : MonoBehaviour, IRYCell
{
  public void playCellAnimationNonRandom(CellAnimations anim, bool loop, float timeScale = 1, Action<bool> callback = null, bool setUpPose = true)
  {
    if (RYGamePlayer.SharedInstance().IsBreakableBlocker(m_cellBlockerType))
    {
      string blockerAnimationString = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);

      if (anim == CellAnimations.eChop)
      {
        // A strength-1 mussels blocker finishes a chop at once, with no animation and no strength
        // change.
        if (m_blocker_strength == 1 && m_cellBlockerType == IngredientBlockers.eMussels)
        {
          isAnimationCompleted = true;
          callback?.Invoke(true);
        }
        else
        {
          isAnimationCompleted = false;
          if (m_cellBlockerType == IngredientBlockers.eFungus)
          {
            RYGameSceneManager.SharedInstance().mGridManager.setFungusSpawning(false);
          }
          // This guard allows one destruction animation per cell while the flag is set. A later
          // chop skips to the else branch below and completes at once without touching strength.
          if (!m_blockerDestroyedInThisTurn)
          {

            m_blockerDestroyedInThisTurn = true;
            if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
            {
              animateBlockerPieces();
              RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
            }
            else if (m_cellBlockerType ==IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
            {
              RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_hit);
            }
            else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
            {
              animateBlockerPieces();
              RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_egg_blocker_breakage);
            }
            else if (m_cellBlockerType == IngredientBlockers.eIceCube)
            {
              animateBlockerPieces();
              RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_sideblock_removal_01);
            }
            else if (m_cellBlockerType !=IngredientBlockers.eNone)
            {
              animateBlockerPieces();
              RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
            }

            if (m_cellBlockerType == Almevia.IngredientBlockers.eStationaryChickenEgg || RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType))
            {
              changeSortingOrder(19);
            }

            // The completion lambda reads m_cellBlockerType when the animation ends. brokeBlockers
            // and the collection animations run before changeCellTypeTo clears the blocker,
            // because they depend on the type still being set. For example, strength 2 drops to 1
            // on the first chop and takes the else branch. A second chop drops it to 0 and clears
            // the blocker.
            m_blockerSpinModel.playAnimationNoRandom(blockerAnimationString, loop, (bool val) =>
            {

              m_blocker_strength--;
              if (m_blocker_strength <= 0)
              {

                RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
                if (m_cellBlockerType == Almevia.IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == Almevia.IngredientBlockers.eStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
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

                // This keeps the ingredient and m_booster but sets the blocker to none with
                // strength 0.
                changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
                updateCellDisplay(true);
              }
              else
              {
                // A colour eater that survives the hit switches to a looping pain animation and
                // calls updateCellDisplay with false instead of true.
                if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType ==  IngredientBlockers.eSelfSameColorEater)
                {
                  string s = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePain);
                  m_blockerSpinModel.playAnimationNoRandom(s, true);
                  updateCellDisplay(false);
                }
                else if (m_cellBlockerType == IngredientBlockers.eHoney)
                {
                  genericCollectionAnimation();
                  RYGameSceneManager.SharedInstance().mGridManager.IsHoneyHasStrengthIsOne(x_CoOrdinate, y_CoOrdinate);
                }
                else
                {
                  updateCellDisplay(true);
                }
              }

              // Completion is flagged and reported only after the strength and display changes, so
              // the callback sees the updated cell.
              isAnimationCompleted = true;
              callback?.Invoke(true);

            }, timeScale, setUpPose);
          }
          else
          {
            isAnimationCompleted = true;
            callback?.Invoke(true);
          }
        }
      }
      else
      {
        if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType ==  IngredientBlockers.eSelfSameColorEater)
        {
          // Colour eaters ignore the timeScale argument and use a random speed between 0.9 and
          // 1.2.
          m_blockerSpinModel.playAnimationNoRandom(blockerAnimationString, loop, callback, UnityEngine.Random.Range(0.9f, 1.2f), setUpPose);
        }
        else
        {
          m_blockerSpinModel.playAnimationNoRandom(blockerAnimationString, loop, callback, timeScale, setUpPose);
        }
      }


      // This runs on every breakable-blocker path, including the immediate mussels case. It sets
      // the ingredient under the blocker to loop its idle animation, using the idle-hand variant
      // for a star.
      string normalCellAnimationString = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, m_cellIndex != IngredientsType.eStar ? CellAnimations.eIdle : CellAnimations.eIdleHand);
      m_cellSpinModel.playAnimationNoRandom(normalCellAnimationString, true);
    }
    else if (this.CELL_TYPE == CellTypes.eGlaze)
    {
      // A glaze cell plays the requested animation on the blocker model and idles the ingredient
      // underneath.
      string animationString = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
      m_blockerSpinModel.playAnimationNoRandom(animationString, loop, callback, timeScale, setUpPose);

      string normalCellAnimationString = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, CellAnimations.eIdle);
      m_cellSpinModel.playAnimationNoRandom(normalCellAnimationString, true);
    }
    else if (anim == CellAnimations.eBoosterAffectedCellBlast)
    {
      // No animation plays here and callback is not called. The cell keeps its ingredient, loses
      // its blocker, and gets null in the last argument where the chop path passes m_booster.
      changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
      updateCellDisplay(true);
    }
    else
    {
      // Sorting order 14 is used for a bounce and 12 for every other ingredient animation.
      changeSortingOrder(anim ==  CellAnimations.eBounce ? 14 : 12);

      string animationString = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
      // Chopping a star plays its pressed animation instead of a chop. It also starts a
      // star-collection effect from the cell's world position.
      if (anim == Almevia.CellAnimations.eChop && m_cellIndex == Almevia.IngredientsType.eStar)
      {
        animationString = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.ePressed);
        RYStarCollection starColleciton = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarCollection();
        starColleciton.StartAnimation(this.gameObject.transform.position, Vector3.zero, Almevia.RewardTypes.eStars, false);

        m_cellSpinModel.playAnimationNoRandom(animationString, loop, (bool val) =>
        {
          RYGridManager gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
          // CAN_SPRED_TABLECLOTH lives on the grid manager and this code never clears it. Once a
          // star cell with a tablecloth sets it, later star collections also lay tablecloth on
          // their own cells.
          bool hasSpreadTablecloth = gridMgr.HasTableCloth(x_CoOrdinate, y_CoOrdinate);
          if (hasSpreadTablecloth) { gridMgr.CAN_SPRED_TABLECLOTH = true; }
          if (gridMgr.CAN_SPRED_TABLECLOTH) { gridMgr.SetTableCloth(x_CoOrdinate, y_CoOrdinate); }

          // The cell is emptied before the callback runs. The star is counted and collected only
          // after the callback returns.
          changeCellTypeTo(Almevia.IngredientsType.eNone, Almevia.IngredientBlockers.eNone, 0);
          isAnimationCompleted = true;
          callback?.Invoke(true);
          RYGamePlayer.SharedInstance().collectedIngredients(Almevia.IngredientsType.eStar, 1);
          RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
          updateCellDisplay(true);
        }, timeScale, setUpPose);
      }
      else
      {
        if (anim == CellAnimations.eBounce)
        {
          m_cellSpinModel.playAnimationNoRandom(animationString, loop, callback, timeScale, setUpPose);

        }
        else
        {
          m_cellSpinModel.playAnimationNoRandom(animationString, loop, callback, timeScale, setUpPose);

        }
      }
    }
  }
 bool isLargeBlockerValidForDestruction(IngredientsType ingT)
  {
    bool isValid = false;
    // Only the bottom cell of a large blocker can report true. It also records ingT as
    // mIcingFlowerIngredientType even when the ingredient is not targeted. Any other cell type
    // returns false and records nothing.
    if (CELL_TYPE == CellTypes.eLargeBlockerBottom)
    {
      isValid = m_LargeBlocker.IsTargettedIngredient(ingT);
      mIcingFlowerIngredientType = ingT;
    }

    return isValid;
  }

  IEnumerator waitAndGrowPumpkin()
  {
    // The plant grows two seconds after the coroutine starts.
    yield return new WaitForSeconds(2.0f);
    int totalRatio = m_plantData.getTotalProportions();
    int eggPlantRatio = m_plantData.m_ingredientProportion;
    int pumkinRatio = m_plantData.m_blockerIngredientProportion;
    int randomProportion = UnityEngine.Random.Range(0, totalRatio);
    // Range(0, totalRatio) gives 0 to totalRatio-1. Values below eggPlantRatio grow
    // the ingredient. For example, with a total of 10 and eggPlantRatio 4, the values 0 to 3 (4 of
    // 10) pick the ingredient and 4 to 9 pick the blocker ingredient.
    if (randomProportion < eggPlantRatio)
    {
      m_cellIndex = m_plantData.m_ingredientType;
      m_cellBlockerType = m_plantData.m_ingredientTypeAfterTurns;
      m_plantData.m_grownUp = true;
      m_blocker_strength = m_plantData.m_totalStrengthAfterTurns;
    }
    else
    {
      m_cellIndex = m_plantData.m_blockerIngredientType;
      m_cellBlockerType = m_plantData.m_blockerIngredientTypeAfterTurns;
      // A pumpkin tower result keeps m_grownUp false, so it does not count as grown for throwSeeds
      // or isPlantGrownUp.
      if (m_cellBlockerType != IngredientBlockers.ePumpkinTower)
      {
        m_plantData.m_grownUp = true;
      }
      m_blocker_strength = m_plantData.m_blockerTotalStrengthAfterTurns;
      // Only the blocker-ingredient branch updates the fruit count. The ingredient branch leaves
      // m_totalTomatoToSpawn unchanged.
      m_plantData.m_totalTomatoToSpawn = m_plantData.m_blockerTotalFruitToSpawnAfterTurns;
    }
    Debug.Log("Grow Animation Name " + RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow));
    // The non-looping grow animation is requested first. Then the looping idle animation is
    // requested 0.1 seconds later.
    m_blockerSpinModel.playAnimationNoRandom(RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow), false);
    yield return new WaitForSeconds(0.1f);
    Debug.Log("idle Animation Name " + RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle));
    m_blockerSpinModel.playAnimationNoRandom(RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle), true);
    changelocalZOrder(1);
    updateCellDisplay();
  }

  public IEnumerator RespawnCarrot()
  {
    yield return new WaitForSeconds(2.0f);
    // This follows the same grow sequence as waitAndGrowPumpkin but keeps the current ingredient
    // and blocker types. The plant is marked grown right after the wait, before any animation
    // plays.
    m_plantData.m_grownUp = true;


    m_blocker_strength = m_plantData.m_totalStrengthAfterTurns;
    Debug.Log("Grow Animation Name " + RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow));
    m_blockerSpinModel.playAnimationNoRandom(RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow), false);
    yield return new WaitForSeconds(0.1f);
    Debug.Log("idle Animation Name " + RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle));
    m_blockerSpinModel.playAnimationNoRandom(RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle), true);
    changelocalZOrder(1);
    updateCellDisplay();
    yield break;
  }

  public bool isPlantGrownUp
  {
    get
    {
      var flag = false;
      // Non-plant cells always report false, so m_plantData is read only for plants.
      if (CELL_TYPE == CellTypes.ePlant)
      {
        flag = m_plantData.m_grownUp;
      }
      return flag;
    }

  }

  public bool IS_AVAILABLE_TO_THROW_SEED { get => mIsAvailableToThrowSeed; set => mIsAvailableToThrowSeed = value; }

  public void throwSeeds(Action<bool, IngredientBlockers> callback)
  {
    if (CELL_TYPE == CellTypes.ePlant)
    {
      if (m_plantData.m_grownUp == true)
      {
        // Clearing m_grownUp first means a second call before the plant regrows takes the
        // false-callback branch.
        m_plantData.m_grownUp = false;
        RYGridManager mgr = RYGameSceneManager.SharedInstance().mGridManager;
        int totalTomatoes = m_plantData.m_totalTomatoToSpawn;
        List<RYCell> targetSpawnPointsCell = new List<RYCell>();
        IngredientsType ingredienType = m_plantData.m_ingredientType;
        if(m_cellBlockerType ==   IngredientBlockers.eBreadToaster || m_cellBlockerType ==   IngredientBlockers.ePopCornMachine)
        {
          ingredienType = IngredientsType.eNone;
        }
        // The loop asks for one target per fruit. Toasters and popcorn machines take bread or
        // popcorn spawn points, and other plants pass the list of cells picked so far. A null
        // result is skipped. For example, a count of 3 with one null result gives 2 targets. Each
        // chosen cell is marked unavailable for further seeds.
        for (int i = 0; i < totalTomatoes; i++)
        {
          RYCell object_cell = null;
          if (m_cellBlockerType == IngredientBlockers.eBreadToaster)
          {
            object_cell = mgr.GetNextSpawnPointCell(IngredientBlockers.eBread);
          }
          else if(m_cellBlockerType == IngredientBlockers.ePopCornMachine)
          {
            object_cell = mgr.GetNextSpawnPointCell(IngredientBlockers.ePopCorn);
          }
          else
          {
            object_cell = mgr.cellToThrowSeed(ingredienType, targetSpawnPointsCell);
          }

          if (object_cell != null)
          {
            object_cell.IS_AVAILABLE_TO_THROW_SEED = false;
            targetSpawnPointsCell.Add(object_cell);
          }
        }

        // The coroutine overload receives the targets and runs alongside the chop animation below.
        StartCoroutine(throwSeeds(targetSpawnPointsCell));
        // The blocker type is captured now, so the callback reports the type as it was when the
        // throw began.
        IngredientBlockers mtempBlockerType = m_cellBlockerType;

        string animationStrings = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop);
        m_blockerSpinModel.playAnimationNoRandom(animationStrings, false, (bool val) =>
        {

          m_blocker_strength--;

          // At zero strength the plant reports a broken blocker. Its strength is then refilled
          // from m_totalStrength, so the plant stays on the grid. For example, a strength of 1
          // drops to 0, is reported, and resets to the plant's total strength.
          if (m_blocker_strength <= 0)
          {

            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
            m_blocker_strength = m_plantData.m_totalStrength;
            updateCellDisplay(true);
            isAnimationCompleted = true;
          }
          else
          {
            updateCellDisplay(true);
            isAnimationCompleted = true;
          }
          callback?.Invoke(true, mtempBlockerType);

        }, 1.5f, true);
      }
      else
      {
        callback?.Invoke(false, m_cellBlockerType);
      }
    }
    else
    {
      callback?.Invoke(false, m_cellBlockerType);
    }
  }

  public System.Collections.IEnumerator CollectHoney(int x, int y, int inInitialStrength)
  {
    // Each pass waits 0.2 seconds and then collects one unit. An initial strength of 3 gives three
    // collections over 0.6 seconds, and 0 or less gives none.
    for (var loopCounter = 0; loopCounter < inInitialStrength; loopCounter++)
    {
      yield return new WaitForSeconds(0.2f);
      CollectHoney(x, y);
    }
    yield return null;
  }

  public void CollectHoney(int x, int y)
  {
    // This plays one collection animation and then asks the grid manager to check the honey at the
    // given coordinates.
    genericCollectionAnimation();
    RYGridManager mgr = RYGameSceneManager.SharedInstance().mGridManager;
    mgr.IsHoneyHasStrengthIsOne(x, y);
  }


}
