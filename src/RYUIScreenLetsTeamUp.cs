/*
 * Chef crew intro popup with a title, header and description. Its Continue button uses the same
 * level gate and routing as the join-crew popup. Players at or above the minimum level go to crew
 * name entry if no crew username is stored, or straight to the chef crew screen. Others get a
 * slide-in alert that names the required level.
 */
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZaldaLia.ClanSystem;
using TMPro;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.Purchasing;

public class RYUIScreenLetsTeamUp : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_headerText;
    [SerializeField] TextMeshProUGUI m_descText;
    [SerializeField] TextMeshProUGUI m_continueButtonText;

	#region state management
	public override void OnDialogueEntryAnimationStarted()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_chef_crew");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_chef_crew");
		m_headerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_lets_team_up");
		m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_lets_team_up_desc");
		m_continueButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("awesome");

		base.OnDialogueEntryAnimationStarted();
	}

	/// <summary>
	/// Before closing, this tries to reach the level map screen and run its pointer checks. A
	/// failed lookup is swallowed and leaves mScreen null, so only the base close runs.
	/// </summary>
	public override void OnBackButtonClick()
	{
		RYLevelMapScreen mScreen = null;

		try{
			mScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
		}catch{}

		if (mScreen != null)
		{
			mScreen.PrePointerChecks();
		}

		base.OnBackButtonClick();
	}
	#endregion

	#region compoennts
	public void OnClickContinueButton()
	{
		// Passes when LevelProgress.Count + 1 reaches the minimum. For example, 4 entries give 5,
		// which is enough for a minimum of 5.
		if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew)
		{
			ChangeUIExitAnimation(UserInterfaceExitAnimation.NoAnimation);

			// This runs the override above, so the level map checks happen and this popup closes
			// without animation before the next screen opens.
			OnBackButtonClick();

			UserInterfaceCommunicationData communication_data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, true);
			// A null or empty crew username sends the player to name entry first.
			if (string.IsNullOrEmpty(RYUserConfigManager.SharedInstance().GetUsernameInCrew()))
			{
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.UICrewEnterName, communication_data);
			}
			else
			{
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.UIChefCrewScreen, communication_data);
			}
		}
		else
		{
			var args = new Dictionary<string, object>();
			args["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
			args["title"] = "crew_min_level_requirement_title";
			args["desc"] = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_min_level_requirement_desc"), RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew.ToString());
			args["bob_animation_name"] = "encouraging";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(args);
		}
	}
	#endregion
}
