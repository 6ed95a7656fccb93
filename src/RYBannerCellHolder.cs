using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The row of big banner posts at the top of the announcements list, one banner a post up to the
/// configured number, scrolled sideways when there is more than one.
/// </summary>
public class RYBannerCellHolder : MonoBehaviour
{
	[SerializeField] private ScrollRect mScrollRect;
	[SerializeField] private RYAnnoucementBaseUnit mBannerUnitPrefab;

	private int mBannerCount;

	public void Initialize(List<RYAnnouncementInfo> inBanners, int inMaxBanners, RYUIAnnoucements inScreen)
	{
		mBannerCount = 0;
		for (int i = 0; i < inBanners.Count && i < inMaxBanners; i++)
		{
			RYAnnoucementBaseUnit banner = Instantiate(mBannerUnitPrefab);
			banner.transform.SetParent(mScrollRect.content, false);
			banner.transform.localScale = Vector3.one;
			banner.Intialize(inBanners[i], inScreen);
			mBannerCount++;
		}
	}

	public void SetScrollProperties()
	{
		mScrollRect.vertical = false;
		mScrollRect.horizontal = mBannerCount > 1;
	}
}
