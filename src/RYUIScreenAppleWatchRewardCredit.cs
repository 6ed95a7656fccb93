/*
 * Credits Apple Watch rewards that are pending in PlayerPrefs as per-type counts, shows them on
 * screen, and then zeroes those counts. Boosters, energy, unlimited lives, gold and stars each go
 * to their own manager, and booster and gold grants are also reported to analytics. Up to six
 * rewards are laid out in a centered grid, using sprites chosen by reward type. Closing the screen
 * runs level map prepointer checks and asks for the next reward download.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia.UserInterface;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using Almevia;

public class RYUIScreenAppleWatchRewardCredit : RYUserInterface
{
    #region public_serialized_fields
    #endregion

    #region private_serialized_fields
    [SerializeField]
    TextMeshProUGUI m_titleText;
    [SerializeField]
    TextMeshProUGUI m_titleText1;
    [SerializeField]
    TextMeshProUGUI m_youHaveWonText;
    [SerializeField]
    TextMeshProUGUI m_rewardClaimButtonText;

    /// <summary>
    /// Seven display cells, one per possible reward type. Unused cells stay hidden.
    /// </summary>
    [SerializeField]
    WatchRewardUI[] m_rewardDisplayUICell = new WatchRewardUI[7];

    /// <summary>
    /// Sprites indexed by GetItemSpriteForType. The slot order is not the order in which rewards
    /// are added.
    /// </summary>
    [SerializeField]
    Sprite[] m_rewardSprites = new Sprite[7];
    #endregion

    public override void OnDialogueEntryAnimationStarted()
    {
        // Collects only booster grants, which are reported together as booster sources.
        Dictionary<VirtualPurchaseItems, int> spentItems = new Dictionary<VirtualPurchaseItems, int>();

        // Hides every cell first, so only the cells filled below are shown.
        for (int i = 0; i < m_rewardDisplayUICell.Length; i++)
        {
            m_rewardDisplayUICell[i].itemImage.gameObject.SetActive(false);
        }

        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("applewatch_credit");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("applewatch_credit");
        m_youHaveWonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("applewatch_you_have_won");
        m_rewardClaimButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("applewatch__claim_rewards");

        Dictionary<AppleWatchRewardType, int> rewardsToShow = new Dictionary<AppleWatchRewardType, int>();


        // Each reward type follows the same pattern: a positive pending count is added on top of
        // the current amount and recorded for display. Zero or negative counts are skipped.
        if (PlayerPrefs.GetInt("appleWatch_Picker") > 0)
        {
            RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher,
                RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + PlayerPrefs.GetInt("appleWatch_Picker"));

            rewardsToShow.Add(AppleWatchRewardType.ePicker, PlayerPrefs.GetInt("appleWatch_Picker"));

            spentItems.Add(VirtualPurchaseItems.eSmasher, PlayerPrefs.GetInt("appleWatch_Picker"));

        }
        if (PlayerPrefs.GetInt("appleWatch_Swaper") > 0)
        {
            RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper,
                RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + PlayerPrefs.GetInt("appleWatch_Swaper"));

            rewardsToShow.Add(AppleWatchRewardType.eSwaper, PlayerPrefs.GetInt("appleWatch_Swaper"));

            spentItems.Add(VirtualPurchaseItems.eSwapper, PlayerPrefs.GetInt("appleWatch_Swaper"));
        }
        if (PlayerPrefs.GetInt("appleWatch_ColorBomb") > 0)
        {
            RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb,
                RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + PlayerPrefs.GetInt("appleWatch_ColorBomb"));

            rewardsToShow.Add(AppleWatchRewardType.eColorBomb, PlayerPrefs.GetInt("appleWatch_ColorBomb"));

            spentItems.Add(VirtualPurchaseItems.eColorBomb, PlayerPrefs.GetInt("appleWatch_ColorBomb"));
        }
        if (PlayerPrefs.GetInt("appleWatch_Heart") > 0)
        {
            RYEnergyController.SharedInstance().CreditEnergy(PlayerPrefs.GetInt("appleWatch_Heart"), NewInboxItemSourceEnum.eAppleWatchReward);

            rewardsToShow.Add(AppleWatchRewardType.eHeart, PlayerPrefs.GetInt("appleWatch_Heart"));
        }
        if (PlayerPrefs.GetInt("appleWatch_UnlimitedHeart") > 0)
        {
            RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(PlayerPrefs.GetInt("appleWatch_UnlimitedHeart"), false, 1);

            rewardsToShow.Add(AppleWatchRewardType.eUnlimitedHeart, PlayerPrefs.GetInt("appleWatch_UnlimitedHeart"));
        }
        if (PlayerPrefs.GetInt("appleWatch_Golds") > 0)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,
               RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + PlayerPrefs.GetInt("appleWatch_Golds"));

            rewardsToShow.Add(AppleWatchRewardType.eGold, PlayerPrefs.GetInt("appleWatch_Golds"));
            // firebase analytics event
            RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(PlayerPrefs.GetInt("appleWatch_Golds"), "apple_watch");
        }
        if (PlayerPrefs.GetInt("appleWatch_Stars") > 0)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,
               RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + PlayerPrefs.GetInt("appleWatch_Stars"));

            rewardsToShow.Add(AppleWatchRewardType.eStars, PlayerPrefs.GetInt("appleWatch_Stars"));
        }


        if (spentItems.Count > 0)
        {
            RYAnalyticsEventManager.SharedInstance().BoosterSources("apple_watch", spentItems);
        }

        // Every key is zeroed after crediting, so opening the screen again does not grant the same
        // rewards twice.
        PlayerPrefs.SetInt("appleWatch_Picker", 0);
        PlayerPrefs.SetInt("appleWatch_Swaper", 0);
        PlayerPrefs.SetInt("appleWatch_ColorBomb", 0);
        PlayerPrefs.SetInt("appleWatch_Heart", 0);
        PlayerPrefs.SetInt("appleWatch_UnlimitedHeart", 0);
        PlayerPrefs.SetInt("appleWatch_Golds", 0);
        PlayerPrefs.SetInt("appleWatch_Stars", 0);

        int count = rewardsToShow.Count;

        // Seven reward types can be present, but only six positions exist. With all seven present,
        // the seventh is skipped by the length check below.
        count = count <= 6 ? count : 6;

        Vector3[] itemPositions = GetItemPositionsForCount(count);
        int index = 0;

        // Cells are filled in the order the dictionary enumerates its entries, taking positions
        // from the layout for the capped count.
        foreach (var item in rewardsToShow)
        {

            if (itemPositions.Length > index)
            {
                m_rewardDisplayUICell[index].itemImage.sprite = GetItemSpriteForType(item.Key);
                m_rewardDisplayUICell[index].m_count.text = item.Value.ToString();
                m_rewardDisplayUICell[index].itemImage.gameObject.SetActive(true);
                m_rewardDisplayUICell[index].itemImage.transform.localPosition = itemPositions[index];

            }
            index++;
        }
        //first time screen shown firebase event.
        if (PlayerPrefs.GetInt("apple_watch_reward_screen_shown_once", 0) == 0)
        {
            RYAnalyticsEventManager.SharedInstance().AppleWatchPlay();
            PlayerPrefs.SetInt("apple_watch_reward_screen_shown_once", 1);
        }

        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Serializable so the inspector can assign each cell's image and count label.
    /// </summary>
    [System.Serializable]
    class WatchRewardUI
    {
        public Image itemImage;
        public TextMeshProUGUI m_count;
    }

    /// <summary>
    /// Returns local positions for a centered layout. One to three items sit in one row, 200 units
    /// apart for three and at ±100 for two. Four to six items use two rows at y = 90 and y = -90.
    /// For a count outside 1..6, the array keeps zero vectors, and 0 gives an empty array.
    /// </summary>
    Vector3[] GetItemPositionsForCount(int itemCount)
    {
        Vector3[] itempositions = new Vector3[itemCount];
        switch (itemCount)
        {
            case 1:
                itempositions[0] = Vector3.zero;
                break;
            case 2:
                itempositions[0] = new Vector3(-100f, 0, 0);
                itempositions[1] = new Vector3(100f, 0, 0);
                break;
            case 3:
                itempositions[0] = new Vector3(-200f, 0, 0);
                itempositions[1] = new Vector3(0f, 0, 0);
                itempositions[2] = new Vector3(200f, 0, 0);
                break;
            case 4:
                itempositions[0] = new Vector3(-100f, 90f, 0);
                itempositions[1] = new Vector3(100f, 90f, 0);
                itempositions[2] = new Vector3(-100f, -90f, 0);
                itempositions[3] = new Vector3(100f, -90f, 0);
                break;
            case 5:
                itempositions[0] = new Vector3(-200f, 90f, 0);
                itempositions[1] = new Vector3(0f, 90f, 0);
                itempositions[2] = new Vector3(200f, 90f, 0);
                itempositions[3] = new Vector3(-100f, -90f, 0);
                itempositions[4] = new Vector3(100f, -90f, 0);
                break;
            case 6:
                itempositions[0] = new Vector3(-200f, 90f, 0);
                itempositions[1] = new Vector3(0f, 90f, 0);
                itempositions[2] = new Vector3(200f, 90f, 0);
                itempositions[3] = new Vector3(-200f, -90f, 0);
                itempositions[4] = new Vector3(0f, -90f, 0);
                itempositions[5] = new Vector3(200f, -90f, 0);
                break;
        }

        return itempositions;
    }

    /// <summary>
    /// Maps a reward type to its sprite slot. A type not listed here returns null.
    /// </summary>
    Sprite GetItemSpriteForType(AppleWatchRewardType rewardType)
    {
        Sprite itemSprite = null;
        switch (rewardType)
        {
            case AppleWatchRewardType.ePicker:
                itemSprite = m_rewardSprites[0];
                break;
            case AppleWatchRewardType.eColorBomb:
                itemSprite = m_rewardSprites[1];
                break;
            case AppleWatchRewardType.eSwaper:
                itemSprite = m_rewardSprites[2];
                break;
            case AppleWatchRewardType.eHeart:
                itemSprite = m_rewardSprites[3];
                break;
            case AppleWatchRewardType.eUnlimitedHeart:
                itemSprite = m_rewardSprites[4];
                break;
            case AppleWatchRewardType.eGold:
                itemSprite = m_rewardSprites[5];
                break;
            case AppleWatchRewardType.eStars:
                itemSprite = m_rewardSprites[6];
                break;
        }
        return itemSprite;
    }


    #region button_handlers
    public override void OnBackButtonClick()
    {
        RYLevelMapScreen level = null;
        try
        {
            // Lookup exceptions are swallowed, leaving level null so the prepointer checks are
            // skipped.
            level = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch
        {
        }
        if (level != null)
        {
            level.PrePointerChecks();
        }

        // The reward download request is made before the base close runs.
        RYConfigUpdateManager.SharedInstance().DownloadAppleWatchRewards();
        base.OnBackButtonClick();
    }
    #endregion
}
