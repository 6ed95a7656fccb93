/*
 * Holds the settings for spawning one blocker: its id, strength, ingredient type, move-to-jump
 * count, cell limit and noisy flag. The constructor sets every field and read-only properties
 * expose them, so values never change after construction.
 */
using Almevia;
using UnityEngine;

public class ColorEaterSpawnInfo
{
    private IngredientBlockers m_blocker;
    private int m_strength; 
    private IngredientsType m_type;
    /// <summary>
    /// The default of 1 here and on m_maxCells never survives, because the only constructor assigns
    /// both fields.
    /// </summary>
    private int m_moveToJump = 1;
    private int m_maxCells = 1;
    private bool m_noisy;

    public ColorEaterSpawnInfo(IngredientBlockers blck, int strength, IngredientsType type,int move_jump,int max_cells,bool noise)
    {
        m_blocker = blck;
        m_strength = strength;
        m_type = type;
        m_moveToJump = move_jump;
        m_maxCells = max_cells;
        m_noisy = noise;
    }

    public IngredientBlockers BLOCKER_ID
    {
        get{return m_blocker;}
    }

    public IngredientsType INGREDIENT_TYPE
    {
        get { return m_type; }
    }

    public int STRENGTH
    {
        get { return m_strength; }
    }

    /// <summary>
    /// Returns the constructor's max_cells value under the ingredient-named property.
    /// </summary>
    public int MAX_INGREDIENT
    {
        get { return m_maxCells; }
    }
    public int MOVE_TO_JUMP
    {
        get { return m_moveToJump; }
    }

    public bool NOISY
    {
        get { return m_noisy; }
    }
}
