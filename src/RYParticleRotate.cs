/*
 * On enable, clears running tweens and spins the object -360 degrees about z over five seconds. It
 * does this once, or endlessly at constant speed when mShouldRepeat is set.
 */
using DG.Tweening;
using UnityEngine;

public class RYParticleRotate : MonoBehaviour {

    [SerializeField]
    bool mShouldRepeat = false;

    private void OnEnable()
    {
        transform.DOKill();
        if (!mShouldRepeat)
        {
            transform.DORotate(new Vector3(0, 0, -360), 5, RotateMode.Fast).SetRelative(true).SetLoops(1);
        }
        else
        {
            transform.DORotate(new Vector3(0, 0, -360), 5, RotateMode.FastBeyond360).SetRelative(true).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
        }
        
    }
}
