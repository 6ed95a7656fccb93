/*
 * Renders one chef card. Given a card and a locked flag, it loads the chef's Spine skeleton,
 * switches between the grayscale and default materials, toggles the overlay and badge, tints the
 * background, and fills the level text and booster sprite. The owning stack calls updateCardColor
 * and SetIsFromGamePlay before updateCard, because updateCard reads the stored colors and the
 * gameplay flag. The locked state that updateCard records then gates badgeVisibility and
 * animateChef, so a locked card shows no badge and plays no booster animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Almevia;

public class RYCardUI : MonoBehaviour
{
    [SerializeField] Image m_chefBoosterImage;
    [SerializeField] GameObject m_overlay;
    [SerializeField] Image m_chefImage;
    [SerializeField] RYChefUI m_chefUI;
    [SerializeField] TMPro.TextMeshProUGUI m_chefLevel;
    private RYChefCard m_card;
    /// <summary>
    /// Starts true, so before the first updateCard the badge stays hidden and animateChef does
    /// nothing.
    /// </summary>
    private bool m_isLocked = true;
    [SerializeField] GameObject m_badge;
    [SerializeField] Material m_grayScaleMat;
    [SerializeField] Image m_cardBackground;
    [SerializeField] Material m_spineDefaultMat;
    /// <summary>
    /// Set only by updateCardColor. Until then both hold the default transparent black, so a
    /// background tinted before that call comes out transparent.
    /// </summary>
    private Color m_cardColor, m_lockedColor;
    /// <summary>
    /// When true, updateCard also replaces m_chefImage's sprite with the character sprite for the
    /// card's chef and level.
    /// </summary>
    private bool m_isFromGamePlay;
	public RYChefCard CARD
    {
        get { return m_card;}
    }
    public GameObject CHEF_SPINE
    {
        get { return m_chefUI.gameObject; }
    }

    public void animateChef()
    {
        if(!m_isLocked && m_chefUI != null)
            m_chefUI.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1f, null, true);
    }

    public void badgeVisibility(bool val)
    {
        // A locked card forces the badge off whatever val is.
        if(m_isLocked)
        {
            m_badge.SetActive(false);
        }
        else
        {
            m_badge.SetActive(val);
        }
    }

    public void updateCardColor(Color card,Color locked)
    {
        m_cardColor = card;
        m_lockedColor = locked;
    }

    public void SetIsFromGamePlay(bool val)
    {
        m_isFromGamePlay = val;
    }
    public void updateCard(RYChefCard card, bool isLocked = false)
    {
        m_isLocked = isLocked;
        m_card = card;
        // A null card clears the skeleton and changes nothing else. m_card is still set to null,
        // so CARD reports no card.
        if (card == null)
        {
            if (m_chefUI != null)
                m_chefUI.setSkeletonModelNull();
        }
        else
        {
            if (m_chefUI != null)
                m_chefUI.AssignChefProperties(card.CHEF_ID);
            if (isLocked)
            {
                if (m_overlay != null)
                    m_overlay.SetActive(true);
                badgeVisibility(false);
                if (m_chefUI != null)
				    {

                    // The same card object is reused across updates, so each branch sets the
                    // material explicitly. Locked cards get grayscale here and unlocked cards get
                    // the default material back below.
                    m_chefUI.PlayChefAnimation (ChefAnimationStatus.eIdleAnim, false, 0f, null, true);
					((m_chefUI.gameObject.GetComponent<Spine.Unity.SkeletonGraphic>()) as Graphic).material = m_grayScaleMat;
				    }
				// Without an assigned background, the first child's Image is tinted instead. The
				// empty catch ignores a missing child or Image, and the color is then left as it
				// was.
				if (m_cardBackground == null)
				{
					try
					{
						(this.transform.GetChild (0).GetComponent<Image> () as Graphic).color = m_lockedColor;
					}
					catch
					{
					}
				}
				else
					m_cardBackground.color = m_lockedColor;
            }
            else
            {
                if (m_overlay != null)
                    m_overlay.SetActive(false);
				// On low-end devices the idle animation starts with false and 0 as its second and
				// third arguments, instead of true and 1.
				if (RYUtilities.IS_LOW_END)
				{
					if (m_chefUI != null)
						m_chefUI.PlayChefAnimation (ChefAnimationStatus.eIdleAnim, false, 0f, null, true);
				}
				else
				{
					if (m_chefUI != null)
						m_chefUI.PlayChefAnimation (ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
				}
                    if (m_chefUI != null)
                        ((m_chefUI.gameObject.GetComponent<Spine.Unity.SkeletonGraphic>()) as Graphic).material = m_spineDefaultMat;
                if (m_cardBackground == null)
                {
                    try
                    {
                        (this.transform.GetChild(0).GetComponent<Image>() as Graphic).color = m_cardColor;
                    }
                    catch
                    {
                        
                    }
                }
                else
                    m_cardBackground.color = m_cardColor;
            }
            if (m_isFromGamePlay)
            {
                m_chefImage.sprite = RYCellDisplayManager.SharedInstance().getCharacterSprite(card.CHEF_ID,card.CHEF_LEVEL);
            }
			// The level text and booster sprite are refreshed for both locked and unlocked cards.
			m_chefLevel.text = card.CHEF_LEVEL.ToString();
            m_chefBoosterImage.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(card.CHEF_BOOSTER, card.CHEF_INGREDIENT, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            if (m_chefUI != null)
            {
                // Turning the chef object off and on again makes Unity run its components'
                // OnDisable and OnEnable, after the new skeleton and material are assigned.
                m_chefUI.gameObject.SetActive(false);
                m_chefUI.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Re-reads the chef's evolve and upgrade levels, looks up the booster range for that pair,
    /// writes both into the card, then shows the card's level. The card passed in is modified in
    /// place.
    /// </summary>
    public void UpdateChefLevel(RYChefCard card)
    {
        int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)card.CHEF_ID);
        int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)card.CHEF_ID);
        int boosterRange = RYChefDetailManager.SharedInstance().GetChefUpgradeData(card.CHEF_ID,
            ChefParam.eBoosterRange, upgradeLevel, evolveLevel);
        card.UpdateChefAfterInGameUpgrad(evolveLevel,boosterRange);
        m_chefLevel.text = card.CHEF_LEVEL.ToString();
    }
}
