using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.EventSystems;


public partial class RYGridManager : MonoBehaviour {

    public GameObject m_GridBaseUnitOrth;
    public GameObject m_GridPanelOrth;
    public GameObject m_GridBackground;
    public GameObject m_GridBackground_top;

    public GameObject m_GridBackground_gradient;
    public RYPiecesMechanism m_piecesMechanism;
    public GameObject m_cellUnit;


    [SerializeField]
    private GameObject pSpawnIndicator;
    [SerializeField]
    GameObject m_GridBackground_gradient_top;
    [SerializeField]
    private GameObject p_colorCandy;
    [SerializeField]
    private GameObject p_BonusStar;
    
    //holders
    [SerializeField]
    private RYGridTrackManager mTrackManager;
    [SerializeField]
    private RYBoosterSelectionManager mBoosterSelectionManager;
    [SerializeField]
    private RYGridHiddenObjectManager mHiddenObjectManager;
    [SerializeField]
    public RYGridLargeBlockerManager mLargeBlockerObjectManager;

    private SpriteRenderer mNewTopGradient;

    private GameObject mBaseHolder;
    private GameObject mCellHolder;

    [SerializeField]
    private float m_finalAlpha = 0.6f;
    [SerializeField]
    private float m_overlayTime = 0.25f;


    #region IGM_Hint
    private float m_hintRemainingTime = 5.0f;
    [SerializeField]
    RYHintTrail mHintTrail;
    List<GameObject> mPooledMusroomConnections;
    bool mTutorialInViewWhenPointerUp = false;
    bool mCellsAreAdjacent = false;
    private bool m_hintShowing = false;
    private bool mIsTableClothAnimating;

    float HINT_TIME {
        get {
            float hintTimer =RYGridConfigManger.Instance().getHintTimeInSeconds();
            return hintTimer;
        }
    }

    public float HINT_REMAING_TIME {
        set {
            m_hintRemainingTime = value;
        }
    }
    #endregion

    #region IGM_TableCloth
    private float mTableClothRemaingTime = 5.0f;
    private Almevia.Collectibles mTableClothId;
    [HideInInspector]
   public GameObject m_currentGrid;
    [HideInInspector]
    public GameObject m_currentGridParent;

    [HideInInspector]
    public GameObject m_currentGridBackground;
    float TABLE_CLOTH_TIME {
        get {
            float tableclothTime =RYGridConfigManger.Instance().GetTableClothAnimationTime();

			return tableclothTime;
        }
    }
    #endregion

    [SerializeField]
    Almevia.GridGamePlayState mGridGamePlayState;

    public RYGridManager()
    {
    }

	public bool TutorialMatchWhenPointerUp
	{
		get { return mTutorialInViewWhenPointerUp; }
	}

    int m_GridRowCount = 7;
    int m_GridColumnCount = 7;

    public float getValueForCurve(float time, int index) {
        if (index >= levelBalanceData.attemptCurve.Length) {
            index = 0;
        }
        return levelBalanceData.attemptCurve[index].Evaluate(time);
    }

    public float getValueFormMoveCurve(float time,Almevia.GameBalancingMovesCurve curve = Almevia.GameBalancingMovesCurve.eDefault) {
		return levelBalanceData.moveCurve[(int)curve].Evaluate (time);
	}

	public float getValueFormMoveCurveAfterMaxAttempts (float time)
	{
		return levelBalanceData.moveCurveAfterMaxAttempts [0].Evaluate (time);
	}

	public Almevia.GridGamePlayState GRID_PLAY_STATE {
		get {return mGridGamePlayState;}
		set { mGridGamePlayState = value; }
	}

    [SerializeField]
    GameObject p_collectible;

    [SerializeField]
    GameObject p_portal;

    [SerializeField]
    private LevelBalancingData levelBalanceData;

    private int mMagicWandMatchCount;


    #region Grid Cell Related values and Algorithms
    [SerializeField]
    private RYCell[,] m_cells;
    [SerializeField]
    private RYCellDetails[,] m_intial_cells_state;
    [SerializeField]
    private GameObject[,] m_gridPositions;

    [SerializeField]
    private List<RYCell> m_matchedCells;
    [SerializeField]
    private List<RYCell> m_boosterSelectedCells;

    private bool m_isGridBusy;
    private bool mCanSpredTablelCloth;
    public int m_validMatchLength = 3;

    private float m_baseWidth;
    private float m_baseHeight;
    private float m_gridBaseLeftMostPos;
    private float m_gridBaseRightMostPos;
    private float m_gridBaseTopMostPos;
    private float m_gridBaseBottomMostPos;

