/*
 * Declares the shared vocabulary that other parts of the game compile against: achievement
 * identifier strings, enums for asset bundles, tutorials, events, purchases, rewards and ads, a
 * few small interfaces, and callback delegate types. Nothing here holds state or runs logic, so
 * there is no call order to respect. The contracts are the numeric values of the enum members and
 * the exact text of the constants. Most enums rely on implicit numbering, so the order of their
 * members is part of their values. The UnityEngine import is needed only for the Color type in one
 * delegate.
 */
using UnityEngine;

/// <summary>
/// Every member is a const string, so the C# compiler copies its text into each place that uses it;
/// a changed value reaches other assemblies only after they are rebuilt. Names follow the pattern
/// achievement_ plus the lowercase form of the text after ACHIEVEMENT_ID_. The tiers of one series
/// are scattered rather than grouped: top_player_i, top_player_iii and top_player_ii sit far apart.
/// Search by name rather than by position.
/// </summary>
public static class GPGSIds {
    public const string achievement_top_player_i = "ACHIEVEMENT_ID_TOP_PLAYER_I";
    public const string achievement_clean_n_tidy_i = "ACHIEVEMENT_ID_CLEAN_N_TIDY_I";
    public const string achievement_fungus_free_iii = "ACHIEVEMENT_ID_FUNGUS_FREE_III";
    public const string achievement_cheftastic_i = "ACHIEVEMENT_ID_CHEFTASTIC_I";
    /// <summary>
    /// Some achievements, such as super_chef, word_of_mouth and invincible, have no tier suffix and
    /// stand alone rather than as part of an i/ii/iii series.
    /// </summary>
    public const string achievement_super_chef = "ACHIEVEMENT_ID_SUPER_CHEF";
    public const string achievement_jelloo_collecto_iii = "ACHIEVEMENT_ID_JELLOO_COLLECTO_III";
    public const string achievement_word_of_mouth = "ACHIEVEMENT_ID_WORD_OF_MOUTH";
    public const string achievement_crab_grabber_ii = "ACHIEVEMENT_ID_CRAB_GRABBER_II";
    public const string achievement_being_berry_awesome_i = "ACHIEVEMENT_ID_BEING_BERRY_AWESOME_I";
    public const string achievement_jamtastic_ii = "ACHIEVEMENT_ID_JAMTASTIC_II";
    public const string achievement_land_of_smiles = "ACHIEVEMENT_ID_LAND_OF_SMILES";
    public const string achievement_life_saviour_i = "ACHIEVEMENT_ID_LIFE_SAVIOUR_I";
    public const string achievement_flavour_safari = "ACHIEVEMENT_ID_FLAVOUR_SAFARI";
    public const string achievement_being_berry_awesome_iii = "ACHIEVEMENT_ID_BEING_BERRY_AWESOME_III";
    public const string achievement_asian_delight = "ACHIEVEMENT_ID_ASIAN_DELIGHT";
    public const string achievement_jelloo_collecto_ii = "ACHIEVEMENT_ID_JELLOO_COLLECTO_II";
    public const string achievement_cookie_hunter_iii = "ACHIEVEMENT_ID_COOKIE_HUNTER_III";
    public const string achievement_down_the_sink_iii = "ACHIEVEMENT_ID_DOWN_THE_SINK_III";
    public const string achievement_daily_supplies_i = "ACHIEVEMENT_ID_DAILY_SUPPLIES_I";
    public const string achievement_slice_of_happiness_i = "ACHIEVEMENT_ID_SLICE_OF_HAPPINESS_I";
    public const string achievement_clean_n_tidy_ii = "ACHIEVEMENT_ID_CLEAN_N_TIDY_II";
    public const string achievement_cookie_hunter_ii = "ACHIEVEMENT_ID_COOKIE_HUNTER_II";
    public const string achievement_crunchy_n_munchy_ii = "ACHIEVEMENT_ID_CRUNCHY_N_MUNCHY_II";
    public const string achievement_down_the_sink_ii = "ACHIEVEMENT_ID_DOWN_THE_SINK_II";
    public const string achievement_donut_give_up_iii = "ACHIEVEMENT_ID_DONUT_GIVE_UP_III";
    public const string achievement_garbage_handler_i = "ACHIEVEMENT_ID_GARBAGE_HANDLER_I";
    public const string achievement_invincible = "ACHIEVEMENT_ID_INVINCIBLE";
    public const string achievement_starstruck_iii = "ACHIEVEMENT_ID_STARSTRUCK_III";
    public const string achievement_seeker = "ACHIEVEMENT_ID_SEEKER";
    public const string achievement_bustling_city_lights = "ACHIEVEMENT_ID_BUSTLING_CITY_LIGHTS";
    public const string achievement_cactus_conundrum_iii = "ACHIEVEMENT_ID_CACTUS_CONUNDRUM_III";
    public const string achievement_special_iii = "ACHIEVEMENT_ID_SPECIAL_III";
    public const string achievement_too_hot_to_handle_iii = "ACHIEVEMENT_ID_TOO_HOT_TO_HANDLE_III";
    public const string achievement_talk_of_the_town_i = "ACHIEVEMENT_ID_TALK_OF_THE_TOWN_I";
    public const string achievement_talk_of_the_town_ii = "ACHIEVEMENT_ID_TALK_OF_THE_TOWN_II";
    public const string achievement_fortune_finder_ii = "ACHIEVEMENT_ID_FORTUNE_FINDER_II";
    public const string achievement_jelloo_collecto_i = "ACHIEVEMENT_ID_JELLOO_COLLECTO_I";
    public const string achievement_champion_i = "ACHIEVEMENT_ID_CHAMPION_I";
    public const string achievement_fortune_finder_i = "ACHIEVEMENT_ID_FORTUNE_FINDER_I";
    public const string achievement_cookie_hunter_i = "ACHIEVEMENT_ID_COOKIE_HUNTER_I";
    public const string achievement_slice_of_happiness_iii = "ACHIEVEMENT_ID_SLICE_OF_HAPPINESS_III";
    public const string achievement_life_saviour_ii = "ACHIEVEMENT_ID_LIFE_SAVIOUR_II";
    public const string achievement_cuisine_ii = "ACHIEVEMENT_ID_CUISINE_II";
    public const string achievement_donut_give_up_ii = "ACHIEVEMENT_ID_DONUT_GIVE_UP_II";
    public const string achievement_champion_iii = "ACHIEVEMENT_ID_CHAMPION_III";
    public const string achievement_flowerphobia_i = "ACHIEVEMENT_ID_FLOWERPHOBIA_I";
    public const string achievement_icy_treats_iii = "ACHIEVEMENT_ID_ICY_TREATS_III";
    public const string achievement_talk_of_the_town_iii = "ACHIEVEMENT_ID_TALK_OF_THE_TOWN_III";
    public const string achievement_fungus_free_ii = "ACHIEVEMENT_ID_FUNGUS_FREE_II";
    public const string achievement_pumpkin_collector_iii = "ACHIEVEMENT_ID_PUMPKIN_COLLECTOR_III";
    public const string achievement_itsy_bitsy_spidey_iii = "ACHIEVEMENT_ID_ITSY_BITSY_SPIDEY_III";
    public const string achievement_chickanator = "ACHIEVEMENT_ID_CHICKANATOR";
    public const string achievement_garbage_handler_iii = "ACHIEVEMENT_ID_GARBAGE_HANDLER_III";
    public const string achievement_pumpkin_collector_i = "ACHIEVEMENT_ID_PUMPKIN_COLLECTOR_I";
    public const string achievement_enchanting_world = "ACHIEVEMENT_ID_ENCHANTING_WORLD";
    public const string achievement_starstruck_ii = "ACHIEVEMENT_ID_STARSTRUCK_II";
    public const string achievement_donut_give_up_i = "ACHIEVEMENT_ID_DONUT_GIVE_UP_I";
    public const string achievement_yummy_chaser_iii = "ACHIEVEMENT_ID_YUMMY_CHASER_III";
    public const string achievement_turkish_delights = "ACHIEVEMENT_ID_TURKISH_DELIGHTS";
    public const string achievement_jamtastic_i = "ACHIEVEMENT_ID_JAMTASTIC_I";
    public const string achievement_cactus_conundrum_ii = "ACHIEVEMENT_ID_CACTUS_CONUNDRUM_II";
    public const string achievement_crunchy_n_munchy_i = "ACHIEVEMENT_ID_CRUNCHY_N_MUNCHY_I";
    public const string achievement_rat_control_iii = "ACHIEVEMENT_ID_RAT_CONTROL_III";
    public const string achievement_icy_plains = "ACHIEVEMENT_ID_ICY_PLAINS";
    public const string achievement_roast_n_toast_i = "ACHIEVEMENT_ID_ROAST_N_TOAST_I";
    public const string achievement_icy_treats_ii = "ACHIEVEMENT_ID_ICY_TREATS_II";
    public const string achievement_sweet_tooth_ii = "ACHIEVEMENT_ID_SWEET_TOOTH_II";
    public const string achievement_rat_control_i = "ACHIEVEMENT_ID_RAT_CONTROL_I";
    public const string achievement_explorer = "ACHIEVEMENT_ID_EXPLORER";
    public const string achievement_cupcake_hoarder_iii = "ACHIEVEMENT_ID_CUPCAKE_HOARDER_III";
    public const string achievement_icy_treats_i = "ACHIEVEMENT_ID_ICY_TREATS_I";
    public const string achievement_special_ii = "ACHIEVEMENT_ID_SPECIAL_II";
    public const string achievement_unstoppable = "ACHIEVEMENT_ID_UNSTOPPABLE";
    public const string achievement_mysterious_pyramids = "ACHIEVEMENT_ID_MYSTERIOUS_PYRAMIDS";
    public const string achievement_top_of_the_heap_i = "ACHIEVEMENT_ID_TOP_OF_THE_HEAP_I";
    public const string achievement_admirer_iii = "ACHIEVEMENT_ID_ADMIRER_III";
    public const string achievement_land_of_the_rising_sun = "ACHIEVEMENT_ID_LAND_OF_THE_RISING_SUN";
    public const string achievement_admirer_i = "ACHIEVEMENT_ID_ADMIRER_I";
    public const string achievement_cuisine_i = "ACHIEVEMENT_ID_CUISINE_I";
    public const string achievement_clean_n_tidy_iii = "ACHIEVEMENT_ID_CLEAN_N_TIDY_III";
    public const string achievement_cheftastic_iii = "ACHIEVEMENT_ID_CHEFTASTIC_III";
    public const string achievement_crunchy_n_munchy_iii = "ACHIEVEMENT_ID_CRUNCHY_N_MUNCHY_III";
    public const string achievement_flowerphobia_iii = "ACHIEVEMENT_ID_FLOWERPHOBIA_III";
    public const string achievement_magical_carnival = "ACHIEVEMENT_ID_MAGICAL_CARNIVAL";
    public const string achievement_roast_n_toast_ii = "ACHIEVEMENT_ID_ROAST_N_TOAST_II";
    public const string achievement_top_player_iii = "ACHIEVEMENT_ID_TOP_PLAYER_III";
    public const string achievement_top_of_the_heap_iii = "ACHIEVEMENT_ID_TOP_OF_THE_HEAP_III";
    public const string achievement_cupcake_hoarder_i = "ACHIEVEMENT_ID_CUPCAKE_HOARDER_I";
    public const string achievement_champion_ii = "ACHIEVEMENT_ID_CHAMPION_II";
    public const string achievement_top_of_the_heap_ii = "ACHIEVEMENT_ID_TOP_OF_THE_HEAP_II";
    public const string achievement_admirer_ii = "ACHIEVEMENT_ID_ADMIRER_II";
    public const string achievement_mexican_fiesta = "ACHIEVEMENT_ID_MEXICAN_FIESTA";
    public const string achievement_jamtastic_iii = "ACHIEVEMENT_ID_JAMTASTIC_III";
    public const string achievement_tropical_paradise = "ACHIEVEMENT_ID_TROPICAL_PARADISE";
    public const string achievement_cuisine_iii = "ACHIEVEMENT_ID_CUISINE_III";
    public const string achievement_pumpkin_collector_ii = "ACHIEVEMENT_ID_PUMPKIN_COLLECTOR_II";
    public const string achievement_sweet_tooth_iii = "ACHIEVEMENT_ID_SWEET_TOOTH_III";
    public const string achievement_daily_supplies_iii = "ACHIEVEMENT_ID_DAILY_SUPPLIES_III";
    public const string achievement_on_a_roll = "ACHIEVEMENT_ID_ON_A_ROLL";
    public const string achievement_flames_of_flavour = "ACHIEVEMENT_ID_FLAMES_OF_FLAVOUR";
    public const string achievement_life_saviour_iii = "ACHIEVEMENT_ID_LIFE_SAVIOUR_III";
    public const string achievement_special_i = "ACHIEVEMENT_ID_SPECIAL_I";
    public const string achievement_slice_of_happiness_ii = "ACHIEVEMENT_ID_SLICE_OF_HAPPINESS_II";
    public const string achievement_down_the_sink_i = "ACHIEVEMENT_ID_DOWN_THE_SINK_I";
    public const string achievement_starstruck_i = "ACHIEVEMENT_ID_STARSTRUCK_I";
    public const string achievement_exotic_lands = "ACHIEVEMENT_ID_EXOTIC_LANDS";
    public const string achievement_crab_grabber_i = "ACHIEVEMENT_ID_CRAB_GRABBER_I";
    public const string achievement_too_hot_to_handle_i = "ACHIEVEMENT_ID_TOO_HOT_TO_HANDLE_I";
    public const string achievement_top_player_ii = "ACHIEVEMENT_ID_TOP_PLAYER_II";
    public const string achievement_charming_countryside = "ACHIEVEMENT_ID_CHARMING_COUNTRYSIDE";
    public const string achievement_flowerphobia_ii = "ACHIEVEMENT_ID_FLOWERPHOBIA_II";
    public const string achievement_fungus_free_i = "ACHIEVEMENT_ID_FUNGUS_FREE_I";
    public const string achievement_yummy_chaser_ii = "ACHIEVEMENT_ID_YUMMY_CHASER_II";
    public const string achievement_chefs_de_france = "ACHIEVEMENT_ID_CHEFS_DE_FRANCE";
    public const string achievement_discoverer = "ACHIEVEMENT_ID_DISCOVERER";
    public const string achievement_itsy_bitsy_spidey_ii = "ACHIEVEMENT_ID_ITSY_BITSY_SPIDEY_II";
    public const string achievement_fortune_finder_iii = "ACHIEVEMENT_ID_FORTUNE_FINDER_III";
    public const string achievement_crab_grabber_iii = "ACHIEVEMENT_ID_CRAB_GRABBER_III";
    public const string achievement_the_country_of_football = "ACHIEVEMENT_ID_THE_COUNTRY_OF_FOOTBALL";
    public const string achievement_daily_supplies_ii = "ACHIEVEMENT_ID_DAILY_SUPPLIES_II";
    public const string achievement_itsy_bitsy_spidey_i = "ACHIEVEMENT_ID_ITSY_BITSY_SPIDEY_I";
    public const string achievement_roast_n_toast_iii = "ACHIEVEMENT_ID_ROAST_N_TOAST_III";
    public const string achievement_cactus_conundrum_i = "ACHIEVEMENT_ID_CACTUS_CONUNDRUM_I";
    public const string achievement_garbage_handler_ii = "ACHIEVEMENT_ID_GARBAGE_HANDLER_II";
    public const string achievement_sweet_tooth_i = "ACHIEVEMENT_ID_SWEET_TOOTH_I";
    public const string achievement_too_hot_to_handle_ii = "ACHIEVEMENT_ID_TOO_HOT_TO_HANDLE_II";
    public const string achievement_rat_control_ii = "ACHIEVEMENT_ID_RAT_CONTROL_II";
    public const string achievement_cheftastic_ii = "ACHIEVEMENT_ID_CHEFTASTIC_II";
    public const string achievement_incredible_flavours = "ACHIEVEMENT_ID_INCREDIBLE_FLAVOURS";
    public const string achievement_cupcake_hoarder_ii = "ACHIEVEMENT_ID_CUPCAKE_HOARDER_II";
    public const string achievement_yummy_chaser_i = "ACHIEVEMENT_ID_YUMMY_CHASER_I";
    public const string achievement_being_berry_awesome_ii = "ACHIEVEMENT_ID_BEING_BERRY_AWESOME_II";
}

