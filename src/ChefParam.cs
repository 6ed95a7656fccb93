/// <summary>
/// Indexes the chef data parameters, numbered 0 to 19. They cover identity, unlock and upgrade
/// levels, booster settings, hit points, texts, cards, group type and purchase cost.
/// </summary>
public enum ChefParam
{
	eIngredientType = 0,
	eChefName = 1,
	eChefID = 2,
	eChefUnlockLevel = 3,
	eChefUpgradeLevels = 4,
	eChefCurrencyValue = 5,
	eBoosterType = 6,
	eBoosterRange = 7,
	eBoosterTriggerCount = 8,
	eChefHitPoint = 9,
	eChefOneLiner = 10,
	eChefCards = 11,
	eChefDesc = 12,
	eChefThrushHold = 13,
	eChefSpecialType = 14,
	eChefPurchaseLevel = 15,
	eChefGroupType = 16,
	ePurchaseCost = 17,
	eSpecialBoosterRange = 18,
	eChefAvailableLevel = 19,
}
