/*
 * Plays Bob's UI animations with a skin matched to his current evolve level. AssignUIBOBProperties
 * fetches the data asset from RYCellDisplayManager, assigns it, caches its animation and skin
 * names and then applies the level skin. Playback accepts only cached names and delivers its
 * callback once.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Almevia;
using System.Collections.Generic;


/// <summary>
/// RYSpineUIBOB class Responsible for playing Spinel animations of Bob on UI Screens
/// </summary>
public class RYSpineUIBOB : RYSpineAnimationUIModel 
{

	private SkeletonDataAsset m_bobDataAsset;
	private System.Action<bool> mCallback;
	private System.Collections.Generic.List<string> mAnimations = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> mSkins = new System.Collections.Generic.List<string>();
	
	#region ... public methods...
	public void AssignUIBOBProperties()
	{
		m_bobDataAsset = RYCellDisplayManager.SharedInstance().getUIBobSpineData();
		AnimationModel = m_bobDataAsset;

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
		ChangeBobSkin ();
	}

	public void PlayUIBOBAnimation(string inAnimationName, bool inLoop =false,System.Action<bool> inCallback = null) 
	{
		if(AnimationModel!=null)
		{
			string animName = inAnimationName;

			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(animName))
			{
				// inLoop doubles as the setup-pose flag: looping plays start from the setup pose,
				// while one-shot plays continue from the current pose.
				PlayAnimation(animName,OnLoopCycleComplete, inLoop,1,inLoop);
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

	#region ... BOB Related...
	/// <summary>
	/// A skin name missing from the cache is ignored, so the previous skin stays.
	/// </summary>
	public void ChangeBobSkin()
	{
		if(AnimationModel!=null)
		{
			string skinName = GetBobSkinName();
			if(mSkins.Contains(skinName))
			{
				ChangeSkin(skinName);
				ReInitialize();
			}
		}
	}
	
	/// <summary>
	/// The evolve level is formatted to at least two digits: level 3 gives level_03, level 12 gives
	/// level_12 and level 123 gives level_123.
	/// </summary>
	private string GetBobSkinName()
	{
		string inSkinName = "level_";
		int inEvolveLev = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eBob);
		inSkinName += inEvolveLev.ToString("D2");
		return inSkinName;
	}
	
	#endregion
}
