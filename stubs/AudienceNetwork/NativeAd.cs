// Stand-in for Audience Network's NativeAd: an ad never loads; LoadAd fires the error callback, and the ad's texts and image addresses stay empty.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public class NativeAd
	{
		public Action NativeAdDidLoad { get; set; }
		public Action NativeAdWillLogImpression { get; set; }
		public Action<string> NativeAdDidFailWithError { get; set; }
		public Action NativeAdDidClick { get; set; }

		public string Title { get { return null; } }
		public string SocialContext { get { return null; } }
		public string CallToAction { get { return null; } }
		public string IconImageURL { get { return null; } }
		public string CoverImageURL { get { return null; } }

		public NativeAd(string placementId) { }

		public void LoadAd()
		{
			if (NativeAdDidFailWithError != null)
				NativeAdDidFailWithError("No fill: no ad network is reachable.");
		}

		public bool RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons)
		{
			return false;
		}

		// With no ad loaded there is nothing to open.
		public void ExternalClick() { }
	}
}
