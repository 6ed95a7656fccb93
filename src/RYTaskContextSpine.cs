/*
 * Loads one of three Spine skeletons for a task or goal context panel from asset bundles and plays
 * its animations. When the bob animation is required, the chef skeleton is loaded, its texture is
 * set from a separate bundle, and skin "level_01" is applied. Otherwise the popsicle-truck or
 * bob-goal context skeleton is used. After loading, the animation and skin names are cached;
 * PlayAnimation checks them and fires a stored callback once through OnLoopCycleComplete.
 */
using System.Collections.Generic;
using Spine.Unity;

public class RYTaskContextSpine : RYSpineAnimationUIModel
{
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();

    SkeletonDataAsset m_taskSpineAsset;
    System.Action<bool> mCallback;

    public void AssignContextGoalUIProperties(bool inIsGeneralContextSpine, bool inIsbobAnimationRequired)
    {
        if (inIsbobAnimationRequired)
        {
            string taskSpineAssetName = "{0}.asset";

            string taskAssetName = string.Format(taskSpineAssetName, "bob_SkeletonData");
            // The format yields "bob_SkeletonData.asset", read from the chef skeleton bundle.
            m_taskSpineAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eChefSkeletonDataAssetBundle, taskAssetName) as SkeletonDataAsset;

            string taskTextureName = "{0}.png";
            string taskMat = string.Format(taskTextureName, "bob");
            UnityEngine.Texture bobTexture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eChefTextureAssetBundle, taskMat) as UnityEngine.Texture;
            // Sets the texture on the first material of the first atlas asset, which this
            // skeleton's atlas uses.
            m_taskSpineAsset.atlasAssets[0].materials[0].mainTexture = bobTexture;
        }
        else
        {
            string taskAssetName = "Popsicle_truck_SkeletonData.asset";
            if (inIsGeneralContextSpine)
            {
                // inIsGeneralContextSpine only matters on this branch; the popsicle truck is the
                // default.
                taskAssetName = "bob_goal_SkeletonData.asset";
            }

            m_taskSpineAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eContextSpinesAssetBundle, taskAssetName) as SkeletonDataAsset;
        }


        AnimationModel = m_taskSpineAsset;

        string[] animations = new string[GetAnimationNames().Length];
        string[] skins = new string[GetSkinNames().Length];

        animations = GetAnimationNames();
        skins = GetSkinNames();

        if (mAnimations != null)
        {
            mAnimations.Clear();
        }

        if (mSkins != null)
        {
            mSkins.Clear();
        }

        for (int i = 0; i < animations.Length; i++)
        {
            mAnimations.Add(animations[i]);
        }

        for (int i = 0; i < skins.Length; i++)
        {
            mSkins.Add(skins[i]);
        }

        if (inIsbobAnimationRequired)
        {
            // Runs after the skin list is filled and re-initializes so the skin shows at once.
            ChangeSkin("level_01");
            ReInitialize(true);
        }
    }

    public void PlayAnimation(string animName, System.Action<bool> inCallback = null)
    {
        if (AnimationModel != null)
        {
            if (inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                UnityEngine.Debug.Log("PlayAnimation-----------");
                // Always looped; the stored callback goes through OnLoopCycleComplete.
                PlayAnimation(animName, OnLoopCycleComplete, true, 1.0f, false);
            }
        }
    }

    void OnLoopCycleComplete(bool inStatus)
    {
        if (mCallback != null)
        {
            // Always passes true; clearing makes each callback run at most once.
            mCallback(true);
            mCallback = null;
        }
    }
}
