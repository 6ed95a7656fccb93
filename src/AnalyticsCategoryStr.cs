/// <summary>
/// Where an analytics event comes from, as the events name it.
/// </summary>
public static class AnalyticsCategoryStr
{
	public const string endGame = "end_game";
}