    [SerializeField]
    private SpriteRenderer[] m_TotalBorderRenderer = new SpriteRenderer[3];
    [SerializeField]
    private List<RYCell> m_rewardSelectedCells = new List<RYCell>();

    public GameObject[,] GRID_POSITIONS {
        get {
            return m_gridPositions;
        }
    }

    public bool INGREDIENTS_FALLING {
        get {
            return m_isCellsFalling || !postCellFallComplete;
        }
    }
    [SerializeField]
    private bool postCellFallComplete = true;

    public bool CAN_SPRED_TABLECLOTH {
        get {
            return mCanSpredTablelCloth;
        }
        set {
            mCanSpredTablelCloth = value;
        }
    }

    private readonly List<Almevia.CellTypes> kIntractableCells = new List<Almevia.CellTypes>() { Almevia.CellTypes.eNormal, Almevia.CellTypes.eGlaze, Almevia.CellTypes.eCandies };
	List<RYCell> swapCell = new List<RYCell>();
	bool mInGameBoosterUsageDone = true;
	List<RYCell> replacerCell = new List<RYCell>();
	
	public RYCell[,] CELL_HOLDER {
		get {
			return m_cells;
		}
	}

    public int TOTAL_ROWS {
        get {
            return m_GridRowCount;
        }
    }

    public int TOTAL_COLUMNS {
        get {
            return m_GridColumnCount;
        }
    }
    #endregion

    #region Tutorials
   
    [SerializeField]
    GameObject pTutorialBlackPanel;
    [SerializeField]
    GameObject pTutorialWhitePanel;
    [SerializeField]
    GameObject pTutorialHand;

    // Designs need more extra space for arrow filling,
    // so the highlight cells were not big enough, another one is added for this purpose.
    [SerializeField]
    GameObject pBlackOverlay;

    [SerializeField]
    GameObject p_arrow;
    
    GameObject mTutorialBlackPanel;
    GameObject mTutorialWhitePanel;
    GameObject mTutorialGoalPanel;
    GameObject mTutorialMovesPanel;
    GameObject mTutorialHand;

    GameObject mTutorialPart;
    SpriteRenderer mBlackOverlayRender;

    bool m_tutorialForwadMatching = true;
    List<RYMoveArrow> mMoveArrows = new List<RYMoveArrow>();
    #endregion

    #region Story Related things
    [SerializeField]
    GameObject p_stick;
    [SerializeField]
    GameObject p_verstick;
    [SerializeField]
    public RYStickUnit[,] m_horizontalSticks;
    [SerializeField]
    public RYStickUnit[,] m_verticalSticks;
    [SerializeField]
    List<RYStickUnit> m_allAffecteSticks;

    #region
    Almevia.Positions[,] mTableClothAnimationPos;
    #endregion

    // Designs need more extra space for arrow filling, 
    // so the highlight cells were not big enough, another prefab is added for this purpose.
    [SerializeField]
    GameObject p_blckOverLay;
    [SerializeField]
    GameObject p_circularFocus;
    [SerializeField]
    GameObject m_circularFocus;
    [SerializeField]
    GameObject m_blckOvelay;
    private SpriteRenderer GradientSprite;
	private SpriteRenderer GradientSpriteChild;

    #endregion

    #region IGM_Anims
    [SerializeField]
    private RYBonusStar m_bonusStar;
    public bool m_recipeCompleted;

    [SerializeField]
    GameObject p_SwapperPrefab;
    RYSwapperRing m_currentSwapperRing;

    bool mIsIphoneX;
    GameObject m_TopGridBackground;
    #endregion

    bool alternateCredit;

    Vector3 m_firstCellPosition;

    List<RYCell> mTrackCells = new List<RYCell>();

    int m_moveTrackCounter = 0;
    int m_moveFungusCounter = 0;
    bool m_gridStarted = false;
    RYMagicBowlAlgo mMagicBowlAlgo = new RYMagicBowlAlgo();
    public float ScaleFact = 1;
    float mTutorialWaitTime = 20;

    bool m_isCoroutineAlreadyStarted;
    bool m_stopThrowingRewards = false;

    bool m_allMoveEffectsCompleted = false;
    bool m_kitchenActivityCompleted = false;

	public bool mIsBasketCollectionExists = false;

    public bool m_introCompleted;
    public bool mIsVirtualItemUsed;

    #region Collectable and Portals

    bool mCollectibleExistForCurrentGrid = false;
    int m_consecutiveMovesMadeWithoutFungusRemoval;
    bool m_adjcentWrongMatchForSpider;
    bool m_adjecentWrongMatchForMussels;
    int  m_consecutiveMovesMadeAwayFromMussels;
    bool mStarExistForCurrentGrid = false;
    List<Almevia.Positions> mInvalidPositionsForStar = new List<Almevia.Positions>() { Almevia.Positions.eBottomLeft, Almevia.Positions.eBottomRight, Almevia.Positions.eTopLeft, Almevia.Positions.eTopRight };//valid positions for star to fly


