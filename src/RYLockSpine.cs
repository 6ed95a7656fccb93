using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The pay gate's lock, drawn from the social login skeleton, which holds its "lock" and "unlock"
/// animations. The callback of a play answers once, when the animation first completes.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYLockSpine : RYSpineAnimationUIModel
{
	private Action<bool> mCallback;

	public void AssignSocialLoginUIProperties()
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().GetUISocialLoginSpineData();
	}

	public void PlayLockAnimation(string animName, bool shouldLoop, Action<bool> inCallback)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(animName, OnLoopCycleComplete, shouldLoop, 1f, true);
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
