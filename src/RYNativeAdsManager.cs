/*
 * Keeps one shared set of native-ad loaders for three screens (achievements, Facebook inbox, level
 * map), each loader bound to one placement ID. Initialize stores the canvas and builds the loaders
 * once; after that a repeating five-second check rebuilds them all when the configured refresh
 * time has passed and the gameplay screen is showing. Callers ask isNativeAdsAvailable, take a
 * slot from GetNativeAdsIndex and fetch that loader with GetNativeAdsDetails. Each area keeps its
 * own round-robin index over its loader list. Initialize must run before the query methods, since
 * the loader lists are created only then.
 */
using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;

public class RYNativeAdsManager : MonoBehaviour
{
	/// <summary>
	/// Lazily created singleton. Unity's overloaded null check also treats a destroyed component as
	/// null, so SharedInstance then builds a fresh one.
	/// </summary>
	private static RYNativeAdsManager mGlobalRef;

	private DateTime m_startTime;

	private string[] PlacementID_Achievements = new string[2]
	{
		"YOUR_ACHIEVEMENTS_PLACEMENT_ID_1",
		"YOUR_ACHIEVEMENTS_PLACEMENT_ID_2"
	};

	private string[] PlacementID_FBInbox = new string[2]
	{
		"YOUR_FBINBOX_PLACEMENT_ID_1",
		"YOUR_FBINBOX_PLACEMENT_ID_2"
	};

	private string[] PlacementID_LevelMap = new string[1]
	{
		"YOUR_LEVELMAP_PLACEMENT_ID_1"
	};

	public List<RYNativeAdsLoadandCache> m_nativeAdLoader_Achievements;

	public List<RYNativeAdsLoadandCache> m_nativeAdLoader_FBInbox;

	public List<RYNativeAdsLoadandCache> m_nativeAdLoader_LevelMap;

	private TimeSpan m_span;

	private int m_native_Achieve_Index;

	private int m_native_FBInbox_Index;

	private int m_native_LevelMap_Index;

	/// <summary>
	/// Set after the first build, so a later Initialize call only replaces m_canvasValue, which the
	/// next refresh then uses.
	/// </summary>
	private bool IsNativeAdsLoadedOrReady;

	private Transform m_canvasValue;

	public static RYNativeAdsManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			GameObject controller = RYUtilityManagerController.GetController();
			GameObject gameObject = new GameObject("RYNativeAdsManager");
			gameObject.transform.SetParent(controller.transform);
			mGlobalRef = gameObject.AddComponent<RYNativeAdsManager>();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// The canvas is stored before the build because RefreshNativeAds passes its transform to every
	/// loader.
	/// </summary>
	public void Initialize(Transform canvas)
	{
		m_canvasValue = canvas;
		InitiateNativeAds();
	}

	private void InitiateNativeAds()
	{
		if (!IsNativeAdsLoadedOrReady)
		{
			m_startTime = System.DateTime.UtcNow;
			m_nativeAdLoader_Achievements = new List<RYNativeAdsLoadandCache>();
			m_nativeAdLoader_FBInbox = new List<RYNativeAdsLoadandCache>();
			m_nativeAdLoader_LevelMap = new List<RYNativeAdsLoadandCache>();
			RefreshNativeAds();
			IsNativeAdsLoadedOrReady = true;
			// The first check runs five seconds after setup and then repeats every five seconds
			// while this component is active.
			InvokeRepeating("CheckRefreshTimeForNativeAds", 5f, 5f);
		}
	}

	private void DestroyLoaders(List<RYNativeAdsLoadandCache> loaders)
	{
		foreach (RYNativeAdsLoadandCache loader in loaders)
		{
			Destroy(loader.gameObject);
		}
		loaders.Clear();
	}

