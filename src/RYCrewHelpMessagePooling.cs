/*
 * Claims, in bulk, crew chat messages that credit a resource to the local player, and keeps a
 * persisted list of claimed messages keyed by clan id and message id. PoolAllCrewClaimMessages
 * filters the messages, loads the saved list and starts the ClaimAllMessges coroutine. That
 * coroutine fires one claim request per message, then polls until every callback has removed its
 * message, and finally saves and clears the processing flag. StopProcessing ends the coroutine and
 * makes later callbacks do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZaldaLia.ClanSystem;
using Almevia;
using UnityEngine;

public class RYCrewHelpMessagePooling : MonoBehaviour
{
	private static RYCrewHelpMessagePooling mInstance;

	/// <summary>
	/// Record of one claimed help message; Json.NET uses the JsonConstructor-marked constructor
	/// when reading it back.
	/// </summary>
	public class CrewHelpedRequest
	{
		[JsonProperty("n")]
		private string mDonorName;

		[JsonProperty("c")]
		private string mClanId;

		[JsonProperty("m")]
		private string mTargetMessageId;

		[JsonProperty("i")]
		private Almevia.NewInboxItemType mItemType;

		[JsonConstructor]
		public CrewHelpedRequest(string inDonorName, string inClanId, string inTargetMessageId, Almevia.NewInboxItemType inItemType)
		{
			mDonorName = inDonorName;
			mClanId = inClanId;
			mTargetMessageId = inTargetMessageId;
			mItemType = inItemType;
		}

		public CrewHelpedRequest(ZaldaLia.ClanSystem.MessageInfo info,string inClanId)
		{
			mDonorName = info.SenderName;
			mClanId = inClanId;
			mTargetMessageId = info.MessageID;
			// The message's Limit value is cast directly to the inbox item type.
			mItemType = (Almevia.NewInboxItemType)info.Limit;
		}

		[JsonIgnore]
		public string SenderName
		{
			get
			{
				return mDonorName;
			}
		}

		[JsonIgnore]
		public Almevia.NewInboxItemType ItemType
		{
			get
			{
				return mItemType;
			}
		}

		[JsonIgnore]
		public string ClanId
		{
			get
			{
				return mClanId;
			}
		}

		[JsonIgnore]
		public string MessageId
		{
			get
			{
				return mTargetMessageId;
			}
		}
	}

	public class CachedMessageInfo
	{
		[JsonProperty("req")]
		public List<CrewHelpedRequest> mCachedRequests;

		public CachedMessageInfo(List<CrewHelpedRequest> inCachedRequests)
		{
			mCachedRequests = inCachedRequests;
		}
	}
	
	private List<CrewHelpedRequest> mCachedHelpRequests = new List<CrewHelpedRequest>();
	private List<ZaldaLia.ClanSystem.MessageInfo> mFilteredMessages = new List<ZaldaLia.ClanSystem.MessageInfo>();
	private bool mIsProcessingMessages;

	

	private void OnEnable()
	{
		mInstance = this;
	}

	/// <summary>
	/// Returns the instance set in OnEnable, or, when none exists yet, creates a GameObject with
	/// this component under the utility manager controller.
	/// </summary>
	public static RYCrewHelpMessagePooling Instance
	{
		get
		{
			if (null == mInstance)
			{
				var lUtilityManagerGO = RYUtilityManagerController.GetController();
				var lGO = new GameObject("RYCrewHelpMessagePooling");
				lGO.transform.SetParent(lUtilityManagerGO.transform);
				mInstance = lGO.AddComponent<RYCrewHelpMessagePooling>();
			}

			return mInstance;
		}
		
	}

	private void ClaimMessage(ZaldaLia.ClanSystem.MessageInfo inMessage)
	{		
		ClanManager.Instance.ClaimReceivedResource((reqStatus, data) =>
		{	
			// Callbacks arriving after StopProcessing are ignored entirely, so their messages are
			// neither cached nor removed from the list.
			if (mIsProcessingMessages)
			{
				if (reqStatus == RequestStatus.eSuccess)
				{
					if (data.Status == ServerStatusCode.eOk)
					{		
						// A matching message id in the current clan means the message is already
						// cached, so no duplicate is added.
						var lCachedMsg = mCachedHelpRequests.Find(msg => msg.MessageId == inMessage.MessageID && msg.ClanId == ClanManager.Instance.ClanID);
						if (null == lCachedMsg)
						{
							mCachedHelpRequests.Add(new CrewHelpedRequest(inMessage, ClanManager.Instance.ClanID));
							SaveCachedMessages(false);
						}
					}
				}

				// The message is removed whether the claim succeeded or not; this removal is what
				// lets the coroutine's wait loop end.
				if (null != mFilteredMessages)
				{
					mFilteredMessages.Remove(inMessage);
				}
			}			
		}, inMessage.MessageID);
	}

	public bool IsProcessingMessage
	{
		get
		{
			return mIsProcessingMessages;
		}
	}

	public void StopProcessing()
	{
		// Stopping by name matches the string-based StartCoroutine call in
		// PoolAllCrewClaimMessages.
		this.StopCoroutine("ClaimAllMessges");
		mIsProcessingMessages = false;
	}

	IEnumerator ClaimAllMessges()
	{
		for (int i = 0; i < mFilteredMessages.Count; i++)
		{
			ClaimMessage(mFilteredMessages[i]);
		}

		// Polls every RYConstants.kPointOneTwoSeconds until all claim callbacks have removed their
		// messages.
		while (mFilteredMessages.Count > 0f)
		{
			yield return RYConstants.kPointOneTwoSeconds;
		}	
		
		SaveCachedMessages();
		mIsProcessingMessages = false;
	}

	/// <summary>
	/// Merges the in-memory cache into the saved list, skipping entries whose clan id and message
	/// id are already present, then writes the merged list back.
	/// </summary>
	private void SaveCachedMessages(bool isImmediateSave = true)
	{
		var lSaveMessageObj = RYUserConfigManager.SharedInstance().GetCachedCrewMessages();
		var lMessages = lSaveMessageObj?.mCachedRequests;
		if (null == lMessages)
		{
			lMessages = new List<CrewHelpedRequest>();
		}

		if (null != mCachedHelpRequests)
		{
			for (int i = 0; i < mCachedHelpRequests.Count; i++)
			{				
				var lCachedMsg = lMessages.Find(msg => msg.ClanId == mCachedHelpRequests[i].ClanId && msg.MessageId == mCachedHelpRequests[i].MessageId);
				if (null == lCachedMsg)
				{
					lMessages.Add(mCachedHelpRequests[i]);
				}				
			}
		}
				
		RYUserConfigManager.SharedInstance().SaveCachedCrewMessages(new CachedMessageInfo(lMessages),true);		
	}

	public void PoolAllCrewClaimMessages(List<MessageInfo> inAllMessages)
	{
		// A call made while a batch is still running is ignored.
		if (!mIsProcessingMessages)
		{
			mIsProcessingMessages = true;
			if (null == inAllMessages)
			{
				mIsProcessingMessages = false;
				return;
			}

			if (null == mFilteredMessages)
			{
				mFilteredMessages = new List<MessageInfo>();				
			}

			mFilteredMessages.Clear();

			// Keeps only credited-resource messages whose Data equals the local player id.
			mFilteredMessages = inAllMessages.FindAll(msg => msg != null
						&& msg.MessageType == ChatMessageType.eCreditedResource
						&& msg.Data == ClanManager.Instance.PlayerID);

			if (null == mFilteredMessages || mFilteredMessages.Count == 0)
			{
				mIsProcessingMessages = false;
				return;
			}

			{
				// Loads the saved list so that ClaimMessage checks for duplicates against what
				// earlier batches stored.
				var lSaveMessageObj = RYUserConfigManager.SharedInstance().GetCachedCrewMessages();
				mCachedHelpRequests = lSaveMessageObj?.mCachedRequests;
				if (null == mCachedHelpRequests)
				{
					mCachedHelpRequests = new List<CrewHelpedRequest>();
				}
			}

			this.StartCoroutine("ClaimAllMessges");
		}
	}
}
