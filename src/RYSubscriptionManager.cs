/*
 * Keeps the game's single subscription state in step with stored data and Android store receipts:
 * whether a pack is active, whether its free trial is still running, and when it ends.
 * `SharedInstance` builds the object once and initialises it from the saved subscription
 * dictionary as soon as a server time, saved in PlayerPrefs as a ticks string under
 * "current_time_new", is known. A periodic `SubscriptionTimerUpdate` counts down against that time
 * and hands off when the trial or the paid period runs out. The hand-off goes to
 * `SetSubscriptionFreeTrialOver` or to `CheckForAutoSubscriptionRenewal`, which refresh receipts
 * and either extend the subscription or expire it. Every path that changes the subscription writes
 * the dictionary back through `SaveSubscriptionInfo` and reports the change through
 * `GameEventManager` events and level-map prompts.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Threading;
using Almevia.UserInterface;
using Almevia;
using Stores.Response.Android;
using UnityEngine;

using static Analytics_Subscription;
using static Almevia.SimpleAlertTypes;

/// <summary>
/// Lazily created singleton; nearly all state lives in instance fields, so any code that changes
/// the subscription must go through `SharedInstance()`.
/// </summary>
public class RYSubscriptionManager {
	private static RYSubscriptionManager mGlobalRef;

	/// <summary>
	/// Set only after a successful purchase, initialisation, restore or renewal. Cleared when
	/// renewal fails or cleanup runs.
	/// </summary>
	private bool m_isSubscriptionActive;
	/// <summary>
	/// Gate for `SubscriptionTimerUpdate`. It is cleared the moment a trial or period reaches zero,
	/// so the expiry hand-off runs once and not on every later tick.
	/// </summary>
	private bool m_canUpdateTimer;
	/// <summary>
	/// Written from outside through `IS_SUBCRIPTION_UI_ACTIVE`; only while it is true does the
	/// timer push countdown text and the trial-over path refresh the open subscription screen.
	/// </summary>
	private bool m_isSubUIActive;

	/// <summary>
	/// Holds the pack definition in use. `SetSubscriptionDuration` overwrites its
	/// `SUBSCRIPTN_DURATION` with the receipt-derived length, and the timer reads that value back.
	/// </summary>
	private SubscriptionInfo m_currentSubscriptionInfo;

	/// <summary>
	/// Start of the current countdown. For a paid period it is the receipt purchase time. After a
	/// trial ends it can be moved forward to the trial end.
	/// </summary>
	private DateTime m_subPurchasedTime;
	private DateTime m_currentServerTime;
	private DateTime m_targetInDateTime;
	/// <summary>
	/// Last remaining time computed by the timer; `GetFreeTrialEndDateInSeconds` returns it without
	/// recomputing, so it is only as fresh as the last tick.
	/// </summary>
	private TimeSpan m_remainingTime;

	private TimeSpan m_temp_Remaining_Time;
	private DateTime m_temp_TargetInDate_Time;
	/// <summary>
	/// True while a free trial is counting down. While it is true the timer measures against
	/// `FREE_TRIAL_DURATION` instead of `SUBSCRIPTN_DURATION`.
	/// </summary>
	private bool m_hasFreeTrial;
	private bool m_isSubscriptnInitialised;
	private bool m_isServerTimeUpdated;
	private bool m_isInappInitialised;

	/// <summary>
	/// One-shot flag set when a renewal is confirmed; `CanShowSubscriptnAutoRenewUI` returns it and
	/// clears it, so the renewed prompt appears at most once per renewal.
	/// </summary>
	private bool m_isSubAutoRenewdForUI;
	private bool m_isTermsCondtnAccepted;
	/// <summary>
	/// Passed as the trial-over argument when the login dialogue closes.
	/// </summary>
	private bool m_isFromFreeTrial_simpleDialogue;


	/// <summary>
	/// Selects which level-map prompt `ShowSubscriptionInfoUILevelMap` tries to show. Only the
	/// switch there reads it, so the explicit value 3 has no effect within this class.
	/// </summary>
	private enum SubscriptionUIDisplayType {
		eFreeTrialOver,
		eActualDurationOver,
		eAutoRenewd = 3
	}
	/// <summary>
	/// The first call creates the instance and runs launch setup in a fixed order. Later calls
	/// return the same instance with no further work.
	/// </summary>
	public static RYSubscriptionManager SharedInstance() {
		if (mGlobalRef == null) {
			mGlobalRef = new RYSubscriptionManager ();
			// Removing the handler before adding it keeps a single subscription even if this line
			// runs again.
			GameEventManager.Instance.EventOnSimpleDialogueClose -= mGlobalRef.OnSimpleDialogueClosed;
			GameEventManager.Instance.EventOnSimpleDialogueClose += mGlobalRef.OnSimpleDialogueClosed;
			// The chef is stripped first; `InitializeSubscriptionDetails` then grants it again
			// through `AddChefOnSubInitialisation` once the server time is known, so a chef
			// survives a launch only while a stored record exists.
			mGlobalRef.RemoveChefOnLaunch ();
			mGlobalRef.InitializeSubscriptionDetails (false);
		}
		return mGlobalRef;
	}
	public bool IS_SUBCRIPTION_ACTIVE {
		get {
			return m_isSubscriptionActive;
		}
	}

	public bool IS_SUBCRIPTION_UI_ACTIVE {
		get {
			return m_isSubUIActive;
		}
		set {
			m_isSubUIActive = value;
		}
	}
	public SubscriptionInfo CURRENT_SBCPTN_INFO {
		get {
			return m_currentSubscriptionInfo;
		}
	}
	public bool HAS_FREE_TRIAL {
		get {
			return m_hasFreeTrial;
		}
	}
	public bool IS_SUB_INITIALIZED {
		get {
			return m_isSubscriptnInitialised;
		}
	}
	public bool IS_TERMSCONDITIONS_ACEPTED {
		get {
			return m_isTermsCondtnAccepted;
		}
		set {
			m_isTermsCondtnAccepted = value;
		}
	}

	//Simple dialogue closed
	private void OnSimpleDialogueClosed(int alertType){
		// Only the subscription login dialogue raised by `DisplaySubscriptionLoginDialogue`
		// triggers a renewal check when it closes; other alert types are ignored.
		if ((SimpleAlertTypes)alertType == eSubLoginScreen) {
			CheckForAutoSubscriptionRenewal (false, m_isFromFreeTrial_simpleDialogue);
		}

	}

	/// <summary>
	/// The `alert_type` set here is what `OnSimpleDialogueClosed` matches on, which ties the
	/// dialogue's closing to a fresh receipt check.
	/// </summary>
	public void DisplaySubscriptionLoginDialogue(){
		Dictionary<string, object> alertDict = new Dictionary<string, object> ();
		alertDict["alert_type"] = eSubLoginScreen;
		alertDict["title"] = "sub_login_alert_header";
		alertDict["desc"] = "sub_login_alert_desc";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue (alertDict);
	}

	//MARK:- initialisation
	private void InitializeSubscriptionDetails(bool isFromSync = false){
		// Passed to the receipt query only when a trial has already lapsed, so the query can
		// account for the trial minutes; otherwise it stays 0.
		double tempFreeTrialDuration = 0;
		// A saved server time means the subscription can be evaluated now. Without one, both
		// callbacks are hooked, and the later of the two re-enters this method.
		if (PlayerPrefs.HasKey ("current_time_new")) {
			m_isServerTimeUpdated = true;
		} else {
			GameEventManager.Instance.EventServerTimeUpdated -= ServerTimeUpdateCallback;
			GameEventManager.Instance.EventServerTimeUpdated += ServerTimeUpdateCallback;
			GameEventManager.Instance.EventInappInitialized -= InappInitialisationCallback;
			GameEventManager.Instance.EventInappInitialized += InappInitialisationCallback;
		}
		// Without a server time, only the pack definition is loaded so `CURRENT_SBCPTN_INFO` is
		// usable. Activation waits for the callbacks.
		if (m_isServerTimeUpdated) {
			//give chef if required
			AddChefOnSubInitialisation ();
			m_isSubscriptnInitialised = true;
			Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
			// Stored flags are booleans and timestamps are DateTime ticks kept as strings, which
			// is why each value goes through `Convert` before use.
			if (tempDict != null && !Convert.ToBoolean (tempDict ["is_expired"])) {
				Dictionary<string, object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (Convert.ToInt32(tempDict ["pack_id"]));
				m_currentSubscriptionInfo = new SubscriptionInfo (subDetailDict);
				DateTime subPurchaseTimeFromReciept = new DateTime (Convert.ToInt64 (tempDict ["purchased_time"].ToString ()));
				DateTime subExipreTimeFromReciept = new DateTime (Convert.ToInt64 (tempDict ["Exipre_time"].ToString ()));
				m_hasFreeTrial = false;
				// A trial is only considered when the stored record says it has not lapsed, the
				// pack was never used before, and the pack defines trial minutes. Example:
				// purchased at day 0 with 4320 trial minutes and server time at day 2 leaves one
				// day, so the trial stays active.
				if ( !Convert.ToBoolean (tempDict ["free_trial_expired"]) && !RYUserConfigManager.SharedInstance ().IsPackUsedAlready (CURRENT_SBCPTN_INFO.PACK_ID) && CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION > 0) {
					m_currentServerTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
					DateTime freeTrialTargetInDate = subPurchaseTimeFromReciept.AddMinutes (CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION);
					TimeSpan remainingTime = freeTrialTargetInDate.Subtract (m_currentServerTime);
					if (remainingTime.TotalSeconds > 0) {
						m_hasFreeTrial = true;
					} else {
						tempFreeTrialDuration = CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION;
					}
				}

				// Outside a trial the store receipt is the authority. Only the first receipt whose
				// product ID matches the current pack is used.
				if (!m_hasFreeTrial) {
					List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance ().GetValidSubscribedProductDataListAndroid ("InitializeSubscriptionDetails", false, false, false, tempFreeTrialDuration, default(DateTime));
					int count = resultsProFictIDArrys.Count;
					DateTime tempInitialisation;
					for (int i = 0; i < count; i++) {
						if(string.Equals(resultsProFictIDArrys[i].productID, CURRENT_SBCPTN_INFO.PRODUCT_ID)){
							tempInitialisation = resultsProFictIDArrys [i].purchaseDate;
							// A receipt purchase date more than one second after the stored one
							// means the store renewed the pack while the game was not running, so
							// the renewal is reported once as a purchase.
							if (tempInitialisation.Subtract (subPurchaseTimeFromReciept).TotalSeconds > 1) {
								//send the inapp 
								RYInAppManager.SharedInstance ().OnSubscriptionRenewalVerifyRecipt (CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
								SendInAppAnalyticslData ();
							}
							subPurchaseTimeFromReciept = resultsProFictIDArrys [i].purchaseDate;
							subExipreTimeFromReciept = resultsProFictIDArrys [i].subscriptionExpirationDate;
							break;
						}
					}
				}
				RYUtilities.LogText (" ************* subPurchaseTimeFromReciept : " + subPurchaseTimeFromReciept);
				RYUtilities.LogText (" ************* subExipreTimeFromReciept : " + subExipreTimeFromReciept);
				// The receipt-adjusted times are written back so the next launch compares against
				// them, and a renewal is not reported twice.
				tempDict["purchased_time"] = subPurchaseTimeFromReciept.Ticks.ToString();
				tempDict["Exipre_time"] = subExipreTimeFromReciept.Ticks.ToString();
				tempDict["free_trial_expired"] = !m_hasFreeTrial;
				tempDict["is_expired"] = false;
				RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
				// Derives the period length from the receipt. Example: expiry 30 days after
				// purchase gives 43200 minutes, which the timer then adds back to
				// `m_subPurchasedTime`.
				SetSubscriptionDuration (subExipreTimeFromReciept, subPurchaseTimeFromReciept);
				m_subPurchasedTime = new DateTime (subPurchaseTimeFromReciept.Ticks);
				m_isSubscriptionActive = true;
				m_canUpdateTimer = true;
				GameEventManager.Instance.OnEventSubscriptionActivated (true);
			} else {
				// An expired record still supplies the pack definition before a restore is
				// attempted from store receipts.
				if (tempDict != null) {
					Dictionary<string, object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (Convert.ToInt32(tempDict ["pack_id"]));
					m_currentSubscriptionInfo = new SubscriptionInfo (subDetailDict);
				}
				//check if recipt is available after restyor,which was bought from other device by same user
				SetupSubscriptionFromPreviousDevice ();
			}
		} else {
			Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
			if( tempDict != null && !Convert.ToBoolean (tempDict ["is_expired"])){
				Dictionary<string, object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (Convert.ToInt32(tempDict ["pack_id"]));
				m_currentSubscriptionInfo = new SubscriptionInfo (subDetailDict);
			}
		}
		// Raised on every path, including the one that is still waiting for server time, so
		// listeners must check `IS_SUB_INITIALIZED` rather than assume activation.
		GameEventManager.Instance.OnEventSubscriptionInitialized ();
	}

	/// <summary>
	/// This callback and `InappInitialisationCallback` each set their own flag. Whichever arrives
	/// second finds both set and runs initialisation once, because `m_isSubscriptnInitialised` then
	/// blocks any repeat.
	/// </summary>
	void ServerTimeUpdateCallback (){
		m_isServerTimeUpdated = true;
		if (!m_isSubscriptnInitialised && m_isInappInitialised) {
			InitializeSubscriptionDetails(false);
		}
	}

	void InappInitialisationCallback (){
		m_isInappInitialised = true;
		if (!m_isSubscriptnInitialised && m_isServerTimeUpdated ) {
			InitializeSubscriptionDetails(false);
		}
	}
	/// <summary>
	/// Debug output of the readiness flags and the config switches for showing subscription icons.
	/// </summary>
	public void PrintLog(){
		RYUtilities.LogText ("m_isServerTimeUpdated  : " + m_isServerTimeUpdated);
		RYUtilities.LogText ("m_isInappInitialised   : " + m_isInappInitialised);
		RYUtilities.LogText ("Can allow In Settings  : " +RYConfigManager.SharedInstance ().CanAllowSubscriptionIconInSettings());
		RYUtilities.LogText ("Can allow In Level Map : " +RYConfigManager.SharedInstance ().CanShowSubscriptionIconInLevelMap());
	}
	//MARK:- external functions/functionality
	public void InitializeSubscriptionAfterSync(){
		// Runs only after a sync and only when a server time already exists. A stored record that
		// is expired or missing is left untouched.
		if (m_isServerTimeUpdated) {
			Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
			if (tempDict != null &&  !Convert.ToBoolean (tempDict ["is_expired"])) {
				m_currentServerTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
				DateTime subExipreTimeFromReciept = new DateTime (Convert.ToInt64 (tempDict ["Exipre_time"].ToString ()));
				//if subscription expired dont go for anything new login.
				if (subExipreTimeFromReciept.Subtract (m_currentServerTime).TotalSeconds > 0) {
					InitializeSubscriptionDetails (true);
				} else {
					//if subscription expired just delete the stored subscription info
					RYUserConfigManager.SharedInstance ().DeleteSubscriptionInfo ();
				}
			}
		}
	}

	//MARK:- Timer
	public void SubscriptionTimerUpdate ()
	{
		// Every tick needs a server time, a pack and an armed timer. The `HasKey` check also
		// guarantees there is a stored value to parse on the next line.
		if (!m_isServerTimeUpdated || CURRENT_SBCPTN_INFO == null || !m_canUpdateTimer || !PlayerPrefs.HasKey("current_time_new")) {
			return;
		}
		m_currentServerTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
		if (m_hasFreeTrial) {
			// The trial end is always recomputed from the start time and the pack's trial minutes,
			// so a change to `m_subPurchasedTime` moves it at once.
			m_targetInDateTime = m_subPurchasedTime.AddMinutes (CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION);
			m_remainingTime = m_targetInDateTime.Subtract (m_currentServerTime);

			//check free trial expired or not
			if (m_remainingTime.TotalSeconds > 0) {
				//display remaining in UI
				if (IS_SUBCRIPTION_UI_ACTIVE) {
					GameEventManager.Instance.OnSubscriptionTimerFull (RYUtilities.timeDisplaySubscriptionWithDHM (m_remainingTime));
				}
				//check free trial remaining time if in level map
				if (RYUserInterfaceManager.SharedInstance () != null && RYUserInterfaceManager.SharedInstance ().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance ().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap) {
					GameEventManager.Instance.OnSubscriptionFreeTrialTimerLevelMap (RYUtilities.timeDisplayWithDHMS (m_remainingTime, true));
				}
			} else {
				GameEventManager.Instance.OnSubscriptionTimerFull (RYLocalizationManager.SharedInstance().getLocalizedString("subscription_refresh"));
				// The timer is disarmed before the trial-over work starts, so later ticks do
				// nothing until a renewal or restore sets `m_canUpdateTimer` again.
				m_canUpdateTimer = false;
				SetSubscriptionFreeTrialOver ();
			}
		} else {
			// Because `SetSubscriptionDuration` stored expiry minus purchase, this target equals
			// the receipt expiry time.
			m_targetInDateTime = m_subPurchasedTime.AddMinutes (CURRENT_SBCPTN_INFO.SUBSCRIPTN_DURATION);
			m_remainingTime = m_targetInDateTime.Subtract (m_currentServerTime);
			//check subscription expired or not
			if (m_remainingTime.TotalSeconds > 0) {
				//display remaining in UI
				if (IS_SUBCRIPTION_UI_ACTIVE) {
					GameEventManager.Instance.OnSubscriptionTimerFull (RYUtilities.timeDisplaySubscriptionWithDHM (m_remainingTime));
				}
			} else {//check for reciet refrsh if auto deduction
				GameEventManager.Instance.OnSubscriptionTimerFull (RYLocalizationManager.SharedInstance().getLocalizedString("subscription_refresh"));
				m_canUpdateTimer = false;
				// Both branches refresh receipts. The flag only tells the refresh whether the
				// store already shows a renewed expiry, and it also controls prompt suppression
				// later.
				if (!CheckIfPackHasAutoRenewl ()) {
					CheckForAutoSubscriptionRenewal (false, false);
				} else {
					CheckForAutoSubscriptionRenewal (true, false);
				}
			}
		}
	}

	//MARK:- on Subscription purchase functionality
	public void OnSubscriptionPurchased(int packIndex){
		// Builds the pack and grants its chef before anything else reads `CURRENT_SBCPTN_INFO`.
		SetSubscriptionDetail (packIndex);
		Dictionary<string,object> tempDict = new Dictionary<string, object> ();
		tempDict.Add ("pack_id", CURRENT_SBCPTN_INFO.PACK_ID);
		// Server time is only a starting estimate for purchase and expiry; a matching receipt
		// below replaces both.
		DateTime subPurchaseTimeFromReciept = new DateTime(Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
		DateTime subExipreTimeFromReciept = subPurchaseTimeFromReciept.AddMinutes (CURRENT_SBCPTN_INFO.SUBSCRIPTN_DURATION);
		// Stamping the purchase time makes `GoldAwardCountForCurrentDay` treat the purchase day as
		// already claimed.
		PlayerPrefs.SetString ("subscription_last_login_time", subPurchaseTimeFromReciept.Ticks.ToString ());
		m_hasFreeTrial = false;
		if (!RYUserConfigManager.SharedInstance ().IsPackUsedAlready (CURRENT_SBCPTN_INFO.PACK_ID)) {
			// A trial is granted only for a pack never used before that defines trial minutes. In
			// that case the estimated expiry is the trial end, not the full period.
			m_hasFreeTrial = CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION >0 ? true : false;
			if (m_hasFreeTrial) {
				subExipreTimeFromReciept = subPurchaseTimeFromReciept.AddMinutes (CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION);
			}
		}
		List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance().GetValidSubscribedProductDataListAndroid("OnSubscriptionPurchased", true, false, false, 0d, subPurchaseTimeFromReciept);
		int count = resultsProFictIDArrys.Count;
		for (int i = 0; i < count; i++) {
			if(string.Equals(resultsProFictIDArrys[i].productID, CURRENT_SBCPTN_INFO.PRODUCT_ID)){
				subPurchaseTimeFromReciept = resultsProFictIDArrys [i].purchaseDate;
				subExipreTimeFromReciept = resultsProFictIDArrys [i].subscriptionExpirationDate;
				break;
			}
		}
		// sends the event here
		RYAnalyticsEventManager.SharedInstance ().SubscriptionEvents (ePackPurchased, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
		// Both branches store the same purchase time. They differ only in analytics: a trial start
		// versus an immediate paid purchase.
		if (m_hasFreeTrial) {	
			tempDict.Add ("purchased_time", subPurchaseTimeFromReciept.Ticks.ToString ());
			RYAnalyticsEventManager.SharedInstance ().SubscriptionEvents (eFreeTrialStarted, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
		} else {
			tempDict.Add ("purchased_time", subPurchaseTimeFromReciept.Ticks.ToString ());
			RYAnalyticsEventManager.SharedInstance ().OfferPackPurchaseDoneEvents (CURRENT_SBCPTN_INFO.ANALYTICS_NAME, CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE,0,0);
		}
		tempDict.Add ("Exipre_time", subExipreTimeFromReciept.Ticks.ToString ());
		// Storing the inverse of `m_hasFreeTrial` in both trial flags means a purchase without a
		// trial never shows the trial-expired prompt later.
		tempDict.Add ("free_trial_expired", !m_hasFreeTrial);
		tempDict.Add ("is_expired", false);
		tempDict.Add("free_trial_expired_ui_shown", !m_hasFreeTrial);
		tempDict.Add ("product_id", CURRENT_SBCPTN_INFO.PRODUCT_ID);
		RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
		SetSubscriptionDuration (subExipreTimeFromReciept, subPurchaseTimeFromReciept);
		m_subPurchasedTime = new DateTime (subPurchaseTimeFromReciept.Ticks);
		m_isSubscriptionActive = true;
		m_canUpdateTimer = true;
		PlayerPrefs.SetInt("subscription_pack_purchased",1);
		RYUserConfigManager.SharedInstance().resetFreeButtonCountForScbscriptions();
		GameEventManager.Instance.OnEventSubscriptionActivated (true);
	}

	/// <summary>
	/// Creates the pack from its index and grants its chef at the level after the last recorded
	/// progress.
	/// </summary>
	private void SetSubscriptionDetail(int packIndex){
		m_currentSubscriptionInfo = new SubscriptionInfo (packIndex);
		if (m_currentSubscriptionInfo != null && m_currentSubscriptionInfo.CHEF_AVAILABLE_TYPE != ChefType.eNone) {
			RYUserConfigManager.SharedInstance ().SaveChefPurchasedLevel ((int)m_currentSubscriptionInfo.CHEF_AVAILABLE_TYPE, RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1, "subscription", SpecialChefPurchaseLocation.eSubscription, true);
		}
	}

	//set subscription duration based on the values from subscription recipt
	private void SetSubscriptionDuration(DateTime subExipreTimeFromReciept, DateTime subPurchasedTimeFromReciept){
		// Needs a non-null `CURRENT_SBCPTN_INFO`. This is the only place the period length is
		// replaced by a receipt-derived value.
		CURRENT_SBCPTN_INFO.SUBSCRIPTN_DURATION = subExipreTimeFromReciept.Subtract (subPurchasedTimeFromReciept).TotalMinutes;
	}

	/// <summary>
	/// True only when the first receipt matching the current product expires more than one second
	/// after the stored server time, meaning the store already extended it.
	/// </summary>
	private bool CheckIfPackHasAutoRenewl(){
		bool isRenewdOne = false;
		List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance().GetValidSubscribedProductDataListAndroid("CheckForAutoSubscriptionRenewa", false,false,true);
		int count = resultsProFictIDArrys.Count;
		for (int i = 0; i < count; i++) {
			if(string.Equals(resultsProFictIDArrys[i].productID, CURRENT_SBCPTN_INFO.PRODUCT_ID)){
				DateTime subExipreTimeFromReciept = resultsProFictIDArrys [i].subscriptionExpirationDate;
				if (subExipreTimeFromReciept.Subtract (new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new"))))
					.TotalSeconds > 1) {
					isRenewdOne = true;
				}
				break;
			}
		}
		return isRenewdOne;
	}
	//auto renewal checking in the middle of the running subscription mechanism,
	//which will yield either of three possible scenario.continue with auto renewd one if reciepit suggests its feasible
	//otherwise treat it as one of the UI display case which encompasses all the scenarios possible in balance cases,
	//which is done by checking the info present in the subscription info dictionary,where expire time for the same reused
	// scenario is updated across different devices and launches
	private void CheckForAutoSubscriptionRenewal(bool isAutoRenewd,bool fromFreeTrialOver){

		// The work happens in the refresh callback, so state changes arrive later and not before
		// this method returns.
		RYInAppManager.SharedInstance ().RefreshReciepts (isAutoRenewd, (results) => {
			if (results) {
				// Fallback times used only if no renewed receipt is found; the expire path below
				// does not save them.
				DateTime subPurchaseTimeFromReciept = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
				DateTime subExipreTimeFromReciept = subPurchaseTimeFromReciept.AddMinutes (CURRENT_SBCPTN_INFO.SUBSCRIPTN_DURATION);
				bool isAutoRenewler = false;
				List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance ().GetValidSubscribedProductDataListAndroid ("CheckForAutoSubscriptionRenewa : ",false,false,fromFreeTrialOver);
				int count = resultsProFictIDArrys.Count;
				for (int i = 0; i < count; i++) {
					if(string.Equals(resultsProFictIDArrys[i].productID, CURRENT_SBCPTN_INFO.PRODUCT_ID)){
						subExipreTimeFromReciept = resultsProFictIDArrys [i].subscriptionExpirationDate;
						TimeSpan remainingTime = subExipreTimeFromReciept.Subtract (new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new"))));
						// A renewal is accepted only when the refreshed receipt expires more than
						// one second after server time. A receipt that has already lapsed leaves
						// `isAutoRenewler` false.
						if (remainingTime.TotalSeconds > 1) {

							subPurchaseTimeFromReciept = resultsProFictIDArrys [i].purchaseDate;
							subExipreTimeFromReciept = resultsProFictIDArrys [i].subscriptionExpirationDate;
							isAutoRenewler = true;
							m_isSubAutoRenewdForUI = true;
						}
						break;
					}
				}
				// Runs whether or not a renewal was found, and the trial is marked lapsed, so no
				// later initialisation grants a trial for this pack again.
				RYUserConfigManager.SharedInstance ().SaveForReusedPack (CURRENT_SBCPTN_INFO.PACK_ID);
				Dictionary<string, object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
				if (tempDict != null) {
					tempDict ["free_trial_expired"] = true;
					m_hasFreeTrial = false;
					if (isAutoRenewler) {
						DateTime tempInitialisation = new DateTime(Convert.ToInt64(tempDict["purchased_time"].ToString()));
						// Same one-second comparison as at initialisation: only a purchase date
						// newer than the stored one is reported as a new store purchase.
						if (subPurchaseTimeFromReciept.Subtract (tempInitialisation ).TotalSeconds > 1) {
							//send the inapp 
							RYInAppManager.SharedInstance ().OnSubscriptionRenewalVerifyRecipt (CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
							SendInAppAnalyticslData ();
						}
						tempDict ["is_expired"] = false;
						tempDict ["purchased_time"] = subPurchaseTimeFromReciept.Ticks.ToString ();
						tempDict ["Exipre_time"] = subExipreTimeFromReciept.Ticks.ToString ();
						RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
						SetSubscriptionDuration (subExipreTimeFromReciept, subPurchaseTimeFromReciept);
						m_canUpdateTimer = true;
						m_subPurchasedTime = new DateTime (subPurchaseTimeFromReciept.Ticks);
						m_isSubscriptionActive = true;
						// The prompt is skipped only when both flags are true. That is the path
						// where `SetSubscriptionFreeTrialOver` has already shown the trial-over
						// prompt.
						if (!isAutoRenewd || !fromFreeTrialOver) {
							ShowSubscriptionInfoUILevelMap (SubscriptionUIDisplayType.eAutoRenewd);
						}
						PlayerPrefs.SetInt("subscription_pack_purchased",1);
					} else {
						// Without a renewal the record is marked expired rather than deleted. The
						// expired prompt's `CanShowSubscriptionExpiredUI` later performs the
						// cleanup.
						tempDict ["is_expired"] = true;
						RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
						m_canUpdateTimer = false;
						m_isSubscriptionActive = false;
						PlayerPrefs.SetInt("subscription_pack_purchased",0);
						GameEventManager.Instance.OnEventSubscriptionActivated (false);
						if (!isAutoRenewd || !fromFreeTrialOver) {
							ShowSubscriptionInfoUILevelMap (SubscriptionUIDisplayType.eActualDurationOver);
						}
					}
				}
			} else {
				// A failed refresh stops the timer but leaves the stored record as it was, so the
				// next initialisation evaluates it again.
				m_canUpdateTimer = false;
				m_isSubscriptionActive = false;
			}
		});
	}
	//If Subscription was activated from previous device
	public void SetupSubscriptionFromPreviousDevice(Action<bool> completionHandler = null){
		// Restores from the first receipt the query returns. Unlike the other lookups, it does not
		// filter by the current pack's product ID.
		List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance().GetValidSubscribedProductDataListAndroid("SetupSubscriptionFromPreviousDevice",false,true);
		// Set before the receipt count is checked, so the trial flag changes even when nothing is
		// restored.
		m_hasFreeTrial = RYInAppManager.SharedInstance ().RestoredFreeTrial ();
		if (resultsProFictIDArrys.Count > 0) {//If subscription from other device was activated
			DateTime subPurchaseTimeFromReciept = resultsProFictIDArrys [0].purchaseDate;
			DateTime subExipreTimeFromReciept = resultsProFictIDArrys [0].subscriptionExpirationDate;
			string productId = resultsProFictIDArrys [0].productID;
			m_currentSubscriptionInfo = new SubscriptionInfo(productId);
			if (m_currentSubscriptionInfo != null && m_currentSubscriptionInfo.CHEF_AVAILABLE_TYPE != ChefType.eNone) {
				RYUserConfigManager.SharedInstance ().SaveChefPurchasedLevel ((int)m_currentSubscriptionInfo.CHEF_AVAILABLE_TYPE, RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1, "subscription", SpecialChefPurchaseLocation.eSubscription, true);
			}
			Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
			// An existing record is updated in place; otherwise a fresh one is built with the same
			// keys that `OnSubscriptionPurchased` writes.
			if (tempDict != null) {
				tempDict ["pack_id"] = CURRENT_SBCPTN_INFO.PACK_ID;
				tempDict ["purchased_time"] = subPurchaseTimeFromReciept.Ticks.ToString ();
				tempDict ["Exipre_time"] = subExipreTimeFromReciept.Ticks.ToString ();
				tempDict ["free_trial_expired"] = !m_hasFreeTrial;
				tempDict ["free_trial_expired_ui_shown"] = !m_hasFreeTrial;
				tempDict ["is_expired"] = false;
				tempDict ["product_id"] = CURRENT_SBCPTN_INFO.PRODUCT_ID;
				RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
			} else {
				Dictionary<string,object> tempDict1 = new Dictionary<string, object> ();
				tempDict1.Add ("pack_id", CURRENT_SBCPTN_INFO.PACK_ID);
				tempDict1.Add ("purchased_time", subPurchaseTimeFromReciept.Ticks.ToString ());
				tempDict1.Add ("Exipre_time", subExipreTimeFromReciept.Ticks.ToString ());
				tempDict1.Add ("free_trial_expired", !m_hasFreeTrial);
				tempDict1.Add ("free_trial_expired_ui_shown", !m_hasFreeTrial);
				tempDict1.Add ("is_expired", false);
				tempDict1.Add ("product_id", CURRENT_SBCPTN_INFO.PRODUCT_ID);
				RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict1);
			}
			SetSubscriptionDuration (subExipreTimeFromReciept, subPurchaseTimeFromReciept);
			m_subPurchasedTime = new DateTime (subPurchaseTimeFromReciept.Ticks);
			m_isSubscriptionActive = true;
			m_canUpdateTimer = true;
			PlayerPrefs.SetInt("subscription_pack_purchased",1);
			GameEventManager.Instance.OnEventSubscriptionActivated (true);
			//Action call
			if (completionHandler != null) {
				completionHandler (true);
			} 
		} else {
			if (completionHandler != null) {
				completionHandler (false);
			}
		}
	}

	//free trial over if wasnt renewd
	public void SetSubscriptionFreeTrialOver(){//after reciept refresh condition if wasnt renewd successfully
		Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
		if (tempDict != null) {
			// A trial that was still pending moves the stored start to the trial end, so a paid
			// period is measured from there. Example: purchased at day 0 with a 3-day trial gives
			// a new start at day 3.
			if (!RYUserConfigManager.SharedInstance ().IsPackUsedAlready (CURRENT_SBCPTN_INFO.PACK_ID) && !Convert.ToBoolean (tempDict["free_trial_expired"]) && CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION >0) {
				m_temp_TargetInDate_Time = new DateTime (Convert.ToInt64 (tempDict["purchased_time"].ToString()));
				m_temp_TargetInDate_Time = m_temp_TargetInDate_Time.AddMinutes (CURRENT_SBCPTN_INFO.FREE_TRIAL_DURATION);
				tempDict ["purchased_time"] = m_temp_TargetInDate_Time.Ticks.ToString ();
				m_subPurchasedTime = new DateTime (m_temp_TargetInDate_Time.Ticks);
			}
			tempDict ["free_trial_expired"] = true;
			m_hasFreeTrial = false;
			RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
			if (IS_SUBCRIPTION_UI_ACTIVE) {
				//change UI if open now
				try{
					RYUIScreenSubscriptionAll subUI = RYUserInterfaceManager.SharedInstance ().CURRENT_UI.GetComponent<RYUIScreenSubscriptionAll> ();
					subUI.SetSubActiveUIElements ();
				}catch{}
			}
			// With no renewal visible, the refresh decides the outcome and the prompt. When a
			// renewal is already visible, the trial-over prompt and conversion event come first,
			// and the `(true, true)` call then suppresses a second prompt.
			if (!CheckIfPackHasAutoRenewl ()) {
				CheckForAutoSubscriptionRenewal (false, true);
			} else {
				ShowSubscriptionInfoUILevelMap (SubscriptionUIDisplayType.eFreeTrialOver);
				//Converion with free trial is done now
				RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents(CURRENT_SBCPTN_INFO.ANALYTICS_NAME, CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE,0,0);
				CheckForAutoSubscriptionRenewal (true, true);
			}
		}
		// Raised even when there is no stored record.
		GameEventManager.Instance.OnSubscriptionFreeTrialTimerFinished ();
	}

	/// <summary>
	/// Prompts appear only when a level map exists in the hierarchy and is not running its
	/// pre-pointer sequence. Otherwise nothing is shown, and the `CanShow` checks below are not
	/// run.
	/// </summary>
	private void ShowSubscriptionInfoUILevelMap(SubscriptionUIDisplayType subType){
		if (RYUserInterfaceManager.SharedInstance () != null) {
			RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (UserInterfaceStates.LevelMap);
			if (currentUI != null) {
				RYLevelMapScreen levelMapScreen = currentUI.GetComponent<RYLevelMapScreen> ();
				//withs the pre pointer execation status flag to stop irregular display of prompts
				if (!levelMapScreen.IsPrePointerExecuting ()) {
					switch (subType) {
					case SubscriptionUIDisplayType.eFreeTrialOver:
						// Each `CanShow` check has side effects: it records the trial prompt as
						// shown, cleans up the expired subscription, or clears the renewal flag.
						// So each prompt can fire at most once per state change.
						if (CanShowFreeTrialExpiredUI ()) {
							RYAnalyticsEventManager.SharedInstance ().SubscriptionEvents (eFreeTrialExpired, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
							levelMapScreen.DisplayFreeTrialOverUI ();
						}
						break;
					case SubscriptionUIDisplayType.eActualDurationOver:
						if (CanShowSubscriptionExpiredUI ()) {
							RYAnalyticsEventManager.SharedInstance ().SubscriptionEvents (ePackExpired, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
							levelMapScreen.DisplaySubExpiredUI ();
						}
						break;
					case SubscriptionUIDisplayType.eAutoRenewd:
						if (CanShowSubscriptnAutoRenewUI ()) {
							RYAnalyticsEventManager.SharedInstance ().SubscriptionEvents (ePackRenewd, CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
							levelMapScreen.DisplayAutorenewdUI ();
						}
						break;
					}
				}
			}
		}
	}
	//removes a chef if by any chance the subscription expired popup not shown to user,but later on when game is relaunched,below method will removed the chef
	public void RemoveChefOnLaunch(){
		// Removes the chef for any stored pack, expired or not. Re-granting is left to
		// `AddChefOnSubInitialisation`.
		Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();

		if (tempDict != null) {

			Dictionary<string, object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (Convert.ToInt32(tempDict ["pack_id"]));
			SubscriptionInfo info = new SubscriptionInfo (subDetailDict);
			if (info != null) {
				RYUserConfigManager.SharedInstance ().RemoveSubscriptionChef ((int)info.CHEF_AVAILABLE_TYPE);
			}
		}
	}
	//Add the chef here after every time subscription is initialized
	public void AddChefOnSubInitialisation(){
		// Grants the stored pack's chef whenever a record exists and the pack defines a chef type.
		// The expiry flag is not checked here.
		Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
		if (tempDict != null) {
			Dictionary<string,object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (Convert.ToInt32(tempDict ["pack_id"]));
			if (subDetailDict != null) {
				SubscriptionInfo info = new SubscriptionInfo (subDetailDict);
				if (info != null && info.CHEF_AVAILABLE_TYPE != ChefType.eNone) {
					RYUserConfigManager.SharedInstance ().SaveChefPurchasedLevel ((int)info.CHEF_AVAILABLE_TYPE, RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1, "subscription", SpecialChefPurchaseLocation.eSubscription, false);
				}
			}
		}
	}
	//show expired UI in level map
	public bool CanShowSubscriptionExpiredUI(){
		// A true result also stops the subscription, removes the chef and deletes the record, so
		// the caller must show the expired prompt on true or it is lost.
		bool canShow = false;
		Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
		if (tempDict != null && tempDict.ContainsKey("is_expired") && Convert.ToBoolean (tempDict ["is_expired"])) {
			canShow = true;
			m_isSubAutoRenewdForUI = false;
			SubscriptionCleanUp (Convert.ToInt32(tempDict ["pack_id"]));
		}
		return canShow;
	}
	//show expired UI in level map
	public bool CanShowFreeTrialExpiredUI(){
		// Returns true once per lapsed trial: the shown flag is saved as true, or added when the
		// key is missing, before returning.
		bool canShow = false;
		Dictionary<string,object> tempDict = RYUserConfigManager.SharedInstance ().GetSubscriptionInfo ();
		if (tempDict != null && tempDict.ContainsKey("free_trial_expired") &&  Convert.ToBoolean (tempDict ["free_trial_expired"])) {
			if (tempDict.ContainsKey ("free_trial_expired_ui_shown")) {
				if (!Convert.ToBoolean (tempDict ["free_trial_expired_ui_shown"])) {
					tempDict ["free_trial_expired_ui_shown"] = true;
					canShow = true;
					RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
				}
			} else {
				tempDict.Add ("free_trial_expired_ui_shown", true);
				canShow = true;
				RYUserConfigManager.SharedInstance ().SaveSubscriptionInfo (tempDict);
			}
		}
		return canShow;
	}

	/// <summary>
	/// Reads and clears in one step, so a second call returns false until the next confirmed
	/// renewal.
	/// </summary>
	public bool CanShowSubscriptnAutoRenewUI(){
		bool renewdForUI = m_isSubAutoRenewdForUI;
		m_isSubAutoRenewdForUI = false;
		return renewdForUI;
	}

	/// <summary>
	/// Pays the pack's daily gold only when the last stamped visit falls on a different date than
	/// server time. Example: last visit 23:50 day 1, now 00:10 day 2 gives an award.
	/// </summary>
	public int GoldAwardCountForCurrentDay(){
		int tempGoldAwardCount = 0;
		if (IS_SUB_INITIALIZED && IS_SUBCRIPTION_ACTIVE) {
			DateTime currentServertTime = new DateTime (Convert.ToInt64 (PlayerPrefs.GetString ("current_time_new")));
			if (m_currentSubscriptionInfo != null && m_currentSubscriptionInfo.DIALY_EXTRA_GOLD >0 && PlayerPrefs.HasKey ("subscription_last_login_time")) {
				tempGoldAwardCount = m_currentSubscriptionInfo.DIALY_EXTRA_GOLD;
			}
			if (tempGoldAwardCount > 0 && PlayerPrefs.HasKey ("subscription_last_login_time")) {
				DateTime lastLoginDate = new DateTime (Convert.ToInt64(PlayerPrefs.GetString("subscription_last_login_time")));

				TimeSpan timeDiff = currentServertTime - lastLoginDate;
				// Dates are compared as short date strings, so the time of day is ignored.
				if (string.Equals (currentServertTime.ToShortDateString (), lastLoginDate.ToShortDateString ())) {
					tempGoldAwardCount = 0;
				}

			}
			// Always stamps the current time when active, so a second call on the same date
			// returns 0.
			PlayerPrefs.SetString ("subscription_last_login_time", currentServertTime.Ticks.ToString ());
		}
		return tempGoldAwardCount;
	}

	public int GetRemainingTimeHours(){
		int hours = 0;
		if (CURRENT_SBCPTN_INFO != null) {
			// Converts the full period length to whole hours, rounded up; it is not based on the
			// timer's remaining time. Example: 43200 minutes gives 720, and 90 minutes gives 2.
			hours = (int)Mathf.CeilToInt ((float)CURRENT_SBCPTN_INFO.SUBSCRIPTN_DURATION/60);
		}
		return hours;

	}
	public double GetFreeTrialEndDateInSeconds(){
		double trialSeconds = 0;
		// Returns 0 outside a trial. During a trial it returns the value from the last timer tick.
		if (m_hasFreeTrial) {
			trialSeconds = m_remainingTime.TotalSeconds;
		}
		return trialSeconds;
	}

	/// <summary>
	/// Loads the pack definition first when none is held, so the chef type to remove is known, then
	/// deletes the stored record.
	/// </summary>
	public void SubscriptionCleanUp(int packId){
		RYUtilities.LogText (" ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ SubscriptionCleanUp ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^" );
		m_canUpdateTimer = false;
		m_isSubscriptionActive = false;
		if (CURRENT_SBCPTN_INFO == null) {
			Dictionary<string,object> subDetailDict = RYConfigManager.SharedInstance ().GetSubscriptionDetailInfoForID (packId);
			m_currentSubscriptionInfo = new SubscriptionInfo (subDetailDict);
		}
		RYUserConfigManager.SharedInstance ().RemoveSubscriptionChef ((int)CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE);
		RYUserConfigManager.SharedInstance ().DeleteSubscriptionInfo ();
		}
	//status Retrival if cancelled by itself
	public Dictionary<string,DateTime> GetSubCancelationDate(){
		// Both dates default to `new DateTime()` when no receipt matches the current product ID.
		Dictionary<string,DateTime> dateDict = new Dictionary<string, DateTime> ();
		dateDict.Add ("expireDate", new DateTime());
		dateDict.Add ("cancelationDate", new DateTime());

		List<AndroidInAppPurchaseReceipt> resultsProFictIDArrys = RYInAppManager.SharedInstance().GetValidSubscribedProductDataListAndroid("GetSubCancelationDate");
		int count = resultsProFictIDArrys.Count;
		for (int i = 0; i < count; i++) {
			if (string.Equals(resultsProFictIDArrys[i].productID, CURRENT_SBCPTN_INFO.PRODUCT_ID)) {
				dateDict ["expireDate"] = resultsProFictIDArrys [i].subscriptionExpirationDate;
				dateDict ["cancelationDate"] = resultsProFictIDArrys [i].cancellationDate;
				break;
			}
		}
		return dateDict;
	}

	//term and condition 
	public List<object> GetSubscriptionTermsAndCondition(){
		// Passes through the configured terms list unchanged.
		return RYConfigManager.SharedInstance ().GetSubscriptionTandC ();
	}



	//MARK:- Analytics data update
	void SendInAppAnalyticslData(){
		// Keeps running purchase count and total cost in PlayerPrefs. Example: the first reported
		// renewal moves the count from 0 to 1.
		int tempApsalarInappCount = PlayerPrefs.GetInt ("Apsalar_IAP_Count", 0);
		tempApsalarInappCount += 1;
		PlayerPrefs.SetInt ("Apsalar_IAP_Count", tempApsalarInappCount);
		float tempInappPurchaseCost = CURRENT_SBCPTN_INFO.PRODUCT_PRICE;
		tempInappPurchaseCost += PlayerPrefs.GetFloat ("Apsalar_IAP_Total_Cost", 0.0f);
		PlayerPrefs.SetFloat ("Apsalar_IAP_Total_Cost", tempInappPurchaseCost);
		updateSpend (tempInappPurchaseCost);
		string beginninerIAP = tempApsalarInappCount == 1 ? "Yes" : "No";
		RYRobinHoodEventManager.SharedInstance().SendInAppEvent(CURRENT_SBCPTN_INFO.ANALYTICS_NAME, CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE);
		RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents(CURRENT_SBCPTN_INFO.ANALYTICS_NAME,CURRENT_SBCPTN_INFO.PRODUCT_ID, CURRENT_SBCPTN_INFO.PRODUCT_PRICE,0,0);
		RYUserConfigManager.SharedInstance().IN_APP_PURCHASE = true;
	}	
	

	/// <summary>
	/// Read-modify-write of the user's stored total spend.
	/// </summary>
	private void updateSpend(float val) {
		float tempTotalSpendInDollar = RYUserConfigManager.SharedInstance().getTotalSpendByUser();
		tempTotalSpendInDollar += val;
		RYUserConfigManager.SharedInstance().setTotalSpendByUser( tempTotalSpendInDollar);
	}
}
