/*
 * Keeps an in-memory list of special offers built from the config manager's offer bundle. It also
 * picks which offer the level map shows and counts it down. LoadSpecialOffers rebuilds the list
 * and removes the keys of expired, ineligible or over-cap offers from the config bundle.
 * DeleteOffersFor then reloads, so loading repeats until a pass deletes nothing. An offer's end
 * time stays unset until it is first displayed, when now plus its duration is written into both
 * the bundle and the list. CanShowOfferInLevelMap selects the level map offer and arms the
 * countdown that TimerUpdateLevelMap ticks, and the skin and animation getters read that selected
 * offer.
 */
using UnityEngine;
using System;
using Almevia.UserInterface;
using System.Collections.Generic;



public class RYSpecialOfferManagerBundle : IDisposable 
{
    /// <summary>
    /// Values 0 to 6 match the integer "offer_type" that GetOfferType maps. eNone is only produced
    /// when the key is absent.
    /// </summary>
    public enum OfferType
    {
        eNone	        		= -1,		//!< mOfferIndicator
        eStarPack	    		= 0,		//!< 
        eGoldBars				,			//!< 
        eCombos					,			//!< 
        eStarPackWithBoosters	,			//!<
        eGoldPackWithBoosters	,			//!< 
        eChefWithBoosters		,			//!<
        eSeasonalChef
        
    }

    /// <summary>
    /// Values 0 to 2 match "advanced_offer_type". eNone is only produced when the key is absent,
    /// because GetAdvancedOfferType maps any other number to eSmallOffer.
    /// </summary>
    public enum AdvancedOfferType 
    {
        eNone	        	= -1,		    //!< mOfferIndicator
        eSmallOffer	    	= 0,		    //!< 
        eMediumOffer		,			    //!< 
        eLargeOffer			,			    //!< 
        
    }

    /// <summary>
    /// Created lazily by SharedInstance. No other code here assigns it.
    /// </summary>
    static RYSpecialOfferManagerBundle m_manger = null;

    /// <summary>
    /// While true, TimerUpdateLevelMap does nothing, but endDate and the armed flag are kept, so
    /// the countdown resumes against the same end time.
    /// </summary>
    public bool m_pausetimerLevelMap = false;
    /// <summary>
    /// Armed by CanShowOfferInLevelMap when it finds a live offer, and cleared by
    /// TimerUpdateLevelMap once that offer's time runs out.
    /// </summary>
    public bool updateOfferPackTimerLevelMap = false;

    /// <summary>
    /// Only stored and returned here; nothing in this class reads it.
    /// </summary>
    private bool m_isChefBundlePurchasedLast = false;
    public bool PAUSE_TIMER_LEVELMAP
    {
        get
        {
            return m_pausetimerLevelMap;
        }
        set
        {
            m_pausetimerLevelMap = value;
        }
    }

    public bool IS_CHEF_BUNDLE_PURCHASED_LAST
    {
        get
        {
            return m_isChefBundlePurchasedLast;
        }

        set
        {
            m_isChefBundlePurchasedLast = value;
        }
    }

    //Store the last purchased chef for showing that chefs recipe allot
    private int m_purchasedCheID = 201;
    /// <summary>
    /// The default 201 is the same chef ID that SetOfferDetails uses when an offer has no
    /// "chef_id".
    /// </summary>
    public int CHEF_ID_BUNDLE_PURCHASED_LAST
    {
        get
        {
            return m_purchasedCheID;
        }

        set
        {
            m_purchasedCheID = value;
        }
    }

    /// <summary>
    /// End time of the offer chosen for the level map, set by CanShowOfferInLevelMap and read on
    /// every TimerUpdateLevelMap tick.
    /// </summary>
    DateTime endDate;
    /// <summary>
    /// Scratch value that several methods overwrite before reading; it carries nothing between
    /// calls.
    /// </summary>
    TimeSpan remainingDays;

    /// <summary>
    /// Because this is a struct, reading a list entry gives a copy, so any change must be written
    /// back to the list index.
    /// </summary>
    public struct OFFER_DETAILS
    {
        public int mCompaignID;
        public OfferType mOfferType;
        public AdvancedOfferType mAdvancedOfferType;
        public string mOfferName;
        public string mAnalyticsName;
        public int mGoldCount;
        public int mStarCount;
        public float mPrice;
        public float mOffPercent;
        /// <summary>
        /// Minutes added to the current time when the offer is first shown, which gives its end
        /// time.
        /// </summary>
        public int mDurationMinuts;
        public int mPackID;
        public string mStoreSpecificID;
        public int mChef_id;
        public Dictionary<string, object> mRewards;
        /// <summary>
        /// DateTime(0) means the offer has not been shown yet; the shop and level map code skip
        /// such entries.
        /// </summary>
        public DateTime m_OfferEndTime;
        public bool mIsSeasonalOffer;
        public string mSeasonalChefName;
        public string mSeasonalChefDesc;
        /// <summary>
        /// A lower value means a higher priority. A missing value becomes 10000, which the priority
        /// searches never pick.
        /// </summary>
        public int mPriority;
    }

