// Stand-in for Firebase (FirebaseApp) and Firebase Messaging: the dependency check completes as Available; no token or message ever arrives.
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableDisabled, UnavailableInvalid, UnavilableMissing, UnavailablePermission, UnavailableUpdating, UnavailableUpdaterequired, UnavailableOther }

	public class FirebaseApp
	{
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public string From { get; private set; }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
	}

	public static class FirebaseMessaging
	{
		// No push service is reachable here, so neither event is ever raised.
#pragma warning disable CS0067
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
#pragma warning restore CS0067
	}
}