/// <summary>
/// Members are numbered explicitly from 0 to 4, with None = 0, so an unset field of this type reads
/// as None. Top is 1 here but 0 in the toolbar enum below, so casting one enum to the other would
/// not keep the meaning.
/// </summary>
public enum UniWebViewTransitionEdge : int {
    None = 0,
    Top = 1,
    Left = 2,
    Bottom = 3,
    Right = 4,
}

/// <summary>
/// Top = 0 makes Top the default for an unset field of this type; Bottom is 1.
/// </summary>
public enum UniWebViewToolbarPosition : int {
    Top = 0,
    Bottom = 1,
}

/// <summary>
/// eNone = -1 sits outside the run of real values, which starts at 101. Only the first two real
/// members are explicit; the rest count on from 102, so eSpecialEvent is 103, eAssetBundleAfter300
/// 104, eAssetBundleAfter380 105 and eAssetBundleAfter500 106. Adding a member between them shifts
/// every later value by one. Because no member is 0, default(RemyAssetBundle) is an unnamed value
/// rather than eNone.
/// </summary>
public enum RemyAssetBundle : int {
    eNone = -1,
    eAssetBundleAfter100 = 101,
    eAssetBundleAfter180 = 102,
    eSpecialEvent,
    eAssetBundleAfter300,
    eAssetBundleAfter380,
    eAssetBundleAfter500
}