    // offer list items
    private List<OFFER_DETAILS> m_offerDetailsStructBundleList = new List<OFFER_DETAILS>();
    /// <summary>
    /// Caps the list size; once it is reached, LoadSpecialOffers deletes further offers and
    /// CheckForSpecialOffers stops requesting new ones.
    /// </summary>
    int m_MAX_OFFER_COUNT = 4;

    #region SingleTon
    /// <summary>
    /// The first call builds the list with shouldLoadNewAd left true, so it may also request new
    /// offers.
    /// </summary>
    public static RYSpecialOfferManagerBundle SharedInstance()
    {
        if( m_manger == null )
        {
            m_manger = new RYSpecialOfferManagerBundle();
            m_manger.LoadSpecialOffers();
        }
        
        return m_manger;
    }
    #endregion SingleTon

    /// <summary>
    /// Returns the field itself, so callers see and share later reloads of the same list.
    /// </summary>
    public List<OFFER_DETAILS> GetOfferDetailsBundleList()
    {
        return m_offerDetailsStructBundleList;
    }

    public int GetCurrentOfferCount()
    {
        int count = 1;

        if (m_offerDetailsStructBundleList != null)
        {
            count = m_offerDetailsStructBundleList.Count;
        }
        return count;
    }

    /// <summary>
    /// Returns the index of the first eSeasonalChef offer, or -1 when there is none.
    /// </summary>
    public int GetSeasonalChefOfferIndex()
    {
        int seasonalOfferIndex = -1;

        for (int i = 0, offerCount = m_offerDetailsStructBundleList.Count; i < offerCount; i++)
        {
            if (m_offerDetailsStructBundleList[i].mOfferType == OfferType.eSeasonalChef)
            {
                seasonalOfferIndex = i;
                break;
            }
        }
        return seasonalOfferIndex;
    }

    /// <summary>
    /// Picks the lowest mPriority strictly below 10000, and the earliest index wins a tie. With
    /// priorities 5, 3, 3 it returns 1. If no offer is below 10000 it returns the last index, and
    /// -1 for an empty list.
    /// </summary>
    public int GetPriorityOfferIndex()
    {
        int count = m_offerDetailsStructBundleList.Count;

        int priorityOfferIndex = count - 1; ;
        int maxPriority = 10000;

        for (int i = 0; i < count; i++)
        {
            if (maxPriority > m_offerDetailsStructBundleList[i].mPriority)
            {
                maxPriority = m_offerDetailsStructBundleList[i].mPriority;
                priorityOfferIndex = i;
            }
        }
        return priorityOfferIndex;
    }

