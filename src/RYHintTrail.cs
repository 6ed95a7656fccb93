/*
 * Shows a looping hint path: AnimateHintTrail adds midpoints to the given points, turns them into
 * one sampled Bézier curve and moves a TrailRenderer along it while a dot sprite fades out. When a
 * pass ends, the path is reversed and the waitAndRepeat coroutine pauses before running the next
 * pass, so the trail sweeps back and forth until StopTrailAnimation is called. Each pass begins
 * with StopTrailAnimation, which kills tweens, stops the coroutine and particles, and hides the
 * trail.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine;
using Random = UnityEngine.Random;

public class RYHintTrail : MonoBehaviour
{
    #region Variables

    [SerializeField] private TrailRenderer mTrail;
    [SerializeField] private ParticleSystem mParticelSystem;
    [SerializeField] private SpriteRenderer mDotSprite;
    [SerializeField] private int SortingLayer = 333;
    [SerializeField] private float mTime = 0.1f;
    private float divider = 4;
    private Vector3[] mPath;
    private bool mReverse = true;

    #endregion Variables

    private void Start()
    {
    }

    private void AnimateAlpha(float time)
    {
        // Killing the running fade first keeps an older tween from undoing the reset to full
        // alpha; InExpo keeps the dot nearly opaque until close to the end.
        mDotSprite.DOKill();
        var color = mDotSprite.color;
        color.a = 1;
        mDotSprite.color = color;
        mDotSprite.DOFade(0, time).SetEase(Ease.InExpo);
    }

    public void AnimateHintTrail(List<Vector3> pos)
    {
        mTrail.Clear();
        // Adding midpoints twice turns n points into 4n-3, so 3 points become 5 and then 9 control
        // points; with fewer than two points the trail is only cleared and nothing animates.
        if (pos != null && pos.Count > 1)
        {
            var tempList = new List<Vector3>();
            for (var i = 0; i < pos.Count - 1; i++)
            {
                tempList.Add(pos[i]);
                var midPos = (pos[i] + pos[i + 1]) / 2;
                tempList.Add(midPos);
            }

            tempList.Add(pos[pos.Count - 1]);

            var tempList2 = new List<Vector3>();
            for (var i = 0; i < tempList.Count - 1; i++)
            {
                tempList2.Add(tempList[i]);
                var midPos = (tempList[i] + tempList[i + 1]) / 2;
                tempList2.Add(midPos);
            }

            tempList2.Add(tempList[tempList.Count - 1]);

            mPath = makeSmoothCurve(tempList2, 1);
            animateTrail();
        }
    }

    public void StopTrailAnimation()
    {
        // Stopping by name works because moveCompleted starts the coroutine with the same string.
        StopCoroutine("waitAndRepeat");
        mParticelSystem.Stop(true);
        mTrail.transform.DOKill();
        mTrail.Clear();
        mTrail.gameObject.SetActive(false);
    }

    public Vector3[] makeSmoothCurve(List<Vector3> arrayToCurve, float smoothness)
    {
        var pointsList = arrayToCurve.Count;

        if (smoothness < 1.0f)
        {
            smoothness = 1.0f;
        }

        var pointsList2 = pointsList;

        var pointsList3 = pointsList2 * Mathf.RoundToInt(smoothness) - 1;

        var curvedPoints = new List<Vector3>(pointsList3);

        float t = 0;

        for (var pointInTimeOnCurve = 0; pointInTimeOnCurve < pointsList3 + 1; pointInTimeOnCurve++)
        {
            // t = k / N, so 9 points with smoothness 1 (N = 8) are sampled at t = 0, 0.125, … 1 by
            // repeated lerping, which gives 9 points on one Bézier curve from the first input
            // point to the last.
            t = Mathf.InverseLerp(0f, pointsList3, pointInTimeOnCurve);

            var points = new List<Vector3>(arrayToCurve);

            for (var j = pointsList2 - 1; j > 0; j--)
            {
                for (var i = 0; i < j; i++)
                {
                    points[i] = (1 - t) * points[i] + t * points[i + 1];
                }
            }

            curvedPoints.Add(points[0]);
        }

        return curvedPoints.ToArray();
    }

    private void animateTrail()
    {
        StopTrailAnimation();

        mTrail.Clear();

        // Moving the trail to the start before activating it keeps it from drawing a streak from
        // its old position.
        mTrail.transform.position = mPath[0];

        mTrail.gameObject.SetActive(true);

        // With mTime 0.1 and divider 4, a 9-point path is covered in 0.025 × 9 = 0.225 s, while
        // the dot fade below lasts 0.05 × 9 = 0.45 s.
        mTrail.transform.DOPath(mPath, (mTime / divider) * mPath.Length, PathType.CatmullRom, PathMode.TopDown2D)
            .SetEase(Ease.Linear).OnComplete(moveCompleted);

        AnimateAlpha(mTime / 2 * mPath.Length);
    }

    private void moveCompleted()
    {
        if (mReverse)
        {
            // mReverse is never set to false here, so each pass runs opposite to the previous one.
            Array.Reverse(mPath);
        }

        StartCoroutine("waitAndRepeat");
    }

    private IEnumerator waitAndRepeat()
    {
        mTrail.transform.DOKill();
        yield return RYConstants.kPointOneTwoSeconds;

        mParticelSystem.Stop(true);
        yield return RYConstants.kPointEightSeconds;

        yield return RYConstants.kOneSeconds;

        yield return RYConstants.kOneSeconds;

        animateTrail();
    }

    private void Update()
    {
        // The order is written every frame, so any other change to it lasts at most one frame.
        mTrail.sortingOrder = 333;
    }
}
