/*
 * Holds the medal Image components of one level-map medal display, as assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class RYLevelMapMedals : MonoBehaviour
{
    public Image[] m_medals;
}
