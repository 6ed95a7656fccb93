/*
 * Confirmation popup for removing another player from the crew. UpdateDetails stores the target's
 * id and name, the entry animation fills the localized labels with that name, and Yes sends the
 * kick request through ClanManager. While the request is pending, a spinner replaces the Yes label
 * and the button is locked. A successful request with an OK server status closes the popup with
 * neutral result data; any other outcome leaves it open.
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

public class RYUIScreenConfirmKickPlayer : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_noText;
    [SerializeField] TextMeshProUGUI m_yesText;
	[SerializeField] TextMeshProUGUI m_leaveDescText;

	[SerializeField] Button mButtonYes;
	[SerializeField] GameObject m_loadingObj;

	string mPlayerID = null;
	string mPlayerName = null;

	/// <summary>
	/// Expects data to be a KeyValuePair of player id and display name, and any other type fails
	/// the cast. Null data keeps the id and name stored earlier.
	/// </summary>
	public override void UpdateDetails (object data)
	{
		base.UpdateDetails (data);

		if (data != null) 
		{
			KeyValuePair<string, string> pair = (KeyValuePair<string, string>)data;
			mPlayerID = pair.Key;
			mPlayerName = pair.Value;
		}
	}

    /// <summary>
    /// DOKill runs on both paths, so repeated calls never stack spin tweens, and disabling stops
    /// the endless (-1 loop) relative 360-degree turn each second.
    /// </summary>
    void EnableLoading(bool enable)
    {
		m_yesText.gameObject.SetActive(!enable);
		mButtonYes.interactable = !enable;

		m_loadingObj.SetActive(enable);

		m_loadingObj.transform.DOKill();

		if (enable)
		m_loadingObj.transform.DORotate (new Vector3 (0, 0, -360), 1.0f).SetRelative ().SetLoops (-1);
    }

	#region state management
	public override void OnDialogueEntryAnimationStarted()
	{
		InitializeConfirmLeaveCrew ();

		// This calls the started hook of the base screen.
		base.OnDialogueEntryAnimationStarted();
	}
	#endregion

	#region screen data population
	void InitializeConfirmLeaveCrew()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm_kick");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm_kick");
		m_noText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_no");
		m_yesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_yes");
		// mPlayerName should already be set by UpdateDetails before entry; a null name formats as
		// an empty placeholder in the description.
		m_leaveDescText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm_kick_desc"), mPlayerName);
	}
	#endregion

	#region components
	public void OnClickYes()
	{
		EnableLoading (true);

		// The callback turns the spinner off on every response, before checking status, so the
		// button is usable again after a failure.
		ClanManager.Instance.KickPlayer((status, response) =>
			{
				EnableLoading(false);

				if(status == RequestStatus.eSuccess)
				{
					if(response.Status == ServerStatusCode.eOk)
					{
						UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null);
						SetPopUpCloseCallbackData(data);
						base.OnBackButtonClick();
					}
				}
			}, mPlayerID);
	}
	#endregion
}
