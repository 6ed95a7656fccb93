/*
 * Coroutines for the level map decide which overlay, if any, appears next: a level-map tutorial,
 * the new-world-unlocked screen, the chef journal, or an interstitial ad after a failed gold IAP
 * purchase. Each works out the next playable level as the count of LevelProgress entries plus one.
 * When its condition is not met, the unlock and journal routines call PrePointerChecks instead,
 * and the tutorial routine does so only when its argument asks for it. State lives mostly on
 * shared singletons, such as the one-shot CAN_EXECUTE_NEWWORLDUNLOCK and IS_IAP_PURCHASE_FAIL
 * flags, plus the iapCountOfStart field kept between runs.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class represents the levelmapScreen
/// </summary>
public partial class RYLevelMapScreen : RYUserInterface
{
    #region public methods   

    /// <summary>
    /// Requests the level-map tutorial for the next level, waits, then shows it only if the current
    /// tutorial is 41 or 43; any other current tutorial is not displayed and does not fall back to
    /// PrePointerChecks.
    /// </summary>
    public IEnumerator cacheStartTutorial(bool isFromPrePointerCheck) {

        RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.LevelMap, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
        yield return mWait002;

        RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutorialDetail != null)
        {
            switch (tutorialDetail.TUTORIAL_ID)
            {               
                case 41:
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    break;

                case 43:
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    break;
            }
        }
        else if (isFromPrePointerCheck)
        {
            PrePointerChecks();
        }

    }
  
    #endregion

    #region button methods
    /// <summary>
    /// This method will be invoked if new world unlocks.
    /// </summary>
    public IEnumerator newWorldUnlock()
    {
        bool newWorldUnlockFlag = false;
        int currentUnlockedLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int cityDisplayLevelCount = 20;
        int newCitesLevelCount = Convert.ToInt32(Mathf.Ceil(RYConfigManager.SharedInstance().getTotalLevelCount() / 20));

        List<int> cityOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();
        // The city count is the total level count divided by 20 levels per city, capped at the
        // length of the display order, then turned back into a level count; e.g. 100 levels and 6
        // cities give min(5, 6) * 20 = 100.
        int noOfCitiesToBeUnlocked = Mathf.Min(newCitesLevelCount, cityOrder.Count);
        noOfCitiesToBeUnlocked = noOfCitiesToBeUnlocked * 20;

        //checking whether there is a unlock or not, and current level is validate.
        if (currentUnlockedLevel > 0 && currentUnlockedLevel < noOfCitiesToBeUnlocked - 1)
        {
            //checking whether current unlocked level target can be achieved using currentunlocedlevel
            for (int i = 0; i < noOfCitiesToBeUnlocked; i++)
            {
                // Matches a level just past a 20-level boundary: i = 0 gives 21 and i = 1 gives
                // 41, so reaching level 41 sets the flag.
                if ((cityDisplayLevelCount * (i + 1) + 1) == currentUnlockedLevel)
                {
                    newWorldUnlockFlag = true;
                    break;
                }
            }

            //checking for the newWorldUnlockFlag and also one flag based on which we will execute animating the newWorldUnlock text in chunkrenderer 
            if (newWorldUnlockFlag && RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK && RYChunkManager.SharedInstance() != null)
            {
                yield return mWait02;

                //Dictionary contains the data needed for the UI display of NewWorldUnlock
                Dictionary<string, int> dictnary = new Dictionary<string, int>();
                // The unlock screen receives the level just reached and the index of the chunk
                // that holds it.
                dictnary.Add("lastUnlockLevel", currentUnlockedLevel);
                int currentChunkIndex = RYChunkManager.SharedInstance().getChunkIndex(currentUnlockedLevel);
                dictnary.Add("currentChunkIndex", currentChunkIndex);

                RYChunkManager.SharedInstance().ResetValues(torenderchunks: false);

                // Clearing the flag keeps the unlock screen from showing again until something
                // sets it back to true.
                RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK = false;

                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewWorldUnlocked, inData: dictnary);
            }
            else
            {
                PrePointerChecks();
            }
            
        }else
            PrePointerChecks();
        
    }
    /// <summary>
    /// if ios IAP purchase gold fail dispaly ad
    /// </summary>
    public IEnumerator showAdIAPpurchaseFail() {
        yield return mWait06;
        // The IAP count read after the delay is compared with the count from the previous run; if
        // they are equal, no purchase completed in between, so an interstitial may be shown.
        iapCountOfStartOnPopUpClosed = RYUserConfigManager.SharedInstance().GetIAPCount();

        if (RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
        {
            Debug.Log("dev--LevelMapScreen--IS_IAP_PURCHASE_FAIL失败");

            m_adDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInIapGold);
            // Ads are wanted only when display details exist and convert to true.
            AdsRequiredInIap = (m_adDisplayDetails != null && Convert.ToBoolean(m_adDisplayDetails));

            if (iapCountOfStart == iapCountOfStartOnPopUpClosed)
            {
                if (AdsRequiredInIap && RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
                {
                    RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, (isAdShown, isAdCompleted) => { }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_ReturnLevelUp");
                }
            }
            // Stores the current count so the next comparison starts from here.
            iapCountOfStart = iapCountOfStartOnPopUpClosed;
            
        }

        // Reset on every run, whether or not the failure branch ran, so one failure triggers this
        // handling at most once.
        RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL = false;

    }
    #endregion





    #region privates

    private IEnumerator checkForJournalTask()
    {
        if(RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal()) {
            int levelNumber = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            // When the day is not yet cleared but the next level is past the day's last level, the
            // task is forced to update before the cleared checks below read it.
            if(!RYJournalManager.SharedInstance().IsDayCleared() && RYJournalManager.SharedInstance().IsLastLevelOfDayCrossed(levelNumber)) {
                RYJournalManager.SharedInstance().ForceUpdateTask();
            }

            if(RYJournalManager.SharedInstance().TASK_CLEARED || RYJournalManager.SharedInstance().IsDayCleared()) {
                yield return mWait05;
                RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED = true;

                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefJournal);
            } else
                PrePointerChecks();
        } else
            PrePointerChecks();

        yield return null;
    }



    /// <summary>
    /// updatethe announcement value
    /// </summary>
    private IEnumerator variableUpdateTime()
    {
        // After one frame, the announcement configuration is refreshed only when the manager
        // reports that it is needed, with OnUpdateAnnouncementConfigData as the callback.
        yield return null;


        if (RYAnnouncementManager.Instance.IsUpdateAnnouncementConfigRequired)
        {
            RYAnnouncementManager.Instance.UpdateAnnoucemntConfig(OnUpdateAnnouncementConfigData,true);
           
        }

    }

    #endregion
}