/// <summary>
/// One enum covers several kinds of id, each in its own numeric range: recipes 0 to 94 plus 999,
/// chefs 201 to 226, bundle kinds 310 to 347, and blockers and other items from 1000 upward.
/// Members are grouped by kind in the source, not sorted by value. eNone is -7, and erecipe0 is the
/// only member equal to 0, so default(RemyAssetBundleType) is erecipe0, not eNone.
/// </summary>
public enum RemyAssetBundleType : int {
    eNone = -7,
    /// <summary>
    /// These four bundle kinds step by ten (310, 320, 330, 340), while the kinds at 341 to 347 step
    /// by one after 340. A new kind placed in this range has to avoid every value already taken.
    /// </summary>
    eLevelMapBundle = 310,
    eGridBundle = 320,
    eRecipeBundle = 330,
    eSpecialEventAssetBundle = 340,

    /// <summary>
    /// Chef ids are written out one by one. 201 is followed by 203 and 205, so 202 and 204 have no
    /// name here, and casting either number to this enum yields a value whose ToString is just the
    /// number. Every chef value lies between the recipe values below 100 and the bundle kinds from
    /// 310.
    /// </summary>
    echef201 = 201, echef203 = 203, echef205 = 205, echef206 = 206, echef207 = 207, echef208 = 208, echef209 = 209, echef210 = 210, echef211 = 211, echef212 = 212, echef213 = 213, echef214 = 214, echef215 = 215, echef216 = 216, echef217 = 217, echef218 = 218, echef219 = 219, echef220 = 220, echef221 = 221, echef222 = 222, echef223 = 223, echef224 = 224, echef225 = 225, echef226 = 226,

