using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;

/// <summary>
/// The announcements: fetched from the game server (RYServerInterface.GetAllAnnoucements, the
/// posts in the answer's "announcements" list), kept for the session, and shown by
/// RYUIAnnoucements with the limits of the annoucement_config configuration file: {
/// "max_banners", "max_posts_on_launch", "max_posts_on_load_more", "refresh_minutes" }. Also
/// downloads the images the screens show. Created under RYUtilityManagerController.
/// </summary>
public class RYAnnouncementManager : MonoBehaviour
{
	private static RYAnnouncementManager mGlobalRef;
	private List<RYAnnouncementInfo> mAnnouncements;
	private DateTime mLastUpdateTime;

	/// <summary>
	/// Raised when an image download ends: its url and the texture, or null when it failed.
	/// </summary>
	public event Action<string, Texture2D> AnnoucementImageDownloadComplete;

	/// <summary>
	/// Whether the level map shows that there are posts the player has not seen.
	/// </summary>
	public bool ShowIndicator { get; set; }

	public static RYAnnouncementManager Instance
	{
		get
		{
			if (mGlobalRef == null)
			{
				GameObject manager = new GameObject("RYAnnouncementManager");
				manager.transform.SetParent(RYUtilityManagerController.GetController().transform);
				mGlobalRef = manager.AddComponent<RYAnnouncementManager>();
			}
			return mGlobalRef;
		}
	}

	private int ConfigValue(string inKey)
	{
		return Convert.ToInt32(RYConfigManager.Get(RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eAnnoucementConfig), inKey) ?? 0);
	}

	public int MaxBannersToDisplay { get { return ConfigValue("max_banners"); } }
	public int MaxPostOnLaunch { get { return ConfigValue("max_posts_on_launch"); } }
	public int MaxPostsOnLoadMore { get { return ConfigValue("max_posts_on_load_more"); } }

	/// <summary>
	/// True until the posts are fetched in this session, and again once "refresh_minutes" have
	/// passed since, when the config sets them.
	/// </summary>
	public bool IsUpdateAnnouncementConfigRequired
	{
		get
		{
			int refreshMinutes = ConfigValue("refresh_minutes");
			return mAnnouncements == null || (refreshMinutes > 0 && (DateTime.Now - mLastUpdateTime).TotalMinutes >= refreshMinutes);
		}
	}

	/// <summary>
	/// Fetches the posts and tells inCallback whether that worked. With inMarkNewPosts, posts the
	/// player has not viewed turn ShowIndicator on.
	/// </summary>
	public void UpdateAnnoucemntConfig(Action<bool> inCallback, bool inMarkNewPosts = false)
	{
		RYServerInterface.SharedInstance().GetAllAnnoucements((RYServerResponse response) =>
		{
			Dictionary<string, object> data = response.m_data as Dictionary<string, object>;
			object posts = null;
			bool success = response.m_status == eResponseStatus.Success && data != null && data.TryGetValue("announcements", out posts) && posts is List<object>;
			if (success)
			{
				mAnnouncements = new List<RYAnnouncementInfo>();
				foreach (object post in (List<object>)posts)
				{
					if (post is Dictionary<string, object>)
						mAnnouncements.Add(new RYAnnouncementInfo((Dictionary<string, object>)post));
				}
				mLastUpdateTime = DateTime.Now;
				if (inMarkNewPosts)
				{
					List<ushort> viewed = RYUserConfigManager.SharedInstance().GetListOfViewedAnnouncementIds();
					ShowIndicator = ShowIndicator || mAnnouncements.Exists(a => !viewed.Contains(a.Id));
				}
			}
			if (inCallback != null)
				inCallback(success);
		});
	}

	public List<ushort> GetAllAnnoucementsIds()
	{
		return (mAnnouncements ?? new List<RYAnnouncementInfo>()).ConvertAll(a => a.Id);
	}

	/// <summary>
	/// The main posts (AnnouncementType.eMainPost), shown as big banners.
	/// </summary>
	public List<RYAnnouncementInfo> GetAllBigBannerAnnoucements()
	{
		return (mAnnouncements ?? new List<RYAnnouncementInfo>()).FindAll(a => a.AnnoucementType == AnnouncementType.eMainPost);
	}

	public List<RYAnnouncementInfo> GetAllExceptBigBannerAnnoucements()
	{
		return (mAnnouncements ?? new List<RYAnnouncementInfo>()).FindAll(a => a.AnnoucementType != AnnouncementType.eMainPost);
	}

	public void DownloadAnnoucemntImage(string inUrl)
	{
		StartCoroutine(DownloadImage(inUrl));
	}

	private IEnumerator DownloadImage(string inUrl)
	{
		WWW www = new WWW(inUrl);
		yield return www;
		Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
		if (AnnoucementImageDownloadComplete != null)
			AnnoucementImageDownloadComplete(inUrl, texture);
	}
}
