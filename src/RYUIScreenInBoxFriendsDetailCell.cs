/*
 * Shows one friend-gift inbox row. InitializeCell fills the header and description from the gift's
 * type and status, and stores the friend and object ids. Unless the id is "bob", it also asks the
 * Facebook manager for the profile picture, and OnProfilePictureArrived later turns the returned
 * texture into the row's sprite. Selection is a toggle shown by a sprite, and taps report back to
 * the owning inbox screen so it can update its select-all state.
 */
using Almevia;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYUIScreenInBoxFriendsDetailCell : MonoBehaviour {
	[SerializeField] TextMeshProUGUI m_headerText;
	[SerializeField] TextMeshProUGUI m_descriptionText;
	[SerializeField] Image m_profilePic;
	[SerializeField] Image m_msgtypeImage;
	[SerializeField] GameObject m_selectSprite;
	[SerializeField] Sprite m_lifeRecievdSprite;
	[SerializeField] Sprite m_lifeAskedSprite;
	RYUIScreenFBInBox m_inboxFBUIScreen = null;
	bool m_isSelected = false;
	public bool IS_SELECTED {
		get { return m_isSelected; }
	}
	string m_id;
	public string FB_ID {
		get { return m_id; }
	}
	string m_objectID;
	public string FB_OBJECT_ID {
		get { return m_objectID; }
	}
	RYGiftInfo m_giftInfo;
	public RYGiftInfo ITEM_GIFT_INFO {
		get { return m_giftInfo; }
	}
	public void InitializeCell (RYUIScreenFBInBox inboxFBUIScreen, RYGiftInfo info) {
		// New cells start selected. SelectCell only updates the flag and tick sprite and never
		// notifies the screen.
		SelectCell (true);
		m_inboxFBUIScreen = inboxFBUIScreen;
		m_giftInfo = info;
		SetUIforType (info.GetItemType, info.GetItemStatus,info.GetFriendName,info.GetGender);
		m_id = info.GetFriendId;
		m_objectID = info.GetObjId;
		if (!m_id.Equals("bob")) {
			RYFacebookManager.SharedInstance().GetFacebookProfilePic (m_id);
		}
	}

	void SetUIforType (SocialItem msgType, SocialItemStatus msgStatus, string name,FbGenderType gender) {
		string title = string.Empty;
		string description = string.Empty;
		// The gender key is chosen up front but only used for a requested life, and any gender
		// other than eMale gets the female text.
		string genderDesc = (gender == FbGenderType.eMale) ? "life_asked_desc_male" : "life_asked_desc_female";
		switch (msgType) {
		case SocialItem.eLifes:
			switch (msgStatus) {
			case SocialItemStatus.eApproved:
				title = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_recieved");
				m_msgtypeImage.sprite = m_lifeRecievdSprite;
				description = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_recieved_desc");
				break;
			case SocialItemStatus.eRequested:
				title = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_asked");
				m_msgtypeImage.sprite = m_lifeAskedSprite;
				description = RYLocalizationManager.SharedInstance ().getLocalizedString (genderDesc);
				break;
			}
			break;
		case SocialItem.eMoves:
			break;
		}
		m_headerText.text = title;
		// Both texts are always written, so an unmatched type or status leaves an empty title and
		// a description holding only the coloured name.
		m_descriptionText.text = string.Format("<size=35><color=#D9BA7BFF>{0}</color></size> <color=#DFACE2FF>{1}</color>",name,description);
	}

	public void OnProfilePictureArrived(Texture2D image) {
		Sprite sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
		m_profilePic.sprite = sprite;
	}

	public void OnClickFriendsCell () {
		// A tap flips the selection. Selecting asks the screen to recheck its cells, and
		// deselecting clears its select-all tick. Before InitializeCell the screen reference is
		// null and only the sprite changes.
		m_isSelected = !m_isSelected;
		m_selectSprite.SetActive (m_isSelected);
		if(m_inboxFBUIScreen != null) {
			if (m_isSelected) {
				m_inboxFBUIScreen.CheckSelectedCells ();
			} else {
				m_inboxFBUIScreen.RemoveSelectAllTick ();
			}
		}
	}
	public void SelectCell (bool isSelected) {
		m_isSelected = isSelected;
		m_selectSprite.SetActive (m_isSelected);
	}
}
