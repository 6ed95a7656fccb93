//This class holds important data about the current gameplay.All gameplay related features will be handled by this class only.
//Current level, Based on level generate goal selection, remaining moves, validations for recipe,
//goal completion details, current collected score etc. should be handled by this class.
//Singleton class. only one instance allowed at any given time.
using System;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using UnityEngine;
#if UNITY_ANALYTICS
using UnityEngine.Analytics;
#endif
public class RYGamePlayer : IDisposable
{
    #region Class variables
    private long m_currentScore;

    /// <summary>
    /// It will have total Precentage of highest point.
    /// In case of multiple goal, this value will only contains sum of highest point which need to
    /// achievend to complete all recipe goals remaining.
    /// </summary>
    private double m_totalRemainingHitPoints;

    /// <summary>
    /// It will have cumulative value of hit achieved.Starts with 0.
    /// </summary>
    private double m_totalHitPointsAchieved;
    private int m_remainingMoves;
    private int m_totalMovesMade;
    public Boolean m_itemsFalling;
    private float m_zeroBadgeScore;

    private int m_receipeHealthAfterChefUpgrade;
    private static RYGamePlayer m_gamePlayer = null;
    private Boolean userMadeFirstMove;
    private List<int> m_ItemSpawnedForTheMove;
    private List<int> m_broomStickSpawnedForTheMove;
    private Dictionary<string, object> mItemGenerationSequence;
    private int mInitialItemsCountInGrid;
    private int mInitialCandiesCountInGrid;
    private int m_currentMatchLength;
    private int m_remainingGoalsInPrevMove;
    // this is to track in each move for the encouraging text.
    private int m_totalHiddenCollectedInThisMove;
    private int m_totalNapkinCollectedInThisMove;
    private int m_totalItemsCollectedInThisMove;
    private int m_totalStarsCollectedInThisMove;
    private int m_totalWaterSinkCollectedInThisMove;
    private int m_totalOilSpillCollectedInThisMove;
    private int m_totalFungusCollectedInThisMove;
    private int m_totalRatsCollectedInThisMove;
    private int m_totalCrabsCollectedThisMove;
    private int m_totalEggsCollectedInThisMove;
    private int m_totalBreakableBlockerCollectedInThisMove;
    private int m_totalChefBoostersActivatedInThisMove;
    private int m_totalDummyBlockerCollectedInThisMove;

    private int m_totalMusselsOpen;
    private int m_ConsecutiveCollectionTwice;

    private int m_totalHorizontalBoosterUsedInThisMove;
    private int m_totalVerticalBoosterUsedInThisMove;
    private int m_totalConverterBoosterUsedInThisMove;
    private int m_totalMovesBoosterUsedInThisMove;
    private int m_totalBomberBoosterUsedInThisMove;
    private int m_totalCrossBoosterUsedInThisMove;
    private int m_totalMultipleIngredientConverterBoosterUsedInThisMove;
    private int m_totalPestBusterBoosterUsedInThisMove;
    private int m_totalExtraMatchBoosterUsedInThisMove;
    private int m_totalDiagonalBoosterUsedInThisMove;
    private int m_totalMagicalHatBoosterUsedInThisMove;

    public int mTotalBlockerDestroyedForScore;
    private int mTotalGoalsCompletedForMatchForScore;
    private int m_totalInGameBoosterUsedInThisMove;

    private int mMatchAnimCount;
    private RYCell mMatchedCell;
    // this is to track in each move for the encouraging text.

    /// <summary>
    /// Below is used for storing the leaderboard information of the users.This will have the data 
    /// of previous and new player data.While sharing the score card images we will get to show both the 
    /// player scores.
    /// </summary>
    private RYLeaderboardFriendInfo mFriendHigherThanUser;
    private RYLeaderboardFriendInfo mUserHigherser;
    private int mFriendHigherThanUserRank = -1;
    private int mMatchCount;
    private Boolean mEndGameView;
    private Boolean mTutorialFlow;
    private CellFallTypes mCurrentCellFallType;

    private int mTotalCellFallsCount;
    private bool mPlantExistInThisLevel;
    private int m_extraMoveScore;
    private int m_extraLevelEndScore;
    private int m_currentLevel = -1;
    private RYVolatileUserData mVolatileUserData;
    private RYIndividualTournamentManager.LocalIndividualTournamentDetail mTournamentIdIndiv;
    private float mTableClothAnimationTime;

    /// <summary>
    /// This is used to track how many times the grid fall action has happened. this is used to get the next item to falll index id
    /// </summary>
    private int m_currentCellFallCounter;
    
    private int mNumberOfToatalMussels;
    private int mOpenedMuseedls;
    private Boolean mShowLoadingPercentage;

    private int mMagicalHatCurrentSpawnOrder = 0;
    private int mElgBagSpawnOrder = 0;

    public bool isInGridGamePlay;

    public readonly List<IngredientsType> kItemTypesIngredients = new List<IngredientsType>() { IngredientsType.eItem, IngredientsType.eHumptyDumpty, IngredientsType.eGummyBear, IngredientsType.eFrenchFries, IngredientsType.eDonut, IngredientsType.eConeGirl };
    public readonly List<IngredientBlockers> kNeglectableBlockers = new List<IngredientBlockers>() { IngredientBlockers.eNormalCounterBlocker, IngredientBlockers.eMovingCounterBlocker, IngredientBlockers.eColorNormalCounterBlocker, IngredientBlockers.eColorMovingCounterBlocker };
    private readonly List<IngredientBlockers> kBreakableBlockers = new List<IngredientBlockers>() { IngredientBlockers.eBreakableBlocker, IngredientBlockers.eOilSpill, IngredientBlockers.eFungus, IngredientBlockers.eSelfSameColorEater, IngredientBlockers.eColorEater, IngredientBlockers.eGarabage, IngredientBlockers.eWaterSink4, IngredientBlockers.eRedPot, IngredientBlockers.ePinkPot, IngredientBlockers.eYellowPot, IngredientBlockers.eBrownPot, IngredientBlockers.eGreenPot, IngredientBlockers.eDesert, IngredientBlockers.eGarden, IngredientBlockers.eGrinder, IngredientBlockers.eStationaryChickenEgg, IngredientBlockers.eCharcoal, IngredientBlockers.eBread, IngredientBlockers.ePopCorn, IngredientBlockers.eMussels, IngredientBlockers.eHoney, IngredientBlockers.eIceCube };
    public readonly List<IngredientBoosters> kMagicalHatBoosterSpawnOrders = new List<IngredientBoosters>() { IngredientBoosters.eHorizontalBooster, IngredientBoosters.eVerticalBooster, IngredientBoosters.eCrossBlaster, IngredientBoosters.eDiagonalBooster, IngredientBoosters.eConverterBooster, IngredientBoosters.e3MovesBooster };
    public readonly List<IngredientBoosters> kElfBoosterSpawnOrder = new List<IngredientBoosters>() { IngredientBoosters.eHorizontalBooster, IngredientBoosters.eVerticalBooster,  IngredientBoosters.eCrossBlaster, IngredientBoosters.eDiagonalBooster, IngredientBoosters.eBomberBooster };

    private readonly List<RecipeType> kGoalSpecificRecipes = new List<RecipeType> { RecipeType.eKitchenYummyGummy, RecipeType.eKitchenStars, RecipeType.eKitchenCupCakes, RecipeType.eKitchenChocolateBox, RecipeType.eKitchenPumpkins, RecipeType.eKitchenBlueBeryJam, RecipeType.eKitchenPizzaSlice, RecipeType.eKitchenTomatoStrawbery, RecipeType.eKitchenDonuts, RecipeType.eKitchenPopCorns, RecipeType.eKitchenBreadToaster, RecipeType.eKitchenMussles, RecipeType.eIcingFlower, RecipeType.eKitchenHoney, RecipeType.eKitchenCarrot };
    private readonly List<RecipeType> kNonPercentageGoalSpecificRecipes = new List<RecipeType> { RecipeType.eKitchenBlueBeryJam, RecipeType.eKitchenPizzaSlice, RecipeType.eKitchenDonuts, RecipeType.eKitchenHoney };
    private readonly List<IngredientsType> kCandyTypesIngredients = new List<IngredientsType> { IngredientsType.eCandy };
    private readonly List<IngredientBlockers> kColorSpecificBlockers = new List<IngredientBlockers> { IngredientBlockers.eRedPot, IngredientBlockers.eGreenPot, IngredientBlockers.eBrownPot, IngredientBlockers.eYellowPot, IngredientBlockers.ePinkPot };
    private InGameUIDisplay mCurrentSelectedBoosterType = InGameUIDisplay.eNone;
    private List<float> mRecipeHealthSequence = new List<float>();
    private Int32 m_movesPurchaseCount;
    private Boolean m_levelCompleteShown = false;
    private int m_goldCredited = 0;
    private int m_starsCredited = 0;
    private int m_livesCredited = 0;
    private Dictionary<string, int> mChefBoosterUsed;
    private Dictionary<string, int> mConnectionsMade;

    //Solid blockers- The blockers with respect to which we cannot make matches.
    private IngredientBlockers[] mSolidBlockers = {IngredientBlockers.eBreakableBlocker, 		
                                                   IngredientBlockers.eColorEater, 
                                                   IngredientBlockers.eDesert,		
                                                   IngredientBlockers.eFungus,   			
                                                   IngredientBlockers.eGarabage,  		
                                                   IngredientBlockers.eGarden,   			
                                                   IngredientBlockers.eGrinder,   
                                                   IngredientBlockers.eOilSpill,  	
                                                   IngredientBlockers.eCharcoal,  
                                                   IngredientBlockers.eSelfSameColorEater, 
                                                   IngredientBlockers.eStationaryChickenEgg, 
                                                   IngredientBlockers.eWaterSink4,	
                                                   IngredientBlockers.eBlueberry,
                                                   IngredientBlockers.eRedPot,
                                                   IngredientBlockers.ePinkPot,
                                                   IngredientBlockers.eYellowPot,
                                                   IngredientBlockers.eBrownPot,
                                                   IngredientBlockers.eGreenPot,
                                                   IngredientBlockers.eWoodenCrate,
                                                   IngredientBlockers.eCrabCrate,
                                                   IngredientBlockers.ePlant,
                                                   IngredientBlockers.eChocolateMonster,
                                                   IngredientBlockers.ePumpkin,
                                                   IngredientBlockers.eJumpingChocolateMonster,
                                                   IngredientBlockers.eWobblyJelly,
                                                   IngredientBlockers.eBread,
                                                   IngredientBlockers.eBreadToaster,
                                                   IngredientBlockers.ePopCornMachine,
                                                   IngredientBlockers.ePopCorn,
                                                   IngredientBlockers.eMussels,                              
                                                   IngredientBlockers.eJumpingBunny,
                                                   IngredientBlockers.eHoneyJar,
                                                   IngredientBlockers.eHoney,
                                                   IngredientBlockers.eIceCube };

    public IngredientsType[] mValidIngredients = { IngredientsType.eFruits, IngredientsType.eMeat, IngredientsType.eVeggies, IngredientsType.eMilkProducts, IngredientsType.eSpices };

    private AudioClips mPrevVoiceOver = AudioClips.mx_ingame;

    private RYScoreSystem mScoreSys;

    /// <summary>
    /// For a particular recipe what are the initial no of reequired goal count.
    /// </summary>
    private List<GoalDetail> m_intialGoalDetails;

    private List<GoalDetail> m_goalDetails;
    private List<GoalDetailTemp> m_goalDetailsTemp;
    private int mRecipeId = -1;

    private Dictionary<string, object> m_ingameBoosterUsage;
    private Boolean isRecipeAsGoal;

    private List<int> mCurrentSelectedChefs;
    private List<int> mApplianceList;

    private Boolean m_NearMiss = false;
    private float mNearMissPercentage = 0.0f;
    private Boolean m_cell_spawned_first_time = false;
    private bool m_customMaxAttemptsLevel = false;
    private bool mEncouragementTextShownForPrevMove = false;
    private int mEncouragementTextShownAtMove = -1;

    /// <summary>
    /// Target move of blockers gets completed or not
    /// </summary>
    private Boolean mIsPizzaBlockerGoal = false;
    
    private Boolean mIsRainbowCakeGoal = false;
    
    /// <summary>
    ///Target move of blockers grocery bag gets completed or not
    /// </summary>
    private Boolean mIsGroceryBagBlockerGoal = false;
    private Boolean mChocolateCollected;

    public Boolean m_disableTouch;
    public Boolean m_InitialLoadAnimation;

    private int m_target_moves;

    /// <summary>
    /// level map's current level. to avoid crasheding as the value m_CurrentLevel -1 happens due to dda. 
    /// use level map level in all place to resolve that error.
    /// </summary>
    private int m_levelmapLevel = -1;

    private Int32 m_extra_moves_purchase_count;
    private int mPrevIndex = -1;
    private DDAFactors mPlayerLevelDDAFactor;
    private List<int> m_recipsIdForCurrentLevel;

    private int mInterCrewLeaderboardPrevRank = -2;
    private int mIndividualCrewLeaderboardPrevRank = -2;

    #endregion

    #region Class Methods

    private RYGamePlayer()
    {
        m_levelmapLevel = -1;
    }

    public RYVolatileUserData VolatileUserData
    {
        get
        {
            return mVolatileUserData;
        }
        set
        {
            mVolatileUserData = value;
        }
    }

    public void UpdateVolatileDataUID(string inUID)
    {
        if (mVolatileUserData == null)
        {
            mVolatileUserData = new RYVolatileUserData();
        }
        mVolatileUserData.UpdateUniqueId(inUID);
    }

    public void UpdateVolatileUserName(string inName)
    {
        if (mVolatileUserData == null)
        {
            mVolatileUserData = new RYVolatileUserData();
        }
        mVolatileUserData.UpdatePlayerName(inName);
    }

    public void UpdateVolatileCrewName(string inName)
    {
        if (mVolatileUserData == null)
        {
            mVolatileUserData = new RYVolatileUserData();
        }
        mVolatileUserData.UpdateCrewName(inName);
    }

    public RYIndividualTournamentManager.LocalIndividualTournamentDetail TournamentIdIndiv
    {
        get { return mTournamentIdIndiv; }
        set { mTournamentIdIndiv = value; }
    }

    public RYIndividualTournamentManager.LocalIndividualTournamentDetail GetIndividualTournamentDetails()
    {
        RYIndividualTournamentManager.LocalIndividualTournamentDetail retVal = null;
        if (mVolatileUserData != null)
        { 
            retVal = mVolatileUserData.IndividualTournament;
        }
        return retVal;
    }

    public int InterCrewLeaderboardPrevRank
    {
        get { return mInterCrewLeaderboardPrevRank; }
        set { mInterCrewLeaderboardPrevRank = value; }
    }

    public int individualLeaderboardPrevRank
    {
        get { return mIndividualCrewLeaderboardPrevRank; }
        set { mIndividualCrewLeaderboardPrevRank = value; }
    }
    public RYCell BoosterSelectedIngredient { get; set; }

    public CellFallTypes CELL_FALL_TYPE
    {
        get { return mCurrentCellFallType; }
        set { mCurrentCellFallType = value; }
    }

    public float TABLE_CLOTH_ANIMATION_TIME
    {
        get { return mTableClothAnimationTime; }
        set { mTableClothAnimationTime = value; }
    }

    /// <summary>
    /// This is used to track how many times the grid fall action has happened. this is used to get the next item to falll index id
    /// </summary>
    public int CELL_FALL_COUNTER
    {
        get { return m_currentCellFallCounter; }
        set { m_currentCellFallCounter = value; }
    }
    public string EXTRA_MOVES_SCORE
    {
        get { return m_extraMoveScore.ToString(); }
    }
    
    public string EXTRA_LEVELEND_SCORE
    {
        get { return m_extraLevelEndScore.ToString(); }
    }

    public Boolean IsBreakableBlocker(IngredientBlockers blocker)
    {
        bool retVal = false;
        for (int i=0, iCnt=kBreakableBlockers.Count; i<iCnt; i++)
        {
            if (RYGamePlayer.SharedInstance().kBreakableBlockers[i] == blocker)
            {
               return true;
            }
        }
        return retVal;
    }

    public Boolean IsGoalSpecificRecipe(RecipeType typ)
    {
        bool retVal = false;
        for (int i = 0, iCnt = kGoalSpecificRecipes.Count; i < iCnt; i++)
        {
            if (kGoalSpecificRecipes[i] == typ)
            {
                return true;
            }
        }
        return retVal;
    }
    public Boolean IsNonPercentageSpecificRecipe(RecipeType typ)
    {
        var retVal = false;
        for (int i = 0, iCnt = kNonPercentageGoalSpecificRecipes.Count; i < iCnt; i++)
        {
            if (kNonPercentageGoalSpecificRecipes[i] == typ)
            {
                return true;
            }
        }
        return retVal;
    }
    public Boolean IsCandyTypeIngredient(IngredientsType typ)
    {
        bool retVal = false;
        for (int i = 0, iCnt = kCandyTypesIngredients.Count; i < iCnt; i++)
        {
            if (kCandyTypesIngredients[i] == typ)
            {
                return true;
            }
        }
        return retVal;
    }

