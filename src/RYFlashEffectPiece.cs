using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled flash effect that frees itself 1s after starting.
/// </summary>
public class RYFlashEffectPiece : MonoBehaviour
{
    private bool isInUse;
    public ParticleSystem m_partSystem;

    //determine whether a particular piece is in use or not
    public bool isAvailable()
    {
        return !isInUse;
    }

    //hide the piece once the effect is done
    IEnumerator animationDone()
    {
        // The piece is hidden after a fixed 1s whatever the particle system's length.
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
        isInUse = false;
    }

    //play the flash effect
    public void StartAnimation(Vector3 srcPos)
    {
        isInUse = true;
        gameObject.transform.position = srcPos;
        // Set on every start so a reused piece always plays at the same size.
        gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.SetActive(true);
        m_partSystem.Play();
        StartCoroutine(animationDone());
    }

}