    public RYPortal[,] m_portalCells;

    public int mTelePortIndex = -1;

    RYCollectible[,] m_collectiblesLayout;

    #endregion
    bool mCellSpawnAnimationCompleted;
    Vector3 mgridLocalPosForAnimation;
    GameObject mHorizontalStickHolder;
    GameObject mVerticalStickHolder;
    #region Track Related Code

    List<Track> mCurrentTracks;
    List<int> mTrackLayout;
    Vector3 m_trackerCellLocalScale;

    #endregion

    public Almevia.IngredientBlockers[] blockerWithColor = new Almevia.IngredientBlockers[] { Almevia.IngredientBlockers.eNormalCounterBlocker, Almevia.IngredientBlockers.eStagnantCounterBlocker, Almevia.IngredientBlockers.eMovingCounterBlocker,Almevia.IngredientBlockers.eColorNormalCounterBlocker, Almevia.IngredientBlockers.eColorStagnantCounterBlocker,Almevia.IngredientBlockers.eColorMovingCounterBlocker,Almevia.IngredientBlockers.eWobblyJelly};
    bool m_canMoveCounterBlockers = true;
    bool m_canSpawnColorEaters = true;

    #region Game Event Tutorials
    event GameEvent OnGameEvent;
    #endregion

    #region Boosters

    int[] mBoosterAffectCellsCount = new int[6];
    int[] mMatchedCellsCountByIngredientType = new int[6];

    Almevia.IngredientBlockers[] mBlockerReqCircularSelectionAnim = new Almevia.IngredientBlockers[] { Almevia.IngredientBlockers.eMovingCounterBlocker, Almevia.IngredientBlockers.eNormalCounterBlocker ,Almevia.IngredientBlockers.eStagnantCounterBlocker,Almevia.IngredientBlockers.eChocolateMonster,Almevia.IngredientBlockers.ePumpkin, Almevia.IngredientBlockers.eColorMovingCounterBlocker, Almevia.IngredientBlockers.eColorNormalCounterBlocker, Almevia.IngredientBlockers.eColorStagnantCounterBlocker,Almevia.IngredientBlockers.eJumpingChocolateMonster,Almevia.IngredientBlockers.ePlant,Almevia.IngredientBlockers.eJumpingBunny,Almevia.IngredientBlockers.eLargeBlockerBottom};
	Almevia.IngredientBlockers[] mUnshakableBlockers = new Almevia.IngredientBlockers[] { Almevia.IngredientBlockers.eMovingCounterBlocker, Almevia.IngredientBlockers.eNormalCounterBlocker ,Almevia.IngredientBlockers.eStagnantCounterBlocker,Almevia.IngredientBlockers.eChocolateMonster,Almevia.IngredientBlockers.ePumpkin,Almevia.IngredientBlockers.eCandyBasket,Almevia.IngredientBlockers.eCrabCrate,Almevia.IngredientBlockers.eWoodenCrate, Almevia.IngredientBlockers.eColorMovingCounterBlocker, Almevia.IngredientBlockers.eColorNormalCounterBlocker, Almevia.IngredientBlockers.eColorStagnantCounterBlocker,Almevia.IngredientBlockers.eJumpingChocolateMonster,Almevia.IngredientBlockers.eBreadToaster,Almevia.IngredientBlockers.ePopCornMachine,Almevia.IngredientBlockers.eJumpingBunny};

	private int m_SpawnOilOnBooster;

