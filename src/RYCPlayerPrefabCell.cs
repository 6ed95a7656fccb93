/*
 * Fills one crew member row: the name (or the localized "you" label for the local player), the
 * leader badge, rank, score, helps and a panel tint. InitializeMember may run again on the same
 * cell, so each call resets the name color, name position and kick panel before applying the new
 * row. Clicking the row toggles the kick panel, and its button opens the kick confirmation screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZaldaLia.ClanSystem;
using Almevia;
using TMPro;

public class RYCPlayerPrefabCell : MonoBehaviour
{
	[SerializeField]
	private Text m_playerNameText = null;

	[SerializeField]
	private TextMeshProUGUI m_playerRoleText = null;

	[SerializeField]
	private Image m_playerCrownImage = null;

	[SerializeField]
	private Image m_playerOtherImage = null;

	[SerializeField]
	private TextMeshProUGUI m_playerRankingText = null;

	[SerializeField]
	private TextMeshProUGUI m_helpsText = null;

	[SerializeField]
	private TextMeshProUGUI m_helpsCountText = null;

	[SerializeField]
	private TextMeshProUGUI m_levelText = null;

	[SerializeField]
	private TextMeshProUGUI m_levelCountText = null;

	[SerializeField]
	private Image m_mainPanelImage = null;

	[SerializeField]
	private Button m_thisButton = null;

	[SerializeField]
	private GameObject m_KickPanel = null;

	/// <summary>
	/// Kept for the kick request and for the own-row color check in GetPanelColorForRank.
	/// </summary>
	private string mPlayerID;
	private string mPlayerName;
	private RYUIScreenChefCrew mParentUI;
	/// <summary>
	/// The name's layout position is captured on the first InitializeMember and restored on every
	/// later call.
	/// </summary>
	private bool mNameBasePosSet;
	private Vector3 mNameBasePos;

	public void InitializeMember(string inPlayerID, string inPlayername, Role inRole, int inRanking, long inScore,long inHelpsGiven = 0,RYUIScreenChefCrew inParentUI = null,Sprite mPlayerImageSprite = null)
	{
		mPlayerID = inPlayerID;
		mParentUI = inParentUI;
		mPlayerName = inPlayername;

		m_helpsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_helps");					
		m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_level");					
		m_playerNameText.color = Color.white;
		if (!mNameBasePosSet)
		{
			mNameBasePos = m_playerNameText.transform.localPosition;
			mNameBasePosSet = true;
		}
		m_playerNameText.transform.localPosition = mNameBasePos;

		if (mPlayerID != ClanManager.Instance.PlayerID)
		{		
			m_playerNameText.text = inPlayername;
		}
		else
		{			
			m_playerNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_you");
			// For the local player outside the top three the name turns black; the white set above
			// covers every other case.
			if (inRanking > 3)
			{
				m_playerNameText.color = Color.black;
			}			
		}

		if (inRole == Role.eAdmin)
		{			
			m_playerRoleText.gameObject.SetActive(true);
			// This shifts the name up by 30 from its original position, so calling it again on the
			// same cell for an admin keeps the name in the same place.
			Vector3 pos = mNameBasePos;
			m_playerNameText.transform.localPosition = new Vector3(pos.x, pos.y + 30f, pos.z);

			m_playerRoleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_leader");			
		}
		else
		{			
			m_playerRoleText.gameObject.SetActive(false);
		}

		// Ranks 1 to 3 use the crown image and a bare number, while higher ranks use the other
		// image with a "#" prefix, so 7 shows "#7". The sprite goes to whichever image is shown.
		if (inRanking <= 3)
		{			
			m_playerCrownImage.gameObject.SetActive(true);
			m_playerOtherImage.gameObject.SetActive(false);

			m_playerRankingText.text = inRanking.ToString();
			m_playerCrownImage.sprite = mPlayerImageSprite;
		}
		else
		{			
			m_playerCrownImage.gameObject.SetActive(false);
			m_playerOtherImage.gameObject.SetActive(true);

			m_playerRankingText.text = "#" + inRanking.ToString();
			m_playerOtherImage.sprite = mPlayerImageSprite;
		}

		// inScore is what the level field displays.
		m_levelCountText.text = inScore.ToString();
		m_helpsCountText.text = inHelpsGiven.ToString();
		m_mainPanelImage.color = GetPanelColorForRank();

		// The row is clickable only for an admin looking at someone else's row. When no parent
		// screen was given, the button state is left untouched.
		if (null != m_thisButton && null != mParentUI)
		{
			m_thisButton.interactable = (ClanManager.Instance.CurrentRole == Role.eAdmin && ClanManager.Instance.PlayerID != mPlayerID);
		}

		if (null != m_KickPanel)
		{
			m_KickPanel.SetActive(false);
		}

	}

	public void OnClickThisItem()
	{
		if (null != m_KickPanel)
		{
			m_KickPanel.SetActive(!m_KickPanel.activeSelf);
		}
	}

	public void OnClickKick()
	{
		// Passes id and name as a pair so the confirm screen can both target and name the member.
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.ConfirmKickPlayer, new KeyValuePair<string, string>(mPlayerID, mPlayerName));
	}

	/// <summary>
	/// The color depends only on whether this row is the local player, who gets a distinct tint;
	/// the rank is not used.
	/// </summary>
	public Color GetPanelColorForRank()
	{
		Color retVal = new Color(226.0f / 255.0f, 144.0f / 255.0f, 1, 1);

		if (mPlayerID.Equals(ClanManager.Instance.PlayerID))
		{
				retVal = new Color(1, 143.0f / 255.0f, 238.0f / 255.0f, 1);				
		}

		return retVal;
	}
}
