/// <summary>
/// Pooled effect for one collected candy basket: the cupcake counter blocker's flight, updating the
/// basket goals.
/// </summary>
public class RYBasketCollection : RYCupCakeCollection
{
	protected override void updateGoalsPanel()
	{
		RYGamePlayer.SharedInstance().updateBasketBlockerGoalsPanel();
	}
}
