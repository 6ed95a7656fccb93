using Almevia;
using Almevia.UserInterface;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inbox of rewards waiting to be claimed, a cell for each when it opens. Its cells ask it for the
/// item and sender icons, share its one claim at a time (CAN_CLAIM), borrow its flyer image and tell it
/// of each claim.
/// </summary>
public class RYUIScreenNewInbox : RYUserInterface
{
	[SerializeField] private Image m_flyerObject;
	[SerializeField] private TextMeshProUGUI m_flyerText;
	// Indexed by NewInboxItemType and by NewInboxItemSourceEnum.
	[SerializeField] private Sprite[] m_itemSprites;
	[SerializeField] private Sprite[] m_profileSprites;
	[SerializeField] private RYUIScreenNewInboxCellDetails m_inboxCellPrefab;
	[SerializeField] private Transform m_inboxCellParent;

	private bool m_canClaim = true;
	private bool m_tweenPlaying;

	public bool CAN_CLAIM
	{
		get { return m_canClaim; }
		set { m_canClaim = value; }
	}

	public Image FlyerObject
	{
		get { return m_flyerObject; }
	}

	/// <summary>
	/// One cell for each item waiting in the player's inbox, and one for each crew member's help
	/// claimed from the crew (a life, with the helper's name).
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		List<NewInboxData> items = RYUserConfigManager.SharedInstance().GetInboxItem();
		RYCrewHelpMessagePooling.CachedMessageInfo crewHelp = RYUserConfigManager.SharedInstance().GetCachedCrewMessages();
		if (crewHelp != null && crewHelp.mCachedRequests != null)
		{
			foreach (RYCrewHelpMessagePooling.CrewHelpedRequest help in crewHelp.mCachedRequests)
			{
				items.Add(new NewInboxData(1, help.SenderName, NewInboxItemSourceEnum.eClanHelp, help.ItemType, help.MessageId) { CREW_MESSAGE = help });
			}
		}
		foreach (NewInboxData item in items)
		{
			RYUIScreenNewInboxCellDetails cell = Instantiate(m_inboxCellPrefab, m_inboxCellParent);
			cell.Initialise(item, null);
		}
		base.OnDialogueEntryAnimationStarted();
	}

	public Sprite GetItemSpriteForType(NewInboxItemType inType)
	{
		int index = (int)inType;
		return index >= 0 && index < m_itemSprites.Length ? m_itemSprites[index] : null;
	}

	public Sprite GetProfilSpriteForType(NewInboxItemSourceEnum inSource)
	{
		int index = (int)inSource;
		return index >= 0 && index < m_profileSprites.Length ? m_profileSprites[index] : null;
	}

	/// <summary>
	/// One message at a time: it rises 200 units over 2 s and fades over 3 s; a message sent while
	/// another shows is dropped.
	/// </summary>
	public void AnimateFlyerText(string inText)
	{
		if (m_tweenPlaying)
		{
			return;
		}
		m_tweenPlaying = true;
		m_flyerText.gameObject.SetActive(true);
		m_flyerText.text = inText;
		m_flyerText.color = Color.white;
		m_flyerText.transform.localPosition = new Vector3(0f, -750f, 0f);
		m_flyerText.transform.DOLocalMoveY(-550f, 2f);
		m_flyerText.DOFade(0f, 3f).SetEase(Ease.InExpo).OnComplete(() => m_tweenPlaying = false);
	}

	/// <summary>
	/// A claim was credited: every cell refreshes, which hides the emptied ones, stops the claiming
	/// cell's loader and opens claiming again.
	/// </summary>
	public void OnItemClaim(NewInboxItemType inType)
	{
		foreach (RYUIScreenNewInboxCellDetails cell in GetComponentsInChildren<RYUIScreenNewInboxCellDetails>())
		{
			cell.RefreshCell();
		}
	}
}
