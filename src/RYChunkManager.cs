using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Builds the level map: the map is a row of chunks along Z, one for each city in the configured
/// display order, 20 levels each (the chunk size the level map screen counts in). A chunk is the
/// prefab "LevelMap/Chunk_&lt;city id&gt;" (else "LevelMap/Chunk") with an RYChunkController, placed
/// kChunkLength apart; only the chunks around the camera are kept. On the level cells it puts the
/// medals earned, the gift boxes, the pay gate locks, the glow on the level to play, the player's
/// pointer and the Facebook friends' pictures (prefabs "LevelMap/LevelMedals", "LevelMap/GiftBox",
/// "LevelMap/PayGate", "LevelMap/LevelGlow", "LevelMap/FBPic"). The camera looks at the cells
/// between 14 and 26 units in front of it, so it stands kCameraDistance before a level to show it.
/// </summary>
public class RYChunkManager
{
    private const int kLevelsInChunk = 20;
    private const float kChunkLength = 60f;
    private const float kCameraDistance = 20f;

    private static RYChunkManager mGlobalRef;
    private readonly Dictionary<int, RYChunkController> mChunks = new Dictionary<int, RYChunkController>();
    private readonly Dictionary<int, RYGiftController> mGifts = new Dictionary<int, RYGiftController>();
    private readonly Dictionary<int, GameObject> mPayGates = new Dictionary<int, GameObject>();
    private readonly List<GameObject> mMedals = new List<GameObject>();
    private readonly List<RYLeveMapFBPic> mFriendPics = new List<RYLeveMapFBPic>();
    private RYLeveMapFBPic mMyPic;
    private GameObject mGlow;
    private int mLastUnlockLevel = 1;
    private bool mLevelClickAllowed;
    private bool mRenderChunks = true;

