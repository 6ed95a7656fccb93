/*
 * Wraps a SkeletonGraphic UI component so subclasses can swap the Spine data asset, play one
 * animation at a time on track 0, change the skin and tint, and read animation, skin and slot
 * names. Setting AnimationModel is the entry point. It is the only code that fetches the
 * SkeletonGraphic and records the asset, so PlayAnimation does nothing until it has been set, and
 * ReInitialize and the name getters also need it to have run first. PlayAnimation routes Spine's
 * Complete event through HandleCompleteDelegate to the last non-null callback it was given.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using System;

/// <summary>
/// RequireComponent makes Unity add a SkeletonGraphic alongside this script, so the GetComponent
/// call in the AnimationModel setter has one to find.
/// </summary>
[RequireComponent(typeof(SkeletonGraphic))]
public class RYSpineAnimationUIModel : MonoBehaviour {

	[SpineAnimation]
	private string mAnimationName;
	private bool mAnimationShouldLoop=false;
	private bool mSetUpPose = false;
	[SpineSkin]
	private string mModelSkin = "default";
	private float mAnimationTimeScale = 1;

	/// <summary>
	/// The model data asset, that is used to assign the animation
	/// </summary>
	private SkeletonDataAsset mModelDataAsset;
	/// <summary>
	/// The model data asset used to play the animation.
	/// </summary>
	public SkeletonDataAsset AnimationModel
	{
		get
		{
			return mModelDataAsset;
		}
		// Clearing startingAnimation and initialSkinName before the rebuild keeps Initialize from
		// applying an animation or skin name left over from the previous asset, which may not
		// exist in the new one.
		set
		{
			if(mSpineAnimationComponent == null)
			{
				mSpineAnimationComponent = GetComponent<SkeletonGraphic>();
			}
			mSpineAnimationComponent.startingAnimation = null;
			mSpineAnimationComponent.initialSkinName = null;
			mModelDataAsset = value;
			mSpineAnimationComponent.skeletonDataAsset = value;
			ReInitialize(false);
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
	/// Called when an anim starts.
	/// </summary>
	private Action<bool> mOnLoopAnimStart;

	/// <summary>
	/// A null inOnAnimLoopComplete keeps the previously stored callback, so a later call without a
	/// callback still reports through the old one.
	/// </summary>
	public void PlayAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete ,bool inLoop=false,float inTimeScale=1,bool setUpPose=true)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null) {
			if (inOnAnimLoopComplete != null) {
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}
			mSpineAnimationComponent.AnimationState.ClearTrack(0);
			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;
			mSetUpPose = setUpPose;
			if (setUpPose) {
				mSpineAnimationComponent.Skeleton.SetToSetupPose ();
			}
			// Removing before adding keeps each handler subscribed once, however often
			// PlayAnimation runs. Removing a handler that was never added does nothing in C#.
			mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
			mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;
			mSpineAnimationComponent.AnimationState.Start -= HandleStartDelegate;
			mSpineAnimationComponent.AnimationState.Start += HandleStartDelegate;
			mSpineAnimationComponent.timeScale = mAnimationTimeScale;
			// Spine raises Complete at the end of every loop cycle, so when inLoop is true the
			// stored callback runs once per cycle rather than once overall.
			mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mAnimationShouldLoop);
		}
	}

	/// <summary>
	/// Storing the name in initialSkinName lets a later Initialize(true), as in ReInitialize,
	/// rebuild the skeleton with this skin instead of the default.
	/// </summary>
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
	/// Returns the animation names in the order the skeleton data lists them. Subclasses copy these
	/// into their own lookup lists.
	/// </summary>
	protected string[] GetAnimationNames()
	{
		Spine.Animation[] inculdedAnims = null;
		if(mSpineAnimationComponent!=null)
		{
			inculdedAnims = mSpineAnimationComponent.Skeleton.Data.Animations.Items;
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

	/// <summary>
	/// Returns the Items array of the skeleton's slot list, or null when no component has been
	/// fetched yet.
	/// </summary>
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
	/// Forwards Complete with true for whichever track entry finished; the entry itself is not
	/// inspected.
	/// </summary>
	private void HandleCompleteDelegate(TrackEntry inEntry)
	{
		if(mOnLoopAnimComplete != null)
		{
			mOnLoopAnimComplete(true);
		}
	}

	private void HandleStartDelegate(TrackEntry inEntry)
	{
		if(mOnLoopAnimStart != null)
		{
			mOnLoopAnimStart(true);
		}
	}

	/// <summary>
	/// Clearing each atlas asset and then the data asset drops their loaded data, so
	/// Initialize(true) rebuilds the skeleton from the asset files again. The component is
	/// re-enabled afterwards.
	/// </summary>
	protected void ReAssignTheModelAsset()
	{
		if(mSpineAnimationComponent.skeletonDataAsset != null)
		{
			foreach(AtlasAsset atlas in mSpineAnimationComponent.skeletonDataAsset.atlasAssets)
			{
				if(atlas != null)
				{
					atlas.Clear();
				}
			}
			mSpineAnimationComponent.skeletonDataAsset.Clear();
		}
		mSpineAnimationComponent.Initialize(true);
		mSpineAnimationComponent.enabled = true;
	}

	/// <summary>
	/// Rebuilds the skeleton from the current data asset, picking up any initialSkinName set by
	/// ChangeSkin.
	/// </summary>
	protected void ReInitialize(bool inStatus = true)
	{
		mSpineAnimationComponent.Initialize(true);
	}

	protected void ChangeColor(Color inColor)
	{
		mSpineAnimationComponent.color = inColor;
	}
}