    /// <summary>
    /// These continue the explicit run after eSpecialEventAssetBundle = 340 and end with
    /// eHalloweenEventAssetBundle at 347; no member uses 348.
    /// </summary>
    eJournalAssetBundle = 341,
    eAchievementsAssetBundle = 342,
    eChefSkeletonDataAssetBundle = 343,
    eChefTextureAssetBundle = 344,
    eContextSpinesAssetBundle = 345,
    eAudioAssetBundle = 346,
    eHalloweenEventAssetBundle = 347,

    //eg: erecipe0, erecipe1, ... , erecipeN
    erecipe0 = 0, erecipe1 = 1, erecipe2 = 2, erecipe3 = 3, erecipe4 = 4, erecipe5 = 5, erecipe6 = 6, erecipe7 = 7, erecipe8 = 8, erecipe9 = 9, erecipe10 = 10, erecipe11 = 11, erecipe12 = 12, erecipe13 = 13, erecipe14 = 14, erecipe15 = 15, erecipe16 = 16, erecipe17 = 17, erecipe18 = 18, erecipe19 = 19, erecipe20 = 20, erecipe21 = 21, erecipe22 = 22, erecipe23 = 23, erecipe24 = 24, erecipe25 = 25, erecipe26 = 26, erecipe27 = 27, erecipe28 = 28, erecipe29 = 29, erecipe30 = 30, erecipe31 = 31, erecipe32 = 32, erecipe33 = 33, erecipe34 = 34, erecipe35 = 35, erecipe36 = 36, erecipe37 = 37, erecipe38 = 38, erecipe39 = 39, erecipe40 = 40, erecipe41 = 41, erecipe42 = 42, erecipe43 = 43, erecipe44 = 44, erecipe45 = 45, erecipe46 = 46, erecipe47 = 47, erecipe48 = 48, erecipe49 = 49, erecipe50 = 50, erecipe51 = 51, erecipe52 = 52,
    /// <summary>
    /// Recipe values jump from 52 to 80 at this line, so 53 to 79 have no name. Values 91 to 94
    /// continue on separate lines, and 999 stands apart from the rest.
    /// </summary>
    erecipe80 = 80, erecipe81 = 81, erecipe82 = 82, erecipe83 = 83, erecipe84 = 84, erecipe85 = 85, erecipe86 = 86, erecipe87 = 87, erecipe88 = 88, erecipe89 = 89, erecipe90 = 90,
    erecipe91 = 91,
    erecipe92 = 92,
    erecipe93 = 93,
    erecipe94 = 94,
    /// <summary>
    /// erecipe999 is far above the other recipes but still below 1000, where the blocker range
    /// begins, so the two ranges do not overlap.
    /// </summary>
    erecipe999 = 999,

