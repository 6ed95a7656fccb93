/*
 * Sends game messages to a selectable server and returns the reply through a callback. PostReqest
 * combines the caller's payload with a device and app block from GetCommonData into one JSON
 * object, then starts a coroutine that POSTs it as form fields, polls each frame until it finishes
 * or passes the timeout, builds an STEServerResponse and invokes the handler. The instance keeps
 * state shared across requests: the cached device id, the chosen base address, the debug-log
 * switch and a network flag that each reply updates. UseCustomID must be called before the first
 * request, and SetServerType before any request it should affect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;
using UnityEngine;

namespace RensaVo{

	public class STEServerInterface : STEAutoSingletonManager<STEServerInterface>
	{


        private string mServerBaseURL = STEServerConstants.kSTEServerLiveServer;

		private string mCustomDeviceID;
		/// <summary>
		/// Resolved on the first GetCommonData call and reused afterward, so UseCustomID has an
		/// effect only before that call.
		/// </summary>
		private string mDeviceUniqueID;
		private string mGameLanguage;
		private bool mIsNetworkAvailable;
		/// <summary>
		/// Timeout in seconds, compared with the summed Time.deltaTime while a request is polled.
		/// </summary>
		private float mTimeOutPeriod = 15;
		private bool mEnableDebugLogs;
		private bool mNeedToShowCommonData;
		/// <summary>
		/// Holds the device's UTC offset in seconds, not the current time; it is computed once in
		/// InitManager and sent as the timestamp field.
		/// </summary>
		private double mTimeStamp;
		private eSTEServerType mServerType;

		/// <summary>
		/// Raw or inflated text of the latest non-empty reply; empty replies and timeouts leave the
		/// previous value in place.
		/// </summary>
		public string mCurrentResponse;

		public bool IsNetworkAvailable {
			get { return mIsNetworkAvailable; }
			set { mIsNetworkAvailable = value; }
		}

		public string GameLanguage{
			set { mGameLanguage = value; }
		}

		/// <summary>
		/// Restores the defaults and captures the UTC offset once; for example, a zone 5 hours 30
		/// minutes ahead of UTC gives 19800. DontDestroyOnLoad keeps the object, and with it any
		/// running request coroutines, alive across scene loads.
		/// </summary>
		public override void InitManager ()
		{
			mTimeOutPeriod = 15;
			mIsNetworkAvailable = false;
 			mEnableDebugLogs = false;
			mNeedToShowCommonData = true;
			TimeZone localZone = TimeZone.CurrentTimeZone;
			TimeSpan difference = localZone.GetUtcOffset(DateTime.Now);
			mTimeStamp = difference.TotalSeconds;
			DontDestroyOnLoad (this.gameObject);
		}



		/// <summary>
		/// The body is {common: device block, message_data: payload}, with message_data left out
		/// when msgData is null; the coroutine posts this JSON text.
		/// </summary>
		private void RequestServer(eSTEMessageType msgType,Dictionary<string,object> msgData,Action<STEServerResponse> completionHandler, bool isCompressed = false,bool inSendCompressed = false)
		{
			Dictionary<string,object> mainRequestDict = new Dictionary<string, object> ();
			mainRequestDict.Add (STEServerConstants.kREQUESTKEY_MESSAGE_COMMON,GetCommonData(isCompressed));
			if (msgData != null) 
			{
				mainRequestDict.Add (STEServerConstants.kREQUESTKEY_MESSAGE_DATA, msgData);
			}
			String inData = RensaVoJSON.Json.Serialize (mainRequestDict).ToString ();

			if(mEnableDebugLogs)
			{
				Debug.Log(string.Format("Request message {0} with data : {1}", msgType,inData));
			}
			string formData = STEServerConstants.kREQUESTKEY_DATA;
			if (inSendCompressed) {
				byte[] uncompressedBytes = System.Text.Encoding.ASCII.GetBytes (inData);
				System.IO.MemoryStream memoryOutput = new System.IO.MemoryStream ();
				Unity.IO.Compression.GZipStream gzipOutput = new Unity.IO.Compression.GZipStream(memoryOutput,Unity.IO.Compression.CompressionMode.Compress);
				gzipOutput.Write (uncompressedBytes, 0, uncompressedBytes.Length);
				gzipOutput.Close ();

				byte[] newCompressed = memoryOutput.ToArray ();
				string base64String = Convert.ToBase64String (newCompressed);

				string prefix = "encoded=1&";
				formData = prefix + formData +"="+ WWW.EscapeURL (base64String);
			} else {
				formData = formData + "=" + inData;
			}

			// Unity's overloaded equality makes a destroyed component compare equal to null. In
			// that case only a log line is written and the completion handler is never called.
			if (this != null) {
				StartCoroutine (RequestServer (msgType, formData, inData, completionHandler, isCompressed, inSendCompressed));
			} else {
				Debug.Log ("STEServerInterface : Destroyed But your trying to access it");
			}
		}



		private Dictionary<string,object> GetCommonData(bool isCompressed = false)
		{

            string deviceName = SystemInfo.deviceName;
            deviceName = SystemInfo.deviceModel;

            Dictionary<String, object> commonDict = new Dictionary<string, object>();
			// Only an empty cached id is resolved, and a non-empty id from UseCustomID is
			// preferred over RYUtilities.GetDeviceIdentifier.
			if (string.IsNullOrEmpty (mDeviceUniqueID)) {
				if (!string.IsNullOrEmpty(mCustomDeviceID)) {
					mDeviceUniqueID = mCustomDeviceID;
				} else {
					mDeviceUniqueID = RYUtilities.GetDeviceIdentifier ();
				}
			}
			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_UNIQUE_ID, mDeviceUniqueID);
			commonDict.Add (STEServerConstants.kREQUESTKEY_APP_VERSION, Application.version);
			commonDict.Add (STEServerConstants.kREQUESTKEY_APP_NAME, "com.example.fantasticchefs");
			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_LANGUAGE, Application.systemLanguage);

			string tmpStr = Application.platform.ToString ();
			commonDict.Add (STEServerConstants.kREQUESTKEY_PLATFORM, tmpStr);


			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_SYSTEM_VER, SystemInfo.operatingSystem);
			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_MODEL, SystemInfo.deviceModel);
			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_NAME, deviceName);


			commonDict.Add (STEServerConstants.kREQUESTKEY_SDK_VER, "2.1");
			commonDict.Add (STEServerConstants.kREQUESTKEY_DEVICE_TIMESTAMP, mTimeStamp);
			if (!string.IsNullOrEmpty (mGameLanguage)) {
				commonDict.Add (STEServerConstants.kREQUESTKEY_GAMELANGUAGE, mGameLanguage);
			}

			// The flag clears after the first logged call, so the block is printed once, on the
			// first request made while logging is on.
			if(mEnableDebugLogs && mNeedToShowCommonData)
			{
				Debug.Log("CommonData :  "+MiniJSON.Json.Serialize(commonDict));
				mNeedToShowCommonData =false;
			}
			// Added after the log, so the printed block never shows it; the same isCompressed flag
			// later selects the inflate path for the reply.
			if(isCompressed)
			{
				commonDict.Add(STEServerConstants.kREQUESTKEY_COMPRESSION,"gz");
			}
			return commonDict;
		}

		/// <summary>
		/// Unless the instance is destroyed while waiting, this ends by building exactly one
		/// STEServerResponse, calling the handler if one was given, and then disposing the request.
		/// </summary>
		private IEnumerator RequestServer(eSTEMessageType msgType,string outMsg,string inFormData,Action<STEServerResponse> completionHandler, bool isCompressed = false,bool inSendCompressed = false){
			if (this != null) {
				string url = mServerBaseURL + "?" + STEServerConstants.kSTEServerMessgeType + "=" + ((int)msgType).ToString ();
				WWWForm form = new WWWForm ();
				form.AddField (STEServerConstants.kSTEServerMessgeType, (int)msgType);
				form.AddField (STEServerConstants.kSTEServerData, inFormData);


				UnityWebRequest www = UnityWebRequest.Post(mServerBaseURL, form);
				www.disposeUploadHandlerOnDispose = true;
				www.disposeDownloadHandlerOnDispose = true;
				if (mEnableDebugLogs) {
					Debug.Log(String.Format("Robihood: Url requested is {0}?{1}", mServerBaseURL, WWW.UnEscapeURL(RYUtilities.GetUTF8EncodedString(form.data))));
				}
				www.SendWebRequest ();

				float requestTime = 0;
				bool isTimedOut = false;
				if(www!=null)
				{
					// Time.deltaTime is added after each yield, so with a 15 second limit at a
					// steady 60 frames per second the loop stops after roughly 900 frames.
					while (!www.isDone) {
						if (requestTime > mTimeOutPeriod) {
							isTimedOut = true;
							Debug.Log("Error: timeOut");
							break;
						}
						yield return null;
						requestTime += Time.deltaTime;
					}
				}
				// Checked again because the object may be destroyed during the yields; if it is,
				// no response is built and no handler runs.
				if(this != null)
				{
					STEServerResponse serverResponse = new STEServerResponse ();
					if (isTimedOut) {
						Debug.Log ("Robihood: Error: timeOut");
						serverResponse.m_status = eSTEResponseStatus.FailedToConnect;
						serverResponse.m_data = "ServerRequest: Time out";
						mIsNetworkAvailable = false;
						if (mEnableDebugLogs) {
							Debug.Log ("Robihood: Error: timeOut");
						}
					} else if (String.IsNullOrEmpty (www.downloadHandler.text)) {
						mIsNetworkAvailable = false;
						serverResponse.m_status = eSTEResponseStatus.FailedToConnect;
						serverResponse.m_data = "Robihood: ServerRequest: Failed to connect server";
						if (mEnableDebugLogs) {
							Debug.Log ("Robihood: ServerRequest: Failed to connect server mes" + msgType +" "+ www.error);
						}
					} else {
						mIsNetworkAvailable = true;

						if(!String.IsNullOrEmpty(www.downloadHandler.text))
						{
							String serverData=null;
							if(isCompressed)
							{
								string uncompressedData = string.Empty;
								Debug.Log ("Robihood: Uncompressed data is :"+www.downloadHandler.text);
								try {
									STEUtilities.GzipInflate (www.downloadHandler.text, out uncompressedData, true);
									serverData = uncompressedData;
								} catch (Exception e) {
									Debug.Log ("Robihood: Error : ...WWW.Response...."+www.downloadHandler.text);
									Debug.Log ("Robihood: Error : ...GzipInflate...."+e.Message);
								}

							}
							else
							{
								serverData = www.downloadHandler.text;
							}
							mCurrentResponse = serverData;
							if (mEnableDebugLogs) {
								Debug.Log ("Robihood: Server response mes"+msgType+" data : "+serverData);
							}
							if (null != serverData) {
								// The as cast gives null when the top-level JSON is an array or a
								// plain value rather than an object.
								Dictionary<string,object> parsedData = MiniJSON.Json.Deserialize (serverData) as Dictionary<string,object>;
								try {
									serverResponse.m_data = parsedData;
									serverResponse.m_status = eSTEResponseStatus.Success;
								} catch {
									serverResponse.m_data = "failed due to null";
									serverResponse.m_status = eSTEResponseStatus.Failure;
									if (mEnableDebugLogs) {
										Debug.Log ("Robihood: Server response mes"+msgType+" "+serverData);
									}
								}
							}
						}
						else{
							serverResponse = new STEServerResponse ();
							serverResponse.m_status = eSTEResponseStatus.Failure;
							serverResponse.m_data = "ServerRequest: Time out";
							if (mEnableDebugLogs) {
								Debug.Log ("Robihood: Server response mes" +msgType+ " ServerRequest: Time out");
							}
						}
					}

					// Invoked only when a handler was passed; PostReqest defaults it to null.
					if (completionHandler != null) {
						completionHandler.Invoke (serverResponse);
					}
					if (www != null) {
						www.Dispose ();
						www = null;
					}

				}
			}
		}



		/// <summary>
		/// Returns before the reply arrives, and the outcome is delivered only through
		/// completionhandler.
		/// </summary>
		public void PostReqest(eSTEMessageType messageType,Dictionary<string,object> messageDict,Action<STEServerResponse> completionhandler = null, bool isCompressed = false,bool inSendCompressed = false){
			RequestServer (messageType,messageDict,completionhandler, isCompressed,inSendCompressed);
		}
		public void UseCustomID(string customID)
		{
			mCustomDeviceID = customID;
		}
		public void EnableDebugLogs(bool enableLogs)
		{
			mEnableDebugLogs = enableLogs;
		}


		/// <summary>
		/// Values other than these three leave the current address unchanged, and the address
		/// starts as the live one.
		/// </summary>
		public void SetServerType(eSTEServerType serverType)
		{
			if (serverType == eSTEServerType.live_server) {
				mServerBaseURL = STEServerConstants.kSTEServerLiveServer;
			} else if (serverType == eSTEServerType.stage_server) {
				mServerBaseURL = STEServerConstants.kSTEServerStageServer;
			} else if (serverType == eSTEServerType.development_server) {
				mServerBaseURL = STEServerConstants.kSTEDevelopmentServer;
			}
		}
	}
}
