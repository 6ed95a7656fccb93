using UnityEngine;

/// <summary>
/// One post in the announcements list (an image post or a text-only post). It shows a "new" tag
/// until the post has been viewed and a mark when the player liked it; a tap opens the post's detail
/// panel on the screen.
/// </summary>
public class RYAnnoucementBaseUnit : MonoBehaviour
{
	[SerializeField] private GameObject mNewTag;
	[SerializeField] private GameObject mLikedMark;

	private RYAnnouncementInfo mInfo;
	private RYUIAnnoucements mScreen;

	public void Intialize(RYAnnouncementInfo inInfo, RYUIAnnoucements inScreen)
	{
		mInfo = inInfo;
		mScreen = inScreen;
		RefreshPanel();
	}

	public void RefreshPanel()
	{
		if (mInfo == null)
		{
			return;
		}
		mNewTag.SetActive(!RYUserConfigManager.SharedInstance().GetListOfViewedAnnouncementIds().Contains(mInfo.Id));
		mLikedMark.SetActive(RYUserConfigManager.SharedInstance().isUserLikedAnnoucementId(mInfo.Id));
	}

	public void OnClickUnit()
	{
		mScreen.DisplayLongDescriptionAnnouncementPanel(mInfo);
	}
}