    //egg: eCharcoalBlocker  eCrabBlocker  eDesertBlocker  etc..
    epumpkinblocker = 1000, eblueberryblocker = 1001, ebreadblocker = 1002, echarcoalblocker = 1003, echickblocker = 1004, echocolateboxblocker,
    echocolateeaterblocker, ecounterblocker, ecrabblocker, edesertblocker, eeaterratblocker, efungusblocker, egarbageblocker,
    egardenblocker, egroceryblocker, eoilspillblocker, epizzablocker, epopcornmachineblocker, epopcornblocker, erainbowdonutblocker,
    eredplantblocker, esinkblocker, espiderblocker, etoasterblocker, ewobblyjellyblocker,

    /// <summary>
    /// The explicit 1025 restarts counting for the items that follow: epreviewbooster is 1026,
    /// ekitchensetprefabs 1027, eMussels 1028 and eContextSpineAbove300 1029, continuing to
    /// eIceCube at 1034. Entries appended after eIceCube take 1035 onward without changing any
    /// earlier value.
    /// </summary>
    ejamjarstack = 1025, epreviewbooster, ekitchensetprefabs, eMussels,
    eContextSpineAbove300,
    eIcingFlower, eJumpingBunny, eJumpingBunnyCutscene, eHoneyAndHoneyJar, eIceCube
}


