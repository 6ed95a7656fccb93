/*
 * Pairs a loaded AssetBundle with its type; CleanBundle unloads it and drops the reference.
 */
using UnityEngine;

public class StreamAssetData
{
    private RemyAssetBundleType mType;

    private AssetBundle mBundle;

    public StreamAssetData(RemyAssetBundleType type, AssetBundle bundle)
    {
        mBundle = bundle;
        mType = type;
    }

    public AssetBundle Bundle
    {
        get { return mBundle; }
    }

    public RemyAssetBundleType Type
    {
        get { return mType; }
    }

    public void CleanBundle()
    {
        if (mBundle != null)
        {
            // Unload(true) also destroys assets already loaded from the bundle.
            mBundle.Unload(true);
        }
        // Later calls then skip the unload.
        mBundle = null;
    }
}
