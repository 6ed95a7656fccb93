/*
 * Shows the rewards for finishing the current level and credits them on close. When the entry
 * animation ends, it computes the gold reward and the star reward less the stars already credited,
 * and shows each icon and count only when positive. The back button then opens the level map and
 * adds both amounts to the balances and to the credit records.
 */
using UnityEngine;
using UnityEngine.UI;
using Almevia.UserInterface;


public class RYCreditDialogue : RYUserInterface
{
    [SerializeField]
    private Text rewardSubHeader;

    /// <summary>
    /// Both counts stay 0 until the entry animation completes, so a back press before then credits
    /// nothing.
    /// </summary>
    private int goldRewardCount = 0;
    private int starRewardCount = 0;

        public GameObject mGoldBarIcon;
        public UnityEngine.UI.Text mGoldBarCountText;

        public GameObject mStarIcon;
        public UnityEngine.UI.Text mStarCountText;

    public override void OnDialogueEntryAnimationCompleted()
    {
        base.OnDialogueEntryAnimationCompleted();

        goldRewardCount = RYRewardManager.SharedInstance().getGoldToCredit(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        starRewardCount = RYRewardManager.SharedInstance().getStarToCreditOnLevelComplete(RYGamePlayer.SharedInstance().CURRENT_LEVEL,RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
        // Stars already credited are subtracted: a level worth 30 stars with STAR_CREDIT 10 shows,
        // and later adds, 20.
        starRewardCount -= RYGamePlayer.SharedInstance().STAR_CREDIT;

        // A zero or negative count hides the icon and blanks its text.
        if (goldRewardCount > 0)
            {
              mGoldBarIcon.SetActive(true);
              mGoldBarCountText.text = goldRewardCount.ToString();

            }
            else
            {
            mGoldBarIcon.SetActive(false);
            mGoldBarCountText.text =  string.Empty;

        }

        if (starRewardCount > 0)
        {
            mStarIcon.SetActive(true);
            mStarCountText.text = starRewardCount.ToString();
        }
        else
        {
            mStarIcon.SetActive(false);
            mStarCountText.text = string.Empty;
        }
    }

    public override void OnBackButtonClick()
    {

        base.OnBackButtonClick();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.LevelMap);

        RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars) + goldRewardCount,true);
        RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars) + starRewardCount,true);


        // After the balances are raised, the same amounts are recorded through
        // SetUserCreditThroughLogic.
        RYUserConfigManager.SharedInstance().SetUserCreditThroughLogic(Almevia.CurrencyType.eGoldBars, goldRewardCount,true);
        RYUserConfigManager.SharedInstance().SetUserCreditThroughLogic(Almevia.CurrencyType.eStars, starRewardCount,true);
    }
}
