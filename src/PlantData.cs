/*
 * Holds serializable settings for a plant that spawns ingredients: its strength, its spawn count,
 * its ingredient type and whether it has grown up. It also stores the two proportions used to pick
 * what grows after its turns, together with the blocker, strength and fruit count for each
 * outcome. getTotalProportions sums those two proportions.
 */
using Almevia;
using UnityEngine;

[System.Serializable]
public class PlantData
{
    [SerializeField]
    public int m_totalStrength;
	[SerializeField]
	public int m_totalTomatoToSpawn;
    [SerializeField]
    public bool m_grownUp;
    [SerializeField]
    public IngredientsType m_ingredientType;
    // A pumpkin patch grows, after its turns, either its ingredient or its blocker ingredient, in
    // these proportions, each with its blocker, strength and fruit count.
    public int m_ingredientProportion;
    public int m_blockerIngredientProportion;
    public IngredientBlockers m_ingredientTypeAfterTurns;
    public int m_totalStrengthAfterTurns;
    public IngredientsType m_blockerIngredientType;
    public IngredientBlockers m_blockerIngredientTypeAfterTurns;
    public int m_blockerTotalStrengthAfterTurns;
    public int m_blockerTotalFruitToSpawnAfterTurns;

    /// <summary>
    /// Adds the two proportions, so 3 and 1 give 4; when neither proportion is set, the result is
    /// 0.
    /// </summary>
    public int getTotalProportions()
    {
        return m_ingredientProportion + m_blockerIngredientProportion;
    }
    public PlantData(PlantData data)
    {
        m_totalStrength = data.m_totalStrength;
		m_totalTomatoToSpawn = data.m_totalTomatoToSpawn;
        m_ingredientType = data.m_ingredientType;
        m_grownUp = data.m_grownUp;
    }
    /// <summary>
    /// The growth flag defaults to false, so a plant built this way starts ungrown unless a caller
    /// says otherwise.
    /// </summary>
    public PlantData(IngredientsType type, int str, int spawnCount, bool isGrownUp = false)
    {
        m_totalStrength = str;
        m_totalTomatoToSpawn = spawnCount;
        m_ingredientType = type;
        m_grownUp = isGrownUp;
    }
    /// <summary>
    /// The defaults give a fruit plant of strength 2 that spawns three tomatoes and has not grown
    /// up.
    /// </summary>
    public PlantData()
    {
        m_totalStrength = 2;
        m_totalTomatoToSpawn = 3;
        m_ingredientType = IngredientsType.eFruits;
        m_grownUp = false;
    }
}