    public List<RYCell> getVerticalBoosterAffectedCells(RYCell cellContainingBooster, Almevia.Positions direction, bool includeMatchedCells = false) {
        List<RYCell> verticalCells = new List<RYCell>();
        int length = cellContainingBooster.CELL_BOOSTER_RANGE;
        int rangeLength = 3;
        switch (length) {
        case 1:
            rangeLength = 3;
            break;
        case 2:
            rangeLength = 5;
            break;
        case 3:
            rangeLength = 7;
            break;
        case 4:
            rangeLength = 9;
            break;
        }
        rangeLength -= 1;
        for (int i = 0; i < (rangeLength / 2); i++) {
            RYCell cell = null;
            if (direction == Almevia.Positions.eTop) {
                cell = getCellAtPosition(cellContainingBooster.X - 1 - i, cellContainingBooster.Y);
                if (cell != null) {
                    if (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, cell.CELL_BLOCKER))) {
                        if (!(cell.CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX != cell.CELL_INDEX)) {
                            if (cell != null && cell.CELL_TYPE != Almevia.CellTypes.eInvalid && cell.CELL_TYPE != Almevia.CellTypes.eItem) {
                                if (m_matchedCells != null && !m_matchedCells.Contains(cell) || includeMatchedCells) {
                                    verticalCells.Add(cell);
                                }
                            }
                        }
                    }
                }
            } else if (direction == Almevia.Positions.eBottom) {
                cell = getCellAtPosition(cellContainingBooster.X + 1 + i, cellContainingBooster.Y);
                if (cell != null) {
                    if (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, cell.CELL_BLOCKER))) {
                        if (!(cell.CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX != cell.CELL_INDEX)) {
                            if (cell != null && cell.CELL_TYPE != Almevia.CellTypes.eInvalid && cell.CELL_TYPE != Almevia.CellTypes.eItem) {
                                if (m_matchedCells != null && !m_matchedCells.Contains(cell) || includeMatchedCells) {
                                    verticalCells.Add(cell);
                                }
                            }
                        }
                    }
                }
            }
        }
        return verticalCells;
    }

    public List<RYCell> getHorizontalBoosterAffectedCells(RYCell cellContainingBooster, Almevia.Positions direction, bool includeMatchedCells = false) {
        List<RYCell> horizontalCells = new List<RYCell>();
        int length = cellContainingBooster.CELL_BOOSTER_RANGE;

        int rangeLength = 3;
        switch (length) {
        case 1:
            rangeLength = 3;
            break;
        case 2:
            rangeLength = 5;
            break;
        case 3:
            rangeLength = 7;
            break;
        case 4:
            rangeLength = 9;
            break;
        }

        rangeLength -= 1;
        for (int i = 0; i < (rangeLength / 2); i++) {
            RYCell cell = null;
            if (direction == Almevia.Positions.eLeft) {
                cell = getCellAtPosition(cellContainingBooster.X, cellContainingBooster.Y - 1 - i);
                if (cell != null) {
                    if (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, cell.CELL_BLOCKER))) {
                        if (!(cell.CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX != cell.CELL_INDEX)) {
                            if (cell.CELL_TYPE != Almevia.CellTypes.eInvalid && cell.CELL_TYPE != Almevia.CellTypes.eItem) {
                                if (m_matchedCells != null && !m_matchedCells.Contains(cell) || includeMatchedCells) {
                                    horizontalCells.Add(cell);
                                }
                            }
                        }
                    }
                }
            } else if (direction == Almevia.Positions.eRight) {
                cell = getCellAtPosition(cellContainingBooster.X, cellContainingBooster.Y + 1 + i);
                if (cell != null) {
                    if (!RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) || (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER) && RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(cellContainingBooster.CELL_INDEX, cell.CELL_BLOCKER))) {
                        if (!(cell.CELL_BLOCKER == Almevia.IngredientBlockers.eWobblyJelly && cellContainingBooster.CELL_INDEX != cell.CELL_INDEX)) {
                            if (cell != null && cell.CELL_TYPE != Almevia.CellTypes.eInvalid && cell.CELL_TYPE != Almevia.CellTypes.eItem) {
                                if (m_matchedCells != null && !m_matchedCells.Contains(cell) || includeMatchedCells) {
                                    horizontalCells.Add(cell);
                                }
                            }
                        }
                    }
                }
            }
        }
        return horizontalCells;
    }
    #endregion


    #region Power Ups

    bool m_canChangeCupcakeType = true;
    #endregion

    public void focusOnCellWithOverLay(int cellId, int tutId) {
        if (m_blckOvelay == null) {
            m_blckOvelay = GameObject.Instantiate(p_blckOverLay);
        }
        m_blckOvelay.transform.localScale = Vector3.one;

        float height =  (Camera.main.orthographicSize * 2);
        float width = height*Camera.main.aspect;
		float offset = (height*0.48f/m_GridRowCount);
		m_blckOvelay.transform.localScale = new Vector3 ((width) * 156/100, (height* 0.48f)*160/100 , 1.0f);
		m_blckOvelay.gameObject.SetActive (true);
		m_blckOvelay.transform.SetParent (m_currentGrid.transform);
		m_blckOvelay.transform.localPosition = new Vector3 (0, -2.4f, 0);
        if (m_circularFocus == null) {
            m_circularFocus = GameObject.Instantiate(p_circularFocus);
        }
        m_circularFocus.transform.SetParent(m_currentGrid.transform);
        m_circularFocus.transform.localPosition = new Vector3(0,-2.4f, 0);
        m_circularFocus.SetActive(true);

        int row = getRowIndexById(cellId);
        int col = getColumnIndexById(cellId);

        if (tutId == 378) {
            m_cells[row, col].changeSortingOrder(30);
        }
        m_circularFocus.transform.position = m_cells[row, col].gameObject.transform.position;
    }

    public void hideFocusOverlay() {
        if(m_blckOvelay != null){
            m_blckOvelay.gameObject.SetActive (false);
        }
        if(m_circularFocus != null){
            m_circularFocus.SetActive (false);
        }
        // set back to default
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null) {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 121) {
                List<object> matchCells = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS;
                for (int i = 0; i < matchCells.Count; i++) {
                    int matchPosition = System.Convert.ToInt32(matchCells[i]);
                    int row = getRowIndexById(matchPosition);
                    int col = getColumnIndexById(matchPosition);
                    m_cells[row, col].changeSortingOrder(12);
                }

                for (int i = 0; i < mMoveArrows.Count; i++) {
                    mMoveArrows[i].ChangeSortingOrder(14);
                }
            }
        }
    }
	float getComboMultiplier()
	{
		float multiplier = 1.0f;
		List<GoalDetail> details = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		
		bool containsRecipe = false;
		for(int i=0; i<details.Count; ++i)
		{
			if(details[i].COUNT > 0 && details[i].GOAL_TYPE == Almevia.GoalType.eRecipe){
				containsRecipe = true;
				break;
			}
		}
		
		if(containsRecipe && m_matchedCells !=null && m_matchedCells.Count > 0){
			int matchedCellCount = m_matchedCells.Count;
			
			List<int> lenghts = RYConfigManager.SharedInstance().comboMultiplierLengths();
			for(int i=lenghts.Count-1; i>=0; --i)
			{
				if(matchedCellCount >= lenghts[i])
				{
					multiplier = RYConfigManager.SharedInstance().getComboMultipliers (lenghts [i]);
					break;
				}
			}
		}
		
		return multiplier;
	}
	
	IEnumerator playComboMultiplier()
	{
		
		float multiplier = getComboMultiplier();
		
		if(multiplier > 1)
		{
			RYComboMultiplierBehaviour component = m_fxController.GetComponent<RYComboMultiplierBehaviour> ();
			
			if(component != null){
				component.setMultiplierText(multiplier);
				component.animateIn((int)multiplier);
			}
			yield return new WaitForSeconds(component.timeToWaitToAnimateOut("comboMultiplier"));
		}
		else{
			yield return new WaitForSeconds(0.5f);
		}
	}

    void animateOverLay(float fromAlpha, float toAlpha, float inTime, bool hasCallback = true, bool inIsOverlayRequired = false) {
        if (inIsOverlayRequired) {
            animateBlackOverlay(fromAlpha, toAlpha, inTime);
        }
        if (hasCallback) {
            DG.Tweening.DOTween.To(changeAlphaOfOverLay, fromAlpha, toAlpha, inTime);
        } else {
            DG.Tweening.DOTween.To(changeAlphaOfOverLay, fromAlpha, toAlpha, inTime);
        }
    }

    void rewardLastFallAnimCompleted(int i) {
        RYUtilities.LogText("last reward animation completed start blasting booster");
        if (i != -1)
            try {
            } catch {
            }

        base.StartCoroutine(startBlastingBoosters());

        return;
    }

    void rewardFallAnimCompleted(int i) {
        if (i != -1)
            try {
					m_rewardSelectedCells[i].changeSortingOrder(16);
				m_rewardSelectedCells[i].gameObject.transform.DOPunchScale(new Vector3(0.1f,0.1f,0.1f), 2.0f, 0, 0);
				m_rewardSelectedCells[i].updateCellDisplay (true);
            } catch {
            }
    }

    IEnumerator startBlastingBoosters() {
        yield return new WaitForSeconds(0.35f);
        base.StartCoroutine(blastCellBoosterAllAtOnce());

        yield return null;
    }

	bool m_napkinAnimating;

    public void scaleUpLevelCompleteStar() {
        if (m_bonusStar != null) {
            m_bonusStar.scaleUp();
        }
    }

    public void hideBonusStar() {
        if (m_bonusStar != null) {
            m_bonusStar.gameObject.SetActive(false);
        }
    }

    void playLevelCompleteSFXForEachRow(int row) {
        switch (row % 3) {
        case 0:
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_01, false, 0f, 1f, 1f);
            break;
        case 1:
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_02, false, 0f, 1f, 1f);
            break;
        case 2:
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_03, false, 0f, 1f, 1f);
            break;
        default:
            break;
        }
    }

	IEnumerator blastCellBoosterAllAtOnce() {
		if (m_boosterSelectedCells != null && m_boosterSelectedCells.Count > 0) {
			for (int i = 0; i < m_boosterSelectedCells.Count; ++i) {                    
				m_boosterSelectedCells[i].HandleBoosterClick();
			}
			yield return new WaitForSeconds(0.5f);
		}

		CUSTOM_EVENT_GAME_BREAKDOWN = 5;

		if (m_rewardSelectedCells.Count > 1) {
			m_boosterSelectedCells.Add(m_rewardSelectedCells[0]);
			yield return new WaitForSeconds(-0.3f);
			m_boosterSelectedCells.Add(m_rewardSelectedCells[1]);
			m_boosterSelectedCells [0].isRewardBooster = true;
			m_boosterSelectedCells [0].HandleBoosterClick();
			yield return new WaitForSeconds(-0.3f);
			m_boosterSelectedCells [1].HandleBoosterClick();
			yield return new WaitForSeconds (0.15f);

			m_boosterSelectedCells = new List<RYCell>();
		}


		if ((int)mTableClothId != 0) {
			base.StartCoroutine(StartTableClothAnimation());
			yield return new WaitForSeconds(1.1f);
		}

		m_allMoveEffectsCompleted = true;
		hideOverlay();
	}

