using UnityEngine;

/// <summary>Different tile types so far for Pillar </summary>
public enum BorderSpritesId
{
    /// <summary>
    /// Sits below zero, so default(BorderSpritesId) reads as eFullTile, not eNone. No border must
    /// be set explicitly.
    /// </summary>
    eNone = -1,
    //Single Sides
    eFullTile = 0,  //Full tile
    eOneCornerTile = 1, // 1 corner tile
    eMidTile = 2,   //Mid line tile
    eOneSideVerticalTile = 3, //1 side pair: Left-Right Vertical pair 
    eOneSideHorizontalTile = 4, //1 side pair: Top-Bottom Horizontal pair

    //Two Parallel sides Tile
    eHorizontalLinesTile = 5, // Top-Bottom two parallel sides
    eVerticalLinesTile = 6, // Left-Right two parallel sides

    //2 Adjacent sides
    eTopTwoCornerTile = 7,  // Top-Right
    eLeftTwoCornerTile = 8, // Left-Top

    //1 side paired Inside Corners
    eOneInsideCornerTile = 9,   // Top-Right Inside Corner
    eTopTwoInsideCornerTile = 10,   // Top-Left-Inside-Corners
    eLeftTwoInsideCornerTile = 11,  // Left-Top-Inside-Corners
    eTopTwoInsideCornerHorizontalLineTile = 12, // Top-Left Side & Top-Left-Inside-Corners
    eLeftTwoInsideCornerVerticalLineTile = 13,  // Left-Bottom Side & Left-Top-Inside-Corner
    eHorizontalLineWithInsideTile = 14, // Top-Bottom Side & Top-Left-Inside-Corner 
    eVerticalLineWithInsideTile = 15,   // Left-Right Side & Top-Left-Inside-Corner

    eFourInsideTile  = 16,  //4 Inside corners of Tile
    eOneCornerWithInsideTile = 17,  //1 Side + 3 Inside Corner of Tile
    eInsideDiagonalTile = 18,   //2 Inside corners Diagonal (not adjacent) of Tile

    //1 Side & 1 Corner Tile
    eOneCornerOneVerticalTile = 19, //1 Side: Left-Right Vertical pair: Left-Top-Corner

    //2 Sides & 2 Corners
    eTwoCornerTwoContinuesTile = 20, //1 Side 1 Corners continues

    //4 Continues oneside * 4 corners
    eFourContinuesTile = 21,

    //3 Corner Closed tile "oneside * 3 corners"
    eOneCorner3Closed = 22,

    //4 Closed tile: "two sides * 2 corners"
    eTop2Corners2Closed = 23,

    //Inside Corners

    eThreeInsideTile = 24,  // 3 inside corners TopRight, BottomRight, BottomLeft
    eThreeContinuesLineTile = 25,   //Right-Bottom sides + 3 corners 
    eOneCornerHorizontalClosedContinues = 26, //2 Sides(1 parallel) + 1 corners

    eLeft2Corners2Closed = 27,  //TopLeft, TopRight sides inside corners

    eDiagonalCorner = 28, // 2 sides bottom-right, bottom-left inside corners

    eVertical3Continues = 29, //3 sides 3 Inside Corners topright, BottomRight, BottomLeft  

    /// <summary>
    /// Real shapes run 0 to 30 with no gaps, 31 in all.
    /// </summary>
    eThreeCornerClosed = 30,    //Left-Right sides + 3corners
};
