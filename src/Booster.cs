/*
 * Flies a booster icon along a raised arc onto a grid cell and reports back when it lands.
 * boosterFall sets the sprite and an optional "+N" label, marks the object busy, samples a curve
 * from makeSmoothCurve, and tweens along it while rotating. onComplete clears the busy flag that
 * isAvailable reads, passes the cell, the object and the last-one flag to the callback, then hides
 * the object.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RYSubBoosterObjects : MonoBehaviour
{
    [SerializeField] private SpriteRenderer m_spriteRender;
    [SerializeField] private TMPro.TextMeshPro m_boosterStrength;
    [SerializeField] private TrailRenderer mTrailRender;

    Action<RYCell, GameObject, bool> mCompleteCallback;
    RYCell m_cell;
    bool m_isLastOne;
    bool m_isInUse;

    public bool isAvailable()
    {
        return !m_isInUse;
    }

    public void boosterFall(Sprite sprite, Almevia.IngredientBoosters boosterType,int boosterStrength, RYCell cell, bool val,Action<RYCell, GameObject, bool> callback)
    {
        // Only these two booster kinds show a strength. For every other kind the label is hidden,
        // so text from an earlier flight stays out of view.
        if(boosterType == Almevia.IngredientBoosters.e3MovesBooster || boosterType == Almevia.IngredientBoosters.eExtraMatchBooster)
        {
            m_boosterStrength.text = string.Format("+{0}",boosterStrength);
            m_boosterStrength.gameObject.SetActive(true);

        }
        else
        {
            m_boosterStrength.gameObject.SetActive(false);
        }

        m_spriteRender.sprite = sprite;
        m_isInUse = true;
        gameObject.SetActive(true);
        mTrailRender.sortingOrder = 80;
        mCompleteCallback = callback;
        m_cell = cell;
        m_isLastOne = val;
        List<Vector3> points = new List<Vector3>();
        Vector3 endPosition = cell.transform.position;
        points.Add(transform.position);
        // The control point sits halfway across in x and 0.7 units above the start's y, which bows
        // the path upward before it drops onto the cell.
        Vector3 centerPosition = new Vector3((points[0].x + endPosition.x)/2,points[0].y + 0.7f , endPosition.z);
        points.Add(centerPosition);
        points.Add(endPosition);
        // Stops any tween still running on this transform, so a reused object doesn't follow two
        // paths at once.
        transform.DOKill();
        Vector3[] pathCurve = makeSmoothCurve(points,8);
        gameObject.SetActive(true);

        float speed = 0.25f;
        transform.DOPath(pathCurve, speed, PathType.CatmullRom).SetEase(Ease.OutExpo).OnComplete(onComplete);
        transform.DORotate(new Vector3(0,0,720),speed,RotateMode.Fast).SetRelative();
    }

    /// <summary>
    /// Evaluates the Bezier curve defined by the given points through repeated linear interpolation
    /// (De Casteljau). With 3 points and smoothness 8, curvedLength is 3*8-1 = 23, and the loop
    /// yields 24 samples at t = 0, 1/23, ... 1; the first and last equal the input ends. The list
    /// needs at least one point, and with exactly one, every sample equals it.
    /// </summary>
    public Vector3[] makeSmoothCurve(List<Vector3> arrayToCurve, float smoothness) {
         
        List<Vector3> points;
        List<Vector3> curvedPoints;
        int pointsLength = 0;
        int curvedLength = 0;
     
        if(smoothness < 1.0f) smoothness = 1.0f;
     
        pointsLength = arrayToCurve.Count;
     
        curvedLength = (pointsLength*Mathf.RoundToInt(smoothness))-1;
        curvedPoints = new List<Vector3>(curvedLength);
     
        float t = 0.0f;
        for(int pointInTimeOnCurve = 0;pointInTimeOnCurve < curvedLength+1;pointInTimeOnCurve++) {
            t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);
     
            points = new List<Vector3>(arrayToCurve);
     
            for(int j = pointsLength-1; j > 0; j--) {
                for(int i = 0; i < j; i++) {
                    points[i] = (1-t)*points[i] + t*points[i+1];
                }
            }
     
            curvedPoints.Add(points[0]);
        }
     
        return(curvedPoints.ToArray());
    }

    private void onComplete()
    {
        m_isInUse = false;
        if (mCompleteCallback != null)
        {
            m_isInUse = false;
            mCompleteCallback(m_cell,gameObject,m_isLastOne);
            gameObject.SetActive(false);
        }
    }

}
