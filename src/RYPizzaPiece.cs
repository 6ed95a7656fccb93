/*
 * Animates a pooled pizza piece from its cell to the pizza goal slot. StartAnimation loads the
 * pizza blocker skeleton, and CollectionAnim lifts the piece slightly with particles and faint
 * backgrounds. pulledOut then curves it to the slot given by destinationPosition, and
 * moveCompleted hides it, clears m_isInUse and refreshes the pizza goals panel. The moveItemNew
 * route instead parks the piece at a collection position borrowed from RYGamePlayer and returns
 * that position after 1.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using UnityEngine;
using UnityEngine.UI;

public class RYPizzaPiece : MonoBehaviour
{
    public ParticleSystem m_partSystem;
    private Vector3 mAllocatedPosition;
    [SerializeField] private SpriteRenderer m_PizzaSprite;
    [SerializeField] private SpriteRenderer yellowBackground;
    [SerializeField] private SpriteRenderer redBackground;
    [SerializeField] private cellSpinAnimationModel m_cellSpinModel;
    /// <summary>
    /// Set by StartAnimation and cleared only in moveCompleted, so the piece is unavailable for the
    /// whole flight.
    /// </summary>
    private bool m_isInUse;

    public bool isAvailable()
    {
        return !m_isInUse;
    }

    public void StartAnimation()
    {
        m_PizzaSprite.gameObject.SetActive(false);
        m_cellSpinModel.gameObject.transform.DOKill();
        // Reset so that the relative +0.3 tween in CollectionAnim ends at 0.9 on each use.
        m_cellSpinModel.gameObject.transform.localScale = Vector3.one * 0.6f;

        Color color = yellowBackground.color;
        color.a = 0f;
        yellowBackground.color = color;
        color = redBackground.color;
        color.a = 0f;
        redBackground.color = color;
        var ingredientSpine = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(Almevia.IngredientBlockers.ePizza);
        m_cellSpinModel.setSkeletonAsset(ingredientSpine);
        m_isInUse = true;
        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
        m_cellSpinModel.playAnimationNoRandom("finish", true, null, 1.0f, true);
        CollectionAnim();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
    }

    private void itemCollectionAnimation()
    {
        moveItemNew();
    }

    private void moveItemNew()
    {
        // moveToGoalPanel returns this borrowed position after its wait, so killing this tween
        // before it completes would leave the slot taken.
        mAllocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();
        transform.DOPath(new[] { this.gameObject.transform.position, mAllocatedPosition }, 0.4f,
            PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(moveCompletedNew);
        transform.DOScale(this.gameObject.transform.localScale * 1.1f, 0.2f).SetEase(Ease.Linear);
    }

    private void moveCompletedNew()
    {
        animateImageAlpha();
        m_partSystem.Play(true);
        transform.DOScale(this.gameObject.transform.localScale * 1.8f, 0.6f).SetEase(Ease.Linear);
        StartCoroutine(moveToGoalPanel());
    }

    private void animateImageAlpha()
    {
        yellowBackground.DOFade(0.1f, 0.5f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0.1f, 0.5f).OnComplete(animateAlphaComplete);
    }

    private void animateAlphaComplete()
    {
    }

    private IEnumerator moveToGoalPanel()
    {
        // Holds the piece at the borrowed position for 1.8 s with particles running before
        // returning the position.
        yield return new WaitForSeconds(1.8f);
        m_partSystem.Stop(true);
        RYGamePlayer.SharedInstance().addToAvailablePosition(mAllocatedPosition);
        yellowBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);
        transform.DOMove(destinationPosition(), 0.8f, false).SetEase(Ease.Linear).OnComplete(moveCompleted);
        transform.DOScale(new Vector3(0.27f, 0.27f, 0), 0.6f).SetEase(Ease.Linear);
    }

    private Vector3 destinationPosition()
    {
        // Fallback used when the game screen lookup or its goal position call throws; the empty
        // catch below keeps this value.
        Vector3 destinationPosition = new Vector3(-2.5f, 5f, 0f);
        RYGamePlayScreen gamePlayScreen =
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates
                .GameScene) as RYGamePlayScreen;
        // itemNo is the goal panel index: 1 if any recipe goal exists, plus each non-recipe goal
        // listed before the first eBlockers goal with SubType 27, or all of them if there is none.
        // Example: goals [eBlockers sub 5, eRecipe, eBlockers sub 27] give 1 for the recipe, then
        // 2 for the first entry, and counting stops at the third.
        int itemNo = 0;
        List<GoalDetail> allGoalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;

        for (int i = 0; i < allGoalDetails.Count; i++)
        {
            if (allGoalDetails[i].GOAL_TYPE == Almevia.GoalType.eRecipe)
            {
                itemNo++;
                break;
            }
        }

        for (int i = 0; i < allGoalDetails.Count; i++)
        {
            if (allGoalDetails[i].GOAL_TYPE == Almevia.GoalType.eBlockers && allGoalDetails[i].SubType == 27)
                break;
            else if (allGoalDetails[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
                itemNo++;
        }

        try
        {
            destinationPosition = gamePlayScreen.getGoalPosition(itemNo);
        }
        catch
        {
        }

        return destinationPosition;
    }

    private void moveCompleted()
    {
        // Zero scale hides the piece while its GameObject stays active for the next
        // StartAnimation.
        this.gameObject.transform.localScale = Vector3.zero;
        m_isInUse = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        RYGamePlayer.SharedInstance().updatePizzaGoalsPanel();
    }

    private void CollectionAnim()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
        Vector3[] paths = new Vector3[]
        {
            this.gameObject.transform.position, this.gameObject.transform.position, this.gameObject.transform.position
        };
        // The net offset is -0.25, so the last waypoint sits a quarter unit below the start.
        paths[2].y = paths[2].y - 0.5f;
        paths[2].y = paths[2].y + 0.25f;
        animateImageAlpha();
        m_partSystem.Play(true);
        m_cellSpinModel.gameObject.transform.DOScale(Vector3.one * 0.3f, 0.2f).SetEase(Ease.Linear).SetRelative();
        transform.DOPath(paths, 0.4f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(pulledOut);
    }

    private void pulledOut()
    {
        m_partSystem.Stop(true);
        // Kills the 0.1 fades started in CollectionAnim so they cannot override the near-instant
        // fade to zero.
        yellowBackground.DOKill();
        redBackground.DOKill();
        yellowBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0f, 0.01f).OnComplete(animateAlphaComplete);
        Vector3[] paths = new Vector3[]
            {this.gameObject.transform.position, this.gameObject.transform.position, this.gameObject.transform.position};
        paths[2] = destinationPosition();
        paths[1] = (paths[0] + paths[2]) / 2;
        // mydelay holds the midpoint's x coordinate. That x is pushed 0.7 left or right at random
        // to bend the path, and the push is reversed if it plus a 0.5 margin would pass half the
        // camera width. Example: orthographicSize 5 and aspect 0.5625 give a half width of 2.8125.
        // A midpoint x of 2.5 pushed by +0.7 gives 3.2 + 0.5 = 3.7, which is too far, so x becomes
        // 1.8.
        float mydelay = paths[1].x;
        float camHeight = 2f * Camera.main.orthographicSize;
        float camWidth = camHeight * Camera.main.aspect;
        float dist = Random.Range(0, 2) != 0 ? -0.7f : 0.7f;
        if (Mathf.Abs(mydelay + dist) + 0.5f > camWidth / 2)
            mydelay += -1.0f * dist;
        else
            mydelay += dist;
        paths[1].x = mydelay;
        // Starts after a 0.4 s pause and accelerates (InCirc) over 0.8 s into the goal slot.
        transform.DOPath(paths, 0.8f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InCirc).SetDelay(0.4f)
            .OnComplete(moveCompleted);
    }
}