    public static RYChunkManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYChunkManager();
            RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += mGlobalRef.OnProfilePicReceived;
        }
        return mGlobalRef;
    }

    #region MAP
    public int getChunkIndex(int inLevel)
    {
        return Math.Max(0, inLevel - 1) / kLevelsInChunk;
    }

    /// <summary>True once every level in the configuration is completed.</summary>
    public bool IsCrossLastLevel()
    {
        return RYUserConfigManager.SharedInstance().LevelProgress.Count >= RYConfigManager.SharedInstance().getTotalLevelCount();
    }

    /// <summary>Levels can be tapped once the map is built and the camera stands still.</summary>
    public bool getLevelClickAlow()
    {
        return mLevelClickAllowed && !RYEnvtCamController.SharedInstance().IsMoveInLevelMap();
    }

    static int MaxChunkIndex
    {
        get
        {
            int chunks = Mathf.CeilToInt(RYConfigManager.SharedInstance().getTotalLevelCount() / (float)kLevelsInChunk);
            return Mathf.Min(chunks, RYConfigManager.SharedInstance().getCitiesDisplayOrder().Count) - 1;
        }
    }

    /// <summary>The level to play next; the last level once all are completed.</summary>
    static int LastUnlockLevel()
    {
        int level = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        return Mathf.Max(1, Mathf.Min(level, RYConfigManager.SharedInstance().getTotalLevelCount()));
    }

    static int ChunkAtCamera(float inCamZ)
    {
        return Mathf.FloorToInt((inCamZ + kCameraDistance) / kChunkLength);
    }

    RYLevelController LevelCell(int inLevel)
    {
        RYChunkController chunk;
        int index = getChunkIndex(inLevel);
        if (!mChunks.TryGetValue(index, out chunk) || chunk == null)
            return null;
        return chunk.GetLevelCell(inLevel - index * kLevelsInChunk);
    }

    Vector3 CameraPositionFor(int inLevel)
    {
        RYLevelController cell = LevelCell(inLevel);
        float z = cell != null ? cell.transform.position.z : getChunkIndex(inLevel) * kChunkLength;
        return new Vector3(0, 0, z - kCameraDistance);
    }

    void RenderChunksAround(int inIndex)
    {
        int last = Mathf.Min(MaxChunkIndex, getChunkIndex(mLastUnlockLevel) + 1);
        for (int i = Mathf.Max(0, inIndex - 1); i <= Mathf.Min(last, inIndex + 1); i++)
        {
            RYChunkController existing;
            if (!mChunks.TryGetValue(i, out existing) || existing == null)
                RenderChunk(i);
        }
    }

    void RenderChunk(int inIndex)
    {
        int city = RYConfigManager.SharedInstance().getCitiesDisplayOrder()[inIndex];
        GameObject prefab = (Resources.Load("LevelMap/Chunk_" + city) ?? Resources.Load("LevelMap/Chunk")) as GameObject;
        if (prefab == null)
            return;
        GameObject chunkObj = UnityEngine.Object.Instantiate(prefab);
        chunkObj.transform.position = new Vector3(0, 0, inIndex * kChunkLength);
        RYChunkController chunk = chunkObj.GetComponent<RYChunkController>();
        try
        {
            mChunks[inIndex] = chunk;
            chunk.SetChunkData(inIndex, mLastUnlockLevel, kLevelsInChunk, Resources.Load<Sprite>("LevelMap/level_unlocked"));
        }
        catch (Exception e)
        {
            RYUtilities.LogText("RYChunkManager : chunk " + inIndex + " could not be set up : " + e.Message);
            mChunks.Remove(inIndex);
            UnityEngine.Object.Destroy(chunkObj);
        }
    }

    /// <summary>
    /// Builds the map around the level to play, moves the camera onto it and calls back once the
    /// move is done. The level map screen runs this as a coroutine each time it opens.
    /// </summary>
    public IEnumerator StartGame(Action<bool> inCallback)
    {
        mLevelClickAllowed = false;
        mRenderChunks = true;
        mLastUnlockLevel = LastUnlockLevel();
        RYLevelMapDataManager mapData = RYLevelMapDataManager.SharedInstance();
        if (mapData != null && mapData.levelMapData != null)
        {
            mapData.levelMapData.lastUnlockLevel = mLastUnlockLevel;
            mapData.Save();
        }
        RYEnvtCamController cam = RYEnvtCamController.SharedInstance();
        cam.setCameraState(RYEnvtCamController.CameraState.eLevelMap, false);
        int chunk = getChunkIndex(mLastUnlockLevel);
        cam.UpdateScreenRange(-kCameraDistance, (chunk + 1) * kChunkLength - kCameraDistance);
        RenderChunksAround(chunk);
        // The new chunks' level cells are set up on their first frame.
        yield return null;
        UpdateLevelPointer();
        UpdateFbData();
        EventAfterGiftClameClosed();
        const float moveTime = 1f;
        cam.MoveEnvtCamInLevelMap(CameraPositionFor(mLastUnlockLevel), moveTime, true);
        yield return new WaitForSeconds(moveTime);
        mLevelClickAllowed = true;
        if (inCallback != null)
            inCallback(true);
    }

    /// <summary>The camera moved: keeps the chunks around it and sizes the cells.</summary>
    public void UpdateChunks(float inCamZ)
    {
        if (!mRenderChunks)
            return;
        RenderChunksAround(ChunkAtCamera(inCamZ));
        UpdateLevelCellSize(inCamZ);
        UpdateTimedGift(inCamZ);
    }

    public void UpdateLevelCellSize(float inCamZ)
    {
        foreach (RYChunkController chunk in mChunks.Values)
        {
            if (chunk != null)
                chunk.AdjustLevelCellSize(inCamZ);
        }
    }

    /// <summary>After the first camera move: drops the chunks away from the camera.</summary>
    public void removeExtraChunk()
    {
        int current = ChunkAtCamera(RYEnvtCamController.SharedInstance().getEnvtCamPossition().z);
        foreach (int index in new List<int>(mChunks.Keys))
        {
            if (Math.Abs(index - current) > 1)
            {
                if (mChunks[index] != null)
                    UnityEngine.Object.Destroy(mChunks[index].gameObject);
                mChunks.Remove(index);
            }
        }
    }

    /// <summary>
    /// The map is left for another screen: everything built on it is removed, to be built again by
    /// the next StartGame. torenderchunks tells whether camera moves meanwhile may render chunks.
    /// </summary>
    public void ResetValues(bool torenderchunks = true)
    {
        mLevelClickAllowed = false;
        mRenderChunks = torenderchunks;
        foreach (RYGiftController gift in mGifts.Values)
        {
            if (gift != null)
                gift.DestroyGiftObject();
        }
        mGifts.Clear();
        foreach (RYChunkController chunk in mChunks.Values)
        {
            if (chunk != null)
                UnityEngine.Object.Destroy(chunk.gameObject);
        }
        mChunks.Clear();
        foreach (GameObject medal in mMedals)
        {
            if (medal != null)
                UnityEngine.Object.Destroy(medal);
        }
        mMedals.Clear();
        mPayGates.Clear();
        mFriendPics.Clear();
        if (mMyPic != null)
            UnityEngine.Object.Destroy(mMyPic.gameObject);
        if (mGlow != null)
            UnityEngine.Object.Destroy(mGlow);
        mMyPic = null;
        mGlow = null;
    }
    #endregion

    #region CELL_DECORATIONS
    static GameObject Spawn(string inPrefab, Transform inParent)
    {
        GameObject prefab = Resources.Load("LevelMap/" + inPrefab) as GameObject;
        if (prefab == null)
            return null;
        GameObject obj = UnityEngine.Object.Instantiate(prefab);
        obj.transform.SetParent(inParent);
        return obj;
    }

    /// <summary>The glow marks the level to play; it stands beside the cell so the cell's scale is copied, not inherited.</summary>
    public void SetGlowData(GameObject inLevelCell)
    {
        if (mGlow == null)
            mGlow = Spawn("LevelGlow", inLevelCell.transform.parent);
        if (mGlow == null)
            return;
        mGlow.transform.SetParent(inLevelCell.transform.parent);
        mGlow.transform.position = inLevelCell.transform.position;
    }

    public void SetGlowSize(Vector3 inScale, bool inIsTooClose)
    {
        if (mGlow == null)
            return;
        mGlow.transform.localScale = inScale;
        mGlow.SetActive(!inIsTooClose);
    }

    /// <summary>
    /// The medals earned on a completed level, on the map's medal canvas at the level's place.
    /// inIsLastCompleted marks the level just completed, whose medals pop in.
    /// </summary>
    public void CreateMedals(RYLevelController inLevel, int inBadgeCount, bool inIsLastCompleted, Transform inParentCanvas)
    {
        GameObject obj = Spawn("LevelMedals", inParentCanvas);
        if (obj == null)
            return;
        obj.transform.position = inLevel.transform.position;
        RYLevelMapMedals medals = obj.GetComponent<RYLevelMapMedals>();
        for (int i = 0; medals != null && i < medals.m_medals.Length; i++)
            medals.m_medals[i].gameObject.SetActive(i < inBadgeCount);
        inLevel.setMedalObj(medals);
        mMedals.Add(obj);
        if (inIsLastCompleted && inBadgeCount > 0)
            obj.transform.DOPunchScale(Vector3.one * 0.3f, 0.6f, 6, 1f);
    }

    public void CreateGiftBox(GiftType inType, GameObject inLevelCell, int inLevel)
    {
        if (RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(inType, inLevel))
            return;
        GameObject obj = Spawn("GiftBox", inLevelCell.transform);
        RYGiftController gift = obj == null ? null : obj.GetComponent<RYGiftController>();
        if (gift == null)
            return;
        gift.transform.localPosition = gift.GetGiftPossition();
        gift.SetMyData(inLevel, inType);
        mGifts[inLevel] = gift;
        UpdateTimedGiftTime();
    }

    public void CreatePaygate(GameObject inLevelCell, int inLevel)
    {
        if (RYPayGateManager.SharedInstance().isPaygateUnlocked(inLevel))
            return;
        GameObject obj = Spawn("PayGate", inLevelCell.transform);
        if (obj == null)
            return;
        obj.transform.localPosition = Vector3.zero;
        mPayGates[inLevel] = obj;
    }

    /// <summary>Shows the lock of a pay gate the player has reached while it is locked, and removes it once unlocked.</summary>
    public void checkForShowPlayGateSprite(int inLevel)
    {
        GameObject gate;
        if (!mPayGates.TryGetValue(inLevel, out gate) || gate == null)
            return;
        if (RYPayGateManager.SharedInstance().isPaygateUnlocked(inLevel))
        {
            UnityEngine.Object.Destroy(gate);
            mPayGates.Remove(inLevel);
        }
        else
        {
            gate.SetActive(true);
        }
    }
    #endregion

    #region GIFTS
    /// <summary>
    /// Opens the gift on the level to play. Returns false when that level has no unclaimed gift,
    /// so the caller goes on with the level.
    /// </summary>
    public bool OpenGiftOnThatLevel(int inLevel)
    {
        RYGiftController gift;
        if (inLevel != RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 || !mGifts.TryGetValue(inLevel, out gift) || gift == null)
            return false;
        GiftType type = gift.GetMyType();
        RYGiftManager.SharedInstance().claimGiftBoxContents(type, inLevel, claimed =>
        {
            if (!claimed)
                return;
            gift.DestroyGiftObject();
            mGifts.Remove(inLevel);
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add(RYUtilities.KEY_SERVER_CONFIG_DATA, new Dictionary<string, GiftType> { { inLevel.ToString(), type } });
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.RewardOpenLevelMapScreen, data);
        });
        return true;
    }

    /// <summary>
    /// After a gift screen closed: removes the gifts claimed or expired and puts the timed gift on
    /// its level when one is running.
    /// </summary>
    public void EventAfterGiftClameClosed()
    {
        RYGiftManager gifts = RYGiftManager.SharedInstance();
        foreach (int level in new List<int>(mGifts.Keys))
        {
            RYGiftController gift = mGifts[level];
            bool expired = gift != null && gift.GetMyType() == GiftType.eTimedGift && (!gifts.IsTimedGiftBoxIsAvailable() || gifts.LAST_GIFT_LEVEL != level);
            if (gift == null || expired || RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(gift.GetMyType(), level))
            {
                if (gift != null)
                    gift.DestroyGiftObject();
                mGifts.Remove(level);
            }
        }
        if (gifts.IsTimedGiftBoxIsAvailable() && !mGifts.ContainsKey(gifts.LAST_GIFT_LEVEL))
        {
            RYLevelController cell = LevelCell(gifts.LAST_GIFT_LEVEL);
            if (cell != null)
                CreateGiftBox(GiftType.eTimedGift, cell.gameObject, gifts.LAST_GIFT_LEVEL);
        }
    }

    /// <summary>The running timed gift sits on its level while that level is in view, else in the screen corner.</summary>
    void UpdateTimedGift(float inCamZ)
    {
        RYGiftController gift;
        int level = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
        if (!mGifts.TryGetValue(level, out gift) || gift == null || gift.GetMyType() != GiftType.eTimedGift)
            return;
        RYLevelController cell = LevelCell(level);
        float z = cell != null ? cell.transform.position.z : float.MaxValue;
        if (z >= inCamZ + 14 && z <= inCamZ + 26)
            gift.MoveGiftToCenter(cell.gameObject);
        else
            gift.MoveGiftToCornar();
        gift.UpdateTime(RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER));
    }

    /// <summary>The running timed gift's box shows the time left: when it is made, each second of the countdown and as the camera moves.</summary>
    public void UpdateTimedGiftTime()
    {
        RYGiftController gift;
        if (mGifts.TryGetValue(RYGiftManager.SharedInstance().LAST_GIFT_LEVEL, out gift) && gift != null && gift.GetMyType() == GiftType.eTimedGift)
            gift.UpdateTime(RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER));
    }

    /// <summary>The timed gift in the corner was tapped: the camera goes to its level.</summary>
    public void OnClickTimedGift()
    {
        int level = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
        if (level > 0 && !RYEnvtCamController.SharedInstance().IsMoveInLevelMap())
            RYEnvtCamController.SharedInstance().MoveEnvtCamInLevelMap(CameraPositionFor(level), 0.8f, false);
    }
    #endregion

    #region POINTER_AND_FRIENDS
    /// <summary>Puts the player's pointer on the level to play (after progress changed, e.g. a sync).</summary>
    public void UpdateLevelPointer()
    {
        mLastUnlockLevel = LastUnlockLevel();
        RYLevelController cell = LevelCell(mLastUnlockLevel);
        if (cell == null)
        {
            if (mMyPic != null)
                mMyPic.gameObject.SetActive(false);
            return;
        }
        if (mMyPic == null)
        {
            GameObject obj = Spawn("FBPic", cell.transform);
            mMyPic = obj == null ? null : obj.GetComponent<RYLeveMapFBPic>();
            if (mMyPic == null)
                return;
            mMyPic.setForMe();
        }
        mMyPic.gameObject.SetActive(true);
        mMyPic.setLevelNo(mLastUnlockLevel);
        mMyPic.transform.SetParent(cell.transform);
        mMyPic.transform.localPosition = mMyPic.getMyPicPos();
        RYFacebookManager facebook = RYFacebookManager.SharedInstance();
        if (facebook.IS_FB_LOGGEDIN && facebook.CurrentUser != null)
            facebook.GetFacebookProfilePic(facebook.CurrentUser.mFbID);
    }

    /// <summary>Puts the logged-in player's Facebook friends on the levels they reached.</summary>
    public void UpdateFbData()
    {
        if (!RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            return;
        RYSocialItemManager.SharedInstance().GetFriendsLevels((success, friends) =>
        {
            if (!success || friends == null)
                return;
            foreach (RYLeveMapFBPic pic in mFriendPics)
            {
                if (pic != null)
                    UnityEngine.Object.Destroy(pic.gameObject);
            }
            mFriendPics.Clear();
            Dictionary<int, int> onLevel = new Dictionary<int, int>();
            foreach (RYFriendLevelInfo friend in friends)
            {
                RYLevelController cell = LevelCell(friend.GetLevel);
                int count;
                onLevel.TryGetValue(friend.GetLevel, out count);
                if (cell == null || count >= cell.GetProfilePicObj().Length)
                    continue;
                GameObject obj = Spawn("FBPic", cell.transform);
                RYLeveMapFBPic pic = obj == null ? null : obj.GetComponent<RYLeveMapFBPic>();
                if (pic == null)
                    continue;
                pic.setForFriends();
                pic.setLevelNo(friend.GetLevel);
                pic.name = friend.GetFriendId;
                pic.transform.localPosition = count == 0 ? pic.getFriendFrontPicPos() : pic.getFriendBackPicPos();
                cell.SetProfilePic(count, obj);
                onLevel[friend.GetLevel] = count + 1;
                mFriendPics.Add(pic);
                RYFacebookManager.SharedInstance().GetFacebookProfilePic(friend.GetFriendId);
            }
        });
    }

    /// <summary>
    /// Progress was replaced by a cloud sync: the map is built again around the level to play, so
    /// its level cells, medals, pointer and friends show the loaded progress.
    /// </summary>
    public void UpdateFBProgressLevels()
    {
        ResetValues();
        RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().StartCoroutine(StartGame(null));
    }

    /// <summary>A tap on a friend's picture fans out the pictures stacked on that level.</summary>
    public void OnClickProfilePic(int inLevel, bool inIsMe)
    {
        RYLevelController cell = LevelCell(inLevel);
        if (inIsMe || cell == null)
            return;
        GameObject[] pics = cell.GetProfilePicObj();
        for (int i = 1; i < pics.Length; i++)
        {
            RYLeveMapFBPic pic = pics[i] == null ? null : pics[i].GetComponent<RYLeveMapFBPic>();
            if (pic == null)
                continue;
            if (i == 1) pic.MoveLeft();
            else if (i == 2) pic.MoveUp();
            else pic.MoveLeftUp();
        }
    }

    void OnProfilePicReceived(string inFbId, Texture2D inTexture)
    {
        if (inTexture == null)
            return;
        Sprite sprite = Sprite.Create(inTexture, new Rect(0, 0, inTexture.width, inTexture.height), new Vector2(0.5f, 0.5f));
        RYFacebookManager facebook = RYFacebookManager.SharedInstance();
        if (mMyPic != null && facebook.CurrentUser != null && facebook.CurrentUser.mFbID == inFbId)
            mMyPic.setProfilePic(sprite);
        foreach (RYLeveMapFBPic pic in mFriendPics)
        {
            if (pic != null && pic.name == inFbId)
                pic.setProfilePic(sprite);
        }
    }
    #endregion
}
