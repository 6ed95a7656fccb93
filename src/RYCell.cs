/*
 * Part of a board cell component for a match puzzle. It holds the cell's ingredient, blocker,
 * strength and booster state, plus data for color-eater, plant and chocolate-eating blockers, and
 * drives their DOTween and spine-style animations. Track movement works in three steps:
 * addToTrackPath collects positions, moveOnTrackPath tweens through them in reverse, and
 * moveOnTrackCompleted clears the state. The chocolate monster checks its orthogonal neighbours,
 * pulls chocolates in or jumps onto a free one, and then hands its blocker to that cell.
 * isAnimationCompleted is cleared while these animations run and is set again in their completion
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using Almevia;


public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// Serialized so a level layout can set the booster, ingredient, blocker kind and blocker
    /// strength per cell in the inspector.
    /// </summary>
    [SerializeField] private BoosterData m_booster;
    [SerializeField] private IngredientsType m_cellIndex;
    [SerializeField] private IngredientBlockers m_cellBlockerType;
    /// <summary>
    /// Blocker hit count; it is shown as the counter text for glaze, basket and color-eater cells,
    /// and drops to zero when the chocolate monster has eaten its maximum.
    /// </summary>
    [SerializeField] private int m_blocker_strength;
    /// <summary>
    /// The three blocker data objects are created in the parameterless constructor, and
    /// Update*Properties copies fields into them.
    /// </summary>
    private ColorEaterData m_colorEaterData;
    private PlantData m_plantData;
    private ChocolateEaterData m_monsterData;

    /// <summary>
    /// Unity attaches all five headers to m_invalidCell below, so they appear as labels above that
    /// field in the inspector and list the booster codes.
    /// </summary>
    [Header("Booster values 1--> Horizontal Booster")]
    [Header("Booster values 2 --> Vertical Booster")]
    [Header("Booster values 4 --> Converter Booster")]
    [Header("Booster values 8 --> 3Moves Booster")]
    [Header("Booster values 16 --> Bomber Booster")]

    [SerializeField] private bool m_invalidCell;
    /// <summary>
    /// getPath hands this out in reverse order as a new array.
    /// </summary>
    private List<Vector3> m_path;
    [SerializeField] private TextMeshPro m_CounterBlockerCountText;
    [SerializeField] private Renderer m_cellRender;
    [SerializeField] private Renderer m_blockerRender;
    [SerializeField] private Renderer m_textRender;
    [SerializeField] private int m_remainingMovesToBlockerUpdate;
    [SerializeField] private bool m_displayBroomStick;
    private bool m_canAffectHoneyJar;
    private bool mCanHoneyJarStrengthBeReduced;
    /// <summary>
    /// Set by each addToTrackPath call; when true, setRenderingOfCell may hide the cell and
    /// moveOnTrackPath applies the masking shader.
    /// </summary>
    private bool mIsCellAtEdgeOfTheTrack;
    private bool m_isAtTheEndOfTrack;
    private RYLargeBlocker m_LargeBlocker;
    private float mBoosterSpeed = 0.0725f;
    private Action<bool> oilSpilled;
    /// <summary>
    /// Goes false while a monster or chocolate animation is in flight and back to true in its
    /// completion callback.
    /// </summary>
    private bool isAnimationCompleted = true;
    /// <summary>
    /// Filled in arrival order by addToTrackPath, reversed in place when the move starts, and
    /// cleared when it ends.
    /// </summary>
    private List<Vector3> m_trackMovePath = new List<Vector3>();
    private bool cellMoving;
    /// <summary>
    /// getPathIds returns a reversed copy, so callers never change this list.
    /// </summary>
    private List<int> m_pathIds = new List<int>();
    [SerializeField] private int x_CoOrdinate;
    [SerializeField] private int y_CoOrdinate;
    public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField] private cellSpinAnimationModel m_blockerSpinModel;
    private int mInitialBunnyStrength, mInitialbunnyMoves, mBunnyMoves;
    private int mInitialHoneyStrength;
    private int mInitialHoneyData;
    private IngredientBlockers mSpawnBlocker;
    private bool mUpdateDisplay;
    /// <summary>
    /// Row indices that have already selected this cell; isAlreadySelectedByRow checks against
    /// them.
    /// </summary>
    private List<int> m_selectedRowIndicess = new List<int>();
    private bool mAffectedByColorBomb;
    public int m_matchIndex;
    /// <summary>
    /// Cleared while a chocolate is reserved by the monster or flying towards it, which keeps it
    /// out of every edible-neighbour scan.
    /// </summary>
    private bool mCandyAvailableToEat = true;
    private int mAffectedBooster;
    /// <summary>
    /// -1 means the cell has not moved, so CELL_GRID_POSITION_INDEX computes the index from the
    /// coordinates instead.
    /// </summary>
    private int m_cellMovedAtGridPosition = -1;
    private bool m_allowMultipleBlockerDestruction;
    [SerializeField] private bool m_blockerDestroyedInThisTurn;
    private List<int> mJellyAdjacentCellsType;
    private IngredientsType mIcingFlowerIngredientType;
    private List<RYCell> cellsAffectedLeftSide = new List<RYCell>();
    private List<RYCell> cellsAffectedRightSide = new List<RYCell>();
    private List<RYCell> cellsAffectedBottomSide = new List<RYCell>();
    private List<RYCell> cellsAffectedTopSide = new List<RYCell>();

    private List<RYCell> cellsAffectedLeftSideCrossBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedRightSideCrossBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedBottomSideCrossBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedTopSideCrossBlaster = new List<RYCell>();

    private List<RYCell> cellsAffectedTopLeftSideDiagonalBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedTopRightSideDiagonalBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedBottomLeftSideDiagonalBlaster = new List<RYCell>();
    private List<RYCell> cellsAffectedBottomRightSideDiagonalBlaster = new List<RYCell>();

    private List<RYCell> cellsAffectedBomberSide = new List<RYCell>();
    private List<RYCell> cellsAffectedBroomStickSide = new List<RYCell>();

    private bool IsNewBoosterEffectCompleted = true;
    private bool m_allAffectedCellsDestroyed = true;
    private float mEachBoosterAffectedCellBlastDelay = 0.1875f;
    private bool isCustomBoosterActionCompleted = true;
    private bool m_canAnimateHoneyJar;
    public bool moveCellEffectStarted;
    private bool mIsAvailableToThrowSeed = true;
    private Vector3 m_MagicWandItemSourcePos = Vector3.zero;
    private Vector3 m_MagicWandItemDestination = Vector3.zero;

    /// <summary>
    /// Starts with no ingredient and fresh data objects, so the Update*Properties methods can write
    /// into them without null checks.
    /// </summary>
    public RYCell()
    {
        m_cellIndex = IngredientsType.eNone;
        m_colorEaterData = new ColorEaterData();
        m_plantData = new PlantData();
        m_monsterData = new ChocolateEaterData();
    }

    /// <summary>
    /// Takes only the ingredient and the three data objects, through the source's properties; the
    /// blocker type, strength, booster and all other fields keep their defaults.
    /// </summary>
    public RYCell(RYCell cpCell)
    {
        m_cellIndex = cpCell.m_cellIndex;
        m_colorEaterData = cpCell.COLOR_EATER_DATA;
        m_plantData = cpCell.PLANT_DATA;
        m_monsterData = cpCell.MONSTER_DATA;
    }

    public bool CAN_AFFECT_HONEY_JAR
	{
		get { return m_canAffectHoneyJar; }
		set { m_canAffectHoneyJar = value; }
	}

    /// <summary>
    /// Gives the counter text the black-border font material through the localization manager.
    /// </summary>
    public void IntializeTMP()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_CounterBlockerCountText, FontMatType.eBlackBorder);
    }

    
    public bool CAN_HONEYJAR_STRENGTH_REDUCED
    {
        get { return mCanHoneyJarStrengthBeReduced; }
        set { mCanHoneyJarStrengthBeReduced = value; }
    }
	public int INITIAL_HONEY_DATA {  get { return mInitialHoneyStrength; } }
 
    /// <summary>
    /// Returns null when no path is set; otherwise a new array in reverse order, e.g. stored [a, b,
    /// c] gives [c, b, a]. m_path itself is left unchanged.
    /// </summary>
    public Vector3[] getPath()
    {
        Vector3[] inPath = null;

        if (m_path != null)
        {
            inPath = new Vector3[m_path.Count];

            for (int i = m_path.Count - 1; i >= 0; i--)
                inPath[m_path.Count - 1 - i] = m_path[i];
        }

        return inPath;
    }

    /// <summary>
    /// The edge flag is overwritten on each call, so the last position added decides whether the
    /// cell counts as at the track edge.
    /// </summary>
    public void addToTrackPath(Vector3 pos, bool val)
    {
        m_trackMovePath.Add(pos);
        mIsCellAtEdgeOfTheTrack = val;
    }

    /// <summary>
    /// Writes the strength directly; no display refresh happens here.
    /// </summary>
    public void SetBlockerStrengthForhoneyJar(int inStrength)
    {
        m_blocker_strength = inStrength;
    }

    /// <summary>
    /// Plays the star push animation once and returns to the normal state through
    /// enteredNormalState when it finishes.
    /// </summary>
    public void playPushAnimationForStar()
    {
        string animationName = "star_idle_2";
        m_cellSpinModel.playAnimationNoRandom(animationName, false, (vl) => { enteredNormalState();});
    }
    /// <summary>
    /// Hiding is only honoured for a cell at the track edge; any other request to hide becomes a
    /// request to show, so inner cells stay visible during the move.
    /// </summary>
    public void setRenderingOfCell(bool val)
    {
        if (!val && !mIsCellAtEdgeOfTheTrack)
        {
            val = true;
        }

        if(m_blockerSpinModel != null)
        {
            m_blockerSpinModel.SetRendering(val);
        }

        if(m_cellSpinModel != null)
        {
            m_cellSpinModel.SetRendering(val);
        }
    }
    public bool IS_AT_END_OF_TRACK { get { return m_isAtTheEndOfTrack; } set { m_isAtTheEndOfTrack = value; } }
    /// <summary>
    /// Reversing in place makes the tween start at the last added position and end at the first.
    /// For example, adds p1, p2, p3 give the route p3, p2, p1 over 3 × 0.15 = 0.45 s. With an empty
    /// list, only the flags are reset.
    /// </summary>
    public void moveOnTrackPath()
    {
        if (m_trackMovePath.Count > 0)
        {
            bool updateOrder = false;
            m_trackMovePath.Reverse();
            Vector3[] path = m_trackMovePath.ToArray();
            setRenderingOfCell(false);


            // A cell at the edge gets the masking shader, and a color eater's counter is hidden.
            if (mIsCellAtEdgeOfTheTrack)
            {
                if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
                {
                    updateOrder = true;
                    m_CounterBlockerCountText.gameObject.SetActive(false);
                }

                changeShader(RYCellDisplayManager.SharedInstance().getMaskingShader());
            }
            
            // This runs after the edge block, so a color eater that is at the edge but not at the
            // end of the track shows its counter again, at order 15, above the text renderer's 14
            // set in Awake.
            if (!m_isAtTheEndOfTrack)
            {
                if(m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
                {
                    m_CounterBlockerCountText.gameObject.SetActive(true);
                    m_CounterBlockerCountText.sortingOrder = 15;
                }
            }

            // A single point uses DOMove, which takes a fixed 0.15 s.
            if (path.Length > 1)
            {
                transform.DOPath(path, path.Length * 0.15f, PathType.Linear, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(moveOnTrackCompleted);
            }
            else
            {
                transform.DOMove(path[0], 0.15f).SetEase(Ease.Linear).OnComplete(moveOnTrackCompleted);
            }
        }
        else
        {
            moveOnTrackCompleted();
        }
    }

    /// <summary>
    /// Resets both track flags and empties the path so the next round of addToTrackPath starts
    /// fresh; the masking shader is not restored here.
    /// </summary>
    void moveOnTrackCompleted()
    {
        m_isAtTheEndOfTrack = false;
        mIsCellAtEdgeOfTheTrack = false;
        m_trackMovePath.Clear();
    }
    

    /// <summary>
    /// Copies the four listed fields into this cell's own object; other fields such as m_isNoisyRat
    /// keep their values and are set through setRatNoise.
    /// </summary>
    public void UpdateColorEaterProperties(ColorEaterData data)
    {
        m_colorEaterData.m_remainingIngredientLeftToEat = data.m_remainingIngredientLeftToEat;
        m_colorEaterData.m_blockerBehaviour = data.m_blockerBehaviour;
        m_colorEaterData.m_movesToJump = data.m_movesToJump;
        m_colorEaterData.m_remainingMovesToBlockerUpdate = data.m_remainingMovesToBlockerUpdate;
    }

    /// <summary>
    /// Copies the plant's strength, ingredient type and spawn total into this cell's plant data.
    /// </summary>
    public void UpdatePlantProperties(PlantData data)
    {
        m_plantData.m_totalStrength = data.m_totalStrength;
        m_plantData.m_ingredientType = data.m_ingredientType;
        m_plantData.m_totalTomatoToSpawn = data.m_totalTomatoToSpawn;
    }

    /// <summary>
    /// Copies the four monster counters into this cell's monster data.
    /// </summary>
    public void UpdateMonsterProperties(ChocolateEaterData data)
    {
        m_monsterData.m_totalChocolateAteSoFar = data.m_totalChocolateAteSoFar;
        m_monsterData.m_maxChocolateToEat = data.m_maxChocolateToEat;
        m_monsterData.m_awakeMatchCount = data.m_awakeMatchCount;
        m_monsterData.m_AwakeAdjacentMatchLeft = data.m_AwakeAdjacentMatchLeft;
	}

    /// <summary>
    /// Returns a reversed copy, e.g. stored [4, 7, 9] gives [9, 7, 4], leaving m_pathIds unchanged.
    /// </summary>
    public List<int> getPathIds()
    {
        List<int> pathIds = new List<int>();
        for (int i = 0; i < m_pathIds.Count; i++)
        {
           pathIds.Add(m_pathIds[i]);
        }
      
        pathIds.Reverse();
        return pathIds;
    }

    public ColorEaterData COLOR_EATER_DATA
    {
        get { return m_colorEaterData; }
    }

    public PlantData PLANT_DATA
    {
        get { return m_plantData; }
    }

    public ChocolateEaterData MONSTER_DATA
    {
        get { return m_monsterData;  }
    }



    public void clearSelectedRowIndices()
    {
        m_selectedRowIndicess.Clear();
    }

    /// <summary>
    /// The monster counts as active once its awake counter reaches zero or below; 0 or -1 give
    /// true, 2 gives false.
    /// </summary>
    public bool IsMonsterActive()
    {
        bool isMonsterActive = false;
        if (m_monsterData.m_AwakeAdjacentMatchLeft <= 0)
        {
            isMonsterActive = true;
        }

        return isMonsterActive;
    }

    /// <summary>
    /// Scans row by row, and setting i to totalRows before the break ends both loops at the first
    /// edible candy. The list therefore holds at most one cell, and index 0 picks it. Every holder
    /// is dereferenced, so the array must have no null entries.
    /// </summary>
    public void JumpMonsterEatChocolate(Action<bool> inCallback)
    {
        RYGridManager inGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] cellHolders = inGridManager.CELL_HOLDER;
        int totalRows = inGridManager.TOTAL_ROWS;
        int totalColumns = inGridManager.TOTAL_COLUMNS;
        List<RYCell> chocolateAvailableForMonster = new List<RYCell>();
        if (cellHolders != null)
        {
            for (int i = 0; i < totalRows; i++)
            {
                for (int j = 0; j < totalColumns; j++)
                {
                    if (cellHolders[i, j].CELL_TYPE == CellTypes.eCandies && cellHolders[i, j].CANDY_AVAILABLE_TO_EAT)
                    {
                        chocolateAvailableForMonster.Add(cellHolders[i, j]);
                        i = totalRows;
                        break;
                    }
                }
            }
        }

        if (chocolateAvailableForMonster.Count > 0)
        {
            int randVal = 0;
            bool curvePath = true;
            isAnimationCompleted = false;
            // Reserves the chocolate before the animation starts, so other scans skip it while the
            // monster is moving.
            chocolateAvailableForMonster[randVal].CANDY_AVAILABLE_TO_EAT = false;
            moveMonsterTowardsChocolate(chocolateAvailableForMonster[randVal], curvePath, (val) => {
                if(inCallback != null)
                {
                    inCallback(true);
                }
                isAnimationCompleted = true;
            });
        }
        else
        {
            // No edible candy on the board: the callback gets false at once and no animation runs.
            if(inCallback != null)
            {
                inCallback(false);
            }
        }
    }

    /// <summary>
    /// When the eat animation finishes, reaching the maximum clears the blocker to none with
    /// strength 0. Then the callback fires, and after that the grow animation starts, so callers
    /// resume before the grow animation ends.
    /// </summary>
    public void PlayJumpingMonsterEatAnimation(Action<bool> inCallback = null)
    {
        string jumpingChocolateMonster = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eEat);
        string growAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow);

        isAnimationCompleted = false;
        m_blockerSpinModel.playAnimationNoRandom(jumpingChocolateMonster, false, (val) => {
            if (m_monsterData.m_totalChocolateAteSoFar >= m_monsterData.m_maxChocolateToEat)
            {
                m_blocker_strength = 0;
                m_cellBlockerType = IngredientBlockers.eNone;
            }
            isAnimationCompleted = true;
            if (inCallback != null)
            {
                inCallback(true);
            }
            m_blockerSpinModel.playAnimationNoRandom(growAnim, false, (va) =>
            {
            }, 1.3f);

            
        }, 1.8f);

    }

    public void playMonsterActiveAnimation(bool loop)
    {
        string monsterActiveAnimation = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eMonsterActive);
        m_blockerSpinModel.playAnimationNoRandom(monsterActiveAnimation, loop);
    }

    /// <summary>
    /// Counts neighbours that are edible candies, lie left, right, above or below, and have no
    /// stick of positive strength in between. For example, 3 eaten, a maximum of 5 and 2 such
    /// neighbours give 3 + 2 ≥ 5, so the result is true.
    /// </summary>
    public bool IsChocolateMonsterAboutToDie()
    {
        bool isMonsterAboutToDie = false;
        List<Positions> inPositionAllowed = new List<Positions>();
        inPositionAllowed.Add(Positions.eLeft);
        inPositionAllowed.Add(Positions.eRight);
        inPositionAllowed.Add(Positions.eTop);
        inPositionAllowed.Add(Positions.eBottom);
        RYGridManager inGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> aliveChocolates = inGridManager.getAdjacentCells(this);
        List<RYCell> totalChocolateAdjacent = new List<RYCell>();
        if (aliveChocolates != null && aliveChocolates.Count > 0)
		{
            for (int i = 0; i < aliveChocolates.Count; i++)
			{
                if (aliveChocolates[i].CELL_TYPE == CellTypes.eCandies && aliveChocolates[i].CANDY_AVAILABLE_TO_EAT)
				{
                    Positions positionOfTheCell = inGridManager.getCellPosition(this, aliveChocolates[i]);
                    RYStickUnit tStick = inGridManager.getInBetweenStick(this, aliveChocolates[i]);
                    bool isStickAvailable = false;
                    isStickAvailable = tStick != null && tStick.STRENGTH > 0;
                    if (!isStickAvailable && inPositionAllowed.Contains(positionOfTheCell))
					{
                        totalChocolateAdjacent.Add(aliveChocolates[i]);
					}
				}
			}
		}

        if (m_monsterData.m_totalChocolateAteSoFar + totalChocolateAdjacent.Count >= m_monsterData.m_maxChocolateToEat)
            isMonsterAboutToDie = true;
        else
            isMonsterAboutToDie = false;

        return isMonsterAboutToDie;
	}

    /// <summary>
    /// Uses the same neighbour filter as IsChocolateMonsterAboutToDie, and is true when at least
    /// one neighbour passes.
    /// </summary>
    public bool chocolateAvailableToEat()
    {
        List<Positions> inPositionAllowed = new List<Positions>();
        inPositionAllowed.Add(Positions.eLeft);
        inPositionAllowed.Add(Positions.eRight);
        inPositionAllowed.Add(Positions.eTop);
        inPositionAllowed.Add(Positions.eBottom);
        RYGridManager inGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> aliveChocolates = inGridManager.getAdjacentCells(this);
        List<RYCell> totalChocolateAdjacent = new List<RYCell>();
        if (aliveChocolates != null && aliveChocolates.Count > 0)
        {
            for (int i = 0; i < aliveChocolates.Count; i++)
            {
                if (aliveChocolates[i].CELL_TYPE == CellTypes.eCandies && aliveChocolates[i].CANDY_AVAILABLE_TO_EAT)
                {
                    Positions positionOfTheCell = inGridManager.getCellPosition(this, aliveChocolates[i]);
                    RYStickUnit tStick = inGridManager.getInBetweenStick(this, aliveChocolates[i]);
                    bool isStickAvailable = false;
                    isStickAvailable = tStick != null && tStick.STRENGTH > 0;
                    if (!isStickAvailable && inPositionAllowed.Contains(positionOfTheCell))
                    {
                        totalChocolateAdjacent.Add(aliveChocolates[i]);
                    }
                }
            }
        }

        return totalChocolateAdjacent.Count > 0;
    }

    /// <summary>
    /// Uses the same neighbour filter, then flies each chosen chocolate into the monster. Only the
    /// last one runs the eat animation and the caller's callback; the others just add to the eaten
    /// count, clamped at the maximum.
    /// </summary>
    public void eatMonsterEatChocolate(Action<bool> callback)
    {
        string jumpingChocolateMonster = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eEat);
        string growAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow);
        List<Positions> inPositionAllowed = new List<Positions>();
        inPositionAllowed.Add(Positions.eLeft);
        inPositionAllowed.Add(Positions.eRight);
        inPositionAllowed.Add(Positions.eTop);
        inPositionAllowed.Add(Positions.eBottom);
        RYGridManager inGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> aliveChocolates = inGridManager.getAdjacentCells(this);
        List<RYCell> totalChocolateAdjacent = new List<RYCell>();
        if (aliveChocolates != null && aliveChocolates.Count > 0)
        {
            for (int i = 0; i < aliveChocolates.Count; i++)
            {
                if (aliveChocolates[i].CELL_TYPE == CellTypes.eCandies && aliveChocolates[i].CANDY_AVAILABLE_TO_EAT)
                {
                    Positions positionOfTheCell = inGridManager.getCellPosition(this, aliveChocolates[i]);
                    RYStickUnit tStick = inGridManager.getInBetweenStick(this, aliveChocolates[i]);
                    bool isStickAvailable = false;
                    isStickAvailable = tStick != null && tStick.STRENGTH > 0;
                    if (!isStickAvailable && inPositionAllowed.Contains(positionOfTheCell))
                    {
				        totalChocolateAdjacent.Add(aliveChocolates[i]);
                    }
                }
            }
        }


        if (totalChocolateAdjacent.Count > 0)
        {
            // The active animation plays once, before any chocolate starts moving.
            playMonsterActiveAnimation(false);
            for (int i = 0; i < totalChocolateAdjacent.Count; i++)
            {
                Positions positionOfTheCell = inGridManager.getCellPosition(this, totalChocolateAdjacent[i]);
                // Chocolates from the left or right take the dipped midpoint in
                // moveChocolateTowardsMonster; those from above or below go straight through the
                // midpoint.
                bool fromSideWays = (positionOfTheCell == Positions.eLeft || positionOfTheCell == Positions.eRight) ? true : false;
                if (i == totalChocolateAdjacent.Count - 1)
                {
                    isAnimationCompleted = false;
                    totalChocolateAdjacent[i].moveChocolateTowardsMonster(this, fromSideWays, (val) =>
                    {
                        bool proceed = false;
                        // Reads the count as it stands when this tween completes. With a maximum
                        // of 3 and 2 already eaten, 2 + 1 ≥ 3 sets proceed. The callback then
                        // waits for the eat animation, which clears the blocker; otherwise the
                        // callback fires right away.
                        if (m_monsterData.m_totalChocolateAteSoFar + 1 >= m_monsterData.m_maxChocolateToEat)
                        {
                            proceed = true;
                        }
                        else
                        {
                            isAnimationCompleted = true;
                            if (callback != null)
                                callback(true);
                        }
                        m_monsterData.m_totalChocolateAteSoFar++;
                        m_blockerSpinModel.playAnimationNoRandom(jumpingChocolateMonster, false, (va) =>
                        {
                            if (proceed)
                            {
                                m_blocker_strength = 0;
                                m_cellBlockerType = IngredientBlockers.eNone;
                                isAnimationCompleted = true;
                                if (callback != null)
                                    callback(true);
                            }
                            updateCellDisplay();
                            isAnimationCompleted = true;
                            m_blockerSpinModel.playAnimationNoRandom(growAnim, false, (va1) =>
                            {
                                isAnimationCompleted = true;
                            }, 1.3f);
                         }, 1.8f);

                    });
                }
                else
                {
                    totalChocolateAdjacent[i].moveChocolateTowardsMonster(this, fromSideWays, (val) =>
                    {
                        m_monsterData.m_totalChocolateAteSoFar++;
                        // Keeps the count from passing the maximum when several chocolates land.
                        if (m_monsterData.m_totalChocolateAteSoFar > m_monsterData.m_maxChocolateToEat)
                        {
                            m_monsterData.m_totalChocolateAteSoFar = m_monsterData.m_maxChocolateToEat;
                        }
                    });
                }
            }
        }
        else
        {
            if (callback != null)
                callback(false);
        }
    }

    public bool CANDY_AVAILABLE_TO_EAT { set { mCandyAvailableToEat = value; } get { return mCandyAvailableToEat; } }

    /// <summary>
    /// Empties the cell's ingredient at once and marks it unavailable, so it is not counted again.
    /// The visible model then shrinks and flies to the monster along a Catmull-Rom curve through
    /// the start point, a midpoint and the monster's position.
    /// </summary>
    public void moveChocolateTowardsMonster(RYCell monsterCell, bool fromSideWays, Action<bool> callback)
    {
        mCandyAvailableToEat = false;
        // The 0.3 s shrink outlasts the 0.25 s flight; its completion resets the scale to one.
        m_cellSpinModel.transform.DOScale(new Vector3(0.5f, 0.5f, 0.0f), 0.3f).OnComplete(() => {
            m_cellSpinModel.transform.localScale = Vector3.one;
        });
        m_cellIndex = IngredientsType.eNone;
        // Order 25 draws the flying chocolate above its neighbours; it returns to 12 when it
        // lands.
        changeSortingOrder(25);
        List<Vector3> paths = new List<Vector3>();
        paths.Add(this.gameObject.transform.position);
        if(fromSideWays)
        {
            Vector3 temp = (paths[0] + monsterCell.gameObject.transform.position) / 2;
            // The sideways path dips 0.2 below the midpoint, which bends the curve downward.
            temp.y = temp.y - 0.2f;
            paths.Add(temp);
        }
        else
        {
            paths.Add((paths[0] + monsterCell.gameObject.transform.position) / 2);
        }
        paths.Add(monsterCell.gameObject.transform.position);
        m_cellSpinModel.transform.DOPath(paths.ToArray(), 0.25f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
        {

            changeSortingOrder(12);
            updateCellDisplay();
            mCandyAvailableToEat = true;
            if(callback != null)
            {
                callback(true);
            }
        });
    }

    /// <summary>
    /// Counts the chocolate as eaten before moving, and resets the awake counter to
    /// awakeMatchCount, so IsMonsterActive reads false again while that count is above zero.
    /// </summary>
    public void moveMonsterTowardsChocolate(RYCell inChocolate, bool inIsCurvePath, Action<bool> inCallback)
    {
        m_monsterData.m_totalChocolateAteSoFar++;
        m_monsterData.m_AwakeAdjacentMatchLeft = m_monsterData.m_awakeMatchCount;
        changeSortingOrder(25);
        List<Vector3> paths = new List<Vector3>();
        paths.Add(this.gameObject.transform.position);
        Vector3 inChocolatePos = inChocolate.gameObject.transform.position;

        if (inIsCurvePath)
        {
            // The midpoint's y takes the higher of the two ends and then rises 0.2, so the jump
            // arcs upward. For example, monster y 1 and chocolate y 3 give a midpoint y of 3.2;
            // equal heights give that height plus 0.2.
            Vector3 middlePos = (paths[0] + inChocolatePos) / 2;
            Vector3 monsterPos = paths[0];
            if (monsterPos.y > inChocolatePos.y)
            {
                middlePos.y = paths[0].y;
            }
            else if (paths[0].y < inChocolatePos.y)
            {
                middlePos.y = inChocolatePos.y;
            }
            middlePos.y = middlePos.y + 0.2f;
            paths.Add(middlePos);
        }
        else
        {
            paths.Add((paths[0] + inChocolate.gameObject.transform.position) / 2);
        }

        paths.Add(inChocolate.gameObject.transform.position);
        m_blockerSpinModel.transform.DOPath(paths.ToArray(), 0.25f, PathType.CatmullRom, PathMode.Full3D).OnComplete(() =>
        {
            changeSortingOrder(10);
            // The eaten chocolate's model shrinks to nothing over 1 s, and its scale is reset to
            // one afterwards.
            inChocolate.m_cellSpinModel.transform.DOScale(Vector3.zero, 1.0f).OnComplete(() =>
            {
                inChocolate.m_cellSpinModel.gameObject.transform.localScale = Vector3.one;
            });
            PlayJumpingMonsterEatAnimation((obj) =>
            {
                // Captures the monster's blocker, strength and data before this cell is reset, so
                // the chocolate's cell receives them. If this meal reached the maximum,
                // PlayJumpingMonsterEatAnimation has already set the blocker to none with strength
                // 0, so nothing moves on.
                RYCell replacingCell = inChocolate;
                IngredientBlockers previousBlockerType = CELL_BLOCKER;
                int previousBlockerStrength = BLOCKER_STRENGTH;
                ChocolateEaterData tMonsterData = MONSTER_DATA;
                changeSortingOrder(12);
                changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                updateCellDisplay();
                replacingCell.changeCellTypeTo(CELL_INDEX, previousBlockerType, previousBlockerStrength, CELL_BOOSTER_DATA);
                replacingCell.UpdateMonsterProperties(tMonsterData);
                replacingCell.updateCellDisplay();
                isAnimationCompleted = true;
                if (inCallback != null)
			    {
                    inCallback(true);
		        }
            });
        });
    }

    public void addToSelectedRowIndices(int rowIndex)
    {
        m_selectedRowIndicess.Add(rowIndex);
    }

    public bool isAlreadySelectedByRow(int rowIndex)
    {
        return m_selectedRowIndicess.Contains(rowIndex);
    }

    /// <summary>
    /// Registers the start callback so each animation the blocker model starts can trigger sound.
    /// </summary>
    void Awake()
    {
        m_textRender.sortingOrder = 14;
        m_blockerSpinModel.setStartCallback(playStartAnimationSFX);
    }

     /// <summary>
     /// Chatters only for a color eater with strength above zero, a noisy flag set, and an
     /// animation name containing idle_1, idle_2 or idle_3.
     /// </summary>
     void playStartAnimationSFX(string anim)
    {
        if (m_blocker_strength > 0)
        {
            if (m_cellBlockerType == IngredientBlockers.eSelfSameColorEater || m_cellBlockerType == IngredientBlockers.eColorEater)
            {
                if (anim.Contains("idle_1") || anim.Contains("idle_2") || anim.Contains("idle_3"))
                {
                    if(m_colorEaterData.m_isNoisyRat)
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.ratChatteringSoundSFX();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cells of invalid or blocker-object type give no reward. A positive count scales up the
    /// level-complete star.
    /// </summary>
    void rewardFlyAnimation(int count)
    {
        if (CELL_TYPE == CellTypes.eInvalid || CELL_TYPE == CellTypes.eBlockerObj)
        { // do nothing
        }
        else
        {
            if(count > 0)
            {
                RYGridManager inGrid = RYGameSceneManager.SharedInstance().mGridManager;
                inGrid.scaleUpLevelCompleteStar();
            }
            // The parity is checked before count is added. With credit 4 and count 1, a star piece
            // flies from this cell to (0, 3.7, 0) and the credit becomes 5; the next call, seeing
            // 5, sends no piece. The loop body runs once.
            if (RYGamePlayer.SharedInstance().STAR_CREDIT % 2 == 0)
            {
                for (int  i = 0; i < 1; i++)
                {
                    RYStarPiece sPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarPiece();
                    sPiece.StartAnimationNew(this.gameObject.transform.position, new Vector3(0.0f, 3.7f, 0), RewardTypes.eStars, true);
                }
            }
            RYGamePlayer.SharedInstance().STAR_CREDIT += count;
        }
        
    }

    public void setRatNoise(bool val)
    {
        m_colorEaterData.m_isNoisyRat = val;
    }

    public void setAssociatedLargeBlocker(RYLargeBlocker block)
    {
        m_LargeBlocker = block;
    }

    /// <summary>
    /// With no recorded move, the index is TOTAL_COLUMNS × X + Y; for example, 9 columns, X 2 and Y
    /// 4 give 22. A cell that has moved reports the stored index.
    /// </summary>
    public int CELL_GRID_POSITION_INDEX { get {
            int inId = -1;
            if (m_cellMovedAtGridPosition == -1)
            {
                RYGridManager inGridManager = RYGameSceneManager.SharedInstance().mGridManager;
                int totalColumns = inGridManager.TOTAL_COLUMNS;
                inId = totalColumns * X + Y;
            }
            else
                inId = m_cellMovedAtGridPosition;
            return inId;
        } }

    /// <summary>
    /// Glaze, basket and color-eater cells show their current strength as the counter; every other
    /// cell hides the counter.
    /// </summary>
    public void resetCounterBlockerStrengthDisplay()
    {
        if(CELL_TYPE == CellTypes.eGlaze ||CELL_TYPE == CellTypes.eBasket || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater || m_cellBlockerType == IngredientBlockers.eColorEater)
        {
            RYUtilities.LogText("reset");
            m_CounterBlockerCountText.gameObject.SetActive(true);
            m_CounterBlockerCountText.text = m_blocker_strength.ToString();
        }
        else
        {
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }
    }
}
