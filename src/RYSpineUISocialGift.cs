/*
 * Plays the looping jump animation on the social gift screen. AssignSocialGiftUIProperties takes
 * the asset from RYCellDisplayManager and casts it with as, so a wrong type becomes null. It then
 * assigns the asset and caches its animation and skin names.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Almevia;
using System.Collections.Generic;


/// <summary>
/// RYSpineUISocialGift class Responsible for playing Spinel animations on Social Gift Screen
/// </summary>
public class RYSpineUISocialGift : RYSpineAnimationUIModel 
{

	private SkeletonDataAsset m_uiSocialGiftAsset;

	private System.Action<bool> mCallback;
	private System.Collections.Generic.List<string> mAnimations = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> mSkins = new System.Collections.Generic.List<string>();
	
	#region ... public methods...
	public void AssignSocialGiftUIProperties()
	{
		m_uiSocialGiftAsset = RYCellDisplayManager.SharedInstance().GetUISocialGiftSpineData() as SkeletonDataAsset;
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
	/// Plays the animation named animation, looping and without a setup-pose reset. It does nothing
	/// unless that name is in the cache.
	/// </summary>
	public void PlayJumpAnimation(System.Action<bool> inCallback = null) 
	{
		if(AnimationModel!=null)
		{
			string animName = "animation";
			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, true,1,false);
			}
		}
	}
	
	/// <summary>
	/// Clearing mCallback makes it fire after the first cycle only, although the animation keeps
	/// looping.
	/// </summary>
	private void OnLoopCycleComplete(bool inStatus)
	{
		if(mCallback!=null)
		{
			mCallback(true);
			mCallback = null;
		}
	}

	#endregion
}
