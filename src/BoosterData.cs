/*
 * Holds a serializable booster index and range; the third constructor stores an IngredientBoosters
 * value as its integer, so both constructor forms fill the same field.
 */
using System;
using Almevia;
using UnityEngine;

[Serializable]
public class BoosterData
{
    [SerializeField]
    public int m_boosterIndex;
    [SerializeField]
    public int m_boosterRange;

    public BoosterData()
    {
        m_boosterIndex = 0;
        m_boosterRange = 0;
    }
    public BoosterData(int index, int range)
    {
        m_boosterIndex = index;
        m_boosterRange = range;
    }
    public BoosterData(IngredientBoosters type, int range)
    {
        m_boosterIndex = (int)type;
        m_boosterRange = range;
    }
}
