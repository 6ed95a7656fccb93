using Almevia;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ry spiral effect.
/// </summary>
public class RYSpiralEffect : MonoBehaviour
{
    /// <summary>
    /// The m_is in use.
    /// </summary>
    bool m_isInUse = false;

    /// <summary>
    /// The m particle tail.
    /// </summary>
    [SerializeField] ParticleSystem mParticleTail = null;

    /// <summary>
    /// The m particle main.
    /// </summary>
    [SerializeField] ParticleSystem mParticleMain = null;

    /// <summary>
    /// The callback.
    /// </summary>
    Action m_callback = null;

    /// <summary>
    /// is available..
    /// </summary>
    public bool isAvailable()
    {
        return !m_isInUse;
    }


    /// <summary>
    /// gets color on type based.
    /// </summary>
    Color getColorByType(IngredientsType type)
    {
      var color = Color.white;

      switch(type)
      {
        case IngredientsType.eMeat:
          // These components are in the 0–1 range: 245/255 is about 0.96.
          color = new Color((245f/255f), (115f/255f), (136f/255f));
        break;

        case IngredientsType.eFruits:
          color = Color.red;
        break;

        case IngredientsType.eMilkProducts:
          color = Color.yellow;
        break;
        
        case IngredientsType.eSpices:
          color = new Color((190f/255f), (92f/255f), (47f/255f));
        break;

        case IngredientsType.eVeggies:
          color =  new Color((65f/255f), (142f/255f), (27f/255f));
        break;
      }

      return color;
    }

    /// <summary>
    /// Starts the effect.
    /// </summary>
    public void StartEffect(Vector3 pos, IngredientsType  convToIngType,Action callcak = null)
    {
        m_callback = callcak;
        m_isInUse = true;
        gameObject.transform.position = pos;
        this.gameObject.SetActive(true);

        // Only mParticleMain is played; the tail picks up its color but is expected to play as
        // part of the main system.
        var mainTail = mParticleTail.main;
        mainTail.startColor = new ParticleSystem.MinMaxGradient(getColorByType(convToIngType));

        var mainPartciel = mParticleMain.main;
        mainPartciel.startColor = new ParticleSystem.MinMaxGradient(getColorByType(convToIngType));

        mParticleMain.Play();

        StartCoroutine(waitAndDisable());
    }

    /// <summary>
    /// disable on animation complete.
    /// </summary>
    IEnumerator waitAndDisable()
    {
        // Waits a shared constant yield object before running the callback and freeing the effect.
        yield return RYConstants.kPointFourSeconds;

        if(m_callback!=null)
        {
            m_callback();
        }

        this.gameObject.SetActive(false);
        // Play(false) restarts only the main system, without its children, after the object is
        // disabled.
        mParticleMain.Play(false);
        m_isInUse = false;
    }
}
