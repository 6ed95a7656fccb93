/*
 * Holds the state of one board cell (its ingredient, blocker and blocker strength, collectible,
 * booster, portal link, spawn data and grid position) and derives a cell category from that state
 * through CELL_TYPE. The full constructor normalises level data as it stores it: it can remap the
 * blocker for the current theme, caps the strength of some blockers and turns a booster index into
 * a single-bit value. Static helpers then work on whole grids of these cells, indexing arrays as
 * [X, Y] with X the row and Y the column. They find neighbours, find the stick between two cells
 * and pick the cell a given cell should refill from. CELL_TYPE is recomputed on each read, so the
 * helpers always see a cell's current fields, including the invalid flag set through
 * SetCellInValid.
 */
using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// Instances are made either empty through the parameterless constructor or from level data through
/// the long constructor. Coordinates stay 0 until setCoOrdinatesOfCell is called.
/// </summary>
public class RYCellDetails  
{
    /// <summary>
    /// Starts at -1 and is set by neither constructor. Only the SPAWN_ID setter changes it.
    /// </summary>
    private int m_spawnId = -1 ; // index in the spawn sequence array data
    
	/// <summary>
	/// Stored by the full constructor and read back only through TRACK_ID.
	/// </summary>
	private int m_trackId ;

	private IngredientsType  m_ingredient_type ; // candy/item in the cell like chocolate/orange 

	private  IngredientBlockers m_blocker_id ; // blocker type

	/// <summary>
	/// Set by the constructor's per-blocker rules and by changeCellTypeTo, and forced to 0 whenever
	/// the blocker is eNone. CELL_TYPE reads it to tell a crab crate at strength 2 from one at
	/// strength 1.
	/// </summary>
	private int m_blocker_strength ; // strength of the blocker if the blocker is breakable

	/// <summary>
	/// Kept as a raw int and cast to Collectibles only when read through COLLECTIBLE_ID.
	/// </summary>
	private int m_napkin ; // napkin index

	/// <summary>
	/// After the full constructor this holds a single-bit value (0, 1, 2, 4 … 4096), not the index
	/// passed in. changeCellTypeTo stores whatever it is given, with no such conversion.
	/// </summary>
	private int m_booster ; // booster index

	/// <summary>
	/// Either the strength passed to the constructor or, when that is not positive, the length
	/// looked up for the booster. changeCellTypeTo overwrites it directly.
	/// </summary>
	private int m_booster_range ; // booster range if applicable

    private CellPortalType m_portal_type ; // type of portal if the cell is a portal, possible values none, generator, exit

    private int m_portal_id ; // portal id which is used to map a portal of type generator to a portal of type exit

    /// <summary>
    /// The parameterless constructor allocates fresh objects for these three fields. The full
    /// constructor keeps the references it is passed, so a null argument stays null.
    /// </summary>
    private ColorEaterData m_colorEaterData;
    private PlantData m_plantData;
    private ChocolateEaterData m_monsterData;
    /// <summary>
    /// Row and column of the cell in the grid arrays the static helpers index. Both stay 0 until
    /// setCoOrdinatesOfCell is called.
    /// </summary>
    private int x_CoOrdinate;
    private int y_CoOrdinate;
    
    /// <summary>
    /// Set only by the full constructor and exposed through BUNNY_JUMP_MOVES.
    /// </summary>
    private int mBunnyJumpMove;

    /// <summary>
    /// Taken from the constructor's own honey argument and kept apart from m_blocker_strength,
    /// which a honey jar also receives.
    /// </summary>
    private int mHoneyStrength;
    
    /// <summary>
    /// Written only when the constructor receives eHoneyJar, as a copy of the strength given at
    /// that point.
    /// </summary>
    private int mInitialStrengthOfHoneyJar;

	/// <summary>
	/// Builds an empty cell. Ingredient and blocker take their enums' default values, all counters
	/// are 0 and the spawn id stays -1. The three data objects are allocated, so their getters
	/// return objects for a cell made this way.
	/// </summary>
	public RYCellDetails()
	{
		m_colorEaterData = new ColorEaterData ();
		m_plantData = new PlantData ();
		m_monsterData = new ChocolateEaterData ();
	}


    /// <summary>
    /// While true, CELL_TYPE reports eInvalid whatever the cell holds. It starts false and changes
    /// only through SetCellInValid.
    /// </summary>
    private bool m_invalidCell ; // check if the cell is reachable or not
    
	/// <summary>
	/// Copies level data into the cell and normalises three things on the way: the blocker may be
	/// replaced by its theme version, the blocker strength follows per-blocker rules, and the
	/// booster index becomes a bit value that is then used to look up a default range. Spawn id and
	/// coordinates are not set here; they must be assigned afterwards through SPAWN_ID and
	/// setCoOrdinatesOfCell.
	/// </summary>
	public RYCellDetails( IngredientsType inType, IngredientBlockers inBlocker, int inBlockerStrength,  int inNapkinId, int inBoosterId, int inBoosterStrength, ColorEaterData clrEatData, PlantData plantData, ChocolateEaterData monsterData, int trackId, CellPortalType portalType, int portalId , IngredientBlockers spwnBlocker, int inBunnyJumpMove, int inHoneyStrength)
	{
        // The spawn blocker is stored as given, without the theme remapping that is applied to the
        // main blocker below.
        m_spawntype = spwnBlocker;

        m_portal_type = portalType;
        m_portal_id = portalId;

		m_trackId = trackId;

		m_ingredient_type = inType;

		m_colorEaterData = clrEatData;

		m_plantData = plantData;

		m_monsterData = monsterData;

        mBunnyJumpMove = inBunnyJumpMove;
        
        mHoneyStrength = inHoneyStrength;

        // In theme-based grid style, the incoming blocker is translated through the config manager
        // using the theme of the player's current level. In any other style it is stored
        // unchanged.
        if (RYGridConfigManger.Instance().getCurrentGridStyle() == GridStyle.eThemeBased)
        {

            m_blocker_id = RYGridConfigManger.Instance().getBlockerIdForTheme(inBlocker, RYGridConfigManger.Instance().getGridThemeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));

        }
        else
        {

            m_blocker_id = inBlocker;
        }	


