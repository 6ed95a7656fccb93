using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// Tells the player of the studio's new game: opened by the level map's new-game button (no data) and once
/// by its pop-up pass (data 1, when game_settings enables it at the player's level), whose next check runs
/// when this closes.
/// </summary>
public class RYUIScreenNewGameAlert : RYUserInterface
{
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_descriptionText;

	private bool m_isFromPrePointerCheck;

	public override void UpdateDetails(object data)
	{
		m_isFromPrePointerCheck = data != null;
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_title");
		m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_desc");
		base.OnDialogueEntryAnimationStarted();
	}

	public override void OnBackButtonClick()
	{
		if (m_isFromPrePointerCheck)
		{
			RYUserInterface levelMapUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
			if (levelMapUI != null)
				levelMapUI.gameObject.GetComponent<RYLevelMapScreen>().PrePointerChecks();
		}
		base.OnBackButtonClick();
	}
}
