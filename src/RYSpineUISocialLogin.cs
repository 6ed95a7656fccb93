/*
 * Plays looping animations on the social login screen and reports which one is showing.
 * AssignSocialLoginUIProperties takes the asset from RYCellDisplayManager, assigns it and caches
 * its animation and skin names, which PlayJumpAnimation checks before playing.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Almevia;

/// <summary>
/// RYSpineUISocialLogin class Responsible for playing Spinel animations on SocialLogin Screen
/// </summary>
public class RYSpineUISocialLogin : RYSpineAnimationUIModel 
{

	private SkeletonDataAsset m_uiSocialLoginAsset;
	private System.Action<bool> mCallback;
	private System.Collections.Generic.List<string> mAnimations = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> mSkins = new System.Collections.Generic.List<string>();

	#region ... public methods...
	public void AssignSocialLoginUIProperties()
	{
		m_uiSocialLoginAsset = RYCellDisplayManager.SharedInstance().GetUISocialLoginSpineData() as SkeletonDataAsset;
		AnimationModel = m_uiSocialLoginAsset;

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
	/// Reads the animation on track 0, the only track the base plays on. The result is the empty
	/// string when nothing is playing or when any exception occurs, such as before the component
	/// has been fetched.
	/// </summary>
	public string getCurrentAnimationName()
	{
		string inAnimName = string.Empty;
		try
		{
			if(this.SpineAnimationComponent.AnimationState!=null)
			{
				TrackEntry inEntity = this.SpineAnimationComponent.AnimationState.GetCurrent(0);
				if(inEntity!=null)
				{
					inAnimName = inEntity.Animation.Name;
				}
			}
		}
		catch{}
		return inAnimName;
	}
	
	/// <summary>
	/// Always loops. A null callback keeps the previous one, which is cleared after the first
	/// completed cycle.
	/// </summary>
	public void PlayJumpAnimation(string animName,System.Action<bool> inCallback = null) 
	{
		if(AnimationModel!=null)
		{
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
