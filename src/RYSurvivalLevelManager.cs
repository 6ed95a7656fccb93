/*
 * Holds one tutorial step's settings: the step that follows, its level, type, forcing mode, text,
 * image, chef and dialogue placement, and the cells to match. The constructor sets every value
 * once, and get-only properties read them back. After construction an instance can't be changed,
 * apart from the contents of the match-cell list it shares.
 */
using System.Collections.Generic;
using Almevia;
using UnityEngine;

public class RYTutorialDetail
{
    int mTutorialID;
    int mNextId;
    int mLevelNo;
    TutorialType mTutorialType;
    MandatoryLevel mForcedType;
    bool mGestureRequired;
    string mTutorialTitle;
    string mTutorialDesc;
    int mImageID;
    bool mRequireChef;
    bool mRequireReverseMatch;
    TutorialPositions mChefPosition;
    Positions mDialoguePosition;
    List<object> mMatcheCells;
    int mChefId;
    public int TUTORIAL_ID
    {
        get
        {
            return mTutorialID;
        }
    }
    public int NEXT_ID
    {
        get
        {
            return mNextId;
        }
    }
    public int LEVEL_NO
    {
        get
        {
            return mLevelNo;
        }
    }
    public TutorialType TUTORIAL_TYPE
    {
        get
        {
            return mTutorialType;
        }
    }
    public MandatoryLevel FORCE_TYPE
    {
        get
        {
            return mForcedType;
        }
    }
    public bool GESTURE_REQUIRED
    {
        get
        {
            return mGestureRequired;
        }
    }
    public string TITLE
    {
        get
        {
            return mTutorialTitle;
        }
    }
    public string DESCRIPTION
    {
        get
        {
            return mTutorialDesc;
        }
    }
    public int IMAGE_ID
    {
        get
        {
            return mImageID;
        }
    }
    /// <summary>
    /// Returns the same list object the constructor received, not a copy, so edits made through it
    /// are seen by every holder.
    /// </summary>
    public List<object> MATCH_CELLS
    {
        get
        {
            return mMatcheCells;
        }
    }
    public TutorialPositions CHEF_POSITION
    {
        get
        {
            return mChefPosition;
        }
    }
    public Positions DIALOGUE_POSITION
    {
        get
        {
            return mDialoguePosition;
        }
    }
    public bool CHEF_REQUIRED
    {
        get
        {
            return mRequireChef;
        }
    }
    public int CHEF_ID
    {
        get
        {
            return mChefId;
        }
    }
    public bool CAN_REVERSE_MATCH
    {
        get
        {
            return mRequireReverseMatch;
        }
    }

    /// <summary>
    /// The parameters don't follow field order: match cells come second, requireChef feeds
    /// CHEF_REQUIRED, chefID feeds CHEF_ID, and tutRevered feeds CAN_REVERSE_MATCH.
    /// </summary>
    public RYTutorialDetail(int tutID,List<object> mMatcheCells,int nextId, int lvlNo, TutorialType tutType,MandatoryLevel forceType, bool gestureRequired, string title,string desc, int imageId, TutorialPositions chefPos,Positions dialoguePosition,bool requireChef,int chefID,bool tutRevered)
    {
        mTutorialID = tutID;
        mNextId = nextId;
        mLevelNo = lvlNo;
        mTutorialType = tutType;
        mForcedType = forceType;
        mGestureRequired = gestureRequired;
        mTutorialTitle = title;
        mImageID = imageId;
        // "this." is needed here because the parameter has the same name as the field and would
        // otherwise be assigned to itself.
        this.mMatcheCells = mMatcheCells;
        mTutorialDesc = desc;
        mTutorialID = tutID;
        mRequireChef = requireChef;
        mChefPosition = chefPos;
        mDialoguePosition = dialoguePosition;
        mChefId = chefID;
        mRequireReverseMatch = tutRevered;
    }
}
