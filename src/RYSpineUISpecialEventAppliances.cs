/*
 * Drives an appliance Spine animation in the special-event UI, together with a chef figure and a
 * dust effect. AssignSpineProperties must run first: it sets the skeleton data and fills the name
 * lists that every play method checks, so nothing plays before it. The spawn-based methods chain
 * into a looping animation, and PlayUnlockAnimation runs a timed coroutine that reveals the dust,
 * then the chef, then starts the loop. A caller-supplied callback is held in one shared field and
 * fired once by OnLoopCycleComplete.
 */
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class RYSpineUISpecialEventAppliances : RYSpineAnimationUIModel
{
    public SkeletonDataAsset m_appliancesSpineAsset;
    public RYChefUI m_chefsSpine;
    public RYSpineSpecialEventDustEffect m_DustEffect;
    /// <summary>
    /// Filled by AssignSpineProperties; every play method checks names here, so an unknown name is
    /// ignored instead of reaching the base player.
    /// </summary>
    List<string> mAnimations = new List<string>();
    List<string> mSkins = new List<string>();
    /// <summary>
    /// Holds a single pending callback; a newer non-null callback replaces it.
    /// </summary>
    System.Action<bool> mCallback;

    public void AssignSpineProperties()
    {
        AnimationModel = m_appliancesSpineAsset;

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
    /// A null callback leaves an earlier pending callback in place, so that one can still fire on
    /// this animation.
    /// </summary>
    public void PlayAnimation(string animName, bool toLoop, System.Action<bool> inCallback = null)
    {
        if (AnimationModel != null)
        {
            if (inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                PlayAnimation(animName, OnLoopCycleComplete, toLoop, 1.0f, false);
            }
        }
    }

    public void PlaySpawnAnimation()
    {
        if (AnimationModel != null)
        {
            if (mAnimations.Contains("spawn"))
            {
                // Plays "spawn" once, not looped, then switches to the looping "loop", which is
                // skipped if the asset has no "loop".
                PlayAnimation("spawn", (bool status) => {
                    this.PlayAnimation("loop", true, null);
                }, false, 1.0f, false);
            }
        }
    }

    /// <summary>
    /// Plays the locked animation.
    /// </summary>
    public void PlayLockedAnimation(string animToPlay, bool enableChef)
    {
        // Chef visibility is set before the model check, so it changes even when no animation
        // plays.
        m_chefsSpine.gameObject.SetActive(enableChef);

        if (AnimationModel != null)
        {
            if (mAnimations.Contains("spawn"))
            {
                PlayAnimation("spawn", (bool status) => {
                    this.PlayAnimation(animToPlay, true, null);
                }, false, 1.0f, false);
            }
        }
    }

    public void PlayLoopAnimation()
    {
        m_chefsSpine.gameObject.SetActive(true);
        if (AnimationModel != null)
        {
            if (mAnimations.Contains("loop"))
            {
                PlayAnimation("loop", null, true, 1.0f, false);
            }
        }
    }

    public void PlayUnlockAnimation()
    {
        m_DustEffect.gameObject.SetActive(false);
        m_chefsSpine.gameObject.SetActive(false);

        m_DustEffect.AssignSpineProperties();
        // Places the dust on the chef while both are hidden, so it appears where the chef will
        // jump in.
        m_DustEffect.transform.position = m_chefsSpine.transform.position;

        StartCoroutine(ChefPlayAnimation());
    }
    /// <summary>
    /// Timeline from the start: dust at 4 s, chef at 4.5 s, loop at 5.5 s.
    /// </summary>
    IEnumerator ChefPlayAnimation()
    {
        yield return new WaitForSeconds(4);
        m_DustEffect.gameObject.SetActive(true);
        m_DustEffect.PlayDustAnimationForStageIndicatorBoard();
        yield return new WaitForSeconds(0.5f);
        m_chefsSpine.gameObject.SetActive(true);
        // Jumps to its own local position, 100 units high, once, over 0.5 s, so the chef hops in
        // place.
        m_chefsSpine.gameObject.transform.DOLocalJump(m_chefsSpine.gameObject.transform.localPosition, 100, 1, 0.5f, false);

        yield return new WaitForSeconds(1);
        if (AnimationModel != null)
        {
            if (mAnimations.Contains("loop"))
            {
                PlayAnimation("loop", null, true, 1.0f, false);
            }
        }
    }
    /// <summary>
    /// Passes true whatever inStatus is, then clears the field so each stored callback runs at most
    /// once.
    /// </summary>
    void OnLoopCycleComplete(bool inStatus)
    {
        if (mCallback != null)
        {
            mCallback(true);
            mCallback = null;
        }
    }
}
