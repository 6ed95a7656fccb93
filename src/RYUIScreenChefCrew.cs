/*
 * The screen picks one of two panels from the player's crew membership and fills each list by
 * destroying its old rows and copying a hidden template row. Entry hides the templates, builds the
 * icon cells once, shows the cached crew at once and then asks the server for fresh details
 * through Refresh. Refresh redraws the crew, fetches the chat and claims help received. The chat
 * is polled on a timer from entry until exit. Create, search and chat actions report failures
 * through the flyer text, and a successful send, ask or help redraws the chat through
 * OnMessageSent.
 */
using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZaldaLia.ClanSystem;

/// <summary>
/// The chef crew screen. A player without a crew creates one (name, the icon picked on the icon
/// cells, open or closed) or searches crews by name and opens one's page (AboutThisChef) to join it.
/// A member sees the crew page: its members (an admin kicks through ConfirmKickPlayer), the chat with
/// its message cells, sending a text, asking for lives and helping a member's request, and leaving
/// through ConfirmLeaveCrew; help received is claimed when the page opens.
/// </summary>
public class RYUIScreenChefCrew : RYUserInterface
{
	/// <summary>
	/// The message count passed to every GetMessages call, so the chat shows at most this many
	/// messages.
	/// </summary>
	private const int kChatMessageCount = 50;
	/// <summary>
	/// Seconds between chat polls; it is also the delay before the first poll after entry.
	/// </summary>
	private const float kChatRefreshTime = 5.0f;

	[SerializeField] private ChefCrewIcon[] mChefCrewIconSet;
	[SerializeField] private Image mCreateIconBase;
	[SerializeField] private Image mCreateIconInner;
	[SerializeField] private TextMeshProUGUI mFlyerText;

	// Without a crew: create and search
	[SerializeField] private GameObject mNoCrewPanel;
	[SerializeField] private InputField mCreateNameInput;
	[SerializeField] private TextMeshProUGUI mCreateTypeText;
	[SerializeField] private RYIconPreafbCell mIconCell;
	[SerializeField] private Transform mIconParent;
	[SerializeField] private InputField mSearchInput;
	[SerializeField] private Button mSearchResultCell;
	[SerializeField] private Transform mSearchResultParent;

	// A member: the crew page
	[SerializeField] private GameObject mCrewPanel;
	[SerializeField] private TextMeshProUGUI mCrewNameText;
	[SerializeField] private Image mCrewIconBase;
	[SerializeField] private Image mCrewIconInner;
	[SerializeField] private RYCPlayerPrefabCell mMemberCell;
	[SerializeField] private Transform mMemberParent;
	[SerializeField] private List<Sprite> mBadgeSprites;

	// The chat: one cell a message
	[SerializeField] private Transform mChatParent;
	[SerializeField] private InputField mChatInput;
	[SerializeField] private RYCrewCreateMessage mCreateMessageCell;
	[SerializeField] private RYJoinedCrewMessage mJoinedMessageCell;
	[SerializeField] private RYLeftCrewMessage mLeftMessageCell;
	[SerializeField] private RYKickedOutCrewMessage mKickedMessageCell;
	[SerializeField] private RYChangeRoleMessage mChangeRoleMessageCell;
	[SerializeField] private RYCrewJoinRequestMessage mJoinRequestMessageCell;
	[SerializeField] private RYEditedCrewInfo mEditedCrewMessageCell;
	[SerializeField] private RYEditedCrewMemeberInfo mEditedMemberMessageCell;
	[SerializeField] private TextMeshProUGUI mTextMessageCell;
	[SerializeField] private Button mHelpRequestCell;

	/// <summary>
	/// The icon id sent with CreateClan. It is set by UpdateChefCrewIconOnCreatePanel and starts as
	/// the first icon's id when the icon cells are built.
	/// </summary>
	private int mCurrentSelectedIcon;
	private RYIconPreafbCell mSelectedIconCell;
	private ClanType mCreateType = ClanType.eOpen;
	private BadWordFilter mBadWordFilter = new BadWordFilter();

	public int CURRENT_SELECTED_ICON
	{
		get { return mCurrentSelectedIcon; }
	}

	/// <summary>
	/// Setting another cell takes the highlight off the one selected before.
	/// </summary>
	public RYIconPreafbCell SELECTED_ICON_CELL
	{
		get { return mSelectedIconCell; }
		set
		{
			// Re-selecting the same cell keeps its highlight; only a different cell turns the old
			// one off.
			if (mSelectedIconCell != null && mSelectedIconCell != value)
			{
				mSelectedIconCell.DisableIconHighLight();
			}
			mSelectedIconCell = value;
		}
	}

