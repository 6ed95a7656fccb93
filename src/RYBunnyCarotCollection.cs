/*
 * Plays a reusable collection effect: a skeleton animation for the given blocker type pops out of
 * a board cell, swerves along a short curve, then flies along a randomly bowed curve into its slot
 * in the game screen's goal panel. startAnimation resets and places the object, CollectionAnim
 * runs the pop-out, and its path completion chains to pulledOut and then moveCompleted, which
 * reports the collection and frees the object. m_isInUse, read through isAvailable, stays true
 * from startAnimation until moveCompleted. A second route, itemCollectionAnimation through
 * moveToGoalPanel, moves via a given point, pauses, then heads to the same goal slot.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using System;
using Almevia;


public class RYBunnyCarotCollection : MonoBehaviour
{

	/// <summary>
	/// Target point for the itemCollectionAnimation route; stored there and read by moveItemNew.
	/// </summary>
	private Vector3		m_finalDestionation;

	public ParticleSystem m_partSystem;
	public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField] SpriteRenderer yellowBackground;
    [SerializeField] SpriteRenderer redBackground;
    Vector3 m_midPos;

	/// <summary>
	/// True from startAnimation until moveCompleted; isAvailable returns its inverse so a caller
	/// can tell whether this object is free to reuse.
	/// </summary>
	bool		m_isInUse = false;
		
	public void startAnimation( Vector3 originPos, IngredientBlockers type, Vector3 inCellSize)
	{
		// Kills leftover tweens on the model transform, such as the DOScale from CollectionAnim,
		// so the cell size set next is not overwritten by a tween still running from a previous
		// use.
		DOTween.Kill ( m_cellSpinModel.gameObject.transform );
		m_cellSpinModel.gameObject.transform.localScale = inCellSize;


		gameObject.SetActive (true);
		m_isInUse = true;

        // Both backgrounds start fully transparent; animateImageAlpha fades them in later.
        Color color = yellowBackground.color;
        color.a = 0;
        yellowBackground.color = color;

        color = redBackground.color;
        color.a = 0;
        redBackground.color = color;

        Spine.Unity.SkeletonDataAsset skeletonAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData (type);

		m_cellSpinModel.setSkeletonAsset ( skeletonAsset );
		m_cellSpinModel.GetComponent<Renderer> ().sortingOrder = 100;
        string animationName = "carrot_idle";

		m_cellSpinModel.playAnimationNoRandom (animationName, true);

		m_cellSpinModel.ChangeOrder (31);
		Vector3 originpos = originPos;
		gameObject.transform.position = originpos;
	
		CollectionAnim ();

	}

	private void CollectionAnim()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pumpkin_collection);

        // Short swerve relative to the start: from (1, 2) the path bends through (1.55, 1.75) and
        // ends at (0.8, 1.6) over 0.6 s.
        Vector3[] waypoints = new Vector3[3];
        waypoints[0] = gameObject.transform.position;
        waypoints[1] = gameObject.transform.position;
        waypoints[1].x = waypoints[1].x + 0.55f;
        waypoints[1].y = waypoints[1].y - 0.25f;
        waypoints[2] = gameObject.transform.position;
        waypoints[2].y = waypoints[2].y - 0.4f;
        waypoints [2].x = waypoints [2].x - 0.2f;

        animateImageAlpha();

		m_partSystem.Play (true);
		// The model is enlarged to 1.5× the cell size, and From() on the next line makes it grow
		// from zero up to that size over 0.5 s.
		m_cellSpinModel.gameObject.transform.localScale = m_cellSpinModel.transform.localScale * 1.5f;
		m_cellSpinModel.gameObject.transform.DOScale (Vector3.zero, 0.5f).From ().SetEase(Ease.Linear);
		transform.DOPath (waypoints, 0.6f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete (pulledOut);
	}
	void pulledOut()
    {
        // The 0.8 s fade-in from animateImageAlpha is still running when the 0.6 s path ends, so
        // it is stopped before the delayed fade-out starts.
        DOTween.Kill(yellowBackground);
        DOTween.Kill(redBackground);
        yellowBackground.DOFade(0, 0.1f).SetDelay(0.4f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.1f).SetDelay(0.4f).OnComplete(animateAlphaComplete);

        Vector3[] waypoints = new Vector3[3];
        waypoints[0] = gameObject.transform.position;
        waypoints[2] = destinationPosition();
        // The midpoint is then pushed 0.7 left or right at random to bow the flight.
        waypoints[1] = (waypoints[0] + waypoints[2]) / 2;

        float midX = waypoints[1].x;
        // cameraSizeX holds the view height and cameraSizey the width (height times aspect), so
        // the check compares against half the visible width. Example: orthographicSize 5, aspect
        // 0.5625 gives 2.8125; with midX 2.5 and moveX 0.7, 3.2 + 0.5 exceeds it, so midX becomes
        // 1.8.
        float cameraSizeX = Camera.main.orthographicSize * 2;
        float cameraSizey = cameraSizeX * Camera.main.aspect;
        float moveX = UnityEngine.Random.Range(0,2) != 0 ? -0.7f : 0.7f;
        if(  Mathf.Abs( midX + moveX) + 0.5f > cameraSizey / 2)
        {
            midX += -1 * moveX;
        }
        else
        {
            midX += moveX;
        }
        waypoints[1].x = midX;



        transform.DOScale(transform.localScale * 1.4f, 0.6f).SetDelay(0.5f).SetEase(Ease.Linear);
        // The ease-in-circ makes the flight accelerate into the goal slot after the same 0.4 s
        // delay as the background fade-out.
        transform.DOPath(waypoints, 0.8f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InCirc).OnComplete(moveCompleted).SetDelay(0.4f);
	}

	void itemCollectionAnimation(Vector3 pos)
	{
		this.m_finalDestionation = pos;
		moveItemNew ();
	}

	void animateImageAlpha()
	{     
        // Each fade's completion stops the particle system.
        yellowBackground.DOFade(1, 0.8f).OnComplete (animateAlphaComplete);
        redBackground.DOFade(1, 0.8f).OnComplete (animateAlphaComplete);
	}

	void animateAlphaComplete()
	{
		m_partSystem.Stop (true);	
	}

	void moveItemNew() {
        // DOPath starts at the current position, so the object passes m_finalDestionation and ends
        // at m_midPos in 0.4 s while shrinking to 0.8× in 0.2 s.
        transform.DOPath(new Vector3[] {m_finalDestionation, m_midPos }, 0.4f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete (moveCompletedNew);
        transform.DOScale(gameObject.transform.localScale * 0.8f, 0.2f).SetEase(Ease.Linear);
	
	}

	void moveCompletedNew() {
		animateImageAlpha ();
		m_partSystem.Play (true);

		// The target is taken from the current scale, already 0.8× the start after moveItemNew, so
		// the object grows to 0.96× the start.
		transform.DOScale (gameObject.transform.localScale * 1.2f, 0.6f).SetEase (Ease.Linear);

		StartCoroutine (moveToGoalPanel ()); 
	}
	IEnumerator moveToGoalPanel()
	{
		// Holds for 1.8 s before the backgrounds snap out and the flight starts.
		yield return new WaitForSeconds (1.8f);
		m_partSystem.Stop (true);
        yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        transform.DOMove (destinationPosition (), 0.8f, false).OnComplete(moveCompleted).SetEase(Ease.Linear);
	}

	public bool isAvailable () {
		return !m_isInUse;
	}
		

	void moveCompleted()
	{
		// Zero scale hides the object while it stays active.
		gameObject.transform.localScale = Vector3.zero;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
		// Always reports eJumpingBunny, whatever type startAnimation received.
		RYGamePlayer.SharedInstance ().updateBlockerGoalsPanel (IngredientBlockers.eJumpingBunny);
		m_isInUse = false;
	}


    /// <summary>
    /// Returns the goal slot position, or (-2.5, 5, 0) when the lookup fails.
    /// </summary>
    private Vector3 destinationPosition()
	{
		Vector3 finalDestination = new Vector3 (-2.5f, 5.0f, 0.0f);
		RYGamePlayScreen gameMAinScreen = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
		int seq = 0;
		List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;

		// Any recipe goal takes one slot, counted once however many exist.
		for (int i = 0; i < goalDetails.Count; ++i) 
		{
			if (goalDetails [i].GOAL_TYPE == GoalType.eRecipe)
			{
				seq += 1;
				break;
			}
		}

		// Counts non-recipe goals ahead of the first jumping-bunny blocker goal. Example: [recipe,
		// blocker of another subtype, jumping-bunny blocker] gives 1 + 1 = 2. With no match every
		// non-recipe goal is counted.
		for (int i = 0; i < goalDetails.Count; ++i) 
		{
			if (goalDetails [i].GOAL_TYPE == GoalType.eBlockers && goalDetails [i].SubType == (int)(IngredientBlockers.eJumpingBunny))
			{
				break;
			} else if (goalDetails [i].GOAL_TYPE != GoalType.eRecipe) {
				seq += 1;
			}

		}
		// Any exception, including the NullReferenceException when the as-cast yields null, is
		// swallowed and the fallback kept.
		try
		{
			finalDestination = gameMAinScreen.getGoalPosition (seq);
		}
		catch (Exception) 
		{
		}
		return finalDestination;
	}
}
