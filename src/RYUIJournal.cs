/*
 * Runs a journal dialogue that lists the current day's tasks, animates the tasks cleared since the
 * journal was last shown, and pays out a star reward once every task of the day is cleared. On
 * entry, SetJournalUI fills the page from RYJournalManager with recently cleared tasks drawn as
 * still open. When the entry animation ends, the cover's open animation calls back into
 * ShowRecentlyUpdatedTask. The navigate button either closes the journal or collects the reward.
 * Collecting leads through the reward screen and StarCollectAnimation to UpdateJournal, which
 * credits stars, advances the day and animates in the new tasks or closes. Input is locked by
 * m_CanAllowClick and m_CanAllowBackButton and reopened by tween callbacks, animation callbacks
 * and the tutorial coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using TextFx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Spine.Unity;
using Almevia;
using Almevia.UserInterface;
using System;


public class RYUIJournal : RYUserInterface
{
    /// <summary>
    /// TextMeshPro rich-text tags that colour only the progress number, so 2 of 5 renders as a red
    /// "2" followed by "/5".
    /// </summary>
    private const string kOpenRedColorTag = "<color=\"red\">";
    private const string kCloseColorTag = "</color>";
    /// <summary>
    /// Reward shown and credited whenever the stored journal star count is zero or negative. The
    /// same fallback is applied in SetJournalUI, SetRewardScreen and StartNewDay, so the shown and
    /// credited amounts match.
    /// </summary>
    private const int kDefaultStarCount = 99;

    /// <summary>
    /// m_TapTpSkip is the tap-to-skip overlay. It is shown while staggered task animations run and
    /// hidden once they are snapped to their end state or the tutorial hand appears.
    /// </summary>
    [Header("Journal Components")]
    [SerializeField]
    Button m_TapTpSkip;
    [SerializeField]
    private GameObject m_DayContent;
    [SerializeField]
    private Image m_DayBorder;
    [SerializeField]
    private GameObject m_JournalPage;
    [SerializeField]
    private GameObject m_RewardScreen;
    [SerializeField]
    private TextMeshProUGUI m_DayText;
    [SerializeField]
    private TextMeshProUGUI m_RewardCountText;
    [SerializeField]
    private GameObject m_RewardObj;
    [SerializeField]
    private RYJournalSpine m_JournalCoverSpine;
    [SerializeField]
    private GameObject m_NavigateButton;
    [SerializeField]
    private TextMeshProUGUI m_NavigateText;
    [SerializeField]
    private TextFxTextMeshProUGUI m_DayCompletedText;
    [SerializeField]
    private TextMeshProUGUI m_StarRewardScreenText;
    [SerializeField]
    private TextMeshProUGUI m_RewardScreenDayText;
    [SerializeField]
    private TextMeshProUGUI m_StartNewDayText;
    [SerializeField]
    private TextMeshProUGUI m_StarCountText;
    [SerializeField]
    private RYJournalSpine m_JournalStarSpine;
    [SerializeField]
    private Transform m_StarCurrencyMeter;
    [SerializeField]
    Transform m_StarCurrencyIcon;
    [SerializeField]
    private GameObject m_RewardStarParticle;
    [SerializeField]
    private ParticleSystem m_purchaseEffect;
    /// <summary>
    /// Fixed slots in the layout: the day's task index i is drawn in slot i, and slots at or beyond
    /// the day's task count are deactivated. The skip paths hard-code tilt angles for indices 0 to
    /// 3 only.
    /// </summary>
    [SerializeField]
    private Task[] m_Tasks = new Task[4];
    /// <summary>
    /// Put on a goal icon while its task is open or is waiting for its clear animation. Setting the
    /// material back to null restores the image's default look.
    /// </summary>
    [SerializeField]
    private Material m_GrayScaleMaterial;
    [SerializeField]
    RectTransform m_journalCover;
    [SerializeField]
    RectTransform m_starCurrencyButton;
    [SerializeField]
    RectTransform m_completedDayText;

    /// <summary>
    /// Chosen by SetJournalUI from whether the day is cleared. It routes OnNavigateButtonClick and
    /// the S key in Update.
    /// </summary>
    private NavigateState m_NavigateState;
    /// <summary>
    /// Task indices cleared since the journal was last shown, read from RYJournalManager in
    /// SetJournalUI. These tasks are first drawn unticked and grey so the later animation can tick
    /// them. The list is cleared and dropped on exit, so each opening reads it again.
    /// </summary>
    private List<int> m_RecentlyClearedTask;
    /// <summary>
    /// Number of tasks configured for the current day. All per-task loops stop at this count rather
    /// than at m_Tasks.Length.
    /// </summary>
    private int m_TaskCount;
    /// <summary>
    /// Star balance captured by UpdateStarCurrency. It is the start value for the counting tween in
    /// StarCollectAnimation.
    /// </summary>
    private int m_totalStarsCount;
    /// <summary>
    /// Input gates: a click is honoured only while m_CanAllowClick is true, and the back button
    /// closes or advances only while m_CanAllowBackButton is true. Each action clears its flag
    /// before it starts, so a repeated tap cannot replay it.
    /// </summary>
    private bool m_CanAllowClick;
    private bool m_CanAllowBackButton;
    private bool m_CanDisplayTutorial;

    /// <summary>
    /// Set once the reward-screen star has scaled in. It makes the back button start the next day
    /// instead of closing the journal.
    /// </summary>
    bool isStarCollected;
    string mCurrentUrl = string.Empty;
    #region Day Star Reward UI

    /// <summary>
    /// Entry setup that runs while the dialogue animates in. It locks input, sizes the cover for
    /// the device, starts the tutorial check and builds the page in its pre-animation state.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        mCurrentUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eJournalAssetBundle);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
        // Input stays locked until the open animation, the task animations or DisplayTutorial
        // reopen it.
        m_CanAllowClick = false;
        m_CanAllowBackButton = false;
        m_CanDisplayTutorial = false;
        m_JournalPage.SetActive(true);
        m_JournalCoverSpine.gameObject.SetActive(true);
        // Moves the cover's rect offsets on iPhone X-class screens. On high-display Android
        // devices only the bottom offset is changed; if both checks pass, that bottom value wins
        // because it is set last.
        if(RYUtilities.IsDeviceIPhoneX())
        {
            m_journalCover.offsetMax = new Vector2(0, -345);
            m_journalCover.offsetMin = new Vector2(0, 140);
        }

        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            m_journalCover.offsetMin = new Vector2(0, 85);
        }
        m_JournalCoverSpine.AssignJournalSpineProperties();
         m_RewardScreen.SetActive(false);
        // Must run before SetJournalUI and the later animations, because DisplayTutorial reads the
        // CURRENT_TUTORIAL that this call sets up.
        CheckForTutorial();
        SetJournalUI();
        base.OnDialogueEntryAnimationStarted();
    }
    

    /// <summary>
    /// The cover opens only after the dialogue finishes entering, so the spine animation plays on a
    /// fully placed screen.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        OpenJournal();
        base.OnDialogueEntryAnimationCompleted();
    }

    /// <summary>
    /// Drops the cleared-task list so a stale list cannot be animated again, then reports the
    /// journal as shown before the base exit runs.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        if (m_RecentlyClearedTask != null)
        {
            m_RecentlyClearedTask.Clear();
        }

        m_RecentlyClearedTask = null;
        RYJournalManager.SharedInstance().JournalShown();
        base.OnDialogueExitAnimationCompleted();

        // When the journal was opened automatically, the flag is reset and control is handed back
        // to the level map screen. Any exception from looking up that screen is swallowed, which
        // leaves the reference null so PrePointerChecks is skipped.
        if(RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED)
        {
            RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED = false;
            RYLevelMapScreen _levelMapScreen = null;
            try
            {
                _levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
            }
            catch { }

            if (_levelMapScreen != null)
            {
                _levelMapScreen.PrePointerChecks();
            }    
        }
    }

    /// <summary>
    /// Picks the goal icon for task inId. Four task types get an icon keyed by that task's recipe,
    /// chef or world-unlock level; every other type gets a generic icon for its type.
    /// </summary>
    Sprite GetJournalTaskSprite(int inId)
    {
        JournalTaskType type = RYJournalManager.SharedInstance().GetTaskType(inId);
        Sprite spr;
        if(type == JournalTaskType.eCookNewRecipe)
        {
            spr = RYCellDisplayManager.SharedInstance().getCookNewRecipeSprite(RYJournalManager.SharedInstance().GetRecipeId(inId), JournalTaskType.eCookNewRecipe);
        }
        else if(type == JournalTaskType.eDiscoverChefs)
        {
            spr = RYCellDisplayManager.SharedInstance().getChefDiscoverSprite((ChefType)RYJournalManager.SharedInstance().GetChefId(inId));
        }
        else if (type == JournalTaskType.eUpgradeChefs)
        {
            spr = RYCellDisplayManager.SharedInstance().getChefUpgradeSprite((ChefType)RYJournalManager.SharedInstance().GetChefId(inId));
        }
        else if (type == JournalTaskType.eTravelNewPlace)
        {
            spr = RYCellDisplayManager.SharedInstance().getWorldUnlockSprite(RYJournalManager.SharedInstance().GetWorldUnlockLevel(inId));
        }
        else
        {
            spr = RYCellDisplayManager.SharedInstance().getJournalTaskSpriteinGeneral(RYJournalManager.SharedInstance().GetTaskType(inId));
        }

        return spr;
    }

    /// <summary>
    /// Builds every task slot and the navigate button from RYJournalManager. With isDayCompleteNow
    /// true, which UpdateJournal passes after advancing the day, the day border, day text,
    /// descriptions and icons start empty or zero-scaled so ShowUpdatedDayTasks can animate them
    /// in.
    /// </summary>
    void SetJournalUI(bool isDayCompleteNow = false)
    {
        m_DayContent.SetActive(true);
        string dayStr = RYLocalizationManager.SharedInstance().getLocalizedString("journal_day_new");
        // If the lookup returns the key itself, a literal format is used instead. Either way,
        // JOURNAL_DAY 3 becomes "Day 3".
        dayStr = (dayStr.Equals("journal_day_new")) ? "Day {0}" : dayStr;
        m_DayText.text = string.Format(dayStr, RYJournalManager.SharedInstance().JOURNAL_DAY);
        if (isDayCompleteNow)
        {
            m_DayBorder.fillAmount = 0f;
            m_DayText.transform.localScale = Vector3.zero;
        }
        else
        {
            m_DayBorder.fillAmount = 1f;
            m_DayText.transform.localScale = Vector3.one;
        }

        m_TaskCount = RYJournalConfigManager.SharedInstance().GetNumberOfTasks(RYJournalManager.SharedInstance().JOURNAL_DAY);
        m_RecentlyClearedTask = RYJournalManager.SharedInstance().RECENTLY_CLEARED_TASK;
        for (int inTaskIter = 0; inTaskIter < m_Tasks.Length; inTaskIter++)
        {
            if (inTaskIter < m_TaskCount)
            {
                // The New tag is hidden instantly with a zero-duration tween first. Only a
                // cleared, recently cleared task that is still new scales it back up below;
                // OpenJournal and the later animations set it again.
                m_Tasks[inTaskIter].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0);
                m_Tasks[inTaskIter].m_NewTagText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new");
                m_Tasks[inTaskIter].TaskObj.SetActive(true);
                m_Tasks[inTaskIter].GoalContext.sprite = GetJournalTaskSprite(inTaskIter);
                m_Tasks[inTaskIter].Desc.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYJournalManager.SharedInstance().GetTaskDescription(inTaskIter));

                if (isDayCompleteNow)
                {
                    m_Tasks[inTaskIter].DescObj.fillAmount = 0f;
                    m_Tasks[inTaskIter].GoalContextObj.localScale = Vector3.zero;
                }
                else
                {
                    m_Tasks[inTaskIter].DescObj.fillAmount = 1f;
                    m_Tasks[inTaskIter].GoalContextObj.localScale = Vector3.one;
                } 


                // Cleared tasks split into two cases. Recently cleared ones are drawn unticked and
                // grey so ShowRecentlyUpdatedTask can tick them. Older cleared ones are shown
                // fully ticked and in colour. In both cases the progress counter is hidden.
                if (RYJournalManager.SharedInstance().IsTaskCleared(inTaskIter))
                {
                    if (m_RecentlyClearedTask != null && m_RecentlyClearedTask.Contains(inTaskIter))
                    {
                        m_Tasks[inTaskIter].TickMark.fillAmount = 0f;
                        m_Tasks[inTaskIter].GoalContext.material = m_GrayScaleMaterial;
                        if (RYJournalManager.SharedInstance().isNewJournalTask(inTaskIter))
                        {
                            m_Tasks[inTaskIter].m_NewTag.transform.DOScale(new Vector3(1f, 1f, 1f), 0.75f).SetEase(Ease.OutExpo);
                        }
                    }
                    else
                    {
                        m_Tasks[inTaskIter].TickMark.fillAmount = 1f;
                        m_Tasks[inTaskIter].GoalContext.material = null;
                        m_Tasks[inTaskIter].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0);
                    }
                    m_Tasks[inTaskIter].Count.gameObject.SetActive(false);

                }
                else
                {
                    // Open task: empty tick, grey icon and a progress label. For example, progress
                    // 2 and target 5 produce a red "2" followed by "/5".
                    m_Tasks[inTaskIter].TickMark.fillAmount = 0f;
                    m_Tasks[inTaskIter].GoalContext.material = m_GrayScaleMaterial;
                    m_Tasks[inTaskIter].Count.gameObject.SetActive(true);
                    m_Tasks[inTaskIter].Count.text = kOpenRedColorTag + RYJournalManager.SharedInstance().GetTaskProgressCount(inTaskIter) + kCloseColorTag + "/" + RYJournalManager.SharedInstance().GetTaskTargetCount(inTaskIter);
                    if (RYJournalManager.SharedInstance().isNewJournalTask(inTaskIter))
                    {
                        m_Tasks[inTaskIter].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0);
                    }
                }
            }
            else
            {
                m_Tasks[inTaskIter].TaskObj.SetActive(false);
            }
        }

        // When the day is cleared, the reward amount is prepared and the button becomes Collect.
        // For example, a stored 0 gives "+99", and "n0" adds group separators such as "1,500"
        // under an English culture. The reward and button start at zero scale and are revealed by
        // the task animations.
        if (RYJournalManager.SharedInstance().IsDayCleared())
        {

            int inStarCount = RYUserConfigManager.SharedInstance().GetChefJournalStar();
            if (inStarCount <= 0)
            {
                inStarCount = kDefaultStarCount;
            }
            m_RewardCountText.text = "+" + inStarCount.ToString("n0");
            m_RewardObj.transform.localScale = Vector3.zero;
            m_RewardObj.SetActive(true);
            m_NavigateButton.transform.localScale = Vector3.zero;
            SetCollectButton();
        }
        else
        {
            m_RewardObj.SetActive(false);
            m_NavigateButton.transform.localScale = Vector3.zero;
            SetContinueButton();
        }

    }

    void SetContinueButton()
    {
        m_NavigateState = NavigateState.eContinue;
        m_NavigateText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
    }

    void SetCollectButton()
    {
        m_NavigateState = NavigateState.eCollect;
        m_NavigateText.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
    }

    /// <summary>
    /// Shows the New tag only for tasks that are new and not yet cleared. It then plays the cover's
    /// open animation, whose completion callback is VisibleContinueButton.
    /// </summary>
    private void OpenJournal()
    {
        if (m_TaskCount > 0)
        {
            for (int i = 0; i < m_TaskCount; i++)
            {
                m_Tasks[i].m_NewTagText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new");
                if (RYJournalManager.SharedInstance().isNewJournalTask(i) && !RYJournalManager.SharedInstance().IsTaskCleared(i))
                {
                    m_Tasks[i].m_NewTag.transform.DOScale(new Vector3(1f, 1f, 1f), 0f); ;
                }
                else
                {
                    m_Tasks[i].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0f); ;
                }
            }
        }

         m_TapTpSkip.gameObject.SetActive(false); ;
         m_JournalCoverSpine.PlaySpineAnimation("journal_open", false, VisibleContinueButton);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
    }

    /// <summary>
    /// Snaps both animation sequences to their end state at once. Both are run because either one
    /// may be in progress when the overlay is tapped.
    /// </summary>
    public void OnClickTapToSkip()
    {
        ShowUpdatedDayTasks(true);
        ShowRecentlyUpdatedTask(true);
    }

    /// <summary>
    /// Only one close can start, because m_CanAllowClick is cleared first. The close animation's
    /// completion goes to WaitAndClose, and CloseUI then exits after a further 0.25 seconds.
    /// </summary>
    public void CloseJournal()
    {
        if (m_CanAllowClick)
        {
            m_CanAllowClick = false;
            m_CanAllowBackButton = false;
            CheckTutorialExecutionTrigger();
            m_JournalCoverSpine.PlaySpineAnimation("journal_close", false, WaitAndClose);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
        }
    }

    /// <summary>
    /// Runs as the open animation's callback. When it reports true, the spring animation plays and
    /// the recently cleared tasks start animating.
    /// </summary>
    public void VisibleContinueButton(bool inVal)
    {
        if (inVal == true)
        {
            m_JournalCoverSpine.PlaySpineAnimation("journal_spring", false,null);
            ShowRecentlyUpdatedTask(false);
        }


    }

    public void WaitAndClose(bool inVal)
    {
        if (inVal)
        {
            StartCoroutine(CloseUI());
        }
    }

    /// <summary>
    /// Calls the base back handler directly, bypassing this class's override and its input gates,
    /// so the close cannot be blocked or turned into a quit prompt.
    /// </summary>
    IEnumerator CloseUI()
    {
        yield return new WaitForSeconds(0.25f);
        base.OnBackButtonClick();
    }
    
    public void OnNavigateButtonClick()
    {
        if (m_NavigateState == NavigateState.eContinue)
        {
            CloseJournal();

        }
        else if(m_NavigateState == NavigateState.eCollect)
        {
            OnCollectButtonClick();
        }
    }

    /// <summary>
    /// While back is allowed, it starts the next day if the reward star has been collected and
    /// otherwise closes the journal. While back is locked, the application quit dialogue is shown
    /// instead.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (m_CanAllowBackButton)
        {
            if (isStarCollected)
            {
                isStarCollected = false;
                // Back is locked before StartNewDay, which still needs m_CanAllowClick to be true
                // to proceed.
                m_CanAllowBackButton = false;
                StartNewDay();

            }
            else 
            {
                CloseJournal();
            }
            
        }
        else
        {
           RYUserInterfaceManager.SharedInstance().displayApplicationQuitDialogue();
        }        
    }

    /// <summary>
    /// Hides the task page, saves user data and shows the reward screen. Input stays locked until
    /// the star in StarRewardAnimation finishes scaling in.
    /// </summary>
    public void OnCollectButtonClick()
    {
        if (m_CanAllowClick)
        {
            Debug.Log("dev--RYUIJournal--OnCollectButtonClick");
            MyAdvertisementManager.OnShowNativeAds(4);
            m_CanAllowClick = false;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
            CheckTutorialExecutionTrigger();
            m_DayContent.SetActive(false);
            RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
            SetRewardScreen();
            StartCoroutine(StarRewardAnimation());
        }
    }

    /// <summary>
    /// Puts the reward screen's elements at zero scale for StarRewardAnimation to reveal and fills
    /// in their texts. The hint line says "start new day" only if the config has a next day;
    /// otherwise it says "continue". It also refreshes the star counter and m_totalStarsCount.
    /// </summary>
    public void SetRewardScreen()
    {
        m_RewardScreen.SetActive(true);
        m_RewardStarParticle.SetActive(false);

        m_StarCurrencyMeter.transform.localScale = Vector3.zero;
        m_JournalStarSpine.transform.localScale = Vector3.zero;
        m_StarRewardScreenText.transform.localScale = Vector3.zero;
        m_StartNewDayText.transform.localScale = Vector3.zero;

        int inStarCount = RYUserConfigManager.SharedInstance().GetChefJournalStar();
        if (inStarCount <= 0)
        {
            inStarCount = kDefaultStarCount;
        }

        m_StarRewardScreenText.text = "+"+inStarCount.ToString("n0");
        string dayStr = RYLocalizationManager.SharedInstance().getLocalizedString("journal_day_new");
        dayStr = (dayStr.Equals("journal_day_new")) ? "Day {0}" : dayStr;
        m_RewardScreenDayText.text = string.Format(dayStr ,RYJournalManager.SharedInstance().JOURNAL_DAY);
        m_DayCompletedText.text= RYLocalizationManager.SharedInstance().getLocalizedString("journal_day_completed");
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(RYJournalManager.SharedInstance().JOURNAL_DAY + 1))
        {
            m_StartNewDayText.text = RYLocalizationManager.SharedInstance().getLocalizedString("journal_tap_start_new_day");
        }
        else
        {
            m_StartNewDayText.text = RYLocalizationManager.SharedInstance().getLocalizedString("journal_tap_continue");
        }
        UpdateStarCurrency();
    }

    /// <summary>
    /// inStarCount is the new total balance, not the reward. For example, a balance of 120 plus 99
    /// reward arrives as 219. The stored journal star count is reset to 0 and the day is advanced.
    /// The analytics label for day 3 becomes "journal_completed_day__3", because the format adds an
    /// underscore after a prefix that already ends in one.
    /// </summary>
    private void UpdateJournal(int inStarCount)
    {
        RYAnalyticsEventManager.SharedInstance().JournalDaysEvent(string.Format("{0}_{1}", "journal_completed_day_", RYJournalManager.SharedInstance().JOURNAL_DAY));
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, inStarCount, true);
        RYUserConfigManager.SharedInstance().SetChefJournalStar(0);
        RYJournalManager.SharedInstance().JOURNAL_DAY += 1;
        RYJournalManager.SharedInstance().SetDayData(true);

        // If the next day exists, its tasks are rebuilt hidden and animated in. Otherwise the
        // journal closes; this works because StarCollectAnimation sets m_CanAllowClick to true
        // just before calling here.
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(RYJournalManager.SharedInstance().JOURNAL_DAY))
        {
            SetJournalUI(true);
            ShowUpdatedDayTasks(false);

        }
        else
        {
            CloseJournal();
        }

        UpdateStarCurrency();
    }

    /// <summary>
    /// After a 0.3 second pause, the reward text, star and hint scale in. The star's 0.5 second
    /// scale completion reopens input and marks the star as collected. The spine's "start"
    /// animation then hands over to a looping idle.
    /// </summary>
    private IEnumerator StarRewardAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        m_StarRewardScreenText.transform.DOScale(Vector3.one, 1f);
        m_JournalStarSpine.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
        {
            isStarCollected = true;
            m_CanAllowClick = true;
            m_CanAllowBackButton = true;
        });
        m_StartNewDayText.transform.DOScale(Vector3.one, 1f);
        m_JournalStarSpine.AssignJournalSpineProperties();
        m_JournalStarSpine.PlaySpineAnimation("start", false, IdleRewardAnimation);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_text);
    }
    
    public void IdleRewardAnimation(bool inVal)
    {
        if (inVal)
        {
            m_JournalStarSpine.PlaySpineAnimation("idle", true, null);
        }
    }

    /// <summary>
    /// Recomputes the reward with the same zero-or-less fallback and flies it into the counter. The
    /// m_CanAllowClick check stops a second tap from sending the reward twice.
    /// </summary>
    public void StartNewDay()
    {
        if (m_CanAllowClick)
        {
            isStarCollected = false;
            m_CanAllowClick = false;
            int inStarCount = RYUserConfigManager.SharedInstance().GetChefJournalStar();
            if (inStarCount <= 0)
            {
                inStarCount = kDefaultStarCount;
            }
            StarCollectAnimation(inStarCount);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
        }
    }
    

    /// <summary>
    /// Reveals the day's tasks. With isTapToSkipClicked false, the day border fills over 1 second
    /// and the day text shrinks from 5x to 1x. Each task then starts 0.5 seconds after the previous
    /// one: task 0 at 0.5s, task 1 at 1.0s, and so on. With true, running tweens are killed and
    /// everything is snapped to its final state.
    /// </summary>
    private void ShowUpdatedDayTasks(bool isTapToSkipClicked)
    {
        float inDelay = 0;
        int iter = 0;
       

        if (isTapToSkipClicked == false)
        {
            m_DayBorder.fillAmount = 0;
            m_DayBorder.DOFillAmount(1f, 1f).SetDelay(inDelay).SetEase(Ease.InExpo);
            m_DayText.transform.localScale = Vector3.one;
            m_DayText.transform.DOScale(new Vector3(5, 5, 5), 1f).SetDelay(inDelay).From().SetEase(Ease.OutExpo).OnStart(()=> {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
            });
            inDelay += 0.5f;
        }
        else
        {
            m_DayBorder.fillAmount = 0;
            m_DayBorder.DOFillAmount(1f, 0f).SetDelay(0).SetEase(Ease.InExpo);
            m_DayText.transform.DOKill();
            m_DayText.transform.localScale = Vector3.one;
        }
        
        if (isTapToSkipClicked == true)
        {
            m_Tasks[iter].GoalContextObj.DOKill();
            for (int i = 0; i < m_TaskCount; i++)
            {
                m_Tasks[i].GoalContextObj.DOKill();
            }
        }

        // In the animated path, each icon pops to 2x while turning a full circle, then settles to
        // 1x. The shared counter iter advances in the settle tween's OnStart, so each completion
        // callback addresses the next task in completion order rather than the loop variable.
        for (int inTaskIter = 0; inTaskIter < m_TaskCount; inTaskIter++)
        {

            if (isTapToSkipClicked == false)
            {
                m_TapTpSkip.gameObject.SetActive(true);
                m_Tasks[inTaskIter].DescObj.fillAmount = 0f;
                m_Tasks[inTaskIter].DescObj.DOFillAmount(1f, 1f).SetDelay(inDelay).SetEase(Ease.InExpo);
                m_Tasks[inTaskIter].GoalContextObj.localScale = Vector3.zero;
                m_Tasks[inTaskIter].GoalContextObj.DOScale(new Vector3(2, 2, 2), 0.5f).SetDelay(inDelay).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    if (RYJournalManager.SharedInstance().isNewJournalTask(iter))
                    {
                        m_Tasks[iter].m_NewTag.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutExpo);
                    }
                    else
                    {
                        m_Tasks[iter].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0f); ;
                    }
                    m_Tasks[iter].GoalContextObj.DOScale(Vector3.one, 0.15f).SetEase(Ease.InSine).OnStart(()=> {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
                        iter++;
                    });
                });
                m_Tasks[inTaskIter].GoalContextObj.DORotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutExpo).SetDelay(inDelay);
                inDelay += 0.5f;
            }
            else
            {
                // Snapped icons get alternating fixed tilts of -16 and +16 degrees, by slot index.
                if(inTaskIter == 0)
                {
                    m_Tasks[0].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, -16f);
                }
                else if (inTaskIter == 1)
                {
                    m_Tasks[1].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, 16f);
                }
                else if(inTaskIter == 2)
                {
                    m_Tasks[2].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, -16f);
                }
                else if(inTaskIter == 3)
                {
                    m_Tasks[3].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, 16f);
                }

                m_Tasks[inTaskIter].GoalContextObj.DOKill();
                m_Tasks[inTaskIter].DescObj.DOKill();
                m_Tasks[inTaskIter].DescObj.fillAmount = 0f;
                m_Tasks[inTaskIter].DescObj.DOFillAmount(1f, 0f).SetDelay(0);
                m_Tasks[inTaskIter].GoalContextObj.DOKill();
                m_Tasks[inTaskIter].GoalContextObj.localScale = Vector3.zero;
                m_Tasks[iter].m_NewTag.transform.DOKill();
                if (RYJournalManager.SharedInstance().isNewJournalTask(iter) && m_RecentlyClearedTask == null)
                {
                    m_Tasks[iter].m_NewTag.transform.localScale = Vector3.one;
                }
                m_Tasks[iter].GoalContextObj.DOKill();
                m_Tasks[iter].GoalContextObj.localScale = Vector3.one;
                iter++;
                m_TapTpSkip.gameObject.SetActive(false);
            }
        }

        // Input opens here, but in the animated path DisplayTutorial locks it again at its start
        // and decides the final state.
        m_CanAllowClick = true;
        m_CanAllowBackButton = true;

        if (RYJournalManager.SharedInstance().IsDayCleared())
        {
            if (isTapToSkipClicked == false)
            {
                // With four tasks, the delay reaches 0.5 + 4 × 0.5 = 2.5 seconds, so the reward
                // appears at 2.5s and the button at 2.7s, after the last task.
                m_RewardObj.transform.DOScale(Vector3.one, 0.5f).SetDelay(inDelay);
                inDelay += 0.2f;
                m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(inDelay);
            }
            else
            {
                m_RewardObj.transform.DOScale(Vector3.one, 0f).SetDelay(0);
                m_NavigateButton.transform.DOScale(Vector3.one, 0f).SetDelay(0);
            }
            
        }
        else
        {
            if (isTapToSkipClicked == false)
            {
                m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(inDelay);
            }
            else
            {
                m_NavigateButton.transform.DOScale(Vector3.one, 0f).SetDelay(0);
            }
        }
        if (isTapToSkipClicked == false)
        {
            StartCoroutine(DisplayTutorial());
        }
    }

    /// <summary>
    /// Ticks off the recently cleared tasks, one every second. Each icon grows to 2x while its New
    /// tag shrinks, punches and settles back to 1x, and loses its grey material. Its tick mark then
    /// drops in from 5x and fills over 0.25 seconds. The counters sIndex and tIndex advance inside
    /// these callbacks so each callback reaches the next cleared task in order. With a null list,
    /// only the reward and button reveal runs.
    /// </summary>
    private void ShowRecentlyUpdatedTask(bool isTapToSkipClicked)
    {
        float inDelay = 0;
        int sIndex = 0;
        int tIndex = 0;
        if (m_RecentlyClearedTask != null)
        {
            
            if (isTapToSkipClicked == true)
            {
                m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOKill();
                for (int i = 0; i < m_RecentlyClearedTask.Count; i++)
                {
                    m_Tasks[m_RecentlyClearedTask[i]].GoalContextObj.DOKill();
                }
            }

            for (int inTaskIter = 0; inTaskIter < m_RecentlyClearedTask.Count; inTaskIter++)
            {
                m_TapTpSkip.gameObject.SetActive(true);
                if (isTapToSkipClicked == false)
                {

                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].TickMark.fillAmount = 0f;
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].TickMark.transform.localScale = Vector3.one;
                    // The nested callbacks order the steps: the New tag shrinks when the pop
                    // starts, and the grey material is removed as the settle starts. The tick only
                    // begins once the settle has completed.
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].GoalContextObj.DOScale(new Vector3(2, 2, 2), 0.5f).SetDelay(inDelay).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        if (RYJournalManager.SharedInstance().isNewJournalTask(sIndex))
                        {
                            m_Tasks[m_RecentlyClearedTask[sIndex]].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0.5f).SetEase(Ease.OutExpo);
                        }
                        else
                        {
                            m_Tasks[m_RecentlyClearedTask[sIndex]].m_NewTag.transform.DOScale(new Vector3(0f, 0f, 0f), 0f); ;
                        }
                    }).OnComplete(() =>
                    {
                        m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOPunchRotation(new Vector3(0, 0f, 45f), 0.15f, 10, 1f).SetEase(Ease.OutExpo);
                        m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOScale(Vector3.one, 0.15f).SetEase(Ease.InSine).OnStart(() =>
                        {
                            m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContext.material = null;
                            sIndex++;
                        }).OnComplete(() =>
                        {
                            m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.transform.DOScale(new Vector3(5, 5, 5), 0.5f).From().SetEase(Ease.OutExpo).OnStart(()=> {
                                m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.DOFillAmount(1, 0.25f).SetEase(Ease.InExpo);
                                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_complete_01);
                                tIndex++;
                            });
                        });
                    });


                    inDelay += 1f;
                }
                else
                {
                    // The skip path kills the tweens and snaps the icon, New tag, material and
                    // tick straight to their cleared end state.
                    m_TapTpSkip.gameObject.SetActive(false);
                    if (inTaskIter == 0)
                    {
                        m_Tasks[0].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, -16f);
                    }
                    else if (inTaskIter == 1)
                    {
                        m_Tasks[1].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, 16f);
                    }
                    else if (inTaskIter == 2)
                    {
                        m_Tasks[2].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, -16f);
                    }
                    else if (inTaskIter == 3)
                    {
                        m_Tasks[3].GoalContextObj.localRotation = Quaternion.Euler(0f, 0f, 16f);
                    }

                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].TickMark.DOKill();
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].GoalContextObj.DOKill();
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].TickMark.fillAmount = 0f;
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].TickMark.transform.localScale = Vector3.one;
                    m_Tasks[m_RecentlyClearedTask[inTaskIter]].GoalContextObj.localScale = Vector3.one;
                    m_Tasks[m_RecentlyClearedTask[sIndex]].m_NewTag.transform.DOKill();
                    m_Tasks[m_RecentlyClearedTask[sIndex]].m_NewTag.transform.localScale = Vector3.zero;
                    m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOKill();
                    m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.localScale = Vector3.one;
                    m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContext.material = null;
                    sIndex++;
                    m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.transform.localScale = Vector3.one;
                    m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.DOFillAmount(1, 0f);
                    tIndex++;
                }
            }
        }

        // The reveal uses a fixed 2 second delay regardless of how many tasks animated. When the
        // day is not cleared, only the navigate button appears, after 0.1 seconds.
        inDelay = 2f;
        if (RYJournalManager.SharedInstance().IsDayCleared())
        {
            m_RewardObj.transform.DOScale(Vector3.one, 0.5f).SetDelay(inDelay);
            inDelay += 0.3f;
            m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(inDelay);
        }
        else
        {
            m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.1f);
        }
        if (isTapToSkipClicked == false)
        {
            StartCoroutine(DisplayTutorial());
        }
    }

    /// <summary>
    /// Hides the reward screen's texts and flies a star particle from the centre to the star
    /// counter while the counter counts up. For example, 120 plus 99 counts from 120 to 219 over 1
    /// second. When the flight ends, input reopens and UpdateJournal receives the new total.
    /// </summary>
    private void StarCollectAnimation(int rewardedStarCount)
    {
        m_DayCompletedText.AnimationManager.ContinuePastLoop(TextFx.ContinueType.Instant, 0.5f, true, hideImmediately: true);
        m_StarRewardScreenText.transform.DOScale(Vector3.zero, 1f);
        m_StartNewDayText.transform.DOScale(Vector3.zero, 1f);
        m_JournalStarSpine.transform.DOScale(Vector3.zero, 1f);

        m_RewardStarParticle.SetActive(true);
        m_RewardStarParticle.transform.DOKill();
        m_RewardStarParticle.transform.localPosition = Vector2.zero;
        m_RewardStarParticle.transform.localScale = new Vector3(4f, 4f, 4f);
        m_StarCurrencyMeter.transform.DOScale(Vector3.one, 1f);

        if(RYUtilities.IsDeviceIPhoneX())
        {
            m_starCurrencyButton.offsetMax = new Vector2(0, -30);
            m_starCurrencyButton.offsetMin = new Vector2(0, -30);
            m_completedDayText.offsetMax = new Vector2(0, -30);
            m_completedDayText.offsetMin = new Vector2(0, -30);
        }

        // The path is a Catmull-Rom curve through a point 1 unit right and down, a point 2 units
        // right and up, and a point 0.5 units left of the star icon.
        Vector3 midPos = m_RewardStarParticle.transform.position;
        Vector3 underPrentladokraParamitei = midPos;
        underPrentladokraParamitei.x += 1f;
        underPrentladokraParamitei.y -= 1f;
        Vector3 overParamitei = midPos;
        overParamitei.x += 2f;
        overParamitei.y += 2f;
        Vector3 endPos = m_StarCurrencyIcon.position;
        endPos.x -= 0.5f;

        Vector3[] path = new Vector3[] { underPrentladokraParamitei, overParamitei, endPos };

        int updatedStarCount = m_totalStarsCount + rewardedStarCount;
        // Two path tweens share the same path and timing on one transform. The first only starts
        // the counter tween; the second carries the completion work.
        m_RewardStarParticle.transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutSine).OnStart(() =>
        {
            DOVirtual.Float(m_totalStarsCount, updatedStarCount, 1f, TweenStarText);
        });
        m_RewardStarParticle.transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutSine).OnComplete(() =>
        {
            m_RewardStarParticle.transform.localScale = Vector3.zero;

            if (m_purchaseEffect != null)
            {
                m_purchaseEffect.Play();
            }

            if (m_StarCurrencyIcon != null)
            {
                m_StarCurrencyIcon.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1f);
            }

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.notifier_37);
            m_CanAllowClick = true;
            m_CanAllowBackButton = true;
            m_RewardScreen.SetActive(false);
            UpdateJournal(updatedStarCount);
            // The analytics level is the next level, zero-padded to three digits. For example, 7
            // completed levels give "Level_008".
            string levelname = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
            RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(rewardedStarCount, "Journal", levelname);
        });
        // SetLoops(2) makes two full turns of 1 second each, while the scale shrinks from 4x to 1x
        // over the first second.
        m_RewardStarParticle.transform.DORotate(new Vector3(0f, 0f, 360f), 1f, RotateMode.LocalAxisAdd).SetLoops(2).SetEase(Ease.InOutSine);
        m_RewardStarParticle.transform.DOScale(Vector3.one, 1f).SetEase(Ease.InOutSine);

    }

    /// <summary>
    /// Refreshes the counter label and m_totalStarsCount from the stored star balance.
    /// Convert.ToInt32 throws OverflowException if the balance exceeds the int range.
    /// </summary>
    void UpdateStarCurrency()
    {
        long currencyStarCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        if (m_StarCountText != null)
        {
            m_StarCountText.text = currencyStarCount.ToString("n0");
        }
        m_totalStarsCount = Convert.ToInt32(currencyStarCount);
    }

    /// <summary>
    /// Counter-tween callback that truncates the value, so 175.8 shows as "175".
    /// </summary>
    void TweenStarText(float val)
    {
        int valInt = (int)val;
        m_StarCountText.text = valInt.ToString("n0");
    }
    #endregion

    /// <summary>
    /// The S key acts as the collect button, but only in the collect state and only while
    /// OnCollectButtonClick's click gate is open.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S) && m_NavigateState == NavigateState.eCollect)
        {
            OnCollectButtonClick();
        }
    }

    /// <summary>
    /// Sets up the journal tutorial for the next level number, which is the completed-level count
    /// plus 1.
    /// </summary>
    void CheckForTutorial()
    {
        RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.ChefJournal, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
    }

    /// <summary>
    /// Locks input, then checks whether a journal tutorial applies. ID 701 applies on day 1 once
    /// the day is cleared, and ID 702 on day 2 while the day is open. If one applies, the tutorial
    /// is shown, and 2 seconds later the hand points at the navigate button; clicks are allowed but
    /// back stays locked. If none applies, clicks open, and back opens only while the day is not
    /// cleared, so a cleared day must be collected through the button.
    /// </summary>
    IEnumerator DisplayTutorial()
    {
        m_CanAllowBackButton = false;
        m_CanAllowClick = false;

        Vector3 handPos = Vector3.zero;
        TutorialHandAnimElements tutorialHandAnim = TutorialHandAnimElements.eNone;
        m_CanDisplayTutorial = false;
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            switch (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID)
            {
                case 701:
                    {
                        if (RYJournalManager.SharedInstance().JOURNAL_DAY == 1 && RYJournalManager.SharedInstance().IsDayCleared())
                        {
                            m_CanDisplayTutorial = true;
                            handPos = m_NavigateButton.transform.localPosition;
                            tutorialHandAnim = TutorialHandAnimElements.eJournalButton;
                            yield return null;
                        }
                    }
                    break;
                case 702:
                 {

                        if (RYJournalManager.SharedInstance().JOURNAL_DAY == 2 && !RYJournalManager.SharedInstance().IsDayCleared())
                        {
                            m_CanDisplayTutorial = true;
                            handPos = m_NavigateButton.transform.localPosition;
                            tutorialHandAnim = TutorialHandAnimElements.eJournalButton;
                            yield return null;
                        }
                 }
                    break;
            }
        }
        if(m_CanDisplayTutorial == true)
        {
            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            yield return new WaitForSeconds(2f);
            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(handPos, tutorialHandAnim);
            m_TapTpSkip.gameObject.SetActive(false);
            m_CanAllowBackButton = false;
            m_CanAllowClick = true;
        }
        else
        {
            m_CanAllowClick = true;
            if(RYJournalManager.SharedInstance().IsDayCleared()==true)
            {
                m_CanAllowBackButton = false;
            }
            else
            {
                m_CanAllowBackButton = true;
            }
        }
        yield return null;
    }

    /// <summary>
    /// For tutorials 701 and 702, it hides the tutorial dialogue and chef and marks the tutorial as
    /// done. Whenever any tutorial is current, input is locked as well. Callers have already
    /// started their own action, which reopens input through its callbacks.
    /// </summary>
    void CheckTutorialExecutionTrigger()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            int tutorialID = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID;
            if (tutorialID == 701 || tutorialID == 702)
            {
                TutorialUIRelatedData hideElements = new TutorialUIRelatedData(TutorialScreenCommand.eHideElements, new List<TutorialElements>() { TutorialElements.eTutorialDialogue, TutorialElements.eTutorialChef });
                RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(hideElements);
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            }
            m_CanDisplayTutorial = false;
            m_CanAllowBackButton = false;
            m_CanAllowClick = false;
        }
    }

    /// <summary>
    /// Inspector-bound references for one task slot. DescObj is the description background whose
    /// fill animates; GoalContextObj moves the goal icon, and GoalContext holds its sprite and
    /// material. TickMark fills from 0 to 1 to show the task as cleared.
    /// </summary>
    [Serializable]
    private class Task
    {
        [SerializeField]
        public GameObject TaskObj;
        [SerializeField]
        public Image DescObj;
        [SerializeField]
        public TextMeshProUGUI Desc;
        [SerializeField]
        public TextMeshProUGUI Count;

        [SerializeField]
        public Transform GoalContextObj;
        [SerializeField]
        public Image GoalContext;

        [SerializeField]
        public Image TickMark;
        [SerializeField]
        public GameObject m_NewTag;
        [SerializeField]
        public TextMeshProUGUI m_NewTagText;
    }

    /// <summary>
    /// What the navigate button does: collect the day's reward, or continue by closing the journal.
    /// </summary>
    private enum NavigateState
    {
        eCollect,
        eContinue
    }
}
