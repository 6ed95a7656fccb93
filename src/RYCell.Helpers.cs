using System.Collections;
using Almevia;
using DG.Tweening;
using UnityEngine;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// Set on the first reward cell of the level-end credit (RYGridManager.levelCompleteRewards).
    /// </summary>
    public bool isRewardBooster;

    /// <summary>
    /// False while the cell plays its eaten clip (pushStarAdjcentCells waits on it).
    /// </summary>
    public bool DONE_WITH_EATEN_ANIMATION
    {
        get { return getCurrentRunningAnimation() != CellAnimations.eEaten; }
    }

    /// <summary>
    /// The blast of a cell hit by a booster or a blast (blastAnimation): destroyCell starts the blast
    /// effect for the boosters that hit it, startBoosterEffect clears the booster mask and reports the
    /// effect complete, and this waits for that, at most maxWait seconds.
    /// </summary>
    IEnumerator blastCell(float maxWait)
    {
        yield return destroyCell(mAffectedBooster);
        StartCoroutine(startBoosterEffect());
        float endTime = Time.time + maxWait;
        while (!IsNewBoosterEffectCompleted && Time.time < endTime)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts the blast of this cell with the booster it holds (rowColumnBlaster).
    /// </summary>
    public void destroyCell()
    {
        StartCoroutine(destroyCell(CELL_BOOSTER));
    }

    /// <summary>
    /// Sets off this cell's booster outside a match (the level-end rewards): the cell blasts as a
    /// booster-hit cell does, and the cells its booster had selected are released.
    /// </summary>
    public void HandleBoosterClick()
    {
        playFlyAnimation(0f, CELL_BOOSTER, 1);
        clearAffectedCells();
    }

    /// <summary>
    /// The multiple-ingredient converter turns this cell into its type: the blocker, strength and
    /// booster stay, and the display is refreshed.
    /// </summary>
    void changeCellType(IngredientsType type)
    {
        changeCellTypeTo(type, CELL_BLOCKER, BLOCKER_STRENGTH, CELL_BOOSTER_DATA);
        updateCellDisplay();
    }

    /// <summary>
    /// Draws the blocker the given number of steps above the cell's own sorting order.
    /// </summary>
    void changelocalZOrder(int order)
    {
        m_blockerRender.sortingOrder = m_cellRender.sortingOrder + order;
    }

    /// <summary>
    /// One seed of the seed bag flies to its target cell in 0.5 s (as a plant's seeds do), then goes
    /// back into the bag.
    /// </summary>
    IEnumerator seedMove(Transform seed, RYCell target)
    {
        Vector3 startPosition = seed.localPosition;
        seed.DOMove(target.transform.position, 0.5f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.5f);
        seed.localPosition = startPosition;
    }

    /// <summary>
    /// Every interval seconds an item cell at rest plays one of its random idle clips (idleAnimation).
    /// </summary>
    public void plantRandomIdleAnimator(float interval)
    {
        IEnumerator randomIdle()
        {
            while (true)
            {
                yield return new WaitForSeconds(interval);
                if (CELL_TYPE == CellTypes.eItem && isAnimationCompleted)
                {
                    yield return idleAnimation();
                }
            }
        }

        StartCoroutine(randomIdle());
    }

    /// <summary>
    /// A star at rest bounces once, then idles again (starPushAnimationPlay).
    /// </summary>
    public void StarPushAnimation()
    {
        if (m_cellIndex == IngredientsType.eStar && isAnimationCompleted)
        {
            playCellAnimation(CellAnimations.eBounce, false, 1f, (bool done) =>
            {
                playCellAnimation(CellAnimations.eIdle, true);
            });
        }
    }
}
