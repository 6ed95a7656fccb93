/// <summary>
/// Holds one card's values. The constructor sets them all once, and after that the getters only
/// read them back, so an instance never changes. The current and out-of values are stored as given,
/// with no check that one lies within the other.
/// </summary>
public class CardDetail
{
    private Almevia.SkillCardType m_CardType;
    private int m_CardNameIndex = 0;
    private int m_CurrentValue = 0;
    private int m_OutOfValue = 0;
    private bool m_IsCompleate = false;
    private string m_SkillName;

    /// <summary>
    /// Each argument is stored unchanged, and skillName may be null, in which case GetSkillName
    /// returns null.
    /// </summary>
    public CardDetail(Almevia.SkillCardType cardType, int cardNameIndex, int currentValue, int outOfValue, bool isCompleate, string skillName)
    {
        this.m_CardType = cardType;
        this.m_CardNameIndex = cardNameIndex;
        this.m_CurrentValue = currentValue;
        this.m_OutOfValue = outOfValue;
        this.m_IsCompleate = isCompleate;
        this.m_SkillName = skillName;
    }

    public Almevia.SkillCardType GetCardType()
    {
        return m_CardType;
    }
    public int GetCardNameIndex()
    {
        return m_CardNameIndex;
    }
    public int GetCurrentValue()
    {
        return m_CurrentValue;
    }
    public int GetOutOfValue()
    {
        return m_OutOfValue;
    }
    public bool GetCompleateStatus()
    {
        return m_IsCompleate;
    }
    public string GetSkillName()
    {
        return m_SkillName;
    }

}