    /// <summary>
    /// Each missing key falls back to a default. A present but unconvertible value throws, which
    /// aborts the whole LoadSpecialOffers pass.
    /// </summary>
    private OFFER_DETAILS SetOfferDetails(Dictionary<string, object> offerDetailDictn, int m_compaignID , DateTime endTime)
    {
        OFFER_DETAILS m_offerDetails = new OFFER_DETAILS();

        m_offerDetails.mCompaignID              = m_compaignID;
        m_offerDetails.m_OfferEndTime           = endTime;
        // An absent key gives eNone; a present but unknown number becomes eCombos through
        // GetOfferType.
        m_offerDetails.mOfferType               = (offerDetailDictn.ContainsKey("offer_type")) ? GetOfferType(Convert.ToInt32(offerDetailDictn["offer_type"])) : OfferType.eNone;
        m_offerDetails.mAdvancedOfferType       = (offerDetailDictn.ContainsKey("advanced_offer_type")) ? GetAdvancedOfferType(Convert.ToInt32(offerDetailDictn["advanced_offer_type"])) : AdvancedOfferType.eNone;
        m_offerDetails.mOfferName               = (offerDetailDictn.ContainsKey("name"))? offerDetailDictn["name"].ToString(): "Starter Pack";
        m_offerDetails.mAnalyticsName           = (offerDetailDictn.ContainsKey("analytics_name")) ? offerDetailDictn["analytics_name"].ToString() : "NoAnalyticsName";
        m_offerDetails.mGoldCount               = (offerDetailDictn.ContainsKey("goldbar_count"))? Convert.ToInt32(offerDetailDictn["goldbar_count"])   : 0;
        m_offerDetails.mStarCount               = (offerDetailDictn.ContainsKey("star_count"))   ? Convert.ToInt32(offerDetailDictn["star_count"])      : 0;
        m_offerDetails.mPrice                   = (offerDetailDictn.ContainsKey("price"))        ? Convert.ToSingle(offerDetailDictn["price"])        : 0;
        m_offerDetails.mOffPercent              = (offerDetailDictn.ContainsKey("percentage"))   ? Convert.ToSingle(offerDetailDictn["percentage"])   : 0;
        m_offerDetails.mDurationMinuts          = (offerDetailDictn.ContainsKey("duration"))     ? Convert.ToInt32(offerDetailDictn["duration"])      : 0;
        m_offerDetails.mPackID                  = (offerDetailDictn.ContainsKey("pack_id"))      ? Convert.ToInt32(offerDetailDictn["pack_id"])       : 0;
        m_offerDetails.mChef_id                 = (offerDetailDictn.ContainsKey("chef_id"))      ? Convert.ToInt32(offerDetailDictn["chef_id"]) : 201;
        // The "as" cast gives null when "bonus_reward" is not a string-keyed dictionary.
        m_offerDetails.mRewards                 = offerDetailDictn.ContainsKey("bonus_reward") ? offerDetailDictn["bonus_reward"] as Dictionary<string, object> : null; 
        m_offerDetails.mSeasonalChefName        = (offerDetailDictn.ContainsKey("seasonal_chef_name")) ? offerDetailDictn["seasonal_chef_name"].ToString() : "Bombat";
        m_offerDetails.mSeasonalChefDesc        = (offerDetailDictn.ContainsKey("seasonal_chef_desc")) ? offerDetailDictn["seasonal_chef_desc"].ToString() : "BombatDesc";
        m_offerDetails.mIsSeasonalOffer         = ( offerDetailDictn.ContainsKey("seasonal_offer") ) ? Convert.ToBoolean( offerDetailDictn["seasonal_offer"] ) : false;
        m_offerDetails.mPriority                = (offerDetailDictn.ContainsKey("priority")) ? Convert.ToInt32(offerDetailDictn["priority"]) : 10000;
        // A seasonal end date replaces "duration" with the minutes left until that date.
        if (offerDetailDictn.ContainsKey("seasonal_offer_endDate"))
        {
            try
            {
                DateTime chefExpiryDate = Convert.ToDateTime(offerDetailDictn["seasonal_offer_endDate"].ToString());
                //Update chef pack time left
                DateTime localDate = PlayerPrefs.HasKey("current_time_new") ? new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) : DateTime.Now;
                // localDate comes from the ticks stored under "current_time_new", or DateTime.Now
                // if that key is absent. An end date 90 minutes after localDate gives 90; a date
                // already passed is clamped to 0.
                m_offerDetails.mDurationMinuts = (int)chefExpiryDate.Subtract(localDate).TotalMinutes;
                if (m_offerDetails.mDurationMinuts < 0) m_offerDetails.mDurationMinuts = 0;
            }
            catch
            {
                // An unparsable date or stored time leaves the offer with zero minutes instead of
                // failing the load.
                m_offerDetails.mDurationMinuts = 0;
            }
        }
        // The store ID is read only from "android_id".
        m_offerDetails.mStoreSpecificID = (offerDetailDictn.ContainsKey("android_id")) ? offerDetailDictn["android_id"].ToString() : "KeyNotFound";
        return m_offerDetails;
    }

    /// <summary>
    /// Maps 0 to 6 onto the OfferType members; any other number gives eCombos.
    /// </summary>
    private OfferType GetOfferType(int val) 
    {
        OfferType offerType = OfferType.eCombos;

        switch (val)
        {
            case 0:  offerType = OfferType.eStarPack;              break;
            case 1 : offerType = OfferType.eGoldBars;              break;
            case 2 : offerType = OfferType.eCombos;                break;
            case 3 : offerType = OfferType.eStarPackWithBoosters;  break;
            case 4 : offerType = OfferType.eGoldPackWithBoosters;  break;
            case 5 : offerType = OfferType.eChefWithBoosters;      break;
            case 6 : offerType = OfferType.eSeasonalChef;          break;
        }

        return offerType;
    }

    /// <summary>
    /// Maps 1 to eMediumOffer and 2 to eLargeOffer; every other value, including 0 and negatives,
    /// gives eSmallOffer.
    /// </summary>
    private AdvancedOfferType GetAdvancedOfferType(int val) 
    {
        AdvancedOfferType offerType = AdvancedOfferType.eSmallOffer; 

        if( val == 1 )
        {
            offerType = AdvancedOfferType.eMediumOffer;
        }
        else if( val == 2 )
        {
            offerType = AdvancedOfferType.eLargeOffer;
        }

        return offerType;
    }

    /// <summary>
    /// Rebuilds the list from the config bundle, drops offers whose stored end time has passed, and
    /// filters chef offers for eligibility. shouldLoadNewAd only matters when the pass deletes
    /// nothing.
    /// </summary>
    private void LoadSpecialOffers(bool shouldLoadNewAd = true)
    {
        int key = 998;

        int offerDeletedCount = 0;

        //Reset On Load , incase there is corrupt offer just handle the exception and load rest of the data without crash
        m_offerDetailsStructBundleList.Clear();

        try
        {
            if( RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null )
            {
                List<string> SpecialOfferKeysToDelete = new List<string>();

                foreach( KeyValuePair<string,object> SpecialOfferDetailsBundleItem in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle )
                {
                    // A value that is not a dictionary gives null here, and the following
                    // ContainsKey throws into the catch below.
                    Dictionary<string, object> offerDetailDictn = SpecialOfferDetailsBundleItem.Value as Dictionary<string, object>;

                    DateTime offerExpiryDate = new DateTime(0);
                    bool isOfferExpired = false;

                    // Without "end_time" the expiry stays DateTime(0), which marks the offer as
                    // not yet shown.
                    if ( offerDetailDictn.ContainsKey("end_time") )
                    {
                        offerExpiryDate = Convert.ToDateTime( offerDetailDictn["end_time"] );
                        // Expiry is compared with the local DateTime.Now, so an end time equal to
                        // now counts as expired.
                        remainingDays = offerExpiryDate.Subtract(DateTime.Now);
                        if( remainingDays.TotalSeconds <= 0 )
                        {
                            isOfferExpired = true;
                            SpecialOfferKeysToDelete.Add( SpecialOfferDetailsBundleItem.Key );
                        }
                    }

                    // Entries with no "special_offer" list, or an empty one, are neither loaded
                    // nor deleted.
                    if( !isOfferExpired  && offerDetailDictn.ContainsKey("special_offer") )
                    {
                        List<object> objs = offerDetailDictn["special_offer"] as List<object>;
                        
                        if( objs != null && objs.Count > 0)
                        {
                            // Only the first element of the "special_offer" list is read.
                            Dictionary<string, object> offerDetailDictnStruct = objs[0] as Dictionary<string, object>;
                            // The bundle key doubles as the campaign ID; a non-numeric key throws
                            // and ends the pass.
                            key = Convert.ToInt32(SpecialOfferDetailsBundleItem.Key);
                            
                            OFFER_DETAILS offerDetailsStruct = SetOfferDetails(offerDetailDictnStruct , key , offerExpiryDate);

                            bool shouldDeleteThisOffer = false;

                            if ( offerDetailsStruct.mOfferType == OfferType.eChefWithBoosters || offerDetailsStruct.mOfferType == OfferType.eSeasonalChef )
                            {
                                //The chef offer is dropped if the chef is already unlocked or purchased,
                                //or if the player level ( i.e overall levels completed+1) is below the chef purchase level.
                                bool isAlreadyUnlocked = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(offerDetailsStruct.mChef_id);
                                if ( isAlreadyUnlocked == true ) 
                                {
                                    shouldDeleteThisOffer = true;
                                }

                                bool isAlreadyPurchased = RYUserConfigManager.SharedInstance().IsChefPurchased( offerDetailsStruct.mChef_id );
                                if ( isAlreadyPurchased == true )
                                {
                                    shouldDeleteThisOffer = true;
                                }

                                // The player level is completed levels plus one, so 9 completed
                                // levels gives level 10, and a purchase level of 12 drops the
                                // offer.
                                int purchaseLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(offerDetailsStruct.mChef_id, ChefParam.eChefPurchaseLevel));
                                if ((1+RYUserConfigManager.SharedInstance().LevelProgress.Count) < purchaseLevel)
                                {
                                    shouldDeleteThisOffer = true;
                                }

                            }

                            // With six valid offers, the first four in bundle enumeration order
                            // are kept and the other two are deleted.
                            if (m_offerDetailsStructBundleList.Count >= m_MAX_OFFER_COUNT)
                            {
                                shouldDeleteThisOffer = true;
                            }

                            if (!shouldDeleteThisOffer)
                            {
                                m_offerDetailsStructBundleList.Add(offerDetailsStruct);
                            }
                            else
                            {
                                // Ineligible and over-cap offers are removed from the config
                                // bundle, not just left out of this list.
                                SpecialOfferKeysToDelete.Add(SpecialOfferDetailsBundleItem.Key);
                            }
                        }
                    }

                }//foreach

                offerDeletedCount = SpecialOfferKeysToDelete.Count;

                if ( offerDeletedCount > 0)
                {
                    // DeleteOffersFor reloads with shouldLoadNewAd false, so the recursion stops
                    // at the first pass that deletes nothing and never requests offers.
                    DeleteOffersFor(SpecialOfferKeysToDelete);
                }
            }   

            // New offers are only requested after a pass with no deletions.
            if ( offerDeletedCount == 0 )
            {
                if (shouldLoadNewAd)
                {
                    CheckForSpecialOffers();
                }

            }
        }
        catch
        {
            // Whatever was added before the exception stays in the list, and no deletion or offer
            // request happens for that pass.
            Debug.Log( "LoadSpecialOffers : Robinhood Offer Received but failed to parse the data: Handling silently" );
        }
    }

    /// <summary>
    /// Mirrors the result of the last CanShowOfferInLevelMap call unless set from outside.
    /// </summary>
    public bool IS_OFFER_SHOWING_LEVELMAP
    {
        get
        {
            return m_isOfferShowingLvlMap;
        }
        set
        {
            m_isOfferShowingLvlMap = value;
        }
    }

    /// <summary>
    /// Stamps an end time on the first loaded offer in bundle order that has none, saves it to the
    /// bundle, reports it as seen and returns its list index.
    /// </summary>
    public int GetIndexOfSpecialOfferToAutoDisplay()
    {
        int index = -1;

        bool isAnyOfferToShow = false;

        if (RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null)
        {
            int key = -1;
            if (m_offerDetailsStructBundleList.Count > 0)
            {
                foreach (KeyValuePair<string, object> SpecialOfferDetailsBundleItem in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle)
                {
                    key = GetListIndexForBundleKey(SpecialOfferDetailsBundleItem.Key);
                    // Bundle entries that were not loaded into the list, such as skipped or
                    // non-numeric keys, are ignored.
                    if (key < 0) continue;
                    Dictionary<string, object> offerDetailDictn = SpecialOfferDetailsBundleItem.Value as Dictionary<string, object>;

                    if (!offerDetailDictn.ContainsKey("end_time"))
                    {
                        isAnyOfferToShow = true;

                        //append endtime to the dataBundle  and also update this offer detail for further calling
                        TimeSpan ts = new TimeSpan(0, m_offerDetailsStructBundleList[key].mDurationMinuts, 0);
                        // A duration of 60 minutes gives an end time one hour from now.
                        DateTime m_offerEndTime = DateTime.Now.Add(ts);

                        offerDetailDictn.Add("end_time", m_offerEndTime);

                        OFFER_DETAILS offerDetailsStruct = m_offerDetailsStructBundleList[key];
                        offerDetailsStruct.m_OfferEndTime = m_offerEndTime;
                        // The struct copy is written back so the list holds the new end time.
                        m_offerDetailsStructBundleList[key] = offerDetailsStruct;

                        //Update the Command
                        KeyValuePair<string, object> data = new KeyValuePair<string, object>(SpecialOfferDetailsBundleItem.Key, offerDetailDictn);
                        List<KeyValuePair<string, object>> offersData = new List<KeyValuePair<string, object>>();
                        offersData.Add(data);

                        UpdateDataBundle(offersData);

                        //Since we are displaying this offer on levelmap we have to send the offer seen event
                        RYRobinHoodEventManager.SharedInstance().OfferSeen(m_offerDetailsStructBundleList[key].mCompaignID);

                        // Only one offer is stamped per call.
                        break;
                    }
                }
            }

            // key is the list index of the offer that just got its end time; when every offer
            // already has one, -1 is returned even though the list is not empty.
            index = ((!isAnyOfferToShow) ? -1 : key);

        }

        return index;
    }
    bool m_isOfferShowingLvlMap = false;
    /// <summary>
    /// Holds the offer picked by CanShowOfferInLevelMap; the skin, animation and time-complete
    /// methods all read it.
    /// </summary>
    OFFER_DETAILS m_levelMapOfferDetail = new OFFER_DETAILS();
    /// <summary>
    /// Picks the level map offer in three passes: a live seasonal chef offer, then the live offer
    /// with the lowest priority below 10000, then any live offer scanned from the end. Only offers
    /// whose end time is already set count as live. Afterwards it reloads the list, either through
    /// deletion or directly.
    /// </summary>
    public bool CanShowOfferInLevelMap( bool shouldLoadNewAd )
    {
        bool canShow = false;

        int offerCount = m_offerDetailsStructBundleList.Count;


        List<string> expiredOffers = new List<string>();

        DateTime defaultTime = new DateTime(0);
        DateTime expiredTime = new DateTime(0);

        //1st preference of showing the offer on levelmap is for Seasonal Chef
        for (int x = 0; x < offerCount; x++)
        {
            if (m_offerDetailsStructBundleList[x].mOfferType == OfferType.eSeasonalChef)
            {
                expiredTime = m_offerDetailsStructBundleList[x].m_OfferEndTime;
                // Offers never shown still have DateTime(0) and are skipped by every pass.
                if (expiredTime != defaultTime)
                {
                    remainingDays = expiredTime.Subtract(DateTime.Now);
                    if (remainingDays.TotalSeconds > 0)
                    {
                        m_levelMapOfferDetail = m_offerDetailsStructBundleList[x];
                        endDate = expiredTime;
                        updateOfferPackTimerLevelMap = true;
                        canShow = true;
                        break;
                    }
                }
            }
        }

        //If we didnt find high priority offer to show 
        if (canShow == false)
        {
            // Only offers whose priority was set below the 10000 default can win here, and the
            // earliest wins a tie.
            int minpriority = 10000;
            for (int x = 0; x < offerCount; x++)
            {
                expiredTime = m_offerDetailsStructBundleList[x].m_OfferEndTime;
                if (expiredTime != defaultTime)
                {
                    remainingDays = expiredTime.Subtract(DateTime.Now);
                    if (remainingDays.TotalSeconds > 0)
                    {
                        if (m_offerDetailsStructBundleList[x].mPriority < minpriority)
                        {
                            minpriority = m_offerDetailsStructBundleList[x].mPriority;
                            m_levelMapOfferDetail = m_offerDetailsStructBundleList[x];
                            endDate = expiredTime;
                            updateOfferPackTimerLevelMap = true;
                            canShow = true;
                        }
                    }
                }
            }
        }
        

        if (canShow == false)
        {
            // The selected offer is assigned before the expiry check, so when no offer is live it
            // ends as the entry at index 0. Expired offers found on the way are collected for
            // deletion.
            for (int x = (offerCount - 1); x >= 0; x--)
            {
                expiredTime = m_offerDetailsStructBundleList[x].m_OfferEndTime;
                m_levelMapOfferDetail = m_offerDetailsStructBundleList[x];
                if (expiredTime != defaultTime)
                {
                    remainingDays = expiredTime.Subtract(DateTime.Now);
                    if (remainingDays.TotalSeconds > 0)
                    {
                        endDate = expiredTime;
                        updateOfferPackTimerLevelMap = true;
                        canShow = true;
                        break;
                    }
                    else
                    {
                        expiredOffers.Add(m_levelMapOfferDetail.mCompaignID.ToString());
                    }
                }
            }
        }

        int expiredOfferCount = expiredOffers.Count;
        if (expiredOfferCount > 0)
        {
            // Because that reload passes false, shouldLoadNewAd only takes effect when nothing
            // expired.
            DeleteOffersFor(expiredOffers); //This method will call LoadSpecialOffers() internally
        }
        else
        {
            LoadSpecialOffers( shouldLoadNewAd );
        }

        // The IS_OFFER_SHOWING_LEVELMAP flag records this result.
        m_isOfferShowingLvlMap = canShow;
        return canShow;
    }

    public OFFER_DETAILS LevelmapOfferToShow()
    {
        return m_levelMapOfferDetail;
    }

    /// <summary>
    /// eSmallOffer gives watermelon and "offer_pack_01"; every other type, eNone included, gives
    /// pineapple and "offer_pack_02". skinName takes precedence, and an empty string is returned
    /// when both flags are false.
    /// </summary>
    public string GetComboPackSkinName( bool skinName , bool animName )
    {
        string skinNameStr = "watermelon";
        string animNameStr = "offer_pack_02";

        AdvancedOfferType offerType = m_levelMapOfferDetail.mAdvancedOfferType;
        switch (offerType)
        {
            case AdvancedOfferType.eSmallOffer:
                skinNameStr = "watermelon";
                animNameStr = "offer_pack_01";
                break;
            default:
                skinNameStr = "pineapple";
                animNameStr = "offer_pack_02";
                break;
        }

        string returnString = string.Empty;

        if (skinName == true)
        {
            returnString = skinNameStr;
        }
        else if (animName == true)
        {
            returnString  = animNameStr;
        }

        return returnString;
    }

    /// <summary>
    /// eNone keeps the default "offer_01".
    /// </summary>
    public string  GetSpecialOfferAnimationName()
    {
        string animName = "offer_01";

        AdvancedOfferType offerType = m_levelMapOfferDetail.mAdvancedOfferType;
        switch (offerType)
        {
            case AdvancedOfferType.eSmallOffer: 
                animName = "offer_01"; 
                break;
            case AdvancedOfferType.eMediumOffer: 
                animName = "offer_02";
                break;
            case AdvancedOfferType.eLargeOffer: 
                animName = "offer_03";
                break;
        }

        return animName;
    }

    /// <summary>
    /// Only eGoldBars gives "gold"; every other type falls back to "star".
    /// </summary>
    public string GetSpecialOfferSkinName()
    {
        string skinName = "star";

        OfferType offerType = m_levelMapOfferDetail.mOfferType;
        switch (offerType)
        {
            case OfferType.eStarPack:
                skinName = "star";
                break;
            case OfferType.eGoldBars:
                skinName = "gold";
                break;
        }

        return skinName;
    }

    /// <summary>
    /// Deletes the selected offer by campaign ID, which also reloads the list.
    /// </summary>
    public void LevelMapSpecialOfferTimeComplete()
    {
        DeleteSingleOfferFor(m_levelMapOfferDetail.mCompaignID);
    }

    /// <summary>
    /// Meant to be called repeatedly. Text updates are only sent while the level map is the current
    /// UI, but the completion event fires regardless of the screen.
    /// </summary>
    public void TimerUpdateLevelMap()
    {	
        if (m_pausetimerLevelMap == false && updateOfferPackTimerLevelMap == true )
		{
			remainingDays = endDate.Subtract(DateTime.Now);
			if( remainingDays.TotalSeconds > 0  )
			{
                if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap)
                {
                    // With three days left the day-hour-minute-second format is used; with 36
                    // hours left, timeDisplay is used.
                    if (remainingDays.TotalDays > 2.0)
                    {
                        GameEventManager.Instance.onEventUpdateSpecialOfferTimer(RYUtilities.timeDisplayWithDHMS(remainingDays, true));
                    }
                    else
                    {
                        GameEventManager.Instance.onEventUpdateSpecialOfferTimer(RYUtilities.timeDisplay(remainingDays));
                    }
                }
			}
			else
			{
				// The flag is cleared before the completion event, so the event fires once per
				// armed countdown.
				updateOfferPackTimerLevelMap = false;
				GameEventManager.Instance.onEventCompleateSpecialOfferTimer();
			}
		}
    }

    //Get all available offers for shop screen
    public List<OFFER_DETAILS> GetAllAvailableOffersForShopScreen()
    {
        // Offers enter this list once their end time is set, with no check against the current
        // time.
        List<OFFER_DETAILS> newOfferList = new List<OFFER_DETAILS>();

        int offerCount = m_offerDetailsStructBundleList.Count;
        DateTime defaultTime = new DateTime(0);
        for( int x = 0; x < offerCount ; x++ )
        {
            if( m_offerDetailsStructBundleList[x].m_OfferEndTime != defaultTime )
            {
                newOfferList.Add( m_offerDetailsStructBundleList[x] );
            }
        }

        return newOfferList;
    }

    /// <summary>
    /// Like GetIndexOfSpecialOfferToAutoDisplay, but stamps every loaded offer that lacks an end
    /// time and saves them in one batch update.
    /// </summary>
    public void SetEndTimeForAllOffer()
    {
        if( RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null )
        {
            int key = -1;
            List<KeyValuePair<string , object>> offersData = new List<KeyValuePair<string, object>>();

            foreach( KeyValuePair<string , object> SpecialOfferDetailsBundleItem in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle )
            {
                Dictionary<string, object> offerDetailDictn = SpecialOfferDetailsBundleItem.Value as Dictionary<string, object>;

                key = GetListIndexForBundleKey(SpecialOfferDetailsBundleItem.Key);
                if (key < 0) continue;
                if (!offerDetailDictn.ContainsKey("end_time"))
                {
					//append endtime to the dataBundle  and also update this offer detail for further calling
					TimeSpan ts = new TimeSpan( 0 , m_offerDetailsStructBundleList[key].mDurationMinuts , 0 );
					DateTime m_offerEndTime = DateTime.Now.Add(ts);
					
					offerDetailDictn.Add("end_time",m_offerEndTime);
					
					OFFER_DETAILS offerDetailsStruct = m_offerDetailsStructBundleList[key];
					offerDetailsStruct.m_OfferEndTime = m_offerEndTime;
					m_offerDetailsStructBundleList[key] = offerDetailsStruct;
					
					//Update the Command
					KeyValuePair<string , object> data = new KeyValuePair<string, object>(SpecialOfferDetailsBundleItem.Key,offerDetailDictn);
					offersData.Add(data);

                    //Since we are displaying this offer on levelmap we have to send the offer seen event
                    RYRobinHoodEventManager.SharedInstance().OfferSeen(m_offerDetailsStructBundleList[key].mCompaignID);  
                }
            }
			
            // The bundle is only written when at least one offer was stamped.
            if (offersData.Count > 0)
            {
                UpdateDataBundle(offersData);
            }
        }
    }

    /// <summary>
    /// An index at or beyond Count returns DateTime.Now. Offers not yet shown return DateTime(0).
    /// </summary>
    public DateTime GetOfferEndTimeForIndex(int offerIndex)
    {
        DateTime OfferEndTime;

        if (m_offerDetailsStructBundleList == null || offerIndex >= m_offerDetailsStructBundleList.Count)
        {
            OfferEndTime = DateTime.Now;
        }
        else
        {
            OfferEndTime = m_offerDetailsStructBundleList[offerIndex].m_OfferEndTime;
        }

        return OfferEndTime;
    }

    /// <summary>
    /// The index must be within 0 to Count-1, since the list indexer is used directly.
    /// </summary>
    public OFFER_DETAILS GetOfferDetailForIndex(int offerIndex)
    {
        OFFER_DETAILS indexedOfferStruct = m_offerDetailsStructBundleList[offerIndex];
        return indexedOfferStruct;
    }

    // Returns the list index of the offer loaded from the given bundle key, or -1 if none.
    private int GetListIndexForBundleKey(string bundleKey)
    {
        int campaignID;
        // A non-numeric key cannot match a campaign ID, so it gives -1.
        if (!int.TryParse(bundleKey, out campaignID)) return -1;
        for (int i = 0; i < m_offerDetailsStructBundleList.Count; i++)
        {
            if (m_offerDetailsStructBundleList[i].mCompaignID == campaignID) return i;
        }
        return -1;
    }

    /// <summary>
    /// Merges the incoming bundle entry into the config and rebuilds the list without requesting
    /// more offers.
    /// </summary>
    public void UpdateDataBundleFromRobinHood(KeyValuePair<string , object> newdata )
    {
        RYConfigManager.SharedInstance().UpdateDataBundleFromRobinHood(newdata);
        LoadSpecialOffers(false);
    }

    /// <summary>
    /// Only writes to the config bundle; the in-memory list is left as it is.
    /// </summary>
    public void UpdateDataBundle(List<KeyValuePair<string , object>> newdata )
    {
        RYConfigManager.SharedInstance().updateSpecialOfferDetailsBundle(newdata);
    }

    //Call this to delete specific offers
    public void DeleteOffersFor(List<string> SpecialOfferKeysToDelete)
    {
        // The reload passes false, so deleting never triggers a new offer request by itself.
        RYConfigManager.SharedInstance().RemoveSpecialOfferBundleFor(SpecialOfferKeysToDelete);
        LoadSpecialOffers(false);
    }

    //Called for checking if there is any new offer received in this session
    public void CheckForSpecialOffers()
    {
        // With 3 offers loaded a request is sent; with 4 it is skipped.
        if (m_offerDetailsStructBundleList.Count < m_MAX_OFFER_COUNT)
        {
            RYRobinHoodEventManager.SharedInstance().CheckForSpecialOffersEvent();
        }
        else
        {
            RYUtilities.LogText("Canceling the offer request as we Already Has m_MAX_OFFER_COUNT Offers ");
        }
    }

    private void DeleteSingleOfferFor(int offerToDeleteCampaignID)
    {
        List<string> keys = new List<string>();
        keys.Add(offerToDeleteCampaignID.ToString());
        DeleteOffersFor(keys);
    }

    /// <summary>
    /// Deleting first lowers the count, so the check that follows can request a replacement offer.
    /// </summary>
    public void OfferPurchased(int offerToDeleteCampaignID)
    {
        DeleteSingleOfferFor(offerToDeleteCampaignID);

        CheckForSpecialOffers();//check for new offer on purchase
    }

    public void Dispose()
    {

    }
}
