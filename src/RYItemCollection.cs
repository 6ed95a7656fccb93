/*
 * Runs a pooled fruit pickup's flight to its goal slot with DOTween. startAnimation resets and
 * shows the object, then newAnimationSequence drops it with a bounce and starts
 * newAnimationSequence2, which flies it along a curved path to destinationPosition. A second
 * route, moveItemNew, moves it to m_midPos, bursts particles, waits in moveToGoalPanel, then flies
 * it on. Both routes end in moveCompleted, which hides the object, frees it for reuse, returns any
 * borrowed mid-screen slot and refreshes the goals panel.
 */
using DG.Tweening;
using Almevia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RYItemCollection : MonoBehaviour
{   
    private Vector3 mAllocatedPosition;

    public ParticleSystem m_partSystem;

    public cellSpinAnimationModel m_cellSpinModel;

    [SerializeField]private SpriteRenderer yellowBackground;
    [SerializeField]private SpriteRenderer redBackground;

    private Vector3 m_midPos;
    /// <summary>
    /// When true, m_midPos is a slot borrowed from RYGamePlayer; it is handed back and the flag
    /// cleared, so it returns at most once.
    /// </summary>
    private bool m_IsAllocatedPosition = false;

    public Ease Easee;

    /// <summary>
    /// Set by startAnimation and cleared by moveCompleted; isAvailable reports its inverse for
    /// pooling.
    /// </summary>
    private bool m_isInUse;

    public void startAnimation(Vector3 pos, IngredientsType type,Vector3 midPos,bool allocated, Vector3 scale)
    {
       
        gameObject.SetActive(true);
       
        // Kills tweens left from an earlier use of this pooled object so they cannot fight the new
        // ones.
        transform.DOKill();
        m_IsAllocatedPosition = allocated;

        // Both backgrounds start fully transparent so animateImageAlpha fades them in from zero.
        yellowBackground.color = new Color(yellowBackground.color.r, yellowBackground.color.g, yellowBackground.color.b, 0);
        redBackground.color = new Color(redBackground.color.r, redBackground.color.g, redBackground.color.b, 0);

        var skeletonAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(type, IngredientSet.eFruits);
        m_midPos = midPos;
        m_cellSpinModel.setSkeletonAsset(skeletonAsset);
        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
        m_cellSpinModel.playAnimationNoRandom("item_bounce", false, null, 1f, true);
        m_isInUse = true;
        gameObject.transform.localScale = scale;
        transform.transform.localRotation = Quaternion.identity;

        newAnimationSequence();

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dropping_collectibles_collection);
    }
    
    /// <summary>
    /// Spins the object a full turn relative to its current rotation; with time 0, as Update passes
    /// it, the turn is immediate.
    /// </summary>
    public void AnimationSequence(float time)
    {
        transform.DORotate(new Vector3(0, 0, 360), time, RotateMode.Fast)
                    .SetEase(Ease.InExpo).SetRelative();
    }
    public void Update()
    {
        // Pressing J triggers an instant relative spin.
        if (Input.GetKeyDown(KeyCode.J))
             AnimationSequence(0);
    }
    /// <summary>
    /// Fades the backgrounds in, drops the item 0.25 units with a bounce over 0.13s while growing
    /// it 1.5x over 0.12s, and starts the flight once the drop ends.
    /// </summary>
    private void newAnimationSequence()
    {
        animateImageAlpha();

        Vector3 localpos = gameObject.transform.localPosition;
        localpos.y -= 0.25f;

        transform.DOLocalMove(localpos, 0.13f, false).SetEase(Ease.OutBounce).OnComplete(() =>
        {            
            StartCoroutine(newAnimationSequence2());
        });

        transform.DOScale(gameObject.transform.localScale * 1.5f, 0.12f).SetEase(Ease.Linear);
    } 

    
    IEnumerator newAnimationSequence2()
    {
        // Holds the item still for the wait in RYConstants.kPointFiveSeconds before the
        // backgrounds fade out and the flight begins.
        yield return RYConstants.kPointFiveSeconds;

        float time = 1f;
        yellowBackground.DOKill();
        redBackground.DOKill();
        ShortcutExtensions43.DOFade(yellowBackground, 0, 0.5f).OnComplete(animateAlphaComplete);
        ShortcutExtensions43.DOFade(redBackground, 0, 0.5f).OnComplete(animateAlphaComplete); ;


        // The curve runs from the current world position, through a control point, to the goal
        // slot with z forced to 0.
        Vector3[] path = new Vector3[3];

        path[0] = gameObject.transform.position;         
        path[2] = destinationPosition();
        path[2].z = 0;

        bool orientation = true;
        if (orientation)
        {
            // The control point lies 25% of the way in x and 75% in y: from (0,0) to (4,8) it is
            // (1,6), so the item rises before it drifts sideways.
            float x = path[0].x + (path[2].x - path[0].x) * 0.25f;
            float y = path[0].y + (path[2].y - path[0].y) * 0.75f;
            path[1] = new Vector3(x, y, 0);
        }
        else
        {
            float x = path[0].x + (path[2].x - path[0].x) * 0.75f;
            float y = path[0].y + (path[2].y - path[0].y) * 0.25f;
            path[1] = new Vector3(x, y, 0);
        }
        Sequence seq = DOTween.Sequence();
        // The path tween's completion, not the sequence's end, calls moveCompleted and hides the
        // item.
        seq.Append(transform.DOPath(path, time, PathType.CatmullRom, PathMode.TopDown2D, 10, null)
            .SetEase(Ease.InOutFlash).OnComplete(moveCompleted));

        // The relative 360-degree spin starts at 40% of the one-second path duration.
        seq.Insert(seq.Duration() * 0.4f, transform.DORotate(new Vector3(0, 0, 360), seq.Duration(), RotateMode.Fast)
                .SetEase(Ease.InOutFlash).SetRelative());

        // scale change
        seq.Insert(0, transform.DOScale(new Vector3(0.6f, 0.6f, 1), seq.Duration(false) * 0.5f)
                        .SetRelative().SetEase(Ease.Linear));

        // The relative scale first adds 0.6 and then subtracts 1 on x and y, so the item ends 0.4
        // smaller on each axis than at the start.
        seq.Insert(seq.Duration(false) * 0.5f, transform.DOScale(new Vector3(-1, -1, 1), seq.Duration(false)/2)
            .SetRelative().SetEase(Ease.Linear));
    }
    
    void itemCollectionAnimation(Vector3 pos)
    {
        
        moveItemNew();
    }
    void animateImageAlpha()
    {
        ShortcutExtensions43.DOFade(yellowBackground, 1, 0.5f).OnComplete(animateAlphaComplete);
        ShortcutExtensions43.DOFade(redBackground, 1, 0.5f).OnComplete(animateAlphaComplete); ;
    }
    void animateAlphaComplete()
    {

    }
    /// <summary>
    /// Moves the item to m_midPos in 0.4s while growing it 1.5x, then moveCompletedNew fades in the
    /// backgrounds, plays particles and grows it 1.8x.
    /// </summary>
    void moveItemNew()
    {
        transform.DOPath(new Vector3[] { gameObject.transform.position, m_midPos }, 0.4f, PathType.CatmullRom, PathMode.Full3D, 10, null)
            .SetEase(Ease.Linear).OnComplete(moveCompletedNew);

        transform.DOScale(gameObject.transform.localScale * 1.5f, 0.2f).SetEase(Ease.Linear);
    }
    void moveCompletedNew()
    {
        animateImageAlpha();
        m_partSystem.Play(true);
        transform.DOScale(gameObject.transform.localScale * 1.8f, 0.6f).SetEase(Ease.Linear);
        StartCoroutine(moveToGoalPanel());        
    }
    /// <summary>
    /// After 1.8s the particles stop and the mid slot is returned before the item heads to the
    /// goal, so another item can use the slot during the final flight.
    /// </summary>
    IEnumerator moveToGoalPanel()
    {
        yield return new WaitForSeconds(1.8f);
        m_partSystem.Stop(true);
        if (m_IsAllocatedPosition)
        {            
            RYGamePlayer.SharedInstance().addToAvailablePosition(m_midPos);
            m_IsAllocatedPosition = false;
        }
        ShortcutExtensions43.DOFade(yellowBackground, 0, 0.1f).OnComplete(animateAlphaComplete);;
        ShortcutExtensions43.DOFade(redBackground, 0, 0.1f).OnComplete(animateAlphaComplete);
        // Flies to the goal in 0.8s while shrinking to 0.27 with z scale 0.
        transform.DOMove(destinationPosition(), 0.8f, false).OnComplete(moveCompleted).SetEase(Ease.Linear);
        transform.DOScale(new Vector3(0.27f, 0.27f, 0), 0.6f).SetEase(Ease.Linear);
    }
    
    public bool isAvailable()
    {
        return (m_isInUse == true) ? false : true;
    }
    /// <summary>
    /// Can be reached from the curved path or from moveToGoalPanel; either way it returns the mid
    /// slot only if it is still held.
    /// </summary>
    private void moveCompleted()
    {
        gameObject.SetActive(false);
        gameObject.transform.localScale = Vector3.zero;
        if (m_IsAllocatedPosition)
        {
            RYGamePlayer.SharedInstance().addToAvailablePosition(m_midPos);
            m_IsAllocatedPosition = false;
        }
        m_isInUse = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        RYGamePlayer.SharedInstance().updateItemsGoalsPanel();
    }
    /// <summary>
    /// Finds the goal-panel slot index: one for any recipe goal, plus each non-recipe goal before
    /// the first ingredient goal with SubType 7 or more. Goals [recipe, ingredient 2, ingredient 8]
    /// give 1 + 1 = 2.
    /// </summary>
    private Vector3 destinationPosition()
    {
        Vector3 dest = new Vector3(-2.5f, 5, 0);
        RYGamePlayScreen gameScene = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        int index = 0;
        List<GoalDetail> goal_details_list = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for (int i = 0; i < goal_details_list.Count; i++)
        {
            if (goal_details_list[i].GOAL_TYPE == Almevia.GoalType.eRecipe)
            {
                index++;
                break;
            }
        }
        for (int j = 0; j < goal_details_list.Count; j++)
        {
            if(goal_details_list[j].GOAL_TYPE == Almevia.GoalType.eIngredient && goal_details_list[j].SubType >= 7)
            {
                break;
            }
            if (goal_details_list[j].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
                index++;
            }
        }
        // If the game screen is missing or getGoalPosition throws, the fallback (-2.5, 5, 0) is
        // used.
        try
        {
            dest = gameScene.getGoalPosition(index);
        }
        catch
        {
           
        }
        return dest;
    }
}
