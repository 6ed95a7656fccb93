/*
 * Shows one native ad in a popup, using a cache entry picked by ad index and display area.
 * UpdateDetails reads the index and area from the incoming communication data.
 * OnDialogueEntryAnimationStarted then fetches the matching cache from RYNativeAdsManager, wires
 * the call-to-action button and fills the texts and sprites only when the cache reports a loaded
 * ad. The icon-registration handler added on entry is removed again in OnDestroy.
 */
using System;
using System.Collections.Generic;
using AudienceNetwork;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RYAdsDisplayPopUp : RYUserInterface
{
	/// <summary>
	/// Assigned from the cache only when it reports a loaded ad; the show methods read its title,
	/// social context and call-to-action.
	/// </summary>
	private NativeAd nativeAd;

	[Header("Text:")]
	public TextMeshProUGUI title;

    public TextMeshProUGUI sponsered;

    public TextMeshProUGUI socialContext;

	[Header("Images:")]
	public Image coverImage;

	public Image iconImage;

	[Header("Buttons:")]
	public TextMeshProUGUI callToAction;

	public Button callToActionButton;

	private RYNativeAdsLoadandCache m_nativeAdsLoadandCache;

	private int m_AD_Index;

	private AdsDisplayArea m_ADs_displayArea;

	private Image m_buttonImage;

	/// <summary>
	/// Set to true when ad content is filled in and to false when the button is hidden.
	/// </summary>
	private bool m_showAd;

	private Dictionary<string, object> dictn = new Dictionary<string, object>();

	public void OnClickACloseButton()
	{
		base.OnBackButtonClick();
	}

	public override void UpdateDetails(object data)
	{
		// These defaults stay when data is null, comes from a state other than LevelMap, or has no
		// extra data.
		m_ADs_displayArea = AdsDisplayArea.eNativeAdsOnLevelMap;
		m_AD_Index = 0;
		if (data != null)
		{
			try
			{
				RYUserInterface.UserInterfaceCommunicationData userInterfaceCommunicationData = data as RYUserInterface.UserInterfaceCommunicationData;
				UserInterfaceStates mSourceState = userInterfaceCommunicationData.mSourceState;
                if (mSourceState == UserInterfaceStates.LevelMap)
                {
				    if (userInterfaceCommunicationData.mOtherData != null)
				    {
					    Dictionary<string, object> dictionary = userInterfaceCommunicationData.mOtherData as Dictionary<string, object>;
					    // A missing key or bad value throws into the empty catch, but values
					    // already assigned stay; for example, if the index is read as 2 and the
					    // area key is missing, the result is index 2 with the level-map area.
					    m_AD_Index = Convert.ToInt32(dictionary["ads_index"]);
					    m_ADs_displayArea = (AdsDisplayArea)Convert.ToInt32(dictionary["ads_display_area"]);
				    }
                }
            }
			catch
			{
			}
		}
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		// Uses the index and area chosen in UpdateDetails; the subscription on the next line is
		// undone in OnDestroy.
		m_nativeAdsLoadandCache = RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(m_AD_Index, m_ADs_displayArea);
		m_nativeAdsLoadandCache.OnAdIconRegisterd += OnAdIconRegisterd;
		callToActionButton.onClick.AddListener(OnclickInstallButton);
		m_showAd = false;
		// The button starts hidden, so if no ad is loaded the popup shows no call-to-action.
		callToActionButton.gameObject.SetActive(value: false);
		if (m_nativeAdsLoadandCache.isLoadedNativeAd())
		{
			// nativeAd is set only when the cache reports a loaded ad; the fill below runs only
			// then.
			nativeAd = m_nativeAdsLoadandCache.getNativeAdRef();
			AdImageLoaded();
        }
        sponsered.text = RYLocalizationManager.SharedInstance().getLocalizedString("sponsered");
        if (m_nativeAdsLoadandCache.isLoadedNativeAd())
        {
            OnclickShowAd();
        }
		// Receives the button whether or not an ad loaded.
		m_nativeAdsLoadandCache.ChangeImpressionData(callToActionButton);
		base.OnDialogueEntryAnimationStarted();
	}
    
	private void OnDestroy()
	{
		if (m_nativeAdsLoadandCache != null)
		{
			m_nativeAdsLoadandCache.OnAdIconRegisterd -= OnAdIconRegisterd;
		}
	}

	/// <summary>
	/// Reads the cache field, which is set only in OnDialogueEntryAnimationStarted, so call this
	/// after that step.
	/// </summary>
	public bool IsNativeAdsAvailable()
	{
		if (m_nativeAdsLoadandCache.isLoadedNativeAd())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Needs nativeAd to be set, which happens only when the cache reported a loaded ad.
	/// </summary>
	public void ShowNativeAds()
	{
		m_showAd = true;
		callToActionButton.gameObject.SetActive(value: true);
		title.text = nativeAd.Title;
		socialContext.text = nativeAd.SocialContext;
		callToAction.text = nativeAd.CallToAction;
		coverImage.sprite = m_nativeAdsLoadandCache.GetCoverImage();
		iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage();
	}

	public void OnclickShowAd()
	{
		m_showAd = true;
		callToActionButton.gameObject.SetActive(value: true);
		title.text = nativeAd.Title;
		socialContext.text = nativeAd.SocialContext;
		callToAction.text = nativeAd.CallToAction;
		coverImage.sprite = m_nativeAdsLoadandCache.GetCoverImage();
		iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage();
	}

	/// <summary>
	/// Hides only the button; the texts and sprites already filled in stay as they are.
	/// </summary>
	public void OnClickCloseAd()
	{
		m_showAd = false;
		callToActionButton.gameObject.SetActive(value: false);
	}

    
	public void OnclickInstallButton()
	{
		m_nativeAdsLoadandCache.onInstallClick();
    }

	private void OnAdIconRegisterd(bool val)
	{
	}

	private void AdImageLoaded()
	{
	}
}
