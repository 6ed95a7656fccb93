/*
 * Shows one leaderboard row: rank, name, score with grouped digits, and a profile picture
 * requested from the Facebook manager. The signed-in user's row gets the gold border, its own name
 * tint and the localized "you" label in place of the name. Every other row gets the blue border
 * and a different tint. The picture arrives later through OnProfilePictureArrived.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenHighScoreCell : MonoBehaviour {

    [SerializeField] private TextMeshProUGUI m_rank = null;
    [SerializeField] private TextMeshProUGUI m_name = null;
    [SerializeField] private TextMeshProUGUI m_score = null;
    [SerializeField] private Image m_profilePic = null;
    [SerializeField] private Image m_profilePicBorder = null;
    [SerializeField] private Sprite m_blueBorder = null;
    [SerializeField] private Sprite m_goldBorder = null;

    private string m_id;

    public string FB_ID
    {
        get { return m_id; }
    }

    public void InitializeCell(RYLeaderboardFriendInfo leaderbordFriendInfo, int rank)
    {
        m_rank.text = rank.ToString();
        m_name.text = leaderbordFriendInfo.GetName;
        // The "n0" format groups digits and shows no decimals; for example, 1234567 shows as
        // 1,234,567 under an English culture.
        m_score.text = leaderbordFriendInfo.GetScore.ToString("n0");
        m_id = leaderbordFriendInfo.GetFbId;

        // The score colour is set to white on every call, whatever it was before.
        m_score.color = Color.white;
        // The null check covers the case where no user is signed in, and then no row is treated as
        // the player's.
        if ((RYFacebookManager.SharedInstance().CurrentUser != null) && (m_id == RYFacebookManager.SharedInstance().CurrentUser.mFbID))
        {
            m_profilePicBorder.sprite = m_goldBorder;
            m_name.color = new Color(255f / 255f, 219f / 255f, 109f / 255f, 255f / 255f);
            m_name.text = RYLocalizationManager.SharedInstance().getLocalizedString("you");
        }
        else
        {
            m_profilePicBorder.sprite = m_blueBorder;
            m_name.color = new Color(134f / 255f, 236f / 255f, 240f / 255f, 255f / 255f);
        }

        RYFacebookManager.SharedInstance().GetFacebookProfilePic(m_id);
    }

    public void OnProfilePictureArrived(Texture2D image)
    {
        // The image field is checked here as well, so a missing reference just skips the update.
        if (image != null && m_profilePic!= null)
        {
            Sprite _sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            m_profilePic.sprite = _sprite;
        }
    }
}
