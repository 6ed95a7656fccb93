/*
 * Wraps the Helpshift SDK as a persistent singleton that is installed with the SDK keys on Awake
 * or on the first SharedInstance call. When the help button is pressed, it opens the FAQ screen
 * with player, device and purchase metadata attached. It receives SDK callbacks by method name and
 * uses them to keep a stored support-message count and the level map's badge in step. The count
 * lives in PlayerPrefs under CustomerSupportMailCount and is reset to zero when a support session
 * begins.
 */
using System;
using System.Collections.Generic;
using Helpshift;
using Almevia;
using UnityEngine;

public class RYHelpShiftManager: MonoBehaviour 
{
    HelpshiftSdk help;

    static RYHelpShiftManager m_globalRef = null;

    // Helpshift Database Config
    public const string API_KEY = "YOUR_HELPSHIFT_API_KEY";
    public const string DOMAIN_NAME = "support.helpshift.example";
    public const string APP_ID = "YOUR_HELPSHIFT_APP_ID";

    public void Awake() 
    {
        // Assigning before initializing lets SharedInstance return this scene-placed object;
        // DontDestroyOnLoad keeps it, and its callback handlers, alive across scene loads.
        m_globalRef = this;
        m_globalRef.InitHelpshiftManager();
        DontDestroyOnLoad(this.gameObject);
    }

    public static RYHelpShiftManager SharedInstance()
    {
        if (m_globalRef == null)
        {
            // With no instance yet, a GameObject is created under the utility controller with the
            // same name the SDK is configured to call back. AddComponent runs Awake, which also
            // assigns m_globalRef.
            GameObject go_utility_manager = RYUtilityManagerController.GetController();
            GameObject go_main_manager = new GameObject("RYHelpShiftManager");
            go_main_manager.transform.SetParent(go_utility_manager.transform);
            m_globalRef = go_main_manager.AddComponent<RYHelpShiftManager>();
            m_globalRef.InitHelpshiftManager();
        }
        return m_globalRef;
    }

    public void updateMetaData(string nothing)
    {
    }

    private void InitHelpshiftManager()
    {
        help = HelpshiftSdk.getInstance();

        Dictionary<string, object> configObj = new Dictionary<string, object>();
        // Names the GameObject the SDK addresses its callbacks to, so the object hosting this
        // component must keep this name.
        configObj.Add("unityGameObject", "RYHelpShiftManager");

        //Calling Install from here to avoid Crash
        help.install(API_KEY, DOMAIN_NAME, APP_ID, configObj);
        help.registerDelegates();
        help.requestUnreadMessagesCount(true);
    }

    public void OnClickHelpButton()
    {
        // Any exception while gathering data or opening the FAQs is caught and discarded, so a
        // failure leaves the screen unchanged and raises no error.
        try
        {
            Dictionary<string, object> customData = new Dictionary<string, object>();
            Dictionary<string, object> configObj = new Dictionary<string, object>();

            string version = "7.5";
			string version_config = string.Empty;
            int test_config = RYUserConfigManager.SharedInstance().GetABTestingConfig();

            // A test config of -1 leaves the config version empty; any other value is zero-padded
            // to three digits, so 7 becomes 007.
            if(test_config != -1)
            {
                version_config = test_config.ToString("000");
            }

            string osname = "IOS";
            string device = SystemInfo.deviceName;
            device = SystemInfo.deviceModel;

            osname = "ANDROID";

			bool sub_active = false;
			bool free_trial = false;
			string sub_name = "no subscription";

			// The subscription fields stay inactive, with no trial and no subscription name,
			// unless a subscription is active and its info object exists.
			if (RYSubscriptionManager.SharedInstance ().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance ().CURRENT_SBCPTN_INFO != null)
			{
				sub_active = true;
				free_trial = RYSubscriptionManager.SharedInstance ().HAS_FREE_TRIAL;
				sub_name = RYSubscriptionManager.SharedInstance ().CURRENT_SBCPTN_INFO.ANALYTICS_NAME;
			}

			string reachbility = string.Empty;

			// When the device is not reachable, the network type stays empty and is left out of
			// the metadata below.
			if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				reachbility = "Carrier Data Network";
			}
			else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				reachbility = "WIFI Network";
			}

			customData.Add("App Name", "Fantastic Chefs");
            customData.Add("Device make", device);
			customData.Add("Config Version", version_config);
            customData.Add("Server Config Version", version);
            customData.Add("Game Language", Application.systemLanguage);
            customData.Add("Player Level", RYUserConfigManager.SharedInstance().LevelProgress.Count);
            /*Payer/Whaler/Minnow*/
            customData.Add("Player Segment", RYUserConfigManager.SharedInstance().GetPayerStatus());
            customData.Add("Total purchase made", RYUserConfigManager.SharedInstance().GetIAPCostStatus());
            customData.Add("Player ID", RYUtilities.GetDeviceIdentifier());
			customData.Add("Subcription Active", sub_active);
			customData.Add("Subcription Name", sub_name);
			customData.Add("Subcription Free Trial",free_trial);
			customData.Add("IOS Device Token",RYRemyExtraDataHolderManager.SharedInstance().IOS_DEVICE_PUSH_TOKEN);

			if (!string.IsNullOrEmpty(reachbility))
			{
				customData.Add("Mobile Network Type", reachbility);
			}

			string socialPlatform = "fc_fb_not_logged";
			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{
				socialPlatform = "fc_fb_logged";
				customData.Add("Facebook ID", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
			}

			// The game-center ID is added only when logged in, just as the Facebook ID is added
			// only after a Facebook login.
			if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn())
			{
				customData.Add("GPGS ID", RYGameCenterManager.SharedInstance().GetGameCenterId());
			}

			// The tags combine the lower-cased payer status, the config version, a fixed build tag
			// and the Facebook login state, each starting with fc_.
			customData.Add("hs-tags", new string[] { "fc_" + RYUserConfigManager.SharedInstance().GetPayerStatus().ToLower(), "fc_" + version_config, "fc_1.8.2",socialPlatform});

            help.updateMetaData(customData);
            configObj.Add("showSearchOnNewConversation", "yes");
            configObj.Add("gotoConversationAfterContactUs", "yes");
            configObj.Add("hs-custom-metadata", customData);
            help.showFAQs(configObj);
        }
        catch
        {
            
        }
    }

    public void helpshiftSessionBegan(string message)
    {
        // The stored count is cleared first, so it is reset even when no level map screen exists.
        PlayerPrefs.SetInt("CustomerSupportMailCount", 0);

        try
        {
            // GetComponent on an absent level map throws; the catch ignores that case, so only the
            // stored count changes.
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>().UpdateSuppotCount(0);
        }
        catch
        {

        }

    }
    public void helpshiftSessionEnded(string message)
    {
    }
    public void alertToRateAppAction(string result)
    {
    }
    public void didReceiveNotificationCount(string count)
    {
    }
    public void didReceiveInAppNotificationCount(string count)
    {
        // The conversion runs outside the try, so a non-numeric count throws here before anything
        // is stored.
        int value = Convert.ToInt32(count);
        PlayerPrefs.SetInt("CustomerSupportMailCount", value);

        try
        {
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>().UpdateSuppotCount(value);
        }
        catch
        {
        }
    }
    public void conversationEnded()
    {
    }
    public void didReceiveUnreadMessagesCount(string count)
    {
    }
    public void didCheckIfConversationActive(string active)
    {
    }
    public void newConversationStarted(string message)
    {
    }
    public void userRepliedToConversation(string newMessage)
    {
    }
    public void userCompletedCustomerSatisfactionSurvey(string json)
    {
    }
}
