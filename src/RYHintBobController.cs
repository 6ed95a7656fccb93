using System;
using Almevia;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One actor of the level complete cut scenes in the kitchen: Bob or one of the props (the ginger
/// man, Humpy, the gummy bear, the bunny). Each actor holds its own skeleton; Bob wears the skin of
/// his evolve level.
/// </summary>
[RequireComponent(typeof(SkeletonAnimation))]
[RequireComponent(typeof(MeshRenderer))]
public class RYHintBobController : RYSpineAnimationModel
{
	public enum ItemAnimType
	{
		eBob,
		eGingiMan,
		eHumpy,
		eGummyBear,
		eBunny
	}

	[SerializeField]
	private SkeletonDataAsset m_itemAsset;

	private Action<bool> mCallback;

	public void AssignCutSceneItemProperties(ItemAnimType inType)
	{
		AnimationModel = m_itemAsset;
		ReInitialize();
		if (inType == ItemAnimType.eBob && AnimationModel != null)
		{
			// Level 3 wears "level_03".
			ChangeSkin("level_" + RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eBob).ToString("D2"));
		}
	}

	/// <summary>
	/// A time scale of 0 holds the first pose until the actor is played again. The callback answers
	/// once, when the animation first completes.
	/// </summary>
	public void PlayCutSceneItemAnimation(string inAnimName, bool loop, float inTimeScale, Action<bool> inCallback)
	{
		if (AnimationModel != null && !string.IsNullOrEmpty(inAnimName))
		{
			mCallback = inCallback;
			PlayAnimation(false, inAnimName, OnAnimationComplete, loop, inTimeScale, true);
		}
	}

	public void ChangeSortingOrder(int inOrder)
	{
		Renderer lRenderer = GetComponent<Renderer>();
		if (lRenderer != null)
		{
			lRenderer.sortingOrder = inOrder;
		}
	}

	private void OnAnimationComplete(bool inStatus)
	{
		Action<bool> lCallback = mCallback;
		mCallback = null;
		if (lCallback != null)
		{
			lCallback(inStatus);
		}
	}
}
