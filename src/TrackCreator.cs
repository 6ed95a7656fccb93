/*
 * Splits a row-major grid of cell codes into tracks. GenerateTracks scans the nonzero cells and
 * starts a new Track for each one not yet in a track, letting Track.AddToTrack pull in the rest of
 * its chain. GetPreviousSegmentId and GetNextSegmentId find a cell's linked neighbours by testing
 * each adjacent cell's grid code against fixed per-side lists. Track calls back into them while it
 * builds.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;


public class TrackCreator
{


    /// <summary>
    /// Cell id is row × no_cols + col; with 5 columns, row 2 col 2 is id 12. The two helpers below
    /// invert it: 12 / 5 = 2 and 12 % 5 = 2.
    /// </summary>
    static int getIdByIndex(int i, int j, int no_cols)
    {

        return i * no_cols + j;

    }

    static int getRowIndexById(int id, int no_cols)
    {

        return id / no_cols;
    }

    static int getColIndexById(int id, int no_cols)
    {

        return id % no_cols;
    }


    public static List<Track> GenerateTracks(List<int> grid, int no_cols, int no_rows)
    {
        List<Track> tracks = new List<Track>();

        // Zero cells hold no track. A cell already reached while building an earlier track does
        // not start a new one. Each new track's id is its index in the returned list, and
        // UpdateTrackType runs once its segments are added.
        for (int i = 0; i < grid.Count; i++)
        {
            if (grid[i] != 0)
            {

                bool isAddedInExistingTrack = false;


                for (int j = 0; j < tracks.Count; j++)
                {
                    if (tracks[j].IsSegmentIdExist(i))
                    {
                        isAddedInExistingTrack = true;
                        break;
                    }
                }
                if (isAddedInExistingTrack == false)
                {
                    int id = tracks.Count;
                    Track track = new Track(id);
                    tracks.Add(track);
                    int prev = GetPreviousSegmentId(i, grid, no_cols, no_rows);
                    int next = GetNextSegmentId(i, grid, no_cols, no_rows);

                    TrackSegment seg = new TrackSegment(i, next, prev, id);
                    track.AddToTrack(seg, grid, no_cols, no_rows);
                    track.UpdateTrackType();
                }
            }
        }

        return tracks;
    }

    /// <summary>
    /// Checks top, bottom, left and right in that order, each only if inside the grid. A neighbour
    /// is accepted when its own grid code is in validIncomingIds for that side. Later matches
    /// overwrite earlier ones, so right beats left, left beats bottom and bottom beats top. The
    /// result is −1 if none match.
    /// </summary>
    public static int GetPreviousSegmentId(int curSegId, List<int> grid, int no_cols, int no_rows)
    {
        int result = -1;
        int rowIndex = getRowIndexById(curSegId, no_cols);
        int colIndex = getColIndexById(curSegId, no_cols);

        // rowIndex − 1 > −1 means rowIndex ≥ 1; these bounds tests keep each computed index inside
        // the no_rows × no_cols area.
        if (rowIndex - 1 > -1)
        {
            int topIndex = getIdByIndex(rowIndex - 1, colIndex, no_cols);
            if (validIncomingIds(Positions.eTop).Contains(grid[topIndex]))
            {
                result = topIndex;
            }
        }

        if (rowIndex + 1 < no_rows)
        {
            int bottomIndex = getIdByIndex(rowIndex + 1, colIndex, no_cols);
            if (validIncomingIds(Positions.eBottom).Contains(grid[bottomIndex]))
            {
                result = bottomIndex;
            }
        }

        if (colIndex - 1 > -1)
        {
            int leftIndex = getIdByIndex(rowIndex, colIndex - 1, no_cols);
            if (validIncomingIds(Positions.eLeft).Contains(grid[leftIndex]))
            {
                result = leftIndex;
            }
        }

        if (colIndex + 1 < no_cols)
        {
            int rightIndex = getIdByIndex(rowIndex, colIndex + 1, no_cols);
            if (validIncomingIds(Positions.eRight).Contains(grid[rightIndex]))
            {
                result = rightIndex;
            }
        }
        return result;

    }

    /// <summary>
    /// Same scan and overwrite order as GetPreviousSegmentId, but tested against validOutGoingIds,
    /// so it picks the neighbour this cell leads into.
    /// </summary>
    public static int GetNextSegmentId(int curSegId, List<int> grid, int no_cols, int no_rows)
    {
        int result = -1;
        int rowIndex = getRowIndexById(curSegId, no_cols);
        int colIndex = getColIndexById(curSegId, no_cols);

        if (rowIndex - 1 > -1)
        {
            int topIndex = getIdByIndex(rowIndex - 1, colIndex, no_cols);
            if (validOutGoingIds(Positions.eTop).Contains(grid[topIndex]))
            {
                result = topIndex;
            }
        }

        if (rowIndex + 1 < no_rows)
        {
            int bottomIndex = getIdByIndex(rowIndex + 1, colIndex, no_cols);
            if (validOutGoingIds(Positions.eBottom).Contains(grid[bottomIndex]))
            {
                result = bottomIndex;
            }
        }

        if (colIndex - 1 > -1)
        {
            int leftIndex = getIdByIndex(rowIndex, colIndex - 1, no_cols);
            if (validOutGoingIds(Positions.eLeft).Contains(grid[leftIndex]))
            {
                result = leftIndex;
            }
        }

        if (colIndex + 1 < no_cols)
        {
            int rightIndex = getIdByIndex(rowIndex, colIndex + 1, no_cols);
            if (validOutGoingIds(Positions.eRight).Contains(grid[rightIndex]))
            {
                result = rightIndex;
            }
        }

        return result;

    }

    /// <summary>
    /// Builds a new list on each call; an unlisted Positions value gives an empty list, so that
    /// side never matches.
    /// </summary>
    private static List<int> validIncomingIds(Positions p)
    {
        List<int> order = new List<int>();

        switch (p)
        {
            case Positions.eTop:
                {
                    order.Add(7);
                    order.Add(11);
                    order.Add(6);
                }
                break;
            case Positions.eLeft:
                {
                    order.Add(4);
                    order.Add(3);
                    order.Add(8);
                }
                break;
            case Positions.eRight:
                {
                    order.Add(2);
                    order.Add(9);
                    order.Add(10);
                }
                break;
            case Positions.eBottom:
                {

                    order.Add(1);
                    order.Add(5);
                    order.Add(12);
                }
                break;
        }

        return order;

    }

    /// <summary>
    /// On each side these three codes share none with validIncomingIds, so one neighbour can't be
    /// both previous and next through the same side.
    /// </summary>
    private static List<int> validOutGoingIds(Positions p)
    {
        List<int> order = new List<int>();

        switch (p)
        {
            case Positions.eTop:
                {
                    order.Add(1);
                    order.Add(2);
                    order.Add(3);
                }
                break;
            case Positions.eLeft:
                {
                    order.Add(10);
                    order.Add(11);
                    order.Add(12);

                }
                break;
            case Positions.eRight:
                {

                    order.Add(4);
                    order.Add(5);
                    order.Add(6);
                }
                break;
            case Positions.eBottom:
                {
                    order.Add(7);
                    order.Add(8);
                    order.Add(9);
                }
                break;
        }

        return order;

    }

}