		// Only this first test uses the possibly remapped blocker; the later tests compare the
		// blocker as passed in. Pumpkin and wooden crate are fixed at 1 and crab crate at 2,
		// whatever inBlockerStrength says.
		if (m_blocker_id == IngredientBlockers.eNone)

			m_blocker_strength = 0;

		else if(inBlocker == IngredientBlockers.ePumpkin)

			m_blocker_strength = 1;

		else if(inBlocker == IngredientBlockers.eCrabCrate)

			m_blocker_strength = 2;

		else if(inBlocker == IngredientBlockers.eWoodenCrate)

			m_blocker_strength = 1;
        else if (inBlocker == IngredientBlockers.eBlueberry)
        {
            // Blueberry strength is clamped to 1..3: 5 becomes 3, 2 stays 2, and 0 or a negative
            // value becomes 1.
            if (inBlockerStrength  > 3)
            {
                m_blocker_strength = 3;
            }
            else if (inBlockerStrength > 0)
            {
                m_blocker_strength = inBlockerStrength;
            }
            else
            {
                m_blocker_strength = 1;
            }
        }
        else if (inBlocker == IngredientBlockers.eMussels)
        {
            // Mussels are capped only from above, so 4 becomes 2 while 0 or a negative value is
            // kept as is.
            if (inBlockerStrength > 2)
            {
                m_blocker_strength = 2;
            }
            else
            {
                m_blocker_strength = inBlockerStrength;
            }
        }
        else if (inBlocker == IngredientBlockers.eHoneyJar)
        {
            // A honey jar keeps the given strength unchanged and also records it as its initial
            // strength. Any blocker not named in this chain falls through to the plain copy below.
            m_blocker_strength = inBlockerStrength;
            mInitialStrengthOfHoneyJar = m_blocker_strength;

        }
		else

			m_blocker_strength = inBlockerStrength;

		m_napkin = inNapkinId;

		m_booster = inBoosterId;

