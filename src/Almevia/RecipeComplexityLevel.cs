namespace Almevia
{
	/// <summary>
	/// Complexity of the making aninmtions for the recipes
	/// </summary>
	public enum RecipeComplexityLevel
	{
		eSimple,
		eModerate,
		eComplex
	}
}
