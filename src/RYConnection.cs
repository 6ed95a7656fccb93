using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Pooled piece with the same in-use flag as the other pooled effects; StartAnimation does nothing,
/// so the flag stays false.
/// </summary>
public class RYConnection : MonoBehaviour
{
    private bool isInUse;
    [SerializeField] private TextMeshPro mComboText;

    //determine whether a particular piece is in use or not
    public bool isAvailable()
    {
        return !isInUse;
    }

    //finish the animation
    private void onAnimComplete()
    {
        animationDone();
    }

    //set the visibilty conditions when she animation is complete
    private void animationDone()
    {
        gameObject.SetActive(false);
        isInUse = false;
    }

    public void StartAnimation(Vector3 pos1, Vector3 pos2, Almevia.Positions p)
    {
    }
}
