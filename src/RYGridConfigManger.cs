using System.Collections.Generic;
using Almevia;
using System.Linq;
using System;
using UnityEngine;

public class RYGridConfigManger : IDisposable
{
    /// <summary>
    /// Lazily created shared instance returned by Instance(); the constructor is public too, so
    /// other instances can exist alongside it.
    /// </summary>
    static RYGridConfigManger global_ref;


    #region Private Variables

    /// <summary>
    /// Parsed entry for the loaded level, looked up under "level_" plus the level number, and null
    /// until updateDetails succeeds. Getters index it inside try/catch, so a null dictionary or a
    /// missing key gives their defaults instead of an exception.
    /// </summary>
    Dictionary<string, object> mLevelDetails ;

    /// <summary>
    /// Config layouts are flat lists read as rows of seven, so entry i maps to row i / 7 and column
    /// i % 7; the stick layouts add one extra row or column.
    /// </summary>
    const int MAX_ROW_COUNT = 7;
    const int MAX_COL_COUNT = 7;

    /// <summary>
    /// Set by the distribution builders when goal completion has reached the drop cap;
    /// GetCurrentPercentageDistribution clears it first and DropPercentageReached exposes it.
    /// </summary>
    bool mIsDistributionDropped = false;

    /// <summary>
    /// Trimmed grid size cached by updateDetails from the grid layout; gridMaxColumnCount and
    /// gridMaxRowCount return these, and all layout compaction sizes its output from them.
    /// </summary>
    int mCurrentLevelColumnCount;
    int mCurrentLevelRowCount;
    
    /// <summary>
    /// Read from "balancing_method" during updateDetails; it selects the move-based,
    /// ingredient-based or other distribution path.
    /// </summary>
    BalancinMethods mCurrentBalancingMethod;

    /// <summary>
    /// Compacted initial cell layout rebuilt by updateDetails and ForceUpdateGridConfigData; null
    /// when the level has no usable cell layout.
    /// </summary>
    RYCellDetails[,] mInitialGridLayout;
    /// <summary>
    /// Five shares, one per ingredient type starting at type value 1, cached by updateDetails; the
    /// distribution builders copy them into slots 1 to 5 of a six-slot array.
    /// </summary>
    float[] mIntialDistributionFromConfigForLevel;


    /// <summary>
    /// Rebuilt on every generateIngredientBasedOnDistribution call; until the first call
    /// GetPercentageCapWhereToDrop returns 0 for repeat-cycle levels.
    /// </summary>
    RYRepeatCycleDistribution mRepeatCycleDist;

    
    #endregion

    #region Dictionary Key Strings

    private string keyKitchenEnvironment            =   "kitchen_env";
    
    /// <summary>
    /// -1 means no level has been loaded; every level-taking method compares its argument with this
    /// and reloads on a mismatch.
    /// </summary>
    private int m_currentLevel                      =   -1;
    string kMaxAttemptsKey                          =   "max_attempts";
    string kStickSkin                               =   "stick_skin";
    string ingredientTypeKey                        =   "ingredient_type";
    string ingredientBlockerTypeKey                 =   "blocker_id";
    string blockerStrengthKey                       =   "blocker_strength";
    string boosterKey                               =   "booster";
    string boosterStrengthKey                       =   "booster_level";
    string  collectibleKey                          =   "collectible";
    string portalTypeKey                            =   "portal_type";
    string portalIdKey                              =   "portal_id";
    string dynamicBlockersKey                       =   "dynamic_blockers";
    string  kMovesToJump                      =   "move_jump";
    string kMaxCells                          =   "max_cells";
    string kIngredientToSpawn                 =   "ingredient_spawn_count";
    string kMaxChocolateCount                 =   "max_chocolate_count";
    string kAwakeMatchCount                   =   "awake_match_count";
    string kBunnyJumpMoves                    =   "bunny_jump";
    string kHoneyStrength                     =   "honey_val";
    
    /// <summary>
    /// Cached result of GetMaxAttemptsForLevelFromConfig(true); 10 until updateDetails runs.
    /// </summary>
    int mMaxAttemptsForLevelFromConfig        = 10;
    
    #endregion

    #region private Method

    /// <summary>
    /// Keys for the grid style and the per-level out-of-moves table, read by getCurrentGridStyle
    /// and getCurrentOutOfMovesConfig.
    /// </summary>
    string gridStyleKey = "grid_style";
    string customOutOfMovesKey = "custom_out_moves";
    string outOfMovesConfigKey = "out_of_moves_config";

    #endregion


    #region Public methods

    /// <summary>
    /// Holds no state of its own; all fields are filled by updateDetails.
    /// </summary>
    public RYGridConfigManger()
    {
    }

    /// <summary>
    /// Loads a level and refreshes every cached value in a fixed order. Any exception is swallowed;
    /// if it happens at the lookup, m_currentLevel keeps its old value, so the next level-taking
    /// call attempts the load again.
    /// </summary>
    public void updateDetails(int inLevel)
    {
		try
		{
	        // For level 12 the entry "level_12" is read from that level's file; a value that is
	        // not a dictionary leaves mLevelDetails null.
	        mLevelDetails = RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(inLevel)["level_"+inLevel.ToString()] as Dictionary<string, object>;

			// Set before the count helpers run, so their own reload check sees this level as
			// loaded and does not call back into updateDetails.
			m_currentLevel = inLevel;
			// Max attempts is cached before the counts, the cell layout and the initial distribution
			// are loaded, since CanLoadFinalLayout reads the cached value.
			mMaxAttemptsForLevelFromConfig = GetMaxAttemptsForLevelFromConfig(true);
			mCurrentLevelColumnCount = gridMaxColumnCountFromConfig(m_currentLevel);
			mCurrentLevelRowCount = gridMaxRowCountFromConfig(m_currentLevel);
	        // Read before the layout and distribution below, because
	        // GetIntialDistributionFromConfigForLevel(true) and
	        // getFinalDistributionFromConfigForLevel branch on CurrentBalancingMethod.
	        mCurrentBalancingMethod = getCurrentBalancingMethod();

			// Runs after the counts are cached, since the compaction sizes its output from
			// gridMaxRowCount and gridMaxColumnCount.
			getIntialCellLayoutForLevelFromConfig(inLevel);
			// Cached so the public getter and the drop helpers reuse one array per level instead
			// of re-reading the config.
			mIntialDistributionFromConfigForLevel = GetIntialDistributionFromConfigForLevel(true);
		}
		catch(Exception ex)
		{
		}
    }

    
    /// <summary>
    /// The config holds the IngredientSet's integer value; a missing key or failed conversion keeps
    /// eVegetable.
    /// </summary>
    public IngredientSet getCurrentLevelIngredientSet()
    {
        IngredientSet ingSet = IngredientSet.eVegetable; 
        
        try
        {
            ingSet = (IngredientSet) Convert.ToInt32(mLevelDetails["ingredient_set"]); 
        }
        catch
        {
        }
        return ingSet;
    }
    
    /// <summary>
    /// Returns "hint_dur" as seconds, or 5 when the key is missing or not numeric.
    /// </summary>
    public float getHintTimeInSeconds()
    {
        float hintTime= 5.0f;
        try
        {
            hintTime = System.Convert.ToSingle(mLevelDetails["hint_dur"]); 
        }
        catch
        {
        }
        return hintTime;
    }

	/// <summary>
	/// Configured values below 3 are raised to 3, so 1.5 returns 3 and 4.2 returns 4.2; a missing
	/// key also gives 3.
	/// </summary>
	public float GetTableClothAnimationTime()
	{
		float clothTime = 3.0f;
		try
		{
			clothTime = System.Convert.ToSingle(mLevelDetails["cloth_dur"]);
			if(clothTime < 3)
			{
				clothTime = 3;
			}
		}
		catch
		{
		}
		return clothTime;
	}

	/// <summary>
	/// "gingy_type" as an integer, or 0 when missing.
	/// </summary>
	public int GetGingyType()
	{
		int gingyType = 0;
		try
		{
			gingyType = System.Convert.ToInt32(mLevelDetails["gingy_type"]);
		}
		catch
		{
		}
		return gingyType;
	}

	/// <summary>
	/// True once the stored failed-attempt count for the player's current level reaches two more
	/// than the cached max; with a max of 10 that is at 12 failures. The cached max belongs to the
	/// level last loaded, so it must match CURRENT_LEVEL for the comparison to mean anything.
	/// </summary>
	public bool overrideWithEasyDistribution()
	{
		bool Result = false;
		int no = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		if(no >= maxAttempts+2)
		{
			Result = true;
		}
		return Result;
	}
    

	/// <summary>
	/// The cast needs a boxed bool; a missing key or a value of another type leaves the default
	/// true.
	/// </summary>
	public bool getAutoFillForLevel()
	{
		bool autoFillVal = true;
		try
		{
			autoFillVal = (bool) mLevelDetails["auto_fill"]; 
		}
		catch
		{
		}
		return autoFillVal;
	}

	/// <summary>
	/// Returns true unconditionally.
	/// </summary>
	public bool checkIfMagicWandAffects()
	{
		bool res = true;
		res = true;
		return res;
	}

	/// <summary>
	/// With percentage fixed at 100 the threshold is the cached max itself, so a max of 8 gives
	/// Type2 from the eighth failure; Type2 is also chosen on the special event screen once any
	/// moves have been purchased.
	/// </summary>
	public PlayerBehaviourType getPlayerCurrentBehaviourType()
	{
		PlayerBehaviourType behaviourType = PlayerBehaviourType.Type1;
		int percentage = 100;
		int failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();

		int newAttemptsForType2 = UnityEngine.Mathf.RoundToInt(maxAttempts *(percentage / 100.0f));
		if((failedAttempts >= newAttemptsForType2 && percentage != 0) || 
			(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0))
		{
			behaviourType = PlayerBehaviourType.Type2;
		}
		return behaviourType;
	}

	/*
	 * This will check whether level specific badge config can be used.
	 */

	public bool CanUseLevelDefinedBadgeSystem()
	{
		bool isEnabled = false;
		try
		{
			// Convert.ToBoolean accepts a bool, a number or "True"/"False" text; any other value
			// or a missing key falls back to false.
			isEnabled = System.Convert.ToBoolean(mLevelDetails["use_lvl_badge_score"]); 
		}
		catch
		{
		}
		return isEnabled;
	}

	/// <summary>
	/// Returns the badgeCount-th entry of "level_badges_new", counting from 1: with [100, 250, 400]
	/// and badgeCount 2 the result is 250. A missing list, an empty one or one shorter than
	/// badgeCount gives 0.
	/// </summary>
	public int getBadgeScores(int badgeCount)
	{
		int retValue = 0;
		List<object> levelBadges = new List<object>();
		
		try
		{
			levelBadges = mLevelDetails["level_badges_new"] as List<object>;
			
		}
		catch
		{
		}

		if(levelBadges != null && levelBadges.Count > 0 && levelBadges.Count >= badgeCount)
		{
			retValue = Convert.ToInt32(levelBadges[badgeCount-1]);
		}
		return retValue;
	}

	/// <summary>
	/// Converts "level_badges" entry by entry, with unconvertible entries becoming 0 so positions
	/// stay aligned. The result list is created only inside the loop, so a missing or empty config
	/// list returns null rather than an empty list.
	/// </summary>
	public List<int> getBadgeScores()
	{
		List<object> levelBadges = new List<object>();
		
		try
		{
			levelBadges = mLevelDetails["level_badges"] as List<object>;
			
		}
		catch
		{
			
		}

		List<int> retList = null;
		if(levelBadges != null)
		{
			for (int i = 0; i < levelBadges.Count; i++) 
			{
				if(retList == null)
				{
					retList = new List<int>();
				}
				try
				{
					retList.Add(Convert.ToInt32(levelBadges[i]));
				}
				catch
				{
					retList.Add(0);
				}
			}
		}
		return retList;
	}

    
    
    /// <summary>
    /// The integer value of "stick_skin" cast to the enum; any failure gives eNo.
    /// </summary>
    public SideBlockerSkin getSideBlockerSkin()
    {
		SideBlockerSkin blockerSkin = SideBlockerSkin.eNo;
        
        try
        {
			blockerSkin = (SideBlockerSkin) Convert.ToInt32(mLevelDetails[kStickSkin]); 
        }
        catch
        {
            blockerSkin = SideBlockerSkin.eNo;
        }
        return blockerSkin;
    }

	/// <summary>
	/// "track_counter" as an integer, 1 when missing.
	/// </summary>
	public int getMoveTrackCounter()
	{
		int trackCounter = 1;
		
		try
		{
			trackCounter = Convert.ToInt32(mLevelDetails["track_counter"]); 
		}
		catch
		{
		}
		return trackCounter;
	}

	/// <summary>
	/// Default false; the cast needs a boxed bool.
	/// </summary>
	public bool canShowDummyRecipes()
	{
		bool showDummyRecipe = false;
		
		try
		{
			showDummyRecipe = (bool) mLevelDetails["show_dummy_recipes"]; 
		}
		catch
		{
		}
		return showDummyRecipe;
	}
    
	/// <summary>
	/// "fungus_counter" as an integer, 1 when missing.
	/// </summary>
	public int getFungusCounter()
	{
		int fungusCounter = 1;
		
		try
		{
			fungusCounter = Convert.ToInt32(mLevelDetails["fungus_counter"]); 
		}
		catch
		{
		}
		return fungusCounter;
	}

	/// <summary>
	/// Returns "badge_percentages" as integers. When the config list has fewer than three entries,
	/// 10, 20 and 30 are appended after its own entries, so [15] becomes [15, 10, 20, 30].
	/// </summary>
	public List<int> getBadgePercentages()
	{
		List<object> badgePercentages = new List<object>();
		try
		{
			badgePercentages = mLevelDetails["badge_percentages"] as List<object>; 
		}
		catch
		{
			badgePercentages.Add(10);
			badgePercentages.Add(20);
			badgePercentages.Add(30);
		}

		if(badgePercentages == null || badgePercentages.Count < 3)
		{
			badgePercentages.Add(10);
			badgePercentages.Add(20);
			badgePercentages.Add(30);
		}


		List<int> retList = new List<int>();
		for(int i=0;i < badgePercentages.Count; i++)
		{
			retList.Add(Convert.ToInt32(badgePercentages[i]));
		}
		return retList;
	}

	/// <summary>
	/// A missing or invalid "cut_scene_type" is logged and eNone returned.
	/// </summary>
	public CutSceneType getCutSceneType()
	{
		CutSceneType cutsceneType = CutSceneType.eNone;
		try
		{
			cutsceneType = (CutSceneType)Convert.ToInt32(mLevelDetails["cut_scene_type"]); 
		}
		catch
		{
			RYUtilities.LogText("cut_scene_type key doesnt exist");
		}

		return cutsceneType;
	}

	/// <summary>
	/// Default true; a missing "cut_scene_skip" is logged.
	/// </summary>
	public bool canShowSkipButton()
	{
		bool canShowSkipButton = true;

		try
		{
			canShowSkipButton = (bool)mLevelDetails["cut_scene_skip"]; 
		}
		catch
		{
			RYUtilities.LogText("cut_scene_skip key doesnt exist");
		}
		
		return canShowSkipButton;
	}
    
