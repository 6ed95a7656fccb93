// Stand-in for UnityEngine.Networking's UnityWebRequest, its async operation and its handlers: real requests with HttpClient (see WebRoute), resolved while frames run.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class UploadHandler : IDisposable
	{
		public byte[] data { get; protected set; }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { this.data = data; }
	}

	public class DownloadHandler : IDisposable
	{
		public byte[] data { get; private set; }
		public string text => data == null ? null : Encoding.UTF8.GetString(data);
		public bool isDone { get; private set; }
		internal virtual void Receive(byte[] bytes) { data = bytes; isDone = true; }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		public AssetBundle assetBundle { get; private set; }
		internal override void Receive(byte[] bytes) { base.Receive(bytes); assetBundle = bytes.Length > 0 ? AssetBundle.LoadFromMemory(bytes) : null; }
		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		public override bool isDone => webRequest.isDone;
		public override float progress => webRequest.downloadProgress;
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";

		readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
		WebCall call;
		WebResult result;

		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
		{ this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;

		public static UnityWebRequest Post(string uri, WWWForm form)
		{
			var upload = new UploadHandlerRaw(form.data) { contentType = form.headers["Content-Type"] };
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
		}

		// No cache of bundles is kept here: the version and checksum are not checked.
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) =>
			new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(), null);

		public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call sends nothing new and returns another operation on the same request,
			// where Unity throws InvalidOperationException.
			if (call == null) call = new WebCall(WebRoute.Send(url, method, uploadHandler?.data, uploadHandler?.contentType, requestHeaders, timeout));
			return new UnityWebRequestAsyncOperation { webRequest = this };
		}

		// True from a frame after the one that sent it, once the answer (or the failure) is in.
		public bool isDone
		{
			get
			{
				if (result != null) return true;
				result = call?.Result;
				if (result == null) return false;
				if (result.networkError == null) downloadHandler?.Receive(result.body);
				return true;
			}
		}

		public bool isNetworkError => isDone && result.networkError != null;
		public bool isHttpError => isDone && result.networkError == null && result.code >= 400;
		public long responseCode => isDone ? result.code : 0;
		public string error => !isDone ? null : result.networkError ?? (result.code >= 400 ? "HTTP/1.1 " + result.code + " " + result.reason : null);
		/// <summary>
		/// Jumps from 0 to 1 with nothing between, where Unity reports partial progress while the
		/// body arrives.
		/// </summary>
		public float downloadProgress => isDone ? 1f : 0f;

		public void Dispose()
		{
			if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
			if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
		}
	}
}
