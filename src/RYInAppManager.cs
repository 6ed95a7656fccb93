using System;
using System.Collections.Generic;
using Almevia;
using Stores.Response.Android;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store, over Unity IAP. InitializePurchasing registers every product the configuration
/// sells: the shop packs (iap_details, by "android_id"), the special offer packs, the
/// subscriptions ("product_id") and the daily login streak regain packs, each with the game's own
/// price, shown when the store gives none. A purchase counts only when the store hands over a
/// receipt and the game server verifies it (RYServerInterface.VerifyReceipt); the buyer's callback
/// then gets true. A verified purchase that no screen is waiting for (a pending or restored one)
/// is credited here, through RYInAppDetailManager for a shop pack or from the items the screen
/// passed to BuyOfferPack. Subscriptions are valid while a store receipt for them exists and its
/// period, counted from the purchase, has not run out.
/// </summary>
public class RYInAppManager : IStoreListener
{
    /// <summary>The payer type stored in "Apsalar_Player_IAP_Type"; New is Player_IAP_Type.eUnKnown.</summary>
    public enum ePlayerType
    {
        New = 0
    }

    private class Purchase
    {
        public string mProductId;
        public string mName;
        public float mPrice;
        public Action<bool, string> mCallback;
        public int mCampaignId;
        public bool mIsSubscription;
        public bool mFreeTrial;
    }

    private static RYInAppManager mGlobalRef;
    private IStoreController mController;
    private bool mInitializing;
    private Action<bool> mInitCallback;
    private Purchase mPurchase;
    private readonly Dictionary<string, float> mOwnPrices = new Dictionary<string, float>();
    private readonly HashSet<string> mSubscriptions = new HashSet<string>();
    private readonly Dictionary<string, KeyValuePair<CurrencyType, int>> mShopPacks = new Dictionary<string, KeyValuePair<CurrencyType, int>>();
    private readonly Dictionary<string, Dictionary<string, object>> mOfferItems = new Dictionary<string, Dictionary<string, object>>();
    private readonly Dictionary<string, DateTime> mPurchaseDates = new Dictionary<string, DateTime>();

