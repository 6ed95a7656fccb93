/*
 * Shows a wobbly jelly blocker's Spine model at a board position and flies it with DOTween to the
 * wobbly jelly slot of the goals panel. startAnimation runs one chain of steps: CollectionAnim,
 * then pulledOut, then moveCompleted. startAnimation1 runs another: itemCollectionAnimation,
 * moveItemNew, moveCompletedNew, the moveToGoalPanel coroutine, then moveCompleted. Each step is
 * started by the previous tween's OnComplete or by the coroutine, so the tweens fix the order.
 * Both chains set m_isInUse, and only moveCompleted clears it, so isAvailable is false for the
 * whole flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using Spine.Unity;
public class RYWobblyJellyCollection : MonoBehaviour {
	
	private Vector3 m_finalDestionation; 
 	public ParticleSystem m_partSystem;
 	public cellSpinAnimationModel m_cellSpinModel;

	[SerializeField] private SpriteRenderer yellowBackground;
	[SerializeField] private SpriteRenderer redBackground;
	
	/// <summary>
	/// Second waypoint of the startAnimation1 chain; it is set before moveItemNew reads it.
	/// </summary>
	private Vector3 m_midPos;

	private bool m_isInUse;

	public void startAnimation(Vector3 originPos,IngredientsType ingType)
	{
		// Stops any leftover scale tween and resets to scale 1, so a reused instance does not
		// start at the 1.5 the last flight ended at.
		m_cellSpinModel.gameObject.transform.DOKill();
        m_cellSpinModel.gameObject.transform.localScale = Vector3.one; 
		gameObject.SetActive(true);
		m_isInUse = true;
		Color clrYellow = yellowBackground.color;
		clrYellow.a = 0.0f;
		yellowBackground.color = clrYellow;

		Color clrRed = redBackground.color;
		clrRed.a = 0.0f;
		redBackground.color = clrRed;

		SkeletonDataAsset skeletonDataAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(IngredientBlockers.eWobblyJelly);
        
        
            m_cellSpinModel.setSkeletonAsset(skeletonDataAsset);
            m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 100;
			// Chooses the skin by ingredient type; any type not listed keeps "gray".
			var type = "gray";
			switch(ingType)
			{
				case IngredientsType.eFruits:
					type = "red"; 
				break;
				
				case IngredientsType.eVeggies:
					type = "green"; 
				break;
				case IngredientsType.eMeat:
					type = "pink"; 
				break;
				case IngredientsType.eMilkProducts:
					type = "yellow"; 
				break;
				case IngredientsType.eSpices:
					type = "brown"; 
				break;
			}
			m_cellSpinModel.changeSkin(type);
            m_cellSpinModel.playAnimationNoRandom("b_lvl_1_idle", true, null, 1f); 
        
        Vector3 tempPos = originPos;
        tempPos.y += 0.2f;
        gameObject.transform.position = tempPos;
        CollectionAnim();
    }

    private void CollectionAnim()
	{
		if(!RYSoundManager.SharedInstance().IsSFXPlaying(AudioClips.sx_chocolate_collection_01))
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
		}
		
		// The start and mid points are the same, and the end is 0.25 higher (−0.5 then +0.25). The
		// 0.4 s path is therefore a short rise while the model scales to 1.5 and the backgrounds
		// fade in.
		Vector3[] path = new Vector3[3];

		//start point
		path[0] = gameObject.transform.position;

		//mid point
		path[1] = gameObject.transform.position;

		//end point 
		path[2] = gameObject.transform.position;
		path[2].y -= 0.5f;
		path[2].y += 0.25f;

		animateImageAlpha();
		m_partSystem.Play();
        m_cellSpinModel.gameObject.transform.DOScale(Vector3.one*1.5f,0.2f).SetEase(Ease.Linear);
        transform.DOPath(path, 0.4f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(pulledOut);
	}

	/// <summary>
	/// Stops the particles and snaps both backgrounds transparent. After a 0.4 s delay it then
	/// flies along a three-point curve to the goal slot in 0.8 s, with an accelerating ease.
	/// </summary>
	private void pulledOut()
	{
        
		m_partSystem.Stop();
		yellowBackground.DOKill();
		redBackground.DOKill();
		yellowBackground.DOFade(0.0f, 0.01f).OnComplete(animateAlphaComplete);
		redBackground.DOFade(0.0f, 0.01f).OnComplete(animateAlphaComplete);
		
		Vector3[] path = new Vector3[3];

		//start point
		path[0] = gameObject.transform.position;

		//end point 
		path[2] = destinationPosition();

		//mid point
		path[1] = (path[0] + path[2])/2;
		float posX = path[1].x;

		float height = 2f * Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;

		// Random.Range with ints gives 0 or 1, so the midpoint is pushed 0.7 left or right. If
		// that lands within 0.5 of the half view width, the push flips. With orthographicSize 5
		// and aspect 0.5625 the half width is 2.8125, so x 2.5 + 0.7 gives 3.7 > 2.8125 and
		// becomes 1.8.
		float xDiff = Random.Range(0,2) != 0 ? -0.7f: 0.7f;
		if (Mathf.Abs(posX + xDiff) + 0.5f > (width / 2))
		{
			posX = posX - (1 * xDiff);
		}
		else
		{
			posX = posX + xDiff;
		}
		path[1].x = posX;

		transform.DOPath(path, 0.8f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InCirc).SetDelay(0.4f).OnComplete (moveCompleted);
	}

	/// <summary>
	/// Loads the skeleton for the given blocker type and loops its idle at sorting order 40. It
	/// then starts the moveItemNew chain, pausing at midPos.
	/// </summary>
	public void startAnimation1(Vector3 pos, IngredientBlockers type, Vector3 midPos)
	{
        Color clrYellow = yellowBackground.color;
		clrYellow.a = 0.0f;
		yellowBackground.color = clrYellow;

		Color clrRed = redBackground.color;
		clrRed.a = 0.0f;
		redBackground.color = clrRed;

		SkeletonDataAsset skeletonDataAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(type);
		m_midPos = midPos;
        m_cellSpinModel.setSkeletonAsset(skeletonDataAsset);
		m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
		m_cellSpinModel.playAnimationNoRandom("pumpkin_idle", true, null, 1f);
		m_isInUse = true;
		itemCollectionAnimation(pos);
	}

	private void itemCollectionAnimation(Vector3 pos)
	{
		m_finalDestionation = pos;

		moveItemNew();
	}
		
	private void animateImageAlpha()
	{
		yellowBackground.DOFade(1.0f, 0.5f).OnComplete(animateAlphaComplete);
		redBackground.DOFade(1.0f, 0.5f).OnComplete(animateAlphaComplete);
	}
	
	private void animateAlphaComplete()
	{
	}

	private void moveItemNew()
	{
		// Passes through pos and then m_midPos in 0.4 s, while growing to 1.5 times the scale it
		// has now.
		transform.DOPath(new Vector3[] { m_finalDestionation, m_midPos}, 0.4f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete (moveCompletedNew);
		transform.DOScale(gameObject.transform.localScale*1.5f,0.2f).SetEase(Ease.Linear);
	}

	private void moveCompletedNew()
	{
		animateImageAlpha();
		m_partSystem.Play();
		// At the midpoint it grows to 1.8 times its current scale and glows and emits for 1.8 s
		// before moveToGoalPanel sends it off.
		transform.DOScale(gameObject.transform.localScale*1.8f,0.6f).SetEase(Ease.Linear);

        StartCoroutine(moveToGoalPanel());
	}

    IEnumerator moveToGoalPanel()
    {        

        yield return new WaitForSeconds(1.8f);

        m_partSystem.Stop();
		yellowBackground.DOFade(0.0f, 0.01f).OnComplete(animateAlphaComplete);
		redBackground.DOFade(0.0f, 0.01f).OnComplete(animateAlphaComplete);
        // Elastic move to the goal slot while shrinking to 0.27; moveCompleted is tied to the
        // move, not the scale.
        transform.DOMove(destinationPosition(), 0.8f, false).SetEase(Ease.OutElastic).OnComplete (moveCompleted);
		transform.DOScale(new Vector3(0.27f,0.27f,0f),0.6f).SetEase(Ease.Linear);
    }

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	/// <summary>
	/// Hides the object by setting its scale to zero, has the game player refresh the goals panel
	/// and marks the instance free.
	/// </summary>
	private void moveCompleted()
	{
		gameObject.transform.localScale = Vector3.zero;
		RYGamePlayer.SharedInstance().updateWobblyJellyGoalsPanel();
		m_isInUse = false;
	}

	/// <summary>
	/// Slot index is 1 if any recipe goal exists, plus each non-recipe goal listed before the first
	/// wobbly jelly blocker goal. For [other blocker, recipe, ingredient, wobbly jelly] that gives
	/// 1 + 2 = 3. Without a wobbly jelly goal, all non-recipe goals are counted.
	/// </summary>
	private Vector3 destinationPosition()
	{
		Vector3 destination = new Vector3(-2.5f,5f,0f);
		
		RYGamePlayScreen gameScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene) as RYGamePlayScreen;
		int count = 0;
		List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		for(int i = 0; i < goalDetails.Count; i++)
		{
			GoalDetail goalDetail = goalDetails[i];
			if(goalDetail.GOAL_TYPE == GoalType.eRecipe)
			{
				count++;
				break;
			}
		}
		for(int i = 0; i < goalDetails.Count; i++)
		{
			GoalDetail goalDetail = goalDetails[i];
			if(goalDetail.GOAL_TYPE == GoalType.eBlockers && goalDetail.SubType == (int)IngredientBlockers.eWobblyJelly)
			{
				break;
			}
			if(goalDetail.GOAL_TYPE != GoalType.eRecipe)
			{
				count++;
			}
		}
		// Any exception from getGoalPosition, including a null gameScreen, keeps the fallback
		// (-2.5, 5, 0).
		try
		{
			destination = gameScreen.getGoalPosition(count);
		}
		catch(System.Exception)
		{
		}
		
		
		return destination;
	}
}
