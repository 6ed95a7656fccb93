/*
 * Drives the Facebook connect popup. It localizes and configures the screen when its entry
 * animation starts, runs the login through RYFacebookManager, and on the result shows a success or
 * failure dialogue and closes itself. UpdateDetails can start the login without a tap (values 1
 * and 3) or mark the screen as auto-launched (value 2). m_isLoadingEnabled is the shared guard:
 * while a login is in flight it blocks repeat taps and back-button closing. On success it also
 * stores cloud-progress data for a later sync check and may grant a one-time gold-bar reward
 * through the success dialogue.
 */
using Facebook.Unity;
using TMPro;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using ProcedureData = Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData;

public class RYUIScreenFBLogin : RYUserInterface
{

    [SerializeField] GameObject m_holderObject;
    [SerializeField] private TextMeshProUGUI m_goldBarCreditCount;
    [SerializeField] private GameObject m_loadingObj;
    [SerializeField] private GameObject m_connectObj;

    [SerializeField] RYSpineUISocialGift m_spineUISocialGift; //soial gift icon - top right corner.
    [SerializeField] GameObject m_giftTextParentObject; // not used
    [SerializeField] GameObject m_SpamImage;

    [Header("Localization_Text")]
    [SerializeField] private TextMeshProUGUI m_titleText;  // Playwithfriends text
    [SerializeField] private TextMeshProUGUI m_titleText1 ; // Title text for spanish, Vietnamesse, french etc.
    [SerializeField] private TextMeshProUGUI m_weDontSpamText;
    [SerializeField] private TextMeshProUGUI m_weDontSpamTextOther;
    [SerializeField] private TextMeshProUGUI m_connect;
    [SerializeField] private TextMeshProUGUI m_getFree;
    [SerializeField] TextMeshProUGUI m_bonusText2;





    /// <summary>
    /// True from the moment a login request starts until its callback arrives; OnClickFBConnect and
    /// OnBackButtonClick both refuse to act while it is set.
    /// </summary>
    bool m_isLoadingEnabled = false;
    /// <summary>
    /// Set only by UpdateDetails value 2. It tells OnBackButtonClick to re-run the level map's
    /// PrePointerChecks when this screen closes, and is then cleared.
    /// </summary>
    bool m_isFromAutoLaunch = false;

    /// <summary>
    /// Called on each entry animation, so every text, icon and visibility state is rebuilt from
    /// current config and language rather than kept from a previous showing.
    /// </summary>
    void InitializeScreen()
    {
        //Set text mat is changing the text font material
        RYLocalizationManager.SharedInstance().SetTextMat(this.m_titleText, Almevia.FontMatType.eTitleMat);
        //Assigning locatized text to titel texts.

        //PlayWithFriends Text
        this.m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");

        //Title Text
        this.m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");

        //Connect
        this.m_connect.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
        //Get Free button
        this.m_getFree.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_free_fb_login");
        //WeDontSpam text   
        this.m_weDontSpamText.text = RYLocalizationManager.SharedInstance().getLocalizedString("we_wont_spam_ur_wall");
        //Dont spam
        this.m_weDontSpamTextOther.text = RYLocalizationManager.SharedInstance().getLocalizedString("we_wont_spam_ur_wall");
        //BackupProgress1
        this.m_bonusText2.text = RYLocalizationManager.SharedInstance().getLocalizedString("backup_ur_progress");


        //assigning spine/ lottie icons
        m_spineUISocialGift.gameObject.SetActive(false);
        // The gift icon is hidden first and re-enabled only when an FB reward is still available,
        // so a stale animated icon never carries over.
        if (RYUtilities.CanFBReward())
        {
            m_spineUISocialGift.gameObject.SetActive(true);
            m_spineUISocialGift.AssignSocialGiftUIProperties();
            m_spineUISocialGift.PlayJumpAnimation();
        }
        //assigning ggold bar rewards
        m_goldBarCreditCount.text = RYConfigManager.SharedInstance().GetFbLoginReward().ToString();



        // Re-applies the stored flag, so if a login is already in flight when the screen is
        // initialized (for example one started by UpdateDetails), the spinner keeps showing
        // instead of the connect button.
        if (m_isLoadingEnabled) EnableLoading(true);
        else EnableLoading(false);

        //assigning spam image as per language.
        if (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE == Almevia.Languages.eEnglish)
        {
            // English shows the spam image with the first text. Every other language hides the
            // image and uses the alternate text object; both are filled with the same localized
            // string.
            m_SpamImage.SetActive(true);
            m_weDontSpamText.gameObject.SetActive(true);
            m_weDontSpamTextOther.gameObject.SetActive(false);
        }
        else
        {
            m_SpamImage.SetActive(false);
            m_weDontSpamText.gameObject.SetActive(false);
            m_weDontSpamTextOther.gameObject.SetActive(true);
        }

        // Removing before adding keeps exactly one subscription even though InitializeScreen runs
        // on every showing; OnDisable removes it again.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
    }

