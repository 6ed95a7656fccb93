/*
 * Compares a server fingerprint of config hashes with a locally stored copy and downloads only the
 * config sections whose hash changed. UpdateGameConfigIfRequired requests the fingerprint.
 * ConfigFingerPrintHandler applies A/B-test and ID values, starts an attribution lookup, then
 * calls CheckForVersionUpgrade. That method decides whether to show an upgrade dialog, from server
 * data or cached details, and unless the upgrade is forced runs CheckForFreeOffer and
 * RequestUpdatedConfig. Downloaded sections are decoded, passed to RYConfigManager and buffered in
 * m_upgradeConfigRef. SaveUpdatedConfigToFile writes the buffer out later, at once or after a 0.1
 * second coroutine delay.
 */
#pragma warning disable 219

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine;

using Almevia;

public class RYConfigUpdateManager : MonoBehaviour
{
    #region PRIVATE_MEMBERS
    /// <summary>
    /// Shared instance, assigned either by Awake or by SharedInstance when it creates the component
    /// itself.
    /// </summary>
    private static RYConfigUpdateManager m_GlobalRef;

    /// <summary>
    /// Maps section name to the hash last taken from the server. It is loaded from the
    /// "game_config" file, updated by RequestUpdatedConfig before the download finishes, and
    /// written back by SaveConfig.
    /// </summary>
    private Dictionary<string, System.Object> m_FingerPrintDict;
    /// <summary>
    /// Single request name sent for any changed language section, so several changed language
    /// hashes produce only one entry in the download request.
    /// </summary>
    private string mLangaugeKey = "loc_details";
    /// <summary>
    /// Keys treated as language sections by IsLanguageKey. On request they collapse into
    /// mLangaugeKey, and on receipt they go to SetLanguageFileForSave instead of the write buffer.
    /// </summary>
    private List<string> mLanguagesJsonKeys = new List<string>
    {"en","en_d","de","de_d", "it", "it_d", "es", "es_d", "fr", "fr_d", "ch", "ch_d",
            "ja", "ja_d", "th", "th_d", "ko", "ko_d", "sch", "sch_d", "pt", "pt_d",
            "tr", "tr_d"};

    /// <summary>
    /// m_upgradeConfigRef buffers decoded sections by name until SaveUpdatedConfigToFile writes
    /// each one to its own file; it is replaced with a new dictionary for every downloaded batch.
    /// </summary>
    private Dictionary<string, System.Object> m_upgradeConfigRef, m_upgradeDetails;
    /// <summary>
    /// Set when a download batch arrives. SaveUpdatedConfigToFile writes only while it is set and
    /// clears it first, so repeated calls write at most once per batch.
    /// </summary>
    private bool m_shouldSaveUpdatedConfig;
    #endregion

    #region PUBLIC_MEMBERS_FUNCTIONS
    /// <summary>
    /// A component added through AddComponent runs Awake at once, so m_GlobalRef is set here for
    /// both created and scene-placed instances; only SharedInstance also loads the fingerprint.
    /// </summary>
    private void Awake()
    {
        m_GlobalRef = this;
    }

    /// <summary>
    /// Lazily creates a GameObject under the utility controller, adds this component and loads the
    /// stored fingerprint; every later call returns the same instance.
    /// </summary>
    public static RYConfigUpdateManager SharedInstance()
    {
        if( m_GlobalRef == null )
        {
            GameObject lController = RYUtilityManagerController.GetController();
            GameObject lGameObj = new GameObject( "RYConfigUpdateManager" );
            lGameObj.transform.SetParent( lController.transform );
            m_GlobalRef = lGameObj.AddComponent<RYConfigUpdateManager>();
            // Loads the hashes up front so RequestUpdatedConfig has stored values to compare
            // against.
            m_GlobalRef.LoadConfigFingerPrint();
        }
        return m_GlobalRef;
    }

    /// <summary>
    /// Entry point of the update cycle; the reply arrives in ConfigFingerPrintHandler.
    /// FetchAttributionStatus calls it again when the server's override A/B value differs, which
    /// restarts the whole cycle.
    /// </summary>
    public void UpdateGameConfigIfRequired()
    {
        int noOfLevelsPlayed = RYUserConfigManager.SharedInstance().LevelProgress.Count;
        // Clamps the played-level count to at least 1, so an empty progress list gives 1.
        noOfLevelsPlayed = noOfLevelsPlayed <= 0 ? 1 : noOfLevelsPlayed;

        RYServerInterface.SharedInstance().GetConfigFingerPrint( ConfigFingerPrintHandler );
    }

