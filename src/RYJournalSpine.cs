using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The journal's cover and reward star. The skeleton is this element's own; the callback of a play
/// answers once, when the animation first completes.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYJournalSpine : RYSpineAnimationUIModel
{
	[SerializeField]
	private SkeletonDataAsset m_journalAsset;

	private Action<bool> mCallback;

	public void AssignJournalSpineProperties()
	{
		AnimationModel = m_journalAsset;
	}

	public void PlaySpineAnimation(string animName, bool shouldLoop, Action<bool> inCallback)
	{
		if (AnimationModel != null)
		{
			mCallback = inCallback;
			PlayAnimation(animName, OnLoopCycleComplete, shouldLoop);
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