    /// <summary>
    /// Toggles between the connect button and a spinner, and stores the state in m_isLoadingEnabled
    /// for the tap and back guards.
    /// </summary>
    void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_connectObj.SetActive(!enable);
        m_loadingObj.SetActive(enable);

        // Kills any running rotation first so repeated calls never stack tweens. When enabled, the
        // image spins a relative -360 degrees per second, looping forever (-1 loops).
        m_loadingObj.transform.DOKill();
        if (enable)
        {
            m_loadingObj.transform.DORotate(new Vector3(0f, 0f, -360f), 1f).SetRelative().SetLoops(-1);
        }
    }



    /// <summary>
    /// Does nothing while loading, so a login in progress cannot be cancelled by back. Otherwise it
    /// passes fbLoginClose (1 if logged in at close time, 0 if not) to the close callback and
    /// closes through the base class.
    /// </summary>
    public override void OnBackButtonClick()
    {
        // not allowing to cancel the loading process.
        if (!m_isLoadingEnabled)
        {
            var otherData = new Dictionary<string, object>();
            otherData["fbLoginClose"] = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN ? 1 : 0; 
            ProcedureData data = new ProcedureData(UI_STATE, AlertStatus.eNuetral, otherData);
            this.SetPopUpCloseCallbackData(data);
            
            if (m_isFromAutoLaunch)
            {
                RYLevelMapScreen m = null;
                try
                {
                    // The chained lookup throws if the level map is not in the hierarchy; the
                    // empty catch leaves m null, so the pre-pointer step is simply skipped.
                    m = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
                }catch { }

                if(m!= null)
                {
                    m.PrePointerChecks();
                }
                
                m_isFromAutoLaunch = false;
            }
            base.OnBackButtonClick();
        } 
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        InitializeScreen();// initializing all the things
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// When data is non-null it must be convertible to int, because Convert.ToInt32 throws
    /// otherwise; null leaves the holder visibility unchanged. A value of 1 hides the panel and
    /// starts login at once. A value of 2 shows the panel in auto-launch mode. A value of 3 hides
    /// the panel, starts login and sets the popup background alpha. Any other value just shows the
    /// panel.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        this.m_isFromAutoLaunch = false;
        if (data != null)
        {
            int value = Convert.ToInt32(data);

            if (value == 1)
            {
                m_holderObject.SetActive(false);
                // Any non-zero argument skips the tap sound in OnClickFBConnect and the
                // from_level_map entries in the success dialogue.
                OnClickFBConnect(100); 
            }
            else if (value == 2)
            {
                m_holderObject.SetActive(true);
                this.m_isFromAutoLaunch = true;
            }
            else if (value == 3)//coming after value = 100, when complete the fb login process.
            {
                m_holderObject.SetActive(false);
                OnClickFBConnect(200); //So that sound wont call again
                RYUserInterfaceManager.SharedInstance().UpdatePopUpBgAlpha(0.85f);
            }
            else
            {
                m_holderObject.SetActive(true);
            }
        }

        base.UpdateDetails(data);

    }

    /// <summary>
    /// fromLevelMap is 0 for a real button tap; only then is the tap sound played and the success
    /// dialogue given the level-map overlay settings.
    /// </summary>
    public void OnClickFBConnect(int fromLevelMap = 0)
    {
        if(fromLevelMap == 0)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        }

        //if loading then AVOIDS multiple taps, in same time.
        if (!m_isLoadingEnabled)
        {
            EnableLoading(true);

            RYFacebookManager.SharedInstance().LoginWithReadPermission((status, inData) =>
            {
                // Loading is turned off before OnBackButtonClick runs; otherwise its loading guard
                // would keep the screen open.
                EnableLoading(false); 
                if (status && inData != null)
                {
                    GameEventManager.Instance.OnEventFacebookLogin(true);
                    // The login event is raised and the sync check started before the success
                    // dialogue is shown and this screen is closed; analytics are sent last.
                    CheckForSync();

                    displayLoginSucessDialogue(fromLevelMap);
                    OnBackButtonClick();

                    RYAnalyticsEventManager.SharedInstance().FacebookLogin();
                    RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("fb_loggedin", true);
                }
                else
                {
                    // The failure dialogue uses eCommonFailure, which OnSimpleDialogueClosed
                    // ignores, so the screen is closed directly here instead.
                    displayLoginFailedDialogue();
                    this.OnBackButtonClick();
                }
            });
        }
    }

    /// <summary>
    /// Closes this screen when a slide-in panel dialogue, the type used by the login success
    /// dialogue, is dismissed.
    /// </summary>
    private void OnSimpleDialogueClosed(int alertType)
    {
        if ((SimpleAlertTypes)alertType == SimpleAlertTypes.eCommonSlideInPanel)//success alert dialogue closed
        {
            OnBackButtonClick();
        }
   
    }

    /// <summary>
    /// Tells an active, current level map not to show its sync dialogue; any exception from the
    /// lookups is swallowed.
    /// </summary>
    void CheckShouldDisplaySyncDialogue()
    {
        try
        {
            RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
            RYUserInterface lvlMapUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
            if (lvlMapUI != null && lvlMapUI.gameObject.activeSelf && currentUI != null && currentUI.UI_STATE == UserInterfaceStates.LevelMap)
            {
                //We dont need to display anything. Because we've successfully login and allowed to tap on game btn.
                lvlMapUI.gameObject.GetComponent<RYLevelMapScreen>().CanDisplaySyncDialogue(false); //display only when success dialogue is closed.
            }
        }
        catch { } // this is for synchrnozation display
    }

    void displayLoginSucessDialogue(int fromLevelMap)
    {
        // finds all message and set dynamic message.
        var dict = new System.Collections.Generic.Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dict["title"] = "success";
        dict["desc"] = "fb_login_success_desc";
        dict["bob_animation_name"] = "encouraging";

        //start display give me credit.
        if ((PlayerPrefs.GetInt("FBLogin_Credited", 0) == 0) && RYUtilities.CanFBReward())
        {
            // The FBLogin_Credited flag is set as soon as the reward is attached to the dialogue.
            // The gold bars are therefore offered at most once per stored preferences, and only
            // while CanFBReward is true; the count is the same config value shown on the screen.
            PlayerPrefs.SetInt("FBLogin_Credited", 1); //display only once.
            dict["should_reward"] = 1;
            dict["reward_type"] = RewardTypes.eGoldBars;
            dict["reward_count"] = RYConfigManager.SharedInstance().GetFbLoginReward();
            dict["reward_reason"] = "Facebook Login";// means reason to collect credit.(display for reference)
        }
        //end display credit bar.

        if(fromLevelMap == 0)
        {
            //forming seuqnce to display credit bar.
            dict["from_level_map"] = true;
            dict["hide_overlay"] = false; // we need intermediate1 overlay otherwise credit bar will parent under a transparent overlay hiding.
        }

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }
    /// <summary>
    /// Marks should_check_sync for other screens unconditionally. Then, unless the sync-continue
    /// choice was already made, and only when a Facebook user is logged in, it asks the server for
    /// the best saved game. The leaderboard update at the end runs immediately, without waiting for
    /// the server reply.
    /// </summary>
    void CheckForSync()
    {
        int syncPressed = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        PlayerPrefs.SetInt("should_check_sync", 1); // 1 for checking to launch sync dialouge in different screen
        if (syncPressed != 1&& RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            //Check best game:
            RYServerInterface.SharedInstance().CheckBestGame((resp) => {
                if (resp.m_status == eResponseStatus.Success)
                {
                    //Receive the data from the best game:
                    if (resp.m_data != null)
                    {
                        var data = resp.m_data as Dictionary<string, object>;
                        if (data != null && data.ContainsKey("quick_data"))
                        {
                            // quick_data holds a JSON string. level is read without a key check,
                            // while star and gold default to 0 when absent. Example: quick_data
                            // with level 42 and no star or gold keys stores cloud level 42, 0
                            // stars and 0 gold bars.
                            var bestgame = (Dictionary<string, object>)MiniJSON.Json.Deserialize(data["quick_data"].ToString());
                            if (bestgame != null)
                            {
                                int level = Convert.ToInt32(bestgame["level"]);
                                int stars = bestgame.ContainsKey("star") ? Convert.ToInt32(bestgame["star"]) : 0;
                                int gold = bestgame.ContainsKey("gold") ? Convert.ToInt32(bestgame["gold"]) : 0;

                                int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;

                                // These PlayerPrefs keys hand the cloud progress to whatever later
                                // shows the sync dialogue.
                                PlayerPrefs.SetInt("GameSync_HasCloudProgress", 1);
                                PlayerPrefs.SetInt("GameSync_CloudLevel", level);
                                PlayerPrefs.SetInt("GameSync_Stars", stars);
                                PlayerPrefs.SetInt("GameSync_GOldBars", gold);
                            }
                        }
                    }
                }
                else if (resp.m_status == eResponseStatus.Failure)
                {
                    //If best game not found, try to send the local progress to mycloud:
                    RYGameSyncManager.SharedInstance().PostUserProgressToServer();
                }
            });
        }

        RYSocialItemManager.SharedInstance().SetUserLeaderboard(); 
    }
    void displayLoginFailedDialogue()
    {
        var dict = new System.Collections.Generic.Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eCommonFailure;
        dict["title"] = "login_failed";
        dict["desc"] = "fb_login_failed_desc";
        dict["fb_failed_dialogue"] = 1;              //This is used to display the correct dialog based on this flag

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }
}
