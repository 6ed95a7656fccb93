/*
 * Holds serializable state for a color eater: its jump interval, its blocker behaviour, the moves
 * left before its next blocker update, the ingredients it still has to eat, and whether it is
 * noisy.
 */
using Almevia;
using UnityEngine;

[System.Serializable]
public class ColorEaterData
{
	[SerializeField]
	public int  m_movesToJump;
    [SerializeField]
    public Almevia.BlockerBehaviour m_blockerBehaviour;
    [SerializeField]
	public int m_remainingMovesToBlockerUpdate;
	[SerializeField]
	public int m_remainingIngredientLeftToEat;
    [SerializeField]
    public bool m_isNoisyRat;

    /// <summary>
    /// Copies all five fields from another instance.
    /// </summary>
    public ColorEaterData(ColorEaterData data)
	{
		m_movesToJump  = data.m_movesToJump;
        m_blockerBehaviour = data.m_blockerBehaviour;
		m_remainingMovesToBlockerUpdate = data.m_remainingMovesToBlockerUpdate;
		m_remainingIngredientLeftToEat = data.m_remainingIngredientLeftToEat;
        m_isNoisyRat = data.m_isNoisyRat;
    }
    public ColorEaterData(int movesTojump, BlockerBehaviour behaviour, int remainingMovesToJump, int remainingIngredientLeftToEat, bool isNoisy)
	{
		m_movesToJump = 2;
        m_blockerBehaviour = BlockerBehaviour.eMoveBased;
		m_remainingMovesToBlockerUpdate = remainingMovesToJump;
		m_remainingIngredientLeftToEat = remainingIngredientLeftToEat;
        m_isNoisyRat = isNoisy;
    }
    /// <summary>
    /// The countdown starts equal to the two-move jump interval, so m_remainingMovesToBlockerUpdate
    /// begins at 2 and the eater has two ingredients to eat.
    /// </summary>
    public ColorEaterData()
    {
        m_movesToJump = 2;
        m_blockerBehaviour = BlockerBehaviour.eMoveBased;
        m_remainingMovesToBlockerUpdate = m_movesToJump;
        m_remainingIngredientLeftToEat = 2;
        m_isNoisyRat = false;
    }
}
