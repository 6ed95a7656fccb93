/*
 * Pairs a bundle type with its loaded AssetBundle for the manager's list; CleanBundle unloads it
 * with Unload(false) and nulls it, so repeated calls do nothing.
 */
using UnityEngine;

public class StreamAssetData {

    private RemyAssetBundleType type;
    private AssetBundle bundle;

    public StreamAssetData(RemyAssetBundleType typ , AssetBundle bund){
        type = typ;
        bundle = bund;
    }

    public RemyAssetBundleType Type
    {
        get {
            return type;
        }
    }

    public AssetBundle Bundle
    {
        get {
            return bundle;
        }
    }

    public void CleanBundle()
    {
        if (bundle != null)
        {
            bundle.Unload (false);
            bundle = null;
        }
    }
}
