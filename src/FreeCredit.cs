/*
 * Plain data holder for one free-credit offer. It holds an id, localization keys for the title and
 * description, the offer's source type, and reward counts keyed by reward type, all set once in
 * the constructor.
 */
using System.Collections.Generic;
using Almevia;

public class FreeCredit
{
    public int m_offerID;
    public string m_offerTitle;
    public string m_offerDesc;
    public FreeCreditType m_creditType;
    public Dictionary<AppleWatchRewardType, int> m_rewardedItems;

    public FreeCredit(int offerID, string offerTitle, string offerDesc, FreeCreditType creditType, Dictionary<AppleWatchRewardType, int> rewardedItems)
    {
        m_offerID = offerID;
        m_offerTitle = offerTitle;
        m_offerDesc = offerDesc;
        m_creditType = creditType;
        m_rewardedItems = rewardedItems;
    }
}
