/// <summary>
/// The bridge to the game's Apple Watch app (iOS only). This build is the Android one, which has
/// no watch app to hand the push token to, so nothing is sent.
/// </summary>
public class WatchSDK_UI
{
    private static WatchSDK_UI mGlobalRef;

    public static WatchSDK_UI SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new WatchSDK_UI();
        }
        return mGlobalRef;
    }

    public void SendAppleWatchDeviceToken()
    {
    }
}
