/*
 * Holds serializable counters for a chocolate eater: how much chocolate it may eat, how much it
 * has eaten so far, and its awake-match counts. Each constructor either copies another instance,
 * sets the fields from arguments, or uses defaults.
 */
using UnityEngine;

[System.Serializable]
public class ChocolateEaterData
{
    [SerializeField]
    public int m_maxChocolateToEat;
	[SerializeField]
	public int m_totalChocolateAteSoFar;
    [SerializeField]
    public int m_awakeMatchCount;
    [SerializeField]
    public int m_AwakeAdjacentMatchLeft;
    [SerializeField]
    public bool m_IsAdjacentMatchMadeInThisTurn;

    public ChocolateEaterData(ChocolateEaterData data)
    {
        m_maxChocolateToEat  = data.m_maxChocolateToEat;
		m_totalChocolateAteSoFar = data.m_totalChocolateAteSoFar;
        m_awakeMatchCount = data.m_awakeMatchCount;
        m_AwakeAdjacentMatchLeft = data.m_AwakeAdjacentMatchLeft;
    }
    /// <summary>
    /// Sets only the chocolate limit and the amount already eaten; both awake counters start at
    /// zero.
    /// </summary>
    public ChocolateEaterData(int str, int max_chocolate, int totalChoclateAte)
    {
        m_maxChocolateToEat = max_chocolate;
		m_totalChocolateAteSoFar = totalChoclateAte;
        m_awakeMatchCount = 0;
        m_AwakeAdjacentMatchLeft = 0;
    }

    /// <summary>
    /// Sets all four counters directly, for example when restoring a saved state.
    /// </summary>
    public ChocolateEaterData(int max_chocolate, int totalChoclateAte, int awake_match_count, int awake_match_count_left)
    {
        m_maxChocolateToEat = max_chocolate;
        m_totalChocolateAteSoFar = totalChoclateAte;
        m_awakeMatchCount = awake_match_count;
        m_AwakeAdjacentMatchLeft = awake_match_count_left;
    }

    /// <summary>
    /// The defaults allow three chocolates, with none eaten yet and both awake counters at zero.
    /// </summary>
    public ChocolateEaterData()
    {
        m_maxChocolateToEat = 3;
        m_totalChocolateAteSoFar = 0;
        m_awakeMatchCount = 0;
        m_AwakeAdjacentMatchLeft = 0;
    }
}