/// <summary>
/// Members are implicitly numbered 0 to 4 in the order written, so eCustomerSupport is the default,
/// and reordering changes the number each name stands for.
/// </summary>
public enum FreeCreditType {
    eCustomerSupport,
    eLocalNotification,
    eDeepLinkOffer,
    eRobinHoodFreeCredit,
    ePromotionalInApp
}

/// <summary>
/// The single member eAnimateUI is 0 and therefore also the default value.
/// </summary>
public enum GameScreenCommand {
    eAnimateUI
}

/// <summary>
/// eNormalHeart is 0, so an unset HeartType reads as eNormalHeart.
/// </summary>
public enum HeartType {
    eNormalHeart,
    eSpecialEventHeart
}

/// <summary>
/// Values are implicit, 0 to 3 in written order; eStartLevel is 3.
/// </summary>
public enum HintsParam {
    eDescription,
    eChefId,
    eHintType,
    eStartLevel
}

/// <summary>
/// The interface is internal, so it can be implemented and used only within the same assembly. Text
/// is exposed as a setter and getter method pair rather than as a property.
/// </summary>
internal interface IBoard {
    void SetText(string str);
    string GetText();
}

/// <summary>
/// Each IsXLoggedIn method is followed later by a matching GetXId method, listed in the same order,
/// plus AppId, which has no login check. The interface does not say what an id getter returns while
/// its login check is false; each implementation decides that.
/// </summary>
public interface IZaldaLiaCommonDataFetcher {
    bool IsFbLoggedIn();
    bool IsGamCenterLoggedIn();
    bool IsGpgsLoggedIn();
    bool IsSteamLoggedIn();
    string GetFacebookId();
    string GetGameCenterId();
    string GetGpgsId();
    string GetSteamId();
    string AppId();
}

/// <summary>
/// CELL_INDEX and CELL_TYPE are get-only and typed as Almevia.IngredientsType and Almevia.CellTypes
/// rather than int. The three entered...State methods cover the pressed, normal and disabled
/// states. Connectors are switched one Almevia.Positions value at a time, with disableAllConnectors
/// as the bulk form.
/// </summary>
public interface IRYCell {
    Almevia.IngredientsType CELL_INDEX { get; }
    Almevia.CellTypes CELL_TYPE { get; }
    void cellDestroy();
    void enteredPressedState();
    void enteredNormalState();
    void enteredDisabledState();
    void enableConnector(Almevia.Positions p);
    void disableConnector(Almevia.Positions p);
    void disableAllConnectors();
}

/// <summary>
/// The entry and exit animations each have a Started and a Completed callback, giving four
/// animation hooks alongside ShowDialogue and the close-button handler.
/// </summary>
public interface IUserInterface {
    void OnCloseButtonClick();
    void OnDialogueEntryAnimationCompleted();
    void OnDialogueEntryAnimationStarted();
    void OnDialogueExitAnimationCompleted();
    void OnDialogueExitAnimationStarted();
    void ShowDialogue();
}

/// <summary>
/// Values are implicit, 0 to 14 in written order: eProductPrice is 5, eProductPriceString 6 and
/// eComboPackName 14. Reordering renumbers every member after the change.
/// </summary>
public enum InAppParam {
    eAppleStoreId,
    eGoogleStoreId,
    eFacebookID,
    eProductName,
    eProductDesc,
    eProductPrice,
    eProductPriceString,
    eProductCount,
    eProductTagName,
    eProductDisplayOrder,
    eUnlimitedLivesDurationHours,
    eSpecialItem,
    eIsSpecial,
    eExtraCount,
    eComboPackName
}

