/*
 * Flies a booster sprite from a start to a finish position along a curved Catmull-Rom path while
 * spinning it, then hides it and runs the caller's callback.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RYBoosterPurchaseAnimator : MonoBehaviour {

    [SerializeField]
    private Image mSpriteRender;
    private System.Action m_callback;

    public void animateBooster(Sprite sp, Vector3 startPos, Vector3 finishPos, System.Action callback)
    {
        Vector3[] inValues = new Vector3[3];
        inValues[0] = startPos;
        inValues[2] = finishPos;
        inValues[1] = inValues[0] + inValues[2];
        inValues[1].x += 1f;
        mSpriteRender.sprite = sp;
        mSpriteRender.gameObject.SetActive(true);
        mSpriteRender.gameObject.transform.position = startPos;
        mSpriteRender.gameObject.transform.DOPath(inValues, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(onComplete).SetEase(Ease.Linear);
        // Relative spin of 640 degrees over the same 0.8 s, so rotation and travel end together.
        mSpriteRender.gameObject.transform.DOLocalRotate(new Vector3(0, 0, 640), 0.8f, RotateMode.Fast).SetRelative().SetEase(Ease.Linear);
        m_callback = callback;
    }

    /// <summary>
    /// A null callback is allowed and skipped.
    /// </summary>
    private void onComplete()
    {
        mSpriteRender.gameObject.SetActive(false);
        if (m_callback != null)
        {
            m_callback();
        }
    }
}
