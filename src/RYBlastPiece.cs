/*
 * Pooled blast effect: startAnimation places and shows the piece and plays its Spine animation,
 * and pieceAnimComp, passed as the completion callback, hides it and frees the slot that
 * isAvailable reports.
 */
using UnityEngine;

public class RYBlastPiece : RYSpineAnimationModel {

	private		bool		isInUse;

	[SerializeField]
	private Spine.Unity.SkeletonDataAsset	mSkeletonAsset;

	[SerializeField] 
	private Renderer m_blastRender;

	void OnEnable()
	{
		AnimationModel = mSkeletonAsset;
	}

	void pieceAnimComp(bool v)
	{
		isInUse = false;
		this.transform.gameObject.SetActive(false);
	}

	public void startAnimation(Vector3 srcPos)
	{
		m_blastRender.sortingOrder = 9;
		this.transform.gameObject.SetActive(true);
		isInUse = true;
		this.gameObject.transform.position = srcPos;
		string animation = "animation";
		PlayAnimation(animation, pieceAnimComp, false, 1.0f, true);
	}

	public bool isAvailable()
	{
		return !isInUse;
	}
}
