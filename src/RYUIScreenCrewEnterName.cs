using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The name a player goes by in crews and crew tournaments, asked before the first crew screen
/// (UICrewEnterName) or individual tournament (UICrewEnterNameIndividual). An empty name is refused;
/// bad words are masked. Once saved, the screen the caller meant opens in its place.
/// </summary>
public class RYUIScreenCrewEnterName : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_okText;
	[SerializeField] InputField mNameInput;

	private BadWordFilter mBadWordFilter = new BadWordFilter();

	#region state management
	public override void OnDialogueEntryAnimationStarted()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_enter_name");
		m_okText.text = RYLocalizationManager.SharedInstance().getLocalizedString("ok");
		mNameInput.text = RYUserConfigManager.SharedInstance().GetUsernameInCrew();
		base.OnDialogueEntryAnimationStarted();
	}
	#endregion

	#region components
	public void OnClickOk()
	{
		string name = mBadWordFilter.GetFilteredString(mNameInput.text.Trim());
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		RYUserConfigManager.SharedInstance().SaveUsernameForCrew(name);
		RYUserConfigManager.SharedInstance().SaveUpdatedUserData();

		// Closed at once, so the next screen opens in its place.
		ChangeUIExitAnimation(UserInterfaceExitAnimation.NoAnimation);
		OnBackButtonClick();

		if (UI_STATE == UserInterfaceStates.UICrewEnterNameIndividual)
		{
			// false: the tournament screen stays open (true closes it back to the map's checks).
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.CrewIndividualTournamentUI, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, false));
		}
		else
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.UIChefCrewScreen, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, true));
		}
	}
	#endregion
}
