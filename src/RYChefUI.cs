/*
 * Drives a chef or booster Spine character on a UI SkeletonGraphic. AssignChefProperties loads a
 * chef by id, caches clip and skin names, reads saved levels and chef-detail data, and picks the
 * skin. AssignIngredientProperties instead loads a booster skeleton for the chef's booster and an
 * ingredient type. The play methods check names against the cache and fall back to other clips.
 * Every play completes through OnLoopCycleComplete, which fires the one pending callback.
 * UpdateChefLevel saves level changes, while ChangeChefLook only changes the skin.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Almevia.SpineController;

public class RYChefUI : RYSpineAnimationUIModel {

    IngredientsType mChefIngredientType = IngredientsType.eFruits;
    ChefType mChefType = ChefType.eLeo;
    IngredientBoosters mBoosterType = IngredientBoosters.eHorizontalBooster;

    int mChefUpgradeLevel = 1;
    int mChefEvolveLevel = 1;
    int mChefHitPoint = 1;
    RYBoosterMeter mBoosterMeter;

    SkeletonDataAsset mChefSpineAsset;

    int mBoosterRange;
    int mBoosterTrigger;
    int mBoosterProgressCount;

    /// <summary>
    /// These are names cached from the current skeleton, and every play and skin call checks
    /// against them.
    /// </summary>
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();

    /// <summary>
    /// This is the single pending callback. Unlike the in-game chef, no state is kept with it, so
    /// whichever play completes next fires it.
    /// </summary>
    Action<bool> mCallback;
    public IngredientsType INGRDIENT_TYPE { get { return mChefIngredientType; } }

    public int CHEF_LEVEL { get { return mChefUpgradeLevel; } }

    public int EVOLVE_LEVEL { get { return mChefEvolveLevel; } }
    public ChefType CHEF_Type { get { return mChefType; } }
    public IngredientBoosters CHEF_BOOSTER { get { return mBoosterType; } }
    public int BOOSTER_RANGE { get { return mBoosterRange; } }
    public int BOOSTER_TRIGGER_COUNT { get { return mBoosterTrigger; } }
    public int BOOSTER_PROGRESS_COUNT { get { return mBoosterProgressCount; } }
    public int CHEF_HIT_POINT { get { return mChefHitPoint; } }
    public RYBoosterMeter BOOSTER_METER
    {
        get { return mBoosterMeter; }
        // Assigning a meter initializes its progress bars right away, so this setter must not be
        // given null.
        set { mBoosterMeter = value; mBoosterMeter.InitializeProgressBars(); }
    }

    /// <summary>
    /// Exposes the underlying SkeletonGraphic outside the class.
    /// </summary>
    public SkeletonGraphic SpineCompo
    {
        get { return SpineAnimationComponent; }
    }

    /// <summary>
    /// Looks up the booster type using the current chef type as the chef id, so mChefType must be
    /// set first. The mapping matches the in-game chef, and values not listed become eNone.
    /// </summary>
    void UpdateBoosters() 
    {
        int boosterType = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)mChefType, ChefParam.eBoosterType));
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

    }

    /// <summary>
    /// Shows a booster rather than a chef: the booster type is derived from inChef, and the
    /// skeleton is fetched for that booster and the given ingredient type. Names are recached
    /// before ReInitialize(true), so later play calls see the new skeleton's clips.
    /// </summary>
    public void AssignIngredientProperties(IngredientsType inType, ChefType inChef)
    {
        mChefType = inChef;
        UpdateBoosters();          
        mChefSpineAsset = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData((int)mBoosterType, inType);
        AnimationModel = mChefSpineAsset;
        
        string[] animationNames = new string[GetAnimationNames().Length];
        string[] skinNames = new string[GetSkinNames().Length];
        animationNames = GetAnimationNames();
        skinNames = GetSkinNames();


        // Clearing before refilling drops the names left from the previous skeleton.
        if (mAnimations != null)
        {
            mAnimations.Clear();    
        }
        if(mSkins != null)
        {
            mSkins.Clear();
        }
        for (int i = 0; i < animationNames.Length; i++)
        {
            mAnimations.Add(animationNames[i]);
        }
        for (int i = 0; i < skinNames.Length; i++)
        {
            mSkins.Add(skinNames[i]);
        }      
        ReInitialize(true);
    }
    /// <summary>
    /// With no model, the play, level and look methods that check AnimationModel do nothing until a
    /// chef or booster is assigned again.
    /// </summary>
    public void setSkeletonModelNull()
    {
        AnimationModel = null;
    }
    /// <summary>
    /// The id is cast straight to ChefType. Names must be cached before ChangeChefLook, which
    /// applies a skin only if it is in the cache. The saved levels must be read before booster
    /// range, trigger count and hit points, which are looked up per upgrade and evolve level.
    /// Unlike the in-game chef, this class keeps no id, renderer or platform.
    /// </summary>
    public void AssignChefProperties(int inChefID = 201)
    {
        ChefType mNewChefType = (ChefType)inChefID;
        mChefSpineAsset = RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset(mNewChefType);
        AnimationModel = mChefSpineAsset;

        string[] animationNames = new string[GetAnimationNames().Length];
        string[] skinNames = new string[GetSkinNames().Length];

        animationNames = GetAnimationNames();
        skinNames = GetSkinNames();


        if (mAnimations != null)
        {
            mAnimations.Clear();
        }
        if (mSkins != null)
        {
            mSkins.Clear();
        }
        for (int i = 0; i < animationNames.Length; i++)
        {
            mAnimations.Add(animationNames[i]);
        }
        for (int i = 0; i < skinNames.Length; i++)
        {
            mSkins.Add(skinNames[i]);
        }

        mChefType = (ChefType)inChefID;
        mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(mNewChefType);
        mChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(mNewChefType);

        ChangeChefLook(mChefEvolveLevel,mChefUpgradeLevel);               
       
        mChefIngredientType = (IngredientsType)(Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eIngredientType)));

        // Runs after mChefType is set above, because UpdateBoosters keys its lookup on it.
        UpdateBoosters();      

        mBoosterRange = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterRange, mChefUpgradeLevel, mChefEvolveLevel));
        mBoosterTrigger = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterTriggerCount, mChefUpgradeLevel, mChefEvolveLevel));
        mChefHitPoint = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eChefHitPoint, mChefUpgradeLevel, mChefEvolveLevel));
    }

    /// <summary>
    /// Maps an ingredient type to the chef whose skin prefix ChangeChefLook uses. Types not listed
    /// give eLeo, and the argument is stored back as the ingredient type.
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
    /// Plays a clip by its exact name if the skeleton has it, passing the time scale through. A
    /// missing name plays nothing, but a given callback still becomes the pending one.
    /// </summary>
    public void PlayIngredientAnimation(string inAnimationName, bool inLoop = false, float inTimeScale = 1.0f, Action<bool> inCallback = null, bool inScale = true, bool setUpPose = true)
    {
        if (AnimationModel != null)
        {

            string mAnimationName = inAnimationName;
            
            if (inCallback != null)
            {
                mCallback = inCallback;
            }
            if (mAnimations.Contains(mAnimationName))
            {
                PlayAnimation(mAnimationName, OnLoopCycleComplete, inLoop, inTimeScale, setUpPose);
            }
        }
    }
    

    /// <summary>
    /// Re-reads the saved evolve level on every call, so the suffix follows stored progress rather
    /// than the in-memory value. A clip the skeleton lacks falls back to the bare idle clip. Unlike
    /// the in-game version, there is no scaling and no skip for an idle loop that is already
    /// running.
    /// </summary>
    public void PlayChefAnimation(ChefAnimationStatus inAnimState, bool inLoop = false, float inTimeScale = 1.0f, Action<bool> inCallback = null, bool inScale = true)
    {
       
        if (AnimationModel != null)
        {
            string mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
            mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(mChefType);

            string mAnimationWithLevel = string.Format("{0}_{1}", mAnimationName, mChefEvolveLevel.ToString("00"));

            int mLevel = mChefEvolveLevel;
            if (inAnimState == ChefAnimationStatus.eCookingAnim)
            {
                // Same step-down search as in-game; it stops at the bare cooking clip name even
                // if that is missing.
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
                if (mAnimations.Contains(mAnimationWithLevel))
                {
                    mAnimationName = mAnimationWithLevel;
                }
            }

            switch (inAnimState)
            {
                // Tutorial states ignore the level search above and always use their bare clip
                // name.
                case ChefAnimationStatus.eTutIdle:
                    {
                        mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
                        break;
                    }
                case ChefAnimationStatus.eTutHappy:
                    {
                        mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
                        break;
                    }
                case ChefAnimationStatus.eTutEncourage:
                    {
                        mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
                        break;
                    }
            }
            
            if(inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(mAnimationName))
            {               
                PlayAnimation(mAnimationName, OnLoopCycleComplete, inLoop, inTimeScale, true);

            }
            else
            {
                mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(ChefAnimationStatus.eIdleAnim);

                PlayAnimation(mAnimationName, OnLoopCycleComplete, inLoop, inTimeScale, true);
                // Advances the graphic by zero time so the fallback idle clip is applied right
                // away.
                SpineAnimationComponent.Update(0);
            }
        }
    }
    /// <summary>
    /// Loops an upgrade clip, trying in turn the name with the two-digit evolve suffix, the bare
    /// name, the _01 variant, and finally the bare idle clip. Example: at evolve level 2 with only
    /// name_01 in the skeleton, name_02 and name are both missing, so name_01 plays.
    /// </summary>
    public void PlayChefUpgradeAnimation(ChefAnimationStatus inAnimState, int inUpgradeLevel = 1)
    {
        
        if (AnimationModel != null)
        {
            string mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) + "_" + mChefEvolveLevel.ToString("00");
            mAnimationName = !mAnimations.Contains(mAnimationName) ? RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) : mAnimationName;
            string mIdleLoop = RYSpineAnimationController.SharedInstance().GetChefAnimationName(ChefAnimationStatus.eIdleAnim);
            if (mAnimations.Contains(mAnimationName))
            {
                PlayAnimation(mAnimationName, OnLoopCycleComplete, true, 1f, true);
            }
            else
            {
                mAnimationName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) + "_01";
                if (mAnimations.Contains(mAnimationName))
                {
                    PlayAnimation(mAnimationName, OnLoopCycleComplete, true, 1f, true);
                }
                else
                {
                    PlayAnimation(mIdleLoop, OnLoopCycleComplete, true, 1f, true);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same level rule as in-game: a higher evolve level is saved and resets the upgrade
    /// level to 0, otherwise only the upgrade level changes. The result is saved to user config,
    /// but the skin is left to ChangeChefLook.
    /// </summary>
    public void UpdateChefLevel(int inEvolveLevel, int inUpgardeLvl)
    {
        if (AnimationModel != null)
        {           
            if (inEvolveLevel > mChefEvolveLevel) //Level Up
            {
                mChefEvolveLevel = inEvolveLevel;
                mChefUpgradeLevel = 0;
            }
            else
            {
                mChefUpgradeLevel = inUpgardeLvl;
            }
            RYUserConfigManager.SharedInstance().SaveChefUpgradeLevel(mChefType, mChefUpgradeLevel, mChefEvolveLevel, false);            
        }
    }

    /// <summary>
    /// Applies the skin named by the ingredient's chef prefix plus the two-digit evolve level
    /// passed in, e.g. prefix03, and only if the skeleton has that skin.
    /// </summary>
    public void ChangeChefLook(int inEvolveLevel, int inUpgardeLvl)
    {
        if (AnimationModel != null)
        {
            ChefType mCurrentChefType = GetAnimationAssetFromIngredient(mChefIngredientType);
           
            string mChefSkin = RYSpineAnimationController.SharedInstance().GetChefSkinName(mCurrentChefType) + inEvolveLevel.ToString("00"); ;
            if (mSkins.Contains(mChefSkin))
            {
                base.ChangeSkin(mChefSkin);
                ReInitialize(true);
            }
        }
    }

    /// <summary>
    /// Hides the base ChangeSkin, so only names in the cached skin list are applied, followed by
    /// ReInitialize(true). Calls made through a base-class reference bypass this check.
    /// </summary>
    public new void ChangeSkin(string skinName)
    {
        if (mSkins.Contains(skinName))
        {
            base.ChangeSkin(skinName);
            ReInitialize(true);           
        }
    }

    /// <summary>
    /// Fires the pending callback with true and then clears it, so each callback runs at most once.
    /// </summary>
    void OnLoopCycleComplete(bool inStatus)
    {
        if (mCallback != null)
        {
            mCallback(true);
            mCallback = null;
        }
    }

  

    /// <summary>
    /// Applies the color immediately, with no tween, unlike the in-game chef.
    /// </summary>
    public void UpdateColorOfChef(Color inColor)
    {       
        ChangeColor(inColor);
    }
    
    /// <summary>
    /// Tweens the whole object to a uniform scale over 0.2 seconds with linear easing through
    /// iTween.
    /// </summary>
    public void ScaleChef(float inScale)
    {
        if (gameObject != null)
        {
            Hashtable mHash = new Hashtable();
            mHash["easetype"] = iTween.EaseType.linear;
            mHash["time"] = 0.2f;
            mHash["scale"] = new Vector3(inScale, inScale, inScale);
            iTween.ScaleTo(gameObject, mHash);
        }
    }
}
