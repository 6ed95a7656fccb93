/// <summary>
/// The chance, in tenths, of a native ad on the screens that name theirs (MyAdvertisementManager.OnShowNativeAds).
/// </summary>
public static class MyAdRequestedScreen
{
	public const int eBadgePackScreen = 5;
}
