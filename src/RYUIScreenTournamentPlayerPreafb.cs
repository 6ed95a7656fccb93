/*
 * Fills one leaderboard row, reused for three kinds of row: a crew member, a crew, or a player in
 * an individual tournament. Each initializer sets the name, score and rank display and shows or
 * hides the reward panel. Ranks 1 to 3 use the crown image with a bare number, and lower ranks use
 * the other image with a "#" prefix. The stored mPlayerID or mCrewID decides, through
 * GetPanelColorForRank, whether the row gets the highlight color for the local player or crew.
 */
using UnityEngine;
using Almevia.UserInterface;
using UnityEngine.UI;
using TMPro;
using ZaldaLia.ClanSystem;

public class RYUIScreenTournamentPlayerPreafb : MonoBehaviour
{
    [SerializeField] private Text m_playerNameText = null;
    [SerializeField] private TextMeshProUGUI m_playerRoleText = null;
    [SerializeField] private TextMeshProUGUI m_badgeRankText = null;
    [SerializeField] private TextMeshProUGUI m_playerScoreText = null;
    [SerializeField] private Image m_playerCrownImage = null;
    [SerializeField] private Image m_playerOtherImage = null;
    [SerializeField] private Image m_mainPanelImage = null;

    [SerializeField] private GameObject mRewardPanel = null;
    [SerializeField] private TextMeshProUGUI mRewardText = null;
    [SerializeField] private Image mRewardImage = null;

    /// <summary>
    /// Set only by InitializeMember; when non-empty, GetPanelColorForRank compares it with the
    /// local player ID and ignores mCrewID.
    /// </summary>
    private string mPlayerID;
    /// <summary>
    /// Set by InitializeCrew and InitializIndiviCell; it is used for the color only while mPlayerID
    /// is empty.
    /// </summary>
    private string mCrewID;

    public void InitializeMember(string inPlayerID, string inPlayerName, long inScore, int inBadgeRank, Sprite inRankSprite = null)
    {
        mPlayerID = inPlayerID;

        m_playerNameText.color = Color.white;
        // The local player's own row shows the localized "you" label instead of a name, drawn in
        // black from rank 4 down.
        if (mPlayerID != ClanManager.Instance.PlayerID)
        {
            m_playerNameText.text = inPlayerName;
        }
        else
        {
            m_playerNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_you");
            if (inBadgeRank > 3)
            {
                m_playerNameText.color = Color.black;
            }
        }

        MemberInfo memberInfo = ClanManager.Instance.GetMemberInfoById(inPlayerID);
        if (memberInfo != null)
        {
            // Leaders and ex-leaders get the role label, and the name is moved up 26 units from
            // its current position to make room for it.
            if (memberInfo.Role == MemberRole.EX_LEADER || memberInfo.Role == MemberRole.LEADER)
            {
                m_playerRoleText.gameObject.SetActive(true);
                Vector3 localPos = m_playerNameText.transform.localPosition;
                m_playerNameText.transform.localPosition = new Vector3(localPos.x, (localPos.y + 26), localPos.z);
                m_playerRoleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_leader");
            }
            else
            {
                m_playerRoleText.gameObject.SetActive(false);
            }
        }
        m_playerScoreText.text = inScore.ToString();
        m_mainPanelImage.color = GetPanelColorForRank();
        // E.g. rank 2 shows "2" on the crown image and rank 7 shows "#7" on the other image; the
        // given sprite goes on whichever image is active.
        if (inBadgeRank <= 3)
        {
            m_playerCrownImage.gameObject.SetActive(true);
            m_playerOtherImage.gameObject.SetActive(false);
            m_badgeRankText.text = inBadgeRank.ToString();
            m_playerCrownImage.sprite = inRankSprite;
        }
        else
        {
            m_playerCrownImage.gameObject.SetActive(false);
            m_playerOtherImage.gameObject.SetActive(true);
            m_badgeRankText.text = "#" + inBadgeRank.ToString();
            m_playerOtherImage.sprite = inRankSprite;
        }

        // This method never shows a reward, so the panel is hidden whenever it is assigned.
        if (mRewardPanel != null)
        {
            mRewardPanel.SetActive(false);
        }
    }

