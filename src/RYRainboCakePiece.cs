/*
 * Animates a rainbow cake piece flying from the board to its goal slot. StartAnimation resets the
 * fades and scale, picks a Spine skin for the ingredient type, marks the piece in use and calls
 * CollectionAnim. That tween runs pulledOut when it ends, which fades the backgrounds and flies
 * the piece along a curve to the slot given by destinationPosition; moveCompleted then hides the
 * piece and frees it. A second chain, itemCollectionAnimation through moveToGoalPanel, borrows a
 * collection position from the player, holds it, returns it and moves to the same slot. m_isInUse
 * links both chains to isAvailable.
 */
using UnityEngine;
using System.Collections;
using Almevia;
using Almevia.UserInterface;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;

public class RYRainboCakePiece : MonoBehaviour
{
	public ParticleSystem m_partSystem;

	private Vector3 mAllocatedPosition;

	public RYRainboCakePiece( )
	{
	}

    /// <summary>
    /// Returns false from StartAnimation until moveCompleted clears the flag at the end of either
    /// chain.
    /// </summary>
    public bool isAvailable()
    {
        return !m_isInUse;
    }

    [SerializeField]
    cellSpinAnimationModel m_PizzaSprite;

    [SerializeField]
    SpriteRenderer yellowBackground;
    [SerializeField]
    SpriteRenderer redBackground;
    
	// Initialisation
	public void Awake() {
	}

    void CollectionAnim()
    {
        // The first two waypoints equal the current position and the last ends 0.25 lower (-0.5
        // then +0.25), so the piece dips slightly over 0.4 s before pulledOut runs.
        Vector3[] wayPoints = new Vector3[3];
        wayPoints[0] = gameObject.transform.position;
        wayPoints[1] = gameObject.transform.position;
        wayPoints[2] = gameObject.transform.position;
        wayPoints[2].y -= 0.5f;
        wayPoints[2].y += 0.25f;

        animateImageAlpha();
        m_partSystem.Play();
        // SetRelative adds 0.1 to the current scale, so the 0.2 set in StartAnimation grows to
        // 0.3.
        m_PizzaSprite.transform.DOScale(Vector3.one * 0.1f, 0.2f).SetRelative().SetEase(Ease.Linear);
        transform.DOPath(wayPoints, 0.4f, PathType.CatmullRom).OnComplete(pulledOut).SetEase(Ease.Linear);
    }
    
    void pulledOut()
    {
        m_PizzaSprite.transform.DOShakeRotation(1, new Vector3(0, 0, 20), 5, 90, true).SetEase(Ease.OutExpo);

        // add cleanup of previous tween (if exists)
        yellowBackground.DOKill();
        // Killing the fade-ins started by animateImageAlpha keeps them from overriding the
        // fade-outs below.
        redBackground.DOKill();

        // A 0.01 s fade after a 0.4 s delay hides the backgrounds almost at once; each completion
        // also stops the particles.
        yellowBackground.DOFade(0f, 0.01f).SetDelay(0.4f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0f, 0.01f).SetDelay(0.4f).OnComplete(animateAlphaComplete);

        Vector3[] wayPoints = new Vector3[3];
        wayPoints[0] = gameObject.transform.position;
        wayPoints[2] = destinationPosition();
        // The midpoint starts halfway to the goal and is then pushed sideways to bend the
        // Catmull-Rom curve.
        wayPoints[1] = (wayPoints[0] + wayPoints[2]) / 2;

        float middlePointX = wayPoints[1].x;
        // The visible world width comes from the orthographic camera: height is twice
        // orthographicSize, and width is height times aspect.
        float orthographicHeight = 2f * Camera.main.orthographicSize;
        float orthographicWidth = orthographicHeight * Camera.main.aspect;

        float adjust = Random.Range(0, 2) != 0 ? -0.7f : 0.7f;

        // If the shifted midpoint plus a 0.5 margin would pass the screen edge, the offset is
        // flipped. Example: width 10, midpoint x 4.0 and adjust +0.7 give 4.7 + 0.5 = 5.2 > 5, so
        // x becomes 3.3.
        if (Mathf.Abs(middlePointX + adjust) + 0.5f > orthographicWidth / 2)
        {
            middlePointX += -1 * adjust;
        }
        else
        {
            middlePointX += adjust;
        }

        wayPoints[1].x = middlePointX;

        // The 0.6 s delay lets the shake play first, and InCirc speeds the piece up toward the
        // goal.
        transform.DOPath(wayPoints, 0.8f, PathType.CatmullRom).OnComplete(moveCompleted).SetEase(Ease.InCirc).SetDelay(0.6f);

    }

