using System;
using Almevia;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The chef box on the UI screens: the box skeleton from the display manager, one skin for each kind
/// of box, and its idle, open and closed idle animations.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYBoxSpineUI : RYSpineAnimationUIModel
{
	private Action<bool> mCallback;

	public void AssignBoxProperties(ChefBoxes inBox)
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().getBoxSpineData();
		if (AnimationModel != null)
		{
			ChangeSkin(GetBoxSkinName(inBox));
			ReInitialize();
		}
	}

	/// <summary>
	/// The callback answers once, when the animation first completes.
	/// </summary>
	public void PlayBoxAnimation(ChefBoxesAnimation inAnimation, bool inLoop, Action<bool> inCallback = null, float inTimeScale = 1f)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(GetBoxAnimationName(inAnimation), OnLoopCycleComplete, inLoop, inTimeScale, true);
		}
	}

	private static string GetBoxSkinName(ChefBoxes inBox)
	{
		switch (inBox)
		{
		case ChefBoxes.eRareChefBox:
			return "rare";
		case ChefBoxes.eExquisiteChefBox:
			return "exquisite";
		default:
			return "common";
		}
	}

	private static string GetBoxAnimationName(ChefBoxesAnimation inAnimation)
	{
		switch (inAnimation)
		{
		case ChefBoxesAnimation.eBoxOpen:
			return "open";
		case ChefBoxesAnimation.eBoxCloseIdle:
			return "close_idle";
		default:
			return "idle";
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
