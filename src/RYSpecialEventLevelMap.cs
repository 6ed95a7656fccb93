/*
 * Builds a special-event level map and places the pointer effect on the player's current level.
 * The 3D branch positions level cells, star rewards, chefs and appliances from hard-coded layouts
 * chosen by the stage's level count, while the 2D branch only initializes cells. After the 3D
 * setup, either a timed spawn sequence or the final state is shown. The 3D setup fills
 * m_updatedSpecialEventAppliances, which both display paths read. GetApplianceLockStatus sets
 * m_stagelevelCount, which IsApplicanceUnlockedNew reads, so it must run first. Several counters
 * and flags on the RYSpecialEventManager singleton are read here and also written back.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RySpecialEventLevelMap : MonoBehaviour
{
    /// <summary>
    /// Index i of this array goes with index i of mStarRewards. The hide loop in the 3D setup walks
    /// this array's length over both arrays, so mStarRewards must be at least as long.
    /// </summary>
    public RYSpecialEventLevelCell[] m_levels;
    [SerializeField]
    private GameObject[] mStarRewards;
    [SerializeField]
    private Sprite m_levelLockedSprite;
    [SerializeField]
    private Sprite m_levelUnLockedSprite;
    [SerializeField]
    private GameObject m_nextStageInfoObj;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_stageNumber;
    [SerializeField]
    private GameObject mStarEffect;
    /// <summary>
    /// Extra waypoints for the pointer's curved tween in MoveLevelPointer. The 3D setup only ever
    /// passes index 0.
    /// </summary>
    [SerializeField]
    private Transform[] m_supportpoints;

    /// <summary>
    /// Indexed by each entry's position in the chef detail list, so this list needs at least as
    /// many entries as that data has.
    /// </summary>
    [SerializeField]
    private List<RYChefUI> mSpecialEventChefs;

    /// <summary>
    /// Needs at least five entries: the 3D setup hides indices 0 to 4 and picks its active subset
    /// from them.
    /// </summary>
    [SerializeField]
    private List<RYSpineUISpecialEventAppliances> mSpecialEventAppliances;
    [SerializeField]
    private Image m_3dPath;
    [SerializeField]
    private Animator m_3dPathAnimator;

    [SerializeField]
    private Transform m_giftObject;
    [SerializeField]
    private CanvasGroup m_nextPathGroup;

    /// <summary>
    /// Set to true by the 3D setup. It gates the shrink and pop-in of the next-stage info and path
    /// group in StartLevelSpawnAnimation.
    /// </summary>
    private bool m_nextStageAvailable;
    /// <summary>
    /// The appliances used by the current layout, in display order. Its length matches the
    /// ACTIVE_APPLIANCE_COUNT set in the same switch case, and both display methods index it by
    /// that count.
    /// </summary>
    private List<RYSpineUISpecialEventAppliances> m_updatedSpecialEventAppliances;
    private Vector3[] m_AppliancesPos = new Vector3[] { new Vector3(-260.0f, -542.0f), new Vector3(312.0f, -262.0f), new Vector3(0.0f, 0.0f), new Vector3(377.0f, -795.0f), new Vector3(348.0f, 290.0f) };
    /// <summary>
    /// Added to a level cell's world position wherever the 3D map places or moves the pointer
    /// effect.
    /// </summary>
    private Vector3 m_levelPointerOffset = new Vector3(0.0f, -0.1f, 0.0f);
    /// <summary>
    /// The selected stage's level count capped at 7. It is written by GetApplianceLockStatus and
    /// read by IsApplicanceUnlockedNew.
    /// </summary>
    private int m_stagelevelCount;

    /// <summary>
    /// The level count of the selected stage is clamped to what each layout supports: 3 to 7 for 3D
    /// and 5 to 20 for 2D. For example, 9 levels give the 3D map 7 cells, and 2 levels still give
    /// it 3. Any other event type leaves the map untouched.
    /// </summary>
    public void InitializeScreen(SpecialEventType eventType)
    {
        int totalLevels = RYSpecialEventDetailManager.SharedInstance().GetLevelDataStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX).Count;
        switch (eventType)
        {
            case SpecialEventType.e3D_Event:
                this.SetUILevelElements3DMap(Mathf.Clamp(totalLevels, 3, 7));
                break;
            case SpecialEventType.e2D_Event:
                this.SetUILevelElements2DMap(Mathf.Clamp(totalLevels, 5, 20));
                break;
        }
    }

    /// <summary>
    /// Chefs are set up first, then everything is hidden, then the layout for totalLevels is
    /// picked, cells are initialized against this stage's progress, the pointer is placed, and
    /// finally the animated or static display runs. totalLevels comes in already clamped to 3 to 7,
    /// so one switch case always matches.
    /// </summary>
    private void SetUILevelElements3DMap(int totalLevels)
    {
        m_3dPathAnimator.enabled = false;
        m_3dPath.fillAmount = 0.0f;
        int chefLevel = 1;
        List<object> chefItems = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eLevelMapChefDetails) as List<object>;
        int chefItemCount = chefItems.Count;
        Dictionary<string, object> chefData;
        int chefType = 0;
        string spriteFrame;
        m_nextStageAvailable = false;
        m_updatedSpecialEventAppliances = new List<RYSpineUISpecialEventAppliances>();

        for (int chefIndex = 0; chefIndex < chefItemCount; chefIndex++)
        {
            chefData = chefItems[chefIndex] as Dictionary<string, object>;
            // Entries that are not dictionaries are skipped, and that chef keeps its existing
            // state.
            if (chefData != null)
            {
                chefType = Convert.ToInt32(chefData["chef_type"]);
                chefLevel = Convert.ToInt32(chefData["chef_level"]);
                // The level is clamped to 1 to 5 and formatted with two digits, so a level of 3
                // picks the skin "level_03" and a level of 9 picks "level_05".
                chefLevel = Mathf.Clamp(chefLevel, 1, 5);
                this.mSpecialEventChefs[chefIndex].AssignChefProperties(chefType);
                spriteFrame = string.Format("level_{0}", chefLevel.ToString("00"));
                this.mSpecialEventChefs[chefIndex].ChangeSkin(spriteFrame);
                this.mSpecialEventChefs[chefIndex].PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1.0f, null, true);
            }
        }

        // All five appliances start hidden. PlaySpawnAnimation or PlayUnlockAnimation shows only
        // the ones in the active subset again.
        for (int i = 0; i < 5; ++i)
            this.mSpecialEventAppliances[i].gameObject.SetActive(false);

        // The path to the next stage shows only when a later stage exists. For example, with stage
        // index 1 and 3 stages, 2 < 3, so it shows.
        if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX + 1 < RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count)
            this.m_nextPathGroup.gameObject.SetActive(true);
        else
            this.m_nextPathGroup.gameObject.SetActive(false);

        this.m_nextStageInfoObj.SetActive(true);
        m_nextStageAvailable = true;

        this.m_stageNumber.text = RYLocalizationManager.SharedInstance().getLocalizedString("stage") + " " + (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX + 1);

        // Every cell and star reward is hidden here, and only the first totalLevels are turned
        // back on in the loop below.
        for (int i = 0; i < this.m_levels.Length; i++)
        {
            this.m_levels[i].gameObject.SetActive(false);
            this.mStarRewards[i].SetActive(false);
        }

        Vector3[] pos = new Vector3[1];
        Vector3[] starPos = new Vector3[1];
        // Each case gives totalLevels cell and star positions and picks the appliances. Layouts
        // with 3 or 4 levels use appliances 1 to 3, those with 5 or 6 use 0 to 3, and 7 levels use
        // all five.
        switch (totalLevels)
        {
            case 3:
                pos = new Vector3[] { new Vector3(-105.0f, -524.0f), new Vector3(-87.0f, 48.0f), new Vector3(119.0f, 461.0f) };
                starPos = new Vector3[] { new Vector3(5.0f, -12.0f), new Vector3(43.0f, -12.0f), new Vector3(13.0f, -12.0f) };
                RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT = 3;
                this.m_updatedSpecialEventAppliances.Clear();
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[1]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[2]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[3]);

                break;
            case 4:
                pos = new Vector3[] { new Vector3(-90.0f, -603.0f), new Vector3(33.0f, -241.0f), new Vector3(-35.0f, 179.0f), new Vector3(123.0f, 510.0f) };
                starPos = new Vector3[] { new Vector3(27.0f, -12.0f), new Vector3(-25.0f, -12.0f), new Vector3(-52.0f, -12.0f), new Vector3(15.0f, -12.0f) };
                RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT = 3;
                this.m_updatedSpecialEventAppliances.Clear();
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[1]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[2]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[3]);

                break;
            case 5:
                pos = new Vector3[] { new Vector3(-90.0f, -603.0f), new Vector3(10.0f, -300.0f), new Vector3(-51.0f, -21.0f), new Vector3(51.0f, 266.0f), new Vector3(112.0f, 542.0f) };
                starPos = new Vector3[] { new Vector3(27.0f, -12.0f), new Vector3(-58.0f, -12.0f), new Vector3(66.0f, -12.0f), new Vector3(-70.0f, -12.0f), new Vector3(20.0f, -12.0f) };
                RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT = 4;
                this.m_updatedSpecialEventAppliances.Clear();
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[0]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[1]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[2]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[3]);
                break;
            case 6:
                pos = new Vector3[] { new Vector3(-90.0f, -603.0f), new Vector3(-21.0f, -356.0f), new Vector3(5.0f, -88.0f), new Vector3(-77.0f, 133.0f), new Vector3(84.0f, 311.0f), new Vector3(102.0f, 556.0f) };
                starPos = new Vector3[] { new Vector3(27.0f, -12.0f), new Vector3(-58.0f, -12.0f), new Vector3(47.0f, -12.0f), new Vector3(-18.0f, -12.0f), new Vector3(-55.0f, -12.0f), new Vector3(20.0f, -12.0f) };
                RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT = 4;
                this.m_updatedSpecialEventAppliances.Clear();
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[0]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[1]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[2]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[3]);
                break;
            case 7:
                pos = new Vector3[] { new Vector3(-90.0f, -603.0f), new Vector3(-31.0f, -366.0f), new Vector3(36.0f, -149.0f), new Vector3(-92.0f, 51.0f), new Vector3(23.0f, 250.0f), new Vector3(138.0f, 413.0f), new Vector3(69.0f, 589.0f) };
                starPos = new Vector3[] { new Vector3(27.0f, -12.0f), new Vector3(-58.0f, -12.0f), new Vector3(5.0f, -12.0f), new Vector3(47.0f, -12.0f), new Vector3(-55.0f, -12.0f), new Vector3(-13.0f, -12.0f), new Vector3(48.0f, -12.0f) };
                RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT = 5;
                this.m_updatedSpecialEventAppliances.Clear();
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[0]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[1]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[2]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[3]);
                this.m_updatedSpecialEventAppliances.Add(mSpecialEventAppliances[4]);
                break;
        }

        // Gives the 1-based number of the next level to play within this stage. Levels from
        // earlier stages (total through this stage minus this stage's count) are subtracted from
        // the overall progress plus one. Example: earlier stages hold 10 levels and this stage
        // holds 5 (15 in total), with 12 levels done: 12 + 1 - 10 = 3, so levels 1 and 2 are done
        // and level 3 is current.
        int levelProgressCount = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
        int totalPossibleLevelCount = 0;
        List<object> levelItems = null;
        Dictionary<string, object> stageDetails = null;
        int levelItemCount = 0;

        // Adds up the level counts of every stage through the selected one, each capped at
        // MAX_LEVEL_COUNT_PER_STAGE. This total is used below to offset badge keys.
        for (int stageIndex = 0; stageIndex <= RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX; ++stageIndex)
        {
            stageDetails = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[stageIndex] as Dictionary<string, object>;
            levelItems = stageDetails["levels"] as List<object>;
            levelItemCount = levelItems.Count;
            totalPossibleLevelCount += Mathf.Clamp(levelItemCount, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
        }

        bool bLevelUnlocked = true;
        int levelNumber = -1;

        for (int i = 0; i < totalLevels; i++)
        {
            this.m_levels[i].gameObject.SetActive(true);
            this.mStarRewards[i].SetActive(true);
            this.m_levels[i].transform.localPosition = pos[i];
            this.mStarRewards[i].transform.localPosition = starPos[i];
            // A cell is unlocked when its index is below the progress count. With a count of 3,
            // cells 0, 1 and 2 are unlocked.
            bLevelUnlocked = levelProgressCount > i;
            if (bLevelUnlocked)
            {
                // The badge key is 10000, plus the level number, plus the levels that come before
                // this stage. Example: totalPossibleLevelCount 15 and totalLevels 5 put level 3 at
                // 10000 + 3 + 10 = 10013. The last argument marks the current level.
                this.m_levels[i].Initialize(i + 1, true, RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(10000 + (i + 1) + (totalPossibleLevelCount - totalLevels)), levelProgressCount == i + 1);
            }
            else
            {
                this.m_levels[i].Initialize(i + 1, false, 0, false);
            }
            
            this.m_levels[i].AssignLockStatusSprite((!bLevelUnlocked) ? m_levelLockedSprite : m_levelUnLockedSprite);

            // On the current level the pointer goes straight onto the cell. When auto-open is set
            // and this is not the first level, it starts on the previous cell and tweens to this
            // one once the map finishes loading.
            if (levelProgressCount == i + 1)
            {
                if (RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN)
                {
                    if (i == 0)
                        this.mStarEffect.transform.position = this.m_levels[i].transform.position + m_levelPointerOffset;
                    else
                    {
                        this.mStarEffect.transform.position = this.m_levels[i - 1].transform.position + m_levelPointerOffset;
                        levelNumber = -1;
                        // Only when moving to the second level with three appliances does the
                        // tween curve through support point 0. Every other case moves in a
                        // straight line.
                        if (i == 1 && RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT == 3)
                            levelNumber = 0;

                        StartCoroutine(this.MoveLevelPointer(this.m_levels[i].transform.position + m_levelPointerOffset, levelNumber));
                    }
                }
                else
                    this.mStarEffect.transform.position = this.m_levels[i].transform.position + m_levelPointerOffset;

            }
            else if (levelProgressCount == RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX) + 1)
            {
                // When every level of the stage is done, the progress count equals the level count
                // plus one, and the pointer rests on the last cell. For example, with 5 levels and
                // a count of 6, it rests on m_levels[4].
                this.mStarEffect.transform.position = this.m_levels[RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX) - 1].transform.position + m_levelPointerOffset;
            }
        }

        // The flag is cleared before the spawn sequence starts, so the full spawn animation plays
        // only once until something sets the flag again.
        if (RYSpecialEventManager.SharedInstance().SHOULD_SHOW_SPAN_ANIMATION)
        {
            RYSpecialEventManager.SharedInstance().SHOULD_SHOW_SPAN_ANIMATION = false;
            StartLevelSpawnAnimation(totalLevels, levelProgressCount);
        }
        else
        {
            ShowNoAnimation(levelProgressCount);
        }

    }

    /// <summary>
    /// Waits each frame until the manager reports the level map has loaded, then tweens the pointer
    /// over 2.5 seconds. With a valid index it follows a Catmull-Rom path that passes through that
    /// support point on the way to pos.
    /// </summary>
    IEnumerator MoveLevelPointer(Vector3 pos, int supportPointIndex = -1)
    {
        yield return new WaitUntil(() => RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED == true);
        if (supportPointIndex < 0)
            this.mStarEffect.transform.DOMove(pos, 2.5f);
        else
        {
            Vector3[] wayPoints = new[] { this.m_supportpoints[supportPointIndex].position, pos };
            this.mStarEffect.transform.DOPath(wayPoints, 2.5f, PathType.CatmullRom, PathMode.Full3D, 10);
        }
    }

    /// <summary>
    /// Shows the appliance and plays its unlock animation, with no delay.
    /// </summary>
    void PlayUnlockAnimation(RYSpineUISpecialEventAppliances item)
    {
        item.gameObject.SetActive(true);
        item.PlayUnlockAnimation();
    }

    /// <summary>
    /// After the delay the appliance is shown. A locked appliance plays "idle" and an unlocked one
    /// plays "loop"; the flag is passed along as well.
    /// </summary>
    IEnumerator PlaySpawnAnimation(float animDelay, RYSpineUISpecialEventAppliances item, bool isUnlocked)
    {
        yield return new WaitForSeconds(animDelay);
        item.gameObject.SetActive(true);
        string animName = (!isUnlocked) ? "idle" : "loop";
        item.PlayLockedAnimation(animName, isUnlocked);
    }

    /// <summary>
    /// For stages with fewer than 7 levels, appliance i is unlocked once i + 1 is no more than the
    /// progress count. For 7-level stages, the same rule holds below a count of 2, and a count of 6
    /// or 7 unlocks everything. Otherwise unlocking lags one level behind: a count of 4 unlocks
    /// appliances 0 to 2.
    /// </summary>
    private bool GetApplianceLockStatus(int applianceIndex, int m_levelProgressCount)
    {
        bool isUnlocked = false;

        m_stagelevelCount = Mathf.Min(RYSpecialEventDetailManager.SharedInstance().GetLevelDataStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX).Count, 7);
        if (m_stagelevelCount < 7)
        {
            isUnlocked = (applianceIndex + 1 <= m_levelProgressCount) ? true : false;
        }
        else if (m_stagelevelCount == 7)
        {
            if (m_levelProgressCount < 2)
                isUnlocked = (applianceIndex + 1 <= m_levelProgressCount) ? true : false;
            else if (m_levelProgressCount == 6 || m_levelProgressCount == 7)
                isUnlocked = true;
            else
                isUnlocked = (applianceIndex + 1 <= m_levelProgressCount - 1) ? true : false;
        }
        return isUnlocked;
    }

    /// <summary>
    /// Finds the one appliance that has just unlocked. Below 7 levels that is i + 1 equal to the
    /// count. With 7 levels, a count of 1 gives appliance 0, a count of 2 gives none, and any other
    /// count gives i + 1 equal to the count minus 1, so a count of 5 gives appliance 3. It depends
    /// on m_stagelevelCount having been set by GetApplianceLockStatus beforehand.
    /// </summary>
    private bool IsApplicanceUnlockedNew(int applianceIndex, int m_levelProgressCount)
    {
        bool isUnlocked = false;

        if (m_stagelevelCount < 7)
        {
            isUnlocked = (applianceIndex + 1 == m_levelProgressCount) ? true : false;
        }
        else if (m_stagelevelCount == 7)
        {
            if (m_levelProgressCount == 1)
                isUnlocked = (applianceIndex + 1 <= m_levelProgressCount) ? true : false;
            else
            {
                if (m_levelProgressCount == 2)
                    return false;

                if (m_levelProgressCount == 6 || m_levelProgressCount == 7)
                    isUnlocked = (applianceIndex + 1 == m_levelProgressCount - 1) ? true : false;
                else
                    isUnlocked = (applianceIndex + 1 == m_levelProgressCount - 1) ? true : false;
            }
        }
        return isUnlocked;
    }
    /// <summary>
    /// Cells start at zero scale. Appliances appear one after another starting 3 seconds in. Two
    /// tweens to local Z 0 with lengths of 0.5 and 2.5 seconds drive the callbacks: the first
    /// starts the path fill, and the second pops in the cells, then the gift and pointer, then the
    /// next-stage info.
    /// </summary>
    public void StartLevelSpawnAnimation(int totalLevels, int levelProgressCount)
    {
        this.m_3dPath.fillAmount = 0.0f;

        float animDelay = 0.0f;
        float accumulatedAnimDelay = 0.0f;

        for (int i = 0; i < totalLevels; ++i)
            this.m_levels[i].transform.localScale = Vector3.zero;

        accumulatedAnimDelay = 3.0f;
        // The unlocked count is rebuilt from scratch on each run, so repeated calls do not keep
        // adding to it.
        RYSpecialEventManager.SharedInstance().UNLOCKED_APPLIANCE_COUNT = 0;
        for (int i = 0; i < RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT; ++i)
        {
            bool isUnlocked = GetApplianceLockStatus(i, levelProgressCount);
            if (isUnlocked) RYSpecialEventManager.SharedInstance().UNLOCKED_APPLIANCE_COUNT += 1;
            this.m_updatedSpecialEventAppliances[i].AssignSpineProperties();
            StartCoroutine(PlaySpawnAnimation(accumulatedAnimDelay, this.m_updatedSpecialEventAppliances[i], isUnlocked));
            // With five appliances, their spawn delays are 3.0, 3.4, 3.8, 4.2 and 4.6 seconds.
            accumulatedAnimDelay += 0.4f;
        }

        this.m_giftObject.localScale = Vector3.zero;
        this.mStarEffect.transform.localScale = Vector3.zero;
        if (m_nextStageAvailable)
        {
            this.m_nextStageInfoObj.transform.localScale = Vector3.zero;
            this.m_nextPathGroup.alpha = 0.0f;
        }

        // Both tweens move the map to local Z 0, so when the map already sits at Z 0 they act only
        // as timers for their completion callbacks.
        this.transform.DOLocalMoveZ(0.0f, 0.5f).OnComplete(delegate { m_3dPathAnimator.enabled = true; m_3dPathAnimator.Play("FillAnim"); });
        this.transform.DOLocalMoveZ(0.0f, 2.5f).OnComplete(delegate
        {
            animDelay = 0.0f;
            for (int i = 0; i < totalLevels; ++i)
            {
                this.m_levels[i].transform.DOScale(Vector3.one, 0.5f).SetDelay(animDelay);
                animDelay += 0.1f;
            }
            // With 5 cells, the cells pop in at 0, 0.1, 0.2, 0.3 and 0.4 seconds, and animDelay
            // ends at 0.5. Adding 0.1 starts the gift and pointer at 0.6, and the next-stage info
            // follows at 1.1.
            animDelay += 0.1f;
            this.m_giftObject.DOScale(Vector3.one, 0.5f).SetDelay(animDelay);
            this.mStarEffect.transform.DOScale(Vector3.one, 0.3f).SetDelay(animDelay);
            if (m_nextStageAvailable)
            {
                animDelay += 0.5f;
                this.m_nextStageInfoObj.transform.DOScale(Vector3.one, 0.2f).SetDelay(animDelay);
                // The jump lands back on the object's own local position, with a height of 2000,
                // two bounces and 0.5 seconds. When it finishes, the next-path group fades in over
                // one second.
                this.m_nextStageInfoObj.transform.DOLocalJump(this.m_nextStageInfoObj.transform.localPosition, 2000.0f, 2, 0.5f).SetDelay(animDelay).OnComplete(delegate { m_nextPathGroup.DOFade(1.0f, 1.0f); });
            }
        });
    }

    /// <summary>
    /// Shows the finished map at once, with the path filled and each appliance in its current lock
    /// state. When ANIMATE_LAST_UNLOCKED_APPIANCE is set, an appliance that is both unlocked and
    /// newly unlocked plays its unlock animation, and all the others appear with no delay.
    /// </summary>
    private void ShowNoAnimation(int levelProgressCount)
    {
        m_3dPathAnimator.enabled = true;
        m_3dPathAnimator.Play("Fill");

        bool isUnlocked = false;
        this.m_3dPath.fillAmount = 1.0f;
        RYSpecialEventManager.SharedInstance().UNLOCKED_APPLIANCE_COUNT = 0;
        for (int i = 0; i < RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT; ++i)
        {
            this.m_updatedSpecialEventAppliances[i].AssignSpineProperties();
            isUnlocked = GetApplianceLockStatus(i, levelProgressCount);
            if (isUnlocked) RYSpecialEventManager.SharedInstance().UNLOCKED_APPLIANCE_COUNT += 1;
            if (RYSpecialEventManager.SharedInstance().ANIMATE_LAST_UNLOCKED_APPIANCE)
            {
                if (isUnlocked && IsApplicanceUnlockedNew(i, levelProgressCount))
                {
                    PlayUnlockAnimation(this.m_updatedSpecialEventAppliances[i]);
                }
                else
                    StartCoroutine(PlaySpawnAnimation(0.0f, this.m_updatedSpecialEventAppliances[i], isUnlocked));

            }
            else
            {
                StartCoroutine(PlaySpawnAnimation(0.0f, this.m_updatedSpecialEventAppliances[i], isUnlocked));
            }
        }
    }

    /// <summary>
    /// Progress here is the player's whole level progress plus one, with no offset for earlier
    /// stages. Badge keys are 10000 plus the level number. Every cell up to totalLevels is
    /// activated, and none are hidden first.
    /// </summary>
    private void SetUILevelElements2DMap(int totalLevels)
    {
        int levelProgressCount = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        bool bLevelUnlocked = true;

        for (int i = 0; i < totalLevels; i++)
        {
            bLevelUnlocked = levelProgressCount > i;
            this.m_levels[i].gameObject.SetActive(true);
            if (bLevelUnlocked)
                this.m_levels[i].Initialize(i + 1, true, RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(10000 + (i + 1)), levelProgressCount == i + 1);
            else
                this.m_levels[i].Initialize(i + 1, false, 0, false);
            this.m_levels[i].AssignLockStatusSprite((!bLevelUnlocked) ? m_levelLockedSprite : m_levelUnLockedSprite);

            if (levelProgressCount == i + 1)
            {
                // The current cell animates between the locked and unlocked sprites, and the
                // pointer sits on it with no offset.
                this.m_levels[i].AnimateLevelCell(m_levelLockedSprite, m_levelUnLockedSprite);
                this.mStarEffect.transform.position = this.m_levels[i].transform.position;
            }
            else if (levelProgressCount == RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX) + 1)
            {
                this.mStarEffect.transform.position = this.m_levels[RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX) - 1].transform.position;
            }
        }
    }

    /// <summary>
    /// levelNumber is 1-based. The click is passed to the special-event screen only when that cell
    /// is unlocked, and clicks on locked cells are ignored.
    /// </summary>
    public void OnClickLevelCell(int levelNumber)
    {
        if (this.m_levels[levelNumber - 1].IS_UNLOCKED)
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.SpecialEventScreen).GetComponent<RYUIScreenSpecialEvent>().OnClickLevelCell(levelNumber);
    }

    /// <summary>
    /// Turning off auto-open keeps the next map build from tweening the pointer. Once progress
    /// covers every level through the current stage, the reward-open screen shows, but only if the
    /// stage key is not yet in UserProgress and no reward is already showing. Setting the flag
    /// before the display call blocks a second opening. Before that point, the reward preview
    /// screen shows instead.
    /// </summary>
    public void OnClickGift()
    {
        RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
        int levelProgressCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= levelProgressCount)
        {
            string stageKeyName = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(stageKeyName) && !RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
            {
                RYRemyExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.RewardOpenLevelMapScreen, null);
            }
        }
        else
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.RewardLevelMapScreen, null);
        }
    }
}