	private void RefreshNativeAds()
	{
		// The loader GameObjects from the previous refresh are destroyed before the lists are
		// cleared.
		DestroyLoaders(m_nativeAdLoader_Achievements);
		DestroyLoaders(m_nativeAdLoader_FBInbox);
		DestroyLoaders(m_nativeAdLoader_LevelMap);
		// Progress holds completed levels, so the current level is Count + 1. For example, 4
		// entries give level 5, which passes when the required level is 5.
		bool currentLevelIsGreaterOrEqualToAdLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYConfigManager.SharedInstance().GetAdsRequiredLevel(AdsType.eNativeAds);
		// Only the very first loader gets the 1-second delay. The value is never reset, so the
		// second achievement loader and every inbox and level-map loader get 0.1.
		float animationDelay = 1f;
		for (int i = 0; i < PlacementID_Achievements.Length; i++)
		{
			GameObject gameObject = new GameObject(string.Format("NativeAd_Achievement_{0}", i));
			gameObject.transform.SetParent(base.transform);
			RYNativeAdsLoadandCache rYNativeAdsLoadandCache = gameObject.AddComponent<RYNativeAdsLoadandCache>();
			m_nativeAdLoader_Achievements.Add(rYNativeAdsLoadandCache);
			rYNativeAdsLoadandCache.StartNativeAdsDownload(animationDelay, PlacementID_Achievements[i], m_canvasValue.transform, currentLevelIsGreaterOrEqualToAdLevel);
			animationDelay = 0.1f;
		}
		for (int j = 0; j < PlacementID_FBInbox.Length; j++)
		{
			GameObject gameObject2 = new GameObject(string.Format("NativeAd_FBInbox_{0}", j));
			gameObject2.transform.SetParent(base.transform);
			RYNativeAdsLoadandCache rYNativeAdsLoadandCache2 = gameObject2.AddComponent<RYNativeAdsLoadandCache>();
			m_nativeAdLoader_FBInbox.Add(rYNativeAdsLoadandCache2);
			rYNativeAdsLoadandCache2.StartNativeAdsDownload(animationDelay, PlacementID_FBInbox[j], m_canvasValue.transform, currentLevelIsGreaterOrEqualToAdLevel);
		}
		for (int k = 0; k < PlacementID_LevelMap.Length; k++)
		{
			GameObject gameObject3 = new GameObject(string.Format("NativeAd_LevelMap_{0}", k));
			gameObject3.transform.SetParent(base.transform);
			RYNativeAdsLoadandCache rYNativeAdsLoadandCache3 = gameObject3.AddComponent<RYNativeAdsLoadandCache>();
			m_nativeAdLoader_LevelMap.Add(rYNativeAdsLoadandCache3);
			rYNativeAdsLoadandCache3.StartNativeAdsDownload(animationDelay, PlacementID_LevelMap[k], m_canvasValue.transform, currentLevelIsGreaterOrEqualToAdLevel);
		}
	}

