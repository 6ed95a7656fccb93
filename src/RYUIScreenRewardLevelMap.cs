/*
 * Reward preview dialog for level-map gift boxes and special-event stages. UpdateDetails chooses
 * the reward config: from the selected event stage, or from the gift manager using the level
 * number and gift type passed in "server_config_data". On entry, InitializeScreen reads the state
 * UpdateDetails left behind to set sprites, texts, spine animations and a looping glow rotation.
 * It then calls SetUpElements, which turns the config into at most three visible reward slots.
 * Update refreshes the countdown for timed gifts, and OK or back closes the dialog, while the exit
 * animation kills the glow tween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using TMPro;

public class RYUIScreenRewardLevelMap : RYUserInterface
{
	/// <summary>
	/// One inspector-assigned booster slot: its root object, count badge, icon and count label.
	/// </summary>
	[Serializable]
	public struct RewardItemLevelMap
	{
		public GameObject m_mainGameObject;
		public GameObject m_countBackgroundImage;
		public Image m_rewardImage;
		public TextMeshProUGUI m_creditCount;
	}
	/// <summary>
	/// Pairs a booster type with its count. SetUpElements appends one for every booster with a
	/// positive count.
	/// </summary>
	private struct ItemToCredit
	{
		public VirtualPurchaseItems m_boosterType;
		public int m_boosterCount;
		public ItemToCredit(VirtualPurchaseItems boosterType, int boosterCount)
		{
			this.m_boosterType = boosterType;
			this.m_boosterCount = boosterCount;
		}
	}

	/// <summary>
	/// SetUpElements writes only indices 0 to 2, so at least three entries are needed once three
	/// boosters are configured.
	/// </summary>
	[SerializeField] RewardItemLevelMap[] m_rewardObjectsArray;
	[SerializeField] GameObject m_LivesObject;
	[SerializeField] TextMeshProUGUI m_livesCount;

	[SerializeField] GameObject m_unlimitedLivesObject;
	[SerializeField] TextMeshProUGUI m_unlimitedLivesDurationText;
	
	[SerializeField] TextMeshProUGUI m_timerText;

	[SerializeField] GameObject m_starsCreditObject;
	[SerializeField] TextMeshProUGUI m_starsCreditCount;

	[SerializeField] GameObject m_goldCreditObject;
	[SerializeField] TextMeshProUGUI m_goldCreditCount;
	[SerializeField] RYSpineLevelMapGiftBoxUI m_spineGiftBox;
	[SerializeField] RYSpineParticleSystem m_particleSystemSpine;
	[SerializeField] Transform m_glowImage;
	[SerializeField] Image m_titlePanelImage;
	[SerializeField] Image m_BGPanelImage;

	[SerializeField] Image mEventGiftImage;
	[SerializeField] Image mItemPanel;

	[Header("Localization_Text")]
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_titleText1;
	[SerializeField] private TextMeshProUGUI m_descriptionText;
	[SerializeField] private TextMeshProUGUI m_youwillGetText;
	[SerializeField] private TextMeshProUGUI m_ok;
	[SerializeField] private TextMeshProUGUI m_timeRemaining;
	[SerializeField] private TextMeshProUGUI m_unlimited;

	/// <summary>
	/// Objects to show, in display order. DisplayElements positions them by index.
	/// </summary>
	private List<GameObject> m_activeItems = new List<GameObject>();
	private List<ItemToCredit> m_boosterToCredit = new List<ItemToCredit>();
	private bool m_unlimitedLivesAvailable = false;
	private int m_movesQuantity = 0;
	private bool m_canShowTime = false;
	/// <summary>
	/// Optional keys are "boosters", "unlimited_gameplay_min", "heart", "stars" and "gold". If
	/// UpdateDetails takes neither branch, the previous config stays in place.
	/// </summary>
	private Dictionary<string, object> rewardConfig;
	private bool m_isFromAutoLaunch = false;
	private GiftType giftType;
	private int m_levelNo;
	/// <summary>
	/// Resets the gift type and auto-launch flag, then loads the reward config. Special-event
	/// screens ignore data entirely.
	/// </summary>
	public override void UpdateDetails(object data)
	{
		giftType = GiftType.eNormalGift;
		m_isFromAutoLaunch = false;
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			Dictionary<string, object> stageDetail = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX] as Dictionary<string, object>;
			rewardConfig = stageDetail["rewards"] as Dictionary<string, object>;
			m_timerText.gameObject.SetActive(false);
			m_canShowTime = false;
		}
		else if (data != null)
		{
			Dictionary<string, object> dataDic = data as Dictionary<string, object>;

			if (dataDic.ContainsKey("server_config_data"))
			{
				// The value must be a string-to-GiftType dictionary. The key "auto_open" marks an
				// automatic launch, and every other key is parsed as a level number, with the last
				// such key winning. A non-numeric key makes Convert.ToInt32 throw.
				Dictionary<string, GiftType> levelsArray = dataDic["server_config_data"] as Dictionary<string, GiftType>;
				foreach (KeyValuePair<string, GiftType> tempData in levelsArray)
				{
					if(tempData.Key == "auto_open"){
						m_isFromAutoLaunch = true;
					}
					else{
						m_levelNo = Convert.ToInt32(tempData.Key);
						giftType = tempData.Value;
					}
				}
				// A gift type whose underlying value is 0 hides the timer and stops Update from
				// refreshing it. Any other value shows the timer.
				if((int)giftType == 0){
					m_timerText.gameObject.SetActive(false);
					m_canShowTime = false;
				}else{
					m_timerText.gameObject.SetActive(true);
					m_canShowTime = true;
				}
				rewardConfig = RYGiftManager.SharedInstance().getGiftBoxContents(giftType, m_levelNo);
				
				AnalyticsEvents(m_levelNo, giftType);
			}
		}
	}

	/// <summary>
	/// Rewrites the countdown every frame while a timed gift is shown.
	/// </summary>
	private void Update()
	{
		if(m_canShowTime){
			m_timerText.text = UpdateTimerForTimedGift();
		}
	}
	private string UpdateTimerForTimedGift(){
		return RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER);
	}
	public override void OnDialogueEntryAnimationStarted()
	{
		// Tutorials are closed first, and the screen is built before the base entry logic runs.
		RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
		InitializeScreen();
		base.OnDialogueEntryAnimationStarted();
	}
	
	private void InitializeScreen()
	{
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

		m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
		m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);
		mItemPanel.sprite = RYCellDisplayManager.SharedInstance().GetDescriptionPanelSprite();

		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("rewards");
			m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("rewards");
			m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("halloween_event_rewards_desc");
			m_spineGiftBox.gameObject.SetActive(false);
			mEventGiftImage.gameObject.SetActive(true);
		}
		else
		{ 
			m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("rewards");
			m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("rewards");
			if(m_isFromAutoLaunch){
				// m_levelNo is inserted at the localized string's {0} placeholder.
				m_descriptionText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("reward_levelmap_desc_level"), m_levelNo);
			}else{
				m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("reward_levelmap_desc");
			}
   
			mEventGiftImage.gameObject.SetActive(false);
			
			// Turning the object off and on makes Unity run its OnDisable and OnEnable again
			// before the properties are reassigned.
			m_spineGiftBox.gameObject.SetActive(false);
			m_spineGiftBox.gameObject.SetActive(true);
			m_spineGiftBox.AssignGiftLevelMapProperties();
			// Uses the same 0 test as the timer, so the timer skin always matches the visible
			// countdown.
			if((int)giftType == 0){
				m_spineGiftBox.ChangeSkin("gift_box");
			}else{
				m_spineGiftBox.ChangeSkin("gift_box_timer");
			}
			m_spineGiftBox.PlaySpineAnimation("idle", true);
		}

		m_ok.text = RYLocalizationManager.SharedInstance().getLocalizedString("ok");
		m_youwillGetText.text = RYLocalizationManager.SharedInstance().getLocalizedString("you_will_get");
		m_timeRemaining.text = RYLocalizationManager.SharedInstance().getLocalizedString("time_remaining");
		m_unlimited.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");

		m_particleSystemSpine.gameObject.SetActive(false);
		m_particleSystemSpine.gameObject.SetActive(true);

		m_particleSystemSpine.AssignParticleSystemProperties();
		m_particleSystemSpine.PlaySpineAnimation("star_02", true);
		// Spins the glow from 0 to 360 degrees over 15 seconds, linearly and forever. The id
		// "435q" lets OnDialogueExitAnimationCompleted kill it, and each opening starts a new
		// tween.
		DOVirtual.Float(0, 360, 15, OnRotationUpdateRight).SetEase(Ease.Linear).SetLoops(-1).SetId("435q");

		SetUpElements();
	}
	public override void OnDialogueExitAnimationCompleted()
	{
		DOTween.Kill("435q");
		base.OnDialogueExitAnimationCompleted();
	}

	private void OnRotationUpdateRight(float val)
	{
		m_glowImage.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, val));
	}
	/// <summary>
	/// Clears the lists and counters and hides every reward object, so nothing from a previous
	/// opening stays visible.
	/// </summary>
	private void ResetAllGlobalVariables()
	{
		m_activeItems.Clear();
		m_boosterToCredit.Clear();
		m_unlimitedLivesAvailable = false;
		m_movesQuantity = 0;

		m_unlimitedLivesObject.SetActive(false);
		m_starsCreditObject.SetActive(false);
		m_goldCreditObject.SetActive(false);
		m_LivesObject.SetActive(false);

		for (int i = 0; i < m_rewardObjectsArray.Length; i++)
		{
			m_rewardObjectsArray[i].m_mainGameObject.SetActive(false);
		}
	}

	private void SetUpElements()
	{
		ResetAllGlobalVariables();

		if (rewardConfig != null)
		{
			if (rewardConfig.ContainsKey("boosters"))
			{
				Dictionary<string, object> boosterDict = rewardConfig["boosters"] as Dictionary<string, object>;

				if (boosterDict != null)
				{
					List<RewardItemLevelMap> itemsToDisplay = new List<RewardItemLevelMap>();
					int arrayIndex = 0;
					foreach (KeyValuePair<string, object> item in boosterDict)
					{
						// Keys are enum values written as numbers. Non-numeric keys or values make
						// the conversion throw.
						VirtualPurchaseItems boosterType = (VirtualPurchaseItems)Convert.ToInt32(item.Key);
						int count = Convert.ToInt32(item.Value);
						if (count > 0)
						{
							m_rewardObjectsArray[arrayIndex].m_rewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(boosterType);
							// The count badge appears only for counts above 1, and a single item
							// shows its icon alone.
							if (count > 1)
							{
								m_rewardObjectsArray[arrayIndex].m_countBackgroundImage.SetActive(true);
								m_rewardObjectsArray[arrayIndex].m_creditCount.text = count.ToString();
							}
							else
							{
								m_rewardObjectsArray[arrayIndex].m_countBackgroundImage.SetActive(false);
								m_rewardObjectsArray[arrayIndex].m_creditCount.text = string.Empty;
							}

							itemsToDisplay.Add(m_rewardObjectsArray[arrayIndex]);
							m_boosterToCredit.Add(new ItemToCredit(boosterType, count));
							arrayIndex++;
							// Clamping keeps arrayIndex at 2 or below. A fourth positive booster
							// reuses slot 2, overwriting its icon and count, and itemsToDisplay
							// then holds that object twice. m_boosterToCredit still receives every
							// booster.
							arrayIndex = Mathf.Clamp(arrayIndex, 0, 2);
						}
					}
					// At most three booster slots become active items.
					for (int i = 0; i < Mathf.Clamp(itemsToDisplay.Count, 0, 3); i++)
					{
						m_activeItems.Add(itemsToDisplay[i].m_mainGameObject);
					}
				}
			}
			if (rewardConfig.ContainsKey("unlimited_gameplay_min"))
			{
				int duration = Convert.ToInt32(rewardConfig["unlimited_gameplay_min"]);
				if (duration > 0)
				{
					// Each extra reward is inserted just before the current last item, so the last
					// booster stays at the end. With boosters A and B, hearts gives [A, hearts,
					// B]. Adding gold then takes B, puts gold in its place and appends B, giving
					// [A, hearts, gold, B].
					int index = m_activeItems.Count;
					if (index > 0)
					{
						GameObject tempObj = m_activeItems[index - 1];
						m_activeItems[index - 1] = m_unlimitedLivesObject;
						m_activeItems.Add(tempObj);
					}
					else
					{
						m_activeItems.Add(m_unlimitedLivesObject);
					}
					
					m_unlimitedLivesDurationText.text = RYUtilities.GetTotalTimerForTimedGift(duration);

					// Recorded only when a positive duration is actually displayed.
					RYUnlimitedLivesManager.SharedInstance().LivesOfferViewd();
				}
			}
			if (rewardConfig.ContainsKey("heart"))
			{
				int lives = Convert.ToInt32(rewardConfig["heart"]);

				if (lives > 0)
				{
					int index = m_activeItems.Count;
					if (index > 0)
					{
						GameObject tempObj = m_activeItems[index - 1];
						m_activeItems[index - 1] = m_LivesObject;
						m_activeItems.Add(tempObj);
					}
					else
					{
						m_activeItems.Add(m_LivesObject);
					}
					m_livesCount.text = lives.ToString();
				}
			}
			if (rewardConfig.ContainsKey("stars"))
			{
				int stars = Convert.ToInt32(rewardConfig["stars"]);

				if (stars > 0)
				{
					int index = m_activeItems.Count;
					if (index > 0)
					{
						GameObject tempObj = m_activeItems[index - 1];
						m_activeItems[index - 1] = m_starsCreditObject;
						m_activeItems.Add(tempObj);
					}
					else
					{
						m_activeItems.Add(m_starsCreditObject);
					}
					m_starsCreditCount.text = stars.ToString();
				}
			}
			if (rewardConfig.ContainsKey("gold"))
			{
				int gold = Convert.ToInt32(rewardConfig["gold"]);

				if (gold > 0)
				{
					int index = m_activeItems.Count;
					if (index > 0)
					{
						GameObject tempObj = m_activeItems[index - 1];
						m_activeItems[index - 1] = m_goldCreditObject;
						m_activeItems.Add(tempObj);
					}
					else
					{
						m_activeItems.Add(m_goldCreditObject);
					}
					m_goldCreditCount.text = gold.ToString();
				}
			}
			DisplayElements();
		}
	}

	/// <summary>
	/// Only the first three items are placed and activated, and the rest stay hidden from the
	/// reset. In the [A, hearts, gold, B] example, B is never shown.
	/// </summary>
	private void DisplayElements()
	{
		if (m_activeItems.Count > 0)
		{
			// One item gets x = 0, because new float[1] is zero-filled. Two items get ±128 and
			// three get -238, 0 and 238.
			float[] predefinedPos = GetPredefiendPositoion(Mathf.Clamp(m_activeItems.Count, 0, 3));

			for (int i = 0; i < predefinedPos.Length; i++)
			{
				m_activeItems[i].transform.localPosition = new Vector3(predefinedPos[i], 0, 0);
				m_activeItems[i].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Marks the first time the reward screen appears at each positive level. Level 12, for
	/// example, sets "reward_screen_at_level12" to 1.
	/// </summary>
	void AnalyticsEvents(int levelNo, GiftType giftType){
		if(levelNo > 0){
			string levelKey = "reward_screen_at_level" + levelNo;
			if(!PlayerPrefs.HasKey(levelKey)){
				PlayerPrefs.SetInt(levelKey, 1);
			}
		}
	}
	/// <summary>
	/// For auto-launched gifts, the level map's PrePointerChecks runs and the flag is cleared.
	/// Calling base.OnBackButtonClick directly avoids recursing through the override below.
	/// </summary>
	public void OnClickOk()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		if(m_isFromAutoLaunch){
			RYLevelMapScreen levelMapScreen;
			try
			{
				levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
			}
			catch
			{
				levelMapScreen = null;
			}
			if (levelMapScreen != null)
				levelMapScreen.PrePointerChecks();
			m_isFromAutoLaunch = false;
		}
		base.OnBackButtonClick();
	}

	/// <summary>
	/// Back behaves exactly like OK.
	/// </summary>
	public override void OnBackButtonClick()
	{
		OnClickOk();
	}

	/// <summary>
	/// Returns x offsets for 1 to 3 elements and null for any other count. DisplayElements only
	/// passes 1 to 3.
	/// </summary>
	private float[] GetPredefiendPositoion(int elementCount)
	{
		float[] predefinedPosition = null;
		switch (elementCount)
		{
			case 1:
				predefinedPosition = new float[1];
				break;
			case 2:
				predefinedPosition = new float[] { -128, 128 };
				break;
			case 3:
				predefinedPosition = new float[] { -238, 0, 238 };
				break;
		}
		return predefinedPosition;
	}
}
