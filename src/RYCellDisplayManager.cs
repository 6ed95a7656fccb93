using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;
using Almevia;

/// <summary>
/// One instance is expected in the scene. Awake overwrites the static reference, so if two exist,
/// SharedInstance returns whichever one woke last.
/// </summary>
public class RYCellDisplayManager : MonoBehaviour
{
    /// <summary>
    /// Public star sprites for special event screens. No method in this class reads them, so they
    /// are read straight from the shared instance by other code.
    /// </summary>
    [HeaderAttribute("Special Event Stars")]
    public Sprite m_starsFill;
    public Sprite m_starsEmpty;
    #region Sprite or Gameobject References Normal
    /// <summary>
    /// Default title panel sprite, returned by GetUITitlePanlelSprite whenever no special event
    /// screen is active and the caller does not force the event look.
    /// </summary>
    [HeaderAttribute("UI Panel Sprites Normal")]
    [SerializeField]
    private Sprite m_titleSpriteNormal;
    /// <summary>
    /// Default dialogue background sprite, the non-event result of GetUIBGPanelSprite.
    /// </summary>
    [SerializeField]
    private Sprite m_BGSpriteNormal;
    /// <summary>
    /// Default IAP cell panel sprite, the non-event result of GetIAPCellPanelSprite.
    /// </summary>
    [SerializeField]
    private Sprite m_iapCellPanel;
    /// <summary>
    /// Default description panel sprite, the non-event result of GetDescriptionPanelSprite.
    /// </summary>
    [SerializeField]
    private Sprite m_DescriptionPanel;
    #endregion

    #region Sprite or Gameobject References SpecialEvent
    /// <summary>
    /// These three event sprites are not serialized, so they start null. Each is filled from
    /// Resources the first time an event-styled panel asks for it. UnloadSpecialEventAssets nulls
    /// them again so the next request reloads them.
    /// </summary>
    [HeaderAttribute("UI Panel Sprites SpecialEvent")]
    // Special Event Sprites
    private  Sprite m_titleSpriteSpecialEvent;
    private Sprite m_BGSpriteSpecialEvent;
    private Sprite m_iapCellPanelSpecialEvent;
    /// <summary>
    /// Unlike the three fields above, this event sprite is assigned in the inspector. It is never
    /// loaded lazily and UnloadSpecialEventAssets leaves it alone.
    /// </summary>
    [SerializeField]
    private Sprite m_DescriptionPanelSpecialEvent;
    #endregion

    /// <summary>
    /// Pairs of ingredient type and platform sprite. GetBaseForIngredient returns the sprite of the
    /// first entry whose type matches.
    /// </summary>
    [SerializeField]
    private ChefPlatform[] mPlatforms;
    [SerializeField]
    private RYFireBlast mBlastTrail;
    /// <summary>
    /// Normal-mode board background sprites. getGridBackgroundSprite reads indices 0 to 3, with 3
    /// used for purple grids, so the array needs at least four entries.
    /// </summary>
    [HeaderAttribute("Normal Grid Background Sprites")]
    [SerializeField]
    private Sprite[] mGridBackgroundSprites;
    /// <summary>
    /// Background sprites for special events whose event type parameter is 1.
    /// getGridBackgroundSprite reads only indices 0 and 1, so two entries are required.
    /// </summary>
    [HeaderAttribute("Special Event Grid Background Sprite")]
    [SerializeField]
    private Sprite[] mSpecialEventGridBackgroundSprite;
    /// <summary>
    /// Pool of splash sprites. getSplashesSprite picks one uniformly at random, so the array must
    /// not be empty.
    /// </summary>
    [HeaderAttribute("New Splashes sprites")]
    [SerializeField]
    private Sprite[] mSplashesNewTypes;

    /// <summary>
    /// Blocker-to-material pairs searched by GetMaterialForBlocker. This is a separate table from
    /// mBlockerParticle, which getBlockerParticlematerial searches, so the two can hold different
    /// materials for the same blocker.
    /// </summary>
    [SerializeField]
    private List<BlockerParticleInfo> m_blockerParticlesList;

    /// <summary>
    /// Goal sprites for the five collectable item ingredient types. getGoalSprites takes the first
    /// entry whose m_type matches.
    /// </summary>
    [HeaderAttribute("New item Sprites")]
    [SerializeField]
    private ItemsInfo[] mItemsInfo;

    /// <summary>
    /// Blocker-to-material table for getBlockerParticlematerial. The first matching entry wins, and
    /// a blocker with no entry yields null.
    /// </summary>
    [HeaderAttribute("New blocker Particles")]
    [SerializeField]
    private BlockerParticleInfo[] mBlockerParticle;
    /// <summary>
    /// Ingredient-to-material table for getStainDropmaterial, searched first match first; a type
    /// with no entry yields null.
    /// </summary>
    [HeaderAttribute("Stain Info Particles")]
    [SerializeField]
    private StainDropInfo[] mStainInfoList;
    /// <summary>
    /// Side blocker skin-to-material table for getSideBlockerMaterial; a skin with no entry yields
    /// null.
    /// </summary>
    [HeaderAttribute("Side blocker Particles")]
    [SerializeField]
    private SideBlockerParticleInfo[] mSideBlockerParticle;

    /// <summary>
    /// Shader handed out as-is by getMaskingShader; nothing in this class applies it to a renderer.
    /// </summary>
    [HeaderAttribute("Masking Skeleton Shader")]
    [SerializeField]
    private  Shader m_maskingShader;
    [HeaderAttribute("Normal Skeleton Shader")]
    [SerializeField]
    private  Shader m_normalShader;
    /// <summary>
    /// Serialized list that also serves as the runtime cache of getBoosterSkeletonDataFromResource,
    /// which appends each booster skeleton it loads. clearGridSpines sets the list to null, and the
    /// next booster lookup then starts a new list.
    /// </summary>
    [HeaderAttribute("Booster Skeleton data")]
    [SerializeField]
    private List<BoosterSkeletonData> mBoosterSkeletonData;
    /// <summary>
    /// Holder of the six particle system references that GetParticles hands out by the Particles
    /// enum.
    /// </summary>
    [HeaderAttribute("Particle System References")]
    [SerializeField]
    private ParticleEffect mParticleSystems;

    /// <summary>
    /// Collectible sprites in light and dark variants. getSpriteForCollectible switches to the dark
    /// one when the current level's grid colour is yellow.
    /// </summary>
    [SerializeField]
    public CollectibleContents[]  Collectibles;

    /// <summary>
    /// Hidden object sprites keyed by variation. Entry 0 doubles as the fallback in
    /// getHiddenObjectSprite(HiddenObjectVariations), so the array must have at least one element.
    /// </summary>
    [SerializeField]
    public HiddenObjectDetail[] mHiddenObjectsSprites;

    [SerializeField]
    public IngredientSetDetails[] mIngredientSetDetails;

    /// <summary>
    /// Hint sprites keyed by chef type. GetHintImage compares the enum's integer value with the
    /// requested id.
    /// </summary>
    [SerializeField]
    private ChefsHints[] mHintsImages;

    /// <summary>
    /// Static singleton slot written in Awake and read by SharedInstance. It stays null until some
    /// instance has woken.
    /// </summary>
    static RYCellDisplayManager m_manger;


    #region Reward Meter Variables

    /// <summary>
    /// Holds the two curves that valueOnRewardCurve evaluates: one for gold bars and one used for
    /// every other currency.
    /// </summary>
    [SerializeField]
    private RewardCreditData rewardCredit;

    #endregion

    /// <summary>
    /// Spine animation name prefixes, indexed by the integer value of IngredientsType or of a cell
    /// index. Entry i is placed in front of suffixes such as "flying", "idle" or "hb_bounce". Index
    /// 0 is empty, and the builders skip adding a suffix when the prefix is empty. There are 17
    /// entries (0 to 16), so indices of 17 and above throw, except where
    /// getIngridientAnimationNames substitutes "exception_". Example: a cell whose index value is 3
    /// flying gives "green_" + "flying" = "green_flying".
    /// </summary>
    public readonly string[] m_IngridientTypeName = new string[] {string.Empty , "red_" , "pink_" , "green_" , "yellow_" , 
                                                                    "brown_" , "star_","item_", "broom_", "item_", 
                                                                    "item_", "item_", "item_", "item_", "item_","item_", "rainbow_" };

    /// <summary>
    /// Default goal sprite. getGoalSprites starts from it and returns it unchanged for recipe goals
    /// and whenever a more specific lookup fails.
    /// </summary>
    [HeaderAttribute(" Recipe Goal Sprite ")]
    [SerializeField]private Sprite m_RecipeSprite;

    /// <summary>
    /// Per ingredient set arrays of goal sprites, indexed by ingredient sub-type minus one. Entry 0
    /// of this array is the fallback set, so the array must not be empty.
    /// </summary>
    [HeaderAttribute(" Ingredient Goal Sprite ")]
    [SerializeField]
    private IngredientGoalSprites[] m_IngredientGoalSpritesDetails;

    /// <summary>
    /// Per ingredient set arrays of burst materials, indexed by sub-type minus one in
    /// getIngredientPiecesSprites. Entry 0 is the fallback set when no set matches.
    /// </summary>
    [HeaderAttribute(" Ingredient pieces  Sprite ")]
    [SerializeField]
    private IngredientGoalMaterials[] m_IngredientPiecesSpritesDetails;

    /// <summary>
    /// Blocker goal sprites. getGoalSprites scans every entry without stopping, so when two entries
    /// share a blocker type the later one wins.
    /// </summary>
    [HeaderAttribute(" Blocker Goal Sprite ")]
    [SerializeField]private BlockerGoalSprites[] m_blockerGoalSprites;
    /// <summary>
    /// Virtual purchase item sprites. Entry 0 is also the fallback when no item matches, so at
    /// least one entry is required.
    /// </summary>
    [HeaderAttribute(" In Game Booster Images")]
    [SerializeField] private VirtualItemDetail[] m_virtualItemDetails;
    /// <summary>
    /// Booster image sets per ingredient set. getBoosterDetailSprites falls back to entry 0 and
    /// always uses entry 0 for the three-moves booster.
    /// </summary>
    [SerializeField] private BoosterDetailNew[] m_boosterDetailsNew;

    /// <summary>
    /// Reward type sprites searched by getSpriteForReward; a type with no entry gives null.
    /// </summary>
    [SerializeField]
    private RewardDetails[] mRewards;
    

    [HeaderAttribute("Sound Sprite 1.On 2.Off")]
    public Sprite[] m_soundSprite;
    public Sprite[] m_musicSprite;

    #region Announcement Icons
    /// <summary>
    /// Purchase announcement sprites for extra gold or extra stars, selected by
    /// GetIAPSucessExtraCountSprites.
    /// </summary>
    [HeaderAttribute("IAP Sucess Extra Count Sprite")]
    public Sprite m_IAPSucessExtraGoldSprite;
    public Sprite m_IAPSucessExtraStarSprite;
    #endregion

    /// <summary>
    /// Spin reward sprites searched by getSpriteForSpinReward; a reward with no entry gives null.
    /// </summary>
    [HeaderAttribute("Spin Reward Sprites")]
    [SerializeField]
    private SpinRewardDetails[] mSpinRewards;

    /// <summary>
    /// Subscription icons in pack size order: index 0 small, 1 normal, 2 large. Index 0 is also the
    /// fallback, so three entries are needed.
    /// </summary>
    [HeaderAttribute("Subscription ICON Sprites")]
    [SerializeField]
    Sprite[] mSubscriptionIcons; 

    /// <summary>
    /// All-chef sprite container. It is not serialized; getCharacterSprite loads it from Resources
    /// on first use and UnloadCharacterSprite releases it.
    /// </summary>
    private RYAllChefsSpriteScriptableObject m_allChefsSprite;

    /// <summary>
    /// Sprite used for eItem goals when the grid config's GetGingyType returns 0 or 1.
    /// </summary>
    [HeaderAttribute("Item Sprites OS specific")]
    [SerializeField]
    private Sprite m_AndroidChefSprite;
    /// <summary>
    /// Sprite used for eItem goals for every GetGingyType value other than 0 and 1.
    /// </summary>
    [SerializeField]
    private Sprite m_GingyChefSprite;

    /// <summary>
    /// Single sprite returned by getIngredientBoosterPiecesSprites whatever sub-type or set is
    /// asked for.
    /// </summary>
    [HeaderAttribute("hatStar Sprite")]
    [SerializeField]
    private Sprite m_hatStars;

    /// <summary>
    /// Returns the gold sprite when isGold is true, otherwise the star sprite. Either may be null
    /// if it was left unassigned in the inspector.
    /// </summary>
    public Sprite GetIAPSucessExtraCountSprites(bool isGold)
    {
        Sprite sprite;
        if(isGold)
        {
            sprite = m_IAPSucessExtraGoldSprite;
        }
        else
        {
            sprite = m_IAPSucessExtraStarSprite;
        }
        return sprite;
    }

    /// <summary>
    /// Chooses the subscription icon from the current pack type. Slot 0 is read before the try
    /// block, so an empty array throws to the caller. Inside the try, any exception is swallowed
    /// and leaves the slot 0 icon; this covers a missing manager, no current subscription info, or
    /// an array shorter than three. Pack types other than the three listed also keep slot 0.
    /// </summary>
    public Sprite GetSubscriptionItemSprite()
    {
        Sprite snapItemSprite = mSubscriptionIcons[0];
        try
        {
            switch (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE)
            {
                case SubscriptionPackType.eSmallPack:
                    snapItemSprite = mSubscriptionIcons[0];
                    break;
                case SubscriptionPackType.eNormalPack:
                    snapItemSprite = mSubscriptionIcons[1];
                    break;
                case SubscriptionPackType.eLagePack:
                    snapItemSprite = mSubscriptionIcons[2];
                    break;
            }
        }
        catch
        {

        }

       
        return snapItemSprite;
    }

    /// <summary>
    /// Returns a tint for the subscription pack, with the same fallback rules as
    /// GetSubscriptionItemSprite: white when the lookup throws or the pack type is unlisted.
    /// Components are byte values scaled by 1/255, so the normal pack's (21, 148, 255) becomes
    /// about (0.082, 0.580, 1.0).
    /// </summary>
    public  Color GetSubscriptionIconColor()
    {
        Color snapItemSprite = Color.white;
        try
        {
            switch (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE)
            {
                case SubscriptionPackType.eSmallPack:
                    snapItemSprite = new Color(100 / 255f, 255 / 255f, 47 / 255f, 1f);
                    break;
                case SubscriptionPackType.eNormalPack:
                    snapItemSprite = new Color(21 / 255f, 148 / 255f, 255 / 255f, 1f);
                    break;
                case SubscriptionPackType.eLagePack:
                    snapItemSprite = new Color(255 / 255f, 0 / 255f, 0 / 255f, 1f);
                    break;
            }
        }
        catch
        {

        }
        return snapItemSprite;
    }


    /// <summary>
    /// Linear search for the first entry matching the spin reward. Returns null when none matches
    /// or the array is empty.
    /// </summary>
    public Sprite getSpriteForSpinReward(SpinRewards inSpinItem)
    {
        Sprite itemSprite = null ;
        for (int i = 0; i < mSpinRewards.Length; i++)
        {
            if (mSpinRewards[i].m_item == inSpinItem)
            {
                itemSprite = mSpinRewards[i].m_itemSprite;
                break;
            }

        }
        return itemSprite;
    }

    /// <summary>
    /// Returns the first entry matching the item, or entry 0's sprite when none does. Entry 0 is
    /// read before the loop, so an empty array throws.
    /// </summary>
    public Sprite getSpriteForVirtualItem(VirtualPurchaseItems item)
    {
        Sprite itemSprite =  m_virtualItemDetails[0].m_itemSprite;
        for (int i = 0; i < m_virtualItemDetails.Length; i++)
        {
            if(m_virtualItemDetails[i].m_item == item)
            {
                itemSprite = m_virtualItemDetails[i].m_itemSprite;
                break;
            }
            
        }
        
        return itemSprite;
    }

    /// <summary>
    /// Gets the booster detail array through getBoosterDetailSprites and finds the first
    /// BoosterDetail whose type equals boost. Its images are indexed by the ingredient type value
    /// minus one: a type value of 2 reads m_boosterImage[1]. A type value of 0, or one beyond the
    /// image count, throws. No matching detail gives null.
    /// </summary>
    public Sprite getBoosterSprite(IngredientBoosters boost, IngredientsType type,IngredientSet inSet)
    {
        Sprite inGameBoostImageRef  = null;
        BoosterDetail[] inGameBoosterSprites = getBoosterDetailSprites(boost, type, IngredientSet.eVegetable);
        for (int i = 0; i < inGameBoosterSprites.Length; i++)
        {
            if(inGameBoosterSprites[i].m_boosterType == boost)
            {
                inGameBoostImageRef = inGameBoosterSprites[i].m_boosterImage[((int)type) - 1];
                break;
            }
        }
        return inGameBoostImageRef;
    }

    /// <summary>
    /// Returns the first hint whose chef type's integer value equals inChefId, or null when there
    /// is none.
    /// </summary>
    public Sprite GetHintImage(int inChefId)
    {
        Sprite hintRef = null;
        for (int i = 0; i < mHintsImages.Length; i++)
        {
            if((int)mHintsImages[i].mChefType == inChefId)
            {
                hintRef = mHintsImages[i].mSprite;
                break;
            }
        }
        return hintRef;
    }

    /// <summary>
    /// Returns the sprite for the matching variation, or entry 0's sprite when no entry matches.
    /// Entry 0 is read first, so an empty array throws.
    /// </summary>
    public Sprite getHiddenObjectSprite(HiddenObjectVariations vari)
    {
        Sprite hidObjectSprite = mHiddenObjectsSprites[0].m_sprite;
        for (int i = 0; i < mHiddenObjectsSprites.Length; i++)
        {
            if(mHiddenObjectsSprites[i].mId == vari)
            {
                hidObjectSprite = mHiddenObjectsSprites[i].m_sprite;
                break;
            }
           
        }
        return hidObjectSprite;
    }

    /// <summary>
    /// Returns the base file name, without extension, of the journal art for a task; callers append
    /// ".png". Several task types share one picture: both chocolate monster tasks, both rat tasks,
    /// and eFillGroceryBaskets with eGroceryBagCollection. Any unlisted task falls back to
    /// "Start_basics".
    /// </summary>
    public string getJournalTaskSpriteinGeneralPath(JournalTaskType inTaskType)
    {
        string spritePath = string.Empty;
        switch (inTaskType)
        {
            case JournalTaskType.eRustleUpDishes:
                spritePath = "rustle_up_dishes";
                break;
            case JournalTaskType.eCollectIngredients:
                spritePath = "chop_ingredients";
                break;
            case JournalTaskType.eGetCookies:
                spritePath = "wra_cookies";
                break;
            case JournalTaskType.eCatchYummies:
                spritePath = "catch_yummies";
                break;
            case JournalTaskType.eCollectStars:
                spritePath = "decorate_cake _stars";
                break;
            case JournalTaskType.eHatchEggs:
                spritePath = "hatch_eggs_poultry";
                break;
            case JournalTaskType.eCollectIcePops:
                spritePath = "popsicle_truck";
                break;
            case JournalTaskType.eCleanUpKitchen:
                spritePath = "clean_up_kitchen";
                break;
            case JournalTaskType.eTravelNewPlace:
                spritePath = "unlock_world";
                break;
            case JournalTaskType.eStartFantasticKitchen:
                spritePath = "fantastic_kitchen_opening";
                break;
            case JournalTaskType.eLearnCookingBasics:
                spritePath = "Start_basics";
                break;
            case JournalTaskType.eCupcakeTower:
                spritePath = "Complete_Cupcake_Tower";
                break;
            case JournalTaskType.eRemoveSpiders:
                spritePath = "Cobweb_clearance";
                break;
            case JournalTaskType.eCollectPumpkins:
                spritePath = "CollectPumpkins";
                break;
            case JournalTaskType.ePackChocolates:
                spritePath = "Pack_Chocolates";
                break;
            case JournalTaskType.eRemoveChocolateMonsters:
            case JournalTaskType.eMonsterIntroduction:
                spritePath = "Remove_Chocolate_Monster";
                break;
            case JournalTaskType.eCollectCrabs:
                spritePath = "Collect_Crabs";
                break;
            case JournalTaskType.eCollectBlueberryJam:
                spritePath = "Collect_Blueberry_Jam";
                break;
            case JournalTaskType.eCollectPizzaSlices:
                spritePath = "Colect_Pizza_Slices";
                break;
            case JournalTaskType.eFillGroceryBaskets:
                spritePath = "Grocery_Bag_Collection";
                break;
            case JournalTaskType.eRatControl:
            case JournalTaskType.eRatIntroduction:
                spritePath = "Rat_Control_Rescue";
                break;
            case JournalTaskType.eTomatoPlantIntro:
                spritePath = "Tomato_Plant_Intro";
                break;
            case JournalTaskType.eWobblyJellyCollection:
                spritePath = "Wobbly_Jelly_Collection";
                break;
            case JournalTaskType.eDonutsCollection:
                spritePath = "Donuts_Collection";
                break;
            case JournalTaskType.eMagicIngredientsIntro:
                spritePath = "Magic_Ingredients_Intro";
                break;
            case JournalTaskType.ePotalsIntro:
                spritePath = "Portal_Cells";
                break;
            case JournalTaskType.eGroceryBagCollection:
                spritePath = "Grocery_Bag_Collection";
                break;
            case JournalTaskType.eCollectToaster:
                spritePath = "Collect_Bread";

                break;
            case JournalTaskType.eCollectPopcorn:
                spritePath = "Collect_Popcorn_Boxes";
                break;
            case JournalTaskType.ePopcornMachineIntro:
                spritePath = "Popcorn_Machine";
                break;
            case JournalTaskType.eBreadToasterIntro:
                spritePath = "Bread_Toaster";
                break;
            case JournalTaskType.eJamJarCollection:
                spritePath = "Jam_Jar";
                break;
            case JournalTaskType.eMussleCollection:
                spritePath = "Mussle";
                break;
            case JournalTaskType.eIcingFlower:
                spritePath = "Icing_Flower";
                break;
            case JournalTaskType.eCarrotCollection:
                spritePath = "Collect_Carrot";
                break;
            case JournalTaskType.eTableClothCollection:
                spritePath = "Table-Cloth";
                break;
            case JournalTaskType.eHoneyJar:
                spritePath = "honey";
                break;
            default:
                spritePath = "Start_basics";
                break;

        }
        return spritePath;
    }

