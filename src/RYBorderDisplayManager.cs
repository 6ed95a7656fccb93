/*
 * Chooses the sprite for one grid border piece and sets its flip as a side effect. Awake loads a
 * config table of border-id groups. getSpriteForBorder maps the border's id to a BorderSpritesId
 * through that table. It then reads the border's own visible sides and those of its eight grid
 * neighbours to decide how to mirror the main sprite. Finally it looks up the Sprite assigned to
 * that id in the inspector-filled mBorderSprites array.
 */
using System.Collections.Generic;
using UnityEngine;

public class RYBorderDisplayManager : MonoBehaviour
{
    [Header("New Implementation")]
    private List<object> mBorderIdDetails;

    [SerializeField]
    private BorderSideWithSprite[] mBorderSprites;

    /// <summary>
    /// Must run before getSpriteForBorder, because getSpriteIdByBorderId reads mBorderIdDetails
    /// without a null check.
    /// </summary>
    public void Awake()
    {
        mBorderIdDetails = RYConfigManager.SharedInstance().BorderDetails;
    }

    /// <summary>
    /// Finds the first group that holds bid and returns that group's index cast to BorderSpritesId.
    /// For example, if bid appears only in the list at index 3, the result is (BorderSpritesId)3.
    /// It returns eNone when no group holds it.
    /// </summary>
    private BorderSpritesId getSpriteIdByBorderId(string bid)
    {
        BorderSpritesId spriteId = BorderSpritesId.eNone;
        for (int i = 0; i < mBorderIdDetails.Count; i++)
        {
            // An entry that is not a List<object> turns into null here, and the Count call below
            // would then throw, so every entry must be a list.
            List<object> details = mBorderIdDetails[i] as List<object>;

            // Ids are compared as strings through ToString, so numeric and string config values
            // that print the same text both match.
            for (int j = 0; j < details.Count; j++)
            {
                if (details[j].ToString() == bid)
                {
                    spriteId = (BorderSpritesId)i;
                    // This break only leaves the inner loop; the check after it stops the outer
                    // loop once a match has been recorded.
                    break;
                }
            }

            if (spriteId != BorderSpritesId.eNone) { break; }
        }
        return spriteId;
    }

