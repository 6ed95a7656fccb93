/// <summary>
/// Runs the special-offer popup. When the dialogue opens, it takes one offer from
/// RYSpecialOfferManagerBundle's list at m_offerIndexToOpen, and InitializeScreen fills the
/// matching panel with prices, counts, spines and reward slots, storing the offer's amounts in
/// fields. A row of bottom buttons, one per active offer, lets the player switch offers; each
/// switch reruns InitializeScreen. Update ticks the main countdown and one countdown per bottom
/// button every frame. Buying runs a network-check coroutine and passes a credit dictionary built
/// from the stored amounts to RYInAppManager.BuyOfferPack. On success it adds currencies, boosters,
/// chef and unlimited lives to the user config, records spend and analytics, and closes the screen.
/// </summary>
public class RYUIScreenSpecialOfferBundle : Almevia.UserInterface.RYUserInterface
{
  /// <summary>
  /// Inspector references shared by every offer type: title, prices, timers, reward slots, bottom
  /// offer buttons and the loading overlay.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodCommonAssets m_commonAssets;
  /// <summary>
  /// Panel for chef offers with boosters; InitializeScreen shows it only for eChefWithBoosters.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodChefOfferBundle m_chefOfferBundle;
  /// <summary>
  /// Panel for eSeasonalChef offers, which show a static sprite in place of the chef spine.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodSeasonalChefOfferBundle m_seasonalChefOfferBundle;
  /// <summary>
  /// Panel for star or gold packs that come with boosters; its spine animation name is built by
  /// GetAnimationNameForCurrencyBundle.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodCurrencyOfferBundle m_currencyOfferBundle;
  /// <summary>
  /// Panel for eCombos offers, showing a gold spine and a star spine side by side with their
  /// counts.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodComboOffer m_comboOffer;
  /// <summary>
  /// Panel for plain eStarPack and eGoldBars offers, which show one currency spine and one count.
  /// </summary>
  [UnityEngine.SerializeField]
  private RYUIScreenSpecialOfferBundle.RobinHoodCurrencyOffer m_singlrCurrencyOffer;
  /// <summary>
  /// Star icon used on the booster-pack panel, in a chef offer's star slot, and passed to the
  /// success dialogue.
  /// </summary>
  [UnityEngine.SerializeField]
  private UnityEngine.Sprite m_boosterPannelStarImage;
  /// <summary>
  /// Gold icon used on the booster-pack panel, in a chef offer's gold slot, and passed to the
  /// success dialogue.
  /// </summary>
  [UnityEngine.SerializeField]
  private UnityEngine.Sprite m_boosterPannelGoldImage;
  /// <summary>
  /// GetSeasonalChefSprite reads only element 0, and only for the elf chef.
  /// </summary>
  [UnityEngine.SerializeField]
  private UnityEngine.Sprite[] m_seasonalChefsSprites;
  /// <summary>
  /// Skeleton data assigned to each bottom seasonal-chef spine before it plays its offer animation.
  /// </summary>
  [UnityEngine.SerializeField]
  private Spine.Unity.SkeletonDataAsset m_ElfChefOfferSkelitonDataAssets;
  /// <summary>
  /// Booster icons indexed by reward key minus one, so reward keys 1 to 5 map to entries 0 to 4.
  /// </summary>
  [UnityEngine.SerializeField]
  private UnityEngine.Sprite[] m_boosterImageSprite = new UnityEngine.Sprite[5];
  private System.Collections.Generic.List<object> m_offerDetailsList;
  public bool updateOfferPackTimer;
  /// <summary>
  /// One flag per bottom offer slot. Once a slot's BOB or melon spine has been assigned and
  /// started, later calls to SetUpOfferSpineBottem only toggle its freeze state.
  /// </summary>
  private bool[] m_isBottemSPineAssigned = new bool[4];
  /// <summary>
  /// End time of the shown offer, copied from the offer detail; Update counts down to it.
  /// </summary>
  private System.DateTime endDate;
  /// <summary>
  /// Scratch value that Update reuses for the main timer and for each bottom timer in turn.
  /// </summary>
  private System.TimeSpan remainingDays;
  /// <summary>
  /// Gold and star amounts of the shown offer. They are read when laying out chef reward slots,
  /// when crediting after a purchase and in the success dialogue.
  /// </summary>
  private int goldCounts;
  private int starCounts;
  /// <summary>
  /// Booster amounts read from the offer's rewards by SetUpBoosterPositionForCount.
  /// InitializeScreen zeroes them first, so switching to an offer without rewards does not carry
  /// over the previous offer's counts.
  /// </summary>
  private int cbCount;
  private int pickerCount;
  private int swaperCount;
  private int MagicCount;
  /// <summary>
  /// Reward value for key 4 multiplied by 60, passed to AddUnlimitedLives after a purchase; 0 means
  /// none.
  /// </summary>
  private int unlimitedDuration;
  /// <summary>
  /// Price used only to derive oldPrice. It comes from the store data when present, otherwise from
  /// m_localfilePrice.
  /// </summary>
  private float m_price;
  /// <summary>
  /// Price from the offer detail. This one, not m_price, is passed to BuyOfferPack and added to the
  /// spend and analytics totals.
  /// </summary>
  private float m_localfilePrice;
  /// <summary>
  /// While true, Update refreshes the main countdown. It is cleared when time runs out or after a
  /// purchase.
  /// </summary>
  private bool m_updateTimer;
  /// <summary>
  /// Set by SetUpOfferButtons so Update starts refreshing the bottom countdowns; cleared after a
  /// purchase.
  /// </summary>
  private bool m_shouldStartOfferTimerBottem;
  /// <summary>
  /// Number of offers in the manager's list, re-read each time the buttons are set up. It bounds
  /// the bottom-spine and bottom-timer loops.
  /// </summary>
  private int m_activeOfferCounts;
  /// <summary>
  /// Rejects further buy taps once a purchase succeeded; InitializeScreen clears it whenever an
  /// offer is shown.
  /// </summary>
  private bool m_purchased;
  /// <summary>
  /// True from the buy tap until the network-check callback runs, so repeated taps in that window
  /// are ignored.
  /// </summary>
  private bool m_networkCheckInProgress;
  private string m_storeSpecificID;
  private float percentage;
  private float oldPrice;
  /// <summary>
  /// Object hidden during a purchase and shown again afterwards: the common buy text by default, or
  /// the chef panel's price text for chef offers.
  /// </summary>
  private UnityEngine.GameObject m_buyButtonContent;
  private string m_offerAnalyticsName;
  private int m_campaignID;
  /// <summary>
  /// Index into the offer list of the offer being shown. It is set from offer_index in
  /// UpdateDetails or by tapping a bottom button, and also passed to the store price lookups.
  /// </summary>
  private int m_offerIndexToOpen;
  /// <summary>
  /// Set from auto_launch in UpdateDetails; when true, closing the screen asks the level map to run
  /// PrePointerChecks.
  /// </summary>
  private bool m_shoulCallPrepointerCheck;
  /// <summary>
  /// The offer currently shown; the purchase, reward layout, animation naming and dialogue code all
  /// read its type, rewards and chef id.
  /// </summary>
  private RYSpecialOfferManagerBundle.OFFER_DETAILS m_currentOfferDetail;
  /// <summary>
  /// Animation and spine names for the loading BOB spine. Only the star, gold and combo cases set
  /// them, so other offer types reuse whatever was last set or these initial values.
  /// </summary>
  private string m_animationName = "offer_01";
  private string m_spineName = "star";
  /// <summary>
  /// Source label sent with the booster analytics event after a purchase; set only in the
  /// booster-pack and chef cases.
  /// </summary>
  private string m_analyticsNameForBoosterSource = string.Empty;
  /// <summary>
  /// Localization key for the success dialogue description, set per offer type in InitializeScreen.
  /// </summary>
  private string m_purchaseSucessDesc = string.Empty;

  /// <summary>
  /// Reads launch options handed in by the caller, then passes the same data on to the base class.
  /// </summary>
  public override void UpdateDetails(object data)
  {
    // Runs on every call, before the options are parsed and whatever the data holds.
    RYSpecialOfferManagerBundle.SharedInstance().SetEndTimeForAllOffer();
    if (data != null)
    {
      Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData interfaceCommunicationData = data as Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData;
      // Options are read only when the screen is opened from the level map with extra data. From
      // any other source, the auto-launch flag and offer index keep the values left from an
      // earlier opening.
      if (interfaceCommunicationData.mSourceState == Almevia.UserInterface.UserInterfaceStates.LevelMap && interfaceCommunicationData.mOtherData != null)
      {
        System.Collections.Generic.Dictionary<string, object> mOtherData = interfaceCommunicationData.mOtherData as System.Collections.Generic.Dictionary<string, object>;
        // Each key is optional, and a missing key leaves its field unchanged. Convert.ToBoolean
        // and Convert.ToInt32 accept boxed values as well as strings such as "true" or "2".
        if (mOtherData.ContainsKey("auto_launch"))
          this.m_shoulCallPrepointerCheck = System.Convert.ToBoolean(mOtherData["auto_launch"]);
        if (mOtherData.ContainsKey("offer_index"))
          this.m_offerIndexToOpen = System.Convert.ToInt32(mOtherData["offer_index"]);
      }
    }
    // The base class receives the data only after the fields above are set.
    base.UpdateDetails(data);
  }

  public override void OnDialogueEntryAnimationStarted()
  {
    // The main object is shown even when no offer is initialized below.
    this.m_commonAssets.m_mainObject.SetActive(true);
    System.Collections.Generic.List<RYSpecialOfferManagerBundle.OFFER_DETAILS> offerDetailsBundleList = RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList();
    // The offer is initialized only when the list exists and has an entry at m_offerIndexToOpen;
    // with an empty list or an index past the end, InitializeScreen is skipped.
    if (offerDetailsBundleList != null && offerDetailsBundleList.Count > 0 && this.m_offerIndexToOpen < offerDetailsBundleList.Count)
      this.InitializeScreen(offerDetailsBundleList[this.m_offerIndexToOpen]);
    // Base entry handling runs after the screen content is filled.
    base.OnDialogueEntryAnimationStarted();
  }