    public Boolean IsColorSpecificBlocker(IngredientBlockers block)
    {
        var retVal = false;
        for (int i = 0; i < RYGamePlayer.SharedInstance().kColorSpecificBlockers.Count; i++)
        {
            if (RYGamePlayer.SharedInstance().kColorSpecificBlockers[i] == block)
            {
                retVal = true;
                break;
            }
        }
        return retVal;
    }

    public InGameUIDisplay CurrentSelectedBoosterType 
    { 
        get
        {
            return mCurrentSelectedBoosterType;
        }
        set
        {
            mCurrentSelectedBoosterType = value;
        }
    }

    public int INITIAL_ITEMS_COUNT
    {
        get
        {
            return (mInitialItemsCountInGrid);
        }
    }

    public int INITIAL_CANDIES_COUNT
    {
        get
        {
            return mInitialCandiesCountInGrid;
        }
    }

    public Boolean USER_MADE_MOVE
    {
        get
        {
            return userMadeFirstMove;
        }
    }
    public int CURRENT_MAGICAL_HAT_SPAWN_ORDER
    {
        get { return mMagicalHatCurrentSpawnOrder; }
        set
        {
            mMagicalHatCurrentSpawnOrder = value % kMagicalHatBoosterSpawnOrders.Count;
        }
    }

    public int CURRENT_ELF_BAG_SPAWN_ORDER
    {
        get { return mElgBagSpawnOrder; }
        set
        {
            mElgBagSpawnOrder = value % kElfBoosterSpawnOrder.Count;
        }
    }
    public Boolean ShowLoadingPercentage
    {
        get
        {
            return mShowLoadingPercentage;
        }
    }

    public void SetShowLoadingPrecentage(Boolean val)
    {
        mShowLoadingPercentage = val;
    }
    /// <summary>
    /// This sorting is needed because this property will give me which match is being animated right now.
    /// This is about after finishing 1st match. while cells fall down a lot of cells form immidiate matches.
    /// These match's are added to the list of matches. user is not aware about them. once the all the user
    /// animations are completed. we start each match one by one with a time gap of 0.3 sec between matches.
    /// For the 1st match we set the count to 0.
    /// Before the fall animation. all the booster updated score flow gets executed.
    /// </summary>
    public int ANIM_MATCH_COUNT
    {
        get
        {
            return mMatchAnimCount;
        }
        set
        {
            mMatchAnimCount = value;
        }
    }

    public RYCell MATCHED_CELL
    {
        get
        {
            return mMatchedCell;
        }
        set
        {
            mMatchedCell = value;
        }
    }
    public int MATCH_COUNT
    {
        get
        {
            return mMatchCount;
        }
        set
        {
            mMatchCount = value;
        }
    }

    public Boolean PAUSE_ON_VIEW
    {
        get
        {
            return mEndGameView;
        }
        set
        {
            mEndGameView = value;
        }
    }

    public Boolean HAS_TUT_FLOW_STARTED
    {
        get { return mTutorialFlow; }
        set { mTutorialFlow = value; }
    }
    public RYLeaderboardFriendInfo FRIEND_HIGHER_SCORE 
    { 
        get
        {
            return mFriendHigherThanUser;
        }
        set
        {
            mFriendHigherThanUser = value;
        }
    }

    public RYLeaderboardFriendInfo USER_HIGHER_SCORE
    {
        get
        {
            return mUserHigherser;
        }
        set
        {
            mUserHigherser = value;
        }
    }

    public int FRIEND_HIGHER_SCORE_RANK
    {
        get
        {
            return mFriendHigherThanUserRank;
        }
        set
        {
            mFriendHigherThanUserRank = value;
        }
    }

    public int USER_PREV_INDEX
    {
        get
        {
            return mPrevIndex;
        }
        set
        {
            mPrevIndex = value;
        }
    }
    public Boolean IS_CUSTOM_MAX_ATTEMPTS
    {
        get
        {
            return m_customMaxAttemptsLevel;
        }

    }
    public Boolean IS_NEAR_MISS
    {
        get
        {
            return m_NearMiss;
        }
    }
    public float NEAR_MISS_PERCENTAGE
    {
        get
        {
            return mNearMissPercentage;
        }
    }

    public Boolean IsSolidBlocker(IngredientBlockers blck)
    {
        bool retVal = false;
        for (int i = 0; i < mSolidBlockers.Length; i++)
        {
            if(mSolidBlockers[i] == blck)
            {
                retVal = true;
                break;
            }
        }
        return retVal;
    }