	public void UpdateChefCrewIconOnCreatePanel(int inIconId)
	{
		mCurrentSelectedIcon = inIconId;
		// The first icon with a matching id sets the preview. With no match the id is still stored
		// but the preview sprites stay as they were.
		for (int i = 0; i < mChefCrewIconSet.Length; i++)
		{
			if (mChefCrewIconSet[i].m_iconId == inIconId)
			{
				mCreateIconBase.sprite = mChefCrewIconSet[i].m_iconImageBase;
				mCreateIconInner.sprite = mChefCrewIconSet[i].m_iconImageInner;
				break;
			}
		}
	}

	#region state management
	public override void OnDialogueEntryAnimationStarted()
	{
		// The templates stay hidden; their copies are the rows.
		foreach (Component template in new Component[] { mIconCell, mSearchResultCell, mMemberCell, mCreateMessageCell, mJoinedMessageCell, mLeftMessageCell, mKickedMessageCell,
			mChangeRoleMessageCell, mJoinRequestMessageCell, mEditedCrewMessageCell, mEditedMemberMessageCell, mTextMessageCell, mHelpRequestCell })
		{
			template.gameObject.SetActive(false);
		}
		// The icon cells are built only when the parent is empty, so on a later entry the existing
		// cells and the chosen icon are kept.
		if (mIconParent.childCount == 0 && mChefCrewIconSet.Length > 0)
		{
			UpdateChefCrewIconOnCreatePanel(mChefCrewIconSet[0].m_iconId);
			for (int i = 0; i < mChefCrewIconSet.Length; i++)
			{
				RYIconPreafbCell cell = Instantiate(mIconCell, mIconParent);
				cell.gameObject.SetActive(true);
				cell.Initialise(mChefCrewIconSet[i]);
			}
		}
		// Trim('e') strips 'e' from both ends of the enum name: "eOpen" gives "Open" and "eClosed"
		// gives "Closed", since neither ends in 'e'.
		mCreateTypeText.text = mCreateType.ToString().Trim('e');
		mFlyerText.text = string.Empty;
		// Shows the cached crew before the server replies, so the right panel appears at once;
		// Refresh's reply redraws it.
		ShowCrew(ClanManager.Instance.CurrentClan);
		Refresh();
		// Started by method name and stopped in OnDialogueExitAnimationStarted. Renaming
		// RefreshChat would silently stop the polling.
		InvokeRepeating("RefreshChat", kChatRefreshTime, kChatRefreshTime);
		base.OnDialogueEntryAnimationStarted();
	}

	public override void OnDialogueExitAnimationStarted()
	{
		// Without this, the chat would keep polling after the screen has closed.
		CancelInvoke("RefreshChat");
		base.OnDialogueExitAnimationStarted();
	}

	/// <summary>
	/// A crew's page (joined), the leave or the kick confirmation closed: the crew is read again.
	/// </summary>
	public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
	{
		base.OnPopUpClosed(inData);
		// A closed popup may have joined, left or kicked, so membership and members are read
		// again.
		Refresh();
	}
	#endregion

	#region screen data population
	private void Refresh()
	{
		ClanManager.Instance.GetCurrentClanDetails((status, info) =>
		{
			// On failure the panels keep whatever they showed before, and only the flyer text
			// changes.
			if (status != RequestStatus.eSuccess)
			{
				ShowFlyerText("crew_network_error");
				return;
			}
			ShowCrew(info);
			// A null reply means no crew, so there is no chat to fetch and no help to claim.
			if (info != null)
			{
				RefreshChat();
				RYUserInterfaceManager.SharedInstance().GetClaimMessgesForCrew();
			}
		});
	}

	private void ShowCrew(ClanInfoAdvanced inInfo)
	{
		// Both checks are needed: ClanManager's membership flag and a non-null crew, which
		// Refresh's reply can lack.
		bool isMember = ClanManager.Instance.IsMemberOfClan && inInfo != null;
		mNoCrewPanel.SetActive(!isMember);
		mCrewPanel.SetActive(isMember);
		if (!isMember)
		{
			return;
		}

		mCrewNameText.text = inInfo.Name;
		ChefCrewIcon icon = GetIcon(inInfo.IconId);
		mCrewIconBase.sprite = icon != null ? icon.m_iconImageBase : null;
		mCrewIconInner.sprite = icon != null ? icon.m_iconImageInner : null;

		// Members by score, highest first; the first three ranks take badges 0 to 2, later ones the last.
		ClearChildren(mMemberParent);
		// OrderByDescending is stable, so members with equal scores keep their MemberList order;
		// rank is the position plus one.
		List<MemberInfo> members = inInfo.MemberList.OrderByDescending(o => o.Score).ToList();
		for (int i = 0; i < members.Count; i++)
		{
			RYCPlayerPrefabCell cell = Instantiate(mMemberCell, mMemberParent);
			cell.name = string.Format("Member{0}", i);
			cell.gameObject.SetActive(true);
			// The badge index is capped at the last sprite. With four sprites, ranks 1 to 4 take
			// sprites 0 to 3 and rank 7 takes sprite 3.
			cell.InitializeMember(members[i].ID, members[i].Name, (Role)members[i].Role, i + 1, members[i].Score, members[i].HelpsGiven, this, mBadgeSprites[Mathf.Min(i, mBadgeSprites.Count - 1)]);
		}
	}

