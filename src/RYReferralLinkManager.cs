using System;
using Almevia;

/// <summary>
/// Refer a friend: the gold waiting for a player who installed the game from a friend's link
/// (GET_INSTALL_REWARD) and for the friends who installed from this player's link
/// (GET_REFERRAL_REWARD), and sharing the player's link. Links and their credits belong to the
/// link service (the Branch SDK whose enums are in the game); that SDK is not part of this build,
/// so no link session opens, no credit arrives and a share answers false. Redeeming a waiting
/// reward clears it and reports the claim.
/// </summary>
public class RYReferralLinkManager
{
    private static RYReferralLinkManager mGlobalRef;
    private int mInstallReward;
    private int mReferralReward;
    private int mReferredUserCount;

    public static RYReferralLinkManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYReferralLinkManager();
        }
        return mGlobalRef;
    }

    public int GET_INSTALL_REWARD { get { return mInstallReward; } }
    public int GET_REFERRAL_REWARD { get { return mReferralReward; } }
    public int GetReferredUserCount() { return mReferredUserCount; }

    /// <summary>Opens the link session at launch and reads the credits waiting.</summary>
    public void InitializeReferralLink()
    {
        FetchCreditRewards(null);
    }

    /// <summary>Asks the link service for the credits; the callback gets whether it answered.</summary>
    public void FetchCreditRewards(Action<bool> inCallback)
    {
        if (inCallback != null) inCallback(false);
    }

    /// <summary>Creates the player's link and opens the share sheet; the callback gets whether it was shared.</summary>
    public void ShareReferralLink(Action<bool> inCallback)
    {
        if (inCallback != null) inCallback(false);
    }

    public void RedeemReward(ReferralRedeemType inType)
    {
        if (inType == ReferralRedeemType.eFirstInstallReward)
        {
            RYdeltaDNAManager.SharedInstance().ClaimedInstallRewardByLink(mInstallReward);
            RYLocalyticsManager.SharedInstance().ClaimedInstallRewardByLink(mInstallReward);
            RYAppsFlyerManager.SharedInstance().ClaimedInstallRewardByLink(mInstallReward);
            mInstallReward = 0;
        }
        else
        {
            RYdeltaDNAManager.SharedInstance().ClaimedRewardForReferral(mReferralReward);
            RYLocalyticsManager.SharedInstance().ClaimedRewardForReferral(mReferralReward);
            RYAppsFlyerManager.SharedInstance().ClaimedRewardForReferral(mReferralReward);
            mReferralReward = 0;
        }
    }
}
