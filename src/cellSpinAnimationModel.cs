using System;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The Spine model of a board tile, blocker or flying piece. Each play owns its callbacks: the
/// complete callback of the current play answers every completion (each loop of a looping one), and
/// a new play replaces it, even with null. playAnimation starts a looping animation at a random
/// point so that neighbouring tiles do not move in step; playAnimationNoRandom always starts at the
/// beginning.
/// </summary>
[RequireComponent(typeof(SkeletonAnimation))]
[RequireComponent(typeof(MeshRenderer))]
public class cellSpinAnimationModel : RYSpineAnimationModel
{
	// A speedy play (a blocker taking a hit) runs this much faster.
	private const float kSpeedyTimeScale = 1.5f;

	private Action<bool> mOnComplete;
	private Action mOnStart;
	private Action<string> mStartCallback;

	/// <summary>
	/// inCell is the board cell the model draws, when it draws one.
	/// </summary>
	public void setSkeletonAsset(SkeletonDataAsset inAsset, RYCell inCell = null)
	{
		AnimationModel = inAsset;
		ReInitialize();
	}

	public SkeletonDataAsset getSkeletonAsset()
	{
		return AnimationModel;
	}

	/// <summary>
	/// Told the name of every animation that starts on this model, whoever started it.
	/// </summary>
	public void setStartCallback(Action<string> inCallback)
	{
		mStartCallback = inCallback;
	}

	public void playAnimation(string animName, bool isLoop, Action<bool> isComplete = null, float timeScale = 1f, bool setUpPose = true, bool isSpeedy = false)
	{
		Play(isLoop, animName, isLoop, isComplete, null, isSpeedy ? timeScale * kSpeedyTimeScale : timeScale, setUpPose);
	}

	/// <summary>
	/// Plays and tells inOnStart once the animation has started.
	/// </summary>
	public void playAnimation(string animName, bool isLoop, Action inOnStart)
	{
		Play(isLoop, animName, isLoop, null, inOnStart, 1f, true);
	}

	public void playAnimationNoRandom(string animName, bool isLoop, Action<bool> isComplete = null, float timeScale = 1f, bool setUpPose = true)
	{
		Play(false, animName, isLoop, isComplete, null, timeScale, setUpPose);
	}

	/// <summary>
	/// Queues a one-shot animation on track 0, to play when the current one next completes.
	/// </summary>
	public void AddAnimation(string inAnimName)
	{
		if (SpineAnimationComponent != null && AnimationModel != null && SpineAnimationComponent.AnimationState != null)
		{
			SpineAnimationComponent.AnimationState.AddAnimation(0, inAnimName, false, 0);
		}
	}

	public void changeSkin(string inSkinName)
	{
		ChangeSkin(inSkinName);
	}

	public void changecol(Color inColor)
	{
		ChangeColor(inColor);
	}

	public void ChangeOrder(int inOrder)
	{
		Renderer lRenderer = GetComponent<Renderer>();
		if (lRenderer != null)
		{
			lRenderer.sortingOrder = inOrder;
		}
	}

	/// <summary>
	/// The name playing on track 0, or an empty string when nothing plays.
	/// </summary>
	public string getCurrentAnimationName()
	{
		if (SpineAnimationComponent == null || SpineAnimationComponent.AnimationState == null)
		{
			return string.Empty;
		}
		TrackEntry lEntry = SpineAnimationComponent.AnimationState.GetCurrent(0);
		return lEntry != null ? lEntry.Animation.Name : string.Empty;
	}

	private void Play(bool randomize, string animName, bool isLoop, Action<bool> inOnComplete, Action inOnStart, float timeScale, bool setUpPose)
	{
		mOnComplete = inOnComplete;
		mOnStart = inOnStart;
		// An empty name (an empty cell's) plays nothing, as a model without data does.
		if (string.IsNullOrEmpty(animName))
		{
			OnAnimationComplete(false);
			return;
		}
		PlayAnimation(randomize, animName, OnAnimationComplete, isLoop, timeScale, setUpPose, OnAnimationStart);
	}

	private void OnAnimationComplete(bool inStoppedOfItsOwn)
	{
		if (mOnComplete != null)
		{
			mOnComplete(inStoppedOfItsOwn);
		}
	}

	private void OnAnimationStart(bool inStarted)
	{
		Action lOnStart = mOnStart;
		mOnStart = null;
		if (lOnStart != null)
		{
			lOnStart();
		}
		if (mStartCallback != null)
		{
			mStartCallback(getCurrentAnimationName());
		}
	}
}
