// Stand-in for UniWebView's web view component: keeps its URL, frame and visibility; loading a page fails with an error event on the next frame, as with no network.
using System;
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate bool ShouldCloseDelegate(UniWebView webView);
	public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
	public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);

	// The user never closes the view or presses a key here, so these two are never raised.
#pragma warning disable CS0067
	public event ShouldCloseDelegate OnShouldClose;
	public event KeyCodeReceivedDelegate OnKeyCodeReceived;
#pragma warning restore CS0067
	public event PageErrorReceivedDelegate OnPageErrorReceived;

	public string Url { get; private set; }
	public Rect Frame { get; set; }
	public bool Visible { get; private set; }

	public void Load(string url)
	{
		Url = url;
		StartCoroutine(FailLoading(url));
	}

	IEnumerator FailLoading(string url)
	{
		yield return null;
		if (OnPageErrorReceived != null)
			OnPageErrorReceived(this, -2, "net::ERR_INTERNET_DISCONNECTED: " + url);
	}

	// The edge is the game's UniWebViewTransitionEdge; there is nothing to animate here.
	public bool Show(bool fade = false, Enum edge = null, float duration = 0.4f, Action completionHandler = null)
	{
		Visible = true;
		if (completionHandler != null)
			completionHandler();
		return true;
	}

	public bool Hide(bool fade = false, Enum edge = null, float duration = 0.4f, Action completionHandler = null)
	{
		Visible = false;
		if (completionHandler != null)
			completionHandler();
		return true;
	}

	public void Stop() { }

	public void CleanCache() { }

	public void SetOpenLinksInExternalBrowser(bool flag) { }

	public void SetAllowAutoPlay(bool flag) { }

	public void SetShowSpinnerWhileLoading(bool flag) { }
}
