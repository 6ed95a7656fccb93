/*
 * Plays the collection sequence of a hidden-object piece. initialize copies the type and count
 * from RYHiddenObjectDetail and gives both halves the shared hidden-object sprite.
 * collectionAnimation, run as a coroutine, marks the object collected, waits a second, and then
 * goes to the animator shake, rotating the object upright first for four of the types. waitAndMove
 * then grows, shrinks and flies it to its goal slot, where animComplete updates the goals panel
 * and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYHiddenObject : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mLeftSpriteRenderer, mRightSpriteRenderer;
    private HiddenObjectTypes mId;

    [SerializeField]
    private Animator mAnimator;

    private bool mCollected;
    private int mCountId;

    private int mTotalSwings = 2;

    private float mEachSwingTime = 0.24f;

    public HiddenObjectTypes ID
    {
        get { return mId; }
    }

    public void initialize(RYHiddenObjectDetail obj)
    {
        mId = obj.ID;
        mCountId = obj.COUNT;
        mLeftSpriteRenderer.sprite = RYCellDisplayManager.SharedInstance().getHiddenObjectSprite();
        mRightSpriteRenderer.sprite = RYCellDisplayManager.SharedInstance().getHiddenObjectSprite();
    }

    public int COUNT_ID
    {
        get { return mCountId; }
    }

    public IEnumerator collectionAnimation()
    {
        // COLLECTED turns true before the one-second wait, so callers see the object as collected
        // while its animation still runs.
        mCollected = true;

        yield return new WaitForSeconds(1f);
        // Both halves move to sorting order 20 so they draw above sprites with a lower order
        // during the flight.
        mLeftSpriteRenderer.sortingOrder = mRightSpriteRenderer.sortingOrder = 20;

        bool isCandyCane = false;
        switch (ID)
        {
            case HiddenObjectTypes.eTwoOne:
            case HiddenObjectTypes.eThreeTwo:
            case HiddenObjectTypes.eFourThree:
            case HiddenObjectTypes.eFiveFour:
                isCandyCane = true;
                break;
        }
        mTotalSwings = 1;

        if (isCandyCane)
        {
            // These four types rotate back to zero over 0.5 s, and OnComplete then starts the
            // shake.
            transform.gameObject.transform.DOLocalRotate(Vector3.zero, 0.5f).OnComplete(shakeRotation).SetEase(Ease.OutExpo);
        }
        else
        {
            shakeRotation();
        }
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
    }

    private void shakeRotation()
    {
        mAnimator.enabled = true;
        mAnimator.Play(0);

        StartCoroutine(waitAndMove());
    }

    private IEnumerator waitAndMove()
    {
        // Timeline: grow by 0.15 over 0.8 s, then within one second grow to +0.18 for 0.3 s,
        // shrink to zero over the remaining 0.7 s, and move to the goal over the whole second.
        Vector3 originalScale = transform.gameObject.transform.localScale;
        float time = 1f;
        transform.gameObject.transform.DOScale(originalScale + Vector3.one * 0.15f, 0.8f);
        yield return new WaitForSeconds(0.8f);
        transform.gameObject.transform.DOScale(originalScale + Vector3.one * 0.18f, (time * 0.3f)).SetEase(Ease.Linear);
        transform.gameObject.transform.DOScale(Vector3.zero, (time * 0.7f)).SetDelay(time * 0.3f).SetEase(Ease.Linear);
        transform.gameObject.transform.DOMove(destinationPosition(), time).SetEase(Ease.Linear).OnComplete(animComplete).SetEase(Ease.OutCubic);
    }

    private void animComplete()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        RYGamePlayer.SharedInstance().updateHiddenObjectGoalsPanel();
        gameObject.SetActive(false);
    }

    public bool COLLECTED
    {
        get { return mCollected; }
    }

    /// <summary>
    /// The index passed to getGoalPosition is 1 if any recipe goal exists, plus one for each
    /// non-recipe goal before the first hidden-object goal; for example, goals [recipe, other,
    /// hidden object] give 2. The fixed fallback position is kept if the lookup throws.
    /// </summary>
    private Vector3 destinationPosition()
    {
        Vector3 position = new Vector3(-2.5f, 5f, 0f);
        RYGamePlayScreen lGameScreen = (RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene) as RYGamePlayScreen);
        int count = 0;

        List<GoalDetail> goalsList = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for (int i = 0; i < goalsList.Count; i++)
        {
            if (goalsList[i].GOAL_TYPE == GoalType.eRecipe)
            {
                count++;
                break;
            }
        }

        for (int i = 0; i < goalsList.Count; i++)
        {
            if (goalsList[i].GOAL_TYPE == GoalType.eHiddenObject)
            {
                break;
            }
            else if (goalsList[i].GOAL_TYPE != GoalType.eRecipe)
            {
                count++;
            }
        }

        try
        {
            position = lGameScreen.getGoalPosition(count);
        }
        catch
        {
        }
        return position;
    }
}
