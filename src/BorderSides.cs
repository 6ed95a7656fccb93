/*
 * Names each border piece a cube can show, from plain sides to combined middle pieces. Values run
 * without gaps from 0 to 44, with eNone at -1 outside that range. The groups are full sides,
 * inside corners, two-side pieces with continuations, outside corners and combined middle pieces.
 */
using UnityEngine;

public enum BorderSides
{
    /// <summary> Cube without any borders </summary>
    eNone = -1,

    //Cube borders: TBRL
        //Full borders
    eTopBorder = 0,
    /// <summary>
    /// The four full sides go clockwise from top: top 0, right 1, bottom 2, left 3.
    /// </summary>
    eRightBorder = 1,
    eBottomBorder = 2,
    eLeftBorder = 3,

        //Inside borders, seperately then combined
    eTopRightInsideBorder = 4,
    /// <summary>
    /// Inside corners also go clockwise from top-right at 4 to top-left at 7.
    /// </summary>
    eBottomRightInsideBorder = 5,
    eBottomLeftInsideBorder = 6,
    eTopLeftInsideBorder = 7,

    //2-sides borders
    eTopLineRightContinue = 8,
    /// <summary>
    /// Each line-with-continue value names its main side first and the side it continues toward
    /// second.
    /// </summary>
    eRightLineTopContinue = 9,
    eRightLineBottomContinue = 10,
    eBottomLineRightContinue = 11,
    eBottomLineLeftContinue = 12,
    eLeftLineBottomContinue = 13,
    eLeftLineTopContinue = 14,
    eTopLineLeftContinue = 15,
    /// <summary>
    /// Outside corners at 16 to 19 repeat the clockwise corner order used by the inside corners.
    /// </summary>
    eTopRightOutsideBorder = 16,
    eBottomRightOutsideBorder = 17,
    eBottomLeftOutsideBorder = 18,
    eTopLeftOutsideBorder = 19,

    //Combined Borders: MTRL
    eMiddle = 20,
    eMiddleTop = 21,
    eMiddleTopRightCorner = 22,
    eMiddleRight = 23,
    eMiddleBottomRightCorner = 24,
    eMiddleBottom = 25,
    eMiddleBottomLeftCorner = 26,
    eMiddleLeft = 27,
    eMiddleLeftTopCorner = 28,
    eMiddleTopRightCornerContinue = 29,
    eMiddleBottomRightCornerContinue = 30,
    eMiddleBottomLeftCornerContinue = 31,
    eMiddleLeftTopCornerContinue = 32,
    eMiddleTopRightSideContinue = 33,
    eMiddleRightTopSideContinue = 34,
    eMiddleRightBottomSideContinue = 35,
    eMiddleBottomRightSideContinue = 36,
    eMiddleBottomLeftSideContinue = 37,
    eMiddleLeftBottomSideContinue = 38,
    eMiddleLeftTopSideContinue = 39,
    eMiddleTopLeftSideContinue = 40,
    /// <summary>
    /// The four gradient pieces at 41 to 44 take corners clockwise from top-right.
    /// </summary>
    eMiddleTopRightGradient = 41,
    eMiddleBottomRightGradient = 42,
    eMiddleBottomLeftGradient = 43,
    eMiddleTopLeftGradient = 44,
};
