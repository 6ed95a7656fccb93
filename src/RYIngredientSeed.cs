/*
 * Flies a pooled piece from a source point to a destination along a curved arc, and signals a
 * caller-supplied callback when it lands. A caller checks isAvailable, then calls one of the two
 * startAnimation overloads. Each overload loads a Spine skeleton, starts a looping animation and
 * launches a Catmull-Rom path tween. Alongside the path, a scale tween runs for the first 40% of
 * the flight, and ReachedTop then shrinks the piece over the remaining 60%. When the path
 * finishes, onComplete plays a sound, spawns grid effects only while no moving track exists,
 * reports true to the callback, clears isInUse and deactivates the object for reuse.
 */
using UnityEngine;
using System.Collections;
using Almevia;
using System;
using DG.Tweening;
public class RYIngredientSeed : RYSpineAnimationModel
{
	/// <summary>
	/// Set to true by either startAnimation overload and cleared by onComplete or waitAndDisable;
	/// isAvailable returns its negation, so a pool can pick a free instance.
	/// </summary>
	private bool isInUse;
	private Action<bool> mCompleteCallback;
	public cellSpinAnimationModel m_cellSpinModel;
	public TrailRenderer trail;
	[SerializeField] private ParticleSystem partSys;
	/// <summary>
	/// Flight duration kept so ReachedTop can time its phase as 60% of it.
	/// </summary>
	private float myTime;
	private RYCell mAffectedCell;

	public bool isAvailable ()
	{
		return !isInUse;
	}

	private void OnEnable ()
	{
		// GetComponent returns null when no SkeletonAnimation is attached, so the dereference
		// would throw; the empty catch swallows that and leaves AnimationModel unchanged.
		try {
			AnimationModel = this.GetComponent <Spine.Unity.SkeletonAnimation> ().skeletonDataAsset;
		} catch {
		}
	}

	//Regular ingredient
	public void startAnimation (IngredientsType type, Vector3 source, Vector3 destination, float time, RYCell inCell, Action<bool> callback)
	{
		mAffectedCell = inCell;
		myTime = time;
		var skeletonData = RYCellDisplayManager.SharedInstance ().getSkeletonDataForCell (type, RYGridConfigManger.Instance ().getCurrentLevelIngredientSet ());

		m_cellSpinModel.setSkeletonAsset (skeletonData);
		var animationName = RYCellDisplayManager.SharedInstance ().getIngridientFrameNameForPopper (type);
		trail.sortingOrder = 15;
		this.gameObject.SetActive (true);
		
		m_cellSpinModel.setSkeletonAsset (skeletonData);

		this.gameObject.transform.position = source;
		m_cellSpinModel.playAnimation (animationName, true, null, 1.0f, true);
		mCompleteCallback = callback;
		isInUse = true;
		// Arc example: source (0,0,0) and destination (4,2,0) give midpoint (2,1,0), whose y is
		// raised to max(0,2)+1 = 3, so the control point is (2,3,0).
		Vector3[] environmentalPoints = new Vector3[3];
		environmentalPoints [0] = source;
		environmentalPoints [2] = destination;
		environmentalPoints [1] = (environmentalPoints [0] + environmentalPoints [2]) / 2;
		float maxheight = environmentalPoints [0].y > environmentalPoints [2].y ? environmentalPoints [0].y : environmentalPoints [2].y;
		maxheight = maxheight + 1;
		environmentalPoints [1].y = maxheight;
		this.gameObject.transform.localScale = Vector3.one * 0.1f;
		// A linear ease gives uniform speed along the path, and onComplete fires only when the
		// whole path ends.
		this.gameObject.transform.DOPath (environmentalPoints, time, PathType.CatmullRom, PathMode.Full3D)
			.SetEase (Ease.Linear).OnComplete (onComplete);
		// With time 1.0, scale grows from 0.1 to 0.7 in 0.4 s, then ReachedTop shrinks it to 0.32
		// over 0.6 s, so both phases together span the flight.
		this.gameObject.transform.DOScale (new Vector3 (0.7f, 0.7f, 1.0f), 40 * time / 100.0f)
			.OnComplete (ReachedTop);
	}

	/// <summary>
	/// Returns the looping animation name for bread and popcorn; any other blocker gets
	/// string.Empty.
	/// </summary>
	string getCollectionAnimationNameForBlocker (IngredientBlockers blck)
	{
		string animationName = string.Empty;
		switch (blck) {
		case IngredientBlockers.eBread:
			animationName = "b_lvl_1_idle";
			break;
		case IngredientBlockers.ePopCorn:
			animationName = "b_lvl_1_idle";
			break;
		}
		return animationName;
	}

