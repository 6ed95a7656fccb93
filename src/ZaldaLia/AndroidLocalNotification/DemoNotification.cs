using UnityEngine;
using UnityEngine.UI;
using ZaldaLia.AndroidLocalNotification;

namespace ZaldaLia.AndroidLocalNotification
{
    /// <summary>
    /// Demo screen that schedules and cancels notifications through the plugin singleton and shows
    /// the id of the notification that opened the game.
    /// </summary>
    public class DemoNotification : MonoBehaviour
    {
        // Handler for native android notification plugin
        private AndroidLocalNotificationPlugin mLocalNotificationPlugin;

        // UI Texts
        [SerializeField] private Text mNotificationIdText = null;

        // Called when the script instance is being loaded
        private void Awake()
        {
            // Fetched in Awake so the reference exists before OnEnable subscribes; SharedInstance
            // creates the plugin object on first use.
            mLocalNotificationPlugin = AndroidLocalNotificationPlugin.SharedInstance();
        }

        // Called when the object becomes enabled and active
        private void OnEnable()
        {
            // Removing first keeps the handler attached once even if OnEnable runs again without a
            // matching OnDisable.
            mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
            mLocalNotificationPlugin.OnGameLaunchedByNotification += OnGameLaunchedByNotification;
        }

        // Called when the behaviour becomes disabled or inactive
        private void OnDisable()
        {
            // Unsubscribing here stops the singleton, which survives scene loads, from calling
            // into a disabled or destroyed screen.
            mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
        }

        #region UNITY_ANDROID_LOCAL_NOTIFICATION_PLUGIN_DEMO_FUNCTIONS
        // Schedule default android notification
        public void ScheduleDefaultNotification()
        {
            // Id 1101 is the one CancelNotification cancels; reusing an id for another
            // notification makes that cancel hit it too.
            mLocalNotificationPlugin.ScheduleNotification(
                "ic_small_icon",
                "Title",
                "Description",
                "Ticker",
                1101,
                AndroidLocalNotificationPlugin.NotificationType.DefaultNotification,
                2000  // 2 seconds delay
            );
        }

        // Schedule custom android notification
        public void ScheduleCustomImageStyleNotification()
        {
            // The two trailing names are the launcher icon and background image parameters; the
            // large icon and big picture stay null.
            mLocalNotificationPlugin.ScheduleNotification(
                "ic_small_icon",
                "Title",
                "Description",
                "Ticker",
                1102,
                AndroidLocalNotificationPlugin.NotificationType.CustomImageStyleNotification,
                5000,  // 5 seconds delay
                "ic_launcher",
                "ic_notification_background"
            );
        }

        // Schedule banner android notification
        public void ScheduleBannerStyleNotification()
        {
            // The two nulls skip the launcher icon and background image so the last two names land
            // on the large icon and big picture parameters.
            mLocalNotificationPlugin.ScheduleNotification(
                "ic_small_icon",
                "Title",
                "Description",
                "Ticker",
                1103,
                AndroidLocalNotificationPlugin.NotificationType.BannerStyleNotification,
                5000,  // 5 seconds delay
                null,
                null,
                "ic_launcher",
                "ic_banner_image"
            );
        }

        public void CancelNotification()
        {
            // Only cancels id 1101, the default notification; 1102 and 1103 need
            // CancelAllNotification.
            mLocalNotificationPlugin.CancelShownNotification(1101);
        }

        public void CancelAllNotification()
        {
            mLocalNotificationPlugin.CancelAllShownNotification();
        }
        #endregion

        #region USER_CALLBACK_FUNCTIONS
        // Called if the game is launched by the notification (works only if Unity is in background)
        public void OnGameLaunchedByNotification(int inNotificationID)
        {
            Debug.Log("NOTIFICATION ID THAT LAUNCHED THE GAME: " + inNotificationID);

            // mNotificationIdText must be assigned in the inspector, otherwise this line throws
            // when the event fires.
            mNotificationIdText.text = "NOTIFICATION ID THAT LAUNCHED THE GAME: " + inNotificationID;
        }
        #endregion
    }
}
