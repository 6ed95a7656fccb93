/*
 * Plays dust and confetti effects on the SkeletonGraphic base using the public m_dustEffect asset.
 * AssignSpineProperties must run first. It assigns the asset and caches the names that every play
 * method checks before playing.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class RYSpineSpecialEventDustEffect : RYSpineAnimationUIModel {

	public SkeletonDataAsset m_dustEffect;
	private System.Action<bool> mCallback;
	private System.Collections.Generic.List<string> mAnimations = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> mSkins = new System.Collections.Generic.List<string>();

	#region ... public methods...
	public void AssignSpineProperties()
	{
		AnimationModel = m_dustEffect;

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
	/// The five-argument call below resolves to the base PlayAnimation, not to this three-argument
	/// overload, so there is no recursion.
	/// </summary>
	public void PlayAnimation(string animName, bool toLoop, System.Action<bool> inCallback = null)
	{
		if(AnimationModel!=null)
		{
			if(inCallback!=null)
			{
				mCallback = inCallback;
			}
			if(mAnimations.Contains(animName))
			{
				PlayAnimation(animName,OnLoopCycleComplete, toLoop,1,false);
			}
		}
	}

	public void PlayDustAnimationForStageIndicatorBoard()
	{
		if(AnimationModel!=null)
		{

			if(mAnimations.Contains("dust"))
			{
				// A null callback makes the base keep its stored handler, so a callback still
				// pending from PlayAnimation runs when the dust finishes.
				PlayAnimation("dust", null, false,1,false);
			}
			
		}
	}

	public void PlayConfettiAnimation()
	{
		if(AnimationModel!=null)
		{

			if(mAnimations.Contains("confetti"))
			{
				PlayAnimation("confetti", null, false,1,false);
			}
			
		}
	}
	
	/// <summary>
	/// Cleared after one call, so each callback fires once.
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