	private void CheckRefreshTimeForNativeAds()
	{
		m_span = System.DateTime.UtcNow.Subtract(m_startTime);
		// If the refresh time has passed but the gameplay screen is not showing, m_startTime is
		// left unchanged, so the refresh fires on the first five-second tick once that screen
		// appears.
		if (!(m_span.TotalMinutes >= RYConfigManager.SharedInstance().NativeAdsRefreshRate()))
		{
			return;
		}
		RYUserInterfaceManager rYUserInterfaceManager = RYUserInterfaceManager.SharedInstance();
		if (rYUserInterfaceManager != null)
		{
			RYUserInterface anyUSerInterfaceInHierarchy = rYUserInterfaceManager.GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene);
			if (anyUSerInterfaceInHierarchy != null && anyUSerInterfaceInHierarchy.GetComponent<RYGamePlayScreen>() != null)
			{
				m_startTime = System.DateTime.UtcNow;
				RefreshNativeAds();
			}
		}
	}

	/// <summary>
	/// Checks the area's current loader and, if it is not loaded, advances the index once with
	/// wrap-around and checks that one instead. At most two loaders are tried, and the index stays
	/// advanced. With the one level-map ID, the wrap returns to 0 and the same loader is checked
	/// twice.
	/// </summary>
	public bool isNativeAdsAvailable(AdsDisplayArea adsDisplayArea)
	{
		bool result = false;
		switch (adsDisplayArea)
		{
		case AdsDisplayArea.eNativeAdsOnAchievementScreen:
			result = m_nativeAdLoader_Achievements[m_native_Achieve_Index].isLoadedNativeAd();
			if (!result)
			{
				m_native_Achieve_Index++;
				// Example with two achievement IDs: if index 1 is not loaded, it becomes 2, wraps
				// to 0, and loader 0 decides the result.
				if (m_native_Achieve_Index >= PlacementID_Achievements.Length)
				{
					m_native_Achieve_Index = 0;
				}
				result = m_nativeAdLoader_Achievements[m_native_Achieve_Index].isLoadedNativeAd();
			}
			break;
		case AdsDisplayArea.eFBMessageInBox:
			result = m_nativeAdLoader_FBInbox[m_native_FBInbox_Index].isLoadedNativeAd();
			if (!result)
			{
				m_native_FBInbox_Index++;
				if (m_native_FBInbox_Index >= PlacementID_FBInbox.Length)
				{
					m_native_FBInbox_Index = 0;
				}
				result = m_nativeAdLoader_FBInbox[m_native_FBInbox_Index].isLoadedNativeAd();
			}
			break;
		case AdsDisplayArea.eNativeAdsOnLevelMap:
			result = m_nativeAdLoader_LevelMap[m_native_LevelMap_Index].isLoadedNativeAd();
			if (!result)
			{
				m_native_LevelMap_Index++;
				if (m_native_LevelMap_Index >= PlacementID_LevelMap.Length)
				{
					m_native_LevelMap_Index = 0;
				}
				result = m_nativeAdLoader_LevelMap[m_native_LevelMap_Index].isLoadedNativeAd();
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// ad_index is expected to come from GetNativeAdsIndex for the same area. An index outside the
	/// list makes the List indexer throw, and any other area returns null.
	/// </summary>
	public RYNativeAdsLoadandCache GetNativeAdsDetails(int ad_index, AdsDisplayArea adsDisplayArea)
	{
		RYNativeAdsLoadandCache result = null;
		switch (adsDisplayArea)
		{
		case AdsDisplayArea.eNativeAdsOnAchievementScreen:
			result = m_nativeAdLoader_Achievements[ad_index];
			break;
		case AdsDisplayArea.eFBMessageInBox:
			result = m_nativeAdLoader_FBInbox[ad_index];
			break;
		case AdsDisplayArea.eNativeAdsOnLevelMap:
			result = m_nativeAdLoader_LevelMap[ad_index];
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns the area's current index and then moves it forward by one, wrapping at the placement
	/// count. With two IDs, successive calls return 0, 1, 0, and so on. Any other area returns 0
	/// and changes nothing.
	/// </summary>
	public int GetNativeAdsIndex(AdsDisplayArea adsDisplayArea)
	{
		int result = 0;
		switch (adsDisplayArea)
		{
		case AdsDisplayArea.eNativeAdsOnAchievementScreen:
			result = m_native_Achieve_Index;
			m_native_Achieve_Index++;
			if (m_native_Achieve_Index >= PlacementID_Achievements.Length)
			{
				m_native_Achieve_Index = 0;
			}
			break;
		case AdsDisplayArea.eFBMessageInBox:
			result = m_native_FBInbox_Index;
			m_native_FBInbox_Index++;
			if (m_native_FBInbox_Index >= PlacementID_FBInbox.Length)
			{
				m_native_FBInbox_Index = 0;
			}
			break;
		case AdsDisplayArea.eNativeAdsOnLevelMap:
			result = m_native_LevelMap_Index;
			m_native_LevelMap_Index++;
			if (m_native_LevelMap_Index >= PlacementID_LevelMap.Length)
			{
				m_native_LevelMap_Index = 0;
			}
			break;
		}
		return result;
	}
}
