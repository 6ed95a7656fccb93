/*
 * Builds a scrolling list of achievement cells in the order the server gives, inserts native ad
 * cells at configured positions, and scrolls to the first achievement that is ready to claim.
 * UpdateDetails runs first and records whether the screen was opened from the level map's
 * prepointer flow. The entry animation then loads the ad positions and calls InitializeScreen.
 * IndexHoldDisc maps each row's key to its row number so scroll offsets can be computed. Claim
 * events tween the gold counter and scroll on to the next claimable cell.
 */
using UnityEngine;
using System;
using Almevia.UserInterface;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Almevia;

public class RYUIScreenAchievement : RYUserInterface
{
    public RYFacebookNativeAdScript AdsPrefab;

    public RYAchievementCell m_achievementCellPrefab;
    public Transform m_achievementCellparent;

    [SerializeField]
    Image m_GameCenterImg;
    [SerializeField]
    Sprite m_GameCenterSprite;
    [SerializeField]
    Sprite m_GooglePlaySprite;

    [SerializeField]
    TextMeshProUGUI m_TitleText;

    [SerializeField]
    TextMeshProUGUI m_TitleTextShadow;

    [SerializeField]
    TextMeshProUGUI m_goldBarCount;

    [SerializeField]
    GameObject m_currencyIcon;

    /// <summary>
    /// Gold balance cached as an int, used as the start value of the gold tween when a claim
    /// happens.
    /// </summary>
    int m_totalGoldBarCount;

    [SerializeField]
    ParticleSystem m_purchaseEffect;

    /// <summary>
    /// Running row number shared by ad and achievement cells. InitializeScreen resets it before the
    /// list is built.
    /// </summary>
    int index;
    /// <summary>
    /// Id of the achievement to scroll to. It stays 0 when no claimable cell is found.
    /// </summary>
    int claimAchievementId;
    /// <summary>
    /// Cells that were ready to claim when the list was built, in display order.
    /// </summary>
    List<RYAchievementCell> m_claimAchievementListId;
    /// <summary>
    /// When true, scrolling uses a one-second linear tween instead of the overshooting ease.
    /// </summary>
    bool m_shouldLinearEase;

    /// <summary>
    /// Row key to row number: achievement rows use the numeric id as a string, and ad rows use
    /// "ads_" plus the running ad count.
    /// </summary>
    Dictionary<string, int> IndexHoldDisc = new Dictionary<string, int>();

    /// <summary>
    /// Display positions before which an ad cell may be inserted. Entries are appended on every
    /// entry animation, and lookups use Contains.
    /// </summary>
    List<int> AdsDisplayIndex = new List<int>();

    object m_adDisplayDetails;
    bool AdsRequired;
    /// <summary>
    /// Result of the level-range check. If the range config has fewer than two keys, the loop does
    /// not run and the previous value is kept.
    /// </summary>
    bool islevelSet = false;


    bool m_shoulCallPrepointerCheck = false;

    /// <summary>
    /// Not reset by InitializeScreen. It only keeps ad row keys distinct.
    /// </summary>
    int m_nbativeAdsAddedCount = 0;

    long lastAdOpendDate;

    /// <summary>
    /// Resets the prepointer flag on every call, then sets it only for LevelMap-sourced data whose
    /// extra dictionary holds from_prepointer. For example, a value of "true" or true converts to
    /// true.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        m_shoulCallPrepointerCheck = false;
        if (data != null)
        {
            UserInterfaceCommunicationData passedData = data as UserInterfaceCommunicationData;
            if (passedData.mSourceState == UserInterfaceStates.LevelMap)
            {
                if (passedData.mOtherData != null)
                {
                    Dictionary<string, object> otherData = passedData.mOtherData as Dictionary<string, object>;
                    if (otherData.ContainsKey("from_prepointer"))
                    {
                        m_shoulCallPrepointerCheck = Convert.ToBoolean(otherData["from_prepointer"]);
                    }
                }
            }
        }

