/*
 * Shows the gate in front of the player's current level: it lays out one, two or three condition
 * rows with their progress, and offers an unlock that is free once every condition is met and
 * otherwise costs gold bars or stars. Opening the dialogue runs InitializeScreen, which resets the
 * lock art and then calls SetPayGateElements. That method pulls every condition list for
 * CURRENT_LEVEL from RYPayGateManager into fields, fills the rows, picks a fixed layout and sends
 * analytics. The click handlers read those same fields, so they depend on a prior fill. The
 * m_payGateUnlockClick flag is shared by the unlock, close and back paths to block input while a
 * purchase or the lock-break animation runs.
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

public class RYUIScreenPayGate : RYUserInterface
{
	/// <summary>
	/// Moved only by the locked-level layouts in SetPayGateElements; the normal layouts leave them
	/// where they are.
	/// </summary>
	[SerializeField] private RectTransform mTitlePanel = null;
	[SerializeField] private RectTransform mCloseButton = null;

	/// <summary>
	/// Scaled to zero rather than deactivated while a shop or chef screen opened from here is on
	/// top, and scaled back to one when that screen closes; its position also depends on the row
	/// count.
	/// </summary>
	[SerializeField] private RectTransform m_parentBgObj = null;

	[SerializeField] private RectTransform m_unlockButton = null;

	[SerializeField] private RectTransform m_outline = null;

	/// <summary>
	/// Per-row arrays indexed like the condition lists. The layout code touches indices 0 to 2 of
	/// this one, and the fill loop needs every per-row array to be at least as long as the
	/// condition count.
	/// </summary>
	[SerializeField] private RectTransform[] m_conditionsObject = null;

	[SerializeField] private UnityEngine.UI.Image[] m_conditionsDoneImage = null;
	[SerializeField] private Animator[] m_conditionAnimator = null;

	[SerializeField] private TextMeshProUGUI[] m_conditionsStrings = null;
	[SerializeField] private TextMeshProUGUI[] m_conditionsNumbersStrings = null;

	[SerializeField] private TextMeshProUGUI m_costCurrency = null;

	[SerializeField] private UnityEngine.UI.Image m_costTypeImage = null;

	/// <summary>
	/// Row icon: the tick for a met condition, the other sprite for an unmet one, whose row
	/// animator is also left running.
	/// </summary>
	[SerializeField] private Sprite m_tickMark = null;
	[SerializeField] private Sprite m_gotoImage = null;

	/// <summary>
	/// Exactly one of these is active: the free text when all conditions are met, the buy text with
	/// a price otherwise.
	/// </summary>
	[SerializeField] private GameObject m_buyTextObj = null;
	[SerializeField] private GameObject m_freeTextObj = null;

	[SerializeField] private RectTransform m_bgPanel = null;

	[SerializeField] private TextMeshProUGUI m_topCurencyCount = null;
	[SerializeField] private UnityEngine.UI.Image m_topCurencyImage = null;

	/// <summary>
	/// Per-row icon groups; the fill loop activates the one that matches the row's condition type
	/// and hides the rest.
	/// </summary>
	[SerializeField] private GameObject[] m_chefHatUnlock = null;
	[SerializeField] private GameObject[] m_chefHatUpgrade = null;
	[SerializeField] private RYBoxSpineUI[] ryChefBoxSpineUI = null;
	[SerializeField] private GameObject[] m_specificChefUpgrade = null;
	[SerializeField] private Animator m_buttonAnimator = null;

	[SerializeField] private UnityEngine.UI.Image m_pagateMainImage = null;

	/// <summary>
	/// Reset to m_lockInitPos at full size on each opening, and tweened toward m_lockDestPos at
	/// double size when the gate is unlocked.
	/// </summary>
	[SerializeField] private RYLockSpine m_lockSpine = null;
	[SerializeField] private ParticleSystem m_lockBreakParticleSystem = null;
	[SerializeField] private Transform m_lockInitPos = null;
	[SerializeField] private Transform m_lockDestPos = null;

    //Localization_Text
    [Header("Localization_Text")]
    [SerializeField] private TextMeshProUGUI m_titleText = null;
    [SerializeField] private TextMeshProUGUI m_titleText1 = null;
    [SerializeField] private TextMeshProUGUI m_alertText = null;
    [SerializeField] private TextMeshProUGUI m_orText = null;
    [SerializeField] private TextMeshProUGUI m_unlockText = null;
    [SerializeField] private TextMeshProUGUI m_bypassText = null;

    /// <summary>
    /// True only when the all-met check in SetPayGateElements passes; it picks the free or paid
    /// path in OnClickUnlockNowButton.
    /// </summary>
    private bool m_isFreeToUnlock = false;
	/// <summary>
	/// Row indices of unmet conditions of each type, cleared and rebuilt on every fill; the upgrade
	/// list is passed to the chef description screen.
	/// </summary>
	private List<int> m_unlockChefBoxData = new List<int>();
	private List<int> m_upgradeChefData = new List<int>();
	/// <summary>
	/// Set while an unlock or close is in progress so further taps are ignored; cleared when funds
	/// are short, when the lock fade ends, and on each new opening.
	/// </summary>
	private bool m_payGateUnlockClick = false;

	/// <summary>
	/// Parallel lists, each indexed by row, replaced on every fill so they reflect progress made on
	/// another screen.
	/// </summary>
	private List<string> conditionStrings;
	private List<bool> conditionStatus;
	private List<RYPayGateManager.PayGateConditionType> conditionTypes;
	private List<int> conditionCompleteCount;
	private List<int> conditionLimits;
	private List<int> conditionSubType;

	/// <summary>
	/// Currency of this gate's price; it also selects which balance is shown, charged and which
	/// shop is opened.
	/// </summary>
	private CurrencyType m_curencyType;
	/// <summary>
	/// Set by UpdateDetails; when true the layout hides the unlock button and the "or" text.
	/// </summary>
	private bool m_isFromLockedLevel;

	private void OnEnable()
	{
		// Removing before adding keeps a single subscription even if the handler was still
		// attached.
		GameEventManager.Instance.UpdateStarsCurrency -= UpdateTopCurrency;
		GameEventManager.Instance.UpdateStarsCurrency += UpdateTopCurrency;
	}


	private void OnDisable()
	{
		GameEventManager.Instance.UpdateStarsCurrency -= UpdateTopCurrency;
	}
	/// <summary>
	/// The "n0" format adds group separators and drops decimals, so 1234567 shows as 1,234,567
	/// under an English culture.
	/// </summary>
	private void UpdateTopCurrency(Int64 curencyCount)
	{
		if (m_topCurencyCount != null)
		{
			m_topCurencyCount.text = curencyCount.ToString("n0");
		}
	}
	/// <summary>
	/// Runs once per opening, before the rows are filled: sets localized texts, clears the input
	/// guard and puts the lock art back in its idle, locked pose.
	/// </summary>
	private void InitializeScreen()
	{
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("paygate");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("paygate");
        m_alertText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals_to_complete");
        m_orText.text = RYLocalizationManager.SharedInstance().getLocalizedString("or");
        m_unlockText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlock");
        m_bypassText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlock");

        m_payGateUnlockClick = false;
		// Toggling the object off and on runs its components' disable and enable callbacks again
		// before the lock is reconfigured.
		m_lockSpine.gameObject.SetActive(false);
		m_lockSpine.gameObject.SetActive(true);
		m_lockSpine.AssignSocialLoginUIProperties();
		m_lockSpine.PlayLockAnimation("lock", true,null);
		// Undo the break tween, which moved the lock toward m_lockDestPos and scaled it to 2.
		m_lockSpine.transform.localPosition = m_lockInitPos.localPosition;
		m_lockSpine.transform.localScale = Vector3.one;

		SetSpite();
		SetPayGateElements();
	}

	void SetSpite()
	{
		// Loads the same sprite from a Resources path on every opening.
		m_pagateMainImage.sprite = Resources.Load<Sprite>("Sprites/chr_01");
	}

	private void HideBGParent()
	{
		m_parentBgObj.localScale = Vector3.zero;
	}
	private void ShowBGParent()
	{
		m_parentBgObj.localScale = Vector3.one;
	}
	/// <summary>
	/// Refills rows, layout, price and analytics from current data; it is called on opening and
	/// again whenever a screen opened from here closes.
	/// </summary>
	private void SetPayGateElements()
	{
		// All lists are fetched for the same CURRENT_LEVEL and read in parallel by index; the
		// count of strings drives every row loop below.
		conditionStrings = RYPayGateManager.SharedInstance().getTotalContiditionsString(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		conditionStatus = RYPayGateManager.SharedInstance().conditionsStatus( RYGamePlayer.SharedInstance().CURRENT_LEVEL );
		conditionTypes = RYPayGateManager.SharedInstance().getTotalPaygateCondtionTypes( RYGamePlayer.SharedInstance().CURRENT_LEVEL );
		conditionCompleteCount = RYPayGateManager.SharedInstance().getConditionsCompleteCount( RYGamePlayer.SharedInstance().CURRENT_LEVEL );
		conditionLimits = RYPayGateManager.SharedInstance().getConditionsLimit( RYGamePlayer.SharedInstance().CURRENT_LEVEL );
		conditionSubType = (RYPayGateManager.SharedInstance().getTotalPaygateCondtionSubTypes(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		m_curencyType = RYPayGateManager.SharedInstance().currencyTypeOfPayGate(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		UpdateTopCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(m_curencyType));
		int stringCount = conditionStrings.Count;

		m_isFreeToUnlock = false;

		m_unlockChefBoxData.Clear();
		m_upgradeChefData.Clear();
		// Disabled here so the button only animates if the all-met check below succeeds and calls
		// BtnAnim.
		m_buttonAnimator.enabled = false;

		for (int i = 0; i < stringCount; i++)
		{
			m_conditionsDoneImage[i].sprite = conditionStatus[i] ? m_tickMark : m_gotoImage;
			// The row's animator runs only while its condition is unmet.
			m_conditionAnimator[i].enabled = !conditionStatus[i];

			m_conditionsStrings[i].text = conditionStrings[i];
			string number;
			// Example: 5 of 5 shows "5" in green then "/5"; 3 of 5 shows "3" in red then "/5", and
			// the row index is recorded if it is a chef-box or upgrade condition.
			if (conditionCompleteCount[i] >= conditionLimits[i])
			{
				number=string.Format("<color=#00ff00ff>{0}</color>/{1}", conditionCompleteCount[i], conditionLimits[i]);
			}
			else
			{
				number=string.Format("<color=#ff0000ff>{0}</color>/{1}", conditionCompleteCount[i], conditionLimits[i]);
				if (conditionTypes[i] == RYPayGateManager.PayGateConditionType.eUnlockChefBoxes)
				{
					m_unlockChefBoxData.Add(i);
				}
				else if ( conditionTypes[i] == RYPayGateManager.PayGateConditionType.eUpgradeCharacters )
				{
					m_upgradeChefData.Add(i);
				}
			}
			m_conditionsNumbersStrings[i].text = number;

			// Only one of the four icon groups stays active per row; any other condition type
			// leaves the groups as they were.
			switch (conditionTypes[i])
			{
				case RYPayGateManager.PayGateConditionType.eUnlockCharacters:
					m_chefHatUnlock[i].SetActive(true);
					m_chefHatUpgrade[i].SetActive(false);
					ryChefBoxSpineUI[i].gameObject.SetActive(false);
					m_specificChefUpgrade[i].gameObject.SetActive(false);
					break;

				case RYPayGateManager.PayGateConditionType.eUnlockChefBoxes:
					{
						m_chefHatUnlock[i].SetActive(false);
						m_chefHatUpgrade[i].SetActive(false);
						ryChefBoxSpineUI[i].gameObject.SetActive(true);
						// The condition's subtype is cast to ChefBoxes to choose which box is
						// drawn in its closed idle pose.
						ryChefBoxSpineUI[i].AssignBoxProperties((ChefBoxes)conditionSubType[i]);
						ryChefBoxSpineUI[i].PlayBoxAnimation(ChefBoxesAnimation.eBoxCloseIdle, true, null, 1.0f);
						m_specificChefUpgrade[i].gameObject.SetActive(false);
						break;
					}
				case RYPayGateManager.PayGateConditionType.eUpgradeCharacters:
					m_chefHatUnlock[i].SetActive(false);
					m_chefHatUpgrade[i].SetActive(true);
					ryChefBoxSpineUI[i].gameObject.SetActive(false);
					m_specificChefUpgrade[i].gameObject.SetActive(false);
					break;
				case RYPayGateManager.PayGateConditionType.eUpgradeSpecificChef:
					m_chefHatUnlock[i].SetActive(false);
					m_chefHatUpgrade[i].SetActive(false);
					ryChefBoxSpineUI[i].gameObject.SetActive(false);
					m_specificChefUpgrade[i].gameObject.SetActive(true);
					// The chef sprite is looked up through GetUpgradeChefID with the row index.
					m_specificChefUpgrade[i].GetComponent<Image>().sprite = RYCellDisplayManager.SharedInstance().getChefDiscoverSprite(RYPayGateManager.SharedInstance().GetUpgradeChefID(i));
					break;
				default:
					break;
			}
		}

		


		// Fixed layouts for one, two or three rows; each extra row moves the "or" text and the
		// unlock button down by about 177 and grows the outline by about 177. Any other count,
		// zero included, takes the three-row layout.
		if (stringCount == 1)
		{
			m_parentBgObj.transform.localPosition = new Vector3(0, -300, 0);
			m_conditionsObject[0].gameObject.SetActive(true);
			m_conditionsObject[1].gameObject.SetActive(false);
			m_conditionsObject[2].gameObject.SetActive(false);
			Vector3 pos;
			pos = m_orText.transform.localPosition;
			pos.y = -133;
			m_orText.transform.localPosition = pos;

			pos = m_unlockButton.localPosition;
			pos.y = -244;
			m_unlockButton.localPosition = pos;

			pos = m_outline.localPosition;
			pos.y = 32;
			m_outline.localPosition = pos;
			m_outline.sizeDelta = new Vector2(894, 260);

			pos = m_bgPanel.localPosition;
			pos.y = 191;
			m_bgPanel.localPosition = pos;
			m_bgPanel.sizeDelta = new Vector2(1000, 1238);
		}
		else if (stringCount == 2)
		{
			m_parentBgObj.transform.localPosition = new Vector3(0, -200, 0);
			m_conditionsObject[0].gameObject.SetActive(true);
			m_conditionsObject[1].gameObject.SetActive(true);
			m_conditionsObject[2].gameObject.SetActive(false);
			Vector3 pos;
			pos = m_orText.transform.localPosition;
			pos.y = -310;
			m_orText.transform.localPosition = pos;

			pos = m_unlockButton.localPosition;
			pos.y = -421;
			m_unlockButton.localPosition = pos;

			pos = m_outline.localPosition;
			pos.y = -56;
			m_outline.localPosition = pos;
			m_outline.sizeDelta = new Vector2(894, 439);

			pos = m_bgPanel.localPosition;
			pos.y = 106;
			m_bgPanel.localPosition = pos;
			m_bgPanel.sizeDelta = new Vector2(1000, 1409);
		}
		else
		{
			m_parentBgObj.transform.localPosition = new Vector3(0, -85, 0);
			m_conditionsObject[0].gameObject.SetActive(true);
			m_conditionsObject[1].gameObject.SetActive(true);
			m_conditionsObject[2].gameObject.SetActive(true);
			Vector3 pos;
			pos = m_orText.transform.localPosition;
			pos.y = -488;
			m_orText.transform.localPosition = pos;

			pos = m_unlockButton.localPosition;
			pos.y = -599;
			m_unlockButton.localPosition = pos;

			pos = m_outline.localPosition;
			pos.y = -144;
			m_outline.localPosition = pos;
			m_outline.sizeDelta = new Vector2(894, 616);

			pos = m_bgPanel.localPosition;
			pos.y = 15 ;
			m_bgPanel.localPosition = pos;
			m_bgPanel.sizeDelta = new Vector2(1000, 1584);
		}
		

		// set the unlock price!
		bool hasAllConditionsMet = true;
		// An empty status list leaves the flag true, so a gate with no conditions is shown as
		// free.
		for (int i = 0; i < conditionStatus.Count; i++)
		{
			if (!conditionStatus[i])
			{
				hasAllConditionsMet = false;
				break;
			}
		}

		// Gold bars map to the gold-bar sprite; every other currency type uses the stars sprite.
		RewardTypes rewardType = (m_curencyType == CurrencyType.eGoldBars) ? RewardTypes.eGoldBars : RewardTypes.eStars;
		m_topCurencyImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(rewardType);
		if (hasAllConditionsMet)
		{
			// When free, the "or" text and price are hidden and the free label is shown instead.
			m_orText.gameObject.SetActive(false);
			m_buyTextObj.gameObject.SetActive(false);
			m_freeTextObj.gameObject.SetActive(true);

			m_isFreeToUnlock = true;
			BtnAnim();
		}
		else
		{
			m_orText.gameObject.SetActive(true);
			m_buyTextObj.gameObject.SetActive(true);
			m_freeTextObj.gameObject.SetActive(false);

			m_isFreeToUnlock = false;

			// The price is read again from RYPayGateManager; OnClickUnlockNowButton reads it once
			// more at click time.
			m_costCurrency.text = RYPayGateManager.SharedInstance().currencyCountToUnlock( RYGamePlayer.SharedInstance().CURRENT_LEVEL ).ToString();
			m_costTypeImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(rewardType);
		}

		// The locked-level layout overrides the positions and sizes just set, as no unlock option
		// is shown.
		if ( m_isFromLockedLevel )
		{
			m_unlockButton.gameObject.SetActive( false );
			m_orText.gameObject.SetActive(false);
			if (stringCount == 1)
			{
				m_outline.sizeDelta = new Vector2(894, 302);
				m_outline.transform.localPosition = new Vector3(0, -76, 0);
				m_bgPanel.sizeDelta = new Vector2(1000, 1070);
				m_conditionsObject[0].transform.localPosition = new Vector3(0.09f, -104, 0);
				m_alertText.gameObject.transform.localPosition = new Vector3(0, 32.0f, 0);
				mTitlePanel.transform.localPosition = new Vector3(0, 705.0f, 0);
				m_pagateMainImage.transform.localPosition = new Vector3(-1.5f, 351, 0);
				mCloseButton.transform.localPosition = new Vector3(442, 793, 0);
            }
            else if (stringCount == 2)
            {
                m_outline.sizeDelta = new Vector2(894, 439);
                m_outline.transform.localPosition = new Vector3(0, -150, 0);
                m_bgPanel.sizeDelta = new Vector2(1000, 1314);
                m_conditionsObject[0].transform.localPosition = new Vector3(0.09f, -92, 0);
                m_conditionsObject[1].transform.localPosition = new Vector3(0.09f, -275, 0);
                m_alertText.gameObject.transform.localPosition = new Vector3(0, 26.0f, 0);
				mTitlePanel.transform.localPosition = new Vector3(0, 700.0f, 0);
				m_pagateMainImage.transform.localPosition = new Vector3(-1.5f, 351, 0);
				mCloseButton.transform.localPosition = new Vector3(442, 810, 0);
			}
            else
            {
                m_outline.transform.localPosition = new Vector3(0, -236, 0);
                m_conditionsObject[0].gameObject.transform.localPosition = new Vector3(0.099f, -82, 0);
                m_conditionsObject[1].gameObject.transform.localPosition = new Vector3(0, -259, 0);
                m_conditionsObject[2].gameObject.transform.localPosition = new Vector3(0, -436, 0);
                m_alertText.gameObject.transform.localPosition = new Vector3(0, 35.0f, 0);
				mTitlePanel.transform.localPosition = new Vector3(0, 693.0f, 0);
				m_pagateMainImage.transform.localPosition = new Vector3(-1.5f, 326, 0);
				mCloseButton.transform.localPosition = new Vector3(442, 794, 0);
				m_bgPanel.sizeDelta = new Vector2(1000, 1481);
				m_outline.sizeDelta = new Vector2(894, 616);
			}
        }
		else
        {
			// The screen is reused, so the button is turned back on for a normal opening.
			m_unlockButton.gameObject.SetActive(true);
        }
        //AnalyticsEvents
        Dictionary<string, bool> chefsConditionsForCompletedAtUnlockGate = new Dictionary<string, bool>();
        bool isConditionMeet = false;
        // Analytics judge each condition by count against limit, not by conditionStatus. Chef-box
        // rows add no key, so a gate with only chef-box conditions sends no event.
        for (int i = 0; i < conditionTypes.Count; i++)
        {
            isConditionMeet = conditionCompleteCount[i] >= conditionLimits[i] ? true : false;

            switch (conditionTypes[i])
            {
                case RYPayGateManager.PayGateConditionType.eUnlockCharacters:
                    chefsConditionsForCompletedAtUnlockGate.Add("unlock_chef", isConditionMeet);
                    break;

                case RYPayGateManager.PayGateConditionType.eUpgradeCharacters:
                    chefsConditionsForCompletedAtUnlockGate.Add("upgrade_normal_chef", isConditionMeet);
                    break;                
                case RYPayGateManager.PayGateConditionType.eUnlockChefBoxes:                    
                    break;
                case RYPayGateManager.PayGateConditionType.eUpgradeSpecificChef:
                    chefsConditionsForCompletedAtUnlockGate.Add("upgrade_special_chef", isConditionMeet);
                    break;
                default:
                    break;
            }
        }

        if (chefsConditionsForCompletedAtUnlockGate.Count > 0)
        {
            RYAnalyticsEventManager.SharedInstance().PayGateEventsConditionCheck(chefsConditionsForCompletedAtUnlockGate, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
    }

    /// <summary>
    /// Enables the unlock button's animator; SetPayGateElements calls it only when every condition
    /// is met.
    /// </summary>
    public void BtnAnim()
    {
		m_buttonAnimator.enabled = true;
	}

	/// <summary>
	/// Clearing the close callback data first means closing without unlocking reports nothing; the
	/// unlock paths set it again.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		SetPopUpCloseCallbackData(null);
		base.OnDialogueEntryAnimationStarted();
		InitializeScreen();
	}

	/// <summary>
	/// Free path: unlocks at once. Paid path: charges and unlocks if the balance covers the price,
	/// otherwise opens the shop. Both unlock paths store success data for the close callback and
	/// start the lock-break animation, which closes the screen when it ends.
	/// </summary>
	public void OnClickUnlockNowButton()
    {
        if (!m_payGateUnlockClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

            m_payGateUnlockClick = true;
            if (m_isFreeToUnlock)
            {
                // Unlocking here happens before the animation, so the gate is already open if the
                // screen is left early.
                RYPayGateManager.SharedInstance().unlockPayGate(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                Dictionary<string, object> dataFromLocked = new Dictionary<string, object>();
                dataFromLocked["sucessfulUnlock"] = 1;
                UserInterfaceCommunicationData sendData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, dataFromLocked);
                SetPopUpCloseCallbackData(sendData);
                RYAnalyticsEventManager.SharedInstance().PayGateEventsUnlock(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                StartLockBreakAnimaton();
            }
            else
            {
                // Example: balance 120 and price 100 sets the balance to 20 and unlocks; balance
                // 80 falls through to the shop.
                Int64 curencyToUnlock = RYPayGateManager.SharedInstance().currencyCountToUnlock(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                Int64 currencyBalance = RYUserConfigManager.SharedInstance().GetUserBalance(m_curencyType);
                if (currencyBalance >= curencyToUnlock)
                {
                    RYUserConfigManager.SharedInstance().SetUserBalance(m_curencyType, currencyBalance - curencyToUnlock);
                    RYPayGateManager.SharedInstance().unlockPayGate(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                    Dictionary<string, object> dataFromLocked = new Dictionary<string, object>();
                    dataFromLocked["sucessfulUnlock"] = 1;
                    UserInterfaceCommunicationData sendData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, dataFromLocked);
                    SetPopUpCloseCallbackData(sendData);

                    if (m_curencyType == CurrencyType.eGoldBars)
                    {
                        RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel((int)curencyToUnlock, "PayGate Unlock");
                    }
                    else
                    {
                        RYAnalyticsEventManager.SharedInstance().StarsSinkByLevel(curencyToUnlock, "PayGate Unlock");
                    }

                    // This path sends its unlock event one second later through a coroutine with
                    // the extra flag, while the free path sends it immediately.
                    StartCoroutine(SendDataToAnalytics());
                    StartLockBreakAnimaton();
                }
                else
                {
                    // The guard is cleared so the player can retry after buying; the background is
                    // hidden until the shop closes and OnPopUpClosed restores it.
                    m_payGateUnlockClick = false;
                    HideBGParent();
                    // PayGate is passed as the calling state for the shop screen.
                    UserInterfaceCommunicationData responseData = new UserInterfaceCommunicationData(UserInterfaceStates.PayGate, AlertStatus.eNuetral, null);
                    if (m_curencyType == CurrencyType.eGoldBars)
                    {
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, responseData);
                    }
                    else
                    {
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopStarUIScreen, responseData);
                    }

                }
            }
        }
	}

	/// <summary>
	/// Waits one second of scaled game time before sending the paid unlock event.
	/// </summary>
	IEnumerator SendDataToAnalytics()
	{
		yield return new WaitForSeconds(1);
		RYAnalyticsEventManager.SharedInstance().PayGateEventsUnlock(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true);
	}
	/// <summary>
	/// Moves the lock to m_lockDestPos while doubling its size over one second, then plays the
	/// unlock animation whose end callback fades and closes the screen.
	/// </summary>
	private void StartLockBreakAnimaton()
	{
		m_lockSpine.DOKill();
		m_lockSpine.transform.DOMove(m_lockDestPos.position, 1);
		m_lockSpine.transform.DOScale(new Vector3(2, 2, 2), 1).OnComplete(() =>
		{
			m_lockSpine.PlayLockAnimation("unlock", false,UnLockAnimCompleted);
			// Tweening this object to its current z moves nothing; it acts as a 0.7 second delay
			// before the break particles play.
			transform.DOMoveZ(transform.position.z, 0.7f).OnComplete(() =>
			{
				m_lockBreakParticleSystem.Play();
			});
		});
	}


	/// <summary>
	/// Fades the lock's skeleton graphic to zero over two seconds, then clears the guard so that
	/// OnClickCloseButtonUI passes its own check and closes the screen.
	/// </summary>
	private void UnLockAnimCompleted(bool response)
	{
		m_lockSpine.DOKill();
		m_lockSpine.GetComponent<Spine.Unity.SkeletonGraphic>().DOFade(0, 2).OnComplete(()=> {
			m_payGateUnlockClick = false;
			OnClickCloseButtonUI();
		});
	}
	
	/// <summary>
	/// Val is a row index into the condition lists filled by SetPayGateElements. Taps are ignored
	/// during an unlock, and met conditions do nothing beyond the tap sound.
	/// </summary>
	public void OnClickPaygateConditionsButton(int val)
	{
		if (!m_payGateUnlockClick)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

			RYPayGateManager.PayGateConditionType conditionType = conditionTypes[val];
			switch (conditionType)
			{
				case RYPayGateManager.PayGateConditionType.eUnlockChefBoxes:
				{
					if (!conditionStatus[val])
					{
						HideBGParent();
					}

					break;
				}
				case RYPayGateManager.PayGateConditionType.eUpgradeCharacters:
				{
					if (!conditionStatus[val])
					{
						HideBGParent();
						// Sends the indices of unmet upgrade rows collected during the last fill.
						UserInterfaceCommunicationData responseData = new UserInterfaceCommunicationData(UserInterfaceStates.PayGate, AlertStatus.eNuetral, m_upgradeChefData);
						RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, responseData);
					}

					break;
				}
				case RYPayGateManager.PayGateConditionType.eUpgradeSpecificChef:
				{
					if (!conditionStatus[val])
					{
						// This screen keeps its background visible here, and the chef ID is looked
						// up with the row index.
						Dictionary<string, System.Object> sendData = new Dictionary<string, object>();
						sendData.Add("chef", RYPayGateManager.SharedInstance().GetUpgradeChefID(val));
						UserInterfaceCommunicationData responseData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, sendData);
						RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, responseData);

					}

					break;
				}



			}
		}
	}

	/// <summary>
	/// Called when a screen opened from here closes: shows the background again and refills the
	/// rows, so new progress or balance appears without rerunning InitializeScreen.
	/// </summary>
	override public void OnPopUpClosed(UserInterfaceCommunicationData inData)
	{
		ShowBGParent();
		SetPayGateElements();
	}
	/// <summary>
	/// Setting the guard before closing ignores repeated taps and blocks the unlock and condition
	/// buttons during the close.
	/// </summary>
	public void OnClickCloseButtonUI()
	{
        if (!m_payGateUnlockClick)
        {
			m_payGateUnlockClick = true;
			CloseEndGamePannel(0);
        }
    }

	void CloseEndGamePannel(int val)
	{
		base.OnBackButtonClick();
	}

	void OnTweenComplete(int val)
	{
		base.OnBackButtonClick();
	}
	
	/// <summary>
	/// The tap sound always plays, but the screen only closes when no unlock or close is in
	/// progress.
	/// </summary>
	override public void OnBackButtonClick()
	{
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        if (!m_payGateUnlockClick)
        {			
			base.OnBackButtonClick();
        }
	}

	override public void UpdateDetails(System.Object data)
	{
		base.UpdateDetails(data);
		// Any non-null data marks the screen as opened from a locked level, which removes the
		// unlock option; the screen is reused, so each opening sets it afresh.
		m_isFromLockedLevel = data != null;
	}

}
