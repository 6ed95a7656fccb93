/*
 * Holds one chef's identity, level, booster, ingredient and booster range as read-only properties.
 * After construction only UpdateChefAfterInGameUpgrad changes anything, and it replaces just the
 * level and the range.
 */
using UnityEngine;

public class RYChefCard
{
    /// <summary>
    /// Copies every argument into its field unchanged, with no checks, so the level and range are
    /// whatever the caller passes.
    /// </summary>
    public RYChefCard(int id, string chefName, int level, Almevia.IngredientBoosters booster, Almevia.IngredientsType inType,int boosterRange)
    {
        m_boosterRange = boosterRange;
        m_chefName = chefName;
        m_chefLevel = level;
        m_chefBooster = booster;
        m_chefId = id;
        m_chefIngredient = inType;
    }

    //update chef card after increse level
    public void UpdateChefAfterInGameUpgrad(int level,int boosterRange)
    {
        // Both values are replaced as given, not added to the old ones, so the caller must pass
        // the new totals.
        m_boosterRange = boosterRange;
        m_chefLevel = level;
    }
    public string CHEF_NAME
    {
        get
        {
            return m_chefName;
        }
    }

    public int BOOSTER_RANGE
    {
        get
        {
            return m_boosterRange;
        }
    }

    public int CHEF_LEVEL
    {
        get
        {
            return m_chefLevel;
        }
    }
    public int CHEF_ID
    {
        get
        {
            return m_chefId;
        }
    }
    public Almevia.IngredientBoosters CHEF_BOOSTER
    {
        get
        {
            return m_chefBooster;
        }
    }
    public Almevia.IngredientsType CHEF_INGREDIENT
    {
        get
        {
            return m_chefIngredient;
        }
    }
    private int m_chefLevel;
    private string m_chefName;
    private Almevia.IngredientBoosters m_chefBooster;
    private Almevia.IngredientsType m_chefIngredient;
    private int m_boosterRange;
    private int m_chefId;
}