#if REPEAT_OF_RYGRIDMANAGER_TABLE_CLOTH_AND_REWARDS
    IEnumerator StartTableClothAnimation() {
        bool isCompleted = false;
		mTableClothAnimationPos = new Almevia.Positions[m_GridRowCount, m_GridColumnCount];
		for (int j = 0; j < m_cells.GetLength (0); ++j) {
			for (int k = 0; k < m_cells.GetLength (1); ++k) {
				if (m_cells [j, k] != null) {
					mTableClothAnimationPos [j, k] = m_cells [j, k].CELL_POSITION;
				}
			}
		}

		RYTransactionManager.SharedData ().SetPersistentManagerData (Almevia.DataType.TABLE_CLOTH_TOUCHED, new List<Almevia.Positions>());
        RYTransactionManager.SharedData().SetPersistentManagerData(Almevia.DataType.TABLE_CLOTH_COUNT, m_cells.GetLength(0) * m_cells.GetLength(1));
        mIsTableClothAnimating = true;
		for (int j = 0; j < m_cells.GetLength (0); ++j) {
			for (int k = 0; k < m_cells.GetLength (1); ++k) {
                if (m_cells[j, k] != null) {
					m_cells [j, k].updateCellCategory (0);
				}
			}
		}
        List<int> locations = new List<int>() { 4, 5,0,1,2,3,6 ,7,8,9,10,11,12,13,14,15,16,17,18,19, 20,21,22,23,24,25,26,27,28,29,30, 31,32,33,34,35,36,37,38,39,40, 41,42,43,44,45,46,47, 48,49,50,51,52,53,54,55,56};
        locations.Shuffle();
        for (int i = 0; i < 49; i++) {
            if (Abletocall == true) {
                Abletocall = false;
				executiontablecloth(locations[i]);
                CallTouch = true;
				while (CallTouch == true) {
					if (Abletocall == true) {
						break;
					}
					yield return new WaitForSeconds(0.05f);
				}
            } else {
                while (CallTouch == true) {
                    if (Abletocall == true) {
                        break;
                    }
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        while (mTableClothAnimationPos.Length > 0) {
            yield return new WaitForSecondsRealtime(2);
        }

        if (isCompleted == true) {
            CAN_SPRED_TABLECLOTH = false;
            mIsTableClothAnimating = false;
            ANIMATION_COMPLETED(Almevia.IngredientType.eTableClothCollectible);
        } else {
            mIsTableClothAnimating = false;
        }
    }
#endif

    /// <summary>
    /// A method, which handles to stop black overlay
    /// </summary>
    public void stopBlackOverlay() {
        if (mBlackOverlayRender != null) {
            mBlackOverlayRender.DOKill();
            Color c = mBlackOverlayRender.color;
            c.a = 0.0f;
            mBlackOverlayRender.color = c;
        }
    }
    
    public IEnumerator levelCompleteRewards() {
        CUSTOM_EVENT_GAME_BREAKDOWN = 5;
		m_allMoveEffectsCompleted = true;

        boardRewardsDistributed = true;

#if  !TESTING_NEW_CODE
        string rewardSequence = RYConfigManager.SharedInstance().boardCompleteRewards();
		string[] finalResult = rewardSequence.Split(',');
		foreach(string rewardType in finalResult)
		{
			if(rewardType.Trim() == "0") //Booster action
			{
				if (m_boosterSelectedCells != null && m_boosterSelectedCells.Count > 0) {
					for (int i = 0; i < m_boosterSelectedCells.Count; ++i) {                    
						m_boosterSelectedCells[i].HandleBoosterClick();
					}
					
					yield return new WaitForSeconds(0.75f);
				}
			}
			else if(rewardType.Trim() == "1") //credit animation 
			{
				if (m_rewardSelectedCells.Count > 1) {
					int randomBeep = UnityEngine.Random.Range (0,3);
					if(randomBeep == 0){
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_01, false, 0f, 1f, 1f);	
					}else if(randomBeep == 1){
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_02, false, 0f, 1f, 1f);
					}else{
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_03, false, 0f, 1f, 1f);
					}
				
					m_boosterSelectedCells.Add(m_rewardSelectedCells[0]);
					yield return new WaitForSeconds(0.0f);
					m_boosterSelectedCells.Add(m_rewardSelectedCells[1]);
					
					m_boosterSelectedCells [0].isRewardBooster = true;
					m_boosterSelectedCells [0].HandleBoosterClick();
					yield return new WaitForSeconds(0.0f);
					m_boosterSelectedCells [1].HandleBoosterClick();
					yield return new WaitForSeconds(0.4f);
					
					m_boosterSelectedCells = new List<RYCell>();
				}
			}
			else if(rewardType.Trim() == "2") //celebration
			{
				
				if ((int)mTableClothId != 0) {
        			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_tablecloth, false, 0f, 1f, 1f);
					base.StartCoroutine(StartTableClothAnimation());
					yield return new WaitForSeconds(1.1f);
				}
			}
		}
