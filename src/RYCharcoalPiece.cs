/*
 * Plays a charcoal piece's flight from one point to another as a reusable pooled object.
 * startAnimation sets the flying skeleton animation, marks the piece in use, spawns a trail copy
 * and tweens both along the same three-point curve. When the tween ends, onComplete plays the
 * particle burst and reports true to the caller's callback. Then, 0.3 seconds later, it frees the
 * piece, hides it and destroys the trail.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RYCharcoalPiece : RYSpineAnimationModel
{
    /// <summary>
    /// isAvailable returns the inverse of this flag, which stays true from startAnimation until 0.3
    /// seconds after the flight ends.
    /// </summary>
    bool isInUse = false;
    public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField]
    ParticleSystem partSys;
    System.Action<bool> mCompleteCallback;
    [SerializeField]
    GameObject TrailParitcal;
    GameObject trailEffect;
    public bool isAvailable()
    {
        return !isInUse;
    }

    private void OnEnable()
    {
        try
        {
            AnimationModel = GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset;
        }
        catch
        {

        }
    }
    public void startAnimation(Vector3 source, Vector3 destination, float time, System.Action<bool> callback)
    {
        trailEffect = GameObject.Instantiate(TrailParitcal, source, TrailParitcal.transform.rotation);
        var cacheModel = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(Almevia.IngredientBlockers.eCharcoal);
        gameObject.SetActive(true);
        m_cellSpinModel.setSkeletonAsset(cacheModel);
        string animationName = "flying";
        m_cellSpinModel.playAnimation(animationName, true);

        mCompleteCallback = callback;
        isInUse = true;

        Vector3[] path = new Vector3[3];

        path[0] = source;
        path[2] = destination;
        // The middle point starts halfway between the ends and is raised one unit above the higher
        // end, so from (0,0) to (4,2) it becomes (2,3) and the path arcs.
        path[1] = (path[0] + path[2]) / 2f;
        float up = 0;
        if (path[0].y > path[2].y)
            up = path[0].y;
        else
            up = path[2].y;

        up = up + 1;

        path[1].y = up;
        gameObject.transform.DOPath(path, time, PathType.CatmullRom).OnComplete(onComplete);
        trailEffect.transform.DOPath(path, time, PathType.CatmullRom);
    }

    void onComplete()
    {
        partSys.Play();
        if (mCompleteCallback != null)
        {
            mCompleteCallback(true);
        }
        StartCoroutine(waitAndDisable());
    }
    IEnumerator waitAndDisable()
    {
        yield return new WaitForSeconds(0.3f);
        isInUse = false;
        gameObject.SetActive(false);
        Destroy(trailEffect);
        transform.position = Vector3.zero;
    }
}
