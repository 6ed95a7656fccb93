/*
 * Pooled pumpkin collection effect: isAvailable reports whether a run is in progress, and each
 * start call marks it busy. startAnimation pops the pumpkin just above a board cell, fades in the
 * coloured backgrounds with particles, then flies it along a curve bent sideways to the goal
 * panel. startAnimation1 moves it from a given position to a midpoint, enlarges and glows it for
 * 1.8 seconds, then sends it to the goal. Both paths end in moveCompleted, which hides it by zero
 * scale, plays a sound, refreshes the pumpkin goals and frees it. destinationPosition picks the
 * goal slot, falling back to a fixed point when the lookup fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Spine.Unity;
using UnityEngine;

public class RYPumpkinCollection : MonoBehaviour
{
    /// <summary>
    /// Holds the pos given to startAnimation1; moveItemNew uses it as the path's start, with
    /// m_midPos as the end.
    /// </summary>
    private Vector3 m_finalDestionation;
    public ParticleSystem m_partSystem;
    public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField] SpriteRenderer yellowBackground;
    [SerializeField] SpriteRenderer redBackground;

    public void startAnimation (Vector3 originPos, IngredientBlockers type)
    {
        // Kills any scale tween left on the spin model so it cannot overwrite the scale reset
        // below.
        DOTween.Kill (m_cellSpinModel.gameObject.transform);
        m_cellSpinModel.gameObject.transform.localScale = Vector3.one;

        this.gameObject.SetActive (true);
        isInUse = true;

        Color temp;
        // Both backgrounds start fully transparent so animateImageAlpha fades them in from 0.
        temp = yellowBackground.color; temp.a = 0f; yellowBackground.color = temp;
        temp = redBackground.color; temp.a = 0f; redBackground.color = temp;

        SkeletonDataAsset skeldata = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData (type); 
        m_cellSpinModel.setSkeletonAsset (skeldata);
        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 100;
        m_cellSpinModel.playAnimationNoRandom ("pumpkin_still", true);
        m_cellSpinModel.ChangeOrder(31);
        Vector3 newPos = originPos;
        newPos.y += 0.2f;
        this.gameObject.transform.position = newPos;
        CollectionAnim ();
    }

    private void CollectionAnim()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pumpkin_collection);

        // Three-point path: two copies of the current position, then a point 0.25 lower (-0.5 then
        // +0.25), run over 0.2s while the model grows to 1.5x.
        Vector3[] arrPos = new Vector3[3];
        arrPos[0] = this.gameObject.transform.position;
        arrPos[1] = this.gameObject.transform.position;

        arrPos[2] = this.gameObject.transform.position;
        arrPos[2].y -= 0.5f;
        arrPos[2].y += 0.25f;

        animateImageAlpha();
        m_partSystem.Play();
        m_cellSpinModel.gameObject.transform.DOScale(Vector3.one * 1.5f, 0.2f).SetEase(Ease.Linear);
        transform.DOPath(arrPos, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(pulledOut).SetEase(Ease.Linear); 
    }

    private void pulledOut ()
    {
        // Stops the 0.5s fade-in, which is still running when this 0.2s path ends, before the
        // fade-out. Each fade's completion stops the particles.
        yellowBackground.DOKill();
        redBackground.DOKill();
        yellowBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete).SetDelay(0.2f);
        redBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete).SetDelay(0.2f);

        Vector3[] arrPos = new Vector3[3];
        arrPos[0] = this.gameObject.transform.position;
        arrPos[2] = destinationPosition ();
        arrPos[1] = (arrPos[0] + arrPos[2])/2;
        float tempx = arrPos[1].x;

        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;

        // The midpoint is pushed 0.7 left or right at random. If that would bring it within 0.5 of
        // the screen's half-width, measured from x = 0, the push is reversed. Example: half-width
        // 3, x 2.0 and +0.7 give 3.2 > 3, so x becomes 1.3.
        float rand = UnityEngine.Random.Range (0, 2) != 0 ? -0.7f : 0.7f;
        if (Mathf.Abs (tempx + rand) + 0.5f > cameraWidth / 2)
        {
            tempx += (-1f * rand);        
        }
        else
        {
            tempx += rand;
        }
        arrPos[1].x = tempx;
        // Delayed 0.2s to start together with the background fade-out.
        transform.DOPath(arrPos, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(moveCompleted).SetEase(Ease.InCirc).SetDelay(0.2f);   
    }

    private Vector3 m_midPos;
    private bool isInUse;
    public void startAnimation1 (Vector3 pos, IngredientBlockers type, Vector3 midPos)
    {
        Color temp;
        temp = yellowBackground.color; temp.a = 0f; yellowBackground.color = temp;
        temp = redBackground.color; temp.a = 0f; redBackground.color = temp;

        SkeletonDataAsset skeldata = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData (type);  
        m_midPos = midPos;
        m_cellSpinModel.setSkeletonAsset (skeldata);
        // Drawn at sorting order 40 here, below the 100 that startAnimation uses.
        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
        m_cellSpinModel.playAnimationNoRandom ("pumpkin_idle", true);
        isInUse = true;
        itemCollectionAnimation (pos);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
    }

    private void itemCollectionAnimation (Vector3 pos)
    {  
        m_finalDestionation = pos;
        moveItemNew();
    }

    private void animateImageAlpha ()
    { 
        yellowBackground.DOFade(1f, 0.5f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(1f, 0.5f).OnComplete(animateAlphaComplete);
    }

    private void animateAlphaComplete ()
    {
        m_partSystem.Stop ();
    }

    private void moveItemNew()
    {
        Vector3[] arrPos = new Vector3[2];
        arrPos[0] = m_finalDestionation;
        arrPos[1] = m_midPos;

        // Scale targets are computed from the current scale at call time: from scale 1 this tween
        // reaches 1.5, and moveCompletedNew then targets 2.7.
        transform.DOPath(arrPos, 0.4f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(moveCompletedNew).SetEase(Ease.Linear);
        transform.DOScale (transform.localScale * 1.5f, 0.2f).SetEase (Ease.Linear);
    }

    private void moveCompletedNew()
    {
        animateImageAlpha();
        m_partSystem.Play();
        transform.DOScale (transform.localScale * 1.8f, 0.6f).SetEase (Ease.Linear);
        StartCoroutine (moveToGoalPanel());
    }

    IEnumerator moveToGoalPanel ()
    {
        // Holds the enlarged, glowing pumpkin for 1.8s. The particles are then stopped, the
        // pumpkin moves to the goal over 0.8s and shrinks to 0.27 over 0.6s.
        yield return new WaitForSeconds (1.8f);
        m_partSystem.Stop ();
        yellowBackground.DOFade (0f, 0.01f).OnComplete (this.animateAlphaComplete);
        redBackground.DOFade (0f, 0.01f).OnComplete (this.animateAlphaComplete);
        transform.DOMove (destinationPosition(), 0.8f).OnComplete (moveCompleted).SetEase (Ease.Linear);
        transform.DOScale (new Vector3 (0.27f, 0.27f, 0f), 0.6f).SetEase (Ease.Linear);
    }

    public bool isAvailable ()
    {
        return !isInUse;
    }

    private void moveCompleted ()
    {
        // Hidden by zero scale rather than deactivation; isInUse is cleared last, after the goals
        // panel update.
        transform.localScale = Vector3.zero;  
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        RYGamePlayer.SharedInstance().updatePumpkinGoalsPanel();
        isInUse = false;
    }

    private Vector3 destinationPosition()
    {
        Vector3 dest = new Vector3(-2.5f, 5f);

        RYGamePlayScreen gameScene = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        // Slot index is 1 if any recipe goal exists, plus each non-recipe goal before the first
        // blocker goal of SubType 18. Example: Recipe, Recipe, Blocker(5), Blocker(18) gives 2.
        int goalCount = 0;
        List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for(int i = 0; i < goalDetails.Count; i++)
        {
            if (goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
            {
                goalCount++;
                break;
            } 
        }
        
        for(int i = 0; i < goalDetails.Count; i++)
        {  
            if (goalDetails[i].GOAL_TYPE == GoalType.eBlockers && goalDetails[i].SubType == 18) break;
            else if (goalDetails[i].GOAL_TYPE != GoalType.eRecipe)  goalCount ++;
        }
        // If the cast yields null or getGoalPosition throws, the exception is swallowed and the
        // fallback (-2.5, 5) is returned.
        try
        {
            dest = gameScene.getGoalPosition(goalCount);  
        }
        catch
        {
        }
        return dest;
    }

}