	private void RefreshChat()
	{
		// A poll that fires after the player has left the crew does nothing.
		if (!ClanManager.Instance.IsMemberOfClan)
		{
			return;
		}
		ClanManager.Instance.GetMessages((status, response) =>
		{
			// Any failed or empty reply leaves the current chat rows as they are, with no flyer
			// text, since this runs every few seconds.
			if (status == RequestStatus.eSuccess && response != null && response.Status == ServerStatusCode.eOk && response.Messages != null)
			{
				ShowMessages(response.Messages);
			}
		}, kChatMessageCount, 1);
	}

	/// <summary>
	/// Oldest first. Texts and help requests have rows of their own; a help request's button helps
	/// another member while the request is open. Credited help is claimed, not shown.
	/// </summary>
	private void ShowMessages(IList<MessageInfo> inMessages)
	{
		// The whole chat is rebuilt on each poll rather than appended to.
		ClearChildren(mChatParent);
		foreach (MessageInfo info in inMessages)
		{
			// Message types not listed here get no row.
			switch (info.MessageType)
			{
				case ChatMessageType.eCreatedClan: AddChatCell(mCreateMessageCell, info); break;
				case ChatMessageType.eJoinedClan: AddChatCell(mJoinedMessageCell, info); break;
				// A kick is told as a leave by the admin naming the member in its data.
				case ChatMessageType.eLeftClan: AddChatCell(string.IsNullOrEmpty(info.Data) ? (RYChatCell)mLeftMessageCell : mKickedMessageCell, info); break;
				case ChatMessageType.eChangedRole: AddChatCell(mChangeRoleMessageCell, info); break;
				case ChatMessageType.eWantsToJoinClan: AddChatCell(mJoinRequestMessageCell, info); break;
				case ChatMessageType.eEditedClanInfo: AddChatCell(mEditedCrewMessageCell, info); break;
				case ChatMessageType.eEditedPlayerInfo: AddChatCell(mEditedMemberMessageCell, info); break;
				case ChatMessageType.eTextMessage:
					{
						TextMeshProUGUI text = Instantiate(mTextMessageCell, mChatParent);
						text.text = string.Format("{0}: {1}", info.SenderName, info.Data);
						text.gameObject.SetActive(true);
						break;
					}
				case ChatMessageType.eRequestedResource:
					{
						Button help = Instantiate(mHelpRequestCell, mChatParent);
						help.GetComponentInChildren<TextMeshProUGUI>(true).text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_ask_lives"), info.SenderName, info.CurrentLimit, info.Limit);
						// Only another member's request that is not yet filled can be helped. For
						// example, 2 of 5 is clickable, while 5 of 5, or the player's own request,
						// is not.
						help.interactable = info.SenderID != ClanManager.Instance.PlayerID && info.CurrentLimit < info.Limit;
						// Each foreach iteration has its own info, so every button helps its own
						// request.
						help.onClick.AddListener(() => OnClickHelp(info));
						help.gameObject.SetActive(true);
						break;
					}
			}
		}
	}

	private void AddChatCell(RYChatCell inTemplate, MessageInfo inInfo)
	{
		Instantiate(inTemplate, mChatParent).Initialize(inInfo);
	}

	private void ShowSearchResults(IList<ClanInfoAdvanced> inClans)
	{
		ClearChildren(mSearchResultParent);
		// The old results are cleared first, so an empty search leaves the list empty with the
		// no-result text.
		if (inClans == null || inClans.Count == 0)
		{
			ShowFlyerText("crew_search_no_result");
			return;
		}
		foreach (ClanInfoAdvanced clan in inClans)
		{
			Button row = Instantiate(mSearchResultCell, mSearchResultParent);
			row.GetComponentInChildren<TextMeshProUGUI>(true).text = clan.Name;
			row.onClick.AddListener(() => OnClickSearchResult(clan));
			row.gameObject.SetActive(true);
		}
	}

