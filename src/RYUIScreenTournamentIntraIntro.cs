/*
 * Shows the intro screen of the intra-crew tournament. When the dialogue's entry animation starts,
 * it fills the title, description, condition and continue texts and plays a gift-box Spine
 * animation. It also marks the tournament manager as being on a tournament screen until the exit
 * animation completes. Titles come from the tournament config entry active at a time stored in
 * PlayerPrefs, with fixed localization keys as the fallback. While enabled, it listens for timer
 * updates to refresh the countdown text and for network status to swap the main panel for a
 * no-network panel.
 */
using UnityEngine;
using System;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using ZaldaLia.ClanSystem;

public class RYUIScreenTournamentIntraIntro : RYUserInterface
{
    [SerializeField] private TextMeshProUGUI m_titleText = null;
    [SerializeField] private TextMeshProUGUI m_titleText1 = null;
    [SerializeField] private TextMeshProUGUI m_conditionText = null;
    [SerializeField] private TextMeshProUGUI m_timerText = null;
    [SerializeField] private TextMeshProUGUI m_descText = null;
    [SerializeField] private TextMeshProUGUI m_continue = null;
    [SerializeField] private RYSpineLevelMapGiftBoxUI m_rewardOpenSpineSE = null;
    [SerializeField] private GameObject mOuterPanel;
    [SerializeField] private GameObject mNoNetworkPanel;
    [SerializeField] private TextMeshProUGUI mNoNetworkText;

    
    /// <summary>
    /// Each handler is removed before being added, so enabling the object more than once never
    /// leaves a handler subscribed twice; OnDisable removes both.
    /// </summary>
    private void OnEnable()
    {
        GameEventManager.Instance.IntraTournamentTimerUpdate -= EventSetTimerText;
        GameEventManager.Instance.IntraTournamentTimerUpdate += EventSetTimerText;

        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        RYServerInterface.SharedInstance().OnNetworkNotifier += NetworkConnectionStatus;
    }

    private void OnDisable()
    {
        RYServerInterface.SharedInstance().OnNetworkNotifier -= NetworkConnectionStatus;
        GameEventManager.Instance.IntraTournamentTimerUpdate -= EventSetTimerText;
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        mNoNetworkText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = true;
        m_rewardOpenSpineSE.AssignGiftLevelMapProperties();
        m_rewardOpenSpineSE.ChangeSkin("yellow");
        // The one-shot "Target Achieved_Ready to Open" animation runs first; its completion
        // callback then starts "Idle2" looping.
        m_rewardOpenSpineSE.PlaySpineAnimation("Target Achieved_Ready to Open", false, resp=> 
        {
            m_rewardOpenSpineSE.PlaySpineAnimation("Idle2", true);
        });

        RYTournament activeTourney = null;
        // The stored string is parsed as a tick count for DateTime; without the key, activeTourney
        // stays null and the fallback keys below are used.
        if(PlayerPrefs.HasKey("current_time_new"))
        {
            var time = new System.DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            activeTourney = RYConfigManager.SharedInstance().TournamentsConfig.GetActiveTournament(time, ZaldaLia.ClanSystem.TournamentType.eIntraClan);
        }
        

        if(activeTourney != null)
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(activeTourney.Title);
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString(activeTourney.Title);
            m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString(activeTourney.Description);
        }
        else
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_chef_badge_challenge");
            m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_desc_text");
        }
   
        m_continue.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_continue");
        // Falls back to 0 when the manager has no current tournament info, so the condition text
        // is still formatted with a number.
        var tagetCount = RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO != null ? 
            RYTournamentManagerIntra.SharedInstance().CURRENT_INTRA_TOURNAMENT_INFO.SERVER_TOURNAMENT_DETAILS.Target : 0;
        m_conditionText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("tour_intra_condition_text"), tagetCount);
        
        // Shows the "finished" text until the first timer event delivers a non-empty value.
        EventSetTimerText (string.Empty);
        
        base.OnDialogueEntryAnimationStarted();
    }

    public void OnClickBackButton()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        OnBackButtonClick();
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        RYTournamentManagerIntra.SharedInstance().IS_IN_TOURNAMENT_SCREEN = false;
        base.OnDialogueExitAnimationCompleted();
    }

    /// <summary>
    /// A null or empty value is treated as the tournament being over; any other value is shown
    /// exactly as given.
    /// </summary>
    private void EventSetTimerText(string value)
    {
        if(string.IsNullOrEmpty(value))
        {
            m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
        }
        else
        {
            m_timerText.text = value;
        }
    }

    /// <summary>
    /// Exactly one of the two panels is active: offline shows the no-network panel and hides the
    /// outer panel, online the reverse.
    /// </summary>
    void NetworkConnectionStatus(bool isOnline)
    {
        mNoNetworkPanel.SetActive(!isOnline);
        mOuterPanel.SetActive(isOnline);
    }
}
