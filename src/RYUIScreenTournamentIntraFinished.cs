/*
 * Shows the results screen at the end of an intra-crew tournament. On entry it localizes every
 * label, reads the sorted crew leaderboard from the tournament manager and picks one of four panel
 * setups. It checks whether the crew reached its target, whether the player holds a reward, and
 * whether that reward can still be claimed or was already claimed. Pressing claim sends a request
 * to the server; on an OK answer the rewards are credited locally, analytics are logged and a
 * gift-box reveal runs (ClaimEffects, then AnimateGiftBox). The tap-to-claim button then closes
 * the overlay, flying gold bars into the counter when the first reward is gold. canClaim,
 * rewardList, m_currentPlayerRank and SortedList are filled during entry setup and read by the
 * claim and reveal methods, so entry setup has to run before any claim.
 */
using DG.Tweening;
using ZaldaLia.ClanSystem;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller whose entry, claim and reveal steps share the private state fields below; the
/// public OnClick methods are meant to be bound to UI buttons.
/// </summary>
public class RYUIScreenTournamentIntraFinished : RYUserInterface
{
    /// <summary>
    /// Gold counter block, shown during the reveal only when the first reward is gold.
    /// </summary>
    [SerializeField] private GameObject m_GoldBarObj;
    /// <summary>
    /// Spine shown instead of the gift sprite when the first reward is gold.
    /// </summary>
    [SerializeField] RYSpineLevelMapGiftBoxUI m_goldSpine;
    /// <summary>
    /// Gift box shown on the winning panels; its animation reflects whether a claim is still open.
    /// </summary>
    [SerializeField] RYSpineLevelMapGiftBoxUI m_claimSpine;
    /// <summary>
    /// Spine shown next to the progress bar when the crew missed its target.
    /// </summary>
    [SerializeField] RYSpineLevelMapGiftBoxUI m_progressSpine;
    [SerializeField] Image m_bgImage;
    [SerializeField] ParticleSystem confitti;
    [SerializeField] TextMeshProUGUI m_TournamentGiftHeaderText;
    [SerializeField] TextMeshProUGUI m_TapToClaimText;
    [SerializeField] Button m_TapToClaimButton;
    [SerializeField] TextMeshProUGUI m_GoldRewardCount;
    [SerializeField] TextMeshProUGUI m_GoldRewardCount_1;
    [SerializeField] TextMeshProUGUI m_goldBarCount;
    [SerializeField] TextMeshProUGUI m_rewardCountMainPanel;
    [SerializeField] Image m_rewardImageMainPanel;
    [SerializeField] private GameObject m_currencyIcon;
    [SerializeField] private ParticleSystem m_purchaseEffect;
    [SerializeField] private GameObject m_parentObj;
    [SerializeField] private GameObject m_RewardScreen;
    [SerializeField] private Image m_GiftItem;
    [SerializeField] private GameObject m_GiftItemPosition;
    [SerializeField] private GameObject m_GiftItemPosition_1;
    /// <summary>
    /// OnClickTapToSkip indexes entries 0 to 9 here and 1 to 9 in m_GoldBarPos, so both lists need
    /// at least ten elements.
    /// </summary>
    [SerializeField] private List<GameObject> m_GoldBar;
    [SerializeField] private List<GameObject> m_GoldBarPos;
    /// <summary>
    /// Common target that all flying gold bars converge on, near the gold counter.
    /// </summary>
    [SerializeField] private GameObject m_GoldBarPosition;
    [SerializeField] RYSpineLevelMapGiftBoxUI m_rewardOpenSpineSE;
    [SerializeField] private GameObject m_GiftPos;
    [SerializeField] TextMeshProUGUI m_titleText;
    [SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_descText;
    [SerializeField] TextMeshProUGUI m_WinStatusText;
    [SerializeField] TextMeshProUGUI m_WinDescText;
    [SerializeField] TextMeshProUGUI m_timerText;
    [SerializeField] TextMeshProUGUI m_claimText;
    /// <summary>
    /// The first three sprites are the badges for ranks 1 to 3; the last sprite is reused for every
    /// lower rank.
    /// </summary>
    [SerializeField] List<UnityEngine.Sprite> m_badgeSprites = new List<Sprite>();
    /// <summary>
    /// Row template; it is cloned once per leaderboard entry and never destroyed when rows are
    /// cleared.
    /// </summary>
    [SerializeField] RYUIScreenTournamentPlayerPreafb m_playerPrefab;
    [SerializeField] GameObject m_nonParticpantspanel;
    [SerializeField] Transform m_scrollParent;
    [SerializeField] GameObject m_beforeClaimPanel;
    [SerializeField] GameObject m_afterClaimWonPanel;
    [SerializeField] GameObject m_afteClaimLostPanel;
    [SerializeField] Transform m_progressBarChildImage;
    [SerializeField] GameObject m_loadingObj;
    /// <summary>
    /// Indexed 0 to 7 by GetRewardSpriteForType, so it needs at least eight sprites in that order.
    /// </summary>
    [SerializeField] Sprite[] m_rewardSprites;
    [SerializeField] RYSpineParticleSystem[] m_particleSystemSpine;
    [SerializeField] TextMeshProUGUI m_flyerText;
    [SerializeField] GameObject mYouWinPanel;
    [SerializeField] GameObject mNoNetworkPanel;
    [SerializeField] TextMeshProUGUI mNoNetworkText;

    /// <summary>
    /// Set to true only when a reward exists, is unclaimed and the manager still allows claiming;
    /// cleared after a successful claim, so the same button then acts as Continue.
    /// </summary>
    private bool canClaim = false;
    /// <summary>
    /// 1-based position of the player in SortedList; stays 0 when the target was missed or the
    /// player is not in the list.
    /// </summary>
    private int m_currentPlayerRank = 0;
    /// <summary>
    /// Gold balance captured just before rewards are credited; it is the starting value of the gold
    /// counter animation.
    /// </summary>
    private long m_oldBalance = 0;
    private List<GeneralLeaderboard> SortedList = new List<GeneralLeaderboard>();
    /// <summary>
    /// Null when the target was missed, when the player is not in the leaderboard, or when the
    /// config returns null.
    /// </summary>
    Almevia.TournamentReward[] rewardList;
    private bool m_playerHasParticipated;
    private int m_templateID;
    /// <summary>
    /// True while a flyer message is animating; AnimateFlyerText ignores new messages until the
    /// fade completes.
    /// </summary>
    private bool m_tweenPlaying = false;
    /// <summary>
    /// Starts true and is cleared on the first tap, so taps during the reveal-closing animation do
    /// nothing.
    /// </summary>
    private bool TapToClaimTapped = true;

    private void OnDisable()
    {
        // Pairs with the subscription made on entry, so a hidden screen no longer toggles its
        // network panels.
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
    }
    public override void OnDialogueEntryAnimationStarted()
    {
        // Removing the handler first keeps it from being attached twice when the screen is opened
        // again; removing a handler that is not attached does nothing.
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        RYServerInterface.SharedInstance().OnNetworkNotifier += NetworkConnectionStatus;
        m_RewardScreen.SetActive(false);
        // Sets the flyer text's alpha to 0 so no leftover message shows on entry.
        ColorTweenUpdate(0);
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = true;
        confitti.gameObject.SetActive(false);
        confitti.Stop();
        m_claimSpine.gameObject.SetActive(false);
        m_bgImage.gameObject.SetActive(false);
        m_claimSpine.AssignGiftLevelMapProperties();
        m_claimSpine.ChangeSkin("yellow");
        m_progressSpine.gameObject.SetActive(false);
        m_progressSpine.AssignGiftLevelMapProperties();
        m_progressSpine.ChangeSkin("yellow");
        m_rewardOpenSpineSE.AssignGiftLevelMapProperties();
        m_rewardOpenSpineSE.ChangeSkin("yellow");
        m_rewardOpenSpineSE.PlaySpineAnimation("Idle2");
        m_TournamentGiftHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("generic_congrats");
        m_TapToClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_claim_reward");
        // Stays disabled until the reveal tween in AnimateGiftBox finishes, so the overlay cannot
        // be closed mid-reveal.
        m_TapToClaimButton.interactable = false;
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
        mNoNetworkText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
        m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_youwin");
        m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_win_status");
        m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_claim");
        m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_collect_rewards_later");
        m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
        // The template ID and the sorted list must be set before InitializeIntraFinished, which
        // reads both.
        m_templateID = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.TournamentTemplateID;
        SortedList = RYTournamentManagerIntra.SharedInstance().GetSortedIntraCrewLeaderboard(RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.PLAYER_INFO);
        InitializeIntraFinished();
        ShowStarEffect();
        base.OnDialogueEntryAnimationStarted();
    }

    private void ShowStarEffect()
    {
        // Turning each object off and on again restarts the star effect from the start on every
        // entry.
        for (int i = 0; i < m_particleSystemSpine.Length; i++)
        {
            m_particleSystemSpine[i].gameObject.SetActive(false);
            m_particleSystemSpine[i].gameObject.SetActive(true);
            m_particleSystemSpine[i].AssignParticleSystemProperties();
            m_particleSystemSpine[i].PlaySpineAnimation("star_02", true);
        }
    }


    public override void OnDialogueExitAnimationCompleted()
    {
        // Clears the flag that was set on entry, once the screen has fully left.
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = false;
        base.OnDialogueExitAnimationCompleted();
    }
    /// <summary>
    /// Swaps the claim label for a spinning loader while a request is pending. DOKill stops any
    /// earlier rotation, so repeated calls do not stack loops. The loader then spins -360 degrees
    /// relative per second, looping forever until it is disabled again.
    /// </summary>
    void EnableLoading(bool enable)
    {
        m_loadingObj.SetActive(enable);
        m_claimText.gameObject.SetActive(!enable);
        m_loadingObj.transform.DOKill();
        if (enable)
            m_loadingObj.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
    }
    public void OnClickBackButton()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        OnBackButtonClick();
    }
    /// <summary>
    /// While a claim is open this sends the claim request; otherwise the same button only closes
    /// the screen.
    /// </summary>
    public void OnClickClaimButton()
    {
        if (canClaim)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            EnableLoading(true);
            RYTournamentManagerIntra.SharedInstance().ClaimReward((status, response) =>
            {
                EnableLoading(false);
                // Only a transport success with a server OK status counts as claimed; canClaim is
                // cleared so a second press just closes the screen.
                if (status == RequestStatus.eSuccess && response.Status == ServerStatusCode.eOk)
                {
                    canClaim = false;
                    m_beforeClaimPanel.SetActive(false);
                    m_afterClaimWonPanel.SetActive(true);
                    m_afteClaimLostPanel.SetActive(false);
                    m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
                    m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_challenge_complete");
                    m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_you_claimed_reward");
                    // Rank is found again from the list, defaulting to 1 if the player ID is
                    // absent; a player at index 2 shows as position 3.
                    int l_temPlayerRank = 1;
                    for (int l_templbIndex = 0; l_templbIndex < SortedList.Count; l_templbIndex++)
                    {
                        if (SortedList[l_templbIndex].ID == ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID)
                        {
                            l_temPlayerRank = l_templbIndex + 1;
                            break;
                        }
                    }
                    m_descText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_your_position"), l_temPlayerRank);
                    // Read before CreditRewards adds the gold, so the counter animation starts at
                    // the old balance.
                    m_oldBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                    if (rewardList != null)
                    {
                        CreditRewards();
                        // Analytics report only the first reward together with the rank worked out
                        // during entry setup.
                        RYAnalyticsEventManager.SharedInstance().IntraTournamentForClaimReward(rewardList[0].RewardType, rewardList[0].Count, m_currentPlayerRank);
                    }
                    // Opens the reward overlay and starts the gift-box reveal sequence.
                    ClaimEffects();
                }
                else if (status == RequestStatus.eSuccess && response.Status == ServerStatusCode.eError)
                {
                    // The server answered with an error, so a flyer message is shown and canClaim
                    // stays true, which lets the player press again.
                    AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("tour_buffertime_expired"));
                }
                else if (status == RequestStatus.eFailed)
                {
                    // Transport failure: same handling as a server error, but with the no-network
                    // message.
                    AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc"));
                }
            });

        }
        else
            OnBackButtonClick();
    }
    /// <summary>
    /// Resets the claim state, then compares the crew's score with its target. For example, Score
    /// 120 with Target 100 takes the winning path, while Score 80 goes to InitializeGoalIncomplete.
    /// The player list is rebuilt in both cases.
    /// </summary>
    public void InitializeIntraFinished()
    {
        canClaim = false;
        m_currentPlayerRank = 0;
        rewardList = null;
        if (RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Score >= RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target)
        {
            // Scans for the current player's entry. If the ID is absent, no panel is chosen in
            // this branch and rewardList stays null.
            for (int i = SortedList.Count, index = 0; index < i; index++)
            {
                if (string.Equals(ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID, SortedList[index].ID))
                {
                    m_bgImage.gameObject.SetActive(true);
                    m_WinDescText.color = new Color32(105, 76, 154, 255);
                    // A player with score 0 counts as a non-participant, which is passed to the
                    // reward lookup and can change the reward returned.
                    m_playerHasParticipated = SortedList[index].Score > 0;
                    // Gives the same 1-based position as index + 1 for the first matching entry.
                    for (int l_templbIndex = 0; l_templbIndex < SortedList.Count; l_templbIndex++)
                    {
                        if (SortedList[l_templbIndex].ID == ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID)
                        {
                            m_currentPlayerRank = l_templbIndex + 1;
                            break;
                        }
                    }
                    var l_PlayerRank = RYTournamentManagerIntra.SharedInstance().GetRankById(ZaldaLia.ClanSystem.ClanManager.Instance.PlayerID, SortedList);
                    rewardList = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(l_PlayerRank, RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.TournamentTemplateID, m_playerHasParticipated);
                    // The main panel previews only the first reward's count and sprite.
                    if (rewardList != null && rewardList.Length > 0)
                    {
                        m_rewardCountMainPanel.text = rewardList[0].Count.ToString();
                        m_rewardImageMainPanel.sprite = GetRewardSpriteForType(rewardList[0].RewardType);
                    }
                    // Claimable: a reward exists, the server has not marked it claimed, and the
                    // manager reports the claim window for this template as open.
                    if (rewardList != null && SortedList[index].RewardClaimed == false && RYTournamentManagerIntra.SharedInstance().CanClaimReward(m_templateID))
                    {
                        m_beforeClaimPanel.SetActive(true);
                        m_afterClaimWonPanel.SetActive(false);
                        m_afteClaimLostPanel.SetActive(false);
                        canClaim = true;
                        m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_claim");
                        m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_youwin");
                        m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_win_status");
                        m_descText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_your_position"), m_currentPlayerRank);
                        m_claimSpine.gameObject.SetActive(true);
                        m_claimSpine.PlaySpineAnimation("Target Achieved_Ready to Open");
                    }
                    else if (rewardList == null || RYTournamentManagerIntra.SharedInstance().CanClaimReward(m_templateID) == false)
                    {
                        m_beforeClaimPanel.SetActive(true);
                        m_afterClaimWonPanel.SetActive(false);
                        m_afteClaimLostPanel.SetActive(false);
                        m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
                        m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_challenge_complete");
                        m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_your_crew_completed");
                        m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_participate_next");
                        m_claimSpine.gameObject.SetActive(true);
                        m_claimSpine.PlaySpineAnimation("Idle2");
                    }
                    else
                    {
                        m_beforeClaimPanel.SetActive(false);
                        m_afterClaimWonPanel.SetActive(true);
                        m_afteClaimLostPanel.SetActive(false);
                        m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
                        m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_challenge_complete");
                        m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_you_claimed_reward");
                        var l_temp = new IntraTournamentInfo();
                        l_temp = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO;
                        m_descText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_your_position"), m_currentPlayerRank);

                    }
                    // Stops after the player's own entry has been handled.
                    break;
                }
            }
        }
        else
        {
            InitializeGoalIncomplete();
        }
        InitializePlayersList();
    }

    /// <summary>
    /// Shows the lost panel and fills the progress bar by scaling its child image on x by Score /
    /// Target. Multiplying by 1f forces floating-point division; for example, Score 45 and Target
    /// 60 give a scale of 0.75.
    /// </summary>
    public void InitializeGoalIncomplete()
    {
        m_afteClaimLostPanel.SetActive(true);
        m_beforeClaimPanel.SetActive(false);
        m_afterClaimWonPanel.SetActive(false);
        m_bgImage.gameObject.SetActive(false);
        m_progressSpine.gameObject.SetActive(true);
        m_progressSpine.PlaySpineAnimation("Idle2");
        m_WinStatusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_timesup");
        m_WinDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_challenge_over");
        m_WinDescText.color = new Color32(255, 221, 97, 255);
        m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_seeyou_nexttimne");
        m_claimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
        var l_Score = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Score;
        var l_Target = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target;
        float value = l_Score / (l_Target * 1f);
        m_progressBarChildImage.localScale = new Vector3(value, 1, 1);
    }

    /// <summary>
    /// Rebuilds the leaderboard rows from SortedList. Unity's Destroy takes effect at the end of
    /// the frame, so removing old rows while iterating the parent's children does not disturb the
    /// loop.
    /// </summary>
    public void InitializePlayersList()
    {
        int i = SortedList.Count;
        RYUIScreenTournamentPlayerPreafb l_player;
        Sprite l_badgeSprite = null;
        foreach (Transform child in m_scrollParent)
        {
            RYUIScreenTournamentPlayerPreafb oldRow = child.GetComponent<RYUIScreenTournamentPlayerPreafb>();
            // Skips the template itself in case it sits under the scroll parent, so it survives
            // for cloning.
            if (oldRow != null && oldRow != m_playerPrefab)
            {
                Destroy(child.gameObject);
            }
        }
        for (int index = 0; index < i; index++)
        {
            // Indexes 0 to 2 get their own badge, so m_badgeSprites needs three entries once the
            // list has three or more players; lower ranks share the last sprite.
            if (index < 3)
            {
                l_badgeSprite = m_badgeSprites[index];
            }
            else
            {
                l_badgeSprite = m_badgeSprites[m_badgeSprites.Count - 1];
            }
            l_player = Instantiate<RYUIScreenTournamentPlayerPreafb>(m_playerPrefab, m_scrollParent);
            // Rows are named playerPrefab1, playerPrefab2 and so on, by 1-based position.
            l_player.name = string.Format("playerPrefab{0}", index + 1);
            // A row is still cloned for an ID the clan manager does not know, but it is left
            // without InitializeMember or SetActive(true).
            if (ZaldaLia.ClanSystem.ClanManager.Instance.GetMemberInfoById(SortedList[index].ID) == null)
            {
                continue;
            }
            l_player.InitializeMember(SortedList[index].ID, SortedList[index].Name, SortedList[index].Score, index + 1, l_badgeSprite);
            l_player.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps a reward type to its slot in m_rewardSprites, for example eGold to index 5. Picker
    /// types, and any type not listed, use index 0.
    /// </summary>
    Sprite GetRewardSpriteForType(AppleWatchRewardType rewardType)
    {
        var _index = 0;
        switch (rewardType)
        {
            case AppleWatchRewardType.ePicker:
            case AppleWatchRewardType.ePickerLast:
                _index = 0;
                break;
            case AppleWatchRewardType.eColorBomb:
                _index = 1;
                break;
            case AppleWatchRewardType.eSwaper:
                _index = 2;
                break;
            case AppleWatchRewardType.eHeart:
                _index = 3;
                break;
            case AppleWatchRewardType.eUnlimitedHeart:
                _index = 4;
                break;
            case AppleWatchRewardType.eGold:
                _index = 5;
                break;
            case AppleWatchRewardType.eStars:
                _index = 6;
                break;
            case AppleWatchRewardType.eMagicWand:
                _index = 7;
                break;
            default:
                break;
        }
        return m_rewardSprites[_index];
    }

    /// <summary>
    /// Adds each reward to the local user data. Boosters are raised on the stored count, gold and
    /// stars on the balance, hearts are added as inbox items, and unlimited hearts go to the lives
    /// manager. Booster amounts are also collected into one dictionary for a single analytics
    /// event. Dictionary.Add throws if two rewards map to the same booster, for example ePicker
    /// together with ePickerLast.
    /// </summary>
    void CreditRewards()
    {
        Dictionary<VirtualPurchaseItems, int> source = new Dictionary<VirtualPurchaseItems, int>();
        for (int index = 0; index < rewardList.Length; ++index)
        {
            switch (rewardList[index].RewardType)
            {
                case AppleWatchRewardType.eColorBomb:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + rewardList[index].Count);
                    source.Add(VirtualPurchaseItems.eColorBomb, rewardList[index].Count);
                    continue;
                case AppleWatchRewardType.ePicker:
                case AppleWatchRewardType.ePickerLast:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + rewardList[index].Count);
                    source.Add(VirtualPurchaseItems.eSmasher, rewardList[index].Count);
                    continue;
                case AppleWatchRewardType.eSwaper:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + rewardList[index].Count);
                    source.Add(VirtualPurchaseItems.eSwapper, rewardList[index].Count);
                    continue;
                case AppleWatchRewardType.eHeart:
                    RYUserConfigManager.SharedInstance().AddInboxItemToList(rewardList[index].Count, NewInboxItemSourceEnum.eTournamentReward, NewInboxItemType.eHearts);
                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(rewardList[index].Count, "tournament_reward");
                    continue;
                case AppleWatchRewardType.eUnlimitedHeart:
                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(rewardList[index].Count);
                    continue;
                case AppleWatchRewardType.eGold:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + rewardList[index].Count);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(rewardList[index].Count, "tournament_reward");
                    continue;
                case AppleWatchRewardType.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + rewardList[index].Count);
                    // The level label uses the number of completed levels plus one, zero-padded to
                    // three digits; 41 entries in LevelProgress give Level_042.
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(rewardList[index].Count, "tournament_reward", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
                    continue;
                case AppleWatchRewardType.eMagicWand:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand) + rewardList[index].Count);
                    source.Add(VirtualPurchaseItems.eMagicWand, rewardList[index].Count);
                    continue;
                default:
                    continue;
            }
        }
        // The booster analytics event is sent only when at least one booster was granted.
        if (source.Count <= 0)
            return;
        RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", source);
    }

    /// <summary>
    /// Closes the reveal overlay on the first tap. A non-gold gift shrinks to nothing over 0.5s and
    /// then restores the main panel. For gold, the spine and gift are hidden at once, bar 0 is
    /// hidden, and bars 1 to 9 spread to their slots. When bar 9 arrives, the currency icon punches
    /// and the bars fly in pairs onto the counter, with start delays stepping from 0.2s to 0.6s.
    /// </summary>
    public void OnClickTapToSkip()
    {
        if (TapToClaimTapped)
        {
            TapToClaimTapped = false;
            if (rewardList[0].RewardType != AppleWatchRewardType.eGold)
            {
                m_GiftItem.gameObject.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    m_parentObj.SetActive(true);
                    m_RewardScreen.SetActive(false);
                });
            }
            else
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                // A zero-duration scale tween hides the spine and gift item at once.
                m_goldSpine.gameObject.transform.DOScale(Vector3.zero, 0f).SetEase(Ease.OutExpo);
                m_GiftItem.gameObject.transform.DOScale(Vector3.zero, 0f).SetEase(Ease.OutExpo);
                for (int i = 0; i < m_GoldBar.Count; i++)
                {
                    m_GoldBar[i].SetActive(true);
                }
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
                m_GoldBar[1].transform.DOMove(m_GoldBarPos[1].transform.position, 1).SetEase(Ease.OutExpo); ;
                m_GoldBar[2].transform.DOMove(m_GoldBarPos[2].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[3].transform.DOMove(m_GoldBarPos[3].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[4].transform.DOMove(m_GoldBarPos[4].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[5].transform.DOMove(m_GoldBarPos[5].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[6].transform.DOMove(m_GoldBarPos[6].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[7].transform.DOMove(m_GoldBarPos[7].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[8].transform.DOMove(m_GoldBarPos[8].transform.position, 1).SetEase(Ease.OutExpo);
                m_GoldBar[0].SetActive(false);
                m_GoldBar[9].transform.DOMove(m_GoldBarPos[9].transform.position, 1).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    if (m_currencyIcon != null)
                    {
                        m_currencyIcon.transform.DOPunchScale(new Vector3(.3f, .3f, .3f), 1f, 10, 1);
                    }
                    // Each bar plays a collect sound as its delayed move actually begins, so the
                    // sounds follow the stagger.
                    m_GoldBar[4].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.2f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    }); ;
                    m_GoldBar[5].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.23f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[4].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[5].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[3].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.3f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[6].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.33f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[3].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[6].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[7].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.4f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[2].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.43f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[7].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[2].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[8].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.5f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[1].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.53f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                    });
                    m_GoldBar[8].transform.DOScale(Vector3.one, 1);
                    m_GoldBar[1].transform.DOScale(Vector3.one, 1);
                    // Bar 9 leaves last. On its start it fires the purchase effect and starts
                    // counting the gold text from m_oldBalance up to the current balance; its
                    // completion closes the overlay.
                    m_GoldBar[9].transform.DOMove(m_GoldBarPosition.transform.position, 1).SetDelay(0.6f).SetEase(Ease.OutExpo).OnStart(() =>
                    {
                        m_GoldBar[9].transform.DOScale(Vector3.one, 1);
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
                        if (m_purchaseEffect != null)
                        {
                            m_purchaseEffect.Play();
                        }
                        // TweenGoldText writes every intermediate value; UpdateGoldCurrency then
                        // writes the exact stored balance. For example, going from 150 to 200
                        // counts 150, 151, and so on up to 200 over one second.
                        DOVirtual.Float(m_oldBalance, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), 1, TweenGoldText).OnComplete(() => UpdateGoldCurrency());
                    }).OnComplete(() =>
                    {
                        m_parentObj.SetActive(true);
                        m_RewardScreen.SetActive(false);
                    });
                });

            }

        }
    }
    private void UpdateGoldCurrency()
    {
        m_goldBarCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars).ToString();
    }

    private void TweenGoldText(float val)
    {
        // The cast truncates toward zero, so 199.8 shows as 199 until the final exact write.
        m_goldBarCount.text = ((int)val).ToString();
    }
    /// <summary>
    /// Starts the reveal once a claim succeeds. It shows the gold counter only for a gold first
    /// reward, hides all flying bars and shows the overlay. It writes the first reward's count into
    /// the gold or non-gold label and fades the overlay in. The gift box then grows to 1.3 scale
    /// and moves to m_GiftPos, plays open followed by a looping open_idle, and starts
    /// AnimateGiftBox.
    /// </summary>
    void ClaimEffects()
    {
        if (rewardList[0] != null)
        {
            if (rewardList[0].RewardType != AppleWatchRewardType.eGold)
            {
                m_GoldBarObj.SetActive(false);
            }
            else
            {
                m_GoldBarObj.SetActive(true);
            }
        }
        // The counter starts at the pre-claim balance so the later count-up is visible.
        m_goldBarCount.text = m_oldBalance.ToString();
        for (int i = 0; i < m_GoldBar.Count; i++)
        {
            m_GoldBar[i].SetActive(false);
        }
        m_parentObj.SetActive(true);
        m_RewardScreen.SetActive(true);

        // Holds the count that is displayed; it stays 0 when the first reward's count is not
        // positive.
        long _temp = 0;
        if (rewardList[0].Count > 0 && rewardList[0] != null)
        {
            _temp = rewardList[0].Count;
        }
        if (rewardList[0].RewardType != AppleWatchRewardType.eGold)
        {
            m_GoldRewardCount.text = _temp.ToString();
        }
        else
        {
            m_GoldRewardCount_1.text = _temp.ToString();
        }
        m_RewardScreen.GetComponent<Image>().DOFade(1, 1f);
        m_rewardOpenSpineSE.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1).SetEase(Ease.OutExpo).OnStart(() =>
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
            m_rewardOpenSpineSE.transform.DOMove(m_GiftPos.transform.position, 1.5f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_animation);
                m_rewardOpenSpineSE.PlaySpineAnimation("open", false, (ert) =>
                {
                    m_rewardOpenSpineSE.PlaySpineAnimation("open_idle", true);
                });
                StartCoroutine(AnimateGiftBox());
            });
        });
    }

    /// <summary>
    /// Half a second after the box reaches its spot, this starts the confetti and sets the gift
    /// sprite. It then flies either the gift item or the gold spine into place. Enabling the tap
    /// button at the end of that tween is what lets OnClickTapToSkip run.
    /// </summary>
    IEnumerator AnimateGiftBox()
    {
        yield return new WaitForSeconds(0.5f);
        confitti.gameObject.SetActive(true);
        confitti.Play();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
        if (rewardList[0].Count > 0 && rewardList[0] != null)
        {
            m_GiftItem.sprite = GetRewardSpriteForType(rewardList[0].RewardType);
        }
        if (rewardList[0].RewardType != AppleWatchRewardType.eGold)
        {
            m_goldSpine.gameObject.SetActive(false);
            m_GiftItem.gameObject.SetActive(true);
            m_GiftItem.gameObject.transform.DOMove(m_GiftItemPosition_1.transform.position, 1.5f).SetEase(Ease.OutExpo).OnStart(() =>
            {
                m_GiftItem.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);
            }).OnComplete(() =>
            {
                // After arriving, the gift bobs 40 units down and back forever (yoyo) until the
                // overlay is closed.
                m_GiftItem.gameObject.transform.DOLocalMoveY(m_GiftItem.gameObject.transform.localPosition.y - 40f, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_TapToClaimButton.interactable = true;
            });
        }
        else
        {
            m_GiftItem.gameObject.SetActive(false);
            m_goldSpine.gameObject.SetActive(true);
            m_goldSpine.gameObject.transform.DOMove(m_GiftItemPosition.transform.position, 1.5f).SetEase(Ease.OutExpo).OnStart(() =>
            {
                m_goldSpine.gameObject.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1f).SetEase(Ease.OutExpo);
            }).OnComplete(() =>
            {
                m_TapToClaimButton.interactable = true;
            });
        }
    }

    /// <summary>
    /// Shows a short message that rises from y -750 to -550 over 2s while fading out over 3s. Alpha
    /// is set to 1 first because the previous fade left it at 0. New messages are ignored until
    /// m_tweenPlaying is cleared when the fade completes.
    /// </summary>
    public void AnimateFlyerText(string textValue)
    {
        if (!m_tweenPlaying)
        {
            m_flyerText.gameObject.SetActive(true);
            m_flyerText.text = textValue;
            m_tweenPlaying = true;
            m_flyerText.transform.localPosition = new Vector3(0, -750, 0);
            ColorTweenUpdate(1);
            m_flyerText.transform.DOLocalMoveY(-550, 2);
            m_flyerText.DOFade(0f, 3f).SetEase(Ease.InExpo).OnComplete(ColorTweenComplete);
        }
    }
    void ColorTweenUpdate(float val)
    {
        m_flyerText.color = new Color(1, 1, 1, val);
    }
    void ColorTweenComplete()
    {
        m_tweenPlaying = false;
    }

    private void NetworkConnectionStatus(bool isOnline)
    {
        // Online shows the win panel; offline swaps it for the no-network panel.
        mNoNetworkPanel.SetActive(!isOnline);
        mYouWinPanel.SetActive(isOnline);
    }
    /// <summary>
    /// Orders leaderboard entries by score from high to low and breaks ties by higher level first;
    /// a negative result places g1 before g2.
    /// </summary>
    class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
    {

        public int Compare(GeneralLeaderboard g1, GeneralLeaderboard g2)
        {
            // For example, scores 300 and 200 give -1, so the 300 entry comes first.
            if (g1.Score < g2.Score)
            {
                return 1;
            }
            else if (g1.Score > g2.Score)
            {
                return -1;
            }

            // Equal scores fall through to level, so levels 12 and 9 put the level-12 entry first.
            if (g1.Level < g2.Level)
            {
                return 1;
            }
            else if (g1.Level > g2.Level)
            {
                return -1;
            }


            // Same score and level keep the pair tied.
            return 0;

        }
    }

}
