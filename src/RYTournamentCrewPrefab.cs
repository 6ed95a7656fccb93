/*
 * Unity component whose Inspector-assigned TextMeshPro labels show one tournament crew entry;
 * Initialize writes the crew name and rank into them.
 */
using TMPro;
using UnityEngine;

public class RYTournamentCrewPrefab : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_crewNameText;

    [SerializeField]
    private TextMeshProUGUI m_badgeRankText;

    [SerializeField]
    private TextMeshProUGUI m_playerHelpsText;

    [SerializeField]
    private TextMeshProUGUI m_crewGoldCountText;

    public void Initialize(string inName, int inRank)
    {
        m_crewNameText.text = inName;
        // The rank shows as plain decimal text, so 3 displays as "3" with no ordinal suffix.
        m_badgeRankText.text = inRank.ToString();
    }
}
