/*
 * A lazily created singleton component, attached under the utility controller object, subscribes
 * to three SDK callbacks and starts the SDK against the live server. When initialization succeeds
 * it marks itself ready, reports game launch, requests churn details, sends any device token
 * buffered earlier, and asks for free credits. The check_* requests, GetCountryString and token
 * sending do nothing until that flag is set, and OfferSeen retries every two seconds until it is.
 * Incoming payloads are unpacked and each matching config type is forwarded to the offer bundle or
 * config manager, with reach reported per match, while churn details update a cached churn segment
 * and a stored country code.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Almevia;
using RensaVo;
using System;
/// <summary>
/// Bridges the game to the RensaVo service. It reports player events and routes received offer,
/// free-credit and reward data to the config and offer managers.
/// </summary>
public class RYRobinHoodEventManager : MonoBehaviour {

	/// <summary>
	/// Created on the first SharedInstance call and reused afterwards; nothing here clears it.
	/// </summary>
	private static RYRobinHoodEventManager m_GlobalRef;

	/// <summary>
	/// Holds a token passed to SendPushDeviceToken before init so the init callback can send it;
	/// emptied once sent.
	/// </summary>
	private string m_deviceToken = string.Empty;
	/// <summary>
	/// Set true only by a successful init callback and false by a failed one.
	/// </summary>
	private bool m_isInitialized = false;
    private bool m_isDeviceTokenSent = false;

    /// <summary>
    /// Starts at low churning and changes only when churn details carry a churn_seg of 1 to 4; any
    /// other number leaves the last value in place.
    /// </summary>
    private ChurnType m_identifiedChurnType = ChurnType.eLowChurning;

    #region Manager Methods

    /// <summary>
    /// First call builds a GameObject named RobinHoodManager under the controller object, adds this
    /// component to it and runs InitRobinHoodManager once; later calls return the cached instance.
    /// </summary>
    public static RYRobinHoodEventManager SharedInstance() {
        if( m_GlobalRef == null ) {

			GameObject controllerObject = RYUtilityManagerController.GetController();
            GameObject _ApMgr = new GameObject("RobinHoodManager");
			_ApMgr.transform.SetParent(controllerObject.transform);
            m_GlobalRef = _ApMgr.AddComponent<RYRobinHoodEventManager>();


			m_GlobalRef.InitRobinHoodManager();
		}

		return m_GlobalRef;
	}

	#endregion

	#region Registered Event Methods

	private void InitRobinHoodManager() {

		// Subscribing before Init means a completion callback raised during Init still reaches
		// this component.
		RensaVoEventsManager.OnSDKInitalizationComplete += OnSDKInitalizationComplete;
		RensaVoEventsManager.OnDidRecieveRensaVoData += OnDidRecieveRensaVoData;
		RensaVoEventsManager.OnDidRecieveChurnDetails += OnDidRecieveChurnDetails;


        #region live
        // Server choice and debug logging are set before Init is called.
        STEAutoSingletonManager<RensaVoEventsManager>.Instance.EnableServer(eSTEServerType.live_server);
		STEAutoSingletonManager<RensaVoEventsManager>.Instance.EnableDebugLogs(false);
		STEAutoSingletonManager<RensaVoEventsManager>.Instance.Init("YOUR_APP_ID",
			"YOUR_APP_SECRET");
        #endregion


    }

	#endregion

	#region Plugin Callback Methods
	private void OnSDKInitalizationComplete(bool success) {
		if(success) {
			// The flag is set first because GetCountryString, SendPushDeviceToken and
			// CheckForRobinhoodFreeCredits below each do nothing while it is false.
			m_isInitialized = true;
            STEAutoSingletonManager<RensaVoEventsManager>.Instance.GameLaunchComplete();
			GetCountryString();

			// A non-empty stored token means SendPushDeviceToken was called before init finished.
			if(!m_isDeviceTokenSent && !string.Equals(m_deviceToken, string.Empty) ) {
				SendPushDeviceToken( m_deviceToken );
			}

			SendCustomUserDetail( "device_configuration" ,RYUtilities.DEVICE_CATEGORY.ToString() );

            CheckForRobinhoodFreeCredits();
        }
		else  {
			//Plugin initilisation failed
			m_isInitialized = false;
		}

	}
	/// <summary>
	/// Expects the payload as id plus what, then message, then text dictionaries, and walks every
	/// config type against the text dictionary. One payload can match several types, and each match
	/// calls OfferRecieved again with the same id; for example, text holding both the special-offer
	/// key and the free-credit key reports reach twice.
	/// </summary>
	public void OnDidRecieveRensaVoData(Dictionary<string, object> rensavoDataDict) {

		RYUtilities.LogText(" ********************************************* Robin hood data recieved");
        List<object> rewardConfigList = null;
		Dictionary<string, object> specialOfferDataConfig = null;

		if (rensavoDataDict != null) {

			try
			{
				RYUtilities.LogError("roobinhood data recieved");

                // A missing key or a null middle level throws inside the try and is only logged;
                // if text is not a dictionary the cast yields null without throwing. In both cases
                // nothing is forwarded.
                specialOfferDataConfig = (((rensavoDataDict["what"] as Dictionary<string, object>)["message"] as Dictionary<string, object> )["text"] ) as Dictionary<string ,object>;

			}
			catch
			{
				RYUtilities.LogError("key not found in roobinhood");
			}


			if (specialOfferDataConfig != null) {

                // rensavoDataDict["id"] is read outside the try, so a payload without "id" throws
                // here. It is used both as an int for reach tracking and as a string campaign key.
                int eventID = System.Convert.ToInt32(rensavoDataDict["id"]);
				string campaignId = rensavoDataDict["id"].ToString();

                foreach (RobinHoodConfigType configType in Enum.GetValues(typeof( RobinHoodConfigType ) ) ) {

					// getStringForType gives the key under which this config type is looked up in
					// the text dictionary.
					string keyForType = RYRobinHoodConfigManager.SharedInstance().getStringForType( configType );

					if (configType == RobinHoodConfigType.eSpecialOffers) {

						if(specialOfferDataConfig.ContainsKey(keyForType) ) {
							
							// Writes the campaign id into the received text dictionary itself,
							// then passes that whole dictionary, not just the special-offer entry,
							// keyed by campaign id.
							specialOfferDataConfig["SpecialOffer_CampaignID"] = rensavoDataDict["id"];
							KeyValuePair<string, object> specialOffergDataKV = new KeyValuePair<string, object>( campaignId, specialOfferDataConfig );
							RYSpecialOfferManagerBundle.SharedInstance().UpdateDataBundleFromRobinHood( specialOffergDataKV );
							OfferRecieved(eventID);
						}

					} else if (configType == RobinHoodConfigType.eFreeCredit) {
						//Free Credit data
						if (specialOfferDataConfig.ContainsKey(keyForType)) {

							// If the entry is not a dictionary, the as cast passes null to
							// updateData.
							Dictionary<string, object> freeCreditConfig = specialOfferDataConfig[keyForType] as Dictionary<string, object>;
							RYRobinHoodConfigManager.SharedInstance().updateData(configType, freeCreditConfig, campaignId);
							OfferRecieved(eventID);
						}

					} else {
						if (specialOfferDataConfig.ContainsKey(keyForType)) {

							// Every other config type is expected to hold a list; a non-list entry
							// is passed on as null.
							rewardConfigList = specialOfferDataConfig[keyForType] as List<object>;
							RYRobinHoodConfigManager.SharedInstance().updateData(configType, rewardConfigList, campaignId);
							OfferRecieved(eventID);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// rensavoDataDict is dereferenced without a null check. The country code is persisted for later
	/// use by other data code.
	/// </summary>
	private void OnDidRecieveChurnDetails(Dictionary<string, object> rensavoDataDict) {
		// Both cn and churn_seg are optional; each is applied only when its key is present.
		if( rensavoDataDict.ContainsKey("cn") ) {
			string countryCode = rensavoDataDict["cn"].ToString();
			PlayerPrefs.SetString("country_code_for_common_data", countryCode);
		}

		if (rensavoDataDict.ContainsKey("churn_seg"))
		{
			// Convert.ToInt32 throws on a value it cannot convert, such as a non-numeric string.
			switch (Convert.ToInt32(rensavoDataDict["churn_seg"] ))
			{
				case 1:
					m_identifiedChurnType = ChurnType.eLowChurning;
					break;
				case 2:
					m_identifiedChurnType = ChurnType.eModerateChurning;
					break;
				case 3:
					m_identifiedChurnType = ChurnType.eHighChurning;
					break;
				case 4:
					m_identifiedChurnType = ChurnType.eChurned;
					break;
			}
		}

	}

	#endregion

	#region Public Methods

	public void SetCustomUserID(string customId) {
		STEAutoSingletonManager<RensaVoEventsManager>.Instance.SetCustomUserID(customId);
	}


	/// <summary>
	/// Has no init check, so a call before init goes straight to the SDK; campaign id 998 is never
	/// reported.
	/// </summary>
	public void OfferRecieved(int campaignID) {
        
		if(campaignID != 998) {
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.RensavoReached(campaignID);
		}
	}

	/// <summary>
	/// Before init this schedules a retry two seconds later, and keeps rescheduling while the flag
	/// stays false, so after a failed init the retries continue indefinitely.
	/// </summary>
	public void OfferSeen(int campaignID) {
        
		if( m_isInitialized ) {
			if(campaignID != 998) {
				STEAutoSingletonManager<RensaVoEventsManager>.Instance.RensavoViewed(campaignID);
			}
		}
		else {
			StartCoroutine( OfferSeenCoRoutine(campaignID) );
		}

	}

	private IEnumerator OfferSeenCoRoutine(int campaignID) {
        
		yield return new WaitForSeconds(2);
		OfferSeen(campaignID);
	}
	

	/// <summary>
	/// Like OfferRecieved, skips id 998 and does not wait for init.
	/// </summary>
	public void OfferPurchased(int campaignID) {
		if(campaignID != 998) {
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.RensavoConverted(campaignID);
		}
	}

	/// <summary>
	/// Currency is always sent as USD whatever the price source, and the purchase is also recorded
	/// with the game learning tracker.
	/// </summary>
	public void SendInAppEvent( string productName, string productID, double price) {
		STEInAppEvent inAppEvent = new STEInAppEvent ();
		inAppEvent.eventName = "iap_purchased";
		inAppEvent.productCost = price;
		inAppEvent.currencyCode = "USD";
		inAppEvent.productName = productName;
		inAppEvent.productID = productID;

		STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendInAppEvent (inAppEvent);

        STEAutoSingletonManager<GameLearningDataManager>.Instance.TrackIAPActivity();
    }

	public void SendLevelUpEvent() {
		// Counts failed attempts on the level numbered LevelProgress.Count and adds the winning
		// attempt; two failures on level 5 give level_attempt 3 and level_number 5.
		int failedCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
		failedCount = failedCount + 1; // (last attempt)
		STEvent eventLevelUp = new STEvent();
		eventLevelUp.eventName = "levelup";
		Dictionary<string, System.Object> attrLevelUp = new Dictionary<string, System.Object>();
		attrLevelUp["level_attempt"] = failedCount;
		attrLevelUp["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
		eventLevelUp.attributes = attrLevelUp;
		STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent(eventLevelUp);
	}

	public void SendUserEvent() {
		STEUserEvent inUserData = new STEUserEvent ();

		inUserData.gcID = string.Empty;
		Dictionary<string, System.Object> dictUserData = new Dictionary<string, System.Object>();
		// Reports the next level to play, one past the completed count.
		dictUserData["l"] = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		dictUserData["stars"] = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
		dictUserData["goldbars"] = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

		if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled()) {
			// With unlimited lives active a fixed 1000 is reported instead of the current energy.
			dictUserData["heartcount"] = 1000;
		} else {
			dictUserData["heartcount"] = RYEnergyController.SharedInstance().GetCurrentEnergy();
		}

		dictUserData["picker"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
		dictUserData["colorbomb"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
		dictUserData["swaper"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
		dictUserData["magicwand"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
		dictUserData["total_boosters"] = RYUserConfigManager.SharedInstance().GetTotalBoosterCount();
		// Weights used boosters as smasher 1, swapper 2, color bomb 3 and magic wand 5; four
		// smashers and one wand score 4 + 5 = 9.
		dictUserData["booster_spent_score"] = (RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed(VirtualPurchaseItems.eSmasher) * 1 + RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed(VirtualPurchaseItems.eSwapper) * 2 +
            RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed(VirtualPurchaseItems.eColorBomb) * 3 + RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed(VirtualPurchaseItems.eMagicWand) * 5);
		// The +1f makes this a float division that cannot divide by zero; 3 chef purchases after 5
		// levels give 3 / 6 = 0.5.
		dictUserData["booster_tendency"] = RYUserConfigManager.SharedInstance().GetChefPurchasedCount() / (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1f);
		dictUserData["chef_purchase_count"] = RYUserConfigManager.SharedInstance().GetChefPurchasedCount();
		// Weights gifts 2, shares 10 and invites 100; three gifts and one invite score 6 + 100 =
		// 106.
		dictUserData["social_player"] = (RYUserConfigManager.SharedInstance().GetSocialActivityCount(SocialActivities.eSendGifts) * 2 +
            RYUserConfigManager.SharedInstance().GetSocialActivityCount(SocialActivities.eShares) * 10 +
            RYUserConfigManager.SharedInstance().GetSocialActivityCount(SocialActivities.eInvites) * 100);

        int config_key = RYUserConfigManager.SharedInstance().GetABTestingConfig ();
		// A config of -1 leaves schema out of the details.
		if(config_key != -1){
            dictUserData["schema"] = config_key;
           }
        dictUserData["idfa"] = RYUtilities.GetDeviceIdentifier();

        inUserData.details = dictUserData;
        STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendUserEvent(inUserData);
	}

    /// <summary>
    /// Sends a user event whose details hold just this one name and value, without waiting for
    /// init.
    /// </summary>
    public void SendCustomUserDetail(string paramName,object paramValue) {
        STEUserEvent inUserData = new STEUserEvent();
        
        Dictionary<string, System.Object> dictUserData = new Dictionary<string, System.Object>();
        dictUserData[paramName] = paramValue;

        inUserData.details = dictUserData;
        STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendUserEvent(inUserData);
    }

    public void SendUserSkillUserEvent() {
        STEUserEvent inUserData = new STEUserEvent();

        Dictionary<string, System.Object> dictUserData = new Dictionary<string, System.Object>();
        float belowOptimalPercentage, aboveOptimalPercentage, optimalPercentage;
        // The out arguments come back in the order optimal, above, below, which differs from the
        // local declaration order.
        RYUserConfigManager.SharedInstance().LifeTimeValueOfSkillLevel(out optimalPercentage, out aboveOptimalPercentage, out belowOptimalPercentage);
        dictUserData["user_skill_optimal_percent"] = optimalPercentage;
        dictUserData["user_skill_high_percent"] = aboveOptimalPercentage;
        dictUserData["user_skill_low_percent"] = belowOptimalPercentage;

        inUserData.details = dictUserData;
        STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendUserEvent(inUserData);
    }

    /// <summary>
    /// Before init the request is dropped, not queued.
    /// </summary>
    public void CheckForSpecialOffersEvent() {
		if( m_isInitialized ) {
			int failedCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
			failedCount = failedCount + 1; // (last attempt)
			STEvent eventCheckOffer = new STEvent();
			eventCheckOffer.eventName = "check_special_offers";
			Dictionary<string, System.Object> attrCheckOffer = new Dictionary<string, System.Object>();
			attrCheckOffer["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			eventCheckOffer.attributes = attrCheckOffer;
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent(eventCheckOffer);
		}
	}

	/// <summary>
	/// Called from the init callback once ready, and callable again later; sends only the current
	/// level count.
	/// </summary>
	public void CheckForRobinhoodFreeCredits() {
		if( m_isInitialized ) {
			STEvent eventCheckOffer = new STEvent();
			eventCheckOffer.eventName = "check_free_credits";
			Dictionary<string, System.Object> attrCheckOffer = new Dictionary<string, System.Object>();
			attrCheckOffer["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			eventCheckOffer.attributes = attrCheckOffer;
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent( eventCheckOffer );
		}
	}

	public void CheckForUnlimitedLives() {
		if (m_isInitialized) {
			STEvent eventCheckOffer = new STEvent();
			eventCheckOffer.eventName = "check_unlimited_lives";
			Dictionary<string, System.Object> attrCheckOffer = new Dictionary<string, System.Object>();
			attrCheckOffer["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			eventCheckOffer.attributes = attrCheckOffer;
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent(eventCheckOffer);
		}
	}

    public void CheckForEasyLevelOnIAP() {
		if( m_isInitialized ) {
			STEvent eventCheckOffer = new STEvent();
			eventCheckOffer.eventName = "check_easy_levels";
			Dictionary<string, System.Object> attrCheckOffer = new Dictionary<string, System.Object>();
			attrCheckOffer["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			eventCheckOffer.attributes = attrCheckOffer;
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent( eventCheckOffer );
		}
	}

	/// <summary>
	/// The request is sent only while currentCustomMaxAttempts returns -1; any other value skips
	/// it.
	/// </summary>
	public void CheckForCustomMaxAttempts() {
		if (m_isInitialized) {
			int isOptedForCustomMaxAttempt = RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts();
			if (isOptedForCustomMaxAttempt == -1) {
				STEvent eventCheckOffer = new STEvent();
				eventCheckOffer.eventName = "check_custom_max_attempts";
				Dictionary<string, System.Object> attrCheckOffer = new Dictionary<string, System.Object>();
				attrCheckOffer["level_number"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
				eventCheckOffer.attributes = attrCheckOffer;
				STEAutoSingletonManager<RensaVoEventsManager>.Instance.SendEvent(eventCheckOffer);
			}
		}
	}

	/// <summary>
	/// Before init the token is stored for the init callback; a second call before init replaces
	/// the stored token.
	/// </summary>
	public void SendPushDeviceToken(string deviceToken) {

		if( m_isInitialized ) {
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.RegisterRemoteNotificationsWithDeviceToken(deviceToken);
			m_isDeviceTokenSent = true;
			m_deviceToken = string.Empty;
		}
		else {
			m_isDeviceTokenSent = false;
			m_deviceToken = deviceToken;
		}
	}

	/// <summary>
	/// Only triggers a churn details request; the country code arrives later through
	/// OnDidRecieveChurnDetails, and the returned string is empty in every case.
	/// </summary>
	public string GetCountryString() {
		string toReturn = string.Empty;
		if( m_isInitialized ) {
			STEAutoSingletonManager<RensaVoEventsManager>.Instance.GetChurnDetails();
		}

		return toReturn;
	}

	/// <summary>
	/// Every call also writes the churn type as an int to PlayerPrefs.
	/// </summary>
	public ChurnType GetRobinhoodChurnType() {
		PlayerPrefs.SetInt("editor_churn_change_factor", (int)m_identifiedChurnType);
		return m_identifiedChurnType;
	}

    public void GameSyncFromDeviceID(string previousID) {
        STEAutoSingletonManager<RensaVoEventsManager>.Instance.GameSyncCompleted(previousID);
    }

    public void GameLearningEvent(string fromPlace, RobinHoodGameActivityType activityType, int weightage)
    {
        eGameActivityType gameActivityType = GetActivityType(activityType);
        // Under default unchecked conversion a negative weightage becomes a large unsigned value.
        STEAutoSingletonManager<GameLearningDataManager>.Instance.TrackGameActivity(gameActivityType, (uint)weightage);
    }

    public void SinksSorcesEvent(RobinhoodCurrencyType curencyType,RobinhoodSinksSorces activityType, long amount)
    {
        // The currency enum value is passed as its number, and amounts outside the uint range are
        // truncated by the cast.
        STEAutoSingletonManager<GameLearningDataManager>.Instance.TrackCurrencyActivity((uint)curencyType, GetCurencyActivityType(activityType), (uint)amount);
    }

    /// <summary>
    /// Any activity type not listed falls back to eAdView.
    /// </summary>
    private eGameActivityType GetActivityType(RobinHoodGameActivityType activityType)
    {
        eGameActivityType _activityType = eGameActivityType.eAdView;

        switch (activityType)
        {
            case RobinHoodGameActivityType.eAdView: _activityType = eGameActivityType.eAdView; break;
            case RobinHoodGameActivityType.eCoreLoop: _activityType = eGameActivityType.eCoreLoop; break;
            case RobinHoodGameActivityType.ePayer: _activityType = eGameActivityType.ePayer; break;
            case RobinHoodGameActivityType.eTrading: _activityType = eGameActivityType.eTrading; break;
        }
        return _activityType;
    }

    /// <summary>
    /// Any value not listed falls back to eCurrencySink.
    /// </summary>
    private eGameCurrencyActivityType GetCurencyActivityType(RobinhoodSinksSorces activityType)
    {
        eGameCurrencyActivityType currencyActivityType = eGameCurrencyActivityType.eCurrencySink;

        switch (activityType)
        {

            case RobinhoodSinksSorces.eSinks: currencyActivityType = eGameCurrencyActivityType.eCurrencySink;break;
            case RobinhoodSinksSorces.eSource: currencyActivityType = eGameCurrencyActivityType.eCurrencySource;break;
        }
        return currencyActivityType;
    }
    #endregion
}
