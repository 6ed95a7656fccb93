/*
 * Plays the collection effect for an icing-flower blocker. startAnimation copies each source
 * cell's spine skeleton, transform and ingredient skin onto its own cell models, marks itself in
 * use and starts CollectionAnim. That short dip leads to pulledOut, which flies the object on a
 * sideways arc to the blocker's slot in the goal panel. moveCompleted then hides it by scaling to
 * zero, frees it for isAvailable, updates the goals panel and drops the skeleton assets. A second
 * chain, from moveItemNew to moveToGoalPanel, parks the object at a position reserved from
 * RYGamePlayer, hands that position back and then sends the object to the goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class RYIcingFlowerCollection : MonoBehaviour
{
    [SerializeField] SpriteRenderer mIceCream;
    Vector3 mAllocatedPosition;
    [SerializeField] ParticleSystem m_partSystem; //1

    [SerializeField] Renderer mRenderer;
    [SerializeField] SpriteRenderer yellowBackground;
    [SerializeField] SpriteRenderer redBackground;

    public cellSpinAnimationModel[] m_cellSpinModel;

    bool mIsFirstTime = false;
    IngredientBlockers m_blockerId = IngredientBlockers.eIcingFlowers;

    bool m_isInUse;

    public void startAnimation(Vector3 pos, cellSpinAnimationModel[] inCellSpin, SpriteRenderer inIceCream, IngredientsType[] inIngredientType)
    {
        //activate the object
        for (int i = 0; i < inCellSpin.Length; i++)
        {
            // Killing old tweens and resetting scale clears any earlier run. This loop and the
            // next need m_cellSpinModel and inIngredientType to hold at least inCellSpin.Length
            // entries.
            m_cellSpinModel[i].transform.DOKill();
            m_cellSpinModel[i].gameObject.transform.localScale = Vector3.one;
        }

        mIceCream.sortingOrder = 40;
        mIceCream.transform.localPosition = Vector3.zero;

        gameObject.SetActive(true);
        m_isInUse = true;
        
        for (int i = 0; i < inCellSpin.Length; i++)
        {
            SkeletonDataAsset skeletonAsset = inCellSpin[i].getSkeletonAsset();
            m_cellSpinModel[i].setSkeletonAsset(skeletonAsset);            
            m_cellSpinModel[i].transform.localScale = inCellSpin[i].transform.localScale;
            m_cellSpinModel[i].transform.localPosition = inCellSpin[i].transform.localPosition;
            m_cellSpinModel[i].changeSkin(getSkinName(inIngredientType[i]));
            // Cells draw at orders 34, 35 and upward, so with mIceCream at 40 the ice cream stays
            // above the first six cells.
            m_cellSpinModel[i].ChangeOrder(34 + i);
            m_cellSpinModel[i].playAnimationNoRandom("idle", true);
        }
        gameObject.transform.localPosition = pos;

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);

        CollectionAnim();
    }

    private string getSkinName(IngredientsType ingType)
    {
        // Ingredient types not listed below keep the "default" skin.
        string returnValue = "default";
        switch (ingType)
        {
            case IngredientsType.eFruits:
                returnValue = "red";
                break;
            case IngredientsType.eVeggies:
                returnValue = "green";
                break;
            case IngredientsType.eMeat:
                returnValue = "pink";
                break;
            case IngredientsType.eMilkProducts:
                returnValue = "yellow";
                break;
            case IngredientsType.eSpices:
                returnValue = "brown";
                break; ;
        }

        return returnValue;
    }


    public bool isAvailable() //to check whether the effect is active or not
    {
        return (!m_isInUse);
    } //GET

    private void itemCollectionAnimation(Vector3 pos)
    {
        moveItemNew();
    }

    void animateImageAlpha()
    {
        // Each fade calls animateAlphaComplete when it finishes, so the fade back to zero and the
        // particle stop run once per background.
        yellowBackground.DOFade(1.0f, 0.2f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(1.0f, 0.2f).OnComplete(animateAlphaComplete);
    }

    void animateAlphaComplete()
    {
        yellowBackground.DOFade(0.0f, 0.2f);
        redBackground.DOFade(0.0f, 0.2f);
        m_partSystem.Stop(true);
    }

    private void moveItemNew()
    {
        // The position reserved here is handed back in moveToGoalPanel before the object leaves
        // it.
        mAllocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();

        transform.DOPath(new Vector3[] { gameObject.transform.position, mAllocatedPosition }, .9f, PathType.CatmullRom)
            .SetEase(Ease.Linear).OnComplete(moveCompletedNew);
        transform.DOScale(gameObject.transform.localScale * 2.0f, 0.2f).SetEase(Ease.Linear);
    }

    private void moveCompletedNew()
    {

        animateImageAlpha();
        m_partSystem.Play(true);

        // 1.2f - 0.6f gives a 0.6 s scale-up to 1.8 times the scale at this moment, which the 0.2
        // s doubling in moveItemNew has already raised.
        transform.DOScale(gameObject.transform.localScale * 1.8f, 1.2f - 0.6f).SetEase(Ease.Linear);
        StartCoroutine(moveToGoalPanel());
    }

    private IEnumerator moveToGoalPanel()
    {
        yield return new WaitForSeconds(1.8f);

        RYGamePlayer.SharedInstance().addToAvailablePosition(mAllocatedPosition);
        transform.DOMove(destinationPosition(), .8f).OnComplete(moveCompleted).SetEase(Ease.Linear);
        transform.DOScale(new Vector3(0.27f, 0.27f, 0.0f), 0.6f).SetEase(Ease.Linear);
    }

    private void moveCompleted()
    {
        var localScale = new Vector3(0.0f, 0.0f, 0.0f);
        // Scale zero hides the effect while its GameObject stays active; clearing m_isInUse lets
        // isAvailable report it free again.
        gameObject.transform.localScale = localScale;
        m_isInUse = false;
        RYGamePlayer.SharedInstance().updateBlockerGoalsPanel(IngredientBlockers.eIcingFlowers);

        //unload skin for optimization
        for (int i = 0; i < m_cellSpinModel.Length; i++)
        {
            // startAnimation assigns a skeleton asset again to each model it uses.
            m_cellSpinModel[i].setSkeletonAsset(null);
        }
    }

    private Vector3 destinationPosition()
    {
        // This fallback is returned when no RYGamePlayScreen is found for the GameScene interface.
        Vector3 ret = new Vector3(-2.5f, 5.0f, 0.0f);

        RYGamePlayScreen gameplayScreen = RYUserInterfaceManager.SharedInstance()
            .GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        int goalIdx = 0;
        var val = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        // Because of the break, recipe goals add one slot in total, however many there are.
        for (int i = 0; i < val.Count; i++)
        {
            if (val[i].GOAL_TYPE == GoalType.eRecipe)
            {
                goalIdx++;
                break;
            }
        }

        // The index then grows by one for each non-recipe goal listed before the icing-flower
        // blocker goal. Goals [recipe, other blocker, icing flowers] give 1 + 1 = 2; with no
        // matching goal, every non-recipe goal is counted.
        for (int i = 0; i < val.Count; i++)
        {
            if (val[i].GOAL_TYPE == GoalType.eBlockers && val[i].SubType == (int) m_blockerId)
            {
                break;
            }
            else
            {
                if (val[i].GOAL_TYPE != GoalType.eRecipe)
                {
                    goalIdx++;
                }
            }
        }

        if (gameplayScreen != null)
        {
            ret = gameplayScreen.getGoalPosition(goalIdx);
        }

        return ret;
    }

    private void CollectionAnim()
    {
        Vector3[] path = new Vector3[3];

        path[0] = gameObject.transform.position;
        path[1] = gameObject.transform.position;
        path[2] = gameObject.transform.position;

        // The end point sits 0.25 below the start (−0.5 then +0.25), so the object dips over 0.4 s
        // while the cells and ice cream shrink to half size and the backgrounds fade toward 0.2
        // alpha.
        path[2].y -= 0.5f;
        path[2].y += 0.25f;

        yellowBackground.DOFade(0.2f, 1.5f);
        redBackground.DOFade(0.2f, 1.5f);

        foreach (var cellSpin in m_cellSpinModel)
        {
            cellSpin.gameObject.transform.DOScale(Vector3.one * 0.5f, 0.2f).SetEase(Ease.Linear);
        }

        mIceCream.gameObject.transform.DOScale(Vector3.one * 0.5f, 0.2f).SetEase(Ease.Linear);;

        transform.DOPath(path, 0.4f, PathType.CatmullRom)
            .SetEase(Ease.Linear).OnComplete(pulledOut);

    }

    void pulledOut()
    {
        Vector3[] path = new Vector3[3];
        path[0] = gameObject.transform.position;
        path[2] = destinationPosition();
        // The middle point starts halfway between the current position and the goal slot and is
        // then pushed 0.7 to a random side.
        path[1] = (path[0] + path[2]) / 2;

        float x = path[1].x;
        float height = 2f * Camera.main.orthographicSize;
        float width = height * Camera.main.aspect;
        float offset = (Random.Range(0, 2) == 0) ? -0.7f : 0.7f;

        // The push is reversed when it would bring the point within 0.5 of the view's edge. With
        // orthographic size 5 and aspect 0.5625 the width is 5.625 (half 2.81); x 2.5 plus 0.7
        // gives 3.2 + 0.5 > 2.81, so x becomes 1.8.
        if (Mathf.Abs(x + offset) + 0.5f > width / 2)
            x += (-1) * offset;
        else
            x += offset;

        path[1].x = x;

        Vector3 rotation = new Vector3(0, 0, 180);

        // Two incremental 180° loops make one full turn over 1 s. The turn and the path both wait
        // 1 s, so the object rests first and then flies to the goal in 0.8 s with InCirc easing.
        transform.DOLocalRotate(rotation, .5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Incremental).SetDelay(1f);

        transform.DOPath(path, .8f, PathType.CatmullRom).SetEase(Ease.InCirc).OnComplete(moveCompleted).SetDelay(1f);
    }
}
