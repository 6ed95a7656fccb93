/*
 * Plain data holder that pairs a chef id with its unlocked state, ring sprite and special flag,
 * all set in the constructor.
 */
using UnityEngine;

public class SameIngredientData
{
    public int chefId;
    public bool isUnlock;
    public Sprite ringSprite;
    public bool isSpecialChef;

    public SameIngredientData(int id, bool state, Sprite RingSprite, bool isSpecial)
    {
        chefId = id;
        isUnlock = state;
        ringSprite = RingSprite;
        isSpecialChef = isSpecial;
    }
}
