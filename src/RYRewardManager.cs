using Almevia;

/// <summary>
/// The currency a completed level gives, from the level's "rewards" list in its configuration
/// (stars, gold bars). Stars are given for the first clear of a level only (a replay count of 1
/// is the clear just played); gold for every clear.
/// </summary>
public class RYRewardManager
{
    private static RYRewardManager mGlobalRef;

    public static RYRewardManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYRewardManager();
        }
        return mGlobalRef;
    }

    public int getGoldToCredit(int inLevel)
    {
        return RYGridConfigManger.Instance().getRewardCountForLevel(inLevel, CurrencyType.eGoldBars);
    }

    public int getStarToCreditOnLevelComplete(int inLevel, int inReplayCount)
    {
        return inReplayCount <= 1 ? RYGridConfigManger.Instance().getRewardCountForLevel(inLevel, CurrencyType.eStars) : 0;
    }
}
