/// <summary>
/// Serializable record of a native result: identifier, result code and data, all strings.
/// </summary>
[System.Serializable]
public class UniWebViewNativeResultPayload
{
    public string identifier;
    public string resultCode;
    public string data;
}