    public void activateChefBooster(int booster)
    {
        if (0 != ((booster) & (int)MatchBooster.eExtraScore))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eSpawnExtraItem))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eCandyCrusher))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eReverseRotation))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eFastFall))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.ePoisonEater))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eDoubleScore))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eFungusEater))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eExtraMoves))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eStarFinder))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
        if (0 != ((booster) & (int)MatchBooster.eDestroyCrate))
        {
            m_totalChefBoostersActivatedInThisMove++;
        }
    }
    public void updateNearMissState()
    {
        m_NearMiss = IsLevelFailedByNearMiss(out mNearMissPercentage);

        float perc = cumulativePercentageOfGoalCompletion(true);
        mNearMissPercentage = 100f - perc;
        if (perc >= 75)
        {
            m_NearMiss = true;
        }
    }

    public List<RYCellDetails> getMatchedCellsDetail()
    {
        return m_matchedCellDetails;
    }

    /// <summary>
    /// Details of the cells that formed the latest match.
    /// </summary>
    private List<RYCellDetails> m_matchedCellDetails = new List<RYCellDetails>();
    
    private int mMatchOfLength3;

    public void storeMatchedCellsDetails(List<RYCell> cells)
    {
        int cellCount = cells.Count;
        if (cellCount == 3)
        {
            mMatchOfLength3++;
        }
        else if (cellCount > 3 && cellCount < 7 )
        {
            mMatchOfLength4to6++;
        }
        else if (cellCount > 6)
        {
            mMatchOfLengthAbove6++;
        }

        m_matchedCellDetails.Clear();
        for (int i = 0; i < cellCount; i++)
        {
            RYCellDetails cell = new RYCellDetails();
            cell.changeCellTypeTo(cells[i].CELL_INDEX, cells[i].CELL_BLOCKER, cells[i].BLOCKER_STRENGTH, cells[i].CELL_BOOSTER_DATA);
            m_matchedCellDetails.Add(cell);
        }
    }

    #region Dda Methods

    public Boolean CELLS_SPAWNED_FIRST_TIME
    {
        get { return m_cell_spawned_first_time; }
        set { m_cell_spawned_first_time = value; }
    }

    /// <summary>
    /// This is used to calculate total intial number of items ingredients type is of Item or Candy
    /// </summary>
    /// <param name="typ"></param>
    /// <returns></returns>
    public int InitialGoalsCountsForRecipeHealth(GoalType inGoalType, GoalSubTypeForGoalRecipes inGoalSubType)
    {
        Int32 retVal = 0;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (inGoalType == GoalType.eIngredient)
            {
                if (inGoalSubType == GoalSubTypeForGoalRecipes.eIngrdientType)
                {
                    if (IsItemTypeIngredient((IngredientsType)(m_goalDetails[i].SubType)))
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eStars)
                {
                    if(m_goalDetails[i].SubType == (int)IngredientsType.eStar)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if(inGoalSubType == GoalSubTypeForGoalRecipes.eTomatoStrawbery)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientsType.eFruits)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                        
            }
            else if (inGoalType == GoalType.eCollectible)
            {
                if ((int)Collectibles.eBlueberryJam == (int)m_goalDetails[i].SubType)
                {
                        retVal += m_intialGoalDetails[i].COUNT;
                }
            }
            else if (inGoalType == GoalType.eBlockers)
            {
                if (inGoalSubType == GoalSubTypeForGoalRecipes.eCupCakes)
                {
                    if (IsCupCakeBlocker((IngredientBlockers)(m_goalDetails[i].SubType)))
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if(inGoalSubType == GoalSubTypeForGoalRecipes.eChocolateBox)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eCandyBasket)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.ePumpkins)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.ePumpkin)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.ePizzaSlice)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.ePizza)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eDonuts)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eRainbowCake)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.ePopcorns)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.ePopCorn)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eBreadToaster)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eBread)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eMussels)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eMussels)
                    {
                        mNumberOfToatalMussels = m_intialGoalDetails[i].COUNT;
                        retVal += m_intialGoalDetails[i].COUNT;

                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eIcingFlower)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eIcingFlowers)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eHoney)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eHoney)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
                else if (inGoalSubType == GoalSubTypeForGoalRecipes.eBunnyCarrot)
                {
                    if (m_goalDetails[i].SubType == (int)IngredientBlockers.eJumpingBunny)
                    {
                        retVal += m_intialGoalDetails[i].COUNT;
                    }
                }
            }
        }
        return retVal;
    }

    public int AchievedGoalCountForRecipeHealth(RecipeType recpTyp)
    {
        Int32 retVal = 0;
        Int32 retValGoalCount = 0;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            switch (recpTyp)
            {
                case RecipeType.eKitchenYummyGummy:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (IsItemTypeIngredient((IngredientsType)(m_goalDetails[i].SubType))))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenStars:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (m_goalDetails[i].SubType == (int)IngredientsType.eStar))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;

                case RecipeType.eKitchenCupCakes:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (IsCupCakeBlocker((IngredientBlockers)(m_goalDetails[i].SubType))))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;

                case RecipeType.eKitchenChocolateBox:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eCandyBasket))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenPumpkins:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePumpkin))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenBlueBeryJam:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible) && (m_goalDetails[i].SubType == (int)Collectibles.eBlueberryJam))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;

                case RecipeType.eKitchenPizzaSlice:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePizza))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenTomatoStrawbery:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (m_goalDetails[i].SubType == (int)IngredientsType.eFruits))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenDonuts:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eRainbowCake))
                {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }                    
                    break;
                case RecipeType.eKitchenPopCorns:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePopCorn))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenBreadToaster:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eBread))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenMussles:
                    retVal = mOpenedMuseedls;
                    break;
                case RecipeType.eIcingFlower:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eIcingFlowers))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenHoney:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eHoney))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenCarrot:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eJumpingBunny))
                    {
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retVal += (retValGoalCount - m_goalDetails[i].COUNT);
                    }
                    break;
            }
        }
        return retVal;
    }

    public float percentageOfGoalCompletedForItemType(Boolean previousPercent, RecipeType recpTyp)
    {
        float retVal = 0f;
        Int32 retValGoalCount = 0;
        Int32 retallFinalGoalCount = 0;
        Int32 reqCount = 0;
        Int32 intialGoalCount = 0;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            switch (recpTyp)
            {
                case RecipeType.eKitchenYummyGummy:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (IsItemTypeIngredient((IngredientsType)(m_goalDetails[i].SubType))))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);                        
                    }
                    break;
                case RecipeType.eKitchenStars:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (m_goalDetails[i].SubType == (int)IngredientsType.eStar))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                        
                    }
                    break;
                
                case RecipeType.eKitchenCupCakes:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (IsCupCakeBlocker((IngredientBlockers)(m_goalDetails[i].SubType))))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);                        
                    }
                    break;

                case RecipeType.eKitchenChocolateBox:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eCandyBasket))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenPumpkins:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePumpkin))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenBlueBeryJam:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible) && (m_goalDetails[i].SubType == (int)Collectibles.eBlueberryJam))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;

                case RecipeType.eKitchenPizzaSlice:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePizza))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenTomatoStrawbery:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient) && (m_goalDetails[i].SubType == (int)IngredientsType.eFruits))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenDonuts:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eRainbowCake))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenPopCorns:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.ePopCorn))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenBreadToaster:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eBread))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenMussles:
                    retallFinalGoalCount = mNumberOfToatalMussels;
                    retVal = mOpenedMuseedls;
                    break;
                case RecipeType.eIcingFlower:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eIcingFlowers))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
                case RecipeType.eKitchenCarrot:
                    if ((m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers) && (m_goalDetails[i].SubType == (int)IngredientBlockers.eJumpingBunny))
                    {
                        reqCount = m_intialGoalDetails[i].COUNT;
                        retValGoalCount = m_intialGoalDetails[i].COUNT;
                        retallFinalGoalCount += reqCount;
                        retVal += (reqCount - m_goalDetails[i].COUNT);
                    }
                    break;
            }
        }

        if (previousPercent == true)
        {
            retVal = retVal <= 0 ? retVal : retVal - 1;
        }
        float retF = (float)((float)((float)retVal / (float)retallFinalGoalCount) * 100);
        retVal = retF;
        return retVal;
    }

    public float percentageOfGoalCompleted(GoalType inType, int inSubType)
    {
        float retVal = 0f;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if ((m_goalDetails[i].GOAL_TYPE == inType) && (m_goalDetails[i].SubType == inSubType))
            {
                int totalReq = m_intialGoalDetails[i].COUNT;
                int retVal1 = (totalReq - m_goalDetails[i].COUNT);
                float retF = (float)((float)((float)retVal1 / (float)totalReq) * 100);
                retVal = retF;
                break;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Percentage of individual type goal gets completed or not
    /// </summary>
    /// <param name="type">Individual goal type</param>
    /// <returns></returns>
    public float percentageOfGoalCompleted(IngredientsType type)
    {
        Boolean foundIng = false;
        float retVal = 0;
        if (m_cell_spawned_first_time == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType t1 = (IngredientsType)m_goalDetails[i].SubType;
                    if (type == t1)
                    {
                        foundIng = true;
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        retVal = retF;
                        break;
                    }
                }
            }
            if (foundIng == false)
            {
                RYCellDetails[,] intialLevelLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(m_currentLevel);
                RYCell[,] gridCeLL = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;

                List<IngredientBlockers> colorCycleBlockers = new List<IngredientBlockers>();
                colorCycleBlockers.Add(IngredientBlockers.eMovingCounterBlocker);
                colorCycleBlockers.Add(IngredientBlockers.eNormalCounterBlocker);
                colorCycleBlockers.Add(IngredientBlockers.eStagnantCounterBlocker);
                colorCycleBlockers.Add(IngredientBlockers.eColorMovingCounterBlocker);
                colorCycleBlockers.Add(IngredientBlockers.eColorNormalCounterBlocker);
                colorCycleBlockers.Add(IngredientBlockers.eColorStagnantCounterBlocker);

                for (int i = 0; i < m_goalDetails.Count; i++)
                {
                    if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                    {
                        IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                        if (colorCycleBlockers.Contains(reqType) == true)
                        {
                            int totalReq = 0;
                            int currentReq = 0;

                            for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                            {
                                for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                                {
                                    if (intialLevelLayout != null)
                                    {
                                        RYCellDetails detail = intialLevelLayout[k, j];
                                        if (detail != null)
                                        {
                                            if (detail.INGREDIENT_BLOCKER == reqType && detail.INGREDIENT_TYPE == type)
                                            {
                                                totalReq += detail.BLOCKER_STRENGTH;
                                            }
                                        }
                                    }
                                }
                            }

                            for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                            {
                                for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                                {
                                    if (gridCeLL != null)
                                    {
                                        RYCell detail = gridCeLL[k, j];
                                        if ((detail != null) && detail.CELL_BLOCKER == reqType && detail.CELL_INDEX == type)
                                        {
                                            currentReq += detail.BLOCKER_STRENGTH;
                                        }
                                    }
                                }
                            }

                            if (totalReq > 0)
                            {
                                int finalCount = totalReq - currentReq;
                                float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                                retVal = retF;
                            }
                        }
                    }
                }
            }
        }

        return retVal;
    }

    public List<IngredientsType> targetIngredientsTypesForLevel()
    {
        List<IngredientsType> retVal = new List<IngredientsType>();
        RYCellDetails[,] intialLevelLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(m_currentLevel);
        RYLargeBlockerDetails[,] largeBlockerLayout = RYGridConfigManger.Instance().getLargeBlockerLayoutForLevel(m_currentLevel);

        for (int i = 0; i < GOAL_DETAILS.Count; i++)
        {
            GoalDetail goal = GOAL_DETAILS[i];
            if (goal.GOAL_TYPE == GoalType.eIngredient)
            {
                IngredientsType t1 = (IngredientsType)(goal.SubType);
                retVal.Add(t1);
            }
        }

        List<IngredientBlockers> colorCycleBlockers = new List<IngredientBlockers>();
        colorCycleBlockers.Add(IngredientBlockers.eMovingCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eNormalCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eStagnantCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eColorMovingCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eColorNormalCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eColorStagnantCounterBlocker);

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);

                Boolean colorBlocker = false;
                for (int j = 0; j < colorCycleBlockers.Count; j++)
                {
                    if (colorCycleBlockers[j] == reqType)
                    {
                        colorBlocker = true;
                        break;
                    }
                }

                if (colorBlocker == true)
                {
                    for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                    {
                        for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                        {
                            if (intialLevelLayout != null)
                            {
                                RYCellDetails detail = intialLevelLayout[k, j];
                                if (detail != null)
                                {
                                    if (detail.INGREDIENT_BLOCKER == reqType)
                                    {
                                        Boolean found = false;
                                        for (int m = 0; m < retVal.Count; m++)
                                        {
                                            if (retVal[m] == detail.INGREDIENT_TYPE)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (found == false)
                                        {
                                            retVal.Add(detail.INGREDIENT_TYPE);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);

                Boolean groceryBagGoal = false;
                for (int j = 0; j < colorCycleBlockers.Count; j++)
                {
                    if (reqType == IngredientBlockers.eGroceryBag)
                    {
                        groceryBagGoal = true;
                        break;
                    }
                }

                if (groceryBagGoal == true)
                {
                    for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                    {
                        for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                        {
                            if (largeBlockerLayout != null)
                            {
                                RYLargeBlockerDetails detail = largeBlockerLayout[k, j];
                                if (detail != null)
                                {
                                    if (detail.ID == reqType)
                                    {
                                        Boolean found = false;
                                        for (int m = 0; m < retVal.Count; m++)
                                        {
                                            if (retVal[m] == detail.COLLLECTIBLE_TYPE)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (found == false)
                                        {
                                            retVal.Add(detail.COLLLECTIBLE_TYPE);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);

                Boolean jamJarGoal = false;
                for (int j = 0; j < colorCycleBlockers.Count; j++)
                {
                    if (reqType == IngredientBlockers.eJamJarStack)
                    {
                        jamJarGoal = true;
                        break;
                    }
                }

                if (jamJarGoal == true)
                {
                    for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                    {
                        for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                        {
                            if (largeBlockerLayout != null)
                            {
                                RYLargeBlockerDetails detail = largeBlockerLayout[k, j];
                                if (detail != null)
                                {
                                    if (detail.ID == reqType)
                                    {
                                        for (int m = 0; m < Math.Max(1, retVal.Count); m++)
                                        {
                                            List<IngredientsType> vals = new List<IngredientsType>();
                                            EssenceBottle[] bottles = detail.ESSENCE_BOTTLES;
                                            if (bottles != null)
                                            {
                                                for (int bottleCount = 0; bottleCount < bottles.Length; bottleCount++)
                                                {
                                                    if (bottles[bottleCount].mIngType != IngredientsType.eNone && !vals.Contains(bottles[bottleCount].mIngType))
                                                    {
                                                        vals.Add(bottles[bottleCount].mIngType);
                                                    }
                                                }
                                            }
                                            for (int bottleCount = 0; bottleCount < vals.Count; bottleCount++)
                                            {
                                                if (retVal.Contains(vals[bottleCount]) == false)
                                                {
                                                    retVal.Add(vals[bottleCount]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return retVal;
    }

    public int NEW_RECIPE_ID
    {
        get
        {
            return mRecipeId;
        }
        set
        {
            mRecipeId = value;
        }
    }   

    /// <summary>
    /// Thsi is used to find out whether the the user current turn resulted in a near miss or not.
    /// </summary>
    /// <returns>true if its a near miss. false otherwise</returns>
    private Boolean IsLevelFailedByNearMiss(out float percentage)
    {
        percentage = 0f;
        RYCellDetails[,] intialLevelLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(m_currentLevel);
        RYCell[,] gridCeLL = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;
        bool retVal = true;

        bool recipeGoalIsInTheLevel = false;
        for (int tbs = 0; tbs < m_goalDetails.Count; tbs++)
        {
            if (m_goalDetails[tbs].GOAL_TYPE == GoalType.eRecipe)
            {
                recipeGoalIsInTheLevel = true;
                break;
            }
        }

        if (recipeGoalIsInTheLevel == true)
        {
            long intialsTargetHitPoint = RYGridConfigManger.Instance().GetTargetHitPoint();
            if (m_totalHitPointsAchieved == 0)
            {
                percentage = 0f;
                retVal = false;
            }
            else
            {
                float retF = (float)((float)(m_totalHitPointsAchieved / intialsTargetHitPoint) * 100);
                percentage = (100 - retF);

                if (retF < 80)
                {
                    retVal = false;
                }
            }
        }

        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType reqType = (IngredientsType)(m_goalDetails[i].SubType);
                    if (kItemTypesIngredients.Contains(reqType) == false && reqType != IngredientsType.eStar)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 75)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }

        if (retVal == true)
        {

            List<IngredientBlockers> colorCycleBlockers = new List<IngredientBlockers>();
            colorCycleBlockers.Add(IngredientBlockers.eMovingCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eNormalCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eStagnantCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorMovingCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorNormalCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorStagnantCounterBlocker);

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (colorCycleBlockers.Contains(reqType) == true)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLevelLayout != null)
                                {
                                    RYCellDetails detail = intialLevelLayout[k, j];
                                    if (detail != null)
                                    {
                                        if (detail.INGREDIENT_BLOCKER == reqType)
                                        {
                                            totalReq += detail.BLOCKER_STRENGTH;
                                        }
                                    }
                                }
                            }
                        }

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYCell detail = gridCeLL[k, j];
                                    if (detail != null && detail.CELL_BLOCKER == reqType )
                                    {
                                        currentReq += detail.BLOCKER_STRENGTH;
                                    }
                                }
                            }
                        }

                        //check if user has really made some progress.
                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            percentage = (100 - retF);
                            if (retF < 75)
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible)
                {
                    int totalReq = m_intialGoalDetails[i].COUNT;
                    int currentReq = totalReq - m_goalDetails[i].COUNT;
                    float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                    percentage = (100 - retF);
                    if (retF < 80)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
        }

        if (retVal == true)
        {
            List<IngredientBlockers> individualBlockers = new List<IngredientBlockers>();
            individualBlockers.Add(IngredientBlockers.eStationaryChickenEgg);
            individualBlockers.Add(IngredientBlockers.eFungus);
            individualBlockers.Add(IngredientBlockers.eOilSpill);
            individualBlockers.Add(IngredientBlockers.eWaterSink4);
            individualBlockers.Add(IngredientBlockers.eRedPot);
            individualBlockers.Add(IngredientBlockers.eCrabCrate);
            individualBlockers.Add(IngredientBlockers.eWoodenCrate);
            individualBlockers.Add(IngredientBlockers.ePinkPot);
            individualBlockers.Add(IngredientBlockers.eYellowPot);
            individualBlockers.Add(IngredientBlockers.eBrownPot);
            individualBlockers.Add(IngredientBlockers.eGreenPot);
            individualBlockers.Add(IngredientBlockers.eDesert);
            individualBlockers.Add(IngredientBlockers.eBread);
            individualBlockers.Add(IngredientBlockers.ePopCorn);
            individualBlockers.Add(IngredientBlockers.eGarden);
            individualBlockers.Add(IngredientBlockers.eGarabage);
            individualBlockers.Add(IngredientBlockers.eMussels);
            individualBlockers.Add(IngredientBlockers.eJumpingBunny);
            individualBlockers.Add(IngredientBlockers.eIceCube);
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (individualBlockers.Contains(reqType) == true)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLevelLayout != null)
                                {
                                    RYCellDetails detail = intialLevelLayout[k, j];
                                    if (detail != null)
                                    {
                                        if (detail.INGREDIENT_BLOCKER == reqType)
                                        {
                                            totalReq += detail.BLOCKER_STRENGTH;
                                        }
                                    }
                                }
                            }
                        }

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYCell detail = gridCeLL[k, j];
                                    if (detail != null && detail.CELL_BLOCKER == reqType)
                                    {
                                        currentReq += detail.BLOCKER_STRENGTH;
                                    }
                                }
                            }
                        }

                        //check if user has really made some progress.
                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            percentage = (100 - retF);
                            if (retF < 80)
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType reqType = (IngredientsType)(m_goalDetails[i].SubType);
                    if (kItemTypesIngredients.Contains(reqType) == true)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 75)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }

        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType reqType = (IngredientsType)(m_goalDetails[i].SubType);
                    if (reqType == IngredientsType.eStar)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 75)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }
        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.ePumpkin)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 80)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }
        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eCandyBasket)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 75)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }
        if (retVal == true)
        {

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eHiddenObject)
                {
                    int totalReq = m_intialGoalDetails[i].COUNT;
                    int currentReq = totalReq - m_goalDetails[i].COUNT;
                    float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                    percentage = (100 - retF);
                    if (retF < 75)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
        }
        if (retVal == true)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eJumpingBunny)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        percentage = (100 - retF);
                        if (retF < 80)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
        }
        
        return retVal;
    }

    public float cumulativePercentageOfGoalCompletion(Boolean considerRecipe = false)
    {
        List<float> percentages = new List<float>();
        RYCellDetails[,] intialLevelLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(m_currentLevel);
        RYLargeBlockerDetails[,] intialLargeBlockerLayout = RYGridConfigManger.Instance().getLargeBlockerLayoutForLevel(m_currentLevel);
        RYCell[,] gridCeLL = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;
        List<RYLargeBlocker> gridLargeBlocker = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.CurrentLargeBlockerLayout();
        float retVal = 0f;
        if (m_cell_spawned_first_time == true)
        {
            bool recipeGoalIsInTheLevel = false;
            for (int tbs = 0; tbs < m_goalDetails.Count; tbs++)
            {
                if (m_goalDetails[tbs].GOAL_TYPE == GoalType.eRecipe)
                {
                    recipeGoalIsInTheLevel = true;
                    break;
                }
            }

            if (recipeGoalIsInTheLevel == true)
            {
                if (considerRecipe == true)
                {
                    long intialsTargetHitPoint = RYGridConfigManger.Instance().GetTargetHitPoint();
                    float retF = (float)((float)(m_totalHitPointsAchieved / intialsTargetHitPoint) * 100);
                    if (retF > 100)
                    {
                        retF = 100;
                    }
                    percentages.Add(retF);
                }
            }
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType reqType = (IngredientsType)(m_goalDetails[i].SubType);
                    
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;

                        }
                        if (reqType != IngredientsType.eStar)
                        {
                            percentages.Add(retF);
                        }
                }
            }

            List<IngredientBlockers> colorCycleBlockers = new List<IngredientBlockers>();
            colorCycleBlockers.Add(IngredientBlockers.eMovingCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eNormalCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eStagnantCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorMovingCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorNormalCounterBlocker);
            colorCycleBlockers.Add(IngredientBlockers.eColorStagnantCounterBlocker);

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (colorCycleBlockers.Contains(reqType) == true)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLevelLayout != null)
                                {
                                    RYCellDetails detail = intialLevelLayout[k, j];
                                    if (detail != null)
                                    {
                                        if (detail.INGREDIENT_BLOCKER == reqType)
                                        {
                                            totalReq += detail.BLOCKER_STRENGTH;
                                        }
                                    }
                                }
                            }
                        }

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYCell detail = gridCeLL[k, j];
                                    if (detail != null && detail.CELL_BLOCKER == reqType)
                                    {
                                        currentReq += detail.BLOCKER_STRENGTH;
                                    }
                                }
                            }
                        }

                        //check if user has really made some progress.
                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                            percentages.Add(retF);
                        }
                    }
                }
            }

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible)
                {
                    int totalReq = m_intialGoalDetails[i].COUNT;
                    int currentReq = totalReq - m_goalDetails[i].COUNT;
                    float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                    if (retF > 100)
                    {
                        retF = 100;
                    }
                    percentages.Add(retF);

                }
            }

            List<IngredientBlockers> individualBlockers = new List<IngredientBlockers>();
            individualBlockers.Add(IngredientBlockers.eStationaryChickenEgg);
            individualBlockers.Add(IngredientBlockers.eFungus);
            individualBlockers.Add(IngredientBlockers.eOilSpill);
            individualBlockers.Add(IngredientBlockers.eWaterSink4);
            individualBlockers.Add(IngredientBlockers.eRedPot);
            individualBlockers.Add(IngredientBlockers.eCrabCrate);
            individualBlockers.Add(IngredientBlockers.eWoodenCrate);
            individualBlockers.Add(IngredientBlockers.ePinkPot);
            individualBlockers.Add(IngredientBlockers.eYellowPot);
            individualBlockers.Add(IngredientBlockers.eBrownPot);
            individualBlockers.Add(IngredientBlockers.eGreenPot);
            individualBlockers.Add(IngredientBlockers.eDesert);
            individualBlockers.Add(IngredientBlockers.eGarden);
            individualBlockers.Add(IngredientBlockers.eGarabage);
            individualBlockers.Add(IngredientBlockers.eWobblyJelly);
            individualBlockers.Add(IngredientBlockers.eMussels);
            individualBlockers.Add(IngredientBlockers.eJumpingBunny);
            individualBlockers.Add(IngredientBlockers.eHoney);
            individualBlockers.Add(IngredientBlockers.eIceCube);
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (individualBlockers.Contains(reqType) == true)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLevelLayout != null)
                                {
                                    RYCellDetails detail = intialLevelLayout[k, j];
                                    if (detail != null)
                                    {
                                        if (detail.INGREDIENT_BLOCKER == reqType)
                                        {
                                            totalReq += detail.BLOCKER_STRENGTH;
                                        }
                                    }
                                }
                            }
                        }

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYCell detail = gridCeLL[k, j];
                                    if (detail != null && detail.CELL_BLOCKER == reqType)
                                    {
                                        currentReq += detail.BLOCKER_STRENGTH;
                                    }
                                }
                            }
                        }

                        //check if user has really made some progress.
                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                            percentages.Add(retF);
                        }
                    }
                }
            }


            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType reqType = (IngredientsType)(m_goalDetails[i].SubType);
                    if (reqType == IngredientsType.eStar)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                }
            }

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.ePumpkin)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                }
            }

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eBread)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                    if (reqType == IngredientBlockers.ePopCorn)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                }
            }

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eCandyBasket)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                }
            }

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eHiddenObject)
                {
                    int totalReq = m_intialGoalDetails[i].COUNT;
                    int currentReq = totalReq - m_goalDetails[i].COUNT;
                    float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                    if (retF > 100)
                    {
                        retF = 100;
                    }
                    percentages.Add(retF);

                }
            }
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eJumpingBunny)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                        percentages.Add(retF);

                    }
                }
            }
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eHoney)
                    {
                        int totalReq = m_intialGoalDetails[i].COUNT;
                        int currentReq = totalReq - m_goalDetails[i].COUNT;
                        float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                        if (retF > 100)
                        {
                            retF = 100;
                        }
                       percentages.Add(retF);

                    }
                }
            }
            List<int> uniqueIds = new List<int>();
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[i].SubType);
                    if (reqType == IngredientBlockers.eGroceryBag)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLargeBlockerLayout != null)
                                {
                                    RYLargeBlockerDetails detail = intialLargeBlockerLayout[k, j];
                                    if (detail != null && detail.ID == reqType && uniqueIds.Contains(detail.UNIQUE_ID) == false)
                                    {
                                        uniqueIds.Add(detail.UNIQUE_ID);
                                        totalReq += detail.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (gridLargeBlocker != null)
                        {
                            for (int j = 0; j < gridLargeBlocker.Count; j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYLargeBlocker blocker = gridLargeBlocker[j];
                                    if (blocker != null && blocker.LARGE_BLOCKER_TYPE == reqType)
                                    {
                                        currentReq += blocker.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                             percentages.Add(retF);
                        }
                    }
                    if (reqType == IngredientBlockers.eRainbowCake)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLargeBlockerLayout != null)
                                {
                                    RYLargeBlockerDetails detail = intialLargeBlockerLayout[k, j];
                                    if (detail != null && detail.ID == reqType && uniqueIds.Contains(detail.UNIQUE_ID)==false)
                                    {
                                        uniqueIds.Add(detail.UNIQUE_ID);
                                        totalReq += detail.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (gridLargeBlocker != null)
                        {
                            for (int j = 0; j < gridLargeBlocker.Count; j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYLargeBlocker blocker = gridLargeBlocker[j];
                                    if (blocker != null && blocker.LARGE_BLOCKER_TYPE == reqType)
                                    {
                                        currentReq += blocker.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                            percentages.Add(retF);
                        }
                    }
                }
            }
            List<int> junk = new List<int>();
            for (int oi = 0; oi < m_goalDetails.Count; oi++)
            {
                if (m_goalDetails[oi].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[oi].SubType);
                    if (reqType == IngredientBlockers.eJamJarStack)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLargeBlockerLayout != null)
                                {
                                    RYLargeBlockerDetails detail = intialLargeBlockerLayout[k, j];
                                    if (detail != null && detail.ID == reqType && !junk.Contains(detail.UNIQUE_ID) )
                                    {
                                        junk.Add(detail.UNIQUE_ID);
                                        EssenceBottle[] bottles = detail.ESSENCE_BOTTLES;
                                        if (bottles != null)
                                        {
                                            for (int bottleCount = 0; bottleCount < bottles.Length; bottleCount++)
                                            {
                                                if (bottles[bottleCount].mIngType != IngredientsType.eNone)
                                                {
                                                    totalReq += bottles[bottleCount].mCount;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (gridLargeBlocker != null)
                        {
                            for (int j = 0; j < gridLargeBlocker.Count; j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYLargeBlocker blocker = gridLargeBlocker[j];
                                    if (blocker != null && blocker.LARGE_BLOCKER_TYPE == reqType)
                                    {
                                        currentReq += blocker.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                            percentages.Add(retF);
                        }
                    }
                }
            }
            List<int> destroy = new List<int>();
            for (int oi = 0; oi < m_goalDetails.Count; oi++)
            {
                if (m_goalDetails[oi].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers reqType = (IngredientBlockers)(m_goalDetails[oi].SubType);
                    if (reqType == IngredientBlockers.eJamJarQueue)
                    {
                        int totalReq = 0;
                        int currentReq = 0;

                        for (int k = 0; k < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); k++)
                        {
                            for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                            {
                                if (intialLargeBlockerLayout != null)
                                {
                                    RYLargeBlockerDetails detail = intialLargeBlockerLayout[k, j];
                                    if (detail != null && detail.ID == reqType && !destroy.Contains(detail.UNIQUE_ID) )
                                    {
                                        destroy.Add(detail.UNIQUE_ID);
                                        EssenceBottle[] bottles = detail.ESSENCE_BOTTLES;
                                        if (bottles != null)
                                        {
                                            for (int bottleCount = 0; bottleCount < bottles.Length; bottleCount++)
                                            {
                                                if (bottles[bottleCount].mIngType != IngredientsType.eNone)
                                                {
                                                    totalReq += bottles[bottleCount].mCount;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (gridLargeBlocker != null)
                        {
                            for (int j = 0; j < gridLargeBlocker.Count; j++)
                            {
                                if (gridCeLL != null)
                                {
                                    RYLargeBlocker blocker = gridLargeBlocker[j];
                                    if (blocker != null && blocker.LARGE_BLOCKER_TYPE == reqType)
                                    {
                                        currentReq += blocker.STRENGTH;
                                    }
                                }
                            }
                        }

                        if (totalReq > 0f)
                        {
                            int finalCount = totalReq - currentReq;
                            float retF = (float)((float)((float)finalCount / (float)totalReq) * 100);
                            if (retF > 100)
                            {
                                retF = 100;
                            }
                            percentages.Add(retF);
                        }
                    }
                }
            }
            List<int> rad = new List<int>();
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    int totalReq = m_intialGoalDetails[i].COUNT;
                    int currentReq = totalReq - m_goalDetails[i].COUNT;
                    float retF = (float)((float)((float)currentReq / (float)totalReq) * 100);
                    if (retF > 100)
                    {
                        retF = 100;
                    }
                    percentages.Add(retF);

                }
            }
            for (int i = 0; i < percentages.Count; i++)
            {
                retVal += percentages[i];
            }

            if (percentages.Count > 0)
            {
                retVal /= percentages.Count;
            }
        }

        return retVal;
    }

    #endregion

    #region player categorizer methods
    public PlayerCategoryType GetPlayerCategoryType()
    {
        PlayerCategoryType retVal = PlayerCategoryType.eCasualPlayer;
        float s = 0f;

        if (RYGridConfigManger.Instance().CurrentBalancingMethod == Almevia.BalancinMethods.eIngredientBased)
        {
            s = cumulativePercentageOfGoalCompletion();
        }
        else
        {
            s = cumulativePercentageOfGoalCompletion();
        }

        if (s >= RYConfigManager.SharedInstance().getPercentageGoalCompletionTobeHardCorePlayer())
        {
            retVal = PlayerCategoryType.eHardcorePlayer;
        }
        return retVal;
    }
    #endregion

    /// <summary>
    /// Removes the collected item from the internal goal list and if the item is a star then increase the re-distributed score count
    /// of taht particular star
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void collectedIngredients(IngredientsType type, int count = 1)
    {
        if (type == IngredientsType.eStar)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,
                RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + count, true);
            var levelName = "Level_" + SharedInstance().CURRENT_LEVEL.ToString("D3");
            RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(count, "Game Play",
                levelName);
        }

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient && m_goalDetails[i].SubType == (int)type)
            {
                m_goalDetails[i].COUNT = (m_goalDetails[i].COUNT - count) <= 0 ? 0 : (m_goalDetails[i].COUNT - count);
                if (IsValidIngredient(type) == false)
                {
                    mTotalGoalsCompletedForMatchForScore += count;
                }
            }
        }

        int totalYumCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Yummies_x);
        switch (type)
        {
            case IngredientsType.eItem:
            case IngredientsType.eHumptyDumpty:
            case IngredientsType.eGummyBear:
            case IngredientsType.eDonut:
            case IngredientsType.eConeGirl:
            case IngredientsType.eFrenchFries:
                m_totalItemsCollectedInThisMove += count;
                totalYumCollected = totalYumCollected + count;
                break;
            case IngredientsType.eStar:
                m_totalStarsCollectedInThisMove += count;
                int totalStart = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Stars_x);
                totalStart = totalStart + count;
                RYAchievementManager.SharedInstance().AchievementCheckForStarsCollection(totalStart);
                break;
        }
        RYAchievementManager.SharedInstance().AchievementCheckForYummiesCollection(totalYumCollected);

        GameEventManager.Instance.onUpdateObjectives(m_goalDetails);
        GameEventManager.Instance.OnEventItemCollected(type);

    }
    public long SCORE
    {
        get
        {
            return(m_currentScore);
        }
    }

    public LevelMode CurrentLevelMode { get; set; } = LevelMode.Mode_Normal;

    public Boolean CHOCOLATE_COLLECTED
    {
        get
        {
            return mChocolateCollected;
        }
        set
        {
            mChocolateCollected = value;
        }
    }

    public Boolean IS_PIZZA_BLOCKER_GOAL
    {
        get
        {
            return mIsPizzaBlockerGoal;
        }
    }

    public Boolean IS_RAINBOW_CAKE_GOAL
    {
        get
        {
            return mIsRainbowCakeGoal;
        }
    }

    public Boolean IS_GROCERYBAG_BLOCKER_GOAL
    {
        get
        {
            return mIsGroceryBagBlockerGoal;
        }
    }
    
    public Boolean isKitchenCleanedInLevel()
    {
        Boolean retVal = false;
        List<IngredientBlockers> types;
        List<IngredientBlockers> type = new List<IngredientBlockers>();
        type.Add(IngredientBlockers.eGarabage);
        type.Add(IngredientBlockers.eWaterSink4);
        type.Add(IngredientBlockers.eDesert);
        type.Add(IngredientBlockers.eGarden);
        type.Add(IngredientBlockers.eCharcoal);
        types = type;

        int count = 0;
        if (m_intialGoalDetails != null)
        {
            for (int i = 0; i < m_intialGoalDetails.Count; i++)
            {
                if (m_intialGoalDetails[i].GOAL_TYPE == GoalType.eBlockers && types.Contains((IngredientBlockers)(m_intialGoalDetails[i].SubType)))
                {
                    count++;
                }
                else
                {
                    break;
                }
            }
            if (count == m_intialGoalDetails.Count)
            {
                retVal = true;
            }
        }
        return retVal;
    }

	public void brokeBlockers(IngredientBlockers type, int count = 1)
	{
        if (IsBlockerTypeExistInGoal(type) == false)
        {
            mTotalBlockerDestroyedForScore += count;
        }
        m_extraLevelEndScore = mTotalBlockerDestroyedForScore;

        if (type == IngredientBlockers.eFungus)
        {
            RYGameSceneManager.SharedInstance().mGridManager.TOTAL_CONSECUTIVE_MOVES_MADE_WITHOUT_FUNGUS_REMOVAL = 0;
        }

        
        List<IngredientBlockers> colorCycleBlockers = new List<IngredientBlockers>();
        colorCycleBlockers.Add(IngredientBlockers.eMovingCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eNormalCounterBlocker);
        colorCycleBlockers.Add(IngredientBlockers.eStagnantCounterBlocker);
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
            {
                if (m_goalDetails[i].SubType == (int)type)
                {
                    m_goalDetails[i].COUNT = (m_goalDetails[i].COUNT - count) <= 0 ? 0 : (m_goalDetails[i].COUNT - count);
                    mTotalGoalsCompletedForMatchForScore += count;
                    break;
                }
                else if (colorCycleBlockers.Contains((IngredientBlockers)(m_goalDetails[i].SubType)) && colorCycleBlockers.Contains(type))
                {
                    m_goalDetails[i].COUNT = (m_goalDetails[i].COUNT - count) <= 0 ? 0 : (m_goalDetails[i].COUNT - count);
                    mTotalGoalsCompletedForMatchForScore += count;
                    break;
                }
            }
        }

        switch (type)
        {
            case IngredientBlockers.eBreakableBlocker:
                m_totalWaterSinkCollectedInThisMove += count;
                break;
            case IngredientBlockers.eWaterSink4:               
                m_totalWaterSinkCollectedInThisMove += count;
                int totalWaterSinkClear = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Water_Sink_Blockers_x);
                totalWaterSinkClear = totalWaterSinkClear + count;
                RYAchievementManager.SharedInstance().AchievementCheckForWaterSinkClear(totalWaterSinkClear);
                break;
            
            case IngredientBlockers.eGarden:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalFlowerBedClear = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Flower_Bed_Blockers_x);
                totalFlowerBedClear = totalFlowerBedClear + count;
                RYAchievementManager.SharedInstance().AchievementCheckForFlowerBedClear(totalFlowerBedClear);
                break;
            
            case IngredientBlockers.eDesert:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalCactusClear = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Cactus_Blockers_x);
                totalCactusClear = totalCactusClear + count;
                RYAchievementManager.SharedInstance().AchievementCheckForCactusClear(totalCactusClear);
                break;
            
            case IngredientBlockers.eBread:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalBreadCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Bread_Toast_x);
                totalBreadCollected = totalBreadCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForBreadToastCollection(totalBreadCollected);
                break;
            
            case IngredientBlockers.ePopCorn:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalPopCornBoxesCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Popcorn_Boxes_x);
                totalPopCornBoxesCollected = totalPopCornBoxesCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForPopcornsBoxesCollection(totalPopCornBoxesCollected);
                break;
            
            case IngredientBlockers.eGarabage:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalGarabageCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Garabage_x);
                totalGarabageCollected = totalGarabageCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForGarabageClear(totalGarabageCollected);
                break;
            
            case IngredientBlockers.eGrinder:
                m_totalWaterSinkCollectedInThisMove += count;
                break;

            case IngredientBlockers.eRedPot:
            case IngredientBlockers.ePinkPot:
            case IngredientBlockers.eGreenPot:
            case IngredientBlockers.eYellowPot:
            case IngredientBlockers.eBrownPot:
                m_totalWaterSinkCollectedInThisMove += count;
                int totalSpiderClear = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Spiders_x);
                totalSpiderClear = totalSpiderClear + count;
                RYAchievementManager.SharedInstance().AchievementCheckForSpiderClear(totalSpiderClear);
                break;

            case IngredientBlockers.eFungus:
                m_totalFungusCollectedInThisMove += count;
                int totalFungusBlobsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eRemove_Fungus_Blogs_x);
                totalFungusBlobsCollected = totalFungusBlobsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForFungusBlobsClear(totalFungusBlobsCollected);
                break;
            
            case IngredientBlockers.eOilSpill:
                m_totalOilSpillCollectedInThisMove += count;
                break;
            
            case IngredientBlockers.eSelfSameColorEater:
                m_totalRatsCollectedInThisMove += count;
                int totalRatsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eRemove_Rats_x);
                totalRatsCollected = totalRatsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForRatsClear(totalRatsCollected);
                break;
            
            case IngredientBlockers.eColorEater:
                m_totalRatsCollectedInThisMove += count;
                int totalColorRatsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eRemove_Rats_x);
                totalColorRatsCollected = totalColorRatsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForRatsClear(totalColorRatsCollected);
                break;
            
            case IngredientBlockers.eStationaryChickenEgg:
                m_totalEggsCollectedInThisMove += count;
                int totalEggsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Chicks_x);
                totalEggsCollected = totalEggsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForChicksCollection(totalEggsCollected);
                break;
            
            case IngredientBlockers.eMussels:
                m_totalMusselsOpen += count;
                break;
            
            case IngredientBlockers.eGroceryBag:
                int totalGroceryBagCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Grocery_Bags_x);
                totalGroceryBagCollected = totalGroceryBagCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForGroceryBagsCollection(totalGroceryBagCollected);
                break;

            case IngredientBlockers.eWobblyJelly:
                int totalWobblyJellyCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Wobbly_Jelly_x);
                totalWobblyJellyCollected = totalWobblyJellyCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForWobblyJellyCollection(totalWobblyJellyCollected);
                break;
            
            case IngredientBlockers.ePizza:
                int totalPizzaSliceCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Pizza_Slices_x);
                totalPizzaSliceCollected = totalPizzaSliceCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForPizzaSlicesCollection(totalPizzaSliceCollected);
                break;
            
            case IngredientBlockers.eJamJarStack:
                int totalJamJarCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Jam_Jars_x);
                totalJamJarCollected = totalJamJarCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForJamJarsCollection(totalJamJarCollected);
                break;
            
            case IngredientBlockers.eRainbowCake:
                int totalDonutsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Donuts_x);
                totalDonutsCollected = totalDonutsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForDonutsCollection(totalDonutsCollected);
                break;
            
            case IngredientBlockers.eCrabCrate:
                m_totalCrabsCollectedThisMove += count;
                int totalCrabsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Crabs_x);
                totalCrabsCollected = totalCrabsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForCrabsCollection(totalCrabsCollected);
                break;
            
            case IngredientBlockers.eCharcoal:
                int totalcharcoalCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eClear_Charcoal_x);
                totalcharcoalCollected = totalcharcoalCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForCharcoalClear(totalcharcoalCollected);
                break;
            
            case IngredientBlockers.ePumpkin:
                int totalPumpkinsCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Pumpkins_x);
                totalPumpkinsCollected = totalPumpkinsCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForPumpkinsCollection(totalPumpkinsCollected);
                break;
            
            case IngredientBlockers.eStagnantCounterBlocker:
            case IngredientBlockers.eNormalCounterBlocker:
            case IngredientBlockers.eMovingCounterBlocker:
                int totalCupcakesCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Cupcakes_x);
                totalCupcakesCollected = totalCupcakesCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForCupcakesCollect(totalCupcakesCollected);
                break;
            default:
                break;
        }
                
            GameEventManager.Instance.onUpdateObjectives(m_goalDetails);
        if(type != IngredientBlockers.eMussels)
        {
        GameEventManager.Instance.OnEventBlockerItemCollected(type);
        }
	}
    
    public float ZERO_BADGE_SCORE
    {
        get
        {
            return (m_zeroBadgeScore);
        }
    }

    public int totalRemainingGoals()
    {
        int retVal = 0;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            GoalDetail item = m_goalDetails[i];
            if (item.COUNT > 0 && item.GOAL_TYPE == GoalType.eRecipe)
            {
                retVal++;
                break;
            }
        }

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            GoalDetail item = m_goalDetails[i];
            if ((item.GOAL_TYPE != GoalType.eRecipe) && (item.COUNT > 0))
            {
                retVal++;
            }
        }
        return retVal;
    }

    /// <summary>
    /// This will identify the reason for the level failed.
    /// </summary>
    /// <returns></returns>
    public GameFailReason getLevelFailReason()
    {
        GameFailReason retVal = GameFailReason.eNone;
        
        // Check for Hit Point fail
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if ((m_goalDetails[i].GOAL_TYPE == GoalType.eRecipe) && (m_goalDetails[i].COUNT > 0))
            {
                retVal = GameFailReason.eHitPoints;
                break;
            }
        }

        // Check for remaining ingredients other than yummies and stars
        if (retVal == GameFailReason.eNone)
        {
            int remainingCollection = 0;

            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType subType = (IngredientsType)m_goalDetails[i].SubType;

                    if (!kItemTypesIngredients.Contains(subType) && subType != IngredientsType.eStar)
                    {
                        remainingCollection += m_goalDetails[i].COUNT;
                    }
                }
            }

            if (remainingCollection > 3)
            {
                retVal = GameFailReason.eIngredientGoalFail;
            }
            else
            {
                retVal = GameFailReason.eNearMissGoal;
            }
        }

        // Near Miss used to happen when only 1 goal remaining for a particular yummiee or star
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType subType = (IngredientsType)m_goalDetails[i].SubType;

                    if (m_goalDetails[i].COUNT == 1)
                    {
                        if (kItemTypesIngredients.Contains(subType) || subType == IngredientsType.eStar)
                        {
                            retVal = GameFailReason.eNearMissGoal;
                            break;
                        }
                    }
                }
            }
        }

        // Check for Collectible fail
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible)
                {
                    if (m_goalDetails[i].COUNT <= 3)
                    {
                        retVal = GameFailReason.eNearMissGoal;
                    }
                    else
                    {
                        retVal = GameFailReason.eIngredientGoalFail;
                    }
                    break;
                }
            }
        }

        // Check for Hidden Object fail
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eHiddenObject)
                {
                    if (m_goalDetails[i].COUNT > 1)
                    {
                        retVal = GameFailReason.eIngredientGoalFail;
                        break;
                    }
                }
            }
        }

        // Check for coneUp fail
        if (retVal == GameFailReason.eNone)
        {
            int coneUp = 0;
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eIngredient)
                {
                    IngredientsType subType = (IngredientsType)m_goalDetails[i].SubType;

                    if (kItemTypesIngredients.Contains(subType) || subType == IngredientsType.eStar)
                    {
                        coneUp += m_goalDetails[i].COUNT;
                    }
                }
            }

            if (coneUp > 1)
            {
                retVal = GameFailReason.eIngredientGoalFail;
            }
        }

        // Near Miss While Near Miss goal had 1 goal remaining
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eHiddenObject)
                {
                    if (m_goalDetails[i].COUNT == 1)
                    {
                        retVal = GameFailReason.eNearMissGoal;
                        break;
                    }
                }
            }
        }

        // Check for any blocker fail
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers subType = (IngredientBlockers)m_goalDetails[i].SubType;

                    if ((subType == IngredientBlockers.eMovingCounterBlocker) ||
                            (subType == IngredientBlockers.eStagnantCounterBlocker) ||
                                (subType == IngredientBlockers.eNormalCounterBlocker) ||
                                    (subType == IngredientBlockers.eColorMovingCounterBlocker) ||
                                        (subType == IngredientBlockers.eColorStagnantCounterBlocker) ||
                                            (subType == IngredientBlockers.eColorNormalCounterBlocker) ||
                                                    (m_goalDetails[i].COUNT > 0))
                    {
                        retVal = GameFailReason.eIngredientGoalFail;
                        break;
                    }
                }
            }
        }

        // near miss check
        if (retVal == GameFailReason.eNone)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers subType = (IngredientBlockers)m_goalDetails[i].SubType;

                    if (!(subType == IngredientBlockers.eMovingCounterBlocker ||
                            subType == IngredientBlockers.eStagnantCounterBlocker ||
                                subType == IngredientBlockers.eNormalCounterBlocker ||
                                    subType == IngredientBlockers.eColorMovingCounterBlocker ||
                                        subType == IngredientBlockers.eColorStagnantCounterBlocker ||
                                            subType == IngredientBlockers.eColorNormalCounterBlocker))
                    {
                        if (m_goalDetails[i].COUNT > 1)
                        {
                            retVal = GameFailReason.eIngredientGoalFail;
                            break;
                        }
                        else if (m_goalDetails[i].COUNT == 1)
                        {
                            retVal = GameFailReason.eNearMissGoal;
                            break;
                        }
                    }
                }
            }
        }

        return (retVal);
    }

	public void collectedCollectible(Collectibles type, int count)
	{
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if ((m_goalDetails[i].GOAL_TYPE == GoalType.eCollectible) && (m_goalDetails[i].SubType == (int)(type)))
            {
                m_goalDetails[i].COUNT = (m_goalDetails[i].COUNT - count) <= 0 ? 0 : (m_goalDetails[i].COUNT - count);
                m_totalNapkinCollectedInThisMove += count;
                mTotalGoalsCompletedForMatchForScore += count;
            }
        }
        switch (type)
        {
            case Collectibles.eNapkinBrown:
            case Collectibles.eNapkinRed:
            case Collectibles.eNapkinGreen:
            case Collectibles.eNapkinYellow:
            case Collectibles.eNapkinPink:
                int totalCookies = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Cookies_x);
                totalCookies = totalCookies + count;
                RYAchievementManager.SharedInstance().AchievementCheckForCookiesCollection(totalCookies);
                break;
            
            case Collectibles.eBlueberryJam:
                int totalBlueberryJam = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Blueberry_Jam_x);
                totalBlueberryJam = totalBlueberryJam + count;
                RYAchievementManager.SharedInstance().AchievementCheckForBlueberryJamCollection(totalBlueberryJam);
                break;
        }
        
        GameEventManager.Instance.OnEventCollectibleItemCollected(type, IngredientBlockers.eNone);

	}

    public void collectedHiddenObject(int count)
    {
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if ((m_goalDetails[i].GOAL_TYPE == GoalType.eHiddenObject))
            {
                m_totalHiddenCollectedInThisMove += count;
                int totalHiddenCandiesCollected = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Hidden_Candies_x);
                totalHiddenCandiesCollected = totalHiddenCandiesCollected + count;
                RYAchievementManager.SharedInstance().AchievementCheckForHiddenCandiesCollect(totalHiddenCandiesCollected);
                m_goalDetails[i].COUNT = (m_goalDetails[i].COUNT - count) <= 0 ? 0 : (m_goalDetails[i].COUNT - count);
                mTotalGoalsCompletedForMatchForScore += count;
            }
        }
    }

    public void updateCollectibleGoalsPanel()
    {
        GameEventManager.Instance.onCollectibleObjectivesUpdate(m_goalDetails);
    }

    public void updateItemsGoalsPanel()
    {
        GameEventManager.Instance.onItemsObjectivesUpdate(m_goalDetails);
    }

    public void updatePizzaGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdatePizzaBlockerObjectives(m_goalDetails);
        }
    }

    public void updateRainbowCakeGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateRainbowCakeObjectives(m_goalDetails);
        }
    }

    public void updateGroceryBagGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateGroceryBagObjectives(m_goalDetails);
        }
    }

    public void updatePumpkinGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdatePumpkinBlockerObjectives(m_goalDetails);
        }
    }

    public void updateWobblyJellyGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateBlockerObjectives(m_goalDetails, IngredientBlockers.eWobblyJelly);
        }
    }    

    public void updateBlockerGoalsPanel(IngredientBlockers blocker)
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateBlockerObjectives(m_goalDetails,blocker);
        }
    }

    public void updateHiddenObjectGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.updateHiddenObjectGoalsPanel(m_goalDetails);
        }
        
    }

    public void updateBasketBlockerGoalsPanel()
    {
        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateBasketBlockerObjectives(m_goalDetails);
        }
    }

    public void updateCounterBlockerGoalsPanel()
    {
        GameEventManager.Instance.onCounterBlockerObjectivesUpdate(m_goalDetails);
    }

    public void updateChickenEggBlockerGoalsPanel()
    {
        GameEventManager.Instance.onChickenEggBlockerObjectivesUpdate(m_goalDetails);
    }


    #region Ingredients

    public bool IsItemTypeIngredient(IngredientsType typ)
    {
        bool retVal = false;
        for (int i = 0; i < kItemTypesIngredients.Count; i++)
        {
            if (kItemTypesIngredients[i] == typ)
            {
                retVal = true;
                break;
            }
        }
        return retVal;
    }

    public Boolean IsCupCakeBlocker(IngredientBlockers typ)
    {
        bool retVal = false;
        switch (typ)
        {
            case IngredientBlockers.eStagnantCounterBlocker:
            case IngredientBlockers.eNormalCounterBlocker:
            case IngredientBlockers.eMovingCounterBlocker:
                retVal = true;
                break;
        }
        return retVal;
    }
    public void updateStarsGoalsPanel()
    {
        GameEventManager.Instance.onStarsObjectivesUpdate(m_goalDetails);
    }
    #endregion

    public List<GoalDetail> GOAL_DETAILS 
    {
        get
        {
            return (m_goalDetails);
        }
    }
    /// <summary>
    /// Orginal Goal Details that just track initial goals for professionalism counts for each goals.
    /// </summary>
    public List<GoalDetail> TARGET_GOALS 
    {
        get
        {
            return (m_intialGoalDetails);
        }
    }

    public void updateMovesPurchaseCount()
    {
        m_movesPurchaseCount += 1;
    }

    public int MOVES_PURCHASE_COUNT
    {
        get { return m_movesPurchaseCount; }
    }

    #region Level Time track

    public void startLevelTimer(Boolean isReset)
    {
        float currentTime = Time.time;

        if (isReset == true)
        {
            PlayerPrefs.SetFloat("level_play_paused_duration", 0f);
            PlayerPrefs.SetFloat("level_play_duration", 0f);
            PlayerPrefs.SetFloat("start_timer_for_level", currentTime);
        }
        else
        {
            float currentStartTimeForLevelPlay = (currentTime - PlayerPrefs.GetFloat("start_timer_for_level"));
            float pausedDuration = (currentTime - (PlayerPrefs.GetFloat("level_play_paused_duration")));
            PlayerPrefs.SetFloat("level_play_duration", (PlayerPrefs.GetFloat("level_play_duration") + (currentStartTimeForLevelPlay - pausedDuration)));
            PlayerPrefs.SetFloat("start_timer_for_level", currentTime);
        }
    }

    public void PauseLevelTimer()
    {
        PlayerPrefs.SetFloat("level_play_paused_duration", Time.time);
    }

    public float LevelDurationInMinuts()
    {
        float currentTime = Time.time;
        float currentStartTimeForLevelPlay = (currentTime - PlayerPrefs.GetFloat("start_timer_for_level"));
        float previousTimerDuration = PlayerPrefs.GetFloat("level_play_duration");

        return (((currentStartTimeForLevelPlay + previousTimerDuration) / 60.0f));
    }

    #endregion

    public List<int> CurrentChefList
    {
        get
        {
            if (mCurrentSelectedChefs == null)
            {
                mCurrentSelectedChefs = new List<int>();
            }
            return mCurrentSelectedChefs;
        }
    }

    public List<int> ApplianceList
    {
        get
        {
            return mApplianceList;
        }
    }

    public int REMAINING_MOVES
    {
        get
        {
            return (m_remainingMoves);
        }
    }

    public Boolean IsValidIngredient(IngredientsType ty)
    {
        bool retVal = false;
        for (int i = 0; i < mValidIngredients.Length; i++)
        {
            if (mValidIngredients[i] == ty)
            {
                retVal = true;                
                break;
            }
        }
        return retVal;
    }
    /// <summary>
    /// Colored blockers - The blockers with respect to which we can make matches with same colored yummies.
    /// </summary>
    /// <param name="ingredientType"></param>
    /// <param name="blocker"></param>
    /// <returns></returns>
    public Boolean isBlockerDestructionIsValidForColoredBlocker(IngredientsType ingredientType, IngredientBlockers blocker)
    {
        Boolean retVal = false;

        List<IngredientBlockers> potBlockers = new List<IngredientBlockers>();
        
        potBlockers.Add(IngredientBlockers.eRedPot);
        potBlockers.Add(IngredientBlockers.ePinkPot);
        potBlockers.Add(IngredientBlockers.eGreenPot);
        potBlockers.Add(IngredientBlockers.eYellowPot);
        potBlockers.Add(IngredientBlockers.eBrownPot);

        for (int i = 0; i < mValidIngredients.Length; i++)
        {
            if (mValidIngredients[i] == ingredientType)
            {
                if (potBlockers[i] == blocker)
                {
                    retVal = true;
                }
                break;
            }
        }
        return retVal;
    }

    public double REMAINING_HITPOINTS
    {
        get 
        {
            return (m_totalRemainingHitPoints);
        }
    }

    public double HITPOINTS_ACHIEVED
    {
        get 
        {
            return (m_totalHitPointsAchieved);
        }
    }

    public void updateRemainingHitPoints(double val)
    {
        m_totalHitPointsAchieved += val;
        m_totalRemainingHitPoints -= val;
        m_totalRemainingHitPoints = ((m_totalRemainingHitPoints < 0) ? 0 : m_totalRemainingHitPoints);
    }

    public void setUserMadeFirstMove(Boolean val)
    {
        userMadeFirstMove = val;
    }

    public int TARGET_MOVES
    {
        get
        {
            return (m_target_moves);
        }
    }

    public Boolean LEVEL_COMPLETE_SHOWN
    {
        get{
            return (m_levelCompleteShown);
        }
        set{
            m_levelCompleteShown = value;
        }
    }

    public Dictionary<string, int> CHEF_BOOSTERS_USED
    {
        get
        {
            return (mChefBoosterUsed);
        }
    }

    public Dictionary<string, int> CONNECTION_DETAILS
    {
        get
        {
            return (mConnectionsMade);
        }
    }
   
    public int STAR_CREDIT
    {
        get
        {
            return m_starsCredited;
        }
        set
        {
            m_starsCredited = value;
        }
    }

    public int LIVES_CREDIT
    {
        get
        {
            return m_livesCredited;
        }
        set
        {
            m_livesCredited = value;
        }
    }

    public int BADGE_COUNT
    {
        get
        {
            int retVal = 0;
            int badge1 = 0;
            int badge2 = 1;
            int badge3 = 2;
            if (RYGridConfigManger.Instance().CanUseLevelDefinedBadgeSystem() == true)
            {
                badge1 = RYGridConfigManger.Instance().getBadgeScores(1);
                badge2 = RYGridConfigManger.Instance().getBadgeScores(2);
                badge3 = RYGridConfigManger.Instance().getBadgeScores(3);
            }
            else
            {
                badge1 = mScoreSys.GetBadgeScoreFor(1, m_target_moves);
                badge2 = mScoreSys.GetBadgeScoreFor(2, m_target_moves);
                badge3 = mScoreSys.GetBadgeScoreFor(3, m_target_moves);
            }

            if (m_currentScore >= badge3)
            {
                retVal = 3;
            }
            else if (m_currentScore >= badge2)
            {
                retVal = 2;
            }
            else if (m_currentScore >= badge1)
            {
                retVal = 1;
            }
            return retVal;
        }
    }

    public void usedBoostersCount(int boosterIndex)
    {
        if (0 != ((boosterIndex) & (int)MatchBooster.eHorizontal))
        {
            m_totalHorizontalBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eIngredientRotator))
        {
            m_totalMultipleIngredientConverterBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eMagicalHat))
        {
            m_totalMagicalHatBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eVertical))
        {
            m_totalVerticalBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.e3Move))
        {
            m_totalMovesBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eExtraMatch))
        {
            m_totalExtraMatchBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.ePestBstr))
        {
            m_totalPestBusterBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eBomber))
        {
            m_totalBomberBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eConverter))
        {
            m_totalConverterBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eCross))
        {
            m_totalCrossBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eDailgonal))
        {
            m_totalDiagonalBoosterUsedInThisMove++;
        }
        if (0 != ((boosterIndex) & (int)MatchBooster.eMagicalHatV2))
        {
            m_totalMagicalHatBoosterUsedInThisMove++;
        }

    }

    /// <summary>
    /// Tracks usage of the booster by chefs.
    /// </summary>
    public void userUsedTheBooster(IngredientsType type)
    {
        if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
        {
            for (int i = 0; i < mCurrentSelectedChefs.Count; i++)
            {
                IngredientsType ty = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mCurrentSelectedChefs[i], ChefParam.eIngredientType));
                if (ty == type)
                {
                    if (mChefBoosterUsed.ContainsKey(mCurrentSelectedChefs[i].ToString()))
                    {
                        int kk = mChefBoosterUsed[mCurrentSelectedChefs[i].ToString()];
                        kk++;
                        mChefBoosterUsed[mCurrentSelectedChefs[i].ToString()] = kk;
                    }
                    else
                    {
                        mChefBoosterUsed.Add(mCurrentSelectedChefs[i].ToString(), 1);
                    }
                    break;
                }
            }
        }
    }

    public bool isItemAlreadySpawnedForTheMove(int move)
    {
        Boolean retVal = false;
        if (m_ItemSpawnedForTheMove != null)
        {
            retVal = m_ItemSpawnedForTheMove.Contains(move);
        }
        return retVal;
    }

    /// <summary>
    /// To differentiate between the internal in game boosters and the extra moves buyable boosters
    /// </summary>
    public void updateInGameBoosterCount()
    {
        m_totalInGameBoosterUsedInThisMove++;
    }

    public bool isBroomStickAlreadySpawnedForTheMove(int move)
    {
        Boolean retVal = false;
        if (m_broomStickSpawnedForTheMove != null)
        {
            retVal = m_broomStickSpawnedForTheMove.Contains(move);
        }
        return retVal;
    }
    public void addItemForTheMove(int move)
    {
        if (m_ItemSpawnedForTheMove == null)
        {
            m_ItemSpawnedForTheMove = new List<int>();
        }

        if (m_ItemSpawnedForTheMove.Contains(move) == false)
        {
            m_ItemSpawnedForTheMove.Add(move);
        }
    }
    
    public void addBroomStickForTheMove(int move)
    {
        if (m_broomStickSpawnedForTheMove == null)
        {
            m_broomStickSpawnedForTheMove = new List<int>();
        }

        if (m_broomStickSpawnedForTheMove.Contains(move) == false)
        {
            m_broomStickSpawnedForTheMove.Add(move);
        }
    }

    public Dictionary<string, object> INGAME_USAGE
    {
        get
        {
            return (m_ingameBoosterUsage);
        }
    }
    public int TOTAL_CELL_FALL_COUNT
    {
        get
        {
            return mTotalCellFallsCount;
        }
        set
        {
            mTotalCellFallsCount = value;
        }
    }
    public int totalRecipeRemaining()
    {
        int retVal = 0;
        for (int i = 0, iCnt = mRecipeHealthSequence.Count; i < iCnt; i++)
        {
            if (mRecipeHealthSequence[i] > 0)
            {
                retVal++;
            }
        }
        return retVal;
    }

    public int numberRecipeGetsCompleteByScore(float score)
    {
        int retVal = 0;
        for (int i = 0, iCnt = mRecipeHealthSequence.Count; i < iCnt; i++)
        {
            if (mRecipeHealthSequence[i] > 0)
            {
                if (mRecipeHealthSequence[i] <= score)
                {
                    score = score - mRecipeHealthSequence[i];
                    retVal++;
                }
                else
                {
                    break;
                }
            }
        }
        return retVal;
    }

    private int mRecipesCompletedInThisTurn = 0;
    public int TOTAL_RECIPES_COMPLETED_THIS_TURN
    {
        get
        {
            return (mRecipesCompletedInThisTurn);
        }
    }

    /// <summary>
    /// This has to be called before actual recipe subtraction takes place.
    /// </summary>
    /// <param name="score"></param>
    public void updateRecipeCompletedInThisTurn(float score)
    {
        mRecipesCompletedInThisTurn = numberRecipeGetsCompleteByScore(score);
    }

    public void removeHealthPointsFromRecipeSequence(float val)
    {
        for (int i = 0, iCnt = mRecipeHealthSequence.Count; i < iCnt; i++)
        {
            if (mRecipeHealthSequence[i] > 0)
            {
                if (mRecipeHealthSequence[i] < val)
                {
                    val = val - mRecipeHealthSequence[i];
                    mRecipeHealthSequence[i] = 0;
                }
                else
                {
                    mRecipeHealthSequence[i] = mRecipeHealthSequence[i] - val;
                    break;
                }
            }
        }
    }

    public void updateInGameBoosterDetails(VirtualPurchaseItems item)
    {
        if (m_ingameBoosterUsage == null)
        {
            m_ingameBoosterUsage = new Dictionary<string, object>();
        }
        string nameOfTheItem = item.ToString();
        if (m_ingameBoosterUsage.ContainsKey(nameOfTheItem))
        {
            int count = Convert.ToInt32(m_ingameBoosterUsage[nameOfTheItem]);
            count++;
            m_ingameBoosterUsage[nameOfTheItem] = count;
        }
        else
        {
            m_ingameBoosterUsage.Add(nameOfTheItem, 1);
        }
    }

    public int getInGameBoosterUsedCount(VirtualPurchaseItems item)
    {
        int retVal = 0;
        if (m_ingameBoosterUsage != null)
        {
            string nameOfTheItem = item.ToString();
            if (m_ingameBoosterUsage.ContainsKey(nameOfTheItem))
            {
                int count = Convert.ToInt32(m_ingameBoosterUsage[nameOfTheItem]);
                retVal = count;
            }
        }
        return retVal;
    }

    public Int32 TOTAL_EXTRA_MOVES_PURCHASE_COUNT
    {
        get
        {
            return m_extra_moves_purchase_count;
        }
        set
        {
            m_extra_moves_purchase_count = value;
        }
    }
    
    #region Data Config Methods

    
    /// <summary>
    /// There are 2 ccWays to use this method.
    /// 1. To calculate what was the count of intital collectibles when the level is intialized.
    /// 2. To know sum of collectibles initially based on goal.
    /// </summary>
    /// <returns></returns>
    private int getIntialItemsORCandiesCountInGrid(Boolean getItemCount)
    {
        int retVal = 0;
        RYCellDetails[,] intialLevelLayout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(m_currentLevel);
        if (intialLevelLayout != null)
        {
            for (int i = 0; i < RYGridConfigManger.Instance().gridMaxRowCount(m_currentLevel); i++)
            {
                for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(m_currentLevel); j++)
                {
                    try
                    {
                        if (getItemCount)
                        {
                            if (kItemTypesIngredients.Contains(intialLevelLayout[i, j].INGREDIENT_TYPE))
                            {
                                retVal++;
                            }
                        }
                        else
                        {
                            if (IsCandyTypeIngredient(intialLevelLayout[i, j].INGREDIENT_TYPE))
                            {
                                retVal++;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        return retVal;
    }
    
    public bool IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE
    {
        get
        {
            return mEncouragementTextShownForPrevMove;
        }
        set
        {
            mEncouragementTextShownForPrevMove = value;
        }
    }
    public int MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN
    {
        get
        {
            return (mEncouragementTextShownAtMove);
        }
        set
        {
            mEncouragementTextShownAtMove = value;
        }
    }

    public DDAFactors PLAYER_LEVEL_DDA_FACTOR
    {
        get
        {
            return ((mPlayerLevelDDAFactor));
        }
    }

    public AudioClips PREVIOUS_VOICE_OVER
    {
        get
        {
            return mPrevVoiceOver;
        }
        set
        {
            mPrevVoiceOver = value;
        }
    }

    public Boolean CanShowDummyRecipe
    {
        get
        {
            return RYGridConfigManger.Instance().canShowDummyRecipes();
        }
    }

    /// <summary>
    /// Level selected on the level map. Kept apart from the current level so that flows which reset the
    /// current level to -1 (for example after a dda request without a single match played) do not crash.
    /// It is not updated while the special event screen is shown.
    /// </summary>
    public int LEVELMAP_LEVEL
    {
        get
        {
            return (m_levelmapLevel);
        }
        set
        {
            if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN == false)
            {
            m_levelmapLevel = value;
            Debug.Log("dev--GamePlayer--LEVELMAP_LEVEL--set关卡==" + m_levelmapLevel);
        }
        }
    }

    /// <summary>
    /// A pay gate message for the level map; while one is set the level map does not open team selection by itself.
    /// </summary>
    public string PAYGATE_DIALOGUE { get; set; }

    public Int32 CURRENT_LEVEL
    {
        get
        {
            return m_currentLevel;
        }

        set
        {
            try
            {
                RYRemyExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED = 0;
                mFriendHigherThanUser = null;
                mRecipeId = -1;
                mOpenedMuseedls = 0;
                mNumberOfToatalMussels = 0;
                mMatchOfLength3 = 0;
                mMatchOfLength4to6 = 0;
                mMatchOfLengthAbove6 = 0;
                mTotalGoalsCompletedForMatchForScore = 0;
                mTotalBlockerDestroyedForScore = 0;
                m_extraLevelEndScore = 0;
                m_extraMoveScore = 0;
                Int32 playingLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                mScoreSys = new RYScoreSystem(RYConfigManager.SharedInstance().GetScoreSystemDetails());
                if (value == playingLevel && RYConfigManager.SharedInstance().IsEnableDDA() == true)
                {                    
                    RYUserConfigManager.SharedInstance().applyDDA(playingLevel);
                    if (RYConfigManager.SharedInstance().IsEnableDDAImpact( value)==true)
                    {
                        mPlayerLevelDDAFactor = RYUserConfigManager.SharedInstance().USER_DDA_FACTOR;
                    }
                    else
                    {
                        mPlayerLevelDDAFactor = Almevia.DDAFactors.eNone;
                    }
                }
                else
                {
                    mPlayerLevelDDAFactor = Almevia.DDAFactors.eNone;
                }

                mEncouragementTextShownForPrevMove = false;
                mTotalCellFallsCount = 0;
                m_ConsecutiveCollectionTwice = 0;
                m_availablePositionForCollection = null;
                m_cell_spawned_first_time = false;
                mMagicalHatCurrentSpawnOrder = 0;
                mElgBagSpawnOrder = 0;
                mChocolateCollected = false;
                mRecipeHealthSequence.Clear();
                m_customMaxAttemptsLevel = false;
                m_ingameBoosterUsage = new Dictionary<string, object>();
                m_extra_moves_purchase_count = 0;
                m_disableTouch = false;
                m_currentScore = 0;
                m_itemsFalling = false;
                m_ItemSpawnedForTheMove = new List<int>();
                m_broomStickSpawnedForTheMove = new List<int>();
                RYTutorialManager.SharedInstance().EndTutorial(false);
                m_movesPurchaseCount = 0;
                mConnectionsMade = new Dictionary<string, int>();
                mChefBoosterUsed = new Dictionary<string, int>();

                m_goldCredited = 0;
                m_starsCredited = 0;
                m_livesCredited = 0;
                
                m_currentLevel = value;
                LEVELMAP_LEVEL = value;

                m_totalHitPointsAchieved = 0;
                m_totalMovesMade = 0;
                userMadeFirstMove = false;
                m_totalRemainingHitPoints = 0;
                m_levelCompleteShown = false;
                RYGridConfigManger.Instance().updateDetails(m_currentLevel);

                List<IngredientBlockers> levelAvailableBlockers = RYGridConfigManger.Instance().GetBlockersWhichAreAppearInThisLevel(m_currentLevel);
                mPlantExistInThisLevel = (levelAvailableBlockers != null && levelAvailableBlockers.Contains(IngredientBlockers.ePlant));

                m_remainingMoves = RYGridConfigManger.Instance().getMovesCountForLevel(m_currentLevel) + RYGridConfigManger.Instance().getAdditionalMovesAfterAttempts();
                m_customMaxAttemptsLevel = ((((RYGridConfigManger.Instance().LevelHasTutorial() == true) && (value > 15)) || (RYGridConfigManger.Instance().LevelHasTutorial() == false)) && (RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(m_currentLevel) == false)) && (RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() >= 0);
                mItemGenerationSequence = RYGridConfigManger.Instance().itemSpawningSequenceForLevel();

                m_currentCellFallCounter = 0;
                mCurrentCellFallType = RYGridConfigManger.Instance().getCellFallPatternForLevel()[0];

                mInitialItemsCountInGrid = getIntialItemsORCandiesCountInGrid(true);
                mInitialCandiesCountInGrid = getIntialItemsORCandiesCountInGrid(false);
                
                m_target_moves = m_remainingMoves;

                m_totalRemainingHitPoints = RYGridConfigManger.Instance().GetTargetHitPoint();
                int i;
                Int32 recpCount = RYGridConfigManger.Instance().GetTargetRecipeCount();
                
                List<GoalDetail> goalDet = new List<GoalDetail>();
                
                List<int> recpIds = new List<int>();
                
                recpIds = RYGridConfigManger.Instance().GetTargetRecipeIds();

                //Assigning equity quantity to all the recipes.
                if (CanShowDummyRecipe == false)
                {
                    recpIds = RoundRobinDistribution(recpIds, recpCount);
                }
                else
                {
                    recpIds = RoundRobinDistribution(recpIds, recpIds.Count);
                }

                int recpHealth = 0;
                if(recpIds == null)
                {
                    recpIds = new List<int>();
                }
                if (recpIds != null)
                {
                    recpHealth = recpIds.Count;
                }
                int[] distribution = new int[recpHealth];
                distribution = DistributeAsIntegers(recpIds);
                if (distribution.Length > 0)
                {
                    m_receipeHealthAfterChefUpgrade = distribution[0];
                }
                if (m_goalDetailsTemp == null)
                {
                    m_goalDetailsTemp = new List<GoalDetailTemp>();
                }
                m_goalDetailsTemp.Clear();
                
                if (recpIds != null)
                {
                    for (i = 0; i < recpIds.Count; i++)
                    {
                        if (CanShowDummyRecipe == false)
                        {
                            GoalDetail goalDetail = new GoalDetail(GoalType.eRecipe, recpIds[i], 1, distribution[i]);
                            goalDet.Add(goalDetail);
                        }

                        GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, recpIds[i], 1, distribution[i]);
                        m_goalDetailsTemp.Add(goalDetailTemp);

                        mRecipeHealthSequence.Add(distribution[i]);
                    }
                }

                List<object> ingredients = RYGridConfigManger.Instance().getTargetIngredients(CURRENT_LEVEL);
                if (ingredients != null)
                {
                    foreach (object ingredient in ingredients)
                    {
                        Dictionary<string, object> curIngredient = ingredient as Dictionary<string, object>;

                        goalDet.Add(new GoalDetail(GoalType.eIngredient, Convert.ToInt32(curIngredient["id"]), Convert.ToInt32(curIngredient["count"])));
                    }
                }

                List<object> blockers = RYGridConfigManger.Instance().getTargetBlockers(CURRENT_LEVEL);
                Almevia.GridStyle style = RYGridConfigManger.Instance().getCurrentGridStyle();
                if (blockers != null)
                {
                    foreach (object blocker in blockers)
                    {
                        Dictionary<string, object> curBlocker = blocker as Dictionary<string, object>;
                        if (Convert.ToInt32(curBlocker["count"]) > 0)
                        {                       
                            IngredientBlockers blockInGoal = (IngredientBlockers)Convert.ToInt32(curBlocker["id"]);
                            if (style == GridStyle.eNormal)
                            {
                                blockInGoal = RYGridConfigManger.Instance().getBlockerIdForTheme((IngredientBlockers)Convert.ToInt32(curBlocker["id"]),
                                                                                 RYGridConfigManger.Instance().getGridThemeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
                            }
                            goalDet.Add(new GoalDetail(GoalType.eBlockers, (int)blockInGoal, Convert.ToInt32(curBlocker["count"])));
                        }
                    }
                }

                List<object> collectibles = RYGridConfigManger.Instance().getTargetCollectible(CURRENT_LEVEL);
                if (collectibles != null)
                {
                    foreach (object collectible in collectibles)
                    {
                        Dictionary<string, object> curCollectible = collectible as Dictionary<string, object>;
                        goalDet.Add(new GoalDetail(GoalType.eCollectible, Convert.ToInt32(curCollectible["id"]),
                                                   Convert.ToInt32(curCollectible["count"])));
                    }
                }


                List<object> hiddenCandies = RYGridConfigManger.Instance().getTargetHiddenObject(CURRENT_LEVEL);
                if (hiddenCandies != null)
                {
                    foreach (object hiddenCandy in hiddenCandies)
                    {
                        Dictionary<string, object> curCollectible = hiddenCandy as Dictionary<string, object>;
                        goalDet.Add(new GoalDetail(GoalType.eHiddenObject, Convert.ToInt32(curCollectible["id"]),
                                                   Convert.ToInt32(curCollectible["count"])));
                    }
                }



        if (m_goalDetails != null)
        {
            m_goalDetails.Clear();
        }

                if (m_intialGoalDetails != null)
                {
            m_intialGoalDetails.Clear();
                }
                m_intialGoalDetails = RYUtilities.DeepCopy(goalDet);

        m_goalDetails = goalDet;

                Boolean itemAddedToRecipe = false;
                for (int p = 0; p < goalDet.Count; p++)
                {
                    if (goalDet[p].GOAL_TYPE == GoalType.eIngredient)
                    {
                        if (goalDet[p].COUNT > 0)
                        {
                            IngredientsType type = (IngredientsType)goalDet[p].SubType;
                            if (IsItemTypeIngredient(type))
                            {
                                if (itemAddedToRecipe == false)
                                {
                                    itemAddedToRecipe = true;
                                    GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9901, 1, InitialGoalsCountsForRecipeHealth(GoalType.eIngredient, GoalSubTypeForGoalRecipes.eIngrdientType));
                                    m_goalDetailsTemp.Add(goalDetailTemp);
                                    recpIds.Add(9901);
                                }
                            }
                            if (type == IngredientsType.eStar)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9902, 1, InitialGoalsCountsForRecipeHealth(GoalType.eIngredient, GoalSubTypeForGoalRecipes.eStars));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9902);
                            }
                            if (mPlantExistInThisLevel && (type == IngredientsType.eFruits))
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9908, 1, InitialGoalsCountsForRecipeHealth(GoalType.eIngredient, GoalSubTypeForGoalRecipes.eTomatoStrawbery));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9908);
                            }
                        }
                    }

                    if (goalDet[p].GOAL_TYPE == GoalType.eBlockers)
                    {
                        if (goalDet[p].COUNT > 0)
                        {
                            IngredientBlockers type = (IngredientBlockers)goalDet[p].SubType;
                            if ((type == IngredientBlockers.eMovingCounterBlocker) ||
                                (type == IngredientBlockers.eNormalCounterBlocker) ||
                                (type == IngredientBlockers.eStagnantCounterBlocker))
                            {
                                    GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9903, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eCupCakes));
                                    m_goalDetailsTemp.Add(goalDetailTemp);
                                    recpIds.Add(9903);
                            }

                            if (type == IngredientBlockers.eCandyBasket)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9904, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eChocolateBox));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9904);
                            }

                            if (type == IngredientBlockers.ePumpkin)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9905, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.ePumpkins));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9905);
                            }
                            
                            if (type == IngredientBlockers.ePizza)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9907, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.ePizzaSlice));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9907);
                            }
                            
                            if (type == IngredientBlockers.eRainbowCake)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9909, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eDonuts));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9909);
                            }
                            
                            if (type == IngredientBlockers.ePopCorn)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9910, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.ePopcorns));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9910);
                            }
                            
                            if (type == IngredientBlockers.eBread)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9911, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eBreadToaster));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9911);
                            }
                            
                            if (type == IngredientBlockers.eMussels)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9912, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eMussels));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9912);
                            }
                            
                            if (type == IngredientBlockers.eIcingFlowers)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9913, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eIcingFlower));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9913);
                            }
                            
                            if (type == IngredientBlockers.eHoney)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9914, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eHoney));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9914);
                            }
                            
                            if (type == IngredientBlockers.eJumpingBunny)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9915, 1, InitialGoalsCountsForRecipeHealth(GoalType.eBlockers, GoalSubTypeForGoalRecipes.eBunnyCarrot));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9915);
                            }
                        }
                    }

                    if (goalDet[p].GOAL_TYPE == GoalType.eCollectible)
                    {
                        if (goalDet[p].COUNT > 0)
                        {
                            Collectibles type = (Collectibles)goalDet[p].SubType;

                            if (type == Collectibles.eBlueberryJam)
                            {
                                GoalDetailTemp goalDetailTemp = new GoalDetailTemp(GoalType.eRecipe, 9906, 1, InitialGoalsCountsForRecipeHealth(GoalType.eCollectible, GoalSubTypeForGoalRecipes.eBlueBerryJam));
                                m_goalDetailsTemp.Add(goalDetailTemp);
                                recpIds.Add(9906);
                            }
                        }
                    }
                }

                m_recipsIdForCurrentLevel = recpIds;
                mApplianceList = RYGridConfigManger.Instance().GetApplianceList(recpIds);
                
                //Calculating zero star score beforehand. as soon as this score is crossed. show a dialogue box.
                RYZeroStarScoreCalculator cal = new RYZeroStarScoreCalculator();
                m_zeroBadgeScore = cal.getZeroStarScore(REMAINING_HITPOINTS, m_target_moves, GOAL_DETAILS);

                //Clearing contents of the clearThisMovesEncouragementRelatedData()
                clearThisMovesEncouragementRelatedData();
                mIsPizzaBlockerGoal = false;
                mIsGroceryBagBlockerGoal = false;
                mIsRainbowCakeGoal = false;
                for (int i3 = 0; i3 < m_goalDetails.Count; i3++)
                {
                    if (m_goalDetails[i3].GOAL_TYPE == GoalType.eBlockers)
                    {
                        if (m_goalDetails[i3].SubType == (int)IngredientBlockers.ePizza)
                        {
                            mIsPizzaBlockerGoal = true;
                        }
                        else if (m_goalDetails[i3].SubType == (int)IngredientBlockers.eGroceryBag)
                        {
                            mIsGroceryBagBlockerGoal = true;
                        }
                        else if (m_goalDetails[i3].SubType == (int)IngredientBlockers.eRainbowCake)
                        {
                            mIsRainbowCakeGoal = true;
                        }
                    }
                }
            }
            catch
            {
                RYUtilities.LogText("Remy : Unity Reporting : GamePlayer : SetProperty : CURRENT_LEVEL : NullReferenceException");
            }
        }
    }

    /// <summary>
    /// Gets you the recipe ids for the particular level.
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllRecipesIDsOfCurrentLevel()
    {
        return m_recipsIdForCurrentLevel;
    }

    public void ChangeTotalHitPointsAfterChefUpgrade()
    {
        CURRENT_LEVEL = m_currentLevel;
        RYGameSceneManager.SharedInstance().mEnvtSystem.ChangerecipiesHealthAfterChefUpgrade(m_receipeHealthAfterChefUpgrade);
    }

    #endregion
    public static RYGamePlayer SharedInstance()
    {
        if (m_gamePlayer == null)
        {
            m_gamePlayer = new RYGamePlayer();
            // for moves count randomly generated
            m_gamePlayer.m_remainingMoves = UnityEngine.Random.Range(8,16);
            GameEventManager.Instance.onUpdateRemainingMoves(m_gamePlayer.m_remainingMoves);
            
            GameEventManager.Instance.EventRecipeServed -= m_gamePlayer.recipeCompleted;
            GameEventManager.Instance.EventRecipeServed += m_gamePlayer.recipeCompleted;
        }
        return m_gamePlayer;
    }

    /// <summary>
    /// Gets you the base value of the hit point. this makes sure that the base value 
    /// returned based on the complexity of the recipe selected.
    /// </summary>
    /// <param name="inRecipeIds"></param>
    /// <returns></returns>
    private double GetBaseValueForHitPoint(List<int> inRecipeIds)
    {
        double retVal = 0;
        double inFactor = 0;
        double inComplexityFactor = 0;

        if (inRecipeIds != null)
        {
            foreach (int fct in inRecipeIds)
            {
                RecipeComplexityLevel inComplexityLevel = (RecipeComplexityLevel)System.Convert.ToInt16(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(fct, RecipeParam.eRecipeComplexityLevel));
                inComplexityFactor = RYConfigManager.SharedInstance().GetComplexityRateForLevel(inComplexityLevel);

                inFactor += inComplexityFactor;
            }
        }
        inFactor = (inFactor <= 0 ? 1 : inFactor);

        retVal = ((RYGridConfigManger.Instance().GetTargetHitPoint()) / (inFactor));

        return (retVal);
    }
    
    /// <summary>
    /// Please refer this : http://forum.unity3d.com/threads/c-float-allocation-to-nearest-whole-total-long-int-with-fairness-metric.181885/#post-1223363
    /// This will make sure that integer arrays are assigned to float values properly. and fairly.
    /// </summary>
    /// <param name="percentages"></param>
    /// <returns></returns>
    private int[] DistributeAsIntegers(List<int> inRecipeIds)
    {
        double inFactor = 0;
        List<double> percentages = new List<double>();
        double huh = GetBaseValueForHitPoint(inRecipeIds);
        foreach (int fct in inRecipeIds)
        {
            RecipeComplexityLevel inComplexityLevel = (RecipeComplexityLevel)System.Convert.ToInt16(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(fct, RecipeParam.eRecipeComplexityLevel));
            inFactor = RYConfigManager.SharedInstance().GetComplexityRateForLevel(inComplexityLevel);
            percentages.Add(huh * inFactor);
        }
        int[] distribution = new int[percentages.Count];
        distribution = BresenhamDistribution(percentages.ToArray());
        return distribution;
    }

    /// <summary>
    /// This method will help the list that has single element like 5.but to fill the recipe we need 10.so if we
    /// loop through the items, today ten times 5 be there in the list.so thast is why this method calculates the
    /// goal values by spreading the numbers based on the available elements.
    /// </summary>
    /// <param name="ids"></param>
    /// <param name="inTotal"></param>
    /// <returns></returns>
    private List<int> RoundRobinDistribution(List<int> inIds, Int32 inTotal)
    {
        List<int> retVal = new List<int>(inTotal);
        int index = 0;

        while (inTotal-- > 0)
        {
            int count = inIds[index];
            retVal.Add(count);
            if (++index >= inIds.Count)
            {
                index = 0;    //Start again from zero.
            }
        }
        return (retVal);
    }

    private int[] BresenhamDistribution(double[] percentage)
    {
        int[] retVal = new int[percentage.Length];
        double total = 0.0d;
        int rounded = 0;
        double errorTerm = 0;

        for (int i = 0; i < percentage.Length; ++i)
        {
            total = percentage[i];
            total += errorTerm;
            rounded = (int)UnityEngine.Mathf.RoundToInt((float)total);
            retVal[i] = rounded;
            errorTerm = total - rounded;
        }

        return (retVal);
    }

    /// <summary>
    /// From the current goal details its possible to identify whether the level is just completed.
    /// Howver this should be called only once per level completion. repeatedly calling this method will led to disaster.
    /// </summary>
    /// <returns></returns>
    public Boolean isGoalCleared()
    {
        Boolean retVal = true;
        if (m_goalDetails != null)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                if (m_goalDetails[i].COUNT > 0)
                {
                    retVal = false;
                    break;
                }
            }
        }
        return (retVal);
    }

    private void recipeCompleted(Int32 id)
    {
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            if ((m_goalDetails[i].GOAL_TYPE == GoalType.eRecipe) && (m_goalDetails[i].SubType == id))
            {
                Int32 count = m_goalDetails[i].COUNT;
                if (count > 0)
                {
                    count--;
                    m_goalDetails[i].COUNT = count;
                    mTotalGoalsCompletedForMatchForScore++;
                    break;
                }
            }
        }

        for (int i = 0; i < m_goalDetailsTemp.Count; i++)
        {
            if ((m_goalDetailsTemp[i].GOAL_TYPE == GoalType.eRecipe) && (m_goalDetailsTemp[i].SubType == id))
            {
                Int32 count = m_goalDetailsTemp[i].COUNT;
                if (count > 0)
                {
                    count--;
                    m_goalDetailsTemp[i].COUNT = count;
                    break;
                }
            }
        }
    }

    public GoalDetail getCurrentRecipe()
    {
        GoalDetail retVal = null;
        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            GoalDetail item = m_goalDetails[i];
            if ((item.GOAL_TYPE == GoalType.eRecipe) && (item.COUNT > 0))
            {
                retVal = item;
                break;
            }
        }
        return (retVal);
    }

    public GoalDetailTemp getCurrentRecipeTemp()
    {
        GoalDetailTemp retVal = null;
        for (int i = 0; i < m_goalDetailsTemp.Count; i++)
        {
            GoalDetailTemp item = m_goalDetailsTemp[i];
            if ((item.GOAL_TYPE == GoalType.eRecipe) && (item.COUNT > 0))
            {
                retVal = item;
                break;
            }
        }
        return (retVal);
    }

    /// <summary>
    /// Necessary in a case when chef get evolved. to replace the chef with new ids. role of chef changes upon evolation.
    /// </summary>
    /// <param name="inChefs">chef ids sent.</param>
    /// <param name="overRide">Force chef to chnage.</param>
    /// <returns></returns>
    public List<int> UpdateCurrentLevelChefs(List<int> inChefs, Boolean overRide = false)
    {
        List<int> retVal = new List<int>();
        if (overRide == true)
        {
            mCurrentSelectedChefs = inChefs;
            return mCurrentSelectedChefs;
        }
        //For the first few levels there is going to be tutorial chefs
        List<int> allUnlockedChefs = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(m_currentLevel);
        int tutorialChefId = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(m_currentLevel, 1);
        Boolean hasTutorialChef = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();

        if (inChefs != null)
        {
            for (int j = 0; j < inChefs.Count; j++)
            {
                bool val = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(inChefs[j]);
                if (val == true)
                {
                    retVal.Add(inChefs[j]);
                }
            }
        }
        
        if (hasTutorialChef == true)
        {
            if (allUnlockedChefs != null)
            {
                retVal = allUnlockedChefs;
            }
        }

        if (hasTutorialChef == true)
        {            
            foreach (IngredientsType itr in Enum.GetValues(typeof(IngredientsType)))
            {
                for (int k = 0; k < retVal.Count; k++)
                {
                    int tempInt = -1;
                    IngredientsType ty = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(retVal[k], ChefParam.eIngredientType));
                    if (ty == itr)
                    {
                        tempInt = retVal[k];
                        retVal.ToList().ForEach(delegate (int s) { IngredientsType otherType = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(s, ChefParam.eIngredientType)); if (otherType == ty) { retVal.Remove(s); } });// This is very horrible.here we are trynin to remove all the items with same type so that 1 orgin of the tpe is establish iedentfy badge.
                    }
                    if (tempInt != -1)
                    {
                        retVal.Add(tempInt);
                    }
                }
            }
            
            //It Makes Sure that if the unique chef in the level is unlocked already it has to pick properly on introducing it to the user for the 1st time.
            if (retVal.Contains(tutorialChefId) == false)
            {
                IngredientsType ty = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(tutorialChefId, ChefParam.eIngredientType));
                for (int trr = 0; trr < retVal.Count; trr++)
                {
                    IngredientsType _type = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(retVal[trr], ChefParam.eIngredientType));

                    if (_type == ty)
                    {
                        int index = retVal.IndexOf(retVal[trr]);
                        retVal.RemoveAt(index);
                        retVal.Insert(index, tutorialChefId);
                    }
                }
            }
            
        }
        mCurrentSelectedChefs = retVal;
        return retVal;
    }

    public int TOTAL_MOVES_MADE
    {
        get
        {
            return(m_totalMovesMade);
        }
    }

    public void userMadeAMove(IngredientsType eType, int count)
    {
        m_totalMovesMade += 1;
        m_remainingMoves -= 1;
        GameEventManager.Instance.onUpdateRemainingMoves(m_remainingMoves);
        if (m_levelCompleteShown == false)
        {
            string ok = eType.ToString();
            if (mConnectionsMade.ContainsKey(ok))
            {
                int df = mConnectionsMade[ok];
                df++;
                mConnectionsMade[ok] = df;
            }
            else
            {
                mConnectionsMade.Add(ok, 1);
            }
        }
    }

    public int totalMovesMadeByTheUser()
    {
        return (m_totalMovesMade);
    }

    public void addToTheRemainingMove(int extraMoves)
    {
        m_remainingMoves += extraMoves;
    }

    public void Dispose()
    {
    }

    public void itemGeneratedRemoveFromSequence()
    {
        List<IngredientsType> itemTypes = new List<IngredientsType>();
        for (int i = 1; i <= m_target_moves; i++)
        {
            string moveId = "move_" + i;
            Boolean removed = false;
            if (mItemGenerationSequence != null && mItemGenerationSequence.ContainsKey(moveId) == true)
            {
                itemTypes = (List<IngredientsType>)mItemGenerationSequence[moveId];
                if (itemTypes != null && itemTypes.Count > 0)
                {
                    itemTypes.RemoveAt(0);
                    mItemGenerationSequence[moveId] = itemTypes;
                    removed = true;
                }
            }
            if (removed == true)
            {
                break;
            }
        }
    }

    public List<IngredientsType> getItemTypeToSpawnForThisMoveNew(int movesCount)
    {
        List<IngredientsType> itemTypes = new List<IngredientsType>();
        List<IngredientsType> toRemove;
        for (int i = movesCount; i > 0; i--)
        {
            toRemove = new List<IngredientsType>();
            Boolean found = false;
            string moveId = "move_" + i;
            if (mItemGenerationSequence != null && mItemGenerationSequence.ContainsKey(moveId) == true)
            {
                toRemove = (List<IngredientsType>)mItemGenerationSequence[moveId];
            }
            if (toRemove != null  && toRemove.Count > 0)
            {
                itemTypes.Add(toRemove[0]);
                found = true;
            }
            if (found == true)
            {
                break;
            }
        }
        return itemTypes;
    }

    public int CURRENT_MATCH_LENGTH
    {
        get
        {
            return (m_currentMatchLength);
        }
    }

    public void setCurrentMathLength(int len)
    {
        m_currentMatchLength = len;
    }

    /// <summary>
    /// Sets all the encouraging parameters based on the this turns user habbits.consecutive twice collection
    /// happens only when in last 2 moves he is just collecting some yummis
    /// </summary>
    public void clearThisMovesEncouragementRelatedData()
    {
        if ((m_totalEggsCollectedInThisMove + 
                m_totalItemsCollectedInThisMove +
                    m_totalHiddenCollectedInThisMove + m_totalStarsCollectedInThisMove ) > 0 )
        {
            m_ConsecutiveCollectionTwice += 1;
        }
        else
        {
            m_ConsecutiveCollectionTwice = 0;
        }

        if (mEncouragementTextShownForPrevMove && mEncouragementTextShownAtMove != m_totalMovesMade && mEncouragementTextShownAtMove != (m_totalMovesMade -1))
        {
            mEncouragementTextShownForPrevMove = false;
        }
      
        m_currentMatchLength = 0;
        m_totalNapkinCollectedInThisMove = 0;
        m_totalItemsCollectedInThisMove = 0;
        m_totalStarsCollectedInThisMove = 0;
        m_totalHiddenCollectedInThisMove = 0;
        m_totalWaterSinkCollectedInThisMove = 0;
        m_totalOilSpillCollectedInThisMove = 0;
        m_totalFungusCollectedInThisMove = 0;
        m_totalRatsCollectedInThisMove = 0;
        m_totalCrabsCollectedThisMove = 0;
        m_totalBreakableBlockerCollectedInThisMove = 0;
        m_totalChefBoostersActivatedInThisMove = 0;
        m_totalInGameBoosterUsedInThisMove = 0;
        m_remainingGoalsInPrevMove = totalRemainingGoals();
        mRecipesCompletedInThisTurn = 0;
        m_totalEggsCollectedInThisMove = 0;
        m_totalDummyBlockerCollectedInThisMove = 0;
    }

    /// <summary>
    /// For the algorithm of displaying different encouraging text , we need to clear values related to that each time each move wants to be calculated.
    /// </summary>
    public void clearThisMovesBoosterUsedRelatedData()
    {
        m_totalHorizontalBoosterUsedInThisMove = 0;
        m_totalVerticalBoosterUsedInThisMove = 0;
        m_totalConverterBoosterUsedInThisMove = 0;
        m_totalMovesBoosterUsedInThisMove = 0;
        m_totalBomberBoosterUsedInThisMove = 0;
        m_totalCrossBoosterUsedInThisMove = 0;
        m_totalMultipleIngredientConverterBoosterUsedInThisMove = 0;
        m_totalPestBusterBoosterUsedInThisMove = 0;
        m_totalExtraMatchBoosterUsedInThisMove = 0;
        m_totalDiagonalBoosterUsedInThisMove = 0;
        m_totalMagicalHatBoosterUsedInThisMove = 0;
    }

    public int TOTAL_INGAME_BOOSTER_USED_IN_MOVE
    {
        get 
        { 
            return(m_totalInGameBoosterUsedInThisMove);
        }
    }

    public Boolean isStarOrGingyGettingCollected
    {
        get
        {
            return (m_totalItemsCollectedInThisMove > 0 || m_totalStarsCollectedInThisMove > 0 || m_totalEggsCollectedInThisMove > 0 || m_totalCrabsCollectedThisMove > 0);
        }
    }

    /// <summary>
    /// Encouraging calculation gets to know what is the user habbit and what he synched with so it bes
    /// encouragement
    /// </summary>
    /// <returns></returns>
    public EncouragingCondition getEncouragingCondition()
    {
        EncouragingCondition retVal = EncouragingCondition.eNone;
        if (mRecipesCompletedInThisTurn > 1)
        {
            retVal = EncouragingCondition.eMoreThan1Dish;
        }
        else if ((m_remainingGoalsInPrevMove - totalRemainingGoals()) > 1)
        {
            retVal = EncouragingCondition.eMultipleGoalsInOneMove;
        }
        else if ( (m_totalEggsCollectedInThisMove + 
                     m_totalItemsCollectedInThisMove +
                        m_totalHiddenCollectedInThisMove + 
                            m_totalStarsCollectedInThisMove) > 0 && 
                                m_ConsecutiveCollectionTwice > 0)
        {
            m_ConsecutiveCollectionTwice = -1;
            retVal = EncouragingCondition.eConsecutive2Collection;
        }
        else if (m_totalNapkinCollectedInThisMove > 5)
        {
            retVal = EncouragingCondition.eMoreThan5Napkin;
        }
        else if ( m_totalHiddenCollectedInThisMove > 1 )
        {
            retVal = EncouragingCondition.eMoreThan1HiddenObject;
        }
        else if ( (m_totalEggsCollectedInThisMove > 1) &&
                     ( m_totalHorizontalBoosterUsedInThisMove +
                       m_totalVerticalBoosterUsedInThisMove + 
                       m_totalCrossBoosterUsedInThisMove +
                       m_totalDiagonalBoosterUsedInThisMove + 
                       m_totalBomberBoosterUsedInThisMove) >= 1 )
        {
            retVal = EncouragingCondition.eBoosterMoreThan1Chick;
        }
        else if ( (m_totalWaterSinkCollectedInThisMove + 
                        m_totalWaterSinkCollectedInThisMove + 
                            m_totalFungusCollectedInThisMove + 
                                m_totalOilSpillCollectedInThisMove + 
                                    m_totalRatsCollectedInThisMove + 
                                            m_totalRatsCollectedInThisMove +
                                                m_totalEggsCollectedInThisMove +
                                                    m_totalCrabsCollectedThisMove + 
                                                        m_totalDummyBlockerCollectedInThisMove) > 1 &&
                    (m_totalHorizontalBoosterUsedInThisMove +
                       m_totalVerticalBoosterUsedInThisMove +
                       m_totalCrossBoosterUsedInThisMove +
                       m_totalDiagonalBoosterUsedInThisMove +
                       m_totalBomberBoosterUsedInThisMove) >= 1)
        {
            retVal = EncouragingCondition.eMoreThan1BlockerWithBooster;
        }
        else if ( (m_totalEggsCollectedInThisMove > 1) )
        {
            retVal = EncouragingCondition.eMoreThan1Chicken;
        }
        else if (m_totalItemsCollectedInThisMove > 1)
        {
            retVal = EncouragingCondition.eMoreThan1Yummies;
        }
        else if (m_totalStarsCollectedInThisMove > 1)
        {
            retVal = EncouragingCondition.eMultipleStars;
        }
        else if ( m_totalCrabsCollectedThisMove > 1 )
        {
            retVal = EncouragingCondition.eMoreThan1Crab;
        }
        else if ((m_totalWaterSinkCollectedInThisMove+ 
                    m_totalBreakableBlockerCollectedInThisMove) > 3)
        {
            retVal = EncouragingCondition.eRemoveMoreThan3Blockers;
        }
        else if (m_totalChefBoostersActivatedInThisMove > 1)
        {
            retVal = EncouragingCondition.eMoreThan1ChefBoosters;
        }
        return retVal;
    }

	/// <summary>
	/// This is to track the total yummies green, while we spawn extra items to the grid.
    /// based on this, we find out does the level has yummy goal. if not we clear the space.
	/// </summary>
	public int TOTAL_ITEMS_EXIST_REMAINING_IN_GOAL
	{
		get
		{
			List<IngredientsType> cands= new List<IngredientsType>();
			for (int i = 0; i < m_goalDetails.Count; i++)
			{
				GoalDetail item = m_goalDetails[i];
				if (item.GOAL_TYPE == GoalType.eIngredient)
				{
					IngredientsType subType = (IngredientsType)item.SubType;
					if (kItemTypesIngredients.Contains(subType))
					{
						for (int j = 0; j < item.COUNT; j++)
						{
							cands.Add(subType);
						}
					}
				}
			}
		    return cands.Count;
		}
	}

    /// <summary>
    /// Candies can be spawned when they are there in the goal.
    /// </summary>
    /// <returns></returns>
    public IngredientsType candyTypeToSpawnNext()
    {
        IngredientsType retVal=IngredientsType.eNone;
        List<IngredientsType> cands = new List<IngredientsType>();
        List<IngredientsType> availableCandy = new List<IngredientsType>();
        int req = 0;

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            GoalDetail item = m_goalDetails[i];
            if (item.GOAL_TYPE == GoalType.eBlockers)
            {
                IngredientBlockers subType = (IngredientBlockers)item.SubType;
                if (subType == IngredientBlockers.eCandyBasket)
                {
                    req += item.COUNT;
                }
            }
        }

        RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] cel = grid.CELL_HOLDER;
        for (int i = 0; i < grid.TOTAL_ROWS; i++)
        {
            for (int j = 0; j < grid.TOTAL_COLUMNS; j++)
            {
                Boolean isCandies = IsCandyTypeIngredient(cel[i, j].CELL_INDEX);
                if (isCandies)
                {
                    availableCandy.Add(cel[i, j].CELL_INDEX);
                }
            }
        }

        if (availableCandy.Count >= req)
        {
            retVal = IngredientsType.eNone;
        }
        else
        {
            retVal = IngredientsType.eCandy;
        }
        return retVal;
    }

    /// <summary>
    /// tomato and strawberry are the ones.
    /// </summary>
    /// <returns></returns>
    public IngredientsType itemTypeToSpawnNext()
    {
        IngredientsType retVal = IngredientsType.eNone;
        List<IngredientsType> req = new List<IngredientsType>();
        List<IngredientsType> availableItem = new List<IngredientsType>();

        for (int i = 0; i < m_goalDetails.Count; i++)
        {
            GoalDetail item = m_goalDetails[i];
            if (item.GOAL_TYPE == GoalType.eIngredient)
            {
                IngredientsType subType = (IngredientsType)item.SubType;
                if (kItemTypesIngredients.Contains(subType))
                {
                    for (int j = 0; j < item.COUNT; j++)
                    {
                        req.Add(subType);
                    }
                }
            }
        }

        RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] cel = grid.CELL_HOLDER;
        for (int i = 0; i < grid.TOTAL_ROWS; i++)
        {
            for (int j = 0; j < grid.TOTAL_COLUMNS; j++)
            {
                if (kItemTypesIngredients.Contains(cel[i, j].CELL_INDEX))
                {
                    availableItem.Add(cel[i, j].CELL_INDEX);
                }
            }
        }

        for (int i = 0; i < availableItem.Count; i++)
        {
            if (req.Contains(availableItem[i]))
            {
                req.Remove(availableItem[i]);
            }
        }
        IngredientsType curFrequentIngredient = IngredientsType.eNone;
        if (availableItem.Count == 0)
        {
            int maxValue = Int32.MinValue;
            for (int j = 0; j < kItemTypesIngredients.Count; j++)
            {
                int count = req.FindAll(type => type == kItemTypesIngredients[j]).Count;
                if (count > maxValue && count > 0)
                {
                    maxValue = count;
                    curFrequentIngredient = kItemTypesIngredients[j];
                }
            }
        }
        if (curFrequentIngredient != IngredientsType.eNone)
        {
            retVal = curFrequentIngredient;
        }
        else
        {
            Boolean foundUnavailable = false;
            for (int i = 0; i < req.Count; i++)
            {
                if (availableItem.Contains(req[i]) == false)
                {
                    foundUnavailable = true;
                    retVal = req[i];
                    break;
                }
            }
            if (foundUnavailable == false && req.Count > 0)
            {
                retVal = req[0];
            }
        }
        return retVal;
    }

    /**
	* Adds to the list when an ingredient is collected so that we can use the same position again.
	**/
    private List<Vector3> m_availablePositionForCollection;

    public void addToAvailablePosition(Vector3 pos)
    {
        if (m_availablePositionForCollection != null && m_availablePositionForCollection.Contains(pos) == false)
        {
            m_availablePositionForCollection.Add(pos);
        }
    }

    public int TOTAL_VACANT_PLACE_FOR_COLLECTION
    {
        get
        {
            if (m_availablePositionForCollection == null)
            {
                return (3);
            }
            return (m_availablePositionForCollection.Count);
        }
    }

    public Vector3 getAvailablePositionForCollection()
    {
        Vector3 collectionPosition;

        collectionPosition = new Vector3(0, -1.5f, 0.0f);

        if (m_availablePositionForCollection == null)
        {
            float worldScreenHeight = 2f * Camera.main.orthographicSize;
            float worldScreenWidth = worldScreenHeight * Camera.main.aspect;
            float positionFactor1 = worldScreenWidth / 3.0f;

            m_availablePositionForCollection = new List<Vector3>();

            m_availablePositionForCollection.Add(new Vector3(0, -1.5f, 0.0f));
            m_availablePositionForCollection.Add(new Vector3(0, 0.4f, 0.0f));
            m_availablePositionForCollection.Add(new Vector3(0, -3.2f, 0.0f));

            collectionPosition = m_availablePositionForCollection[0];
            m_availablePositionForCollection.RemoveAt(0);
        }
        else if (m_availablePositionForCollection.Count > 0)
        {
            if(m_availablePositionForCollection.Count == 3)
            {
                int indexOfPos = m_availablePositionForCollection.IndexOf(collectionPosition);
                if(indexOfPos != -1)
                {
                    collectionPosition = m_availablePositionForCollection[indexOfPos];
                    m_availablePositionForCollection.RemoveAt(indexOfPos);
                }
            }
            else
            {
                collectionPosition = m_availablePositionForCollection[0];
                m_availablePositionForCollection.RemoveAt(0);
            }
        }

        return (collectionPosition);
    }

    public Vector3 getMidPositionForItem(float totalScreenWidth, int totalItems, int currentItemIndex)
    {
        Vector3 collectionPosition = new Vector3(0, -1.5f, 0);
        float positionFactor1 = totalScreenWidth / 4.0f;

        switch (totalItems)
        {
            case 2:
                switch (currentItemIndex)
                {
                    case 0:
                        collectionPosition = new Vector3((-1) * (positionFactor1), -1.5f, 0.0f);
                        break;
                    case 1:
                        collectionPosition = new Vector3(positionFactor1, -1.5f, 0.0f);
                        break;
                }
                break;
            case 3:
                switch (currentItemIndex)
                {
                    case 0:
                        collectionPosition = new Vector3((-1) * (positionFactor1), -1.5f, 0.0f);
                        break;
                    case 1:
                        collectionPosition = new Vector3(0, -1.5f, 0.0f);
                        break;
                    case 2:
                        collectionPosition = new Vector3(positionFactor1, -1.5f, 0.0f);
                        break;
                }
                break;
            default:
                collectionPosition = new Vector3(0, -1.5f, 0.0f);
                break;
        }
        return (collectionPosition);
    }

    private Boolean isIngredientTypeExistInGoal(IngredientsType type)
    {
        Boolean retVal = false;
        if (m_goalDetails != null)
        {
            for (int i = 0; i < m_goalDetails.Count; i++)
            {
                GoalDetail item = m_goalDetails[i];
                if ((item.GOAL_TYPE == GoalType.eIngredient) && ((int)type == item.SubType))
                {
                    retVal = true;
                    break;
                }
            }
        }
        return retVal;
    }

    public Boolean IsBlockerTypeExistInGoal(IngredientBlockers type)
    {
        Boolean retVal = false;
        if (m_intialGoalDetails != null)
        {
            for (int i = 0; i < m_intialGoalDetails.Count; i++)
            {
                GoalDetail item = m_intialGoalDetails[i];
                if ((item.GOAL_TYPE == GoalType.eBlockers) && ((int)type == item.SubType))
                {
                    retVal = true;
                    break;
                }
            }
        }
        return retVal;
    }

	private int mMatchOfLength4to6;
	private int mMatchOfLengthAbove6;

	public int TotalMatchesOfLength3
	{
		get
		{
			return (mMatchOfLength3);
		}
	}
	
	public int TotalMatchesOfLength4to6
	{
		get
		{
			return (mMatchOfLength4to6);
		}
	}
	
	public int TotalMatchesOfLengthAbove6
	{
		get
		{
			return (mMatchOfLengthAbove6);
		}
	}

    public void UpdateScoreForGoalComplete()
    {
        m_currentScore += mScoreSys.GetScoreForGoalCompletetion(mTotalGoalsCompletedForMatchForScore);
        mTotalGoalsCompletedForMatchForScore = 0;
    }

    public void updateScoreForMatch(List<RYCell> inMatch)
    {
        if (inMatch != null && inMatch.Count > 2)
        {
            Boolean foundBooster = false;
            for (int i = 0; i < inMatch.Count; i++)
            {
                if (inMatch[i].CELL_BOOSTER_DATA != null && inMatch[i].CELL_BOOSTER_DATA.m_boosterIndex != 0)
                {
                    foundBooster = true;
                    break;
                }
            }

            if (foundBooster == false)
            {
                m_currentScore += mScoreSys.GetScoreForMatchLength(inMatch.Count);
            }
        }
    }

    public void updateScoreForRemaingMoves()
    {
        updateScoreAtEndOfTheLevel();
        m_extraMoveScore = REMAINING_MOVES * mScoreSys.MovesLeftScore;
        m_currentScore += m_extraMoveScore;
    }

    public void updateScoreAtEndOfTheLevel()
    {
        m_extraLevelEndScore = mScoreSys.GetScoreForBlockerDestruction(mTotalBlockerDestroyedForScore);
        m_currentScore += m_extraLevelEndScore;
        UpdateScoreForGoalComplete();
    }

    public void updateScoreForSkipLevel()
    {
        if (RYGridConfigManger.Instance().CanUseLevelDefinedBadgeSystem() == true)
        {
            m_currentScore = RYGridConfigManger.Instance().getBadgeScores(3);
        }
        else
        {
            m_currentScore = mScoreSys.GetBadgeScoreFor(3, m_target_moves);
        }
    }

    public void updateScoreForBooster(IngredientsType type, IngredientBoosters booster)
    {
        if (booster == IngredientBoosters.eIngredientRotator)
        {
            return;
        }
        RYChefAnimation curChef = null;
        curChef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(type);
        int chefEvolveLevel = 1;

        if (curChef != null)
        {
            chefEvolveLevel = curChef.EVOLVE_LEVEL;
        }

		m_currentScore += Mathf.CeilToInt(mScoreSys.GetChefMultiplier(chefEvolveLevel) * mScoreSys.GetScoreForMatchLength(CURRENT_MATCH_LENGTH != 0 ? CURRENT_MATCH_LENGTH : 3));
    }

    public void updateScoreForInGameBooster(VirtualPurchaseItems booster)
    {
        m_currentScore += mScoreSys.GetScoreForBooster(booster);
    }

    public void UpdateMusselsCount()
    {
        mOpenedMuseedls++;
        GameEventManager.Instance.OnEventBlockerItemCollected(IngredientBlockers.eMussels);
    }

    public int GetIndivisualBoosterRangeForElfBag(IngredientBoosters inBlocker, Int32 inRange)
    {
        int retVal = 1;
        if (inBlocker == IngredientBoosters.eElfBooster)
        {
            switch (inRange)
            {
                case 1:
                case 2:
                case 3:
                    retVal = 1;
                    break;
                case 4:
                    retVal = 2;
                    break;
                case 5:
                    retVal = 3;
                    break;
            }
        }
        return (retVal);
    }
    #endregion
}
