/*
 * One selectable friend row on the ask-for-lives screen. InitializeCell marks the row selected,
 * stores the id and name, and asks the Facebook manager for the profile picture, which arrives
 * later through OnProfilePictureArrived. A tap toggles the selection and reports the change back
 * to the owning screen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenFriendsDetailCell : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_name = null;
    [SerializeField] private Image m_profilePic = null;
    [SerializeField] private GameObject m_selectSprite = null;

    private RYUIScreenAskForLives m_askFriendsUIScreen;

    private bool m_isSelected;

    private string m_id;
    private string m_fbName;

    public bool IS_SELECTED
    {
        get { return m_isSelected; }
    }

    public string FB_ID
    {
        get { return m_id; }
    }

    public string FB_NAME
    {
        get { return m_fbName; }
    }

    public void InitializeCell(RYUIScreenAskForLives askFriendsUIScreen, string id, string name)
    {
        // A new row starts selected, so the friend is included until the player deselects it.
        SelectCell(true);
        m_askFriendsUIScreen = askFriendsUIScreen;
        m_fbName = name;
        m_name.text = name;
        m_id = id;
        // Only the id is passed. The picture comes back through OnProfilePictureArrived, and a
        // null texture leaves the current image in place.
        RYFacebookManager.SharedInstance().GetFacebookProfilePic(id);
    }

    public void OnProfilePictureArrived(Texture2D image)
    {
        if (image != null)
        {
            Sprite _sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            m_profilePic.sprite = _sprite;
        }
    }

    public void OnClickFriendsCell()
    {
        m_isSelected = !m_isSelected;
        m_selectSprite.SetActive(m_isSelected);

        // The screen hears of a change only if a reference was given at initialisation, while
        // SelectCell never notifies it.
        if (m_askFriendsUIScreen != null)
        {
            if(m_isSelected == true)
                m_askFriendsUIScreen.CheckSelectedCells();
            else
                m_askFriendsUIScreen.RemoveSelectAllTick();
        }

    }

    public void SelectCell(bool isSelected)
    {
        m_isSelected = isSelected;
        m_selectSprite.SetActive(m_isSelected);
    }
}
