/*
 * Drives the subscription screen, which shows either a purchase view with one selectable pack per
 * configured subscription entry or an info view for the subscription already running.
 * UpdateDetails and the pop-up close handler rebuild the per-pack data with InitialiseData, and
 * SetUpUITexts then fills the labels and benefit cells for the selected index. Buying goes through
 * a chain of pop-ups. The terms screen comes first when terms are not yet accepted, then the store
 * purchase, then a confirmation screen. The chef bonus screen follows when the bought pack grants
 * a chef. Two shared flags, m_autoCloseRunning and m_canClickSubButton, lock navigation and pack
 * selection while a purchase is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Almevia.UserInterface;
using DG.Tweening;
using Almevia;
using Facebook.Unity;


public class RYUIScreenSubscriptionAll : RYUserInterface {
	//#################### SERIALIZED FIELDS ################
	[SerializeField]
	private TextMeshProUGUI m_titleText;
	[SerializeField]
	private TextMeshProUGUI m_titleText1;
	[SerializeField]
	private GameObject m_loadingImage;
	[SerializeField]
	private GameObject[] m_subscriptionButtons;
	[SerializeField]
	private GameObject[] m_subOuterImage;
	[SerializeField]
	private Transform[] m_subButtonHatImages;
	[SerializeField]
	private RYSubscriptionCell m_subCellPrefab;
	[SerializeField]
	private Transform m_subscriptionCellParent;
	[SerializeField]
	private Sprite[] m_subscriptionCellSprites;
	[SerializeField]
	private Sprite[] m_hatSprites;
	[SerializeField]
	private GameObject m_subcription_Purchase_Panel;
	[SerializeField]
	private GameObject m_subcription_Info_Panel;
	[SerializeField]
	private Image m_subcription_Info_Color;
	[SerializeField]
	private Image m_hatImage;
	[SerializeField]
	private Image m_titleImage;
	[SerializeField]
	private GameObject m_free_trial_info_parent;
	[SerializeField]
	private GameObject m_leftButton;
	[SerializeField]
	private GameObject m_rightButton;
	[SerializeField]
	private RYSubscriptionSwipeControl m_subSwipeControl;
	[SerializeField]
	private TextMeshProUGUI m_purchase;
	[SerializeField]
	private TextMeshProUGUI m_pack_name_text;
	[SerializeField]
	private TextMeshProUGUI m_valid_for_text;
	[SerializeField]
	private Text m_price_text;
	[SerializeField]
	private Text m_auto_renew_text;
	[SerializeField]
	private TextMeshProUGUI m_sub_benefits_text;
	[SerializeField]
	private TextMeshProUGUI m_terms_condtn_text;
	[SerializeField]
	private TextMeshProUGUI m_terms_condtn_info_text;
	[SerializeField]
	private TextMeshProUGUI m_free_trial_info;
	[SerializeField]
	private TextMeshProUGUI m_packNameForActiveSub;
	[SerializeField]
	private TextMeshProUGUI m_TimeTextForActiveSub;
	[SerializeField]
	private TextMeshProUGUI m_continue_text;

	//#################### PRIVATE VARIABLES ################
	private List<SubscriptionInfo> m_currentSubscriptionInfo;
	/// <summary>
	/// Raw pack entries from the config manager; only its count is used here, as the number of
	/// SubscriptionInfo objects built by index.
	/// </summary>
	private List<object> subscriptionPacksList;
	/// <summary>
	/// Benefit cells by position; entry 0 is the serialized template cell itself, and later entries
	/// are clones made on demand by GetSubscriptionCellFor.
	/// </summary>
	private List<RYSubscriptionCell> m_subscriptionCell;
	/// <summary>
	/// Selected pack, used as an index into m_currentSubscriptionInfo, m_subOuterImage and
	/// m_subButtonHatImages alike.
	/// </summary>
	private int m_currentSubscriptnIndex;
	private int m_subscriptionCount;
	/// <summary>
	/// True from the start of a purchase until the resulting pop-up closes or the purchase fails;
	/// it blocks back navigation, pack switching and a second purchase.
	/// </summary>
	private bool m_autoCloseRunning;
	/// <summary>
	/// Set on a successful purchase so that closing the confirmation pop-up can go on to the chef
	/// bonus screen instead of only refreshing.
	/// </summary>
	private bool m_purchasedPack;
	/// <summary>
	/// Cleared by EnableLoading(true) so the selected index cannot change while the store callback
	/// still reads it.
	/// </summary>
	private bool m_canClickSubButton = true;

	//#################### OVERRIDEN METHODS ################
	public override void UpdateDetails (object data)
	{
		// The flags are reset before InitialiseData, which turns swiping back on only when there
		// is no active subscription.
		base.UpdateDetails (data);
		m_purchasedPack = false;
		m_canClickSubButton = true;
		m_subSwipeControl.CAN_SWIPE = false;
		InitialiseData ();
    }

    /// <summary>
    /// Resumes the purchase chain according to which pop-up just closed, then clears
    /// m_autoCloseRunning in every case, including a null argument.
    /// </summary>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
		if(inData != null)
		{
			switch(inData.mSourceState)
			{

				// Returning from the chef bonus screen ends the chain, so the screen is rebuilt to
				// show the now active subscription.
				case UserInterfaceStates.Subscription_Chef_Bonus_UI:
					InitialiseData ();
					SetUpUITexts ();
					break;
				case UserInterfaceStates.SubscriptionInfo:
					// After a purchase the chef screen is shown only when the current subscription
					// names a chef type; otherwise the screen just refreshes.
					if(m_purchasedPack)
					{
                        if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE != ChefType.eNone)
						    StartCoroutine (DisplayChef ());
						else
					    {
						    InitialiseData ();
						    SetUpUITexts ();
					        m_autoCloseRunning = false;
					    }
					    m_purchasedPack = false;
				    }
				    else
				    {
					    InitialiseData ();
					    SetUpUITexts ();
					    m_autoCloseRunning = false;
				    }
                    break;
				// The terms screen is the first step of a purchase. If the terms were accepted
				// there, the purchase is retried at once; if not, swiping is enabled again, since
				// OnClickPurchaseSubscription had switched it off.
				case UserInterfaceStates.SubscriptionTermsCondition:
					if(RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED)
						OnClickPurchaseSubscription();
					else
					    m_subSwipeControl.CAN_SWIPE = true;
					break;
			}
		}
		m_autoCloseRunning = false;
		base.OnPopUpClosed(inData);
	}

	/// <summary>
	/// Waits briefly before logging the chef unlock and opening the chef bonus screen with the chef
	/// type as an int argument.
	/// </summary>
	private IEnumerator DisplayChef()
	{
		yield return RYConstants.kPointOneSeconds;
		RYAnalyticsEventManager.SharedInstance().ChefUnlockedBySubscription(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE,
			RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.ANALYTICS_NAME);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Subscription_Chef_Bonus_UI,(int)RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE);
	}
	//#################### PRIVATE METHODS ################
	private void InitialiseData()
	{
		// Rebuilds the per-pack data from scratch on each call, so a screen reopened after a
		// purchase never keeps stale entries.
		subscriptionPacksList = RYConfigManager.SharedInstance().GetSubscriptionDetailListAll();
		m_currentSubscriptionInfo = new List<SubscriptionInfo> ();
		// An active subscription shows only the info panel, tinted by pack type with the same
		// colours SetUpSubscriptionInfoData uses for the title. The purchase list is then left
		// empty and m_subscriptionCount is not updated.
		if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
		{
			m_subSwipeControl.CAN_SWIPE = false;
			m_subcription_Purchase_Panel.SetActive(false);
			m_subcription_Info_Panel.SetActive(true);
			switch(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE)
			{
				case SubscriptionPackType.eSmallPack:
					m_subcription_Info_Color.color = new Color(0.48f,0.72f,0.43f);
					break;
				case SubscriptionPackType.eNormalPack:
					m_subcription_Info_Color.color = new Color(0.38f,0.54f,0.87f);
					break;
				case SubscriptionPackType.eLagePack:
					m_subcription_Info_Color.color = new Color(0.9f,0.21f,0.23f);
					break;
			}
		}
		else
		{
			m_subSwipeControl.CAN_SWIPE = true;
			m_subcription_Purchase_Panel.SetActive(true);
			m_subcription_Info_Panel.SetActive(false);
			if(subscriptionPacksList != null)
			{
				int count = subscriptionPacksList.Count;
				for(int i = 0; i<count ;i++)
				{
					// One SubscriptionInfo per config entry, built from its position alone; with 3
					// entries the list holds infos for indices 0, 1 and 2.
					SubscriptionInfo newSubInfo = new SubscriptionInfo(i);
					m_currentSubscriptionInfo.Add(newSubInfo);
				}
			}
			else
			{
				// A missing config list is treated as zero packs, so the count below is 0 and no
				// pack button is shown.
				subscriptionPacksList = new List<object>();
			}
			m_subscriptionCount = subscriptionPacksList.Count;
		}
	}

	#region Unity Life Cycle Methods
	private void OnEnable()
	{
		RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_UI_ACTIVE = true;
		// Removing the handler before adding it keeps a single registration however many times the
		// screen is enabled.
		GameEventManager.Instance.SubscriptionTimerFull -= SubscriptionTimerUpdate;
		GameEventManager.Instance.SubscriptionTimerFull += SubscriptionTimerUpdate;
        // Clears the timer text until the first timer event arrives.
        SubscriptionTimerUpdate(string.Empty);

    }

    /// <summary>
    /// Unhooks the timer handler so events stop writing to a disabled label.
    /// </summary>
    private void OnDisable()
	{
		RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_UI_ACTIVE = false;
		GameEventManager.Instance.SubscriptionTimerFull -= SubscriptionTimerUpdate;
	}

	private void SubscriptionTimerUpdate(string txtValue)
	{
        m_TimeTextForActiveSub.text = txtValue;
	}

	/// <summary>
	/// Runs as the screen animates in. It sets the static titles and resets the cell list to the
	/// hidden template alone, so clones from an earlier showing are no longer reused, then fills
	/// everything else through SetUpUITexts.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		HideSideButtons ();
		m_titleText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("subscription_title");
		m_titleText1.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("subscription_title");
		m_sub_benefits_text.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("sub_benefites");
		m_terms_condtn_text.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("sub_term_cndtn");
		RYLocalizationManager.SharedInstance ().SetTextMat (m_titleText,
			Almevia.FontMatType.eTitleMat);
		m_subscriptionCell = new List<RYSubscriptionCell>();
		m_subCellPrefab.gameObject.SetActive(false);
		m_subscriptionCell.Add(m_subCellPrefab);
		SetUpUITexts ();
		base.OnDialogueEntryAnimationStarted();
	}

    /// <summary>
    /// Fills the labels for whichever panel InitialiseData chose. The purchase branch reads
    /// m_currentSubscriptnIndex for the free-trial text before resetting it to 0 further down.
    /// </summary>
    void SetUpUITexts()
    {
		if(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
		{
            SetSubActiveUIElements();

            HideSideButtons();
        }
		else
		{
			string temp = string.Empty;
			m_terms_condtn_info_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_term_cndtn_desc");
			m_purchase.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_purchase");
			// The count check guards the index when the pack list is empty or smaller than the old
			// selection. The trial line appears only for a pack with a trial length that this user
			// has not used before.
			if(m_currentSubscriptionInfo.Count > m_currentSubscriptnIndex && m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION > 0 && !RYUserConfigManager.SharedInstance().IsPackUsedAlready(m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_ID))
			{
				m_free_trial_info_parent.gameObject.SetActive(true);
				m_free_trial_info.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_free_trial_info"),ConvertMinutsIntoDays(m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION));
				string tempString = RYLocalizationManager.SharedInstance().getLocalizedString("sub_free_trial_price");
				// A lookup that comes back equal to its own key is treated as a missing
				// translation, and the English sentence is used in its place.
				if(System.String.Equals(tempString, "sub_free_trial_price"))
				{
					tempString = "You will be charged {0} when Free Trial ends";
				}
				string price = string.Format(tempString,RYInAppManager.SharedInstance().GetSpecialOfferCurrencyDataShopScreen(true,m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID).ToString());
				// The charge sentence and the auto-renew notice are joined by one space into the
				// single auto-renew label.
				temp = string.Format("{0} {1}",price,RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew"));
			}
			else
			{
				m_free_trial_info_parent.gameObject.SetActive(false);
				temp = RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew");
			}
			m_auto_renew_text.text = temp;
			EnableLoading(false);
			// A button is shown for each configured pack; with 3 buttons and 2 packs, buttons 0
			// and 1 show and button 2 is hidden.
			for(int i = 0; i < m_subscriptionButtons.Length; i++)
			{
				m_subscriptionButtons[i].SetActive(i < m_subscriptionCount);
			}
			// Every rebuild returns the selection to the first pack; with no packs none is drawn.
			m_currentSubscriptnIndex = 0;
			if(m_currentSubscriptionInfo.Count > 0)
				SetUpUIForCurrentIndex();
		    SetUpSideButtons();
	    }
    }

    /// <summary>
    /// Fills the info panel from the current subscription. A running trial shows the trial-end
    /// wording; otherwise the auto-renew line is formatted with GetRemainingTimeHours.
    /// </summary>
    public void SetSubActiveUIElements()
    {
        SetUpSubscriptionInfoData(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO);
        m_continue_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        if (RYSubscriptionManager.SharedInstance().HAS_FREE_TRIAL)
        {
            m_packNameForActiveSub.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_free_trial_ends");
            m_auto_renew_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew_freetrial");
        }
        else
        {
            m_packNameForActiveSub.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_pack_valid_for");
            m_auto_renew_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew_endsin"), RYSubscriptionManager.SharedInstance().GetRemainingTimeHours());
        }
    }


    /// <summary>
    /// Ignored while a purchase is pending, so the screen cannot close underneath the store
    /// callback.
    /// </summary>
    public override void OnBackButtonClick()
	{
		if(!m_autoCloseRunning)
		{
			SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE,AlertStatus.eNuetral,null));
			base.OnBackButtonClick();
		}
	}
	public void OnClickRecieptTest()
	{
	}
	/// <summary>
	/// Switches the selected pack from a button press. Presses are ignored during a purchase, on
	/// the already selected button and while loading is shown.
	/// </summary>
	public void OnClickSubscribeButton(int buttonIndex)
	{
		if(m_autoCloseRunning)
			return;

		if(m_currentSubscriptnIndex == buttonIndex)
			return;
		if(!m_canClickSubButton)
			return;

		m_currentSubscriptnIndex = buttonIndex;
		int count = m_subscriptionCell.Count;
		// Every cell is hidden first, template included, so a pack with fewer benefits does not
		// keep the extra cells of the one before.
		for(int i = 0; i < count ;i++ )
			m_subscriptionCell [i].gameObject.SetActive (false);
		SetUpUIForCurrentIndex ();
        SetUpSideButtons();
        // Any running punch on this hat is killed first so repeated taps restart it instead of
        // stacking scale offsets.
        m_subButtonHatImages[buttonIndex].DOKill ();
		m_subButtonHatImages[buttonIndex].DOPunchScale(new Vector3(0.1f,0.1f,0.1f), 1f, 10, 1f);
	}
	/// <summary>
	/// Draws the selected pack: its highlight frame, benefit cells, hat, colours, name, store
	/// price, validity wording and free-trial lines. The caller must keep m_currentSubscriptnIndex
	/// inside m_currentSubscriptionInfo.
	/// </summary>
	private void SetUpUIForCurrentIndex()
	{
        for (int i = 0; i < m_subOuterImage.Length; i++)
        {
            m_subOuterImage[i].SetActive(false);
		}
		m_subOuterImage[m_currentSubscriptnIndex].SetActive(true);
		SetUpSubscriptionInfoData(m_currentSubscriptionInfo[m_currentSubscriptnIndex]);
		m_hatImage.sprite = m_hatSprites[(int)m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_TYPE];
		SetTitleBgColorAndTextColor();
		m_pack_name_text.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_NAME);
        m_price_text.text = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyDataShopScreen(true,m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID).ToString();
		// The duration is bucketed by whole days. 7 days or fewer reads as one week, up to 30 as
		// one month, and anything longer as three months. A 43200-minute pack gives 30 days, so
		// the month wording is used.
		int days = ConvertMinutsIntoDays(m_currentSubscriptionInfo[m_currentSubscriptnIndex].SUBSCRIPTN_DURATION);
		if(days <= 7)
		{
			m_valid_for_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_valid_for_week"),1);
		}
		else if(days <= 30)
		{
			m_valid_for_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_valid_for_month"),1);
		}
		else
		{
			m_valid_for_text.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_valid_for_months"),3);
		}
		if(m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION > 0 && !RYUserConfigManager.SharedInstance().IsPackUsedAlready(m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_ID))
		{
			m_free_trial_info_parent.gameObject.SetActive(true);
			m_free_trial_info.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("sub_free_trial_info"),ConvertMinutsIntoDays(m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION));
		}
		else
		{
			m_free_trial_info_parent.gameObject.SetActive(false);
		}
		// The auto-renew line is rewritten only on the purchase panel; the info panel's text comes
		// from SetSubActiveUIElements.
		if(!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
		{
			string temp = string.Empty;
			if(m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION > 0 && !RYUserConfigManager.SharedInstance().IsPackUsedAlready(m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_ID))
			{
				string tempString = RYLocalizationManager.SharedInstance().getLocalizedString("sub_free_trial_price");
				if(System.String.Equals(tempString, "sub_free_trial_price"))
				{
					tempString = "You will be charged {0} when Free Trial ends";
				}
				string price = string.Format(tempString,RYInAppManager.SharedInstance().GetSpecialOfferCurrencyDataShopScreen(true,m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID).ToString());
				temp = string.Format("{0} {1}",price,RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew"));
			}
			else
			{
				temp = RYLocalizationManager.SharedInstance().getLocalizedString("sub_auto_renew");
			}
			m_auto_renew_text.text = temp;
		}
	}
	/// <summary>
	/// Minutes to days, rounded up so any part day counts as a whole one. 1440 gives 1, 1441 gives
	/// 2 (1.0007 rounded up), 10080 gives 7 and 0 gives 0.
	/// </summary>
	private int ConvertMinutsIntoDays(double minuts)
	{
		double temp = minuts;
		temp = temp / (60 * 24);
		return Mathf.CeilToInt((float)temp);
	}
	/// <summary>
	/// Turns the positive benefit fields of a pack into cells in a fixed order. The order is heart
	/// refill, extra heart capacity, daily spin, daily gold, spin multiplier and chef. Each kind
	/// keeps its own sprite slot 0 to 5 whatever its position. A pack with only heart refill and
	/// daily gold gets cell 0 with sprite 0 and cell 1 with sprite 3.
	/// </summary>
	private void SetUpSubscriptionInfoData(SubscriptionInfo info)
	{
		List<Sprite> spriteList = new List<Sprite> ();
		List<int> valueList = new List<int>();
		List<SubscriptionBenifitesInfo> benifitesList = new List<SubscriptionBenifitesInfo> ();
		if(info.HEART_REFIL_PERCNT > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eHEART_REFIL_PERCENT);
            spriteList.Add(m_subscriptionCellSprites[0]);
            valueList.Add(info.HEART_REFIL_PERCNT);
        }
        if(info.HEART_EXTRA_CAPACITY > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eEXTRA_HEART_CAPACITY);
            spriteList.Add(m_subscriptionCellSprites[1]);
            valueList.Add(info.HEART_EXTRA_CAPACITY);
        }
        if(info.DIALY_EXTRA_SPIN > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eDIALY_SPIN);
            spriteList.Add(m_subscriptionCellSprites[2]);
            valueList.Add(info.DIALY_EXTRA_SPIN);
        }
        if(info.DIALY_EXTRA_GOLD > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eDIALY_GOLD);
            spriteList.Add(m_subscriptionCellSprites[3]);
			valueList.Add(info.DIALY_EXTRA_GOLD);
        }
        if(info.SPIN_REWARD_MUL > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eREWARD_MUL);
            spriteList.Add(m_subscriptionCellSprites[4]);
			valueList.Add(info.SPIN_REWARD_MUL);
        }
        // The chef type is an enum, so this test passes for any value above the enum's zero value,
        // and the cell shows its numeric value.
        if(info.CHEF_AVAILABLE_TYPE > 0)
		{
			benifitesList.Add (SubscriptionBenifitesInfo.eCHEF);
            spriteList.Add(m_subscriptionCellSprites[5]);
			valueList.Add((int)info.CHEF_AVAILABLE_TYPE);
        }
		int count = benifitesList.Count;
		// The template cell doubles as the first cell; with no benefits it is left in whatever
		// state it was in.
		if (count > 0) 
		{
			m_subCellPrefab.InitialiseCell(benifitesList[0],valueList[0],info.CHEF_DESC_STRING,spriteList[0]);
			m_subCellPrefab.gameObject.SetActive(true);
		}
		// Further benefits go into cells 1 and up, which are cloned or reactivated as needed.
		for (int i = 1; i < count; i++) 
		{
			RYSubscriptionCell temp = GetSubscriptionCellFor (i);
			temp.InitialiseCell (benifitesList [i], valueList [i],info.CHEF_DESC_STRING,spriteList[i]);
		}
		// Pack type picks the hat sprite, the title tint and a validity-text colour chosen to read
		// on that tint.
		switch (info.PACK_TYPE) 
		{
		case SubscriptionPackType.eSmallPack:
			m_hatImage.sprite = m_hatSprites [0];
			m_titleImage.color = new Color (0.48f, 0.72f, 0.43f);
			m_valid_for_text.color = new Color (0.074f,0.42f,0f);
			break;
		case SubscriptionPackType.eNormalPack:
			m_hatImage.sprite = m_hatSprites [1];
			m_titleImage.color = new Color (0.38f, 0.54f, 0.87f);
			m_valid_for_text.color = new Color (0.82f,0.89f,1f);
			break;
		case SubscriptionPackType.eLagePack:
			m_hatImage.sprite = m_hatSprites [2];
			m_titleImage.color = new Color (0.9f, 0.21f, 0.23f);
			m_valid_for_text.color = new Color (1f,0.68f,0.69f);
			break;
		}
	}


	/// <summary>
	/// Repeats the title and validity-text colours for the selected pack without rebuilding the
	/// cells.
	/// </summary>
	void SetTitleBgColorAndTextColor()
	{
		switch (m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_TYPE) 
		{
		case SubscriptionPackType.eSmallPack:
			m_titleImage.color = new Color (0.48f, 0.72f, 0.43f);
			m_valid_for_text.color = new Color (0.074f,0.42f,0f);
			break;
		case SubscriptionPackType.eNormalPack:
			m_titleImage.color = new Color (0.38f, 0.54f, 0.87f);
			m_valid_for_text.color = new Color (0.82f,0.89f,1f);
			break;
		case SubscriptionPackType.eLagePack:
			m_titleImage.color = new Color (0.9f, 0.21f, 0.23f);
			m_valid_for_text.color = new Color (1f,0.68f,0.69f);
			break;
		}
	}

	/// <summary>
	/// Returns the cell at the given position, first cloning the template under the cell parent
	/// until the list is long enough, then activating it. Clones are never destroyed here, so the
	/// list only grows while the screen stays open.
	/// </summary>
	private RYSubscriptionCell GetSubscriptionCellFor(int indexID)
	{
		RYSubscriptionCell temp = null;
		while (this.m_subscriptionCell.Count <= indexID) 
		{
			temp = GameObject.Instantiate (m_subCellPrefab, m_subscriptionCellParent, false);
			this.m_subscriptionCell.Add(temp);
		}
		this.m_subscriptionCell[indexID].gameObject.SetActive(true);
		return this.m_subscriptionCell[indexID];
	}

	/// <summary>
	/// Starts a purchase for the selected pack. The first call without accepted terms opens the
	/// terms screen, and OnPopUpClosed calls back here once they are accepted.
	/// </summary>
	public void OnClickPurchaseSubscription()
	{
		m_subSwipeControl.CAN_SWIPE = false;
		if (RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED == false) 
		{
			Dictionary<string,object> tempDict = new Dictionary<string, object> ();
			tempDict.Add("for_purchase",true);
			UserInterfaceCommunicationData communicationData = new UserInterfaceCommunicationData (UI_STATE, AlertStatus.eNuetral,tempDict);
			RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.SubscriptionTermsCondition, communicationData);   
		}
		else if(m_autoCloseRunning == false && m_currentSubscriptionInfo.Count > m_currentSubscriptnIndex)
		{
			// Acceptance is cleared as the purchase starts, so each purchase has to pass through
			// the terms screen again.
			RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED = false;
			m_autoCloseRunning = true;
			EnableLoading (true);
			// The trial flag is worked out before the call, with the same test that decides
			// whether the trial text is shown.
			bool has_free_trial = m_currentSubscriptionInfo[m_currentSubscriptnIndex].FREE_TRIAL_DURATION > 0 && !RYUserConfigManager.SharedInstance().IsPackUsedAlready(m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_ID);
			// The callback reads m_currentSubscriptnIndex when it runs, not when the purchase
			// starts; the selection handlers here refuse to change it while loading is shown.
			RYInAppManager.SharedInstance().BuyOfferPack (m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID, m_currentSubscriptionInfo[m_currentSubscriptnIndex].ANALYTICS_NAME, m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_PRICE, null, delegate(bool response, string msg)
				{//reciept process
                    RYConfigManager.SharedInstance().InappCreditItemsSaveToFile(null);
					EnableLoading (false);
					// On success the subscription manager is told which index was bought. The
					// confirmation pop-up then gets the pack type and localized title and
					// description, and m_purchasedPack makes its closing lead on to the chef step.
					if (response) 
					{
						RYSubscriptionManager.SharedInstance ().OnSubscriptionPurchased (m_currentSubscriptnIndex);
						Dictionary<string,object> tempDict = new Dictionary<string, object> ();
						tempDict.Add ("subscriptionPackType",m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_TYPE);
						string tempString = RYLocalizationManager.SharedInstance ().getLocalizedString ("subscription_header_subscribd");
						string pack_type_name = RYLocalizationManager.SharedInstance ().getLocalizedString (m_currentSubscriptionInfo[m_currentSubscriptnIndex].PACK_NAME);
						tempDict.Add ("localized_title",string.Format(tempString, pack_type_name));
						if(RYSubscriptionManager.SharedInstance().HAS_FREE_TRIAL)
						{
							tempString = RYLocalizationManager.SharedInstance ().getLocalizedString ("subscription_desc_freetrial");
						}
						else
						{
							tempString = RYLocalizationManager.SharedInstance ().getLocalizedString ("subscription_desc_no_freetrial");
						}
						tempDict.Add ("localized_desc",string.Format(tempString, pack_type_name));

						UserInterfaceCommunicationData communicationData = new UserInterfaceCommunicationData (UI_STATE, AlertStatus.eNuetral,tempDict);
						RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.SubscriptionInfo, communicationData);   
						m_purchasedPack = true;
						// Only paid purchases, not trial starts, add to the stored purchase count
						// and total cost, the user's total spend and the purchase analytics
						// events.
						if(!RYSubscriptionManager.SharedInstance().HAS_FREE_TRIAL)
						{
							int num = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
							num++;
							PlayerPrefs.SetInt("Apsalar_IAP_Count",num);

							// The running total is the stored total plus this price; with a stored
							// 4.99 and a price of 2.99 the new total is 7.98.
							float floatNum = m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_PRICE;
							floatNum += PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0f);
							PlayerPrefs.SetFloat("Apsalar_IAP_Total_Cost", floatNum);

							updateSpend(floatNum);

							RYRobinHoodEventManager.SharedInstance().SendInAppEvent(m_currentSubscriptionInfo[m_currentSubscriptnIndex].ANALYTICS_NAME, m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID,
								m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_PRICE);

							RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents(m_currentSubscriptionInfo[m_currentSubscriptnIndex].ANALYTICS_NAME,m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_ID,
								m_currentSubscriptionInfo[m_currentSubscriptnIndex].PRODUCT_PRICE,0,0);
							RYUserConfigManager.SharedInstance().IN_APP_PURCHASE = true;
						}
					} 
					else
					{
						// A failure shows the failed-purchase dialogue and releases the lock so
						// back navigation and a new attempt work again.
						displayPurchaseFailedDialogue();
						m_autoCloseRunning = false;
					}
				} 
				, 99
				, RYSpecialOfferManagerBundle.OfferType.eNone
				, true
				, has_free_trial);
		}
	}

	/// <summary>
	/// Adds a value to the user's stored total spend by reading, adding and writing back.
	/// </summary>
	private void updateSpend(float val)
	{
		float tempSpend = RYUserConfigManager.SharedInstance().getTotalSpendByUser();
		tempSpend += val;
		RYUserConfigManager.SharedInstance().setTotalSpendByUser(tempSpend);
	}
	/// <summary>
	/// The title and description are passed as localization keys, not as text.
	/// </summary>
	private void displayPurchaseFailedDialogue()
	{
		Dictionary<string, object> dicParam = new Dictionary<string, object>();
		dicParam["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		dicParam["title"] = "purchase_failed";
		dicParam["desc"] = "purchase_failed_desc";
		dicParam["bob_animation_name"] = "sad";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dicParam);
	}

	/// <summary>
	/// Opens the terms screen with no data; the close handler then takes the same accepted-or-not
	/// path as the purchase flow.
	/// </summary>
	public void OnClickTermsAndConditions()
	{
		RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.SubscriptionTermsCondition, null); 
	}

	/// <summary>
	/// Shows or hides the loading spinner and blocks pack selection while it is shown. The purchase
	/// label is hidden in its place.
	/// </summary>
	private void EnableLoading(bool enable)
	{
		m_canClickSubButton = !enable;
		m_loadingImage.SetActive(enable);
		// Killing the old rotation first keeps repeated calls from stacking spins.
		m_loadingImage.transform.DOKill();
		m_purchase.gameObject.SetActive(!enable);
		if(enable)
			m_loadingImage.transform.DORotate (new Vector3 (0, 0, -360), 1f, RotateMode.Fast).SetRelative().SetLoops (-1);

	}

	/// <summary>
	/// Exposes the selected index, for example to a swipe control that must know which pack is
	/// showing.
	/// </summary>
	public int GetSubscriptionBTNCurrentIndex()
	{
		return m_currentSubscriptnIndex;
	}
    #endregion

    #region TESTING

    public void OnClickRightLeftButtons(int val)
    {
    }
	#endregion 

	#region UI PIVOTING

	/// <summary>
	/// Keeps both arrow buttons hidden on the purchase panel as well, so pack changes come only
	/// from the pack buttons or swiping.
	/// </summary>
	void SetUpSideButtons()
    {
        m_leftButton.SetActive(false);
        m_rightButton.SetActive(false);
    }

    /// <summary>
    /// Hides both arrow buttons; used on entry and on the active-subscription panel.
    /// </summary>
    void HideSideButtons()
    {
        m_leftButton.SetActive(false);
        m_rightButton.SetActive(false);
    }
    #endregion
}