        // Index n from 1 to 13 maps to 2^(n-1), so 3 becomes 4 and 10 becomes 512. Index 0, a
        // negative index or any index above 13 becomes 0. The switch overwrites m_booster in
        // place, so the original index is gone afterwards.
        switch (m_booster)
        {
            case 0:
                m_booster = 0;
                break;

            case 1: //IngredientBoosters.eDirectionalverticalandhorizontal
                m_booster = 1;
                break;

            case 2://IngredientBoosters.eStripedCandyvertical,
                m_booster = 2;
                break;

            case 3://IngredientBoosters.eStripedCandyhorizontal,
                m_booster = 4;
                break;

            case 4://IngredientBoosters.eFreezeCells,
                m_booster = 8;
                break;

            case 5://IngredientBoosters.eTntHorizontal3x3
                m_booster = 16;
                break;

            case 6://IngredientBoosters.eRocketCover
                m_booster = 32;
                break;

            case 7://IngredientBoosters.eDisco
                m_booster = 64;
                break;

            case 8://IngredientBoosters.eSwapHorizontal
                m_booster = 128;
                break;

            case 9://IngredientBoosters.eSwapVertical
                m_booster = 256;
                break;

            case 10://IngredientBoosters.eSwapMirror
                m_booster = 512;
                break;
            // Indexes 11 to 13 continue the same doubling as the named cases above.
            case 11:
                m_booster = 1024;
                break;
            case 12:
                m_booster = 2048;
                break;
            case 13:
                m_booster = 4096;
                break;
            // Unknown indexes fall back to 0, the same value as index 0.
            default:
                m_booster = 0;
                break;
        }
		// A positive inBoosterStrength is used directly as the range. Otherwise the default length
		// is looked up from the bit value produced by the switch, cast to IngredientBoosters,
		// together with the ingredient. So index 3 is looked up as value 4, not 3.
		if( inBoosterStrength > 0 )
			m_booster_range = inBoosterStrength ;
		else
			m_booster_range = RYVirtualItemDetailManager.SharedInstance().getBoosterLength( (IngredientBoosters)m_booster , m_ingredient_type);
	}

         /// <summary>
         /// Recomputed from the current fields on every read. The tests run in a fixed order and
         /// the first match wins, so the order decides the category of a cell that matches several.
         /// A breakable blocker outranks everything except the invalid flag and a fully empty cell.
         /// A candy ingredient is reported as eCandies before later blocker tests such as basket or
         /// plant are reached. A cell matching no test is eNormal.
         /// </summary>
         public CellTypes CELL_TYPE
        {
       
            get
            {
           
            // to see if the main blocker is breakable
            bool isBreakableBlocker = RYGamePlayer.SharedInstance().IsBreakableBlocker(m_blocker_id) ;

            // Set when the ingredient appears in the player's list of item ingredients. It only
            // matters once the candy test has failed.
            bool isEditableEmptyCell = false;
            bool isCheckForCandyCell = false ;

            //check if the main ingredient is a item
            for (int i = 0; i < RYGamePlayer.SharedInstance().kItemTypesIngredients.Count; i++)
            {
	            if (RYGamePlayer.SharedInstance().kItemTypesIngredients[i] == m_ingredient_type )
	            {
		            isEditableEmptyCell = true;
		            break ;
	            }

            }	

            // check if the main ingredient is candy
            isCheckForCandyCell = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_ingredient_type) ;

            // Invalid is checked first, so a cell marked invalid reports eInvalid even while it
            // still holds an ingredient or blocker.
            if(m_invalidCell)
			    return CellTypes.eInvalid;

		    // A cell counts as empty only when both ingredient and blocker are eNone. Further
		    // down, a crab crate is eCrabCrate at strength 2 and eCrab at strength 1, and at any
		    // other strength it falls through to eNormal.
		    if(m_ingredient_type == IngredientsType.eNone && m_blocker_id == IngredientBlockers.eNone )
                return CellTypes.eEmpty ;
		    else if( isBreakableBlocker )
                return CellTypes.eBreakableBlocker;
            else if (m_blocker_id == IngredientBlockers.eLargeBlockerBottom)
                return CellTypes.eLargeBlockerBottom;
		    else if( m_blocker_id == IngredientBlockers.eStagnantCounterBlocker || m_blocker_id == IngredientBlockers.eNormalCounterBlocker || m_blocker_id == IngredientBlockers.eMovingCounterBlocker
                || m_blocker_id == IngredientBlockers.eColorStagnantCounterBlocker || m_blocker_id == IngredientBlockers.eColorNormalCounterBlocker || m_blocker_id == IngredientBlockers.eColorMovingCounterBlocker)
                return CellTypes.eGlaze ;
		    else if( m_blocker_id == IngredientBlockers.eWoodenCrate )
                return CellTypes.eCrate ;
		    else if( m_ingredient_type == IngredientsType.eStar || m_ingredient_type == IngredientsType.eBroomStick)
                return CellTypes.eStar ; 
		    else if( isCheckForCandyCell )
                return CellTypes.eCandies ; 
		    else if( isEditableEmptyCell  )
                return CellTypes.eItem;
		    else if( m_blocker_id == IngredientBlockers.eCandyBasket )
                return CellTypes.eBasket;
		    else if( m_blocker_id == IngredientBlockers.ePlant || m_blocker_id == IngredientBlockers.eBreadToaster || m_blocker_id == IngredientBlockers.ePopCornMachine)
                return CellTypes.ePlant ;
		    else if( m_blocker_id == IngredientBlockers.eChocolateMonster )
                return CellTypes.eChocolateMonster ;
		    else if( m_blocker_id == IngredientBlockers.ePumpkin )
                return CellTypes.ePumkin ;
		    else if( m_blocker_id == IngredientBlockers.eCrabCrate && m_blocker_strength == 2 )
                return CellTypes.eCrabCrate ; 
		    else if( m_blocker_id == IngredientBlockers.eCrabCrate && m_blocker_strength == 1 )
                return CellTypes.eCrab;
		    else if( m_blocker_id == IngredientBlockers.eBlueberry )
                return CellTypes.eJar ;
		    else if( m_blocker_id == IngredientBlockers.eJumpingChocolateMonster)
                return CellTypes.eJumpingMonster ; 
		    else if( m_blocker_id == IngredientBlockers.eWobblyJelly )
                return CellTypes.eJelly ;
            else if (m_blocker_id == IngredientBlockers.eJumpingBunny)
                return CellTypes.eJumpingBunny;
            else if (m_blocker_id == IngredientBlockers.eHoneyJar)
                return CellTypes.eHoneyJar;
		    else 
                return CellTypes.eNormal ;
	    } // get
        }

	// Set the cell valid to accept candies , just setting will not make the cell valid ,
	// the game player should check and call this method as required
	public void SetCellInValid(bool val)
	{
		// Only stores the flag. CELL_TYPE and every helper that reads it see the change on their
		// next call.
		m_invalidCell = val;
	}

    /// <summary>
    /// Copied from the constructor's spwnBlocker argument and read-only afterwards. The
    /// parameterless constructor leaves it at the enum's default.
    /// </summary>
    IngredientBlockers m_spawntype;  // spawn type
    public IngredientBlockers SPAWN_TYPE
    {
        get
        {
            return m_spawntype;
        }
    }
    /// <summary>
    /// The only way to change m_spawnId after construction.
    /// </summary>
    public int SPAWN_ID
    {
        get
        {
            return m_spawnId;
        }
        set
        {
            m_spawnId = value;
        }
    }
    /// <summary>
    /// Replaces ingredient, blocker, strength and booster in place while keeping portal, napkin,
    /// track, spawn and coordinates. Unlike the constructor, it applies no theme remapping, no
    /// strength caps and no index-to-bit conversion, so boosterType must already be in the stored
    /// form. The strength still drops to 0 when the blocker is eNone.
    /// </summary>
    public void changeCellTypeTo(IngredientsType index, IngredientBlockers inBlocker, int inBlockerStrength, int boosterType, int boosterRange)
    {
        m_ingredient_type = index;

        m_blocker_id = inBlocker;

        if (m_blocker_id == IngredientBlockers.eNone)

            m_blocker_strength = 0;
        else
            m_blocker_strength = inBlockerStrength;

        m_booster = boosterType;

        m_booster_range = boosterRange;
    }
    /// <summary>
    /// Same replacement as the other overload, but the booster comes as a BoosterData. A null value
    /// clears both booster and range to 0.
    /// </summary>
    public void changeCellTypeTo(IngredientsType index, IngredientBlockers inBlocker, int inBlockerStrength , BoosterData boost_data)
    {
        m_ingredient_type = index;

        m_blocker_id = inBlocker;

        if ( m_blocker_id == IngredientBlockers.eNone)

            m_blocker_strength = 0;
        else
            m_blocker_strength = inBlockerStrength;
        if (boost_data == null)
        {
            m_booster = 0;
            m_booster_range = 0;
        }
        else
        {
            // The fields are copied as they are, without the constructor's index-to-bit mapping.
            m_booster = boost_data.m_boosterIndex;

            m_booster_range = boost_data.m_boosterRange;
        }
    }

	// Gets the ingredient type for the cell
	public IngredientsType INGREDIENT_TYPE
	{
		get
		{
			return m_ingredient_type ;
		}
	}
    // get cell portal type
    public CellPortalType PORTAL_TYPE   
    {
        get { return m_portal_type; }
    }
    // get cell portal id
    public int PORTAL_ID
    {
        get { return m_portal_id; }
    }
	// Get the color eater data
	public ColorEaterData COLOR_EATER_DATA
	{
		get
		{
			return m_colorEaterData ;
		}
	}

    // Get the plant data
	public PlantData PLANT_DATA
	{
		get
		{
			return m_plantData ;
		}
	}
    // Get monster data
    public ChocolateEaterData MONSTER_DATA
    {
        get
        {
            return m_monsterData;
        }
    }
	
	// Get the main blocker attached to the cell
	public IngredientBlockers INGREDIENT_BLOCKER
	{
		get
		{
			return m_blocker_id ;
		}
	}

	// get the current strength of the special blocker attached to the cell
	public int BLOCKER_STRENGTH
	{
		// Holds the value left by the constructor's per-blocker rules or by the last
		// changeCellTypeTo, so it can differ from the strength in the level data.
		get 
		{
			return m_blocker_strength ;
		}
	}

	// get the track id value
	public int TRACK_ID
	{
		get
		{
			return m_trackId ;
		}
	}

	// get the napkin id value
	public Collectibles COLLECTIBLE_ID
	{
		get
		{
			// The cast performs no range check: any stored int comes back as a Collectibles value,
			// even a number no member has.
			return (Collectibles) m_napkin ;
		}
	}
	
    // get the booster range
    public int BOOSTER_RANGE
    {
        get
        {
            return m_booster_range ;
        }
    }
	
    // get the booster type
    public int BOOSTER_TYPE
    {
        get
        {
            // For cells built by the full constructor, this is the bit value, not the original
            // booster index.
            return m_booster;
        }
	}
	// Set the co-ordinates of the cell
	public void setCoOrdinatesOfCell(int x, int y)
	{
		// Must be called before any static helper uses this cell, because the helpers index the
		// grid arrays with X and Y.
		x_CoOrdinate = x ;
		y_CoOrdinate = y ;
	}
    int m_weight = 0;
    /// <summary>
    /// The setter only ever raises the value: from 5, assigning 3 leaves 5 and assigning 7 gives 7.
    /// Because the value starts at 0, negative assignments have no effect.
    /// </summary>
    public int WEIGHT
    {
        get
        {
            return m_weight;
        }
        set
        {
            m_weight = m_weight <= value ? value : m_weight;
        }
    }

    // Static helper methods

    public static RYStickUnit getHorizontalStickOfCellAt(RYCellDetails inCell, Positions p, RYStickUnit[,] horizontalSticks)
    {
        // Horizontal sticks are indexed [row, column]. The stick above cell (X, Y) is [X, Y] and
        // the one below is [X + 1, Y], which is also the top stick of the cell underneath. Reading
        // the bottom stick of the last row therefore needs rowCount + 1 rows. Left and right
        // positions give null.
        RYStickUnit stick = null;
        switch (p)
        {
            case Positions.eTop:
                stick = horizontalSticks[inCell.X, inCell.Y];
                break;
            case Positions.eBottom:
                stick = horizontalSticks[inCell.X + 1, inCell.Y];
                break;
            default:
                stick = null;
                break;
        }

        return stick;
    }
    public static bool isABlockerCell(RYCellDetails inCell)
    {
        // Linear search of the constant list of blocking cell types against the cell's freshly
        // computed CELL_TYPE. The refill code treats a match as impassable unless its blocker is
        // one of the counter blockers that code exempts.
        bool isBlocker = false;
        for (int i = 0; i < RYConstants.kBlockerCellTypes.Count; i++)
        {
            if (RYConstants.kBlockerCellTypes[i] == inCell.CELL_TYPE)
            {
                isBlocker = true;
                break;
            }
        }
        return isBlocker;
    }

    // get the vertical stick on the left or right of the cell
    public static RYStickUnit getVerticalStickOfCellAt(RYCellDetails inCell, Positions p, RYStickUnit[,] verticalSticks )
    {
        // Vertical sticks follow the same scheme across columns: left of (X, Y) is [X, Y] and
        // right is [X, Y + 1], which is also the left stick of the next cell. Top and bottom
        // positions give null.
        RYStickUnit stick = null;
        switch (p)
        {

            case Positions.eLeft:
                stick = verticalSticks[inCell.X, inCell.Y];
                break;
            case Positions.eRight:
                stick = verticalSticks[inCell.X, inCell.Y + 1];
                break;
            default:
                stick = null;
                break;
        }

        return stick;
    }

    //helper function to get cell a position
    static RYCellDetails getCellAtPosition(int i, int j, int rowCount, int ColumnCount, RYCellDetails[,] cells)
    {
        // i is checked against rowCount and j against ColumnCount. Any position outside, including
        // -1, returns null instead of indexing, which lets the refill code probe neighbours past
        // the edges.
        RYCellDetails cell = null;
        if (i >= 0 && i < rowCount && j >= 0 && j < ColumnCount)
        {
            cell = cells[i, j];
        }
        return cell;
    }

    // get the stick specified between two cells
    // if there is no stick, return null.
    public static RYStickUnit getInBetweenStick(RYCellDetails t1, RYCellDetails t2, RYStickUnit[,] horizontalSticks, RYStickUnit[,] verticalSticks)
    {
        int row = -1;
        int col = -1;

        // Only two cells that share an edge have a stick between them. Cells more than one step
        // apart in either direction, diagonal neighbours and a cell compared with itself all
        // return null.
        bool isOutSide = Math.Abs(t1.X - t2.X) > 1 || Math.Abs(t1.Y - t2.Y) > 1 ;
        if (isOutSide)
            return null;
        if (t1.Y != t2.Y && t1.X != t2.X)
            return null;
        if (t1.Y == t2.Y && t1.X == t2.X)
        {
            return null;
        }

        // Different rows: the result is the top stick of the lower row (the local named col holds
        // that row here). So (3, 2) and (4, 2) give horizontalSticks[4, 2] in either argument
        // order. Same row: verticalSticks[X, larger Y], so (3, 2) and (3, 1) give
        // verticalSticks[3, 2].
        if (t1.X != t2.X)
        {

            col = t1.X > t2.X ? t1.X : t2.X;
            row = t1.Y;
            if (col != -1 && row != -1)
            {
                return horizontalSticks[col, row];
            }

        }
        else
        {
            row = t1.Y > t2.Y ? t1.Y : t2.Y;
            col = t1.X;
            if (col != -1 && row != -1)
            {
                return verticalSticks[col, row];
            }
        }

        return null;
    }

    // Current cell blocker type
    public IngredientBlockers CELL_BLOCKER
    {
        // Returns the same field as INGREDIENT_BLOCKER. The refill helpers read it under this name
        // when checking for exempted counter blockers.
        get
        {
            return m_blocker_id;
        }
    }

    // current cell booster data
    public BoosterData CELL_BOOSTER_DATA
    {
        get
        {
            // Builds a new BoosterData from the current booster and range on every read.
            return new BoosterData(m_booster, m_booster_range);
        }
    }
    public int X
    {
        get
        {
            return x_CoOrdinate;
        }
    }
    public int Y
    {
        get
        {
            return y_CoOrdinate;
        }
    }

    public int BUNNY_JUMP_MOVES
    {
        get { return mBunnyJumpMove; }
    }

    public int HONEY_STRENGTH
    {
        get { return mHoneyStrength; }
    }
    
    /// <summary>
    /// Chooses the cell that (x, y) should take its next piece from and returns its coordinates as
    /// {row, column}, or {-1, -1} when no source qualifies. An exit portal takes from its matching
    /// entry portal. Any other cell first tries (x-1, y), then the two diagonals in row x - 1, in
    /// an order set by toggleLeftAndRight. x and y must lie inside cells, and portalCells, when
    /// given, must be indexable at the same positions.
    /// </summary>
    public static int[] getNextOccupingCellCoOrdinate(int x, int y, bool toggleLeftAndRight, RYCellDetails[,] cells, int rowCount, int ColCount, RYStickUnit[,] horizontalSticks, RYStickUnit[,] verticalSticks, RYPortal[,] portalCells)
    {
        int[] co_ords = new int[] { -1, -1 };
        // A cell whose blocker is one of these four counter blockers is still accepted as a source
        // when isABlockerCell matches it. The two stagnant counter blockers are not in this list
        // and get no such exemption.
        IngredientBlockers[] negalectableBlockers = new IngredientBlockers[] { IngredientBlockers.eNormalCounterBlocker, IngredientBlockers.eMovingCounterBlocker, IngredientBlockers.eColorNormalCounterBlocker, IngredientBlockers.eColorMovingCounterBlocker };
        Func<IngredientBlockers, bool> isNeglectableCell = (ingType) =>
                  {
                      bool isAmong = false;
                      for (int i = 0; i < negalectableBlockers.Length; i++)
                      {
                          if (negalectableBlockers[i] == ingType)
                          {
                              isAmong = true;
                              break;
                          }
                      }
                      return isAmong;
                  };
        // The source of an exit cell is the entry portal found by id through the grid manager.
        // That entry cell qualifies if it is not empty, not a blocking cell other than the
        // exempted counter blockers, not one of the listed solid occupants, and has no live stick
        // below it.
        if (portalCells != null && portalCells[x, y].PORTAL_TYPE == CellPortalType.eExit)
        {
            RYPortal pt = RYGameSceneManager.SharedInstance().mGridManager.getEntryCellByExitPortalId(portalCells[x, y].PORTAL_ID);
            // Any exception in this block, such as a missing entry portal or an entry position
            // outside the grid, ends the lookup and leaves the result at {-1, -1}.
            try
            {
                int i = pt.X;
                int j = pt.Y;

                RYCellDetails curr_pt_occ_cell = getCellAtPosition(i, j, rowCount, ColCount, cells);

                RYStickUnit st = getHorizontalStickOfCellAt(curr_pt_occ_cell, Positions.eBottom, horizontalSticks);
                // A stick counts only when it exists and its strength is above 0. A stick worn
                // down to 0 is treated as absent.
                bool st_state = st != null;
                if (st_state)
                {
                    st_state = st.STRENGTH > 0;
                }

                if (curr_pt_occ_cell.CELL_TYPE != CellTypes.eEmpty)
                {
                    if (!isABlockerCell(curr_pt_occ_cell) || isNeglectableCell(curr_pt_occ_cell.CELL_BLOCKER))
                    {
                        // Baskets, both monster types, plants, pumpkins and jumping bunnies are
                        // refused as sources even when isABlockerCell does not match them.
                        if (curr_pt_occ_cell.CELL_TYPE != CellTypes.eBasket && curr_pt_occ_cell.CELL_TYPE != CellTypes.eChocolateMonster && curr_pt_occ_cell.CELL_TYPE != CellTypes.eJumpingMonster
                            && curr_pt_occ_cell.CELL_TYPE != CellTypes.ePlant && curr_pt_occ_cell.CELL_TYPE != CellTypes.ePumkin && !st_state && curr_pt_occ_cell.CELL_TYPE != CellTypes.eJumpingBunny)
                        {
                            co_ords[0] = curr_pt_occ_cell.X;
                            co_ords[1] = curr_pt_occ_cell.Y;
                        }
                    }

                }

            }
            catch
            {

            }
            
        }
        else
        {
            // if cell is on corners just return the cell above

            if (x - 1 < 0 || y > rowCount)
            {
                // In row 0, and when y exceeds rowCount, no neighbour is examined and (x, y - 1)
                // is returned at once. For example, (0, 4) yields (0, 3).
                co_ords[0] = x;
                co_ords[1] = y - 1;
                return co_ords;
            }
            else
            {
                // Set as soon as a source is chosen, so later candidates are skipped and never
                // override an earlier pick.
                bool IsFilled = false;

                // Names are relative to row x - 1: left is (x-1, y), left_right is (x-1, y+1) and
                // left_left is (x-1, y-1). right is (x, y+1) and left_sk is (x, y-1), both in the
                // cell's own row. Each is null when it falls outside the grid.
                RYCellDetails left = getCellAtPosition(x - 1, y, rowCount, ColCount, cells);
                RYCellDetails left_right = getCellAtPosition(x - 1, y + 1, rowCount, ColCount, cells);
                RYCellDetails left_left = getCellAtPosition(x - 1, y - 1, rowCount, ColCount, cells);
                RYCellDetails right = getCellAtPosition(x, y + 1, rowCount, ColCount, cells);
                RYCellDetails left_sk = getCellAtPosition(x, y - 1, rowCount, ColCount, cells);


                // (x-1, y) is taken first if it is not an entry portal, not empty, not blocking
                // apart from the exempted counter blockers, not a solid occupant, and no live
                // stick lies between it and (x, y). The result row comes from left.X and the
                // column is y.
                if (left != null)
                {
                    RYStickUnit in_btw_stk1 = getInBetweenStick(cells[x, y], left, horizontalSticks, verticalSticks);
                    bool in_stk_validity1 = in_btw_stk1 != null;
                    if (in_stk_validity1)
                    {
                        in_stk_validity1 = in_btw_stk1.STRENGTH > 0;
                    }

                    // An entry portal cell is never taken as a source in this path, neither
                    // straight above nor diagonally.
                    if (!(portalCells != null && portalCells[left.X, left.Y].PORTAL_TYPE == CellPortalType.eEntry))
                    {
                        if (left.CELL_TYPE != CellTypes.eEmpty)
                        {
                            if (!isABlockerCell(left) || isNeglectableCell(left.CELL_BLOCKER))
                            {
                                if (!in_stk_validity1 && (left.CELL_TYPE != CellTypes.eBasket && left.CELL_TYPE != CellTypes.eChocolateMonster && left.CELL_TYPE != CellTypes.ePlant && left.CELL_TYPE != CellTypes.ePumkin && left.CELL_TYPE != CellTypes.eJumpingMonster && left.CELL_TYPE != CellTypes.eJumpingBunny))
                                {

                                    co_ords[0] = left.X;
                                    co_ords[1] = y;
                                    IsFilled = true;

                                }
                            }
                        }
                    }
                }

                // The diagonals are tried only if the straight source was rejected. true tries
                // column y + 1 before y - 1, false tries them in reverse, and the second is tried
                // only when the first fails.
                if (toggleLeftAndRight)
                {
                    if (!IsFilled)
                    {
                        if (left_right != null)
                        {
                            if (!(portalCells != null && portalCells[left_right.X, left_right.Y].PORTAL_TYPE == CellPortalType.eEntry))
                            {
                                if (left_right.CELL_TYPE != CellTypes.eEmpty)
                                {
                                    if (!isABlockerCell(left_right) || isNeglectableCell(left_right.CELL_BLOCKER))
                                    {
                                        if (left_right.CELL_TYPE != CellTypes.eBasket && left_right.CELL_TYPE != CellTypes.eChocolateMonster && left_right.CELL_TYPE != CellTypes.ePlant && left_right.CELL_TYPE != CellTypes.ePumkin && left_right.CELL_TYPE != CellTypes.eJumpingMonster && left_right.CELL_TYPE != CellTypes.eJumpingBunny)
                                        {

                                            // A diagonal move from (x-1, y+1) to (x, y) has two
                                            // L-shaped routes. One passes through (x-1, y),
                                            // crossing the candidate's left stick and then this
                                            // cell's top stick. The other passes through (x, y+1),
                                            // crossing the candidate's bottom stick and then this
                                            // cell's right stick. condn is false only when both
                                            // routes have a live stick; the four pairs below are
                                            // that condition multiplied out.
                                            RYStickUnit ri_st1 = getHorizontalStickOfCellAt(left_right, Positions.eBottom, horizontalSticks);
                                            RYStickUnit le_st2 = getVerticalStickOfCellAt(left_right, Positions.eLeft, verticalSticks);
                                            RYStickUnit ri_st3 = getVerticalStickOfCellAt(cells[x, y], Positions.eRight, verticalSticks);
                                            RYStickUnit le_st4 = getHorizontalStickOfCellAt(cells[x, y], Positions.eTop, horizontalSticks);

                                            bool ri_st_state = false;
                                            bool le_st_state = false;
                                            bool le_st_state2 = false;

                                            bool ri_st_state2 = false;


                                            ri_st_state = ri_st1 != null && ri_st1.STRENGTH > 0;
                                            le_st_state = le_st2 != null && le_st2.STRENGTH > 0;
                                            le_st_state2 = le_st4 != null && le_st4.STRENGTH > 0;
                                            ri_st_state2 = ri_st3 != null && ri_st3.STRENGTH > 0;



                                            // For example, a live top stick on (x, y) together
                                            // with a live bottom stick on the candidate closes
                                            // both routes and rejects it. A live top stick alone
                                            // leaves the route through (x, y+1) open.
                                            bool condn = !((ri_st_state && le_st_state) || (ri_st_state && le_st_state2) || (le_st_state && ri_st_state2) || (le_st_state2 && ri_st_state2));

                                            bool right_stick_st = false;
                                            // right_stick_st is true when (x, y+1) is a solid
                                            // occupant or a blocking cell that is not exempted. &&
                                            // binds tighter than ||, so the blocker test is a
                                            // single term of the chain.
                                            if (right != null)
                                                right_stick_st = right.CELL_TYPE == CellTypes.ePumkin || right.CELL_TYPE == CellTypes.eChocolateMonster || right.CELL_TYPE == CellTypes.ePlant || right.CELL_TYPE == CellTypes.eBasket || isABlockerCell(right) && !isNeglectableCell(right.CELL_BLOCKER) || right.CELL_TYPE == CellTypes.eJumpingBunny;

                                            bool left_stick_st = false;
                                            if (left != null)
                                                left_stick_st = left.CELL_TYPE == CellTypes.ePumkin || left.CELL_TYPE == CellTypes.eChocolateMonster || left.CELL_TYPE == CellTypes.ePlant || left.CELL_TYPE == CellTypes.eBasket || left.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left) && !isNeglectableCell(left.CELL_BLOCKER) || left.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (condn)
                                            {
                                                // Side cells are checked as well as sticks. The
                                                // candidate is refused when (x, y+1) is solid and
                                                // either (x-1, y) is solid or this cell's top stick
                                                // is live, because both L-routes are then closed.
                                                if (!((right_stick_st && left_stick_st) || (right_stick_st && le_st_state2)))
                                                {
                                                    co_ords[0] = left_right.X;
                                                    co_ords[1] = left_right.Y;
                                                    IsFilled = true;
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!IsFilled)
                    {
                        if (left_left != null)
                        {
                            if (!(portalCells != null && portalCells[left_left.X, left_left.Y].PORTAL_TYPE == CellPortalType.eEntry))
                            {
                                if (left_left.CELL_TYPE != CellTypes.eEmpty)
                                {
                                    if (!isABlockerCell(left_left) || isNeglectableCell(left_left.CELL_BLOCKER))
                                    {
                                        if (left_left.CELL_TYPE != CellTypes.eBasket && left_left.CELL_TYPE != CellTypes.eChocolateMonster && left_left.CELL_TYPE != CellTypes.ePlant &&
                                            left_left.CELL_TYPE != CellTypes.ePumkin && left_left.CELL_TYPE != CellTypes.eJumpingMonster && left_left.CELL_TYPE != CellTypes.eJumpingBunny)
                                        {

                                            // Mirror of the check above for (x-1, y-1). Its routes
                                            // run through (x-1, y), crossing the candidate's right
                                            // stick and then this cell's top stick, or through (x,
                                            // y-1), crossing the candidate's bottom stick and then
                                            // this cell's left stick.
                                            RYStickUnit ri_st1 = getHorizontalStickOfCellAt(left_left, Positions.eBottom, horizontalSticks);
                                            RYStickUnit le_st2 = getVerticalStickOfCellAt(left_left, Positions.eRight, verticalSticks);
                                            RYStickUnit ri_st3 = getVerticalStickOfCellAt(cells[x, y], Positions.eLeft, verticalSticks);
                                            RYStickUnit le_st4 = getHorizontalStickOfCellAt(cells[x, y], Positions.eTop, horizontalSticks);
                                            bool ri_st_state = false;
                                            bool le_st_state = false;
                                            bool le_st_state2 = false;
                                            bool ri_st_state2 = false;
                                            ri_st_state = ri_st1 != null && ri_st1.STRENGTH > 0;
                                            le_st_state = le_st2 != null && le_st2.STRENGTH > 0;
                                            le_st_state2 = le_st4 != null && le_st4.STRENGTH > 0;
                                            ri_st_state2 = ri_st3 != null && ri_st3.STRENGTH > 0;
                                            bool condn = !((ri_st_state && le_st_state) || (ri_st_state && le_st_state2) || (le_st_state && ri_st_state2) || (le_st_state2 && ri_st_state2));

                                            // Here left_sk_st describes (x, y-1) and right_sk_st
                                            // describes (x-1, y). The refusal mirrors the one
                                            // above, with (x, y-1) in place of (x, y+1).
                                            bool left_sk_st = false;
                                            bool right_sk_st = false;

                                            if (left != null)
                                                right_sk_st = left.CELL_TYPE == CellTypes.ePumkin || left.CELL_TYPE == CellTypes.eChocolateMonster || left.CELL_TYPE == CellTypes.ePlant || left.CELL_TYPE == CellTypes.eBasket || left.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left) && !isNeglectableCell(left.CELL_BLOCKER) || left.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (left_sk != null)
                                                left_sk_st = left_sk.CELL_TYPE == CellTypes.ePumkin || left_sk.CELL_TYPE == CellTypes.eChocolateMonster || left_sk.CELL_TYPE == CellTypes.ePlant || left_sk.CELL_TYPE == CellTypes.eBasket || left_sk.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left_sk) && !isNeglectableCell(left_sk.CELL_BLOCKER) || left_sk.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (condn)
                                            {
                                                if (!((left_sk_st && right_sk_st) || (left_sk_st && le_st_state2)))
                                                {
                                                    co_ords[0] = left_left.X;
                                                    co_ords[1] = left_left.Y;
                                                    IsFilled = true;

                                                }

                                            }



                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                else
                {
                    // the below code is tested well for going and coming (up or down), will lead to bugs if changed
                    // if cell if full above get current diagonals { [ x - 1, y - 1 ] and [ x - 1, y +- 1 ] } of the cell 
                    //  and if they are not full  return one of them
                    if (!IsFilled)
                    {

                        // The same two diagonal checks in reverse order, (x-1, y-1) before (x-1,
                        // y+1). Unlike the other order, the candidate type filters here do not
                        // exclude eJumpingBunny.
                        if (left_left != null)
                        {
                            if (!(portalCells != null && portalCells[left_left.X, left_left.Y].PORTAL_TYPE == CellPortalType.eEntry))
                            {
                                if (left_left.CELL_TYPE != CellTypes.eEmpty)
                                {
                                    if (!isABlockerCell(left_left) || isNeglectableCell(left_left.CELL_BLOCKER))
                                    {
                                        if (left_left.CELL_TYPE != CellTypes.eBasket && left_left.CELL_TYPE != CellTypes.eChocolateMonster &&
                                            left_left.CELL_TYPE != CellTypes.ePlant && left_left.CELL_TYPE != CellTypes.ePumkin && left_left.CELL_TYPE != CellTypes.eJumpingMonster)
                                        {

                                            RYStickUnit ri_st1 = getHorizontalStickOfCellAt(left_left, Positions.eBottom, horizontalSticks);
                                            RYStickUnit le_st2 = getVerticalStickOfCellAt(left_left, Positions.eRight, verticalSticks);
                                            RYStickUnit ri_st3 = getVerticalStickOfCellAt(cells[x, y], Positions.eLeft, verticalSticks);
                                            RYStickUnit le_st4 = getHorizontalStickOfCellAt(cells[x, y], Positions.eTop, horizontalSticks);
                                            bool ri_st_state = false;
                                            bool le_st_state = false;
                                            bool le_st_state2 = false;
                                            bool ri_st_state2 = false;
                                            ri_st_state = ri_st1 != null && ri_st1.STRENGTH > 0;
                                            le_st_state = le_st2 != null && le_st2.STRENGTH > 0;
                                            le_st_state2 = le_st4 != null && le_st4.STRENGTH > 0;
                                            ri_st_state2 = ri_st3 != null && ri_st3.STRENGTH > 0;
                                            bool condn = !((ri_st_state && le_st_state) || (ri_st_state && le_st_state2) || (le_st_state && ri_st_state2) || (le_st_state2 && ri_st_state2));
                                            bool left_sk_st = false;
                                            bool right_sk_st = false;
                                            if (left != null)
                                                right_sk_st = left.CELL_TYPE == CellTypes.ePumkin || left.CELL_TYPE == CellTypes.eChocolateMonster || left.CELL_TYPE == CellTypes.ePlant || left.CELL_TYPE == CellTypes.eBasket || left.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left) && !isNeglectableCell(left.CELL_BLOCKER) || left.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (left_sk != null)
                                                left_sk_st = left_sk.CELL_TYPE == CellTypes.ePumkin || left_sk.CELL_TYPE == CellTypes.eChocolateMonster || left_sk.CELL_TYPE == CellTypes.ePlant || left_sk.CELL_TYPE == CellTypes.eBasket || left_sk.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left_sk) && !isNeglectableCell(left_sk.CELL_BLOCKER) || left_sk.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (condn)
                                            {
                                                if (!((left_sk_st && right_sk_st) || (left_sk_st && le_st_state2)))
                                                {
                                                    co_ords[0] = left_left.X;
                                                    co_ords[1] = left_left.Y;
                                                    IsFilled = true;

                                                }
                                            }



                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Runs only if (x-1, y-1) was rejected, using the same stick and side-cell
                    // rules as the y + 1 check in the other order.
                    if (!IsFilled)
                    {
                        if (left_right != null)
                        {
                            if (!(portalCells != null && portalCells[left_right.X, left_right.Y].PORTAL_TYPE == CellPortalType.eEntry))
                            {
                                if (left_right.CELL_TYPE != CellTypes.eEmpty)
                                {
                                    if (!isABlockerCell(left_right) || isNeglectableCell(left_right.CELL_BLOCKER))
                                    {
                                        if (left_right.CELL_TYPE != CellTypes.eBasket && left_right.CELL_TYPE != CellTypes.eChocolateMonster && left_right.CELL_TYPE != CellTypes.eJumpingMonster &&
                                            left_right.CELL_TYPE != CellTypes.ePlant && left_right.CELL_TYPE != CellTypes.ePumkin)
                                        {

                                            RYStickUnit ri_st1 = getHorizontalStickOfCellAt(left_right, Positions.eBottom, horizontalSticks);
                                            RYStickUnit le_st2 = getVerticalStickOfCellAt(left_right, Positions.eLeft, verticalSticks);
                                            RYStickUnit ri_st3 = getVerticalStickOfCellAt(cells[x, y], Positions.eRight, verticalSticks);
                                            RYStickUnit le_st4 = getHorizontalStickOfCellAt(cells[x, y], Positions.eTop, horizontalSticks);
                                            bool ri_st_state = false;
                                            bool le_st_state = false;
                                            bool le_st_state2 = false;
                                            bool ri_st_state2 = false;
                                            ri_st_state = ri_st1 != null && ri_st1.STRENGTH > 0;
                                            le_st_state = le_st2 != null && le_st2.STRENGTH > 0;
                                            le_st_state2 = le_st4 != null && le_st4.STRENGTH > 0;
                                            ri_st_state2 = ri_st3 != null && ri_st3.STRENGTH > 0;
                                            bool condn = !((ri_st_state && le_st_state) || (ri_st_state && le_st_state2) || (le_st_state && ri_st_state2) || (le_st_state2 && ri_st_state2));
                                            bool right_sk_st = false;
                                            bool left_sk_st = false;
                                            if (right != null)
                                                right_sk_st = right.CELL_TYPE == CellTypes.ePumkin || right.CELL_TYPE == CellTypes.eChocolateMonster || right.CELL_TYPE == CellTypes.ePlant || right.CELL_TYPE == CellTypes.eBasket || right.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(right) && !isNeglectableCell(right.CELL_BLOCKER) || right.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (left != null)
                                                left_sk_st = left.CELL_TYPE == CellTypes.ePumkin || left.CELL_TYPE == CellTypes.eChocolateMonster || left.CELL_TYPE == CellTypes.ePlant || left.CELL_TYPE == CellTypes.eBasket || left.CELL_TYPE == CellTypes.eJumpingMonster || isABlockerCell(left) && !isNeglectableCell(left.CELL_BLOCKER) || left.CELL_TYPE == CellTypes.eJumpingBunny;

                                            if (condn)
                                            {
                                                if (!((right_sk_st && left_sk_st) || (right_sk_st && le_st_state2)))
                                                {
                                                    co_ords[0] = left_right.X;
                                                    co_ords[1] = left_right.Y;
                                                    IsFilled = true;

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
        // Both the portal path and the neighbour path end here. The result is still {-1, -1} when
        // no candidate qualified.
        return co_ords;
    }

    // Get the adjacent 8 cells
    public static List<RYCellDetails> getAdjacentCells(RYCellDetails inCell, int rowCount, int colCount, RYCellDetails[,] cells)
    {
        // Collects up to eight neighbours in a fixed order: the row below (same column, left,
        // right), the row above (same, left, right), then left and right in the same row.
        // Positions outside the grid are skipped, so a corner such as (0, 0) in a 5 by 5 grid
        // gives only (1, 0), (1, 1) and (0, 1). Entries come straight from the array, so a null
        // slot is added as null.
        List<RYCellDetails> adjacentCells = new List<RYCellDetails>();

        // X is used as the row and Y as the column, matching the [row, column] layout of cells.
        int row = inCell.X;
        int col = inCell.Y;
        int i = row + 1;
        int j1 = col - 1;
        int j2 = col + 1;

        if (i < rowCount)
        {
            adjacentCells.Add(cells[i, col]);
            if (j1 >= 0)
            {
                adjacentCells.Add(cells[i, j1]);
            }

            if (j2 < colCount)
            {
                adjacentCells.Add(cells[i, j2]);
            }
        }

        i = row - 1;
        if (i >= 0)
        {
            adjacentCells.Add(cells[i, col]);

            if (j1 >= 0)
            {
                adjacentCells.Add(cells[i, j1]);
            }

            if (j2 < colCount)
            {
                adjacentCells.Add(cells[i, j2]);
            }

        }

        if (j1 >= 0)
            adjacentCells.Add(cells[row, j1]);

        if (j2 < colCount)
            adjacentCells.Add(cells[row, j2]);

        return adjacentCells;

    }
    // Get the adjacent 4 cells
    public static List<RYCellDetails> getNonDiagonalAdjacentCells(RYCellDetails inCell, int rowCount, int colCount, RYCellDetails[,] cells)
    {
        // Same scheme limited to four neighbours, in the order below, above, left, right. For
        // example, (0, 0) gives (1, 0) and (0, 1).
        List<RYCellDetails> adjacentCells = new List<RYCellDetails>();

        int row = inCell.X;
        int col = inCell.Y;
        int i = row + 1;
        int j1 = col - 1;
        int j2 = col + 1;

        if (i < rowCount)
        {
            adjacentCells.Add(cells[i, col]);
        }

        i = row - 1;
        if (i >= 0)
        {
            adjacentCells.Add(cells[i, col]);
        }

        if (j1 >= 0)
            adjacentCells.Add(cells[row, j1]);

        if (j2 < colCount)
            adjacentCells.Add(cells[row, j2]);

        return adjacentCells;

    }
}