    public void StartAnimation(IngredientsType typ)
    {
        // Tweens from an earlier use are killed so the scale reset below is not overwritten.
        m_PizzaSprite.gameObject.transform.DOKill();

        m_PizzaSprite.gameObject.transform.localScale = Vector3.one * 0.2f;

        Color color = yellowBackground.color;
        color.a = 0f;
        yellowBackground.color = color;
        color = redBackground.color;
        color.a = 0f;
        redBackground.color = color;

        this.gameObject.SetActive(true);
        m_PizzaSprite.transform.gameObject.SetActive(true);

        // The skeleton asset is only replaced when it differs from the one already set.
        SkeletonDataAsset SkeletonDataID = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(IngredientBlockers.eRainbowCake); 

        if(m_PizzaSprite.getSkeletonAsset() != SkeletonDataID)
        {
            m_PizzaSprite.setSkeletonAsset( SkeletonDataID );
        }

        //to change skin
        string skinTyp = "default";
        // The ingredient type picks the skin name; any type not listed keeps "default".
        switch(typ)
        {
            case IngredientsType.eFruits:
            skinTyp = "red";
            break;
            case IngredientsType.eMeat:
            skinTyp = "pink";
            break;
            case IngredientsType.eMilkProducts:
            skinTyp = "yellow";
            break;
            case IngredientsType.eVeggies:
            skinTyp = "green";
            break;
            case IngredientsType.eSpices:
            skinTyp = "brown";
            break;
            default:
            skinTyp = "default";
            break;
        }

        m_PizzaSprite.gameObject.SetActive(true);
        m_PizzaSprite.changeSkin(skinTyp);
        m_PizzaSprite.ChangeOrder(30);

        string anim = "b_lvl_1_finish";
        m_PizzaSprite.playAnimation(anim, false);

        // Set before the tweens start, so isAvailable reports the piece busy for the whole
        // animation.
        m_isInUse = true;

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01, false);

        CollectionAnim();
    }

    void itemCollectionAnimation()
    {
        moveItemNew();
    }

    void moveItemNew()
    {
        Vector3[] wayPoints = new Vector3[2];
        wayPoints[0] = gameObject.transform.position;

        // The slot is kept in mAllocatedPosition so moveToGoalPanel can hand it back later.
        mAllocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();
        wayPoints[1] = mAllocatedPosition;

        transform.DOPath(wayPoints, 0.4f, PathType.CatmullRom).OnComplete(moveCompletedNew).SetEase(Ease.Linear);

        transform.DOScale(gameObject.transform.localScale * 1.1f, 0.2f).SetEase(Ease.Linear);
    }

    void moveCompletedNew()
    {
        animateImageAlpha();
        m_partSystem.Play();
        transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f).SetEase(Ease.Linear);

        StartCoroutine(moveToGoalPanel());
    }

    void animateImageAlpha()
    {
        yellowBackground.DOFade(1.0f, 0.5f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(1.0f, 0.5f).OnComplete(animateAlphaComplete);
    }

    void animateAlphaComplete()
    {
        m_partSystem.Stop( true );
	}

	IEnumerator moveToGoalPanel()
	{
		// Holds the piece at its slot for 1.8 s before releasing the position and flying on.
		yield return new WaitForSeconds(1.8f);
		m_partSystem.Stop( true );

        RYGamePlayer.SharedInstance().addToAvailablePosition(mAllocatedPosition);

        yellowBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);

        transform.DOMove(destinationPosition(), 0.8f, false).OnComplete(moveCompleted).SetEase(Ease.Linear);
        // The z scale of 0 flattens the piece while it shrinks into the goal panel.
        transform.DOScale(new Vector3(0.27f, 0.27f, 0), 0.6f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// The goal slot index counts at most one recipe goal, because the first loop breaks, plus each
    /// non-recipe goal listed before the rainbow cake blocker goal. For [recipe, other blocker,
    /// rainbow cake] the index is 2. With no rainbow cake goal, every non-recipe goal is counted.
    /// </summary>
    Vector3 destinationPosition()
    {

        Vector3 destPos = new Vector3(-2.5f, 5.0f, 0.0f);

        RYGamePlayScreen gamePlayScreenInst = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene) as RYGamePlayScreen;

        int completedGoals = 0;

        List<GoalDetail> list = RYGamePlayer.SharedInstance().GOAL_DETAILS;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GOAL_TYPE == GoalType.eRecipe)
            {
                completedGoals++;
                break;
            }
        }

        for (int i = 0; i < list.Count; i++)
        {

            if (list[i].GOAL_TYPE == GoalType.eBlockers && list[i].SubType == (int)IngredientBlockers.eRainbowCake)
            {
                break;
            }
            else if (list[i].GOAL_TYPE == GoalType.eRecipe)
            {
                continue;
            }
            else
            {
                completedGoals++;
            }
        }


        // Any exception, including a null screen from the failed cast, leaves the fallback
        // position (-2.5, 5, 0).
        try
        {
            destPos = gamePlayScreenInst.getGoalPosition(completedGoals);                 
        }
        catch
        {
        }
        return destPos;
    }

  
    void moveCompleted()
    {
        // A zero scale hides the piece while it stays active, and clearing m_isInUse lets it be
        // reused.
        this.gameObject.transform.localScale = Vector3.zero;
        m_isInUse = false;
        RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_collectible_generic_01, false );
        RYGamePlayer.SharedInstance().updateRainbowCakeGoalsPanel();
    }
    
    bool m_isInUse;
}
