public class FacebookConstantsMac {
	#if UNITY_STANDALONE_WIN || UNITY_EDITOR
	public const string m_appID = "YOUR_FACEBOOK_APP_ID";
	#elif UNITY_IPHONE
	public static string  m_apiURL= "https://www.facebook.com/connect/login_success.html";
	public const string  m_appID = "YOUR_FACEBOOK_APP_ID";
	#elif UNITY_ANDROID
	public static string  m_apiURL= "https://www.facebook.com/connect/login_success.html";
	#endif

}