    /// <summary>
    /// Looks the ".png" asset up in the journal bundle. If it is a Texture2D, it is wrapped in a
    /// new Sprite covering the whole texture, with pivot Vector2.zero (the bottom-left corner).
    /// Each call creates a new Sprite object. A missing asset, or one of another type, returns
    /// null.
    /// </summary>
    public Sprite getJournalTaskSpriteinGeneral(JournalTaskType inTaskType)
    {
        Sprite spriteVal = null;
        string spritePath = getJournalTaskSpriteinGeneralPath(inTaskType) + ".png"; 

        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }
    /// <summary>
    /// Base file name of the chef discovery art. Unlisted chef types fall back to the same
    /// "Start_basics" picture the journal tasks use.
    /// </summary>
    public string GetChefDiscoverSpritePath(ChefType inChefType)
    {
        string spritePath = string.Empty;
        switch (inChefType)
        {
         case ChefType.eBob:
                spritePath = "discover_chef_bob";
                break;
            case ChefType.eLeo:
                spritePath = "discover_chef_leo";
                break;
            case ChefType.eGrandMa:
                spritePath = "discover_chef_granny";
                break;
            case ChefType.eJake:
                spritePath = "discover_chef_joe";
                break;
            case ChefType.eBallet:
                spritePath = "discover_chef_bella";
                break;
            case ChefType.ePirate:
                spritePath = "discover_chef_pirate";
                break;
            case ChefType.ePainter:
                spritePath = "discover_chef_painter";
                break;
            case ChefType.eAmy:
                spritePath = "discover_chef_amy";
                break;
            case ChefType.eViking:
                spritePath = "discover_chef_viking";
                break;
            case ChefType.eLily:
                spritePath = "discover_chef_lily";
                break;
            case ChefType.eKhufu:
                spritePath = "discover_chef_kufu";
                break;
            case ChefType.eNinja:
                spritePath = "Afro_NinjaChef";
                break;
            case ChefType.eClown:
                spritePath = "Clown_Chef";
                break;
            case ChefType.eRockstar:
                spritePath = "EltonChops_RockstarChef";
                break;
            case ChefType.eMagician:
                spritePath = "Harry_MagicianChef";
                break;
            case ChefType.eTapDancer:
                spritePath = "Juan_TapdancerChef";
                break;
            case ChefType.eHula:
                spritePath = "Luana_Hula DancerChef";
                break;
            case ChefType.eWitch:
                spritePath = "Melinda_WitchChef";
                break;
            case ChefType.eCowBoy:
                spritePath = "Travis_CowboyChef";
                break;
            case ChefType.eMonk:
                spritePath = "Zoho_MonkChef";
                break;
            case ChefType.eSumowrestler:
                spritePath = "Eto_SumoChef";
                break;
            case ChefType.eKung_fu_master:
                spritePath = "Kungfu_chef";
                break;
            case ChefType.eFootballer:
                spritePath = "Footballer";
                break;
            case ChefType.eThaikon:
                spritePath = "Thaikon";
                break;
            case ChefType.eZombie:
                spritePath = "zombie";
                break;
            case ChefType.eElf:
                spritePath = "elf";
                break;
            default:
                spritePath = "Start_basics";
                break;

        }
        return spritePath;
    }

    /// <summary>
    /// Same load-and-wrap steps as getJournalTaskSpriteinGeneral, using the chef discovery file
    /// name; returns null when the texture is not found.
    /// </summary>
    public Sprite getChefDiscoverSprite(ChefType inChefType)
    {
        Sprite spriteVal = null;
        string spritePath = GetChefDiscoverSpritePath(inChefType) + ".png";
   
        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }

    /// <summary>
    /// Only two chef types have upgrade art of their own. Every other chef type gets
    /// "Start_basics".
    /// </summary>
    public string getChefUpgradeSpritePath(ChefType inChefType)
    {
        string spritePath = string.Empty;
        switch (inChefType)
        {
            case ChefType.eBob:
                spritePath = "upgrade_chefs_bob";
                break;
            case ChefType.eLeo:
                spritePath = "upgrade_chefs_leo";
                break;
            default:
                spritePath = "Start_basics";
                break;

        }
        return spritePath;
    }

    /// <summary>
    /// Same load-and-wrap steps as getJournalTaskSpriteinGeneral, using the chef upgrade file name.
    /// </summary>
    public Sprite getChefUpgradeSprite(ChefType inChefType)
    {
        Sprite spriteVal = null;
        string spritePath = getChefUpgradeSpritePath(inChefType) + ".png";

        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }

    /// <summary>
    /// Resolves the world art name for an unlock level, then wraps the journal bundle texture in a
    /// new Sprite. Returns null when the texture is missing.
    /// </summary>
    public Sprite getWorldUnlockSprite(int inWorldUnlockLevel)
    {
        Sprite spriteVal = null;
        string spritePath = getWorldUnlockSpritePath(inWorldUnlockLevel) + ".png";

      
        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle, 
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D, 
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }


    /// <summary>
    /// Turns a world unlock level into the art for the city unlocked there. Only exact world start
    /// levels count: the list holds every twentieth level from 1 to 621, 32 entries in all. The
    /// level's position in the list indexes the configured city display order to give a city id.
    /// Example: level 41 is at position 2, so the city id is mapOrder[2]; if that is 1, the name is
    /// "Egypt_Mysterious_Pyramids". Level 42 is not in the list, so the city id stays -1 and the
    /// default name is used.
    /// </summary>
    public string getWorldUnlockSpritePath(int inWorldUnlockLevel)
    {
        string spritePath = string.Empty;
        List<int> mapOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();

        List<int> levelIndex = new List<int> { 1, 21, 41, 61, 81, 101, 121, 141, 161, 181, 201, 221, 241, 
                                               261, 281,301,321,341,361,381,401,421, 441, 461,481,501,
                                               521, 541, 561,581, 601, 621};

        // IndexOf returns -1 for a level that is not a world start, which skips the lookup. When
        // the level does match, mapOrder must have an entry at that position.
        int indexToMap = levelIndex.IndexOf(inWorldUnlockLevel);
        int cityId = -1;
        if (indexToMap >= 0 && indexToMap < levelIndex.Count)
        {
            cityId = mapOrder[indexToMap];
        }
        // City ids 1 to 30 have their own art; -1 and any other id fall to the default name.
        switch (cityId)
        {
            case 1:
                spritePath = "Egypt_Mysterious_Pyramids";
                break;
            case 2:             
                spritePath = "European_Countryside_Charming_Countryside";
                break;
            case 3:
                spritePath = "Barcelona_Enchanting_World";
                break;
            case 4:
                spritePath = "Mexico_Mexican_Fiesta";
                break;
            case 5:
                spritePath = "China_Asian_Delight";
                break;
            case 6:
                spritePath = "Hawaii_Tropical_Paradise";
                break;
            case 7:
                spritePath = "Carnival_Magical_Carnival";
                break;
            case 8:         
                spritePath = "Japan_Land_of_the_Rising_Sun";
                break;            
            case 9:
                spritePath = "Brazil_Country_of_Football";
                break;
            case 10:                
                spritePath = "India_Incredible_Flavours";
                break;
            case 11:
                spritePath = "Snowy_map";
                break;
            case 12:
                spritePath = "Thailand_map";
                break;
            case 13:
                spritePath = "Jungle_map";
                break;

            case 14:
                spritePath = "Tribal_map";
                break;

            case 15:
                spritePath = "lava";
                break;
            case 16:
                spritePath = "Turky";
                break;

            case 17:
                spritePath = "modern_japan";
                break;   
            case 18:
                spritePath = "Russia";
                break;
            case 19:
                spritePath = "londen";
                break;
            case 20:
                spritePath = "Dubai";
                break;           
            case 21:
                spritePath = "Australia";
                break;
            case 22:
                spritePath = "Peru";
                break;
            case 23:
                spritePath = "Traditional Japan";
                break;
            case 24:
                spritePath = "Semi-Forest";
                break;
            case 25:
                spritePath = "Valley";
                break;
            case 26:              
                spritePath = "South_india";
                break;
            case 27:
                spritePath = "Hill_side";
                break;
            case 28:                                   
                spritePath = "African-safari";
                break;             
            case 29:
                spritePath = "Mexican-Market-icons";
                break; 
            case 30:
                spritePath = "Madrid";
                break;
            default:
                spritePath = "Barcelona_Enchanting_World";
                break;

        }
        return spritePath;
    }

    /// <summary>
    /// Walks the recipe ids in order and returns the art of the first id that has a case. An
    /// unknown id sets "Start_basics", and continue moves on to the next id. A known id falls
    /// through to the break after the switch, which ends the loop. Example: an unrecognised id
    /// followed by the tomato soup id gives "tomato_soup". A list of only unknown ids gives
    /// "Start_basics"; an empty list gives an empty string.
    /// </summary>
    public string GetCookNewRecipeSpritePath(List<int> inRecipeId)
    {
        string spritePath = string.Empty;
        for (int i = 0; i < inRecipeId.Count;i++)
        {
            int tempId = inRecipeId[i];
            // The case labels cast values from nine different recipe enums to int. C# rejects
            // duplicate case values, so every listed recipe across those enums must have a
            // distinct integer value for this switch to compile.
            switch (tempId)
            {
                //Drink
                case (int)DrinksRecipe.eBerryBlast:
                // Both drink recipes in this pair share one picture.
                case (int)DrinksRecipe.eOrangeFreeze:
                    spritePath = "shake_juice";
                    break;
                case (int)DrinksRecipe.ePineAppleGrill:
                    spritePath = "pineapple_grill";
                    break;
                case (int)DrinksRecipe.eMangoShake:
                    spritePath = "Mango_Shake";
                    break;
                case (int)DrinksRecipe.eKiwiSmoothie:
                    spritePath = "Kiwi_Juice_Cowboy";
                    break;
                //Halal Eats
                case (int)HalalEatsRecipe.eBalkavaBars:
                    spritePath = "baklva";
                    break;
                case (int)HalalEatsRecipe.ePhylloShrimpBoreks:
                    spritePath = "borek";
                    break;

                case (int)HalalEatsRecipe.ePide:
                    spritePath = "Pide";
                    break;
                //Euro
                case (int)EuropeanRecipe.eUkrainianBorsch:
                    spritePath = "Borscht_Red_soup"; 
                    break;
                case (int)EuropeanRecipe.eQuickCabbageRolls:
                    spritePath = "Golubtsy"; 
                    break;
                case (int)EuropeanRecipe.eRussianHoneycakes:
                    spritePath = "Medovik_Honey_Cake"; 
                    break;
                //Euro 2nd
                case (int)European2ndRecipe.eIrishEgg:
                    spritePath = "English_Breakfast"; 
                    break;
                case (int)European2ndRecipe.eScotchEggs:
                    spritePath = "Scotch_Egg";  
                    break;
                case (int)European2ndRecipe.eBritishFishAndChips:
                    spritePath = "Fish_and_Chips";
                    break;

                //Gulf
                case (int)GulfRecipe.eMiniMeatShawarma:
                    spritePath = "shawarma";
                    break;
                case (int)GulfRecipe.eFishMachboos:
                    spritePath = "Fish_Machboos";
                    break;
                case (int)GulfRecipe.eEshAsarya:
                    spritePath = "Esh_Asarya";
                    break;

                //Gulf2nd
                case (int)Gulf2ndRecipe.eHamburger:
                    spritePath = "Hamburger";
                    break;
                case (int)Gulf2ndRecipe.eMeatPai:
                    spritePath = "meet_pai";
                    break;
                case (int)Gulf2ndRecipe.ePavlova:
                    spritePath = "Pavlova";
                    break;


                //main set 1
                case (int)SnapRecipe.eTomatoSoup:
                    spritePath = "tomato_soup" ;
                    break;
                case (int)SnapRecipe.eMushroomSoup:
                    spritePath = "mushroom_soup";
                    break;
                case (int)SnapRecipe.eFiddleChicken:
                    spritePath = "fried_chicken" ;
                    break;
                case (int)SnapRecipe.eDougnutCake:
                    spritePath = "apple_pie" ;
                    break;
                case (int)SnapRecipe.eSteamyMomos:
                     spritePath = "Steamy_Momos" ;
                    break;
                case (int)SnapRecipe.eFruitCake:
                    spritePath = "Fruit_Cake";
                    break;
                case (int)SnapRecipe.eChadangoMagician:
                    spritePath = "Chadango_Magician";
                    break;
                case (int)SnapRecipe.eRamenNoodlesMonk:
                    spritePath = "Ramen_Noodles_Monk";
                    break;
                case (int)SnapRecipe.eRiceNoodleRollsSumo:
                    spritePath = "Rice_Noodle_Rolls_Sumo";
                    break;
                case (int)SnapRecipe.eBambooChicken:
                    spritePath = "Bamboo_Chicken";
                    break;
                case (int)SnapRecipe.eLeafWrappedFish:
                    spritePath = "Leaf_Wrapped_Fish";
                    break;
                case (int)SnapRecipe.eTribalSalad:
                    spritePath = "Tribal_Salad";
                    break;
                case (int)SnapRecipe.eSizzlingBrownies:
                    spritePath = "Sizzling_Brownies";
                    break;
                case (int)SnapRecipe.eMoltenDrippingWaffles:
                    spritePath = "Molten_Lava_Chocolate_Cakes";
                    break;
                case (int)SnapRecipe.eHashBrown:
                    spritePath = "French_Fries";
                    break;
                case (int)SnapRecipe.eVietnamShamDong:
                    spritePath = "Vietnamese_Sticky_Rice";
                    break;

                //main set 2
                case (int)SnapRecipe2.eBeefThighs:
                    spritePath = "beef_thigh" ;
                    break;
                case (int)SnapRecipe2.eChineseEggTart:
                    spritePath = "egg_tart" ;
                    break;
                case (int)SnapRecipe2.eGingerBreadMen:
                    spritePath = "ginger_bread_men" ;
                    break;
                case (int)SnapRecipe2.ePepperoniPizza:
                    spritePath = "pepperoni_pizza" ;
                    break;
                case (int)SnapRecipe2.eShrimpTempura:
                    spritePath = "shrimp_grill" ;
                    break;
                case (int)SnapRecipe2.eEgyptianFalafel:
                    spritePath = "egyptian_falafel" ;
                    break;
                case (int)SnapRecipe2.eSushiEbiMaki:
                    spritePath = "roll_sushi" ;
                    break;
                case (int)SnapRecipe2.eHotCrossChicken:
                    spritePath = "Hot_Cross_Chicken_Ninja" ;
                    break;
                case (int)SnapRecipe2.eTwistedPasta:
                    spritePath = "Twisted_Pasta_Witch" ;
                    break;
                case (int)SnapRecipe2.eBrazilianCheeseBreads:
                    spritePath = "Brazilian_Cheese_Breads" ;
                    break;
                case (int)SnapRecipe2.eBiriyani:
                    spritePath = "Biriyani" ;
                    break;
                case (int)SnapRecipe2.eSnowFlakeCupcake:
                    spritePath = "Snow_Cake" ;
                    break;
                case (int)SnapRecipe2.eThaiCoconutSoup:
                    spritePath = "Tom_Kha_Kai" ;
                    break;
                case (int)SnapRecipe2.eStuffedPeppers:
                    spritePath = "Rocoto_Relleno" ;
                    break;
                case (int)SnapRecipe2.ePancakes:
                    spritePath = "Okonomiyaki" ;
                    break;
                default:
                    spritePath = "Start_basics";
                    // continue skips the break after the switch, so the loop goes on looking for a
                    // recognised id later in the list.
                    continue;
            }
            // Reached only after a recognised id has set the path, so the first recognised recipe
            // in the list wins.
            break;
        }
        return spritePath;
    }

    /// <summary>
    /// Resolves the art name from the recipe ids, then wraps the journal bundle texture in a new
    /// Sprite. A missing texture gives null.
    /// </summary>
    public Sprite getCookNewRecipeSprite(List<int> inRecipeId,JournalTaskType taskType)
    {
        Sprite spriteVal = null;
        string spritePath = GetCookNewRecipeSpritePath(inRecipeId) + ".png";


        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }

    /// <summary>
    /// Maps a feature callout id to a journal bundle picture and wraps it in a new Sprite. Ids 1 to
    /// 15 and 18 to 29 have their own art; 16, 17 and any other id use "Start_basics". Returns null
    /// when the texture is not found.
    /// </summary>
    public Sprite GetFeatureCalloutSprite(int id)
    {
        Sprite spriteVal = null;
        string spritePathFormat = "{0}.png";
        string spritePath = string.Empty; 
        switch (id)
        {
            case 1:
                spritePath = string.Format(spritePathFormat, "popsicle_truck");
                break;
            case 2:
                spritePath = string.Format(spritePathFormat, "french_friesman");
                break;
            case 3:
                spritePath = string.Format(spritePathFormat, "Donut");
                break;
            case 4:
                spritePath = string.Format(spritePathFormat, "Fungus");
                break;
            case 5:
                spritePath = string.Format(spritePathFormat, "Cone_Girl");
                break;
            case 6:
                spritePath = string.Format(spritePathFormat, "Rat_Control_Rescue");
                break;
            case 7:
                spritePath = string.Format(spritePathFormat, "Complete_Cupcake_Tower");
                break;
            case 8:
                spritePath = string.Format(spritePathFormat, "Cobweb_clearance");
                break;
            case 9:
                spritePath = string.Format(spritePathFormat, "CollectPumpkins");
                break;
            case 10:
                spritePath = string.Format(spritePathFormat, "Pack_Chocolates");
                break;
            case 11:
                spritePath = string.Format(spritePathFormat, "Remove_Chocolate_Monster");
                break;
            case 12:
                spritePath = string.Format(spritePathFormat, "Collect_Crabs");
                break;
            case 13:
                spritePath = string.Format(spritePathFormat, "Collect_Blueberry_Jam");
                break;
            case 14:
                spritePath = string.Format(spritePathFormat, "Collect_Pizza_Slices");
                break;
            case 15:
                spritePath = string.Format(spritePathFormat, "Portal_Cells");
                break;
            case 18:
                spritePath = string.Format(spritePathFormat, "generic_special_event_icon");
                break;
            case 19:
                spritePath = string.Format(spritePathFormat, "Tomato_Plant_Intro");
                break;
            case 20:
                spritePath = string.Format(spritePathFormat, "Grocery_Bag_Collection");
                break;
            case 21:
                spritePath = string.Format(spritePathFormat, "Wobbly_Jelly_Collection");
                break;
            case 22:
                spritePath = string.Format(spritePathFormat, "Magic_Ingredients_Intro");
                break;
            case 23:
                spritePath = string.Format(spritePathFormat, "Bread_Toaster");
                break;
            case 24:
                spritePath = string.Format(spritePathFormat, "Jam_Jar");
                break;
            case 25:
                spritePath = string.Format(spritePathFormat, "Popcorn_Machine");
                break;
            case 26:
                spritePath = string.Format(spritePathFormat, "Mussle");
                break;
            case 27:
                spritePath = string.Format(spritePathFormat, "Icing_Flower");
                break;
            case 28:
                spritePath = string.Format(spritePathFormat, "Collect_Carrot");
                break;
            case 29:
                spritePath = string.Format(spritePathFormat, "Table-Cloth");
                break;
            default:
                spritePath = string.Format(spritePathFormat, "Start_basics");
                break;
        }

        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                         spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }

