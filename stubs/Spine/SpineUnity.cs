// Stand-in for Spine's Unity runtime (namespace Spine.Unity): data and atlas assets, SkeletonAnimation and SkeletonGraphic, which step their animation state on the engine's frames, and the inspector attributes.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials = { new Material(Shader.Find("Spine/Skeleton")) };

		public void Clear() { }
	}

	// A data asset. No Spine export is read here: its skeleton data is a placeholder (see SkeletonData), listing
	// from the start the animations an asset description names in animationNames.
	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = { new AtlasAsset() };
		public string[] animationNames = new string[0];
		[NonSerialized] SkeletonData skeletonData;
		[NonSerialized] AnimationStateData stateData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (skeletonData == null)
			{
				skeletonData = new SkeletonData();
				foreach (string name in animationNames) skeletonData.FindAnimation(name);
			}
			return skeletonData;
		}

		public AnimationStateData GetAnimationStateData()
		{
			return stateData ??= new AnimationStateData(GetSkeletonData(true));
		}

		public void Clear()
		{
			skeletonData = null;
			stateData = null;
		}

		// The game's own Spine build adds this: gives every atlas material the shader.
		public void ChangeShader(Shader shader)
		{
			foreach (AtlasAsset atlas in atlasAssets)
				if (atlas != null) foreach (Material m in atlas.materials) if (m != null) m.shader = shader;
		}
	}

	// Builds the skeleton and the animation state from the data asset and steps them each frame
	// (SkeletonAnimation and SkeletonGraphic share it).
	internal sealed class SpineCore
	{
		public Skeleton skeleton;
		public AnimationState state;

		public static void Initialize(ref SpineCore core, SkeletonDataAsset asset, string skin, string animation, bool loop, bool overwrite)
		{
			if (core != null && !overwrite) return;
			SkeletonData data = asset != null ? asset.GetSkeletonData(false) : null;
			core = null;
			if (data == null) return;
			core = new SpineCore { skeleton = new Skeleton(data), state = new AnimationState(asset.GetAnimationStateData()) };
			if (!string.IsNullOrEmpty(skin)) core.skeleton.Skin = data.FindSkin(skin);
			if (!string.IsNullOrEmpty(animation)) core.state.SetAnimation(0, animation, loop);
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class SkeletonRenderer : MonoBehaviour
	{
		// The scene's data asset is not here: a blank one stands for it, as the engine's placeholders do.
		public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		public string initialSkinName;
		[NonSerialized] internal SpineCore core;

		public Skeleton Skeleton { get { Initialize(false); return core?.skeleton; } }
		public Skeleton skeleton => Skeleton;

		public virtual void Awake() { Initialize(false); }
		public virtual void Initialize(bool overwrite) { SpineCore.Initialize(ref core, skeletonDataAsset, initialSkinName, null, false, overwrite); }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		[SerializeField] string _animationName;
		public bool loop;
		public float timeScale = 1f;

		public AnimationState AnimationState { get { Initialize(false); return core?.state; } }
		public AnimationState state => AnimationState;

		// The name playing on track 0; setting it plays that animation there (with loop), or clears the track.
		public string AnimationName
		{
			get { return AnimationState?.GetCurrent(0)?.Animation.Name; }
			set
			{
				_animationName = value;
				if (AnimationState == null) return;
				if (string.IsNullOrEmpty(value)) core.state.ClearTrack(0);
				else core.state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite) { SpineCore.Initialize(ref core, skeletonDataAsset, initialSkinName, _animationName, loop, overwrite); }

		public virtual void Update() { Update(Time.deltaTime); }
		public virtual void Update(float deltaTime) { core?.state.Update(deltaTime * timeScale); }
	}

	public class SkeletonGraphic : MaskableGraphic
	{
		public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		public string initialSkinName = "default";
		public string startingAnimation;
		public bool startingLoop;
		public float timeScale = 1f;
		public bool freeze;
		[NonSerialized] SpineCore core;

		public Skeleton Skeleton { get { Initialize(false); return core?.skeleton; } }
		public SkeletonData SkeletonData => Skeleton?.Data;
		public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
		public AnimationState AnimationState { get { Initialize(false); return core?.state; } }

		public virtual void Awake() { Initialize(false); }
		public void Initialize(bool overwrite) { SpineCore.Initialize(ref core, skeletonDataAsset, initialSkinName, startingAnimation, startingLoop, overwrite); }

		public virtual void Update()
		{
			if (!freeze) Update(Time.deltaTime);
		}

		public virtual void Update(float deltaTime) { core?.state.Update(deltaTime * timeScale); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimation : PropertyAttribute
	{
		public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineSkin : PropertyAttribute
	{
		public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
	}
}
