/*
 * Stores one track cell: its grid id, the previous and next cell ids, and the owning track id. All
 * are fixed at construction, and −1 means no link.
 */
using UnityEngine;

public class TrackSegment
{
    int m_nextSegmentId = -1;
    int m_prevSegmentId = -1;


    int m_trackId = -1;
    int m_segmentId = -1;

    /// <summary>
    /// Note that the next id comes before the previous one.
    /// </summary>
    public TrackSegment(int segId, int nxtSegId, int prvSegId, int trackId)
    {

        m_trackId = trackId;
        m_nextSegmentId = nxtSegId;
        m_prevSegmentId = prvSegId;
        m_segmentId = segId;
    }

    public int NEXT_SEGMENT_ID
    {

        get
        {

            return m_nextSegmentId;
        }
    }

    public int PREVIOUS_SEGMENT_ID
    {

        get
        {

            return m_prevSegmentId;
        }
    }

    public int TRACK_ID
    {

        get
        {

            return m_trackId;
        }
    }

    public int CURRENT_SEGMENT_ID
    {

        get
        {

            return m_segmentId;
        }
    }


}
