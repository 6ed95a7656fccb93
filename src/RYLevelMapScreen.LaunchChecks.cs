    /*
     * Launch-time checks for the level map screen. Each is a coroutine that either opens one popup
     * or hands control on through PrePointerChecks so the next check can run. A check that opens a
     * screen does not call PrePointerChecks itself, so the chain pauses while that screen is up.
     * The refer-a-friend, chef offer and chef upgrade popups share one rotation: each stamps
     * today's date under "RoundRobinDateString" and sets m_roundRobinShown. Most checks take the
     * next level as LevelProgress.Count + 1 and wait on a shared cached wait object before they
     * show anything.
     */
    using Almevia;
    using Almevia.UserInterface;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class RYLevelMapScreen : RYUserInterface
    {
        private IEnumerator AutoLaunchChefOfferIfNeeded()
        {
            // When turn 1 is not current, the check hands on at once. Otherwise refer-a-friend is
            // shown when the IAP cost status is zero or below, enough levels are done and the
            // player has fewer than 11 gold bars. Failing that, a special chef is shown if one is
            // available.
            if (!CheckScreenTurn(1))
            {
                PrePointerChecks();
            }
            else if ((RYUserConfigManager.SharedInstance().GetIAPCostStatus() <= 0f) && (RYUserConfigManager.SharedInstance().LevelProgress.Count >= RYConfigManager.SharedInstance().ReferAfriendAutoPopUpLevel()) && (RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars) < 11L))
            {
                yield return mWait02;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend, UI_STATE);
                ResetAnimation();
                // Only the date part is kept, so any time on the same day gives the same stamp.
                // The text follows the current culture's date format.
                string str = DateTime.Now.Date.ToString();
                PlayerPrefs.SetString("RoundRobinDateString", str);
                m_roundRobinShown = true;
            }
            else
            {
                // A result of -1 means no special chef, and the chain moves on.
                int chefId = SpecialChefAvailable();
                if (chefId != -1)
                {
                    yield return mWait02;
                    // The launch-display flag for this chef is saved twice, first with true and
                    // then with false, before its screen opens.
                    RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(chefId, true);
                    RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(chefId, false);
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AutoLaunchChefScreen, chefId);
                    ResetAnimation();
                    string str = DateTime.Now.Date.ToString();
                    PlayerPrefs.SetString("RoundRobinDateString", str);
                    m_roundRobinShown = true;
                }
                else
                {
                    PrePointerChecks();
                }
            }
            yield return null;
        }

        private IEnumerator CheckForChefChanges()
        {
            int count = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            int chefId;
            // Because && short-circuits, the assignment to chefId runs only after the turn and
            // level conditions pass. The branch that reads chefId is reached only when it was set
            // to something other than -1.
            if (CheckScreenTurn(2) && (count >= RYConfigManager.SharedInstance().getAutoPopUpstartLevel()) && ((chefId = RYChefDetailManager.SharedInstance().GetChefForAutoUpgrade()) != -1))
            {
                yield return mWait02;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AutoChefUpgrade, new UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eOk, chefId));
                ResetAnimation();
                string str = DateTime.Now.Date.ToString();
                PlayerPrefs.SetString("RoundRobinDateString", str);
                m_roundRobinShown = true;
            }
            else
            {
                PrePointerChecks();
            }
            yield return null;
        }

        private IEnumerator CheckForChefOnLaunch(bool isFromPrePointerCheck)
        {
            // Sets up the tutorial for the next level, then waits briefly before reading
            // CURRENT_TUTORIAL.
            RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.LevelMap, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
            yield return mWait002;
            RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            if (tutorial != null)
            {
                // Only these two tutorial IDs are displayed. Any other tutorial ends the coroutine
                // without handing on, as does a null tutorial when isFromPrePointerCheck is false.
                switch (tutorial.TUTORIAL_ID)
                {
                    case 0x29:
                    case 0x2b:
                        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                        break;
                }
            }
            else if (isFromPrePointerCheck)
            {
                PrePointerChecks();
            }
        }

        private IEnumerator CheckForNewChunkUnlock()
        {
            bool flag = false;
            int totalLevelCount = 20;
            int nextLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            // The world is split into chunks of 20 levels. For example, 95 levels gives ceil(95 /
            // 20) = 5 chunks. With 4 cities, num5 = min(5, 4) * 20 = 80.
            int num3 = Convert.ToInt32(Mathf.Ceil((float) RYConfigManager.SharedInstance().getTotalLevelCount() / 20f));
            List<int> citiesDisplayOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();
            int num5 = Mathf.Min(num3, citiesDisplayOrder.Count) * 20;
            // The next level must be between 1 and num5 - 2; with num5 = 80 that is 1 to 78.
            if ((nextLevel > 0) && (nextLevel < (num5 - 1)))
            {
                for (int i = 0; i < num5; i++)
                {
                    // Tests 21, 41, 61 and so on, the first level of each chunk after the first. A
                    // next level of 41 sets the flag. Later iterations only produce values too
                    // large to match.
                    int num8 = ((totalLevelCount * (i + 1)) + 1);
                    if (num8 == nextLevel)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (flag && (RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK && (RYChunkManager.SharedInstance() != null)))
            {
                yield return mWait02;
                Dictionary<string, int> infoPickts = new Dictionary<string, int> {
                    { 
                        "lastUnlockLevel",
                        nextLevel
                    }
                };
                int chunkIndex = RYChunkManager.SharedInstance().getChunkIndex(nextLevel);
                infoPickts.Add("currentChunkIndex", chunkIndex);
                RYChunkManager.SharedInstance().ResetValues(false);
                // The flag is cleared before the screen opens, so the new-world popup is not shown
                // again until something sets it back.
                RYRemyExtraDataHolderManager.SharedInstance().CAN_EXECUTE_NEWWORLDUNLOCK = false;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewWorldUnlocked, infoPickts);
            }
            else
            {
                PrePointerChecks();
            }
        }

        private IEnumerator CheckForSpecialSingleChefUnlock()
        {
            Debug.Log("lordetec--主界面是否显示--CheckForSpecialSingleChefUnlock");
            // Holds a chef id, or -1 when none is pending. It is reset to -1 after display, so
            // each unlock is shown once.
            int chefId = PlayerPrefs.GetInt("chef_special_unlocked", -1);
            if (chefId != -1)
            {
                yield return mWait02;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AutoLaunchChefScreen, chefId);
                ResetAnimation();
                PlayerPrefs.SetInt("chef_special_unlocked", -1);
            }
            else
            {
                PrePointerChecks();
            }
            yield return null;
        }

        private IEnumerator CheckForStartOnPopUps()
        {
            yield return mWait06;
            // The IAP count taken here is compared with iapCountOfStart. An equal count means no
            // purchase was added since that count was recorded.
            iapCountOfStartOnPopUpClosed = RYUserConfigManager.SharedInstance().GetIAPCount();
            if (RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
            {
                Debug.Log("lordetec--LevelMapScreen--IS_IAP_PURCHASE_FAIL失败");
                m_adDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInIapGold);
                // A null config entry counts as false. Otherwise the entry goes through
                // Convert.ToBoolean.
                AdsRequiredInIap = (m_adDisplayDetails != null) && Convert.ToBoolean(m_adDisplayDetails);
                if (((iapCountOfStart == iapCountOfStartOnPopUpClosed) && AdsRequiredInIap) && RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
                {
                    RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool isVideoAvailable, bool isAdCompleted) {
                    }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_ReturnLevelUp");
                }
                // Syncs the start count so the next failed purchase is compared against the
                // current total.
                iapCountOfStart = iapCountOfStartOnPopUpClosed;
            }
            // The failure flag is cleared on every path. This check does not call
            // PrePointerChecks.
            RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL = false;
        }

        private IEnumerator CheckForTutorials()
        {
            if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
            {
                int num2 = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                // When the day is not cleared but the next level is past the day's last level, the
                // task is updated first so TASK_CLEARED reflects it below.
                if (!RYJournalManager.SharedInstance().IsDayCleared() && RYJournalManager.SharedInstance().IsLastLevelOfDayCrossed(num2))
                {
                    RYJournalManager.SharedInstance().ForceUpdateTask();
                }
                if (RYJournalManager.SharedInstance().TASK_CLEARED || RYJournalManager.SharedInstance().IsDayCleared())
                {
                    yield return mWait05;
                    // The auto-opened flag is set before the journal screen is displayed.
                    RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED = true;
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefJournal, null);
                }
                else
                {
                    PrePointerChecks();
                }
            }
            else
            {
                PrePointerChecks();
            }
            yield return null;
        }

        private IEnumerator CheckToUpdateAnnouncements()
        {
            // Waits one frame before checking whether the announcement config needs an update.
            // UpdateProfile is the callback that receives the result.
            yield return null;
            if (RYAnnouncementManager.Instance.IsUpdateAnnouncementConfigRequired)
            {
                RYAnnouncementManager.Instance.UpdateAnnoucemntConfig(new Action<bool>(UpdateProfile), true);
            }
        }

        private IEnumerator WaitAndCheckLevel()
        {
            // Team selection data is cleared before the wait, so the level opened afterwards
            // starts without it.
            m_teamSelectionUserData = null;
            yield return mWait3Sec;
            int num2 = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            LevelPressed(num2);
            yield return null;
        }

        private IEnumerator WaitAndCheckLevelExternalCall()
        {
            // Same as WaitAndCheckLevel but with a shorter wait, and the team selection data is
            // left as it is.
            yield return mWait01;
            int num2 = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
            LevelPressed(num2);
            yield return null;
        }

        private IEnumerator WaitAndOpenAffiliateButton()
        {
            yield return mWait05;
            OnTestDailyLoginUIClick();
        }

        private IEnumerator WaitAndOpenSpecialOffersButton()
        {
            // An offer not yet shown gets its end time here and opens by itself; its screen goes on
            // with the checks when it closes.
            int offerIndex = RYSpecialOfferManagerBundle.SharedInstance().GetIndexOfSpecialOfferToAutoDisplay();
            // A negative index means no offer is due. yield break ends the coroutine right after
            // handing on.
            if (offerIndex < 0)
            {
                PrePointerChecks();
                yield break;
            }
            yield return mWait05;
            OnClickSpecialOffersButtonAutoLaunch(true, offerIndex);
        }

        private IEnumerator WaitToDisplayRewardCreditPopUp()
        {
            // Does nothing but hand on to the next check, then ends.
            PrePointerChecks();
            yield break;
        }

        private IEnumerator WaitToOpenGiftBoxIfGiven()
        {
            if (RYGiftManager.SharedInstance().IsTimedGiftBoxIsAvailable())
            {
                RY_LAST_GIFT_INFO last_gift_info = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
            }
            while (true)
            {
                yield return mWait1Sec;
            }
        }

        private IEnumerator WaitToOpenGiftBoxIfRequired()
        {
            yield return mWait07;
            // After the wait, reopens the player's current level rather than the next unplayed
            // one.
            LevelPressed(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
    }
