/*
 * Builds and drives a grid of track tiles laid over the current puzzle grid. createTrack reads the
 * row and column counts from the scene's grid manager and sizes each tile to fit the camera. It
 * then instantiates one of four prefabs per cell, chosen by that cell's code in a row-major layout
 * list, and keeps each tile's RYTrack in m_tracks. changeTrackSortingOrder and animateTrack walk
 * the same array, forward the call to each created tile and skip empty cells. Until createTrack
 * has run, both counts are zero and those loops do nothing.
 */
using System.Collections.Generic;
using Almevia;
using UnityEngine;

/// <summary>
/// Name: RYGridTrackManager.cs
/// Desc: Create track which apprare when a
/// Remy active rush has taken place
/// </summary>
public class RYGridTrackManager : MonoBehaviour
{
    [SerializeField]
    private GameObject mTrackUpPrefab;
    [SerializeField]
    private GameObject mTrackLeftPrefab;
    [SerializeField]
    private GameObject mTrackBottomLeftPrefab;
    [SerializeField]
    private GameObject mTrackLeftTopPrefab;

    private RYGridManager mGridManager;

    private int m_GridRowCount = 0;
    private int m_GridColumnCount = 0;
    private GameObject m_trackHolder = null;
    /// <summary>
    /// Indexed [row, column]; a cell stays null when its layout code matches none of the four track
    /// lists.
    /// </summary>
    private RYTrack[,] m_tracks = null;

