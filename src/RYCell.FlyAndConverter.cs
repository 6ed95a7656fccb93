using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Stores;
using System.Collections.Generic;
using System.Linq;
using Almevia;
#if(UNITY_EDITOR)
using UnityEditor;
#endif
using System;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public partial class RYCell : MonoBehaviour, IRYCell
{
    #region Blast Methods

#if REPEAT_OF_RYCELL_AFFECTED_CELLS_LIST
    /// <summary>
    /// Animates the affected cells list.
    /// </summary>
    /// <param name="power">Power.</param>
    public IEnumerator animateAffectedCellsList(int power)
    {
        m_allAffectedCellsDestroyed = false;
        for (int i = 0; i < cellsAffectedRightSide.Count + cellsAffectedLeftSide.Count; i++)
        {
            if (i < cellsAffectedRightSide.Count)
            {
                cellsAffectedRightSide[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (i < cellsAffectedLeftSide.Count)
            {
                cellsAffectedLeftSide[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            } 
            yield return RYConstants.kPointTwoSeconds;
        }

        for (int i = 0; i < cellsAffectedTopSide.Count + cellsAffectedBottomSide.Count; i++)
        {
            if (i < cellsAffectedTopSide.Count)
            {
                cellsAffectedTopSide[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }

            if (i < cellsAffectedBottomSide.Count)
            {
                cellsAffectedBottomSide[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            yield return RYConstants.kPointTwoSeconds;
        }

        for (int i = 0; i < cellsAffectedTopSideCrossBlaster.Count + cellsAffectedBottomSideCrossBlaster.Count + cellsAffectedRightSideCrossBlaster.Count + cellsAffectedLeftSideCrossBlaster.Count; i++)
        {
            bool isAnyNextCellExists = false;
            if (i < cellsAffectedTopSideCrossBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedTopSideCrossBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }

            if (i < cellsAffectedBottomSideCrossBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedBottomSideCrossBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (i < cellsAffectedRightSideCrossBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedRightSideCrossBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (i < cellsAffectedLeftSideCrossBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedLeftSideCrossBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if ( isAnyNextCellExists) {
                yield return RYConstants.kPointTwoSeconds;
            }
        }
        for (int i = 0; i < cellsAffectedBottomLeftSideDiagonalBlaster.Count + cellsAffectedBottomRightSideDiagonalBlaster.Count + cellsAffectedTopRightSideDiagonalBlaster.Count + cellsAffectedTopLeftSideDiagonalBlaster.Count; i++)
        {
            bool isAnyNextCellExists = false;
            if (i < cellsAffectedBottomLeftSideDiagonalBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedBottomLeftSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }

            if (i < cellsAffectedBottomRightSideDiagonalBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedBottomRightSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (i < cellsAffectedTopRightSideDiagonalBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedTopRightSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (i < cellsAffectedTopLeftSideDiagonalBlaster.Count)
            {
                isAnyNextCellExists = true;
                cellsAffectedTopLeftSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
            }
            if (isAnyNextCellExists) {
                yield return RYConstants.kPointTwoSeconds;
            }
        }

        for (int i = 0; i < cellsAffectedBomberSide.Count; i++)
        {
           if (i < cellsAffectedBomberSide.Count )
           {
                cellsAffectedBomberSide[i].playFlyAnimation((i != 0) ? 0.2f : 0.2f, CELL_BOOSTER, 1);
            }
        }
        if (cellsAffectedBroomStickSide.Count > 0 && m_displayBroomStick) {
            List<Vector3> broomstickPathPoints = new List<Vector3>();
            RYCell[,] cellHolder = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;
            int totalrows = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_ROWS;
            int totalcolumns = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_COLUMNS;
            for (int i = 0; i < totalrows; i++) {
                if (i % 2 == 0) {
                    broomstickPathPoints.Add(cellHolder[i, 0].gameObject.transform.position);
                } else {
                    broomstickPathPoints.Add(cellHolder[i, totalcolumns - 1].gameObject.transform.position);
                }
            }

            Vector3[] m_broomStickPath = broomstickPathPoints.ToArray();

            RYBroomStick broomStick = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBroomStick();
            broomStick.gameObject.transform.position = gameObject.transform.position;
            broomStick.startSweeping(m_broomStickPath);
        }

        int totalRows = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_ROWS;
        int totalColumn = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_COLUMNS;

        for (int i = 0; i < cellsAffectedBroomStickSide.Count; i++) {
            if (cellsAffectedBroomStickSide[i].CELL_BOOSTER == (int)Almevia.IngredientBoosters.eNone) {
                cellsAffectedBroomStickSide [i].setAnimationState(false);
            }
        }
        for (int x_co = 0; x_co < totalRows; x_co += 2)
        {
            for (int i = 0; i < cellsAffectedBroomStickSide.Count; i++)
            {
                if (cellsAffectedBroomStickSide [i].X == x_co) {
                    cellsAffectedBroomStickSide [i].playFlyAnimationBroomStick (1f, 1);
                }

                if (x_co + 1 < totalRows && cellsAffectedBroomStickSide [i].X == x_co + 1) {
                    cellsAffectedBroomStickSide [i].playFlyAnimationBroomStick (1f, 1);
                }
            }
            if (cellsAffectedBroomStickSide != null && cellsAffectedBroomStickSide.Count > 0f) {
                yield return RYConstants.kPointEightSeconds;
            }
        }
        if (cellsAffectedBroomStickSide == null || cellsAffectedBroomStickSide.Count > 0f) {
            yield return RYConstants.kOneSeconds;
        }
        if (cellsAffectedBroomStickSide != null)
            cellsAffectedBroomStickSide.Clear ();
        m_allAffectedCellsDestroyed = true;
    }
#endif



    /// <summary>
    /// Collections the into ingredient piece.
    /// </summary>
    public IEnumerator collectionIntoIngredientPiece()
    {
        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
        for (int i = 0; i < 7; i++)
        {
            RYSplashesNew splashPiece = gridManager.m_piecesMechanism.getAvailableSplashesNewPiece();
            splashPiece.displaySplash(gameObject.transform.position, CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), IngredientBoosters.eElfBooster, false);
            yield return RYConstants.kPointOneSeconds;
        }
    }

    /// <summary>
    /// Adjuncents the into ingredient piece.
    /// </summary>
    public IEnumerator adjuncentIntoIngredientPiece()
    {
        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
        for (int i = 0; i < 7; i++)
        {
            RYSplashesNew splashPiece = gridManager.m_piecesMechanism.getAvailableSplashesNewPiece();
            splashPiece.displaySplash(gameObject.transform.position, CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), IngredientBoosters.eElfBooster, false);
            yield return RYConstants.kPointOneSeconds;
        }
    }

    /// <summary>
    /// Plays the fly animation of the given cells one after another.
    /// </summary>
    public IEnumerator animateAffectedCells(List<RYCell> affectedCells)
    {
        yield return RYConstants.kOneSeconds;
        for (int i = 0; i < affectedCells.Count; i++)
        {
            affectedCells[i].playFlyAnimation((i != 0) ? (i + 1) * mEachBoosterAffectedCellBlastDelay : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER, 1);
        }
        isCustomBoosterActionCompleted = true;
    }

    public IEnumerator ResetHoney(List<RYCell> pestBusterAffectedCells)
    {
        yield return new WaitForSeconds(1f);
        for (int j = 0; j < pestBusterAffectedCells.Count; j++)
        {
            if (pestBusterAffectedCells[j].CELL_TYPE == CellTypes.eBreakableBlocker)
            {
                pestBusterAffectedCells[j].pestBusterAffectedAction();
            }
        }
        isCustomBoosterActionCompleted = true;
    }

    public IEnumerator DestroyHoneyCellAfterFinishFly()
    {
        yield return new WaitForSeconds(0.05f);
        if ((int)m_cellIndex != 0
            && (int)m_cellBlockerType == (int)IngredientBlockers.eNone)
        {
            if (!RYGamePlayer.SharedInstance().IsItemTypeIngredient(m_cellIndex))
            {
                RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex, 1);
            }
            RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
        }

        int powerBooster = (int)Almevia.IngredientBoosters.eNone;
        if (m_booster != null)
            powerBooster = m_booster.m_boosterIndex;
        changeSortingOrder(14);
        userUsedBooster(powerBooster);

        movesBoosterAnimation ();
        customBoosterActions();

        animateAffectedCellsList(powerBooster);
        affectedAdjcentCellsAnimations();
        animateAffectedSticks();

        StartCoroutine(playPieceFly());
    }

    public IEnumerator playMultipleIngredientConverterBoosterMultipleEffect(RYCellDetails det)
    {
        yield return new WaitForSeconds(1f);
        RYCell cell = this;

        RYMultipleIngredientBoosterEffect converterEffectMultiple =
            RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism
                .getAvailableMultipleIngredientConverterEffectPiece();
        converterEffectMultiple.StartAnimation(transform.position);
        BoosterData bs = new BoosterData(det.BOOSTER_TYPE, det.BOOSTER_RANGE);

        if (cell.CELL_TYPE != CellTypes.eCrab) {
            if (!RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cell.m_cellIndex) 
                && !RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cell.m_cellIndex)) {
                cell.changeCellTypeTo(det.INGREDIENT_TYPE, cell.CELL_BLOCKER, cell.CELL_BOOSTER_RANGE, bs);
            }
        }

        cell.updateCellDisplay(true);
    }

    public IEnumerator playMultipleIngredientConverterBooster(Almevia.IngredientsType type)
    {
        yield return new WaitForSeconds(1f);
        RYCell cell = this;

        RYMultipleIngredientBoosterEffect converterEffectMultiple =
            RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism
                .getAvailableMultipleIngredientConverterEffectPiece();
        converterEffectMultiple.StartAnimation(transform.position);

        cell.changeCellTypeTo(type, cell.CELL_BLOCKER, cell.BLOCKER_STRENGTH, cell.CELL_BOOSTER_DATA);
        cell.updateCellDisplay(true);
        isCustomBoosterActionCompleted = true;
    }

    #endregion

    #region Get/Set Methods

    /// <summary>
    /// Shows the pain animation.
    /// </summary>
    private IEnumerator showPainAnimation()
    {
        yield return RYConstants.kPointFourSeconds;
        playCellAnimation(CellAnimations.ePain, false, 1f, null, true);
        changeSortingOrder(19);
    }

    /// <summary>
    /// Shows the pain animation.
    /// </summary>
    private IEnumerator showPainAnimationGlass()
    {
        updateCellDisplay (true);
        m_blockerSpinModel.transform.localScale = Vector3.zero;
        yield return RYConstants.kPointFourSeconds;
        m_blockerSpinModel.transform.localScale = Vector3.one;

        playCellAnimation(CellAnimations.ePain, false, 1f, (bool n) => {
            playCellAnimation(CellAnimations.eIdle, true, 1f, (bool b) => {}, false);
        }, false);
        changeSortingOrder(19);
    }



    public IEnumerator ResetHoney(int x, int y)
    {
        yield return RYConstants.kPointOneTwoSeconds;

        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

        gridManager.ResetHoney(x_CoOrdinate, y_CoOrdinate);
        if (gridManager.IsHoneyHasStrengthIsOne(x, y))
        {
        }
    }
    #endregion
}
