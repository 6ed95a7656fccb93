/*
 * Plays the collection effect for a grocery bag, skinned by ingredient colour, and sends it to the
 * grocery-bag slot on the goal panel. StartAnimation sets up the skeleton and runs CollectionAnim,
 * and its tween completion runs pulledOut to fly the bag along a bowed path. moveCompleted then
 * hides the bag and calls updateGroceryBagGoalsPanel. A second chain runs itemCollectionAnimation,
 * then moveItemNew, then moveCompletedNew, then the moveToGoalPanel coroutine. It borrows a
 * staging position from RYGamePlayer and holds it in m_allocatedPosition until the coroutine hands
 * it back. m_isInUse, reported by isAvailable, marks an instance as busy between StartAnimation
 * and moveCompleted.
 */
using UnityEngine;
using System.Collections;
using Almevia.UserInterface;
using Almevia;
using DG.Tweening;
using Spine.Unity;

public class RYGroceryBagCollection : MonoBehaviour 
{
	public ParticleSystem								m_partSystem;
	
	private UnityEngine.Vector3							m_allocatedPosition;
	
	[SerializeField] 
	private SpriteRenderer								m_GroceryBagSprite;

	[SerializeField]
	private SpriteRenderer								m_yellowBackground;

	[SerializeField] 
	private SpriteRenderer								m_redBackground;

	[SerializeField]
	private cellSpinAnimationModel						m_cellSpinModel;

	bool 												m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	/// <summary>
	/// Ingredient types not listed fall back to the "default" skin.
	/// </summary>
	private void changeSkin(IngredientsType ingTyp)
	{
		string skinName = "default";
        switch (ingTyp)
        {
        	case IngredientsType.eFruits:
        		skinName = "bag_red";
            	break;

            case IngredientsType.eMilkProducts:
            	skinName = "bag_yellow";
            	break;

            case IngredientsType.eSpices:
            	skinName = "bag_brown";
            	break;

            case IngredientsType.eMeat:
            	skinName = "bag_pink";
            	break;

            case IngredientsType.eVeggies:
            	skinName = "bag_green";
            	break;

            default:
            	skinName = "default";
            	break;
    	}
    	m_cellSpinModel.changeSkin(skinName);
	}

	void pulledOut()
    {
        m_partSystem.Stop();
        
        // Unlike the generic collection, the 0.5 s fade-ins from animateImageAlpha are not killed
        // first and may still be running when these fades start.
        m_yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        m_redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        Vector3[] itempath = new Vector3[3];

        itempath[0] = gameObject.transform.position;
        itempath[2] = destinationPosition();

        itempath[1] = (itempath[0] + itempath[2]) / 2;

        float currXPos = itempath[1].x;

        float orthoSize = 2f * Camera.main.orthographicSize;
        float cameraWidth = orthoSize * Camera.main.aspect;

        // The sideways bow is ±1.3, wider than the generic collection's ±0.7, and the same edge
        // check flips it when the point would come within 0.5 of the screen half-width.
        float xOffset = Random.Range(0, 2) != 0 ? -1.3f : +1.3f;
        if(Mathf.Abs(currXPos + xOffset) + 0.5f > cameraWidth /2)
        {
            currXPos += (-1 * xOffset);
        }
        else
        {
            currXPos += xOffset;
        }
        itempath[1].x = currXPos;
        // After a 0.4 s delay, the flight takes 1 s at constant speed and ends in moveCompleted.
        transform.DOPath(itempath, 1f, PathType.CatmullRom).OnComplete(moveCompleted).SetEase(Ease.Linear).SetDelay(0.4f);
    }

    /// <summary>
    /// The path dips 0.25 below the start over 0.4 s, while the backgrounds fade in and particles
    /// play, and then pulledOut runs.
    /// </summary>
    private void CollectionAnim()
    {
        Vector3[] CollectionPath = new Vector3[3];

        CollectionPath[0] = gameObject.transform.position;
        CollectionPath[1] = gameObject.transform.position;
        CollectionPath[2] = gameObject.transform.position;
        CollectionPath[2].y += -0.5f;
        CollectionPath[2].y += 0.25f;
        
        animateImageAlpha();
        m_partSystem.Play();
        m_cellSpinModel.gameObject.transform.DOScale(Vector3.one * 1f, 0.2f).SetEase(Ease.Linear);
        transform.DOPath(CollectionPath, 0.4f, PathType.CatmullRom).OnComplete(pulledOut).SetEase(Ease.Linear);
    }

