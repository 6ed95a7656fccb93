using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// The recipes, read from the recipe_details configuration file: { "&lt;recipe id&gt;": {
/// "recipe_type", "recipe_name", "recipe_skin_name", "recipe_idle_anim_name", ...,
/// "set_up_pose" } }, the keys as RYConfigManager.KeyOf gives them for RecipeParam. Always reads
/// the current file.
/// </summary>
public class RYRecipeDetailManager
{
	private static RYRecipeDetailManager mGlobalRef;

	public static RYRecipeDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYRecipeDetailManager();
		}
		return mGlobalRef;
	}

	private Dictionary<string, object> Recipe(int inRecipeId)
	{
		return RYConfigManager.Get(RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eRecipeDetails), inRecipeId.ToString()) as Dictionary<string, object>;
	}

	/// <summary>
	/// The recipe's raw value for inParam; null when the recipe or the value is absent.
	/// </summary>
	public object GetRecipeDataFromParam(int inRecipeId, RecipeParam inParam)
	{
		return RYConfigManager.Get(Recipe(inRecipeId), RYConfigManager.KeyOf(inParam));
	}

	/// <summary>
	/// Whether the recipe's spine holds its set-up pose between animations ("set_up_pose").
	/// </summary>
	public bool shouldSetUpPose(int inRecipeId)
	{
		return Convert.ToBoolean(RYConfigManager.Get(Recipe(inRecipeId), "set_up_pose") ?? false);
	}

	/// <summary>
	/// The recipe types of the current level's recipes, each once, in level order.
	/// </summary>
	public List<RecipeType> GetCurrentLevelRecipies()
	{
		List<RecipeType> types = new List<RecipeType>();
		List<int> recipeIds = RYGamePlayer.SharedInstance().GetAllRecipesIDsOfCurrentLevel();
		if (recipeIds != null)
		{
			foreach (int id in recipeIds)
			{
				RecipeType type = (RecipeType)Convert.ToInt32(GetRecipeDataFromParam(id, RecipeParam.eRecipeType));
				if (!types.Contains(type))
					types.Add(type);
			}
		}
		return types;
	}
}
