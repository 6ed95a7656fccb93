/*
 * Repeatedly slides a hint arrow 0.8 units down from its start while fading it in and out. After
 * each cycle it snaps back to the start position and begins again.
 */
using UnityEngine;
using DG.Tweening;

public class RYMoveArrow : MonoBehaviour {

    public bool isFollowing = false;
    private Vector3 endPos;
    private Vector3 startPos;
    private SpriteRenderer mArrowSprite;
	// Use this for initialization
	void Start () {
        mArrowSprite = gameObject.GetComponent<SpriteRenderer>();
        endPos = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.8f, transform.localPosition.z);
        startPos = transform.localPosition;
        animateArrow();
    }

    /// <summary>
    /// Fades in to 0.7 alpha over 0.5 s and moves linearly over 3.6 s. It then fades from 0.4 to 0
    /// over the last 0.5 s, ending with the move at 3.6 s, or at 5.4 s with the follow delay. The
    /// flag is cleared here, so the 1.8 s delay applies only to the first cycle.
    /// </summary>
    private void animateArrow()
    {
        float fadeTime = 0.5f;
        float totalTime = 3.6f;
        float delay = 0f;
        if (isFollowing)
        {
            isFollowing = false;
            delay = 1.8f;
        }

        DOTween.To((float value) => ChangeColor(value), 0, 0.7f, fadeTime).SetDelay(delay);
        transform.DOLocalMove(endPos, totalTime).SetDelay(delay).SetEase(Ease.Linear);
        
        delay = (totalTime - fadeTime + delay);
        DOTween.To((float value) => ChangeColor(value), 0.4f, 0f, fadeTime).SetDelay(delay).OnComplete(moveCompleate);

    }

    private void ChangeColor(float value)
    {
        Color col = mArrowSprite.color;
        col.a = value;
        mArrowSprite.color = col;
    }

    public void ChangeSortingOrder(int order)
    {
        mArrowSprite.sortingOrder = order;
    }

    private void moveCompleate()
    {
        transform.localPosition = startPos;
        animateArrow();
    }
}
