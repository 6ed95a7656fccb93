// Stand-in for Prime31's Localytics plugin (namespace Prime31): sessions, dimensions and tagged events are accepted and dropped.
using System.Collections.Generic;

namespace Prime31
{
	public static class Localytics
	{
		public static void SetInitializeStatus(bool initialized) { }

		public static void init(string appKey) { }

		public static void setCustomerId(string customerId) { }

		public static void setLoggingEnabled(bool enabled) { }

		public static void startSession() { }

		public static void setCustomDimension(int dimension, string value) { }

		public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes) { }
	}
}