	public void startAnimation (IngredientBlockers type, Vector3 source, Vector3 destination, float time, RYCell inCell, Action<bool> callback)
	{

		isInUse = true;
		mAffectedCell = inCell;
		myTime = time;
		var skeletonData = RYCellDisplayManager.SharedInstance ().getBlockerSkeletonData (type);

		m_cellSpinModel.setSkeletonAsset (skeletonData);
		var animationName = getCollectionAnimationNameForBlocker (type);
		trail.sortingOrder = 15;
		// Removes trail points left over from this instance's previous flight.
		trail.Clear ();
		this.gameObject.SetActive (true);
		
		m_cellSpinModel.setSkeletonAsset (skeletonData);
		
		this.gameObject.transform.position = source;
		m_cellSpinModel.playAnimation (animationName, true, null, 1.0f, true);
		mCompleteCallback = callback;
		Vector3[] environmentalPoints = new Vector3[3];
		environmentalPoints [0] = source;
		environmentalPoints [2] = destination;
		environmentalPoints [1] = (environmentalPoints [0] + environmentalPoints [2]) / 2;
		float maxheight = environmentalPoints [0].y > environmentalPoints [2].y ? environmentalPoints [0].y : environmentalPoints [2].y;
		maxheight = maxheight + 1;
		environmentalPoints [1].y = maxheight;
		// Bread starts at 0.3 scale instead of 0.1.
		if (type == IngredientBlockers.eBread) {
			this.gameObject.transform.localScale = Vector3.one * 0.3f;
		} else {
			this.gameObject.transform.localScale = Vector3.one * 0.1f;
		}
		this.gameObject.transform.DOPath (environmentalPoints, time, PathType.CatmullRom, PathMode.Full3D)
			.SetEase (Ease.Linear).OnComplete (onComplete);

		// For bread, scaling to its current scale keeps its size fixed, but still fires ReachedTop
		// at 40% of the flight; bread and popcorn also spin one full turn relative to their
		// current rotation.
		if (type == IngredientBlockers.eBread) {
			this.gameObject.transform.DOScale (this.gameObject.transform.localScale, 40 * time / 100.0f)
				.OnComplete (ReachedTop);
			this.gameObject.transform.DOLocalRotate (new Vector3 (0, 0, 360), time, RotateMode.Fast)
				.SetEase (Ease.Linear).SetRelative ();
		} else if (type == IngredientBlockers.ePopCorn) {
			this.gameObject.transform.DOScale (new Vector3 (0.7f, 0.7f, 1.0f), 40 * time / 100.0f)
				.OnComplete (ReachedTop);
			this.gameObject.transform.DOLocalRotate (new Vector3 (0, 0, 360), time, RotateMode.Fast)
				.SetEase (Ease.Linear).SetRelative ();
		} else {
			this.gameObject.transform.DOScale (new Vector3 (0.7f, 0.7f, 1.0f), 40 * time / 100.0f)
				.OnComplete (ReachedTop);
		}
	}

	private void ReachedTop ()
	{
		// Second scale phase, from whatever scale the first phase reached down to 0.32.
		this.gameObject.transform.DOScale (new Vector3 (0.32f, 0.32f, 1.0f), 60 * myTime / 100.0f);
	}

	private void onComplete ()
	{
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_oildrop_fungus_01, false);

		// The dust, flash and blast effects and the cell move effect are only shown when the grid
		// reports no moving track.
		if (!RYGameSceneManager.SharedInstance ().mGridManager.IsMovingTrackExist ()) {
			RYDustEffect availableDustEffect = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableDustEffect ();
			availableDustEffect.startAnimation (this.gameObject.transform.position, IngredientsType.eFruits);
			RYFlashEffectPiece availableFlashEffectPiece = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece ();
			availableFlashEffectPiece.StartAnimation (transform.position);
			RYFireBlast availableBlastPiece = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableBlastPiece ();
			availableBlastPiece.scales (this.gameObject.transform.position);
			RYGameSceneManager.SharedInstance ().mGridManager.ingredientMoveEffect (mAffectedCell, true);
		}
		if (mCompleteCallback != null) {
			mCompleteCallback (true);
		}
		// Clearing the flag before deactivation lets a pool reuse this instance.
		isInUse = false;
		this.gameObject.SetActive (false);

	}

	IEnumerator waitAndDisable ()
	{
		// Makes the instance available again after 0.3 s without hiding it.
		yield return new WaitForSeconds (0.3f);
		isInUse = false;
	}

}
