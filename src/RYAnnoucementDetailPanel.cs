using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The full view of one announcement post. Opening it marks the post viewed, so its "new" tag goes
/// when the list is refreshed; the close tap hands back to the list.
/// </summary>
public class RYAnnoucementDetailPanel : MonoBehaviour
{
	[SerializeField] private GameObject mLikedMark;

	private RYAnnouncementInfo mInfo;
	private RYUIAnnoucements mScreen;

	public void Intialize(RYAnnouncementInfo inInfo, RYUIAnnoucements inScreen)
	{
		mInfo = inInfo;
		mScreen = inScreen;
		RYUserConfigManager.SharedInstance().AddViewedAnnouncementIds(new List<ushort> { inInfo.Id });
		mLikedMark.SetActive(RYUserConfigManager.SharedInstance().isUserLikedAnnoucementId(inInfo.Id));
	}

	public void OnClickClose()
	{
		mScreen.CloseAnnouncementPanel();
	}
}
