using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System.IO;
using Almevia;
using System.Text;
using ZaldaLia.FileUtilities;
using Unity.IO.Compression;
using ZaldaLia;

#if !UNITY_EDITOR && UNITY_IOS
using System.Runtime.InteropServices;
#endif
public class RYUtilities
{
#region Variables_Private
	public static bool mDisableScroll = false;
	public static bool mPauseFromOSDialogues = false;
    private static Dictionary<string, object> mFilePreferenceUtility = new Dictionary<string, object>();
#endregion

#region Get_Set
    //Disable Scroll 
    public static bool IS_DISABLE_SCROLLING
    {
        get { return mDisableScroll; }
        set { mDisableScroll = value; }
    }

    public static bool PAUSED_FROM_OS
    {
        get { return mPauseFromOSDialogues; }
        set { mPauseFromOSDialogues = value; }
    }

	private static DeviceCategory mLowEndDevice = DeviceCategory.eDeadlyLowEnd;
	private static DeviceResolution mDeviceScreen = DeviceResolution.eSmallResolution;	

	public static DeviceResolution DEVICE_RESOLUTION
	{
		get{
			return mDeviceScreen;
		}
	}

	public static bool IS_LOW_END
	{
		get{
			return mLowEndDevice == DeviceCategory.eLowEnd|| mLowEndDevice == DeviceCategory.eDeadlyLowEnd;
		}
	}

	public static DeviceCategory DEVICE_CATEGORY
	{
		get{
			return mLowEndDevice;
		}
	}
#endregion


#region IOS_Android_Device_Unique_ID
    public static string GetDeviceIdentifier()
    {
		string deviceId = string.Empty;
        if (Application.isEditor) {
            deviceId = SystemInfo.deviceUniqueIdentifier;
        } else {
			deviceId = !string.IsNullOrEmpty(deviceId) ? string.Empty : GetAdvertisementID();
			deviceId = !string.IsNullOrEmpty(deviceId) ? deviceId : GetAndroidID();
			deviceId = !string.IsNullOrEmpty(deviceId) ? deviceId : SystemInfo.deviceUniqueIdentifier;
		}
        return deviceId;
    }
    static UnityEngine.Application.AdvertisingIdentifierCallback mAdvertisingIdCallback = (string advertisingId, bool trackingEnabled, string error) => {
        PlayerPrefs.SetString ("android_ad_id", advertisingId); 
    };

	public static void SetKeyChainUniqueId(string uniqueId) {
    }

    public static string GetAdvertisementID()
    {
        string adID = string.Empty;
        try
        {
            Application.RequestAdvertisingIdentifierAsync(mAdvertisingIdCallback);
            adID = PlayerPrefs.GetString("android_ad_id", string.Empty);
            LogText("Android Ad ID : " + adID);
        }
        catch
        {
            LogText("Remy : Unity Reporting : RYUtilities : GetAdvertisementID : " + "AndroidJavaException");
        }
        return adID;
    }

    public static string GetAndroidID()
    {
        string id = string.Empty;
        if (!Application.isEditor)
        {
            try
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                id = secure.CallStatic<string>("getString", contentResolver, "android_id");
                LogText("Android ID : " + id);
            }
            catch (System.Exception e)
            {
                LogText(e.ToString());
            }
        }
        else
        {
            id = SystemInfo.deviceUniqueIdentifier;
        }
        return id;
    }

	public static string GetAndroidIMEI()
	{
		string IMEI = string.Empty;
		bool authGPS = false;
		AndroidJavaObject androidId = new AndroidJavaObject("android.telephony.TelephonyManager");
		IMEI = androidId.Call<string>("getDeviceId");
		LogText("Android IMEI ID : " + IMEI);
		return IMEI;
	}
