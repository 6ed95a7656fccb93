/*
 * Animates a pooled candy trail along a path. startAnimation places the object on the first path
 * point, clears and shows the trail, and moves it along the points at a fixed speed using DOTween.
 * When the move finishes, onComplete clears and hides the object and frees it, so isAvailable
 * reports it as reusable.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RYCandyTrail : MonoBehaviour
{
    public bool mIsInUse;
    public TrailRenderer mTail;

    public int ORRRRR = 40;

    public bool isAvailable()
    {
        return !mIsInUse;
    }

    public void startAnimation(List<Vector3> positions, float time)
    {
        // The positions list needs at least one point, because the first point is read before the
        // path starts.
        gameObject.transform.position = positions[0];
        // The trail time stays 0 while the object jumps to its start point, so no streak is drawn
        // from its old place; SetTrailTime sets it to 0.5 seconds after 0.05 seconds.
        mTail.time = 0;
        mTail.Clear();
        gameObject.SetActive(true);
        mTail.sortingOrder = ORRRRR;
        mIsInUse = true;
        StartCoroutine(SetTrailTime());
        gameObject.transform.DOPath(positions.ToArray(), time) // the second parameter decides the speed of the candy
            .SetEase(Ease.Linear)
            .SetSpeedBased()
            .OnComplete(() => { onComplete(); });
    }

    private void onComplete()
    {
        mTail.Clear();
        mIsInUse = false;
        mTail.time = 0;
        gameObject.SetActive(false);
        // A zero scale leaves the object invisible until the next use.
        gameObject.transform.localScale = Vector3.zero;
    }

    private IEnumerator SetTrailTime()
    {
        yield return new WaitForSeconds(0.05f);
        mTail.time = 0.5f;
    }
}
