/*
 * Sets up Firebase Cloud Messaging and forwards the device registration token to the game server.
 * SharedInstance creates the singleton on a new GameObject under the utility controller; Awake
 * then checks Firebase dependencies asynchronously and subscribes the token and message handlers
 * only when they are available. Each non-empty token is stored and sent both to RYServerInterface
 * and to RYRobinHoodEventManager.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Almevia;

using Firebase;
using Firebase.Messaging;


public class RYPushNotificationManager : MonoBehaviour
{
	public const string kNotificationPrefKey = "notify_id";

	private static RYPushNotificationManager s_globalRef;
	private string mRegistrationId;
	private bool isTokenSent;
	
	public enum PushTypes
	{
		eTestPush = 101,
	}
	
	public static RYPushNotificationManager SharedInstance()
	{
		if (s_globalRef == null)
		{
			// On low-end devices, creating the manager also sets the paused flag.
			if(RYUtilities.IS_LOW_END)
			{
				//while initializing the push notification manager pause the game
				RYUtilities.PAUSED_FROM_OS = true;
			}
			
			PlayerPrefs.SetInt("push_alert_shown", 1);
			
			GameObject globalController = RYUtilityManagerController.GetController();
			GameObject globalRefObject = new GameObject("RYPushNotificationManager");
			globalRefObject.transform.SetParent(globalController.transform);
			// AddComponent runs Awake before it returns, so s_globalRef is already set by Awake;
			// the assignment stores the same component.
			s_globalRef = globalRefObject.AddComponent<RYPushNotificationManager>();
			s_globalRef.RegisterForPushNotifications();
			s_globalRef.isTokenSent = false;
		}
		
		return s_globalRef;
	}
	
	[DllImport ("__Internal")]
	private static extern void _registerUserNotificationSettings();
	
	void RegisterForPushNotifications()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	void ClearAllPushNotifications()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/** 
	* Returns true if notifications are enabled 
	**/
	public static bool isNotificationsEnabled()
	{
		bool notifyStatus = false;

		return notifyStatus;
	}

	/// <summary>
	/// Keeps the latest token and passes it on only when it is non-empty.
	/// </summary>
	public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
	{
		RYUtilities.LogText("RYPushNotificationManager : Received Registration Token: ");
		RYUtilities.LogText("RYPushNotificationManager : Received Registration Token: ");
		mRegistrationId = token.Token;
		if( !String.IsNullOrEmpty(mRegistrationId))
		{
			RYUtilities.LogText("RYPushNotificationManager : Received Registration Token IsNOTNullOrEmpty: ");
			SendTokenToServer(mRegistrationId);
		}
	}
	
	public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
	{
		Debug.Log("RYPushNotificationManager : Received a new message from: " + e.Message.From);
	}

	private void Awake()
	{
		s_globalRef = this;
		ClearAllPushNotifications();
		// The handlers are attached only after the dependency check reports Available. Otherwise
		// the error is logged and no token or message events arrive.
		FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			RYUtilities.LogText("PushNotification: task => ");
			var dependencyStatus = task.Result;
			RYUtilities.LogText("PushNotification: dependencyStatus"+dependencyStatus);
			if (dependencyStatus == Firebase.DependencyStatus.Available)
			{
				RYUtilities.LogText("PushNotification: dependencyStatus Available");
				Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
				Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
			}
			else
			{
				Debug.LogError(System.String.Format(
					"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});
	}
	
	/// <summary>
	/// Sends the stored mRegistrationId rather than inRegId; from OnTokenReceived both hold the
	/// same value. The server response is only logged.
	/// </summary>
	void SendTokenToServer(string inRegId)
	{
		if(mRegistrationId != null)
		{
			
			RYUtilities.LogText("RYPushNotificationManager: Got Device Token");
			RYServerInterface serverInterface = RYServerInterface.SharedInstance();
			var mURL =mRegistrationId;
			
			Action<RYServerResponse>responseDelegate=delegate(RYServerResponse response)
			{
				if(response.m_status==eResponseStatus.Success)
				{	
					RYUtilities.LogText("RYPushNotificationManager: Device Token Send Success");
				}
				else
				{	
					RYUtilities.LogText("RYPushNotificationManager: Device Token Send Failed");
				}
			};
			
			serverInterface.APNSDeviceToken(mURL,responseDelegate);
			// The same token also goes to the event manager, whether or not the server call
			// succeeds.
			RYRobinHoodEventManager.SharedInstance().SendPushDeviceToken(mRegistrationId);
		}
	}
}
