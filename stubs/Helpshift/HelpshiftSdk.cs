// Stand-in for Helpshift's HelpshiftSdk: every call is accepted and nothing opens (no support screen, no callbacks).
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static readonly HelpshiftSdk instance = new HelpshiftSdk();

		public static HelpshiftSdk getInstance()
		{
			return instance;
		}

		public void install(string apiKey, string domainName, string appId, Dictionary<string, object> config) { }

		public void registerDelegates() { }

		public void requestUnreadMessagesCount(bool isAsync) { }

		public void updateMetaData(Dictionary<string, object> metaData) { }

		public void showFAQs(Dictionary<string, object> config) { }
	}
}
