/// <summary>
/// The store's promoted in-app purchases (a pack bought from the store's own page, which the game
/// then shows on its promotional screen). The store sets these when it hands the game such a
/// purchase; the billing here hands none, so both stay false.
/// </summary>
public class RYPromotionPopUpManager
{
    private static RYPromotionPopUpManager mGlobalRef;

    public static RYPromotionPopUpManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYPromotionPopUpManager();
        }
        return mGlobalRef;
    }

    /// <summary>True once the store supports promoted purchases.</summary>
    public bool IS_PROMOTIONAL_IAP_WORKING;
    /// <summary>True while a promoted purchase waits for its screen.</summary>
    public bool SHOULD_DISPLAY_PROMOTIONAL_PAGE;
}
