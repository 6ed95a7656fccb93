using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYIceCubeEffect : MonoBehaviour
{
    bool isInUse;

    [SerializeField] ParticleSystem m_partSystem; //1

    /// <summary>
    /// The pool may reuse this only after the 2 s deactivation has run.
    /// </summary>
    public bool isAvailable() //to check whether the effect is active or not
    {
        return (!isInUse);
    } //GET

    public void startAnimation()
    {
        isInUse = true; //mark the effect occupied
        gameObject.SetActive(true); //activate the object
        m_partSystem.Play(true); //play the 1-particle
        StartCoroutine(waitAndDeactive()); //delayed deactivation
    }

    IEnumerator waitAndDeactive()
    {
        // The effect stays occupied for exactly 2 s after each start.
        yield return new WaitForSeconds(2.0f);

        isInUse = false; //mark the effect free.
        m_partSystem.Stop(true); //stop the 1-particle
        gameObject.SetActive(false); //deactivate the object
    }
}
