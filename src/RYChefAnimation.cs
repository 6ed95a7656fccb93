/*
 * Drives one in-game chef's Spine character. AssignChefProperties sets up what the rest relies on:
 * it loads the skeleton for a chef id, caches the clip and skin names, reads saved levels and
 * chef-detail data, and dresses the platform sprite held by the parent RYChefHolder.
 * PlayChefAnimation resolves level-suffixed clip names against that cache, rescales the chef and
 * keeps one pending completion callback tied to the requested state. The attentive methods use
 * that callback to chain clips. Booster counts feed an assigned RYBoosterMeter.
 */
using DG.Tweening;
using Almevia;
using Almevia.SpineController;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RYChefAnimation : RYSpineAnimationModel
{
    //Chef Properties/
    IngredientsType mChefIngredientType = IngredientsType.eFruits;
    ChefType mChefType = ChefType.eLeo;
    IngredientBoosters mBoosterType = IngredientBoosters.eHorizontalBooster;
    /// <summary>
    /// These are defaults only; AssignChefProperties replaces both levels with the saved ones, and
    /// the booster stats below are looked up with those saved levels.
    /// </summary>
    int mChefUpgradeLevel = 1;
    int mChefEvolveLevel = 1;
    int mChefHitPoint = 1;
    int mChefId = -1;
    RYBoosterMeter mBoosterMeter;
    SkeletonDataAsset mChefSpineAsset;
    int mBoosterRange;
    int mBoosterTrigger;
    int mBoosterProgressCount;
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();
    /// <summary>
    /// This is the single pending completion callback, and anim holds the state it was registered
    /// for; a newer request that brings a callback replaces both.
    /// </summary>
    Action<bool> mCallback;
    /// <summary>
    /// When true, the playback, level, booster-meter, color and attentive calls return at once;
    /// scaling, hiding the meter and the sorting methods still run.
    /// </summary>
    bool mShouldHalt;
    SpriteRenderer mPlatform;

    Renderer mChefRenderer;
    ChefAnimationStatus anim;
    public IngredientsType INGRDIENT_TYPE { get { return mChefIngredientType; } }
    public SpriteRenderer CHEF_PLATFORM { get { return mPlatform; } }

    public int CHEF_LEVEL { get { return mChefUpgradeLevel; } }
    public int CHEF_ID
    {
        get { return mChefId; }
    }
    public int EVOLVE_LEVEL { get { return mChefEvolveLevel; } }
    public ChefType CHEF_Type { get { return mChefType; } }
    public IngredientBoosters CHEF_BOOSTER { get { return mBoosterType; } }
    public int BOOSTER_RANGE { get { return mBoosterRange; } }
    public int BOOSTER_TRIGGER_COUNT { get { return mBoosterTrigger; } }
    public int BOOSTER_PROGRESS_COUNT { get { return mBoosterProgressCount; } }
    public int CHEF_HIT_POINT { get { return mChefHitPoint; } }

    public bool SHOULD_HALT { set { mShouldHalt = value; } }

    public RYBoosterMeter BOOSTER_METER
    {
        get { return mBoosterMeter; }
        // Assigning a meter initializes its progress bars right away, so this setter must not be
        // given null.
        set { mBoosterMeter = value; mBoosterMeter.InitializeProgressBars(); }
    }
 
    /// <summary>
    /// Moves the chef to the given order, and also its platform while the level goal is not
    /// cleared. Any exception is swallowed, so a missing platform can leave only the chef moved.
    /// </summary>
    public void ChangeSortingOrder(int inOrder)
    {
        try
        {
            mChefRenderer.sortingOrder = inOrder;
            if(!RYGamePlayer.SharedInstance().isGoalCleared())
                mPlatform.sortingOrder = inOrder;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Gives -1 when the renderer can't be read, for example before AssignChefProperties has run.
    /// </summary>
    public int getSortingOrder()
    {
        int sortingOrder = -1;
        try
        {
            sortingOrder = mChefRenderer.sortingOrder;
        }
        catch (Exception ex)
        {

        }
        return sortingOrder;
    }

    /// <summary>
    /// The id is cast straight to ChefType and also keys every chef-detail lookup. Order matters:
    /// the skeleton is assigned before its names are read, and the saved levels are loaded before
    /// booster range, trigger count and hit points, which are looked up per upgrade and evolve
    /// level.
    /// </summary>
    public void AssignChefProperties(int inChefID = 201)
    {
        ChefType mNewChefType = (ChefType)inChefID;
        mChefId = inChefID;
        mChefType = mNewChefType;
        mChefSpineAsset = RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset(mNewChefType);
        AnimationModel = mChefSpineAsset;
        ReInitialize();
        mChefRenderer = GetComponent<Renderer>();
        mChefRenderer.sortingOrder = (int)RYOrderManager.GameElements.CHEF;
        string[] animationNames = new string[GetAnimationNames().Length];
        string[] skinNames = new string[GetSkinNames().Length];
        animationNames = GetAnimationNames();
        skinNames = GetSkinNames();
        if (mAnimations == null)
        {
            mAnimations = new List<string>();
        }
        mAnimations.Clear();
        for (int i = 0; i < animationNames.Length; i++)
        {
            mAnimations.Add(animationNames[i]);
        }
        if (mSkins == null)
        {
            mSkins = new List<string>();
        }
        mSkins.Clear();
        for (int i = 0; i < skinNames.Length; i++)
        {
            mSkins.Add(skinNames[i]);
        }

        //override based on RYUserConfigManager
        mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(mNewChefType);
        mChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(mNewChefType);
        // The levels just stored are passed back in, so UpdateChefLevel takes its non-level-up
        // branch and only applies the skin for this evolve level.
        UpdateChefLevel(mChefEvolveLevel, mChefUpgradeLevel);

        mChefIngredientType = (IngredientsType)(Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eIngredientType)));
        int boosterType = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eBoosterType));

        // Maps each configured ChefBoostersType value to the IngredientBoosters member of the same
        // name; any value not listed becomes eNone.
        switch (boosterType)
        {
            case (int)ChefBoostersType.eNone:
                {
                    mBoosterType = IngredientBoosters.eNone;
                    break;
                }
            case (int)ChefBoostersType.eHorizontalBooster:
                {
                    mBoosterType = IngredientBoosters.eHorizontalBooster;
                    break;
                }
            case (int)ChefBoostersType.eVerticalBooster:
                {
                    mBoosterType = IngredientBoosters.eVerticalBooster;
                    break;
                }
            case (int)ChefBoostersType.eConverterBooster:
                {
                    mBoosterType = IngredientBoosters.eConverterBooster;
                    break;
                }
            case (int)ChefBoostersType.e3MovesBooster:
                {
                    mBoosterType = IngredientBoosters.e3MovesBooster;
                    break;
                }
            case (int)ChefBoostersType.eBomberBooster:
                {
                    mBoosterType = IngredientBoosters.eBomberBooster;
                    break;
                }
            case (int)ChefBoostersType.eCrossBlaster:
                {
                    mBoosterType = IngredientBoosters.eCrossBlaster;
                    break;
                }
            case (int)ChefBoostersType.eMultipleIngredientConverter:
                {
                    mBoosterType = IngredientBoosters.eMultipleIngredientConverter;
                    break;
                }
            case (int)ChefBoostersType.ePestBuster:
                {
                    mBoosterType = IngredientBoosters.ePestBuster;
                    break;
                }
            case (int)ChefBoostersType.eExtraMatchBooster:
                {
                    mBoosterType = IngredientBoosters.eExtraMatchBooster;
                    break;
                }
            case (int)ChefBoostersType.eIngredientRotator:
                {
                    mBoosterType = IngredientBoosters.eIngredientRotator;
                    break;
                }
            case (int)ChefBoostersType.eDiagonalBooster:
                {
                    mBoosterType = IngredientBoosters.eDiagonalBooster;
                    break;
                }
            case (int)ChefBoostersType.eMagicalHatBooster:
                {
                    mBoosterType = IngredientBoosters.eMagicalHatBooster;
                    break;
                }
            case (int)ChefBoostersType.eElfBooster:
                {
                    mBoosterType = IngredientBoosters.eElfBooster;
                    break;
                }
            default:
                mBoosterType = IngredientBoosters.eNone;
                break;
        }
        mBoosterRange = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterRange, mChefUpgradeLevel, mChefEvolveLevel));
        mBoosterTrigger = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterTriggerCount, mChefUpgradeLevel, mChefEvolveLevel));
        mChefHitPoint = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eChefHitPoint, mChefUpgradeLevel, mChefEvolveLevel));
        // Without a parent RYChefHolder the exception is swallowed and mPlatform keeps its
        // previous value, which is null on first setup. The booster image refresh below only works
        // once BOOSTER_METER is assigned.
        try
        {
            mPlatform = transform.parent.GetComponent<RYChefHolder>().mChefBase;
            mPlatform.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(mChefIngredientType);
            mPlatform.sortingOrder = (int)RYOrderManager.GameElements.CHEF;
        }
        catch (Exception ex) { }
        UpdateBoosterImages();
    }



    /// <summary>
    /// Ingredient types not listed fall back to eLeo. The argument is also stored as the ingredient
    /// type, which changes nothing for the callers here because they pass that same field.
    /// </summary>
    ChefType GetAnimationAssetFromIngredient(IngredientsType inIngredientType)
    {
        mChefIngredientType = inIngredientType;
        ChefType mNewChefType = ChefType.eLeo;
        switch (inIngredientType)
        {
            case IngredientsType.eFruits: { mNewChefType = ChefType.eLeo; break; }
            case IngredientsType.eMeat: { mNewChefType = ChefType.eLily; break; }
            case IngredientsType.eSpices: { mNewChefType = ChefType.eAmy; break; }
            case IngredientsType.eVeggies: { mNewChefType = ChefType.eBob; break; }
            case IngredientsType.eMilkProducts: { mNewChefType = ChefType.ePops; break; }
        }
        return mNewChefType;
    }

    /// <summary>
    /// The callback is stored with its state, and OnLoopCycleComplete fires it only if that state
    /// still matches. This way an older request that finishes can't trigger a newer request's
    /// callback. A call without a callback leaves the pending one in place.
    /// </summary>
    public void PlayChefAnimation(ChefAnimationStatus inAnimState, bool inLoop = false, float inTimeScale = 1.0f, Action<bool> inCallback = null)
    {

        if(mShouldHalt)
        {
            return;
        }

        if (AnimationModel != null)
        {
            string mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
            string mAnimationWithLevel = string.Format("{0}_{1}", mAnimationName, mChefEvolveLevel.ToString("00"));
            int mLevel = mChefEvolveLevel;
            if (inAnimState == ChefAnimationStatus.eCookingAnim)
            {
                // Cooking steps down through lower levels, e.g. _03, _02, _01, then the bare name.
                // If the bare name is missing too, the loop stops and no clip is played.
                while (!mAnimations.Contains(mAnimationWithLevel) && mLevel >= 0)
                {
                    mLevel--;
                    if (mLevel >= 1)
                    {
                        mAnimationWithLevel = string.Format("{0}_{1}", mAnimationName, mLevel.ToString("00"));
                    }
                    else
                    {
                        mAnimationWithLevel = mAnimationName;
                    }
                }
                mAnimationName = mAnimationWithLevel;
            }
            else
            {
                // Other states use the suffixed clip, e.g. name_03, only when the skeleton has it;
                // no lower levels are tried.
                if (mAnimations.Contains(mAnimationWithLevel))
                {
                    mAnimationName = mAnimationWithLevel;
                }
            }
            
            var track = SpineAnimationComponent.state.GetCurrent(0);

            // Idle shrinks the chef to 0.2 unless the booster meter is full, and tells the chef
            // controller that cooking has stopped. Dance also uses 0.2, and every other state uses
            // 0.27. This scaling runs even when the idle request is skipped just below.
            if (inAnimState == ChefAnimationStatus.eIdleAnim)
            {
                if(mBoosterMeter == null || !mBoosterMeter.isMeterFilled())
                {
                    ScaleChef(0.2f);
                }

                if (RYGameSceneManager.SharedInstance() != null)
                {
                    RYGameSceneManager.SharedInstance().mChefController.ResetCornerChefPosition(this);
                    RYGameSceneManager.SharedInstance().mChefController.IS_COOKING_PLAYING = false;
                }
                
            }
            else if (inAnimState == ChefAnimationStatus.eDanceAnim)
            {
                ScaleChef(0.2f);
            }
            else
            {
                ScaleChef(0.27f);
            }

            // Asking again for the idle clip already on track 0, with the same loop flag, returns
            // here so the loop isn't restarted. A callback passed with that request is never
            // stored or called.
            if (track != null && track.Animation.name.Equals(mAnimationName) && inAnimState == ChefAnimationStatus.eIdleAnim && inLoop == track.Loop)
            {
                return;
            }
            if (inCallback != null)
            {
                mCallback = null;
                anim = inAnimState;
                mCallback = inCallback;
            }
            // A clip the skeleton lacks plays nothing. A callback stored above then stays pending
            // until some later play of the same state completes.
            if (mAnimations.Contains(mAnimationName))
            {
                PlayAnimation(mAnimationName, ((resp) =>
                {
                    OnLoopCycleComplete(true, inAnimState);
                }), inLoop, 1.0f, true);
            }
        }
    }

    /// <summary>
    /// A higher evolve level than the stored one is saved and resets the upgrade level to 0.
    /// Otherwise only the upgrade level is taken, and a lower evolve level is ignored.
    /// </summary>
    public void UpdateChefLevel(int inEvolveLevel, int inUpgardeLvl)
    {
        if (mShouldHalt)
        {
            return;
        }

        if (AnimationModel != null)
        {
            ChefType mCurrentChefType = GetAnimationAssetFromIngredient(mChefIngredientType);
            if (inEvolveLevel > mChefEvolveLevel) //Level Up
            {
                mChefEvolveLevel = inEvolveLevel;
                mChefUpgradeLevel = 0;
            }
            else
            {
                mChefUpgradeLevel = inUpgardeLvl;
            }

            // The skin name is the prefix for the ingredient's chef plus the two-digit evolve
            // level, e.g. prefix02. It is applied only if the skeleton has that skin.
            string mChefSkin = RYSpineAnimationController.SharedInstance().GetChefSkinName(mCurrentChefType) + mChefEvolveLevel.ToString("00");             if (mSkins.Contains(mChefSkin))
            {
                ChangeSkin(mChefSkin);
                ReInitialize();
            }
        }
    }
    void OnLoopCycleComplete(bool inStatus, ChefAnimationStatus instatus)
    {

        if (mCallback != null && anim == instatus)
        {
            mCallback(true);
            mCallback = null;
        }
    }
    /// <summary>
    /// Bob up to level 4 and Leo up to level 5 neither show nor count progress, and neither does an
    /// inactive chef. Example with a trigger count of 10: progress 8 plus 3 gives 11, the meter
    /// gets 1.1, and progress wraps to 0, dropping the extra 1.
    /// </summary>
    public void UpdateBoosterProgressCount(int count)
    {
        if (mShouldHalt)
        {
            return;
        }

        bool updateMeter = true;
        if((RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 4 && CHEF_Type == ChefType.eBob)
            || (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 5 && CHEF_Type == ChefType.eLeo))
        {
            updateMeter = false;
        }

        if(updateMeter)
        {
            if (gameObject.activeSelf)
            {
                mBoosterMeter.gameObject.SetActive(true);
                mBoosterProgressCount += count;
                mBoosterMeter.UpdateBoosterMeter((float)mBoosterProgressCount / (float)BOOSTER_TRIGGER_COUNT);
                mBoosterProgressCount = mBoosterProgressCount < BOOSTER_TRIGGER_COUNT ? mBoosterProgressCount : 0;
            }
        }
    }

    /// <summary>
    /// Shows progress plus count without storing the count, with the same gating as
    /// UpdateBoosterProgressCount. Example with trigger 10 and stored progress 4: a count of 2
    /// shows 0.6 and 4 is kept. The reset only fires once the stored value alone reaches the
    /// trigger.
    /// </summary>
    public void UpdateProgressiveMeter(int count)
    {
        if (mShouldHalt)
        {
            return;
        }

        bool updateMeter = true;
        if ((RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 4 && CHEF_Type == ChefType.eBob)
            || (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 5 && CHEF_Type == ChefType.eLeo))
        {
            updateMeter = false;
        }

        if(updateMeter)
        {
            if (gameObject.activeSelf)
            {
                mBoosterMeter.gameObject.SetActive(true);

                mBoosterMeter.UpdateProgressiveMeter((float)(mBoosterProgressCount + count) / (float)BOOSTER_TRIGGER_COUNT);
                mBoosterProgressCount = mBoosterProgressCount < BOOSTER_TRIGGER_COUNT ? mBoosterProgressCount : 0;
            }
        }
    }

    public void HideBoosterMeter()
    {
        mBoosterMeter.AnimateDisable();
    }

    public void UpdateBoosterImages()
    {
        if (mBoosterMeter != null)
        {
            mBoosterMeter.UpdateBoosterImage(mBoosterType, this);
        }
    }

    /// <summary>
    /// The platform takes the color at once, and full transparency asks the chef controller to
    /// disable all booster meters. The chef's own color is then tweened over 0.3 seconds through
    /// FadeColor.
    /// </summary>
    public void UpdateColorOfChef(Color inColor)
    {
        if (mShouldHalt)
        {
            return;
        }

        if (mPlatform != null)
            mPlatform.color = inColor;

        if(inColor.a == 0)
        {
            RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
        }

        DOTween.To(() => mPlatform.color, FadeColor, inColor, 0.3f);
    }

    void FadeColor(Color color)
    {
        ChangeColor(color);
    }
    
    /// <summary>
    /// The platform jumps to inScale + 0.2 (for example 0.27 gives 0.47), while the chef itself
    /// tweens to inScale over 0.2 seconds.
    /// </summary>
    public void ScaleChef(float inScale)
    {
        if (gameObject != null)
        {
            if (mPlatform != null)
                mPlatform.transform.localScale = new Vector3(inScale + 0.2f, inScale + 0.2f, inScale + 0.2f);
            transform.DOScale(new Vector3(inScale, inScale, inScale), 0.2f);
        }
    }

    /// <summary>
    /// Plays the reverse clip and then idle only when track 0 shows the attentive loop; otherwise
    /// it goes straight to idle. Only the unsuffixed name is compared, so a level-suffixed loop
    /// counts as not playing.
    /// </summary>
    public void RevertFromAttentiveLoop()
    {
        if(mShouldHalt)
        {
            return;
        }

        var track = SpineAnimationComponent.state.GetCurrent(0);
        var mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(ChefAnimationStatus.eAttentiveLoop);

        if (track != null && mAnimationName.Equals(track.Animation.name))
        {
            PlayChefAnimation(ChefAnimationStatus.eAttentiveReverse, false, 1.0f, (resp) =>
            {
                PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1.0f);
            });
        }
        else
        {
            PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1.0f);
        }
    }
    public void PlayAttentive()
    {
        PlayChefAnimation(ChefAnimationStatus.eAttentiveAnim, false, 1f, (resp) =>
        {
            PlayAttentiveLoop();
        });
    }

    /// <summary>
    /// The loop starts only if track 0 still shows the attentive intro, so a clip played in the
    /// meantime isn't overridden.
    /// </summary>
    public void PlayAttentiveLoop()
    {
        if(mShouldHalt)
        {
            return;
        }

        var track = SpineAnimationComponent.state.GetCurrent(0);

        var mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(ChefAnimationStatus.eAttentiveAnim);

        if (track != null && mAnimationName.Equals(track.Animation.name))
        {
            RYGameSceneManager.SharedInstance().mChefController.IS_ATTENTIVE_PLAYING = true;
            PlayChefAnimation(ChefAnimationStatus.eAttentiveLoop, true);
        }
    }

    /// <summary>
    /// The first check may create the special-booster tutorial that the second check then displays,
    /// so their order matters. Non-special chefs, or another current tutorial, show nothing.
    /// Otherwise the cell is animated and lifted to the forced tutorial sorting order.
    /// </summary>
    public void ShowBoosterTutorial(RYCell inCell)
    {
        ChefSpecialType currentChefSpecialType = (ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(CHEF_ID, ChefParam.eChefSpecialType));
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null && currentChefSpecialType == ChefSpecialType.eSpecial)
        {
            RYTutorialManager.SharedInstance().SetSpecialChefBoosterTutorial(CHEF_BOOSTER);
        }

        if (currentChefSpecialType == ChefSpecialType.eSpecial && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eSpecialBoosterTutorial)
        {
            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            RYGameSceneManager.SharedInstance().mGridManager.animateCellForTutorial(inCell);
            inCell.changeSortingOrder((int)RYOrderManager.GameElements.FORCE_TUTORIAL_CELL);
        }
    }

    /// <summary>
    /// Compares only the unsuffixed clip name, so a level-suffixed clip counts as not running.
    /// </summary>
    public bool IsAnimationRunning(ChefAnimationStatus inStatus)
    {
        var status = false;
        var track = SpineAnimationComponent.state.GetCurrent(0);
        var mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inStatus);

        if (track != null && mAnimationName.Equals(track.Animation.name))
        {
            status = true;
        }
        return status;
    }

    /// <summary>
    /// Unlike ChangeSortingOrder, this sets only the chef renderer, lets exceptions through, and
    /// calls ReInitialize afterwards.
    /// </summary>
    public void ChanegeSortingOrder(int order)
    {
        mChefRenderer.sortingOrder = order;
        ReInitialize();
    }
}
