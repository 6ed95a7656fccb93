using System;
using System.Collections.Generic;
using UnityEngine;

namespace RensaVo
{
	public enum eGameActivityType
	{
		eCoreLoop,
		eTrading,
		ePayer,
		eAdView
	}

	public enum eGameCurrencyActivityType
	{
		eCurrencySource,
		eCurrencySink
	}

	/// <summary>
	/// Adds up what the player does for RensaVo's learning: weightage per activity type
	/// ("eCoreLoop"...), currency amounts per source or sink and currency id ("eCurrencySink_0"...)
	/// and purchases ("iap"). The totals are kept in gamelearning.dat and, when the game is paused
	/// with the SDK initialized, posted as EReq_PostMLDetails; a success reply starts them anew.
	/// </summary>
	public class GameLearningDataManager : STEAutoSingletonManager<GameLearningDataManager>
	{
		private const string kFileName = "gamelearning.dat";
		private Dictionary<string, object> mLearningData;

		public override void InitManager()
		{
			if (mLearningData == null)
			{
				mLearningData = STEUtilities.ReadDictionaryFromFile(kFileName) ?? new Dictionary<string, object>();
			}
		}

		public void TrackGameActivity(eGameActivityType inActivityType, uint inWeightage)
		{
			Add(inActivityType.ToString(), inWeightage);
		}

		public void TrackCurrencyActivity(uint inCurrencyId, eGameCurrencyActivityType inActivityType, uint inAmount)
		{
			Add(inActivityType + "_" + inCurrencyId, inAmount);
		}

		public void TrackIAPActivity()
		{
			Add("iap", 1);
		}

		private void Add(string inKey, long inAmount)
		{
			object total;
			mLearningData[inKey] = (mLearningData.TryGetValue(inKey, out total) ? Convert.ToInt64(total) : 0L) + inAmount;
		}

		void OnApplicationPause(bool isPaused)
		{
			if (!isPaused)
			{
				return;
			}
			STEUtilities.SaveDictionaryToFile(mLearningData, kFileName);
			RensaVoEventsManager events = STEAutoSingletonManager<RensaVoEventsManager>.Instance;
			if (mLearningData.Count == 0 || !events.IsInitialized() || Application.internetReachability == NetworkReachability.NotReachable)
			{
				return;
			}
			Dictionary<string, object> sent = new Dictionary<string, object>(mLearningData);
			Dictionary<string, object> message = new Dictionary<string, object>();
			message[STEServerConstants.kREQUESTKEY_TOKEN] = events.GetDeviceToken();
			message[STEServerConstants.kREQUESTKEY_DATA] = sent;
			STEAutoSingletonManager<STEServerInterface>.Instance.PostReqest(eSTEMessageType.EReq_PostMLDetails, message, (response) =>
			{
				Dictionary<string, object> reply = response.m_data as Dictionary<string, object>;
				Dictionary<string, object> replyData = (reply != null && reply.ContainsKey(STEServerConstants.kREQUESTKEY_MESSAGE_DATA)) ? reply[STEServerConstants.kREQUESTKEY_MESSAGE_DATA] as Dictionary<string, object> : null;
				if (response.m_status == eSTEResponseStatus.Success && replyData != null && replyData.ContainsKey(STEServerConstants.kREQUESTKEY_MESSAGE_STATUS)
					&& Convert.ToInt32(replyData[STEServerConstants.kREQUESTKEY_MESSAGE_STATUS]) == (int)eServerResponseStatus.Success)
				{
					// Only what was sent is taken off; activity tracked meanwhile stays.
					foreach (KeyValuePair<string, object> sentTotal in sent)
					{
						Add(sentTotal.Key, -Convert.ToInt64(sentTotal.Value));
						if (Convert.ToInt64(mLearningData[sentTotal.Key]) == 0L)
						{
							mLearningData.Remove(sentTotal.Key);
						}
					}
					STEUtilities.SaveDictionaryToFile(mLearningData, kFileName);
				}
			});
		}
	}
}
