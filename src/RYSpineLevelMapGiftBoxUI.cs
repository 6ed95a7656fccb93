/*
 * Drives a gift box SkeletonGraphic. AssignGiftLevelMapProperties sets the serialized asset and
 * caches its animation and skin names. Those caches gate PlaySpineAnimation and ChangeSkin, so it
 * must run first.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Collections.Generic;
using System;

/// <summary>
/// RYSpineLevelMapGiftBoxUI class Responsible for playing Spinel animations on LevelMap Gift Box
/// </summary>
public class RYSpineLevelMapGiftBoxUI : RYSpineAnimationUIModel 
{
	
	[SerializeField]
	private SkeletonDataAsset m_uiSocialGiftAsset;

	private Action<bool> mCallback;
	private List<string> mAnimations = new List<string>();
	private List<string> mSkins = new List<string>();

	#region ... public methods...
	public void AssignGiftLevelMapProperties()
	{
		AnimationModel = m_uiSocialGiftAsset;

		string[] allAnims = new string[GetAnimationNames().Length];
		string[] allSkins = new string[GetSkinNames().Length];
		allAnims = GetAnimationNames();
		allSkins = GetSkinNames();
		if(mAnimations!=null)
		{
			mAnimations.Clear();
		}
		if(mSkins!=null)
		{
			mSkins.Clear();
		}
		for(int i=0;i<allAnims.Length;i++)
		{
			mAnimations.Add(allAnims[i]);
		}
		for(int i=0;i<allSkins.Length;i++)
		{
			mSkins.Add(allSkins[i]);
		}
	}

	/// <summary>
	/// Uses the base defaults of time scale 1 and a setup-pose reset. The callback is kept after
	/// use, so on a looping animation it runs at each cycle.
	/// </summary>
	public void PlaySpineAnimation(string animName, bool shouldLoop = true, Action<bool> inCallback = null)
	{
		if(AnimationModel!=null)
		{
			mCallback = inCallback;
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, shouldLoop);
				// Update(0) applies the new animation at once without advancing time, so the first
				// pose shows without waiting for the next frame's update.
				SpineAnimationComponent.Update(0);
			}
		}
	}

	/// <summary>
	/// ReInitialize rebuilds the skeleton so that the initialSkinName stored by the base ChangeSkin
	/// takes effect.
	/// </summary>
	public void ChangeSkin(string skinName)
	{
		if(AnimationModel!=null && mSkins.Contains(skinName))
		{
			base.ChangeSkin(skinName);
			ReInitialize();
		}
	}

	private void OnLoopCycleComplete(bool inStatus)
	{
		if(mCallback!=null)
		{
			mCallback(true);
		}
	}

	#endregion
}
