// Stand-in for the deltaDNA SDK's DDNA singleton: starting the SDK and recording events are accepted, and the events are dropped.
using System;

namespace DeltaDNA
{
	public class DDNA
	{
		static readonly DDNA instance = new DDNA();

		public static DDNA Instance { get { return instance; } }

		public string ClientVersion { get; set; }

		// The SDK makes up a user id when it starts.
		public string UserID { get; private set; }

		public void SetLoggingLevel(Logger.Level level) { }

		public void StartSDK(string envKey, string collectURL, string engageURL)
		{
			if (UserID == null)
				UserID = Guid.NewGuid().ToString();
		}

		public void RecordEvent(GameEvent gameEvent) { }
	}

	public static class Logger
	{
		public enum Level { DEBUG, INFO, WARNING, ERROR }
	}
}
