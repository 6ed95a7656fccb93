// Stand-in for the game's servers (game backend, crew server, personalised-offer server) and the connectivity check's web page: one HTTP server on 127.0.0.1.
// The Unity stand-in sends every request for a server the code names here when GAME_SERVER is this server's base URL
// (path and query kept, the named host in X-Original-Host). State lives in memory, and in a JSON file with --state.
// Usage: GameServer [--port 8787] [--state FILE] [--configs DIR]   (DIR: the configs the backend hands out, one <key>.json each)
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	static class Program
	{
		internal static JObject State = new JObject();
		internal static string ConfigDir;
		static string stateFile;

		static void Main(string[] args)
		{
			int port = 8787;
			for (int i = 0; i + 1 < args.Length; i += 2)
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--state") stateFile = args[i + 1];
				else if (args[i] == "--configs") ConfigDir = args[i + 1];
			if (stateFile != null && File.Exists(stateFile)) State = JObject.Parse(File.ReadAllText(stateFile));
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				try { Handle(ctx); }
				catch (Exception e) { Console.WriteLine(e); Reply(ctx, 500, new byte[0]); }
			}
		}

		// One request at a time, so the state needs no locks.
		static void Handle(HttpListenerContext ctx)
		{
			string host = ctx.Request.Headers["X-Original-Host"] ?? ctx.Request.Url.Host, path = ctx.Request.Url.AbsolutePath;
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
			int type = int.TryParse(form["message_type"] ?? ctx.Request.QueryString["message_type"], out int t) ? t : 0;
			JObject data = null;
			try { data = form["data"] == null ? null : JObject.Parse(form["data"]); } catch (JsonException) { }
			// Each server's request data: {common, message_data}.
			JObject c = data?["common"] as JObject ?? new JObject(), m = data?["message_data"] as JObject ?? new JObject();
			Console.WriteLine(ctx.Request.HttpMethod + " " + host + path + (type != 0 ? " message_type " + type : ""));
			byte[] body;
			if (path == "/client/api") body = Utf8(Backend.Handle(type, c, m));
			else if (path.EndsWith("/clans/api/common.php")) body = Crews.Handle(type, c, m, ctx.Request.Headers["Authorization"]);
			else if (path.EndsWith("/clientside_php/common.php")) body = Utf8(Offers.Handle(type, c, m));
			else if (host == "www.google.co.in" || path == "/") body = Utf8("<html><body>online</body></html>");
			else { Reply(ctx, 404, new byte[0]); return; }
			if (stateFile != null && type != 0) File.WriteAllText(stateFile, State.ToString(Formatting.None));
			Reply(ctx, 200, body);
		}

		static void Reply(HttpListenerContext ctx, int code, byte[] body)
		{
			ctx.Response.StatusCode = code;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		internal static byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s);
		internal static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		/// <summary>The named part of the state (created empty on first use).</summary>
		internal static JObject Section(string name) => Child(State, name);

		internal static JObject Child(JObject parent, string key) => parent[key] as JObject ?? (JObject)(parent[key] = new JObject());

		/// <summary>A new id, unique across the server's life (and its state file): prefix + counter.</summary>
		internal static string NewId(string prefix)
		{
			long n = (long?)State["next_id"] ?? 1;
			State["next_id"] = n + 1;
			return prefix + n;
		}

		internal static byte[] Gzip(byte[] raw)
		{
			var ms = new MemoryStream();
			using (var gz = new GZipStream(ms, CompressionMode.Compress, true)) gz.Write(raw, 0, raw.Length);
			return ms.ToArray();
		}
	}
}
