// Stand-in for UnityEngine's Social API (UnityEngine.SocialPlatforms, Game Center): there is no such service here, so the local user is never signed in, unless a test's own call (SignInForTest) signs one in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	internal sealed class LocalUser : ILocalUser
	{
		internal string signedInForTest;
		public bool authenticated => signedInForTest != null;
		public string id => signedInForTest ?? string.Empty;
		public void Authenticate(Action<bool> callback) { callback?.Invoke(authenticated); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Imported by a game file; Game Center itself is not here.
	public class GameCenterPlatform { }
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		/// <summary>
		/// A test's own call, the only way anyone is signed in: the local user is signed in under this
		/// id from now on (null signs out again).
		/// </summary>
		public static void SignInForTest(string id) { ((LocalUser)localUser).signedInForTest = id; }

		// Nobody is signed in, so a report fails through its callback.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback?.Invoke(false);
		}

		// There is no platform screen to show.
		public static void ShowAchievementsUI() { }
	}
}