    public static RYInAppManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYInAppManager();
        }
        return mGlobalRef;
    }

    #region INITIALISATION
    public void InitializePurchasing(Action<bool> inCallback)
    {
        if (mInitializing)
            return;
        mInitializing = true;
        mInitCallback = inCallback;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        RYConfigManager config = RYConfigManager.SharedInstance();
        Dictionary<string, object> shop = config.InAppDetails;
        foreach (CurrencyType type in new[] { CurrencyType.eStars, CurrencyType.eGoldBars })
        {
            Dictionary<string, object> packs = shop == null || !shop.ContainsKey(((int)type).ToString()) ? null : shop[((int)type).ToString()] as Dictionary<string, object>;
            if (packs == null)
                continue;
            foreach (string id in packs.Keys)
            {
                object storeId = RYInAppDetailManager.SharedInstance().GetInAppData(Convert.ToInt32(id), type, InAppParam.eGoogleStoreId);
                if (storeId != null)
                    mShopPacks[storeId.ToString()] = new KeyValuePair<CurrencyType, int>(type, Convert.ToInt32(id));
            }
        }
        AddProducts(builder, shop, "android_id", ProductType.Consumable);
        AddProducts(builder, config.SpecialOfferDetailsBundle, "android_id", ProductType.Consumable);
        AddProducts(builder, config.GetSubscriptionDetailListAll(), "product_id", ProductType.Subscription);
        for (int day = 0; day < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays(); day++)
        {
            string id = RYDailyLoginConfig.SharedInstance().GetStreakRegainIapIdForDay(day);
            if (!string.IsNullOrEmpty(id))
            {
                builder.AddProduct(id, ProductType.Consumable);
                mOwnPrices[id] = RYDailyLoginConfig.SharedInstance().GetStreakRegainIapLocalPriceForDay(day);
            }
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>Registers every entry of a configuration tree that names a store product under inIdKey.</summary>
    void AddProducts(ConfigurationBuilder inBuilder, object inNode, string inIdKey, ProductType inType)
    {
        Dictionary<string, object> dict = inNode as Dictionary<string, object>;
        List<object> list = inNode as List<object>;
        if (dict != null && dict.ContainsKey(inIdKey) && dict[inIdKey] != null)
        {
            string id = dict[inIdKey].ToString();
            inBuilder.AddProduct(id, inType);
            mOwnPrices[id] = dict.ContainsKey("price") ? Convert.ToSingle(dict["price"]) : 0f;
            if (inType == ProductType.Subscription)
                mSubscriptions.Add(id);
        }
        else if (dict != null)
        {
            foreach (object child in dict.Values)
                AddProducts(inBuilder, child, inIdKey, inType);
        }
        else if (list != null)
        {
            foreach (object child in list)
                AddProducts(inBuilder, child, inIdKey, inType);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mController = controller;
        mInitializing = false;
        GameEventManager.Instance.OnEventInappInitialized();
        if (mInitCallback != null)
            mInitCallback(true);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        mInitializing = false;
        RYUtilities.LogText("RYInAppManager : store not initialised : " + error);
        if (mInitCallback != null)
            mInitCallback(false);
    }

    public bool isIAPManagerBusy()
    {
        return mInitializing || mPurchase != null;
    }
    #endregion

    #region PRICES
    Product FindProduct(string inProductId)
    {
        return mController == null || string.IsNullOrEmpty(inProductId) ? null : mController.products.WithID(inProductId);
    }

    /// <summary>
    /// The store's price of an offer pack: its price text when inFormatted, else the amount; null
    /// while the store has given none, so the offer screen shows the configured price.
    /// </summary>
    public object GetSpecialOfferCurrencyData(bool inFormatted, string inStoreId, int inOfferIndex)
    {
        Product product = FindProduct(inStoreId);
        if (product == null || string.IsNullOrEmpty(product.metadata.localizedPriceString))
            return null;
        return inFormatted ? (object)product.metadata.localizedPriceString : product.metadata.localizedPrice;
    }

    /// <summary>The store's price of a product, else the game's own price ("$0.99"; empty when unknown).</summary>
    public object GetSpecialOfferCurrencyDataShopScreen(bool inFormatted, string inProductId)
    {
        object storePrice = GetSpecialOfferCurrencyData(inFormatted, inProductId, -1);
        if (storePrice != null)
            return storePrice;
        float own;
        if (!mOwnPrices.TryGetValue(inProductId ?? string.Empty, out own))
            return inFormatted ? (object)string.Empty : 0m;
        return inFormatted ? (object)("$" + own.ToString("0.00")) : (decimal)own;
    }
    #endregion

    #region PURCHASE
    /// <summary>
    /// Buys a product. inCreditItems (store id to the items the pack gives) are kept, so a purchase
    /// that completes after the screen has gone is still credited. The callback gets whether the
    /// purchase was paid and verified, and a message. The campaign id, and whether it is a
    /// subscription in its free trial (taken before buying marks the pack used), go with the receipt.
    /// </summary>
    public void BuyOfferPack(string inProductId, string inName, float inPrice, Dictionary<string, object> inCreditItems, Action<bool, string> inCallback,
        int inCampaignID = 0, RYSpecialOfferManagerBundle.OfferType inOfferType = RYSpecialOfferManagerBundle.OfferType.eNone, bool inIsSubscription = false, bool inHasFreeTrial = false)
    {
        Product product = FindProduct(inProductId);
        if (isIAPManagerBusy() || product == null)
        {
            if (mController == null && !mInitializing)
                InitializePurchasing(null);
            if (inCallback != null)
                inCallback(false, product == null ? "product_unavailable" : "store_busy");
            return;
        }
        if (inCreditItems != null && inCreditItems.ContainsKey(inProductId))
            mOfferItems[inProductId] = inCreditItems[inProductId] as Dictionary<string, object>;
        mPurchase = new Purchase { mProductId = inProductId, mName = inName, mPrice = inPrice, mCallback = inCallback,
            mCampaignId = inCampaignID, mIsSubscription = inIsSubscription, mFreeTrial = inHasFreeTrial };
        mController.InitiatePurchase(product);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Purchase purchase = mPurchase;
        mPurchase = null;
        if (purchase != null && purchase.mCallback != null)
            purchase.mCallback(false, failureReason.ToString());
    }

    /// <summary>The store hands over a paid purchase; it is confirmed once the game server has verified the receipt.</summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Product product = e.purchasedProduct;
        string id = product.definition.id;
        Purchase purchase = mPurchase != null && mPurchase.mProductId == id ? mPurchase : null;
        float price = purchase != null ? purchase.mPrice : OwnPrice(id);
        VerifyReceipt(id, purchase != null ? purchase.mName : id, price, product.receipt, purchase, verified =>
        {
            if (verified)
            {
                mController.ConfirmPendingPurchase(product);
                mPurchaseDates[id] = Now();
                if (purchase == null)
                    Credit(id);
            }
            if (purchase != null)
            {
                mPurchase = null;
                if (purchase.mCallback != null)
                    purchase.mCallback(verified, verified ? "success" : "receipt_not_verified");
            }
        });
        return PurchaseProcessingResult.Pending;
    }

    float OwnPrice(string inProductId)
    {
        float price;
        return mOwnPrices.TryGetValue(inProductId, out price) ? price : 0f;
    }

    void VerifyReceipt(string inProductId, string inName, float inPrice, string inReceipt, Purchase inPurchase, Action<bool> inVerified)
    {
        RYUserConfigManager user = RYUserConfigManager.SharedInstance();
        KeyValuePair<CurrencyType, int> pack;
        mShopPacks.TryGetValue(inProductId, out pack);
        bool isSubscription = mSubscriptions.Contains(inProductId) || (inPurchase != null && inPurchase.mIsSubscription);
        SubscriptionInfo subscription = isSubscription ? new SubscriptionInfo(inProductId) : null;
        bool freeTrial = inPurchase != null && inPurchase.mIsSubscription ? inPurchase.mFreeTrial : subscription != null && subscription.FREE_TRIAL_DURATION > 0 && !user.IsPackUsedAlready(subscription.PACK_ID);
        Product product = FindProduct(inProductId);
        string currency = product == null || string.IsNullOrEmpty(product.metadata.isoCurrencyCode) ? "USD" : product.metadata.isoCurrencyCode;
        int days = RYAnalyticsEventManager.InstallDays();
        int level = user.LevelProgress.Count + 1;
        RYServerInterface.SharedInstance().VerifyReceipt(inPurchase != null ? inPurchase.mCampaignId : 0, false, user.GetUserAttributionStatus(), days, inProductId, currency, level,
            user.getFailedAttemptCountForLevel(level) + 1, inName, (int)pack.Key, pack.Value, inPrice,
            RYAnalyticsEventManager.SharedInstance().GetWhaleStatus(), user.GetPayerStatus(), user.GetIAPCount() == 0 ? "Yes" : "No",
            "Level_" + user.LevelProgress.Count.ToString("D3"), days.ToString("D3"), freeTrial, isSubscription, inReceipt, null,
            response => inVerified(response != null && response.m_status == eResponseStatus.Success));
    }

    /// <summary>A verified purchase no screen waits for, or a shop pack's cell, credits this: the pack's currency, boosters and unlimited lives.</summary>
    public void Credit(string inProductId)
    {
        RYUserConfigManager user = RYUserConfigManager.SharedInstance();
        KeyValuePair<CurrencyType, int> pack;
        Dictionary<string, object> items;
        if (mShopPacks.TryGetValue(inProductId, out pack))
        {
            RYInAppDetailManager details = RYInAppDetailManager.SharedInstance();
            int count = Convert.ToInt32(details.GetInAppData(pack.Value, pack.Key, InAppParam.eProductCount)) + details.GetExtraCurrencyCount(pack.Key, pack.Value);
            user.SetUserBalance(pack.Key, user.GetUserBalance(pack.Key) + count);
            items = details.GetBoostersFromComboPack(pack.Key, pack.Value);
            int hours = Convert.ToInt32(details.GetInAppData(pack.Value, pack.Key, InAppParam.eUnlimitedLivesDurationHours));
            if (hours > 0)
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(hours * 60, false, 0);
        }
        else if (mOfferItems.TryGetValue(inProductId, out items) && items != null)
        {
            if (items.ContainsKey("gold"))
                user.SetUserBalance(CurrencyType.eGoldBars, user.GetUserBalance(CurrencyType.eGoldBars) + Convert.ToInt32(items["gold"]));
            if (items.ContainsKey("stars"))
                user.SetUserBalance(CurrencyType.eStars, user.GetUserBalance(CurrencyType.eStars) + Convert.ToInt32(items["stars"]));
            mOfferItems.Remove(inProductId);
        }
        if (items == null)
            return;
        foreach (KeyValuePair<string, object> item in items)
        {
            int booster;
            if (int.TryParse(item.Key, out booster))
                user.SetUserInGameBoosterCount((VirtualPurchaseItems)booster, user.GetUserInGameBoosterCount((VirtualPurchaseItems)booster) + Convert.ToInt32(item.Value));
        }
    }
    #endregion

    #region RECEIPTS_AND_SUBSCRIPTIONS
    static DateTime Now()
    {
        return PlayerPrefs.HasKey("current_time_new") ? new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) : DateTime.Now;
    }

    /// <summary>
    /// The subscriptions the store holds a receipt for whose period (from the purchase, after the
    /// free trial when there is one) has not run out. inIsFromPurchase with inPurchaseTime dates a
    /// receipt just bought.
    /// </summary>
    public List<AndroidInAppPurchaseReceipt> GetValidSubscribedProductDataListAndroid(string inFrom, bool inIsFromPurchase = false, bool inIsRestore = false,
        bool inIsFreeTrialOver = false, double inFreeTrialMinutes = 0d, DateTime inPurchaseTime = default(DateTime))
    {
        List<AndroidInAppPurchaseReceipt> receipts = new List<AndroidInAppPurchaseReceipt>();
        foreach (string id in mSubscriptions)
        {
            Product product = FindProduct(id);
            if (product == null || !product.hasReceipt)
                continue;
            DateTime purchased;
            if (inIsFromPurchase && inPurchaseTime != default(DateTime))
                mPurchaseDates[id] = inPurchaseTime;
            if (!mPurchaseDates.TryGetValue(id, out purchased))
                continue;
            AndroidInAppPurchaseReceipt receipt = new AndroidInAppPurchaseReceipt();
            receipt.productID = id;
            receipt.purchaseDate = purchased;
            receipt.subscriptionExpirationDate = purchased.AddMinutes(inFreeTrialMinutes + new SubscriptionInfo(id).SUBSCRIPTN_DURATION);
            receipt.cancellationDate = DateTime.MinValue;
            if (receipt.subscriptionExpirationDate > Now())
                receipts.Add(receipt);
        }
        return receipts;
    }

    /// <summary>The restored subscription is still in its free trial.</summary>
    public bool RestoredFreeTrial()
    {
        List<AndroidInAppPurchaseReceipt> receipts = GetValidSubscribedProductDataListAndroid("RestoredFreeTrial");
        if (receipts.Count == 0)
            return false;
        SubscriptionInfo info = new SubscriptionInfo(receipts[0].productID);
        return !RYUserConfigManager.SharedInstance().IsPackUsedAlready(info.PACK_ID) && receipts[0].purchaseDate.AddMinutes(info.FREE_TRIAL_DURATION) > Now();
    }

    /// <summary>Asks the store for its current receipts; the callback gets whether the store answered.</summary>
    public void RefreshReciepts(bool inIsAutoRenewed, Action<bool> inCallback)
    {
        if (mController != null)
        {
            if (inCallback != null) inCallback(true);
            return;
        }
        InitializePurchasing(inCallback);
    }

    /// <summary>The callback gets whether the store holds any purchase to restore.</summary>
    public void RestorePurchases(Action<bool> inCallback)
    {
        bool found = false;
        if (mController != null)
        {
            foreach (Product product in mController.products.all)
                found |= product.hasReceipt;
        }
        if (inCallback != null)
            inCallback(found);
    }

    /// <summary>A renewal of the subscription found in the store's receipt is verified with the game server.</summary>
    public void OnSubscriptionRenewalVerifyRecipt(string inProductId, float inPrice, string inName)
    {
        Product product = FindProduct(inProductId);
        if (product != null && product.hasReceipt)
            VerifyReceipt(inProductId, inName, inPrice, product.receipt, null, verified => RYUtilities.LogText("RYInAppManager : renewal of " + inProductId + " verified : " + verified));
    }
    #endregion
}
