/*
 * Runs a spin-the-wheel reward popup, from deciding how the next spin is paid for through picking,
 * crediting and showing the prize. Start turns the wheel config into probability tables and fills
 * the slots, and InitialSpinWheelSetup and AdsReduired then choose a free, ad-funded or gold-paid
 * spin from persisted counters and PlayerPrefs flags. OnClickSpinButton works as a two-tap state
 * machine driven by mState and taps. The first tap starts an endless spin. The second picks an
 * item with GetSpinItemNumber, credits it through getItemCountToBeAdded, bumps the counters in
 * UpdateButtonStates and eases the wheel to that slot's configured angle. The tween's completion
 * runs SetAnimation, and OnClickEmptyObject and animator then return everything to the start
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine.EventSystems;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using Facebook.Unity;

/// <summary>
/// Overrides UpdateDetails, OnDialogueEntryAnimationStarted and OnBackButtonClick from
/// RYUserInterface, and each override ends by calling the base version. The back override calls it
/// only when no stop tap is pending.
/// </summary>
public class RYUISpinWheel : RYUserInterface
{
		/// <summary>
		/// The left and right confetti bursts play only once the subscription reward badge has
		/// finished scaling in after a stop. They are stopped again when the dialog opens and when
		/// the prize is dismissed.
		/// </summary>
		[SerializeField]
		private ParticleSystem confittiLeft;
		[SerializeField]
		private ParticleSystem confittiRight;
		

	//UI_Items for subscription

	[SerializeField]
	private GameObject mSubcriptionRewards;
	/// <summary>
	/// The extra-spin badge is scaled between zero and one with DOTween. Each caller runs DOKill on
	/// its transform first, so a new scale tween never fights an older one.
	/// </summary>
	[SerializeField]
	private GameObject mSubcriptionSpins;
	/// <summary>
	/// Filled from the localized "subscription_reward_text" format with the subscription reward
	/// multiplier, and only when that multiplier is above 1.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI mSubcriptionRewardsText;
	[SerializeField]
	private TextMeshProUGUI mSubcriptionSpinsText;


	[SerializeField]
	private TextMeshProUGUI mHeaderText;
	[SerializeField]
	private TextMeshProUGUI mSpinOverText;
	[SerializeField]
	private TextMeshProUGUI mAdsStartText;
	[SerializeField]
	private TextMeshProUGUI mExtraSpinStartText;
	[SerializeField]
	private TextMeshProUGUI mSpinItemCountText;
	/// <summary>
	/// Besides showing "start" or "stop", the text here doubles as a state marker.
	/// OnClickSpinButton treats any other value as the gold-price layout and sends the player to
	/// the gold shop.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI mSpinButtonText;//start
	[SerializeField]
	private TextMeshProUGUI mSpinButtonText1;//stop
	[SerializeField]
	private Button mSpinButton;
	/// <summary>
	/// Shown only while a prize is on screen. Start and animator hide it and SetAnimation shows it,
	/// so it can catch the tap that dismisses the prize.
	/// </summary>
	[SerializeField]
	private Button mEmptyObjectButton;
	/// <summary>
	/// Holds the item-count display. getItemCountToBeAdded hides it for jackpot and gift box prizes
	/// and whenever the credited count is exactly 1.
	/// </summary>
	[SerializeField]
	private GameObject mSpinItems;//items to be rewarded except jackpot
	[SerializeField]
	private GameObject mWatchAds;
	[SerializeField]
	private GameObject mExtraGoldForSpin;
	[SerializeField]
	private GameObject m_mainLoadingObj;
	[SerializeField]
	private TextMeshProUGUI mExtraGoldForSpinText;
	/// <summary>
	/// Shown in place of mSpinItems when the result is a jackpot or gift box combo; UpdateBalance
	/// fills its icons.
	/// </summary>
	[SerializeField]
	private GameObject mJackpotItem;
	[SerializeField]
	private GameObject mButtonImage;
	[SerializeField]
	private GameObject mButtonImage2;
	[SerializeField]
	private GameObject mExitButtonImage;
	[SerializeField]
	private GameObject mExitButtonImage2;
	[SerializeField]
	private Button mExitButton;
	[SerializeField]
	private GameObject mFinishEffect;
	[SerializeField]
	private GameObject mLightPattern1;
	[SerializeField]
	private GameObject mLightPattern2;
	[SerializeField]
	private GameObject EmptyGameObjectPosition;
	[SerializeField]
	private GameObject mPointer;
	[SerializeField]
	private GameObject mFreeSpinOverImage;
	[SerializeField]
	private GameObject mSpinCompleteImage;
	/// <summary>
	/// The prize image that SetAnimation enlarges and flies to the wheel's midpoint. animator snaps
	/// it back to EmptyGameObjectPosition and hides it.
	/// </summary>
	[SerializeField]
	private GameObject mEmptyGameObject;
	[SerializeField]
	private GameObject mSpinWheelMidPoint;
	[SerializeField]
	private GameObject mSpinWheel;
	[SerializeField]
	private GameObject mCoinsCollection;
	[SerializeField]
	private GameObject mSpinWheelBackgroundImage;
	[SerializeField]
	private ParticleSystem mConfettiParticalSystem;
	[SerializeField]
	private ParticleSystem mFinishParticleSystem;
	[SerializeField]
	private ParticleSystem mFinishConfettiParticleSystem;
	[SerializeField]
	private ParticleSystem mFinishRibbonParticleSystem;
	[SerializeField]
	private TextMeshProUGUI mSpinWheelText;
	/// <summary>
	/// Two-state button cycle: eStart means the next tap starts spinning, eStop means the next tap
	/// picks the prize. animator and the setup paths put it back to eStart.
	/// </summary>
	[SerializeField]
	private SpinWheelButtonState mState = SpinWheelButtonState.eStart;
	[SerializeField]
	private RectTransform m_spinWheelPointer;

	/// <summary>
	/// The sorting orders of these renderers and of the canvases below are switched by
	/// OnSubscriptionInfoUIEnabled between a low value and their normal values.
	/// </summary>
	[SerializeField]
	private ParticleSystemRenderer[] mPS_ToHide_Subscription_1;

	[SerializeField]
	private ParticleSystemRenderer[] mPS_ToHide_Subscription_2;

	[SerializeField]
	private Canvas[] mCanvas_ToHide_Subscription;

	[SerializeField]
	private Image m_subscriptionBottomBGColorPanel;

	[SerializeField]
	private Image m_subscriptionBottomMainImage;

	[SerializeField]
	private Image m_subscriptionTopBGColorPanel;

	[SerializeField]
	private Image m_subscriptionTopMainImage;

	//types of spin rewards
	private List<int> mSpinRewards;

	/// <summary>
	/// Up to three icon slots for combo prizes, filled in order by UpdateBalance. Index 2 is hidden
	/// whenever only two slots are needed.
	/// </summary>
	[SerializeField]
	public List<Image> mJackpotItems;
	[SerializeField]
	public List<TextMeshProUGUI> mJackpotItemsAmount;

	[SerializeField]
	public List<Image> mSpinWheelTextImage;
	[SerializeField]
	public List<Image> mSpinRewardItems;
	/// <summary>
	/// Target z angles, one per wheel slot and in the same order as mSpinRewards. The stop tween
	/// rotates by the target angle minus the wheel's current z.
	/// </summary>
	[SerializeField]
	public List<float> mSpinRotaionAngles;
	/// <summary>
	/// Amount labels per slot, filled by GetSpinItemList from the matching probabilityOfSpinItem
	/// entry.
	/// </summary>
	[SerializeField]
	public List<TextMeshProUGUI> mSpinWheelItemAmount;

	public SpinRewards mREWARDS = SpinRewards.eColorBlaster;

	/// <summary>
	/// Set in Start as 360 divided by the slot count. Both operands are ints, so the division is
	/// integer: 8 slots give 45.
	/// </summary>
	private float mAnglePerItem;

	/// <summary>
	/// Flipped by GetLightAnimation on each repeat, which toggles the second light pattern on and
	/// off.
	/// </summary>
	private bool isLightOn;
    /// <summary>
    /// Blocks OnClickEmptyObject from running again until animator has finished resetting the
    /// screen.
    /// </summary>
    private bool isGiftAnimating;

    /// <summary>
    /// True only when InitialSpinWheelSetup found free spins left and enough gold. While it is
    /// true, UpdateButtonStates charges no gold.
    /// </summary>
    private bool mIsFreeSpin;
	/// <summary>
	/// Refreshed every frame by Update once the free spins are used up. It is true when the gold
	/// balance is below the next spin's price.
	/// </summary>
	private bool mIsGoldOver;
	/// <summary>
	/// Set by a stop tap and cleared by InitialSpinWheelSetup. While it is set, OnBackButtonClick
	/// does not close the dialog.
	/// </summary>
	private bool mIstopButtonClicked;
	/// <summary>
	/// When true, the spin button plays a rewarded ad instead of spinning.
	/// </summary>
	private bool mIsAdvertisementAvailable;
	/// <summary>
	/// When true (and mIsFreeSpin is false), UpdateButtonStates deducts the current gold price.
	/// </summary>
	private bool mIsSpinWithGold;
	/// <summary>
	/// Chooses the analytics source label ("Video_Spin" or "free_Spin") when boosters are credited.
	/// </summary>
	private bool isVideoWatched;
	/// <summary>
	/// Set when the prize scale tween starts playing. OnBackButtonClick uses it to dismiss the
	/// prize.
	/// </summary>
	private bool mGiftAnimationStarted;

	/// <summary>
	/// When set, the stop tap replaces the drawn item with the auto-open reward and may ask the
	/// level map to run PrePointerChecks on close.
	/// </summary>
	private bool m_shoulCallPrepointerCheck = false;
	private bool m_isFromRobinhoodChurnGift = false;
	/// <summary>
	/// Set only when the level map passed the prepointer keys in UpdateDetails. OnBackButtonClick
	/// needs both this and m_shoulCallPrepointerCheck.
	/// </summary>
	private bool m_isFromAutoLaunchLevelMap = false;

	/// <summary>
	/// Used by exactly one stop tap and then reset to eNone, so the override applies to a single
	/// spin.
	/// </summary>
	private RYRobinhoodChurnConditionManager.SpinnerAutoOpenType rewardForAutoOpen = 
		RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eNone;


	/// <summary>
	/// Reported with the start, stop and claim analytics events. It is overwritten by whichever
	/// setup branch last decided how the spin is paid.
	/// </summary>
	private SpinWheelFunnelType m_SpinWheelFunnelType = SpinWheelFunnelType.eNone;

	/// <summary>
	/// One entry per configured wheel item, holding its float probability, spin count, item count
	/// and item number.
	/// </summary>
	private List<SpinInfo> probabilityOfSpinItem = new List<SpinInfo>();
    /// <summary>
    /// Item numbers whose configured probability truncates to 0. They are the fallback pool
    /// whenever a draw is rejected or a video was just watched.
    /// </summary>
    private List<int> elementsWithZeroProbability = new List<int>();
	/// <summary>
	/// Item number mapped to its probability truncated to int; only a zero or non-zero test is made
	/// on it.
	/// </summary>
	private Dictionary<int, int> spinInfoDetails = new Dictionary<int, int>();
	/// <summary>
	/// Item number mapped to the stop count the player must reach before a non-zero-probability
	/// item may be awarded.
	/// </summary>
	private Dictionary<int, int> spinCountDetails = new Dictionary<int, int>();

	/// <summary>
	/// Degrees per second for the speed-based tweens. The start spin uses three times this (690 by
	/// default) and the stop ease uses it directly.
	/// </summary>
	public float SpeedUnit = 230f;
	/// <summary>
	/// 0 means idle, 1 means spinning and 2 means stopping. Any value above 1 makes
	/// OnClickSpinButton ignore taps until animator resets it to 0.
	/// </summary>
	private int taps = 0;

	/// <summary>
	/// Both flags wrap their tap branches so that a tap cannot re-enter a branch while it is still
	/// running.
	/// </summary>
	private bool isStartExecuting = false;
	private bool isStopExecuting = false;

    /// <summary>
    /// Analytics label for booster sources, overwritten on each credit.
    /// </summary>
    private string SpinThroughSource = string.Empty;
	/// <summary>
	/// When true, OnClickSpinButton ignores every tap.
	/// </summary>
	private bool m_isAdsStartedToPlay;
	/// <summary>
	/// Set when a jackpot fills only two icons, so the jackpot layout falls back to the two-icon
	/// positions, then cleared.
	/// </summary>
	private bool isLastItemPresentInJackpot;

	/// <summary>
	/// Removing before adding keeps exactly one handler attached even if OnEnable runs more than
	/// once without a matching OnDisable.
	/// </summary>
	void OnEnable(){
		GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
		GameEventManager.Instance.SubscriptionInfoUIEnable += OnSubscriptionInfoUIEnabled;
	}

    void OnDisable(){

		GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
    }
  
	/// <summary>
	/// Decides how the next spin is paid for. Free spins are available while the stop count is
	/// below the free-trial cap, with any subscription daily extra spins added. Past that cap,
	/// AdsReduired chooses between an ad and gold. The method also restarts the idle rotation and
	/// updates the subscription badge.
	/// </summary>
	void InitialSpinWheelSetup()
    {
		// Any exception thrown inside the block is caught and reported with one fixed log line,
		// and the rest of the setup is skipped.
		try
		{

			// Does nothing mid-spin. Only the start state is set up, so calls made during a spin
			// leave the buttons alone.
			if (mState == SpinWheelButtonState.eStart)
			{
				// Clearing this lets OnBackButtonClick close the dialog again.
				mIstopButtonClicked = false;

				//Initial Set UP
				//set spinner text
				string message = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
				mExtraSpinStartText.text = message;
				mSpinButtonText.text = message;
				mSpinWheelText.text = string.Empty;

				//Enable Buttons
				mButtonImage.SetActive(false);
				mButtonImage2.SetActive(true);
				mWatchAds.SetActive(false);
				mExitButtonImage.SetActive(false);
				mExitButtonImage2.SetActive(true);
				mSpinCompleteImage.SetActive(false);
				mFinishEffect.SetActive(false);
				// Both buttons follow the component's enabled flag, so a disabled popup also
				// leaves its buttons non-interactable.
				mSpinButton.interactable = this.enabled;
				mExitButton.interactable = this.enabled;
				// Starts the slow idle rotation. The stop tap kills it later through its "Stop
				// Rotation" id.
				RotateWheelOnStart();

				//Initial set up for wheel
				mEmptyGameObject.SetActive(false);

				// The stop count is compared with the free-trial cap. UpdateButtonStates raises it
				// on every stop except one funded by an ad.
				int mStopButtonCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
				int maxCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));

				//getting current value for freespins..
				int spinCount = RYUserConfigManager.SharedInstance().GetFreeSpinCount();

				//checking ads conditon..
				object objWatchAdsOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
					AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
				// A missing ads config value means no ads; a missing unlock level defaults to 10.
				bool watchAds = objWatchAdsOption != null && System.Convert.ToBoolean(objWatchAdsOption);
				object objUnlockWatchAdsLevelOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
					AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
				int unlockWatchAdsLevel = objUnlockWatchAdsLevelOption == null ? 10 : System.Convert.ToInt32(objUnlockWatchAdsLevelOption);

				if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && 
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null &&
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN > 0){
					
					// Subscription daily extra spins raise the cap. For example, 3 trial spins
					// plus 2 extra gives a cap of 5.
					maxCount = maxCount + RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;

					// Ads count as an option only when all five hold: an ad is ready, ads are
					// enabled, the last check did not mark them unavailable, the player is at or
					// past the unlock level, and the free trial is over.
					var isWatchAds = RYAdsManager.SharedInstance().IsAdsAvailable(
						Almevia.AdsType.eRewardedVideo, Almevia.AdsDisplayArea.eSpinWheel)
								&& watchAds && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN 
								&& RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= unlockWatchAdsLevel
								&& RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER;

					mSubcriptionSpins.transform.DOKill(false);

					// The badge is shown only while spins remain below the raised cap, no ad tap
					// is pending, ads are not an option and the base trial is used up. With 3
					// trial spins plus 2 extra, that is a free spin count of 3 or 4.
					if(spinCount < maxCount && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP){
						
						if(!isWatchAds && spinCount >= Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails))){
							mSubcriptionSpins.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutExpo);
							m_SpinWheelFunnelType = SpinWheelFunnelType.eSubFreeSpin;
							mSubcriptionSpins.SetActive(true);
						}else{
							mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo);
							mSubcriptionSpins.SetActive(false);	
						}
					}else{

						// Here the badge is deactivated only after the shrink tween ends, so the
						// shrink stays visible.
						mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo).OnComplete(()=>{
							
							mSubcriptionSpins.SetActive(false);
						});
					}
				}

				// Four outcomes. Enough gold and the cap reached goes to AdsReduired. Enough gold
				// and under the cap gives a free spin. Not enough gold and the cap reached marks
				// gold as over and goes to AdsReduired. Otherwise gold is simply not over.
				int gold_to_be_deducted = GetGoldCostForSpin();
				if (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) >= gold_to_be_deducted)
				{
					if (mStopButtonCount >= maxCount)
					{
						mIsFreeSpin = false;
						AdsReduired();
					}
					else
					{
						//freespin icon change
						mIsFreeSpin = true;
						mSpinButtonText.text = message;
						mSpinWheelText.text = string.Empty;
						mIsSpinWithGold = false;
					}
				}
				else
				{
					if (mStopButtonCount >= maxCount)
					{
						mButtonImage.SetActive(false);
						mButtonImage2.SetActive(true);
						mIsGoldOver = true;
						m_SpinWheelFunnelType = SpinWheelFunnelType.eGoldSpin;
						AdsReduired();
					}
					else
						mIsGoldOver = false;
				}
			}
		}
		catch 
		{
			RYUtilities.LogText ("Almevia : Unity Reporting : RYUISpinWheel : InitialSpinWheelSetup : NullReferenceException");
		}
	}

	/// <summary>
	/// The price grows linearly with the number of gold-paid spins. For example, a base of 10, an
	/// increment of 5 and 2 earlier gold spins gives 10 + 2 × 5 = 20.
	/// </summary>
	int GetGoldCostForSpin(){

		var defaultCost = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eExtraSpinRate));
		var stopCount = RYUserConfigManager.SharedInstance().GetGoldStopButtonCount();
		var incrementAmount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eEachGoldIncrementAfterEachSpin));
		return defaultCost + (stopCount * incrementAmount);
	}
		
		/// <summary>
		/// Resets the three prepointer flags, then sets them either from level-map data or, when no
		/// data is passed, from the churn manager's next auto-open reward. base.UpdateDetails runs
		/// last, after the flags are set.
		/// </summary>
		public override void UpdateDetails(object data)
    {

		m_shoulCallPrepointerCheck = false;
		m_isFromRobinhoodChurnGift = false;
		m_isFromAutoLaunchLevelMap = false;

		   if (data != null)
			{
			
				var inData = data as UserInterfaceCommunicationData;
				// Non-null data from any other source leaves all three flags false.
				if (inData.mSourceState == UserInterfaceStates.LevelMap)
				{
					if(inData.mOtherData != null){
						var otherData = inData.mOtherData as Dictionary<string, object>;
						// Both keys must be present; if only one is there, nothing is read from
						// the data.
						if (otherData.ContainsKey("from_prepointer") && otherData.ContainsKey("reward_for_auto_open")){
							m_shoulCallPrepointerCheck = Convert.ToBoolean(otherData["from_prepointer"]);
							// The stored int is cast straight to the auto-open enum.
							this.rewardForAutoOpen = (RYRobinhoodChurnConditionManager.SpinnerAutoOpenType)Convert.ToInt32(otherData["reward_for_auto_open"]);
							m_isFromAutoLaunchLevelMap = true;
						}
					}
				}

			}
		else{
			
			//0. Level condition check
			var hasReachedFREE_SPIN_AVAILABLE_LEVEL = RYUserConfigManager.SharedInstance().LevelProgress.Count >= 
						Convert.ToInt32(RYConfigManager.SharedInstance().
									GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
			
			//1. Checking the rules for current free spins
			var currentScore = RYUserConfigManager.SharedInstance().GetStopButtonCount();
			var totalScoreRequired = Convert.ToInt32(RYConfigManager.SharedInstance().
									GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
			
			//2. Checking the rules for next available gift
			var nextGiftType = RYRobinhoodChurnConditionManager.SharedInstance().GetAutoOpenSpinnerType();

			//3. Resetting the flags if there's no user intended
			m_isFromAutoLaunchLevelMap = false;
			// An automatic reward is armed only when the free spin level is reached, trial spins
			// remain and the churn manager names a reward. m_isFromAutoLaunchLevelMap stays false
			// on this path, so the back button will not trigger PrePointerChecks.
			if(hasReachedFREE_SPIN_AVAILABLE_LEVEL && totalScoreRequired > currentScore && nextGiftType != RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eNone){
				this.rewardForAutoOpen = nextGiftType;
				m_shoulCallPrepointerCheck  = true;
			}
		}
		
		base.UpdateDetails(data);

	}

	/// <summary>
	/// Runs only once free spins are exhausted. The PlayerPrefs flag "IsAdsTrialOver" is 0 until a
	/// rewarded ad succeeds. While it is 0, the screen offers an ad (when the ad conditions and
	/// level gate pass) or else a gold price. After an ad, the next spin is shown as a plain start.
	/// Otherwise a gold price is shown.
	/// </summary>
	private void AdsReduired()
	{
        Debug.Log("zeno--UISpinWheel--AdsReduired");
        int goldCostPerSpin = GetGoldCostForSpin();
        object objWatchAdsOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
            AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
		bool watchAds = objWatchAdsOption != null && System.Convert.ToBoolean(objWatchAdsOption);
        object objUnlockWatchAdsLevelOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
            AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
		int unlockWatchAdsLevel = objUnlockWatchAdsLevelOption == null ? 10 : System.Convert.ToInt32(objUnlockWatchAdsLevelOption);

		// OnClickSpinButton sets this flag to 1 after a successful ad. animator, Start and Update
		// set it back to 0.
		if(PlayerPrefs.GetInt("IsAdsTrialOver") == 0){
            
            if (RYAdsManager.SharedInstance().IsAdsAvailable(Almevia.AdsType.eRewardedVideo, Almevia.AdsDisplayArea.eSpinWheel) && watchAds
			&& !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN 
			&& RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER){

                // The level gate uses completed levels plus one. With the default unlock level of
                // 10, the player needs at least 9 completed levels.
                if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= unlockWatchAdsLevel)
                {
                    //Ads buttonchange adsAvailable
                    mSpinButtonText.text = string.Empty;
                    string messsage = RYLocalizationManager.SharedInstance().getLocalizedString(
                        "spinner_watch_ads_for_free_spin");
                    mSpinWheelText.text = messsage;
                    mWatchAds.SetActive(true);

                    m_SpinWheelFunnelType = SpinWheelFunnelType.eAdsSpin;

                    string watchAdsMessage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
                    mAdsStartText.text = watchAdsMessage;
                    mIsAdvertisementAvailable = true;
                    mIsSpinWithGold = false;
                }
                else
                {
                    // Ads are otherwise available but the level is too low, so the spin is priced
                    // in gold.
                    mExtraGoldForSpin.SetActive(true);
                    mExtraGoldForSpinText.text = goldCostPerSpin.ToString();
                    m_SpinWheelFunnelType =SpinWheelFunnelType.eGoldSpin;
                    mSpinButtonText.text = string.Empty;
                    mSpinWheelText.text = string.Empty;
                    mWatchAds.SetActive(false);
                    mIsAdvertisementAvailable = false;
                    mIsSpinWithGold = true;
                }
			
			}
			else if (RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER){
				//PayGold
				mExtraGoldForSpin.SetActive(true);
				mExtraGoldForSpinText.text = goldCostPerSpin.ToString();
                m_SpinWheelFunnelType = SpinWheelFunnelType.eGoldSpin;
                mSpinButtonText.text = string.Empty;
                mSpinWheelText.text = string.Empty;
				isVideoWatched = false;
				mWatchAds.SetActive(false);
				mIsAdvertisementAvailable = false;
				mIsSpinWithGold = true;

			}
			else
			{
				//happy case
				string messsage = RYLocalizationManager.SharedInstance().getLocalizedString(
					"spinner_start");
				// Neither ads nor the trial-over flag apply, so a plain start button is shown
				// without charging gold.
				mSpinButtonText.text = messsage;
                mSpinWheelText.text = string.Empty;
				isVideoWatched = false;
				mState = SpinWheelButtonState.eStart;
				mIsFreeSpin = false;
                mExtraGoldForSpin.SetActive(false);
			}
		}else if(PlayerPrefs.GetInt("AdvertisementOver") == 0 && PlayerPrefs.GetInt("StartButtonFlagSet") == 0){
			//set spinner text
			string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
			isVideoWatched = true;
			mSpinButtonText.text = messsage;
            mSpinWheelText.text = string.Empty;
			mIsSpinWithGold = false;
		}
		else{
			// The remaining case, after a failed ad or after an ad spin has been stopped, shows
			// the gold price with the "pay gold" message.
			mExtraGoldForSpin.SetActive(true);
			string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_pay_gold_for_extra_spin");
			mSpinWheelText.text = messsage;
			mIsSpinWithGold = true;

			mExtraGoldForSpinText.text = goldCostPerSpin.ToString();

            m_SpinWheelFunnelType = SpinWheelFunnelType.eGoldSpin;

            mSpinButtonText.text = string.Empty;

			isVideoWatched = false;
			mIsAdvertisementAvailable = false;
        }
		
	}

    // Use this for initialization
    void Start()
	{
        // Start hides the prize-catch button, sets the header text, runs setup, builds the
        // probability tables, fills the wheel slots and colors the subscription panels.
        // GetSpinItemList must come after the tables are built, because it reads
        // probabilityOfSpinItem by position.
        mEmptyObjectButton.gameObject.SetActive(false);
		mState = SpinWheelButtonState.eStart;
		//Setting This Text In start since localization is missing in Awake
		string titleMessage = RYLocalizationManager.SharedInstance().getLocalizedString(
			"spinner_header");
		mHeaderText.text = titleMessage;

		// On the first run, the trial flags are reset and setup runs here. The flag is then
		// marked, so this block runs once per install unless the pref is cleared.
		if (PlayerPrefs.GetInt("timer_Completed", 0) == 0)
		{
			PlayerPrefs.SetInt("IsAdsTrialOver", 0);
			string message = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
			mSpinButtonText.text = message;
			mSpinWheelText.text = string.Empty;
			isVideoWatched = false;
			mState = SpinWheelButtonState.eStart;
			mIsFreeSpin = false;
			mExtraGoldForSpin.SetActive(false);
			m_SpinWheelFunnelType = SpinWheelFunnelType.eFreeSpin;
			InitialSpinWheelSetup();
			PlayerPrefs.SetInt("timer_Completed", 1);
		}

		// Runs setup on every Start, so on the first run InitialSpinWheelSetup is called twice.
		InitialSpinWheelSetup();

		Dictionary<int, object> spinWheelItems = new Dictionary<int, object>();
		spinWheelItems = RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(
			SpinWheelConfig.eSpinWheelItems) as Dictionary<int, object>;

		if (spinWheelItems != null)
		{
			foreach (KeyValuePair<int, object> WheelItem in spinWheelItems)
			{

				SpinInfo spinItems = new SpinInfo();
				// Each config value is cast to SpinObjects, so a config entry of another type
				// would throw here.
				SpinObjects spinInfo = (SpinObjects)WheelItem.Value;
				spinItems.mProbability = Convert.ToSingle(spinInfo.mProbability);
				spinItems.mSpinCount = Convert.ToInt32(spinInfo.mSpinCount);
				spinItems.mItemCount = Convert.ToInt32(spinInfo.mItemCount);
				// The float probability is kept on SpinInfo for weighting. Only its truncated int
				// goes to spinInfoDetails, so a probability of 0.5 counts as zero there and also
				// lands in the zero pool.
				spinInfoDetails.Add(WheelItem.Key, Convert.ToInt32(spinInfo.mProbability));
				spinCountDetails.Add(WheelItem.Key, Convert.ToInt32(spinInfo.mSpinCount));

				if (Convert.ToInt32(spinInfo.mProbability) == 0)
				{
					elementsWithZeroProbability.Add(WheelItem.Key);
				}

				spinItems.mItemNumber = WheelItem.Key;
				probabilityOfSpinItem.Add(spinItems);

			}
			spinWheelItems.Clear();
		}
		mConfettiParticalSystem.Stop();
		// Integer division, as noted on the field.
		mAnglePerItem = 360 / mSpinRewardItems.Count;
		
		GetSpinItemList();
		SetSubscriptionUIElements();

	}
		/// <summary>
		/// Both the top and bottom subscription panels receive the same tint color and item sprite
		/// from the display manager.
		/// </summary>
		void SetSubscriptionUIElements(){
			
			m_subscriptionBottomBGColorPanel.color = RYCellDisplayManager.SharedInstance().GetSubscriptionIconColor();
			m_subscriptionTopBGColorPanel.color = RYCellDisplayManager.SharedInstance().GetSubscriptionIconColor();

			m_subscriptionBottomMainImage.sprite = RYCellDisplayManager.SharedInstance().GetSubscriptionItemSprite();
			m_subscriptionTopMainImage.sprite = RYCellDisplayManager.SharedInstance().GetSubscriptionItemSprite();
		 }

    /// <summary>
    /// Builds the alert dictionary for the shared simple dialogue; the title and description are
    /// localization keys.
    /// </summary>
    void displayNoNetworkDialogue()
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();
        inData["alert_type"] = SimpleAlertTypes.eNoNetwork;
        inData["title"] = "no_network_title";
        inData["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);

    }

    /// <summary>
    /// In-place exchange sort into descending order; the same list is returned. For example, [2, 0,
    /// 5] becomes [5, 2, 0].
    /// </summary>
    List<int> SortDESC(List<int> listData){

		for (int i = 0; i < listData.Count; i++)
		{
			for (int j = i + 1; j < listData.Count; j++)
			{
				if (Convert.ToInt32(listData[i]) < Convert.ToInt32(listData[j]))
				{
					int temp = System.Convert.ToInt32(listData[i]);
					listData[i] = listData[j];
					listData[j] = temp;
				}
			}
		}
		return listData;
	}

    /// <summary>
    /// Picks the item the wheel lands on. First it finds the spin-count tier that matches the total
    /// spin count. It then makes up to ten draws from that tier plus the zero tier, rejecting items
    /// the player may not get yet. Accepted draws update the persisted previous item and per-item
    /// totals. If nothing is accepted, it falls back to item 85.
    /// </summary>
    private int GetSpinItemNumber()
    {
		var spinRewards = GetSpinValues();
		// Sorting in descending order means larger tiers are tried first and a 0 tier, if present,
		// comes last. For example, with tiers [5, 3, 0] and 9 total spins, 9 % 5 = 4 fails and 9 %
		// 3 = 0 picks tier 3.
		spinRewards = SortDESC(spinRewards);

		int spinItemValue = -1;

        bool isJackpotProvided = RYUserConfigManager.SharedInstance().GetJackpotFlag();
		for (int i = 0; i < spinRewards.Count; i++)
		{
			int totalSpinsSoFar = RYUserConfigManager.SharedInstance().GetTotalSpinButtonCount();
            // A churning player with more than 20 and fewer than 40 completed levels gets a
            // jackpot. The flag is persisted, so this override happens at most once. The jackpot
            // returns before any previous-item bookkeeping.
            if ((RYUserConfigManager.SharedInstance().GetUserChurType(true) != Almevia.ChurnType.eNonChurning) && 
				(RYUserConfigManager.SharedInstance().LevelProgress.Count > 20) 
				&& (RYUserConfigManager.SharedInstance().LevelProgress.Count < 40) 
				&& (isJackpotProvided == false))
			{

                isJackpotProvided = true;
                RYUserConfigManager.SharedInstance().SetJackpotFlag(isJackpotProvided);
                return Convert.ToInt32(SpinRewards.eJackpot);
			}
            
			// A 0 tier is taken as soon as it is reached, which also keeps the modulo below from
			// dividing by zero.
			if (spinRewards[i] == 0) {

				spinItemValue = spinRewards[i];
				break;
			}
			else if ((totalSpinsSoFar % spinRewards[i]) == 0)
			{

				spinItemValue = spinRewards[i];
				break;

			}
			else
			{
				spinItemValue = -1;
			}

		}


		// If no tier matched, for example tiers [5, 3] with 7 total spins, spinItemValue stays -1
		// and the method goes straight to the fallback.
		if (spinItemValue != -1)
		{
			// Up to ten attempts. Each attempt rebuilds the candidate lists and draws once.
			for (int j = 0; j < 10; j++)
			{
				SpinList randomNumbers;
                RandomSelection[] selections;

				SpinList spinValueZeroList;
				// GroupBySpinValue writes 0 into mSpinCount on every copy. As a result, every
				// candidate takes the equal-share branch in GetRandomNumberByProbability: four
				// candidates get 0.25 each.
				randomNumbers = GroupBySpinValue(spinItemValue);
				spinValueZeroList = GroupBySpinValue(0);
				// Zero-tier items are added to every non-zero tier's candidates. For tier 0 itself
				// they are already the whole list.
				if (spinItemValue != 0)
				{
					randomNumbers.mSpinCounts.AddRange(spinValueZeroList.mSpinCounts);
				}

				selections = GetRandomNumberByProbability(randomNumbers).ToArray();
            
				var PreviousValueSpinWheel = RYUserConfigManager.SharedInstance().GetPreviousItemValue();

				var getIntValue = 0;
				// Right after a rewarded video, the draw comes only from the zero-probability
				// pool. The flag is cleared only when the draw differs from the previous prize, so
				// the next attempt tries again.
				if (PlayerPrefs.GetInt("isVideoWatched", 0) == 1)
				{
					//CHECK WHITER IT IS SAME AS PREVIOUS WIN

					var RandomIndex = UnityEngine.Random.Range(0, elementsWithZeroProbability.Count);
					getIntValue = (int)elementsWithZeroProbability[RandomIndex];
					if (getIntValue != PreviousValueSpinWheel){
						PlayerPrefs.SetInt("isVideoWatched",0);
					}
				}
				else
				{
					getIntValue = GetRandomValue(selections);
				}

				// Read here for the gate that follows, which compares the stop count with the
				// item's required count.
				var currentCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();

				// A non-zero-probability item whose required stop count has not been reached is
				// swapped for a random zero-probability item. For example, a required count of 10
				// with the stop count at 4 triggers the swap.
				if (spinInfoDetails[getIntValue] != 0)
				{
					var requiredCount = spinCountDetails[getIntValue];
					if (currentCount < requiredCount)
					{

						var RandomIndex = UnityEngine.Random.Range(0, elementsWithZeroProbability.Count);
						getIntValue = (int)elementsWithZeroProbability[RandomIndex];
					}
				}

				// A booster pile is accepted only once the total spin count reaches the ignore
				// threshold set after a magic bowl; otherwise the loop tries again.
				if (getIntValue == (int)SpinRewards.eBoosterPile)
				{
                    //if its booster pile then follow certain rules..
					if (RYUserConfigManager.SharedInstance().GetTotalSpinButtonCount() >=
					    RYUserConfigManager.SharedInstance().GetIgnoreBoosterPileTillTurn())
					{
						RYUserConfigManager.SharedInstance().SetPreviousItemValue(getIntValue);
						RYUserConfigManager.SharedInstance().SetTotalItemsCollectedSoFarFromSpinWheel(
                            (SpinRewards)getIntValue, 1 + RYUserConfigManager.SharedInstance().GetTotalItemsCollectedSoFarFromSpinWheel((SpinRewards)getIntValue));
                        return getIntValue;
                    }
                }
				else if (getIntValue != -1)
				{
					// Other items are accepted only if they differ from the previous prize and are
					// not the unlimited-lives-time reward.
					if (getIntValue != PreviousValueSpinWheel && getIntValue != (int)SpinRewards.eUnlimitedLivesTime)
					{
						// The life indicator is accepted only when lives are not unlimited and
						// energy is not full, so it never lands when it could not be credited.
						if (getIntValue != (int)SpinRewards.eLifeIndicator || (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled() &&
                                                                              !RYEnergyController.SharedInstance().IsEnergyFull()))
						{
							RYUserConfigManager.SharedInstance().SetPreviousItemValue(getIntValue);
							RYUserConfigManager.SharedInstance().SetTotalItemsCollectedSoFarFromSpinWheel(
								(SpinRewards)getIntValue, 1 + RYUserConfigManager.SharedInstance().GetTotalItemsCollectedSoFarFromSpinWheel((SpinRewards)getIntValue));
							return getIntValue;
						}
					}
				}

			}
		}
		// Reached when no tier matched or all ten attempts were rejected. No previous-item or
		// total bookkeeping is done for it.
		return 85;
	}

	/// <summary>
	/// Copies every item in the given tier into a new list. mSpinCount is stored as 0 on each copy.
	/// </summary>
	SpinList GroupBySpinValue(int spinValue)
	{


		SpinList NewList = new SpinList();

		for (int i = 0; i < probabilityOfSpinItem.Count; i++)
		{
			if (spinValue == probabilityOfSpinItem[i].mSpinCount)
			{
				SpinInfo newSpinInfo = new SpinInfo();
				newSpinInfo.mItemNumber = probabilityOfSpinItem[i].mItemNumber;
				newSpinInfo.mProbability = probabilityOfSpinItem[i].mProbability;
				newSpinInfo.mSpinCount = 0;
				NewList.mSpinCounts.Add(newSpinInfo);
			}
		}

		return NewList;
	}



	/// <summary>
	/// Fills each wheel slot, in config order, with the reward sprite and amount. Slot i uses
	/// mSpinRewardItems[i], mSpinWheelItemAmount[i] and mSpinWheelTextImage[i], so those lists need
	/// at least as many entries as the config has item numbers.
	/// </summary>
	void GetSpinItemList()
	{
        //This function gets the list of spin wheel items to be displayed and also gets the spin item amount

		mSpinRewards = RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinWheelItemNumber) as List<int>;
		if ((mSpinRewards != null) && (mSpinRewards.Count > 0))
		{
            for (int i = 0; i < mSpinRewards.Count; i++)
			{

                mSpinRewardItems[i].sprite = RYCellDisplayManager.SharedInstance().getSpriteForSpinReward((SpinRewards)(Convert.ToInt32(mSpinRewards[i])));

				// Item number 92's sprite is shrunk to two-thirds scale.
				if(mSpinRewards[i]==92){
					mSpinRewardItems[i].gameObject.transform.localScale = Vector3.one * 0.667f;
				}

				int reward_number = Convert.ToInt32(mSpinRewards[i]);
				// IndexOf returns the first position of the number, which is i unless the list
				// holds duplicates. The amount is then taken from probabilityOfSpinItem at that
				// position, which pairs the two config lists by order.
				reward_number = mSpinRewards.IndexOf(reward_number);
				mSpinWheelItemAmount[i].text = probabilityOfSpinItem[reward_number].mItemCount.ToString();
				mSpinWheelTextImage[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns the distinct spin-count values in first-seen order. For example, counts [0, 5, 0, 3]
	/// give [0, 5, 3].
	/// </summary>
	List<int> GetSpinValues()
	{
		List<int> spinValues = new List<int>();
		for (int i = 0; i < probabilityOfSpinItem.Count; i++)
		{
			int j = 0;
			// The inner loop stops at the first earlier entry with the same count. It runs to the
			// end, leaving j equal to i, only when the value is new.
			for (; j < i; j++)
			{
				if (probabilityOfSpinItem[i].mSpinCount == probabilityOfSpinItem[j].mSpinCount)
				{
					break;
				}
			}
			if (i == j)
			{
				int spinValue = probabilityOfSpinItem[i].mSpinCount;
				spinValues.Add(spinValue);
			}
		}
		return spinValues;
	}

	/// <summary>
	/// Turns percentages into selection weights between 0 and 1. Items with a non-zero spin count
	/// keep their own percentage divided by 100. Zero-count items share whatever is left of 100
	/// equally. For example, one item at 30 and two zero items give 0.30, 0.35 and 0.35.
	/// </summary>
	List<RandomSelection> GetRandomNumberByProbability(SpinList randomNumbers)
	{
		List<RandomSelection> randomSelectionList = new List<RandomSelection>();
		float remainingProbability = 100f;

		SpinList spinValueZeroList = new SpinList();
		foreach (SpinInfo iter in randomNumbers.mSpinCounts)
		{
			if (iter.mSpinCount == 0)
			{
				spinValueZeroList.mSpinCounts.Add(iter);
				continue;
			}
			int number = iter.mItemNumber;
			RandomSelection newRandomSelection = new RandomSelection(number, iter.mProbability / 100f);
			randomSelectionList.Add(newRandomSelection);
			remainingProbability -= iter.mProbability;
		}

		foreach (SpinInfo iter in spinValueZeroList.mSpinCounts)
		{
			int number = iter.mItemNumber;
			// The remaining share is split evenly. If the non-zero items already add up to more
			// than 100, the shares go negative.
			RandomSelection newRandomSelection = new RandomSelection(number, remainingProbability / (spinValueZeroList.mSpinCounts.Count) / 100f);
			randomSelectionList.Add(newRandomSelection);
		}

		return randomSelectionList;
	}

		//override ON Dialogue entry animation overriden to update the UI message accordingly
		public override void OnDialogueEntryAnimationStarted()
		{
            // Runs as the dialog opens. It hides the banner, clears any pending ad tap, starts the
            // light blink and recomputes the free-trial state and the subscription badge. It also
            // re-checks the internet connection to refresh the ad-availability flag.
            Debug.Log("zeno--RYUISpinWheel--大转盘界面");
            MyAdvertisementManager.OnShowBannerAds(false);
            // Cleared here so that a stale ad tap from an earlier visit does not skip the
            // stop-count increment.
            RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP = false;
			// Calls GetLightAnimation every 0.4 seconds, starting immediately, for as long as the
			// component lives.
			InvokeRepeating("GetLightAnimation", 0f, 0.4f);
			
			confittiLeft.Stop();
			confittiRight.Stop();
			object objwatchAdsOption;
			bool watchAds;

			//ads manage your spins
			var maxCount = Convert.ToInt32(RYConfigManager.SharedInstance().
						GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
			// The free spin count is compared with the cap, which includes subscription extras
			// when they apply. Once the count reaches the cap, the trial is marked over.
			var freeSpinCount = RYUserConfigManager.SharedInstance().GetFreeSpinCount();
			
            string freeSpins = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_reward_text");
            string btnSpins = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_spin_text");
            objwatchAdsOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
			AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
			watchAds = objwatchAdsOption != null && System.Convert.ToBoolean(objwatchAdsOption);

			object objUnlockWatchAdsLevelOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
            AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
			int unlockWatchAdsLevel = objUnlockWatchAdsLevelOption == null ? 10 : System.Convert.ToInt32(objUnlockWatchAdsLevelOption);
			
			//checking if subcription is active
			if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null){
				if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN > 0){

					maxCount = maxCount + RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;

					if(freeSpinCount < maxCount){
						// Shows the remaining subscription spins. For example, a cap of 5 with 3
						// used shows 2.
						mSubcriptionSpinsText.text = string.Format(btnSpins, (maxCount - freeSpinCount));
					}

					var isWatchAds = RYAdsManager.SharedInstance().IsAdsAvailable(
						Almevia.AdsType.eRewardedVideo, Almevia.AdsDisplayArea.eSpinWheel)
								&& watchAds && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN 
								&& RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= unlockWatchAdsLevel
								&& RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER;

					mSubcriptionSpins.transform.DOKill(false);

					// Same badge rule as in InitialSpinWheelSetup, except that here the badge is
					// deactivated immediately instead of after the shrink.
					if(freeSpinCount < maxCount && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP){
						
						if(!isWatchAds && freeSpinCount >= Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails))){
							mSubcriptionSpins.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutExpo);
							m_SpinWheelFunnelType = SpinWheelFunnelType.eSubFreeSpin;
							mSubcriptionSpins.SetActive(true);
						}else{
							mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo);
							mSubcriptionSpins.SetActive(false);	
						}
					}else{

						mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo);
						mSubcriptionSpins.SetActive(false);
					}
				}
                // The reward-multiplier text is updated whenever a subscription is active, even if
                // it grants no extra spins.
                if(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
                    mSubcriptionRewardsText.text = string.Format(freeSpins, RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL);
                }
			}
			
			if (maxCount <= freeSpinCount)
			{
				// Other code reads this shared ads flag for the ad conditions, so it has to be set
				// before those checks run.
				RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER = true;
			} 
			else
			{
				RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER = false;
				string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
				mSpinButtonText.text = messsage;
                mSpinWheelText.text = string.Empty;
				isVideoWatched = false;
				mState = SpinWheelButtonState.eStart;
				mIsFreeSpin = false;
                mExtraGoldForSpin.SetActive(false);
			}
            
			// The check runs only while ads are still marked as available. Once marked
			// unavailable, the flag stays set until a rewarded ad succeeds in OnClickSpinButton.
			if (!RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN)
            {
                // The check runs as a coroutine on this component. Its callback marks ads
                // unavailable when there is no network.
                StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
                {
                
                    if (isNetworkAvailable)
                    {
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN = false;

                    }
                    else
                    {
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN = true;
                    }
                }));
            }
			base.OnDialogueEntryAnimationStarted();
		}

		/// <summary>
		/// Flips the second light pattern, so two calls make one on-off blink.
		/// </summary>
		void GetLightAnimation()
		{

			isLightOn = !isLightOn;
			mLightPattern2.SetActive(isLightOn);

		}

		/// <summary>
		/// Idle animation: one full relative turn every 15 seconds, looping forever, with the id
		/// "Stop Rotation" that the stop tap uses to kill it.
		/// </summary>
		void RotateWheelOnStart()
		{
			mSpinWheel.transform.DORotate(new Vector3(0f, 0f, -360f), 15f, RotateMode.FastBeyond360)

					 .SetEase(Ease.Linear, 3f, 3f)
                    .SetRelative()
                   .SetLoops(-1)
                 .SetId("Stop Rotation");

		}


		//choose random number from randomNumber array according to probability
		int GetRandomValue(params RandomSelection[] selections)
		{
			// Walks the selections and adds up their weights, returning the first one whose
			// running total reaches a uniform roll. For example, weights 0.30, 0.35, 0.35 with a
			// roll of 0.5 return the second. The method returns -1 only if the weights add up to
			// less than the roll.
			float f = UnityEngine.Random.value;
			float min = 0f;
			foreach (RandomSelection sel in selections)
			{
				min += sel.probability;
				if (f <= min)
				{
					return sel.GetValue();
				}
			}
			return -1;
		}

		/// <summary>
		/// Runs every frame. It re-applies the first-run reset while the timer flag is unset and no
		/// spin is in progress, and it refreshes mIsGoldOver once free spins are used up.
		/// </summary>
		void Update()
		{
			var stopButtonCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
            var freeSpinCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(
                SpinWheelConfig.eFreeTrails));

			if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && 
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null &&
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN > 0){
				freeSpinCount = freeSpinCount + RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;
			}
			
			// The check on eStop keeps a running spin from being reset when the timer flag is
			// cleared mid-spin.
			if (PlayerPrefs.GetInt("timer_Completed", 0) == 0 && mState != SpinWheelButtonState.eStop)
			{
				PlayerPrefs.SetInt("IsAdsTrialOver", 0);
				string message = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
				mSpinButtonText.text = message;
                mSpinWheelText.text = string.Empty;
                mState = SpinWheelButtonState.eStart;
				mIsFreeSpin = false;
                mWatchAds.SetActive(false);
				mExtraGoldForSpin.SetActive(false);
				m_SpinWheelFunnelType = SpinWheelFunnelType.eFreeSpin;
				InitialSpinWheelSetup();
				PlayerPrefs.SetInt("timer_Completed", 1);
			}
			// Uses the same cap with subscription extras as setup, so the gold check starts at the
			// same point.
			if (stopButtonCount >= freeSpinCount)
			{
				int goldCostForNextSpin = GetGoldCostForSpin();
				if (RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) >= goldCostForNextSpin)
				{
					mIsGoldOver = false;
				}
				else
				{
					mIsGoldOver = true;
				}
			}
		}

		/// <summary>
		/// Counter bookkeeping for one stop tap. It reports achievement progress, adds to the total
		/// spin count and the stop count, counts trial free spins, and charges and counts gold
		/// spins. It refreshes the trial-over flag and the badge, and starts the long timer the
		/// first time the base trial is used up.
		/// </summary>
		public void UpdateButtonStates()
    {
			var achievementValue = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(
				AchievementId.eSpinWheelSpinCount);
            // The value read from the achievement manager is replaced by the total spin count
            // before the report, which is taken before this spin is added.
            achievementValue = RYUserConfigManager.SharedInstance().GetTotalSpinButtonCount();
            RYAchievementManager.SharedInstance().AchievementCheckForSpinnerSpinCount(achievementValue);
         var spinBalance = RYUserConfigManager.SharedInstance().GetTotalSpinButtonCount();
			spinBalance = spinBalance + 1;
			RYUserConfigManager.SharedInstance().SetTotalSpinButtonCount(spinBalance);

			//ads manage your spins
			if (!RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP)
			{
				// Spins paid for by an ad do not use up a free stop. The pending ad-tap flag is
				// consumed instead.
				var stopButtonCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
				stopButtonCount = stopButtonCount + 1;
				RYUserConfigManager.SharedInstance().SetStopButtonCount(stopButtonCount);
			}
			else
			{
				RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP = false;
			}

			object objwatchAdsOption;
			bool watchAds;
			objwatchAdsOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
			AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
			watchAds = objwatchAdsOption != null && System.Convert.ToBoolean(objwatchAdsOption);

			object objUnlockWatchAdsLevelOption = RYConfigManager.SharedInstance().GetAdsDisplayDetails(
            AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
			int unlockWatchAdsLevel = objUnlockWatchAdsLevelOption == null ? 10 : System.Convert.ToInt32(objUnlockWatchAdsLevelOption);

			var advertisementflow = RYAdsManager.SharedInstance().IsAdsAvailable(
				Almevia.AdsType.eRewardedVideo, Almevia.AdsDisplayArea.eSpinWheel);

			bool isWatchAds = advertisementflow &&
							watchAds && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN 
							&& RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= unlockWatchAdsLevel
							&& RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER;

			// The free spin count advances only while the trial is not over and ads are not an
			// option.
			if(!RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER && !isWatchAds){ 
				var currentFreeSpinCount = RYUserConfigManager.SharedInstance().GetFreeSpinCount();
				currentFreeSpinCount++;
				RYUserConfigManager.SharedInstance().SetFreeSpinCount(currentFreeSpinCount);
				
			}
            
            if (!mIsFreeSpin && mIsSpinWithGold)
			{
				int gold_to_be_deducted = GetGoldCostForSpin();
				long spinWheelBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
				long newSpinWheelBalance = spinWheelBalance - gold_to_be_deducted;
                // The gold is deducted only if the balance covers the price. The gold spin
                // counter, and therefore the next price, still goes up either way.
                if (newSpinWheelBalance >= 0)
                {
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, newSpinWheelBalance);

                    RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(gold_to_be_deducted, "Spin wheel");
                    RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation(GoldSinkLocation.eExtraSpin);
                }
				var goldStopButtonCount = RYUserConfigManager.SharedInstance().GetGoldStopButtonCount();
				RYUserConfigManager.SharedInstance().SetGoldStopButtonCount(goldStopButtonCount + 1);
			}

			var str = RYUserConfigManager.SharedInstance().GetStopButtonCount();
			var freeSpinsCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(
				SpinWheelConfig.eFreeTrails));
			// Triggers exactly when the stop count equals the base trial count, not the
			// subscription-extended cap.
			if (freeSpinsCount == str)
			{
				//Timer implementation
				RYLevelMapScreen.SharedInstance().SetTargetTime();

			}
         
			//for advertisement condition
			if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && 
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null &&
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN > 0){
				freeSpinsCount = freeSpinsCount + RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;
			}

            var maxCount = Convert.ToInt32(RYConfigManager.SharedInstance().
						GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
			var freeSpinCount = RYUserConfigManager.SharedInstance().GetFreeSpinCount();

            string freeSpins = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_reward_text");
            string btnSpins = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_spin_text");

            if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE &&
                RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null){
				if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN > 0){

					maxCount = maxCount + RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;

					if(freeSpinCount < maxCount){
						mSubcriptionSpinsText.text = string.Format(btnSpins, (maxCount - freeSpinCount));
					}

					mSubcriptionSpins.transform.DOKill(false);

					// Both branches shrink and hide the badge, so after any stop it is hidden
					// until setup or dialog entry shows it again.
					if(freeSpinCount < freeSpinsCount && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP){
						mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo);
							mSubcriptionSpins.SetActive(false);
					}else{
							mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo);
							mSubcriptionSpins.SetActive(false);
					}
				}
                    if(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
                        mSubcriptionRewardsText.text = string.Format(freeSpins, RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL);
                    }
			}
			
			// The trial-over flag is refreshed after this spin's increments, so the next setup
			// sees the new state.
			if (freeSpinCount >= maxCount)
			{
				RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER = true;
			} else
			{
				RYAdsManager.SharedInstance().IS_FREE_TRAIL_OVER = false;
				string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
				mSpinButtonText.text = messsage;
                mSpinWheelText.text = string.Empty;
				isVideoWatched = false;
				mState = SpinWheelButtonState.eStart;
				mIsFreeSpin = false;
				mExtraGoldForSpin.SetActive(false);
			}

			// Runs once, the first time the stop count reaches the base trial count, and only when
			// a start time has been saved.
			if (PlayerPrefs.GetInt("timer_started", 0) == 0 && PlayerPrefs.HasKey("current_time_new"))
			{

				if (str >= freeSpinsCount)
				{
					// The saved string is read as DateTime ticks. The first-tapped date is stored
					// as those ticks plus 100 days.
					var CurrentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
					var TargetTime = CurrentTime.AddDays(100);
					RYUserConfigManager.SharedInstance().SetFirstTappedDate(TargetTime.Ticks);
					PlayerPrefs.SetInt("timer_started", 1);
				}
			}
		}

		/// <summary>
		/// Waits one second, then makes the spin button follow the component's enabled flag.
		/// </summary>
		IEnumerator enableSpinButton()
		{

			yield return new WaitForSeconds(1.0f);
			mSpinButton.interactable = enabled;


		}

		/// <summary>
		/// Shows a slide-in panel saying no ad is available. Its strings are localization keys and
		/// it uses the "sad" animation.
		/// </summary>
		void displayPurchaseFailedDialogue()
		{
			Dictionary<string, object> inData = new Dictionary<string, object>();
			inData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
			inData["title"] = "ads_not_available_title";
			inData["desc"] = "ads_not_available_disc";
			inData["bob_animation_name"] = "sad";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);

		}
		//Tapped on Spin Button
		public void OnClickSpinButton()
		{
            // Entry point for the spin button. When an ad is offered, the tap plays a rewarded
            // video and, on success, sets up an ad-funded spin. When gold is short and the button
            // shows a price, the tap opens the gold shop. Otherwise the tap moves the start-stop
            // state machine on by one step.
            Debug.Log("zeno--SpinWheel--OnClickSpinButton点击大转盘：" + mIsAdvertisementAvailable);
			// Ignores taps during a start or stop branch, after the stop tap until animator resets
			// taps, and while an ad is marked as playing.
			if(isStartExecuting || isStopExecuting || taps>1 || m_isAdsStartedToPlay)
				return;
			
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            if (mIsAdvertisementAvailable)
			{
				RYAdsManager.SharedInstance().ShowAdsForType(Almevia.AdsType.eRewardedVideo, (bool response, bool value)=>{
						
					// Music is resumed after the ad when it has not been disabled.
					if(PlayerPrefs.GetInt("music_enabled", 1) != 0)
					{	
						PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map);
					}
					if (response)
					{
                        // A successful ad marks ads available and records a pending ad tap, so
                        // UpdateButtonStates will not use up a free stop. It then sets the prefs
                        // that send AdsReduired to its post-ad branch.
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN = false;
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP = true;
						mIsAdvertisementAvailable = false;
						PlayerPrefs.SetInt("AdvertisementOver", 0);
						PlayerPrefs.SetInt("StartButtonFlagSet", 0);
						PlayerPrefs.SetInt("IsAdsTrialOver", 1);
						// Makes GetSpinItemNumber draw the next prize from the zero-probability
						// pool.
						PlayerPrefs.SetInt("isVideoWatched", 1);
						RYAnalyticsEventManager.SharedInstance().Ads_Interaction(Almevia.AdsType.eRewardedVideo, Almevia.AdsDisplayArea.eSpinWheel);

						m_SpinWheelFunnelType = SpinWheelFunnelType.eAdsSpin;
						// With "IsAdsTrialOver" now 1, the setup that runs here reaches
						// AdsReduired's post-ad branch. That branch shows a start button without a
						// gold price.
						InitialSpinWheelSetup();
						// Per-day view count and last-shown time are kept in PlayerPrefs. The time
						// is stored as DateTime.ToBinary text.
						int perDayView = PlayerPrefs.GetInt("Ads_PerDayViewCount", 0);
						perDayView++;
						PlayerPrefs.SetInt("Ads_PerDayViewCount", perDayView);
						PlayerPrefs.SetString("Ads_LastShownTime_inSpinWheel", DateTime.Now.ToBinary().ToString());
					}
					else
					{
						// A failed ad keeps the ad option on but marks ads unavailable, so the
						// entry-time network check is skipped until an ad later succeeds.
						mIsAdvertisementAvailable = true;
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN = true;
                        RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_TAP = false;
						PlayerPrefs.SetInt("AdvertisementOver", 1);
						PlayerPrefs.SetInt("IsAdsTrialOver", 0);
						PlayerPrefs.SetInt("StartButtonFlagSet", 1);
					}

				}, Almevia.AdsDisplayArea.eSpinWheel, "Spin_Wheel");
			}

           
            else
            {

			if (mIsGoldOver)
			{
				string startMessage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_start");
				string stopMessage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_stop");
				// When gold is short and the button shows neither the start nor the stop text, it
				// is in the gold-price layout. The tap then opens the gold shop instead of
				// spinning.
				if ((mSpinButtonText.text != startMessage) && (mSpinButtonText.text != stopMessage))
				{


					UserInterfaceCommunicationData inData = new UserInterfaceCommunicationData(UserInterfaceStates.SpinWheel,
																								AlertStatus.eNuetral, null);
                 
					RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, inData);
					mIsGoldOver = false;

					m_SpinWheelFunnelType = SpinWheelFunnelType.eGoldSpin;
					// Setup is re-run after opening the shop so the button reflects the current
					// balance.
					InitialSpinWheelSetup();
					return;
				}

			}

			switch (mState)
            {
                case SpinWheelButtonState.eStart:
                    // First tap: starts a fast endless spin, moves to eStop and sets taps to 1, so
                    // only a stop tap is accepted next.
                    if (taps == 0 && !isStartExecuting)
                    {
                        Debug.Log("zeno--SpinWheel--OnClickSpinButton--开始转动大转盘");
                        if(MyAdvertisementManager.OnGetMediaFlag()!=0)
				            MyAdvertisementManager.OnShowNativeAds(5);


                        // A native ad is requested only when the media flag is non-zero.
                        isStartExecuting = true;

                        mSpinButtonText.text = string.Empty;
                        mExtraSpinStartText.text = string.Empty;
                        mExtraGoldForSpin.SetActive(false);
                        RYAnalyticsEventManager.SharedInstance().SpinWheelFunnelEvent(SpinWheelFunnelTap.eStartTap, m_SpinWheelFunnelType);
                        string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_stop");
                        mSpinButtonText.text = messsage;
                        mIstopButtonClicked = false;

                        // Speed-based rotation at 3 × SpeedUnit degrees per second, looping
                        // forever. Id 12 tags the tween, and the stop tap kills every tween on
                        // this transform before easing to the prize.
                        mSpinWheel.transform.DOLocalRotate(new Vector3(0f, 0f, -360f), 3f * SpeedUnit, RotateMode.Fast)
                            .SetRelative()
                            .SetEase(Ease.Linear)
                            .SetLoops(-1)
                            .SetSpeedBased(true)
                            .SetId(12);

                        mSpinWheelText.text = string.Empty;
                        taps = 1;
                        mState = SpinWheelButtonState.eStop;
                        isStartExecuting = false;
                    }
                    break;

                case SpinWheelButtonState.eStop:
                    // Second tap: picks and credits the prize, then eases the wheel onto the
                    // prize's slot.
                    if (taps == 1 && !isStopExecuting)
                    {


                        taps = 2;
                        isStopExecuting = true;

                        // Setting this flag makes later AdsReduired calls leave the post-ad
                        // branch, so the next paid spin is priced again.
                        PlayerPrefs.SetInt("StartButtonFlagSet", 1);

                        mIstopButtonClicked = true;

                        string messsage = RYLocalizationManager.SharedInstance().getLocalizedString("spinner_stop");
                        mSpinButtonText1.text = messsage;
                        RYAnalyticsEventManager.SharedInstance().SpinWheelFunnelEvent(SpinWheelFunnelTap.eStopTap, m_SpinWheelFunnelType);
                        // The draw happens before any auto-open override. Its bookkeeping for the
                        // previous prize and per-item totals is saved even when the override
                        // replaces the prize.
                        int spinItemNumber = GetSpinItemNumber();

                        mSpinWheelText.text = string.Empty;
                        DOTween.Kill("Stop Punch", false);
                        mButtonImage.SetActive(true);
                        mButtonImage2.SetActive(false);
                        mExitButton.interactable = false; ;
                        mSpinButton.interactable = false;
                        mExitButtonImage.SetActive(true);
                        mExitButtonImage2.SetActive(false);
                        Vector3 wheelAngle = mSpinWheel.transform.eulerAngles;
                        // Kills the idle rotation by its id. The fast spin is killed further down,
                        // just before the stop ease.
                        DOTween.Kill("Stop Rotation", false);

                        SpinRewards spinItem = (SpinRewards)spinItemNumber;
                        int spinBoosterePileItem = 0;


                        // Item 91 is a booster pile. The actual booster is chosen now and credited
                        // instead, while the wheel still lands on the pile's slot.
                        if (spinItemNumber == 91)
                        {
                            //get Booster to credit from the booster pile..
                            spinBoosterePileItem = (int)GetBoosterToCreditFromBoosterPile();
                        }

                        m_isFromRobinhoodChurnGift = false;

                        // An armed auto-open reward replaces the drawn item with a gift box,
                        // jackpot or gold bar. The replacement is marked as a churn gift for
                        // analytics and prefs.
                        if(m_shoulCallPrepointerCheck)
                        {
                            var robinhoodReward = this.rewardForAutoOpen;
                            switch(robinhoodReward)
                            {
                                case RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eGiftBox:
                                    spinItem = SpinRewards.eGiftBoxCombo;
                                    spinItemNumber = 89;
                                    m_isFromRobinhoodChurnGift = true;
                                    break;
                                case RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eJackPot:
                                    spinItem = SpinRewards.eJackpot;
                                    spinItemNumber = 83;
                                    m_isFromRobinhoodChurnGift = true;
                                    break;
                                case RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eGoldBar:
                                    spinItem = SpinRewards.eGold;
                                    spinItemNumber = 82;
                                    m_isFromRobinhoodChurnGift = true;
                                    break;
                            }
                        }

                        // Cleared right away, so the override applies to this one spin only.
                        rewardForAutoOpen = RYRobinhoodChurnConditionManager.SpinnerAutoOpenType.eNone;

                        // Jackpot and gift box prizes show the combo icon panel; all others show
                        // the plain item panel.
                        if (spinItem.CompareTo(SpinRewards.eJackpot) == 0 || spinItem.CompareTo(SpinRewards.eGiftBoxCombo) == 0)
                        {
                            mJackpotItem.SetActive(true);
                            mSpinItems.SetActive(false);
                        }
                        else
                        {
                            mSpinItems.SetActive(true);
                            mJackpotItem.SetActive(false);
                        }

                        if (spinItemNumber == 91)
                        {
                            getItemCountToBeAdded((SpinRewards)spinBoosterePileItem);
                        }
                        else
                        {
                            getItemCountToBeAdded(spinItem);
                        }

                        // Counters are updated after crediting and before the stop tween starts,
                        // so a back press during the tween sees the new counts.
                        UpdateButtonStates();

                        // For a booster pile, spinItemNumber is still 91 here, so the wheel lands
                        // on the pile slot. An item missing from mSpinRewards gives -1, and
                        // indexing with it throws.
                        int RewardRotationPosition = mSpinRewards.IndexOf(spinItemNumber);
                        float requiredAnglePosition = mAnglePerItem;

                        DOTween.Kill(mSpinWheel.transform, false);
                        Vector3 iniAngle = mSpinWheel.transform.localRotation.eulerAngles;
                        // The rotation is relative. For example, with a target of 90 and a current
                        // z of 300, the wheel turns by -210. OutBack with an overshoot of 0.7
                        // makes it pass the slot slightly before settling.
                        float remainingAngle = mSpinRotaionAngles[RewardRotationPosition] - iniAngle.z;

						mSpinWheel.transform.DOLocalRotate(new Vector3(0f, 0f, remainingAngle), SpeedUnit, RotateMode.Fast)
                            .SetRelative()
                            .SetEase(Ease.OutBack, 0.7f, 1f)
                            .SetSpeedBased(true)
                            .SetId(13)
						    .OnComplete(() =>
                            {
                                //since we are rotating the pointer also, we need to stop the same once wheel stopped..
                                DOTween.Kill(mPointer.transform, false);

                                // When the tween completes, the pointer tweens are stopped and the
                                // multiplier badge is shown when a subscription applies. The prize
                                // animation and the blast effect then play.
                                string messsage1 = RYLocalizationManager.SharedInstance().getLocalizedString(
                                    "subscription_reward_text");
                                if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE
                                       && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null 
                                       && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
                                    
                                    if(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
                                        mSubcriptionRewardsText.text = string.Format(messsage1, RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL);
                                    }

                                    // The badge scales in after a half-second delay, and confetti
                                    // starts only when the scale-in finishes.
                                    mSubcriptionRewards.transform.DOKill(false);
                                    mSubcriptionRewards.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutExpo)
                                     .SetDelay(0.5f).OnComplete(()=>{
                                        confittiLeft.Play();
                                        confittiRight.Play(); 
                                     });
                                    mSubcriptionRewards.SetActive(true);
                                }
                                // Swaps the pile number for the chosen booster so that the prize
                                // animation shows the booster's sprite.
                                if (spinItemNumber == 91)
                                {
                                    spinItemNumber = spinBoosterePileItem;
                                }
                                SetAnimation((SpinRewards)spinItemNumber);
                                PlayBlastEffect();
                            });

                        // Cleared as soon as the tween starts. taps stays at 2, so more taps are
                        // still ignored until animator runs.
                        isStopExecuting = false;

                    }
                    break;
            }
        }
        }

        /// <summary>
        /// Chooses the booster for a pile. Every Nth pile collected, where N comes from config,
        /// gives a magic bowl and blocks piles for a set number of spins. Otherwise one of three
        /// boosters is drawn, weighted against the player's current stock of each.
        /// </summary>
        private SpinRewards GetBoosterToCreditFromBoosterPile()
        {
            var totalVal = RYUserConfigManager.SharedInstance().GetTotalItemsCollectedSoFarFromSpinWheel(SpinRewards.eBoosterPile);
            var spinTurnsRequiredToCreditBooster = 
                RYConfigManager.SharedInstance().
                GetSpinTurnInWhichMagicBowlCanBeCredited();

            // The total here already includes the current pile, which GetSpinItemNumber counted.
            // For example, with N = 5, the 5th and 10th piles give a magic bowl.
            if(totalVal != 0 && totalVal % spinTurnsRequiredToCreditBooster == 0){

				var returnValue = SpinRewards.eMagicBowl;

                // The ignore threshold is the current total spin count plus the configured gap, so
                // GetSpinItemNumber rejects piles until that count is reached.
                var spinTurnstoIgnoreforNextBoosterPileMagicBowl = 
                    RYConfigManager.SharedInstance().GetSpinTurnToIgnoreAfterMagicBowl();
                RYUserConfigManager.SharedInstance().SetIgnoreBoosterPileTillTurn(RYUserConfigManager.SharedInstance()
                                                                                 .GetTotalSpinButtonCount()+spinTurnstoIgnoreforNextBoosterPileMagicBowl);
				return returnValue;
            } else {
                var ssm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
                var cbm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
                var sm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);

                const int numberOfOutCome = 3;
                float[] percentage = new float[numberOfOutCome];

                // With no boosters in stock, each of the three gets an equal third (33.33
                // percent).
                if(ssm_count == 0 && cbm_count == 0 && sm_count == 0){
                    for (var i = 0; i < numberOfOutCome; i++)
                    {
                        percentage[i] = (float)100/3;
                    }
                }else{
					// Otherwise each share is proportional to its stock. For example, 6, 3 and 1
					// give 60, 30 and 10 percent.
					var total = ssm_count + cbm_count + sm_count;
					for (var i = 0; i < numberOfOutCome; i++)
                    {
                        int itemValue;
                        if(i == 0){
                            itemValue = ssm_count;
                        }else if(i == 1){
                            itemValue = cbm_count;
                        }else if(i == 2){
                            itemValue = sm_count;
                        } else{
                            itemValue = 0;
                        }
						percentage[i] = (float)itemValue * 100f / total;
					}
				}

                int fieldCount = 100;
                // Turns the three shares into whole counts that add up to 100.
                var counts = BresenhamDistribution(percentage, fieldCount);

                var selected = new List<SpinRewards>();
               for (var i = 0; i < counts.Length; i++)
                {
                    // Each booster gets 100 minus its count as entries. For example, counts 60, 30
                    // and 10 give 40, 70 and 90 entries, so the booster held in largest numbers is
                    // the least likely pick.
                    for (var j = 0; j < fieldCount - counts[i]; j++)
                    {
                        SpinRewards itemValue;
                        // Index 0 follows the smasher stock and gives ePicker, index 1 follows the
                        // color bomb stock and gives eColorBlaster, and index 2 follows the
                        // swapper stock and gives eSwapper.
                        if (i == 0)
                        {
                            itemValue = SpinRewards.ePicker;
                        }
                        else if (i == 1)
                        {
                            itemValue = SpinRewards.eColorBlaster;
                        }
                        else if (i == 2)
                        {
                            itemValue = SpinRewards.eSwapper;
                        }
                        else
                        {
							itemValue = SpinRewards.ePicker;
						}
                        selected.Add(itemValue);
                    }
                }

                // The list is shuffled and then one entry is chosen uniformly at random, so each
                // booster's chance equals its entry count over the total.
                selected = shuffleTheList(selected);
                if (selected.Count > 0)
                {
                    var selectedIndex = UnityEngine.Random.Range(0, selected.Count);
                    
                    return selected[selectedIndex];
                }

				return SpinRewards.ePicker;
            }
        }

       /// <summary>
       /// Shuffles the list in place. Walking down from the last index, each slot swaps with a
       /// random position anywhere in the list. The same list is returned.
       /// </summary>
       public List<SpinRewards> shuffleTheList(List<SpinRewards> input)
		{
			for (int i = input.Count - 1; i >= 1; i--)
			{
				SpinRewards tmp = input[i];
				int swapPos = UnityEngine.Random.Range(0, input.Count);
				input[i] = input[swapPos];
				input[swapPos] = tmp;
			}
			return input;
		}

		/// <summary>
		/// Rounds percentages of a total to integers, carrying each rounding error into the next
		/// item so the results add up to the total. For example, three shares of 33.33 of 100 give
		/// w values of 33.33, 33.67 and 33.00, which round to 33, 34 and 33.
		/// </summary>
		private int[] BresenhamDistribution(float[] percentage, int total)
		{
			int length = percentage.Length;
			int[] result = new int[length];
			float wholewhip = 0;

			for (int i = 0; i < length; i++)
			{
				float w = (percentage[i] * 0.01f * total) + wholewhip;
				int v = Mathf.RoundToInt(w);
				result[i] = v;
				// The leftover can be negative when a value was rounded up, which lowers the next
				// item.
				wholewhip = w - v;
			}
			return result;
		}

		/// <summary>
		/// Both finish particle systems are activated before they play. OnClickEmptyObject stops
		/// and deactivates them.
		/// </summary>
		void PlayBlastEffect()
		{
			mFinishConfettiParticleSystem.gameObject.SetActive(true);
			mFinishConfettiParticleSystem.Play();
			mFinishRibbonParticleSystem.gameObject.SetActive(true);
			mFinishRibbonParticleSystem.Play();
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);
		}

        /// <summary>
        /// Credits one prize. The count comes from booster-pile config for the four boosters, from
        /// the unlimited-life time config, or from the general content config. It is multiplied by
        /// an active subscription multiplier above 1, then shown and credited per reward type,
        /// followed by the claim and reward analytics.
        /// </summary>
        void getItemCountToBeAdded(SpinRewards Rewards)
        {
            int spinItemNum = System.Convert.ToInt32(Rewards);
            spinItemNum = mSpinRewards.IndexOf(spinItemNum);
            int itemCount;
            if(Rewards.Equals(SpinRewards.ePicker) || Rewards.Equals(SpinRewards.eSwapper) ||
               Rewards.Equals(SpinRewards.eColorBlaster) || Rewards.Equals(SpinRewards.eMagicBowl)){
                itemCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetSpinWheelBoosterPileItemDetails(Rewards, ContentsOfSpinItems.eItemCount));
            }else if(Rewards.Equals(SpinRewards.eUnlimitedLivesTime)){
                itemCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(
                                            SpinWheelConfig.eUnlimitedLifeTime));
            } else{
                itemCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetSpinWheelContentDetails(Rewards, ContentsOfSpinItems.eItemCount));
            }

            if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null){
               if(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){

                // For example, a configured count of 2 with a multiplier of 2 credits 4.
                itemCount = itemCount * RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL;
               }
            }

            // The count label is hidden for combos and single items, so only counts above 1 are
            // shown.
            if (Rewards.Equals(SpinRewards.eJackpot) || Rewards.Equals(SpinRewards.eGiftBoxCombo))
            {
                mSpinItems.SetActive(false);
            } else if (itemCount == 1)
            {
                mSpinItems.SetActive(false);
            }
            else
            {
                mSpinItems.SetActive(true);
            }
			mSpinItemCountText.text = itemCount.ToString();
            

            Dictionary<VirtualPurchaseItems, int> boosterData = new Dictionary<VirtualPurchaseItems, int>();
            switch (Rewards)
			{
				// Unlimited lives are added using the computed count.
				case SpinRewards.eUnlimitedLivesTime://ulimitedLife
					RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(itemCount, false, 0);
					break;
				case SpinRewards.eGold:// reference change from diamond to gold
                    long diamond_balance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, diamond_balance + itemCount);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(itemCount, "spin_wheel");

                          // When the prize was an auto-open churn gift, both churn-received prefs
                          // are set to 0 for a gold reward.
                          if (m_shoulCallPrepointerCheck && m_isFromRobinhoodChurnGift)
                    {
						PlayerPrefs.SetInt("jackpot_recieved_churn", 0);
						PlayerPrefs.SetInt("giftbox_recieved_churn", 0);
                    }
					break;
				case SpinRewards.eJackpot:
                    List<object> jackPotItemslist = new List<object>();	
                    // Combos report a count of 1 to analytics. Their real items are credited
                    // inside UpdateBalance.
                    itemCount = 1;					
					jackPotItemslist = RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinWheelJackpot) as List<object>;
                    getItemsForJackpot(jackPotItemslist);
                          if (m_shoulCallPrepointerCheck && m_isFromRobinhoodChurnGift)
                    {
						PlayerPrefs.SetInt("jackpot_recieved_churn", 1);
						PlayerPrefs.SetInt("giftbox_recieved_churn", 0);
                    }
					break;
				case SpinRewards.eLifeIndicator:
					RYEnergyController.SharedInstance().CreditEnergy(itemCount,NewInboxItemSourceEnum.eSpinWheel);
                    break;
                case SpinRewards.eStar:
                    long totalStar = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
					RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, totalStar + itemCount);
					// The level name uses completed levels plus one, padded to three digits. For
					// example, 12 completed levels gives "Level_013".
					string lvlName = "Level_" +(RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3") ;
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(itemCount,"spin_wheel",lvlName);

					break;
				// Picker rewards are credited to the smasher booster count.
				case SpinRewards.ePicker:
					var inGameSmasherCountAll = RYUserConfigManager.SharedInstance()
														  .GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher,
                                                                                   inGameSmasherCountAll + itemCount);

                   boosterData.Add(VirtualPurchaseItems.eSmasher, itemCount);
                    if(isVideoWatched){
                        SpinThroughSource = "Video_Spin";
                    } else{
                        SpinThroughSource = "free_Spin";
                    }
                    RYAnalyticsEventManager.SharedInstance().BoosterSources(SpinThroughSource, boosterData);
					break;
				case SpinRewards.eSwapper: // swapper
					var inGameShuffleCountAll = RYUserConfigManager.SharedInstance()
															.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, 
                                                                                   inGameShuffleCountAll + itemCount);

                    boosterData.Add(VirtualPurchaseItems.eSwapper, itemCount);
                    if (isVideoWatched)
                    {
                        SpinThroughSource = "Video_Spin";
                    }
                    else
                    {
                        SpinThroughSource = "free_Spin";
                    }
                    RYAnalyticsEventManager.SharedInstance().BoosterSources(SpinThroughSource, boosterData);
					break;
				// Color blaster rewards are credited to the color bomb booster count.
				case SpinRewards.eColorBlaster:
					var inGameColor = RYUserConfigManager.SharedInstance()
										   .GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb,
                                                                                   inGameColor + itemCount);

                    boosterData.Add(VirtualPurchaseItems.eColorBomb, itemCount);

                    if (isVideoWatched)
                    {
                        SpinThroughSource = "Video_Spin";
                    }
                    else
                    {
                        SpinThroughSource = "free_Spin";
                    }
                    RYAnalyticsEventManager.SharedInstance().BoosterSources(SpinThroughSource, boosterData);
					break;
				case SpinRewards.eGiftBoxCombo:
                    List<object> giftItemslist = new List<object>();
                    giftItemslist = RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinWheelComboItems) as List<object>;
				    // Same as the jackpot case: analytics sees 1, and getItemsForGiftBoxCombo
				    // credits the chosen combo.
				    itemCount = 1;
                    getItemsForGiftBoxCombo(giftItemslist);
                          if (m_shoulCallPrepointerCheck && m_isFromRobinhoodChurnGift)
                    {
						PlayerPrefs.SetInt("jackpot_recieved_churn", 0);
						PlayerPrefs.SetInt("giftbox_recieved_churn", 1);
                    }
					break;
                // Magic bowl rewards are credited to the magic wand booster count.
                case SpinRewards.eMagicBowl:
					var inGameMagicWand = RYUserConfigManager.SharedInstance()
										   .GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
					RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand,
					                                                               inGameMagicWand + itemCount);

                    boosterData.Add(VirtualPurchaseItems.eMagicWand, itemCount);

                    if (isVideoWatched)
                    {
                        SpinThroughSource = "Video_Spin";
                    }
                    else
                    {
                        SpinThroughSource = "free_Spin";
                    }
                    RYAnalyticsEventManager.SharedInstance().BoosterSources(SpinThroughSource, boosterData);
                    break;
                case SpinRewards.eCommonGold:
                    long diamond_balancce = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
					RYUserConfigManager.SharedInstance().
                        SetUserBalance(CurrencyType.eGoldBars, diamond_balancce + itemCount);
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(itemCount, "spin_wheel");

                    if (m_shoulCallPrepointerCheck && m_isFromRobinhoodChurnGift)
                    {
						PlayerPrefs.SetInt("jackpot_recieved_churn", 0);
						PlayerPrefs.SetInt("giftbox_recieved_churn", 0);
                    }
					break;
			}
			RYAnalyticsEventManager.SharedInstance().SpinWheelFunnelEvent(SpinWheelFunnelTap.eClaimTap, m_SpinWheelFunnelType);
			RYAnalyticsEventManager.SharedInstance().SpinWheelreward(Rewards,itemCount,m_isFromRobinhoodChurnGift);
			// The churn flag is cleared after analytics, so it marks only this one reward.
			m_isFromRobinhoodChurnGift = false;
        }

		/// <summary>
		/// Shows the prize. The finish effect fades in and spins endlessly, the subscription spin
		/// badge shrinks away, and the prize sprite grows fourfold (2.5 for eCommonGold) over two
		/// seconds while flying to the wheel's center for three seconds. The catch button is then
		/// shown so the next tap dismisses it.
		/// </summary>
		private void SetAnimation(SpinRewards spinItem){

			
			// The finish effect needs a CanvasGroup component for this fade.
			mFinishEffect.GetComponent<CanvasGroup>().DOFade(1, 0.4f);
			mFinishEffect.transform.DOKill(false);
			mFinishEffect.transform.DORotate(new Vector3(0, 0, -1000), 100f, RotateMode.Fast)
					 .SetRelative().SetLoops(-1);
			mConfettiParticalSystem.Play();

			mSubcriptionSpins.transform.DOKill(false);
			mSubcriptionSpins.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo)
					.OnComplete(()=>{
						mSubcriptionSpins.SetActive(false);
					});

			mEmptyGameObject.SetActive(true);
			mEmptyGameObject.GetComponent<Image>()
					 .sprite = RYCellDisplayManager.SharedInstance()
					 .getSpriteForSpinReward(spinItem);
			mEmptyGameObject.transform.localScale = new Vector3(1, 1, 1);
			Vector3 roccketScale = Vector3.one * 4;
			
			if(spinItem == SpinRewards.eCommonGold){
				roccketScale = Vector3.one * 2.5f;
			}
			// mGiftAnimationStarted is set when the scale tween starts playing. OnBackButtonClick
			// checks it to dismiss the prize.
			mEmptyGameObject.transform.DOScale(roccketScale, 2f)
						.SetEase(Ease.OutExpo).OnPlay(() => {
						mGiftAnimationStarted = true; });

			mFreeSpinOverImage.SetActive(true);
			mFinishEffect.SetActive(true);
			mFinishParticleSystem.Play();
			mEmptyGameObject.transform.DOMove(mSpinWheelMidPoint.transform.position, 3)
						.SetEase(Ease.OutExpo).OnComplete(() =>
						{
						});
			mEmptyObjectButton.gameObject.SetActive(true);
		}

		/// <summary>
		/// Dismisses the prize once. It hides the multiplier badge and confetti, fades and stops
		/// the finish effects, re-enables exit and shrinks the prize. animator runs when the shrink
		/// completes, and isGiftAnimating blocks repeats until then.
		/// </summary>
		public void OnClickEmptyObject()
		{
			if (!isGiftAnimating)
            {

				if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null &&
					RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
					
					mSubcriptionRewards.transform.DOKill(false);
					mSubcriptionRewards.transform.DOScale(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.OutExpo)
							.OnComplete(()=>{
								mSubcriptionRewards.SetActive(false);
							});
					confittiLeft.Stop();
					confittiRight.Stop();

				}

				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                isGiftAnimating = true;
				mFinishEffect.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
                mFreeSpinOverImage.SetActive(false);
				mFinishParticleSystem.Stop();
				mFinishConfettiParticleSystem.gameObject.SetActive(false);
				mFinishConfettiParticleSystem.Stop();
				mFinishRibbonParticleSystem.Stop();
				mFinishRibbonParticleSystem.gameObject.SetActive(false);
                mExitButton.interactable = this.enabled;
                // Scaling to x and y of zero hides the image while keeping z at 1.
                mEmptyGameObject.transform.DOScale(new Vector3(0f, 0, 1f), 1f)
                           .OnComplete(animator)
                           .SetEase(Ease.OutExpo);
            }
        }

        /// <summary>
        /// Resets the screen for the next spin after the prize is dismissed. The prize image is
        /// snapped back to its start position and hidden, the start state and taps are reset, and
        /// setup is re-run so the next spin's payment mode is chosen again.
        /// </summary>
        void animator()
        {
            mEmptyObjectButton.gameObject.SetActive(false);
            mSpinButton.interactable = this.enabled;
            mExitButtonImage2.SetActive(true);
            mExitButtonImage.SetActive(false);
            mFinishEffect.SetActive(false);
            mEmptyGameObject.transform.DOMove(EmptyGameObjectPosition.transform.position, 0f);
            mEmptyGameObject.SetActive(false);
            // Clearing the flag sends the next AdsReduired call back to its ad-or-gold branch.
            PlayerPrefs.SetInt("IsAdsTrialOver", 0);
            mState = SpinWheelButtonState.eStart;
			taps = 0;
            mIsFreeSpin = false;
            
			//freeSpinMessage will be executed in InitialSpinWheelSetup up so no need to do it here
            InitialSpinWheelSetup();
            // Cleared last, after setup, so a tap during the reset is ignored.
            isGiftAnimating = false;
        }

		/// <summary>
		/// Hides the banner ad, then hands over to OnBackButtonClick, which plays its own tap
		/// sound.
		/// </summary>
		public void OnClickBackButton()
		{
            Debug.Log("zeno--RYUISpinWheel--大转盘返回");
            MyAdvertisementManager.OnHideBannerAds();
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            OnBackButtonClick();
		}

		/// <summary>
		/// Closing logic. An auto-launched popup from the level map first asks the level map to run
		/// PrePointerChecks. The dialog closes only when no stop tap is pending. If the prize
		/// animation has started, the prize is dismissed instead.
		/// </summary>
		public override void OnBackButtonClick()
		{

			//playing the sound when user presses the button
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

			if(m_shoulCallPrepointerCheck && m_isFromAutoLaunchLevelMap)
			{
				RYLevelMapScreen instanceLevelMap = null;
				// Any exception while looking up the level map leaves the instance null, and the
				// checks are then skipped.
				try{
					instanceLevelMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
				}catch{}

				if(instanceLevelMap != null){
					instanceLevelMap.PrePointerChecks();
				}
				
			}

			// The close callback data is set whether or not the dialog actually closes.
			SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE,
										AlertStatus.eNuetral, null));
			// After a stop tap, the back button leaves the dialog open. InitialSpinWheelSetup
			// clears the flag once the next spin is ready.
			if (mIstopButtonClicked != true)
			{
				mIstopButtonClicked = false;
				base.OnBackButtonClick();
			}
			if (mGiftAnimationStarted == true)
			{
				mGiftAnimationStarted = false;
				OnClickEmptyObject();
			}
		}

        /// <summary>
        /// Chooses one combo dictionary for a gift box and credits it. Tests run in order: the
        /// largest count among color bombs, swappers and smashers picks index 0, 1 or 2; energy of
        /// 3 or 4 picks index 3; 1 or 2 picks index 4; 0 picks index 5; otherwise a random index 1
        /// or 2 is used.
        /// </summary>
        private void getItemsForGiftBoxCombo(List<object> comboItems)
        {
            
            var ssm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
            var lvlCount = RYEnergyController.SharedInstance().GetCurrentEnergy();
            var ssm1_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
            var sm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);

            var goldCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
            var diamondCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

            Dictionary<string, object> inData = null;

            // Each test runs only if no earlier one was delivered. A test is delivered only when
            // isEnergyLifeFull accepts its dictionary.
            bool isDelivered = false;
            if (!isDelivered)
            {
                // The booster count has to beat the current energy, both other boosters and both
                // currency balances.
                if (ssm_count > lvlCount && ssm_count > ssm1_count && 
                      ssm_count > sm_count && ssm_count > goldCount && ssm_count > diamondCount
                      && comboItems != null && comboItems[0] != null)
                {
                    inData = comboItems[0] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }
            if (!isDelivered)
            {
                if (ssm1_count > lvlCount && ssm1_count > ssm_count &&
                    ssm1_count > sm_count && ssm1_count > goldCount && ssm1_count > diamondCount
                    && comboItems != null && comboItems.Count > 0 && comboItems[1] != null)
                {
                    inData = comboItems[1] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }
            if (!isDelivered)
            {
                if (sm_count > lvlCount && sm_count > ssm_count &&
                    sm_count > ssm_count && sm_count > goldCount && sm_count > diamondCount
                    && comboItems != null && comboItems.Count > 1 && comboItems[2] != null)
                {
                    inData = comboItems[2] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }

            if (!isDelivered)
            {
                if (lvlCount == 3 || lvlCount == 4)
                {
                    if (comboItems != null && comboItems.Count > 2 && comboItems[3] != null)
                    {
                        inData = comboItems[3] as Dictionary<string, object>;
                        if (isEnergyLifeFull(new List<string>(inData.Keys)))
                        {
                            isDelivered = true;
                        }
                    }
                }

            }
            if (!isDelivered)
            {
                if (lvlCount == 1 || lvlCount == 2)
                {
                    if (comboItems != null && comboItems.Count > 3 && comboItems[4] != null)
                    {
                        inData = comboItems[4] as Dictionary<string, object>;
                        if (isEnergyLifeFull(new List<string>(inData.Keys)))
                        {
                            isDelivered = true;
                        }
                    }
                }
            }
            if (!isDelivered)
            {
                if (lvlCount == 0 && comboItems != null && comboItems.Count > 4 && comboItems[5] != null)
                {
                    inData = comboItems[5] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }

            if (!isDelivered)
            {
                // Random.Range with int bounds excludes the upper bound, so this picks 1 or 2.
                var randomVal = UnityEngine.Random.Range(1, 3);

                if (comboItems != null && comboItems[randomVal] != null)
                {
                    inData = comboItems[randomVal] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }
            // inData holds the last dictionary that was looked at, whether or not it passed
            // isEnergyLifeFull, and that dictionary is the one credited.
            if(inData != null){
                UpdateBalance(AnaltcsSpinWheelCreditType.eGiftBox, inData);
            }
            
           
        }

        /// <summary>
        /// Credits each item of a combo and fills the icon slots. Balances and booster counts are
        /// read once before the loop and each credit writes the read value plus the item count. The
        /// icon layout is then set: two slots for a gift box, three for a jackpot, or two when a
        /// jackpot fills only two.
        /// </summary>
        private void UpdateBalance(AnaltcsSpinWheelCreditType creditType, Dictionary<string, object> inDict)
        {

            
            var ssm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
            var ssm1_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
            var ssm2_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
            var sm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);

            var goldCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
            var diamondCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

            if(inDict != null){
                //4. Analytics Monitoring
                RYAnalyticsEventManager.SharedInstance().SpinWheelComboCreditEvent(creditType,inDict);

                // Counts the icon slots used. Keys of -1 are skipped and take no slot.
                var itemIndex = 0;

                //3. Items Credit and UI 

                string source;
                if(creditType == AnaltcsSpinWheelCreditType.eJackPot){
                    source = "spin_wheel_jak_pot";
                }else{
                    source = "spin_wheel_combo";
                }

                Dictionary<VirtualPurchaseItems, int> boosterData = new Dictionary<VirtualPurchaseItems, int>();
                foreach (KeyValuePair<string, object> key in inDict)
                {
                    // Keys are item numbers stored as strings and values are counts. Both are
                    // converted with Convert.ToInt32.
                    var key1 = Convert.ToInt32(key.Key);
                    var itemCount = Convert.ToInt32(inDict[key.Key]);
                    
                    //check if subscription is active then rewards are doubled.
                    if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE 
                    && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null 
                    && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL > 1){
                        // A subscription multiplier above 1 multiplies each item. For example, 3
                        // stars with a multiplier of 2 credits 6.
                        itemCount = itemCount * RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.SPIN_REWARD_MUL;
                    }
                    if (key1 != -1)
                    {
                        mJackpotItems[itemIndex].gameObject.SetActive(true);
                        mJackpotItems[itemIndex].sprite = RYCellDisplayManager.SharedInstance()
                                                                 .getSpriteForSpinReward((SpinRewards)key1);
                        mJackpotItemsAmount[itemIndex].text = itemCount.ToString();
                        // 81 adds unlimited lives, 82 gold bars, 84 energy and 85 stars, while 86,
                        // 87, 88 and 90 add smashers, swappers, color bombs and magic wands. Any
                        // other key is shown but not credited.
                        switch (key1)
                        {
                            case 81:
                                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(itemCount, false, 0);
                                break;
                            case 82:
                                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, 
                                                                                       diamondCount + itemCount);
                                RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(itemCount, source);
                                break;
                            case 84:
                                RYEnergyController.SharedInstance().CreditEnergy(itemCount, NewInboxItemSourceEnum.eSpinWheel);
                                break;
                            case 85:
                                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, 
                                                                                       goldCount + itemCount);

                                string lvlName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
                                RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(itemCount,source,lvlName);
                                break;
                            case 86:
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, 
                                                                                       sm_count + itemCount);
                                boosterData.Add(VirtualPurchaseItems.eSmasher, itemCount);
                                break;
                            case 87:
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, 
                                                                                       ssm1_count + itemCount);
                                boosterData.Add(VirtualPurchaseItems.eSwapper, itemCount);
                                break;
                            case 88:
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, 
                                                                                       ssm_count + itemCount);
                                boosterData.Add(VirtualPurchaseItems.eColorBomb, itemCount);
                                break;
                            case 90:
                                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, 
                                                                                       ssm2_count + itemCount);
                                boosterData.Add(VirtualPurchaseItems.eMagicWand, itemCount);
                                break;
                        }
                        itemIndex = itemIndex + 1;
                    }
                }
                if(boosterData.Count > 0){

                    if(isVideoWatched){
                        SpinThroughSource = "Video_Spin";
                    } else{
                        SpinThroughSource = "free_Spin";
                    }
                RYAnalyticsEventManager.SharedInstance().BoosterSources(SpinThroughSource, boosterData);
                }
                // A slot count of exactly 2 means the jackpot filled only two icons, so the third
                // is hidden and the two-icon layout is used below.
                if (creditType == AnaltcsSpinWheelCreditType.eJackPot && itemIndex == 2){
                    mJackpotItems[itemIndex].gameObject.SetActive(false);
                    isLastItemPresentInJackpot = true;
                    itemIndex = itemIndex + 1;
                }
            }
            
            // The gift box always uses the two-icon layout and hides the third slot.
            if(creditType == AnaltcsSpinWheelCreditType.eGiftBox){
                mJackpotItems[0].transform.localPosition = new Vector3(-25f, -20f, 0f);
                mJackpotItems[1].transform.localPosition = new Vector3(25f, -20f, 0f);
                mJackpotItems[2].gameObject.SetActive(false);
            }else if(creditType == AnaltcsSpinWheelCreditType.eJackPot){
                mJackpotItems[0].transform.localPosition = new Vector3(-50f, -20f, 0f);
                mJackpotItems[1].transform.localPosition = new Vector3(0f, -20f, 0f);
                mJackpotItems[2].transform.localPosition = new Vector3(50f, -20f, 0f);
            }
            // Applies the two-icon layout to a jackpot that filled only two slots, then clears the
            // flag so the next jackpot starts with three.
            if(isLastItemPresentInJackpot && creditType == AnaltcsSpinWheelCreditType.eJackPot){
                mJackpotItems[2].gameObject.SetActive(false);
                mJackpotItems[0].transform.localPosition = new Vector3(-25f, -20f, 0f);
                mJackpotItems[1].transform.localPosition = new Vector3(25f, -20f, 0f);
                isLastItemPresentInJackpot = false;
            }
        }

        /// <summary>
        /// Rejects a combo that contains key 81, which UpdateBalance credits as unlimited lives,
        /// when lives are already unlimited or energy is full. Every other combo is accepted,
        /// including an empty one.
        /// </summary>
        private bool isEnergyLifeFull(List<string> comboKeys)
        {
            var isValueAdded = true;
            for (int i = 0; i < comboKeys.Count; i++)
            {
                if (int.Parse(comboKeys[i]) == 81)
                {
                    if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled() ||
                        RYEnergyController.SharedInstance().IsEnergyFull())
                    {
                        isValueAdded = false;
                    }
                }
            }
            return isValueAdded;
        }

        /// <summary>
        /// Chooses one jackpot combo and credits it. Its indices are shifted by one from the gift
        /// box rules: a dominant booster count picks index 1, 2 or 3. After that, energy between 1
        /// and 4, or a churning player, draws from indices 4 and 5, and energy 0 or a churning
        /// player draws from 7, 8 and 9. If nothing is delivered, index 0 is used.
        /// </summary>
        private void getItemsForJackpot(List<object> comboItems)
        {
            
            var ssm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
            var lvlCount = RYEnergyController.SharedInstance().GetCurrentEnergy();
            var ssm1_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
            var sm_count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);

            var goldCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
            var diamondCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

            Dictionary<string, object> inData = null;

            bool isDelivered = false;
            if (!isDelivered)
            {
                if (ssm_count > lvlCount && ssm_count > ssm1_count &&
                      ssm_count > sm_count && ssm_count > goldCount && ssm_count > diamondCount
                      && comboItems != null && comboItems.Count > 0 && comboItems[1] != null)
                {
                    inData = comboItems[1] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }

            }
            if (!isDelivered)
            {
                if (ssm1_count > lvlCount && ssm1_count > ssm_count &&
                    ssm1_count > sm_count && ssm1_count > goldCount && ssm1_count > diamondCount
                    && comboItems != null && comboItems.Count > 1 && comboItems[2] != null)
                {
                    inData = comboItems[2] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }
            if (!isDelivered)
            {
                if (sm_count > lvlCount && sm_count > ssm_count &&
                    sm_count > ssm_count && sm_count > goldCount && sm_count > diamondCount
                    && comboItems != null && comboItems.Count > 2 && comboItems[3] != null)
                {
                    inData = comboItems[3] as Dictionary<string, object>;
                    if (isEnergyLifeFull(new List<string>(inData.Keys)))
                    {
                        isDelivered = true;
                    }
                }
            }

            if (!isDelivered)
            {
                // && binds tighter than ||, so this reads as energy between 1 and 4, or the player
                // is churning.
                if (lvlCount < 5 && lvlCount > 0 || RYUserConfigManager.SharedInstance().GetUserChurType(true) != Almevia.ChurnType.eNonChurning)
                {
                    // Random.Range(1, 3) with int bounds returns 1 or 2 only.
                    var rand = UnityEngine.Random.Range(1, 3);
                    if (rand == 1)
                    {
                        if (comboItems != null && comboItems.Count > 3 && comboItems[4] != null)
                        {
                            inData = comboItems[4] as Dictionary<string, object>;
                            if (isEnergyLifeFull(new List<string>(inData.Keys)))
                            {
                                isDelivered = true;
                            }
                        }
                    }
                    else if (rand == 2)
                    {
                        if (comboItems != null && comboItems.Count > 4 && comboItems[5] != null)
                        {
                            inData = comboItems[5] as Dictionary<string, object>;
                            if (isEnergyLifeFull(new List<string>(inData.Keys)))
                            {
                                isDelivered = true;
                            }
                        }
                    }
                    else if (comboItems != null && comboItems.Count > 5 && comboItems[6] != null)
                    {
                        inData = comboItems[6] as Dictionary<string, object>;
                        if (isEnergyLifeFull(new List<string>(inData.Keys)))
                        {
                            isDelivered = true;
                        }
                    }
                }
            }

            if (!isDelivered)
            {
                if (lvlCount == 0 || RYUserConfigManager.SharedInstance().GetUserChurType(true) != Almevia.ChurnType.eNonChurning)
                {
                    // Random.Range(1, 4) returns 1, 2 or 3.
                    var rand = UnityEngine.Random.Range(1, 4);

                    if (rand == 1)
                    {
                        if (comboItems != null && comboItems.Count > 6 && comboItems[7] != null)
                        {
                            inData = comboItems[7] as Dictionary<string, object>;
                            if (isEnergyLifeFull(new List<string>(inData.Keys)))
                            {
                                isDelivered = true;
                            }
                        }
                    }
                    else if (rand == 2)
                    {
                        if (comboItems != null && comboItems.Count > 7 && comboItems[8] != null)
                        {
                            inData = comboItems[8] as Dictionary<string, object>;
                            if (isEnergyLifeFull(new List<string>(inData.Keys)))
                            {
                                isDelivered = true;
                            }
                        }
                    }
                    else if (rand == 3)
                    {
                        if (comboItems != null && comboItems.Count > 8 && comboItems[9] != null)
                        {
                            inData = comboItems[9] as Dictionary<string, object>;
                            if (isEnergyLifeFull(new List<string>(inData.Keys)))
                            {
                                isDelivered = true;
                            }
                        }
                    }
                    else if (comboItems != null && comboItems.Count > 9 && comboItems[10] != null)
                    {
                        inData = comboItems[10] as Dictionary<string, object>;
                        if (isEnergyLifeFull(new List<string>(inData.Keys)))
                        {
                            isDelivered = true;
                        }
                    }
                }
            }
            // Index 0 is the last resort. Its isEnergyLifeFull result is not used, so it is
            // credited even when it contains the lives key.
            if (!isDelivered && comboItems != null && comboItems[0] != null)
            {
                inData = comboItems[0] as Dictionary<string, object>;
                isEnergyLifeFull(new List<string>(inData.Keys));
            }
            if (inData != null)
            {
                UpdateBalance(AnaltcsSpinWheelCreditType.eJackPot, inData);
            }
            
        }

		/// <summary>
		/// Raised by GameEventManager when the subscription info UI opens or closes. While it is
		/// showing, all listed renderers and canvases drop to sorting order 90, so they sort
		/// beneath anything drawn above 90. When it closes, they go back to 605, 500 and 600.
		/// </summary>
		private void OnSubscriptionInfoUIEnabled(bool isShowing){

			if(isShowing){
				for(int i=0; i<mPS_ToHide_Subscription_1.Length; i++){
					mPS_ToHide_Subscription_1[i].sortingOrder = 90;
				}
				for(int i=0; i<mPS_ToHide_Subscription_2.Length; i++){
					mPS_ToHide_Subscription_2[i].sortingOrder = 90;
				}
				for(int i=0; i<mCanvas_ToHide_Subscription.Length; i++){
					mCanvas_ToHide_Subscription[i].sortingOrder = 90;
				}
			}else{
				for(int i=0; i<mPS_ToHide_Subscription_1.Length; i++){
					mPS_ToHide_Subscription_1[i].sortingOrder = 605;
				}
				for(int i=0; i<mPS_ToHide_Subscription_2.Length; i++){
					mPS_ToHide_Subscription_2[i].sortingOrder = 500;
				}
				for(int i=0; i<mCanvas_ToHide_Subscription.Length; i++){
					mCanvas_ToHide_Subscription[i].sortingOrder = 600;
				}
			}
		}
}