	public void StartAnimation(IngredientsType ingTyp)
	{
        m_cellSpinModel.gameObject.transform.DOKill();
        m_cellSpinModel.gameObject.transform.localScale = Vector3.one;

        var first = m_yellowBackground.color;
        first.a = 0;
        m_yellowBackground.color = first;
        var second = m_redBackground.color;
        second.a = 0;
        m_redBackground.color = second;
        m_isInUse = true;
        // Uses the eGroceryBag skeleton for every ingredient type; only the skin varies.
        SkeletonDataAsset skeldata = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(Almevia.IngredientBlockers.eGroceryBag);
        m_cellSpinModel.setSkeletonAsset(skeldata);
        changeSkin(ingTyp);

        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
        m_cellSpinModel.playAnimationNoRandom("finish_c", true);

        CollectionAnim();

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01, false, 0.0f, 1, 1);
    }

	void itemCollectionAnimation()
    {
        moveItemNew();
    }

    void moveItemNew()
    {
        // The position is taken from a shared list on RYGamePlayer and must be returned with
        // addToAvailablePosition, which moveToGoalPanel does after its wait.
        m_allocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();
        transform.DOPath(new[] { gameObject.transform.position, m_allocatedPosition }, 0.4f, PathType.CatmullRom).OnComplete(moveCompletedNew).SetEase(Ease.Linear);
        // Grows the bag by 10% over 0.2 s while it moves for 0.4 s.
        transform.DOScale(transform.gameObject.transform.localScale * 1.1f, 0.2f).SetEase(Ease.Linear);
    }

    void moveCompletedNew()
    {
        animateImageAlpha();
        m_partSystem.Play();
        // Scales up to 1.8 times the scale at this moment, on top of the earlier 1.1, over 0.6 s,
        // while the coroutine waits.
        transform.DOScale(transform.gameObject.transform.localScale * 1.8f, 0.6f).SetEase(Ease.Linear);
        StartCoroutine(moveToGoalPanel());
    }

    void animateImageAlpha()
    {
        m_yellowBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
        
        m_redBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
        
    }

    void animateAlphaComplete()
    {

    }

    IEnumerator moveToGoalPanel()
    {
        // The bag stays at the staging position for 1.8 s before the position is released and the
        // flight starts.
        yield return new WaitForSeconds(1.8f);

        m_partSystem.Stop();
        RYGamePlayer.SharedInstance().addToAvailablePosition(m_allocatedPosition);
        m_yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        m_redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        transform.DOMove(destinationPosition(), 0.8f, false).OnComplete(moveCompleted).SetEase(Ease.Linear);
        // Shrinks to 0.27 over 0.6 s, finishing before the 0.8 s move ends. The zero z scale
        // flattens the bag on that axis.
        transform.DOScale(new Vector3(0.27f, 0.27f, 0), 0.6f).SetEase(Ease.Linear);
    }

    Vector3 destinationPosition()
    {
        Vector3 vPos = new Vector3(-2.5f, 5, 0);
        RYGamePlayScreen gameScreen =
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(
                UserInterfaceStates.GameScene) as RYGamePlayScreen;

        // Uses the same slot counting as RYGenericGoalCollection, matched against eGroceryBag. A
        // recipe goal takes one slot, and each non-recipe goal before the grocery-bag goal adds
        // one.
        int goalDetailsIndex = 0;
        System.Collections.Generic.List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for(int i = 0; i < goalDetails.Count; i++)
        {
            if(goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
            {
                goalDetailsIndex += 1;
                break;
            }

        }

        for(int i = 0; i < goalDetails.Count; i++)
        {
            if(goalDetails[i].GOAL_TYPE == GoalType.eBlockers && goalDetails[i].SubType == (int)IngredientBlockers.eGroceryBag)
            {
                break;
            }
            else
            {
                if(goalDetails[i].GOAL_TYPE != GoalType.eRecipe)
                    goalDetailsIndex += 1;
            }
        }

        // If the gameplay screen is missing, the cast yields null and the call throws. The catch
        // swallows the exception, so the fallback position is returned.
        try
        {
            vPos = gameScreen.getGoalPosition(goalDetailsIndex);
        }
        catch 
        {
            
        }
        return vPos;
    }

    /// <summary>
    /// Hides the bag with a zero scale and frees it. It does not return m_allocatedPosition, which
    /// moveToGoalPanel does on its own path.
    /// </summary>
    void moveCompleted()
    {
        gameObject.transform.localScale = UnityEngine.Vector3.zero;
        m_isInUse = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0.0f, 1, 1);
        RYGamePlayer.SharedInstance().updateGroceryBagGoalsPanel();
    }
}
