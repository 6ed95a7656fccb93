// Stand-in for the Singular SDK's SingularSDK: events are accepted and dropped.
using System.Collections.Generic;

public static class SingularSDK
{
	public static void Event(string name) { }

	public static void Event(Dictionary<string, object> args, string name) { }
}
