/*
 * Runs the collection effects for a blocker linked to an ingredient. startAnimation1 loads a
 * skeleton for the ingredient type, moves the object through a given point to the fixed point (0,
 * -1.5, 0), holds it there with backgrounds and particles, then flies and shrinks it into its goal
 * slot before moveCompleted updates the basket blocker goals panel. startAnimation instead plays
 * only a star burst for one second and hides the object. m_isInUse, read through isAvailable,
 * marks the object busy from either start call until its finishing step.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using Almevia;


public class RYCandyCollection : MonoBehaviour
{

	private Vector3		m_finalDestionation;
	public ParticleSystem m_partSystem;
	public ParticleSystem m_StarpartSystem;
	public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField] SpriteRenderer yellowBackground;
    [SerializeField] SpriteRenderer redBackground;
	/// <summary>
	/// Set by startAnimation1; destinationPosition matches it against each goal's SubType.
	/// </summary>
	IngredientBlockers			m_blockerId;

	bool		m_isInUse = false;
	/// <summary>
	/// Star particle scale during startAnimation; waitAndHide restores it to one.
	/// </summary>
	Vector3 m_starLocalScale = new Vector3 (.6f, .6f, .6f);
	public void startAnimation1( Vector3 pos, IngredientBlockers blck, IngredientsType ingType, RYCell cell)
	{
		this.m_blockerId = blck;

        // The skeleton is chosen by ingredient type within the vegetable set; the blocker type
        // plays no part here.
        Spine.Unity.SkeletonDataAsset skeletonAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell (ingType, Almevia.IngredientSet.eVegetable);

        Color color = yellowBackground.color;
        color.a = 0;
        yellowBackground.color = color;

        color = redBackground.color;
        color.a = 0;
        redBackground.color = color;


		m_cellSpinModel.setSkeletonAsset ( skeletonAsset );
		m_cellSpinModel.GetComponent<Renderer> ().sortingOrder = 40;
		string animationName = "candy_bounce";


		m_cellSpinModel.playAnimation (animationName, true);

		m_isInUse = true;
		// m_isInUse is set before the movement chain starts, so isAvailable stays false throughout
		// it.
		itemCollectionAnimation (pos);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
	}

	public void startAnimation( Vector3 pos, IngredientBlockers blck, IngredientsType ingType ,RYCell cell)
	{
		// This route only shows the star burst at 0.6 scale; the object does not move and no goal
		// panel is updated.
		m_StarpartSystem.transform.localScale = m_starLocalScale;
		m_StarpartSystem.Play ();
		m_isInUse = true;
		
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_chocolate_collection_01);

		StartCoroutine (waitAndHide ());
	}
	IEnumerator waitAndHide()
	{
		yield return new WaitForSeconds (1);
		m_StarpartSystem.transform.localScale = Vector3.one;
		// Zero scale hides the object, and the slot frees one second after the start.
		gameObject.transform.localScale = Vector3.zero;
		m_isInUse = false;
	}

	private string skinName(IngredientsType type)
	{
		// Ingredient types without a case keep "default".
		string name = "default";

		switch (type) {
		case IngredientsType.eFruits:
			name = "red";
			break;

		case IngredientsType.eVeggies:
			name = "green";
			break;

		case IngredientsType.eMeat:
			name = "pink";
			break;

		case IngredientsType.eMilkProducts:
			name = "yellow";
			break;

		case IngredientsType.eSpices:
			name = "brown";
			break;
		}

		return name;

	}

	void animateAlphaComplete()
	{
	}

	void animateImageAlpha()
	{       
        yellowBackground.DOFade(1, 0.5f).OnComplete (animateAlphaComplete);
        redBackground.DOFade(1, 0.5f).OnComplete (animateAlphaComplete);

	}

	void itemCollectionAnimation(Vector3 pos)
	{
		this.m_finalDestionation = pos;
		moveItemNew ();

	}
	void moveItemNew() {
        // DOPath starts from the current position, so the object passes the given point and stops
        // at (0, -1.5, 0) after 0.8 s, growing to 1.5× within the first 0.6 s.
        transform.DOPath(new Vector3[] {m_finalDestionation, new Vector3(0f, -1.5f, 0) }, 0.8f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(moveCompletedNew);
        transform.DOScale(gameObject.transform.localScale * 1.5f, 0.6f).SetEase(Ease.Linear);
	
	}

	void moveCompletedNew() {
		animateImageAlpha ();
		m_partSystem.Play ();

		// The 1.5× growth has ended when the 0.8 s path completes, so this targets 1.65× the
		// starting scale.
		transform.DOScale (gameObject.transform.localScale * 1.1f, 0.6f).SetEase (Ease.Linear);

		StartCoroutine (moveToGoalPanel ()); 
	}
	IEnumerator moveToGoalPanel()
	{
		// Holds 1.4 s, then snaps the backgrounds out and flies 0.8 s to the goal while shrinking
		// to 0.27.
		yield return new WaitForSeconds (1.4f);
      
        yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        transform.DOMove (destinationPosition (), 0.8f, false).OnComplete(moveCompleted).SetEase(Ease.Linear);
		transform.DOScale (new Vector3 (0.27f, 0.27f, 0.0f), 0.6f).SetEase(Ease.Linear);
	}

	public bool isAvailable () {
		return !m_isInUse;
	}

	void moveCompleted()
	{
		gameObject.transform.localScale = Vector3.zero;
		m_isInUse = false;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        RYGamePlayer.SharedInstance ().updateBasketBlockerGoalsPanel ();
	}


    /// <summary>
    /// Slot index is 1 if any recipe goal exists, plus each non-recipe goal before the first
    /// blocker goal matching m_blockerId. Example: [other blocker, recipe, matching blocker] gives
    /// 1 + 1 = 2.
    /// </summary>
    private Vector3 destinationPosition()
	{
		Vector3 finalDestination = new Vector3 (-2.5f, 5.0f, 0.0f);
		RYGamePlayScreen gameMAinScreen = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
		int seq = 0;
		List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;

		for (int i = 0; i < goalDetails.Count; ++i) 
		{
			if (goalDetails [i].GOAL_TYPE == GoalType.eRecipe)
			{
				seq += 1;
				break;
			}
		}

		for (int i = 0; i < goalDetails.Count; ++i) 
		{
			if (goalDetails [i].GOAL_TYPE == GoalType.eBlockers && goalDetails [i].SubType == (int)(this.m_blockerId))
			{
				break;
			} else if (goalDetails [i].GOAL_TYPE != GoalType.eRecipe) {
				seq += 1;
			}

		}
		// A null screen keeps the (-2.5, 5, 0) fallback; exceptions from getGoalPosition are not
		// caught here.
		if (gameMAinScreen != null)
		{
			finalDestination = gameMAinScreen.getGoalPosition (seq);
		}
		return finalDestination;
	}
		

}