    public void InitializeCrew(string inCrewID, string inCrewName, long inScore, int inBadgeRank, Sprite inRankSprite = null, int inRewardCount = 0,
        Sprite inRewardSprite = null)
    {
        mCrewID = inCrewID;

        m_playerNameText.color = Color.white;
        m_playerNameText.text = inCrewName;
        // The role text is emptied, but its object's active state is left as it was.
        m_playerRoleText.text = string.Empty;
        m_playerScoreText.text = inScore.ToString();
        m_mainPanelImage.color = GetPanelColorForRank();
        if (inBadgeRank <= 3)
        {
            m_playerCrownImage.gameObject.SetActive(true);
            m_playerOtherImage.gameObject.SetActive(false);
            m_badgeRankText.text = inBadgeRank.ToString();
            m_playerCrownImage.sprite = inRankSprite;
        }
        else
        {
            m_playerCrownImage.gameObject.SetActive(false);
            m_playerOtherImage.gameObject.SetActive(true);
            m_badgeRankText.text = "#" + inBadgeRank.ToString();
            m_playerOtherImage.sprite = inRankSprite;
        }

        // The reward panel shows only with both a positive count and a sprite, e.g. count 3 with a
        // sprite shows "3"; a count of 0 or a null sprite hides it.
        if (inRewardCount > 0 && inRewardSprite != null)
        {
            mRewardImage.sprite = inRewardSprite;
            mRewardPanel.SetActive(true);
            mRewardText.text = inRewardCount.ToString();
        }
        else
        {
            mRewardPanel.SetActive(false);
        }
    }

    public void InitializIndiviCell(string inCrewID, string inPlayerName, string inCrewName, long inScore, int inBadgeRank, Sprite inRankSprite = null, int inRewardCount = 0,
        Sprite inRewardSprite = null)
    {
        mCrewID = inCrewID;

        m_playerNameText.color = Color.white;
        // Here the local-player check compares inCrewID with the individual tournament manager's
        // UID, not with ClanManager's player ID.
        if (RYIndividualTournamentManager.Instance.GetUID() != inCrewID)
        {
            m_playerNameText.text = inPlayerName;
        }
        else
        {
            m_playerNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_you");
            if (inBadgeRank > 3)
            {
                m_playerNameText.color = Color.black;
            }
        }

        // A non-empty crew name takes the role label's place, with the name shifted up 26 units as
        // for leaders.
        if (!string.IsNullOrEmpty(inCrewName))
        {
            m_playerRoleText.gameObject.SetActive(true);
            Vector3 localPos = m_playerNameText.transform.localPosition;
            m_playerNameText.transform.localPosition = new Vector3(localPos.x, (localPos.y + 26), localPos.z);
            m_playerRoleText.text = inCrewName;
        }
        else
        {
            m_playerRoleText.gameObject.SetActive(false);
        }
        m_playerScoreText.text = inScore.ToString();
        m_mainPanelImage.color = GetPanelColorForRank();
        if (inBadgeRank <= 3)
        {
            m_playerCrownImage.gameObject.SetActive(true);
            m_playerOtherImage.gameObject.SetActive(false);
            m_badgeRankText.text = inBadgeRank.ToString();
            m_playerCrownImage.sprite = inRankSprite;
        }
        else
        {
            m_playerCrownImage.gameObject.SetActive(false);
            m_playerOtherImage.gameObject.SetActive(true);
            m_badgeRankText.text = "#" + inBadgeRank.ToString();
            m_playerOtherImage.sprite = inRankSprite;
        }

        if (inRewardCount > 0 && inRewardSprite != null)
        {
            mRewardImage.sprite = inRewardSprite;
            mRewardPanel.SetActive(true);
            mRewardText.text = inRewardCount.ToString();
        }
        else
        {
            mRewardPanel.SetActive(false);
        }
    }

    /// <summary>
    /// The color depends only on the stored IDs, not on the rank. The default is RGB (226, 144,
    /// 255) and the highlight is (255, 143, 238) on a 0–255 scale, both fully opaque.
    /// </summary>
    private Color GetPanelColorForRank()
    {
        Color color = new Color(226f / 255f, 144f / 255f, 1, 1f);
        if (!string.IsNullOrEmpty(mPlayerID))
        {
            if (mPlayerID.Equals(ClanManager.Instance.PlayerID))
            {
                color = new Color(1, 143f / 255f, 238f / 255f, 1f);
            }
        }
        else if (!string.IsNullOrEmpty(mCrewID))
        {
            // Reached only when mPlayerID is empty; a row matching the local crew's ClanID gets
            // the highlight.
            if (mCrewID.Equals(ClanManager.Instance.ClanID))
            {
                color = new Color(1, 143f / 255f, 238f / 255f, 1f);
            }
        }
        return color;
    }
}
