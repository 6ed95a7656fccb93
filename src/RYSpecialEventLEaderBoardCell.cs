/*
 * Fills one leaderboard row from a friend entry and its rank, puts a crown on rank 1, and marks
 * the signed-in Facebook user's own row. It then asks the Facebook manager for the profile
 * picture, which is applied later through OnProfilePictureArrived.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYSpecialEventLEaderBoardCell : MonoBehaviour
{
	[SerializeField] Image m_profilePic;
	[SerializeField] TextMeshProUGUI m_userRank;
	[SerializeField] TextMeshProUGUI m_userScore;
	[SerializeField] TextMeshProUGUI m_playerName;
	[SerializeField] Image mCrownImage;
	[SerializeField] Sprite mGoldBorder;
	[SerializeField] Image mNormalBorder;
	[SerializeField] Image mCurrentUserCell;

	string m_id;

	/// <summary>
	/// Null until InitializeCell stores the entry's Facebook id.
	/// </summary>
	public string FB_ID{
		get{
			return m_id;
		}
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void InitializeCell(RYLeaderboardFriendInfo leaderbordFriendInfo, int rank)
	{
		m_userRank.text = rank.ToString ();
		m_playerName.text = leaderbordFriendInfo.GetName;
		// The "n0" format adds group separators with no decimals, so 12345 shows as "12,345" in
		// English cultures.
		m_userScore.text = leaderbordFriendInfo.GetScore.ToString ("n0");
		m_id = leaderbordFriendInfo.GetFbId;

		if (rank == 1) {
			mCrownImage.gameObject.SetActive (true);
		} else {
			mCrownImage.gameObject.SetActive (false);
		}
		// Only the signed-in user's own row gets "you", the gold border and the tinted background.
		if (RYFacebookManager.SharedInstance().CurrentUser != null && m_id == RYFacebookManager.SharedInstance().CurrentUser.mFbID) {
			m_playerName.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("you");
			mNormalBorder.sprite = mGoldBorder;
			Color tempColor = new Color (255.0f, 0, 0, 255.0f);
			mCurrentUserCell.color = tempColor;	
		}
		RYFacebookManager.SharedInstance().GetFacebookProfilePic(m_id);
	}
	public void OnProfilePictureArrived(Texture2D image){
		// Builds a sprite from the whole texture with a centred pivot.
		Sprite _p = Sprite.Create(image, new Rect(0f, 0f, image.width, image.height), new Vector2(0.5f,0.5f));
		m_profilePic.sprite = _p;
	}
}
