/*
 * Drives the special-offer Melon Spine panel. AssignSpecialOfferUIProperties must run first: it
 * fetches the skeleton data from the shared display manager and fills the name lists that
 * ChangeBoxSpine and PlayAnimation check. PlayAnimation applies a skin, then loops the animation
 * and fires a stored callback once through OnLoopCycleComplete.
 */
using System.Collections.Generic;
using Spine.Unity;

public class RYSpineUISpecialOfferMelon : RYSpineAnimationUIModel
{
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();

    SkeletonDataAsset m_uiSpecialOfferMelonAsset;
    System.Action<bool> mCallback;

    public void AssignSpecialOfferUIProperties()
    {
        m_uiSpecialOfferMelonAsset = RYCellDisplayManager.SharedInstance().GetUISpecialOfferMelonSpineData();
        AnimationModel = m_uiSpecialOfferMelonAsset;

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
    }

    /// <summary>
    /// An unknown skin name leaves the current skin unchanged.
    /// </summary>
    public void ChangeBoxSpine(string skinName)
    {
        if (AnimationModel != null)
        {
            if (mSkins.Contains(skinName))
            {
                ChangeSkin(skinName);
                ReInitialize(true);
            }
        }
    }

    public void PlayAnimation(string animName, string skinName, System.Action<bool> inCallback = null)
    {
        if (AnimationModel != null)
        {
            // The skin is switched before the animation starts, so the new animation plays on the
            // new skin.
            ChangeBoxSpine(skinName);

            if (inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                PlayAnimation(animName, OnLoopCycleComplete, true, 1.0f, false);
            }
        }
    }

    void OnLoopCycleComplete(bool inStatus)
    {
        if (mCallback != null)
        {
            // Always passes true; clearing the field makes each callback run at most once.
            mCallback(true);
            mCallback = null;
        }
    }
}
