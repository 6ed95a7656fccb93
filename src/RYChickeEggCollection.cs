using Almevia;
using UnityEngine;

/// <summary>
/// Pooled effect for one collected stationary chicken egg: the cupcake counter blocker's flight,
/// updating the chicken egg goals.
/// </summary>
public class RYChickeEggCollection : RYCupCakeCollection
{
	public void startAnimation(Vector3 pos, IngredientBlockers blocker)
	{
		startAnimation(pos, blocker, default(IngredientsType), null);
	}

	protected override void updateGoalsPanel()
	{
		RYGamePlayer.SharedInstance().updateChickenEggBlockerGoalsPanel();
	}
}
