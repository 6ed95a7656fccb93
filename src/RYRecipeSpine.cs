/*
 * Lighter Spine recipe view without effects or movement. AssignRecipeProperties loads the skeleton
 * for a recipe type and caches its animation and skin names; it must run first, since
 * ChangeRecipeSkin and PlayRecipeAnimation check those lists before calling the base model.
 * Animation names come from the shared convention for baskets and from recipe data otherwise, with
 * the convention as the fallback. No completion callback is passed when playing.
 */
using Almevia;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using Almevia.SpineController;

public class RYRecipeSpine : RYSpineAnimationModel
{
    /// <summary>
    /// Skeleton data for the current type, also assigned to AnimationModel.
    /// </summary>
    SkeletonDataAsset mRecipeAsset = null;
    RecipeType mRecipeType;
    /// <summary>
    /// Recipe data key for the name lookups in GetAnimNameWithoutConvention.
    /// </summary>
    int mCurrentRecipeId = 0;
    /// <summary>
    /// Names from the current skeleton, refilled on each AssignRecipeProperties call.
    /// </summary>
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();

    /// <summary>
    /// Applies the named skin, or "default" when the skeleton lacks it. No loaded model or a null
    /// or empty name leaves the skin unchanged.
    /// </summary>
    public void ChangeRecipeSkin(string inSkin)
    {
        if (AnimationModel != null && !string.IsNullOrEmpty(inSkin))
        {
            string lSkin = inSkin;
            if (mSkins.Contains(lSkin))
            {
                ChangeSkin(lSkin);
            }
            else
            {
                ChangeSkin("default");
            }
        }
    }

    /// <summary>
    /// Returns the per-recipe name from recipe data for the state. Other states or missing data
    /// give null, which sends PlayRecipeAnimation to the conventional name.
    /// </summary>
    string GetAnimNameWithoutConvention(RecipeAnimationStatus inAnimState)
    {
        System.Object lDropRecipeAnimID = null;
        switch (inAnimState)
        {
            case RecipeAnimationStatus.eRecipeIdle:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeIdleAnimName);
                break;
            case RecipeAnimationStatus.eRecipeFinish:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeFinishAnimName);
                break;
            case RecipeAnimationStatus.eRecipeDrop:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeDropAnimName);
                break;
            case RecipeAnimationStatus.eRecipeServed:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeServedAnimName);
                break;
        }

        if (lDropRecipeAnimID != null)
        {
            return lDropRecipeAnimID.ToString();
        }
        return null;
    }

    /// <summary>
    /// Plays the resolved name if the skeleton has it, otherwise the conventional name if that
    /// exists; if neither exists, nothing plays.
    /// </summary>
    public void PlayRecipeAnimation(RecipeAnimationStatus inAnimState, bool inLoop = false, float inTimeScale = 1.0f, bool shouldSetUpPose = true)
    {
        if(AnimationModel != null)
        {
            string animationState = null;
            if (mRecipeType == RecipeType.eBasket)
            {
                animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
            }
            else
            {
                animationState = GetAnimNameWithoutConvention(inAnimState);
            }

            if (!string.IsNullOrEmpty(animationState))
            {
                // ReInitialize runs before every play that starts from a resolved name, but not on
                // the fallback path taken when no name resolved.
                ReInitialize();
                if (mAnimations.Contains(animationState))
                {
                    //convention didnt work try with named string
                    PlayAnimation(animationState, null, inLoop, inTimeScale , shouldSetUpPose);
                }
                else
                {
                    //Play using convention
                    animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
                    if (mAnimations.Contains(animationState))
                    {
                        PlayAnimation(animationState, null, inLoop, inTimeScale, shouldSetUpPose);
                    }
                }
            }
            else
            {
                //Play using convention
                animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
                if (mAnimations.Contains(animationState))
                {
                    PlayAnimation(animationState, null, inLoop, inTimeScale, shouldSetUpPose);
                }
            }
        }
    }

    /// <summary>
    /// Clears AnimationModel, assigns the asset for the type and calls ReInitialize before reading
    /// names. It then replaces the cached lists and stores the type and ID.
    /// </summary>
    public void AssignRecipeProperties(RecipeType inVesselType, int inID)
    {
        AnimationModel = null;
        mRecipeAsset = RYSpineAnimationController.SharedInstance().GetRecipeSpineAnimationAsset(inVesselType);
        AnimationModel = mRecipeAsset;
        ReInitialize();
        if (GetAnimationNames() == null)
            Debug.Log("ASSET IS INVALID " + inVesselType.ToString());
        string[] lAssetInfo = new string[GetAnimationNames().Length];
        string[] lSkinsInfo = new string[GetSkinNames().Length];
        if (mAnimations != null)
        {
            mAnimations.Clear();
        }
        if(mSkins != null)
        {
            mSkins.Clear();
        }
        lAssetInfo = GetAnimationNames();
        lSkinsInfo = GetSkinNames();
        for (int lIndExt = 0; lIndExt < lAssetInfo.Length; lIndExt++)
        {
            mAnimations.Add(lAssetInfo[lIndExt]);
        }
        for (int lIndExt = 0; lIndExt < lSkinsInfo.Length; lIndExt++)
        {
            mSkins.Add(lSkinsInfo[lIndExt]);
        }
        mRecipeType = inVesselType;
        mCurrentRecipeId = inID;
    }
}
