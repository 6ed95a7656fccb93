/*
 * Device, app and player details written to JSON under short or snake_case keys through
 * JsonProperty on private fields. The constructor sets every field except the compression format.
 * SetCompression sets that format afterwards and returns the same instance, so it can be chained
 * after construction. The class has no getters, so outside code supplies these values only through
 * the constructor and SetCompression.
 */
using Newtonsoft.Json;

namespace ZaldaLia.ClanSystem
{
    public class ZaldaLiaCommonData
    {
        [JsonProperty("unique_id")]
        private string mUniqueId;
        [JsonProperty("version")]
        private string mVersion;
        [JsonProperty("store_version")]
        private string mStoreVersion;
        [JsonProperty("app_id")]
        private string mAppId;
        /// <summary>
        /// The constructor takes inStoreId before inLevel, the reverse of this field order, and
        /// both are ints, so swapped arguments still compile and send each value under the other
        /// key.
        /// </summary>
        [JsonProperty("level_num")]
        private int mLevelNo;
        [JsonProperty("store_id")]
        private int mStoreId;
        [JsonProperty("platform")]
        private string mPlatform;
        [JsonProperty("system_version")]
        private string mSystemVersion;
        [JsonProperty("device_name")]
        private string mDeviceName;
        [JsonProperty("lan")]
        private string mLanguage;
        /// <summary>
        /// The memory figures are strings, not numbers, so the caller's text is sent exactly as
        /// given.
        /// </summary>
        [JsonProperty("free_space_in_memory")]
        private string mFreeSpaceInMemory;
        [JsonProperty("total_memory")]
        private string mTotalMemory;
        [JsonProperty("total_internal_memory")]
        private string mTotalInternalMemory;
        [JsonProperty("total_external_memory")]
        private string mTotalExernalMemory;
        [JsonProperty("device_model")]
        private string mDeviceModel;
        [JsonProperty("android_advid")]
        private string mAndroidAdvertisementId;
        [JsonProperty("ios_idfa")]
        private string mIOSAdvertisementId;
        [JsonProperty("fbid")]
        private string mFacebookId;
        /// <summary>
        /// Gender is an int, so a value of 0 is left out when serialized with settings that skip
        /// default values, as JsonWrapper's do.
        /// </summary>
        [JsonProperty("gender")]
        private int mGender;
        [JsonProperty("gpgs_id")]
        private string mGooglePlayServiceId;
        [JsonProperty("gc_id")]
        private string mGameCenterId;
        /// <summary>
        /// The "cn" key carries the country id, and "lan" above carries the language.
        /// </summary>
        [JsonProperty("cn")]
        private string mCountryId;
        [JsonProperty("ddna_id")]
        private string mDDNAId;
        [JsonProperty("last_level_completed")]
        private string mLast_level_completed;
        [JsonProperty("payer_status")]
        private string mPayer_status;
        [JsonProperty("whale_status")]
        private string mWhale_status;
        [JsonProperty("conversion")]
        private string mConversion;
        [JsonProperty("config")]
        private string mConfig;
        [JsonProperty("pack_purchased")]
        private string mPack_purchased;
        [JsonProperty("event_type")]
        private string mEvent_type;
        [JsonProperty("user_churned_type")]
        private string mUser_churned_type;
        /// <summary>
        /// Protected, so subclasses can read or replace it. The constructor never sets it, so it
        /// stays null until SetCompression is called. With settings that ignore nulls, such as
        /// JsonWrapper's, the "compression" key is then left out of the JSON.
        /// </summary>
        [JsonProperty("compression")]
        protected string mCompressedFormat;

        /// <summary>
        /// Takes 31 positional arguments, most of them strings next to each other, so the compiler
        /// cannot catch two strings passed in the wrong order. Each parameter is copied to its
        /// field without checks, so null strings stay null.
        /// </summary>
        public ZaldaLiaCommonData(string inUniqueId, string inVersion, string inStoreVersion, string inAppId, int inStoreId, int inLevel, string inPlatform, string inSystemVersion, string inDeviceName, string inLanguage,
                                 string inFreeSpaceInMemory, string inTotalMemory, string inTotalInternalMemory, string inTotalExernalMemory, string inDeviceModel, string inAndroidAdvertisementId, string inIOSAdvertisementId, 
                                 string inFacebookId, int inGender, string inGooglePlayServiceId, string inGameCenterId, string inCountryId, string inDDNAId, string inLastLevelCompleted, string inPayerStatus, string inWhaleStatus,
                                 string inConversion, string inConfig, string inPackPurchased, string inEventType, string inUserChurnedType)
        {
            mUniqueId = inUniqueId;
            mVersion = inVersion;
            mStoreVersion = inStoreVersion;
            mAppId = inAppId;
            mLevelNo = inLevel;
            mStoreId = inStoreId;
            mPlatform = inPlatform;
            mSystemVersion = inSystemVersion;
            mDeviceName = inDeviceName;
            mLanguage = inLanguage;

            mFreeSpaceInMemory = inFreeSpaceInMemory;
            mTotalMemory = inTotalMemory;
            mTotalInternalMemory = inTotalInternalMemory;
            mTotalExernalMemory = inTotalExernalMemory;
            mDeviceModel = inDeviceModel;
            mAndroidAdvertisementId = inAndroidAdvertisementId;
            mIOSAdvertisementId = inIOSAdvertisementId;

            mFacebookId = inFacebookId;
            mGender = inGender;
            mGooglePlayServiceId = inGooglePlayServiceId;
            mGameCenterId = inGameCenterId;
            mCountryId = inCountryId;
            mDDNAId = inDDNAId;
            mLast_level_completed = inLastLevelCompleted;
            mPayer_status = inPayerStatus;
            mWhale_status = inWhaleStatus;
            mConversion = inConversion;
            mConfig = inConfig;
            mPack_purchased = inPackPurchased;
            mEvent_type = inEventType;
            mUser_churned_type = inUserChurnedType;
        }

        /// <summary>
        /// Returns this so a call can be chained, e.g. new
        /// ZaldaLiaCommonData(...).SetCompression(format) both builds the object and sets the
        /// format.
        /// </summary>
        public ZaldaLiaCommonData SetCompression(string compressionFormat)
        {
            mCompressedFormat = compressionFormat;
            return this;
        }
    }
}
