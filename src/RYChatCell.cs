using UnityEngine;
using ZaldaLia.ClanSystem;

/// <summary>
/// A crew chat message cell. The chat hands it its message (Initialize); each kind of message fills
/// its own texts in OnInitialize. Reset empties the cell and hides it, as when its message is
/// answered or does not apply.
/// </summary>
public abstract class RYChatCell : MonoBehaviour
{
	protected MessageInfo mMessageInfo;

	protected abstract void OnInitialize();

	protected abstract void OnReset();

	public void Initialize(MessageInfo inMessageInfo)
	{
		mMessageInfo = inMessageInfo;
		gameObject.SetActive(true);
		OnInitialize();
	}

	protected void Reset()
	{
		OnReset();
		mMessageInfo = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The crew server's answer to a join request taken or turned down here. Once the server has it,
	/// the crew's details are fetched again so that the member list shows the change.
	/// </summary>
	protected void OnJoinRequestActions(ServerStatusCode inStatus)
	{
		if (inStatus == ServerStatusCode.eOk)
		{
			ClanManager.Instance.GetCurrentClanDetails((status, info) => { });
		}
	}
}
