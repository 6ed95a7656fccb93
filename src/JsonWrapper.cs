/*
 * Turns objects into compact JSON and back with Json.NET, logging each JSON string through
 * ClanManager.NNDebug and using one settings object for both directions.
 */
using Newtonsoft.Json;
using ZaldaLia.ClanSystem;

internal class JsonWrapper : IJsonWrapper
{
    /// <summary>
    /// When writing, members whose value is null or the type default, such as 0 or false, are left
    /// out.
    /// </summary>
    private JsonSerializerSettings mSetting = new JsonSerializerSettings
    {
        DefaultValueHandling = DefaultValueHandling.Ignore,
        NullValueHandling = NullValueHandling.Ignore
    };

    public JsonWrapper()
    {
    }

    public string Serialize<T>(T inObj)
    {
        string json = JsonConvert.SerializeObject(inObj, Formatting.None, mSetting);
        ClanManager.NNDebug.Log(json);
        return json;
    }

    public T Deserialize<T>(string s)
    {
        ClanManager.NNDebug.Log("Deserializing " + s);
        return JsonConvert.DeserializeObject<T>(s, mSetting);
    }
}
