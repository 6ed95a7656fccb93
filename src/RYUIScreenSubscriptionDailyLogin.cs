using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// A subscriber's daily gold, shown by the level map's pop-up pass once
/// RYSubscriptionManager.GoldAwardCountForCurrentDay finds it due (that call marks the day as given). The
/// pack's daily gold is credited as the screen shows; the pass goes on when it closes.
/// </summary>
public class RYUIScreenSubscriptionDailyLogin : RYUserInterface
{
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_goldCountText;

	public override void OnDialogueEntryAnimationStarted()
	{
		int gold = RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_GOLD;
		RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + gold);
		RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(gold, "subscription_daily_gold");

		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription");
		m_goldCountText.text = "+" + gold;
		base.OnDialogueEntryAnimationStarted();
	}

	public override void OnBackButtonClick()
	{
		RYUserInterface levelMapUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
		if (levelMapUI != null)
			levelMapUI.gameObject.GetComponent<RYLevelMapScreen>().PrePointerChecks();
		base.OnBackButtonClick();
	}
}