    /// <summary>
    /// Returns the sprite for the border's id, or null if the id has no group or no sprite is
    /// assigned for it. Before returning, it may call flipMainSprite on the border, so calling it
    /// changes the border.
    /// </summary>
    public Sprite getSpriteForBorder(RYBorder border)
    {
        // Actual border display logic
        Sprite sprite = null;
        // All eight neighbours are fetched up front, whatever branch runs below. Each may be null,
        // for example at the grid edge, so every use of a neighbour checks for null first.
        RYBorder leftNeighbour       = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X - 1, border.Y);
        RYBorder rightNeighbour      = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X + 1, border.Y);
        RYBorder topLeftNeighbour    = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X - 1, border.Y + 1);
        RYBorder topRightNeighbour   = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X + 1, border.Y + 1);
        RYBorder bottomRightNeighbor = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X + 1, border.Y - 1);
        RYBorder bottomLeftNeighbor  = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X - 1, border.Y - 1);
        RYBorder topNeighbor         = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X, border.Y + 1);
        RYBorder bottomNeighbor      = RYGameSceneManager.SharedInstance().mGridBaseManager.getCellBorderAt(border.X, border.Y - 1);

        BorderSpritesId spriteId = getSpriteIdByBorderId(border.getBorderId());
        // In the chains written as if/else if, only the first visible side counts. If no listed
        // side is visible, no flip call is made.
        if (spriteId == BorderSpritesId.eOneCornerTile)
        {
            if (border.isBorderVisible(BorderSides.eTopRightInsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            else if (border.isBorderVisible(BorderSides.eBottomRightInsideBorder))
            {
                border.flipMainSprite(true, true);
            }
            else if (border.isBorderVisible(BorderSides.eBottomLeftInsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eOneSideHorizontalTile)
        {
            if (border.isBorderVisible(BorderSides.eBottomBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eOneSideVerticalTile)
        {
            if (border.isBorderVisible(BorderSides.eRightBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eTopTwoCornerTile)
        {
            if (border.isBorderVisible(BorderSides.eBottomBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eLeftTwoCornerTile)
        {
            if (border.isBorderVisible(BorderSides.eRightBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eOneInsideCornerTile)
        {
            // These checks are separate ifs, so more than one can match. Each match calls
            // flipMainSprite in turn, and the last matching call is the one made last.
            if (topLeftNeighbour          != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (bottomRightNeighbor       != null && bottomRightNeighbor.isBorderVisible(BorderSides.eTopRightOutsideBorder))
            {
                border.flipMainSprite(false, true);
            }
            if (topRightNeighbour         != null && topRightNeighbour.isBorderVisible(BorderSides.eTopLeftOutsideBorder))
            {
                border.flipMainSprite(true, true);
            }
        }
        else if (spriteId == BorderSpritesId.eTopTwoInsideCornerTile)
        {
            if (topRightNeighbour         != null && topRightNeighbour.isBorderVisible(BorderSides.eTopLeftOutsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eLeftTwoInsideCornerTile)
        {
            if (topRightNeighbour         != null && topRightNeighbour.isBorderVisible(BorderSides.eTopLeftOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eHorizontalLineWithInsideTile)
        {
            // Each flip here needs two things: a marker on a diagonal neighbour and a matching top
            // or bottom side on this border.
            if (topRightNeighbour         != null && topRightNeighbour.isBorderVisible(BorderSides.eTopLeftOutsideBorder)
                && border.isBorderVisible(BorderSides.eTopBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (topLeftNeighbour          != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder)
                && border.isBorderVisible(BorderSides.eBottomBorder))
            {
                border.flipMainSprite(true, true);
            }
            if (bottomLeftNeighbor        != null && bottomLeftNeighbor.isBorderVisible(BorderSides.eBottomRightOutsideBorder)
                && border.isBorderVisible(BorderSides.eBottomBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eVerticalLineWithInsideTile)
        {
            if (bottomLeftNeighbor        != null && bottomLeftNeighbor.isBorderVisible(BorderSides.eBottomRightOutsideBorder))
            {
                border.flipMainSprite(true, true);
            }
            if (bottomRightNeighbor       != null && bottomRightNeighbor.isBorderVisible(BorderSides.eTopRightOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (topLeftNeighbour          != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eOneCornerWithInsideTile)
        {
            if (bottomRightNeighbor       != null && bottomRightNeighbor.isBorderVisible(BorderSides.eTopRightOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (bottomLeftNeighbor        != null && bottomLeftNeighbor.isBorderVisible(BorderSides.eBottomRightOutsideBorder))
            {
                border.flipMainSprite(true, true);
            }
            if (topLeftNeighbour          != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eInsideDiagonalTile)
        {
            if (topLeftNeighbour          != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (bottomRightNeighbor       != null && bottomRightNeighbor.isBorderVisible(BorderSides.eTopRightOutsideBorder))
            {
                // Both checks lead to the same horizontal flip, so a match on either neighbour
                // gives the same call.
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eOneCornerOneVerticalTile)
        {
            if (border.isBorderVisible(BorderSides.eTopRightInsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            else if (border.isBorderVisible(BorderSides.eBottomLeftInsideBorder))
            {
                border.flipMainSprite(false, true);
            }
            else if (border.isBorderVisible(BorderSides.eBottomRightInsideBorder))
            {
                border.flipMainSprite(true, true);
            }
        }
        else if (spriteId == BorderSpritesId.eOneCorner3Closed)
        {
            if (border.isBorderVisible(BorderSides.eTopRightInsideBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eTop2Corners2Closed)
        {
            if (border.isBorderVisible(BorderSides.eBottomLeftInsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eTopTwoInsideCornerHorizontalLineTile)
        {
            if (border.isBorderVisible(BorderSides.eTopBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eThreeInsideTile)
        {
            // True only when both left diagonal neighbours show the listed outside borders; a null
            // neighbour makes it false.
            bool hasBottomLeftNeighbour = topLeftNeighbour != null && topLeftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder)
                && (bottomLeftNeighbor != null && bottomLeftNeighbor.isBorderVisible(BorderSides.eBottomRightOutsideBorder));
            bool hasBottomRightNeighbour = false;
            // The second flag tests a different neighbour depending on the first. For example,
            // with no top-left neighbour and a bottom-left neighbour showing
            // eBottomRightOutsideBorder, hasBottomLeftNeighbour is false and
            // hasBottomRightNeighbour is true, giving flipMainSprite(true, false).
            if (!hasBottomLeftNeighbour)
            {
                hasBottomRightNeighbour = bottomLeftNeighbor != null && bottomLeftNeighbor.isBorderVisible(BorderSides.eBottomRightOutsideBorder);
            }
            else
            {
                hasBottomRightNeighbour = bottomRightNeighbor != null && bottomRightNeighbor.isBorderVisible(BorderSides.eTopLeftOutsideBorder);
            }
            // Unlike the other branches, this one always calls flipMainSprite, even with (false,
            // false).
            border.flipMainSprite(hasBottomRightNeighbour, hasBottomLeftNeighbour);
        }
        else if (spriteId == BorderSpritesId.eThreeContinuesLineTile)
        {
            if (border.isBorderVisible(BorderSides.eBottomBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eOneCornerHorizontalClosedContinues)
        {
            if (border.isBorderVisible(BorderSides.eTopRightInsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (border.isBorderVisible(BorderSides.eBottomRightInsideBorder))
            {
                border.flipMainSprite(true, true);
            }
            if (border.isBorderVisible(BorderSides.eBottomLeftInsideBorder))
            {
                border.flipMainSprite(false, true);
            }
        }
        else if (spriteId == BorderSpritesId.eLeft2Corners2Closed)
        {
            if (border.isBorderVisible(BorderSides.eTopRightInsideBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eLeftTwoInsideCornerVerticalLineTile)
        {
            if (border.isBorderVisible(BorderSides.eLeftBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eDiagonalCorner)
        {
            // Uses only the orthogonal neighbours, unlike the inside-corner tiles above. These are
            // separate ifs, so the later matching checks issue their calls after the earlier ones.
            if (rightNeighbour != null && rightNeighbour.isBorderVisible(BorderSides.eTopLeftOutsideBorder))
            {
                border.flipMainSprite(false, true);
            }
            if (rightNeighbour != null && rightNeighbour.isBorderVisible(BorderSides.eTopRightOutsideBorder)
                && topNeighbor != null && topNeighbor.isBorderVisible(BorderSides.eBottomLeftOutsideBorder))
            {
                border.flipMainSprite(true, true);
            }
            if (leftNeighbour  != null && leftNeighbour.isBorderVisible(BorderSides.eBottomRightOutsideBorder))
            {
                border.flipMainSprite(true, false);
            }
            if (leftNeighbour  != null && leftNeighbour.isBorderVisible(BorderSides.eBottomLeftOutsideBorder)
                && border.isBorderVisible(BorderSides.eLeftBorder))
            {
                // This calls flipMainSprite with both flags false.
                border.flipMainSprite(false, false);
            }
        }
        else if (spriteId == BorderSpritesId.eVertical3Continues)
        {
            if (border.isBorderVisible(BorderSides.eRightBorder))
            {
                border.flipMainSprite(true, false);
            }
        }
        else if (spriteId == BorderSpritesId.eThreeCornerClosed)
        {
            // Reads all four inside corners so the branch below can pick the first hidden one,
            // checked in the order bottom-right, bottom-left, top-left, top-right.
            bool isBottomRight = border.isBorderVisible(BorderSides.eBottomRightInsideBorder);
            bool isBottomLeft  = border.isBorderVisible(BorderSides.eBottomLeftInsideBorder);
            bool isTopRight    = border.isBorderVisible(BorderSides.eTopRightInsideBorder);
            bool isTopLeft     = border.isBorderVisible(BorderSides.eTopLeftInsideBorder);
            // For example, if bottom-right and bottom-left are visible but top-left is hidden,
            // this gives flipMainSprite(true, true). If all four corners are visible, no flip call
            // is made.
            if (!isBottomRight)
            {
                border.flipMainSprite(false, false);
            }
            else if (!isBottomLeft)
            {
                border.flipMainSprite(true, false);
            }
            else if (!isTopLeft)
            {
                border.flipMainSprite(true, true);
            }
            else if (!isTopRight)
            {
                border.flipMainSprite(false, true);
            }
        }
        
        // The lookup happens after any flipping, and it also runs when spriteId is eNone.
        sprite = getSpriteById(spriteId);

        return sprite;
    }

    /// <summary>
    /// Does a linear search of mBorderSprites. It returns the first matching sprite, or null when
    /// no entry has that id.
    /// </summary>
    private Sprite getSpriteById(BorderSpritesId id)
    {
        Sprite sprite = null;
        for (int i = 0; i < mBorderSprites.Length; i++)
        {
            if(mBorderSprites[i].getId() == id)
            {
                sprite = mBorderSprites[i].getSprite();
                break;
            }
        }
        return sprite;
    }

    /// <summary>
    /// Serializable so Unity can show and store the id and sprite pairs in the inspector, even
    /// though the class is private.
    /// </summary>
    [System.Serializable]
    private class BorderSideWithSprite
    {
        [SerializeField]
        private BorderSpritesId id;
        [SerializeField]
        private Sprite m_sprite;

        public BorderSpritesId getId()
        {
            return id;
        }

        public Sprite getSprite()
        {
            return m_sprite;
        }
    }
}
