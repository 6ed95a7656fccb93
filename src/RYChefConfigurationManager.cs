using Almevia;

/// <summary>
/// The chefs the tutorials name: Puff is Leo, the chef a chef model shows by default and whose
/// tutorial comes first; Drago is Bob, who hosts the later tutorials.
/// </summary>
public class RYChefConfigurationManager
{
	public enum ChefName
	{
		Puff = ChefType.eLeo,
		Drago = ChefType.eBob
	}
}
