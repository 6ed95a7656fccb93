/// <summary>
/// Holds one asset bundle's id, type, URL and size. The constructor sets the private fields, and
/// nothing else in the class writes them afterwards. Read-only getters expose them.
/// </summary>
public class RYAssetData
{
    private RemyAssetBundle mAssetBundleId;
    private RemyAssetBundleType mAssetType;
    private string mUrl;
    private float mBundleSize;

    /// <summary>
    /// Stores each argument as given with no checks, so a null URL is kept and later returned by
    /// BUNDLE_URL.
    /// </summary>
    public RYAssetData(RemyAssetBundle inBundle, RemyAssetBundleType inType, string inUrl, float bundleSize)
    {
        mAssetBundleId = inBundle;
        mAssetType = inType;
        mUrl = inUrl;
        mBundleSize = bundleSize;
    }

    public RemyAssetBundle BUNDLE_ID
    {
        get
        {
            return mAssetBundleId;
        }
    }

    public RemyAssetBundleType BUNDLE_TYPE
    {
        get
        {
            return mAssetType;
        }
    }

    public string BUNDLE_URL
    {
        get
        {
            return mUrl;
        }
    }

    public float BUNDLE_SIZE
    {
        get
        {
            return mBundleSize;
        }
    }
}