        return spriteVal;
    }

    /// <summary>
    /// Picks the world art for the level range a level falls in, not only exact start levels. The
    /// list is ascending, so at most one index i satisfies levelIndex[i] &lt;= level &lt;
    /// levelIndex[i+1], and the last entry, 581, is open ended. Example: level 57 lies in [41, 61)
    /// and gives the Egypt art; level 700 gives the art for 581. Unlike getWorldUnlockSpritePath,
    /// this order is fixed and does not read the configured city order.
    /// </summary>
    public Sprite GetWorldUnlockForFeatureCallout(int levelNumber)
    {
        Sprite spriteVal = null;
        string spritePath = string.Empty;
        string spritePathFormat = "{0}.png";
        List<int> levelIndex = new List<int> { 1, 21, 41, 61, 81, 101, 121, 141, 161, 181, 201, 221, 241, 
                                               261, 281,301,321,341,361,381,401,421, 441, 461,481,501,
                                               521, 541, 561,581};
        for (int i = 0; i < levelIndex.Count;i++)
        {
            // The i == Count - 1 test short-circuits before levelIndex[i+1] is read, so the final
            // range has no upper bound. A level below 1 matches no range, and spritePath stays
            // empty.
            if(levelNumber >= levelIndex[i] && (i == levelIndex.Count - 1 || levelNumber < levelIndex[i+1]))
            {
                switch(levelIndex[i])
                {
                    case 1:
                        spritePath = string.Format(spritePathFormat, "Barcelona_Enchanting_World");
                        break;
                    case 21:
                        spritePath = string.Format(spritePathFormat, "European_Countryside_Charming_Countryside");
                        break;
                case 41:
                        spritePath = string.Format(spritePathFormat, "Egypt_Mysterious_Pyramids");
                        break;
                   case 61:
                        spritePath = string.Format(spritePathFormat, "China_Asian_Delight");
                        break;
                   case 81:
                        spritePath = string.Format(spritePathFormat, "Carnival_Magical_Carnival");
                        break;
                   case 101:
                        spritePath = string.Format(spritePathFormat, "Hawaii_Tropical_Paradise");
                        break;
                   case 121:
                        spritePath = string.Format(spritePathFormat, "Japan_Land_of_the_Rising_Sun");
                        break;             
                   case 141:
                        spritePath = string.Format(spritePathFormat, "Mexico_Mexican_Fiesta");
                        break;
                    case 161:
                        spritePath = string.Format(spritePathFormat, "Brazil_Country_of_Football");
                        break;
                    case 181:
                        spritePath = string.Format(spritePathFormat, "India_Incredible_Flavours");
                        break;
                    case 201:
                        spritePath = string.Format(spritePathFormat, "Snowy_map");
                        break;
                   case 221:
                        spritePath = string.Format(spritePathFormat, "Thailand_map");
                        break;
                case 241:
                        spritePath = string.Format(spritePathFormat, "Jungle_map");
                        break;
                case 261:
                        spritePath = string.Format(spritePathFormat, "Tribal_map");
                        break;
                case 281:
                    spritePath = string.Format(spritePathFormat, "lava");
                    break;
                case 301:
                    spritePath = string.Format(spritePathFormat, "Turky");
                    break;
                case 321:
                    spritePath = string.Format(spritePathFormat, "modern_japan");
                    break;
                case 341:
                    spritePath = string.Format(spritePathFormat, "Russia");
                    break;
                case 361:
                    spritePath = string.Format(spritePathFormat, "londen");
                    break;
                case 381:
                    spritePath = string.Format(spritePathFormat, "Dubai");
                    break;
                case 401:
                    spritePath = string.Format(spritePathFormat, "Australia");
                    break;
                case 421:
                    spritePath = string.Format(spritePathFormat, "Peru");
                    break;
                case 441:
                    spritePath = string.Format(spritePathFormat, "Traditional Japan");
                    break;
                case 461:
                    spritePath = string.Format(spritePathFormat, "Semi-Forest");
                    break;
                case 481:
                    spritePath = string.Format(spritePathFormat, "Valley");
                    break;
                case 501:
                    spritePath = string.Format(spritePathFormat, "South_india");
                    break;
                case 521:
                    spritePath = string.Format(spritePathFormat, "Hill_side");
                    break;
                case 541:
                    spritePath = string.Format(spritePathFormat, "African-safari");
                    break;
                case 561:
                    spritePath = string.Format(spritePathFormat, "Mexican-Market-icons");
                    break;
                case 581:
                    spritePath = string.Format(spritePathFormat, "Madrid");
                    break;
                default:
                    spritePath = string.Format(spritePathFormat, "unlock_world");
                    break;
                }
            }
        }

        var texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eJournalAssetBundle,
                                                                                    spritePath);
        Texture2D sprite = texture as Texture2D;
        if (sprite != null)
        {
            spriteVal = Sprite.Create(texture as Texture2D,
                                      new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
        }
        return spriteVal;
    }

    /// <summary>
    /// Returns the event title sprite when a special event screen is showing or the caller forces
    /// it, and the normal title sprite otherwise.
    /// </summary>
    public Sprite GetUITitlePanlelSprite(bool forceSpecialEventSprite = false)
    {
        Sprite spriteToSend = null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN || forceSpecialEventSprite)
        {
            // Loaded from Resources on first use and reused until UnloadSpecialEventAssets clears
            // the reference.
            if (m_titleSpriteSpecialEvent == null)
            {
                m_titleSpriteSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/Header");
            }
            spriteToSend = m_titleSpriteSpecialEvent;
        }
        else
        {
            spriteToSend = m_titleSpriteNormal;
        }
        return spriteToSend;
    }

    /// <summary>
    /// Same rule as GetUITitlePanlelSprite, applied to the dialogue background. The event look is
    /// used when the event screen is active or forced; the event sprite is loaded once from
    /// Resources and cached.
    /// </summary>
    public  Sprite GetUIBGPanelSprite(bool forceSpecialEventSprite = false)
    {
		Sprite spriteToSend = null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN || forceSpecialEventSprite)
        {
            if (m_BGSpriteSpecialEvent == null)
            {
                m_BGSpriteSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/DialogueBG");
            }
            spriteToSend = m_BGSpriteSpecialEvent;
        }
        else
        {
            spriteToSend = m_BGSpriteNormal;
        }
        return spriteToSend;       
    }
    
    /// <summary>
    /// Event or normal IAP cell panel. Unlike the title and background there is no force flag, so
    /// only the live special event screen state decides.
    /// </summary>
    public  Sprite GetIAPCellPanelSprite()
    {
		Sprite spriteToSend = null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            if (m_iapCellPanelSpecialEvent == null)
            {
                m_iapCellPanelSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/iap_panel");
            }
            spriteToSend = m_iapCellPanelSpecialEvent;
        }
        else
        {
            spriteToSend = m_iapCellPanel;
        }
        return spriteToSend;
    }

    /// <summary>
    /// Chooses between the two serialized description panels by the live special event screen
    /// state. Nothing is loaded here.
    /// </summary>
    public  Sprite GetDescriptionPanelSprite()
    {
        Sprite spriteToSend = null;
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            spriteToSend = m_DescriptionPanelSpecialEvent;
        }
        else
        {
            spriteToSend = m_DescriptionPanel;
        }
         return spriteToSend;
    }

    /// <summary>
    /// Drops the three lazily loaded event sprites so the next event-styled request reloads them.
    /// It does not call Resources.UnloadAsset, so their memory is reclaimed only when
    /// Resources.UnloadUnusedAssets later runs, as it does in clearGridSpines.
    /// </summary>
    public void UnloadSpecialEventAssets()
    {
        m_titleSpriteSpecialEvent = null;
        m_BGSpriteSpecialEvent = null;
        m_iapCellPanelSpecialEvent = null;
    }

    /// <summary>
    /// Returns the skeleton for a booster mask. boosterIndex holds IngredientBoosters bit flags and
    /// is tested with bitwise AND. A value exactly equal to the ingredient rotator uses the
    /// ingredient skeleton of the current level's set. Otherwise the first flag found set, in the
    /// order built below, decides the skeleton. A mask with no matching bit returns null.
    /// </summary>
    public SkeletonDataAsset getBoosterSkeletonData(int boosterIndex, IngredientsType type)
    {
        SkeletonDataAsset dataAsset = null;
        if (boosterIndex == (int)IngredientBoosters.eIngredientRotator)
        {
            dataAsset = getSkeletonDataForCell(type, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        }
        else
        {
            // Enum.GetValues returns the members sorted by value, so the search runs in ascending
            // flag value, with eNone left out.
            List<IngredientBoosters> allBoosters = new List<IngredientBoosters>();
            // loop through each enum value 
            foreach (IngredientBoosters r in Enum.GetValues(typeof(IngredientBoosters)))
            {
                // ignore none value
                // add the rest
                if(r != IngredientBoosters.eNone)
                    allBoosters.Add(r);
            }

            // Moving the rotator to the end makes any other set flag win over it. Example: a mask
            // with both the horizontal and rotator bits does not equal the rotator value, so it
            // skips the first branch and returns the horizontal booster's skeleton.
            allBoosters.Remove(IngredientBoosters.eIngredientRotator);
            allBoosters.Add(IngredientBoosters.eIngredientRotator);
            //now proceed in right order            
            for (int i = 0; i < allBoosters.Count; i++)
            {
                IngredientBoosters boostType = allBoosters[i];
                if (boostType == IngredientBoosters.eNone) continue;
                // Any overlap with the flag counts as a match, so a mask with several bits set
                // returns only the skeleton of the first match.
                if((boosterIndex & (int)boostType) != 0)
                {
                    dataAsset = getBoosterSkeletonDataFromResource(boostType);
                    break;
                }
            }
        }
        return dataAsset;
    }


    /// <summary>
    /// Chooses the booster image details for an ingredient set. Entry 0 is the default, and the
    /// three-moves booster always uses it. Any other booster takes the first entry whose set
    /// matches. An empty m_boosterDetailsNew throws on the first line.
    /// </summary>
    BoosterDetail[] getBoosterDetailSprites(IngredientBoosters boost, IngredientsType type, IngredientSet inset)
    {
        BoosterDetail[] inGameBoosterSprites = m_boosterDetailsNew[0].m_boosterDetail;
        if (boost != IngredientBoosters.e3MovesBooster)
        {
            for (int i = 0; i < m_boosterDetailsNew.Length; i++)
            {
                if (m_boosterDetailsNew[i].m_ingredientSet == inset)
                {
                    inGameBoosterSprites = m_boosterDetailsNew[i].m_boosterDetail;
                    break;
                }
            }
        }
        else
        {
            inGameBoosterSprites = m_boosterDetailsNew[0].m_boosterDetail;
        }
        return inGameBoosterSprites;
    }

    /// <summary>
    /// Chooses the board background sprite. The two-sprite event set is used when a special event
    /// screen is active and its event type parameter converts to 1. Every other case uses the
    /// normal set, including event screens of other types.
    /// </summary>
    public Sprite getGridBackgroundSprite(GridColor colorGrid)
    {
        Sprite spritetoSend = null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
        {
            // Event set: blue, green and purple grids take index 0; yellow, red and desert take
            // index 1; anything else takes index 0.
            int indexToRetrieve = 0;
            switch(colorGrid)
            {
                case GridColor.eNormalBlue:
                case GridColor.eNormalGreen:
                case GridColor.eNormalPurple:
                    indexToRetrieve = 0;
                    break;
                case GridColor.eNormalYellow:
                case GridColor.eNormalRed:
                case GridColor.eDesertLandBrown:
                    indexToRetrieve = 1;
                    break;
                default:
                    indexToRetrieve = 0;
                    break;        
            }
            spritetoSend = mSpecialEventGridBackgroundSprite[indexToRetrieve];
        }
        else
        {
            // Normal set: blue, yellow and red share index 0; green, grassland and unlisted
            // colours take index 1; desert takes 2; purple takes 3.
            int indexToRetrieve = 0;
            switch(colorGrid)
            {
                case GridColor.eNormalBlue:
                case GridColor.eNormalYellow:
                case GridColor.eNormalRed:
                    indexToRetrieve = 0;
                    break;
                case GridColor.eNormalGreen:
                    indexToRetrieve = 1;
                    break;
                case GridColor.eNormalPurple:
                    indexToRetrieve = 3;
                    break;
                case GridColor.eDesertLandBrown:
                    indexToRetrieve = 2;
                    break;
                case GridColor.eGrassLandGreen:
                    indexToRetrieve = 1;
                    break;
                default:
                    indexToRetrieve = 1;
                    break;        
            }
            spritetoSend = mGridBackgroundSprites[indexToRetrieve];
        }

        return spritetoSend;

    }

    /// <summary>
    /// Both shader getters return the inspector references unchanged; null if left unassigned.
    /// </summary>
    public Shader getMaskingShader()
    {
        return m_maskingShader;
    }
    public Shader getNormalShader()
    {
        return m_normalShader;
    }
    /// <summary>
    /// Selects one of the six particle systems held in mParticleSystems. The members match the
    /// ParticleEffect fields one to one.
    /// </summary>
    public enum Particles
    {
        ePopOut,
        eRing,
        eGoldenSparkles,
        eSpiral,
        eRotatingBurst,
        eUpgardeBurst
    }


    /// <summary>
    /// Returns the serialized ParticleSystem reference itself; nothing is instantiated or copied
    /// here. An unlisted value returns null.
    /// </summary>
    public ParticleSystem GetParticles(Particles inType)
    {
        ParticleSystem pSystem = null;
        switch(inType)
        {
            case Particles.ePopOut:
                pSystem = mParticleSystems.mPopOut;
                break;
            case Particles.eSpiral:
                pSystem = mParticleSystems.mSpiral;
                break;
            case Particles.eGoldenSparkles:
                pSystem = mParticleSystems.mGoldSparkles;
                break;
            case Particles.eRing:
                pSystem = mParticleSystems.mRingParticle;
                break;
            case Particles.eRotatingBurst:
                pSystem = mParticleSystems.mRotatingBurst;
                break;
            case Particles.eUpgardeBurst:
                pSystem = mParticleSystems.mUpgradeBurst;
                break;
            default:
                break;
        }
        return pSystem;

    }

    /// <summary>
    /// Colour of the moves panel for a grid colour. Five colours share the opaque tint FD959DFF,
    /// which HexToColor reads as (253, 149, 157, 255)/255. Red grids reuse
    /// getGridBackgroundSpriteColor, which gives d9555f in both its branches. Desert and grassland
    /// use fixed RGB values, and anything else is white.
    /// </summary>
    public Color getMovesPanelColor(GridColor colorGrid)
    {
        Color col = Color.white;
        switch(colorGrid)
        {
            case GridColor.eNormalBlue:
            case GridColor.eNormalYellow:
            case GridColor.eNormalGreen:
            case GridColor.eNormalPurple:
            case GridColor.eHalloweenOrange:
                col = HexToColor("FD959DFF");
                break;
            case GridColor.eNormalRed:
                col = getGridBackgroundSpriteColor(colorGrid);
                break;
            case GridColor.eDesertLandBrown:
                col = new Color((156f / 255f), (128f / 255f), (72f / 255f), 1f);//sand
                break;
            case GridColor.eGrassLandGreen:
                col = new Color((104f / 255f), (128f / 255f), (62f / 255f), 1f);
                break;
            default:
                col = Color.white;
                break;
        }
        return col;
    }

    /// <summary>
    /// Loads a blocker skeleton from whichever bundle the bundle manager assigns to that blocker.
    /// The asset name is the bare skeleton name from getBlockerResourceName plus ".asset", so an
    /// oil spill gives "oilspill_SkeletonData.asset". A missing asset, or one of another type,
    /// gives null. A blocker with no entry in getBlockerResourceName produces the name ".asset".
    /// </summary>
    public SkeletonDataAsset GetBlockerSpineAssetFromAssetBundle(IngredientBlockers inAnimAsset )
    {
        string ASSET_PATH_FORMAT = "{0}.asset";
        string assetPath = string.Empty;

        string blockerPath = getBlockerResourceName(inAnimAsset);
        assetPath = string.Format(ASSET_PATH_FORMAT, blockerPath);
        RemyAssetBundleType bundleType = RYAssetBundleManager.SharedInstance().GetAssetBundleType(inAnimAsset);
        SkeletonDataAsset inSkeletonAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(bundleType,
                                                                                 assetPath) as SkeletonDataAsset;
        return inSkeletonAsset;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to Length
    /// - 1. With an empty array, Range(0, 0) returns 0 and the index throws.
    /// </summary>
    public Sprite getSplashesSprite()
    {
        int typeIndex = UnityEngine.Random.Range(0, (int)mSplashesNewTypes.Length);
        return mSplashesNewTypes[typeIndex];
    }

    /// <summary>
    /// Parses "RRGGBB" or "RRGGBBAA" hex, with an optional leading '#', into a Color. Strings
    /// shorter than six characters return magenta. Example: "d9555f" splits into d9, 55 and 5f,
    /// i.e. 217, 85 and 95, giving about (0.851, 0.333, 0.373, 1). A character that is not a hex
    /// digit makes byte.Parse throw.
    /// </summary>
    public Color HexToColor(string hex)
    {
        if (hex.Length < 6)
        {
            return Color.magenta;
        }

        // The length check runs before '#' is stripped, so a leading '#' counts toward the
        // six-character minimum.
        hex = hex.Replace("#", string.Empty);
        string r = hex.Substring(0, 2);
        string g = hex.Substring(2, 2);
        string b = hex.Substring(4, 2);
        byte br = byte.Parse(r, System.Globalization.NumberStyles.HexNumber);
        byte bg = byte.Parse(g, System.Globalization.NumberStyles.HexNumber);
        byte bb = byte.Parse(b, System.Globalization.NumberStyles.HexNumber);

        byte alpha = 255;
        // Alpha is read only when exactly eight digits remain. A seven-digit string ignores its
        // last character and stays opaque.
        if(hex.Length == 8)
        {
            alpha = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }

        return new Color((float)br / 255f, (float)bg / 255f, (float)bb / 255f, (float)alpha / 255f);
    }

    /// <summary>
    /// Tint that goes with the board background sprite. Both branches give the same colour for the
    /// seven grid colours they share. The event branch (a special event screen with event type 1)
    /// also covers Halloween orange. Any colour without a case stays white.
    /// </summary>
    public Color getGridBackgroundSpriteColor(GridColor colorGrid)
    {
        Color colorVal = Color.white;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
        {
            switch(colorGrid)
            {
                case GridColor.eNormalBlue:
                    colorVal = HexToColor("308a88");
                    break;
                case GridColor.eDesertLandBrown:
                    colorVal = HexToColor("ca874a");
                    break;

                case GridColor.eNormalGreen:
                    colorVal = HexToColor("cdf096");
                    break;
                case GridColor.eGrassLandGreen:
                    colorVal = HexToColor("cdf096");
                    break;
                    
                case GridColor.eNormalRed:
                    colorVal = HexToColor("d9555f");
                    break;
                case GridColor.eNormalYellow:
                    colorVal = HexToColor("acb248");
                    break;
                case GridColor.eNormalPurple:
                    colorVal = HexToColor("FFD8DBFF");
                    break;
                case GridColor.eHalloweenOrange:
                    colorVal = HexToColor("D97831FF");
                    break;
            }
        }
        else
        {
            switch(colorGrid)
            {
                case GridColor.eNormalBlue:
                    colorVal = HexToColor("308a88");
                    break;
                case GridColor.eDesertLandBrown:
                    colorVal = HexToColor("ca874a");
                    break;

                case GridColor.eNormalGreen:
                    colorVal = HexToColor("cdf096");
                    break;
                case GridColor.eGrassLandGreen:
                    colorVal = HexToColor("cdf096");
                    break;
                    
                case GridColor.eNormalRed:
                    colorVal = HexToColor("d9555f");
                    break;
                case GridColor.eNormalYellow:
                    colorVal = HexToColor("acb248");
                    break;
                case GridColor.eNormalPurple:
                    colorVal = HexToColor("FFD8DBFF");
                    break;
            }
        }


        return colorVal;
    }

    /// <summary>
    /// Base tile colour per grid theme. Green and grassland share a6d470, and unlisted themes
    /// return white.
    /// </summary>
    public Color getGridColorByTheme(GridColor theme)
    {
        Color colorVal = Color.white;
        switch(theme)
        {
            case GridColor.eNormalBlue:
                colorVal = HexToColor("3ac0c2");
                break;
                
            case GridColor.eDesertLandBrown:
                colorVal = HexToColor("f1b37f");
                break;
                    
            case GridColor.eNormalGreen:
                colorVal = HexToColor("a6d470");
                break;

            case GridColor.eGrassLandGreen:
                colorVal = HexToColor("a6d470"); 
                break;
                    
            case GridColor.eNormalRed:
                colorVal = HexToColor("feaca8"); 
                break;

            case GridColor.eNormalYellow:
                colorVal = HexToColor("eade81");
                break;
            case GridColor.eNormalPurple:
                colorVal = HexToColor("ffb3c0");
                break;
            case GridColor.eHalloweenOrange:
                colorVal = HexToColor("F4CFB5FF");
                break;
            default:
                break;
        }

        return colorVal;
    }

    /// <summary>
    /// Overlay colour per grid theme. Red is built directly from RGB (133, 57, 98). The six-digit
    /// "9D7623" for yellow gets alpha 255 from HexToColor. Unlisted themes return white.
    /// </summary>
    public Color getGridOverlayColorByTheme(GridColor theme)
    {
        Color colorVal = Color.white;
        switch(theme)
        {
            case GridColor.eNormalBlue:
                colorVal = HexToColor("053A5AFF");
                break;
                
            case GridColor.eDesertLandBrown:
                colorVal = HexToColor("B2523CFF");
                break;

            case GridColor.eGrassLandGreen:
                colorVal = HexToColor("138063FF");
                break;
                    
            case GridColor.eNormalGreen:
                colorVal = HexToColor("138063FF");
                break;
            
            case GridColor.eNormalRed:
                colorVal = new Color((133f / 255f), (57f / 255f), (98f / 255f), 1f);
                break;

            case GridColor.eNormalYellow:
                colorVal = HexToColor("9D7623");
                break;
            case GridColor.eNormalPurple:
                colorVal = HexToColor("F988AEFF");
                break;
            case GridColor.eHalloweenOrange:
                colorVal = HexToColor("422815FF");
                break;
            default:
                break;
        }

        return colorVal;
    }

    /// <summary>
    /// Second base colour per grid theme. Green and grassland share 85b44e, and unlisted themes
    /// return white.
    /// </summary>
    public Color getAlternateBaseColorByTheme(GridColor theme)
    {
        Color colorVal = Color.white;
        switch(theme)
        {
            case GridColor.eNormalBlue:
                colorVal = HexToColor("3faab1");
                break;
                
            case GridColor.eDesertLandBrown:
                colorVal = HexToColor("DB945AFF");
                break;

            case GridColor.eNormalGreen:
                colorVal = HexToColor("85b44e");
                break;
            case GridColor.eGrassLandGreen:
                colorVal = HexToColor("85b44e");
                break;
                    
            case GridColor.eNormalRed:
                colorVal = HexToColor("ee7d93");
                break;

            case GridColor.eNormalYellow:
                colorVal = HexToColor("dfc461");
                break;
            case GridColor.eNormalPurple:
                colorVal = HexToColor("fb98b9");
                break;
            case GridColor.eHalloweenOrange:
                colorVal = HexToColor("D89869FF");
                break;
            default:
                break;
        }
        return colorVal;
   
    }

    /// <summary>
    /// Returns the sprite for the chef id cast to ChefType, taken from the shared all-chef
    /// container.
    /// </summary>
    public Sprite getCharacterSprite(int id, int level)
    {
        Sprite spriteVal = null;

        // The container is loaded from Resources only when the field is null, so it is read once
        // and reused until UnloadCharacterSprite clears it.
        if (m_allChefsSprite == null)
        {
            m_allChefsSprite = (RYAllChefsSpriteScriptableObject)Resources.Load("Chef_Sprites/All_Chef_Sprites");
        }
        spriteVal = m_allChefsSprite.GetSpriteForChef((ChefType)id);
        return spriteVal;
    }

    /// <summary>
    /// Unloads the container with Resources.UnloadAsset and clears the field, so the next
    /// getCharacterSprite call loads it again.
    /// </summary>
    public void UnloadCharacterSprite()
    {
        if (m_allChefsSprite != null)
        {
            Resources.UnloadAsset(m_allChefsSprite);
        }
        m_allChefsSprite = null;
    }

    /// <summary>
    /// Evaluates the gold curve at value for gold bars, and the star curve for every other
    /// currency.
    /// </summary>
    public float valueOnRewardCurve(float value, CurrencyType currency)
    {
        if (currency == CurrencyType.eGoldBars)
            return rewardCredit.goldRewardCurve.Evaluate(value);
        else
            return rewardCredit.starRewardCurve.Evaluate(value);
    }


    /// <summary>
    /// Publishes this component as the shared instance. Any SharedInstance call made before this
    /// runs gets null.
    /// </summary>
    public void Awake()
    {
        m_manger = this;
    }

    public static RYCellDisplayManager SharedInstance()
    {
        return m_manger;
    }

    /// <summary>
    /// Flying animation name for a cell. Only eNormal cells get an ingredient prefix; every other
    /// cell type gets plain "flying". Example: a normal cell whose index value is 1 gives
    /// "red_flying". An index of 17 or more throws.
    /// </summary>
    public string getIngridientFlyingAnimationName(RYCell cell)
    {
        string animNAme = string.Empty;
        if (cell.CELL_TYPE == CellTypes.eNormal)
        {
            animNAme = m_IngridientTypeName[(int)cell.CELL_INDEX];
        }
        animNAme += "flying";
        return animNAme;
    }

    /// <summary>
    /// Same as the cell overload, but the prefix is always used. Value 0 gives plain "flying", and
    /// values of 17 or more throw.
    /// </summary>
    public string getIngridientFlyingAnimationName(IngredientsType cell)
    {
        string animNAme = string.Empty;
        animNAme = m_IngridientTypeName[(int)cell];
        animNAme += "flying";
        return animNAme;
    }


    /// <summary>
    /// Goal sprite array for an ingredient set, falling back to entry 0 when no entry matches.
    /// </summary>
    private Sprite[] getGoalSpriteForIngredientSet(IngredientSet inSet)
    {
        Sprite[] inGoalSprites = m_IngredientGoalSpritesDetails[0].m_sprites;
        for (int i = 0 ; i < m_IngredientGoalSpritesDetails.Length; i++)
        {
            if(m_IngredientGoalSpritesDetails[i].ingredientSet == inSet)
            {
                inGoalSprites = m_IngredientGoalSpritesDetails[i].m_sprites;
                break;
            }
        }
        return inGoalSprites;
    }

    /// <summary>
    /// Burst material array for an ingredient set, falling back to entry 0 when no entry matches.
    /// </summary>
    private Material[] getIngredientPiecesForIngredientSet(IngredientSet inSet)
    {
        Material[] inGoalSprites = m_IngredientPiecesSpritesDetails[0].m_sprites;
        for (int i = 0 ; i < m_IngredientPiecesSpritesDetails.Length; i++)
        {
            if(m_IngredientPiecesSpritesDetails[i].ingredientSet == inSet)
            {
                inGoalSprites = m_IngredientPiecesSpritesDetails[i].m_sprites;
                break;
            }
        }
        return inGoalSprites;
    }

    /// <summary>
    /// Material for sub-type subType, read at index subType - 1 from the set's array. An
    /// out-of-range index is caught and logged as a warning, and the method returns null.
    /// </summary>
    public Material getIngredientPiecesSprites(int subType, IngredientSet inset)
    {
        Material piecesBurstSprite = null;
        Material[] inGoalSprites = getIngredientPiecesForIngredientSet(inset);
        try
        {
            piecesBurstSprite = inGoalSprites[subType - 1];
        }
        catch
        {
            RYUtilities.LogWarning(" OUT OF RANGE ");
        }
        return piecesBurstSprite;
    }

    public Sprite getIngredientBoosterPiecesSprites(int subType, IngredientSet inset)
    {
        return m_hatStars;
    }

    /// <summary>
    /// Goal icon lookup. It starts from the recipe sprite and replaces it only on a successful
    /// lookup, so recipe goals and failed lookups both show m_RecipeSprite. The set's goal sprite
    /// array is fetched before the goal type is checked, so m_IngredientGoalSpritesDetails must be
    /// non-empty for every goal type.
    /// </summary>
    public Sprite getGoalSprites(GoalType type , int subType , IngredientSet inset)
    {
        Sprite goalSprite =  m_RecipeSprite;
        Sprite [] goalSprites= getGoalSpriteForIngredientSet(inset);
        if(type == GoalType.eRecipe)
        {
        }
        else if(type == GoalType.eIngredient)
        {
            // Ingredient goals split three ways. The five collectable items take their sprite from
            // mItemsInfo, and eItem chooses by GetGingyType. Every other ingredient reads index
            // subType - 1 of the set's array, and any exception there keeps the recipe sprite.
            IngredientsType inType = (IngredientsType)subType;
            List<IngredientsType> snapItems = new List<IngredientsType>(){
                                                                            IngredientsType.eHumptyDumpty,
                                                                            IngredientsType.eGummyBear, 
                                                                            IngredientsType.eFrenchFries,
                                                                            IngredientsType.eDonut,
                                                                            IngredientsType.eConeGirl
                                                                        };

            if(snapItems.Contains(inType))
            {
                for (int i = 0; i < mItemsInfo.Length; i++)
                {
                    if(mItemsInfo[i].m_type == inType)
                    {
                        goalSprite = mItemsInfo[i].m_sprite;
                        break;
                    }
                }
            }
            else if(inType == IngredientsType.eItem)
            {
                // GetGingyType values 0 and 1 both give m_AndroidChefSprite; every other value
                // gives m_GingyChefSprite. getItemSpineFromResourceLoad splits on the same values.
                int val = RYGridConfigManger.Instance().GetGingyType();
                if(val == 0)
                {
                    goalSprite = m_AndroidChefSprite;
                }
                else if(val == 1)
                {
                    goalSprite = m_AndroidChefSprite;
                }
                else
                {
                    goalSprite = m_GingyChefSprite;
                }
            }
            else
            {
                try
                {
                    goalSprite = goalSprites[subType - 1];
                }
                catch
                {

                }

            }

            
        }
        else if(type == GoalType.eBlockers)
        {
            try
            {
                
                // There is no break, so the last entry with a matching blocker type is the one
                // returned.
                for (int i = 0; i < m_blockerGoalSprites.Length;i++)
                {
                    if(subType == (int)m_blockerGoalSprites[i].m_blockerType)
                    {
                        goalSprite = m_blockerGoalSprites[i].m_blockerSprite;
                    }
                }
            }
            catch
            {
            }
        }
        else if (type == GoalType.eCollectible)
        {
            try
            {
                // subType is cast to the collectible enum. Any exception from the lookup is
                // swallowed and keeps the recipe sprite.
                goalSprite = getSpriteForCollectible((Collectibles)subType);
            }
            catch
            {
            }
        }
        else if(type == GoalType.eHiddenObject)
        {
            try
            {
                goalSprite = getHiddenObjectSprite((HiddenObjectVariations)subType);
            }
            catch
            {
            }
        }
        return goalSprite;
    }

    /// <summary>
    /// Hands out an available blast piece from the game scene's grid manager. It only works while
    /// that scene manager and its grid are set up.
    /// </summary>
    public RYFireBlast getBlastTrail()
    {
        return RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBlastPiece();
    }


    /// <summary>
    /// Prefab cloned by getRayEffect. Each call adds a new object to the scene, and that object
    /// belongs to the caller.
    /// </summary>
    [SerializeField]RYRayEffect m_RayEffect;
    public RYRayEffect getRayEffect()
    {
        RYRayEffect rayRef = Instantiate(m_RayEffect);
        return rayRef;
    }

    /// <summary>
    /// Maps a Spine animation name back to a CellAnimations value by substring. The loop suffixes
    /// are tested before the shorter words they contain. So "red_selected_loop" gives ePressedLoop
    /// rather than ePressed, and "red_sliced_loop" gives eChopLoop rather than eChop. A name
    /// matching none of the words gives eIdle.
    /// </summary>
    public CellAnimations getAnimationByName(string animName)
    {
        CellAnimations retAnim = CellAnimations.eIdle;
        if (animName.Contains("selected_loop"))
        {
            retAnim = CellAnimations.ePressedLoop;
        }
        else if (animName.Contains("sliced_loop"))
        {
            retAnim = CellAnimations.eChopLoop;
        }
        else if (animName.Contains("selected"))
        {
            retAnim = CellAnimations.ePressed;
        }
        else if (animName.Contains("sliced"))
        {
            retAnim = CellAnimations.eChop;
        }
        else if (animName.Contains("bounce"))
        {
            retAnim = CellAnimations.eBounce;
        }
        else if (animName.Contains("transparent"))
        {
            retAnim = CellAnimations.eInActive;
        }
        else if (animName.Contains("idle"))
        {
            retAnim = CellAnimations.eIdle;
        }

      
        return retAnim;
    }

    /// <summary>
    /// Collectible sprite for the current level. The grid colour is looked up from the player's
    /// current level on every call: yellow grids get the dark variant, all others the light one.
    /// Returns null when no entry matches.
    /// </summary>
    public Sprite getSpriteForCollectible(Collectibles colId)
    {
        Sprite spriteToSend = null;
        GridColor inColor = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        for (int i = 0; i < Collectibles.Length; i++) 
        {
            if (Collectibles[i].m_collectibleId == colId)
            {
                spriteToSend = Collectibles[i].m_spriteLight;
                if (inColor == GridColor.eNormalYellow)
                {
                    spriteToSend = Collectibles[i].m_spriteDark;
                }
                break;
            } 
        }
        return spriteToSend;
    }

    /// <summary>
    /// Returns the first reward entry matching the type, or null.
    /// </summary>
    public Sprite getSpriteForReward(RewardTypes colId)
    {
        Sprite spriteToSend = null;
        for (int i = 0; i < mRewards.Length; i++)
        {
            if (mRewards[i].m_item == colId)
            {
                spriteToSend = mRewards[i].m_itemSprite;
                break;
            }
        }
        return spriteToSend;
    }

    /// <summary>
    /// Side blocker animation name for a strength. Only idle and chop have names. The format pads a
    /// single zero, so strength 2 gives "sb_lvl_02_idle" and strength 12 gives "sb_lvl_012_idle".
    /// Any other animation formats the empty string and returns it.
    /// </summary>
    public string getStickAnimationName(SideBlockers id,CellAnimations anim,int strength)
    {
        string animName = string.Empty;
        switch (anim)
        {

            case CellAnimations.eIdle:
                animName = "sb_lvl_0{0}_idle";
                break;
            case CellAnimations.eChop:
                animName = "sb_lvl_0{0}_break";
                break;
        }
        animName = string.Format(animName, strength);
        return animName;
    }

    // Spine Assets ref
    [SerializeField]
    private SkeletonDataAsset m_BoxSpineAsset;
    /// <summary>
    /// Basket skeleton, taken from the inspector or loaded from Resources on demand.
    /// clearGridSpines nulls the field, so after a clear it is reloaded from Resources even if the
    /// inspector supplied it.
    /// </summary>
    public SkeletonDataAsset getBoxSpineData()
    {
        if(m_BoxSpineAsset == null)
        {
            string boxPath = "GridItems/baskets_SkeletonData";
            m_BoxSpineAsset = Resources.Load(boxPath) as SkeletonDataAsset;
        }
        return m_BoxSpineAsset;
    }

    /// <summary>
    /// Plain getters for inspector-assigned UI skeletons. Nothing here loads or caches them, so
    /// each returns null if left unassigned.
    /// </summary>
    [SerializeField]private SkeletonDataAsset m_uiSocialGiftSpineAsset;
    public SkeletonDataAsset GetUISocialGiftSpineData()
    {
        return m_uiSocialGiftSpineAsset;
    }
    [SerializeField] private SkeletonDataAsset m_uiSocialLoginSpineAsset;
    public SkeletonDataAsset GetUISocialLoginSpineData()
    {
        return m_uiSocialLoginSpineAsset;
    }

    [SerializeField] private SkeletonDataAsset m_uiSpecialOfferBOBSpineAsset;
    public SkeletonDataAsset GetUISpecialOfferBOBSpineData()
    {
        return m_uiSpecialOfferBOBSpineAsset;
    }
    [SerializeField] private SkeletonDataAsset m_uiSpecialOfferMelonSpineAsset;
    public SkeletonDataAsset GetUISpecialOfferMelonSpineData()
    {
        return m_uiSpecialOfferMelonSpineAsset;
    }

    [SerializeField] private SkeletonDataAsset m_UIBobSpineAsset;
    public SkeletonDataAsset getUIBobSpineData()
    {
        return m_UIBobSpineAsset;
    }

    /// <summary>
    /// Star ingredient skeleton, returned by getSkeletonDataForCellFromResource for eStar.
    /// clearGridSpines does not touch it.
    /// </summary>
    [SerializeField]
    private SkeletonDataAsset mStarSpine;
    #region Spine Stuffs
    /// <summary>
    /// Hidden object sprites. getHiddenObjectSprite loads each from Resources when it is null, and
    /// clearGridSpines nulls both so they are reloaded afterwards.
    /// </summary>
    [SerializeField]
    private Sprite mMarshamallowSpite;
    [SerializeField]
    private Sprite mCandySpite;

    /// <summary>
    /// Thin wrappers over the lazily cached loaders further down. Each returns the same cached
    /// asset until clearGridSpines runs.
    /// </summary>
    public SkeletonDataAsset getStickSkeletonData()
    {
        return getStickSkeletonDataFromResource();
    }

    public SkeletonDataAsset getNapkinSkeletonData()
    {
        return getNapkinSkeletonDataFromResource();
    }

    public SkeletonDataAsset GetTableClothSkeletonData()
    {
        return GetTableClothSkeletonDataFromResource();
    }

    public SkeletonDataAsset getPortalSkeletonData()
    {
        return getPortalSkeletonDataFromResource();
    }
    


    #region Box Release

    /// <summary>
    /// Skin name for a chef box: "basket_" plus a two-digit tier, so the rare box gives
    /// "basket_02". An unlisted box type returns "basket_" with no number.
    /// </summary>
    public string GetBoxSkinName(ChefBoxes boxType)
    {
        string skinName = "basket_";
        switch (boxType)
        {
            case ChefBoxes.eCommonChefBox:
                skinName = skinName + "01";
                break;
            case ChefBoxes.eRareChefBox:
                skinName = skinName + "02";
                break;
            case ChefBoxes.eExquisiteChefBox:
                skinName = skinName + "03";
                break;

        }

        return skinName;
    }
    #endregion

    /// <summary>
    /// Builds an ingredient animation name from the cell's index, booster flags and range, without
    /// looking at CELL_TYPE. Candy-type ingredients always get "candy_frame". Otherwise the
    /// ingredient prefix gets a suffix that depends on the animation. When a cell carries several
    /// booster flags, the else-if chains pick the first flag in their own order, and that order
    /// differs between animations. Example: a non-candy cell of value 3 with the horizontal flag
    /// bouncing gives "green_hb_bounce".
    /// </summary>
    public string getExplicityIngredientAnimationNames(RYCell cell,CellAnimations cellAnim)
    {
        // All three range locals hold CELL_BOOSTER_RANGE. They differ only in which booster suffix
        // each one fills.
        int goalBoostRange = cell.CELL_BOOSTER_RANGE;
        string animName = string.Empty;
        if (RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cell.CELL_INDEX))
            {
                animName = "candy_frame";
            }
            else            
            {
                int tempRange = cell.CELL_BOOSTER_RANGE;
                int candyBurstRange = cell.CELL_BOOSTER_RANGE;
                animName = m_IngridientTypeName[(int)cell.CELL_INDEX];
                // An empty prefix (index 0) leaves the name empty whatever the animation.
                if (animName != string.Empty)
                {
                    switch (cellAnim)
                    {
                        case CellAnimations.ePain:
                            animName += "sad";
                            break;
                        case CellAnimations.eHorizontalBoosterAffected:
                            animName += "indicator";
                            break;
                        // Three-moves and multiple-converter names embed the range. With range 2,
                        // a value-3 cell gives "green_m2_bounce" for three moves and "green_mul2"
                        // for the multiple converter.
                        case CellAnimations.eBounce:
                            if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                            {
                                animName += "hb_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                            {
                                animName += "vb_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                            {
                                animName += "cb_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                            {
                                animName += string.Format("m{0}_bounce", tempRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                            {
                                animName += string.Format("ex{0}", candyBurstRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                            {
                                animName += "bb_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                            {
                                animName += "cross_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                            {
                                animName += "diagonal_bounce";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                            {
                                animName += string.Format("mul{0}", goalBoostRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                            {
                                animName += "hat";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                            {
                                animName += "elf_bag";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                            {
                                animName += "pest";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                            {
                                animName += "rt_idle";
                            }
                            else
                            {
                                animName += "bounce";
                            }
                            break;
                        case CellAnimations.eChop:
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName = string.Format("rt_idle");
                        }

                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                            {
                                animName += "hb_selected";
                            }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName +=  "cross_selected" ;
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName +=  "diagonal_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                            {
                            animName +=  string.Format("mul{0}_selected", goalBoostRange);
                            }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                            {
                                animName += "bb_selected";
                            }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                            if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                            {
                                animName += "cb_selected";
                            }
                            else
                            {
                                animName +=  "sliced";
                            }
                            break;
                        // A cell with no booster flag idles as a static "frame", unless its index
                        // is one of the player's item-type ingredients, which get "idle".
                        // getIngridientAnimationNames uses "idle" instead.
                        case CellAnimations.eIdle:
                            if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                            {
                                animName += "hb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                            {
                                animName +=  "vb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                            {
                                animName += "cb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                            {
                                animName += string.Format("m{0}", tempRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                            {
                                animName += string.Format("ex{0}", candyBurstRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                            {
                                animName += "bb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                            {
                                animName += "cross";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                            {
                                animName += "diagonal";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                            {
                                animName += string.Format("mul{0}", goalBoostRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                            {
                                animName += "pest";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                            {
                                animName += "hat";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                            {
                                animName += "elf_bag";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                            {
                                animName += "rt_idle";
                            }
                            else if(RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cell.CELL_INDEX))
                            {
                                animName += "idle";
                            }
                            else
                            {
                                animName +=  "frame";
                            }
                            break;
                        // Booster pieces here end in an underscore so the shared "selected"
                        // appended after the chain completes them. Horizontal gives
                        // "red_hb_selected", and no booster gives "red_selected".
                        case CellAnimations.ePressed:
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_", tempRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}_", candyBurstRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_", goalBoostRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_";
                        }
                        animName += "selected";
                        break;
                        // A pressed cell with no matching booster flag loops as prefix plus
                        // "selected_loop", e.g. "red_selected_loop".
                        case CellAnimations.ePressedLoop:
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            // The extra-match branches assign rather than append, so the
                            // ingredient prefix is dropped: range 3 gives "ex3_selected".
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_selected", goalBoostRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else
                        {
                            animName += "selected_loop";
                        }
                            break;
                        // Chop loop ends in "sliced_loop" when no booster flag matches, e.g.
                        // "red_sliced_loop", which getAnimationByName maps back to eChopLoop.
                        case CellAnimations.eChopLoop:
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_selected";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_selected", goalBoostRange);
                        }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                            {
                                animName += "rt_idle";
                            }
                            else
                            {
                                animName += "sliced_loop";
                            }
                            break;
                        // A cell with no booster flags ends in "transparent", e.g.
                        // "red_transparent", which getAnimationByName maps back to eInActive.
                        case CellAnimations.eInActive:
                            if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                            {
                                animName += "hb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                            {
                                animName += "vb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                            {
                                animName += string.Format("m{0}", tempRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                            {
                                animName += "pest";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                            {
                                animName += "hat";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                            {
                                animName += "elf_bag";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                            {
                                animName += string.Format("ex{0}", candyBurstRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                            {
                                animName += "cb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                            {
                                animName += "bb";
                            }
                            
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}", goalBoostRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                            {
                                animName += "rt_idle";
                            }
                            else
                            {
                                animName += "transparent";
                            }
                            break;
                        // eNone gives the booster piece name, or prefix plus "frame" for a cell
                        // with no booster flags.
                        case CellAnimations.eNone:
                            if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                            {
                                animName += "hb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                            {
                                animName += "vb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                            {
                                animName += "cb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                            {
                                animName += string.Format("m{0}", tempRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                            {
                                animName += string.Format("ex{0}", candyBurstRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0) 
                            {
                            animName += "pest";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                            {
                                animName += "hat";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eElfBooster) != 0)
                            {
                                animName += "elf_bag";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                            {
                                animName += "bb";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                            {
                                animName += "cross";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                            {
                                animName += "diagonal";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                            {
                                animName += string.Format("mul{0}", goalBoostRange);
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                            {
                                animName += "rt_idle";
                            }
                            else
                            {
                                animName +=  "frame";
                            }
                            break;
                        // Any other animation returns an empty name.
                        default:
                            animName = string.Empty;
                            break;
                    }
                }
            }
        return animName;
    }

    /// <summary>
    /// Booster preview animation name for an ingredient type. The range comes from inRange when it
    /// is given. Otherwise it is the chef's booster range at the chef's current upgrade and evolve
    /// levels, converted with Convert.ToInt16. Example: a chef whose data gives range 3, the
    /// three-moves booster and ingredient value 2 yield "pink_m3".
    /// </summary>
    public string getIngredientBoosterAnimationNames(int chefID,IngredientsType inType, IngredientBoosters inBooster, 
                                                     int inRange = -1)
    {
        string animName = string.Empty;

        // The chef's upgrade and evolve levels are read from user config even when inRange is
        // supplied.
        int upgradeLevel  = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefID);
        int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefID);
        int boosRange = inRange != -1 ? inRange
                        : Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefID, ChefParam.eBoosterRange, upgradeLevel, evolveLevel));
            
        animName = m_IngridientTypeName[(int)inType];
        // An empty prefix (type value 0) returns an empty string. An unlisted booster appends
        // "idle".
        if (animName != string.Empty)
        {
            
                switch (inBooster)
                {
                    case IngredientBoosters.eHorizontalBooster:
                        animName += "hb";
                        break;
                    case IngredientBoosters.eVerticalBooster:
                        animName += "vb";
                        break;
                    case IngredientBoosters.eBomberBooster:
                        animName += "bb";
                        break;
                    case IngredientBoosters.eConverterBooster:
                        animName += "cb";
                        break;
                    case IngredientBoosters.e3MovesBooster:
                        animName += string.Format("m{0}", boosRange);
                        break;
                    case IngredientBoosters.eExtraMatchBooster:
                        animName += string.Format("ex{0}", boosRange);
                        break;
                    case IngredientBoosters.ePestBuster:
                        animName += string.Format("pest", boosRange);
                        break;
                    case IngredientBoosters.eMagicalHatBooster:
                        animName += "hat";
                        break;
                    case IngredientBoosters.eElfBooster:
                        animName += "elf_bag";
                        break;
                    case IngredientBoosters.eCrossBlaster:
                        animName += "cross";
                        break;
                    case IngredientBoosters.eDiagonalBooster:
                        animName += "diagonal";
                        break;
                    case IngredientBoosters.eMultipleIngredientConverter:
                        animName += string.Format("mul{0}", boosRange);
                        break;
                    // The rotator shares the extra-match pattern, "ex" plus the range. This
                    // matches getBoosterSkeletonDataFromResource, which loads the extra-match
                    // skeleton for both.
                    case IngredientBoosters.eIngredientRotator:
                        animName += string.Format("ex{0}", boosRange);
                        break;
                    default:
                        animName += "idle";
                        break;
                }

        }
        return animName;
    }

    /// <summary>
    /// Static frame name for a blocker at a strength. Most blockers use "b_lvl_{n}_idle", but the
    /// breakable blocker pads a zero: strength 2 gives "b_lvl_02_idle" against "b_lvl_2_idle" for
    /// the others. Names without a placeholder, such as the pumpkin and bunny names, pass through
    /// string.Format unchanged. Normal and moving counter blockers, charcoal, rainbow cake, essence
    /// bottle, jam jar stack, grocery bag and unlisted blockers return an empty string.
    /// </summary>
    public string getBlockerFrameNameForPopper(IngredientBlockers type,int strength)
    {
        string animName = string.Empty;
        switch(type)
        {
            case IngredientBlockers.eBreakableBlocker:
                animName = "b_lvl_0{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eWaterSink4:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;            
            case IngredientBlockers.eGarabage:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eRedPot:
            case IngredientBlockers.ePinkPot:
            case IngredientBlockers.eGreenPot:
            case IngredientBlockers.eYellowPot:
            case IngredientBlockers.eBrownPot:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eWoodenCrate:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eCrabCrate:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.ePlant:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eBreadToaster:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.ePopCornMachine:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eChocolateMonster:
                animName = "choco_eater_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.ePumpkin:
                animName = "pumpkin_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eJumpingBunny:
                animName = "idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eCandyBasket:
                // Switches to the second basket look once the player has collected chocolate, as
                // the basket branch of getIngridientAnimationNames does.
                animName = "basket_idle";
                if (RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED)
                {
                    animName = "basket_idle2";
                }
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eStationaryChickenEgg:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eMussels:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eGarden:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eDesert:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eGrinder:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eBread:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.ePopCorn:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eNormalCounterBlocker:
                break;
            case IngredientBlockers.eMovingCounterBlocker:
                break;
            case IngredientBlockers.eCharcoal:
                break;
            case IngredientBlockers.eBlueberry:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eJumpingChocolateMonster:
                animName = "choco_eater_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eWobblyJelly:
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eRainbowCake:
                break;
            case IngredientBlockers.eEssenceBottle:
                break;
            case IngredientBlockers.eJamJarStack:
                break;
            case IngredientBlockers.eGroceryBag:
                break;
            case IngredientBlockers.eHoneyJar:
        
                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            case IngredientBlockers.eHoney:
  
            // Honey always uses the level 4 frame. The format has no placeholder, so strength has
            // no effect.
            animName = "b_lvl_4_idle";
            animName = string.Format(animName, strength);
            break;

            case IngredientBlockers.eIceCube:

                animName = "b_lvl_{0}_idle";
                animName = string.Format(animName, strength);
                break;
            default:
                animName = string.Empty;
                break;
        }
        return animName;
    }

    /// <summary>
    /// Static frame name for the five basic ingredient types: the type's prefix plus "frame". Every
    /// other type gives an empty string.
    /// </summary>
    public string getIngridientFrameNameForPopper(IngredientsType type)
    {
        string animName = string.Empty;
        switch (type)
        {
            case IngredientsType.eFruits:
                animName = m_IngridientTypeName[(int)type];
                animName += "frame";
                break;
            case IngredientsType.eVeggies:
                animName = m_IngridientTypeName[(int)type];
                animName += "frame";
                break;
            case IngredientsType.eMilkProducts:
                animName = m_IngridientTypeName[(int)type];
                animName += "frame";
                break;
            case IngredientsType.eSpices:
                animName = m_IngridientTypeName[(int)type];
                animName += "frame";
                break;
            case IngredientsType.eMeat:
                animName = m_IngridientTypeName[(int)type];
                animName += "frame";
                break;
            default:
                animName = string.Empty;
                break;
        }
        return animName;
    }

    /// <summary>
    /// Main animation name builder for a cell, dispatching on CELL_TYPE. Normal and star cells get
    /// the prefix plus a suffix chosen by booster flags and animation. Blocker-like cell types
    /// build names from format strings and the blocker strength, while candies and glaze use fixed
    /// names. A cell type or animation with no case returns an empty string. withlidForHoney only
    /// affects honey jar cells.
    /// </summary>
    public string getIngridientAnimationNames(RYCell cell,CellAnimations cellAnim, bool withlidForHoney = false)
    {
        string animName = string.Empty;
        int cellBooster = cell.CELL_BOOSTER;
        CellTypes cType = cell.CELL_TYPE;
        bool isColorTypeBlocker = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER);
        int tempRange = cell.CELL_BOOSTER_RANGE;
        int candyBurstRange = cell.CELL_BOOSTER_RANGE;
        int goalBoostRange = cell.CELL_BOOSTER_RANGE;
        if (cType == CellTypes.eNormal || cType == CellTypes.eStar)
        {
            // Index values past the prefix table become "exception_" instead of throwing, unlike
            // the other builders, which index the table directly.
            if((int)cell.CELL_INDEX >= m_IngridientTypeName.Length)
            {
                animName = "exception_";
            }
            else
            {
                animName = m_IngridientTypeName[(int)cell.CELL_INDEX];
            }
            
            if (animName != string.Empty)
            {
                switch (cellAnim)
                {
                    case CellAnimations.eHorizontalBoosterAffected:
                        animName += "indicator";
                        break;
                    case CellAnimations.ePain:
                        animName += "sad";
                        break;
                    case CellAnimations.eBounce:
                        if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                        {
                            animName += string.Format("m{0}", tempRange);
                        }
                        if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_bounce", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_bounce";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_selected", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else if (cType == CellTypes.eStar)
                        {
                            animName += "bounce" ;
                        }
                        else
                        {
                            animName +=  "bounce";
                        }
                        break;
                    case CellAnimations.eChop:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}_selected", tempRange);
                    }
                    if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                    {
                        animName += string.Format("mul{0}_selected", goalBoostRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                    else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                    else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                        animName += "rt_sliced";
                        }
                        else if (cType == CellTypes.eStar)
                        {
                            animName += "frame";
                        }
                        else
                        {
                            animName += "sliced";
                        }
                        break;
                    case CellAnimations.eIdle:
                    // A rainbow cell with the three-moves flag idles as "rainbow_m" plus the
                    // range, e.g. "rainbow_m2". Other cells go through the general chain, and a
                    // cell with no flag idles as prefix plus "idle".
                    if((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}",tempRange);
                    }
                    else if((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else
                        {
                            animName +=  "idle";
                        }
                        break;
                    case CellAnimations.ePressed:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}_", tempRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}_", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_", goalBoostRange);
                        }
                        else if (cell.CELL_INDEX == IngredientsType.eStar || cell.CELL_INDEX == IngredientsType.eBroomStick)
                        {
                            animName +=  "frame";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else
                        {
                            animName += "selected";
                        }
                        break;
                    case CellAnimations.ePressedLoop:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}_selected", tempRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            // Like the other extra-match branches, this one assigns rather than
                            // appends, dropping the prefix: range 2 gives "ex2_selected".
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_selected", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            animName += "rt_idle";
                        }
                        else
                        {
                            animName +=  "selected_loop";
                        }
                            break;
                    // A cell with no booster flags loops as prefix plus "sliced_loop"; star cells
                    // show "frame" instead.
                    case CellAnimations.eChopLoop:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}_selected", tempRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_selected", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName = string.Format("ex{0}_selected", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross_selected";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal_selected";
                        }
                        else if((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}_selected", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                        animName += "rt_sliced_loop";
                        }
                        else if (cType == CellTypes.eStar)
                        {
                            animName += "frame";
                        }
                        else
                        {
                            animName += "sliced_loop";
                        }
                        break;
                    // A cell with no booster flags fades as prefix plus "transparent". Pest, hat
                    // and elf cells use their "_idle" pieces instead of a plain piece.
                    case CellAnimations.eInActive:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}", tempRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}_", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest_idle";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat_idle";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag_idle";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0) 
                        {
                            animName += "rt_idle";
                        }
                        else
                        {
                            animName += "transparent";
                        }
                        break;
                    // A cell with no booster flags shows prefix plus "frame".
                    case CellAnimations.eNone:
                    if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow)
                    {
                        animName += string.Format("m{0}_", tempRange);
                    }
                    else if ((cellBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            animName += "hb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            animName += "vb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            animName += "cb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            animName += "bb";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            animName += string.Format("m{0}_", tempRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            animName += string.Format("ex{0}_", candyBurstRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            animName += "pest";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            animName += "hat";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eElfBooster) != 0)
                        {
                            animName += "elf_bag";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            animName += "cross";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            animName += "diagonal";
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            animName += string.Format("mul{0}", goalBoostRange);
                        }
                        else if ((cellBooster & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                        animName +=  "rt_idle";
                        }
                        else
                        {
                            animName += "frame";
                        }
                        break;
                    // Any other animation for a normal or star cell returns an empty name.
                    default:
                        animName = string.Empty;
                        break;
                }
            }
        }
        else if(cType == CellTypes.eCrabCrate)
        {
            // Crab crate cells use "b_lvl_{n}_..." names unless the blocker is the crab crate
            // itself. The crab crate's own names have no placeholder, so strength does not appear
            // in them. Example: a crab crate blocker idles as "crab_box_idle", while another
            // blocker at strength 2 gives "b_lvl_2_idle". The indicator is always
            // "crab_box_indicator".
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            string cellIndicatorString =  "crab_box_indicator";
            
            if (cell.CELL_BLOCKER == IngredientBlockers.eCrabCrate)
            {
                cellIdleString = "crab_box_idle";
                cellBreakString = "crab_box_break";
            }

            int idleStrength = cell.BLOCKER_STRENGTH;

            if(cell.CELL_BLOCKER == IngredientBlockers.eCrabCrate)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }

            switch(cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eInActive:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break; 
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    animName = cellIndicatorString;
                    break;
            }
        }
        else if (cType == CellTypes.eCrab)
        {
            // Crab cells use fixed names, so the strength passed to string.Format has no
            // placeholder to fill. Bounce and inactive reuse the idle name.
            string cellIdleString = "crab_idle" ;
            string cellBreakString = "crab_bounce" ;
            string cellIndicatorString = "crab_indicator" ;
            int idleStrength = cell.BLOCKER_STRENGTH;
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eInActive:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    animName = cellIndicatorString;
                    break;
            }
        }
        else if(cType == CellTypes.eCrate)
        {
            // Crate cells put the strength in the level number. Wooden crates cap strength at 3,
            // so strength 5 gives "b_lvl_3_idle" and "b_lvl_3_break"; other blockers use the
            // strength as it is. The indicator name also carries the strength.
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            string cellIndicatorString = "b_lvl_{0}_indicator";
            if (cell.CELL_BLOCKER == IngredientBlockers.eWoodenCrate)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            int idleStrength = cell.BLOCKER_STRENGTH;
            if(cell.CELL_BLOCKER == IngredientBlockers.eWoodenCrate)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eInActive:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    animName = string.Format(cellIndicatorString, idleStrength);
                    break;
            }
        }
        else if(cType == CellTypes.eBreakableBlocker)
        {
            // Breakable cells choose a family of names by blocker, and each family takes the
            // strength. The else-if order matters: the colour-specific test from the player runs
            // after the sink and earlier checks, so those blockers keep their own names.
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            string cellEatString = "eating_{0}";
            string cellGrowingString = "grow";
            string cellPainString = "pain_{0}";
            if (cell.CELL_BLOCKER == IngredientBlockers.eBreakableBlocker)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill)
            {
                cellIdleString = "idle_{0}";
                cellBreakString = "clean_{0}";
            }            
            else if (cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                cellIdleString = "idle_{0}";
                cellBreakString = "clean_{0}";
            }
            else if(cell.CELL_BLOCKER == IngredientBlockers.eFungus)
            {
                cellIdleString = "idle_{0}";
                cellBreakString = "die_{0}";
                cellGrowingString = "appear_{0}";
            }
            else if(cell.CELL_BLOCKER == IngredientBlockers.eColorEater || cell.CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater)
            {
                // Colour eaters have eating, idle, hit and pain names, all numbered by strength.
                cellEatString = "eating_{0}";
                cellIdleString = "idle_{0}";
                cellBreakString = "hit_{0}";
                cellPainString = "pain_{0}";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eGarabage)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }

            else if (cell.CELL_BLOCKER == IngredientBlockers.eWaterSink4)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if(isColorTypeBlocker)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eStationaryChickenEgg)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eGarden)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eDesert)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eBread)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.ePopCorn)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }

            else if (cell.CELL_BLOCKER == IngredientBlockers.eGrinder)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eMussels)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }

            else if (cell.CELL_BLOCKER == IngredientBlockers.eHoney)
            {

                cellIdleString = "idle_0";
                cellBreakString = "spill_1";
            }

            else if (cell.CELL_BLOCKER == IngredientBlockers.eIceCube)
            {
                cellIdleString = "b_lvl_{0}_idle";
                cellBreakString = "b_lvl_{0}_break";
            }

            // Oil spill, fungus and charcoal are capped at 3, so strength 5 gives "idle_3".
            int idleStrength = cell.BLOCKER_STRENGTH;
            if((cell.CELL_BLOCKER == IngredientBlockers.eOilSpill ||
                cell.CELL_BLOCKER == IngredientBlockers.eFungus ||
                cell.CELL_BLOCKER == IngredientBlockers.eCharcoal))
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }

            // Honey cells name only idle and chop, using the fixed "idle_0" and "spill_1". Other
            // animations leave the name empty.
            if(cell.CELL_BLOCKER == IngredientBlockers.eHoney)
            {
                switch(cellAnim)
                {
                    case CellAnimations.eIdle:
                        animName = cellIdleString;
                        break;
                    case CellAnimations.eChop:
                        animName = cellBreakString;
                        break;
                }
            }
            else
            {
                switch (cellAnim)
                {
                    case CellAnimations.eIdle:
                        animName = string.Format(cellIdleString, idleStrength);
                        break;
                    case CellAnimations.eBounce:
                        animName = string.Format(cellIdleString, idleStrength);
                        break;
                    case CellAnimations.eChop:
                        animName = string.Format(cellBreakString, idleStrength);
                        break;
                    case CellAnimations.eEat:
                        animName = string.Format(cellEatString, idleStrength);
                        break;
                    // Pain names use strength plus one: strength 2 gives "pain_3".
                    case CellAnimations.ePain:
                        animName = string.Format(cellPainString, idleStrength + 1);
                        break;
                    // ePressed plays the growing name: "appear_{n}" for fungus, and the constant
                    // "grow" for the other blockers.
                    case CellAnimations.ePressed:
                        animName = string.Format(cellGrowingString, idleStrength);
                        break;
                }
            }
        }
        else if(cType == CellTypes.eBasket)
        {
            // Basket cells play the selected name for chop and pressed, and the idle name for the
            // rest. Once the player has collected chocolate, both names switch to their "2"
            // variants.
            string cellIdleString = "basket_idle";
            string cellBreakString = "basket_selected";
            if (cell.CELL_BLOCKER == IngredientBlockers.eCandyBasket)
            {
                cellIdleString = "basket_idle";
                cellBreakString = "basket_selected";
            }

            if(RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED)
            {
                cellIdleString = "basket_idle2";
                cellBreakString = "basket_selected2";
            }

            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = cellIdleString;
                    break;
                case CellAnimations.eBounce:
                    animName = cellIdleString;
                    break;
                case CellAnimations.eChop:
                    animName = cellBreakString;
                    break;
                case CellAnimations.eEat:
                    animName = cellIdleString;
                    break;
                case CellAnimations.ePain:
                    animName = cellIdleString;
                    break;
                case CellAnimations.ePressed:
                    animName = cellBreakString;
                    break;
            }
        }
        else if(cType == CellTypes.eChocolateMonster)
        {
            string cellIdleString = "choco_eater_{0}_idle";
            string cellBreakString = "choco_eater_{0}_break";
            string cellEatString = "choco_eater_{0}_eat";
            string cellGrowString = "choco_eater_{0}_grow";
            string cellActiveString = "choco_eater_{0}_active";
            // The monster's stage is the amount of chocolate it has eaten plus one, so after
            // eating 2 it shows "choco_eater_3_idle".
            int idleStrength = cell.MONSTER_DATA.m_totalChocolateAteSoFar + 1;

            if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill ||
                cell.CELL_BLOCKER == IngredientBlockers.eFungus ||
                cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }

            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eInActive:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eEat:
                    animName = string.Format(cellEatString, idleStrength);
                    break;
                case CellAnimations.eGrow:
                    animName = string.Format(cellGrowString, idleStrength);
                    break;
                case CellAnimations.eMonsterActive:
                    animName = string.Format(cellActiveString, idleStrength);
                    break;
                case CellAnimations.ePain:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePressed:
                    animName =  string.Format(cellIdleString, idleStrength);
                    break;
            }
        }
        else if(cType == CellTypes.ePlant)
        {
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            // Bread toasters whose PLANT_DATA count of tomatoes to spawn is 1 or 2 use "b1_" or
            // "b2_" names. A count of 2 at strength 3 chopping gives "b2_lvl_3_break". Other plant
            // cells use "b_lvl_{n}" names.
            if (cell.CELL_BLOCKER == IngredientBlockers.eBreadToaster
            && cell.PLANT_DATA.m_totalTomatoToSpawn == 1)
            {
                cellIdleString = "b1_lvl_{0}_idle";
                cellBreakString = "b1_lvl_{0}_break";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eBreadToaster
            && cell.PLANT_DATA.m_totalTomatoToSpawn == 2)
            {
                cellIdleString = "b2_lvl_{0}_idle";
                cellBreakString = "b2_lvl_{0}_break";
            }

            int idleStrength = cell.BLOCKER_STRENGTH;

            if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill ||
                cell.CELL_BLOCKER == IngredientBlockers.eFungus ||
                cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eEat:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePain:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePressed:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
            }
        }
        else if (cType == CellTypes.ePumkin)
        {
            // Pumpkin names have no placeholder. Pain plays the grow animation and chop plays the
            // dissolve.
            string cellIdleString = "pumpkin_idle";
            string cellBreakString = "pumpkin_dissolve";
            string cellGrowString = "pumpkin_grow";
            int idleStrength = cell.BLOCKER_STRENGTH;
            if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill ||
                cell.CELL_BLOCKER == IngredientBlockers.eFungus ||
                cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eEat:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePain:
                    animName = string.Format(cellGrowString, idleStrength);
                    break;
                case CellAnimations.ePressed:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
            }
        }
        else if(cType == CellTypes.eItem)
        {
            animName = m_IngridientTypeName[(int)cell.CELL_INDEX];
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    // Random.Range(0, 3) returns 0, 1 or 2, so each idle request picks one of
                    // three idle variants at random.
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 0:
                            animName += "idle_1";
                            break;
                        case 1:
                            animName += "idle_2";
                            break;
                        case 2:
                            animName += "pointing";
                            break;                       
                    }
                    break;
                case CellAnimations.eBounce:
                    animName += "bounce";
                    break;
                case CellAnimations.ePressed:
                    animName += "selected";
                    break;
                default:
                    animName += "idle";
                    break;
            }
        }
        else if(cType == CellTypes.eGlaze)
        {
            // Glaze cells pick the suffix "cs", "cm" or "cn" by counter blocker kind. The names
            // have no placeholder, so strength does not change them.
            string cellActiveString = "selected_cs";
            string cellIdleString = "idle_cs";
            string cellPressedString = "selected_cs";
            string cellBounceString = "bounce_cn";

            if (cell.CELL_BLOCKER == IngredientBlockers.eStagnantCounterBlocker)
            {
                cellActiveString = "selected_cs";
                cellIdleString = "idle_cs";
                cellPressedString = "selected_cs";
                cellBounceString = "bounce_cs";
            }
            else if(cell.CELL_BLOCKER == IngredientBlockers.eMovingCounterBlocker)
            {
                cellActiveString = "selected_cm";
                cellIdleString = "idle_cm";
                cellPressedString = "selected_cm";
                cellBounceString = "bounce_cm";
            }
            else if(cell.CELL_BLOCKER == IngredientBlockers.eNormalCounterBlocker )
            {
                cellActiveString = "selected_cn";
                cellIdleString = "idle_cn";
                cellPressedString = "selected_cn";
                cellBounceString = "bounce_cn";
            }

            else if(cell.CELL_BLOCKER == IngredientBlockers.eColorStagnantCounterBlocker )
            {
                cellActiveString = "selected_cs";
                cellIdleString = "idle_cs";
                cellPressedString = "selected_cs";
                cellBounceString = "bounce_cs";
            }

            else if(cell.CELL_BLOCKER == IngredientBlockers.eColorMovingCounterBlocker )
            {
                cellActiveString = "selected_cm";
                cellIdleString = "idle_cm";
                cellPressedString = "selected_cm";
                cellBounceString = "bounce_cm";
            }

            else if(cell.CELL_BLOCKER == IngredientBlockers.eColorNormalCounterBlocker )
            {
                cellActiveString = "selected_cn";
                cellIdleString = "idle_cn";
                cellPressedString = "selected_cn";
                cellBounceString = "bounce_cn";
            }
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, cell.BLOCKER_STRENGTH);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellBounceString,  cell.BLOCKER_STRENGTH);
                    break;
                case CellAnimations.eChop:
                    animName =  string.Format(cellPressedString, cell.BLOCKER_STRENGTH);
                    break;
                case CellAnimations.eChopLoop:
                    animName =  string.Format(cellPressedString, cell.BLOCKER_STRENGTH);
                    break;
                case CellAnimations.ePressed:
                    animName =  string.Format(cellActiveString, cell.BLOCKER_STRENGTH);
                    break;
            }
        }
        else if(cType == CellTypes.eCandies)
        {
            // Candy cells use one fixed name per supported animation. eBoosterAffectedCellBlast
            // plays the indicator name.
            string candyIdleString = "candy_idle";
            string candyBounceString = "candy_bounce";
            string candyChopString = "candy_sliced";
            string candyChopLoopString = "candy_sliced_loop";
            string candyPressedString = "candy_selected";
            string candyPressedLoopString = "candy_selected_loop";
            string candyFrameString = "candy_frame";
            string candyIndicatorString = "candy_indicator";
            string transparent = "candy_transparent";
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = candyIdleString;
                    break;
                case CellAnimations.eBounce:
                    animName = candyBounceString;
                    break;
                case CellAnimations.eChop:
                    animName = candyChopString;
                    break;
                case CellAnimations.eChopLoop:
                    animName = candyChopLoopString;
                    break;
                case CellAnimations.ePressed:
                    animName = candyPressedString;
                    break;
                case CellAnimations.ePressedLoop:
                    animName = candyPressedLoopString;
                    break;
                case CellAnimations.eNone:
                    animName = candyFrameString;
                    break;
                case CellAnimations.eBoosterAffectedCellBlast:
                    animName = candyIndicatorString;
                    break;
                case CellAnimations.eInActive:
                    animName = transparent;
                    break;
            }
        }
        else if(cType == CellTypes.eJar)    
        {
            // Jar cells name only idle and chop, with the strength as the level number; other
            // animations return an empty name.
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            int idleStrength = cell.BLOCKER_STRENGTH;
            switch(cellAnim)   
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
            }
        
        }
        else if (cType == CellTypes.eHoneyJar)
        {
            // Honey jar names depend on withlidForHoney. With the lid, strength 2 idles as
            // "idle_lid_2"; without it, as "idle_2". Only idle and chop are named.
            string cellIdleString = string.Empty;
            string cellBreakString = string.Empty;

            if (withlidForHoney)
            {
                cellIdleString = "idle_lid_{0}";
                cellBreakString = "idle_lid_{0}_break";
            }
            else
            {
                cellIdleString = "idle_{0}";
                cellBreakString = "Idle_{0}_break";
            }
            int idleStrength = cell.BLOCKER_STRENGTH;
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
            }
        }
        else if (cType == CellTypes.eJumpingMonster)
        {
            // Jumping monsters always use stage 1 names, e.g. "choco_eater_1_eat".
            string cellIdleString = "choco_eater_{0}_idle";
            string cellBreakString = "choco_eater_{0}_break";
            string cellEatString = "choco_eater_{0}_eat";
            string cellGrowString = "choco_eater_{0}_grow";
            string cellActiveString = "choco_eater_{0}_active";
            int idleStrength = 1;
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eInActive:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eEat:
                    animName = string.Format(cellEatString, idleStrength);
                    break;
                case CellAnimations.eGrow:
                    animName = string.Format(cellGrowString, idleStrength);
                    break;
                case CellAnimations.eMonsterActive:
                    animName = string.Format(cellActiveString, idleStrength);
                    break;
                case CellAnimations.ePain:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePressed:
                    animName =  string.Format(cellIdleString, idleStrength);
                    break;
            }
        }
        else if(cell.CELL_BLOCKER == IngredientBlockers.eWobblyJelly)
        {
            // Reached by any cell type without a branch above whose blocker is the wobbly jelly.
            // Strength is capped at 3, so strength 4 shows "b_lvl_3_idle".
            string cellIdleString = "b_lvl_{0}_idle";
            string cellBreakString = "b_lvl_{0}_break";
            int idleStrength = cell.BLOCKER_STRENGTH <= 3 ? cell.BLOCKER_STRENGTH : 3;
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                    case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;

            }
        }
        else if(cType == CellTypes.eJumpingBunny)
        {
            // Bunny names have no placeholder. Pain plays "jump" and chop plays "jumping_in".
            string cellIdleString = "idle"; //idle
            string cellBreakString = "jumping_in"; //jumping_in
            string cellPainString = "jump";
            int idleStrength = cell.BLOCKER_STRENGTH;

            if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill ||
                cell.CELL_BLOCKER == IngredientBlockers.eFungus ||
                cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                idleStrength = (idleStrength <= 3) ? idleStrength : 3;
            }

            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eBounce:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.eChop:
                    animName = string.Format(cellBreakString, idleStrength);
                    break;
                case CellAnimations.eEat:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
                case CellAnimations.ePain:
                    animName = string.Format(cellPainString, idleStrength);
                    break;
                case CellAnimations.ePressed:
                    animName = string.Format(cellIdleString, idleStrength);
                    break;
            }
        }
        return animName;
    }

    /// <summary>
    /// Side blocker skin per grid theme: grass gives "level_04", desert "level_03", and normal or
    /// any other theme "level_01".
    /// </summary>
    public string getSideBlockerSkinForTheme(GridTheme theme)
    {
        string str = "level_01";
        switch (theme)
        {
            case GridTheme.eGrass:
                str = "level_04";
                break;
            case GridTheme.eDesert:
                str = "level_03";
                break;
            case GridTheme.eNormal:
                str = "level_01";
                break;
            default:
                break;

        }
        return str;
    }

    /// <summary>
    /// Only oil spill and charcoal have blocker animation names here. Strength fills the
    /// placeholder, so destroying at strength 2 gives "clean_2", while drop stays "flying". Every
    /// other blocker returns an empty string.
    /// </summary>
    public string getBlockerAnimationNames(RYCell cell, BlockerAnimations blckAnim)
    {
        string animNames = string.Empty;
        if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill || cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
        {
            switch (blckAnim)
            {
                case BlockerAnimations.eDrop:
                    animNames = "flying";
                    break;
                case BlockerAnimations.eDestroy:
                    animNames = "clean_{0}";
                    break;
                case BlockerAnimations.eIdle:
                    animNames = "idle_{0}";
                    break;
                case BlockerAnimations.eSpawn:
                    animNames = "spill_{0}";
                    break;
                default:
                    animNames = string.Empty;
                    break;
            }
            animNames = string.Format(animNames, cell.BLOCKER_STRENGTH);
        }
        return animNames;
    }

    /// <summary>
    /// Skins for cell indices 0 to 5. getSkinName maps anything outside that range to "default".
    /// </summary>
    private string[] m_IngridientSkinNames = new string[] {"default","red_sb","pink_mt","green_bc","yellow_cz","brown_cl"};

    /// <summary>
    /// Example: a cell index of 3 gives "green_bc", and 9 gives "default".
    /// </summary>
    public string getSkinName(RYCell cell)
    {
        int cellIndex = (int)cell.CELL_INDEX;
        if (cellIndex < 0 || cellIndex >= m_IngridientSkinNames.Length)
            return "default";
        return m_IngridientSkinNames[cellIndex];
    }

    /// <summary>
    /// Both overloads share the per-set cache. The flying asset is loaded together with the main
    /// one, so whichever is asked for first loads both.
    /// </summary>
    public SkeletonDataAsset getSkeletonDataForFlying(IngredientsType index, IngredientSet inSet)
    {
        return getSkeletonDataForCellFromResource(index, inSet, false);
    }

    public SkeletonDataAsset getSkeletonDataForCell(IngredientsType index, IngredientSet inSet)
    {
        return getSkeletonDataForCellFromResource(index, inSet, true);
    }

    public SkeletonDataAsset getBlockerSkeletonData(IngredientBlockers blocker)
    {
        return getBlockerSkeletonDataFromResource(blocker);
    }

    /// <summary>
    /// Chooses the hidden object sprite from the level goals. Only the first hidden object goal is
    /// inspected, and the candy sprite is used unless that goal's variation is something else. With
    /// no hidden object goal at all, the candy sprite is returned.
    /// </summary>
    public Sprite getHiddenObjectSprite()
    {
        bool isCandy = true;

        for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
        {
            GoalDetail detail = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
            if (detail.GOAL_TYPE == GoalType.eHiddenObject)
            {
                HiddenObjectVariations hid = (HiddenObjectVariations)detail.SubType;
                if (hid != HiddenObjectVariations.eCandy)
                {
                    isCandy = false;
                }
                break;
            }
        }

        if (isCandy)
        {
            // Each sprite is loaded from Resources the first time it is needed and cached until
            // clearGridSpines nulls it.
            if (mCandySpite == null)
            {
                mCandySpite = Resources.Load<Sprite>("GridItems/candy_butterscotch");
            }
            return mCandySpite;
        }
        else
        {
            if (mMarshamallowSpite == null)
            {
                mMarshamallowSpite = Resources.Load<Sprite>("GridItems/marshmellow");
            }
            return mMarshamallowSpite;
        }
    }

    
    public SkeletonDataAsset getIceSkeletonData()
    {
        bool isCandy = true;

        for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
        {
            GoalDetail detail = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
            if (detail.GOAL_TYPE == GoalType.eHiddenObject)
            {
                HiddenObjectVariations hid = (HiddenObjectVariations)detail.SubType;
                if (hid != HiddenObjectVariations.eCandy)
                {
                    isCandy = false;
                }
                break;
            }
        }

        // The ice skeleton is loaded from Resources on the first call and cached until
        // clearGridSpines.
        if (m_IceSkeletonResourceLoad == null)
        {
            string iceObjPath = "GridItems/item/ice_SkeletonData";
            m_IceSkeletonResourceLoad = Resources.Load(iceObjPath) as SkeletonDataAsset;
        }
        return m_IceSkeletonResourceLoad;
    }

    /// <summary>
    /// Returns the first platform whose ingredient type matches, or null.
    /// </summary>
    public Sprite GetBaseForIngredient(IngredientsType inType)
    {
        Sprite platform = null;
        for (int i = 0; i < mPlatforms.Length; i++)
        {
            if(mPlatforms[i].mIngredientType == inType)
            {
                platform = mPlatforms[i].mChefPlatform;
                break;
            }
        }
        return platform;
    }




    #endregion

    #region Run TIme Load Spine Assets And Store
    // Load assets and Store in memory during the runtime

    [SerializeField]
    public Sprite[] mHorizontalBoosterIndiviualSprite;
    /// <summary>
    /// Per-ingredient diagonal booster sprites, indexed by type value minus one in
    /// getDiagonalBoosterIndiviualSprites.
    /// </summary>
    public Sprite[] mDiagonalBoosterIndiviualSprite;

    /// <summary>
    /// Runtime cache with one entry per ingredient set, holding that set's main and flying
    /// skeletons. It is null until the first ingredient lookup and is reset by clearGridSpines.
    /// </summary>
    private List<IngredientSetResourceLoad> m_IngredientSetResourceLoad;
    /// <summary>
    /// Runtime cache of blocker skeletons, one entry per blocker type, filled by
    /// getBlockerSkeletonDataFromResource and reset by clearGridSpines.
    /// </summary>
    private List<BlockerContents> m_BlockersResourceLoad;
    private SkeletonDataAsset m_BoosterSkeletonResourceLoad;
    /// <summary>
    /// Cached grid item skeletons. Each is loaded from a fixed Resources path on first request and
    /// nulled by clearGridSpines.
    /// </summary>
    private SkeletonDataAsset m_TrackSkeletonResourceLoad;
    private SkeletonDataAsset m_BroomStickSkeletonResourceLoad;
    private SkeletonDataAsset m_IceSkeletonResourceLoad;
    private SkeletonDataAsset m_CandiesSkeletonResourceLoad;
    private SkeletonDataAsset mItemSpineResourceLoad;
    private SkeletonDataAsset mStickSpineResourceLoad;
    private SkeletonDataAsset mNapkinSpineResourceLoad;
    private SkeletonDataAsset mPortalSpineResourceLoad;
    private SkeletonDataAsset mHumpyDumpySpineResourceLoad;
    private SkeletonDataAsset mGummyBearSpineResourceLoad;
    private SkeletonDataAsset mFrenchFriesSpineResourceLoad;
    private SkeletonDataAsset mDoNutSpineResourceLoad;
    private SkeletonDataAsset mConeGirlSpineResourceLoad;
    private SkeletonDataAsset mTableClothSpinrResourceLoad;
    private SkeletonDataAsset mBunnyAssetBundleLoad;

    /// <summary>
    /// The five item ingredients that have skeleton files of their own instead of using the
    /// ingredient set skeleton.
    /// </summary>
    private List<IngredientsType> mItemsTypes = new List<IngredientsType>(){IngredientsType.eHumptyDumpty,
                                                                    IngredientsType.eGummyBear, 
                                                                    IngredientsType.eFrenchFries,
                                                                    IngredientsType.eDonut,
                                                                    IngredientsType.eConeGirl};



    /// <summary>
    /// Resolves the skeleton for an ingredient in precedence order: the five items, star, broom
    /// stick, eItem, candy-type ingredients, and finally the ingredient set skeleton. isMain
    /// selects the set's grid asset or its flying asset.
    /// </summary>
    private SkeletonDataAsset getSkeletonDataForCellFromResource(IngredientsType index, IngredientSet inSet, bool isMain)
    {

        // Exception code common for meat and veggies
        if(index != IngredientsType.eMeat && inSet == IngredientSet.eMeat)         
        {
            // Only the meat ingredient uses the meat set. Any other ingredient in a meat level is
            // drawn from the vegetable set.
            inSet = IngredientSet.eVegetable;
        }
        SkeletonDataAsset inAsset = null;
        // Get Snap ASsets
        bool isSnapItems = false;
        int count = mItemsTypes.Count;
        for (int i = 0; i < count; i++)
        {
            if(index == mItemsTypes[i])
            {
                isSnapItems = true;
                break;
            }
        }

        bool isCandyBurstBooster = false;
        isCandyBurstBooster = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(index);

        if(isSnapItems)
        {
            inAsset = getNewItemsSpineFromResourceLoad(index);
        }

        else if(index == IngredientsType.eStar)
        {
            inAsset = mStarSpine;
        }

        else if(index == IngredientsType.eBroomStick)
        {
            inAsset = getBroomStickSkeletonDataFromResource();
        }

        else if(index == IngredientsType.eItem)
        {
            inAsset = getItemSpineFromResourceLoad();
        }

        else if (isCandyBurstBooster)
        {
            inAsset = getCandiesDataFromResource();
        }
        else
        {

        bool isInset = false;
        // Cache lookup by set. An entry found with a null asset is still returned, so a failed
        // load is not retried until clearGridSpines.
        if (m_IngredientSetResourceLoad != null && m_IngredientSetResourceLoad.Count > 0)
        {
            for (int i = 0 ; i < m_IngredientSetResourceLoad.Count; i++ )
            {
                if(inSet == m_IngredientSetResourceLoad[i].m_set)
                {
                    isInset = true;
                    if (isMain)
                    {
                        inAsset = m_IngredientSetResourceLoad[i].m_Mainasset;
                    }
                    else
                    {
                        inAsset = m_IngredientSetResourceLoad[i].m_Flyingasset;
                    }
                    break;
                }
            }
        }

        if(!isInset)
        {
            if(m_IngredientSetResourceLoad == null)
            {
                m_IngredientSetResourceLoad = new List<IngredientSetResourceLoad>();
            }



            // On a miss, both the main and flying skeletons are loaded and cached together, so the
            // other variant is ready for the next call.
            string ingredientPath = getResourcePathForIngredientSet(inSet, true);
            SkeletonDataAsset mainIngredientSpineAsset = Resources.Load(ingredientPath) as SkeletonDataAsset;

            string ingredientFlyingPath = getResourcePathForIngredientSet(inSet, false);
            SkeletonDataAsset flyingIngredientSpineAsset = Resources.Load(ingredientFlyingPath) as SkeletonDataAsset;

            IngredientSetResourceLoad setLoad = new IngredientSetResourceLoad(inSet,mainIngredientSpineAsset,flyingIngredientSpineAsset);
            m_IngredientSetResourceLoad.Add(setLoad);


            if (isMain)
            {
                inAsset = m_IngredientSetResourceLoad[m_IngredientSetResourceLoad.Count -1].m_Mainasset;
            }
            else
            {
                inAsset = m_IngredientSetResourceLoad[m_IngredientSetResourceLoad.Count - 1].m_Flyingasset;
            }
        }
        }
        return inAsset;
    }

    /// <summary>
    /// The index is the type value minus one. An out-of-range index is caught and element 0
    /// returned instead; with an empty array that fallback throws too.
    /// </summary>
    public Sprite getHorizontalBoosterIndiviualSprites(IngredientsType type)
    {
        int spriteIndex = ((int)type) - 1;
        try
        {
            return mHorizontalBoosterIndiviualSprite[spriteIndex];
        }
        catch
        {
            return mHorizontalBoosterIndiviualSprite[0];
        }

    }

    /// <summary>
    /// Same rule as the horizontal version, applied to the diagonal sprites.
    /// </summary>
    public Sprite getDiagonalBoosterIndiviualSprites(IngredientsType type)
    {
        int spriteIndex = ((int)type) - 1;
        try
        {
            return mDiagonalBoosterIndiviualSprite[spriteIndex];
        }
        catch
        {
            return mDiagonalBoosterIndiviualSprite[0];
        }
    }

    /// <summary>
    /// Cached blocker skeleton lookup. On a miss, the bundle manager decides whether the blocker
    /// comes from an asset bundle or from Resources. The result is cached even when it is null, so
    /// the same blocker is not fetched again until clearGridSpines.
    /// </summary>
    private SkeletonDataAsset getBlockerSkeletonDataFromResource(IngredientBlockers blocker)
    {
        SkeletonDataAsset inAsset = null;

        bool isInBlockerSet = false;
        if (m_BlockersResourceLoad != null && m_BlockersResourceLoad.Count > 0)
        {
            for (int i = 0; i < m_BlockersResourceLoad.Count; i++)
            {
                if (m_BlockersResourceLoad[i].m_blockerType == blocker)
                {
                    isInBlockerSet = true;
                    inAsset = m_BlockersResourceLoad[i].m_skeletonData;
                    break;
                }
            }
        }
        if (!isInBlockerSet)
        {
            if (m_BlockersResourceLoad == null)
            {
                m_BlockersResourceLoad = new List<BlockerContents>();
            }
            bool isFromBundle = RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blocker);
            if (!isFromBundle)
            {
                string blockerResource = getResourcePathForBlocker(blocker);
                SkeletonDataAsset blockerSkeletonAsset = Resources.Load(blockerResource) as SkeletonDataAsset;
                BlockerContents contents = new BlockerContents(blocker, blockerSkeletonAsset);
                m_BlockersResourceLoad.Add(contents);
            }
            else
            {
                SkeletonDataAsset bundleAsset = GetBlockerSpineAssetFromAssetBundle(blocker);
                BlockerContents contents = new BlockerContents(blocker, bundleAsset);
                m_BlockersResourceLoad.Add(contents);
            }
            inAsset = m_BlockersResourceLoad[m_BlockersResourceLoad.Count - 1].m_skeletonData;
        }
        return inAsset;

    }
    
    /// <summary>
    /// Pair of booster type and skeleton. It is serialized for the inspector and also created at
    /// runtime by getBoosterSkeletonDataFromResource.
    /// </summary>
    [Serializable]
    public class BoosterSkeletonData
    {
        public IngredientBoosters m_ingredientBooster;
        public SkeletonDataAsset m_skeletonData;
        public BoosterSkeletonData(IngredientBoosters boost , SkeletonDataAsset data)
        {
            m_ingredientBooster = boost;
            m_skeletonData = data;
        }
    }
    /// <summary>
    /// Cached booster skeleton lookup. Extra match and rotator load the extra-match skeleton; every
    /// other booster loads the shared booster skeleton. A null list is created and filled with the
    /// first booster asked for. Otherwise the list is searched, and a miss loads and appends. Both
    /// branches repeat the same path choice, so a change to it has to be made in both.
    /// </summary>
    public SkeletonDataAsset getBoosterSkeletonDataFromResource(IngredientBoosters booster)
    {
        SkeletonDataAsset inAsset = null;
        if (mBoosterSkeletonData == null)
        {
            mBoosterSkeletonData = new List<BoosterSkeletonData>();

            string boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
            switch (booster)
            {
                case IngredientBoosters.eHorizontalBooster:
                case IngredientBoosters.eVerticalBooster:
                case IngredientBoosters.eConverterBooster:
                case IngredientBoosters.e3MovesBooster:
                case IngredientBoosters.eBomberBooster:
                case IngredientBoosters.eCrossBlaster:
                case IngredientBoosters.eMultipleIngredientConverter:
                case IngredientBoosters.ePestBuster:
                case IngredientBoosters.eDiagonalBooster:
                case IngredientBoosters.eMagicalHatBooster:
                case IngredientBoosters.eElfBooster:
                {
                    boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
                }
                break;
                case IngredientBoosters.eExtraMatchBooster:
                {
                    boosterResourcePath = "Ingredients/Boosters/extramatch_booster_SkeletonData";
                }
                break;
                case IngredientBoosters.eIngredientRotator:
                {
                    boosterResourcePath = "Ingredients/Boosters/extramatch_booster_SkeletonData";
                }
                break;
                default:
                {
                    boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
                }
                break;
            }
            SkeletonDataAsset boosterSpineAsset = Resources.Load(boosterResourcePath) as SkeletonDataAsset;
            mBoosterSkeletonData.Add(new BoosterSkeletonData(booster, boosterSpineAsset));
            inAsset = boosterSpineAsset;
        }
        else
        {
            for (int i = 0; i < mBoosterSkeletonData.Count; i++)
            {
                if (mBoosterSkeletonData[i].m_ingredientBooster == booster)
                {
                    inAsset = mBoosterSkeletonData[i].m_skeletonData;
                    break;
                }
            }

            if (inAsset == null)
            {
                string boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
                switch (booster)
                {
                    case IngredientBoosters.eHorizontalBooster:
                    case IngredientBoosters.eVerticalBooster:
                    case IngredientBoosters.eConverterBooster:
                    case IngredientBoosters.e3MovesBooster:
                    case IngredientBoosters.eBomberBooster:
                    case IngredientBoosters.eCrossBlaster:
                    case IngredientBoosters.eMultipleIngredientConverter:
                    case IngredientBoosters.ePestBuster:
                    case IngredientBoosters.eDiagonalBooster:
                    case IngredientBoosters.eMagicalHatBooster:
                    case IngredientBoosters.eElfBooster:
                    {
                        boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
                    }
                    break;
                    case IngredientBoosters.eExtraMatchBooster:
                    {
                        boosterResourcePath = "Ingredients/Boosters/extramatch_booster_SkeletonData";
                    }
                    break;
                    case IngredientBoosters.eIngredientRotator:
                    {
                        boosterResourcePath = "Ingredients/Boosters/extramatch_booster_SkeletonData";
                    }
                    break;
                    default:
                    {
                        boosterResourcePath = "Ingredients/Boosters/booster_SkeletonData";
                    }
                    break;
                }
                SkeletonDataAsset boosterSpineAsset = Resources.Load(boosterResourcePath) as SkeletonDataAsset;
                mBoosterSkeletonData.Add(new BoosterSkeletonData(booster, boosterSpineAsset));
                inAsset = boosterSpineAsset;
            }
        }

        return inAsset;
    }

    /// <summary>
    /// Track skeleton, loaded from Resources once and reused until clearGridSpines. The loaders
    /// below follow the same pattern, each with its own path and field.
    /// </summary>
    public SkeletonDataAsset getTrackSkeletonDataFromResource()
    {
        if (m_TrackSkeletonResourceLoad == null)
        {
            string trackResourcePath = "GridItems/track_SkeletonData";
            SkeletonDataAsset trackSpineAsset = Resources.Load(trackResourcePath) as SkeletonDataAsset;
            m_TrackSkeletonResourceLoad = trackSpineAsset;
        }
        return m_TrackSkeletonResourceLoad;
    }

    public SkeletonDataAsset getBroomStickSkeletonDataFromResource()
    {
        if (m_BroomStickSkeletonResourceLoad == null)
        {
            string trackResourcePath = "GridItems/BroomStick/broom_SkeletonData";
            SkeletonDataAsset trackSpineAsset = Resources.Load(trackResourcePath) as SkeletonDataAsset;
            m_BroomStickSkeletonResourceLoad = trackSpineAsset;
        }
        return m_BroomStickSkeletonResourceLoad;
    }

    public SkeletonDataAsset getCandiesDataFromResource()
    {
        if (m_CandiesSkeletonResourceLoad == null)
        {
            string trackResourcePath = "GridItems/candies/cake_SkeletonData";
            SkeletonDataAsset trackSpineAsset = Resources.Load(trackResourcePath) as SkeletonDataAsset;
            m_CandiesSkeletonResourceLoad = trackSpineAsset;
        }
        return m_CandiesSkeletonResourceLoad;
    }

    public SkeletonDataAsset getNapkinSkeletonDataFromResource()
    {
        if (mNapkinSpineResourceLoad == null)
        {
            string stickResourcePath = "GridItems/cookie/cookie_SkeletonData";
            SkeletonDataAsset stickSpineAsset = Resources.Load(stickResourcePath) as SkeletonDataAsset;
            mNapkinSpineResourceLoad = stickSpineAsset;
        }
        return mNapkinSpineResourceLoad;
    }
    public SkeletonDataAsset GetTableClothSkeletonDataFromResource()
    {
        if (mTableClothSpinrResourceLoad == null)
        {
            string stickResourcePath = "GridItems/tableCloth/table_cloth_SkeletonData";
            SkeletonDataAsset stickSpineAsset = Resources.Load(stickResourcePath) as SkeletonDataAsset;
            mTableClothSpinrResourceLoad = stickSpineAsset;
        }
        return mTableClothSpinrResourceLoad;
    }

    public SkeletonDataAsset getPortalSkeletonDataFromResource()
    {
        if (mPortalSpineResourceLoad == null)
        {
            string stickResourcePath = "GridItems/portal_SkeletonData";
            SkeletonDataAsset stickSpineAsset = Resources.Load(stickResourcePath) as SkeletonDataAsset;
            mPortalSpineResourceLoad = stickSpineAsset;
        }
        return mPortalSpineResourceLoad;
    }

    public SkeletonDataAsset getStickSkeletonDataFromResource()
    {
        if (mStickSpineResourceLoad == null)
        {
            string stickResourcePath = "GridItems/side_blocker_SkeletonData";
            SkeletonDataAsset stickSpineAsset = Resources.Load(stickResourcePath) as SkeletonDataAsset;
            mStickSpineResourceLoad = stickSpineAsset;
        }
        return mStickSpineResourceLoad;
    }

    /// <summary>
    /// Item skeleton per ingredient. Each of the five items has its own cached field, and the bunny
    /// comes from the jumping bunny cutscene bundle. Any other type falls back to
    /// getItemSpineFromResourceLoad.
    /// </summary>
    public SkeletonDataAsset getNewItemsSpineFromResourceLoad(IngredientsType type)
    {
        if (type == IngredientsType.eHumptyDumpty)
        {
            if (mHumpyDumpySpineResourceLoad == null)
            {
                string jackResourcePath = "GridItems/item/humpty_SkeletonData";
                SkeletonDataAsset jackSpineAsset = Resources.Load(jackResourcePath) as SkeletonDataAsset;
                mHumpyDumpySpineResourceLoad = jackSpineAsset;
            }
            return mHumpyDumpySpineResourceLoad;
        }
        else if (type == IngredientsType.eGummyBear)
        {
            if (mGummyBearSpineResourceLoad == null)
            {
                string arlaResourcePath = "GridItems/item/gummy_bear_SkeletonData";
                SkeletonDataAsset arlaSpineAsset = Resources.Load(arlaResourcePath) as SkeletonDataAsset;
                mGummyBearSpineResourceLoad = arlaSpineAsset;
            }
            return mGummyBearSpineResourceLoad;
        }

        else if (type == IngredientsType.eFrenchFries)
        {
            if (mFrenchFriesSpineResourceLoad == null)
            {
                string materialResourcePath = "GridItems/item/french_fries_SkeletonData";
                SkeletonDataAsset materialSpineAsset = Resources.Load(materialResourcePath) as SkeletonDataAsset;
                mFrenchFriesSpineResourceLoad = materialSpineAsset;
            }
            return mFrenchFriesSpineResourceLoad;
        }
        else if (type == IngredientsType.eDonut)
        {
            if (mDoNutSpineResourceLoad == null)
            {
                string resourcePath = "GridItems/item/doughnut_SkeletonData";
                SkeletonDataAsset spineAsset = Resources.Load(resourcePath) as SkeletonDataAsset;
                mDoNutSpineResourceLoad = spineAsset;
            }
            return mDoNutSpineResourceLoad;
        }
        else if (type == IngredientsType.eConeGirl)
        {
            if (mConeGirlSpineResourceLoad == null)
            {
                string resourcePath = "GridItems/item/icecream_SkeletonData";
                SkeletonDataAsset spineAsset = Resources.Load(resourcePath) as SkeletonDataAsset;
                mConeGirlSpineResourceLoad = spineAsset;
            }
            return mConeGirlSpineResourceLoad;
        }
        else if(type == IngredientsType.eBunny)
        {
            if (mBunnyAssetBundleLoad == null)
            {
                string bunnyPath = "bob_bunny_cut_scene_SkeletonData.asset";
                mBunnyAssetBundleLoad = RYAssetBundleManager.SharedInstance().
                    getAssetFromAssetBundle(RemyAssetBundleType.eJumpingBunnyCutscene, bunnyPath) as SkeletonDataAsset;
            }
            return mBunnyAssetBundleLoad;
        }
        return getItemSpineFromResourceLoad();
    }

    /// <summary>
    /// The eItem skeleton variant follows GetGingyType, with 0 and 1 sharing one file. All branches
    /// fill the same field, so whichever variant is loaded first is reused, and the type is not
    /// rechecked until clearGridSpines clears it.
    /// </summary>
    public SkeletonDataAsset getItemSpineFromResourceLoad()
    {
        int val = RYGridConfigManger.Instance().GetGingyType();        
        if(val == 0)
        {
            if (mItemSpineResourceLoad == null)
            {
                string jackResourcePath = "GridItems/item/android_man_SkeletonData";
                SkeletonDataAsset jackSpineAsset = Resources.Load(jackResourcePath) as SkeletonDataAsset;
                mItemSpineResourceLoad = jackSpineAsset;
            }
        }
        else  if (val == 1)
        {
            if (mItemSpineResourceLoad == null)
            {
                string jackResourcePath = "GridItems/item/android_man_SkeletonData";
                SkeletonDataAsset jackSpineAsset = Resources.Load(jackResourcePath) as SkeletonDataAsset;
                mItemSpineResourceLoad = jackSpineAsset;
            }
        }
        else
        {
            if (mItemSpineResourceLoad == null)
            {
                string jackResourcePath = "GridItems/item/GingiMan_SkeletonData";
                SkeletonDataAsset jackSpineAsset = Resources.Load(jackResourcePath) as SkeletonDataAsset;
                mItemSpineResourceLoad = jackSpineAsset;
            }
        }

        return mItemSpineResourceLoad;
    }

    /// <summary>
    /// Resources path of the main or flying skeleton for three ingredient sets. Other sets give an
    /// empty path.
    /// </summary>
    private string getResourcePathForIngredientSet(IngredientSet inSet, bool isMain)
    {
        string resourcePath = string.Empty;
        switch (inSet)
        {
            case IngredientSet.eFruits:
                {
                    if (isMain)
                    {
                        resourcePath = "Ingredients/Fruits/fruity_SkeletonData";
                    }
                    else
                    {
                        resourcePath = "Ingredients/Fruits/fruity_flying_SkeletonData";
                    }
                }
                break;
            case IngredientSet.eMeat:
                {
                    if (isMain)
                    {
                        resourcePath = "Ingredients/Meat/meaty_SkeletonData";
                    }
                    else
                    {
                        resourcePath = "Ingredients/Meat/meaty_flying_SkeletonData";
                    }
                }
                break;
     
            case IngredientSet.eVegetable:
                {
                    if (isMain)
                    {
                        resourcePath = "Ingredients/Vegetables/ingredients_SkeletonData";
                    }
                    else
                    {
                        resourcePath = "Ingredients/Vegetables/ingredients_flying_SkeletonData";
                    }
                }
                break;
            default:
                break;
        }
        return resourcePath;
    }

    /// <summary>
    /// Bare skeleton names, without a folder, used for asset bundle lookups. Several blockers share
    /// a skeleton: all five pots, the two crates, the counter blocker kinds, rainbow cake with
    /// essence bottle, both jam jar kinds, and honey with honey jar. This table and
    /// getResourcePathForBlocker are separate and differ in places, for example mussels map to
    /// different files, so a blocker's bundle file and Resources file can differ.
    /// </summary>
    private string  getBlockerResourceName(IngredientBlockers block)
    {
        string resourceBlock = string.Empty;
        switch (block)
        {
            case IngredientBlockers.eBreakableBlocker:
                resourceBlock = "sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eOilSpill:
                resourceBlock = "oilspill_SkeletonData";
                break;
            case IngredientBlockers.eCharcoal:
                resourceBlock = "charcoal_SkeletonData";
                break;
            case IngredientBlockers.eFungus:
                resourceBlock = "fungus_SkeletonData";
                break;
            case IngredientBlockers.eSelfSameColorEater:
                resourceBlock = "eater_rat_SkeletonData";
                break;
            case IngredientBlockers.eColorEater:
                resourceBlock = "eater_rat_SkeletonData";
                break;
            case IngredientBlockers.eStagnantCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eGarabage:
                resourceBlock = "garbage_blocker_SkeletonData";
                break;
            case IngredientBlockers.eWaterSink4:
                resourceBlock = "sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eRedPot:
            case IngredientBlockers.ePinkPot:
            case IngredientBlockers.eGreenPot:
            case IngredientBlockers.eYellowPot:
            case IngredientBlockers.eBrownPot:
                resourceBlock = "spider_SkeletonData";
                break;
            case IngredientBlockers.eWoodenCrate:
                resourceBlock = "crab_SkeletonData";
                break;
            case IngredientBlockers.eCrabCrate:
                resourceBlock = "crab_SkeletonData";
                break;
            case IngredientBlockers.ePlant:
                resourceBlock = "red_plant_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBreadToaster:
                resourceBlock = "toaster_SkeletonData";
                break;
            case IngredientBlockers.ePopCornMachine:
                resourceBlock = "popcorn_machine_SkeletonData";
                break;
            case IngredientBlockers.eChocolateMonster:
                resourceBlock = "chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.ePizza:
                resourceBlock = "pizza_SkeletonData";
                break;
            case IngredientBlockers.eRainbowCake:
                resourceBlock = "rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eEssenceBottle:
                resourceBlock = "rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eJamJarStack:
                resourceBlock = "jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eJamJarQueue:
                resourceBlock = "jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eGroceryBag:
                resourceBlock = "grocery_bag_SkeletonData";
                break;
            case IngredientBlockers.ePumpkin:
                resourceBlock = "blocker_pumpkin_SkeletonData";
                break;
            case IngredientBlockers.eCandyBasket:
                resourceBlock = "chocolate_box_SkeletonData";
                break;
            case IngredientBlockers.eStationaryChickenEgg:
                resourceBlock = "chik_SkeletonData";
                break;
            case IngredientBlockers.eGarden:
                resourceBlock = "garden_blocker_SkeletonData";
                break;
            case IngredientBlockers.eDesert:
                resourceBlock = "desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBread:
                resourceBlock = "bread_SkeletonData";
                break;
            case IngredientBlockers.ePopCorn:
                resourceBlock = "popcorn_SkeletonData";
                break;
            case IngredientBlockers.eGrinder:
                resourceBlock = "desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eNormalCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eMovingCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorStagnantCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorNormalCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorMovingCounterBlocker:
                resourceBlock = "counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBlueberry:
                resourceBlock = "blue_berry_SkeletonData";
                break;
            case IngredientBlockers.eJumpingChocolateMonster:
                resourceBlock = "chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.eWobblyJelly:
                resourceBlock = "wobbly_jelly_SkeletonData";
                break;
            case IngredientBlockers.eMussels:
                resourceBlock = "mussels_SkeletonData";
                break;
            case IngredientBlockers.eIcingFlowers:
                resourceBlock = "icy_flower_SkeletonData";
                break;
            case IngredientBlockers.eJumpingBunny:
                resourceBlock = "bunny_SkeletonData";
                break;
            case IngredientBlockers.eHoneyJar:
                resourceBlock = "honey_jar_SkeletonData";
                break;
            case IngredientBlockers.eHoney:
                resourceBlock = "honey_jar_SkeletonData";
                break;
            case IngredientBlockers.eIceCube:
                resourceBlock = "ice-cube_SkeletonData";
                break;
            default:
                break;
        }


        return resourceBlock;
    }
    
    /// <summary>
    /// Resources paths under "Blockers/", used when the bundle manager reports that a blocker is
    /// not bundled. Unlisted blockers give an empty string.
    /// </summary>
    private string getResourcePathForBlocker(IngredientBlockers block)
    {
        string resourceBlock = string.Empty;
        switch (block)
        {
            case IngredientBlockers.eBreakableBlocker:
                resourceBlock = "Blockers/sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eOilSpill:
                resourceBlock = "Blockers/oilspill_SkeletonData";
                break;
            case IngredientBlockers.eCharcoal:
                resourceBlock = "Blockers/charcoal_SkeletonData";
                break;
            case IngredientBlockers.eFungus:
                resourceBlock = "Blockers/fungus_SkeletonData";
                break;
            case IngredientBlockers.eSelfSameColorEater:
                resourceBlock = "Blockers/eater_rat_SkeletonData";
                break;
            case IngredientBlockers.eColorEater:
                resourceBlock = "Blockers/eater_rat_SkeletonData";
                break;
            case IngredientBlockers.eStagnantCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eGarabage:
                resourceBlock = "Blockers/garbage_blocker_SkeletonData";
                break;
            case IngredientBlockers.eWaterSink4:
                resourceBlock = "Blockers/sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eRedPot:
            case IngredientBlockers.ePinkPot:
            case IngredientBlockers.eGreenPot:
            case IngredientBlockers.eYellowPot:
            case IngredientBlockers.eBrownPot:
                resourceBlock = "Blockers/spider_SkeletonData";
                break;
            case IngredientBlockers.eWoodenCrate:
                resourceBlock = "Blockers/crab_SkeletonData";
                break;
            case IngredientBlockers.eCrabCrate:
                resourceBlock = "Blockers/crab_SkeletonData";
                break;
            case IngredientBlockers.ePlant:
                resourceBlock = "Blockers/red_plant_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBreadToaster:
                resourceBlock = "Blockers/toaster_SkeletonData";
                break;
            case IngredientBlockers.ePopCornMachine:
                resourceBlock = "Blockers/popcorn_machine_SkeletonData";
                break;
            case IngredientBlockers.eChocolateMonster:
                resourceBlock = "Blockers/chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.ePizza:
                resourceBlock = "Blockers/pizza_SkeletonData";
                break;
            case IngredientBlockers.eRainbowCake:
                resourceBlock = "Blockers/rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eEssenceBottle:
                resourceBlock = "Blockers/rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eJamJarStack:
                resourceBlock = "Blockers/jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eJamJarQueue:
                resourceBlock = "Blockers/jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eGroceryBag:
                resourceBlock = "Blockers/grocery_bag_SkeletonData";
                break;
            case IngredientBlockers.eCandyBasket:
                resourceBlock = "Blockers/chocolate_box_SkeletonData";
                break;
            case IngredientBlockers.eStationaryChickenEgg:
                resourceBlock = "Blockers/chik_SkeletonData";
                break;
            case IngredientBlockers.eGarden:
                resourceBlock = "Blockers/garden_blocker_SkeletonData";
                break;
            case IngredientBlockers.eDesert:
                resourceBlock = "Blockers/desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBread:
                resourceBlock = "Blockers/bread_SkeletonData";
                break;
            case IngredientBlockers.ePopCorn:
                resourceBlock = "Blockers/popcorn_SkeletonData";
                break;
            case IngredientBlockers.eGrinder:
                resourceBlock = "Blockers/desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eNormalCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eMovingCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorStagnantCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorNormalCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eColorMovingCounterBlocker:
                resourceBlock = "Blockers/counter_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBlueberry:
                resourceBlock = "Blockers/blue_berry_SkeletonData";
                break;
            case IngredientBlockers.eJumpingChocolateMonster:
                resourceBlock = "Blockers/chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.eWobblyJelly:
                resourceBlock = "Blockers/wobbly_jelly_SkeletonData";
                break;
            case IngredientBlockers.eMussels:
                resourceBlock = "Blockers/desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eIcingFlowers:
                resourceBlock = "Blockers/icy_flower_SkeletonData";
                break;
            case IngredientBlockers.eJumpingBunny:
                resourceBlock = "Blockers/bunny_SkeletonData";
                break;
            case IngredientBlockers.eHoneyJar:
                resourceBlock = "Blockers/honey_jar_SkeletonData";
                break;
            case IngredientBlockers.eHoney:
                resourceBlock = "Blockers/honey_jar_SkeletonData";
                break;
            case IngredientBlockers.eIceCube:
                resourceBlock = "Blockers/ice-cube_SkeletonData";
                break;
            default:
                break;
        }


        return resourceBlock;
    }

    /// <summary>
    /// Forgets every cached grid skeleton and sprite, so later calls reload them from Resources.
    /// This includes inspector-assigned fields such as the box skeleton, the hidden object sprites
    /// and the booster list. Resources.UnloadUnusedAssets then frees assets that nothing references
    /// any more. The special event sprites, mStarSpine, the ingredient bottle prefab and the chef
    /// sprite container are not touched here.
    /// </summary>
    public void clearGridSpines()
    {
        m_BlockersResourceLoad = null;
        m_IngredientSetResourceLoad = null;
        m_BoosterSkeletonResourceLoad = null;
        m_TrackSkeletonResourceLoad = null;
        m_BoxSpineAsset = null;
        m_BroomStickSkeletonResourceLoad = null;
        m_IceSkeletonResourceLoad = null;
        mItemSpineResourceLoad = null;
        mStickSpineResourceLoad = null;
        mNapkinSpineResourceLoad = null;
        mHumpyDumpySpineResourceLoad = null;
        mGummyBearSpineResourceLoad = null;
        mFrenchFriesSpineResourceLoad = null;
        mDoNutSpineResourceLoad = null;
        mConeGirlSpineResourceLoad = null;
        mBunnyAssetBundleLoad = null;
        m_CandiesSkeletonResourceLoad = null;
        mBoosterSkeletonData = null;
        mCandySpite = null;
        mMarshamallowSpite = null;
        mTableClothSpinrResourceLoad = null;
        Resources.UnloadUnusedAssets();
    }

    public void unloadUnusedAssetsSmartly()
    {
    }

    /// <summary>
    /// Fills the skeleton caches ahead of play for the current level. It walks the initial cell
    /// layout and fetches each blocker's skeleton, then the horizontal booster skeleton, the
    /// dynamic blockers from the grid config, and the flying ingredient skeleton of the level's
    /// set. Calling GetAnimationStateData on each asset makes Spine prepare the skeleton and
    /// animation state data now rather than at first display.
    /// </summary>
    public void loadsAssetsSmartly()
    {
   
        RYCellDetails[,] inCellDeatils = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        SkeletonDataAsset inDataAsset = null;
        if (inCellDeatils != null)
        {
            // Row and column counts come from the grid config for the current level and are read
            // again on every loop test.
            for (int i = 0; i < RYGridConfigManger.Instance().gridMaxRowCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL); i++)
            {
                for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL); j++)
                {
                    
                    if (inCellDeatils[i, j] != null)
                    {
                        // Only cells that hold a blocker trigger a fetch; empty cells and cells
                        // without a blocker are passed over.
                        if (inCellDeatils[i, j].INGREDIENT_BLOCKER != IngredientBlockers.eNone)
                        {
                            inDataAsset = getBlockerSkeletonData(inCellDeatils[i, j].INGREDIENT_BLOCKER);
                        }
                        if (inDataAsset != null)
                        {
                            inDataAsset.GetAnimationStateData();
                        }
                    }
                }
            }
        }
        // A horizontal flag is not the rotator value, so this goes down the booster path and the
        // ingredient type argument does not affect the result.
        inDataAsset = getBoosterSkeletonData((int)IngredientBoosters.eHorizontalBooster, IngredientsType.eVeggies);
        inDataAsset.GetAnimationStateData();

        List<object>blockerInfo = RYGridConfigManger.Instance().getDynamicBlockerConfig();
        if (blockerInfo != null)
        {
            for (int i = 0 ; i < blockerInfo.Count;i++)
            {
                List<object> inBlock = blockerInfo[i] as List<object>;
                // The first value of each dynamic blocker entry is divided by ten, with the
                // remainder dropped, to get the blocker type: 57 gives type 5.
                IngredientBlockers inType = (IngredientBlockers)(Convert.ToInt32(inBlock[0]) / 10);
                inDataAsset = getBlockerSkeletonData(inType);
                if (inDataAsset != null)
                {
                    inDataAsset.GetAnimationStateData();
                }

            }
        } 
        inDataAsset = getSkeletonDataForFlying(IngredientsType.eFruits, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        if (inDataAsset != null)
        {
            inDataAsset.GetAnimationStateData();
        }
    }
    #endregion

    #region SpecialFX Color and Particles Demand
    /// <summary>
    /// Score text colour per basic ingredient type; other types get white.
    /// </summary>
    public Color getScoreTextColor(IngredientsType type)
    {
        Color textColor = Color.white;
        switch (type)
        {

            case IngredientsType.eSpices:
                {
                    textColor = new Color((218f / 255f), (112f / 255f), 0f, 1f);
                }
                break;
            case IngredientsType.eVeggies:
                {
                    textColor = new Color((65f / 255f), (142f / 255f), (27f / 255f));
                }
                break;
            case IngredientsType.eFruits:
                {
                    textColor = Color.red;
                }
                break;
            case IngredientsType.eMilkProducts:
                {
                    textColor = Color.yellow;
                }
                break;
            case IngredientsType.eMeat:
                {
                    textColor = new Color((245f / 255f), (115f / 255f), (136f / 255f));
                }
                break;

        }
        return textColor;
    }

    /// <summary>
    /// Inspector record pairing a blocker with a particle material. It is used by both blocker
    /// material tables.
    /// </summary>
    [Serializable]
    private class BlockerParticleInfo
    {
        [SerializeField]
        public IngredientBlockers m_blocker;
        [SerializeField]
        public Material m_material;
    }

    public Material getBlockerParticlematerial(IngredientBlockers blocker)
    {
        Material inMat = null;
        for (int i = 0; i < mBlockerParticle.Length; i++)
        {
            if (mBlockerParticle[i].m_blocker == blocker)
            {
                inMat = mBlockerParticle[i].m_material;
                break;
            }

        }

        return inMat;

    }

    /// <summary>
    /// Inspector record pairing an item ingredient type with its goal sprite.
    /// </summary>
    [Serializable]
    private class ItemsInfo
    {
        [SerializeField]
        public IngredientsType m_type;
        [SerializeField]
        public Sprite m_sprite;
    }

    /// <summary>
    /// Inspector record pairing an ingredient type with its stain material.
    /// </summary>
    [Serializable]
    private class StainDropInfo
    {
        [SerializeField]
        public IngredientsType m_type;
        [SerializeField]
        public Material m_material;
    }

    public Material getStainDropmaterial(IngredientsType type)
    {
        Material inMat = null;
        for (int i = 0; i < mStainInfoList.Length; i++)
        {
            if (mStainInfoList[i].m_type == type)
            {
                inMat = mStainInfoList[i].m_material;
                break;
            }

        }

        return inMat;

    }

    /// <summary>
    /// Inspector record pairing a side blocker skin with its material.
    /// </summary>
    [Serializable]
    private class SideBlockerParticleInfo
    {
        [SerializeField]
        public SideBlockerSkin m_skinType;
        [SerializeField]
        public Material m_material;
    }

    public Material getSideBlockerMaterial(SideBlockerSkin inSkin)
    {
        Material inMat = null;
        for (int i = 0; i < mSideBlockerParticle.Length; i++)
        {
            if (mSideBlockerParticle[i].m_skinType == inSkin)
            {
                inMat = mSideBlockerParticle[i].m_material;
                break;
            }

        }
        return inMat;
    }

    #endregion

    /// <summary>
    /// Animation names for large blockers. Most use "b_lvl_{n}_idle" and "b_lvl_{n}_break". Grocery
    /// bag, rainbow cake and essence bottle have fixed names. Jam jars put the raw strength
    /// straight into the string, and icing flowers use "idle{n}" when strength is above zero. Only
    /// idle and chop are told apart; any other animation plays the idle name.
    /// </summary>
    public string getLargeBlockerAnimationNames(IngredientBlockers blocker, int strength, CellAnimations anim)
    {
        string animNames = string.Empty;
        string idleAnimString = "b_lvl_{0}_idle";
        string breakAnimString = "b_lvl_{0}_break";
        if (blocker == IngredientBlockers.ePizza)
        {
            idleAnimString = "b_lvl_{0}_idle";
            breakAnimString = "b_lvl_{0}_break";

        }
        else if(blocker == IngredientBlockers.eGroceryBag)
        {
            idleAnimString = "idle_c";
            breakAnimString = "drop_c";
        }
        else if (blocker == IngredientBlockers.eCandyBasket)
        {
            idleAnimString = "b_lvl_{0}_idle";
            breakAnimString = "b_lvl_{0}_break";
        }
        else if (blocker == IngredientBlockers.eRainbowCake)
        {
            idleAnimString = "b_lvl_1_idle";
            breakAnimString = "b_lvl_1_breaku";
        }
        else if (blocker == IngredientBlockers.eEssenceBottle)
        {
            idleAnimString = "b_lvl_1_idle";
            breakAnimString = "b_lvl_1_break";
        }
        else if (blocker == IngredientBlockers.eJamJarStack)
        {
            idleAnimString = "j_lvl_" + strength + "_idle";
            breakAnimString = "j_lvl_" + strength + "_break";
        }
        else if (blocker == IngredientBlockers.eJamJarQueue)
        {
            idleAnimString = "j_lvl_" + strength + "_idle";
            breakAnimString = "j_lvl_" + strength + "_break";
        }

        else if (blocker ==  IngredientBlockers.eIcingFlowers)
        {
            if (strength > 0)
            {
                idleAnimString = string.Format("idle{0}", strength);
            }
            else
            {
                idleAnimString = "idle";
            }
            breakAnimString = "break";
        }

        animNames = idleAnimString;
        switch (anim)
        {
            case CellAnimations.eIdle:
                animNames = idleAnimString;
                break;
            case CellAnimations.eChop:
                animNames = breakAnimString;
                break;
            default:
                animNames = idleAnimString;
                break;
        }
        // The cap to 4 happens after the jam jar names were built, so it only affects names with a
        // placeholder. A pizza at strength 6 gives "b_lvl_4_idle", while a jam jar stack gives
        // "j_lvl_6_idle".
        strength = strength <= 4 ? strength : 4;

        animNames = string.Format(animNames, strength);


        return animNames;
    }

    [HeaderAttribute(" Spawn Indicator Holde sprite ")]
    [SerializeField]
    private BlockerGoalSprites[] m_blockerSpawnIndicatorSprites;

    /// <summary>
    /// Returns the first spawn indicator sprite for the blocker, or null.
    /// </summary>
    public Sprite GetSpawnIndicatorSprite(IngredientBlockers blc)
    {
        Sprite blockerSpriteToSend = null;
        for (int i = 0; i < m_blockerSpawnIndicatorSprites.Length; i++ )
        {
            if(m_blockerSpawnIndicatorSprites[i].m_blockerType == blc)
            {
                blockerSpriteToSend = m_blockerSpawnIndicatorSprites[i].m_blockerSprite;
                break;
            }
        }
        return blockerSpriteToSend;
    }

    [SerializeField]
    private Sprite[] m_HoneyBGSprite;

    /// <summary>
    /// Returns the serialized array itself, so changes made by one caller are seen by every later
    /// caller.
    /// </summary>
    public Sprite[] GetBGSpriteForHoneyJar()
    {
        return m_HoneyBGSprite;
    }

    /// <summary>
    /// Prefab component loaded from Resources on first request and kept. GetIngredientBottle clones
    /// it each time, so every call adds a new object to the scene.
    /// </summary>
    private RYIngredientBottle mIngredientBottle;

    public RYIngredientBottle GetIngredientBottle()
    {
        if (mIngredientBottle == null)
        {
            string path = "GridItems/pIngredientBottle";
            GameObject bottle = Resources.Load(path) as GameObject;
            mIngredientBottle = bottle.GetComponent<RYIngredientBottle>();
        }
        RYIngredientBottle bottleRef = Instantiate(mIngredientBottle);
        return bottleRef;
    }

    /// <summary>
    /// Roll animation per table cloth position. Bottom corners use "roll2", top corners "roll3",
    /// and unlisted positions "roll4".
    /// </summary>
    public string GetAnimationNamesForTableCloth(Positions inPos)
    {
        string animName = string.Empty;

        switch (inPos)
        {
            case Positions.eBottom: //roll1
                animName = "roll1";
                break;
            case Positions.eTop:   //roll3
                animName = "roll3";
                break;
            case Positions.eLeft:   //roll4
                animName = "roll4";
                break;
            case Positions.eRight:   //roll2
                animName = "roll2";
                break;
            case Positions.eBottomLeft: 
                animName = "roll2";
                break;
            case Positions.eBottomRight: 
                animName = "roll2";
                break;
            case Positions.eTopLeft: 
                animName = "roll3";
                break;
            case Positions.eTopRight: 
                animName = "roll3";
                break;
            default:
                animName = "roll4";
                    break;
        }
        return animName;
    }

    /// <summary>
    /// Searches m_blockerParticlesList, not mBlockerParticle, so this method and
    /// getBlockerParticlematerial can return different materials for the same blocker.
    /// </summary>
    public Material GetMaterialForBlocker(IngredientBlockers blocker)
    {
        Material inMat = null;
        for (int i = 0; i < m_blockerParticlesList.Count;i++)
        {
            if(m_blockerParticlesList[i].m_blocker == blocker)
            {
                inMat = m_blockerParticlesList[i].m_material;
                break;
            }
            
        }
        return inMat;
    }
    #region Bad Naming

    #region Announcements fetch
    [Serializable]
    public class AnnoucementIconInfo
    {
        public AnnouncementSubType mSubType;
        public Sprite mDefaultSprite;
    }


    #endregion


    /// <summary>
    /// Inspector record holding a set's grid skeleton and flying skeleton.
    /// </summary>
    [Serializable]
    public class IngredientSetDetails
    {
        public IngredientSet m_ingredientSet;
        public SkeletonDataAsset m_skeletonData;
        public SkeletonDataAsset m_flyingData;
    }

    /// <summary>
    /// The six particle systems that GetParticles hands out, one per Particles value.
    /// </summary>
    [Serializable]
    private class ParticleEffect
    {
        [SerializeField]
        public ParticleSystem mRingParticle;
        [SerializeField]
        public ParticleSystem mGoldSparkles;
        [SerializeField]
        public ParticleSystem mSpiral;
        [SerializeField]
        public ParticleSystem mPopOut;
         [SerializeField]
        public ParticleSystem mRotatingBurst;
        [SerializeField]
        public ParticleSystem mUpgradeBurst;
    }
    
    /// <summary>
    /// Blocker and sprite pair, shared by the goal sprite table and the spawn indicator table.
    /// </summary>
    [Serializable]
    public class BlockerGoalSprites
    {
        public IngredientBlockers m_blockerType;
        public Sprite m_blockerSprite;
    }

    /// <summary>
    /// Inspector record pairing an ingredient type with its platform sprite.
    /// </summary>
    [Serializable]
    private class ChefPlatform
    {
        [SerializeField]
        public IngredientsType mIngredientType;
        [SerializeField]
        public Sprite mChefPlatform;
    }


    /// <summary>
    /// Inspector record pairing a chef type with its hint sprite.
    /// </summary>
    [Serializable]
    private class ChefsHints
    {
        [SerializeField]
        public ChefType mChefType;
        [SerializeField]
        public Sprite mSprite;
    }

   /// <summary>
   /// Booster images for one booster type, indexed by ingredient type value minus one in
   /// getBoosterSprite.
   /// </summary>
   [Serializable]
    public class BoosterDetail
    {
        [SerializeField]
        public IngredientBoosters m_boosterType;
        [SerializeField]
        public Sprite[] m_boosterImage;
    }

    /// <summary>
    /// Groups the booster image details for one ingredient set.
    /// </summary>
    [Serializable]
    public class BoosterDetailNew
    {
        [SerializeField]
        public IngredientSet m_ingredientSet;
        [SerializeField]
        public BoosterDetail[] m_boosterDetail;
    }

    /// <summary>
    /// Collectible sprites: the light variant by default and the dark one for yellow grids.
    /// </summary>
    [Serializable]
    public class CollectibleContents
    {
        public Collectibles m_collectibleId;
        public Sprite m_spriteLight;
        public Sprite m_spriteDark;
    }
    /// <summary>
    /// Hidden object variation and its sprite.
    /// </summary>
    [Serializable]
    public class HiddenObjectDetail
    {
        public HiddenObjectVariations mId;
        public Sprite m_sprite;
    }


    ///  New Recipes:

    [Serializable]
    public class IngredientGoalSprites
    {
        /// <summary>
        /// Goal sprites for one ingredient set, indexed by ingredient sub-type minus one.
        /// </summary>
        public IngredientSet ingredientSet;
        public Sprite[] m_sprites;
    }



    [Serializable]
    public class IngredientGoalMaterials
    {
        /// <summary>
        /// Burst materials for one ingredient set, indexed by ingredient sub-type minus one.
        /// </summary>
        public IngredientSet ingredientSet;
        public Material[] m_sprites;
    }

    #endregion



    /// <summary>
    /// Inspector record pairing a virtual purchase item with its sprite.
    /// </summary>
    [Serializable]
    private class VirtualItemDetail
    {
        [SerializeField]
        public VirtualPurchaseItems m_item;
        [SerializeField]
        public Sprite m_itemSprite;
    }

    /// <summary>
    /// Inspector record pairing a reward type with its sprite.
    /// </summary>
    [Serializable]
    private class RewardDetails  
    {
        [SerializeField]
        public RewardTypes m_item;
        [SerializeField]
        public Sprite m_itemSprite;
    }

    /// <summary>
    /// Inspector record pairing a spin reward with its sprite.
    /// </summary>
    [Serializable]
    private class SpinRewardDetails
    {
        [SerializeField]
        public SpinRewards m_item;
        [SerializeField]
        public Sprite m_itemSprite;
    }
    /// <summary>
    /// Cache entry holding the main and flying skeletons loaded together for one ingredient set.
    /// Either may be null when the load failed.
    /// </summary>
    [Serializable]
    private class IngredientSetResourceLoad
    {
        public IngredientSet m_set;
        public SkeletonDataAsset m_Mainasset;
        public SkeletonDataAsset m_Flyingasset;
        public IngredientSetResourceLoad(IngredientSet inSet , SkeletonDataAsset mainAsset , SkeletonDataAsset flyingAsset)
        {
            m_set = inSet;
            m_Mainasset = mainAsset;
            m_Flyingasset = flyingAsset;
        }
    }

    /// <summary>
    /// Cache entry for one blocker's skeleton, created by getBlockerSkeletonDataFromResource. The
    /// skeleton may be null when the load failed.
    /// </summary>
    [Serializable]
    public class BlockerContents
    {
        public IngredientBlockers m_blockerType;
        public SkeletonDataAsset m_skeletonData;
        public BlockerContents(IngredientBlockers type , SkeletonDataAsset asset)
        {
            m_blockerType = type;
            m_skeletonData = asset;
        }
    }
}
