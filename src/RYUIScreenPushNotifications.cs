/*
 * Push-notification permission prompt: Start fills the labels with localized strings, and Allow or
 * Not Now stores the choice as 1 or 0 under the PlayerPrefs key "isEnableNotification" and reports
 * it to analytics. Both buttons close through OnBackButtonClick, which runs the level map's
 * PrePointerChecks before the base close.
 */
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Firebase.Messaging;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenPushNotifications : RYUserInterface
{
	[Header("Localization_Text")]
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_titleText1;
	[SerializeField] private TextMeshProUGUI m_pushNotificationDesc;
	[SerializeField] private TextMeshProUGUI m_allowText;
	[SerializeField] private TextMeshProUGUI m_notNowText;


	private void Start()
	{
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("push_notifications");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("push_notifications");
		m_pushNotificationDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString("push_notifications_desc");
		m_allowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("allow");
		m_notNowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("not_now");
	}

	public void OnClickAllow() {
		// Allow closes the screen before writing the preference, while Not Now writes first and
		// then closes.
		OnBackButtonClick();
		PlayerPrefs.SetInt("isEnableNotification", 1);
	   // The returned instance is discarded, so this line exists only for whatever SharedInstance
	   // does when it is accessed.
	   RYPushNotificationManager.SharedInstance();
		 RYAnalyticsEventManager.SharedInstance().PushNotifiactionCustomDialogue(true);
	}

	public void OnClickNotNow()
	{
		 PlayerPrefs.SetInt("isEnableNotification", 0);
		 RYAnalyticsEventManager.SharedInstance().PushNotifiactionCustomDialogue(false);
		 OnBackButtonClick();
	}
	public override void OnBackButtonClick()
	{
		RYLevelMapScreen levelMapScreen = null;
		// Any exception from the chained lookup, such as no level map being in the hierarchy, is
		// swallowed and leaves levelMapScreen null, so the base close still runs.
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
}
