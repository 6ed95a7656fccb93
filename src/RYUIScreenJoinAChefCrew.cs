/*
 * Introductory crew popup that lists the joining conditions and, on Let's Go, either sends the
 * player into the crew flow or explains the level requirement. Meeting the minimum level closes
 * this popup without an exit animation. It then opens the name-entry screen when no crew username
 * is stored, or the chef crew screen otherwise. Any close first asks the level map screen, if one
 * is in the hierarchy, to run its pointer checks.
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

public class RYUIScreenJoinAChefCrew : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_condition1Text;
    [SerializeField] TextMeshProUGUI m_condition2Text;
    [SerializeField] TextMeshProUGUI m_condition3Text;
    [SerializeField] TextMeshProUGUI m_condition4Text; 
    [SerializeField] TextMeshProUGUI m_condition5Text;
    [SerializeField] TextMeshProUGUI m_letsGoButtonText;

	#region state management
	public override void OnDialogueEntryAnimationStarted()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_join_a_chef_crew");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_join_a_chef_crew");
		m_condition1Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_condition1");
		m_condition2Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_condition2");
		m_condition3Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_condition3");
		m_condition4Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_condition4");
		m_condition5Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_condition5");
		m_letsGoButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_lets_go");
		base.OnDialogueEntryAnimationStarted();
	}
	#endregion

	#region compoennts
	public void OnClickLetsGoButton()
	{
		// LevelProgress.Count + 1 is compared with the configured minimum. For example, 9 entries
		// give 10, which passes a minimum of 10 but fails 11.
		if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew)
		{
			// Set before closing, so this popup leaves without animating out.
			ChangeUIExitAnimation(UserInterfaceExitAnimation.NoAnimation);

			// This calls the override below, so the level map pointer checks also run on this path
			// before the next screen is displayed.
			OnBackButtonClick();

			UserInterfaceCommunicationData communication_data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, true);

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
			// The slide-in description is the localized template filled with the minimum level,
			// while the title is passed as a key rather than a localized string.
			args["desc"] = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_min_level_requirement_desc"), RYConfigManager.SharedInstance().ChefCrewConfig.MinLevelToCreateCrew.ToString());
			args["bob_animation_name"] = "encouraging";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(args);
		}
	}

	public override void OnBackButtonClick()
	{
		RYLevelMapScreen mScreen = null;

		// Any exception from the lookup, such as no level map in the hierarchy, is swallowed and
		// leaves mScreen null. The checks are then skipped and the popup still closes.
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
}
