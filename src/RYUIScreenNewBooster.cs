using System;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The booster that unlocks at the level the player is about to play, shown by the level map's pop-up pass
/// after that level's first win (data: its VirtualPurchaseItems id). The booster's "quantity" from
/// virtual_items_details is credited as the screen shows; the pass goes on when it closes.
/// </summary>
public class RYUIScreenNewBooster : RYUserInterface
{
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_descriptionText;
	[SerializeField] private TextMeshProUGUI m_countText;
	[SerializeField] private Image m_boosterImage;

	private VirtualPurchaseItems m_itemId;

	public override void UpdateDetails(object data)
	{
		m_itemId = (VirtualPurchaseItems)Convert.ToInt32(data);
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		int count = Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eQuantity));
		RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_itemId, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_itemId) + count, true);

		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eName).ToString());
		m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_itemId, VirtualItemsParam.eDescription).ToString());
		m_countText.text = string.Format("x{0}", count);
		m_boosterImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(m_itemId);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_new_ingame_booster_unlock);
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
