/*
 * Shows an invite-friends dialog with localized texts and a credit label. The invite button stores
 * a flag in PlayerPrefs, adds 10 gold bars to the user's balance and closes the dialog through the
 * back-button path.
 */
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using TMPro;


public class RYUIScreenInviteDialogue : RYUserInterface
{

	///////////////////// Private Variable //////////////////////////
	[SerializeField]
	private TextMeshProUGUI m_itemCreditText;
	/// <summary>
	/// Used only for the label, shown as "+" and the count, so the default gives "+10".
	/// </summary>
	private int m_itemCreditCount = 10;

	[Header("Localization_Text")]

	[SerializeField]
	private TextMeshProUGUI m_titleText;

	[SerializeField]
	private TextMeshProUGUI m_titleText1;

	[SerializeField]
	private TextMeshProUGUI m_inviteDescText;

	[SerializeField]
	private TextMeshProUGUI m_inviteText;

	//////////////////////////// Functions /////////////////////////
	#region MonobehaviourFunctions

	public override void OnDialogueEntryAnimationStarted()
	{		
		// Here the base handler runs before the texts are filled in, which is the reverse of the
		// order the other screens use.
		base.OnDialogueEntryAnimationStarted();
		InitializeScreen();
	}
	#endregion

	void InitializeScreen()
	{
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
		// Both title labels receive the same "play_with_friends" string, but only m_titleText gets
		// the title font material.
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
		
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
		m_inviteDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite_dialogue_desc");
		m_inviteText.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");
		m_itemCreditText.text = "+" + m_itemCreditCount;
		
	}
	public void OnClickInviteButton()
	{
		RYFacebookManager.SharedInstance();
		// PlayerPrefs keeps this flag across sessions, and it is written before the reward is
		// granted.
		PlayerPrefs.SetInt("FBShare_Invite_Shown", 1);

		// Reads the current gold-bar balance and writes it back plus 10, so a balance of 35
		// becomes 45. The trailing true is passed through to SetUserBalance.
		RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars)+10, true);
		// The dialog closes only after the balance update.
		OnBackButtonClick();
	}
}
