namespace RensaVoJSON
{
	/// <summary>
	/// RensaVo's JSON reader and writer, as Dictionary&lt;string, object&gt; and List&lt;object&gt;
	/// trees: the same format as MiniJSON, which does the work.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return MiniJSON.Json.Deserialize(json);
		}

		public static string Serialize(object obj)
		{
			return MiniJSON.Json.Serialize(obj);
		}
	}
}
