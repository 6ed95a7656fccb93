/*
 * Base for UI Spine effects that play on a SkeletonGraphic on the same GameObject. Setting
 * AnimationModel fetches that component, installs the data asset with the default skin and
 * rebuilds the skeleton; PlayAnimation does nothing until this has happened. Each play also stores
 * its name and loop flag as the component's starting animation, so a later ReInitialize restarts
 * the same animation. Complete events reach the last non-null callback, after which the skeleton
 * returns to its setup pose.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using System;

public class RYSpineUIAnimationModel : MonoBehaviour {

	[SpineAnimation]
	private string mAnimationName;
	[SpineSkin]
	private string mModelSkin = "default";
	private float mAnimationTimeScale = 1;
	private bool mAnimationShouldLoop=false;

	/// <summary>
	/// The model data asset, that is used to assign the animation
	/// </summary>
	private SkeletonDataAsset mModelDataAsset;
	/// <summary>
	/// The model data asset, Only used internally to play the animation.
	/// </summary>
	protected SkeletonDataAsset AnimationModel
	{
		get
		{
			return mModelDataAsset;
		}
		// initialSkinName is cleared and then set to default, so Initialize(true) starts with the
		// default skin and no leftover starting animation.
		set
		{
			if(mSpineAnimationComponent == null)
			{
				mSpineAnimationComponent = GetComponent<SkeletonGraphic>();
			}
			mSpineAnimationComponent.startingAnimation = null;
			mSpineAnimationComponent.initialSkinName = null;			
			mSpineAnimationComponent.skeletonDataAsset = value;
			mModelDataAsset = value;
			mSpineAnimationComponent.initialSkinName = "default";
			mSpineAnimationComponent.Initialize(true);
		}
	}
	/// <summary>
	///  to play the animation.
	/// </summary>
	private SkeletonGraphic mSpineAnimationComponent;
	/// <summary>
	/// Gets the skeleton animation component.
	/// </summary>
	/// <value>The skeleton animation component.</value>
	protected SkeletonGraphic SpineAnimationComponent{
		get{
			return mSpineAnimationComponent;
		}
	}
	/// <summary>
	/// The m on Loop Anim Complete delegate , used to call functions after the end of an anim.
	/// </summary>
	private Action<bool> mOnLoopAnimComplete;

	/// <summary>
	/// Unsubscribes the Complete handler when the object is destroyed. The null checks cover a
	/// component that was never fetched.
	/// </summary>
	public void OnDestroy()
	{
		if(mSpineAnimationComponent != null && mSpineAnimationComponent.AnimationState!=null)
		mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
	}

	protected void PlayAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete ,bool inLoop=false,float inTimeScale=1,bool setUpPose=true)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null) {
			if (inOnAnimLoopComplete != null) {
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}
			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;
			// Recording the animation as startingAnimation and startingLoop means
			// Initialize(true), as called by ReInitialize after a skin change, plays it again.
			mSpineAnimationComponent.startingAnimation = mAnimationName;
			mSpineAnimationComponent.startingLoop = mAnimationShouldLoop;
			mSpineAnimationComponent.timeScale = mAnimationTimeScale;
			if (setUpPose) {
				mSpineAnimationComponent.Skeleton.SetToSetupPose ();
			}
			// ClearTracks empties every track, not only track 0, before the new animation goes on
			// track 0.
			mSpineAnimationComponent.AnimationState.ClearTracks();
			mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mSpineAnimationComponent.startingLoop);
		// Removing and then adding keeps exactly one subscription across repeated calls.
		mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
		mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;
		}
	}

	protected void ChangeSkin(string inSkinName)
	{
		if(mSpineAnimationComponent!=null)
		{
			mModelSkin = inSkinName;
			mSpineAnimationComponent.Skeleton.SetToSetupPose();
			mSpineAnimationComponent.Skeleton.Skin = mSpineAnimationComponent.Skeleton.Data.FindSkin(mModelSkin);
			mSpineAnimationComponent.initialSkinName = mModelSkin;
		}

	}

	/// <summary>
	/// Reads names through SkeletonData rather than the Skeleton, in the order the data lists them.
	/// </summary>
	protected string[] GetAnimationNames()
	{
		Spine.Animation[] inculdedAnims = null;
		if(mSpineAnimationComponent!=null)
		{
			inculdedAnims = mSpineAnimationComponent.SkeletonData.Animations.Items;
		}
		string[] inAnimName = new string[inculdedAnims.Length];
		for(int i=0;i<inculdedAnims.Length;i++)
		{
			inAnimName[i] = inculdedAnims[i].Name;
		}
		return inAnimName;
	}

	protected string[] GetSkinNames()
	{
		Skin[] inculdedSkins = null;
		if(mSpineAnimationComponent!=null)
		{
			inculdedSkins = mSpineAnimationComponent.Skeleton.Data.Skins.Items;
		}
		string[] inSkinName = new string[inculdedSkins.Length];
		for(int i=0;i<inculdedSkins.Length;i++)
		{
			inSkinName[i] = inculdedSkins[i].Name;
		}
		return inSkinName;
	}

	protected Slot[] GetSlots()
	{
		Slot[] incSlots = null;
		if(mSpineAnimationComponent!=null)
		{
			incSlots = mSpineAnimationComponent.Skeleton.Slots.Items;
		}
		return incSlots;
	}


	/// <summary>
	/// Resetting to the setup pose after each completion means a one-shot animation ends in the
	/// setup pose rather than on its last frame. With looping, the reset also runs at the end of
	/// each cycle.
	/// </summary>
	private void HandleCompleteDelegate(TrackEntry inEntry)
	{
		if(mOnLoopAnimComplete != null)
		{
			mOnLoopAnimComplete(true);
		}
		mSpineAnimationComponent.Skeleton.SetToSetupPose ();
	}

	/// <summary>
	/// Needs AnimationModel to have been set, since that setter is the only place the component is
	/// fetched.
	/// </summary>
	public void ReInitialize()
	{
		mSpineAnimationComponent.Initialize(true);
	}
}
