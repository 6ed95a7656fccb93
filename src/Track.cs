/*
 * Holds one connected path of grid cells as TrackSegment objects linked by previous and next cell
 * ids. AddToTrack grows the list by following those links and asks TrackCreator to build each
 * missing neighbour from the grid. It records segments with no predecessor or successor as the
 * ends. UpdateTrackType must run after all segments are added: a track with both ends is open, and
 * one with neither is a closed loop. GetTrackOrder then walks the next links from the first
 * segment to list cell ids in travel order.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;


public class Track
{
    /// <summary>
    /// Set by TrackCreator to the track's index in its list; each segment built here is tagged with
    /// it.
    /// </summary>
    int m_trackId = -1;

    List<TrackSegment> m_trackSegments;
    TrackSegment m_firstSegment;//entry point
    TrackSegment m_lastSegment;

    TrackType m_type;

    public Track(int id)
    {
        m_trackId = id;
    }

    public TrackSegment FIRST_SEGMENT
    {

        get
        {

            return m_firstSegment;
        }
    }

    public TrackSegment LAST_SEGMENT
    {

        get
        {

            return m_lastSegment;
        }
    }

    public TrackType TRACK_TYPE
    {

        get
        {

            return m_type;
        }
    }

    /// <summary>
    /// Acts only while the type is undefined, so later calls keep the first result. With no ends
    /// found, the first and last list entries become nominal ends and the track is closed. With
    /// just one end found, the type stays undefined.
    /// </summary>
    public void UpdateTrackType()
    {
        if (m_type == TrackType.eUnDefined)
        {
            if ((m_firstSegment == null && m_lastSegment == null))
            {

                if (m_trackSegments != null)
                {
                    if (m_trackSegments.Count > 0)
                    {

                        m_firstSegment = m_trackSegments[0];
                        m_lastSegment = m_trackSegments[m_trackSegments.Count - 1];
                    }
                }

                m_type = TrackType.eClosed;
            }
            else if (m_firstSegment != null && m_lastSegment != null)
            {
                m_type = TrackType.eOpen;

            }
        }
    }

    /// <summary>
    /// Linear search by cell id; returns null when no segment matches.
    /// </summary>
    TrackSegment GetSegmentWithID(int id)
    {
        TrackSegment seg = null;

        for (int i = 0; i < m_trackSegments.Count; i++)
        {
            if (m_trackSegments[i].CURRENT_SEGMENT_ID == id)
            {

                seg = m_trackSegments[i];
                break;
            }
        }


        return seg;
    }

    /// <summary>
    /// Follows next ids at most Count − 1 times after the first segment. An open track stops at a
    /// −1 link. A closed one also stops when the next id is already listed, which happens once it
    /// wraps back to the start. An id with no segment ends the walk early.
    /// </summary>
    public List<int> GetTrackOrder()
    {
        List<int> order = new List<int>();

        if (m_type == TrackType.eOpen)
        {
            order.Add(m_firstSegment.CURRENT_SEGMENT_ID);

            int nextId = m_firstSegment.NEXT_SEGMENT_ID;

            for (int i = 1; i < m_trackSegments.Count; i++)
            {
                TrackSegment masterSegment = GetSegmentWithID(nextId);
                if (masterSegment != null)
                {
                    order.Add(masterSegment.CURRENT_SEGMENT_ID);
                    nextId = masterSegment.NEXT_SEGMENT_ID;
                    if (nextId == -1)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        else if (m_type == TrackType.eClosed)
        {
            order.Add(m_firstSegment.CURRENT_SEGMENT_ID);

            int nextId = m_firstSegment.NEXT_SEGMENT_ID;

            for (int i = 1; i < m_trackSegments.Count; i++)
            {
                TrackSegment masterSegment = GetSegmentWithID(nextId);
                if (masterSegment != null)
                {
                    order.Add(masterSegment.CURRENT_SEGMENT_ID);
                    nextId = masterSegment.NEXT_SEGMENT_ID;
                    if (nextId == -1 || order.Contains(nextId))
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }


        }

        return order;
    }

    public bool IsSegmentIdExist(int id)
    {
        bool isSegmentExcist = false;
        if (m_trackSegments != null)
        {
            for (int i = 0; i < m_trackSegments.Count; i++)
            {
                if (m_trackSegments[i].CURRENT_SEGMENT_ID == id)
                {
                    isSegmentExcist = true;
                    break;
                }
            }
        }

        return isSegmentExcist;
    }

    /// <summary>
    /// Adds seg, then builds each linked neighbour id that has no segment yet from the grid and
    /// adds it recursively. One call therefore pulls in the whole linked chain, and recursion depth
    /// grows with chain length. Constructor order is id, next, previous, track.
    /// </summary>
    public void AddToTrack(TrackSegment seg, List<int> grid, int no_cols, int no_rows)
    {

        if (m_trackSegments == null)
        {
            m_trackSegments = new List<TrackSegment>();

            m_trackSegments.Add(seg);

            if (seg.PREVIOUS_SEGMENT_ID != -1)
            {
                if (!IsSegmentIdExist(seg.PREVIOUS_SEGMENT_ID))
                {
                    int prev = TrackCreator.GetPreviousSegmentId(seg.PREVIOUS_SEGMENT_ID, grid, no_cols, no_rows);
                    int next = TrackCreator.GetNextSegmentId(seg.PREVIOUS_SEGMENT_ID, grid, no_cols, no_rows);

                    TrackSegment prevSeg = new TrackSegment(seg.PREVIOUS_SEGMENT_ID, next, prev, m_trackId);
                    AddToTrack(prevSeg, grid, no_cols, no_rows);
                }
            }

            if (seg.NEXT_SEGMENT_ID != -1)
            {
                if (!IsSegmentIdExist(seg.NEXT_SEGMENT_ID))
                {
                    int prev = TrackCreator.GetPreviousSegmentId(seg.NEXT_SEGMENT_ID, grid, no_cols, no_rows);
                    int next = TrackCreator.GetNextSegmentId(seg.NEXT_SEGMENT_ID, grid, no_cols, no_rows);

                    TrackSegment nextSeg = new TrackSegment(seg.NEXT_SEGMENT_ID, next, prev, m_trackId);
                    AddToTrack(nextSeg, grid, no_cols, no_rows);
                }
            }
        }
        else
        {
            // Contains compares references, so it only skips re-adding the same object; duplicate
            // ids are kept out by the IsSegmentIdExist checks before each neighbour is built.
            if (m_trackSegments.Contains(seg) == false)
            {
                m_trackSegments.Add(seg);

                if (seg.PREVIOUS_SEGMENT_ID != -1)
                {
                    if (!IsSegmentIdExist(seg.PREVIOUS_SEGMENT_ID))
                    {
                        int prev = TrackCreator.GetPreviousSegmentId(seg.PREVIOUS_SEGMENT_ID, grid, no_cols, no_rows);
                        int next = TrackCreator.GetNextSegmentId(seg.PREVIOUS_SEGMENT_ID, grid, no_cols, no_rows);

                        TrackSegment prevSeg = new TrackSegment(seg.PREVIOUS_SEGMENT_ID, next, prev, m_trackId);
                        AddToTrack(prevSeg, grid, no_cols, no_rows);
                    }
                }

                if (seg.NEXT_SEGMENT_ID != -1)
                {
                    if (!IsSegmentIdExist(seg.NEXT_SEGMENT_ID))
                    {
                        int prev = TrackCreator.GetPreviousSegmentId(seg.NEXT_SEGMENT_ID, grid, no_cols, no_rows);
                        int next = TrackCreator.GetNextSegmentId(seg.NEXT_SEGMENT_ID, grid, no_cols, no_rows);

                        TrackSegment nextSeg = new TrackSegment(seg.NEXT_SEGMENT_ID, next, prev, m_trackId);
                        AddToTrack(nextSeg, grid, no_cols, no_rows);
                    }
                }
            }
        }

        // Runs after the recursion returns, so any segment with a −1 link becomes first or last; a
        // later one with −1 overwrites an earlier one.
        if (seg.PREVIOUS_SEGMENT_ID == -1)
        {

            m_firstSegment = seg;
        }
        if (seg.NEXT_SEGMENT_ID == -1)
        {
            m_lastSegment = seg;

        }
    }
}
