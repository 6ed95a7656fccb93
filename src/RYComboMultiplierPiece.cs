using UnityEngine;
using TMPro;
using DG.Tweening;

/// <summary>
/// Pooled popup that floats a "+Nx" combo text up from a cell and fades it out; isAvailable tells
/// the pool whether it can be reused.
/// </summary>
public class RYComboMultiplierPiece : MonoBehaviour
{

    private bool isInUse;
    [SerializeField] private TextMeshPro mComboText;
    [SerializeField] private MeshRenderer mRenderer ;

    //determine whether a particular piece is in use or not
    public bool isAvailable()
    {
        return !isInUse;
    }

    //finish the animation when the tween is complete
    void onAnimComplete()
    {
        animationDone();
    }

    //set the visibilty conditions when she animation is complete
    void animationDone()
    {
        gameObject.SetActive(false);
        isInUse = false;
    }

    private void updateAlpha (float val)
    {
        //textmesh is of type TextMeshPro
        Color c = mComboText.color;
        c.a = val;
        mComboText.color = c ;
    }

    //icons start moving from the cell (to be passed)
    public void StartAnimation(Vector3 srcPos, Vector3 destPos, float comboCount, Color inColor)
    {
        mComboText.outlineColor = inColor;
        Color c = mComboText.color;
        c.a = 1f;
        mComboText.color = c;
        isInUse = true;
        // Clears any iTween left on a reused piece before the new animation starts.
        iTween.Stop(gameObject);
        mComboText.text = "+" + comboCount + "x";
        mRenderer.sortingOrder = 22;
        gameObject.transform.position = srcPos;
        gameObject.SetActive(true);
        Vector3 pos = srcPos;
        // Rises 0.6 units in total over 2s.
        pos.y += 0.4f;
        pos.y += 0.2f;
        Tweener t = transform.DOMove(pos, 2f);
        t.SetEase(Ease.OutExpo);
        Tweener t1 = DOTween.To(updateAlpha, 1, 0f, 2f);
        // Text holds fully opaque for 0.5s, then fades over 2s; the piece returns to the pool only
        // after the fade, 2.5s in.
        t1.SetDelay(0.5f);
        t1.OnComplete(onAnimComplete);
    }

}
