/*
 * Plays gift box animations through the RYSpineAnimationModel base. AssignGiftLevelMapProperties
 * sets the serialized asset and caches its animation and skin names. The play and skin methods
 * accept only names found in those caches, so they do nothing until it has been called.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Collections.Generic;
using System;

/// <summary>
/// RYSpineLevelMapGiftBox class Responsible for playing Spinel animations on LevelMap Gift Box
/// </summary>
public class RYSpineLevelMapGiftBox : RYSpineAnimationModel 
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
	/// mCallback is replaced on every call, including with a null argument. OnLoopCycleComplete
	/// never clears it, so it stays set for every completion until the next call.
	/// </summary>
	public void PlaySpineAnimation(string animName, bool shouldLoop, Action<bool> inCallback = null)
	{
		if(AnimationModel!=null)
		{
			mCallback = inCallback;
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, shouldLoop,1,false);
			}
		}
	}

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
