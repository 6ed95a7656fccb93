using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;

public partial class RYGridManager : MonoBehaviour
{
    const float CELL_MOVE_DURATION_ON_TRACK = 0.3f;
    const string VERTICAL_STICK_HOLDER_NAME = "VerticalStickHolder";

    /// <summary>
    /// The board's effects object, which holds the combo multiplier banner (playComboMultiplier).
    /// </summary>
    [SerializeField]
    private RYComboMultiplierBehaviour m_fxController;

    // One-shot hooks: each runs once at its point of the move and is then cleared.
    Action dod;
    Action onChoplastStartedInitialised;
    Action m_boosterUseAddtionalMethodCall;
    Action mColorBoosterUsageHint;

    List<RYCell> pickerCell = new List<RYCell>();
    List<GameObject> mGridCellHolder = new List<GameObject>();

    /// <summary>
    /// Stage of the level reached, for the game-breakdown analytics (5: the level-end rewards).
    /// </summary>
    int CUSTOM_EVENT_GAME_BREAKDOWN;
    bool boardRewardsDistributed;

    /// <summary>
    /// Set while the blockers left at the end of a level are cleared one strength point at a time.
    /// </summary>
    public bool m_isCleanUpRun;

    /// <summary>
    /// Holds back the end-of-level blocker sweep while a blocker is still breaking.
    /// </summary>
    public class GameEndManager
    {
        public bool mIsDeactiveHammerEngine;
        public bool HAMMER_CONTROL_ENABLED;

        public void enableHammerControl()
        {
            HAMMER_CONTROL_ENABLED = true;
        }
    }

    public GameEndManager m_gameEndManager = new GameEndManager();

    public bool hasGameEnded
    {
        get { return GRID_PLAY_STATE == GridGamePlayState.eGameOverWon || GRID_PLAY_STATE == GridGamePlayState.eGameOverLost; }
    }

