/*
 * Rate-us dialog: each entry animation reloads text, the reward count from config and the
 * character sprite, and clears the clicked flag. Rate Now first checks for internet in a
 * coroutine. When online, only the first tap stores "rate_us" = 1, logs analytics, plays a tap
 * sound and opens the store page. When offline, it shows the no-network dialog. Once the app
 * resumes after the store visit, OnApplicationPause shows a thank-you dialog that grants gold bars
 * and closes this screen.
 */
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Firebase.Messaging;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenRateUs : RYUserInterface
{
	[SerializeField] private Image m_mainImage;

	[Header("Localization_Text")]
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_titleText1;
	[SerializeField] private TextMeshProUGUI m_encourageRatingText;
	[SerializeField] private TextMeshProUGUI m_excitingFeatureText;
	[SerializeField] private TextMeshProUGUI m_rateNowButtonText;
	[SerializeField] private TextMeshProUGUI m_itemCreditText;

	/// <summary>
	/// Becomes true once the store page is opened. It blocks further opens and the close button
	/// until the app resumes or the dialog is initialized again.
	/// </summary>
	private bool m_rateusClicked = false;

	/// <summary>
	/// Used only for the "+N" label and overwritten from config on each initialization.
	/// DisplayRateSucces reads the config again instead of using this field.
	/// </summary>
	private int m_itemCreditCount = 2;
	 private void InitializeScreen()
	{
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

		m_itemCreditCount = RYConfigManager.SharedInstance().getRateUsRewardCount();
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("rate_us");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("rate_us"); 
		m_encourageRatingText.text = RYLocalizationManager.SharedInstance().getLocalizedString("encourage_rating");
		m_excitingFeatureText.text = RYLocalizationManager.SharedInstance().getLocalizedString("exciting_features");
		m_rateNowButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("rate_now");
		 // A config count of 5 shows "+5".
		 m_itemCreditText.text = "+" + m_itemCreditCount;

		m_rateusClicked = false;
		m_mainImage.sprite = Resources.Load<Sprite>("Sprites/chr_02");
	}

	public void OnClickRateNowButton()
    {
        // The callback runs when CheckForInternet reports back, with true meaning a connection was
        // found.
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((response) =>
        {
            if (response)
            {
                // Guards against a second tap opening the store again while the first visit is
                // still pending.
                if (!m_rateusClicked)
                {
                    PlayerPrefs.SetInt("rate_us", 1);
                    m_rateusClicked = true;
                    RYAnalyticsEventManager.SharedInstance().RateSuccess();
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
                }
            }
            else
            { 
                displayNoNetworkDialogue();
            }
        }));
	}

	public override void OnBackButtonClick()
	{
		RYLevelMapScreen levelMapScreen = null;
		try
		{
			levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
		}
		catch
		{
		}
		if (levelMapScreen != null)
			levelMapScreen.PrePointerChecks();
		base.OnBackButtonClick();
	}


	public void OnRateUsCloseBtnClick()
	{
		// While the store visit is pending, the close button is ignored, so closing is left to the
		// resume handler.
		if (m_rateusClicked){
			return;
		}
		OnBackButtonClick();
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		base.OnDialogueEntryAnimationStarted();
		// Runs on every opening, so the texts, the count and the clicked flag are refreshed each
		// time.
		InitializeScreen(); 
	}
	 
	/// <summary>
	/// Builds a settings dictionary for the shared simple dialogue: a slide-in panel that rewards
	/// gold bars, with the count read from config at the moment of the call.
	/// </summary>
	public void DisplayRateSucces()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("alert_type", SimpleAlertTypes.eCommonSlideInPanel);
		dict.Add("title", "thank_you");
		dict.Add("desc", "rate_done_desc");
		dict.Add("bob_animation_name", "encouraging");
		dict.Add("should_reward", 1);
		dict.Add("reward_type", RewardTypes.eGoldBars);
		dict.Add("reward_count", RYConfigManager.SharedInstance().getRateUsRewardCount());
		dict.Add("reward_reason", "Rateus Dialogue");
		dict.Add("from_level_map", true);
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
	}
	/// <summary>
	/// Unity calls this with false when the app returns to the foreground. Clearing the flag
	/// afterwards makes the thank-you dialog appear only once per store visit.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && m_rateusClicked)
		{
			DisplayRateSucces();
			OnBackButtonClick();
			m_rateusClicked = false;
		}
	}

	/// <summary>
	/// Shows the shared dialogue configured as the no-network alert.
	/// </summary>
	private void displayNoNetworkDialogue()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("alert_type", SimpleAlertTypes.eNoNetwork);
		dict.Add("title", "no_network_title");
		dict.Add("desc", "no_network_desc");
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
	}
}
