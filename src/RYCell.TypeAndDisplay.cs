/*
 * Classifies a grid cell from its ingredient, blocker, strength and invalid flag, and keeps the
 * cell's two Spine models and its counter text in step with that classification. The
 * changeCellTypeTo overloads only write the raw fields. CELL_TYPE is recomputed from those fields
 * on every read, so the display methods called afterwards (updateSkeletonData, updateCellDisplay,
 * changeBlockerSkin) see the new state. The display methods pick a skeleton asset from
 * RYCellDisplayManager, swap it in when it differs from the current one, then set skins, sorting
 * order and the looping idle animation. The remaining coroutines and helpers time idle animations
 * and sounds, fire booster particles, and decide whether a large blocker may be destroyed by this
 * cell's booster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using Spine.Unity;
using Spine;
using Almevia;
using DG.Tweening;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// Recomputed on every read from m_invalidCell, m_cellIndex, m_cellBlockerType and
    /// m_blocker_strength. The if-chain is a priority order, so the first match wins. For example,
    /// an invalid cell returns eInvalid whatever its other fields hold, and a breakable blocker
    /// returns eBreakableBlocker even if its ingredient is a star. A cell that matches no branch is
    /// eNormal, and that includes an eCrabCrate whose strength is neither 1 nor 2.
    /// </summary>
    public Almevia.CellTypes CELL_TYPE
    {
        get
        {
            // Both lookups run before the invalid check, so they happen on every read, even for an
            // invalid cell.
            bool isBreakableBlocker = RYGamePlayer.SharedInstance().IsBreakableBlocker(m_cellBlockerType);
            bool isMeatOrVeggie = false;
            bool isCandyIngredient = false;
            int l_itemCount = RYGamePlayer.SharedInstance().kItemTypesIngredients.Count;
            // Linear scan of the item ingredient list. The flag only decides the result when no
            // earlier branch in the chain matches.
            for (int i = 0; i < l_itemCount; i++)
            {
                if (RYGamePlayer.SharedInstance().kItemTypesIngredients[i] == m_cellIndex)
                {
                    isMeatOrVeggie = true;
                    break;
                }
            }
            // The candy test sits before the item test in the chain, so an index found in both
            // lists reports eCandies.
            isCandyIngredient = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_cellIndex);
            if (m_invalidCell)
            {
                return Almevia.CellTypes.eInvalid;
            }
            else if (m_cellIndex == Almevia.IngredientsType.eNone && m_cellBlockerType == Almevia.IngredientBlockers.eNone)
            {
                // A cell counts as empty only when it has neither an ingredient nor a blocker. A
                // blocker with no ingredient falls through to the blocker branches below.
                return Almevia.CellTypes.eEmpty;
            }
            else if (isBreakableBlocker)
            {
                return Almevia.CellTypes.eBreakableBlocker;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eLargeBlockerBottom)
            {
                return Almevia.CellTypes.eLargeBlockerBottom;
            }
            else if (
                m_cellBlockerType == Almevia.IngredientBlockers.eStagnantCounterBlocker ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eNormalCounterBlocker ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eMovingCounterBlocker ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eColorStagnantCounterBlocker ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eColorNormalCounterBlocker ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eColorMovingCounterBlocker
                     )
            {
                // All six counter blocker kinds, coloured or plain, report the same eGlaze type.
                // That is why the counter text code elsewhere only tests eGlaze and eBasket.
                return Almevia.CellTypes.eGlaze;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eWoodenCrate)
            {
                return Almevia.CellTypes.eCrate;
            }
            else if (m_cellIndex == Almevia.IngredientsType.eStar || m_cellIndex == Almevia.IngredientsType.eBroomStick)
            {
                // Broom sticks share the star classification.
                return Almevia.CellTypes.eStar;
            }
            else if (isCandyIngredient)
            {
                return Almevia.CellTypes.eCandies;
            }
            else if (isMeatOrVeggie)
            {
                return Almevia.CellTypes.eItem;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eCandyBasket)
            {
                return Almevia.CellTypes.eBasket;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.ePlant ||
                     m_cellBlockerType == Almevia.IngredientBlockers.eBreadToaster ||
                       m_cellBlockerType == Almevia.IngredientBlockers.ePopCornMachine)
            {
                // Plants, bread toasters and popcorn machines all report ePlant.
                return Almevia.CellTypes.ePlant;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eChocolateMonster)
            {
                return Almevia.CellTypes.eChocolateMonster;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.ePumpkin)
            {
                return Almevia.CellTypes.ePumkin;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eCrabCrate && m_blocker_strength == 2)
            {
                // Crab crate classification depends on strength: 2 gives eCrabCrate and 1 gives
                // eCrab.
                return Almevia.CellTypes.eCrabCrate;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eCrabCrate && m_blocker_strength == 1)
            {
                return Almevia.CellTypes.eCrab;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eBlueberry)
            {
                return Almevia.CellTypes.eJar;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eJumpingChocolateMonster)
            {
                return Almevia.CellTypes.eJumpingMonster;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eWobblyJelly)
            {
                return Almevia.CellTypes.eJelly;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eJumpingBunny)
            {
                return Almevia.CellTypes.eJumpingBunny;
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eHoneyJar)
            {
                return Almevia.CellTypes.eHoneyJar;
            }

            // Reached by ingredient cells with no special blocker and by any blocker kind not
            // listed above.
            return Almevia.CellTypes.eNormal;
        }
    }

    public void cellDestroy()
    {
    }

    /// <summary>
    /// Overwrites the raw fields without touching any display. Callers run updateCellDisplay or
    /// updateSkeletonData afterwards for the change to show. m_booster is replaced by the passed
    /// object, so the default argument leaves it null. The display methods then fall back to the
    /// plain ingredient asset.
    /// </summary>
    public void changeCellTypeTo(Almevia.IngredientsType index, Almevia.IngredientBlockers inBlocker = Almevia.IngredientBlockers.eNone, int inBlockerStrength = 0, BoosterData boosterData = null)
    {
        m_cellIndex = index;
        m_booster = boosterData;
        m_cellBlockerType = inBlocker;
        m_blocker_strength = inBlockerStrength;
        // A strength of zero or below clears the noisy-rat flag on the colour eater data.
        if (m_blocker_strength <= 0)
        {
            m_colorEaterData.m_isNoisyRat = false;
        }

        // mInitialBunnyStrength keeps the highest strength seen while the blocker stays a bunny.
        // Setting 3 then 2 leaves it at 3, and any other blocker resets it to 0.
        if(inBlocker == Almevia.IngredientBlockers.eJumpingBunny)
        {
            if(mInitialBunnyStrength <= inBlockerStrength)
            {
                mInitialBunnyStrength = inBlockerStrength;
            }
        }
        else
        {
            mInitialBunnyStrength = 0;
        }
    }

    /// <summary>
    /// Unlike the overload above, this keeps the existing BoosterData object and writes the index
    /// and range into it. It creates a new one only when none exists.
    /// </summary>
    public void changeCellTypeTo(Almevia.IngredientsType index, Almevia.IngredientBlockers inBlocker, int inBlockerStrength, int boosterType, int range)
    {
        m_cellIndex = index;
        if (m_booster == null)
        {
            m_booster = new BoosterData();
        }
        m_booster.m_boosterIndex = boosterType;
        m_booster.m_boosterRange = range;
        m_cellBlockerType = inBlocker;
        m_blocker_strength = inBlockerStrength;
        if (m_blocker_strength <= 0)
        {
            m_colorEaterData.m_isNoisyRat = false;
        }

        if (inBlocker == Almevia.IngredientBlockers.eJumpingBunny)
        {
            if (mInitialBunnyStrength <= inBlockerStrength)
            {
                mInitialBunnyStrength = inBlockerStrength;
            }
        }
        else
        {
            mInitialBunnyStrength = 0;
        }
    }

    /// <summary>
    /// Loads a full cell description. A null argument resets the cell to empty with a fresh
    /// BoosterData and hides the counter text. In that case the colour eater, plant, monster, bunny
    /// and honey fields keep their previous values.
    /// </summary>
    public void changeCellTypeTo(RYCellDetails cellDetails)
    {


        if (cellDetails == null)
        {
            m_cellIndex = Almevia.IngredientsType.eNone;
            m_blocker_strength = 0;
            m_cellBlockerType = Almevia.IngredientBlockers.eNone;
            m_booster = new BoosterData();
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }
        else
        {
            m_cellIndex = cellDetails.INGREDIENT_TYPE;
            m_blocker_strength = cellDetails.BLOCKER_STRENGTH;
            if (m_booster == null)
            {
                m_booster = new BoosterData();
            }
            m_booster.m_boosterIndex = cellDetails.BOOSTER_TYPE;
            m_booster.m_boosterRange = cellDetails.BOOSTER_RANGE;
            m_cellBlockerType = cellDetails.INGREDIENT_BLOCKER;
            // Colour eater, plant and monster data and the bunny move count come straight from
            // cellDetails. changeBlockerSkin reads m_plantData later.
            m_colorEaterData = cellDetails.COLOR_EATER_DATA;
            m_plantData = cellDetails.PLANT_DATA;
            m_monsterData = cellDetails.MONSTER_DATA;
            mBunnyMoves = cellDetails.BUNNY_JUMP_MOVES;
            // CELL_TYPE is read only after every field above is written, so the counter visibility
            // reflects the new cell rather than the old one.
            if (CELL_TYPE == Almevia.CellTypes.eGlaze ||
                CELL_TYPE == Almevia.CellTypes.eBasket ||
                m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater ||
                m_cellBlockerType == Almevia.IngredientBlockers.eColorEater)
            {
                RYUtilities.LogText("changeCell");
                m_CounterBlockerCountText.gameObject.SetActive(true);
                m_CounterBlockerCountText.text = m_blocker_strength.ToString();
            }
            else
            {
                m_CounterBlockerCountText.gameObject.SetActive(false);
            }

            // Bunny tracking tests CELL_BLOCKER, while m_cellBlockerType above came from
            // INGREDIENT_BLOCKER. Moves and strength each keep their highest value while the cell
            // stays a bunny. Both reset to 0 for any other blocker.
            if (cellDetails.CELL_BLOCKER == Almevia.IngredientBlockers.eJumpingBunny)
            {
                if(mInitialbunnyMoves <= cellDetails.BUNNY_JUMP_MOVES)
                {
                    mInitialbunnyMoves = cellDetails.BUNNY_JUMP_MOVES;
                }
                if(mInitialBunnyStrength <= cellDetails.BLOCKER_STRENGTH)
                {
                    mInitialBunnyStrength = cellDetails.BLOCKER_STRENGTH;
                }
                
            }
            else
            {
                mInitialBunnyStrength = 0;
                mInitialbunnyMoves = 0;
            }

            // Honey jar state is written only here. For a cell that is not a honey jar, these
            // fields keep whatever they held before.
            if (cellDetails.CELL_BLOCKER == Almevia.IngredientBlockers.eHoneyJar)
            {
                mInitialHoneyStrength = cellDetails.BLOCKER_STRENGTH;
                mInitialHoneyData = 1;
                m_canAffectHoneyJar = true;
                if (mInitialHoneyStrength == 1)
                {
                    mCanHoneyJarStrengthBeReduced = true;
                }
                else
                {
                    mCanHoneyJarStrengthBeReduced = true;
                }
            }
        }

    }

    /// <summary>
    /// Plain accessor for mUpdateDisplay. Setting it does not redraw the cell by itself.
    /// </summary>
    public bool FORCE_UPDATE_DISPLAY
    {
        get
        {
            return mUpdateDisplay;
        }
        set
        {
            mUpdateDisplay = value;
        }
    }

    /// <summary>
    /// Rebuilds both models, but only when the ingredient model's current asset differs from the
    /// one chosen now. If the assets match, nothing happens at all, including to the blocker model
    /// and the counter text.
    /// </summary>
    public void updateSkeletonData()
    {

        SkeletonDataAsset boosterasset = null;
        // A booster asset takes precedence over the ingredient asset. The plain asset also depends
        // on the current level's ingredient set.
        if (m_booster != null && m_booster.m_boosterIndex != (int)Almevia.IngredientBoosters.eNone)
        {
            boosterasset = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(m_booster.m_boosterIndex, m_cellIndex);
        }
        else
        {
            boosterasset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        }

        if (m_cellSpinModel.getSkeletonAsset() != boosterasset)
        {
            // Here the model stays active with a null asset when the cell is empty.
            // updateCellDisplay instead hides the model for an empty cell.
            m_cellSpinModel.gameObject.SetActive((boosterasset != null || CELL_TYPE == Almevia.CellTypes.eEmpty));
            m_cellSpinModel.setSkeletonAsset(boosterasset, this);
            if (m_cellIndex == Almevia.IngredientsType.eStar)
            {
                m_cellSpinModel.changeSkin("blue");
            }
            // Item ingredients are checked first, so an item cell never shows the counter. Cell
            // kinds that match none of these branches leave the text as it was.
            if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(CELL_INDEX))
            {
                m_CounterBlockerCountText.gameObject.SetActive(false);
            }
            else if (
                CELL_TYPE == Almevia.CellTypes.eGlaze ||
                CELL_TYPE == Almevia.CellTypes.eBasket
                )
            {
                RYUtilities.LogText("updateSkeleton");
                m_CounterBlockerCountText.text = m_blocker_strength.ToString();
                m_CounterBlockerCountText.gameObject.SetActive(true);
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eColorEater)
            {
                m_CounterBlockerCountText.text = m_blocker_strength.ToString();
                m_CounterBlockerCountText.gameObject.SetActive(true);
            }
            // The blocker model is active only when the blocker has an asset. Skin, base sorting
            // and the looping idle animation are applied after both assets are set.
            SkeletonDataAsset color_asset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);
            m_blockerSpinModel.gameObject.SetActive(color_asset != null);
            m_blockerSpinModel.setSkeletonAsset(color_asset, this);
            changeBlockerSkin();
            changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
            playCellAnimation(Almevia.CellAnimations.eIdle, true);
        }
    }

    /// <summary>
    /// Loops forever: it counts down, frame by frame, the value from
    /// utilGetRandomBetweenTwoNumberFloat minus one second, then plays idle once without looping.
    /// It ends only when the coroutine is stopped.
    /// </summary>
    public IEnumerator randomAnimationForItems()
    {
        while (true)
        {
            float l_wait = RYUtilities.utilGetRandomBetweenTwoNumberFloat() - 1;

            while (l_wait >= 0)
            {
                l_wait -= Time.deltaTime;
                yield return null;
            }

            //animate the item
            m_cellSpinModel.playAnimation("idle", false, animationStarted);
        }
    }

    /// <summary>
    /// Callback handed to playAnimation in randomAnimationForItems. It has no body.
    /// </summary>
    void animationStarted()
    {
    }

    /// <summary>
    /// Plays the basket idle sound twice: once after about 0.5 seconds and again about 0.3 seconds
    /// later. The break ends the outer loop after its first pass.
    /// </summary>
    public IEnumerator playIntervalSounds()
    {
        int l_count = 0;
        while (l_count < 2)
        {
            float l_wait = 0.5f;
            // The countdown continues while l_wait is still zero, so each wait lasts at least one
            // frame past the nominal time.
            while (l_wait >= 0)
            {
                l_wait -= Time.deltaTime;
                yield return null;
            }
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_idle_basket, false, 0f, 1f, 1f);
            l_wait = 0.3f;
            while (l_wait >= 0)
            {
                l_wait -= Time.deltaTime;
                yield return null;
            }
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_idle_basket, false, 0f, 1f, 1f);
            break;
        }
    }
    /// <summary>
    /// Full refresh of the cell visuals after its fields change. Unlike updateSkeletonData, it
    /// checks the ingredient and blocker assets separately. With withAnimation true, it reapplies
    /// assets, visibility, skins and sorting unconditionally and restarts idle. The final two
    /// checks hide the ingredient model for eNone and the blocker model for a blocker of eNone,
    /// overriding anything set above.
    /// </summary>
    public void updateCellDisplay(bool withAnimation = true)
    {
        
        // Both world and local rotation are zeroed so the ingredient model starts upright before
        // any asset change.
        m_cellSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        m_cellSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        SkeletonDataAsset boosterasset = null;
        // Same asset choice as in updateSkeletonData: a booster asset first, otherwise the
        // ingredient asset for the level's ingredient set.
        if (m_booster != null && m_booster.m_boosterIndex != (int)Almevia.IngredientBoosters.eNone)
        {
            boosterasset = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(m_booster.m_boosterIndex, m_cellIndex);
        }
        else
        {
            boosterasset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        }

        // The counter is shown for glaze, basket and both colour eaters, and hidden otherwise. The
        // colour eater branches below set it again together with its sorting order.
        if (CELL_TYPE == Almevia.CellTypes.eGlaze ||
            CELL_TYPE == Almevia.CellTypes.eBasket ||
            m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater ||
            m_cellBlockerType == Almevia.IngredientBlockers.eColorEater)
        {
            RYUtilities.LogText("updateCellDisplat1arg");
            m_CounterBlockerCountText.gameObject.SetActive(true);
            m_CounterBlockerCountText.text = m_blocker_strength.ToString();
        }
        else
        {
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }

        if (m_cellSpinModel.getSkeletonAsset() != boosterasset)
        {
            m_cellSpinModel.setSkeletonAsset(boosterasset, this);
            // Here the model is hidden when the asset is null or the cell is empty.
            m_cellSpinModel.gameObject.SetActive(boosterasset != null && CELL_TYPE != Almevia.CellTypes.eEmpty);
            if (m_cellIndex == Almevia.IngredientsType.eStar)
            {
                m_cellSpinModel.changeSkin("blue");
            }
            playCellAnimation(Almevia.CellAnimations.eIdle, true);
        }

        SkeletonDataAsset color_asset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);
        if (m_blockerSpinModel.getSkeletonAsset() != color_asset)
        {
            m_blockerSpinModel.setSkeletonAsset(color_asset, this);
            m_blockerSpinModel.gameObject.SetActive(color_asset != null);
            changeBlockerSkin();

            // Colour eaters get base sorting and have the ingredient repositioned. Their count
            // text gets COUNT_SORTING_ORDER as its own sorting order.
            if(m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
            {
                changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
                positionIngredientForColorEater();
                m_CounterBlockerCountText.text = m_blocker_strength.ToString();
                m_CounterBlockerCountText.sortingOrder = (int)CellSortingOrder.COUNT_SORTING_ORDER;
                m_CounterBlockerCountText.gameObject.SetActive(true);
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eJumpingBunny)
            {
                changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
            }
            else
            {
                // Other blockers reset the ingredient model to origin and unit scale. Base sorting
                // is then applied unless the cell is a basket, crab, crate, stationary egg,
                // mussels, bunny or colour-specific blocker. Those keep the sorting order they
                // already had.
                m_cellSpinModel.transform.localPosition = Vector3.zero;
                m_cellSpinModel.transform.localScale = Vector3.one;
                bool l_colorSpecific = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
                if (CELL_TYPE != Almevia.CellTypes.eBasket && 
                    CELL_TYPE != Almevia.CellTypes.eCrabCrate &&
                    CELL_TYPE != Almevia.CellTypes.eCrab && 
                    CELL_TYPE != Almevia.CellTypes.eCrate && 
                    m_cellBlockerType != Almevia.IngredientBlockers.eStationaryChickenEgg &&
                    !l_colorSpecific && 
                    m_cellBlockerType != Almevia.IngredientBlockers.eMussels &&
                    m_cellBlockerType != Almevia.IngredientBlockers.eJumpingBunny)
                {
                    changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
                }
            }
        }

        // With animation, everything is reapplied even when neither asset changed. Skins,
        // visibility and sorting therefore catch up with a new strength or new plant data.
        if (withAnimation)
        {
            RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            if (m_cellSpinModel.getSkeletonAsset() != boosterasset)
            {
                m_cellSpinModel.setSkeletonAsset(boosterasset, this);
            }
            // This overrides the visibility set inside the asset-change branch above.
            m_cellSpinModel.gameObject.SetActive(boosterasset != null && CELL_TYPE != Almevia.CellTypes.eEmpty);
            if (m_cellIndex == Almevia.IngredientsType.eStar)
            {
                m_cellSpinModel.changeSkin("blue");
            }
            if (m_blockerSpinModel.getSkeletonAsset() != color_asset)
            {
                m_blockerSpinModel.setSkeletonAsset(color_asset, this);
            }
            m_blockerSpinModel.gameObject.SetActive(color_asset != null);
            changeBlockerSkin();
            if(m_cellBlockerType == Almevia.IngredientBlockers.eColorEater || m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
            {
                changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
                positionIngredientForColorEater();
                m_CounterBlockerCountText.text = m_blocker_strength.ToString();
                m_CounterBlockerCountText.sortingOrder = (int)CellSortingOrder.COUNT_SORTING_ORDER;
                m_CounterBlockerCountText.gameObject.SetActive(true);
            }
            else if (m_cellBlockerType == Almevia.IngredientBlockers.eJumpingBunny)
            {
                changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
                m_cellSpinModel.gameObject.SetActive(true);
            }
            else
            {
                m_cellSpinModel.transform.localPosition = Vector3.zero;
                m_cellSpinModel.transform.localScale = Vector3.one;
                bool l_colorSpecific = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
                if (CELL_TYPE != Almevia.CellTypes.eBasket &&
                    CELL_TYPE != Almevia.CellTypes.eCrabCrate &&
                    CELL_TYPE != Almevia.CellTypes.eCrab &&
                    CELL_TYPE != Almevia.CellTypes.eCrate &&
                    m_cellBlockerType != Almevia.IngredientBlockers.eStationaryChickenEgg &&
                    !l_colorSpecific &&
                    m_cellBlockerType != Almevia.IngredientBlockers.eMussels && 
                    m_cellBlockerType != Almevia.IngredientBlockers.eJumpingBunny)
                {
                    changeSortingOrder((int)CellSortingOrder.BASE_SORTING_ORDER);
                }
            }
            playCellAnimation(Almevia.CellAnimations.eIdle, true);
        }
        // These checks run last, so eNone hides a model whatever the branches above decided.
        if(m_cellIndex == Almevia.IngredientsType.eNone)
        {
            m_cellSpinModel.gameObject.SetActive(false);
        }
        if(m_cellBlockerType == Almevia.IngredientBlockers.eNone)
        {
            m_blockerSpinModel.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Skins the blocker model by colour. A glaze with positive strength hides the ingredient model
    /// and takes the ingredient's colour, using "default" for any other ingredient. Eaters, plants,
    /// toasters, popcorn machines and jelly each pick their own skin. Toasters and popcorn machines
    /// use m_plantData's ingredient type rather than m_cellIndex. The colour-specific check runs
    /// last, so its skin replaces any skin set earlier.
    /// </summary>
    void changeBlockerSkin()
    {
    
        if (CELL_TYPE == Almevia.CellTypes.eGlaze)
        {
            if(m_blocker_strength > 0)
            {
                m_cellSpinModel.gameObject.SetActive(false);
                string glazeBlockerSkinName = "default";
                switch (m_cellIndex)
                {
                    case Almevia.IngredientsType.eFruits:
                        glazeBlockerSkinName = "red";
                        break;

                    case Almevia.IngredientsType.eVeggies:
                        glazeBlockerSkinName = "green";
                        break;

                    case Almevia.IngredientsType.eMeat:
                        glazeBlockerSkinName = "pink";
                        break;

                    case Almevia.IngredientsType.eMilkProducts:
                        glazeBlockerSkinName = "yellow";
                        break;

                    case Almevia.IngredientsType.eSpices:
                        glazeBlockerSkinName = "brown";
                        break;
                }
                m_blockerSpinModel.changeSkin(glazeBlockerSkinName);
            }
        }

        // A same-colour eater follows the ingredient's colour, with "universal" for ingredients
        // not listed. A plain colour eater always uses "universal".
        if(m_cellBlockerType == Almevia.IngredientBlockers.eSelfSameColorEater)
        {
            string eaterBlockerSkinName = "universal";
            switch (m_cellIndex)
            {
                case Almevia.IngredientsType.eFruits:
                    eaterBlockerSkinName = "red";
                    break;

                case Almevia.IngredientsType.eVeggies:
                    eaterBlockerSkinName = "green";
                    break;

                case Almevia.IngredientsType.eMeat:
                    eaterBlockerSkinName = "pink";
                    break;

                case Almevia.IngredientsType.eMilkProducts:
                    eaterBlockerSkinName = "yellow";
                    break;

                case Almevia.IngredientsType.eSpices:
                    eaterBlockerSkinName = "brown";
                    break;
            }
            m_blockerSpinModel.changeSkin(eaterBlockerSkinName);
        }
        else if(m_cellBlockerType == Almevia.IngredientBlockers.eColorEater)
        {
            string skinName = "universal";
            m_blockerSpinModel.changeSkin(skinName);
        }
        else if(m_cellBlockerType == Almevia.IngredientBlockers.ePlant)
        {
            string skinName = "tomato";
            // The plant skin depends on the level's ingredient set: fruit levels get one skin and
            // every other set gets "tomato".
            if(RYGridConfigManger.Instance().getCurrentLevelIngredientSet() == Almevia.IngredientSet.eFruits)
            {
                skinName = "strawbery";
            }
            m_blockerSpinModel.changeSkin(skinName);
        }
        else if(m_cellBlockerType == Almevia.IngredientBlockers.eBreadToaster)
        {
            string skinName = "grey";
            // An unlisted plant ingredient type falls to the default case, which gives "grey" here
            // and "generic" for the popcorn machine below.
            switch(m_plantData.m_ingredientType)
            {
                case Almevia.IngredientsType.eFruits:
                    skinName = "red";
                    break;

                case Almevia.IngredientsType.eMeat:
                    skinName = "pink";
                    break;

                case Almevia.IngredientsType.eMilkProducts:
                    skinName = "yellow";
                    break;

                case Almevia.IngredientsType.eVeggies:
                    skinName = "green";
                    break;

                case Almevia.IngredientsType.eSpices:
                    skinName = "brown";
                    break;

                default:
                    skinName = "grey";
                    break;
            }
            m_blockerSpinModel.changeSkin(skinName);
        }
        else if (m_cellBlockerType == Almevia.IngredientBlockers.ePopCornMachine)
        {
            string skinName = "generic";
            switch (m_plantData.m_ingredientType)
            {
                case Almevia.IngredientsType.eFruits:
                    skinName = "red";
                    break;

                case Almevia.IngredientsType.eMeat:
                    skinName = "pink";
                    break;

                case Almevia.IngredientsType.eMilkProducts:
                    skinName = "yellow";
                    break;

                case Almevia.IngredientsType.eVeggies:
                    skinName = "green";
                    break;

                case Almevia.IngredientsType.eSpices:
                    skinName = "brown";
                    break;

                default:
                    skinName = "generic";
                    break;
            }
            m_blockerSpinModel.changeSkin(skinName);
        }
        else if(m_cellBlockerType == Almevia.IngredientBlockers.eWobblyJelly)
        {
            string skinName = "gray";
            // Jelly uses the ingredient's colour, with "gray" when the ingredient is not one of
            // the five listed.
            switch (m_cellIndex)
            {
                case Almevia.IngredientsType.eFruits:
                    skinName = "red";
                    break;

                case Almevia.IngredientsType.eVeggies:
                    skinName = "green";
                    break;

                case Almevia.IngredientsType.eMeat:
                    skinName = "pink";
                    break;

                case Almevia.IngredientsType.eMilkProducts:
                    skinName = "yellow";
                    break;

                case Almevia.IngredientsType.eSpices:
                    skinName = "brown";
                    break;
            }
            m_blockerSpinModel.changeSkin(skinName);
        }

        // Colour-specific blockers are skinned by their own blocker kind, not by the ingredient.
        // Any kind not listed in the switch gets "green".
        bool l_colorSpecific = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
        if (l_colorSpecific)
        {
            string skinName = "green";
            switch (m_cellBlockerType)
            {
                case Almevia.IngredientBlockers.eBrownPot:
                    skinName = "brown";
                    break;

                case Almevia.IngredientBlockers.eRedPot:
                    skinName = "red";
                    break;

                case Almevia.IngredientBlockers.eGreenPot:
                    skinName = "green";
                    break;

                case Almevia.IngredientBlockers.ePinkPot:
                    skinName = "pink";
                    break;

                case Almevia.IngredientBlockers.eYellowPot:
                    skinName = "yellow";
                    break;
            }
            m_blockerSpinModel.changeSkin(skinName);
        }

    }
    /// <summary>
    /// Swaps the ingredient model to the eMashRoomBoosterZeroMoveBooster asset for this ingredient
    /// and loops "ex0_selected". Unlike the display methods, it passes no cell to setSkeletonAsset.
    /// </summary>
    public void mashRoomZeroAnimation()
    {
        SkeletonDataAsset l_skel = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData((int)Almevia.IngredientBoosters.eMashRoomBoosterZeroMoveBooster, m_cellIndex);
        m_cellSpinModel.setSkeletonAsset(l_skel);
        m_cellSpinModel.playAnimation("ex0_selected", true);
    }

    /// <summary>
    /// Ends on its first step, whatever the cell type or the value of setNone.
    /// </summary>
    IEnumerator poperFlyAnimation(bool setNone)
    {
        if (CELL_TYPE == Almevia.CellTypes.ePlant)
        {
        }
        yield break;
    }

    /// <summary>
    /// Ends on its first step without waiting a frame.
    /// </summary>
    IEnumerator playPieceFly()
    {
        yield break;
    }

    /// <summary>
    /// Yields the enumerator from startChopEffect. When run through Unity's coroutine system, this
    /// waits for that nested routine to finish.
    /// </summary>
    IEnumerator playPiece()
    {
        yield return startChopEffect();
    }

    /// <summary>
    /// Treats booster as a bit set and plays at most one particle. Horizontal wins over vertical,
    /// and vertical wins over bomber. For example, a value with both the horizontal and vertical
    /// bits set shows only the horizontal effect. No particle plays when the pool has none free.
    /// </summary>
    void boosterBlastEffects(int booster)
    {
        if (booster != (int)Almevia.IngredientBoosters.eNone)
        {
            if ((booster & (int)Almevia.IngredientBoosters.eHorizontalBooster) != 0)
            {
                RYBoosterParticle l_particle = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBoosterParticleEffect();
                if (l_particle != null)
                {
                    l_particle.startAnimation(gameObject.transform.position, Almevia.IngredientBoosters.eHorizontalBooster, m_cellIndex);
                }

            }
            else if ((booster & (int)Almevia.IngredientBoosters.eVerticalBooster) != 0)
            {

                RYBoosterParticle l_particle = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBoosterParticleEffect();
                if (l_particle != null)
                {
                    l_particle.startAnimation(gameObject.transform.position, Almevia.IngredientBoosters.eVerticalBooster, m_cellIndex);
                }
            }
            else if ((booster & (int)Almevia.IngredientBoosters.eBomberBooster) != 0)
            {
                RYBoosterParticle ryBoosterParticle = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBoosterParticleEffect();
                // The bomb sound plays even when no particle is available.
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bomb);
                if (ryBoosterParticle != null)
                {
                    ryBoosterParticle.startAnimation(gameObject.transform.position, Almevia.IngredientBoosters.eBomberBooster, m_cellIndex);
                }
            }


            // The chef booster is activated for any value other than eNone, using the full value,
            // including bits that did not pick the particle.
            RYGamePlayer.SharedInstance().activateChefBooster(booster);
        }
    }

    /// <summary>
    /// Returns true for every cell except a large-blocker bottom of the rainbow cake, essence
    /// bottle or icing flowers kind. For those, the answer comes from
    /// isLargeBlockerValidForDestruction, called with this cell's ingredient rather than the
    /// target's.
    /// </summary>
    bool isCellValidForBoosterDestruction(RYCell inCell)
    {
        bool l_retValue = true;
        
        if(inCell.CELL_BLOCKER == Almevia.IngredientBlockers.eLargeBlockerBottom)
        {
            if(inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eRainbowCake ||
               inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eEssenceBottle ||
               inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eIcingFlowers)
            {
                l_retValue = inCell.isLargeBlockerValidForDestruction(m_cellIndex) && 
                    inCell.CELL_BLOCKER == Almevia.IngredientBlockers.eLargeBlockerBottom &&
                    (
                    inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eRainbowCake ||
                    inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eEssenceBottle ||
                    inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == Almevia.IngredientBlockers.eIcingFlowers
                    );
            }
        }
        return l_retValue;
    }

}
