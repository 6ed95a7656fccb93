// Stand-in plumbing (not Unity API) shared by UnityWebRequest, WWW and Ping: real HTTP through HttpClient, with every server the code names routed to this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	// The outcome of one HTTP exchange, filled on a worker task and read on the frame thread.
	internal sealed class WebResult
	{
		public long code;
		public string reason;
		public byte[] body = new byte[0];
		public string networkError;
	}

	internal static class WebRoute
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

		/// <summary>
		/// Where a URL really goes. A loopback address is called as it is. Any other server is reached
		/// through the environment variable GAME_SERVER (the base URL of the local stand-in server, e.g.
		/// http://127.0.0.1:8080): the path and query are kept, the original host goes in the header
		/// X-Original-Host. Without GAME_SERVER nothing leaves this machine: the request fails as if
		/// the host could not be resolved. Returns null for that case.
		/// </summary>
		public static Uri Resolve(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return null;
			if (uri.IsLoopback) return uri;
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(server, UriKind.Absolute, out Uri local)) return null;
			return new UriBuilder(uri) { Scheme = local.Scheme, Host = local.Host, Port = local.Port }.Uri;
		}

		public static Task<WebResult> Send(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers, int timeoutSeconds)
		{
			Uri target = Resolve(url);
			if (target == null)
				return Task.FromResult(new WebResult { networkError = Uri.TryCreate(url, UriKind.Absolute, out _) ? "Cannot resolve destination host" : "Malformed URL" });
			return Task.Run(async () =>
			{
				var result = new WebResult();
				using var cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource();
				try
				{
					using var request = new HttpRequestMessage(new HttpMethod(method), target);
					if (!Uri.TryCreate(url, UriKind.Absolute, out Uri original) || original.Host != target.Host)
						request.Headers.TryAddWithoutValidation("X-Original-Host", original?.Host);
					if (body != null)
					{
						request.Content = new ByteArrayContent(body);
						if (contentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					foreach (var h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					using HttpResponseMessage response = await client.SendAsync(request, cts.Token);
					result.code = (long)response.StatusCode;
					result.reason = response.ReasonPhrase;
					result.body = await response.Content.ReadAsByteArrayAsync(cts.Token);
				}
				catch (OperationCanceledException) { result.networkError = "Request timeout"; }
				catch (HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound)
				{ result.networkError = "Cannot resolve destination host"; }
				catch (Exception) { result.networkError = "Cannot connect to destination host"; }
				return result;
			});
		}
	}

	// One request on its way, sent on the frame it was made.
	internal sealed class WebCall
	{
		readonly Task<WebResult> task;
		readonly int sentFrame = Time.frameCount;
		int waitedFrame = -1;

		internal WebCall(Task<WebResult> task) { this.task = task; }

		/// <summary>
		/// The outcome, or null until it is in and a frame after the one that sent it has begun. Lets the task
		/// finish while frames run: once a frame, an ask that finds it still running waits up to one frame step
		/// (1/30 s) of real time, so simulated time does not race ahead of the network.
		/// </summary>
		public WebResult Result
		{
			get
			{
				if (!task.IsCompleted && waitedFrame != Time.frameCount)
				{
					waitedFrame = Time.frameCount;
					task.Wait(TimeSpan.FromSeconds(1.0 / 30));
				}
				return task.IsCompleted && Time.frameCount > sentFrame ? task.Result : null;
			}
		}
	}
}