  public override void OnBackButtonClick()
  {
    // Closing is ignored while RYInAppManager reports busy, so the screen stays up during a store
    // transaction.
    if (RYInAppManager.SharedInstance().isIAPManagerBusy())
      return;
    // Only an auto-launched screen asks the level map to run its checks on close.
    if (this.m_shoulCallPrepointerCheck)
    {
      RYLevelMapScreen levelMapScreen = (RYLevelMapScreen) null;
      try
      {
        // The lookup is wrapped in try/catch. If no level map is in the hierarchy or it lacks the
        // component, the exception is swallowed and levelMapScreen stays null.
        levelMapScreen = ((UnityEngine.Component) RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap)).gameObject.GetComponent<RYLevelMapScreen>();
      }
      catch
      {
      }
      // Compared as UnityEngine.Object, so a destroyed component also counts as null and the call
      // is skipped.
      if ((UnityEngine.Object) levelMapScreen != (UnityEngine.Object) null)
        levelMapScreen.PrePointerChecks();
    }
    // The base close runs in every case except the busy early return.
    base.OnBackButtonClick();
  }

  /// <summary>
  /// Fills the screen for one offer. It sets up the bottom buttons, resets purchase state and hides
  /// every offer panel, then copies the offer's ids, end time, discount and amounts into fields.
  /// The switch on offer type then shows one panel and sets its price and count texts. Offer types
  /// the switch does not handle leave every panel hidden but still show the common buy text.
  /// </summary>
  private void InitializeScreen(RYSpecialOfferManagerBundle.OFFER_DETAILS m_offerDetail)
  {
    // Runs first because it reads m_offerIndexToOpen to highlight the selected button, so callers
    // must set the index before calling.
    this.SetUpOfferButtons();
    // Default buy-button content; the chef cases replace it with their own price text.
    this.m_buyButtonContent = this.m_commonAssets.m_buyText.gameObject;
    this.m_currentOfferDetail = m_offerDetail;
    this.m_offerAnalyticsName = m_offerDetail.mAnalyticsName;
    this.m_networkCheckInProgress = false;
    // Clearing these lets a newly shown offer be bought even after an earlier one on this screen
    // was.
    this.m_purchased = false;
    // Hidden before the chef cases swap m_buyButtonContent, so for chef offers the common buy text
    // stays hidden and only the chef price text is shown again at the end.
    this.m_buyButtonContent.SetActive(false);
    this.EnableLoading(false);
    this.EnableBobLoadingAnimation(false);
    // The discount badge is shown and every offer panel hidden; the switch turns on this offer's
    // panel, and the chef cases hide the badge again.
    this.m_commonAssets.m_off_parent.SetActive(true);
    this.m_commonAssets.m_boosterMainPanel.SetActive(false);
    this.m_chefOfferBundle.m_mainObject.SetActive(false);
    this.m_seasonalChefOfferBundle.m_mainObject.SetActive(false);
    this.m_currencyOfferBundle.m_mainObject.SetActive(false);
    this.m_comboOffer.m_mainObject.SetActive(false);
    this.m_singlrCurrencyOffer.m_mainObject.SetActive(false);
    RYUserConfigManager.SharedInstance().AddGamePlayThrough("26");
    // Button and validity labels are localized on every initialization.
    this.m_commonAssets.m_buyText.text = RYLocalizationManager.SharedInstance().getLocalizedString("buy_now");
    this.m_commonAssets.m_offerValidForText.text = RYLocalizationManager.SharedInstance().getLocalizedString("offer_valid_till");
    this.m_campaignID = m_offerDetail.mCompaignID;
    this.m_storeSpecificID = m_offerDetail.mStoreSpecificID;
    // Copied here so Update counts down to the shown offer rather than an earlier one.
    this.endDate = m_offerDetail.m_OfferEndTime;
    this.percentage = (float) m_offerDetail.mOffPercent;
    this.m_commonAssets.m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_offerDetail.mOfferName);
    // The discount is shown as a whole number: an mOffPercent of 40 gives "40% " followed by the
    // localized word for off.
    this.m_commonAssets.m_percentageText.text = string.Format("{0}% {1}", (object) ((int) this.percentage).ToString(), (object) RYLocalizationManager.SharedInstance().getLocalizedString("off"));
    // Default timer placement with a 4 degree tilt; the two chef cases move it and set the tilt to
    // 0.
    this.m_commonAssets.m_timerParentTrans.localPosition = new UnityEngine.Vector3(-313f, 275f, 0.0f);
    this.m_commonAssets.m_timerParentTrans.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0.0f, 0.0f, 4f));
    this.goldCounts = m_offerDetail.mGoldCount;
    this.starCounts = m_offerDetail.mStarCount;
    // Kept as the fallback price and as the amount used for the purchase call and spend totals.
    this.m_localfilePrice = m_offerDetail.mPrice;
    // Booster counts are zeroed so that offers without rewards credit no boosters; only
    // SetUpBoosterPositionForCount sets them again.
    this.cbCount = 0;
    this.pickerCount = 0;
    this.swaperCount = 0;
    this.MagicCount = 0;
    this.unlimitedDuration = 0;
    switch (m_offerDetail.mOfferType)
    {
      case RYSpecialOfferManagerBundle.OfferType.eStarPack:
        this.m_purchaseSucessDesc = "purchase_success_stars_desc";
        // The single-currency and combo panels play the fixed level_31 animation on their currency
        // spines.
        this.m_singlrCurrencyOffer.m_ImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "star");
        this.m_singlrCurrencyOffer.m_ImageSpine.PlayAnimation("level_31");
        // The true lookup gives the store's price text and decides which price source is used;
        // when it is null, the local file price is shown instead.
        object specialOfferCurrencyData1 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData1 != null)
        {
          // The false lookup is converted to a number and becomes m_price, from which the
          // pre-discount price is derived.
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          // Example: a price of 4.99 at 50 percent off gives 4.99 * 100 / 50 = 9.98 as the
          // struck-out price.
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          // The old price borrows the first character of the store text as its currency symbol: a
          // store text of $4.99 gives "$ 9.98".
          string str = specialOfferCurrencyData1.ToString();
          str = str.ToCharArray()[0].ToString();
          this.m_commonAssets.m_newPrice.text = specialOfferCurrencyData1.ToString();
          this.m_commonAssets.m_oldPrice.text = string.Format("{0} {1}", (object) str, (object) this.oldPrice.ToString("f2"));
        }
        else
        {
          // Without store data, both prices come from the local file price.
          this.m_price = this.m_localfilePrice;
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          // "c2" uses the current culture's currency format with two decimals, so both prices
          // share that culture's symbol.
          this.m_commonAssets.m_newPrice.text = this.m_price.ToString("c2");
          this.m_commonAssets.m_oldPrice.text = this.oldPrice.ToString("c2");
        }
        this.m_singlrCurrencyOffer.m_itemCreditCount.text = this.starCounts.ToString();
        // These names pick the loading BOB spine shown during a purchase.
        this.m_spineName = "star";
        this.m_animationName = "offer_01";
        this.m_singlrCurrencyOffer.m_mainObject.SetActive(true);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eGoldBars:
        this.m_purchaseSucessDesc = "purchase_success_gold_desc";
        // Same flow as the star pack, with the gold spine and the gold count.
        this.m_singlrCurrencyOffer.m_ImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "gold");
        this.m_singlrCurrencyOffer.m_ImageSpine.PlayAnimation("level_31");
        object specialOfferCurrencyData2 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData2 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          string str = specialOfferCurrencyData2.ToString();
          str = str.ToCharArray()[0].ToString();
          this.m_commonAssets.m_newPrice.text = specialOfferCurrencyData2.ToString();
          this.m_commonAssets.m_oldPrice.text = string.Format("{0} {1}", (object) str, (object) this.oldPrice.ToString("f2"));
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          this.m_commonAssets.m_newPrice.text = this.m_price.ToString("c2");
          this.m_commonAssets.m_oldPrice.text = this.oldPrice.ToString("c2");
        }
        // The single-currency panel shows only the gold amount; starCounts is ignored for this
        // type on screen.
        this.m_singlrCurrencyOffer.m_itemCreditCount.text = this.goldCounts.ToString();
        this.m_spineName = "gold";
        this.m_animationName = "offer_01";
        this.m_singlrCurrencyOffer.m_mainObject.SetActive(true);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eCombos:
        this.m_purchaseSucessDesc = "purchase_success_combo_desc";
        // Combo offers show both currency spines with their counts.
        this.m_comboOffer.m_goldImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "gold");
        this.m_comboOffer.m_goldImageSpine.PlayAnimation("level_31");
        this.m_comboOffer.m_starImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "star");
        this.m_comboOffer.m_starImageSpine.PlayAnimation("level_31");
        object specialOfferCurrencyData3 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData3 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          string str = specialOfferCurrencyData3.ToString();
          str = str.ToCharArray()[0].ToString();
          this.m_commonAssets.m_newPrice.text = specialOfferCurrencyData3.ToString();
          this.m_commonAssets.m_oldPrice.text = string.Format("{0} {1}", (object) str, (object) this.oldPrice.ToString("f2"));
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          this.m_commonAssets.m_newPrice.text = this.m_price.ToString("c2");
          this.m_commonAssets.m_oldPrice.text = this.oldPrice.ToString("c2");
        }
        this.m_comboOffer.m_StarCreditCount.text = this.starCounts.ToString();
        this.m_comboOffer.m_GoldCreditCount.text = this.goldCounts.ToString();
        this.m_spineName = "gold";
        // Combos use the gold loading spine with offer_03.
        this.m_animationName = "offer_03";
        this.m_comboOffer.m_mainObject.SetActive(true);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eStarPackWithBoosters:
        this.m_currencyOfferBundle.m_mainImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "star");
        // The animation name depends on the offer size and on which rewards are positive; see
        // GetAnimationNameForCurrencyBundle.
        this.m_currencyOfferBundle.m_mainImageSpine.PlayAnimation(this.GetAnimationNameForCurrencyBundle(this.starCounts));
        // The panel icon shows which currency the pack gives.
        this.m_currencyOfferBundle.m_itemImage.sprite = this.m_boosterPannelStarImage;
        this.m_currencyOfferBundle.m_itemCreditCount.text = this.starCounts.ToString();
        this.m_purchaseSucessDesc = "purchase_success_stars_desc";
        this.m_analyticsNameForBoosterSource = "robinhood_stars";
        object specialOfferCurrencyData4 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData4 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          string str = specialOfferCurrencyData4.ToString();
          str = str.ToCharArray()[0].ToString();
          this.m_commonAssets.m_newPrice.text = specialOfferCurrencyData4.ToString();
          this.m_commonAssets.m_oldPrice.text = string.Format("{0} {1}", (object) str, (object) this.oldPrice.ToString("f2"));
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          this.m_commonAssets.m_newPrice.text = this.m_price.ToString("c2");
          this.m_commonAssets.m_oldPrice.text = this.oldPrice.ToString("c2");
        }
        // Reward slots are laid out and booster counts read only when the offer has a reward
        // dictionary; without one, the counts stay at zero.
        if (m_offerDetail.mRewards != null)
          this.SetUpBoosterPositionForCount(m_offerDetail.mRewards);
        // The shared reward panel is shown for booster packs.
        this.m_commonAssets.m_boosterMainPanel.SetActive(true);
        this.m_currencyOfferBundle.m_mainObject.SetActive(true);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters:
        this.m_purchaseSucessDesc = "purchase_success_gold_desc";
        this.m_analyticsNameForBoosterSource = "robinhood_golds";
        this.m_currencyOfferBundle.m_mainImageSpine.AssignUISpineProperties(this.m_commonAssets.m_itemDataAsset, "gold");
        // Same as the star case, with the gold spine, gold icon and gold count.
        this.m_currencyOfferBundle.m_mainImageSpine.PlayAnimation(this.GetAnimationNameForCurrencyBundle(this.goldCounts));
        this.m_currencyOfferBundle.m_itemImage.sprite = this.m_boosterPannelGoldImage;
        this.m_currencyOfferBundle.m_itemCreditCount.text = this.goldCounts.ToString();
        object specialOfferCurrencyData5 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData5 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          string str = specialOfferCurrencyData5.ToString();
          str = str.ToCharArray()[0].ToString();
          this.m_commonAssets.m_newPrice.text = specialOfferCurrencyData5.ToString();
          this.m_commonAssets.m_oldPrice.text = string.Format("{0} {1}", (object) str, (object) this.oldPrice.ToString("f2"));
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.oldPrice = this.GetPercentOfPrice(this.percentage, this.m_price);
          this.m_commonAssets.m_newPrice.text = this.m_price.ToString("c2");
          this.m_commonAssets.m_oldPrice.text = this.oldPrice.ToString("c2");
        }
        if (m_offerDetail.mRewards != null)
          this.SetUpBoosterPositionForCount(m_offerDetail.mRewards);
        this.m_commonAssets.m_boosterMainPanel.SetActive(true);
        this.m_currencyOfferBundle.m_mainObject.SetActive(true);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters:
        // Chef offers hide the percentage badge and show their own panel.
        this.m_commonAssets.m_off_parent.SetActive(false);
        this.m_chefOfferBundle.m_mainObject.SetActive(true);
        this.m_purchaseSucessDesc = "purchase_success_specialChef_offer_desc";
        // The chef panel's price text becomes the content hidden and restored around a purchase.
        this.m_buyButtonContent = this.m_chefOfferBundle.m_newPrice.gameObject;
        this.m_analyticsNameForBoosterSource = "robinhood_chef";
        this.m_chefOfferBundle.m_infoCookingText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        this.m_chefOfferBundle.m_powerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        // The chef name key comes from the chef data and is then localized.
        this.m_chefOfferBundle.m_chefName.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_offerDetail.mChef_id, ChefParam.eChefName).ToString());
        this.m_chefOfferBundle.m_bonusRewardText.text = RYLocalizationManager.SharedInstance().getLocalizedString("bonus_rewards");
        // The chef's ingredient type chooses the booster demo animation and the platform sprite
        // under the chef.
        Almevia.IngredientsType bakingIngredient1 = (Almevia.IngredientsType) System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_offerDetail.mChef_id, ChefParam.eIngredientType));
        this.m_chefOfferBundle.m_ChefSpine.AssignChefProperties(m_offerDetail.mChef_id);
        // Plays the cooking animation once and, from its completion callback, loops the idle
        // animation.
        this.m_chefOfferBundle.m_ChefSpine.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim, false, 1f, (System.Action<bool>) (resp => this.m_chefOfferBundle.m_ChefSpine.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f, (System.Action<bool>) null, true)), true);
        this.m_chefOfferBundle.m_GridAnim.PlayBoosterAnimation(this.m_chefOfferBundle.m_ChefSpine.CHEF_BOOSTER, bakingIngredient1);
        RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(m_offerDetail.mChef_id, bakingIngredient1, this.m_chefOfferBundle.m_ChefSpine.CHEF_BOOSTER, -1);
        this.m_chefOfferBundle.m_chefPlatform.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(bakingIngredient1);
        // BOOSTER_RANGE becomes a zero-based index clamped at 0: a range of 3 gives 2, and a range
        // of 0 gives -1 and then 0.
        int booster_RANGE1 = this.m_chefOfferBundle.m_ChefSpine.BOOSTER_RANGE;
        --booster_RANGE1;
        int num = booster_RANGE1 > -1 ? booster_RANGE1 : 0;
        this.m_chefOfferBundle.m_boosterNameText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(this.m_chefOfferBundle.m_ChefSpine.CHEF_BOOSTER, BoosterParam.eName, num);
        // The hit-point value is looked up for the player's current upgrade and evolve levels of
        // this chef and shown as the cooking value.
        int chefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((Almevia.ChefType) m_offerDetail.mChef_id);
        int chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((Almevia.ChefType) m_offerDetail.mChef_id);
        int int16 = (int) System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(m_offerDetail.mChef_id, ChefParam.eChefHitPoint, chefUpgradeLevel, chefEvolveLevel));
        this.m_chefOfferBundle.m_infoCookingValue.text = int16.ToString();
        object specialOfferCurrencyData6 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        // Chef panels show only the new price; no pre-discount price is computed in this case.
        if (specialOfferCurrencyData6 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          specialOfferCurrencyData6.ToString().ToCharArray()[0].ToString();
          this.m_chefOfferBundle.m_newPrice.text = specialOfferCurrencyData6.ToString();
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.m_chefOfferBundle.m_newPrice.text = this.m_price.ToString("c2");
        }
        // For chef offers, positive gold and stars take the first reward slots ahead of the
        // boosters.
        if (m_offerDetail.mRewards != null)
          this.SetUpBoosterPositionForCount(m_offerDetail.mRewards);
        this.m_chefOfferBundle.m_confetti.Play();
        this.m_commonAssets.m_boosterMainPanel.SetActive(true);
        // Timer moved higher and untilted for the chef layout.
        this.m_commonAssets.m_timerParentTrans.localPosition = new UnityEngine.Vector3(-313f, 372f, 0.0f);
        this.m_commonAssets.m_timerParentTrans.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
        break;
      case RYSpecialOfferManagerBundle.OfferType.eSeasonalChef:
        // Seasonal chef offers also hide the percentage badge and use their own panel's price text
        // as buy content.
        this.m_commonAssets.m_off_parent.SetActive(false);
        this.m_seasonalChefOfferBundle.m_mainObject.SetActive(true);
        this.m_purchaseSucessDesc = "purchase_success_specialChef_offer_desc";
        this.m_buyButtonContent = this.m_seasonalChefOfferBundle.m_newPrice.gameObject;
        this.m_analyticsNameForBoosterSource = "robinhood_chef";
        this.m_seasonalChefOfferBundle.m_powerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        // The name and description keys come straight from the offer detail rather than from chef
        // data.
        this.m_seasonalChefOfferBundle.m_chefName.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_offerDetail.mSeasonalChefName);
        this.m_seasonalChefOfferBundle.m_chefDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_offerDetail.mSeasonalChefDesc);
        Almevia.IngredientsType bakingIngredient2 = (Almevia.IngredientsType) System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_offerDetail.mChef_id, ChefParam.eIngredientType));
        // The chef spine is still assigned so its booster type and range can be read, even though
        // it is hidden just below.
        this.m_seasonalChefOfferBundle.m_ChefSpine.AssignChefProperties(m_offerDetail.mChef_id);
        // Same zero-based clamp as the chef case, here used to fetch the booster description.
        int booster_RANGE2 = this.m_seasonalChefOfferBundle.m_ChefSpine.BOOSTER_RANGE;
        --booster_RANGE2;
        int num1 = booster_RANGE2 > -1 ? booster_RANGE2 : 0;
        this.m_seasonalChefOfferBundle.m_chefBoosterDesc.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(this.m_seasonalChefOfferBundle.m_ChefSpine.CHEF_BOOSTER, BoosterParam.eDescription, num1);
        ((UnityEngine.Component) this.m_seasonalChefOfferBundle.m_ChefSpine).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_seasonalChefOfferBundle.m_chefImage).gameObject.SetActive(true);
        // GetSeasonalChefSprite returns null for any chef other than the elf, leaving the image
        // without a sprite.
        this.m_seasonalChefOfferBundle.m_chefImage.sprite = this.GetSeasonalChefSprite((Almevia.ChefType) m_offerDetail.mChef_id);
        this.m_seasonalChefOfferBundle.m_GridAnim.PlayBoosterAnimation(this.m_seasonalChefOfferBundle.m_ChefSpine.CHEF_BOOSTER, bakingIngredient2);
        RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(m_offerDetail.mChef_id, bakingIngredient2, this.m_seasonalChefOfferBundle.m_ChefSpine.CHEF_BOOSTER, -1);
        // The same clamp is computed again to fetch the booster name.
        int booster_RANGE3 = this.m_seasonalChefOfferBundle.m_ChefSpine.BOOSTER_RANGE;
        --booster_RANGE3;
        int num2 = booster_RANGE3 > -1 ? booster_RANGE3 : 0;
        this.m_seasonalChefOfferBundle.m_boosterNameText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(this.m_seasonalChefOfferBundle.m_ChefSpine.CHEF_BOOSTER, BoosterParam.eName, num2);
        int chefEvolveLevel1 = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((Almevia.ChefType) m_offerDetail.mChef_id);
        int chefUpgradeLevel1 = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((Almevia.ChefType) m_offerDetail.mChef_id);
        int num3 = (int) System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(m_offerDetail.mChef_id, ChefParam.eChefHitPoint, chefUpgradeLevel1, chefEvolveLevel1));
        object specialOfferCurrencyData7 = RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(true, this.m_storeSpecificID, this.m_offerIndexToOpen);
        if (specialOfferCurrencyData7 != null)
        {
          this.m_price = (float) System.Convert.ToDecimal(RYInAppManager.SharedInstance().GetSpecialOfferCurrencyData(false, this.m_storeSpecificID, this.m_offerIndexToOpen));
          specialOfferCurrencyData7.ToString().ToCharArray()[0].ToString();
          this.m_seasonalChefOfferBundle.m_newPrice.text = specialOfferCurrencyData7.ToString();
        }
        else
        {
          this.m_price = this.m_localfilePrice;
          this.m_seasonalChefOfferBundle.m_newPrice.text = this.m_price.ToString("c2");
        }
        // Slots are filled here while m_boosterMainPanel keeps the hidden state set at the start
        // of this method.
        if (m_offerDetail.mRewards != null)
          this.SetUpBoosterPositionForCount(m_offerDetail.mRewards);
        this.m_seasonalChefOfferBundle.m_confetti.Play();
        // Timer moved to the lower left and untilted for the seasonal chef layout.
        this.m_commonAssets.m_timerParentTrans.localPosition = new UnityEngine.Vector3(-213f, 70f, 0.0f);
        this.m_commonAssets.m_timerParentTrans.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
        break;
    }
    // Shows whichever buy content this offer uses.
    this.m_buyButtonContent.SetActive(true);
    // Starts the main countdown toward endDate.
    this.m_updateTimer = true;
    // Normal art is restored first so seasonal styling from an earlier offer does not linger. A
    // seasonal chef then gets only the seasonal title, and other seasonal offers get the full
    // seasonal styling.
    this.ResetUpSeasonalOfferDisplay();
    if (m_offerDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
      this.SetUpSeasonalOfferDisplayTitle();
    else if (m_offerDetail.mIsSeasonalOffer)
      this.SetUpSeasonalOfferDisplay();
  }

  /// <summary>
  /// Applies the seasonal sprites to the title and tags and shows neither the tree nor the gift.
  /// Both price texts sit 38.7 units higher than in the normal layout, and the two prices stay 64
  /// units apart (86.6 and 22.6).
  /// </summary>
  private void SetUpSeasonalOfferDisplay()
  {
    this.m_commonAssets.m_titleBgLeft.sprite = this.m_commonAssets.m_seasonalTitleSprite;
    this.m_commonAssets.m_titleBgRight.sprite = this.m_commonAssets.m_seasonalTitleSprite;
    this.m_commonAssets.m_offTagBg.sprite = this.m_commonAssets.m_seasonalOffTagSprite;
    this.m_commonAssets.m_offRateTagBg.sprite = this.m_commonAssets.m_seasonaloffRateTagSprite;
    this.m_commonAssets.m_seasonalChristmasTree.SetActive(false);
    this.m_commonAssets.m_seasonalGiftImage.SetActive(false);
    ((UnityEngine.Component) this.m_commonAssets.m_oldPrice).transform.localPosition = new UnityEngine.Vector3(0.0f, 86.6f, 0.0f);
    ((UnityEngine.Component) this.m_commonAssets.m_newPrice).transform.localPosition = new UnityEngine.Vector3(0.0f, 22.6f, 0.0f);
  }

  /// <summary>
  /// Normal layout: normal sprites, tree and gift hidden, and prices at 47.9 and -16.1, which are
  /// also 64 units apart.
  /// </summary>
  private void ResetUpSeasonalOfferDisplay()
  {
    this.m_commonAssets.m_titleBgLeft.sprite = this.m_commonAssets.m_normalTitleSprite;
    this.m_commonAssets.m_titleBgRight.sprite = this.m_commonAssets.m_normalTitleSprite;
    this.m_commonAssets.m_offTagBg.sprite = this.m_commonAssets.m_normalOffTagSprite;
    this.m_commonAssets.m_offRateTagBg.sprite = this.m_commonAssets.m_normaloffRateTagSprite;
    this.m_commonAssets.m_seasonalChristmasTree.SetActive(false);
    this.m_commonAssets.m_seasonalGiftImage.SetActive(false);
    ((UnityEngine.Component) this.m_commonAssets.m_oldPrice).transform.localPosition = new UnityEngine.Vector3(0.0f, 47.9f, 0.0f);
    ((UnityEngine.Component) this.m_commonAssets.m_newPrice).transform.localPosition = new UnityEngine.Vector3(0.0f, -16.1f, 0.0f);
  }

  /// <summary>
  /// Seasonal-chef variant: only the title backgrounds change, so the tags and price positions keep
  /// the normal layout from the reset.
  /// </summary>
  private void SetUpSeasonalOfferDisplayTitle()
  {
    this.m_commonAssets.m_titleBgLeft.sprite = this.m_commonAssets.m_seasonalTitleSprite;
    this.m_commonAssets.m_titleBgRight.sprite = this.m_commonAssets.m_seasonalTitleSprite;
  }

  /// <summary>
  /// Returns the first seasonal sprite for the elf chef when the array has any entries; every other
  /// chef, or a null or empty array, gives null.
  /// </summary>
  private UnityEngine.Sprite GetSeasonalChefSprite(Almevia.ChefType seasonalChefid)
  {
    UnityEngine.Sprite sprite = (UnityEngine.Sprite) null;
    if (this.m_seasonalChefsSprites != null && this.m_seasonalChefsSprites.Length > 0 && seasonalChefid == Almevia.ChefType.eElf)
      sprite = this.m_seasonalChefsSprites[0];
    return sprite;
  }

  /// <summary>
  /// Builds the currency-bundle spine animation name "level_{size}{variant}". Size is the integer
  /// value of mAdvancedOfferType, and variant encodes which reward keys have positive amounts.
  /// Variant 7 means four or more positive rewards, and pairs among keys 1 to 4 map to 1 through 6.
  /// Zero or one reward, or a set no pair check matches, stays at 1.
  /// </summary>
  private string GetAnimationNameForCurrencyBundle(int itemCreditCount)
  {
    string format = "level_{0}{1}";
    int num1 = 1;
    // Reads the rewards of m_currentOfferDetail, which InitializeScreen sets before calling this.
    System.Collections.Generic.Dictionary<string, object> dictionary1 = this.m_currentOfferDetail.mRewards;
    System.Collections.Generic.Dictionary<string, object> dictionary2 = new System.Collections.Generic.Dictionary<string, object>();
    if (dictionary1 != null)
    foreach (System.Collections.Generic.KeyValuePair<string, object> keyValuePair in dictionary1)
    {
      // Zero or negative amounts are dropped, so an offer that lists a booster with 0 counts as
      // not having it.
      if (System.Convert.ToInt32(keyValuePair.Value) > 0)
        dictionary2.Add(keyValuePair.Key, keyValuePair.Value);
    }
    if (dictionary2 != null && dictionary2.Count > 0)
    {
      // Example: four positive rewards give variant 7 directly, such as level_27 for a size value
      // of 2.
      if (dictionary2.Count >= 4)
      {
        num1 = 7;
      }
      else
      {
        bool[] flagArray = new bool[4];
        foreach (System.Collections.Generic.KeyValuePair<string, object> keyValuePair in dictionary2)
        {
          // Reward keys are numeric strings starting at 1; keys 1 to 4 index flagArray directly,
          // and a key of 5 or more does not affect the variant.
          int num2 = (int) System.Convert.ToInt16(keyValuePair.Key);
          if (num2 <= 4)
            flagArray[num2 - 1] = true;
        }
        // Pairs are tested in order and the first match wins: keys 2 and 1 give 1, 2 and 3 give 2,
        // 2 and 4 give 3, 1 and 3 give 4, 1 and 4 give 5, 3 and 4 give 6. With keys 1, 3 and 4,
        // the first matching pair is 1 and 3, so the variant is 4.
        if (flagArray[1] && flagArray[0])
          num1 = 1;
        else if (flagArray[1] && flagArray[2])
          num1 = 2;
        else if (flagArray[1] && flagArray[3])
          num1 = 3;
        else if (flagArray[0] && flagArray[2])
          num1 = 4;
        else if (flagArray[0] && flagArray[3])
          num1 = 5;
        else if (flagArray[2] && flagArray[3])
          num1 = 6;
      }
    }
    // Example: a size value of 1 with reward keys 2 and 3 gives level_12.
    return string.Format(format, (object) (int) this.m_currentOfferDetail.mAdvancedOfferType, (object) num1);
  }

  /// <summary>
  /// Lays out up to four reward slots and records booster counts for crediting. Positive rewards
  /// are counted, chef offers add a slot each for positive gold and stars, and the total is capped
  /// at 4. Chef currencies fill the first slots, then rewards fill the rest in dictionary
  /// enumeration order. Only rewards that get a slot set a booster count, so a reward past the
  /// fourth slot is neither shown nor credited.
  /// </summary>
  private void SetUpBoosterPositionForCount(System.Collections.Generic.Dictionary<string, object> mRewardDectn)
  {
    System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
    foreach (System.Collections.Generic.KeyValuePair<string, object> keyValuePair in mRewardDectn)
    {
      if (System.Convert.ToInt32(keyValuePair.Value) > 0)
        dictionary.Add(keyValuePair.Key, keyValuePair.Value);
    }
    // Example: a chef offer with 100 gold, 0 stars and three positive rewards counts 4 slots.
    int num1 = dictionary.Count;
    if (this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)
    {
      if (this.goldCounts > 0)
        ++num1;
      if (this.starCounts > 0)
        ++num1;
    }
    // Only four slots are addressed, so a larger count is clamped and no index past 3 is used.
    if (num1 > 4)
      num1 = 4;
    // Slots at or above the count are hidden; with a count of 0, every slot is hidden and the
    // switch below moves nothing.
    for (int index = 0; index < 4; ++index)
      ((UnityEngine.Component) this.m_commonAssets.m_BoosterDeatils[index].m_mainObj).gameObject.SetActive(index < num1);
    // Fixed x positions per count spread the visible slots, all at y 10; for example, two slots
    // sit at -100 and 200.
    switch (num1)
    {
      case 1:
        this.m_commonAssets.m_BoosterDeatils[0].m_mainObj.localPosition = new UnityEngine.Vector3(50f, 10f, 0.0f);
        break;
      case 2:
        this.m_commonAssets.m_BoosterDeatils[0].m_mainObj.localPosition = new UnityEngine.Vector3(-100f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[1].m_mainObj.localPosition = new UnityEngine.Vector3(200f, 10f, 0.0f);
        break;
      case 3:
        this.m_commonAssets.m_BoosterDeatils[0].m_mainObj.localPosition = new UnityEngine.Vector3(-155f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[1].m_mainObj.localPosition = new UnityEngine.Vector3(50f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[2].m_mainObj.localPosition = new UnityEngine.Vector3(262f, 10f, 0.0f);
        break;
      case 4:
        this.m_commonAssets.m_BoosterDeatils[0].m_mainObj.localPosition = new UnityEngine.Vector3(-252f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[1].m_mainObj.localPosition = new UnityEngine.Vector3(-45f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[2].m_mainObj.localPosition = new UnityEngine.Vector3(167f, 10f, 0.0f);
        this.m_commonAssets.m_BoosterDeatils[3].m_mainObj.localPosition = new UnityEngine.Vector3(371f, 10f, 0.0f);
        break;
    }
    // Running slot index shared by the currency fill and the reward fill, so rewards start after
    // any chef gold and star slots.
    int index1 = 0;
    if (this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)
    {
      if (this.goldCounts > 0)
      {
        this.m_commonAssets.m_BoosterDeatils[index1].m_mainImage.sprite = this.m_boosterPannelGoldImage;
        this.m_commonAssets.m_BoosterDeatils[index1].m_boosterCount.text = this.goldCounts.ToString();
        ++index1;
      }
      if (this.starCounts > 0)
      {
        this.m_commonAssets.m_BoosterDeatils[index1].m_mainImage.sprite = this.m_boosterPannelStarImage;
        this.m_commonAssets.m_BoosterDeatils[index1].m_boosterCount.text = this.starCounts.ToString();
        ++index1;
      }
    }
    // Counts are reset again because this runs once for each shown offer that has rewards.
    this.cbCount = 0;
    this.pickerCount = 0;
    this.swaperCount = 0;
    this.MagicCount = 0;
    this.unlimitedDuration = 0;
    using (System.Collections.Generic.Dictionary<string, object>.Enumerator enumerator = dictionary.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        System.Collections.Generic.KeyValuePair<string, object> current = enumerator.Current;
        // Once four slots are used, the loop stops, leaving any remaining rewards uncounted.
        if (index1 < 4)
        {
          int int16_1 = (int) System.Convert.ToInt16(current.Key);
          int int16_2 = (int) System.Convert.ToInt16(current.Value);
          // Key 4 is shown with an H suffix: a value of 2 shows "2H" and is stored as 2 * 60 = 120
          // in unlimitedDuration.
          if (int16_1 == 4)
            this.m_commonAssets.m_BoosterDeatils[index1].m_boosterCount.text = int16_2.ToString() + "H";
          else
            this.m_commonAssets.m_BoosterDeatils[index1].m_boosterCount.text = int16_2.ToString();
          // Icon chosen by key: key 1 uses entry 0 and key 5 uses entry 4.
          this.m_commonAssets.m_BoosterDeatils[index1].m_mainImage.sprite = this.m_boosterImageSprite[int16_1 - 1];
          // Maps reward keys to fields: 1 to cbCount, 2 to pickerCount, 3 to swaperCount, 4 to
          // unlimitedDuration and 5 to MagicCount. These fields later drive crediting and
          // analytics.
          switch (int16_1)
          {
            case 1:
              this.cbCount = int16_2;
              break;
            case 2:
              this.pickerCount = int16_2;
              break;
            case 3:
              this.swaperCount = int16_2;
              break;
            case 4:
              this.unlimitedDuration = int16_2 * 60;
              break;
            case 5:
              this.MagicCount = int16_2;
              break;
          }
          ++index1;
        }
        else
          break;
      }
    }
  }

  /// <summary>
  /// Called by Unity each frame. The main countdown shows the long format when more than two days
  /// remain and the short format otherwise. Once the end passes, it shows time_is_up and stops.
  /// Bottom countdowns run for every active offer and show 00:00:00 when expired, but they keep
  /// being refreshed.
  /// </summary>
  public void Update()
  {
    if (this.m_updateTimer)
    {
      // Example: with 3 days 4 hours left, TotalDays is about 3.17, so the long format is used;
      // with 1 day 5 hours left, the short one is.
      this.remainingDays = this.endDate.Subtract(System.DateTime.Now);
      if (this.remainingDays.TotalSeconds > 0.0)
      {
        if (this.remainingDays.TotalDays > 2.0)
          this.m_commonAssets.m_timerText.text = RYUtilities.timeDisplayWithDHMS(this.remainingDays);
        else
          this.m_commonAssets.m_timerText.text = RYUtilities.timeDisplay(this.remainingDays);
      }
      else
      {
        this.m_commonAssets.m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("time_is_up");
        this.m_updateTimer = false;
      }
    }
    if (!this.m_shouldStartOfferTimerBottem)
      return;
    // Each bottom timer reads its own end time from the manager by index, so it follows its offer
    // even while another offer is selected.
    for (int index = 0; index < this.m_activeOfferCounts; ++index)
    {
      this.remainingDays = RYSpecialOfferManagerBundle.SharedInstance().GetOfferEndTimeForIndex(index).Subtract(System.DateTime.Now);
      if (this.remainingDays.TotalSeconds > 0.0)
      {
        if (this.remainingDays.TotalDays > 2.0)
          this.m_commonAssets.m_offerTimerTextBottom[index].text = RYUtilities.timeDisplayWithDHMS(this.remainingDays);
        else
          this.m_commonAssets.m_offerTimerTextBottom[index].text = RYUtilities.timeDisplay(this.remainingDays);
      }
      else
        this.m_commonAssets.m_offerTimerTextBottom[index].text = "00:00:00";
    }
  }

  /// <summary>
  /// Switches to another offer from a bottom button. A tap on the offer already shown, or an index
  /// past the end of the list, does nothing. Any exception from the manager or from
  /// InitializeScreen is swallowed after m_offerIndexToOpen has already changed.
  /// </summary>
  public void OnClickOfferButton(int offerIndex)
  {
    try
    {
      if (offerIndex == this.m_offerIndexToOpen || offerIndex > RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList().Count - 1)
        return;
      // Set before InitializeScreen because SetUpOfferButtons and the store price lookups read it.
      this.m_offerIndexToOpen = offerIndex;
      this.InitializeScreen(RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailForIndex(offerIndex));
    }
    catch
    {
    }
  }

  /// <summary>
  /// Shows one bottom button per active offer, colours the selected one, positions the buttons, and
  /// then prepares their spines and starts their countdowns.
  /// </summary>
  private void SetUpOfferButtons()
  {
    // The count is re-read on every call, so each switch reflects the manager's current list.
    this.m_activeOfferCounts = RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList().Count;
    // Buttons past the active count are hidden; the selected index gets the bright colours and
    // every other index the dim ones.
    for (int index = 0; index < this.m_commonAssets.m_offerButtons.Length; ++index)
    {
      ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[index]).gameObject.SetActive(this.m_activeOfferCounts > index);
      if (index == this.m_offerIndexToOpen)
      {
        ((UnityEngine.UI.Graphic) this.m_commonAssets.m_offerButtons[index]).color = new UnityEngine.Color(1f, 1f, 1f, 1f);
        ((UnityEngine.UI.Graphic) this.m_commonAssets.m_offerButtonsTimerImage[index]).color = new UnityEngine.Color(0.972549f, 0.7921569f, 0.4078431f, 1f);
      }
      else
      {
        ((UnityEngine.UI.Graphic) this.m_commonAssets.m_offerButtons[index]).color = new UnityEngine.Color(0.5843137f, 0.3764706f, 0.6745098f, 1f);
        ((UnityEngine.UI.Graphic) this.m_commonAssets.m_offerButtonsTimerImage[index]).color = new UnityEngine.Color(0.6313726f, 0.4431373f, 0.03529412f, 1f);
      }
    }
    // Positions are set for 1 to 4 offers, all at y -836, and other counts leave positions
    // unchanged. Example: three offers sit at x -300, 0 and 300.
    switch (this.m_activeOfferCounts)
    {
      case 1:
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[0]).transform.localPosition = new UnityEngine.Vector3(0.0f, -836f, 0.0f);
        break;
      case 2:
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[0]).transform.localPosition = new UnityEngine.Vector3(-125f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[1]).transform.localPosition = new UnityEngine.Vector3(125f, -836f, 0.0f);
        break;
      case 3:
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[0]).transform.localPosition = new UnityEngine.Vector3(-300f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[1]).transform.localPosition = new UnityEngine.Vector3(0.0f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[2]).transform.localPosition = new UnityEngine.Vector3(300f, -836f, 0.0f);
        break;
      case 4:
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[0]).transform.localPosition = new UnityEngine.Vector3(-365f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[1]).transform.localPosition = new UnityEngine.Vector3(-125f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[2]).transform.localPosition = new UnityEngine.Vector3(125f, -836f, 0.0f);
        ((UnityEngine.Component) this.m_commonAssets.m_offerButtons[3]).transform.localPosition = new UnityEngine.Vector3(365f, -836f, 0.0f);
        break;
    }
    // The bottom visuals are prepared before Update is allowed to refresh the bottom timers.
    this.SetUpOfferSpineBottem();
    // From the next frame, Update writes a countdown for each active offer.
    this.m_shouldStartOfferTimerBottem = true;
  }

  /// <summary>
  /// Chooses one of four visuals for each bottom slot by offer type: melon spine for combos, chef
  /// sprite for chef offers, seasonal chef spine for seasonal chefs, and the BOB spine for the
  /// rest. Melon and BOB spines are assigned and started only the first time a slot is set up.
  /// Later calls only freeze or unfreeze them, so the selected offer animates and the others stand
  /// still.
  /// </summary>
  private void SetUpOfferSpineBottem()
  {
    for (int index = 0; index < this.m_activeOfferCounts; ++index)
    {
      // Each slot index is matched with the offer at the same index in the manager's list.
      RYSpecialOfferManagerBundle.OFFER_DETAILS offerDetailForIndex = RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailForIndex(index);
      if (offerDetailForIndex.mOfferType == RYSpecialOfferManagerBundle.OfferType.eCombos)
      {
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).gameObject.SetActive(true);
        ((UnityEngine.Component) this.m_commonAssets.m_chefImageBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index]).gameObject.SetActive(false);
        if (!this.m_isBottemSPineAssigned[index])
        {
          string spineName;
          string skinName;
          // Small combos use the watermelon with offer_pack_01; every other size uses the
          // pineapple with offer_pack_02.
          if (offerDetailForIndex.mAdvancedOfferType == RYSpecialOfferManagerBundle.AdvancedOfferType.eSmallOffer)
          {
            spineName = "watermelon";
            skinName = "offer_pack_01";
          }
          else
          {
            spineName = "pineapple";
            skinName = "offer_pack_02";
          }
          this.m_commonAssets.m_specialOfferMelonSpineBottem[index].AssignSpecialOfferUIProperties();
          this.m_commonAssets.m_specialOfferMelonSpineBottem[index].PlayAnimation(skinName, spineName);
          // On first setup, the freeze is applied after a delay through WaitForFreez, so
          // unselected spines play for half a second before stopping while the selected one keeps
          // running.
          if (this.m_offerIndexToOpen != index)
            this.StartCoroutine(this.WaitForFreez(((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>(), true));
          else
            this.StartCoroutine(this.WaitForFreez(((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>(), false));
          // Marks the slot so the next call skips reassignment and only sets freeze directly.
          this.m_isBottemSPineAssigned[index] = true;
        }
        else if (this.m_offerIndexToOpen != index)
          ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = true;
        else
          ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = false;
      }
      else if (offerDetailForIndex.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters)
      {
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_chefImageBottem[index]).gameObject.SetActive(true);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index]).gameObject.SetActive(false);
        // Chef offers show a static character sprite for the chef id instead of a spine.
        this.m_commonAssets.m_chefImageBottem[index].sprite = RYCellDisplayManager.SharedInstance().getCharacterSprite(offerDetailForIndex.mChef_id, 1);
      }
      else if (offerDetailForIndex.mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
      {
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_chefImageBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index]).gameObject.SetActive(true);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = false;
        // The seasonal chef spine is unfrozen, reassigned and restarted on every call, with no
        // once-only flag.
        this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index].AssignUISpineProperties(this.m_ElfChefOfferSkelitonDataAssets, string.Empty);
        this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index].PlayAnimation("elf_chef_offer");
      }
      else
      {
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).gameObject.SetActive(true);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferMelonSpineBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_chefImageBottem[index]).gameObject.SetActive(false);
        ((UnityEngine.Component) this.m_commonAssets.m_specialOfferSeasonalChefSpineBottem[index]).gameObject.SetActive(false);
        if (!this.m_isBottemSPineAssigned[index])
        {
          // Skin follows the offer size: small gives offer_01, medium offer_02 and large offer_03;
          // any other size keeps offer_01.
          string skinName = "offer_01";
          switch (offerDetailForIndex.mAdvancedOfferType)
          {
            case RYSpecialOfferManagerBundle.AdvancedOfferType.eSmallOffer:
              skinName = "offer_01";
              break;
            case RYSpecialOfferManagerBundle.AdvancedOfferType.eMediumOffer:
              skinName = "offer_02";
              break;
            case RYSpecialOfferManagerBundle.AdvancedOfferType.eLargeOffer:
              skinName = "offer_03";
              break;
          }
          // Gold types use the gold spine; star types and any other type fall back to star.
          string spineName = "star";
          switch (offerDetailForIndex.mOfferType)
          {
            case RYSpecialOfferManagerBundle.OfferType.eStarPack:
            case RYSpecialOfferManagerBundle.OfferType.eStarPackWithBoosters:
              spineName = "star";
              break;
            case RYSpecialOfferManagerBundle.OfferType.eGoldBars:
            case RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters:
              spineName = "gold";
              break;
          }
          this.m_commonAssets.m_specialOfferBOBSpineBottem[index].AssignSpecialOfferUIProperties();
          this.m_commonAssets.m_specialOfferBOBSpineBottem[index].PlayAnimation(skinName, spineName);
          if (this.m_offerIndexToOpen != index)
            this.StartCoroutine(this.WaitForFreez(((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>(), true));
          else
            this.StartCoroutine(this.WaitForFreez(((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>(), false));
          this.m_isBottemSPineAssigned[index] = true;
        }
        else if (this.m_offerIndexToOpen != index)
          ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = true;
        else
          ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpineBottem[index]).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = false;
      }
    }
  }

  /// <summary>
  /// Waits 0.5 seconds of scaled game time, then sets the freeze state. If the screen's object is
  /// deactivated first, Unity stops the coroutine and the state is never applied.
  /// </summary>
  private System.Collections.IEnumerator WaitForFreez(
    Spine.Unity.SkeletonGraphic graphicsSkeliton,
    bool freezStatues)
  {
    yield return (object) new UnityEngine.WaitForSeconds(0.5f);
    graphicsSkeliton.freeze = freezStatues;
  }

  /// <summary>
  /// Starts a purchase of the shown offer. It shows the loading overlay, hides the buy content and
  /// runs a network-check coroutine. That callback builds the credit payload and calls
  /// BuyOfferPack, whose own callback applies the rewards locally on success or shows a failure
  /// dialogue. The try/catch covers only the synchronous part; both callbacks run later, outside
  /// it.
  /// </summary>
  public void OnClickBuyNowButton()
  {
    UnityEngine.Debug.Log((object) "devlog-RYUIScreenSpecialOfferBundle-点击立即购买");
    try
    {
      UnityEngine.Debug.Log((object) ("devlog-RYUIScreenSpecialOfferBundle-点击立即购买isIAPManagerBusy==" + RYInAppManager.SharedInstance().isIAPManagerBusy().ToString() + "是否购买过：" + this.m_purchased.ToString() + "网络：" + this.m_networkCheckInProgress.ToString()));
      // Taps are ignored while the store is busy, after a successful purchase, or while a network
      // check is still pending.
      if (RYInAppManager.SharedInstance().isIAPManagerBusy() || this.m_purchased || this.m_networkCheckInProgress)
        return;
      RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
      this.EnableLoading(true);
      this.EnableBobLoadingAnimation(true);
      this.m_buyButtonContent.SetActive(false);
      // Set before the coroutine starts so repeated taps are rejected until the callback clears
      // it.
      this.m_networkCheckInProgress = true;
      this.StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((System.Action<bool>) (isInternetAvailable =>
      {
        isInternetAvailable = true;
        this.m_networkCheckInProgress = false;
        if (isInternetAvailable)
        {
          System.Collections.Generic.Dictionary<string, object> dictionary1 = new System.Collections.Generic.Dictionary<string, object>();
          // The payload nests the item map under the store id, as in { storeId: { sw: 2, gold:
          // 500, stars: 20, chef: id } }. Gold and stars are added only when positive, and chef
          // only for the two chef offer types.
          System.Collections.Generic.Dictionary<string, object> boosterItemsToBeCredited = this.GetBoosterItemsToBeCredited();
          if (this.goldCounts > 0)
            boosterItemsToBeCredited.Add("gold", (object) this.goldCounts);
          if (this.starCounts > 0)
            boosterItemsToBeCredited.Add("stars", (object) this.starCounts);
          if (this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters || this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
            boosterItemsToBeCredited.Add("chef", (object) this.m_currentOfferDetail.mChef_id);
          dictionary1.Add(this.m_storeSpecificID, (object) boosterItemsToBeCredited);
          // The local file price, campaign id and offer type are passed along with the payload.
          RYInAppManager.SharedInstance().BuyOfferPack(this.m_storeSpecificID, this.m_offerAnalyticsName, this.m_localfilePrice, dictionary1, (System.Action<bool, string>) ((isPurchaseDone, msg) =>
          {
            // Runs on success and failure alike, before the loading overlay is cleared and the buy
            // content shown again.
            RYConfigManager.SharedInstance().InappCreditItemsSaveToFile();
            this.EnableLoading(false);
            this.EnableBobLoadingAnimation(false);
            this.m_buyButtonContent.SetActive(true);
            if (isPurchaseDone)
            {
              RYRobinHoodEventManager.SharedInstance().CheckForEasyLevelOnIAP();
              RYUtilities.LogText("RemyReciept : received");
              // Hiding the level map's offer icon is best effort; a missing level map or component
              // is swallowed.
              try
              {
                ((UnityEngine.Component) RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap)).gameObject.GetComponent<RYLevelMapScreen>().HideSpecialOfferIcon();
              }
              catch
              {
              }
              // Balances are raised here by the amounts captured when the offer was shown; a zero
              // amount adds nothing.
              RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars) + this.goldCounts);
              RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars) + this.starCounts);
              if (this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters || this.m_currentOfferDetail.mOfferType == RYSpecialOfferManagerBundle.OfferType.eSeasonalChef)
              {
                // Chef offers record the chef as bought at the level after the player's current
                // progress count, and store the chef id and a flag in the offer manager.
                RYUserConfigManager.SharedInstance().SaveChefPurchasedLevel(this.m_currentOfferDetail.mChef_id, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1, "robinhood_special_offer_ui", Almevia.SpecialChefPurchaseLocation.eRobinhoodOffer);
                RYSpecialOfferManagerBundle.SharedInstance().CHEF_ID_BUNDLE_PURCHASED_LAST = this.m_currentOfferDetail.mChef_id;
                RYSpecialOfferManagerBundle.SharedInstance().IS_CHEF_BUNDLE_PURCHASED_LAST = true;
              }
              // Booster counts come from SetUpBoosterPositionForCount, so only rewards that had a
              // slot are added.
              RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSwapper, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSwapper) + this.swaperCount);
              RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSmasher, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSmasher) + this.pickerCount);
              RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eColorBomb, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eColorBomb) + this.cbCount);
              RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eMagicWand, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eMagicWand) + this.MagicCount);
              // Unlimited lives are added only for a positive duration, which is the reward value
              // times 60.
              if (this.unlimitedDuration > 0)
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(this.unlimitedDuration);
              // Set before OnBackButtonClick so further buy taps are rejected while the screen
              // closes.
              this.m_purchased = true;
              this.DisplayPurchaseSuccessDialogue();
              // Both countdowns stop so Update no longer writes timer text for this screen.
              this.m_updateTimer = false;
              this.m_shouldStartOfferTimerBottem = false;
              this.OnBackButtonClick();
              // Running purchase count and total cost are kept in PlayerPrefs. With a stored count
              // of 2 and total 9.98, a purchase at 4.99 stores 3 and 14.97, and that new total is
              // passed to updateSpend.
              int num1 = UnityEngine.PlayerPrefs.GetInt("Apsalar_IAP_Count", 0) + 1;
              UnityEngine.PlayerPrefs.SetInt("Apsalar_IAP_Count", num1);
              float num2 = this.m_localfilePrice + UnityEngine.PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0.0f);
              UnityEngine.PlayerPrefs.SetFloat("Apsalar_IAP_Total_Cost", num2);
              this.updateSpend(num2);
              // Analytics events carry the local file price rather than the store price.
              RYRobinHoodEventManager.SharedInstance().SendInAppEvent(this.m_offerAnalyticsName, this.m_storeSpecificID, this.m_localfilePrice);
              RYRobinHoodEventManager.SharedInstance().OfferPurchased(this.m_campaignID);
              RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents(this.m_offerAnalyticsName, this.m_storeSpecificID, this.m_localfilePrice, this.goldCounts, this.starCounts);
              RYSpecialOfferManagerBundle.SharedInstance().OfferPurchased(this.m_campaignID);
              RYUserConfigManager.SharedInstance().IN_APP_PURCHASE = true;
              RYAnalyticsEventManager.SharedInstance().PurchaseEvent(true, this.m_offerAnalyticsName, this.m_storeSpecificID, msg);
              // Booster analytics go out last, after the purchase events.
              this.AnalyticsBoosterSourceEvent();
            }
            else
            {
              // On failure, nothing is credited and the screen stays open with the buy content
              // shown again.
              RYAnalyticsEventManager.SharedInstance().PurchaseEvent(false, this.m_offerAnalyticsName, this.m_storeSpecificID, msg);
              this.DisplayPurchaseFailedDialogue();
            }
          }), this.m_currentOfferDetail.mCompaignID, this.m_currentOfferDetail.mOfferType);
        }
        else
        {
          this.OnBackButtonClick();
          this.DisplayNoNetworkDialogue();
        }
      })));
    }
    catch
    {
    }
  }

  /// <summary>
  /// Builds the booster part of the credit payload with the short keys sw, pi, cb, mw and ul,
  /// leaving out zero counts. An offer without boosters gives an empty map that the caller still
  /// fills with gold, stars or chef.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, object> GetBoosterItemsToBeCredited()
  {
    System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
    if (this.swaperCount > 0)
      dictionary.Add("sw", (object) this.swaperCount);
    if (this.pickerCount > 0)
      dictionary.Add("pi", (object) this.pickerCount);
    if (this.cbCount > 0)
      dictionary.Add("cb", (object) this.cbCount);
    if (this.MagicCount > 0)
      dictionary.Add("mw", (object) this.MagicCount);
    if (this.unlimitedDuration > 0)
      dictionary.Add("ul", (object) this.unlimitedDuration);
    return dictionary;
  }

  /// <summary>
  /// Reports the boosters gained under m_analyticsNameForBoosterSource. Unlimited lives are not
  /// included, and no event is sent when all four counts are zero.
  /// </summary>
  private void AnalyticsBoosterSourceEvent()
  {
    System.Collections.Generic.Dictionary<Almevia.VirtualPurchaseItems, int> collections = new System.Collections.Generic.Dictionary<Almevia.VirtualPurchaseItems, int>();
    if (this.swaperCount > 0)
      collections.Add(Almevia.VirtualPurchaseItems.eSwapper, this.swaperCount);
    if (this.cbCount > 0)
      collections.Add(Almevia.VirtualPurchaseItems.eColorBomb, this.cbCount);
    if (this.pickerCount > 0)
      collections.Add(Almevia.VirtualPurchaseItems.eSmasher, this.pickerCount);
    if (this.MagicCount > 0)
      collections.Add(Almevia.VirtualPurchaseItems.eMagicWand, this.MagicCount);
    if (collections.Count <= 0)
      return;
    RYAnalyticsEventManager.SharedInstance().BoosterSources(this.m_analyticsNameForBoosterSource, collections);
  }

  /// <summary>
  /// Dialogue settings are passed as a dictionary of alert type and localization keys to the shared
  /// simple dialogue.
  /// </summary>
  private void DisplayNoNetworkDialogue()
  {
    System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
    dictionary.Add("alert_type", (object) Almevia.SimpleAlertTypes.eNoNetwork);
    dictionary.Add("title", (object) "no_network_title");
    dictionary.Add("desc", (object) "no_network_desc");
    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
  }

  /// <summary>
  /// Failure dialogue with the sad BOB animation; nothing else about the purchase is passed.
  /// </summary>
  private void DisplayPurchaseFailedDialogue()
  {
    System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
    dictionary.Add("alert_type", (object) Almevia.SimpleAlertTypes.eCommonSlideInPanel);
    dictionary.Add("title", (object) "purchase_failed");
    dictionary.Add("desc", (object) "purchase_failed_desc");
    dictionary.Add("bob_animation_name", (object) "sad");
    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
  }

  /// <summary>
  /// Success dialogue. Booster packs add their reward map, chef offers add the chef id, and every
  /// type gets the star and gold icons and counts, even when a count is 0.
  /// </summary>
  private void DisplayPurchaseSuccessDialogue()
  {
    System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
    dictionary.Add("alert_type", (object) Almevia.SimpleAlertTypes.eCommonIAPSuccessDialogue);
    dictionary.Add("title", (object) "purchase_success");
    dictionary.Add("desc", (object) this.m_purchaseSucessDesc);
    dictionary.Add("bob_animation_name", (object) "encouraging");
    switch (this.m_currentOfferDetail.mOfferType)
    {
      case RYSpecialOfferManagerBundle.OfferType.eStarPackWithBoosters:
      case RYSpecialOfferManagerBundle.OfferType.eGoldPackWithBoosters:
        dictionary.Add("combo_items_decn", (object) this.m_currentOfferDetail.mRewards);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eChefWithBoosters:
        dictionary.Add("combo_items_decn", (object) this.m_currentOfferDetail.mRewards);
        dictionary.Add("chefIdOfPurchase", (object) this.m_currentOfferDetail.mChef_id);
        break;
      case RYSpecialOfferManagerBundle.OfferType.eSeasonalChef:
        dictionary.Add("chefIdOfPurchase", (object) this.m_currentOfferDetail.mChef_id);
        break;
    }
    dictionary.Add("purchased_item_star", (object) this.m_boosterPannelStarImage);
    dictionary.Add("purchased_item_gold", (object) this.m_boosterPannelGoldImage);
    dictionary.Add("iapItemCount_star", (object) this.starCounts);
    dictionary.Add("iapItemCount_gold", (object) this.goldCounts);
    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
  }

  /// <summary>
  /// Adds the given value to the user's stored total spend.
  /// </summary>
  private void updateSpend(float val)
  {
    float totalSpendByUser = RYUserConfigManager.SharedInstance().getTotalSpendByUser() + val;
    RYUserConfigManager.SharedInstance().setTotalSpendByUser(totalSpendByUser);
  }

  /// <summary>
  /// Shows or hides the spinning loading image. Any running tween on it is killed first, so
  /// repeated calls never stack rotations and hiding stops the spin. When enabled, it rotates by
  /// -360 degrees relative each second and repeats without end, since -1 loops means infinite.
  /// </summary>
  private void EnableLoading(bool enable)
  {
    this.m_commonAssets.m_loadingImage.SetActive(enable);
    DG.Tweening.ShortcutExtensions.DOKill((UnityEngine.Component) this.m_commonAssets.m_loadingImage.transform);
    if (!enable)
      return;
    DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Tweener>(DG.Tweening.TweenSettingsExtensions.SetRelative<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DORotate(this.m_commonAssets.m_loadingImage.transform, new UnityEngine.Vector3(0.0f, 0.0f, -360f), 1f)), -1);
  }

  /// <summary>
  /// Shows or hides the tint and the BOB spine over the screen; the spine is reassigned and
  /// replayed each time it is shown.
  /// </summary>
  public void EnableBobLoadingAnimation(bool val)
  {
    this.m_commonAssets.m_LoadingTintObj.SetActive(val);
    ((UnityEngine.Component) this.m_commonAssets.m_specialOfferBOBSpine).gameObject.SetActive(val);
    if (!val)
      return;
    this.SetUpSpecialOfferSpine();
  }

  private void SetUpSpecialOfferSpine()
  {
    // Uses m_animationName and m_spineName as last set by InitializeScreen.
    this.m_commonAssets.m_specialOfferBOBSpine.AssignSpecialOfferUIProperties();
    this.m_commonAssets.m_specialOfferBOBSpine.PlayAnimation(this.m_animationName, this.m_spineName);
  }

  /// <summary>
  /// Recovers the price before a discount, price / (1 - percentage / 100). Example: 6.00 at 25
  /// percent off gives 600 / 75 = 8.00. A percentage of 0 returns the price unchanged, and 100
  /// makes the divisor zero, giving float infinity.
  /// </summary>
  private float GetPercentOfPrice(float percentage, float price) => price * 100f / (100f - percentage);

  /// <summary>
  /// Formats a span with its two largest units: days and hours, hours and minutes, minutes and
  /// seconds, or seconds alone; the leading unit gets two digits from 10 up. Examples: 1 day 5
  /// hours gives 1D:05H, 12 days 3 hours gives 12D:03H, and 45 minutes 7 seconds gives 45M:07S. A
  /// span under one second, or a negative one, gives an empty string.
  /// </summary>
  private string timeDisplay(System.TimeSpan span)
  {
    string str;
    if (span.TotalDays >= 1.0)
    {
      str = span.TotalDays < 10.0 ? "{0:0}D:{1:00}H" : "{0:00}D:{1:00}H";
      str = string.Format(str, (object) span.Days, (object) span.Hours);
    }
    else if (span.TotalHours >= 1.0)
    {
      str = span.TotalHours < 10.0 ? "{0:0}H:{1:00}M" : "{0:00}H:{1:00}M";
      str = string.Format(str, (object) span.Hours, (object) span.Minutes);
    }
    else if (span.TotalMinutes >= 1.0)
    {
      str = span.TotalMinutes < 10.0 ? "{0:0}M:{1:00}S" : "{0:00}M:{1:00}S";
      str = string.Format(str, (object) span.Minutes, (object) span.Seconds);
    }
    else if (span.TotalSeconds >= 1.0)
    {
      str = span.TotalSeconds < 10.0 ? "{0:0}S" : "{0:00}S";
      str = string.Format(str, (object) span.Seconds);
    }
    else
      str = string.Empty;
    return str;
  }

  /// <summary>
  /// Inspector references shared by all offer types. The reward slot array is addressed at indexes
  /// 0 to 3, and the bottom arrays at each index below the active offer count. The two offer button
  /// arrays are read in parallel by the same index.
  /// </summary>
  [System.Serializable]
  private class RobinHoodCommonAssets
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_titleText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_offerValidForText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_timerText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_buyText;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_boosterMainPanel;
    [UnityEngine.SerializeField]
    public UnityEngine.Transform m_boosterParentTrans;
    [UnityEngine.SerializeField]
    public RYUIScreenSpecialOfferBundle.RobinHoodBoosterDetails[] m_BoosterDeatils;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_off_parent;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Text m_oldPrice;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Text m_newPrice;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_percentageText;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image[] m_offerButtons;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image[] m_offerButtonsTimerImage;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI[] m_offerTimerTextBottom;
    /// <summary>
    /// At each bottom index, SetUpOfferSpineBottem shows exactly one entry from the BOB, melon,
    /// seasonal chef and chef image arrays.
    /// </summary>
    [UnityEngine.SerializeField]
    public RYSpineUISpecialOfferBOB[] m_specialOfferBOBSpineBottem;
    [UnityEngine.SerializeField]
    public RYSpineUISpecialOfferMelon[] m_specialOfferMelonSpineBottem;
    [UnityEngine.SerializeField]
    public RYGenericUISpineAnimation[] m_specialOfferSeasonalChefSpineBottem;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image[] m_chefImageBottem;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_loadingImage;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_LoadingTintObj;
    /// <summary>
    /// Single BOB spine shown with the loading tint during a purchase.
    /// </summary>
    [UnityEngine.SerializeField]
    public RYSpineUISpecialOfferBOB m_specialOfferBOBSpine;
    /// <summary>
    /// Skeleton data for the star and gold currency spines, shared by the single-currency, combo
    /// and booster-pack panels.
    /// </summary>
    [UnityEngine.SerializeField]
    public Spine.Unity.SkeletonDataAsset m_itemDataAsset;
    /// <summary>
    /// Moved and rotated per offer type in InitializeScreen.
    /// </summary>
    [UnityEngine.SerializeField]
    public UnityEngine.Transform m_timerParentTrans;
    /// <summary>
    /// Normal and seasonal sprite pairs swapped by the seasonal display methods.
    /// </summary>
    [UnityEngine.Header("Seasonal Offer")]
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_titleBgLeft;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_titleBgRight;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_normalTitleSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_seasonalTitleSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_offTagBg;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_normalOffTagSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_seasonalOffTagSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_offRateTagBg;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_normaloffRateTagSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite m_seasonaloffRateTagSprite;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_seasonalChristmasTree;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_seasonalGiftImage;
  }

  /// <summary>
  /// References for the chef-with-boosters panel; its price text replaces the common buy text as
  /// the purchase button content.
  /// </summary>
  [System.Serializable]
  private class RobinHoodChefOfferBundle
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_chefName;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_infoCookingText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_infoCookingValue;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_powerText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_bonusRewardText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_boosterNameText;
    [UnityEngine.SerializeField]
    public RYSpineGridDemoAnimation m_GridAnim;
    [UnityEngine.SerializeField]
    public RYChefUI m_ChefSpine;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Text m_newPrice;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_chefPlatform;
    [UnityEngine.SerializeField]
    public UnityEngine.ParticleSystem m_confetti;
  }

  /// <summary>
  /// References for the seasonal chef panel. m_ChefSpine is still assigned to read booster data but
  /// is hidden in favour of m_chefImage.
  /// </summary>
  [System.Serializable]
  private class RobinHoodSeasonalChefOfferBundle
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_chefName;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_chefDescriptionText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_powerText;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_boosterNameText;
    [UnityEngine.SerializeField]
    public RYSpineGridDemoAnimation m_GridAnim;
    [UnityEngine.SerializeField]
    public RYChefUI m_ChefSpine;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Text m_newPrice;
    [UnityEngine.SerializeField]
    public UnityEngine.ParticleSystem m_confetti;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_chefImage;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_chefBoosterDesc;
  }

  /// <summary>
  /// References for star or gold packs with boosters; the spine and icon switch between star and
  /// gold per offer.
  /// </summary>
  [System.Serializable]
  private class RobinHoodCurrencyOfferBundle
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_itemImage;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_itemCreditCount;
    [UnityEngine.SerializeField]
    public RYGenericUISpineAnimation m_mainImageSpine;
  }

  /// <summary>
  /// References for the combo panel, one spine and one count per currency.
  /// </summary>
  [System.Serializable]
  private class RobinHoodComboOffer
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public RYGenericUISpineAnimation m_goldImageSpine;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_GoldCreditCount;
    [UnityEngine.SerializeField]
    public RYGenericUISpineAnimation m_starImageSpine;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_StarCreditCount;
  }

  /// <summary>
  /// References for the single-currency panel shared by star and gold packs.
  /// </summary>
  [System.Serializable]
  private class RobinHoodCurrencyOffer
  {
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject m_mainObject;
    [UnityEngine.SerializeField]
    public RYGenericUISpineAnimation m_ImageSpine;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_itemCreditCount;
  }

  /// <summary>
  /// One reward slot: SetUpBoosterPositionForCount moves m_mainObj and fills the image and the
  /// count text.
  /// </summary>
  [System.Serializable]
  private class RobinHoodBoosterDetails
  {
    public Almevia.ComboIAPItems m_boosterType;
    [UnityEngine.SerializeField]
    public UnityEngine.Transform m_mainObj;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Image m_mainImage;
    [UnityEngine.SerializeField]
    public TMPro.TextMeshProUGUI m_boosterCount;
  }
}
