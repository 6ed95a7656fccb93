using UnityEngine;
using Almevia;
using System;
using Spine;

/// <summary>
/// Ry spatula.
/// </summary>
public class RYSpatula : RYSpineAnimationModel
{

    /// <summary>
    /// Is in use?.
    /// </summary>
    private bool m_IsInUse;

    /// <summary>
    /// The cell spin model.
    /// </summary>
    public cellSpinAnimationModel m_cellSpinModel = null;


    [SerializeField] Renderer m_renderer = null;
    Action m_callback = null;

    /// <summary>
    /// check if spatula is not in use.
    /// </summary>
    public bool isAvailable()
    {
        return !m_IsInUse;
    }

    void OnEnable()
    {
        try
        {
            // Left empty when there is no SkeletonAnimation, because the exception is swallowed.
            this.AnimationModel = this.GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset;
        }
        catch
        {
        }
    }

    /// <summary>
    /// call backon animation complete.
    /// </summary>
    void onAnimationComplete(bool val)
    {
        if(m_callback!=null)
        {
            m_callback();
        }

        // The callback runs before the spatula is freed and hidden, so it can still see the
        // spatula as in use.
        m_IsInUse = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// starts the picking animation.
    /// </summary>
    public void startPickAnimation(Action onComplete)
    {
        this.gameObject.SetActive(true);
        m_IsInUse = true;
        // A fixed sorting order keeps the spatula drawn above other sprites at lower orders.
        m_renderer.sortingOrder = 23;
        m_callback = onComplete;
        PlayAnimation("lifting_c", onAnimationComplete, false, 1f, true, null);
    }
}
