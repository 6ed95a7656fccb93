using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYHudEffect : MonoBehaviour
{
    private bool isInUse;
    private RYGamePlayScreen m_screen;
    public ParticleSystem m_partSystem; //1
    public ParticleSystem m_godRay; //1

    /// <summary>
    /// Pool check. The effect can only be reused after its 2 s run ends or the left panel hides it.
    /// </summary>
    public bool isAvailable() //to check whether the effect is active or not
    {
        return (!isInUse);
    } //GET

    private Color getColorByType(IngredientsType type)
    {
        Color col = Color.white;
       return col;
    }

    public void Update()
    {
        //When the left panel is hidden, the effect stops.
        if (isInUse && gameObject.activeSelf && m_screen != null && !m_screen.getLeftPanelVisibility())
        {
            StopCoroutine(waitAndDeactive());
            isInUse = false;
            m_partSystem.Stop(true);
            m_godRay.gameObject.SetActive(false);
            m_godRay.Stop(true);
            gameObject.SetActive(false);
        }
    }

    public void startAnimation(Vector3 pos, IngredientsType type, bool isGoalComplete)
    {
        // A failed lookup is swallowed, and m_screen keeps its earlier value, which may be null.
        try
        {
            m_screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        }
        catch
        {
        }

        isInUse = true; //mark the effect occupied
        gameObject.transform.position = pos; //set the position
        var main = m_partSystem.main;
        // getColorByType currently always gives white, whatever the type.
        main.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));

        gameObject.SetActive(true); //activate the object
        m_partSystem.Play(true); //play the 1-particle
        // The god ray plays only for a completed goal. Otherwise it stays inactive.
        if (isGoalComplete)
        {
            m_godRay.gameObject.SetActive(true);
            m_godRay.Play(true);
        }

        StartCoroutine(waitAndDeactive()); //delayed deactivation
    }

    private IEnumerator waitAndDeactive()
    {
        // The effect is held as in use for a fixed 2 s, whatever the particle length.
        yield return new WaitForSeconds(2f);

        isInUse = false; //mark the effect free.
        m_partSystem.Stop(true); //stop the 1-particle
        m_godRay.gameObject.SetActive(false);
        m_godRay.Stop(true);
        gameObject.SetActive(false); //deactivate the object
    }
}
