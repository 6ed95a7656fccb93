// Stand-in for UnityEngine's WWW, WWWForm and Ping: real requests through the same routing as UnityWebRequest (see WebRoute), resolved while frames run.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebCall call;
		WebResult result;

		public WWW(string url)
		{
			this.url = url;
			call = new WebCall(WebRoute.Send(url, "GET", null, null, new Dictionary<string, string>(), 0));
		}

		public string url { get; }

		public bool isDone
		{
			get
			{
				result ??= call.Result;
				return result != null;
			}
		}

		public override bool keepWaiting => !isDone;

		// Null while the request runs and when it went well.
		public string error => !isDone ? null : result.networkError ?? (result.code >= 400 ? result.code + " " + result.reason : null);
		public byte[] bytes => isDone ? result.body : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);

		public Texture2D texture
		{
			get { var t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; }
		}

		// A body that is no image gives Unity's 8x8 "?" texture size.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (!texture.LoadImage(bytes)) texture.Resize(8, 8);
		}

		public void Dispose() { }

		public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);
		public static string UnEscapeURL(string s) => HttpUtility.UrlDecode(s, Encoding.UTF8);
	}

	public sealed class Ping
	{
		readonly Task<int> task;

		// The address the code names is not called: with GAME_SERVER set, this machine's server stands in
		// for it; without it the ping never comes back, as from an unreachable address.
		public Ping(string address)
		{
			ip = address;
			Uri target = WebRoute.Resolve("http://" + address + "/");
			if (target == null) return;
			if (target.IsLoopback) { task = Task.FromResult(0); return; }
			task = Task.Run(() =>
			{
				try
				{
					using var p = new System.Net.NetworkInformation.Ping();
					var reply = p.Send(target.Host, 5000);
					return reply.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)reply.RoundtripTime : -1;
				}
				catch (Exception) { return -1; }
			});
		}

		public string ip { get; }
		public bool isDone => task != null && task.IsCompleted && task.Result >= 0;
		public int time => isDone ? task.Result : -1;
		public void DestroyPing() { }
	}
}
