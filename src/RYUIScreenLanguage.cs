/*
 * Settings screen that lists twelve languages and shows a tick mark on the active one. Tapping a
 * different language does not switch it directly; it opens a shared slide-in confirmation panel
 * that carries the chosen language. The tick marks and titles are refreshed every time the entry
 * animation starts. While the screen is enabled it listens for the simple-dialogue close event.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using TMPro;

public class RYUIScreenLanguage : RYUserInterface 
{
	#region Private Variable
	/// <summary>
	/// There is one tick-mark object per supported language, and SetUpUIElements leaves at most one
	/// of them active.
	/// </summary>
	[SerializeField]
	private GameObject m_tickMark_English;
	[SerializeField]
	private GameObject m_tickMark_German;
	[SerializeField]
	private GameObject m_tickMark_Italian;
	[SerializeField]
	private GameObject m_tickMark_Spanish;
	[SerializeField]
	private GameObject m_tickMark_French;
	[SerializeField]
	private GameObject m_tickMark_Japanese;
	[SerializeField]
	private GameObject m_tickMark_Chinese;
	[SerializeField]
	private GameObject m_tickMark_Thai;
	[SerializeField]
	private GameObject m_tickMark_Korean;
	[SerializeField]
	private GameObject m_tickMark_SimplChinese;
	[SerializeField]
	private GameObject m_tickMark_Portuguese;
	[SerializeField]
	private GameObject m_tickMark_Turkish;

	[Header("Localization_Text")]

	[SerializeField]
	private TextMeshProUGUI m_titleText;

	[SerializeField]
	private TextMeshProUGUI m_titleText1;

	#endregion
	#region MonobehaviourFunctions

	void OnEnable()
	{
		// Removing the handler before adding it keeps a single subscription per enable, even if
		// the handler was already attached.
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
		GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimplerDIalogurClose;
	}

	void OnDisable()
	{
		// Detaching on disable keeps the event singleton from calling this handler while the
		// screen is inactive.
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
	}
	public void OnSimplerDIalogurClose(int alertType)
	{
		if(alertType == (int)SimpleAlertTypes.eCommonSlideInPanel)
		{
			
		}
	}
	/// <summary>
	/// The strings and tick marks are set before the base handler runs.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		AssignStrings();
		SetUpUIElements();
		base.OnDialogueEntryAnimationStarted();
	}

	void AssignStrings()
	{
		// Only the first title gets the title font material; the second title receives the same
		// "languages" text without it.
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("languages");

		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("languages");
	}

	void UpdateTMPFontAsset()
	{
		m_titleText.UpdateFontAsset();
	}

	void SetUpUIElements()
	{
		// Every tick is hidden first, so exactly one shows when the current language matches a
		// case. A language with no case below leaves all twelve hidden.
		m_tickMark_English.SetActive(false);
		m_tickMark_German.SetActive(false);
		m_tickMark_Italian.SetActive(false);
		m_tickMark_Spanish.SetActive(false);
		
		m_tickMark_French.SetActive(false);
		m_tickMark_Japanese.SetActive(false);
		m_tickMark_Chinese.SetActive(false);
		m_tickMark_Thai.SetActive(false);

		m_tickMark_Korean.SetActive(false);
		m_tickMark_SimplChinese.SetActive(false);
		m_tickMark_Portuguese.SetActive(false);
		m_tickMark_Turkish.SetActive(false);

		switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE)
		{
			case Languages.eEnglish: m_tickMark_English.SetActive(true); break;
			case Languages.eGerman: m_tickMark_German.SetActive(true); break;
			case Languages.eItalian: m_tickMark_Italian.SetActive(true); break;
			case Languages.eSpanish: m_tickMark_Spanish.SetActive(true); break; 
			
			case Languages.eFrench: m_tickMark_French.SetActive(true); break; 
			case Languages.eJapanese: m_tickMark_Japanese.SetActive(true); break;
			case Languages.eChinese: m_tickMark_Chinese.SetActive(true); break; 
			case Languages.eThai: m_tickMark_Thai.SetActive(true); break;

			case Languages.eKorean: m_tickMark_Korean.SetActive(true); break; 
			case Languages.eSimplifiedChinese: m_tickMark_SimplChinese.SetActive(true); break; 
			case Languages.ePortuguese: m_tickMark_Portuguese.SetActive(true); break; 
			case Languages.eTurkish: m_tickMark_Turkish.SetActive(true); break; 
		}
	}

	#endregion

	#region CALLBACKS
	/// <summary>
	/// Each button callback only forwards its language to DisplayConfirmationDialogue.
	/// </summary>
	public void OnClickEnglish()
	{
		DisplayConfirmationDialogue(Languages.eEnglish);
	}

	public void OnClickGerman()
	{
		DisplayConfirmationDialogue(Languages.eGerman);
	}

	public void OnClickItalian()
	{
		DisplayConfirmationDialogue(Languages.eItalian);	
	}

	public void OnClickSpanish()
	{
		DisplayConfirmationDialogue(Languages.eSpanish);		
	}

	public void OnClickFrench()
	{
		DisplayConfirmationDialogue(Languages.eFrench);
	}

	public void OnClickJapanese()
	{
		DisplayConfirmationDialogue(Languages.eJapanese);		
	}

	public void OnClickChinese()
	{
		DisplayConfirmationDialogue(Languages.eChinese);
	}

	public void OnClickThai()
	{
		 DisplayConfirmationDialogue(Languages.eThai);		
	}

	public void OnClickKorean()
	{
		 DisplayConfirmationDialogue(Languages.eKorean);		
	}

	public void OnClickSimplifiedChinese()
	{
		 DisplayConfirmationDialogue(Languages.eSimplifiedChinese);		
	}

	public void OnClickPortuguese()
	{
		 DisplayConfirmationDialogue(Languages.ePortuguese);		
	}

	public void OnClickTurkish()
	{
		 DisplayConfirmationDialogue(Languages.eTurkish);		
	}

	public void DisplayConfirmationDialogue(Languages lan)
	{
		// Nothing happens when the tapped language is already current, so tapping English while
		// English is active opens no panel.
		if(RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE != lan)
		{
			// The panel is described by a string-keyed map. Its alert_type, eCommonSlideInPanel,
			// is the same value OnSimplerDIalogurClose compares against, and the close button is
			// enabled.
			Dictionary<string, object> userInfoMapTrigerCrossVisibilityRequest = new Dictionary<string, object>();
			userInfoMapTrigerCrossVisibilityRequest["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
			userInfoMapTrigerCrossVisibilityRequest["title"] = "language_setting";
			userInfoMapTrigerCrossVisibilityRequest["desc"] = "language_setting_desc";

			userInfoMapTrigerCrossVisibilityRequest["bob_animation_name"] = "encouraging";
			userInfoMapTrigerCrossVisibilityRequest["should_enable_closebtn"] = true;
			
			
            // The chosen language is packed into UserInterfaceCommunicationData, tagged with
            // UserInterfaceStates.Language and a neutral alert status, so it travels to the
            // dialogue with the panel settings.
            UserInterfaceCommunicationData languageData = new UserInterfaceCommunicationData(UserInterfaceStates.Language, AlertStatus.eNuetral, lan);

            userInfoMapTrigerCrossVisibilityRequest["user_comunication_data"] = languageData;

            // This call only displays the panel; the language itself is not changed in this
            // method.
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(userInfoMapTrigerCrossVisibilityRequest);
		}
	}
	#endregion

}
