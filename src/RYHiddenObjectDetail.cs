/*
 * Immutable pair of hidden-object type and count, whose ID and COUNT values RYHiddenObject and
 * RYIceCover copy in initialize.
 */
using UnityEngine;
using Almevia;

public class RYHiddenObjectDetail
{
    private HiddenObjectTypes mId;

    private int mCount;

    public RYHiddenObjectDetail(HiddenObjectTypes id, int count)
    {
        mId = id;
        mCount = count;
    }

    public HiddenObjectTypes ID
    {
        get { return mId; }
    }

    public int COUNT
    {
        get { return mCount; }
    }
}