#endregion

    
#region Save_File_Utility

	public static T DeepCopy<T>(T item)
	{
		// create a new instance using binary conversions
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
		new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		bf.Serialize(ms, item);
		ms.Seek(0, SeekOrigin.Begin);
		T result = (T)bf.Deserialize(ms);
		ms.Close();

		// return the copy
		return result;
	}
	/// <summary>
	/// Writes the message to persistentDataPath/fileName.txt using the given file mode
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="fileName">File name.</param>
	/// <param name="inMode">In mode.</param>
	public static void LogToTheFile(string message, string fileName, FileMode inMode = FileMode.OpenOrCreate)
	{
		FileStream fs = new FileStream(Application.persistentDataPath + "/" + fileName + ".txt", inMode, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs);
		sw.WriteLine(message);
		sw.Close();		
		fs.Close();
	}

	public static bool SaveToFile(string fileName, byte[] inBytes, string path, bool encrypt = true)
	{
		bool retVal = SaveToFileNew(fileName, inBytes, path, encrypt);
		return retVal;
	}
	public static string LoadFromFile(string fileName)
	{
		string retText = LoadFromFileNew(fileName);
        return retText;
	}

	public static bool SaveToFileNew(string fileName, byte[] inBytes, string path, bool encrypt = true)
	{
		bool retValue = false;
		byte[] encryptedBytes = inBytes;

		//Using Cryptography
		if (encrypt == true)
		{
			encryptedBytes = ZaldaLia.FileUtilities.Cryptograph.Encrypt(inBytes, ZaldaLia.FileUtilities.EncryptionType.eXOR);
		}
		else
		{
			encryptedBytes = inBytes;
		}
		string tempPath = string.Empty;
		tempPath = string.Format("{0}/{1}{2}", path, fileName, ".json");
		if (inBytes == null)
		{
			retValue = true;
		}
		else
		{
			try
			{
				File.WriteAllBytes(tempPath, encryptedBytes);
				try{
					if(mFilePreferenceUtility.ContainsKey(fileName) && Convert.ToInt16(mFilePreferenceUtility[fileName]) != 2){
						SavePreferenceToPreferenceFile(fileName, 2);
					}else if(!mFilePreferenceUtility.ContainsKey(fileName)){
						SavePreferenceToPreferenceFile(fileName, 2);
					}
				}catch{}
				retValue = true;
			}
			catch (Exception)
			{
			}
		}
		return retValue;
	}

	public static string LoadFromFileNew(string fileName)
	{
		byte[] fileData = null;
		bool shouldDecrypt = true;
		string tempPath = Application.persistentDataPath + "/" + fileName + ".json";
		bool shouldLoadInPlayerPreferenceToo = false;
		if (File.Exists(tempPath))
		{
			try
			{
				fileData = File.ReadAllBytes(tempPath);
				shouldLoadInPlayerPreferenceToo = true;
			}
			catch (Exception)
			{
			}
		}
		else
		{
			try
			{
				fileData = (Resources.Load("LocalFiles/" + Path.GetFileNameWithoutExtension(fileName)) as TextAsset).bytes;
			}
			catch
			{
				LogText(string.Format("data file {0} not added to resources folder", fileName));
			}
			shouldDecrypt = false;
		}
		if (shouldDecrypt)
		{
			try
			{
				int scrambleType = GetPreferenceFromPreferenceFile(fileName);
				if(scrambleType == 2){
					fileData = ZaldaLia.FileUtilities.Cryptograph.Decrypt(fileData, ZaldaLia.FileUtilities.EncryptionType.eXOR);
				}else{
					fileData = RYCryptographNew.Decrypt(fileData, fileName);
					if(fileData != null){
						SaveToFileNew(fileName, fileData, Application.persistentDataPath);
					}
				}
			}catch(Exception e){
				if (File.Exists(tempPath))
				{
					string errorData = fileData != null ? Convert.ToBase64String(fileData) : string.Empty;
					Dictionary<string, object> dataDict = new Dictionary<string, object>();
					dataDict["dataInByteIsNull"] = (fileData == null);
					dataDict["file"] = fileName;
					dataDict["error_message"] = e.Message;
					dataDict["error_data"] = errorData;
					RYServerInterface.SharedInstance().SendErrorCaseToServerForAnalysis(403, "Lost Data while redaing file", dataDict, null);
				}
			}
			if (shouldLoadInPlayerPreferenceToo && fileData == null)
			{
				try
				{
					fileData = (Resources.Load("LocalFiles/" + Path.GetFileNameWithoutExtension(fileName)) as TextAsset).bytes;
					SaveToFileNew(fileName, fileData, Application.persistentDataPath);
				}
				catch
				{
					LogText(string.Format("data file {0} not added to resources folder", fileName));
				}
				shouldDecrypt = false;
			}
		}
		string retText = null;
		if (fileData == null || fileData.Length <= 1)
		{
			retText = "{}";
		}
		else
		{
			retText = GetUTF8EncodedString(fileData);
		}
        return retText;
	}

	public static void SaveFilePreferences()
	{
	}

    public static void Delete(string fileName)
    {
        string path = (Application.persistentDataPath + "/" + fileName + ".json");
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

	public static string GetUTF8EncodedString(byte[] inBytes)
	{
		if (inBytes == null) return null;
		return Encoding.UTF8.GetString(inBytes);
	}

    private void CheckIfCrucialDataSetToNull() {

    }

	public static byte[] GetUTF8EncodedBytes(string inString)
	{
		if (inString == null) return null;
		byte[] data = null;
		try
		{
			data = Encoding.UTF8.GetBytes(inString);
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
		return data;
	}

	public static byte[] Decompress(byte[] gzip)
	{
		using (GZipStream stream = new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress))
		{
			var buffer_length = gzip.Length + 1;
			byte[] buffer = new byte[buffer_length];
			using (MemoryStream memory = new MemoryStream())
			{
				int count = 0;
				do
				{
					count = stream.Read(buffer, 0, buffer_length);
					if (count > 0)
					{
						memory.Write(buffer, 0, count);
					}
				}
				while (count > 0);
				return memory.ToArray();
			}
		}
	}

	public static byte[] Compress(byte[] raw)
	{
		using (MemoryStream memory = new MemoryStream())
		{
			using (GZipStream stream = new GZipStream(memory,
					CompressionMode.Compress, true))
			{
				stream.Write(raw, 0, raw.Length);
			}
			return memory.ToArray();
		}
	}

    public static bool isGameObjectNull<T>(T inGO) {
        return object.ReferenceEquals(inGO, null);
    }

#endregion

#region Log_The_Text
	public static void LogText(string inText)
	{
	}
	public static void DisplayText(string inText)
	{
		LogText(inText);
	}
	public static void PrintListOfCells(List<RYCell> inCells, string inTitle)
	{
		StringBuilder text = new StringBuilder(inTitle);
		for (int i = 0; i < inCells.Count; i++)
			text.Append("(" + inCells[i].X + "," + inCells[i].Y + ") ");
		LogText(text.ToString());
	}
	public const string KEY_SERVER_CONFIG_DATA = "server_config_data";
	public static float utilGetRandomBetweenTwoNumberFloat()
	{
		return UnityEngine.Random.Range(1f, 7f);
	}
    public static int GetAndroidSDKLevel()
    {
        try
        {
            int retVal = -1;
			int sdkLevel = PlayerPrefs.GetInt("and_sdk_level", -1);
			if(sdkLevel == -1){
				using (var androidClass = new AndroidJavaClass("android.os.Build$VERSION"))
				{
					retVal = androidClass.GetStatic<int>("SDK_INT");
					PlayerPrefs.SetInt("and_sdk_level", retVal);
				}
			}else{
				retVal = sdkLevel;
			}
            
            return retVal;
        }
        catch
        {
            return -1;//not android
        }
    }

    public static void LogError(string inText)
    {
        if (Debug.isDebugBuild)
        {}
    }

    public static void LogWarning(string inText)
    {
        if (Debug.isDebugBuild)
        {
			Debug.LogWarning(inText);
        }
    }

    public static void LogStackTrace(string inText = null)
    {
        if (Debug.isDebugBuild)
        {
            string stackTrace = StackTraceUtility.ExtractStackTrace();
            Debug.Log(inText + "_" + stackTrace);
        }
    }

	public static string GetStackTrace() {
		string stackTrace = StackTraceUtility.ExtractStackTrace();
		return stackTrace;
	}

#endregion

#region Clear Persistent Data

	public static void DeletePersistentPath()
	{
		string[] filePaths = Directory.GetFiles(Application.persistentDataPath);
		foreach (string filePath in filePaths)
		{
			File.SetAttributes(filePath, FileAttributes.Normal);
			File.Delete(filePath);
		}
	}
#endregion
public static Almevia.Languages GetUserLanguage() {
        return Almevia.Languages.eSimplifiedChinese;
    }
    static Almevia.Languages GetLocalizationBySystem() {
        Almevia.Languages retLanguage = Almevia.Languages.eEnglish;
        SystemLanguage curSystemLanguage = Application.systemLanguage;
        switch (curSystemLanguage) {
        case SystemLanguage.Italian:
            retLanguage = Almevia.Languages.eItalian;
            break;
        case SystemLanguage.Spanish:
            retLanguage = Almevia.Languages.eSpanish;
            break;
        case SystemLanguage.Japanese:
            retLanguage = Almevia.Languages.eJapanese;
            break;
        case SystemLanguage.ChineseTraditional:
            retLanguage = Almevia.Languages.eChinese;
            break;
        case SystemLanguage.ChineseSimplified:
            retLanguage = Almevia.Languages.eSimplifiedChinese;
            break;
        case SystemLanguage.Thai:
            retLanguage = Almevia.Languages.eThai;
            break;
        case SystemLanguage.Korean:
            retLanguage = Almevia.Languages.eKorean;
            break;
        case SystemLanguage.Portuguese:
            retLanguage = Almevia.Languages.ePortuguese;
            break;
        case SystemLanguage.Turkish:
            retLanguage = Almevia.Languages.eTurkish;
            break;
        default:
            switch (curSystemLanguage) {
            case SystemLanguage.French:
                retLanguage = Almevia.Languages.eFrench;
                break;
            case SystemLanguage.German:
                retLanguage = Almevia.Languages.eGerman;
                break;
            case SystemLanguage.English:
                retLanguage = Almevia.Languages.eEnglish;
                break;
            default:

                break;
            }
            break;
        }
        return retLanguage;   
    }

	public static string ConvertToBase64(string utfString)
	{
		var bytes    = Encoding.UTF8.GetBytes(utfString);
		string retVal    = Convert.ToBase64String(bytes);
		return retVal;
	}

	public static string ConvertFromBase64(string base64String)
	{
		var textAsBytes    = Convert.FromBase64String(base64String);
		string retVal      = Encoding.UTF8.GetString(textAsBytes, 0, textAsBytes.Length);
		return retVal;
	}

	public static string GetTotalTimerForTimedGift(int m_unlimitedLifeDuration)
	{
		string m_time = string.Empty;
		TimeSpan t = TimeSpan.FromMinutes((int)m_unlimitedLifeDuration);
		int days = t.Days;
		int hours = t.Hours;

		if (days < 1) //0 days left
		{
			int minutes = t.Minutes;
			if (hours < 1) //0 hours left
			{
				m_time = string.Format("{0}m", minutes.ToString());
				return m_time;
			}
			else
			{
				if (minutes > 0) //if any minutes left
				{
					m_time = string.Format("{0}h:{1}m", hours.ToString(), minutes.ToString());
					return m_time;
				}
				else
				{
					m_time = string.Format("{0}h", hours.ToString());
					return m_time;
				}
			}
		}

		else
		{
			if (hours > 0)
			{
				m_time = string.Format("{0}d:{1}h", days.ToString(), hours.ToString());
				return m_time;
			}
			else
			{
				m_time = string.Format("{0}d", days.ToString());
				return m_time;
			}
		}
	}

    public static bool IsAppInstalled(string bundleID)
    {
        bool retVal = false;

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
        {
            retVal = false;
        }
        else
        {
            retVal = true;
        }

        return retVal;
    }
    public static bool CanOpenURL(string inURL)
    {
        bool retVal = false;

        if (!string.IsNullOrEmpty(inURL))
        {
            if (inURL.StartsWith("fb://"))
            {
                retVal = IsAppInstalled("com.facebook.katana");
            }
            else if (inURL.StartsWith("twitter://"))
            {
                retVal = IsAppInstalled("com.twitter.android");
            }
            else if (inURL.StartsWith("vnd.youtube://"))
            {
                retVal = IsAppInstalled("com.google.android.youtube");
            }
            else
            {
                retVal = true;
            }
        }
        return retVal;
    }

    public static void OpenAppURL(string inURL, string inDefaultUrl)
    {
        List<string> inURLS = new List<string> { inURL, inDefaultUrl };

        for (int i = 0; i < inURLS.Count; i++)
        {
            string tempURL = inURLS[i];
            if (!string.IsNullOrEmpty(tempURL) && CanOpenURL(tempURL))
            {
                Application.OpenURL(tempURL);
                break;
            }
            else if (!string.IsNullOrEmpty(inDefaultUrl))
            {
                Application.OpenURL(inDefaultUrl);
                break;
            }
            else
			{
				break;
			}
        }
    }

    public static void SetGraphicSettings()
    {
		mLowEndDevice = DeviceCategory.eHighEnd;

		int cores = SystemInfo.processorCount;
		DebugUtility.Log("SystemInfo.processorCount " + cores);
		if(cores< 2){
			mLowEndDevice = DeviceCategory.eLowEnd;
		}
		if (SystemInfo.systemMemorySize <= 1024) {
			mLowEndDevice = DeviceCategory.eLowEnd;
		}
		if (SystemInfo.graphicsMemorySize < 512) {
			mLowEndDevice = DeviceCategory.eLowEnd;
		}

		if (Application.platform != RuntimePlatform.OSXPlayer || Application.platform != RuntimePlatform.OSXEditor ||  Application.platform != RuntimePlatform.WindowsEditor) {
			if (Screen.width <= 800) {
				mLowEndDevice = DeviceCategory.eLowEnd;
			}
		}

		if((SystemInfo.systemMemorySize < 1024 || SystemInfo.graphicsMemorySize < 256) && Screen.width >= 1024){
			Screen.SetResolution(Mathf.FloorToInt(Screen.width * 0.7f), Mathf.FloorToInt(Screen.height* 0.7f) ,true);
			if(SystemInfo.systemMemorySize <= 512){
				mLowEndDevice = DeviceCategory.eDeadlyLowEnd;
			}else{
				mLowEndDevice = DeviceCategory.eLowEnd;
			}
		}

        if (IS_LOW_END)
        {
			QualitySettings.SetQualityLevel(1);
            PlayerPrefs.SetInt("updated_graphics", PlayerPrefs.GetInt("updated_graphics", 0) + 1);
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
        }
    }

	public static void SetDeviceResolution()
	{
		float screenWidth = (Screen.width / Screen.dpi);
		float screenHeight = (Screen.height / Screen.dpi);
        
		if (screenHeight <= 3.8f)
		{
			mDeviceScreen = DeviceResolution.eSmallResolution;
		}
		else
		{
			mDeviceScreen = DeviceResolution.eHighResolution;
		}
	}
    
    public static string timeDisplay(TimeSpan span)
    {
        string timeText = string.Empty;
        try
        {
            if (span.Days > 0)
            {
                timeText = "{0:00}:{1:00}:{2:00}";
                timeText = string.Format(timeText, (span.Hours + span.Days * 24), span.Minutes, span.Seconds);
            }
            else if (span.Hours > 0)
            {
                timeText = "{0:00}:{1:00}:{2:00}";
                timeText = string.Format(timeText, span.Hours, span.Minutes, span.Seconds);
            }
            else
            {
                timeText = "{0:00}:{1:00}";
                timeText = string.Format(timeText, span.Minutes, span.Seconds);
            }
        }
        catch
        {
            LogText("Remy : Unity Reporting : RYUtilities : timeDisplay : " + "NullReferenceException");
        }
        return timeText;
    }

	public static string timeDisplaySpecialEvent(TimeSpan span)
	{
		string timeText;
		if (span.Days > 0)
		{
			timeText = "{0:00}:{1:00}:{2:00}";
			timeText = string.Format(timeText, (span.Hours + span.Days*24), span.Minutes, span.Seconds);
		}
		else if (span.Hours > 0)
		{
			timeText = "{0:00}:{1:00}:{2:00}";
			timeText = string.Format(timeText, span.Hours, span.Minutes, span.Seconds);
		}
		else
		{
			timeText = "{0:00}:{1:00}";
			timeText = string.Format(timeText, span.Minutes, span.Seconds);
		}
		return timeText;
	}
    
    public static string timeDisplayWithDHMS(TimeSpan span , bool isShowOnlyTwoItms = true)
    {
		string timeText = string.Empty;
        string t1 = string.Empty;
        string t2 = string.Empty;

        try
        {
            if (isShowOnlyTwoItms)
            {
                if (span.Days > 0)
                {
                    t1 = span.Days>=10?"{0:00}D":"{0:0}D";
                    t2 = span.Hours >= 10 ? "{1:00}H" : "{1:0}H";
                    timeText = string.Format("{0} : {1}", t1, t2);
                    timeText = string.Format(timeText, span.Days, span.Hours);
                }
                else if (span.Hours > 0)
                {
                    t1 = span.Hours >= 10 ? "{0:00}H" : "{0:0}H";
                    t2 = span.Minutes >= 10 ? "{1:00}M" : "{1:0}M";

                    timeText = string.Format("{0} : {1}", t1, t2);
                    timeText = string.Format(timeText, span.Hours, span.Minutes);
                }
                else
                {
                    t1 = span.Days >= 10 ? "{0:00}M" : "{0:0}M";
                    t2 = span.Hours >= 10 ? "{1:00}S" : "{1:0}S";

                    timeText = string.Format("{0} : {1}", t1, t2);
                    timeText = string.Format(timeText, span.Minutes, span.Seconds);
                }
            }
            else
            {
                if (span.Days > 0)
                {
                    timeText = "{0:00}D : {1:00}H : {2:00}M";
                    timeText = string.Format(timeText, span.Days, span.Hours, span.Minutes);
                }
                else if (span.Hours > 0)
                {
                    timeText = "{0:00}H : {1:00}M : {2:00}S";
                    timeText = string.Format(timeText, span.Hours, span.Minutes, span.Seconds);
                }
                else
                {
                    timeText = "{0:00}M : {1:00}S";
                    timeText = string.Format(timeText, span.Minutes, span.Seconds);
                }
            }
        }
        catch
        {
            LogText("Remy : Unity Reporting : RYUtilities : timeDisplaySpecialEvent1NotUsed : " + "NullReferenceException");
        }
        return timeText;
    }

	public static string timeDisplaySpecialEventWithDHM(TimeSpan span)
	{
		string timeText;
		if (span.Days > 0)
		{
			timeText = "{0:00}:{1:00}:{2:00}";
			timeText = string.Format(timeText, (span.Hours + span.Days*24), span.Minutes, span.Seconds);
		}
		else if (span.Hours > 0)
		{
			timeText = "{0:00}:{1:00}:{2:00}";
			timeText = string.Format(timeText, span.Hours, span.Minutes, span.Seconds);
		}
		else
		{
			timeText = "{0:00}:{1:00}";
			timeText = string.Format(timeText, span.Minutes, span.Seconds);
		}
		return timeText + " " + RYLocalizationManager.SharedInstance().getLocalizedString("left");
	}

	public static string timeDisplaySubscriptionWithDHM(TimeSpan span)
	{
		string timeText;
		if (span.Days > 0)
		{
			timeText = "{0:00}{3} : {1:00}{4} : {2:00}{5}";
			timeText = string.Format(timeText, span.Days, span.Hours, span.Minutes, RYLocalizationManager.SharedInstance().getLocalizedString("sub_days"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_hrs"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"));
		}
		else if (span.Hours > 0)
		{
			timeText = "{0:00}{3} : {1:00}{4} : {2:00}{5}";
			timeText = string.Format(timeText, span.Hours, span.Minutes, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_hrs"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
		}
		else if (span.Minutes > 0)
		{
			timeText = "{0:00}{2} : {1:00}{3}";
			timeText = string.Format(timeText, span.Minutes, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
		}
		else
		{
			timeText = "{0:00}{1}";
			timeText = string.Format(timeText, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
		}
		return timeText;
	}

    public static string getTimerString(float totalSec)
    {
        float minutes = ((int)totalSec) / 60;
        float seconds = ((int)totalSec) % 60;
        string timeText = "{0:00}:{1:00}";
        timeText = string.Format(timeText, minutes, seconds);
        return timeText;
    }

    public static bool CanFBReward()
    {
		return true;
    }

    public static bool CanUseFBFeedShare()
    {
		return true;
    }

    public static bool CanUseFBOpenGraphStory()
    {
        return false;
    }
    public static bool ShouldLoadCustomFontForTMP_PRIVATE()
    {
        bool tempVal = true;
        switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE)
        {
            case Almevia.Languages.eEnglish:
            case Almevia.Languages.eGerman:
            case Almevia.Languages.eItalian:
            case Almevia.Languages.eSpanish:
            case Almevia.Languages.eFrench:
            case Almevia.Languages.ePortuguese:
                tempVal = false;
                break;
        }
        return tempVal;
    }
    public static bool ShouldCustomFont(FontMatType fontType, List<Almevia.Languages> m_excludedLang = null)
    {
        bool tempVal = ShouldLoadCustomFontForTMP_PRIVATE();
        if(tempVal && fontType == FontMatType.eBlackBorder && m_excludedLang != null && m_excludedLang.Contains(RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE))
        {
            tempVal = false;
        }
        return tempVal;
    }

    public static string getFileNameForLanguage(Languages inLan) {
        string retVal = "en";
        switch(inLan){
            case Languages.eEnglish:
                retVal = "en";
                break;
            case Languages.eGerman:
                retVal = "de";
                break;
            case Languages.eItalian:
                retVal = "it";
                break;    
            case Languages.eSpanish:
                retVal = "es";
                break;
            case Languages.eFrench:
                retVal = "fr";
                break;
            case Languages.eJapanese:
                retVal = "ja";
                break;
            case Languages.eChinese:
                retVal = "ch";
                break;
            case Languages.eThai:
                retVal = "th";
                break;
            case Languages.eKorean:
                retVal = "ko";
                break; 
            case Languages.eSimplifiedChinese:
                retVal = "sch";
                break;
            case Languages.ePortuguese:
                retVal = "pt";
                break;
            case Languages.eTurkish:
                retVal = "tr";
                break;
        }
        return retVal;
    }

	public static bool CheckFileExist()
	{
		bool retVal = false;
		string savePath = string.Format("{0}/{1}{2}", Application.persistentDataPath, "level_details_{0}", ".json");
		if (File.Exists(savePath))
		{
			retVal = true;
		}
		return retVal;
	}

	public static bool IsDeviceIPhoneX()
	{
		bool retVal = false;
		return retVal;
	}

	public static bool IsHighDisplayAndroidDevice()
	{
		bool retVal = false;
		retVal = RYUtilities.IsWideScreenDisplay();
		
		return retVal;
	}

	/// <summary>
	/// Determines if the ratio of the short screen side to the long screen side is above 0.4 and at most 0.5
	/// </summary>
	/// <returns><c>true</c> if is wide screen display; otherwise, <c>false</c>.</returns>
	public static bool IsWideScreenDisplay()
	{
		bool retVal = false;

		int minWidth = Screen.width <= Screen.height ? Screen.width : Screen.height;
		int maxWidth = Screen.width <= Screen.height ? Screen.height : Screen.width;
		float factor = (float)minWidth / (float)maxWidth;

		if (factor > 0.4 && factor <= 0.5)
		{
			retVal = true;
		}

		return retVal;
	}

	/// <summary>
	/// Converts a hex string (RRGGBB) into a colour
	/// </summary>
	public static Color HexToColor(string hex)
	{
		try
		{
			byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r, g, b, 255);
		}
		catch
		{
			return Color.blue;
		}
	}
	public static void SavePreferenceToPreferenceFile(string inKey, int inVal){
		mFilePreferenceUtility[inKey] = inVal;
		RYUtilities.SavePreferenceFile();
	}
	public static int GetPreferenceFromPreferenceFile(string inKey){
		int retVal = -1;
		if(mFilePreferenceUtility.ContainsKey(inKey)){
			retVal = System.Convert.ToInt16(mFilePreferenceUtility[inKey]);
		}
		return retVal;
	}

    public static void SavePreferenceFile(){
        string savePath = string.Format("{0}/{1}{2}", Application.persistentDataPath, "preference_utiltiy", ".json");
        byte[] jsonBytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mFilePreferenceUtility));
        File.WriteAllBytes (savePath, jsonBytes);
    }

    public static void SetUpPreferenceFromFile()
	{
		string savePath = string.Format("{0}/{1}{2}", Application.persistentDataPath, "preference_utiltiy", ".json");
		Byte[] fileData = null;
		if (File.Exists(savePath))
		{
			try
			{
				fileData = File.ReadAllBytes(savePath);
			}
			catch (Exception)
			{
			}
		}
		if(fileData != null)
		{
            string rawFileData = RYUtilities.GetUTF8EncodedString(fileData);	
            if (!string.IsNullOrEmpty(rawFileData))
            {
                mFilePreferenceUtility = Json.Deserialize(rawFileData) as Dictionary<string,object>;
            }
		}
	}

	public static void CopyToClipboard(string inStr){
        UniClipboard.SetText(inStr);
    }
	public static string PasteFromClipboard(){
		string retStr = string.Empty;
        retStr = UniClipboard.GetText();
		return retStr;
    }
    
}
