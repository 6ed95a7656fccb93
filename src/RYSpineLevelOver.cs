/*
 * Plays level-over animations on the SkeletonGraphic base from the mLeoSpineAsset field.
 * AssignLevelOverProperties assigns that asset and caches its animation and skin names.
 * PlayLevelOverAnimation plays only cached names, without a setup-pose reset, and its callback
 * fires once.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;
using System;


public class RYSpineLevelOver : RYSpineAnimationUIModel 
{
	private SkeletonDataAsset mLeoSpineAsset;

	private Action<bool> mCallback;
	private List<string> mAnimations = new List<string>();
	private List<string> mSkins = new List<string>();

	#region ... public methods...
	public void AssignLevelOverProperties()
	{
		AnimationModel = mLeoSpineAsset;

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
	
	public void PlayLevelOverAnimation(string inAnimationName, bool inLoop =false,Action<bool> inCallback = null) 
	{
		if(AnimationModel!=null)
		{
			string animName = inAnimationName;

			// A null callback leaves any earlier callback pending, so that one can fire at the end
			// of this animation instead.
			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, inLoop,1,false);
			}
		}
	}

	/// <summary>
	/// Clearing mCallback after the call makes each callback one-shot, even when the animation
	/// loops.
	/// </summary>
	private void OnLoopCycleComplete(bool inStatus)
	{
		if(mCallback!=null)
		{
			mCallback(true);
			mCallback = null;
		}
	}

	#endregion
}