        base.UpdateDetails(data);   
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Read before InitializeScreen because CreateAchivemenetCells checks these positions.
        // Config entries arrive as objects and are converted to int.
        List<object> indexes = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eCellNoTOdisplayNativeAdsInAchievementsScreen) as List<object>;

        if (indexes != null)
        {
            for (int i = 0; i < indexes.Count; i++)
            {
                AdsDisplayIndex.Add(System.Convert.ToInt32(indexes[i]));
            }
        }

        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    void OnEnable()
    {
        // Removing the handler before adding it keeps repeated enables from subscribing it twice.
        GameEventManager.Instance.EventAchievementClaimed -= EventAchievementClaimed;
        GameEventManager.Instance.EventAchievementClaimed += EventAchievementClaimed;
    }

    void OnDisable()
    {
        GameEventManager.Instance.EventAchievementClaimed -= EventAchievementClaimed;
    }

    /// <summary>
    /// Clears the per-build state, then creates one cell per achievement the server knows, sorted
    /// by the server's order value. After that it picks the first claimable cell and scrolls to it.
    /// </summary>
    void InitializeScreen()
    {
        print("trace--RYUIScreeAchievement--InitializeScreen");
        MyAdvertisementManager.OnShowBannerAds(false);
        RYLocalizationManager.SharedInstance().SetTextMat(m_TitleText, FontMatType.eTitleMat);
        m_GameCenterImg.sprite = m_GooglePlaySprite;
        m_TitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("achievement_title");
        m_TitleTextShadow.text = RYLocalizationManager.SharedInstance().getLocalizedString("achievement_title");
        claimAchievementId = 0;
        m_claimAchievementListId = new List<RYAchievementCell>();
        m_shouldLinearEase = false;
        index = 0;
        IndexHoldDisc.Clear();
        Dictionary<int, AchievementId> achievementTitles = new Dictionary<int, AchievementId>();
        foreach (AchievementId achievementId in Enum.GetValues(typeof(AchievementId)))
        {
            if (RYAchievementDetailManager.SharedInstance().IskeyInServer((int)achievementId))
            {
                // Keyed by the server order value, so two achievements with the same order value
                // leave only the later enum value in the list.
                achievementTitles[Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerData((int)achievementId, AchivementParam.eAchivementOrder))] = achievementId;
            }
        }
        if (achievementTitles != null && achievementTitles.Count > 0)
        {
            // Cells get their 0-based position in the sorted order, not the order value itself.
            // For example, order values 5, 2 and 9 give positions 0, 1 and 2 for 2, 5 and 9.
            List<int> achievementOrder = new List<int>(achievementTitles.Keys);
            achievementOrder.Sort();
            int count = achievementOrder.Count;
            for (int i = 0; i < count; i++)
            {
                CreateAchivemenetCells(achievementTitles[achievementOrder[i]], i);
            }
        }
        if (m_claimAchievementListId.Count > 0)
        {
            claimAchievementId = (int)m_claimAchievementListId[0].ACHIEVEMENT_ID;
        }
        CheckForAutoScroll(false);
    }
    void CheckForAutoScroll(bool isAfterClaim)
    {
        float value = GetScorllBarValue(claimAchievementId);
        if (value > 0)
        {
            AnimateScrollBar(value, 2f, isAfterClaim);
        }
    }

    /// <summary>
    /// Adds one achievement row, first adding an ad row before it when this position is configured
    /// and every ad condition holds. Both rows consume a row number.
    /// </summary>
    private void CreateAchivemenetCells(AchievementId achievementId, int diplayIndex)
    {
        if (AdsDisplayIndex.Contains(diplayIndex))
        {
            // The range config maps level numbers, written as strings, to booleans. Consecutive
            // keys form inclusive ranges, and a range is active when its start key's value is
            // true.
            object adsDispayInLevelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForNativeAdsInAchievementsScreen);
            Dictionary<string, object> displayRange = new Dictionary<string, object>();

            List<string> Levels = new List<string>();

            if (adsDispayInLevelRange != null)
            {
                displayRange = adsDispayInLevelRange as Dictionary<string, object>;
                if (displayRange != null)
                {
                    Levels = new List<string>(displayRange.Keys);
                }
            }
            for (int i = 0; i < Levels.Count - 1; i++)
            {
                int LevelStart = System.Convert.ToInt32((Levels[i]));
                int LevelEnd = System.Convert.ToInt32((Levels[i + 1]));

                // The current level is completed levels + 1. For example, with keys "1"(true) and
                // "20", a player with 9 completed levels is at level 10, which falls in 1..20, so
                // the check passes.
                if (((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= LevelStart && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= LevelEnd) && System.Convert.ToBoolean(displayRange[Levels[i]]) == true)
                {
                    islevelSet = true;
                    break;
                }
                else
                {
                    islevelSet = false;
                }
            }
            m_adDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eNativeAdsRequiredInAchievementsScreen);

            // A missing config value means ads are not required.
            AdsRequired = (m_adDisplayDetails != null) ? System.Convert.ToBoolean(m_adDisplayDetails) : false;
            if ((RYNativeAdsManager.SharedInstance().isNativeAdsAvailable(AdsDisplayArea.eNativeAdsOnAchievementScreen) && AdsRequired) && islevelSet)
            {
                int nativeAdsIndex = RYNativeAdsManager.SharedInstance().GetNativeAdsIndex(AdsDisplayArea.eNativeAdsOnAchievementScreen);

                RYNativeAdsLoadandCache nativeAdsObject = RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(nativeAdsIndex,AdsDisplayArea.eNativeAdsOnAchievementScreen);

                var Ads = Instantiate(AdsPrefab);
                Ads.InitilizeCell(nativeAdsObject);
                // Scale is reset after parenting because SetParent keeps the world scale by
                // default.
                Ads.transform.SetParent(m_achievementCellparent);
                Ads.transform.localScale = Vector3.one;
                m_nbativeAdsAddedCount++;
                IndexHoldDisc.Add(("ads_" + m_nbativeAdsAddedCount), index);
                index++;

            }
        }

        RYAchievementCell achievementCell = Instantiate(m_achievementCellPrefab);
        achievementCell.InitializeCell(achievementId);
        achievementCell.transform.SetParent(m_achievementCellparent);
        achievementCell.transform.localScale = Vector3.one;
        // Claimable cells are collected in display order, so index 0 is the topmost claimable
        // achievement.
        if (achievementCell.IsReadyForClaim())
        {
            if (m_claimAchievementListId == null)
            {
                m_claimAchievementListId = new List<RYAchievementCell>();
            }
            m_claimAchievementListId.Add(achievementCell);
        }
        UpdateGoldCurrency();
        // The key format must match the lookup in GetScorllBarValue. Add throws if the key already
        // exists.
        IndexHoldDisc.Add(((int)achievementId).ToString(), index);
        index++;
    }

    /// <summary>
    /// Returns true when no show time is stored, or when strictly more than the given number of
    /// minutes have passed since it. The stored value is a DateTime.ToBinary number kept as a
    /// string. Example: a show 45 minutes ago with a 30-minute gap gives true, and exactly 30
    /// minutes gives false.
    /// </summary>
    bool CheckForTimeGapBetweenAds(int timeDurationBetweenAds)
    {
        bool showAd = false;
        if (!PlayerPrefs.HasKey("Ads_LastShownTimeFor_NativeAdsInAchievementScreen"))
        {
            showAd = true;
        }
        else
        {
            lastAdOpendDate = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTimeFor_NativeAdsInAchievementScreen"));
            DateTime lastAdOpenDateTime = DateTime.FromBinary(lastAdOpendDate);
            TimeSpan timeDiffBetweenNow = DateTime.Now.Subtract(lastAdOpenDateTime);

            if (timeDiffBetweenNow.TotalMinutes > timeDurationBetweenAds)
            {
                showAd = true;
            }
        }
        return showAd;
    }


    /// <summary>
    /// Turns a row's number into a scroll offset of 235 units per row, starting one row above the
    /// target. Example with 10 rows (count 9): row 3 gives 2*235 = 470. Row 8 exceeds the last four
    /// rows, so it is clamped to 5*235 + 30 = 1205 and switches to linear easing. An unknown id
    /// returns 0.
    /// </summary>
    float GetScorllBarValue(int achievementId)
    {
        float finalValue = 0;
        int diff = 0;
        string achId = achievementId.ToString();
        if (IndexHoldDisc.ContainsKey(achId))
        {
            int position = IndexHoldDisc[achievementId.ToString()];
            int count = IndexHoldDisc.Count - 1;
            position--;
            position = position <= 0 ? 0 : position;
            if (position + 4 > count)
            {
                // With fewer than five rows this position goes negative, so the result is at most
                // 0 and CheckForAutoScroll does not scroll.
                position = count - 4;
                diff = 30;
                m_shouldLinearEase = true;
            }
            finalValue = position * 235;
        }
        return (finalValue + diff);
    }
    /// <summary>
    /// Tweens the list's offset from its baseline Y. On entry, the tween starts 1000 short of the
    /// target, or at 0 when that start would be 1000 or less: 2350 starts at 1350, and 1500 starts
    /// at 0. After a claim, it starts from the current offset and is always linear.
    /// </summary>
    void AnimateScrollBar(float endValue, float inTime, bool isAfterClaim)
    {
        float startValue;
        if (isAfterClaim)
        {
            // This is computed before the baseline is captured, so a baseline still at 0 makes the
            // start the raw local Y.
            startValue = m_achievementCellparent.localPosition.y - m_initialParentPosY;
            m_shouldLinearEase = true;
            if (m_initialParentPosY == 0)
            {
                pos = m_achievementCellparent.localPosition;
                m_initialParentPosY = pos.y;
            }
        }
        else
        {
            startValue = endValue - 1000;
            startValue = startValue <= 1000 ? 0 : startValue;
            pos = m_achievementCellparent.localPosition;
            m_initialParentPosY = pos.y;
        }
        if (m_shouldLinearEase)
        {
            DOTween.To(UpdateScrollBar, startValue, endValue, 1f).SetEase(Ease.Linear);
        }
        else
        {
            DOTween.To(UpdateScrollBar, startValue, endValue, inTime).SetEase(Ease.OutBack);
        }
    }

    Vector3 pos;
    /// <summary>
    /// Parent local Y recorded before auto-scrolling. UpdateScrollBar places the list at this value
    /// plus the tweened offset.
    /// </summary>
    float m_initialParentPosY = 0;
    void UpdateScrollBar(float value)
    {
        pos = m_achievementCellparent.localPosition;
        pos.y = m_initialParentPosY + value;
        m_achievementCellparent.localPosition = pos;
    }

    void UpdateGoldCurrency()
    {
        long goldBars = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        if (m_goldBarCount != null)
        {
            // "n0" adds digit grouping in the current culture. Convert.ToInt32 below throws
            // OverflowException for balances above the int range.
            m_goldBarCount.text = goldBars.ToString("n0");
        }
        m_totalGoldBarCount = Convert.ToInt32(goldBars);
    }

    /// <summary>
    /// Shows unformatted numbers during the tween. UpdateGoldCurrency restores the grouped text
    /// when the tween completes.
    /// </summary>
    void TweenGoldText(float val)
    {
        int value = (int)val;
        m_goldBarCount.text = value.ToString();
    }

    /// <summary>
    /// Counts the gold up from the cached value to the new balance, then scrolls to the first cell
    /// from the build-time list that is still claimable. With none left, the target id becomes 0.
    /// </summary>
    void EventAchievementClaimed(int id)
    {
        if (m_purchaseEffect != null)
            m_purchaseEffect.Play();
        if (m_currencyIcon != null)
        {
            m_currencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1, 10, 1);
        }

        DOVirtual.Float(m_totalGoldBarCount, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), 1f, TweenGoldText).OnComplete(UpdateGoldCurrency);
        claimAchievementId = 0;
        for (int i = 0; i < m_claimAchievementListId.Count; i++) 
        {
            if (m_claimAchievementListId[i].IsReadyForClaim()) 
            {
                claimAchievementId = (int)m_claimAchievementListId[i].ACHIEVEMENT_ID;
                break;
            }
        }
        CheckForAutoScroll(true);
    }

    #region button handlers

    public override void OnBackButtonClick()
    {
        print("trace--成就界面--OnBackButtonClick");
        MyAdvertisementManager.OnHideBannerAds();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        // Exceptions from the level map lookup are swallowed, leaving level null so the prepointer
        // checks are skipped.
        if (m_shoulCallPrepointerCheck)
        {
            RYLevelMapScreen level = null;
            try
            {
                level = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
            }
            catch
            {
            }
            if (level != null)
            {
                level.PrePointerChecks();
            }
        }
        // The close callback data is set before the base close runs.
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral));
        base.OnBackButtonClick();
    }

    public void OnClickGameCenterButton()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        RYGameCenterManager.SharedInstance().ShowAchievementUI();
    }

    #endregion
}