	private void ClearChildren(Transform parent)
	{
		// Destroy takes effect at the end of the frame, so rows added in the same call sit beside
		// the old ones until then.
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Destroy(parent.GetChild(i).gameObject);
		}
	}

	private ChefCrewIcon GetIcon(int inIconId)
	{
		// Returns null when no icon has the id, and callers then show null sprites.
		return mChefCrewIconSet.FirstOrDefault(o => o.m_iconId == inIconId);
	}

	private void ShowFlyerText(string inKey)
	{
		mFlyerText.text = RYLocalizationManager.SharedInstance().getLocalizedString(inKey);
	}
	#endregion

	#region components
	public void OnClickCrewType()
	{
		mCreateType = mCreateType == ClanType.eOpen ? ClanType.eClosed : ClanType.eOpen;
		mCreateTypeText.text = mCreateType.ToString().Trim('e');
	}

	public void OnClickCreateCrew()
	{
		// The name is trimmed and then filtered; a blank name stops here before any request is
		// sent.
		string name = mBadWordFilter.GetFilteredString(mCreateNameInput.text.Trim());
		if (string.IsNullOrEmpty(name))
		{
			ShowFlyerText("crew_enter_crew_name");
			return;
		}
		// The last argument is the count of level progress entries plus one, so a player with 12
		// entries sends 13.
		ClanManager.Instance.CreateClan((status, response) =>
		{
			if (status == RequestStatus.eSuccess && response != null && response.Status == ServerStatusCode.eOk)
			{
				Refresh();
			}
			else
			{
				ShowFlyerText("crew_network_error");
			}
		}, RYUserConfigManager.SharedInstance().GetUsernameInCrew(), name, mCreateType, mCurrentSelectedIcon, string.Empty, null,
			RYConfigManager.SharedInstance().ChefCrewConfig.MaxCrewCapacity, 0, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
	}

	public void OnClickSearch()
	{
		string name = mSearchInput.text.Trim();
		ClanManager.Instance.SearchClans((status, response) =>
		{
			if (status == RequestStatus.eSuccess && response != null && response.Status == ServerStatusCode.eOk)
			{
				ShowSearchResults(response.Clans);
			}
			else
			{
				ShowFlyerText("crew_network_error");
			}
		}, 1, string.IsNullOrEmpty(name) ? null : name);
	}

	/// <summary>
	/// The crew's page, where the player joins it.
	/// </summary>
	public void OnClickSearchResult(ClanInfoAdvanced inClan)
	{
		ChefCrewIcon icon = GetIcon(inClan.IconId);
		var data = new Dictionary<string, object>();
		data["clan_id"] = inClan.Id;
		data["outer_sprite"] = icon != null ? icon.m_iconImageBase : null;
		data["inner_sprite"] = icon != null ? icon.m_iconImageInner : null;
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AboutThisChef, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, data));
	}

	/// <summary>
	/// The crew conditions, shown in this screen's place; their go-on leads back here.
	/// </summary>
	public void OnClickCrewInfo()
	{
		// This screen closes without an exit animation, so the conditions screen takes its place
		// directly.
		ChangeUIExitAnimation(UserInterfaceExitAnimation.NoAnimation);
		OnBackButtonClick();
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.JoinAChefCrew);
	}

	public void OnClickSendMessage()
	{
		string text = mChatInput.text.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		// The input is cleared before the reply arrives, so on failure the typed text is not
		// restored.
		mChatInput.text = string.Empty;
		ClanManager.Instance.SendTextMessage((status, response) => OnMessageSent(status, response), text);
	}

	public void OnClickAskForLives()
	{
		// Asks for the lives missing to be full, at least 1. Three missing asks for 3, and full
		// lives still asks for 1.
		ClanManager.Instance.SendRequestMessage((status, response) => OnMessageSent(status, response), (int)NewInboxItemType.eHearts,
			Mathf.Max(1, RYEnergyController.SharedInstance().GetRemainingEnergyToBeFull()));
	}

	public void OnClickHelp(MessageInfo inRequest)
	{
		ClanManager.Instance.SendHelp((status, response) => OnMessageSent(status, response), inRequest.MessageID);
	}

	private void OnMessageSent(RequestStatus inStatus, ServerBasicData inResponse)
	{
		if (inStatus == RequestStatus.eSuccess && inResponse != null && inResponse.Status == ServerStatusCode.eOk)
		{
			// A successful send, ask or help shows in the chat at once instead of at the next
			// poll.
			RefreshChat();
		}
		else
		{
			ShowFlyerText("crew_network_error");
		}
	}

	public void OnClickLeaveCrew()
	{
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ConfirmLeaveCrew);
	}
	#endregion
}
