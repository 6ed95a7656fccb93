/*
 * Plays the spatula animation named by the serialized m_animName, which is lifting_c2 unless set
 * otherwise in the Inspector. AssignSpatualProperties assigns the serialized asset and caches its
 * animation and skin names. PlaySpineAnimation plays that name looping, but only if it is cached.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;


/// <summary>
/// RYSpineUISpatula class Responsible for playing Spinel animations of the Spatula
/// </summary>
public class RYSpineUISpatula : RYSpineAnimationUIModel 
{

	[SerializeField]
	private SkeletonDataAsset m_uiSocialGiftAsset;

	private System.Action<bool> mCallback;
	[SerializeField]private string m_animName = "lifting_c2";
	private List<string> mAnimations = new List<string>();
	private List<string> mSkins = new List<string>();
	
	#region ... public methods...
	public void AssignSpatualProperties()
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
	}

	public void PlaySpineAnimation(System.Action<bool> inCallback = null) 
	{
		if(AnimationModel!=null)
		{
			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(m_animName))
			{
				PlayAnimation(m_animName,OnLoopCycleComplete, true,1,false);
			}
		}
	}
	
	/// <summary>
	/// Clearing mCallback makes the callback fire after the first loop cycle only.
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