#else

        var rewardList = RYConfigManager.SharedInstance().boardCompleteRewardsList();
		int rewardIndex = 0;
		while(rewardIndex < rewardList.Count)
		{
			var rewardType = rewardList[rewardIndex];


            if (rewardType == Almevia.GAMEPLAY_REWARD.PARTIAL_MOVE_OR_HINT.ToSafeString())
            {
                reward_ID = rewardIndex;
                if (m_boosterSelectedCells != null && m_boosterSelectedCells.Count > 0)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_progress_boosterchop, false, 0f, 1f, 1f);
                    yield return new WaitForSeconds(0.5f);

                    //Activating Partial Move
                    for (int i = 0; i < m_boosterSelectedCells.Count; ++i)
                    {
                        m_boosterSelectedCells[i].HandleBoosterClick();
                    }

                    yield return new WaitForSeconds(0.7f);
                }

                var partialMoves = RYGamePlayer.SharedInstance().getPartialMoveCount();
                while (partialMoves > 0)
                {
                    var hints = 1;
                    DOTween.To(() => m_hintRemainingTime, x => m_hintRemainingTime = x, HINT_TIME - hints, 0.3f).SetUpdate(true);

                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_progress_hint, false, 0f, 1f, 1f);
                    yield return new WaitForSeconds(0.8f);

                    partialMoves--;
                }

                yield return new WaitForSeconds(0.5f);
            }
			else if(rewardType == Almevia.GAMEPLAY_REWARD.REWARD_CANDY.ToSafeString()) //credit animation 
			{
				if (RYGamePlayer.SharedInstance().FIND_TYPE != Almevia.CreditType.eInvalid) {
					int randomBeep = UnityEngine.Random.Range (0,3);
					if(randomBeep == 0){
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_01, false, 0f, 1f, 1f);	
					}else if(randomBeep == 1){
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_02, false, 0f, 1f, 1f);
					}else{
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_candy_03, false, 0f, 1f, 1f);
					}
				
					m_boosterSelectedCells.Add(m_rewardSelectedCells[0]);
					yield return new WaitForSeconds(0.0f);
					m_boosterSelectedCells.Add(m_rewardSelectedCells[1]);
					
					m_boosterSelectedCells [0].isRewardBooster = true;
					m_boosterSelectedCells [0].HandleBoosterClick();
					yield return new WaitForSeconds(0.0f);
					m_boosterSelectedCells [1].HandleBoosterClick();
					yield return new WaitForSeconds(0.8f);
					
					m_boosterSelectedCells = new List<RYCell>();
				}
			}
			else if(rewardType == Almevia.GAMEPLAY_REWARD.TABLE_CLOTH.ToSafeString()) //celebration
			{
				
				if (RYGamePlayer.SharedInstance().CAN_ACCESS_TABLECLOTH) {
                    reward_ID = rewardIndex;
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_progress_tablecloth, false, 0f, 1f, 1f);
                    base.StartCoroutine(StartTableClothAnimation());
					yield return new WaitForSeconds(2.4f);
				}
			}

            rewardIndex += 1;
        }
