// Stand-in for the UnityEngine.Analytics namespace, which a game file imports: its result enum, so the namespace exists; nothing is sent.
namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }
}
