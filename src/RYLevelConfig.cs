/*
 * Reads one puzzle level's settings from a dictionary loaded through RYConfigManager and turns
 * them into goals, move and attempt counts, hit points, rewards, spawn rules and trimmed grid
 * layouts. A single shared instance, reached through Instance(), caches one level's dictionary in
 * mLevelDetails together with m_currentLevel. Methods that take a level number reload that cache
 * first when the number differs, while methods without one read whatever level was loaded last, so
 * a level-taking call has to come first. Many getters catch any lookup or conversion failure and
 * fall back to a fixed default. Layouts arrive as flat lists that are filled row by row into fixed
 * 7-by-7 grids, with one extra column or row for sticks, and the public layout getters cut them
 * down to the size given by gridMaxRowCount and gridMaxColumnCount. The player's failed-attempt
 * and replay counts decide, through CanLoadFinalLayout, whether the _final variants of layouts and
 * hit points are used.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;



public class RYLevelConfig : System.IDisposable
{
	public RYLevelConfig() 
	{
	
	}
	
	/// <summary>
	/// Backing field for Instance(); it is created on the first call and is never reset by this
	/// class.
	/// </summary>
	private static RYLevelConfig global_ref;
	/// <summary>
	/// Settings of the level last loaded by updateDetails, keyed by setting name. It is null until
	/// a load succeeds and keeps its old contents when a later load throws.
	/// </summary>
	private Dictionary<string, object> mLevelDetails;
	/// <summary>
	/// Full grid size. Flat layout lists are split into rows of MAX_COL_COUNT cells, so index 10
	/// lands at row 1, column 3.
	/// </summary>
	private const int MAX_ROW_COUNT = 7;
	private const int MAX_COL_COUNT = 7;
	
	/// <summary>
	/// Level number whose settings sit in mLevelDetails. The value -1 means nothing has been loaded
	/// yet, which makes the first level-taking call load.
	/// </summary>
	private int m_currentLevel = -1;
	/// <summary>
	/// Setting names looked up in mLevelDetails by the getters below.
	/// </summary>
	private string kMaxAttemptsKey = "max_attempts";
	private string kStickSkin = "stick_skin";
	private string ingredientTypeKey = "ingredient_type";
	private string ingredientBlockerTypeKey = "blocker_id";
	private string blockerStrengthKey = "blocker_strength";
	private string boosterKey = "booster";
	private string boosterStrengthKey = "booster_level";
	private string collectibleKey = "collectible";
	private string portalTypeKey = "portal_type";
	private string portalIdKey = "portal_id";
	private string dynamicBlockersKey = "dynamic_blockers";
	string kMovesToJump = "move_jump";
	string kMaxCells = "max_cells";
	string kIngredientToSpawn = "ingredient_spawn_count";
	string kMaxChocolateCount = "max_chocolate_count";
	private string gridStyleKey = "grid_style";
	private string customOutOfMovesKey = "custom_out_moves";
	private string outOfMovesConfigKey = "out_of_moves_config";
	
	/// <summary>
	/// Gets the level's file from RYConfigManager and takes the entry named "level_" plus the
	/// number, so level 12 reads "level_12". Any exception, such as a missing entry, is swallowed.
	/// In that case mLevelDetails and m_currentLevel keep their previous values and go on serving
	/// the earlier level. A null file also leaves both unchanged.
	/// </summary>
	private void updateDetails(int inLevel)
	{
		try
		{
			Dictionary<string, object> fileData = RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(inLevel);
			if(fileData != null)
			{
				mLevelDetails = fileData["level_" + inLevel.ToString()] as Dictionary<string, object>;
				m_currentLevel = inLevel;
			}
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Builds the goals in a fixed order: recipes, ingredients, blockers, collectibles, then hidden
	/// objects. Each target entry is a dictionary holding "id" and "count", and every goal is
	/// created with 0 as its last argument.
	/// </summary>
	public List<GoalDetail> GetLevelGoals(int inLevel)
	{
		List<GoalDetail> retVal = new List<GoalDetail>();
		
		// Reloads only when the cached level is not the one asked for. Every level-taking method
		// uses the same guard, so repeated calls for one level reuse the cache.
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		int targetRecipeCount = Instance().GetTargetRecipeCount(inLevel);
		List<int> recipeIds = new List<int>();
		recipeIds = Instance().GetTargetRecipeIds(inLevel);
		bool canShowDummy = Instance().canShowDummyRecipes(inLevel);
		
		// Recipe goals are added only when dummy recipes are off, one goal with count 1 for each
		// id in recipe_visual_order, in that order.
		if(!canShowDummy)
		{
			for(int i = 0; i < recipeIds.Count; i++)
			{
				GoalDetail detail = new GoalDetail(Almevia.GoalType.eRecipe, recipeIds[i], 1, 0);
				retVal.Add(detail);
			}
		}
		
		
		List<object> targetIngredients = Instance().getTargetIngredients(inLevel);
		foreach(object someData in targetIngredients)
		{
			Dictionary<string, object> ingredientData = someData as Dictionary<string, object>;
			retVal.Add(new GoalDetail(Almevia.GoalType.eIngredient, System.Convert.ToInt32(ingredientData["id"]), System.Convert.ToInt32(ingredientData["count"]), 0));
		}

		
		List<object> targetBlockers = Instance().getTargetBlockers(inLevel);
		GridStyle gridStyle = Instance().getCurrentGridStyle();
		foreach(object someData in targetBlockers)
		{
			Dictionary<string, object> blockerData = someData as Dictionary<string, object>;
			// Blocker entries with a count of 0 or less produce no goal.
			if(System.Convert.ToInt32(blockerData["count"]) > 0)
			{
				IngredientBlockers blockerId = (IngredientBlockers)System.Convert.ToInt32(blockerData["id"]);
				// On theme-based grids the configured blocker id is passed through
				// getBlockerIdForTheme, so the goal carries the themed id for this level's theme.
				if(gridStyle == GridStyle.eThemeBased)
				{
					blockerId = getBlockerIdForTheme((IngredientBlockers)System.Convert.ToInt32(blockerData["id"]), getGridThemeForLevel(inLevel));
				}
				retVal.Add(new GoalDetail(Almevia.GoalType.eBlockers, (int)blockerId, System.Convert.ToInt32(blockerData["count"]), 0));
			}
		}
		
		List<object> collectibleGoals = Instance().getTargetCollectible(inLevel);
		foreach(object someData in collectibleGoals)
		{
			Dictionary<string, object> collectibleData = someData as Dictionary<string, object>;
			retVal.Add(new GoalDetail(Almevia.GoalType.eCollectible, System.Convert.ToInt32(collectibleData["id"]), System.Convert.ToInt32(collectibleData["count"]), 0));
		}
		
		List<object> hiddenObjectGoals = Instance().getTargetHiddenObject(inLevel);
		foreach(object someData in hiddenObjectGoals)
		{
			Dictionary<string, object> hiddenObjectData = someData as Dictionary<string, object>;
			retVal.Add(new GoalDetail(Almevia.GoalType.eHiddenObject, System.Convert.ToInt32(hiddenObjectData["id"]), System.Convert.ToInt32(hiddenObjectData["count"]), 0));
		}
		
		
		
		return retVal;
	}
	
	
	/// <summary>
	/// Returns the "level_badges" list as ints. The result is null when the key is missing, the
	/// value is not a list, or the list is empty, because the result list is only created inside
	/// the loop.
	/// </summary>
	public List<int> getBadgeScores()
	{
		List<object> badgeScores = new List<object>();
		try
		{
			badgeScores = mLevelDetails["level_badges"] as List<object>;
		}
		catch
		{
		}
		

		List<int> retVal = null;
		if(badgeScores != null)
		{
			for(int i = 0; i < badgeScores.Count; i++)
			{
				if(retVal == null)
				{
					retVal = new List<int>();
				}
				
				// An entry that fails conversion becomes 0 instead of being dropped, so later
				// scores keep their positions.
				try{
				retVal.Add(System.Convert.ToInt32(badgeScores[i]));}
				catch
				{
					retVal.Add(0);
				}
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Reads stick_skin as a SideBlockerSkin number; a missing or unconvertible value gives eNo.
	/// </summary>
	public SideBlockerSkin getSideBlockerSkin()
	{ 
		SideBlockerSkin skin = SideBlockerSkin.eNo;
		try{
			skin = (SideBlockerSkin)System.Convert.ToInt32(mLevelDetails[kStickSkin]);}
		catch
		{
			skin = SideBlockerSkin.eNo;
		}
		return skin;
	}
	
	/// <summary>
	/// Returns "track_counter", or 1 when the value is missing or cannot be converted.
	/// </summary>
	public int getMoveTrackCounter()
	{
		int count = 1;
		try{
			count = System.Convert.ToInt32(mLevelDetails["track_counter"]);}
		catch
		{
			
		}
		return count; 
	}
	
	/// <summary>
	/// The (bool) unboxing only accepts a stored boolean. A number or a string under
	/// show_dummy_recipes throws, is caught, and the answer stays false.
	/// </summary>
	public bool canShowDummyRecipes(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		bool retVal = false;
		try{
			retVal = (bool)mLevelDetails["show_dummy_recipes"];}
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Same pattern as getMoveTrackCounter, reading "fungus_counter" with a default of 1.
	/// </summary>
	public int getFungusCounter()
	{
		int count = 1;
		try{
			count = System.Convert.ToInt32(mLevelDetails["fungus_counter"]);}
		catch
		{
			
		}
		return count;
	}
	
	/// <summary>
	/// With no loaded level or no "badge_percentages" key, the catch fills in 10, 20 and 30.
	/// </summary>
	public List<int> getBadgePercentages()
	{
		List<object> badgePercentages = new List<object>();
		try{
			badgePercentages = mLevelDetails["badge_percentages"] as List<object>;}
		catch
		{
			badgePercentages.Add(10);
			badgePercentages.Add(20);
			badgePercentages.Add(30);
		}
		
		// When fewer than three entries are configured, 10, 20 and 30 are appended after them, so
		// [15] becomes [15, 10, 20, 30].
		if(badgePercentages == null || badgePercentages.Count < 3)
		{
			badgePercentages.Add(10);
			badgePercentages.Add(20);
			badgePercentages.Add(30);
		}
		
		List<int> retVal = new List<int>();
		
		for(int i = 0;i < badgePercentages.Count; i++)
		{
			retVal.Add(System.Convert.ToInt32(badgePercentages[i]));
		}
		
		return retVal;
	}
	
	/// <summary>
	/// A missing or unconvertible cut_scene_type gives eNone and writes a log line.
	/// </summary>
	public CutSceneType getCutSceneType()
	{
		CutSceneType retVal = CutSceneType.eNone;
		try{
			retVal = (CutSceneType)System.Convert.ToInt32(mLevelDetails["cut_scene_type"]);}
		catch
		{
			RYUtilities.LogText("cut_scene_type key doesnt exist");
		}
		return retVal;
	}
	
	/// <summary>
	/// Defaults to true. Only a stored boolean under cut_scene_skip changes the result; any other
	/// value is caught and logged.
	/// </summary>
	public bool canShowSkipButton()
	{
		bool retVal = true;
		try{
			retVal = (bool)mLevelDetails["cut_scene_skip"];}
		catch
		{
			RYUtilities.LogText("cut_scene_skip key doesnt exist");
		}
		return retVal;
	}
	
	
	/// <summary>
	/// Reads target_goals.target_ingredient. A missing key at either level is caught and gives an
	/// empty list. A value that is present but not a list gives null through the as cast.
	/// </summary>
	public List<object> getTargetIngredients(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		Dictionary<string, object> targetGoals = new Dictionary<string, object>();
		List<object> retVal = new List<object>();
		try{
			targetGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try{
				retVal = targetGoals["target_ingredient"] as List<object>;}
			catch
			{
				
			}
		}
		catch
		{
			
		}
		return retVal;
	}

	
	/// <summary>
	/// Defaults to true. Only a stored boolean under is_repetitive changes the result.
	/// </summary>
	public bool IsTutorialRepetitive()
	{
		bool isRep = true;
		try
		{
			isRep = (bool)mLevelDetails["is_repetitive"];
		}
		catch
		{
		}
		return isRep;
	}
	
	/// <summary>
	/// Same two-level lookup as getTargetIngredients, reading target_goals.target_collectibles.
	/// </summary>
	public List<object> getTargetCollectible(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		Dictionary<string, object> targetGoals = new Dictionary<string, object>();
		List<object> retVal = new List<object>();
		try{
			targetGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try{
				retVal = targetGoals["target_collectibles"] as List<object>;}
			catch
			{
				
			}
		}
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Same two-level lookup as getTargetIngredients, reading target_goals.target_hidden_objects.
	/// </summary>
	public List<object> getTargetHiddenObject(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		Dictionary<string, object> targetGoals = new Dictionary<string, object>();
		List<object> retVal = new List<object>();
		try{
			targetGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try{
				retVal = targetGoals["target_hidden_objects"] as List<object>;}
			catch
			{
				
			}
		}
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Same two-level lookup as getTargetIngredients, reading target_goals.target_blockers.
	/// </summary>
	public List<object> getTargetBlockers(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		Dictionary<string, object> targetGoals = new Dictionary<string, object>();
		List<object> retVal = new List<object>();
		try{
			targetGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try{
				retVal = targetGoals["target_blockers"] as List<object>;}
			catch
			{
			
			}
		}
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Falls back to 10 moves when total_moves is missing or cannot be converted.
	/// </summary>
	public int getMovesCountForLevel(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		int retVal = 10;
		try{
			retVal = System.Convert.ToInt32(mLevelDetails["total_moves"]);}
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Gives 1 extra move once the current level's failed attempts reach the threshold from
	/// getMaxAttemptsForLevelFromConfig, and 0 otherwise. With a threshold of 7, 7 failures give 1
	/// and 6 give 0. The level number comes from RYGamePlayer.CURRENT_LEVEL.
	/// </summary>
	public int getAdditionalMovesAfterAttempts()
	{
		int retVal = 0;
		int currentFailedAttepmts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		
		int maxAttempts = int.MaxValue;
		
		maxAttempts = getMaxAttemptsForLevelFromConfig();
		// -1 in the level's config disables the extra-move rule. The method above never returns
		// -1, because negative values are clamped to 0, so the configured value is checked.
		if(RYConfigManager.SharedInstance().getMaxAttemptsForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false) != -1 && currentFailedAttepmts >= maxAttempts)
		{
			retVal = 1;
		}
		
		return retVal;
		
	}
	
	/// <summary>
	/// Falls back to 3 recipes when total_recipes is missing or cannot be converted.
	/// </summary>
	public int getRecipeCountForLevel(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		int retVal = 3;
		try{
			retVal = System.Convert.ToInt32(mLevelDetails["total_recipes"]);}	
		catch
		{
			
		}
		return retVal;
	}
	
	/// <summary>
	/// Number of hearts needed to start; falls back to 1 when hearts_required is missing or cannot
	/// be converted.
	/// </summary>
	public int getRequiredEnergyCount()
	{
		int requiredEnergyCount = 1;
		try
		{
			requiredEnergyCount = System.Convert.ToInt32(mLevelDetails["hearts_required"]);
		}
		catch
		{
			
		}
		return requiredEnergyCount;
	}

	private bool HasAlreadyCompletedTheLevel()
	{
		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return false;
	}

	/// <summary>
	/// Attempt threshold for the current level. It starts at 10, or at max_attempts when that key
	/// is present, may be capped by a custom limit, has a per-user offset added, and is finally
	/// clamped at 0. Each step is applied in that order.
	/// </summary>
	public int getMaxAttemptsForLevelFromConfig()
	{
		int retVal = 10; 
		
		try{
			retVal = System.Convert.ToInt32(mLevelDetails[kMaxAttemptsKey]);}
		catch
		{
			
		}
		
		// With custom max attempts on, the lower of the config value and the custom value wins, so
		// 8 and 5 give 5.
		if(RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS)
		{
			retVal = RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() >= retVal ? retVal : RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts();
		}
		
		// The user-config offset is added after the custom cap, so it can push the result above
		// the cap: 5 plus an offset of 2 gives 7.
		retVal += RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		
		// Negative totals, such as 5 with an offset of -9, are clamped to 0. CanLoadFinalLayout
		// then reports true for any failed count of 0 or more.
		if(retVal < 0)
		{
			retVal = 0;
		}
		return retVal;
	}
	
	/// <summary>
	/// Uses the replay failure count once the level has been replayed at least once, and the
	/// first-play count otherwise. It reports true when that count has reached the attempt
	/// threshold, so a threshold of 4 with 4 failures gives true. The result switches grid, stick
	/// and hit point lookups to their _final keys.
	/// </summary>
	public bool CanLoadFinalLayout()
	{
		bool retVal = false;
		
		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		int attemptCount = 0;
		if(replayCount > 0)
		{
			attemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		}
		else
		{
			attemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		}
		int maxAttempts = getMaxAttemptsForLevelFromConfig();
		
		if(attemptCount >= maxAttempts)
		{
			retVal = true;
		}
		
		return retVal;
		
	}
	
		
	/// <summary>
	/// Shrinks the out-of-moves limit linearly with the attempt number and rounds up. A threshold
	/// of 9 gives a limit of 3, and attempt 4 gives 3 - 12/9 = 1.67, which becomes 2. At an attempt
	/// equal to the threshold it reaches 0.
	/// </summary>
	private int getOutOfMovesLimitForCurrentAttempt(int attempt)
	{
		int maxAttempts = getMaxAttemptsForLevelFromConfig();
		int outOfMovesLimit = getOutOfMovesLimit();
		
		float retVal = outOfMovesLimit - ((float)(outOfMovesLimit * attempt)/(float)maxAttempts);
		
		int result = 0;

		result = Mathf.CeilToInt(retVal);
		
		return result;
	}

	/// <summary>
	/// A third of the attempt threshold, rounded by Mathf.RoundToInt: 10 gives 3, and 8 gives 2.67,
	/// which becomes 3.
	/// </summary>
	private int getOutOfMovesLimit()
	{
		int outOfMoves = 0;
		int attempts = getMaxAttemptsForLevelFromConfig();
		outOfMoves = Mathf.RoundToInt((float)attempts / 3f);

		return  outOfMoves;
	}
	
	/// <summary>
	/// Falls back to move 1 when candy_start_spawn_move is missing or cannot be converted.
	/// </summary>
	private int getCandySpawnMove()
	{
		int candySpawnMove = 1;
		
		try
		{
			candySpawnMove = System.Convert.ToInt32(mLevelDetails["candy_start_spawn_move"]);
		}
		catch
		{
		}
		
		return candySpawnMove;
	}
	
	/// <summary>
	/// eNone and any missing or unconvertible value both map to eCookingDishes, so this method
	/// never returns eNone.
	/// </summary>
	public Almevia.ContextGoalType GetContextGoalType()
	{
		Almevia.ContextGoalType retVal = Almevia.ContextGoalType.eCookingDishes;
		
		try
		{
			retVal = (Almevia.ContextGoalType)System.Convert.ToInt32(mLevelDetails["context_goal_type"]);
		}
		catch
		{
			retVal = Almevia.ContextGoalType.eCookingDishes;
		}
		if(retVal == Almevia.ContextGoalType.eNone)
		{
			retVal = Almevia.ContextGoalType.eCookingDishes;
		}
		return retVal;
	}
	
	/// <summary>
	/// Falls back to move 1 when item_start_spawn_move is missing or cannot be converted.
	/// </summary>
	private int getItemSpawnMove()
	{
		int itemSpawnMove = 1;
		
		try
		{
			itemSpawnMove = System.Convert.ToInt32(mLevelDetails["item_start_spawn_move"]);
		}
		catch
		{
		}
		return itemSpawnMove;
	}
	
	#region Rewards
	/// <summary>
	/// Lazily creates the shared instance on first use; every later call returns that same object.
	/// </summary>
	public static RYLevelConfig Instance()
	{
       	if (RYLevelConfig.global_ref == null)
		{
			RYLevelConfig.global_ref = new RYLevelConfig();
		}
		return RYLevelConfig.global_ref;
	}
	
	/// <summary>
	/// The "rewards" list holds one count per currency. When the key is missing or nothing is
	/// loaded, the catch supplies {2, 0, 0}.
	/// </summary>
	public int getRewardCountForLevel(int inLevel,Almevia.CurrencyType type)
	{
		int retValue = 2;
		
		if(m_currentLevel == -1  || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}
		
		List<object> rewards = null;
		try{
			rewards = mLevelDetails["rewards"] as List<object>;
		}
		catch
		{
			rewards = new List<object>{2,0,0};
		}
		
		// The currency's enum value minus 21 selects the slot, so value 21 reads slot 0 and 22
		// reads slot 1. A value below 21 or past the end of the list throws
		// ArgumentOutOfRangeException.
		retValue = System.Convert.ToInt32(rewards[(int)type - 21]); 

		return retValue;
		
		
	}
	
	/// <summary>
	/// Returns target_goals.target_recipe_count, or 0 when nothing is loaded or either key is
	/// missing. ContainsKey is used here instead of try/catch, so a value that cannot be converted
	/// still throws.
	/// </summary>
	public int GetTargetRecipeCount(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		int retVal = 0;
		if(mLevelDetails != null)
		{
			Dictionary<string, object> target_goals = mLevelDetails.ContainsKey("target_goals") == true  ? mLevelDetails["target_goals"] as Dictionary<string, object> : null;
			if(target_goals != null)
			{
				retVal = target_goals.ContainsKey("target_recipe_count") == true ? System.Convert.ToInt32(target_goals["target_recipe_count"]) : 0;
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// Collects recipe_id from each entry of recipe_visual_order in list order and skips entries
	/// without one. Convert.ToInt16 limits the ids to the short range and throws OverflowException
	/// beyond it.
	/// </summary>
	public List<int> GetTargetRecipeIds(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		
		List<int> recipeList = new List<int>();
		
		if(mLevelDetails != null)
		{
			List<object> recipeOrder = mLevelDetails.ContainsKey("recipe_visual_order") == true ? mLevelDetails["recipe_visual_order"] as List<object> : null;
			if(recipeOrder != null)
			{
				for(int i = 0; i < recipeOrder.Count; i++)
				{
					Dictionary<string, object> recipieDetails = recipeOrder[i] as Dictionary<string, object>;
					if(recipieDetails.ContainsKey("recipe_id") == true)
					{
						int currentRecieID = System.Convert.ToInt16(recipieDetails["recipe_id"]);
						recipeList.Add(currentRecieID);
					}
				}
			}
		}
		return recipeList;
	}
	
	/// <summary>
	/// Same walk as GetTargetRecipeIds, but it reads kitchen_id and does not reload, so it works on
	/// the level loaded last.
	/// </summary>
	public List<int> GetKitchenThemeIdsForCurrentLevel()
	{
		List<int> recipeList = new List<int>();
		
		List<object> recipeOrder = mLevelDetails.ContainsKey("recipe_visual_order") == true ? mLevelDetails["recipe_visual_order"] as List<object> : null;
		if(recipeOrder != null)
		{
			for(int i = 0; i < recipeOrder.Count; i++)
			{
				Dictionary<string, object> recipieDetails = recipeOrder[i] as Dictionary<string, object>;
				if(recipieDetails.ContainsKey("kitchen_id") == true)
				{
					int currentRecieID = System.Convert.ToInt16(recipieDetails["kitchen_id"]);
					recipeList.Add(currentRecieID);
				}
			}
		}
		return recipeList;
	}
	
	/// <summary>
	/// Reads kitchen_env and returns the "indoor" or "outdoor" list as strings through ToString.
	/// Other theme types, or a missing kitchen_env, give an empty list.
	/// </summary>
	public List<string> GetFloorDataForLevel(ThemeType inType)
	{
		Dictionary<string, object> floorDetails = mLevelDetails.ContainsKey("kitchen_env") == true ? mLevelDetails["kitchen_env"] as Dictionary<string, object> : null;
		List<string> retVal = new List<string>();
		if(floorDetails != null)
		{
			switch (inType) 
			{
			case ThemeType.eIndoor:
			{
				List<object> indoorArray = floorDetails.ContainsKey("indoor") == true ? floorDetails["indoor"] as List<object> : null;
				indoorArray.ForEach((x) => {
					retVal.Add(x.ToString());
				});
			}
				break;
			case ThemeType.eOutdoor:
			{
				List<object> outdoordata = floorDetails.ContainsKey("outdoor") == true ? floorDetails["outdoor"] as List<object> : null;
				outdoordata.ForEach((x) => {
					retVal.Add(x.ToString());
				});
			}
				break;
			default:break;
			}
		}
		return retVal;
	}
	/// <summary>
	/// Maps each recipe id to its appliance id through RYRecipeDetailManager. Order and duplicates
	/// are kept, so the result lines up index for index with the input.
	/// </summary>
	public List<int> GetApplianceList(List<int> inList)
	{
		List<int> applianceIdArray = new List<int>();
		
		for(int i = 0; i < inList.Count; i++)
		{	
			int recipeID = inList[i];
			int currentID = System.Convert.ToInt16(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(recipeID, RecipeParam.eRecipeApplianceId));
			applianceIdArray.Add(currentID);
		}
		
		return applianceIdArray;
	}
	
	/// <summary>
	/// Target hit points for the loaded level. The order is: base value, then the optional
	/// final-layout override, then the optional chef-upgrade reduction, then a floor at 0.
	/// </summary>
	public long GetTargetHitPoint()
	{
		long retValue = 0;
		
		// 4096 is used when target_hitpoints is missing.
		retValue = mLevelDetails.ContainsKey("target_hitpoints") == false ? 4096 : System.Convert.ToInt64(mLevelDetails["target_hitpoints"]);
		
		
		// target_hitpoints_final replaces the base only once CanLoadFinalLayout is true. A final
		// value of 0 or less falls back to target_hitpoints.
		if(CanLoadFinalLayout() && mLevelDetails.ContainsKey("target_hitpoints_final"))
		{
			retValue = System.Convert.ToInt64(mLevelDetails["target_hitpoints_final"]);
			if(retValue <= 0)
			{
				retValue = mLevelDetails.ContainsKey("target_hitpoints") == false ? 4096 : System.Convert.ToInt64(mLevelDetails["target_hitpoints"]);
			}
		}
		
		// When the chefs listed in desired_chef_IDs are upgraded as expected for this level, the
		// total is cut by the clamped percentage and the cast truncates. 1000 with 25 gives 750,
		// and 999 with 10 gives 899.
		if(IsChefUpgradeLevel())
		{
		   	bool isChefsUpgradeAsExpected;
		   	isChefsUpgradeAsExpected = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(),m_currentLevel);
		   	if (isChefsUpgradeAsExpected)
		   	{
			  	int hitpointReductionPercentage = GetHitPointReductionPercentage();
			  	if(retValue <= 0)
			  	{
				  	retValue = 0;
			  	}
			  	retValue = (long)(retValue * (1 - ((float)hitpointReductionPercentage / 100)));
		   	}
		}
		
		if(retValue <= 0)
		{
			retValue = 0;
		}

		return retValue;
	}
		
	/// <summary>
	/// Fills a 7-row by 8-column grid from vertical_sticks_layout, or from its final variant. It
	/// returns null when neither list can be read.
	/// </summary>
	private int [,] getCompleteVerticalSticksLayout(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		List<object> sticks = null;
		try{
			sticks = mLevelDetails["vertical_sticks_layout"] as List<object>;

			// The final layout replaces the normal one only when it is present and not empty.
			if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey ("vertical_sticks_layout_final")) {
				List<object> layout = mLevelDetails ["vertical_sticks_layout_final"] as List<object>;
			
				if (layout != null && layout.Count > 0)
					sticks = layout;

			}

		}
		catch
		{
		}
		
		// Each row has 8 slots, so index / 8 and index % 8 place an entry: index 10 goes to row 1,
		// column 2. Slots the list does not reach stay 0.
		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT + 1];
		
		int row=0, col=0;
		
		if(sticks != null)
		{
			for (int index = 0; index < sticks.Count; index++)
			{
				row = index/(MAX_COL_COUNT + 1);
				col = index%(MAX_COL_COUNT + 1);
				int blockerVal = System.Convert.ToInt32(sticks[index]);
				retVal[row,col] = blockerVal;
				retVal[row,col] = blockerVal;
			}
		}
		else
		{
			retVal = null;
		}
		
		return retVal;
	}
	
	
	/// <summary>
	/// Fills an 8-row by 7-column grid from horizontal_sticks_layout, or from its non-empty final
	/// variant, and returns null when no list can be read.
	/// </summary>
	private int[,] getCompleteHorizontalSticksLayout(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		List<object> sticks = null;
		try{
			sticks = mLevelDetails["horizontal_sticks_layout"] as List<object>;

			if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey ("horizontal_sticks_layout_final")) {
				List<object> sticksFinal = mLevelDetails ["horizontal_sticks_layout_final"] as List<object>;

				if (sticksFinal != null && sticksFinal.Count > 0) {
					sticks = sticksFinal;
				}

			}
		}
		catch
		{
		}
		
		// Each row has 7 slots, so index 10 goes to row 1, column 3. Slots the list does not reach
		// stay 0.
		int[,] retVal = new int[MAX_ROW_COUNT + 1, MAX_COL_COUNT];
		
		int row=0, col=0;
		
		if(sticks != null)
		{
			for (int index = 0; index < sticks.Count; index++)
			{
				row = index/MAX_COL_COUNT;
				col = index%MAX_COL_COUNT;
				int blockerVal = System.Convert.ToInt32(sticks[index]);
				retVal[row,col] = blockerVal;
				retVal[row,col] = blockerVal;
			}
		}
		else
		{
			retVal = null;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Reads grid_color from the level already loaded, not from the level argument, and falls back
	/// to eNormalBlue.
	/// </summary>
	public GridColor getGridColorForLevel(int level) 
	{
		GridColor gridColor = GridColor.eNormalBlue;
		try
		{
			gridColor = (GridColor)System.Convert.ToInt32(mLevelDetails["grid_color"]);
		}
		catch
		{
		}
		return gridColor;
	}
	
	/// <summary>
	/// Levels are grouped in blocks of 20, and each block takes its theme from the configured
	/// display order. Level 41 uses index (41 - 1) / 20 = 2. When the order list is too short, the
	/// theme is eGrass.
	/// </summary>
	public GridTheme getGridThemeForLevel (int level) 
	{
		List<int> themeDisplayOrder = RYConfigManager.SharedInstance().getThemeDisplayOrder();
		int themeIndex = (level - 1) / 20;
		GridTheme theme = GridTheme.eGrass;

		if (themeDisplayOrder.Count > themeIndex)
		{
			theme = (GridTheme)themeDisplayOrder[themeIndex];
		}	
		return theme;
	}

	/// <summary>
	/// Only the five listed blocker ids are remapped, and all other ids pass through unchanged. A
	/// blocker is found in one of the three theme lists, and the entry at the same position in the
	/// target theme's list is returned. eGarabage sits at index 1 of the normal list, so under
	/// eDesert it becomes despertBlockers[1], which is eDesert.
	/// </summary>
	public IngredientBlockers getBlockerIdForTheme(IngredientBlockers blockerId, GridTheme gridTheme)
	{
		IngredientBlockers retVal = blockerId;
		if(new List<IngredientBlockers> {IngredientBlockers.eWaterSink4, IngredientBlockers.eGarabage, IngredientBlockers.eDesert, IngredientBlockers.eGarden, IngredientBlockers.eGrinder}.Contains(blockerId))
		{
			List<IngredientBlockers> gardenBlockers = new List<IngredientBlockers> {IngredientBlockers.eGarden, IngredientBlockers.eGarden};
			List<IngredientBlockers> despertBlockers = new List<IngredientBlockers> {IngredientBlockers.eDesert, IngredientBlockers.eDesert};
			List<IngredientBlockers> normalBlockers = new List<IngredientBlockers> {IngredientBlockers.eWaterSink4, IngredientBlockers.eGarabage};
			
			GridTheme previousTheme = GridTheme.eGrass;
			int index = -1; 
			if(gardenBlockers.Contains(blockerId))
			{
				index = gardenBlockers.FindIndex(a => a == blockerId);
			}
			else if(despertBlockers.Contains(blockerId))
			{
				index = despertBlockers.FindIndex(a => a == blockerId);
			}
			else if(normalBlockers.Contains(blockerId))
			{
				index = normalBlockers.FindIndex(a => a == blockerId);
			}
			else
			{
				previousTheme = GridTheme.eGrass;
			}
			
			// previousTheme is always eGrass here, so an eGrass theme returns the id unchanged.
			// eGrinder is in none of the three lists, so its index stays -1 and it is never
			// remapped.
			if(previousTheme != gridTheme && index != -1) 
			{
				switch(gridTheme)
				{
					case GridTheme.eGrass : retVal = gardenBlockers[index]; break;
					case GridTheme.eDesert : retVal = despertBlockers[index]; break;
					case GridTheme.eNormal : retVal = normalBlockers[index]; break;
				}
			}
			
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Falls back to eThemeBased when grid_style is missing or cannot be converted.
	/// </summary>
	public GridStyle getCurrentGridStyle()
	{
		GridStyle retVal = GridStyle.eThemeBased;
		try
		{
			retVal = (GridStyle)System.Convert.ToInt32(mLevelDetails[gridStyleKey]);
		}
		catch
		{
		}
		return retVal; 
	}
	
	/// <summary>
	/// Turns large_blocker_layout into a 7-by-7 grid of markers and RYLargeBlockerDetails, filled
	/// row by row. It returns null when the list cannot be read.
	/// </summary>
	private object[,] getCompleteLargeBlockerLayOut(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		List<object> layout = null;
		try{
			layout = mLevelDetails["large_blocker_layout"] as List<object>;}
		catch
		{
			
		}
		
		if(layout != null)
		{
			object[,] blockers = new object[MAX_ROW_COUNT, MAX_COL_COUNT];
		int row=0, col=0;
			for (int index = 0; index < layout.Count; index++)
			{
				object tempObject = layout[index];
				RYLargeBlockerDetails details = null;
				row = index/MAX_COL_COUNT;
				col = index%MAX_COL_COUNT;
				// Plain numbers are recognised only when stored as long. A 0 leaves the cell null,
				// and any other number stores a boxed int -1, which the trimming in
				// getLargeBlockerLayoutForLevel treats as an empty cell.
				if(tempObject.GetType() == typeof(long))
				{
					int blockerID = System.Convert.ToInt32(tempObject);
					if(blockerID == 0)
					{
						blockers[row,col] = null;
					}
					else
					{
						blockers[row,col] = -1;
					}
				}
				else if(tempObject != null)
				{
					Dictionary<string,object> largeBlockerData = tempObject as Dictionary<string,object>;
					// Each dictionary needs id, count and strength. collectible_type, ing_order,
					// btl_order, btl_str_order and sz are optional, and default to eNone, null,
					// null, null and eTwoTwo.
					IngredientBlockers blockerId = (IngredientBlockers)((uint)System.Convert.ToUInt32(largeBlockerData["id"]));
					int blockerHealth = System.Convert.ToInt32(largeBlockerData["count"]);
					int blockerStrength = System.Convert.ToInt32(largeBlockerData["strength"]);
					IngredientsType collectible = IngredientsType.eNone;
					if(largeBlockerData.ContainsKey("collectible_type") == true)
					{
						collectible = (IngredientsType)((uint)System.Convert.ToUInt32(largeBlockerData["collectible_type"]));
					}
					
					List<object> ingCollect = null;
					List<object> blockerHeal = null;
					List<object> blockerHealStr = null;
					
					if(largeBlockerData.ContainsKey("ing_order") == true)
					{
						ingCollect = largeBlockerData["ing_order"] as List<object>;
					}
					if(largeBlockerData.ContainsKey("btl_order") == true)
					{
						blockerHeal = largeBlockerData["btl_order"] as List<object>;
					}
					if(largeBlockerData.ContainsKey("btl_str_order") == true)
					{
						blockerHealStr = largeBlockerData["btl_str_order"] as List<object>;
					}
					
					LargeBlockerSize blockerSize = LargeBlockerSize.eTwoTwo;
					if(largeBlockerData.ContainsKey("sz") == true)
					{
						blockerSize = (LargeBlockerSize)System.Convert.ToInt32(largeBlockerData["sz"]);
					}
					
					details = new RYLargeBlockerDetails (blockerId, blockerStrength, blockerHealth, collectible, ingCollect, blockerHeal, blockerHealStr, blockerSize);
					blockers[row,col] = details;
				}
			}
			return blockers;
		}
		
		return null;
	}

	/// <summary>
	/// Same cell encoding as getCompleteLargeBlockerLayOut, for hidden_layout. Dictionaries become
	/// RYHiddenObjectDetail built from id and count.
	/// </summary>
	private object[,] getCompleteHiddenObjectCellLayOut(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		List<object> layout = null;
		try{
			layout = mLevelDetails["hidden_layout"] as List<object>;}
		catch
		{
		}
		
		if(layout != null)
		{
			object[,] hiddenItems = new object[MAX_ROW_COUNT, MAX_COL_COUNT];
			int row=0, col=0;
			for (int index = 0; index < layout.Count; index++)
			{
				object tempObject = layout[index];
				RYHiddenObjectDetail details = null;
				row = index/MAX_COL_COUNT;
				col = index%MAX_COL_COUNT;
				if(tempObject.GetType() == typeof(long))
				{
					int id = System.Convert.ToInt32(tempObject);
					if(id == 0)
					{
						hiddenItems[row,col] = null;
					}
					else
					{
						hiddenItems[row,col] = -1;
					}
				}
				else if(tempObject != null)
				{
					Dictionary<string,object> hiddenItemData = tempObject as Dictionary<string,object>;
					HiddenObjectTypes inId = (HiddenObjectTypes)((uint)System.Convert.ToUInt32(hiddenItemData["id"]));
					int inCount = System.Convert.ToInt32(hiddenItemData["count"]);
					
					details = new RYHiddenObjectDetail (inId, inCount);
					hiddenItems[row,col] = details;
				}
			}
			return hiddenItems;
		}
		
		return null;
	}

	/// <summary>
	/// Falls back to eDefault when balancing_method is missing. A present value that cannot be
	/// converted throws, because no try/catch is used here.
	/// </summary>
	private BalancinMethods getCurrentBalancingMethod()
	{
		BalancinMethods retVal = BalancinMethods.eDefault;
		
		if (mLevelDetails.ContainsKey ("balancing_method"))
		{
			retVal = (BalancinMethods)System.Convert.ToInt32(mLevelDetails["balancing_method"]);
		}
		
		return retVal;
	}

	
	/// <summary>
	/// Cuts the 8-by-7 horizontal stick grid down to one row more than the trimmed grid and the
	/// trimmed grid's column count. It drops leading rows and columns in which every checked cell
	/// is -1. It returns null when no stick list exists.
	/// </summary>
	public int[,] getTheHorizontalStickForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		int[,] temp = getCompleteHorizontalSticksLayout(inLevel);
		
		int rowCount = gridMaxRowCount(inLevel) + 1;
		
		int colCount = gridMaxColumnCount(inLevel);
		int[,] goodLayout = new int[rowCount,colCount];
		
		if(temp != null)
		{
			int[,] betterLayout = new int[rowCount,MAX_COL_COUNT];
			int i = 0;
			int j = 0;
			// Row pass: it advances i past rows made only of -1, then copies rows from i onward
			// into betterLayout until rowCount rows are filled. Rows beyond that window are left
			// out.
			while( i < 8 && j < rowCount)
			{
				bool hasEntries = false;
				for(int k = 0; k < 7; k++)
				{
					if(temp[i,k] != -1)
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int m = i ; m < 8; m++)
					{
						if(j < rowCount)
						{
						for(int n = 0; n < 7; n++)
						{
							betterLayout[j,n] = temp[m,n];
						}
							j++;
						}
					}
				}
				else
				{
					i++;
				}
			}
			// Column pass: it skips leading columns that are all -1 in the untrimmed layout, then
			// copies betterLayout columns from there into goodLayout until colCount columns are
			// filled.
			int sourceCol = 0;
			int targetCol = 0;
			while(sourceCol < 8 && targetCol < colCount)
			{
				bool hasEntries = false;
				for(int m = 0; m < colCount; m++)
				{
					if(temp[m,sourceCol] != -1)
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int copyCol = sourceCol; copyCol < 8; copyCol++)
					{
						if(targetCol < colCount)
						{
							for(int b=0;b<rowCount;b++)
							{
								goodLayout[b,targetCol] = betterLayout[b,copyCol];
							}
							targetCol++;
						}
					}
				}
				else
				{
					sourceCol++;
				}
			}
		}
		else
		{
			goodLayout = null;
		}
		return goodLayout;
	}
	
	/// <summary>
	/// Same trimming as getTheHorizontalStickForLevel on the 7-by-8 vertical stick grid. The result
	/// has the trimmed row count and one column more than the trimmed column count.
	/// </summary>
	public int[,] getTheVerticalStickForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		int[,] temp = getCompleteVerticalSticksLayout(inLevel);
		
		int rowCount = gridMaxRowCount(inLevel);
		
		int colCount = gridMaxColumnCount(inLevel) + 1;
		int[,] goodLayout = new int[rowCount, colCount];
		
		if(temp != null)
		{
			int[,] betterLayout = new int[rowCount,MAX_COL_COUNT + 1];
			int i = 0;
			int j = 0;
			while( i < 7 && j < rowCount)
			{
				bool hasEntries = false;
				for(int k = 0; k < 8; k++)
				{
					if(temp[i,k] != -1)
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int m = i ; m < 7; m++)
					{
						if(j < rowCount)
						{
						for(int n = 0; n < 8; n++)
						{
							betterLayout[j,n] = temp[m,n];
						}
							j++;
						}
					}
				}
				else
				{
					i++;
				}
			}
			int sourceCol = 0;
			int targetCol = 0;
			while(sourceCol < 7 && targetCol < colCount)
			{
				
				bool hasEntries = false;
				for(int m = 0; m < rowCount; m++)
				{
					if(temp[m,sourceCol] != -1)
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int copyCol = sourceCol; copyCol < 8; copyCol++)
					{
						if(targetCol < colCount)
						{
							for(int b=0;b<rowCount;b++)
							{
								goodLayout[b,targetCol] = betterLayout[b,copyCol];
							}
							targetCol++;	
						}
					}
				}
				else
				{
					sourceCol++;
				}
			}
		}
		else
		{
			goodLayout = null;
		}
		return goodLayout;
	}
	
	/// <summary>
	/// Trims the large-blocker grid to gridMaxRowCount by gridMaxColumnCount, using the same two
	/// passes as the stick layouts, and then drops the marker cells.
	/// </summary>
	public RYLargeBlockerDetails[,] getLargeBlockerLayoutForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		object[,] temp = getCompleteLargeBlockerLayOut(inLevel);
		if(temp != null)
		{
			int rowCount = gridMaxRowCount(inLevel);
			int colCount = gridMaxColumnCount(inLevel);
			object[,] betterLayout = new object[rowCount,MAX_COL_COUNT];
			
			int i = 0;
			int j = 0;
			while(i < 7 && j < rowCount)
			{
				bool hasEntries = false;
				// A row counts as used when any of its cells is null, from a 0 in the data, or
				// holds a details object. Only rows made entirely of the boxed -1 marker are
				// skipped.
				for(int k = 0; k < 7; k++)
				{
					if(temp[i,k] == null || temp[i,k].GetType() != typeof(int))
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int m = i ; m < 7; m++)
					{
						if(j < rowCount)
						{
							for(int n = 0; n < 7; n++)
							{
								betterLayout[j,n] = temp[m,n];
							}
							j++;
						}
					}
				}
				else
				{
					i++;
				}
			}
			object[,] goodLayout = new object[rowCount,colCount];
			int p = 0;
			int r = 0;
			while(p < 7 && r < colCount)
			{
				bool hasEntries = false;
				for(int rowIndex = 0; rowIndex < colCount; rowIndex++)
				{
					if(temp[rowIndex,p] == null || temp[rowIndex,p].GetType() != typeof(int))
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int copyCol = p; copyCol < 7; copyCol++)
					{
						if(r < colCount)
						{
							for(int b=0;b<rowCount;b++)
							{
								goodLayout[b,r] = betterLayout[b,copyCol];
							}
							r++;
						}
					}
				}
				else
				{
					p++;
				}
			}
			
			// Both markers, null and the boxed -1 int, come out as null, so callers see only
			// details objects or null.
			RYLargeBlockerDetails [,] properLayout = new RYLargeBlockerDetails[rowCount,colCount];
			
			for(int a = 0; a < rowCount; a++)
			{
				for(int b= 0; b < colCount; b++)
				{
					RYLargeBlockerDetails d = null;
					if(goodLayout[a,b] == null || goodLayout[a,b].GetType() == typeof(int))
					{
						
					}
					else
					{
						d = (RYLargeBlockerDetails)goodLayout[a,b];
					}
					properLayout[a,b] = d;
				}
			}
			
			return properLayout; 
		}
		
		return null;
	}

	/// <summary>
	/// Same trimming and marker handling as getLargeBlockerLayoutForLevel, applied to the
	/// hidden-object grid.
	/// </summary>
	public RYHiddenObjectDetail[,] getHiddenObjectForLevel(int inLevel)
	{
	   	if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		
	   	object[,] temp = getCompleteHiddenObjectCellLayOut(inLevel);
		if(temp != null)
		{
			int rowCount = gridMaxRowCount(inLevel);
			int colCount = gridMaxColumnCount(inLevel);
			object[,] betterLayout = new object[rowCount,MAX_COL_COUNT];
			
			int i = 0;
			int j = 0;
			while(i < 7 && j < rowCount)
			{
				bool hasEntries = false;
				for(int k = 0; k < 7; k++)
				{
					if(temp[i,k] == null || temp[i,k].GetType() != typeof(int))
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int m = i ; m < 7; m++)
					{
						if(j < rowCount)
						{
							for(int n = 0; n < 7; n++)
							{
								betterLayout[j,n] = temp[m,n];
							}
							j++;
						}
					}
				}
				else
				{
					i++;
				}
			}
			object[,] goodLayout = new object[rowCount,colCount];
			int p = 0;
			int r = 0;
			while(p < 7 && r < colCount)
			{
				bool hasEntries = false;
				for(int rowIndex = 0; rowIndex < colCount; rowIndex++)
				{
					if(temp[rowIndex,p] == null || temp[rowIndex,p].GetType() != typeof(int))
					{
						hasEntries = true;
						break;
					}
				}
				
				if(hasEntries)
				{
					for(int copyCol = p; copyCol < 7; copyCol++)
					{
						if(r < colCount)
						{
							for(int b=0;b<rowCount;b++)
							{
								goodLayout[b,r] = betterLayout[b,copyCol];
							}
							r++;
						}
					}
				}
				else
				{
					p++;
				}
			}
			
			RYHiddenObjectDetail [,] properLayout = new RYHiddenObjectDetail[rowCount,colCount];
			
			for(int a = 0; a < rowCount; a++)
			{
				for(int b= 0; b < colCount; b++)
				{
					RYHiddenObjectDetail d = null;
					if(goodLayout[a,b] == null || goodLayout[a,b].GetType() == typeof(int))
					{
						
					}
					else
					{
						d = (RYHiddenObjectDetail)goodLayout[a,b];
					}
					properLayout[a,b] = d;
				}
			}
			
			return properLayout; 
		}

		return null;
	}
	
	/// <summary>
	/// Returns spawn info only for entries whose move_spawn equals the moves made so far, adding
	/// "count" copies of each. Before the first move, or when color_eaters_spawn_order is missing,
	/// the list is empty.
	/// </summary>
	public List<ColorEaterSpawnInfo> getColorEatersToGenerate()
	{
		string arrayKey = "color_eaters_spawn_order";
		string strengthKey = "strength";
		string maxCellKey = "max_cells";
		string moveJumpKey = "move_jump";
		string moveSpawnkey = "move_spawn";
		string ingredientTypeKey = "ingredient_type";
		string blockerIdKey = "blocker_id";
		string countKey = "count";
		
		List<ColorEaterSpawnInfo> colorEaterSpawnInfo = new List<ColorEaterSpawnInfo>();
		List<object> colorEatersSpawnOrder = null;
		
		try
		{
			colorEatersSpawnOrder = mLevelDetails[arrayKey] as List<object>;
		}
		catch
		{
		}

		if(colorEatersSpawnOrder != null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
		{
			for(int i = 0; i < colorEatersSpawnOrder.Count; i++)
			{
				Dictionary<string,object> info = colorEatersSpawnOrder[i] as Dictionary<string,object>;
				int moveSpawn = System.Convert.ToInt32(info[moveSpawnkey]);
				int count = System.Convert.ToInt32(info[countKey]);
				if(moveSpawn == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE)
				{
					for(int j = 0; j < count; j++)
					{
						IngredientBlockers currentBlockerType = (IngredientBlockers)System.Convert.ToInt32(info[blockerIdKey]);
						IngredientsType currentType = (IngredientsType)System.Convert.ToInt32(info[ingredientTypeKey]);
						ColorEaterSpawnInfo colorEaterInfo = new ColorEaterSpawnInfo(currentBlockerType,System.Convert.ToInt32(info[strengthKey]),currentType,System.Convert.ToInt32(info[moveJumpKey]),System.Convert.ToInt32(info[maxCellKey]),false);
						colorEaterSpawnInfo.Add(colorEaterInfo);
					}
				}
			}
		}
		return colorEaterSpawnInfo;
	}

	/// <summary>
	/// Returns the raw dynamic_blockers list, or null when it is missing or nothing is loaded.
	/// </summary>
	public List<object> getDynamicBlockerConfig()
	{
		List<object> dynamicBlockerConf = null;
		try {
			dynamicBlockerConf = mLevelDetails[dynamicBlockersKey] as List<object>;
		} catch {
		
		}
		return dynamicBlockerConf;
	}

	/// <summary>
	/// Each entry is a three-item list of id, move number and count. The id stays -1 and the count
	/// stays 1 unless an entry matches the current move.
	/// </summary>
	public void getDynamicBlockerIdAndCount(out int id, out int count)
	{
		id = -1;
		count = 1;
		List<object> dynamicBlockerConf = null;
		try {
			dynamicBlockerConf = mLevelDetails[dynamicBlockersKey] as List<object>;
		} catch {
		}

		if(dynamicBlockerConf != null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
		{
			var totalHitPoints = GetTargetHitPoint();
			// hpPerMove is integer division on longs: 1000 hit points over 20 moves gives 50.
			// Subtracting the remaining hit points from the total gives the damage dealt so far.
			var hpPerMove = totalHitPoints/ this.getMovesCountForLevel(RYGamePlayer.SharedInstance ().CURRENT_LEVEL);

			var maxPossibleRemainingHP = totalHitPoints - RYGamePlayer.SharedInstance().REMAINING_HITPOINTS;
			// Blockers are given out only while the damage dealt keeps pace with the average.
			// After 4 moves at 50 per move, at least 200 must have been dealt. When several
			// entries match the move, the last one wins.
			if(maxPossibleRemainingHP >= ((double)hpPerMove * RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE))
			{
				for(int i = 0; i < dynamicBlockerConf.Count; i++)
				{
					List<object> oneConf = dynamicBlockerConf[i] as List<object>;
					int specificMove = System.Convert.ToInt32(oneConf[1]);
					if (specificMove == RYGamePlayer.SharedInstance ().TOTAL_MOVES_MADE) 
					{
						id = System.Convert.ToInt32(oneConf[0]);
						count = System.Convert.ToInt32(oneConf[2]);
					}
				}
			}
		}
		else
		{
			id = -1;
		}
	}
	
	
	#endregion
	
	public void Dispose()
	{
		
	}

	
	/// <summary>
	/// Counts the columns between the first and last columns of grid_layout, or of its non-empty
	/// final variant, that hold any value other than -1. The count starts at 7 and loses one for
	/// each all -1 column found from the left, then from the right, stopping at the first used
	/// column in each direction.
	/// </summary>
	public int gridMaxColumnCount(int level)
	{
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}
		List<object> tempArray = mLevelDetails["grid_layout"] as List<object>;
		
		if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey ("grid_layout_final")) {
			List<object> layout = mLevelDetails ["grid_layout_final"] as List<object>;
			
			if (layout != null && layout.Count > 0) {
				tempArray = layout;
			}
		}
	
		int[,] temp = new int[MAX_ROW_COUNT, MAX_COL_COUNT];
		
		int row = 0;
		int col = 0;
		// A list shorter than 49 entries leaves the trailing cells at 0, and those count as used.
		for (int count = 0; count < tempArray.Count; count++)
		{
			row = count / MAX_COL_COUNT;
			col = count % MAX_COL_COUNT;
			int blockerValue = System.Convert.ToInt32(tempArray[count]);
			temp[row, col] = blockerValue;
			temp[row, col] = blockerValue;
		} 
		
		// With columns 0 and 6 made only of -1 and column 1 used, the left pass removes 1 and the
		// right pass removes 1, giving 5.
		int maxColCount = 7;
		for(int m = 0; m < 7; m++)
		{
			bool allMinusOne = false;
			for(int i = 0; i < 7; i++)
			{
				if(temp[i,m] != -1)
				{
					allMinusOne = true;
					break;
				}
			}
			if(!allMinusOne)
			{
				maxColCount--;
			}
			else
			{
				break;
			}
		}
		
		for(int m = 6; m >= 0; m--)
		{
			bool allMinusOne = false;
			for(int i = 0; i < 7; i++)
			{
				if(temp[i,m] != -1)
				{
					allMinusOne = true;
					break;
				}
			}
			if(!allMinusOne)
			{
				maxColCount--;
			}
			else
			{
				break;
			}
		}
		return maxColCount;
	}
		
	/// <summary>
	/// Same trimming as gridMaxColumnCount, applied to rows. With rows 0, 1 and 6 made only of -1,
	/// the result is 7 - 2 - 1 = 4.
	/// </summary>
	public int gridMaxRowCount(int level) 
	{ 
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}

		List<object> tempArray = mLevelDetails["grid_layout"] as List<object>;
		
		if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey ("grid_layout_final")) {
			List<object> layout = mLevelDetails ["grid_layout_final"] as List<object>;
		
			if (layout != null && layout.Count > 0) {
				tempArray = layout;
			}
		}
	
		int[,] temp = new int[MAX_ROW_COUNT, MAX_COL_COUNT];

		int row = 0;
		int col = 0;
		for (int count = 0; count < tempArray.Count; count++)
		{
			row = count / MAX_COL_COUNT;
			col = count % MAX_COL_COUNT;
			int blockerValue = System.Convert.ToInt32(tempArray[count]);
			temp[row, col] = blockerValue;
			temp[row, col] = blockerValue;
		} 
		
		int rowCount = 7;
		for(int m = 0; m < 7; m++)
		{
			bool allMinusOne = false;
			for(int i = 0; i < 7; i++)
			{
				if(temp[m,i] != -1)
				{
					allMinusOne = true;
					break;
				}
			}
			if(!allMinusOne)
			{
				rowCount--;
			}
			else
			{
				break;
			}
		}
		
		for(int m = 6; m >= 0; m--)
		{
			bool allMinusOne = false;
			for(int i = 0; i < 7; i++)
			{
				if(temp[m,i] != -1)
				{
					allMinusOne = true;
					break;
				}
			}
			if(!allMinusOne)
			{
				rowCount--;
			}
			else
			{
				break;
			}
		}
		return rowCount; 
	}
	
	/// <summary>
	/// A missing hint_status gives HintStatus value 0. A present value is converted without a
	/// try/catch.
	/// </summary>
	public HintStatus GetLevelHintstatus()
	{
		HintStatus retVal = (HintStatus)(mLevelDetails.ContainsKey("hint_status") == false ? 0 : System.Convert.ToInt32(mLevelDetails["hint_status"]));
		return retVal;
	}
	
	/// <summary>
	/// Returns null when level_hints is missing, and also when the stored value is not a list.
	/// </summary>
	public List<object> GetLevelHints()
	{
		List<object> retVal = mLevelDetails.ContainsKey("level_hints") == false ? null : mLevelDetails["level_hints"] as List<object>;
		return retVal;
	}
	
	/// <summary>
	/// Asks RYConfigManager about RYGamePlayer.CURRENT_LEVEL, not about the level cached here.
	/// </summary>
	public bool LevelHasTutorial()
	{
		bool retVal = RYConfigManager.SharedInstance().LevelHasTutorial(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return retVal;
	}

	/// <summary>
	/// Any nonzero display_tutorial_chefs value means true, and a missing key means false.
	/// </summary>
	public bool ShouldHaveTutorialChefCheck()
	{
		int hasChef = mLevelDetails.ContainsKey("display_tutorial_chefs") == false ? 0 : System.Convert.ToInt32(mLevelDetails["display_tutorial_chefs"]);
		return hasChef == 0 ? false : true;
	}

	/// <summary>
	/// Uses the level's own out_of_moves_config when custom_out_moves is nonzero, and the default
	/// config from RYConfigManager otherwise. A missing custom_out_moves is logged and treated as
	/// 0.
	/// </summary>
	public Dictionary<string,object> getCurrentOutOfMovesConfig(int purchaseCount)
	{
		List<object> tempArray = new List<object>();
		int hasCustomConfig = 0;
		try{
			hasCustomConfig = System.Convert.ToInt32(mLevelDetails[customOutOfMovesKey]);}
		catch
		{
			RYUtilities.LogError(customOutOfMovesKey + " key not found");
		}
		
		if(hasCustomConfig != 0)
		{
			tempArray = mLevelDetails[outOfMovesConfigKey] as List<object>;
		}
		else
		{
			tempArray = RYConfigManager.SharedInstance().getDefaultOutOfMovesConfig();
		}
		
		// purchaseCount picks the entry, clamped to the last one. With three entries and a
		// purchase count of 5, index 2 is used.
		int index = purchaseCount;
		if(index >= tempArray.Count)
		{
			index = tempArray.Count - 1;
		}
		Dictionary<string,object> config = tempArray[index] as Dictionary<string,object>;
		return config;
	}
	
	/// <summary>
	/// Falls back to 4 when reminder_interval is missing, and also when the value is 0 or negative.
	/// </summary>
	public int getReminderInterval()
	{
		int reminderInterval = 4;
		if(mLevelDetails.ContainsKey("reminder_interval"))
		{
			reminderInterval = System.Convert.ToInt32(mLevelDetails["reminder_interval"]);
			if(reminderInterval <= 0)
			{
				reminderInterval = 4;
			}
		}
		return reminderInterval;
	}
	
	/// <summary>
	/// Only a stored boolean under custom_easy_fall gives true. Other value types are caught and
	/// leave false.
	/// </summary>
	public bool IsCustomEasyFallLevel()
	{
		bool retVal = false;
		if(mLevelDetails.ContainsKey("custom_easy_fall"))
		{
			try
			{
				retVal = (bool)mLevelDetails["custom_easy_fall"];
			}
			catch
			{
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// Convert.ToBoolean accepts booleans, numbers (nonzero is true) and "true"/"false" strings. A
	/// missing key or no loaded level gives false.
	/// </summary>
	public bool IsChefUpgradeLevel()
	{
		bool retVal = false;
		string isChefUpgradeKey = "chef_upgrade_level";
		if(mLevelDetails != null && mLevelDetails.ContainsKey(isChefUpgradeKey))
		{
			retVal = System.Convert.ToBoolean(mLevelDetails[isChefUpgradeKey]);
		}
		return retVal;
	}
	
	/// <summary>
	/// A missing key gives 0, and any value is clamped to the range 0 to 100 before
	/// GetTargetHitPoint scales by it.
	/// </summary>
	public int GetHitPointReductionPercentage()
	{
		int retVal = 0;
		string hpReductionPercentKey = "hitpoint_reduction_percentage";
		if(mLevelDetails != null && mLevelDetails.ContainsKey(hpReductionPercentKey))
		{
			retVal = System.Convert.ToInt32(mLevelDetails[hpReductionPercentKey]);
		}
		retVal = Mathf.Clamp(retVal, 0, 100);
		return retVal;
	}
	
	/// <summary>
	/// Converts desired_chef_IDs to ints. It returns an empty list when the key is missing or the
	/// value is not a list.
	/// </summary>
	public List<int> GetUpgradeCheckChefIDs()
	{
		List<int> retVal = new List<int>();
		string upgradeKey = "desired_chef_IDs";
		List<object> chefIDs = new List<object>();
		if(mLevelDetails != null && mLevelDetails.ContainsKey(upgradeKey))
		{
			chefIDs = mLevelDetails[upgradeKey] as List<object>;
		}
		
		if(chefIDs != null)
		{
			for (int index = 0; index < chefIDs.Count; index++)
			{
				retVal.Add (System.Convert.ToInt32 (chefIDs[index]));
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// Reads portal_cells_exists through Convert.ToBoolean. A missing key or no loaded level gives
	/// false.
	/// </summary>
	public bool IsPortalCellsAvailable()
	{
		bool retVal = false;
		string portalCellKey = "portal_cells_exists";
		if(mLevelDetails != null && mLevelDetails.ContainsKey(portalCellKey))
		{
			retVal = System.Convert.ToBoolean(mLevelDetails[portalCellKey]);
		}
		return retVal;
	}
}
