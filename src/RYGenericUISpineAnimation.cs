using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// A UI Spine element whose skeleton is handed in by the screen (offer artwork, seasonal chefs).
/// The callback of a play answers once, when the animation first completes.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYGenericUISpineAnimation : RYSpineAnimationUIModel
{
	private Action<bool> mCallback;

	/// <summary>
	/// An empty skin name keeps the asset's default skin.
	/// </summary>
	public void AssignUISpineProperties(SkeletonDataAsset inAsset, string inSkinName)
	{
		AnimationModel = inAsset;
		if (AnimationModel != null && !string.IsNullOrEmpty(inSkinName))
		{
			ChangeSkin(inSkinName);
			ReInitialize();
		}
	}

	/// <summary>
	/// Plays looping, from the setup pose.
	/// </summary>
	public void PlayAnimation(string animName, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(animName, OnLoopCycleComplete, true, 1f, true);
		}
	}

	private void OnLoopCycleComplete(bool inStatus)
	{
		Action<bool> lCallback = mCallback;
		mCallback = null;
		if (lCallback != null)
		{
			lCallback(true);
		}
	}
}
