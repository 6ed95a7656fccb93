using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The level's context goal on the team selection screen: the general goal skeleton from the context
/// spines bundle, with one animation for each kind of goal.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYContextGoalSpine : RYSpineAnimationUIModel
{
	private const string kGoalAssetName = "bob_goal_SkeletonData.asset";

	private Action<bool> mCallback;

	/// <summary>
	/// Loads the goal skeleton; tells whether it holds an animation named inGoalAnim.
	/// </summary>
	public bool AssignContextGoalUIProperties(string inGoalAnim)
	{
		AnimationModel = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eContextSpinesAssetBundle, kGoalAssetName) as SkeletonDataAsset;
		if (AnimationModel == null)
		{
			return false;
		}
		return Array.IndexOf(GetAnimationNames(), inGoalAnim) >= 0;
	}

	/// <summary>
	/// Plays looping; the callback answers once, after the first cycle.
	/// </summary>
	public void PlayAnimation(string animName, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(animName, OnLoopCycleComplete, true, 1f, false);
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