    /// <summary>
    /// Reads and parses the stored fingerprint file. A null parse result becomes an empty
    /// dictionary, which makes every key in the next server fingerprint count as new and get
    /// requested.
    /// </summary>
    private void LoadConfigFingerPrint()
    {
        String _s = RYUtilities.LoadFromFile( "game_config" );
        m_FingerPrintDict = ( Dictionary<string, System.Object> )MiniJSON.Json.Deserialize( _s );//Deserialized json

        m_FingerPrintDict = m_FingerPrintDict != null ? m_FingerPrintDict : new Dictionary<string, object>();
    }

    public void SaveConfig()
    {
        // Persists the fingerprint hashes under "game_config"; UpdateGameConfigHandler calls it once
        // the downloaded files have been taken in.
        RYUtilities.SaveToFile(
            "game_config",
            RYUtilities.GetUTF8EncodedBytes( Json.Serialize( m_FingerPrintDict ) ),
            Application.persistentDataPath,
            true );
    }
    #endregion

    #region PRIVATE_MEMBERS_FUNCTIONS
    /// <summary>
    /// inDict is the fingerprint response, or null when the connection failed. The server's
    /// "version_upgrade" entry is used when present, otherwise the cached VersionUpgradeDeatails. A
    /// dialog is shown only when the chosen entry's store_versions lists "1.8.2". A forced upgrade
    /// stops the free-offer check and the config download.
    /// </summary>
    private void CheckForVersionUpgrade(Dictionary<string, System.Object> inDict)
    {
        bool isVersionUpgradeSet = false;
        bool isVersionUpgradeForced = false;

        Dictionary<string, object> inDictTemp = RYConfigManager.SharedInstance().VersionUpgradeDeatails;

        // Captured before the cache is touched. A null inDict counts as having no server entry,
        // which sends the flow to the cached branch below.
        bool isMasterVersionUpgradeExist = inDict != null && inDict.ContainsKey("version_upgrade");

        // Clears the dialog state from any earlier run; displayVersionUpgrade or
        // displayAlertWithImageDialogue set it again when they run.
        RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED = false;
        RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE = false;
        RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL = null;

        // The server answered without an upgrade entry, so a cached entry that still lists "1.8.2"
        // is emptied and stored back, which keeps an old dialog from being shown.
        if (inDict != null && !inDict.ContainsKey("version_upgrade"))
        {
            if (inDictTemp != null && inDictTemp.Count > 0)
            {
                List<object> storeVersionArry = inDictTemp.ContainsKey("store_versions") ? inDictTemp["store_versions"] as List<object> : null;

                bool isLocalDataExist = false;
                if (storeVersionArry != null)
                {
                    foreach (object versionNum in storeVersionArry)
                    {
                        if (versionNum.ToString().Equals("1.8.2"))
                        {
                            isLocalDataExist = true;
                        }
                    }
                }

                if (isLocalDataExist)
                {
                    RYConfigManager.SharedInstance().VersionUpgradeDeatails.Clear();
                    RYConfigManager.SharedInstance().UpdateConfigDictionary("version_upgrade", RYConfigManager.SharedInstance().VersionUpgradeDeatails, false);
                }
            }
        }

        // Server path: the entry is saved into config, then store_versions is scanned for "1.8.2".
        if (isMasterVersionUpgradeExist)
        {
            RYAnalyticsEventManager.SharedInstance().isVersionUpgradeServerEnabled = true;
            // The `as` cast gives null for a non-dictionary value; nothing is then shown, and
            // isVersionUpgradeSet stays false.
            Dictionary<string, object> versionDict = inDict["version_upgrade"] as Dictionary<string, object> ;
            if (versionDict != null && versionDict.Count > 0)
            {
                RYConfigManager.SharedInstance().UpdateConfigDictionary("version_upgrade", versionDict, false);

                List<object> storeVersions = versionDict.ContainsKey("store_versions") ? versionDict["store_versions"] as List<object> : null;

                if (storeVersions != null)
                {
                    foreach (object versionNum in storeVersions)
                    {
                        if (versionNum.ToString().Equals("1.8.2"))
                        {
                            Dictionary<string, object> vDict = versionDict;
                            if (vDict != null || vDict.Count > 0)
                            {
                                // Missing fields fall back to eNone, 0, null, "version_upgrade" or
                                // "next_version". Convert.ToInt32 accepts MiniJSON's long values
                                // and numeric strings, so "reward_count": "50" gives rewardCount
                                // 50, while a non-numeric string throws.
                                VersionUpgradeType inUpgradeType = (vDict == null ||
                                                                    !vDict.ContainsKey("upgrade_type")) ?
                                                                    VersionUpgradeType.eNone :
                                                                    (VersionUpgradeType)(System.Convert.ToInt32(vDict["upgrade_type"]));

                                RewardTypes rewardType = (vDict == null ||
                                                          !vDict.ContainsKey("reward_currency")) ?
                                                         RewardTypes.eNone :
                                                         (RewardTypes)(System.Convert.ToInt32(vDict["reward_currency"]));

                                int rewardCount = (vDict == null || !vDict.ContainsKey("reward_count")) ? 0 : System.Convert.ToInt32(vDict["reward_count"]);
                                string desc = (vDict == null || !vDict.ContainsKey("upgrade_desc")) ? null : vDict["upgrade_desc"].ToString();
                                int shouldReward = (vDict == null || !vDict.ContainsKey("should_incentivise")) ? 0 : System.Convert.ToInt32(vDict["should_incentivise"]);
                                string title = (vDict == null || !vDict.ContainsKey("title")) ? "version_upgrade" : vDict["title"].ToString();
                                string next_version = (vDict == null || !vDict.ContainsKey("next_version")) ? "next_version" : vDict["next_version"].ToString();

                                // A forced type records the matched version under
                                // version_upgrade_no and sets the flag that skips
                                // CheckForFreeOffer and RequestUpdatedConfig at the end.
                                if (inUpgradeType == VersionUpgradeType.eForced)
                                {
                                    PlayerPrefs.SetString("version_upgrade_no", versionNum.ToString());

                                    isVersionUpgradeForced = true;
                                }

                                displayVersionUpgrade(inUpgradeType, title, desc, rewardType, rewardCount, shouldReward, next_version);

                                isVersionUpgradeSet = true;
                                // Saved for CheckVersionUpgraded on a later run. When the entry
                                // has no next_version, the literal "next_version" is stored.
                                PlayerPrefs.SetString("next_version", next_version.ToString());
                            }
                            // Stops at the first match, so each call shows at most one upgrade
                            // dialog.
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Cached path, reached on connection failure or when the server sent no entry; it only
            // acts when cached details remain.
            if (inDictTemp != null && inDictTemp.Count > 0)
            {
                RYAnalyticsEventManager.SharedInstance().isVersionUpgradeServerEnabled = false;

                if (inDictTemp != null || inDictTemp.Count > 0)
                {
                    // Stays true when no store version equals "1.8.2"; the cache is then emptied.
                    // It is checked only when store_versions exists, so a cache without that list
                    // is left as it is.
                    bool masterUpdateFlag = true;
                    List<object> storeVersionArry = inDictTemp.ContainsKey("store_versions") ? inDictTemp["store_versions"] as List<object> : null;
                    if (storeVersionArry != null)
                    {
                        foreach (object versionNum in storeVersionArry)
                        {
                            if (versionNum.ToString().Equals("1.8.2"))
                            {
                                Dictionary<string, object> vDict = (RYConfigManager.SharedInstance().VersionUpgradeDeatails == null) ? null :
                                                                    RYConfigManager.SharedInstance().VersionUpgradeDeatails;
                                if (vDict != null || vDict.Count > 0)
                                {
                                    VersionUpgradeType inUpgradeType = (vDict == null ||
                                                                        !vDict.ContainsKey("upgrade_type")) ?
                                                                        VersionUpgradeType.eNone :
                                                                        (VersionUpgradeType)(System.Convert.ToInt32(vDict["upgrade_type"]));

                                    RewardTypes rewardType = (vDict == null ||
                                                              !vDict.ContainsKey("reward_currency")) ?
                                                             RewardTypes.eNone :
                                                             (RewardTypes)(System.Convert.ToInt32(vDict["reward_currency"]));

                                    int rewardCount = (vDict == null || !vDict.ContainsKey("reward_count")) ? 0 : System.Convert.ToInt32(vDict["reward_count"]);
                                    string desc = (vDict == null || !vDict.ContainsKey("upgrade_desc")) ? null : vDict["upgrade_desc"].ToString();
                                    string title = (vDict == null || !vDict.ContainsKey("title")) ? "version_upgrade" : vDict["title"].ToString();
                                    int shouldReward = (vDict == null || !vDict.ContainsKey("should_incentivize")) ? 0 : System.Convert.ToInt32(vDict["should_incentivize"]);
                                    string next_version = (vDict == null || !vDict.ContainsKey("next_version")) ? "next_version" : vDict["next_version"].ToString();

                                    if (inUpgradeType == VersionUpgradeType.eForced)
                                    {
                                        PlayerPrefs.SetString("version_upgrade_no", versionNum.ToString());

                                        isVersionUpgradeForced = true;
                                    }

                                    displayVersionUpgrade(inUpgradeType, title, desc, rewardType, rewardCount, shouldReward, next_version);

                                    isVersionUpgradeSet = true;
                                    PlayerPrefs.SetString("next_version", next_version.ToString());
                                }

                                // Records that the dialog came from cached data and ends the scan
                                // at this match.
                                RYAnalyticsEventManager.SharedInstance().isVersionUpgradeLocalEnabled = true;
                                masterUpdateFlag = false;
                                break;
                            }
                        }

                        if (masterUpdateFlag)
                        {
                            RYAnalyticsEventManager.SharedInstance().isVersionUpgradeLocalEnabled = false;

                            RYConfigManager.SharedInstance().VersionUpgradeDeatails.Clear();
                            RYConfigManager.SharedInstance().UpdateConfigDictionary("version_upgrade", RYConfigManager.SharedInstance().VersionUpgradeDeatails, false);
                        }
                    }
                }
            }
        }

        // With no dialog set, the forced-upgrade marker is dropped and CheckVersionUpgraded may
        // queue a reward message from an earlier upgrade.
        if (!isVersionUpgradeSet)
        {
            try
            {
                PlayerPrefs.DeleteKey("version_upgrade_no");
            }
            catch
            {
            }


            CheckVersionUpgraded();
        }

        // A null inDict still gets here: CheckForFreeOffer then sets isFreeOffers false and
        // RequestUpdatedConfig returns at once.
        if (!isVersionUpgradeForced)
        {
            CheckForFreeOffer(inDict);

            RequestUpdatedConfig(inDict);
        }
    }

    /// <summary>
    /// Builds a free credit only when none is held yet. reward_items maps numeric reward-type keys
    /// to counts, and counts of 0 or less are dropped: {"3":"2","5":0} gives one entry, type 3 with
    /// count 2. If every item is dropped, no credit is stored.
    /// </summary>
    private void CheckForFreeOffer(Dictionary<string, object> responseDict)
    {
        if ((responseDict != null) &&
            responseDict.ContainsKey("free_offer") &&
            (RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT == null))
        {
            RYAnalyticsEventManager.SharedInstance().isFreeOffers = true;
            Dictionary<string, object> orderInfo = responseDict["free_offer"] as Dictionary<string, object> ;
            if (orderInfo != null)
            {
                int offer_id = !orderInfo.ContainsKey("offer_id") ? -1 : System.Convert.ToInt32(orderInfo["offer_id"]);
                string offer_desc = !orderInfo.ContainsKey("offer_desc") ? string.Empty : orderInfo["offer_desc"].ToString();
                string offer_title = !orderInfo.ContainsKey("offer_title") ? string.Empty : orderInfo["offer_title"].ToString();
                Dictionary<AppleWatchRewardType, int> creditItemDict = new Dictionary<AppleWatchRewardType, int>();
                Dictionary<string, object> items = !orderInfo.ContainsKey("reward_items") ? null : orderInfo["reward_items"] as Dictionary<string, object> ;
                if (items != null)
                {
                    int cnt = 0;
                    foreach (KeyValuePair<string, object> item in items)
                    {
                        cnt = System.Convert.ToInt32(item.Value);
                        if (cnt > 0)
                        {
                            creditItemDict.Add((AppleWatchRewardType)System.Convert.ToInt32(item.Key), cnt);
                        }
                    }
                }

                if (creditItemDict.Count > 0)
                {
                    FreeCredit freeCreditData = new FreeCredit(offer_id, offer_title, offer_desc, FreeCreditType.eCustomerSupport, creditItemDict);
                    RYRemyExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT = freeCreditData;
                }
            }
        }
        else
        {
            // Also reached when a credit is already held, so the flag reads false even though the
            // earlier credit remains.
            RYAnalyticsEventManager.SharedInstance().isFreeOffers = false;
        }
    }

    private void ConfigFingerPrintHandler( RYServerResponse response )
    {
        // An instance that came from a scene through Awake has no fingerprint loaded yet, so it is
        // loaded here before any comparison.
        if( m_FingerPrintDict == null )
            LoadConfigFingerPrint();

        if( response.m_status == eResponseStatus.Success )
        {
            RYUtilities.LogText( "Downaloaded Congfig File" );
            RYAnalyticsEventManager.SharedInstance().isFingerPrintDownloaded = true;

            // Runs alongside the config check; its callback may restart the cycle through
            // UpdateGameConfigIfRequired.
            FetchAttributionStatus();

            Dictionary<string, object> responseData = response.m_data == null ? null : response.m_data as Dictionary<string, object> ;//Deserialized json

            if (responseData != null && responseData.Count > 0)
            {
                // Both keys set the same A/B value; overide_config is applied second, so it wins
                // when both are present.
                if (responseData.ContainsKey("abtest_config"))
                    RYUserConfigManager.SharedInstance().SetABTestingConfig(System.Convert.ToInt32(responseData["abtest_config"]));
                if (responseData.ContainsKey("overide_config"))
                    RYUserConfigManager.SharedInstance().SetABTestingConfig(System.Convert.ToInt32(responseData["overide_config"]));

                if (responseData.ContainsKey("mongo_id"))
                    RYUtilities.SetKeyChainUniqueId(Convert.ToString(responseData["mongo_id"]));
            }

            // responseData may be null or empty here; an empty dictionary behaves like a reply
            // without upgrade, offer or fingerprint entries.
            CheckForVersionUpgrade(responseData);
        }
        else if( response.m_status == eResponseStatus.FailedToConnect )
        {
            // Statuses other than Success and FailedToConnect reach neither branch, so no upgrade
            // check and no config sync happen for them.
            RYAnalyticsEventManager.SharedInstance().isFingerPrintDownloaded = false;
            RYUtilities.LogText( " \u2620 Finger Print Failed To download \u2620" );
            // Null sends the upgrade check down the cached-details path and makes
            // RequestUpdatedConfig return early.
            CheckForVersionUpgrade(null);
        }
    }

    /// <summary>
    /// Asks the server only while no attribution status is stored locally, and stores a non-null
    /// status when one comes back. A returned override_config that differs from the local A/B value
    /// is saved, and the update cycle is rerun so sections for the new group are fetched.
    /// </summary>
    public void FetchAttributionStatus()
    {
        string isAttributed = RYUserConfigManager.SharedInstance().GetUserAttributionStatus();
        if(string.IsNullOrEmpty(isAttributed))
        {
            RYServerInterface.SharedInstance().FetchAttributionStatus(resp=>{
                if( resp.m_status == eResponseStatus.Success )
                {
                    if (resp.m_data != null)
                    {
                        Dictionary<string, object> attributionRespData = resp.m_data as Dictionary<string, object>;

                        if (attributionRespData != null)
                        {
                            if (attributionRespData.ContainsKey("attribution_status"))
                            {
                                string attributedStatus = attributionRespData["attribution_status"] == null ? null : attributionRespData["attribution_status"].ToString();

                                if (attributedStatus != null)
                                {
                                    RYUserConfigManager.SharedInstance().SetUserAttributionStatus(attributedStatus);
                                }
                            }

                            if (attributionRespData.ContainsKey("override_config"))
                            {
                                int abtestId = System.Convert.ToInt32(attributionRespData["override_config"]);
                                int localAbtest = RYUserConfigManager.SharedInstance().GetABTestingConfig();
                                if(localAbtest != abtestId)
                                {
                                    RYUserConfigManager.SharedInstance().SetABTestingConfig(abtestId);
                                    UpdateGameConfigIfRequired();
                                }
                            }
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Builds the list of section names to download by comparing server hashes with
    /// m_FingerPrintDict, recording each new hash as it goes.
    /// </summary>
    private void RequestUpdatedConfig( Dictionary<string, System.Object> responseData )
    {
        if( responseData == null )
            return;


        if(m_FingerPrintDict == null)
        {
            m_FingerPrintDict = new Dictionary<string,object>();
        }
        List<System.Object> requestedNames = new List<System.Object>();

        Dictionary<string, System.Object> masterHashTable = null; //Master hash  table

        try
        {
            // The indexer throws when "fingerprint" is missing; the catch leaves the table null,
            // so nothing is requested and the analytics counters are reset below.
            masterHashTable = responseData["fingerprint"] as Dictionary<string, System.Object> ;
        }
        catch
        {

        }

        if( masterHashTable != null )
        {
            //If local file not exist, request entire content
            //use foreach because we want to compare between server and local file
            foreach( KeyValuePair<string, System.Object> keyValuePair in masterHashTable )
            {
                string key = keyValuePair.Key;

                // level_details is never requested and never recorded in the fingerprint.
                if (key == "level_details")
                    continue;

                // For a known key, a download is requested only when the new hash is a string that
                // differs from the stored one; non-string hashes are skipped. Example: stored "a1"
                // and server "b2" means the key is requested and "b2" is stored.
                if( m_FingerPrintDict.ContainsKey( key ) )
                {
                    string updatedValue = keyValuePair.Value as string ;

                    if( updatedValue != null )
                    {
                        string previousValue = m_FingerPrintDict == null
                                               || !m_FingerPrintDict.ContainsKey( key )
                                               ? string.Empty
                                               : m_FingerPrintDict[ key ] as string ;

                        //previous value is string
                        if( !updatedValue.Equals( previousValue ) )
                        {
                            // Language keys collapse into one name: changed "de" and "fr_d" give a
                            // single "loc_details" entry.
                            if( IsLanguageKey( key ) )
                            {
                                if( !requestedNames.Contains( mLangaugeKey ) )
                                    requestedNames.Add( mLangaugeKey );
                            }
                            else
                                requestedNames.Add( key );

                            // The new hash is stored before the download returns. SaveConfig runs
                            // only on a successful download, so after a failed one the file keeps
                            // the old hash while memory holds the new one, and a later run in the
                            // same session will not request that key again.
                            m_FingerPrintDict[ key ] = updatedValue;
                        }
                    }
                }
                else
                {
                    if( IsLanguageKey( key ) )
                    {
                        if( !requestedNames.Contains( mLangaugeKey ) )
                            requestedNames.Add( mLangaugeKey );
                    }
                    else
                        requestedNames.Add( key );

                    // An unseen key is requested and stored with its raw value, whatever type it
                    // has.
                    m_FingerPrintDict.Add( keyValuePair.Key, keyValuePair.Value );
                }
            }
        }

        if( requestedNames.Count > 0 )
            RYServerInterface.SharedInstance().FetchUpdateConfigs( requestedNames, UpdateGameConfigHandler );
        else
        {
            // Nothing changed, so analytics report zero downloaded files.
            RYAnalyticsEventManager.SharedInstance().totalFilesDownloaded = 0;
            RYAnalyticsEventManager.SharedInstance().filesDownloadedNames = "None";
        }
    }

    public void DownloadAppleWatchRewards()
    {
    }

    public bool IsLanguageKey( string key )
    {
        bool ret = mLanguagesJsonKeys != null && mLanguagesJsonKeys.Contains( key );
        return ret;
    }

    /// <summary>
    /// Applies a batch of downloaded sections from "game_config". A countdown flags the last entry
    /// so UpdateConfigDictionary gets true only once: with 3 entries the count goes 2, 1, 0, and
    /// the third is last. Responses that are not Success are ignored.
    /// </summary>
    private void UpdateGameConfigHandler( RYServerResponse response )
    {
        if( response.m_status == eResponseStatus.Success )
        {
            Dictionary<string, object> responseData = response.m_data as Dictionary<string, object> ;

            Dictionary<string, System.Object> configDict = !responseData.ContainsKey( "game_config" ) ? null : responseData[ "game_config" ] as Dictionary<string, object> ;
            int updateConfigCount = configDict == null ? 0 : configDict.Count;

            RYAnalyticsEventManager.SharedInstance().totalFilesDownloaded = updateConfigCount;
            string allDownloadedFiles = String.Empty;

            bool isLastFile = false;

            if( configDict != null )
            {
                //after all updates we can save to file so every thing we can add here.so that it would not create file for every config update
                m_shouldSaveUpdatedConfig = true;
                // A new buffer for each batch; anything from an earlier batch not yet written is
                // dropped here. UpdateGameConfigAndSave relies on this being non-null.
                m_upgradeConfigRef = new Dictionary<string, object>();
                foreach( KeyValuePair<string, System.Object> keyValuePair in configDict )
                {
                    updateConfigCount--;

                    if( updateConfigCount == 0 )
                        isLastFile = true;

                    UpdateGameConfigAndSave( keyValuePair, isLastFile );
                    // Builds a space-separated list with a leading space, such as " a b".
                    allDownloadedFiles = String.Format( "{0} {1}", allDownloadedFiles, keyValuePair.Key );
                }

                RYJournalManager.SharedInstance().JournalSetup( false );
                // Only the hashes are written here; the section files themselves wait until
                // SaveUpdatedConfigToFile is called.
                SaveConfig();
            }

            RYAnalyticsEventManager.SharedInstance().filesDownloadedNames = allDownloadedFiles;
        }
    }

    /// <summary>
    /// Applies an "iap_details" reply in the same way as a game config section: it is decompressed
    /// and parsed when possible, otherwise kept as the raw string. It is buffered only if that key
    /// is not buffered yet, but always pushed to RYConfigManager.
    /// </summary>
    private void UpdatInAppConfigHandler( RYServerResponse response )
    {
        if( response.m_status == eResponseStatus.Success
            && response.m_data != null )
        {
            Dictionary<string, object> responseData = response.m_data as Dictionary<string, object> ;

            if( responseData != null
                && responseData.ContainsKey( "iap_details" ) )
            {
                string key = "iap_details";

                System.Object value = null;
                string inAppStr = responseData[ "iap_details" ] as string ;
                string outDataStr = inAppStr;
                outDataStr = RYGZip.DecompressBase64( inAppStr );
                if( outDataStr != null )
                {
                    value = Json.Deserialize( outDataStr );
                }
                else
                {
                    value = responseData[ "iap_details" ] as string;
                }

                if( m_upgradeConfigRef == null )
                {
                    m_upgradeConfigRef = new Dictionary<string, object>();
                }
                if( !m_upgradeConfigRef.ContainsKey( key ) )
                {
                    m_upgradeConfigRef.Add( key, value );
                }

                RYConfigManager.SharedInstance().UpdateConfigDictionary( key, value, false );
            }
        }
    }

    /// <summary>
    /// Decodes one section and routes it: language sections go to SetLanguageFileForSave, and
    /// others go to the write buffer unless that key is already buffered. Every section then goes
    /// to UpdateConfigDictionary, with isLast marking the end of the batch.
    /// </summary>
    private void UpdateGameConfigAndSave ( KeyValuePair<string, object> gameConfig, bool isLast = false)
    {
        string key = gameConfig.Key;
        System.Object value = null;
        string str = gameConfig.Value as string;

        string outDataStr = str;
        // When decompression yields null, the original value is passed on unchanged rather than
        // parsed.
        outDataStr = RYGZip.DecompressBase64( str );
        if( outDataStr != null )
        {
            value = Json.Deserialize( outDataStr );
        }
        else
        {
            value = gameConfig.Value;
        }
        if ( IsLanguageKey( key ) )
        {
            RYConfigManager.SharedInstance().SetLanguageFileForSave( key, value );
        }
        else
        {
            if( !m_upgradeConfigRef.ContainsKey( key ) )
                m_upgradeConfigRef.Add( key, value );
        }

        RYConfigManager.SharedInstance().UpdateConfigDictionary( key, value, isLast );
    }

    /// <summary>
    /// Writes each buffered section as UTF-8 JSON to a file named after its key under
    /// persistentDataPath. The flag is cleared first, so a second call made while the coroutine
    /// waits starts nothing new.
    /// </summary>
    public void SaveUpdatedConfigToFile(bool imediate = false)
    {
        if (m_shouldSaveUpdatedConfig)
        {
            m_shouldSaveUpdatedConfig = false;
            if(imediate)
            {
                if (m_upgradeConfigRef != null)
                {
                    string filePath = Application.persistentDataPath;
                    foreach (KeyValuePair<string, System.Object> keyValuePair in m_upgradeConfigRef)
                    {
                        RYUtilities.SaveToFile(keyValuePair.Key, Encoding.UTF8.GetBytes(Json.Serialize(keyValuePair.Value)), filePath, true);
                    }
                    m_shouldSaveUpdatedConfig = false;
                    m_upgradeConfigRef.Clear();
                }
            }
            else
                StartCoroutine(CorutineForSave());
        }
    }
    /// <summary>
    /// After the 0.1 second wait it reads the field again, so a batch that arrived during the wait
    /// is the one written.
    /// </summary>
    IEnumerator CorutineForSave()
    {
        yield return new WaitForSeconds(0.1f);
        if ( m_upgradeConfigRef != null )
        {
            string filePath = Application.persistentDataPath;
            foreach ( KeyValuePair<string, System.Object> keyValuePair in m_upgradeConfigRef )
            {
                RYUtilities.SaveToFile( keyValuePair.Key, Encoding.UTF8.GetBytes( Json.Serialize( keyValuePair.Value ) ), filePath, true );
            }
            m_shouldSaveUpdatedConfig = false;
            // Emptied so that later writes contain only sections from a new batch.
            m_upgradeConfigRef.Clear();
        }
    }

    /// <summary>
    /// Packs the dialog fields. If the UI manager exists the dialog is shown now; otherwise the
    /// data is stored on RYUserConfigManager with SHOULD_DISPLAY_VERSION_UPGRADE set, for later
    /// display.
    /// </summary>
    private void displayVersionUpgrade(VersionUpgradeType inUpgradeType, string title, string desc, RewardTypes rewardType, int rewardCount, int shouldReward, string version_num)
    {
        Dictionary<string, System.Object> dialogueDict = new Dictionary<string, System.Object>();

        dialogueDict[ "upgrade_type" ] = inUpgradeType;
        dialogueDict[ "alert_type" ] = SimpleAlertTypes.eVersionUpgrade;
        dialogueDict[ "title" ] = title;
        dialogueDict[ "desc" ] = desc;
        dialogueDict[ "reward_type" ] = rewardType;
        dialogueDict[ "reward_count" ] = rewardCount;
        dialogueDict[ "should_reward" ] = shouldReward;
        dialogueDict[ "next_version" ] = version_num;

        if( RYUserInterfaceManager.SharedInstance() != null )
        {
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue( dialogueDict );
        }
        else
        {
            RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED = false;
            RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE = true;
            RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL = dialogueDict;
        }
    }

    /// <summary>
    /// Combo item fields are added only for eFreeOfferCombo and ignored for other reward types.
    /// Unlike displayVersionUpgrade, nothing is kept when the UI manager is absent.
    /// </summary>
    private void displayCreditDialogu( int offer_id, string title, string desc, RewardTypes rewardType, int rewardCount, RewardTypes rewardTypeCombo1, int rewardCountOfItem1, RewardTypes rewardTypeCombo2, int rewardCountOfItem2 )
    {
        Dictionary<string, System.Object> dialogueDict = new Dictionary<string, System.Object>();

        dialogueDict[ "offer_id" ] = offer_id;
        dialogueDict[ "alert_type" ] = SimpleAlertTypes.eCreditFreeOffer;
        dialogueDict[ "title" ] = title;
        dialogueDict[ "desc" ] = desc;
        dialogueDict[ "reward_type" ] = rewardType;
        dialogueDict[ "reward_count" ] = rewardCount;

        if (rewardType == RewardTypes.eFreeOfferCombo)
        {
            dialogueDict["combo_item1"] = rewardTypeCombo1;
            dialogueDict["combo_item2"] = rewardTypeCombo2;

            dialogueDict["combo_item1_count"] = rewardCountOfItem1;
            dialogueDict["combo_item2_count"] = rewardCountOfItem2;
        }

        Debug.Log(" ************************ displayCreditDialogu 1 ************************ ");
        if (RYUserInterfaceManager.SharedInstance() != null)
        {
            Debug.Log(" ************************ displayCreditDialogu 2 ************************ ");
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogueDict);
        }
    }

    /// <summary>
    /// Shows a no-network alert whose title and description are the fixed strings set below;
    /// nothing happens when no UI manager exists.
    /// </summary>
    private void displayNoNetworkDialogue()
    {
        Dictionary<string, System.Object> dialogueDict = new Dictionary<string, System.Object>();

        dialogueDict[ "alert_type" ] = SimpleAlertTypes.eNoNetwork;
        dialogueDict[ "title" ] = "no_network_title";
        dialogueDict[ "desc" ] = "no_network_desc";

        if( RYUserInterfaceManager.SharedInstance() != null )
        {
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue( dialogueDict );
        }
    }

    /// <summary>
    /// Does not show anything; it stores a success dialog with IS_VERSION_UPGRADED set. Each call
    /// replaces the stored detail, so only the last call's reward remains.
    /// </summary>
    private void displayAlertWithImageDialogue(RewardTypes inType, int rewardCount)
    {
        Dictionary<string, System.Object> dialogueDict = new Dictionary<string, System.Object>();

        dialogueDict[ "alert_type" ] = SimpleAlertTypes.eCommonSuccess;
        dialogueDict[ "title" ] = "version_upgrade_success";
        dialogueDict[ "desc" ] = "thanks_upgrading";
        dialogueDict[ "reward_type" ] = inType;
        dialogueDict[ "reward_count" ] = rewardCount;

        RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED = true;
        RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE = false;
        RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL = dialogueDict;
    }

    /// <summary>
    /// Acts when the next_version saved by an earlier upgrade dialog equals "1.8.2". The stored
    /// stars and gold counts each queue a reward message; when both keys exist, the gold call runs
    /// last and its detail is the one kept.
    /// </summary>
    private void CheckVersionUpgraded()
    {
        string next_version = PlayerPrefs.GetString("next_version", string.Empty);
        if(string.Equals(next_version,"1.8.2"))
        {
            if (PlayerPrefs.HasKey("forced_upgrade_version_stars"))
            {
                displayAlertWithImageDialogue(RewardTypes.eStars, PlayerPrefs.GetInt("forced_upgrade_version_stars"));
            }

            if (PlayerPrefs.HasKey("forced_upgrade_version_gold"))
            {
                displayAlertWithImageDialogue(RewardTypes.eGoldBars, PlayerPrefs.GetInt("forced_upgrade_version_gold"));
            }
        }
    }
    #endregion

}
