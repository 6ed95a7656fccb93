// Stand-in for the Facebook SDK's FB class: Init calls back and IsInitialized turns true; no one is ever logged in, log-ins come back cancelled and every other call comes back with an error (the app link: the link a test opened the app from, if any).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST }

	public static class FB
	{
		const string NotLoggedIn = "No Facebook user is logged in.";

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return false; } }

		public static void Init(Action onInitComplete = null)
		{
			HeadlessEngine.NextFrame(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null)
					onInitComplete();
			});
		}

		public static void ActivateApp() { }

		public static void LogOut() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Answer(callback, new Result { Cancelled = true });
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Answer(callback, new Result { Cancelled = true });
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Answer(callback, new Result { Error = NotLoggedIn });
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Answer(callback, new Result { Error = NotLoggedIn });
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Answer(callback, new Result { Error = NotLoggedIn });
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Answer(callback, new Result { Error = NotLoggedIn });
		}

		// The link the app was opened from: none, unless a test opens the app from one (OpenFromLinkForTest).
		static string s_AppLink;

		public static void OpenFromLinkForTest(string url) { s_AppLink = url; }

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			Answer(callback, s_AppLink == null ? new Result { Error = NotLoggedIn } : new Result { Url = s_AppLink });
		}

		// The SDK answers on a later frame, after the call has returned.
		static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
		{
			if (callback != null)
				HeadlessEngine.NextFrame(() => callback((T)(IResult)result));
		}
	}

	public class AccessToken
	{
		// No one logs in, so there is never a token.
		public static AccessToken CurrentAccessToken { get { return null; } }

		public IEnumerable<string> Permissions { get; private set; }
	}
}