/// <summary>
/// ePicker is pinned to 0 and the rest count on, so eColorBomb is 1, eSwapper 2, eMagicWand 3 and
/// eNone 4. Because eNone is last rather than -1, default(InGameUIDisplay) is ePicker, not eNone.
/// </summary>
public enum InGameUIDisplay : int {
    ePicker = 0,
    eColorBomb,
    eSwapper,
    eMagicWand,
    eNone
}

/// <summary>
/// No member has the value 0, so a field of this enum left at its default holds an unnamed value
/// rather than TOP.
/// </summary>
public enum IronSourceBannerPosition : int {
    TOP = 1,
    BOTTOM = 2
}

/// <summary>
/// BANNER is 1 and the rest count on: LARGE_BANNER is 2, RECTANGLE_BANNER 3, TABLET_BANNER 4 and
/// SMART_BANNER 5.
/// </summary>
public enum IronSourceBannerSize : int {
    BANNER = 1,
    LARGE_BANNER,
    RECTANGLE_BANNER,
    /// <summary>
    /// The Obsolete attribute makes the compiler warn at each use of TABLET_BANNER. Removing the
    /// member would move SMART_BANNER from 5 to 4.
    /// </summary>
    [System.Obsolete]
    TABLET_BANNER,
    SMART_BANNER
}

/// <summary>
/// The three values read as bits: HasSymbol is 1, HasMatch is 2, and HasSymbolAndMatch is 3, which
/// equals 1 | 2. The enum has no Flags attribute and no 0 member, so a default MatchState prints as
/// 0.
/// </summary>
internal enum MatchState : int {
    HasSymbol = 1,
    HasMatch = 2,
    HasSymbolAndMatch = 3
}

public enum OverLayType {
    eUpgradeOverlay,
    eCommonChefBoxOverlay,
    eRareChefBoxOverlay,
    eChefBoxUpgradeScreenOverlay
}

public enum PushNotificationEvents {
    ePushEnabled,
    ePushDisabledOs,
    ePushDisabledCustom,
    ePushCustomeShown,
    ePushCustomYesClicked,
    ePushNone
}

/// <summary>
/// eGold is pinned to 0 and the rest count on, so ePicker is 2, eColorBomb 3, eSwaper 4 and
/// eMagicWand 5. In InGameUIDisplay, ePicker is 0 and eColorBomb 1, so a number cast from one enum
/// to the other does not keep its meaning.
/// </summary>
public enum RobinhoodCurrencyType : int {
    eGold = 0,
    eStars,
    ePicker,
    eColorBomb,
    eSwaper,
    eMagicWand

}

/// <summary>
/// Values are implicit, 0 to 4, so eCoreLoop is the default.
/// </summary>
public enum RobinHoodGameActivityType {
    eCoreLoop,
    eTrading,
    eSocial,
    ePayer,
    eAdView
}

/// <summary>
/// eSource is 0 and eSinks is 1.
/// </summary>
public enum RobinhoodSinksSorces {
    eSource,
    eSinks
}

/// <summary>
/// Values are implicit, 0 to 3 in order. A default RewardClaimStatus is eCannotClaimYet, and
/// eMissed is 3.
/// </summary>
public enum RewardClaimStatus {
    eCannotClaimYet,
    eClaimmable,
    eClaimed,
    eMissed
}

/// <summary>
/// The only method receives the deep link as a string.
/// </summary>
public interface SingularDeferredDeepLinkHandler {
    void OnDeferredDeepLink(string deepLink);
}

/// <summary>
/// eNone is -1, which makes eLifes 0 and eMoves 1. A default SocialItem is therefore eLifes, not
/// eNone.
/// </summary>
public enum SocialItem {
    eNone = -1,
    eLifes,
    eMoves
}

/// <summary>
/// eRequested is written explicitly as 0, eApproved is 1 and eExpired 2. As with SocialItem, the
/// default value is eRequested rather than eNone.
/// </summary>
public enum SocialItemStatus {
    eNone = -1,
    eRequested = 0,
    eApproved,
    eExpired
}

/// <summary>
/// Values are implicit, 0 to 9; eHeartType is 1 and eResetLevelOnFail 9.
/// </summary>
public enum SpecialEventParam {
    eEventName,
    eHeartType,
    eStageDetails,
    eRewardDetails,
    eEventID,
    eEventDurationInMins,
    eChefDetails,
    eLevelMapChefDetails,
    eEventtype,
    eResetLevelOnFail
}

