/*
 * Runs a reusable collection effect: Animate marks the instance in use, moves it to the given
 * position, restores its scale, stores the blocker and hands off to the subclass's
 * OnStartAnimation. Finish then hides it by zero scale, kills any spin tweens, stops its particles
 * and marks it free again.
 */
using UnityEngine;
using DG.Tweening;
using Almevia;


public abstract class RYCollectionBaseClass : MonoBehaviour
{
    private bool mIsInUse;
    private string mAniamtionName;

    [SerializeField]
    protected cellSpinAnimationModel m_cellSpin;
    [SerializeField]
    protected ParticleSystem m_ParticleSystem;
    [SerializeField]
    protected Renderer m_renderer;

    protected IngredientBlockers m_blocker;

    protected abstract void OnStartAnimation(IngredientBlockers blocker);

    protected abstract string GetAnimationName();
    protected abstract string GetSkinName();


    public void Animate(IngredientBlockers blocker, Vector3 pos)
    {
        mIsInUse = true;
        transform.position = pos;
        m_blocker = blocker;

        // Full scale must be restored here because Finish leaves the object at zero scale.
        transform.localScale = Vector3.one;

        OnStartAnimation(blocker);
    }

    /// <summary>
    /// Callers can check this before reusing the instance; Animate sets it and Finish clears it.
    /// </summary>
    public bool IsInUse { get { return mIsInUse; } }

    public void Finish()
    {
        // Zero scale hides the effect while its GameObject stays active.
        gameObject.transform.localScale = Vector3.zero;

        if (m_cellSpin != null)
        {
            m_cellSpin.transform.DOKill();
        }
        if (m_ParticleSystem != null)
        {
            m_ParticleSystem.Stop();
        }
        mIsInUse = false;
    }

}
