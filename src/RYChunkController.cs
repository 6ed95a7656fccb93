/*
 * Drives one chunk of a level map. SetChunkData first toggles clouds and animated objects by
 * device tier, then fills each level cell with its global number, sprite and active flag.
 * AdjustLevelCellSize takes the camera's z position and rescales every cell, its number label and
 * its medal by depth. The chunk remembers which local slot holds the last unlocked level, so that
 * slot's glow is resized along with it.
 */
using UnityEngine;
using TMPro;

public class RYChunkController : MonoBehaviour
{
    [SerializeField] GameObject[] totalLevels;
    [SerializeField] GameObject[] totalLevelNo;
    [SerializeField] private GameObject parentMedalCanvas;
    [SerializeField] private GameObject particalCloud;
    [SerializeField] private GameObject normalCloud;
    [SerializeField] private GameObject[] m_animating_Obj_PartSystm;
    /// <summary>
    /// Scale given to cells nearest the camera; mid-range cells get a fraction of it.
    /// </summary>
    private float initialZPos = 1.1f;

    private RYLevelController[] mController;

    /// <summary>
    /// 1-based slot in this chunk of the last unlocked level. It stays -1 when that level lies in
    /// another chunk, and AdjustLevelCellSize then updates no glow.
    /// </summary>
    private int currentLocalLevel = -1;

    private void InitializeChunkElements()
    {
        // Both branches hide the particle cloud and show the normal one, and only when
        // particalCloud is assigned. The branches differ only for the animated objects, which are
        // hidden on low-end devices and shown otherwise.
        if (RYUtilities.IS_LOW_END)
        {
            if(particalCloud != null)
            {
                particalCloud.SetActive(false);
                normalCloud.SetActive(true);
            }
            for (int i = 0; i < m_animating_Obj_PartSystm.Length; i++)
            {
                m_animating_Obj_PartSystm[i].SetActive(false);
            }
        }
        else
        {
            if (particalCloud != null)
            {
                particalCloud.SetActive(false);
                normalCloud.SetActive(true);
            }
            for (int i = 0; i < m_animating_Obj_PartSystm.Length; i++)
            {
                m_animating_Obj_PartSystm[i].SetActive(true);
            }
        }
    }

    public void SetChunkData(int chunkIndex, int lastUnlockLevel, int totalLevelsInOneChunk, Sprite unlockSprite)
    {
        InitializeChunkElements();
        mController = new RYLevelController[totalLevelsInOneChunk];
        for (int i = 0; i < totalLevelsInOneChunk; i++)
        {
            // Global 1-based level number. For example, chunkIndex 2 with 10 levels per chunk maps
            // slot i=0 to level 21 and i=9 to level 30.
            int levelOrder = i + 1 + chunkIndex * totalLevelsInOneChunk;
            Sprite levelSprite = null;
            bool isActiveLevel = false;
            // Levels up to lastUnlockLevel get the unlock sprite; later levels keep a null sprite
            // and are never active.
            if (levelOrder <= lastUnlockLevel)
            {
                levelSprite = unlockSprite;
                if (levelOrder == lastUnlockLevel)
                {
                    isActiveLevel = true;

                    // Converts back to a 1-based local slot: lastUnlockLevel 23 in chunk 2 of size
                    // 10 gives 3, which is array index 2.
                    currentLocalLevel = lastUnlockLevel - chunkIndex * totalLevelsInOneChunk;
                }
              
            }
            // totalLevels and totalLevelNo must each hold at least totalLevelsInOneChunk entries,
            // paired index by index with the cells.
            mController[i] = totalLevels[i].GetComponent<RYLevelController>();
            TextMeshProUGUI txt = totalLevelNo[i].GetComponent<TextMeshProUGUI>();
			mController[i].SetLevelData (levelOrder, levelSprite, isActiveLevel, lastUnlockLevel, txt, parentMedalCanvas.transform);
        }
    }
  
    public Vector3 GetLevelPossition(int LevelNo)
    {
        // LevelNo is a 1-based slot within this chunk; values below 1 map to the first cell.
        if (LevelNo < 1)
            LevelNo = 1;
       return totalLevels[LevelNo - 1].transform.position;
    }

    public RYLevelController GetLevelCell(int LevelNo)
    {
        if (LevelNo < 1)
            LevelNo = 1;
        // mController is only filled by SetChunkData, so that call must come first.
        return mController[LevelNo - 1];
    }
    public void AdjustLevelCellSize(float camZPos)
    {
        // Cells nearer than camZPos+14 stay at full size and cells beyond camZPos+26 are hidden.
        // Cells in between are scaled down linearly.
        float start = camZPos + 14;
        float end = camZPos + 26;

        for (int i = 0; i < totalLevels.Length; i++)
        {
           bool isTooClose = SetSize(start,end, i);
            // currentLocalLevel is 1-based, so it names index i when it is one greater.
            if(currentLocalLevel > 0 && currentLocalLevel-1 == i)
            {
                RYChunkManager.SharedInstance().SetGlowSize(totalLevels[i].transform.localScale,isTooClose);
            }
        }

    }

    private bool SetSize(float start , float end, int i)
    {
        float ZPos;
        Vector3 pos = totalLevels[i].transform.position;
        ZPos = pos.z;

        // True for cells more than 10 units nearer than start (z below camZPos+4) and for every
        // cell beyond end; it is passed on for the glow.
        bool isTooClose = false;

       RYLevelMapMedals medalObj= totalLevels[i].GetComponent<RYLevelController>().getMedalObj();
        if (ZPos < start)
        {//Biggest
            totalLevels[i].transform.localScale = new Vector3(initialZPos, initialZPos, initialZPos);
            totalLevelNo[i].transform.localScale = new Vector3(initialZPos , initialZPos , initialZPos);
            if(medalObj != null)
            {
                medalObj.transform.localScale = new Vector3(initialZPos, initialZPos , initialZPos);
            }
            if(ZPos < start - 10)
            {
                isTooClose = true;
            }

        }
        else if (ZPos > end)
        {//Smallest
            totalLevels[i].transform.localScale = Vector3.zero;
            totalLevelNo[i].transform.localScale = Vector3.zero;
            if (medalObj != null)
            {
                medalObj.transform.localScale = Vector3.zero;
            }
            isTooClose = true;
        }
        else
        {
            float totalDsitance = end - start;
            float currentDistance = ZPos - start;
            // pertage falls from 100 at start to 0 at end. For example, z = start+6 gives 100 -
            // 6*100/12 = 50, so the scale is 50*1.1/100 = 0.55.
            float pertage = 100 - currentDistance * 100 / totalDsitance;
            // Below 25, which is the far quarter past start+9, cells are hidden rather than drawn
            // tiny.
            if (pertage < 25)
            {
                totalLevels[i].transform.localScale = Vector3.zero;
                totalLevelNo[i].transform.localScale = Vector3.zero;
                if (medalObj != null)
                {
                    medalObj.transform.localScale = Vector3.zero;
                }
            }
            else
            {
                float scale = pertage * initialZPos / 100;
                totalLevels[i].transform.localScale = new Vector3(scale, scale, scale);
                totalLevelNo[i].transform.localScale = new Vector3(scale, scale, scale);

                if (medalObj != null)
                {
                    medalObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }           
        }
        return isTooClose;
    }
}
