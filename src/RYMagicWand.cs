/*
 * Pooled Spine wand effect. StartMagicWandAnimation marks it busy, jumps it onto the grid
 * manager's position over one second and plays idle. PlayBowlRotateAnimation plays the rotation,
 * and completing it frees and hides the wand.
 */
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class RYMagicWand : RYSpineAnimationModel
{
    [SerializeField]
    private cellSpinAnimationModel m_cellSpinModel;

    [SerializeField]
    private Renderer m_renderer;

    private bool m_IsInUse;

    System.Action m_callback;
    void OnEnable()
    {
        // Any failure here, such as a missing SkeletonAnimation, is swallowed and leaves
        // AnimationModel unchanged.
        try
        {
            AnimationModel = GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        catch { }
    }

    public bool isAvailable()
    {
        return !m_IsInUse;
    }

    void onAnimationComplete(bool val)
    {
        m_IsInUse = false;
        gameObject.SetActive(false);
    }

    public void StartMagicWandAnimation()
    {
        Vector3 targetPos = RYGameSceneManager.SharedInstance().mGridManager.transform.position;

        gameObject.SetActive(true);
        m_IsInUse = true;
        m_renderer.sortingOrder = 16;

        transform.DOJump(targetPos, 1f, 1, 1f);
        PlayAnimation("idle", null);
    }


    public void PlayBowlRotateAnimation()
    {
        PlayAnimation("rotate", onAnimationComplete);
    }
}
