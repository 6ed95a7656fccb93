/*
 * Pooled particle burst. StartAnimation places it at a world position at 0.2 scale and plays it;
 * after one second it hides itself and isAvailable reports it free again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RYMultipleIngredientBoosterEffect : MonoBehaviour {

    bool isInUse;

    public ParticleSystem m_partSystem;

    public bool isAvailable()
    {
        return !isInUse;
    }

    IEnumerator animationDone()
    {
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
        isInUse = false;
    }

    public void StartAnimation(Vector3 srcPos)
    {
        isInUse = true;
        gameObject.transform.position = srcPos;
        gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.SetActive(true);
        m_partSystem.Play();

        StartCoroutine(animationDone());

    }
}