    /// <summary>
    /// Each matched cell adds one to its chef's booster meter (cells when given, else the chain and
    /// the cells its boosters selected).
    /// </summary>
    void fillBoosterMeter(List<RYCell> cells = null)
    {
        foreach (KeyValuePair<IngredientsType, int> pair in countCellsByIngredient(cells))
        {
            RYGameSceneManager.SharedInstance().mChefController.UpdateBoosterActualMeter(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Once a move has settled, each chef whose meter is full fires its booster onto the grid.
    /// </summary>
    void triggerFilledBoosterMeters()
    {
        List<RYChefHolder> chefs = RYGameSceneManager.SharedInstance().mChefController.mChefGenerated;
        for (int i = 0; chefs != null && i < chefs.Count; i++)
        {
            if (chefs[i].mChefModel.BOOSTER_METER.isMeterFilled()) chefs[i].mChefModel.BOOSTER_METER.TriggerBoosterForChef();
        }
    }

    /// <summary>
    /// While a chain is drawn, each chef's meter previews what the chain would add.
    /// </summary>
    void fillBoosterMeterAlpha()
    {
        foreach (KeyValuePair<IngredientsType, int> pair in countCellsByIngredient(null))
        {
            RYGameSceneManager.SharedInstance().mChefController.UpdateBoosterProgressiveMeter(pair.Key, pair.Value);
        }
    }

    Dictionary<IngredientsType, int> countCellsByIngredient(List<RYCell> cells)
    {
        List<RYCell> counted = new List<RYCell>();
        if (cells != null)
        {
            counted.AddRange(cells);
        }
        else
        {
            if (m_matchedCells != null) counted.AddRange(m_matchedCells);
            if (m_boosterSelectedCells != null) counted.AddRange(m_boosterSelectedCells);
        }
        Dictionary<IngredientsType, int> counts = new Dictionary<IngredientsType, int>();
        foreach (RYCell cell in counted)
        {
            if (cell == null || cell.CELL_INDEX == IngredientsType.eNone) continue;
            counts.TryGetValue(cell.CELL_INDEX, out int count);
            counts[cell.CELL_INDEX] = count + 1;
        }
        return counts;
    }

    bool countCellsOfType(List<RYCell> cells, CellTypes type, int atLeast)
    {
        int count = 0;
        if (cells != null)
        {
            foreach (RYCell cell in cells)
            {
                if (cell != null && cell.CELL_TYPE == type) count++;
            }
        }
        return count >= atLeast;
    }

    public bool isMultipleGlazeMatch(List<RYCell> cells) { return countCellsOfType(cells, CellTypes.eGlaze, 2); }
    public bool isMultipleBasketMatch(List<RYCell> cells) { return countCellsOfType(cells, CellTypes.eBasket, 2); }
    public bool isMultipleCandiMatch(List<RYCell> cells) { return countCellsOfType(cells, CellTypes.eCandies, 2); }

    /// <summary>
    /// This game has no puzzle-pack missions.
    /// </summary>
    public bool isPuzzelPackMission(int level)
    {
        return false;
    }

    /// <summary>
    /// True while sky candies are on the board.
    /// </summary>
    public bool CheckParicularSkyBlockers()
    {
        for (int i = 0; i < m_GridRowCount; i++)
            for (int j = 0; j < m_GridColumnCount; j++)
                if (m_cells[i, j] != null && m_cells[i, j].CELL_TYPE == CellTypes.eSkyCandy) return true;
        return false;
    }

    RYStickUnit getAdjcentStickOfCell(Positions p, RYCell inCell)
    {
        return (p == Positions.eTop || p == Positions.eBottom) ? getHorizontalStickOfCellAt(inCell, p) : getVerticalStickOfCellAt(inCell, p);
    }

    /// <summary>
    /// The ids of the up to eight cells around the cell with the given id.
    /// </summary>
    List<int> GetSurroundingCells(int id, int rows, int columns)
    {
        List<int> ids = new List<int>();
        int row = getRowIndexById(id);
        int column = getColumnIndexById(id);
        for (int r = row - 1; r <= row + 1; r++)
            for (int c = column - 1; c <= column + 1; c++)
                if ((r != row || c != column) && r >= 0 && r < rows && c >= 0 && c < columns)
                    ids.Add(getIdByIndex(r, c));
        return ids;
    }

    List<RYCell> getRowCells(RYCell inCell)
    {
        List<RYCell> cells = new List<RYCell>();
        for (int j = 0; j < m_GridColumnCount; j++) cells.Add(m_cells[inCell.X, j]);
        return cells;
    }

    List<RYCell> getColumnCells(RYCell inCell)
    {
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++) cells.Add(m_cells[i, inCell.Y]);
        return cells;
    }

    bool isIntractableCellType(CellTypes type)
    {
        return kIntractableCells.Contains(type);
    }

    /// <summary>
    /// Row and column blaster: the cell's ingredient counts as collected, and the cell shows pressed
    /// until it is destroyed.
    /// </summary>
    void removeCellIndex(IngredientsType type, RYCell cell)
    {
        if (type != IngredientsType.eNone)
        {
            RYGamePlayer.SharedInstance().collectedIngredients(type);
        }
        cell.enteredPressedState();
    }

    /// <summary>
    /// One diagonal step of the self-same-colour eater at (x, y): it eats the cell there when that is
    /// a normal cell of its own ingredient that no eater has moved into in this pass.
    /// </summary>
    void moveCellEaterTo(IngredientsType type, int x, int y, Positions p, List<RYCell> movedCellEaters)
    {
        int row = x + ((p == Positions.eTopLeft || p == Positions.eTopRight) ? -1 : 1);
        int column = y + ((p == Positions.eTopLeft || p == Positions.eBottomLeft) ? -1 : 1);
        if (row < 0 || row >= m_GridRowCount || column < 0 || column >= m_GridColumnCount) return;
        RYCell eater = m_cells[x, y];
        RYCell target = m_cells[row, column];
        if (eater.CELL_BLOCKER != IngredientBlockers.eSelfSameColorEater || movedCellEaters.Contains(eater)) return;
        if (target.CELL_TYPE != CellTypes.eNormal || target.CELL_INDEX != type || movedCellEaters.Contains(target)) return;
        movedCellEaters.Add(target);
        moveCellEaterFromCellAtoB(eater, target, null);
    }

    /// <summary>
    /// An ingredient with at least m_validMatchLength plain cells on the board (the most plentiful
    /// one), so a shuffle can line up a match; eNone when there is none.
    /// </summary>
    IngredientsType isMatchPossibleByShufflingBoard()
    {
        Dictionary<IngredientsType, int> counts = new Dictionary<IngredientsType, int>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_BLOCKER == IngredientBlockers.eNone
                    && RYGamePlayer.SharedInstance().IsValidIngredient(cell.CELL_INDEX))
                {
                    counts.TryGetValue(cell.CELL_INDEX, out int count);
                    counts[cell.CELL_INDEX] = count + 1;
                }
            }
        }
        IngredientsType best = IngredientsType.eNone;
        int bestCount = m_validMatchLength - 1;
        foreach (KeyValuePair<IngredientsType, int> pair in counts)
        {
            if (pair.Value > bestCount)
            {
                best = pair.Key;
                bestCount = pair.Value;
            }
        }
        return best;
    }

    /// <summary>
    /// Every plant on the board throws its seeds (only grown plants do); once each has answered, the
    /// fungus check follows the seeds' 1.1 s flight, told whether any seed was thrown.
    /// </summary>
    void throwSeeds()
    {
        List<RYCell> plants = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
            for (int j = 0; j < m_GridColumnCount; j++)
                if (m_cells[i, j] != null && m_cells[i, j].CELL_TYPE == CellTypes.ePlant) plants.Add(m_cells[i, j]);

        if (plants.Count == 0)
        {
            StartCoroutine(checkForFungusSpawn(0f, false));
            return;
        }
        int answered = 0;
        bool anyThrown = false;
        foreach (RYCell plant in plants)
        {
            plant.throwSeeds((bool thrown, IngredientBlockers blocker) =>
            {
                anyThrown |= thrown;
                if (++answered == plants.Count)
                {
                    StartCoroutine(checkForFungusSpawn(anyThrown ? 1.1f : 0f, anyThrown));
                }
            });
        }
    }
}
