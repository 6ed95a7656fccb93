/*
 * Plays particle-style Spine animations on the SkeletonGraphic base.
 * AssignParticleSystemProperties sets the serialized asset and caches its animation and skin
 * names, then applies the star_01 skin if the asset has one. Playback accepts only cached names
 * and delivers its callback once.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class RYSpineParticleSystem : RYSpineAnimationUIModel {

	[SerializeField]
	private SkeletonDataAsset m_uiSocialGiftAsset;

	private System.Action<bool> mCallback;
	private System.Collections.Generic.List<string> mAnimations = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> mSkins = new System.Collections.Generic.List<string>();

	#region ... public methods...
	public void AssignParticleSystemProperties()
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
		ChangeSkin();
	}

	public void PlaySpineAnimation(string animName, bool canLoop = true, System.Action<bool> inCallback = null)
	{
		if(AnimationModel!=null)
		{
			// A null callback keeps the previous one pending.
			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, canLoop,1,false);
			}
		}
	}

	/// <summary>
	/// The string overload resolves to the base ChangeSkin, which stores the name as
	/// initialSkinName. ReInitialize then rebuilds the skeleton so the skin applies.
	/// </summary>
	public void ChangeSkin()
	{
		if(AnimationModel!=null)
		{
			string skinName = "star_01";
			if(mSkins.Contains(skinName))
			{
				ChangeSkin(skinName);
				ReInitialize();
			}
		}
	}

	private void OnLoopCycleComplete(bool inStatus)
	{
		if(mCallback!=null)
		{
			mCallback(true);
			mCallback = null;
		}
	}

	/// <summary>
	/// Replaces the whole tint with white at alpha val, so 0 hides the skeleton and 1 shows it at
	/// full opacity. Any earlier colour tint is lost.
	/// </summary>
	public void FadeAlphaToZero(float val)
	{
		SpineAnimationComponent.color = new Color(1,1,1,val);
	}
	#endregion

}
