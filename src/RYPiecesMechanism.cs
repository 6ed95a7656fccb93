/*
 * Keeps pools of reusable board pieces and effects, one list per kind, each filled from a
 * serialized prefab. Most getAvailable methods return the first pooled entry whose isAvailable()
 * is true. When none is, they clone the prefab, append the clone and parent the result under the
 * current grid's transform, so a pool only grows while it is in use. poolAllPieces prewarms a
 * subset of these pools, using the player's goal details to pick the goal-specific pieces.
 * clearPool drops list references so later requests start new lists. A separate generic path,
 * GetAvailableAnimation, picks templates by runtime type and tracks its clones by their IsInUse
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, its prefab references and pool lists come from the inspector. Pooled
/// instances are separate scene objects, and no method in this class destroys or deactivates them.
/// </summary>
public class RYPiecesMechanism : MonoBehaviour
{
    /// <summary>
    /// Template for the per-cell blast effect. Unlike most prefabs here, getCellBlastEffect clones
    /// it on every call, and the clone is never added to a list.
    /// </summary>
    [SerializeField]
    private RYEachCellblastEffect mEachCellBlastEffect;

    [SerializeField]
    private RYSpiralEffect m_SpiralEffectPrefab;

    /// <summary>
    /// Public ingredient template. Both the prewarm loop in poolAllPieces and
    /// getAvailableIngridientPiece clone it into m_PiecesList.
    /// </summary>
    public RYIngridientPiece m_PiecesPrefab;

    [SerializeField]
    RY3MovesPiece m_3MovesPiecesPrefab;

    [SerializeField]
    RYConnection m_dotConnectionPrefab;

    [SerializeField]
    RYFireBlast mFireBlastPrefab;

    [SerializeField]
    private RYHudEffect m_hudEffectPrefab;

    [SerializeField]
    private RYIceCubeEffect m_iceCubeEffectPrefab;

    [SerializeField]
    private RYCharcoalPiece m_charcoalPrefab;

    [SerializeField]
    private RYIngredientSeed m_ingredientSeedPrefab;

    [SerializeField]
    private RYIngredientCutPieces m_cutIngredientPiecePrefab;

    [SerializeField]
    private RYBoosterParticle m_boosterParticlePrefab;

    [SerializeField]
    private RYDustEffect m_dustEffectPrefab;

    [SerializeField]
    private RYBlockerPieces m_blockerPaticlePrefab;

    [SerializeField]
    private RYSplashesNew m_splashNewPrefab;

    [SerializeField]
    private RYTextEffect m_EffectTextPrefab;

    [SerializeField]
    private RYSubBoosterObjects m_subBoosterPrefab;

    [SerializeField]
    private RYFlashEffectPiece m_FlashEffectPrefab;

    [SerializeField]
    private RYMultipleIngredientBoosterEffect m_MultipleBoosterConverterEffectPrefab;

    [SerializeField]
    RYSpatula p_SpatulaPrefab;

    [SerializeField]
    RYMagicWand p_MagicWandPrefab;

    [SerializeField]
    RYBroomStick p_BroomStickPrefab;

    [SerializeField]
    private RYItemCollection p_itemPiecePrefab;

    [SerializeField]
    private RYPumpkinCollection p_pumpkinPiecePrefab;

    [SerializeField]
    private RYCupCakeCollection p_itemCupCakePrefab;

    [SerializeField]
    private RYBunnyCarotCollection p_BunnyCarrot;

    [SerializeField]
    private RYBasketCollection p_basketPrefab;

    [SerializeField]
    private RYCandyCollection p_candyPrefab;

    [SerializeField]
    private RYIcingFlowerCollection p_IcingFlowerPrefab;

    [SerializeField]
    private RYGenericGoalCollection p_GenericPrefab;

    [SerializeField]
    private RYChickeEggCollection p_chickenEggPrefab;

    [SerializeField]
    private RYPopperItemFall p_popperItemFallPrefab;

    /// <summary>
    /// Color bomb lines and swapper lines share the RYColorBombLine type but have different prefabs
    /// and separate lists. A swapper request never returns a pooled color bomb line, and a color
    /// bomb request never returns a swapper line.
    /// </summary>
    [SerializeField]
    private RYColorBombLine m_ColorBombPrefab;

    /// <summary>
    /// Template used only by getAvailableSwapperLine. Its clones go to m_SwapperLineList, never to
    /// m_ColorBombLineList.
    /// </summary>
    [SerializeField]
    private RYColorBombLine p_SwapperPrefab;

    [SerializeField]
	private RYStarPiece m_StarPiecesPrefab;

    [SerializeField]
    private RYStarCollection m_StarCollectionPrefab;

    [SerializeField]
    private RYPizzaPiece m_PizzaPiecePrefab;

    [SerializeField]
    private RYRainboCakePiece m_RainbowPiecePrefab;

    [SerializeField]
    private RYGroceryBagCollection m_GroceryBagPrefab;

    [SerializeField]
    private RYComboMultiplierPiece m_ComboMultiplierPrefab;

    [SerializeField]
    private RYScoreAnimation m_ScoreAnimationPrefab;


    /// <summary>
    /// Template for getAvailableRewardPiece, which clones it on every call. The clone is not added
    /// to m_rewardsPiecesList or to any other list here.
    /// </summary>
    [SerializeField]
    private RYLevelCompleteReward m_RewardPiecePrefab;

    [SerializeField]
    RYPestBusterParticle m_PestBusterParticlePrefab;

    [SerializeField]
    RYPestBusterCenterParticle m_PestBusterCenterParticlePrefab;
    
    [SerializeField]
    RYCandyTrail m_CandyTrailPrefab;

    /// <summary>
    /// Text effect pool. poolAllPieces appends one entry per call, and getAvailableTextEffect adds
    /// an entry only when the list is null, so those are the only two ways it grows.
    /// </summary>
    [SerializeField]
    List<RYTextEffect> m_textEffectList;

    /// <summary>
    /// Declared null, but as a serialized list Unity may provide it empty instead. Every getter
    /// treats an empty list like a list with no available entry, and clones a new instance.
    /// </summary>
    [SerializeField] 
    private List<RYIngredientCutPieces> m_ingredientCutPiecesList = null;

    /// <summary>
    /// clearPool does not reset this list, so ice cube effects created before a reset are still
    /// scanned and reused afterwards.
    /// </summary>
    [SerializeField]
    List<RYIceCubeEffect> m_iceCubeEffectList = null;

    [SerializeField]
    List<RYHudEffect> m_hudEffectList = null;

    /// <summary>
    /// Left untouched by clearPool like the ice cube pool, so charcoal pieces persist across resets
    /// and are reused.
    /// </summary>
    [SerializeField]
    List<RYCharcoalPiece> m_charcoalList = null;

    /// <summary>
    /// Seed pool, also kept across clearPool. It is filled only on demand by
    /// getAvailableIngredientSeed, never by poolAllPieces.
    /// </summary>
    [SerializeField]
    List<RYIngredientSeed> m_ingredientSeedList = null;

    [SerializeField]
    List<RYBoosterParticle> m_boosterParticleList = null;

    [SerializeField]
    List<RYDustEffect> m_DustEffectList = null;

    /// <summary>
    /// Dot connections are created only on demand. clearPool resets this list, so the first request
    /// after a reset clones a new connection.
    /// </summary>
    [SerializeField]
    List<RYConnection> m_dotConnectionList;

    //to hold all generated pieces in pool for reuse
    [SerializeField]
    private List<RYIngridientPiece> m_PiecesList;

    [SerializeField]
    List<RYSpiralEffect> m_SpiralEffectList;

    [SerializeField]
    List<RY3MovesPiece> m_3MovesPiecesList;

    [SerializeField]
    List<RYFireBlast> m_blastPiecesList;

    [SerializeField]
    List<RYBlockerPieces> m_blockerPiecesList;

    [SerializeField]
    List<RYSplashesNew> m_SplashesNewList;

    [SerializeField]
    List<RYSubBoosterObjects> m_subBoosterObjectList;

    [SerializeField]
    List<RYFlashEffectPiece> m_FlashPiecesList;

    [SerializeField]
    List<RYMultipleIngredientBoosterEffect> m_MultipleIngredientConverterBoosterEffectList = null;

    [SerializeField]
    List<RYBroomStick> m_BroomSticksList;

    [SerializeField]
    List<RYSpatula> m_spatulaList;

    [SerializeField]
    List<RYMagicWand> m_MagicWandList;

    [SerializeField]
    List<RYItemCollection> m_itemPiecesList;

    /// <summary>
    /// Wobbly jelly pool. It is not reset by clearPool and not prewarmed, so it holds every jelly
    /// collection requested over this object's life that could not be served by reuse.
    /// </summary>
    [SerializeField]
    List<RYWobblyJellyCollection> m_wobblyJellyList;

    /// <summary>
    /// Pumpkin pool, not reset by clearPool. Entries from earlier levels remain candidates for
    /// reuse.
    /// </summary>
    [SerializeField]
    List<RYPumpkinCollection> m_pumpkinPiecesList;

    [SerializeField]
    List<RYCupCakeCollection> m_cupCakeList;

    [SerializeField]
    List<RYBasketCollection> m_basketList;

    [SerializeField]
    List<RYCandyCollection> m_candyList;

    [SerializeField]
    List<RYChickeEggCollection> m_chickenEggList;

    [SerializeField]
    List<RYGenericGoalCollection> m_genericCollectionList;

    [SerializeField]
    List<RYIcingFlowerCollection> mIcingFlowerList;

    [SerializeField]
    List<RYPopperItemFall> m_popperItemList;

    [SerializeField]
    List<RYColorBombLine> m_ColorBombLineList;

    /// <summary>
    /// Candy trail pool. clearPool leaves it as is, so its size only ever increases.
    /// </summary>
    [SerializeField]
    List<RYCandyTrail> m_CandyTrailList;

    [SerializeField]
    List<RYColorBombLine> m_SwapperLineList;

    [SerializeField]
	List<RYStarPiece> m_StarPiecesList;

    [SerializeField]
    List<RYComboMultiplierPiece> m_ComboMultiplierList;

    [SerializeField]
    List<RYPizzaPiece> m_PizzaPiecesList;

    [SerializeField]
    List<RYRainboCakePiece> m_RainbowCakePiecesList;

    [SerializeField]
    List<RYGroceryBagCollection> m_GroceryBagList;

    /// <summary>
    /// Pest buster particles, kept across clearPool together with the center particle list below.
    /// </summary>
    [SerializeField]
    List<RYPestBusterParticle> m_PestBusterList;

    [SerializeField]
    List<RYPestBusterCenterParticle> m_PestBusterCenterList;

    [SerializeField]
    List<RYScoreAnimation> m_ScoreAnimationList;

    [SerializeField]
    List<RYLevelCompleteReward> m_rewardsPiecesList;

    [SerializeField]
    List<RYStarCollection> m_StarCollectionList;

    /// <summary>
    /// Bunny carrot pool. Like the pest buster pools, it is kept when clearPool runs.
    /// </summary>
    [SerializeField]
    List<RYBunnyCarotCollection> m_BunnyCarrotCollection;

    /// <summary>
    /// Template for getAvailableWobblyJellyCollection. It is stored apart from
    /// m_collectionPrefabList, so GetAvailableAnimation cannot find it unless it is also listed
    /// there.
    /// </summary>
    [SerializeField] private RYWobblyJellyCollection p_WobblyJellyPrefab;
    
    /// <summary>
    /// Templates searched by runtime type in GetAvailableAnimationPrefab. The first entry that
    /// casts to the requested type wins, so a second template of the same type is never picked.
    /// </summary>
    [SerializeField] private List<RYCollectionBaseClass> m_collectionPrefabList = null;

    /// <summary>
    /// Clones created by GetAvailableAnimation, stored as their RYCollectionBaseClass component.
    /// Reuse here depends on IsInUse rather than isAvailable().
    /// </summary>
    [SerializeField] private List<RYCollectionBaseClass> m_allAniationList = null;
    
    /// <summary>
    /// Sets pool lists to null so the next getter call builds a new list and clones a fresh
    /// instance. Objects already created are not destroyed or deactivated; they just stop being
    /// reachable through this class. Some lists are not assigned here and keep their entries: ice
    /// cube, charcoal, seed, pumpkin, basket, candy, icing flower, wobbly jelly, bunny carrot,
    /// candy trail and both pest buster pools. m_collectionPrefabList also survives, so
    /// GetAvailableAnimation can still clone templates after a reset.
    /// </summary>
    public void clearPool()
    {
        m_PiecesList = null;
        m_SpiralEffectList = null;
        m_blastPiecesList = null;
        m_3MovesPiecesList = null;
        m_SplashesNewList = null;
        m_textEffectList = null;
        m_FlashPiecesList = null;
        m_BroomSticksList = null;
        m_spatulaList = null;
        m_MagicWandList = null;
        m_itemPiecesList = null;
        m_cupCakeList = null;
        m_chickenEggList = null;
        m_popperItemList = null;
        m_ColorBombLineList = null;
        m_SwapperLineList = null;
        m_StarPiecesList = null;
        m_StarCollectionList = null;
        m_ComboMultiplierList = null;
        m_ScoreAnimationList = null;
        m_rewardsPiecesList = null;
        m_subBoosterObjectList = null;
        m_MultipleIngredientConverterBoosterEffectList = null;
        m_hudEffectList = null;
        m_boosterParticleList = null;
        m_DustEffectList = null;
        m_blockerPiecesList = null;
        m_dotConnectionList = null;
        m_ingredientCutPiecesList = null;
        m_RainbowCakePiecesList = null;
        m_PizzaPiecesList = null;
        m_GroceryBagList = null;
        m_genericCollectionList = null;
        // Nulling the animation clone list makes GetAvailableAnimation clone anew on its next
        // call, because the scan is skipped for a null list.
        m_allAniationList = null;
    }

	/// <summary>
	/// Returns an ingredient piece skinned for the given cell: the first pooled piece reporting
	/// isAvailable(), or else a new clone appended to m_PiecesList. Example: three prewarmed pieces
	/// with only the second available; the loop stops at index 1 and nothing is cloned. With all
	/// three unavailable, a fourth piece is cloned and the list has four entries.
	/// </summary>
	public RYIngridientPiece getAvailableIngridientPiece(RYCell cell)
    {
        RYIngridientPiece selectedPiece = null;

		// A null list means nothing has been pooled since start or since clearPool. The scan is
		// skipped, and the single new piece is used without an isAvailable() check.
		if (m_PiecesList != null)
		{
           
			// The first match wins, so lower indices are reused before later ones; list order is
			// the reuse priority.
			for (int i = 0; i < m_PiecesList.Count; i++)
			{
               
				if (m_PiecesList[i].isAvailable())
				{
					selectedPiece = m_PiecesList[i];

                    break;
				}
			}
		}
		else
		{
			// The list is created before the first clone so that the clone has a place to be
			// tracked. The later null check then sees a selected piece and adds no second clone.
			m_PiecesList = new List<RYIngridientPiece>();

 			RYIngridientPiece piece = MonoBehaviour.Instantiate(m_PiecesPrefab) as RYIngridientPiece;
            m_PiecesList.Add(piece);

			selectedPiece = piece;

		}

		// Reached when the list existed but had no available piece, including an empty list. The
		// pool grows by exactly one per such call.
		if (selectedPiece == null)
		{
			RYIngridientPiece piece = MonoBehaviour.Instantiate(m_PiecesPrefab) as RYIngridientPiece;
            m_PiecesList.Add(piece);

			selectedPiece = piece;
		}

        // changeSkin runs on every return, reused or new, always with the caller's cell.
        selectedPiece.changeSkin(cell);
        // Re-parenting happens on each call, which also moves a reused piece back under the grid.
        // It throws if the scene manager, its grid manager or the current grid is missing.
        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

	/// <summary>
	/// Same reuse-or-clone rule for spiral effects, without skinning. poolAllPieces does not
	/// prewarm spirals, so the first request after start or clearPool clones one.
	/// </summary>
	public RYSpiralEffect getAvailableSpiralEffect()
	{
		RYSpiralEffect selectedPiece = null;

		if (m_SpiralEffectList != null)
		{

			for (int i = 0; i < m_SpiralEffectList.Count; i++)
			{

				if (m_SpiralEffectList[i].isAvailable())
				{
					selectedPiece = m_SpiralEffectList[i];

					break;
				}
			}
		}
		else
		{
			m_SpiralEffectList = new List<RYSpiralEffect>();

			RYSpiralEffect piece = MonoBehaviour.Instantiate(m_SpiralEffectPrefab) as RYSpiralEffect;
			m_SpiralEffectList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYSpiralEffect piece = MonoBehaviour.Instantiate(m_SpiralEffectPrefab) as RYSpiralEffect;
			m_SpiralEffectList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

    /// <summary>
    /// Returns true when any goal in the list has both the given GOAL_TYPE and SubType. The subtype
    /// is compared as an int, so callers cast their enum values. An empty list yields false, and a
    /// null list throws at goals.Count. Example: goals [(eBlockers, 5), (eIngredient, 3)] with type
    /// eIngredient and subtype 3 match at index 1.
    /// </summary>
    private bool IsExistInGoal(List<GoalDetail> goals, Almevia.GoalType type, int subtype)
    {
        bool IsExisting = false;
		for (int i = 0; i < goals.Count; i++)
		{
			// Both fields must match. A goal with the right type but another subtype does not
			// count, so (eBlockers, 5) never satisfies a query for (eBlockers, 2).
			if (goals[i].GOAL_TYPE == type && goals[i].SubType == subtype)
			{
				IsExisting = true;
				break;
			}
		}
        return IsExisting;
    }

	/// <summary>
	/// Creates a new blast effect on every call and returns it parented under the current grid.
	/// This class neither keeps nor reuses it.
	/// </summary>
	public RYEachCellblastEffect getCellBlastEffect()
	{
		RYEachCellblastEffect rYEachCellblastEffect = MonoBehaviour.Instantiate(mEachCellBlastEffect);
		rYEachCellblastEffect.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
		return rYEachCellblastEffect;
	}

	/// <summary>
	/// Prewarms pools for the coming level. It needs the current grid, the player's GOAL_DETAILS
	/// and the current level ingredient set to be in place. Plain loops add fixed counts per call:
	/// up to ten cut pieces, five splashes, three ingredient pieces, one 3-moves piece and one text
	/// effect. Each getter call adds at most one instance, and only when its pool has nothing
	/// available. Calling it twice without clearPool therefore appends the fixed counts a second
	/// time.
	/// </summary>
	public void poolAllPieces()
    {
		//Generate 10 pool pieces

		for (int i = 0; i < 10; i++)
		{
			// The list is created on the first pass even when the prefab is not assigned. In that
			// case the ten passes add nothing and the list stays empty.
			if (m_ingredientCutPiecesList == null)
			{
				m_ingredientCutPiecesList = new List<RYIngredientCutPieces>();
			}

			// With no cut-piece prefab set, the loop produces no instances instead of failing
			// here.
			if (m_cutIngredientPiecePrefab != null)
			{
                RYIngredientCutPieces piece = MonoBehaviour.Instantiate(m_cutIngredientPiecePrefab) as RYIngredientCutPieces;
				// Each cut piece is parented under the current grid when created, so all of them
				// already sit under the grid before they are requested.
				piece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
                m_ingredientCutPiecesList.Add(piece);

			}
		}

        // Skeleton data is requested for the five ingredient categories using the current level's
        // ingredient set. Nothing from these calls is stored in this class; only their effect
        // inside RYCellDisplayManager matters.
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eFruits, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eVeggies, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eMeat, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eMilkProducts, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eSpices, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

		// Five splashes are appended to whatever the list already holds. If the list is null, it
		// is created on the first pass.
		for (int i = 0; i < 5; i++)
		{
            if (m_SplashesNewList == null)
            {
                m_SplashesNewList = new List<RYSplashesNew>();
            }

            // Splashes are cloned directly here, not through getAvailableSplashesNewPiece, so no
            // isAvailable() check can stop the count from being exactly five.
            RYSplashesNew piece = MonoBehaviour.Instantiate(m_splashNewPrefab) as RYSplashesNew;

            piece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_SplashesNewList.Add(piece);
		}

        // Goes through the getter, so a blocker piece is cloned only when the pool has none
        // available. The return value is dropped and the piece simply stays in the pool.
        getAvailableBlockerPiece();
        // chicken egg
        if (IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, (int)Almevia.Blockers_Type.eObstacleEgg))
        {
            // Only levels whose goals include the egg blocker get a chicken egg prewarmed. Other
            // levels clone one on first request.
            getAvailableChickenEgg();
        }
        
        // Three blocker subtypes share the generic goal collection, so one instance is prewarmed
        // when at least one of them is a goal. It is still one instance when two or three of them
        // are goals.
        if (IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, (int)Almevia.Blockers_Type.eNeon) ||
            IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, (int)Almevia.Blockers_Type.eRad) ||
            IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, (int)Almevia.Blockers_Type.eSantaHat))
        {
            getAvailableGenericCollection();
        }
        // Walks the player's ingredient item types and prewarms a single item piece at the first
        // one that appears as an ingredient goal. The break keeps it to one piece even when
        // several types are goals. Example: item types [A, B, C] with B and C as goals adds one
        // piece at i = 1 and stops.
        for (int i = 0; i < RYGamePlayer.SharedInstance().kItemTypesIngredients.Count; i++)
        {
            if (IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eIngredient, (int)RYGamePlayer.SharedInstance().kItemTypesIngredients[i]))
            {
                getAvailableItemPiece();
                break;
            }
        }

        // The booster fall object and the score animation each get one pooled entry, unless an
        // available one already exists.
        getAvailableBoosterFallObject();
        getAvailableScoreAnimationPieces();
        //Generate 3 pool pieces
        for(int i=0;i<3;i++) {
            // Three ingredient pieces are cloned straight from the prefab without changeSkin. They
            // get a skin only when getAvailableIngridientPiece returns one of them.
            if(m_PiecesList == null) {
                 m_PiecesList = new List<RYIngridientPiece>();
            }

            RYIngridientPiece piece = MonoBehaviour.Instantiate(m_PiecesPrefab) as RYIngridientPiece;

            piece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_PiecesList.Add(piece);
        }
        
        // Rewards are not pooled, so each poolAllPieces call creates one new reward object under
        // the grid.
        RYLevelCompleteReward pieceReward = getAvailableRewardPiece();
		
        // The loop runs exactly once, adding a single 3-moves piece per call.
        for (int i = 0; i < 1; i++)
		{
			if (m_3MovesPiecesList == null)
			{
				m_3MovesPiecesList = new List<RY3MovesPiece>();
			}

			RY3MovesPiece piece = MonoBehaviour.Instantiate(m_3MovesPiecesPrefab) as RY3MovesPiece;

			piece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_3MovesPiecesList.Add(piece);

		}


		// Apart from the first entry getAvailableTextEffect creates for a null list, this is the
		// only place that adds text effects. Repeated prewarming is what lets that pool hold more
		// than one.
		if (m_textEffectList == null)
        {
			m_textEffectList = new List<RYTextEffect>();
        }


        RYTextEffect textEffectPiece = MonoBehaviour.Instantiate(m_EffectTextPrefab) as RYTextEffect;

        textEffectPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        m_textEffectList.Add(textEffectPiece);

    }

    /// <summary>
    /// Reuse-or-clone for pest buster particles. GameObject.Instantiate here is the same
    /// Object.Instantiate that other getters reach through MonoBehaviour. clearPool leaves this
    /// list alone, so pest busters created before a reset are still found after it.
    /// </summary>
    public RYPestBusterParticle getAvailablePestBusterParticle()
    {
        RYPestBusterParticle selectedPiece = null;

        if (m_PestBusterList != null)
        {
            for (int i = 0; i < m_PestBusterList.Count; i++)
            {
                if (m_PestBusterList[i].isAvailable())
                {
                    selectedPiece = m_PestBusterList[i];
                    break;
                }
            }
        }
        else
        {
            m_PestBusterList = new List<RYPestBusterParticle>();
            RYPestBusterParticle piece = GameObject.Instantiate(m_PestBusterParticlePrefab) as RYPestBusterParticle;

            m_PestBusterList.Add(piece);

            selectedPiece = piece;

        }

        // Reached when every pooled pest buster reports unavailable, or the list is empty.
        // Example: two entries, both busy, so a third is cloned and appended.
        if (selectedPiece == null)
        {
            RYPestBusterParticle piece = GameObject.Instantiate(m_PestBusterParticlePrefab) as RYPestBusterParticle;
            m_PestBusterList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// Same pattern as the pest buster getter, but for the center particle with its own prefab and
    /// list. The two pools are independent, so a request for one never clones or reuses the other.
    /// </summary>
    public RYPestBusterCenterParticle getAvailablePestBusterCenterParticle()
    {
        RYPestBusterCenterParticle selectedPiece = null;

        if (m_PestBusterCenterList != null)
        {
            for (int i = 0; i < m_PestBusterCenterList.Count; i++)
            {
                if (m_PestBusterCenterList[i].isAvailable())
                {
                    selectedPiece = m_PestBusterCenterList[i];
                    break;
                }
            }
        }
        else
        {
            m_PestBusterCenterList = new List<RYPestBusterCenterParticle>();
            RYPestBusterCenterParticle piece = GameObject.Instantiate(m_PestBusterCenterParticlePrefab) as RYPestBusterCenterParticle;

            m_PestBusterCenterList.Add(piece);

            selectedPiece = piece;

        }

        if (selectedPiece == null)
        {
            RYPestBusterCenterParticle piece = GameObject.Instantiate(m_PestBusterCenterParticlePrefab) as RYPestBusterCenterParticle;
            m_PestBusterCenterList.Add(piece);

            selectedPiece = piece;
        }

        // Re-parenting also covers center particles that were moved elsewhere during their last
        // use.
        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }
	//  CANDYTRAIL
	public RYCandyTrail getAvailableCandyTrail()
	{
		// Candy trails follow the shared reuse-or-clone pattern. This pool is neither prewarmed
		// nor reset by clearPool, so it only grows over the object's life.
		RYCandyTrail selectedPiece = null;

		if (m_CandyTrailList != null)
		{
			for (int i = 0; i < m_CandyTrailList.Count; i++)
			{
				if (m_CandyTrailList[i].isAvailable())
				{
					selectedPiece = m_CandyTrailList[i];
					break;
				}
			}
		}
		else
		{
			m_CandyTrailList = new List<RYCandyTrail>();
			RYCandyTrail piece = GameObject.Instantiate(m_CandyTrailPrefab) as RYCandyTrail;

			m_CandyTrailList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYCandyTrail piece = GameObject.Instantiate(m_CandyTrailPrefab) as RYCandyTrail;
			m_CandyTrailList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}



	/// <summary>
	/// Pizza pieces are created on demand only. With nothing prewarmed, the first request after
	/// start or clearPool clones one.
	/// </summary>
	public RYPizzaPiece getAvailablePizzaPiece()
	{
		RYPizzaPiece selectedPiece = null;

		if (m_PizzaPiecesList != null)
		{
			for (int i = 0; i < m_PizzaPiecesList.Count; i++)
			{
				if (m_PizzaPiecesList[i].isAvailable())
				{
					selectedPiece = m_PizzaPiecesList[i];

					break;
				}
			}
		}
		else
		{
			m_PizzaPiecesList = new List<RYPizzaPiece>();

			RYPizzaPiece piece = MonoBehaviour.Instantiate(m_PizzaPiecePrefab) as RYPizzaPiece;
			m_PizzaPiecesList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYPizzaPiece piece = MonoBehaviour.Instantiate(m_PizzaPiecePrefab) as RYPizzaPiece;
			m_PizzaPiecesList.Add(piece);

			selectedPiece = piece;
		}

		// A reused pizza piece is only re-parented before it is returned; nothing else on it is
		// reset here.
		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

	/// <summary>
	/// Rainbow cake pieces are cloned from m_RainbowPiecePrefab into their own list. As with pizza
	/// pieces, only the parent is changed on reuse.
	/// </summary>
	public RYRainboCakePiece getAvailableRainbowCakePiece()
	{
		RYRainboCakePiece selectedPiece = null;

		if (m_RainbowCakePiecesList != null)
		{
			for (int i = 0; i < m_RainbowCakePiecesList.Count; i++)
			{
				if (m_RainbowCakePiecesList[i].isAvailable())
				{
					selectedPiece = m_RainbowCakePiecesList[i];

					break;
				}
			}
		}
		else
		{
			m_RainbowCakePiecesList = new List<RYRainboCakePiece>();

			RYRainboCakePiece piece = MonoBehaviour.Instantiate(m_RainbowPiecePrefab) as RYRainboCakePiece;
			m_RainbowCakePiecesList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYRainboCakePiece piece = MonoBehaviour.Instantiate(m_RainbowPiecePrefab) as RYRainboCakePiece;
			m_RainbowCakePiecesList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

    /// <summary>
    /// Grocery bags use the same rule. Example: two bags, neither available, so a third is cloned,
    /// stored at index 2 and returned.
    /// </summary>
    public RYGroceryBagCollection getAvailableGroceryBag()
    {
        RYGroceryBagCollection selectedPiece = null;

        if (m_GroceryBagList != null)
        {
            for (int i = 0; i < m_GroceryBagList.Count; i++)
            {
                if (m_GroceryBagList[i].isAvailable())
                {
                    selectedPiece = m_GroceryBagList[i];

                    break;
                }
            }
        }
        else
        {
            m_GroceryBagList = new List<RYGroceryBagCollection>();

            RYGroceryBagCollection piece = MonoBehaviour.Instantiate(m_GroceryBagPrefab) as RYGroceryBagCollection;
            m_GroceryBagList.Add(piece);

            selectedPiece = piece;

        }

        if (selectedPiece == null)
        {
            RYGroceryBagCollection piece = MonoBehaviour.Instantiate(m_GroceryBagPrefab) as RYGroceryBagCollection;
            m_GroceryBagList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// Combo multiplier pieces are pooled on demand, and clearPool resets them. After a reset, the
    /// first request clones again even if older multiplier objects still exist in the scene.
    /// </summary>
    public RYComboMultiplierPiece getAvailableComboMultiplierPiece()
    {
        RYComboMultiplierPiece selectedPiece = null;

        if (m_ComboMultiplierList != null)
        {
            for (int i = 0; i < m_ComboMultiplierList.Count; i++)
            {
                if (m_ComboMultiplierList[i].isAvailable())
                {
                    selectedPiece = m_ComboMultiplierList[i];

                    break;
                }
            }
        }
        else
        {
            m_ComboMultiplierList = new List<RYComboMultiplierPiece>();

            RYComboMultiplierPiece piece = MonoBehaviour.Instantiate(m_ComboMultiplierPrefab) as RYComboMultiplierPiece;
            m_ComboMultiplierList.Add(piece);

            selectedPiece = piece;

        }

        if (selectedPiece == null)
        {
            RYComboMultiplierPiece piece = MonoBehaviour.Instantiate(m_ComboMultiplierPrefab) as RYComboMultiplierPiece;
            m_ComboMultiplierList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// Returns a score animation through the shared reuse-or-clone rule. poolAllPieces calls it
    /// once to leave one entry ready. The prefab root must carry a RectTransform, because the
    /// re-parenting below goes through GetComponent&lt;RectTransform&gt;().
    /// </summary>
    public RYScoreAnimation getAvailableScoreAnimationPieces()
	{
		RYScoreAnimation selectedPiece = null;

		if (m_ScoreAnimationList != null)
		{
			for (int i = 0; i < m_ScoreAnimationList.Count; i++)
			{
				if (m_ScoreAnimationList[i].isAvailable())
				{
					selectedPiece = m_ScoreAnimationList[i];

					break;
				}
			}
		}
		else
		{
			m_ScoreAnimationList = new List<RYScoreAnimation>();

            RYScoreAnimation piece = MonoBehaviour.Instantiate(m_ScoreAnimationPrefab) as RYScoreAnimation;
			m_ScoreAnimationList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
            RYScoreAnimation piece = MonoBehaviour.Instantiate(m_ScoreAnimationPrefab) as RYScoreAnimation;
			m_ScoreAnimationList.Add(piece);

			selectedPiece = piece;
		}

		// worldPositionStays is false, so the anchored position, rotation and scale stay as local
		// values under the grid instead of being recomputed to keep the old world placement.
		selectedPiece.GetComponent<RectTransform>().SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform, false);

		return selectedPiece;

	}

	/// <summary>
	/// Star pieces are cloned with GameObject.Instantiate, which is equivalent to the MonoBehaviour
	/// form used elsewhere. The pool is reset by clearPool and never prewarmed.
	/// </summary>
	public RYStarPiece getAvailableStarPiece()
	{
		RYStarPiece selectedPiece = null;

		if (m_StarPiecesList != null)
		{
			for (int i = 0; i < m_StarPiecesList.Count; i++)
			{
				if (m_StarPiecesList[i].isAvailable())
				{
					selectedPiece = m_StarPiecesList[i];

					break;
				}
			}
		}
		else
		{
			m_StarPiecesList = new List<RYStarPiece>();

			RYStarPiece piece = GameObject.Instantiate(m_StarPiecesPrefab) as RYStarPiece;
			m_StarPiecesList.Add(piece);

			selectedPiece = piece;
		}

		if (selectedPiece == null)
		{
			RYStarPiece piece = GameObject.Instantiate(m_StarPiecesPrefab) as RYStarPiece;
			m_StarPiecesList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

	/// <summary>
	/// Star collections use their own list, separate from star pieces, so requesting one kind never
	/// consumes an entry of the other.
	/// </summary>
	public RYStarCollection getAvailableStarCollection()
	{
		RYStarCollection selectedPiece = null;

		if (m_StarCollectionList != null)
		{
			for (int i = 0; i < m_StarCollectionList.Count; i++)
			{
				if (m_StarCollectionList[i].isAvailable())
				{
					selectedPiece = m_StarCollectionList[i];

					break;
				}
			}

		}
		else
		{
			m_StarCollectionList = new List<RYStarCollection>();

			RYStarCollection piece = MonoBehaviour.Instantiate(m_StarCollectionPrefab) as RYStarCollection;
			m_StarCollectionList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYStarCollection piece = MonoBehaviour.Instantiate(m_StarCollectionPrefab) as RYStarCollection;
			m_StarCollectionList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}

	/// <summary>
	/// Swapper lines are cloned from p_SwapperPrefab into m_SwapperLineList. Although typed like
	/// color bomb lines, they are pooled separately.
	/// </summary>
	public RYColorBombLine getAvailableSwapperLine()
	{
		RYColorBombLine selectedPiece = null;

		if (m_SwapperLineList != null)
		{
			for (int i = 0; i < m_SwapperLineList.Count; i++)
			{
				if (m_SwapperLineList[i].isAvailable())
				{
					selectedPiece = m_SwapperLineList[i];

					break;
				}
			}
		}
		else
		{
			m_SwapperLineList = new List<RYColorBombLine>();

			RYColorBombLine piece = MonoBehaviour.Instantiate(p_SwapperPrefab) as RYColorBombLine;
			m_SwapperLineList.Add(piece);

			selectedPiece = piece;

		}

		if (selectedPiece == null)
		{
			RYColorBombLine piece = MonoBehaviour.Instantiate(p_SwapperPrefab) as RYColorBombLine;
			m_SwapperLineList.Add(piece);

			selectedPiece = piece;
		}

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
		}

        /// <summary>
        /// Color bomb lines come from m_ColorBombPrefab. Reuse looks only at m_ColorBombLineList,
        /// never at swapper lines.
        /// </summary>
        public RYColorBombLine getAvailableColorBombLine()
        {
            RYColorBombLine selectedPiece = null;

            if (m_ColorBombLineList != null)
            {
                for (int i = 0; i < m_ColorBombLineList.Count; i++)
                {
                    if (m_ColorBombLineList[i].isAvailable())
                    {
                        selectedPiece = m_ColorBombLineList[i];

                        break;
                    }
                }
            }
            else
            {
                m_ColorBombLineList = new List<RYColorBombLine>();

                RYColorBombLine piece = MonoBehaviour.Instantiate(m_ColorBombPrefab) as RYColorBombLine;
                m_ColorBombLineList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYColorBombLine piece = MonoBehaviour.Instantiate(m_ColorBombPrefab) as RYColorBombLine;
                m_ColorBombLineList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

		/// <summary>
		/// Popper items are pooled on demand. clearPool resets the list, so older poppers are not
		/// reused after a reset.
		/// </summary>
		public RYPopperItemFall getAvailablePopperPiece()
		{
			RYPopperItemFall selectedPiece = null;

			if (m_popperItemList != null)
			{
				for (int i = 0; i < m_popperItemList.Count; i++)
				{
					if (m_popperItemList[i].isAvailable())
					{
						selectedPiece = m_popperItemList[i];
						break;
					}
				}
			}
			else
			{
				m_popperItemList = new List<RYPopperItemFall>();

				RYPopperItemFall piece = MonoBehaviour.Instantiate(p_popperItemFallPrefab) as RYPopperItemFall;
				m_popperItemList.Add(piece);

				selectedPiece = piece;

			}

			if (selectedPiece == null)
			{
				RYPopperItemFall piece = MonoBehaviour.Instantiate(p_popperItemFallPrefab) as RYPopperItemFall;
				m_popperItemList.Add(piece);

				selectedPiece = piece;
			}

			selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

			return selectedPiece;

		}

        /// <summary>
        /// poolAllPieces calls this when the goals include the neon, rad or santa hat blocker, so
        /// on such levels a prewarmed entry may already be in the list.
        /// </summary>
        public RYGenericGoalCollection getAvailableGenericCollection()
        {
            RYGenericGoalCollection selectedPiece = null;

            if (m_genericCollectionList != null)
            {
                for (int i = 0; i < m_genericCollectionList.Count; i++)
                {
                    if (m_genericCollectionList[i].isAvailable())
                    {
                        selectedPiece = m_genericCollectionList[i];

                        break;
                    }
                }
            }
            else
            {
                m_genericCollectionList = new List<RYGenericGoalCollection>();

                RYGenericGoalCollection piece = MonoBehaviour.Instantiate(p_GenericPrefab) as RYGenericGoalCollection;
                m_genericCollectionList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYGenericGoalCollection piece = MonoBehaviour.Instantiate(p_GenericPrefab) as RYGenericGoalCollection;
                m_genericCollectionList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }


        /// <summary>
        /// Icing flowers follow the same pattern under a capitalised method name. clearPool does
        /// not reset this pool.
        /// </summary>
        public RYIcingFlowerCollection GetAvailableIcingFlowers()
        {
            RYIcingFlowerCollection selectedPiece = null;

            if (mIcingFlowerList != null)
            {
                for (int i = 0; i < mIcingFlowerList.Count; i++)
                {
                    if (mIcingFlowerList[i].isAvailable())
                    {
                        selectedPiece = mIcingFlowerList[i];

                        break;
                    }
                }
            }
            else
            {
                mIcingFlowerList = new List<RYIcingFlowerCollection>();

                RYIcingFlowerCollection piece = MonoBehaviour.Instantiate(p_IcingFlowerPrefab) as RYIcingFlowerCollection;
                mIcingFlowerList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYIcingFlowerCollection piece = MonoBehaviour.Instantiate(p_IcingFlowerPrefab) as RYIcingFlowerCollection;
                mIcingFlowerList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Chicken eggs may be prewarmed by poolAllPieces when the egg blocker is a goal. Otherwise
        /// the first call clones one.
        /// </summary>
        public RYChickeEggCollection getAvailableChickenEgg()
        {
			RYChickeEggCollection selectedPiece = null;

            if (m_chickenEggList != null)
            {
                for (int i = 0; i < m_chickenEggList.Count; i++)
                {
                    if (m_chickenEggList[i].isAvailable())
                    {
                        selectedPiece = m_chickenEggList[i];

                        break;
                    }
                }

            }
            else
            {
                m_chickenEggList = new List<RYChickeEggCollection>();

                RYChickeEggCollection piece = MonoBehaviour.Instantiate(p_chickenEggPrefab) as RYChickeEggCollection;
                m_chickenEggList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYChickeEggCollection piece = MonoBehaviour.Instantiate(p_chickenEggPrefab) as RYChickeEggCollection;
                m_chickenEggList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Candy collections are kept across clearPool, so a candy created for an earlier level is
        /// reused if it reports available.
        /// </summary>
        public RYCandyCollection getAvailableCandyCollection()
        {
            RYCandyCollection selectedPiece = null;

            if (m_candyList != null)
            {
                for (int i = 0; i < m_candyList.Count; i++)
                {
                    if (m_candyList[i].isAvailable())
                    {
                        selectedPiece = m_candyList[i];

                        break;
                    }
                }

            }
            else
            {
                m_candyList = new List<RYCandyCollection>();

                RYCandyCollection piece = MonoBehaviour.Instantiate(p_candyPrefab) as RYCandyCollection;
                m_candyList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYCandyCollection piece = MonoBehaviour.Instantiate(p_candyPrefab) as RYCandyCollection;
                m_candyList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Baskets are pooled the same way and also kept across clearPool.
        /// </summary>
        public RYBasketCollection getAvailableBasket()
        {
            RYBasketCollection selectedPiece = null;

            if (m_basketList != null)
            {
                for (int i = 0; i < m_basketList.Count; i++)
                {
                    if (m_basketList[i].isAvailable())
                    {
                        selectedPiece = m_basketList[i];

                        break;
                    }
                }

            }
            else
            {
                m_basketList = new List<RYBasketCollection>();

                RYBasketCollection piece = MonoBehaviour.Instantiate(p_basketPrefab) as RYBasketCollection;
                m_basketList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYBasketCollection piece = MonoBehaviour.Instantiate(p_basketPrefab) as RYBasketCollection;
                m_basketList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Cupcakes come from p_itemCupCakePrefab and are reset by clearPool.
        /// </summary>
        public RYCupCakeCollection getAvailableCupCake()
        {
            RYCupCakeCollection selectedPiece = null;

            if (m_cupCakeList != null)
            {
                for (int i = 0; i < m_cupCakeList.Count; i++)
                {
                    if (m_cupCakeList[i].isAvailable())
                    {
                        selectedPiece = m_cupCakeList[i];

                        break;
                    }
                }
            }
            else
            {
                m_cupCakeList = new List<RYCupCakeCollection>();

                RYCupCakeCollection piece = MonoBehaviour.Instantiate(p_itemCupCakePrefab) as RYCupCakeCollection;
                m_cupCakeList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYCupCakeCollection piece = MonoBehaviour.Instantiate(p_itemCupCakePrefab) as RYCupCakeCollection;
                m_cupCakeList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Item pieces may be prewarmed once by poolAllPieces when any ingredient item type is a
        /// goal. Further ones are cloned as requests find none available.
        /// </summary>
        public RYItemCollection getAvailableItemPiece()
        {
            RYItemCollection selectedPiece = null;

            if (m_itemPiecesList != null)
            {
                for (int i = 0; i < m_itemPiecesList.Count; i++)
                {
                    if (m_itemPiecesList[i].isAvailable())
                    {
                        selectedPiece = m_itemPiecesList[i];

                        break;
                    }
                }
            }
            else
            {
                m_itemPiecesList = new List<RYItemCollection>();

                RYItemCollection piece = MonoBehaviour.Instantiate(p_itemPiecePrefab) as RYItemCollection;
                m_itemPiecesList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYItemCollection piece = MonoBehaviour.Instantiate(p_itemPiecePrefab) as RYItemCollection;
                m_itemPiecesList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }


        /// <summary>
        /// Pumpkins are cloned from p_pumpkinPiecePrefab on demand. Their list survives clearPool.
        /// </summary>
        public RYPumpkinCollection getAvailablePumpkin()
        {
            RYPumpkinCollection selectedPiece = null;

            if (m_pumpkinPiecesList != null)
            {
                for (int i = 0; i < m_pumpkinPiecesList.Count; i++)
                {
                    if (m_pumpkinPiecesList[i].isAvailable())
                    {
                        selectedPiece = m_pumpkinPiecesList[i];

                        break;
                    }
                }
            }
            else
            {
                m_pumpkinPiecesList = new List<RYPumpkinCollection>();

                RYPumpkinCollection piece = MonoBehaviour.Instantiate(p_pumpkinPiecePrefab) as RYPumpkinCollection;
                m_pumpkinPiecesList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYPumpkinCollection piece = MonoBehaviour.Instantiate(p_pumpkinPiecePrefab) as RYPumpkinCollection;
                m_pumpkinPiecesList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Bunny carrots use p_BunnyCarrot and a list that clearPool keeps.
        /// </summary>
        public RYBunnyCarotCollection GetAvailableBunnyCarrot()
        {
            RYBunnyCarotCollection selectedPiece = null;

            if (m_BunnyCarrotCollection != null)
            {
                for (int i = 0; i < m_BunnyCarrotCollection.Count; i++)
                {
                    if (m_BunnyCarrotCollection[i].isAvailable())
                    {
                        selectedPiece = m_BunnyCarrotCollection[i];

                        break;
                    }
                }
            }
            else
            {
                m_BunnyCarrotCollection = new List<RYBunnyCarotCollection>();

                RYBunnyCarotCollection piece = MonoBehaviour.Instantiate(p_BunnyCarrot) as RYBunnyCarotCollection;
                m_BunnyCarrotCollection.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYBunnyCarotCollection piece = MonoBehaviour.Instantiate(p_BunnyCarrot) as RYBunnyCarotCollection;
                m_BunnyCarrotCollection.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Wobbly jelly collections are cloned from p_WobblyJellyPrefab, which is declared next to
        /// the generic animation lists rather than with the other collection prefabs.
        /// </summary>
        public RYWobblyJellyCollection getAvailableWobblyJellyCollection()
        {
            RYWobblyJellyCollection selectedPiece = null;

            if (m_wobblyJellyList != null)
            {
                for (int i = 0; i < m_wobblyJellyList.Count; i++)
                {
                    if (m_wobblyJellyList[i].isAvailable())
                    {
                        selectedPiece = m_wobblyJellyList[i];

                        break;
                    }
                }

            }
            else
            {
                m_wobblyJellyList = new List<RYWobblyJellyCollection>();

                RYWobblyJellyCollection piece = MonoBehaviour.Instantiate(p_WobblyJellyPrefab) as RYWobblyJellyCollection;
                m_wobblyJellyList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYWobblyJellyCollection piece = MonoBehaviour.Instantiate(p_WobblyJellyPrefab) as RYWobblyJellyCollection;
                m_wobblyJellyList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }
        

		/// <summary>
		/// Broom sticks are pooled on demand and reset by clearPool. A reused broom stick is only
		/// re-parented.
		/// </summary>
		public RYBroomStick getAvailableBroomStick()
        {
			RYBroomStick selectedPiece = null;


			if (m_BroomSticksList != null)
			{

				for (int i = 0; i < m_BroomSticksList.Count; i++)
				{

					if (m_BroomSticksList[i].isAvailable())
					{
						selectedPiece = m_BroomSticksList[i];

						break;
					}
				}
			}
			else
			{
				m_BroomSticksList = new List<RYBroomStick>();

				RYBroomStick piece = MonoBehaviour.Instantiate(p_BroomStickPrefab) as RYBroomStick;
				m_BroomSticksList.Add(piece);

				selectedPiece = piece;

			}

			if (selectedPiece == null)
			{
				RYBroomStick piece = MonoBehaviour.Instantiate(p_BroomStickPrefab) as RYBroomStick;
				m_BroomSticksList.Add(piece);

				selectedPiece = piece;
			}

			selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
			return selectedPiece;
		}

        /// <summary>
        /// One sub-booster object is prewarmed by poolAllPieces. More are cloned whenever every
        /// pooled one reports unavailable.
        /// </summary>
        public RYSubBoosterObjects getAvailableBoosterFallObject()
        {
            RYSubBoosterObjects selectedPiece = null;

            if (m_subBoosterObjectList != null)
            {
                for (int i = 0; i < m_subBoosterObjectList.Count; ++i)
                {
                    if (m_subBoosterObjectList[i].isAvailable())
                    {
                        selectedPiece = m_subBoosterObjectList[i];
                        break;
                    }
                }
            }
            else
            {
                m_subBoosterObjectList = new List<RYSubBoosterObjects>();

                RYSubBoosterObjects piece = MonoBehaviour.Instantiate(m_subBoosterPrefab) as RYSubBoosterObjects;
                m_subBoosterObjectList.Add(piece);

                selectedPiece = piece;
            }

            if (selectedPiece == null)
            {
                RYSubBoosterObjects piece = MonoBehaviour.Instantiate(m_subBoosterPrefab) as RYSubBoosterObjects;
                m_subBoosterObjectList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Unlike most getters, this tolerates a missing scene manager, grid manager or current
        /// grid. The splash is then returned without re-parenting: a reused one keeps its old
        /// parent and a new clone stays at the scene root. poolAllPieces prewarms five splashes per
        /// call.
        /// </summary>
        public RYSplashesNew getAvailableSplashesNewPiece()
        {
            RYSplashesNew selectedPiece = null;

            if (m_SplashesNewList != null)
            {
                for (int i = 0; i < m_SplashesNewList.Count; ++i)
                {
                    if (m_SplashesNewList[i].isAvailable())
                    {
                        selectedPiece = m_SplashesNewList[i];
                        break;
                    }
                }
            }
            else
            {
                m_SplashesNewList = new List<RYSplashesNew>();

                RYSplashesNew piece = MonoBehaviour.Instantiate(m_splashNewPrefab) as RYSplashesNew;
                m_SplashesNewList.Add(piece);

                selectedPiece = piece;
            }

            if (selectedPiece == null)
            {
                RYSplashesNew piece = MonoBehaviour.Instantiate(m_splashNewPrefab) as RYSplashesNew;

                if (m_SplashesNewList == null)
                {
                    m_SplashesNewList = new List<RYSplashesNew>();
                }

                m_SplashesNewList.Add(piece);

                selectedPiece = piece;
            }

            // Each link of the chain is checked before it is used, so splashes can be requested
            // even when no grid is loaded.
            if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mGridManager != null && RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid != null)
            {
                selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            }

            return selectedPiece;
        }

        /// <summary>
        /// Booster particles are not prewarmed. The first request after start or clearPool clones
        /// one.
        /// </summary>
        public RYBoosterParticle getAvailableBoosterParticleEffect()
        {
            RYBoosterParticle selectedPiece = null;
            if (m_boosterParticleList != null)
            {
                for (int i = 0; i < m_boosterParticleList.Count; ++i)
                {
                    if (m_boosterParticleList[i].isAvailable())
                    {
                        selectedPiece = m_boosterParticleList[i];
                        break;
                    }
                }
            }
            else
            {
                m_boosterParticleList = new List<RYBoosterParticle>();
                RYBoosterParticle piece = MonoBehaviour.Instantiate(m_boosterParticlePrefab) as RYBoosterParticle;
                m_boosterParticleList.Add(piece);
                selectedPiece = piece;
            }

            if (selectedPiece == null)
            {
                RYBoosterParticle piece = MonoBehaviour.Instantiate(m_boosterParticlePrefab) as RYBoosterParticle;
                m_boosterParticleList.Add(piece);
                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Like ingredient pieces, cut pieces are re-skinned from the passed cell on every return.
        /// poolAllPieces leaves up to ten already under the grid, so early requests can reuse
        /// those.
        /// </summary>
        public RYIngredientCutPieces getAvailableIngredientCutPieces(RYCell cell)
        {
            RYIngredientCutPieces selectedPiece = null;


            if (m_ingredientCutPiecesList != null)
            {
                for (int i = 0; i < m_ingredientCutPiecesList.Count; i++)
                {

                    if (m_ingredientCutPiecesList[i].isAvailable())
                    {
                        selectedPiece = m_ingredientCutPiecesList[i];

                        break;
                    }
                }
            }
            else
            {
                m_ingredientCutPiecesList = new List<RYIngredientCutPieces>();

                RYIngredientCutPieces piece = MonoBehaviour.Instantiate(m_cutIngredientPiecePrefab) as RYIngredientCutPieces;
                m_ingredientCutPiecesList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYIngredientCutPieces piece = MonoBehaviour.Instantiate(m_cutIngredientPiecePrefab) as RYIngredientCutPieces;
                m_ingredientCutPiecesList.Add(piece);

                selectedPiece = piece;
            }

            // changeSkin runs before re-parenting, on reused and new pieces alike.
            selectedPiece.changeSkin(cell);
            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

		/// <summary>
		/// HUD effects are pooled on demand and reset by clearPool. Each return re-parents under
		/// the grid, including effects that were last attached elsewhere.
		/// </summary>
		public RYHudEffect getAvailableHudEffect()
		{
			RYHudEffect selectedPiece = null;

			if (m_hudEffectList != null)
			{

				for (int i = 0; i < m_hudEffectList.Count; i++)
				{

					if (m_hudEffectList[i].isAvailable())
					{
						selectedPiece = m_hudEffectList[i];

						break;
					}
				}
			}
			else
			{
				m_hudEffectList = new List<RYHudEffect>();

				RYHudEffect piece = MonoBehaviour.Instantiate(m_hudEffectPrefab) as RYHudEffect;
				m_hudEffectList.Add(piece);

				selectedPiece = piece;

			}

			if (selectedPiece == null)
			{
				RYHudEffect piece = MonoBehaviour.Instantiate(m_hudEffectPrefab) as RYHudEffect;
				m_hudEffectList.Add(piece);

				selectedPiece = piece;
			}

			selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

			return selectedPiece;
		}

		/// <summary>
		/// Ice cube effects are cloned as needed. Their list is kept across clearPool.
		/// </summary>
		public RYIceCubeEffect getAvailableIceCubeEffect()
		{
			RYIceCubeEffect selectedPiece = null;


			if (m_iceCubeEffectList != null)
			{

				for (int i = 0; i < m_iceCubeEffectList.Count; i++)
				{

					if (m_iceCubeEffectList[i].isAvailable())
					{
						selectedPiece = m_iceCubeEffectList[i];

						break;
					}
				}
			}
			else
			{
				m_iceCubeEffectList = new List<RYIceCubeEffect>();

				RYIceCubeEffect piece = MonoBehaviour.Instantiate(m_iceCubeEffectPrefab) as RYIceCubeEffect;
				m_iceCubeEffectList.Add(piece);

				selectedPiece = piece;

			}

			if (selectedPiece == null)
			{
				RYIceCubeEffect piece = MonoBehaviour.Instantiate(m_iceCubeEffectPrefab) as RYIceCubeEffect;
				m_iceCubeEffectList.Add(piece);

				selectedPiece = piece;
			}

			selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Dot connections follow the shared rule. Example: four connections with indices 0 and 3
        /// available; the scan returns index 0, and index 3 stays for the next call.
        /// </summary>
        public RYConnection getAvailableDotConnection()
        {
            RYConnection selectedPiece = null;


            if (m_dotConnectionList != null)
            {

                for (int i = 0; i < m_dotConnectionList.Count; i++)
                {

                    if (m_dotConnectionList[i].isAvailable())
                    {
                        selectedPiece = m_dotConnectionList[i];

                        break;
                    }
                }
            }
            else
            {
                m_dotConnectionList = new List<RYConnection>();

                RYConnection piece = MonoBehaviour.Instantiate(m_dotConnectionPrefab) as RYConnection;
                m_dotConnectionList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYConnection piece = MonoBehaviour.Instantiate(m_dotConnectionPrefab) as RYConnection;
                m_dotConnectionList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }
        /// <summary>
        /// Charcoal pieces persist across clearPool and are reused from the same list.
        /// </summary>
        public RYCharcoalPiece getAvailableCharcoalPiece()
        {
            RYCharcoalPiece selectedPiece = null;


            if (m_charcoalList != null)
            {

                for (int i = 0; i < m_charcoalList.Count; i++)
                {

                    if (m_charcoalList[i].isAvailable())
                    {
                        selectedPiece = m_charcoalList[i];

                        break;
                    }
                }
            }
            else
            {
                m_charcoalList = new List<RYCharcoalPiece>();

                RYCharcoalPiece piece = MonoBehaviour.Instantiate(m_charcoalPrefab) as RYCharcoalPiece;
                m_charcoalList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYCharcoalPiece piece = MonoBehaviour.Instantiate(m_charcoalPrefab) as RYCharcoalPiece;
                m_charcoalList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }
        /// <summary>
        /// Ingredient seeds are pooled on demand and kept across clearPool.
        /// </summary>
        public RYIngredientSeed getAvailableIngredientSeed()
        {
            RYIngredientSeed selectedPiece = null;

            if (m_ingredientSeedList != null)
            {
                for (int i = 0; i < m_ingredientSeedList.Count; i++)
                {
                    if (m_ingredientSeedList[i].isAvailable())
                    {
                        selectedPiece = m_ingredientSeedList[i];

                        break;
                    }
                }
            }
            else
            {
                m_ingredientSeedList = new List<RYIngredientSeed>();

                RYIngredientSeed piece = MonoBehaviour.Instantiate(m_ingredientSeedPrefab) as RYIngredientSeed;
                m_ingredientSeedList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYIngredientSeed piece = MonoBehaviour.Instantiate(m_ingredientSeedPrefab) as RYIngredientSeed;
                m_ingredientSeedList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

        /// <summary>
        /// Dust effects are reset by clearPool and never prewarmed.
        /// </summary>
        public RYDustEffect getAvailableDustEffect()
        {
            RYDustEffect selectedPiece = null;


            if (m_DustEffectList != null)
            {

                for (int i = 0; i < m_DustEffectList.Count; i++)
                {

                    if (m_DustEffectList[i].isAvailable())
                    {
                        selectedPiece = m_DustEffectList[i];

                        break;
                    }
                }
            }
            else
            {
                m_DustEffectList = new List<RYDustEffect>();

                RYDustEffect piece = MonoBehaviour.Instantiate(m_dustEffectPrefab) as RYDustEffect;
                m_DustEffectList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYDustEffect piece = MonoBehaviour.Instantiate(m_dustEffectPrefab) as RYDustEffect;
                m_DustEffectList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            return selectedPiece;
        }

        /// <summary>
        /// Fire blasts are cloned from mFireBlastPrefab into m_blastPiecesList when none is
        /// available.
        /// </summary>
        public RYFireBlast getAvailableBlastPiece()
        {
            RYFireBlast selectedPiece = null;

            if (m_blastPiecesList != null)
            {
                for (int i = 0; i < m_blastPiecesList.Count; i++)
                {
                    if (m_blastPiecesList[i].isAvailable())
                    {
                        selectedPiece = m_blastPiecesList[i];

                        break;
                    }
                }
            }
            else
            {
                m_blastPiecesList = new List<RYFireBlast>();

                RYFireBlast piece = MonoBehaviour.Instantiate(mFireBlastPrefab) as RYFireBlast;
                m_blastPiecesList.Add(piece);

                selectedPiece = piece;

            }

            if (selectedPiece == null)
            {
                RYFireBlast piece = MonoBehaviour.Instantiate(mFireBlastPrefab) as RYFireBlast;
                m_blastPiecesList.Add(piece);

                selectedPiece = piece;
            }

            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

            return selectedPiece;
        }

    /// <summary>
    /// One 3-moves piece is prewarmed per poolAllPieces call. This getter adds more only when every
    /// pooled one reports unavailable.
    /// </summary>
    public RY3MovesPiece getAvailable3MovesBoosterPiece()
    {
			RY3MovesPiece selectedPiece = null;
            
		if (m_3MovesPiecesList != null)
		{

			for (int i = 0; i < m_3MovesPiecesList.Count; i++)
			{
                	
				if (m_3MovesPiecesList[i].isAvailable())
				{
					selectedPiece = m_3MovesPiecesList[i];

					break;
				}
			}
		}
		else
		{
			m_3MovesPiecesList = new List<RY3MovesPiece>();

			RY3MovesPiece piece = MonoBehaviour.Instantiate(m_3MovesPiecesPrefab) as RY3MovesPiece;
			m_3MovesPiecesList.Add(piece);

			selectedPiece = piece;

		}

        if (selectedPiece == null)
        {
			RY3MovesPiece piece = MonoBehaviour.Instantiate(m_3MovesPiecesPrefab) as RY3MovesPiece;
			m_3MovesPiecesList.Add(piece);

			selectedPiece = piece;
        }

        	selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return selectedPiece;
    }

    /// <summary>
    /// poolAllPieces calls this once, so a level usually starts with at least one blocker piece in
    /// the pool.
    /// </summary>
    public RYBlockerPieces getAvailableBlockerPiece()
    {
        RYBlockerPieces selectedPiece = null;

        if (m_blockerPiecesList != null)
        {
            for (int i = 0; i < m_blockerPiecesList.Count; ++i)
            {
                if (m_blockerPiecesList[i].isAvailable())
                {
                    selectedPiece = m_blockerPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_blockerPiecesList = new List<RYBlockerPieces>();

            RYBlockerPieces piece = MonoBehaviour.Instantiate(m_blockerPaticlePrefab) as RYBlockerPieces;
            m_blockerPiecesList.Add(piece);

            selectedPiece = piece;
        }

        if (selectedPiece == null)
        {
            RYBlockerPieces piece = MonoBehaviour.Instantiate(m_blockerPaticlePrefab) as RYBlockerPieces;
            m_blockerPiecesList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

	/// <summary>
	/// Unlike the other getters, an existing list is never grown. If no effect is available,
	/// including when the list is empty, null is returned and callers must handle it. Only a null
	/// list leads to a new clone here. Example: two pooled effects, both busy, returns null; after
	/// clearPool, a new list with one fresh effect is returned.
	/// </summary>
	public RYTextEffect getAvailableTextEffect()
    {
		RYTextEffect selectedPiece = null;


		if (m_textEffectList != null)
		{

			for (int i = 0; i < m_textEffectList.Count; i++)
			{

				if (m_textEffectList[i].isAvailable())
				{
					selectedPiece = m_textEffectList[i];

					break;
				}
			}

		}
		else
		{
			m_textEffectList = new List<RYTextEffect>();

			RYTextEffect piece = MonoBehaviour.Instantiate(m_EffectTextPrefab) as RYTextEffect;
			m_textEffectList.Add(piece);

			selectedPiece = piece;
		}

		// The guard matters because of that rule: parenting is skipped when no effect was found.
		if (selectedPiece != null)
		{
			selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
		}

		return selectedPiece;
    }

	/// <summary>
	/// Flash effects grow on demand like most pools. clearPool resets them.
	/// </summary>
	public RYFlashEffectPiece getAvailableFlashEffectPiece()
	{
		RYFlashEffectPiece selectedPiece = null;


		if (m_FlashPiecesList != null)
		{

			for (int i = 0; i < m_FlashPiecesList.Count; i++)
			{

				if (m_FlashPiecesList[i].isAvailable())
				{
					selectedPiece = m_FlashPiecesList[i];

					break;
				}
			}

		}
		else
		{
			m_FlashPiecesList = new List<RYFlashEffectPiece>();

			RYFlashEffectPiece piece = MonoBehaviour.Instantiate(m_FlashEffectPrefab) as RYFlashEffectPiece;
			m_FlashPiecesList.Add(piece);

			selectedPiece = piece;
		}

	

		if (selectedPiece == null)
		{
			RYFlashEffectPiece piece = MonoBehaviour.Instantiate(m_FlashEffectPrefab) as RYFlashEffectPiece;
			m_FlashPiecesList.Add(piece);

			selectedPiece = piece;
		}

		selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

		return selectedPiece;
	}
    /// <summary>
    /// Spatulas are pooled on demand, and a reused one is only re-parented under the grid.
    /// </summary>
    public RYSpatula getAvailableSpatula()
    {
        RYSpatula selectedPiece = null;

        if (m_spatulaList != null)
        {
            for (int i = 0; i < m_spatulaList.Count; i++)
            {
                if (m_spatulaList[i].isAvailable())
                {
                    selectedPiece = m_spatulaList[i];
                    break;
                }
            }
        }
        else
        {
            m_spatulaList = new List<RYSpatula>();

            RYSpatula piece = MonoBehaviour.Instantiate(p_SpatulaPrefab) as RYSpatula;
            m_spatulaList.Add(piece);

            selectedPiece = piece;
        }

        if (selectedPiece == null)
        {
            RYSpatula piece = MonoBehaviour.Instantiate(p_SpatulaPrefab) as RYSpatula;
            m_spatulaList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// Magic wands use the same reuse-or-clone rule with their own prefab and list.
    /// </summary>
    public RYMagicWand getAvailableMagicWand()
    {
        RYMagicWand selectedPiece = null;

        if (m_MagicWandList != null)
        {
            for (int i = 0; i < m_MagicWandList.Count; i++)
            {
                if (m_MagicWandList[i].isAvailable())
                {
                    selectedPiece = m_MagicWandList[i];
                    break;
                }
            }
        }
        else
        {
            m_MagicWandList = new List<RYMagicWand>();

            RYMagicWand piece = MonoBehaviour.Instantiate(p_MagicWandPrefab) as RYMagicWand;
            m_MagicWandList.Add(piece);

            selectedPiece = piece;
        }

        if (selectedPiece == null)
        {
            RYMagicWand piece = MonoBehaviour.Instantiate(p_MagicWandPrefab) as RYMagicWand;
            m_MagicWandList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// No pooling: each call clones m_RewardPiecePrefab. The clone is parented under the grid when
    /// both it and the current grid exist. When the grid manager has no current grid, the clone is
    /// returned at the scene root.
    /// </summary>
    public RYLevelCompleteReward getAvailableRewardPiece()
    {
        RYLevelCompleteReward selectedPiece = null;

        selectedPiece = MonoBehaviour.Instantiate(m_RewardPiecePrefab) as RYLevelCompleteReward;

        if (selectedPiece != null && RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid != null && RYGameSceneManager.SharedInstance().mGridManager != null)
        {
            selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        }

        return selectedPiece;
    }
    /// <summary>
    /// Multiple-ingredient converter effects are pooled on demand and reset by clearPool.
    /// </summary>
    public RYMultipleIngredientBoosterEffect getAvailableMultipleIngredientConverterEffectPiece()
    {
        RYMultipleIngredientBoosterEffect selectedPiece = null;

        if (m_MultipleIngredientConverterBoosterEffectList != null)
        {
            for (int i = 0; i < m_MultipleIngredientConverterBoosterEffectList.Count; i++)
            {
                if (m_MultipleIngredientConverterBoosterEffectList[i].isAvailable())
                {
                    selectedPiece = m_MultipleIngredientConverterBoosterEffectList[i];

                    break;
                }
            }
        }
        else
        {
            m_MultipleIngredientConverterBoosterEffectList = new List<RYMultipleIngredientBoosterEffect>();

            RYMultipleIngredientBoosterEffect piece = MonoBehaviour.Instantiate(m_MultipleBoosterConverterEffectPrefab) as RYMultipleIngredientBoosterEffect;
            m_MultipleIngredientConverterBoosterEffectList.Add(piece);

            selectedPiece = piece;

        }

        if (selectedPiece == null)
        {
            RYMultipleIngredientBoosterEffect piece = MonoBehaviour.Instantiate(m_MultipleBoosterConverterEffectPrefab) as RYMultipleIngredientBoosterEffect;
            m_MultipleIngredientConverterBoosterEffectList.Add(piece);

            selectedPiece = piece;
        }

        selectedPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return selectedPiece;
    }

    /// <summary>
    /// Finds the template for type T by trying an "as T" cast on each entry of
    /// m_collectionPrefabList in order, and returns the first match's GameObject. It returns null
    /// for a null or empty list, or when no entry casts. GetAvailableAnimation clones whatever
    /// comes back, so every T it is asked for needs a template in that list.
    /// </summary>
    private GameObject GetAvailableAnimationPrefab<T>() where T : class
    {
        GameObject newAnim = null;
        if (m_collectionPrefabList != null && m_collectionPrefabList.Count > 0)
        {
	        for (int i = 0; i < m_collectionPrefabList.Count; ++i)
	        {
		        // The cast tests the entry's runtime type, so a template whose class derives from
		        // T also matches a request for T.
		        if ((m_collectionPrefabList[i] as T) != null)
		        {
			        newAnim = m_collectionPrefabList[i].gameObject;
			        break;
		        }
	        }
        }
        return newAnim;
    }
    /// <summary>
    /// Returns an instance of T: the first clone in m_allAniationList that is a T with IsInUse
    /// false, or else a new clone of T's template. A new clone is created under the current grid
    /// and appended. Reused clones are not re-parented or reset, unlike with the per-type getters.
    /// Example: list [A busy, B free, A free] with T = A returns index 2. With T = C and no C
    /// entry, a C clone is made and the list grows to four.
    /// </summary>
    public T GetAvailableAnimation<T>() where T : class
    {
        T cachedPrefab = null;
        if (m_allAniationList != null && m_allAniationList.Count > 0)
        {
	        for (int i = 0; i < m_allAniationList.Count; ++i)
	        {
		        {
			        // IsInUse is only read, and nothing in this method sets it. Two calls without
			        // the flag changing in between can return the same object.
			        if (m_allAniationList[i] is T && !m_allAniationList[i].IsInUse)
			        {
				        cachedPrefab = (m_allAniationList[i] as T);
				        break;
			        }

		        }

	        }
        }

        if (cachedPrefab == null)
        {
	        // With no free clone, the template is looked up and cloned directly under the current
	        // grid's transform, so the new instance starts parented there.
	        GameObject newAnim = GetAvailableAnimationPrefab<T>();
	        // Not found then add to pool
	        // New prefab
	        GameObject cloned = GameObject.Instantiate(newAnim, RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
	        // The list is created lazily, after the scan, because a null list only means no clones
	        // exist yet, for example after clearPool.
	        if (m_allAniationList == null)
	        {
		        m_allAniationList = new List<RYCollectionBaseClass>();
	        }
	        // The same clone is queried twice: as T for the caller and as RYCollectionBaseClass
	        // for the list. Templates come from a RYCollectionBaseClass list, so the clone carries
	        // that component.
	        cachedPrefab = cloned.GetComponent<T>();
	        m_allAniationList.Add(cloned.GetComponent<RYCollectionBaseClass>());
        }
        return cachedPrefab;
    }

    /// <summary>
    /// The burst shown where a candy lands in its basket.
    /// </summary>
    public void showChocolateCollectEffect(RYCell cell)
    {
        // Uses getCellBlastEffect, so each call creates a new effect under the grid. The effect is
        // then moved to the cell's world position before its animation starts.
        RYEachCellblastEffect effect = getCellBlastEffect();
        effect.transform.position = cell.transform.position;
        effect.StartParticleAnimation(false);
    }

    /// <summary>
    /// A random cell of the given type on the board, other than the one at (x, y); null when there is
    /// none.
    /// </summary>
    public RYCell getRandomCellFromCells(Almevia.CellTypes type, int x, int y, Almevia.IngredientSet set, int rows, int columns)
    {
        // rows and columns bound the scan and must fit CELL_HOLDER's dimensions, or the indexing
        // throws IndexOutOfRangeException.
        RYCell[,] cells = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;
        List<RYCell> found = new List<RYCell>();
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                // Only the single position (x, y) is excluded. With x = 2 and y = 3, cells (2, 5)
                // and (4, 3) are still candidates. Empty array slots are skipped.
                if ((i != x || j != y) && cells[i, j] != null && cells[i, j].CELL_TYPE == type)
                {
                    found.Add(cells[i, j]);
                }
            }
        }
        // Random.Range with int arguments excludes its upper bound. With 4 matches it yields an
        // index from 0 to 3, each equally likely. An empty list returns null before Range is
        // called.
        return found.Count == 0 ? null : found[UnityEngine.Random.Range(0, found.Count)];
    }
}
