/// <summary>
/// Indexes chef box parameters: name, stars, replenish time, free flag, card probabilities, max
/// cards.
/// </summary>
public enum ChefBoxParam
{
	eChefBoxName = 0,
	eChefBoxStarCount = 1,
	eChefBoxReplenishTime = 2,
	eChefBoxIsFree = 3,
	eChefBoxProbabilityCards = 4,
	eChefBoxMaxCards = 5,
}
