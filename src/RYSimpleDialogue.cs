/*
 * Runs one overlay component that hosts many alert panels, shows one panel at a time, and routes
 * button presses to rewards, store links, language changes or app exit. Callers pass a
 * string-keyed dictionary to DisplaySimpleDialogue. If the overlay is already visible, a coroutine
 * waits until the current alert type is cleared. UpdateDetails then hides every panel, reads the
 * dictionary into fields and activates the panel that matches mAlertStype. mAlertStype is the
 * shared state: it blocks duplicate requests, selects behaviour in the OK, close and back-button
 * handlers, and only DisableGO resets it, after the exit animation. The OK and close handlers lead
 * to CloseSimpleDailogue, which animates out and lets setObjectFalse deactivate the object once no
 * new alert has claimed it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using TMPro;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The panel groups are nested serializable classes filled in the Unity inspector. Only one group's
/// mMainObject is active at a time, because UpdateDetails calls ResetUI before it activates the
/// requested panel.
/// </summary>
public class RYSimpleDialogue : MonoBehaviour
{
	/// <summary>
	/// Widgets for the version-upgrade panel. UpdateDetails fills the header, description,
	/// whats-new label and version number, shows mRewardsDeatils only when should_reward is 1, and
	/// hides mCloseButton for forced upgrades. OnEnable moves and stretches m_border on devices
	/// that RYUtilities reports as iPhone X.
	/// </summary>
	[System.Serializable]
	class VersionUpgrade
	{
		[SerializeField]
		public TextMeshProUGUI mUpdateGameDescText;        

        [SerializeField]
        public TextMeshProUGUI mWhatsNew;
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
        [SerializeField]
        public TextMeshProUGUI mVersionNumber;

		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public RewardDetails mRewardsDeatils;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public Image m_mainImage;

        [SerializeField]
        public Image m_border;
    }

    /// <summary>
    /// Panel for free-credit offers. UpdateDetails hands the FreeCredit object to
    /// mDialogue.UpdateDialogue. A back-button close does not animate this panel out; it calls
    /// mDialogue.OnClickContinue instead.
    /// </summary>
    [System.Serializable]
	class CustomerSupportGift
	{
		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public Image m_mainImage;

        public RYGiftFromUsSimpleDialogue mDialogue;
    }

    /// <summary>
    /// Welcome-back reward panel. OnOKButtonClick credits stars or gold bars from reward_type and
    /// reward_count, and CloseSimpleDailogue never raises the closed event for this type.
    /// </summary>
    [System.Serializable]
	class WelcomeBack
    {
		[SerializeField]
		public TextMeshProUGUI mHeaderText;

		[SerializeField]
		public TextMeshProUGUI mWelcomeBackDesc;

		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public RewardDetails mRewardsDeatils;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public Image m_mainImage;

    }

    /// <summary>
    /// Connection-lost panel. mRetry and mLoadingObject swap places while AnimateLoading runs, and
    /// ResetUI restores the retry label every time any dialogue is shown. mCloseButton visibility
    /// depends on the online-support check and on should_enable_closebtn.
    /// </summary>
    [System.Serializable]
	class NoNetwork
    {
        [SerializeField]
        public Image m_titlePanel;

        [SerializeField]
        public Image m_bgPanel;

		[SerializeField]
		public TextMeshProUGUI mHeaderText;

		[SerializeField]
		public TextMeshProUGUI mDescText;

		[SerializeField]
		public GameObject mMainObject;

		[SerializeField]
		public TextMeshProUGUI mRetry;

		[SerializeField]
		public GameObject mLoadingObject;

        [SerializeField]
        public Image m_mainImage;

        [SerializeField]
        public Button mCloseButton;

    }

    /// <summary>
    /// Quit-confirmation widgets. IsQuitDialogueInView reads mMainObject's activeSelf. The
    /// eAndroidQuit case in UpdateDetails calls a Java exit method instead of filling these fields.
    /// </summary>
    [System.Serializable]
	class AndroidQuit
    {
		[SerializeField]
		public TextMeshProUGUI mHeaderText;

		[SerializeField]
		public TextMeshProUGUI mQuitDesc;

		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
		public TextMeshProUGUI mEndGameText;

        [SerializeField]
		public RYSpineUIBOB m_rySpineUIBOB;

    }

    /// <summary>
    /// Generic success panel. Its OK button credits stars or gold bars and deletes the pending
    /// PlayerPrefs key that the version-upgrade OK button wrote for the same currency.
    /// </summary>
    [System.Serializable]
	class CommonSuccess
    {
		[SerializeField]
		public TextMeshProUGUI mHeaderText;

		[SerializeField]
		public TextMeshProUGUI mSuccessDesc;
        
		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public RewardDetails mRewardsDeatils;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public Image m_mainImage;

    }

    /// <summary>
    /// Generic failure panel. mFbImage is shown only when the input dictionary contains the
    /// fb_failed_dialogue key, whatever value that key holds.
    /// </summary>
    [System.Serializable]
	class CommonFailure
    {
		[SerializeField]
		public TextMeshProUGUI mHeaderText;

		[SerializeField]
		public TextMeshProUGUI mFailuresDesc;

		[SerializeField]
		public GameObject mMainObject;

        [SerializeField]
        public GameObject mFbImage;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public Image m_mainImage;

    }

    /// <summary>
    /// One reward line: icon, count and label. UpdateDetails points mCurrentRewardRef at the active
    /// panel's instance, then fills the icon and count from reward_type after the per-panel switch.
    /// </summary>
    [System.Serializable]
    class RewardDetails
    {
        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public Image mRewardImage;

        [SerializeField]
        public TextMeshProUGUI mRewardTextinGreen;

        [SerializeField]
        public TextMeshProUGUI mRewardCountText;

        [SerializeField]
        public TextMeshProUGUI mLevelText;
    }

    /// <summary>
    /// One column of the game-sync panel. One instance shows the cloud save read from PlayerPrefs;
    /// the other shows the local progress read from RYUserConfigManager.
    /// </summary>
    [System.Serializable]
    class LoadGameDetails
    {
        [SerializeField]
        public TextMeshProUGUI mDescription;

        [SerializeField]
        public TextMeshProUGUI mGoldBarCount;

        [SerializeField]
        public TextMeshProUGUI mStarsCount;

        [SerializeField]
        public TextMeshProUGUI mButtonText;

        [SerializeField]
        public TextMeshProUGUI mLevelText;

        [SerializeField]
        public TextMeshProUGUI mLevelNumberText;
    }

    /// <summary>
    /// Slide-in panel animated by a RYSlidingAnimationWithBob on mMainObject. The last three fields
    /// are runtime state. m_lastCurrencyValue is the balance before the reward and is the start of
    /// the count-up tween. m_rewardClaimed stops a second credit, and m_rewardAnimation stops a
    /// second punch-and-count animation. UpdateDetails resets both flags to false each time the
    /// panel opens.
    /// </summary>
    [Serializable]
    class CommonSlideDialogue
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mDescriptionText;

        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public RYSpineUIBOB m_rySpineUIBOB;

        [SerializeField]
        public RewardDetails mRewardsDeatils;

        [SerializeField]
        public Button m_continueButton;

        [SerializeField]
        public Transform m_currencyTopObj;

        [SerializeField]
        public Image m_currencyTopImage;

        [SerializeField]
        public TextMeshProUGUI m_currencyTopText;

        [SerializeField]
        public ParticleSystem m_purchaseSuccesEffect;

        public long m_lastCurrencyValue;

        public bool m_rewardClaimed;

        public bool m_rewardAnimation;
    }

    /// <summary>
    /// Purchase-result panel. In combo mode up to five m_iapRewardsObject tiles are laid out with
    /// m_iapRewardsPlusIcon entries between them. In single-item mode mSingleItemObj is shown
    /// instead, and every combo tile and plus icon is hidden.
    /// </summary>
    [Serializable]
    class CommonIAPSuccessDialogue
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mDescriptionText;

        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public RYSpineUIBOB m_rySpineUIBOB;

        [SerializeField]
        public RewardDetails mRewardsDeatils;

        [SerializeField]
        public Image m_purchasedStarImage;

        [SerializeField]
        public Image m_purchasedGoldImage;

        [SerializeField]
        public Button m_continueButton;

        [SerializeField]
        public IAPRewardDetail[] m_iapRewardsObject;

        [SerializeField]
        public GameObject[] m_iapRewardsPlusIcon;

        [SerializeField]
        public Image mIAPImageHolder;

        [SerializeField]
        public Image mChefImageHolder;

        [SerializeField]
        public IAPSingleItemDetail mSingleItemObj ;
    }

    /// <summary>
    /// One combo reward tile. creditType picks which incoming count or booster it displays. A tile
    /// whose creditType has the numeric value 0 receives the chef image when chefIdOfPurchase is
    /// non-zero.
    /// </summary>
    [System.Serializable]
    class IAPRewardDetail
    {
        public IAPCreditType creditType;

        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public TextMeshProUGUI mRewardCount;

        [SerializeField]
        public Image m_objImage;
    }

    /// <summary>
    /// Layout for a single purchased currency. It has an optional unlimited-lives badge and a
    /// first-purchase bonus block; when extra_credit_count is positive, the bonus block appears and
    /// the item shifts left to make room.
    /// </summary>
    [System.Serializable]
    class IAPSingleItemDetail
    {
        [SerializeField]
        public GameObject m_singleItemMainObject;

        [SerializeField]
        public GameObject m_singleItemParentObject;

        [SerializeField]
        public GameObject m_singleItemHeartObject;

        [SerializeField]
        public TextMeshProUGUI m_singleItemHeartDuration;

        [SerializeField]
        public TextMeshProUGUI m_singleItemUnlimitedText;

        [SerializeField]
        public Image m_singleItemPurchasedImage;

        [SerializeField]
        public TextMeshProUGUI m_singleItemRewardCount;

        [SerializeField]
        public GameObject m_singleItemPlusIcon;

        [SerializeField]
        public GameObject m_singleItemExtraCountObj;

        [SerializeField]
        public Image m_singleItemExtraCountImage;

        [SerializeField]
        public TextMeshProUGUI m_singleItemBonusText;

        [SerializeField]
        public TextMeshProUGUI m_singleItemExtraCount;
    }

    /// <summary>
    /// Panel that compares the cloud save with the local save. A back-button press does not close
    /// it: CloseSimpleDailogue refuses, and OnClosingSimpleDialogue calls
    /// mGameSynButtonScript.OnClickContinueGame.
    /// </summary>
    [System.Serializable]
    class GameSyncDialogue
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mOrText;

        [SerializeField]
        public TextMeshProUGUI mAlertText;


        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public RYSpineUIBOB mRySpineUIBOB;


        [SerializeField]
        public LoadGameDetails mCloudGameDetails;


        [SerializeField]
        public LoadGameDetails mLocalGameDetails;

        [SerializeField]
        public GameObject m_calloutObject;

        [SerializeField]
        public TextMeshProUGUI mCallOutText;

        [SerializeField]
        public GameSyncButtonClickEvents mGameSynButtonScript;


    }

    /// <summary>
    /// Low-memory notice. UpdateDetails fills only the title and the description.
    /// </summary>
    [System.Serializable]
    class LowMemoryWarning
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mDescText;

        [SerializeField]
        public GameObject mMainObject;
    }

    /// <summary>
    /// Special-event info panel. m_timerText is written from OnEnable and from the GameEventManager
    /// timer events. m_infoTimerParent is shown only when showTimer is true, and the OK button
    /// starts the special-event timer.
    /// </summary>
    [System.Serializable]
    class InFoScreen
    {
        [SerializeField]
        public Image m_titlePanel;

        [SerializeField]
        public Image m_bgPanel;

        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mInfoDesc;

        [SerializeField]
        public GameObject mMainObject;

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public Image m_mainImage;

        [SerializeField]
        public GameObject m_infoTimerParent;

        [SerializeField]
        public Button mCloseButton;

        [SerializeField]
        public TextMeshProUGUI m_timerText;
    }

    /// <summary>
    /// Login panel that opens and closes through its RYSlidingAnimationWithBob, the same way as the
    /// other slide types.
    /// </summary>
    [System.Serializable]
    class Subscription_Login_Screen
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;

        [SerializeField]
        public TextMeshProUGUI mDescriptionText;

        [SerializeField]
        public GameObject mMainObject;      

        [SerializeField]
        public TextMeshProUGUI mOkButtonText;

        [SerializeField]
        public RYSpineUIBOB m_rySpineUIBOB;
    }

    [SerializeField]    
    VersionUpgrade VersionUpgradeDialogue;

    [SerializeField]
    CustomerSupportGift SupportGiftDialogue;

    [SerializeField]
    NoNetwork NetworkDialogue;

    [SerializeField]
    AndroidQuit AndroidQuitDialogue;

    [SerializeField]
    WelcomeBack WelcomeBackDialogue;

    [SerializeField]
    CommonSuccess SuccessDialogue;

    [SerializeField]
    CommonFailure FailureDialogue;

    [SerializeField]
	CommonSlideDialogue SlideDialogue;

    [SerializeField]
    CommonIAPSuccessDialogue IAPSuccessDialogue;

    [SerializeField]
    GameSyncDialogue SyncGameDialogue;

    /// <summary>
    /// Root transform of all panels. Non-sliding panels scale it from zero to one on entry and back
    /// to zero on close; sliding panels set it straight to one and animate themselves.
    /// </summary>
    [SerializeField]
    Transform mHolder;

    [SerializeField]
    LowMemoryWarning LowMemoryWarningDialogue;

    [SerializeField]
    InFoScreen m_infoScreen;

    [SerializeField]
    Subscription_Login_Screen m_sbuLoginScreen;

    /// <summary>
    /// Background tint, disabled when the input's hide_overlay is true.
    /// </summary>
    [SerializeField]
    Image m_overlayTint;

    /// <summary>
    /// Reward line of the active panel. The version-upgrade, welcome-back, success, slide and IAP
    /// cases assign it, and the shared reward block after the switch reads it. A case that does not
    /// assign it leaves an earlier panel's reference in place, so a reward type should only be
    /// passed with an alert type that sets it.
    /// </summary>
    RewardDetails mCurrentRewardRef;
    /// <summary>
    /// Second reward line for combo item two. The combo display uses it only when it is non-null.
    /// </summary>
    RewardDetails mCurrentRewardRef1;
    /// <summary>
    /// Alert type currently on screen, or eNone. A request for the same type is ignored, showDialog
    /// waits for eNone, and only DisableGO sets it back to eNone.
    /// </summary>
    SimpleAlertTypes mAlertStype = SimpleAlertTypes.eNone;

    /// <summary>
    /// Analytics source label for slide-panel rewards. Defaults to unknown when reward_reason is
    /// absent.
    /// </summary>
    string reward_reason = "unknown";

    /// <summary>
    /// Widget references of the active panel. Each case in UpdateDetails reassigns them, so they
    /// point at whichever panel was last configured.
    /// </summary>
    TextMeshProUGUI mTitle;
    TextMeshProUGUI mDesc;
    TextMeshProUGUI mOkButtonText;
    Button mCloseButton;

    /// <summary>
    /// Offer id from the input, or -1 when absent. OnOKButtonClick skips the server redeem call for
    /// -1.
    /// </summary>
    int mOfferId;
    RewardTypes mRewardType;
    RewardTypes mRewardTypeCombo1;
    RewardTypes mRewardTypeCombo2;

    int mRewardCount;
    int mRewardCountCombo1;
    int mRewardCountCombo2;
    /// <summary>
    /// A value of 1 means show and credit the reward. Any other value, including the default 0,
    /// means no reward.
    /// </summary>
    int mShouldRewardUser;
    /// <summary>
    /// Defaults to true when should_enable_closebtn is absent. The slide, info and network panels
    /// use it to show the close button, and the back-button logic uses it to decide whether a back
    /// press may close the slide panel.
    /// </summary>
    bool mShouldEnableCloseBtn;

    /// <summary>
    /// Carries the screen that opened the slide panel. When that screen is Language,
    /// OnOKButtonClick applies the language stored in mOtherData.
    /// </summary>
    RYUserInterface.UserInterfaceCommunicationData usercomunicationData;

    /// <summary>
    /// Animator of the last slide-type panel shown. UpdateDetails sets it, and CloseSimpleDailogue
    /// calls its ExitAnimation for slide types.
    /// </summary>
    RYSlidingAnimationWithBob mSlidingAnimation;
    /// <summary>
    /// Set to true when the input has a from_level_map key, whatever its value. It suppresses the
    /// slide panel's currency bar tween and its count-up animation.
    /// </summary>
    bool isOnLevelMap = false;
    /// <summary>
    /// Flag exposed through IS_VERSION_UPGRADESHOWN_LVLMAP; no method in this class reads it.
    /// </summary>
    private bool m_versionUpgdLevelMapShown = false;

    /// <summary>
    /// True from the start of a close until setObjectFalse finishes, or until a back-button close
    /// is refused and the flag is cleared again.
    /// </summary>
    public bool CLOSE_ANIM_STATUS
    {
        get
        {
            return mCloseAnimationRunning;
        }
    }

    /// <summary>
    /// Runs each time ResetUI activates the object from an inactive state. It seeds the info-screen
    /// timer text and subscribes to the special-event timer events.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("tovi--RYSimpleDialogue--OnEnable");

        // The configured duration is taken as minutes; for example a value of 90 becomes a
        // TimeSpan of one hour thirty minutes before it is formatted with days, hours, minutes and
        // seconds.
        TimeSpan timeFromMinutes = TimeSpan.FromMinutes(Convert.ToDouble(RYConfigManager.SharedInstance().getSpecialEventTimerDurations()));

        m_infoScreen.m_timerText.text = RYUtilities.timeDisplayWithDHMS(timeFromMinutes, true);

        // Removing each handler before adding it keeps one subscription per handler when OnEnable
        // runs many times. A plain += would stack duplicate calls on every reopen.
        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer += OnSpecialEventTimerComplete;

        GameEventManager.Instance.SpecialEventTimerTextWithDHM -= OnSpecialEventTimerUpdate;
        GameEventManager.Instance.SpecialEventTimerTextWithDHM += OnSpecialEventTimerUpdate;

		// On devices detected as iPhone X, the version-upgrade border is moved up and doubled in
		// height. These values are reapplied on every enable.
		if(RYUtilities.IsDeviceIPhoneX())
		{
			VersionUpgradeDialogue.m_border.gameObject.transform.localPosition = new Vector3 (-0.1f, 164, 0);
			VersionUpgradeDialogue.m_border.gameObject.transform.localScale = new Vector2 (1, 2);

		}
    }


    /// <summary>
    /// Drops both timer subscriptions so that the inactive overlay does not receive timer text
    /// updates.
    /// </summary>
    void OnDisable()
    {

        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;

        GameEventManager.Instance.SpecialEventTimerTextWithDHM -= OnSpecialEventTimerUpdate;
    }

    /// <summary>
    /// When the event timer ends, a fixed zero reading is shown, followed by the localized word for
    /// left.
    /// </summary>
    private void OnSpecialEventTimerComplete()
    {
        if(m_infoScreen!=null)
        {
            m_infoScreen.m_timerText.text = "00M : 00S " + RYLocalizationManager.SharedInstance().getLocalizedString("left");
        }
    }

    /// <summary>
    /// Writes the already formatted timer string from GameEventManager into the info screen as it
    /// arrives.
    /// </summary>
    private void OnSpecialEventTimerUpdate(string timer)
    {
        if (m_infoScreen != null)
        {
            m_infoScreen.m_timerText.text = timer;
        }
    }

    /// <summary>
    /// Reports whether the quit panel is active by reading its own activeSelf, regardless of
    /// whether the overlay object itself is active.
    /// </summary>
    public bool IsQuitDialogueInView
    {
        get
        {
            return AndroidQuitDialogue.mMainObject.activeSelf;
        }
    }

    public bool IS_VERSION_UPGRADESHOWN_LVLMAP
    {
        get
        {
            return m_versionUpgdLevelMapShown;
        }
        set
        {
            m_versionUpgdLevelMapShown = value;
        }
    }

    /// <summary>
    /// Entry point for showing an alert. data should be a Dictionary&lt;string, object&gt; with an
    /// alert_type key; any other object becomes a null dictionary and therefore eNone.
    /// </summary>
    public void DisplaySimpleDialogue(object data)
    {
        Dictionary<string, object> formattedData = data as Dictionary<string, object>;

		// alert_type goes through Convert.ToInt32, so both a boxed int and a SimpleAlertTypes enum
		// value work; DisplayDeeplinkRewardDialogue passes the enum.
		SimpleAlertTypes alertType = (formattedData != null && formattedData.ContainsKey("alert_type")) ? (SimpleAlertTypes)Convert.ToInt32(formattedData["alert_type"]) : SimpleAlertTypes.eNone;		

        // Ignores a request for the type already on screen. When idle, mAlertStype is eNone, so a
        // dictionary without alert_type is also dropped here.
        if (mAlertStype == alertType)
            return;

        // When the overlay is visible, another alert is still open or closing. The request is
        // queued in a coroutine until DisableGO clears mAlertStype; several queued requests all
        // wake on the same eNone.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(showDialog(data));
        }
        else
        {
            // When the overlay is inactive, the shown event fires and the panel is built at once,
            // without waiting. The event fires even for eNone.
            GameEventManager.Instance.onSimpleDialogueShown((int)alertType);

            if (alertType != SimpleAlertTypes.eNone)
            {
                mAlertStype = alertType;

                // Sets the network close button early; the eNoNetwork case in UpdateDetails sets
                // it again, also taking should_enable_closebtn into account.
                if(alertType == SimpleAlertTypes.eNoNetwork)
                {
                    if (!RYConfigManager.SharedInstance().checkForOnlineSupport())
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(false);
                    }
                }

                UpdateDetails(formattedData);
            }
        }       		
    }

    /// <summary>
    /// Queued path for DisplaySimpleDialogue. It waits for the current alert to clear, then repeats
    /// the same parsing and shown event before it builds the panel.
    /// </summary>
    IEnumerator showDialog(object data)
    {
        // Polled once per frame. It only continues after DisableGO sets mAlertStype to eNone, at
        // the end of the previous exit animation.
        yield return new WaitUntil(() => mAlertStype == SimpleAlertTypes.eNone);

        // Clears the close flag because setObjectFalse may still be pending from the previous
        // close; the new dialogue must accept its own close requests.
        mCloseAnimationRunning = false;

        Dictionary<string, object> formattedData = data as Dictionary<string, object>;

        SimpleAlertTypes alertType = (formattedData != null && formattedData.ContainsKey("alert_type")) ? (SimpleAlertTypes)Convert.ToInt32(formattedData["alert_type"]) : SimpleAlertTypes.eNone;

        GameEventManager.Instance.onSimpleDialogueShown((int)alertType);

        if (alertType != SimpleAlertTypes.eNone)
        {
            mAlertStype = alertType;
            // For a network alert whose online-support check returns false, waits one frame before
            // building the panel.
            if (alertType == SimpleAlertTypes.eNoNetwork && !RYConfigManager.SharedInstance().checkForOnlineSupport())
            {
                yield return null;
            }
            UpdateDetails(formattedData);
        }
    }

    /// <summary>
    /// Hides every panel group and restores the retry label before one panel is turned on.
    /// Activating this object at the end runs OnEnable when the object was inactive.
    /// </summary>
    void ResetUI()
    {
        VersionUpgradeDialogue.mMainObject.gameObject.SetActive(false);
        SupportGiftDialogue.mMainObject.gameObject.SetActive(false);
        NetworkDialogue.mMainObject.gameObject.SetActive(false);
        AndroidQuitDialogue.mMainObject.gameObject.SetActive(false);
        WelcomeBackDialogue.mMainObject.gameObject.SetActive(false);
        SuccessDialogue.mMainObject.gameObject.SetActive(false);
        FailureDialogue.mMainObject.gameObject.SetActive(false);
        SlideDialogue.mMainObject.gameObject.SetActive(false);
        IAPSuccessDialogue.mMainObject.gameObject.SetActive(false);
        SyncGameDialogue.mMainObject.SetActive(false);

        // Resets the network panel to its retry label in case AnimateLoading was interrupted while
        // the spinner was showing.
        NetworkDialogue.mRetry.gameObject.SetActive(true);
        NetworkDialogue.mLoadingObject.gameObject.SetActive(false);
        m_infoScreen.mMainObject.gameObject.SetActive(false);
        LowMemoryWarningDialogue.mMainObject.SetActive(false);
        m_sbuLoginScreen.mMainObject.SetActive(false);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads every optional key of the input with its default, then configures the panel selected
    /// by mAlertStype, fills the shared reward line and plays the entry animation. mAlertStype must
    /// already be set by the caller; with eNone only the fields and the reward block run.
    /// </summary>
    public void UpdateDetails(Dictionary<string, object> formattedData)
    {
        // Must run first so that only the panel chosen below stays active and the object is
        // enabled before any tween starts.
        ResetUI();
        // title and desc are localization keys; when a key is absent the literal text key not
        // present is shown.
        string title = (formattedData != null && formattedData.ContainsKey("title")) ? RYLocalizationManager.SharedInstance().getLocalizedString(formattedData["title"].ToString()) : "key not present";
        string desc = (formattedData != null && formattedData.ContainsKey("desc")) ? RYLocalizationManager.SharedInstance().getLocalizedString(formattedData["desc"].ToString()) : "key not present";

        // Reward type and count default to eNone and 0. A combo type reads two more type and count
        // pairs below.
        mRewardType = (formattedData != null && formattedData.ContainsKey("reward_type")) ? (RewardTypes)Convert.ToInt32(formattedData["reward_type"]) : RewardTypes.eNone;
        mRewardCount = (formattedData != null && formattedData.ContainsKey("reward_count")) ? Convert.ToInt32(formattedData["reward_count"]) : 0;

        // The combo fields are read only for eFreeOfferCombo; for other types they keep the values
        // from the previous dialogue.
        if(mRewardType == RewardTypes.eFreeOfferCombo)
        {
            mRewardTypeCombo1 = (formattedData != null && formattedData.ContainsKey("combo_item1")) ? (RewardTypes)Convert.ToInt32(formattedData["combo_item1"]) : RewardTypes.eNone;
            mRewardCountCombo1 = (formattedData != null && formattedData.ContainsKey("combo_item1_count")) ? Convert.ToInt32(formattedData["combo_item1_count"]) : 0;
            mRewardTypeCombo2 = (formattedData != null && formattedData.ContainsKey("combo_item2")) ? (RewardTypes)Convert.ToInt32(formattedData["combo_item2"]) : RewardTypes.eNone;
            mRewardCountCombo2 = (formattedData != null && formattedData.ContainsKey("combo_item2_count")) ? Convert.ToInt32(formattedData["combo_item2_count"]) : 0;
        }

        // These direct casts require the stored object to be the exact type. A FreeCredit, bool or
        // Sprite key holding any other type throws InvalidCastException, and a null value makes
        // the bool unboxing throw.
        FreeCredit freeCred = (formattedData != null && formattedData.ContainsKey("free_credit")) ? (FreeCredit)formattedData["free_credit"] : null;

        VersionUpgradeType versionType = (formattedData != null && formattedData.ContainsKey("upgrade_type")) ? (VersionUpgradeType)Convert.ToInt32(formattedData["upgrade_type"]) : VersionUpgradeType.eNone;

        mOfferId = (formattedData != null && formattedData.ContainsKey("offer_id")) ? Convert.ToInt32(formattedData["offer_id"]) : -1;

        mShouldRewardUser = (formattedData != null && formattedData.ContainsKey("should_reward")) ? Convert.ToInt32(formattedData["should_reward"]) : 0;
        // Unboxing to bool; the key's value must be a boxed bool, not an int or a string.
        mShouldEnableCloseBtn = (formattedData != null && formattedData.ContainsKey("should_enable_closebtn")) ? (bool)formattedData["should_enable_closebtn"] : true; 

        // The animation name goes to RYSlidingAnimationWithBob.initializeAlertPanel for the
        // slide-type panels and defaults to sad.
        string bob_animation_name = (formattedData != null && formattedData.ContainsKey("bob_animation_name")) ? formattedData["bob_animation_name"].ToString() : "sad";

        reward_reason = (formattedData != null && formattedData.ContainsKey("reward_reason")) ? formattedData["reward_reason"].ToString() : "unknown";

        Sprite mPurchasedStar = (formattedData != null && formattedData.ContainsKey("purchased_item_star")) ? (Sprite)formattedData["purchased_item_star"] : null;

        Sprite mPurchasedGold = (formattedData != null && formattedData.ContainsKey("purchased_item_gold")) ? (Sprite)formattedData["purchased_item_gold"] : null;

        // When next_version is absent the version label shows the literal key name.
        string nextVersion = (formattedData != null && formattedData.ContainsKey("next_version")) ? formattedData["next_version"].ToString() : "next_version";

        bool hideOverlay = (formattedData != null && formattedData.ContainsKey("hide_overlay")) ? (bool)formattedData["hide_overlay"] : false;

        // Only the presence of the key matters; a from_level_map value of false still sets the
        // flag.
        isOnLevelMap = (formattedData != null && formattedData.ContainsKey("from_level_map")) ? true : false;

        usercomunicationData = (formattedData != null && formattedData.ContainsKey("user_comunication_data")) ? (RYUserInterface.UserInterfaceCommunicationData)formattedData["user_comunication_data"] : null;

        // The tint is on unless hide_overlay is true.
        m_overlayTint.enabled = !hideOverlay;

        // ok_btn_text is a localization key, used only by the info screen; the default key is
        // continue.
        string okbtnText = (formattedData != null && formattedData.ContainsKey("ok_btn_text")) ? formattedData["ok_btn_text"].ToString() : "continue";

        bool showTimer = (formattedData != null && formattedData.ContainsKey("showTimer")) ? (bool)formattedData["showTimer"] : false;

        // Maps booster type numbers, given as string keys, to counts for the IAP combo layout; any
        // value that is not a dictionary becomes null.
        Dictionary<string, object> comboItemDict = (formattedData != null && formattedData.ContainsKey("combo_items_decn")) ? formattedData["combo_items_decn"] as Dictionary<string, object> : null;

        // Purchased star and gold counts, the chef id, the first-purchase bonus and the
        // unlimited-lives hours for the IAP success panel; all default to 0.
        int iapItemCount_star = (formattedData != null && formattedData.ContainsKey("iapItemCount_star")) ? Convert.ToInt32(formattedData["iapItemCount_star"]) : 0;
        int iapItemCount_gold = (formattedData != null && formattedData.ContainsKey("iapItemCount_gold")) ? Convert.ToInt32(formattedData["iapItemCount_gold"]) : 0;
        int chefIdOfPurchase = (formattedData != null && formattedData.ContainsKey("chefIdOfPurchase")) ? Convert.ToInt32(formattedData["chefIdOfPurchase"]) : 0;
        int extraCreditCount = (formattedData != null && formattedData.ContainsKey("extra_credit_count")) ? Convert.ToInt32(formattedData["extra_credit_count"]) : 0;
        bool singleItemPurchase = (formattedData != null && formattedData.ContainsKey("single_item_purchase")) ? (bool)formattedData["single_item_purchase"] : false;
        int unlimitedHeartCount = (formattedData != null && formattedData.ContainsKey("unlimited_heart_duration")) ? Convert.ToInt32(formattedData["unlimited_heart_duration"]) : 0;

        // Skipped for eNone, which leaves every panel hidden but still reaches the reward block
        // and entry animation.
        if (mAlertStype != SimpleAlertTypes.eNone)
        {
            // The holder starts at zero scale so that the default branch at the end can grow it to
            // one.
            mHolder.localScale = Vector3.zero;

            Debug.Log("tovi--SimpleDialog--UpdateDetail--"+mAlertStype);
            switch (mAlertStype)
            {
                // Version upgrade: the panel gets a sprite from Resources, localized labels and
                // the next version string, and the reward line is shown only when should_reward is
                // 1.
                case SimpleAlertTypes.eVersionUpgrade:
                    RYLocalizationManager.SharedInstance().SetTextMat(VersionUpgradeDialogue.mHeaderText, FontMatType.eTitleMat);
                    VersionUpgradeDialogue.mMainObject.gameObject.SetActive(true);
                    mCloseButton = VersionUpgradeDialogue.mCloseButton;
                    mOkButtonText = VersionUpgradeDialogue.mOkButtonText;
                    mTitle = VersionUpgradeDialogue.mHeaderText;
                    mDesc = VersionUpgradeDialogue.mUpdateGameDescText;
                    mCurrentRewardRef = VersionUpgradeDialogue.mRewardsDeatils;

                    // Loaded on each show; DeferenceLoadedSprites clears the reference when the
                    // dialogue closes.
                    VersionUpgradeDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/chr_02");

                    mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("version_upgrade_now");
                    mTitle.text = title;
                    mDesc.text = desc;
                    VersionUpgradeDialogue.mWhatsNew.text = RYLocalizationManager.SharedInstance().getLocalizedString("whats_new");

                    VersionUpgradeDialogue.mVersionNumber.text = nextVersion;

                    if (mShouldRewardUser ==1 )
                    {
                        mCurrentRewardRef.mMainObject.gameObject.SetActive(true);
                    }
                    else
                    {
                        mCurrentRewardRef.mMainObject.gameObject.SetActive(false);
                    }

                    // eNone shows the close button and eForced hides it. Any other upgrade type
                    // leaves the close button as the panel last had it.
                    switch (versionType)
                    {
                        case VersionUpgradeType.eNone:
                            mCloseButton.gameObject.SetActive(true);
                            break;
                        case VersionUpgradeType.eForced:
                            mCloseButton.gameObject.SetActive(false);
                            break;
                        default:
                            break;
                    }
                    break;
                // Free-credit offer: all text and reward layout is delegated to mDialogue with the
                // FreeCredit object, which is null when free_credit is absent.
                case SimpleAlertTypes.eCreditFreeOffer:

					SupportGiftDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/gift_for_us");

                    SupportGiftDialogue.mDialogue.UpdateDialogue(freeCred);
                    SupportGiftDialogue.mMainObject.SetActive(true);
                    break;
                // Welcome back: the OK button is labelled collect, and OnOKButtonClick credits the
                // reward when it is pressed.
                case SimpleAlertTypes.eWelcomeBack:

                    RYLocalizationManager.SharedInstance().SetTextMat(WelcomeBackDialogue.mHeaderText, FontMatType.eTitleMat);
                    WelcomeBackDialogue.mMainObject.SetActive(true);
                    WelcomeBackDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/gift_for_us");

                    mCloseButton = WelcomeBackDialogue.mCloseButton;
                    mOkButtonText = WelcomeBackDialogue.mOkButtonText;
                    mTitle = WelcomeBackDialogue.mHeaderText;
                    mDesc = WelcomeBackDialogue.mWelcomeBackDesc;
                    mCurrentRewardRef = WelcomeBackDialogue.mRewardsDeatils;

                    mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
                    mTitle.text = title;
                    mDesc.text = desc;

                    break;
                // No network: the title and background panel sprites come from
                // RYCellDisplayManager with false as the argument, while the info screen passes
                // true.
                case SimpleAlertTypes.eNoNetwork:
                    
                    NetworkDialogue.m_titlePanel.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
                    NetworkDialogue.m_bgPanel.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);

                    RYLocalizationManager.SharedInstance().SetTextMat(NetworkDialogue.mHeaderText, FontMatType.eTitleMat);
                    NetworkDialogue.mMainObject.SetActive(true);
					NetworkDialogue.m_mainImage.sprite = Resources.Load<Sprite> ("Sprites/no_network");

                    mTitle = NetworkDialogue.mHeaderText;
                    mDesc = NetworkDialogue.mDescText;

                    mTitle.text = title;
                    mDesc.text = desc;

                    NetworkDialogue.mRetry.text = RYLocalizationManager.SharedInstance().getLocalizedString("retry");
                    NetworkDialogue.mMainObject.SetActive(true);

                    // The close button appears only when the online-support check returns false
                    // and the caller allowed a close button.
                    if (!RYConfigManager.SharedInstance().checkForOnlineSupport() && mShouldEnableCloseBtn)
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(false);
                    }
                    break;
                // No panel is activated for this type. A static exit method on an Android Java
                // bridge class is called with UnityPlayer's currentActivity, and the code after
                // the switch still runs.
                case SimpleAlertTypes.eAndroidQuit:
					AndroidJavaClass jsonClass = new AndroidJavaClass ("org.roid.sharp.ILBridge");
					jsonClass.CallStatic ("exit", new object[] { new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity") });
                   
                    break;
                // Common success: the reward line is filled by the shared block below, and
                // OnOKButtonClick credits it.
                case SimpleAlertTypes.eCommonSuccess:
                    RYLocalizationManager.SharedInstance().SetTextMat(SuccessDialogue.mHeaderText, FontMatType.eTitleMat);
                    SuccessDialogue.mMainObject.SetActive(true);
					SuccessDialogue.m_mainImage.sprite = Resources.Load<Sprite> ("Sprites/gift_for_us");


                    mCloseButton = SuccessDialogue.mCloseButton;
                    mOkButtonText = SuccessDialogue.mOkButtonText;
                    mTitle = SuccessDialogue.mHeaderText;
                    mDesc = SuccessDialogue.mSuccessDesc;
                    mCurrentRewardRef = SuccessDialogue.mRewardsDeatils;

                    mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
                    mTitle.text = title;
                    mDesc.text = desc;

                    break;
                // Common failure: reuses the no-network image and has no OK text or reward line.
                case SimpleAlertTypes.eCommonFailure:
                    RYLocalizationManager.SharedInstance().SetTextMat(FailureDialogue.mHeaderText, FontMatType.eTitleMat);
                    FailureDialogue.mMainObject.SetActive(true);

                    mCloseButton = FailureDialogue.mCloseButton;
                    mTitle = FailureDialogue.mHeaderText;
                    mDesc = FailureDialogue.mFailuresDesc;

                    mTitle.text = title;
                    mDesc.text = desc;

					FailureDialogue.m_mainImage.sprite = Resources.Load<Sprite> ("Sprites/no_network");



                    // The key's presence alone turns the extra image on.
                    if (formattedData != null && formattedData.ContainsKey("fb_failed_dialogue"))
                    {
                        FailureDialogue.mFbImage.SetActive(true);
                    }
                    else
                    {
                        FailureDialogue.mFbImage.SetActive(false);
                    }


                    break;
                // Slide-in panel: optionally shows a reward line and a currency bar that counts up
                // to the new balance when OK is pressed.
                case SimpleAlertTypes.eCommonSlideInPanel:



                    Debug.Log("tovi--SimpleDialog--eCommonSlideInPanel购买失败--RewardUser=="+ mShouldRewardUser+ "--mRewardType=="+mRewardType);


                    // The panel must carry a RYSlidingAnimationWithBob; otherwise GetComponent
                    // returns null and the next call throws.
                    mSlidingAnimation = SlideDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    mCurrentRewardRef = SlideDialogue.mRewardsDeatils;

                    mSlidingAnimation.initializeAlertPanel(bob_animation_name);

                    // The currency bar starts hidden. Outside the level map it pops in with a 0.3
                    // second tween after a 0.5 second delay.
                    SlideDialogue.m_currencyTopObj.localScale = Vector3.zero;
                    SlideDialogue.m_rewardClaimed = false;
                    SlideDialogue.m_rewardAnimation = false;

                    // With a reward, the continue button is hidden and the reward line shows
                    // collect. Without a reward, only the continue button is shown.
                    if (mShouldRewardUser == 1)
                    {
                        SlideDialogue.m_continueButton.gameObject.SetActive(false);
                        mCurrentRewardRef.mMainObject.SetActive(true);
                        mCurrentRewardRef.mRewardTextinGreen.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");

                        if (!isOnLevelMap)
                        {
                            SlideDialogue.m_currencyTopObj.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutExpo);
                        }                        

                        // Records the current balance as the count-up start value. Only stars and
                        // gold bars set it; for other reward types the bar keeps its previous
                        // sprite and value.
                        switch (mRewardType)
                        {
                            case RewardTypes.eStars:
                                SlideDialogue.m_currencyTopImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
                                SlideDialogue.m_lastCurrencyValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
                                SlideDialogue.m_currencyTopText.text = SlideDialogue.m_lastCurrencyValue.ToString("n0");
                                break;
                            case RewardTypes.eGoldBars:
                                SlideDialogue.m_currencyTopImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
                                SlideDialogue.m_lastCurrencyValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                                SlideDialogue.m_currencyTopText.text = SlideDialogue.m_lastCurrencyValue.ToString("n0");
                                break;
                            default:
                                break;
                        }                        
                    }
                    else
                    {
                        // Without a reward the OK text reads continue.
                        SlideDialogue.m_continueButton.gameObject.SetActive(true);
                        mCurrentRewardRef.mMainObject.SetActive(false);
                        SlideDialogue.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
                    }                 

                    SlideDialogue.mMainObject.SetActive(true);
                    mCloseButton = SlideDialogue.mCloseButton;
                    // The slide panel's close button follows should_enable_closebtn directly.
                    mCloseButton.gameObject.SetActive(mShouldEnableCloseBtn);
                    mOkButtonText = SlideDialogue.mOkButtonText;
                    mTitle = SlideDialogue.mHeaderText;
                    mDesc = SlideDialogue.mDescriptionText;

                    mTitle.text = title;
                    mDesc.text = desc;

                    break;
                
                // IAP success: the panel shows either one purchased currency or a row of up to
                // five reward tiles.
                case SimpleAlertTypes.eCommonIAPSuccessDialogue:

                    mSlidingAnimation = IAPSuccessDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    mCurrentRewardRef = IAPSuccessDialogue.mRewardsDeatils;

                    mSlidingAnimation.initializeAlertPanel(bob_animation_name);

                    // With a reward, the continue button is hidden but the reward line is not
                    // turned on here; the shared reward block turns it on for stars, gold bars or
                    // lives.
                    if (mShouldRewardUser == 1)
                    {
                        IAPSuccessDialogue.m_continueButton.gameObject.SetActive(false);
                        mCurrentRewardRef.mRewardTextinGreen.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
                    }
                    else
                    {
                        IAPSuccessDialogue.m_continueButton.gameObject.SetActive(true);
                        mCurrentRewardRef.mMainObject.SetActive(false);
                        IAPSuccessDialogue.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
                    }
                    
                    IAPSuccessDialogue.mMainObject.SetActive(true);                    
                    mCloseButton = IAPSuccessDialogue.mCloseButton;
                    mOkButtonText = IAPSuccessDialogue.mOkButtonText;
                    mTitle = IAPSuccessDialogue.mHeaderText;
                    mDesc = IAPSuccessDialogue.mDescriptionText;

                    mTitle.text = title;
                    mDesc.text = desc;

                    // Single-item mode hides every combo tile and the plus icons before it shows
                    // the single-item layout.
                    if (singleItemPurchase)
                    {
                        for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                        {
                            IAPSuccessDialogue.m_iapRewardsObject[i].mMainObject.SetActive(false);

                            // Only the first four tiles have a matching plus icon, so
                            // m_iapRewardsPlusIcon must hold at least four entries.
                            if(i < 4)
                                IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(false);
                        }

                        IAPSuccessDialogue.mSingleItemObj.m_singleItemMainObject.SetActive(true);
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartObject.SetActive(false);
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.SetActive(true);

                        // Gold takes priority: any positive gold count shows the gold sprite and
                        // count; otherwise the star sprite and count are shown, even when the star
                        // count is 0.
                        if (iapItemCount_gold > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPurchasedImage.sprite = mPurchasedGold;
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountImage.sprite = RYCellDisplayManager.SharedInstance().GetIAPSucessExtraCountSprites(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemRewardCount.text = iapItemCount_gold.ToString();
                        }
                        else
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPurchasedImage.sprite = mPurchasedStar;
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountImage.sprite = RYCellDisplayManager.SharedInstance().GetIAPSucessExtraCountSprites(false);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemRewardCount.text = iapItemCount_star.ToString();
                        }

                        // The unlimited-lives badge appears only for a positive hour count; for
                        // example 24 shows 24H.
                        if (unlimitedHeartCount > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartObject.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartDuration.text = unlimitedHeartCount.ToString() + "H";
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemUnlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited_lives");
                        }

                        // With a first-purchase bonus, the item moves left and the bonus block
                        // sits on its right with a plus icon between them. Without a bonus, the
                        // item is centred.
                        if (extraCreditCount > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCount.text = extraCreditCount.ToString();
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.transform.localPosition = new Vector3(200, -30, 0);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemBonusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("first_purchase_bonus");
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.transform.localPosition = new Vector3(0, 40, 0);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.transform.localPosition = new Vector3(-300, -30, 0);
                        }
                        else
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.SetActive(false);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.SetActive(false);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.transform.localPosition = new Vector3(0, -30, 0);                            
                        }
                    }
                    else
                    {
                        // Combo mode: tiles are chosen by creditType and collected in
                        // comboItemsList in the order they are found, which is also their
                        // left-to-right order on screen.
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemMainObject.SetActive(false);

                        List<IAPRewardDetail> comboItemsList = new List<IAPRewardDetail>();

                        for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                        {
                            IAPSuccessDialogue.m_iapRewardsObject[i].mMainObject.SetActive(false);

                            if (i < 4)
                                IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(false);
                            
                            // For the star tile, the bonus is added to the star count before
                            // display. For example, 100 stars plus a bonus of 20 shows 120, and a
                            // star count of 0 with a bonus of 20 still shows the tile.
                            if(IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eIAPitemStar)
                            {
                                iapItemCount_star += extraCreditCount;

                                if (iapItemCount_star > 0)
                                {
                                    IAPSuccessDialogue.m_purchasedStarImage.sprite = mPurchasedStar;
                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = iapItemCount_star.ToString();
                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }
                            }

                            // Gold tiles follow the same rule with the gold count. Each matching
                            // tile adds the bonus again, so one tile per currency is expected.
                            if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eIAPitemGold)
                            {
                                iapItemCount_gold += extraCreditCount;

                                if (iapItemCount_gold > 0)
                                {
                                    IAPSuccessDialogue.m_purchasedGoldImage.sprite = mPurchasedGold;
                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = iapItemCount_gold.ToString();
                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }                                
                            }                          

                        }

                        // A non-zero chef id shows each tile whose creditType is numerically 0,
                        // with that chef's character sprite.
                        if(chefIdOfPurchase != 0)
                        {
                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                            {
                                if ((int)IAPSuccessDialogue.m_iapRewardsObject[i].creditType == 0)
                                {
                                    IAPSuccessDialogue.m_iapRewardsObject[i].m_objImage.sprite = RYCellDisplayManager.SharedInstance().getCharacterSprite(chefIdOfPurchase, 1);
                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }
                            }
                        }

                        // Booster keys are parsed as integers and matched against BoosterType.
                        // Entries with type 0 or a count of 0 or less are skipped, and only the
                        // first tile with the matching creditType is filled.
                        if (comboItemDict != null)
                        {
                            foreach (KeyValuePair<string, object> entry in comboItemDict)
                            {
                                int itemType = Convert.ToInt32(entry.Key);
                                int itemCount = Convert.ToInt32(entry.Value);

                                if(itemType != 0 && itemCount > 0)
                                {
                                    switch (itemType)
                                    {
                                        case (int)BoosterType.eColorBomb:
                                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                            {
                                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eColorBomb)
                                                {
                                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = itemCount.ToString();
                                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                    break;
                                                }
                                            }
                                            break;
                                        case (int) BoosterType.ePickaxe:
                                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                            {
                                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.ePicker)
                                                {
                                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = itemCount.ToString();
                                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                    break;
                                                }
                                            }
                                            break;
                                        case (int)BoosterType.eLevelSwap:
                                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                            {
                                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eSwaper)
                                                {
                                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = itemCount.ToString();
                                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                    break;
                                                }
                                            }
                                            break;
                                        // Unlimited hearts are shown as hours with an H suffix;
                                        // the other boosters show the plain count.
                                        case (int)BoosterType.eInfiniteHeart:
                                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                            {
                                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eUnlimitedHeart)
                                                {
                                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = itemCount.ToString() + "H";
                                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                    break;
                                                }
                                            }
                                            break;
                                        case (int)BoosterType.eMagicWand:
                                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                            {
                                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eMagicWand)
                                                {
                                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = itemCount.ToString();
                                                    comboItemsList.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                    break;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }

                        // At most five tiles fit the layout; any tiles found beyond the fifth stay
                        // hidden.
                        int singlePurchaseItemArrCount = comboItemsList.Count;

                        singlePurchaseItemArrCount = (singlePurchaseItemArrCount <= 5) ? singlePurchaseItemArrCount : 5;
                        Vector3[] iapItemPosArr = new Vector3[singlePurchaseItemArrCount];
                        Vector3[] iapPlusIconPos = new Vector3[0];

                        if (singlePurchaseItemArrCount > 1)
                            iapPlusIconPos = new Vector3[singlePurchaseItemArrCount - 1];

                        // Fixed slots spaced about 212 units apart around x 1153. For example,
                        // three tiles sit at 941, 1153 and 1365, with plus icons at -105 and 109
                        // between them.
                        switch (singlePurchaseItemArrCount)
                        {
                            case 1:
                                iapItemPosArr[0] = new Vector3(1153, 110, 0);
                                break;
                            case 2:
                                iapItemPosArr[0] = new Vector3(1052, 110, 0);
                                iapItemPosArr[1] = new Vector3(1264, 110, 0);
                                iapPlusIconPos[0] = new Vector3(6, 78, 0);

                                break;
                            case 3:
                                iapItemPosArr[0] = new Vector3(941, 110, 0);
                                iapItemPosArr[1] = new Vector3(1153, 110, 0);
                                iapItemPosArr[2] = new Vector3(1365, 110, 0);

                                iapPlusIconPos[0] = new Vector3(-105, 78, 0);
                                iapPlusIconPos[1] = new Vector3(109, 78, 0);
                                break;
                            case 4:
                                iapItemPosArr[0] = new Vector3(837, 110, 0);
                                iapItemPosArr[1] = new Vector3(1052, 110, 0);
                                iapItemPosArr[2] = new Vector3(1264, 110, 0);
                                iapItemPosArr[3] = new Vector3(1476, 110, 0);

                                iapPlusIconPos[0] = new Vector3(-205, 78, 0);
                                iapPlusIconPos[1] = new Vector3(6, 78, 0);
                                iapPlusIconPos[2] = new Vector3(220, 78, 0);
                                break;
                            case 5:
                                iapItemPosArr[0] = new Vector3(726, 110, 0);
                                iapItemPosArr[1] = new Vector3(941, 110, 0);
                                iapItemPosArr[2] = new Vector3(1153, 110, 0);
                                iapItemPosArr[3] = new Vector3(1365, 110, 0);
                                iapItemPosArr[4] = new Vector3(1575, 110, 0);

                                iapPlusIconPos[0] = new Vector3(-316, 78, 0);
                                iapPlusIconPos[1] = new Vector3(-105, 78, 0);
                                iapPlusIconPos[2] = new Vector3(109, 78, 0);
                                iapPlusIconPos[3] = new Vector3(324, 78, 0);
                                break;
                            default:
                                break;
                        }

                        // Activates and places each listed tile in order, up to the clamped count.
                        for (int i = 0; i < singlePurchaseItemArrCount; i++)
                        {
                            comboItemsList[i].mMainObject.SetActive(true);
                            comboItemsList[i].mMainObject.transform.localPosition = iapItemPosArr[i];
                        }

                        // Places one fewer plus icon than there are tiles, so one tile has no plus
                        // icon and five tiles use four.
                        for (int i = 0; i < singlePurchaseItemArrCount - 1; i++)
                        {
                            IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(true);
                            IAPSuccessDialogue.m_iapRewardsPlusIcon[i].transform.localPosition = iapPlusIconPos[i];
                        }
                    }                    

                    break;
                // Game sync: builds labels for the cloud column and the local column and pops in a
                // callout after half a second.
                case SimpleAlertTypes.eGameSyncDialogue:

                    mSlidingAnimation = SyncGameDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    SyncGameDialogue.mOrText.text = RYLocalizationManager.SharedInstance().getLocalizedString("or");

                    string desc1 = RYLocalizationManager.SharedInstance().getLocalizedString("alert");
                    string desc2 = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_alert_desc");
                    SyncGameDialogue.mCallOutText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_callout_desc");

                    // TextMeshPro rich text: a larger coloured alert word followed by the
                    // description in a second colour.
                    SyncGameDialogue.mAlertText.text = string.Format("<size=45><color=#D648C0ff>{0}</color></size> <color=#AF91B2FF>{1}</color>", desc1, desc2);

                    mSlidingAnimation.initializeAlertPanel(bob_animation_name);
                    SyncGameDialogue.mMainObject.SetActive(true);
                    SyncGameDialogue.m_calloutObject.transform.localScale = Vector3.zero;

                    mCloseButton = SyncGameDialogue.mCloseButton;
                    SyncGameDialogue.mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_in_progress");

                    //cloud
                    SyncGameDialogue.mCloudGameDetails.mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("load_game");
                    SyncGameDialogue.mCloudGameDetails.mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("gamesync_cloud_desc");
                    SyncGameDialogue.mCloudGameDetails.mLevelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level");
                    // PlayerPrefs.GetInt returns 0 for a missing key, so an absent cloud snapshot
                    // shows level 0 and zero balances.
                    SyncGameDialogue.mCloudGameDetails.mLevelNumberText.text =  PlayerPrefs.GetInt("GameSync_CloudLevel").ToString();
                    SyncGameDialogue.mCloudGameDetails.mGoldBarCount.text = PlayerPrefs.GetInt("GameSync_GOldBars").ToString("n0");
                    SyncGameDialogue.mCloudGameDetails.mStarsCount.text = PlayerPrefs.GetInt("GameSync_Stars").ToString("n0");

                    //local
                    SyncGameDialogue.mLocalGameDetails.mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("keep_current_game");
                    SyncGameDialogue.mLocalGameDetails.mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("gamesync_local_desc");
                    SyncGameDialogue.mLocalGameDetails.mLevelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level");
                    // The local level is taken as the number of entries in LevelProgress.
                    SyncGameDialogue.mLocalGameDetails.mLevelNumberText.text = RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString();
                    SyncGameDialogue.mLocalGameDetails.mGoldBarCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars).ToString("n0");
                    SyncGameDialogue.mLocalGameDetails.mStarsCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars).ToString("n0");

					// The callout was set to zero scale above and grows to full size with an
					// overshoot after a 0.5 second delay.
					SyncGameDialogue.m_calloutObject.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);

                    break;
                // Low-memory warning: only the title and the description are filled.
                case SimpleAlertTypes.eLowMemoryWarning:
                    RYLocalizationManager.SharedInstance().SetTextMat(LowMemoryWarningDialogue.mHeaderText, FontMatType.eTitleMat);
                    LowMemoryWarningDialogue.mMainObject.SetActive(true);

                    mTitle = LowMemoryWarningDialogue.mHeaderText;
                    mDesc = LowMemoryWarningDialogue.mDescText;

                    mTitle.text = title;
                    mDesc.text = desc;
                    break;
                // Info screen: the image comes from the special-event asset bundle and the OK
                // label from ok_btn_text.
                case SimpleAlertTypes.eInfoScreen:

                    
                    m_infoScreen.m_titlePanel.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(true);
                    m_infoScreen.m_bgPanel.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(true);

                    RYLocalizationManager.SharedInstance().SetTextMat(m_infoScreen.mHeaderText, FontMatType.eTitleMat);
                    m_infoScreen.mMainObject.SetActive(true);
                    int eventType = System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));

                    // Event type 1 selects the Halloween bundle; every other event type uses the
                    // general special-event bundle.
                    RemyAssetBundleType specialType = RemyAssetBundleType.eSpecialEventAssetBundle;

                    //halloween event
                    if (eventType == 1)
                    {
                        specialType = RemyAssetBundleType.eHalloweenEventAssetBundle;
                    }

                    // If the asset is missing or is not a Texture2D, the as-cast yields null and
                    // reading its width throws. The sprite covers the whole texture with a centred
                    // pivot.
                    Texture2D dummyTexture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(specialType, "info_icon") as Texture2D;
                    m_infoScreen.m_mainImage.sprite = Sprite.Create(dummyTexture, new Rect(0, 0, dummyTexture.width, dummyTexture.height), new Vector2(0.5f, 0.5f));
                  

                    mOkButtonText = m_infoScreen.mOkButtonText;
                    mTitle = m_infoScreen.mHeaderText;
                    mDesc = m_infoScreen.mInfoDesc;

                    // ok_btn_text is localized here; its default key is continue.
                    mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString(okbtnText);


                    mCloseButton = m_infoScreen.mCloseButton;
                    mCloseButton.gameObject.SetActive(mShouldEnableCloseBtn);
                    mTitle.text = title;
                    mDesc.text = desc;

                    // The timer row is shown only when showTimer is true; its text is kept current
                    // by the timer event handlers.
                    if (showTimer)
                        m_infoScreen.m_infoTimerParent.SetActive(true);
                    else
                        m_infoScreen.m_infoTimerParent.SetActive(false);
                    break;

                case SimpleAlertTypes.eSubLoginScreen:
                    // Subscription login: fills the text and prepares the sliding animation; it
                    // has no reward or close button handling.
                    m_sbuLoginScreen.mMainObject.SetActive(true);

                    mTitle = m_sbuLoginScreen.mHeaderText;
                    mDesc = m_sbuLoginScreen.mDescriptionText;

                    m_sbuLoginScreen.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");

                    mTitle.text = title;
                    mDesc.text = desc;

                    mSlidingAnimation = m_sbuLoginScreen.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    mSlidingAnimation.initializeAlertPanel(bob_animation_name);
                    break;
                default:
                    break;
            }
        }


        // The slide panel shows the bare number and the other panels prefix a plus sign; for
        // example a count of 50 shows 50 or +50.
        string rewardCountStr;

        if (mAlertStype == SimpleAlertTypes.eCommonSlideInPanel)
        {
            rewardCountStr = "{0}";
        }
        else
        {
            rewardCountStr = "+{0}";
        }

        // Shared reward display for stars, gold bars and lives, written into whichever reward line
        // the case above selected. Any other single type hides that line.
        if (mRewardType != RewardTypes.eFreeOfferCombo && mRewardType != RewardTypes.eNone)
        {            
            switch (mRewardType)
            {
                case RewardTypes.eStars:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCount.ToString());
                    break;
                case RewardTypes.eGoldBars:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCount.ToString());
                    break;
                case RewardTypes.eLives:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCount.ToString());
                    break;
                default:
                    // The null check covers panels whose case never assigned a reward line.
                    if (mCurrentRewardRef != null) mCurrentRewardRef.mMainObject.SetActive(false);
                    break;
            }
        }
        else if(mRewardType == RewardTypes.eFreeOfferCombo)
        {
            // Combo rewards put the first item into the main reward line and the second into
            // mCurrentRewardRef1 when it exists.
            switch (mRewardTypeCombo1)
            {
                case RewardTypes.eStars:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo1.ToString());
                    break;
                case RewardTypes.eGoldBars:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo1.ToString());
                    break;
                case RewardTypes.eLives:
                    mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
                    mCurrentRewardRef.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo1.ToString());
                    break;
                default:
                    if (mCurrentRewardRef != null) mCurrentRewardRef.mMainObject.SetActive(false);
                    break;
            }

            // The whole second switch is skipped when there is no second reward line.
            if (mCurrentRewardRef1 != null)
            switch (mRewardTypeCombo2)
            {
                case RewardTypes.eStars:
                    mCurrentRewardRef1.mMainObject.SetActive(true);
                    mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
                    mCurrentRewardRef1.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo2.ToString());
                    break;
                case RewardTypes.eGoldBars:
                    mCurrentRewardRef1.mMainObject.SetActive(true);
                    mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
                    mCurrentRewardRef1.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo2.ToString());
                    break;
                case RewardTypes.eLives:
                    mCurrentRewardRef1.mMainObject.SetActive(true);
                    mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
                    mCurrentRewardRef1.mRewardCountText.text = string.Format(rewardCountStr, mRewardCountCombo2.ToString());
                    break;
                default:
                    if (mCurrentRewardRef1 != null) mCurrentRewardRef1.mMainObject.SetActive(false);
                    break;
            }
        }
        

		// Stops any scale tween still running from a previous show or close before the entry
		// animation starts.
		mHolder.DOKill();


        // Slide-type panels animate themselves, so the holder jumps to full scale. Every other
        // panel grows the holder from zero over 0.5 seconds with an overshoot ease.
        switch (mAlertStype)
        {
            case SimpleAlertTypes.eGameSyncDialogue:
            case SimpleAlertTypes.eCommonSlideInPanel:
            case SimpleAlertTypes.eCommonIAPSuccessDialogue:
            case SimpleAlertTypes.eSubLoginScreen:

                mHolder.localScale = Vector3.one;
                mSlidingAnimation.EntryAnimation();

                break;
            default:
				mHolder.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                break;
        }
   
    }

    /// <summary>
    /// Clears the main-image sprites of the panels that assign them in UpdateDetails, so the Image
    /// components hold no sprite once the dialogue closes.
    /// </summary>
    void DeferenceLoadedSprites()
    {
        FailureDialogue.m_mainImage.sprite = null;
        NetworkDialogue.m_mainImage.sprite = null;
        VersionUpgradeDialogue.m_mainImage.sprite = null;
        SupportGiftDialogue.m_mainImage.sprite = null;
        WelcomeBackDialogue.m_mainImage.sprite = null;
        SuccessDialogue.m_mainImage.sprite = null;
        FailureDialogue.m_mainImage.sprite = null;
        NetworkDialogue.m_mainImage.sprite = null;
        m_infoScreen.m_mainImage.sprite = null;
        
    }

    /// <summary>
    /// Runs the OK action of the current alert type, then either starts the slide reward animation,
    /// which closes on completion, or closes right away.
    /// </summary>
    public void OnOKButtonClick()
    {

        Debug.Log("tovi--SimpleDialog--OnOKButtonClick--"+mAlertStype);

        // New balance for the slide-panel count-up; it stays 0 when no slide reward is credited in
        // this call.
        long newcurrencyValue = 0;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

		switch (mAlertStype) 
		{
	        // Opens the store page, then records any promised reward in PlayerPrefs. The success
	        // panel's OK later credits that amount and deletes the key.
	        case SimpleAlertTypes.eVersionUpgrade:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");

                        if (mShouldRewardUser == 1)
		        {
			switch (mRewardType)
			{
			                case RewardTypes.eStars:
                                            PlayerPrefs.SetInt("forced_upgrade_version_stars", mRewardCount);
                                    break;
                                case RewardTypes.eGoldBars:
                                            PlayerPrefs.SetInt("forced_upgrade_version_gold", mRewardCount);
                                    break;
                                default:
                                    break;
			}
            }
            else
            {
                // Without a reward, the reward line is hidden, although the dialogue closes at the
                // end of this method anyway.
                mCurrentRewardRef.mMainObject.gameObject.SetActive(false);
            }

            break;
        // The redeem request is sent asynchronously and the dialogue closes at the end of this
        // method without waiting. Balances change only inside the callback, and only when the
        // server reports success.
        case SimpleAlertTypes.eCreditFreeOffer:

			if (mOfferId != -1) 
			{
				RYServerInterface.SharedInstance().RedeemFreeOffer (mOfferId, delegate(RYServerResponse resp) 
				{
					if (resp.m_status == eResponseStatus.Success) 
					{
						RYUtilities.LogText("The User is been Credited");

                                                if(mRewardType != RewardTypes.eFreeOfferCombo && mRewardType != RewardTypes.eNone)
                                                {
                                                        switch (mRewardType)
                                                        {
                                                            case RewardTypes.eStars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount));
                                                                    // The analytics level label is the next level number
                                                                    // padded to three digits; for example 41 completed
                                                                    // levels give Level_042.
                                                                    RYAnalyticsEventManager.SharedInstance ().StarsSourceByLevel (mRewardCount, "Free Credit", "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
                                                                    break;
                                                            case RewardTypes.eGoldBars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount));
                                                                    RYAnalyticsEventManager.SharedInstance ().GoldSourceByLevel (mRewardCount, "Free Credit");
                                                                    break;
                                                            case RewardTypes.eLives:
                                                                    break;
                                                            default:
                                                                    if (mCurrentRewardRef != null) mCurrentRewardRef.mMainObject.SetActive(false);
                                                            break;
                                                        }
                                                }
                                                else if(mRewardType == RewardTypes.eFreeOfferCombo)
                                                {
                                                        // Combo offers credit each item separately, but only
                                                        // stars and gold bars; other combo item types are
                                                        // not credited here.
                                                        switch (mRewardTypeCombo1)
                                                        {
                                                                case RewardTypes.eStars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCountCombo1));
                                                                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCountCombo1, "Free Credit", "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
                                                                    break;
                                                                case RewardTypes.eGoldBars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCountCombo1));
                                                                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCountCombo1, "Free Credit");
                                                                    break;
                                                                default:
                                                                break;
                                                        }
							
                                                        switch (mRewardTypeCombo2)
                                                        {
                                                                case RewardTypes.eGoldBars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCountCombo2));
                                                                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCountCombo2, "Free Credit");
                                                                    break;
                                                                case RewardTypes.eStars:
                                                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCountCombo2));
                                                                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCountCombo2, "Free Credit", "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
                                                                    break;
                                                                default:
                                                                break;
                                                        }
                                                }


					}
					else
					{
						RYUtilities.LogText("The User Credit failed");
					}
				});
			}

			break;
		case SimpleAlertTypes.eWelcomeBack:
			// Welcome back credits stars or gold bars directly, without a server call, and records
			// the analytics source.
			switch (mRewardType) 
			{
				case RewardTypes.eStars:						
						RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount));
						RYAnalyticsEventManager.SharedInstance ().StarsSourceByLevel (mRewardCount, "Welcome Back Credit", "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
					break;
				case RewardTypes.eGoldBars:
					RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount));
					RYAnalyticsEventManager.SharedInstance ().GoldSourceByLevel (mRewardCount, "Welcome Back Credit");
					break;
				default:
					break;
			}

			break;     

        // Stops the music, records the first quit for players above the level threshold, schedules
        // a local notification and quits.
        case SimpleAlertTypes.eAndroidQuit:
            RYSoundManager.SharedInstance().StopAllBGMusic();
            // Runs only once, because FirstTimeQuit is set to 1 here and checked for 0.
            if (RYConfigManager.SharedInstance().IsAboveLevelThreshHold() && PlayerPrefs.GetInt("FirstTimeQuit") == 0)
            {
                Debug.Log("tovi--RYSimpleDialogue--InitializeTexts是否第一次登陆2：");
                PlayerPrefs.SetInt("LoadFirst", 0);
                PlayerPrefs.SetInt("FirstTimeQuit", 1);
            }
            RYLocalNotificationManager.SharedInstance().ScheduleLocalNotification();

            Application.Quit();

            break;
        case SimpleAlertTypes.eCommonSuccess:
            // Credits the stored reward and deletes the matching pending-upgrade key so that it
            // cannot be credited again later.
            switch (mRewardType)
            {
                case RewardTypes.eStars:
                    PlayerPrefs.DeleteKey("forced_upgrade_version_stars");
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount));
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount, "Forced Upgrade Credit", "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
                    break;
                case RewardTypes.eGoldBars:
                    PlayerPrefs.DeleteKey("forced_upgrade_version_gold");
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount));
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount, "Forced Upgrade Credit");
                    break;
                default:
                    break;
            }
            break;     
        case SimpleAlertTypes.eCommonSlideInPanel:

            // m_rewardClaimed makes the credit happen once per show, even when OK is reached
            // twice, for example from the back button and then the OK button.
            if(mShouldRewardUser==1 && !SlideDialogue.m_rewardClaimed)
            {
                SlideDialogue.m_rewardClaimed = true;
                switch (mRewardType)
                {
                    case RewardTypes.eStars:
                        // The new balance is kept so that the count-up tween below can animate
                        // from the previous balance to it.
                        newcurrencyValue = (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount);
                        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,  newcurrencyValue);
                        RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount, reward_reason, "Level_" + ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3")));
                        break;
                    case RewardTypes.eGoldBars:
                        newcurrencyValue = (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount);
                        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, newcurrencyValue);
                        RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount, reward_reason);
                        break;
                    default:
                        break;
                }
            }
            else if (usercomunicationData != null && usercomunicationData.mSourceState == UserInterfaceStates.Language && usercomunicationData.mOtherData != null)
            {
                // The language change path applies the chosen language, clears the asset bundle
                // cache, notifies listeners and reloads scene index 1.
                RYLocalizationManager.SharedInstance().SetLocalizationLanguage((Almevia.Languages)Convert.ToInt32(usercomunicationData.mOtherData));
                RYAssetBundleManager.SharedInstance().CleanCache();
                GameEventManager.Instance.OnEventLanguageChange();
                RYAnalyticsEventManager.SharedInstance().SendCurrentLanguageSelected(true);
                SceneManager.LoadScene(1);
            }

            break;
        // The info screen's OK starts the special-event timer before the panel closes.
        case SimpleAlertTypes.eInfoScreen:
            RYSpecialEventManager.SharedInstance().StartTimer();
            break;
        default:
            break;
       }



        // A rewarded slide panel outside the level map closes only when the punch animation
        // completes. Repeated presses during the animation do nothing because m_rewardAnimation is
        // already set.
        if (mAlertStype == SimpleAlertTypes.eCommonSlideInPanel && mShouldRewardUser == 1 && !isOnLevelMap)
        {
            if(!SlideDialogue.m_rewardAnimation)
            {
                SlideDialogue.m_rewardAnimation = true;
                SlideDialogue.m_purchaseSuccesEffect.Play();

                // Punch of 0.1 on each axis for one second with vibrato 10 and elasticity 1; its
                // completion closes the panel with the type captured at that time.
                SlideDialogue.m_currencyTopObj.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1, 10, 1).OnComplete(() =>
                {
                    CloseSimpleDailogue(mAlertStype);
                });

                // Counts the displayed balance from the recorded start value to the new one over
                // one second, truncating each step to an int.
                DOVirtual.Float(SlideDialogue.m_lastCurrencyValue, newcurrencyValue, 1.0f, val => {
                    int roundedValue = (int)val;
                    SlideDialogue.m_currencyTopText.text = roundedValue.ToString("n0");
                });
            }            
        }
        else
        {
            // Every other type and case closes immediately with the current type.
            CloseSimpleDailogue(mAlertStype);
        }
              
    }

    /// <summary>
    /// Tells the level map that the close button was pressed, then closes. fromBackButton selects
    /// the back-button rules in CloseSimpleDailogue and OnClosingSimpleDialogue.
    /// </summary>
    public void OnCloseButtonClick(bool fromBackButton = false)
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        // Any exception from the lookup, such as no level map in the hierarchy, is swallowed so
        // that the close still happens.
        try
        {
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>().SimpleDialogueCloseButtonPressed();
        }
        catch (Exception)
        {

        }
    

        CloseSimpleDailogue(mAlertStype, fromBackButton);
    }

    /// <summary>
    /// Routes the end-game button to the OK handler, which plays the tap sound as well.
    /// </summary>
    public void OnEndGameClick()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        OnOKButtonClick();
    }

    /// <summary>
    /// The spinner coroutine only starts when a loading object is assigned.
    /// </summary>
    public void OnNetworkRetryClicked()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        if (NetworkDialogue.mLoadingObject != null)
        {
            StartCoroutine(AnimateLoading());
        }
    }

    /// <summary>
    /// Asks the server interface to check the network again and shows a spinner in place of the
    /// retry label for five seconds.
    /// </summary>
    IEnumerator AnimateLoading()
    {
        RYServerInterface.SharedInstance().CheckRepetiveNetworkRepete();

        NetworkDialogue.mRetry.gameObject.SetActive(false);
        NetworkDialogue.mLoadingObject.gameObject.SetActive(true);

        // Killing earlier tweens stops a second tap from stacking rotations on the same transform.
        NetworkDialogue.mLoadingObject.transform.DOKill();

		// Relative rotation of -360 degrees every half second, looping without end until it is
		// killed below.
		NetworkDialogue.mLoadingObject.transform.DORotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.Fast).SetRelative(true).SetLoops(-1);
        // The spinner is shown for a fixed five seconds, whatever the result of the network check.
        yield return new WaitForSeconds(5f);

        NetworkDialogue.mLoadingObject.transform.DOKill();
        NetworkDialogue.mLoadingObject.gameObject.SetActive(false);
        NetworkDialogue.mRetry.gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies back-button side effects after CloseSimpleDailogue has started or refused the close.
    /// It mostly runs only when fromBack is true.
    /// </summary>
    void OnClosingSimpleDialogue( SimpleAlertTypes inAlertType, bool fromBack = false)
    {        

        switch (inAlertType)
        {
            case SimpleAlertTypes.eVersionUpgrade:
                // A back press on the upgrade panel quits the app when a version_upgrade_no key
                // exists in PlayerPrefs.
                if (fromBack && PlayerPrefs.HasKey("version_upgrade_no"))
                {
                    Application.Quit();
                }
                break;
			// For the free offer, a back press counts as continue on the gift dialogue, because
			// CloseSimpleDailogue refused to close it.
			case SimpleAlertTypes.eCreditFreeOffer:
				if (fromBack)
				{
					SupportGiftDialogue.mDialogue.OnClickContinue();
				}
				break;
            case SimpleAlertTypes.eWelcomeBack:
				// Welcome back runs the OK action, so a back press still credits the reward; the
				// nested close returns without effect because a close is already running.
				if (fromBack)
				{
					OnOKButtonClick();
				}
				break;
            case SimpleAlertTypes.eNoNetwork:
                if (fromBack)
                {
                    OnNetworkRetryClicked();
                }
                break;
            case SimpleAlertTypes.eCommonSlideInPanel:
                // Slide panel on back: when the close button is allowed and a reward is pending,
                // or when the close button is hidden, the press acts as OK; a close-allowed panel
                // without a reward has already been closed by CloseSimpleDailogue.
                if (fromBack)
                {
                    if (mShouldEnableCloseBtn)
                    {
                        if (mShouldRewardUser == 1)
                        {
                            OnOKButtonClick();
                        }
                    }
                    else
                    {
                        OnOKButtonClick();
                    }
                }
                break;
            case SimpleAlertTypes.eGameSyncDialogue:
                // Game sync treats back as continue with the current game.
                if (fromBack)
                {
                    SyncGameDialogue.mGameSynButtonScript.OnClickContinueGame();
                }
                break;
            case SimpleAlertTypes.eAndroidQuit:
            case SimpleAlertTypes.eCommonSuccess:
            case SimpleAlertTypes.eCommonFailure:
            case SimpleAlertTypes.eCommonIAPSuccessDialogue:
            default:
                break;
        }
    }

    /// <summary>
    /// Guards against starting a second close while the exit animation runs; setObjectFalse clears
    /// it, and so do the refused back-button cases.
    /// </summary>
    bool mCloseAnimationRunning = false;

    /// <summary>
    /// Closes only when inType equals the type on screen, so a stale or wrong type does nothing.
    /// Reads fromBack to decide whether a back press may close the panel, then fires the closed
    /// event unless the close was refused.
    /// </summary>
    public void CloseSimpleDailogue(SimpleAlertTypes inType = SimpleAlertTypes.eNone, bool fromBack = false) //Please make sure if its not set to none, except currently open dailog please set none
    {
        // A request for any type other than the visible one is ignored; this includes eNone while
        // a dialogue is open.
        if (mAlertStype == inType)
        {
            if(!mCloseAnimationRunning)
            {
                // Snaps the holder to full scale and kills running tweens so the scale-out always
                // starts from one.
                mHolder.localScale = Vector3.one;
                mHolder.DOKill();

                // condition turns false when a back press is refused; the panel then stays open
                // and no closed event fires.
                bool condition = true;

                // When the object is inactive, no animation or DisableGO runs, so mAlertStype
                // keeps its value and only the closed event below fires.
                if (gameObject.activeSelf)
                {
                    mCloseAnimationRunning = true;

                    switch (inType)
                    {
                        case SimpleAlertTypes.eCommonSlideInPanel:
                            {
                                // A slide panel closes on any non-back request. On back it closes
                                // only when the close button is allowed and no reward is pending;
                                // otherwise OnClosingSimpleDialogue turns the press into OK.
                                if (!fromBack)
                                {
                                    mSlidingAnimation.ExitAnimation(DisableGO);
                                }
                                else
                                {
                                    if (mShouldEnableCloseBtn == true)
                                    {
                                        if(mShouldRewardUser != 1)
                                        {
                                            mSlidingAnimation.ExitAnimation(DisableGO);
                                        }
                                        else
                                        {
                                            condition = false;
                                            mCloseAnimationRunning = false;
                                        }
                                        
                                    }
                                    else
                                    {
                                        condition = false;
                                        mCloseAnimationRunning = false;
                                    }
                                }
                            }
                            break;
                        // IAP success and subscription login always slide out, even on a back
                        // press.
                        case SimpleAlertTypes.eCommonIAPSuccessDialogue:
                            mSlidingAnimation.ExitAnimation(DisableGO);
                            break;
                        case SimpleAlertTypes.eGameSyncDialogue:
                            // Game sync refuses back-button closes; the OK button scripts close it
                            // with fromBack false.
                            if(fromBack)
                            {
                                condition = false;
                                mCloseAnimationRunning = false;
                            }
                            else
                            {
                                mSlidingAnimation.ExitAnimation(DisableGO);
                            }
                            break;
                        case SimpleAlertTypes.eSubLoginScreen:
                            mSlidingAnimation.ExitAnimation(DisableGO);
                            break;
                        default:

                            switch (inType)
                            {
                                // From back, the network panel closes only when the online-support
                                // check returns false. Any non-back close scales it out as long as
                                // the panel is active.
                                case SimpleAlertTypes.eNoNetwork:
                                    bool isInterNetAvailable = RYConfigManager.SharedInstance().checkForOnlineSupport();
                                    if (fromBack)
                                    {
                                        if (!isInterNetAvailable)
                                        {
                                            if (NetworkDialogue.mMainObject.activeSelf)
                                            {
                                                mHolder.DOScale(Vector3.zero, 0.2f).OnComplete(DisableGO);
                                            }
                                        }
                                        else
                                        {
                                            condition = false;
                                            mCloseAnimationRunning = false;
                                        }
                                    }
                                    else
                                    {
                                        if (NetworkDialogue.mMainObject.activeSelf)
                                        {
                                            mHolder.DOScale(Vector3.zero, 0.2f).OnComplete(DisableGO);
                                        }
                                    }
                                    break;
                                // The free offer refuses back-button closes and lets the gift
                                // dialogue handle continue instead.
                                case SimpleAlertTypes.eCreditFreeOffer:
                                    if (fromBack)
                                    {
                                        condition = false;
                                        mCloseAnimationRunning = false;
                                    }
                                    else
                                    {

                                        mHolder.DOScale(Vector3.zero, 0.2f).OnComplete(DisableGO);
                                    }

                                    break;                                
                                default:
                                    // All other panels shrink the holder to zero over 0.2 seconds
                                    // and then call DisableGO.
                                    mHolder.DOScale(Vector3.zero, 0.2f).OnComplete(DisableGO);
                                    break;
                            }
                            break;
                    }

                    // Runs while mAlertStype still holds the closing type, because DisableGO
                    // resets it only after the animation. A nested CloseSimpleDailogue made from
                    // here with the same type finds the close flag set and returns.
                    OnClosingSimpleDialogue(inType, fromBack);
                }
                    

                // WelcomeBack never raises the closed event. For the other types the event fires
                // once the close has started, before the exit animation ends.
                if (mAlertStype == inType && mAlertStype != SimpleAlertTypes.eWelcomeBack && condition)
                {
                    GameEventManager.Instance.onSimpleDialogueClosed((int)inType);
                }
            }
            
        }
    }

    /// <summary>
    /// Exit-animation callback: releases the sprites and clears the alert type, which lets a queued
    /// showDialog start, then schedules deactivation.
    /// </summary>
    void DisableGO()
    {
		DeferenceLoadedSprites ();
        // Once this is eNone, DisplaySimpleDialogue accepts any type again and the WaitUntil in
        // showDialog completes on its next check.
        mAlertStype = SimpleAlertTypes.eNone;
        StartCoroutine(setObjectFalse());
    }

    /// <summary>
    /// Waits 0.2 seconds, then deactivates the overlay only if no new dialogue claimed mAlertStype
    /// in the meantime; a queued dialogue keeps the object active.
    /// </summary>
    IEnumerator setObjectFalse()
    {
        yield return new WaitForSeconds(0.2f);

        if(mAlertStype == SimpleAlertTypes.eNone)
        {
            gameObject.SetActive(false);
        }
        // Cleared in either case so the next close can run.
        mCloseAnimationRunning = false;
    }


    /// <summary>
    /// True when any of ten panel groups is active; the network, IAP success and low-memory panels
    /// are not checked.
    /// </summary>
    bool isAnyEnabled()
    {
        bool ret = false;

        if (VersionUpgradeDialogue.mMainObject.activeSelf ||
            SupportGiftDialogue.mMainObject.activeSelf ||
            AndroidQuitDialogue.mMainObject.activeSelf||
            WelcomeBackDialogue.mMainObject.activeSelf||
            SuccessDialogue.mMainObject.activeSelf || 
            FailureDialogue.mMainObject.activeSelf ||
            SlideDialogue.mMainObject.activeSelf ||            
            SyncGameDialogue.mMainObject.activeSelf||
            m_sbuLoginScreen.mMainObject.activeSelf||
            m_infoScreen.mMainObject.activeSelf)
        {
            ret = true;
        }
        
        return ret;
    }

    /// <summary>
    /// Gives input back to the level map when a deeplink offer cannot be shown. A failed lookup is
    /// swallowed and leaves lvlMap null.
    /// </summary>
    private void SwitchControlToLevelMap()
    {
        RYLevelMapScreen lvlMap = null;

        try
        {
            lvlMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch (Exception)
        {
        }

        if (lvlMap != null)
            lvlMap.PrePointerChecks();
    }

    /// <summary>
    /// Turns a deeplink offer dictionary into a FreeCredit and shows it as a free-credit dialogue.
    /// The input is left alone when offer_id is missing.
    /// </summary>
    public void DisplayDeeplinkRewardDialogue(Dictionary<string, object> inOfferDetails)
    {
		if (inOfferDetails != null && inOfferDetails.ContainsKey("offer_id")) {
			int offerID = ((inOfferDetails != null) && inOfferDetails.ContainsKey ("offer_id")) ? Convert.ToInt32 (inOfferDetails ["offer_id"]) : -1;
			// An offer id of -1 is treated as invalid and control returns to the level map.
			if (offerID == -1) 
			{
                SwitchControlToLevelMap();
                return;
			}
			string offerDesc = ((inOfferDetails != null) && inOfferDetails.ContainsKey ("offer_desc")) ? inOfferDetails ["offer_desc"].ToString () : string.Empty;
			string offerTitle = ((inOfferDetails != null) && inOfferDetails.ContainsKey ("offer_title")) ? inOfferDetails ["offer_title"].ToString () : string.Empty;

			// Collects reward types and counts from reward_items; keys are numeric strings and
			// values are counts.
			Dictionary<AppleWatchRewardType, int> rewardOptions = new Dictionary<AppleWatchRewardType, int> ();

            Dictionary<string, object> rewardItems = (inOfferDetails != null) && inOfferDetails.ContainsKey("reward_items") ? inOfferDetails["reward_items"] as Dictionary<string, object> : null;

            if (rewardItems != null)
            {
                // Enumerate the keys:
                foreach (var entry in rewardItems)
                {                        
                    // Items with a count of 0 or less are dropped.
                    int itemCount = Convert.ToInt32(entry.Value);

                    if(itemCount > 0)
                    {                            
                        // Dictionary.Add throws when two keys parse to the same number, such as 1
                        // and 01.
                        rewardOptions.Add((AppleWatchRewardType)Convert.ToInt32(entry.Key), itemCount);
                    }
                }
            }

            // An offer with no positive rewards is not shown, and control returns to the level
            // map.
            if(rewardOptions.Count <= 0)
			{
                SwitchControlToLevelMap();
                return;
			}

            FreeCredit offerDetails = new FreeCredit (offerID, offerTitle, offerDesc, FreeCreditType.eDeepLinkOffer, rewardOptions);
			if (offerDetails != null) 
			{
				// Passes the enum value directly as alert_type; DisplaySimpleDialogue converts it
				// with Convert.ToInt32.
				Dictionary <string, object> parameter = new Dictionary <string, object>();
				parameter ["alert_type"] = SimpleAlertTypes.eCreditFreeOffer;
				parameter ["free_credit"] = offerDetails;
				DisplaySimpleDialogue (parameter);
			} 
			else 
			{
                SwitchControlToLevelMap();
            }
		} 
    }
}
