/*
 * Runs a refer-a-friend dialog that, on entry, picks one of three layouts from the pending rewards
 * in RYReferralLinkManager: an install-reward welcome, a referral-reward congratulation, or a
 * referral prompt with animated social media icons. Both reward layouts end in the collect flow,
 * which redeems the reward, counts the shown gold total up with a tween, writes the new balance
 * and closes the dialog. The prompt layout checks connectivity, shows a spinner through
 * EnableLoading and hands off to ShareReferralLink. UpdateDetails records which screen opened the
 * dialog, so CloseUI can refresh the level map when that screen was LevelMap.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RYUIReferAFriend : RYUserInterface {

	[SerializeField]
	private GameObject mBackground;
	[SerializeField]
	private GameObject mHeader;
	[SerializeField]
	private Image mSocialMediaIcon1;
	[SerializeField]
	private Image mSocialMediaIcon2;
	[SerializeField]
	private Image mSocialMediaIcon3;
	[SerializeField]
	private GameObject m_ReferFriendDialog;
	[SerializeField]
	private TextMeshProUGUI mRewardAmountForReferingOneUser;
	[SerializeField]
	private TextMeshProUGUI mRewardAmountForReferingThreeUser;
	[SerializeField]
	private TextMeshProUGUI mReferFriendTextForOneUSer;
	[SerializeField]
	private TextMeshProUGUI mReferFriendTextThreeUser;
	[SerializeField]
	private ParticleSystem m_purchaseEffect;
	[SerializeField]
	private Button mReferFriendButton;
	[SerializeField]
	private Button mExitButton;
	[SerializeField]
	private Image mLoadingImage;
	[SerializeField]
	private GameObject mGoldIncrement;
	[SerializeField]
	private GameObject m_currencyIcon;
	[SerializeField]
	private TextMeshProUGUI mHeaderText;
	[SerializeField]
	private TextMeshProUGUI mHeaderTextShadow;
	[SerializeField]
	private TextMeshProUGUI mTotalGoldAmount;
	[SerializeField]
	private TextMeshProUGUI mReferFriendButtonText;
	[SerializeField]
	private TextMeshProUGUI mCollectRewardsButtonText;
	[SerializeField]
	private Button mCollectRewardsButton;
	[SerializeField]
	private Image mGlowImage;
	[SerializeField]
	private Image mGiftImage;
	[SerializeField]
	private Sprite mGoldImage;
	[SerializeField]
	private Sprite mBalletGirlImage;
	[SerializeField]
	private TextMeshProUGUI mReferFriendText1;
	[SerializeField]
	private TextMeshProUGUI mRewardAmount;
	[SerializeField]
	private ParticleSystem mRayEffect;
	[SerializeField]
	private RYSpineParticleSystem m_particleSystemSpine;
	/// <summary>
	/// Sprites indexed by the numbers in the trending social media lists, so every number those
	/// lists return must be a valid index here.
	/// </summary>
	[SerializeField]
	private List<Sprite> mSocialMediaImages;

	/// <summary>
	/// Screen that opened this dialog, set by UpdateDetails; CloseUI compares it with LevelMap.
	/// </summary>
	private UserInterfaceStates mSourceState;
	/// <summary>
	/// Blocks a second redeem while the collect tween runs, since both the collect button and the
	/// back button reach OnClickCollectRewardsButton; reset on every entry.
	/// </summary>
	private bool isCollectRewardButtonClicked = false;
	/// <summary>
	/// True only on the install-reward welcome layout, where back collects the reward instead of
	/// closing; the congratulation layout leaves it false.
	/// </summary>
	private bool isRewardClaimScreen = false;
	/// <summary>
	/// Recipient list for the push notification sent by TriggerPushNotification.
	/// </summary>
	private List<string> mFbIDFbName = new List<string>();

	/// <summary>
	/// Flags are reset before the layout is chosen, so state from an earlier showing does not carry
	/// over.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		isRewardClaimScreen = false;
		mReferFriendTextForOneUSer.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("reward_for_refering_one_friend");
		mReferFriendTextThreeUser.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("reward_for_refering_three_friend");

		RYLocalizationManager.SharedInstance ().SetTextMat (mHeaderText, FontMatType.eTitleMat);
        isCollectRewardButtonClicked = false;
		mCollectRewardsButton.interactable = true;
		// Shows the balance before any collect tween, which starts from the stored balance.
		mTotalGoldAmount.text = RYUserConfigManager.SharedInstance ().GetUserBalance (CurrencyType.eGoldBars).ToString();

		// Clears any spinner left from an earlier referral attempt.
		EnableLoading (false);
		base.OnDialogueEntryAnimationStarted ();
		m_particleSystemSpine.AssignParticleSystemProperties();
		m_particleSystemSpine.PlaySpineAnimation("star_01", true);

		// Install reward wins over referral reward: if both are positive, only the welcome layout
		// is shown.
		if (RYReferralLinkManager.SharedInstance ().GET_INSTALL_REWARD > 0) {
			isRewardClaimScreen = true;
			welcomeUI ();
			TriggerPushNotification();
		} else if (RYReferralLinkManager.SharedInstance ().GET_REFERRAL_REWARD > 0) {
			congratsUI ();
			// Passes current progress plus one, so each entry with a referral reward pending
			// advances the achievement by one step.
			int achievementCurCount = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eRefer_Fantastic_Chefs_To_Friends_x);
            achievementCurCount++;
            
            RYAchievementManager.SharedInstance().AchievementCheckForReferFantasticChefsToFriends(achievementCurCount);
		} else {
			referFriendUI ();
			StartIconAnimation ();
			// Online picks the icon list by stored country code; offline falls back to the user's
			// language.
			bool isNetwork = RYConfigManager.SharedInstance ().checkForOnlineSupport();
			if (isNetwork) {
				updateSocialMediaSprites ();
			} else {
				updateSocialMediaSpritesInOfflineMode();
			}
		}
	}

	/// <summary>
	/// Reads the stored canonical_identifier, keeps the text before the first '/', drops its last
	/// two characters and sends the result as the recipient of a friend-joined push. Example:
	/// "abc12/x" gives "abc12", then "abc".
	/// </summary>
	void TriggerPushNotification()
	{
		string installRefLink = string.Empty;
		// To get deepLink from PlayerPrefs.
		if (PlayerPrefs.HasKey ("canonical_identifier")) 
		{
			installRefLink = PlayerPrefs.GetString ("canonical_identifier");
		}

		if (!string.IsNullOrEmpty (installRefLink)) 
		{
			string[] list = installRefLink.Split (new char[] { '/' });
			string LinkStr = list [0];
			// A segment of exactly two characters yields an empty string, which is still sent.
			if (LinkStr.Length >= 2) 
			{
				string fbIDFbName = LinkStr.Remove (LinkStr.Length - 2);
				mFbIDFbName.Add (fbIDFbName);
				RYServerInterface.SharedInstance().SendPushNotificationMessage (MessageID.eFriendJoinedThroughReferalLink, mFbIDFbName, null, null, delegate(RYServerResponse resp) {
					// The key is removed whether the send succeeded or failed, so later entries do
					// not send again once a response has arrived.
					PlayerPrefs.DeleteKey ("canonical_identifier");
					if (resp.m_status == eResponseStatus.Success) {
						RYUtilities.LogText ("RYSocialItemManager: Special event LeaderBoard Sent");
					} else {
						RYUtilities.LogText ("RYSocialItemManager: Special event Set LeaderBoard failed");
					}
				});
			}
		}
	}

	/// <summary>
	/// Maps the stored country code to a config list; a missing key or an unlisted code falls back
	/// to the generic list.
	/// </summary>
	public void updateSocialMediaSprites(){
		List<object> socialMedias = new List<object>();
		if (PlayerPrefs.HasKey ("country_code_for_common_data")) {
			string countryCode = PlayerPrefs.GetString ("country_code_for_common_data");
			switch (countryCode) {
			case "US":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfUSA();
				break;
			case "UK":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfUK();
				break;
			case "KR":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfKorea();
				break;
			case "JP":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfJapan();
				break;
			case "DE":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfGermany();
				break;
			case "CN":
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfChina();
				break;
			default:
				socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMedias();
				break;
			}
		} else {
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMedias();
		}
		// With two or fewer entries, 1, 2 and 3 are appended after the existing ones, so three
		// indexes always exist. Example: [4] becomes [4,1,2,3] and the icons show sprites 4, 1 and
		// 2; an empty list shows 1, 2 and 3.
		if(socialMedias.Count <= 2){
			socialMedias.Add( 1);
			socialMedias.Add( 2);
			socialMedias.Add( 3);
		}
		// Convert.ToInt32 accepts whatever boxed numeric type the config list holds.
		mSocialMediaIcon1.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[0])];
		mSocialMediaIcon2.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[1])];
		mSocialMediaIcon3.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[2])];
	}

	/// <summary>
	/// Same selection as updateSocialMediaSprites, keyed by language; English uses the USA list,
	/// and no language maps to the UK list.
	/// </summary>
	public void updateSocialMediaSpritesInOfflineMode(){

		List<object> socialMedias = new List<object>();
		Languages userLanguage = RYUtilities.GetUserLanguage ();
		switch (userLanguage) {
		case Languages.eChinese:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfChina();
			break;
		case Languages.eJapanese:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfJapan();
			break;
		case Languages.eGerman:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfGermany();
			break;
		case Languages.eKorean:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfKorea();
			break;
		case Languages.eEnglish:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMediasOfUSA();
			break;
		default:
			socialMedias = RYConfigManager.SharedInstance().getTrendingSocailMedias();
			break;
		}
		if(socialMedias.Count <= 2){
			socialMedias.Add( 1);
			socialMedias.Add( 2);
			socialMedias.Add( 3);
		}
		mSocialMediaIcon1.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[0])];
		mSocialMediaIcon2.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[1])];
		mSocialMediaIcon3.sprite = mSocialMediaImages[Convert.ToInt32(socialMedias[2])];
	}

	/// <summary>
	/// Fixed layout for the install-reward claim: shows the reward amount, the gold sprite and the
	/// collect button, and hides the refer button, exit button, refer dialog and icons.
	/// </summary>
	void welcomeUI(){
		mBackground.transform.localPosition = new Vector3 (0, 0, 0);
		mBackground.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (1014, 1576);
		mHeader.transform.localPosition = new Vector3 (2, 723, 0);
		mCollectRewardsButton.transform.localPosition = new Vector3 ((float)-35.7, -617, 0);

        mReferFriendText1.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_welcome_desc");
		mReferFriendText1.transform.localPosition = new Vector3 (-30, -240, 0);

        string headerText = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_header_welcome");

        mHeaderText.text = headerText;
        mHeaderTextShadow.text = headerText;

        string rewardCollectText = RYLocalizationManager.SharedInstance ().getLocalizedString ("collect");
		mCollectRewardsButtonText.text = rewardCollectText;
		mRewardAmount.text = RYReferralLinkManager.SharedInstance ().GET_INSTALL_REWARD.ToString() + "";

		mGiftImage.sprite = mGoldImage;
		mGiftImage.rectTransform.sizeDelta = new Vector2 (300, 300);
		mGiftImage.transform.localPosition = new Vector3 (-5, -28, 0);
		mRayEffect.gameObject.SetActive (false);

		mCollectRewardsButton.gameObject.SetActive (true);
		mReferFriendButton.gameObject.SetActive (false);
		mExitButton.gameObject.SetActive (false);
		mGoldIncrement.SetActive (true);
		m_ReferFriendDialog.SetActive (false);
		mSocialMediaIcon1.gameObject.SetActive (false);
		mSocialMediaIcon2.gameObject.SetActive (false);
		mSocialMediaIcon3.gameObject.SetActive (false);
	}

	/// <summary>
	/// Same layout as welcomeUI, but shows the referral reward and a body text with the
	/// referred-user count inserted.
	/// </summary>
	void congratsUI(){
		mBackground.transform.localPosition = new Vector3 (0, 0, 0);
		mBackground.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (1014, 1576);
		mHeader.transform.localPosition = new Vector3 (2, 723, 0);
		mCollectRewardsButton.transform.localPosition = new Vector3 ((float)-35.7, -617, 0);

		string congratsDesc = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_congrats_desc");
		int referralCount = RYReferralLinkManager.SharedInstance ().GetReferredUserCount ();
		// The localized text is expected to hold a {0} placeholder for the count, e.g. 3 referred
		// users fills {0} with 3.
		mReferFriendText1.text = string.Format(congratsDesc, referralCount);
		mReferFriendText1.transform.localPosition = new Vector3 (-30, -240, 0);
		mHeaderText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_header_congrats");
		mHeaderTextShadow.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_header_congrats");
		mCollectRewardsButtonText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("collect");
		mRewardAmount.text = RYReferralLinkManager.SharedInstance ().GET_REFERRAL_REWARD.ToString() + "";

		mGiftImage.sprite = mGoldImage;
		mGiftImage.rectTransform.sizeDelta = new Vector2 (300, 300);
		mGiftImage.transform.localPosition = new Vector3 (-5, -28, 0);
		mRayEffect.gameObject.SetActive (false);

		mCollectRewardsButton.gameObject.SetActive (true);
		mReferFriendButton.gameObject.SetActive (false);
		mExitButton.gameObject.SetActive (false);
		mGoldIncrement.SetActive (true);
		m_ReferFriendDialog.SetActive (false);
		mSocialMediaIcon1.gameObject.SetActive (false);
		mSocialMediaIcon2.gameObject.SetActive (false);
		mSocialMediaIcon3.gameObject.SetActive (false);
	}

	/// <summary>
	/// Prompt layout; also rerun after a successful share to refresh the texts. Background and
	/// header positions are not reset here.
	/// </summary>
	void referFriendUI(){
		mReferFriendText1.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_refer_desc");
        mHeaderText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_header_refer");
		mHeaderTextShadow.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("refer_friend_header_refer");
		mReferFriendButtonText.text = RYLocalizationManager.SharedInstance ().getLocalizedString("refer_friend_refer_button");
		mCollectRewardsButton.gameObject.SetActive (false);
		mReferFriendButton.gameObject.SetActive (true);
		mGiftImage.sprite = mBalletGirlImage;
		mGiftImage.rectTransform.sizeDelta = new Vector2 (450, 550);
		mGiftImage.transform.localPosition = new Vector3 (-12, -38, 0);
		mRewardAmount.gameObject.SetActive (false);
		mExitButton.gameObject.SetActive (true);
		mGoldIncrement.SetActive (false);
		m_ReferFriendDialog.SetActive (true);
		mRewardAmountForReferingOneUser.text = RYConfigManager.SharedInstance ().getReferFriendRewardAmount ().ToString ();
		// The three-friend reward is three times the one-friend amount, e.g. 50 shows 150.
		int rewardAmountForThreeUser = RYConfigManager.SharedInstance ().getReferFriendRewardAmount () * 3;
		mRewardAmountForReferingThreeUser.text = rewardAmountForThreeUser.ToString();
	}

	/// <summary>
	/// Kills earlier tweens first, including the endless shake loops from a previous showing, then
	/// resets each icon to zero scale at a shared start point.
	/// </summary>
	void StartIconAnimation(){
		mSocialMediaIcon1.transform.DOKill ();
		mSocialMediaIcon2.transform.DOKill ();
		mSocialMediaIcon3.transform.DOKill ();
		mSocialMediaIcon1.transform.localScale = Vector3.zero;
		mSocialMediaIcon2.transform.localScale = Vector3.zero;
		mSocialMediaIcon3.transform.localScale = Vector3.zero;
		mSocialMediaIcon1.transform.localPosition = new Vector3 (100f, 385f, 0f);
		mSocialMediaIcon2.transform.localPosition = new Vector3 (100f, 385f, 0f);
		mSocialMediaIcon3.transform.localPosition = new Vector3 (100f, 385f, 0f);
		mSocialMediaIcon1.gameObject.SetActive (true);
		mSocialMediaIcon2.gameObject.SetActive (true);
		mSocialMediaIcon3.gameObject.SetActive (true);

		// Icons fly to their slots over 0.5 s with delays of 0, 0.2 and 0.4 s, grow to full size
		// as each move starts, then shake in an endless loop of 10 s cycles.
		mSocialMediaIcon1.transform.DOLocalMove (new Vector3(261f, 517f, 0f), 0.5f).OnStart (() => {
			mSocialMediaIcon1.transform.DOScale(Vector3.one, 0.5f);
		}).OnComplete(() => {
			mSocialMediaIcon1.transform.DOShakeScale(10f, new Vector3(0.2f,0.2f,0.2f), 2, 90, true).SetLoops(-1);
		});

		mSocialMediaIcon2.transform.DOLocalMove (new Vector3(291f, 385f, 0f), 0.5f).SetDelay(0.2f).OnStart (() => {
			mSocialMediaIcon2.transform.DOScale(Vector3.one, 0.5f);
		}).OnComplete(() => {
			mSocialMediaIcon2.transform.DOShakeScale(10f, new Vector3(0.2f,0.2f,0.2f), 2, 90, true).SetLoops(-1);
		});

		mSocialMediaIcon3.transform.DOLocalMove (new Vector3(277f, 255f, 0f), 0.5f).SetDelay(0.4f).OnStart (() => {
			mSocialMediaIcon3.transform.DOScale(Vector3.one, 0.5f);
		}).OnComplete(() => {
			mSocialMediaIcon3.transform.DOShakeScale(10f, new Vector3(0.2f,0.2f,0.2f), 2, 90, true).SetLoops(-1);
		});
	}

	/// <summary>
	/// Builds the data dictionary for the shared simple dialogue: alert type plus title and
	/// description strings.
	/// </summary>
	void displayNoNetworkDialogue(){
		Dictionary<string, object> incomingData = new Dictionary<string, object>();
		incomingData["alert_type"] = SimpleAlertTypes.eNoNetwork;
		incomingData["title"] = "no_network_title";
		incomingData["desc"] = "no_network_desc";
		RYUserInterfaceManager.SharedInstance ().mSimpleDialogue.DisplaySimpleDialogue (incomingData);
	}

	/// <summary>
	/// Non-null data must be a boxed UserInterfaceStates, or the cast throws; null is treated as
	/// ReferAFriend, so CloseUI skips the level map refresh.
	/// </summary>
	public override void UpdateDetails (object data)
	{
		base.UpdateDetails (data);
		if(data != null){
			mSourceState = (UserInterfaceStates)data;
		}else{
			mSourceState = UserInterfaceStates.ReferAFriend;
		}
	}

	/// <summary>
	/// Plays the tap sound, and OnBackButtonClick plays it a second time.
	/// </summary>
	public void OnClickExitButton(){
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
		OnBackButtonClick ();

	}

	/// <summary>
	/// Spinner shows until the connectivity check finishes; once online, a 3-second timer clears it
	/// whatever the share outcome is.
	/// </summary>
	public void OnClickReferAFriendButton(){
		Debug.Log ("dev-RYUIReferAFriend-OnClickReferAFriendButton");
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
		EnableLoading (true);

		StartCoroutine (RYServerInterface.SharedInstance ().CheckForInternet (delegate(bool isNetworkAvailable) {
			if (isNetworkAvailable) {
				StartCoroutine (setLoadingDisable ());
				// The in-game plugin pause flag is held true for the whole share and cleared in
				// its callback, whether the share succeeded or not.
				RYRemyExtraDataHolderManager.SharedInstance ().IS_INGAME_PLUGIN_PAUSE = true;
				RYReferralLinkManager.SharedInstance ().ShareReferralLink (delegate(bool response) {
					RYRemyExtraDataHolderManager.SharedInstance ().IS_INGAME_PLUGIN_PAUSE = false;
					if (response) {
						EnableLoading (false);
						referFriendUI ();
					}
				});
			} else {
				// Offline shows the no-network alert, then closes through OnBackButtonClick, which
				// closes directly here because isRewardClaimScreen is false on the prompt layout.
				displayNoNetworkDialogue ();
				OnBackButtonClick ();
			}
		}));
	}

	/// <summary>
	/// Clears the spinner after 3 seconds, even if the share callback has not returned.
	/// </summary>
	IEnumerator setLoadingDisable(){
		yield return new WaitForSeconds (3);
		EnableLoading (false);
	}

	/// <summary>
	/// The button is disabled at once, and the flag stops a repeated call (for example from back)
	/// from redeeming twice.
	/// </summary>
	public void OnClickCollectRewardsButton(){
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
        mCollectRewardsButton.interactable = false;
        if (!isCollectRewardButtonClicked) {
            // Balance is read before RedeemReward; the final write uses this reading plus the
            // amount.
            long goldCurrentCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
			int amount = 0;
			// Same priority as on entry: install reward before referral reward. If neither is
			// positive, amount stays 0, the tween changes nothing and the dialog still closes.
			if(RYReferralLinkManager.SharedInstance ().GET_INSTALL_REWARD > 0){
				amount = RYReferralLinkManager.SharedInstance ().GET_INSTALL_REWARD;
				RYReferralLinkManager.SharedInstance ().RedeemReward (ReferralRedeemType.eFirstInstallReward);
			}else if(RYReferralLinkManager.SharedInstance ().GET_REFERRAL_REWARD > 0){
				amount = RYReferralLinkManager.SharedInstance ().GET_REFERRAL_REWARD;
				RYReferralLinkManager.SharedInstance ().RedeemReward (ReferralRedeemType.eRefferalAcceptReward);
			}
			isCollectRewardButtonClicked = true;
            // Tween target as int; Convert.ToInt32 throws if the sum exceeds int range. Example:
            // balance 120 and reward 50 count the text from 120 to 170 over 1 s, then the balance
            // is set to 170.
            int finalAmt = System.Convert.ToInt32(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + amount);
			if (m_purchaseEffect != null)
			{
				m_purchaseEffect.Play();
				
			}
			if (m_currencyIcon!=null)
			{
				m_currencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f);
				
			}
            DOTween.To(TweenGoldText, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), finalAmt, 1f).OnComplete(()=> {
                RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, goldCurrentCount + amount);
                UpdateGoldCurrency();
            });
		}
	}
    #region TWEENGOLDTEXT
    /// <summary>
    /// Truncates the tweened float so the label shows whole numbers only.
    /// </summary>
    private void TweenGoldText(float val)
    {
        int goldValue = (int)val;
        mTotalGoldAmount.text = goldValue.ToString();
    }
    #endregion
    /// <summary>
    /// Runs after the gold tween completes; closing waits for the count-up to finish.
    /// </summary>
    private void UpdateGoldCurrency()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        CloseUI();
    }
    /// <summary>
    /// On the welcome layout, back collects the reward and the dialog closes after the tween; after
    /// collecting, later presses only play the sound.
    /// </summary>
    public override void OnBackButtonClick ()
	{
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
		if (isRewardClaimScreen) {
			OnClickCollectRewardsButton ();
		} else {
			EnableLoading (false);
			CloseUI ();
		}
	}

	/// <summary>
	/// Closes through the base class, then, when opened from the level map, calls PrePointerChecks
	/// on that screen; any exception while looking it up is swallowed and the refresh is skipped.
	/// </summary>
	void CloseUI(){
		base.OnBackButtonClick ();
		if (mSourceState == UserInterfaceStates.LevelMap) {
			RYLevelMapScreen fLm = null;
			try {
				fLm = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy (UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen> ();
			} catch {
			}
			if (fLm != null) {
				fLm.PrePointerChecks ();
			}
		}
	}

	/// <summary>
	/// Swaps the refer button label for a spinning image and blocks taps while loading; does
	/// nothing unless the button and its text are assigned.
	/// </summary>
	private void EnableLoading(bool enable){
		if (mReferFriendButton != null && mReferFriendButtonText != null)
        {
			mReferFriendButton.interactable = !enable;
			mReferFriendButtonText.gameObject.SetActive (!enable);
			if (mLoadingImage != null) {
				mLoadingImage.gameObject.SetActive (enable);
				// Kills the previous rotation, so repeated calls never stack spins; enabling
				// starts an endless relative full turn each second.
				mLoadingImage.transform.DOKill ();
				if (enable) {
					mLoadingImage.transform.DORotate (new Vector3(0,0,-360), 1f).SetRelative().SetLoops(-1);
				}
			}
		}
	}

	/// <summary>
	/// On resume from background, for example after the share sheet, the spinner is cleared.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause) 
		{
			EnableLoading (false);
		}
	}

}
