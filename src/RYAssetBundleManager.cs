/*
 * Downloads, caches, loads and unloads Unity AssetBundles for recipes, ingredient blockers, comic
 * strips and other content, through one MonoBehaviour reached by SharedInstance.
 * GetPathForAssetBundle maps a bundle type to a location: either a remote link from
 * RYConfigManager or a file under the Android folder of streaming assets. The bundle's version
 * also comes from that config. downloadAssetBundles makes sure the bundle is in Unity's cache or
 * on disk. A second call, loadCachedAssetBundleFromStream or
 * loadCachedAssetBundleForDownloadedAsset, then loads it and appends a StreamAssetData entry to
 * mStreamingAssets, the shared list that lookups and unloads search by type. The LoadAllRequired
 * methods chain these steps over a list one item at a time, and every network or file read runs in
 * a coroutine, so results arrive only through callbacks.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
/// <summary>
/// Lives on its own GameObject that survives scene loads; every coroutine it starts is bound to
/// that object, so destroying it stops pending downloads and their callbacks.
/// </summary>
public class RYAssetBundleManager: MonoBehaviour
{
    /// <summary>
    /// Comic strip bundle types that UnloadAllComicStripAssetBundles walks. GetPathForAssetBundle
    /// has a case for each of them and maps it to ComicStrip/&lt;enum name&gt;_bundle, for example
    /// echef201 to ComicStrip/echef201_bundle. The numbers skip 202 and 204, so a new comic type
    /// must be added both here and in that switch for unloading and path lookup to cover it.
    /// </summary>
    public readonly RemyAssetBundleType[] comicStripAssetBundlesType = new RemyAssetBundleType[] {
        RemyAssetBundleType.echef201
        , RemyAssetBundleType.echef203
        , RemyAssetBundleType.echef205
        , RemyAssetBundleType.echef206
        , RemyAssetBundleType.echef207
        , RemyAssetBundleType.echef208
        , RemyAssetBundleType.echef209
        , RemyAssetBundleType.echef210
        , RemyAssetBundleType.echef211
        , RemyAssetBundleType.echef212
        , RemyAssetBundleType.echef213
        , RemyAssetBundleType.echef214
        , RemyAssetBundleType.echef215
        , RemyAssetBundleType.echef216
        , RemyAssetBundleType.echef217
        , RemyAssetBundleType.echef218
        , RemyAssetBundleType.echef219
        , RemyAssetBundleType.echef220
        , RemyAssetBundleType.echef221
        , RemyAssetBundleType.echef222
        , RemyAssetBundleType.echef223
        , RemyAssetBundleType.echef224
        , RemyAssetBundleType.echef225
        , RemyAssetBundleType.echef226
    };
    /// <summary>
    /// WWW request handle that StopDownloadInProgress disposes and sets to null when it is present.
    /// </summary>
    private WWW m_DownloadBundle;
    /// <summary>
    /// One slot per RemyAssetBundle id from After100 to After500. loadCachedAssetBundle fills the
    /// slots and getPrefebByName reads them. loadCachedAssetBundle never downloads again into a
    /// slot that is non-null.
    /// </summary>
    private AssetBundle mLoadedAsset_100;
    private AssetBundle mLoadedAsset_180;
    private AssetBundle mLoadedAsset_300;
    private AssetBundle mLoadedAsset_380;
    private AssetBundle mLoadedAsset_500;
    /// <summary>
    /// Read by getPrefebByName and GetTextureFromBundleForSpecialEvent and unloaded by CleanCache;
    /// loadCachedAssetBundle has no case that fills it.
    /// </summary>
    private AssetBundle mSpecialEventBundle;
    /// <summary>
    /// Loaded bundles keyed by RemyAssetBundleType. Each load path appends an entry, and
    /// CleanBundle only nulls an entry's bundle without removing it, so an entry with a null Bundle
    /// marks a type that was unloaded or failed to load. The load methods purge such entries for
    /// the requested type before checking whether it is already present, and lookups take the first
    /// entry with a matching type.
    /// </summary>
    private List<StreamAssetData> mStreamingAssets = new List<StreamAssetData>();
    /// <summary>
    /// Set by the first instance whose Awake runs; any later instance keeps running but is never
    /// returned by SharedInstance.
    /// </summary>
    static RYAssetBundleManager mGlobalRef = null;

    /// <summary>
    /// Bundle types treated as recipe bundles by IsRecipeBundleType, TotalRecipeBundleLoadedCount
    /// and UnloadRecipesAssetBundlesExceptThese. Recipe types and bundle types are converted into
    /// each other by numeric value elsewhere in this class, so a pair only lines up when both enums
    /// give it the same number. The list jumps from erecipe52 to erecipe80, and types missing here
    /// are not treated as recipes.
    /// </summary>
    public readonly RemyAssetBundleType[] recipeAssetBundlesType = new RemyAssetBundleType[] {
        RemyAssetBundleType.erecipe0,
        RemyAssetBundleType.erecipe1,
        RemyAssetBundleType.erecipe2,
        RemyAssetBundleType.erecipe3,
        RemyAssetBundleType.erecipe4,
        RemyAssetBundleType.erecipe5,
        RemyAssetBundleType.erecipe6,
        RemyAssetBundleType.erecipe7,
        RemyAssetBundleType.erecipe8,
        RemyAssetBundleType.erecipe9,
        RemyAssetBundleType.erecipe10,
        RemyAssetBundleType.erecipe11,
        RemyAssetBundleType.erecipe12,
        RemyAssetBundleType.erecipe13,
        RemyAssetBundleType.erecipe14,
        RemyAssetBundleType.erecipe15,
        RemyAssetBundleType.erecipe16,
        RemyAssetBundleType.erecipe17,
        RemyAssetBundleType.erecipe18,
        RemyAssetBundleType.erecipe19,
        RemyAssetBundleType.erecipe20,
        RemyAssetBundleType.erecipe21,
        RemyAssetBundleType.erecipe22, 
        RemyAssetBundleType.erecipe23, 
        RemyAssetBundleType.erecipe24, 
        RemyAssetBundleType.erecipe25, 
        RemyAssetBundleType.erecipe26,
        RemyAssetBundleType.erecipe27, 
        RemyAssetBundleType.erecipe28, 
        RemyAssetBundleType.erecipe29, 
        RemyAssetBundleType.erecipe30, 
        RemyAssetBundleType.erecipe31,
        RemyAssetBundleType.erecipe32,
        RemyAssetBundleType.erecipe33,
        RemyAssetBundleType.erecipe34,
        RemyAssetBundleType.erecipe35,
        RemyAssetBundleType.erecipe36,
        RemyAssetBundleType.erecipe37,
        RemyAssetBundleType.erecipe38,
        RemyAssetBundleType.erecipe39, 
        RemyAssetBundleType.erecipe40, 
        RemyAssetBundleType.erecipe41, 
        RemyAssetBundleType.erecipe42, 
        RemyAssetBundleType.erecipe43,
        RemyAssetBundleType.erecipe44, 
        RemyAssetBundleType.erecipe45, 
        RemyAssetBundleType.erecipe46, 
        RemyAssetBundleType.erecipe47, 
        RemyAssetBundleType.erecipe48,
        RemyAssetBundleType.erecipe49, 
        RemyAssetBundleType.erecipe50, 
        RemyAssetBundleType.erecipe51, 
        RemyAssetBundleType.erecipe52, 
        RemyAssetBundleType.erecipe80,
        RemyAssetBundleType.erecipe81,
        RemyAssetBundleType.erecipe82,
        RemyAssetBundleType.erecipe83,
        RemyAssetBundleType.erecipe84,
        RemyAssetBundleType.erecipe85,
        RemyAssetBundleType.erecipe86,
        RemyAssetBundleType.erecipe87,
        RemyAssetBundleType.erecipe88, 
        RemyAssetBundleType.erecipe89, 
        RemyAssetBundleType.erecipe90, 
        RemyAssetBundleType.erecipe91, 
        RemyAssetBundleType.erecipe92,
        RemyAssetBundleType.erecipe93, 
        RemyAssetBundleType.erecipe94, 
        RemyAssetBundleType.erecipe999
    };

    /// <summary>
    /// Immutable pair linking one ingredient blocker to the bundle holding its assets; several
    /// blockers may share one bundle type.
    /// </summary>
    private struct IngredientBlockerBundleInfo
    {
        readonly Almevia.IngredientBlockers mBlocker;
        readonly RemyAssetBundleType mAssetBundleType;

        public IngredientBlockerBundleInfo(Almevia.IngredientBlockers blck, RemyAssetBundleType astype)
        {
            mBlocker        = blck;
            mAssetBundleType = astype;
        }

        public Almevia.IngredientBlockers BlockerType
        {
            get {
                return mBlocker;
            }
        }

        public RemyAssetBundleType AssetBundleType
        {
            get {
                return mAssetBundleType;
            }
        }
    }
    /// <summary>
    /// Static read-only table searched linearly in both directions by GetAssetBundleType and
    /// GetBlockerType. Several blockers map to one bundle: the six counter blockers all use
    /// ecounterblocker, and eJamJarQueue and eJamJarStack share ejamjarstack. The reverse lookup
    /// therefore returns whichever blocker is listed first for a bundle, so entry order decides
    /// which blocker's config entry a shared bundle type reads.
    /// </summary>
    private static readonly IList<IngredientBlockerBundleInfo> mAllIngredientBlockersAssetBundleInfo = new System.Collections.ObjectModel.ReadOnlyCollection<IngredientBlockerBundleInfo>(new IngredientBlockerBundleInfo[]
    {
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePumpkin,    RemyAssetBundleType.epumpkinblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGroceryBag, RemyAssetBundleType.egroceryblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBlueberry,  RemyAssetBundleType.eblueberryblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBread,      RemyAssetBundleType.ebreadblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCharcoal,   RemyAssetBundleType.echarcoalblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eStationaryChickenEgg,   RemyAssetBundleType.echickblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eChocolateMonster,       RemyAssetBundleType.echocolateeaterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJumpingChocolateMonster, RemyAssetBundleType.echocolateeaterblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCandyBasket, RemyAssetBundleType.echocolateboxblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eMovingCounterBlocker,          RemyAssetBundleType.ecounterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eNormalCounterBlocker,          RemyAssetBundleType.ecounterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eStagnantCounterBlocker,        RemyAssetBundleType.ecounterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorNormalCounterBlocker,     RemyAssetBundleType.ecounterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorMovingCounterBlocker,     RemyAssetBundleType.ecounterblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorStagnantCounterBlocker,   RemyAssetBundleType.ecounterblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCrabCrate,     RemyAssetBundleType.ecrabblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWoodenCrate,   RemyAssetBundleType.ecrabblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eDesert,    RemyAssetBundleType.edesertblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGrinder,   RemyAssetBundleType.edesertblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorEater,          RemyAssetBundleType.eeaterratblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eSelfSameColorEater,  RemyAssetBundleType.eeaterratblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eFungus,    RemyAssetBundleType.efungusblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGarabage,  RemyAssetBundleType.egarbageblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGarden,    RemyAssetBundleType.egardenblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eOilSpill,  RemyAssetBundleType.eoilspillblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePizza,     RemyAssetBundleType.epizzablocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePopCornMachine,    RemyAssetBundleType.epopcornmachineblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePopCorn,           RemyAssetBundleType.epopcornblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eRainbowCake,       RemyAssetBundleType.erainbowdonutblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eEssenceBottle,     RemyAssetBundleType.erainbowdonutblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePlant,     RemyAssetBundleType.eredplantblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eRedPot,    RemyAssetBundleType.espiderblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePinkPot,   RemyAssetBundleType.espiderblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGreenPot,  RemyAssetBundleType.espiderblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eYellowPot, RemyAssetBundleType.espiderblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBrownPot,  RemyAssetBundleType.espiderblocker),
        
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBreakableBlocker, RemyAssetBundleType.esinkblocker),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWaterSink4,       RemyAssetBundleType.esinkblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJamJarQueue,   RemyAssetBundleType.ejamjarstack),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBreadToaster,	RemyAssetBundleType.etoasterblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWobblyJelly,	RemyAssetBundleType.ewobblyjellyblocker),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJamJarStack,	RemyAssetBundleType.ejamjarstack),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eMussels,	RemyAssetBundleType.eMussels),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eIcingFlowers,	RemyAssetBundleType.eIcingFlower),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJumpingBunny,	RemyAssetBundleType.eJumpingBunny),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eHoneyJar,	RemyAssetBundleType.eHoneyAndHoneyJar),
        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eHoney,	RemyAssetBundleType.eHoneyAndHoneyJar),

        new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eIceCube,	RemyAssetBundleType.eIceCube)
    });

    /// <summary>
    /// Blockers for which IsBlockerFromBundle returns true. It lists the same blockers as the table
    /// above, in the same order, but is kept separately, so a new bundled blocker must be added to
    /// both.
    /// </summary>
    private Almevia.IngredientBlockers[] mBlockersWhichAreInsideBundle = new Almevia.IngredientBlockers[] 
    {
        Almevia.IngredientBlockers.ePumpkin,
        Almevia.IngredientBlockers.eGroceryBag,
        Almevia.IngredientBlockers.eBlueberry,
        Almevia.IngredientBlockers.eBread,
        Almevia.IngredientBlockers.eCharcoal,
        Almevia.IngredientBlockers.eStationaryChickenEgg,

        Almevia.IngredientBlockers.eChocolateMonster,
        Almevia.IngredientBlockers.eJumpingChocolateMonster,

        Almevia.IngredientBlockers.eCandyBasket,

        Almevia.IngredientBlockers.eMovingCounterBlocker,
        Almevia.IngredientBlockers.eNormalCounterBlocker,
        Almevia.IngredientBlockers.eStagnantCounterBlocker,
        Almevia.IngredientBlockers.eColorNormalCounterBlocker,
        Almevia.IngredientBlockers.eColorMovingCounterBlocker,
        Almevia.IngredientBlockers.eColorStagnantCounterBlocker,

        Almevia.IngredientBlockers.eCrabCrate,
        Almevia.IngredientBlockers.eWoodenCrate,

        Almevia.IngredientBlockers.eDesert,
        Almevia.IngredientBlockers.eGrinder,

        Almevia.IngredientBlockers.eColorEater,
        Almevia.IngredientBlockers.eSelfSameColorEater,

        Almevia.IngredientBlockers.eFungus,
        Almevia.IngredientBlockers.eGarabage,
        Almevia.IngredientBlockers.eGarden,
        Almevia.IngredientBlockers.eOilSpill,
        Almevia.IngredientBlockers.ePizza,
        Almevia.IngredientBlockers.ePopCornMachine,
        Almevia.IngredientBlockers.ePopCorn,
        Almevia.IngredientBlockers.eRainbowCake,
        Almevia.IngredientBlockers.eEssenceBottle,
        Almevia.IngredientBlockers.ePlant,
        Almevia.IngredientBlockers.eRedPot,
        Almevia.IngredientBlockers.ePinkPot,
        Almevia.IngredientBlockers.eGreenPot,
        Almevia.IngredientBlockers.eYellowPot,
        Almevia.IngredientBlockers.eBrownPot,
        Almevia.IngredientBlockers.eBreakableBlocker,
        Almevia.IngredientBlockers.eWaterSink4,
        Almevia.IngredientBlockers.eJamJarQueue,
        Almevia.IngredientBlockers.eBreadToaster,
        Almevia.IngredientBlockers.eWobblyJelly,
        Almevia.IngredientBlockers.eJamJarStack,
        Almevia.IngredientBlockers.eMussels,
        Almevia.IngredientBlockers.eIcingFlowers,
        Almevia.IngredientBlockers.eJumpingBunny,
        Almevia.IngredientBlockers.eHoneyJar,
        Almevia.IngredientBlockers.eHoney,
        Almevia.IngredientBlockers.eIceCube


    };

    /// <summary>
    /// Work queues for the chained loaders. The LoadAllRequired methods store the caller's list
    /// itself, not a copy, so each RemoveAt(0) in the chain shrinks the list the caller passed in.
    /// </summary>
    List<Almevia.RecipeType> mAssetRecipeBundleToDownload = new List<Almevia.RecipeType>();
    List<Almevia.IngredientBlockers> mAssetIngredientBlockersToDownload = new List<Almevia.IngredientBlockers>();
    /// <summary>
    /// Single 0.1 second wait reused by every download poll instead of allocating a new
    /// WaitForSeconds on each loop.
    /// </summary>
    private WaitForSeconds mWait01Sec = new WaitForSeconds(0.1f);

    // Use this for initialization
    void Awake()
    {
        // DontDestroyOnLoad runs before the singleton check, so even a second instance survives
        // scene changes; only the first is stored as the shared reference.
        DontDestroyOnLoad(gameObject);
        if (mGlobalRef == null)
        {
            mGlobalRef = this;
        }
    }

    /// <summary>
    /// Lazily creates a holder GameObject when no instance exists. Unity runs Awake during
    /// AddComponent on an active object, so mGlobalRef is already set when this returns.
    /// </summary>
    public static RYAssetBundleManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject assetBundleObject = new GameObject("RYAssetBundleManager");
            assetBundleObject.AddComponent<RYAssetBundleManager>();
        }
        return mGlobalRef;
    }

	/// <summary>
	/// Returns true only when Unity's bundle cache holds this URL at exactly this version, so the
	/// same URL at version 2 is reported missing if only version 1 was cached. A null URL returns
	/// false without querying the cache.
	/// </summary>
	public bool checkIfAssetAvailable(string inURL, int versionNoCustom)
    {
        if (inURL != null)
        {
            if (Caching.IsVersionCached(inURL, versionNoCustom))
            {
                return true;
            }
            else
            {
                return false;
	        }
        }

        return false;
    }

    /// <summary>
    /// Linear search of the blocker table. It returns eNone when the blocker has no entry, for
    /// example eNone itself. Example: eWoodenCrate finds its pair and returns ecrabblocker.
    /// </summary>
    public RemyAssetBundleType GetAssetBundleType(Almevia.IngredientBlockers b)
    {
        RemyAssetBundleType t = RemyAssetBundleType.eNone;

        for (int i = 0; i < mAllIngredientBlockersAssetBundleInfo.Count; i++)
        {
            var blockerInfo  = mAllIngredientBlockersAssetBundleInfo[i];
            if (blockerInfo.BlockerType == b)
            {
                t = mAllIngredientBlockersAssetBundleInfo[i].AssetBundleType;
                break;
            }
        }

        return t;
    }

    /// <summary>
    /// Reverse lookup that returns the first blocker listed for a bundle type, or eNone when the
    /// type is not a blocker bundle. Example: ecounterblocker returns eMovingCounterBlocker, the
    /// first of its six entries. The download and path methods use an eNone result to decide that a
    /// type is not a blocker bundle.
    /// </summary>
    public Almevia.IngredientBlockers GetBlockerType(RemyAssetBundleType  b)
    {
        Almevia.IngredientBlockers t = Almevia.IngredientBlockers.eNone;

        for (int i = 0; i < mAllIngredientBlockersAssetBundleInfo.Count; i++)
        {
            var blockerInfo  = mAllIngredientBlockersAssetBundleInfo[i];
            if (blockerInfo.AssetBundleType == b)
            {
                t = mAllIngredientBlockersAssetBundleInfo[i].BlockerType;
                break;
            }
        }

        return t;
    }

    /// <summary>
    /// Unloads every comic strip bundle currently held in mStreamingAssets; types with no entry are
    /// skipped without error.
    /// </summary>
    public void UnloadAllComicStripAssetBundles()
    {
        for (int ind = 0; ind < comicStripAssetBundlesType.Length; ind++) {
            UnloadAssetBundle(comicStripAssetBundlesType[ind]);
        }
    }

    /// <summary>
    /// Cleans each entry of this type, not just the first, and keeps the emptied entries so later
    /// loads can find and purge them. Unload(false) inside CleanBundle leaves objects already taken
    /// from the bundle alive.
    /// </summary>
    public void UnloadAssetBundle(RemyAssetBundleType bType) {
        if (mStreamingAssets != null) {
            for (int ind = 0; ind < mStreamingAssets.Count; ind++) {

                if (mStreamingAssets[ind].Type == bType) {
                    mStreamingAssets [ind].CleanBundle();
                }
            }

        }
    }

    /// <summary>
    /// Scans the whole recipe list without stopping at a match and returns false for any type not
    /// in recipeAssetBundlesType.
    /// </summary>
    public bool IsRecipeBundleType(RemyAssetBundleType assetType)
    {
        bool isRecipeType = false;
        for (int typeIndex = 0; typeIndex < recipeAssetBundlesType.Length; typeIndex++) {
            if (recipeAssetBundlesType [typeIndex] == assetType) {
                isRecipeType = true;
            }
        }

        return isRecipeType;
    }

    /// <summary>
    /// Counts mStreamingAssets entries that are recipe bundles and still hold a bundle. Duplicate
    /// entries of one type each count, and cleaned entries count zero; for example, two loaded
    /// recipe entries plus one cleaned one give 2.
    /// </summary>
    public int TotalRecipeBundleLoadedCount() {
        int total = 0;
        for (int ind = 0; ind < mStreamingAssets.Count; ind++) {
            for (int typeIndex = 0; typeIndex < recipeAssetBundlesType.Length; typeIndex++) {
                if (recipeAssetBundlesType [typeIndex] == mStreamingAssets [ind].Type) {
                    total += (mStreamingAssets [ind].Bundle != null) ? 1 : 0;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Unloads every loaded recipe bundle whose type is not in exceptThese and leaves bundles of
    /// all other kinds alone. If exceptThese is null or empty, nothing is unloaded at all.
    /// </summary>
    public void UnloadRecipesAssetBundlesExceptThese(List<Almevia.RecipeType> exceptThese) {

        if ((exceptThese != null) && (exceptThese.Count > 0) &&
            (mStreamingAssets != null) && (mStreamingAssets.Count > 0)) {
            for (int ind = 0; ind < mStreamingAssets.Count; ind++) {
                bool isExcepted = false;
                for (int typeIndex = 0; typeIndex < exceptThese.Count; typeIndex++) {
                    // Converts the recipe to a bundle type by number, so a recipe protects only
                    // the bundle type with the same numeric value.
                    RemyAssetBundleType checkRecipeType = (RemyAssetBundleType)Convert.ToInt32 (exceptThese [typeIndex]);
                    if (mStreamingAssets [ind].Type == checkRecipeType) {
                        isExcepted = true;
                        break;
                    }
                }
                // Only recipe bundle types are cleaned; blocker, comic strip and other entries
                // survive even though they are absent from the exception list.
                if (!isExcepted) {
                    for (int recipeIndex = 0; recipeIndex < recipeAssetBundlesType.Length; recipeIndex++) {
                        if (recipeAssetBundlesType[recipeIndex] == mStreamingAssets [ind].Type) {
                            mStreamingAssets [ind].CleanBundle();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unloads the five fixed-slot bundles and the special event bundle with Unload(false), so
    /// assets already loaded from them stay in memory. The fields keep their references afterwards,
    /// and mStreamingAssets is left as it is.
    /// </summary>
    public void CleanCache()
    {
        if (mLoadedAsset_100 != null)
        {
            mLoadedAsset_100.Unload(false);
        }

        if (mLoadedAsset_180 != null)
        {
            mLoadedAsset_180.Unload(false);
        }

        if (mLoadedAsset_300 != null)
        {
            mLoadedAsset_300.Unload(false);
        }

        if (mLoadedAsset_380 != null)
        {
            mLoadedAsset_380.Unload(false);
        }

        if (mLoadedAsset_500 != null)
        {
            mLoadedAsset_500.Unload(false);
        }

        if (mSpecialEventBundle != null)
        {
            mSpecialEventBundle.Unload(false);
        }
    }

    /// <summary>
    /// Direct cast with no range check. The chef id must equal the numeric value of the wanted
    /// bundle type, and an id matching no named member still comes back as an unnamed enum value.
    /// </summary>
    public RemyAssetBundleType GetAssetBundleForChefId(int chefId)
    {
        RemyAssetBundleType type = (RemyAssetBundleType)chefId;
        return type;
    }

    /// <summary>
    /// Makes a bundle available, reporting the outcome through inCompleteCallback. A bundle cached
    /// at the resolved version reports true at once, and a local file is loaded through
    /// DownloadAndCache and registered in mStreamingAssets. A remote URL is first checked for
    /// internet access and then downloaded into Unity's cache. For remote URLs this method does not
    /// hand the bundle to the caller; loading it is a separate step.
    /// </summary>
    public void downloadAssetBundles(RemyAssetBundleType idType, int version,string inAssetURL, Action<float> inProgressCallback, Action<bool> inCompleteCallback, bool fromStream, bool isStreamVersion = false, RemyAssetBundle bundletype = RemyAssetBundle.eNone)
    {
        // Stream bundles start from version 25; the config lookups below can still replace it.
        if(fromStream || isStreamVersion)
         version = 25;
        
        // A config version of -1 leaves the current version in place. Example: a blocker bundle
        // called with version 3 and config version 7 uses 7, while a config value of -1 keeps 3.
        var versionFromConfig = version;

        if (IsRecipeBundleType (idType))
         {
            // Recipe bundle types convert to RecipeType by numeric value to read their config
            // version.
            versionFromConfig = Convert.ToInt32( RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(idType), Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig != -1) {
                version = versionFromConfig;
            }
        } else if(GetBlockerType(idType) != Almevia.IngredientBlockers.eNone) {
            // Blocker bundles are read through the first blocker GetBlockerType finds for them, so
            // a shared bundle such as ecounterblocker uses eMovingCounterBlocker's config entry.
            versionFromConfig = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(idType), Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig != -1) {
                version = versionFromConfig;
            }
        } else if(idType == RemyAssetBundleType.eContextSpineAbove300)
        {
            // These two non-blocker bundles are looked up in the blocker config by bundle type
            // instead of by blocker.
            versionFromConfig = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eContextSpineAbove300, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig != -1) {
                version = versionFromConfig;
            }
        } else if(idType == RemyAssetBundleType.eJumpingBunnyCutscene) {
            versionFromConfig = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eJumpingBunnyCutscene, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig != -1) {
                version = versionFromConfig;
            }
        }
        
        // The cache check uses the final version, so a raised config version counts as not cached
        // and leads to a new download.
        bool val = checkIfAssetAvailable(inAssetURL, version);
        if (val == false) {
            // A path without "http" is treated as a local file and skips the internet check.
            if (fromStream && !inAssetURL.Contains("http")) {
            StartCoroutine (DownloadAndCache (idType, inAssetURL, inProgressCallback, inCompleteCallback, version, fromStream, bundletype));
            }else{
                // Check internet reachability
        		StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((resp)=>{
					if(resp)
                {
                    // The shouldUnload flag is true here, so the downloaded bundle is only stored
                    // in Unity's cache and then released. loadCachedAssetBundleForDownloadedAsset
                    // loads it from that cache afterwards.
                    StartCoroutine (DownloadAndCache (idType, inAssetURL, inProgressCallback, inCompleteCallback, version, fromStream, bundletype, true));
				}
				else
				{
					// With no connection the request fails at once and no download is started.
					if(inCompleteCallback != null)
					{
						inCompleteCallback(false);
					}
				}
				}));
            }

        } else {
            // Already cached at this version, so nothing is loaded here; the caller loads the
            // bundle with a separate call.
            if (inCompleteCallback!= null)
            {
                inCompleteCallback(true);
            }
		}
    }

    /// <summary>
    /// Loads a bundle of this type into mStreamingAssets unless a live entry for it already exists.
    /// Only URLs containing "http" are fetched. For any other path it reports true without loading,
    /// because DownloadAndCache has already registered local bundles by then. The completion flag
    /// is true only when a bundle actually came back.
    /// </summary>
    public void loadCachedAssetBundleFromStream(string url,RemyAssetBundleType id, Action<bool> isLoadCompleted = null,
        Action<float> inProgressCallback = null)
    {
        bool shouldDownload = true;
        StreamAssetData mExistingBundle = null;
        if (mStreamingAssets != null && (mStreamingAssets.Count > 0)) {
            // Walks backwards so RemoveAt does not skip the element after a removed one; this
            // drops entries of this type left empty by CleanBundle or a failed load.
            for (int index = mStreamingAssets.Count - 1; index >= 0; index--) {
                if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id) && (mStreamingAssets[index].Bundle == null)) {
                    mStreamingAssets.RemoveAt (index);
                }
            }
        }
        // The first remaining entry of this type means the bundle is already loaded, so no request
        // is made.
        for (int index = 0; index < mStreamingAssets.Count; index++) {
            if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id)){
                mExistingBundle = mStreamingAssets[index];
                break;
            }
        }
        if (mExistingBundle != null){
            shouldDownload  = false;
        }
        // The base version is 25 unless the config gives another. Recipe bundles take their config
        // version directly, without the -1 check used for the other kinds.
        var versionFromConfig = 25;
         if (IsRecipeBundleType (id)) {
            versionFromConfig = Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(id), Almevia.RecipeBundleDetails.eVersion));
        } else if(GetBlockerType(id) != Almevia.IngredientBlockers.eNone) {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(id), Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        } else if(id == RemyAssetBundleType.eContextSpineAbove300)
        {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eContextSpineAbove300, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        } else if(id == RemyAssetBundleType.eJumpingBunnyCutscene) {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eJumpingBunnyCutscene, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        }
        // Requests the same URL and version that downloadAssetBundles cached, so UnityWebRequest
        // can serve the bundle from Unity's cache rather than the network.
        if (shouldDownload && url.Contains("http")) {
            DownloadAssetBundleFromURL (url, versionFromConfig, (status, bundle) => {
                StreamAssetData tempData = new StreamAssetData (id, bundle);
                // A failed download still appends an entry with a null bundle; the purge at the
                // top removes it on the next load of this type.
                mStreamingAssets.Add (tempData);
                if (isLoadCompleted != null) {
                    // Reports false when no bundle came back, which makes the chained loaders stop
                    // with failure.
                    isLoadCompleted (bundle != null);
                }
            }, progress => {
                if (inProgressCallback != null) {
                    inProgressCallback(progress);
                }
            }, false);
        } else {
            // Already loaded, or a local path that this method never fetches, so it reports
            // success.
            if (isLoadCompleted != null)
            {
                isLoadCompleted(true);
            }  
        }
    }

    /// <summary>
    /// Uses the same purge, lookup and version rules as loadCachedAssetBundleFromStream, and is
    /// called after a remote download. The difference is that it reports true once the request
    /// finishes even when the bundle is null, so a chain built on it continues after a failed load.
    /// </summary>
    public void loadCachedAssetBundleForDownloadedAsset(string url,RemyAssetBundleType id, Action<bool> isLoadCompleted = null, 
        Action<float> inProgressCallback = null){
        bool shouldDownload = true;
        StreamAssetData mExistingBundle = null;
        if (mStreamingAssets != null && (mStreamingAssets.Count > 0)) {
            for (int index = mStreamingAssets.Count - 1; index >= 0; index--) {
                if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id) && (mStreamingAssets[index].Bundle == null)) {
                    mStreamingAssets.RemoveAt (index);
                }
            }
        }
        for (int index = 0; index < mStreamingAssets.Count; index++) {
            if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id)){
                mExistingBundle = mStreamingAssets[index];
                break;
            }
        }
        if (mExistingBundle != null){
            shouldDownload  = false;
        }
        // The version must equal the one downloadAssetBundles used. Otherwise the cached copy does
        // not match and the URL is fetched again.
        var versionFromConfig = 25;
         if (IsRecipeBundleType (id)) {
            versionFromConfig = Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(id), Almevia.RecipeBundleDetails.eVersion));
        } else if(GetBlockerType(id) != Almevia.IngredientBlockers.eNone) {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(id), Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        } else if(id == RemyAssetBundleType.eContextSpineAbove300)
        {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eContextSpineAbove300, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        } else if(id == RemyAssetBundleType.eJumpingBunnyCutscene) {
            var versionFromConfig1 = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(RemyAssetBundleType.eJumpingBunnyCutscene, Almevia.RecipeBundleDetails.eVersion));
             if (versionFromConfig1 != -1) {
                versionFromConfig = versionFromConfig1;
            }
        }

        if (shouldDownload && url.Contains("http")){
        // shouldUnloadAfterLoad is false, so the bundle stays loaded and is owned by the new
        // mStreamingAssets entry.
        DownloadAssetBundleFromURL(url, versionFromConfig, (status, bundle) => {
                StreamAssetData tempData = new StreamAssetData(id, bundle);
                mStreamingAssets.Add(tempData);

                // Reports true whatever the bundle is, unlike the stream variant, which reports
                // whether one was loaded.
                if (isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }	 
		}, progress => {
			if(inProgressCallback != null)
			{
				inProgressCallback(progress);
			}
        },false);
        }else
        {
           // Already loaded, or not a remote URL, so it reports success without a request.
           if (isLoadCompleted != null)
            {
                isLoadCompleted(true);
            } 
        }
    }

    /// <summary>
    /// Coroutine behind downloadAssetBundles. For a local path it loads the file at most once per
    /// type and registers it in mStreamingAssets. For a remote URL it only downloads, passing
    /// inShouldUnload so the bundle can be released after caching, and reports the download status.
    /// </summary>
    private IEnumerator DownloadAndCache(RemyAssetBundleType id, string inAssetURL, Action<float> inProgressCallback, Action<bool> inCompletCallback, 
      int versionNo,  bool fromStreamAsset = false,RemyAssetBundle bundleType = RemyAssetBundle.eNone, bool inShouldUnload = false)
    {
        if (fromStreamAsset && !inAssetURL.Contains("http")) {
            bool shouldDownload = true;
            StreamAssetData mExistingBundle = null;
            if (mStreamingAssets != null && (mStreamingAssets.Count > 0)) {
                // Same purge as the load methods, so a type whose earlier entry was cleaned can be
                // loaded again from disk.
                for (int index = mStreamingAssets.Count - 1; index >= 0; index--) {
                    if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id) && (mStreamingAssets[index].Bundle == null)) {
                        mStreamingAssets.RemoveAt (index);
                    }
                }
            }
            for (int index = 0; index < mStreamingAssets.Count; index++) {
                if (mStreamingAssets != null && (mStreamingAssets.Count > 0) && (mStreamingAssets [index].Type == id)){
                    mExistingBundle = mStreamingAssets[index];
                    break;
                }
            }
            // An existing live entry means the file is already loaded; the method reports success
            // without reading the file again.
            if (mExistingBundle != null){
                shouldDownload  = false;
            }
            if (shouldDownload){
            LoadAssetBundleFromStreamingAssets(inAssetURL, (status, bundle) => {
			   // The entry is added and true is reported even when the file failed to load and
			   // bundle is null; the next load of this type purges that null entry.
			   StreamAssetData tempData = new StreamAssetData(id, bundle);
			   mStreamingAssets.Add(tempData);
               if (inCompletCallback != null)
                {
                    inCompletCallback(true);
                }
			   }, progress => {
				   if(inProgressCallback != null)
				   {
					   inProgressCallback(progress);
				   }
			   });
		   // Yields one frame and ends; the file load keeps running in the coroutine started
		   // above, and its callback reports completion.
		   yield return null;
            } else {
                // Already registered, so the method reports success at once.
                if (inCompletCallback != null) {
                    inCompletCallback (true);
                }
            }
        }
        else
        {
            // Only the status reaches the caller; this method keeps no reference to the bundle.
            DownloadAssetBundleFromURL(inAssetURL, versionNo, (status, bundle) => {
			   if(inCompletCallback != null)
			   {
				   inCompletCallback(status);
			   }	 
		   }, progress => {
			   if(inProgressCallback != null)
			   {
				   inProgressCallback(progress);
			   }
			   },inShouldUnload);
		   yield return null;
        }
    }

    /// <summary>
    /// Fills one fixed slot from a URL at version 1, at most once per slot; a slot already set
    /// reports true without a new request. An id with no case here, such as eSpecialEvent, starts
    /// nothing and fires no callback. Completion reports true even when the download failed and the
    /// slot is left null.
    /// </summary>
    public void loadCachedAssetBundle(string url, RemyAssetBundle id,
       Action<bool> isLoadCompleted = null)
    {
        switch (id)
        {
            case RemyAssetBundle.eAssetBundleAfter100:
                if (mLoadedAsset_100 == null)
                {
                    // Every slot uses the fixed version 1, so once a URL is cached at version 1
                    // later requests are served from that cached copy.
                    DownloadAssetBundleFromURL(url, 1, (status, bundle) => {
                        mLoadedAsset_100 = bundle;
                        if (isLoadCompleted != null)
                        {
                            isLoadCompleted(true);
                        }
                    }, null, false);
                }
                else
                {
                    if (isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter180:
                if (mLoadedAsset_180 == null)
                {
                    DownloadAssetBundleFromURL(url, 1, (status, bundle) => {
                        mLoadedAsset_180 = bundle;
                        if (isLoadCompleted != null)
                        {
                            isLoadCompleted(true);
                        }
                    }, null, false);
                }
                else
                {
                    if (isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter300:
                if (mLoadedAsset_300 == null)
                {
                    DownloadAssetBundleFromURL(url, 1, (status, bundle) => {
                        mLoadedAsset_300 = bundle;
                        if (isLoadCompleted != null)
                        {
                            isLoadCompleted(true);
                        }
                    }, null, false);
                }
                else
                {
                    if (isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                }
                break;
            case RemyAssetBundle.eAssetBundleAfter380:
                if (mLoadedAsset_380 == null)
                {
                    DownloadAssetBundleFromURL(url, 1, (status, bundle) => {
                        mLoadedAsset_380 = bundle;
                        if (isLoadCompleted != null)
                        {
                            isLoadCompleted(true);
                        }
                    }, null, false);
                }
                else
                {
                    if (isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                }
                break;
            case RemyAssetBundle.eAssetBundleAfter500:
                if (mLoadedAsset_500 == null)
                {
                    DownloadAssetBundleFromURL(url, 1, (status, bundle) => {
                        mLoadedAsset_500 = bundle;
                        if (isLoadCompleted != null)
                        {
                            isLoadCompleted(true);
                        }
                    }, null, false);
                }
                else
                {
                    if (isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Resolves where a bundle type lives. Config-driven types (blockers, the bunny cutscene, the
    /// spine bundle above 300 and recipes) return the config link when the config marks a remote
    /// bundle, and otherwise a file under streaming assets. All other listed types always return a
    /// streaming assets path, and unlisted types return an empty string.
    /// </summary>
    public string GetPathForAssetBundle(RemyAssetBundleType typ)
    {
        string path = string.Empty;
        string st = typ.ToString();
        bool isLoWEnd = false;

        switch (typ)
        {
            case RemyAssetBundleType.ekitchensetprefabs:
                {
                    path = GetAssetBundleStreamingPath("kitchensetprefabs");
                }
                break;
            case RemyAssetBundleType.epreviewbooster:
                {
                    path = GetAssetBundleStreamingPath("previewbooster");
                }
                break;


            // All blocker bundle types share one branch. Their config is read through
            // GetBlockerType, so a type missing from the blocker table is looked up as eNone.
            case RemyAssetBundleType.epumpkinblocker:
            case RemyAssetBundleType.eblueberryblocker:
            case RemyAssetBundleType.ebreadblocker:
            case RemyAssetBundleType.echarcoalblocker:
            case RemyAssetBundleType.echickblocker:

            case RemyAssetBundleType.echocolateboxblocker:
	        case RemyAssetBundleType.echocolateeaterblocker:

            case RemyAssetBundleType.ecounterblocker:

            case RemyAssetBundleType.ecrabblocker:
            
            case RemyAssetBundleType.edesertblocker:

            case RemyAssetBundleType.eeaterratblocker:

            case RemyAssetBundleType.efungusblocker:

            case RemyAssetBundleType.egarbageblocker:

            case RemyAssetBundleType.egardenblocker:

            case RemyAssetBundleType.egroceryblocker:

            case RemyAssetBundleType.eoilspillblocker:

            case RemyAssetBundleType.epizzablocker:

            case RemyAssetBundleType.epopcornmachineblocker:
            case RemyAssetBundleType.epopcornblocker:

            case RemyAssetBundleType.erainbowdonutblocker:

            case RemyAssetBundleType.eredplantblocker:

            case RemyAssetBundleType.esinkblocker:

            case RemyAssetBundleType.espiderblocker:

	        case RemyAssetBundleType.etoasterblocker:

	        case RemyAssetBundleType.ewobblyjellyblocker:
	        case RemyAssetBundleType.ejamjarstack:

            case RemyAssetBundleType.eMussels:

            case RemyAssetBundleType.eIcingFlower:

            case RemyAssetBundleType.eJumpingBunny:

            case RemyAssetBundleType.eHoneyAndHoneyJar:
            
            case RemyAssetBundleType.eIceCube:
                {
                    // Unboxes the config value as bool; a value that is not a boxed bool throws
                    // InvalidCastException.
                    bool bundleExists = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(typ), Almevia.RecipeBundleDetails.eBundle);
                    
                    if (bundleExists)
                    {
                        path = RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(typ), Almevia.RecipeBundleDetails.eLink).ToString();
                    }
                    else
                    {
                        // The fallback file name uses the numeric enum value; for example, a
                        // bundle type valued 12 gives Blockers/blocker12 under the Android
                        // streaming folder.
                        string blockerObject = "blocker{0}";
                        blockerObject = string.Format(blockerObject, Convert.ToInt32(typ).ToString());
                        path = GetAssetBundleStreamingPath("Blockers/" + blockerObject);
                    }
                }
                break;

            case RemyAssetBundleType.eJumpingBunnyCutscene:
                {
                    // These two types read their config by bundle type through the same blocker
                    // details method, and fall back to fixed local file names.
                    bool bundleExists = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ, Almevia.RecipeBundleDetails.eBundle);
                    
                    if (bundleExists)
                    {
                        path = RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ, Almevia.RecipeBundleDetails.eLink).ToString();
                    }
                    else
                    {
                        string contextBundle = "bunnycutscene";
                        path = GetAssetBundleStreamingPath(contextBundle);
                    }
                }
                break;

            case RemyAssetBundleType.eContextSpineAbove300:
                {
                    bool bundleExists = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ, Almevia.RecipeBundleDetails.eBundle);

                    if (bundleExists)
                    {
                        path = RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ, Almevia.RecipeBundleDetails.eLink).ToString();
                    }
                    else
                    {
                        string spineAbove300 = "context_spine_above_300";
                        path = GetAssetBundleStreamingPath(spineAbove300);
                    }
                }
                break;

            case RemyAssetBundleType.erecipe0: 
            case RemyAssetBundleType.erecipe1: 
            case RemyAssetBundleType.erecipe2: 
            case RemyAssetBundleType.erecipe3: 
            case RemyAssetBundleType.erecipe4: 
            case RemyAssetBundleType.erecipe5: 
            case RemyAssetBundleType.erecipe6: 
            case RemyAssetBundleType.erecipe7: 
            case RemyAssetBundleType.erecipe8: 
            case RemyAssetBundleType.erecipe9: 
            case RemyAssetBundleType.erecipe10: 
            case RemyAssetBundleType.erecipe11: 
            case RemyAssetBundleType.erecipe12: 
            case RemyAssetBundleType.erecipe13: 
            case RemyAssetBundleType.erecipe14: 
            case RemyAssetBundleType.erecipe15: 
            case RemyAssetBundleType.erecipe16: 
            case RemyAssetBundleType.erecipe17: 
            case RemyAssetBundleType.erecipe18: 
            case RemyAssetBundleType.erecipe19: 
            case RemyAssetBundleType.erecipe20: 
            case RemyAssetBundleType.erecipe21: 
            case RemyAssetBundleType.erecipe22: 
            case RemyAssetBundleType.erecipe23: 
            case RemyAssetBundleType.erecipe24: 
            case RemyAssetBundleType.erecipe25: 
            case RemyAssetBundleType.erecipe26:
            case RemyAssetBundleType.erecipe27: 
            case RemyAssetBundleType.erecipe28: 
            case RemyAssetBundleType.erecipe29: 
            case RemyAssetBundleType.erecipe30: 
            case RemyAssetBundleType.erecipe31:
            case RemyAssetBundleType.erecipe32: 
            case RemyAssetBundleType.erecipe33: 
            case RemyAssetBundleType.erecipe34: 
            case RemyAssetBundleType.erecipe35: 
            case RemyAssetBundleType.erecipe36:
            case RemyAssetBundleType.erecipe37: 
            case RemyAssetBundleType.erecipe38: 
            case RemyAssetBundleType.erecipe39: 
            case RemyAssetBundleType.erecipe40: 
            case RemyAssetBundleType.erecipe41: 
            case RemyAssetBundleType.erecipe42: 
            case RemyAssetBundleType.erecipe43: 
            case RemyAssetBundleType.erecipe44: 
            case RemyAssetBundleType.erecipe45: 
            case RemyAssetBundleType.erecipe46: 
            case RemyAssetBundleType.erecipe47: 
            case RemyAssetBundleType.erecipe48: 
            case RemyAssetBundleType.erecipe49: 
            case RemyAssetBundleType.erecipe50: 
            case RemyAssetBundleType.erecipe51:
            case RemyAssetBundleType.erecipe52: 
            case RemyAssetBundleType.erecipe80: 
            case RemyAssetBundleType.erecipe81: 
            case RemyAssetBundleType.erecipe82: 
            case RemyAssetBundleType.erecipe83:
            case RemyAssetBundleType.erecipe84: 
            case RemyAssetBundleType.erecipe85: 
            case RemyAssetBundleType.erecipe86: 
            case RemyAssetBundleType.erecipe87: 
            case RemyAssetBundleType.erecipe88:
            case RemyAssetBundleType.erecipe89: 
            case RemyAssetBundleType.erecipe90: 
            case RemyAssetBundleType.erecipe91: 
            case RemyAssetBundleType.erecipe92: 
            case RemyAssetBundleType.erecipe93:
            case RemyAssetBundleType.erecipe94: 
            case RemyAssetBundleType.erecipe999:
                {
                    // Recipe bundles convert to RecipeType by number to find their config entry.
                    bool bundleExists = (bool)RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(typ), Almevia.RecipeBundleDetails.eBundle);
                    // Builds the local relative path from the enum name, for example erecipe5
                    // gives Recipes/HD/erecipe5_hd_bundle; the config link replaces it when a
                    // remote bundle exists.
                    path = (RYUtilities.IS_LOW_END == true && isLoWEnd == true) ? "Recipes/SD/" + st + "_sd_bundle" : "Recipes/HD/" + st + "_hd_bundle";
                    if (bundleExists)
                    {
                        path = RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(typ), Almevia.RecipeBundleDetails.eLink).ToString();
                    }
                    else
                    {
                        path = GetAssetBundleStreamingPath(path);
                    }
                }
                break;

            case RemyAssetBundleType.echef201:
            case RemyAssetBundleType.echef203:
            case RemyAssetBundleType.echef205:
            case RemyAssetBundleType.echef206:
            case RemyAssetBundleType.echef207:
            case RemyAssetBundleType.echef208:
            case RemyAssetBundleType.echef209:
            case RemyAssetBundleType.echef210:
            case RemyAssetBundleType.echef211:
            case RemyAssetBundleType.echef212:
            case RemyAssetBundleType.echef213:
            case RemyAssetBundleType.echef214:
            case RemyAssetBundleType.echef215:
            case RemyAssetBundleType.echef216:
            case RemyAssetBundleType.echef217:
            case RemyAssetBundleType.echef218:
            case RemyAssetBundleType.echef219:
            case RemyAssetBundleType.echef220:
            case RemyAssetBundleType.echef221:
            case RemyAssetBundleType.echef222:
            case RemyAssetBundleType.echef223:
            case RemyAssetBundleType.echef224:
            case RemyAssetBundleType.echef225:
            case RemyAssetBundleType.echef226:
                {
                    // Comic strips are always local; for example, echef210 gives
                    // ComicStrip/echef210_bundle under the Android streaming folder.
                    var finalPath = "ComicStrip/" + st + "_bundle";
                    path = GetAssetBundleStreamingPath(finalPath);
                }
                break;

            case RemyAssetBundleType.eJournalAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("journal_tasks_bundle");

                } break;

             case RemyAssetBundleType.eAchievementsAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("achievements_bundle");

                } break;

            case RemyAssetBundleType.eChefSkeletonDataAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("chefs_sd_bundle");
                }
                break;

            case RemyAssetBundleType.eChefTextureAssetBundle:
                {
                    string chefTextureBundleName = RYUtilities.IS_LOW_END == true && isLoWEnd == true
                        ? "chefs_texture_sd_bundle" : "chefs_texture_hd_bundle";
                    path = GetAssetBundleStreamingPath(chefTextureBundleName);
                }
                break;

            case RemyAssetBundleType.eContextSpinesAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("context_spine_bundle");
                }
                break;

            case RemyAssetBundleType.eAudioAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("audio_bundle");
                }
                break;

            case RemyAssetBundleType.eSpecialEventAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("3d_level_map_bundle");
                    break;
                }

            case RemyAssetBundleType.eHalloweenEventAssetBundle:
                {
                    path = GetAssetBundleStreamingPath("halloween_levelmap_bundle");
                }
                break;

            // Any type without a case, including eNone, gets an empty string.
            default:
                {
                    path = string.Empty;
                }
                break;
        }
        return path;
    }

    /// <summary>
    /// Linear membership test over the bundled blocker list that stops at the first match; blockers
    /// not in the list return false.
    /// </summary>
    public bool IsBlockerFromBundle(Almevia.IngredientBlockers b)
    {
        bool isBlockerFromBundle = false;
        for (int i = 0; i < mBlockersWhichAreInsideBundle.Length; i++)
        {
            if (mBlockersWhichAreInsideBundle[i] == b)
            {
                isBlockerFromBundle = true;
                break;
            }
        }
        return isBlockerFromBundle;
    }

    /// <summary>
    /// Starts the sequential recipe chain. The list is consumed in place, so the caller's list
    /// empties as recipes succeed and keeps the failed head if the chain stops.
    /// </summary>
    public void LoadAllRequiredRecipeTypeBundles(List<Almevia.RecipeType> allRecipes, Action<bool> callback, Action<RemyAssetBundleType, bool> eachDownloadCallback)
    {
        mAssetRecipeBundleToDownload = allRecipes;

        loadRecipeBundle(callback, eachDownloadCallback);
    }

    /// <summary>
    /// Starts the sequential blocker chain; like the recipe chain, it consumes the caller's list in
    /// place.
    /// </summary>
    public void LoadAllRequiredIngredientBlockerBundles(List<Almevia.IngredientBlockers> allBlockers, Action<bool> callback, Action<RemyAssetBundleType, bool> eachDownloadCallback)
    {
        mAssetIngredientBlockersToDownload = allBlockers;

        loadIngredientBlockerBundle(callback, eachDownloadCallback);
    }

    /// <summary>
    /// Handles the head of the queue, then calls itself again from the load callback, so bundles
    /// are fetched strictly one after another. The head is removed once its download succeeds. The
    /// first failure stops the chain with mainCallback(false), and an empty queue ends it with
    /// mainCallback(true).
    /// </summary>
    void loadIngredientBlockerBundle(Action<bool> mainCallback, Action<RemyAssetBundleType, bool> eachDownloadCallback)
    {
        if (mAssetIngredientBlockersToDownload.Count > 0)
        {
            // A blocker without a table entry maps to eNone, which has no path case and yields an
            // empty URL.
            RemyAssetBundleType bundleType = GetAssetBundleType(mAssetIngredientBlockersToDownload[0]);
            string assetURL = GetPathForAssetBundle(bundleType);

            // The version and remote flag are read by blocker; the bool cast throws if the config
            // value is not a bool.
            int assetVersionNumber = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(mAssetIngredientBlockersToDownload[0], Almevia.RecipeBundleDetails.eVersion));
            bool bundleExists = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(mAssetIngredientBlockersToDownload[0], Almevia.RecipeBundleDetails.eBundle);
            // Remote bundle: fromStream is false, so the config version is used and the download
            // goes through the internet check and Unity's cache.
            if (bundleExists)
            {
                UnityEngine.Debug.Log("DOWNLOAD BLOCKER " + bundleType.ToString());
                downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) => {

                    if (val == true)
                    {
                        // Removed before the load step, so a later load failure still leaves this
                        // item off the queue while mainCallback receives false.
                        mAssetIngredientBlockersToDownload.RemoveAt(0);

                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        // A second request for the same URL and version loads the cached bundle
                        // and keeps it in mStreamingAssets.
                        loadCachedAssetBundleForDownloadedAsset(assetURL, bundleType, (resp) => {

                            if (resp == true)
                            {
                                // Recursion moves on to the next queued blocker; the chain ends
                                // when the queue is empty.
                                loadIngredientBlockerBundle(mainCallback, eachDownloadCallback);
                            }
                            else
                            {
                                // eachDownloadCallback runs a second time for this type, again
                                // with true, because val still holds the download result.
                                if (eachDownloadCallback != null)
                                {
                                    eachDownloadCallback(bundleType, val);
                                }

                                if (mainCallback != null)
                                {
                                    mainCallback(false);
                                }
                            }

                        });
                    }
                    else
                    {
                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        if (mainCallback != null)
                        {
                            mainCallback(false);
                        }
                    }
                }, false, false);
            }
            else
            {
                // Local bundle: fromStream is true, so DownloadAndCache loads the file and
                // registers it. The following stream load then finds that entry and reports true.
                downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) => {

                    if (val == true)
                    {
                        mAssetIngredientBlockersToDownload.RemoveAt(0);

                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        // For a local path this reports true without loading; the entry was
                        // already added during the download step.
                        loadCachedAssetBundleFromStream(assetURL, bundleType, (response) => {

                            if (response == true)
                            {
                                loadIngredientBlockerBundle(mainCallback, eachDownloadCallback);
                            }
                            else
                            {
                                if (eachDownloadCallback != null)
                                {
                                    eachDownloadCallback(bundleType, val);
                                }

                                if (mainCallback != null)
                                {
                                    mainCallback(false);
                                }
                            }

                        });
                    }
                    else
                    {
                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        if (mainCallback != null)
                        {
                            mainCallback(false);
                        }
                    }
                }, true, false);
            }
        }
        else
        {
            if (mainCallback != null)
            {
                mainCallback(true);
            }
        }
    }

    /// <summary>
    /// Same sequential chain as loadIngredientBlockerBundle, applied to recipes, with each recipe
    /// turned into a bundle type by numeric value.
    /// </summary>
    void loadRecipeBundle(Action<bool> mainCallback, Action<RemyAssetBundleType, bool> eachDownloadCallback)
    {
        if (mAssetRecipeBundleToDownload.Count > 0)
        {
            // Example: a recipe whose value is 12 becomes the bundle type valued 12, which is
            // erecipe12 only if the two enums agree.
            RemyAssetBundleType bundleType = (RemyAssetBundleType)Convert.ToInt32(mAssetRecipeBundleToDownload[0]);
            string assetURL = GetPathForAssetBundle(bundleType);

            int assetVersionNumber = Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(mAssetRecipeBundleToDownload[0]), Almevia.RecipeBundleDetails.eVersion));
            // The bool cast throws if the recipe's config has no boolean bundle flag.
            bool bundleExists = (bool)RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)Convert.ToInt32(mAssetRecipeBundleToDownload[0]), Almevia.RecipeBundleDetails.eBundle);
            if (bundleExists)
            {
                UnityEngine.Debug.Log("DOWNLOAD RECIPE " + bundleType.ToString());
                downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) => {

                    if (val == true)
                    {
                        // The recipe leaves the caller's list as soon as its download succeeds,
                        // before the load result is known.
                        mAssetRecipeBundleToDownload.RemoveAt(0);
                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        // Loads from Unity's cache with the same URL and version used for the
                        // download.
                        loadCachedAssetBundleForDownloadedAsset(assetURL, bundleType, (resp) => {

                            if (resp == true)
                            {
                                loadRecipeBundle(mainCallback, eachDownloadCallback);
                            }
                            else
                            {
                                if (eachDownloadCallback != null)
                                {
                                    eachDownloadCallback(bundleType, val);
                                }

                                if (mainCallback != null)
                                {
                                    mainCallback(false);
                                }
                            }

                        });
                    }
                    else
                    {
                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        if (mainCallback != null)
                        {
                            mainCallback(false);
                        }
                    }
                }, false, false);
            }
            else
            {
                downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) => {

                    if (val == true)
                    {
                        mAssetRecipeBundleToDownload.RemoveAt(0);

                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        // For a local path the entry was registered during the download step, so
                        // this normally reports true at once.
                        loadCachedAssetBundleFromStream(assetURL, bundleType, (response) => {

                            if (response == true)
                            {
                                loadRecipeBundle(mainCallback, eachDownloadCallback);
                            }
                            else
                            {
                                if (eachDownloadCallback != null)
                                {
                                    eachDownloadCallback(bundleType, val);
                                }

                                if (mainCallback != null)
                                {
                                    mainCallback(false);
                                }
                            }

                        });
                    }
                    else
                    {
                        if (eachDownloadCallback != null)
                        {
                            eachDownloadCallback(bundleType, val);
                        }

                        if (mainCallback != null)
                        {
                            mainCallback(false);
                        }
                    }
                }, true, false);
            }
        }
        else
        {
            if (mainCallback != null)
            {
                mainCallback(true);
            }
        }
    }

    /// <summary>
    /// Loads a named asset from the first mStreamingAssets entry of this type. It returns null when
    /// no entry exists or the entry has been cleaned. The load methods purge cleaned entries of a
    /// type before adding a new one, so a cleaned entry does not stay ahead of a live one.
    /// </summary>
    public object getAssetFromAssetBundle(RemyAssetBundleType typ, string path)
    {
        object obj = null;
        StreamAssetData assetData = null;
        for (int indexStreaming = 0; indexStreaming < mStreamingAssets.Count; indexStreaming++)
        {
            if (mStreamingAssets[indexStreaming].Type == typ)
            {
                assetData = mStreamingAssets[indexStreaming];
                break;
            }
        }

        if (assetData != null && assetData.Bundle != null)
        {
            // typeof(object) accepts any asset type; callers cast the result.
            obj = assetData.Bundle.LoadAsset(path, typeof(object));
        }

        return obj;
    }

    /// <summary>
    /// Loads a GameObject by name from one of the fixed slots. It returns null for an empty slot,
    /// an id with no case, or an asset that is not a GameObject.
    /// </summary>
    public GameObject  getPrefebByName(string name, RemyAssetBundle id)
    {
        GameObject prefabObject = null;
        switch (id)
        {
            case RemyAssetBundle.eAssetBundleAfter100:
                {
                    prefabObject = mLoadedAsset_100 == null ? null : mLoadedAsset_100.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter180:
                {
                    prefabObject = mLoadedAsset_180 == null ? null : mLoadedAsset_180.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter300:
                {
                    prefabObject = mLoadedAsset_300 == null ? null : mLoadedAsset_300.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter380:
                {
                    prefabObject = mLoadedAsset_380 == null ? null : mLoadedAsset_380.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;

            case RemyAssetBundle.eAssetBundleAfter500:
                {
                    prefabObject = mLoadedAsset_500 == null ? null : mLoadedAsset_500.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;

            case RemyAssetBundle.eSpecialEvent:
                {
                    prefabObject = mSpecialEventBundle == null ? null : mSpecialEventBundle.LoadAsset(name, typeof(GameObject)) as GameObject;
                }
                break;
        }
        return prefabObject;
    }

    /// <summary>
    /// loadCachedAssetBundle only starts a coroutine, so when the slot is empty the bundle is not
    /// ready yet and null is returned. A later call can read the bundle once the download has
    /// stored it.
    /// </summary>
    public Spine.Unity.SkeletonDataAsset GetRecipeSpineFromBundle(string url, string name)
    {
        loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter100);
        Spine.Unity.SkeletonDataAsset skelData = null;
        if (mLoadedAsset_100 != null)
        {
            skelData= mLoadedAsset_100.LoadAsset(name, typeof(Spine.Unity.SkeletonDataAsset)) as Spine.Unity.SkeletonDataAsset;
        }
        return skelData;
    }

    /// <summary>
    /// Same timing as the spine getter: the texture is found only when slot 100 was filled by an
    /// earlier download.
    /// </summary>
    public Texture GetRecipeTextureFromBundle(string url, string name)
    {
        loadCachedAssetBundle(url, RemyAssetBundle.eAssetBundleAfter100);
        Texture texture = null;
        if (mLoadedAsset_100 != null)
        {
            texture= mLoadedAsset_100.LoadAsset(name, typeof(Texture)) as Texture;
        }
        return texture;
    }

    /// <summary>
    /// Returns null while mSpecialEventBundle is unset; otherwise loads the named texture from it.
    /// </summary>
    public Texture GetTextureFromBundleForSpecialEvent(string url, string name)
    {
        loadCachedAssetBundle(url, RemyAssetBundle.eSpecialEvent);
        Texture texture = null;
        if (mSpecialEventBundle != null)
        {
            texture= mSpecialEventBundle.LoadAsset(name, typeof(Texture)) as Texture;
        }
        return texture;
    }

   /// <summary>
   /// Disposes the WWW handle if one is held and clears it; the UnityWebRequest downloads started
   /// by the coroutines are not touched.
   /// </summary>
   public void StopDownloadInProgress() {
        if (m_DownloadBundle != null) {
            m_DownloadBundle.Dispose();
            m_DownloadBundle = null;
        }
    }

    /// <summary>
    /// Reports false only for NotReachable; a carrier or local network counts as connected even
    /// without real internet access.
    /// </summary>
    private bool isNetworkConnected()
    {
        bool ntc = true;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ntc = false;
        }

        return ntc;
    }

    /// <summary>
    /// Fills the URL template with the RemyAssetBundle id name, the platform folder, the bundle
    /// type name, the version string and a file name of the form
    /// &lt;type&gt;_asset_&lt;version&gt;. Example: a bundle type named X at version "4" gets the
    /// file name X_asset_4.
    /// </summary>
    public string GetURLAssetBundle(RemyAssetBundle inBundleId, RemyAssetBundleType inBundleType, string inVersionNumber, int level)
    {
        string finalUrl = string.Empty;
        string url = "https://assets.example/assetbundle/{0}/{1}/{2}/{3}/{4}";
        string runtimePlatform = "ios";
        runtimePlatform =  "android";

        string versionNO = inVersionNumber;
        string bundleName = inBundleType.ToString() + "_asset_" + versionNO.ToString();
        finalUrl = string.Format(url, inBundleId.ToString(), runtimePlatform, inBundleType.ToString(), versionNO, bundleName);

        return finalUrl;
    }

    /// <summary>
    /// Builds a download list from the asset bundle config, a dictionary keyed by level number.
    /// Each level maps to a dictionary holding an optional "size" and RemyAssetBundle ids written
    /// as numeric strings. Each id maps bundle type numbers to versions, and every such pair
    /// becomes one RYAssetData carrying that level's size.
    /// </summary>
    public List<RYAssetData> GetUrlForDownloadingAsset()
    {
        List<RYAssetData> assetDataList = new List<RYAssetData>();
        // Progress is the number of LevelProgress entries, compared with each level key.
        int levelProgress = RYUserConfigManager.SharedInstance().LevelProgress.Count;
        Dictionary<string, object> assetBundleData = RYConfigManager.SharedInstance().GetAssetBundleData();
        foreach (var item in assetBundleData)
        {
            int inLevel = Convert.ToInt32(item.Key);
            // Stops at the first level above the count, so keys must come in ascending order. With
            // a count of 10, key "5" is used, and key "12" ends the loop along with every key
            // after it.
            if (levelProgress < inLevel) // user have not reached this level, so break!
            {
                break;
            }

            if (item.Value != null)
            {
                var assetType = item.Value as Dictionary<string, object>;
                if (assetType != null)
                {
                    float size = 0f;
                    object sizeValue;
                    // Size is read up front so it also applies to ids enumerated before the "size"
                    // key.
                    if (assetType.TryGetValue("size", out sizeValue))
                    {
                        size = (float)Convert.ToDouble(sizeValue);
                    }
                    foreach (var assetValue in assetType)
                    {
                        if (assetValue.Key.Equals("size"))
                        {
                            size = (float)Convert.ToDouble(assetValue.Value);
                        }

                        if (!assetValue.Key.Equals("size"))
                        {
                            // Every key other than "size" must be numeric; Convert.ToInt32 throws
                            // FormatException otherwise.
                            RemyAssetBundle typ = (RemyAssetBundle)Convert.ToInt32(assetValue.Key);
                            var bundleType = assetValue.Value as Dictionary<string, object>;
                            if (bundleType != null)
                            {
                                foreach (var bundleValue in bundleType)
                                {
                                    // Bundle type keys must also be numeric strings, and the
                                    // version value is kept as text for the URL.
                                    RemyAssetBundleType bt = (RemyAssetBundleType)Convert.ToInt32(bundleValue.Key);
                                    string versionNo = bundleValue.Value.ToString();
                                    string url = string.Empty;
                                    url = GetURLAssetBundle(typ, bt, versionNo, inLevel);
                                    assetDataList.Add(new RYAssetData(typ, bt, url, size));
                                }
                            }
                        }
                    }
                }
            }
        }

        return assetDataList;
    }

	/// <summary>
	/// Rebuilds the full list on each call. It returns the URL of the first matching entry that is
	/// cached at version 1, or of any matching entry when running on the macOS editor or player,
	/// and an empty string otherwise.
	/// </summary>
	public string GetURLForAsset(RemyAssetBundleType inBundleType, RemyAssetBundle bundleId)
	{
		string url = string.Empty;
		List<RYAssetData> assetDataList = SharedInstance().GetUrlForDownloadingAsset();
		for (int i = 0; i < assetDataList.Count; i++) {
			if (assetDataList [i].BUNDLE_TYPE == inBundleType && assetDataList [i].BUNDLE_ID == bundleId) {
                if (SharedInstance().checkIfAssetAvailable(assetDataList[i].BUNDLE_URL, 1) || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
                {
					url = assetDataList [i].BUNDLE_URL;
					break;
				}
			}
		}
		return url;
	}

    /// <summary>
    /// Joins the Android folder and the relative path under Application.streamingAssetsPath; for
    /// example, "previewbooster" becomes &lt;streamingAssetsPath&gt;/Android/previewbooster.
    /// </summary>
    string GetAssetBundleStreamingPath(string inBundleRelativePath)
    {
        string targetPlatform = "Android";

        targetPlatform = "Android";

        string resPath = string.Format("{0}/{1}", targetPlatform, inBundleRelativePath);

        string dataPath = Path.Combine(Application.streamingAssetsPath, resPath);
        return dataPath;
    }

    /// <summary>
    /// A null path reports failure at once; otherwise the file load runs as a coroutine and reports
    /// through the callback.
    /// </summary>
    public void LoadAssetBundleFromStreamingAssets(string inStremaingPathForAsset,
                                                   Action<bool, AssetBundle> inCompleteCallback,
                                                   Action<float> inProgressCallback = null)
    {
        if (inStremaingPathForAsset != null)
        {
            StartCoroutine(LoadAssetBundleFromStreamingAssetsCoRoutine(inStremaingPathForAsset,
                                                                       inCompleteCallback,
                                                                       inProgressCallback));
        } else
        {
            if (inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
    }

    /// <summary>
    /// Loads an AssetBundle file asynchronously and reports progress after each frame until the
    /// request is done. A null path ends the coroutine with no callback.
    /// </summary>
    private IEnumerator LoadAssetBundleFromStreamingAssetsCoRoutine(string inStreamingAssetPath,
                                                                    Action<bool, AssetBundle> inCompleteCallback,
                                                                    Action<float> inProgressCallback = null)
    {
        if (inStreamingAssetPath == null)
        {
            yield break;
        }

        AssetBundleCreateRequest req = AssetBundle.LoadFromFileAsync(inStreamingAssetPath);

        while (req.isDone == false)
        {
            yield return null;
            if (inProgressCallback != null)
            {
                inProgressCallback(req.progress);
            }
        }

        // Yielding the finished request returns at once; success then means the bundle is
        // non-null.
        yield return req;
        AssetBundle resultBundle = req.assetBundle;
        if (resultBundle != null)
        {
            if (inCompleteCallback != null)
            {
                inCompleteCallback(true, resultBundle);
            }
        } else
        {
            if (inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
    }

    /// <summary>
    /// A null URL reports failure at once; otherwise the download runs as a coroutine owned by this
    /// component.
    /// </summary>
    public void DownloadAssetBundleFromURL(string inURL, int inVersionNumber, Action<bool, AssetBundle> inCompleteCallback,
                                            Action<float> inProgressCallback = null, bool shouldUnloadAfterLoad = false)
    {
        if (inURL != null)
        {
            StartCoroutine(DownloadAssetBundleFromUrlCoRoutine(inURL, 
                                                               inVersionNumber, 
                                                               inCompleteCallback,
                                                               inProgressCallback,
                                                               shouldUnloadAfterLoad));
        } else
        {
            if (inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
    }

    /// <summary>
    /// Downloads through UnityWebRequest.GetAssetBundle with a version, so Unity's bundle cache
    /// serves a matching URL and version without the network and stores new downloads. A crc of 0
    /// skips the CRC check.
    /// </summary>
    private IEnumerator DownloadAssetBundleFromUrlCoRoutine(string inAssetBundleUrl, 
                                                            int inVersionNumber, 
                                                            Action<bool, AssetBundle> inCompleteCallback, 
                                                            Action<float> inProgressCallback = null,
                                                            bool shouldUnloadAfterLoad = false)
    {
        if (inAssetBundleUrl == null)
        {
            yield break;
        }

        Debug.Log("DownloadAssetBundleFromUrlCoRoutine--url--"+inAssetBundleUrl + "version" + inVersionNumber);
        UnityWebRequest www = UnityWebRequest.GetAssetBundle(inAssetBundleUrl, (uint)inVersionNumber, 0);
        // The request is aborted after 420 seconds, or seven minutes.
        www.timeout = 420;
        Debug.Log("DownloadAssetBundleFromUrlCoRoutine--enter" + StackTraceUtility.ExtractStackTrace());
        // Disposing the request at the end also disposes its handlers, which releases the download
        // buffer.
        www.disposeDownloadHandlerOnDispose = true;
        www.disposeUploadHandlerOnDispose = true;
	    www.timeout = 420;
        www.SendWebRequest();
        float profiler_StartTime = Time.time;
  
        // Polls every 0.1 seconds and reports downloadProgress, which runs from 0 to 1.
        while (www.isDone == false)
        {
            yield return mWait01Sec;
            if (inProgressCallback != null)
            {
                inProgressCallback(www.downloadProgress);
            }
        }

        float profiler_EndTime = Time.time;

        // HTTP error codes and network failures both report false with no bundle.
        if (www.isHttpError || www.isNetworkError)
        {
            if (inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
        else
        {
            AssetBundle resultBundle = DownloadHandlerAssetBundle.GetContent(www);
            if (resultBundle != null)
            {
				if (inCompleteCallback != null) {
					// The callback runs before the optional unload, so it sees a live bundle. When
					// shouldUnloadAfterLoad is true, the callback must not keep the bundle,
					// because Unload(false) follows right after.
					inCompleteCallback (true, resultBundle);
				}
                if (shouldUnloadAfterLoad == true)
                {
                    resultBundle.Unload(false);
                }
            }
            else
            {
                if (inCompleteCallback != null)
                {
                    inCompleteCallback(false, null);
                }
            }
        }

        // Reached on every finishing path except the early null-URL exit.
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// One-shot form of the chained loaders for a single bundle type, with its version and remote
    /// flag read from the config by bundle type. It downloads or confirms the bundle, then loads it
    /// into mStreamingAssets. It reports the load result, and any failure gives
    /// mainCallback(false).
    /// </summary>
    public void LoadRemoteBundles(RemyAssetBundleType inBundleType, Action<bool> mainCallback)
    {
        RemyAssetBundleType bundleType = inBundleType;
        string assetURL = GetPathForAssetBundle(bundleType);
        int assetVersionNumber = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(bundleType, Almevia.RecipeBundleDetails.eVersion));
        bool bundleExists = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(bundleType, Almevia.RecipeBundleDetails.eBundle);
        if (bundleExists)
        {
            // Remote bundle: fromStream is false, so it downloads into Unity's cache and then
            // loads from that cache.
            downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) => {

                if (val == true)
                {
                    loadCachedAssetBundleForDownloadedAsset(assetURL, bundleType, (resp) => {

                        if (resp == true)
                        {
                            if (mainCallback != null)
                            {
                                mainCallback(true);
                            }
                        }
                        else
                        {
                            if (mainCallback != null)
                            {
                                mainCallback(false);
                            }
                        }

                    });
                }
                else
                {
                    if (mainCallback != null)
                    {
                        mainCallback(false);
                    }
                }
            }, false, false);
        }
        else
        {
            // Local bundle: fromStream is true, so the file is registered during the download step
            // and the stream load confirms it.
            downloadAssetBundles(bundleType, assetVersionNumber, assetURL, null, (val) =>
            {

                if (val == true)
                {
                    loadCachedAssetBundleFromStream(assetURL, bundleType, (response) =>
                    {

                        if (response == true)
                        {
                            if (mainCallback != null)
                            {
                                mainCallback(true);
                            }
                        }
                        else
                        {
                            if (mainCallback != null)
                            {
                                mainCallback(false);
                            }
                        }
                    });
                }
                else
                {
                    if (mainCallback != null)
                    {
                        mainCallback(false);
                    }
                }
            }, true, false);
        }
    }
}
