/*
 * Wraps the SkeletonAnimation on the same GameObject so subclasses can set a skeleton asset
 * through AnimationModel, then play or queue animations on track 0, change skins, and tint or
 * speed up the skeleton. Playback calls store the caller's start and complete callbacks in two
 * fields and hook the Spine state's Start and Complete events to handlers that invoke them with
 * true. Play and queue calls only reach the skeleton when both the component and the data asset
 * are set, so AnimationModel has to be assigned first.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

[RequireComponent(typeof(SkeletonAnimation))]
public class RYSpineAnimationModel : MonoBehaviour
{
	[SpineSkin("","",true,false)]
	string mModelSkin = "default";
	float mAnimationTimeScale = 1.0f;

	[SpineAnimation("","",true,false)]
	string mAnimationName;
	bool mAnimationShouldLoop = false;

	bool mSetUpPose;
	SkeletonDataAsset mModelDataAsset = null;
	SkeletonAnimation mSpineAnimationComponent = null;

	/// <summary>
	/// A callback is replaced only by a non-null one. A later call that passes null leaves the
	/// earlier callback firing on every start or complete event.
	/// </summary>
	Action<bool> mOnLoopAnimComplete = null;
	Action<bool> mOnLoopAnimStart = null;

	/// <summary>
	/// Caches the sibling SkeletonAnimation each time the object is enabled. The AnimationModel
	/// setter fetches it again if the field is still null.
	/// </summary>
	private void OnEnable()
	{
		mSpineAnimationComponent = this.GetComponent<SkeletonAnimation>();


	}
	/// <summary>
	/// Unhooks both handlers so the Spine state no longer calls back into this component.
	/// </summary>
	public void OnDestroy()
	{
		if (mSpineAnimationComponent != null && mSpineAnimationComponent.state != null) {
			mSpineAnimationComponent.state.Start -= HandleStartDelegate;
			mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
		}

	}

	public void SetRendering(bool value)
	{
	}

	#region Animation Properties
	protected SkeletonDataAsset AnimationModel
	{
		get
		{
			return mModelDataAsset;
		}
		// Clears the animation name and initial skin so names from the previous skeleton are not
		// carried over. Only the field is assigned here; ReAssignTheModelAsset and ReInitialize
		// call Initialize(true) to rebuild.
		set
		{
			if (mSpineAnimationComponent == null) {
				mSpineAnimationComponent = this.GetComponent<SkeletonAnimation>();
			}
			mSpineAnimationComponent.AnimationName = null;
			mSpineAnimationComponent.initialSkinName = null;
            mModelDataAsset = value;
			mSpineAnimationComponent.skeletonDataAsset = value;
		}
	}

	protected SkeletonAnimation SpineAnimationComponent
	{
		get
		{
			return mSpineAnimationComponent;
		}
		set
		{
			mSpineAnimationComponent = value;
		}
	}

	#endregion

	#region Animation Functions

	/// <summary>
	/// Queues an animation after the current one on track 0 with zero delay, after checking that
	/// the name exists in the skeleton data. A missing name only calls the complete callback with
	/// false. Example: asking for 'dance' on a skeleton with only 'idle' calls
	/// inOnAnimLoopComplete(false).
	/// </summary>
	public void AddAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f,bool setUpPose = true,Action<bool> inOnAnimLoopStart = null)
	{
		bool bAnimNameFound = false;

		string[] strAnimNames = this.GetAnimationNames();

		if (strAnimNames != null) {
			for (int index = 0; index < strAnimNames.Length; ++index) {
				if (strAnimNames[index] == inAnimName) {
					bAnimNameFound = true;
					break;
				}
			}
		}

		if (bAnimNameFound) {
			if (mSpineAnimationComponent != null && mModelDataAsset != null) {
				if (inOnAnimLoopComplete != null) {
					mOnLoopAnimComplete = inOnAnimLoopComplete;
				}

				if (inOnAnimLoopStart != null) {
					mOnLoopAnimStart = inOnAnimLoopStart;
				}

				mAnimationName = inAnimName;
				mAnimationTimeScale = inTimeScale;
				mAnimationShouldLoop = inLoop;

				if (setUpPose) {
					mSpineAnimationComponent.Skeleton.SetToSetupPose ();
				}

				// Removing each handler before adding it keeps it subscribed once, so repeated
				// calls do not fire callbacks more than once.
				mSpineAnimationComponent.state.Start -= HandleStartDelegate;
				mSpineAnimationComponent.state.Start += HandleStartDelegate;

				mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
				mSpineAnimationComponent.state.Complete += HandleCompleteDelegate;

				mSpineAnimationComponent.state.AddAnimation(0,mAnimationName, inLoop, 0);
			}
		} else {
			if (inOnAnimLoopComplete != null) {
				inOnAnimLoopComplete(false);
			}
		}
	}


	/// <summary>
	/// Replaces whatever is on track 0. ClearTrack runs before SetAnimation, and Update(0) then
	/// applies the new pose at once instead of on the next frame.
	/// </summary>
	protected void PlayAnimation(bool randomize, string inAnimName, Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f,bool setUpPose = true,Action<bool> inOnAnimLoopStart = null)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null) {
			if (inOnAnimLoopComplete != null) {
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}

			if (inOnAnimLoopStart != null) {
				mOnLoopAnimStart = inOnAnimLoopStart;
			}

			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;
			mSpineAnimationComponent.timeScale  = mAnimationTimeScale;

			if(setUpPose)
			{
				  mSpineAnimationComponent.Skeleton.SetToSetupPose ();
			}

			mSpineAnimationComponent.state.ClearTrack (0);

			mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
			mSpineAnimationComponent.state.Complete += HandleCompleteDelegate;

			mSpineAnimationComponent.state.Start -= HandleStartDelegate;
			mSpineAnimationComponent.state.Start += HandleStartDelegate;
			if (!randomize) {
				mSpineAnimationComponent.state.SetAnimation (0,mAnimationName, mAnimationShouldLoop);
			} else {
				mSpineAnimationComponent.state.SetAnimation (0, randomize, mAnimationName, mAnimationShouldLoop);
			}
			mSpineAnimationComponent.Update (0);
		}
	}

	/// <summary>
	/// Unlike the overload above, this one skips ClearTrack and Update(0). SetAnimation replaces
	/// the track-0 entry, and the pose shows on the component's next update.
	/// </summary>
	protected void PlayAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f,bool setUpPose = true,Action<bool> inOnAnimLoopStart = null)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null) {
			if (inOnAnimLoopComplete != null) {
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}

			if (inOnAnimLoopStart != null) {
				mOnLoopAnimStart = inOnAnimLoopStart;
			}

			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;
			mSetUpPose = setUpPose;

			if(setUpPose)
			{
				     mSpineAnimationComponent.Skeleton.SetToSetupPose ();
			}

			mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
			mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;

			mSpineAnimationComponent.AnimationState.Start -= HandleStartDelegate;
			mSpineAnimationComponent.AnimationState.Start += HandleStartDelegate;
			mSpineAnimationComponent.timeScale = mAnimationTimeScale;
			mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mAnimationShouldLoop);
		}
	}


	#endregion


	#region Skin Functions

	/// <summary>
	/// Returns the skeleton to its setup pose before switching skins. The skin is also stored as
	/// initialSkinName, so a later Initialize applies the same skin.
	/// </summary>
	protected void ChangeSkin(string inSkinName)
	{
		if (mSpineAnimationComponent != null) {
			mModelSkin = inSkinName;
			mSpineAnimationComponent.skeleton.SetToSetupPose();
			mSpineAnimationComponent.Skeleton.Skin = mSpineAnimationComponent.Skeleton.Data.FindSkin (mModelSkin);
			mSpineAnimationComponent.initialSkinName = mModelSkin;
		}
	}

	/// <summary>
	/// Returns null when no SkeletonAnimation is cached; AddAnimation treats null as 'name not
	/// found'.
	/// </summary>
	protected string[] GetAnimationNames()
	{
		string[] strAnimationNames = null;
		Spine.Animation[] animations = null;
		if (mSpineAnimationComponent != null) {
			animations = mSpineAnimationComponent.Skeleton.Data.Animations.Items;
			strAnimationNames = new string[animations.Length];
			for (int index = 0; index < animations.Length; ++index) {
				strAnimationNames[index] = animations[index].Name;
			}
		}
		return strAnimationNames;
	}

	protected string[] GetSkinNames()
	{
		Spine.Skin[] spineSkin = null;
		string[] skinNames = null;
		if (mSpineAnimationComponent != null) {
			spineSkin = mSpineAnimationComponent.Skeleton.Data.Skins.Items;
			skinNames = new string[spineSkin.Length];
			for (int index = 0; index < spineSkin.Length; ++index) {
				skinNames[index] = spineSkin[index].Name;
			}
		}
		return skinNames;
	}
	protected Spine.Slot[] GetSlots()
	{
		Spine.Slot[] slotArr = null;
		if (mSpineAnimationComponent != null) {
			slotArr = mSpineAnimationComponent.Skeleton.Slots.Items;
		}
		return slotArr;
	}
	#endregion

	#region Delegate Function

	void HandleCompleteDelegate (Spine.TrackEntry inEntry)
	{
		if (mOnLoopAnimComplete != null) {
			mOnLoopAnimComplete(true);
		}
	}

	void HandleStartDelegate (Spine.TrackEntry inEntry)
	{
		if (mOnLoopAnimStart != null) {
			mOnLoopAnimStart(true);
		}
	}

	#endregion

	/// <summary>
	/// Clears each atlas asset and the skeleton data asset, then rebuilds with Initialize(true), so
	/// data or textures changed after loading are read again. The component must already be cached,
	/// because it is dereferenced without a check.
	/// </summary>
	protected void ReAssignTheModelAsset () {
		if (mSpineAnimationComponent.skeletonDataAsset != null)
		{
			foreach (AtlasAsset aa in mSpineAnimationComponent.skeletonDataAsset.atlasAssets)
			{
				if (aa != null)
				{
					aa.Clear();
				}
			}

			mSpineAnimationComponent.skeletonDataAsset.Clear();
		}

		mSpineAnimationComponent.Initialize(true);

		mSpineAnimationComponent.enabled = true;

		
	}

	protected void ReInitialize () {
		mSpineAnimationComponent.Initialize(true);
	}
	/// <summary>
	/// Builds a Color from the skeleton's tint channels. ChangeAlpha reads it so that only alpha
	/// changes: a tint of (1,1,1,1) with ChangeAlpha(0.5f) becomes (1,1,1,0.5).
	/// </summary>
	public Color SPINE_COLOR
	{
		get
		{
			return new Color(mSpineAnimationComponent.Skeleton.R,mSpineAnimationComponent.Skeleton.G,mSpineAnimationComponent.Skeleton.B,mSpineAnimationComponent.Skeleton.A);
		}
	}


	public void ChangeColor(Color inColor)
	{
		mSpineAnimationComponent.Skeleton.SetColor(inColor);
	}

	public void ChangeAlpha(float alpha)
	{
		Color tempColor = SPINE_COLOR;
		tempColor.a = alpha;
		ChangeColor(tempColor);
	}
	
	/// <summary>
	/// Sets the playback speed directly; mAnimationTimeScale keeps the value from the last play
	/// call.
	/// </summary>
	public void ChangeTimeScale(float time)
	{
		mSpineAnimationComponent.timeScale = time;
	}
}
