using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Bob's opening cut scene on the first scene. The skeleton is loaded by the scene manager and handed
/// in before the cut scene plays once through.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYBobCutSceneSpineAnimation : RYSpineAnimationUIModel
{
	private const string kCutSceneAnimation = "animation";

	private SkeletonDataAsset m_cutSceneAsset;
	private Action<bool> mCallback;

	public void AssignSpine(SkeletonDataAsset inAsset)
	{
		m_cutSceneAsset = inAsset;
	}

	public void AssignSpineProperties()
	{
		AnimationModel = m_cutSceneAsset;
	}

	/// <summary>
	/// The callback hears true when the cut scene has played to its end.
	/// </summary>
	public void PlayBobCutSceneAnimation(Action<bool> inCallback)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(kCutSceneAnimation, OnCutSceneComplete, false, 1f, true);
		}
	}

	private void OnCutSceneComplete(bool inStatus)
	{
		Action<bool> lCallback = mCallback;
		mCallback = null;
		if (lCallback != null)
		{
			lCallback(inStatus);
		}
	}
}
