using System;
using UnityEngine;

namespace ZaldaLia.AndroidLocalNotification
{
    /// <summary>
    /// Singleton component that holds the Java references and raises OnGameLaunchedByNotification
    /// when the app resumes from a notification intent.
    /// </summary>
    public class AndroidLocalNotificationPlugin : MonoBehaviour
    {
        #region UNITY_ANDROID_LOCAL_NOTIFICATION_PLUGIN_DECLARATIONS
        // Supported notfication types
        public enum NotificationType
        {
            DefaultNotification,
            CustomImageStyleNotification,
            BannerStyleNotification
        }

        // Event fired when android app is launched by notification
        // Use OnGameLaunchedByNotification += callback to retrive the notification id
        public event Action<int> OnGameLaunchedByNotification;

        // Singleton instance
        private static AndroidLocalNotificationPlugin mGlobalRef;

        // A reference to the UnityPlayer java class
        private AndroidJavaClass mUnityPlayerClass;

        // A reference to the current activity object (the special java activity in which Unity runs is called)
        private AndroidJavaObject mCurrentActivity;

        // A reference to the notification activity java class
        private AndroidJavaClass mUnityPluginClass;

        // A reference to the notification activity java object
        private AndroidJavaObject mNotificationActivityObject;
        #endregion

        // Called when the mobile application is brougth to the foreground/background
        private void OnApplicationPause(bool pauseStatus)
        {
            // mobile application brougth to the foreground
            if (pauseStatus == false)
            {
                // Check whether the android app is launched by a notification
                CheckIntentThatLauchedTheApp();
            }
        }

        #region UNITY_ANDROID_LOCAL_NOTIFICATION_PLUGIN_FUNCTIONS

        // Get singleton instance
        public static AndroidLocalNotificationPlugin SharedInstance()
        {
            // Create a new game object
            if (mGlobalRef == null)
            {
                // Instantiate the object
                GameObject mGameObject = new GameObject("AndroidLocalNotificationPlugin");
                
                // Create the script object
                mGlobalRef = mGameObject.AddComponent<AndroidLocalNotificationPlugin>() as AndroidLocalNotificationPlugin;

                // Do not destroy the object
                DontDestroyOnLoad(mGameObject);
            }

            // The object is kept across scene loads, so every caller shares this one instance and
            // its event subscribers.
            return mGlobalRef;
        }

        /// <summary>
        /// Only works on an Android player, where the UnityPlayer Java class exists.
        /// </summary>
        private void InitializeLocalNotificationPlugin()
        {
            // A reference to the UnityPlayer java class
            mUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            // A reference to the current activity object (the special java activity in which Unity runs is called)
            mCurrentActivity = mUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        // Schedule notification
        public void ScheduleNotification(string inSmallIconName, string inNotificationTitle, string inNotificationContext, string inNotificationTicker, int inNotificationID, NotificationType inNotificationType, long inDelay, string inLauncherIconName = null, string inBackgroundImageName = null, string inLargeIconName = null, string inBigPictureImage = null, int inBackgroundColor = 0)
        {
            // Initialize the java references
            if (mNotificationActivityObject == null)
            {
                // mNotificationActivityObject is never assigned here, so this check passes and the
                // references are rebuilt on every call.
                InitializeLocalNotificationPlugin();
            }
        }

        public void CancelShownNotification(int inNotificationID)
        {
            // Initialize the java references
            if (mNotificationActivityObject == null)
            {
                InitializeLocalNotificationPlugin();
            }
        }

        public void CancelScheduledNotification(int inNotificationID)
        {
            // Initialize the java references
            if (mNotificationActivityObject == null)
            {
                InitializeLocalNotificationPlugin();
            }
        }

        public void CancelAllShownNotification()
        {
            // Initialize the java references
            if (mNotificationActivityObject == null)
            {
                InitializeLocalNotificationPlugin();
            }
        }

        // Checks whether the android app is launched by a notification
        private void CheckIntentThatLauchedTheApp()
        {
            // Initialize the java references
            if (mNotificationActivityObject == null)
            {
                InitializeLocalNotificationPlugin();
            }

            // Get the current unity activity of the running application
            if (mUnityPlayerClass != null)
            {
                // Get the intent sent by the notification
                AndroidJavaObject mIntentObject = mCurrentActivity.Call<AndroidJavaObject>("getIntent");

                // getIntent returns the intent that started the activity; its notification id is
                // removed once read so later resumes do not report it again.
                if (mIntentObject != null)
                {
                    // Chech whether we received notification ID from the intent
                    string id = mIntentObject.Call<string>("getStringExtra", "notification_id");

                    // A missing extra comes back as null, which this check skips, so a normal
                    // launch raises no event.
                    if (!string.IsNullOrEmpty(id))
                    {
                        // Remove the id from the intent so it is handled only once
                        mIntentObject.Call("removeExtra", "notification_id");

                        // Get the notification id
                        int mNotificationID = Convert.ToInt16(id);

                        // Notify the script that the game is launched by notification
                        if (OnGameLaunchedByNotification != null)
                        {
                            // Only subscribers attached at resume time are notified; the id is not
                            // stored for late subscribers.
                            OnGameLaunchedByNotification(mNotificationID);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
