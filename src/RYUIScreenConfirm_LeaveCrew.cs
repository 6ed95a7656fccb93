/*
 * Confirmation popup for the local player leaving their crew. Entry fills the localized labels.
 * Yes locks the button behind a spinner, snapshots the current clan's details and the player id,
 * then calls ClanManager.LeaveClan. Only a successful request with an OK server status clears a
 * stored preference, closes the popup with neutral result data, fires the tournament
 * timer-completed event, hides the tournament button and reports the departure to analytics. Any
 * other outcome just hides the spinner.
 */
using System;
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

public class RYUIScreenConfirm_LeaveCrew : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_titleText1;
    [SerializeField] TextMeshProUGUI m_noText;
    [SerializeField] TextMeshProUGUI m_yesText;
	[SerializeField] TextMeshProUGUI m_leaveDescText;

	[SerializeField] Button mButtonYes;
	[SerializeField] GameObject m_loadingObj;

    /// <summary>
    /// Spinner toggle for the request flow. DOKill comes first so repeated calls never stack
    /// tweens, and the -1 loop count keeps it spinning until the next call kills it.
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

		base.OnDialogueEntryAnimationStarted();
	}
	#endregion

	#region screen data population
	void InitializeConfirmLeaveCrew()
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm");
		m_noText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_no");
		m_yesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_yes");
		m_leaveDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_confirm_leave_desc");
	}
	#endregion

	#region components
	public void OnClickYes()
	{
		EnableLoading (true);

		// The id and clan details are read before the request, so analytics reports them as they
		// were when Yes was pressed rather than the state when the callback runs.
		string playerId = ClanManager.Instance.PlayerID;

		// Track Leave Crew
		ClanInfoAdvanced clanDetails = new ClanInfoAdvanced(ClanManager.Instance.CurrentClan.Id, ClanManager.Instance.CurrentClan.Name, ClanManager.Instance.CurrentClan.IconId, ClanManager.Instance.CurrentClan.CurrentStrength, ClanManager.Instance.CurrentClan.MaxCapacity,
			ClanManager.Instance.CurrentClan.Description, ClanManager.Instance.CurrentClan.Country, ClanManager.Instance.CurrentClan.Type, ClanManager.Instance.CurrentClan.Score, ClanManager.Instance.CurrentClan.ClanLevel, ClanManager.Instance.CurrentClan.RequiredLevel, ClanManager.Instance.CurrentClan.HelpsGiven,
			0f, ClanManager.Instance.CurrentClan.TotalTournamentWon, null, ClanManager.Instance.CurrentClan.BotClan);

		ClanManager.Instance.LeaveClan((status, response) =>
			{
				EnableLoading(false);

				if(status == RequestStatus.eSuccess)
				{
					if(response.Status == ServerStatusCode.eOk)
					{
						PlayerPrefs.DeleteKey("inter_trn");

						UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null);
						SetPopUpCloseCallbackData(data);
						// The tournament event, the button update and the analytics call are
						// issued only after the close request, and only on the success path.
						base.OnBackButtonClick();

						RYTournamentManagerIntra.SharedInstance().TriggerTimerCompletedEvent();
						GameEventManager.Instance.OnEventTournamentButtonShow(false);


						RYAnalyticsEventManager.SharedInstance().LeaveCrew(clanDetails, playerId);
					}
				}
			});
	}
	#endregion
}