#endif
        playLevelCompleteSFXForEachRow(1);

        yield return new WaitForSeconds(0.3f);
        playLevelCompleteSFXForEachRow(2);
        hideOverlay();
        // The boosters left on the board go off, then the level end effect plays.
        base.StartCoroutine(CheckForKitchenActivity());
    }

    void hideOverlay() {

        if (m_kitchenActivityCompleted && m_allMoveEffectsCompleted) {
            if (RYGameSceneManager.SharedInstance().mChefController != null) {
                RYGameSceneManager.SharedInstance().mChefController.IS_GRID_OVERLAY_ACTIVE = false;
                if (OnGameEvent == null) {
                    if (!RYTutorialManager.SharedInstance().FORCED_TUTORIAL) {
                        animateOverLay(m_finalAlpha, 0.0f, m_overlayTime, false, false);
                    }
                }
            }
        }
    }

    void changeAlphaOfOverLay(float alpha) {
	    try
			{
				RYGameSceneManager.SharedInstance().mGridBaseManager.changeOverLaysAlpha(alpha);
	        }
			catch {
			}
    }

    // The furthest matched index whose chop has moved the chain on: a chop reports itself done more
    // than once (its piece and its booster effects), and the chain moves on once.
    private int m_chopAdvancedIndex = -1;

    public void nextCellToChop(int index) {
		
        base.StartCoroutine(nextPieceAnim(index));
        if (index > m_chopAdvancedIndex && index < m_matchedCells.Count) {
            m_chopAdvancedIndex = index;
            base.StartCoroutine(animateNextMatchedCell(index));
        }
    }

    public List<RYCell> MATCHED_CELLS {
        get {
            return m_matchedCells;
        }
    }

    private bool m_isCellsFalling;

    private bool m_canSpawnOilSpill;

    private bool mCanHoneyMove;

    private bool mCanBunnyMove;

    private bool m_CanMoveCellEaters;
    private bool m_CanMoveChocolateMonster;
    private bool m_CanChocolateMonsterJump;
    private bool m_IsNeutralJellyActive;
    private bool m_rotateCells;

    private bool m_CanMoveTrack;
    IEnumerator displaySplash(Almevia.Positions p, Vector3 pos, RYCell cell) {
        List<RYStickUnit> list = new List<RYStickUnit>();
        List<Almevia.Positions> posList = new List<Almevia.Positions>() { Almevia.Positions.eLeft, Almevia.Positions.eRight, Almevia.Positions.eBottom, Almevia.Positions.eTop };

        for (int i = 0; i < posList.Count; ++i) {
            RYStickUnit unit = getAdjcentStickOfCell(posList[i], cell);
            if (unit != null)
                list.Add(unit);
        }

        for (int j = 0; j < list.Count; ++j) {
            if (m_allAffecteSticks.Contains(list[j])) {
                m_allAffecteSticks.Remove(list[j]);
                list[j].playStickDestoryAnimation((val) => {
                });
            }
        }
        yield return null;
    }

    void affectedSticksAnimation(int index) {
        if (index > -1 && index < m_matchedCells.Count) {
            List<RYStickUnit> sticks = getAdjcentSticksOfCell(m_matchedCells[index]);
            for (int i = 0; i < sticks.Count; ++i) {
                if (m_allAffecteSticks.Contains(sticks[i]) && sticks[i] != null) {
                    m_allAffecteSticks.Remove(sticks[i]);
                    sticks[i].playStickDestoryAnimation((val) => {
                    });
                }
            }
        }
    }

    #region Magic Hat Related
    /// <summary>
    /// A collection property, containing random cells for the magic hat
    /// </summary>
    public List<RYCell> magicalHatSelectedCells = new List<RYCell>();
    #endregion

	float mWaitTimeForTutorials = 7.0f;

    #region Booster_Cell_Details
    bool m_forceMatch;

    List<RYCell> m_forceMatchCells = new List<RYCell>();
#if REPEAT_OF_RYGRIDMANAGER_POINTER_UP
    List<RYCell> adjcentCellCaculation = new List<RYCell>();
#endif
    #endregion

    #region Honey_Requirments
    bool mSeedsFalling;
    #endregion

    bool spawnFungusForNextMove;

    bool invalidTutorialShown;

    #region Points Earning Algo
    #region Match details
    List<RYCell> m_MusselsCells = new List<RYCell>();
    #endregion
    #endregion
	
    bool m_boardShuffling;

    #region Raccoon

    float mRatChatteringTimeRemaining = 6.0f;
    #endregion

	#region Track Achievemnt Branching

    int mCurrentBreadSpawnPointIndex = 0;

    int mCurrentPopCornSpawnPointIndex = 0;

    List<RYCell> mBreadSpawnPoints = new List<RYCell>();

    List<RYCell> mPopCornSpawnPoints = new List<RYCell>();
	#endregion
}