    /// <summary>
    /// Reloads when a different level is asked for, then reads "target_ingredient" inside
    /// "target_goals". A missing "target_goals" leaves the empty list, while a present key holding
    /// something other than a list yields null, so callers must handle both.
    /// </summary>
    public List<System.Object> getTargetIngredients(int inlevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        Dictionary<string, object> targetGoalsData = new Dictionary<string, object>();
        List<System.Object> ingredientList = new List<System.Object>(); 
        try
        {
            targetGoalsData = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
                ingredientList = targetGoalsData["target_ingredient"] as List<System.Object>;
            }
            catch
            {
            }
        }
        catch
        {
        }
        return ingredientList;
    }

	/// <summary>
	/// Default true; the cast needs a boxed bool.
	/// </summary>
	public bool IsTutorialRepetitive()
	{
		bool isRepetive = true;
		try
		{
			isRepetive = (bool)mLevelDetails["is_repetitive"]; 
		}
		catch
		{
			
		}
		return isRepetive;
	}

	/// <summary>
	/// Builds keys "move_1" up to one less than TARGET_MOVES, each holding the item types due on
	/// that move; with TARGET_MOVES 20 moves 1 to 19 are checked, and moves with nothing to spawn
	/// get no key.
	/// </summary>
	public Dictionary<string, object> itemSpawningSequenceForLevel()
	{
		Dictionary<string, object> itemSpawnSequeceDict = new Dictionary<string, object>();
		string key = "move_{0}";

		for(int i = 1 ; i < RYGamePlayer.SharedInstance().TARGET_MOVES ; i++)
		{
			List<IngredientsType> itemTypes = getItemTypeToSpawn(i, true);

			if(itemTypes != null && itemTypes.Count > 0)
			{
				itemSpawnSequeceDict.Add(string.Format(key, i), itemTypes);
			}
		}

		return itemSpawnSequeceDict;
	}

	/// <summary>
	/// Each "items_spawn" entry is a list read as [type, move, count]. For entries whose move
	/// equals movesCount the type is added count times, so [7, 3, 2] at move 3 adds type 7 twice.
	/// With isAItem only types in kItemTypesIngredients pass; otherwise only broomsticks pass.
	/// </summary>
	List<IngredientsType> getItemTypeToSpawn(int movesCount, bool isAItem)
	{
		List<IngredientsType> itemsToSpawnList = new List<IngredientsType>();

		List<System.Object> itemsConfigList = null;

		try
		{
			itemsConfigList = mLevelDetails["items_spawn"] as List<System.Object>;
		}
		catch
		{
		}

		if (itemsConfigList != null)
		{
			for (int i = 0; i < itemsConfigList.Count; i++)
			{
				List<System.Object> configuration = itemsConfigList[i] as List<System.Object>;

				int moveCount = System.Convert.ToInt32(configuration[1]);

				if (moveCount == movesCount)
				{
					int itemCount = 0;
					
					itemCount = System.Convert.ToInt32(configuration[2]);

					for(int j = 0 ; j < itemCount ; j++)
					{
						IngredientsType itemType = (IngredientsType)System.Convert.ToInt32(configuration[0]);

						if(isAItem)
						{
							if(RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(itemType))
							{
								itemsToSpawnList.Add(itemType);
							}
						}
						else if(itemType == IngredientsType.eBroomStick)
						{
							itemsToSpawnList.Add(itemType);
						}
					}
				}
			}
		}

		return itemsToSpawnList;
	}

	/// <summary>
	/// Sums the counts of "items_spawn" entries matching both the given type and the player's
	/// TOTAL_MOVES_MADE; two entries for the same move and type add up, so counts 1 and 2 give 3.
	/// </summary>
	int getItemCountToGenerate(IngredientsType type)
	{
		int count = 0;
		List<System.Object> itemsConfigList = null;
		
		try
		{
			itemsConfigList = mLevelDetails["items_spawn"] as List<System.Object>;
		}
		catch
		{
		}
		
		if (itemsConfigList != null)
		{
			for (int i = 0; i < itemsConfigList.Count; i++)
			{
				List<System.Object> configuration = itemsConfigList[i] as List<System.Object>;
				
				int moveCount = System.Convert.ToInt32(configuration[1]);
				IngredientsType itemType = (IngredientsType)System.Convert.ToInt32(configuration[0]);

				if (moveCount == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE && itemType == type)
				{
					count += System.Convert.ToInt32(configuration[2]);

				}
			}
		}

		return count;

	}

	/// <summary>
	/// Returns 0 regardless of config.
	/// </summary>
	int getStarCountToGenerate()
	{
		return 0;
	}

    /// <summary>
    /// Same lookup pattern as getTargetIngredients, reading "target_collectibles".
    /// </summary>
    public List<System.Object> getTargetCollectible(int inlevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        Dictionary<string, object> targetGoalsData = new Dictionary<string, object>();
		List<System.Object> collectibleData = new List<System.Object>(); 
        try
        {
            targetGoalsData = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
				collectibleData = targetGoalsData["target_collectibles"] as List<System.Object>;
            }
            catch
            {
            }
        }
        catch
        {
        }
        return collectibleData;
    }

	/// <summary>
	/// Same lookup pattern as getTargetIngredients, reading "target_hidden_objects".
	/// </summary>
	public List<System.Object> getTargetHiddenObject(int inlevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inlevel)
		{
			updateDetails(inlevel);
		}
		
		Dictionary<string, object> targetGoalsData = new Dictionary<string, object>();
		List<System.Object> hiddenObjData = new List<System.Object>(); 
		try
		{
			targetGoalsData = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try
			{
				hiddenObjData = targetGoalsData["target_hidden_objects"] as List<System.Object>;
			}
			catch
			{
			}
		}
		catch
		{
		}
		return hiddenObjData;
	}
    
    /// <summary>
    /// Same lookup pattern as getTargetIngredients, reading "target_blockers".
    /// </summary>
    public List<System.Object> getTargetBlockers(int inlevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        Dictionary<string, object> targetGoalsData = new Dictionary<string, object>();
		List<System.Object> blockerData = new List<System.Object>(); 
        try
        {
            targetGoalsData = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
				blockerData = targetGoalsData["target_blockers"] as List<System.Object>;
            }
            catch
            {
            }
        }
        catch
        {
        }
        return blockerData;
    }
    
    /// <summary>
    /// Reloads when needed and returns "total_moves", or 10 when missing.
    /// </summary>
    public int getMovesCountForLevel(int inlevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        int count = 10;
        try
        {
            count = System.Convert.ToInt32(mLevelDetails["total_moves"]); 
        }
        catch
        {
        }
        return count;
    }

	/// <summary>
	/// Grants one extra move once the failed-attempt count for the current level reaches the cached
	/// max; otherwise 0.
	/// </summary>
	public int getAdditionalMovesAfterAttempts()
	{
		int addtionalMoves = 0;
		int failedAttemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL); 
		int maxAttempts = Int32.MaxValue;
		maxAttempts = GetMaxAttemptsForLevelFromConfig();
		// A max of -1 in the level's config disables the bonus. The floor in
		// GetMaxAttemptsForLevelFromConfig(true) keeps the cached value at 0 or more, so the
		// configured value is checked.
		if(RYConfigManager.SharedInstance().getMaxAttemptsForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false) != -1 && failedAttemptCount >= maxAttempts)
		{
			addtionalMoves = 1;
		}
		return addtionalMoves;
	}
    /// <summary>
    /// Reloads when needed and returns "total_recipes", or 3 when missing.
    /// </summary>
    public int getRecipeCountForLevel(int inlevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        int count = 3;
        try
        {
            count = System.Convert.ToInt32(mLevelDetails["total_recipes"]); 
        }
        catch
        {
        }
        return count;
    }
    
    /// <summary>
    /// "hearts_required" as an integer, 1 when missing.
    /// </summary>
    public int getRequiredEnergyCount()
    {
        int requireCount =1 ;
        try
        {
            requireCount = System.Convert.ToInt32(mLevelDetails["hearts_required"]); 
        }
        catch
        {
        }
        return requireCount;
    }
    /// <summary>
    /// Reloads when needed and returns the floor names for the theme from the dictionary-shaped
    /// "kitchen_env". Any exception, including a theme entry that is missing, is logged and leaves
    /// the empty list.
    /// </summary>
    public List<string> getEnvironmentDataForLevel(int inLevel, ThemeType theamType)
    {

        List<string> kitchenEnvironment = new List<string>();

      

        if(m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }
        List<System.Object> kitchenEnvList = null;
        try
        {
            kitchenEnvList = mLevelDetails[keyKitchenEnvironment] as List<System.Object>;

            kitchenEnvironment = GetFloorDataForLevel(theamType);
        }
        catch
        {
            RYUtilities.LogError("Kitchen environment not specified for level " + inLevel);
        }
        return kitchenEnvironment;
    }

	/// <summary>
	/// Returns "kitchen_set" as text, so 7 becomes "7"; a missing, null or zero value gives "101".
	/// </summary>
	public string getCurrentLevelKitchenSet()
	{
		string retValue = "101";
		if(mLevelDetails != null && mLevelDetails.ContainsKey("kitchen_set") && mLevelDetails["kitchen_set"] != null)
		{
			int val = Convert.ToInt32(mLevelDetails["kitchen_set"]);

			if(val != 0)
			{
				retValue = Convert.ToInt32(mLevelDetails["kitchen_set"]).ToString();
			}
		}
		return retValue;
	}
    /// <summary>
    /// Sine ease-in from minValue at attempts 0 to maxValue at attempts equal to maxAttempt: min +
    /// (max - min)(1 - cos(t/d · π/2)). With 5 of 10, min 0.2 and max 0.8 the result is about
    /// 0.376.
    /// </summary>
    float easeInSine(float attempts, float maxAttempt,float minValue, float maxValue)
    {
        float t = attempts;
        float b = minValue;
        float c = maxValue - minValue;
        float d = maxAttempt;
        return -c * UnityEngine.Mathf.Cos(t/d * (UnityEngine.Mathf.PI / 2)) + c + b;
    }
    /// <summary>
    /// Normalises attempts to 0..1, maps it through the grid manager's curve chosen by
    /// "attempts_curve", then scales the curve value into min..max. A maxAttempt of 0 forces t to
    /// 1; the float division before the check does not throw. A curve value of 0.5 with min 0.2 and
    /// max 0.6 gives 0.4.
    /// </summary>
    float customCurve(float attempts, float maxAttempt,float minValue, float maxValue)
    {
        float t = (float)attempts/maxAttempt;
        if(maxAttempt == 0)
        {
            t = 1;
        }
		float val = RYGameSceneManager.SharedInstance().mGridManager.getValueForCurve(t, this.getLevelsAttemptsCurve());
        return ((maxValue - minValue) * val + minValue);
    }
    
	/// <summary>
	/// Like customCurve but uses the "moves_curve" move curve; once the player's failed attempts
	/// reach the cached max it switches to the grid manager's after-max move curve, which takes no
	/// curve type.
	/// </summary>
	float customCurveWithnMoves(float attempts, float maxAttempt,float minValue, float maxValue)
	{
		float t = (float)attempts/maxAttempt;
		if(maxAttempt == 0)
		{
			t = 1;
		}

		float val = RYGameSceneManager.SharedInstance().mGridManager.getValueFormMoveCurve(t, this.getLevelsMoveCurve());

		if(RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) >= GetMaxAttemptsForLevelFromConfig())
		{
			val = RYGameSceneManager.SharedInstance().mGridManager.getValueFormMoveCurveAfterMaxAttempts(t);
		}

		return ((maxValue - minValue) * val + minValue);
	}

	/// <summary>
	/// "moves_curve" cast to the enum, eDefault on any failure.
	/// </summary>
	GameBalancingMovesCurve getLevelsMoveCurve()
	{
		GameBalancingMovesCurve curveType = GameBalancingMovesCurve.eDefault;
		try
		{
			curveType = (GameBalancingMovesCurve)Convert.ToInt32(mLevelDetails["moves_curve"]);
		}
		catch
		{
			curveType = GameBalancingMovesCurve.eDefault;
		}
		
		return curveType;
	}

	/// <summary>
	/// "attempts_curve" as an integer, 0 when missing.
	/// </summary>
	int getLevelsAttemptsCurve()
	{
		int curveType = 0;
		try
		{
			curveType = Convert.ToInt32(mLevelDetails["attempts_curve"]);
		}
		catch
		{
		}
		return curveType;
	}

	/// <summary>
	/// Progress through the moves sets where the magical share sits between its start and end
	/// values. After any out-of-moves purchase progress is measured against a fixed budget of 5, so
	/// 2 remaining gives (5 - 2) / 5 = 0.6. Otherwise remaining moves are clamped to maxMoves, so
	/// 15 of 20 gives 0.25. The ratio goes to the move curve on a 0–100 scale.
	/// </summary>
	float getMagicalPercentageDistributionForMoves(int remaingMoves, int maxMoves, int attempt, int noOutOfMovesPurchased)
	{
		int totalOutOfLimits = 5;
		
		float initial = getPercentageDistributionForMagical(attempt, noOutOfMovesPurchased);
		float final = getMagicalNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
		
		float indexRatio = 0;
		int remMoves = remaingMoves;
		if(noOutOfMovesPurchased > 0)
		{
			indexRatio = (float)(totalOutOfLimits - remMoves)/(float)totalOutOfLimits;
		}
		else
		{
			if(remMoves > maxMoves)
			{
				remMoves = maxMoves;
			}
			indexRatio = (float)(maxMoves - remMoves)/(float)maxMoves;
		}
		
		float retValue = 0;
		retValue = customCurveWithnMoves(indexRatio * 100, 100, initial, final);
		
		return retValue;
	}
    
	/// <summary>
	/// "initial_drop_percentage" converted to a whole number; only a failure gives 5, so an
	/// explicit 0 stays 0.
	/// </summary>
	public float GetIntialPercentageDropFromConfig()
	{
		float initialDrop = 0;
		try
		{
			initialDrop = Convert.ToInt32(mLevelDetails["initial_drop_percentage"]);
		}
		catch
		{
			initialDrop = 5;
		}
		return initialDrop;
	}

	/// <summary>
	/// Uses "in_dis_over" instead when the level sets "ovr_percent" and the final layout applies; a
	/// missing override key falls back to 5, not to the config value.
	/// </summary>
	public float GetIntialPercentageDrop()
	{
		float initialDrop = 0;
		try
		{
			if(IsDropPercentageAfterMaxAttemptOverriden() && CanLoadFinalLayout())
			{
				initialDrop = Convert.ToInt32(mLevelDetails["in_dis_over"]);
			}
			else
			{
				initialDrop = GetIntialPercentageDropFromConfig();
			}
		}
		catch
		{
			initialDrop = 5;
		}
		return initialDrop;
	}

	/// <summary>
	/// "final_drop_percentage" converted to a whole number; only a failure gives 80.
	/// </summary>
	public float GetFinalPercentageDropFromConfig()
	{
		float finalDrop = 0;
		try
		{
			finalDrop = Convert.ToInt32(mLevelDetails["final_drop_percentage"]);
		}
		catch
		{
			finalDrop = 80;
		}
		return finalDrop;
	}

	/// <summary>
	/// Uses "final_dis_over" under the same override condition; a missing override key gives 80.
	/// </summary>
	public float GetFinalPercentageDrop()
	{
		float finalDrop = 0;
		try
		{
			if(IsDropPercentageAfterMaxAttemptOverriden() && CanLoadFinalLayout())
			{
				finalDrop = Convert.ToInt32(mLevelDetails["final_dis_over"]);
			}
			else
			{
				finalDrop = GetFinalPercentageDropFromConfig();
			}
		}
		catch
		{
			finalDrop = 80;
		}
		return finalDrop;
	}

	/// <summary>
	/// Linear cap rising from the initial drop at attempt 0 to the final drop at attempt max - 1,
	/// then 2000 from attempt max on. With initial 5, final 80 and max 4 the step is 25, so
	/// attempts 0 to 3 give 5, 30, 55, 80 and attempt 4 gives 2000. The step divisor is held at 1
	/// or more so a max of 0 or 1 cannot divide by zero.
	/// </summary>
	float GetPercentageCapWhereDropHasToBeMade(int currentAttempt, bool dda)
	{
		float initial = GetIntialPercentageDrop();
		float final = GetFinalPercentageDrop();
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		int newAttempts = maxAttempts -1;
		newAttempts = newAttempts > 0 ? newAttempts : 1;
		
		float increment = (final - initial)/newAttempts;
		float result = 0;
		if(currentAttempt < maxAttempts)
		{
			result = initial + currentAttempt * increment;
		}
		else
		{
			result = 2000;
		}
		return result;
	}

	/// <summary>
	/// Uses the repeat-cycle object when that algorithm is enabled for the loaded level, otherwise
	/// the linear cap below.
	/// </summary>
	public float GetPercentageCapWhereToDrop(int currentAttempt)
	{
		float result = 0;
		if(RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(m_currentLevel))
		{
			if(mRepeatCycleDist != null)
			{
				result = mRepeatCycleDist.GetPercentageCapWhereDropHasToBeMade(currentAttempt);
			}
		}
		else
		{
			result = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
		}
		return result;
	}

	/// <summary>
	/// Completion percentage at which shares start to drop for the given attempt. The cap climbs
	/// linearly from the initial to the final drop over max attempts; with the new distribution
	/// algorithm on a non-move level it then walks back down from the final drop in a repeat cycle.
	/// </summary>
	public float GetPercentageCapWhereDropHasToBeMade(int currentAttempt)
	{
		float initial = GetIntialPercentageDrop();
		float final = GetFinalPercentageDrop();
		int maxAttempts = 0;
		// A negative DDA offset is applied to the attempt rather than to the max: the unadjusted
		// config max is used, and offset -2 turns attempt 3 into attempt 5.
		if(RYConfigManager.SharedInstance().IsEnableDDA())
		{
			int levelIndex = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
			int ddaOffsetValue = RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(levelIndex);
			if(ddaOffsetValue < 0)
			{
				maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(levelIndex, false);
				currentAttempt -= ddaOffsetValue;
			}
			else
			{
				maxAttempts = GetMaxAttemptsForLevelFromConfig();
			}
		}
		else
		{
			maxAttempts = GetMaxAttemptsForLevelFromConfig();
		}
		
		// Step between attempts; the divisor is floored at 1 so a max of 0 or 1 cannot divide by
		// zero.
		int newAttempts = maxAttempts -1;
		newAttempts = newAttempts > 0 ? newAttempts : 1;
		
		float increment = (final - initial)/newAttempts;
		float result = 0;
		int currentAttempts = currentAttempt;
		bool repeatCycle = false;
		// The repeat cycle counts attempts past the max from 0 again: max 4 and attempt 5 give
		// cycle position 1, and a max of 0 keeps the position at 0.
		if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased)
		{
			if(currentAttempt >= maxAttempts)
			{
				repeatCycle = true;
				if(maxAttempts == 0)
				{
					currentAttempts = 0;
				}
				else
				{
					currentAttempts -= maxAttempts;
				}
			}
		}

		// Without the new algorithm an attempt at or past the max returns 2000. With it on a
		// move-based level the ascending line keeps going past the final drop, so initial 5, final
		// 80, max 4 and attempt 5 give 130.
		if(currentAttempt < maxAttempts || RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled())
		{
			// Descending leg: with initial 5, final 80 and max 4, attempts 4 to 7 give 80, 55, 30
			// and 5, and attempt 8 gives -20, which is clamped to 0 below.
			if(repeatCycle && RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled())
			{
				result = final - currentAttempts * increment;

				// With a max of 1 the step becomes final - initial. For initial 5 and final 80,
				// attempt 1 gives 80, and attempts 2 and 3 give 80 - 3·75 and 80 - 2·75, both
				// clamped to 0.
				if(maxAttempts == 1)
				{
					if(currentAttempt == 2)
					{
						currentAttempts = 3;
					}

					newAttempts = maxAttempts;
					newAttempts = newAttempts > 0 ? newAttempts : 1;
					
					increment = (final - initial)/newAttempts;
					result = final - currentAttempts * increment;
				}

				// When initial and final are equal the descending leg stays flat, so the cap is
				// forced to 0 once the attempt reaches twice the max, or 4 when the max is 1; with
				// both at 50 and max 3, attempts 3 to 5 give 50 and attempt 6 gives 0.
				if(increment == 0)
				{
					if(maxAttempts == 1 && currentAttempt >= 4)
					{
						result = 0;
					}
					else if(currentAttempt >= 2 * maxAttempts)
					{
						result = 0;
					}
				}
				if(result < 0)
				{
					result = 0;
				}
			}
			else
			{
				// Ascending leg: the initial drop plus one step per attempt.
				result = initial + currentAttempts * increment;
			}
		}
		else
		{
			result = 2000;
		}
		return result;
	}
    
	/// <summary>
	/// Amount to subtract from one target's share once completion reaches the cap. The ingredient's
	/// value minus 1 indexes the five-entry initial distribution. The share is split into max + 1
	/// parts and one part is kept: share 0.3 with max 5 gives parts of 0.05 and a drop of 0.25, and
	/// each moves purchase keeps one more part, so two purchases drop 0.15. Enough purchases make
	/// the value negative, which raises the share.
	/// </summary>
	float dropTargetIngredientPercentageBy(IngredientsType ingType, float percentageCompleted, int currentAttempt)
	{
		float result = 0;

		float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
		int maxAttampt = GetMaxAttemptsForLevelFromConfig();
		float[] intialValues= GetIntialDistributionFromConfigForLevel();

		int type = (int)ingType - 1;
		float eachAttempt = ((1/(float)(maxAttampt + 1)) * intialValues[type]);
		float dropValue = intialValues[type] - eachAttempt ;

		if(percentageCompleted >= percentageCap)
		{
			result = dropValue - (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * eachAttempt);
		}
		else
		{
			result = 0;
		}

		return result;
	}

	/// <summary>
	/// True when the completion has reached the drop cap for this attempt; the cap does not depend
	/// on the ingredient type.
	/// </summary>
	bool dropTargetIngredientPercentageByHappening(IngredientsType ingType, float percentageCompleted, int currentAttempt)
	{
		bool result = false;
		
		float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
		int maxAttampt = GetMaxAttemptsForLevelFromConfig();
		float[] intialValues= GetIntialDistributionFromConfigForLevel();

		int type = (int)ingType - 1;
		float eachAttempt = ((1/(float)(maxAttampt + 1)) * intialValues[type]);
		float dropValue = intialValues[type] - eachAttempt ;
		
		result = percentageCompleted >= percentageCap;
		return result;
	}

	/// <summary>
	/// Same completion-against-cap test, used by the non-ingredient builder with cumulative
	/// completion.
	/// </summary>
	bool dropTargetIngredientPercentageByForNonIngredientTypeHappening(IngredientsType ingType, float percentageCompleted, int currentAttempt)
	{
		bool result = false;
		
		float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
		int maxAttampt = GetMaxAttemptsForLevelFromConfig();
		float[] intialValues= GetIntialDistributionFromConfigForLevel();

		float[] finalValues= getFinalDistributionFromConfigForLevel(RYUserConfigManager.SharedInstance().getSavedPlayerCategoryTypeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL), 
		                                                          currentAttempt, maxAttampt);

		
		int type = (int)ingType - 1;
		float eachAttempt = ((1/(float)(maxAttampt + 1)) * intialValues[type]);
		float dropValue = intialValues[type] - finalValues[type] ;
		
		result = percentageCompleted >= percentageCap;
		return result;
	}


	/// <summary>
	/// Like dropTargetIngredientPercentageBy, but the base drop is the gap between the initial
	/// share and the attempt-blended final share: initial 0.3 and final 0.1 give 0.2, less one part
	/// of initial / (max + 1) per moves purchase.
	/// </summary>
	float dropTargetIngredientPercentageByForNonIngredientType(IngredientsType ingType, float percentageCompleted, int currentAttempt)
	{
		float result = 0;
		
		float percentageCap = GetPercentageCapWhereDropHasToBeMade(currentAttempt);
		int maxAttampt = GetMaxAttemptsForLevelFromConfig();
		float[] intialValues= GetIntialDistributionFromConfigForLevel();
		float[] finalValues= getFinalDistributionFromConfigForLevel(RYUserConfigManager.SharedInstance().getSavedPlayerCategoryTypeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL), 
		                                                          currentAttempt, maxAttampt);

		
		int type = (int)ingType - 1;
		float eachAttempt = ((1/(float)(maxAttampt + 1)) * intialValues[type]);
		float dropValue = intialValues[type] - finalValues[type] ;
		
		if(percentageCompleted >= percentageCap)
		{
			result = dropValue - (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * eachAttempt);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns "cell_fall_pattern" as enum values, falling back to a single eRandomFall, so callers
	/// can take the pattern counter modulo Count without dividing by zero.
	/// </summary>
	public List<CellFallTypes> getCellFallPatternForLevel()
	{
		List<CellFallTypes> returnValue = new List<CellFallTypes>();
		
		if(mLevelDetails != null && mLevelDetails.ContainsKey("cell_fall_pattern"))
		{
			List<System.Object> cellFallPattern = mLevelDetails["cell_fall_pattern"] as List<System.Object>;

			if(cellFallPattern != null)
			{
				for(int i = 0 ; i < cellFallPattern.Count ; i++)
				{
					CellFallTypes type = (CellFallTypes)System.Convert.ToInt32(cellFallPattern[i]);
					returnValue.Add(type);
				}
			}
		}

		//default
		if(returnValue.Count == 0)
		{
			returnValue.Add(CellFallTypes.eRandomFall);
		}

		return returnValue;
	}

	/// <summary>
	/// Builds six shares indexed by ingredient type value, with slot 0 at 0 and slots 1 to 5 copied
	/// from the initial distribution. Cumulative goal completion decides whether every valid
	/// ingredient's share is lowered, the cell fall type is chosen on the shared player, and the
	/// share removed is spread evenly over slots that are neither targets nor slot 0.
	/// </summary>
	float[] getPercentageDistributionForNonIngredientBased(int currentAttempt)
	{
		float[] intialValues = GetIntialDistributionFromConfigForLevel();

		float[] retValue = new float[6];

		retValue[0] = 0;
		for(int i = 0; i < intialValues.Length ; i++) 
		{
			// Needs the cached initial distribution to hold five entries, matching slots 1 to 5.
			retValue[i + 1] = intialValues[i];
		}

		int maxAttempt = GetMaxAttemptsForLevelFromConfig();
		// Targets outside mValidIngredients are removed, so only valid types become protected
		// slots.
		List<IngredientsType> targetIngredients = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();
        
		//Removing other than Normal Ingredient
		for(int i = targetIngredients.Count - 1 ; i >= 0 ; --i)
		{
			bool contains = false;
			
			for(int j = 0 ; j < RYGamePlayer.SharedInstance().mValidIngredients.Length ; ++j)
			{
				if(RYGamePlayer.SharedInstance().mValidIngredients[j] == targetIngredients[i])
				{
					contains = true;
					break;
				}
			}
			
			if(!contains)
			{
				targetIngredients.RemoveAt(i);
			}
		}

		// Getting the ingredient types
		List<int> promotedTargetIngredients = new List<int>();
		
		// Target slots plus slot 0 are left out when the freed share is redistributed below.
		for(int i = 0; i < targetIngredients.Count ; ++i)
		{
			promotedTargetIngredients.Add((int)targetIngredients[i]);
		}
		promotedTargetIngredients.Add(0);    // for light sweet.
		
		
		// Completion across all goals, compared with the single cap for this attempt.
		float percentageCompleted = RYGamePlayer.SharedInstance().cumulativePercentageOfGoalCompletion(false);

		bool isTargetEqualOrPassed = false;
		// The cap depends only on the attempt, so the first valid ingredient decides the result
		// and the loop stops there.
		for(int i = 0; i < RYGamePlayer.SharedInstance().mValidIngredients.Length ; i++)
		{
			isTargetEqualOrPassed = dropTargetIngredientPercentageByForNonIngredientTypeHappening(RYGamePlayer.SharedInstance().mValidIngredients[i], 
				percentageCompleted, currentAttempt);
			
			if(isTargetEqualOrPassed)
			{
				break;
			}
		}

		mIsDistributionDropped = isTargetEqualOrPassed;

		// Easy falls start at the max, or at twice the max under the new algorithm on non-move
		// levels; max 5 then gives attempt 10.
		int fallDropAttemptCount = maxAttempt;
		if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased)
		{
			fallDropAttemptCount = 2 * maxAttempt;
		}

		// Past that point, replays and grids with no cell fall yet get random falls, custom easy
		// levels get the custom easy fall, and the rest get the easy fall.
		if(currentAttempt >= fallDropAttemptCount)
		{
			if(HasAlreadyCompletedTheLevel())
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
			else if(RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
            else if (IsCustomEasyFallLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eCustomEasyFall;
            }
			else
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eEasyFall;
			}
		}
		else if(isTargetEqualOrPassed)
		{
			// After the drop with purchased moves, the pattern counter is advanced before it is
			// read, and a hard fall from the pattern becomes random under the new algorithm on
			// non-move levels. Without purchases the fall is hard unless the level has replays.
			if(RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
			{
				// If the player purchases the moves.
				List<CellFallTypes> cellFallPattern = getCellFallPatternForLevel();
				// The modulo keeps the counter inside the pattern; with a three-entry pattern a
				// counter of 2 wraps to 0.
				RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallPattern.Count;

				if(HasAlreadyCompletedTheLevel())
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
				}
				else
				{
					CellFallTypes fallType = cellFallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];

					if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased && fallType == CellFallTypes.eHardFall)
					{
						fallType = CellFallTypes.eRandomFall;
					}

					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = fallType;
				}
			}
			else
			{
				if(HasAlreadyCompletedTheLevel())
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
				}
				else
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eHardFall;
				}
			}
		}
		else
		{
			// Before the drop the pattern is followed in order: the counter is read, then
			// advanced. The stored counter must already be below the pattern length for the read
			// to succeed.
			List<CellFallTypes> cellFallPattern = getCellFallPatternForLevel();

			if(HasAlreadyCompletedTheLevel())
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
			else
			{
				CellFallTypes fallType = cellFallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];

				if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased && fallType == CellFallTypes.eHardFall)
				{
					fallType = CellFallTypes.eRandomFall;
				}

				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = fallType;
				RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallPattern.Count;
			}
		}
		
		// Each valid type's slot loses its drop; the drop is 0 for every type unless completion
		// reached the cap.
		for(int i = 0; i < RYGamePlayer.SharedInstance().mValidIngredients.Length ; i++)
		{
			retValue[(int)RYGamePlayer.SharedInstance().mValidIngredients[i]]  
				-= dropTargetIngredientPercentageByForNonIngredientType(RYGamePlayer.SharedInstance().mValidIngredients[i], percentageCompleted, currentAttempt);
		}
		
		// Negative shares are clamped to 0 before summing.
		for(int i = 0; i < retValue.Length ; i++)
		{
			retValue[i] = retValue[i] < 0 ? 0 : retValue[i];
		}
		
		// The sum is in percent; its gap to 100 is what the redistribution adds back.
		float sum = 0;
		for(int i = 0; i < retValue.Length ; i++)
		{
			sum += (retValue[i] * 100);
		}
		
		// Worked example: shares [0, .2, .2, .2, .2, .2] with type 1 dropped by .1 sum to 90;
		// slots 0 and 1 are protected, so the other four each gain 2.5 percent, giving [0, .1,
		// .225, .225, .225, .225]. A negative gap lowers those slots instead.
		float inc = 100 - sum;
		int length = 0;

		for(int i = 0 ; i < retValue.Length ; i++)
		{
			if(!promotedTargetIngredients.Contains(i))
			{
				++length;
			}
		}

		float addVal = inc / length;

		for(int i = 0 ; i < retValue.Length ; i++)
		{
			if(!promotedTargetIngredients.Contains(i))
			{
				retValue[i] += addVal / 100;
			}
		}
		return retValue;
	}

	/// <summary>
	/// True when the stored replay count for the player's current level is above 0.
	/// </summary>
	bool HasAlreadyCompletedTheLevel()
	{
		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return replayCount > 0;
	}

	/// <summary>
	/// The distribution builders overwrite this on each call, so callers read it right after
	/// building a distribution.
	/// </summary>
	public bool DropPercentageReached
	{
		get
		{
			return mIsDistributionDropped;
		}
		set
		{
			mIsDistributionDropped = value;
		}
	}
    
	/// <summary>
	/// Like the non-ingredient builder, but only the five normal ingredient types can be targets,
	/// each target is tested against its own completion percentage, and only target slots lose
	/// share. Its purchased-moves branch reads the pattern counter without advancing it.
	/// </summary>
	float[] getPercentageDistributionForIngredientBased(int currentAttempt)
	{
		float[] intialValues = GetIntialDistributionFromConfigForLevel();

		float[] retValue = new float[6];

		retValue[0] = 0;
		for(int i = 0; i < intialValues.Length ; i++) 
		{
			retValue[i + 1] = intialValues[i];
		}

		int maxAttempt = GetMaxAttemptsForLevelFromConfig();
		List<IngredientsType> targetIngredients = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();
		// The five normal ingredient types used to filter the targets.
		List<IngredientsType> ingredientTypes = new List<IngredientsType>();
		ingredientTypes.Add(IngredientsType.eFruits);
		ingredientTypes.Add(IngredientsType.eMeat);
		ingredientTypes.Add(IngredientsType.eVeggies);
        ingredientTypes.Add(IngredientsType.eMilkProducts);
        ingredientTypes.Add(IngredientsType.eSpices);

		//Removing other than Normal Ingredient
		for(int i = targetIngredients.Count - 1 ; i >= 0 ; --i)
		{
			bool contains = false;

			for(int j = 0 ; j < ingredientTypes.Count ; ++j)
			{
				if(ingredientTypes[j] == targetIngredients[i])
				{
					contains = true;
					break;
				}
			}
			
			if(!contains)
			{
				targetIngredients.RemoveAt(i);
			}
		}

		// Getting the ingredient types
		List<int> promotedTargetIngredients = new List<int>();
		
		for(int i = 0; i < targetIngredients.Count ; ++i)
		{
			promotedTargetIngredients.Add((int)targetIngredients[i]);
		}
		promotedTargetIngredients.Add(0);    // for light sweet.

		bool isTargetEqualOrPassed = false;
		// Stops at the first target whose own completion has reached the cap.
		for(int i = 0; i < targetIngredients.Count ; i++)
		{
			isTargetEqualOrPassed = dropTargetIngredientPercentageByHappening(targetIngredients[i], 
			                                                           RYGamePlayer.SharedInstance().percentageOfGoalCompleted(targetIngredients[i]), currentAttempt);

			if(isTargetEqualOrPassed)
			{
				break;
			}
		}

		mIsDistributionDropped = isTargetEqualOrPassed;

		int fallDropAttemptCount = maxAttempt;
		if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased)
		{
			fallDropAttemptCount = 2 * maxAttempt;
		}

		if(currentAttempt >= fallDropAttemptCount)
		{
			if(HasAlreadyCompletedTheLevel())
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
			else if(RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
			else if (IsCustomEasyFallLevel())
			{
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eCustomEasyFall;
			}
			else
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eEasyFall;
			}
		}
		else if(isTargetEqualOrPassed)
		{
			if(RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
			{
				// If the player purchases the moves.
				List<CellFallTypes> cellFallPattern = getCellFallPatternForLevel();

				if(HasAlreadyCompletedTheLevel())
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
				}
				else
				{
					CellFallTypes fallType = cellFallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];

					if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased && fallType == CellFallTypes.eHardFall)
					{
						fallType = CellFallTypes.eRandomFall;
					}

					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = fallType;
				}
			}
			else
			{
				if(HasAlreadyCompletedTheLevel())
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
				}
				else
				{
					RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eHardFall;
				}
			}
		}
		else
		{
			List<CellFallTypes> cellFallPattern = getCellFallPatternForLevel();

			if(HasAlreadyCompletedTheLevel())
			{
				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = CellFallTypes.eRandomFall;
			}
			else
			{
				CellFallTypes fallType = cellFallPattern[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];

				if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased && fallType == CellFallTypes.eHardFall)
				{
					fallType = CellFallTypes.eRandomFall;
				}

				RYGamePlayer.SharedInstance().CELL_FALL_TYPE = fallType;
				RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallPattern.Count;
			}
		}
		

		// Only target slots are lowered here; the unprotected slots gain share below.
		for(int i = 0; i < targetIngredients.Count ; i++)
		{
			retValue[(int)targetIngredients[i]]  
				-= dropTargetIngredientPercentageBy(targetIngredients[i], RYGamePlayer.SharedInstance().percentageOfGoalCompleted(targetIngredients[i]), currentAttempt);
		}

		for(int i = 0; i < retValue.Length ; i++)
		{
			retValue[i] = retValue[i] < 0 ? 0 : retValue[i];
		}

		float sum = 0;
		for(int i = 0; i < retValue.Length ; i++)
		{
				sum += (retValue[i] * 100);
		}

		float inc = 100 - sum;
		int length = 0;
		for(int i = 0 ; i < retValue.Length ; i++)
		{
			if(!promotedTargetIngredients.Contains(i))
			{
				++length;
			}
		}

		// Same redistribution as the non-ingredient builder: a 10 percent gap over four
		// unprotected slots adds .025 to each.
		float addVal = inc / length;

		for(int i = 0 ; i < retValue.Length ; i++)
		{
			if(!promotedTargetIngredients.Contains(i))
			{
				retValue[i] += addVal / 100;
			}
		}
		return retValue;
	}
    
	/// <summary>
	/// Move-based shares: the attempt-curve start and the purchase-adjusted end are blended per
	/// type by how far through the moves the player is. Progress is measured as in
	/// getMagicalPercentageDistributionForMoves, so after a purchase 2 remaining of the fixed 5
	/// gives 0.6. Slot 0 stays 0 and slots 1 to 5 hold the blended shares.
	/// </summary>
	float[] getPercentageDistributionForMoves(int remaingMoves, int maxMoves, int attempt, int noOutOfMovesPurchased)
	{
		int totalOutOfLimits = 5;
		
		float[] initial = getPercentageDistribution(attempt, noOutOfMovesPurchased);
		float[] final = getNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
		
		float indexRatio = 0;
		int remMoves = remaingMoves;
		if(noOutOfMovesPurchased > 0)
		{
			indexRatio = (float)(totalOutOfLimits - remMoves)/(float)totalOutOfLimits;
		}
		else
		{
			if(remMoves > maxMoves)
			{
				remMoves = maxMoves;
			}
			indexRatio = (float)(maxMoves - remMoves)/(float)maxMoves;
		}
		
		float time = indexRatio * 200 + 200; 
		
		float[] retValue = new float[6];
		retValue[0] = 0;

		for(int i = 0 ; i < 5 ; i++)
		{
			retValue[i + 1] = customCurveWithnMoves(indexRatio * 100, 100, initial[i], final[i]);
		}
		
		return retValue;
	}

	/// <summary>
	/// Returns the array cached by updateDetails, null before the first load. The array itself is
	/// returned, so writing into it changes later results for every caller.
	/// </summary>
	public float[] GetIntialDistributionFromConfigForLevel()
	{
		return mIntialDistributionFromConfigForLevel;
	}

	/// <summary>
	/// Reads "initial_distribution_final" only when the repeat-cycle algorithm is off and the final
	/// layout applies; otherwise, or when the key is missing, each share is 1/5. The config list
	/// needs at least five entries.
	/// </summary>
	float[] GetIntialDistributionAfterMaxAttemptLevel()
	{
		float[] initialDistribution = new float[5];

		List<System.Object> initialDistributionObj = null;
		
		if(!RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(m_currentLevel) && CanLoadFinalLayout())
		{
			try
			{
				initialDistributionObj = mLevelDetails["initial_distribution_final"] as List<System.Object>;
			}
			catch
			{
			}
		}
		
		if(initialDistributionObj != null)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				initialDistribution[i] = (float)System.Convert.ToDecimal(initialDistributionObj[i]);
			}
		}
		else
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				initialDistribution[i] =  1 / 5f;
			}
		}

		return initialDistribution;
	}

	/// <summary>
	/// Falls back from "initial_distribution_final" to "initial_distribution" and then to five
	/// shares of 1/5; this feeds the repeat-cycle constructor.
	/// </summary>
	float[] GetIntialDistributionAfterMaxFromConfigForLevel()
	{
		float[] initialDistribution = new float[5];
		
		List<System.Object> initialDistributionObj = null;

		try
		{
			initialDistributionObj = mLevelDetails["initial_distribution_final"] as List<System.Object>;
		}
		catch
		{
		}
		
		if(initialDistributionObj == null)
		{
			try
			{
				initialDistributionObj = mLevelDetails["initial_distribution"] as List<System.Object>;
			}
			catch
			{
			}
		}
		
		if(initialDistributionObj != null)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				initialDistribution[i] = (float)System.Convert.ToDecimal(initialDistributionObj[i]);
			}
		}
		else
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				initialDistribution[i] =  1 / 5f;
			}
		}
		
		return initialDistribution;
	}

	/// <summary>
	/// Chooses the list for the cached distribution. Because &amp;&amp; binds tighter than ||, the
	/// final list is taken when the final layout applies and either both the repeat-cycle and new
	/// algorithms are off or the level is move-based. A missing key falls to
	/// "initial_distribution", then to 1/5 each.
	/// </summary>
	float[] GetIntialDistributionFromConfigForLevel(bool firstTime)
	{
		float[] initialDistribution = new float[5];
		
		List<System.Object> initialDistributionObj = null;
		
		if(CanLoadFinalLayout())
		{
			try
			{
				if(!RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(m_currentLevel) && 
					!RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() || CurrentBalancingMethod == BalancinMethods.eMoveBased)
				{
					initialDistributionObj = mLevelDetails["initial_distribution_final"] as List<System.Object>;
				}
				else
				{
					initialDistributionObj = mLevelDetails["initial_distribution"] as List<System.Object>;
				}
			}
			catch
			{
			}
		}
		
		if(initialDistributionObj == null)
		{
			try
			{
				initialDistributionObj = mLevelDetails["initial_distribution"] as List<System.Object>;
			}
			catch
			{
			}
		}

		if(initialDistributionObj != null)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				// Values pass through decimal before float, so numbers parsed as long or double
				// both convert.
				initialDistribution[i] = (float)System.Convert.ToDecimal(initialDistributionObj[i]);
			}
		}
		else
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				initialDistribution[i] =  1 / 5f;
			}
		}
		return initialDistribution;
	}
    
    /// <summary>
    /// A whole-number percent scaled to a fraction: 15 becomes 0.15, and a missing key gives 0.
    /// </summary>
    float getMagicalIntialDistributionFromConfigForLevel()
    {
        float initial = 0f;
		try
		{
			initial = Convert.ToInt32(mLevelDetails["magical_initial_distribution"]);
		}
		catch
		{
		}
        initial /= 100; 
        return initial;
    }
    
	/// <summary>
	/// Under the new algorithm on non-move levels each share moves from initial toward final by the
	/// closeness percentage: initial 0.2, final 0.1 and closeness 60 give 0.2 + (0.1 - 0.2) · 0.6 =
	/// 0.14. Otherwise the plain final distribution is returned.
	/// </summary>
	public float[] getFinalDistributionFromConfigForLevel(PlayerCategoryType playerType, int currentAttempt, int maxattmept)
	{
		float[] retValue = new float[5];
		if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased)
		{
			float[] initialValues = GetIntialDistributionFromConfigForLevel();
			float[] finalValues = getFinalDistributionFromConfigForLevel();
			float percentageOfClosenessToFinalDistribution = getPercentageOfClosenessToFinalDistribution(playerType, currentAttempt, maxattmept);
			percentageOfClosenessToFinalDistribution /= 100f;

			for(int i = 0 ; i < initialValues.Length ; i++) 
			{
				retValue[i] = (finalValues[i] - initialValues[i]) * percentageOfClosenessToFinalDistribution + initialValues[i];
			}
		}
		else
		{
			retValue = getFinalDistributionFromConfigForLevel();
		}
		return retValue;
	}

	/// <summary>
	/// "ovr_close" through Convert.ToBoolean, false when missing.
	/// </summary>
	bool IsPercentageOfClosenessOverriden()
	{
		bool returnVal = false;
		try
		{
			returnVal = Convert.ToBoolean(mLevelDetails["ovr_close"]);
		}
		catch
		{
		}
		return returnVal;
	}

	/// <summary>
	/// "ovr_percent" through Convert.ToBoolean, false when missing.
	/// </summary>
	bool IsDropPercentageAfterMaxAttemptOverriden()
	{
		bool returnVal = false;
		try
		{
			returnVal = Convert.ToBoolean(mLevelDetails["ovr_percent"]);
		}
		catch
		{
		}
		return returnVal;
	}

	/// <summary>
	/// With the level's override, "nw_per_dist" is used, 100 if missing, except that
	/// eBeggingAccumulator players and attempts at twice the max or more get 100. Without the
	/// override the global config supplies the value.
	/// </summary>
	float getPercentageOfClosenessToFinalDistribution(PlayerCategoryType playerCat, int currentAttempt, int maxattempt)
	{
		float percentage = 100;
		if(IsPercentageOfClosenessOverriden())
		{
			try
			{
				percentage = Convert.ToInt32(mLevelDetails["nw_per_dist"]);
			}
			catch
			{
			}

			if(playerCat == PlayerCategoryType.eBeggingAccumulator)
			{
				percentage = 100;
			}
			else if(currentAttempt >= 2 * maxattempt)
			{
				percentage = 100;
			}
		}
		else
		{
			percentage = RYConfigManager.SharedInstance().getPercentageOfClosenessToFinalDistribution(playerCat, currentAttempt, maxattempt);
		}
		return percentage;
	}
    
    /// <summary>
    /// Under the new algorithm on non-move levels with the final layout applying, the final-layout
    /// initial list serves as the final distribution; otherwise "final_distribution", then 1/5
    /// each.
    /// </summary>
    public float[] getFinalDistributionFromConfigForLevel()
    {
        float[] finalDistribution= new float[5];
        
        List<System.Object> finalDistributionObj = null;
        
        if(RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() && CurrentBalancingMethod != BalancinMethods.eMoveBased && CanLoadFinalLayout())
        {
            try
            {
                finalDistributionObj = mLevelDetails["initial_distribution_final"] as List<System.Object>;
            }
            catch
            {
            }
        }
        
        if(finalDistributionObj == null)
        {
            try
            {
                finalDistributionObj = mLevelDetails["final_distribution"] as List<System.Object>;
            }
            catch
            {
            }
        }
        if(finalDistributionObj != null)
        {
            for(int i = 0 ; i < 5 ; i++)
            {
                finalDistribution[i] = (float)System.Convert.ToDecimal(finalDistributionObj[i]);
            }
        }
        else
        {
            for(int i = 0 ; i < 5 ; i++)
            {
                finalDistribution[i] =  1/5f;
            }
        }
        return finalDistribution;
    }
    
    
    /// <summary>
    /// Same scaling as the magical start value: 40 becomes 0.4.
    /// </summary>
    float getMagicalFinalDistributionFromConfigForLevel()
    {
        float final = 0f;
        try
        {
            final = Convert.ToInt32(mLevelDetails["magical_final_distribution"]);
        }
        catch
        {
        }
        final /= 100; 
        return final;
    }
    
    
    /// <summary>
    /// Sets CURRENT_LEVEL on the shared player before reading, so later reads keyed on the player's
    /// level see this level. The two totals are percent sums of the final and initial
    /// distributions.
    /// </summary>
    public void testPercentage(int levl)
    {
        RYGamePlayer.SharedInstance().CURRENT_LEVEL = levl;
        
        float[] finalDistribution = getFinalDistributionFromConfigForLevel();
        
        float tot = 0;
        for(int i = 0 ; i < finalDistribution.Length ; i++)
        {
            tot += (finalDistribution[i] * 100);
        }

		if(tot < 100)
		{
		}


        float[] initialDist = GetIntialDistributionFromConfigForLevel();
        
        float tot1 =0;
        for(int i = 0 ; i < initialDist.Length ; i++)
        {
            tot1 += (initialDist[i] * 100);
        }

		if(tot1 < 100)
		{
		}
    }

	/// <summary>
	/// Cached value; 10 until a level loads.
	/// </summary>
	public int GetMaxAttemptsForLevelFromConfig()
	{
		return mMaxAttemptsForLevelFromConfig;
	}

	/// <summary>
	/// Starts from "max_attempts", or 10. With custom max attempts active the smaller value wins,
	/// so config 8 and custom 6 give 6. On a play with no replays the stored DDA offset is added
	/// and the result floored at 0: 6 with offset -3 gives 3, and with offset -10 gives 0.
	/// </summary>
	int GetMaxAttemptsForLevelFromConfig(bool firstTime)
	{
        int count = 10;
        try
        {
            count = Convert.ToInt32(mLevelDetails[kMaxAttemptsKey]);
        }
        catch
        {
        }

		if(RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS)
		{
			count = (RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() >= count) ? count : RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts();
		}

		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		if(replayCount == 0)
		{
			count += RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		}
		
		if(count < 0)
		{
			count = 0;
		}

        return count;
	}

	/// <summary>
	/// Decides whether the "_final" layouts and distributions apply. Repeat-cycle levels build a
	/// temporary distribution object from the current config and ask it; other levels compare the
	/// failed-attempt count, or the replay failure count when the level has been replayed, with the
	/// cached max. A cached max of 0 makes this true from the first attempt.
	/// </summary>
	public bool CanLoadFinalLayout()
	{
		bool isMaxAttempts = false;
		int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
		
		if(RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(level))
		{
			int currentAttempt = GetCurrentFailedAttemptCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			RYRepeatCycleDistribution repeatCycleDist = new RYRepeatCycleDistribution(
				RYConfigManager.SharedInstance().GetTraingleNoToLoadFinalLayout(), GetMaxAttemptsForLevelFromConfig(), GetIntialPercentageDropFromConfig(),
				RYConfigManager.SharedInstance().GetIncreaseInitialDropPercentageByPercentage(), GetFinalPercentageDropFromConfig(),
				GetIntialDistributionFromConfigForLevel(), GetIntialDistributionAfterMaxFromConfigForLevel(), getFinalDistributionFromConfigForLevel(), getCellFallPatternForLevel());
			return repeatCycleDist.CanLoadFinalLayout(currentAttempt);
		}
		else
		{
			int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			
			int failedAttemptCount = 0;
			if(replayCount > 0)
			{
				failedAttemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			}
			else
			{
				failedAttemptCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			}
			
			int maxAttempts = GetMaxAttemptsForLevelFromConfig();
			
			if(failedAttemptCount >= maxAttempts)
			{
				isMaxAttempts = true;
			}
			return isMaxAttempts;
		}
	}

	/// <summary>
	/// The out-of-moves allowance shrinks linearly with attempts and rounds up: max 9 gives a total
	/// of 3, and attempt 4 gives 3 - 12 / 9 ≈ 1.67, rounded up to 2.
	/// </summary>
	int getOutOfMovesLimitForCurrentAttempt(int attempt)
	{
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		int totalOutOfMoves = getOutOfMovesLimit();
		
		float result = totalOutOfMoves - ((float)(totalOutOfMoves * attempt)) / (float)maxAttempts;
		
		int retValue = 0;
		retValue = UnityEngine.Mathf.CeilToInt(result);
		
		return retValue;
	}
    
	/// <summary>
	/// A third of the cached max, rounded: 10 gives 3 and 8 gives 3.
	/// </summary>
	int getOutOfMovesLimit()
	{
		int outOfMovesLimit = 0;
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		outOfMovesLimit = UnityEngine.Mathf.RoundToInt(maxAttempts / 3f);
		return outOfMovesLimit;
	}

	/// <summary>
	/// How far the magical end value sits toward its configured final value: 80 percent with no
	/// purchases, rising by up to 20 percent across the allowance and reaching 100 once purchases
	/// meet it. With an allowance of 2, one purchase gives 90. At or past the max the configured
	/// final value is returned directly.
	/// </summary>
	float getMagicalNewFinalDistributionForLevel(int attempt, int outOfMovesPurchaseCount)
	{

		int totalOutOfMoves = getOutOfMovesLimitForCurrentAttempt(attempt);
		// Floored at 1 so the purchase ratio below never divides by zero.
		totalOutOfMoves = totalOutOfMoves > 0 ? totalOutOfMoves : 1;
		
		float initial = getMagicalIntialDistributionFromConfigForLevel();
		float final = getMagicalFinalDistributionFromConfigForLevel();
		
		float percentageOfResult = 80;
		
		if(outOfMovesPurchaseCount >= totalOutOfMoves)
		{
			percentageOfResult = 100;
		}
		else
		{
			percentageOfResult += 20 * ((float)outOfMovesPurchaseCount / (float)totalOutOfMoves);
		}
		
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		float result = 0;
		if(attempt >= maxAttempts)
		{
			result = final;
		}
		else
		{
			result = customCurve(percentageOfResult, 100, initial, final);
		}
		
		return result;
	}
    
	/// <summary>
	/// Per-type version of getMagicalNewFinalDistributionForLevel over the five config shares.
	/// </summary>
	float[] getNewFinalDistributionForLevel(int attempt, int outOfMovesPurchaseCount)
	{
		int totalOutOfMoves = getOutOfMovesLimitForCurrentAttempt(attempt);
		totalOutOfMoves = totalOutOfMoves > 0 ? totalOutOfMoves : 1;
		
		float[] initial = GetIntialDistributionFromConfigForLevel();
		float[] final = getFinalDistributionFromConfigForLevel();

		float percentageOfResult = 80;
		
		if(outOfMovesPurchaseCount >= totalOutOfMoves)
		{
			percentageOfResult = 100;
		}
		else
		{
			percentageOfResult += 20 * ((float)outOfMovesPurchaseCount/(float)totalOutOfMoves);
		}

		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		float[] retValue = new float[5];
		
		if(attempt >= maxAttempts)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				retValue[i] = final[i];
			}
		}
		else
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				retValue[i] = customCurve(percentageOfResult, 100, initial[i], final[i]);
			}
		}
		
		return retValue;
	}
    
	/// <summary>
	/// Start shares for the move-based path: below the max each type follows the attempts curve
	/// from its initial share toward the purchase-adjusted final, and at or past the max the
	/// adjusted final is used as is.
	/// </summary>
	float[] getPercentageDistribution(int attempt, int noOutOfMovesPurchased)
	{
		float[] initial = GetIntialDistributionFromConfigForLevel();
		float[] final = getNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		float[] retValue = new float[5];
		if(attempt >= maxAttempts)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				retValue[i] =  final[i];
			}
		}
		else
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				retValue[i] = customCurve(attempt, maxAttempts,  initial[i], final[i]);
			}
		}
		return retValue;
	}
    
	/// <summary>
	/// Magical counterpart of getPercentageDistribution, but the attempts curve is applied even
	/// past the max.
	/// </summary>
	float getPercentageDistributionForMagical(int attempt, int noOutOfMovesPurchased)
	{
		float initial = getMagicalIntialDistributionFromConfigForLevel();
		float final = getMagicalNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
		int maxAttempts = GetMaxAttemptsForLevelFromConfig();
		
		float retValue = 0;
		retValue = final;
		retValue = customCurve(attempt, maxAttempts,  initial, final);
		
		return retValue;
	}
    
	/// <summary>
	/// On replayed levels the separate replay failure count is returned, so replays are measured by
	/// their own failures.
	/// </summary>
	public int GetCurrentFailedAttemptCount(int level)
	{
		int failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);

		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(level);
		if(replayCount > 0)
		{
			failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(level);
		}
		return failedAttempt;
	}

	/// <summary>
	/// Returns six shares for the current attempt without building counts, and has no repeat-cycle
	/// branch. It clears the drop flag first; the ingredient and non-ingredient builders then set
	/// it again.
	/// </summary>
	public float[] GetCurrentPercentageDistribution()
	{
		mIsDistributionDropped = false;
        
        float[] retValue = null;
        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        BalancinMethods balancingMethod = mCurrentBalancingMethod;
        int failedAttempt = GetCurrentFailedAttemptCount(currentLevel);
        if(balancingMethod == BalancinMethods.eMoveBased)
        {
            int currentMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
            // Goes through the singleton, which reloads itself if it holds a different level.
            int levelMoves = Instance().getMovesCountForLevel(currentLevel);
            
			retValue = getPercentageDistributionForMoves(currentMoves, levelMoves, failedAttempt, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);
        }
		else if(balancingMethod == BalancinMethods.eIngredientBased)
		{
			retValue = getPercentageDistributionForIngredientBased(failedAttempt);
		}
        else
        {
            retValue = getPercentageDistributionForNonIngredientBased(failedAttempt);
        }
        return retValue;
    }
    
	public BalancinMethods CurrentBalancingMethod
	{
		get
		{
			return mCurrentBalancingMethod;
		}
	}

	/// <summary>
	/// Produces the ordered list of ingredient types for a refill of total cells. It rebuilds the
	/// repeat-cycle object, picks shares by balancing method, turns them into whole counts, lists
	/// the types in slot order, shuffles unless falls are random, and then pushes any due
	/// broomsticks, items and candies to the front, each one replacing the last entry so the list
	/// length is kept.
	/// </summary>
	public List<IngredientsType> generateIngredientBasedOnDistribution(int total, int level, int alreadyExistedItemCount, int alreadyExistedCandiesCount)
	{
		float[] retValue = null;

		BalancinMethods balancingMethod = mCurrentBalancingMethod;
		int failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(level);
		if(replayCount > 0)
		{
			failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(level);
		}

		// Rebuilt on every call so GetPercentageCapWhereToDrop reflects the current attempt and
		// config.
		mRepeatCycleDist = new RYRepeatCycleDistribution(
			RYConfigManager.SharedInstance().GetTraingleNoToLoadFinalLayout(), GetMaxAttemptsForLevelFromConfig(), GetIntialPercentageDropFromConfig(),
			RYConfigManager.SharedInstance().GetIncreaseInitialDropPercentageByPercentage(), GetFinalPercentageDropFromConfig(),
			GetIntialDistributionFromConfigForLevel(), GetIntialDistributionAfterMaxFromConfigForLevel(), getFinalDistributionFromConfigForLevel(), getCellFallPatternForLevel());
		int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
		bool isRepeatCycleDist = RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(currentLevel);
		if(balancingMethod == BalancinMethods.eMoveBased)
		{
			int currentMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
			int levelMoves = Instance().getMovesCountForLevel(level);

			retValue = getPercentageDistributionForMoves(currentMoves, levelMoves, failedAttempt, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);
		}
		else if(balancingMethod == BalancinMethods.eIngredientBased)
		{
			if(isRepeatCycleDist)
			{
				retValue = mRepeatCycleDist.getPercentageDistributionByRepeatTraingle(CurrentBalancingMethod, failedAttempt);
			}
			else
			{
				retValue = getPercentageDistributionForIngredientBased(failedAttempt);
			}


		}
		else
		{
			if(isRepeatCycleDist)
			{
				retValue = mRepeatCycleDist.getPercentageDistributionByRepeatTraingle(CurrentBalancingMethod, failedAttempt);
			}
			else
			{
				retValue = getPercentageDistributionForNonIngredientBased(failedAttempt);
			}
		}

		// Whole counts per slot: shares [0, .25, .25, .5] with 10 cells give [0, 2, 3, 5].
		int[] distribution = BresenhamDistribution(retValue, total);
		List<IngredientsType>  ingredientList = new List<IngredientsType>();
		
		int fCount = 0;
		int vCount = 0;
		int mCount = 0;
		int sCount = 0;
		int spCount = 0;

		// store the values into list
		for(int i = 1; i < distribution.Length ; i++)
		{
			for(int j = 0; j < distribution[i] ; j++)
			{
				switch((IngredientsType)i)
				{
				case IngredientsType.eFruits :
					++fCount;
					break;
				case IngredientsType.eVeggies:
					++vCount;
					break;
				case IngredientsType.eMilkProducts:
					++mCount;
					break;
                case IngredientsType.eSpices:
                    ++spCount;
                    break;
				case IngredientsType.eMeat:
					++sCount;
					break;
				}

				ingredientList.Add((IngredientsType)i);
			}
		}

		// No copy is made: shuffling reorders ingredientList itself, and both names refer to one
		// list.
		List<IngredientsType> shuffledList = ingredientList;
		if(RYGamePlayer.SharedInstance().CELL_FALL_TYPE != CellFallTypes.eRandomFall)
		{
			shuffledList = shuffleTheList(ingredientList);
		}

		// Handled once per move: the move is recorded even when no broomstick is due.
		if(!RYGamePlayer.SharedInstance().isBroomStickAlreadySpawnedForTheMove(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE))
		{
			int broomstickCount = getItemCountToGenerate(IngredientsType.eBroomStick);
			if(broomstickCount > 0)
			{
				List<IngredientsType> broomStickList = getItemTypeToSpawn(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE, false);

				for(int i = 0 ; i < broomStickList.Count ; i++)
				{
					// Each broomstick drops the last entry and goes to the front, as long as the
					// list has more entries than broomsticks placed so far.
					if(shuffledList.Count > i)
					{
						shuffledList.RemoveAt(shuffledList.Count - 1);
						shuffledList.Insert(0, broomStickList[i]);
					}
				}
			}

			RYGamePlayer.SharedInstance().addBroomStickForTheMove(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE);
		}


		// While fewer items exist than the level's initial item count, one item is placed per
		// call; after that an item is placed only from "item_start_spawn_move" on and only when
		// none is on the grid.
		if(RYGamePlayer.SharedInstance().INITIAL_ITEMS_COUNT > 0 && RYGamePlayer.SharedInstance().INITIAL_ITEMS_COUNT > alreadyExistedItemCount)
		{
			IngredientsType itemType = RYGamePlayer.SharedInstance().itemTypeToSpawnNext();

			if(itemType != IngredientsType.eNone && shuffledList.Count > 0)
			{
				shuffledList.RemoveAt(shuffledList.Count - 1);
				shuffledList.Insert(0, itemType);
			}
		}
		else if(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE >= getItemSpawnMove() && alreadyExistedItemCount == 0)
		{
			IngredientsType itemType = RYGamePlayer.SharedInstance().itemTypeToSpawnNext();
			
			if(itemType != IngredientsType.eNone && shuffledList.Count > 0)
			{
				shuffledList.RemoveAt(shuffledList.Count - 1);
				shuffledList.Insert(0, itemType);
			}
		}

		// Candies follow the same rule with the initial candy count and "candy_start_spawn_move".
		if(RYGamePlayer.SharedInstance().INITIAL_CANDIES_COUNT > 0 && RYGamePlayer.SharedInstance().INITIAL_CANDIES_COUNT > alreadyExistedCandiesCount)
		{
			IngredientsType candyType = RYGamePlayer.SharedInstance().candyTypeToSpawnNext();
			
			if(candyType != IngredientsType.eNone && shuffledList.Count > 0)
			{
				shuffledList.RemoveAt(shuffledList.Count - 1);
				shuffledList.Insert(0, candyType);
			}

		}
		else if(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE >= getCandySpawnMove() && alreadyExistedCandiesCount == 0)
		{
			IngredientsType candyType = RYGamePlayer.SharedInstance().candyTypeToSpawnNext();
			
			if(candyType != IngredientsType.eNone && shuffledList.Count > 0)
			{
				shuffledList.RemoveAt(shuffledList.Count - 1);
				shuffledList.Insert(0, candyType);
			}
		}

		return shuffledList;
	}
    
	/// <summary>
	/// Number of magical cells out of total: the move-based magical share times total, rounded and
	/// capped at total, so 0.25 with 9 cells gives 2.
	/// </summary>
	public int generateMagicalIngredientBasedOnDistribution(int total, int level, int alreadyExistedItemCount, int alreadyExistedCandiesCount)
	{
		int currentMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
		int levelMoves = Instance().getMovesCountForLevel(level);
		int failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
		int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(level);
		if(replayCount > 0)
		{
			failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(level);
		}

		float retValues = getMagicalPercentageDistributionForMoves(currentMoves, levelMoves, failedAttempt , RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);

		int value = UnityEngine.Mathf.RoundToInt(retValues * total);

		if(value > total)
		{
			value = total;
		}

		return value;
	}


	/// <summary>
	/// "candy_start_spawn_move", 1 when missing.
	/// </summary>
	int getCandySpawnMove()
	{
		int value = 1;
		try
		{
			value = Convert.ToInt32(mLevelDetails["candy_start_spawn_move"]);
		}
		catch
		{ 
		}
		return value;
	}

	/// <summary>
	/// eNone, a missing key or a failed conversion all give eCookingDishes.
	/// </summary>
	public ContextGoalType GetContextGoalType()
	{
		ContextGoalType goalType = ContextGoalType.eCookingDishes;
		try
		{
			goalType = (ContextGoalType)Convert.ToInt32(mLevelDetails["context_goal_type"]); 
		}
		catch
		{
			goalType = ContextGoalType.eCookingDishes;
		}
		if(goalType == ContextGoalType.eNone)
		{
			goalType = ContextGoalType.eCookingDishes;
		}
		return goalType;
	}

	/// <summary>
	/// "item_start_spawn_move", 1 when missing.
	/// </summary>
	int getItemSpawnMove()
	{
		int value = 1;
		try
		{
			value = Convert.ToInt32(mLevelDetails["item_start_spawn_move"]);
		}
		catch
		{ 
		}
		return value;
	}


    
	/// <summary>
	/// Reorders the given list in place and returns the same list. Each position from the end down
	/// to 1 is swapped with a position drawn from the whole list, since Random.Range with ints
	/// excludes its upper bound.
	/// </summary>
	public List<IngredientsType> shuffleTheList(List<IngredientsType> input)
	{
		for (int i = input.Count -1 ; i >= 1 ; --i) 
		{
			IngredientsType value = input[i];
			int random = UnityEngine.Random.Range(0, input.Count );
			input[i] = input[random];
			input[random] = value;
		}
		
		return input;
	}


	/// <summary>
	/// Rounds each share times total while carrying the rounding error into the next slot, so the
	/// counts track the exact total. With shares [0, .333, .333, .334] and 10 cells, 3.33 rounds to
	/// 3 carrying .33, 3.66 rounds to 4 carrying -.34, and 3.0 gives 3, for 10 in all.
	/// Mathf.RoundToInt sends exact halves to the even neighbour.
	/// </summary>
	int[] BresenhamDistribution(float[] percentage, int total)
	{
		int[] value = new int[percentage.Length] ; 
		float original = 0;
		int rounded = 0;
		
		float difference = 0;
		for(int i = 0 ; i < percentage.Length ; i++)
		{
			original = percentage[i] * total;
			original += difference;
			
			rounded = Convert.ToInt32(UnityEngine.Mathf.RoundToInt(original));
			
			value[i] = rounded;
			
			difference = original - rounded;
			
		}
		return value;
	}
    
	/// <summary>
	/// Creates the shared instance on first use and returns the same one afterwards.
	/// </summary>
	public static RYGridConfigManger Instance()
	{
		if (global_ref == null)
		{
			global_ref = new RYGridConfigManger();
		}
		return global_ref;
	}

    /// <summary>
    /// Reloads when needed and reads the currency's count from "rewards", using the enum value
    /// offset to a list index; a missing key uses [2, 0, 0].
    /// </summary>
    public int getRewardCountForLevel(int inLevel, CurrencyType type)
    {
        int rewardCount = 2;
        if(m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }
        
        List<System.Object> rewardList = null;
        try
        {
            rewardList = mLevelDetails["rewards"] as List<System.Object>; 
        }
        catch
        {
           
            rewardList = new List<object>() {2, 0, 0};
        }


        rewardCount =  Convert.ToInt32(rewardList[(int)type - 21]);
        
        return rewardCount;
    }


	/// <summary>
	/// "target_recipe_count" inside "target_goals", 0 when either is missing.
	/// </summary>
	public int GetTargetRecipeCount()
	{
		int totalRecipe = 0;

		if(mLevelDetails != null)
		{
			Dictionary<string, System.Object> target = mLevelDetails.ContainsKey("target_goals") ? mLevelDetails["target_goals"] as Dictionary<string, System.Object> : null;

			if(target != null)
			{
				totalRecipe = target.ContainsKey("target_recipe_count") ? Convert.ToInt32(target["target_recipe_count"]) : 0;
			}
		}
		return totalRecipe;
	}

	/// <summary>
	/// Walks "recipe_visual_order" in order and collects each entry's "recipe_id"; entries lacking
	/// it are skipped.
	/// </summary>
	public List<int> GetTargetRecipeIds()
	{
		List<int> recipeIds = new List<int>();

		if(mLevelDetails != null)
		{
			List<System.Object> recipeIDList = mLevelDetails.ContainsKey("recipe_visual_order") ? mLevelDetails["recipe_visual_order"] as List<System.Object> : null;

			if(recipeIDList != null)
			{
				for(int i = 0 ; i < recipeIDList.Count ; i++)
				{
					Dictionary<string, System.Object> target = recipeIDList[i] as Dictionary<string, System.Object>;

					if(target != null && target.ContainsKey("recipe_id"))
					{
						int recipeId = Convert.ToInt16(target["recipe_id"]);
						recipeIds.Add(recipeId);
					}
				}
			}
		}
		return recipeIds;

	}

	/// <summary>
	/// Same walk over "recipe_visual_order", collecting "kitchen_id" values in display order.
	/// </summary>
	public List<int> GetKitchenThemeIdsForCurrentLevel()
	{
		List<int> recipeIds = new List<int>();

        List<System.Object> recipeIDList = !mLevelDetails.ContainsKey("recipe_visual_order") ? null : mLevelDetails["recipe_visual_order"] as List<System.Object>;

		if(recipeIDList != null)
		{
			for(int i = 0 ; i < recipeIDList.Count ; i++)
			{
				Dictionary<string, System.Object> target = recipeIDList[i] as Dictionary<string, System.Object>;

				if(target.ContainsKey("kitchen_id"))
				{
					int recipeId = Convert.ToInt16(target["kitchen_id"]);
					recipeIds.Add(recipeId);
				}
			}
		}
		return recipeIds;
	}


	/// <summary>
	/// Reads the dictionary-shaped "kitchen_env" and returns its "indoor" or "outdoor" names as
	/// text; other theme values give an empty list. For one level only one of the two
	/// GetFloorDataForLevel overloads finds data, since the other's cast yields null.
	/// </summary>
	public List<string> GetFloorDataForLevel(ThemeType inType)
	{
		Dictionary<string, System.Object> floorData = !mLevelDetails.ContainsKey("kitchen_env") ? null : mLevelDetails["kitchen_env"] as Dictionary<string, System.Object>;
		List<string> retVal = new List<string>();
		if (floorData != null)
		{
			switch (inType)
			{
			case ThemeType.eIndoor:
				List<System.Object> indoor = !floorData.ContainsKey("indoor") ? null : floorData["indoor"] as List<System.Object>;
                indoor.ForEach((x) => retVal.Add(x.ToString()));
                break;
			case ThemeType.eOutdoor:
				List<System.Object> outdoor = !floorData.ContainsKey("outdoor") ? null : floorData["outdoor"] as List<System.Object>;
                outdoor.ForEach((x) => retVal.Add(x.ToString()));
                break;
			}
		}
		return retVal;
	}

	/// <summary>
	/// Looks up each recipe row's appliance id, keeping the input order.
	/// </summary>
	public List<int> GetApplianceList(List<int> inList)
	{
		List<int> aList = new List<int>();
		for(int i = 0 ; i < inList.Count ; i++)
		{
			int rowId = inList[i];
			int apllianceId = Convert.ToInt16(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(rowId, RecipeParam.eRecipeApplianceId));
			aList.Add(apllianceId);
		}
		return aList;
	}	

	/// <summary>
	/// Starts from "target_hitpoints", or 4096. When the final layout applies, a positive
	/// "target_hitpoints_final" replaces it and no chef reduction follows. Otherwise on chef
	/// upgrade levels whose chefs meet the desired upgrades the reduction percentage is applied, so
	/// 1000 with 25 gives 750. Negative results become 0, and a missing dictionary gives 4096.
	/// </summary>
	public long GetTargetHitPoint()
	{
		long hitPoint = 0;

        bool checkFinalOverride = false;
		if(mLevelDetails != null)
		{
            hitPoint = mLevelDetails.ContainsKey("target_hitpoints") ? Convert.ToInt64(mLevelDetails["target_hitpoints"]) : 4096;

            if (CanLoadFinalLayout() && mLevelDetails.ContainsKey("target_hitpoints_final"))
            {
				hitPoint = Convert.ToInt64(mLevelDetails["target_hitpoints_final"]);
                if (hitPoint <= 0)
                {
				    hitPoint = mLevelDetails.ContainsKey("target_hitpoints") ? Convert.ToInt64(mLevelDetails["target_hitpoints"]) : 4096;
                }
                // Marks the final override so the chef reduction is skipped even when the final
                // value fell back to the base.
                checkFinalOverride = true;
            }
            if (IsChefUpgradeLevel() && !checkFinalOverride)
            {
                bool isSmarterBetter = false;
                isSmarterBetter = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(), m_currentLevel);
                if (isSmarterBetter)
                {
                    int percentage = this.GetHitPointReductionPercentage();
                    if(hitPoint <= 0)
                    {
                        hitPoint = 0;
                    }
                    hitPoint = (long)(hitPoint * (1f - (percentage / 100f)));
                }
            }
            if (hitPoint <= 0)
            {
                hitPoint = 0;
            }
        }
        else
        {
            hitPoint = 4096;
        }
        return hitPoint;
    }

    /// <summary>
    /// True only on chef upgrade levels whose listed chefs meet the expected upgrade for the loaded
    /// level.
    /// </summary>
    public bool CanShowChefUpgradeTutorial()
    {
        bool retValue = false;
        if(IsChefUpgradeLevel())
        {
            retValue = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(), m_currentLevel);
        }
        return retValue;
    }

	/// <summary>
	/// Vertical sticks use seven rows of eight, one more column than cells, so entry i maps to row
	/// i / 8 and column i % 8. A non-empty "_final" list replaces the base when the final layout
	/// applies; a missing layout returns null.
	/// </summary>
	int[,] getCompleteVerticalSticksLayout(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		List<System.Object> layout = null;
		
		try
		{
            layout = mLevelDetails["vertical_sticks_layout"] as List<System.Object>;
            if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("vertical_sticks_layout_final"))
            {
                List<System.Object> tempLayout = mLevelDetails["vertical_sticks_layout_final"] as List<System.Object>;
                if(tempLayout != null && tempLayout.Count > 0)
                {
                    layout = tempLayout;
                }
            }
		}
		catch
		{
		}

		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT + 1];
		
		int row = 0;
		int col = 0;
		
		
		if(layout != null)
		{
			for (int i = 0; i < layout.Count; i++)
			{	
				row = i/(MAX_COL_COUNT + 1);

				col = i%(MAX_COL_COUNT + 1);

				int temp_color = Convert.ToInt32(layout[i]);
				
				retVal[row, col] = temp_color;
				retVal[row,col] = temp_color;
			}
		}
		else
		{
			retVal = null;
		}
		return retVal;
	}

	/// <summary>
	/// Horizontal sticks use eight rows of seven, so entry i maps to row i / 7 and column i % 7;
	/// the final override works as for vertical sticks.
	/// </summary>
	int[,] getCompleteHorizontalSticksLayout(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		
		List<System.Object> layout = null;
		
		try
		{
            layout = mLevelDetails["horizontal_sticks_layout"] as List<System.Object>;
            
            if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("horizontal_sticks_layout_final"))
            {
                List<System.Object> tempLayout = mLevelDetails["horizontal_sticks_layout_final"] as List<System.Object>;
                if(tempLayout != null && tempLayout.Count > 0)
                {
                    layout = tempLayout;
                }
            }
		}
		catch
		{
		}
		
		int[,] retVal = new int[MAX_ROW_COUNT + 1, MAX_COL_COUNT];
		
		int row = 0;
		int col = 0;
		
		if(layout != null)
		{
			for (int i = 0; i < layout.Count; i++)
			{	
				row = i/(MAX_COL_COUNT);
				
				col = i%(MAX_COL_COUNT);
				
				int temp_color = Convert.ToInt32(layout[i]);
				
				retVal[row, col] = temp_color;
				retVal[row,col] = temp_color;
			}
		}
		else
		{
			retVal = null;
		}
		return retVal;
	}
    
	/// <summary>
	/// "grid_color" cast to the enum, eNormalBlue on any failure.
	/// </summary>
	public GridColor getGridColorForLevel(int level)
	{
		GridColor retVal = GridColor.eNormalBlue;

		try
		{
			retVal = (GridColor)System.Convert.ToInt32(mLevelDetails["grid_color"]);
		}
		catch
		{
			
		}

		return retVal;
	}


	/// <summary>
	/// Themes change every 20 levels: levels 1 to 20 use display-order entry 0, 21 to 40 entry 1,
	/// and level 45 entry 2. Levels beyond the display order get eGrass.
	/// </summary>
	public GridTheme getGridThemeForLevel(int level)
	{
		List<int> themes = RYConfigManager.SharedInstance().getThemeDisplayOrder();

		int theme = (level - 1) / 20;

		GridTheme retVal = GridTheme.eGrass ;

		if(themes.Count > theme)
		{
			retVal = (GridTheme)themes[theme];
		}

		return retVal;
	}

	/// <summary>
	/// Swaps a template blocker for its counterpart in the grid's theme. The blocker is found in
	/// the garden, desert or normal table, which fixes its home theme and index; if the grid's
	/// theme differs, the same index in that theme's table is returned. eWaterSink4 on a grass grid
	/// becomes eGarden, and eGarabage on a desert grid becomes eDesert. eGrinder and non-template
	/// blockers come back unchanged.
	/// </summary>
	public IngredientBlockers getBlockerIdForTheme(IngredientBlockers blockerId, GridTheme gridTheme)
	{
		IngredientBlockers retValue = blockerId;
		bool isTemplateBlocker = false;

		IngredientBlockers[] templateBlockers = {
			IngredientBlockers.eWaterSink4,
			IngredientBlockers.eGarabage,				
			IngredientBlockers.eDesert,
			IngredientBlockers.eGarden,
			IngredientBlockers.eGrinder,
		};

		foreach(IngredientBlockers b in templateBlockers)
		{
			if(b == blockerId)
			{
				isTemplateBlocker = true;
				break;
			}
		}

		if(isTemplateBlocker)
		{

			IngredientBlockers[] garden = {
				IngredientBlockers.eGarden,
				IngredientBlockers.eGarden,
			};

			IngredientBlockers[] desert = {
				IngredientBlockers.eDesert,
				IngredientBlockers.eDesert,
			};

			IngredientBlockers[] normal = {
				IngredientBlockers.eWaterSink4,
				IngredientBlockers.eGarabage,				
			};

			GridTheme prefixTheme = GridTheme.eGrass;
			int replaceIndex = -1;

			bool isGarden = false;

			if(replaceIndex == -1)
			{
				for(int i = 0 ; i < garden.Length ; i++)
				{
					if(garden[i] == blockerId)
					{
						replaceIndex = i;
						isGarden = true;
						break;
					}
				}
			}

			bool isDesert = false;

			if(replaceIndex == -1)
			{
				for(int i = 0 ; i < desert.Length ; i++)
				{
					if(desert[i] == blockerId)
					{
						replaceIndex = i;
						isDesert = true;
						break;
					}
				}
			}

			bool isNormal = false;

			if(replaceIndex == -1)
			{
				for(int i = 0 ; i < normal.Length ; i++)
				{
					if(normal[i] == blockerId)
					{
						replaceIndex = i;
						isNormal = true;
						break;
					}
				}
			}

			if(isGarden)
			{
				prefixTheme = GridTheme.eGrass;
			}
			else if(isDesert)
			{
				prefixTheme = GridTheme.eDesert;
			}
			else if(isNormal)
			{
				prefixTheme = GridTheme.eNormal;
			}

			if(prefixTheme != gridTheme)
			{
				if(replaceIndex != -1)
				{
					switch(gridTheme)
					{
					case GridTheme.eGrass:
						retValue = garden[replaceIndex];
						break;
					case GridTheme.eDesert:
						retValue = desert[replaceIndex];
						break;
					case GridTheme.eNormal:
						retValue = normal[replaceIndex];
						break;
					}
				}
			}
		}

		return retValue;
	}

	/// <summary>
	/// "grid_style" cast to the enum, eThemeBased on any failure.
	/// </summary>
	public GridStyle getCurrentGridStyle()
	{
		GridStyle inlineInteraction = GridStyle.eThemeBased;
		try
		{
			inlineInteraction = (GridStyle)System.Convert.ToInt32(mLevelDetails[gridStyleKey]);
		}
		catch
		{
		}
		return inlineInteraction;
	}

    /// <summary>
    /// Reloads when needed and maps "large_blocker_layout" onto a 7 × 7 grid of objects. Numeric
    /// entries arrive as Int64: 0 becomes null and any other number a boxed -1 marker. Dictionary
    /// entries become RYLargeBlockerDetails, with "id", "count" and "strength" required and the
    /// rest optional.
    /// </summary>
    object[,] getCompleteLargeBlockerLayOut(int inLevel)
    {
        if(m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }
        List<System.Object> layOut = null;
        
        try
        {
            layOut = mLevelDetails["large_blocker_layout"] as List<System.Object>;
        }
        catch
        {
        }
        
        if(layOut != null)
        {
            object[,] retVal = new object[7,7];
            
            int row = 0;
            int col = 0;
            
            for(int i = 0 ; i < layOut.Count ; i++)
            {
                object obj = layOut[i];
                RYLargeBlockerDetails detail = null;
                
                row = i/7;
                col = i%7;
                
                if(obj != null && obj.GetType() == typeof(System.Int64))
                {
                    int value = Convert.ToInt32(obj);
                    
                    if(value == 0)
                    {
                        retVal[row, col] = null;
                    }
                    else
                    {
                        retVal[row, col] = -1;
                    }
                }
                else
                {
                    if(obj != null)
                    {

                        Dictionary<string, System.Object> dict = obj as Dictionary<string, System.Object>;
                        
                        IngredientBlockers type = (IngredientBlockers) (uint) Convert.ToUInt32(dict["id"]);
                        
                        int count =  Convert.ToInt32(dict["count"]);
                        
                        int strength = Convert.ToInt32(dict["strength"]);
                        
                        IngredientsType collectibleType = IngredientsType.eNone;
                        List<System.Object> ingredientTypes = null;
                        List<System.Object> blockerStrengthTypes = null;
                        List<System.Object> collectibleBlockerTypes = null;
                        // Optional keys keep their defaults: no collectible, null order lists and
                        // the eTwoTwo size.
                        if(dict.ContainsKey("collectible_type"))
                        {
                            collectibleType = (IngredientsType)(uint) Convert.ToUInt32(dict["collectible_type"]);  
                        }

                        if(dict.ContainsKey("ing_order"))
                        {
                            ingredientTypes = dict["ing_order"] as List<System.Object>;
                        }

                        if(dict.ContainsKey("btl_order"))
                        {
                            collectibleBlockerTypes = dict["btl_order"] as List<System.Object>;
                        }
						
                        if(dict.ContainsKey("btl_str_order"))
                        {
                            blockerStrengthTypes = dict["btl_str_order"] as List<System.Object>;
                        }
						LargeBlockerSize sizeOfBlocker = LargeBlockerSize.eTwoTwo;
						if(dict.ContainsKey("sz"))
						{
							sizeOfBlocker = (LargeBlockerSize) Convert.ToInt32(dict["sz"]);
						}
						detail = new RYLargeBlockerDetails(type, strength, count, collectibleType, ingredientTypes, collectibleBlockerTypes, blockerStrengthTypes,sizeOfBlocker);
						
						retVal[row, col] = detail;
                    }
                    
                }
            }
            return retVal;
        }
        return null;
    }


	/// <summary>
	/// Same layout handling as the large blocker layout, for "hidden_layout", reading only "id" and
	/// "count" from each dictionary.
	/// </summary>
	object[,] getCompleteHiddenObjectCellLayOut(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		List<System.Object> layOut = null;
		
		try
		{
			layOut = mLevelDetails["hidden_layout"] as List<System.Object>;
		}
		catch
		{
		}
		
		if(layOut != null)
		{
			object[,] retVal = new object[7,7];
			
			int row = 0;
			int col = 0;
			
			for(int i = 0 ; i < layOut.Count ; i++)
			{
				object obj = layOut[i];

				RYHiddenObjectDetail detail = null;
				
				row = i/7;
				col = i%7;
				
				if(obj != null && obj.GetType() == typeof(System.Int64))
				{
					int value = Convert.ToInt32(obj);
					
					if(value == 0)
					{
						retVal[row, col] = null;
					}
					else
					{
						retVal[row, col] = -1;
					}
				}
				else
				{
					if(obj != null)
					{

						Dictionary<string, System.Object> dict = obj as Dictionary<string, System.Object>;
						
						HiddenObjectTypes type = (HiddenObjectTypes) (uint) Convert.ToUInt32(dict["id"]);
						
						int count =  Convert.ToInt32(dict["count"]);

						detail = new RYHiddenObjectDetail(type, count);
						retVal[row, col] = detail;
					}
					
				}
			}
			return retVal;
		}
		return null;
	}


    /// <summary>
    /// eDefault when the key is absent; it reads mLevelDetails without a null check, so it relies
    /// on a prior successful load.
    /// </summary>
    BalancinMethods getCurrentBalancingMethod()
    {
        BalancinMethods value = BalancinMethods.eDefault;
        
		if(mLevelDetails.ContainsKey("balancing_method"))
		{
			value = (BalancinMethods)System.Convert.ToInt32(mLevelDetails["balancing_method"]);
		}

        return value;
    }

	/// <summary>
	/// Rebuilds only the cached cell layout for the loaded level, so a change in CanLoadFinalLayout
	/// reaches the layout; the counts and distribution stay as cached.
	/// </summary>
	public void ForceUpdateGridConfigData()
	{
		getIntialCellLayoutForLevelFromConfig(m_currentLevel);
	}

	/// <summary>
	/// Turns "cell_layout", or a non-empty "cell_layout_final" when the final layout applies, into
	/// a 7 × 7 grid: null stays null, Int64 numbers become a boxed -1 marker, and dictionaries
	/// become RYCellDetails. "blocker_id", "ingredient_type", "blocker_strength", "collectible" and
	/// "booster" are required, so a missing one throws out of this method.
	/// </summary>
	object[,] getCompleteCellLayOut(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		List<System.Object> layOut = null;
		
		try
		{
            layOut = mLevelDetails["cell_layout"] as List<System.Object>;
            if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("cell_layout_final"))
            {
                List<System.Object> tempLayout = mLevelDetails["cell_layout_final"] as List<System.Object>;
                if(tempLayout != null && tempLayout.Count > 0)
                {
                    layOut = tempLayout;
                }
            }

		}
		catch
		{
		}
		
		if(layOut != null)
		{
			object[,] retVal = new object[MAX_ROW_COUNT,MAX_COL_COUNT];
			
			int row = 0;
			int col = 0;
			
			for(int i = 0 ; i < layOut.Count ; i++)
			{
				object obj = layOut[i];
				RYCellDetails detail = null;
				
				row = i/7;
				col = i%7;
				
                if(obj == null)
                {
                    retVal[row, col] = detail;
                }
				else if(obj.GetType() == typeof(System.Int64))
				{
					retVal[row, col] = -1;
				}
				else if(obj != null)
				{
					Dictionary<string, System.Object> dict = obj as Dictionary<string, System.Object>;
					
					IngredientBlockers blocker = (IngredientBlockers) System.Convert.ToInt32(dict[ingredientBlockerTypeKey]);
					
					
					ColorEaterData eaterData = new ColorEaterData();
					PlantData dat = new PlantData();
					ChocolateEaterData chocolateData = new ChocolateEaterData();
					
					
					int bunnyJump = 0;
					int honeyStrength = 0;
					// Jump eaters: "move_jump" and "max_cells" default to 1, and the moves left
					// until the next update start equal to the jump.
					if(blocker == IngredientBlockers.eColorEater || blocker == IngredientBlockers.eSelfSameColorEater) // Jump Eater
					{
						int jump = 1; int maxCells = 1;
						if(dict.ContainsKey(kMovesToJump))
						{
							jump = Convert.ToInt32(dict[kMovesToJump]);
						}
						if(dict.ContainsKey(kMaxCells))
						{
							maxCells = Convert.ToInt32(dict[kMaxCells]);
						}
						eaterData.m_movesToJump = jump;
						eaterData.m_remainingIngredientLeftToEat = maxCells;
						eaterData.m_remainingMovesToBlockerUpdate = jump;
					}
					else if(blocker == IngredientBlockers.ePlant || blocker == IngredientBlockers.eBreadToaster || blocker == IngredientBlockers.ePopCornMachine)
					{
						// Spawners default to 3 ingredients; their strength is 3 except for the
						// toaster, which gets 1.
						int plantIngredientCount = 3;
						if(dict.ContainsKey(kIngredientToSpawn))
						{
							plantIngredientCount = Convert.ToInt32(dict[kIngredientToSpawn]);
						}
						dat.m_ingredientType = (IngredientsType)System.Convert.ToInt32(dict[ingredientTypeKey]);
						dat.m_totalStrength = 3;
						if(blocker == IngredientBlockers.eBreadToaster)
						{
							dat.m_totalStrength = 1;
						}
						else if(blocker == IngredientBlockers.ePopCornMachine)
						{
							dat.m_totalStrength = 3;
						}
						dat.m_totalTomatoToSpawn = plantIngredientCount;
					}
					else if(blocker == IngredientBlockers.eChocolateMonster) // Chocolate eater data.
					{
						// The eating limit defaults to 3.
						int maxChocolateCount = 3;
						
						if(dict.ContainsKey(kMaxChocolateCount))
						{
							maxChocolateCount = Convert.ToInt32(dict[kMaxChocolateCount]);
						}
						chocolateData.m_maxChocolateToEat = maxChocolateCount;
					}
					else if(blocker == IngredientBlockers.eJumpingChocolateMonster)
					{
						// The awake count defaults to 1 and seeds both the total and the remaining
						// counter.
						int maxChocolateCount = 3;
						int awakeMatchCount = 1;
						
						if(dict.ContainsKey(kMaxChocolateCount))
						{
							maxChocolateCount = Convert.ToInt32(dict[kMaxChocolateCount]);
						}
						if(dict.ContainsKey(kAwakeMatchCount))
						{
							awakeMatchCount = Convert.ToInt32(dict[kAwakeMatchCount]);
						}
						chocolateData.m_maxChocolateToEat = maxChocolateCount;
						chocolateData.m_awakeMatchCount = awakeMatchCount;
						chocolateData.m_AwakeAdjacentMatchLeft = awakeMatchCount;
					}
					else if(blocker == IngredientBlockers.eJumpingBunny)	// Jumping Bunny
					{
						// Jump moves default to 3.
						bunnyJump = 3;
						if(dict.ContainsKey(kBunnyJumpMoves))
						{
							bunnyJump = Convert.ToInt32(dict[kBunnyJumpMoves]);
						}
					}
					else if(blocker == IngredientBlockers.eHoneyJar)
					{
						// Honey strength defaults to 1.
						honeyStrength = 1;
						if(dict.ContainsKey(kHoneyStrength))
						{
							honeyStrength = Convert.ToInt32(dict[kHoneyStrength]);
						}
					}
					
					int trackId = 0;
					if(dict.ContainsKey("track_id"))
					{
						trackId = Convert.ToInt32(dict["track_id"]);
					}
					int blockerStrength = Convert.ToInt32(dict[blockerStrengthKey]);
					
					int boosterStrength = 0;
					
					if(dict.ContainsKey(boosterStrengthKey) && (dict[boosterStrengthKey] != (object)string.Empty))
					{
						boosterStrength = Convert.ToInt32(dict[boosterStrengthKey]);
					}
					
					int portalId = 0;
					
					CellPortalType portalType = CellPortalType.eNone;
					
					// Portal fields are read only when the level sets "portal_cells_exists";
					// otherwise each cell gets eNone and id 0.
					if(IsPortalCellsAvailable())
					{
						if(dict.ContainsKey(portalTypeKey) && dict[portalTypeKey] != (object)string.Empty)
						{
							portalType = (CellPortalType)Convert.ToInt32(dict[portalTypeKey]);
						}

                        if (dict.ContainsKey(portalIdKey) && dict[portalIdKey] != (object)string.Empty)
						{
							portalId = Convert.ToInt32(dict[portalIdKey]);
						}
					}

					// "spwn_t" is optional and defaults to eNone.
					IngredientBlockers spawnBlocker = IngredientBlockers.eNone;
					if(dict.ContainsKey("spwn_t"))
					{
						spawnBlocker = (IngredientBlockers) Convert.ToInt32(dict["spwn_t"]);
					}
					
					detail = new RYCellDetails(
						(IngredientsType) Convert.ToInt32(dict[ingredientTypeKey]),
						blocker,
						blockerStrength, 
						Convert.ToInt32(dict[collectibleKey]),                      
						Convert.ToInt32(dict[boosterKey]),
						boosterStrength,
						eaterData, 
						dat, 
						chocolateData,
						trackId,
						portalType,
						portalId,
						spawnBlocker,
						bunnyJump, honeyStrength);
					
					retVal[row, col] = detail;
				}
			}
			return retVal;
		}
		return null;
	}

	/// <summary>
	/// Reloads when needed; "grid_layout" is required here, with a non-empty "grid_layout_final"
	/// replacing it when the final layout applies. Positions the list does not reach stay 0.
	/// </summary>
	int[,] getCompleteLayOut(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		List<System.Object> layout = mLevelDetails["grid_layout"] as List<System.Object>;

		if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
		{
			List<System.Object> tempLayout = mLevelDetails["grid_layout_final"] as List<System.Object>;
			if(tempLayout != null && tempLayout.Count > 0)
			{
				layout = tempLayout;
			}
		}

		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT];

		for (int i = 0; i < layout.Count; i++)
		{
			int row = i/MAX_COL_COUNT;
			int col = i%MAX_COL_COUNT;

			retVal[row, col] = Convert.ToInt32(layout[i]);
		}
		return retVal;
	}

	/// <summary>
	/// A missing or empty "tracks" becomes 49 zeros; since 0 is not -1, compaction then treats no
	/// row or column as empty.
	/// </summary>
	int[,] getCompleteTrackLayOut()
	{
		List<System.Object> layout = null;

		try
		{
			layout = mLevelDetails["tracks"] as List<System.Object>;
			if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("tracks_final"))
			{
				List<System.Object> tempLayout = mLevelDetails["tracks_final"] as List<System.Object>;
				if(tempLayout != null && tempLayout.Count > 0)
				{
					layout = tempLayout;
				}
			}
		}
		catch
		{
		}

		if(layout == null || layout.Count == 0)
		{
			layout = new List<System.Object>();
			for(int i = 0 ; i < MAX_ROW_COUNT * MAX_COL_COUNT ; i++)
			{
				layout.Add(0);
			}
		}

		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT];

		for (int i = 0; i < layout.Count; i++)
		{
			int row = i/MAX_COL_COUNT;
			int col = i%MAX_COL_COUNT;

			retVal[row, col] = Convert.ToInt32(layout[i]);
		}
		return retVal;
	}

	/// <summary>
	/// Compacts the eight-row horizontal stick grid to the level's size plus one row. Leading rows
	/// whose sticks are all -1 are skipped and the following rows copied until rowCount + 1 rows
	/// are filled; leading all -1 columns are then skipped and the next columns copied. With two
	/// empty top rows and a five-row level, source rows 2 to 7 fill the six output rows.
	/// </summary>
	public int[,] getTheHorizontalStickForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		int[,] layOut = getCompleteHorizontalSticksLayout(inLevel);
		int rowCount = gridMaxRowCount(inLevel) + 1;
		int colCount = gridMaxColumnCount(inLevel);

		int[,] retVal = new int[rowCount, colCount];

		if(layOut != null)
		{
			int[,] tempLayout = new int[rowCount, MAX_COL_COUNT];

			int row = 0;
			for(int i = 0 ; i < MAX_ROW_COUNT + 1 && row < rowCount ;)
			{
				bool hasRowStick = false;
				for(int j = 0 ; j < MAX_COL_COUNT ; j++)
				{
					if(layOut[i, j] != -1)
					{
						hasRowStick = true;
						break;
					}
				}

				if(hasRowStick)
				{
					for(int r = i ; r < MAX_ROW_COUNT + 1 ; r++)
					{
						if(row < rowCount)
						{
							for(int l = 0 ; l < MAX_COL_COUNT ; l++)
							{
								tempLayout[row, l] = layOut[r, l];
							}
							row++;
						}
					}
				}
				else
				{
					++i;
				}
			}

			int maxCol = 0;
			int col = 0;
			while(maxCol < MAX_COL_COUNT + 1 && col < colCount)
			{
				bool hasColStick = false;
				for(int j = 0 ; j < MAX_ROW_COUNT + 1 ; j++)
				{
					if(layOut[j, maxCol] != -1)
					{
						hasColStick = true;
						break;
					}
				}

				if(hasColStick)
				{
					for(int l = maxCol ; l < MAX_COL_COUNT + 1 ; l++)
					{
						if(col < colCount)
						{
							for(int p = 0 ; p < rowCount ; ++p)
							{
								retVal[p, col] = tempLayout[p, l];
							}
							col++;
						}
					}
				}
				else
				{
					maxCol++;
				}
			}
		}
		else
		{
			retVal = null;
		}
		return retVal;
	}

	/// <summary>
	/// Same compaction for vertical sticks: seven source rows, and one column more than the level
	/// has.
	/// </summary>
	public int[,] getTheVerticalStickForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		int[,] layOut = getCompleteVerticalSticksLayout(inLevel);
		int rowCount = gridMaxRowCount(inLevel);
		int colCount = gridMaxColumnCount(inLevel) + 1;

		int[,] retVal = new int[rowCount, colCount];

		if(layOut != null)
		{
			int[,] tempLayout = new int[rowCount, MAX_COL_COUNT + 1];

			int row = 0;
			for(int i = 0 ; i < MAX_ROW_COUNT && row < rowCount ;)
			{
				bool hasRowStick = false;
				for(int j = 0 ; j < MAX_COL_COUNT + 1 ; j++)
				{
					if(layOut[i, j] != -1)
					{
						hasRowStick = true;
						break;
					}
				}

				if(hasRowStick)
				{
					for(int r = i ; r < MAX_ROW_COUNT ; r++)
					{
						if(row < rowCount)
						{
							for(int l = 0 ; l < MAX_COL_COUNT + 1 ; l++)
							{
								tempLayout[row, l] = layOut[r, l];
							}
							row++;
						}
					}
				}
				else
				{
					++i;
				}
			}

			int maxCol = 0;
			int col = 0;
			while(maxCol < MAX_COL_COUNT && col < colCount)
			{
				bool hasColStick = false;
				for(int j = 0 ; j < MAX_ROW_COUNT ; j++)
				{
					if(layOut[j, maxCol] != -1)
					{
						hasColStick = true;
						break;
					}
				}

				if(hasColStick)
				{
					for(int l = maxCol ; l < MAX_COL_COUNT + 1 ; l++)
					{
						if(col < colCount)
						{
							for(int p = 0 ; p < rowCount ; ++p)
							{
								retVal[p, col] = tempLayout[p, l];
							}
							col++;
						}
					}
				}
				else
				{
					maxCol++;
				}
			}
		}
		else
		{
			retVal = null;
		}
		return retVal;
	}

	/// <summary>
	/// Markers stored as boxed ints count as not filled; null and any detail object count as
	/// filled.
	/// </summary>
	bool isLayoutCellFilled(object cell)
	{
		return cell == null || cell.GetType() != typeof(int);
	}

	/// <summary>
	/// Two-pass compaction for object layouts. Leading rows with no filled cell are skipped and the
	/// next rowCount rows copied; then, probing the uncompacted layout, leading columns with no
	/// filled cell are skipped and the next colCount columns copied from the row-compacted grid.
	/// With a first row of markers and rowCount 6, source rows 1 to 6 are taken.
	/// </summary>
	object[,] compactObjectLayout(object[,] layoutList, int rowCount, int colCount)
	{
		object[,] rowCompacted = new object[rowCount, MAX_COL_COUNT];

		int sourceRow = 0;
		int targetRow = 0;
		while(sourceRow < MAX_ROW_COUNT && targetRow < rowCount)
		{
			bool hasRowCell = false;
			for(int j = 0 ; j < MAX_COL_COUNT ; j++)
			{
				if(isLayoutCellFilled(layoutList[sourceRow, j]))
				{
					hasRowCell = true;
					break;
				}
			}

			if(hasRowCell)
			{
				for(int r = sourceRow ; r < MAX_ROW_COUNT ; r++)
				{
					if(targetRow < rowCount)
					{
						for(int l = 0 ; l < MAX_COL_COUNT ; l++)
						{
							rowCompacted[targetRow, l] = layoutList[r, l];
						}
						targetRow++;
					}
				}
			}
			else
			{
				sourceRow++;
			}
		}

		object[,] compacted = new object[rowCount, colCount];

		int sourceCol = 0;
		int targetCol = 0;
		while(sourceCol < MAX_COL_COUNT && targetCol < colCount)
		{
			bool hasColCell = false;
			for(int p = 0 ; p < MAX_ROW_COUNT ; p++)
			{
				if(isLayoutCellFilled(layoutList[p, sourceCol]))
				{
					hasColCell = true;
					break;
				}
			}

			if(hasColCell)
			{
				for(int c = sourceCol ; c < MAX_COL_COUNT ; c++)
				{
					if(targetCol < colCount)
					{
						for(int s = 0 ; s < rowCount ; s++)
						{
							compacted[s, targetCol] = rowCompacted[s, c];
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
		return compacted;
	}

	/// <summary>
	/// Reloads when needed, compacts the large blocker grid to the level size and keeps only detail
	/// objects, so markers and empty cells become null. Null when the level has no such layout.
	/// </summary>
	public RYLargeBlockerDetails[,] getLargeBlockerLayoutForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		object[,] layoutList = getCompleteLargeBlockerLayOut(inLevel);

		if(layoutList == null)
		{
			return null;
		}

		int rowCount = gridMaxRowCount(inLevel);
		int colCount = gridMaxColumnCount(inLevel);

		object[,] compacted = compactObjectLayout(layoutList, rowCount, colCount);

		RYLargeBlockerDetails[,] retVal = new RYLargeBlockerDetails[rowCount, colCount];
		for(int i = 0 ; i < rowCount ; i++)
		{
			for(int j = 0 ; j < colCount ; j++)
			{
				retVal[i, j] = compacted[i, j] as RYLargeBlockerDetails;
			}
		}
		return retVal;
	}

	/// <summary>
	/// Same as getLargeBlockerLayoutForLevel, for hidden object details.
	/// </summary>
	public RYHiddenObjectDetail[,] getHiddenObjectForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}

		object[,] layoutList = getCompleteHiddenObjectCellLayOut(inLevel);

		if(layoutList == null)
		{
			return null;
		}

		int rowCount = gridMaxRowCount(inLevel);
		int colCount = gridMaxColumnCount(inLevel);

		object[,] compacted = compactObjectLayout(layoutList, rowCount, colCount);

		RYHiddenObjectDetail[,] retVal = new RYHiddenObjectDetail[rowCount, colCount];
		for(int i = 0 ; i < rowCount ; i++)
		{
			for(int j = 0 ; j < colCount ; j++)
			{
				retVal[i, j] = compacted[i, j] as RYHiddenObjectDetail;
			}
		}
		return retVal;
	}

	/// <summary>
	/// Returns the layout cached by the last updateDetails or ForceUpdateGridConfigData for the
	/// loaded level.
	/// </summary>
	public RYCellDetails[,] getIntialCellLayoutForLevel(int inLevel)
	{
		return mInitialGridLayout;
	}

	/// <summary>
	/// Reads "kitchen_env" as a list of at least six names: floor top, floor bottom and walls A to
	/// D, in that order. A missing key or a non-list value gives null.
	/// </summary>
	public GridLayerDataModel GetFloorDataForLevel()
	{
        List<System.Object> kitchenEnvList = null;
        try
        {
            kitchenEnvList = mLevelDetails[keyKitchenEnvironment] as List<System.Object>;
        }
        catch
        {
            
        }
        if(kitchenEnvList != null)
        {
            string FloorTop = (string)kitchenEnvList[0];
            string FloorBottom = (string)kitchenEnvList[1];
            string WallA = (string)kitchenEnvList[2];
            string WallB = (string)kitchenEnvList[3];
            string WallC = (string)kitchenEnvList[4];
            string WallD = (string)kitchenEnvList[5];
            GridLayerDataModel gridData = new GridLayerDataModel(FloorTop, FloorBottom, WallA, WallB, WallC, WallD );  
            return gridData;
        }
        else
        {
            return null;
        }
	}

	/// <summary>
	/// Builds mInitialGridLayout: the cell grid is compacted to the cached size with the same
	/// two-pass scheme as compactObjectLayout, then detail objects are kept and markers left as
	/// null.
	/// </summary>
	void getIntialCellLayoutForLevelFromConfig(int inLevel)
	{
		object[,] layoutList = getCompleteCellLayOut(inLevel);
		
		if(layoutList != null)
		{
			int rowCount = gridMaxRowCount(inLevel);
			int colCount = gridMaxColumnCount(inLevel);
			
			object[,] tempList = new object[rowCount, MAX_COL_COUNT];
			
			int row = 0;
			int col = 0;
			bool empty;
			// A row counts as non-empty when any entry is null or a detail object, so only leading
			// marker-only rows are skipped.
			for(int i=0 ; i < MAX_ROW_COUNT && row < rowCount ;)
			{
				empty = false;
				for(int j=0 ; j < MAX_COL_COUNT ; j++)
				{
					if((layoutList[i,j] == null || layoutList[i,j].GetType() != typeof(int)))
					{
						empty = true;
						break;
					}
				}
				if(empty)
				{
					for(int r = i ; r < MAX_ROW_COUNT ; r++)
					{
						if(row < rowCount)
						{
							for(int l = 0 ; l < MAX_COL_COUNT ; l++)
							{
								tempList[row, l] = layoutList[r,l];
							}
							row++;
						}
					}
				}
				else
				{
					i++;
				}
			}
			
			object[,] temp2List = new object[rowCount,colCount];
			
			int maxCol = 0;
			int col1 = 0;
			while(maxCol < MAX_COL_COUNT && col1 < colCount)
			{
				bool empty1 = false;
				for(int j=0 ; j < MAX_ROW_COUNT ; j++)
				{
					// Columns are probed over every row of the uncompacted layout, mirroring the
					// row pass above.
					empty1 = (layoutList[j,maxCol] == null || layoutList[j,maxCol].GetType() != typeof(int)) ? true : false;
					if(empty1)
					{
						break;
					}
				}
				if(empty1)
				{
					for(int l = maxCol ; l < MAX_COL_COUNT ; l++)
					{
						if(col1 < colCount)
						{
							for(int p = 0 ; p < rowCount ; ++p)
							{
								temp2List[p, col1] = tempList[p, l];
							}
							col1++;
						}
					}
				}
				else
				{
					maxCol++;
				}
			}
			// Sized to the cached counts; markers reach continue and stay null like empty cells.
			mInitialGridLayout = new RYCellDetails[rowCount, colCount];
			for(int i = 0 ; i < rowCount;  i++)
			{
				for(int j = 0 ; j < colCount ; j++)
				{
					RYCellDetails temp= null;
					if(temp2List[i,j] == null)
					{

					}
					else
					{
						if(temp2List[i,j].GetType() == typeof(int))
						{
							continue;
						}
						temp = (RYCellDetails)temp2List[i,j];
					}
					mInitialGridLayout[i, j] = temp;
				}
			}
		}
		else
		{
			mInitialGridLayout = null;
		}
	}
    
    /// <summary>
    /// Spawn list from "color_eaters_spawn_order". Normally entries fire only after the first move
    /// and only on the move named by "move_spawn", each repeated "count" times. With
    /// ignoreMovesMade every entry is returned regardless of move. The local key strings shadow the
    /// fields of the same names.
    /// </summary>
    public List<ColorEaterSpawnInfo> getColorEatersToGenerate(bool ignoreMovesMade = false)
    {
        string colorEatersSpawnOrder = "color_eaters_spawn_order";
        
        string strength = "strength";
        string maxCellCount = "max_cells";
        string moveToJump = "move_jump";
        string spawnAtMove = "move_spawn";
        string  ingredientTypeKey                        =   "ingredient_type";
        string ingredientBlockerTypeKey                 =   "blocker_id";
        string count = "count";
        
        List<ColorEaterSpawnInfo> retValue = new List<ColorEaterSpawnInfo>();
        List<System.Object> detailsOrder = null;
        
        try
        {
            detailsOrder = mLevelDetails[colorEatersSpawnOrder] as List<System.Object>;
        }
        catch
        {
            
        }
        
        if(detailsOrder != null)
        {
            if(ignoreMovesMade || RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)		// 1st we need to spawn at move 1.
            {
                for(int i =0;i<detailsOrder.Count;++i)
                {
                    Dictionary<string, System.Object> temp = detailsOrder[i] as Dictionary<string, System.Object>;
                    
                    int spawnAt = Convert.ToInt32(temp[spawnAtMove]);
                    int tripleCount = Convert.ToInt32(temp[count]);
                    
                    if(spawnAt == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE || ignoreMovesMade)
                    {
                        for(int j=0 ; j < tripleCount ; j++)
                        {
                            IngredientBlockers blockerId =  (IngredientBlockers) Convert.ToInt32(temp[ingredientBlockerTypeKey]);
                            IngredientsType spawningIngredientType = (IngredientsType)Convert.ToInt32(temp[ingredientTypeKey]);
                            ColorEaterSpawnInfo info = new ColorEaterSpawnInfo(blockerId, Convert.ToInt32(temp[strength]), spawningIngredientType, Convert.ToInt32(temp[moveToJump]), Convert.ToInt32(temp[maxCellCount]), false);
                            retValue.Add(info);
                        }
                    }
                }
            }
        }
        
        return retValue;
    }

    /// <summary>
    /// The raw "dynamic_blockers" list, null when missing.
    /// </summary>
    public List<System.Object> getDynamicBlockerConfig()
    {
        List<System.Object> retValue = null;
        
        try
        {
            retValue = mLevelDetails[dynamicBlockersKey] as List<System.Object>;
        }
        catch
        {
            
        }
        return retValue;
    }

	/// <summary>
	/// Sets id and count for a dynamic blocker due on the current move, or leaves -1 and 1. A spawn
	/// happens only while the player keeps pace: points per move is the total hit points divided by
	/// the level's moves, so 1000 over 30 gives 33, and on move 5 at least 165 must have been
	/// removed. Among entries [id, move, count] matching the move, the last one wins.
	/// </summary>
	public void getDynamicBlockerIdAndCount(out int id, out int count)
	{
		 id = -1;
        count = 1;
        List<System.Object> dynamicBlockers = null;
        
        try
        {
            dynamicBlockers = mLevelDetails[dynamicBlockersKey] as List<System.Object>;
        }
        catch
        {            
        }
        
        if(dynamicBlockers != null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)		// 1st we need to spawn at move 1.
        {
            long totalHitpoints = GetTargetHitPoint();
            // The long-by-int division is integer division, done before the widening to double.
            double pointsPerMove = totalHitpoints / getMovesCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            double hitPointsRemoved = totalHitpoints - RYGamePlayer.SharedInstance().REMAINING_HITPOINTS;
            
            if (hitPointsRemoved >= pointsPerMove * RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE) {
    
                for (int i = 0; i < dynamicBlockers.Count; ++i) {
                    List<System.Object> blockerData = dynamicBlockers[i] as List<System.Object>;
                    int moveToShow = Convert.ToInt32(blockerData[1]);
                    if (moveToShow == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE) {
                        id = Convert.ToInt32(blockerData[0]);
                        count = Convert.ToInt32(blockerData[2]);
                    }
                }
            }
        }
        else
        {
            id = -1;
        }
	}

	/// <summary>
	/// Reloads when needed and returns the grid layout cut to the cached size. -1 marks no cell,
	/// and leading rows and columns of only -1 are skipped; with row 0 all -1 and five rows, source
	/// rows 1 to 5 are returned.
	/// </summary>
	public int[,] getTheGridForLevel(int inLevel)
	{
		if(m_currentLevel == -1 || m_currentLevel != inLevel)
		{
			updateDetails(inLevel);
		}
		
		int[,] layOut = getCompleteLayOut(inLevel);
		
		int rowCount = gridMaxRowCount(inLevel);
		
		int colCount = gridMaxColumnCount(inLevel);

		int[,] tempLayout = new int[rowCount, MAX_COL_COUNT];
		
		int row = 0; 
		int col = 0;
		bool empty;
		for(int i=0 ; i < MAX_ROW_COUNT && row < rowCount;)
		{
			empty = false;
			for(int j=0 ; j < MAX_COL_COUNT ; j++)
			{
				if(layOut[i,j] != -1)
				{
					empty = true;
					break;
				}
			}

			if(empty)
			{
				for(int r = i ; r < MAX_ROW_COUNT ; r++)
				{
					if(row < rowCount)
					{
						for(int l = 0 ; l < MAX_COL_COUNT ; l++)
						{
							tempLayout[row, l] = layOut[r,l];
						}
						row++;
					}
				}
			}
			else
			{
				++i;
			}
		}
		
		int[,] temp2Layout = new int[rowCount,colCount];
		
		int maxCol =0;
		int col1 = 0;
		while(maxCol < MAX_COL_COUNT && col1 < colCount)
		{
			bool empty1 = false;
			for(int j=0 ; j < MAX_ROW_COUNT ; j++)
			{
				// The column probe reads every row of the uncompacted layout.
				empty1 = (layOut[j,maxCol] != -1) ? true : false;
				if(empty1)
				{
					break;
				}
			}
			if(empty1)
			{
				for(int l = maxCol ; l < MAX_COL_COUNT ; l++)
				{
					if(col1 < colCount)
					{
						for(int p = 0 ; p < rowCount ; ++p)
						{
							temp2Layout[p, col1] = tempLayout[p, l];
						}
						col1++;
					}
				}
			}
			else
			{
				maxCol++;
			}
		}
		
		return temp2Layout;
	}
    
    /// <summary>
    /// Holds nothing that needs releasing.
    /// </summary>
    public void Dispose()
    {
	
    }

	/// <summary>
	/// Column count from the grid layout: columns whose every row is -1 are trimmed from the left
	/// and from the right, while interior empty columns still count. Empty columns 0 and 6 give 5.
	/// Positions past the end of a short list hold 0 and count as cells.
	/// </summary>
	int gridMaxColumnCountFromConfig(int level)
	{
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}
		
		List<System.Object> layout = mLevelDetails["grid_layout"] as List<System.Object>;

        if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
        {
            List<System.Object> tempLayout = mLevelDetails["grid_layout_final"] as List<System.Object>;
            if(tempLayout != null && tempLayout.Count > 0)
            {
                layout = tempLayout;
            }
        }
    
		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT];
		
		int row = 0;
		int col = 0;
		
		for (int i = 0; i < layout.Count; i++)
		{	
			row = i/MAX_COL_COUNT;
			col = i%MAX_COL_COUNT;
			
			int temp_color = Convert.ToInt32(layout[i]);
			
			retVal[row, col] = temp_color; 
			retVal[row,col] = temp_color; 
		}
		
		int colCount = MAX_COL_COUNT;
		
		for(int i = 0 ; i < MAX_COL_COUNT ; i++)
		{
			bool allMinus = false;
			for(int j = 0 ; j < MAX_ROW_COUNT ; j++)
			{
				if(retVal[j, i] != -1)
				{
					allMinus = true;
					break;
				}
			}
			if(!allMinus)
			{
				colCount--;
			}
			else
			{
				break;
			}
		}
		for(int i = MAX_COL_COUNT - 1 ; i >=0 ; --i)
		{
			bool allMinus = false; 
			for(int j = 0 ; j < MAX_ROW_COUNT ; j++)
			{
				if(retVal[j, i] != -1)
				{
					allMinus = true;
					break;
				}
			}
			if(!allMinus)
			{
				colCount--;
			}
			else
			{
				break;
			}
		}
		return colCount;
	}
    
	/// <summary>
	/// Cached count; reloads first when the level differs.
	/// </summary>
	public int gridMaxColumnCount(int level)
	{
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}
		
		
		return mCurrentLevelColumnCount;
	}
    
	/// <summary>
	/// Row count by the same trimming: rows of only -1 are removed from the top and bottom, so
	/// empty rows 0 and 1 give 5.
	/// </summary>
	int gridMaxRowCountFromConfig(int level)
	{
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}
		
		List<System.Object> layout = mLevelDetails["grid_layout"] as List<System.Object>;

        if(CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
        {
            List<System.Object> tempLayout = mLevelDetails["grid_layout_final"] as List<System.Object>;
            if(tempLayout != null && tempLayout.Count > 0)
            {
                layout = tempLayout;
            }
        }
    
		int[,] retVal = new int[MAX_ROW_COUNT, MAX_COL_COUNT];
		
		int row = 0;
		int col = 0;
		
		for (int i = 0; i < layout.Count; i++)
		{	
			row = i/MAX_COL_COUNT;
			col = i%MAX_COL_COUNT;
			
			int temp_color = Convert.ToInt32(layout[i]);
			
			retVal[row, col] = temp_color; 
			retVal[row,col] = temp_color;
		}
		
		
		int rowCount = MAX_ROW_COUNT;
		
		for(int i = 0 ; i < MAX_ROW_COUNT ; i++)
		{
			bool allMinus = false;
			for(int j = 0 ; j < MAX_COL_COUNT ; j++)
			{
				if(retVal[i, j] != -1)
				{
					allMinus = true;
					break;
				}
			}
			if(!allMinus)
			{
				rowCount--;
			}
			else
			{
				break;
			}
		}
		for(int i = MAX_ROW_COUNT - 1 ; i >=0 ; --i)
		{
			bool allMinus = false; 
			for(int j = 0 ; j < MAX_COL_COUNT ; j++)
			{
				if(retVal[i, j] != -1)
				{
					allMinus = true;
					break;
				}
			}
			if(!allMinus)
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
	/// Cached count; reloads first when the level differs.
	/// </summary>
	public int gridMaxRowCount(int level)
	{
		if(m_currentLevel == -1 || m_currentLevel != level)
		{
			updateDetails(level);
		}

		return mCurrentLevelRowCount;
	}

	/// <summary>
	/// A missing key gives the value 0 cast to HintStatus; a conversion failure gives eNoHint.
	/// </summary>
	public HintStatus GetLevelHintstatus()
    {
        try
        {
			HintStatus hintTime= (HintStatus)(!mLevelDetails.ContainsKey("hint_status") ? 0 : Convert.ToInt32(mLevelDetails["hint_status"])); 
            return hintTime;
        }
        catch
        {
			return HintStatus.eNoHint;
        }
    }

    /// <summary>
    /// Null when "level_hints" is missing or not a list.
    /// </summary>
    public List<System.Object> GetLevelHints()
    {
		List<System.Object> hint = !mLevelDetails.ContainsKey("level_hints") ? null : mLevelDetails["level_hints"] as List<System.Object>;
        return hint;
    }

	public bool LevelHasHint()
	{
		return GetLevelHintstatus() != HintStatus.eNoHint;
	}

	/// <summary>
	/// Comes from the global config for the player's current level, not from this dictionary.
	/// </summary>
	public bool LevelHasTutorial()
	{
		bool retVal = RYConfigManager.SharedInstance().LevelHasTutorial(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return retVal;
	}

	/// <summary>
	/// Any non-zero "display_tutorial_chefs" value means true.
	/// </summary>
	public bool ShouldHaveTutorialChefCheck()
	{
		int config = !mLevelDetails.ContainsKey("display_tutorial_chefs") ? 0 : Convert.ToInt32(mLevelDetails["display_tutorial_chefs"]);
        bool res = config != 0 ? true : false;
		return res;
	}


	/// <summary>
	/// A non-zero "custom_out_moves" selects the level's "out_of_moves_config" list; zero or a
	/// missing flag, which is logged, selects the global default. The purchase count indexes the
	/// list and is clamped to its last entry, so with three entries a count of 5 uses entry 2.
	/// </summary>
	public Dictionary<string, System.Object> getCurrentOutOfMovesConfig(int purchaseCount)
	{
		List<System.Object> levelOutOfMovesConfig = new List<object>();
		
		
		int curVal = 0;
		
		try
		{
			curVal = Convert.ToInt32(mLevelDetails[customOutOfMovesKey]);
			
		}
		catch
		{
			RYUtilities.LogError(customOutOfMovesKey+" key not found");
		}
		
		if(curVal != 0)
		{
			levelOutOfMovesConfig = mLevelDetails[outOfMovesConfigKey] as List<System.Object>;
		}
		else
		{
			levelOutOfMovesConfig = RYConfigManager.SharedInstance().getDefaultOutOfMovesConfig();
		}
		
		int idx = purchaseCount;
		if(idx >= levelOutOfMovesConfig.Count)
		{
			idx = levelOutOfMovesConfig.Count - 1;
		}
		Dictionary<string, System.Object> retValue = levelOutOfMovesConfig[idx] as Dictionary<string, System.Object>;
		return retValue;
	}

	/// <summary>
	/// Compacts the track grid to the caller's size and flattens it row by row, writing -1 as 0; a
	/// 2 × 2 result is [r0c0, r0c1, r1c0, r1c1]. The local size constants shadow the class
	/// constants with the same values.
	/// </summary>
	public List<int> getCurrentTrackLayout(int rowCount, int columnCount)
	{
		List<int> returnValue = new List<int>();
		
		int[,] layOut = getCompleteTrackLayOut();
		int MAX_COL_COUNT = 7;
		int MAX_ROW_COUNT = 7;
		
		int rowCou = rowCount;
		int colCount = columnCount;
		
		int[,] tempLayout = new int[rowCou, MAX_COL_COUNT];
		
		int row = 0; 
		int col = 0;
		bool empty;
		for(int i=0 ; i < MAX_ROW_COUNT && row < rowCou;)
		{
			empty = false;
			for(int j=0 ; j < MAX_COL_COUNT ; j++)
			{
				if(layOut[i,j] != -1)
				{
					empty = true;
					break;
				}
			}
			if(empty)
			{
				for(int r = i ; r < MAX_ROW_COUNT ; r++)
				{
					if(row < rowCou)
					{
						for(int l = 0 ; l < MAX_COL_COUNT ; l++)
						{
							tempLayout[row, l] = layOut[r,l];
						}
						row++;
					}
				}
			}
			else
			{
				++i;
			}
		}
		
		int[,] temp2Layout = new int[rowCou,colCount];
		
		int maxCol =0;
		int col1 = 0;
		while(maxCol < MAX_COL_COUNT && col1 < colCount)
		{
			bool empty1 = false;
			for(int j=0 ; j < MAX_ROW_COUNT ; j++)
			{
				empty1 = (layOut[j,maxCol] != -1) ? true : false;
				if(empty1)
				{
					break;
				}
			}
			if(empty1)
			{
				for(int l = maxCol ; l < MAX_COL_COUNT ; l++)
				{
					if(col1 < colCount)
					{
						for(int p = 0 ; p < rowCou ; ++p)
						{
							temp2Layout[p, col1] = tempLayout[p, l];
						}
						col1++;
					}
				}
			}
			else
			{
				maxCol++;
			}
		}
		
		for(int i=0; i<rowCou; i++)
		{
			for(int j=0; j<colCount; j++)
			{
				if(temp2Layout[i,j] == -1)
				{
					returnValue.Add(0);
				}
				else
				{
					returnValue.Add(temp2Layout[i,j]);
				}
			}
		}
		return returnValue;
	}
    
	/// <summary>
	/// Defaults to 4; zero or negative config values also give 4.
	/// </summary>
	public int getReminderInterval()
	{
		int retVal = 4; 
		if(mLevelDetails.ContainsKey("reminder_interval"))
		{
			retVal = Convert.ToInt32(mLevelDetails["reminder_interval"]);

			if(retVal <= 0)
			{
				retVal = 4;
			}
		}
		return retVal;
	}
    
	/// <summary>
	/// "attempts_for_reminder", 4 by default or when not positive. With DDA enabled, players tagged
	/// with one of the listed addiction, spending or booster factors get 2.
	/// </summary>
	public int getAttemptsForReminderAppearance()
	{
		int retVal = 4; 
		if(mLevelDetails.ContainsKey("attempts_for_reminder"))
		{
			retVal = Convert.ToInt32(mLevelDetails["attempts_for_reminder"]);
			
			if(retVal <= 0)
			{
				retVal = 4;
			}
		}
		if(RYConfigManager.SharedInstance().IsEnableDDA())
		{
			List<DDAFactors> validDDAFactros = new List<DDAFactors>()
			{
				DDAFactors.eHeavilyAddicted,
				DDAFactors.eFairlyAddicted,
				DDAFactors.eHeavySpender,
				DDAFactors.eMediumSpender,
				DDAFactors.eBoosterAccumulator,
			};
			if(validDDAFactros.Contains(RYUserConfigManager.SharedInstance().USER_DDA_FACTOR))
			{
				retVal = 2;
			}
		}
		return retVal;
	}

	/// <summary>
	/// With appearance 4 and interval 4, attempts 4, 8 and 12 show the dialog and 5 or 6 do not;
	/// attempts of 0 or below never do.
	/// </summary>
	public bool CanShowReminderDialog(int inAttempt)
	{
		bool retVal = false;

		// First fill the grid for 4 times without reminder dialog
		// We need to show reminder dialog at some certain interval.

		if(inAttempt > 0)
		{
			int attemptToShow = getAttemptsForReminderAppearance();

			int diff = inAttempt - attemptToShow;
			if(diff == 0)
			{
				retVal = true;
			}
			else if(diff > 0)
			{
				int remindInterval = getReminderInterval();
				if(diff % remindInterval == 0)
				{
					retVal = true;
				}
			}
		}
		return retVal;
	}

    #region Custom Level Methods
    /*
     * This method returns whether a particular level config needs custom easy
     * fall pattern 
     */
    public bool IsCustomEasyFallLevel()
    {
        bool isCustomEasyFallLevel = false;
        if (mLevelDetails.ContainsKey("custom_easy_fall")) {
            try
            {
                // The cast needs a boxed bool; a value of another type leaves false.
                isCustomEasyFallLevel = (bool)mLevelDetails["custom_easy_fall"];
            }
            catch
            {
                
            }
        }
        return isCustomEasyFallLevel;
    }
    #endregion

    /// <summary>
    /// "chef_upgrade_level" through Convert.ToBoolean; false when the key is missing or no level is
    /// loaded.
    /// </summary>
    public bool IsChefUpgradeLevel()
    {
        bool isChefUpgradeLevel = false;
        string chefLevelingIdentifer = "chef_upgrade_level";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(chefLevelingIdentifer))
        {
            isChefUpgradeLevel = Convert.ToBoolean(mLevelDetails[chefLevelingIdentifer]);
        }
        return isChefUpgradeLevel;
    }

    /// <summary>
    /// Clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
    /// </summary>
    public int GetHitPointReductionPercentage()
    {
        int percentage = 0;
        string chefLevelingIdentifer = "hitpoint_reduction_percentage";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(chefLevelingIdentifer))
        {
            percentage = Convert.ToInt32(mLevelDetails[chefLevelingIdentifer]);
        }
        percentage = UnityEngine.Mathf.Clamp(percentage, 0, 100);
        return percentage;
    }

    /// <summary>
    /// "desired_chef_IDs" as integers; a non-list value gives an empty list.
    /// </summary>
    public List<int> GetUpgradeCheckChefIDs()
    {
        List<int> chefIDs = new List<int>();
        string chefLevelingIdentifer = "desired_chef_IDs";
        List<System.Object> chefIDObjs = new List<object>();
        if (mLevelDetails != null && mLevelDetails.ContainsKey(chefLevelingIdentifer))
        {
            chefIDObjs = mLevelDetails[chefLevelingIdentifer] as List<System.Object>;
        }
        if (chefIDObjs != null) {
            for (int index = 0; (index < chefIDObjs.Count); index++) {
                chefIDs.Add(Convert.ToInt32(chefIDObjs[index]));
            }
        }
        return chefIDs;
    }

    /// <summary>
    /// "portal_cells_exists" through Convert.ToBoolean; false when missing.
    /// </summary>
    public bool IsPortalCellsAvailable()
    {
        bool IsAvailable = false;
        string chefLevelingIdentifer = "portal_cells_exists";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(chefLevelingIdentifer))
        {
            IsAvailable = Convert.ToBoolean(mLevelDetails[chefLevelingIdentifer]);
        }
        return IsAvailable;
    }

    /// <summary>
    /// "long_match_hint" through Convert.ToBoolean; false when missing.
    /// </summary>
    public bool LongMatchHintRequired()
    {
        bool result = false;
    
        string hintIdentifier = "long_match_hint";
    
        if (this.mLevelDetails != null && mLevelDetails.ContainsKey(hintIdentifier))
        {
            result = Convert.ToBoolean(this.mLevelDetails[hintIdentifier]);
        }
    
        return result;
    }

    /// <summary>
    /// "hint_len" as an integer, 10 when missing.
    /// </summary>
    public int LongMatchHintLength()
    {
        int result = 10;
    
        string hintIdentifier = "hint_len";
    
        if (this.mLevelDetails != null && mLevelDetails.ContainsKey(hintIdentifier))
        {
            result = Convert.ToInt32(this.mLevelDetails[hintIdentifier]);
        }
    
        return result;
    }

    // CHEF HINT GAMEPLAY.
    public KeyValuePair<int, string> GetChefHintForGameplay()
    {
        // Returns (-1, empty) unless a chef hint is due. With callouts on it is due when failures
        // equal "ch_failed_count", or, with a positive "ch_repete_rate", when failures land on
        // that count plus whole repeats: count 3 and rate 2 give hints at 3, 5 and 7 but not at 4
        // or 6. Any missing key ends in the default.
        KeyValuePair<int, string> response = new KeyValuePair<int, string>(-1, String.Empty);

        try
        {
            bool IsCalloutEnabled = Convert.ToBoolean(mLevelDetails["ch_callout_enabled"]);
            if (IsCalloutEnabled)
            {
                int failedAttemptForCallout = Convert.ToInt32(mLevelDetails["ch_failed_count"]);
                int levelFailedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                if (levelFailedAttempts < failedAttemptForCallout)
                {
                    // Do Not Show.
                }
                else if(levelFailedAttempts == failedAttemptForCallout)
                {
                    response = new KeyValuePair<int, string>(Convert.ToInt32(mLevelDetails["ch_chef_id"]), (string)mLevelDetails["ch_hint_string"]);
                    return response;
                }
                else
                {
                    int repeateRate = Convert.ToInt32(mLevelDetails["ch_repete_rate"]);
                    // If Cycle Completed. To assign a lower limit with help of cycle
                    while (repeateRate > 0 && levelFailedAttempts > failedAttemptForCallout) {
                        failedAttemptForCallout += repeateRate;
                    }

                    if (levelFailedAttempts == failedAttemptForCallout)
                    {
                        response = new KeyValuePair<int, string>(Convert.ToInt32(mLevelDetails["ch_chef_id"]), (string)mLevelDetails["ch_hint_string"]);
                        return response;
                    }
                }
            }
        }
        catch
        {

        }

        return response;
    }

    /// <summary>
    /// Lists distinct blocker ids for a level from the initial cell layout, the large blocker
    /// layout, the dynamic blocker config and every scheduled color eater. Loading goes through the
    /// singleton while the reads use this instance; both are the same object when called through
    /// Instance().
    /// </summary>
    public List<IngredientBlockers> GetBlockersWhichAreAppearInThisLevel(int level)
    {
        List<IngredientBlockers> retValue = new List<IngredientBlockers>();
        
        
        RYGridConfigManger.Instance().updateDetails(level);
        
        RYCellDetails[,] tempLayOut = getIntialCellLayoutForLevel(level);

		RYLargeBlockerDetails[,] tempLargeBlockerLayOut = getLargeBlockerLayoutForLevel(level);

        
        int rowCount = gridMaxRowCount(level);
        
        int colCount = gridMaxColumnCount(level);
        
        if(tempLayOut != null)
        {
            for (int row = 0; row < rowCount; row++) 
            {
                for (int col = 0; col < colCount; col++) 
                {

                    if(tempLayOut[row, col] != null)
                    {
                        if(tempLayOut[row, col].INGREDIENT_BLOCKER != IngredientBlockers.eNone && !retValue.Contains(tempLayOut[row, col].INGREDIENT_BLOCKER))
                        {
                            retValue.Add(tempLayOut[row, col].INGREDIENT_BLOCKER);

							// Spawners bring what they spawn: a toaster adds eBread and a popcorn
							// machine ePopCorn, and a blueberry jam collectible adds eBlueberry.
							if(tempLayOut[row, col].INGREDIENT_BLOCKER == IngredientBlockers.eBreadToaster)
							{
								retValue.Add(IngredientBlockers.eBread);
							}
							if(tempLayOut[row, col].INGREDIENT_BLOCKER == IngredientBlockers.ePopCornMachine)
							{
								retValue.Add(IngredientBlockers.ePopCorn);
							}
                        }

                        if(tempLayOut[row, col].COLLECTIBLE_ID == Collectibles.eBlueberryJam && !retValue.Contains(IngredientBlockers.eBlueberry))
                        {
                            retValue.Add(IngredientBlockers.eBlueberry);
                        }
                    }
                }
            }
        }

		if(tempLargeBlockerLayOut != null)
		{
			for (int row = 0; row < rowCount; row++) 
			{
				for (int col = 0; col < colCount; col++) 
				{

					if(tempLargeBlockerLayOut[row, col] != null)
					{
						if(tempLargeBlockerLayOut[row, col].ID != IngredientBlockers.eNone && !retValue.Contains(tempLargeBlockerLayOut[row, col].ID))
						{
							retValue.Add(tempLargeBlockerLayOut[row, col].ID);
						}
					}
				}
			}
		}

        List<System.Object> dynamicBlockerConfig = RYGridConfigManger.Instance().getDynamicBlockerConfig();
        
        if(dynamicBlockerConfig != null)
        {
            for (int b = 0; b < dynamicBlockerConfig.Count; b++) 
            {
                List<System.Object> blockerData = dynamicBlockerConfig [b] as
                    List<System.Object> ;
                
                // The integer quotient of the entry's first value by 10 is used as the blocker id.
                IngredientBlockers blockerId = (IngredientBlockers) (Convert.ToInt32(blockerData[0]) / 10);
                
                if (!retValue.Contains(blockerId))
                {
                    retValue.Add(blockerId);
                }                
            }
        }

        // With ignoreMovesMade every scheduled color eater is returned, not only those due on the
        // current move.
        List<ColorEaterSpawnInfo> colorEaterList = RYGridConfigManger.Instance().getColorEatersToGenerate(true);

        if(colorEaterList != null && colorEaterList.Count > 0)
        {
            for (int c = 0; c < colorEaterList.Count; c++) 
            {
                IngredientBlockers blockerId = colorEaterList[c].BLOCKER_ID;
                
                if (!retValue.Contains(blockerId))
                {
                    retValue.Add(blockerId);
                }
            }
        }
        
        return retValue;
    }

    /// <summary>
    /// Finds the recipe types tied to the level's goals. Goal ids come from target ingredients,
    /// collectibles, hidden objects and blockers with a positive count; blockers are first mapped
    /// to the theme of the player's current level when the grid style is theme-based. Each goal's
    /// recipe id, where -1 means none, is kept once, and the distinct recipe types are returned.
    /// </summary>
    public List<RecipeType> GetGoalSpecificRecipesInThisLevel(int level)
    {
        List<RecipeType> retValue = new List<RecipeType>();
        RYGridConfigManger.Instance().updateDetails(level);

        List<IngredientsType> targetIngredientList = new List<IngredientsType>();
        List<IngredientBlockers> targetBlockerList = new List<IngredientBlockers>();
        List<Almevia.Collectibles> targetCollectibleList = new List<Collectibles>();
		List<Almevia.HiddenObjectVariations> targetVariations = new List<HiddenObjectVariations>();

        List<int> goalSpecificRecipeIds = new List<int>();
        
        List<System.Object> targetIngredientData = getTargetIngredients(level);
		if(targetIngredientData != null)
		{
			foreach(System.Object obj in targetIngredientData)
			{
				Dictionary<string, System.Object> ingredientData = obj as Dictionary<string, System.Object>;
                targetIngredientList.Add((Almevia.IngredientsType)Convert.ToInt32(ingredientData["id"]));
			}
		}

        List<System.Object> targetBlockerData = getTargetBlockers(level);
        Almevia.GridStyle gridStyle = RYGridConfigManger.Instance().getCurrentGridStyle();
		if(targetBlockerData != null)
		{
			foreach(System.Object obj in targetBlockerData)
			{
				Dictionary<string, System.Object> blockerData = obj as Dictionary<string, System.Object>;

				if(Convert.ToInt32(blockerData["count"]) > 0)
				{
					Almevia.IngredientBlockers shownBlockerId = ((Almevia.IngredientBlockers)Convert.ToInt32(blockerData["id"]));
					
					if(gridStyle == GridStyle.eThemeBased)
					{
						shownBlockerId = RYGridConfigManger.Instance().getBlockerIdForTheme((Almevia.IngredientBlockers)Convert.ToInt32(blockerData["id"]), 
					                                                                       RYGridConfigManger.Instance().getGridThemeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
					}

					targetBlockerList.Add(shownBlockerId);
				}
			}
		}
        
        
        List<System.Object> targetCollectibleData = getTargetCollectible(level);

		if(targetCollectibleData != null)
		{
			foreach(System.Object obj in targetCollectibleData)
			{
				Dictionary<string, System.Object> collectibleData = obj as Dictionary<string, System.Object>;
				targetCollectibleList.Add((Almevia.Collectibles)Convert.ToInt32(collectibleData["id"]));
			}
		}



		List<System.Object> hiddenObjData = getTargetHiddenObject(level);
		
		if(hiddenObjData != null)
		{
			foreach(System.Object obj in hiddenObjData)
			{
				Dictionary<string, System.Object> collectibleData = obj as Dictionary<string, System.Object>;
				targetVariations.Add((Almevia.HiddenObjectVariations)Convert.ToInt32(collectibleData["id"]));
			}
		}


        for (int i = 0; i < targetIngredientList.Count; i++) 
        {
            int goalSpecificRecipeId = RYConfigManager.SharedInstance().GetGoalSpecificRecipeIdForGoal(targetIngredientList[i]);
            if(goalSpecificRecipeId != -1 && !goalSpecificRecipeIds.Contains(goalSpecificRecipeId))
            {
                goalSpecificRecipeIds.Add(goalSpecificRecipeId);
            }                
        }
        
        for (int j = 0; j < targetCollectibleList.Count; j++) 
        {
            int goalSpecificRecipeId = RYConfigManager.SharedInstance().GetGoalSpecificRecipeIdForGoal(targetCollectibleList[j]);
            if(goalSpecificRecipeId != -1 && !goalSpecificRecipeIds.Contains(goalSpecificRecipeId))
            {
                goalSpecificRecipeIds.Add(goalSpecificRecipeId);
            }
        }


		for (int k = 0; k < targetVariations.Count; k++) 
		{
			int goalSpecificRecipeId = RYConfigManager.SharedInstance().GetGoalSpecificRecipeIdForGoal(targetVariations[k]);
			if(goalSpecificRecipeId != -1 && !goalSpecificRecipeIds.Contains(goalSpecificRecipeId))
			{
				goalSpecificRecipeIds.Add(goalSpecificRecipeId);
			}
		}

        for (int j = 0; j < targetBlockerList.Count; j++) 
        {
            int goalSpecificRecipeId = RYConfigManager.SharedInstance().GetGoalSpecificRecipeIdForGoal(targetBlockerList[j]);
            if(goalSpecificRecipeId != -1 && !goalSpecificRecipeIds.Contains(goalSpecificRecipeId))
            {
                goalSpecificRecipeIds.Add(goalSpecificRecipeId);
            }
        }
        
        for (int k = 0; k < goalSpecificRecipeIds.Count; k++) 
        {
            RecipeType recipeType = (RecipeType)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(goalSpecificRecipeIds[k], RecipeParam.eRecipeType));

            if(!retValue.Contains(recipeType))
            {
                retValue.Add(recipeType);
            }
        }
        return retValue;
    }

	/// <summary>
	/// On repeat-cycle levels the next attempt comes from a temporary distribution object and is
	/// raised by one when it does not exceed the config max; otherwise the config max is returned.
	/// </summary>
	public int GetNextAttemptForFinalDistibution()
	{
		int nextAttempt = -1;
		int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

		int maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(level, true);

		if(RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(level))
		{
			int currentAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
			RYRepeatCycleDistribution repeatCycleDist = new RYRepeatCycleDistribution(
				RYConfigManager.SharedInstance().GetTraingleNoToLoadFinalLayout(), GetMaxAttemptsForLevelFromConfig(), GetIntialPercentageDropFromConfig(),
				RYConfigManager.SharedInstance().GetIncreaseInitialDropPercentageByPercentage(), GetFinalPercentageDropFromConfig(),
				GetIntialDistributionFromConfigForLevel(), GetIntialDistributionAfterMaxFromConfigForLevel(), getFinalDistributionFromConfigForLevel(), getCellFallPatternForLevel());
			nextAttempt = repeatCycleDist.GetNextAttemptForFinalDistibution(currentAttempt);
			if(nextAttempt <= maxAttempts)
			{
				nextAttempt++;
			}
		}
		else
		{
			nextAttempt = maxAttempts;
		}
		return nextAttempt;
	}

	/// <summary>
	/// The current triangle index of the repeat cycle, or -1 when that algorithm is off for the
	/// player's current level.
	/// </summary>
	public int GetRepeatCycleCount()
	{
		int repeatCycleCount = -1;
		int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
		if(RYConfigManager.SharedInstance().IsRepeatCycleDistributionAlgorithmEnabled(level))
		{
			int currentAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
			RYRepeatCycleDistribution repeatCycleDist = new RYRepeatCycleDistribution(
				RYConfigManager.SharedInstance().GetTraingleNoToLoadFinalLayout(), GetMaxAttemptsForLevelFromConfig(), GetIntialPercentageDropFromConfig(),
				RYConfigManager.SharedInstance().GetIncreaseInitialDropPercentageByPercentage(), GetFinalPercentageDropFromConfig(),
				GetIntialDistributionFromConfigForLevel(), GetIntialDistributionAfterMaxFromConfigForLevel(), getFinalDistributionFromConfigForLevel(), getCellFallPatternForLevel());
			repeatCycleCount = repeatCycleDist.GetCurrentTriangleIndex(currentAttempt);
		}
		else
		{
			repeatCycleCount = -1;
		}
		return repeatCycleCount;
	}

    #endregion

    static RYGridConfigManger()
    {
    }
}