/// <summary>
/// e3D_Event is 0 and therefore the default; eFixedHero is 2.
/// </summary>
public enum SpecialEventType {
    e3D_Event,
    e2D_Event,
    eFixedHero
}

/// <summary>
/// Six members numbered 0 to 5 in written order; eCHEF is 5.
/// </summary>
public enum SubscriptionBenifitesInfo {
    eHEART_REFIL_PERCENT,
    eEXTRA_HEART_CAPACITY,
    eDIALY_SPIN,
    eDIALY_GOLD,
    eREWARD_MUL,
    eCHEF
}

/// <summary>
/// eSmallPack is 0, eNormalPack 1 and eLagePack 2.
/// </summary>
public enum SubscriptionPackType {
    eSmallPack,
    eNormalPack,
    eLagePack
}

public enum TutorialElements {
    eTutorialDialogue,
    eTutorialChef,
    eOkButton
}

/// <summary>
/// eNone is 0 and therefore the default. Members without the e prefix still count on in sequence:
/// PickerBooster is 8, and the last member, eMagicWandBooster, is 17.
/// </summary>
public enum TutorialHandAnimElements {
    eNone,
    eLevelMapChefBox,
    eLevelMapMeButton,
    eChefUpgradeScreenLeo,
    ChefUpgradeChefBox,
    ChefBoxScreenFreeButton,
    ChefUpgradeButton,
    eGridIngredients,
    PickerBooster,
    ColorBombBooster,
    Collectible,
    ChefBoxScreenRareButton,
    eJournalButton,
    eChefEvolvChangeButton,
    eChefEvolvChangeBtnTeamSelection,
    eChefEvolvChangeBtnChefUpgrade,
    eSwapperBooster,
    eMagicWandBooster
}

/// <summary>
/// Values are implicit, 0 to 14; eChefId is 13 and mReverseMatch 14.
/// </summary>
public enum TutorialParam {
    eTutNexIdParam,
    etutLevelNo,
    eTutType,
    eTutForceType,
    eTutRequireGesture,
    eTutTitle,
    eTutDescription,
    eTutImage,
    eTutChefAlignment,
    eTutTextAlignment,
    eTutMatchCells,
    eTutMatchOnMove,
    eRequireChef,
    eChefId,
    mReverseMatch
}

/// <summary>
/// Values are implicit, 0 to 8; eUpdateChefAnimations is 8.
/// </summary>
public enum TutorialScreenCommand {
    eHideElements,
    eAnimateHand,
    eStopHandAnim,
    eAnimateChef,
    eShakeDialogue,
    eGenericDialogue,
    ePlayAnimationChef,
    eShowScreenAndBlockEverything,
    eUpdateChefAnimations
}

/// <summary>
/// eNone is 0 and the default; eMinor is 1 and eMajor 2.
/// </summary>
public enum UpgradeType {
    eNone,
    eMinor,
    eMajor
}

/// <summary>
/// Takes a UnityEngine Color and a float distance and returns a Color. It is the only declaration
/// in this file that needs the UnityEngine import.
/// </summary>
public delegate Color VPaintObjectPositionalModifier(Color color, float distance);

/// <summary>
/// Values are implicit, 0 to 8; eIgnoreCostPerLife is 8.
/// </summary>
public enum VirtualItemsParam {
    eName,
    ePrice,
    eQuantity,
    eCurrencyType,
    eCountPerStep,
    eUnlockLevel,
    eDescription,
    ePackUnits,
    eIgnoreCostPerLife
}

namespace AudienceNetwork {
    /// <summary>
    /// CUSTOM is 0 and the default; TOP is 1 and BOTTOM 2.
    /// </summary>
    public enum AdPosition {
        CUSTOM,
        TOP,
        BOTTOM
    }

    /// <summary>
    /// The member names carry heights of 50, 90 and 250, but the enum values themselves are 0, 1
    /// and 2. A height cannot be read from the numeric value.
    /// </summary>
    public enum AdSize {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }

    /// <summary>
    /// Each ad kind declares the same four delegate shapes: a public callback with no arguments, a
    /// public error callback taking a string, and internal External variants that add an int
    /// uniqueId as the first parameter. Being internal, the External forms are visible only within
    /// this assembly.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    /// <summary>
    /// Only native ads get this fifth delegate, which takes a bool success.
    /// </summary>
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// The interface is internal and consists of two methods, each taking one string.
    /// </summary>
    internal interface IAdSettingsBridge {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