    public void changeTrackSortingOrder(int inSortingOrder)
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_tracks[i, j] != null)
                {
                    m_tracks[i, j].changeSortingOrder(inSortingOrder);
                }
            }
        }
    }

    public void animateTrack()
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_tracks[i, j] != null)
                {
                    m_tracks[i, j].AnimateTrack();
                }
            }
        }
    }

    /// <summary>
    /// trackLayout is read row-major at i * columns + j, so it needs at least rows * columns
    /// entries. Each call creates a new TrackHolder under the current grid and replaces m_tracks.
    /// </summary>
    public void createTrack(List<int> trackLayout)
    {   
        List<int> upTrackList = new List<int>();
        List<int> leftTrackList = new List<int>();
        List<int> bottomLeftTrackList = new List<int>();
        List<int> topLeftTrackList = new List<int>();

        // Codes found in none of these four lists produce no tile for that cell.
        upTrackList.Add(1); //Track type up for block 1 X 1
        upTrackList.Add(7); // Track type for block 2 X 2.2

        leftTrackList.Add(4); //2 X 2.1 Thick Track on Left of a Block 
        leftTrackList.Add(10); // 2 X2.3 block

        bottomLeftTrackList.Add(2); //2 X 1.2 block thick track on bottom
        bottomLeftTrackList.Add(3); //2 X 1.3 block thick track on left
        bottomLeftTrackList.Add(8);
        bottomLeftTrackList.Add(9);

        topLeftTrackList.Add(5); //2 X 4.2 block
        topLeftTrackList.Add(6); //2 X 4.3 block
        topLeftTrackList.Add(11); //2 X 4.1 block
        topLeftTrackList.Add(12); //2 X 4.4 block

        mGridManager = RYGameSceneManager.SharedInstance().mGridManager;

        m_GridRowCount = mGridManager.TOTAL_ROWS;
        m_GridColumnCount = mGridManager.TOTAL_COLUMNS;

        //Create GameObject Container To Hold the Track.
        m_trackHolder = new GameObject("TrackHolder");
        m_trackHolder.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        float fGridHeight = 2f * Camera.main.orthographicSize;
        float fActublExtractGridWidth = 0f;
        float fowMap = 1.1098901f;
        float fBoardWidth = fGridHeight * Camera.main.aspect;
        // Tile width w is the smaller of two fits: 48% of the screen height split over the rows,
        // or the board width split over columns widened by fowMap. Example: orthographicSize 5 and
        // aspect 0.5625 with a 9 by 9 grid give 10 * 0.48 / 9 = 0.533 by height and 5.625 / (9 *
        // 1.1098901) = 0.563 by width, so 0.533 is used.
        float fExpectedTileWidthByHeight = (fGridHeight * 0.48f) / m_GridRowCount;
        float fExpectedTileWidthByWidth = (fBoardWidth) / (m_GridColumnCount * fowMap);

        if (fExpectedTileWidthByHeight > fExpectedTileWidthByWidth) /*Calculation Based On Heihg*/
        {
            fActublExtractGridWidth = fExpectedTileWidthByWidth;    //Based On Width
        }
        else
        {
            fActublExtractGridWidth = fExpectedTileWidthByHeight; //Based On Height
        }

        m_tracks = new RYTrack[m_GridRowCount, m_GridColumnCount];
        float fStartX = 0;
        // Centre column offset: 8 columns give 3.5, and 9 columns give 9 / 2 = 4 by integer
        // division; both equal (columns - 1) / 2.
        if (m_GridColumnCount % 2 != 1)
        {
            fStartX = (m_GridColumnCount - 1) / 2.0f;
        }
        else
        {
            fStartX = m_GridColumnCount / 2;
        }
        // The column step w + (w * fowMap - w) reduces to w * fowMap, so starting fStartX steps
        // left puts the middle of the row at x = 0. The first row sits half a tile below 0, and
        // each later row is one tile width lower.
        float fX = -(fStartX * (fActublExtractGridWidth + (fActublExtractGridWidth * fowMap - fActublExtractGridWidth)));
        float fY = -(fActublExtractGridWidth / 2.0f);

        float fbgHeight = 1.05f;
        float fLeftTopY = 1.0f;

        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                Vector3 currentTrackPos = new Vector3(fX + (fActublExtractGridWidth + (fActublExtractGridWidth * fowMap - fActublExtractGridWidth)) * j, fY - (fActublExtractGridWidth * 1f) * i);
                GameObject go = null;
               
                int current_index = i * m_GridColumnCount + j;

                // Every prefab is spawned with the up prefab's rotation. fLeftTopY is set on each
                // matched branch and is 1.125 only for up tracks.
                if (upTrackList.Contains(trackLayout[current_index]))
                {
                    go = Instantiate(mTrackUpPrefab, currentTrackPos, mTrackUpPrefab.transform.rotation);
                    fLeftTopY = 1.125f;
                }
                else if (leftTrackList.Contains(trackLayout[current_index]))
                {
                    go = Instantiate(mTrackLeftPrefab, currentTrackPos, mTrackUpPrefab.transform.rotation);
                    fLeftTopY = 1.0f;
                }
                else if (bottomLeftTrackList.Contains(trackLayout[current_index]))
                {
                    go = Instantiate(mTrackBottomLeftPrefab, currentTrackPos, mTrackUpPrefab.transform.rotation);
                    fLeftTopY = 1.0f;
                }
                else if (topLeftTrackList.Contains(trackLayout[current_index]))
                {
                    go = Instantiate(mTrackLeftTopPrefab, currentTrackPos, mTrackUpPrefab.transform.rotation);
                    fLeftTopY = 1.0f;
                }

                if(go != null)
                {
                    // Width scales to w * fowMap * 1.05 and height to w * fowMap times 1.0 or
                    // 1.125. The prefab must carry an RYTrack, which receives the cell's layout
                    // code.
                    go.transform.localScale = new Vector3(fActublExtractGridWidth * fowMap * fbgHeight, fActublExtractGridWidth * fowMap * fLeftTopY, 1.0f);
                    m_tracks[i, j] = go.GetComponent<RYTrack>();
                    m_tracks[i, j].intialize(trackLayout[current_index]);
                    go.transform.SetParent(m_trackHolder.transform);
                }
            }
        }
    }
}
